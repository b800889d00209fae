/*
 * Resets the device-session state to fixed defaults and supplies helpers that derive a clock
 * interval, a calibration value, a sleep start offset and a remaining buffer size from that state.
 * PreInitialize is sealed, so every class derived from BranchInstruction starts from the same
 * defaults. The helpers depend on values that other code fills in after the reset: FirmwareVersion
 * and RevisionMajor, LoggerDate, DataFlags, RawData, MaxBuffer and LogSize. GetPayload2 is virtual
 * and returns an empty list unless a derived class replaces it.
 */
using System;
using System.Collections.Generic;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        protected sealed override void PreInitialize()
        {
            // Each reset list and memory object is created new, so data from a previous session
            // does not carry into this one. RawData stays empty until other code fills it, and
            // ComputeRemainingBuffer indexes into it.
            ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            ErrorDetails = "";
            IgnoreUserExit = false;
            IsFeedback = false;
            Feedback = new DraveFen.SDK.DraveFenIO.FeedBack();
            FirmwareVersion = 0;
            RevisionMajor = 0;
            RevisionMinor = 0;
            MaxTransmit = 0;
            MaxReceive = 0;
            DeviceID = DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNDEFINED;
            ProductName = "";
            MemorySource = SampleState.FLASH;
            MemorySize = 0;
            LTATimeoutActive = 0;
            LTATimeoutStatic = 0;
            DisplayClockOffset = 0;
            GetDataForceDownload = false;
            LogSize = 0;
            LogBufferSize = 0;
            SleepStart = false;
            PasswordLength = 0;
            UserInfoLength = 0;
            BattCapLossCalculated = false;
            FormatVersion = 0;
            StoppedLogging = false;
            SleepInterval = System.TimeSpan.MinValue;
            FileVersion = 0;
            Downloaded = System.DateTime.MinValue;
            DownloadClockOffset = 0;
            LTStatus = ModuleFlags.None;
            AlertControl = OptionFlags.None;
            AlertStatus = global::Calibration.ControlFlags.None;
            UStatus = PermissionFlags.None;
            LControl = DraveFen.SDK.DraveFenIO.LCONTROL.NONE;
            DataFlags = DraveFen.SDK.DraveFenIO.DATA_FLAGS.DATA_AVAILABLE;
            MinLogInterval = 0;
            MaxLogInterval = 0;
            MaxRecordDelay = 0;
            PasswordBytes = 0;
            UserInfoBytes = 0;
            ChannelInfoBytes = 0;
            PCCurrentDate = System.DateTime.MinValue;
            LoggerDate = System.DateTime.MinValue;
            ReCalibrated = false;
            CalInstallKey = 0;
            DisplayTime = System.DateTime.MinValue;
            FromFile = false;
            ExtendedFlag2 = false;
            MaxBuffer = 0;
            ChipType = AlarmSource.STM32F100;
            RegRetrievalTime = System.DateTime.MinValue;
            DeviceModel = DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNDEFINED;
            BlockByteSize = 0;
            ProductID = 0;
            SelectedScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.SCALE_NONE;
            FixCalibration = false;
            MultiSensor = false;
            NewRegisters = ByteBufferHolder.Instance;
            DaySummary = DaySummaryHolder.Current;
            TicDay = TicDaySummaryHolder.Instance;
            IsoTagDay = IsoTagDaySummaryHolder.Instance;
            ByteTable = new List<byte>();
            RawData = new List<byte>();
            AccumulatedData = new List<byte>();
            ChannelTable = new List<byte>();
            LogEntries = new List<SensorTable>();
            PrimaryMemory = new DraveFen.SDK.DraveFenIO.SDKMemory();
            SecondaryMemory = new DraveFen.SDK.DraveFenIO.SDKMemory();
            DataOffsetA = 0;
            AuxiliaryOffset = 0;
            DataOffsetC = 0;
            DataOffsetD = 0;
            DataOffsetE = 0;
            ControlFlags = SwitchFlags.None;
            SecondsOffset = 0;
            ReadRepeat = false;
            TICProfile = 0;
            ExtraFlagA = false;
            ExtraFlagB = false;
            ExtendedFlag = false;
            ExtraInfo = ResultKind.NONE;
            CalibrationBytes2 = new byte[0];
            TridDayList = new List<DraveFen.SDK.DraveFenIO.TridDaySummary>();
            CreatedAt = System.DateTime.MinValue;
            CalibrationApplied = false;
            IsLocked = false;
        }

        protected System.TimeSpan ComputeInterval(uint clockOffset)
        {
            System.TimeSpan t;
            // The offset counts only for firmware 2, or firmware 1 with RevisionMajor above 0. For
            // example, firmware 2 with clockOffset 90 gives 00:01:30, while firmware 1 revision 0
            // gives zero. Convert.ToInt32 throws OverflowException when clockOffset is above
            // int.MaxValue.
            if (FirmwareVersion == 2 || (FirmwareVersion == 1 && RevisionMajor > 0))
            {
                t = new System.TimeSpan(0, 0, Convert.ToInt32(clockOffset));
            }
            else
            {
                t = new System.TimeSpan(0);
            }
            return t;
        }

        protected virtual ushort CalibrateValue(TableInitializer table)
        {
            // The first byte is scaled by 1/16 and the second by 1/4, and the result is 1600
            // scaled by (4095 - lowSensor) / (4095 - lowRef). For example, bytes 160 and 40 both
            // give 10, so the ratio is 1 and the result is 1600. Convert.ToUInt16 rounds the
            // double to the nearest integer.
            double lowSensor = Convert.ToDouble(CalibrationBytes[0]) / 16;
            double lowRef = Convert.ToDouble(CalibrationBytes[1]) / 4;
            ushort offset = Convert.ToUInt16((1600 * (4095 - lowSensor) / (4095 - lowRef)));
            return offset;
        }

        protected void ApplySleepOffset(DraveFen.SDK.DraveFenIO.ProductInfo deviceInfo)
        {
            // When SleepStart is false, SecondsOffset keeps its current value.
            if (SleepStart)
            {
                System.DateTime PendingTime = LoggerDate;
                // The time zone and daylight values are treated as minutes, because they go into
                // the minutes argument of TimeSpan. With TIMEZONE_SET, the device zone is added
                // and SDKHelpers.DaylightSavings is taken away; without it, the zone is 0 and
                // SDKHelpers.Daylight is taken away.
                int Zone = DataFlags.HasFlag(DraveFen.SDK.DraveFenIO.DATA_FLAGS.TIMEZONE_SET) ? deviceInfo.TimeZone : 0;
                PendingTime = PendingTime.Add(new System.TimeSpan(0, Zone - (DataFlags.HasFlag(DraveFen.SDK.DraveFenIO.DATA_FLAGS.TIMEZONE_SET) ? SDKHelpers.DaylightSavings : SDKHelpers.Daylight), 0));
                System.DateTime stopTime = deviceInfo.Downloaded;
                // Only a download more than 10 minutes after the adjusted start sets an offset.
                // For example, a start of 13:00 and a download at 13:30 give 1800 seconds; a
                // download at 13:05 gives 0.
                if (stopTime.Subtract(PendingTime).TotalMinutes > Convert.ToDouble(10))
                {
                    if (stopTime > PendingTime)
                    {
                        SecondsOffset = Convert.ToInt32(stopTime.Subtract(PendingTime).TotalSeconds);
                        return;
                    }
                }
                SecondsOffset = 0;
            }
        }

        /// <summary>
        /// Memory map's block data
        /// </summary>
        private uint ComputeRemainingBuffer(TableInitializer table)
        {
            // Firmware 0 returns MaxBuffer unchanged, and firmware 1 and 2 return 0. Only version
            // 3 and above reads block counts, and doing so writes them into PrimaryMemory and
            // SecondaryMemory as a side effect.
            if (FirmwareVersion == 0)
            {
                return MaxBuffer;
            }
            else if (FirmwareVersion >= 1 && FirmwareVersion < 3)
            {
                return 0;
            }
            // The table indices must fall inside RawData, so this path throws if RawData is still
            // empty from the reset.
            PrimaryMemory.BlockCount = Convert.ToUInt16(RawData[Convert.ToInt32(table.Download_BlockCount_Index[0])]);
            SecondaryMemory.BlockCount = Convert.ToUInt16(RawData[Convert.ToInt32(table.History_BlockCount_Index[0])]);
            if (PrimaryMemory.BlockCount > 256)
            {
                PrimaryMemory.BlockCount = 256;
            }
            if (SecondaryMemory.BlockCount > 256)
            {
                SecondaryMemory.BlockCount = 256;
            }
            // Each block count is multiplied by 60 and divided by LogSize on its own before
            // subtracting. For example, MaxBuffer 1000 with LogSize 12 and counts 10 and 2 gives
            // 1000 - 50 - 10 = 940.
            return MaxBuffer - (PrimaryMemory.BlockCount * 60) / LogSize - (SecondaryMemory.BlockCount * 60) / LogSize;
        }

        internal virtual List<byte> GetPayload2(TableInitializer table)
        {
            // A new empty list is returned on each call.
            return new List<byte>();
        }
    }
}
