using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    /// <summary>Names of the chart's series (Document.Chart.cs).</summary>
    internal static class SeriesInfo
    {
        internal const string LINE_CHART = nameof(LINE_CHART);
    }

    /// <summary>The report settings the open documents work with (Document.DataGridFormat).</summary>
    internal static class ActiveReportingSession
    {
        /// <summary>True while readings beyond the sensors' specification are shown as such.</summary>
        internal static bool SpecsAreActive;
    }

    internal static class ChartRedraw
    {
        /// <summary>Ends a SuspendChart and repaints the chart.</summary>
        internal static void RefreshChart(this Chart Chart)
        {
            Chart.ResumeLayout();
            Chart.Refresh();
        }
    }

    // The chart steps Document.Chart.cs calls that no other file holds.
    public partial class Document
    {
        // Special products and models the report dispatch (Document.ZoomOut) names; no product of the SDK carries them.
        private const uint SP_WILLOW_1_5 = uint.MaxValue, SP_BLUEBERRY_1 = uint.MaxValue - 1, SP_BLUEBERRY_2 = uint.MaxValue - 2;
        private const DEVICE_TYPE SP_IXDAVEL1 = (DEVICE_TYPE)(-1), SP_IXDAVEL2 = (DEVICE_TYPE)(-2), SP_IXDAVEL3 = (DEVICE_TYPE)(-3);

        private void DisplayQR_QC_Reports(ref Telerik.ReportViewer.WinForms.ReportViewer ReportView, bool Print, string FileName, DraveFen.SDK.ImportExport.EXPORTTYPE Type, bool NoPreview, Telerik.Reporting.ReportBook Reports) =>
            DisplayProductReport(false, ref ReportView, Print, NoPreview, Reports);

        /// <summary>The chart's grid lines as the data page's settings ask.</summary>
        private static void UpdateDataGridControl(Document Document, bool Grids, ChartDashStyle Style)
        {
            ChartArea area = Document.LoggerChartView.ChartAreas[0];
            area.AxisX.MajorGrid.Enabled = area.AxisY.MajorGrid.Enabled = Grids;
            area.AxisX.MajorGrid.LineDashStyle = area.AxisY.MajorGrid.LineDashStyle = Style;
        }

        // The range selector's choice in effect (a ChartTimeRanges index).
        private int ChartRange;

        /// <summary>Notes a closing document's chart in the program's log.</summary>
        private static void Log(Chart Chart, bool LastDocument) => Store.LogMessage(Chart.Name + (LastDocument ? ": closed, no document left" : ": closed"));

        // Document.RangeSelect's range, load and focus steps, on the document's own chart and grid steps.
        private double ViewXmin, ViewXmax, ViewYmin, ViewYmax;

        private static void ChartXaxis_ResetZoom(Document Document, bool Reset)
        {
            if (Reset) Document.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ZoomReset();
        }

        private static void ChartYaxis_ResetZoom(Document Document, bool Reset, bool Reset2)
        {
            ChartArea area = Document.LoggerChartView.ChartAreas[0];
            if (Reset) area.AxisY.ScaleView.ZoomReset();
            if (Reset2) area.AxisY2.ScaleView.ZoomReset();
        }

        private static void ChartAlarmArea_ResetZoom(Document Document, bool Reset)
        {
            if (Reset) Document.SetChartMarkers();
        }

        private static void ChartXaxis_ScrollResize(Document Document, bool Resize)
        {
            if (Resize) Document.CreateCustomScroller(true);
        }

        private static void Chart_Scroll(Document Document) => Document.SetChartAppearance();

        private static void ChartSpot1_ShowRH(Document Document, bool Show) =>
            Document.LoggerChartView.ChartAreas[0].AxisY2.Enabled = Show ? AxisEnabled.True : AxisEnabled.False;

        private static void DataTableSize_Expand(Document Document, bool Expand, bool Collapse) => Document.LoggerDataGrid.AutoSizeRows = Expand;

        private static void ReportBegin(Document Document) => Document.RefreshReport();
        private static void CurrentStatisticsUnits(Document Document, Chart Chart) => Document.DisplayStatistics();
        private static void CompareStatisticsUnits(Document Document) => Document.RefreshDaySummary();
        private static void ChartReadingsFormating(Document Document) => Document.FormatData();
        private static void FormatChanging(Document Document) => Document.FormatDataGrid();
        private static void DefineGraph(Document Document, Chart Chart) => Document.DrawSingleChart(true);

        /// <summary>The wheel over the document's pages scrolls nothing on the chart.</summary>
        private static void DocumentMouseDisable(Document Document, Control View) =>
            View.MouseWheel += (sender, e) => { if (e is HandledMouseEventArgs args) args.Handled = true; };

        /// <summary>Takes the focus from the chart, so its keys stop acting once its page is left.</summary>
        private static void ChartFocus(Document Document, Chart Chart, string Action)
        {
            if (Chart.Focused) Document.DocumentView.Focus();
        }

        // The chart panel's size when the chart was last laid out (SetChartAppearance, SizeChart).
        private int documentwidth, documentheight;

        /// <summary>The chart's scaling steps of SetChartRange (Document.ChartRange).</summary>
        private static class DraveFenDataFunction
        {
            internal static void AutoScaleGraph(Document Document, bool Reset, bool Secondary) => Document.ZoomToYReadings(Reset);

            internal static double ConvertScale(double Value, SENSOR_SCALE From, SENSOR_SCALE To, int Decimals) => ScaleAxisValue(Value, From, To, Decimals);

            internal static void StoreGraphZoom(Document Document, double MaxX, double MinX, double MinY, double MaxY, double MinY2, double MaxY2) =>
                Document.ZoomStackPush(new PanZoomObject { Xstart = MinX, Xend = MaxX, YPrimaryStart = MinY, YPrimaryEnd = MaxY, YSecondaryStart = MinY2, YSecondaryEnd = MaxY2 });
        }

        // Set once the first draw has zoomed to the logging period (Document.SingleChart).
        private bool IsZoomed;

        private static class DocumentDataBindings
        {
            /// <summary>The chart takes the readings as its data until DrawSingleChart cuts them to the chosen range.</summary>
            internal static void CreateDataBindings(Document Document, System.Data.DataTable Readings) => Document.LoggerChartView.DataSource = Readings;
        }

        // Zoom and pan state of the chart's mouse handlers (Document.ZoomDates, DraveFen_Analyzer.Document.Charting).
        private DateTime CustomZoomMinX, CustomZoomMaxX;
        private bool zooming;
        private Keys zoommodkey = Keys.None, panmodkey = Keys.Shift;

        private enum Panning { pan, zoom }

        private static void Changepan(Document Document, Panning Mode) => Document.zooming = Mode == Panning.zoom;

        private static class ChartCallerIO
        {
            /// <summary>Keeps the zoomed view on the zoom stack and shows the statistics of the readings in it.</summary>
            internal static void CalculateStatisticsForInterval(Document Document, double MaxX, double MinX, double MaxY, double MinY, double MaxY2, double MinY2)
            {
                Document.ZoomStackPush(new PanZoomObject { Xstart = MinX, Xend = MaxX, YPrimaryStart = MinY, YPrimaryEnd = MaxY, YSecondaryStart = MinY2, YSecondaryEnd = MaxY2 });
                Document.DisplayStatistics();
            }
        }

        /// <summary>Once a zoom ends, the chart's statistics note shows the new view.</summary>
        private void CursorAndIntervalStatisticTimer(bool Running)
        {
            if (!Running) SetAnnotationStatsText();
        }

        // Texts of the chart's tooltips (Document.ChartToolTip).
        private static string TimeString(TimeSpan Time, bool Long) => TimeFormatting.FormatElapsedTime(Time);

        private int GetTemperature(string SeriesName) => LoggerChartView.Series.IndexOf(SeriesName);

        /// <summary>The clock time of a reading that lies Time after the first reading.</summary>
        private string GetSaleReading(ref TimeSpan Time, ProductInfo Product) => ((DateTime)Readings.Rows[0]["Timestamp"] + Time).ToString(InternalConstants.Culture);

        private static string GetOtherInfo(ProductInfo Product) => Product.ProductID + " " + Product.SerialNumber;

        private static string GetOtherInfo(ProductInfo Product, SENSOR_SCALE Scale, FormatConstants Format, string Seconds, string DateFormat) =>
            GetOtherInfo(Product) + ", " + Product.LogInterval + " " + Seconds;

        private static string GetOtherInfo(SENSOR_SCALE Scale, FormatConstants Format, object Display) => ConversionService.UnitText(Scale);

        private enum FormatConstants { VERBOSE, TERSE }

        private static class ConversionService
        {
            internal static string UnitText(SENSOR_SCALE Scale) => Scale == SENSOR_SCALE.FAHRENHEIT ? "\u00B0F" : Scale == SENSOR_SCALE.HUMIDITY ? "%RH" : "\u00B0C";

            internal static string ConvertYValueToFormattedString(double Value, SENSOR_SCALE Scale) =>
                Value.ToString(Scale == SENSOR_SCALE.HUMIDITY ? InternalConstants.ChartOptions.HumidityFormat : InternalConstants.ChartOptions.TemperatureFormat, InternalConstants.WindowsCulture) + UnitText(Scale);
        }

        // The inspection segment the custom scale dialog works on (Document.ZoomCustom).
        private const int PrevInspectionIndex = -1, CurrInspectionIndex = 0, NextInspectionIndex = 1;
        private int inspectionindex = CurrInspectionIndex;
        private int GetCurrInspectionIndex() => inspectionindex;

        private static class CommonMembers
        {
            internal static bool IsInspectable(Document Document) => Document.HasMarks();
            /// <summary>The time of the whole second nearest to Time, counted from the first reading.</summary>
            internal static DateTime GetNearestReading(DateTime First, DateTime Time) => First.AddSeconds(Math.Round((Time - First).TotalSeconds));
            internal static SENSOR_SCALE TempUnits(ProductInfo Product) => Product.Sensors.Count > 0 ? Product.Sensors[0].MeasurementUnits : SENSOR_SCALE.CELSIUS;
        }

        // Document.AutoSave's save and key steps.
        private bool Floated => Parent is Telerik.WinControls.UI.Docking.HostWindow host && host.DockState == Telerik.WinControls.UI.Docking.DockState.Floating;

        /// <summary>Writes the document's logger data to FileName (as MainForm.SaveDocumentData does).</summary>
        private ERROR_CODES SaveToFile(string FileName) => LTHandle.Open(FileName);

        /// <summary>Every open document window redraws its chart (the main window's zoom-all).</summary>
        private void UpdateAllCharts()
        {
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                foreach (Document document in FindDocuments(form))
                    if (document != this) document.ResetChartDisplay();
        }

        private static System.Collections.Generic.IEnumerable<Document> FindDocuments(Control Parent)
        {
            foreach (Control child in Parent.Controls)
            {
                if (child is Document document) yield return document;
                else foreach (Document inner in FindDocuments(child)) yield return inner;
            }
        }

        /// <summary>The readings' extremes for the view (ZoomToYReadings): the whole log's, which hold every view.</summary>
        private void CurrentMinMax()
        {
            currentmax = (double[])maxreading.Clone();
            currentmin = (double[])minreading.Clone();
        }

        // The day chart's look (Document.DayChartFormat), as the logger chart's.
        private void ApplyChartDefaults(Chart Chart)
        {
            Chart.BackColor = System.Drawing.Color.White;
            Chart.AntiAliasing = InternalConstants.AppSettings.ChartOptions.IsAntiAliasAndShadows ? AntiAliasingStyles.All : AntiAliasingStyles.None;
        }

        private void InitialiseDayChart() => SetDayChartLegend();

        /// <summary>Takes the chart notes made from an old annotation off the chart.</summary>
        private void RemoveAnnotation(OldAnnotation Mark)
        {
            for (int i = LoggerChartView.Annotations.Count - 1; i >= 0; i--)
                if (LoggerChartView.Annotations[i] is TextAnnotation note && note.Text == Mark.Text) LoggerChartView.Annotations.RemoveAt(i);
        }

        // Y axis divisions of the day chart when the options give none (Document.DayToolTip).
        private const int DefaultGraphOption = 5;

        /// <summary>A saved axis limit in the document's scale; an unset (zero) limit takes the fallback.</summary>
        private static double setArea(double Value, SENSOR_SCALE From, SENSOR_SCALE To, double Fallback) => Value == 0 ? Fallback : ScaleAxisValue(Value, From, To, 1);

        /// <summary>Redraws the chart with the current options (the main window's UpdateCharts).</summary>
        internal void DisplayGraphs() => ResetChartDisplay();

        /// <summary>Statistics of the document's readings (Document.Statistics), through the SDK.</summary>
        private static class Task
        {
            internal static ERROR_CODES ReadStatistics(DraveFenHandle Handle, ref ProductInfo Info, UserProfile Options, uint First, uint Last) =>
                DraveFenIO.LT_GenerateCustomStats(Handle, ref Info, false, First, Last);

            internal static ERROR_CODES ReadStatistics(DraveFenHandle Handle, ref ProductInfo Info, UserProfile Options, bool Marked, bool Minimum, bool Maximum, bool Average, bool Rated) =>
                DraveFenIO.LT_GenerateStatistics(Handle, ref Info, Rated, Options.StatisticsOptions.IgnoreNonValidated, Options.StatisticsOptions.IgnorePaused, Options.StatisticsOptions.IgnorePreStart, Options.StatisticsOptions.MKTConstant, !Marked);

            internal static ERROR_CODES UpdateStatistics(Document Document, ref ProductInfo Info) => DraveFenIO.LT_GenerateStatistics(Document.LTHandle, ref Info, false);

            internal static string CopyGridView(Document Document, RadGridView Grid, bool All) => Document.CopyAllToString(Grid);

            internal static void HideUnitsCommentRow(Document Document) => Document.UpdateChildViewCaptionVisibility(false);
        }

        private void SetChartEvents(Chart Chart)
        {
            Chart.MouseDown += ZoomPanMouseDown;
            Chart.MouseMove += ZoomPanMouseMove;
            Chart.MouseUp += ZoomPanMouseUp;
            Chart.MouseWheel += ZoomPanMouseWheel;
            Chart.GetToolTipText += ToolTipText;
        }

        /// <summary>The X scroll bar shows once the readings fill a page (a thousand rows).</summary>
        private void CreateCustomScroller(Chart Chart, int Pages, int Position)
        {
            AxisScrollBar bar = Chart.ChartAreas[0].AxisX.ScrollBar;
            bar.Enabled = Pages > 0;
            bar.IsPositionedInside = true;
            if (Pages > 0) Chart.ChartAreas[0].AxisX.ScaleView.Position = Position;
        }

        private void CreateCustomScroller(bool Reset) => CreateCustomScroller(LoggerChartView, charttable.Rows.Count / 1000, 0);

        private void SuspendChart(Chart Chart) => Chart.SuspendLayout();

        private void ResetChartCrosshair()
        {
            ChartArea area = LoggerChartView.ChartAreas[0];
            area.CursorX.Position = double.NaN;
            area.CursorY.Position = double.NaN;
        }

        /// <summary>A temperature axis value saved in one scale, shown in another.</summary>
        private static double ScaleAxisValue(double Value, SENSOR_SCALE From, SENSOR_SCALE To, int Decimals)
        {
            if (From == To || (From != SENSOR_SCALE.CELSIUS && From != SENSOR_SCALE.FAHRENHEIT)) return Value;
            if (To == SENSOR_SCALE.FAHRENHEIT) return System.Math.Round(Value * 9 / 5 + 32, Decimals);
            if (To == SENSOR_SCALE.CELSIUS) return System.Math.Round((Value - 32) * 5 / 9, Decimals);
            return Value;
        }

        /// <summary>After a zoom: scroll steps follow the new view, and the markers are drawn for it.</summary>
        private void RecreateChartPlotLines(double MinX, double MaxX, double MinY, double MaxY, double MinY2, double MaxY2)
        {
            UserChartFormating.SetAmountForScrollBar(this, MinX, MaxX, MinY, MaxY, MinY2, MaxY2);
            SetChartMarkers();
        }
    }

    /// <summary>The 2350 platform (Document.ZoomOut): no device type of the SDK is one.</summary>
    internal static class LT2350
    {
        internal static bool PlatformIs(DEVICE_TYPE Type) => false;
    }

    /// <summary>Reader families the document tells apart (Document.TabChanged); the SDK's loggers are none of them:
    /// their family and subtype stay at or below the first two, and NTC2000 matches no product type.</summary>
    internal enum ReaderProductType { UW99 = 0, UW270 = 0, NTC2000 = -1 }

    /// <summary>Choices of the chart range selector (Document.Grapher's cases: 1 the last day, 2 all readings).</summary>
    internal static class ChartTimeRanges
    {
        internal const int OneDay = 1, Always = 2;
    }

    internal static class LTAnalyzerCommon
    {
        internal static class Returns
        {
            /// <summary>The chart takes the focus only while the program is the active one.</summary>
            internal static bool ChartActiveValue() => Form.ActiveForm != null;
        }
    }

    /// <summary>Product IDs Document.RangeSelect compares with (the IDs are ordered as text).</summary>
    internal static class PRODUCT_IDS
    {
        internal const string L32H = nameof(L32H), L8C = nameof(L8C);
    }

    internal static class Bit
    {
        /// <summary>True when one of the reading's attributes has a bit of Flags.</summary>
        internal static bool IsSet(System.Collections.Generic.IEnumerable<READING_ATTRIBUTES> Attributes, READING_ATTRIBUTES Flags) =>
            System.Linq.Enumerable.Any(Attributes, attribute => (attribute & Flags) != 0);
    }

    internal static class Cryptographics
    {
        /// <summary>Base64 text of gzip-compressed UTF-8 text, back to the text.</summary>
        internal static string Decompress(string Text)
        {
            using (var input = new System.IO.MemoryStream(System.Convert.FromBase64String(Text)))
            using (var gzip = new System.IO.Compression.GZipStream(input, System.IO.Compression.CompressionMode.Decompress))
            using (var reader = new System.IO.StreamReader(gzip, System.Text.Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }

    /// <summary>Elapsed-time and logger-time labels of the chart's X axis (Document.XAxisLabels).</summary>
    internal static class TimeFormatting
    {
        internal static System.TimeSpan SecondsToElapsedTime(int Seconds, bool Negative) => System.TimeSpan.FromSeconds(Negative ? -Seconds : Seconds);
        internal static string FormatElapsedTime(System.TimeSpan Elapsed) => string.Format("{0}:{1:hh\\:mm\\:ss}", (int)Elapsed.TotalDays, Elapsed);
        internal static System.DateTime ToLoggerLocalTime(System.DateTime Time, ProductInfo Product) => InfoDateConverter.Convert(Time, Product);
    }

    /// <summary>Document.DataGridTable's range choice that is none of the selector's indexes: the selector's own choice.</summary>
    internal enum ChartDataSetComboChoices { Recommended = -1 }

    internal static partial class Globals
    {
        /// <summary>Charts scale to the sensors' rated range instead of their limits (Document.ChartRange).</summary>
        internal static bool EngineeringMode;
    }

    internal static partial class Constants
    {
        // Resource keys of the tooltip texts (Document.ChartToolTip).
        internal const string REPORT_USED_FOR = nameof(REPORT_USED_FOR);
        internal const string LongResM_FORMAT_Temperature_2 = nameof(LongResM_FORMAT_Temperature_2), LongResM_UNIT_SECONDS = nameof(LongResM_UNIT_SECONDS);
        internal static string APP_NAME => Application.ProductName;
    }

    internal static class DebugWriter
    {
        internal enum LogType { General }
        internal static string MakeMessage(string[] Parts) => string.Join(" | ", Parts);
        internal static void WriteDebugText(LogType Type, string Text) => Store.LogMessage(Type + ": " + Text);
    }

    internal static class SensorScaleNames
    {
        /// <summary>A time offset in seconds from the first reading (the chart's X value).</summary>
        internal static TimeSpan ToLocalDateTime(this double Seconds) => TimeSpan.FromSeconds(Seconds);

        /// <summary>The scale a sensor of the product is configured in, or UNKNOWN when there is no such sensor.</summary>
        internal static SENSOR_SCALE GetInfo_Configured_Temperature_Scale(this ProductInfo Product, int Sensor) =>
            Sensor >= 0 && Sensor < Product.Sensors.Count ? Product.Sensors[Sensor].MeasurementUnits : SENSOR_SCALE.USERDEFINED;
    }

    /// <summary>The chart's custom scale dialog (Document.ZoomCustom): it holds the ranges the document gives it.</summary>
    internal class CustomScale : Telerik.WinControls.UI.RadForm
    {
        internal Document Chart;
        internal DateTime DataMax, DataMin, ViewMin, ViewMax;
        internal int Interval;
        internal SENSOR_SCALE Units;
        internal double TempMax, TempMin, TempTickMin, TempTickMax, HumTickMin, HumTickMax;
        internal bool Zoomed, MainTicks;
        internal bool ApplyToAllCharts { get; set; }

        internal CustomScale(bool AllCharts, bool Humidity, bool Multi)
        {
            ApplyToAllCharts = AllCharts;
        }

        internal void AddChartInfo(Document Document) => Chart = Document;
        internal void ConfigureMainTicks() => MainTicks = true;

        internal void ConfigureMinMax(DateTime Max, DateTime Min, DateTime NewMin, DateTime NewMax, int LogInterval, SENSOR_SCALE TempUnits)
        {
            DataMax = Max; DataMin = Min; ViewMin = NewMin; ViewMax = NewMax; Interval = LogInterval; Units = TempUnits;
        }

        internal void ConfigureTempRange(double Max, double Min) { TempMax = Max; TempMin = Min; }
        internal void ConfigureTempTicks(double Min, double Max, bool IsZoomed) { TempTickMin = Min; TempTickMax = Max; Zoomed = IsZoomed; }
        internal void ConfigureHumTicks(double Min, double Max) { HumTickMin = Min; HumTickMax = Max; }
    }

    internal static partial class App
    {
        internal static bool IsNetworkWorking() => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        /// <summary>The folder documents are saved in.</summary>
        internal static string GetPath() => InternalConstants.DataPath;
        internal static void ShowHelpTopic(HELP_TOPICS Topic) => GlobalSettings.ShowHelp(Topic);
    }

    internal sealed partial class Functions
    {
        /// <summary>A UNC path (two backslashes, then the server) lies on the network.</summary>
        internal static bool UsingNetworkPath(string Path) => Path != null && Path.StartsWith(@"\\");
        internal static string ProductNameFromLTD(Document Document) => Document.ProductInfo.ProductID;
    }

    internal static class GlobalPlotFormat
    {
        internal static readonly System.Drawing.Color MAJOR_TICK_MARK_COLOR = System.Drawing.Color.DimGray, MINOR_TICK_MARK_COLOR = System.Drawing.Color.Silver;
    }

    internal static class NumberNames
    {
        internal static int ToInt(this float Value) => Convert.ToInt32(Value);
    }

    internal static class DraveFenInput
    {
        /// <summary>Product codes the certificate window tells apart (Document.CalCert).</summary>
        internal enum DraveFenProdCodes { LT_PROD_UNKNOWN, LT_PROD_TC, LT_PROD_4TC, LT_PROD_68MHZ }

        /// <summary>The code whose name ends in the product's ID, or LT_PROD_UNKNOWN.</summary>
        internal static DraveFenProdCodes GetProductCode(ProductInfo Product) =>
            Enum.TryParse("LT_PROD_" + Product.ProductID, true, out DraveFenProdCodes code) ? code : DraveFenProdCodes.LT_PROD_UNKNOWN;
    }

    internal static class LogSummaryFunctions
    {
        /// <summary>The date of the product's oldest sensor calibration; Message stays as it is.</summary>
        internal static DateTime CalibrationCertificate(ProductInfo Product, ref string Message)
        {
            DateTime oldest = DateTime.MaxValue;
            foreach (ProductSensor sensor in Product.Sensors)
                if (sensor.CalibratedOn < oldest) oldest = sensor.CalibratedOn;
            return Product.Sensors.Count > 0 ? oldest : DateTime.MinValue;
        }
    }

    internal static class TextNames
    {
        /// <summary>The text with the extension added after it when Add is set.</summary>
        internal static string AddExtension(this string Text, string Extension, bool Add) => Add ? Text + Extension : Text;
    }

    internal static class AxisScale
    {
        /// <summary>A round step (1, 2 or 5 times a power of ten) that splits Range into 2 to 10 parts.</summary>
        internal static double GetInterval(double Range)
        {
            double step = Math.Pow(10, Math.Floor(Math.Log10(Range)));
            if (Range / step < 2) return step / 5;
            if (Range / step < 5) return step / 2;
            return step;
        }
    }

    // Fallback axis limits of Document.Grapher's CheckBounds: a logger's temperature range, the humidity scale and the sample axis.
    internal static class TempSensorRange { internal const double MIN = -40, MAX = 85; }
    internal static class HumSensorRange { internal const double MIN = 0, MAX = 100; }
    internal enum SampleRange { MIN = 0, MAX = 100 }

    internal static class ChartUtilities
    {
        internal static void ResetZoom(Chart Chart)
        {
            foreach (ChartArea area in Chart.ChartAreas)
            {
                area.AxisX.ScaleView.ZoomReset(0);
                area.AxisY.ScaleView.ZoomReset(0);
                area.AxisY2.ScaleView.ZoomReset(0);
            }
        }
    }

    /// <summary>The receiver notes that the report prints under its tables (Document.ReportRefresh shows it, owned by the document): OK keeps what was written.</summary>
    internal sealed class ReportNotes : Telerik.WinControls.UI.RadForm
    {
        internal ReportNotes(string Notes)
        {
            Text = InternalConstants.ResM.GetString("ReportNotes");
            Size = new System.Drawing.Size(420, 300);
            TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = Notes };
            Button ok = new Button { Text = InternalConstants.ResM.GetString("OK"), Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                if (text.Text != Notes) { ((DocumentBase)Owner).ReceiverNotes = text.Text; ((DocumentBase)Owner).Modified = true; }
                Close();
            };
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    internal static partial class Utilities
    {
        internal static UserProfile UserOptions() => UserProfile.Instance;
    }

    public partial class StatisticsOptions
    {
        // Which statistics the summary reads (Document.Statistics).
        public bool Minimum { get; set; } = true;
        public bool Maximum { get; set; } = true;
        public bool Average { get; set; } = true;
    }

    internal static class SummaryFormatting
    {
        internal static void SetColor(Document Document) => Document.LoggerStatisticsGrid.TableElement.AlternatingRowColor = InternalConstants.AlternatingGridRow;
    }
}

namespace DraveFen.DorveLia.Resources
{
    /// <summary>Texts of the statistics grid (Document.Statistics); each text is its own name.</summary>
    internal static class ResourceTemp
    {
        internal static string LiveStatisticsGraph100 => nameof(LiveStatisticsGraph100);
        internal static string LiveStatisticsGraph782 => nameof(LiveStatisticsGraph782);
        internal static string ExceptionErrorMessage53 => nameof(ExceptionErrorMessage53);
        internal static string StatisticsText8 => nameof(StatisticsText8);
        internal static string StatisticsText49 => nameof(StatisticsText49);
    }
}

namespace DraveFen.SDK
{
    internal static class DraveFenIOLib64
    {
        /// <summary>Analysis data of an analyzer file fits the chart when there is some and the chart has readings to mark.</summary>
        internal static bool FullscaleMarkers(ref System.Windows.Forms.DataVisualization.Charting.Chart Chart, System.Xml.XmlDocument Annotations, string AnalysisData) =>
            !string.IsNullOrEmpty(AnalysisData) && Chart.Series.Count > 0;
    }
}
