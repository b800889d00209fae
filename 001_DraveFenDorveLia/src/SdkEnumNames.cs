// Names the device screens use for the SDK's enums: where the SDK has the value under another
// name the name points at it, otherwise it is a value of its own (C# 14 static extension members).
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal static class DEVICE_TYPE_Names
    {
        extension(DEVICE_TYPE)
        {
            public static DEVICE_TYPE DraveFen_NONE => (DEVICE_TYPE)(1001);
            public static DEVICE_TYPE LT50_MODEL => (DEVICE_TYPE)(1002);
            public static DEVICE_TYPE LT51_MODEL => (DEVICE_TYPE)(1003);
            public static DEVICE_TYPE RNTE105_MODEL => (DEVICE_TYPE)(1004);
            public static DEVICE_TYPE ALRTHTMP5_MODEL => (DEVICE_TYPE)(1005);
            public static DEVICE_TYPE TRIPPOD_MODEL => (DEVICE_TYPE)(1006);
            public static DEVICE_TYPE DraveFen_HAPI1 => (DEVICE_TYPE)(1007);
            public static DEVICE_TYPE DraveFen_HAPI1_2 => (DEVICE_TYPE)(1008);
            public static DEVICE_TYPE DraveFen_HAPI2 => (DEVICE_TYPE)(1009);
            public static DEVICE_TYPE HF125_MODEL => (DEVICE_TYPE)(1010);
            public static DEVICE_TYPE DraveFen_DIAGNOSIS => (DEVICE_TYPE)(1011);
            public static DEVICE_TYPE UTR_MODEL => (DEVICE_TYPE)(1012);
            public static DEVICE_TYPE LTR_MODEL => (DEVICE_TYPE)(1013);
            public static DEVICE_TYPE LT100_MODEL => (DEVICE_TYPE)(1014);
            public static DEVICE_TYPE LTI_MODEL => (DEVICE_TYPE)(1015);
            public static DEVICE_TYPE LR3_MODEL => (DEVICE_TYPE)(1016);
            public static DEVICE_TYPE DraveFen_HAPI3 => (DEVICE_TYPE)(1017);
            public static DEVICE_TYPE RN2483_MODEL => (DEVICE_TYPE)(1018);
            public static DEVICE_TYPE RN2903_MODEL => (DEVICE_TYPE)(1019);
            public static DEVICE_TYPE RNEGRH_MODEL => (DEVICE_TYPE)(1020);
            public static DEVICE_TYPE RNCO2_MODEL => (DEVICE_TYPE)(1021);
            public static DEVICE_TYPE RNAQP_MODEL => (DEVICE_TYPE)(1022);
            public static DEVICE_TYPE RNEGT_MODEL => (DEVICE_TYPE)(1023);
            public static DEVICE_TYPE RNPA_MODEL => (DEVICE_TYPE)(1024);
            public static DEVICE_TYPE RNMINI_MODEL => (DEVICE_TYPE)(1025);
            public static DEVICE_TYPE RNUTC_MODEL => (DEVICE_TYPE)(1026);
            public static DEVICE_TYPE RNGP_MODEL => (DEVICE_TYPE)(1027);
            public static DEVICE_TYPE RNSIM_MODEL => (DEVICE_TYPE)(1028);
            public static DEVICE_TYPE DraveFen_AQ => (DEVICE_TYPE)(1029);
            public static DEVICE_TYPE DraveFen_AC100 => (DEVICE_TYPE)(1030);
            public static DEVICE_TYPE DraveFen_AC101 => (DEVICE_TYPE)(1031);
            public static DEVICE_TYPE DraveFen_AC5 => (DEVICE_TYPE)(1032);
            public static DEVICE_TYPE DraveFen_QCS => (DEVICE_TYPE)(1033);
            public static DEVICE_TYPE DraveFen_T => (DEVICE_TYPE)(1034);
            public static DEVICE_TYPE DEVICE_TYPE_UNKNOWN => (DEVICE_TYPE)(1035);
            public static DEVICE_TYPE DEVICE_TYPE_Q30 => (DEVICE_TYPE)(1036);
            public static DEVICE_TYPE DEVICE_TYPE_UTRED => (DEVICE_TYPE)(1037);
            public static DEVICE_TYPE DEVICE_TYPE_UTREL => (DEVICE_TYPE)(1038);
            public static DEVICE_TYPE DEVICE_TYPE_TRED => (DEVICE_TYPE)(1039);
            public static DEVICE_TYPE DEVICE_TYPE_UTRIX => (DEVICE_TYPE)(1040);
            public static DEVICE_TYPE DEVICE_TYPE_LTI => (DEVICE_TYPE)(1041);
            public static DEVICE_TYPE BOTH => (DEVICE_TYPE)(1042);
            public static DEVICE_TYPE EEE => (DEVICE_TYPE)(1043);
            public static DEVICE_TYPE Sample => (DEVICE_TYPE)(1044);
            public static DEVICE_TYPE Humidity_Sample => (DEVICE_TYPE)(1045);
            public static DEVICE_TYPE Sample_2_3 => (DEVICE_TYPE)(1046);
            public static DEVICE_TYPE Sample_maginal => (DEVICE_TYPE)(1047);
            public static DEVICE_TYPE Sample_2_3_new => (DEVICE_TYPE)(1048);
            public static DEVICE_TYPE TP_2_3_Contact => (DEVICE_TYPE)(1049);
            public static DEVICE_TYPE Sample_2_3_New => (DEVICE_TYPE)(1050);
            public static DEVICE_TYPE TP => (DEVICE_TYPE)(1051);
            public static DEVICE_TYPE TP_1_1_2 => (DEVICE_TYPE)(1052);
            public static DEVICE_TYPE TP_2_3 => (DEVICE_TYPE)(1053);
            public static DEVICE_TYPE TPH_2_3 => (DEVICE_TYPE)(1054);
            public static DEVICE_TYPE TP_2_3_new => (DEVICE_TYPE)(1055);
            public static DEVICE_TYPE TPH_2_3_new => (DEVICE_TYPE)(1056);
            public static DEVICE_TYPE TP_2_3_New => (DEVICE_TYPE)(1057);
            public static DEVICE_TYPE TPH_2_3_New => (DEVICE_TYPE)(1058);
            public static DEVICE_TYPE TPH_1_1_2 => (DEVICE_TYPE)(1059);
            public static DEVICE_TYPE TPH => (DEVICE_TYPE)(1060);
            public static DEVICE_TYPE TP_Sample => (DEVICE_TYPE)(1061);
            public static DEVICE_TYPE TP_Standard => (DEVICE_TYPE)(1062);
            public static DEVICE_TYPE TP_Contact => (DEVICE_TYPE)(1063);
            public static DEVICE_TYPE TPH_LCD => (DEVICE_TYPE)(1064);
            public static DEVICE_TYPE DraveFen_HAL_RHT => (DEVICE_TYPE)(1065);
            public static DEVICE_TYPE Humidity => (DEVICE_TYPE)(1066);
            public static DEVICE_TYPE TP_LD => (DEVICE_TYPE)(1067);
            public static DEVICE_TYPE LDR => (DEVICE_TYPE)(1068);
            public static DEVICE_TYPE LDR_Marginal => (DEVICE_TYPE)(1069);
            public static DEVICE_TYPE TP_LIR_1 => (DEVICE_TYPE)(1070);
            public static DEVICE_TYPE TP_L => (DEVICE_TYPE)(1071);
            public static DEVICE_TYPE TP_LD_standard => (DEVICE_TYPE)(1072);
            public static DEVICE_TYPE TP_LD_NTC => (DEVICE_TYPE)(1073);
            public static DEVICE_TYPE Mx1x_mA => (DEVICE_TYPE)(1074);
            public static DEVICE_TYPE TP_Voltage_0to3V => (DEVICE_TYPE)(1075);
            public static DEVICE_TYPE Mx1x_010V => (DEVICE_TYPE)(1076);
            public static DEVICE_TYPE TP_X => (DEVICE_TYPE)(1077);
            public static DEVICE_TYPE TP_X_1_2 => (DEVICE_TYPE)(1078);
            public static DEVICE_TYPE TP_X_DPDT => (DEVICE_TYPE)(1079);
            public static DEVICE_TYPE TP_X_1_1_2 => (DEVICE_TYPE)(1080);
            public static DEVICE_TYPE TP_NTC => (DEVICE_TYPE)(1081);
            public static DEVICE_TYPE LDR_3 => (DEVICE_TYPE)(1082);
            public static DEVICE_TYPE TP_N => (DEVICE_TYPE)(1083);
            public static DEVICE_TYPE TP_DDDT => (DEVICE_TYPE)(1084);
            public static DEVICE_TYPE TPO_2_3 => (DEVICE_TYPE)(1085);
            public static DEVICE_TYPE TP_2_3_redchip => (DEVICE_TYPE)(1086);
            public static DEVICE_TYPE Mx1x_010V_2_3 => (DEVICE_TYPE)(1087);
            public static DEVICE_TYPE Mx1x_mA_2_3 => (DEVICE_TYPE)(1088);
            public static DEVICE_TYPE TP_NTC_2_3 => (DEVICE_TYPE)(1089);
            public static DEVICE_TYPE TP_Voltage_0to3V_2_3 => (DEVICE_TYPE)(1090);
            public static DEVICE_TYPE LDR_3_2_3 => (DEVICE_TYPE)(1091);
            public static DEVICE_TYPE TP_DPDT => (DEVICE_TYPE)(1092);
            public static DEVICE_TYPE USB => (DEVICE_TYPE)(1093);
            public static DEVICE_TYPE UNKNOWN => (DEVICE_TYPE)(1094);
            public static DEVICE_TYPE HIGH_G => (DEVICE_TYPE)(1095);
            public static DEVICE_TYPE TEMPTALE_4_GP => (DEVICE_TYPE)(1096);
            public static DEVICE_TYPE NIL => (DEVICE_TYPE)(1097);
            public static DEVICE_TYPE UPCC_T2 => (DEVICE_TYPE)(1098);
            public static DEVICE_TYPE PDF_S4 => (DEVICE_TYPE)(1099);
            public static DEVICE_TYPE PDF_S3 => (DEVICE_TYPE)(1100);
            public static DEVICE_TYPE HAZCHECK_HUMIDITY => (DEVICE_TYPE)(1101);
            public static DEVICE_TYPE HAZCHECK_TEMPERATURE => (DEVICE_TYPE)(1102);
            public static DEVICE_TYPE DEVICE_NONE => (DEVICE_TYPE)(1103);
            public static DEVICE_TYPE Bluetooth => (DEVICE_TYPE)(1104);
            public static DEVICE_TYPE None => (DEVICE_TYPE)(1105);
            public static DEVICE_TYPE TP_TPH => (DEVICE_TYPE)(1106);
            public static DEVICE_TYPE Cap_Humidity => (DEVICE_TYPE)(1107);
        }
    }
    internal static class ERROR_CODES_Names
    {
        extension(ERROR_CODES)
        {
            public static ERROR_CODES LOGGER_PROBLEM => (ERROR_CODES)(1001);
            public static ERROR_CODES NO_LOGGER => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES NO_DEVICE => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES INSUFFICIENT_DATASET => (ERROR_CODES)(1002);
            public static ERROR_CODES ERROR_NO_TAGS_FOUND => (ERROR_CODES)(1003);
            public static ERROR_CODES ERR_SETTING_CLOCK => (ERROR_CODES)(1004);
            public static ERROR_CODES ERR_BUFFER_TOO_SMALL => (ERROR_CODES)(1005);
            public static ERROR_CODES NEW_LOGGER => (ERROR_CODES)(1006);
            public static ERROR_CODES NO_USB_ADAPTER_INSERTED => ERROR_CODES.NO_DRAVEFEN_ATTACHED;
            public static ERROR_CODES WARNING_NO_DATA => ERROR_CODES.NO_READINGS;
            public static ERROR_CODES WARNING_NOT_STARTED => (ERROR_CODES)(1007);
            public static ERROR_CODES WARNING_LOGGER_STOPPED => ERROR_CODES.STOPPED;
            public static ERROR_CODES WARNING_BATTERY_LOW => ERROR_CODES.BATTERY_LOW_NO_UPLOAD;
            public static ERROR_CODES WARNING_CLOCK_ERROR => (ERROR_CODES)(1008);
            public static ERROR_CODES ERROR_PASSWORD_REQUIRED => ERROR_CODES.PASSWORDREQUIRED;
            public static ERROR_CODES ERROR_COMMS_FAILED => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES ERROR_CONFIGURATION_FAILED => ERROR_CODES.DEVICE_CONFIGURATION;
            public static ERROR_CODES ERROR_LOGGER_RUNNING => (ERROR_CODES)(1009);
            public static ERROR_CODES TEST_CODE => (ERROR_CODES)(1010);
            public static ERROR_CODES ERROR_NONE => ERROR_CODES.SUCCESS;
            public static ERROR_CODES ERROR_SUCCESS => ERROR_CODES.SUCCESS;
            public static ERROR_CODES INTERFACE_OPERATION_FAIL => ERROR_CODES.FAILURE;
            public static ERROR_CODES OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES NOT_INITIALIZED => ERROR_CODES.NO_SDK_MEMORY_ALLOCATED;
            public static ERROR_CODES TOO_COLD => (ERROR_CODES)(1011);
            public static ERROR_CODES TOO_HOT => (ERROR_CODES)(1012);
            public static ERROR_CODES INVALID_ERROR_CODE => ERROR_CODES.UNSPECIFIED_ERROR;
            public static ERROR_CODES INVALIED_PRODUCT_Type => ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND;
            public static ERROR_CODES ERROR_UNKNOWN => ERROR_CODES.UNSPECIFIED_ERROR;
            public static ERROR_CODES NO_ERROR => ERROR_CODES.SUCCESS;
            public static ERROR_CODES ALL_OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES RESTRICTED_FILE_NAME => (ERROR_CODES)(1013);
            public static ERROR_CODES Success => ERROR_CODES.SUCCESS;
            public static ERROR_CODES LT_OK => ERROR_CODES.SUCCESS;
            public static ERROR_CODES LT_INTERFACE_IN_USE => ERROR_CODES.DEVICE_OPENED;
            public static ERROR_CODES E_COMPLETE => ERROR_CODES.SUCCESS;
            public static ERROR_CODES E_COMPLETE_WITH_WARNINGS => (ERROR_CODES)(1014);
            public static ERROR_CODES HARDWARE_FAILURE => ERROR_CODES.HARDWARE;
            public static ERROR_CODES E_USER_CANCELLED => ERROR_CODES.USER_EXIT;
            public static ERROR_CODES E_HARDWARE_LOGGER_NOT_FOUND => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES E_SELF_TEST_ERROR => (ERROR_CODES)(1015);
            public static ERROR_CODES E_COMMUNICATIONS_ERROR => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES SUCCESS_WITH_WARNING => (ERROR_CODES)(1016);
            public static ERROR_CODES ERROR_LOGGING_ACTIVE => (ERROR_CODES)(1017);
            public static ERROR_CODES DRIVER_MISSING => (ERROR_CODES)(1018);
            public static ERROR_CODES READ_FAILED => ERROR_CODES.READ_ERROR;
            public static ERROR_CODES NOT_CONFIGURABLE => ERROR_CODES.CONFIG_BLOCKED;
            public static ERROR_CODES LOW_BATTERY => ERROR_CODES.BATTERY_LOW_NO_UPLOAD;
            public static ERROR_CODES PARTIAL_READ => ERROR_CODES.FILE_TRUNCATED;
            public static ERROR_CODES LOGGER_NOT_FOUND => ERROR_CODES.DEVICE_NOT_FOUND;
            public static ERROR_CODES COMMS_FAILED => ERROR_CODES.COMMS_ERROR;
            public static ERROR_CODES SDK_NOT_INITIALISED => ERROR_CODES.NO_SDK_MEMORY_ALLOCATED;
            public static ERROR_CODES BOOTMODE_AT_STARTUP => (ERROR_CODES)(1019);
        }
    }
    internal static class LED_MODE_Names
    {
        extension(LED_MODE)
        {
            public static LED_MODE RED_GREEN_ON => LED_MODE.GREEN_RED_ALT;
            public static LED_MODE LED_INVERTED => (LED_MODE)(1001);
            public static LED_MODE LED_ERROR => LED_MODE.RED;
            public static LED_MODE LED_MODE_NONE => (LED_MODE)(1002);
            public static LED_MODE LED_OFF => LED_MODE.OFF;
            public static LED_MODE AUTO => (LED_MODE)(1003);
            public static LED_MODE DETECT => LED_MODE.BLINK_GREEN;
            public static LED_MODE NONE => (LED_MODE)(1004);
            public static LED_MODE LED_ENABLE => (LED_MODE)(1005);
            public static LED_MODE LED_DISABLE => (LED_MODE)(1006);
            public static LED_MODE NOT_CHANGED => (LED_MODE)(1007);
            public static LED_MODE INITIAL_DETECT => LED_MODE.BLINK_GREEN;
            public static LED_MODE READY => LED_MODE.GREEN;
            public static LED_MODE ACTIVATION => (LED_MODE)(1008);
            public static LED_MODE AUDIT => (LED_MODE)(1009);
            public static LED_MODE CONLED_ON => LED_MODE.GREEN;
            public static LED_MODE CONLED_IDLE => (LED_MODE)(1010);
            public static LED_MODE LED_MODE_1HZ => LED_MODE.BLINK_GREEN;
            public static LED_MODE LED_MODE_OFF => LED_MODE.OFF;
            public static LED_MODE LED_MODE_2HZ => LED_MODE.BLINK_RED;
            public static LED_MODE FLASH_FIVE_TIMES => LED_MODE.BLINK_RED;
            public static LED_MODE DISABLED => (LED_MODE)(1011);
        }
    }
    internal static class INTERFACE_TYPE_Names
    {
        extension(INTERFACE_TYPE)
        {
            public static INTERFACE_TYPE WIFI_INTERFACE => (INTERFACE_TYPE)(1001);
            public static INTERFACE_TYPE RN_INTERFACE => (INTERFACE_TYPE)(1002);
            public static INTERFACE_TYPE UNKNOWN => INTERFACE_TYPE.UNDEFINED;
        }
    }
    internal static class EXTRA_FLAGS_Names
    {
        extension(EXTRA_FLAGS)
        {
            public static EXTRA_FLAGS EXTRA_FLAGS_PASSWORD => (EXTRA_FLAGS)(1L << 53);
            public static EXTRA_FLAGS G5_2_1_UPLOAD_CAL_BLOCK => (EXTRA_FLAGS)(1L << 54);
            public static EXTRA_FLAGS SUPPORTS_MULTI_CALIB => (EXTRA_FLAGS)(1L << 55);
            public static EXTRA_FLAGS SUPPORTS_MULTI_PROBE => (EXTRA_FLAGS)(1L << 56);
            public static EXTRA_FLAGS MULTIPLE_USAGE_CORRECTION => (EXTRA_FLAGS)(1L << 57);
            public static EXTRA_FLAGS DELAYED_START => (EXTRA_FLAGS)(1L << 58);
            public static EXTRA_FLAGS SHOW_PDF_TOGGLE => (EXTRA_FLAGS)(1L << 59);
            public static EXTRA_FLAGS TemperatureOnly => (EXTRA_FLAGS)(1L << 60);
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
        }
    }
    internal static class INTERFACE_STATUS_Names
    {
        extension(INTERFACE_STATUS)
        {
            public static INTERFACE_STATUS LOGGER_PRESENT => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS OFF => (INTERFACE_STATUS)(1 << 3);
            public static INTERFACE_STATUS CRADLE => (INTERFACE_STATUS)(1 << 4);
            public static INTERFACE_STATUS BUILD => INTERFACE_STATUS.INTERFACE_BOOTLOADED;
            public static INTERFACE_STATUS OK => (INTERFACE_STATUS)(1 << 5);
            public static INTERFACE_STATUS NOT_CONFIGURED_IP => (INTERFACE_STATUS)(1 << 6);
            public static INTERFACE_STATUS Initialised => (INTERFACE_STATUS)(1 << 7);
            public static INTERFACE_STATUS Ready => (INTERFACE_STATUS)(1 << 8);
            public static INTERFACE_STATUS Locked => (INTERFACE_STATUS)(1 << 9);
            public static INTERFACE_STATUS DEVICE_DETECTED => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS AVAILABLE => (INTERFACE_STATUS)(1 << 10);
            public static INTERFACE_STATUS INTERFACE_STATUS_LOGGER_PRESENT => INTERFACE_STATUS.PRESENT;
            public static INTERFACE_STATUS INTERFACE_STATUS_LOGGER_CHANGED => INTERFACE_STATUS.CHANGED;
        }
    }
    internal static class SENSOR_SCALE_Names
    {
        extension(SENSOR_SCALE)
        {
            public static SENSOR_SCALE DEFAULT => (SENSOR_SCALE)(1001);
            public static SENSOR_SCALE CERTIFICATE => (SENSOR_SCALE)(1002);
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
