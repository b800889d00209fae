using System.Text;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Drawing;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// This form guides the user through quickly configuring the connected loggers.
    /// </summary>
    public partial class QuickConfigForm : BaseForm
    {
        static bool startconfigure;//Flag to restart the configuration.
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGridView ConfigWizardStepsGrid;
        private Telerik.WinControls.UI.RadScrollablePanel InterfaceScrollPanel;
        internal Telerik.WinControls.UI.RadScrollablePanel MainScrollPanel;
        private Telerik.WinControls.UI.RadButton ConfigureCancelButton;
        private Telerik.WinControls.UI.RadButton ConfigureHelpButton;
        private Telerik.WinControls.UI.RadButton ConfigureAgainButton;
        private Telerik.WinControls.UI.RadButton ConfigureNextButton;
        private System.Windows.Forms.ToolTip ConfigTTControl;
        private Telerik.WinControls.UI.RadButton RecoverButton;

        /// <summary>
        /// Constructor and constructor helper methods to initialize the quick configure form elements.
        /// </summary>
        public QuickConfigForm()
            : base()
        {
            // The cultures are set before InitializeComponent so that anything culture-dependent
            // loaded there uses them.
            Application.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();//Load the components for this form.
            RecoverButton.Visible = KeyRecovery.KeyRecovery.IsKeyRecoveryEnabled();
            
            // Default extra height of 11 when none of the branches below applies, for example
            // Dutch at a scale between 1 and 1.25.
            if (InternalConstants.NeedsUICorrection || ((int)(Environment.OSVersion.Version.Major) < 6) || !InternalConstants.Win10ScalingIssue)
            {
                int heighttoadd = 11;
                if (InternalConstants.NeedsUICorrection)
                {
                    if (String.Equals(InternalConstants.ResM.GetString((int)InternalConstants.Label.LastMessage), InternalConstants.ResM.GetString((int)InternalConstants.Label.HighContrast)))
                    {
                        heighttoadd = 30;
                    }
                    else if (MainForm.ScaleValue == 1.5f)
                    {
                        if (String.Equals((InternalConstants.Culture).ToString(), InternalConstants.ResM.GetString((int)InternalConstants.Label.Nl)))
                        {
                            heighttoadd = 70;
                        }
                        else
                        {
                            heighttoadd = 50;
                        }
                    }
                    else if (MainForm.ScaleValue == 1.75f)
                    {
                        heighttoadd = 95;
                    }
                }
                else if (String.Equals((InternalConstants.Culture).ToString(), InternalConstants.ResM.GetString((int)InternalConstants.Label.Nl)))
                {
                    // Exact float comparisons: only 1, 1.25 and anything above 1.25 change the
                    // value for Dutch.
                    if (MainForm.ScaleValue == 1f)
                    {
                        heighttoadd = 79;
                    }
                    else if (MainForm.ScaleValue == 1.25f)
                    {
                        heighttoadd = 107;
                    }
                    else if (MainForm.ScaleValue > 1.25f)
                    {
                        heighttoadd = 145;
                    }
                }
                else
                {
                    heighttoadd = 24;
                }

                // The extra height is scaled by the display factor and truncated. For example,
                // Dutch at 1.25 gives 107 * 1.25 = 133.75, so both panels grow by 133 pixels.
                InterfaceScrollPanel.Size = new Size(InterfaceScrollPanel.Size.Width, InterfaceScrollPanel.Size.Height + (int)(heighttoadd * MainForm.ScaleValue));
                MainScrollPanel.Size = new Size(MainScrollPanel.Size.Width, MainScrollPanel.Size.Height + (int)(heighttoadd * MainForm.ScaleValue));
                // All five buttons share one fixed row 332 pixels below the main panel, whatever
                // height was added.
                ConfigureNextButton.Top = MainScrollPanel.Top + 332;
                ConfigureAgainButton.Top = ConfigureNextButton.Top;
                ConfigureHelpButton.Top = ConfigureNextButton.Top;
                ConfigureCancelButton.Top = ConfigureNextButton.Top;
                RecoverButton.Top = MainScrollPanel.Top + 332;
            }
            CultureManagement();
            
            // These flags are reset on every construction, so values left by an earlier instance
            // do not carry over.
            AllowClose = false; //Flag to allow the form to close or not.
            quickconfigform = true; //Indicator that we are configuring the loggers.
            wizardform = false;
            BaseForm.FormClose = false; //Flag that indicates whether the form is closing or not.
            BaseForm.cancelclicked = false; //Flag to record that the cancel button was clicked on the quick configure form.

            this.Icon = InternalConstants.AppIcon; //Set the same "look" as the main form.

            this.Text = this.Text + " " + InternalConstants.ProductName; //Set the heading of the configuration form.
            ConfigureAgainButton.Text = InternalConstants.ResM.GetString((int)InternalConstants.Label.Back); //Set the configure again button label.
            ConfigTTControl.SetToolTip(ConfigureAgainButton, InternalConstants.ResM.GetString((int)InternalConstants.Label.BackUndo) + " " + InternalConstants.ProductName); //Set the configure again button tooltip.
            ConfigTTControl.SetToolTip(ConfigureNextButton, InternalConstants.ResM.GetString((int)InternalConstants.Label.Next) + " " + InternalConstants.ProductName); //Set the configure next button tooltip.
        }

        /// <summary>
        /// A method to indicate a form closing and to stop all related processes.
        /// </summary>
        protected override void CloseHideForm()
        {
            //Reset the flags used while the loggers were being configured.
            BaseForm.waiting = false; //Used to indicate that a loggers USB communication has finished.
            BaseForm.gettinginfo = false; //Used to indicate that the logger information is being retrieved.
            BaseForm.waitinginfo = false; //Wait for the logger information to return. 
            BaseForm.displayconfig = false; //Used to determine if we should offer the quick configure window, after we have finished loading the currently downloaded file.
            BaseForm.FormClose = false; //Flag to indicate that the form is closing.
            BaseForm.pollinterfaces = false; //Flag to indicate that the host interfaces have been polled.
            // DisplayForm stores the form position here before showing, and closing overwrites it
            // with -10000.
            MainForm.Ftop = -10000; //Hold the location of the main form when loggers are being configured.
            MainForm.Fleft = -10000; //Hold the location of the main form when loggers are being configured.

            ConfigureAgainButton.Visible = false;
            finalscreen = false;
            foreach (Control item in MainScrollPanel.PanelContainer.Controls)
            {
                item.Visible = false;
            }
            // Clearing cell 4 also removes the loading animation that CheckInterfaces puts there,
            // so the next showing starts with an empty step row.
            ConfigWizardStepsGrid.Rows[0].Cells[4].Value = DBNull.Value;
            ConfigWizardStepsGrid.Rows[0].Cells[3].Value = DBNull.Value;
            ConfigWizardStepsGrid.Rows[0].Cells[2].Value = DBNull.Value;

            //If the loggers list is not null, loop through the list of interface objects.
            if (BaseForm.loggers != null)
            {
                foreach (InterfaceProduct i in BaseForm.loggers)
                {
                    //Release each logger interface that is present.
                    if (i != null)
                    {
                        i.Dispose();
                    }
                }
                //Empty the logger object list.
                BaseForm.loggers.Clear();
            }

            // Hiding rather than closing lets DisplayForm show the same instance again.
            this.Hide();

            // The step is 4, so this loop runs exactly twice (i = 0 and i = 4) and forces two full
            // generation-2 collections after the loggers are disposed.
            for (int i = 0; i < 5; i += 4)
            {
                GC.Collect(2);
            }

            if (InterfaceScrollPanel.PanelContainer.Controls != null)
            {
                // Walk backwards because disposing a child control removes it from its parent's
                // collection, which would shift the indices of the controls not yet visited.
                for (int i = InterfaceScrollPanel.PanelContainer.Controls.Count - 1; i >= 0; i--)
                {
                    // A child that is not a ConfigureControl makes the cast throw; the empty catch
                    // skips it, and the Clear below still removes it.
                    try
                    {
                        ConfigureControl cctrl = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                        if (cctrl != null) //Remove controls
                        {
                            cctrl.Dispose();
                        }
                    }
                    catch { }
                }
                InterfaceScrollPanel.PanelContainer.Controls.Clear();
            }

            this.Cursor = Cursors.Default;
            GC.Collect(); //Perform garbage collection on all of the objects that are not in use.

            // The same check runs in DisplayForm before showing, so it runs on both opening and
            // closing.
            InterfaceController.CheckExisting(parentform, false);
        }

        /// <summary>
        /// A method to check the availability of host USB, Serial, and Network interfaces.
        /// </summary>
        protected override void CheckInterfaces()
        {
            //If the instance is not null, show that the interfaces are being checked.
            if (this != null)
            {
                this.Cursor = Cursors.WaitCursor;
            }

            ConfigWizardStepsGrid.Rows[0].Cells[4].Value = InternalConstants.LoadingAnimation;

            ConfigureAgainButton.Visible = false;
            finalscreen = false;
            // Each search starts with a fresh logger list.
            BaseForm.loggers = new List<InterfaceProduct>();
            InterfaceController.GottenCradles = false;
            BaseForm.waiting = false; //Flag to indicate if we are waiting for a logger to respond.
            BaseForm.gettinginfo = false; //Flag that indicates if logger information has been retrieved.
            BaseForm.waitinginfo = false;
            stepcomplete.Tag = -1;
            b_searchforloggersdone = false;
            // WizardStartup runs on a worker thread with no completion handler. Progress is
            // reported only through stepcomplete and b_searchforloggersdone, which are reset just
            // above so the worker never sees values from a previous search.
            System.ComponentModel.BackgroundWorker searchForLoggersWorker = new System.ComponentModel.BackgroundWorker();
            searchForLoggersWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(WizardStartup);
            searchForLoggersWorker.RunWorkerAsync();
        }

        /// <summary>
        /// A method to indicate that the configure screen should be shown again with new information: possibly detected new loggers.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The event arguments.</param>
        private void ConfigureAgain_Click(object sender, EventArgs e)
        {
            repeatconfigure = true;
            interfacesdisabled = false;
            ConfigureCancelButton.Text = InternalConstants.ResM.GetString((int)InternalConstants.Label.Close);
            CloseHideForm();
        }

        /// <summary>
        /// A method to indicate that we are done configuring the loggers.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The event arguments.</param>
        private void ConfigureCancel_Click(object sender, EventArgs e)
        {
            // Cancel only hides the window and records the click. DisplayForm clears cancelclicked
            // before the next showing.
            this.Hide();
            this.Cursor = Cursors.Default;
            BaseForm.cancelclicked = true;
        }

        private void ConfigForm_KeyDown(object sender, KeyEventArgs e)
        {
            // 112, 113 and 114 are Keys.F1, F2 and F3. F1 closes the window only while the
            // configure-again button is showing, matching that button's availability.
            if ((int)e.KeyCode == 112)
            {
                if (ConfigureAgainButton.Visible)
                {
                    CloseHideForm(); //Indicate that the quick configure form can be closed.
                }
            }
            else if ((int)e.KeyCode == 113)
            {
                SendKeys.Send(InternalConstants.HelpKeys);
            }
            else if ((int)e.KeyCode == 114)
            {
                StartRegularFormatProcess(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A method to display the quick config help page.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The event arguments.</param>
        private void ConfigureHelpButton_Click(object sender, EventArgs e)
        {
            GlobalSettings.ShowHelp(HELP_TOPICS.CONFIGURING_HELP_TOPIC); //Call display help.
        }

        /// <summary>
        /// A method to perform the function of displaying the new configure or downloading 
        /// file dialog based on the state of the programs.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">The event arguments.</param>
        private void ConfigureNextButton_Click(object sender, EventArgs e)
        {
            // Next repeats the interface search until the final screen is reached, and then acts
            // as a close button.
            if (!finalscreen)
            {
                CheckInterfaces();
            }
            else
            {
                CloseHideForm(); //Indicate that the quick configure form can be closed.
            }
        }

        /// <summary>
        /// A method to display the quick configuration form and initialize its variables. 
        /// </summary>
        internal void DisplayForm()
        {

            MainForm.Ftop = this.Top;
            MainForm.Fleft = this.Left;
            // Clear any cancel from a previous showing so it is not read as a new one.
            BaseForm.cancelclicked = false;

            InterfaceController.CheckExisting(parentform, false);

            // This blocks until the form is hidden or closed.
            this.ShowDialog();
        }
    }
}
