/*
 * Hosts three Telerik report viewers stacked in one tabbed form and shows one at a time. The
 * constructor sets thread cultures, builds the controls, loads the title and first tab text from
 * resources, then picks the starting viewer. Each tab selection change goes through ShowTab, which
 * brings one viewer to the front and refreshes its report. The viewer fields are public so outside
 * code can load reports into them.
 */
namespace DraveFen.DorveLia
{
    using DraveFen.CustomControls;
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;
    using System.Resources;
    using Telerik.ReportViewer.WinForms;
    using Telerik.WinControls.UI;

    public class CalCertificate : RadTabbedForm
    {
        private IContainer components = null;
        public ReportViewer CalCertView;
        public ReportViewer CalCertView1;
        public ReportViewer CalCertView2;
        private RadButton ButtonClose;
        private RadTabbedFormControl radTabbedFormControl1;
        private RadTabbedFormControlTab radTabbedFormControlTab1;
        internal Document DocView;
        /// <summary>
        /// Pass-through to the form's Text, so setting it changes the window title.
        /// </summary>
        internal string CalCertText { get => Text; set => Text = value; }

        public CalCertificate()
        {

            // Cultures are set before InitializeComponent so resources load under the UI culture,
            // and the Double.Parse below uses WindowsCulture.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            this.InitializeComponent();

            // If the parsed version is below a table threshold, or the licence check returns
            // false, the form is moved down by a table value times MainForm.ScaleValue, truncated
            // to int.
            if (Double.Parse(AgileConstants.ProductVersion) < Singletons.IntTable.GetEnumValue(39772) || !Program.ModifiedAnalyzerLicence())
            {
                Top += (int)(Singletons.IntTable.GetScaledInt(39776) * MainForm.ScaleValue);
            }

            this.Text = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(15328));

