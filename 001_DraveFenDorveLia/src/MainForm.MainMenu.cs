/*
 * Handles the main form's menu and toolbar commands: logon and password change, page setup, print
 * preview, printing, sending mail, uploading and docking all windows as tabs. Most commands start
 * from DocumentDock's active window and return early when there is none or it has been disposed.
 * Logon turns the DBSQL.AuthenticateUser result into the logon item's icon, text and tooltip and
 * into the access flags passed to FormFactory.EnableUserAccess. Printing checks
 * DocumentBase.MultiDocument to treat content as a Document or a MultiDoc before handing it to
 * PrintHelper.Instance. The logon and print handlers catch every exception and write it with a
 * timestamp to the error log instead of letting it propagate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Telerik.WinControls.UI;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;

using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

using DraveFen.SDK;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Localization;
using System.Net.Mail;
using System.Media;
using MimeKit;
using Google.Apis.Util.Store;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        #region Client Reports
        private void MainMenuLogon_Click(object sender, EventArgs e)
        {
			try
			{
                // The returned error code alone decides whether the logon item switches to its
                // logout form and which access is granted.
                DraveFenIO.ERROR_CODES ec = DBSQL.AuthenticateUser(this);
                switch (ec)
                {
                    case DraveFenIO.ERROR_CODES.SUCCESS:
                        ToolStripItemImageSetter.SetSymbol(MenuStripUserLogon, Properties.Resources.Logout);
                        CommandBarHelper.SetToolTipText(MenuStripUserLogon, InternalConstants.ResM.GetString("UIStringLogOutToolTipText"));
                        CommandBarHelper.SetText(MenuStripUserLogon, InternalConstants.ResM.GetString("UIStringLogOut"));
                        // Each flag is true only when _SysDB exists and its limit is above zero,
                        // so a successful logon with MaxGoRecorders of 0 still passes false for
                        // the first flag.
                        FormFactory.EnableUserAccess(
                            this,
                            _SysDB != null && _SysDB.MaxGoRecorders > 0,
                            _SysDB != null && _SysDB.MaxDataLoads > 0);
                        break;
                    case DraveFenIO.ERROR_CODES.DB_PASSWORD_EXPIRED:
                        // An expired password opens the form bound to DBSQL.DBConnection, and only
                        // an OK result grants the same menu state and access as a direct success.
                        DialogResult chkpwd = FormFactory.ShowForm(DBSQL.DBConnection, this);
                        if (chkpwd == DialogResult.OK)
                        {
                            ToolStripItemImageSetter.SetSymbol(MenuStripUserLogon, Properties.Resources.Logout);
                            CommandBarHelper.SetToolTipText(MenuStripUserLogon, InternalConstants.ResM.GetString("UIStringLogOutToolTipText"));
                            CommandBarHelper.SetText(MenuStripUserLogon, InternalConstants.ResM.GetString("UIStringLogOut"));
                            FormFactory.EnableUserAccess(
                                this,
                                _SysDB != null && _SysDB.MaxGoRecorders > 0,
                                _SysDB != null && _SysDB.MaxDataLoads > 0);
                        }
                        else
                            FormFactory.EnableUserAccess(this, false, false);
                        break;
                    // Every other code, failures included, disables both kinds of access.
                    default:
                        FormFactory.EnableUserAccess(this, false, false);
                        break;
                }
            }
			catch (Exception ex)
			{
				// Logged rather than rethrown, so menu changes made before the exception stay in
				// place.
				WriteErrorLog("Action failed.\n" + DateTime.Now + '\n' + ex.ToString() + '\n');
			}
		}

        private void MainMenuChangePassword_Click(object sender, EventArgs e) 
        {
            // Opens the same connection-bound form that the expired-password path of logon shows.
            DialogResult result = FormFactory.ShowForm(DBSQL.DBConnection, this);
        }

        #endregion

        #region Print

        private void MainMenuPageSetup_Click(object sender, EventArgs e)
        {
            PrintHelper.ExecuteSetup(this);
        }

        private void MainMenuPrintPreview_Click(object sender, EventArgs e)
        {
			try
			{
                if (DocumentDock.ActiveWindow == null || DocumentDock.ActiveWindow.IsDisposed)
                    return;
                // The as-cast yields null for a window that is not a HostWindow, and such a window
                // is skipped silently.
                HostWindow dockWindow = DocumentDock.ActiveWindow as HostWindow;
                if (dockWindow != null)
                {
                    PrintPreview p = new PrintPreview(ref dockWindow);
                    p.MdiParent = this;
                    p.StartPosition = FormStartPosition.Manual;
                    // Centres the preview over the main form; with Left 100, Width 800 and a
                    // preview 400 wide, x is 100 + 400 - 200 = 300.
                    p.Location = new Point((Left + (Width / 2)) - (p.Width / 2), (Top + (Height / 2)) - (p.Height / 2));
                    DialogResult result = FormFactory.ShowForm(p, this);
                }
			}
			catch (Exception ex)
			{
				WriteErrorLog("Action failed.\n" + DateTime.Now + '\n' + ex.ToString() + '\n');
			}
		}

		private void MenuStripPrint_Click(object sender, EventArgs e)
		{
			// The toolbar button reuses the menu handler, passing a null sender.
			MainMenuPrint_Click(null, EventArgs.Empty);
		}

		private void MainMenuPrint_Click(object sender, EventArgs e)
        {
			try
			{
				if (DocumentDock.ActiveWindow == null || DocumentDock.ActiveWindow.IsDisposed)
					return;
				HostWindow dockWindow = DocumentDock.ActiveWindow as HostWindow;
				if (dockWindow != null)
				{
					// The cast throws if the content is not a DocumentBase, and the catch below
					// logs it.
					if (!((DocumentBase)dockWindow.Content).MultiDocument)
					{
						Document d = (Document)dockWindow.Content;
						PrintHelper.Instance.PrintDocument(ref d);
					}
					else
					{
						MultiDoc m = (MultiDoc)dockWindow.Content;
						PrintHelper.Instance.PrintMultidoc(ref m);
					}
				}
			}
			catch (Exception ex)
			{
                WriteErrorLog("Action failed.\n" + DateTime.Now + '\n' + ex.ToString() + '\n');
			}
		}

        private void MainMenuPrintAll_Click(object sender, EventArgs e)
        {
			try
			{
				if (DocumentDock != null)
				{
					// Nothing is printed here unless at least two windows are docked.
					if (DocumentDock.DockWindows.Count > 1)
					{
						List<Document> logs = new List<Document>();
						List<MultiDoc> charts = new List<MultiDoc>();
						// Walks from the last window to the first, so with three windows indices
						// 2, 1 and 0 are read and both lists end up in reverse dock order.
						for (var i = DocumentDock.DockWindows.Count; i > 0; i--)
						{
							HostWindow dockWindow = DocumentDock.DockWindows[i - 1] as HostWindow;
							if (dockWindow != null)
							{
								if (!((DocumentBase)dockWindow.Content).MultiDocument)
								{
									logs.Add((Document)dockWindow.Content);
								}
								else
								{
									charts.Add((MultiDoc)dockWindow.Content);
								}

							}
						}
						// Single documents and multi-documents go to PrintHelper in one call as
						// two separate lists.
						PrintHelper.Instance.PrintAll(logs, charts);
					}
				}
			}
			catch (Exception ex)
			{
                WriteErrorLog("Action failed.\n" + DateTime.Now + '\n' + ex.ToString() + '\n');
			}
		}

		#endregion

		#region Form Event Handlers

		private void DocumentDock_DockWindowAdded(object sender, DockWindowEventArgs e)
        {
            if (DocumentDock != null)
            {
                // Adding a window refreshes access from the logon item's checked state, always
                // passing false as the second flag.
                FormFactory.EnableUserAccess(this, MainMenuLogon.IsChecked, false);
            }
        }

        private void DocumentDock_DockWindowRemoved(object sender, DockWindowEventArgs e)
        {
            // Record controls are updated only when the removal leaves no usable active window.
            if (DocumentDock.ActiveWindow == null || DocumentDock.ActiveWindow.IsDisposed)
            {
                FormFactory.UpdateRecordControls(this);
            }
        }

        #endregion

        #region Send and Upload

        private void MenuStripSendMail_Click(object sender, EventArgs e)
        {
            // Mail is only sent when a live active window exists.
            if (DocumentDock.ActiveWindow == null || DocumentDock.ActiveWindow.IsDisposed)
                return;
            SendMail();
        }

        private void MainMenuSend_Click(object sender, EventArgs e)
        {
            if (DocumentDock.ActiveWindow == null || DocumentDock.ActiveWindow.IsDisposed)
                return;
            SendMail();
        }

        private void MenuStripUpload_Click(object sender, EventArgs e)
        {
            // Upload runs without checking for an active window.
            UploadFiles();
        }

        private void MainMenuUpload_Click(object sender, EventArgs e)
        {
            UploadFiles();
        }

        #endregion

        #region Docking

        private void MainMenuDockAll_Click(object sender, EventArgs e)
        {
            if (DocumentDock.DockWindows.Count > 0)
            {
                // The flag is set for the whole loop and cleared after it, so code that reads
                // suspendtabcheck sees that a batch of dock-state changes is in progress.
                suspendtabcheck = true;
                foreach (DockWindow window in DocumentDock.DockWindows)
                {
                    window.DockState = DockState.TabbedDocument;
                }
                suspendtabcheck = false;
            }
        }

        #endregion
    }
}
