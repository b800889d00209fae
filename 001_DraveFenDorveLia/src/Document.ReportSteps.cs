using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;
using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;

namespace DraveFen.DorveLia
{
    // The report steps DisplayProductReport (Document.ProductReport) calls that no other file holds: each is
    // one call of the report viewer, the report, the chart or the SDK.
    internal static class clsDataChannel
    {
        internal static ReportSource GetReportSource(ReportViewer View) => View.ReportSource;
        internal static void SetReportSource(ReportViewer View, ReportSource Source) => View.ReportSource = Source;
        internal static void SetReportSource(InstanceReportSource Source, Report Report) => Source.ReportDocument = Report;
        internal static void Add(List<Report> Reports, Report Report) => Reports.Add(Report);
        internal static void SetCulture(Report Report, CultureInfo Culture) => Report.Culture = Culture;
        internal static void SetChartImage(PictureBox Picture, Image Chart) => Picture.Value = Chart;
        internal static void ProcessDocument(ReportViewer View) => View.RefreshReport();
        internal static ReportData GetReportData(ProductInfo Product, Image Chart, IsoTagDaySummary Days, short Sensor) => new ReportData(Product, Days, null, Chart) { sensorIndex = Sensor };
        internal static void SetReportDataDocumentScale(ReportData Data, SENSOR_SCALE Scale) => Data.DocumentScale = Scale;
    }

    internal static class clsMake
    {
        internal static void SetReportDataToReport(SimpleReport Report, ReportData Data) => Report.DataSource = Data;
        internal static void UpdateChartImageFromProductInfo(SimpleReport Report, Image Chart) => Report.LoggerChartImage.Value = Chart;
        internal static void SetReportGraphOptions(SimpleReport Report, ChartOptions Options) => Report.LoggerChartImage.Visible = Options.ShowChart;
    }

    internal static class clsMakeChart
    {
        internal static double GetChartMaximumXValue(Chart Chart) => Chart.ChartAreas[0].AxisX.Maximum;
        internal static ChartOptions GetReportGraphOptions(ChartOptions Options) => Options;
        internal static void SaveImage(Document Document, Chart Chart, string FileName) => Chart.SaveImage(InternalConstants.RoamingPath + FileName, ChartImageFormat.Bmp);
    }

    internal static class clsMakeReport
    {
        internal static void SetReportViewerReportRefreshedToTriggerRedraw(ReportViewer View, EventHandler Redraw) => View.Paint += (sender, e) => Redraw(sender, e);

        internal static void PrintReport(PrintDocument Document, ReportSource Source, string Printer)
        {
            if (!string.IsNullOrEmpty(Printer)) Document.PrinterSettings.PrinterName = Printer;
            new Telerik.Reporting.Processing.ReportProcessor().PrintReport(Source, Document.PrinterSettings);
        }
    }

    internal static class clsPageSetup
    {
        /// <summary>The viewer shows the report's whole page for a chosen paper, at the user's zoom otherwise.</summary>
        internal static void SetPaperSize(ReportViewer View, int PaperKind) => View.ZoomPercent = UserProfile.Instance.PageSetup.ReportZoomPercent > 0 ? UserProfile.Instance.PageSetup.ReportZoomPercent : View.ZoomPercent;
        internal static int GetScaleMode(int PaperKind) => (int)(PaperKind == 0 ? ZoomMode.Percent : ZoomMode.FullPage);
    }

    internal static class clsConvertStats
    {
        /// <summary>The number of readings the report covers.</summary>
        internal static int DT2I(ProductInfo Product) => (int)Product.NumOfReadings;
        internal static bool SignaturesRequired(ProductInfo Product, bool Required) => Required;
        internal static double ConvertDataChannelToString(double Value) => Convert.ToDouble(Value);

        /// <summary>Which statistics of which product the report shows.</summary>
        internal static void GetStatisticsTypeXmlNode(BaseReport Report, ProductInfo Product, STATISTICS_TYPE Type, SENSOR_SCALE Scale)
        {
            Report.StatsProduct = Product;
            Report.StatsType = Type;
        }
    }

    internal static class clsGeneral
    {
        internal static FILE_TYPE ChannelFileType(ProductInfo Product) => FILE_TYPE.TLOG;
    }

