/*
 * Event handlers for the profile configuration form: the Configure Again, Cancel, Next and Help
 * buttons, the F5, F6 and F12 keys, and form closing. The shared fields firmwareavailable,
 * finalscreen, devices, cancelclicked and abortclose decide which branch each handler takes.
 * Before Configure Again queries a download, or Next finalizes a profile, an expiry gate runs when
 * Generic30FakeGenuine is set: an expiry date earlier than a date read from resources shows an
 * info dialog and stops the action. Most real work is handed to MainForm helpers.
 */
#pragma warning disable CS0108, CS1591
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls;

namespace DraveFen.DorveLia {
    public partial class ProfileConfiguration : BaseForm {
        /// <summary>
        /// Clears the repeat and interface-disabled flags and resets the Cancel button text before
        /// the expiry gate, so these take effect even when the gate returns early.
        /// </summary>
        private void ConfigureAgain_Click(object sender, System.EventArgs e) {
            repeatconfigure = false;
            interfacesdisabled = false;
            MainForm.SetButtonState(ConfigureCancelButton, InternalConstants.ResM.GetString("11755"));
            MainForm.SetButtonState(ConfigureCancelButton, InternalConstants.ResM.GetString("11755"));
            System.DateTime expirydate;
            // Picks the expiry source: the current profile when ProductVersion is nonzero or
            // SDKNumber is 80, else the current interface; for example ProductVersion 0 with
            // SDKNumber 79 uses the interface date.
            if (configprofile.ProductVersion != 0 || configprofile.SDKNumber == 80) {
                expirydate = MyProject.Forms.MainForm.CurrentProfile.ExpiryDate;
            } else {
                expirydate = MyProject.Forms.MainForm.CurrentInterface.ExpiryDate;
            }
            DateTime datenow = expirydate;
            if (configprofile.Generic30FakeGenuine) {
                // Compare below zero means the expiry date is strictly earlier than the resource
                // date; an equal date passes and the download query goes ahead.
                if (DateTime.Compare(Conversions.ToDate(datenow), DateTimeType.FromString(InternalConstants.ResM.GetString("50544 | Date"))) < 0) {
                    var expireDlg = new DialogBox(InternalConstants.ResM.GetString("58121"), InternalConstants.ResM.GetString("58122"), InternalConstants.ProductName, MessageBoxButtons.OK, RadMessageIcon.Info, HELP_TOPICS.EXPIRED);
                    try {
                        System.Windows.Forms.DialogResult dialogResult = expireDlg.ShowDialog(this);
                    } finally {
                        // Disposing in finally releases the dialog even if ShowDialog throws; the
                        // dialog result is not used.
                        if (expireDlg != null) {
                            expireDlg.Dispose();
                        }
                    }

                    return;
                }
            }
            MainForm.QueryDownload(this);
        }

        private void ConfigureCancel_Click(object sender, System.EventArgs e) {
            // With a firmware update on offer, Cancel only skips it: Next is enabled and MainForm
            // returns to its cancel state while this form stays up.
            if (firmwareavailable) {
                skipupdate = true;
                MainForm.SetCheckBoxState(ConfigureNextButton, true);
                MainForm.CancelState();
                return;
            }
            DisplayForm();
            MainForm.LTLogObj.SetTextBoxDisplayer(this, MainForm.ConfigProfileTextBox);
            // Set after DisplayForm because DisplayForm resets cancelclicked to false.
            cancelclicked = true;
        }

