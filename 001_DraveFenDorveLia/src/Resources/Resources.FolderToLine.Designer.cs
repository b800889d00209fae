namespace DraveFen.DorveLia.Resources {
    internal sealed partial class Resources {
        
        internal static string FolderNameShortErrorEM {
            get {
                return ResourceManager.GetString("FolderNameShortErrorEM", resourceCulture);
            }
        }
        
        internal static string FolderNameShortMonth {
            get {
                return ResourceManager.GetString("FolderNameShortMonth", resourceCulture);
            }
        }
        
        internal static string FolderNameShortYear {
            get {
                return ResourceManager.GetString("FolderNameShortYear", resourceCulture);
            }
        }
        
        internal static string FolderNameTT {
            get {
                return ResourceManager.GetString("FolderNameTT", resourceCulture);
            }
        }
        
        internal static string FolderNameUser {
            get {
                return ResourceManager.GetString("FolderNameUser", resourceCulture);
            }
        }
        
        internal static string FolderNameWeekDay {
            get {
                return ResourceManager.GetString("FolderNameWeekDay", resourceCulture);
            }
        }
        
        internal static string FolderNameWeekYear {
            get {
                return ResourceManager.GetString("FolderNameWeekYear", resourceCulture);
            }
        }
        
        internal static string FontStyle1DD {
            get {
                return ResourceManager.GetString("FontStyle1DD", resourceCulture);
            }
        }
        
        internal static string FontStyle2DD {
            get {
                return ResourceManager.GetString("FontStyle2DD", resourceCulture);
            }
        }
        
        internal static string FontStyle3DD {
            get {
                return ResourceManager.GetString("FontStyle3DD", resourceCulture);
            }
        }
        
        internal static string FontStyle4DD {
            get {
                return ResourceManager.GetString("FontStyle4DD", resourceCulture);
            }
        }
        
        internal static string FormAboutFH {
            get {
                return ResourceManager.GetString("FormAboutFH", resourceCulture);
            }
        }
        
        internal static string FormHelpFH {
            get {
                return ResourceManager.GetString("FormHelpFH", resourceCulture);
            }
        }
        
        internal static string FormPasswordFH {
            get {
                return ResourceManager.GetString("FormPasswordFH", resourceCulture);
            }
        }
        
        internal static string FromTempLT {
            get {
                return ResourceManager.GetString("FromTempLT", resourceCulture);
            }
        }
        
        internal static string FTPConnectErrorEM {
            get {
                return ResourceManager.GetString("FTPConnectErrorEM", resourceCulture);
            }
        }
        
        internal static string FTPCreateFolderEM {
            get {
                return ResourceManager.GetString("FTPCreateFolderEM", resourceCulture);
            }
        }
        
        internal static string FTPFolderInvalidEM {
            get {
                return ResourceManager.GetString("FTPFolderInvalidEM", resourceCulture);
            }
        }
        
        internal static string FTPProxyServerLT {
            get {
                return ResourceManager.GetString("FTPProxyServerLT", resourceCulture);
            }
        }
        
        internal static string FTPTestRemovalEM {
            get {
                return ResourceManager.GetString("FTPTestRemovalEM", resourceCulture);
            }
        }
        
        internal static string FTPWriteFileEM {
            get {
                return ResourceManager.GetString("FTPWriteFileEM", resourceCulture);
            }
        }
        
        internal static string FullNameCH {
            get {
                return ResourceManager.GetString("FullNameCH", resourceCulture);
            }
        }
        
        internal static string FullNameLT {
            get {
                return ResourceManager.GetString("FullNameLT", resourceCulture);
            }
        }
        
        internal static string GridViewCopyAllCommandLT {
            get {
                return ResourceManager.GetString("GridViewCopyAllCommandLT", resourceCulture);
            }
        }
        
        internal static string GridViewCopyCommandLT {
            get {
                return ResourceManager.GetString("GridViewCopyCommandLT", resourceCulture);
            }
        }
        
        internal static string HaxoStatsType1DD {
            get {
                return ResourceManager.GetString("HaxoStatsType1DD", resourceCulture);
            }
        }
        
        internal static string HaxoStatsType2DD {
            get {
                return ResourceManager.GetString("HaxoStatsType2DD", resourceCulture);
            }
        }
        
        internal static string HaxoStatsType3DD {
            get {
                return ResourceManager.GetString("HaxoStatsType3DD", resourceCulture);
            }
        }
        
        internal static string HibernateColumn1LT {
            get {
                return ResourceManager.GetString("HibernateColumn1LT", resourceCulture);
            }
        }
        
        internal static string HibernateColumn2LT {
            get {
                return ResourceManager.GetString("HibernateColumn2LT", resourceCulture);
            }
        }
        
        internal static string HibernateColumn3LT {
            get {
                return ResourceManager.GetString("HibernateColumn3LT", resourceCulture);
            }
        }
        
        internal static string HibernateColumn4LT {
            get {
                return ResourceManager.GetString("HibernateColumn4LT", resourceCulture);
            }
        }
        
        internal static string HibernateDetailPT {
            get {
                return ResourceManager.GetString("HibernateDetailPT", resourceCulture);
            }
        }
        
        internal static string HibernateHeadingFH {
            get {
                return ResourceManager.GetString("HibernateHeadingFH", resourceCulture);
            }
        }
        
        internal static string HibernateResultLT {
            get {
                return ResourceManager.GetString("HibernateResultLT", resourceCulture);
            }
        }
        
        internal static string HibernateWarningM {
            get {
                return ResourceManager.GetString("HibernateWarningM", resourceCulture);
            }
        }
        
        internal static string HibernateWarningMT {
            get {
                return ResourceManager.GetString("HibernateWarningMT", resourceCulture);
            }
        }
        
        internal static string HidBootLoaderEM {
            get {
                return ResourceManager.GetString("HidBootLoaderEM", resourceCulture);
            }
        }
        
        internal static string HidInterfaceNameLT {
            get {
                return ResourceManager.GetString("HidInterfaceNameLT", resourceCulture);
            }
        }
        
        internal static string HighAlarmLT {
            get {
                return ResourceManager.GetString("HighAlarmLT", resourceCulture);
            }
        }
        
        internal static string HighAlarmsLT {
            get {
                return ResourceManager.GetString("HighAlarmsLT", resourceCulture);
            }
        }
        
        internal static string HumAlertRangeBT {
            get {
                return ResourceManager.GetString("HumAlertRangeBT", resourceCulture);
            }
        }
        
        internal static string HumMarkersLT {
            get {
                return ResourceManager.GetString("HumMarkersLT", resourceCulture);
            }
        }
        
        internal static string ImageFormatemfDD {
            get {
                return ResourceManager.GetString("ImageFormatemfDD", resourceCulture);
            }
        }
        
        internal static string ImageFormatgifDD {
            get {
                return ResourceManager.GetString("ImageFormatgifDD", resourceCulture);
            }
        }
        
        internal static string ImageFormatjpgDD {
            get {
                return ResourceManager.GetString("ImageFormatjpgDD", resourceCulture);
            }
        }
        
        internal static string ImageFormatpngDD {
            get {
                return ResourceManager.GetString("ImageFormatpngDD", resourceCulture);
            }
        }
        
        internal static string ImportSuccessM {
            get {
                return ResourceManager.GetString("ImportSuccessM", resourceCulture);
            }
        }
        
        internal static string IndicatorInfoLT {
            get {
                return ResourceManager.GetString("IndicatorInfoLT", resourceCulture);
            }
        }
        
        internal static string InitializingLT {
            get {
                return ResourceManager.GetString("InitializingLT", resourceCulture);
            }
        }
        
        internal static string InstallUpdateBT {
            get {
                return ResourceManager.GetString("InstallUpdateBT", resourceCulture);
            }
        }
        
        internal static string InterfaceBlockedLT {
            get {
                return ResourceManager.GetString("InterfaceBlockedLT", resourceCulture);
            }
        }
        
        internal static string InterfaceChangedLT {
            get {
                return ResourceManager.GetString("InterfaceChangedLT", resourceCulture);
            }
        }
        
        internal static string InterfaceEmptyLT {
            get {
                return ResourceManager.GetString("InterfaceEmptyLT", resourceCulture);
            }
        }
        
        internal static string InterfaceNoReadingsLT {
            get {
                return ResourceManager.GetString("InterfaceNoReadingsLT", resourceCulture);
            }
        }
        
        internal static string InvalidAttachmentEM {
            get {
                return ResourceManager.GetString("InvalidAttachmentEM", resourceCulture);
            }
        }
        
        internal static string InvalidReadingET {
            get {
                return ResourceManager.GetString("InvalidReadingET", resourceCulture);
            }
        }
        
        internal static string InvalidRecipientEM {
            get {
                return ResourceManager.GetString("InvalidRecipientEM", resourceCulture);
            }
        }
        
        internal static string InvalidRecipientTT {
            get {
                return ResourceManager.GetString("InvalidRecipientTT", resourceCulture);
            }
        }
        
        internal static string IssuedByCH {
            get {
                return ResourceManager.GetString("IssuedByCH", resourceCulture);
            }
        }
        
        internal static string IssuedByLT {
            get {
                return ResourceManager.GetString("IssuedByLT", resourceCulture);
            }
        }
        
        internal static string KeySelect1DD {
            get {
                return ResourceManager.GetString("KeySelect1DD", resourceCulture);
            }
        }
        
        internal static string KeySelect2DD {
            get {
                return ResourceManager.GetString("KeySelect2DD", resourceCulture);
            }
        }
        
        internal static string KeySelect3DD {
            get {
                return ResourceManager.GetString("KeySelect3DD", resourceCulture);
            }
        }
        
        internal static string KeySelect4DD {
            get {
                return ResourceManager.GetString("KeySelect4DD", resourceCulture);
            }
        }
        
        internal static string KTProductName {
            get {
                return ResourceManager.GetString("KTProductName", resourceCulture);
            }
        }
        
        internal static string LastMarkZoomStatisticsLT {
            get {
                return ResourceManager.GetString("LastMarkZoomStatisticsLT", resourceCulture);
            }
        }
        
        internal static string LegendOpenTT {
            get {
                return ResourceManager.GetString("LegendOpenTT", resourceCulture);
            }
        }
        
        internal static string LineThinkness1DD {
            get {
                return ResourceManager.GetString("LineThinkness1DD", resourceCulture);
            }
        }
    }
}
