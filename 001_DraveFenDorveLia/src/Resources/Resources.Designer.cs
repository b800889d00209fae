namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {
        
        internal static string ConfirmUserPasswordEM {
            get {
                return ResourceManager.GetString("ConfirmUserPasswordEM", resourceCulture);
            }
        }
        
        internal static string ConnectingLT {
            get {
                return ResourceManager.GetString("ConnectingLT", resourceCulture);
            }
        }
        
        internal static string ConsecutiveTimeLT {
            get {
                return ResourceManager.GetString("ConsecutiveTimeLT", resourceCulture);
            }
        }
        
        internal static string CreatedCellText {
            get {
                return ResourceManager.GetString("CreatedCellText", resourceCulture);
            }
        }
        
        internal static string CreateFileLT {
            get {
                return ResourceManager.GetString("CreateFileLT", resourceCulture);
            }
        }
        
        internal static string CreateMailMessageEM {
            get {
                return ResourceManager.GetString("CreateMailMessageEM", resourceCulture);
            }
        }
        
        internal static string CreateMailMessageET {
            get {
                return ResourceManager.GetString("CreateMailMessageET", resourceCulture);
            }
        }
        
        internal static string CurrentUserPasswordEM {
            get {
                return ResourceManager.GetString("CurrentUserPasswordEM", resourceCulture);
            }
        }
        
        internal static string CursorHumLabelLT {
            get {
                return ResourceManager.GetString("CursorHumLabelLT", resourceCulture);
            }
        }
        
        internal static string CursorTempLabelLT {
            get {
                return ResourceManager.GetString("CursorTempLabelLT", resourceCulture);
            }
        }
        
        internal static string DamagedCalibrationMT {
            get {
                return ResourceManager.GetString("DamagedCalibrationMT", resourceCulture);
            }
        }
        
        internal static string DashLineLT {
            get {
                return ResourceManager.GetString("DashLineLT", resourceCulture);
            }
        }
        
        internal static string DataColumnAlarmCH {
            get {
                return ResourceManager.GetString("DataColumnAlarmCH", resourceCulture);
            }
        }
        
        internal static string DataColumnAlTimeCH {
            get {
                return ResourceManager.GetString("DataColumnAlTimeCH", resourceCulture);
            }
        }
        
        internal static string DataColumnCommentCH {
            get {
                return ResourceManager.GetString("DataColumnCommentCH", resourceCulture);
            }
        }
        
        internal static string DataColumnDateCH {
            get {
                return ResourceManager.GetString("DataColumnDateCH", resourceCulture);
            }
        }
        
        internal static string DataColumnDayCH {
            get {
                return ResourceManager.GetString("DataColumnDayCH", resourceCulture);
            }
        }
        
        internal static string DataColumnElapsedCH {
            get {
                return ResourceManager.GetString("DataColumnElapsedCH", resourceCulture);
            }
        }
        
        internal static string DataColumnEventsCH {
            get {
                return ResourceManager.GetString("DataColumnEventsCH", resourceCulture);
            }
        }
        
        internal static string DataColumnIndexCH {
            get {
                return ResourceManager.GetString("DataColumnIndexCH", resourceCulture);
            }
        }
        
        internal static string DataColumnMaxCH {
            get {
                return ResourceManager.GetString("DataColumnMaxCH", resourceCulture);
            }
        }
        
        internal static string DataColumnMinCH {
            get {
                return ResourceManager.GetString("DataColumnMinCH", resourceCulture);
            }
        }
        
        internal static string DataColumnReadingsCH {
            get {
                return ResourceManager.GetString("DataColumnReadingsCH", resourceCulture);
            }
        }
        
        internal static string DataColumnTimeCH {
            get {
                return ResourceManager.GetString("DataColumnTimeCH", resourceCulture);
            }
        }
        
        internal static string DataColumnTotalTimeCH {
            get {
                return ResourceManager.GetString("DataColumnTotalTimeCH", resourceCulture);
            }
        }
        
        internal static string DataColumnTypeCH {
            get {
                return ResourceManager.GetString("DataColumnTypeCH", resourceCulture);
            }
        }
        
        internal static string DataHumidityLT {
            get {
                return ResourceManager.GetString("DataHumidityLT", resourceCulture);
            }
        }
        
        internal static string DataTemperatureLT {
            get {
                return ResourceManager.GetString("DataTemperatureLT", resourceCulture);
            }
        }
        
        internal static string DateFullYearDD {
            get {
                return ResourceManager.GetString("DateFullYearDD", resourceCulture);
            }
        }
        
        internal static string DateShortYearDD {
            get {
                return ResourceManager.GetString("DateShortYearDD", resourceCulture);
            }
        }
        
        internal static string DateTimePastM {
            get {
                return ResourceManager.GetString("DateTimePastM", resourceCulture);
            }
        }
        
        internal static string DateTimePastMT {
            get {
                return ResourceManager.GetString("DateTimePastMT", resourceCulture);
            }
        }
        
        internal static string DateTimeStartIntTT {
            get {
                return ResourceManager.GetString("DateTimeStartIntTT", resourceCulture);
            }
        }
        
        internal static string DayChartCT {
            get {
                return ResourceManager.GetString("DayChartCT", resourceCulture);
            }
        }
        
        internal static string DayLightTT {
            get {
                return ResourceManager.GetString("DayLightTT", resourceCulture);
            }
        }
        
        internal static string DaySummaryAboveCH {
            get {
                return ResourceManager.GetString("DaySummaryAboveCH", resourceCulture);
            }
        }
        
        internal static string DaySummaryBelowCH {
            get {
                return ResourceManager.GetString("DaySummaryBelowCH", resourceCulture);
            }
        }
        
        internal static string DaySummaryDisabledCH {
            get {
                return ResourceManager.GetString("DaySummaryDisabledCH", resourceCulture);
            }
        }
        
        internal static string DaySummaryFileFN {
            get {
                return ResourceManager.GetString("DaySummaryFileFN", resourceCulture);
            }
        }
        
        internal static string DaySummaryTriggeredCH {
            get {
                return ResourceManager.GetString("DaySummaryTriggeredCH", resourceCulture);
            }
        }
        
        internal static string DefaultDocumentTabTT {
            get {
                return ResourceManager.GetString("DefaultDocumentTabTT", resourceCulture);
            }
        }
        
        internal static string DefaultFormat1DD {
            get {
                return ResourceManager.GetString("DefaultFormat1DD", resourceCulture);
            }
        }
        
        internal static string DefaultFormat2DD {
            get {
                return ResourceManager.GetString("DefaultFormat2DD", resourceCulture);
            }
        }
        
        internal static string DefaultFormatSaveTT {
            get {
                return ResourceManager.GetString("DefaultFormatSaveTT", resourceCulture);
            }
        }
        
        internal static string DefaultTab1DD {
            get {
                return ResourceManager.GetString("DefaultTab1DD", resourceCulture);
            }
        }
        
        internal static string DefaultTab2DD {
            get {
                return ResourceManager.GetString("DefaultTab2DD", resourceCulture);
            }
        }
        
        internal static string DefaultTab3DD {
            get {
                return ResourceManager.GetString("DefaultTab3DD", resourceCulture);
            }
        }
        
        internal static string DefaultTab4DD {
            get {
                return ResourceManager.GetString("DefaultTab4DD", resourceCulture);
            }
        }
        
        internal static string DefaultZoomSelectTT {
            get {
                return ResourceManager.GetString("DefaultZoomSelectTT", resourceCulture);
            }
        }
        
        internal static string DescriptionCH {
            get {
                return ResourceManager.GetString("DescriptionCH", resourceCulture);
            }
        }
        
        internal static string DescriptionLT {
            get {
                return ResourceManager.GetString("DescriptionLT", resourceCulture);
            }
        }
        
        internal static string DetailsTVC {
            get {
                return ResourceManager.GetString("DetailsTVC", resourceCulture);
            }
        }
        
        internal static string DiagnosticsBody {
            get {
                return ResourceManager.GetString("DiagnosticsBody", resourceCulture);
            }
        }
        
        internal static string DiagnosticsErrorEM {
            get {
                return ResourceManager.GetString("DiagnosticsErrorEM", resourceCulture);
            }
        }
        
        internal static string DiagnosticsFileStoredM {
            get {
                return ResourceManager.GetString("DiagnosticsFileStoredM", resourceCulture);
            }
        }
        
        internal static string DiagnosticsInProgressM {
            get {
                return ResourceManager.GetString("DiagnosticsInProgressM", resourceCulture);
            }
        }
        
        internal static string DiagnosticsInProgressMT {
            get {
                return ResourceManager.GetString("DiagnosticsInProgressMT", resourceCulture);
            }
        }
        
        internal static string DiagnosticsSuccessM {
            get {
                return ResourceManager.GetString("DiagnosticsSuccessM", resourceCulture);
            }
        }
        
        internal static string DisconnectedLT {
            get {
                return ResourceManager.GetString("DisconnectedLT", resourceCulture);
            }
        }
        
        internal static string DisplayClockLT {
            get {
                return ResourceManager.GetString("DisplayClockLT", resourceCulture);
            }
        }
        
        internal static string DisplayedTimeZoneTT {
            get {
                return ResourceManager.GetString("DisplayedTimeZoneTT", resourceCulture);
            }
        }
        
        internal static string DocumentDescFD {
            get {
                return ResourceManager.GetString("DocumentDescFD", resourceCulture);
            }
        }
        
        internal static string DotLineLT {
            get {
                return ResourceManager.GetString("DotLineLT", resourceCulture);
            }
        }
        
        internal static string DownloadCalibrationM {
            get {
                return ResourceManager.GetString("DownloadCalibrationM", resourceCulture);
            }
        }
        
        internal static string DownloadDetailPT {
            get {
                return ResourceManager.GetString("DownloadDetailPT", resourceCulture);
            }
        }
        
        internal static string DownloadDownLoadC {
            get {
                return ResourceManager.GetString("DownloadDownLoadC", resourceCulture);
            }
        }
        
        internal static string DownloadDownLoadM {
            get {
                return ResourceManager.GetString("DownloadDownLoadM", resourceCulture);
            }
        }
        
        internal static string DownloadedLT {
            get {
                return ResourceManager.GetString("DownloadedLT", resourceCulture);
            }
        }
    }
}