        private void ConfigForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyData == System.Windows.Forms.Keys.F5) {
                // Configure button (F5)
                if (ConfigureAgainButton.Visible) {
                    // Runs only while Configure Again is visible, and calls QueryDownload directly
                    // without the flag resets and expiry gate of ConfigureAgain_Click.
                    MainForm.QueryDownload(this);
                }
            } else if (e.KeyData == System.Windows.Forms.Keys.F6) {
                // Cancel button (F6)
                MainForm.SelectProfileMenu(this);
            } else if (e.KeyData == System.Windows.Forms.Keys.F12) {
                // Help button (F12)
                MainForm.LibraryHelper(this, null, MyProject.Forms.MainForm.HelpKeywordHash);
            }
        }

        private void ConfigureHelpButton_Click(object sender, System.EventArgs e) {
            MainForm.HelpInformation(HELP_TOPICS.FIRMWARE_CHECK);
        }

        private void ConfigureNextButton_Click(object sender, System.EventArgs e) {
            // Leaving the firmware stage: firmwareavailable is cleared first, then the start form
            // is shown.
            if (firmwareavailable) {
                firmwareavailable = false;
                DisplayForm();
                // With devices present, both buttons are enabled, abortclose is set and
                // ResetFirmwareDisplay receives devices by reference; without devices only the
                // cancel state is restored.
                if (devices is object) {
                    MainForm.SetCheckBoxState(ConfigureNextButton, true);
                    MainForm.SetCheckBoxState(ConfigureCancelButton, true);
                    abortclose = true;
                    MainForm.ResetFirmwareDisplay(Updater, ref devices);
                } else {
                    MainForm.CancelState();
                }
            } else if (!finalscreen)
            {
                System.DateTime expirydate;
                if (configprofile.ProductVersion != 0 || configprofile.SDKNumber == 80) {
                    expirydate = MyProject.Forms.MainForm.CurrentProfile.ExpiryDate;
                } else {
                    expirydate = MyProject.Forms.MainForm.CurrentInterface.ExpiryDate;
                }
                DateTime datenow = expirydate;
                if (configprofile.Generic30FakeGenuine) {
                    if (DateTime.Compare(Conversions.ToDate(datenow), DateTimeType.FromString(InternalConstants.ResM.GetString("50544 | Date"))) < 0) {
                        var expireDlg = new DialogBox(InternalConstants.ResM.GetString("58121"), InternalConstants.ResM.GetString("58122"), InternalConstants.ProductName, MessageBoxButtons.OK, RadMessageIcon.Info, HELP_TOPICS.EXPIRED);
                        try {
                            System.Windows.Forms.DialogResult dialogResult = expireDlg.ShowDialog(this);
                        } finally {
                            if (expireDlg != null) {
                                expireDlg.Dispose();
                            }
                        }

                        return;
                    }
                }
                MainForm.FinalizeConfigProfile(this);
            } else {
                MainForm.SelectProfileMenu(this);
            }
        }

        /// <summary>
        /// Undoes firmware-stage state: flags cleared, Next enabled, both button texts reset and
        /// logging pointed back at the profile text box.
        /// </summary>
        private void ClearFirmwareControls() {
            firmwareavailable = false;
            abortclose = false;
            MainForm.SetCheckBoxState(ConfigureNextButton, true);
            MainForm.SetButtonState(ConfigureCancelButton, InternalConstants.ResM.GetString("11755"));
            MainForm.SetButtonState(ConfigureNextButton, InternalConstants.ResM.GetString("11756"));
            MainForm.LTLogObj.SetTextBoxDisplayer(this, MainForm.ConfigProfileTextBox);
            if (MainScrollPanel.VerticalScrollBar.Value > 0) {
                // Scrolls up by 10, clamped at Minimum: a Value of 25 becomes 15, while 4 becomes
                // Minimum.
                MainScrollPanel.VerticalScrollBar.Value = Math.Max(MainScrollPanel.VerticalScrollBar.Minimum, MainScrollPanel.VerticalScrollBar.Value - 10);
                MainScrollPanel.VerticalScrollBar.Value = MainScrollPanel.VerticalScrollBar.Value - 0;
            }

            // devices is dropped before the display configuration and description are rebuilt and
            // the firmware controls disabled.
            devices = null;
            MainForm.RetrieveDisplayConfiguration(this);
            MainForm.RestoreDescription(this, configprofile, PreserveDescriptionCheck.Checked);
            MainForm.DisableFirmwareControls(this);
        }

        internal void DisplayForm() {
            // Records this form's Top and Left on MainForm before switching to the start form.
            MainForm.Ftop = Top;
            MainForm.Fleft = Left;
            cancelclicked = false;
            MainForm.DisplayStartForm(MainForm.FormRef(), false);
            MainForm.CancelState();
        }

        private void ConfigWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            if (InterfaceScrollPanel.ContainedPanel.Controls is object) {
                // Iterates from the end because disposing a control removes it from its parent's
                // collection, which would shift later indices in a forward loop.
                for (int i = InterfaceScrollPanel.ContainedPanel.Controls.Count - 1; i >= 0; i -= 1) {
                    try {
                        // A control that is not a ConfigureControl fails the cast and is skipped
                        // by the empty catch, so one bad entry does not stop the rest.
                        var cpanel = (ConfigureControl)InterfaceScrollPanel.ContainedPanel.Controls[i];
                        if (cpanel is object) {
                            cpanel.Dispose();
                        }
                    } catch {
                    }
                }

                InterfaceScrollPanel.ContainedPanel.Controls.Clear();
            }

            ((MainForm)Application.OpenForms[0]).pconfigwindow = null;
            // Runs after the window reference on the first open form, cast to MainForm, has been
            // cleared.
            MainForm.ConfigWindowClosing(this, e);
        }
    }
}
#pragma warning restore CS0108, CS1591
