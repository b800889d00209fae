namespace DraveFen.SDK.DraveFenIO
{
    // Named constants read by AlertConfigWriter.ConnectDevice, written from their callers. A value the name
    // states is given (FIRMWARE_V34 is 34); names for existing members point at them; values the
    // project does not hold are 0.

    internal static class FIRMWARE_VERSIONS
    {
        internal const ushort FIRMWARE_V34 = 34, FIRMWARE_V50 = 50;
    }

    internal static class LCESTART_FLAGS
    {
        internal const uint LCE_POS_MEAS = 0, LCE_MEAS_TEMP_EVENTS = 0, LCE_MEAS_BATT_EVENTS = 0, LCE_CONC_ALARM = 0,
            LCE_MEAS_INTERNAL_SENSOR = 0, LCE_MEAS_INTERNAL_2_SENSORS = 0;
    }

    internal static class HARDWARE_STATUS_FLAGS
    {
        internal const Calibration.ModuleFlags HWSF_BATT_OVERRIDE = 0;
    }

    internal static class STARTMETHOD
    {
        internal const START_METHOD SCHEDULED = START_METHOD.DATE_TIME, PUSH_BUTTON = START_METHOD.BUTTON;
    }

    internal static class AUTH_PROTOCOL
    {
        internal const WIFI_AUTH_METHOD ENTERPRISE = WIFI_AUTH_METHOD.WPA_EAP_PEAP;
    }
}
