namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {
        
        internal static string ReportCreatedLT {
            get {
                return ResourceManager.GetString("ReportCreatedLT", resourceCulture);
            }
        }
        
        internal static string ReportDegMinsCH {
            get {
                return ResourceManager.GetString("ReportDegMinsCH", resourceCulture);
            }
        }
        
        internal static string ReportDisabledLT {
            get {
                return ResourceManager.GetString("ReportDisabledLT", resourceCulture);
            }
        }
        
        internal static string ReportDownloadedLT {
            get {
                return ResourceManager.GetString("ReportDownloadedLT", resourceCulture);
            }
        }
        
        internal static string ReportDownloadLT {
            get {
                return ResourceManager.GetString("ReportDownloadLT", resourceCulture);
            }
        }
        
        internal static string ReportEnabledBothLT {
            get {
                return ResourceManager.GetString("ReportEnabledBothLT", resourceCulture);
            }
        }
        
        internal static string ReportEnabledLowerLT {
            get {
                return ResourceManager.GetString("ReportEnabledLowerLT", resourceCulture);
            }
        }
        
        internal static string ReportEnabledLT {
            get {
                return ResourceManager.GetString("ReportEnabledLT", resourceCulture);
            }
        }
        
        internal static string ReportEnabledUpperLT {
            get {
                return ResourceManager.GetString("ReportEnabledUpperLT", resourceCulture);
            }
        }
        
        internal static string ReportEventDownloadLT {
            get {
                return ResourceManager.GetString("ReportEventDownloadLT", resourceCulture);
            }
        }
        
        internal static string ReportEventMarkLT {
            get {
                return ResourceManager.GetString("ReportEventMarkLT", resourceCulture);
            }
        }
        
        internal static string ReportEventMinMaxLT {
            get {
                return ResourceManager.GetString("ReportEventMinMaxLT", resourceCulture);
            }
        }
        
        internal static string ReportEventPauseLT {
            get {
                return ResourceManager.GetString("ReportEventPauseLT", resourceCulture);
            }
        }
        
        internal static string ReportEventsLT {
            get {
                return ResourceManager.GetString("ReportEventsLT", resourceCulture);
            }
        }
        
        internal static string ReportHumHeaderLT {
            get {
                return ResourceManager.GetString("ReportHumHeaderLT", resourceCulture);
            }
        }
        
        internal static string ReportIsotagInfoLT {
            get {
                return ResourceManager.GetString("ReportIsotagInfoLT", resourceCulture);
            }
        }
        
        internal static string ReportLowerAlarmLT {
            get {
                return ResourceManager.GetString("ReportLowerAlarmLT", resourceCulture);
            }
        }
        
        internal static string ReportMinutesAboveLT {
            get {
                return ResourceManager.GetString("ReportMinutesAboveLT", resourceCulture);
            }
        }
        
        internal static string ReportMinutesBelowLT {
            get {
                return ResourceManager.GetString("ReportMinutesBelowLT", resourceCulture);
            }
        }
        
        internal static string ReportNoneLT {
            get {
                return ResourceManager.GetString("ReportNoneLT", resourceCulture);
            }
        }
        
        internal static string ReportOccurrencesLT {
            get {
                return ResourceManager.GetString("ReportOccurrencesLT", resourceCulture);
            }
        }
        
        internal static string ReportPageCountLT {
            get {
                return ResourceManager.GetString("ReportPageCountLT", resourceCulture);
            }
        }
        
        internal static string ReportPageNumberLT {
            get {
                return ResourceManager.GetString("ReportPageNumberLT", resourceCulture);
            }
        }
        
        internal static string ReportReadingTimeLT {
            get {
                return ResourceManager.GetString("ReportReadingTimeLT", resourceCulture);
            }
        }
        
        internal static string ReportRecorderInfoLT {
            get {
                return ResourceManager.GetString("ReportRecorderInfoLT", resourceCulture);
            }
        }
        
        internal static string ReportShortAccumLT {
            get {
                return ResourceManager.GetString("ReportShortAccumLT", resourceCulture);
            }
        }
        
        internal static string ReportShortConsLT {
            get {
                return ResourceManager.GetString("ReportShortConsLT", resourceCulture);
            }
        }
        
        internal static string ReportSourceLT {
            get {
                return ResourceManager.GetString("ReportSourceLT", resourceCulture);
            }
        }
        
        internal static string ReportTempHeaderLT {
            get {
                return ResourceManager.GetString("ReportTempHeaderLT", resourceCulture);
            }
        }
        
        internal static string ReportUpperAlarmLT {
            get {
                return ResourceManager.GetString("ReportUpperAlarmLT", resourceCulture);
            }
        }
        
        internal static string ReportZoom1DD {
            get {
                return ResourceManager.GetString("ReportZoom1DD", resourceCulture);
            }
        }
        
        internal static string ReportZoom2DD {
            get {
                return ResourceManager.GetString("ReportZoom2DD", resourceCulture);
            }
        }
        
        internal static string ReportZoom3DD {
            get {
                return ResourceManager.GetString("ReportZoom3DD", resourceCulture);
            }
        }
        
        internal static string RescanButtonBT {
            get {
                return ResourceManager.GetString("RescanButtonBT", resourceCulture);
            }
        }
        
        internal static string RescanConfigLT {
            get {
                return ResourceManager.GetString("RescanConfigLT", resourceCulture);
            }
        }
        
        internal static string ResetMinMaxTT {
            get {
                return ResourceManager.GetString("ResetMinMaxTT", resourceCulture);
            }
        }
        
        internal static string ResetWarningM {
            get {
                return ResourceManager.GetString("ResetWarningM", resourceCulture);
            }
        }
        
        internal static string RestartButtonBT {
            get {
                return ResourceManager.GetString("RestartButtonBT", resourceCulture);
            }
        }
        
        internal static string RestartButtonTT {
            get {
                return ResourceManager.GetString("RestartButtonTT", resourceCulture);
            }
        }
        
        internal static string RestartButtonWBT {
            get {
                return ResourceManager.GetString("RestartButtonWBT", resourceCulture);
            }
        }
        
        internal static string RestartButtonWTT {
            get {
                return ResourceManager.GetString("RestartButtonWTT", resourceCulture);
            }
        }
        
        internal static string ResultCalibrationES {
            get {
                return ResourceManager.GetString("ResultCalibrationES", resourceCulture);
            }
        }
        
        internal static string ResultComsErrorES {
            get {
                return ResourceManager.GetString("ResultComsErrorES", resourceCulture);
            }
        }
        
        internal static string ResultSensorES {
            get {
                return ResourceManager.GetString("ResultSensorES", resourceCulture);
            }
        }
        
        internal static string ResultUnsupportedES {
            get {
                return ResourceManager.GetString("ResultUnsupportedES", resourceCulture);
            }
        }
        
        internal static string ReviewSettingsTT {
            get {
                return ResourceManager.GetString("ReviewSettingsTT", resourceCulture);
            }
        }
        
        internal static string SAProductName {
            get {
                return ResourceManager.GetString("SAProductName", resourceCulture);
            }
        }
        
        internal static string SaveButtonTT {
            get {
                return ResourceManager.GetString("SaveButtonTT", resourceCulture);
            }
        }
        
        internal static string SaveFileAsFH {
            get {
                return ResourceManager.GetString("SaveFileAsFH", resourceCulture);
            }
        }
        
        internal static string SavePDFFH {
            get {
                return ResourceManager.GetString("SavePDFFH", resourceCulture);
            }
        }
        
        internal static string SaveProfileButtonTT {
            get {
                return ResourceManager.GetString("SaveProfileButtonTT", resourceCulture);
            }
        }
        
        internal static string SaveWarningM {
            get {
                return ResourceManager.GetString("SaveWarningM", resourceCulture);
            }
        }
        
        internal static string SaveWarningMT {
            get {
                return ResourceManager.GetString("SaveWarningMT", resourceCulture);
            }
        }
        
        internal static string ScanningDD {
            get {
                return ResourceManager.GetString("ScanningDD", resourceCulture);
            }
        }
        
        internal static string SendQueueClearedM {
            get {
                return ResourceManager.GetString("SendQueueClearedM", resourceCulture);
            }
        }
        
        internal static string SensorDisconnectET {
            get {
                return ResourceManager.GetString("SensorDisconnectET", resourceCulture);
            }
        }
        
        internal static string ServerAgreementCheckLT {
            get {
                return ResourceManager.GetString("ServerAgreementCheckLT", resourceCulture);
            }
        }
        
        internal static string ServerAgreementTT {
            get {
                return ResourceManager.GetString("ServerAgreementTT", resourceCulture);
            }
        }
        
        internal static string ServerConnectET {
            get {
                return ResourceManager.GetString("ServerConnectET", resourceCulture);
            }
        }
        
        internal static string ServerConnectM {
            get {
                return ResourceManager.GetString("ServerConnectM", resourceCulture);
            }
        }
        
        internal static string ServerConnectTimeoutET {
            get {
                return ResourceManager.GetString("ServerConnectTimeoutET", resourceCulture);
            }
        }
        
        internal static string ServerOnComputerLT {
            get {
                return ResourceManager.GetString("ServerOnComputerLT", resourceCulture);
            }
        }
        
        internal static string ServerOnIPLT {
            get {
                return ResourceManager.GetString("ServerOnIPLT", resourceCulture);
            }
        }
        
        internal static string ServerPortEM {
            get {
                return ResourceManager.GetString("ServerPortEM", resourceCulture);
            }
        }
        
        internal static string ServerSettingsEM {
            get {
                return ResourceManager.GetString("ServerSettingsEM", resourceCulture);
            }
        }
        
        internal static string ServerTCPPortNumberLT {
            get {
                return ResourceManager.GetString("ServerTCPPortNumberLT", resourceCulture);
            }
        }
        
        internal static string SettingsErrorET {
            get {
                return ResourceManager.GetString("SettingsErrorET", resourceCulture);
            }
        }
        
        internal static string SettingsLineStyleLT {
            get {
                return ResourceManager.GetString("SettingsLineStyleLT", resourceCulture);
            }
        }
        
        internal static string SettingsMarkerStyleLT {
            get {
                return ResourceManager.GetString("SettingsMarkerStyleLT", resourceCulture);
            }
        }
    }
}
