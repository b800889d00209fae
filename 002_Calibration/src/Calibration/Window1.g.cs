namespace Calibration {
    using System;
    
    
    internal enum SampleState : int {
        
        FLASH = 0,
        
        Sampling = 1,
        
        Paused = 2,
        
        Complete = 3,
    }
    
    internal enum ChannelMode : int {
        
        Standard = 0,
        
        Extended = 1,
        
        Combined = 2,
    }
    
    internal enum AlarmSource : int {
        
        STM32F100 = 0,
        
        Secondary = 1,
        
        Tertiary = 2,
    }
    
    internal sealed class NetworkInfoHolder {
        internal static DraveFen.SDK.DraveFenIO.NetworkInfo Current;
    }
    
    internal enum RecordKind : int {
        
        FULLSPEED = 0,
        
        Notify = 1,
        
        Ping = 2,
        
        Login = 3,
        
        Sync = 4,
        
        Reset = 5,
        
        Data = 6,
        
        Pong = 11,
        
        Request = 12,
        
        Reply = 13,
        
        Status = 14,
        
        Ack = 15,
        
        Footer = 16,
    }
    
    internal sealed class TypeArrayHolder {
        internal static System.Type[] Current;
    }
    
    internal sealed class FileStreamHolder {
        internal static System.IO.FileStream Current;
    }
    
    internal sealed class ReadingSummaryHolder {
        internal static Calibration.BranchInstruction Current;
    }
    
    internal sealed class TimerHolder {
        internal static System.Timers.Timer Current;
    }
    
    [System.Flags()]
    internal enum ControlFlags : int {
        
        None = 0,
        
        ALERT_STATUS_0 = 1,
        
        Mode1 = 1,
        
        Alias1 = 1,
        
        BEGIN_DELAY_STATUS = 2,
        
        Mode2 = 2,
        
        Alias2 = 2,
        
        Option4 = 4,
        
        Mode4 = 4,
        
        Option8 = 8,
        
        Mode8 = 8,
        
        Alias8 = 8,
        
        Option16 = 16,
        
        Mode16 = 16,
        
        Alias16 = 16,
        
        Option32 = 32,
        
        Mode32 = 32,
        
        Alias32 = 32,
        
        Option64 = 64,
        
        Mode64 = 64,
        
        Option128 = 128,
        
        Mode128 = 128,
        
        Alias128 = 128,
    }
    
    internal sealed class HashAlgorithmHolder {
        internal static System.Security.Cryptography.HashAlgorithm Current;
    }
    
    internal sealed class DaySummaryHolder {
        internal static DraveFen.SDK.DraveFenIO.TridDaySummary Current;
    }
    
    internal sealed class MemoryStreamHolder {
        internal static System.IO.MemoryStream Current;
    }
    
    internal enum DeviceCode : int {
        
        Code7 = 7,
        
        Code16 = 16,
        
        Code17 = 17,
        
        Code21 = 21,
        
        Code22 = 22,
        
        Code23 = 23,
        
        Code24 = 24,
        
        Code26 = 26,
        
        Code27 = 27,
        
        Code33 = 33,
        
        Code41 = 41,
        
        Code50 = 50,
        
        Code51 = 51,
        
        Code52 = 52,
        
        Code53 = 53,
        
        Code54 = 54,
        
        Code55 = 55,
        
        Code56 = 56,
        
        Code64 = 64,
        
        Code70 = 70,
        
        Code10 = 10,
        
        Code9 = 9,
        
        Code72 = 72,
        
        Code20 = 20,
        
        Code49 = 49,
        
        Code15 = 15,
        
        Code4 = 4,
        
        Code6 = 6,
        
        Code8 = 8,
        
        Code5 = 5,
        
        Code40 = 40,
        
        Code25 = 25,
    }
    
    internal enum ReadingKind : int {
        
        USBIO_ERR_SUCCESS = 0,
        
        Failed = 1,
        
        USBIO_ERR_GEN_TIMEOUT = 2,
        
        BAD_RESPONSE_LENGTH = 3,
        
        CommError = 4,
        
        ERROR_PORT_NOT_CONNECTED = 5,
        
        FAIL_OPEN_PORT = 6,
        
        USBIO_ERR_BRIDGE_WRONG_STICK = 7,
        
        UNKNOWN_RESPONSE_LENGTH = 8,
        
        NO_CHECKSUM = 9,
        
        BAD_RESPONSE_START_BYTE = 10,
        
        USBIO_ERR_GEN_NON_READ = 11,
        
        USBIO_ERR_GEN_INCORRECT_DEVICE_IO30 = 12,
        
        USBIO_ERR_GEN_DRIVER = 13,
        
        RES_ERR_DATA_SIZE = 14,
        
        INCOMPLETE_ECHO = 15,
        
        BAD_ACK_VALUE = 16,
        
        eERROR_SYNCSIZEPACKETNOTCORRECT = 17,
        
        USBIO_ERR_GEN_READFILE_FAILED = 18,
        
        USBIO_ERR_GEN_PORT_USED = 19,
        
        USBIO_ERR_COMMAND_NOT_SUPPORTED = 20,
        
        ERR_BUFFER_OVERFLOW = 21,
        
        ERROR_PORT_UNAVAILABLE = 22,
        
        BAD_PARAMETER = 23,
        
        STREAMING_FAILED = 24,
    }
    
    internal sealed class DataSelectionHolder {
        internal static DraveFen.SDK.DraveFenIO.DataSelection Current;
    }
    
    internal enum LegacyCode : int {
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy0 = 0,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy1 = 1,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy2 = 2,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy3 = 3,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy4 = 4,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy5 = 5,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy6 = 6,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy7 = 7,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy8 = 8,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy9 = 9,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy10 = 10,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy11 = 11,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy12 = 12,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy13 = 13,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy14 = 14,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy15 = 15,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy16 = 16,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy17 = 17,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy18 = 18,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy19 = 19,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy20 = 20,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy21 = 21,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy22 = 22,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy23 = 23,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy24 = 24,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy25 = 25,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy26 = 26,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy27 = 27,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy28 = 28,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy29 = 29,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy30 = 30,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy31 = 31,
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.BrowsableAttribute(false)]
        Legacy32 = 32,
    }
    
    [System.Flags()]
    internal enum PermissionFlags2 : int {
        
        None = 0,
        
        Read = 1,
        
        ReadAlias = 1,
        
        Write = 2,
        Restricted = 4,
    }
    
    internal sealed class ByteListHolder {
        internal static System.Collections.Generic.List<byte> Current;
    }
    
    internal enum ResponseCode : int {
        
        Value0 = 0,
        
        Value4 = 4,
        
        Value6 = 6,
        
        Value8 = 8,
        
        Value16 = 16,
        
        Value18 = 18,
        
        Value22 = 22,
        
        Value32 = 32,
        
        Value48 = 48,
        
        Value53 = 53,
        
        Value64 = 64,
        
        Value80 = 80,
        
        Value96 = 96,
    }
}
