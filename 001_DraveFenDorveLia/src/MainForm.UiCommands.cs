/*
 * Manages the main window's user session and which commands are enabled. EnableUICommands checks
 * whether a user server is registered, may run the UserLogon prompt, and then enables commands
 * according to the authority flags, which it stores in AFlags. UserLogon allows up to two
 * attempts, logging on either through ProcessedUsers or with a password through DraveFenIO; on
 * success it loads the user's server settings and sets the auto-download toggle. UserLogoff logs
 * the current user off and puts the logon menu item back to its logon state. The other members
 * save the window bounds, disable commands based on the open documents, run a processing dialog on
 * its own thread and show or hide the status bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Returns the last result code. The counter t allows at most two passes: a first failure
        /// other than denial leaves t at 1, the loop lowers it to 0 and shows the dialog again, and
        /// a second failure ends the loop with t at -1.
        /// </summary>
        ERROR_CODES UserLogon()
        {
            ERROR_CODES Error = ERROR_CODES.SUCCESS;
            UserLogon Dlg = new UserLogon(false);

            try
            {
                Dlg.Text = InternalConstants.ResM.GetString("CaptionUSERLOGON");
                Dlg.TopMost = true;

                for (var t = 1; t >= 0; t--)
                {
                    // The same dialog is shown on each pass and is disposed only in the finally
                    // block, after the loop ends.
                    var dr = Dlg.ShowDialog(this);

                    // Cancel returns at once with whatever Error holds from an earlier pass, or
                    // its initial value on the first pass.
                    if (dr == DialogResult.Cancel) { return Error; }

                    // OK and Yes choose between two logon routes: OK passes only the user name to
                    // ProcessedUsers, while Yes passes name and password to DraveFenIO, which
                    // fills in the global current user by reference. Any other result keeps the
                    // previous Error.
                    if (dr == DialogResult.OK)
                    {
                        Error = DorveLia.ProcessedUsers.LogOn(Dlg.UserName);
                    }

                    if (dr == DialogResult.Yes)
                    {
                        Error = DraveFenIO.LT_LogOnUser(ref DraveFenIO.GlobalInstance().currentuser, Dlg.UserName, Dlg.PassWord);
                    }

                    // An unknown user is asked whether to register. The pass then reaches the
                    // checks below, none of which match this error, so the logon dialog appears
                    // again if a pass remains.
                    if (Error == ERROR_CODES.USER_DOES_NOT_EXIST)
                    {
                        DialogBox AskReg = new DialogBox(InternalConstants.ResM.GetString("CaptionUSERREGISTER"), InternalConstants.ResM.GetString("MessageUSERREGISTER"), MessageBoxButtons.YesNo, RadMessageIcon.Question, (int)DialogResult.Yes, true, 0, false, (HELP_TOPICS)IDH.IDH_DIALOG_USERREGISTER);

                        try
                        {
                            dr = AskReg.ShowDialog(this);
                        }
                        finally { if (AskReg != null) { AskReg.Dispose(); } }
                    }

                    // Setting t to 0 before continue lets the loop's decrement end it. The user's
                    // server settings load first, then the AutoDownload setting decides the toggle
                    // and the download commands; only the On path also marks the global instance
                    // as downloading.
                    if (Error == ERROR_CODES.SUCCESS)
                    {
                        AnalyzerSettings.UserServerGetduALERTSettings(MainApp.Settings.UserServerSettings, Dlg.UserName);
                        t = 0;

                        if (!Convert.ToBoolean(MainApp.Settings.Automation.AutoDownload))
                        {
                            AutoDownloadToggle.ToggleState = ToggleState.Off;
                            EnableDownloadCommands(false);
                            continue;
                        }

                        DraveFenIO.GlobalInstance().UserDoesDownload = true;
                        AutoDownloadToggle.ToggleState = ToggleState.On;
                        EnableDownloadCommands(true);
                        continue;
                    }

                    // Denied or unapproved users get no retry; t = 0 ends the loop the same way as
                    // on success.
                    if (Error == ERROR_CODES.ERROR_ACCESS_DENIED || Error == ERROR_CODES.USER_NOT_APPROVED)
                    {                        
                        t = 0;
                        continue;
                    }                    
                }
            }
            finally{ if (Dlg != null) { Dlg.Dispose(); } }
            
            return Error;
        }

        internal void UserLogoff()
        {
           ERROR_CODES Error = DraveFenIO.LT_LogOffUser(DraveFenIO.GlobalInstance().currentuser.UserName);

            // The display and menu item are reset whatever LT_LogOffUser returned.
            Description.Clear();            

            MenuStripUserLogon.Image = Properties.Resources.UserLogon;
            MenuStripUserLogon.ToolTipText = InternalConstants.ResM.GetString("CaptionUSERLOGON");

            // The text is set to the resource key name itself, matching the logoff text that
            // EnableUICommands sets.
            MenuStripUserLogon.Text = "MenuUSERLOGON";
        }

        internal void ShowProcessing()
        {
            // Processing is set on the calling thread before the new thread starts. The dialog
            // runs modally on that new thread, so ShowDialog blocks only that thread and not the
            // caller.
            Processing = true;
            new Thread(new ThreadStart(() =>
            {
                ProcessingDialog PD = new ProcessingDialog(true, null, false, null);

                PD.TopMost = true;
                DialogResult dr = PD.ShowDialog();
            })).Start();
        }

        private void UpdateLocation() 
        {
            // Bounds are saved only when Top and Left are above -5000 and the size is positive,
            // which skips the far-off position Windows reports for a minimized window. Each
            // accepted save writes the settings file at once.
            if (Top > -5000)
            {
                if (Left > -5000 && Width > 0)
                {
                    if (Height > 0)
                    {
                        MainApp.Settings.MainWindowSettings.TopY = Top;
                        MainApp.Settings.MainWindowSettings.LeftX = Left;
                        MainApp.Settings.MainWindowSettings.Width = Width;
                        MainApp.Settings.MainWindowSettings.Height = Height;

                        MainApp.Settings.SaveFile();
                    }
                }
            }
        }

        internal void DisableUICommands()
        {
            // With no documents of either kind open, every command is disabled. Otherwise only the
            // active document window's commands are disabled, and nothing happens if no window is
            // active.
            if (MultiDocuments.Count == 0 && OpenDocuments.Count == 0)
            {
                DisableAllCommands();
                return;
            }
            if (DocumentDock.ActiveWindow != null) { DisableDocumentCommands(DocumentDock.ActiveWindow); }

        }

        /// <summary>
        /// LoggedOff suppresses the automatic logon prompt. IgnoreUserServer skips the registration
        /// check, so USR stays SUCCESS.
        /// </summary>
        internal void EnableUICommands(bool LoggedOff = false, bool IgnoreUserServer = false)
        {
            ERROR_CODES USR = ERROR_CODES.SUCCESS;
            AUTHORITY_FLAGS userFlags;

            if (!IgnoreUserServer)
            { 
                USR = DraveFenIO.UserServerCheckUserServerRegistration(); 
            }

            // Without a registered user server, user automation is turned off (the file is saved
            // only if the value changed), the logon menus are disabled and the locally determined
            // authority flags decide the commands.
            if (USR == ERROR_CODES.USER_SERVER_NOT_REGISTERED)
            {
                if (MainApp.Settings.UserServerSettings.Automation != 0)
                {
                    MainApp.Settings.UserServerSettings.Automation = 0;
                    MainApp.Settings.SaveFile();
                }

                MenuStripUserLogon.Enabled = false;
                MainMenuLogon.Enabled = false;
                MainMenuLogoff.Enabled = false;
                MainMenuChangePassword.Enabled=false;

                userFlags = DraveFenIO.DetermineAuthorityFlags();
                EnableAllCommands(false, userFlags);
                AFlags= userFlags;
                return;
            }
            // This branch leaves AFlags and the command states as they were; it only shows the
            // dialog, disables downloads and hides the toggle.
            if (USR == ERROR_CODES.ERROR_ACCESS_DENIED || USR == ERROR_CODES.USER_NOT_APPROVED)
            {
                DialogBox AccessDenied = new DialogBox(InternalConstants.ResM.GetString("CaptionUSERMENU"), InternalConstants.ResM.GetString("MessageUSERREGISTER"), MessageBoxButtons.YesNo, RadMessageIcon.Question, (int)DialogResult.Yes, true, 0, false, (HELP_TOPICS)IDH.IDH_DIALOG_ACCESS_DENIED);
                try
                {
                    AccessDenied.ShowDialog(this);
                    EnableDownloadCommands(false);
                    AutoDownloadToggle.Visible = false;
                }
                finally
                {
                    if (AccessDenied != null) { AccessDenied.Dispose(); }
                }
            }
            else
            {
                userFlags = DraveFenIO.UserServerDetermineAuthorityFlags();
                // The logon prompt appears only when the server check succeeded, the user holds no
                // authority flags and the caller did not just log off. Either a successful logon,
                // or a disconnected server the user chooses to continue with, switches the menu
                // item to its logoff state and calls EnableDisableAuditDatabase(false, true).
                if (USR == ERROR_CODES.SUCCESS && userFlags == 0x00 && !LoggedOff)
                {
                    USR = UserLogon();
                    if (USR == ERROR_CODES.SUCCESS)
                    {
                        MenuStripUserLogon.Image = Properties.Resources.UserLogoff;
                        MenuStripUserLogon.ToolTipText = InternalConstants.ResM.GetString("CaptionUSERLOGOFF");
                        MenuStripUserLogon.Text = "MenuUSERLOGOFF";

                        EnableDisableAuditDatabase(false, true);
                    }
                    else if (USR == ERROR_CODES.USER_SERVER_DIS_CONNECTED)
                    {
                        DialogResult DR = new DialogBox(InternalConstants.ResM.GetString("MessageUSERSERVERDISCONNECTED"), InternalConstants.ResM.GetString("CaptionUSERLOGON"), MessageBoxButtons.YesNo, RadMessageIcon.Question).ShowDialog(this);
                        if (DR == DialogResult.Yes)
                        {
                            MenuStripUserLogon.Image = Properties.Resources.UserLogoff;
                            MenuStripUserLogon.ToolTipText = InternalConstants.ResM.GetString("CaptionUSERLOGOFF");
                            MenuStripUserLogon.Text = "MenuUSERLOGOFF";

                            EnableDisableAuditDatabase(false, true);
                        }

                    }

                }
                if (DraveFenIO.DraveFenOnlineInitialized())
                {
                    // The flags are read again because a logon above may have changed them;
                    // auditing is saved only when they are above NONE.
                    userFlags = DraveFenIO.UserServerDetermineAuthorityFlags();
                    bool SaveAudit = userFlags > AUTHORITY_FLAGS.NONE;
                    EnableAllCommands(SaveAudit, userFlags);
                }
                else
                {
                    // Without online initialization, logon is disabled while logoff and change
                    // password stay enabled, and the local flags decide the commands.
                    MenuStripUserLogon.Enabled = false;
                    MainMenuLogon.Enabled = false;
                    MainMenuLogoff.Enabled = true;
                    MainMenuChangePassword.Enabled=true;
                    
                    userFlags = DraveFenIO.DetermineAuthorityFlags();
                    EnableAllCommands(false, userFlags);
                }
                AFlags=userFlags;

                // When the online settings are enabled, auto-download is switched off after the
                // commands are set.
                if (Convert.ToBoolean(MainApp.Settings.DraveFenOnlineSettings.Enabled))
                {
                    EnableDisableAutoDownload(false);
                }
            }
        }

        private void ShowStatusBar()
        {
            MainFormStatus.Visible = true;
        }

        private void HideStatusBar()
        {
            MainFormStatus.Visible = false;
        }

        private void RefreshStatusBar()
        {
            // Refreshing only makes the status bar visible, the same as ShowStatusBar.
            MainFormStatus.Visible = true;
        }
    }
}
