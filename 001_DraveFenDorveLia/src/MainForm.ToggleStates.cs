/*
 * Sets up the main form's auto-download toggle and the command-bar logon toggle.
 * SetAutoDownloadAppearance switches the auto-download controls between an "on" layout and an
 * "off" layout, and is reached either from the toggle's state-changed event or from the
 * parameterless overload, which reads the toggle's current state. SetMenuStripLogonToggleState
 * either attempts a logon through DBSQL.CheckUserInDB or logs off, depending on the button's
 * current caption. It then updates the logon button, the main menu items and userAuthoritised. The
 * processinglogonoff flag is shared with the rest of the form and keeps that handler from running
 * its body twice at once.
 */
using Microsoft.VisualBasic.Devices;
using System;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using System.Drawing;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DraveFen;
using DraveFen.SDK;
using MimeKit;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MainForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// On, the toggle becomes 80x30 with a 7pt font and no shape, the label is anchored to the
        /// bottom, and the restart and settings controls get localized text at 10pt. Off, the
        /// toggle becomes 65x30 in Arial Narrow with a rounded shape of radius 4, and the label is
        /// anchored to the top.
        /// </summary>
        private void SetAutoDownloadAppearance(bool IsOn)
        {
            // Suspending layout batches all the size, font and anchor changes, so the form lays
            // out once at ResumeLayout.
            this.SuspendLayout();
            if (IsOn)
            {
                AutoDownloadLabel.Text = "";
                this.AutoDownloadToggle.Size = new Size(80, 30);
                this.AutoDownloadToggle.ButtonElement.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point);
                // A localized caption longer than 20 characters, say 25, would not fit the
                // 80-pixel button, so a fixed two-line caption is used instead.
                if (InternalConstants.ResM.GetString("STR_AutoDownloadUCaption").Length > 20)
                {
                    this.AutoDownloadToggle.Text = "Auto \r\nDownload";
                }
                else
                {
                    this.AutoDownloadToggle.Text = InternalConstants.ResM.GetString("STR_AutoDownloadUCaption");
                }
                this.AutoDownloadLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point);
                this.AutoDownloadLabel.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                this.AutoDownloadLabel.BringToFront();
                // Clearing the shape removes the rounded outline that the off branch applies.
                this.AutoDownloadToggle.ButtonElement.Shape = null;
                this.RestartAutoDownload.Text = InternalConstants.ResM.GetString("STR_RestartAutoDownload");
                this.RestartAutoDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
                this.RestartAutoDownload.BringToFront();
                this.AutoDownloadSettings.Text = InternalConstants.ResM.GetString("STR_CheckDownload_Settings");
                this.AutoDownloadSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
                this.AutoDownloadSettings.BringToFront();
            }
            else
            {
                this.AutoDownloadLabel.Text = "";
                this.AutoDownloadToggle.ButtonElement.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
                this.AutoDownloadToggle.Size = new Size(65, 30);
                this.AutoDownloadToggle.Text = InternalConstants.ResM.GetString("STR_AutoDownloadUOCaption");
                this.AutoDownloadLabel.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
                this.AutoDownloadLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                this.AutoDownloadLabel.BringToFront();
                this.AutoDownloadToggle.ButtonElement.Shape = new RoundRectShape(4);
                this.RestartAutoDownload.BringToFront();
                this.AutoDownloadSettings.BringToFront();
            }
            this.ResumeLayout();
        }
        /// <summary>
        /// Event handler form: it uses the new state carried in the event args.
        /// </summary>
        private void SetAutoDownloadToggleState(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            bool IsOn = args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On;
            SetAutoDownloadAppearance(IsOn);
        }

        /// <summary>
        /// Overload for callers outside the event, which takes the state from the control itself.
        /// </summary>
        private void SetAutoDownloadToggleState()
        {
            bool IsOn = (AutoDownloadToggle.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On);
            SetAutoDownloadAppearance(IsOn);
        }

        /// <summary>
        /// A call that arrives while processinglogonoff is set does nothing. The flag is cleared
        /// only after the toggle has been reset.
        /// </summary>
        private void SetMenuStripLogonToggleState(System.Object sender, System.EventArgs e)
        {
            if (processinglogonoff == false)
            {

                processinglogonoff = true;
                bool IsLoggedOn = false;
                bool UpdateOld = false;
                CommandBarToggleButton tb = (CommandBarToggleButton)sender;

                // A logon is attempted only when the caption reads as the localized logon text.
                // Any other caption leaves IsLoggedOn false, so the code below shows the
                // logged-off state, which acts as a logoff.
                if (tb.Text == InternalConstants.ResM.GetString("STR_Logon"))
                { // logging in
                    DraveFenIO.ERROR_CODES rc = DBSQL.CheckUserInDB(this);

                    if (rc == DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        IsLoggedOn = true;
                    }
                    else if (rc == DraveFenIO.ERROR_CODES.TL_ERROR_SQL_NO_RECORD_RETURNED)
                    {
                        // When no user record is returned, choosing No also sets UpdateOld, so the
                        // user menu is refreshed with false. Choosing Yes only applies the
                        // logged-off appearance.
                        if (MessageBox.Show(InternalConstants.ResM.GetString("STR_UserNotPresent"), InternalConstants.ResM.GetString("STR_Information"), MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                        {
                            IsLoggedOn = false;
                            UpdateOld = true;
                        }
                    }
                    else
                    {
                        IsLoggedOn = false;
                    }

                }

                if (IsLoggedOn)
                {
                    // btnEdit_Click runs before the menu switches to the logoff state, and the
                    // user menu is then refreshed with true, true.
                    btnEdit_Click();
                    MenuStripUserLogon.Text = InternalConstants.ResM.GetString("STR_Logoff");
                    tb.ToolTipText = InternalConstants.ResM.GetString("STR_Logoff");
                    MenuStripUserLogon.Image = Properties.Resources.lock_open_ico;
                    MainMenuLogon.Enabled = false;
                    MainMenuLogoff.Enabled = true;
                    MainMenuChangePassword.Enabled = true;
                    userAuthoritised = true;
                    UpdateUserMenu(true, true);
                }
                else
                {
                    tb.ToolTipText = InternalConstants.ResM.GetString("STR_Logon");
                    MenuStripUserLogon.Text = InternalConstants.ResM.GetString("STR_Logon");
                    MenuStripUserLogon.Image = Properties.Resources.lock_ico;
                    MainMenuLogon.Enabled = true;
                    MainMenuLogoff.Enabled = false;
                    MainMenuChangePassword.Enabled = false;
                    userAuthoritised = false;
                    if (UpdateOld)
                    {
                        UpdateUserMenu(true, false);
                    }
                }

                // The toggle is always returned to Off. The logon state is shown by the caption
                // and the lock image, not by the toggle state.
                MenuStripUserLogon.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                processinglogonoff = false;
            }
        }
    }
}
