/*
 * Sets up and resets the configuration wizard form. LoadControls creates the two timers, binds the
 * completion and progress-stop delegates, and hands this form to the three config panels and the
 * steps grid, while RegisterEvents wires the panels' events to this form's handlers.
 * PasswordDialog prompts for the password of each logger that matches a cradle control, then
 * either restarts that control or marks it failed. RestartProcess disposes the interface controls,
 * resets the step grid and hides the pages and buttons. SetButtons sets captions, tooltips and
 * visibility depending on whether the final screen is showing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls.RadDock;
using Telerik.WinControls;

using Telerik.Reporting.Processing;



namespace DraveFen.DorveLia
{
    public partial class ConfigForm : DraveFen.DorveLia.BaseForm
    {
        private void LoadControls()
        {
            // Both timers are only created and given Tick handlers here; no interval is set and
            // neither is started.
            stepcomplete = new System.Windows.Forms.Timer();
            stepcomplete.Tick += new System.EventHandler(TimerTick);

            monitorusb = new System.Windows.Forms.Timer();
            monitorusb.Tick += new System.EventHandler(TimerTickUSB);

            // Both lambdas ignore their arguments and only forward completion to Step1Finish or
            // Step2Finish.
            task1finished = (id, response) => Step1Finish();
            task2finished = (value, colindex) => Step2Finish();

            // The lambda reads the selectedlogger field when it is invoked, not when it is
            // created, so it stops the progress bar of whichever logger is selected at that
            // moment.
            stopprogress = () => StopProgressBar(selectedlogger);

            this.Text = (InternalConstants.ResM.GetString("ConfigTitle") + InternalConstants.ProductName);

            // Active is assigned twice, so it ends up following ReviewSettingsCheckBox.Enabled,
            // the value assigned last.
            ConfigTTControl.Active = ConfigWizardStepsGrid.Enabled;
            ConfigTTControl.Active = ReviewSettingsCheckBox.Enabled;

            ConfigTTControl.SetToolTip(ReviewSettingsCheckBox, InternalConstants.ResM.GetString("ConfigReviewTT") + InternalConstants.ProductName);
            ConfigTTControl.SetToolTip(PreserveDescriptionCheck, InternalConstants.ResM.GetString("ConfigPreserveTT") + InternalConstants.ProductName);
            // Each panel and the grid get a reference back to this form, after the delegates above
            // already exist.
            this.config1.SetControls(this);
            this.config2.SetControls(this);
            this.config3.SetControls(this);
            this.ConfigWizardStepsGrid.SetGrid(this);
        }

        /// <summary>
        /// config2.UpdateChannelSelection shares the same handler as
        /// config1.ChannelSelectionChanged, so both panels drive one channel-selection update.
        /// </summary>
        protected override void RegisterEvents()
        {
            config1.LogIntervalChanged += new System.EventHandler(Readings_LogIntervalChanged);
            config1.UpdateChanged += new System.EventHandler(Readings_UpdateChanged);
            config1.DownloadPWChanged += new System.EventHandler(Readings_DownloadPWChanged);
            config1.ChannelSelectionChanged += new System.EventHandler(Readings_ChannelSelectionChanged);

            config2.FileGenerationChanged += new System.EventHandler(Alarms_FileGenerationChanged);
            config2.UpdateChannelSelection += new System.EventHandler(Readings_ChannelSelectionChanged);

            config2.CSVHelpClicked += new System.EventHandler(Alarms_CSVHelpClicked);
        }

        private void PasswordDialog(ConfigureControl Cradle)
        {
            // Every logger whose ProductInfo matches the cradle gets its own dialog, so a
            // duplicate match prompts more than once.
            foreach (InterfaceProduct logger in loggers)
            {
                if (logger.ProductInfo == Cradle.IntProduct)
                {
                    // The flag is read right after the modal dialog closes, so it is cleared first
                    // to stop an earlier success from carrying over.
                    PasswordVerified = false;

                    Password VerifyPW = new Password(logger.ProductInfo, this);
                    VerifyPW.CanSkip(true);
                    VerifyPW.Teleop(false);
                    VerifyPW.ShowDialog(this);
                    if (PasswordVerified)
                    {
                        // On success the password requirement is cleared before the cradle is
                        // started again.
                        Cradle.ConfigPassword = false;
                        Cradle.Start();
                    }
                    else
                    {
                        // On failure the cradle records a bad-password error code, shows its
                        // failed image and displays the localized message.
                        Cradle.ConfigError = DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_BAD_PASSWORD;
                        Cradle.FailedImage();
                        Cradle.DisplayErrorMessage(InternalConstants.ResM.GetString("ConfigPW"));
                    }
                }
            }
        }

        private void RestartProcess()
        {
            FormClose = false;
            pollinterfaces = false;
            refreshcount = 0;

            // The loop runs backwards because disposing a control removes it from its parent's
            // collection, which would shift the indices of a forward loop. A child that is not a
            // ConfigureControl fails the cast and is skipped by the empty catch.
            for (int j = InterfaceScrollPanel.PanelContainer.Controls.Count - 1; j > -1; j--)
            {
                try
                {
                    ConfigureControl temp = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[j];
                    if (temp != null)
                    {
                        // The click handler is detached before disposal so the form keeps no
                        // subscription to a disposed control.
                        temp.ClickedControl -= new System.EventHandler(Interface_Clicked);
                        temp.Dispose();
                    }
                }
                catch { }
            }

            // Clears whatever the loop left behind, such as children that were not
            // ConfigureControl.
            InterfaceScrollPanel.PanelContainer.Controls.Clear();

            // Step 1 is marked current with the blue checked image and steps 2 and 3 are reset to
            // grey. This needs the grid to have at least three rows.
            ConfigWizardStepsGrid.MasterTemplate.Rows[0].Cells[1].Image = global::DraveFen.DorveLia.Properties.Resources.radioButtonChecked_Blue_16;
            ConfigWizardStepsGrid.MasterTemplate.Rows[1].Cells[1].Image = global::DraveFen.DorveLia.Properties.Resources.radioButtonUnchecked_Grey_16;
            ConfigWizardStepsGrid.MasterTemplate.Rows[2].Cells[1].Image = global::DraveFen.DorveLia.Properties.Resources.radioButtonUnchecked_Grey_16;

            ConfigWizardStepsGrid.MasterTemplate.Rows[0].Cells[0].Value = string.Empty;
            ConfigWizardStepsGrid.MasterTemplate.Rows[1].Cells[0].Value = string.Empty;
            ConfigWizardStepsGrid.MasterTemplate.Rows[2].Cells[0].Value = string.Empty;

            // Hides every wizard page so that only the resume path below decides what shows next.
            for (int i = 0; i < MainScrollPanel.PanelContainer.Controls.Count; i++)
            {
                MainScrollPanel.PanelContainer.Controls[i].Visible = false;
            }

            this.config1.ClearData();
            ReviewSettingsCheckBox.Visible = false;
            PreserveDescriptionCheck.Visible = false;
            SaveProfileButton.Visible = false;
            ConfigureAgainButton.Visible = false;

            // The resume path is taken only when firmware files have data and skipupdate is false.
            // Otherwise the Next button stays hidden and the firmware controls are cleared.
            if ((InternalConstants.FirmwareFiles.HasData()) && (!skipupdate) && (InternalConstants.FirmwareFiles != null))
            {
                ResizingTabs.ResumeBasedonConfiguration(this, MainScrollPanel.PanelContainer, ConfigureNextButton, ConfigureCancelButton);
            }
            else
            {
                ConfigureNextButton.Visible = false;
                this.ClearFirmwareControls();
            }
        }

        private void SetButtons()
        {
            if (!finalscreen)
            {
                ConfigTTControl.SetToolTip(ConfigureAgainButton, InternalConstants.ResM.GetString("ConfigAgainTT") + InternalConstants.ProductName);
                ConfigTTControl.SetToolTip(ConfigureNextButton, InternalConstants.ResM.GetString("ConfigCurrentTT") + InternalConstants.ProductName);

                ConfigureAgainButton.Text = InternalConstants.ResM.GetString("ConfigAgain");
                ConfigureNextButton.Text = InternalConstants.ResM.GetString("ConfigCurrent");
                ConfigureCancelButton.Text = InternalConstants.ResM.GetString("ConfigCancel");

                // The two checkboxes and the Save Profile button follow the Cancel button's
                // visibility.
                this.ReviewSettingsCheckBox.Visible = ConfigureCancelButton.Visible;
                this.PreserveDescriptionCheck.Visible = ConfigureCancelButton.Visible;
                this.SaveProfileButton.Visible = ConfigureCancelButton.Visible;
            }
            else
            {
                // On the final screen all three buttons and both checkboxes are hidden. Their
                // captions and tooltips are still set, and Cancel is captioned with the close
                // text.
                ConfigTTControl.SetToolTip(ConfigureAgainButton, InternalConstants.ResM.GetString("ConfigAgainTT"));
                ConfigTTControl.SetToolTip(ConfigureNextButton, InternalConstants.ResM.GetString("ConfigCurrentTT") + InternalConstants.ProductName);

                ConfigureAgainButton.Text = InternalConstants.ResM.GetString("ConfigAgain");
                ConfigureNextButton.Text = InternalConstants.ResM.GetString("ConfigCurrent");
                ConfigureCancelButton.Text = InternalConstants.ResM.GetString("ConfigClose");

                ConfigureNextButton.Visible = false;
                ConfigureAgainButton.Visible = false;
                ConfigureCancelButton.Visible = false;

                this.ReviewSettingsCheckBox.Visible = false;
                this.PreserveDescriptionCheck.Visible = false;
            }
        }

        //metho to stop the progres bar in the interface control
        private void StopProgressBar(int ControlPosition)
        {
            ((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ControlPosition]).Stop();
        }
    }
}
