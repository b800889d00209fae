/*
 * Closes document windows in the dock and clears the form's lists of open and multi-document data,
 * either all at once, only for qualifying single documents, or for one multi-document named by its
 * text.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Timer = System.Timers.Timer;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
	public partial class MainForm : RadForm
	{
	    internal void OpenWifiWizard(MODEL Model)
	    {
	        wifi_wizard.OpenWizard(Model, this);
	    }

		private void RemoveAllDocuments(bool Closing = false)
		{
			if (DocumentDock != null)
			{
				if (DocumentDock.Documents.Count > 1)
				{
					// Walk backwards because closing a window removes it from Documents. Index 0
					// is never closed here, and nothing closes unless more than one document is
					// open.
					for (var i = DocumentDock.Documents.Count; i > 1; i--)
					{
						var HW = DocumentDock.DockWindows.DocumentHost.FindHostWindow(DocumentDock.Documents[i - 1]);
						if (HW != null)
						{
							HW.Close();
						}
					}
				}
			}

			// Close runs before the lists below are cleared, so they are still emptied after the
			// form's close call returns.
			if (Closing)
			{
				// Call Close on the Main Form itself...
				Close();
			}

			OpenDocuments.Clear();
			currentdocuments.Clear();
			MultiDocuments.Clear();

			MultiProducts.Clear();
			MultiReadings.Clear();
			MultiReadings.Tables.Clear();
			// Each handle is disposed before the list is emptied.
			foreach (var Handle in MultiHandles)
			{
				Handle.Dispose();
			}

			MultiHandles.Clear();
			MainMenuCurrentWindows.Items.Clear();
		}

		private void RemoveAllSingles()
		{
			// closeall stays true only while this loop closes windows and is reset once it
			// finishes.
			closeall = true;
			for (var i = DocumentDock.Documents.Count; i > 0; i--)
			{
				var HW = DocumentDock.DockWindows.DocumentHost.FindHostWindow(DocumentDock.Documents[i - 1]);
				if (HW != null)
				{
					if (HW.Window != null)
					{
						if (!((Document)HW.Window).MultiDocument)
						{
							if (!((Document)HW.Window).Indicator)
							{
								// A document is closed only if it holds at most one reading row;
								// one with two rows stays open.
								if (((Document)HW.Window).Readings.Rows.Count <= 1)
								{
									RemoveCurrentOpenDoc(HW.Window);
									HW.Close();
								}
							}
						}
					}
					else
					{
						// A host with no window attached is closed without the document checks.
						RemoveCurrentOpenDoc(HW.Window);
						HW.Close();
					}
				}
			}

			closeall = false;
		}

		internal void RemoveMultiDocData(string DocumentName = "")
		{
			// documentcheck is disabled while the lists change and re-enabled at the end.
			documentcheck.Enabled = false;
			var i = MultiDocuments.IndexOf(DocumentName);
			if (i != -1)
			{
				MultiDocuments.RemoveAt(i);
			}

			foreach (RadMenuItem Document in MainMenuCurrentWindows.Items)
			{
				if (Document.Text==DocumentName)
				{
					MainMenuCurrentWindows.Items.Remove(Document);
					// Only the first menu item with matching text is removed, and breaking out
					// stops the loop from going on over the changed Items collection.
					break;
				}
			}

			if (MultiDocuments.Count == 0)
			{
				MultiReadings.Tables.Clear();
				MultiProducts.Clear();
				MultiHandles.Clear();
			}

			documentcheck.Enabled = true;
		}
	}
}
