using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI;

namespace DraveFen.LTAnalyzer
{
    /// <summary>The report steps Document.GeneratePDF calls (Document.GeneratePdf), on the document's own report and export steps.</summary>
    internal static class LTAnalyzer_App
    {
        // Products with a layout of their own export the document's product report.
        internal static bool GenerateReport2Var(Document Document, ref ReportViewer View, bool WaterMark, string FileName, EXPORTTYPE Type, bool Alternates, string AltText) => Document.ExportProductReport(FileName);
        internal static bool GenerateReport3Var(Document Document, string FileName, EXPORTTYPE Type) => Document.ExportProductReport(FileName);
        internal static bool GenerateSeries2Report(Document Document, string FileName, EXPORTTYPE Type) => Document.ExportProductReport(FileName);
        internal static bool GenerateReport4Var(Document Document, string FileName, EXPORTTYPE Type, short Sensor) => Document.ExportProductReport(FileName);

        internal static bool IsSeries2Product(uint SubType) => SubType >= LTProductSubType.EMD_SERIES_2_THERMO2 && SubType <= LTProductSubType.EMD_SERIES_2_TEMPERATURE_HUMIDITY;
        internal static bool IsTridProduct(ProductInfo Product) => Product.DeviceType == DEVICE_TYPE.TRID || Product.DeviceType == DEVICE_TYPE.TRED;

        internal static Image LoadReportChartImage(Document Document, bool Maximised) => Document.ReportChartImage(!Maximised);
        internal static Image LoadReportSponsorLogo(ProductInfo Product, bool UseLogo) => UseLogo ? LogoImageHolder.LogoImage : null;
        internal static ERROR_CODES LoadReportSignatures(DraveFenHandle Handle, ref List<DigitalSignature> Signatures) => Handle.GetSignatures(ref Signatures);
        internal static void LoadDocumentProperties(Document Document) => Document.DisplayStatistics();

        internal static string GetCurrentTimeText(string First, string Second) => First + " " + Second;
        /// <summary>The report's footer texts, kept on the document.</summary>
        internal static void GetFileGuidPassword(Document Document, string TimeText, string IndexLabel, string IndexText) => Document.ReportFooterText = string.Join(" ", TimeText, IndexLabel, IndexText);

        /// <summary>The document's name, with the readings' scale when the report always shows units.</summary>
        internal static string GetDocumentPropertiesAndTemperatureHumidity(Document Document, int Range, bool FocusRange, bool RemoteStats, bool ShowUnits) =>
            ShowUnits ? Path.GetFileName(Document.DocumentName) + " (" + Document.DocumentScale + ")" : Path.GetFileName(Document.DocumentName);

        internal static bool GetReportDecodedData(Document Document, bool Override) => !Override;

        internal static ERROR_CODES GetDownloadDataRange(DraveFenHandle Handle, ref ProductInfo Product, LoggingDelays Delays, uint First, uint Last) =>
            DraveFenIO.LT_GenerateCustomStats(Handle, ref Product, false, First, Last);

        /// <summary>The signature bar shows when the document carries signatures.</summary>
        internal static void DrawApplicableReportSignatureBar(Document Document, FullReport Report) => Report.SignaturesShown = Document.LTHandle != null;

        /// <summary>A wide chart page is printed across the paper.</summary>
        internal static void DecideOnRendition(Document Document, FullReport Report) =>
            Report.PageSettings.Landscape |= Report.PageSettings.PaperSize.Width.Value > Report.PageSettings.PaperSize.Height.Value;

        internal static string GetActualDocumentFilename(string FileName) => Path.GetFileNameWithoutExtension(FileName);
        internal static string AppendForTxtExport(string FileName) => FileName + InternalConstants.TxtFileExt.Replace('.', '_');
    }
}

namespace DraveFen.LTAnalyzer.Properties
{
    internal static class Resources
    {
        internal static string ALT_5 => nameof(ALT_5);
    }
}

namespace DraveFen.DorveLia
{
    internal enum ChartViewAreas { ChartAreaSimpleView }
    internal enum LoggingDelays { None }

    internal static class Document_App
    {
        /// <summary>The counters and the IAQ monitor are the products with the app's functions.</summary>
        internal static bool CheckAppFunctionality(PRODUCT_TYPE Type, uint SubType) =>
            Type == PRODUCT_TYPE.THERMO3_COUNTER || Type == PRODUCT_TYPE.EMD_COUNTER || Type == PRODUCT_TYPE.THERMO3_IAQ;
    }

    internal static class IOMessageBox
    {
        internal static void Show(string Text) => Telerik.WinControls.RadMessageBox.Show(Text, Application.ProductName);
    }

    internal static class DataGridExport
    {
        /// <summary>The grid's visible columns and rows as a table (the statistics grid of the full report).</summary>
        internal static DataTable GenerateStatisticsDataTable(Document Document, RadGridView Grid, bool AlarmDurations)
        {
            DataTable table = new DataTable();
            foreach (GridViewDataColumn column in Grid.Columns)
                if (column.IsVisible) table.Columns.Add(column.HeaderText);
            foreach (GridViewRowInfo row in Grid.Rows)
            {
                List<object> values = new List<object>();
                foreach (GridViewDataColumn column in Grid.Columns)
                    if (column.IsVisible) values.Add(row.Cells[column.Index].Value);
                table.Rows.Add(values.ToArray());
            }
            return table;
        }
    }

    public partial class ReportData
    {
        internal string DocumentProperties;
        internal TridDaySummary TridDays;
        internal bool TridDaysDecoded;

        public ReportData(ProductInfo info, Image chart, string properties, short sensor) : this(info, null, null, chart)
        {
            DocumentProperties = properties;
            sensorIndex = sensor;
        }

        internal void SetTridDaySummaries(bool Decoded, TridDaySummary Summary)
        {
            TridDaysDecoded = Decoded;
            TridDays = Summary;
        }
    }

    public partial class FullReport
    {
        internal bool SignaturesShown;
    }

    public partial class Document
    {
        internal string ReportFooterText;

        internal Image ReportChartImage(bool NoResize) => GetChartImage(NoResize);

        private static bool IsMacBasedProduct(uint SubType) => LTAnalyzer.LTAnalyzer_App.IsSeries2Product(SubType);

        private static void RefreshDocumentAfterLogPropertiesUpdated(Document Document, ref ProductInfo Product) =>
            DraveFenIO.LT_GenerateStatistics(Document.LTHandle, ref Product, false);

        /// <summary>The document's product report as a PDF file beside FileName.</summary>
        internal bool ExportProductReport(string FileName)
        {
            ReportBook book = new ReportBook();
            DisplayReport(ref LoggerReportView, true, false, true, book);
            if (book.Reports.Count == 0) return false;
            new SavePDF { ReportSource = new InstanceReportSource { ReportDocument = book.Reports[0] }, FileName = Path.ChangeExtension(FileName, InternalConstants.PdfFileExt) }.SaveAsPDF();
            return true;
        }
    }
}
