/*
 * Progress-stage helpers for the configuration wizard form. RestartProcess resets the step grid
 * and panels and sets the form's close and poll flags. SetButtons chooses button text and tooltips
 * from the finalscreen flag. ShowDownloadStop asks the user whether to stop a download.
 * StopProgressBar halts one configure control in the interface panel.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using DraveFen.CustomControls;

namespace DraveFen.DorveLia {
    public partial class WizardForm : BaseForm {
        /// <summary>
        /// With ClosingSpeed Fast, FormClose and abortclose are set. With Normal, pollinterfaces
        /// and abortclose are set. With Slow, none of the three flags change. The screen is then
        /// reset to the first step.
        /// </summary>
        private void RestartProcess() {
            if (InternalConstants.ClosingSpeed == InternalConstants.AnimateValues.Fast) {
                FormClose = true;
            }
            if (InternalConstants.ClosingSpeed == InternalConstants.AnimateValues.Normal) {
                pollinterfaces = true;
            }
            if (InternalConstants.ClosingSpeed != InternalConstants.AnimateValues.Slow) {
                abortclose = true;
            }
            InterfaceScrollPanel.Controls.Clear();
            ConfigWizardStepsGrid.Rows[0].Cells[0].Style.BackColor = InternalConstants.HighlightColour;
            ConfigWizardStepsGrid.Rows[0].Cells[0].Style.ForeColor = InternalConstants.InterfaceColour;
            ConfigureCancelButton.Text = InternalConstants.ResM.GetString("44");
            // Row 1 exists only when the grid has more than one step, so a one-step grid skips
            // this part.
            if (ConfigWizardStepsGrid.RowCount > 1) {
                ConfigWizardStepsGrid.Rows[1].Cells[0].Style.BackColor = InternalConstants.HighlightColour.LightColourBrush();
                ConfigWizardStepsGrid.Rows[1].Cells[0].Style.ForeColor = InternalConstants.InterfaceColour;
                if (download) {
                    ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.ResM.GetString("2708");
                } else {
                    ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.ResM.GetString("2706");
                }
            }
            // This disables every control on the main panel so that the user cannot change
            // settings while the run restarts.
            for (var i = 0; i < MainScrollPanel.Controls.Count; i += 1) {
                MainScrollPanel.Controls[i].Enabled = false;
            }
            Functions.SetCursor(this);
            LT_USB.FireRunMethod(false);
        }

        private void SetButtons() {
            if (!finalscreen) {
                ConfigTTControl.SetToolTip(ConfigureAgainButton, string.Format(InternalConstants.ResM.GetString("950"), InternalConstants.ProductName));
                ConfigTTControl.SetToolTip(ConfigureNextButton, string.Format(InternalConstants.ResM.GetString("3098"), InternalConstants.ProductName));
                ConfigureNextButton.Text = InternalConstants.ResM.GetString("2710");
            } else {
                ConfigTTControl.SetToolTip(ConfigureNextButton, InternalConstants.ResM.GetString("2651"));
                ConfigureCancelButton.Text = InternalConstants.ResM.GetString("885");
                ConfigureNextButton.Text = InternalConstants.ResM.GetString("2693");
                ConfigureNextButton.Enabled = true;
            }
        }

        internal DialogResult ShowDownloadStop() {
            // The dialog is modal and owned by this form. The using block disposes it after
            // ShowDialog returns, and the caller gets its result.
            using (var downloadstop = new DecisionBox(
                InternalConstants.ResM.GetString("2687"),
                InternalConstants.ResM.GetString("1031"),
                false,
                InternalConstants.ResM.GetString("2688"),
                RadMessageIcon.Exclamation,
                false,
                false,
                false)) {
                downloadstop.Cursor = Cursors.Arrow;
                return downloadstop.ShowDialog(this);
            }
        }

        private void StopProgressBar(int ControlPosition) {
            ((ConfigureControl)InterfaceScrollPanel.Controls[ControlPosition]).Stop();
        }
    }
}
