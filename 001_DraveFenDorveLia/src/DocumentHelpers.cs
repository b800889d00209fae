using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.Reporting.Drawing;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Names the document files call that nobody wrote, written from their callers.

    public partial class Automation
    {
        /// <summary>Opened files are copied into the automation folder.</summary>
        public bool Enabled { get; set; }
    }

    public partial class ExportImport
    {
        /// <summary>Files on the PDF list are exported when they open.</summary>
        public bool Enabled { get; set; }
        // What Document.GeneratePDF's full report shows (flags as 0/1 where the report tests them so).
        public int AlwaysShowReadingUnits { get; set; }
        public int DisplayAlarmDurations { get; set; }
        public int ExportChartMaximised { get; set; }
        public int FocusChartLogRange { get; set; }
        public int OverrideTridDaySuics { get; set; }
        public int SummaryShowRemoteCommStats { get; set; }
        public int UseHTMLWithAlternates { get; set; }
        public int UseReportSponsorLogo { get; set; }
        public int UseWaterMarkForDemo { get; set; }
        public bool ExportRotated { get; set; }
        public bool ExportComposite { get; set; }
        public bool ExportEvenLogPoints { get; set; }
        public bool ExportStatisticsGrid { get; set; }
        public bool ExportTimeSpanSummaryPreserveFocus { get; set; }
    }

    public partial class Document
    {
        /// <summary>The texts the window's controls take from the resources.</summary>
        private ResourceManager LangText => InternalConstants.ResM;

        /// <summary>The window's caption names the file.</summary>
        private void CreateParameterList(string Name) => Text = Name;

        /// <summary>The zoom to inspection marks is offered when the readings have marks.</summary>
        private void CreateInspectionSummary() => ChartControlZoomMarks.Enabled = ZoomMarksHistory = HasMarks();

        /// <summary>Formats the day summary grid of a product that keeps day statistics.</summary>
        private void CreateDayViewGrid(bool Refresh)
        {
            if (HasData && ProductInfo.HasDayView())
                FormatDayGrid();
        }

        /// <summary>A Fahrenheit document shows its readings' scale on the chart's temperature axis.</summary>
        private static void UpdateTimeStampForFahrenheit(Document Document)
        {
            if (Document.DocumentScale == SENSOR_SCALE.FAHRENHEIT)
                Document.SetLabelsXAxis();
        }
    }

    internal sealed partial class Functions
    {
        /// <summary>Gives each control of the window the text the resources hold under its name.</summary>
        internal static void UpdateLangText(Control Window, ResourceManager Text)
        {
            foreach (Control control in Window.Controls)
            {
                string text = Text?.GetString(control.Name);
                if (!string.IsNullOrEmpty(text))
                    control.Text = text;
                UpdateLangText(control, Text);
            }
        }

        /// <summary>The automation folder a file is copied to, ending with the path separator.</summary>
        internal static string GetAutomationFilePath(ProductInfo Product, string Folder, short Sensor) =>
            Folder.EndsWith(InternalConstants.PathSeparator) ? Folder : Folder + InternalConstants.PathSeparator;
    }

    public partial class Document
    {
        /// <summary>Report layout: the gap between bands, and the borders (mm) beside the day and alarm graphs.</summary>
        private static readonly Unit Bandssep = Unit.Mm(1);
        private const double Daygraphborder = 2, Alarmgraphborder = 2;
    }

    internal static class ReportUnits
    {
        /// <summary>Millimetres as a report length.</summary>
        internal static Unit MMToDocUnit(this double Millimetres) => Unit.Mm(Millimetres);
    }

    /// <summary>Helpers the document files share.</summary>
    internal static partial class Common
    {
        /// <summary>A drop-down choice: the text with the token it stands for.</summary>
        internal static string f(string Text, string Token) => string.Format("{0} ({1})", Text, Token);

        /// <summary>The number the text holds, 0 when it holds none.</summary>
        internal static double doubleTryParse(string Text, IFormatProvider Format) =>
            double.TryParse(Text, NumberStyles.Float, Format, out double value) ? value : 0;

        internal static bool HasDaySummary(ProductInfo Product) => Product.HasDayView();
    }

    /// <summary>The look of a chart's series and axes.</summary>
    internal static class UserChartFormating
    {
        internal static void SetGraphProperties(Series Series, string Scale) => Series.YAxisType = Scale == "%RH" ? AxisType.Secondary : AxisType.Primary;
        internal static void SetGraphLegendLabel(Series Series, string Text) => Series.LegendText = Text;
        internal static void SetGraphVisiblity(Series Series, bool Visible) => Series.Enabled = Visible;
        internal static void SetGraphWidth(Series Series, int Width) => Series.BorderWidth = Width;
        internal static void SetGraphStyleParam(Series Series, SeriesChartType Type) => Series.ChartType = Type;
        internal static void SetGraphColor(Series Series, string Color) => Series.Color = System.Drawing.Color.FromName(Color);
        internal static void SetGraphLabelStyle(Series Series, ChartValueType Type) => Series.XValueType = Type;
        internal static void SetYAxisLabel(Series Series, string Text) => Series.AxisLabel = Text;
        internal static void FactoryCropOptions(Document Document) => Document.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ZoomReset();
        internal static void FactoryYAxis(Document Document) => Document.LoggerChartView.ChartAreas[0].AxisY.ScaleView.ZoomReset();
        internal static void SetAxisX(Document Document) => Document.LoggerChartView.ChartAreas[0].AxisX.IsMarginVisible = false;
        internal static void SetChartState(Document Document, bool Enabled) => Document.LoggerChartView.Enabled = Enabled;
        internal static void SetDragAndZoom(Document Document, int Readings)
        {
            Document.LoggerChartView.ChartAreas[0].CursorX.IsUserSelectionEnabled = Readings > 1;
            Document.LoggerChartView.ChartAreas[0].AxisX.ScaleView.Zoomable = Readings > 1;
        }
        internal static void SetAmountForScrollBar(Document Document, double MinX, double MaxX, double MinY, double MaxY, double MinY2, double MaxY2)
        {
            ChartArea area = Document.LoggerChartView.ChartAreas[0];
            area.AxisX.ScaleView.SmallScrollSize = (MaxX - MinX) / 100;
            area.AxisY.ScaleView.SmallScrollSize = (MaxY - MinY) / 100;
            area.AxisY2.ScaleView.SmallScrollSize = (MaxY2 - MinY2) / 100;
        }
    }

    internal static class DocumentSdkExtensions
    {
        /// <summary>Products that keep day statistics (TRID/TRED, TIC and ISO tag firmware).</summary>
        internal static bool HasDayView(this ProductInfo Product) =>
            Product.DeviceType == DEVICE_TYPE.TRID || Product.DeviceType == DEVICE_TYPE.TRED || Product.DeviceType == DEVICE_TYPE.TIC20
            || Product.DeviceType == DEVICE_TYPE.TICT || Product.DeviceType == DEVICE_TYPE.IS0TAG;

        extension(TridDaySummary Summary)
        {
            internal bool HasData => Summary.NumberDayStats > 0;
        }

        /// <summary>Readers of several tags report one document per tag.</summary>
        internal static bool IsMultiDeviceType(this PRODUCT_TYPE Type) => Type == PRODUCT_TYPE.RAPID_USB || Type == PRODUCT_TYPE.RAPID_UHF;

        /// <summary>The handle's last error and its name as the caption.</summary>
        internal static ERROR_CODES LastError(this DraveFenHandle Handle, ref string Caption)
        {
            ERROR_CODES error = Handle.ErrorCode; // a file handle has no channel to ask
            Caption = error.ToString();
            return error;
        }
    }

    /// <summary>A logger's time as the time shown: shifted by the product's display clock offset (minutes), when one is set (ProductInfo starts it at int.MaxValue: none).</summary>
    internal static class InfoDateConverter
    {
        internal static DateTime Convert(DateTime Time, ProductInfo Product) => Product.DisplayClockOffset == int.MaxValue ? Time : Time.AddMinutes(Product.DisplayClockOffset);
    }

    /// <summary>Sub types of the Series 2 products.</summary>
    internal static class LTProductSubType
    {
        internal const uint EMD_SERIES_2_THERMO2 = 1, EMD_SERIES_2_THERMO4 = 2, EMD_SERIES_2_EXT_THERMO2 = 3, EMD_SERIES_2_TEMPERATURE_HUMIDITY = 4;
    }

    /// <summary>Sensor selection of an analyzer file: LATEST is no sensor yet.</summary>
    internal enum SensorOptions : ushort { LATEST = ushort.MaxValue }

    /// <summary>The channels a document keeps statistics for.</summary>
    internal enum LoggedSensors : uint { TEMPERATURE, HUMIDITY, END, INTERNAL = TEMPERATURE }

    /// <summary>What a product's identity tells about its data.</summary>
    internal static class Product_Conversion
    {
        /// <summary>Products without a real-time clock (their readings carry no clock time).</summary>
        internal static bool RTProducts(DEVICE_TYPE Type, string ProductID) => Type == DEVICE_TYPE.UNDEFINED && string.IsNullOrEmpty(ProductID);

        /// <summary>Products whose ID names a humidity sensor.</summary>
        internal static bool HumidityProducts(string ProductID) => ProductID != null && ProductID.IndexOf("RH", StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>The heat-stress (HTM) view settings of analyzer files.</summary>
    internal sealed class GraphicalInterface
    {
        internal static GraphicalInterface CurrentInstance { get; } = new GraphicalInterface();
        internal bool ShowHTMChart;
        internal HTMSettings ChartOptions { get; } = new HTMSettings();
        internal HTMSettings StatisticsOptions => ChartOptions;

        internal sealed class HTMSettings
        {
            internal int HTMMode;
            internal double HTMLowerLimit, HTMUpperLimit;
            internal uint HTMDuration;
        }
    }
}

namespace DraveFen.SDK.Files
{
    /// <summary>Analyzer files: the heat-stress (HTM) data file written beside the readings.</summary>
    internal static class AnalyzerFileHandler
    {
        /// <summary>This program writes no HTM data file.</summary>
        internal static ERROR_CODES SaveToHTM(DraveFenHandle Handle, ref ProductInfo Product, bool Show, int Mode, double Lower, double Upper, uint Duration, bool Save) => ERROR_CODES.NOT_SUPPORTED;
    }
}

namespace DraveFen.SDK.Helpers
{
    internal static class SDKHelperMethods
    {
        /// <summary>The file name of one sensor of a multi sensor file: the name with the sensor's number before the extension.</summary>
        internal static string SensorSeconddayname(ProductInfo Product, string FileName, short Sensor) =>
            Path.GetFileNameWithoutExtension(FileName) + "_" + (Sensor + 1) + Path.GetExtension(FileName);
    }
}
