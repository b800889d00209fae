/*
 * Implements the device-specific steps of a logger driver by overriding hooks of
 * AlertConfigWriter, with every limit, register index, flag and code read from ConstantTable or
 * StringTable by key. ConnectDevice stages settings for a new recording into the register image
 * RawData through WriteRecord, OnLogOpened and SendProductInfo, then builds a second register
 * list, sends it and calls WriteDelta. Download works the other way: EncodeBranch fills ByteTable,
 * and ParseResponse(map) turns ByteTable and RawData into the DataOffset fields.
 * UpdateReadingCounts, GetMemorySize and DecodeReadings all rely on those fields, and
 * DecodeReadings walks ChannelTable block by block, checking checksums and reordering wrapped
 * memory.
 */
namespace Calibration {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using DraveFen.SDK.DraveFenIO;
    /// <summary>
    /// This class contains the various low-level functions needed to talk to a model 30 logger
    /// <seealso cref="AlertConfigWriter" />
    /// </summary>
    internal sealed class DraveFenDeviceV2 : AlertConfigWriter {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="legacyFormat">if true, the device uses the legacy register format</param>
        internal DraveFenDeviceV2(bool legacyFormat = false) {
            // The base setup runs before the limits below are assigned. Any value it puts in these
            // fields is therefore replaced, and the constructor's values are the ones later
            // methods see.
            PreInitialize();
            InitializeDevice();
            // Every device limit comes from ConstantTable by key. The numbers passed are table
            // keys, not the limits themselves, so changing a limit means changing the table entry,
            // not this call.
            MaxRecordDelay = (uint)ConstantTable.GetInt(33648);
            MinLogInterval = (uint)ConstantTable.GetInt(33652);
            // DraveFen type
            DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt(33656);
            // DraveFen type
            DeviceID = (DEVICE_TYPE)ConstantTable.GetInt(33660);
            // ProductName is looked up in StringTable by key, in the same way as the numeric
            // limits come from ConstantTable.
            ProductName = StringTable.GetString(4919);
            // maximum number of readings & events the DraveFen can store
            MaxBuffer = (uint)ConstantTable.GetInt(33664);
            // bytes in device memory
            MemorySize = (uint)ConstantTable.GetInt(33668);
            // device temp limits
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt(33672);
            // UpperTempLimit and LowerTempLimit are the clamp bounds used by OnLogOpened and
            // FillAlertSettings. There they are first converted from a fixed table scale into
            // SelectedScale before being compared with alert thresholds.
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt(33676);
            // This is the only setting taken from the caller. ParseProductInfo reads it to decide
            // whether to skip the extra device flag and the start-count check.
            IsLegacyFormat = legacyFormat;
            // These three values are cast from table integers in the same way as the limits above.
            ChipType = (AlarmSource)ConstantTable.GetInt(33680);
            UserInfoBytes = (ushort)ConstantTable.GetInt(33684);
            NominalCapacity = (uint)ConstantTable.GetInt(33688);
        }

        /// <summary>
        /// The answer is a fixed table flag. No device access happens, so it is the same for every
        /// instance.
        /// </summary>
        protected override bool SupportsExtendedRead() {
            return ConstantTable.GetInt(31280) != 0;
        }

        /// <summary>
        /// The result is built from two 16-bit values, each made of two CalibrationBytes. The first
        /// byte is shifted left by a table amount and the second byte is added. If the shift were
        /// 8, bytes 0x01 and 0x2C would give 0x012C, which is 300. ParseProductInfo stores the
        /// result as BatteryVoltage.
        /// </summary>
        protected override ushort CalibrateValue(TableInitializer map) {
            ushort divisor = (ushort)((CalibrationBytes[ConstantTable.GetInt(31284)] << ConstantTable.GetInt(31288)) + CalibrationBytes[ConstantTable.GetInt(31292)]);
            // This value is cast to ushort before it is widened to uint, so only 16 bits of the
            // combined value are kept.
            uint reference = (ushort)((CalibrationBytes[ConstantTable.GetInt(31296)] << ConstantTable.GetInt(31300)) + CalibrationBytes[ConstantTable.GetInt(31304)]);
            // The multiplication and division run in double, and the cast truncates toward zero.
            // With hypothetical values of reference 300, factor 2.5 and divisor 250, the quotient
            // is 3.0 and the result is 3.
            ushort result = (ushort)(reference * ConstantTable.GetDouble(31308) / divisor);

            return result;
        }

        /// <summary>
        /// All three arguments are ignored. The fixed table code is returned without touching the
        /// device or the map.
        /// </summary>
        internal override ERROR_CODES ValidateRecordSource(TableInitializer map, ProductInfo info, DraveFenHandle handle) {
            return (ERROR_CODES)ConstantTable.GetInt(31316);
        }

        /// <summary>
        /// Configures the connected device for a new recording and writes the register block to it.
        /// </summary>
        /// <param name="map">register map of the device</param>
        /// <param name="info">DraveFen information</param>
        /// <param name="handle">Handle to DraveFenIO object</param>
        /// <param name="validate">if true, the start settings are validated first</param>
        /// <param name="offline">if true, the registers are prepared but not written to the device</param>
        /// <returns>ErrorCodes.SUCCESS if successful, unique error code otherwise</returns>
        internal override ERROR_CODES ConnectDevice(TableInitializer map, ProductInfo info, DraveFenHandle handle, bool validate = true, bool offline = false) {
            // ConnectDevice first checks a time gate. TimeSpanCalculator compares now with a value
            // parsed from StringTable, and if the resulting span is below a table threshold the
            // call stops with a fixed error code. DateTime.Parse uses the current culture and
            // throws FormatException if the string does not parse.
            if (TimeSpanCalculator.Invoke(DateTime.Now, DateTime.Parse(StringTable.GetString(3748))).TotalSeconds < ConstantTable.GetDouble(31320)) {
                // ErrorCode is a field, so callers can read the same code from the instance after
                // the method returns.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(31328);
                return ErrorCode;
            }

            // CheckStartLimit runs before any register is staged. A failure here leaves both
            // RawData and the device unchanged.
            ErrorCode = CheckStartLimit(map, info, handle);

            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            // Passing validate as false skips ValidateStart. ErrorCode then still holds SUCCESS
            // from CheckStartLimit.
            if (validate) {
                ErrorCode = ValidateStart(map, info, handle);

                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;
            }

            // The two operation writes happen only when a device flag is set and the call is
            // online. The list passed to them holds no bytes, because its constructor argument
            // sets only its capacity.
            if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(31332)) && !offline) {
                List<byte> data = new List<byte>(ConstantTable.GetInt(31336));

                ErrorCode = handle.Channel.WriteData(map.OperationRegister[ConstantTable.GetInt(31340)], data, (RecordKind)ConstantTable.GetInt(31344), (ushort)ConstantTable.GetInt(31348));
                ErrorCode = handle.Channel.WriteData(map.OperationRegister[ConstantTable.GetInt(31352)], data, (RecordKind)ConstantTable.GetInt(31356), (ushort)ConstantTable.GetInt(31360));
            }

            // When the flag branch was skipped, ErrorCode still holds SUCCESS from the checks
            // above. This test can therefore fail only after one of the operation writes.
            if (ErrorCode != ERROR_CODES.SUCCESS) {
                handle.ErrorDetails = StringTable.GetString(3769);
                return ErrorCode;
            }

            // EnsureBufferFilled is called before any register value is staged by the WriteBytes
            // and SetByte calls that follow.
            EnsureBufferFilled();

            // initialize configuration parameters & save to the registers in the device

            if (info.NumReadingsConfig > (uint)ConstantTable.GetInt(31364))
                WriteBytes(map.ReadingsConfigRegister[ConstantTable.GetInt(31368)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((ushort)info.NumReadingsConfig, ConstantTable.GetInt(31372) != 0)));
            else
                WriteBytes(map.ReadingsConfigRegister[ConstantTable.GetInt(31376)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((ushort)info.MaxReadings, ConstantTable.GetInt(31380) != 0)));

            // A zero entry in a register map is treated as an absent register and is skipped. The
            // delay is divided by a table unit with unsigned integer division and then cut to 16
            // bits. If the unit were 60, a delay of 150 would be written as 2.
            if (map.StartDelayRegister[ConstantTable.GetInt(31384)] != 0u)
                WriteBytes(map.StartDelayRegister[ConstantTable.GetInt(31388)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((ushort)(info.StartDelay / (uint)ConstantTable.GetInt(31392)), ConstantTable.GetInt(31396) != 0)));

            // As with the other multi-byte values staged here, the GetBytes output is reversed
            // before it is written. ParseResponse reverses again when it reads such fields back,
            // so both directions must change together.
            WriteBytes(map.LogIntervalRegister[ConstantTable.GetInt(31400)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(ComputeLogInterval(info, handle), ConstantTable.GetInt(31404) != 0)));

            // The cast binds to TotalMinutes alone, so fractional minutes are dropped before the
            // result is multiplied by the table factor. GetUtcOffset is taken for the current
            // local time.
            int zoneOffsetMinutes = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * ConstantTable.GetInt(31408);       // standard time

            // While local time is in daylight saving time, a further table amount is added to the
            // staged offset.
            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                zoneOffsetMinutes += ConstantTable.GetInt(31412);

            // The division truncates toward zero, so -100 divided by 15 gives -6, the same as -90
            // divided by 15. The quotient goes through ClampToByte before it is stored as one
            // byte.
            SetByte(map.TimeZoneRegister[ConstantTable.GetInt(31416)], ByteUtilities.ClampToByte(zoneOffsetMinutes / ConstantTable.GetInt(31420)));

            // WriteRecord stages the DA control bytes, the data flags and the credentials. It runs
            // before the mode and LControl bytes are handled below.
            WriteRecord(map, info, handle);

