/*
 * Turns downloaded product information into reading timestamps and a display clock offset, and
 * checks a loaded buffer. ApplyProductInfo reads raw timestamps out of RawData using byte ranges
 * that the TableInitializer supplies. It then works out the last, first and record-start times
 * from the reading counts and the log interval, calls OnConnected, and for file-loaded sessions
 * sets DisplayClockOffset. Validate runs sensor parsing, calibration loading and calibration
 * checks in order and stores the resulting code in ErrorCode. ComputeChecksum combines ByteTable
 * bytes, and SetErrorCode fills ErrorCode from a device read.
 */
using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;
using DraveFen;

namespace Calibration
{
    /// <summary>
    /// Abstract class for base DraveFenIO object
    /// </summary>
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        #region Protected/Internal Methods

        /// <summary>
        /// Calculates log start/stopped information based on downloaded information
        /// </summary>
        internal virtual void ApplyProductInfo(TableInitializer hid, ref ProductInfo info)
        {
            // LogInterval is divided in unsigned integer arithmetic, so any remainder is dropped
            // before ComputeInterval sees it.
            TimeSpan interval = ComputeInterval(info.LogInterval / (uint)ConstantTable.GetInt32(60780));
            // SleepStart is set here because the display-offset branches at the end of this method
            // read it.
            SleepStart = HasPendingData(hid);

            // The sleep offset is applied before the count check, so it runs even when no
            // timestamps are recomputed.
            ApplySleepOffset(info);

            // Timestamps are recomputed only above this reading-count threshold; otherwise
            // LastReading, FirstReading and RecordStart keep their incoming values.
            if (info.NumOfReadings > (uint)ConstantTable.GetInt32(60784))
            {
                DateTime newLastReading;
                // The bytes of RawData between two ClockSetRange entries are read as an unsigned
                // 32-bit count of seconds and combined with BaseTimestamp.
                newLastReading = DateMath.Invoke(ProtocolTimings.BaseTimestamp, TimeSpan.FromSeconds(Convert.ToDouble(ByteUtilities.BytesToUInt32(SliceBuffer(hid.ClockSetRange[ConstantTable.GetInt32(60788)], hid.ClockSetRange[ConstantTable.GetInt32(60792)], RawData)))));
                newLastReading = DateTimeAdder.Invoke(newLastReading, interval);
                // SecondsOffset is the seconds part of the TimeSpan built here.
                newLastReading = DateMath.Invoke(newLastReading, new TimeSpan(ConstantTable.GetInt32(60796), ConstantTable.GetInt32(60800), this.SecondsOffset));

                DateTime recordStart;

                if (info.NumStartedReadings > (uint)ConstantTable.GetInt32(60804))
                {
                    // The start time is read the same way as the clock-set time, but from the
                    // StartTimeRange slice.
                    recordStart = DateMath.Invoke(ProtocolTimings.BaseTimestamp, TimeSpan.FromSeconds(Convert.ToDouble(ByteUtilities.BytesToUInt32(SliceBuffer(hid.StartTimeRange[ConstantTable.GetInt32(60808)], hid.StartTimeRange[ConstantTable.GetInt32(60812)], RawData)))));
                    // When LTStatus carries this flag, newLastReading is never rederived from the
                    // start time.
                    if (!LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(60816)))
                    {
                        // The nested checks compare recordStart with a window around
                        // newLastReading, with the current UTC time and with BaseTimestamp. Only
                        // when all of them pass is newLastReading rebuilt from the start time.
                        if (DateBefore.Invoke(recordStart, DateMath.Invoke(newLastReading, TimeSpan.FromDays(ConstantTable.GetDouble(60820)))) || TimeComparer.Invoke(recordStart, DateTimeAdder.Invoke(newLastReading, TimeSpan.FromDays(ConstantTable.GetDouble(60828)))))
                        {
                            if (TimeComparer.Invoke(recordStart, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromHours(ConstantTable.GetDouble(60836)))))
                            {
                                if (DateBefore.Invoke(recordStart, ProtocolTimings.BaseTimestamp))
                                {
                                    // The new value is recordStart combined with the
                                    // started-reading count, less a constant, times the
                                    // per-reading step in seconds.
                                    newLastReading = DateMath.Invoke(recordStart, TimeSpan.FromSeconds(Convert.ToInt32((info.NumStartedReadings - (uint)ConstantTable.GetInt32(60844)) * (info.LogInterval / (uint)ConstantTable.GetInt32(60848)))));
                                }
                            }
                        }

                    }

                }

                // LastReading is stored before FirstReading and RecordStart, so all three derive
                // from the same adjusted value.
                info.LastReading = newLastReading;

                if (info.NumOfReadings > (uint)ConstantTable.GetInt32(60852))
                {
                    // FirstReading lies the reading count, less a constant, in steps away from
                    // newLastReading; at or below the threshold it equals newLastReading.
                    recordStart = DateTimeAdder.Invoke(newLastReading, TimeSpan.FromSeconds(Convert.ToInt32((info.NumOfReadings - (uint)ConstantTable.GetInt32(60856)) * (info.LogInterval / (uint)ConstantTable.GetInt32(60860)))));
                }
                else
                    recordStart = newLastReading;

                info.FirstReading = recordStart;

