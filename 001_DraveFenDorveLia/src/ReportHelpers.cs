// Classes and names the report, print, export and certificate files call and the first commit lacks,
// written from their callers. Names with no SDK value are values of their own.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.DraveFenIO.PublicStructures;

namespace DraveFen.DorveLia
{
    internal static partial class Constants
    {
        internal const int BuildScaleInt = 40;
        /// <summary>Colour values of one and of two bytes (the recorder colour is shown as a share of them).</summary>
        internal const int DRAVEFEN_COLOR_ONE_WORD_LIMIT = 0xFF, DRAVEFEN_COLOR_TWO_WORD_LIMIT = 0xFFFF;
    }

    internal enum LanguageID
    {
        IDS_2DP_FORMAT, IDS_CO2_INIT_DURATION, IDS_DEGREE_CELSIUS, IDS_DEGREE_FAHRENHEIT, IDS_DESCRIPTION,
        IDS_HIGH_ALARM_1_STATISTICS, IDS_HIGH_ALARM_2_STATISTICS, IDS_HIGH_ALARM_CAPTION, IDS_HIGH_ALARM_STATISTICS,
        IDS_MILLIVOLT, IDS_NUMBER_OF_EVENTS, IDS_PERCENT_RH, IDS_THRESHOLD_NEVER_EXCEEDED, IDS_THRESH_LAST_exc, IDS_TOTAL_DEGREE_MINUTES
    }

    /// <summary>The program's session: its texts in the user's language.</summary>
    internal static partial class Session
    {
        internal static string GetLanguageString(LanguageID id) => InternalConstants.ResM.GetString(id.ToString());
    }

    internal static class ChartManager
    {
        internal static string CleanCaption(string caption) => UtilityMethods.RemoveHotKey(caption);
    }

    internal static partial class Utility
    {
        internal static string FormatDateTime(DateTime date) => date.ToString(InternalConstants.ChartOptions.DateFormat + " " + InternalConstants.ChartOptions.TimeFormat);
    }

    internal static class Parsing
    {
        /// <summary>Hours:minutes[:seconds]; 90 minutes give 1:30:00.</summary>
        internal static string FormatTimeSpan(TimeSpan span, bool seconds) =>
            seconds ? $"{(int)span.TotalHours}:{span.Minutes:00}:{span.Seconds:00}" : $"{(int)span.TotalHours}:{span.Minutes:00}";
        internal static string ToDurationI(this TimeSpan span, bool seconds) => FormatTimeSpan(span, seconds);
    }

    internal static class DraveFenUtility
    {
        internal static long ConvertLtTimeSpanToMins(long seconds) => seconds / 60;
        internal static string ConvertMinsToString(long minutes) => Parsing.FormatTimeSpan(TimeSpan.FromMinutes(minutes), true);
    }

    internal enum STD_INTERVALS { STD_INTERVALS_HA1_AIRQ }
    internal enum MessageConstant { Normal, CalDue }
    internal enum RecorderColorIdentifier : byte { Silver = 100, White = 200, Blue = 255 }
    internal enum PRODUCTTYPE { NONE, T, Ti }
    internal enum WIFIPRODUCT { NONE, T }

    // Export header columns and the day summary's alarm settings (ExportFormat).
    internal enum HEADERS_POS
    {
        HEADERS_COUNTER, HEADERS_ABS_LOG_DATETIME, HEADERS_REL_LOG_DATETIME_MINUTE, HEADERS_REL_LOG_DATETIME_DAY, HEADERS_REC_ALARM, HEADERS_REC_TOT_ALARM,
        HEADERS_ACCELEROMETER, HEADERS_ACCELEROMETER_X, HEADERS_ACCELEROMETER_Y, HEADERS_ACCELEROMETER_Z,
        HEADERS_REC_ACCELEROMETER, HEADERS_REC_ACCELEROMETER_X, HEADERS_REC_ACCELEROMETER_Y, HEADERS_REC_ACCELEROMETER_Z
    }
    internal enum TRID_HEADERS_POS { HEADERS_COUNTER, HEADERS_DEVICEID, HEADERS_PRODDATE, HEADERS_ABS_LOG_DATETIME, HEADERS_ACCELEROMETER, HEADERS_REL_LOG_DATETIME_MINUTE, HEADERS_TILT }
    internal enum ALARM_SETTINGS
    {
        ALARM_SETTINGS_UPPER, ALARM_SETTINGS_LOWER, ALARM_SETTINGS_ACCELEROMETER, ALARM_SETTINGS_ACCELEROMETER_X, ALARM_SETTINGS_ACCELEROMETER_Y, ALARM_SETTINGS_ACCELEROMETER_Z
    }
    internal enum SENSORS { TEMPERATURE }