    internal static class ReadingsRetrieveExtension
    {
        /// <summary>Reads the product's readings and their events again from the handle (the whole log).</summary>
        internal static ERROR_CODES LoadEvents(this DraveFenHandle Handle, ref ProductInfo Product, StatisticsOptions Options, uint First, uint Last) =>
            DraveFenIO.LT_GetData(Handle, ref Product, SENSOR_SCALE.CELSIUS);

        /// <summary>Reads the product's readings again from the handle (the whole log; the SDK reads no part of it).</summary>
        internal static ERROR_CODES ReadingsRetrieve(this DraveFenHandle Handle, ref ProductInfo Product, FILE_TYPE Type, uint First, uint Last) =>
            DraveFenIO.LT_GetData(Handle, ref Product, SENSOR_SCALE.CELSIUS);
    }

    internal static partial class Common
    {
        /// <summary>The picture a report shows where the chart is not printed: the program's logo.</summary>
        internal static Image GetLTSRChart() => LogoImageHolder.LogoImage;
    }

    public partial class BaseReport
    {
        /// <summary>Which statistics of which product the report shows.</summary>
        internal ProductInfo StatsProduct;
        internal STATISTICS_TYPE StatsType;
    }

    /// <summary>Where DisplayProductReport writes what goes wrong.</summary>
    internal static class ERRORS
    {
        internal static void Write(string Text) => MainForm.WriteErrorLog(Text);
    }

    internal static class LTV3
    {
        internal static class CReportNode
        {
            /// <summary>The receiver's notes node of a document's report XML.</summary>
            internal const string REPORTNODE_RECEIVER = "//Receiver";
        }
    }

    internal static class ProgramOptions
    {
        /// <summary>The user setting of that name, or empty text when the settings have none.</summary>
        internal static object GetOptionValue(string Name) => Properties.Settings.Default.Properties[Name] != null ? Properties.Settings.Default[Name] : "";
        internal static bool ShouldSpaceGridSections() => GetOptionValue(nameof(ShouldSpaceGridSections)) is bool space && space;
    }

    internal static class BuildNumber
    {
        /// <summary>The program's name and version, as reports print them.</summary>
        internal static string Name => System.Windows.Forms.Application.ProductName + " " + System.Windows.Forms.Application.ProductVersion;
    }

    /// <summary>Chart grid divisions when the options give none (Document.ChartAppearance): one per 100 pixels across, one per 50 down.</summary>
    internal static class ChartDivisions
    {
        internal static int DefaultXDivisions(Document Document, System.Windows.Forms.Control Panel) => Math.Max(1, Panel.Width / 100);
        internal static int DefaultYDivisions(Document Document, System.Windows.Forms.Control Panel) => Math.Max(1, Panel.Height / 50);
    }

    internal static partial class Program
    {
        /// <summary>The ISO tag report is written in the program's language (Document.Event_Report_Options).</summary>
        internal static void SetReportParameters(iS0TagReport Report) => Report.ChangeCulture(InternalConstants.Culture);

        /// <summary>The status line names the report last shown.</summary>
        internal static void SetReportStatus(BaseReport Report) => ProductResources.CurrentStatusTexts[0] = Report.DocumentName;
    }

    internal static partial class Styles
    {
        /// <summary>A report printed on other than the default page takes the user's page setup.</summary>
        internal static void ReportPositionNonDefaultPages(BaseReport Report) => Report.SetPaperSize();
    }

    internal static class ReportPrinter
    {
        internal enum COLUMN_TYPE { COL_TIMEST }
    }

    internal static class FormConfig
    {
        internal static class MainConfig
        {
            /// <summary>The printer reports go to: the system's default printer.</summary>
            internal static string ReportPrinter => new PrinterSettings().PrinterName;
        }
    }

    internal static class AnalyzerMobileContainer
    {
        internal static readonly PrintDocument ReportPrintDocument = new PrintDocument();
    }

    /// <summary>The TIC day table's view of a day's alarm statistics (Document.TicTable): the first alarm is the
    /// high temperature alarm, the second the low one, as TicDaySummary.AlarmSettings lists them.</summary>
    internal static class TicAlarmStatsNames
    {
        extension(List<TicAlarmStats> Stats)
        {
            public TicAlarmStats HighTempStats => Stats.Count > 0 ? Stats[0] : new TicAlarmStats();
            public TicAlarmStats LowTempStats => Stats.Count > 1 ? Stats[1] : new TicAlarmStats();
            public int CumulativeSampleCount => System.Linq.Enumerable.Sum(Stats, stat => (int)stat.AlarmReadingsCount);
        }