            this.Icon = InternalConstants.AppIcon;
            radTabbedFormControlTab1.Text = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(18451));
            radTabbedFormControlTab1.Refresh();
            // The starting viewer comes from a table value and not from the selected tab.
            this.ShowTab((short)Singletons.IntTable.GetEnumValue(39780));
        }

        /// <summary>
        /// Exactly one viewer ends up in front and refreshed; the other two are sent back. Any
        /// number matching neither table value shows CalCertView2.
        /// </summary>
        private void ShowTab(short TabNumber)
        {
            if (TabNumber == Singletons.IntTable.GetEnumValue(39592))
            {
                this.CalCertView.BringToFront();
                this.CalCertView.RefreshReport();
                this.CalCertView1.SendToBack();
                this.CalCertView2.SendToBack();
            }
            else if (TabNumber == Singletons.IntTable.GetEnumValue(39596))
            {
                this.CalCertView.SendToBack();
                this.CalCertView1.BringToFront();
                this.CalCertView1.RefreshReport();
                this.CalCertView2.SendToBack();
            }
            else
            {
                this.CalCertView.SendToBack();
                this.CalCertView1.SendToBack();
                this.CalCertView2.BringToFront();
                this.CalCertView2.RefreshReport();
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// keyData is compared as a whole value, modifiers included. The base call still runs after
        /// help or Close.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if ((int)keyData == Singletons.IntTable.GetEnumValue(39600))
            {
                this.CalCertHelp_Click(null, EventArgs.Empty);
            }
            if ((int)keyData == Singletons.IntTable.GetEnumValue(39604))
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void CalCertHelp_Click(object sender, EventArgs e)
        {
            InternalConstants.AnalyzerHtmlHelp.ShowHelp((HELP_TOPICS)Singletons.IntTable.GetEnumValue(39608));
        }

        /// <summary>
        /// The new tab has no viewer of its own, so selecting it lands in the final else of the
        /// selection handler.
        /// </summary>
        public void AddTab(string title)
        {
            RadTabbedFormControlTab Tab2 = new RadTabbedFormControlTab();
            Tab2.Text = title;
            radTabbedFormControl1.Tabs.Add(Tab2);
        }

        /// <summary>
        /// Each branch compares the selected tab to the tab at a table-given index. Any other tab,
        /// including ones added by AddTab, gets the last mapping.
        /// </summary>
        private void radTabbedFormControl1_SelectedTabChanged(object sender, EventArgs e)
        {
            if (radTabbedFormControl1.SelectedTab == radTabbedFormControl1.Tabs[Singletons.IntTable.GetEnumValue(39612)])
            {
                this.ShowTab((short)Singletons.IntTable.GetEnumValue(39616));
            }
            else if (radTabbedFormControl1.SelectedTab == radTabbedFormControl1.Tabs[Singletons.IntTable.GetEnumValue(39620)])
            {
                this.ShowTab((short)Singletons.IntTable.GetEnumValue(39624));
            }
            else if (radTabbedFormControl1.SelectedTab == radTabbedFormControl1.Tabs[Singletons.IntTable.GetEnumValue(39628)])
            {
                this.ShowTab((short)Singletons.IntTable.GetEnumValue(39632));
            }
            else
            {
                this.ShowTab((short)Singletons.IntTable.GetEnumValue(39636));
            }
        }

        /// <summary>
        /// Only the components container is disposed here; the base call handles the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended and BeginInit called before any settings, so the viewers, button and
        /// tab strip are configured without layout passes in between. Boolean settings come from
        /// table integers compared with zero.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CalCertificate));
            CalCertView = new ReportViewer();
            CalCertView1 = new ReportViewer();
            CalCertView2 = new ReportViewer();
            ButtonClose = new RadButton();
            radTabbedFormControl1 = new RadTabbedFormControl();
            radTabbedFormControlTab1 = new RadTabbedFormControlTab();
            ((ISupportInitialize)(ButtonClose)).BeginInit();
            ((ISupportInitialize)(radTabbedFormControl1)).BeginInit();
            radTabbedFormControl1.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            CalCertView.AccessibilityKeyMap = null;
            resources.ApplyResources(CalCertView, "CalCertView");
            CalCertView.Name = "CalCertView";
            CalCertView.ShowDocumentMapButton = Singletons.IntTable.GetEnumValue(39640) != 0;
            CalCertView.ShowPageNavigationControls = Singletons.IntTable.GetEnumValue(39644) != 0;
            CalCertView.ShowPrintButton = Singletons.IntTable.GetEnumValue(39648) != 0;
            CalCertView.ShowRefreshButton = Singletons.IntTable.GetEnumValue(39652) != 0;
            CalCertView.ShowStopButton = Singletons.IntTable.GetEnumValue(39656) != 0;
            CalCertView.ZoomPercent = Singletons.IntTable.GetEnumValue(39660);
            CalCertView1.AccessibilityKeyMap = null;
            resources.ApplyResources(CalCertView1, "CalCertView1");
            CalCertView1.Name = "CalCertView1";
            CalCertView1.ShowDocumentMapButton = Singletons.IntTable.GetEnumValue(39664) != 0;
            CalCertView1.ShowPageNavigationControls = Singletons.IntTable.GetEnumValue(39668) != 0;
            CalCertView1.ShowPrintButton = Singletons.IntTable.GetEnumValue(39672) != 0;
            CalCertView1.ShowRefreshButton = Singletons.IntTable.GetEnumValue(39676) != 0;
            CalCertView1.ShowStopButton = Singletons.IntTable.GetEnumValue(39680) != 0;
            CalCertView1.ZoomPercent = Singletons.IntTable.GetEnumValue(39684);
            CalCertView2.AccessibilityKeyMap = null;
            resources.ApplyResources(CalCertView2, "CalCertView2");
            CalCertView2.Name = "CalCertView2";
            CalCertView2.ShowDocumentMapButton = Singletons.IntTable.GetEnumValue(39688) != 0;
            CalCertView2.ShowPageNavigationControls = Singletons.IntTable.GetEnumValue(39692) != 0;
            CalCertView2.ShowPrintButton = Singletons.IntTable.GetEnumValue(39696) != 0;
            CalCertView2.ShowRefreshButton = Singletons.IntTable.GetEnumValue(39700) != 0;
            CalCertView2.ShowStopButton = Singletons.IntTable.GetEnumValue(39704) != 0;
            CalCertView2.ZoomPercent = Singletons.IntTable.GetEnumValue(39708);
            resources.ApplyResources(ButtonClose, "ButtonClose");
            ButtonClose.Name = "ButtonClose";
            ButtonClose.Click += new EventHandler(ButtonClose_Click);
            radTabbedFormControl1.Controls.Add(radTabbedFormControlTab1);
            resources.ApplyResources(radTabbedFormControl1, "radTabbedFormControl1");
            radTabbedFormControl1.Name = "radTabbedFormControl1";
            radTabbedFormControl1.SelectedTab = radTabbedFormControlTab1;
            radTabbedFormControl1.ShowNewTabButton = Singletons.IntTable.GetEnumValue(39712) != 0;
            radTabbedFormControl1.ShowTabCloseButton = Singletons.IntTable.GetEnumValue(39716) != 0;
            radTabbedFormControl1.TabWidth = Singletons.IntTable.GetEnumValue(39720);
            radTabbedFormControl1.SelectedTabChanged += new EventHandler(radTabbedFormControl1_SelectedTabChanged);
            ((RadTabbedFormControlElement)(radTabbedFormControl1.GetChildAt(Singletons.IntTable.GetEnumValue(39724)))).Text = resources.GetString(Singletons.StringTable.GetString(26249));
            ((RadQuickAccessToolBar)(radTabbedFormControl1.GetChildAt(Singletons.IntTable.GetEnumValue(39728)).GetChildAt(Singletons.IntTable.GetEnumValue(39732)))).Visibility = (Telerik.WinControls.ElementVisibility)Singletons.IntTable.GetEnumValue(39736);
            ((RadQuickAccessToolBar)(radTabbedFormControl1.GetChildAt(Singletons.IntTable.GetEnumValue(39740)).GetChildAt(Singletons.IntTable.GetEnumValue(39744)))).Visibility = (Telerik.WinControls.ElementVisibility)Singletons.IntTable.GetEnumValue(39748);
            resources.ApplyResources(radTabbedFormControlTab1, "radTabbedFormControlTab1");
            radTabbedFormControlTab1.Name = "radTabbedFormControlTab1";
            resources.ApplyResources(this, Singletons.StringTable.GetString(3707));
            Controls.Add(ButtonClose);
            Controls.Add(radTabbedFormControl1);
            Controls.Add(CalCertView);
            Controls.Add(CalCertView1);
            Controls.Add(CalCertView2);
            FormBorderStyle = (System.Windows.Forms.FormBorderStyle)Singletons.IntTable.GetEnumValue(39752);
            Name = Singletons.StringTable.GetString(15484);
            RootElement.ApplyShapeToControl = Singletons.IntTable.GetEnumValue(39756) != 0;
            TopMost = Singletons.IntTable.GetEnumValue(39760) != 0;
            ((ISupportInitialize)(ButtonClose)).EndInit();
            ((ISupportInitialize)(radTabbedFormControl1)).EndInit();
            radTabbedFormControl1.ResumeLayout(Singletons.IntTable.GetEnumValue(39764) != 0);
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(Singletons.IntTable.GetEnumValue(39768) != 0);
        }
    }
}
