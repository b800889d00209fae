/*
 * Estimates a battery level from a raw device image and writes it back into that image, sends one
 * command and polls for its echo, and fills a product description from table values and class
 * limits. SendProductInfo reads RawData through the address tables on the TableInitializer, checks
 * two timestamp fields, scales elapsed days by a stored factor and stores the results with SetByte
 * and WriteUShort. SendCommandWithRetry writes one request over the handle's channel, then reads
 * until the device echoes the command or the attempts run out. PopulateProductInfo replaces the
 * sensor list with one entry and ends by calling ApplyReadingsConfig.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Works on RawData in place, so every SetByte and WriteUShort here changes the image that
        /// later reads in this method and other callers see.
        /// </summary>
        internal override void SendProductInfo(TableInitializer BaseDevice, DraveFen.SDK.DraveFenIO.ProductInfo MyProductInfo, bool forReadingRecord = false)
        {
            // Both readings are a raw byte times a table factor, and Convert.ToUInt16 throws
            // OverflowException if that product does not fit in a ushort.
            ushort Vref = System.Convert.ToUInt16(RawData[System.Convert.ToInt32(BaseDevice.StatusAddresses[ConstantTable.GetInt(26500)])] * ConstantTable.GetInt(26504));

            ushort VIbat = System.Convert.ToUInt16(RawData[System.Convert.ToInt32(BaseDevice.BatteryAddresses[ConstantTable.GetInt(26508)])] * ConstantTable.GetInt(26512));

            // A battery reading of zero, or one equal to a second table value, is replaced by
            // Vref, and the image is repaired to match: the battery byte is rewritten and two
            // check bytes are recomputed.
            if ((VIbat == 0) || (VIbat == ConstantTable.GetInt(26516)))
            {
                if (Vref != 0)
                {
                    VIbat = Vref;
                    // The divisor undoes the scaling above with integer division, and the byte
                    // cast keeps only the low eight bits of the quotient.
                    SetByte(BaseDevice.BatteryAddresses[ConstantTable.GetInt(26520)], (byte)(Vref / ConstantTable.GetInt(26524)));

                    // The check bytes come from BuildReadCommand's output, and two of them are
                    // stored at checksum addresses, the second shifted by a table offset.
                    byte[] BatVolts = ByteUtilities.ComputeCheckBytes(BuildReadCommand(BaseDevice, ConstantTable.GetInt(26528) != 0).ToArray());
                    SetByte(BaseDevice.ChecksumAddresses[ConstantTable.GetInt(26532)], BatVolts[ConstantTable.GetInt(26536)]);
                    SetByte(BaseDevice.ChecksumAddresses[ConstantTable.GetInt(26540)] + (uint)ConstantTable.GetInt(26544), BatVolts[ConstantTable.GetInt(26548)]);
                }
            }

            // The first timestamp field is byte-reversed before it is decoded, but the fallback
            // field on the next branch is not, so the two fields are read in opposite byte orders.
            DateTime Last = DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(BaseDevice.TimeAddresses[ConstantTable.GetInt(26552)], BaseDevice.TimeAddresses[ConstantTable.GetInt(26556)], RawData))));

            // A timestamp is rejected if it equals DateTime.MinValue, falls before now shifted by
            // a table number of days, or is flagged by TimeComparer against
            // ProtocolTimings.BaseTimestamp. If the fallback fails the same test, the method
            // returns with at most the battery and checksum bytes changed.
            if (DateEquality.Invoke(Last, DateTime.MinValue) || (DateBefore.Invoke(Last, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(26560)))) || TimeComparer.Invoke(Last, ProtocolTimings.BaseTimestamp)))
                Last = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(BaseDevice.TimeAddresses[ConstantTable.GetInt(26568)], BaseDevice.TimeAddresses[ConstantTable.GetInt(26572)], RawData)));

            if (DateEquality.Invoke(Last, DateTime.MinValue) || (DateBefore.Invoke(Last, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(26576)))) || TimeComparer.Invoke(Last, ProtocolTimings.BaseTimestamp)))
                return;

            // Two table values mark the factor as unset and get a default in its place. Any other
            // raw value is divided down to the working scale.
            double TempFactor = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(BaseDevice.FactorAddresses[ConstantTable.GetInt(26584)], BaseDevice.FactorAddresses[ConstantTable.GetInt(26588)], RawData)));

            if ((TempFactor == ConstantTable.GetDouble(26592)) || (TempFactor == ConstantTable.GetDouble(26600)))
                TempFactor = ConstantTable.GetDouble(26608);
            else
                TempFactor /= ConstantTable.GetDouble(26616);

            // GetBaseTime supplies the start point. When both dates are set and TimeComparer flags
            // the start against Last, Last is used as the start instead.
            DateTime LastMissionTime = GetBaseTime(BaseDevice);
            if (DateTimeComparer.NotEqual(Last, DateTime.MinValue) && DateTimeComparer.NotEqual(LastMissionTime, DateTime.MinValue))
            {
                if (TimeComparer.Invoke(LastMissionTime, Last))
                    LastMissionTime = Last;
            }
            // The days in the span that TimeSpanCalculator gives for now and LastMissionTime are
            // multiplied by TempFactor. For example, 30.5 days with a factor of 0.2 gives 6.1.
            double BatteryPower = TimeSpanCalculator.Invoke(DateTime.UtcNow, LastMissionTime).TotalDays * TempFactor;

            byte BatteryReading = (byte)ConstantTable.GetInt(26632);
            double BatteryPercent = ConstantTable.GetDouble(26636);
            // The status byte is written only when VIbat is nonzero and DateBefore holds for
            // LastMissionTime against MinValue. Otherwise the status byte is left as it was.
            if (VIbat != 0)
            {
                if (DateBefore.Invoke(LastMissionTime, DateTime.MinValue))
                {
                    // For example, VIbat 300 minus 6.1 gives 293.9. A result below the table floor
                    // is clamped, then divided and rounded; Math.Round sends midpoints to the even
                    // number, and Convert.ToByte throws if the quotient rounds above 255.
                    BatteryPercent = (VIbat - BatteryPower);
                    if (BatteryPercent < ConstantTable.GetDouble(26644))
                        BatteryPercent = ConstantTable.GetDouble(26652);

                    BatteryReading = System.Convert.ToByte(Math.Round(BatteryPercent / ConstantTable.GetDouble(26660)));
                    // For two DeviceID values, the capacity loss from CalculateCapacityLoss is
                    // also taken off. The reading is then recomputed, with a table value used
                    // instead of the quotient when the percent drops below the threshold.
                    if (((int)DeviceID == ConstantTable.GetInt(26668)) || ((int)DeviceID == ConstantTable.GetInt(26672)))
                    {
                        BatteryPercent -= CalculateCapacityLoss(BaseDevice, MyProductInfo);
                        BatteryReading = (byte)(BatteryPercent < ConstantTable.GetDouble(26676) ? ConstantTable.GetDouble(26692) : Math.Round(BatteryPercent / ConstantTable.GetDouble(26684)));
                    }

                    SetByte(BaseDevice.StatusAddresses[ConstantTable.GetInt(26700)], BatteryReading);
                }
            }

            // These two writes run on every path that passes the timestamp checks: a fixed life
            // value, and the ushort that ReadUInt16 returns, copied to the capacity address.
            WriteUShort(BaseDevice.LifeAddresses[ConstantTable.GetInt(26704)], (ushort)ConstantTable.GetInt(26708), ConstantTable.GetInt(26712) != 0);
            WriteUShort(BaseDevice.CapacityAddresses[ConstantTable.GetInt(26716)], ReadUInt16(BaseDevice, ConstantTable.GetInt(26720) != 0), ConstantTable.GetInt(26724) != 0);
        }

        /// <summary>
        /// The payload starts as four table bytes and the leading argument bytes are copied over
        /// it, so an index of four or more makes the indexer throw ArgumentOutOfRangeException. A
        /// retryDelay of zero takes a table default.
        /// </summary>
        protected DraveFen.SDK.DraveFenIO.ERROR_CODES SendCommandWithRetry(byte command, ref List<byte> arguments, TableInitializer session, DraveFen.SDK.DraveFenIO.DraveFenHandle handle, short retryDelay)
        {
            List<byte> payload = new List<byte>() { (byte)ConstantTable.GetInt(26728), (byte)ConstantTable.GetInt(26732), (byte)ConstantTable.GetInt(26736), (byte)ConstantTable.GetInt(26740) };

            for (int index = ConstantTable.GetInt(26744); index < arguments.Count; index += ConstantTable.GetInt(26748))
                payload[index] = arguments[index];

            if (retryDelay == 0)
                retryDelay = (short)ConstantTable.GetInt(26752);

            // The request is nine bytes: the command, a table byte, the four payload bytes and
            // three more table bytes.
            List<byte> request = new List<byte>() { command, (byte)ConstantTable.GetInt(26756), payload[ConstantTable.GetInt(26760)], payload[ConstantTable.GetInt(26764)], payload[ConstantTable.GetInt(26768)], payload[ConstantTable.GetInt(26772)], (byte)ConstantTable.GetInt(26776), (byte)ConstantTable.GetInt(26780), (byte)ConstantTable.GetInt(26784) };
            bool acknowledged = (byte)ConstantTable.GetInt(26788) != 0;
            short attempts = (short)ConstantTable.GetInt(26792);

            // Any non-default write code is returned at once, with no polling.
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = handle.Channel.WriteData(session.Values[ConstantTable.GetInt(26796)], request, (RecordKind)ConstantTable.GetInt(26800), (ushort)ConstantTable.GetInt(26804));
            if (result != default(DraveFen.SDK.DraveFenIO.ERROR_CODES))
                return result;

            // Because acknowledged is seeded from the table, a nonzero seed skips polling. A
            // response that is too short or echoes another command still uses up an attempt.
            while (!acknowledged && attempts < ConstantTable.GetInt(26864))
            {
                Thread.Sleep(retryDelay);
                List<byte> response = handle.Channel.ReadData(session.Values[ConstantTable.GetInt(26808)], (uint)ConstantTable.GetInt(26812), (StepCode)ConstantTable.GetInt(26816), (byte)ConstantTable.GetInt(26820), (ushort)ConstantTable.GetInt(26824));

                if (response.Count > ConstantTable.GetInt(26828))
                {
                    if (response[ConstantTable.GetInt(26832)] == command)
                    {
                        acknowledged = (byte)ConstantTable.GetInt(26836) != 0;
                        // A nonzero status byte in a matching response ends the call with a table
                        // error code. Otherwise the response bytes, shifted by a table offset,
                        // overwrite the local payload.
                        if (response[ConstantTable.GetInt(26840)] != 0)
                            return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt(26844);

                        for (int index = ConstantTable.GetInt(26848); index < payload.Count; index += ConstantTable.GetInt(26856))
                            payload[index] = response[index + ConstantTable.GetInt(26852)];
                    }
                }

                attempts = (short)(attempts + ConstantTable.GetInt(26860));
            }

            // On acknowledgement the write result is returned, which is the default code;
            // otherwise DEVICE_REFUSES.
            return acknowledged ? result : DraveFen.SDK.DraveFenIO.ERROR_CODES.DEVICE_REFUSES;
        }

        /// <summary>
        /// Fills currentInfo from table values and this class's properties. ApplyReadingsConfig
        /// runs last, after every field here is set.
        /// </summary>
        protected override void PopulateProductInfo(ref DraveFen.SDK.DraveFenIO.ProductInfo currentInfo)
        {
            DraveFen.SDK.DraveFenIO.ProductSensor pInfo = new DraveFen.SDK.DraveFenIO.ProductSensor();
            pInfo.DeviceType = (DraveFen.SDK.DraveFenIO.SENSOR_TYPE)ConstantTable.GetInt(26868);
            pInfo.Identifier = (ushort)ConstantTable.GetInt(26872);
            pInfo.NumDecimalPoints = (short)ConstantTable.GetInt(26876);
            pInfo.MaxConsecAlertDelay = (ushort)ConstantTable.GetInt(26880);
            pInfo.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetInt(26884);
            pInfo.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt(26888);

            // The int casts truncate toward zero, so 85.9 becomes 85 and -40.5 becomes -40. Rated
            // and limit ranges get the same pair.
            pInfo.UpperRated = (int)UpperTempLimit;
            pInfo.LowerRated = (int)LowerTempLimit;
            pInfo.UpperLimit = (int)UpperTempLimit;
            pInfo.LowerLimit = (int)LowerTempLimit;
            
            pInfo.SensorFlags = (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)ConstantTable.GetInt(26892);

            // Clearing first leaves exactly one sensor, whatever the list held before.
            currentInfo.Sensors.Clear();
            currentInfo.Sensors.Add(pInfo);

            currentInfo.DeviceType = DeviceID;
            currentInfo.DeviceModel = DeviceModel;
            currentInfo.ProductID = ProductName;
            currentInfo.MaxChannelInfo = ChannelInfoBytes;
            currentInfo.MaxUserInfo = UserInfoBytes;
            currentInfo.MaxPassword = PasswordBytes;
            currentInfo.MaxDurationLimit = (uint)ConstantTable.GetInt(26896);
            currentInfo.MaxStartDelay = (uint)ConstantTable.GetInt(26900);
            currentInfo.MinLogInterval = MinLogInterval;
            currentInfo.MaxLogInterval = MaxLogInterval;
            currentInfo.MaxRecordDelay = MaxRecordDelay;
            // A table amount is held back from MaxBuffer before it is reported as MaxReadings.
            currentInfo.MaxReadings = MaxBuffer - (uint)ConstantTable.GetInt(26904);
            currentInfo.NumReadingsConfig = (uint)ConstantTable.GetInt(26908);
            currentInfo.MaxNumberSensors = (ushort)ConstantTable.GetInt(26912);
            currentInfo.Battery = (ushort)ConstantTable.GetInt(26916);
            currentInfo.BatteryVoltage = (ushort)ConstantTable.GetInt(26920);
            currentInfo.DaysRemainLife = ConstantTable.GetInt(26924);
            currentInfo.LogInterval = (uint)ConstantTable.GetInt(26928);
            currentInfo.StartMethod = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(26932);
            currentInfo.StartMethodSupported = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(26936);
            currentInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt(26940);
            currentInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt(26944);

            currentInfo.AlertControl[ConstantTable.GetInt(26948)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt(26952);
            currentInfo.AlertThreshold[ConstantTable.GetInt(26956)] = ConstantTable.GetDouble(26960);
            currentInfo.AlertThreshold[ConstantTable.GetInt(26968)] = ConstantTable.GetDouble(26972);

            // A new PDFInfo replaces any earlier one, so only the three fields below carry values
            // set here.
            currentInfo.PDFInfo = new DraveFen.SDK.DraveFenIO.PDFInfo();
            currentInfo.PDFInfo.FileControl = (DraveFen.SDK.DraveFenIO.USB_FILE_CONTROL)ConstantTable.GetInt(26980);
            currentInfo.PDFInfo.PDFExtraFlags = (DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS)ConstantTable.GetInt(26984);
            currentInfo.PDFInfo.PDFLanguage = (uint)ConstantTable.GetInt(26988);

            ApplyReadingsConfig(ref currentInfo);
        }

        /// <summary>
        /// Puts both transfer sizes back to their table values.
        /// </summary>
        internal override void ResetLimits()
        {
            MaxTransmit = (byte)ConstantTable.GetInt(26992);
            MaxReceive = (byte)ConstantTable.GetInt(26996);
        }
    }
}
