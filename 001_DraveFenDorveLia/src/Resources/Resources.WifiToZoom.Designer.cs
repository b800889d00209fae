#pragma warning disable 1591

namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources
    {

        internal static string WifiLowPowerDD {
            get {
                return ResourceManager.GetString("Wifi_Low_PowerDD", resourceCulture);
            }
        }
        
        internal static string WifiMinPowerDD {
            get {
                return ResourceManager.GetString("Wifi_Min_PowerDD", resourceCulture);
            }
        }
        
        internal static string WifiStandardDD {
            get {
                return ResourceManager.GetString("Wifi_StandardDD", resourceCulture);
            }
        }
        
        internal static string WifiUnchangedDD {
            get {
                return ResourceManager.GetString("Wifi_UnchangedDD", resourceCulture);
            }
        }
        
        internal static string WizardDownloadedPT {
            get {
                return ResourceManager.GetString("WizardDownloadedPT", resourceCulture);
            }
        }
        
        internal static string WizardDownloadPT {
            get {
                return ResourceManager.GetString("WizardDownloadPT", resourceCulture);
            }
        }
        
        internal static string WizardHeadingFH {
            get {
                return ResourceManager.GetString("WizardHeadingFH", resourceCulture);
            }
        }
        
        internal static string ZoomedStatisticsLT {
            get {
                return ResourceManager.GetString("ZoomedStatisticsLT", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
