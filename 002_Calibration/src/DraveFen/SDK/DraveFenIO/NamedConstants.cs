using System;

namespace DraveFen.SDK.DraveFenIO
{
    // More named constants of the SDK, written from their callers. Values a name states (FIRMWARE_11
    // is 11, IOC.TWO is 2, a day has 86400 seconds) are given; values the project does not hold are 0.

    internal static class FIRMWARE
    {
        internal const byte FIRMWARE_11 = 11, FIRMWARE_12 = 12, FIRMWARE_16 = 16, FIRMWARE_18 = 18, FIRMWARE_19 = 19,
            FIRMWARE_20 = 20, FIRMWARE_22 = 22, FIRMWARE_23 = 23, FIRMWARE_24 = 24;
    }

    internal static class PRODUCT_VERSION
    {
        internal const ushort LEVEL_30 = 30, LEVEL_31 = 31, LEVEL_57 = 57, LEVEL_3010 = 3010, LEVEL_3020 = 3020;
    }

    internal static class IOC
    {
        internal const int ZERO = 0, ONE = 1, TWO = 2, SIX = 6, TEN = 10, DEVICE_NOT_SET = 0;
        internal const char APOSTROPHE = '\'';
        internal const string OPEN_PARENTHESIS = "(", CLOSE_PARENTHESIS = ")",
            SPORTS_DATA_FILE_DATE_RECORD_SEPARATOR = ",,", HEADER_DEFAULT = "HEADER_DEFAULT";
    }

    internal static class MessageStrings
    {
        internal const string MSG3902 = "MSG3902", MSG5421 = "MSG5421", MSG6526 = "MSG6526", MSG6579 = "MSG6579",
            MSG6657 = "MSG6657", MSG6752 = "MSG6752", MSG6843 = "MSG6843", MSG6930 = "MSG6930";
    }

    internal static class Scales { internal const int SENSOR_TEMP = 0; }

    internal static class EepromValues
    {
        internal const int DRAVEFEN_SETTINGS_PAGE = 0, DRAVEFEN_CONFIG_BASE = 0, DRAVEFEN_LOG_BASE = 0, FLAG_BLOCK_SIZE = 0;
    }

    internal static class Time
    {
        internal const uint SECONDS_IN_DAY = 86400, INVALID_DELAY = uint.MaxValue;
    }

    internal static class LoggingStatus
    {
        internal const byte LOGGERSTATUS19_MASK = 0, LOGGING_DONE_AND_ALARM_OCCURRED_19 = 0, LOGGING_ABORTED_AND_ALARM_OCCURRED_19 = 0;
    }

    internal static class DataFlags64_t { internal const int LOGGER_STOPTIME_VALUE = 0, READ_ONCE_AND_DELAY_ACTIVE = 0; }
    internal static class DraveFenV3SettingsIndex { internal const int DRAVEFEN_DEVICE_ID = 0, LOGGER_STATUS = 0; }
    internal static class DraveFenV3SettingsLength { internal const int DRAVEFEN_DEVICE_ID = 0; }
    internal static class ChipType { internal const Calibration.ModeKind LTH_FTDI2244 = 0; }
    internal static class DataType { internal const DEVICE_TYPE Pressure = 0; }
    internal static class DraveFenDeviceModel { internal const DEVICE_TYPE TBI = 0; }
    internal static class Devices { internal const DEVICE_TYPE Express = 0; }
    internal static class LTD { internal const DEVICE_TYPE FridgeTag2 = 0; }
    internal static class DeviceModels { internal const DEVICE_TYPE NOT_SUPPORTED = 0; }
    internal static class DevicesSpecs { internal const int MAX_CHANNELS = 0, MAX_NUM_OF_READINGS = 0; }
    internal static class Variations { internal const ushort Standard = 0; }
    internal static class SDKDefines { internal const ushort FACTORY_FIRMWARE_VERSION = 0; }
    internal static class Express { internal const uint EXPRESS_DATA_LOGGER_MULTI_MEASUREMENT_DATA_SEGMENT = 0; }

    internal static class nanoTag
    {
        internal const int NANO_CALIB_SCALES_NOT_AVAILABLE = 0, NANO_CALIB_SCALES_NUM = 0, NANOTAG_PRODUCT_CODE = 0,
            NANOTAG_TYPE_ANALOG_EXTENDED = 0, EXPRESS_DATA_LOGGER_MULTI_MEASUREMENT_FIRMWARE_SUPPORT = 0;
    }

    internal static class PRODUCT_DETAILS
    {
        internal const int SDK_MEMORY_ALLOCATED_DEFAULT = 0, SDK_MEMORY_BLOCKCOUNT_DEFAULT = 0;
        internal const double TRIDDAY_PERIOD_MAX_TEMP_DEFAULT = 0, TRIDDAY_PERIOD_MIN_TEMP_DEFAULT = 0;
        internal const int TRIDDAY_DURATION_ABOVE_UPPER_ALERT_DEFAULT = 0, TRIDDAY_DURATION_BELOW_LOWER_ALERT_DEFAULT = 0,
            TRIDDAY_PERIOD_MAX_ATTRIBUTE_DEFAULT = 0, TRIDDAY_PERIOD_MIN_ATTRIBUTE_DEFAULT = 0;
        internal const int TRIDDAY_LOWER_ALARM_TRIGGERED_DEFAULT = 0, TRIDDAY_UPPER_ALARM_TRIGGERED_DEFAULT = 0;
    }

    internal static class ALERT_ID { internal const int ALERT_ID_1 = 0, ALERT_ID_2 = 1; }
    internal static class PRODUCT_CODES { internal const ushort PRODUCT_NET_CSV62 = 0, PRODUCT_NET_CSV62_WET = 0; }
    internal static class CommAbstract { internal const double VALUE_TRANSMITTED_WHEN_TEMPERATURE_ERROR = 0; }

    internal static class DraveFenUtilities
    {
        internal static class Strings { internal const string C_SERVICE_NAME = "C_SERVICE_NAME", UninstallSubkey = "UninstallSubkey"; }
    }

    internal static class SW_CONSTANTS
    {
        // Windows locale IDs, as in the public PDF_LANGUAGE (en-GB 2057 has no entry there).
        internal static class PDF_LANGUAGE
        {
            internal const uint LANGUAGE_US = (uint)global::DraveFen.SDK.DraveFenIO.PDF_LANGUAGE.ENGLISH, LANGUAGE_UK = 2057, LANGUAGE_FR = (uint)global::DraveFen.SDK.DraveFenIO.PDF_LANGUAGE.FRENCH,
                LANGUAGE_DE = (uint)global::DraveFen.SDK.DraveFenIO.PDF_LANGUAGE.GERMAN, LANGUAGE_ES = (uint)global::DraveFen.SDK.DraveFenIO.PDF_LANGUAGE.SPANISH;
        }
    }
}

namespace Calibration
{
    internal static class SDKHelpers { internal const int Daylight = 0, DaylightSavings = 0; }
    internal static class ProtocolTimings { internal static readonly DateTime BaseTimestamp = new DateTime(2000, 1, 1); }
}
