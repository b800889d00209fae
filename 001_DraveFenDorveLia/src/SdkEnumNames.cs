// Names the device screens use for the SDK's enums: where the SDK has the value under another
// name the name points at it, otherwise it is a value of its own (C# 14 static extension members).
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal static class DEVICE_TYPE_Names
    {
        extension(DEVICE_TYPE)
        {
            public static DEVICE_TYPE DEV_TICTRIDENT => DEVICE_TYPE.TICT;
            public static DEVICE_TYPE DEV_TICTRIDENT_C => (DEVICE_TYPE)1201;
            public static DEVICE_TYPE DEV_ISOTAGTIDAL => DEVICE_TYPE.IS0TAG;
        }
    }
    internal static class ERROR_CODES_Names
    {
        extension(ERROR_CODES)
        {
            public static ERROR_CODES NO_LOGGER => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES NO_DEVICE => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES NO_USB_ADAPTER_INSERTED => ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            public static ERROR_CODES WARNING_NO_DATA => ERROR_CODES.NO_READINGS;
            public static ERROR_CODES WARNING_LOGGER_STOPPED => ERROR_CODES.STOPPED;
            public static ERROR_CODES WARNING_BATTERY_LOW => ERROR_CODES.BATTERY_LOW_NO_UPLOAD;
            public static ERROR_CODES ERROR_PASSWORD_REQUIRED => ERROR_CODES.PASSWORDREQUIRED;
            public static ERROR_CODES ERROR_COMMS_FAILED => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES ERROR_CONFIGURATION_FAILED => ERROR_CODES.DEVICE_CONFIGURATION;
            public static ERROR_CODES ERROR_NONE => ERROR_CODES.SUCCESS;
            public static ERROR_CODES ERROR_SUCCESS => ERROR_CODES.SUCCESS;
            public static ERROR_CODES INTERFACE_OPERATION_FAIL => ERROR_CODES.FAILURE;
            public static ERROR_CODES OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES NOT_INITIALIZED => ERROR_CODES.NO_SDK_MEMORY_ALLOCATED;
            public static ERROR_CODES INVALID_ERROR_CODE => ERROR_CODES.UNSPECIFIED_ERROR;
            public static ERROR_CODES INVALIED_PRODUCT_Type => ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            public static ERROR_CODES ERROR_UNKNOWN => ERROR_CODES.UNSPECIFIED_ERROR;
            public static ERROR_CODES NO_ERROR => ERROR_CODES.SUCCESS;
            public static ERROR_CODES ALL_OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES Success => ERROR_CODES.SUCCESS;
            public static ERROR_CODES LT_OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES LT_INTERFACE_IN_USE => ERROR_CODES.DEVICE_OPENED;
            public static ERROR_CODES E_COMPLETE => ERROR_CODES.SUCCESS;
            public static ERROR_CODES HARDWARE_FAILURE => ERROR_CODES.HARDWARE;
            public static ERROR_CODES E_USER_CANCELLED => ERROR_CODES.USER_EXIT;
            public static ERROR_CODES E_HARDWARE_LOGGER_NOT_FOUND => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES E_COMMUNICATIONS_ERROR => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES READ_FAILED => ERROR_CODES.READ_ERROR;
            public static ERROR_CODES NOT_CONFIGURABLE => ERROR_CODES.CONFIG_BLOCKED;
            public static ERROR_CODES LOW_BATTERY => ERROR_CODES.BATTERY_LOW_NO_UPLOAD;
            public static ERROR_CODES PARTIAL_READ => ERROR_CODES.FILE_TRUNCATED;
            public static ERROR_CODES LOGGER_NOT_FOUND => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES COMMS_FAILED => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES SDK_NOT_INITIALISED => ERROR_CODES.NO_SDK_MEMORY_ALLOCATED;
        }
    }
    internal static class LED_MODE_Names
    {
        extension(LED_MODE)
        {
            public static LED_MODE RED_GREEN_ON => LED_MODE.GREEN_RED_ALT;
            public static LED_MODE LED_ERROR => LED_MODE.RED;
            public static LED_MODE LED_OFF => LED_MODE.OFF;
            public static LED_MODE DETECT => LED_MODE.BLINK_GREEN;
            public static LED_MODE INITIAL_DETECT => LED_MODE.BLINK_GREEN;
            public static LED_MODE READY => LED_MODE.GREEN;
            public static LED_MODE CONLED_ON => LED_MODE.GREEN;
            public static LED_MODE LED_MODE_1HZ => LED_MODE.BLINK_GREEN;
            public static LED_MODE LED_MODE_OFF => LED_MODE.OFF;
            public static LED_MODE LED_MODE_2HZ => LED_MODE.BLINK_RED;
            public static LED_MODE FLASH_FIVE_TIMES => LED_MODE.BLINK_RED;
        }
    }
    internal static class INTERFACE_TYPE_Names
    {
        extension(INTERFACE_TYPE)
        {
            public static INTERFACE_TYPE UNKNOWN => INTERFACE_TYPE.UNDEFINED;
        }
    }
    internal static class DEVICE_FLAGS_Names
    {
        extension(DEVICE_FLAGS)
        {
            public static DEVICE_FLAGS DEVICE_FLAGS_RUN => DEVICE_FLAGS.LOGGING_CURRENTLY;
            public static DEVICE_FLAGS DEVICE_FLAGS_ACTIVE => DEVICE_FLAGS.LOGGING_CURRENTLY;
            public static DEVICE_FLAGS DEVICE_FLAGS_RUNPENDING => DEVICE_FLAGS.ENABLED_PRESTART;
            public static DEVICE_FLAGS POST_LAUNCHED => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS LT_TYPE_MASK => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS WIRELESS => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS GOOD_BATTERY_CHECK => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS INTRINSIC => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS BATTERY_WARNING => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS HasHumidity => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS HasExternalProbe => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS WirelessCapable => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS CloudLogger => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS HIGHER_CHANNEL => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS DEVSTATUS_ENABLED => DEVICE_FLAGS.LOGGING_CURRENTLY;
            public static DEVICE_FLAGS DEVSTATUS_FIRST_AL => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS DEVSTATUS_CIRCULARLOG => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS DEVSTATUS_TIMEONCE => (DEVICE_FLAGS)int.MinValue;
            public static DEVICE_FLAGS DEVSTATUS_HI_PROTECT => (DEVICE_FLAGS)int.MinValue;
        }
    }
    internal static class INTERFACE_STATUS_Names
    {
        extension(INTERFACE_STATUS)
        {
            public static INTERFACE_STATUS LOGGER_PRESENT => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS BUILD => INTERFACE_STATUS.INTERFACE_BOOTLOADED;
            public static INTERFACE_STATUS DEVICE_DETECTED => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS INTERFACE_STATUS_LOGGER_PRESENT => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS INTERFACE_STATUS_LOGGER_CHANGED => INTERFACE_STATUS.CHANGED;
        }
    }
    internal static class SENSOR_SCALE_Names
    {
        extension(SENSOR_SCALE)
        {
            public static SENSOR_SCALE ECO_FAHRENHEIT => SENSOR_SCALE.FAHRENHEIT;
        }
    }
    internal static class COMMPORT_TYPE_Names
    {
        extension(COMMPORT_TYPE)
        {
            public static COMMPORT_TYPE RS232 => COMMPORT_TYPE.SERIAL;
            public static COMMPORT_TYPE USBCDC => COMMPORT_TYPE.USB;
            public static COMMPORT_TYPE SEARCH_ALL => COMMPORT_TYPE.ALL;
        }
    }
}
