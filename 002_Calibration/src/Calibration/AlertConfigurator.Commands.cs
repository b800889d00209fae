/*
 * Reads and writes alert and calibration settings in device memory images held in RawData,
 * AccumulatedData and CalibrationBytes, using addresses from the tables of a TableInitializer.
 * Every table index, scale factor, flag mask and returned literal is fetched from ConstantTable by
 * numeric key. BuildReadCommand and BuildWriteCommand each cut one byte range out of a buffer.
 * GetPayload2, MatchesHeaderA and MatchesHeaderB compute check bytes over those ranges and either
 * pack them or compare them with stored bytes, and IsValidResponse combines both comparisons into
 * the shared fields headerAMatched, headerBMatched and ExtendedFlag. The session and device
 * methods write through SetByte only when the RevisionMajor, RevisionMinor and FormatVersion gates
 * pass.
 */
using System;
using System.Collections.Generic;


namespace Calibration
{
    internal abstract partial class AlertConfigurator : BranchInstruction
    {

        // gets alert level
        protected override UInt16 CalibrateValue(TableInitializer DraveFenHandle)
        {
            double highAlert = ConstantTable.GetDouble(70412);
            double lowerAlert = ConstantTable.GetDouble(70420);
            UInt16 alert = (UInt16)ConstantTable.GetInt32(70428);

            // The upper value comes from CalibrationBytes at a fixed index when LTStatus carries
            // either of two flags, and otherwise from RawData at the address held in
            // AlertLevelTable; both paths divide by a scale constant.
            if ((LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(70432)))
                    || (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(70436))))
            {
                highAlert = Convert.ToDouble(CalibrationBytes[ConstantTable.GetInt32(70440)]) / ConstantTable.GetDouble(70444);
            }
            else
            {
                highAlert = Convert.ToDouble(RawData[Convert.ToInt32(DraveFenHandle.AlertLevelTable[ConstantTable.GetInt32(70452)])]) / ConstantTable.GetDouble(70456);
            }
            lowerAlert = Convert.ToDouble(CalibrationBytes[ConstantTable.GetInt32(70464)]) / ConstantTable.GetDouble(70468);
            // The result is k1 * (k2 - highAlert) / (k3 - lowerAlert), computed in double. The
            // cast to UInt16 drops the fraction, so 99.7 becomes 99. Double division does not
            // throw when the denominator is zero.
            alert = (UInt16)(ConstantTable.GetDouble(70476) * (ConstantTable.GetDouble(70484) - highAlert) / (ConstantTable.GetDouble(70492) - lowerAlert));
            return alert;
        }

        internal override List<byte> BuildReadCommand(TableInitializer DraveFenHandle, bool isUpper = false)
        {
            List<byte> MinMaxValue = new List<byte>();
            // The range is built from three table entries. For example, if the first ReadEndTable
            // entry is 48, the subtracted ReadStartTable entry is 16 and the added ReadEndTable
            // entry is 4, the size is 36. The arithmetic is uint, so it wraps instead of going
            // negative.
            uint start = DraveFenHandle.ReadStartTable[ConstantTable.GetInt32(70500)];
            uint size = DraveFenHandle.ReadEndTable[ConstantTable.GetInt32(70504)]
                - DraveFenHandle.ReadStartTable[ConstantTable.GetInt32(70508)]
                + DraveFenHandle.ReadEndTable[ConstantTable.GetInt32(70512)];
            // isUpper switches the source from RawData to AccumulatedData. The slice is copied
            // into a new list, so callers can call ToArray on it without sharing the buffer.
            MinMaxValue.AddRange(SliceBuffer(start, size, isUpper ? AccumulatedData : RawData));
            return MinMaxValue;
        }

        internal override List<byte> BuildWriteCommand(TableInitializer DraveFenHandle, bool isUpper = false)
        {
            List<byte> MinMaxValue = new List<byte>();
            uint currentMaxMinStart = DraveFenHandle.WriteStartTable[ConstantTable.GetInt32(70516)];
            // Unlike BuildReadCommand, the size here is only end minus start, with no added third
            // entry.
            uint size = DraveFenHandle.WriteEndTable[ConstantTable.GetInt32(70520)]
                - DraveFenHandle.WriteStartTable[ConstantTable.GetInt32(70524)];
            MinMaxValue.AddRange(SliceBuffer(currentMaxMinStart, size, isUpper ? AccumulatedData : RawData));
            return MinMaxValue;
        }

        protected override bool IsValidResponse(TableInitializer DraveFenHandle)
        {
            // If the stored check bytes do not match, header A can still count as matched through
            // ValidateCalibration.
            headerAMatched = MatchesHeaderA(DraveFenHandle);
            if (!headerAMatched)
            {
                headerAMatched = ValidateCalibration(DraveFenHandle, ConstantTable.GetInt32(70528));
            }
            // Header B is always evaluated, even when header A already matched, so both fields and
            // ExtendedFlag are refreshed on every call. ExtendedFlag is assigned only when header
            // B fails.
            headerBMatched = MatchesHeaderB(DraveFenHandle);
            if (!headerBMatched)
            {
                ExtendedFlag = ConstantTable.GetInt32(70532) != 0;
            }
            // A match on either header is enough to return the first literal.
            if (headerBMatched || headerAMatched)
                return ConstantTable.GetInt32(70536) != 0;
            return ConstantTable.GetInt32(70540) != 0;
        }

        internal override List<byte> GetPayload2(TableInitializer DraveFenHandle)
        {
            // The constant only sets the initial capacity; the list grows if more bytes are added.
            // The layout is two stored bytes, then the check bytes of the read range, then two
            // stored bytes, then the check bytes of the write range.
            List<byte> getTempetureLimitPayloadCmd = new List<byte>(ConstantTable.GetInt32(70544));
            getTempetureLimitPayloadCmd.Add(RawData[Convert.ToInt32(DraveFenHandle.LowerLimitAddressTable[ConstantTable.GetInt32(70548)])]);
            // The second byte sits at the LowerLimitAddressTable address plus a constant offset,
            // mirroring the positions that MatchesHeaderA compares.
            getTempetureLimitPayloadCmd.Add(RawData[Convert.ToInt32(DraveFenHandle.LowerLimitAddressTable[ConstantTable.GetInt32(70552)]) + ConstantTable.GetInt32(70556)]);
            // The flag passed here decides whether BuildReadCommand slices AccumulatedData or
            // RawData.
            byte[] minTempToApply = ByteUtilities.ComputeCheckBytes(BuildReadCommand(DraveFenHandle, ConstantTable.GetInt32(70560) != 0).ToArray());
            getTempetureLimitPayloadCmd.AddRange(minTempToApply);
            // The bytes here come from WriteEndTable addresses, the same positions that
            // MatchesHeaderB checks.
            getTempetureLimitPayloadCmd.Add(RawData[Convert.ToInt32(DraveFenHandle.WriteEndTable[ConstantTable.GetInt32(70564)])]);
            getTempetureLimitPayloadCmd.Add(RawData[Convert.ToInt32(DraveFenHandle.WriteEndTable[ConstantTable.GetInt32(70568)]) + ConstantTable.GetInt32(70572)]);
            byte[] maxTempToApply = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(DraveFenHandle, ConstantTable.GetInt32(70576) != 0).ToArray());
            getTempetureLimitPayloadCmd.AddRange(maxTempToApply);
            return getTempetureLimitPayloadCmd;
        }

        protected override byte ReadNextByte(TableInitializer DraveFenHandle)
        {
            return (byte)(ConstantTable.GetInt32(70580));
        }

        private bool MatchesHeaderA(TableInitializer DraveFenHandle)
        {
            // Both compared positions must match the freshly computed check bytes; one mismatch
            // falls through to the final literal.
            byte[] payload = ByteUtilities.ComputeCheckBytes(BuildReadCommand(DraveFenHandle, ConstantTable.GetInt32(70584) != 0).ToArray());
            if (RawData[Convert.ToInt32(DraveFenHandle.LowerLimitAddressTable[ConstantTable.GetInt32(70588)])] == payload[ConstantTable.GetInt32(70592)])
            {
                if (RawData[Convert.ToInt32(DraveFenHandle.LowerLimitAddressTable[ConstantTable.GetInt32(70596)] + (UInt32)ConstantTable.GetInt32(70600))] == payload[ConstantTable.GetInt32(70604)])
                {
                    return ConstantTable.GetInt32(70608) != 0;
                }
            }
            return ConstantTable.GetInt32(70612) != 0;
        }

        private bool MatchesHeaderB(TableInitializer DraveFenHandle)
        {
            // This mirrors MatchesHeaderA, but over the write range and the stored bytes at
            // WriteEndTable addresses.
            byte[] payload = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(DraveFenHandle, ConstantTable.GetInt32(70616) != 0).ToArray());
            if (RawData[Convert.ToInt32(DraveFenHandle.WriteEndTable[ConstantTable.GetInt32(70620)])] == payload[ConstantTable.GetInt32(70624)])
            {
                if (RawData[Convert.ToInt32(DraveFenHandle.WriteEndTable[ConstantTable.GetInt32(70628)] + (UInt32)ConstantTable.GetInt32(70632))] == payload[ConstantTable.GetInt32(70636)])
                {
                    return ConstantTable.GetInt32(70640) != 0;
                }
            }
            return ConstantTable.GetInt32(70644) != 0;
        }

        internal override bool IsMeasuring()
        {
            return ConstantTable.GetInt32(70648) != 0;
        }

        internal override ModuleFlags CreateResult()
        {
            return (ModuleFlags)ConstantTable.GetInt32(70652);
        }

        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES CheckSource(TableInitializer DraveFenHandle)
        {
            // The control byte is changed only at or above the FormatVersion threshold. ANDing
            // with the mask clears every bit that is not in it, and the masked byte is then
            // written back through SetByte. The returned code is the same constant either way.
            if (FormatVersion >= ConstantTable.GetInt32(70656))
            {
                PermissionFlags2 control = (PermissionFlags2)RawData[Convert.ToInt32(DraveFenHandle.AlarmControlAddressTable[ConstantTable.GetInt32(70660)])];
                control &= (PermissionFlags2)ConstantTable.GetInt32(70664);
                SetByte(DraveFenHandle.AlarmControlAddressTable[ConstantTable.GetInt32(70668)], (byte)control);
            }
            return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(70672);
        }

        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES GetLastError(TableInitializer DraveFenHandle)
        {
            // err is never reassigned, so the returned value does not depend on whether the loop
            // runs.
            DraveFen.SDK.DraveFenIO.ERROR_CODES err = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(70676);
            if (SupportsExtendedStatus())
            {
                // Each address from the LogStartTable entry up to, but not including, the sum of
                // the two LogRangeTable entries and a constant is overwritten. For example, start
                // 0x100, bound 0x140 and step 4 give 16 writes, at 0x100, 0x104, and so on up to
                // 0x13C. A step of zero would never end the loop.
                for (uint loginterval = DraveFenHandle.LogStartTable[ConstantTable.GetInt32(70680)];
                    loginterval < (uint)(DraveFenHandle.LogRangeTable[ConstantTable.GetInt32(70692)] + DraveFenHandle.LogRangeTable[ConstantTable.GetInt32(70696)] + ConstantTable.GetInt32(70700));
                    loginterval += (uint)ConstantTable.GetInt32(70688))
                {
                    SetByte(loginterval, (byte)ConstantTable.GetInt32(70684));
                }

            }
            return err;
        }

        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES StartSession(TableInitializer DraveFenHandle, DraveFen.SDK.DraveFenIO.ProductInfo ProductInfoHandle,
            DraveFen.SDK.DraveFenIO.DraveFenHandle device)
        {
            // The version test passes when the major revision is greater, or when it is equal and
            // the minor revision is greater. The same pattern repeats below against other
            // thresholds.
            if ((RevisionMajor > ConstantTable.GetInt32(70704)) ||
                ((RevisionMajor == ConstantTable.GetInt32(70708)) && (RevisionMinor > ConstantTable.GetInt32(70712))))
            {
                if (FormatVersion > ConstantTable.GetInt32(70716))
                {
                    // The LCD custom characters and the day alarm control, hour and minute are
                    // copied from ProductInfoHandle into device memory only past the FormatVersion
                    // threshold.
                    SetByte(DraveFenHandle.CustomCharTableA[ConstantTable.GetInt32(70720)], ProductInfoHandle.LCDCustomChars[ConstantTable.GetInt32(70724)]);
                    SetByte(DraveFenHandle.CustomCharTableB[ConstantTable.GetInt32(70728)], ProductInfoHandle.LCDCustomChars[ConstantTable.GetInt32(70732)]); ;
                    SetByte(DraveFenHandle.DayAlarmControlTable[ConstantTable.GetInt32(70736)], ProductInfoHandle.DayAlarmControl);
                    SetByte(DraveFenHandle.DayAlarmHourTable[ConstantTable.GetInt32(70740)], ProductInfoHandle.DayAlarmHour);
                    SetByte(DraveFenHandle.DayAlarmMinuteTable[ConstantTable.GetInt32(70744)], ProductInfoHandle.DayAlarmMinute);
                }
                if ((RevisionMajor > ConstantTable.GetInt32(70748)) ||
                    ((RevisionMajor == ConstantTable.GetInt32(70752)) && (RevisionMinor > ConstantTable.GetInt32(70756))))
                {
                    if (FormatVersion > ConstantTable.GetInt32(70760))
                    {
                        // MinMaxControl is updated only when FormatVersion is above one threshold
                        // and not equal to another.
                        if (FormatVersion != ConstantTable.GetInt32(70764))
                        {
                            // When the alert control flag is set, the AND clears bits using the
                            // mask; otherwise the OR sets bits.
                            if (ProductInfoHandle.AlertControl[ConstantTable.GetInt32(70768)].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(70772)))
                            {
                                MinMaxControl &= (LevelKind)ConstantTable.GetInt32(70776);
                            }
                            else
                            {
                                MinMaxControl |= (LevelKind)ConstantTable.GetInt32(70780);
                            }

                            // Each device flag branch applies two masks, in the same clear-or-set
                            // pattern as the alert control branch above.
                            if (ProductInfoHandle.DeviceFlags.HasFlag((DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(70784)))
                            {
                                MinMaxControl &= (LevelKind)ConstantTable.GetInt32(70788);
                                MinMaxControl &= (LevelKind)ConstantTable.GetInt32(70792);
                            }
                            else
                            {
                                MinMaxControl |= (LevelKind)ConstantTable.GetInt32(70796);
                                MinMaxControl |= (LevelKind)ConstantTable.GetInt32(70800);
                            }
                            // MinMaxControl is a field, so the bits changed here persist into
                            // later calls. It is written to memory once, after both updates.
                            SetByte(DraveFenHandle.MinMaxControlTable[ConstantTable.GetInt32(70804)], (byte)MinMaxControl);
                        }
                    }
                }
            }
            // ErrorCode is returned as this method found it; this method does not assign it.
            return ErrorCode;
        }

        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES CheckDeviceSupport(TableInitializer DraveFenHandle, DraveFen.SDK.DraveFenIO.ProductInfo ProductInfoHandle,
            DraveFen.SDK.DraveFenIO.DraveFenHandle device)
        {
            List<byte> startDateTimePayload = new List<byte>(ConstantTable.GetInt32(70808));
            // DateTime.Now is read once, so the second, minute and hour all come from the same
            // local instant.
            DateTime now = DateTime.Now;

            startDateTimePayload.Add((byte)(now.Second));
            startDateTimePayload.Add((byte)(now.Minute));
            startDateTimePayload.Add((byte)(now.Hour));

            if ((RevisionMajor > ConstantTable.GetInt32(70812)) ||
                ((RevisionMajor == ConstantTable.GetInt32(70816)) && (RevisionMinor > ConstantTable.GetInt32(70820))))
            {
                int WeekDay = (int)now.DayOfWeek;
                // DayOfWeek numbers Sunday as 0, so Sunday is remapped to a constant value before
                // it is packed.
                if (WeekDay == 0)
                {
                    WeekDay = ConstantTable.GetInt32(70824);
                }
                startDateTimePayload.Add((byte)(WeekDay));
            }
            else
            {
                // Older revisions get a fixed byte in place of the weekday, so the payload keeps
                // the same length.
                startDateTimePayload.Add((byte)(ConstantTable.GetInt32(70828)));
            }

            // The time payload goes to ReadBlock with the clock address. When the ReadSingle call
            // below runs, its code replaces this one in ErrorCode.
            ErrorCode = ReadBlock(device.Channel, startDateTimePayload,
                DraveFenHandle.ClockAddressTable[ConstantTable.GetInt32(70832)]);
            if (RevisionMajor > ConstantTable.GetInt32(70836))
            {
                ErrorCode = ReadSingle(device.Channel,
                    (byte)ConstantTable.GetInt32(70840), DraveFenHandle.DeviceControlTable[ConstantTable.GetInt32(70844)]);
            }
            return this.ErrorCode;
        }

        internal override void ReadSensorData(TableInitializer DraveFenHandle, ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
            sensor.UpperAlert = ScaleConversion.ToDoubleXor16(
                Convert.ToUInt16(ByteUtilities.BytesToUInt32(
                SliceBuffer(DraveFenHandle.Table003[ConstantTable.GetInt32(70848)],
                                DraveFenHandle.Table003[ConstantTable.GetInt32(70852)], RawData)))) /
                                 ConstantTable.GetDouble(70856);

            sensor.LowerAlert = ScaleConversion.ToDoubleXor16(
                Convert.ToUInt16(ByteUtilities.BytesToUInt32(
                SliceBuffer(DraveFenHandle.Table007[ConstantTable.GetInt32(70864)], 
                DraveFenHandle.Table007[ConstantTable.GetInt32(70868)], RawData)))) /
                ConstantTable.GetDouble(70872);
        }

        internal override void ApplyProductInfo(TableInitializer DraveFenHandle, DraveFen.SDK.DraveFenIO.ProductInfo ProductInfoHandle)
        {
            // Applying product info here consists only of building the day statistics.
            BuildDayStats(DraveFenHandle, ProductInfoHandle);
        }
    }
}
