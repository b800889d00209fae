/*
 * Logs the main form on to the online service, either silently with a stored encrypted password or
 * through a logon dialog, and then updates the menus to match the result. Every attempt
 * reschedules DraveFenOnline.NextTry: one hour after a success and five minutes after a failure. A
 * success counts only if the service has filled in DraveFenOnline.LTOUser with a team list. That
 * list is used to rebuild the Teams menu and to choose DraveFenOnline.CurrentTeam. The saved user
 * name, password and default team in generalSettings1 are read here and may be rewritten.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        private delegate void CheckDelegate();

        private enum GeoClass : int
        {
            Nation = 16,
            Region = 14,
        }

        private delegate void SendDelegate();

        private delegate void UpdateCheckDelegate();

        #region LTO

        /// <summary>
        /// Auto marks an unattended attempt. It uses the saved password when one is available, and
        /// a failure only clears the status icon instead of showing the offline image.
        /// </summary>
        private async Task Logon2LTO(bool Auto)
        {
            StringEncrypt StringEncryptor = new StringEncrypt();
            bool LoginStatus = false;
            // LTOUser is cleared first so that a user left from an earlier session cannot pass the
            // check after the login call.
            DraveFenOnline.LTOUser = null;
            if (Auto)
            { DraveFenOnline.NextTry = DateTime.UtcNow; }
            else
            {
                // A manual attempt reschedules only when NextTry is more than five seconds in the
                // past. For example, if NextTry was ten seconds ago, it moves to five minutes from
                // now; if it is still in the future, it is left alone.
                if (DraveFenOnline.NextTry < DateTime.UtcNow.Add(TimeSpan.FromSeconds(-5))) { DraveFenOnline.NextTry = DateTime.UtcNow.Add(TimeSpan.FromMinutes(5)); }
            }
            Cursor = Cursors.WaitCursor;
            // The silent path needs SavePassword, a stored password, a stored user name and Auto
            // all at once; otherwise the dialog is shown, even for an automatic call.
            if ((generalSettings1.DraveFenOnlineSettings.SavePassword && generalSettings1.DraveFenOnlineSettings.Password.Length > 0 && Auto) && generalSettings1.DraveFenOnlineSettings.UserName.Length > 0)
            {
                DraveFenOnline.UserLoginViewModel IdApiarea = new DraveFenOnline.UserLoginViewModel()
                {
                    UserName = generalSettings1.DraveFenOnlineSettings.UserName,
                    PassWord = StringEncryptor.DecryptStringAES(Convert.FromBase64String(generalSettings1.DraveFenOnlineSettings.Password)),
                    Check4Changes = true
                };
                LoginStatus = await DraveFenOnline.GetUserLogin(IdApiarea);
            }
            else
            {
                UserLogon Dialog = new UserLogon(false);
                try
                {
                    Dialog.Text = InternalConstants.ResM.GetString("LTOLogonTitle");
                    Dialog.TopMost = true;
                    if (Dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The typed user name is kept in the settings before the login result is
                        // known, so it is stored even if the login fails.
                        generalSettings1.DraveFenOnlineSettings.UserName = Dialog.UserName;
                        DraveFenOnline.UserLoginViewModel IdApiarea = new DraveFenOnline.UserLoginViewModel()
                        {
                            UserName = Dialog.UserName,
                            PassWord = Dialog.PassWord,
                            Check4Changes = true
                        };
                        LoginStatus = await DraveFenOnline.GetUserLogin(IdApiarea);
                        if (LoginStatus)
                        {
                            if (generalSettings1.DraveFenOnlineSettings.SavePassword)
                            {
                                // The password is stored, AES-encrypted and Base64-encoded, only
                                // after a successful login, and only when saving is enabled.
                                generalSettings1.DraveFenOnlineSettings.Password =
                                    Convert.ToBase64String(StringEncryptor.EncryptStringAES(Dialog.PassWord));
                            }
                        }
                        else
                        {
                            // The server's LastError is shown when it is non-empty, otherwise a
                            // generic resource message.
                            using (DialogBox Dialogg = new DialogBox((DraveFenOnline.LastError.Length > 0 ? DraveFenOnline.LastError : InternalConstants.ResM.GetString("LTOLogonFailed")),
                        InternalConstants.ResM.GetString("LTOLogonCaption"), MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, 0, true, HELP_TOPICS.LTOLogon))
                            {
                                DialogResult Result = Dialogg.ShowDialog();
                            }
                            // After a failed dialog login, Auto is cleared so the offline image is
                            // shown below instead of an empty icon.
                            Auto = false;
                        }
                    }
                }
                finally
                {
                    if (Dialog != null) { Dialog.Dispose(); }
                }
            }
            // A true result with no user or no team list is still treated as a failure, because
            // the team menu below depends on myTeams.
            if (DraveFenOnline.LTOUser == null || DraveFenOnline.LTOUser.myTeams == null) { LoginStatus = false; }
            if (LoginStatus)
            {
                DraveFenOnline.NextTry = DateTime.UtcNow.Add(TimeSpan.FromHours(1));
                MainMenuLTOLogoff.Enabled = true;
                MainMenuLTOLogon.Enabled = false;
                MainMenuServerSettings.Enabled = true;
                LTOMainMenu.Image = Properties.Resources.LTOOnline;
                bool FirstTime = true;
                MainMenuTeams.Items.Clear();
                foreach (DraveFenOnline.CustomerTeamViewModel CTM in DraveFenOnline.LTOUser.myTeams)
                {
                    RadMenuItem SelectTeam = new RadMenuItem();
                    SelectTeam.Text = CTM.Name;
                    SelectTeam.Tag = CTM.CustomerTeamUniqueId;
                    // The team whose id matches the saved default becomes the current team and
                    // clears FirstTime.
                    if (CTM.CustomerTeamUniqueId == generalSettings1.DraveFenOnlineSettings.DefaultTeamId)
                    {
                        SelectTeam.Image = Properties.Resources.TeamSelected;
                        FirstTime = false;
                        DraveFenOnline.CurrentTeam = new DraveFenOnline.Team();
                        DraveFenOnline.CurrentTeam.TeamNumber = CTM.CustomerTeamUniqueId;
                        DraveFenOnline.CurrentTeam.Name = CTM.Name;
                    }
                    SelectTeam.Click += SelectTeam_Click;
                    int Act = MainMenuTeams.Items.Add(SelectTeam);
                }
                // When no team matched the saved default, the first team is selected and saved as
                // the new default.
                if (FirstTime && MainMenuTeams.Items.Count > 0)
                {
                    ((RadMenuItem)MainMenuTeams.Items[0]).Image = Properties.Resources.TeamSelected;
                    DraveFenOnline.CurrentTeam = new DraveFenOnline.Team();
                    DraveFenOnline.CurrentTeam.TeamNumber = DraveFenOnline.LTOUser.myTeams[0].CustomerTeamUniqueId;
                    DraveFenOnline.CurrentTeam.Name = DraveFenOnline.LTOUser.myTeams[0].Name;
                    generalSettings1.DraveFenOnlineSettings.DefaultTeamId = DraveFenOnline.CurrentTeam.TeamNumber;
                }
                // The LIF path list is cleared after each successful logon.
                DownloadLif.LifPaths.Clear();
            }
            else
            {
                DraveFenOnline.NextTry = DateTime.UtcNow.Add(TimeSpan.FromMinutes(5));
                MainMenuLTOLogoff.Enabled = false;
                MainMenuLTOLogon.Enabled = true;
                MainMenuServerSettings.Enabled = true;
                if (Auto) { LTOMainMenu.Image = null; } else { LTOMainMenu.Image = Properties.Resources.LTOOffline; }
            }
            Cursor = Cursors.Default;
        }

        #endregion
    }
}