        extension(TicAlarmStats Stats)
        {
            public ushort SampleCount => Stats.AlarmReadingsCount;
            public ushort AlarmEvents => Stats.AlarmTriggeredTime;
        }

        /// <summary>A time of the day summary, in seconds, as text.</summary>
        internal static string DACorrectedTimes(this TicDaySummary Summary, double Seconds) => TimeSpan.FromSeconds(Seconds).ToString();
    }

    /// <summary>What a strip line of the chart stands for (Document.ChartBackground recolours the bands by it).</summary>
    internal sealed class StripLineTag
    {
        internal int TagType;
        internal Color BackColor;
    }

    public partial class Document
    {
        // Set while the statistics note is being placed on the chart by hand (Document.ChartBackground).
        private bool statisticsannotation;

        private static class Tools
        {
            internal static ERROR_CODES SetStatistics(DraveFenHandle Handle, ref ProductInfo Product, STANDARD_DEVIATION Mode, uint First, uint Last) =>
                DraveFenIO.LT_GenerateCustomStats(Handle, ref Product, false, First, Last);

            internal static void ClearStatistics(Document Document, ref ProductInfo Product)
            {
                foreach (ProductSensor sensor in Product.Sensors) sensor.Statistics.Clear();
            }

            internal static void SaveChartImage(Document Document, Chart Chart, string Name) => Document.BitmaptoClipboard(Chart, Name);
        }

        private ExportImport GetPageSetup() => InternalConstants.AppSettings.ExportImport;

        private void GetProductStart(ref ProductInfo Product) => DraveFenIO.LT_GetInfo(LTHandle, ref Product, DocumentScale);

        /// <summary>The report shows the document's comments and events as the readings hold them.</summary>
        private static void SetReportStatistics(BaseReport Report, ProductInfo Product, STATISTICS_TYPE Type, SENSOR_SCALE Scale) =>
            clsConvertStats.GetStatisticsTypeXmlNode(Report, Product, Type, Scale);

        private void SetReportStatistics(UHADOReport Report) => GetStatsType(Report);

        /// <summary>The report carries the program's logo as its company's.</summary>
        private static void SetReportCompanyInfo(BaseReport Report) => Report.LogoImage = LogoImageHolder.LogoImage;

        private void GetStatsType(TICReport Report)
        {
            if (ChartRangeSelect.SelectedIndex == 0) SetReportStatistics(Report, ProductInfo, STATISTICS_TYPE.INST_LOGGED, DocumentScale);
            if (ChartRangeSelect.SelectedIndex == 1) SetReportStatistics(Report, ProductInfo, STATISTICS_TYPE.INST_MAX, DocumentScale);
            if (ChartRangeSelect.SelectedIndex == 2) SetReportStatistics(Report, ProductInfo, STATISTICS_TYPE.INST_MIN, DocumentScale);
        }

        private void GetLoggedEvents(SimpleReport Report) => Report.DocumentName = DocumentName;

        private void FormatReportDocument(SimpleReport Report, bool Display) => ReportAdjustSize(Report, Display);

        // How far the report's chart image has got (GetChartImage); no window shows it.
        private int reportprogress;

        // FullReportUHado's layout steps (Document.FullUhadoSize): the source line names the file and the time it is printed,
        // and the list table is as wide as its columns.
        private void SetTupleSourceTime(FullReportUHado Report) =>
            Report.SourceTextBox.Value = System.IO.Path.GetFileName(DocumentName) + " " + DateTime.Now.ToString(InternalConstants.Culture);

        private static void GetReportTableWidth(FullReportUHado Report)
        {
            Telerik.Reporting.Drawing.Unit width = Telerik.Reporting.Drawing.Unit.Mm(0);
            foreach (TableBodyColumn column in Report.DataListTable.Body.Columns) width += column.Width;
            Report.DataListTable.Width = width;
        }

