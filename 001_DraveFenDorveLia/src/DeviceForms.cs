using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Helpers the configure, wizard and profile screens call that no file declares (written from their callers).

    /// <summary>Shows or clears the logger entries that fit the chosen configuration type.</summary>
    internal static class ListOfConfiguras
    {
        internal static void ShowConfigure(BaseForm form, ConfigureControl control)
        {
            control.Visible = true;
            control.CallDisconnect(false);
        }

        internal static void ClearConfigure(BaseForm form, ConfigureControl control)
        {
            control.Visible = false;
            control.Selected = false;
        }
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>Resource names the device screens read (a resource name stands for its own text); ResT/ResM keys are table keys.</summary>
    internal static class Strings
    {
        internal const string NoProfileName = "NoProfileName", ProfileError1 = "ProfileError1", NoForwardSlash = "NoForwardSlash",
            NoBackSlash = "NoBackSlash", NoBackQuote = "NoBackQuote", NoDataDownloadError = "NoDataDownloadError",
            LoggerChanged = "LoggerChanged", DisplayDot = ".", German = "de-DE", DraveFenText = "DraveFen";

        internal static class ResT { internal static string Key(int key) => key.ToString(); }
        internal static class ResM { internal static string Key(int key) => key.ToString(); }
    }

    internal static class InternalStrings
    {
        internal const string ConfiguringProductStatusText = "ConfiguringProductStatusText", FleetManagementInTransitText = "FleetManagementInTransitText",
            FleetManagementQuestionText = "FleetManagementQuestionText", TryingTextReplaceProductNameText = "TryingTextReplaceProductNameText";
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>The configure window's names for the device types (BaseForm.Code stores them in configtype as a byte).</summary>
    internal static partial class DeviceTypes
    {
        internal static readonly DEVICE_TYPE DraveFen_HAL_RHT = DEVICE_TYPE.DraveFen_HAL_RHT,
            LDR = DEVICE_TYPE.LDR,
            LDR_3 = DEVICE_TYPE.LDR_3,
            LDR_3_2_3 = DEVICE_TYPE.LDR_3_2_3,
            Sample = DEVICE_TYPE.Sample,
            TP = DEVICE_TYPE.TP,
            TPH = DEVICE_TYPE.TPH,
            TPH_1_1_2 = DEVICE_TYPE.TPH_1_1_2,
            TPO_2_3 = DEVICE_TYPE.TPO_2_3,
            TP_1_1_2 = DEVICE_TYPE.TP_1_1_2,
            TP_2_3 = DEVICE_TYPE.TP_2_3,
            TP_DDDT = DEVICE_TYPE.TP_DDDT,
            TP_DPDT = DEVICE_TYPE.TP_DPDT,
            TP_L = DEVICE_TYPE.TP_L,
            TP_LD = DEVICE_TYPE.TP_LD,
            TP_LD_NTC = DEVICE_TYPE.TP_LD_NTC,
            TP_LD_standard = DEVICE_TYPE.TP_LD_standard,
            TP_N = DEVICE_TYPE.TP_N,
            TP_NTC = DEVICE_TYPE.TP_NTC,
            TP_NTC_2_3 = DEVICE_TYPE.TP_NTC_2_3,
            TP_TPH = DEVICE_TYPE.TP_TPH,
            TP_Voltage_0to3V = DEVICE_TYPE.TP_Voltage_0to3V,
            TP_Voltage_0to3V_2_3 = DEVICE_TYPE.TP_Voltage_0to3V_2_3,
            TP_X = DEVICE_TYPE.TP_X,
            TP_X_DPDT = DEVICE_TYPE.TP_X_DPDT,
            mx1x_010V = DEVICE_TYPE.Mx1x_010V,
            mx1x_010V_2_3 = DEVICE_TYPE.Mx1x_010V_2_3,
            mx1x_mA = DEVICE_TYPE.Mx1x_mA,
            mx1x_mA_2_3 = DEVICE_TYPE.Mx1x_mA_2_3;
    }
}
