namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 2 Data Points.
        /// </summary>
        internal static string MultiChartLegend2DD {
            get {
                return ResourceManager.GetString("MultiChartLegend2DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 3 Data Points.
        /// </summary>
        internal static string MultiChartLegend3DD {
            get {
                return ResourceManager.GetString("MultiChartLegend3DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 4 Data Points.
        /// </summary>
        internal static string MultiChartLegend4DD {
            get {
                return ResourceManager.GetString("MultiChartLegend4DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 5 Data Points.
        /// </summary>
        internal static string MultiChartLegend5DD {
            get {
                return ResourceManager.GetString("MultiChartLegend5DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 6 Data Points.
        /// </summary>
        internal static string MultiChartLegend6DD {
            get {
                return ResourceManager.GetString("MultiChartLegend6DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose 7 Data Points.
        /// </summary>
        internal static string MultiChartLegend7DD {
            get {
                return ResourceManager.GetString("MultiChartLegend7DD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Probe has reached maximum user alarm count.
        /// </summary>
        internal static string MultiChartMaxLT {
            get {
                return ResourceManager.GetString("MultiChartMaxLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Probes needs at least one user alarm before you can save to the Probe.
        /// </summary>
        internal static string MultiChartMinLT {
            get {
                return ResourceManager.GetString("MultiChartMinLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to Selected Firmware Support Probes.
        /// </summary>
        internal static string MultiChartSaveFH {
            get {
                return ResourceManager.GetString("MultiChartSaveFH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to Selected Main Board Support Probes.
        /// </summary>
        internal static string MultiChartSaveM {
            get {
                return ResourceManager.GetString("MultiChartSaveM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shift amount too large, the Probes has been stopped.
        /// </summary>
        internal static string MultiChartShiftChart {
            get {
                return ResourceManager.GetString("MultiChartShiftChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple Loggers Found.
        /// </summary>
        internal static string MultiLoggersLT {
            get {
                return ResourceManager.GetString("MultiLoggersLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right click to select a time zone and show times acoording to that time zone.
        /// </summary>
        internal static string MultipleTimeZoneTT {
            get {
                return ResourceManager.GetString("MultipleTimeZoneTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Model.
        /// </summary>
        internal static string MultiReportModelLT {
            get {
                return ResourceManager.GetString("MultiReportModelLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Serial.
        /// </summary>
        internal static string MultiReportSerialLT {
            get {
                return ResourceManager.GetString("MultiReportSerialLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trip.
        /// </summary>
        internal static string MultiReportTripLT {
            get {
                return ResourceManager.GetString("MultiReportTripLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Probes.
        /// </summary>
        internal static string MultiReportUserLT {
            get {
                return ResourceManager.GetString("MultiReportUserLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to NFC-Enabled Probes.
        /// </summary>
        internal static string MultiSaveEM {
            get {
                return ResourceManager.GetString("MultiSaveEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save to Selected Probes.
        /// </summary>
        internal static string MultiSaveET {
            get {
                return ResourceManager.GetString("MultiSaveET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to h.
        /// </summary>
        internal static string NameHourShort {
            get {
                return ResourceManager.GetString("NameHourShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hr.
        /// </summary>
        internal static string NameHourShort24 {
            get {
                return ResourceManager.GetString("NameHourShort24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to These Probes have current firmware. Read recommended.
        /// </summary>
        internal static string NewerFileEM {
            get {
                return ResourceManager.GetString("NewerFileEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to add config password. This version of DraveFen Analyzer is not equipped to add config passwords..
        /// </summary>
        internal static string NoConfigPasswordM {
            get {
                return ResourceManager.GetString("NoConfigPasswordM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact DraveFen Tech Support for assitance installing DraveFen Analyzer..
        /// </summary>
        internal static string NoDriverWarningEM {
            get {
                return ResourceManager.GetString("NoDriverWarningEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact DraveFen Tech Support for assitance installing DraveFen Analyzer.
        /// </summary>
        internal static string NoDriverWarningET {
            get {
                return ResourceManager.GetString("NoDriverWarningET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default SMTP server configured. No recipients added.
        /// </summary>
        internal static string NoEmailRecipientsEM {
            get {
                return ResourceManager.GetString("NoEmailRecipientsEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default SMTP server configured. No email subject added.
        /// </summary>
        internal static string NoEmailSubjectEM {
            get {
                return ResourceManager.GetString("NoEmailSubjectEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no error info.
        /// </summary>
        internal static string NoErrorInfoM {
            get {
                return ResourceManager.GetString("NoErrorInfoM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Line data to save.
        /// </summary>
        internal static string NoLineLT {
            get {
                return ResourceManager.GetString("NoLineLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alarm cleared.
        /// </summary>
        internal static string NonUtridClearAlarmLT {
            get {
                return ResourceManager.GetString("NonUtridClearAlarmLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Latched alarm.
        /// </summary>
        internal static string NonUtridLatchAlarmLT {
            get {
                return ResourceManager.GetString("NonUtridLatchAlarmLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading is OK       .
        /// </summary>
        internal static string NonUtridOKDescriptionLT {
            get {
                return ResourceManager.GetString("NonUtridOKDescriptionLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Properties to save.
        /// </summary>
        internal static string NoPropertiesM {
            get {
                return ResourceManager.GetString("NoPropertiesM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sorry! No readings in file.
        /// </summary>
        internal static string NoReadingsLT {
            get {
                return ResourceManager.GetString("NoReadingsLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Response From DraveFen Central Server.
        /// </summary>
        internal static string NoReponseEM {
            get {
                return ResourceManager.GetString("NoReponseEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Time Data to Save.
        /// </summary>
        internal static string NoTimeLT {
            get {
                return ResourceManager.GetString("NoTimeLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no valid readings have been downloaded..
        /// </summary>
        internal static string NoValidReadingsLT {
            get {
                return ResourceManager.GetString("NoValidReadingsLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to # Data Points.
        /// </summary>
        internal static string NumberDataPointsLT {
            get {
                return ResourceManager.GetString("NumberDataPointsLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to # of 24 Hour Periods.
        /// </summary>
        internal static string NumberofDaysLT {
            get {
                return ResourceManager.GetString("NumberofDaysLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to # of Files Selected.
        /// </summary>
        internal static string NumberOfFilesLT {
            get {
                return ResourceManager.GetString("NumberOfFilesLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Document.
        /// </summary>
        internal static string OpenDocLT {
            get {
                return ResourceManager.GetString("OpenDocLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Data File on DraveFen Central Server.
        /// </summary>
        internal static string OpenFilesFH {
            get {
                return ResourceManager.GetString("OpenFilesFH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Navigate to a project you would like to view and double click to open the project files.
        /// </summary>
        internal static string OpenToolTipDocLT {
            get {
                return ResourceManager.GetString("OpenToolTipDocLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Before each data download, prepend Elapsed Time from MySQL. Reupload all data to DraveFen Central Server.
        /// </summary>
        internal static string OptionImportFileEM {
            get {
                return ResourceManager.GetString("OptionImportFileEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recalculate Line Chart Algorithm. Reupload all data to DraveFen Central Server.
        /// </summary>
        internal static string OptionImportSettings1EM {
            get {
                return ResourceManager.GetString("OptionImportSettings1EM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import New Probe Product Info from DraveFen Central Server.
        /// </summary>
        internal static string OptionImportSettings2EM {
            get {
                return ResourceManager.GetString("OptionImportSettings2EM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export failed.
        /// </summary>
        internal static string OptionsExportFailureM {
            get {
                return ResourceManager.GetString("OptionsExportFailureM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export successful.
        /// </summary>
        internal static string OptionsExportSuccessM {
            get {
                return ResourceManager.GetString("OptionsExportSuccessM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import Firmware Support Probe Report to Project.
        /// </summary>
        internal static string OptionsImportFH {
            get {
                return ResourceManager.GetString("OptionsImportFH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include average temperatures in user alarm summary..
        /// </summary>
        internal static string OptionsStatsAverageOT {
            get {
                return ResourceManager.GetString("OptionsStatsAverageOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include standard dev. in user alarm summary..
        /// </summary>
        internal static string OptionsStatsDeviationOT {
            get {
                return ResourceManager.GetString("OptionsStatsDeviationOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include mt above high temperature in user alarm summary..
        /// </summary>
        internal static string OptionsStatsDMAboveOT {
            get {
                return ResourceManager.GetString("OptionsStatsDMAboveOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include mt below low temperature in user alarm summary..
        /// </summary>
        internal static string OptionsStatsDMBelowOT {
            get {
                return ResourceManager.GetString("OptionsStatsDMBelowOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include total alarm duration in user alarm summary..
        /// </summary>
        internal static string OptionsStatsElapsedOT {
            get {
                return ResourceManager.GetString("OptionsStatsElapsedOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include mean kinetic temp. in user alarm summary..
        /// </summary>
        internal static string OptionsStatsMKTOT {
            get {
                return ResourceManager.GetString("OptionsStatsMKTOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include temperature range in user alarm summary..
        /// </summary>
        internal static string OptionsStatsReadingRangeOT {
            get {
                return ResourceManager.GetString("OptionsStatsReadingRangeOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include percentage of alarm time above high temperature in user alarm summary..
        /// </summary>
        internal static string OptionsStatsTimeAboveOT {
            get {
                return ResourceManager.GetString("OptionsStatsTimeAboveOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include percentage of alarm time below low temperature in user alarm summary..
        /// </summary>
        internal static string OptionsStatsTimeBelowOT {
            get {
                return ResourceManager.GetString("OptionsStatsTimeBelowOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include percentage of alarm time not below low temperature or above high temperature in user alarm summary..
        /// </summary>
        internal static string OptionsStatsTimeNotOT {
            get {
                return ResourceManager.GetString("OptionsStatsTimeNotOT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All new data from the Probe will be encrypted using the new password and any user data can only be read in a matching version of DraveFen Analyzer.
        ///If you lose the password then no one will be able to view the data in the Probe.
        ///Please note this password cannot be changed without data being erased in the Probe.
        ///Please record the password carefully.
        ///  .
        /// </summary>
        internal static string PasswordBlurbB {
            get {
                return ResourceManager.GetString("PasswordBlurbB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        internal static string PasswordLT {
            get {
                return ResourceManager.GetString("PasswordLT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords did not match. Please try again.
        /// </summary>
        internal static string PasswordMismatchEM {
            get {
                return ResourceManager.GetString("PasswordMismatchEM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords did not match. Please try again.
        ///The device will be stopped if the password is not confirmed..
        /// </summary>
        internal static string PasswordMismatchET {
            get {
                return ResourceManager.GetString("PasswordMismatchET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A password is required for encryption to succeed. Please enter a password in the Options Form..
        /// </summary>
        internal static string PasswordRequiredES {
            get {
                return ResourceManager.GetString("PasswordRequiredES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New version of DraveFen Analyzer updates security to the DraveFen files.
        ///
        ///Please see the notice of this change in our blog article.
        ///
        ///Click OK if you have read the blog article and would like this change in your version of DraveFen Analyzer.
        ///Click Cancel if you wish verify with DraveFen or any other concerns before the change..
        /// </summary>
        internal static string PasswordUpgradeTT {
            get {
                return ResourceManager.GetString("PasswordUpgradeTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ⤓.
        /// </summary>
        internal static string PDFDownloadSymbol {
            get {
                return ResourceManager.GetString("PDFDownloadSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ⚠.
        /// </summary>
        internal static string PDFInvalidSymbol {
            get {
                return ResourceManager.GetString("PDFInvalidSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ✎.
        /// </summary>
        internal static string PDFMarkedSymbol {
            get {
                return ResourceManager.GetString("PDFMarkedSymbol", resourceCulture);
            }
        }
    }
}
