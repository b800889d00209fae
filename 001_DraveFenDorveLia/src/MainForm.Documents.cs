using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // The main window's members that the document windows call, written from their callers.
    public partial class MainForm
    {
        /// <summary>Choice of readings a chart or table shows.</summary>
        internal enum SelectionOptions { Everything, Zoomed, Selected }

        /// <summary>The tab and time mode of the active document (help and zoom follow them).</summary>
        private SELECTEDTAB documenttab;
        private bool documentrealtime;

        internal void UpdateSelectedTab(SELECTEDTAB Tab, bool RealTime)
        {
            documenttab = Tab;
            documentrealtime = RealTime;
            DocumentTabChanged(Tab, RealTime); // the commands follow the document's tab
        }

        internal void ActiveDocument_Changed(SELECTEDTAB Tab, bool RealTime)
        {
            UpdateSelectedTab(Tab, RealTime);
            UpdateZoomButtons();
        }

        /// <summary>The zoom commands apply to the chart tab only.</summary>
        internal void UpdateZoomButtons() => documentrealtime &= documenttab == SELECTEDTAB.CHART;

        internal void UpdateLastFileOpened(string Folder) => appData.Default.LastVisited = Folder;

        /// <summary>Puts the file first in the recent files list, kept to its set length.</summary>
        internal void AddFileToRecentFileList(string FileName)
        {
            List<string> recent = appData.Default.RecentDocuments;
            recent.Remove(FileName);
            recent.Insert(0, FileName);
            while (appData.Default.RecentListSize > 0 && recent.Count > appData.Default.RecentListSize)
                recent.RemoveAt(recent.Count - 1);
        }

        /// <summary>Reads the product info that an XML document file holds.</summary>
        internal static void LoadProductInfo(Document Document, XmlDocument File)
        {
            XmlNode node = File.SelectSingleNode("//" + nameof(ProductInfo));
            Document.ProductInfo = node == null ? new ProductInfo() : (ProductInfo)new XmlSerializer(typeof(ProductInfo)).Deserialize(new XmlNodeReader(node));
        }

        /// <summary>The owner text of an XML document file goes to the product's user info.</summary>
        internal static void LoadProductOwner(Document Document, XmlDocument File)
        {
            XmlNode node = File.SelectSingleNode("//Owner");
            if (node != null)
                Document.ProductInfo.UserInfo = node.InnerText;
        }

        /// <summary>The channel text of an XML document file goes to the product's channel info.</summary>
        internal static void LoadProductCategories(Document Document, XmlDocument File)
        {
            XmlNode node = File.SelectSingleNode("//Categories");
            if (node != null)
                Document.ProductInfo.ChannelInfo = node.InnerText;
        }

        /// <summary>Closes the windows the document opened (annotations, notes).</summary>
        internal static void CloseOpenWindows(Document Document)
        {
            foreach (Form window in Document.OwnedForms)
                window.Close();
        }

        /// <summary>Checks the annotations file beside a data file; a missing one is no failure for the caller.</summary>
        internal static ERROR_CODES LoadAnnotationXMLData(DraveFenHandle Handle, string FileName)
        {
            string annotations = Path.ChangeExtension(FileName, ".xml");
            if (!File.Exists(annotations) || annotations == FileName)
                return ERROR_CODES.ERROR_CODE_FILE_NOT_FOUND;
            new XmlDocument().Load(annotations);
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>Reads the annotations of an old TLOG file: one a line, "time;value;text", times shifted by the offset in minutes.</summary>
        internal static List<OldAnnotation> LoadOldTLOGAnnotations(Document Document, string Text, int OffsetMinutes)
        {
            List<OldAnnotation> annotations = new List<OldAnnotation>();
            foreach (string line in Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(new[] { ';' }, 3);
                if (parts.Length < 3 || !DateTime.TryParse(parts[0], CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time)
                    || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    continue;
                annotations.Add(new OldAnnotation { XTime = time.AddMinutes(OffsetMinutes), YValue = value, Text = parts[2] });
            }
            return annotations;
        }

        /// <summary>Opens one sensor's file of a multi sensor file as a document of its own; 1 when it gave no data.</summary>
        internal static int ProcessErrorForFile(Document Parent, ref string FileName, short Sensor)
        {
            if (!File.Exists(FileName))
                return 1;
            Document document = DocumentHelper.OpenDocument(FileName);
            if (!document.HasData)
                return 1;
            ((MainForm)Application.OpenForms[0]).NewForm(document);
            return 0;
        }
    }
}
