/*
 * Decodes a device's raw status and memory bytes into a ProductInfo record, as an override of
 * ParseProductInfo on this partial class. It first picks the base ExtraFlags from DeviceID. It
 * then works through battery state, the display clock offset, the control fields that depend on
 * the firmware revision, and the alert and sensor settings, and finally the smart probe details.
 * Every byte comes from RawData or statusBytes, at addresses held in the TableInitializer. The
 * method also writes shared members (DisplayClockOffset, Downloaded, MinMaxControl, BaseTime) that
 * it reads again further down.
 */
using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.DraveFenIO.PublicStructures;

namespace Calibration
{
    internal abstract partial class AlertConfigurator : BranchInstruction
    {
        /// <summary>
        /// Returns the result of Validate(table). Every step before and after that call runs
        /// whatever the result is, so productInfo is always partly filled in. Only the alert copy,
        /// table load and sensor read depend on SUCCESS.
        /// </summary>
        protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ParseProductInfo(TableInitializer table, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, System.Collections.Generic.List<byte> statusBytes)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES errorCode = ERROR_CODES.SUCCESS;
            // Each case assigns ExtraFlags outright rather than OR-ing into it, so any flags the
            // caller set beforehand are discarded. All later steps only add or clear bits on top
            // of this base.
            switch (DeviceID)
            {
                case DEVICE_TYPE.DraveFenRadioTempHumidity:
                case DEVICE_TYPE.DraveFenRadioThermo:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.ExternalReader;
                        break;
                    }
                case DEVICE_TYPE.DraveFenRadioTempHumidityLight:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.ExternalReader;
                        break;
                    }
                case DEVICE_TYPE.Sm7F3DraveFenRadioTempHumidity:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;

