/*
 * Sets the main form's menus and document windows: one method turns off the document commands in
 * both the main menu and the strip, and another applies theme colors to the dock, to shared
 * constants and to the menus. The automation setting decides the upload items' tooltip text.
 * Charts of the active document are redrawn when its selected tab is 0 or 1. The active document's
 * name is queued for email or upload depending on the automation level, with single and
 * multi-chart documents handled separately.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
	public partial class MainForm : RadForm
	{
		/// <summary>
		/// Turns off zoom, time-axis, chart layout, save, print, send, properties, signature,
		/// upload, copy and close commands in both the main menu and the strip, along with the
		/// window menu.
		/// </summary>
		internal void SetNoDocControls()
		{
			MenuStripZoomMarks.Enabled = false;
			MenuStripZoomNext.Enabled = false;
			MenuStripZoomPrevious.Enabled = false;
			MainMenuZoomMarks.Enabled = false;
			MainMenuNextMarks.Enabled = false;
			MenuStripZoomOut.Enabled = false;
			MainMenuZoomOut.Enabled = false;
			MainMenuPreviousMarks.Enabled = false;
			MenuStripAverage.Enabled = false;
			MenuStripSingleChart.Enabled = false;
			MenuStripMultiChart.Enabled = false;
			MenuStripRealTime.Enabled = false;
			MenuStripElapsedTime.Enabled = false;
			MainMenuRealTime.Enabled = false;
			MainMenuElapsedTime.Enabled = false;
			MainMenuSave.Enabled = false;
			MainMenuSaveAs.Enabled = false;
			MenuStripSave.Enabled = false;
			WindowMenuMain.Enabled = false;
			MainMenuPrint.Enabled = false;
			MainMenuPrintAll.Enabled = false;
			MainMenuPrintPreview.Enabled = false;
			MenuStripPrint.Enabled = false;
			MainMenuSend.Enabled = false;
			MenuStripSendMail.Enabled = false;
			MainMenuFileProperties.Enabled = false;
			MenuStripFileProperties.Enabled = false;
			MainMenuDigitalSignatures.Enabled = false;
			MenuStripDigitalSignatures.Enabled = false;
			MainMenuUpload.Enabled = false;
			MenuStripUpload.Enabled = false;
			MenuStripCopy.Enabled = false;
			MainMenuClose.Enabled = false;
			MainMenuCopy.Enabled = false;
		}

		private void SetThemeChanges()
		{
			DocumentDock.ForeColor = Color.Black;
			// These colors are written to the shared InternalConstants, so any code that reads
			// them afterwards gets the theme's values.
			InternalConstants.AlternatingGridRow = Color.WhiteSmoke;
			InternalConstants.MenuLabelColor = Color.Black;
			// The context menu and both menus take ChartLabelColor, which this method reads but
			// does not set.
			ContextMenuResources.GetResourceForContextMenu(this).ForeColor = InternalConstants.ChartLabelColor;
			MenuStripCommands.ForeColor = InternalConstants.ChartLabelColor;
			MainMenu.ForeColor = InternalConstants.ChartLabelColor;
		}

		internal void SetupControls(bool FirstRun)
		{
			// Automation 1 or any value of 2 or more takes this branch; 0 or negative values go to
			// the else, which disables the upload items and sets no tooltip.
			if ((MainApp.Settings.UserServerSettings.Automation == 1) || (MainApp.Settings.UserServerSettings.Automation >= 2))
			{
				string toolTipText = string.Empty;
				// With Automation 1 the automation-only text is chosen; with 2 or more the
				// manual-upload text is used, and both branches leave the upload items disabled.
				if (MainApp.Settings.UserServerSettings.Automation == 1)
				{
					if (MainApp.Settings.UserServerSettings.Automation >= 2)
						toolTipText = InternalConstants.ResM.GetString("strUploadFileAutomationWithEmail");
					else
						toolTipText = InternalConstants.ResM.GetString("strUploadFileAutomationOnly");
				}
				else
				{
					toolTipText = InternalConstants.ResM.GetString("strUploadFileManually");
				}
				MenuStripUpload.Enabled = false;
				MenuStripUpload.ToolTipText = toolTipText;
				MainMenuUpload.Enabled = false;
				MainMenuUpload.ToolTipText = toolTipText;
			}
			else
			{
				MenuStripUpload.Enabled = false;
				MainMenuUpload.Enabled = false;
			}
		}

		private void UpdateCharts()
		{
			foreach (DockWindow item in DocumentDock.DockWindows)
			{
				HostWindow hostWindow = (HostWindow)item;
				// Graphs are redrawn only for a window whose caption matches the caption of its
				// dock manager's active window.
				if ((hostWindow != null)
					&& (hostWindow.DockManager != null)
					&& (hostWindow.DockManager.ActiveWindow.Text == hostWindow.Text))
				{
					if (!((DocumentBase)hostWindow.Content).MultiDocument)
					{
						Document document = (Document)hostWindow.Content;
						// Graphs are redrawn only on tabs 0 and 1; other tabs are left as they
						// are.
						if ((int)document.SelectedTab == 1 || (int)document.SelectedTab == 0)
						{
							document.DisplayGraphs();
						}
					}
					else
					{
						MultiDoc document = (MultiDoc)hostWindow.Content;
						if ((int)document.SelectedTab == 1 || (int)document.SelectedTab == 0)
						{
							document.DisplayGraphs();
						}
					}
				}
			}
		}

		private void UploadFiles()
		{
			if ((DocumentDock.ActiveWindow == null) || DocumentDock.ActiveWindow.IsDisposed)
				return;
			else if (!(MainApp.Settings.UserServerSettings.Automation == 1))
			{
				if (!(MainApp.Settings.UserServerSettings.Automation >= 2))
				{
					return;
				}
			}
			Cursor = Cursors.WaitCursor;
			HostWindow hostWindow = (HostWindow)DocumentDock.ActiveWindow;
			if (hostWindow != null)
			{
				string documentName = "";
				if (!((DocumentBase)hostWindow.Content).MultiDocument)
				{
					Document document = (Document)hostWindow.Content;
					documentName = document.DocumentName;
					if (MainApp.Settings.UserServerSettings.Automation == 1)
					{
						// At level 1, an email subject is queued, built from the document name,
						// the temporary date format and the product info with its tags replaced
						// for the document's sensor index.
						string strProfile = Output.ReplaceStringTag(document.ProductInfo, MainApp.Settings.UserServerSettings.Automation, document.SensorIndex);
						Files2Email.Add(Output.FormEmailGenSubject(documentName, InternalConstants.DefaultTempDateFormat, strProfile));
					}
					if (MainApp.Settings.UserServerSettings.Automation >= 2)
					{
						Files2Upload.Add(documentName);
					}
				}
				else
				{
					MultiDoc document = (MultiDoc)hostWindow.Content;
					// An unsaved multi-chart document is saved before its name is read and queued.
					if (!document.Saved)
					{
						SaveDocument(true);
					}

					documentName = document.DocumentName;

					if (MainApp.Settings.UserServerSettings.Automation == 1)
					{
						// For multi-chart documents, tags are replaced with null product info and
						// sensor 0, and then URL codes in the result are replaced.
						string strProfile = Output.ReplaceStringTag(null, MainApp.Settings.UserServerSettings.Automation, (short)0);
						strProfile = Output.ReplaceURLCodes (strProfile);
						Files2Email.Add(Output.FormEmailGenSubject(documentName, InternalConstants.DefaultTempDateFormat, strProfile));
					}
					if (MainApp.Settings.UserServerSettings.Automation >= 2)
					{
						Files2Upload.Add(documentName);
					}
				}
			}
			// The UI thread sleeps for UploadDelay while the wait cursor is shown, and then the
			// cursor is reset.
			Thread.Sleep(InternalConstants.UploadDelay);
			Cursor = Cursors.Default;
		}
	}
}
