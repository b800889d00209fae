/*
 * Handles the main window's menu clicks, its F1 and Escape keys and two timer callbacks.
 * Recent-file and window menu items carry a document path in their ToolTipText, and that path is
 * the key for the open-or-pending check, the recent-documents list and the dock host-window
 * lookup. Reopening a file adds its path to OpenDocuments and/or multidocstoopen before calling
 * CheckDocuments, which works from those lists. The timer handlers run off the UI thread and
 * marshal their work onto it through Invoke. Handlers catch their own exceptions and report them
 * only to Debug output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Linq;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using DraveFen;
using DraveFen.DorveLia;
using DraveFenIO30;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace DraveFen.DorveLia
{
    public partial class MainForm : Telerik.WinControls.UI.RadForm
   {
        private void OpenRecentFile_Click(object Sender, EventArgs e)
        {
            try
            {
                // The menu item's ToolTipText holds the full document path, which is used as the
                // key for every lookup below.
                string sDocument = ((RadMenuItem)Sender).ToolTipText;
                // A path that is already open or pending is not reopened; the else branch brings
                // its existing window forward instead.
                if (!DocumentOpenorPending(sDocument))
                {
                    if (File.Exists(sDocument))
                    {
                        // Upper-casing makes the extension tests case-insensitive, so "report.stl"
                        // gives ".STL".
                        string sExtension = Path.GetExtension(sDocument).ToUpper();
                        // STL, LTD and DRF files skip OpenDocuments, and PDF and DOC files skip
                        // multidocstoopen. A ".PDF" path therefore lands only in OpenDocuments,
                        // while an extension outside both sets, such as ".CSV", lands in both
                        // lists.
                        if ((sExtension != ".STL") && (sExtension != ".LTD") && (sExtension != ".DRF"))
                            OpenDocuments.Add(sDocument);
                        if ((sExtension != ".PDF") && (sExtension != ".DOC"))
                            multidocstoopen.Add(sDocument);

                        // IndexOf returns -1 when the path is not in the list, which the range
                        // test below excludes.
                        int nCnt = this.generalSettings1.RecentDocuments.IndexOf(sDocument);

                        // An entry found at index 1 or later is removed so that the insert below
                        // moves it to the front. For example, a path at index 3 of 5 is removed
                        // and reinserted at 0, leaving the count at 5.
                        if ((nCnt >= 1) && (nCnt < this.generalSettings1.RecentDocuments.Count))
                        {
                            this.generalSettings1.RecentDocuments.RemoveAt(nCnt);
                        }

                        this.generalSettings1.RecentDocuments.Insert(0,sDocument);

                        // CheckDocuments runs after the path has been queued and the recent list
                        // reordered.
                        CheckDocuments();
                    }
                    else
                    {
                        // A missing file gets an error dialog whose text puts the path between two
                        // resource strings.
                        DialogBox dlgbox = new DialogBox(InternalConstants.ResM.GetString("txt_Path")+" "+sDocument+" "+InternalConstants.ResM.GetString("txt_NotFound"), 509, false,
                            MessageBoxButtons.OK, RadMessageIcon.Error, true, "", false, default(HELP_TOPICS));
                        try
                        {
                            DialogResult res=dlgbox.ShowDialog(this);
                            // This runs after the dialog closes, whatever button was pressed, so
                            // the missing path drops out of the recent list.
                            this.generalSettings1.RecentDocuments.Remove(this.generalSettings1.RecentDocuments[this.generalSettings1.RecentDocuments.IndexOf(sDocument)]);
                            CheckDocuments();
                        }
                        finally
                        {
                            // Disposal happens in finally so the dialog is released even if
                            // showing it or updating the list throws.
                            if (dlgbox != null)
                                dlgbox.Dispose();
                        }
                    }
                }
                else
                {
                    // The host window is found by the documents container label plus the path, the
                    // same key used by SelectWindow_Click.
                    HostWindow hw = (HostWindow)(DocumentDock.DocumentManager.GetHostWindowForContainer(
                           InternalConstants.ResM.GetString("lbl_Documents"),sDocument));

                    // No matching window means nothing is focused and the handler just returns.
                    if (hw == null)
                        return;

                    hw.Focus();

                    bool bRes = hw.Activate();


                }
            }
            catch (Exception ex)
            {
                // The parts are concatenated without separators and written only to Debug output,
                // so the click fails silently for the user.
                string[] args = { InternalConstants.ResM.GetString("txt_Error"), "UNEXPECTED ERROR IN OPENRECENTFILE!", DateTime.Now.ToString(), "MainForm.cs   " + this.generalSettings1.SoftwareBuildDate, "", ex.ToString() };
                Debug.WriteLine(string.Concat(args));
            }
        }
        /// <summary>
        /// Intercepts F1 and Escape before the focused control sees them. Returning true marks the
        /// key as handled, and every other key goes to the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message message, System.Windows.Forms.Keys keys)
        {
            try
            {
                // The exact comparison means a modified key such as Shift+F1 does not match and
                // falls through to the base handler.
                if (keys == Keys.F1)
                {
                    if (this.DocumentDock.ActiveWindow != null)

                    {
                        HostWindow wind = (HostWindow)DocumentDock.ActiveWindow;
                        if (wind.Content != null)
                        {
                            // Multi-document windows choose only between the annotate and format
                            // help topics, based on Annotating.
                            if (((DocumentBase)wind.Content).MultiDocument)
                            {
                                if (((DocumentBase)wind.Content).Annotating)
                                    GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.annotatepage_data_analyzer);
                                else
                                    GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.formatpage_data_analyzer);
                            }
                            else
                            {
                                // Single documents in annotation mode get the format-page topic.
                                // Otherwise the selected tab index picks the topic: 0 graph, 1
                                // data, 2 stats, 3 merge, 4 compress, 5 summary, 6 exception
                                // summary, and 7 or any other value the report topic.
                                Document doc = (Document)wind.Content;
                                if (doc.Annotating)
                                    GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.formatpage_data_analyzer);
                                else
                                    switch ((int)doc.SelectedTab)
                                    {
                                        case 0:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.graph_data_analyzer);
                                            break;
                                        case 1:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.data_data_analyzer);
                                            break;
                                        case 2:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.stats_data_analyzer);
                                            break;
                                        case 3:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.merge_data_analyzer);
                                            break;
                                        case 4:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.compress_data_analyzer);
                                            break;
                                        case 5:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.summary_data_analyzer);
                                            break;
                                        case 6:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.exceptoinsummary_data_analyzer);
                                            break;
                                        case 7:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.create_report_data_analyzer);
                                            break;
                                        default:
                                            GlobalSettings.ShowHelp((HELP_TOPICS)OnlineHelp.Enum.create_report_data_analyzer);
                                            break;
                                    }
                            }
                        }
                        else
                        {
                            // A host window without content falls back to the main form's help.
                            GlobalSettings.ShowHelp(this, null, Global.ContentName.MainForm);
                        }
                    }
                    else
                    {
                        GlobalSettings.ShowHelp(this, null, Global.ContentName.MainForm);
                    }
                    // F1 is always consumed once a help call has been made, whichever branch chose
                    // the topic.
                    return true;
                }
                else if (keys == Keys.Escape)
                {
                    // Escape closes the active document window, if there is one. It is
                    // consumed either way.
                    if (this.DocumentDock.ActiveWindow != null)
                    {
                        this.DocumentDock.ActiveWindow.Close();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                string[] args = { InternalConstants.ResM.GetString("txt_Error"), "UNEXPECTED ERROR IN PROCESSCMDKEY!", DateTime.Now.ToString(), "MainForm.cs   " + this.generalSettings1.SoftwareBuildDate, "", ex.ToString() };
                Debug.WriteLine(string.Concat(args));
            }
            // Reached for keys other than F1 and Escape, and also after an exception in either
            // branch.
            return base.ProcessCmdKey(ref message, keys);
        }
        private void SelectTeam_Click(object sender, EventArgs e)
        {
            // renew token
            if (DraveFenOnline.TokenExpiry <= DateTime.UtcNow)
            {
                // Re-authentication runs first when the token expiry has passed, before the user
                // object is checked.
                DraveFenOnline.Authenticate(this, true);
            }

            // check if user has teams to be displayed
            if (DraveFenOnline.LTOUser == null)
            {
                // Without a signed-in user the Teams menu is disabled and the selection is
                // ignored.
                MainMenuTeams.Enabled = false;
                return;
            }

            try
            {
                // The team id is stored in the menu item's Tag as an int; any other Tag makes the
                // cast throw, and the catch below logs it.
                int teamId = (int)((RadMenuItem)sender).Tag;

                // set current team to selected
                foreach (var team in DraveFenOnline.LTOUser.myTeams)
                {
                    // Each matching team replaces CurrentTeam with a new Team object and becomes
                    // the default team id in the settings.
                    if (team.CustomerTeamUniqueId == teamId)
                    {
                        DraveFenOnline.CurrentTeam = new DraveFenOnline.Team();
                        DraveFenOnline.CurrentTeam.TeamNumber = team.CustomerTeamUniqueId;
                        DraveFenOnline.CurrentTeam.Name = team.Name;
                        generalSettings1.DraveFenOnlineSettings.DefaultTeamId = team.CustomerTeamUniqueId;
                    }
                }

                // iterate through top-level menu items and check the selected one
                foreach (RadMenuItem menuItem in MainMenuTeams.Items)
                {
                    // Every top-level item is rechecked, so only items whose Tag equals the chosen
                    // id stay checked, like a radio group.
                    if ((int)menuItem.Tag == teamId)
                    {
                        menuItem.IsChecked = true;
                    }
                    else
                    {
                        menuItem.IsChecked = false;
                    }
                }

                // write new settings to setting file
                generalSettings1.SaveFile();
            }
            catch (Exception ex)
            {
                // Failures are logged to Debug output only, and the settings file is then not
                // saved.
                string[] args = { "UNEXPECTED ERROR IN SELECTWINDOW!", DateTime.Now.ToString(), "MainForm.cs   ", ex.ToString(), "" };
                Debug.WriteLine(string.Concat(args));
            }
        }
        /// <summary>
        /// The timer raises Elapsed on a worker thread, so Invoke runs documentcheckdelegate on the
        /// UI thread. Any exception, for example from invoking after the form is gone, is
        /// swallowed.
        /// </summary>
        void TimerExpired(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Invoke blocks this timer thread until the delegate returns. Its return value is
                // not used.
                Object React = this.Invoke(this.documentcheckdelegate);
            }
            catch
            {
            }
        }
        private void SelectWindow_Click(object sender, EventArgs e)
        {
            try
            {
                // The window key is the path in the ToolTipText, looked up in the documents
                // container as for recent files.
                string sWindow = ((RadMenuItem)sender).ToolTipText;
                HostWindow hw = (HostWindow)(DocumentDock.DocumentManager.GetHostWindowForContainer(
                  InternalConstants.ResM.GetString("lbl_Documents"), sWindow));

                if (hw == null)
                    return;

                hw.Focus();

                bool bRes = hw.Activate();
              
            }
            catch (Exception ex)
            {
                string[] args = { "UNEXPECTED ERROR IN SELECTWINDOW!", DateTime.Now.ToString(), "MainForm.cs   ", ex.ToString(), "" };
                Debug.WriteLine(string.Concat(args));
            }
        }
        private void ThemeSelecterOption_Click(object sender, EventArgs e)
        {

            // All handling is delegated to SelectTheme with the same sender and arguments.
            SelectTheme(sender, e);
        
        }

        /// <summary>
        /// Follows the same pattern as TimerExpired, marshalling ftpemailsenddelegate onto the UI
        /// thread and swallowing any exception.
        /// </summary>
        void Timer2Expired(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                Object React = this.Invoke(this.ftpemailsenddelegate);
            }
            catch
            {
            }
        }

    }
}