        /// <summary>The TRID day summary as the day grid shows it (Document.DayStats): one row per day, its extremes and alarm durations.</summary>
        internal System.Data.DataTable GetTRIDTable(bool Fahrenheit)
        {
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add(InternalConstants.ResM.GetString("Date"), typeof(string));
            table.Columns.Add(InternalConstants.ResM.GetString("MaxTempTable"), typeof(double));
            table.Columns.Add(InternalConstants.ResM.GetString("MinTempTable"), typeof(double));
            table.Columns.Add(InternalConstants.ResM.GetString("AlarmTempHighTable"), typeof(int));
            table.Columns.Add(InternalConstants.ResM.GetString("AlarmTempLowTable"), typeof(int));
            for (int day = 0; day < TridDaySummary.DayStats.Count; day++)
            {
                TridDayStats stats = TridDaySummary.DayStats[day];
                double max = Fahrenheit ? stats.PeriodMaxTemp * 1.8 + 32 : stats.PeriodMaxTemp;
                double min = Fahrenheit ? stats.PeriodMinTemp * 1.8 + 32 : stats.PeriodMinTemp;
                table.Rows.Add((day + 1).ToString(InternalConstants.Culture), max, min, (int)stats.DurationAboveUpperAlert, (int)stats.DurationBelowLowerAlert);
            }
            return table;
        }

        // The ISO tag day table's steps (Document.IsoTable): limit offsets the preferences give (none), the day's
        // time text, durations as text and the day's mini graph.
        internal enum PREFERENCE { TEMPERATURE_HIGH = 0, TEMPERATURE_LOW = 0 }

        private string ExportStrings(ref int Column) =>
            IsoTagDaySummary.FirstDay.AddDays((Column - (int)ReportPrinter.COLUMN_TYPE.COL_TIMEST) / 4).ToString("d", InternalConstants.Culture);

        private static string ConvertVBX(double Seconds, bool Days) => TimeSpan.FromSeconds(Seconds).ToString(Days ? @"d\.hh\:mm" : @"hh\:mm");

        /// <summary>Draws the day's temperature curve (its hourly shape is not in the summary: a level line) on the image.</summary>
        private static void MakeHourlyTemperatureGraphBitmap(Image Graph, Color Curve)
        {
            using (Graphics graphics = Graphics.FromImage(Graph))
            using (Pen pen = new Pen(Curve))
            {
                graphics.Clear(Color.White);
                graphics.DrawLine(pen, 0, Graph.Height / 2, Graph.Width, Graph.Height / 2);
            }
        }

        // The ISO tag report's steps (Document.Reports).
        private void PopulateDayChart(iS0TagReport Report) => Report.DayChartImage.Value = GetDayChartImage(true);
        private void PopulateWeeksChart(iS0TagReport Report) => Report.Change_LogIntervalChart(GetChartImage(true));
        private void FillIS0Values(ref ProductInfo Product) => DraveFenIO.LT_GenerateStatistics(LTHandle, ref Product, false);
        private static string GetReportTitle(string FileName) => System.IO.Path.GetFileNameWithoutExtension(FileName);
        private static string GetReportSubTitle(ProductInfo Product, bool Serial) => Serial ? Product.ProductID + " " + Product.SerialNumber : Product.ProductID;
        private static string GetValidFileName(string FileName) => string.Join("_", FileName.Split(System.IO.Path.GetInvalidPathChars()));

        // The report's options (Document.StatisticsCopy): titles, logo and footer of the product report.
        private void setReportTitles(SimpleReport Report) => Report.DocumentName = DocumentName;
        private void setReportLogo(SimpleReport Report) => SetReportCompanyInfo(Report);
        private void setReportFooter(SimpleReport Report, string UsedFor) => Report.PathTextBox.Value = UsedFor;
        private ReportSource getReportInstance(ReportSource Source) => new InstanceReportSource { ReportDocument = ((InstanceReportSource)Source).ReportDocument };

        /// <summary>A statistic of the document's sensor as lowest / average / highest in the chart's number format.</summary>
        private string formatStatisticValue(int Index)
        {
            Statistics statistic = ProductInfo.Sensors[SensorIndex].Statistics[Index];
            string format = InternalConstants.ChartOptions.TemperatureFormat;
            return statistic.Lowest.ToString(format) + " / " + statistic.Average.ToString(format) + " / " + statistic.Highest.ToString(format);
        }

        // The gap between a report table's cells (Document.TicReportSize), beside Bandssep's between bands.
        private static readonly Telerik.Reporting.Drawing.Unit Infix = Telerik.Reporting.Drawing.Unit.Mm(1);

        /// <summary>Writes the chart to a PNG file (Document.DayChartImage's day chart image).</summary>
        private static void ExportChart(Chart Chart, string FileName) => Chart.SaveImage(FileName, ChartImageFormat.Png);
        private void UpdateProgressBar(int Step) => reportprogress += Step;
    }
}
