/*
 * Handles the wizard form's user events: the Next, Cancel, Help and Configure again buttons,
 * function-key shortcuts, the first showing of the window, and the steps grid's row and cell
 * formatting. Boolean fields shared across the partial class (firmwareavailable, configscreen,
 * finalscreen, download, updated) choose the branch each handler takes. The key handler reuses the
 * button handlers by calling them directly with null senders. Cancel and Next can both fall back
 * to ClearFirmwareControls, which resets the firmware state and returns the wizard to its first
 * step.
 */
using System;
using System.Text;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Drawing;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using System.Drawing.Drawing2D;
using Telerik.WinControls.UI.Docking;
using DraveFen;
using Telerik.WinControls;
using DraveFen.DorveLia;
using Telerik.WinControls.UI.Export;
using System.Data;

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {

        /// <summary>
        /// Clears the firmware flags, summary and device list and restores the button captions from
        /// resources. It ends by reopening the update form when updated is set, or otherwise
        /// turning off displayconfig and pollinterfaces.
        /// </summary>
        private void ClearFirmwareControls()
        {
            firmwareavailable = false;
            abortclose = false;
            finalscreen = false;

            this.ClearFirmwareSummary();
            // Indexing Rows[0] assumes the steps grid holds at least one row.
            ConfigWizardStepsGrid.SetCurrentRow(ConfigWizardStepsGrid.Rows[0]);
            if (this.MainScrollPanel.VerticalScrollBar.Value > 15)
            {
                // The guard only checks for more than 15, but two steps of 15 are taken, so the
                // panel moves up by at most 30, stopping at the scroll bar's minimum.
                this.MainScrollPanel.VerticalScrollBar.Value = Math.Max(this.MainScrollPanel.VerticalScrollBar.Minimum, this.MainScrollPanel.VerticalScrollBar.Value - 15);
                this.MainScrollPanel.VerticalScrollBar.Value = Math.Max(this.MainScrollPanel.VerticalScrollBar.Minimum, this.MainScrollPanel.VerticalScrollBar.Value - 15);
            }

            // With devices null, a later Next press in the firmware branch only clears the
            // controls again instead of starting an update.
            devices = null;
            this.DisplayInitialText();
            ConfigureNextButton.Text = InternalConstants.ResM.GetString("PageStringNext");
            ConfigureCancelButton.Text = InternalConstants.ResM.GetString("PageStringCancel");
            ConfigureAgainButton.Visible = false;

            if (updated)
            {
                this.OpenUpdateForm();
            }
            else
            {
                displayconfig = false;
                pollinterfaces = false;
            }
        }

        /// <summary>
        /// Runs the same sequence as Next on the final screen: clears three flags and reopens the
        /// update form.
        /// </summary>
        private void ConfigureAgain_Click(object sender, EventArgs e)
        {
            repeatconfigure = false;
            interfacesdisabled = false;
            configscreen = false;
            this.OpenUpdateForm();
        }

        private void ConfigForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Because && binds tighter than ||, this reads (download and F12) or (not download and
            // F2), so the shortcut key depends on the mode. Inside it, finalscreen picks the
            // action: Configure again before the final screen, Next on it, each only when its
            // button is visible.
            if (download && e.KeyCode == Keys.F12 || !download && e.KeyCode == Keys.F2)
            {
                if (ConfigureAgainButton.Visible && !finalscreen)
                {
                    ConfigureAgain_Click(null, EventArgs.Empty);
                }
                if (ConfigureNextButton.Visible && finalscreen)
                {
                    ConfigureNextButton_Click(null, EventArgs.Empty);
                }
            }
            else if (e.KeyCode == Keys.F1)
            {
                // Both arguments are null, which the help handler never reads.
                ConfigureHelpButton_Click(null, null);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                ConfigureCancelButton_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Without firmware pending, Cancel abandons the firmware configuration; with firmware
        /// available, it only resets the wizard to its first step.
        /// </summary>
        private void ConfigureCancelButton_Click(object sender, EventArgs e)
        {
            if (!firmwareavailable)
            {
                this.CancelFirmwareConfig();
            }
            else
            {
                this.ClearFirmwareControls();
            }
        }

        private void ConfigureHelpButton_Click(object sender, EventArgs e)
        {
            // The two firmware help topics apply only in configure mode (not download) on the
            // configuration screen. Every other case shows the general configure topic.
            if (!download && configscreen)
            {
                if (firmwareavailable)
                {
                    GlobalSettings.ShowHelp(HELP_TOPICS.FIRMWARE_CONFIGURE_HELP);
                }
                else
                {
                    GlobalSettings.ShowHelp(HELP_TOPICS.FIRMWARE_DEVICE_STATUS_HELP);
                }
            }
            else
            {
                GlobalSettings.ShowHelp(HELP_TOPICS.CONFIGURE_HELP);
            }
        }

        private void ConfigureNextButton_Click(object sender, EventArgs e)
        {
            if (firmwareavailable)
            {
                // Clearing the flag first means a later Next press takes the configuration path
                // rather than the update path.
                firmwareavailable = false;
                this.Cursor = Cursors.WaitCursor;
                if (devices != null)
                {
                    // Both buttons stay disabled and abortclose is set while Updater.StartUpdate
                    // receives the device list by reference. The wait cursor is not restored in
                    // this method.
                    ConfigureNextButton.Enabled = false;
                    ConfigureCancelButton.Enabled = false;
                    abortclose = true;
                    Updater.StartUpdate(ref devices);
                }
                else
                {
                    this.ClearFirmwareControls();
                }
            }
            else
            {
                // The first press outside the configuration screen stops every configure control.
                // The cast requires each control in the panel to be a ConfigureControl; any other
                // type would throw.
                if (!configscreen)
                {
                    ActivateLabel(DraveFen.SDK.DraveFenIO.LED_MODE.ACTIVATION);
                    bool finalpass = false;
                    for (int i = 0; i < InterfaceScrollPanel.PanelContainer.Controls.Count; i++)
                    {
                        ConfigureControl Cancelconfigure = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                        // finalpass becomes true if any control is in its first configure pass.
                        if (Cancelconfigure.FirstPassConfigure)
                        {
                            finalpass = true;
                        }
                        if (Cancelconfigure.ShowingProgress)
                        {
                            Cancelconfigure.HideProgress();
                        }
                        // A control whose progress had completed is shown as cancelled, with an
                        // unknown status and the failed image.
                        if (Cancelconfigure.ProgressComplete)
                        {
                            Cancelconfigure.SetSummaryStatus(ConfigureStatus.Unknown);
                            Cancelconfigure.FailedImage();
                            Cancelconfigure.SetStopSummary(InternalConstants.ResM.GetString("PageStringInfo"), InternalConstants.ResM.GetString("PageStringCancelled"), InternalConstants.ProductName);
                        }
                    }
                    // If any control was in its first pass, the configured text is shown.
                    // Otherwise the interface panel is reset to the UNKNOWN device type.
                    if (finalpass)
                    {
                        this.DisplayConfiguredText();
                    }
                    else
                    {
                        ActivateType(DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNKNOWN, InterfaceScrollPanel, false);
                    }
                    // Setting configscreen sends the next press to the else branch below.
                    configscreen = true;
                }
                else
                {
                    if (!finalscreen)
                    {
                        // On the configuration screen before the final one, configuration runs
                        // only when configtype is nonzero. With configtype 0, the press does
                        // nothing.
                        if (configtype != 0)
                        {
                            ExecuteConfiguration(MainScrollPanel);
                            PreserveDescriptionCheck.Visible = false;
                            return;
                        }
                    }
                    else
                    {
                        repeatconfigure = false;
                        interfacesdisabled = false;
                        configscreen = false;
                        this.OpenUpdateForm();
                    }
                }
            }
        }

        private void ConfigWindow_Shown(object sender, EventArgs e)
        {
            BaseFormShown();

            // Hiding the second step in download mode is guarded by the row count, so a one-row
            // grid is left alone.
            if (ConfigWizardStepsGrid.Rows.Count > 1)
            {
                if (download)
                {
                    ConfigWizardStepsGrid.Rows[1].IsVisible = false;
                }
            }
            // Height is RecoverButton's bottom plus a margin. The default margin is 35 times the
            // scale, truncated; for example, Top 400, Height 30 and scale 1.5 give 400 + 30 + 52.5
            // = 482.5, stored as 482.
            if (InternalConstants.NeedsUICorrection || MainForm.ScaleValue < 1.5 || !MainForm.AllScreenSizeValid())
            {
                // StrComp with CompareMethod.Text compares without case and returns 0 on a match,
                // so this tests for a Japanese culture.
                if (Microsoft.VisualBasic.Strings.StrComp(InternalConstants.Culture.Name, "ja-JP", Microsoft.VisualBasic.CompareMethod.Text) == 0 && !InternalConstants.NeedsUICorrection)
                {
                    // ScaleValue is compared exactly, so a scale such as 1.1 falls through to the
                    // scaled formula.
                    if (MainForm.ScaleValue == 1.0)
                    {
                        this.Height = RecoverButton.Bottom + 40;
                    }
                    else if (MainForm.ScaleValue == 1.25)
                    {
                        this.Height = RecoverButton.Top + RecoverButton.Height + 50;
                    }
                    else
                    {
                        this.Height = (int)(RecoverButton.Top + RecoverButton.Height + (35 * MainForm.ScaleValue));
                    }
                }
                else if (InternalConstants.NeedsUICorrection)
                {
                    // In correction mode with the Japanese culture at a scale other than 1.0 or
                    // 1.25, Height is left unchanged.
                    if (Microsoft.VisualBasic.Strings.StrComp(InternalConstants.Culture.Name, "ja-JP", Microsoft.VisualBasic.CompareMethod.Text) == 0)
                    {
                        if (MainForm.ScaleValue == 1.0)
                        {
                            this.Height = RecoverButton.Bottom + 100;
                        }
                        else if (MainForm.ScaleValue == 1.25)
                        {
                            this.Height = RecoverButton.Bottom + 125;
                        }
                    }
                    else if (MainForm.ScaleValue == 1.0)
                    {
                        this.Height = RecoverButton.Top + RecoverButton.Height + 40;
                    }
                    else
                    {
                        this.Height = (int)(RecoverButton.Top + RecoverButton.Height + (35 * MainForm.ScaleValue));
                    }
                    // The minimum height is raised to fit both scroll panels plus 40 pixels, and
                    // the minimum width is kept.
                    this.MinimumSize = new Size(this.MinimumSize.Width, this.InterfaceScrollPanel.Height + this.MainScrollPanel.Height + 40);
                }
                else
                {
                    this.Height = (int)(RecoverButton.Top + RecoverButton.Height + (35 * MainForm.ScaleValue));
                }
            }
            else
            {
                this.Height = (int)(RecoverButton.Top + RecoverButton.Height + (35 * MainForm.ScaleValue));
            }
        }

        private void ConfigWizardStepsGrid_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            this.ApplyCustomCellFormatting(e, true);
            // Alignment and padding are set after the shared formatting, so they override whatever
            // it applied. The 25-pixel top padding places the text low within the 60-pixel rows
            // set in CreateRow.
            e.CellElement.TextAlignment = ContentAlignment.BottomLeft;
            e.CellElement.Padding = new Padding(17, 25, 0, 0);
        }

        private void ConfigWizardStepsGrid_CreateRow(object sender, GridViewCreateRowEventArgs e)
        {
            e.RowInfo.Height = 60;
        }

        private void ConfigWizardStepsGrid_CurrentRowChanging(object sender, CurrentRowChangingEventArgs e)
        {
            // Row changes on the steps grid are handed to the shared handler, with false passed as
            // its second argument.
            this.HandleConfigStepRowChanging(e, false);
        }
    }
}
