#pragma warning disable 1591

namespace DraveFen.DorveLia.Resources {
    
    
    internal sealed partial class Resources {
        
        internal static string PDFMinMaxClearSymbol {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(43146), resourceCulture);
            }
        }

        internal static string PDFPausedSymbol {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(43115), resourceCulture);
            }
        }

        internal static string PDFTimeZoneLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(162891), resourceCulture);
            }
        }

        internal static string PDFUsbPauseSymbol {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(42976), resourceCulture);
            }
        }

        internal static string PleaseSelectNT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(3966), resourceCulture);
            }
        }

        internal static string PreserveDescriptionTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(19544), resourceCulture);
            }
        }

        internal static string PrestartStatisticsLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(31798), resourceCulture);
            }
        }

        internal static string ProductDownloadedM {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(205887), resourceCulture);
            }
        }

        internal static string ProfileAttributesCH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139578), resourceCulture);
            }
        }

        internal static string ProfileBrowseTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(140307), resourceCulture);
            }
        }

        internal static string ProfileConfigurePT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139096), resourceCulture);
            }
        }

        internal static string ProfileConfirmDeleteM {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139768), resourceCulture);
            }
        }

        internal static string ProfileConfirmReplaceM {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(160748), resourceCulture);
            }
        }

        internal static string ProfileErrorET {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(18069), resourceCulture);
            }
        }

        internal static string ProfileExportTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(140245), resourceCulture);
            }
        }

        internal static string ProfileFileFilterFS {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139729), resourceCulture);
            }
        }

        internal static string ProfileFileOpenFS {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139694), resourceCulture);
            }
        }

        internal static string ProfileFT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139675), resourceCulture);
            }
        }

        internal static string ProfileImportTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(140214), resourceCulture);
            }
        }

        internal static string ProfileLoadEM {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139648), resourceCulture);
            }
        }

        internal static string ProfileModelCH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139549), resourceCulture);
            }
        }

        internal static string ProfileNameCH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139522), resourceCulture);
            }
        }

        internal static string ProfileReloadTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(140276), resourceCulture);
            }
        }

        internal static string ProfileSaveEM {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(18180), resourceCulture);
            }
        }

        internal static string ProfilesPT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139292), resourceCulture);
            }
        }

        internal static string QuickConfigHeadingFH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(151773), resourceCulture);
            }
        }

        internal static string ReadingAverageLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(31065), resourceCulture);
            }
        }

        internal static string ReadingRange1DD {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(22968), resourceCulture);
            }
        }

        internal static string ReadingRange2DD {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(22999), resourceCulture);
            }
        }

        internal static string ReadingRange3DD {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(33192), resourceCulture);
            }
        }

        internal static string ReadingRange4DD {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(33242), resourceCulture);
            }
        }

        internal static string ReadingsFailureLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(156170), resourceCulture);
            }
        }

        internal static string ReadingsRangePreDD {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(23030), resourceCulture);
            }
        }

        internal static string ReConfigureButtonTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(139226), resourceCulture);
            }
        }

        internal static string Recorded1stRow1LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168555), resourceCulture);
            }
        }

        internal static string Recorded1stRow2LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168590), resourceCulture);
            }
        }

        internal static string Recorded1stRow3LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168625), resourceCulture);
            }
        }

        internal static string Recorded1stRow4LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168660), resourceCulture);
            }
        }

        internal static string Recorded1stRow5LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169272), resourceCulture);
            }
        }

        internal static string Recorded1stRow6LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169519), resourceCulture);
            }
        }

        internal static string Recorded1stRow7LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169554), resourceCulture);
            }
        }

        internal static string Recorded1stRow8LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169589), resourceCulture);
            }
        }

        internal static string Recorded2ndRow1LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169068), resourceCulture);
            }
        }

        internal static string Recorded2ndRow2LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169167), resourceCulture);
            }
        }

        internal static string Recorded2ndRow3LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(205924), resourceCulture);
            }
        }

        internal static string Recorded2ndRow4LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169237), resourceCulture);
            }
        }

        internal static string Recorded2ndRow5LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169202), resourceCulture);
            }
        }

        internal static string Recorded2ndRow6LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168695), resourceCulture);
            }
        }

        internal static string Recorded2ndRow7LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168765), resourceCulture);
            }
        }

        internal static string Recorded2ndRow8LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(168730), resourceCulture);
            }
        }

        internal static string Recorded3rdRow1LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169395), resourceCulture);
            }
        }

        internal static string RecordedDataLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(48168), resourceCulture);
            }
        }

        internal static string RecordedHeadingLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(169103), resourceCulture);
            }
        }

        internal static string RecorderConfigLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(141898), resourceCulture);
            }
        }

        internal static string RecorderInfoConfigLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(48127), resourceCulture);
            }
        }

        internal static string RecorderInfoLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(140583), resourceCulture);
            }
        }

        internal static string RepeatButtonBT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(19798), resourceCulture);
            }
        }

        internal static string RepeatButtonTT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(19738), resourceCulture);
            }
        }

        internal static string ReportAccum2ndLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(167629), resourceCulture);
            }
        }

        internal static string ReportAccumulativeLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(170574), resourceCulture);
            }
        }

        internal static string ReportColumnMaxCH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(48665), resourceCulture);
            }
        }

        internal static string ReportColumnMinCH {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(48700), resourceCulture);
            }
        }

        internal static string ReportConfigField1LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(167444), resourceCulture);
            }
        }

        internal static string ReportConfigField2LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(167288), resourceCulture);
            }
        }

        internal static string ReportConfigField3LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(167247), resourceCulture);
            }
        }

        internal static string ReportConfigField4LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(205959), resourceCulture);
            }
        }

        internal static string ReportConfigField5LT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(206000), resourceCulture);
            }
        }

        internal static string ReportConsecutiveLT {
            get {
                return global::Protection.ResourceStrings.GetString(global::Protection.ResourceStore.GetResourceManager(), global::Protection.StringTable.Get(170535), resourceCulture);
            }
        }
    }
}
