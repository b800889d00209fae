/*
 * Reads and writes the configuration of a logging device with up to two channels, all held in the
 * shared RawData buffer, through AlertConfigWriter overrides. ParseSensorEntries has to run first,
 * either directly or through Validate. It fills LogEntries with one conversion object per channel,
 * and LoadCalibrationItems, DecodeReading and ReadProductSensor then pick those objects by
 * position. ReadProductSensor turns the session's offsets into two ProductSensor records holding
 * alert controls, delays and thresholds. OnLogOpened clamps those settings and writes them back to
 * the same offsets in the same byte order. DecodeReading splits each stored record into one 16-bit
 * word per channel and converts each word into a value plus attribute flags; most numbers, indexes
 * and flags come from ConstantTable by key.
 */
using System;
using DraveFen.SDK;

namespace Calibration
{
    /// <summary>
    /// Adds no fields of its own. Every method reads or writes state inherited from
    /// AlertConfigWriter, such as RawData, LogEntries, SelectedScale and the DataOffset values, so
    /// the order in which the methods are called decides what each one sees.
    /// </summary>
    internal class ProductDecoder : AlertConfigWriter
    {
        /// <summary>
        /// Sets only MultiSensor, from ConstantTable. LogEntries and the calibration points stay
        /// empty until ParseSensorEntries and LoadCalibrationItems run.
        /// </summary>
        internal ProductDecoder()
        {
            MultiSensor = ConstantTable.GetInt32(15264) != 0;
        }

        /// <summary>
        /// Returns a fixed answer from ConstantTable, so every instance gives the same result.
        /// Neither the session nor RawData is looked at.
        /// </summary>
        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(12348) != 0;
        }

