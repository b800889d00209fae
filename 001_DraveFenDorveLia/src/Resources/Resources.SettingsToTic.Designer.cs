namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {

        internal static string SettingsOAuth2EmailEM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(36011), resourceCulture);
            }
        }

        internal static string SettingsUserPassEM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(35974), resourceCulture);
            }
        }

        internal static string ShiftChartSelectTime {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(55082), resourceCulture);
            }
        }

        internal static string ShowonStartupLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(171844), resourceCulture);
            }
        }

        internal static string SignatureCH {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(39287), resourceCulture);
            }
        }

        internal static string SignatureLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(3943), resourceCulture);
            }
        }

        internal static string SMTPServerConnectEM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(134881), resourceCulture);
            }
        }

        internal static string SolidLineLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(4551), resourceCulture);
            }
        }

        internal static string StandardDeviation1DD {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(200039), resourceCulture);
            }
        }

        internal static string StandardDeviation2DD {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(200080), resourceCulture);
            }
        }

        internal static string StandardDeviationLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31118), resourceCulture);
            }
        }

        internal static string StartedStatisticsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31759), resourceCulture);
            }
        }

        internal static string StartsRemainingLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206337), resourceCulture);
            }
        }

        internal static string StatsHumidityLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206372), resourceCulture);
            }
        }

        internal static string StatsOnlyTICLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(166671), resourceCulture);
            }
        }

        internal static string StatsTemperatureLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206403), resourceCulture);
            }
        }

        internal static string StopLoggerConfigM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(153860), resourceCulture);
            }
        }

        internal static string StopLoggerDownloadM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(151343), resourceCulture);
            }
        }

        internal static string StringNo {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(39455), resourceCulture);
            }
        }

        internal static string StringYes {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(39325), resourceCulture);
            }
        }

        internal static string SuccessfulLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(136987), resourceCulture);
            }
        }

        internal static string SummaryBatteryIndLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32096), resourceCulture);
            }
        }

        internal static string SummaryBatteryLowLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32172), resourceCulture);
            }
        }

        internal static string SummaryBatteryOKLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32135), resourceCulture);
            }
        }

        internal static string SummaryBatteryStatusLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32051), resourceCulture);
            }
        }

        internal static string SummaryDayLightTimeLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206440), resourceCulture);
            }
        }

        internal static string SummaryDegreeMinutesAboveLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31547), resourceCulture);
            }
        }

        internal static string SummaryDegreeMinutesBelowLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31492), resourceCulture);
            }
        }

        internal static string SummaryDMAboveAlertLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31371), resourceCulture);
            }
        }

        internal static string SummaryDMBelowAlertLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31449), resourceCulture);
            }
        }

        internal static string SummaryDPTT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(197110), resourceCulture);
            }
        }

        internal static string SummaryElapsedLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(28011), resourceCulture);
            }
        }

        internal static string SummaryFirstReadingLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32533), resourceCulture);
            }
        }

        internal static string SummaryInvalidLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32617), resourceCulture);
            }
        }

        internal static string SummaryLastReadingLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32576), resourceCulture);
            }
        }

        internal static string SummaryDraveFenIDLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31985), resourceCulture);
            }
        }

        internal static string SummaryNonAlertRangeLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32488), resourceCulture);
            }
        }

        internal static string SummaryNotValidatedLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32681), resourceCulture);
            }
        }

        internal static string SummaryNumberReadingsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32341), resourceCulture);
            }
        }

        internal static string SummaryNumberStartsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32298), resourceCulture);
            }
        }

        internal static string SummaryPausedLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32650), resourceCulture);
            }
        }

        internal static string SummaryPrestartReadingsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32388), resourceCulture);
            }
        }

        internal static string SummaryReadingIntervalLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32249), resourceCulture);
            }
        }

        internal static string SummaryReadingRangeLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(30949), resourceCulture);
            }
        }

        internal static string SummaryStartedReadingsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32439), resourceCulture);
            }
        }

        internal static string SummaryTimeAboveAlarmLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31170), resourceCulture);
            }
        }

        internal static string SummaryTimeAboveLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31301), resourceCulture);
            }
        }

        internal static string SummaryTimeBelowAlarmLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31217), resourceCulture);
            }
        }

        internal static string SummaryTimeBelowLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31264), resourceCulture);
            }
        }

        internal static string SummaryTimeNotLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(31338), resourceCulture);
            }
        }

        internal static string SummaryTimeZoneLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32214), resourceCulture);
            }
        }

        internal static string SummaryUserIDLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(32020), resourceCulture);
            }
        }

        internal static string SupportedReadingsM {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(34176), resourceCulture);
            }
        }

        internal static string TempAlertRangeBT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(23824), resourceCulture);
            }
        }

        internal static string TempCelsiusLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(199861), resourceCulture);
            }
        }

        internal static string TempFahrenheitLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(199899), resourceCulture);
            }
        }

        internal static string TempKelvinLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(199943), resourceCulture);
            }
        }

        internal static string TempMarkersLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(198973), resourceCulture);
            }
        }

        internal static string Tic20Alarm1LT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206483), resourceCulture);
            }
        }

        internal static string Tic20Alarm2LT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206510), resourceCulture);
            }
        }

        internal static string Tic20Alarm3LT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206537), resourceCulture);
            }
        }

        internal static string Tic20Alarm4LT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(206564), resourceCulture);
            }
        }

        internal static string TicAlarmAccumLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(166733), resourceCulture);
            }
        }

        internal static string TicAlarmConsecLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(166700), resourceCulture);
            }
        }

        internal static string TicAlarmInstantLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(166636), resourceCulture);
            }
        }

        internal static string TicReportAlarmsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(179108), resourceCulture);
            }
        }

        internal static string TicReportBatteryLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(167210), resourceCulture);
            }
        }

        internal static string TicReportTempStatsLT {
            get {
                return ResourceUtils.GetCachedString(ResourceManagerProvider.GetCurrentResourceManager(), ObfTexts.TranslateCustomObfString(169446), resourceCulture);
            }
        }
    }
}