    internal static class Numeric
    {
        internal static string EnumToString(Enum value) => value.ToString();
    }

    internal enum LoggerColumn
    {
        Product, HardwareProduct, ReadingsTable, LogInterval, LowerAlarm, UpperAlarm, HumidityLowerAlarm, HumidityUpperAlarm,
        TemperatureResolution, HumidityResolution, LoggerType, SerialNumber, UserId, TripNumber, NumReadings, ChannelName, ChannelValue, Notes
    }
    internal enum ReadingColumn { Time }

    internal static class DraveFen105 { internal const int LT105OLDFIRMWARE = 124, LT105NEWFIRMWARE = 32768; }
    internal static class USB_PRODUCT { internal const PRODUCT_TYPE USB_CO2_30 = (PRODUCT_TYPE)1001, USB_HCIAQ = PRODUCT_TYPE.THERMO3_IAQ; }
    internal static class USB_TYPE { internal const DEVICE_TYPE ISO_RH = DEVICE_TYPE.IS0TAG; }
    internal static class DEVICE_TYPES { internal const DEVICE_TYPE THERMISTOR = (DEVICE_TYPE)1101, CONTINUOUS = (DEVICE_TYPE)1102; }
    internal static partial class DeviceTypes { internal const DEVICE_TYPE Cap_Humidity = (DEVICE_TYPE)1103; }
    internal static class ChannelType { internal const DEVICE_TYPE Humidity = (DEVICE_TYPE)1104; }
    internal static class PRODUCT_FAMILY { internal const uint VIBRATION = 1001; }

    /// <summary>The product series a preview tells apart, read from the product's name.</summary>
    internal static class Instrument
    {
        private static string Name(ProductInfo info) => info?.ProductID ?? "";
        internal static PRODUCTTYPE IsTseries(ProductInfo info) => Name(info).StartsWith("T") ? PRODUCTTYPE.T : PRODUCTTYPE.NONE;
        internal static PRODUCTTYPE IsTiseries(ProductInfo info) => Name(info).StartsWith("Ti") ? PRODUCTTYPE.Ti : PRODUCTTYPE.NONE;
        internal static uint IsFlashDriveGTSeries(ProductInfo info) => (uint)(Name(info).StartsWith("GT") ? PRODUCTTYPE.T : PRODUCTTYPE.NONE);
        internal static WIFIPRODUCT IsWifiseries(ProductInfo info) => Name(info).Contains("W") ? WIFIPRODUCT.T : WIFIPRODUCT.NONE;
    }

    internal static class LTSettings
    {
        internal static bool UsesVista => Environment.OSVersion.Version.Major >= 6;
    }

    internal static class ThemeUtility
    {
        internal static void ApplyTheme(System.Windows.Forms.Form form) => FormStyling.StyleForm(form);
    }

    internal static class ErrorUtilities
    {
        /// <summary>Error reports go to the program's error log.</summary>
        internal static void EmailError(string text) => MainForm.WriteErrorLog(text);
    }

    /// <summary>A dialog's message with its error code.</summary>
    internal sealed class DialogBoxMessage
    {
        internal readonly string Text, Code;
        internal readonly bool ShowCode;
        internal DialogBoxMessage(string text, string code, bool showCode) { Text = text; Code = code; ShowCode = showCode; }
        public static implicit operator string(DialogBoxMessage message) => message.ShowCode ? message.Text + " (" + message.Code + ")" : message.Text;
    }

    internal sealed partial class DialogBox
    {
        internal void ShowTimer(bool show)
        {
            if (closetimer != null) closetimer.Enabled = show;
        }
    }

