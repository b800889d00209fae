using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace DraveFen.DorveLia
{
    // The user's profile (UserProfile) and its parts: the settings the first commit's files read and write
    // and its classes lack, each with the type its uses need.

    public sealed partial class UserProfile
    {
        public bool AlarmIsHigh { get; set; }
        public bool AutoImportFromDraveFenDesktop { get; set; }
        public bool AutoOpenExport { get; set; }
        public int BackgroundColor { get; set; }
        public int BatteryVoltage { get; set; }
        public bool CalendarType { get; set; }
        public bool CheckWhichFileIsNewer { get; set; }
        public bool CloseBeforeAlarm { get; set; }
        public bool CloseBeforeDevReset { get; set; }
        public int ConfigLogFieldIndex { get; set; }
        public string CoOrdCompany { get; set; }
        public string CoOrdPerson { get; set; }
        public bool CustomDisplayTimeZone { get; set; }
        public string DatabasePath { get; set; }
        public int DateTimeFormat { get; set; }
        public bool DateTimeType { get; set; }
        public int DefaultCtoF { get; set; }
        public int DefaultDateSeparator { get; set; }
        public string DefaultFileName { get; set; }
        public string DefaultFolderName { get; set; }
        public SAVE_TYPE DefaultFormat { get; set; }
        public PreferenceDefaultMode DefaultLaunchMode { get; set; }
        /// <summary>The export's separator: the customised CSV format's own one when chosen (ExportImport.CSVCustom), else the standard one.</summary>
        [XmlIgnore] public string DefaultSeparator => ExportImport.CSVCustom ? ExportImport.CSVSeparator : InternalConstants.ExportDataExportImportNewFileCSVSeparator;
        public int DefaultTimeSeparator { get; set; }
        public bool DetectVGA { get; set; }
        public DISPLAY_TIMEZONE DisplayTimeZone { get; set; }
        public int DownloadLogFieldIndex { get; set; }
        public bool ExportAccuracyData { get; set; }
        public bool ExportAltimeterData { get; set; }
        public bool ExportGeoData { get; set; }
        public bool ExportMarkers { get; set; }
        public int ExportTimeSetting { get; set; }
        public bool FileOverwriteAsSafe { get; set; }
        public bool FileOverwriteEnabled { get; set; }
        public string FonChart { get; set; }
        public string FonTopLabel { get; set; }
        public int FontPointColor { get; set; }
        public string GoogleAccessToken { get; set; }
        public bool PDFAFormat { get; set; }
        public string AutomationSetup { get; set; } = "";
        public bool AutomationAuto { get; set; }
        public string AutomationDirectory { get; set; } = "";
        public SAVE_TYPE GraphSaveAs { get; set; }
        public List<string> HtmlTemplates { get; set; } = new List<string>();
        public IMAGE_FORMAT ImageFormat { get; set; }
        public string Languages { get; set; }
        public string LastVisited { get; set; }
        public int LoadData { get; set; }
        public string LogDelimiter => LogFieldSeparator; // the options' names (Settings.SaveFields)
        public string LogDirectory => LogPath;
        public int LogFilePeriod => LogFileFrequency;
        public bool LogQuotes => LogIncludeQuotes;
        public string MasterPath { get; set; }
        public string MasterRevision { get; set; }
        public bool MultiDocDisplaySaveAs { get; set; }
        public string OldUserClientEmail { get; set; }
        public bool onupdateloading { get; set; }
        public bool OverlappedChart { get; set; }
        public byte ParentTabIndex { get; set; }
        public bool PortsDisableSerial { get; set; }
        public int ProfileMax { get; set; }
        public int ProfileSelected { get; set; }
        public bool ReverseProgress { get; set; }
        public string RevisionString { get; set; }
        public string RoamingPath { get; set; }
        public bool SampleFrequency { get; set; }
        public bool SaveConfigLOG => LogConfiguration;
        public bool SaveLOG => LogDownload;
        public SCALE_TYPE ScaleType { get; set; }
        public string SensorPrompt { get; set; }
        public int SetPreSdkNotesSpell { get; set; }
        public bool ShowMKTinDeltaCalcs { get; set; }
        public string SoftwareBuildDate { get; set; }
        public List<string> TemplateName { get; set; } = new List<string>();
        public int TemprangeTabIndex { get; set; }
        public string TheDataPath { get; set; }
        public int UpdateDayFrequency { get; set; }
        public bool UseAlarmDelayForTextCalcs { get; set; }
        public bool UseLocalTime { get; set; }
        public string UserEmail { get; set; }
        [XmlIgnore] public Font UserFont { get; set; }
        public bool UseTimeZone { get; set; }
        public bool ZeroHour { get; set; }
    }

    public partial class ChartOptions
    {
        // The options window's grid colours and the markers it edits.
        public int TempColourArgb { get; set; }
        public int TempNColourArgb { get; set; }
        public int TempVColourArgb { get; set; }
        public int TempCenColourArgb { get; set; }
        public int VoltsColourArgb { get; set; }
        public int InAlarmColourArgb { get; set; }
        public int OutAlarmColourArgb { get; set; }
        public int AuditColourArgb { get; set; }
        public int CaptionColourArgb { get; set; }
        public int ToolTipColourArgb { get; set; }
        public int GridColourArgb { get; set; }
        public int SelectMarkerSize { get; set; }
        public int RecordPointMarkerSize { get; set; }
        public int AppMarkerSize { get; set; }
        public int SensorMarkerSize { get; set; }
        public int LTOMarkerSize { get; set; }
        public int PlotMarkerSize { get; set; }
        public int BegStrMarkerSize { get; set; }
        public int EndStrMarkerSize { get; set; }
        public MarkerStyle SelectMarkerStyle { get; set; }
        public MarkerStyle RecordPointMarkerStyle { get; set; }
        public MarkerStyle AppMarkerStyle { get; set; }
        public MarkerStyle SensorMarkerStyle { get; set; }
        public MarkerStyle LTOMarkerStyle { get; set; }
        public MarkerStyle PlotMarkerStyle { get; set; }
        public double AlarmAdd { get; set; }
        public bool AlarmLinevisible { get; set; }
        public bool AlarmMaxvisible { get; set; }
        public bool AlarmMinvisible { get; set; }
        public double AlarmMultiply { get; set; }
        public bool AlarmRingvisible { get; set; }
        public COMPENSATION_TYPE ALARMTextVisible { get; set; }
        public bool Alarmvisible { get; set; }
        public Color BarColor { get; set; }
        public int CallOutMarkerStyle { get; set; }
        public int ChartLineThicknessMultiplier { get; set; }
        public DraveFen.SDK.DraveFenIO.CHART_ORDER ChartOrder { get; set; }
        public int[] ColorArray { get; set; } = new int[8];
        public bool Colourset { get; set; }
        public int CurrentColourPalette { get; set; }
        public short CurvePreference { get; set; }
        public ushort CustomSampleCombine { get; set; }
        public string DateFormat { get; set; } = "dd/MM/yyyy"; // the code's own date and time format ("dd/MM/yyyy HH:mm:ss")
        public int Decimals { get; set; }
        public string DefaultChartHeading { get; set; } = "";
        public short DownSampledFactor { get; set; }
        public Color ErrorColor { get; set; }
        public bool ExcludedisplayTAG1 { get; set; }
        public bool ExcludedisplayTAG2 { get; set; }
        public bool Fahrenheit { get; set; }
        public CHART_RANGE FloatingRange { get; set; }
        public int HighAlarmMarkerSize { get; set; }
        public MarkerStyle HighAlarmMarkerStyle { get; set; }
        public bool Humidityvisible { get; set; }
        public bool IsAntiAliasAndShadows { get; set; }
        public bool IsDisplayAlarmLimits { get; set; }
        public bool IsDisplayBackgroundColour { get; set; }
        public bool IsDisplayLineChart { get; set; }
        public bool IsDisplayUpperLowerLimits { get; set; }
        public bool IsPlotAreaChart { get; set; }
        public bool IsPlotBarChart { get; set; }
        public bool IsPlotLineChart { get; set; }
        public bool IsPlotMotion { get; set; }
        public bool IsPlotRH { get; set; }
        public bool IsPlotScatterChart { get; set; }
        public bool IsPlotSplineChart { get; set; }
        public bool IsPlotStepChart { get; set; }
        public bool IsPortsDisabled { get; set; }
        public bool IsShowHighLowAvgVals { get; set; }
        public Color LineColor { get; set; }
        public int LowAlarmMarkerSize { get; set; }
        public MarkerStyle LowAlarmMarkerStyle { get; set; }
        public double LowerBound { get; set; }
        public ColourSet MarkerColors { get; set; } = new ColourSet();
        public int MaxMarkerSize { get; set; }
        public MarkerStyle MaxMarkerStyle { get; set; }
        public bool Measurement1visible { get; set; }
        public bool Measurement2visible { get; set; }
        public int MinMarkerSize { get; set; }
        public MarkerStyle MinMarkerStyle { get; set; }
        public DravefenGraphCustomDialog Mode { get; set; }
        public MOUSE_BUTTONS MousePanButton { get; set; }
        public MOUSE_BUTTONS MouseZoomButton { get; set; }
        public int MultiChartLegend { get; set; }
        public bool Nativetemperaturechosen { get; set; }
        public bool OVERALARMTextVisible { get; set; }
        public short PortToHighlight { get; set; }
        public bool RangeHighlight { get; set; }
        public bool RangeShowFilled { get; set; }
        public bool RangeShowMax { get; set; }
        public bool RangeShowMin { get; set; }
        public bool SafeArea { get; set; }
        public int SecondHighAlarmMarkerSize { get; set; }
        public MarkerStyle SecondHighAlarmMarkerStyle { get; set; }
        public SelectCurves Selectcurves { get; set; }
        public bool ShowDewPoint { get; set; }
        public bool ShowFirstLastCharts { get; set; }
        public bool ShowModuleName { get; set; }
        public bool ShowTemperatureAverage { get; set; }
        public int SmartMarkerStyle { get; set; }
        public bool SmoothCurves { get; set; }
        public int StartMarkerSize { get; set; }
        public MarkerStyle StartMarkerStyle { get; set; }
        public DraveFen.SDK.Statistics.STAT_TEMPERATURE TemperatureMinmaxValues { get; set; }
        public bool Temperaturevisible { get; set; }
        public Color TextColorModuleName { get; set; }
        public Color TextColorOccurance { get; set; }
        public Color TextColorRightAxisLabel { get; set; }
        public Color TextColorValueAbove { get; set; }
        public Color TextColorValueBelow { get; set; }
        public Color TextColorYAxisLabel { get; set; }
        public COMPENSATION_TYPE TextVisible { get; set; }
        public string TimeFormat { get; set; } = "HH:mm:ss";
        public bool UNDERALARMTextVisible { get; set; }
        public MOD_KEYS WheelPanModifier { get; set; }
        public MOD_KEYS WheelZoomModifier { get; set; }
        public CHART_RANGE ZoomStyle { get; set; }
        internal void LoadDefaults(bool NewFile = false) { }

        /// <summary>Reads the user's settings again from their file.</summary>
        internal static void Read(MainForm form, ref string message) => UserProfile.Instance.Load(ref message);
        /// <summary>Writes the user's settings to their file.</summary>
        internal static void Write(MainForm form, bool signedIn) => UserProfile.Instance.SaveFile();
        internal static void SetAppearance(Form form) => FormStyling.StyleForm(form);
    }

    // Names that other files use for one value stand over that value (the options, email window and mail code meet).
    public partial class Automation
    {
        public bool AutoFileDateStamp { get; set; }
        public bool DisableUploadButton { get; set; }
        public bool DontUpload { get; set; }
        public SAVE_TYPE ExportType { get; set; }
        public bool ForceUpload { get; set; }
        public bool IncludeTemplate { get; set; }
        public bool KeepPendingEmails { get => EmailPending; set => EmailPending = value; }
        public bool KeepPendingUploads { get; set; }
        public string PdfSubject { get; set; }
        public bool ReportPendingEmails { get; set; }
        public bool ReportPendingUploads { get; set; }
        public string Reporttemplatepath { get; set; }
        public bool ReportUseScannedUserorOverwritetemplate { get; set; }
        public bool SaveCertificate { get; set; }
        public bool SendData { get; set; }
        public bool SendUpdates { get; set; }
        public bool SMTPAuthenticate { get; set; }
        public bool StorePending { get => EmailPending; set => EmailPending = value; }
        public bool UseArchiveSavePath { get; set; }
        public bool UseDestinationPath { get; set; }
        public bool UseReportSettings { get; set; }
        public bool UseSavePath { get; set; }
    }

    public partial class StatisticsOptions
    {
        /// <summary>The row colours of the chart statistics and summary grids (the statistics font colour).</summary>
        internal Color[] GetW1Colours() => new[] { System.Drawing.Color.FromArgb(DefaultFontColor) };
        internal Color[] GetW2Colours() => new[] { System.Drawing.Color.FromArgb(DefaultFontColor) };
        public List<bool> Displaystats { get; set; } = new List<bool>();
        public int Color { get; set; }
        public double Customfillvalue { get; set; }
        public uint DurationCount { get; set; }
        public DurationUnits DurationUnits { get; set; }
        public double Fillcurvecustomvalue { get; set; }
        public FillCurveMethod Fillcurvedisplaymethod { get; set; }
        public FILTER_FILLMETHOD Fillmethod { get; set; }
        public int HardLimitMax { get; set; }
        public int HardLimitMin { get; set; }
        public string MKTActivationEnergy { get; set; }
        public bool PDF { get; set; }
        public double SavePerSeconds { get; set; }
        public int StatsHaxoDisplayType { get; set; }
        public int USB_MKT_Range { get; set; }
    }

    public partial class StatisticsSelections
    {
        public bool ActualTimeAbove { get; set; }
        public bool ActualTimeBelow { get; set; }
        public bool AvgRH { get; set; }
        public bool AvgTemp { get; set; }
        public bool HighRH { get; set; }
        public bool HighTemp { get; set; }
        public bool LowRH { get; set; }
        public bool LowTemp { get; set; }
    }

    public partial class ExportImport
    {
        // The export settings form's names: those marked XmlIgnore are the first commit's export settings (ExportImport.cs).
        public string ChosenHTMLTemplatePath { get; set; }
        public string ChosenSavePath { get; set; }
        [XmlIgnore] public bool CSV { get => AutoGenerateCSV; set => AutoGenerateCSV = value; }
        [XmlIgnore] public string CSVExportFileExtension { get => CSVExtension; set => CSVExtension = value; }
        [XmlIgnore] public string CustomDateTimeFormat { get => CSVCustomDT; set => CSVCustomDT = value; }
        public bool CustomSize { get; set; }
        public bool Excel { get; set; }
        public bool ExcelExportDaySummaryLegacy { get; set; }
        public bool ExcelExportElapsed { get; set; }
        public bool ExcelExportExcludeOutOfRange { get; set; }
        public bool ExcelExportIncludeHeadings { get; set; }
        public bool ExcelExportIncludePreStart { get; set; }
        public bool ExcelExportIncludeSummary { get; set; }
        public bool ExcelExportRealTime { get; set; }
        public bool Exportchart { get; set; }
        [XmlIgnore] public bool ExportCsvAutoCheck { get => AutoGenerateCSV; set => AutoGenerateCSV = value; }
        [XmlIgnore] public bool ExportCustomDelimiter { get => CSVCustom; set => CSVCustom = value; }
        public bool Exportdata { get; set; }
        [XmlIgnore] public bool ExportDaySummaryLegacy { get => CSVDaySummary; set => CSVDaySummary = value; }
        [XmlIgnore] public string ExportDelimiter { get => CSVSeparator; set => CSVSeparator = value; }
        [XmlIgnore] public bool ExportElapsed { get => CSVElapsed; set => CSVElapsed = value; }
        [XmlIgnore] public bool ExportExcludeOutOfRange { get => CSVBlankOutRange; set => CSVBlankOutRange = value; }
        [XmlIgnore] public bool ExportHtmlAutoCheck { get => AutoGenerateHtml; set => AutoGenerateHtml = value; }
        [XmlIgnore] public bool ExportIncludeHeadings { get => CSVHeadings; set => CSVHeadings = value; }
        [XmlIgnore] public bool ExportIncludePreStart { get => CSVPrestart; set => CSVPrestart = value; }
        [XmlIgnore] public bool ExportIncludeSummary { get => CSVSummary; set => CSVSummary = value; }
        [XmlIgnore] public bool ExportIndexColumn { get => CSVIndexColumn; set => CSVIndexColumn = value; }
        [XmlIgnore] public bool ExportMacAutoCheck { get => AutoGenerateMac; set => AutoGenerateMac = value; }
        [XmlIgnore] public bool ExportPdfAutoCheck { get => AutoGeneratePDF; set => AutoGeneratePDF = value; }
        [XmlIgnore] public bool ExportRealTime { get => CSVRealTime; set => CSVRealTime = value; }
        [XmlIgnore] public bool ExportSmartProbeSerialColumn { get => CSVProbeSerial; set => CSVProbeSerial = value; }
        [XmlIgnore] public bool ExportTextAutoCheck { get => AutoGenerateText; set => AutoGenerateText = value; }
        [XmlIgnore] public bool HTMLExportDaySummaryLegacy { get => HtmlDaySummary; set => HtmlDaySummary = value; }
        [XmlIgnore] public bool HTMLExportElapsed { get => HtmlElapsed; set => HtmlElapsed = value; }
        [XmlIgnore] public bool HTMLExportExcludeOutOfRange { get => HtmlBlankOutRange; set => HtmlBlankOutRange = value; }
        [XmlIgnore] public bool HTMLExportIncludeHeadings { get => HtmlHeadings; set => HtmlHeadings = value; }
        [XmlIgnore] public bool HTMLExportIncludePreStart { get => HtmlPrestart; set => HtmlPrestart = value; }
        [XmlIgnore] public bool HTMLExportIncludeSummary { get => HtmlSummary; set => HtmlSummary = value; }
        [XmlIgnore] public bool HTMLExportRealTime { get => HtmlRealTime; set => HtmlRealTime = value; }
        public bool Locked { get; set; }
        /// <summary>The export paper (PDFPaperSize) as a number.</summary>
        public int PaperKind => (int)PDFPaperSize;
        [XmlIgnore] public bool PDF { get => AutoGeneratePDF; set => AutoGeneratePDF = value; }
        [XmlIgnore] public bool PDFExportDaySummaryLegacy { get => PDFDaySummary; set => PDFDaySummary = value; }
        public bool PDFExportElapsed { get; set; }
        [XmlIgnore] public bool PDFExportExcludeOutOfRange { get => PDFBlankOutRange; set => PDFBlankOutRange = value; }
        public bool PDFExportIncludeHeadings { get; set; }
        public bool PDFExportIncludePreStart { get; set; }
        [XmlIgnore] public bool PDFExportIncludeSummary { get => PDFSummary; set => PDFSummary = value; }
        public bool PDFExportRealTime { get; set; }
        [XmlIgnore] public bool PrintChart { get => PDFChart; set => PDFChart = value; }
        public bool PrintChartFullPage { get; set; }
        [XmlIgnore] public bool PrintDataList { get => PDFData; set => PDFData = value; }
        [XmlIgnore] public bool PrintDaySummary { get => PDFDaySummary; set => PDFDaySummary = value; }
        public bool PrintLandscape { get; set; }
        [XmlIgnore] public bool PrintSummary { get => PDFSummary; set => PDFSummary = value; }
        public bool XML { get; set; }
    }

    public partial class PageSetup
    {
        // The page setup window's names for the margins and paper the reports read (LeftMargin..., PaperKind, PaperWidth/Height).
        [XmlIgnore] public PageMargins Margins => new PageMargins { s = this };
        [XmlIgnore] public PagePaper PaperSize => new PagePaper { s = this };
        public sealed class PageMargins
        {
            internal PageSetup s;
            public double Left { get => s.LeftMargin; set => s.LeftMargin = value; }
            public double Right { get => s.RightMargin; set => s.RightMargin = value; }
            public double Top { get => s.TopMargin; set => s.TopMargin = value; }
            public double Bottom { get => s.BottomMargin; set => s.BottomMargin = value; }
        }
        public sealed class PagePaper
        {
            internal PageSetup s;
            public int RawKind { get => s.PaperKind; set => s.PaperKind = value; }
            public double Width { get => s.PaperWidth; set => s.PaperWidth = value; }
            public double Height { get => s.PaperHeight; set => s.PaperHeight = value; }
        }
        public bool ReportSignature { get; set; }
    }

    [Serializable]
    public partial class DraveFenOnlineSettings
    {
        public int DefaultTeamId { get; set; }
        public bool DraveFenOnlineAutoLogonCheck { get; set; }
        public bool DraveFenOnlineAutoRegisterCheck { get; set; }
        public bool DraveFenOnlineAutoUploadCheck { get; set; }
        public bool Enabled { get; set; }
        public List<string> PendingFiles { get; set; } = new List<string>();
        public string Password { get; set; } = ""; // the log-on reads its Length
        public bool SavePassword { get; set; }
        public bool SMTPPortCustom { get; set; }
        public bool SMTPSecureConnect { get; set; }
        public bool StorePending { get; set; }
        public string UserName { get; set; } = ""; // the log-on reads its Length
        public bool UsingCustomEmailPort { get; set; }
        /// <summary>An account (its e-mail name) is set up for the service.</summary>
        public bool HasEmailConfig() => !string.IsNullOrEmpty(UserName);
    }

    [Serializable]
    public partial class UserServerSettings
    {
        public int UserServerAgreeUseCheck { get; set; }
        public string UserServerComputerName { get; set; }
        public string UserServerIPAddress { get; set; }
        public int UserServerOption { get; set; }
        public int UserServerPortNumber { get; set; }
    }

    public partial class Customisation
    {
        internal void Load() { if (AboutText == null) AboutText = new[] { "", "", "", "", "" }; WebSiteAddress = WebSiteAddress ?? ""; } // five lines (the about box reads 0-4), none customised
        internal void LoadDefaults(bool NewFile = false) => Load();
    }

    /// <summary>A set of colours (as ARGB values) that markers use.</summary>
    [Serializable]
    public class ColourSet { public int[] ColorArray { get; set; } = new int[8]; }

    public enum COMPENSATION_TYPE { COMPENSATION_TYPE_NONE, COMPENSATION_TYPE_ADD }
    public enum SelectCurves { SELECT_CURVES_DEFAULT } // one name for 0 (see CHART_ORDER)
    public enum DravefenGraphCustomDialog { AutomaticallyGraph, ManualScale }
    public enum DurationUnits { Sample_Count }
    public enum FILTER_FILLMETHOD { FILTER_FILLMETHOD_USEPREVIOUSVALUE }
    public enum FillCurveMethod { MIN_USEPREVIOUSVALUE, MIN_USECUSTOMVALUE }
    public enum PreferenceDefaultMode { QuickScanLaunch, ScannerUpdate, ShowUSBRefreshButton }
}

namespace DraveFen.SDK.DraveFenIO { public enum CHART_ORDER { CHART_ORDER_DEFAULT } } // one name for 0, the value a new profile holds (XmlSerializer writes enums by name)
namespace DraveFen.SDK.Statistics { public enum STAT_TEMPERATURE { STAT_TEMPERATURE_AVERAGE, STAT_TEMPERATURE_MDKT } }
