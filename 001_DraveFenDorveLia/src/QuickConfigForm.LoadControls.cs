/*
 * Configuration wizard logic for loggers sitting in cradles, each cradle shown as a
 * ConfigureControl in InterfaceScrollPanel. LoadControls wires the shared timers and step
 * callbacks, then starts interface polling. When a cradle control is clicked, its progress bar is
 * stopped, the matching logger is found and configured, and the outcome is passed to Step3Finish
 * before a completion message is shown in MainScrollPanel. PasswordDialog gates a cradle behind a
 * password check, and RestartProcess clears the step grid and panel and polls again.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
#pragma warning disable S101

namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        protected override void Interface_Clicked(object sender, System.EventArgs e)
        {

            bool ConfigurationApplied = false;

            ConfigureControl Cradle = (ConfigureControl)sender;
            // The progress bar is stopped before the empty-list check, so it stops even when no
            // logger is attached.
            StopProgressBar(InterfaceScrollPanel.PanelContainer.Controls.IndexOf(Cradle));
            if (loggers.Count == 0) { return; }
            // Defaults to the first logger; the loop overwrites it with the last logger whose
            // cradle matches, so if none matches, logger 0 is configured.
            BaseForm.selectedlogger = 0;

            for (int i = 0; i < loggers.Count; i++)
            {
                if (GetCradlePosition(loggers[i]) == Cradle) { BaseForm.selectedlogger = i; }
            }
            // A zero result counts as success, and only then is the CSV populated; its boolean
            // result becomes the applied flag.
            if ((int)DraveFenCommandInterface.SetCHIPIDAndConfigLogger(loggers[selectedlogger]) == 0)
            {
                ConfigurationApplied = InterfaceFuncs.PopulateCsvWithData(loggers[selectedlogger].ProductInfo);
            }
            else
            {
                ConfigurationApplied = false;
            }
            // With an empty main panel, Step3Finish and the message are skipped entirely.
            if (MainScrollPanel.PanelContainer.Controls.Count > 0)
            {
                Step3Finish(ConfigurationApplied);
            }
            else
            {
                return;
            }
            String msg =
            InternalConstants.ResM.GetString("IDS_LOGGERCONFIGCOMPLETE") +
            DraveFenCommandInterface.GetLoggerDetails(loggers[selectedlogger].ProductInfo) + System.Environment.NewLine;

            ((RadLabel)MainScrollPanel.PanelContainer.Controls[0]).Text = InterfaceFuncs.FormatLoggerMessage(msg, " ", false);
            // Branding picks which follow-up control is revealed: index 1 for L2EH, otherwise
            // index 2.
            if ((int)InternalConstants.Branding == (int)BRANDING.L2EH)
            {
                MainScrollPanel.PanelContainer.Controls[1].Visible = true;
                return;
            }
            MainScrollPanel.PanelContainer.Controls[2].Visible = true;
        }

        private void LoadControls()
        {
            // Timers are created and given handlers here but not started.
            stepcomplete = new System.Windows.Forms.Timer();               // Set common timers for all objects
            stepcomplete.Tick += new System.EventHandler(TimerTick);
            monitorusb = new System.Windows.Forms.Timer();
            monitorusb.Tick += new System.EventHandler(TimerTickUSB);
            // These callbacks discard their arguments and only advance the wizard steps.
            task1finished = (id, response) => Step1Finish();
            task2finished = (value, colindex) => Step2Finish();
            // The selected logger index is passed as the panel position of the control to stop.
            stopprogress = () => StopProgressBar(selectedlogger);
            this.Text = InternalConstants.ResM.GetString("IDS_CONFIG_WIZARD_TITLE") + " - " + InternalConstants.ProductName;
            ConfigTTControl.AutomaticDelay = 10;
            ConfigTTControl.ShowAlways = true;
            ConfigTTControl.UseFading = false;
            DisplayFunctions.DisplayLanguageTranslations(this);
            PollInterface();
        }
        private void PasswordDialog(ConfigureControl Cradle)
        {
            // Every logger whose cradle matches gets its own dialog in turn.
            foreach (InterfaceProduct ProductInfo in loggers)  // can have multiple devices in different cradles
                if (GetCradlePosition(ProductInfo) == Cradle)
                {
                    {
                        {
                            // Reset before the dialog opens; the branch below reads this flag
                            // afterwards rather than the returned DialogResult.
                            PasswordVerified = false;
                            Password NewPasswordDialog = new Password(ProductInfo.ProductInfo, this, false, true);
                            NewPasswordDialog.Owner = this;
                            DialogResult PreProgramDialog = NewPasswordDialog.ShowDialog(this);
                            if (PasswordVerified)
                            {
                                Cradle.ActiveImage();
                                Cradle.ClearDiagCheck(false);
                            }
                            else
                            {
                                // On failure the cradle is deselected and redrawn before the error
                                // text is shown.
                                Cradle.Selected = false;
                                Cradle.Refresh();
                                Cradle.DisplayErrorMessage(InternalConstants.ResM.GetString("IDS_ENSURELOGGERSAME"));
                                Cradle.ClearDiagCheck(true);
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                }
        }
        /// <summary>
        /// The form disposes itself once it has closed.
        /// </summary>
        private void QuickConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Dispose();
        }
        private void QuickConfigForm_Move(object sender, System.EventArgs e)
        {
            FormPositioning.ShowRightAlignedProgressBarPanel(this);
        }
        private void RestartProcess()
        {
            // Flags are cleared and the panel emptied before PollInterface, so polling rebuilds
            // the cradle controls from scratch.
            BaseForm.FormClose = false;
            BaseForm.pollinterfaces = false;
            InterfaceScrollPanel.PanelContainer.Controls.Clear();
            // Clears the status cell of each of the three wizard steps.
            ConfigWizardStepsGrid.Rows[(int)BaseForm.ConfigSteps.Step1].Cells[1].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[(int)BaseForm.ConfigSteps.Step2].Cells[1].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[(int)BaseForm.ConfigSteps.Step3].Cells[1].Value = string.Empty;
            PollInterface();
            SetupInterfaceClientMessage();
        }
        /// <summary>
        /// ControlPosition must be a valid index in the panel, and the control there must be a
        /// ConfigureControl, or the cast throws.
        /// </summary>
        private void StopProgressBar(int ControlPosition)
        {
            ((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ControlPosition]).Stop();
        }
    }
}
