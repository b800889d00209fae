/*
 * Handles the main window's load, move and closing events. Closing stops the timers and wifi
 * profile files, saves theme settings and open documents, and may launch a pending installer. It
 * then waits for the interfaces to go idle, deletes the temp directory and moves pending emails,
 * uploads and online files into the configuration or reports them by email. Last, it saves layouts
 * and closes the child windows. Load attaches the power-mode handler that closing detaches, and
 * sets the cloud menu's look and visibility by branding.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MainForm : Telerik.WinControls.UI.RadForm
    {
        #region Form Events

        /// <summary>
        /// Most of the shutdown sits in one try/finally, so the power-mode handler is detached and
        /// e.Cancel is set to false even if a step throws. Several steps have their own catch, so
        /// their failure does not skip the later steps.
        /// </summary>
        private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            ProgramClosing = true;

            InterfaceController.Instance.ResetInterfaces();

            // The timers are only disabled here so they cannot fire while documents and lists are
            // being saved. They are disposed further down.
            if (documentcheck != null) { documentcheck.Enabled = false; }
            if (ftpemailtimer != null) { ftpemailtimer.Enabled = false; }

            // Passing false turns the wifi profile files off, using the network and SMTP profile
            // versions.
            WifiLogging.EnableDisableWifiProfileXMLS(false, InternalConstants.WifiProfileNetworkVersion, InternalConstants.WifiProfileSMTPVersion);

            try
            {
                InternalConstants.WriteThemeSettings();
                // If either document list has entries, closeall is set and SaveDocuments is tried.
                // Any exception falls back to SaveDocumentsalt. With no documents, only the
                // fallback saver runs and every document-related collection is emptied.
                if (currentdocuments.Count > 0 || MultiDocuments.Count > 0)
                {
                    closeall = true;
                    try { SaveDocuments.SaveList(this); }
                    catch { SaveDocumentsalt.SaveList(this); }
                }
                else
                {
                    SaveDocumentsalt.SaveList(this);

                    OpenDocuments.Clear();
                    currentdocuments.Clear();
                    MultiDocuments.Clear();
                    MultiProducts.Clear();
                    MultiReadings.Clear();
                    MultiHandles.Clear();
                }

                try
                {
                    // An empty InstallerPath means no installer is waiting. If the launch throws,
                    // the installer file is deleted when it exists.
                    if (InstallerPath.Length > 0)
                    {
                        Process ih = System.Diagnostics.Process.Start(InstallerPath, "-loud");
                    }
                }
                catch
                {
                    if (File.Exists(InstallerPath)) { File.Delete(InstallerPath); }
                }

                // CloseDown is raised before polling. The loop has no upper bound: closing sleeps
                // on this thread in 3-second steps for as long as IsActive returns true.
                InterfaceController.CloseDown = true;

                while (InterfaceController.IsActive())
                {
                    System.Threading.Thread.Sleep(3000);
                }

                if (InternalConstants.TempDir != null)
                {
                    // The temp directory is deleted recursively. A failure is only written to the
                    // trace and shutdown goes on.
                    try { Directory.Delete(InternalConstants.TempDir, true); }
                    catch (Exception tde) { InternalConstants.WriteTrace("TempDirExcep: " + tde.Message + "."); }
                }

                // The stored pending list is cleared before refilling, so only the queue as it
                // stands at this close is kept. KeepPendingEmails wins over ReportPendingEmails.
                // With neither set, the entries are dropped.
                InternalConstants.AppConfigSettings.Automation.PendingEmails.Clear();

                if (Files2Email != null)
                {
                    if (Files2Email.Count > 0)
                    {
                        if (InternalConstants.AppConfigSettings.Automation.KeepPendingEmails)
                        {
                            InternalConstants.AppConfigSettings.Automation.PendingEmails.AddRange(Files2Email);
                        }
                        else if (InternalConstants.AppConfigSettings.Automation.ReportPendingEmails)
                        {
                            if (Files2Email.Count > 0)
                            {
                                List<string> emailproblems = new List<string>();
                                // Every entry is appended to the single first element, so the
                                // report is one line. Only the part of each entry before its first
                                // "|" is used: "a.pdf|x" adds "a.pdf, ".
                                emailproblems.Add(Environment.NewLine + "***" + InternalConstants.ResM.GetString("Pending Files").Replace("[|TYPE|]", "Emails") + "***");

                                foreach (string fe in Files2Email)
                                {
                                    emailproblems[0] = emailproblems[0] + fe.Substring(0, fe.IndexOf("|")) + ", ";
                                }

                                // The subject is the automation subject for code 3 plus a
                                // localized suffix. Recipients come from a semicolon-separated
                                // resource string.
                                string sendventry = Misc.GetEmailSubject(null, InternalConstants.AppConfigSettings.Automation, (short)3) + InternalConstants.ResM.GetString("User Closing Program");
                                Misc.SendExceptionEmails(sendventry, emailproblems, InternalConstants.ResM.GetString("Support Email").Split(new char[] { ';' }));
                            }
                        }
                    }
                }

                // Uploads follow the same keep-or-report rule as emails, with KeepPendingUploads
                // taking priority.
                InternalConstants.AppConfigSettings.Automation.PendingUploads.Clear();
                if (Files2Upload != null && Files2Upload.Count > 0)
                {
                    if (InternalConstants.AppConfigSettings.Automation.KeepPendingUploads)
                    {
                        InternalConstants.AppConfigSettings.Automation.PendingUploads.AddRange(Files2Upload);
                    }
                    else if (InternalConstants.AppConfigSettings.Automation.ReportPendingUploads)
                    {
                        if (Files2Upload.Count > 0)
                        {
                            List<string> ftpproblems = new List<string>();
                            ftpproblems.Add(Environment.NewLine + "***" + InternalConstants.ResM.GetString("Pending Files").Replace("[|TYPE|]", "Uploads") + "***");

                            foreach (string fe in Files2Upload)
                            {
                                // Unlike email entries, upload entries are appended whole, without
                                // cutting at "|".
                                ftpproblems[0] = ftpproblems[0] + fe + ", ";
                            }

                            string sendventry = Misc.GetEmailSubject(null, InternalConstants.AppConfigSettings.Automation, (short)3) + InternalConstants.ResM.GetString("User Closing Program Upload");
                            Misc.SendExceptionEmails(sendventry, ftpproblems, InternalConstants.ResM.GetString("Support Email").Split(new char[] { ';' }));
                        }
                    }
                }

                // Online files are kept only while online settings are enabled. Otherwise they are
                // discarded and not reported.
                InternalConstants.AppConfigSettings.DraveFenOnlineSettings.PendingFiles.Clear();
                if (Files2LTO != null)
                {
                    if (Files2LTO.Count > 0)
                    {
                        if (InternalConstants.AppConfigSettings.DraveFenOnlineSettings.Enabled)
                        {
                            InternalConstants.AppConfigSettings.DraveFenOnlineSettings.PendingFiles.AddRange(Files2LTO);
                        }
                    }
                }

                // The layout is saved after the pending lists have been stored.
                SaveLayout.ToXmlFile(this);

                // Logoff runs only while its menu item is enabled.
                if (MainMenuLogoff.Enabled)
                {
                    UserLogoff();
                }

                try
                {
                    // The command bar layout goes to MenuStripCommands.xml in the roaming path. A
                    // failure only writes a trace line.
                    MenuStripCommands.CommandBarElement.SaveLayout(InternalConstants.RoamingPath + "\\MenuStripCommands.xml");
                }
                catch
                {
                    InternalConstants.WriteTrace("theme name null");
                }

                try
                {
                    // Windows that have an AllowClose flag get it set before Close. The about,
                    // options and updates windows are closed directly, while the wifi wizard and
                    // the timers are only disposed. An exception stops the rest of this block and
                    // is traced.
                    if (hibernatewindow != null)
                    {
                        hibernatewindow.AllowClose = true;
                        hibernatewindow.Close();
                        hibernatewindow.Dispose();
                    }

                    if (configwindow != null)
                    {
                        configwindow.AllowClose = true;
                        configwindow.Close();
                        configwindow.Dispose();
                    }

                    if (aboutwindow != null)
                    {
                        aboutwindow.Close(); aboutwindow.Dispose();
                    }

                    if (wizardwindow != null)
                    {
                        wizardwindow.AllowClose = true; wizardwindow.Close(); wizardwindow.Dispose();
                    }

                    if (optionswindow != null)
                    {
                        optionswindow.Close(); optionswindow.Dispose();
                    }

                    if (quickconfigwindow != null)
                    {
                        quickconfigwindow.AllowClose = true;
                        quickconfigwindow.Close();
                        quickconfigwindow.Dispose();
                    }

                    if (updateswindow != null)
                    {
                        updateswindow.Close();
                        updateswindow.Dispose();
                    }

                    if (wifiwizard != null)
                    {
                        wifiwizard.Dispose();
                    }

                    if (documentcheck != null)
                    {
                        documentcheck.Dispose();
                    }

                    if (ftpemailtimer != null)
                    {
                        ftpemailtimer.Dispose();
                    }
                }
                catch (Exception idx)
                {
                    InternalConstants.WriteTrace("DisposeExcep: " + idx.Message + ".");
                }

                // Open forms are walked from the last index down to 1, so index 0 is never closed
                // here. Counting downward keeps the unvisited indexes stable as closed forms leave
                // the collection. With 4 open forms, indexes 3, 2 and 1 are closed.
                if (Application.OpenForms.Count > 1)
                {
                    int count = Application.OpenForms.Count - 1;
                    while (count > 0)
                    {
                        if (Application.OpenForms[count] != null)
                        {
                            if (!Application.OpenForms[count].IsDisposed)
                            {
                                if (Application.OpenForms[count].InvokeRequired)
                                {
                                    // Forms owned by another thread are closed through Invoke,
                                    // which runs the close on that thread and waits for it.
                                    Application.OpenForms[count].Invoke(new MethodInvoker(delegate { Application.OpenForms[count].Close(); }));
                                }
                                else
                                {
                                    Application.OpenForms[count].Close();
                                }
                            }
                        }
                        count--;
                    }
                }
            }
            finally
            {
                // This detaches the handler that MainForm_Load attached, so power events no longer
                // reach a closed form.
                SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(OnPowerChange);
                e.Cancel = false;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The parent form is registered before anything else in Load.
            InternalConstants.SetParentForm(this);
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(OnPowerChange);

            // The cloud menu item shows its image centered above its text.
            LTOMainMenu.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            LTOMainMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;

            // Fairy hides the cloud menu only when online settings are disabled. Obnevik always
            // hides it. Any other branding hides it when online settings are disabled.
            if (InternalConstants.Branding == BRANDING.Fairy)
            {
                if (!InternalConstants.AppConfigSettings.DraveFenOnlineSettings.Enabled)
                {
                    LTOMainMenu.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }
            }
            else if (InternalConstants.Branding == BRANDING.Obnevik || !InternalConstants.AppConfigSettings.DraveFenOnlineSettings.Enabled)
            {
                LTOMainMenu.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
        }

        /// <summary>
        /// Each move records the screen holding the form and rewrites the layout XML, so dragging
        /// the window saves the file many times.
        /// </summary>
        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            InternalConstants.ParentScreen = Screen.FromControl(this);
            SaveLayout.ToXmlFile(this);
        }
        #endregion

    }
}
