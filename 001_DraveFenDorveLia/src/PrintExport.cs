using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.ReportViewer.WinForms;

namespace DraveFen.DorveLia
{
    // Helpers of printing, page setup and PDF saving, written from their callers.

    /// <summary>The print menu's entry: one preview form does the work.</summary>
    internal sealed class PrintHelper
    {
        internal static readonly PrintHelper Instance = new PrintHelper();
        private PrintPreview preview;
        private PrintPreview Preview => preview == null || preview.IsDisposed ? preview = new PrintPreview() : preview;

        // The preview form loads the pages; what it leaves in its viewer goes to the printer.
        internal void PrintDocument(ref Document document) { Preview.Print(ref document); preview.PrintLoaded(); }
        internal void PrintMultidoc(ref MultiDoc multidoc) { Preview.Print(ref multidoc); preview.PrintLoaded(); }
        internal void PrintAll(List<Document> documents, List<MultiDoc> multidocs) { Preview.PrintAll(documents, multidocs); preview.PrintLoaded(); }

        internal static void ExecuteSetup(Form owner)
        {
            using (PrintPageSettings form = new PrintPageSettings()) form.ShowDialog(owner);
        }
    }

    /// <summary>What a preview form shows, by the kind of page: the page size from the page setup, then the preview's own chart, table and report calls.</summary>
    internal static class FormMgr
    {
        internal static void RepositionForm(Form form) => form.StartPosition = FormStartPosition.CenterParent;
        internal static void LoadPrintSettings(PrintPreview form, ref Chart chart, bool print, bool addToReportBook) { form.GetPageSize(); form.PreviewChart(ref chart, print, addToReportBook); }
        internal static void LoadPrintSettings(PrintPreview form, bool print = false, bool xls = false) { form.GetPageSize(); form.PreviewTable(print, xls); }
        internal static void LoadPrintSettings(PrintPreview form, Document document, ref ReportViewer view, bool noResize, bool print, bool noPreview, ReportBook book) => document.DisplayReport(ref view, noResize, print, noPreview, book);
        internal static void LoadPrintSettings(PrintPreview form, Document document, ref ReportViewer view, bool noResize, bool print, ReportBook book) => document.DisplayReport(ref view, noResize, print, false, book);
        internal static void LoadPrintSettings(PrintPreview form, MultiDoc multidoc, ref ReportViewer view, bool print, bool xls, ReportBook book) => LoadPrintSettings(form, print, xls);
    }

    /// <summary>The print preferences the preview reads.</summary>
    internal sealed class PersistentMemory
    {
        internal enum OPTIONS { PrintAllCharts, PrintAllFiles }
        internal static readonly PersistentMemory Do = new PersistentMemory();
        internal int Preference(OPTIONS option) => option == OPTIONS.PrintAllFiles && UserProfile.Instance.PrintAllIndividualFiles ? 1 : 0;
    }

    /// <summary>The shared report book that print-all collects the reports in.</summary>
    internal sealed class Singleton
    {
        internal static readonly Singleton Do = new Singleton();
        internal ReportBook ReportBook => Singletons.ReportBookHolder.Book ?? (Singletons.ReportBookHolder.Book = new ReportBook());
    }

    /// <summary>Gives a form's controls their texts in the program's language (a control keeps its text when the resources have none).</summary>
    internal static class LanguageMgr
    {
        internal static void LocalizeFormTexts(Control control)
        {
            string text = InternalConstants.ResM.GetString(control.Name);
            if (!string.IsNullOrEmpty(text)) control.Text = text;
            foreach (Control child in control.Controls) LocalizeFormTexts(child);
        }
    }

    /// <summary>Saves a report as a PDF file.</summary>
    internal class SavePDF
    {
        internal ReportSource ReportSource;
        internal string FileName;
        /// <summary>The report's tags, handed to the renderer as its device info.</summary>
        internal System.Collections.Hashtable ReportingTags;

        internal void SaveAsPDF() => File.WriteAllBytes(FileName, new ReportProcessor().RenderReport("PDF", ReportSource, ReportingTags).DocumentBytes);
    }

    /// <summary>Paper sizes (hundredths of an inch) of the program's paper choices.</summary>
    internal static class PaperSizeHelper
    {
        private static readonly PaperKind[] Kinds = { PaperKind.Custom, PaperKind.A3, PaperKind.A4, PaperKind.B4, PaperKind.B5, PaperKind.Letter, PaperKind.Legal, PaperKind.Executive };
        private static readonly int[,] Sizes = { { 0, 0 }, { 1169, 1654 }, { 827, 1169 }, { 1012, 1433 }, { 717, 1012 }, { 850, 1100 }, { 850, 1400 }, { 725, 1050 } };

        internal static PaperSize GetPaperSize(PAPERSIZE size) => new PaperSize(Kinds[(int)size].ToString(), Sizes[(int)size, 0], Sizes[(int)size, 1]);

        internal static PaperSize GetPaperSize(PaperKind kind)
        {
            int i = Array.IndexOf(Kinds, kind);
            return GetPaperSize(i < 1 ? PAPERSIZE.A4 : (PAPERSIZE)i);
        }
    }

    internal static class Setting
    {
        internal static class PageSetting
        {
            /// <summary>The paper of the kind, or the page setup's own size when it is a custom size.</summary>
            internal static PaperSize GetPaperSize(int paperKind, bool customSize)
            {
                PageSetup setup = UserProfile.Instance.PageSetup;
                return customSize ? new PaperSize("Custom", (int)setup.PaperWidth, (int)setup.PaperHeight) : PaperSizeHelper.GetPaperSize((PaperKind)paperKind);
            }
        }
    }

    internal static class Country
    {
        internal static class CountryManager
        {
            internal static string CurrentCountryCode => RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }
    }

    internal static class AgileConstants
    {
        /// <summary>The program's version as major.minor.</summary>
        internal static string ProductVersion => new Version(Application.ProductVersion).ToString(2);
    }

    /// <summary>The PDF export settings: the export settings form for PDF.</summary>
    internal class PDFExportSettings : ExportSettings
    {
        internal PDFExportSettings() : base(DraveFen.SDK.ImportExport.EXPORTTYPE.PDF) { }
    }

    /// <summary>The certificate export after a configuration: the certificate takes the logger's data ...</summary>
    internal static class ExportOperations
    {
        internal static void ExportCert(GeneralClasses.SaveCalCert cert, DraveFen.SDK.DraveFenIO.ProductInfo info) => cert.SetProductInfo(info);
    }

    /// <summary>... and is saved to its file.</summary>
    internal static class XMLExport
    {
        internal static void SaveXMLCalToFile(GeneralClasses.SaveCalCert cert) => cert.SaveToFile();
    }
}

namespace DraveFen.Strings
{
    /// <summary>The resource names the export settings form reads its texts and images by.</summary>
    internal static class Resources
    {
        internal const string appicon = nameof(appicon), MonitoringImage = nameof(MonitoringImage), HTMLImage = nameof(HTMLImage), PDFImage = nameof(PDFImage),
            TilesImage = nameof(TilesImage), NoUtcString = nameof(NoUtcString), Formats = nameof(Formats);
        internal static System.Resources.ResourceManager ResM => DraveFen.DorveLia.InternalConstants.ResM;
        /// <summary>The resource string, or "" when there is none.</summary>
        internal static string getzstring(System.Resources.ResourceManager rm, string name) => rm.GetString(name) ?? "";
    }
}
