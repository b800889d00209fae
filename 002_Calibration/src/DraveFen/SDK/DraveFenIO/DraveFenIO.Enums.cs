namespace DraveFen.SDK.DraveFenIO {
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    ///Flags used internally for the user accounts</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.FlagsAttribute()]
    public enum ACCOUNT_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///The account is valid</summary>
        VALID = 1,
        
        /// <summary>
        ///The account has been locked</summary>
        ACCOUNT_LOCKED = 2,
        
        /// <summary>
        ///The password for the account has expired</summary>
        PASSWORD_EXPIRED = 4,
        
        /// <summary>
        ///The password can be changed</summary>
        PASSWORD_CAN_CHANGE = 8,
        
        /// <summary>
        ///The session will time out after a certain period of idle time</summary>
        SESSION_IDLE_TIMEOUT = 16,
        
        /// <summary>
        ///The account is a reserved admin account</summary>
        RESERVED_ADMIN = 32,
        ACCOUNT_DISABLED = 64,
    }
    
    /// <summary>
    ///The flags used in the current alarm control configuration</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum ALARM_CONTROL_FLAG {
        
        /// <summary>
        ///Lower alarm</summary>
        DIRECTION_LOWER = 0,
        
        /// <summary>
        ///Upper alarm</summary>
        DIRECTION_UPPER = 1,
        
        /// <summary>
        ///Reserved</summary>
        RESERVED = 2,
        
        /// <summary>
        ///Instantaneous alert rejection is enabled</summary>
        INSTANT_ALERT_REJECT = 4,
        
        /// <summary>
        ///Immediate alert is enabled</summary>
        INSTANT_ALERT = 8,
        
        /// <summary>
        ///Delayed alert rejection is enabled</summary>
        DELAY_ALERT_REJECT = 16,
        
        /// <summary>
        ///Delay of alert rejection is consecutive</summary>
        DELAY_CONSEC = 32,
        
        /// <summary>
        ///Delay is enabled</summary>
        DELAY_ENABLED = 64,
        
        /// <summary>
        ///Alert control is enabled</summary>
        ENABLED = 128,
    }
    
    /// <summary>
    ///Flags for all alarm settings</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum ALARM_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///In Alarm</summary>
        IN_ALARM = 1,
        
        /// <summary>
        ///Alarm 1 Triggered</summary>
        ALARM1_TRIG = 4,
        
        /// <summary>
        ///Alarm 1 High</summary>
        ALARM1_HIGH = 8,
        
        /// <summary>
        ///Alarm 2 Triggered</summary>
        ALARM2_TRIG = 16,
        
        /// <summary>
        ///Alarm 2 High</summary>
        ALARM2_HIGH = 32,
        
        /// <summary>
        ///Alarm 3 Triggered</summary>
        ALARM3_TRIG = 64,
        
        /// <summary>
        ///Alarm 3 High</summary>
        ALARM3_HIGH = 128,
        
        /// <summary>
        ///Alarm 4 Triggered</summary>
        ALARM4_TRIG = 256,
        
        /// <summary>
        ///Alarm 4 High</summary>
        ALARM4_HIGH = 512,
        NOT_LOG_YET_ALRM = 1024,
    }
    
    /// <summary>
    ///Flags for alert settings</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum ALERT_CONTROL {
        
        /// <summary>
        ///The alert is for Low Alarm</summary>
        LOWER_ALARM = 0,
        
        /// <summary>
        ///The alert is for High Alarm</summary>
        UPPER_ALARM = 1,
        
        /// <summary>
        ///Latch</summary>
        LATCH = 2,
        
        /// <summary>
        ///Enable clear</summary>
        ENABLE_CLEAR = 4,
        
        /// <summary>
        ///Enable beeper</summary>
        ENABLE_BEEPER = 8,
        
        /// <summary>
        ///Enable instantaneous alarms</summary>
        ENABLE_INSTANT = 8,
        
        /// <summary>
        ///Enable accumulated delay trigger</summary>
        ACCDELAYTRIGGER = 16,
        
        /// <summary>
        ///Delay type is Consecutive</summary>
        DELAY_TYPE_CONSEC = 32,
        
        /// <summary>
        ///Delay is enabled</summary>
        ENABLE_DELAY = 64,
        
        /// <summary>
        ///Alert is enabled</summary>
        ENABLE_ALERT = 128,
        Both = 256,
        Dual = 512,
    }
    
    /// <summary>
    ///User account event flags</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum AUDIT_EVENT_ID {
        
        /// <summary>
        ///General event</summary>
        GENERAL = 0,
        
        /// <summary>
        ///A new user has been created</summary>
        USER_CREATED = 1,
        
        /// <summary>
        ///A user has been modified</summary>
        USER_MODIFIED = 2,
        
        /// <summary>
        ///A user has been deleted</summary>
        USER_REMOVED = 4,
        
        /// <summary>
        ///A user has logged on</summary>
        USER_LOGON = 8,
        
        /// <summary>
        ///A user has logged off</summary>
        USER_LOGOFF = 16,
        
        /// <summary>
        ///A user changed their password</summary>
        USER_CHANGE_PASSWORD = 32,
        
        /// <summary>
        ///A user added their signature</summary>
        USER_ADD_SIGNATURE = 64,
        
        /// <summary>
        ///A user opened a file</summary>
        USER_FILE_OPEN = 128,
        
        /// <summary>
        ///A device was configured</summary>
        USER_DRAVEFEN_CONFIGURE = 256,
        
        /// <summary>
        ///A data download was done</summary>
        USER_DRAVEFEN_DOWNLOAD = 512,
        
        /// <summary>
        ///A user hibernated the logger</summary>
        USER_DRAVEFEN_HIBERNATE = 1024,
        
        /// <summary>
        ///A new calibration has been applied</summary>
        USER_DRAVEFEN_SETCAL = 2048,
        
        /// <summary>
        ///A new user signature was created</summary>
        SIGNATURE_CREATED = 4096,
        
        /// <summary>
        ///A signature has been modified</summary>
        SIGNATURE_MODIFIED = 8192,
        
        /// <summary>
        ///A signature has been removed</summary>
        SIGNATURE_REMOVED = 16384,
    }
    
    /// <summary>
    ///Flags for user account events</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum AUDIT_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///The audit record was created during daylight saving time</summary>
        DAYLIGHT_TIME = 1,
        
        /// <summary>
        ///The audit event succeeded</summary>
        EVENT_SUCCESS = 2,
        
        /// <summary>
        ///The checksum of the audit record is valid</summary>
        CHECKSUM_VALID = 4,
        
        /// <summary>
        ///There is a user timestamp recorded</summary>
        HAS_USER_TIMESTAMP = 8,
        AUDIT_FLAGS_SERVERAPPROVED = 16,
    }
    
    /// <summary>
    ///Authority flags for user accounts</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum AUTHORITY_FLAGS {
        
        /// <summary>
        ///No authority</summary>
        NONE = 0,
        
        /// <summary>
        ///Download</summary>
        DOWNLOAD = 1,
        
        /// <summary>
        ///Configuration</summary>
        CONFIGURE = 2,
        
        /// <summary>
        ///Hibernation</summary>
        HIBERNATE = 4,
        
        /// <summary>
        ///Options automation</summary>
        OPTIONS_AUTOMATION = 16,
        
        /// <summary>
        ///Options chart</summary>
        OPTIONS_CHART = 32,
        
        /// <summary>
        ///Options COM ports</summary>
        OPTIONS_COMPORTS = 64,
        
        /// <summary>
        ///Options data</summary>
        OPTIONS_DATA = 128,
        
        /// <summary>
        ///Options date time</summary>
        OPTIONS_DATETIME = 256,
        
        /// <summary>
        ///Options folders</summary>
        OPTIONS_FOLDERS = 512,
        
        /// <summary>
        ///Options logging</summary>
        OPTIONS_LOGGING = 1024,
        
        /// <summary>
        ///Options general</summary>
        OPTIONS_GENERAL = 2048,
        
        /// <summary>
        ///Option server</summary>
        OPTIONS_SERVER = 4096,
        
        /// <summary>
        ///Options exports</summary>
        OPTIONS_EXPORTS = 8192,
        
        /// <summary>
        ///Options statistics</summary>
        OPTIONS_STATISTICS = 16384,
        
        /// <summary>
        ///Options updates</summary>
        OPTIONS_UPDATES = 32768,
        AUTHORITY_SUPER = 65536,
    }
    
    /// <summary>
    ///Calibration saving options</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.FlagsAttribute()]
    public enum CALIBRATION_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///Keep the existing readings</summary>
        KEEP_READINGS = 1,
        
        /// <summary>
        ///Update the calibration anyway</summary>
        UPDATE_ANYWAY = 2,
        CAL_CALIBRATED = 4,
    }
    
    /// <summary>
    ///Flags from the value that gets downloaded from the tag for a specific calibration</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum CALSET_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///The calibration can be restored</summary>
        CAN_RESTORE = 1,
        
        /// <summary>
        ///The current calibration is the default</summary>
        DEFAULT = 2,
        
        /// <summary>
        ///The calibration can be backed up</summary>
        CANBACKUP = 4,
        
        /// <summary>
        ///The calibration has been backed up</summary>
        BACKUP = 8,
        
        /// <summary>
        ///The calibration has not been changed</summary>
        UNCHANGED = 16,
    }
    
    /// <summary>
    ///The mode in which to open the COM port</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum COMMPORT_MODE {
        
        /// <summary>
        ///Open the port as standard port</summary>
        STANDARD = 0,
        
        /// <summary>
        ///Open the port as an overlapped port</summary>
        OVERLAPPED = 1,
    }
    
    /// <summary>
    ///Communication port type</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum COMMPORT_TYPE {
        
        /// <summary>
        ///Undefined</summary>
        UNDEFINED = 0,
        
        /// <summary>
        ///Standard serial port</summary>
        SERIAL = 1,
        
        /// <summary>
        ///MultiIO communications</summary>
        MULTIIO = 2,
        
        /// <summary>
        ///IrDA port</summary>
        IRDA = 3,
        
        /// <summary>
        ///USB port</summary>
        USB = 4,
        
        /// <summary>
        ///Bluetooth</summary>
        BLUETOOTH = 5,
        
        /// <summary>
        ///Android port</summary>
        ANDROID = 6,
        
        /// <summary>
        ///Combination of a serial and Bluetooth</summary>
        SERIALBLUETOOTH = 7,
        
        /// <summary>
        ///Human-interface device</summary>
        HID = 8,
        ALL = 9,
        /// <summary>001: network loggers (Ethernet, Wi-Fi)</summary>
        ETHERNET = 10,
        WIFI = 11,
    }
    
    /// <summary>
    ///Communication errors</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum COMMS_ERROR {
        
        /// <summary>
        ///No error</summary>
        NOERROR = 0,
        
        /// <summary>
        ///Internal error</summary>
        INTERNALERROR = 1,
        
        /// <summary>
        ///The message size is incorrect</summary>
        BADMSGSIZE = 2,
        
        /// <summary>
        ///Bad checksum</summary>
        BADFCHKSUM = 3,
        
        /// <summary>
        ///Incorrectly formatted communication character</summary>
        BADCOMCHAR = 4,
        
        /// <summary>
        ///Incorrect baud rate</summary>
        BADBAUDCODE = 16,
        
        /// <summary>
        /// This enum is serializable and visible to COM, so callers may store or marshal the raw
        /// number rather than the name. Keep 32 fixed here, and never renumber members to close
        /// gaps.
        /// </summary>
        NOLTA1 = 32,
        
        /// <summary>
        /// This value sits right after the previous one (32, 33). Value 34 is unused, and the next
        /// member is 35. Any new error code must take a number that no member already uses. Two
        /// names sharing one number would make a received code ambiguous when it is turned back
        /// into a name.
        /// </summary>
        NOLTA2 = 33,
        
        /// <summary>
        ///No response from the device</summary>
        LTNOREPLY = 35,
        
        /// <summary>
        ///No acknowledgement on a synchronous read</summary>
        SYNCREADNOACK = 48,
    }
    
    /// <summary>
    ///Flags for the display control</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.FlagsAttribute()]
    public enum DACONTROL_FLAGS {
        
        /// <summary>
        ///Pause 1 log</summary>
        PAUSE_1LOG = 1,
        
        /// <summary>
        ///Enable the alarm</summary>
        ENABLE_ALARM = 1,
        
        /// <summary>
        ///Pause 2 logs</summary>
        PAUSE_2LOG = 2,
        
        /// <summary>
        ///Enable the alarm arrow</summary>
        ENABLE_ALARM_ARROW = 2,
        
        /// <summary>
        ///Pause 4 logs</summary>
        PAUSE_4LOG = 4,
        
        /// <summary>
        ///Allow arrows</summary>
        ENABLE_ARROW = 4,
        
        /// <summary>
        ///Enable the alarm icon</summary>
        ENABLE_ALARM_ICON = 4,
        
        /// <summary>
        ///Pause 8 logs</summary>
        PAUSE_8LOG = 8,
        
        /// <summary>
        ///Show the count of the total days of records</summary>
        SHOW_COUNT_SUMDAYS = 16,
        
        /// <summary>
        ///Two-hour mode</summary>
        TIC_2HOUR_MODE = 16,
        
        /// <summary>
        ///Clear the alarm on download</summary>
        MA_DOWNLOADCLEAR = 16,
        
        /// <summary>
        ///Master alarm latch</summary>
        MASTER_ALARM_LATCH = 32,
        
        /// <summary>
        ///Reserved for alarm statistics</summary>
        ALARM_STATS_RES = 32,
        
        /// <summary>
        ///Master alarm clear</summary>
        MASTER_ALARM_CLEAR = 64,
        
        /// <summary>
        ///Reserved for monitoring</summary>
        MONITORING_RES = 64,
        
        /// <summary>
        ///Beeper installed</summary>
        BEEPER_INSTALLED = 128,
        
        /// <summary>
        ///Inclusive alarms</summary>
        INCLUSIVE_ALARMS = 128,
        
        /// <summary>
        ///Display Fahrenheit</summary>
        DISPLAY_FAHRENHEIT = 256,
        
        /// <summary>
        ///Enable restart</summary>
        ENABLE_RESTART = 512,
        
        /// <summary>
        ///Enable stop</summary>
        ENABLE_STOP = 1024,
        
        /// <summary>
        ///Clear the minimum and maximum values</summary>
        CLEAR_MIN_MAX = 1024,
        
        /// <summary>
        ///Quick start/stop</summary>
        QUICKSTARTSTOP = 2048,
        
        /// <summary>
        ///Diagnostic display mode</summary>
        DIAGNOSTIC_MODE = 2048,
        
        /// <summary>
        ///Disable prof display</summary>
        DISABLE_PROF_DISP = 2048,
        
        /// <summary>
        ///Internal lookup</summary>
        INTERNAL_LOOKUP = 4096,
        
        /// <summary>
        ///Flashing alert</summary>
        FLASHING_ALERT = 4096,
        
        /// <summary>
        ///Show threshold review</summary>
        SHOW_THRESH_REVIEW = 4096,
        
        /// <summary>
        ///Lookup table</summary>
        LOOKUP_TABLE = 8192,
        
        /// <summary>
        ///Power save</summary>
        POWER_SAVE = 16384,
        
        /// <summary>
        ///Enable display</summary>
        ENABLE_LCD = 32768,
        
        /// <summary>
        ///Power save 2</summary>
        POWER_SAVE2 = 32768,
        
        /// <summary>
        ///Inhibit UR display</summary>
        INHIBIT_UR_DISPLAY = 524288,
        
        /// <summary>
        ///Show the count of the total days of records</summary>
        SHOW_COUNT_SUMDAYS_USB = 1048576,
        
        /// <summary>
        ///Display alarm statistics</summary>
        DISP_ALARM_STATS = 4194304,
        
        /// <summary>
        ///Enable clock adjust</summary>
        ENABLE_CLOCK_ADJUST = 4194304,
        
        /// <summary>
        ///Display day min max statistics</summary>
        DISP_DAY_MINMAX = 8388608,
        NONE = 0,
        DAC_CYCLIC = 16777216,
        DAC_TIMEDSTART = 33554432,
        DEVICE_HAS_LED = 67108864,
        StatusFlagsMask1 = 134217728,
        TEMPERATURE_BASED_HIGHLIGHTING = 268435456,
        USE_SUMMARY_PAGE_2 = 536870912,
        // Names 001's document files use.
        DACONTROL_NO_DEC_PT = 1073741824,
        DACF_NetworkIsWPA = int.MinValue,
    }
    
    /// <summary>
    ///Flags for the configuration</summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.BrowsableAttribute(false)]
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.FlagsAttribute()]
    public enum DATA_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///The time zone has been set</summary>
        TIMEZONE_SET = 1,
        
        /// <summary>
        ///Daylight saving time is in effect</summary>
        TIMEZONE_DAYLIGHT = 2,
        
        /// <summary>
        ///The device has a password for configuration</summary>
        PASSWORD_CONFIG = 4,
        
        /// <summary>
        ///The device has a password for downloading</summary>
        PASSWORD_DOWNLOAD = 8,
        
        /// <summary>
        ///Alerts in Fahrenheit</summary>
        ALERT_FAHRENHEIT = 8,
        
        /// <summary>
        ///Leased trips</summary>
        LEASED_TRIPS = 16,
        
        /// <summary>
        ///The device is locked by a password</summary>
        PASSWORD_LOCKED = 32,
        
        /// <summary>
        ///Pre-start is disabled</summary>
        PRESTART_DISABLED = 64,
        
        /// <summary>
        ///Download stop</summary>
        DOWNLOAD_STOP = 128,
        DATA_AVAILABLE = 256,
        DataPackInformationMask = 512,
        TIMEZONE_ADJUST_FLAG = 1024,
        DF_STREAMING_ENABLED = 2048,
    }
    
    /// <summary>
    ///Flags for the device state and options</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum DEVICE_FLAGS {
        
        /// <summary>
        ///No settings</summary>
        NONE = 0,
        
        /// <summary>
        ///Continuous logging</summary>
        LOGGING_CONTINUOUS = 1,
        
        /// <summary>
        ///Currently logging</summary>
        LOGGING_CURRENTLY = 2,
        
        /// <summary>
        ///Pre-start enabled</summary>
        ENABLED_PRESTART = 4,
        
        /// <summary>
        ///Device has a lease</summary>
        LEASE_CONTROL = 8,
        
        /// <summary>
        ///Time zone is Daylight Saving Time</summary>
        TIMEZONE_DAYLIGHT = 16,
        
        /// <summary>
        ///Time zone has been set</summary>
        TIMEZONE_KNOWN = 32,
        
        /// <summary>
        ///Configuration is password protected</summary>
        PASSWORD_ENABLED = 64,
        
        /// <summary>
        ///The device is locked by a password</summary>
        PASSWORD_LOCKED = 128,
        
        /// <summary>
        ///Download stop</summary>
        DOWNLOAD_STOP = 256,
        
        /// <summary>
        ///Logging is disabled</summary>
        DISABLE_LOGGING = 512,
        
        /// <summary>
        ///The device supports hibernation</summary>
        CAN_HIBERNATE = 1024,
        
        /// <summary>
        ///Configuration is password protected for downloading</summary>
        PASSWORD_DOWNLOAD = 2048,
        
        /// <summary>
        ///The minimum and maximum values can be reset</summary>
        CAN_RESET_MINMAX = 4096,
        
        /// <summary>
        ///A download password can be set</summary>
        CAN_PASSWORD_DOWNLOAD = 8192,
        
        LTEXCEL_READER = 16384,
        
        DISABLE_INDIVIDUAL_USB_PDF = 32768,
        Basic10SecondTiming = 65536,
        CONFIGURED = 131072,
        DEVICEFLAGS_OVERRUN_STOP = 262144,
        DEVICE_PART_ID = 524288,
        DF_DELAY = 1048576,
        DF_USBBATTC = 2097152,
        HAS_EXT_EEPROM_1M_DEVICE = 4194304,
        INTERNAL_SENSOR = 8388608,
        IN_RANGE_POSSIBLE = 16777216,
        IS_LDA = 33554432,
        MANUAL_START_STOP = 67108864,
        NO_EOD = 134217728,
        NO_PDF = 268435456,
        OOL_POSSIBLE_24H = 536870912,
        START_NOW = 1073741824,
        DF_EXTRA_DATA_PRESENT = int.MinValue,
        // Names 001's device screens use: every bit is taken, so they share the top bit with DF_EXTRA_DATA_PRESENT.
        POST_LAUNCHED = int.MinValue,
        LT_TYPE_MASK = int.MinValue,
        WIRELESS = int.MinValue,
        GOOD_BATTERY_CHECK = int.MinValue,
        INTRINSIC = int.MinValue,
        BATTERY_WARNING = int.MinValue,
        HasHumidity = int.MinValue,
        HasExternalProbe = int.MinValue,
        WirelessCapable = int.MinValue,
        CloudLogger = int.MinValue,
        HIGHER_CHANNEL = int.MinValue,
        DEVSTATUS_FIRST_AL = int.MinValue,
        DEVSTATUS_CIRCULARLOG = int.MinValue,
        DEVSTATUS_TIMEONCE = int.MinValue,
        DEVSTATUS_HI_PROTECT = int.MinValue,
    }
    
    /// <summary>
    ///The type of the device</summary>
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum DEVICE_TYPE {
        
        /// <summary>
        ///Undefined type</summary>
        UNDEFINED = 0,
        
        /// <summary>
        /// The numbers in DEVICE_TYPE are the identity of each model. The enum is serializable and
        /// visible to COM, so a stored or marshalled value is read back only by its number.
        /// Reordering members is harmless, but changing a number remaps every saved value of that
        /// model to a different name.
        /// </summary>
        TRIX = 1,
        
        HAXO8 = 2,
        
        TREX8 = 3,
        
        SRIC4 = 4,
        
        TRIL8 = 5,
        
        TREL8 = 6,
        
        TRID = 7,
        
        TRED = 8,
        
        TIC20 = 9,
        
        TICT = 10,
        
        /// <summary>
        /// Value 11 is skipped between 10 and 12. An incoming 11 still casts to DEVICE_TYPE without
        /// error, but it matches no name here. Enum.IsDefined returns false for it, and ToString
        /// gives "11".
        /// </summary>
        IS0TAG = 12,
        
        USRIC8 = 13,
        
        UTRIX16 = 14,
        
        USRIC4 = 15,
        
        UTRID16 = 16,
        
        UTRIX16M = 17,
        
        USRIC8M = 18,
        
        USRIC4P = 19,
        
        USRIC16M = 20,
        
        UTRED30WIFI = 21,
        
        UTRED3016R = 22,
        
        UTRED16 = 23,
        
        UHADO16 = 24,
        
        UHAXO16 = 25,
        
        /// <summary>
        /// Numbering jumps from 25 to 168 here and runs in separate blocks: 168 to 170, 209 to 211,
        /// and 268 onward. Values between the blocks are not defined. A new model must not reuse a
        /// number already listed in any block.
        /// </summary>
        UTRED3016X2 = 168,
        
        UTREL3016X2 = 169,
        
        UTRED30WIFIX2 = 170,
        
        /// <summary>
        /// This block (209 to 211) is separate from the blocks before and after it. Keep its three
        /// values contiguous and unchanged.
        /// </summary>
        EV2G = 209,
        
        EV4G = 210,
        
        LTGEO = 211,
        
        /// <summary>
        /// The block starting at 268 is the largest range. Within it, 282 to 287 and 289 to 290 are
        /// unused.
        /// </summary>
        TRIX8 = 268,
        
        TRIX16 = 269,
        
        SRIL8 = 270,
        
        TRID307R = 271,
        
        TRID307F = 272,
        
        TRID307FW = 273,
        
        TRED307R = 274,
        
        TRED307F = 275,
        
        PTID307F = 276,
        
        PTED307F = 277,
        
        TIC20W1 = 278,
        
        TIC20W2 = 279,
        
        TIC20WP = 280,
        
        TIC20WR = 281,
        
        /// <summary>
        /// 288 stands alone between 281 and 291. Values 289 and 290 are not defined, so a raw value
        /// in that gap matches no name.
        /// </summary>
        USRIC = 288,
        
        TRED3016R = 291,
        
        TREL3016R = 292,
        
        USRID16 = 293,
        
        USRID16W = 294,
        
        UTREL3016R = 295,
        
        UTREL16 = 296,
        
        UTREL30WIFI = 297,
        
        UTREL30WIFIX2 = 298,
        
        UTRID30_16M = 299,
        
        UTRED30_16M = 300,
        
        TRED30_16U = 301,
        
        TREL30_16U = 302,
        
        UTRIL16 = 303,
        
        USRIL16 = 304,
        
        HAXO16U = 305,
        
        /// <summary>
        /// 306 is the highest value defined. The underlying type is int, so further models can take
        /// higher numbers without changing the enum's base type.
        /// </summary>
        HASO16U = 306,
        
        // Models named by the custom controls that match no member above (numbers kept apart from the list).
        USB_DEVICE_UTRID_PDF = 2001, LT_TEMP_BLE_50 = 2002, LT_TEMP_BLE_20 = 2003, LT_CO2 = 2004, LT_HUMIDITY_CO2 = 2005,
        LT_OCEAN_TEMP_PRESSURE = 2006, LT_OCEAN_TEMP_PRESSURE_L = 2007, LTAV = 2008, UTRIDMULTISAMPLE = 2009, LT_THERMOU = 2010,
        LT_THERMOC = 2011, LT_THERMOL = 2012, LT_TRI = 2013, LT_THERMOUSB = 2014, LT_THERMOR = 2015, LT_THERMO20 = 2016,
        LT_THERMOUX20 = 2017, LT_TRIPLE_DL = 2018, LT_USB = 2019, LT_PDF = 2020, LT_HIBERNATE = 2021, LT_THERMOUB = 2022,
        LT_THERMOBRDUSB = 2023, LT_THERMOU13 = 2024, LT_THERMOU13B = 2025, LT_THERMOU13BRDUSB = 2026, LT_THERMOU30B = 2027,
        LT_THERMOU30BRDUSB = 2028, LT_THERMORB = 2029, LT_PDF_BASIC = 2030, LT_TRIPLE = 2031, LT_THERMOU30 = 2032,
        LT_THERMOU30USB = 2033, LT_THERMOR13 = 2034, LT_THERMOU20 = 2035, LT_U14 = 2036, LT_U14REUSE = 2037,
        LT_THERMOBRD128 = 2038, LT_THERMORBRDUSB = 2039, USREC = 2040, LT_801 = 2041, LT_835 = 2042, HM_UTRID = 2043,
        UTRID_CAN = 2044, UT330 = 2045, HT4000 = 2046, Ht4000CToF = 2047, Ht4000FToC = 2048, Ht4000Percent = 2049,
        Ht4000PercentT = 2050,
        ERROR = 2051,
        CM1K = 2052,
        CT30 = 2053,
        DEVICE_LT30S = 2054,
        DLOGM = 2055,
        DLOGM_SW = 2056,
        DT_DETECT = 2057,
        DT_DUAL_TEMP = 2058,
        DT_LT4000P = 2059,
        DT_PHT = 2060,
        DT_TEMPERATURE = 2061,
        DT_TEMPSCAN = 2062,
        DT_VOC = 2063,
        DraveFenRadioTempHumidity = 2064,
        DraveFenRadioTempHumidityLight = 2065,
        DraveFenRadioThermo = 2066,
        FS2 = 2067,
        FS2_2 = 2068,
        FS2_2D = 2069,
        FS2_2D_SOURCE = 2070,
        FS2_2D_SW = 2071,
        FSH = 2072,
        LDA = 2073,
        LDAID = 2074,
        OS1_1 = 2075,
        OS1_2 = 2076,
        PDF = 2077,
        PDFID = 2078,
        SLT_30 = 2079,
        Sm7F3DraveFenRadioHandyTemp = 2080,
        Sm7F3DraveFenRadioSoilTemp = 2081,
        Sm7F3DraveFenRadioTempHumidity = 2082,
        Sm7F3DraveFenRadioTempHumidityLight = 2083,
        Sm7F3DraveFenRadioThermo = 2084,
        SytaVan30 = 2085,
        SytaVanTM362CUsb30 = 2086,
        SytaVanUsb30 = 2087,
        SytaVanWL30 = 2088,
        SytaVanWLExt30 = 2089,
        TGDA = 2090,
        TGDAID = 2091,
        TGP = 2092,
        TGPID = 2093,
        TLOGMC_2 = 2094,
        TLOG_2 = 2095,
        TLOG_2A = 2096,
        TRIX30_CT30 = 2097,
        TX30 = 2098,
        Tag76 = 2099,
        // Names 001's device screens use.
        DraveFen_NONE = 1001,
        LT50_MODEL = 1002,
        LT51_MODEL = 1003,
        RNTE105_MODEL = 1004,
        ALRTHTMP5_MODEL = 1005,
        TRIPPOD_MODEL = 1006,
        DraveFen_HAPI1 = 1007,
        DraveFen_HAPI1_2 = 1008,
        DraveFen_HAPI2 = 1009,
        HF125_MODEL = 1010,
        DraveFen_DIAGNOSIS = 1011,
        UTR_MODEL = 1012,
        LTR_MODEL = 1013,
        LT100_MODEL = 1014,
        LTI_MODEL = 1015,
        LR3_MODEL = 1016,
        DraveFen_HAPI3 = 1017,
        RN2483_MODEL = 1018,
        RN2903_MODEL = 1019,
        RNEGRH_MODEL = 1020,
        RNCO2_MODEL = 1021,
        RNAQP_MODEL = 1022,
        RNEGT_MODEL = 1023,
        RNPA_MODEL = 1024,
        RNMINI_MODEL = 1025,
        RNUTC_MODEL = 1026,
        RNGP_MODEL = 1027,
        RNSIM_MODEL = 1028,
        DraveFen_AQ = 1029,
        DraveFen_AC100 = 1030,
        DraveFen_AC101 = 1031,
        DraveFen_AC5 = 1032,
        DraveFen_QCS = 1033,
        DraveFen_T = 1034,
        DEVICE_TYPE_UNKNOWN = 1035,
        DEVICE_TYPE_Q30 = 1036,
        DEVICE_TYPE_UTRED = 1037,
        DEVICE_TYPE_UTREL = 1038,
        DEVICE_TYPE_TRED = 1039,
        DEVICE_TYPE_UTRIX = 1040,
        DEVICE_TYPE_LTI = 1041,
        BOTH = 1042,
        EEE = 1043,
        Sample = 1044,
        Humidity_Sample = 1045,
        Sample_2_3 = 1046,
        Sample_maginal = 1047,
        Sample_2_3_new = 1048,
        TP_2_3_Contact = 1049,
        Sample_2_3_New = 1050,
        TP = 1051,
        TP_1_1_2 = 1052,
        TP_2_3 = 1053,
        TPH_2_3 = 1054,
        TP_2_3_new = 1055,
        TPH_2_3_new = 1056,
        TP_2_3_New = 1057,
        TPH_2_3_New = 1058,
        TPH_1_1_2 = 1059,
        TPH = 1060,
        TP_Sample = 1061,
        TP_Standard = 1062,
        TP_Contact = 1063,
        TPH_LCD = 1064,
        DraveFen_HAL_RHT = 1065,
        Humidity = 1066,
        TP_LD = 1067,
        LDR = 1068,
        LDR_Marginal = 1069,
        TP_LIR_1 = 1070,
        TP_L = 1071,
        TP_LD_standard = 1072,
        TP_LD_NTC = 1073,
        Mx1x_mA = 1074,
        TP_Voltage_0to3V = 1075,
        Mx1x_010V = 1076,
        TP_X = 1077,
        TP_X_1_2 = 1078,
        TP_X_DPDT = 1079,
        TP_X_1_1_2 = 1080,
        TP_NTC = 1081,
        LDR_3 = 1082,
        TP_N = 1083,
        TP_DDDT = 1084,
        TPO_2_3 = 1085,
        TP_2_3_redchip = 1086,
        Mx1x_010V_2_3 = 1087,
        Mx1x_mA_2_3 = 1088,
        TP_NTC_2_3 = 1089,
        TP_Voltage_0to3V_2_3 = 1090,
        LDR_3_2_3 = 1091,
        TP_DPDT = 1092,
        USB = 1093,
        UNKNOWN = 1094,
        HIGH_G = 1095,
        TEMPTALE_4_GP = 1096,
        NIL = 1097,
        UPCC_T2 = 1098,
        PDF_S4 = 1099,
        PDF_S3 = 1100,
        HAZCHECK_HUMIDITY = 1101,
        HAZCHECK_TEMPERATURE = 1102,
        DEVICE_NONE = 1103,
        Bluetooth = 1104,
        None = 1105,
        TP_TPH = 1106,
        Cap_Humidity = 1107,
        DEV_TICTRIDENT_C = 1201,
    }
    
    /// <summary>
    ///Flags to indicate the channel that is required</summary>
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum DISPLAY_CHANNELS {
        
        /// <summary>
        ///All channels</summary>
        ALL = 0,
        
        /// <summary>
        ///Channel 1</summary>
        CH1 = 1,
        
        /// <summary>
        ///Channel 2</summary>
        CH2 = 2,
        NotFenretor = 4,
    }
}
