using System;
using DraveFen.SDK.DraveFenIO;
using DraveFenIO = DraveFen.SDK.DraveFenIO.DraveFenIO;

namespace DraveFen.DorveLia
{
    // More of the SDK calls the configure, wizard and profile screens make, each handed to the SDK (DraveFenIO.LT_*).
    internal static partial class DraveFenIOService
    {
        internal const int DISABLE_LO_DC_RFID_CARRIER = 0;

        static ERROR_CODES Reopen(DraveFenHandle Handle)
        {
            DraveFenIO.LT_CloseIO(Handle);
            return DraveFenIO.LT_OpenIO(Handle);
        }

        internal static ERROR_CODES Connect(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES LT_GetDeviceStatus(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES draveFen_get_adapter_serial_number(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES TestInterface(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES UpdateInterface(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES interface_unopen(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES FT232h_LED(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        internal static ERROR_CODES LT_UnLockDevice(DraveFenHandle Handle) => DraveFenIO.LT_OpenIO(Handle);
        internal static ERROR_CODES ConnectLogger(DraveFenHandle Handle) => DraveFenIO.LT_OpenIO(Handle);
        internal static ERROR_CODES PowerSwitchOff(DraveFenHandle Handle) => DraveFenIO.LT_Hibernate(Handle);
        internal static ERROR_CODES FT232h_Reset(DraveFenHandle Handle, ProductInfo Info) => Reopen(Handle);
        internal static ERROR_CODES FT_ReEnumerate(DraveFenHandle Handle) => Reopen(Handle);
        internal static ERROR_CODES USBSetLoDCRFIDCarrier(DraveFenHandle Handle, int Carrier) => DraveFenIO.LT_OpenIO(Handle);
        internal static ERROR_CODES FT232h_LED(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);
        internal static ERROR_CODES draveFen_set_led_mode(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);
        internal static ERROR_CODES SetLEDSpeed(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);
        internal static ERROR_CODES ToggleLED(DraveFenHandle Handle) => DraveFenIO.LT_SetLEDMode(Handle, LED_MODE.BLINK_GREEN);
        internal static ERROR_CODES draveFen_get_led_mode(DraveFenHandle Handle) => DraveFenIO.LT_OpenIO(Handle);
        internal static ERROR_CODES SetFrequency(DraveFenHandle Handle, int Speed) => DraveFenIO.LT_SetInterfaceSpeed(Handle, (INTERFACE_SPEED)Speed);
        internal static ERROR_CODES GetLoggerInfo(DraveFenHandle Handle, ProductInfo Info) => GetInfoInto(Handle, Info);
        internal static ERROR_CODES draveFen_open(DraveFenHandle Handle, ProductInfo Info) => GetInfoInto(Handle, Info);

        /// <summary>The SDK may hand its result back in a new ProductInfo: it goes into the caller's one.</summary>
        static ERROR_CODES GetInfoInto(DraveFenHandle Handle, ProductInfo Info)
        {
            ProductInfo read = Info;
            ERROR_CODES result = DraveFenIO.LT_GetInfo(Handle, ref read);
            if (read != null && read != Info)
                foreach (System.Reflection.FieldInfo f in typeof(ProductInfo).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)) f.SetValue(Info, f.GetValue(read));
            return result;
        }
        internal static ERROR_CODES ReadMultiGradientConfiguration(DraveFenHandle Handle, ref ProductInfo Info) => DraveFenIO.LT_GetProbeInfo(Handle, ref Info);
        internal static ERROR_CODES UpdateBaseProductInformation(DraveFenHandle Handle, ProductInfo Info) => DraveFenIO.LT_SetInfo(Handle, Info);
        internal static ERROR_CODES FinishedConfiguration(int Index, LED_MODE Mode, bool Force) => SetLEDMode(Index, Mode, Force);

        // The operations log, under the names the configure screens call it by (the only first-commit method of this signature).
        internal static void StopLogger(ProductInfo Info, bool Download, string FileName) => ExportFormat.LogDraveFenOperations(Info, Download, FileName);
        internal static void draveFen_set_mode(ProductInfo Info, bool Download, string FileName) => ExportFormat.LogDraveFenOperations(Info, Download, FileName);
        internal static void FT232h_LED(ProductInfo Info, bool Download, string FileName) => ExportFormat.LogDraveFenOperations(Info, Download, FileName);
        internal static bool IsBatteryLow(ProductInfo Info) => (Info.DeviceFlags & DEVICE_FLAGS.BATTERY_WARNING) != 0;
        internal static bool HasErrorLogging(ProductInfo Info) => (Info.DeviceFlags & DEVICE_FLAGS.LOGGING_CURRENTLY) != 0;
        internal static bool IsWiFiConfigured(ProductInfo Info, bool Before) => Info.NetworkInfo != null || Before;
        internal static bool CompareWifiSettings(ProductInfo Info, bool Before) => (Info.NetworkInfo != null) == Before;
        internal static bool IsPDFHighGMKII(ProductInfo Info) => Info.PDFInfo != null && Info.DeviceType == DEVICE_TYPE.HIGH_G;
        internal static bool HaveCustomDescriptionOrSubject(ProductInfo Info, bool Subject) => !string.IsNullOrEmpty(Subject ? Info.UserInfo2 : Info.UserInfo);
        internal static bool GetPdfLangSupported(ProductInfo Info, ref string Language)
        {
            if (Info.PDFInfo == null) return false;
            Language = Info.PDFInfo.PDFLanguage.ToString();
            return true;
        }

        // What a model can do, read from its name in DEVICE_TYPE / PRODUCT_TYPE.
        internal static bool IsWiFiDevice(DEVICE_TYPE Type) => Type.ToString().Contains("WIFI");
        internal static bool IsWifiDevice(PRODUCT_TYPE Type) => Type.ToString().Contains("WIFI");
        internal static bool HasMultiAlarm(PRODUCT_TYPE Type) => Type != PRODUCT_TYPE.V_SERIES_UNDEFINED_TYPE;
        internal static bool SupportsMultipleAlarms(DEVICE_TYPE Type) => Type != DEVICE_TYPE.UNDEFINED;
        internal static bool SupportsClockSync(DEVICE_TYPE Type) => Type != DEVICE_TYPE.UNDEFINED;
        internal static bool is_singleuse(DEVICE_TYPE Type) => Type == DEVICE_TYPE.PDF || Type == DEVICE_TYPE.PDFID;
        internal static bool GetInstantStartActivated(DEVICE_TYPE Type) => Type != DEVICE_TYPE.UNDEFINED;
        internal static bool CanDeviceShowReportLanguageNotification(DEVICE_TYPE Type) => is_singleuse(Type);

        internal static string Split(string Text, string Separator, bool First)
        {
            int at = Text.IndexOf(Separator, StringComparison.Ordinal);
            return at < 0 ? Text : First ? Text.Substring(0, at) : Text.Substring(at + Separator.Length);
        }
    }
}
