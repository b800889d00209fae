/*
 * Fills a device conversion table from a raw byte buffer and estimates remaining battery life from
 * stored capacity and dates. LoadConversionTable reads the table's header values at offsets held
 * by the TableInitializer and writes one encoded value per entry through WriteUShort. It then pads
 * the remaining slots, can rebuild a log entry's ConversionSet from the same buffer, and finally
 * writes check bytes. EstimateBatteryLife reads a capacity byte and two dates from RawData,
 * subtracts elapsed-time usage, and clamps the result. Both methods rely on the session's
 * LogEntries, RawData and DeviceID state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraveFen.SDK;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Entry values are read from buffer and written through WriteUShort and WriteBytes; buffer
        /// itself is only read here, even though it is passed by ref.
        /// </summary>
        internal bool LoadConversionTable(TableInitializer table, ref List<byte> buffer)
        {
            // With no log entries, the method returns a constant result before reading buffer, so
            // no table writes or check bytes happen.
            if (LogEntries.Count == 0)
                return ConstantTable.GetInt32(54784) != 0;

            double value;
            ushort encoded;
            // Masks the table id byte and compares it with a constant; the result is passed as the
            // third WriteUShort argument for every entry in the first loop.
            bool flag = ((int)buffer[Convert.ToInt32(table.TableIdOffsets[ConstantTable.GetInt32(54788)])] & ConstantTable.GetInt32(54792)) == ConstantTable.GetInt32(54796);
            var entryCount = (ushort)buffer[Convert.ToInt32(table.EntryCountOffsets[ConstantTable.GetInt32(54800)])];
            var maxValue = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(table.MaxValueOffsets[ConstantTable.GetInt32(54804)], table.MaxValueOffsets[ConstantTable.GetInt32(54808)], buffer)))) /
                        ConstantTable.GetDouble(54812);
            var minValue = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(table.MinValueOffsets[ConstantTable.GetInt32(54820)], table.MinValueOffsets[ConstantTable.GetInt32(54824)], buffer)))) /
                        ConstantTable.GetDouble(54828);
            var step = Convert.ToDouble(ByteUtilities.BytesToUInt32(SliceBuffer(table.StepOffsets[ConstantTable.GetInt32(54836)], table.StepOffsets[ConstantTable.GetInt32(54840)], buffer))) /
                        ConstantTable.GetDouble(54844);

            // This starting value is overwritten by the loop initializer below.
            var index = (ushort)ConstantTable.GetInt32(54852);

            // Values fall by step from maxValue: with maxValue 100 and step 0.5, index 4 encodes
            // 98. Each slot address is the table base plus a fixed stride times index.
            for (index = (ushort)ConstantTable.GetInt32(54856); index < entryCount; index += (ushort)ConstantTable.GetInt32(54876))
            {
                value = maxValue - (index*step);
                encoded =
                    LogEntries[ConstantTable.GetInt32(54860)].EncodeValue(value,
                        (DraveFen.SDK.DraveFenIO.SENSOR_SCALE) ConstantTable.GetInt32(54864));
                WriteUShort(
                    (uint)
                        ((long) (ulong)
                         table.TableAddresses[ConstantTable.GetInt32(54868)] +
                         ConstantTable.GetInt32(54872)*index), encoded, flag);
            }

            // Fills the slots from entryCount up to a constant limit with one fixed value. If
            // entryCount already reaches the limit, nothing is padded.
            for (index = entryCount; index < ConstantTable.GetInt32(54900); index += (ushort) ConstantTable.GetInt32(54896))
            {
                WriteUShort(
                    (uint)
                        ((long) (ulong)
                         table.TableAddresses[ConstantTable.GetInt32(54880)] +
                         ConstantTable.GetInt32(54884)*index),
                    (ushort) ConstantTable.GetInt32(54888), ConstantTable.GetInt32(54892) != 0);
            }

            // TableID takes the whole byte, while the flag above used only its masked bits.
            LogEntries[ConstantTable.GetInt32(54904)].TableID =
                buffer[Convert.ToInt32(table.TableIdOffsets[ConstantTable.GetInt32(54908)])];
            // The ConversionSet is rebuilt only when TableID differs from a constant. Otherwise
            // the log entry keeps its existing set.
            if (LogEntries[ConstantTable.GetInt32(54912)].TableID != ConstantTable.GetInt32(54916))
            {
                LogEntries[ConstantTable.GetInt32(54920)].ConversionSet
                    .ValueScale = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE) ConstantTable.GetInt32(54924);
                LogEntries[ConstantTable.GetInt32(54928)].ConversionSet
                    .NumberEntries =
                    buffer[Convert.ToInt32(table.EntryCountOffsets[ConstantTable.GetInt32(54932)])];
                // Recomputed from the same slice and scaling as the local step, so the stored
                // points match what was written to the device.
                LogEntries[ConstantTable.GetInt32(54936)].ConversionSet
                    .Step =
                    Convert.ToDouble(ByteUtilities.BytesToUInt32(SliceBuffer(table.StepOffsets[ConstantTable.GetInt32(54940)], table.StepOffsets[ConstantTable.GetInt32(54944)], buffer))) /
                    ConstantTable.GetDouble(54948);
                // Convert.ToUInt16 throws OverflowException when the sliced count exceeds 65535.
                LogEntries[ConstantTable.GetInt32(54956)].ConversionSet
                    .CalCount =
                    Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(
                            SliceBuffer(table.CalCountOffsets[ConstantTable.GetInt32(54960)], table.CalCountOffsets[ConstantTable.GetInt32(54964)], buffer)));
                LogEntries[ConstantTable.GetInt32(54968)].ConversionSet
                    .MaxValue =
                    ScaleConversion.ToDoubleXor16(Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(SliceBuffer(table.MaxValueOffsets[ConstantTable.GetInt32(54972)], table.MaxValueOffsets[ConstantTable.GetInt32(54976)], buffer)))) /
                    ConstantTable.GetDouble(54980);
                LogEntries[ConstantTable.GetInt32(54988)].ConversionSet
                    .MinValue =
                    ScaleConversion.ToDoubleXor16(Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(SliceBuffer(table.MinValueOffsets[ConstantTable.GetInt32(54992)], table.MinValueOffsets[ConstantTable.GetInt32(54996)], buffer)))) /
                    ConstantTable.GetDouble(55000);
                var adc = (ushort)ConstantTable.GetInt32(55008);
                double temperature = ConstantTable.GetDouble(55012);
                // Appends one point per entry in order, so temperatures descend by Step from
                // MaxValue. Each temperature is encoded the same way as in the write loop.
                for (int entry = ConstantTable.GetInt32(55020);
                    entry < LogEntries[ConstantTable.GetInt32(55056)].ConversionSet.NumberEntries;
                    entry += ConstantTable.GetInt32(55052))
                {
                    var address =
                        table.TableAddresses[ConstantTable.GetInt32(55024)] +
                         Convert.ToUInt32(entry*ConstantTable.GetInt32(55028));
                    temperature = LogEntries[ConstantTable.GetInt32(55032)].ConversionSet.MaxValue -
                        (LogEntries[ConstantTable.GetInt32(55036)].ConversionSet.Step*entry);
                    adc =
                        LogEntries[ConstantTable.GetInt32(55040)].EncodeValue(temperature,
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE) ConstantTable.GetInt32(55044));
                    var point = new DraveFen.SDK.DraveFenIO.ConversionPoint(temperature, adc);
                    LogEntries[ConstantTable.GetInt32(55048)].ConversionSet.ConversionPoints.Add(point);
                }
                // The limits are taken from the two ends of ConversionPoints. With an empty list,
                // these indexer reads throw ArgumentOutOfRangeException.
                LogEntries[ConstantTable.GetInt32(55060)].UpperLimit =
                    LogEntries[ConstantTable.GetInt32(55064)].ConversionSet.ConversionPoints[
                        ConstantTable.GetInt32(55068)].Temperature;
                LogEntries[ConstantTable.GetInt32(55072)].UpperLimitADC =
                    LogEntries[ConstantTable.GetInt32(55076)].ConversionSet.ConversionPoints[
                        LogEntries[ConstantTable.GetInt32(55080)].ConversionSet.ConversionPoints.Count -
                        ConstantTable.GetInt32(55084)].ADCValue;
                LogEntries[ConstantTable.GetInt32(55088)].LowerLimit =
                    LogEntries[ConstantTable.GetInt32(55092)].ConversionSet.ConversionPoints[
                        LogEntries[ConstantTable.GetInt32(55096)].ConversionSet.ConversionPoints.Count -
                        ConstantTable.GetInt32(55100)].Temperature;
                LogEntries[ConstantTable.GetInt32(55104)].LowerLimitADC =
                    LogEntries[ConstantTable.GetInt32(55108)].ConversionSet.ConversionPoints[
                        ConstantTable.GetInt32(55112)].ADCValue;
            }

            // The check bytes are computed over the array returned by BuildWriteCommand and stored
            // at the table's check offset.
            var checkBytes =ByteUtilities.ComputeCheckBytes(BuildWriteCommand(table, ConstantTable.GetInt32(55116) != 0).ToArray());
            WriteBytes(table.CheckOffsets[ConstantTable.GetInt32(55120)],
                checkBytes);

            return ConstantTable.GetInt32(55124) != 0;
        }

        /// <summary>
        /// Returns the estimate as an int. Capacity comes from one RawData byte, usage from the age
        /// of two decoded dates, and the result is clamped from below.
        /// </summary>
        protected virtual int EstimateBatteryLife(TableInitializer table,
            DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // One battery byte scaled by a constant multiplier; a zero byte gives zero capacity.
            int capacity =
                Convert.ToInt32(RawData[Convert.ToInt32(table.BatteryOffsets[ConstantTable.GetInt32(55128)])]*
                                ConstantTable.GetInt32(55132));
            double firstUsage = ConstantTable.GetDouble(55136);
            double secondUsage = ConstantTable.GetDouble(55144);
            double remaining = ConstantTable.GetDouble(55152);
            var firstDate =
                DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(table.FirstDateOffsets[ConstantTable.GetInt32(55160)], table.FirstDateOffsets[ConstantTable.GetInt32(55164)],
                    RawData)));
 
            // For two device ids, a zero capacity can be replaced by a per-device constant. This
            // happens only when the current time, battery voltage and first date all pass checks
            // against parsed string-table dates.
            if ((int)DeviceID == ConstantTable.GetInt32(55168) || (int)DeviceID == ConstantTable.GetInt32(55172))
            {
                if (
                    TimeComparer.Invoke(DateTime.Now,
                        DateTime.Parse(StringTable.GetString(10175))) && capacity == 0)
                {
                    if (productInfo.BatteryVoltage > ConstantTable.GetInt32(55176))
                    {
                        if (DateBefore.Invoke(firstDate, DateTime.Parse(StringTable.GetString(10214))))
                        {
                            if (
                                TimeComparer.Invoke(firstDate,
                                    DateTime.Parse(StringTable.GetString(10253))))
                            {
                                capacity = (int)DeviceID == ConstantTable.GetInt32(55180)
                                    ? ConstantTable.GetInt32(55188)
                                    : ConstantTable.GetInt32(55184);
                            }
                        }
                    }
                }
            }

            // When the decoded date is MinValue, older than UtcNow shifted by a constant day
            // count, or fails the BaseTimestamp check, it is decoded again from the same bytes
            // reversed.
            if (DateEquality.Invoke(firstDate, DateTime.MinValue) ||
                (DateBefore.Invoke(firstDate, DateMath.Invoke(DateTime.UtcNow,
                    TimeSpan.FromDays(ConstantTable.GetDouble(55192)))) ||
                 TimeComparer.Invoke(firstDate, ProtocolTimings.BaseTimestamp)))
            {
                firstDate =
                    DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.FirstDateOffsets[ConstantTable.GetInt32(55200)], table.FirstDateOffsets[ConstantTable.GetInt32(55204)],
                        RawData))));
            }

            // Usage counts only for a real date that passes the comparison with UtcNow: elapsed
            // days times a per-day constant. Otherwise the initial constant stays.
            if (DateTimeComparer.NotEqual(firstDate, DateTime.MinValue))
            {
                if (TimeComparer.Invoke(firstDate, DateTime.UtcNow))
                {
                    firstUsage = TimeSpanCalculator.Invoke(DateTime.UtcNow, firstDate).TotalDays*
                        ConstantTable.GetDouble(55208);
                }
            }

            // Decoded the same way as the first date, with the same fallback to reversed bytes.
            var secondDate =
                DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(table.SecondDateOffsets[ConstantTable.GetInt32(55216)], table.SecondDateOffsets[ConstantTable.GetInt32(55220)],
                    RawData)));
            if (DateEquality.Invoke(secondDate, DateTime.MinValue) ||
                (DateBefore.Invoke(secondDate, DateMath.Invoke(DateTime.UtcNow,
                    TimeSpan.FromDays(ConstantTable.GetDouble(55224)))) ||
                 TimeComparer.Invoke(secondDate, ProtocolTimings.BaseTimestamp)))
            {
                secondDate =
                    DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondDateOffsets[ConstantTable.GetInt32(55232)], table.SecondDateOffsets[ConstantTable.GetInt32(55236)],
                        RawData))));
            }

            if (DateTimeComparer.NotEqual(secondDate, DateTime.MinValue))
            {
                if (TimeComparer.Invoke(secondDate, DateTime.UtcNow))
                {
                    secondUsage = TimeSpanCalculator.Invoke(DateTime.UtcNow, secondDate).TotalDays*
                        ConstantTable.GetDouble(55240);
                }
            }

            // Repeats the first-date validity test after the fallback. A date that is still
            // invalid selects a capacity-and-battery formula instead of subtracting usage.
            if (DateEquality.Invoke(firstDate, DateTime.MinValue) ||
                (DateBefore.Invoke(firstDate, DateMath.Invoke(DateTime.UtcNow,
                    TimeSpan.FromDays(ConstantTable.GetDouble(55248)))) ||
                 TimeComparer.Invoke(firstDate, ProtocolTimings.BaseTimestamp)))
            {
                // Scales capacity by productInfo.Battery through two divisors, then caps the
                // result at a constant.
                remaining = capacity * productInfo.Battery / ConstantTable.GetDouble(55256) / ConstantTable.GetDouble(55264);
                if (remaining > ConstantTable.GetDouble(55272))
                {
                    remaining = ConstantTable.GetDouble(55280);
                }
            }
            else
            {
                // For example, capacity 1000 with usages 200 and 100 and a divisor of 10 gives 70.
                remaining = (capacity - firstUsage - secondUsage)/ConstantTable.GetDouble(55288);
            }

            // Raises the estimate to a floor when negative usage totals or small capacities push
            // it below a constant.
            if (remaining < ConstantTable.GetDouble(55296))
            {
                remaining = ConstantTable.GetDouble(55304);
            }
            // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return Convert.ToInt32(remaining);
        }
    }
}
