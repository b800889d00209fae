/*
 * Reads a data logger's settings page and fetches per-day summary records. TransferData runs first
 * in the flow shown: it decodes the settings bytes into a DeviceStatusRecord, replaces Session
 * with the memory-location tables for that firmware, fills the caller's delay, flags and firmware
 * values, and caches the raw bytes. The two day-summary getters check access and firmware. When
 * the device's RawData does not yet reach the date location that Session gives, they call
 * ReadProductInfo, then return a DeepCopy of the device's summary. Results also land in the shared
 * ErrorCode field, which GetErrorDetails reports later.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        #region Internal functions

        /// <summary>
        /// Returns device.TicDay for firmware 12 through 16 only, first refreshing product info
        /// when RawData is too short to hold the current-date location.
        /// </summary>
        internal ERROR_CODES GetTicDaySummary(ref TicDaySummary daySummary)
        {
            if (disposed)
                return ERROR_CODES.LTH_ERR_UNKNOWN;

            // The result is kept in the ErrorCode field, so a failure here is also what
            // GetErrorDetails reports afterwards.
            ErrorCode = CheckAccess(true);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            // A zero firmware version stops here with whatever RefreshErrorState returns, before
            // any range check.
            if(device.FirmwareVersion == 0)
                return RefreshErrorState();


            //make sure the product supports this data
            if (device.FirmwareVersion < FIRMWARE.FIRMWARE_12 || device.FirmwareVersion > FIRMWARE.FIRMWARE_16)
                return ERROR_CODES.LTH_ERR_NOT_SUPPORTED;

            // Uses <=, so a RawData count exactly equal to the location still triggers a fresh
            // product-info read; GetTridDaySummary uses a strict < instead.
            if(device.RawData.Count <= Session.CurrentDateLocations[Scales.SENSOR_TEMP])
            {
                // A true result from WaitWhileLocked means the port stayed locked, so the call
                // gives up with LTH_ERR_BUSY rather than reading.
                if (PortEnumerator.WaitWhileLocked(this))
                    return ERROR_CODES.LTH_ERR_BUSY;

                ProductInfo pInfo = new ProductInfo();
                ErrorCode = ReadProductInfo(ref pInfo, CurrentScale, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;
            }

            daySummary = ByteUtilities.DeepCopy<TicDaySummary>(device.TicDay);

            // Returns the device's own error code, not the handle's, so a device-side error is
            // reported even after every check above succeeded.
            return device.ErrorCode;
        }

        /// <summary>
        /// Handles firmware 20, 22, 23 and 24; sensorNumber picks an entry from TridDayList on
        /// multi-sensor devices and must be 0 otherwise.
        /// </summary>
        internal ERROR_CODES GetTridDaySummary(ref TridDaySummary daySummary, Int16 sensorNumber = 0)
        {
            if (disposed)
                return ERROR_CODES.LTH_ERR_UNKNOWN;

            ErrorCode = CheckAccess(true);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            if(device.FirmwareVersion == 0)
                return RefreshErrorState();

            //make sure the product supports this data
            if (device.FirmwareVersion != FIRMWARE.FIRMWARE_20 &&
                device.FirmwareVersion != FIRMWARE.FIRMWARE_22 &&
                device.FirmwareVersion != FIRMWARE.FIRMWARE_23 &&
                device.FirmwareVersion != FIRMWARE.FIRMWARE_24)
                return ERROR_CODES.LTH_ERR_NOT_SUPPORTED;

            // Firmware 20 compares against CurrentDateLocations, while 22 to 24 compare against
            // SensorDateLocations below; TransferData can zero the firmware 20 entry, and then
            // this read is never triggered.
            if ((device.FirmwareVersion == FIRMWARE.FIRMWARE_20) &&
                (device.RawData.Count < Session.CurrentDateLocations[Scales.SENSOR_TEMP]))
            {
                if (PortEnumerator.WaitWhileLocked(this))
                    return ERROR_CODES.LTH_ERR_BUSY;

                ProductInfo pInfo = new ProductInfo();
                ErrorCode = ReadProductInfo(ref pInfo, CurrentScale, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;
            }

            if(((device.FirmwareVersion == FIRMWARE.FIRMWARE_22) ||
                (device.FirmwareVersion == FIRMWARE.FIRMWARE_23) ||
                (device.FirmwareVersion == FIRMWARE.FIRMWARE_24)) &&
                (device.RawData.Count < Session.SensorDateLocations[Scales.SENSOR_TEMP]))
            {
                if (PortEnumerator.WaitWhileLocked(this))
                    return ERROR_CODES.LTH_ERR_BUSY;

                ProductInfo pInfo = new ProductInfo();
                ErrorCode = ReadProductInfo(ref pInfo, CurrentScale, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                    return ErrorCode;
            }

            //convert byte data into objects and return it to the application.
            if (!device.MultiSensor)
            {
                // Single-sensor devices have only DaySummary, so any nonzero sensor number is
                // reported as unsupported rather than invalid.
                if (sensorNumber == 0)
                    daySummary = ByteUtilities.DeepCopy<TridDaySummary>(device.DaySummary);
                else
                    return ERROR_CODES.LTH_ERR_NOT_SUPPORTED;
            }
            else
            {
                // Bounds check on the list: with two entries, sensor 2 returns
                // LTH_ERR_INVALID_PARAMETER.
                if(device.TridDayList.Count <= sensorNumber)
                    return ERROR_CODES.LTH_ERR_INVALID_PARAMETER;

                daySummary = ByteUtilities.DeepCopy<TridDaySummary>(device.TridDayList[sensorNumber]);
            }

            return device.ErrorCode;
        }

        /// <summary>
        /// dataFlags is OR-ed into for firmware 11 to 17 but overwritten by the flag reads for
        /// firmware outside 11 to 19, so the caller's incoming bits survive only in some branches.
        /// </summary>
        internal ERROR_CODES TransferData(ref UInt32 delaySinceStart, ref DATA_FLAGS dataFlags, ref byte firmware, ref bool wasLoggerStarted)
        {
            ErrorCode = CheckAccess(true);
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;

            // Both outputs are cleared first, so every early return leaves the handle
            // uninitialised and reports the logger as not started.
            wasLoggerStarted = false;
            isInitialized = false;

            byte[] data = null;

            try
            {
                data = Channel.ReadBytes((byte)EepromValues.DRAVEFEN_SETTINGS_PAGE, (ushort)EepromValues.DRAVEFEN_CONFIG_BASE);
                // Either a channel error or a null buffer counts as a communication failure,
                // mapped through MapCommError.
                if (Channel.LastCommError != 0 || data == null)
                {
                    UpdateCommError();
                    ErrorCode = MapCommError(Channel.LastCommError);
                    return ErrorCode;
                }
                else if (Channel.ChipID != ChipType.LTH_FTDI2244)
                    data = ArrayHelper2.ReverseEndianness<byte>(data, DraveFenV3SettingsIndex.DRAVEFEN_DEVICE_ID, DraveFenV3SettingsLength.DRAVEFEN_DEVICE_ID);
                else if ((int)ArrayHelper.GetLength(data) < Marshal.SizeOf(typeof(DeviceStatusRecord)))
                {
                    ErrorCode = ERROR_CODES.LTH_ERR_UNKNOWN;
                    ErrorDetails = ReadingKind.BAD_RESPONSE_LENGTH.ToString();
                }

                DeviceStatusRecord APICfgs = new DeviceStatusRecord(data);
                bool specsFound = false;

                // Session is replaced even when no specs match; a false specsFound ends the call
                // with LTH_ERR_NOT_SUPPORTED.
                Session = new TableInitializer(APICfgs.Firmware, APICfgs.MajorRev, ref specsFound, (byte)0, (byte)0);
                if (!specsFound)
                {
                    ErrorCode = ERROR_CODES.LTH_ERR_NOT_SUPPORTED;
                    return ErrorCode;
                }

                firmware = APICfgs.Firmware;

                // Firmware 11: an SStatus outside the TransferComplete to Aborted range falls back
                // to readIntervalInMin. Otherwise the delay is days plus RTC seconds, so DStatus 2
                // with RTC 70000 gives 2 × SECONDS_IN_DAY + 65534.
                if (APICfgs.Firmware == FIRMWARE.FIRMWARE_11)
                {
                    if (APICfgs.SStatus < dStatusTransferComplete || APICfgs.SStatus > dStatusAborted)
                    {
                        delaySinceStart = readIntervalInMin;
                    }
                    else
                    {
                        // RTC values above 65535 are clamped to 65534; 65535 itself passes through
                        // unchanged.
                        UInt32 tmpRTC = (UInt32)(APICfgs.RTC > 65535 ? 65534 : APICfgs.RTC);

                        delaySinceStart = (uint)(APICfgs.DStatus * Time.SECONDS_IN_DAY) + tmpRTC;

                        if (APICfgs.SStatus == dStatusLoggingCompleteInMemory)
                            wasLoggerStarted = true;

                        // A computed delay of zero is reported as INVALID_DELAY instead of a real
                        // zero delay.
                        if (delaySinceStart == 0)
                            delaySinceStart = Time.INVALID_DELAY;
                    }

                    dataFlags |= DATA_FLAGS.DataPackInformationMask;
                }
                else if ((APICfgs.Firmware >= FIRMWARE.FIRMWARE_12 && APICfgs.Firmware < FIRMWARE.FIRMWARE_18))
                {
                    if (APICfgs.DStatus > dataUnknown)
                        delaySinceStart = APICfgs.DStatus;
                    else if (APICfgs.SStatus == dStatusTransferComplete || APICfgs.SStatus == dStatusLogging)
                    {
                        delaySinceStart = readIntervalInMin;
                    }
                    else
                        delaySinceStart = Time.INVALID_DELAY;

                    if (APICfgs.SStatus == dStatusLoggingCompleteInMemory)
                        wasLoggerStarted = true;

                    if (APICfgs.SStatus < dStatusTransferComplete || APICfgs.SStatus > dStatusAborted)
                        delaySinceStart = readIntervalInMin;

                    dataFlags |= DATA_FLAGS.DataPackInformationMask;
                    // This early return skips caching, ComputeReadLength and the flag reads, and
                    // leaves isInitialized false.
                    return ErrorCode;
                }


                if (APICfgs.Firmware == FIRMWARE.FIRMWARE_18)
                {
                    if ((APICfgs.SStatus == dStatusLoggingCompleteInMemory) ||
                        (APICfgs.SStatus == dStatusAbortedInMemory) ||
                        (APICfgs.SStatus == dStatusLogging))
                        wasLoggerStarted = true;
                }
                else if (APICfgs.Firmware < FIRMWARE.FIRMWARE_11 || APICfgs.Firmware > FIRMWARE.FIRMWARE_19)
                {
                    // For firmware outside 11 to 19, the logger counts as started only when the
                    // stop is marked valid and the stop reason is a user abort or an alarm stop.
                    ModuleFlags flags = (ModuleFlags)APICfgs.LStatus;

                    if (flags.HasFlag(ModuleFlags.STOP_VALID))
                    {
                        if (flags.HasFlag(ModuleFlags.MAIN_USER_ABORTED) ||
                            flags.HasFlag(ModuleFlags.REAL_TIME_ALARM_STOP) ||
                            flags.HasFlag(ModuleFlags.DELAY_ALARM_STOP))
                        {
                            wasLoggerStarted = true;
                        }
                    }
                }

                // Copy EEPROM config to the handle.
                CachedBytes.Clear();
                // CachedBytes now holds the settings bytes after any endianness reversal above.
                CachedBytes.AddRange(data);

                // ComputeReadLength receives the delay by reference and may change it before it
                // reaches the caller.
                ErrorCode = ComputeReadLength(ref delaySinceStart);
                if (ErrorCode != ERROR_CODES.SUCCESS) return ErrorCode;

                // read flags if available
                if (APICfgs.Firmware < FIRMWARE.FIRMWARE_11 || APICfgs.Firmware > FIRMWARE.FIRMWARE_19)
                {
                    StepCode step = StepCode.Single;

                    // The flag block is read from the alarm-flag location itself, so the index
                    // works out to 0 and dataFlags becomes the block's first byte.
                    if (ByteUtilities.HasAlarmFlags(APICfgs.Firmware))
                    {
                        if (Channel.FirmwareVersion != 0)
                        {
                            UInt32 flagMemLoc = Session.AlarmFlagLocations[Scales.SENSOR_TEMP];
                            FallbackData = Channel.ReadData(flagMemLoc, (uint)EepromValues.FLAG_BLOCK_SIZE, StepCode.Single, (byte)EepromValues.DRAVEFEN_SETTINGS_PAGE, (ushort)EepromValues.DRAVEFEN_LOG_BASE).ToArray();
                            dataFlags = (DATA_FLAGS)FallbackData[(int)(Session.AlarmFlagLocations[Scales.SENSOR_TEMP] - flagMemLoc)];
                        }
                    }

                    // Above firmware 24, a block read replaces any flags set just before, and a
                    // failed read returns the resolved error. A set read-once-go bit in LControl
                    // adds LOGGER_STOPTIME_VALUE.
                    if (APICfgs.Firmware > FIRMWARE.FIRMWARE_24)
                    {
                        step = StepCode.Block;
                        List<byte> flagBytes = Channel.ReadData(Session.AlarmFlagLocations[Scales.SENSOR_TEMP], (uint)EepromValues.FLAG_BLOCK_SIZE, step, (byte)EepromValues.DRAVEFEN_SETTINGS_PAGE, (ushort)EepromValues.DRAVEFEN_LOG_BASE);
                        byte[] flagData = flagBytes.ToArray();
                        ERROR_CODES readError = ByteUtilities.ResolveErrorCode(Channel, flagBytes);
                        if (readError != ERROR_CODES.SUCCESS)
                        {
                            ErrorCode = readError;
                            return ErrorCode;
                        }

                        dataFlags = (DATA_FLAGS)flagData[0];
                        if ((APICfgs.LControl & loggerStatusReadOnceGo) > 0)
                        {
                            dataFlags = (DATA_FLAGS)((int)dataFlags | DataFlags64_t.LOGGER_STOPTIME_VALUE);
                        }
                    }
                    else if (APICfgs.Firmware == FIRMWARE.FIRMWARE_22)
                    {
                        // Firmware 22 reads no memory: a masked LControl status past
                        // LOGGING_WAIT_TO_START_19 yields LOGGER_STOPTIME_VALUE, otherwise
                        // READ_ONCE_AND_DELAY_ACTIVE.
                        dataFlags = (DATA_FLAGS)(((APICfgs.LControl & ROCU2_LOGGERSTATUS19_MASK) > LOGGING_WAIT_TO_START_19) ? DataFlags64_t.LOGGER_STOPTIME_VALUE : DataFlags64_t.READ_ONCE_AND_DELAY_ACTIVE);
                    }
                    else
                    {
                        UInt32 loggingDoneLocation = Session.LoggingDoneFlagLocations[Scales.SENSOR_TEMP];
                        // A zero logging-done location means the table has none, so the data-flag
                        // location is read instead.
                        if (loggingDoneLocation == 0)
                            loggingDoneLocation = Session.DataFlagLocations[Scales.SENSOR_TEMP];
                        FallbackData = Channel.ReadData(loggingDoneLocation, (uint)EepromValues.FLAG_BLOCK_SIZE, StepCode.Single, (byte)EepromValues.DRAVEFEN_SETTINGS_PAGE, (ushort)EepromValues.DRAVEFEN_LOG_BASE).ToArray();
                        dataFlags = (DATA_FLAGS)FallbackData[(int)(Session.AlarmFlagLocations[Scales.SENSOR_TEMP] - loggingDoneLocation)];

                        byte logStatus = (byte)(FallbackData[DraveFenV3SettingsIndex.LOGGER_STATUS] & (byte)LoggingStatus.LOGGERSTATUS19_MASK);
                        // For firmware 20, a finished or aborted log with an alarm zeroes the
                        // current-date location in Session, which changes the RawData check in
                        // GetTridDaySummary.
                        if (APICfgs.Firmware == FIRMWARE.FIRMWARE_20)
                        {
                            if ((logStatus == (byte)LoggingStatus.LOGGING_DONE_AND_ALARM_OCCURRED_19) ||
                                (logStatus == (byte)LoggingStatus.LOGGING_ABORTED_AND_ALARM_OCCURRED_19))
                                Session.CurrentDateLocations[Scales.SENSOR_TEMP] = 0;
                        }
                    }
                }
            }
            catch
            {
                // Any exception in the read-and-decode sequence is reported as LTH_ERR_UNKNOWN,
                // and isInitialized stays false.
                ErrorCode = ERROR_CODES.LTH_ERR_UNKNOWN;
                return ErrorCode;
            }

            // The handle is marked initialised only when ErrorCode is still SUCCESS after all the
            // steps above.
            if (ErrorCode == ERROR_CODES.SUCCESS)
                isInitialized = true;

            return ErrorCode;

        }

        internal string GetErrorDetails()
        {
            return ErrorDetails;
        }

        /// <summary>
        /// Gives the detail text together with the last ErrorCode, so the caller gets both from one
        /// call.
        /// </summary>
        internal ERROR_CODES GetErrorDetails(ref string errDetails)
        {
            errDetails = ErrorDetails;
            return ErrorCode;
        }

        #endregion Internal functions

    }
}
