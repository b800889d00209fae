/*
 * Holds a wizard-style configuration form. The constructor sets the thread cultures and builds the
 * controls, then enlarges the two scroll panels by an amount chosen from culture and display scale
 * and lines the button row up under the interface panel. CloseHideForm undoes a run of the wizard:
 * it resets the shared status flags and the main form offsets, empties the step grid cells and
 * both panels, clears every logger entry, and disposes the configure controls after removing their
 * click handler.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using DraveFen;


namespace DraveFen.DorveLia
{
    public partial class ConfigForm : BaseForm
    {
        private Telerik.WinControls.UI.RadGridView ConfigWizardStepsGrid;
        private Telerik.WinControls.UI.RadScrollablePanel InterfaceScrollPanel;
        internal Telerik.WinControls.UI.RadScrollablePanel MainScrollPanel;
        private Telerik.WinControls.UI.RadButton ConfigureCancelButton;
        private Telerik.WinControls.UI.RadButton ConfigureHelpButton;
        private Telerik.WinControls.UI.RadButton ConfigureAgainButton;
        private Telerik.WinControls.UI.RadButton ConfigureNextButton;
        private Telerik.WinControls.UI.RadButton SaveProfileButton;
        private System.Windows.Forms.ToolTip ConfigTTControl;
        private System.Windows.Forms.Label ConfigHintLabel;
        private Telerik.WinControls.UI.RadCheckBox ReviewSettingsCheckBox;
        private Telerik.WinControls.UI.RadCheckBox PreserveDescriptionCheck;
        private Telerik.WinControls.UI.RadButton RecoverButton;

        public ConfigForm() 
        {
            AllowClose = true;
            wizardform = true;
            FormClose = false;
            cancelclicked = false;

            // The cultures are set before InitializeComponent, so resources loaded while the
            // controls are built resolve in those cultures.
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // The button stays hidden, but its Top is still moved below when the layout is
            // adjusted.
            RecoverButton.Visible = false;

            int enlargeheight = 0;
            // Example: NeedsUICorrection, UI culture not es-MX, scale 1.25 and culture en-US gives
            // 55, so each panel grows by (int)(55 * 1.25) = 68 pixels. If the block is entered
            // with a scale below 1 and en-US, the value stays 0: the panels keep their height, but
            // the buttons are still realigned.
            if (InternalConstants.NeedsUICorrection || MainForm.ScaleValue < 1 || !InternalConstants.UseDefaultSystemSettings)
            {
                if (InternalConstants.NeedsUICorrection)
                {
                    if (System.Globalization.CultureInfo.CurrentUICulture.Name == "es-MX") enlargeheight = 70;
                    else if (MainForm.ScaleValue == 1.25)
                    {
                        if (InternalConstants.Culture.Name.Equals("en-US", StringComparison.Ordinal)) enlargeheight = 55;
                        else enlargeheight = 65;
                    }
                    else if (MainForm.ScaleValue == 1.5) enlargeheight = 60;
                }
                else
                {
                    if (InternalConstants.Culture.Name.Equals("en-US", StringComparison.Ordinal))
                    {
                        if (MainForm.ScaleValue == 1.25) enlargeheight = 45;
                        else if (MainForm.ScaleValue == 1.5) enlargeheight = 70;
                        else if (MainForm.ScaleValue > 1.5) enlargeheight = 100;
                    }
                    else enlargeheight = 45;
                }

                //  adjust the height of the panels
                InterfaceScrollPanel.Height += (int)(enlargeheight * MainForm.ScaleValue);
                MainScrollPanel.Height += (int)(enlargeheight * MainForm.ScaleValue);

                //  move the buttons
                ConfigureNextButton.Top = InterfaceScrollPanel.Bottom + 15; 
                // Every button in the row shares the Next button's Top, so they stay on one line
                // below the enlarged panel.
                ConfigureAgainButton.Top = ConfigureNextButton.Top;
                ConfigureHelpButton.Top = ConfigureNextButton.Top;
                ConfigureCancelButton.Top = ConfigureNextButton.Top;
                SaveProfileButton.Top = ConfigureNextButton.Top;
                PreserveDescriptionCheck.Top = ConfigureNextButton.Bottom + 15;
                RecoverButton.Top =  ConfigureNextButton.Bottom + 15;
            }

            Icon = InternalConstants.AppIcon;
            ConfigureAgainButton.Text = InternalConstants.ResM.GetString("Recover.png");

            ConfigTTControl.SetToolTip(ConfigureAgainButton, string.Format(InternalConstants.ResM.GetString("DETERMINE_LOGGED_STATUS"), InternalConstants.ProductName));
        }

        protected override void CloseHideForm()
        {
            // When abortclose is set, nothing is reset and the form keeps its current state.
            if (abortclose) return;

            waiting = false;
            gettinginfo = false;
            waitinginfo = false;
            displayconfig = false;
            FormClose = false;
            pollinterfaces = false;
            gettingssids = false;
            updated = false;
            // The saved main form offsets go back to zero along with the flags above.
            MainForm.Ftop = 0;
            MainForm.Fleft = 0;

            ConfigHintLabel.Text = "";
            ConfigTTControl.SetToolTip(SaveProfileButton, string.Format(InternalConstants.ResM.GetString("SAVE_PROFILE"), InternalConstants.ProductName));

            ConfigureNextButton.Visible = true;
            ConfigureAgainButton.Visible = false;
            PreserveDescriptionCheck.Visible = false;
            PreserveDescriptionCheck.Checked = false;
            finalscreen = false;

            if (firmwareavailable)
            {
                // With firmware available, the last two controls are taken out of the main panel
                // before the rest are hidden and cleared. The count check needs more than one
                // control, so a single control is never removed here.
                if (MainScrollPanel.PanelContainer.Controls.Count > 1)
                {
                    MainScrollPanel.PanelContainer.Controls.RemoveAt(MainScrollPanel.PanelContainer.Controls.Count - 1);
                    MainScrollPanel.PanelContainer.Controls.RemoveAt(MainScrollPanel.PanelContainer.Controls.Count - 1);
                }
            }
            foreach (Control ctrl in MainScrollPanel.PanelContainer.Controls)
            {
                ctrl.Visible = false;
            }
            MainScrollPanel.PanelContainer.Controls.Clear();

            // These indexes assume the grid has at least five rows and seven columns.
            ConfigWizardStepsGrid.Rows[0].Cells[0].Value = "";
            ConfigWizardStepsGrid.Rows[2].Cells[0].Value = "";
            ConfigWizardStepsGrid.Rows[4].Cells[0].Value = "";

            ConfigWizardStepsGrid.Rows[0].Cells[2].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[0].Cells[3].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[0].Cells[4].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[0].Cells[6].Value = InternalConstants.AppFolder + "\\Resources\\logoconfig.png";

            if (loggers != null)
            {
                foreach (InterfaceProduct inf in loggers)
                {
                    // Null entries are skipped so that Clear is only called on real items before
                    // the list is emptied.
                    if (inf == null) continue;

                    inf.Clear();
                }
                loggers.Clear();
            }

            Refresh();

            // Thread.Sleep(0) gives up the rest of the time slice, here ten times, so other ready
            // threads can run after the Refresh.
            for (int i = 0; i < 10; i++) Thread.Sleep(0);

            if (InterfaceScrollPanel.PanelContainer.Controls != null)
            {
                // The loop runs backwards because disposing a child control removes it from its
                // parent's collection, and a forward index would skip items.
                for (int x = InterfaceScrollPanel.PanelContainer.Controls.Count - 1; x >= 0; x--)
                {
                    try
                    {
                        ConfigureControl configureControl = InterfaceScrollPanel.PanelContainer.Controls[x] as ConfigureControl;
                        if (configureControl != null)
                        {
                            // The handler is removed before disposal so the disposed control no
                            // longer calls Interface_Clicked.
                            configureControl.ClickedControl -= Interface_Clicked;
                            configureControl.Dispose();
                        }
                    }
                    catch { }

                }
                InterfaceScrollPanel.PanelContainer.Controls.Clear();
            }

            // Forces a collection after the disposals and list clearing above.
            GC.Collect();
        }
    }
}
