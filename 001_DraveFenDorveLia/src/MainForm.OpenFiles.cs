/*
 * Opens a list of file paths, sorting them by extension into the pending queues OpenDocuments and
 * multidocstoopen or into a list of rejected names. An empty list does nothing, and a missing
 * first path shows an error and stops. A lone .inf path, or an .inf as the second of two paths,
 * goes to CSVImporter instead, and on success CBN refreshes its log list. Otherwise, when
 * CBN.CancelLogUpdate returns true and the data-file count reaches CBN.FileCount, those files go
 * to OpenFilesTogether and are blanked so the per-file loop skips them. Rejected files and the
 * PLTL flag are reported in dialogs at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Telerik.WinControls.UI;
using Telerik.WinControls;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        private void OpenFilesList(List<String> Files)
        {
            // Despite its name, this flag only records that the folder of the first newly handled
            // file has been added to the tree view, so the folder is added once per call.
            Boolean InitialErrors = false;
            // Set when a converted .ltt yields a result exactly four characters long, and reported
            // after every file has been processed.
            Boolean PLTLWarning = false;
            List<String> BadFiles = new List<String>();
            if (Files.Count == 0)
            {
                return;
            }
            // Only the first path is checked for existence; later paths are classified by
            // extension alone.
            if (!File.Exists(Files[0]))
            {
                using (DialogBox Obox0 = new DialogBox(InternalConstants.ResM.GetString("MainForm.BadFile"), InternalConstants.ResM.GetString("MainForm.ErrorOpeningMessageCaption"), MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, 1, false, HELP_TOPICS.BADFILE))
                {
                    Obox0.Owner = this;
                    DialogResult Dr0 = Obox0.ShowDialog();
                }
                return;
            }
            // Example: ["a.inf"] or ["x", "b.inf"] take this import branch, but ["b.inf", "x"]
            // does not, and a list of three or more paths never does.
            if (((Files.Count == 1) && Path.GetExtension(Files[0]).ToLower().Equals(".inf")) || ((Files.Count == 2) && Path.GetExtension(Files[1]).ToLower().Equals(".inf")))
            {
                List<String> Cfiles = new List<String>();
                List<String> Mfiles = new List<String>();
                string infolder = Files[0];
                if (Files.Count == 2)
                {
                    infolder = Files[1];
                }
                // Import fills Cfiles and Mfiles by reference; on failure, Cfiles holds the names
                // to report.
                if (!CSVImporter.Import(ref Cfiles, ref Mfiles, infolder, this))
                {
                    string Msg = string.Empty;
                    // A single ".desc" entry selects a dedicated message that names only the .inf
                    // path instead of listing files.
                    if ((Cfiles.Count == 1) && Cfiles[0].Equals(".desc"))
                    {
                        Msg = InternalConstants.ResM.GetString("MainForm.CSV7") + (24173) + infolder;
                    }
                    else
                    {
                        foreach (String s in Cfiles)
                        {
                            Msg = Msg + (20455) + Path.GetFileNameWithoutExtension(s);
                        }
                        Msg = InternalConstants.ResM.GetString("MainForm.CSVImportFailed") + (119972) + Msg + (24173) + infolder + (20455) + InternalConstants.ResM.GetString("MainForm.InterruptOpening");
                    }
                    using (DialogBox Obox1 = new DialogBox(DialogBox.WrapText(Msg, InternalConstants.BasicFont, 400), InternalConstants.ProductName + (17924) + InternalConstants.ProgID, MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, false, Cfiles.Count + 1, false, HELP_TOPICS.IASF))
                    {
                        Obox1.Owner = this;
                        DialogResult Dr1 = Obox1.ShowDialog();
                    }
                }
                else
                {
                    // After a successful import, CBN refreshes its log list.
                    Boolean pOut = CBN.UpdateLogList();
                }
            }
            else
            {
                // The batch step runs only when CBN.CancelLogUpdate returns true; otherwise every
                // file goes through the per-file loop below.
                if (CBN.CancelLogUpdate())
                {
                    int checks = 0;
                    List<string> newfiles = new List<string>();
                    // Counts .dat, .lt4 and .mdat files and collects them, together with converted
                    // .ltt results, into newfiles. Files is the caller's list, so replacing an
                    // .ltt entry with its converted path changes it for the caller too. Extensions
                    // are compared after lower-casing, so ".DAT" counts.
                    for (int i = 0; i < Files.Count; ++i)
                    {
                        String ext = Path.GetExtension(Files[i].ToLower());
                        if (ext.Equals(".dat") || ext.Equals(".lt4") || ext.Equals(".mdat"))
                        {
                            checks++;
                            newfiles.Add(Files[i]);
                        }
                        else if (ext.Equals(".ltt"))
                        {
                            // An empty result, or one with the profile extension, leaves the entry
                            // unchanged in this pass.
                            String s = MakeFakeFile(Files[i]);
                            if (s != string.Empty)
                            {
                                if (Path.GetExtension(s) != InternalConstants.ProfileFileType)
                                {
                                    Files[i] = s;
                                    newfiles.Add(s);
                                }
                            }
                        }
                    }
                    // Example: with three data files and CBN.FileCount of 3, the batch opens; with
                    // CBN.FileCount of 4, nothing is blanked and every file is queued one by one
                    // below.
                    if (checks >= CBN.FileCount)
                    {
                        for (int i = 0; i < Files.Count; ++i)
                        {
                            String ext = Path.GetExtension(Files[i].ToLower());
                            if (ext.Equals(".dat") || ext.Equals(".lt4") || ext.Equals(".mdat"))
                            {
                                // Blanking the entry makes the loop below skip it, so a
                                // batch-opened file is not queued a second time.
                                Files[i] = string.Empty;
                            }
                        }
                        OpenFilesTogether(newfiles);
                    }
                }
                foreach (String FileName in Files)
                {
                    if (!FileName.Equals(string.Empty))
                    {
                        // Files already open are not queued again; their dock window is brought
                        // forward instead.
                        if (!IfOpened(FileName))
                        {
                            string s = Path.GetExtension(FileName.ToLower());
                            if (s.Equals(".dat") || s.Equals(".lt4") || s.Equals(".mdat"))
                            {
                                OpenDocuments.Add(FileName);
                            }
                            else if (s.Equals(".ltt"))
                            {
                                // Works on whatever the entry now holds, which the first pass may
                                // have replaced. A profile-extension result goes to
                                // multidocstoopen, other non-empty results not four characters
                                // long go to OpenDocuments, a length of four sets the warning, and
                                // an empty result marks the file bad.
                                String logTable = MakeFakeFile(FileName);
                                if (Path.GetExtension(logTable) == InternalConstants.ProfileFileType)
                                {
                                    multidocstoopen.Add(logTable);
                                }
                                else if (logTable != string.Empty && logTable.Length != 4)
                                {
                                    OpenDocuments.Add(logTable);
                                }
                                else if (logTable.Length == 4)
                                {
                                    PLTLWarning = true;
                                }
                                else
                                {
                                    BadFiles.Add(FileName);
                                }
                            }
                            else if (s.Equals(InternalConstants.ProfileFileType) || s.Equals(InternalConstants.ProfileFileTypeXML))
                            {
                                // Both profile file types go straight to multidocstoopen without
                                // conversion.
                                multidocstoopen.Add(FileName);
                            }
                            else if (!s.Equals(".inf"))
                            {
                                // An .inf mixed with other paths is ignored without a message, as
                                // is the program's own executable; any other unknown extension is
                                // rejected.
                                if (Path.GetFileName(FileName) != InternalConstants.ExecutableName)
                                {
                                    BadFiles.Add(FileName);
                                }
                            }
                            // Runs for the first unopened file whatever its type, even one that
                            // was just rejected.
                            if (!InitialErrors)
                            {
                                CBN.AddFolderToTreeView(Path.GetDirectoryName(FileName));
                                InitialErrors = true;
                            }
                        }
                        else
                        {
                            // Manual enumeration with disposal in finally behaves like a foreach
                            // loop; every dock window whose title matches the prefixed path is
                            // activated, not just the first.
                            System.Collections.IEnumerator CT = DocumentDock.DockWindows.GetEnumerator();
                            try
                            {
                                while (CT.MoveNext())
                                {
                                    Telerik.WinControls.UI.Docking.DockWindow DW = (Telerik.WinControls.UI.Docking.DockWindow)CT.Current;
                                    if (DW.Text == string.Concat((44847), FileName))
                                    {
                                        DocumentDock.ActivateWindow(DW);
                                    }
                                }
                            }
                            finally
                            {
                                IDisposable disposable = CT as IDisposable;
                                if (disposable != null)
                                {
                                    disposable.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            // All rejected names are joined into a single error dialog owned by this form.
            if (BadFiles.Count > 0)
            {
                string msg = InternalConstants.ResM.GetString("MainForm.BadFile") + (67787);
                foreach (String s in BadFiles)
                {
                    msg = msg + Path.GetFileName(s) + (20455);
                }
                using (DialogBox OBox = new DialogBox(DialogBox.WrapText(msg, InternalConstants.BasicFont, 400), InternalConstants.ProductName + (17924) + InternalConstants.ProgID, MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, BadFiles.Count + 1, false, HELP_TOPICS.BADFILE))
                {
                    DialogResult Dr = OBox.ShowDialog(this);
                }
            }
            // The warning appears at most once per call, however many .ltt files set the flag, and
            // only after the bad-file dialog closes.
            if (PLTLWarning)
            {
                using (DialogBox OBox = new DialogBox(DialogBox.WrapText(InternalConstants.ResM.GetString("MainForm.PLTLDetected"), InternalConstants.BasicFont, 400), InternalConstants.ProductName + (17924) + InternalConstants.ProgID, MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, false, BadFiles.Count + 1, false, HELP_TOPICS.BADFILE))
                {
                    DialogResult Dr = OBox.ShowDialog(this);
                }
            }
        }

    }
}
