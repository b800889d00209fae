/*
 * Defines enums for paper sizes, standard-deviation modes, log record columns, time formats, save
 * options and outcomes, device models, selected tabs and mark types, plus a chart cursor delegate.
 * Most are plain sequences starting at zero, while SAVE_TYPE and MARKTYPE are bit flags meant to
 * be combined. Several carry numbers that matter beyond their names. LOG_FIELDS uses fixed column
 * numbers with aliases and a separate block from 1001. MODEL keeps counting after its explicit
 * values, so reordering members changes the numbers that are stored or compared.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// NONE is 0, the value of an unset field. A1, A2 and A5 come last with values 8, 9 and 10, so
    /// numeric order is not size order.
    /// </summary>
    public enum PAPERSIZE
    {
        NONE,
        A3,
        A4,
        B4,
        B5,
        Letter,
        Legal,
        Executive,
        A1,
        A2,
        A5,
    }

    /// <summary>
    /// SAMPLE_BASED is 0, so an unset field means the sample-based mode.
    /// </summary>
    public enum STANDARD_DEVIATION
    {
        SAMPLE_BASED,
        POPULATION_BASED,
        ALL,
        AVG_ONLY
    }



    /// <summary>
    /// Columns 1 to 21 and 40 to 42 have names. Values 22 to 39 have none, so Enum.IsDefined
    /// returns false for them.
    /// </summary>
    internal enum LOG_FIELDS
    {
        column_date = 1,
        column_time = 2,
        column_logger_id = 3,
        column_user_id = 4,
        column_enable_prestart = 5,
        column_wrap_memory = 6,
        column_start_method = 7,
        column_log_duration = 8,
        column_log_interval = 9,
        column_log_count = 10,
        column_start_delay = 11,
        column_lower_alerts = 12,
        column_upper_alerts = 13,
        column_consec_alert_delay = 14,
        column_non_consec_alert_delay = 15,
        column_latch_alert = 16,
        column_clear_alert = 17,
        column_configure_password = 18,
        column_download_password = 19,
        column_product_model = 20,
        column_active_enabled = 21,
        column_prestart_log_count = 40,
        column_started_log_count = 41,
        column_filename = 42,
        // the names ExportFormat's operations log uses
        DATE = column_date, TIME = column_time, DEVICE_SERIAL_NUMBER = column_logger_id, DEVICE_MODEL = column_product_model,
        /// <summary>
        /// Each alias shares its column's value, so converting a value such as 1 to a name may give
        /// either column_date or DATE.
        /// </summary>
        DEVICE_STATE = column_active_enabled, LOG_INTERVAL = column_log_interval, LOGGING_DURATION = column_log_duration,
        READINGS = column_log_count, LOGGER_START_DELAY = column_start_delay, ALERT_T_LO = column_lower_alerts,
        /// <summary>
        /// FIRST_AL starts a block at 1001, and the names after it count up by one to
        /// HARDWARE_REVISION at 1012, well clear of the column numbers.
        /// </summary>
        ALERT_T_HI = column_upper_alerts, FILE_NAME = column_filename, FIRST_AL = 1001, STOP_MODE, DEVICE_REC_LIMIT_T_HI,
        DEVICE_REC_LIMIT_T_LO, DEVICE_REC_LIMIT_H_HI, DEVICE_REC_LIMIT_H_LO, LOGGER_TIMEONCE, HI_PROTECT, DEVICE_TAG,
        LOGGER_PAUSE, BATTERY_LEVEL, HARDWARE_REVISION
    }
    /// <summary>
    /// DEFAULT is 0, the value an unset field holds.
    /// </summary>
    public enum TIME_FORMAT
    {
        DEFAULT,
        CUSTOM,
        HOUR12,
        HOUR24,
        MINUTES,
        IS_o,
        IS_i
    }

    [Flags]
    public enum SAVE_TYPE
    {
        /// <summary>
        /// UNDEFINED is 0, and HasFlag(UNDEFINED) is true for every value.
        /// </summary>
        UNDEFINED = 0,
        LTD = 0x0001,
        LTDX = 0x0002,
        /// <summary>
        /// BOTH is its own bit, 0x0004, not LTD | LTDX (0x0003). A test for BOTH therefore does not
        /// match a value that holds just those two bits.
        /// </summary>
        BOTH = 0x0004,
        COMPATIBLE = 0x0008,
        SAVE_TYPE_JUST_AS_IMAGE = 0x0010,
        GRAPH = 0x0020,
        TABLE = 0x0040,
        OBSFILE = 0x0080,
        ST_CSV = 0x0100,
        ST_XML = 0x0200
    }

    public enum SAVE_RESULT
    {
        /// <summary>
        /// UNDEFINED is 0, so a result that was never set is neither SAVED nor CANCELED.
        /// </summary>
        UNDEFINED =0,
        SAVED = 1,
        NOTSAVED = 2,
        CANCELED = 3
    }
    /// <summary>
    /// Exature the full product set
    /// This is the full definition but not all different model can
    /// be produced by Analyzer 3
    /// </summary>
    public enum MODEL
    {
        Unspecified = 0,
        TRIX_TREX = 1,
        HAXO = 2,
        SRIC = 3,
        TRIL_SRIL = 4,
        TRID_TRED = 5,
        USRIC8 = 6,
        USRIC4 = 7,
        UTRIX = 8,
        UTRID = 9,
        UTRIXM = 10,
        USRICM = 11,
        TRID_TRED_16 = 12,
        TREL = 13,
        UTRED30=14,
        TREL30 = 15,
        UHADO = 16,
        USRID = 17,
        UTRED =18,
        USRID16Wx = 19,
        UTREL = 20,
        UTREL30=21,
        UTRID30_16M = 22,
        UTRED30_16M = 23,
        TRED30_16U = 24,
        TREL30_16U = 25,
        /// <summary>
        /// The model names after UTRIL take no explicit values and continue from 26, so LT5000 is
        /// 27 and UNSUPPORTED is 53. Inserting a name among them shifts every later number.
        /// </summary>
        UTRIL  = 26,
        // The device screens' model names (BaseProfiles).
        LT5000, LT500P, LT8000, LT8005, LT8500, LT8500P, LTAEV20, LTAN, LTA_2, LTBI, LTBIV20, LTDA, LTDAV20, LTDP, LTDT, LTDTV20,
        LTEH, LTEV20, LTHP, LTHP_Plus, LTI, LTIEV20, LTI_Plus, LTRH, LTRHD, LTU1, UNSUPPORTED
    }

    public enum SELECTEDTAB
    {
        NONE,
        REPORT,
        CHART,
        DATA,
        SUMMARY,
        DAYSUMMARY,
        DAYCHART,
        LIVEVIEWDOCUMENT,
        FFTDOCUMENT

    }



    [Flags]
    public enum MARKTYPE {
        /// <summary>
        /// The low byte holds eight single-bit kinds that combine: for example, TEMPERATURE |
        /// UPPERALARM is 0x41, or 65.
        /// </summary>
        NONE            = 0b_0000_0000,
        TEMPERATURE     = 0b_0000_0001,
        INSPECTION      = 0b_0000_0010,
        DOWNLOAD        = 0b_0000_0100,
        PAUSE           = 0b_0000_1000,
        HUMIDITY        = 0b_0001_0000,
        INVALID         = 0b_0010_0000,
        UPPERALARM      = 0b_0100_0000,
        LOWERALARM      = 0b_1000_0000,
        // Marks the options window edits (one each, from 0x100 on).
        SELECT = 1 << 8, RECORDPOINT = 1 << 9, APPMARK = 1 << 10, SENSORMARK = 1 << 11, LTOMARK = 1 << 12, PLOTMARK = 1 << 13,
        BEGSTRMARK = 1 << 14, ENDSTRMARK = 1 << 15, SmartMarker = 1 << 16, CallOut = 1 << 17, Alarm = 1 << 18, Min = 1 << 19,
        Max = 1 << 20, Start = 1 << 21, HighAlarm = 1 << 22, SecondHighAlarm = 1 << 23, LowAlarm = 1 << 24,
    };

    
}

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// This is declared in the charting library's namespace, so code there, or code importing it,
    /// sees it without a DraveFen using. Handlers receive two doubles and return nothing.
    /// </summary>
    public delegate void CursorPositionChanged(double x, double y);
}
