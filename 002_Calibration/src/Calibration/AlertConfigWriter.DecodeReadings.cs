/*
 * Decodes a device response into timestamped sensor readings and stores them in productInfo. The
 * logged records in ChannelTable are walked block by block. Each block's readings are decoded, and
 * the block's check bytes are compared with stored ones. Readings in a failing block get an extra
 * attribute flag, and the failing block can widen a byte window that is re-read through the driver
 * and compared. A mismatch there sets ReadRepeat and returns early. Otherwise wrapped logs are
 * rotated, probe indices are remapped, timestamps are adjusted by the log interval, and the result
 * can be written to the session log.
 */
using DraveFen;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.DraveFenIO.PublicStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Returns early with a table-defined error code only when the device re-read disagrees
        /// with ChannelTable. Every other path ends with the code returned at the end, after
        /// productInfo.Readings and NumReadingStructs have been filled.
        /// </summary>
        internal override ERROR_CODES DecodeReadings(TableInitializer response, ref ProductInfo productInfo, PortDriver driver, DraveFenHandle handle)
        {
            ParseResponse(response);
            // The clear happens before any decoding, so an early return from the re-read check
            // leaves productInfo.Readings empty rather than holding readings from a previous call.
            productInfo.Readings.Clear();

            bool readingDue = IsReadingDue(response, productInfo);

            // wrapped decides three things: whether the walk stops at secondEnd or firstEnd,
            // whether the memory limit is the whole MemorySize, and whether readings are rotated
            // afterwards.
            bool wrapped = readingDue;
            bool blockValid = (byte)ConstantTable.Get(24116) != 0;

            uint dataStart = response.HeaderValues[ConstantTable.Get(24120)];
            uint logSize = LogSize;

            uint recordSize = logSize;
            // Integer division: (table value − recordSize) / recordSize records fit in one block.
            // For illustration, a table value of 64 with recordSize 8 gives (64 − 8) / 8 = 7. A
            // recordSize of zero would throw here.
            uint blockCount = Convert.ToUInt32((uint)(ConstantTable.Get(24124) - (int)recordSize) / recordSize);
            uint readingsPerBlock = blockCount;
            // Positions count one extra slot per completed block, so each end adds offset /
            // readingsPerBlock. With DataOffsetA 20 and 7 readings per block, firstEnd is 20 + 2 =
            // 22.
            uint firstEnd = DataOffsetA + DataOffsetA / readingsPerBlock;
            uint secondEnd = DataOffsetC + DataOffsetC / readingsPerBlock;
            uint memoryLimitValue;

            if (!wrapped)
            {
                // An unwrapped log ends after the last written record. For example, DataOffsetA
                // 20, recordSize 8 and dataStart 64 give a limit of 20 × 8 + 64 = 224.
                memoryLimitValue = DataOffsetA * recordSize + dataStart;
            }
            else
            {
                memoryLimitValue = MemorySize;
            }

            uint memoryLimit = memoryLimitValue;
            uint repeatStart = (uint)ConstantTable.Get(24128);
            uint repeatLength = (uint)ConstantTable.Get(24132);
            uint position = (uint)ConstantTable.Get(24136);
            uint checkOffset = (uint)ConstantTable.Get(24140);
            uint blockReadings = (uint)ConstantTable.Get(24144);

            List<SensorReading> readings = new List<SensorReading>();
            List<bool> blockResults = new List<bool>();

            // The status byte is masked and compared against a threshold to choose between two
            // attribute values.
            byte statusByte = RawData[Convert.ToInt32(response.StatusIndices[ConstantTable.Get(24148)])];
            READING_ATTRIBUTES attributes;
            if ((statusByte & ConstantTable.Get(24152)) <= ConstantTable.Get(24156))
            {
                attributes = (READING_ATTRIBUTES)ConstantTable.Get(24160);
            }
            else
            {
                attributes = (READING_ATTRIBUTES)ConstantTable.Get(24164);
            }
            SENSOR_SCALE scale = (SENSOR_SCALE)ConstantTable.Get(24168);

            byte secondStatusByte = RawData[Convert.ToInt32(response.StatusIndices[ConstantTable.Get(24172)])];
            if ((secondStatusByte & ConstantTable.Get(24176)) <= ConstantTable.Get(24180))
            {
                attributes = (READING_ATTRIBUTES)ConstantTable.Get(24184);
            }
            else
            {
                attributes = (READING_ATTRIBUTES)ConstantTable.Get(24188);
            }
            // Extended status is consulted only when its value passes the threshold and its index
            // lies inside RawData. Its bits are ORed into the attributes instead of replacing
            // them.
            if (response.ExtendedStatus[ConstantTable.Get(24192)] > (uint)ConstantTable.Get(24196))
            {
                if (RawData.Count > (long)response.ExtendedStatus[ConstantTable.Get(24200)])
                {
                    byte extendedByte = RawData[Convert.ToInt32(response.ExtendedStatus[ConstantTable.Get(24204)])];
                    int extendedAttributes;
                    if ((extendedByte & ConstantTable.Get(24208)) <= ConstantTable.Get(24212))
                    {
                        extendedAttributes = ConstantTable.Get(24216);
                    }
                    else
                    {
                        extendedAttributes = ConstantTable.Get(24220);
                    }
                    attributes = (READING_ATTRIBUTES)((int)attributes | extendedAttributes);
                }
            }

            // Any nonzero attribute sets an extra bit in productInfo.ReadingsFlag. The existing
            // bits are kept.
            if ((int)attributes != 0)
            {
                productInfo.ReadingsFlag = (READING_FLAGS)((int)productInfo.ReadingsFlag | ConstantTable.Get(24224));
            }

            // The first sensor's units are accepted only if they match one of three table values.
            // Any other value falls back to a fixed scale.
            scale = productInfo.Sensors[ConstantTable.Get(24228)].MeasurementUnits;
            if ((int)scale != ConstantTable.Get(24232)
                && (int)scale != ConstantTable.Get(24236)
                && (int)scale != ConstantTable.Get(24240))
            {
                scale = (SENSOR_SCALE)ConstantTable.Get(24244);
            }

            // Under this condition one record of RawData, starting at a ChannelIndices entry, is
            // copied into ChannelTable before decoding. targetStart is DataOffsetA less a table
            // offset, in records, plus one record per completed block, which matches the slot
            // counting used for firstEnd.
            if ((DataOffsetA + DataOffsetA / ((uint)(ConstantTable.Get(24248) - (int)recordSize) / recordSize)) % (uint)ConstantTable.Get(24252) != 0u
                && (int)recordSize == ConstantTable.Get(24256))
            {
                int targetStart = Convert.ToInt32((DataOffsetA - (uint)ConstantTable.Get(24260)) * recordSize + DataOffsetA / readingsPerBlock * recordSize);
                for (int offset = ConstantTable.Get(24264); offset < recordSize; offset += ConstantTable.Get(24272))
                {
                    ChannelTable[targetStart + offset] = RawData[Convert.ToInt32(response.ChannelIndices[ConstantTable.Get(24268)] + offset)];
                }
            }

            // position is a slot number, not a byte offset. Byte addresses are position ×
            // recordSize + dataStart.
            while (position < (wrapped ? secondEnd : firstEnd))
            {
                READING_ATTRIBUTES blockAttributes = attributes;
                blockReadings = readingsPerBlock;
                // The block that straddles firstEnd is cut so that no record at or past firstEnd
                // is decoded. For example, position 16, 7 readings per block and firstEnd 22 give
                // blockReadings = 6.
                if (position < firstEnd && position + blockReadings >= firstEnd)
                {
                    blockReadings = firstEnd - position;
                }

                int blockLength = Convert.ToInt32(blockReadings * recordSize);
                // For one record size, a full block's byte span is lengthened by a table amount,
                // so the bytes checked include data beyond the records themselves.
                if ((int)recordSize == ConstantTable.Get(24276) && blockReadings == readingsPerBlock)
                {
                    blockLength += ConstantTable.Get(24280);
                }

                // GetRange throws if the block extends past the end of ChannelTable.
                List<byte> blockBytes = ChannelTable.GetRange(Convert.ToInt32(position * recordSize + dataStart), blockLength);
                List<SensorReading> decoded = new List<SensorReading>();

                for (int reading = ConstantTable.Get(24284); reading < blockReadings; reading += ConstantTable.Get(24292))
                {
                    // Each reading's address is the block start plus its index times recordSize.
                    uint entryAddress = Convert.ToUInt32(position * recordSize + dataStart + reading * recordSize);
                    decoded.Add(DecodeReading(entryAddress, blockAttributes, ref productInfo, (ushort)ConstantTable.Get(24288)));
                }

                List<byte> storedCheck = new List<byte>();
                byte[] computedCheck = ByteArrayFactory.Create(ConstantTable.Get(24296));
                // A full block's check bytes sit in ChannelTable right after its records, shifted
                // by a record-size-dependent amount. A cut block takes its stored check bytes from
                // RawData at a ChecksumIndices entry instead.
                if (blockReadings == readingsPerBlock)
                {
                    int checkShift;
                    if ((int)recordSize != ConstantTable.Get(24300))
                    {
                        checkShift = ConstantTable.Get(24304);
                    }
                    else
                    {
                        checkShift = ConstantTable.Get(24308);
                    }
                    checkOffset = position * recordSize + dataStart + readingsPerBlock * recordSize + (uint)checkShift;

                    storedCheck = ChannelTable.GetRange(Convert.ToInt32(checkOffset), ConstantTable.Get(24312));

                    computedCheck = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());
                }
                else
                {
                    storedCheck = RawData.GetRange(
                        Convert.ToInt32(response.ChecksumIndices[ConstantTable.Get(24316)]),
                        ConstantTable.Get(24320));

                    computedCheck = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());
                }

                // Only two byte pairs are compared. Both must match for the block to pass.
                if (storedCheck[ConstantTable.Get(24324)] == computedCheck[ConstantTable.Get(24328)] &&
                    storedCheck[ConstantTable.Get(24332)] == computedCheck[ConstantTable.Get(24336)])
                {
                    blockResults.Add(ConstantTable.Get(24396) != 0);
                    blockValid = (byte)ConstantTable.Get(24400) != 0;
                }
                else
                {
                    // For a cut block, checkOffset still holds the value from an earlier full
                    // block, or its initial table value. That value decides whether this second
                    // attempt runs.
                    if (checkOffset < (uint)ConstantTable.Get(24340))
                    {
                        // The retry drops the shift and checks exactly readingsPerBlock ×
                        // recordSize bytes, giving a second layout the chance to match.
                        checkOffset = position * recordSize + dataStart + readingsPerBlock * recordSize;
                        storedCheck = ChannelTable.GetRange(Convert.ToInt32(checkOffset), ConstantTable.Get(24344));

                        blockBytes = ChannelTable.GetRange(
                            Convert.ToInt32(position * recordSize + dataStart), Convert.ToInt32(readingsPerBlock * recordSize));

                        computedCheck = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());

                        if (storedCheck[ConstantTable.Get(24348)] == computedCheck[ConstantTable.Get(24352)] &&
                            storedCheck[ConstantTable.Get(24356)] == computedCheck[ConstantTable.Get(24360)])
                        {
                            blockResults.Add(ConstantTable.Get(24388) != 0);
                            blockValid = (byte)ConstantTable.Get(24392) != 0;
                        }
                        else
                        {
                            // A failing block pulls the re-read window up to at least its own
                            // start. Later failing blocks have higher starts, so the window
                            // follows the latest one unless it is clamped below.
                            if (repeatStart < position * recordSize + dataStart)
                            {
                                repeatStart = position * recordSize + dataStart;
                            }

                            // The window is kept inside memoryLimit. If the limit is too small,
                            // the window starts at a table offset and shrinks. Otherwise it slides
                            // back. For example, limit 224 with length 64 gives a start of 224 −
                            // (64 + table margin).
                            if (repeatStart + repeatLength > memoryLimit)
                            {
                                if (memoryLimit < (uint)((int)repeatLength + ConstantTable.Get(24364)))
                                {
                                    repeatStart = (uint)ConstantTable.Get(24368);
                                    repeatLength = memoryLimit - (uint)ConstantTable.Get(24372);
                                }
                                else
                                {
                                    repeatStart = memoryLimit - (repeatLength + (uint)ConstantTable.Get(24376));
                                }
                            }

                            blockResults.Add(ConstantTable.Get(24380) != 0);
                            blockValid = (byte)ConstantTable.Get(24384) != 0;
                        }
                    }
                    else
                    {
                        blockResults.Add(ConstantTable.Get(24396) != 0);
                        blockValid = (byte)ConstantTable.Get(24400) != 0;
                    }
                }

                // blockValid is set in every branch above, so the flag reflects this block only.
                // Each attribute of each reading in a failing block gets an extra bit ORed in.
                foreach (SensorReading entry in decoded)
                {
                    if (!blockValid)
                    {
                        for (int attributeIndex = ConstantTable.Get(24404); attributeIndex < entry.ReadingAttributes.Count; attributeIndex += ConstantTable.Get(24412))
                        {
                            entry.ReadingAttributes[attributeIndex] = (READING_ATTRIBUTES)((int)entry.ReadingAttributes[attributeIndex] | ConstantTable.Get(24408));
                        }
                    }
                }

                readings.AddRange(decoded);
                // The step is readingsPerBlock plus a table amount, which matches the per-block
                // extra slot counted in firstEnd and secondEnd.
                position = position + (readingsPerBlock + (uint)ConstantTable.Get(24416));
            }

            // The device comparison runs only when a window was set, no file is attached to the
            // handle, and ReadRepeat is not already set. If the two lengths differ, no bytes are
            // compared and decoding goes on.
            if (repeatStart != 0u)
            {
                if (!handle.HasFile)
                {
                    if (!ReadRepeat)
                    {
                        List<byte> storedBytes = ChannelTable.GetRange(Convert.ToInt32(repeatStart), Convert.ToInt32(repeatLength));
                        List<byte> deviceBytes = driver.ReadData(
                            Convert.ToUInt32(repeatStart),
                            Convert.ToUInt32(repeatLength),
                            (StepCode)ConstantTable.Get(24420),
                            (byte)ConstantTable.Get(24424),
                            (ushort)ConstantTable.Get(24428));
                        if (deviceBytes.Count == storedBytes.Count)
                        {
                            for (int byteIndex = ConstantTable.Get(24432); byteIndex < storedBytes.Count; byteIndex += ConstantTable.Get(24444))
                            {
                                if (storedBytes[byteIndex] != deviceBytes[byteIndex])
                                {
                                    // ReadRepeat is set before returning, so a repeat call skips
                                    // this comparison.
                                    ReadRepeat = ConstantTable.Get(24436) != 0;
                                    return (ERROR_CODES)ConstantTable.Get(24440);
                                }
                            }
                        }
                    }
                }
            }

            // LogbufProbeConnected indexes readings in their pre-rotation order. probeIndex
            // advances once per probe, so each probe marks its own attribute slot, in the order
            // SmartProbes enumerates.
            if (SupportsExtendedStatus())
            {
                ushort probeIndex = (ushort)ConstantTable.Get(24448);
                foreach (SmartProbe probe in productInfo.SmartProbes)
                {
                    if (probe.LogbufProbeConnected > (uint)ConstantTable.Get(24452) &&
                        (int)probe.LogbufProbeConnected != ConstantTable.Get(24456) &&
                        probe.LogbufProbeConnected < readings.Count)
                    {
                        SensorReading connected = readings[(int)probe.LogbufProbeConnected];
                        connected.ReadingAttributes[probeIndex] =
                            (READING_ATTRIBUTES)((int)connected.ReadingAttributes[probeIndex] | ConstantTable.Get(24460));
                    }

                    probeIndex = (ushort)(probeIndex + ConstantTable.Get(24464));
                }
            }

            // Rotation puts the readings from split onward first. For example, with 30 readings
            // and split 20, readings 20–29 become 0–9 and readings 0–19 become 10–29.
            // readings.Count must be at least split.
            if (wrapped && DataOffsetA != 0u)
            {
                uint split = DataOffsetA;
                SensorReading[] tail = SensorReadingArrayFactory.Create(checked((int)(readings.Count - (long)split)));
                SensorReading[] head = SensorReadingArrayFactory.Create((int)split);

                readings.CopyTo(
                    Convert.ToInt32(split),
                    tail,
                    ConstantTable.Get(24468),
                    Convert.ToInt32(readings.Count - split));

                readings.CopyTo(
                    ConstantTable.Get(24472),
                    head,
                    ConstantTable.Get(24476),
                    Convert.ToInt32(split));

                readings.Clear();

                readings.AddRange(tail);
                readings.AddRange(head);

                if (SupportsExtendedStatus())
                {
                    foreach (SmartProbe probe in productInfo.SmartProbes)
                    {
                        if ((int)probe.LogbufProbeConnected != ConstantTable.Get(24480))
                        {
                            // An index at or past the split moves down by split, so 25 becomes 5.
                            // With 30 readings, index 3 becomes 30 − 20 + 3 = 13.
                            if (split <= probe.LogbufProbeConnected)
                            {
                                probe.IndexProbeConnected = probe.LogbufProbeConnected - split;
                            }
                            else
                            {
                                // Indices before the split move up by the count past the split.
                                probe.IndexProbeConnected = (uint)readings.Count - split + probe.LogbufProbeConnected;
                            }
                        }
                    }
                }
            }

            // step counts from the first table value, and readingIndex runs from the end of the
            // list backwards. Each reading's timestamp changes by intervalSeconds × step seconds,
            // passed as the seconds part of TimeSpan(hours, minutes, seconds). The loop ends when
            // step equals readings.Count.
            if (readings.Count > ConstantTable.Get(24484))
            {
                for (int step = ConstantTable.Get(24488); step != readings.Count; step += ConstantTable.Get(24508))
                {
                    int readingIndex = readings.Count - ConstantTable.Get(24492) - step;
                    // LogInterval is divided by a table divisor, and the whole result is used as
                    // seconds per step.
                    int intervalSeconds = Convert.ToInt32(productInfo.LogInterval / (uint)ConstantTable.Get(24504));
                    TimeSpan shift = new TimeSpan(ConstantTable.Get(24496),
                                                  ConstantTable.Get(24500),
                                                  intervalSeconds * step);
                    readings[readingIndex].TimeStamp = DateTimeAdder.Invoke(readings[readingIndex].TimeStamp, shift);
                }
            }

            // These readings are the rotated and adjusted list. NumReadingStructs is set from the
            // same count.
            productInfo.Readings.AddRange(readings);
            productInfo.NumReadingStructs =
                Convert.ToUInt32(readings.Count);

            // The log holds a header line, then one line per block result in walk order, then two
            // joined pieces per stored reading. It is appended to the session log in a single
            // call.
            if (DeviceSettings2.Instance.LogReadings)
            {
                StringBuilder log = new StringBuilder();
                string[] header = ArrayFactory2.Create(ConstantTable.Get(24512));
                header[ConstantTable.Get(24516)] = DeviceID.ToString();
                header[ConstantTable.Get(24520)] = StringTable.Get(3079);
                header[ConstantTable.Get(24524)] = productInfo.ChannelInfo;
                header[ConstantTable.Get(24528)] = ByteUtilities.GetDefaultString();
                header[ConstantTable.Get(24532)] = ByteUtilities.GetDefaultString();
                header[ConstantTable.Get(24536)] = StringTable.Get(3092);
                header[ConstantTable.Get(24540)] = ByteUtilities.GetDefaultString();
                log.Append(StringJoiner.Concat(header));

                // blockResults has one entry per walked block, so its indices follow the walk
                // order rather than the rotated reading order.
                for (int blockIndex = ConstantTable.Get(24544); blockIndex < blockResults.Count; blockIndex += ConstantTable.Get(24576))
                {
                    string[] line = ArrayFactory2.Create(ConstantTable.Get(24548));
                    line[ConstantTable.Get(24552)] = StringTable.Get(4093);
                    line[ConstantTable.Get(24556)] = (blockIndex + ConstantTable.Get(24560)).ToString();
                    line[ConstantTable.Get(24564)] = StringTable.Get(4104);
                    line[ConstantTable.Get(24568)] = blockResults[blockIndex].ToString();
                    line[ConstantTable.Get(24572)] = ByteUtilities.GetDefaultString();
                    log.Append(StringJoiner.Concat(line));
                }

                // This loop reads productInfo.Readings, so it also includes any readings present
                // there before this call's AddRange.
                for (int readingIndex = ConstantTable.Get(24580);
                     readingIndex < productInfo.Readings.Count;
                     readingIndex += ConstantTable.Get(24596))
                {
                    log.Append(StringJoiner4.Join(
                                   ByteUtilities.GetDefaultString(),
                                   (readingIndex + ConstantTable.Get(24584)).ToString(StringTable.Get(3123)),
                                   StringTable.Get(3134),
                                   string.Format(
                                       StringTable.Get(3141),
                                       productInfo.Readings[readingIndex].Reading[ConstantTable.Get(24588)])));
                    log.Append(StringJoiner4.Join(
                                   StringTable.Get(3162),
                                   productInfo.Readings[readingIndex].TimeStamp.ToString(StringTable.Get(3167)),
                                   StringTable.Get(3202),
                                   productInfo.Readings[readingIndex].ReadingAttributes[ConstantTable.Get(24592)].ToString()));
                }

                ByteUtilities.AppendSessionLog(
                    log.ToString());
            }

            // Reached whenever the re-read check did not return early, including when blocks
            // failed their check.
            return (ERROR_CODES)ConstantTable.Get(24600);
        }
    }
}
