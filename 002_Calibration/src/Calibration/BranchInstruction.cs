/*
 * Holds a device session's state in plain fields. Most fields are private and reached through
 * internal properties whose getters and setters only read and write the backing field. The
 * remaining members are bare fields. No accessor checks, converts or raises anything, so every
 * value is stored as given and read back unchanged, including null for the string, array and list
 * members. The type is abstract with a protected, empty constructor, so all state starts at the
 * language defaults and is filled in later by code that sets the properties and fields.
 */
using System;
using System.Collections.Generic;

namespace Calibration {
    internal abstract partial class BranchInstruction : AbstractDeviceSession {
        /// <summary>
        /// These private fields start at their defaults: false for flags, 0 for the integer sizes,
        /// counts and offsets and for enum values, DateTime.MinValue for the dates and
        /// TimeSpan.Zero for the interval. Code that reads one before it is set gets that default,
        /// not an error.
        /// </summary>
        private SampleState memorySource;
        private uint memorySize;
        private uint ltaTimeoutActive;
        private uint ltaTimeoutStatic;
        /// <summary>
        /// This field is a signed int, unlike the unsigned sizes and timeouts around it, so it can
        /// hold a negative value. The other int offsets (downloadClockOffset, loggerOffset,
        /// SecondsOffset) can too.
        /// </summary>
        private int displayClockOffset;
        private bool getDataForceDownload;
        private uint logSize;
        private uint logBufferSize;
        private bool sleepStart;
        private ushort passwordLength;
        private ushort userInfoLength;
        private bool battCapLossCalculated;
        private byte formatVersion;
        private bool stoppedLogging;
        /// <summary>
        /// TimeSpan.Zero is the default here, so an unset interval reads as zero length rather than
        /// as missing.
        /// </summary>
        private TimeSpan sleepInterval;
        private ushort fileVersion;
        private DateTime downloaded;
        private int downloadClockOffset;
        private ModuleFlags ltStatus;
        private ControlFlags alertStatus;
        private OptionFlags alertControl;
        private PermissionFlags userStatus;
        private DraveFen.SDK.DraveFenIO.LCONTROL logControl;
        private DraveFen.SDK.DraveFenIO.DATA_FLAGS dataFlags;
        private uint minLogInterval;
        private uint maxLogInterval;
        private uint maxRecordDelay;
        private ushort passwordBytes;
        private ushort userInfoBytes;
        private ushort channelInfoBytes;
        private DraveFen.SDK.DraveFenIO.TEMP_LIMITS lowerTempLimit;
        private DraveFen.SDK.DraveFenIO.TEMP_LIMITS upperTempLimit;
        private DateTime pcCurrentDate;
        private DateTime loggerDate;
        private int loggerOffset;
        private bool reCalibrated;
        private byte calInstallKey;
        private byte calVersion;
        private DateTime displayTime;
        private bool fromFile;
        private uint maxBuffer;
        private AlarmSource chipType;
        private DateTime regRetrievalTime;
        private DraveFen.SDK.DraveFenIO.DEVICE_TYPE deviceModel;
        private ushort blockByteSize;
        private bool readRepeat;
        private ushort ticProfile;
        private ushort productId;
        private DraveFen.SDK.DraveFenIO.SENSOR_SCALE selectedScale;
        private SwitchFlags controlFlags;
        private string serialNumber;
        private bool fixCalibration;
        private int usricRawHigh;
        private int usricRawLow;
        private int[] usricRawAlerts;
        private int[] usricRawAlerts2;
        private byte[] newRegisters;
        private LevelKind minMaxControlValue;
        private bool multiSensor;
        /// <summary>
        /// From here down the members are fields without accessors. They are visible to the
        /// assembly (internal), to derived types (protected) or to any code (public), so they can
        /// be written directly without going through a property.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.TridDaySummary DaySummary;
        internal List<DraveFen.SDK.DraveFenIO.TridDaySummary> TridDayList;
        internal DraveFen.SDK.DraveFenIO.TicDaySummary TicDay;
        internal DraveFen.SDK.DraveFenIO.IsoTagDaySummary IsoTagDay;
        internal DraveFen.SDK.DraveFenIO.SDKMemory PrimaryMemory;
        internal DraveFen.SDK.DraveFenIO.SDKMemory SecondaryMemory;
        internal byte[] CalibrationBytes;
        /// <summary>
        /// None of the lists is created here. Each one is null until some code assigns it, so
        /// calling Add or reading Count before that throws NullReferenceException.
        /// </summary>
        internal List<byte> ByteTable;
        internal List<byte> RawData;
        internal List<byte> AccumulatedData;
        internal List<byte> ChannelTable;
        internal List<SensorTable> LogEntries;
        protected bool ExtendedFlag2;
        protected bool IsBusy2;
        protected uint DataOffsetA;
        protected uint AuxiliaryOffset;
        protected uint DataOffsetC;
        protected uint DataOffsetD;
        protected uint DataOffsetE;
        protected int SecondsOffset;
        protected DateTime BaseTime;
        protected bool ExtraFlagA;
        protected bool ExtraFlagB;
        protected bool ExtendedFlag;
        protected ResultKind ExtraInfo;
        /// <summary>
        /// This protected array and the internal CalibrationBytes are two separate fields. Nothing
        /// in this class copies one into the other or keeps them in step.
        /// </summary>
        protected byte[] CalibrationBytes2;
        protected DateTime CreatedAt;
        /// <summary>
        /// These two flags are public and writable from any code, unlike the rest of the state.
        /// Nothing here resets them, so they stay false until set and then keep the last value
        /// written.
        /// </summary>
        public bool CalibrationApplied;
        public bool IsLocked;
        /// <summary>
        /// Only a derived type can call this constructor. It sets no field and does no work, so a
        /// new instance has every member at its default.
        /// </summary>
        protected BranchInstruction() {
        }
        /// <summary>
        /// Each property reads and writes exactly one private field. A few property names differ
        /// from their fields: UStatus uses userStatus, LControl uses logControl and MinMaxControl
        /// uses minMaxControlValue, so search by field name when tracing a value.
        /// </summary>
        internal SampleState MemorySource { get { return memorySource; } set { memorySource = value; } }
        internal uint MemorySize { get { return memorySize; } set { memorySize = value; } }
        internal uint LTATimeoutActive { get { return ltaTimeoutActive; } set { ltaTimeoutActive = value; } }
        internal uint LTATimeoutStatic { get { return ltaTimeoutStatic; } set { ltaTimeoutStatic = value; } }
        internal int DisplayClockOffset { get { return displayClockOffset; } set { displayClockOffset = value; } }
        internal bool GetDataForceDownload { get { return getDataForceDownload; } set { getDataForceDownload = value; } }
        internal uint LogSize { get { return logSize; } set { logSize = value; } }
        internal uint LogBufferSize { get { return logBufferSize; } set { logBufferSize = value; } }
        internal bool SleepStart { get { return sleepStart; } set { sleepStart = value; } }
        internal ushort PasswordLength { get { return passwordLength; } set { passwordLength = value; } }
        internal ushort UserInfoLength { get { return userInfoLength; } set { userInfoLength = value; } }
        internal bool BattCapLossCalculated { get { return battCapLossCalculated; } set { battCapLossCalculated = value; } }
        internal byte FormatVersion { get { return formatVersion; } set { formatVersion = value; } }
        internal bool StoppedLogging { get { return stoppedLogging; } set { stoppedLogging = value; } }
        internal TimeSpan SleepInterval { get { return sleepInterval; } set { sleepInterval = value; } }
        internal ushort FileVersion { get { return fileVersion; } set { fileVersion = value; } }
        internal DateTime Downloaded { get { return downloaded; } set { downloaded = value; } }
        internal int DownloadClockOffset { get { return downloadClockOffset; } set { downloadClockOffset = value; } }
        internal ModuleFlags LTStatus { get { return ltStatus; } set { ltStatus = value; } }
        internal ControlFlags AlertStatus { get { return alertStatus; } set { alertStatus = value; } }
        internal OptionFlags AlertControl { get { return alertControl; } set { alertControl = value; } }
        internal PermissionFlags UStatus { get { return userStatus; } set { userStatus = value; } }
        internal DraveFen.SDK.DraveFenIO.LCONTROL LControl { get { return logControl; } set { logControl = value; } }
        internal DraveFen.SDK.DraveFenIO.DATA_FLAGS DataFlags { get { return dataFlags; } set { dataFlags = value; } }
        internal uint MinLogInterval { get { return minLogInterval; } set { minLogInterval = value; } }
        internal uint MaxLogInterval { get { return maxLogInterval; } set { maxLogInterval = value; } }
        internal uint MaxRecordDelay { get { return maxRecordDelay; } set { maxRecordDelay = value; } }
        internal ushort PasswordBytes { get { return passwordBytes; } set { passwordBytes = value; } }
        internal ushort UserInfoBytes { get { return userInfoBytes; } set { userInfoBytes = value; } }
        internal ushort ChannelInfoBytes { get { return channelInfoBytes; } set { channelInfoBytes = value; } }
        internal DraveFen.SDK.DraveFenIO.TEMP_LIMITS LowerTempLimit { get { return lowerTempLimit; } set { lowerTempLimit = value; } }
        internal DraveFen.SDK.DraveFenIO.TEMP_LIMITS UpperTempLimit { get { return upperTempLimit; } set { upperTempLimit = value; } }
        internal DateTime PCCurrentDate { get { return pcCurrentDate; } set { pcCurrentDate = value; } }
        internal DateTime LoggerDate { get { return loggerDate; } set { loggerDate = value; } }
        internal int LoggerOffset { get { return loggerOffset; } set { loggerOffset = value; } }
        internal bool ReCalibrated { get { return reCalibrated; } set { reCalibrated = value; } }
        internal byte CalInstallKey { get { return calInstallKey; } set { calInstallKey = value; } }
        internal byte CalVersion { get { return calVersion; } set { calVersion = value; } }
        internal DateTime DisplayTime { get { return displayTime; } set { displayTime = value; } }
        internal bool FromFile { get { return fromFile; } set { fromFile = value; } }
        internal uint MaxBuffer { get { return maxBuffer; } set { maxBuffer = value; } }
        internal AlarmSource ChipType { get { return chipType; } set { chipType = value; } }
        internal DateTime RegRetrievalTime { get { return regRetrievalTime; } set { regRetrievalTime = value; } }
        internal DraveFen.SDK.DraveFenIO.DEVICE_TYPE DeviceModel { get { return deviceModel; } set { deviceModel = value; } }
        internal ushort BlockByteSize { get { return blockByteSize; } set { blockByteSize = value; } }
        internal bool ReadRepeat { get { return readRepeat; } set { readRepeat = value; } }
        internal ushort TICProfile { get { return ticProfile; } set { ticProfile = value; } }
        internal ushort ProductID { get { return productId; } set { productId = value; } }
        internal DraveFen.SDK.DraveFenIO.SENSOR_SCALE SelectedScale { get { return selectedScale; } set { selectedScale = value; } }
        /// <summary>
        /// The property's type is SwitchFlags, but its name matches the ControlFlags type used for
        /// AlertStatus. In expressions inside this class, ControlFlags.Something binds to this
        /// property, not to that type, so the type must be reached through a qualified name there.
        /// </summary>
        internal SwitchFlags ControlFlags { get { return controlFlags; } set { controlFlags = value; } }
        /// <summary>
        /// The serial number defaults to null, not an empty string. Callers that format or compare
        /// it before it is set must handle null.
        /// </summary>
        internal string SerialNumber { get { return serialNumber; } set { serialNumber = value; } }
        internal bool FixCalibration { get { return fixCalibration; } set { fixCalibration = value; } }
        internal int UsricRawHigh { get { return usricRawHigh; } set { usricRawHigh = value; } }
        internal int UsricRawLow { get { return usricRawLow; } set { usricRawLow = value; } }
        /// <summary>
        /// The int arrays here and the byte array below are held by reference. The getter returns
        /// the same array the setter received, so changing an element through any reference changes
        /// what every later reader sees. Setting null is accepted.
        /// </summary>
        internal int[] USricRawAlerts { get { return usricRawAlerts; } set { usricRawAlerts = value; } }
        internal int[] USricRawAlerts2 { get { return usricRawAlerts2; } set { usricRawAlerts2 = value; } }
        internal byte[] NewRegisters { get { return newRegisters; } set { newRegisters = value; } }
        internal LevelKind MinMaxControl { get { return minMaxControlValue; } set { minMaxControlValue = value; } }
        /// <summary>
        /// Like the other flags, MultiSensor is false until assigned. Code cannot tell an explicit
        /// false from a value that was never set.
        /// </summary>
        internal bool MultiSensor { get { return multiSensor; } set { multiSensor = value; } }
    }
}