                if (info.NumStartedReadings > (uint)ConstantTable.GetInt32(60864))
                {
                    info.RecordStart = DateTimeAdder.Invoke(newLastReading, TimeSpan.FromSeconds(Convert.ToInt32((info.NumStartedReadings - (uint)ConstantTable.GetInt32(60868)) * (info.LogInterval / (uint)ConstantTable.GetInt32(60872)))));
                }
            }
            // Downloaded is copied whether or not the timestamps were recomputed.
            Downloaded = info.Downloaded;

            // OnConnected runs after info is filled and before the display offset is worked out.
            OnConnected(hid);

            //Fix display time Offset accordingly.
            if ((ExtendedFlag2) && (!SleepStart) && (FromFile))
            {
                DateTime temp = DisplayTime;
                // The four-argument TimeSpan constructor takes days, hours, minutes and seconds.
                TimeSpan tolerance = new TimeSpan(ConstantTable.GetInt32(60876), ConstantTable.GetInt32(60880), ConstantTable.GetInt32(60884), ConstantTable.GetInt32(60888));
                TimeSpan _adjustment = new TimeSpan(ConstantTable.GetInt32(60892), ConstantTable.GetInt32(60896), ConstantTable.GetInt32(60900), ConstantTable.GetInt32(60904));

                // When LoggerDate and DisplayTime differ by no more than tolerance, temp is
                // shifted by _adjustment, in a direction that depends on which time is earlier.
                if (DateBefore.Invoke(this.LoggerDate, temp))
                {
                    if (TimeSpanAtMost.Invoke(TimeSpanCalculator.Invoke(this.LoggerDate, temp), tolerance))
                        temp = DateMath.Invoke(temp, _adjustment);
                }
                else if (DateBefore.Invoke(temp, this.LoggerDate))
                {
                    if (TimeSpanAtMost.Invoke(TimeSpanCalculator.Invoke(temp, this.LoggerDate), tolerance))
                        temp = DateTimeAdder.Invoke(temp, _adjustment);
                }

                // The offset is truncated to whole seconds. The early return skips the sleep-start
                // branch, whose condition differs only in SleepStart.
                info.DisplayClockOffset = Convert.ToInt32(TimeSpanCalculator.Invoke(this.LoggerDate, temp).TotalSeconds);
                return;
            }

            if ((ExtendedFlag2) && (SleepStart) && (FromFile))
            {
                DateTime temp = DisplayTime;
                // With a sleep start, SecondsOffset is applied to LoggerDate, and the difference
                // takes its operands in the reverse order from the branch above.
                DateTime loggerTime = DateMath.Invoke(this.LoggerDate, new TimeSpan(ConstantTable.GetInt32(60908), ConstantTable.GetInt32(60912), this.SecondsOffset));
                info.DisplayClockOffset = Convert.ToInt32(TimeSpanCalculator.Invoke(temp, loggerTime).TotalSeconds);
            }
        }

        /// <summary>
        /// This base version returns a fixed code and leaves buffer, temperature and light
        /// untouched.
        /// </summary>
        protected virtual ERROR_CODES ParseFrame(TableInitializer hid, DraveFenHandle ltHandle, ref List<byte> buffer, ref bool temperature, ref bool light)
        {
            return (ERROR_CODES)ConstantTable.GetInt32(60916);
        }

        private void SetErrorCode(PortDriver device, TableInitializer hid)
        {
            ErrorCode = ReadSingle(device, (byte)ConstantTable.GetInt32(61648), hid.StatusOffsets[ConstantTable.GetInt32(61652)]);
        }

        private ushort ComputeChecksum(TableInitializer hid)
        {
            // Because % binds tighter than -, the sum of the two bytes is reduced by the modulus
            // before being subtracted from the constant, and the result is then truncated to a
            // byte.
            byte checksum1 = (byte)(ConstantTable.GetInt32(61656) - (ByteTable[Convert.ToInt32(hid.ChecksumOffsets[ConstantTable.GetInt32(61660)])] + ByteTable[Convert.ToInt32(hid.ChecksumOffsets2[ConstantTable.GetInt32(61664)])]) % ConstantTable.GetInt32(61668));
            byte checksum2 = (byte)(ConstantTable.GetInt32(61672) - (checksum1 + ByteTable[Convert.ToInt32(hid.ChecksumOffsets[ConstantTable.GetInt32(61676)])]) % ConstantTable.GetInt32(61680));
            // checksum2 goes into the shifted high part and checksum1 into the low part.
            // Convert.ToUInt16 throws if the sum exceeds 65535.
            return Convert.ToUInt16((checksum2 << ConstantTable.GetInt32(61684)) + checksum1);
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES Validate(TableInitializer hid)
        {
            // Each failing check below overwrites errorCode, so the last failure found decides the
            // result.
            DraveFen.SDK.DraveFenIO.ERROR_CODES errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(61688);
            int deviceIndex = ConstantTable.GetInt32(61692);   //since we only load one buffer at a time

            //if we couldn't convert the data,  stop
            if (!ParseSensorEntries(hid))
                return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(61696);

            //make sure there are no errors.
            if (!LoadCalibrationItems(hid, deviceIndex, ConstantTable.GetInt32(61700) != 0))
                errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(61704);

            //make sure there are no errors.
            if (!IsValidResponse(hid))
            {
                // Calibration is checked only when IsValidResponse reports false.
                if (!ValidateCalibration(hid, deviceIndex))
                    errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(61708);
            }

            // LogEntries must hold an entry at deviceIndex once loading has run.
            if (!LogEntries[deviceIndex].IsCalibrated())
                errorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(61712);

            // ErrorCode is not updated when parsing fails, because that path returns early.
            ErrorCode = errorCode;
            return errorCode;
        }

        #endregion
    }
}
