/*
 * Event handlers for the automation section of the Settings form keep linked controls consistent.
 * Choosing to mail a format clears its auto-export option, typing into a custom value or format
 * box selects the matching radio button, and email or FTP automation is switched back off when its
 * settings check fails. Keys typed into the date and time format boxes are filtered through
 * CheckKeyAllowed, and their TextChanged handlers shorten overlong runs of format letters. The two
 * clear-queue handlers wait on MainForm's EmailActive or FtpActive flag, then set that flag while
 * they empty the shared list.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen;
using Telerik.WinControls;
using System.ComponentModel.Design;
using System.Net.Mail;
using System.Net.Http;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Util.Store;
using Telerik.WinControls.UI.Localization;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        private void SendHtmlMailCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Only the change to checked acts here; unchecking the mail option leaves the HTML
            // auto-export box as it is.
            if (SendHtmlMailCheck.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                ExportHtmlAutoCheck.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Same pairing as the HTML handler: checking this mail option clears the Mac auto-export
        /// option.
        /// </summary>
        private void SendMacMailCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (SendMacMailCheck.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                ExportMacAutoCheck.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Same pairing for the text format and its auto-export option.
        /// </summary>
        private void SendTextMailCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (SendTextMailCheck.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                ExportTextAutoCheck.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Same pairing for the PDF format and its auto-export option.
        /// </summary>
        private void SendPdfMailCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (SendPdfMailCheck.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                ExportPdfAutoCheck.CheckState = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        private void MKTCustomValueText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Marking Enter as handled stops the text box from processing that character.
                e.Handled = true;
            }
        }

        private void MKTCustomValueText_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text, even a lone "-", selects the custom-value radio button.
            if (MKTCustomValueText.Text != "")
            {
                MKTCustomValueRadio.CheckState = CheckState.Checked;
            }
            // The partial inputs "-", "-0." and "" are not parsed. Other text that fails to parse,
            // such as "abc", falls into the empty catch and stays as typed.
            if (MKTCustomValueText.Text != "-")
            {
                if (MKTCustomValueText.Text != "-0.")
                {
                    if (MKTCustomValueText.Text != "")
                    {
                        try
                        {
                            double v = double.Parse(MKTCustomValueText.Text);
                            // Clamps the value to the range -1000 to 1000, so "1500" becomes
                            // "1000". Setting Text raises this handler again, and "1000" then
                            // parses within range, so the text is not changed again.
                            if (v > 1000)
                            {
                                MKTCustomValueText.Text = "1000";
                            }
                            if (v < -1000)
                            {
                                MKTCustomValueText.Text = "-1000";
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        private void AutomationDisplayCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            // Clearing the display option forces the PDF auto-export option on.
            if (!AutomationDisplayCheck.Checked)
            {
                ExportPdfAutoCheck.Checked = true;
            }
        }

        private void CustomDateFormat_KeyDown(object sender, KeyEventArgs e)
        {
            if (!CheckKeyAllowed(e, true))
            {
                // SuppressKeyPress keeps the rejected key's character out of the box; Handled also
                // marks the key as consumed.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        private void CustomTimeFormat_KeyDown(object sender, KeyEventArgs e)
        {
            if (!CheckKeyAllowed(e, false))
            {
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        private void CustomDateFormat_TextChanged(object sender, EventArgs e)
        {
            // The caret position is saved before the Text assignments and restored afterward.
            int start = CustomDateFormat.SelectionStart;
            // Longer runs are replaced before shorter ones. Six d's become "dddd". Seven become
            // "dddd" plus "d", which the five-letter rule then collapses to "dddd". Each change to
            // Text raises this handler again on the shortened text.
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("dddddd", "dddd");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("MMMMMM", "MMMM");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("ddddd", "dddd");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("MMMMM", "MMMM");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("yyyyy", "yyyy");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("hhhhh", "hh");
            CustomDateFormat.Text = CustomDateFormat.Text.Replace("HHHHH", "HH");
            CustomDateFormat.SelectionStart = start;
            // Any text selects the custom date radio button; emptying the box does not deselect
            // it.
            if (CustomDateFormat.TextLength > 0)
            {
                DateCustomRadio.Checked = true;
            }
        }

        private void CustomTimeFormat_TextChanged(object sender, EventArgs e)
        {
            int start = CustomTimeFormat.SelectionStart;
            // Same normalisation as the date box, with its own set of letters; "ddddd" and "MMMMM"
            // are collapsed here as well.
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("hhhhh", "hh");
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("HHHHH", "HH");
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("mmmmm", "mm");
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("ttttt", "tt");
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("ddddd", "dddd");
            CustomTimeFormat.Text = CustomTimeFormat.Text.Replace("MMMMM", "MMMM");
            CustomTimeFormat.SelectionStart = start;
            if (CustomTimeFormat.TextLength > 0)
            {
                TimeCustomRadio.Checked = true;
            }
        }

        private bool CheckKeyAllowed(KeyEventArgs e, bool Date)
        {
            bool allowed = false;
            //M h d y s t ()
            if (e.KeyCode == Keys.M || e.KeyCode == Keys.H || e.KeyCode == Keys.D || e.KeyCode == Keys.Y || e.KeyCode == Keys.S || e.KeyCode == Keys.T || e.KeyCode == Keys.D0 || e.KeyCode == Keys.D9 || e.KeyCode == Keys.Right || e.KeyCode == Keys.Left || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.End || e.KeyCode == Keys.Home || e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                allowed = true;
            }
            if (Date)
            {
                // Date formats also allow the minus and slash keys, on both the main keyboard and
                // the numeric keypad.
                if (e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemQuestion || e.KeyCode == Keys.Divide)
                {
                    allowed = true;
                }
            }
            else
            {
                // Time formats instead allow semicolon, comma, period and keypad decimal. The
                // date-only keys fall through here and are rejected.
                if (e.KeyCode == Keys.OemSemicolon || e.KeyCode == Keys.Oemcomma || e.KeyCode == Keys.Decimal || e.KeyCode == Keys.OemPeriod)
                {
                    allowed = true;
                }
            }
            return allowed;
        }

        private void AutomationEmailRequestCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (AutomationEmailRequestCheck.Checked)
            {
                // The validity check's result is written back to the box, so failed settings
                // uncheck it. That change raises this handler again, but the Checked guard ends
                // it.
                AutomationEmailRequestCheck.Checked = EmailSettingsValid();
            }
        }

        private void AutomationEmailAutoCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (AutomationEmailAutoCheck.Checked)
            {
                // Same check-and-revert pattern for automatic email.
                AutomationEmailAutoCheck.Checked = EmailSettingsValid();
            }
        }

        private void AutomationFtpRequestCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (AutomationFtpRequestCheck.Checked)
            {
                // Same pattern using FtpSettingsValid for FTP on request.
                AutomationFtpRequestCheck.Checked = FtpSettingsValid();
            }
        }

        private void AutomationFtpAutoCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (AutomationFtpAutoCheck.Checked)
            {
                // Same pattern for automatic FTP upload.
                AutomationFtpAutoCheck.Checked = FtpSettingsValid();
            }
        }

        private void EmailClearQueue_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Polls every 100 ms on the UI thread until EmailActive is cleared elsewhere, so the
            // form does not respond while waiting. The flag is then held true while Files2Email is
            // cleared.
            while (MainForm.EmailActive)
            {
                System.Threading.Thread.Sleep(100);
            }
            MainForm.EmailActive = true;
            MainForm.Files2Email.Clear();
            MainForm.EmailActive = false;
            Cursor = Cursors.Default;
        }

        private void FTPClearQueue_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            // Same wait-and-hold on FtpActive around clearing Files2Upload.
            while (MainForm.FtpActive)
            {
                System.Threading.Thread.Sleep(100);
            }
            MainForm.FtpActive = true;
            MainForm.Files2Upload.Clear();
            MainForm.FtpActive = false;
            Cursor = Cursors.Default;
        }
    }
}
