/*
 * Decides whether a device's calibrated-on date should be advanced, and if so writes the new date
 * and fresh check bytes into the device image. It also reads and verifies an eight-byte product
 * status block. UpdateCalibratedOnDate takes the calibration type from the product info and picks
 * addresses by firmware version. It stops early on any failed precondition, then derives the date
 * only for types 0 and 2. ReadLogData and EncodeConfig are overridable hooks whose base versions
 * do nothing and report SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        internal virtual void UpdateCalibratedOnDate(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo info, bool isBackgroundCheck = false)
        {
            uint CalType = info.NumberOfStarts;
            // Firmware 13 keeps the four-byte encoded date at a different address table entry than
            // every other firmware version.
            uint CalDelayMins = FirmwareVersion == 13 ? session.Lt013Addresses[20] : session.CalibrationAddresses[16];
            bool bCalRequired = true;
            // GetConfigTimestamp also sets bCalRequired through the ref argument, and a false
            // value ends the method at the guard below.
            System.DateTime TimeStampForCalibration = ByteUtilities.GetConfigTimestamp(info, ref bCalRequired);
            System.DateTime Epoch_2000 = new System.DateTime(2000, 1, 1);
            TimeSpan sendRasterBasedCal = new TimeSpan(0, 24, 0, 0);
            TimeSpan sendLcidBasedCal = new TimeSpan(0, 0, 1, 0);
            // Firmware 20, 21 and 22 wait 24 hours after the config timestamp; every other version
            // waits one minute.
            TimeSpan calDelay = (FirmwareVersion == 20 || FirmwareVersion == 21 || FirmwareVersion == 22) ? sendRasterBasedCal : sendLcidBasedCal;
            TimeSpan calCertValidity = info.CalCertValidity;
            // Nothing is changed for timestamps before the year 2000, calibration types above 2,
            // or an install key other than 0 or 22.
            if (!bCalRequired || ((
                                    Epoch_2000 > TimeStampForCalibration ||
                                    info.ExtraFlags.HasFlag(DraveFen.SDK.DraveFenIO.EXTRA_FLAGS.NONE) ||
                                    CalType > 2 ||
                                    CalInstallKey != 0 && CalInstallKey != 22
                                )))
                return;

            DateTime dtIsensorMFD = DateTime.MinValue;
            // The stored date is read from RawData, not from the product info, and a date that
            // decodes to MinValue, or an unset CreatedAt, stops the update.
            byte[] buffer = SliceBuffer(CalDelayMins, 4, RawData);
            dtIsensorMFD = DecodeDate(ByteUtilities.BytesToUInt32(buffer));

            if (dtIsensorMFD == DateTime.MinValue || CreatedAt == DateTime.MinValue)
                return;

            DateTime dtToday = DateTime.Today;
            bool bLastCalibratedDateToBeUpdated = false;
            DateTime LastCalibratedAtTime = DateTime.MinValue;

            // Type 0 is handled only outside background checks, and type 1 never sets a date, so
            // the flag stays false for those cases.
            if (CalType == 0 && !isBackgroundCheck)
            {
                // DateTime.Today is midnight, so a 10:00 timestamp with a 24-hour delay gives
                // 10:00 the next day, and the update happens only from the following day.
                if (DateTime.Compare(dtToday, TimeStampForCalibration.Add(calDelay)) >= 0)
                {
                    bLastCalibratedDateToBeUpdated = true;
                    LastCalibratedAtTime = TimeStampForCalibration.Add(calDelay);
                }
                else
                {
                    bLastCalibratedDateToBeUpdated = false;
                    LastCalibratedAtTime = DateTime.Today;
                }
            }
            else if (CalType == 2)
            {
                // Type 2 uses the earlier of the first reading and the delayed timestamp, and only
                // when readings exist and are not flagged as time-shifted.
                if (info.NumOfReadings > 0 && !info.ReadingsFlag.HasFlag(DraveFen.SDK.DraveFenIO.READING_FLAGS.TIMESHIFTED))
                {
                    DateTime FirstLoggingTimestamp = info.FirstReading;
                    if (FirstLoggingTimestamp < TimeStampForCalibration.Add(calDelay))
                        LastCalibratedAtTime = FirstLoggingTimestamp;
                    else
                        LastCalibratedAtTime = TimeStampForCalibration.Add(calDelay);

                    bLastCalibratedDateToBeUpdated = true;
                }
            }

            if (bLastCalibratedDateToBeUpdated)
            {
                info.Sensors[0].CalibratedOn = LastCalibratedAtTime;

                // Firmware 13 also refreshes the write-command check bytes; both branches write
                // the date first and the check bytes after it.
                if (FirmwareVersion == 13)
                {
                    WriteBytes(session.Lt013Addresses[16], EncodeDate(LastCalibratedAtTime));
                    WriteBytes(session.WriteStampAddresses[32], ByteUtilities.ComputeCheckBytes(BuildWriteCommand(session, true).ToArray()));
                    WriteBytes(session.ReadStampAddresses[36], ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, true).ToArray()));
                }
                else
                {
                    WriteBytes(session.CalibrationAddresses[4], EncodeDate(LastCalibratedAtTime));
                    WriteBytes(session.ReadStampAddresses[20], ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, true).ToArray()));
                }
            }
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES ReadLogData(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.DraveFenHandle hDraveFen)
        {
            return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }

        private DraveFen.SDK.DraveFenIO.ERROR_CODES ReadProductStatus(PortDriver port)
        {
            // Eight bytes are read from offset 0: six status bytes followed by two check bytes.
            var status = port.ReadBytes(0, 8);
            if (port.LastCommError != 0 || status == null)
            {
                // The formatted communication error code and a separator are put in front of any
                // earlier ErrorDetails text.
                ErrorDetails = port.LastCommError.ToString(StringTable.Get(2976)) + StringTable.Get(473) + ErrorDetails;
                ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.IO_ERROR;
                return ErrorCode;
            }

            // verify status by checking with CRC
            var crc_part_1_2 = ByteUtilities.ComputeCheckBytes(ArrayHelper2.Slice<byte>(status, 0, 6));
            // The check bytes are computed over bytes 0 to 5 and compared with bytes 6 and 7, so a
            // mismatch fails the read with NOK before any status field is taken.
            if (crc_part_1_2[0] != status[6] || crc_part_1_2[1] != status[7])
            {
                ErrorDetails = StringTable.Get(10826);
                ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.FAILURE;
                return ErrorCode;
            }

            // Only the first four bytes are kept, and byte 2 is stored in CalibrationBytes but not
            // decoded into a flag.
            status = ArrayHelper2.Slice<byte>(status, 0, 4);
            CalibrationBytes = status;
            LTStatus = (ModuleFlags)Convert.ToInt32(status[0]);
            AlertStatus = (ControlFlags)Convert.ToInt32(status[1]);
            UStatus = (PermissionFlags)Convert.ToInt32(status[3]);
            // On success ErrorCode is returned unchanged, so the caller gets whatever value it
            // held before this read.
            return ErrorCode;
        }

        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES EncodeConfig(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.DraveFenHandle hDraveFen, List<byte> confData)
        {
            return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }
    }
}
