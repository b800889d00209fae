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
