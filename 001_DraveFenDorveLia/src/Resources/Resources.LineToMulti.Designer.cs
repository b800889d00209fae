namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {
        
        internal static string LineThinkness2DD {
            get {
                return ResourceManager.GetString("LineThinkness2DD", resourceCulture);
            }
        }
        
        internal static string LineThinkness3DD {
            get {
                return ResourceManager.GetString("LineThinkness3DD", resourceCulture);
            }
        }
        
        internal static string LineThinkness4DD {
            get {
                return ResourceManager.GetString("LineThinkness4DD", resourceCulture);
            }
        }
        
        internal static string LoadChartDefaultsM {
            get {
                return ResourceManager.GetString("LoadChartDefaultsM", resourceCulture);
            }
        }
        
        internal static string LoadDefaultsMT {
            get {
                return ResourceManager.GetString("LoadDefaultsMT", resourceCulture);
            }
        }
        
        internal static string LoadSettingsDefaultsM {
            get {
                return ResourceManager.GetString("LoadSettingsDefaultsM", resourceCulture);
            }
        }
        
        internal static string LocalPCTimeLT {
            get {
                return ResourceManager.GetString("LocalPCTimeLT", resourceCulture);
            }
        }
        
        internal static string LocalTimeZoneLT {
            get {
                return ResourceManager.GetString("LocalTimeZoneLT", resourceCulture);
            }
        }
        
        internal static string LogActionFailedLT {
            get {
                return ResourceManager.GetString("LogActionFailedLT", resourceCulture);
            }
        }
        
        internal static string LogChartCT {
            get {
                return ResourceManager.GetString("LogChartCT", resourceCulture);
            }
        }
        
        internal static string LogEmailFailuresEM {
            get {
                return ResourceManager.GetString("LogEmailFailuresEM", resourceCulture);
            }
        }
        
        internal static string LogEmailSuccessM {
            get {
                return ResourceManager.GetString("LogEmailSuccessM", resourceCulture);
            }
        }
        
        internal static string LogEmailTitleDT {
            get {
                return ResourceManager.GetString("LogEmailTitleDT", resourceCulture);
            }
        }
        
        internal static string LogFieldDateLT {
            get {
                return ResourceManager.GetString("LogFieldDateLT", resourceCulture);
            }
        }
        
        internal static string LogFieldDescriptionLT {
            get {
                return ResourceManager.GetString("LogFieldDescriptionLT", resourceCulture);
            }
        }
        
        internal static string LogFieldInterval {
            get {
                return ResourceManager.GetString("LogFieldInterval", resourceCulture);
            }
        }
        
        internal static string LogFieldLoggerIDLT {
            get {
                return ResourceManager.GetString("LogFieldLoggerIDLT", resourceCulture);
            }
        }
        
        internal static string LogFieldPrestartLT {
            get {
                return ResourceManager.GetString("LogFieldPrestartLT", resourceCulture);
            }
        }
        
        internal static string LogFieldStartLT {
            get {
                return ResourceManager.GetString("LogFieldStartLT", resourceCulture);
            }
        }
        
        internal static string LogFieldTimeLT {
            get {
                return ResourceManager.GetString("LogFieldTimeLT", resourceCulture);
            }
        }
        
        internal static string LogFieldWrapLT {
            get {
                return ResourceManager.GetString("LogFieldWrapLT", resourceCulture);
            }
        }
        
        internal static string LogFileFreq1DD {
            get {
                return ResourceManager.GetString("LogFileFreq1DD", resourceCulture);
            }
        }
        
        internal static string LogFileFreq2DD {
            get {
                return ResourceManager.GetString("LogFileFreq2DD", resourceCulture);
            }
        }
        
        internal static string LogFileFreq3DD {
            get {
                return ResourceManager.GetString("LogFileFreq3DD", resourceCulture);
            }
        }
        
        internal static string LogFolderSettingTT {
            get {
                return ResourceManager.GetString("LogFolderSettingTT", resourceCulture);
            }
        }
        
        internal static string LogFtpDirCreatedLT {
            get {
                return ResourceManager.GetString("LogFtpDirCreatedLT", resourceCulture);
            }
        }
        
        internal static string LogFtpSuccessM {
            get {
                return ResourceManager.GetString("LogFtpSuccessM", resourceCulture);
            }
        }
        
        internal static string LogFtpTitleDT {
            get {
                return ResourceManager.GetString("LogFtpTitleDT", resourceCulture);
            }
        }
        
        internal static string LoggerConfiguredPT {
            get {
                return ResourceManager.GetString("LoggerConfiguredPT", resourceCulture);
            }
        }
        
        internal static string LoggerConfigurePT {
            get {
                return ResourceManager.GetString("LoggerConfigurePT", resourceCulture);
            }
        }
        
        internal static string LoggerConfiguringPT {
            get {
                return ResourceManager.GetString("LoggerConfiguringPT", resourceCulture);
            }
        }
        
        internal static string LoggerCorruptEM {
            get {
                return ResourceManager.GetString("LoggerCorruptEM", resourceCulture);
            }
        }
        
        internal static string LoggerQuickConfigPT {
            get {
                return ResourceManager.GetString("LoggerQuickConfigPT", resourceCulture);
            }
        }
        
        internal static string LoggerSettingsLoadedLT {
            get {
                return ResourceManager.GetString("LoggerSettingsLoadedLT", resourceCulture);
            }
        }
        
        internal static string LoggersTimeZoneLT {
            get {
                return ResourceManager.GetString("LoggersTimeZoneLT", resourceCulture);
            }
        }
        
        internal static string LogNotFoundLT {
            get {
                return ResourceManager.GetString("LogNotFoundLT", resourceCulture);
            }
        }
        
        internal static string LogsPT {
            get {
                return ResourceManager.GetString("LogsPT", resourceCulture);
            }
        }
        
        internal static string DraveFenOnlineConnectEM {
            get {
                return ResourceManager.GetString("DraveFenOnlineConnectEM", resourceCulture);
            }
        }
        
        internal static string DraveFenOnlineMT {
            get {
                return ResourceManager.GetString("DraveFenOnlineMT", resourceCulture);
            }
        }
        
        internal static string LogUploadHeadersCH {
            get {
                return ResourceManager.GetString("LogUploadHeadersCH", resourceCulture);
            }
        }
        
        internal static string LowAlarmLT {
            get {
                return ResourceManager.GetString("LowAlarmLT", resourceCulture);
            }
        }
        
        internal static string LowAlarmsLT {
            get {
                return ResourceManager.GetString("LowAlarmsLT", resourceCulture);
            }
        }
        
        internal static string LTProductName {
            get {
                return ResourceManager.GetString("LTProductName", resourceCulture);
            }
        }
        
        internal static string MailFileCheckLT {
            get {
                return ResourceManager.GetString("MailFileCheckLT", resourceCulture);
            }
        }
        
        internal static string MainformHeadingFH {
            get {
                return ResourceManager.GetString("MainformHeadingFH", resourceCulture);
            }
        }
        
        internal static string MapiErrorsES {
            get {
                return ResourceManager.GetString("MapiErrorsES", resourceCulture);
            }
        }
        
        internal static string MarkCircleLT {
            get {
                return ResourceManager.GetString("MarkCircleLT", resourceCulture);
            }
        }
        
        internal static string MarkCrossLT {
            get {
                return ResourceManager.GetString("MarkCrossLT", resourceCulture);
            }
        }
        
        internal static string MarkDiamondLT {
            get {
                return ResourceManager.GetString("MarkDiamondLT", resourceCulture);
            }
        }
        
        internal static string MarkSquareLT {
            get {
                return ResourceManager.GetString("MarkSquareLT", resourceCulture);
            }
        }
        
        internal static string MarkStar10LT {
            get {
                return ResourceManager.GetString("MarkStar10LT", resourceCulture);
            }
        }
        
        internal static string MarkStar4LT {
            get {
                return ResourceManager.GetString("MarkStar4LT", resourceCulture);
            }
        }
        
        internal static string MarkStar5LT {
            get {
                return ResourceManager.GetString("MarkStar5LT", resourceCulture);
            }
        }
        
        internal static string MarkStar6LT {
            get {
                return ResourceManager.GetString("MarkStar6LT", resourceCulture);
            }
        }
        
        internal static string MarkTriangleLT {
            get {
                return ResourceManager.GetString("MarkTriangleLT", resourceCulture);
            }
        }
        
        internal static string MarkZoomStatisticsLT {
            get {
                return ResourceManager.GetString("MarkZoomStatisticsLT", resourceCulture);
            }
        }
        
        internal static string MeanKineticTempLT {
            get {
                return ResourceManager.GetString("MeanKineticTempLT", resourceCulture);
            }
        }
        
        internal static string MemoryChecksumET {
            get {
                return ResourceManager.GetString("MemoryChecksumET", resourceCulture);
            }
        }
        
        internal static string MenuStripLogoffText {
            get {
                return ResourceManager.GetString("MenuStripLogoffText", resourceCulture);
            }
        }
        
        internal static string MenuStripLogonText {
            get {
                return ResourceManager.GetString("MenuStripLogonText", resourceCulture);
            }
        }
        
        internal static string MenuStripSigninText {
            get {
                return ResourceManager.GetString("MenuStripSigninText", resourceCulture);
            }
        }
        
        internal static string MinMaxUpgradeTT {
            get {
                return ResourceManager.GetString("MinMaxUpgradeTT", resourceCulture);
            }
        }
        
        internal static string ModifiedCellText {
            get {
                return ResourceManager.GetString("ModifiedCellText", resourceCulture);
            }
        }
        
        internal static string MultiAlarmWarnMT {
            get {
                return ResourceManager.GetString("MultiAlarmWarnMT", resourceCulture);
            }
        }
        
        internal static string MultiChartAvgLT {
            get {
                return ResourceManager.GetString("MultiChartAvgLT", resourceCulture);
            }
        }
        
        internal static string MultiChartGeneratingM {
            get {
                return ResourceManager.GetString("MultiChartGeneratingM", resourceCulture);
            }
        }
        
        internal static string MultiChartGeneratingMT {
            get {
                return ResourceManager.GetString("MultiChartGeneratingMT", resourceCulture);
            }
        }
        
        internal static string MultiChartLegend1DD {
            get {
                return ResourceManager.GetString("MultiChartLegend1DD", resourceCulture);
            }
        }
    }
}
