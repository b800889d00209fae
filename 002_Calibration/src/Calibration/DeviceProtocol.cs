/*
 * Implements one device family's protocol on top of BranchInstruction, working on a memory image
 * held in RawData, or AccumulatedData when a useAccumulated flag is true, addressed through a
 * TableInitializer map passed in on each call. It sets device limits, joins address ranges into
 * byte lists for check-byte computation, reads, validates and rewrites stored check bytes, decodes
 * and encodes alert thresholds, and maps option bits to sensor flags and back. Every number, flag
 * and threshold comes from ConstantTable lookups, so behaviour depends on that table's contents.
 * BuildReadCommand feeds IsValidResponse, GetPayload and GetPayload2, while ParseResponse feeds
 * the header check bytes that ProcessCommand rewrites after a format change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Abstract: subclasses supply whatever BranchInstruction still leaves open, but they cannot
    /// change the limits set in InitializeDevice, because that override is sealed.
    /// </summary>
    internal abstract class DeviceProtocol : BranchInstruction
    {
        protected DeviceProtocol()
        {
        }

        /// <summary>
        /// Sets the logging, record-delay, password, user-info and channel-info limits from fixed
        /// table entries, with no device input. Only MaxBuffer depends on the device: a DeviceID
        /// equal to the table entry gets one size, and every other DeviceID gets the alternate
        /// size.
        /// </summary>
        protected sealed override void InitializeDevice()
        {
            base.MinLogInterval = (uint)ConstantTable.GetInt32(72988);
            base.MaxLogInterval = (uint)ConstantTable.GetInt32(72992);
            base.MaxRecordDelay = (uint)ConstantTable.GetInt32(72996);
            base.PasswordBytes = (ushort)ConstantTable.GetInt32(73000);
            base.UserInfoBytes = (ushort)ConstantTable.GetInt32(73004);
            base.ChannelInfoBytes = (ushort)ConstantTable.GetInt32(73008);
            if ((int)this.DeviceID == ConstantTable.GetInt32(73012))
            {
                base.MaxBuffer = (uint)ConstantTable.GetInt32(73016);
            }
            else
            {
                base.MaxBuffer = (uint)ConstantTable.GetInt32(73020);
            }
        }

        /// <summary>
        /// The answer is fixed by one table entry, where any non-zero value means true; no device
        /// state is consulted.
        /// </summary>
        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(73024) != 0;
        }

        /// <summary>
        /// Builds the byte sequence that the check bytes are computed over: a config range, then a
        /// calibration range whose length depends on a byte of the calibration word. That word is
        /// always read from RawData, even when useAccumulated makes the slices come from
        /// AccumulatedData.
        /// </summary>
        internal override List<byte> BuildReadCommand(TableInitializer memoryMap, bool useAccumulated = false)
        {
            byte[] calibration = ByteUtilities.SplitIntoBytes(this.RawData[Convert.ToInt32(memoryMap.CalibrationAddress[ConstantTable.GetInt32(73028)])]);
            // The step byte is copied before the conditional adjustment below. If the adjusted
            // byte is the same one, the length in the else branch still uses the unadjusted value.
            byte step = calibration[ConstantTable.GetInt32(73032)];
            // When this calibration byte exceeds the threshold, ReCalibrated is set and one byte
            // of the local array is reduced. The reduction changes only this copy, never RawData,
            // but it can change which branch is taken further down. ReCalibrated is only ever set
            // here, never cleared.
            if (calibration[ConstantTable.GetInt32(73036)] > ConstantTable.GetInt32(73040))
            {
                this.ReCalibrated = (ConstantTable.GetInt32(73044) != 0);
                calibration[ConstantTable.GetInt32(73048)] = Convert.ToByte(calibration[ConstantTable.GetInt32(73052)] - ConstantTable.GetInt32(73056));
            }
            List<byte> list = new List<byte>();
            // The config range must come first. The check bytes are computed over the
            // concatenation, so reordering the slices changes every result derived from this list.
            list.AddRange(this.SliceBuffer(memoryMap.ConfigAddress[ConstantTable.GetInt32(73060)], memoryMap.ConfigAddress[ConstantTable.GetInt32(73064)], useAccumulated ? this.AccumulatedData : this.RawData));
            // Chooses between taking the whole calibration range, measured from its start and end
            // addresses, and taking a length that grows with the step byte.
            if (calibration[ConstantTable.GetInt32(73068)] > ConstantTable.GetInt32(73072))
            {
                list.AddRange(this.SliceBuffer(memoryMap.CalibrationAddress[ConstantTable.GetInt32(73076)], memoryMap.CalibrationEndAddress[ConstantTable.GetInt32(73080)] - memoryMap.CalibrationAddress[ConstantTable.GetInt32(73084)] + memoryMap.CalibrationEndAddress[ConstantTable.GetInt32(73088)], useAccumulated ? this.AccumulatedData : this.RawData));
            }
            else
            {
                // The length is a base entry plus step times a table multiplier. For example, with
                // a base of 10, a multiplier of 4 and a step of 3, the slice is 22 long.
                // Convert.ToUInt32 throws OverflowException if that int sum is negative.
                list.AddRange(this.SliceBuffer(memoryMap.CalibrationAddress[ConstantTable.GetInt32(73092)], Convert.ToUInt32(memoryMap.CalibrationAddress[ConstantTable.GetInt32(73096)] + step * ConstantTable.GetInt32(73100)), useAccumulated ? this.AccumulatedData : this.RawData));
            }
            return list;
        }

        /// <summary>
        /// Recomputes the check bytes over BuildReadCommand and compares them with the two bytes
        /// stored at ChecksumAddress and at a fixed offset after it. Both must match to reach the
        /// first return; any mismatch falls through to the second table constant.
        /// </summary>
        protected override bool IsValidResponse(TableInitializer memoryMap)
        {
            byte[] checkBytes = ByteUtilities.ComputeCheckBytes(this.BuildReadCommand(memoryMap, ConstantTable.GetInt32(73104) != 0).ToArray());
            if (this.RawData[Convert.ToInt32(memoryMap.ChecksumAddress[ConstantTable.GetInt32(73108)])] == checkBytes[ConstantTable.GetInt32(73112)])
            {
                if (this.RawData[Convert.ToInt32(memoryMap.ChecksumAddress[ConstantTable.GetInt32(73116)] + (uint)ConstantTable.GetInt32(73120))] == checkBytes[ConstantTable.GetInt32(73124)])
                {
                    return ConstantTable.GetInt32(73128) != 0;
                }
            }
            return ConstantTable.GetInt32(73132) != 0;
        }

        /// <summary>
        /// Returns the two stored check bytes followed by freshly computed ones, so a caller can
        /// compare the old and the new values in one list. The initial capacity is only a hint, so
        /// the list grows if more than that many bytes are added.
        /// </summary>
        internal override List<byte> GetPayload2(TableInitializer memoryMap)
        {
            List<byte> payload = new List<byte>(ConstantTable.GetInt32(73136));
            payload.Add(this.RawData[Convert.ToInt32(memoryMap.ChecksumAddress[ConstantTable.GetInt32(73140)])]);
            // The offset is added after converting to int, while IsValidResponse adds it as a uint
            // before converting. Both read the same byte unless the sum overflows.
            payload.Add(this.RawData[Convert.ToInt32(memoryMap.ChecksumAddress[ConstantTable.GetInt32(73144)]) + ConstantTable.GetInt32(73148)]);
            List<byte> command = this.BuildReadCommand(memoryMap, ConstantTable.GetInt32(73152) != 0);
            payload.AddRange(ByteUtilities.ComputeCheckBytes(command.ToArray()));
            return payload;
        }

        /// <summary>
        /// Ignores memoryMap and returns a fixed table byte.
        /// </summary>
        protected override byte ReadNextByte(TableInitializer memoryMap)
        {
            return (byte)ConstantTable.GetInt32(73156);
        }

        /// <summary>
        /// Fixed answer from the table, independent of the device state.
        /// </summary>
        internal override bool IsMeasuring()
        {
            return ConstantTable.GetInt32(73160) != 0;
        }

        /// <summary>
        /// Decodes both alerts from RawData. It writes the raw alert ADC readings into a LogEntries
        /// entry and the scaled alert values into the sensor.
        /// </summary>
        internal override void ReadSensorData(TableInitializer memoryMap, ref ProductSensor sensor)
        {
            // These starting values are overwritten further down before they are read.
            short upperRaw = (short)ConstantTable.GetInt32(73164);
            short lowerRaw = (short)ConstantTable.GetInt32(73168);
            // The cast to ushort silently keeps the low 16 bits. The Convert.ToUInt16 calls below
            // instead throw OverflowException if the sliced value exceeds 65535.
            this.LogEntries[ConstantTable.GetInt32(73172)].LowerAlertADC = (ushort)ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.LowerAlertAdcAddress[ConstantTable.GetInt32(73176)], memoryMap.LowerAlertAdcAddress[ConstantTable.GetInt32(73180)], this.RawData));
            this.LogEntries[ConstantTable.GetInt32(73184)].UpperAlertADC = (ushort)ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.UpperAlertAdcAddress[ConstantTable.GetInt32(73188)], memoryMap.UpperAlertAdcAddress[ConstantTable.GetInt32(73192)], this.RawData));
            // The unsigned field is passed through ToInt16Safe before scaling, so the stored
            // threshold is handled as a signed quantity.
            upperRaw = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.UpperAlertAddress[ConstantTable.GetInt32(73196)], memoryMap.UpperAlertAddress[ConstantTable.GetInt32(73200)], this.RawData))));
            lowerRaw = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.LowerAlertAddress[ConstantTable.GetInt32(73204)], memoryMap.LowerAlertAddress[ConstantTable.GetInt32(73208)], this.RawData))));
            // Newer formats store values in one fixed scale: they are divided and then converted
            // to the target scale, and the early return keeps DataFlags from being consulted. For
            // example, with a divisor of 10, a raw -200 becomes -20.0 before conversion.
            if (this.FormatVersion > ConstantTable.GetInt32(73212))
            {
                sensor.UpperAlert = ScaleConversion.ConvertScale(upperRaw / ConstantTable.GetDouble(73216), (SENSOR_SCALE)ConstantTable.GetInt32(73224), (SENSOR_SCALE)ConstantTable.GetInt32(73228), (short)ConstantTable.GetInt32(73232));
                sensor.LowerAlert = ScaleConversion.ConvertScale(lowerRaw / ConstantTable.GetDouble(73236), (SENSOR_SCALE)ConstantTable.GetInt32(73244), (SENSOR_SCALE)ConstantTable.GetInt32(73248), (short)ConstantTable.GetInt32(73252));
                return;
            }
            // Older formats divide first and convert the scale only when DataFlags carries the
            // table bit; otherwise the divided value is used as it is.
            sensor.UpperAlert = upperRaw / ConstantTable.GetDouble(73256);
            sensor.LowerAlert = lowerRaw / ConstantTable.GetDouble(73264);
            if (this.DataFlags.HasFlag((DATA_FLAGS)ConstantTable.GetInt32(73272)))
            {
                sensor.UpperAlert = ScaleConversion.ConvertScale(sensor.UpperAlert, (SENSOR_SCALE)ConstantTable.GetInt32(73276), (SENSOR_SCALE)ConstantTable.GetInt32(73280), (short)ConstantTable.GetInt32(73284));
                sensor.LowerAlert = ScaleConversion.ConvertScale(sensor.LowerAlert, (SENSOR_SCALE)ConstantTable.GetInt32(73288), (SENSOR_SCALE)ConstantTable.GetInt32(73292), (short)ConstantTable.GetInt32(73296));
            }
        }

        /// <summary>
        /// Picks the status-read command, reads a single item at StatusAddress over the handle's
        /// channel, and stores the result in ErrorCode. UpdateSensor later tests that same
        /// ErrorCode.
        /// </summary>
        internal override ERROR_CODES CheckDeviceSupport(TableInitializer memoryMap, ProductInfo info, DraveFenHandle handle)
        {
            byte command = (byte)ConstantTable.GetInt32(73300);
            // The alternate command is used only when both conditions hold: the revision is above
            // the threshold, and the checked sensor lacks the flag bit.
            if (this.RevisionMajor > ConstantTable.GetInt32(73304) && !info.Sensors[ConstantTable.GetInt32(73308)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73312)))
            {
                command = (byte)ConstantTable.GetInt32(73316);
            }
            this.ErrorCode = this.ReadSingle(handle.Channel, command, memoryMap.StatusAddress[ConstantTable.GetInt32(73320)]);
            // Any non-zero code is a failure. The message goes into handle.ErrorDetails, and the
            // code is still returned to the caller.
            if ((int)this.ErrorCode != 0)
            {
                handle.ErrorDetails = StringTable.GetString(11013);
            }
            return this.ErrorCode;
        }

        /// <summary>
        /// Returns only the computed check bytes, without the stored ones that GetPayload2 puts in
        /// front of them.
        /// </summary>
        internal override byte[] GetPayload(TableInitializer memoryMap)
        {
            return ByteUtilities.ComputeCheckBytes(this.BuildReadCommand(memoryMap, ConstantTable.GetInt32(73324) != 0).ToArray());
        }

        /// <summary>
        /// Translates AlertControl bits, the revision and a calibration bit into SensorFlags. The
        /// order matters: the plain assignment inside the first if replaces all flags, and every
        /// later step only ORs bits in, so moving that assignment down would wipe bits already set.
        /// </summary>
        internal override void UpdateSensor(ref ProductSensor sensor)
        {
            if ((int)this.ErrorCode == ConstantTable.GetInt32(73328))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(73332);
            }
            // These two bits are always ORed in, whatever AlertControl holds.
            sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73336) | ConstantTable.GetInt32(73340));
            if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73344)))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73348));
            }
            if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73352)))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73356) | ConstantTable.GetInt32(73360));
            }
            if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73364)))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73368));
            }
            if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73372)))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73376));
            }
            // Older revisions derive this bit from a missing AlertControl option. Newer ones take
            // it from a bit of CalibrationBytes instead, and in both cases the flag is set when
            // the bit is clear.
            if (this.RevisionMajor < ConstantTable.GetInt32(73380))
            {
                if (!this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73384)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73388));
                }
            }
            else if (!ByteUtilities.IsBitSet(this.CalibrationBytes[ConstantTable.GetInt32(73392)], ConstantTable.GetInt32(73396)))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73400));
            }
            // Two separate revision thresholds gate extra capabilities. The bit set on the next
            // line needs no option bit, only a revision above the first threshold.
            if (this.RevisionMajor > ConstantTable.GetInt32(73404))
            {
                sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73408));
                if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73412)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73416) | ConstantTable.GetInt32(73420));
                }
            }
            if (this.RevisionMajor > ConstantTable.GetInt32(73424))
            {
                if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73428)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73432));
                }
                if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73436)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73440));
                }
                if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73444)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73448));
                }
                if (this.AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt32(73452)))
                {
                    sensor.SensorFlags = (SENSOR_FLAGS)((int)sensor.SensorFlags | ConstantTable.GetInt32(73456));
                }
            }
            // AlarmFlags is replaced, not ORed, when the status bit is present. When the bit is
            // absent, the caller's AlarmFlags value is left as it was.
            if (this.AlertStatus.HasFlag((ControlFlags)ConstantTable.GetInt32(73460)))
            {
                sensor.AlarmFlags = (ALARM_FLAGS)ConstantTable.GetInt32(73464);
            }
        }

        /// <summary>
        /// Fixed start method from the table.
        /// </summary>
        internal override START_METHOD GetStartMethod()
        {
            return (START_METHOD)ConstantTable.GetInt32(73468);
        }

        /// <summary>
        /// Concatenates the header ranges that the header check bytes cover: identity, then alert
        /// control up to config, then a tail that depends on the format. Each range is measured as
        /// an end address minus a start address in uint, so an end below its start wraps to a very
        /// large length.
        /// </summary>
        internal override List<byte> ParseResponse(TableInitializer memoryMap, bool useAccumulated = false, List<byte> source = null)
        {
            List<byte> list = new List<byte>();
            uint identityStart = memoryMap.IdentityAddress[ConstantTable.GetInt32(73472)];
            uint identityLength = memoryMap.IdentityEndAddress[ConstantTable.GetInt32(73476)] - memoryMap.IdentityAddress[ConstantTable.GetInt32(73480)];
            list.AddRange(this.SliceBuffer(identityStart, identityLength, useAccumulated ? this.AccumulatedData : this.RawData));
            // The second argument is a length, the distance from the alert-control address to the
            // config address, not an end address.
            list.AddRange(this.SliceBuffer(memoryMap.AlertControlAddress[ConstantTable.GetInt32(73484)], memoryMap.ConfigAddress[ConstantTable.GetInt32(73488)] - memoryMap.AlertControlAddress[ConstantTable.GetInt32(73492)], useAccumulated ? this.AccumulatedData : this.RawData));
            // The newest format appends user info up to the header CRC address, so the stored CRC
            // bytes are never part of their own input.
            if (this.FormatVersion > ConstantTable.GetInt32(73496))
            {
                list.AddRange(this.SliceBuffer(memoryMap.UserInfoAddress[ConstantTable.GetInt32(73500)], memoryMap.HeaderCrcAddress[ConstantTable.GetInt32(73504)] - memoryMap.UserInfoAddress[ConstantTable.GetInt32(73508)], useAccumulated ? this.AccumulatedData : this.RawData));
            }
            else if (this.FormatVersion > ConstantTable.GetInt32(73512))
            {
                // The middle formats start a table offset before the format-version address and
                // lengthen the slice by a table amount. The int casts let the start offset be
                // subtracted before the result is converted back to uint.
                list.AddRange(this.SliceBuffer((uint)((int)memoryMap.FormatVersionAddress[ConstantTable.GetInt32(73516)] - ConstantTable.GetInt32(73520)), (uint)((int)(memoryMap.HeaderCrcAddress[ConstantTable.GetInt32(73524)] - memoryMap.FormatVersionAddress[ConstantTable.GetInt32(73528)]) + ConstantTable.GetInt32(73532)), useAccumulated ? this.AccumulatedData : this.RawData));
                // Only the upper part of the middle format range also appends the user-info range,
                // measured from its own start and end addresses.
                if (this.FormatVersion > ConstantTable.GetInt32(73536))
                {
                    list.AddRange(this.SliceBuffer(memoryMap.UserInfoAddress[ConstantTable.GetInt32(73540)], memoryMap.UserInfoEndAddress[ConstantTable.GetInt32(73544)] - memoryMap.UserInfoAddress[ConstantTable.GetInt32(73548)], useAccumulated ? this.AccumulatedData : this.RawData));
                }
            }
            else
            {
                // The oldest format covers only the format-version address up to the header CRC
                // address.
                list.AddRange(this.SliceBuffer(memoryMap.FormatVersionAddress[ConstantTable.GetInt32(73552)], memoryMap.HeaderCrcAddress[ConstantTable.GetInt32(73556)] - memoryMap.FormatVersionAddress[ConstantTable.GetInt32(73560)], useAccumulated ? this.AccumulatedData : this.RawData));
            }
            return list;
        }

        /// <summary>
        /// Fills info with this device's fixed capabilities and its single sensor. It also sets
        /// RevisionMajor on this instance, which later revision checks read.
        /// </summary>
        protected override void PopulateProductInfo(ref ProductInfo info)
        {
            this.RevisionMajor = (ushort)ConstantTable.GetInt32(73564);
            ProductSensor item = new ProductSensor();
            item.DeviceType = (SENSOR_TYPE)ConstantTable.GetInt32(73568);
            item.Identifier = (ushort)ConstantTable.GetInt32(73572);
            item.NumDecimalPoints = (short)ConstantTable.GetInt32(73576);
            item.MaxConsecAlertDelay = (ushort)ConstantTable.GetInt32(73580);
            item.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetInt32(73584);
            item.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(73588);
            // The rated and the settable limits both come from the same device temperature limits.
            item.UpperRated = (int)this.UpperTempLimit;
            item.LowerRated = (int)this.LowerTempLimit;
            item.UpperLimit = (int)this.UpperTempLimit;
            item.LowerLimit = (int)this.LowerTempLimit;
            item.SensorFlags = (SENSOR_FLAGS)ConstantTable.GetInt32(73592);
            item.UpperAlert = ConstantTable.GetDouble(73596);
            item.LowerAlert = ConstantTable.GetDouble(73604);
            // Sensors is cleared before the add, so info ends up with exactly one sensor however
            // many it held before.
            info.Sensors.Clear();
            info.Sensors.Add(item);
            info.DeviceType = this.DeviceID;
            info.DeviceModel = this.DeviceModel;
            info.ProductID = this.ProductName;
            info.MaxChannelInfo = this.ChannelInfoBytes;
            info.MaxUserInfo = this.UserInfoBytes;
            info.MaxPassword = this.PasswordBytes;
            info.MaxDurationLimit = (uint)ConstantTable.GetInt32(73612);
            info.MaxStartDelay = (uint)ConstantTable.GetInt32(73616);
            info.MinLogInterval = this.MinLogInterval;
            info.MaxLogInterval = this.MaxLogInterval;
            info.MaxRecordDelay = this.MaxRecordDelay;
            // MaxReadings is LogBufferSize minus a reserved part, where the part is a table
            // fraction of the buffer plus a fixed amount. For example, with a buffer of 1000, a
            // fraction of 1/10 and a fixed 2, the result is 898. The reserved part must stay below
            // LogBufferSize, because the unsigned subtraction would otherwise wrap.
            info.MaxReadings = this.LogBufferSize - (Convert.ToUInt32((uint)((int)this.LogBufferSize * ConstantTable.GetInt32(73620)) / (uint)ConstantTable.GetInt32(73624)) + (uint)ConstantTable.GetInt32(73628));
            info.NumReadingsConfig = (uint)ConstantTable.GetInt32(73632);
            info.MaxNumberSensors = (ushort)ConstantTable.GetInt32(73636);
            info.Battery = (ushort)ConstantTable.GetInt32(73640);
            info.BatteryVoltage = (ushort)ConstantTable.GetInt32(73644);
            info.DaysRemainLife = ConstantTable.GetInt32(73648);
            info.Version = StringTable.GetString(11550);
            info.LogInterval = (uint)ConstantTable.GetInt32(73652);
            info.StartMethod = (START_METHOD)ConstantTable.GetInt32(73656);
            info.StartMethodSupported = (START_METHOD)ConstantTable.GetInt32(73660);
            info.DeviceFlags = (DEVICE_FLAGS)ConstantTable.GetInt32(73664);
            info.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt32(73668);
            // Runs after every other field is set, so it sees their final values.
            this.ApplyReadingsConfig(ref info);
        }

        /// <summary>
        /// Restores the transmit and receive limits to their table defaults.
        /// </summary>
        internal override void ResetLimits()
        {
            this.MaxTransmit = (byte)ConstantTable.GetInt32(73672);
            this.MaxReceive = (byte)ConstantTable.GetInt32(73676);
        }

        /// <summary>
        /// The reverse of UpdateSensor: it rebuilds the alert-control option bits from the sensor
        /// flags, writes them and the alert delays into the image, and encodes both alert
        /// thresholds. The same revision thresholds gate the same groups of options.
        /// </summary>
        protected override void OnLogOpened(TableInitializer memoryMap, ProductInfo info, DraveFenHandle handle)
        {
            OptionFlags options = (OptionFlags)ConstantTable.GetInt32(73680);
            if (info.Sensors[ConstantTable.GetInt32(73684)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73688)))
            {
                options = (OptionFlags)((int)options | ConstantTable.GetInt32(73692));
            }
            if (info.Sensors[ConstantTable.GetInt32(73696)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73700)))
            {
                options = (OptionFlags)((int)options | ConstantTable.GetInt32(73704));
            }
            if (info.Sensors[ConstantTable.GetInt32(73708)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73712)))
            {
                options = (OptionFlags)((int)options | ConstantTable.GetInt32(73716));
            }
            if (this.RevisionMajor < ConstantTable.GetInt32(73720))
            {
                // As in UpdateSensor, older revisions store this option inverted: it is set when
                // the sensor flag is absent.
                if (!info.Sensors[ConstantTable.GetInt32(73724)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73728)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73732));
                }
            }
            if (this.RevisionMajor > ConstantTable.GetInt32(73736))
            {
                if (info.Sensors[ConstantTable.GetInt32(73740)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73744)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73748));
                }
            }
            if (this.RevisionMajor > ConstantTable.GetInt32(73752))
            {
                if (info.Sensors[ConstantTable.GetInt32(73756)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73760)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73764));
                }
                if (info.Sensors[ConstantTable.GetInt32(73768)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73772)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73776));
                }
                if (info.Sensors[ConstantTable.GetInt32(73780)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73784)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73788));
                }
                if (info.Sensors[ConstantTable.GetInt32(73792)].SensorFlags.HasFlag((SENSOR_FLAGS)ConstantTable.GetInt32(73796)))
                {
                    options = (OptionFlags)((int)options | ConstantTable.GetInt32(73800));
                }
            }
            // Only one byte of the converted options is written, so any option bits outside that
            // byte are not stored.
            this.SetByte(memoryMap.AlertControlAddress[ConstantTable.GetInt32(73804)], ByteUtilities.ToByteArray((uint)options, ConstantTable.GetInt32(73808) != 0)[ConstantTable.GetInt32(73812)]);
            // On older revisions a zero consecutive delay is replaced by the non-consecutive
            // delay. The change is made on info's sensor entry before it is written below.
            if (this.RevisionMajor < ConstantTable.GetInt32(73816) && info.Sensors[ConstantTable.GetInt32(73820)].ConsecutiveAlertDelay == 0)
            {
                info.Sensors[ConstantTable.GetInt32(73824)].ConsecutiveAlertDelay = info.Sensors[ConstantTable.GetInt32(73828)].NonConsecutiveAlertDelay;
            }
            this.SetByte(memoryMap.ConsecutiveDelayAddress[ConstantTable.GetInt32(73832)], ByteUtilities.ToByteArray(info.Sensors[ConstantTable.GetInt32(73836)].ConsecutiveAlertDelay, ConstantTable.GetInt32(73840) != 0)[ConstantTable.GetInt32(73844)]);
            this.SetByte(memoryMap.NonConsecutiveDelayAddress[ConstantTable.GetInt32(73848)], ByteUtilities.ToByteArray(info.Sensors[ConstantTable.GetInt32(73852)].NonConsecutiveAlertDelay, ConstantTable.GetInt32(73856) != 0)[ConstantTable.GetInt32(73860)]);
            // These four starting values are overwritten before use.
            ushort upperAdc = (ushort)ConstantTable.GetInt32(73864);
            ushort lowerAdc = (ushort)ConstantTable.GetInt32(73868);
            ushort upperValue = (ushort)ConstantTable.GetInt32(73872);
            ushort lowerValue = (ushort)ConstantTable.GetInt32(73876);
            // EncodeValue on the log entry turns each alert in its own units into the ADC form
            // that ReadSensorData later reads back.
            upperAdc = this.LogEntries[ConstantTable.GetInt32(73880)].EncodeValue(info.Sensors[ConstantTable.GetInt32(73884)].UpperAlert, info.Sensors[ConstantTable.GetInt32(73888)].MeasurementUnits);
            lowerAdc = this.LogEntries[ConstantTable.GetInt32(73892)].EncodeValue(info.Sensors[ConstantTable.GetInt32(73896)].LowerAlert, info.Sensors[ConstantTable.GetInt32(73900)].MeasurementUnits);
            if (this.FormatVersion > ConstantTable.GetInt32(73904))
            {
                // Newer formats first convert to the fixed storage scale. Then they multiply, and
                // the short cast truncates toward zero: with a factor of 10, 25.37 is stored as
                // 253. ReadSensorData reverses this by dividing by its own table factor.
                upperValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.Sensors[ConstantTable.GetInt32(73908)].UpperAlert, info.Sensors[ConstantTable.GetInt32(73912)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(73916), (short)ConstantTable.GetInt32(73920)) * ConstantTable.GetDouble(73924)));
                lowerValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.Sensors[ConstantTable.GetInt32(73932)].LowerAlert, info.Sensors[ConstantTable.GetInt32(73936)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(73940), (short)ConstantTable.GetInt32(73944)) * ConstantTable.GetDouble(73948)));
            }
            else
            {
                // Older formats skip the scale conversion and store the alert in the sensor's own
                // units.
                upperValue = ByteUtilities.ShortToUShort((short)(info.Sensors[ConstantTable.GetInt32(73956)].UpperAlert * ConstantTable.GetDouble(73960)));
                lowerValue = ByteUtilities.ShortToUShort((short)(info.Sensors[ConstantTable.GetInt32(73968)].LowerAlert * ConstantTable.GetDouble(73972)));
            }
            this.WriteUShort(memoryMap.UpperAlertAdcAddress[ConstantTable.GetInt32(73980)], upperAdc, ConstantTable.GetInt32(73984) != 0);
            this.WriteUShort(memoryMap.LowerAlertAdcAddress[ConstantTable.GetInt32(73988)], lowerAdc, ConstantTable.GetInt32(73992) != 0);
            this.WriteUShort(memoryMap.UpperAlertAddress[ConstantTable.GetInt32(73996)], upperValue, ConstantTable.GetInt32(74000) != 0);
            this.WriteUShort(memoryMap.LowerAlertAddress[ConstantTable.GetInt32(74004)], lowerValue, ConstantTable.GetInt32(74008) != 0);
            // Called last, after every alert field has been written.
            this.UpdateCalibratedOnDate(memoryMap, info, ConstantTable.GetInt32(74012) != 0);
        }

        /// <summary>
        /// Reads battery data, fixes ExtraFlags, validates the map, then fills the sensor. The
        /// starting result is replaced by Validate's result, and ReadProductSensor runs even when
        /// validation fails, so info is filled either way.
        /// </summary>
        protected override ERROR_CODES ParseProductInfo(TableInitializer memoryMap, ref ProductInfo info, List<byte> data)
        {
            ERROR_CODES result = (ERROR_CODES)ConstantTable.GetInt32(74016);
            this.ReadBatteryInfo(ref info);
            info.ExtraFlags = (EXTRA_FLAGS)ConstantTable.GetInt32(74020);
            result = this.Validate(memoryMap);
            this.ReadProductSensor(memoryMap, ref info, ConstantTable.GetInt32(74024));
            return result;
        }

        /// <summary>
        /// Converts the memory image to another format byte, then rewrites the format byte and the
        /// header check bytes. ErrorCode is reset first, so a call with the current format returns
        /// that reset code and changes nothing else.
        /// </summary>
        internal override ERROR_CODES ProcessCommand(byte format, TableInitializer memoryMap, ProductInfo info)
        {
            this.ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(74028);
            if ((int)this.FormatVersion == (int)format)
            {
                return this.ErrorCode;
            }
            // Moving up across this boundary relocates the channel field. The old region is
            // filled, the map is rebuilt for the target format, and the channel ID is written at
            // its new address.
            if (this.FormatVersion < ConstantTable.GetInt32(74032) && format > ConstantTable.GetInt32(74036))
            {
                uint offset;
                // Writes the fill byte at base plus offset while the offset is below another
                // channel-map entry, stepping by a table amount; a zero step would never end.
                for (offset = (uint)ConstantTable.GetInt32(74040); offset < memoryMap.ChannelAddress[ConstantTable.GetInt32(74056)]; offset += (uint)ConstantTable.GetInt32(74052))
                {
                    this.SetByte(memoryMap.ChannelAddress[ConstantTable.GetInt32(74044)] + offset, (byte)ConstantTable.GetInt32(74048));
                }
                bool supported = ConstantTable.GetInt32(74060) != 0;
                // Reassigns only the local memoryMap, not the caller's. All later steps, including
                // the alert migration and the check bytes, use the new layout.
                memoryMap = new TableInitializer((byte)this.FirmwareVersion, (byte)this.RevisionMajor, ref supported, format, (byte)ConstantTable.GetInt32(74064));
                // On an unsupported target the method returns with the channel region already
                // filled and FormatVersion unchanged.
                if (!supported)
                {
                    this.ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(74068);
                    this.ErrorDetails = StringTable.GetString(11559);
                    return this.ErrorCode;
                }
                this.SetByte(memoryMap.ChannelAddress[ConstantTable.GetInt32(74072)], (byte)info.ChannelID);
            }
            // Moving up across this boundary rescales the stored alerts into the fixed scale that
            // newer formats read. It reads them through the map that may already have been rebuilt
            // above.
            if (this.FormatVersion < ConstantTable.GetInt32(74076) && format > ConstantTable.GetInt32(74080))
            {
                double upperAlert = Convert.ToDouble(ByteUtilities.ToInt16Safe((ushort)ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.UpperAlertAddress[ConstantTable.GetInt32(74084)], memoryMap.UpperAlertAddress[ConstantTable.GetInt32(74088)], this.RawData)))) / ConstantTable.GetDouble(74092);
                double lowerAlert = Convert.ToDouble(ByteUtilities.ToInt16Safe((ushort)ByteUtilities.BytesToUInt32(this.SliceBuffer(memoryMap.LowerAlertAddress[ConstantTable.GetInt32(74100)], memoryMap.LowerAlertAddress[ConstantTable.GetInt32(74104)], this.RawData)))) / ConstantTable.GetDouble(74108);
                SENSOR_SCALE measurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(74116);
                // The source units are chosen by the DataFlags bit, the same bit ReadSensorData
                // checks for older formats.
                if (this.DataFlags.HasFlag((DATA_FLAGS)ConstantTable.GetInt32(74120)))
                {
                    measurementUnits = (SENSOR_SCALE)ConstantTable.GetInt32(74124);
                }
                upperAlert = ScaleConversion.ConvertScale(upperAlert, measurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(74128), (short)ConstantTable.GetInt32(74132)) * ConstantTable.GetDouble(74136);
                lowerAlert = ScaleConversion.ConvertScale(lowerAlert, measurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(74144), (short)ConstantTable.GetInt32(74148)) * ConstantTable.GetDouble(74152);
                // Convert.ToInt16 rounds to the nearest value, with halves going to the even one,
                // and throws OverflowException outside the short range. OnLogOpened instead
                // truncates with a cast.
                this.WriteUShort(memoryMap.UpperAlertAddress[ConstantTable.GetInt32(74160)], ByteUtilities.ShortToUShort(Convert.ToInt16(upperAlert)), ConstantTable.GetInt32(74164) != 0);
                this.WriteUShort(memoryMap.LowerAlertAddress[ConstantTable.GetInt32(74168)], ByteUtilities.ShortToUShort(Convert.ToInt16(lowerAlert)), ConstantTable.GetInt32(74172) != 0);
                info.DeviceFlags = (DEVICE_FLAGS)((int)info.DeviceFlags | ConstantTable.GetInt32(74176));
            }
            // The format byte and FormatVersion are updated before ParseResponse runs, so it picks
            // the ranges of the new format.
            this.SetByte(memoryMap.FormatVersionAddress[ConstantTable.GetInt32(74180)], format);
            this.FormatVersion = format;
            byte[] checkBytes = ByteUtilities.ComputeCheckBytes(this.ParseResponse(memoryMap, ConstantTable.GetInt32(74184) != 0, ByteListHolder.Current).ToArray());
            // A zero CRC address in the map is treated as a layout without a header CRC, and the
            // write is skipped.
            if (memoryMap.HeaderCrcAddress[ConstantTable.GetInt32(74188)] != 0U)
            {
                // The 16-bit value is one check byte shifted left plus the other. For example,
                // with a shift of 8, the bytes 0x12 and 0x34 give 0x1234.
                this.WriteUShort(memoryMap.HeaderCrcAddress[ConstantTable.GetInt32(74192)], (ushort)((checkBytes[ConstantTable.GetInt32(74196)] << ConstantTable.GetInt32(74200)) + checkBytes[ConstantTable.GetInt32(74204)]), ConstantTable.GetInt32(74208) != 0);
            }
            return this.ErrorCode;
        }

        /// <summary>
        /// A byte counts as set when it is above the table threshold.
        /// </summary>
        internal override bool IsFlagSet(byte value)
        {
            return value > ConstantTable.GetInt32(74212);
        }

        /// <summary>
        /// A byte counts as an error when it is above its own table threshold.
        /// </summary>
        internal override bool IsErrorByte(byte value)
        {
            return value > ConstantTable.GetInt32(74216);
        }

        /// <summary>
        /// The comparison result becomes 0 or 1 and is matched against a table constant. Depending
        /// on that constant, an acknowledgement is a value either above the threshold or not above
        /// it.
        /// </summary>
        internal override bool IsAckByte(byte value)
        {
            return (value > ConstantTable.GetInt32(74220) ? 1 : 0) == ConstantTable.GetInt32(74224);
        }

        /// <summary>
        /// A byte counts as the end marker when it is above its table threshold.
        /// </summary>
        internal override bool IsEndByte(byte value)
        {
            return value > ConstantTable.GetInt32(74228);
        }
    }
}
