/*
 * Reads and writes one device's memory image to fill a DraveFen ProductInfo: battery state, start
 * limits, alert settings, start time and check bytes. It then writes changed settings back through
 * SetByte, WriteBytes and WriteUShort. Every address is taken from a TableInitializer array, and
 * every threshold, flag and fixed result comes from ConstantTable or StringTable. Data comes from
 * RawData, or from AccumulatedData when floatData is true. For the battery, UpdateProductInfo gets
 * a voltage from CalibrateValue, then a level from GetMaxPayloadSize, which uses GetBaseTime and
 * CalculateTemperatureLoss. BuildReadCommand yields the bytes behind the check bytes, so any write
 * inside that range must be followed by new check bytes, as SendProductInfo does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    // Device specific handling of the product information, battery values and alert settings.
    internal abstract class ProductInfoReader : BranchInstruction
    {
        // This constructor only initializes the class.
        protected ProductInfoReader()
        {
        }

        // This method sets the device specific limits.
        protected sealed override void InitializeDevice()
        {
            // Six device limits are read from ConstantTable and narrowed by the casts.
            // PopulateProductInfo later copies these fields into the ProductInfo it fills, so it
            // reports whatever values were stored here.
            MinLogInterval = (uint)ConstantTable.GetInt(65372);
            MaxLogInterval = (uint)ConstantTable.GetInt(65376);
            MaxRecordDelay = (uint)ConstantTable.GetInt(65380);
            PasswordBytes = (ushort)ConstantTable.GetInt(65384);
            UserInfoBytes = (ushort)ConstantTable.GetInt(65388);
            ChannelInfoBytes = (ushort)ConstantTable.GetInt(65392);

            // Only the one DeviceID equal to this table value gets the first buffer size; every
            // other device ID gets the second.
            if ((int)DeviceID == ConstantTable.GetInt(65396))
            {
                MaxBuffer = (uint)ConstantTable.GetInt(65400);
            }
            else
            {
                MaxBuffer = (uint)ConstantTable.GetInt(65404);
            }
        }

        /// <summary>
        /// Gives a fixed answer, a ConstantTable entry tested for nonzero, and reads nothing from
        /// the device or the session.
        /// </summary>
        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt(65408) != 0;
        }

        // This method calculates the battery percentage
        protected override ushort GetMaxPayloadSize(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            double calcT = ConstantTable.GetDouble(65412);

            // Two BatteryDateAddress entries give the start and length of the slice. It is read as
            // a UInt32 and turned into a date by DecodeDate; a result of DateTime.MinValue is
            // handled further down as having no battery date.
            DateTime batteryDate = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(session.BatteryDateAddress[ConstantTable.GetInt(65420)],
                session.BatteryDateAddress[ConstantTable.GetInt(65424)], RawData)));

            // The stored battery byte is scaled by a table factor. Convert.ToUInt16 throws
            // OverflowException if the product exceeds 65535.
            ushort battery = Convert.ToUInt16(RawData[Convert.ToInt32(session.BatteryLevelAddress[ConstantTable.GetInt(65428)])] * ConstantTable.GetInt(65432));

            // Fallback for a zero stored level. It applies only when the current time, the voltage
            // and the battery date all pass their checks against dates parsed from StringTable.
            // DateTime.Parse reads those strings with the current culture and throws
            // FormatException if one cannot be parsed. SendProductInfo repeats this same chain of
            // tests with the same strings.
            if (TimeComparer.Invoke(DateTime.Now, DateTime.Parse(StringTable.GetString(10175))))
            {
                if (battery == 0)
                {
                    if (productInfo.BatteryVoltage > ConstantTable.GetInt(65436))
                    {
                        if (DateBefore.Invoke(batteryDate, DateTime.Parse(StringTable.GetString(10214))))
                        {
                            if (TimeComparer.Invoke(batteryDate, DateTime.Parse(StringTable.GetString(10253))))
                            {
                                // The substitute level depends only on DeviceID: one table value
                                // for the matching ID and another for every other ID.
                                battery = (ushort)((int)DeviceID == ConstantTable.GetInt(65440) ? ConstantTable.GetInt(65448) :
                                    ConstantTable.GetInt(65444));
                            }
                        }
                    }
                }
            }

            // A level that is still zero returns a fixed value at once. This also means battery is
            // nonzero below, which the fallback at the next check relies on.
            if (battery == 0)
            {
                return (ushort)ConstantTable.GetInt(65452);
            }
            // The used-capacity byte is scaled the same way as the level but with its own factor,
            // and it becomes the denominator of the final ratio.
            ushort usedBattery = Convert.ToUInt16(RawData[Convert.ToInt32(session.BatteryUsedAddress[ConstantTable.GetInt(65456)])] * ConstantTable.GetInt(65460));
            // For FormatVersion 0, a zero byte or the sentinel value, usedBattery takes the level
            // itself. Since battery is nonzero here, the division further down never divides by
            // zero. With no losses the ratio then starts at exactly 1.
            if (FormatVersion == 0 || usedBattery == 0 || usedBattery == ConstantTable.GetInt(65464))
            {
                usedBattery = battery;
            }
            // GetBaseTime returns a decoded, derived or current time, or DateTime.MinValue when
            // the stored date does not decode either way.
            DateTime startTime = GetBaseTime(session);

            // When either date is DateTime.MinValue, the date-based formula is skipped and the
            // level is chosen from voltage bands alone.
            if (DateEquality.Invoke(batteryDate, DateTime.MinValue) || DateEquality.Invoke(startTime, DateTime.MinValue))
            {
                // Only newer formats of one DeviceModel use this two-way split. Note that it uses
                // >=, while the general ladder below uses strict >.
                if (FormatVersion > ConstantTable.GetInt(65468))
                {
                    if ((int)DeviceModel == ConstantTable.GetInt(65472))
                    {
                        if (productInfo.BatteryVoltage >= ConstantTable.GetInt(65476))
                        {
                            return (ushort)ConstantTable.GetInt(65480);
                        }
                        return (ushort)ConstantTable.GetInt(65484);
                    }
                }
                // The ladder is checked top-down and the first threshold the voltage exceeds
                // decides the result. A voltage at or below every threshold falls through to the
                // last value.
                if (productInfo.BatteryVoltage > ConstantTable.GetInt(65488))
                {
                    return (ushort)ConstantTable.GetInt(65492);
                }
                if (productInfo.BatteryVoltage > ConstantTable.GetInt(65496))
                {
                    return (ushort)ConstantTable.GetInt(65500);
                }
                if (productInfo.BatteryVoltage > ConstantTable.GetInt(65504))
                {
                    return (ushort)ConstantTable.GetInt(65508);
                }
                if (productInfo.BatteryVoltage > ConstantTable.GetInt(65512))
                {
                    return (ushort)ConstantTable.GetInt(65516);
                }
                return (ushort)ConstantTable.GetInt(65520);
            }

            // When both dates are real and TimeComparer holds for (startTime, batteryDate),
            // startTime is replaced by batteryDate. The usage span below is then measured from the
            // battery date.
            if (DateTimeComparer.NotEqual(batteryDate, DateTime.MinValue))
            {
                if (DateTimeComparer.NotEqual(startTime, DateTime.MinValue))
                {
                    if (TimeComparer.Invoke(startTime, batteryDate))
                    {
                        startTime = batteryDate;
                    }
                }
            }

            // Calculate the loss since the battery date
            double daysLoss = TimeSpanCalculator.Invoke(productInfo.Downloaded, batteryDate).TotalDays * ConstantTable.GetDouble(65524);

            // usedCA keeps its table default unless startTime differs from DateTime.Now. Otherwise
            // it becomes the days between Downloaded and startTime times a per-day factor.
            double usedCA = ConstantTable.GetDouble(65532);
            if (DateTimeComparer.NotEqual(startTime, DateTime.Now))
            {
                usedCA = TimeSpanCalculator.Invoke(productInfo.Downloaded, startTime).TotalDays * ConstantTable.GetDouble(65540);
            }

            // Temperature loss is added only for one ProductID with a FormatVersion above a
            // threshold, and only when a start time is known.
            if (DateTimeComparer.NotEqual(startTime, DateTime.MinValue))
            {
                if (ProductID == ConstantTable.GetInt(65548))
                {
                    if (FormatVersion > ConstantTable.GetInt(65552))
                    {
                        usedCA += CalculateTemperatureLoss(session, productInfo);
                    }
                }
            }

            // Result = factor × (battery − daysLoss − usedCA) / usedBattery, rounded to a
            // table-given number of digits. For example, battery 90, usedBattery 90, daysLoss 5
            // and usedCA 3 give 82/90 ≈ 0.911 before the factor. Math.Round throws
            // ArgumentOutOfRangeException unless the digits are 0 to 15.
            calcT = Math.Round(ConstantTable.GetDouble(65556) * (battery - daysLoss - usedCA) / usedBattery, ConstantTable.GetInt(65564));
            // A result below the floor, for example from losses larger than the level, is replaced
            // by a fixed value, so the later conversion stays within range.
            if (calcT < ConstantTable.GetDouble(65568))
            {
                calcT = ConstantTable.GetDouble(65576);
            }

            // Only this date-based path of GetMaxPayloadSize sets BattCapLossCalculated; the early
            // returns leave it unchanged. CalculateTemperatureLoss can also set it.
            BattCapLossCalculated = ConstantTable.GetInt(65584) != 0;    //Flag battery capacity loss has been calculated

            // Convert.ToUInt16(double) rounds to the nearest integer, with ties going to the even
            // one, and throws if the scaled value is outside 0 to 65535.
            return Convert.ToUInt16(calcT * ConstantTable.GetDouble(65588));
        }

        // This method interpolates the battery voltage.
        protected override ushort CalibrateValue(TableInitializer session)
        {
            // Two calibration bytes are each divided by a table scale. The voltage is then factor
            // × (a − v1) / (b − v2), a linear interpolation. OnProductInfoReceived uses the same
            // shape with a byte read live from the device.
            double v1 = Convert.ToDouble(CalibrationBytes[ConstantTable.GetInt(65596)]) / ConstantTable.GetDouble(65600);
            double v2 = Convert.ToDouble(CalibrationBytes[ConstantTable.GetInt(65608)]) / ConstantTable.GetDouble(65612);
            ushort used = Convert.ToUInt16(ConstantTable.GetDouble(65620) * (ConstantTable.GetDouble(65628) - v1) / (ConstantTable.GetDouble(65636) - v2));
            return used;
        }

        // This method collects the configuration bytes.
        internal override List<byte> BuildReadCommand(TableInitializer session, bool floatData = false)
        {
            // BuildReadCommand returns the header slice followed by the configuration slice. This
            // byte order is the input to ComputeCheckBytes for IsValidResponse, GetPayload,
            // GetPayload2 and SendProductInfo, so changing either range or their order changes
            // every check byte.
            List<byte> values = new List<byte>();
            List<byte> src;

            uint start = session.HeaderAddress[ConstantTable.GetInt(65644)];
            uint length = session.HeaderAddress[ConstantTable.GetInt(65648)];

            // floatData chooses the buffer: AccumulatedData when true, RawData otherwise. The
            // second slice makes the same choice inline.
            if (floatData)
            {
                src = AccumulatedData;
            }
            else
            {
                src = RawData;
            }
            values.AddRange(SliceBuffer(start, length, src));
            // The configuration length is ConfigEnd − ConfigStart + ConfigEnd, using three
            // separately indexed address entries. The start is the first ConfigStartAddress entry
            // used.
            values.AddRange(SliceBuffer(session.ConfigStartAddress[ConstantTable.GetInt(65652)], session.ConfigEndAddress[ConstantTable.GetInt(65656)] -
                session.ConfigStartAddress[ConstantTable.GetInt(65660)] + session.ConfigEndAddress[ConstantTable.GetInt(65664)], floatData ? AccumulatedData : RawData));
            return values;
        }

        // This method checks if the downloaded check bytes are the same as the calculated values
        protected override bool IsValidResponse(TableInitializer session)
        {
            // The check bytes are recomputed over the current configuration bytes. Both stored
            // bytes must match their computed partners for the first result; any mismatch returns
            // the second table value.
            byte[] cmp = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetInt(65668) != 0).ToArray());
            if (RawData[Convert.ToInt32(session.CheckByteAddress[ConstantTable.GetInt(65672)])] == cmp[ConstantTable.GetInt(65676)])
            {
                // The second stored check byte sits at a table offset from the first
                // CheckByteAddress entry, not at an address of its own.
                if (RawData[Convert.ToInt32(session.CheckByteAddress[ConstantTable.GetInt(65680)] + (uint)ConstantTable.GetInt(65684))] == cmp[ConstantTable.GetInt(65688)])
                {
                    return ConstantTable.GetInt(65692) != 0;
                }
            }
            return ConstantTable.GetInt(65696) != 0;
        }

        // This method returns the stored and the calculated check bytes.
        internal override List<byte> GetPayload2(TableInitializer session)
        {
            // The list holds the two stored check bytes first, then every computed byte, so a
            // caller can compare stored and computed values side by side.
            List<byte> values = new List<byte>(ConstantTable.GetInt(65700));

            values.Add(RawData[Convert.ToInt32(session.CheckByteAddress[ConstantTable.GetInt(65704)])]);
            values.Add(RawData[Convert.ToInt32(session.CheckByteAddress[ConstantTable.GetInt(65708)]) + ConstantTable.GetInt(65712)]);
            byte[] dts = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetInt(65716) != 0).ToArray());
            values.AddRange(dts);
            return values;
        }

        // This method determines the value from the start options.
        protected override byte ReadNextByte(TableInitializer session)
        {
            // The start-options byte is split into parts by SplitIntoBytes and one part is
            // selected. Only a part equal to the table value yields the first result.
            byte startMethod = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(session.StartOptionsAddress[ConstantTable.GetInt(65720)])])[ConstantTable.GetInt(65724)];
            if (startMethod == ConstantTable.GetInt(65728))
            {
                return (byte)ConstantTable.GetInt(65732);
            }
            return (byte)ConstantTable.GetInt(65736);
        }

        /// <summary>
        /// Gives a fixed answer from ConstantTable and does not read the device state.
        /// </summary>
        internal override bool IsMeasuring()
        {
            return ConstantTable.GetInt(65740) != 0;
        }

        // This method checks the number of starts against the allowed starts.
        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES CheckStartLimit(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // numberOfStarts comes from the handle's product, while startCount and maxStarts are
            // decoded from RawData.
            uint numberOfStarts = handle.Product.NumberOfStarts;
            uint startCount = ByteUtilities.BytesToUInt32(SliceBuffer(session.StartCountAddress[ConstantTable.GetInt(65744)],
                session.StartCountAddress[ConstantTable.GetInt(65748)], RawData));
            uint maxStarts = ByteUtilities.BytesToUInt32(SliceBuffer(session.MaxStartsAddress[ConstantTable.GetInt(65752)],
                session.MaxStartsAddress[ConstantTable.GetInt(65756)], RawData));

            if (numberOfStarts > (uint)ConstantTable.GetInt(65760))
            {
                // Only when maxStarts equals a sentinel and no start has been counted is
                // AllowRestricted written to the shared DeviceSettings2.Instance. Other code
                // reading that singleton sees the new value.
                if ((int)maxStarts == ConstantTable.GetInt(65764) && startCount == 0)
                {
                    bool allowRestricted = ConstantTable.GetInt(65768) != 0;
                    DeviceSettings2.Instance.AllowRestricted = allowRestricted;
                    if (allowRestricted)
                    {
                        // When restricted starts are allowed, the start-count byte is written to
                        // the image and the local startCount is updated too, so the limit test
                        // below uses the new count.
                        SetByte(session.StartCountAddress[ConstantTable.GetInt(65772)], (byte)ConstantTable.GetInt(65776));
                        startCount = (uint)ConstantTable.GetInt(65780);
                    }
                }
            }

            // The limit is enforced only when maxStarts exceeds a threshold. For example,
            // startCount 2 and maxStarts 5 give the first code for 7 or more starts and the second
            // for 6. The result is also kept in the ErrorCode field.
            if (maxStarts > (uint)ConstantTable.GetInt(65784) && numberOfStarts >= startCount + maxStarts)
            {
                ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(65788);
            }
            else
            {
                ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(65792);
            }
            return (ErrorCode);
        }

        // This method checks if the device is authorized to start.
        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES CheckDeviceSupport(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // The control address is read once with a table command byte. On any result other than
            // SUCCESS, handle.ErrorDetails is set from StringTable, and the code is stored in
            // ErrorCode as well as returned.
            ErrorCode = ReadSingle(handle.Channel, (byte)ConstantTable.GetInt(65796), session.ControlAddress[ConstantTable.GetInt(65800)]);
            if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
            {
                handle.ErrorDetails = StringTable.GetString(11013);
            }
            return (ErrorCode);
        }

        // This method calculates the loss by counting the time the device spends outside the desired range
        private double CalculateTemperatureLoss(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // The loss stays at its table start value unless NumOfReadings exceeds a threshold.
            // The loop, though, is bounded by Readings.Count and steps through it with a table
            // stride.
            double loss = ConstantTable.GetDouble(65804);
            double temperature = ConstantTable.GetDouble(65812);

            if (productInfo.NumOfReadings > (uint)ConstantTable.GetInt(65820))
            {
                double limit = ConstantTable.GetDouble(65824);
                for (int pos = ConstantTable.GetInt(65832); pos < productInfo.Readings.Count; pos += ConstantTable.GetInt(65860))
                {
                    // Each sampled reading is converted from the first sensor's MeasurementUnits
                    // to a fixed scale, so it can be compared against the fixed limit.
                    temperature = ScaleConversion.ConvertScale(productInfo.Readings[pos].Reading[ConstantTable.GetInt(65836)],
                        productInfo.Sensors[ConstantTable.GetInt(65840)].MeasurementUnits, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(65844),
                        (short)ConstantTable.GetInt(65848));
                    // Only readings below the limit add loss, weighted by how far below and by
                    // LogInterval over a divisor. A reading 2 units below, with LogInterval equal
                    // to the divisor, adds 2.
                    if (temperature < limit)
                    {
                        loss += (limit - temperature) * (productInfo.LogInterval / ConstantTable.GetDouble(65852));
                    }
                }
                // The summed loss is scaled once and BattCapLossCalculated is set. Both
                // GetMaxPayloadSize and SendProductInfo then subtract or add this value.
                loss = ConstantTable.GetDouble(65864) * loss;

                BattCapLossCalculated = ConstantTable.GetInt(65872) != 0;    //Flag battery capacity loss has been calculated
            }

            return loss;
        }

        // This method returns the start time of the device
        internal override DateTime GetBaseTime(TableInitializer session)
        {
            // A zero start-time field means no start date was written. The time is then derived
            // from the running-time counter, or DateTime.Now is used.
            if (ByteUtilities.BytesToUInt32(SliceBuffer(session.StartTimeAddress[ConstantTable.GetInt(65876)],
                session.StartTimeAddress[ConstantTable.GetInt(65880)], RawData)) == 0)
            {
                if (ControlFlags.HasFlag((SwitchFlags)ConstantTable.GetInt(65884)))
                {
                    // The derived time is ProtocolTimings.BaseTimestamp plus the running seconds,
                    // plus a TimeSpan of table hours, table minutes and SecondsOffset seconds. It
                    // is used only when the control flag, revision and data offset all pass.
                    if (RevisionMajor > ConstantTable.GetInt(65888) && DataOffsetA > (uint)ConstantTable.GetInt(65892))
                    {
                        DateTime date = DateMath.Invoke(ProtocolTimings.BaseTimestamp, TimeSpan.FromSeconds(ByteUtilities.BytesToUInt32(SliceBuffer(
                            session.RunningTimeAddress[ConstantTable.GetInt(65896)], session.RunningTimeAddress[ConstantTable.GetInt(65900)], RawData))));
                        date = DateMath.Invoke(date, new TimeSpan(ConstantTable.GetInt(65904), ConstantTable.GetInt(65908), SecondsOffset));
                        return date;
                    }
                }
                return (DateTime.Now);
            }

            DateTime startTime = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(session.StartTimeAddress[ConstantTable.GetInt(65912)],
                session.StartTimeAddress[ConstantTable.GetInt(65916)], RawData)));
            // When the field does not decode to a date, the same bytes are reversed and decoded
            // again, which accepts the other byte order. The reversed result may itself be
            // DateTime.MinValue.
            if (DateEquality.Invoke(startTime, DateTime.MinValue))
            {
                return (DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(session.StartTimeAddress[ConstantTable.GetInt(65920)],
                    session.StartTimeAddress[ConstantTable.GetInt(65924)], RawData)))));
            }
            return (startTime);
        }

        // This method reads the alert limits of the sensor
        internal override void ReadSensorData(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
            // The raw ADC alert values are stored unchanged in a LogEntries entry. OnLogOpened
            // writes these fields with values from LogEntries EncodeValue.
            LogEntries[ConstantTable.GetInt(65928)].LowerAlertADC =
                (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAdcAddress[ConstantTable.GetInt(65932)],
                    session.LowerAlertAdcAddress[ConstantTable.GetInt(65936)], RawData));
            LogEntries[ConstantTable.GetInt(65940)].UpperAlertADC =
                (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAdcAddress[ConstantTable.GetInt(65944)],
                    session.UpperAlertAdcAddress[ConstantTable.GetInt(65948)], RawData));

            // Each 32-bit field is narrowed to 16 bits with Convert.ToUInt16, which throws above
            // 65535, then read as signed so negative limits survive. OnLogOpened writes them with
            // the matching short-to-ushort step.
            short top = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAddress[ConstantTable.GetInt(65952)],
                session.UpperAlertAddress[ConstantTable.GetInt(65956)], RawData))));
            short bottom = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAddress[ConstantTable.GetInt(65960)],
                session.LowerAlertAddress[ConstantTable.GetInt(65964)], RawData))));

            // The signed value is divided by a table scale and converted between two fixed scales.
            // This reverses the multiply-and-convert done for highAlert and lowAlert in
            // OnLogOpened.
            sensor.UpperAlert = ScaleConversion.ConvertScale(top / ConstantTable.GetDouble(65968),
                (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(65976), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(65980), (short)ConstantTable.GetInt(65984));
            sensor.LowerAlert = ScaleConversion.ConvertScale(bottom / ConstantTable.GetDouble(65988),
                (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(65996), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(66000), (short)ConstantTable.GetInt(66004));
        }

        // Return the check bytes of the configuration
        internal override byte[] GetPayload(TableInitializer session)
        {
            // Computes check bytes over the same BuildReadCommand bytes as IsValidResponse,
            // without comparing them to the stored ones.
            return ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetInt(66008) != 0).ToArray());
        }

        // This method builds the status header for the downloaded readings
        internal override bool EncodeBranch(PortDriver driver, TableInitializer session, bool checkReadings = false)
        {
            // ByteTable is rebuilt from scratch. Filler bytes are added up to the status header
            // address so that read bytes land at their device offsets, which HasPendingData relies
            // on when it indexes ByteTable with ReadingsInfoAddress.
            ByteTable.Clear();
            for (int i = ConstantTable.GetInt(66012); i < session.StatusHeaderAddress[ConstantTable.GetInt(66024)]; i += ConstantTable.GetInt(66020))
            {
                ByteTable.Add((byte)ConstantTable.GetInt(66016));
            }

            if (!checkReadings)
            {
                // The normal path reads from the status header through the end of the readings
                // info, with the length given as address + size − header start. A shorter result
                // returns the failure value.
                ByteTable.AddRange(driver.ReadData(session.StatusHeaderAddress[ConstantTable.GetInt(66028)],
                    (ushort)(session.ReadingsInfoAddress[ConstantTable.GetInt(66032)] + session.ReadingsInfoAddress[ConstantTable.GetInt(66036)] -
                    session.StatusHeaderAddress[ConstantTable.GetInt(66040)]),
                    (StepCode)ConstantTable.GetInt(66044), (byte)ConstantTable.GetInt(66048), (ushort)ConstantTable.GetInt(66052)));

                if (ByteTable.Count < session.ReadingsInfoAddress[ConstantTable.GetInt(66056)] + session.ReadingsInfoAddress[ConstantTable.GetInt(66060)])
                {
                    return ConstantTable.GetInt(66064) != 0;
                }
            }
            else
            {
                // The checkReadings path reads several fixed blocks instead. Filler is placed
                // between them so each block still starts at its own offset, and a total shorter
                // than the table minimum fails.
                ByteTable.AddRange(driver.ReadData(session.StatusHeaderAddress[ConstantTable.GetInt(66068)], (uint)ConstantTable.GetInt(66072),
                    (StepCode)ConstantTable.GetInt(66076), (byte)ConstantTable.GetInt(66080), (ushort)ConstantTable.GetInt(66084)));

                for (int i = ConstantTable.GetInt(66088); i < session.ControlAddress[ConstantTable.GetInt(66100)]; i += ConstantTable.GetInt(66096))
                {
                    ByteTable.Add((byte)ConstantTable.GetInt(66092));
                }

                ByteTable.AddRange(driver.ReadData(session.ControlAddress[ConstantTable.GetInt(66104)], (uint)ConstantTable.GetInt(66108),
                    (StepCode)ConstantTable.GetInt(66112), (byte)ConstantTable.GetInt(66116), (ushort)ConstantTable.GetInt(66120)));

                for (int i = ConstantTable.GetInt(66124); i < ConstantTable.GetInt(66136); i += ConstantTable.GetInt(66132))
                {
                    ByteTable.Add((byte)ConstantTable.GetInt(66128));
                }

                ByteTable.AddRange(driver.ReadData((uint)ConstantTable.GetInt(66140), (uint)ConstantTable.GetInt(66144),
                    (StepCode)ConstantTable.GetInt(66148), (byte)ConstantTable.GetInt(66152), (ushort)ConstantTable.GetInt(66156)));

                for (int i = ConstantTable.GetInt(66160); i < ConstantTable.GetInt(66172); i += ConstantTable.GetInt(66168))
                {
                    ByteTable.Add((byte)ConstantTable.GetInt(66164));
                }

                ByteTable.AddRange(driver.ReadData((uint)ConstantTable.GetInt(66176), (uint)ConstantTable.GetInt(66180),
                    (StepCode)ConstantTable.GetInt(66184), (byte)ConstantTable.GetInt(66188), (ushort)ConstantTable.GetInt(66192)));

                if (ByteTable.Count < ConstantTable.GetInt(66196))
                {
                    return ConstantTable.GetInt(66200) != 0;
                }
            }

            return ConstantTable.GetInt(66204) != 0;
        }

        // This method sets the sensor flags from the alert settings
        internal override void UpdateSensor(ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
        {
            // Only when ErrorCode equals the table value are SensorFlags reset; otherwise the
            // existing flags are kept. The base flags are then always added.
            if ((int)ErrorCode == ConstantTable.GetInt(66208))
            {
                sensor.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66212);
            }
            sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)(ConstantTable.GetInt(66216) | ConstantTable.GetInt(66220) | ConstantTable.GetInt(66224));

            // Each AlertControl bit maps to one sensor flag, and the fifth test is inverted.
            // OnLogOpened applies the reverse mapping when writing, so the two tables must change
            // together.
            if (AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66228)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66232);
            }
            if (AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66236)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66240);
            }
            if (AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66244)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66248);
            }
            if (AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66252)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66256);
            }
            if (!AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66260)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66264);
            }
            if (AlertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66268)))
            {
                sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66272);
            }
            // The delay flag is added only when the chosen flag is set and both the consecutive
            // and non-consecutive delays are nonzero.
            if (sensor.SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66276)))
            {
                if (sensor.ConsecutiveAlertDelay != 0)
                {
                    if (sensor.NonConsecutiveAlertDelay != 0)
                    {
                        sensor.SensorFlags |= (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66280);
                    }
                }
            }
            // AlarmFlags is replaced, not ORed, when the status bit is set; otherwise it keeps its
            // previous value.
            if (AlertStatus.HasFlag((global::Calibration.ControlFlags)ConstantTable.GetInt(66284)))
            {
                sensor.AlarmFlags = (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)ConstantTable.GetInt(66288);
            }
        }

        // This method returns the start method in the device itself.
        internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
        {
            // The start method depends only on RevisionMajor: one table value above the threshold,
            // another otherwise.
            if (RevisionMajor > ConstantTable.GetInt(66292))
            {
                return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(66296);
            }
            return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(66300);
        }

        protected override bool HasPendingData(TableInitializer session)
        {
            // Newer revisions check a bit of the ByteTable byte at the readings-info address.
            // ByteTable must already hold that index from EncodeBranch, or the List indexer throws
            // ArgumentOutOfRangeException.
            if (RevisionMajor > ConstantTable.GetInt(66304))
            {
                if (ByteUtilities.CheckBit(ByteTable[Convert.ToInt32(session.ReadingsInfoAddress[ConstantTable.GetInt(66308)])], ConstantTable.GetInt(66312)))
                {
                    return ConstantTable.GetInt(66316) != 0;
                }
            }
            return ConstantTable.GetInt(66320) != 0;
        }

        // This method reads the battery voltage from the device before allowing a start.
        protected override void OnProductInfoReceived(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // Only the given major and minor revision and DeviceModel send a four-byte command.
            // After a Thread.Sleep that blocks the caller, the result is read back.
            if (RevisionMajor > ConstantTable.GetInt(66324))
            {
                if (RevisionMinor > ConstantTable.GetInt(66328))
                {
                    if ((int)DeviceModel == ConstantTable.GetInt(66332))
                    {
                        List<byte> src = new List<byte>() { (byte)ConstantTable.GetInt(66336), (byte)ConstantTable.GetInt(66340),
                            (byte)ConstantTable.GetInt(66344), (byte)ConstantTable.GetInt(66348) };
                        // A failed write leaves its code in ErrorCode and returns without touching
                        // productInfo.
                        ErrorCode = ReadBlock(handle.Channel, src, session.Values[ConstantTable.GetInt(66352)]);
                        if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                        {
                            return;
                        }
                        System.Threading.Thread.Sleep(ConstantTable.GetInt(66356));
                        src.Clear();
                        src.AddRange(handle.Channel.ReadData(session.Values[ConstantTable.GetInt(66360)], (uint)ConstantTable.GetInt(66364),
                            (StepCode)ConstantTable.GetInt(66368), (byte)ConstantTable.GetInt(66372), (ushort)ConstantTable.GetInt(66376)));
                        // A short read returns quietly, with ErrorCode still at the write's
                        // success code.
                        if (src.Count < ConstantTable.GetInt(66380))
                        {
                            return;
                        }
                        // The interpolation has the same form as CalibrateValue, but the second
                        // byte comes from the fresh read instead of CalibrationBytes.
                        double remainingCapacity = Convert.ToDouble(CalibrationBytes[ConstantTable.GetInt(66384)]) / ConstantTable.GetDouble(66388);
                        double thisCapacity = Convert.ToDouble(src[ConstantTable.GetInt(66396)]) / ConstantTable.GetDouble(66400);
                        // Interpolate data value for remaining usage
                        productInfo.BatteryVoltage = Convert.ToUInt16(ConstantTable.GetDouble(66408) * (ConstantTable.GetDouble(66416) - remainingCapacity) /
                            (ConstantTable.GetDouble(66424) - thisCapacity));
                        // Below the threshold, Battery is forced to a table value regardless of
                        // any earlier estimate.
                        if (productInfo.BatteryVoltage < ConstantTable.GetInt(66432))
                        {
                            productInfo.Battery = (ushort)ConstantTable.GetInt(66436);
                        }
                    }
                }
            }
        }

        // This method collects the battery and alert bytes.
        internal override List<byte> ParseResponse(TableInitializer session, bool floatData = false, List<byte> buffer = null)
        {
            // The battery and alert bytes are gathered as four slices in a fixed order: battery
            // level to first reading, the battery date, alert control to header, and extra start
            // to battery life. Each length is an end address minus a start address.
            List<byte> values = new List<byte>();
            List<byte> src;

            // The first slice runs from the battery-level address up to the first reading.
            uint start = session.BatteryLevelAddress[ConstantTable.GetInt(66440)];
            uint length = session.FirstReadingAddress[ConstantTable.GetInt(66444)] -
                session.BatteryLevelAddress[ConstantTable.GetInt(66448)];

            if (floatData)
            {
                src = AccumulatedData;
            }
            else
            {
                src = RawData;
            }
            values.AddRange(SliceBuffer(start, length, src));

            values.AddRange(SliceBuffer(session.BatteryDateAddress[ConstantTable.GetInt(66452)], session.BatteryDateEndAddress[ConstantTable.GetInt(66456)] -
                session.BatteryDateAddress[ConstantTable.GetInt(66460)], floatData ? AccumulatedData : RawData));
            values.AddRange(SliceBuffer(session.AlertControlAddress[ConstantTable.GetInt(66464)], session.HeaderAddress[ConstantTable.GetInt(66468)] -
                session.AlertControlAddress[ConstantTable.GetInt(66472)], floatData ? AccumulatedData : RawData));
            values.AddRange(SliceBuffer(session.ExtraStartAddress[ConstantTable.GetInt(66476)], session.BatteryLifeAddress[ConstantTable.GetInt(66480)] -
                session.ExtraStartAddress[ConstantTable.GetInt(66484)], floatData ? AccumulatedData : RawData));
            return values;
        }

        // This method writes the battery values and the start information.
        internal override void SendProductInfo(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, bool allowDuplicate = false)
        {
            // The stored level is scaled as in GetMaxPayloadSize, and BatteryControlAddress gives
            // the flag byte that enables temperature correction below.
            double tempLoss = RawData[Convert.ToInt32(session.BatteryLevelAddress[ConstantTable.GetInt(66488)])] * ConstantTable.GetInt(66492);
            byte useBatteryCalc = RawData[Convert.ToInt32(session.BatteryControlAddress[ConstantTable.GetInt(66496)])];
            DateTime batteryDate = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(session.BatteryDateAddress[ConstantTable.GetInt(66500)],
                session.BatteryDateAddress[ConstantTable.GetInt(66504)], RawData)));
            // The start time is replaced by the battery date exactly as in GetMaxPayloadSize, so
            // both methods measure usage over the same span.
            DateTime startTime = GetBaseTime(session);
            if (DateTimeComparer.NotEqual(batteryDate, DateTime.MinValue))
            {
                if (DateTimeComparer.NotEqual(startTime, DateTime.MinValue))
                {
                    if (TimeComparer.Invoke(startTime, batteryDate))
                    {
                        startTime = batteryDate;
                    }
                }
            }

            // The day count uses UTC now, while the start times written below use local
            // DateTime.Now.
            DateTime unitTime = DateTime.Now.ToUniversalTime();

            byte timeLife = (byte)ConstantTable.GetInt(66508);
            double timeLoss = ConstantTable.GetDouble(66512);

            if (tempLoss != ConstantTable.GetDouble(66520))
            {
                if (DateBefore.Invoke(startTime, DateTime.MinValue))
                {
                    // Convert.ToInt32 rounds the day count to the nearest whole day, with ties
                    // going to the even one. timeLoss = level − perDay × days; with level 80, a
                    // factor of 0.1 and 100 days it is 70.
                    int numOfDays = Convert.ToInt32(TimeSpanCalculator.Invoke(unitTime, startTime).TotalDays);
                    timeLoss = tempLoss - ConstantTable.GetDouble(66528) * numOfDays;

                    // A negative remainder is clamped before dividing, so the byte conversion gets
                    // a non-negative value.
                    if (timeLoss < ConstantTable.GetDouble(66536))
                    {
                        timeLoss = ConstantTable.GetDouble(66544);
                    }
                    // Convert.ToByte throws OverflowException if the rounded quotient exceeds 255.
                    timeLife = Convert.ToByte(Math.Round(timeLoss / ConstantTable.GetDouble(66552)));

                    // For one ProductID, with the battery-control byte above a threshold,
                    // temperature loss is subtracted as well. The life byte is then recomputed
                    // with its own floor.
                    if (ProductID == ConstantTable.GetInt(66560) && useBatteryCalc > ConstantTable.GetInt(66564))
                    {
                        timeLoss -= CalculateTemperatureLoss(session, productInfo);
                        timeLife = (byte)(timeLoss < ConstantTable.GetDouble(66568) ? ConstantTable.GetDouble(66584) :
                            Math.Round(timeLoss / ConstantTable.GetDouble(66576)));
                    }

                    // The life byte overwrites the battery-level byte that tempLoss was read from.
                    SetByte(session.BatteryLevelAddress[ConstantTable.GetInt(66592)], timeLife);

                    ushort battery = Convert.ToUInt16(RawData[Convert.ToInt32(session.BatteryUsedAddress[ConstantTable.GetInt(66596)])] * ConstantTable.GetInt(66600));
                    // When the used byte is zero or the sentinel, it is seeded from the level.
                    // Both check bytes are then recomputed after that write, so IsValidResponse
                    // still matches the changed image.
                    if (battery == 0 || battery == ConstantTable.GetInt(66604))
                    {
                        SetByte(session.BatteryUsedAddress[ConstantTable.GetInt(66608)], (byte)(tempLoss / ConstantTable.GetDouble(66612)));
                        byte[] dts = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetInt(66620) != 0).ToArray());
                        SetByte(session.CheckByteAddress[ConstantTable.GetInt(66624)], dts[ConstantTable.GetInt(66628)]);
                        SetByte(session.CheckByteAddress[ConstantTable.GetInt(66632)] + (uint)ConstantTable.GetInt(66636),
                            dts[ConstantTable.GetInt(66640)]);
                    }
                    // The current local date is written as the start time unless the start method
                    // equals the table value or allowDuplicate is set; in that case a fixed 16-bit
                    // value is written instead.
                    if ((int)productInfo.StartMethod != ConstantTable.GetInt(66644) && !allowDuplicate)
                    {
                        WriteBytes(session.StartTimeAddress[ConstantTable.GetInt(66648)], EncodeDate(DateTime.Now));
                    }
                    else
                    {
                        WriteUShort(session.StartTimeAddress[ConstantTable.GetInt(66652)],
                            (ushort)ConstantTable.GetInt(66656), ConstantTable.GetInt(66660) != 0);
                    }
                    // The battery-life field is rewritten from ReadUInt16. The return keeps the
                    // fallback below from running after a successful update.
                    WriteUShort(session.BatteryLifeAddress[ConstantTable.GetInt(66664)], ReadUInt16(session, ConstantTable.GetInt(66668) != 0),
                        ConstantTable.GetInt(66672) != 0);
                    return;
                }
            }

            // The fallback uses the same StringTable dates and test order as GetMaxPayloadSize,
            // but writes the substitute level into the image instead of returning it.
            if (TimeComparer.Invoke(DateTime.Now, DateTime.Parse(StringTable.GetString(10175))))
            {
                if (tempLoss == ConstantTable.GetDouble(66676))
                {
                    if (productInfo.BatteryVoltage > ConstantTable.GetInt(66684))
                    {
                        if (DateBefore.Invoke(batteryDate, DateTime.Parse(StringTable.GetString(10214))))
                        {
                            if (TimeComparer.Invoke(batteryDate, DateTime.Parse(StringTable.GetString(10253))))
                            {
                                SetByte(session.BatteryLevelAddress[ConstantTable.GetInt(66688)],
                                    (byte)((int)DeviceID == ConstantTable.GetInt(66692) ? ConstantTable.GetInt(66700) : ConstantTable.GetInt(66696)));
                            }
                        }
                    }
                }
            }
        }

        // This virtual method is called when the object is created to initialize the values
        protected override void PopulateProductInfo(ref DraveFen.SDK.DraveFenIO.ProductInfo info)
        {
            // Defaults for a device that has not been read yet: RevisionMajor is reset and one
            // sensor is built from table values. Its rated and limit ranges both come from
            // UpperTempLimit and LowerTempLimit.
            RevisionMajor = (ushort)ConstantTable.GetInt(66704);

            DraveFen.SDK.DraveFenIO.ProductSensor sensor = new DraveFen.SDK.DraveFenIO.ProductSensor();

            sensor.DeviceType = (DraveFen.SDK.DraveFenIO.SENSOR_TYPE)ConstantTable.GetInt(66708);
            sensor.Identifier = (ushort)ConstantTable.GetInt(66712);
            sensor.NumDecimalPoints = (short)ConstantTable.GetInt(66716);
            sensor.MaxConsecAlertDelay = (ushort)ConstantTable.GetInt(66720);
            sensor.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetInt(66724);
            sensor.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(66728);
            sensor.UpperRated = (int)UpperTempLimit;
            sensor.LowerRated = (int)LowerTempLimit;
            sensor.UpperLimit = (int)UpperTempLimit;
            sensor.LowerLimit = (int)LowerTempLimit;
            sensor.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66732);
            sensor.UpperAlert = ConstantTable.GetDouble(66736);
            sensor.LowerAlert = ConstantTable.GetDouble(66744);
            sensor.CalibratedOn = DateTime.MinValue;
            sensor.CalInstallKey = (byte)ConstantTable.GetInt(66752);

            // Any existing sensors are replaced by this single sensor.
            info.Sensors.Clear();
            info.Sensors.Add(sensor);
            info.DeviceType = DeviceID;
            info.DeviceModel = DeviceModel;
            info.ProductID = ProductName;
            info.MaxChannelInfo = ChannelInfoBytes;
            info.MaxUserInfo = UserInfoBytes;
            info.MaxPassword = PasswordBytes;
            info.MaxDurationLimit = (uint)ConstantTable.GetInt(66756);
            info.MaxStartDelay = (uint)ConstantTable.GetInt(66760);
            info.MinLogInterval = MinLogInterval;
            info.MaxLogInterval = MaxLogInterval;
            info.MaxRecordDelay = MaxRecordDelay;
            // MaxReadings = LogBufferSize − (LogBufferSize × a / b + c), using integer division.
            // With a buffer of 1000, a = 1, b = 10 and c = 2, it gives 1000 − 102 = 898.
            info.MaxReadings = LogBufferSize - (Convert.ToUInt32((uint)((int)LogBufferSize * ConstantTable.GetInt(66764)) / (uint)ConstantTable.GetInt(66768)) +
                (uint)ConstantTable.GetInt(66772));
            info.NumReadingsConfig = (uint)ConstantTable.GetInt(66776);
            info.MaxNumberSensors = (ushort)ConstantTable.GetInt(66780);
            info.Battery = (ushort)ConstantTable.GetInt(66784);
            info.BatteryVoltage = (ushort)ConstantTable.GetInt(66788);
            info.DaysRemainLife = ConstantTable.GetInt(66792);
            info.Version = StringTable.GetString(11086);
            info.LogInterval = (uint)ConstantTable.GetInt(66796);
            info.StartMethod = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(66800);
            info.StartMethodSupported = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(66804);
            info.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(66808);
            info.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(66812);

            // ApplyReadingsConfig runs last, so it sees, and may adjust, every default set above.
            ApplyReadingsConfig(ref info);
        }

        // This method sets the transfer sizes
        internal override void ResetLimits()
        {
            // Both transfer sizes are reset to fixed table values, whatever values were negotiated
            // before.
            MaxTransmit = (byte)ConstantTable.GetInt(66816);
            MaxReceive = (byte)ConstantTable.GetInt(66820);
        }

        // This method writes the start time before the transfer when none is stored.
        protected override void OnBeforeTransfer(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // This check reads AccumulatedData, not RawData. A start field that is zero or the
            // sentinel gets the current local date, unless the start method equals the excluded
            // value.
            uint startInfo = ByteUtilities.BytesToUInt32(SliceBuffer(session.StartTimeAddress[ConstantTable.GetInt(66824)],
                session.StartTimeAddress[ConstantTable.GetInt(66828)], AccumulatedData));
            if (startInfo == 0 || (int)startInfo == ConstantTable.GetInt(66832))
            {
                if ((int)productInfo.StartMethod != ConstantTable.GetInt(66836))
                {
                    WriteBytes(session.StartTimeAddress[ConstantTable.GetInt(66840)], EncodeDate(DateTime.Now));
                }
            }
        }

        // This method writes the alert settings of the sensor.
        protected override void OnLogOpened(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // The alert-control byte is rebuilt from the first sensor's flags, starting from a
            // table base. This is the reverse of the mapping in UpdateSensor, including the
            // inverted fifth test.
            OptionFlags alertControl = (OptionFlags)ConstantTable.GetInt(66844);

            if (productInfo.Sensors[ConstantTable.GetInt(66848)].SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66852)))
            {
                alertControl |= (OptionFlags)ConstantTable.GetInt(66856);
            }
            if (productInfo.Sensors[ConstantTable.GetInt(66860)].SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66864)))
            {
                alertControl |= (OptionFlags)ConstantTable.GetInt(66868);
            }
            if (productInfo.Sensors[ConstantTable.GetInt(66872)].SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66876)))
            {
                alertControl |= (OptionFlags)ConstantTable.GetInt(66880);
            }
            if (!productInfo.Sensors[ConstantTable.GetInt(66884)].SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66888)))
            {
                alertControl |= (OptionFlags)ConstantTable.GetInt(66892);
            }
            if (productInfo.Sensors[ConstantTable.GetInt(66896)].SensorFlags.HasFlag((DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(66900)))
            {
                alertControl |= (OptionFlags)ConstantTable.GetInt(66904);
            }
            // When exactly one of the two flags is set, the format decides the outcome: one
            // FormatVersion writes the battery-control byte, and older formats add one of two
            // further flags depending on a third.
            if (alertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66908)) != alertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66912)))
            {
                if (FormatVersion == ConstantTable.GetInt(66916))
                {
                    SetByte(session.BatteryControlAddress[ConstantTable.GetInt(66920)], (byte)ConstantTable.GetInt(66924));
                }
                else if (FormatVersion < ConstantTable.GetInt(66928))
                {
                    if (alertControl.HasFlag((OptionFlags)ConstantTable.GetInt(66932)))
                    {
                        alertControl |= (OptionFlags)ConstantTable.GetInt(66936);
                    }
                    else
                    {
                        alertControl |= (OptionFlags)ConstantTable.GetInt(66940);
                    }
                }
            }
            // Only one byte of the 32-bit flag value, chosen by index and byte order from the
            // table, is written.
            SetByte(session.AlertControlAddress[ConstantTable.GetInt(66944)],
                ByteUtilities.ToBytes((uint)alertControl, ConstantTable.GetInt(66948) != 0)[ConstantTable.GetInt(66952)]);
            // A zero consecutive delay is filled from the non-consecutive delay. This changes the
            // caller's sensor before both delays are written.
            if (productInfo.Sensors[ConstantTable.GetInt(66956)].ConsecutiveAlertDelay == 0)
            {
                productInfo.Sensors[ConstantTable.GetInt(66960)].ConsecutiveAlertDelay =
                    productInfo.Sensors[ConstantTable.GetInt(66964)].NonConsecutiveAlertDelay;
            }
            // Only one byte of each delay is written, so higher bytes of a larger delay are not
            // stored.
            SetByte(session.ConsecutiveDelayAddress[ConstantTable.GetInt(66968)],
                ByteUtilities.ToBytes(productInfo.Sensors[ConstantTable.GetInt(66972)].ConsecutiveAlertDelay, ConstantTable.GetInt(66976) != 0)[ConstantTable.GetInt(66980)]);
            SetByte(session.NonConsecutiveDelayAddress[ConstantTable.GetInt(66984)],
                ByteUtilities.ToBytes(productInfo.Sensors[ConstantTable.GetInt(66988)].NonConsecutiveAlertDelay, ConstantTable.GetInt(66992) != 0)[ConstantTable.GetInt(66996)]);
            ushort upperTemp = (ushort)ConstantTable.GetInt(67000), lowerTemp = (ushort)ConstantTable.GetInt(67004),
                highAlert = (ushort)ConstantTable.GetInt(67008), lowAlert = (ushort)ConstantTable.GetInt(67012);
            // The ADC limits are encoded by the LogEntries entry in the sensor's own units.
            // ReadSensorData reads them back unchanged.
            upperTemp = LogEntries[ConstantTable.GetInt(67016)].EncodeValue(productInfo.Sensors[ConstantTable.GetInt(67020)].UpperAlert,
                productInfo.Sensors[ConstantTable.GetInt(67024)].MeasurementUnits);
            lowerTemp = LogEntries[ConstantTable.GetInt(67028)].EncodeValue(productInfo.Sensors[ConstantTable.GetInt(67032)].LowerAlert,
                productInfo.Sensors[ConstantTable.GetInt(67036)].MeasurementUnits);

            // The alert is converted to a fixed scale and multiplied by a factor. The cast to
            // short drops the fraction, and ShortToUShort keeps the bit pattern so negative limits
            // can be stored.
            highAlert = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt(67040)].UpperAlert,
                productInfo.Sensors[ConstantTable.GetInt(67044)].MeasurementUnits, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(67048),
                (short)ConstantTable.GetInt(67052)) * ConstantTable.GetDouble(67056)));
            lowAlert = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.Sensors[ConstantTable.GetInt(67064)].LowerAlert,
                productInfo.Sensors[ConstantTable.GetInt(67068)].MeasurementUnits, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(67072),
                (short)ConstantTable.GetInt(67076)) * ConstantTable.GetDouble(67080)));

            WriteUShort(session.UpperAlertAdcAddress[ConstantTable.GetInt(67088)], upperTemp, ConstantTable.GetInt(67092) != 0);
            WriteUShort(session.LowerAlertAdcAddress[ConstantTable.GetInt(67096)], lowerTemp, ConstantTable.GetInt(67100) != 0);
            WriteUShort(session.UpperAlertAddress[ConstantTable.GetInt(67104)], highAlert, ConstantTable.GetInt(67108) != 0);
            WriteUShort(session.LowerAlertAddress[ConstantTable.GetInt(67112)], lowAlert, ConstantTable.GetInt(67116) != 0);

            // The calibration date is updated only after all four alert fields are written.
            UpdateCalibratedOnDate(session, productInfo, ConstantTable.GetInt(67120) != 0);
        }

        // This method reads the device status.
        internal override DraveFen.SDK.DraveFenIO.ERROR_CODES ReadErrorCode(PortDriver driver, TableInitializer session)
        {
            // Reads one byte at the readings-info address with a table command byte and returns
            // the result without storing it in ErrorCode.
            DraveFen.SDK.DraveFenIO.ERROR_CODES ret = ReadSingle(driver, (byte)ConstantTable.GetInt(67124),
                session.ReadingsInfoAddress[ConstantTable.GetInt(67128)]);
            return ret;
        }

        // This method handles all Device Specific battery values.
        protected override void UpdateProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // If either UStatus permission is present, the battery values come from fixed values,
            // which also set an extra flag, or from ReadBatteryInfo. Nothing is computed from the
            // image in that case.
            if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt(67132)) || UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt(67136)))
            {
                if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt(67140)))
                {
                    productInfo.Battery = (ushort)ConstantTable.GetInt(67144);
                    productInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(67148);
                    productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(67152);
                }
                else
                {
                    ReadBatteryInfo(ref productInfo);
                }
            }
            else
            {
                // Voltage must be set before the level, because GetMaxPayloadSize reads
                // productInfo.BatteryVoltage for its fallback, its voltage bands and its model
                // split.
                productInfo.BatteryVoltage = CalibrateValue(session);
                productInfo.Battery = GetMaxPayloadSize(session, productInfo);

                // Newer formats of one DeviceModel override the level whenever the voltage is low.
                // Other devices override it only when the level exceeds a threshold.
                if (FormatVersion > ConstantTable.GetInt(67156) && (int)DeviceModel == ConstantTable.GetInt(67160))
                {
                    if (productInfo.BatteryVoltage < ConstantTable.GetInt(67164))
                    {
                        productInfo.Battery = (ushort)ConstantTable.GetInt(67168);
                    }
                }
                else
                {
                    if (productInfo.Battery > ConstantTable.GetInt(67172))
                    {
                        if (productInfo.BatteryVoltage < ConstantTable.GetInt(67176))
                        {
                            productInfo.Battery = (ushort)ConstantTable.GetInt(67180);
                        }
                    }
                }
                // The last low-voltage check runs for every computed path, so it wins over any
                // level set above.
                if (productInfo.BatteryVoltage < ConstantTable.GetInt(67184))
                {
                    productInfo.Battery = (ushort)ConstantTable.GetInt(67188);
                }
            }
        }

        // This method handles all Device Specific data values.
        protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ParseProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, List<byte> buffer)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES ecc = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(67192);

            // Two DeviceIDs get an extra DataFlags bit. It stays in the field and later controls
            // the start-limit flags below.
            if ((int)DeviceID == ConstantTable.GetInt(67196) || (int)DeviceID == ConstantTable.GetInt(67200))
            {
                DataFlags |= (DraveFen.SDK.DraveFenIO.DATA_FLAGS)ConstantTable.GetInt(67204);
            }

            // ExtraFlags is reset here, so any flags added earlier by UpdateProductInfo are lost
            // unless that runs later.
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(67208);
            if (FormatVersion == ConstantTable.GetInt(67212))
            {
                productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(67216);
            }

            if (FormatVersion == ConstantTable.GetInt(67220))
            {
                productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(67224);
            }

            productInfo.DaysRemainLife = EstimateBatteryLife(session, productInfo);

            if (DataFlags.HasFlag((DraveFen.SDK.DraveFenIO.DATA_FLAGS)ConstantTable.GetInt(67228)))
            {
                if (productInfo.NumberOfStarts != 0)
                {
                    // Once NumberOfStarts reaches MaxStartsConfig, a zero start count adds one
                    // flag and a nonzero count adds two others combined.
                    if (productInfo.NumberOfStarts >= productInfo.MaxStartsConfig)
                    {
                        if (ByteUtilities.BytesToUInt32(SliceBuffer(session.StartCountAddress[ConstantTable.GetInt(67232)],
                            session.StartCountAddress[ConstantTable.GetInt(67236)], RawData)) == 0)
                        {
                            productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(67240);
                        }
                        else
                        {
                            productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)(ConstantTable.GetInt(67244) | ConstantTable.GetInt(67248));
                        }
                    }
                }
            }
            // Validate's result is what gets returned; ReadProductSensor is still called after it,
            // whatever that result is.
            ecc = Validate(session);
            ReadProductSensor(session, ref productInfo, ConstantTable.GetInt(67252));

            return ecc;
        }

        internal override bool IsFlagSet(byte oldFormat)
        {
            // Gives a fixed answer; the byte argument is ignored.
            return ConstantTable.GetInt(67256) != 0;
        }

        internal override bool IsErrorByte(byte oldFormat)
        {
            // Gives a fixed answer; the byte argument is ignored.
            return ConstantTable.GetInt(67260) != 0;
        }

        internal override bool IsAckByte(byte oldFormat)
        {
            // For two ProductIDs, whether the byte exceeds a threshold is turned into 1 or 0 and
            // compared with a table value. Every other product gets a fixed answer.
            if (ProductID == ConstantTable.GetInt(67264))
            {
                return (oldFormat > ConstantTable.GetInt(67268) ? 1 : 0) == ConstantTable.GetInt(67272);
            }
            if (ProductID == ConstantTable.GetInt(67276))
            {
                return (oldFormat > ConstantTable.GetInt(67280) ? 1 : 0) == ConstantTable.GetInt(67284);
            }
            return ConstantTable.GetInt(67288) != 0;
        }

        internal override bool IsEndByte(byte oldFormat)
        {
            // Gives a fixed answer; the byte argument is ignored.
            return ConstantTable.GetInt(67292) != 0;
        }
    }
}
