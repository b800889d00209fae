/*
 * Builds and writes a device clock update, and decodes battery, loss, start-time and
 * alert-threshold values from the raw register image. Every decode reads the shared RawData buffer
 * through SliceBuffer, at offsets looked up in DeviceInfo register tables and ConstantTable. The
 * clock update makes up to three writes in order, and each runs only if ErrorCode still holds
 * SUCCESS from the step before. Both alert methods start from a sensor's limits, narrow the alerts
 * using enabled entries in an alert-control array, and finally clamp them back inside the limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// In settings-only mode nothing is written: the time bytes go to NewRegisters and the
        /// existing ErrorCode is returned unchanged. Otherwise ErrorCode ends up holding the result
        /// of the last write attempted.
        /// </summary>
        internal override ERROR_CODES BuildRegisterPacket(TableInitializer DeviceInfo, ProductInfo V, DraveFenHandle handle, bool RetunSettingsOnly = false)
        {
            // The constant only sets the list's initial capacity and does not limit how many bytes
            // it holds.
            var regs = new List<byte>(ConstantTable.GetInt32(21432));

            // Convert.ToByte throws OverflowException outside 0–255, so the year offset constant
            // must keep the current year minus it within byte range.
            regs.Add(Convert.ToByte(DateTime.UtcNow.Year - ConstantTable.GetInt32(21436)));
            regs.Add(Convert.ToByte(DateTime.UtcNow.Month));
            regs.Add(Convert.ToByte(DateTime.UtcNow.Day));
            regs.Add(Convert.ToByte(DateTime.UtcNow.Hour));
            regs.Add(Convert.ToByte(DateTime.UtcNow.Minute));
            regs.Add(Convert.ToByte(DateTime.UtcNow.Second));

            if (!RetunSettingsOnly)
            {
                // The six UTC time bytes are written first, and the result is kept in ErrorCode so
                // that later writes are skipped on failure.
                ErrorCode = handle.Channel.WriteData(DeviceInfo.DateTimeRegister[ConstantTable.GetInt32(21440)], regs, (RecordKind)ConstantTable.GetInt32(21444), (ushort)ConstantTable.GetInt32(21448));

                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // The day-of-week register is written only when the firmware matches one
                    // specific value.
                    if (FirmwareVersion == ConstantTable.GetInt32(21452))
                    {
                        // Write day of week.
                        regs.Clear();
                        // The day is taken from local time, not from UTC like the time bytes
                        // above, so near midnight the two can disagree.
                        int dayofweek = (int)DateTime.Now.DayOfWeek;
                        // .NET reports Sunday as 0, so Sunday is remapped to a table value while
                        // Monday–Saturday go out as 1–6.
                        if (dayofweek == 0)
                        {
                            dayofweek = ConstantTable.GetInt32(21456);
                        }
                        regs.Add((byte)dayofweek);
                        ErrorCode = handle.Channel.WriteData(DeviceInfo.DayOfWeekRegister[ConstantTable.GetInt32(21460)], regs, (RecordKind)ConstantTable.GetInt32(21464), (ushort)ConstantTable.GetInt32(21468));
                    }
                    // This step is also reached when the day-of-week write was skipped; in that
                    // case ErrorCode still holds SUCCESS from the first write.
                    if (ErrorCode == ERROR_CODES.SUCCESS)
                    {
                        regs.Clear();
                        regs.Add((byte)ConstantTable.GetInt32(21472));
                        ErrorCode = handle.Channel.WriteData(DeviceInfo.Values[ConstantTable.GetInt32(21476)], regs, (RecordKind)ConstantTable.GetInt32(21480), (ushort)ConstantTable.GetInt32(21484));
                    }
                }
            }
            else
            {
                // Callers that only want the settings read them from NewRegisters, and no device
                // I/O takes place.
                NewRegisters = regs.ToArray();
            }

            return ErrorCode;
        }

        /// <summary>
        /// Scales one raw byte into a voltage and may cap it when no recent timestamp is stored. It
        /// then raises the voltage to at least a floor and returns it rounded to an int.
        /// </summary>
        protected override int EstimateBatteryLife(TableInitializer DeviceInfo, ProductInfo V)
        {
            // calculate VBatt 
            int Batt_Volts = Convert.ToInt32(RawData[Convert.ToInt32(DeviceInfo.VersionRegister[ConstantTable.GetInt32(21488)])] * ConstantTable.GetInt32(21492));
            double Batt_V = Batt_Volts * V.Battery / ConstantTable.GetDouble(21496) / ConstantTable.GetDouble(21504);

            // The timestamp is first decoded in stored byte order. If that gives DateTime.MinValue
            // or a date before the cutoff, it is decoded again with the bytes reversed, so either
            // byte order is accepted.
            DateTime LastIronBattTime = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21512)], DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21516)], RawData)));
            if (DateEquality.Invoke(LastIronBattTime, DateTime.MinValue) || DateBefore.Invoke(LastIronBattTime, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(21520)))))
            {
                LastIronBattTime = DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21528)], DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21532)], RawData))));
            }

            // If both decodes still give no usable recent date, a voltage above the threshold is
            // replaced by a fixed value.
            if (DateEquality.Invoke(LastIronBattTime, DateTime.MinValue) || DateBefore.Invoke(LastIronBattTime, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(21536)))))
            {
                if (Batt_V > ConstantTable.GetDouble(21544))
                {
                    Batt_V = ConstantTable.GetDouble(21552);
                }
            }

            if (Batt_V < ConstantTable.GetDouble(21560))
            {
                Batt_V = ConstantTable.GetDouble(21568);
            }

            // Convert.ToInt32(double) rounds to the nearest integer and sends ties to the even
            // one, so 2.5 becomes 2 and 3.5 becomes 4.
            return Convert.ToInt32(Batt_V);
        }

        /// <summary>
        /// Returns the starting Loss value unchanged, and leaves BattCapLossCalculated untouched,
        /// unless there are more readings than the threshold. Otherwise it sums, for each sampled
        /// reading below max_Temp, the shortfall weighted by the log interval, then scales the
        /// total. For example, a reading of max_Temp − 3 adds 3 × LogInterval / k, where k is the
        /// divisor constant.
        /// </summary>
        private double CalculateCapacityLoss(TableInitializer DeviceInfo, ProductInfo V)
        {
            double Loss = ConstantTable.GetDouble(21576);
            double low_Temp = ConstantTable.GetDouble(21584);

            if (V.NumOfReadings > (uint)ConstantTable.GetInt32(21592))
            {
                double max_Temp = ConstantTable.GetDouble(21596);
                // The loop is bounded by Readings.Count rather than NumOfReadings, and it steps
                // through the readings at a table-defined stride.
                for (int i = ConstantTable.GetInt32(21604); i < V.Readings.Count; i += ConstantTable.GetInt32(21632))
                {
                    // Each sampled value is converted to a fixed target scale, so readings stored
                    // in different units compare consistently against max_Temp.
                    low_Temp = ScaleConversion.ConvertScale(V.Readings[i].Reading[ConstantTable.GetInt32(21608)], V.Sensors[ConstantTable.GetInt32(21612)].MeasurementUnits, (SENSOR_SCALE)ConstantTable.GetInt32(21616), (short)ConstantTable.GetInt32(21620));

                    if (low_Temp < max_Temp)
                    {
                        Loss = Loss + (max_Temp - low_Temp) * (V.LogInterval / ConstantTable.GetDouble(21624));
                    }
                }
                Loss = ConstantTable.GetDouble(21636) * Loss;
                // The flag is set from whether a table constant is nonzero, not from the sum
                // itself.
                BattCapLossCalculated = ConstantTable.GetInt32(21644) != 0;
            }
            return Loss;
        }

        /// <summary>
        /// Returns MinValue when the stored start time is zero. Otherwise it decodes the start time
        /// byte-reversed and falls back to the timestamp register in stored order. If neither gives
        /// a usable recent date, it returns the local current time.
        /// </summary>
        internal override DateTime GetBaseTime(TableInitializer DeviceInfo)
        {
            // This zero test does not depend on byte order, so the bytes are not reversed before
            // it.
            if (ByteUtilities.BytesToUInt32(SliceBuffer(DeviceInfo.StartTimeRegister[ConstantTable.GetInt32(21648)], DeviceInfo.StartTimeRegister[ConstantTable.GetInt32(21652)], RawData)) == 0u)
            {
                return DateTime.MinValue;
            }

            DateTime dt = DecodeDate(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(DeviceInfo.StartTimeRegister[ConstantTable.GetInt32(21656)], DeviceInfo.StartTimeRegister[ConstantTable.GetInt32(21660)], RawData))));

            if (DateEquality.Invoke(dt, DateTime.MinValue) || DateBefore.Invoke(dt, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(21664)))))
            {
                dt = DecodeDate(ByteUtilities.BytesToUInt32(SliceBuffer(DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21672)], DeviceInfo.TimestampRegister[ConstantTable.GetInt32(21676)], RawData)));
            }

            if (DateEquality.Invoke(dt, DateTime.MinValue) || DateBefore.Invoke(dt, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromDays(ConstantTable.GetDouble(21680)))))
            {
                return DateTime.Now;
            }

            return dt;
        }

        private double ReadRawAlert(uint offset, uint length)
        {
            return ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(offset, length, RawData)))));
        }

        /// <summary>
        /// Newer revisions or firmware walk every alert-control entry, while older ones read
        /// exactly two alerts, one from Table003 and one from Table007. In the older path, if both
        /// entries carry the upper flag, the Table007 value overwrites the Table003 one and
        /// LowerAlert keeps its incoming value.
        /// </summary>
        protected virtual void ApplyAlertLimits(TableInitializer DeviceInfo, ref ProductSensor sensor, ProductInfo V)
        {
            if (RevisionMajor > ConstantTable.GetInt32(21688) || FirmwareVersion > ConstantTable.GetInt32(21692))
            {
                sensor.UpperAlert = sensor.UpperLimit;
                sensor.LowerAlert = sensor.LowerLimit;

                for (int i = ConstantTable.GetInt32(21696); i < (int)AlertControlArrayLength.GetLength(V.AlertControl); i += ConstantTable.GetInt32(21740))
                {
                    if (V.AlertControl[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21700)))
                    {
                        // Each enabled entry's raw value sits at a fixed stride from the Table003
                        // base; with base B and stride s, entry 2 is read at B + 2s.
                        uint offset = (uint)(DeviceInfo.Table003[ConstantTable.GetInt32(21704)] + i * ConstantTable.GetInt32(21708));
                        double alert = ReadRawAlert(offset, DeviceInfo.Table003[ConstantTable.GetInt32(21712)]) / ConstantTable.GetDouble(21716);

                        if (V.AlertControl[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21724)))
                        {
                            // Keeping the smallest upper alert means the tightest enabled
                            // threshold wins, and the same applies to the largest lower alert
                            // below.
                            if (alert < sensor.UpperAlert)
                            {
                                sensor.UpperAlert = alert;
                            }
                        }
                        else if (alert > sensor.LowerAlert)
                        {
                            sensor.LowerAlert = alert;
                        }
                    }
                    else if (V.AlertControl[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21728)))
                    {
                        // Disabled entries get a code in USricRawAlerts instead, chosen by whether
                        // the second flag is set; the array must be at least as long as
                        // AlertControl.
                        USricRawAlerts[i] = ConstantTable.GetInt32(21732);
                    }
                    else
                    {
                        USricRawAlerts[i] = ConstantTable.GetInt32(21736);
                    }
                }
            }
            else
            {
                if (V.AlertControl[ConstantTable.GetInt32(21744)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21748)))
                {
                    sensor.UpperAlert = ReadRawAlert(DeviceInfo.Table003[ConstantTable.GetInt32(21752)], DeviceInfo.Table003[ConstantTable.GetInt32(21756)]) / ConstantTable.GetDouble(21760);
                }
                else
                {
                    sensor.LowerAlert = ReadRawAlert(DeviceInfo.Table003[ConstantTable.GetInt32(21768)], DeviceInfo.Table003[ConstantTable.GetInt32(21772)]) / ConstantTable.GetDouble(21776);
                }

                if (V.AlertControl[ConstantTable.GetInt32(21784)].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21788)))
                {
                    sensor.UpperAlert = ReadRawAlert(DeviceInfo.Table007[ConstantTable.GetInt32(21792)], DeviceInfo.Table007[ConstantTable.GetInt32(21796)]) / ConstantTable.GetDouble(21800);
                }
                else
                {
                    sensor.LowerAlert = ReadRawAlert(DeviceInfo.Table007[ConstantTable.GetInt32(21808)], DeviceInfo.Table007[ConstantTable.GetInt32(21812)]) / ConstantTable.GetDouble(21816);
                }
            }

            // This clamp runs after either path, so neither alert can end up outside the sensor's
            // limits.
            if (sensor.UpperAlert > sensor.UpperLimit)
            {
                sensor.UpperAlert = sensor.UpperLimit;
            }

            if (sensor.LowerAlert < sensor.LowerLimit)
            {
                sensor.LowerAlert = sensor.LowerLimit;
            }
        }

        /// <summary>
        /// Same narrowing as the newer ApplyAlertLimits path, but with AlertControl2, Table025 and
        /// USricRawAlerts2, and with no revision check.
        /// </summary>
        protected void ApplySecondaryAlertLimits(TableInitializer DeviceInfo, ref ProductSensor sensor, ProductInfo V)
        {
            sensor.UpperAlert = sensor.UpperLimit;
            sensor.LowerAlert = sensor.LowerLimit;

            for (int i = ConstantTable.GetInt32(21824); i < (int)AlertControlArrayLength.GetLength(V.AlertControl2); i += ConstantTable.GetInt32(21880))
            {
                if (V.AlertControl2[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21828)))
                {
                    uint offset = (uint)(DeviceInfo.Table025[ConstantTable.GetInt32(21832)] + i * ConstantTable.GetInt32(21836));
                    double alert = ReadRawAlert(offset, DeviceInfo.Table025[ConstantTable.GetInt32(21840)]) / ConstantTable.GetDouble(21844);

                    if (V.AlertControl2[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21852)))
                    {
                        if (alert < sensor.UpperAlert)
                        {
                            sensor.UpperAlert = alert;
                        }
                    }
                    else if (alert > sensor.LowerAlert)
                    {
                        sensor.LowerAlert = alert;
                    }
                }
                else if (V.AlertControl2[i].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(21856)))
                {
                    USricRawAlerts2[i] = ConstantTable.GetInt32(21860);
                }
                else
                {
                    // For disabled entries without the second flag, the code depends on the sensor
                    // scale of one LogEntries element, so that entry must exist.
                    USricRawAlerts2[i] = (int)LogEntries[ConstantTable.GetInt32(21864)].SensorScale == ConstantTable.GetInt32(21868) ? ConstantTable.GetInt32(21876) : ConstantTable.GetInt32(21872);
                }
            }

            // The final clamp keeps both alerts inside the limits, matching ApplyAlertLimits.
            if (sensor.UpperAlert > sensor.UpperLimit)
            {
                sensor.UpperAlert = sensor.UpperLimit;
            }

            if (sensor.LowerAlert < sensor.LowerLimit)
            {
                sensor.LowerAlert = sensor.LowerLimit;
            }
        }
    }
}