            // RawData is indexed by register address. This reads the mode byte currently held in
            // the image.
            byte modeValue = RawData[Convert.ToInt32(map.ModeRegister[ConstantTable.GetInt(31424)])];
            if (modeValue == 0 || modeValue == ConstantTable.GetInt(31428)) {
                // unknown mode: use the default mode register
                SetByte(map.ModeRegister[ConstantTable.GetInt(31432)], RawData[Convert.ToInt32(map.DefaultModeRegister[ConstantTable.GetInt(31436)])]);
            }

            // SendProductInfo receives the product from the handle, not the info argument.
            SendProductInfo(map, handle.Product, ConstantTable.GetInt(31440) != 0);

            // LControl starts from the byte already in the image. Each block below then sets or
            // clears one bit pattern, so bits that no block touches keep their stored value.
            LControl = (LCONTROL)RawData[Convert.ToInt32(map.LControlRegister[ConstantTable.GetInt(31444)])];

            // For each option, the bit is ORed in when info.LControl requests it and masked out
            // with AND otherwise. The image byte therefore follows the request for these bits.
            if (info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31448))) {
                LControl = (LCONTROL)((int)LControl | ConstantTable.GetInt(31452));
            } else {
                LControl = (LCONTROL)((int)LControl & ConstantTable.GetInt(31456));
            }

            if (info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31460))) {
                LControl = (LCONTROL)((int)LControl | ConstantTable.GetInt(31464));
            } else {
                LControl = (LCONTROL)((int)LControl & ConstantTable.GetInt(31468));
            }

            if (info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31472))) {
                LControl = (LCONTROL)((int)LControl | ConstantTable.GetInt(31476));
            } else {
                LControl = (LCONTROL)((int)LControl & ConstantTable.GetInt(31480));
            }

            if (info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31484))) {
                LControl = (LCONTROL)((int)LControl | ConstantTable.GetInt(31488));
            } else {
                LControl = (LCONTROL)((int)LControl & ConstantTable.GetInt(31492));
            }

            // This fifth option is set when either the device flag or the LControl flag is
            // present. It is cleared only when both are absent.
            if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(31496)) ||
                info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31500)))
                LControl = (LCONTROL)((int)LControl | ConstantTable.GetInt(31504));
            else
                LControl = (LCONTROL)((int)LControl & ConstantTable.GetInt(31508));

            // Only the low 8 bits of LControl are stored, because the value is cast to byte.
            SetByte(map.LControlRegister[ConstantTable.GetInt(31512)], (byte)LControl);

            // OnLogOpened clamps the alert settings and stages them. It runs after LControl so its
            // writes come after the control byte.
            OnLogOpened(map, info, handle);

            // When the status byte is above a table value, it is lowered by a table amount. The
            // check bytes are then recomputed, because BuildReadCommand is called after the new
            // status is staged and so covers it.
            byte dataValue = RawData[Convert.ToInt32(map.StatusRegister[ConstantTable.GetInt(31516)])];
            if (dataValue > ConstantTable.GetInt(31520)) {
                dataValue = (byte)(dataValue - ConstantTable.GetInt(31524));
                SetByte(map.StatusRegister[ConstantTable.GetInt(31528)], dataValue);
                // ComputeCheckBytes produces the pair that is stored at the checksum register and
                // at that register plus a table offset.
                byte[] checkBytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(map, ConstantTable.GetInt(31532) != 0).ToArray());
                SetByte(map.ChecksumRegister[ConstantTable.GetInt(31536)], checkBytes[ConstantTable.GetInt(31540)]);
                SetByte(map.ChecksumRegister[ConstantTable.GetInt(31544)] + (uint)ConstantTable.GetInt(31548), checkBytes[ConstantTable.GetInt(31552)]);
            }

            // Only for one table start method is NextStart encoded. If TimeComparer reports
            // NextStart against now plus a table span, NextStart is first replaced by now plus a
            // second table span.
            if ((int)info.StartMethod == ConstantTable.GetInt(31556)) {
                if (TimeComparer.Invoke(info.NextStart, DateMath.Invoke(DateTime.Now, new TimeSpan(
                            ConstantTable.GetInt(31560),
                            ConstantTable.GetInt(31564),
                            ConstantTable.GetInt(31568)))))
                    info.NextStart = DateMath.Invoke(DateTime.Now, new TimeSpan(
                        ConstantTable.GetInt(31572),
                        ConstantTable.GetInt(31576),
                        ConstantTable.GetInt(31580)));

                // NextStart is stored as whole seconds since ProtocolTimings.BaseTimestamp. The
                // cast to uint truncates fractional seconds, and the bytes are reversed like the
                // other multi-byte fields.
                byte[] nextStart =
                    ByteUtilities.ReverseBytes(
                        ByteUtilities.GetBytes(
                            (uint)TimeSpanCalculator.Invoke(info.NextStart, ProtocolTimings.BaseTimestamp).TotalSeconds,
                            ConstantTable.GetInt(31584) != 0));

                WriteBytes(map.NextStartRegister[ConstantTable.GetInt(31588)], nextStart);
            }

            // set start flag for next time
            StatusCode newOpStatus = (StatusCode)ConstantTable.GetInt(31592);

            // The checks are made in order and only the first match applies. The device flag takes
            // priority over either start method value, and the table default stays when nothing
            // matches.
            if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(31596)))
                newOpStatus = (StatusCode)ConstantTable.GetInt(31600);
            else if ((int)info.StartMethod == ConstantTable.GetInt(31604))
                newOpStatus = (StatusCode)ConstantTable.GetInt(31608);
            else if ((int)info.StartMethod == ConstantTable.GetInt(31612))
                newOpStatus = (StatusCode)ConstantTable.GetInt(31616);

            // The chosen status is staged in RawData here. It is also placed in the separate
            // register list below.
            SetByte(map.OperationStatusRegister[ConstantTable.GetInt(31620)], (byte)newOpStatus);

            WriteUShort(map.HeaderEndRegister[ConstantTable.GetInt(31624)], ReadUInt16(map, ConstantTable.GetInt(31628) != 0), ConstantTable.GetInt(31632) != 0);

            // draveFenRegisters is a separate buffer, not RawData. Its capacity is the sum of two
            // RegisterBlock entries, and the loop below fills it with a table fill byte.
            List<byte> draveFenRegisters = new List<byte>((int)(map.RegisterBlock[ConstantTable.GetInt(31636)] + map.RegisterBlock[ConstantTable.GetInt(31640)]));

            // The number of fill bytes is the sum of the two RegisterBlock entries minus the table
            // start, divided by the table step and rounded up.
            for (int count = ConstantTable.GetInt(31644);
                 count < map.RegisterBlock[ConstantTable.GetInt(31656)] + map.RegisterBlock[ConstantTable.GetInt(31660)];
                 count += ConstantTable.GetInt(31652))
                draveFenRegisters.Add((byte)ConstantTable.GetInt(31648));

            // Each field is placed at the list index given by its register address. Every address
            // used below must lie inside the filled length, or the indexer throws
            // ArgumentOutOfRangeException.
            draveFenRegisters[(int)map.OperationRegister[ConstantTable.GetInt(31664)]] = (byte)newOpStatus;
            draveFenRegisters[(int)map.ConfigFlagRegister[ConstantTable.GetInt(31668)]] = (byte)ConstantTable.GetInt(31672);

            // The reading pointer is reset to a table value. This value and the other fixed values
            // below use GetBytes order without reversal, unlike the time fields, which are
            // reversed.
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.ReadingPointerRegister[ConstantTable.GetInt(31676)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31680), ConstantTable.GetInt(31684) != 0));

            // The start reading register gets a fixed table value when either flag is present.
            // Otherwise it gets NumReadingsConfig cut to 16 bits and reversed.
            if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(31688)) || info.LControl.HasFlag((LCONTROL)ConstantTable.GetInt(31692)))
                ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.StartReadingRegister[ConstantTable.GetInt(31696)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31700), ConstantTable.GetInt(31704) != 0));
            else
                ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.StartReadingRegister[ConstantTable.GetInt(31708)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((ushort)info.NumReadingsConfig, ConstantTable.GetInt(31712) != 0)));

            // The configuration time and the last start time both hold whole seconds from
            // ProtocolTimings.BaseTimestamp to the current time, reversed.
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.ConfigTimeRegister[ConstantTable.GetInt(31716)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((uint)TimeSpanCalculator.Invoke(DateTime.Now, ProtocolTimings.BaseTimestamp).TotalSeconds, ConstantTable.GetInt(31720) != 0)));
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.LastStartTimeRegister[ConstantTable.GetInt(31724)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes((uint)TimeSpanCalculator.Invoke(DateTime.Now, ProtocolTimings.BaseTimestamp).TotalSeconds, ConstantTable.GetInt(31728) != 0)));
            // The user data is copied from ByteTable, the block filled by EncodeBranch, using the
            // register's start and length. GetRange throws ArgumentException if that range lies
            // beyond ByteTable.
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.UserDataRegister[ConstantTable.GetInt(31732)], ByteTable.GetRange((int)map.UserDataRegister[ConstantTable.GetInt(31736)], (int)map.UserDataRegister[ConstantTable.GetInt(31740)]).ToArray());
            // ParseResponse later reads the start marker back into DataOffsetE, and the start
            // reading register into DataOffsetD.
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.StartMarkerRegister[ConstantTable.GetInt(31744)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31748), ConstantTable.GetInt(31752) != 0));

            // The two clear flags are single bytes set to table values.
            draveFenRegisters[(int)map.ClearFlagRegister[ConstantTable.GetInt(31756)]] = (byte)ConstantTable.GetInt(31760);
            draveFenRegisters[(int)map.ClearFlagRegister2[ConstantTable.GetInt(31764)]] = (byte)ConstantTable.GetInt(31768);

            // The three reset registers and one RegisterBlock entry are overwritten with fixed
            // table values, in GetBytes order.
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.ResetRegister1[ConstantTable.GetInt(31772)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31776), ConstantTable.GetInt(31780) != 0));
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.ResetRegister2[ConstantTable.GetInt(31784)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31788), ConstantTable.GetInt(31792) != 0));
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.ResetRegister3[ConstantTable.GetInt(31796)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31800), ConstantTable.GetInt(31804) != 0));
            ByteUtilities.OverwriteBytes(ref draveFenRegisters, map.RegisterBlock[ConstantTable.GetInt(31808)], ByteUtilities.GetBytes((uint)ConstantTable.GetInt(31812), ConstantTable.GetInt(31816) != 0));

            // Online, the list is sent first, and WriteDelta runs only if that write succeeded.
            // Offline, nothing is sent; the call instead requires RawData and AccumulatedData to
            // have equal lengths before it continues.
            if (!offline) {
                // The list is written starting at the operation register address.
                ErrorCode = handle.Channel.WriteData(map.OperationRegister[ConstantTable.GetInt(31820)], draveFenRegisters, (RecordKind)ConstantTable.GetInt(31824), (ushort)ConstantTable.GetInt(31828));
                if (ErrorCode == ERROR_CODES.SUCCESS)
                    ErrorCode = WriteDelta(handle.Channel, map, ConstantTable.GetInt(31832) != 0);

                if (ErrorCode != ERROR_CODES.SUCCESS) {
                    // ErrorDetails gets a fixed StringTable message for either failure, whether it
                    // came from the list write or from WriteDelta.
                    handle.ErrorDetails = StringTable.GetString(3832);
                    return ErrorCode;
                }
            } else if (RawData.Count != AccumulatedData.Count) {
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt(31836); // should have the same number of bytes
                return ErrorCode;
            }

            // The final packet is read back from the device, or in offline mode a fixed packet is
            // made up.
            ErrorCode = BuildRegisterPacket(map, info, handle, offline);

            // On the offline path ErrorCode is still SUCCESS here, and BuildRegisterPacket leaves
            // it unchanged offline. An offline call that passed the length check therefore returns
            // SUCCESS.
            return ErrorCode;
        }

        /// <summary>
        /// Online, one register is read through ReadSingle and its code becomes ErrorCode. Offline,
        /// a table-sized byte array with one byte set is stored in NewRegisters, and ErrorCode is
        /// not changed.
        /// </summary>
        internal override ERROR_CODES BuildRegisterPacket(TableInitializer map, ProductInfo info, DraveFenHandle handle, bool offline = false) {
            if (!offline) {
                ErrorCode = ReadSingle(handle.Channel, (byte)ConstantTable.GetInt(31840), map.Values[ConstantTable.GetInt(31844)]);
            } else {
                byte[] packet = ByteArrayFactory.Create(ConstantTable.GetInt(31848));
                packet[ConstantTable.GetInt(31852)] = (byte)ConstantTable.GetInt(31856);
                NewRegisters = packet;
            }
            return ErrorCode;
        }

        /// <summary>
        /// One byte is read from the record offset register, widened to ushort, passed to
        /// DecodeOffset, and the result is returned as uint. Convert.ToUInt32 throws
        /// OverflowException if DecodeOffset returns a value that does not fit.
        /// </summary>
        protected override uint ReadRecordOffset(TableInitializer map) {
            return Convert.ToUInt32(ByteUtilities.DecodeOffset(Convert.ToUInt16(RawData[Convert.ToInt32(map.RecordOffsetRegister[ConstantTable.GetInt(31860)])])));
        }

        /// <summary>
        /// Both buffers are cut from RawData by start and length from the register map. They are
        /// then patched, trimmed and decoded into text.
        /// </summary>
        protected override void ReadPasswords(TableInitializer map, ref ProductInfo info) {
            byte[] password = SliceBuffer(map.PasswordRegister[ConstantTable.GetInt(31864)], map.PasswordRegister[ConstantTable.GetInt(31868)], RawData);
            byte[] userInfo = SliceBuffer(map.UserInfoRegister[ConstantTable.GetInt(31872)], map.UserInfoRegister[ConstantTable.GetInt(31876)], RawData);

            // In C#, && binds tighter than ||, so the outer test is true when either the password
            // pair or the user info pair matches. The inner tests then decide for each buffer
            // whether its byte is overwritten.
            if (password[ConstantTable.GetInt(31880)] == ConstantTable.GetInt(31884) && password[ConstantTable.GetInt(31888)] == ConstantTable.GetInt(31892) ||
                userInfo[ConstantTable.GetInt(31896)] == ConstantTable.GetInt(31900) && userInfo[ConstantTable.GetInt(31904)] == ConstantTable.GetInt(31908)) {
                if (password[ConstantTable.GetInt(31912)] == ConstantTable.GetInt(31916) && password[ConstantTable.GetInt(31920)] == ConstantTable.GetInt(31924)) {
                    password[ConstantTable.GetInt(31928)] = (byte)ConstantTable.GetInt(31932);
                }
                if (userInfo[ConstantTable.GetInt(31936)] == ConstantTable.GetInt(31940) && userInfo[ConstantTable.GetInt(31944)] == ConstantTable.GetInt(31948)) {
                    userInfo[ConstantTable.GetInt(31952)] = (byte)ConstantTable.GetInt(31956);
                }
            }

            // The two tests against null below allow TrimAtZeroByte to return null. In that case
            // the matching info field is left unchanged.
            password = ByteUtilities.TrimAtZeroByte(password);
            userInfo = ByteUtilities.TrimAtZeroByte(userInfo);

            // A code page of zero selects a fixed table encoding. Otherwise the stored code page
            // is tried first.
            if (info.CodePage == 0u) {
                if (password != null) {
                    info.Password = Encoding.GetEncoding(ConstantTable.GetInt(31960)).GetString(password);
                }
                if (userInfo != null) {
                    info.UserInfo = Encoding.GetEncoding(ConstantTable.GetInt(31964)).GetString(userInfo);
                }
            } else {
                if (password != null) {
                    // Encoding.GetEncoding throws for a code page it does not support. The catch
                    // then decodes with a table fallback, and it also catches any error raised
                    // while decoding.
                    try {
                        info.Password = Encoding.GetEncoding(Convert.ToInt32(info.CodePage)).GetString(password);
                    } catch {
                        info.Password = Encoding.GetEncoding(ConstantTable.GetInt(31968)).GetString(password);
                    }
                }
                if (userInfo != null) {
                    try {
                        info.UserInfo = Encoding.GetEncoding(Convert.ToInt32(info.CodePage)).GetString(userInfo);
                    } catch {
                        info.UserInfo = Encoding.GetEncoding(ConstantTable.GetInt(31972)).GetString(userInfo);
                    }
                }
            }
        }

        /// <summary>
        /// CalInstallKey is stored before any check, so it is updated even when no items are read.
        /// </summary>
        protected override bool ReadCorrectionItems(TableInitializer map, byte sensor, int index) {
            CalInstallKey = RawData[Convert.ToInt32(map.CalInstallKeyRegister[ConstantTable.GetInt(31976)])];

            // A zero calibration info byte means no items. The table result is returned and
            // nothing is added to LogEntries.
            if (RawData[Convert.ToInt32(map.CalibrationInfoRegister[ConstantTable.GetInt(31980)])] == 0) {
                return ConstantTable.GetInt(31984) != 0;
            }

            // SplitIntoBytes breaks the info byte into parts. One part becomes CalVersion and
            // another gives the item count for the loop.
            byte[] calibrationInfo = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(map.CalibrationInfoRegister[ConstantTable.GetInt(31988)])]);
            CalVersion = calibrationInfo[ConstantTable.GetInt(31992)];

            try {
                for (int item = ConstantTable.GetInt(31996); item < calibrationInfo[ConstantTable.GetInt(32036)]; item += ConstantTable.GetInt(32032)) {
                    // Each item sits at CorrectionItemsRegister plus the item number times a table
                    // stride.
                    uint address = Convert.ToUInt32(map.CorrectionItemsRegister[ConstantTable.GetInt(32000)] + item * ConstantTable.GetInt(32004));
                    // Convert.ToUInt16 throws OverflowException if the sliced value exceeds 65535.
                    // The catch below turns that, or any out-of-range index, into the table
                    // failure result.
                    short offsetRaw = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(address, (uint)ConstantTable.GetInt(32008), RawData))));
                    byte gainRaw = RawData[Convert.ToInt32(address + (uint)ConstantTable.GetInt(32012))];
                    // The offset and the gain are each scaled down by a table divisor. If the
                    // offset divisor were 100, a raw value of -250 would become -2.5.
                    double offset = Convert.ToDouble(offsetRaw) / ConstantTable.GetDouble(32016);
                    double gain = Convert.ToDouble(ByteUtilities.ToInt16Safe(gainRaw)) / ConstantTable.GetDouble(32024);
                    CorrectionItem correction = new CorrectionItem(offset, gain);
                    // Items are appended to the entry at index. If an exception stops the loop,
                    // the items added before it stay in the list.
                    LogEntries[index].CorrectionItems.Add(correction);
                }
            } catch {
                return ConstantTable.GetInt(32040) != 0;
            }

            return ConstantTable.GetInt(32044) != 0;
        }

        /// <summary>
        /// ParseResponse(map) with one argument binds to the overload without optional parameters,
        /// the one that refreshes the DataOffset fields.
        /// </summary>
        protected override uint GetMemorySize(TableInitializer map, ProductInfo info) {
            ParseResponse(map);

            // When IsReadingDue is true, the full device memory is returned without any further
            // calculation.
            if (IsReadingDue(map, info)) {
                return MemorySize;
            }

            // The size is the number of readings up to DataOffsetA times the reading size, plus
            // the layout base offset.
            uint size = DataOffsetA * map.ReadingLayout[ConstantTable.GetInt(32048)] + map.ReadingLayout[ConstantTable.GetInt(32052)];

            // A small size is raised to a table floor. A larger one is rounded up by adding a
            // table amount minus its remainder. If both table values were 256, a size of 1000
            // would become 1024, and 1024 would become 1280.
            if (size < (uint)ConstantTable.GetInt(32056)) {
                size = (uint)ConstantTable.GetInt(32060);
            } else {
                size += (uint)ConstantTable.GetInt(32064) - size % (uint)ConstantTable.GetInt(32068);
            }

            // The result is capped at MemorySize.
            if (size > MemorySize) {
                size = MemorySize;
            }

            return size;
        }

        /// <summary>
        /// This function decodes the readings stored in the device memory, checks every block
        /// against its checksum and puts the readings in chronological order.
        /// </summary>
        /// <param name="map">register map of the device</param>
        /// <param name="info">if ErrorCodes.SUCCESS is returned, then this variable contains the decoded readings</param>
        /// <param name="port">port used to re-read suspicious data</param>
        /// <param name="handle">handle to DraveFenIO object</param>
        /// <returns>ErrorCodes.SUCCESS if successful, unique error code otherwise</returns>
        internal override ERROR_CODES DecodeReadings(TableInitializer map, ref ProductInfo info, PortDriver port, DraveFenHandle handle) {
            // This call refreshes DataOffsetA, DataOffsetC and DataOffsetE, which bound the walk
            // below. info.Readings is emptied so that only this decode's readings remain.
            ParseResponse(map);

            info.Readings.Clear();

            // When IsReadingDue is true, the walk covers all of MemorySize. Otherwise it stops at
            // the write pointer DataOffsetA.
            bool limitedMemory = IsReadingDue(map, info);
            // The flags below are one-shot controls. They are set while a block is measured and
            // are reset after the block has been used.
            bool checksumValid = (byte)ConstantTable.GetInt(32072) != 0;
            bool stepOver = ConstantTable.GetInt(32076) != 0;
            bool stepPast = ConstantTable.GetInt(32080) != 0;
            bool jumpToStart = ConstantTable.GetInt(32084) != 0;
            bool wrapBlock = ConstantTable.GetInt(32088) != 0;
            bool crossesPointer = ConstantTable.GetInt(32092) != 0;
            bool crossesMarker = ConstantTable.GetInt(32096) != 0;
            bool checkPair = (byte)ConstantTable.GetInt(32100) != 0;
            bool checkLimit = (byte)ConstantTable.GetInt(32104) != 0;
            uint baseAddress = map.ReadingLayout[ConstantTable.GetInt(32108)];
            uint readingSize = map.ReadingLayout[ConstantTable.GetInt(32112)];
            // blockCount is the number of readings per block after one reading's worth of bytes is
            // reserved. If the table size were 256 and a reading were 2 bytes, blockCount would be
            // 127.
            uint blockCount = Convert.ToUInt32((uint)(ConstantTable.GetInt(32116) - (int)readingSize) / readingSize);
            // The first block is shorter by the readings that the base offset occupies. Continuing
            // the same example with a base of 64, it would hold 127 minus 32, which is 95.
            uint firstBlockCount = blockCount - baseAddress / readingSize;
            uint endAddress = limitedMemory ? MemorySize : DataOffsetA * readingSize + baseAddress;
            uint startIndex = (uint)ConstantTable.GetInt(32120);
            uint repeatAddress = (uint)ConstantTable.GetInt(32124);
            uint repeatLength = (uint)ConstantTable.GetInt(32128);
            uint index = startIndex;
            uint checksumAddress = (uint)ConstantTable.GetInt(32132);
            uint blockLength = (uint)ConstantTable.GetInt(32136);
            uint blockStart = (uint)ConstantTable.GetInt(32140);
            List<SensorReading> readings = new List<SensorReading>((int)info.NumOfReadings);
            List<bool> blockValid = new List<bool>();

            // A masked test of the status byte chooses one of two table attribute values. All
            // readings decoded in this call receive that value.
            READING_ATTRIBUTES attributes = (READING_ATTRIBUTES)((RawData[Convert.ToInt32(map.StatusRegister[ConstantTable.GetInt(32144)])] & ConstantTable.GetInt(32148)) > ConstantTable.GetInt(32152) ? ConstantTable.GetInt(32160) : ConstantTable.GetInt(32156));

            // A nonzero attribute also marks a bit in info.ReadingsFlag.
            if ((int)attributes != 0) {
                info.ReadingsFlag = (READING_FLAGS)((int)info.ReadingsFlag | ConstantTable.GetInt(32168));
            }

            // Each pass decodes one block starting at reading index. Byte addresses are always
            // index times readingSize plus baseAddress.
            while (index * readingSize + baseAddress < startIndex + endAddress) {
                blockLength = blockCount;

                // Indexes up to firstBlockCount belong to the shorter first block.
                if (index <= firstBlockCount) {
                    blockLength = firstBlockCount;
                }

                // blockStart moves only when the address has no bits in the table mask, that is,
                // at a block boundary. After a mid-block jump, it still holds the start of the
                // current block.
                if (((int)(index * readingSize + baseAddress) & ConstantTable.GetInt(32192)) == 0) {
                    blockStart = index;
                }

                // Each flag is a table value when the block starts at or after the offset.
                // Otherwise it compares the test of the block end lying before the offset with a
                // table value.
                crossesPointer = blockStart >= DataOffsetA ? ConstantTable.GetInt(32200) != 0 : (blockStart + blockLength < DataOffsetA ? 1 : 0) == ConstantTable.GetInt(32196);
                crossesMarker = blockStart >= DataOffsetE ? ConstantTable.GetInt(32208) != 0 : (blockStart + blockLength < DataOffsetE ? 1 : 0) == ConstantTable.GetInt(32204);

                // When the block meets the write pointer, the start marker or both, blockLength is
                // cut to end there. One-shot flags then steer the next index and the checksum
                // source.
                if (crossesPointer | crossesMarker) {
                    if (crossesPointer & crossesMarker) {
                        // At the block start, the length stops at whichever of the two offsets
                        // comes first. Mid-block, the length is measured from the start marker.
                        if (index == blockStart) {
                            if (DataOffsetE > DataOffsetA) {
                                blockLength = DataOffsetA - index;
                                jumpToStart = ConstantTable.GetInt(32212) != 0;
                                checkPair = (byte)ConstantTable.GetInt(32216) != 0;
                            } else {
                                blockLength = DataOffsetE - index;
                                stepOver = ConstantTable.GetInt(32220) != 0;
                                checkLimit = (byte)ConstantTable.GetInt(32224) != 0;
                            }
                        } else if (DataOffsetE > DataOffsetA) {
                            blockLength = blockStart + blockLength - DataOffsetE;
                            stepPast = ConstantTable.GetInt(32228) != 0;
                        } else {
                            blockLength = DataOffsetA - DataOffsetE;
                            checkPair = (byte)ConstantTable.GetInt(32232) != 0;
                            if (limitedMemory) {
                                wrapBlock = ConstantTable.GetInt(32236) != 0;
                            }
                        }
                    } else if (crossesPointer) {
                        // A block that meets only the pointer stops at DataOffsetA and is checked
                        // against the checksum pair.
                        blockLength = DataOffsetA - index;
                        checkPair = (byte)ConstantTable.GetInt(32240) != 0;
                    } else if (!LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32244))) {
                        if (index == blockStart) {
                            blockLength = DataOffsetE - index;
                            stepOver = ConstantTable.GetInt(32248) != 0;
                            checkLimit = (byte)ConstantTable.GetInt(32252) != 0;
                        } else {
                            blockLength -= DataOffsetE - blockStart;
                            stepPast = ConstantTable.GetInt(32256) != 0;
                        }
                    }
                }

                // blockData is the raw byte span of the block in ChannelTable. GetRange throws
                // ArgumentException if the block runs past the downloaded data.
                List<byte> blockData = ChannelTable.GetRange(Convert.ToInt32(index * readingSize + baseAddress), Convert.ToInt32(blockLength * readingSize));
                List<SensorReading> blockReadings = new List<SensorReading>();

                // Each reading is decoded from its own address within the block.
                for (int offset = ConstantTable.GetInt(32260); offset < blockLength; offset += ConstantTable.GetInt(32268)) {
                    uint readingAddress = Convert.ToUInt32(index * readingSize + baseAddress + offset * readingSize);
                    blockReadings.Add(DecodeReading(readingAddress, attributes, ref info, (ushort)ConstantTable.GetInt(32264)));
                }

                List<byte> storedChecksum = new List<byte>(ConstantTable.GetInt(32272));
                byte[] computedChecksum = ByteArrayFactory.Create(ConstantTable.GetInt(32276));

                // Three checksum sources are possible. The limit register uses Fletcher-16, the
                // ByteTable pair uses Fletcher-16, and the default uses ComputeCheckBytes with the
                // check bytes held at a fixed place in each block.
                if (checkLimit) {
                    computedChecksum = ByteUtilities.Fletcher16Checksum(blockData.ToArray());
                    storedChecksum = ChannelTable.GetRange((int)map.LimitChecksumRegister[ConstantTable.GetInt(32280)], (int)map.LimitChecksumRegister[ConstantTable.GetInt(32284)]);
                    checkLimit = (byte)ConstantTable.GetInt(32288) != 0;
                } else if (checkPair) {
                    computedChecksum = ByteUtilities.Fletcher16Checksum(blockData.ToArray());
                    storedChecksum.Add(ByteTable[(int)map.ChecksumHighRegister[ConstantTable.GetInt(32292)]]);
                    storedChecksum.Add(ByteTable[(int)map.ChecksumLowRegister[ConstantTable.GetInt(32296)]]);
                    // The pair flag is reset before the compare. This way a pair mismatch falls
                    // back only once, to the in-block check bytes, for this block.
                    checkPair = (byte)ConstantTable.GetInt(32300) != 0;

                    if (storedChecksum[ConstantTable.GetInt(32304)] != computedChecksum[ConstantTable.GetInt(32308)] || storedChecksum[ConstantTable.GetInt(32312)] != computedChecksum[ConstantTable.GetInt(32316)]) {
                        computedChecksum = ByteUtilities.ComputeCheckBytes(blockData.ToArray());
                        // ANDing with the table mask rounds the address down to its block
                        // boundary, and the table offset is then added. If the mask cleared the
                        // low 8 bits, address 0x1234 would become 0x1200 before the offset is
                        // added.
                        checksumAddress = (index * readingSize + baseAddress & (uint)ConstantTable.GetInt(32320)) + (uint)ConstantTable.GetInt(32324);
                        storedChecksum = ChannelTable.GetRange(Convert.ToInt32(checksumAddress), ConstantTable.GetInt(32328));
                    }
                } else {
                    computedChecksum = ByteUtilities.ComputeCheckBytes(blockData.ToArray());
                    checksumAddress = (index * readingSize + baseAddress & (uint)ConstantTable.GetInt(32332)) + (uint)ConstantTable.GetInt(32336);
                    storedChecksum = ChannelTable.GetRange(Convert.ToInt32(checksumAddress), ConstantTable.GetInt(32340));
                }

                // A block that fails moves repeatAddress to its own address when that address is
                // later. The re-read window therefore covers the last failing block, shifted back
                // where needed to stay inside endAddress.
                if (storedChecksum[ConstantTable.GetInt(32344)] != computedChecksum[ConstantTable.GetInt(32348)] || storedChecksum[ConstantTable.GetInt(32352)] != computedChecksum[ConstantTable.GetInt(32356)]) {
                    if (repeatAddress < index * readingSize + baseAddress) {
                        repeatAddress = index * readingSize + baseAddress;
                    }

                    if (repeatAddress + repeatLength > endAddress) {
                        // If endAddress is too small for the window, the window starts at a table
                        // address and its length is shrunk to fit.
                        if (endAddress < (uint)((int)repeatLength + ConstantTable.GetInt(32360))) {
                            repeatAddress = (uint)ConstantTable.GetInt(32364);
                            repeatLength = endAddress - (uint)ConstantTable.GetInt(32368);
                        } else {
                            repeatAddress = endAddress - (repeatLength + (uint)ConstantTable.GetInt(32372));
                        }
                    }

                    // blockValid records a pass or fail for each block, and the log below uses it.
                    // checksumValid drives the marking of this block's readings.
                    blockValid.Add(ConstantTable.GetInt(32376) != 0);
                    checksumValid = (byte)ConstantTable.GetInt(32380) != 0;
                } else {
                    blockValid.Add(ConstantTable.GetInt(32384) != 0);
                    checksumValid = (byte)ConstantTable.GetInt(32388) != 0;
                }

                // Readings of a failing block are kept. An attribute bit is ORed into an entry of
                // the list returned by ReadingAttributes.
                foreach (SensorReading reading in blockReadings) {
                    if (!checksumValid) {
                        List<READING_ATTRIBUTES> statusFlags = reading.ReadingAttributes;
                        statusFlags[ConstantTable.GetInt(32392)] = (READING_ATTRIBUTES)((int)statusFlags[ConstantTable.GetInt(32396)] | ConstantTable.GetInt(32400));
                    }
                }

                readings.AddRange(blockReadings);

                // The one-shot flags decide the next index and are then reset together. Without
                // flags, index 0 advances past the short first block, and every other index
                // advances by a full block plus a table step.
                if (stepOver | stepPast | jumpToStart | wrapBlock) {
                    if (stepOver) {
                        index += blockLength;
                    }

                    if (stepPast) {
                        index += blockLength + (uint)ConstantTable.GetInt(32404);
                    }

                    if (jumpToStart) {
                        // jumpToStart sets index to the start marker and skips the readings
                        // between.
                        index = DataOffsetE;
                    }

                    if (wrapBlock) {
                        if (index <= firstBlockCount) {
                            index = blockStart + firstBlockCount + (uint)ConstantTable.GetInt(32408);
                        } else {
                            index = blockStart + blockCount + (uint)ConstantTable.GetInt(32412);
                        }
                    }

                    bool resetValue = ConstantTable.GetInt(32416) != 0;
                    wrapBlock = resetValue;
                    jumpToStart = resetValue;
                    stepPast = resetValue;
                    stepOver = resetValue;
                } else if (index == 0u) {
                    index += firstBlockCount + (uint)ConstantTable.GetInt(32420);
                } else {
                    index += blockCount + (uint)ConstantTable.GetInt(32424);
                }
            }

            // re-read a block that failed its checksum to find out whether the device data is stable
            if (repeatAddress != 0u && !handle.HasFile && !ReadRepeat) {
                List<byte> firstRead = ChannelTable.GetRange(Convert.ToInt32(repeatAddress), Convert.ToInt32(repeatLength));
                List<byte> secondRead = port.ReadData(Convert.ToUInt32(repeatAddress), Convert.ToUInt32(repeatLength), (StepCode)ConstantTable.GetInt(32428), (byte)ConstantTable.GetInt(32432), (ushort)ConstantTable.GetInt(32436));

                if (secondRead.Count == firstRead.Count) {
                    // The first differing byte sets ReadRepeat. Setting position to Count ends the
                    // loop.
                    for (int position = ConstantTable.GetInt(32440); position < firstRead.Count; position += ConstantTable.GetInt(32448)) {
                        if (firstRead[position] != secondRead[position]) {
                            ReadRepeat = ConstantTable.GetInt(32444) != 0;
                            position = firstRead.Count;
                        }
                    }
                }
            }

            // determine the oldest reading when the memory has wrapped around
            if (limitedMemory && DataOffsetA != 0u) {
                // wrapCount is DataOffsetA minus the number of block boundaries that lie before
                // the pointer.
                uint wrapCount = DataOffsetA - (DataOffsetA + baseAddress / readingSize) / (uint)((int)blockCount + ConstantTable.GetInt(32452));
                SensorReading[] tempReadings1 = SensorReadingArrayFactory.Create((int)(readings.Count - wrapCount));
                SensorReading[] tempReadings2 = SensorReadingArrayFactory.Create((int)wrapCount);
                readings.CopyTo(Convert.ToInt32(wrapCount), tempReadings1, ConstantTable.GetInt(32456), Convert.ToInt32(readings.Count - wrapCount));
                readings.CopyTo(ConstantTable.GetInt(32460), tempReadings2, ConstantTable.GetInt(32464), Convert.ToInt32(wrapCount));
                readings.Clear();
                readings.AddRange(tempReadings1);
                readings.AddRange(tempReadings2);
            }

            // The loop walks from the end of the list backward. Each reading is shifted by its
            // step count i times the log interval divided by a table value, given in seconds. With
            // a start of 0 and a step of 1, the last reading would get no shift and the one before
            // it one interval.
            if (readings.Count > ConstantTable.GetInt(32468)) {
                for (int i = ConstantTable.GetInt(32472); i != readings.Count; i += ConstantTable.GetInt(32492)) {
                    int position = readings.Count - ConstantTable.GetInt(32476) - i;
                    TimeSpan timeToAdjust = new TimeSpan(ConstantTable.GetInt(32480), ConstantTable.GetInt(32484), Convert.ToInt32(info.LogInterval / (uint)ConstantTable.GetInt(32488)) * i);
                    readings[position].TimeStamp = DateTimeAdder.Invoke(readings[position].TimeStamp, timeToAdjust);
                }
            }

            // info.Readings was emptied at the start, so it ends up holding exactly these
            // readings, and NumReadingStructs equals their count.
            info.Readings.AddRange(readings);
            info.NumReadingStructs = Convert.ToUInt32(readings.Count);

            // The log is built only when the global LogReadings setting is on. It contains a
            // header, one line per block result and one line per reading with its first value,
            // timestamp and first attribute.
            if (DeviceSettings2.Instance.LogReadings) {
                StringBuilder log = new StringBuilder();

                string[] header = ArrayFactory2.Create(ConstantTable.GetInt(32496));
                header[ConstantTable.GetInt(32500)] = DeviceID.ToString();
                header[ConstantTable.GetInt(32504)] = StringTable.GetString(3079);
                header[ConstantTable.GetInt(32508)] = info.ChannelInfo;
                header[ConstantTable.GetInt(32512)] = ByteUtilities.GetDefaultString();
                header[ConstantTable.GetInt(32516)] = ByteUtilities.GetDefaultString();
                header[ConstantTable.GetInt(32520)] = StringTable.GetString(3092);
                header[ConstantTable.GetInt(32524)] = ByteUtilities.GetDefaultString();
                log.Append(StringJoiner.Concat(header));

                for (int block = ConstantTable.GetInt(32528); block < blockValid.Count; block += ConstantTable.GetInt(32560)) {
                    string[] line = ArrayFactory2.Create(ConstantTable.GetInt(32532));
                    line[ConstantTable.GetInt(32536)] = StringTable.GetString(4093);
                    line[ConstantTable.GetInt(32540)] = (block + ConstantTable.GetInt(32544)).ToString();
                    line[ConstantTable.GetInt(32548)] = StringTable.GetString(4104);
                    line[ConstantTable.GetInt(32552)] = blockValid[block].ToString();
                    line[ConstantTable.GetInt(32556)] = ByteUtilities.GetDefaultString();
                    log.Append(StringJoiner.Concat(line));
                }

                for (int reading = ConstantTable.GetInt(32564); reading < info.Readings.Count; reading += ConstantTable.GetInt(32580)) {
                    log.Append(StringJoiner4.Join(ByteUtilities.GetDefaultString(), (reading + ConstantTable.GetInt(32568)).ToString(StringTable.GetString(3123)), StringTable.GetString(3134), string.Format(StringTable.GetString(3141), info.Readings[reading].Reading[ConstantTable.GetInt(32572)])));
                    log.Append(StringJoiner4.Join(StringTable.GetString(3162), info.Readings[reading].TimeStamp.ToString(StringTable.GetString(3167)), StringTable.GetString(3202), info.Readings[reading].ReadingAttributes[ConstantTable.GetInt(32576)].ToString()));
                }

                // The whole log text is handed to AppendSessionLog in a single call.
                ByteUtilities.AppendSessionLog(log.ToString());
            }

            // The return code is a fixed table value. Checksum failures show only through reading
            // attributes, blockValid and ReadRepeat, not through the result.
            return (ERROR_CODES)ConstantTable.GetInt(32584);
        }

        /// <summary>
        /// ByteTable is rebuilt from two port reads. It is the source for DataOffsetA, DataOffsetD
        /// and DataOffsetE in ParseResponse, for the status in UpdateReadingCounts, and for the
        /// checksum pair and the user data.
        /// </summary>
        internal override bool EncodeBranch(PortDriver port, TableInitializer map, bool force = false) {
            ByteTable.Clear();
            ByteTable.AddRange(port.ReadData((uint)ConstantTable.GetInt(32588), (uint)ConstantTable.GetInt(32592), (StepCode)ConstantTable.GetInt(32596), (byte)ConstantTable.GetInt(32600), (ushort)ConstantTable.GetInt(32604)));
            ByteTable.AddRange(port.ReadData((uint)ConstantTable.GetInt(32608), (uint)ConstantTable.GetInt(32612), (StepCode)ConstantTable.GetInt(32616), (byte)ConstantTable.GetInt(32620), (ushort)ConstantTable.GetInt(32624)));

            // A short result is discarded, and after a table pause both reads are repeated once.
            if (ByteTable.Count < ConstantTable.GetInt(32628)) {
                // retry once after a short pause
                Thread.Sleep(ConstantTable.GetInt(32632));
                ByteTable.Clear();
                ByteTable.AddRange(port.ReadData((uint)ConstantTable.GetInt(32636), (uint)ConstantTable.GetInt(32640), (StepCode)ConstantTable.GetInt(32644), (byte)ConstantTable.GetInt(32648), (ushort)ConstantTable.GetInt(32652)));
                ByteTable.AddRange(port.ReadData((uint)ConstantTable.GetInt(32656), (uint)ConstantTable.GetInt(32660), (StepCode)ConstantTable.GetInt(32664), (byte)ConstantTable.GetInt(32668), (ushort)ConstantTable.GetInt(32672)));
            }

            // The result depends only on whether ByteTable reached the table length after the
            // retry.
            if (ByteTable.Count < ConstantTable.GetInt(32676)) {
                return ConstantTable.GetInt(32680) != 0;
            }

            return ConstantTable.GetInt(32684) != 0;
        }

        /// <summary>
        /// GetStartMethod, HasPendingData and IsSynchronized return fixed table values and ignore
        /// device state.
        /// </summary>
        internal override START_METHOD GetStartMethod() {
            return (START_METHOD)ConstantTable.GetInt(32688);
        }

        /// <summary>
        /// The test of value exceeding a table bound, as 0 or 1, is compared with a second table
        /// value. Depending on the table, the result is true either above the bound or at and below
        /// it.
        /// </summary>
        internal override bool IsAckByte(byte value) {
            return (value > ConstantTable.GetInt(32692) ? 1 : 0) == ConstantTable.GetInt(32696);
        }

        protected override bool HasPendingData(TableInitializer map) {
            return ConstantTable.GetInt(32700) != 0;
        }

        /// <summary>
        /// The slice runs from the readings-config register up to the header-end register, taken
        /// from RawData or, on request, from AccumulatedData. It returns a new list, so changing
        /// the result does not change either source.
        /// </summary>
        internal override List<byte> ParseResponse(TableInitializer map, bool useAccumulated = false, List<byte> buffer = null) {
            List<byte> response = new List<byte>();
            uint start = map.ReadingsConfigRegister[ConstantTable.GetInt(32704)];
            uint length = map.HeaderEndRegister[ConstantTable.GetInt(32708)] - map.ReadingsConfigRegister[ConstantTable.GetInt(32712)];
            List<byte> source;

            if (!useAccumulated) {
                source = RawData;
            } else {
                source = AccumulatedData;
            }

            response.AddRange(SliceBuffer(start, length, source));
            return response;
        }

        /// <summary>
        /// DataOffsetA is first capped at DataOffsetC, so the pointer never exceeds the buffered
        /// count in the calculations below.
        /// </summary>
        internal override void UpdateReadingCounts(TableInitializer map, ref ProductInfo info) {
            if (DataOffsetA > DataOffsetC) {
                DataOffsetA = DataOffsetC;
            }

            uint readingSize = map.ReadingLayout[ConstantTable.GetInt(32716)];
            // padding is computed the same way as blockCount in DecodeReadings. perBlock is the
            // number of readings in a full table-sized block.
            uint padding = Convert.ToUInt32((uint)(ConstantTable.GetInt(32720) - (int)readingSize) / readingSize);
            uint perBlock = Convert.ToUInt32((uint)ConstantTable.GetInt(32724) / readingSize);
            // overhead counts the blocks needed for DataOffsetC readings, plus one more chosen by
            // the remainder test. If perBlock were 128 and the count 1000, the quotient would be 7
            // and the remainder 104 would pick the extra table amount.
            uint overhead = DataOffsetC / perBlock + (uint)(DataOffsetC % perBlock > (uint)ConstantTable.GetInt(32728) ? ConstantTable.GetInt(32736) : ConstantTable.GetInt(32732));
            uint pointerIndex = DataOffsetA + map.ReadingLayout[ConstantTable.GetInt(32740)] / readingSize;
            uint markerIndex = DataOffsetE + map.ReadingLayout[ConstantTable.GetInt(32744)] / readingSize;
            // The operation status is read from ByteTable, not RawData.
            StatusCode status = (StatusCode)Convert.ToInt32(ByteTable[Convert.ToInt32(map.OperationRegister[ConstantTable.GetInt(32748)])]);

            // The branches below set the prestart and started counts. Where the pointer sits
            // mid-block, padding is subtracted and the partial position is added back. If the
            // count were 1000, overhead 8, padding 127 and the position 40, the result would be
            // 905.
            if ((int)status == ConstantTable.GetInt(32752) || (int)status == ConstantTable.GetInt(32756)) {
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32760))) {
                    if (DataOffsetA == 0u || pointerIndex % perBlock == 0u) {
                        info.NumPrestartReadings = DataOffsetC - overhead;
                    } else {
                        info.NumPrestartReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                    }
                } else {
                    info.NumPrestartReadings = DataOffsetA - pointerIndex / perBlock;
                }
                // For these two status values, the start marker is cleared and every reading is
                // counted as prestart.
                DataOffsetE = (uint)ConstantTable.GetInt(32764);
                info.NumStartedReadings = (uint)ConstantTable.GetInt(32768);
            } else if (DataOffsetE == 0u && !LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32772))) {
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32776))) {
                    if (DataOffsetA == 0u || pointerIndex % perBlock == 0u) {
                        info.NumStartedReadings = DataOffsetC - overhead;
                    } else {
                        info.NumStartedReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                    }
                } else {
                    info.NumStartedReadings = DataOffsetA - pointerIndex / perBlock;
                }
                info.NumPrestartReadings = (uint)ConstantTable.GetInt(32780);
            } else if (DataOffsetE == 0u && LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32784))) {
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32788))) {
                    if (DataOffsetA == 0u || pointerIndex % perBlock == 0u) {
                        info.NumStartedReadings = DataOffsetC - overhead;
                    } else {
                        info.NumStartedReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                    }
                    info.NumPrestartReadings = (uint)ConstantTable.GetInt(32792);
                } else {
                    // Inside the branches, NumOfReadings is only an intermediate value for the
                    // other counts. The sum assigned after the branches replaces it.
                    info.NumOfReadings = DataOffsetA - pointerIndex / perBlock;
                    info.NumPrestartReadings = DataOffsetC - overhead - (pointerIndex / perBlock + (uint)ConstantTable.GetInt(32796)) * padding;
                    info.NumStartedReadings = info.NumOfReadings;
                }
            } else if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32800))) {
                if (pointerIndex % perBlock == 0u) {
                    info.NumStartedReadings = DataOffsetC - overhead;
                } else {
                    info.NumStartedReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                }
                info.NumPrestartReadings = (uint)ConstantTable.GetInt(32804);
            } else if (DataOffsetA == DataOffsetE) {
                info.NumStartedReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                info.NumPrestartReadings = (uint)ConstantTable.GetInt(32808);
            } else if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32812)) || DataOffsetA < DataOffsetE) {
                if (pointerIndex % perBlock > (uint)ConstantTable.GetInt(32816)) {
                    info.NumOfReadings = DataOffsetC - overhead - padding + pointerIndex % perBlock;
                    if (pointerIndex / perBlock == markerIndex / perBlock && DataOffsetA < DataOffsetE) {
                        info.NumOfReadings += perBlock - markerIndex % perBlock;
                    }
                } else {
                    info.NumOfReadings = DataOffsetC - overhead;
                }

                // When the pointer is before the marker, the prestart count runs from the block
                // after the pointer to the marker. If that next block lies past the marker, a
                // table value is used instead.
                if (DataOffsetA < DataOffsetE) {
                    uint nextBlock = DataOffsetA + (perBlock - pointerIndex % perBlock);
                    info.NumPrestartReadings = DataOffsetE - nextBlock - (markerIndex - nextBlock) / perBlock;
                    if (nextBlock > DataOffsetE) {
                        info.NumPrestartReadings = (uint)ConstantTable.GetInt(32820);
                    }
                    info.NumStartedReadings = info.NumOfReadings - info.NumPrestartReadings;
                } else {
                    // Otherwise the started count runs from the block holding the marker to the
                    // pointer, and the prestart count is the remainder.
                    uint markerBlock = markerIndex - markerIndex % perBlock;
                    info.NumStartedReadings = DataOffsetA - DataOffsetE - (pointerIndex - markerBlock) / perBlock;
                    info.NumPrestartReadings = info.NumOfReadings - info.NumStartedReadings;
                }
            } else {
                info.NumOfReadings = DataOffsetA - pointerIndex / perBlock;
                info.NumPrestartReadings = DataOffsetE - markerIndex / perBlock;
                info.NumStartedReadings = info.NumOfReadings - info.NumPrestartReadings;
            }

            if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32824))) {
                info.ReadingsFlag = (READING_FLAGS)((int)info.ReadingsFlag | ConstantTable.GetInt(32828));
            }

            if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt(32832))) {
                info.ReadingsFlag = (READING_FLAGS)((int)info.ReadingsFlag | ConstantTable.GetInt(32836));
            }

            // The total is recomputed from the two counts and overrides any value set above.
            // ApplyProductInfo therefore sees consistent counts.
            info.NumOfReadings = info.NumPrestartReadings + info.NumStartedReadings;

            ApplyProductInfo(map, ref info);
        }

        /// <summary>
        /// Fixed table values replace the configuration fields. The device flag is ORed in, so any
        /// flags already present are kept.
        /// </summary>
        protected override void ApplyReadingsConfig(ref ProductInfo info) {
            RevisionMajor = (ushort)ConstantTable.GetInt(32840);
            info.DeviceModel = DeviceModel;
            info.Version = StringTable.GetString(4934);
            info.NumReadingsConfig = (uint)ConstantTable.GetInt(32844);
            info.MaxReadings = (uint)ConstantTable.GetInt(32848);
            info.DeviceFlags = (DEVICE_FLAGS)((int)info.DeviceFlags | ConstantTable.GetInt(32852));
            info.StartMethodSupported = (START_METHOD)ConstantTable.GetInt(32856);
        }

        /// <summary>
        /// DAControl is split with GetBytes, and each of its two bytes is staged only if its
        /// register entry is nonzero.
        /// </summary>
        internal override void WriteRecord(TableInitializer map, ProductInfo info, DraveFenHandle handle) {
            byte[] daControl = ByteUtilities.GetBytes((uint)info.DAControl, ConstantTable.GetInt(32860) != 0);

            if (map.DAControlRegister[ConstantTable.GetInt(32864)] != 0u) {
                SetByte(map.DAControlRegister[ConstantTable.GetInt(32868)], daControl[ConstantTable.GetInt(32872)]);
            }

            if (map.DAControlRegister2[ConstantTable.GetInt(32876)] != 0u) {
                SetByte(map.DAControlRegister2[ConstantTable.GetInt(32880)], daControl[ConstantTable.GetInt(32884)]);
            }

            // The data flags start from a table base value, and each condition below ORs one more
            // bit in.
            DATA_FLAGS dataflags = (DATA_FLAGS)ConstantTable.GetInt(32888);

            if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32892));

            if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32896)))
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32900));

            // With the global AllowRestricted setting, the option follows the info flags. Without
            // it, the option follows the flags of the product on the handle.
            if (DeviceSettings2.Instance.AllowRestricted) {
                if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32904)))
                    dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32908));
            } else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32912))) {
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32916));
            }

            // The next two options follow the info flags when DataFlags lacks the given bit or
            // AllowRestricted is on. Otherwise they follow the product flags.
            if (!DataFlags.HasFlag((DATA_FLAGS)ConstantTable.GetInt(32920)) || DeviceSettings2.Instance.AllowRestricted) {
                if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32924)))
                    dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32928));
            } else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32932))) {
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32936));
            }

            if (!DataFlags.HasFlag((DATA_FLAGS)ConstantTable.GetInt(32940)) || DeviceSettings2.Instance.AllowRestricted) {
                if (info.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32944)))
                    dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32948));
            } else if (handle.Product.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetInt(32952))) {
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32956));
            }

            if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.GetInt(32960)))
                dataflags = (DATA_FLAGS)((int)dataflags | ConstantTable.GetInt(32964));

            // WriteCredentials receives a single bit of the combined flags, and the full byte is
            // staged afterwards.
            WriteCredentials(map, info, handle, dataflags.HasFlag((DATA_FLAGS)ConstantTable.GetInt(32968)));

            if (map.DataFlagsRegister[ConstantTable.GetInt(32972)] != 0u) {
                SetByte(map.DataFlagsRegister[ConstantTable.GetInt(32976)], ByteUtilities.GetBytes((uint)dataflags, ConstantTable.GetInt(32980) != 0)[ConstantTable.GetInt(32984)]);
            }
        }

        /// <summary>
        /// DataOffsetA, DataOffsetD and DataOffsetE come from ByteTable, while AuxiliaryOffset and
        /// DataOffsetC come from RawData. Both buffers must be loaded first, and each slice is
        /// reversed before it is converted to an integer.
        /// </summary>
        internal override void ParseResponse(TableInitializer map) {
            DataOffsetA = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.ReadingPointerRegister[ConstantTable.GetInt(32988)], map.ReadingPointerRegister[ConstantTable.GetInt(32992)], ByteTable)));
            AuxiliaryOffset = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.ReadingsConfigRegister[ConstantTable.GetInt(32996)], map.ReadingsConfigRegister[ConstantTable.GetInt(33000)], RawData)));
            DataOffsetC = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.BufferCountRegister[ConstantTable.GetInt(33004)], map.BufferCountRegister[ConstantTable.GetInt(33008)], RawData)));
            DataOffsetD = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.StartReadingRegister[ConstantTable.GetInt(33012)], map.StartReadingRegister[ConstantTable.GetInt(33016)], ByteTable)));
            DataOffsetE = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.StartMarkerRegister[ConstantTable.GetInt(33020)], map.StartMarkerRegister[ConstantTable.GetInt(33024)], ByteTable)));

            // DataOffsetC is capped at MaxBuffer, so counts derived from it cannot exceed the
            // device buffer.
            if (DataOffsetC > MaxBuffer) {
                DataOffsetC = MaxBuffer;
            }
        }

        /// <summary>
        /// Limits the alert settings to the device range and writes them to the registers.
        /// </summary>
        protected override void OnLogOpened(TableInitializer map, ProductInfo info, DraveFenHandle handle) {
            ushort regScaled;

            // For each alert slot, the delay is capped at a table maximum. The threshold is
            // compared with the device limits converted into SelectedScale.
            for (int i = ConstantTable.GetInt(33028); i < (int)AlertControlArrayLength.GetLength(info.AlertControl); i += ConstantTable.GetInt(33056)) {
                if (info.AlertDelay[i] > ConstantTable.GetInt(33032)) {
                    info.AlertDelay[i] = (ushort)ConstantTable.GetInt(33036);
                }

                // alert threshold must not exceed upper limit and lower temperature alert must not be below lower limit.
                if (info.AlertThreshold[i] > ScaleConversion.ConvertScale((int)UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetInt(33040), SelectedScale, (short)ConstantTable.GetInt(33044))) {
                    info.AlertThreshold[i] = (int)UpperTempLimit;
                }

                if (info.AlertThreshold[i] < ScaleConversion.ConvertScale((int)LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetInt(33048), SelectedScale, (short)ConstantTable.GetInt(33052))) {
                    info.AlertThreshold[i] = (int)LowerTempLimit;
                }
            }

            // Control and delay values go out as single bytes. The cast keeps only the low 8 bits.
            SetByte(map.Table001[ConstantTable.GetInt(33060)], (byte)info.AlertControl[ConstantTable.GetInt(33064)]);
            SetByte(map.Table005[ConstantTable.GetInt(33068)], (byte)info.AlertControl[ConstantTable.GetInt(33072)]);
            SetByte(map.Table009[ConstantTable.GetInt(33076)], (byte)info.AlertControl[ConstantTable.GetInt(33080)]);
            SetByte(map.Table013[ConstantTable.GetInt(33084)], (byte)info.AlertControl[ConstantTable.GetInt(33088)]);

            SetByte(map.Table002[ConstantTable.GetInt(33092)], (byte)info.AlertDelay[ConstantTable.GetInt(33096)]);
            SetByte(map.Table006[ConstantTable.GetInt(33100)], (byte)info.AlertDelay[ConstantTable.GetInt(33104)]);
            SetByte(map.Table010[ConstantTable.GetInt(33108)], (byte)info.AlertDelay[ConstantTable.GetInt(33112)]);
            SetByte(map.Table014[ConstantTable.GetInt(33116)], (byte)info.AlertDelay[ConstantTable.GetInt(33120)]);

            // Each threshold is converted from SelectedScale into a table scale, multiplied by a
            // table factor and truncated to short. If the factor were 100, 21.37 would be stored
            // as 2137 and reversed.
            regScaled = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33124)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt(33128), (short)ConstantTable.GetInt(33132)) * ConstantTable.GetDouble(33136)));
            WriteBytes(map.Table003[ConstantTable.GetInt(33144)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(regScaled, ConstantTable.GetInt(33148) != 0)));

            regScaled = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33152)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt(33156), (short)ConstantTable.GetInt(33160)) * ConstantTable.GetDouble(33164)));
            WriteBytes(map.Table007[ConstantTable.GetInt(33172)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(regScaled, ConstantTable.GetInt(33176) != 0)));

            regScaled = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33180)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt(33184), (short)ConstantTable.GetInt(33188)) * ConstantTable.GetDouble(33192)));
            WriteBytes(map.Table011[ConstantTable.GetInt(33200)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(regScaled, ConstantTable.GetInt(33204) != 0)));

            regScaled = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33208)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt(33212), (short)ConstantTable.GetInt(33216)) * ConstantTable.GetDouble(33220)));
            WriteBytes(map.Table015[ConstantTable.GetInt(33228)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(regScaled, ConstantTable.GetInt(33232) != 0)));

            // A second encoding of each threshold comes from the log entry's EncodeValue, using
            // the sensor's measurement units.
            WriteBytes(map.Table004[ConstantTable.GetInt(33236)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(LogEntries[ConstantTable.GetInt(33240)].EncodeValue(info.AlertThreshold[ConstantTable.GetInt(33244)], info.Sensors[ConstantTable.GetInt(33248)].MeasurementUnits), ConstantTable.GetInt(33252) != 0)));
            WriteBytes(map.Table008[ConstantTable.GetInt(33256)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(LogEntries[ConstantTable.GetInt(33260)].EncodeValue(info.AlertThreshold[ConstantTable.GetInt(33264)], info.Sensors[ConstantTable.GetInt(33268)].MeasurementUnits), ConstantTable.GetInt(33272) != 0)));
            WriteBytes(map.Table012[ConstantTable.GetInt(33276)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(LogEntries[ConstantTable.GetInt(33280)].EncodeValue(info.AlertThreshold[ConstantTable.GetInt(33284)], info.Sensors[ConstantTable.GetInt(33288)].MeasurementUnits), ConstantTable.GetInt(33292) != 0)));
            WriteBytes(map.Table016[ConstantTable.GetInt(33296)], ByteUtilities.ReverseBytes(ByteUtilities.GetBytes(LogEntries[ConstantTable.GetInt(33300)].EncodeValue(info.AlertThreshold[ConstantTable.GetInt(33304)], info.Sensors[ConstantTable.GetInt(33308)].MeasurementUnits), ConstantTable.GetInt(33312) != 0)));

            // UpdateCalibratedOnDate runs last, after all alert registers are staged.
            UpdateCalibratedOnDate(map, info, ConstantTable.GetInt(33316) != 0);
        }

        /// <summary>
        /// A one-byte command is written to the operation register, and ReadSingle then uses that
        /// same byte.
        /// </summary>
        internal override ERROR_CODES ReadErrorCode(PortDriver port, TableInitializer map) {
            List<byte> data = new List<byte>() { (byte)ConstantTable.GetInt(33320) };

            ErrorCode = port.WriteData(map.OperationRegister[ConstantTable.GetInt(33324)], data, (RecordKind)ConstantTable.GetInt(33328), (ushort)ConstantTable.GetInt(33332));

            // If the write fails, the method returns before the read is attempted.
            if (ErrorCode != ERROR_CODES.SUCCESS) {
                return ErrorCode;
            }

            ErrorCode = ReadSingle(port, data[ConstantTable.GetInt(33336)], map.OperationRegister[ConstantTable.GetInt(33340)]);
            return ErrorCode;
        }

        /// <summary>
        /// The list written here holds no bytes, because its constructor argument sets only its
        /// capacity. The write result is returned unchanged.
        /// </summary>
        internal override ERROR_CODES Authenticate(PortDriver port, TableInitializer map, bool force = false) {
            List<byte> data = new List<byte>(ConstantTable.GetInt(33344));

            ErrorCode = port.WriteData(map.Values[ConstantTable.GetInt(33348)], data, (RecordKind)ConstantTable.GetInt(33352), (ushort)ConstantTable.GetInt(33356));
            return ErrorCode;
        }

        /// <summary>
        /// Reads the alert control, delay and threshold settings from the registers.
        /// </summary>
        protected override void FillAlertSettings(TableInitializer map, ref ProductInfo info) {
            // Alert settings are read back from the same registers that OnLogOpened writes. The
            // control and delay values are each taken from a single byte.
            info.AlertControl[ConstantTable.GetInt(33360)] = (ALERT_CONTROL)RawData[Convert.ToInt32(map.Table001[ConstantTable.GetInt(33364)])];
            info.AlertControl[ConstantTable.GetInt(33368)] = (ALERT_CONTROL)RawData[Convert.ToInt32(map.Table005[ConstantTable.GetInt(33372)])];
            info.AlertControl[ConstantTable.GetInt(33376)] = (ALERT_CONTROL)RawData[Convert.ToInt32(map.Table009[ConstantTable.GetInt(33380)])];
            info.AlertControl[ConstantTable.GetInt(33384)] = (ALERT_CONTROL)RawData[Convert.ToInt32(map.Table013[ConstantTable.GetInt(33388)])];

            info.AlertDelay[ConstantTable.GetInt(33392)] = RawData[Convert.ToInt32(map.Table002[ConstantTable.GetInt(33396)])];
            info.AlertDelay[ConstantTable.GetInt(33400)] = RawData[Convert.ToInt32(map.Table006[ConstantTable.GetInt(33404)])];
            info.AlertDelay[ConstantTable.GetInt(33408)] = RawData[Convert.ToInt32(map.Table010[ConstantTable.GetInt(33412)])];
            info.AlertDelay[ConstantTable.GetInt(33416)] = RawData[Convert.ToInt32(map.Table014[ConstantTable.GetInt(33420)])];

            info.AlertThreshold[ConstantTable.GetInt(33424)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.Table003[ConstantTable.GetInt(33428)], map.Table003[ConstantTable.GetInt(33432)], RawData))))) / ConstantTable.GetDouble(33436);
            info.AlertThreshold[ConstantTable.GetInt(33444)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.Table007[ConstantTable.GetInt(33448)], map.Table007[ConstantTable.GetInt(33452)], RawData))))) / ConstantTable.GetDouble(33456);
            info.AlertThreshold[ConstantTable.GetInt(33464)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.Table011[ConstantTable.GetInt(33468)], map.Table011[ConstantTable.GetInt(33472)], RawData))))) / ConstantTable.GetDouble(33476);
            info.AlertThreshold[ConstantTable.GetInt(33484)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(map.Table015[ConstantTable.GetInt(33488)], map.Table015[ConstantTable.GetInt(33492)], RawData))))) / ConstantTable.GetDouble(33496);

            // Thresholds are converted into SelectedScale unless it already equals a table scale.
            // They are then clamped with the same rules as in OnLogOpened.
            if ((int)SelectedScale != ConstantTable.GetInt(33504)) {
                info.AlertThreshold[ConstantTable.GetInt(33508)] = ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33512)], (SENSOR_SCALE)ConstantTable.GetInt(33516), SelectedScale, (short)ConstantTable.GetInt(33520));
                info.AlertThreshold[ConstantTable.GetInt(33524)] = ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33528)], (SENSOR_SCALE)ConstantTable.GetInt(33532), SelectedScale, (short)ConstantTable.GetInt(33536));
                info.AlertThreshold[ConstantTable.GetInt(33540)] = ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33544)], (SENSOR_SCALE)ConstantTable.GetInt(33548), SelectedScale, (short)ConstantTable.GetInt(33552));
                info.AlertThreshold[ConstantTable.GetInt(33556)] = ScaleConversion.ConvertScale(info.AlertThreshold[ConstantTable.GetInt(33560)], (SENSOR_SCALE)ConstantTable.GetInt(33564), SelectedScale, (short)ConstantTable.GetInt(33568));
            }

            for (int i = ConstantTable.GetInt(33572); i < (int)AlertControlArrayLength.GetLength(info.AlertControl); i += ConstantTable.GetInt(33600)) {
                if (info.AlertDelay[i] > ConstantTable.GetInt(33576)) {
                    info.AlertDelay[i] = (ushort)ConstantTable.GetInt(33580);
                }

                if (info.AlertThreshold[i] > ScaleConversion.ConvertScale((int)UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetInt(33584), SelectedScale, (short)ConstantTable.GetInt(33588))) {
                    info.AlertThreshold[i] = (int)UpperTempLimit;
                }

                if (info.AlertThreshold[i] < ScaleConversion.ConvertScale((int)LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetInt(33592), SelectedScale, (short)ConstantTable.GetInt(33596))) {
                    info.AlertThreshold[i] = (int)LowerTempLimit;
                }
            }
        }

        /// <summary>
        /// ParseProductInfo sets a bit in DataFlags and derives the battery fields from the
        /// calibration bytes and estimates. It then resets ExtraFlags to a table value, replacing
        /// any earlier bits.
        /// </summary>
        protected override ERROR_CODES ParseProductInfo(TableInitializer map, ref ProductInfo info, List<byte> data) {
            DataFlags = (DATA_FLAGS)((int)DataFlags | ConstantTable.GetInt(33608));
            info.BatteryVoltage = CalibrateValue(map);
            info.Battery = GetMaxPayloadSize(map, info);
            info.DaysRemainLife = EstimateBatteryLife(map, info);
            info.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt(33612);

            if (!IsLegacyFormat) {
                info.DeviceFlags = (DEVICE_FLAGS)((int)info.DeviceFlags | ConstantTable.GetInt(33616));

                // The start limit is checked only when both counts are nonzero and the number of
                // starts has reached the maximum. The starts register then decides whether one
                // extra flag is added or two.
                if (info.NumberOfStarts != 0u && info.MaxStartsConfig != 0u && info.NumberOfStarts >= info.MaxStartsConfig) {
                    if (ByteUtilities.BytesToUInt32(SliceBuffer(map.StartsRegister[ConstantTable.GetInt(33620)], map.StartsRegister[ConstantTable.GetInt(33624)], RawData)) == 0u) {
                        info.ExtraFlags = (EXTRA_FLAGS)((int)info.ExtraFlags | ConstantTable.GetInt(33628));
                    } else {
                        info.ExtraFlags = (EXTRA_FLAGS)((int)info.ExtraFlags | ConstantTable.GetInt(33632) | ConstantTable.GetInt(33636));
                    }
                }
            }

            // The result of Validate is kept but does not stop the steps that follow. The alert
            // settings and the sensor are read even when validation fails.
            ERROR_CODES result = Validate(map);
            FillAlertSettings(map, ref info);
            ReadProductSensor(map, ref info, ConstantTable.GetInt(33640));

            // If ChannelInfo equals a StringTable value, it is replaced by the serial number.
            if (StringChecks.AreEqual(info.ChannelInfo, StringTable.GetString(4072))) {
                info.ChannelInfo = info.SerialNumber;
            }

            return result;
        }

        protected override bool IsSynchronized() {
            return ConstantTable.GetInt(33644) != 0;
        }
    }
}
