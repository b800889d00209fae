using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    // Opening and saving documents, written from the main window's calls (OpenFilesList, CheckDocuments, SaveDocument).

    internal static class DocumentHelper
    {
        /// <summary>Opens a logger file in a new document window; the caller checks HasData.</summary>
        internal static Document OpenDocument(string FileName) => new Document(FileName);

        /// <summary>
        /// Opens a multi chart: either one saved chart file (ProfileFileType, one data file per line)
        /// or the data files themselves.
        /// </summary>
        internal static MultiDoc OpenMultiChart(List<string> Files, bool Saved, MainForm Parent)
        {
            List<string> files = Files;
            string name = Files.Count > 0 ? Files[0] : "";
            if (Files.Count == 1 && Path.GetExtension(name).ToLower() == InternalConstants.ProfileFileType)
            {
                files = File.ReadAllLines(name).Where(l => l.Trim().Length > 0).ToList();
            }
            else
            {
                Saved = false;
            }
            return new MultiDoc(files, name, Saved);
        }
    }

    public partial class MultiDoc : DocumentBase
    {
        /// <summary>The data files the chart shows, in the order of its series.</summary>
        internal List<string> DisplayedDocuments = new List<string>();
        internal List<Document> Documents = new List<Document>();

        internal MultiDoc(List<string> Files, string Name, bool IsSaved)
        {
            InitializeComponent();
            MultiDocument = true;
            DocumentName = Name;
            Saved = IsSaved;
            Text = Path.GetFileName(Name);
            foreach (string f in Files)
            {
                if (!File.Exists(f)) continue;
                Document doc = DocumentHelper.OpenDocument(f);
                if (!doc.HasData) continue;
                Documents.Add(doc);
                DisplayedDocuments.Add(f);
            }
            HasData = Documents.Count > 0;
        }
    }

    /// <summary>Asks whether a changed chart overwrites its file (OK) or is saved under a new name (Yes).</summary>
    internal sealed class SaveAsNew : RadForm
    {
        internal SaveAsNew()
        {
            Text = InternalConstants.ResM.GetString("SaveAsNew");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(330, 50);
            AddButton(InternalConstants.ResM.GetString("Overwrite"), DialogResult.OK, 10);
            AddButton(InternalConstants.ResM.GetString("SaveAsNew"), DialogResult.Yes, 115);
            CancelButton = AddButton(InternalConstants.ResM.GetString("Cancel"), DialogResult.Cancel, 220);
        }

        private Button AddButton(string text, DialogResult result, int left)
        {
            Button button = new Button { Text = text, DialogResult = result, Left = left, Top = 12, Width = 100 };
            Controls.Add(button);
            return button;
        }
    }

    /// <summary>The folders of logger files the main window lists (its file browser).</summary>
    internal static class CBN
    {
        internal static readonly List<string> Folders = new List<string>();

        /// <summary>Files that open as one group (OpenFilesTogether): the options' multi chart threshold.</summary>
        internal static int FileCount => UserProfile.Instance.MultiChartThreshold;

        internal static void AddFolderToTreeView(string Folder)
        {
            if (!string.IsNullOrEmpty(Folder) && !Folders.Contains(Folder)) Folders.Add(Folder);
        }

        /// <summary>Drops the folders that no longer exist; true when any folder is left.</summary>
        internal static bool UpdateLogList()
        {
            Folders.RemoveAll(f => !Directory.Exists(f));
            return Folders.Count > 0;
        }

        /// <summary>No log update runs in the background here: files group when the options open them in a multi chart.</summary>
        internal static bool CancelLogUpdate() => UserProfile.Instance.OpenUsingMultiChart;
    }

    /// <summary>Imports the CSV files of a folder described by an .inf file.</summary>
    internal static class CSVImporter
    {
        /// <summary>
        /// Queues each CSV file of the .inf file's folder for opening (Mfiles); files that cannot be read
        /// go to Cfiles. A missing description gives the single entry ".desc".
        /// </summary>
        internal static bool Import(ref List<string> Cfiles, ref List<string> Mfiles, string InfFile, MainForm Parent)
        {
            if (!File.Exists(InfFile))
            {
                Cfiles.Add(".desc");
                return false;
            }
            foreach (string csv in Directory.GetFiles(Path.GetDirectoryName(Path.GetFullPath(InfFile)), "*.csv"))
            {
                try
                {
                    using (File.OpenRead(csv)) { }
                    Mfiles.Add(csv);
                    MainForm.OpenDocuments.Add(csv);
                }
                catch (Exception)
                {
                    Cfiles.Add(csv);
                }
            }
            return Cfiles.Count == 0;
        }
    }

    public partial class MainForm
    {
        /// <summary>Shows an opened document in a tab of the document dock.</summary>
        internal void NewForm(DocumentBase document)
        {
            HostWindow window = new HostWindow(document);
            window.Name = document.DocumentName;
            window.Text = Path.GetFileName(document.DocumentName);
            window.ToolTipText = document.DocumentName;
            // The window list (Window > Windows) lists it; the commands SetNoDocControls turned off act on it.
            RadMenuItem item = new RadMenuItem { Text = window.Text, ToolTipText = document.DocumentName };
            item.Click += SelectWindow_Click;
            window.Disposed += (s, e) => MainMenuCurrentWindows.Items.Remove(item);
            MainMenuCurrentWindows.Items.Add(item);
            MainMenuSave.Enabled = MainMenuSaveAs.Enabled = MainMenuClose.Enabled = WindowMenuMain.Enabled = MainMenuPrint.Enabled = MainMenuPrintAll.Enabled = MainMenuPrintPreview.Enabled = MainMenuSend.Enabled = MainMenuFileProperties.Enabled = true;
            MenuStripSave.Enabled = MenuStripPrint.Enabled = MenuStripSendMail.Enabled = MenuStripFileProperties.Enabled = true;
            DocumentDock.AddDocument(window);
        }

        /// <summary>True when a document window already shows the file.</summary>
        private bool IfOpened(string FileName) =>
            DocumentDock.DockWindows.Any(w => string.Equals(w.Name, FileName, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Makes a copy of an .ltt file under the data extension the document reader opens (.dat) in
        /// the data folder; an empty name when the copy fails.
        /// </summary>
        private string MakeFakeFile(string FileName)
        {
            try
            {
                string copy = Path.Combine(InternalConstants.DataPath ?? Path.GetTempPath(), Path.GetFileNameWithoutExtension(FileName) + ".dat");
                File.Copy(FileName, copy, true);
                return copy;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>Opens the data files together on one multi chart.</summary>
        private void OpenFilesTogether(List<string> Files)
        {
            MultiDoc multi = DocumentHelper.OpenMultiChart(Files, false, this);
            if (multi.HasData)
            {
                NewForm(multi);
            }
        }

        /// <summary>Writes the logger's data (the raw file) through the SDK handle.</summary>
        private ERROR_CODES SaveLoggerData(DraveFenHandle Handle, string FileName) => Handle.Open(FileName);

        /// <summary>Writes the document's logger data.</summary>
        private ERROR_CODES SaveDocumentData(Document Document, string FileName) => SaveLoggerData(Document.LTHandle, FileName);

        /// <summary>Writes a multi chart file: the name of each data file it shows, one per line (DisplayedDocuments holds serial numbers once it loads).</summary>
        private ERROR_CODES SaveGraphData(MultiDoc Graph, string FileName)
        {
            try
            {
                File.WriteAllLines(FileName, Graph.Documents.Select(d => d.DocumentName));
                return ERROR_CODES.SUCCESS;
            }
            catch (Exception)
            {
                return ERROR_CODES.UNSPECIFIED_ERROR;
            }
        }
    }

    internal sealed partial class Functions
    {
        /// <summary>A copy of a [Serializable] object that shares nothing with it.</summary>
        internal static T DeepClone<T>(T Source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(stream, Source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