        /// <summary>
        /// Loads the calibration point tables for both channels in a single call. The primary
        /// header and table fill one LogEntries slot, and the secondary header and table fill
        /// another; each slot is picked by a ConstantTable key. The result flag starts from a
        /// ConstantTable value and is reassigned by failed correction reads or short point counts.
        /// A short table returns early, which can skip the rest of the work.
        /// </summary>
        protected override bool LoadCalibrationItems(TableInitializer session, int sensorIndex, bool silent = false)
        {
            // The caller's index is checked only against the size of LogEntries. If there is no
            // slot for it, nothing is read and a ConstantTable result is returned at once.
            if (LogEntries.Count <= sensorIndex)
            {
                return ConstantTable.GetInt32(12352) != 0;
            }
            // flag holds the overall result. Each failing check below sets it to its own
            // ConstantTable value instead of combining with earlier results, so the last failure
            // decides it.
            bool flag = ConstantTable.GetInt32(12356) != 0;
            // The incoming index is replaced at this point. From here on the slot written is the
            // one named by ConstantTable, whatever the caller passed, and the secondary half later
            // does the same with its own key.
            sensorIndex = ConstantTable.GetInt32(12360);
            // PrimaryCalibrationHeader holds an offset into RawData. The single byte found there
            // is split by ByteUtilities.SplitIntoBytes into a small array, which supplies the
            // point count and the version field read below.
            byte[] data = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(session.PrimaryCalibrationHeader[ConstantTable.GetInt32(12364)])]);
            // b is the number of calibration points. It sets the table-end offset, the correction
            // read and the number of loop passes.
            byte b = data[ConstantTable.GetInt32(12368)];
            // When one header field is above a ConstantTable threshold, the device is marked
            // ReCalibrated and a header field is reduced by a fixed amount. Only the local data
            // array changes, so the adjustment reaches shared state only through later reads of
            // that array, such as CalVersion. Convert.ToByte throws OverflowException if the
            // difference drops below zero.
            if (data[ConstantTable.GetInt32(12372)] > ConstantTable.GetInt32(12376))
            {
                ReCalibrated = ConstantTable.GetInt32(12380) != 0;
                data[ConstantTable.GetInt32(12384)] = Convert.ToByte(data[ConstantTable.GetInt32(12388)] - ConstantTable.GetInt32(12392));
            }
            // Offset just past the point table: the table base plus b entries times a
            // ConstantTable stride. Convert.ToUInt16 throws OverflowException if the sum is above
            // 65535.
            ushort num = Convert.ToUInt16(session.PrimaryCalibrationTable[ConstantTable.GetInt32(12396)] + b * ConstantTable.GetInt32(12400));
            // CalInstallKey is the single RawData byte at that offset plus a fixed adjustment.
            // Only the primary pass sets it.
            CalInstallKey = RawData[num + ConstantTable.GetInt32(12404)];
            // Correction items are read for the same point count. A failure only reassigns flag;
            // the points are still loaded.
            if (!ReadCorrectionItems(session, b, ConstantTable.GetInt32(12408)))
            {
                flag = ConstantTable.GetInt32(12412) != 0;
            }
            // CalVersion is taken from the header array after any ReCalibrated adjustment above
            // has been applied.
            LogEntries[sensorIndex].CalVersion = data[ConstantTable.GetInt32(12416)];
            // The point count is tested against two separate ConstantTable thresholds. The first
            // only reassigns flag. The second returns a ConstantTable value before the list is
            // touched, which discards flag and leaves the slot's earlier CalibrationItems,
            // UpperLimit and LowerLimit as they were.
            if (b < ConstantTable.GetInt32(12420))
            {
                flag = ConstantTable.GetInt32(12424) != 0;
            }
            if (b < ConstantTable.GetInt32(12428))
            {
                return ConstantTable.GetInt32(12432) != 0;
            }
            // The list is cleared only after the count checks pass. It is then rebuilt from
            // scratch, so old and new points never mix.
            LogEntries[sensorIndex].CalibrationItems.Clear();
            // Each pass reads one entry at base + i × stride. The loop start and the step both
            // come from ConstantTable.
            for (int i = ConstantTable.GetInt32(12436); i < b; i += ConstantTable.GetInt32(12476))
            {
                // First field of the entry: a ConstantTable-length run of RawData bytes turned
                // into an unsigned number, then narrowed to ushort. Convert.ToUInt16 throws if the
                // value is above 65535. The result becomes the first CalibrationItem argument.
                ushort num2 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.PrimaryCalibrationTable[ConstantTable.GetInt32(12440)] + Convert.ToUInt32(i * ConstantTable.GetInt32(12444)), (uint)ConstantTable.GetInt32(12448), RawData)));
                // The second field sits at a fixed offset inside the same entry. Its bytes are
                // read as unsigned and then reinterpreted by ToInt16Safe as a signed 16-bit count,
                // so negative stored values keep their sign.
                short num3 = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.PrimaryCalibrationTable[ConstantTable.GetInt32(12452)] + Convert.ToUInt32(i * ConstantTable.GetInt32(12456)) + (uint)ConstantTable.GetInt32(12460), (uint)ConstantTable.GetInt32(12464), RawData))));
                // Temperature is the signed count divided, as a double, by a ConstantTable
                // divisor. A stored count n therefore becomes n / divisor, and a negative count
                // gives a negative temperature.
                double temperature = Convert.ToDouble(num3) / ConstantTable.GetDouble(12468);
                DraveFen.SDK.DraveFenIO.CalibrationItem item = new DraveFen.SDK.DraveFenIO.CalibrationItem(num2, num3, temperature);
                LogEntries[sensorIndex].CalibrationItems.Add(item);
            }
            // UpperLimit comes from the point at one fixed index and LowerLimit from a point
            // counted back from the end of the list. The limits therefore follow the order in
            // which the device stores its points, and both indexers throw
            // ArgumentOutOfRangeException if the list is shorter than those positions.
            LogEntries[sensorIndex].UpperLimit = LogEntries[sensorIndex].CalibrationItems[ConstantTable.GetInt32(12480)].Temperature;
            LogEntries[sensorIndex].LowerLimit = LogEntries[sensorIndex].CalibrationItems[LogEntries[sensorIndex].CalibrationItems.Count - ConstantTable.GetInt32(12484)].Temperature;
            // Moves to the secondary channel's slot. When ParseSensorEntries built only one entry,
            // the flag from the primary pass is the result.
            sensorIndex = ConstantTable.GetInt32(12488);
            if (LogEntries.Count <= sensorIndex)
            {
                return flag;
            }
            // The secondary pass repeats the primary steps against SecondaryCalibrationHeader and
            // SecondaryCalibrationTable, each with its own ConstantTable keys. It does not set
            // CalInstallKey.
            data = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(session.SecondaryCalibrationHeader[ConstantTable.GetInt32(12492)])]);
            b = data[ConstantTable.GetInt32(12496)];
            if (data[ConstantTable.GetInt32(12500)] > ConstantTable.GetInt32(12504))
            {
                // ReCalibrated is handled as in the primary pass. Either channel can set it, and
                // nothing in this method clears it.
                ReCalibrated = ConstantTable.GetInt32(12508) != 0;
                data[ConstantTable.GetInt32(12512)] = Convert.ToByte(data[ConstantTable.GetInt32(12516)] - ConstantTable.GetInt32(12520));
            }
            num = Convert.ToUInt16(session.SecondaryCalibrationTable[ConstantTable.GetInt32(12524)] + b * ConstantTable.GetInt32(12528));
            // A failed correction read on the secondary channel reassigns flag even when the
            // primary pass succeeded.
            if (!ReadCorrectionItems(session, b, ConstantTable.GetInt32(12532)))
            {
                flag = ConstantTable.GetInt32(12536) != 0;
            }
            LogEntries[sensorIndex].CalVersion = data[ConstantTable.GetInt32(12540)];
            if (b < ConstantTable.GetInt32(12544))
            {
                flag = ConstantTable.GetInt32(12548) != 0;
            }
            // As in the primary pass, a short secondary table returns before clearing, so the
            // secondary slot keeps its earlier points. The primary slot has already been rebuilt
            // by this point.
            if (b < ConstantTable.GetInt32(12552))
            {
                return ConstantTable.GetInt32(12556) != 0;
            }
            LogEntries[sensorIndex].CalibrationItems.Clear();
            for (int j = ConstantTable.GetInt32(12560); j < b; j += ConstantTable.GetInt32(12600))
            {
                // Each entry is decoded exactly as in the primary loop, but relative to the
                // secondary table base.
                ushort num4 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.SecondaryCalibrationTable[ConstantTable.GetInt32(12564)] + Convert.ToUInt32(j * ConstantTable.GetInt32(12568)), (uint)ConstantTable.GetInt32(12572), RawData)));
                short num5 = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.SecondaryCalibrationTable[ConstantTable.GetInt32(12576)] + Convert.ToUInt32(j * ConstantTable.GetInt32(12580)) + (uint)ConstantTable.GetInt32(12584), (uint)ConstantTable.GetInt32(12588), RawData))));
                double temperature2 = Convert.ToDouble(num5) / ConstantTable.GetDouble(12592);
                DraveFen.SDK.DraveFenIO.CalibrationItem item2 = new DraveFen.SDK.DraveFenIO.CalibrationItem(num4, num5, temperature2);
                LogEntries[sensorIndex].CalibrationItems.Add(item2);
            }
            // The secondary limits come from the list just loaded, using the same index rules as
            // the primary limits.
            LogEntries[sensorIndex].UpperLimit = LogEntries[sensorIndex].CalibrationItems[ConstantTable.GetInt32(12604)].Temperature;
            LogEntries[sensorIndex].LowerLimit = LogEntries[sensorIndex].CalibrationItems[LogEntries[sensorIndex].CalibrationItems.Count - ConstantTable.GetInt32(12608)].Temperature;
            return flag;
        }

        /// <summary>
        /// Works out how many bytes of device memory to read for the log. It first refreshes the
        /// log pointers. Then it returns the whole MemorySize when IsReadingDue says so; otherwise
        /// it derives a size from DataOffsetA and LogSize, raises it to a floor, pads it and caps
        /// it at MemorySize.
        /// </summary>
        protected override uint GetMemorySize(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // When RawData holds more than a ConstantTable count, ParseResponse handles the
            // session. Otherwise the pointers come from a status record built from
            // CalibrationBytes.
            if (RawData.Count > ConstantTable.GetInt32(12612))
            {
                ParseResponse(session);
            }
            else
            {
                // DeviceStatusRecord decodes CalibrationBytes. Its log buffer pointer, buffer size
                // and start position are copied into DataOffsetA, DataOffsetC and DataOffsetE,
                // which other members read later.
                DeviceStatusRecord statusRecord = new DeviceStatusRecord(CalibrationBytes);
                DataOffsetA = statusRecord.LogBufPtr;
                DataOffsetC = statusRecord.LogBufSize;
                DataOffsetE = statusRecord.LogStartPos;
            }
            // When a reading is due the whole memory is read, and the size calculation below is
            // skipped.
            if (IsReadingDue(session, productInfo))
            {
                return MemorySize;
            }
            // Size in bytes: DataOffsetA records of LogSize bytes, plus one extra LogSize for each
            // full group of (K − LogSize) / LogSize records, where K is a ConstantTable value,
            // plus a fixed number of extra records. Every division is unsigned integer division
            // and truncates: if the group size works out to 3 records, a pointer of 7 adds 7 / 3 =
            // 2 records. A LogSize of zero, or a K − LogSize that is not negative but is below
            // LogSize, makes a divisor zero and throws DivideByZeroException.
            uint num = DataOffsetA * LogSize + DataOffsetA / ((uint)(ConstantTable.GetInt32(12616) - (int)LogSize) / LogSize) * LogSize + LogSize * (uint)ConstantTable.GetInt32(12620);
            // Sizes below a ConstantTable floor are replaced with a fixed ConstantTable minimum,
            // so a nearly empty log still reads a fixed block.
            if (num < (uint)ConstantTable.GetInt32(12624))
            {
                num = (uint)ConstantTable.GetInt32(12628);
            }
            // Pads the size: the remainder modulo one ConstantTable value is subtracted from
            // another ConstantTable value, and that difference plus a further fixed amount is
            // added. If the two values were equal, this would move the size to the next multiple
            // and add a whole step when the size is already a multiple.
            num = num + ((uint)ConstantTable.GetInt32(12632) - num % (uint)ConstantTable.GetInt32(12636)) + (uint)ConstantTable.GetInt32(12640);
            // The result is never larger than MemorySize, which is also the value returned when a
            // reading is due.
            if (num > MemorySize)
            {
                num = MemorySize;
            }
            return num;
        }

        /// <summary>
        /// Turns one stored log record, or a raw value supplied by the caller, into a
        /// SensorReading. Reading, ReadingAttributes and UsricRaw each get one entry per channel,
        /// in channel order. Each channel word carries status bits and an ADC count: the status
        /// bits become READING_ATTRIBUTES flags, and the count is converted through a LogEntries
        /// slot. Alert thresholds from productInfo are checked only for stored records.
        /// </summary>
        internal override DraveFen.SDK.DraveFenIO.SensorReading DecodeReading(uint address, DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES attributes, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, ushort rawValue = 0)
        {
            DraveFen.SDK.DraveFenIO.SensorReading sensorReading = new DraveFen.SDK.DraveFenIO.SensorReading();
            // Two working copies of the caller's flags, one for each channel, so status bits from
            // the first word never reach the second channel's attributes.
            DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES rEADING_ATTRIBUTES = attributes;
            DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES rEADING_ATTRIBUTES2 = attributes;
            ushort num;
            ushort num2;
            double num3;
            double num4;
            ushort num5;
            // A rawValue of zero means "decode the record at address". Any other value is used as
            // the input word for both channels.
            if (rawValue == 0)
            {
                // Stored records take the product's LastReading as their timestamp.
                sensorReading.TimeStamp = productInfo.LastReading;
                // The first channel word is made from the ChannelTable bytes at address, reversed
                // before conversion to put them in the order the conversion expects. The second
                // word is read the same way at a fixed offset from address.
                num = Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address, (uint)ConstantTable.GetInt32(12672), ChannelTable))));
                num2 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address + (uint)ConstantTable.GetInt32(12676), (uint)ConstantTable.GetInt32(12680), ChannelTable))));
            }
            else
            {
                // A value supplied by the caller is stamped with the current UTC time.
                sensorReading.TimeStamp = DateTime.UtcNow;
                num = rawValue;
                num2 = rawValue;
                // The second channel's copy is reduced by repeated subtraction of a ConstantTable
                // step until it is no longer above a ConstantTable bound. A result of zero is
                // replaced with a fixed value, so the two channels can differ even though they
                // start from the same word.
                while (num2 > ConstantTable.GetInt32(12688))
                {
                    num2 = (ushort)(num2 - ConstantTable.GetInt32(12684));
                }
                if (num2 == 0)
                {
                    num2 = (ushort)ConstantTable.GetInt32(12692);
                }
                // The comment holds both words, joined by a StringTable separator, so the derived
                // second value can be seen next to the input.
                sensorReading.Comment = ErrorFormatter.Concat(num.ToString(), StringTable.GetString(470), num2.ToString());
            }
            // Status bits are examined only when the word is neither zero nor a ConstantTable
            // sentinel. Each of four masks that matches any bit ORs in its own attribute flag, and
            // several can apply at once.
            if (num != ConstantTable.GetInt32(12696) && num != 0)
            {
                if ((num & ConstantTable.GetInt32(12700)) > ConstantTable.GetInt32(12704))
                {
                    rEADING_ATTRIBUTES = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES | ConstantTable.GetInt32(12708));
                }
                if ((num & ConstantTable.GetInt32(12712)) > ConstantTable.GetInt32(12716))
                {
                    rEADING_ATTRIBUTES = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES | ConstantTable.GetInt32(12720));
                }
                if ((num & ConstantTable.GetInt32(12724)) > ConstantTable.GetInt32(12728))
                {
                    rEADING_ATTRIBUTES = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES | ConstantTable.GetInt32(12732));
                }
                if ((num & ConstantTable.GetInt32(12736)) > ConstantTable.GetInt32(12740))
                {
                    rEADING_ATTRIBUTES = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES | ConstantTable.GetInt32(12744));
                }
            }
            // Combined flags for the first channel: the caller's flags plus any flags added from
            // status bits.
            DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES rEADING_ATTRIBUTES3 = attributes | rEADING_ATTRIBUTES;
            // When the masked bits equal a ConstantTable pattern, the word is not converted. The
            // reading becomes a fixed value, two flags are set, two masks clear others, and only
            // the masked raw bits go into UsricRaw.
            if ((num & ConstantTable.GetInt32(12756)) == ConstantTable.GetInt32(12760))
            {
                num3 = ConstantTable.GetDouble(12764);
                rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 | ConstantTable.GetInt32(12772) | ConstantTable.GetInt32(12776));
                rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 & ConstantTable.GetInt32(12780));
                rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 & ConstantTable.GetInt32(12784));
                sensorReading.UsricRaw.Add(num & ConstantTable.GetInt32(12788));
                sensorReading.Reading.Add(num3);
                sensorReading.ReadingAttributes.Add(rEADING_ATTRIBUTES3);
            }
            else
            {
                // Otherwise the masked part of the word becomes the ADC count to convert.
                num5 = Convert.ToUInt16(num & ConstantTable.GetInt32(12792));
                // Without extended status, a set TableID bit on the sensor together with a count
                // above UpperLimitADC adds two flags. This test runs before any clamping below.
                if (!SupportsExtendedStatus())
                {
                    if ((LogEntries[ConstantTable.GetInt32(12796)].TableID & ConstantTable.GetInt32(12800)) > ConstantTable.GetInt32(12804) && num5 > LogEntries[ConstantTable.GetInt32(12808)].UpperLimitADC)
                    {
                        rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 | ConstantTable.GetInt32(12812) | ConstantTable.GetInt32(12816));
                    }
                }
                // Without extended status, a count above a ConstantTable bound, or a count of
                // zero, is flagged and given a fixed reading instead of being converted. The count
                // itself stays unclamped.
                if (!SupportsExtendedStatus() && (num5 > ConstantTable.GetInt32(12820) || num5 == 0))
                {
                    rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 | ConstantTable.GetInt32(12824));
                    num3 = ConstantTable.GetDouble(12828);
                }
                else
                {
                    if (SupportsExtendedStatus())
                    {
                        // With extended status, ScaleConversion.ProcessReading does the conversion
                        // and may add flags through the ref argument. It also returns a raw value
                        // through num8, which starts at a ConstantTable value and is then stored
                        // in UsricRaw.
                        int num8 = ConstantTable.GetInt32(12836);
                        num3 = ScaleConversion.ProcessReading(num5, ref rEADING_ATTRIBUTES3, SelectedScale, LogEntries[ConstantTable.GetInt32(12840)], ref num8);
                        sensorReading.UsricRaw.Add(num8);
                    }
                    else
                    {
                        // Otherwise the count is first clamped into the sensor's [LowerLimitADC,
                        // UpperLimitADC] range, so out-of-range counts convert to the end values
                        // of the curve. A count one above UpperLimitADC converts exactly as
                        // UpperLimitADC.
                        if (num5 > LogEntries[ConstantTable.GetInt32(12844)].UpperLimitADC)
                        {
                            num5 = LogEntries[ConstantTable.GetInt32(12848)].UpperLimitADC;
                        }
                        if (num5 < LogEntries[ConstantTable.GetInt32(12852)].LowerLimitADC)
                        {
                            num5 = LogEntries[ConstantTable.GetInt32(12856)].LowerLimitADC;
                        }
                        // ExtendedFlag selects DecodeValue; otherwise DecodeFiltered is used with
                        // a ConstantTable boolean. Both convert into SelectedScale.
                        num3 = (ExtendedFlag ? LogEntries[ConstantTable.GetInt32(12860)].DecodeValue(num5, SelectedScale) : LogEntries[ConstantTable.GetInt32(12864)].DecodeFiltered(num5, SelectedScale, ConstantTable.GetInt32(12868) != 0));
                    }
                    // Alert checks run only for stored records, so values supplied by the caller
                    // never gain alert flags.
                    if (rawValue == 0)
                    {
                        // For each alert slot of the chosen ProductSensor, one ALERT_CONTROL bit
                        // selects a high check (value at or above the threshold) or a low check
                        // (value at or below it). The flag is added only when the slot's other
                        // required bit is also set. The decoded value is in SelectedScale, and
                        // ReadProductSensor converts thresholds into that scale.
                        for (int i = ConstantTable.GetInt32(12872); i < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(12920)].AlertControl); i += ConstantTable.GetInt32(12916))
                        {
                            if (productInfo.Sensors[ConstantTable.GetInt32(12876)].AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(12880)))
                            {
                                if (num3 >= productInfo.Sensors[ConstantTable.GetInt32(12884)].AlertThreshold[i] && productInfo.Sensors[ConstantTable.GetInt32(12888)].AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(12892)))
                                {
                                    rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 | ConstantTable.GetInt32(12896));
                                }
                            }
                            else if (num3 <= productInfo.Sensors[ConstantTable.GetInt32(12900)].AlertThreshold[i] && productInfo.Sensors[ConstantTable.GetInt32(12904)].AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(12908)))
                            {
                                rEADING_ATTRIBUTES3 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES3 | ConstantTable.GetInt32(12912));
                            }
                        }
                    }
                }
                // Without extended status, UsricRaw gets the rounded filtered value of the count,
                // clamped above or unclamped if it was rejected; with extended status, num8 was
                // already added. Each channel thus adds exactly one entry to each of the three
                // lists, keeping them index-aligned, as long as SupportsExtendedStatus gives the
                // same answer on every call.
                if (!SupportsExtendedStatus())
                {
                    sensorReading.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(12924)].DecodeFiltered(num5, SelectedScale, ConstantTable.GetInt32(12928) != 0)));
                }
                sensorReading.Reading.Add(num3);
                sensorReading.ReadingAttributes.Add(rEADING_ATTRIBUTES3);
            }
            // Second channel: the same status-bit, conversion and alert steps as above, applied to
            // num2 with its own ConstantTable keys and LogEntries slot.
            if (num2 != ConstantTable.GetInt32(12932) && num2 != 0)
            {
                if ((num2 & ConstantTable.GetInt32(12936)) > ConstantTable.GetInt32(12940))
                {
                    rEADING_ATTRIBUTES2 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES2 | ConstantTable.GetInt32(12944));
                }
                if ((num2 & ConstantTable.GetInt32(12948)) > ConstantTable.GetInt32(12952))
                {
                    rEADING_ATTRIBUTES2 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES2 | ConstantTable.GetInt32(12956));
                }
                if ((num2 & ConstantTable.GetInt32(12960)) > ConstantTable.GetInt32(12964))
                {
                    rEADING_ATTRIBUTES2 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES2 | ConstantTable.GetInt32(12968));
                }
                if ((num2 & ConstantTable.GetInt32(12972)) > ConstantTable.GetInt32(12976))
                {
                    rEADING_ATTRIBUTES2 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES2 | ConstantTable.GetInt32(12980));
                }
            }
            // Starts again from the caller's flags, not from the first channel's result.
            DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES rEADING_ATTRIBUTES4 = attributes | rEADING_ATTRIBUTES2;
            if ((num2 & ConstantTable.GetInt32(12984)) == ConstantTable.GetInt32(12988))
            {
                num4 = ConstantTable.GetDouble(12992);
                rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 | ConstantTable.GetInt32(13000) | ConstantTable.GetInt32(13004));
                rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 & ConstantTable.GetInt32(13008));
                rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 & ConstantTable.GetInt32(13012));
                sensorReading.UsricRaw.Add(num2 & ConstantTable.GetInt32(13016));
                sensorReading.Reading.Add(num4);
                sensorReading.ReadingAttributes.Add(rEADING_ATTRIBUTES4);
            }
            else
            {
                // num5 is reassigned here, so no count from the first channel carries over.
                num5 = Convert.ToUInt16(num2 & ConstantTable.GetInt32(13028));
                if (!SupportsExtendedStatus())
                {
                    if ((LogEntries[ConstantTable.GetInt32(13032)].TableID & ConstantTable.GetInt32(13036)) > ConstantTable.GetInt32(13040) && num5 > LogEntries[ConstantTable.GetInt32(13044)].UpperLimitADC)
                    {
                        rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 | ConstantTable.GetInt32(13048) | ConstantTable.GetInt32(13052));
                    }
                }
                // The reject rule for a zero or too-large count is the same as for the first
                // channel, with its own ConstantTable bound.
                if (!SupportsExtendedStatus() && (num5 > ConstantTable.GetInt32(13056) || num5 == 0))
                {
                    rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 | ConstantTable.GetInt32(13060));
                    num4 = ConstantTable.GetDouble(13064);
                }
                else
                {
                    if (SupportsExtendedStatus())
                    {
                        int num9 = ConstantTable.GetInt32(13072);
                        num4 = ScaleConversion.ProcessReading(num5, ref rEADING_ATTRIBUTES4, SelectedScale, LogEntries[ConstantTable.GetInt32(13076)], ref num9);
                        sensorReading.UsricRaw.Add(num9);
                    }
                    else
                    {
                        // The clamp uses the limits of this channel's LogEntries slot, set by
                        // LoadCalibrationItems.
                        if (num5 > LogEntries[ConstantTable.GetInt32(13080)].UpperLimitADC)
                        {
                            num5 = LogEntries[ConstantTable.GetInt32(13084)].UpperLimitADC;
                        }
                        if (num5 < LogEntries[ConstantTable.GetInt32(13088)].LowerLimitADC)
                        {
                            num5 = LogEntries[ConstantTable.GetInt32(13092)].LowerLimitADC;
                        }
                        if (ExtendedFlag)
                        {
                            num4 = LogEntries[ConstantTable.GetInt32(13096)].DecodeValue(num5, SelectedScale);
                        }
                        else
                        {
                            num4 = LogEntries[ConstantTable.GetInt32(13100)].DecodeFiltered(num5, SelectedScale, ConstantTable.GetInt32(13104) != 0);
                        }
                    }
                    if (rawValue == 0)
                    {
                        // Applies the same high/low alert rule as the first channel, against the
                        // sensor chosen by this channel's ConstantTable keys.
                        for (int j = ConstantTable.GetInt32(13108); j < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(13156)].AlertControl); j += ConstantTable.GetInt32(13152))
                        {
                            if (productInfo.Sensors[ConstantTable.GetInt32(13112)].AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13116)))
                            {
                                if (num4 >= productInfo.Sensors[ConstantTable.GetInt32(13120)].AlertThreshold[j] && productInfo.Sensors[ConstantTable.GetInt32(13124)].AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13128)))
                                {
                                    rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 | ConstantTable.GetInt32(13132));
                                }
                            }
                            else if (num4 <= productInfo.Sensors[ConstantTable.GetInt32(13136)].AlertThreshold[j] && productInfo.Sensors[ConstantTable.GetInt32(13140)].AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13144)))
                            {
                                rEADING_ATTRIBUTES4 = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)((int)rEADING_ATTRIBUTES4 | ConstantTable.GetInt32(13148));
                            }
                        }
                    }
                }
                if (!SupportsExtendedStatus())
                {
                    sensorReading.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(13160)].DecodeFiltered(num5, SelectedScale, ConstantTable.GetInt32(13164) != 0)));
                }
                sensorReading.Reading.Add(num4);
                sensorReading.ReadingAttributes.Add(rEADING_ATTRIBUTES4);
            }
            // The caller receives two entries in each list, first channel first.
            return sensorReading;
        }

        /// <summary>
        /// Builds the two ProductSensor records from session offsets into RawData and replaces
        /// productInfo.Sensors with them, primary first. Each alert slot is read from three
        /// separate offsets: a control byte, a delay word and a threshold word. The threshold word
        /// is kept both raw in USricRawAlerts and scaled in AlertThreshold.
        /// </summary>
        internal override void ReadProductSensor(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, int sensorIndex)
        {
            DraveFen.SDK.DraveFenIO.ProductSensor productSensor = new DraveFen.SDK.DraveFenIO.ProductSensor();
            // Identity and display settings come from LogEntries and ConstantTable; none of them
            // is read from RawData.
            productSensor.DeviceType = LogEntries[ConstantTable.GetInt32(13168)].SensorType;
            productSensor.Identifier = (ushort)ConstantTable.GetInt32(13172);
            productSensor.SensorGroup = (ushort)ConstantTable.GetInt32(13176);
            productSensor.NumDecimalPoints = (short)ConstantTable.GetInt32(13180);
            productSensor.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13184);
            // The rated range is UpperTempLimit and LowerTempLimit converted from a ConstantTable
            // scale into the sensor's units. The operating limits come from the values
            // LoadCalibrationItems left in LogEntries, so that method must have run first.
            productSensor.UpperRated = ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13188), productSensor.MeasurementUnits, productSensor.NumDecimalPoints);
            productSensor.LowerRated = ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13192), productSensor.MeasurementUnits, productSensor.NumDecimalPoints);
            productSensor.UpperLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetInt32(13196)].UpperLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13200), productSensor.MeasurementUnits, productSensor.NumDecimalPoints);
            productSensor.LowerLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetInt32(13204)].LowerLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13208), productSensor.MeasurementUnits, productSensor.NumDecimalPoints);
            // USricRawAlerts is sized by ConstantTable. It must be at least as long as
            // AlertControl, because the loop below indexes it by alert slot.
            productSensor.USricRawAlerts = ArrayFactory.Create(ConstantTable.GetInt32(13212));
            // Each raw alert word is the RawData run at a table's offset (one key) and length
            // (another key), reversed and truncated to short. The same six tables are read again
            // below to fill AlertThreshold.
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13216)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table003[ConstantTable.GetInt32(13220)], session.Table003[ConstantTable.GetInt32(13224)], RawData)));
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13228)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table007[ConstantTable.GetInt32(13232)], session.Table007[ConstantTable.GetInt32(13236)], RawData)));
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13240)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table011[ConstantTable.GetInt32(13244)], session.Table011[ConstantTable.GetInt32(13248)], RawData)));
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13252)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table015[ConstantTable.GetInt32(13256)], session.Table015[ConstantTable.GetInt32(13260)], RawData)));
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13264)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table019[ConstantTable.GetInt32(13268)], session.Table019[ConstantTable.GetInt32(13272)], RawData)));
            productSensor.USricRawAlerts[ConstantTable.GetInt32(13276)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table022[ConstantTable.GetInt32(13280)], session.Table022[ConstantTable.GetInt32(13284)], RawData)));
            // Both delay maximums are set to the product's MaxReadings.
            productSensor.MaxConsecAlertDelay = (ushort)productInfo.MaxReadings;
            productSensor.MaxNonConsecAlertDelay = (ushort)productInfo.MaxReadings;
            // UpdateSensor runs after the identity and limit fields are set, and before the
            // DAControl flag and the calibration and alert fields below are filled.
            UpdateSensor(ref productSensor);
            // A DAControl bit on the product turns on a matching sensor flag. The sensor's other
            // flags are left as they are.
            if (productInfo.DAControl.HasFlag((DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetInt32(13288)))
            {
                productSensor.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)((int)productSensor.SensorFlags | ConstantTable.GetInt32(13292));
            }
            // The calibration date bytes are converted without ReverseBytes, unlike the alert
            // words, and the result is passed to DecodeDate.
            byte[] data = SliceBuffer(session.PrimaryCalibrationDate[ConstantTable.GetInt32(13296)], session.PrimaryCalibrationDate[ConstantTable.GetInt32(13300)], RawData);
            productSensor.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(data));
            // The install key and the six control bytes are single RawData bytes, cast directly to
            // ALERT_CONTROL.
            productSensor.CalInstallKey = RawData[Convert.ToInt32(session.PrimaryInstallKey[ConstantTable.GetInt32(13304)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13308)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table001[ConstantTable.GetInt32(13312)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13316)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table005[ConstantTable.GetInt32(13320)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13324)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table009[ConstantTable.GetInt32(13328)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13332)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table013[ConstantTable.GetInt32(13336)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13340)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table017[ConstantTable.GetInt32(13344)])];
            productSensor.AlertControl[ConstantTable.GetInt32(13348)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table020[ConstantTable.GetInt32(13352)])];
            // Delays are reversed 16-bit words. OnLogOpened writes them back with the same
            // reversal.
            productSensor.AlertDelay[ConstantTable.GetInt32(13356)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table002[ConstantTable.GetInt32(13360)], session.Table002[ConstantTable.GetInt32(13364)], RawData)));
            productSensor.AlertDelay[ConstantTable.GetInt32(13368)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table006[ConstantTable.GetInt32(13372)], session.Table006[ConstantTable.GetInt32(13376)], RawData)));
            productSensor.AlertDelay[ConstantTable.GetInt32(13380)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table010[ConstantTable.GetInt32(13384)], session.Table010[ConstantTable.GetInt32(13388)], RawData)));
            productSensor.AlertDelay[ConstantTable.GetInt32(13392)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table014[ConstantTable.GetInt32(13396)], session.Table014[ConstantTable.GetInt32(13400)], RawData)));
            productSensor.AlertDelay[ConstantTable.GetInt32(13404)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table018[ConstantTable.GetInt32(13408)], session.Table018[ConstantTable.GetInt32(13412)], RawData)));
            productSensor.AlertDelay[ConstantTable.GetInt32(13416)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table021[ConstantTable.GetInt32(13420)], session.Table021[ConstantTable.GetInt32(13424)], RawData)));
            productSensor.AlertThreshold[ConstantTable.GetInt32(13428)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table003[ConstantTable.GetInt32(13432)], session.Table003[ConstantTable.GetInt32(13436)], RawData))))) / ConstantTable.GetDouble(13440);
            productSensor.AlertThreshold[ConstantTable.GetInt32(13448)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table007[ConstantTable.GetInt32(13452)], session.Table007[ConstantTable.GetInt32(13456)], RawData))))) / ConstantTable.GetDouble(13460);
            productSensor.AlertThreshold[ConstantTable.GetInt32(13468)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table011[ConstantTable.GetInt32(13472)], session.Table011[ConstantTable.GetInt32(13476)], RawData))))) / ConstantTable.GetDouble(13480);
            productSensor.AlertThreshold[ConstantTable.GetInt32(13488)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table015[ConstantTable.GetInt32(13492)], session.Table015[ConstantTable.GetInt32(13496)], RawData))))) / ConstantTable.GetDouble(13500);
            productSensor.AlertThreshold[ConstantTable.GetInt32(13508)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table019[ConstantTable.GetInt32(13512)], session.Table019[ConstantTable.GetInt32(13516)], RawData))))) / ConstantTable.GetDouble(13520);
            productSensor.AlertThreshold[ConstantTable.GetInt32(13528)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table022[ConstantTable.GetInt32(13532)], session.Table022[ConstantTable.GetInt32(13536)], RawData))))) / ConstantTable.GetDouble(13540);
            // The alert window starts as the full operating range and is narrowed in the loop
            // below.
            productSensor.UpperAlert = productSensor.UpperLimit;
            productSensor.LowerAlert = productSensor.LowerLimit;
            // For each slot with the enabling bit, a high alert lowers UpperAlert to its threshold
            // if that is smaller, and a low alert raises LowerAlert if its threshold is larger, so
            // the window ends as the tightest pair. For example, UpperLimit 50 with high
            // thresholds 45 and 40 leaves UpperAlert at 40. Slots without the enabling bit get one
            // of two ConstantTable values in USricRawAlerts, chosen by another control bit.
            for (int i = ConstantTable.GetInt32(13548); i < (int)AlertControlArrayLength.GetLength(productSensor.AlertControl); i += ConstantTable.GetInt32(13572))
            {
                if (productSensor.AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13552)))
                {
                    if (productSensor.AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13556)))
                    {
                        if (productSensor.AlertThreshold[i] < productSensor.UpperAlert)
                        {
                            productSensor.UpperAlert = productSensor.AlertThreshold[i];
                        }
                    }
                    else if (productSensor.AlertThreshold[i] > productSensor.LowerAlert)
                    {
                        productSensor.LowerAlert = productSensor.AlertThreshold[i];
                    }
                }
                else if (productSensor.AlertControl[i].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(13560)))
                {
                    productSensor.USricRawAlerts[i] = (short)ConstantTable.GetInt32(13564);
                }
                else
                {
                    productSensor.USricRawAlerts[i] = (short)ConstantTable.GetInt32(13568);
                }
            }
            // When SelectedScale differs from a ConstantTable scale, the six thresholds are
            // converted into it. UpperAlert and LowerAlert were set before this step, so they keep
            // the unconverted values.
            if ((int)SelectedScale != ConstantTable.GetInt32(13576))
            {
                productSensor.AlertThreshold[ConstantTable.GetInt32(13580)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13584)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13588), SelectedScale, (short)ConstantTable.GetInt32(13592));
                productSensor.AlertThreshold[ConstantTable.GetInt32(13596)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13600)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13604), SelectedScale, (short)ConstantTable.GetInt32(13608));
                productSensor.AlertThreshold[ConstantTable.GetInt32(13612)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13616)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13620), SelectedScale, (short)ConstantTable.GetInt32(13624));
                productSensor.AlertThreshold[ConstantTable.GetInt32(13628)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13632)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13636), SelectedScale, (short)ConstantTable.GetInt32(13640));
                productSensor.AlertThreshold[ConstantTable.GetInt32(13644)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13648)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13652), SelectedScale, (short)ConstantTable.GetInt32(13656));
                productSensor.AlertThreshold[ConstantTable.GetInt32(13660)] = ScaleConversion.ConvertScale(productSensor.AlertThreshold[ConstantTable.GetInt32(13664)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13668), SelectedScale, (short)ConstantTable.GetInt32(13672));
            }
            // Earlier sensors are dropped, and the primary record goes in first.
            productInfo.Sensors.Clear();
            productInfo.Sensors.Add(productSensor);
            // The secondary record is built the same way, from the secondary offsets.
            DraveFen.SDK.DraveFenIO.ProductSensor productSensor3 = new DraveFen.SDK.DraveFenIO.ProductSensor();
            productSensor3.DeviceType = LogEntries[ConstantTable.GetInt32(13676)].SensorType;
            productSensor3.Identifier = (ushort)ConstantTable.GetInt32(13680);
            productSensor3.SensorGroup = (ushort)ConstantTable.GetInt32(13684);
            productSensor3.NumDecimalPoints = (short)ConstantTable.GetInt32(13688);
            productSensor3.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13692);
            // The rated range is copied from the primary record rather than computed again.
            productSensor3.UpperRated = productSensor.UpperRated;
            productSensor3.LowerRated = productSensor.LowerRated;
            // The operating limits come from the LogEntries slot chosen by the secondary keys.
            productSensor3.UpperLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetInt32(13696)].UpperLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13700), productSensor3.MeasurementUnits, productSensor3.NumDecimalPoints);
            productSensor3.LowerLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetInt32(13704)].LowerLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(13708), productSensor3.MeasurementUnits, productSensor3.NumDecimalPoints);
            productSensor3.USricRawAlerts = ArrayFactory.Create(ConstantTable.GetInt32(13712));
            // Raw alert words for the secondary channel, read with the same offset and length
            // convention as the primary ones.
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13716)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table025[ConstantTable.GetInt32(13720)], session.Table025[ConstantTable.GetInt32(13724)], RawData)));
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13728)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table029[ConstantTable.GetInt32(13732)], session.Table029[ConstantTable.GetInt32(13736)], RawData)));
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13740)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold2[ConstantTable.GetInt32(13744)], session.SecondaryAlertThreshold2[ConstantTable.GetInt32(13748)], RawData)));
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13752)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold3[ConstantTable.GetInt32(13756)], session.SecondaryAlertThreshold3[ConstantTable.GetInt32(13760)], RawData)));
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13764)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold4[ConstantTable.GetInt32(13768)], session.SecondaryAlertThreshold4[ConstantTable.GetInt32(13772)], RawData)));
            productSensor3.USricRawAlerts[ConstantTable.GetInt32(13776)] = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold5[ConstantTable.GetInt32(13780)], session.SecondaryAlertThreshold5[ConstantTable.GetInt32(13784)], RawData)));
            productSensor3.MaxConsecAlertDelay = (ushort)productInfo.MaxReadings;
            productSensor3.MaxNonConsecAlertDelay = (ushort)productInfo.MaxReadings;
            UpdateSensor(ref productSensor3);
            if (productInfo.DAControl.HasFlag((DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetInt32(13788)))
            {
                productSensor3.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)((int)productSensor3.SensorFlags | ConstantTable.GetInt32(13792));
            }
            // The secondary calibration date is also converted without byte reversal.
            data = SliceBuffer(session.SecondaryCalibrationDate[ConstantTable.GetInt32(13796)], session.SecondaryCalibrationDate[ConstantTable.GetInt32(13800)], RawData);
            productSensor3.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(data));
            productSensor3.CalInstallKey = RawData[Convert.ToInt32(session.SecondaryInstallKey[ConstantTable.GetInt32(13804)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13808)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table023[ConstantTable.GetInt32(13812)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13816)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.Table027[ConstantTable.GetInt32(13820)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13824)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.SecondaryAlertControl2[ConstantTable.GetInt32(13828)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13832)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.SecondaryAlertControl3[ConstantTable.GetInt32(13836)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13840)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.SecondaryAlertControl4[ConstantTable.GetInt32(13844)])];
            productSensor3.AlertControl[ConstantTable.GetInt32(13848)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[Convert.ToInt32(session.SecondaryAlertControl5[ConstantTable.GetInt32(13852)])];
            productSensor3.AlertDelay[ConstantTable.GetInt32(13856)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table024[ConstantTable.GetInt32(13860)], session.Table024[ConstantTable.GetInt32(13864)], RawData)));
            productSensor3.AlertDelay[ConstantTable.GetInt32(13868)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table028[ConstantTable.GetInt32(13872)], session.Table028[ConstantTable.GetInt32(13876)], RawData)));
            productSensor3.AlertDelay[ConstantTable.GetInt32(13880)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertDelay2[ConstantTable.GetInt32(13884)], session.SecondaryAlertDelay2[ConstantTable.GetInt32(13888)], RawData)));
            productSensor3.AlertDelay[ConstantTable.GetInt32(13892)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertDelay3[ConstantTable.GetInt32(13896)], session.SecondaryAlertDelay3[ConstantTable.GetInt32(13900)], RawData)));
            productSensor3.AlertDelay[ConstantTable.GetInt32(13904)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertDelay4[ConstantTable.GetInt32(13908)], session.SecondaryAlertDelay4[ConstantTable.GetInt32(13912)], RawData)));
            productSensor3.AlertDelay[ConstantTable.GetInt32(13916)] = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertDelay5[ConstantTable.GetInt32(13920)], session.SecondaryAlertDelay5[ConstantTable.GetInt32(13924)], RawData)));
            productSensor3.AlertThreshold[ConstantTable.GetInt32(13928)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table025[ConstantTable.GetInt32(13932)], session.Table025[ConstantTable.GetInt32(13936)], RawData))))) / ConstantTable.GetDouble(13940);
            productSensor3.AlertThreshold[ConstantTable.GetInt32(13948)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.Table029[ConstantTable.GetInt32(13952)], session.Table029[ConstantTable.GetInt32(13956)], RawData))))) / ConstantTable.GetDouble(13960);
            productSensor3.AlertThreshold[ConstantTable.GetInt32(13968)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold2[ConstantTable.GetInt32(13972)], session.SecondaryAlertThreshold2[ConstantTable.GetInt32(13976)], RawData))))) / ConstantTable.GetDouble(13980);
            productSensor3.AlertThreshold[ConstantTable.GetInt32(13988)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold3[ConstantTable.GetInt32(13992)], session.SecondaryAlertThreshold3[ConstantTable.GetInt32(13996)], RawData))))) / ConstantTable.GetDouble(14000);
            productSensor3.AlertThreshold[ConstantTable.GetInt32(14008)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold4[ConstantTable.GetInt32(14012)], session.SecondaryAlertThreshold4[ConstantTable.GetInt32(14016)], RawData))))) / ConstantTable.GetDouble(14020);
            productSensor3.AlertThreshold[ConstantTable.GetInt32(14028)] = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.SecondaryAlertThreshold5[ConstantTable.GetInt32(14032)], session.SecondaryAlertThreshold5[ConstantTable.GetInt32(14036)], RawData))))) / ConstantTable.GetDouble(14040);
            // Unlike the primary record, this window starts from the primary record's rated range,
            // not from this record's operating limits.
            productSensor3.UpperAlert = productSensor.UpperRated;
            productSensor3.LowerAlert = productSensor.LowerRated;
            // Applies the same narrowing and disabled-slot rule as the primary loop.
            for (int j = ConstantTable.GetInt32(14048); j < (int)AlertControlArrayLength.GetLength(productSensor3.AlertControl); j += ConstantTable.GetInt32(14072))
            {
                if (productSensor3.AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(14052)))
                {
                    if (productSensor3.AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(14056)))
                    {
                        if (productSensor3.AlertThreshold[j] < productSensor3.UpperAlert)
                        {
                            productSensor3.UpperAlert = productSensor3.AlertThreshold[j];
                        }
                    }
                    else if (productSensor3.AlertThreshold[j] > productSensor3.LowerAlert)
                    {
                        productSensor3.LowerAlert = productSensor3.AlertThreshold[j];
                    }
                }
                else if (productSensor3.AlertControl[j].HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(14060)))
                {
                    productSensor3.USricRawAlerts[j] = (short)ConstantTable.GetInt32(14064);
                }
                else
                {
                    productSensor3.USricRawAlerts[j] = (short)ConstantTable.GetInt32(14068);
                }
            }
            // The secondary thresholds are converted to SelectedScale, again after the alert
            // window was set.
            if ((int)SelectedScale != ConstantTable.GetInt32(14076))
            {
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14080)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14084)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14088), SelectedScale, (short)ConstantTable.GetInt32(14092));
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14096)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14100)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14104), SelectedScale, (short)ConstantTable.GetInt32(14108));
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14112)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14116)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14120), SelectedScale, (short)ConstantTable.GetInt32(14124));
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14128)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14132)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14136), SelectedScale, (short)ConstantTable.GetInt32(14140));
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14144)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14148)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14152), SelectedScale, (short)ConstantTable.GetInt32(14156));
                productSensor3.AlertThreshold[ConstantTable.GetInt32(14160)] = ScaleConversion.ConvertScale(productSensor3.AlertThreshold[ConstantTable.GetInt32(14164)], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14168), SelectedScale, (short)ConstantTable.GetInt32(14172));
            }
            // Sensors now holds exactly two entries.
            productInfo.Sensors.Add(productSensor3);
        }

        /// <summary>
        /// Rebuilds LogEntries with one conversion object per channel, chosen by a sensor-type
        /// code. A primary entry is attempted on every call. A secondary entry is added only when a
        /// header byte falls inside a range, so code that reads the second slot depends on that
        /// test having passed.
        /// </summary>
        internal override bool ParseSensorEntries(TableInitializer session)
        {
            // LogEntries is cleared first, so an unknown type code returns with the list partly
            // filled: empty after a bad primary code, one entry after a bad secondary code.
            LogEntries.Clear();
            // A default type code from ConstantTable is used when the session's offset entry for
            // it is zero.
            byte sensorType = (byte)ConstantTable.GetInt32(14176);
            if (session.PrimarySensorType[ConstantTable.GetInt32(14180)] != 0u)
            {
                sensorType = RawData[Convert.ToInt32(session.PrimarySensorType[ConstantTable.GetInt32(14184)])];
            }
            // Type code zero and seven ConstantTable codes each map to one conversion class.
            // SensorCalibration and SensorCalibrationVariant also receive the session and RawData.
            // Any other code ends parsing with a ConstantTable result.
            if (sensorType == 0)
            {
                LogEntries.Add(new CurveConfigSecondary());
            }
            else if (sensorType == ConstantTable.GetInt32(14188))
            {
                LogEntries.Add(new CurveConfigPrimary());
            }
            else if (sensorType == ConstantTable.GetInt32(14192))
            {
                LogEntries.Add(new SensorCurveSimple());
            }
            else if (sensorType == ConstantTable.GetInt32(14196))
            {
                LogEntries.Add(new LinearSensorConversion());
            }
            else if (sensorType == ConstantTable.GetInt32(14200))
            {
                LogEntries.Add(new SensorCalibration(session, RawData));
            }
            else if (sensorType == ConstantTable.GetInt32(14204))
            {
                LogEntries.Add(new SensorCurveRevised());
            }
            else if (sensorType == ConstantTable.GetInt32(14208))
            {
                LogEntries.Add(new SensorCalibrationVariant(session, RawData));
            }
            else if (sensorType == ConstantTable.GetInt32(14212))
            {
                LogEntries.Add(new SensorCurveBasic());
            }
            else
            {
                return ConstantTable.GetInt32(14216) != 0;
            }
            // The secondary channel counts as present when either its calibration header byte or
            // its channel header byte lies strictly between that byte's two ConstantTable bounds.
            uint num = RawData[Convert.ToInt32(session.SecondaryCalibrationHeader[ConstantTable.GetInt32(14220)])];
            uint num2 = RawData[Convert.ToInt32(session.SecondaryChannelHeader[ConstantTable.GetInt32(14224)])];
            if ((num > (uint)ConstantTable.GetInt32(14228) && num < (uint)ConstantTable.GetInt32(14232)) || (num2 > (uint)ConstantTable.GetInt32(14236) && num2 < (uint)ConstantTable.GetInt32(14240)))
            {
                // Uses the same type lookup as the primary channel, reading SecondarySensorType.
                sensorType = (byte)ConstantTable.GetInt32(14244);
                if (session.SecondarySensorType[ConstantTable.GetInt32(14248)] != 0u)
                {
                    sensorType = RawData[Convert.ToInt32(session.SecondarySensorType[ConstantTable.GetInt32(14252)])];
                }
                if (sensorType == 0)
                {
                    LogEntries.Add(new CurveConfigSecondary());
                }
                else if (sensorType == ConstantTable.GetInt32(14256))
                {
                    LogEntries.Add(new CurveConfigPrimary());
                }
                else if (sensorType == ConstantTable.GetInt32(14260))
                {
                    LogEntries.Add(new SensorCurveSimple());
                }
                else if (sensorType == ConstantTable.GetInt32(14264))
                {
                    LogEntries.Add(new LinearSensorConversion());
                }
                else if (sensorType == ConstantTable.GetInt32(14268))
                {
                    LogEntries.Add(new SensorCalibration(session, RawData));
                }
                else if (sensorType == ConstantTable.GetInt32(14272))
                {
                    LogEntries.Add(new SensorCurveRevised());
                }
                else if (sensorType == ConstantTable.GetInt32(14276))
                {
                    LogEntries.Add(new SensorCalibrationVariant(session, RawData));
                }
                else if (sensorType == ConstantTable.GetInt32(14280))
                {
                    LogEntries.Add(new SensorCurveBasic());
                }
                else
                {
                    return ConstantTable.GetInt32(14284) != 0;
                }
            }
            // Result returned when every channel that is present had a known type code.
            return ConstantTable.GetInt32(14288) != 0;
        }

        /// <summary>
        /// Returns a fixed answer from ConstantTable.
        /// </summary>
        protected override bool RequiresReset()
        {
            return ConstantTable.GetInt32(14292) != 0;
        }

        /// <summary>
        /// Returns a fixed answer from ConstantTable; the device is not queried.
        /// </summary>
        protected override bool IsBusy()
        {
            return ConstantTable.GetInt32(14296) != 0;
        }

        /// <summary>
        /// Parses the sensor entries, then, for each channel index, loads and checks that channel's
        /// calibration points. The error code is returned and also stored in ErrorCode. Later
        /// failures overwrite earlier ones, so the returned code names the last failing check on
        /// the last failing channel.
        /// </summary>
        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES Validate(TableInitializer session)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(14300);
            // A parse failure returns a ConstantTable code at once, without updating ErrorCode.
            if (!ParseSensorEntries(session))
            {
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(14308);
            }
            // Channel indexes run between ConstantTable bounds. LogEntries[num] below throws if
            // ParseSensorEntries produced fewer entries than the loop reaches.
            for (int num = ConstantTable.GetInt32(14312); num < ConstantTable.GetInt32(14336); num += ConstantTable.GetInt32(14332))
            {
                // Each call to LoadCalibrationItems reloads both channels, whatever num is, so
                // every pass reads all points again; its result only selects this error code.
                if (!LoadCalibrationItems(session, num, ConstantTable.GetInt32(14316) != 0))
                {
                    errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(14320);
                }
                // ValidateCalibration runs only when IsValidResponse fails, because && stops at
                // the first false.
                if (!IsValidResponse(session) && !ValidateCalibration(session, num))
                {
                    errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(14324);
                }
                // IsCalibrated is checked after loading, so it sees the points just read.
                if (!LogEntries[num].IsCalibrated())
                {
                    errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(14328);
                }
            }
            // ErrorCode is set only on this path; it is left unchanged when parsing fails.
            ErrorCode = errorCode;
            return errorCode;
        }

        /// <summary>
        /// Writes both sensors' alert settings from productInfo back into the session offsets. For
        /// each sensor it clamps delays and thresholds, merges control bits from the open handle,
        /// then writes six control bytes, six delay words and six threshold words. The calibration
        /// date is updated last. The write layout matches what ReadProductSensor reads.
        /// </summary>
        protected override void OnLogOpened(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // Mask that limits which control bits may be copied from the handle's product.
            DraveFen.SDK.DraveFenIO.ALERT_CONTROL aLERT_CONTROL = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(14340);
            for (int i = ConstantTable.GetInt32(14344); i < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(14416)].AlertControl); i += ConstantTable.GetInt32(14412))
            {
                // A delay above MaxReadings minus a ConstantTable margin is cut to exactly that
                // value. The subtraction is done in int and then cast to uint, so when MaxReadings
                // is below the margin the bound becomes very large and no delay is cut.
                if (productInfo.Sensors[ConstantTable.GetInt32(14348)].AlertDelay[i] > (uint)((int)productInfo.MaxReadings - ConstantTable.GetInt32(14352)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14356)].AlertDelay[i] = (ushort)((int)productInfo.MaxReadings - ConstantTable.GetInt32(14360));
                }
                // Thresholds are kept within the temperature limits converted into SelectedScale.
                // The replacement value is cast to int, so any fraction produced by the conversion
                // is dropped.
                if (productInfo.Sensors[ConstantTable.GetInt32(14364)].AlertThreshold[i] > ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14368), SelectedScale, (short)ConstantTable.GetInt32(14372)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14376)].AlertThreshold[i] = (int)ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14380), SelectedScale, (short)ConstantTable.GetInt32(14384));
                }
                if (productInfo.Sensors[ConstantTable.GetInt32(14388)].AlertThreshold[i] < ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14392), SelectedScale, (short)ConstantTable.GetInt32(14396)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14400)].AlertThreshold[i] = (int)ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14404), SelectedScale, (short)ConstantTable.GetInt32(14408));
                }
            }
            // Control bits from handle.Product are ORed in through the mask. Bits can be added
            // here but never cleared, and bits outside the mask are ignored.
            for (int j = ConstantTable.GetInt32(14420); j < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(14436)].AlertControl); j += ConstantTable.GetInt32(14432))
            {
                productInfo.Sensors[ConstantTable.GetInt32(14424)].AlertControl[j] |= handle.Product.Sensors[ConstantTable.GetInt32(14428)].AlertControl[j] & aLERT_CONTROL;
            }
            // Each control byte goes to the same offset ReadProductSensor reads it from. The cast
            // keeps only the low 8 bits of the enum value.
            SetByte(session.Table001[ConstantTable.GetInt32(14440)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14444)].AlertControl[ConstantTable.GetInt32(14448)]);
            SetByte(session.Table005[ConstantTable.GetInt32(14452)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14456)].AlertControl[ConstantTable.GetInt32(14460)]);
            SetByte(session.Table009[ConstantTable.GetInt32(14464)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14468)].AlertControl[ConstantTable.GetInt32(14472)]);
            SetByte(session.Table013[ConstantTable.GetInt32(14476)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14480)].AlertControl[ConstantTable.GetInt32(14484)]);
            SetByte(session.Table017[ConstantTable.GetInt32(14488)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14492)].AlertControl[ConstantTable.GetInt32(14496)]);
            SetByte(session.Table020[ConstantTable.GetInt32(14500)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14504)].AlertControl[ConstantTable.GetInt32(14508)]);
            // Delays are written as 16-bit words reversed in the same way as on read.
            WriteBytes(session.Table002[ConstantTable.GetInt32(14512)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14516)].AlertDelay[ConstantTable.GetInt32(14520)], ConstantTable.GetInt32(14524) != 0)));
            WriteBytes(session.Table006[ConstantTable.GetInt32(14528)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14532)].AlertDelay[ConstantTable.GetInt32(14536)], ConstantTable.GetInt32(14540) != 0)));
            WriteBytes(session.Table010[ConstantTable.GetInt32(14544)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14548)].AlertDelay[ConstantTable.GetInt32(14552)], ConstantTable.GetInt32(14556) != 0)));
            WriteBytes(session.Table014[ConstantTable.GetInt32(14560)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14564)].AlertDelay[ConstantTable.GetInt32(14568)], ConstantTable.GetInt32(14572) != 0)));
            WriteBytes(session.Table018[ConstantTable.GetInt32(14576)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14580)].AlertDelay[ConstantTable.GetInt32(14584)], ConstantTable.GetInt32(14588) != 0)));
            WriteBytes(session.Table021[ConstantTable.GetInt32(14592)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14596)].AlertDelay[ConstantTable.GetInt32(14600)], ConstantTable.GetInt32(14604) != 0)));
            // Threshold write: convert from SelectedScale back to a ConstantTable scale, multiply
            // by a ConstantTable factor f, truncate to short, reinterpret as ushort and write
            // reversed. A threshold t is stored as the integer part of t × f, and the read side
            // divides by its own ConstantTable value. A product that does not fit in a short
            // cannot be represented.
            ushort num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14608)].AlertThreshold[ConstantTable.GetInt32(14612)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14616), (short)ConstantTable.GetInt32(14620)) * ConstantTable.GetDouble(14624)));
            WriteBytes(session.Table003[ConstantTable.GetInt32(14632)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14636) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14640)].AlertThreshold[ConstantTable.GetInt32(14644)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14648), (short)ConstantTable.GetInt32(14652)) * ConstantTable.GetDouble(14656)));
            WriteBytes(session.Table007[ConstantTable.GetInt32(14664)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14668) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14672)].AlertThreshold[ConstantTable.GetInt32(14676)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14680), (short)ConstantTable.GetInt32(14684)) * ConstantTable.GetDouble(14688)));
            WriteBytes(session.Table011[ConstantTable.GetInt32(14696)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14700) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14704)].AlertThreshold[ConstantTable.GetInt32(14708)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14712), (short)ConstantTable.GetInt32(14716)) * ConstantTable.GetDouble(14720)));
            WriteBytes(session.Table015[ConstantTable.GetInt32(14728)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14732) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14736)].AlertThreshold[ConstantTable.GetInt32(14740)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14744), (short)ConstantTable.GetInt32(14748)) * ConstantTable.GetDouble(14752)));
            WriteBytes(session.Table019[ConstantTable.GetInt32(14760)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14764) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(14768)].AlertThreshold[ConstantTable.GetInt32(14772)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14776), (short)ConstantTable.GetInt32(14780)) * ConstantTable.GetDouble(14784)));
            WriteBytes(session.Table022[ConstantTable.GetInt32(14792)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(14796) != 0)));
            // Second sensor: the same clamp, merge and write steps, using the secondary offsets.
            for (int k = ConstantTable.GetInt32(14800); k < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(14872)].AlertControl); k += ConstantTable.GetInt32(14868))
            {
                if (productInfo.Sensors[ConstantTable.GetInt32(14804)].AlertDelay[k] > (uint)((int)productInfo.MaxReadings - ConstantTable.GetInt32(14808)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14812)].AlertDelay[k] = (ushort)((int)productInfo.MaxReadings - ConstantTable.GetInt32(14816));
                }
                if (productInfo.Sensors[ConstantTable.GetInt32(14820)].AlertThreshold[k] > ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14824), SelectedScale, (short)ConstantTable.GetInt32(14828)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14832)].AlertThreshold[k] = (int)ScaleConversion.ConvertScale((int)UpperTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14836), SelectedScale, (short)ConstantTable.GetInt32(14840));
                }
                if (productInfo.Sensors[ConstantTable.GetInt32(14844)].AlertThreshold[k] < ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14848), SelectedScale, (short)ConstantTable.GetInt32(14852)))
                {
                    productInfo.Sensors[ConstantTable.GetInt32(14856)].AlertThreshold[k] = (int)ScaleConversion.ConvertScale((int)LowerTempLimit, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(14860), SelectedScale, (short)ConstantTable.GetInt32(14864));
                }
            }
            for (int l = ConstantTable.GetInt32(14876); l < (int)AlertControlArrayLength.GetLength(productInfo.Sensors[ConstantTable.GetInt32(14892)].AlertControl); l += ConstantTable.GetInt32(14888))
            {
                // Applies the same masked OR as for the first sensor, so existing control bits are
                // kept.
                productInfo.Sensors[ConstantTable.GetInt32(14880)].AlertControl[l] |= handle.Product.Sensors[ConstantTable.GetInt32(14884)].AlertControl[l] & aLERT_CONTROL;
            }
            SetByte(session.Table023[ConstantTable.GetInt32(14896)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14900)].AlertControl[ConstantTable.GetInt32(14904)]);
            SetByte(session.Table027[ConstantTable.GetInt32(14908)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14912)].AlertControl[ConstantTable.GetInt32(14916)]);
            SetByte(session.SecondaryAlertControl2[ConstantTable.GetInt32(14920)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14924)].AlertControl[ConstantTable.GetInt32(14928)]);
            SetByte(session.SecondaryAlertControl3[ConstantTable.GetInt32(14932)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14936)].AlertControl[ConstantTable.GetInt32(14940)]);
            SetByte(session.SecondaryAlertControl4[ConstantTable.GetInt32(14944)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14948)].AlertControl[ConstantTable.GetInt32(14952)]);
            SetByte(session.SecondaryAlertControl5[ConstantTable.GetInt32(14956)], (byte)productInfo.Sensors[ConstantTable.GetInt32(14960)].AlertControl[ConstantTable.GetInt32(14964)]);
            WriteBytes(session.Table024[ConstantTable.GetInt32(14968)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14972)].AlertDelay[ConstantTable.GetInt32(14976)], ConstantTable.GetInt32(14980) != 0)));
            WriteBytes(session.Table028[ConstantTable.GetInt32(14984)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(14988)].AlertDelay[ConstantTable.GetInt32(14992)], ConstantTable.GetInt32(14996) != 0)));
            WriteBytes(session.SecondaryAlertDelay2[ConstantTable.GetInt32(15000)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(15004)].AlertDelay[ConstantTable.GetInt32(15008)], ConstantTable.GetInt32(15012) != 0)));
            WriteBytes(session.SecondaryAlertDelay3[ConstantTable.GetInt32(15016)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(15020)].AlertDelay[ConstantTable.GetInt32(15024)], ConstantTable.GetInt32(15028) != 0)));
            WriteBytes(session.SecondaryAlertDelay4[ConstantTable.GetInt32(15032)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(15036)].AlertDelay[ConstantTable.GetInt32(15040)], ConstantTable.GetInt32(15044) != 0)));
            WriteBytes(session.SecondaryAlertDelay5[ConstantTable.GetInt32(15048)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(productInfo.Sensors[ConstantTable.GetInt32(15052)].AlertDelay[ConstantTable.GetInt32(15056)], ConstantTable.GetInt32(15060) != 0)));
            // Secondary thresholds go through the same conversion, scaling and truncation as the
            // primary ones.
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15064)].AlertThreshold[ConstantTable.GetInt32(15068)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15072), (short)ConstantTable.GetInt32(15076)) * ConstantTable.GetDouble(15080)));
            WriteBytes(session.Table025[ConstantTable.GetInt32(15088)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15092) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15096)].AlertThreshold[ConstantTable.GetInt32(15100)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15104), (short)ConstantTable.GetInt32(15108)) * ConstantTable.GetDouble(15112)));
            WriteBytes(session.Table029[ConstantTable.GetInt32(15120)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15124) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15128)].AlertThreshold[ConstantTable.GetInt32(15132)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15136), (short)ConstantTable.GetInt32(15140)) * ConstantTable.GetDouble(15144)));
            WriteBytes(session.SecondaryAlertThreshold2[ConstantTable.GetInt32(15152)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15156) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15160)].AlertThreshold[ConstantTable.GetInt32(15164)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15168), (short)ConstantTable.GetInt32(15172)) * ConstantTable.GetDouble(15176)));
            WriteBytes(session.SecondaryAlertThreshold3[ConstantTable.GetInt32(15184)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15188) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15192)].AlertThreshold[ConstantTable.GetInt32(15196)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15200), (short)ConstantTable.GetInt32(15204)) * ConstantTable.GetDouble(15208)));
            WriteBytes(session.SecondaryAlertThreshold4[ConstantTable.GetInt32(15216)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15220) != 0)));
            num = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt32(15224)].AlertThreshold[ConstantTable.GetInt32(15228)], SelectedScale, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(15232), (short)ConstantTable.GetInt32(15236)) * ConstantTable.GetDouble(15240)));
            WriteBytes(session.SecondaryAlertThreshold5[ConstantTable.GetInt32(15248)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(num, ConstantTable.GetInt32(15252) != 0)));
            // The calibration date is updated only after every alert field has been written, with
            // a ConstantTable boolean.
            UpdateCalibratedOnDate(session, productInfo, ConstantTable.GetInt32(15256) != 0);
        }

        /// <summary>
        /// Returns a fixed answer from ConstantTable.
        /// </summary>
        protected override bool IsSynchronized()
        {
            return ConstantTable.GetInt32(15260) != 0;
        }
    }
}
