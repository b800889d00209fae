// Names the report and export files use for the SDK's enums (C# 14 static extension members, as in
// SdkEnumNames.cs): a name points at the SDK's value where the SDK has it under another name,
// otherwise it is a value of its own.
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal static class READING_ATTRIBUTES_ReportNames
    {
        extension(READING_ATTRIBUTES)
        {
            public static READING_ATTRIBUTES RESULT_INVALID_VALUE => READING_ATTRIBUTES.INVALID;
            public static READING_ATTRIBUTES RESULT_OVER_RANGE => READING_ATTRIBUTES.ABOVELIMIT;
            public static READING_ATTRIBUTES RESULT_UNDER_RANGE => READING_ATTRIBUTES.BELOWLIMIT;
            public static READING_ATTRIBUTES SENSOR0_START_REASON => READING_ATTRIBUTES.LOWTRIGGER;
            public static READING_ATTRIBUTES SENSOR1_START_REASON => READING_ATTRIBUTES.HIGHTRIGGER;
            public static READING_ATTRIBUTES SENSOR_EVENT => READING_ATTRIBUTES.EVENT_MARKED;
            public static READING_ATTRIBUTES SENSOR0_EVENT => READING_ATTRIBUTES.EVENT_PROBE_CHANGED;
            public static READING_ATTRIBUTES SAMPLE_RATE => READING_ATTRIBUTES.NOTVALIDATED;
        }
    }
    internal static class STATISTICS_TYPE_ReportNames
    {
        extension(STATISTICS_TYPE)
        {
            public static STATISTICS_TYPE SAMPLE_RATE => (STATISTICS_TYPE)1001;
            // Kinetic temperature statistics the documents ask for (Document.11); the SDK computes none of them.
            public static STATISTICS_TYPE MMKT => (STATISTICS_TYPE)1101;
            public static STATISTICS_TYPE KT => (STATISTICS_TYPE)1102;
            public static STATISTICS_TYPE HKT => (STATISTICS_TYPE)1103;
            public static STATISTICS_TYPE INST_LOGGED => (STATISTICS_TYPE)1104;
            public static STATISTICS_TYPE INST_MAX => (STATISTICS_TYPE)1105;
            public static STATISTICS_TYPE INST_MIN => (STATISTICS_TYPE)1106;
            public static STATISTICS_TYPE ALL_TIME => (STATISTICS_TYPE)1107;
            public static STATISTICS_TYPE LAST_YEAR => (STATISTICS_TYPE)1108;
            public static STATISTICS_TYPE LAST_30DAYS => (STATISTICS_TYPE)1109;
            public static STATISTICS_TYPE THC_SENSOR_TYPE => (STATISTICS_TYPE)1002;
            public static STATISTICS_TYPE BATTERY_LEVEL => (STATISTICS_TYPE)1003;
            public static STATISTICS_TYPE ISOTAG_TEMP_DEGREE_MINUTES_VERIFIED => (STATISTICS_TYPE)1004;
            public static STATISTICS_TYPE VERIFIED_CO2_TEMP => (STATISTICS_TYPE)1005;
            // The USB report's range choices (Document.Event_Report_Options): a day has no SDK name of its own.
            public static STATISTICS_TYPE USB_DAY_RANGE => (STATISTICS_TYPE)1006;
            public static STATISTICS_TYPE USB_CUSTOM_RANGE => STATISTICS_TYPE.CUSTOM;
            public static STATISTICS_TYPE USB_ALL_RANGE => STATISTICS_TYPE.ALL;
        }
    }
    internal static class ALARM_CONTROL_FLAG_ReportNames
    {
        extension(ALARM_CONTROL_FLAG)
        {
            public static ALARM_CONTROL_FLAG EnabledRecord => ALARM_CONTROL_FLAG.ENABLED;
        }
    }
    internal static class SENSOR_FLAGS_ReportNames
    {
        extension(SENSOR_FLAGS)
        {
            public static SENSOR_FLAGS UPPER_ALERT => SENSOR_FLAGS.HI_ALERT_TRIGGER;
            public static SENSOR_FLAGS LOWER_ALERT => SENSOR_FLAGS.LO_ALERT_TRIGGER;
            public static SENSOR_FLAGS PAUSE_ENABLED => (SENSOR_FLAGS)int.MinValue;
        }
    }
    internal static class ALERT_CONTROL_ReportNames
    {
        extension(ALERT_CONTROL)
        {
            public static ALERT_CONTROL UPPER_ALERT => ALERT_CONTROL.UPPER_ALARM;
            public static ALERT_CONTROL LOWER_ALERT => ALERT_CONTROL.LOWER_ALARM;
        }
    }
    internal static class LCONTROL_ReportNames
    {
        extension(LCONTROL)
        {
            public static LCONTROL PAUSE_DISABLED => LCONTROL.DISABLEPAUSEONUSB;
        }
    }
}
