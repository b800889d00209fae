/*
 * Maps a logger's memory image to and from product settings, with every address, length, flag and
 * limit taken from ConstantTable or from the address pairs in TableInitializer. On the read side,
 * EncodeBranch caches the calibration block in ByteTable, and BuildRequestPacket splices it into a
 * padded image, so EncodeBranch has to run first. ParseProductInfo then decodes RawData through
 * ReadAlertSettings and ConvertInfo, and ApplyProductInfo walks the stored day records. On the
 * write side, ConnectDevice patches RawData with SetByte and WriteUShort, runs OnLogOpened and
 * WriteCredentials, stores a checksum over the ParseResponse range and sends the result with
 * WriteDelta. BuildReadCommand, BuildWriteCommand and ParseResponse each slice one address range,
 * which IsValidResponse and GetPayload2 use for checksums.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Manage TicTemp communication.
    /// </summary>
    internal abstract class DraveFenDeviceBase : BranchInstruction
    {
        /// <summary>
        /// Protected, so only subclasses create instances; the limits are set in InitializeDevice,
        /// not here.
        /// </summary>
        protected DraveFenDeviceBase()
        {
        }
        /// <summary>
        /// Set base class constants.
        /// </summary>
        protected sealed override void InitializeDevice()
        {
            // Logging interval bounds and the longest record delay come from the constant table.
            // The cast to uint is unchecked, so a negative table entry would wrap to a very large
            // value.
            MinLogInterval = (uint)ConstantTable.GetInt(67380);
            MaxLogInterval = (uint)ConstantTable.GetInt(67384);
            MaxRecordDelay = (uint)ConstantTable.GetInt(67388);

            // Sizes of the password, user info and channel info fields. Each is cast to ushort, so
            // only the low 16 bits of each table value are kept.
            PasswordBytes = (ushort)ConstantTable.GetInt(67392);
            UserInfoBytes = (ushort)ConstantTable.GetInt(67396);
            ChannelInfoBytes = (ushort)ConstantTable.GetInt(67400);
        }

        /// <summary>
        /// Does the device support the extended read.
        /// </summary>
        protected override bool SupportsExtendedRead()
        {
            // A fixed answer that does not depend on firmware, revision or device data.
            return (false);
        }
        /// <summary>
        /// Calculate maximum transmision size.
        /// </summary>
        internal override void ResetLimits()
        {
            // Transfer sizes depend on firmware. Only the one firmware value from the table
            // combined with major revision 0 gets the first pair. Every other combination,
            // including a later revision of that same firmware, gets the second pair.
            if ((FirmwareVersion == ConstantTable.GetInt(67408)) &&
                (RevisionMajor == 0))
            {
                // The byte casts keep only the low 8 bits, so a table entry above 255 would wrap.
                MaxTransmit = (byte)ConstantTable.GetInt(67412);
                MaxReceive = (byte)ConstantTable.GetInt(67416);
            }
            else
            {
                MaxTransmit = (byte)ConstantTable.GetInt(67420);
                MaxReceive = (byte)ConstantTable.GetInt(67424);
            }
        }
        /// <summary>
        /// Convert unit's device info bytes to a shared class.
        /// </summary>
        /// <param name="n_stInfo">Target class instance.</param>
        /// <param name="Source">Source device data.</param>
        private void ConvertInfo(ref ProductInfo n_stInfo, TableInitializer Source)
        {
            // Each call appends a new entry to LogEntries, so calling ConvertInfo twice leaves two
            // entries.
            LogEntries.Add(new CurveConfigSecondary());

            /* Raw values */
            ProductSensor SensorInfo = new ProductSensor();

            // The rated limits are copied from this object's own fields and truncated to int. The
            // actual limits below are decoded from RawData.
            SensorInfo.UpperRated = (int)this.UpperTempLimit;
            SensorInfo.UpperLimit = (int)(ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.UpperTempLimit[ConstantTable.GetInt(67428)],
                 Source.UpperTempLimit[ConstantTable.GetInt(67432)], RawData)))) /
                ConstantTable.GetDouble(67436));
            SensorInfo.LowerRated = (int)this.LowerTempLimit;
            SensorInfo.LowerLimit = (int)(ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.LowerTempLimit[ConstantTable.GetInt(67444)],
                 Source.LowerTempLimit[ConstantTable.GetInt(67448)], RawData)))) /
                ConstantTable.GetDouble(67452));
            // Sensor type and measurement units are fixed table values, not read from the device.
            SensorInfo.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt(67460);
            SensorInfo.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt(67464);

            /* Simplified flags */
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67468)) ||
                this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67472)) ||
                this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67476)) ||
                this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67480)))
            {
                // If any of the four status flags is present, this plain assignment sets the base
                // alarm bits. If none is present, AlarmFlags keeps the default from the new
                // ProductSensor, and the ORs below build on that.
                SensorInfo.AlarmFlags = (ALARM_FLAGS)ConstantTable.GetInt(67484);
            }
            // From here each test only ORs bits in. Status bits come from this object's
            // AlertStatus, and enable bits come from n_stInfo.AlertControl. So AlertControl must
            // already be filled, which ParseProductInfo arranges by calling ReadAlertSettings
            // before ConvertInfo.
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67488)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67492);
            }
            // The AlertControl slot is a table index; an index beyond the array throws
            // IndexOutOfRangeException.
            if (n_stInfo.AlertControl[ConstantTable.GetInt(67496)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt(67500)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67504);
            }
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67508)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67512);
            }
            if (n_stInfo.AlertControl[ConstantTable.GetInt(67516)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt(67520)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67524);
            }
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67528)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67532);
            }
            if (n_stInfo.AlertControl[ConstantTable.GetInt(67536)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt(67540)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67544);
            }
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt(67548)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67552);
            }
            if (n_stInfo.AlertControl[ConstantTable.GetInt(67556)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt(67560)))
            {
                SensorInfo.AlarmFlags |= (ALARM_FLAGS)ConstantTable.GetInt(67564);
            }

            // This appends rather than replaces, so Sensors grows by one for each call.
            // OnLogOpened reads Sensors by index, so it depends on this list being populated.
            n_stInfo.Sensors.Add(SensorInfo);
        }
        /// <summary>
        /// Check device contains valid data.
        /// </summary>
        protected override bool LoadCalibrationItems(TableInitializer Source, int nProductType, bool bOptTable = false)
        {
            // Reports success without looking at any argument.
            return (true);
        }
        /// <summary>
        /// Calculate settings data to be written.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        internal override List<byte> BuildReadCommand(TableInitializer Source, bool bLogData = false)
        {
            // Slices the settings block. It starts at the Settings address, and its length is the
            // Summary address minus the Settings address, so it ends where the summary begins. If
            // Summary were below Settings, the uint subtraction would wrap to a huge length.
            List<byte>	RetVal = new List<byte>();
            uint		nStartAddr = Source.Settings[ConstantTable.GetInt(67572)];
            uint		nLength = Source.Summary[ConstantTable.GetInt(67576)] - Source.Settings[ConstantTable.GetInt(67580)];
            List<byte>	nBank;

            // bLogData picks the bank to slice: RawData, the device image, or AccumulatedData.
            if (!bLogData)
            {
                nBank = RawData;
            }
            else
            {
                nBank = AccumulatedData;
            }
            // The slice is copied into a new list, so callers can hand it to ComputeCheckBytes
            // without touching the bank itself.
            RetVal.AddRange(SliceBuffer(nStartAddr, nLength, nBank));
            return (RetVal);
        }
        /// <summary>
        /// Calculate header write data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        internal override List<byte> BuildWriteCommand(TableInitializer Source, bool bLogData = false)
        {
            List<byte>	RetVal = new List<byte>();
            // Same pattern as BuildReadCommand, applied to the range from the Header address up to
            // the Settings address.
            uint		nStartAddr = Source.Header[ConstantTable.GetInt(67584)];
            uint		nLength = Source.Settings[ConstantTable.GetInt(67588)] - Source.Header[ConstantTable.GetInt(67592)];
            List<byte>	nBank;

            if (!bLogData)
            {
                nBank = RawData;
            }
            else
            {
                nBank = AccumulatedData;
            }
            RetVal.AddRange(SliceBuffer(nStartAddr, nLength, nBank));
            return (RetVal);
        }
        /// <summary>
        /// Check the stored settings checksum against the device data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        protected override bool IsValidResponse(TableInitializer Source)
        {
            // Check bytes are computed over the settings range from BuildReadCommand, using the
            // bank chosen by a table flag. They are compared with the two stored bytes in RawData:
            // one at the Summary address and one at that address plus a table offset.
            byte[] CheckBytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(Source, ConstantTable.GetInt(67596) != 0).ToArray());

            if (RawData[Convert.ToInt32(Source.Summary[ConstantTable.GetInt(67600)])] == CheckBytes[ConstantTable.GetInt(67604)])
            {
                if (RawData[Convert.ToInt32(Source.Summary[ConstantTable.GetInt(67608)] + (uint)ConstantTable.GetInt(67612))] == CheckBytes[ConstantTable.GetInt(67616)])
                {
                    // Both stored bytes must match, in order, to reach this result. A mismatch on
                    // either byte falls through to the other table result.
                    return (ConstantTable.GetInt(67620) != 0);
                }
            }
            return (ConstantTable.GetInt(67624) != 0);
        }
        /// <summary>
        /// Collect stored and calculated checksums.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        internal override List<byte> GetPayload2(TableInitializer Source)
        {
            // Returns two groups. First come the stored header check bytes, then freshly computed
            // check bytes for the header range. Next come the stored summary check bytes, then
            // computed bytes for the settings range. This lets a caller compare stored and
            // calculated values side by side. The constructor argument is only a capacity hint.
            List<byte> RetVal = new List<byte>(ConstantTable.GetInt(67628));

            // The two stored bytes of each pair come from an address and that address plus a table
            // offset, the same layout IsValidResponse checks.
            RetVal.Add(RawData[Convert.ToInt32(Source.HeaderCheck[ConstantTable.GetInt(67632)])]);
            RetVal.Add(RawData[Convert.ToInt32(Source.HeaderCheck[ConstantTable.GetInt(67636)]) + ConstantTable.GetInt(67640)]);
            byte[] CheckBytes = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(Source, ConstantTable.GetInt(67644) != 0).ToArray());
            RetVal.AddRange(CheckBytes);

            RetVal.Add(RawData[Convert.ToInt32(Source.Summary[ConstantTable.GetInt(67648)])]);
            RetVal.Add(RawData[Convert.ToInt32(Source.Summary[ConstantTable.GetInt(67652)]) + ConstantTable.GetInt(67656)]);
            CheckBytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(Source, ConstantTable.GetInt(67660) != 0).ToArray());
            RetVal.AddRange(CheckBytes);
            return (RetVal);
        }
        /// <summary>
        /// Validate calibration data.
        /// </summary>
        protected override bool ValidateCalibration(TableInitializer Source, int nProductType)
        {
            // The result is fixed by the table, whatever the device data or product type.
            return (ConstantTable.GetInt(67664) != 0);
        }
        /// <summary>
        /// Is the device measuring.
        /// </summary>
        internal override bool IsMeasuring()
        {
            // The answer comes from the table, not from the device.
            return (ConstantTable.GetInt(67668) != 0);
        }
        /// <summary>
        /// Write unit initialisation data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="n_stInfo">Configuration information.</param>
        /// <param name="r_hHandle">USB device handle.</param>
        internal override ERROR_CODES ConnectDevice(TableInitializer Source, ProductInfo n_stInfo,
            DraveFenHandle r_hHandle, bool MarkUSBConfigured = true,
            bool FirmwareSupportsOTP = false)
        {
            // ErrorCode starts with a table value and is reassigned along the way. The try block
            // below records its failure only in ErrorCode, which is then overwritten by the
            // WriteDelta result further down.
            ErrorCode = (ERROR_CODES)ConstantTable.GetInt(67672);
            /* Check for enough data. */
            if (RawData.Count < Source.ConfigCheck[ConstantTable.GetInt(67676)] + Source.ConfigCheck[ConstantTable.GetInt(67680)])
            {
                // RawData must reach past the end of the config check field, which is its address
                // plus its length. Otherwise the method returns before anything is written or
                // sent.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(67684);
                return (ErrorCode);
            }
            // Non-superusers are refused for two ExtraInfo values. A superuser with a third value
            // must first pass Authenticate, which can set StoppedLogging.
            if (!DeviceSettings2.Instance.SuperUser)
            {
                if ((int)ExtraInfo == ConstantTable.GetInt(67688) ||
                    (int)ExtraInfo == ConstantTable.GetInt(67692))
                {
                    ErrorCode = (ERROR_CODES)ConstantTable.GetInt(67696);
                    return (ErrorCode);
                }
            }
            else if ((int)ExtraInfo == ConstantTable.GetInt(67700))
            {
                ErrorCode = Authenticate(r_hHandle.Channel, Source, ConstantTable.GetInt(67704) != 0);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return (ErrorCode);
                }
            }
            try
            {
                // Delay and interval are each stored as one byte after dividing by a table unit,
                // and the unchecked byte cast wraps. For example, with a divisor of 60, a delay of
                // 600 stores 10, while 18000 gives 300, which wraps to 44.
                SetByte(Source.Delays[ConstantTable.GetInt(67708)],
                    (byte)(n_stInfo.StartDelay / (uint)ConstantTable.GetInt(67712)));
                SetByte(Source.LoggingIntervals[ConstantTable.GetInt(67716)],
                    (byte)(n_stInfo.LogInterval / (uint)ConstantTable.GetInt(67720)));
            }
            catch
            {
                // An exception from either SetByte is recorded here, and the method goes on
                // writing the remaining fields.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(67724);
            }

            // DAControl is split into bytes in a byte order chosen by a table flag. Two of those
            // bytes go into the delay alarm control field and the alarm control field.
            byte[] bWordVal = ByteUtilities.UInt32ToBytes((uint)n_stInfo.DAControl,
                ConstantTable.GetInt(67728) != 0);
            SetByte(Source.DelayAlarmControl[ConstantTable.GetInt(67732)], bWordVal[ConstantTable.GetInt(67736)]);
            SetByte(Source.AlarmControl[ConstantTable.GetInt(67740)], bWordVal[ConstantTable.GetInt(67744)]);
            // For two firmware values, a DurationLimit above a table ceiling is replaced with a
            // table value before it is stored.
            if (FirmwareVersion == ConstantTable.GetInt(67748))
            {
                if (n_stInfo.DurationLimit > (uint)ConstantTable.GetInt(67752))
                {
                    n_stInfo.DurationLimit = (uint)ConstantTable.GetInt(67756);
                }
            }
            if (FirmwareVersion == ConstantTable.GetInt(67760))
            {
                if (n_stInfo.DurationLimit > (uint)ConstantTable.GetInt(67764))
                {
                    n_stInfo.DurationLimit = (uint)ConstantTable.GetInt(67768);
                }
            }
            // Stored as a single byte, so a DurationLimit above 255 wraps unless the firmware
            // clamps above have caught it.
            SetByte(Source.RecordDuration[ConstantTable.GetInt(67772)], (byte)n_stInfo.DurationLimit);

            // These writes must happen before the checksum below. The checksum is taken over
            // RawData as it stands, so any bytes they change inside the configuration range are
            // included.
            OnLogOpened(Source, n_stInfo, r_hHandle);
            WriteCredentials(Source, n_stInfo, r_hHandle, ConstantTable.GetInt(67776) != 0);

            // ParseResponse slices the range from Delays to ConfigCheck, and ComputeCheckBytes
            // digests it.
            byte[] CheckBytes = ByteUtilities.ComputeCheckBytes(ParseResponse(Source, ConstantTable.GetInt(67780) != 0, ByteListHolder.Current).ToArray());
            // When the ConfigCheck entry is zero, no checksum is written.
            if (Source.ConfigCheck[ConstantTable.GetInt(67784)] != 0u)
            {
                // Two check bytes are packed into one ushort as the first byte shifted left plus
                // the second. For example, with a shift of 8, bytes 0x12 and 0x34 give 0x1234. The
                // ushort cast drops anything above 16 bits.
                WriteUShort(Source.ConfigCheck[ConstantTable.GetInt(67788)],
                    (ushort)((CheckBytes[ConstantTable.GetInt(67792)] << ConstantTable.GetInt(67796)) + CheckBytes[ConstantTable.GetInt(67800)]),
                    ConstantTable.GetInt(67804) != 0);
            }

            // Sends the patched image. On failure, the handle's ErrorDetails gets a message from
            // StringTable, and the code is returned without a register refresh.
            ErrorCode = WriteDelta(r_hHandle.Channel, Source, ConstantTable.GetInt(67808) != 0);
            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                r_hHandle.ErrorDetails = StringTable.GetString(11121);
                return ErrorCode;
            }

            // A superuser with the matching ExtraInfo value gets a register refresh. Its return
            // value is ignored here, but RefreshRegisters also stores its result in ErrorCode,
            // which is what this method returns.
            if (DeviceSettings2.Instance.SuperUser && (int)ExtraInfo == ConstantTable.GetInt(67812))
            {
                RefreshRegisters(Source, r_hHandle);
            }
            return (ErrorCode);
        }
        /// <summary>
        /// Read alarm settings and daily statistics from the device data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="n_stInfo">Configuration information.</param>
        internal override void ApplyProductInfo(TableInitializer Source, ProductInfo n_stInfo)
        {
            // TicDay is replaced on every call, so statistics from an earlier parse are discarded.
            TicDay = new TicDaySummary();
            TicAlarmSettings[] Alarms = AlarmSettingsFactory.Create(ConstantTable.GetInt(67860));
            // Slot indices for the four alarms, with a different mapping for one firmware value.
            // OnLogOpened and ReadAlertSettings do the same kind of remapping from their own table
            // entries, so a firmware change has to stay consistent across all three.
            int nAlarm1 = ConstantTable.GetInt(67864);
            int nAlarm2 = ConstantTable.GetInt(67868);
            int nAlarm3 = ConstantTable.GetInt(67872);
            int nAlarm4 = ConstantTable.GetInt(67876);

            if (FirmwareVersion == ConstantTable.GetInt(67880))
            {
                nAlarm1 = ConstantTable.GetInt(67884);
                nAlarm2 = ConstantTable.GetInt(67888);
                nAlarm3 = ConstantTable.GetInt(67892);
                nAlarm4 = ConstantTable.GetInt(67896);
            }
            // Any exception in the whole parse is caught and turned into an error code. Examples
            // are a short RawData, an out-of-range index, or an overflow in Convert.ToUInt16.
            // TicDay then keeps whatever was added before the failure.
            try
            {
                Alarms[nAlarm1] = new TicAlarmSettings();
                // Each threshold is sliced, combined into a uint and narrowed to ushort.
                // ToInt16Safe then treats it as signed, so 0xFFB0 becomes -80 before it is divided
                // by the table scale.
                Alarms[nAlarm1].AlarmThreshHold = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold1[ConstantTable.GetInt(67900)],
                    Source.AlertThreshold1[ConstantTable.GetInt(67904)], RawData)))) / ConstantTable.GetDouble(67908);
                // The delay count is read from the AlertDelay address and length without scaling.
                Alarms[nAlarm1].AlarmDelayCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay1[ConstantTable.GetInt(67916)],
                    Source.AlertDelay1[ConstantTable.GetInt(67920)], RawData)));
                // The control flag is a single byte read at the AlertControl address.
                Alarms[nAlarm1].AlarmControlFlag = (ALARM_CONTROL_FLAG)RawData[Convert.ToInt32(Source.AlertControl1[ConstantTable.GetInt(67924)])];

                Alarms[nAlarm2] = new TicAlarmSettings();
                Alarms[nAlarm2].AlarmThreshHold = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold2[ConstantTable.GetInt(67928)],
                    Source.AlertThreshold2[ConstantTable.GetInt(67932)], RawData)))) / ConstantTable.GetDouble(67936);
                Alarms[nAlarm2].AlarmDelayCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay2[ConstantTable.GetInt(67944)],
                    Source.AlertDelay2[ConstantTable.GetInt(67948)], RawData)));
                Alarms[nAlarm2].AlarmControlFlag = (ALARM_CONTROL_FLAG)RawData[Convert.ToInt32(Source.AlertControl2[ConstantTable.GetInt(67952)])];

                Alarms[nAlarm3] = new TicAlarmSettings();
                Alarms[nAlarm3].AlarmThreshHold = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold3[ConstantTable.GetInt(67956)],
                    Source.AlertThreshold3[ConstantTable.GetInt(67960)], RawData)))) / ConstantTable.GetDouble(67964);
                Alarms[nAlarm3].AlarmDelayCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay3[ConstantTable.GetInt(67972)],
                    Source.AlertDelay3[ConstantTable.GetInt(67976)], RawData)));
                Alarms[nAlarm3].AlarmControlFlag = (ALARM_CONTROL_FLAG)RawData[Convert.ToInt32(Source.AlertControl3[ConstantTable.GetInt(67980)])];

                Alarms[nAlarm4] = new TicAlarmSettings();
                Alarms[nAlarm4].AlarmThreshHold = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold4[ConstantTable.GetInt(67984)],
                    Source.AlertThreshold4[ConstantTable.GetInt(67988)], RawData)))) / ConstantTable.GetDouble(67992);
                Alarms[nAlarm4].AlarmDelayCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay4[ConstantTable.GetInt(68000)],
                    Source.AlertDelay4[ConstantTable.GetInt(68004)], RawData)));
                Alarms[nAlarm4].AlarmControlFlag = (ALARM_CONTROL_FLAG)RawData[Convert.ToInt32(Source.AlertControl4[ConstantTable.GetInt(68008)])];

                // Thresholds are decoded in one table scale. When SelectedScale differs, each
                // threshold is converted with ConvertScale.
                if ((int)SelectedScale != ConstantTable.GetInt(68012))
                {
                    Alarms[nAlarm1].AlarmThreshHold = ScaleConversion.ConvertScale(Alarms[nAlarm1].AlarmThreshHold,
                        (SENSOR_SCALE)ConstantTable.GetInt(68016), SelectedScale, (short)ConstantTable.GetInt(68020));
                    Alarms[nAlarm2].AlarmThreshHold = ScaleConversion.ConvertScale(Alarms[nAlarm2].AlarmThreshHold,
                        (SENSOR_SCALE)ConstantTable.GetInt(68024), SelectedScale, (short)ConstantTable.GetInt(68028));
                    Alarms[nAlarm3].AlarmThreshHold = ScaleConversion.ConvertScale(Alarms[nAlarm3].AlarmThreshHold,
                        (SENSOR_SCALE)ConstantTable.GetInt(68032), SelectedScale, (short)ConstantTable.GetInt(68036));
                    Alarms[nAlarm4].AlarmThreshHold = ScaleConversion.ConvertScale(Alarms[nAlarm4].AlarmThreshHold,
                        (SENSOR_SCALE)ConstantTable.GetInt(68040), SelectedScale, (short)ConstantTable.GetInt(68044));
                }
                // The list order follows these table indices, independent of the nAlarm remapping
                // above.
                TicDay.AlarmSettings.Add(Alarms[ConstantTable.GetInt(68048)]);
                TicDay.AlarmSettings.Add(Alarms[ConstantTable.GetInt(68052)]);
                TicDay.AlarmSettings.Add(Alarms[ConstantTable.GetInt(68056)]);
                TicDay.AlarmSettings.Add(Alarms[ConstantTable.GetInt(68060)]);

                // Both flag fields are single bytes read at their control addresses.
                TicDay.TicDAFlags1 = (TIC_DA_FLAGS1)RawData[Convert.ToInt32(Source.DelayAlarmControl[ConstantTable.GetInt(68064)])];
                TicDay.TicDAFlags2 = (TIC_DA_FLAGS2)RawData[Convert.ToInt32(Source.AlarmControl[ConstantTable.GetInt(68068)])];

                // Day records start at one DayStats entry, and each record is the size given by
                // another. For example, a start of 0x400 with 16-byte records and 3 records gives
                // nEnd 0x430. Convert.ToUInt16 throws if the end passes 65535.
                ushort nAddress = Convert.ToUInt16(Source.DayStats[ConstantTable.GetInt(68072)]);
                TicDay.RunTime = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.RunTime[ConstantTable.GetInt(68080)],
                    Source.RunTime[ConstantTable.GetInt(68084)], RawData)));
                // The record count is a byte from CalibrationBytes, capped at a table maximum.
                TicDay.NumberDayStats = CalibrationBytes[ConstantTable.GetInt(68088)];
                if (TicDay.NumberDayStats > ConstantTable.GetInt(68092))
                {
                    TicDay.NumberDayStats = (ushort)ConstantTable.GetInt(68096);
                }
                ushort nEnd = Convert.ToUInt16(nAddress + TicDay.NumberDayStats * Source.DayStats[ConstantTable.GetInt(68100)]);

                // The starting value of bDone comes from the table. The loop runs until a record
                // matches the end test or the address reaches nEnd.
                bool bDone = ConstantTable.GetInt(68104) != 0;
                while (!bDone && nAddress < nEnd)
                {
                    // && binds tighter than ||, so the test is one pair of bytes at fixed record
                    // offsets OR a second pair.
                    if (RawData[nAddress + ConstantTable.GetInt(68108)] == ConstantTable.GetInt(68112) &&
                        RawData[nAddress + ConstantTable.GetInt(68116)] == ConstantTable.GetInt(68120) ||
                        RawData[nAddress + ConstantTable.GetInt(68124)] == ConstantTable.GetInt(68128) &&
                        RawData[nAddress + ConstantTable.GetInt(68132)] == ConstantTable.GetInt(68136))
                    {
                        // Whether the loop stops depends on the table value assigned here. The
                        // address still advances below in either case.
                        bDone = ConstantTable.GetInt(68140) != 0;
                    }
                    else
                    {
                        TicDayStats DayStat = new TicDayStats();
                        // Each record gets a new stats array sized from the table, with four slots
                        // filled through the same nAlarm indices as the settings.
                        TicAlarmStats[] Stats = AlarmStatsFactory.Create(ConstantTable.GetInt(68144));

                        // Each alarm's readings count and triggered time are read at offsets
                        // relative to the record start. A count equal to one table value is
                        // replaced with another before it is used.
                        Stats[nAlarm1] = new TicAlarmStats();
                        Stats[nAlarm1].AlarmReadingsCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(nAddress,
                            (uint)ConstantTable.GetInt(68148), RawData)));
                        if (Stats[nAlarm1].AlarmReadingsCount == ConstantTable.GetInt(68152))
                        {
                            Stats[nAlarm1].AlarmReadingsCount = (ushort)ConstantTable.GetInt(68156);
                        }
                        Stats[nAlarm1].AlarmTriggeredTime = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68160)),
                            (uint)ConstantTable.GetInt(68164), RawData)));

                        Stats[nAlarm2] = new TicAlarmStats();
                        Stats[nAlarm2].AlarmReadingsCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68168)),
                            (uint)ConstantTable.GetInt(68172), RawData)));
                        if (Stats[nAlarm2].AlarmReadingsCount == ConstantTable.GetInt(68176))
                        {
                            Stats[nAlarm2].AlarmReadingsCount = (ushort)ConstantTable.GetInt(68180);
                        }
                        Stats[nAlarm2].AlarmTriggeredTime = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68184)),
                            (uint)ConstantTable.GetInt(68188), RawData)));

                        Stats[nAlarm3] = new TicAlarmStats();
                        Stats[nAlarm3].AlarmReadingsCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68192)),
                            (uint)ConstantTable.GetInt(68196), RawData)));
                        if (Stats[nAlarm3].AlarmReadingsCount == ConstantTable.GetInt(68200))
                        {
                            Stats[nAlarm3].AlarmReadingsCount = (ushort)ConstantTable.GetInt(68204);
                        }
                        Stats[nAlarm3].AlarmTriggeredTime = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68208)),
                            (uint)ConstantTable.GetInt(68212), RawData)));

                        Stats[nAlarm4] = new TicAlarmStats();
                        Stats[nAlarm4].AlarmReadingsCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68216)),
                            (uint)ConstantTable.GetInt(68220), RawData)));
                        if (Stats[nAlarm4].AlarmReadingsCount == ConstantTable.GetInt(68224))
                        {
                            Stats[nAlarm4].AlarmReadingsCount = (ushort)ConstantTable.GetInt(68228);
                        }
                        Stats[nAlarm4].AlarmTriggeredTime = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68232)),
                            (uint)ConstantTable.GetInt(68236), RawData)));

                        // As with AlarmSettings, the order comes from table indices rather than
                        // nAlarm1 through nAlarm4.
                        DayStat.AlarmStats.Add(Stats[ConstantTable.GetInt(68240)]);
                        DayStat.AlarmStats.Add(Stats[ConstantTable.GetInt(68244)]);
                        DayStat.AlarmStats.Add(Stats[ConstantTable.GetInt(68248)]);
                        DayStat.AlarmStats.Add(Stats[ConstantTable.GetInt(68252)]);

                        // Max and min temperatures are read as signed 16-bit values, shifted right
                        // by a table amount (an arithmetic shift that keeps the sign), cast to
                        // short and divided by a table scale. For example, raw 400 with a shift of
                        // 2 and a divisor of 4 gives 25.0.
                        DayStat.DayMaxTemperature = (short)(ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68256)),
                            (uint)ConstantTable.GetInt(68260), RawData)))) >> ConstantTable.GetInt(68264)) / ConstantTable.GetDouble(68268);
                        DayStat.DayMinTemperature = (short)(ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Convert.ToUInt16(nAddress + ConstantTable.GetInt(68276)),
                            (uint)ConstantTable.GetInt(68280), RawData)))) >> ConstantTable.GetInt(68284)) / ConstantTable.GetDouble(68288);
                        // Converted to SelectedScale only when it differs from the table scale,
                        // the same rule used for the thresholds.
                        if ((int)SelectedScale != ConstantTable.GetInt(68296))
                        {
                            DayStat.DayMaxTemperature = ScaleConversion.ConvertScale(DayStat.DayMaxTemperature,
                                (SENSOR_SCALE)ConstantTable.GetInt(68300), SelectedScale, (short)ConstantTable.GetInt(68304));
                            DayStat.DayMinTemperature = ScaleConversion.ConvertScale(DayStat.DayMinTemperature,
                                (SENSOR_SCALE)ConstantTable.GetInt(68308), SelectedScale, (short)ConstantTable.GetInt(68312));
                        }
                        TicDay.DayStats.Add(DayStat);
                    }
                    // Advances one record whatever the outcome. Passing 65535 makes
                    // Convert.ToUInt16 throw, which lands in the catch.
                    nAddress = Convert.ToUInt16(nAddress + Source.DayStats[ConstantTable.GetInt(68320)]);
                }
            }
            catch
            {
                // Records the failure in ErrorCode only; the method returns nothing.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(68324);
            }
        }
        /// <summary>
        /// Convert from raw bytes to meaningful values.
        /// </summary>
        /// <param name="Source">Raw device data.</param>
        /// <param name="n_stInfo">Converted data.</param>
        internal override ERROR_CODES DecodeReadings(TableInitializer Source, ref ProductInfo n_stInfo,
            PortDriver nDriver, DraveFenHandle r_hHandle)
        {
            // Returns a table error code without decoding anything.
            return ((ERROR_CODES)ConstantTable.GetInt(68328));
        }
        /// <summary>
        /// Read the calibration block from the device.
        /// </summary>
        /// <param name="nDriver">Port to read from.</param>
        /// <param name="Source">Device settings.</param>
        internal override bool EncodeBranch(PortDriver nDriver, TableInitializer Source, bool bForce = false)
        {
            // Replaces ByteTable with a fresh read from a table start address. Both the capacity
            // and the requested length are the sum of the two CalibrationBlock entries.
            ByteTable = new List<byte>((int)(Source.CalibrationBlock[ConstantTable.GetInt(68332)] + Source.CalibrationBlock[ConstantTable.GetInt(68336)]));
            ByteTable.AddRange(nDriver.ReadData((uint)ConstantTable.GetInt(68340),
                (ushort)(Source.CalibrationBlock[ConstantTable.GetInt(68344)] + Source.CalibrationBlock[ConstantTable.GetInt(68348)]),
                (StepCode)ConstantTable.GetInt(68352), (byte)ConstantTable.GetInt(68356), (ushort)ConstantTable.GetInt(68360)));
            // A short read gives one table result, and a complete read gives the other. Either
            // way, ByteTable keeps whatever bytes arrived.
            if (ByteTable.Count < Source.CalibrationBlock[ConstantTable.GetInt(68364)] + Source.CalibrationBlock[ConstantTable.GetInt(68368)])
            {
                return (ConstantTable.GetInt(68372) != 0);
            }
            return (ConstantTable.GetInt(68376) != 0);
        }
        /// <summary>
        /// Get usb device type
        /// </summary>
        /// <returns>Device type</returns>
        internal override START_METHOD GetStartMethod()
        {
            // A fixed start method from the table, independent of the device.
            return ((START_METHOD)ConstantTable.GetInt(68380));
        }
        /// <summary>
        /// Has external data been downloaded.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <returns>True if external data was downloaded.</returns>
        protected override bool HasPendingData(TableInitializer Source)
        {
            // Reports that no external data is pending, without reading Source.
            return (false);
        }
        /// <summary>
        /// Calculate configuration write data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        internal override List<byte> ParseResponse(TableInitializer Source,
            bool bLogData = false, List<byte> nPassword = null)
        {
            // Slices the range from the Delays address up to the ConfigCheck address. This is the
            // range ConnectDevice checksums into ConfigCheck.
            List<byte>	RetVal = new List<byte>();
            uint		nStartAddr = Source.Delays[ConstantTable.GetInt(68388)];
            uint		nLength = Source.ConfigCheck[ConstantTable.GetInt(68392)] - Source.Delays[ConstantTable.GetInt(68396)];
            List<byte>	nBank;

            if (!bLogData)
            {
                nBank = RawData;
            }
            else
            {
                nBank = AccumulatedData;
            }
            RetVal.AddRange(SliceBuffer(nStartAddr, nLength, nBank));
            return (RetVal);
        }
        /// <summary>
        /// Read the device memory image, padding the unread gaps.
        /// </summary>
        /// <param name="nDriver">Port to read from.</param>
        /// <param name="nLength">Total number of bytes wanted.</param>
        /// <param name="Source">Device settings.</param>
        internal override List<byte> BuildRequestPacket(PortDriver nDriver, int nLength, TableInitializer Source)
        {
            // Builds one contiguous image. It reads the first block, pads up to the calibration
            // start, inserts the cached ByteTable, and pads from the calibration end to the header
            // check. It then reads from the header check through the config check field, pads up
            // to the day statistics, and reads those only when nLength asks for them. The padding
            // keeps every byte at its device address, so RetVal indexes match the addresses used
            // elsewhere.
            List<byte> RetVal = new List<byte>();

            RetVal.AddRange(nDriver.ReadData((uint)ConstantTable.GetInt(68400),
                (ushort)(Source.FirstBlock[ConstantTable.GetInt(68404)] + Source.FirstBlock[ConstantTable.GetInt(68408)]),
                (StepCode)ConstantTable.GetInt(68412), MaxReceive, (ushort)ConstantTable.GetInt(68416)));

            // Padding loop: one table byte per step of a table stride. With a stride of 1, a gap
            // from 0x80 to 0xC0 adds 64 bytes.
            int nIndex = Convert.ToInt32(Source.FirstBlock[ConstantTable.GetInt(68420)] + Source.FirstBlock[ConstantTable.GetInt(68424)]);
            while (nIndex < Convert.ToInt32(Source.CalibrationStart[ConstantTable.GetInt(68436)]))
            {
                RetVal.Add((byte)ConstantTable.GetInt(68428));
                nIndex += ConstantTable.GetInt(68432);
            }
            // ByteTable must already hold the calibration block from EncodeBranch. If its length
            // differs from the calibration range, every later byte is shifted off its address.
            RetVal.AddRange(ByteTable);

            nIndex = Convert.ToInt32(Source.CalibrationEnd[ConstantTable.GetInt(68440)]);
            while (nIndex < Convert.ToInt32(Source.HeaderCheck[ConstantTable.GetInt(68452)]))
            {
                RetVal.Add((byte)ConstantTable.GetInt(68444));
                nIndex += ConstantTable.GetInt(68448);
            }
            // The read length is the ConfigCheck address plus its length, minus the HeaderCheck
            // address. The ushort cast truncates lengths above 65535.
            RetVal.AddRange(nDriver.ReadData((ushort)Source.HeaderCheck[ConstantTable.GetInt(68456)],
                (ushort)(Source.ConfigCheck[ConstantTable.GetInt(68460)] + Source.ConfigCheck[ConstantTable.GetInt(68464)] - Source.HeaderCheck[ConstantTable.GetInt(68468)]),
                (StepCode)ConstantTable.GetInt(68472), MaxReceive, (ushort)ConstantTable.GetInt(68476)));

            // Pads from the end of the config check field up to the DayStats address.
            for (int nPad = Convert.ToInt32(Source.ConfigCheck[ConstantTable.GetInt(68480)] + Source.ConfigCheck[ConstantTable.GetInt(68484)]);
                nPad < Source.DayStats[ConstantTable.GetInt(68496)]; nPad += ConstantTable.GetInt(68492))
            {
                RetVal.Add((byte)ConstantTable.GetInt(68488));
            }
            // Day statistics are read only when the caller wants more bytes than the DayStats
            // address. The read covers exactly the remainder up to nLength.
            if (nLength > Source.DayStats[ConstantTable.GetInt(68500)])
            {
                RetVal.AddRange(nDriver.ReadData(Source.DayStats[ConstantTable.GetInt(68504)],
                    (ushort)(nLength - Source.DayStats[ConstantTable.GetInt(68508)]),
                    (StepCode)ConstantTable.GetInt(68512), MaxReceive, (ushort)ConstantTable.GetInt(68516)));
            }
            return (RetVal);
        }
        /// <summary>
        /// Refresh the device registers after a superuser change.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="r_hHandle">USB device handle.</param>
        private ERROR_CODES RefreshRegisters(TableInitializer Source, DraveFenHandle r_hHandle)
        {
            // Four steps in fixed order, stopping at the first failure: a range of offsets read
            // through EncodeYearOffset, the status register, a second range, then ReadErrorCode.
            // Each result is stored in ErrorCode as well as returned.
            for (int nOffset = ConstantTable.GetInt(68520); nOffset < ConstantTable.GetInt(68532); nOffset += ConstantTable.GetInt(68528))
            {
                ErrorCode = ReadSingle(r_hHandle.Channel, EncodeYearOffset(nOffset), Source.Values[ConstantTable.GetInt(68524)]);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return (ErrorCode);
                }
            }
            byte nRegister = (byte)ConstantTable.GetInt(68536);
            ErrorCode = ReadSingle(r_hHandle.Channel, nRegister, Source.StatusRegister[ConstantTable.GetInt(68540)]);
            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                return (ErrorCode);
            }
            // The second loop has its own table bounds and stride, so it may cover a different set
            // of offsets than the first.
            for (int nOffset = ConstantTable.GetInt(68544); nOffset < ConstantTable.GetInt(68556); nOffset += ConstantTable.GetInt(68552))
            {
                ErrorCode = ReadSingle(r_hHandle.Channel, EncodeYearOffset(nOffset), Source.Values[ConstantTable.GetInt(68548)]);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return (ErrorCode);
                }
            }
            ErrorCode = ReadErrorCode(r_hHandle.Channel, Source);
            return (ErrorCode);
        }
        /// <summary>
        /// Send the calibration block to the device.
        /// </summary>
        internal override void WriteRegisters(PortDriver nDriver, TableInitializer Source, List<byte> nTable)
        {
            // Takes the calibration-block-sized slice of nTable starting at a table offset and
            // passes it to ReadBlock.
            List<byte> Block = new List<byte>();
            Block.AddRange(SliceBuffer((uint)ConstantTable.GetInt(68560),
                Source.CalibrationBlock[ConstantTable.GetInt(68564)] + Source.CalibrationBlock[ConstantTable.GetInt(68568)], nTable));
            ERROR_CODES result = ReadBlock(nDriver, Block, (uint)ConstantTable.GetInt(68572));
            // ErrorCode is overwritten only on failure, so an earlier error survives a successful
            // send.
            if (result != ERROR_CODES.SUCCESS) ErrorCode = result;
        }
        /// <summary>
        /// Store alert controls, delays and thresholds in the device data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="n_stInfo">Configuration information.</param>
        /// <param name="r_hHandle">USB device handle.</param>
        protected override void OnLogOpened(TableInitializer Source, ProductInfo n_stInfo, DraveFenHandle r_hHandle)
        {
            // The write-side counterpart of ReadAlertSettings. It stores the control byte, the
            // delay and the threshold of each of the four alarms into RawData, using the
            // firmware-dependent slot mapping.
            int nAlarm1 = ConstantTable.GetInt(68576);
            int nAlarm2 = ConstantTable.GetInt(68580);
            int nAlarm3 = ConstantTable.GetInt(68584);
            int nAlarm4 = ConstantTable.GetInt(68588);

            if (FirmwareVersion == ConstantTable.GetInt(68592))
            {
                nAlarm1 = ConstantTable.GetInt(68596);
                nAlarm2 = ConstantTable.GetInt(68600);
                nAlarm3 = ConstantTable.GetInt(68604);
                nAlarm4 = ConstantTable.GetInt(68608);
            }
            SetByte(Source.AlertControl1[ConstantTable.GetInt(68612)], (byte)n_stInfo.AlertControl[nAlarm1]);
            SetByte(Source.AlertControl2[ConstantTable.GetInt(68616)], (byte)n_stInfo.AlertControl[nAlarm2]);
            SetByte(Source.AlertControl3[ConstantTable.GetInt(68620)], (byte)n_stInfo.AlertControl[nAlarm3]);
            SetByte(Source.AlertControl4[ConstantTable.GetInt(68624)], (byte)n_stInfo.AlertControl[nAlarm4]);

            WriteUShort(Source.AlertDelay1[ConstantTable.GetInt(68628)], n_stInfo.AlertDelay[nAlarm1], ConstantTable.GetInt(68632) != 0);
            WriteUShort(Source.AlertDelay2[ConstantTable.GetInt(68636)], n_stInfo.AlertDelay[nAlarm2], ConstantTable.GetInt(68640) != 0);
            WriteUShort(Source.AlertDelay3[ConstantTable.GetInt(68644)], n_stInfo.AlertDelay[nAlarm3], ConstantTable.GetInt(68648) != 0);
            WriteUShort(Source.AlertDelay4[ConstantTable.GetInt(68652)], n_stInfo.AlertDelay[nAlarm4], ConstantTable.GetInt(68656) != 0);

            // Thresholds go the reverse way from reading. Each is converted from the sensor's
            // units to a table scale, multiplied by a table factor, truncated to short and
            // reinterpreted as ushort. With a factor of 16, 25.0 gives 400 (0x0190) and -5.0 gives
            // -80, stored as 0xFFB0. The Sensors list must already hold the indexed entry.
            ushort nThreshold1 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[nAlarm1],
                n_stInfo.Sensors[ConstantTable.GetInt(68660)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt(68664),
                (short)ConstantTable.GetInt(68668)) * ConstantTable.GetDouble(68672)));
            ushort nThreshold2 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[nAlarm2],
                n_stInfo.Sensors[ConstantTable.GetInt(68680)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt(68684),
                (short)ConstantTable.GetInt(68688)) * ConstantTable.GetDouble(68692)));
            ushort nThreshold3 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[nAlarm3],
                n_stInfo.Sensors[ConstantTable.GetInt(68700)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt(68704),
                (short)ConstantTable.GetInt(68708)) * ConstantTable.GetDouble(68712)));
            ushort nThreshold4 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[nAlarm4],
                n_stInfo.Sensors[ConstantTable.GetInt(68720)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt(68724),
                (short)ConstantTable.GetInt(68728)) * ConstantTable.GetDouble(68732)));

            // Byte order for each WriteUShort is chosen by its own table flag.
            WriteUShort(Source.AlertThreshold1[ConstantTable.GetInt(68740)], nThreshold1, ConstantTable.GetInt(68744) != 0);
            WriteUShort(Source.AlertThreshold2[ConstantTable.GetInt(68748)], nThreshold2, ConstantTable.GetInt(68752) != 0);
            WriteUShort(Source.AlertThreshold3[ConstantTable.GetInt(68756)], nThreshold3, ConstantTable.GetInt(68760) != 0);
            WriteUShort(Source.AlertThreshold4[ConstantTable.GetInt(68764)], nThreshold4, ConstantTable.GetInt(68768) != 0);
        }
        /// <summary>
        /// Read the error state from the device.
        /// </summary>
        /// <param name="nDriver">Port to read from.</param>
        /// <param name="Source">Device settings.</param>
        internal override ERROR_CODES ReadErrorCode(PortDriver nDriver, TableInitializer Source)
        {
            // Queries the chip only when a CalibrationBytes entry differs from a table value.
            // Otherwise it returns a table code without any I/O.
            if (CalibrationBytes[ConstantTable.GetInt(68772)] != ConstantTable.GetInt(68776))
            {
                return (nDriver.ReadChipInfo());
            }
            return ((ERROR_CODES)ConstantTable.GetInt(68780));
        }
        /// <summary>
        /// Authenticate with the device.
        /// </summary>
        /// <param name="nDriver">Port to use.</param>
        /// <param name="Source">Device settings.</param>
        internal override ERROR_CODES Authenticate(PortDriver nDriver, TableInitializer Source,
            bool ResetNotificationFlag = false)
        {
            // Acts only when a CalibrationBytes entry equals a table value, and then does a single
            // register read. On success it sets StoppedLogging; on failure it puts a StringTable
            // message into ErrorDetails.
            if (CalibrationBytes[ConstantTable.GetInt(68784)] == ConstantTable.GetInt(68788))
            {
                ErrorCode = ReadSingle(nDriver, (byte)ConstantTable.GetInt(68792), Source.Values[ConstantTable.GetInt(68796)]);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    ErrorDetails = StringTable.GetString(3539);
                }
                else
                {
                    this.StoppedLogging = true;
                }
                return (ErrorCode);
            }
            // When the condition is not met, it reports success without any I/O.
            return (ERROR_CODES.SUCCESS);
        }
        /// <summary>
        /// Read alert controls, delays and thresholds from the device data.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="n_stInfo">Target class instance.</param>
        protected void ReadAlertSettings(TableInitializer Source, ref ProductInfo n_stInfo)
        {
            // Fills n_stInfo's alert arrays from RawData. The arrays must already be large enough
            // for every slot index chosen below.
            int nAlarm1 = ConstantTable.GetInt(68808);
            int nAlarm2 = ConstantTable.GetInt(68812);
            int nAlarm3 = ConstantTable.GetInt(68816);
            int nAlarm4 = ConstantTable.GetInt(68820);

            if (FirmwareVersion == ConstantTable.GetInt(68824))
            {
                nAlarm1 = ConstantTable.GetInt(68828);
                nAlarm2 = ConstantTable.GetInt(68832);
                nAlarm3 = ConstantTable.GetInt(68836);
                nAlarm4 = ConstantTable.GetInt(68840);
            }
            n_stInfo.AlertControl[nAlarm1] = (ALERT_CONTROL)RawData[Convert.ToInt32(Source.AlertControl1[ConstantTable.GetInt(68844)])];
            n_stInfo.AlertControl[nAlarm2] = (ALERT_CONTROL)RawData[Convert.ToInt32(Source.AlertControl2[ConstantTable.GetInt(68848)])];
            n_stInfo.AlertControl[nAlarm3] = (ALERT_CONTROL)RawData[Convert.ToInt32(Source.AlertControl3[ConstantTable.GetInt(68852)])];
            n_stInfo.AlertControl[nAlarm4] = (ALERT_CONTROL)RawData[Convert.ToInt32(Source.AlertControl4[ConstantTable.GetInt(68856)])];

            // Delays are sliced, combined and cast to ushort without a range check, so a value
            // wider than 16 bits keeps only its low bits.
            n_stInfo.AlertDelay[nAlarm1] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay1[ConstantTable.GetInt(68860)],
                Source.AlertDelay1[ConstantTable.GetInt(68864)], RawData));
            n_stInfo.AlertDelay[nAlarm2] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay2[ConstantTable.GetInt(68868)],
                Source.AlertDelay2[ConstantTable.GetInt(68872)], RawData));
            n_stInfo.AlertDelay[nAlarm3] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay3[ConstantTable.GetInt(68876)],
                Source.AlertDelay3[ConstantTable.GetInt(68880)], RawData));
            n_stInfo.AlertDelay[nAlarm4] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertDelay4[ConstantTable.GetInt(68884)],
                Source.AlertDelay4[ConstantTable.GetInt(68888)], RawData));

            n_stInfo.AlertThreshold[nAlarm1] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold1[ConstantTable.GetInt(68892)],
                Source.AlertThreshold1[ConstantTable.GetInt(68896)], RawData)))) / ConstantTable.GetDouble(68900);
            n_stInfo.AlertThreshold[nAlarm2] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold2[ConstantTable.GetInt(68908)],
                Source.AlertThreshold2[ConstantTable.GetInt(68912)], RawData)))) / ConstantTable.GetDouble(68916);
            n_stInfo.AlertThreshold[nAlarm3] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold3[ConstantTable.GetInt(68924)],
                Source.AlertThreshold3[ConstantTable.GetInt(68928)], RawData)))) / ConstantTable.GetDouble(68932);
            n_stInfo.AlertThreshold[nAlarm4] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(Source.AlertThreshold4[ConstantTable.GetInt(68940)],
                Source.AlertThreshold4[ConstantTable.GetInt(68944)], RawData)))) / ConstantTable.GetDouble(68948);

            // This conversion uses table indices rather than nAlarm1 through nAlarm4, so it does
            // not follow the firmware remapping above.
            if ((int)SelectedScale != ConstantTable.GetInt(68956))
            {
                n_stInfo.AlertThreshold[ConstantTable.GetInt(68960)] = ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[ConstantTable.GetInt(68964)],
                    (SENSOR_SCALE)ConstantTable.GetInt(68968), SelectedScale, (short)ConstantTable.GetInt(68972));
                n_stInfo.AlertThreshold[ConstantTable.GetInt(68976)] = ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[ConstantTable.GetInt(68980)],
                    (SENSOR_SCALE)ConstantTable.GetInt(68984), SelectedScale, (short)ConstantTable.GetInt(68988));
                n_stInfo.AlertThreshold[ConstantTable.GetInt(68992)] = ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[ConstantTable.GetInt(68996)],
                    (SENSOR_SCALE)ConstantTable.GetInt(69000), SelectedScale, (short)ConstantTable.GetInt(69004));
                n_stInfo.AlertThreshold[ConstantTable.GetInt(69008)] = ScaleConversion.ConvertScale(n_stInfo.AlertThreshold[ConstantTable.GetInt(69012)],
                    (SENSOR_SCALE)ConstantTable.GetInt(69016), SelectedScale, (short)ConstantTable.GetInt(69020));
            }
        }
        /// <summary>
        /// Convert the device data to product information.
        /// </summary>
        /// <param name="Source">Device settings.</param>
        /// <param name="n_stInfo">Target class instance.</param>
        protected override ERROR_CODES ParseProductInfo(TableInitializer Source, ref ProductInfo n_stInfo, List<byte> nTable)
        {
            // Starts with a table result. Only a failed IsValidResponse changes it, and exceptions
            // from the later calls propagate to the caller.
            ERROR_CODES RetVal = (ERROR_CODES)ConstantTable.GetInt(69024);

            // Battery fields are fixed table values chosen by one permission flag; nothing is
            // measured here.
            if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt(69028)))
            {
                n_stInfo.Battery = (ushort)ConstantTable.GetInt(69032);
                n_stInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(69036);
            }
            else
            {
                n_stInfo.Battery = (ushort)ConstantTable.GetInt(69040);
                n_stInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(69044);
            }
            n_stInfo.ProfileNumber = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(Source.ProfileNumber[ConstantTable.GetInt(69048)],
                Source.ProfileNumber[ConstantTable.GetInt(69052)], RawData));
            n_stInfo.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt(69056);
            // Stored delay and interval are multiplied by a table unit, the counterpart of the
            // division ConnectDevice does before storing. For example, a stored 10 with a unit of
            // 60 gives 600.
            n_stInfo.StartDelay = ByteUtilities.BytesToUInt32(SliceBuffer(Source.Delays[ConstantTable.GetInt(69060)],
                Source.Delays[ConstantTable.GetInt(69064)], RawData)) * (uint)ConstantTable.GetInt(69068);
            n_stInfo.LogInterval = ByteUtilities.BytesToUInt32(SliceBuffer(Source.LoggingIntervals[ConstantTable.GetInt(69072)],
                Source.LoggingIntervals[ConstantTable.GetInt(69076)], RawData)) * (uint)ConstantTable.GetInt(69080);

            // The start method is chosen from one CalibrationBytes entry compared with a table
            // value.
            if (CalibrationBytes[ConstantTable.GetInt(69084)] != ConstantTable.GetInt(69088))
            {
                n_stInfo.StartMethod = (START_METHOD)ConstantTable.GetInt(69092);
            }
            else
            {
                n_stInfo.StartMethod = (START_METHOD)ConstantTable.GetInt(69096);
            }
            n_stInfo.StartMethodSupported = (START_METHOD)ConstantTable.GetInt(69100);
            if (CalibrationBytes[ConstantTable.GetInt(69104)] == ConstantTable.GetInt(69108))
            {
                n_stInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.GetInt(69112);
            }
            // A table flag is always ORed into DeviceFlags. The OR leaves any bits already set.
            n_stInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.GetInt(69116);

            // A checksum failure only changes the result; decoding continues, so the caller still
            // gets every field.
            if (!IsValidResponse(Source))
            {
                RetVal = (ERROR_CODES)ConstantTable.GetInt(69120);
            }
            // This order is needed because ConvertInfo reads AlertControl, which ReadAlertSettings
            // fills. LoadTable runs last, after the product info is complete.
            ReadAlertSettings(Source, ref n_stInfo);
            ConvertInfo(ref n_stInfo, Source);
            LoadTable(Source);
            return (RetVal);
        }
        /// <summary>
        /// The result comes from the table, whatever byte is passed in.
        /// </summary>
        internal override bool IsFlagSet(byte nValue)
        {
            return (ConstantTable.GetInt(69124) != 0);
        }
        internal override bool IsErrorByte(byte nValue)
        {
            return (ConstantTable.GetInt(69128) != 0);
        }
        /// <summary>
        /// Bytes above a table bound count only when they equal one exact table value. Bytes at or
        /// below the bound get a fixed table answer.
        /// </summary>
        internal override bool IsAckByte(byte nValue)
        {
            if (nValue > ConstantTable.GetInt(69132))
            {
                return (nValue == ConstantTable.GetInt(69136));
            }
            return (ConstantTable.GetInt(69140) != 0);
        }
        /// <summary>
        /// Fixed by the table; the byte passed in is not examined.
        /// </summary>
        internal override bool IsEndByte(byte nValue)
        {
            return (ConstantTable.GetInt(69144) != 0);
        }
    }
}
