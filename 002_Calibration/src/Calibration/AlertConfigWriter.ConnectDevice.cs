/*
 * Prepares a logger to start by editing an in-memory image of its configuration (RawData) from
 * productInfo and the session's address table, then sending the changed bytes over the handle's
 * channel. Control runs in a fixed order: precondition guards, direct channel writes for part-ID
 * devices, image edits whose content depends on a restricted flag read from the image, command
 * check bytes, StartSession, start and clock times, then WriteDelta or, when simulating, a size
 * comparison, and finally BuildRegisterPacket. Every early exit stores its code in ErrorCode
 * before returning it, and some also fill handle.ErrorDetails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using Microsoft.Win32.SafeHandles;
using FTD2XX_NET;


namespace Calibration
{
    partial class AlertConfigWriter : BranchInstruction
    {

        /// <summary>
        /// Returns SUCCESS or the first failing code. With validate false, ValidateStart is
        /// skipped. With simulate true, no device I/O is done: OnProductInfoReceived, the part-ID
        /// channel writes, SetEnabled and WriteDelta are all skipped. Instead, RawData and
        /// AccumulatedData must have equal counts.
        /// </summary>
        internal override ERROR_CODES ConnectDevice(TableInitializer session, ProductInfo productInfo, DraveFenHandle handle, bool validate = true, bool simulate = false)
        {
            // The restricted flag is read from the current image before anything is written. It
            // selects the full-configuration or credentials branch below, and later gates the
            // alarm bits, OnLogOpened and the next-start write.
            var permissions = (PermissionFlags2) RawData[Convert.ToInt32(session.PermissionAddress[0])];
            var restricted = permissions.HasFlag(PermissionFlags2.Restricted);

            if (handle == null)
            {
                ErrorCode = ERROR_CODES.ERROR_INVALID_HANDLE;
                return ErrorCode;
            }
            // Rejects a start when the span TimeSpanCalculator returns for now and a time parsed
            // from a string-table entry is under one second. DateTime.Parse throws if that entry
            // does not parse.
            if (TimeSpanCalculator.Invoke(DateTime.Now, DateTime.Parse(StringTable.GetString(3748))).TotalSeconds < 1)
            {
                ErrorCode = ERROR_CODES.ERROR_OPERATION_IN_PROGRESS;
                return ErrorCode;
            }

            ErrorCode = CheckStartLimit(session, productInfo, handle);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            if (validate)
            {
                ErrorCode = ValidateStart(session, productInfo,
                    handle);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;
            }

            // For the first two IDs in DeviceIdTable, product info is refreshed from the device
            // unless simulating. A battery reading of zero then stops the start. When simulating,
            // the battery value checked is the caller's.
            if (DeviceID == DeviceIdTable.Get(0) || DeviceID == DeviceIdTable.Get(1))
            {
                if (!simulate)
                {
                    OnProductInfoReceived(session, productInfo, handle);
                }

                if (productInfo.Battery == 0)
                {
                    ErrorCode = ERROR_CODES.ERROR_DEVICE_BATTERY_DEPLETED;
                    return ErrorCode;
                }
            }

            // Direct register writes happen only for part-ID devices on real hardware. Apart from
            // them, ErrorCode is still SUCCESS here from the earlier checks.
            if (
                handle.Product.DeviceFlags.HasFlag(
                    DEVICE_FLAGS.DEVICE_PART_ID) && !simulate)
            {
                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    if (FirmwareVersion == (ushort)FIRMWARE_VERSIONS.FIRMWARE_V34)
                    {
                        var data = (byte) 0;
                        ErrorCode = handle.Channel.WriteConfigByte
                            (session.Values[0], data, 294);
                    }
                }

                // Masking LTStatus with the override flag yields either 0 or that flag's value,
                // and this byte is written to the start control register.
                byte batteryOverride = (byte) (LTStatus & HARDWARE_STATUS_FLAGS.HWSF_BATT_OVERRIDE);
                ErrorCode = handle.Channel.WriteRegister
                    (session.StartControlAddress[0],
                        batteryOverride, 880);

                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // On V50 firmware, the aux control register is cleared only when the preceding
                    // register write succeeded.
                    if (FirmwareVersion == (ushort)FIRMWARE_VERSIONS.FIRMWARE_V50)
                    {
                        ErrorCode = handle.Channel.WriteRegister
                            (session.AuxControlAddress[0],
                                (byte) 0, 881);
                    }
                }

                // The image's start control byte is set to 1 even when a channel write failed. The
                // check right after returns in that case.
                RawData[(int) session.StartControlAddress[0]] = 1;
            }

            // At this point, a non-success code can only have come from the part-ID writes.
            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                handle.ErrorDetails = StringTable.GetString(3769);
                return ErrorCode;
            }

            EnsureBufferFilled();

            WriteUShort(session.SessionIdAddress[0],
                881, productInfo.SessionID == 1);
            WriteUShort(session.ControlMaskAddress[0],
                882, productInfo.ControlMask == 5);
            WriteUShort(session.ScheduledStartAddress[0],
                2482, productInfo.ScheduledStart > 0);

            // Only V34 images receive the minimum sampling frequency byte.
            if (FirmwareVersion == (ushort)FIRMWARE_VERSIONS.FIRMWARE_V34)
            {
                SetByte(session.SamplingAddress[0], (byte)productInfo.SamplingFreqMin);
            }

            if (!restricted)
            {
                // Multi-byte values are converted with ToBytes and then reversed before being
                // written, so the image holds them in the reverse of ToBytes' order. The same
                // pattern is used for the reading counts and the start delay.
                WriteBytes(session.IntervalAddress[0],
                    ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(ComputeLogInterval(productInfo, handle), 1 != 0)));

                // The count written as the maximum depends on the threshold: NumReadingsConfig
                // above 1048575, otherwise MaxReadings.
                if (productInfo.NumReadingsConfig > 1048575)
                {
                    WriteBytes(session.MaxReadingsAddress[0],
                        ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(
                            (ushort) productInfo.NumReadingsConfig, 1 != 0)));
                }
                else
                {
                    WriteBytes(session.MaxReadingsAddress[0],
                        ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(
                            (ushort) productInfo.MaxReadings, 1 != 0)));
                }

                if (!productInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.NO_EOD))
                {
                    WriteBytes(session.EndOfDataAddress[0],
                        ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(
                            (ushort) productInfo.NumReadingsConfig, 1 != 0)));
                }
                // A zero address means the layout has no start delay field. The stored value is
                // StartDelay divided by 60, so 150 gives 2.
                if (session.StartDelayAddress[0] != 0)
                {
                    WriteBytes(session.StartDelayAddress[0],
                        ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(
                            (ushort) (productInfo.StartDelay /60) , 1 != 0)));
                }

                SetByte(session.TempUnitsAddress[0], (byte)productInfo.TempUnits);

                // The local offset is taken as whole minutes, scaled to seconds, then divided back
                // to minutes for the byte. For example, UTC+2 gives 120, then 7200, then 120,
                // which is passed through ClampToByte.
                int utcOffsetSeconds = (int) TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes *
                                                        60;
                SetByte(session.TimeZoneAddress[0],
                    ByteUtilities.ClampToByte(utcOffsetSeconds/60));

                // The duration limit is written only when settings allow restricted access or the
                // user is a super user, and the layout has the field. Only the first byte of its
                // ToBytes form is stored.
                if (DeviceSettings2.Instance.AllowRestricted ||
                    DeviceSettings2.Instance.SuperUser)
                {
                    if (session.DurationLimitAddress[0] != 0)
                    {
                        SetByte(session.DurationLimitAddress[0],
                            ByteUtilities.ToBytes(
                                productInfo.DurationLimit, 1 != 0)[0]);
                    }
                }

                WriteRecord(session, productInfo, handle);
            }
            else
            {
                // The restricted branch writes credentials and a fixed set of start flags instead
                // of the interval, count and alarm configuration. Only the first byte of the flag
                // value's bytes is stored.
                WriteCredentials(session, productInfo,
                    handle, 1 != 0);

                var startFlags =
                    LCESTART_FLAGS.LCE_POS_MEAS |
                    LCESTART_FLAGS.LCE_MEAS_TEMP_EVENTS |
                    LCESTART_FLAGS.LCE_MEAS_BATT_EVENTS |
                    LCESTART_FLAGS.LCE_CONC_ALARM;

                if (session.StartControlAddress[0] != 0)
                {
                    SetByte(session.StartControlAddress[0],
                        ByteUtilities.ToBytes((uint) startFlags, 1 != 0)[0]);
                }

                // For the third DeviceIdTable ID, one internal-sensor flag is added: the
                // two-sensor variant when INTERNAL_SENSOR is set. The start control byte is then
                // rewritten over the first write.
                if (DeviceID == DeviceIdTable.Get(2))
                {
                    startFlags |= productInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.INTERNAL_SENSOR) ? LCESTART_FLAGS.LCE_MEAS_INTERNAL_2_SENSORS : LCESTART_FLAGS.LCE_MEAS_INTERNAL_SENSOR;

                    if (session.StartControlAddress[0] != 0)
                    {
                        SetByte(session.StartControlAddress[0],
                            ByteUtilities.ToBytes((uint) startFlags, 1 != 0)[0]);
                    }

                    SetByte(session.TempUnitsAddress[0], (byte)productInfo.TempUnits);
                }

                int utcOffsetSeconds = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * 60;
                SetByte(session.TimeZoneAddress[0],
                    ByteUtilities.ClampToByte(utcOffsetSeconds / 60));

                WriteRecord(session, productInfo, handle);
            }

            SendProductInfo(session, handle.Product, 1 != 0);

            // LControl is reloaded from the image, so bits not handled below keep the device's
            // stored values.
            LControl = (LCONTROL) RawData[Convert.ToInt32(session.LControlAddress[0])];

            // The four alarm and stop bits mirror productInfo.LControl exactly. LC_MULTISENSOR is
            // only ever added here for the listed types, never cleared.
            if (!restricted)
            {
                if (productInfo.LControl.HasFlag(LCONTROL.LC_ALARM_LOW))
                    LControl |= LCONTROL.LC_ALARM_LOW;
                else
                    LControl &= ~LCONTROL.LC_ALARM_LOW;

                if (productInfo.LControl.HasFlag(LCONTROL.LC_ALARM_HIGH))
                    LControl |= LCONTROL.LC_ALARM_HIGH;
                else
                    LControl &= ~LCONTROL.LC_ALARM_HIGH;

                if (productInfo.LControl.HasFlag(LCONTROL.LC_OUT_OF_RANGE))
                    LControl |= LCONTROL.LC_OUT_OF_RANGE;
                else
                    LControl &= ~LCONTROL.LC_OUT_OF_RANGE;

                if (productInfo.LControl.HasFlag(LCONTROL.LC_MEAS_STOPPED))
                    LControl |= LCONTROL.LC_MEAS_STOPPED;
                else
                    LControl &= ~LCONTROL.LC_MEAS_STOPPED;

                if (productInfo.DeviceType == DEVICE_TYPE.DT_DUAL_TEMP ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_LT4000P ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_TEMPSCAN ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_TEMPERATURE ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_PHT ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_DETECT ||
                            productInfo.DeviceType == DEVICE_TYPE.DT_VOC)
                    LControl |= LCONTROL.LC_MULTISENSOR;
            }

            // Masking with 0x77 clears bits 0x08 and 0x80 in both branches before storing, so 0xFF
            // becomes 0x77.
            LControl &= (LCONTROL)0x77;
            SetByte(session.LControlAddress[0], (byte) LControl);

            if (!restricted)
            {
                OnLogOpened(session, productInfo, handle);
            }

            // The fourth DeviceIdTable ID forces FileControl to 1 before the report header and
            // file control byte are written.
            if (DeviceID == DeviceIdTable.Get(3))
            {
                productInfo.PDFInfo.FileControl = (USB_FILE_CONTROL)1;
            }

            // Uses the first sensor's units, so productInfo.Sensors must hold at least one entry.
            WriteReportHeader(productInfo.PDFInfo, session, productInfo.Sensors[0].MeasurementUnits, productInfo);

            // When the low six bits are non-zero, the value is stored unless NO_PDF is set, in
            // which case 0x3F is stored instead. For example, 0x41 is stored as 0x41, or as 0x3F
            // with NO_PDF. A value such as 0x40, whose low bits are zero, is stored unchanged.
            if (((byte) productInfo.PDFInfo.FileControl & 0x3F) > 0)
            {
                if (!productInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.NO_PDF))
                    SetByte(session.FileControlAddress[0],
                        (byte) productInfo.PDFInfo.FileControl);
                else
                    SetByte(session.FileControlAddress[0],
                        0x3F);
            }
            else
            {
                SetByte(session.FileControlAddress[0],
                    (byte) productInfo.PDFInfo.FileControl);
            }

            // The time-only option selects FORMAT_TIME for the time format byte. Every other case
            // stores FORMAT_DATE_TIME.
            if (productInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.PDF_EXTRA_FLAGS))
            {
                if (productInfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.PDF_OPTION_TIMEONLY))
                {
                    if (FirmwareVersion == (ushort)FIRMWARE_VERSIONS.FIRMWARE_V50)
                    {
                        // On V50 firmware, the date format byte depends on the major revision:
                        // FORMAT_DATE below 33, FORMAT_TIME from 33 on.
                        if (RevisionMajor < 33)
                        {
                            SetByte(session.DateFormatAddress[0],
                            (byte)PDF_EXTRA_FLAGS.FORMAT_DATE);
                        }
                        else
                        {
                            SetByte(session.DateFormatAddress[0],
                            (byte)PDF_EXTRA_FLAGS.FORMAT_TIME);
                        }
                    }
                    SetByte(session.TimeFormatAddress[0],
                    (byte)PDF_EXTRA_FLAGS.FORMAT_TIME);
                    
                }
                else
                {
                    SetByte(session.TimeFormatAddress[0],
                    (byte)PDF_EXTRA_FLAGS.FORMAT_DATE_TIME);
                }

            }
            else
            {
                SetByte(session.TimeFormatAddress[0],
                    (byte)PDF_EXTRA_FLAGS.FORMAT_DATE_TIME);
            }

            // Only custom characters 0 and 2 are written, so LCDCustomChars needs at least three
            // entries when this option is set.
            if (productInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.LCD_CONFIG_OPTIONS))
            {
                SetByte(session.LcdChar0Address[0],
                    productInfo.LCDCustomChars[0]);
                SetByte(session.LcdChar2Address[0],
                    productInfo.LCDCustomChars[2]);
                SetByte(session.DayAlarmControlAddress[0],
                    (byte) productInfo.DayAlarmControl);
                SetByte(session.DayAlarmHourAddress[0],
                    (byte) productInfo.DayAlarmHour);
                SetByte(session.DayAlarmMinuteAddress[0],
                    (byte) productInfo.DayAlarmMinute);
            }

            // A stored read command of zero is left alone. Otherwise its top bit is cleared (0x85
            // becomes 0x05), and two check bytes are recomputed from BuildReadCommand and stored
            // at consecutive addresses.
            var commandByte =
                RawData[Convert.ToInt32(session.ReadCommandAddress[0])];

            if (commandByte > 0)
            {
                commandByte &= 0x7F;
                SetByte(session.ReadCommandAddress[0], commandByte);
                var readCheck = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, 1 != 0).ToArray());
                SetByte(session.ReadCheckAddress[0], readCheck[0]);
                SetByte(session.ReadCheckAddress[0] + 1, readCheck[1]);
            }

            // The erase command is handled the same way, but only when the image is long enough to
            // contain its address.
            if (RawData.Count > (long)session.EraseCommandAddress[0])
            {
                commandByte = RawData[Convert.ToInt32(session.EraseCommandAddress[0])];

                if (commandByte > 0)
                {
                    commandByte &= 0x7F;
                    SetByte(session.EraseCommandAddress[0],
                        commandByte);
                    var eraseCheck = ByteUtilities.ComputeCheckBytes(BuildEraseCommand(session, 1 != 0).ToArray());
                    SetByte(session.EraseCheckAddress[0],
                        eraseCheck[0]);
                    SetByte(session.EraseCheckAddress[0] + 1,
                        eraseCheck[1]);
                }
            }

            // StartSession runs after all configuration edits and before the filters and times are
            // written. A failure here leaves the image edited but unsent.
            ErrorCode = StartSession(session, productInfo, handle);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            // productInfo is passed by ref, so the start method, next start and network settings
            // read below see any reassignment made there.
            WriteSmartProbeFilters(session, ref productInfo);

            var timeBytes = new List<byte>(10);

            if (!restricted)
            {
                if (productInfo.StartMethod == STARTMETHOD.SCHEDULED)
                {
                    // A scheduled start earlier than the value DateMath gives for UtcNow with a
                    // minus-two-minute span is moved up to that value. It is then stored as six
                    // bytes: year minus 1900, month, day, hour, minute, second.
                    if (productInfo.NextStart < DateMath.Invoke(DateTime.UtcNow, new TimeSpan(0, -2, 0)))
                    {
                        productInfo.NextStart = DateMath.Invoke(DateTime.UtcNow, new TimeSpan(0, -2, 0));
                    }

                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Year - 1900));
                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Month));
                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Day));
                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Hour));
                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Minute));
                    timeBytes.Add(Convert.ToByte(productInfo.NextStart.Second));

                    // On V34 firmware, bit 0x40 of the start mode is cleared for scheduled starts
                    // and set only for push-button starts.
                    if (FirmwareVersion == (ushort) FIRMWARE_VERSIONS.FIRMWARE_V34)
                    {
                        var startMode = RawData[Convert.ToInt32(session.StartModeAddress[0])];
                        startMode &= 0xBF;
                        SetByte(session.StartModeAddress[0], startMode);
                    }
                }
                else
                {
                    // Non-scheduled starts write the four bytes from ByteArrayFactory.Create(4) to
                    // the next-start field instead of six time bytes.
                    timeBytes.AddRange(ByteArrayFactory.Create(4));

                    if (FirmwareVersion == (ushort) FIRMWARE_VERSIONS.FIRMWARE_V34)
                    {
                        if (productInfo.StartMethod == STARTMETHOD.PUSH_BUTTON)
                        {
                            var startMode = RawData[Convert.ToInt32(session.StartModeAddress[0])];
                            startMode |= 0x40;
                            SetByte(session.StartModeAddress[0], startMode);
                        }
                        else
                        {
                            var startMode = RawData[Convert.ToInt32(session.StartModeAddress[0])];
                            startMode &= 0xBF;
                            SetByte(session.StartModeAddress[0], startMode);
                        }
                    }
                }

                WriteBytes(session.NextStartAddress[0],
                    timeBytes.ToArray());
            }

            // The list is reused for the device clock. The clock is written in both branches, in
            // the same year-minus-1900 layout, using the current UTC time.
            timeBytes.Clear();

            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Year - 1900));
            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Month));
            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Day));
            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Hour));
            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Minute));
            timeBytes.Add(Convert.ToByte(DateTime.UtcNow.Second));

            WriteBytes(session.ClockAddress[0],
                timeBytes.ToArray());
            // The value from ReadUInt16 is written after every other image edit in this method.
            WriteUShort(session.ChecksumAddress[0],
                ReadUInt16(session, 1 != 0), 1 != 0);

            if (!simulate)
            {
                // The channel is enabled before the delta write.
                handle.Channel.SetEnabled(1 != 0);

                // writeAll becomes false only for basic device types whose first WPA setting uses
                // a non-enterprise method. With no WPA settings, it stays true.
                bool writeAll = true;

                if (ByteUtilities.IsBasicDevice(productInfo.DeviceType))
                {
                    if (productInfo.NetworkInfo.WPASettings.Count > 0)
                    {
                        if (productInfo.NetworkInfo.WPASettings[0].AuthMethod != AUTH_PROTOCOL.ENTERPRISE)
                        {
                            writeAll = false;
                        }
                    }
                }

                ErrorCode = WriteDelta(handle.Channel, session, writeAll);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    handle.ErrorDetails = StringTable.GetString(3832);
                    return ErrorCode;
                }

                // Activation is verified only for legacy-encoded devices whose channel reports V50
                // firmware and whose requested report language differs from the one parsed from
                // LanguageBytes.
                if (UsesLegacyEncoding())
                {
                    if (handle.Channel.FirmwareVersion == (ushort)FIRMWARE_VERSIONS.FIRMWARE_V50)
                    {
                        if (productInfo.PDFInfo.PDFLanguage != (uint) ParseLanguage(LanguageBytes))
                        {
                            ErrorCode = VerifyActivation(session, handle, productInfo);

                            if (ErrorCode != ERROR_CODES.SUCCESS)
                            {
                                handle.ErrorDetails = StringTable.GetString(3915);
                                return ErrorCode;
                            }
                        }
                    }
                }
            }
            else
            {
                // When simulating, nothing is sent. The image and AccumulatedData must have equal
                // counts, or the start fails with ERROR_MEM.
                if (RawData.Count != AccumulatedData.Count)
                {
                    ErrorCode = ERROR_CODES.ERROR_MEM;
                    return ErrorCode;
                }
            }

            // In both modes, the register packet build result becomes the method's final result.
            ErrorCode = BuildRegisterPacket(session, productInfo, handle, simulate);

            return ErrorCode;
        }
    }
}
