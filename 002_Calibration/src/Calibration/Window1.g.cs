namespace Calibration {
    using System;
    
    
    internal enum SampleState : int {
        
        Idle = 0,
        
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
        
        Primary = 0,
        
        Secondary = 1,
        
        Tertiary = 2,
    }
    
    internal sealed class NetworkInfoHolder {
        internal static DraveFen.SDK.DraveFenIO.NetworkInfo Current;
    }
    
    internal enum RecordKind : int {
        
        Header = 0,
        
        Reading = 1,
        
        Event = 2,
        
        Marker = 3,
        
        Summary = 4,
        
        Alarm = 5,
        
        Calibration = 6,
        
        Timestamp = 11,
        
        Diagnostic = 12,
        
        Config = 13,
        
        Status = 14,
        
        Checksum = 15,
        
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
        
        Option1 = 1,
        
        Mode1 = 1,
        
        Alias1 = 1,
        
        Option2 = 2,
        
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
        
        Slot0 = 0,
        
        Slot1 = 1,
        
        Slot2 = 2,
        
        Slot3 = 3,
        
        Slot4 = 4,
        
        Slot5 = 5,
        
        Slot6 = 6,
        
        Slot7 = 7,
        
        Slot8 = 8,
        
        Slot9 = 9,
        
        Slot10 = 10,
        
        Slot11 = 11,
        
        Slot12 = 12,
        
        Slot13 = 13,
        
        Slot14 = 14,
        
        Slot15 = 15,
        
        Slot16 = 16,
        
        Slot17 = 17,
        
        Slot18 = 18,
        
        Slot19 = 19,
        
        Slot20 = 20,
        
        Slot21 = 21,
        
        Slot22 = 22,
        
        Slot23 = 23,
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
