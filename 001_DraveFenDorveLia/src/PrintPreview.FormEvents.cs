using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// A Co-ordinator class for the PrintPreview document.
    /// Manages the Print Preview of the Document.
    /// </summary>
    public partial class PrintPreview : RadForm 
    {
        #region EVENT HANDLERS
        /// <summary>
        /// Setup the Print Preview Form for operations after loading.
        /// This must be done after the form has been loaded.
        /// Configures the Report View Components for the Report Print Preview Form.
        /// </summary>
        private void PrintPreview_Shown(object sender, EventArgs e)
        {
            // Shown fires only on first display, so the viewer is configured once.
            initialiseFileReportView(PrintReportView);
        }

        private void PrintPreview_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 and F2 arrive here even while the
            // report viewer has focus.
            if (e.KeyCode == Keys.F1)
            {
                OpenVideo(this);
            }
            if (e.KeyCode == Keys.F2)
            {
                GlobalSettings.ShowHelp(HELP_TOPICS.SERIAL_NUMBER);
            }
        }

        /// <summary>The viewer shows its report once the form is up.</summary>
        private void initialiseFileReportView(Telerik.ReportViewer.WinForms.ReportViewer view) => view.RefreshReport();

        /// <summary>The licensed program builds the same form.</summary>
        private void InitializeComponentFree() => InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region DESIGNER
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPreview));
            this.PrintReportView = new Telerik.ReportViewer.WinForms.ReportViewer();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // PrintReportView
            // 
            resources.ApplyResources(this.PrintReportView, "PrintReportView");
            this.PrintReportView.Name = "PrintReportView";
            this.PrintReportView.DocumentMapVisible = false;
            this.PrintReportView.ParametersAreaVisible = false;
            this.PrintReportView.ShowDocumentMapButton = false;
            this.PrintReportView.ShowParametersButton = false;
            this.PrintReportView.ShowDocumentMapButton = false;
            this.PrintReportView.ShowRefreshButton = false;
            this.PrintReportView.ZoomPercent = 100;
            // 
            // PrintPreview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.PrintReportView);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "PrintPreview";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Print Preview";
            this.Shown += new EventHandler(this.PrintPreview_Shown);
            this.KeyDown += new KeyEventHandler(this.PrintPreview_KeyDown);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
