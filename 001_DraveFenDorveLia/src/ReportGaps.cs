// Classes and names the report, print, export and certificate files call and the first commit lacks
// (issue 13), written from their callers. Names with no SDK value are values of their own.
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

    internal static class Utility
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
    internal static class DeviceTypes { internal const DEVICE_TYPE Cap_Humidity = (DEVICE_TYPE)1103; }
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
}

namespace DraveFen.DorveLia.Properties
{
    internal sealed partial class Settings
    {
        [UserScopedSetting, DefaultSettingValue("LT_LOGGER")]
        public DISPLAY_TIMEZONE DisplayTimeZone { get => (DISPLAY_TIMEZONE)this["DisplayTimeZone"]; set => this["DisplayTimeZone"] = value; }
    }
}
