using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    // InternalConstants' members that the first commit's files read and its InternalConstants.cs lacks,
    // each with the type its uses need and the value its name and readers show (a text the code shows or
    // writes is set by Program.Main from the resources); where nothing shows one, the field has none.
    internal static partial class InternalConstants
    {
        // The user's settings: every name the files use for them is the one profile.
        internal static UserProfile AppSettings => UserProfile.Instance;
        internal static UserProfile AppConfigSettings => UserProfile.Instance;
        internal static UserProfile Default => UserProfile.Instance;
        internal static UserProfile Settings => UserProfile.Instance;
        internal static ChartOptions ChartOptions => UserProfile.Instance.ChartOptions;
        internal static Automation AutomationSetting => UserProfile.Instance.Automation;

        /// <summary>True while the program downloads by itself (automation).</summary>
        internal static bool Automation;

        // hidden table of node names: the key as decimal text
        internal static string TlogviewerNode(int key) => key.ToString();

        internal static string ResS(LOGTAGRESOURCE resource, int key) => ResM.GetString(key);
        internal static readonly CultureInfo cultEng = CultureInfo.GetCultureInfo("en-US");

        internal enum Label { LastMessage, HighContrast, Back, BackUndo, Next, Close, Nl }
        internal enum AnimateValues { Normal, Fast, Slow }
        internal enum BrandingList { GENERIC, UTR1 }
        internal enum RFLGR { NONE, T1, T2 }
        internal static AnimateValues ClosingSpeed;
        internal static RFLGR RFLGRType;
        internal static AppProduct ProductId;

        // tab pages of a document window
        internal const SELECTEDTAB OVERVIEW_TAB = SELECTEDTAB.SUMMARY, STATS_TAB = SELECTEDTAB.DAYSUMMARY, VIEW_TAB = SELECTEDTAB.DATA,
            ANALYZE_TAB = SELECTEDTAB.CHART, REPORT_TAB = SELECTEDTAB.REPORT, QUICKVIEW_CHART = SELECTEDTAB.DAYCHART, SUMMARY_CHART = (SELECTEDTAB)7;

        // text pieces
        internal const string Space = " ", TextSpace = " ", S = " ", TextSeparator = ": ", StatusSeparator = ": ", PathSeparator = "\\";
        internal static readonly string LineFeed = Environment.NewLine, Newline = Environment.NewLine, NewLine = Environment.NewLine;
        internal static int LineBreak = 400;
        internal const string PdfFileExt = ".pdf", TxtFileExt = ".txt", PdfPdf = ".pdf", HtmlHtm = ".htm", ExceCsv = ".csv", ExceXml = ".xml",
            Exceptioncsv = "_exception.csv", InfoCsv = "_info.csv", ProfileFileType = ".ltp", ProfileFileTypeXML = ".xml";
        internal const string PortOut0 = "0", PortOut25 = "25", PortOut465 = "465", PortOut587 = "587", UnInitialized = "";
        internal const string Date = "Date", Time = "Time", Record = "Record", Comment = "Comment", CommentColumn = "Comment", TotalSeconds = "TotalSeconds";
        internal static string ApplicationFont, AppFolder, bt_keyword, DateStampPrefix, DefaultExportPath, DefaultTempDateFormat, DraveFenGraph,
            DraveFenDayGraph, DWORD_COMPLY, ExceptionPrefix, GENERIC_CONCATEMAIL_VALUE, GENERIC_CONCATERROR_VALUE, HelpKeys, htmtiptl, htmtiptr,
            InnerExceptionText, Kmeansageeol, lblLFMode, MainArea, MainStyle, MaxProductName, Message, MessageText, MY_PRODUCT_NAME, Noted, NoteS,
            ProfilesPath, ReceiverNotesNodeName, RecentNotificationTheme, ReportTitle, ResInfSensors, SampleCodePostfix, SensorDesId,
            SPECIAL_CAST_VALUE, Stage, systemInformation, TempDir, unit_preferences, WaterLevel, WindowsStyle, PASSWORD_HASH, SmartDataMarkerEnabled,
            CallOutMarkerEnabled, MinMarkerEnabled, MaxMarkerEnabled, StartMarkerEnabled, HighAlarmMarkerEnabled, SecondHighAlarmMarkerEnabled,
            LowAlarmMarkerEnabled;
        // names of the 001 resources that the code reads with them, and tags their texts hold: each its own name
        internal const string GENERIC_POST_VALUE = "GENERIC_POST_VALUE", lblDownloadError = "lblDownloadError", lblNewLogger = "lblNewLogger",
            lblNoLogger = "lblNoLogger", lblOffLine = "lblOffLine", MarkerStyle = "MarkerStyle", MarkerStyleAppliesToReadings = "MarkerStyleAppliesToReadings",
            RESM_KEY_ACCESSPASSWORD = "RESM_KEY_ACCESSPASSWORD", RESM_KEY_BLACKRECORDERINFO = "RESM_KEY_BLACKRECORDERINFO",
            RESM_KEY_BLUERECORDERINFO = "RESM_KEY_BLUERECORDERINFO", RESM_KEY_LASTCALIBRATED = "RESM_KEY_LASTCALIBRATED",
            RESM_KEY_REPORT_COLOUR = "RESM_KEY_REPORT_COLOUR", RESM_KEY_REPORT_SPACING = "RESM_KEY_REPORT_SPACING",
            RESM_KEY_SMARTPAINTERRECORDERINFO = "RESM_KEY_SMARTPAINTERRECORDERINFO", SYSTEM_ERR_017 = "SYSTEM_ERR_017", SYSTEM_ERR_030 = "SYSTEM_ERR_030",
            wo_DownloadError = "wo_DownloadError", wo_ErrMixNew = "wo_ErrMixNew", wo_ErrMixNewUpdate = "wo_ErrMixNewUpdate",
            wo_InsufficientData = "wo_InsufficientData", wo_IntComponent = "wo_IntComponent", ANALYZER = "ANALYZER", ProductTag = "ProductTag";
        // the face and size of the configure windows' steps grid (its designer font is 10 pt)
        internal const string LightSegoeUIFontName = "Segoe UI Light";
        internal static string WifiProfileNetworkVersion, WifiProfileSMTPVersion;

        // numbers
        // waits of the cradle scans (ms): a sleep between checks, within a limit (InterfaceController.GrabCradles.cs: "a 1000 ms limit and a 100 ms sleep")
        internal static int SleepWaitMilliseconds = 100, RefreshLimitMilliseconds = 1000;
        /// <summary>The configure windows' step timer (ms), which moves their steps on a little at each tick.</summary>
        internal static int StepCompleteTimerInterval = 100;
        /// <summary>The newest settings-file version the old settings reader knows (its last block is for 358 and above).</summary>
        internal static int ProgramVersion = 358;
        internal static int NullI, UploadDelay, Test, DefaultBatteryValue;
        internal static int BatteryVolts, WireExcursion, ColReadingIDNo, Date0ColumnNumber, Date0ColumnWidth, ValueColumnNumber, ValueColumnWidth;
        internal static float MaxScale, MinScale, TableSegoeUIFontSize = 10f;
        internal static double FIRMWARE_ALERT_CONTROL, FIRMWARE_LCONTROL_MIN, FIRMWARE_LCONTROL_MAX;
        internal static short L1_THP_AL_0, L1_H_AL_0;
        internal static int IsoDdlocationDay, IsoDlocationCount, IsoDayMultiodPattern, IsoDdlocationMax, IsoDdlocationMax1, IsoDdlocationMax2,
            IsoDdlocationMax3, IsoDdlocationMax4, IsoDdlocationMax5;
        internal static int TicDdlocationDay, TicDlocationCount, TicDayMultiodPattern, TicDdlocationMax, TicDdlocationMax1, TicDdlocationMax2,
            TicDdlocationMax3, TicDdlocationMax4, TicDdlocationMax5, TicDdlocationMax6, TicDdlocationMax7, TicDdlocationMax8, TicDdlocationMax9,
            TicDdlocationMax10, TicDdlocationMax11;
        internal static int TridDdlocationDay, TridDayMultiodPattern, TridDdlocationMax, TridDdlocationMax1, TridDdlocationMax2, TridDdlocationMax3,
            TridDdlocationMax4, TridDdlocationMax5, TridDdlocationMax6, TridDdlocationMax7, TridDdlocationMax8, TridDdlocationMax9, TridDdlocationMax10,
            TridDdlocationMax11, TridDdlocationMax12, TridDdlocationMax13, TridDdlocationMax14, TridDdlocationMax15, TridDdlocationMax16;

        // switches
        internal static bool CorrectUI, CurrentOS64, RecoveryEnabled, UseDefaultSystemSettings, Win10ScalingIssue, Windows7Plus;

        // looks
        internal static Color ChartOrange = Color.Orange, ChartLtblue = Color.LightBlue, ColourWarningBackGround, HighlightColour, InterfaceColour;
        internal static Font SmallFont, LargeFont;
        internal static Image StepPendingImage, LTv2AnalyzerAlt;
        internal static Dictionary<int, List<DraveFen.SDK.DraveFenIO.EXTRA_FLAGS>> ProductsVsFlags = new Dictionary<int, List<DraveFen.SDK.DraveFenIO.EXTRA_FLAGS>>();

        // defaults of a new file's export, page and statistics settings: the SDK's export options (005 Options: pre-start,
        // headings, summary, blanked out-of-range, real time, elapsed and day summary on, index column on, probe serial
        // off, statistics ignore paused, non-validated and pre-start readings, 1 decimal place, every statistic shown,
        // MKT constant 83.144 kJ/mol as the SDK's statistics take it, SensorStatistics: activation energy / gas constant),
        // the format a file takes when none of its parts is chosen (ExportImport.LoadDefaults: summary, PDF chart, MAC
        // mail) and the page setup window's margins (3)
        internal static double ExportDataExportImportNewFileLeftMargin, ExportDataExportImportNewFileRightMargin, ExportDataExportImportNewFileTopMargin,
            ExportDataExportImportNewFileBottomMargin;
        internal static bool ExportDataExportImportNewFileAutoGenerateCSV, ExportDataExportImportNewFileAutoGeneratePDF, ExportDataExportImportNewFileAutoGenerateHTML,
            ExportDataExportImportNewFileAutoGenerateText, ExportDataExportImportNewFileAutoGenerateMAC, ExportDataExportImportNewFileMailAttachLT,
            ExportDataExportImportNewFileMailAttachCSV, ExportDataExportImportNewFileMailAttachPDF, ExportDataExportImportNewFileMailAttachHTML,
            ExportDataExportImportNewFileMailAttachText, ExportDataExportImportNewFileMailAttachMac = true, ExportDataExportImportNewFileCSVPreStart = true,
            ExportDataExportImportNewFileCSVHeadings = true, ExportDataExportImportNewFileCSVSummary = true, ExportDataExportImportNewFileCSVBlankOutRange = true,
            ExportDataExportImportNewFileCSVCustom, ExportDataExportImportNewFileCSVRealTime = true, ExportDataExportImportNewFileCSVElapsed = true,
            ExportDataExportImportNewFileCSVDaySummary = true, ExportDataExportImportNewFileCSVIndexColumn = true, ExportDataExportImportNewFileCSVProbeSerial,
            ExportDataExportImportNewFileHTMLPrestart = true, ExportDataExportImportNewFileHTMLHeadings = true, ExportDataExportImportNewFileHTMLSummary = true,
            ExportDataExportImportNewFileHTMLBlankOutRange = true, ExportDataExportImportNewFileHTMLRealTime = true, ExportDataExportImportNewFileHTMLElapsed = true,
            ExportDataExportImportNewFileHTMLDaySummary = true, ExportDataExportImportNewFileTextPrestart = true, ExportDataExportImportNewFileTextHeadings = true,
            ExportDataExportImportNewFileTextSummary = true, ExportDataExportImportNewFileTextBlankOutRange = true, ExportDataExportImportNewFileTextRealTime = true,
            ExportDataExportImportNewFileTextElapsed = true, ExportDataExportImportNewFileTextDaySummary = true, ExportDataExportImportNewFileMacPrestart = true,
            ExportDataExportImportNewFileMacHeadings = true, ExportDataExportImportNewFileMacSummary = true, ExportDataExportImportNewFileMacBlankOutRange = true,
            ExportDataExportImportNewFileMacRealTime = true, ExportDataExportImportNewFileMacElapsed = true, ExportDataExportImportNewFileMacDaySummary = true,
            ExportDataExportImportNewFilePDFChart = true, ExportDataExportImportNewFilePDFData, ExportDataExportImportNewFilePDFSummary = true,
            ExportDataExportImportNewFilePDFDaySummary = true, ExportDataExportImportNewFilePDFPortrait, ExportDataExportImportNewFilePDFBlankOutRange = true;
        internal const string ExportDataExportImportNewFileCSVSeparator = ",", ExportDataExportImportNewFileCSVExtension = ".csv";
        internal static decimal PageSetupNewFileLeftMargin = 3, PageSetupNewFileRightMargin = 3, PageSetupNewFileTopMargin = 3, PageSetupNewFileBottomMargin = 3;
        internal static int PageSetupDefaultZoom, PageSetupDefaultZoomPercent;
        internal static bool StatisticsOptionsNewFileIgnorePaused = true, StatisticsOptionsNewFileIgnoreNonValidated = true, StatisticsOptionsNewFileIgnorePreStart = true,
            StatisticsOptionsNewFileAutoInsertChartStats, StatisticsOptionsNewFileUseLoggerMKT;
        internal static double StatisticsOptionsNewFileMKTConstant = 83.144;
        internal static int StatisticsOptionsNewFileDPsValue = 1, StatisticsOptionsNewFileHaxoSelectedStatistics, StatisticsOptionsDefaultFontSize;
        internal static string StatisticsOptionsDefaultFont, StatsDefaultFontName;
        /// <summary>The fonts the statistics text can use: those installed.</summary>
        internal static string[] StatsFontNames => Array.ConvertAll(FontFamily.Families, f => f.Name);
        internal static bool StatisticsSelectionsNewFileShowElapsed = true, StatisticsSelectionsNewFileShowRange = true, StatisticsSelectionsNewFileShowAverage = true,
            StatisticsSelectionsNewFileShowDeviation = true, StatisticsSelectionsNewFileShowDMBelowAlert = true, StatisticsSelectionsNewFileShowDMAboveAlert = true,
            StatisticsSelectionsNewFileShowMKT = true, StatisticsSelectionsNewFileShowTimeBelow = true, StatisticsSelectionsNewFileShowTimeAbove = true,
            StatisticsSelectionsNewFileShowTimeNot = true;

        // byte and bit conversions of the old settings file (little-endian, as BitConverter reads it there)
        internal static bool ByteToBoolean(byte[] buf, int offset) => BitConverter.ToBoolean(buf, offset);
        internal static double ByteToDouble(byte[] buf, int offset) => BitConverter.ToDouble(buf, offset);
        internal static string ByteToString(byte[] buf, int offset) => System.Text.Encoding.ASCII.GetString(buf, offset + 1, buf[offset]);
        internal static byte Uint32ToByte(uint value) => (byte)value;
        internal static List<bool> UInt16ToBitList(ushort value)
        {
            List<bool> bits = new List<bool>();
            for (int i = 0; i < 16; i++) bits.Add((value & (1 << i)) != 0);
            return bits;
        }
        internal static List<uint> UInt16ToUIntList(ushort value) => new List<uint> { value };

        // text helpers
        internal static string FormatMessage(string text, string token, bool flag) => text.Replace(token, ProductName);
        internal static string FormatFilter(string filter) => filter;
        internal static string FormatParagraph(string text, string font, int size) => text;
        internal static string FormatWarning(string text, string title, bool flag) => title + Environment.NewLine + text;
        internal static string GetFolderPath(object owner, string folder, int level) => folder.EndsWith("\\") ? folder : folder + "\\";

        internal static void SetParentForm(Form form) { ParentScreen = Screen.FromControl(form); }
        internal static void AddFormScale(Form form) { if (UserScaling > 0) form.Scale(new SizeF((float)UserScaling, (float)UserScaling)); }

        internal static class AnalyzerHtmlHelp { internal static void ShowHelp(HELP_TOPICS topic) => GlobalSettings.ShowHelp(topic); }

        internal static void WriteTrace(string message) => System.Diagnostics.Trace.WriteLine(message);
        internal static class Inner_Stuff { internal static void InnerLogger(string message) => System.Diagnostics.Trace.WriteLine(message); }

        /// <summary>Keeps the chosen theme in the user's profile.</summary>
        internal static void WriteThemeSettings() => UserProfile.Instance.CurrentTheme = TelerikTheme;

        internal static string LanguageCurrentName, LanguageCurrentNameShort;
        internal static void SetLanguageCurrentName(CultureInfo culture) => LanguageCurrentName = culture.DisplayName;
        internal static void SetLanguageCurrentNameShort(CultureInfo culture) => LanguageCurrentNameShort = culture.TwoLetterISOLanguageName;
        internal static void ReCacheLanguagesForIDOffsetting() => Resources.Resources.Culture = Culture;

        internal static class Shortdate0 { internal static string Format(ref DateTime date, string format) => date.ToString(format, Culture); }
    }
}
