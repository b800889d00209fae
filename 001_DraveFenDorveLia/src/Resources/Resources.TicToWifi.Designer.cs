namespace DraveFen.DorveLia.Resources
{
    internal sealed partial class Resources
    {
        internal static string TictAlarm1LT
        {
            get
            {
                return ResourceManager.GetString("TictAlarm1LT", resourceCulture);
            }
        }
        
        internal static string TictAlarm2LT
        {
            get
            {
                return ResourceManager.GetString("TictAlarm2LT", resourceCulture);
            }
        }
        
        internal static string TictAlarm3LT
        {
            get
            {
                return ResourceManager.GetString("TictAlarm3LT", resourceCulture);
            }
        }
        
        internal static string TictAlarm4LT
        {
            get
            {
                return ResourceManager.GetString("TictAlarm4LT", resourceCulture);
            }
        }
        
        internal static string TimeFormatAMPM
        {
            get
            {
                return ResourceManager.GetString("TimeFormatAMPM", resourceCulture);
            }
        }
        
        internal static string TimeFormatAMPMShort
        {
            get
            {
                return ResourceManager.GetString("TimeFormatAMPMShort", resourceCulture);
            }
        }

        internal static string TimePickerUpTT
        {
            get
            {
                return ResourceManager.GetString("TimePickerUpTT", resourceCulture);
            }
        }
        
        internal static string TimePickerDownTT
        {
            get
            {
                return ResourceManager.GetString("TimePickerDownTT", resourceCulture);
            }
        }
        
        internal static string TimeSpanDayLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanDayLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanDaysLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanDaysLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanHourLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanHourLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanHoursLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanHoursLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanMinuteLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanMinuteLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanMinutesLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanMinutesLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanMinutesShort
        {
            get
            {
                return ResourceManager.GetString("TimeSpanMinutesShort", resourceCulture);
            }
        }
        
        internal static string TimeSpanSecondLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanSecondLT", resourceCulture);
            }
        }
        
        internal static string TimeSpanSecondsLT
        {
            get
            {
                return ResourceManager.GetString("TimeSpanSecondsLT", resourceCulture);
            }
        }
        
        internal static string TimeZoneConfigDD
        {
            get
            {
                return ResourceManager.GetString("TimeZoneConfigDD", resourceCulture);
            }
        }
        
        internal static string TimeZoneDownloadDD
        {
            get
            {
                return ResourceManager.GetString("TimeZoneDownloadDD", resourceCulture);
            }
        }
        
        internal static string TimeZoneLocalDD
        {
            get
            {
                return ResourceManager.GetString("TimeZoneLocalDD", resourceCulture);
            }
        }
        
        internal static string TimeZoneUTCDD
        {
            get
            {
                return ResourceManager.GetString("TimeZoneUTCDD", resourceCulture);
            }
        }
        
        internal static string ToTempLT
        {
            get
            {
                return ResourceManager.GetString("ToTempLT", resourceCulture);
            }
        }
        
        internal static string ToolStripUploadsLT
        {
            get
            {
                return ResourceManager.GetString("ToolStripUploadsLT", resourceCulture);
            }
        }
        
        internal static string TridDelayedLT
        {
            get
            {
                return ResourceManager.GetString("TridDelayedLT", resourceCulture);
            }
        }
        
        internal static string TridPausedTimeLT
        {
            get
            {
                return ResourceManager.GetString("TridPausedTimeLT", resourceCulture);
            }
        }
        
        internal static string TruncatedFileET
        {
            get
            {
                return ResourceManager.GetString("TruncatedFileET", resourceCulture);
            }
        }
        
        internal static string UnitCmLabel
        {
            get
            {
                return ResourceManager.GetString("UnitCmLabel", resourceCulture);
            }
        }
        
        internal static string UnitInchesLabel
        {
            get
            {
                return ResourceManager.GetString("UnitInchesLabel", resourceCulture);
            }
        }
        
        internal static string UnSupportedFileEM
        {
            get
            {
                return ResourceManager.GetString("UnSupportedFileEM", resourceCulture);
            }
        }
        
        internal static string UnSupportedFirmwareEM
        {
            get
            {
                return ResourceManager.GetString("UnSupportedFirmwareEM", resourceCulture);
            }
        }
        
        internal static string UnsupportedFormatEM
        {
            get
            {
                return ResourceManager.GetString("UnsupportedFormatEM", resourceCulture);
            }
        }
        
        internal static string UnsupportedProfileEM
        {
            get
            {
                return ResourceManager.GetString("UnsupportedProfileEM", resourceCulture);
            }
        }
        
        internal static string UnSupportedSensorEM
        {
            get
            {
                return ResourceManager.GetString("UnSupportedSensorEM", resourceCulture);
            }
        }
        
        internal static string UnsupportedVersionEM
        {
            get
            {
                return ResourceManager.GetString("UnsupportedVersionEM", resourceCulture);
            }
        }
        
        internal static string UpdateCheckM
        {
            get
            {
                return ResourceManager.GetString("UpdateCheckM", resourceCulture);
            }
        }
        
        internal static string UpdateComsEM
        {
            get
            {
                return ResourceManager.GetString("UpdateComsEM", resourceCulture);
            }
        }
        
        internal static string UpdateInstallM
        {
            get
            {
                return ResourceManager.GetString("UpdateInstallM", resourceCulture);
            }
        }
        
        internal static string UpdateLatestM
        {
            get
            {
                return ResourceManager.GetString("UpdateLatestM", resourceCulture);
            }
        }
        
        internal static string UpdateNewerM
        {
            get
            {
                return ResourceManager.GetString("UpdateNewerM", resourceCulture);
            }
        }
        
        internal static string UploadEmailFtpTT
        {
            get
            {
                return ResourceManager.GetString("UploadEmailFtpTT", resourceCulture);
            }
        }
        
        internal static string UploadEmailTT
        {
            get
            {
                return ResourceManager.GetString("UploadEmailTT", resourceCulture);
            }
        }
        
        internal static string UploadFtpTT
        {
            get
            {
                return ResourceManager.GetString("UploadFtpTT", resourceCulture);
            }
        }
        
        internal static string UploadLtoTT
        {
            get
            {
                return ResourceManager.GetString("UploadLtoTT", resourceCulture);
            }
        }
        
        internal static string USBInterfaceLT
        {
            get
            {
                return ResourceManager.GetString("USBInterfaceLT", resourceCulture);
            }
        }
        
        internal static string USBRecycleEM
        {
            get
            {
                return ResourceManager.GetString("USBRecycleEM", resourceCulture);
            }
        }
        
        internal static string USBREcycleLT
        {
            get
            {
                return ResourceManager.GetString("USBREcycleLT", resourceCulture);
            }
        }
        
        internal static string UserLogonErrorMT
        {
            get
            {
                return ResourceManager.GetString("UserLogonErrorMT", resourceCulture);
            }
        }
        
        internal static string UsernameCH
        {
            get
            {
                return ResourceManager.GetString("UsernameCH", resourceCulture);
            }
        }
        
        internal static string UserNameLT
        {
            get
            {
                return ResourceManager.GetString("UserNameLT", resourceCulture);
            }
        }
        
        internal static string UserServerConnectEM
        {
            get
            {
                return ResourceManager.GetString("UserServerConnectEM", resourceCulture);
            }
        }
        
        internal static string UserServerConnectTcpEM
        {
            get
            {
                return ResourceManager.GetString("UserServerConnectTcpEM", resourceCulture);
            }
        }
        
        internal static string UserServerInvalidIpEM
        {
            get
            {
                return ResourceManager.GetString("UserServerInvalidIpEM", resourceCulture);
            }
        }
        
        internal static string UserServerIpEM
        {
            get
            {
                return ResourceManager.GetString("UserServerIpEM", resourceCulture);
            }
        }
        
        internal static string UserServerMT
        {
            get
            {
                return ResourceManager.GetString("UserServerMT", resourceCulture);
            }
        }
        
        internal static string UserServerNameEM
        {
            get
            {
                return ResourceManager.GetString("UserServerNameEM", resourceCulture);
            }
        }
        
        internal static string UserServerPasswordChangeEM
        {
            get
            {
                return ResourceManager.GetString("UserServerPasswordChangeEM", resourceCulture);
            }
        }
        
        internal static string UserServerRegistryEM
        {
            get
            {
                return ResourceManager.GetString("UserServerRegistryEM", resourceCulture);
            }
        }
        
        internal static string UserServerTcpEM
        {
            get
            {
                return ResourceManager.GetString("UserServerTcpEM", resourceCulture);
            }
        }
        
        internal static string UsricDownloadPassM
        {
            get
            {
                return ResourceManager.GetString("UsricDownloadPassM", resourceCulture);
            }
        }
        
        internal static string UTCLT
        {
            get
            {
                return ResourceManager.GetString("UTCLT", resourceCulture);
            }
        }
        
        internal static string UTCTimeLT
        {
            get
            {
                return ResourceManager.GetString("UTCTimeLT", resourceCulture);
            }
        }
        
        internal static string UtridClearAlarmLT
        {
            get
            {
                return ResourceManager.GetString("UtridClearAlarmLT", resourceCulture);
            }
        }
        
        internal static string UtridLatchAlarmLT
        {
            get
            {
                return ResourceManager.GetString("UtridLatchAlarmLT", resourceCulture);
            }
        }
        
        internal static string UtridOKDescriptionLT
        {
            get
            {
                return ResourceManager.GetString("UtridOKDescriptionLT", resourceCulture);
            }
        }
        
        internal static string ValidCH
        {
            get
            {
                return ResourceManager.GetString("ValidCH", resourceCulture);
            }
        }
        
        internal static string ValueRangeLT
        {
            get
            {
                return ResourceManager.GetString("ValueRangeLT", resourceCulture);
            }
        }
        
        internal static string WaitRetryLT
        {
            get
            {
                return ResourceManager.GetString("WaitRetryLT", resourceCulture);
            }
        }
        
        internal static string WarningMessageMT
        {
            get
            {
                return ResourceManager.GetString("WarningMessageMT", resourceCulture);
            }
        }
        
        internal static string WifiHighPowerDD
        {
            get
            {
                return ResourceManager.GetString("WifiHighPowerDD", resourceCulture);
            }
        }
    }
}
