/*
 * Saves or exports the document in the active docked window, either in a native format or through
 * an export format. SaveDocument first tells a single document apart from a multi-document graph.
 * It then picks a target path, either from a save dialog or by deriving one from the window name,
 * data folders and numbered suffixes. Before anything is written, it checks that the path is
 * rooted, creates the folder and opens any existing file to prove it is free; failures are shown
 * in a dialog and written to the error log. The file type or export type then picks the save or
 * export routine, and a successful native save under a new path renames the window, its menu entry
 * and the open-document lists.
 */
using DraveFen.SDK.ImportExport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
	public partial class MainForm : RadForm
	{
		/// <summary>
		/// SaveAs asks for the save dialog, but it can be overridden by the SaveAsNew answer for a
		/// modified graph, or forced on for an unsaved graph when auto naming is off.
		/// </summary>
		private void SaveDocument(bool SaveAs)
		{
			// Only HostWindow content is handled; any other active window, or none, ends the call
			// with no effect.
			HostWindow hostWindow = this.DocumentDock.ActiveWindow as HostWindow;
			if (hostWindow == null)
			{
				return;
			}
			// saved and modified are read only from a MultiDoc, so for single documents they stay
			// false and the SaveAsNew prompt and the saved-name branches apply only to graphs.
			bool isMultiDocument = false;
			bool saved = false;
			bool modified = false;
			// exportType stays NONE unless the filter picked in the dialog maps to an export
			// extension; NONE means a native save by fileType.
			EXPORTTYPE exportType = EXPORTTYPE.NONE;
			short sensorIndex = 0;
			string folder;
			string fileName;
			FILE_TYPE fileType;
			if (((DocumentBase)hostWindow.Content).MultiDocument)
			{
				// A MultiDoc without a valid document gets a message and nothing is saved.
				if (!((MultiDoc)hostWindow.Content).ValidDocument)
				{
					using (DialogBox dialogBox = new DialogBox(InternalConstants.ResM.GetString("No Document Active"), InternalConstants.ResM.GetString("No Document Active"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, false, 0, false, HELP_TOPICS.HELP_TOPIC_NONE))
					{
						dialogBox.Owner = this;
						dialogBox.ShowDialog();
					}
					return;
				}
				isMultiDocument = true;
				saved = ((MultiDoc)hostWindow.Content).Saved;
				modified = ((MultiDoc)hostWindow.Content).Modified;
			}
			folder = Properties.Settings.Default.DocumentFolder;
			// hostWindow.Name holds the document path; a single document starts from the folder of
			// that path.
			fileName = hostWindow.Name;
			fileType = FILE_TYPE.FILE_TYPE_NOT_FOUND;
			if (!isMultiDocument)
			{
				folder = Path.GetDirectoryName(fileName);
			}
			else
			{
				// An unsaved graph with auto naming on keeps the DocumentFolder setting as its
				// folder and later gets a generated name there.
				fileType = FILE_TYPE.FILE_TYPE_GRAPH;
				if (saved)
				{
					folder = Path.GetDirectoryName(fileName);
				}
				else if (!Properties.Settings.Default.AutoNameGraphs)
				{
					SaveAs = true;
				}
			}
			DateTime now;
			try
			{
				// OK keeps the current name, Yes asks for a new one through the dialog, and any
				// other answer cancels the save.
				if (modified)
				{
					DialogResult dialogResult;
					using (SaveAsNew saveAsNew = new SaveAsNew())
					{
						saveAsNew.Owner = this;
						dialogResult = saveAsNew.ShowDialog();
					}
					if (dialogResult == DialogResult.OK)
					{
						SaveAs = false;
					}
					else if (dialogResult == DialogResult.Yes)
					{
						SaveAs = true;
					}
					else
					{
						this.Cursor = Cursors.Default;
						return;
					}
				}
				if (SaveAs)
				{
					SaveFileDialog saveFileDialog = new SaveFileDialog();
					// The starting folder falls back in order: remembered last Save As folder,
					// current folder, DocumentFolder setting, then DataPath, each used only if it
					// exists.
					if (Properties.Settings.Default.RememberLastSaveAs)
					{
						if (Directory.Exists(LastSaveAsFolder))
						{
							folder = LastSaveAsFolder;
						}
					}
					if (!Directory.Exists(folder))
					{
						folder = Properties.Settings.Default.DocumentFolder;
					}
					if (!Directory.Exists(folder))
					{
						folder = InternalConstants.DataPath;
					}
					// DataPath is added as a shortcut only when it is not already the starting
					// folder, so it is not listed twice.
					if (folder != InternalConstants.DataPath)
					{
						saveFileDialog.CustomPlaces.Add(InternalConstants.DataPath);
					}
					saveFileDialog.CustomPlaces.Add(folder);
					saveFileDialog.InitialDirectory = folder;
					if (saved)
					{
						// A saved graph suggests its window text up to the first dot, e.g.
						// "Run.iTRic" gives "Run", and a modified one gives "Run_" so the default
						// differs from the existing file.
						if (hostWindow.Text.IndexOf(".") != -1)
						{
							saveFileDialog.FileName = hostWindow.Text.Substring(0, hostWindow.Text.IndexOf("."));
						}
						else
						{
							saveFileDialog.FileName = hostWindow.Text;
						}
						saveFileDialog.Filter = InternalConstants.ResM.GetString("filter_save_document");
						if (modified)
						{
							saveFileDialog.FileName = string.Concat(saveFileDialog.FileName, "_");
						}
					}
					else
					{
						now = DateTime.Now;
						// Otherwise the suggestion is the window name plus the short date, passed
						// through ValidFileName.
						saveFileDialog.FileName = UtilityMethods.ValidFileName(string.Concat(fileName, "_", now.ToShortDateString()));
						saveFileDialog.Filter = InternalConstants.ResM.GetString("filter_save_document");
					}
					if (!isMultiDocument)
					{
						saveFileDialog.Title = UtilityMethods.RemoveHotKey(InternalConstants.ResM.GetString("title_save_graph").Replace("{0}", InternalConstants.ProductName));
						// The filter index mapping relies on the filter resource listing document
						// and raw entries first, then CSV, PDF, XLS, XML, XLSX and HTML at
						// positions 3 to 8; indexes are 1-based.
						if (Properties.Settings.Default.RememberLastSaveAs && LastSaveAsType != EXPORTTYPE.NONE)
						{
							if (LastSaveAsType == EXPORTTYPE.CSV)
							{
								saveFileDialog.FilterIndex = 3;
							}
							else if (LastSaveAsType == EXPORTTYPE.PDF)
							{
								saveFileDialog.FilterIndex = 4;
							}
							else if (LastSaveAsType == EXPORTTYPE.EXCEL)
							{
								saveFileDialog.FilterIndex = 5;
							}
							else if (LastSaveAsType == EXPORTTYPE.EXCEL_XML)
							{
								saveFileDialog.FilterIndex = 6;
							}
							else if (LastSaveAsType == EXPORTTYPE.EXCEL2007)
							{
								saveFileDialog.FilterIndex = 7;
							}
							else if (LastSaveAsType == EXPORTTYPE.HTML)
							{
								saveFileDialog.FilterIndex = 8;
							}
						}
						else if (Properties.Settings.Default.DefaultSaveFormat == FILE_TYPE.FILE_TYPE_RAW)
						{
							saveFileDialog.FilterIndex = 2;
						}
						else
						{
							saveFileDialog.FilterIndex = 1;
						}
					}
					else
					{
						saveFileDialog.Title = UtilityMethods.RemoveHotKey(InternalConstants.ResM.GetString("title_save_document"));
						// Graph saves always start on the first filter.
						saveFileDialog.FilterIndex = 1;
					}
					saveFileDialog.OverwritePrompt = true;
					if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
					{
						return;
					}
					fileName = saveFileDialog.FileName;
					string extension = saveFileDialog.Filter;
					LastSaveAsFolder = new FileInfo(fileName).DirectoryName;
					int position = 0;
					int count = 1;
					while ((position = extension.IndexOf('*', position)) != -1)
					{
						if (count == saveFileDialog.FilterIndex * 2)
						{
							extension = extension.Substring(position);
							try
							{
								// The last entry has no trailing '|', so IndexOf returns -1 and
								// Substring throws. The catch then keeps the rest: the last entry's pattern.
								extension = extension.Substring(0, extension.IndexOf("|"));
								break;
							}
							catch
							{
								break;
							}
						}
						count++;
						position++;
					}
					extension = extension.Replace("*.", ".");
					// The checks are independent; extensions such as ".iTRic" or ".ltd" match none
					// and leave a native save. LastSaveAsType is recorded even when it stays NONE.
					if (extension == ".csv")
					{
						exportType = EXPORTTYPE.CSV;
					}
					if (extension == ".pdf")
					{
						exportType = EXPORTTYPE.PDF;
					}
					if (extension == ".xls")
					{
						exportType = EXPORTTYPE.EXCEL;
					}
					if (extension == ".xml")
					{
						exportType = EXPORTTYPE.EXCEL_XML;
					}
					if (extension == ".xlsx")
					{
						exportType = EXPORTTYPE.EXCEL2007;
					}
					if (extension == ".html")
					{
						exportType = EXPORTTYPE.HTML;
					}
					LastSaveAsType = exportType;
					// A name typed without the pattern's extension gets it appended, e.g. "report"
					// becomes "report.csv"; a "*.*" pattern appends nothing.
					if (Path.GetExtension(fileName) != extension)
					{
						if (extension != ".*")
						{
							fileName = string.Concat(fileName, extension);
						}
					}
					// Filter 2 means raw logger data; every other filter, including export
					// filters, counts as a document for a single document.
					if (!isMultiDocument)
					{
						if (saveFileDialog.FilterIndex == 2)
						{
							fileType = FILE_TYPE.FILE_TYPE_RAW;
						}
						else
						{
							fileType = FILE_TYPE.FILE_TYPE_DOCUMENT;
						}
					}
					else
					{
						fileType = FILE_TYPE.FILE_TYPE_GRAPH;
					}
					Properties.Settings.Default.DocumentFolder = Path.GetDirectoryName(fileName);
					// Another open single-document window showing the same target path is marked
					// unmodified and closed, so two windows are not left on one file; only the
					// first match is closed.
					if ((extension == ".ltd" || extension == ".iTRic") && this.DocumentDock != null)
					{
						if (this.DocumentDock.DockWindows.Count > 0)
						{
							for (int i = this.DocumentDock.DockWindows.Count; i > 0; i--)
							{
								HostWindow otherWindow = this.DocumentDock.DockWindows[i - 1] as HostWindow;
								if (otherWindow != null && otherWindow != hostWindow)
								{
									if (!((DocumentBase)otherWindow.Content).MultiDocument)
									{
										if (((Document)otherWindow.Content).DocumentName == fileName)
										{
											((Document)otherWindow.Content).Modified = false;
											otherWindow.Refresh();
											this.DocumentDock.CloseWindow(otherWindow);
											break;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// exportType is always NONE here. A modified single document is saved as a
					// document, and a raw ".ltd" name gets ".iTRic" appended, e.g. "run.ltd"
					// becomes "run.ltd.iTRic".
					if (exportType == EXPORTTYPE.NONE && !isMultiDocument)
					{
						if (((Document)hostWindow.Content).Modified && fileType == FILE_TYPE.FILE_TYPE_NOT_FOUND)
						{
							fileType = FILE_TYPE.FILE_TYPE_DOCUMENT;
							if (Path.GetExtension(fileName).ToLower() == ".ltd")
							{
								fileName = string.Concat(fileName, ".iTRic");
							}
						}
					}
					// A name without a rooted folder is moved into the data folder for the
					// document's product and sensor, falling back to DataPath when that folder is
					// empty or relative. The folder is joined directly to the lowercased name, so
					// it must end with a separator.
					if (!Path.IsPathRooted(Path.GetDirectoryName(fileName)))
					{
						string extension = Path.GetExtension(fileName).ToLower();
						string name = Path.GetFileNameWithoutExtension(fileName).ToLower();
						string dataFolder = InternalConstants.DataPath;
						if (!isMultiDocument)
						{
							dataFolder = FormDefaultValues.GetDraveFenDataPathUsingIndex(((Document)hostWindow.Content).ProductInfo, Properties.Settings.Default.DraveFenDataPath, ((Document)hostWindow.Content).SensorIndex);
						}
						else
						{
							dataFolder = FormDefaultValues.GetDraveFenDataPathUsingIndex(null, Properties.Settings.Default.DraveFenDataPath, 0);
						}
						if (dataFolder.Length < 1)
						{
							dataFolder = InternalConstants.DataPath;
						}
						if (!Path.IsPathRooted(dataFolder))
						{
							dataFolder = InternalConstants.DataPath;
						}
						fileName = string.Concat(dataFolder, name, extension);
						int counter = 1;
						// If "run.iTRic" exists, "run_1.iTRic", "run_2.iTRic" and so on are tried
						// until one is free.
						if (File.Exists(fileName))
						{
							while (File.Exists(string.Concat(dataFolder, name, "_", counter.ToString(), extension)))
							{
								counter++;
							}
							fileName = string.Concat(dataFolder, name, "_", counter.ToString(), extension);
						}
					}
					if (!isMultiDocument)
					{
						// The final extension picks the type: ".ltd" is raw logger data, anything
						// else is a document.
						if (Path.GetExtension(fileName).ToLower() == ".ltd")
						{
							fileType = FILE_TYPE.FILE_TYPE_RAW;
						}
						else
						{
							fileType = FILE_TYPE.FILE_TYPE_DOCUMENT;
						}
						if (this.DocumentDock != null)
						{
							if (this.DocumentDock.DockWindows.Count > 0)
							{
								for (int i = this.DocumentDock.DockWindows.Count; i > 0; i--)
								{
									HostWindow otherWindow = this.DocumentDock.DockWindows[i - 1] as HostWindow;
									if (otherWindow != null && otherWindow != hostWindow)
									{
										if (!((DocumentBase)otherWindow.Content).MultiDocument)
										{
											if (((Document)otherWindow.Content).DocumentName == fileName)
											{
												((Document)otherWindow.Content).Modified = false;
												otherWindow.Refresh();
												this.DocumentDock.CloseWindow(otherWindow);
												break;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						string originalName = fileName;
						fileType = FILE_TYPE.FILE_TYPE_GRAPH;
						// An unsaved graph gets folder\name.iTRic, and if that exists the first
						// free folder\name_N.iTRic with N counting from 1.
						if (!saved)
						{
							fileName = string.Concat(folder, "\\", Path.GetFileName(fileName), ".iTRic");
							int counter = 1;
							if (File.Exists(fileName))
							{
								while (File.Exists(string.Concat(new string[] { folder, "\\", Path.GetFileNameWithoutExtension(originalName), "_", counter.ToString(), ".iTRic" })))
								{
									counter++;
								}
								fileName = string.Concat(new string[] { folder, "\\", Path.GetFileNameWithoutExtension(originalName), "_", counter.ToString(), ".iTRic" });
							}
						}
						// The comparison is case-sensitive, so a lowercase ".itric" is rewritten
						// with the ".iTRic" casing.
						if (Path.GetExtension(fileName) == ".itric")
						{
							fileName = string.Concat(Path.GetDirectoryName(fileName), "\\", Path.GetFileNameWithoutExtension(fileName), ".iTRic");
						}
					}
				}
				// A path that is still not rooted is reported and nothing is written.
				if (!Path.IsPathRooted(Path.GetDirectoryName(fileName)))
				{
					using (DialogBox dialogBox = new DialogBox(InternalConstants.ResM.GetString("File in Use").Replace("{0}", fileName), InternalConstants.ResM.GetString("DOCUMENT ERROR"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, true, 0, true, HELP_TOPICS.HELP_TOPIC_ERROR_MESSAGES))
					{
						dialogBox.ShowDialog(this);
					}
					return;
				}
				folder = Path.GetDirectoryName(fileName);
				if (!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}
				// File.Open with FileMode.Open asks for read-write access and no sharing, so a
				// file held elsewhere or read-only throws here and is reported before any save
				// starts.
				if (File.Exists(fileName))
				{
					using (FileStream fileStream = File.Open(fileName, FileMode.Open))
					{
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception from preparing the path, including folder creation, shows the
				// message, is logged with the time, and stops the save.
				using (DialogBox dialogBox = new DialogBox(InternalConstants.ResM.GetString("File in Use").Replace("{0}", fileName), InternalConstants.ResM.GetString("DOCUMENT ERROR"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, true, 0, true, HELP_TOPICS.HELP_TOPIC_ERROR_MESSAGES))
				{
					dialogBox.ShowDialog(this);
				}
				now = DateTime.Now;
				WriteErrorLog(string.Concat(new string[] { ":'", now.ToString(), "' ", ex.Message, "." }));
				return;
			}
			// errorCode starts as FAILURE, so a fileType matching none of the three routines goes
			// down the error path.
			DraveFen.SDK.DraveFenIO.ERROR_CODES errorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.FAILURE;
			bool result = false;
			this.Cursor = Cursors.WaitCursor;
			if (exportType == EXPORTTYPE.NONE)
			{
				if (fileType == FILE_TYPE.FILE_TYPE_RAW)
				{
					errorCode = SaveLoggerData(((Document)hostWindow.Content).LTHandle, fileName);
				}
				if (fileType == FILE_TYPE.FILE_TYPE_DOCUMENT)
				{
					errorCode = SaveDocumentData((Document)hostWindow.Content, fileName);
				}
				if (fileType == FILE_TYPE.FILE_TYPE_GRAPH)
				{
					errorCode = SaveGraphData((MultiDoc)hostWindow.Content, fileName);
				}
			}
			else
			{
				Export export = new Export();
				Options exportOptions = new Options();
				exportOptions.Fahrenheit = Properties.Settings.Default.ToFahrenheit;
				// The export date range comes from the graph options of the document or of the
				// graph.
				if (fileType != FILE_TYPE.FILE_TYPE_GRAPH)
				{
					exportOptions.FirstReading = ((Document)hostWindow.Content).GraphOptions.StartDate;
					exportOptions.LastReading = ((Document)hostWindow.Content).GraphOptions.EndDate;
				}
				else
				{
					exportOptions.FirstReading = ((MultiDoc)hostWindow.Content).GraphOptions.StartDate;
					exportOptions.LastReading = ((MultiDoc)hostWindow.Content).GraphOptions.EndDate;
				}
				// Comments go only to tabular formats: each row whose comment column is non-empty
				// is added with its 1-based row number, e.g. row index 4 gives Comment(5, text).
				if (exportType != EXPORTTYPE.PDF && exportType != EXPORTTYPE.HTML)
				{
					exportOptions.Comments = new List<Comment>();
					for (int row = 0; row < ((Document)hostWindow.Content).Readings.Rows.Count; row++)
					{
						if (((string)((Document)hostWindow.Content).Readings.Rows[row][InternalConstants.CommentColumn]).Length > 0)
						{
							exportOptions.Comments.Add(new Comment(row + 1, (string)((Document)hostWindow.Content).Readings.Rows[row][InternalConstants.CommentColumn]));
						}
					}
				}
				export.Options = exportOptions;
				// Day summaries are attached only for non-CSV exports of a single document, and
				// only the ones that are not null.
				if (exportType != EXPORTTYPE.CSV && !isMultiDocument)
				{
					if (((Document)hostWindow.Content).IsoTagDaySummary != null)
					{
						export.IsoTagDaySummary = ((Document)hostWindow.Content).IsoTagDaySummary;
					}
					if (((Document)hostWindow.Content).TicDaySummary != null)
					{
						export.TicDaySummary = ((Document)hostWindow.Content).TicDaySummary;
					}
					if (((Document)hostWindow.Content).TridDaySummary != null)
					{
						export.TridDaySummary = ((Document)hostWindow.Content).TridDaySummary;
					}
				}
				if (!isMultiDocument)
				{
					// sensorIndex stays 0 for graphs.
					sensorIndex = ((Document)hostWindow.Content).SensorIndex;
				}
				if (exportType == EXPORTTYPE.CSV)
				{
					result = Export.ExportFile(fileName, ((Document)hostWindow.Content).ProductInfo, EXPORTTYPE.CSV, export, exportOptions, sensorIndex);
				}
				else if (exportType == EXPORTTYPE.EXCEL)
				{
					result = Export.ExportFile(fileName, ((Document)hostWindow.Content).ProductInfo, EXPORTTYPE.EXCEL, export, exportOptions, sensorIndex);
				}
				else if (exportType == EXPORTTYPE.EXCEL_XML)
				{
					result = Export.ExportFile(fileName, ((Document)hostWindow.Content).ProductInfo, EXPORTTYPE.EXCEL_XML, export, exportOptions, sensorIndex);
				}
				else if (exportType == EXPORTTYPE.EXCEL2007)
				{
					result = Export.ExportFile(fileName, ((Document)hostWindow.Content).ProductInfo, EXPORTTYPE.EXCEL2007, export, exportOptions, sensorIndex);
				}
				else if (exportType == EXPORTTYPE.PDF)
				{
					if (!isMultiDocument)
					{
						result = ((Document)hostWindow.Content).ExportToPdf(fileName);
					}
					else
					{
						result = ((MultiDoc)hostWindow.Content).ExportToPdf(fileName);
					}
					// If the direct PDF export fails, it is retried into DataPath under the same
					// base name and copied to the target. result reflects only the temporary
					// export; a failed copy is ignored.
					if (!result)
					{
						string tempFileName = string.Concat(InternalConstants.DataPath, Path.GetFileNameWithoutExtension(fileName), ".pdf");
						if (!isMultiDocument)
						{
							result = ((Document)hostWindow.Content).ExportToPdf(tempFileName);
						}
						else
						{
							result = ((MultiDoc)hostWindow.Content).ExportToPdf(tempFileName);
						}
						if (result)
						{
							try
							{
								File.Copy(tempFileName, fileName);
							}
							catch
							{
							}
						}
					}
				}
				else if (exportType == EXPORTTYPE.HTML)
				{
					if (!isMultiDocument)
					{
						result = ((Document)hostWindow.Content).ExportToHtml(fileName);
					}
					else
					{
						result = ((MultiDoc)hostWindow.Content).ExportToHtml(fileName);
					}
				}
				// Exports return here and leave the modified flag, names and status bar untouched.
				if (!result)
				{
					using (DialogBox dialogBox = new DialogBox(InternalConstants.ResM.GetString("File in Use").Replace("{0}", fileName), InternalConstants.ResM.GetString("DOCUMENT ERROR"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, true, 0, true, HELP_TOPICS.HELP_TOPIC_ERROR_MESSAGES))
					{
						dialogBox.ShowDialog(this);
					}
				}
				this.Cursor = Cursors.Default;
				return;
			}
			this.Cursor = Cursors.Default;
			// Only a successful native save clears the modified flag and updates the status bar.
			if (errorCode == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
			{
				UpdateStatusBar(this, fileName);
				if (!isMultiDocument)
				{
					((Document)hostWindow.Content).Modified = false;
				}
				else
				{
					((MultiDoc)hostWindow.Content).Modified = false;
					((MultiDoc)hostWindow.Content).Refresh();
				}
				// When the path changed, the tracking lists, content names, menu entry and window
				// are moved to the new path. oldText is captured before the window text changes,
				// and Name is replaced last because the list lookups search for the old Name.
				if (fileName != hostWindow.Name)
				{
					string displayName = Path.GetFileName(fileName);
					string oldText = hostWindow.Text;
					if (!isMultiDocument)
					{
						// The old name must be in both lists; IndexOf returning -1 would make the
						// indexer throw.
						OpenDocuments[OpenDocuments.IndexOf(hostWindow.Name)] = fileName;
						this.currentdocuments[this.currentdocuments.IndexOf(hostWindow.Name)] = fileName;
						((Document)hostWindow.Content).FileType = fileType;
						((Document)hostWindow.Content).DocumentName = fileName;
						((Document)hostWindow.Content).Text = Path.GetFileName(fileName);
					}
					else
					{
						MultiDocuments[MultiDocuments.IndexOf(hostWindow.Name)] = fileName;
						((MultiDoc)hostWindow.Content).DocumentName = fileName;
						((MultiDoc)hostWindow.Content).Text = Path.GetFileName(fileName);
						((MultiDoc)hostWindow.Content).Saved = true;
						((MultiDoc)hostWindow.Content).MultiChartView.Titles[0].Text = Path.GetFileName(fileName);
					}
					// Menu entries are matched by the old window text, and every match is renamed.
					foreach (RadMenuItem menuItem in this.MainMenuCurrentWindows.Items)
					{
						if (menuItem.Text == oldText)
						{
							menuItem.Text = displayName;
							menuItem.ToolTipText = fileName;
						}
					}
					hostWindow.Text = displayName;
					hostWindow.ToolTipText = string.Concat("DraveFen ", fileName);
					hostWindow.Name = fileName;
					return;
				}
			}
			else
			{
				try
				{
					// The message adds the error code name. The logged detail comes from the
					// logger handle's last error only for single documents, so it stays empty for
					// graphs or when there is no message.
					string message = string.Concat(InternalConstants.ResM.GetString("File in Use").Replace("{0}", fileName), ": ", errorCode.ToString());
					string detail = "";
					if (!isMultiDocument)
					{
						if (((Document)hostWindow.Content).LTHandle.LastErrorMessage.Length > 0)
						{
							detail = string.Concat(message, " - ", ((Document)hostWindow.Content).LTHandle.LastErrorMessage);
						}
					}
					using (DialogBox dialogBox = new DialogBox(message, InternalConstants.ResM.GetString("DOCUMENT ERROR"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, true, 0, true, HELP_TOPICS.HELP_TOPIC_ERROR_MESSAGES))
					{
						dialogBox.ShowDialog(this);
					}
					now = DateTime.Now;
					WriteErrorLog(string.Concat(new string[] { ":'", now.ToString(), "' ", detail, "." }));
				}
				catch (Exception ex)
				{
					// An exception while reporting the failure is only logged.
					now = DateTime.Now;
					WriteErrorLog(string.Concat(new string[] { ":'", now.ToString(), "' ", ex.Message, "." }));
				}
			}
		}
	}
}