                        break;
                    }
                case DEVICE_TYPE.Sm7F3DraveFenRadioTempHumidityLight:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;
                        break;
                    }
                case DEVICE_TYPE.Sm7F3DraveFenRadioThermo:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;
                        // The SourceFromMemory bit is added when FileVersion is 0 or above 3, for
                        // example 4. It is left off for versions 1 to 3.
                        if ((FileVersion == 0) || (FileVersion > 3))
                        {
                            productInfo.ExtraFlags = productInfo.ExtraFlags |
                                                     EXTRA_FLAGS.SourceFromMemory;
                        }
                        if (FormatVersion == 0)
                        {
                            productInfo.ExtraFlags = productInfo.ExtraFlags |
                                                     EXTRA_FLAGS.ReverseToSingleTemp;
                        }
                        break;
                    }
                case DEVICE_TYPE.Sm7F3DraveFenRadioHandyTemp:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;

                        break;
                    }
                case DEVICE_TYPE.Sm7F3DraveFenRadioSoilTemp:
                    {
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;

                        break;
                    }
                default:
                    {
                        // Any device type not listed gets the Sm7F3 base. The single-temperature
                        // bit is added only when extended status is supported, which is the same
                        // test that gates the smart probe block at the end.
                        productInfo.ExtraFlags = EXTRA_FLAGS.Sm7F3;
                        if (SupportsExtendedStatus())
                        {
                            productInfo.ExtraFlags = productInfo.ExtraFlags |
                                                     EXTRA_FLAGS.ReverseToSingleTemp;
                        }
                        break;
                    }
            }
            // The battery is only examined when one of the two check flags is present in UStatus.
            // Without them, fixed placeholder values are used and the voltage is estimated in the
            // else branch.
            if ((UStatus.HasFlag(PermissionFlags.BatteryPresentCheck)) ||
                (UStatus.HasFlag(PermissionFlags.ExternalPowerCheck)))
            {
                if (UStatus.HasFlag(PermissionFlags.NoBatteryConnected))
                {
                    //no battery connected
                    productInfo.Battery = 0;
                    productInfo.BatteryVoltage = 0;
                    productInfo.DaysRemainLife = -1;
                    productInfo.ExtraFlags = productInfo.ExtraFlags |
                                             EXTRA_FLAGS.NoBattery;
                }
                else
                {
                    // With a battery present, the charge, voltage and remaining life are left to
                    // ReadBatteryInfo.
                    ReadBatteryInfo(ref productInfo);
                }
            }
            else
            {
                // 255 stands in for an unknown charge level, and -1 for unknown remaining days.
                productInfo.Battery = 255;
                productInfo.DaysRemainLife = -1;
                if (RevisionMajor == 0)
                {
                    productInfo.BatteryVoltage =
                        CalibrateValue(table);
                }
                else if (CalibrationBytes[0] != 0)
                {
                    // The zero check above prevents a division by zero. For example, a calibration
                    // byte of 5 gives 255 / 5 = 51. When the byte is 0, BatteryVoltage keeps
                    // whatever value it already had.
                    productInfo.BatteryVoltage =
                        System.Convert.ToUInt16(0xFF/CalibrationBytes[0]);
                }
            }
            // This runs after both battery branches, so a missing BatteryValid flag overrides even
            // the 255 placeholder with 0.
            if (!UStatus.HasFlag(PermissionFlags.BatteryValid))
            {
                productInfo.Battery = 0;
            }
            //Date & Time
            int loggerSeconds = (LoggerDate.Hour*3600) + (LoggerDate.Minute*60) + LoggerDate.Second;
            int displaySeconds = loggerSeconds;
            // The clock is only decoded when the status buffer reaches past the middle byte's
            // index. Otherwise displaySeconds stays equal to loggerSeconds and no offset is
            // stored.
            if (statusBytes.Count > table.ClockSecondsMid[0])
            {
                // Three bytes combined as a big-endian count of seconds. For example, 0x00, 0xB8,
                // 0x03 gives 47107.
                displaySeconds = (statusBytes[System.Convert.ToInt32(table.ClockSecondsHigh[0])]*65536) +
                     (statusBytes[System.Convert.ToInt32(table.ClockSecondsMid[0])]*256) +
                     (statusBytes[System.Convert.ToInt32(table.ClockSecondsLow[0])]);
                if (!HasPendingData(table))
                {
                    // Differences of 0 or 1 second are ignored, and so is any difference while
                    // data is pending. In those cases the offset already in productInfo is kept.
                    if (Math.Abs(displaySeconds - loggerSeconds) >= 2)
                    {
                        if (Math.Abs(displaySeconds - loggerSeconds) > 3)
                        {
                            // Differences above 3 seconds are treated as crossing midnight. For
                            // example, display 86399 and logger 1 give a difference of 86398, so
                            // the offset is 86400 - 86398 = 2, and it becomes -2 because the
                            // display is ahead.
                            productInfo.DisplayClockOffset = 86400 - Math.Abs(displaySeconds - loggerSeconds);
                            if ((displaySeconds - loggerSeconds) > 0)
                            {
                                productInfo.DisplayClockOffset = productInfo.DisplayClockOffset*-1;
                            }
                        }
                        else
                        {
                            productInfo.DisplayClockOffset = displaySeconds - loggerSeconds;
                        }
                    }
                }
                // The member is updated from productInfo whenever the clock bytes were present,
                // even when no new offset was calculated.
                DisplayClockOffset = productInfo.DisplayClockOffset;
            }
            //Bit fields
            Downloaded = productInfo.Downloaded;
            productInfo.ExtraFlags = productInfo.ExtraFlags |
                                     EXTRA_FLAGS.StatusValid;
            // MinMaxControl must be read here because the sample-timing check further down tests
            // it.
            MinMaxControl = (LevelKind) RawData[System.Convert.ToInt32(table.MinMaxControlAddress[0])];
            //Information Control fields for External Sensor Support
            if (RevisionMajor > 5)
            {
                productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.MeasurementInfoFlags;
                productInfo.LCDCustomChars[0] = RawData[System.Convert.ToInt32(table.LcdCustomChar1Address[0])];
                productInfo.LCDCustomChars[1] = RawData[System.Convert.ToInt32(table.LcdCustomChar2Address[0])];
                productInfo.DayAlarmControl = RawData[System.Convert.ToInt32(table.DayAlarmControlAddress[0])];
                productInfo.DayAlarmHour = RawData[System.Convert.ToInt32(table.DayAlarmHourAddress[0])];
                productInfo.DayAlarmMinute = RawData[System.Convert.ToInt32(table.DayAlarmMinuteAddress[0])];
                // SourceFromMemInfo is set or cleared explicitly so the result does not depend on
                // earlier bits. Within this block it follows FormatVersion being above 1.
                if (((RevisionMajor > 5) || ((RevisionMajor == 5) && (RevisionMinor > 10))) && (FormatVersion > 1))
                {
                    productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.SourceFromMemInfo;
                }
                else
                {
                    productInfo.ExtraFlags = productInfo.ExtraFlags & ~EXTRA_FLAGS.SourceFromMemInfo;
                }

                if ((RevisionMajor > 5) || ((RevisionMajor == 5) && (RevisionMinor > 6)))
                {
                    // Format versions below 5, and 255, use the six-flag save layout. Any other
                    // version uses the nine-flag layout.
                    if ((FormatVersion < 5) || (FormatVersion == 255))
                    {
                        productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.Saved6Flags;
                    }
                    else
                    {
                        productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.Saved9Flags;

                        if (!MinMaxControl.HasFlag(LevelKind.TenSampleAverage))
                        {
                            //10 samples are 1 minute, 8 samples are 48 seconds which throws the timing off so shift to 10 second timing
                            productInfo.DeviceFlags = productInfo.DeviceFlags | DEVICE_FLAGS.Basic10SecondTiming;
                        }
                    }
                }
                productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.Sm7ExtraControls;
            }
            else
            {
                // Older revisions get only the StatusOnly marker and none of the LCD, day alarm or
                // save-layout fields.
                productInfo.ExtraFlags = productInfo.ExtraFlags | EXTRA_FLAGS.StatusOnly;
            }
            errorCode = Validate(table);
            if (errorCode == ERROR_CODES.SUCCESS)
            {
                // Alert settings are copied before LoadTable and the sensor read, and only after
                // the table passes validation.
                CopyAlertSettings(table, ref productInfo);
                LoadTable(table);
                ReadProductSensor(table,
                                  ref productInfo, 0);
                // When the DA control mask bit is set, sensor 0 is marked as external and as
                // supporting info flags. This assumes the sensor read has already filled
                // Sensors[0].
                if (productInfo.DAControl.HasFlag(DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS.StatusFlagsMask1))
                {
                    productInfo.Sensors[0].SensorFlags = productInfo.Sensors[0].SensorFlags |
                                                         SENSOR_FLAGS.ExternalSensor |
                                                         SENSOR_FLAGS.InfoFlagsSupported;
                }
            }
            //Smart Probe String
            if (SupportsExtendedStatus())
            {
                productInfo.ProbeStatus = RawData[System.Convert.ToInt32(table.ProbeStatusAddress[0])];
                // An existing first probe entry is reused and overwritten, and one is added only
                // when the list is empty.
                if (productInfo.SmartProbes.Count == 0)
                {
                    DraveFen.SDK.DraveFenIO.PublicStructures.SmartProbe probe =
                        new DraveFen.SDK.DraveFenIO.PublicStructures.SmartProbe();
                    productInfo.SmartProbes.Add(probe);
                }
                productInfo.SmartProbes[0].Sensorid = RawData[System.Convert.ToInt32(table.ProbeSensorIdAddress[0])];
                productInfo.SmartProbes[0].PcbaYear = RawData[System.Convert.ToInt32(table.ProbePcbaDateAddress[0])];
                productInfo.SmartProbes[0].PcbaWeek = RawData[System.Convert.ToInt32(table.ProbePcbaDateAddress[0]+1)];
                // The serial number bytes are sliced out of RawData using the table's start and
                // end values and then encoded to a string.
                var serialBytes = SliceBuffer(table.ProbeSerialRange[0], table.ProbeSerialRange[1], RawData);
                productInfo.SmartProbes[0].Serialnumber = ByteUtilities.EncodeSerialNumber(serialBytes);
                var calHeaderBytes = SliceBuffer(table.ProbeCalibrationRange[0], table.ProbeCalibrationRange[1], RawData);
                // To be sure this is a valid timestamp, mask the bits to 31 use of last bit is yet unknown.
                if ((calHeaderBytes[3] & 0x80) == 0)
                {
                    calHeaderBytes[3] = (byte)(calHeaderBytes[3] & 0x7F);
                    var timeInSeconds = ByteUtilities.BytesToUInt32(calHeaderBytes) << 8;
                    // BaseTime is stored on the instance as well as in the probe record.
                    BaseTime = ProtocolTimings.BaseTimestamp + System.TimeSpan.FromSeconds(timeInSeconds);
                    productInfo.SmartProbes[0].CalibratedOn = BaseTime;
                }
                else
                {
                    productInfo.SmartProbes[0].CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(calHeaderBytes));
                }
                // The product id is the upper six bits of the byte. For example, 0xA7 & 0xFC is
                // 0xA4, which shifted right by 2 gives 41.
                productInfo.SmartProbes[0].Productid = (byte)((RawData[System.Convert.ToInt32(table.ProbeProductIdAddress[0])] & 0xFC) >> 2);
                productInfo.SmartProbes[0].ModelName = GetErrorDescription(productInfo.SmartProbes[0].Productid);

                var hasValidPcbaValues = true;
                var pcbaDate = ByteUtilities.GetDateFromWeekYear(productInfo.SmartProbes[0].PcbaWeek,
                    productInfo.SmartProbes[0].PcbaYear, ref hasValidPcbaValues);
                // A PCBA week or year of 0, or a pair the converter rejects, blanks the
                // calibration date to MinValue.
                if (!hasValidPcbaValues || (productInfo.SmartProbes[0].PcbaWeek == 0) ||
                    (productInfo.SmartProbes[0].PcbaYear == 0))
                {
                    // fake out cal date since the PCBA Date is garbage
                    productInfo.SmartProbes[0].CalibratedOn = System.DateTime.MinValue;
                }
                else
                {
                    // A calibration date that falls tomorrow, or exactly one day after the PCBA
                    // date, is also blanked to MinValue.
                    if ((productInfo.SmartProbes[0].CalibratedOn.Date ==
                         System.DateTime.Today.Date.AddDays(1)) ||
                        (productInfo.SmartProbes[0].CalibratedOn.Date.AddDays(-1) == pcbaDate.Date))
                    {
                        //one day off to Tomorrow or YesterDay so probably a bad cal date
                        productInfo.SmartProbes[0].CalibratedOn = System.DateTime.MinValue;
                    }
                }
                productInfo.SmartProbes[0].Calinstallkey = RawData[System.Convert.ToInt16(table.ProbeCalInstallKeyAddress[0])];
                var swapSummary = SliceBuffer(table.ProbeSwapSummaryRange[0], table.ProbeSwapSummaryRange[1], RawData);
                // Four bytes combined big-endian. For example, 01 02 03 04 gives 0x01020304.
                productInfo.SmartProbes[0].SwapSummary = (((uint)swapSummary[0]) << 24) + (((uint)swapSummary[1]) << 16) +
                                                         (((uint)swapSummary[2]) << 8) + swapSummary[3];
                // Unlike the calibration time, this value is used as plain seconds from the base
                // time, with no shift by 8.
                productInfo.SmartProbes[0].TimeProbeChanged = ProtocolTimings.BaseTimestamp +
                    System.TimeSpan.FromSeconds(ByteUtilities.BytesToUInt32(
                        SliceBuffer(table.ProbeChangedTimeRange[0],
                                    table.ProbeChangedTimeRange[1], RawData)));
            }
            return errorCode;
        }


    }
}
