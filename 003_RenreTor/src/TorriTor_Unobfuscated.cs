/*
 * Defines the vocabulary of a firmware-update flow: a result-code set and a progress scale whose
 * middle range doubles as a percentage. A second namespace adds internal enums for connection
 * state, command opcodes, error kinds, update steps and diagnostic codes. It also declares an
 * interface exposing a device description and a static class of byte constants plus mutable static
 * fields for buffers, counters, timeouts, identifiers and flags. There are no methods. The static
 * fields are process-wide, so every reader sees the last value any code wrote.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace RenreTor
{
    /// <summary>
    /// Members have no explicit values, so OK is 0 and the rest count up by one to
    /// FW_FILE_TOO_SMALL at 30. Inserting a member mid-list renumbers every later one, which
    /// matters wherever these values are stored or compared as integers.
    /// </summary>
    public enum RESULT
    {
        OK,
        NO_REPLY,
        BAD_REPLY,
        OLD_BOOTLOADER,
        GETATTR_FAILURE,
        GETPCBA_FAILURE,
        UNKNOWN_DEVICE,
        NOT_REGISTERED,
        DEVICE_BUSY,
        FILE_LOAD_FAILED,
        INVALID_FILE,
        FIRMWARE_MODEL_MISMATCH,
        NOT_IN_BOOTLOADER,
        GET_BOOT_FAILURE,
        GET_APP_FAILURE,
        GET_DETAILS_FAILURE,
        SET_BOOTMODE_FAIL,
        SET_APPMODE_FAIL,
        PROGRAMMING_FAILURE,
        NO_FIRMWARE_FILE,
        DEVICE_NOT_FOUND,
        REQUIRES_OLD_BOOT,
        HID_SCAN_FAILURE,
        MEM_UPDATE_FAILED,
        RESULT_EXCEPTION_CRASH,
        RESULT_BOOT_NOT_IN_APPLICATION_MODE,
        USB_FAILED,
        BAD_ARGUMENT,
        FW_FILE_BAD,
        FW_FILE_NOT_FOUND,
        FW_FILE_TOO_SMALL
    }
    /// <summary>
    /// The PROGRESS_n members carry n itself as their value, so they can be read as a percentage:
    /// PROGRESS_45 is 0x2d, which is 45, and UPDATED at 0x64 is 100. FAILURE, NOUPDATE and
    /// RECOVERED sit just above 100, at 101, 102 and 103.
    /// </summary>
    public enum PROGRESS
    {
        NONE = 0x00,
        BOOTMODE = 0x01,
        ERASING = 0x02,
        PROGRAMMING = 0x03,
        PROGRESS_5 = 0x05,
        PROGRESS_10 = 0x0a,
        PROGRESS_15 = 0x0f,
        PROGRESS_20 = 0x14,
        PROGRESS_25 = 0x19,
        PROGRESS_30 = 0x1e,
        PROGRESS_35 = 0x23,
        PROGRESS_40 = 0x28,
        PROGRESS_45 = 0x2d,
        PROGRESS_50 = 0x32,
        PROGRESS_55 = 0x37,
        PROGRESS_60 = 0x3c,
        PROGRESS_65 = 0x41,
        PROGRESS_70 = 0x46,
        PROGRESS_75 = 0x4b,
        PROGRESS_80 = 0x50,
        PROGRESS_85 = 0x55,
        PROGRESS_90 = 0x5a,
        PROGRESS_95 = 0x5f,
        UPDATED = 0x64,
        FAILURE = 0x65,
        NOUPDATE = 0x66,
        RECOVERED = 0x67,
        /// <summary>
        /// These members take implicit values that continue from RECOVERED. WAITING is 104 and
        /// PROGRESS_RUN_APPLICATION is 111. Reordering or inserting here shifts them all.
        /// </summary>
        WAITING,
        SETTING_APPLICATION_MODE,
        FAILED_SETTING_APPLICATION_MODE,
        PROGRESS_COMMTEST,
        PROGRESS_PLATFORM,
        PROGRESS_FIRSTSECTOR_BOOT,
        PROGRESS_VERIFY,
        PROGRESS_RUN_APPLICATION,
        /// <summary>
        /// These explicit values are chosen so they do not collide with existing members.
        /// STARTED_CLEARING is 4, between PROGRAMMING and PROGRESS_5, and FINISHED_CLEARING is 96,
        /// between PROGRESS_95 and UPDATED. The Bluetooth markers, at 256 and 512, lie outside the
        /// 0 to 111 range.
        /// </summary>
        PROGRESS_STARTED_CLEARING = 0x04,
        PROGRESS_FINISHED_CLEARING = 0x60,
        PROGRESS_STARTED_BLUETOOTH_UPDATE = 0x100,
        PROGRESS_FINISHED_BLUETOOTH_UPDATE = 0x200,
        /// <summary>
        /// NULL is -1, the only negative member. Code that treats the value as a percentage must
        /// check for it first.
        /// </summary>
        NULL = -1,
    }
}
namespace DeviceLink
{
    /// <summary>
    /// The attributes only hide these members from designer property grids and editor completion.
    /// They do not change the values or runtime behavior.
    /// </summary>
    internal enum VisibilityLevel
    {
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Default = 0,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Advanced = 1,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Internal = 2,
    }

    /// <summary>
    /// The values are not contiguous: Faulted is 0x0f, so a range check against 0 to 2 would miss
    /// it.
    /// </summary>
    internal enum ConnectionMode
    {
        Disconnected = 0x00,
        Connected = 0x01,
        Faulted = 0x0f,
    }

    /// <summary>
    /// Every opcode fits in one byte, the largest being Lock at 0x75. Unlock is written in decimal;
    /// 83 is 0x53.
    /// </summary>
    internal enum CommandOpcode
    {
        Ping = 0x73,
        Reboot = 0x43,
        Query = 0x72,
        Flash = 0x69,
        VerifyImage = 0x6b,
        Lock = 0x75,
        Unlock = 83,
        Status = 0x45,
        Identify = 0x4c,
    }

    /// <summary>
    /// Ok is 0, and values 1 through 6 are contiguous. Fatal jumps to 0x99, which is 153 decimal,
    /// not 9.
    /// </summary>
    internal enum ErrorKind
    {
        Ok = 0x00,
        Timeout = 0x01,
        CrcMismatch = 0x02,
        Nack = 0x03,
        Overflow = 0x04,
        Aborted = 0x05,
        Unsupported = 0x06,
        Fatal = 0x99,
    }

    /// <summary>
    /// Values run 0 through 6 without gaps. This is a separate type from PROGRESS, so moving
    /// between the two needs an explicit cast and a check that the number means the same in both.
    /// </summary>
    internal enum UpdateStep
    {
        Idle = 0x00,
        Connect = 0x01,
        Erase = 0x02,
        Program = 0x03,
        Verify = 0x04,
        Updating = 0x05,
        Recovering = 0x06,
    }

    /// <summary>
    /// Thirty-three members cover 0x00 through 0x20 with no gaps. Reserved20 is written in decimal,
    /// but 20 equals 0x14, so the sequence stays consecutive.
    /// </summary>
    internal enum DiagnosticCode
    {
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved0 = 0x00,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved1 = 0x01,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved2 = 0x02,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved3 = 0x03,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved4 = 0x04,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved5 = 0x05,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved6 = 0x06,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved7 = 0x07,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved8 = 0x08,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved9 = 0x09,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved10 = 0x0a,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved11 = 0x0b,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved12 = 0x0c,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved13 = 0x0d,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved14 = 0x0e,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved15 = 0x0f,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved16 = 0x10,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved17 = 0x11,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved18 = 0x12,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved19 = 0x13,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved20 = 20,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved21 = 0x15,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved22 = 0x16,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved23 = 0x17,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved24 = 0x18,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved25 = 0x19,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved26 = 0x1a,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved27 = 0x1b,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved28 = 0x1c,
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        Reserved29 = 0x1d,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved30 = 0x1e,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved31 = 0x1f,
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        Reserved32 = 0x20,
    }

    /// <summary>
    /// Implementers supply a single read-only Device property. The attributes hide it from
    /// designers and editor completion but do not restrict access.
    /// </summary>
    internal interface IDeviceSource
    {
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        DeviceInfo Device { get; }
    }

    /// <summary>
    /// The class cannot be instantiated, and all of its fields are static. Any state stored here is
    /// shared by the whole process rather than held per device or per update.
    /// </summary>
    internal static class FirmwareUpdateConstants
    {
        /// <summary>
        /// These are compile-time constants, so their values are copied into every caller when
        /// compiled. Changing one requires rebuilding the code that uses it.
        /// </summary>
        internal const byte ControlCode1 = 0x5a;
        internal const byte ControlCode2 = 0x66;
        internal const byte ControlCode3 = 0x67;
        internal static readonly byte LookupByte22;
        internal const byte ControlCode4 = 0x76;
        internal const byte ControlCode5 = 0x77;
        /// <summary>
        /// Written in decimal; 80 is 0x50.
        /// </summary>
        internal const byte ControlCode6 = 80;
        internal const byte ControlCode7 = 0x51;
        /// <summary>
        /// Neither buffer has an initializer, so each is null until assigned. Because they are
        /// static, two concurrent users would share and overwrite the same arrays.
        /// </summary>
        internal static byte[] ScratchBuffer;
        internal static byte[] ResponseBuffer;
        internal static int RetryCount;
        internal static int ReadTimeout;
        internal static int WriteTimeout;
        internal static int PacketSize;
        internal static int BlockIndex;
        internal static int BlockCount;
        internal static int ChunkOffset;
        internal static int ChunkLength;
        internal static int ProgressValue;
        internal static int LastErrorCode;
        /// <summary>
        /// These counters are unsigned. A difference such as TotalBytes minus WrittenBytes wraps to
        /// a large positive number in an unchecked context if WrittenBytes is the larger.
        /// </summary>
        internal static uint TotalBytes;
        internal static uint WrittenBytes;
        internal static uint ReadBytes;
        internal static uint MaxImageBytes;
        internal static uint Crc32Value;
        internal static int StatusCode;
        internal static int ResponseLength;
        internal static int PageIndex;
        internal static int PageCount;
        internal static int SectorIndex;
        internal static int SectorCount;
        internal static int EraseCount;
        internal static int ProgramCount;
        internal static int VerifyCount;
        internal static int FirmwareVersion;
        internal static int HardwareRevision;
        internal static int DeviceAddress;
        /// <summary>
        /// These identifiers are ushort, limited to 0 through 65535.
        /// </summary>
        internal static ushort VendorId;
        internal static ushort ProductId;
        internal static ushort MinorRevision;
        internal static ushort ModelCode;
        internal static int EndpointNumber;
        internal static int InterfaceNumber;
        internal static int BootloaderVersion;
        internal static int AppVersion;
        internal static int ImageSize;
        internal static int ImageOffset;
        internal static int ChecksumValue;
        internal static int ExpectedChecksum;
        internal static int ReceivedChecksum;
        internal static int TransferFlags;
        internal static int RequestId;
        internal static int SequenceNumber;
        internal static int MaxRetries;
        internal static int DelayMs;
        internal static int BusyTimeout;
        internal static int PollInterval;
        internal static int ScanCount;
        internal static int FoundDeviceCount;
        /// <summary>
        /// This array is null until assigned.
        /// </summary>
        internal static int[] SectorMap;
        internal static readonly byte LookupByte01;
        internal static readonly byte LookupByte02;
        internal static readonly byte LookupByte03;
        internal static readonly byte LookupByte04;
        internal static readonly byte LookupByte05;
        internal static readonly byte LookupByte06;
        internal static readonly byte LookupByte07;
        internal static readonly byte LookupByte08;
        internal static readonly byte LookupByte09;
        internal static readonly byte LookupByte10;
        internal static readonly byte LookupByte11;
        internal static readonly byte LookupByte12;
        internal static readonly byte LookupByte13;
        internal static readonly byte LookupByte14;
        internal static readonly byte LookupByte15;
        internal static readonly byte LookupByte16;
        internal static readonly byte LookupByte17;
        internal static readonly byte LookupByte18;
        internal static readonly byte LookupByte19;
        internal static readonly byte LookupByte20;
        internal static readonly byte LookupByte23;
        internal static readonly string ProductLabel;
        internal static readonly byte LookupByte21;
        /// <summary>
        /// These flags start as false, and LastTransferred starts at 0, because none of them has an
        /// initializer.
        /// </summary>
        internal static bool IsInitialized;
        internal static bool IsConnected;
        internal static int LastTransferred;
    }
}
