// Names the document files use for the SDK's enums (C# 14 static extension members, as in
// SdkEnumNames.cs): a name points at the SDK's value where the SDK has it under another name,
// otherwise it is a value of its own. READING_ATTRIBUTES uses all 32 bits, so its names all point
// at the nearest SDK flag.
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal static class READING_ATTRIBUTES_DocumentNames
    {
        extension(READING_ATTRIBUTES)
        {
            public static READING_ATTRIBUTES NO_DATA => READING_ATTRIBUTES.RDNG_NO_DATA;
            public static READING_ATTRIBUTES UPPER_ALARM => READING_ATTRIBUTES.ABOVEALERT;
            public static READING_ATTRIBUTES LOWER_ALARM => READING_ATTRIBUTES.BELOWALERT;
            public static READING_ATTRIBUTES ABOVE_LIMIT => READING_ATTRIBUTES.ABOVELIMIT;
            public static READING_ATTRIBUTES BELOW_LIMIT => READING_ATTRIBUTES.BELOWLIMIT;
            public static READING_ATTRIBUTES PAUSED => READING_ATTRIBUTES.EVENT_PAUSED;
            public static READING_ATTRIBUTES LOG_PAUSED => READING_ATTRIBUTES.EVENT_USB_PAUSED;
            public static READING_ATTRIBUTES DOWNLOADED => READING_ATTRIBUTES.EVENT_DOWNLOAD;
            public static READING_ATTRIBUTES SET_CLOCK => READING_ATTRIBUTES.EVENT_TIME_CHANGED;
            public static READING_ATTRIBUTES MINMAX_CLEARED => READING_ATTRIBUTES.EVENT_MINMAX_CLEAR;
            public static READING_ATTRIBUTES MARK_USER => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES MARK_BUTTON => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES INSPECTION => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES INSPECTED => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES INSERTED_MARKER => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES TEMPERATURE_MARKED => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES HUMIDITY_MARKED => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES END_OF_LOG => READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON;
            public static READING_ATTRIBUTES AUTO_END => READING_ATTRIBUTES.RECORDING_ENDED_BY_FILTERS;
            public static READING_ATTRIBUTES DELAY_EXPIRED => READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START;
            public static READING_ATTRIBUTES START_DELAY => READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START;
            public static READING_ATTRIBUTES DELETED => READING_ATTRIBUTES.RESERVED_NOT_READING;
            public static READING_ATTRIBUTES EVENT => READING_ATTRIBUTES.RESERVED_NOT_READING;
            public static READING_ATTRIBUTES CHART_EVENT => READING_ATTRIBUTES.RESERVED_NOT_READING;
            public static READING_ATTRIBUTES SET_ALARM_LOCKED => READING_ATTRIBUTES.RDNG_RETURN_ALM;
            public static READING_ATTRIBUTES SET_ALARM_UNLOCKED => READING_ATTRIBUTES.RDNG_RET_RETURN_ALM;
            public static READING_ATTRIBUTES LIGHT_ALARM => READING_ATTRIBUTES.LIGHT_ON;
            public static READING_ATTRIBUTES MOVEMENT_ALARM => READING_ATTRIBUTES.SENSOR_GLITCH;
            public static READING_ATTRIBUTES POWER_RESET => READING_ATTRIBUTES.SENSOR_DISCONNECT;
            public static READING_ATTRIBUTES BATTERY_LOW => READING_ATTRIBUTES.NOTVALIDATED;
            public static READING_ATTRIBUTES EXCEEDED_RECORD_LIMIT => READING_ATTRIBUTES.OUT_OF_RANGE;
            public static READING_ATTRIBUTES EXCEEDED_MEMORY_LIMIT => READING_ATTRIBUTES.OUT_OF_RANGE;
            public static READING_ATTRIBUTES IBL_THRESHOLD => READING_ATTRIBUTES.LOWTRIGGER;
            public static READING_ATTRIBUTES SHORT_TERM => READING_ATTRIBUTES.HIGHTRIGGER;
            public static READING_ATTRIBUTES LONG_TERM => READING_ATTRIBUTES.LOWTRIGGER;
            public static READING_ATTRIBUTES MKT => READING_ATTRIBUTES.RDNG_USED;
            public static READING_ATTRIBUTES LOG_ENABLED => READING_ATTRIBUTES.RECORD_TYPE_LIVE_READING;
        }
    }
    internal static class EXTRA_FLAGS_DocumentNames
    {
        extension(EXTRA_FLAGS)
        {
            public static EXTRA_FLAGS IS_ANALYZER_FILE => (EXTRA_FLAGS)(1L << 61);
            public static EXTRA_FLAGS NoCalCertificate => (EXTRA_FLAGS)(1L << 62);
            public static EXTRA_FLAGS EF_HBT_SKIP => (EXTRA_FLAGS)(1L << 52);
            public static EXTRA_FLAGS TEMP_8050 => (EXTRA_FLAGS)(1L << 51);
        }
    }
    internal static class DEVICE_FLAGS_DocumentNames
    {
        extension(DEVICE_FLAGS)
        {
            public static DEVICE_FLAGS DAYLIGHT_SAVING => DEVICE_FLAGS.TIMEZONE_DAYLIGHT;
        }
    }
    internal static class READING_FLAGS_DocumentNames
    {
        extension(READING_FLAGS)
        {
            public static READING_FLAGS CalFactors => READING_FLAGS.RECALIBRATED_READINGS;
            public static READING_FLAGS INTERVAL_MARKERS => (READING_FLAGS)32;
            public static READING_FLAGS EVENT_MARKERS => (READING_FLAGS)64;
        }
    }
    internal static class DACONTROL_FLAGS_DocumentNames
    {
        extension(DACONTROL_FLAGS)
        {
            public static DACONTROL_FLAGS DACONTROL_NO_DEC_PT => (DACONTROL_FLAGS)(1 << 30);
            public static DACONTROL_FLAGS DACF_NetworkIsWPA => (DACONTROL_FLAGS)int.MinValue;
        }
    }
    internal static class WIFI_AUTH_METHOD_DocumentNames
    {
        extension(WIFI_AUTH_METHOD)
        {
            public static WIFI_AUTH_METHOD WIFI_AUTH_NONE => WIFI_AUTH_METHOD.OPEN;
            public static WIFI_AUTH_METHOD WIFI_AUTH_WPA2PSK => WIFI_AUTH_METHOD.WPA2_PSK;
        }
    }
    internal static class SENSOR_SCALE_DocumentNames
    {
        extension(SENSOR_SCALE)
        {
            public static SENSOR_SCALE TEMPERATURE => SENSOR_SCALE.CELSIUS;
            public static SENSOR_SCALE UNKNOWN => SENSOR_SCALE.USERDEFINED;
        }
    }
    internal static class ERROR_CODES_DocumentNames
    {
        extension(ERROR_CODES)
        {
            public static ERROR_CODES LTERR_SUCCESS => ERROR_CODES.SUCCESS;
            public static ERROR_CODES EBADID => ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            public static ERROR_CODES EBADMEMFILE => ERROR_CODES.CORRUPT_DATA;
            public static ERROR_CODES EFILECORRUPT => ERROR_CODES.FILE_CHECKSUM_ERROR;
            public static ERROR_CODES EFILEOPEN => ERROR_CODES.FILE_OPEN;
            public static ERROR_CODES EFILESTREAM => ERROR_CODES.ERROR_INVALID_STREAM;
            public static ERROR_CODES EPARAMINVALID => ERROR_CODES.INVALID_PARAMETER;
            public static ERROR_CODES EEXPIREDTEMP => ERROR_CODES.USE_EXPIRED;
            public static ERROR_CODES LTERR_DIR_DOESNT_EXIST => ERROR_CODES.CREATE_FOLDER;
            public static ERROR_CODES LTERR_USING_NETWORK_PATH => (ERROR_CODES)(2001);
            public static ERROR_CODES LT_CAL_CERT_DATA_NOT_FOUND => (ERROR_CODES)(2002);
            public static ERROR_CODES ERROR_XL30_SAVE_TO_XML_TRIGGER_CATEGORY => (ERROR_CODES)(2003);
        }
    }
}