    internal static class Helper
    {
        internal static string GetLoggerNAme(string name) => name;
        internal static string GetLoggerIDFromUint(ref uint id) => id.ToString();
    }

    internal static class AppLogic
    {
        internal static Image resizeImage(Image image) => new Bitmap(image);
    }

    internal static class Converters
    {
        /// <summary>The certificate's date as text in the report culture.</summary>
        internal static string AppDateFormatBuilder(ref DateTime date, object chartOptions, CultureInfo culture) => date.ToString("d", culture);
    }

    internal static class DraveFenInfo
    {
        internal static string GetAutoDeviceType(CalibrationCert cert, ProductInfo info) => info.DeviceType.ToString();
    }

    public partial class ReportData
    {
        internal const double NoValue = double.MinValue;
        private const uint HumidityCapability = 1;

        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select)]
        public List<ReportAlarmStatsObject> HighAlarmData(int alarm) => HighAlarmData();
        internal bool IsHumidityLogger(uint capabilities) => (capabilities & HumidityCapability) != 0;
        internal string FormatValue(double value, int digits) => Math.Round(value, digits).ToString();
    }

    internal static class ReportNames
    {
        private static bool allowAutoResizeFonts = true;

        extension(EventsItem item)
        {
            internal void SetDataTime(DateTime time) => item.EventDate = time;
            internal DateTime GetTimeEvent() => item.EventDate;
            internal void SetStartProgram(string text) => item.EventInfo = text;
            internal string GetStartProgram() => item.EventInfo;
            internal void SetEventSigned(bool signed) => item.IsSignature = signed;
            internal bool GetEventSigned() => item.IsSignature;
        }

        extension(ProductInfo info)
        {
            internal bool HumidityCapable => info.Sensors.Any(s => s.DeviceType == SENSOR_TYPE.HUMIDITY);
            internal TimeSpan SampleInterval => TimeSpan.FromSeconds(info.LogInterval);
            internal string Sensor1CalibrationDateInfo => info.Sensors.Count > 0 ? info.Sensors[0].CalibratedOn.ToShortDateString() : "";
            internal string Sensor2CalibrationDateInfo => info.Sensors.Count > 1 ? info.Sensors[1].CalibratedOn.ToShortDateString() : "";
            internal uint GetProductId() => (uint)info.DeviceType;
            internal LCONTROL StopMode => info.LControl;
        }

        extension(ProductInfo)
        {
            internal static bool HasCertificate(ProductInfo info) => info.Sensors.Any(s => s.CalibratedOn != default(DateTime));
        }

        extension(UtilityMethods)
        {
            internal static void InitDataTable(DataTable table, string name) => table.TableName = name;
            internal static string ToString(TimeSpan span, bool seconds) => Parsing.FormatTimeSpan(span, seconds);
        }

        extension(Document document)
        {
            internal PageSetup PageSetup => UserProfile.Instance.PageSetup;
        }

        extension(MultiDoc)
        {
            /// <summary>Sets the document's tab for what the preview loads next.</summary>
            internal static void StoreSelectedTab(Document document, SELECTEDTAB tab, bool unused) => document.SelectedTab = tab;
        }

        extension(MainForm)
        {
            internal static bool AllowAutoResizeFonts { get => allowAutoResizeFonts; set => allowAutoResizeFonts = value; }
            internal static bool IsThermistor(uint family, DEVICE_TYPE type) => type == DEVICE_TYPES.THERMISTOR;
            internal static bool IsContinuous(DEVICE_TYPE type) => type == DEVICE_TYPES.CONTINUOUS;
        }
    }

    public partial class PrintPreview
    {
        private void OpenVideo(System.Windows.Forms.Form owner) => GlobalSettings.ShowHelp(owner, this, HELP_TOPICS.HOME);

        /// <summary>A one-channel document keeps the preview's book; others collect in a new one.</summary>
        private static bool CheckSinglechannel(Document doc) => doc != null && doc.ProductInfo != null && doc.ProductInfo.Sensors.Count <= 1;

        /// <summary>Adds the document's report to the book.</summary>
        private void MakeDoc(ref Document doc) => FormMgr.LoadPrintSettings(this, doc, ref PrintReportView, true, false, true, reportbook);

        private void MakedocMulti(ref MultiDoc doc)
        {
            multidoc = doc;
            FormMgr.LoadPrintSettings(this, doc, ref PrintReportView, false, false, reportbook);
        }
    }

    internal sealed partial class Functions
    {
        // Text of the export and the operations log (ExportFormat).
        internal static string EnumToString(Enum value, object style) => value.ToString();
        internal static string SpecialChar(string separator) => System.Text.RegularExpressions.Regex.Unescape(separator ?? "");
        internal static string TimeToString(double seconds, bool unused) => Parsing.FormatTimeSpan(TimeSpan.FromSeconds(seconds), true);
        internal static string DurationToString(double seconds, bool unused) => Parsing.FormatTimeSpan(TimeSpan.FromSeconds(seconds), true);
        internal static string AlarmToString(ProductInfo info, bool upper) => info.Sensors.Count > 0 ? (upper ? info.Sensors[0].UpperAlert : info.Sensors[0].LowerAlert).ToString() : "";
        internal static string HumidityAlarmToString(ProductInfo info, bool upper) => info.Sensors.Count > 1 ? (upper ? info.Sensors[1].UpperAlert : info.Sensors[1].LowerAlert).ToString() : "";
        internal static int GetWeekOfYear(DateTime date) => CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
        internal static bool GetTridModel(ProductInfo info) => info.DeviceType == DEVICE_TYPE.TRID;
        internal static string GetFolderPath(object owner, string folder, int unused) => folder;
        internal static string FormatLogText(string text, bool unused) => text;
        internal static bool AppendStringToFile(string path, string text, string fileName, bool unused)
        {
            try { System.IO.File.AppendAllText(System.IO.Path.Combine(path, fileName), text); return true; }
            catch (Exception) { return false; }
        }

        /// <summary>No calibration data: the certificate shows no point tables.</summary>
        internal static void NotAvailable(CalibrationCert cert)
        {
            cert.ShowPointTables(false, false);
        }

        // The certificate's reference points and deviations: the one-point lists.
        internal static void CalPoints(CalibrationCert cert, bool humidity, ref List<string> points) => points = new List<string>(cert.CalPoints1);
        internal static void DeviationPoints(CalibrationCert cert, bool humidity, ref List<string> points) => points = new List<string>(cert.Deviations1);
        internal static void HumCalPoints(CalibrationCert cert, bool humidity, ref List<string> points) => points = new List<string>(cert.HumCalPoints1);
        internal static void HumDeviationPoints(CalibrationCert cert, bool humidity, ref List<string> points) => points = new List<string>(cert.HumDeviations1);
        internal static void BindCalPointExternal(CalibrationCert cert, SmartProbe probe, ref List<string> points) => points = new List<string>(cert.CalPoints1);
        internal static void BindCalDeviationsExternal(CalibrationCert cert, SmartProbe probe, ref List<string> points) => points = new List<string>(cert.Deviations1);

        /// <summary>A temperature certificate shows no humidity table.</summary>
        internal static void BatteryCableFix(CalibrationCert cert) => cert.ShowPointTables(true, false);
    }
    // The table preview's helpers (PrintPreview.PreviewTable), written from their callers.
    internal static class dsDraveFen
    {
        internal const DEVICE_TYPE RTD = DEVICE_TYPE.IS0TAG, DraveFenGT3 = DEVICE_TYPE.TICT, ExtTRH = DEVICE_TYPE.TIC20;

        internal static class TaggerationMulti
        {
            internal static bool IsoTag(ProductInfo info) => info.DeviceType == RTD;
            internal static string DisplaySerialNum(ProductInfo info) => info.SerialNumber;
            internal static string DisplayDescription(ProductInfo info) => info.DeviceDescription;
            internal static string DisplaySensorDescription(ProductInfo info) => info.SensorDescription;
            internal static string DisplayTemperatureUnits(SENSOR_SCALE scale) => new ReportData(null).GetScaleSymbol(scale);
        }
    }

    internal static class CSVext
    {
        internal static ERROR_CODES GetSignature(DraveFenHandle handle, ref List<DigitalSignature> signatures) => DraveFen.SDK.DraveFenIO.DraveFenIO.LT_GetSignatures(handle, ref signatures);
        internal static void FillReportParameters(ReportData data, SENSOR_SCALE scale) => data.SetSensorScale(scale);
    }

    internal static class FileOpen
    {
        /// <summary>A combined report shows humidity when one of its loggers has it.</summary>
        internal static bool IsReportMultiChart(MultiDoc multidoc) => multidoc.Documents.Any(d => d.HasHumidity);
    }

    public partial class ReportData
    {
        // Tables the table report lists (bound by name, so public).
        public DataTable DataList, Statistics;
        public string Description;
    }

    public partial class MainForm
    {
        internal static System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();

        internal static string GetDescription(Document document) => document.SensorIndex == 0 ? document.ProductInfo.DeviceDescription : document.ProductInfo.SensorDescription;

        internal static ReportData PrintMultiPTindex(ProductInfo info, IsoTagDaySummary days, Image chart, int sensorIndex) => new ReportData(info, days, chart, null) { sensorIndex = sensorIndex };
        internal static ReportData PrintMultiGT3(ProductInfo info, TicDaySummary days) => new ReportData(info);
        internal static ReportData PrintRecordsToString(ProductInfo info, Image chart, DataTable list, int sensorIndex) => new ReportData(info, null, null, chart) { DataList = list, sensorIndex = sensorIndex };

        /// <summary>The combined readings of the shown loggers (MultiReadings' table n belongs to MultiProducts' row n).</summary>
        internal static ReportData PrintRecordsToStringMulti(DataTable products, Image chart, List<string> displayed, List<int> sensorIndexes, string dateFormat, bool unused, DataTable stats)
        {
            ReportData p = new ReportData(null, null, null, chart) { multiloggers = products, multichartstats = stats };
            p.DataList = ReportTables.List("Serial", "Date", "Time", "Elapsed", "Humidity", "Temperature", "Events", "Comment");
            for (int row = 0; row < MultiReadings.Tables.Count && row < products.Rows.Count; row++)
            {
                string serial = Convert.ToString(products.Rows[row]["SerialNo"]);
                if (!displayed.Contains(serial)) continue;
                DateTime first = DateTime.MinValue;
                foreach (DataRow r in MultiReadings.Tables[row].Rows)
                {
                    DateTime time = ReportTables.Get(r, "ReadingTime") is DateTime t ? t : DateTime.MinValue;
                    if (first == DateTime.MinValue) first = time;
                    p.DataList.Rows.Add(p.DataList.Rows.Count + 1, serial, time.ToString(dateFormat), time.ToString(InternalConstants.ChartOptions.TimeFormat), (time - first).ToString(),
                        ReportTables.Get(r, Colum.Humidity.RdrCol), ReportTables.Get(r, Colum.Temperature.RdrCol), ReportTables.Get(r, "ReadRecordInfo"), ReportTables.Get(r, "Comment"));
                }
            }
            return p;
        }

        internal static void InitReportParameters(ReportData data, string description, ChartOptions displaySettings) => data.Description = description;

        /// <summary>The report lists the report data.</summary>
        internal static void AddReportParameters(TableReport report, ReportData data)
        {
            report.data = data;
            report.DataSource = data;
        }
    }

    /// <summary>The readings as the table report lists them: a number, then text columns.</summary>
    internal static class ReportTables
    {
        internal static DataTable List(params string[] columns)
        {
            DataTable list = new DataTable("DataList");
            list.Columns.Add("Index", typeof(int));
            foreach (string c in columns) list.Columns.Add(c);
            return list;
        }

        internal static object Get(DataRow row, string column) => row.Table.Columns.Contains(column) ? row[column] : null;

        /// <summary>A document's readings from the first on (Timestamp, Reading1/2, READING_ATTRIBUTE, Comment columns).</summary>
        internal static DataTable Readings(DataTable readings, int first)
        {
            DataTable list = List("Date", "Time", "Dewpoint", "Events", "Notes", "Reading2", "Reading1");
            for (int i = first; readings != null && i < readings.Rows.Count; i++)
            {
                DataRow r = readings.Rows[i];
                DateTime time = Get(r, "Timestamp") is DateTime t ? t : DateTime.MinValue;
                list.Rows.Add(i + 1, time.ToString(InternalConstants.ChartOptions.DateFormat), time.ToString(InternalConstants.ChartOptions.TimeFormat), Get(r, "Dewpoint"),
                    Get(r, "READING_ATTRIBUTE"), Get(r, "Comment"), Get(r, "Reading2"), Get(r, "Reading1"));
            }
            return list;
        }

        /// <summary>The rows of a grid as text, columns Stats1, Stats2...</summary>
        internal static DataTable Grid(Telerik.WinControls.UI.RadGridView grid)
        {
            DataTable table = new DataTable("Statistics");
            for (int c = 0; c < Math.Max(3, grid.ColumnCount); c++) table.Columns.Add("Stats" + (c + 1));
            foreach (System.Windows.Forms.DataGridViewRow row in grid.Rows)
                table.Rows.Add(row.Cells.Cast<System.Windows.Forms.DataGridViewCell>().Select(c => (object)Convert.ToString(c.Value)).ToArray());
            return table;
        }
    }

    internal static class PrintTableNames
    {
        extension(DraveFenHandle handle)
        {
            /// <summary>The log in the chosen scale, then its statistics with the MKT constant (the SDK takes no local-time or deviation choice).</summary>
            internal ERROR_CODES GetDaySummary(ref ProductInfo info, bool localTime, bool fahrenheit, bool mkt, double mktConstant, STANDARD_DEVIATION deviation, bool unused)
            {
                ERROR_CODES result = DraveFen.SDK.DraveFenIO.DraveFenIO.LT_GetData(handle, ref info, fahrenheit ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
                return result != ERROR_CODES.SUCCESS ? result : DraveFen.SDK.DraveFenIO.DraveFenIO.LT_GenerateStatistics(handle, ref info, false, true, false, true, mktConstant);
            }

            internal ERROR_CODES GetIsoTagDaySummary(ref IsoTagDaySummary summary) => DraveFen.SDK.DraveFenIO.DraveFenIO.LT_GetDaySummaryIsoTag(handle, ref summary);
        }

        extension(Document document)
        {
            internal DataTable GetData(int first, bool dates, bool times, bool events) => ReportTables.Readings(document.Readings, first);
            internal DataTable DataList => ReportTables.Readings(document.Readings, 0);
            internal DataTable Statistics => ReportTables.Grid(document.LoggerStatisticsGrid);
            internal string GetDaySummaryDescription(bool unused) => MainForm.GetDescription(document);
        }

        extension(MultiDoc multidoc)
        {
            internal List<int> GetSensorIndexes() => multidoc.Documents.Select(d => (int)d.SensorIndex).ToList();
            internal string GetDateFormatMulti(MultiDoc doc, bool date, bool time) => InternalConstants.ChartOptions.DateFormat;
            internal bool IsElapsedMode => multidoc.GraphOptions.ShowElapsedTime;
        }
    }

    public partial class PrintPreview
    {
        // The preview's display options: the chart options of the user's profile.
        private ChartOptions ChartOptions => InternalConstants.ChartOptions;
        private PrintPreview rL => this;

        /// <summary>Prints the report the viewer holds (pages printed on loading leave it empty), then empties it.</summary>
        internal void PrintLoaded()
        {
            if (PrintReportView.ReportSource != null) new Telerik.Reporting.Processing.ReportProcessor().PrintReport(PrintReportView.ReportSource, MainForm.printerSettings);
            PrintReportView.ReportSource = null;
        }
    }
}

namespace DraveFen.DorveLia.Properties
{
    internal sealed partial class Settings
    {
        [UserScopedSetting, DefaultSettingValue("LT_LOGGER")]
        public DISPLAY_TIMEZONE DisplayTimeZone { get => (DISPLAY_TIMEZONE)this["DisplayTimeZone"]; set => this["DisplayTimeZone"] = value; }
    }
}
