/*
 * Moves logger data between a connected device and files: it reads and exports device contents,
 * saves a data file with optional records imported from CSV, exports a data selection, re-signs
 * file bytes, and writes calibration or LED settings. OpenDevice, SaveDataFile, UploadCalibration
 * and ApplyFirmwareSetting start with CheckAccess, then ConnectDevice or ConfigureProduct, then
 * device-level work. Each step stores its result in the shared ErrorCode property, and text goes
 * into ErrorDetails. Readings are decoded through device.DecodeReadings, which runs a second time
 * when the device sets ReadRepeat. The device, Session, Channel and Product state is shared with
 * the rest of the class.
 */
namespace DraveFen.SDK.DraveFenIO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    using FTD2XX_NET;

    using Calibration;

    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Reads the connected device and exports its decoded contents to aFilePath. The method
        /// stops at the first non-SUCCESS code from the access check, connection or decoding. Any
        /// exception becomes UNSPECIFIED_ERROR with a fixed message.
        /// </summary>
        internal ERROR_CODES OpenDevice(String aFilePath)
        {
            try
            {
                ErrorCode = CheckAccess(true);

                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                var aProductInformation = new ProductInfo();

                ErrorCode = ConnectDevice(ref aProductInformation, false, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                // Decoding runs once, and again if the device sets ReadRepeat. Only the last
                // result is checked. Clearing the flag keeps the next call from repeating as well.
                ErrorCode = device.DecodeReadings(Session, ref aProductInformation, Channel, this);

                if (device.ReadRepeat)
                {
                    ErrorCode = device.DecodeReadings(Session, ref aProductInformation, Channel, this);
                    device.ReadRepeat = false;
                }
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                var aDevice = new DraveFenSerializer();
                ErrorCode = aDevice.ExportToFile(this, aFilePath);
                // DeviceID is reset after the export attempt whatever ExportToFile returned, and
                // the export's code is what the method returns.
                device.DeviceID = (DEVICE_TYPE)IOC.DEVICE_NOT_SET;
            }
            catch
            {
                ErrorDetails = MessageStrings.MSG6526;
                ErrorCode = ERROR_CODES.UNSPECIFIED_ERROR;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Works like OpenDevice, but first pulls data records from the device, together with
        /// records optionally read from a CSV file. It then writes a FileData whose user section is
        /// the default header followed by the calibration bytes the device returned.
        /// </summary>
        internal ERROR_CODES SaveDataFile(String aFilePath, String aCSVDataFilePath = null)
        {
            try
            {
                ErrorCode = CheckAccess(true);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                var aProductInformation = new ProductInfo();

                ErrorCode = ConnectDevice(ref aProductInformation, false, false);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                //  Data File
                var anImportedData = new List<Tuple<TimeSpan, Byte[]>>();
                if (aCSVDataFilePath != null)
                {
                    try
                    {
                        // The whole file is read into memory and decoded as ASCII.
                        using (var aStreamReader = new StreamReader(new MemoryStream(File.ReadAllBytes(aCSVDataFilePath).Select(c => (Byte)(c)).ToArray()), System.Text.Encoding.ASCII))
                        {
                            while (aStreamReader.EndOfStream == false)
                            {
                                var aDataLine = aStreamReader.ReadLine();
                                // Each line gets a copy of the separator characters with the
                                // second one replaced by an apostrophe, so it splits into at most
                                // two parts. This needs the separator constant to have at least
                                // two characters.
                                var aSplitters = IOC.SPORTS_DATA_FILE_DATE_RECORD_SEPARATOR.ToCharArray();
                                aSplitters[IOC.ONE] = IOC.APOSTROPHE;

                                var aRecord = aDataLine.Split(aSplitters, IOC.TWO);

                                // The first field holds seconds as a double; for example "90"
                                // becomes a TimeSpan of 1:30. A non-numeric field throws outside
                                // the IOException handler, so the whole save ends with
                                // UNSPECIFIED_ERROR.
                                var aDateTime = TimeSpan.FromSeconds(Convert.ToDouble(aRecord[IOC.ZERO]));
                                // A line without a second field yields an empty payload. Otherwise
                                // the rest of the line, including any further separator
                                // characters, is ASCII-encoded.
                                var aRecordValue = aRecord.Length == IOC.ONE ? new Byte[IOC.ZERO] : System.Text.Encoding.ASCII.GetBytes(aRecord[IOC.ONE]);

                                anImportedData.Add(new Tuple<TimeSpan, Byte[]>(aDateTime, aRecordValue));
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }
                }

                var aProductCalibration = new List<Byte>();
                // The device read fills aProductCalibration, and the imported records are handed
                // to it with that list.
                ErrorCode = device.ReadDataRecords(Session, Channel, this, ref aProductCalibration, anImportedData);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                ErrorCode = device.DecodeReadings(Session, ref aProductInformation, Channel, this);

                if (device.ReadRepeat)
                {
                    ErrorCode = device.DecodeReadings(Session, ref aProductInformation, Channel, this);
                    device.ReadRepeat = false;
                }
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                var aFileData = new FileData();
                // User data is the default header bytes followed by the calibration bytes. Count
                // is set only after both appends so that it matches the final list length.
                aFileData.UserData.Data.AddRange(IOC.HEADER_DEFAULT.ToCharArray().Select(aChar => Convert.ToByte(aChar)));
                aFileData.UserData.Data.AddRange(aProductCalibration);
                aFileData.UserData.Count = (UInt32)aFileData.UserData.Data.Count;

                var aDevice = new DraveFenSerializer();
                // BuildFileData completes the remaining sections before WriteFileData stores them
                // at aFilePath. A failure here returns before anything is written.
                ErrorCode = aDevice.BuildFileData(this, ref aFileData, null, true);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                ErrorCode = aDevice.WriteFileData(aFilePath, aFileData);

            }
            catch
            {
                ErrorDetails = MessageStrings.MSG6657;
                ErrorCode = ERROR_CODES.UNSPECIFIED_ERROR;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Exports only the chosen aDataSelection from device data that is already loaded. Unlike
        /// the other export paths it makes no access check or connection, so device must already be
        /// set.
        /// </summary>
        internal ERROR_CODES SelectData(String aFilePath, DataSelection aDataSelection)
        {
            try
            {
                if (device == null)
                {
                    ErrorDetails = MessageStrings.MSG6752;
                    ErrorCode = ERROR_CODES.UNSPECIFIED_ERROR;
                    return ErrorCode;
                }

                ErrorCode = ByteUtilities.ValidateHandle(this);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return ErrorCode;
                }

                var aDevice = new DraveFenSerializer();

                ErrorCode = aDevice.ExportToFile(this, aFilePath, aDataSelection);

                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // filePath is recorded only after a successful export, so a failed export
                    // keeps the previous path.
                    filePath = aFilePath;
                }
            }
            catch
            {
                ErrorDetails = MessageStrings.MSG6843;
                ErrorCode = ERROR_CODES.UNSPECIFIED_ERROR;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Parses aResult as a file image, updates its signature for aType and rebuilds the bytes.
        /// aResult is replaced only when both steps succeed. Otherwise it keeps the bytes passed
        /// in, and ErrorDetails names the stage that failed.
        /// </summary>
        internal ERROR_CODES ReprocessFileBytes(ref Byte[] aResult, Byte aType)
        {
            var aExportDevice = new List<Byte>(aResult);

            var aFileData = new FileData();
            var aDevice = new DraveFenSerializer();

            var aMessage = String.Empty;

            ErrorCode = aDevice.ParseFile(aExportDevice, ref aFileData, ref aMessage);
            // The parser's message is stored first; a fixed message replaces it if parsing or
            // signing fails.
            ErrorDetails = aMessage;

            if (ErrorCode == ERROR_CODES.SUCCESS)
            {
                ErrorCode = aDevice.UpdateSignature(ref aFileData, aType);
                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // The sections are joined in this order: header, raw data, user data,
                    // signatures, spare.
                    aExportDevice.Clear();
                    aExportDevice.AddRange(aFileData.FileHeader.Data.ToArray());
                    aExportDevice.AddRange(aFileData.RawData.Data.ToArray());
                    aExportDevice.AddRange(aFileData.UserData.Data.ToArray());
                    aExportDevice.AddRange(aFileData.Signatures.Data.ToArray());
                    aExportDevice.AddRange(aFileData.Spare.Data.ToArray());
                    aResult = aExportDevice.ToArray();
                }
                else
                {
                    ErrorDetails = MessageStrings.MSG6930;
                }
            }
            else
            {
                ErrorDetails = MessageStrings.MSG6579;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Sends the product's channel and user info to UserServer.UpdateAccount and makes no
        /// access check first.
        /// </summary>
        internal ERROR_CODES Authenticate()
        {
            ErrorCode = UserServer.UpdateAccount(Product.ChannelInfo, Product.UserInfo);

            return ErrorCode;
        }

        /// <summary>
        /// Writes aCalibration to the device. Non-superusers are refused before file-backed devices
        /// are checked, so a non-superuser gets USER_IS_NOT_SUPERUSER even when the device came
        /// from a file.
        /// </summary>
        internal ERROR_CODES UploadCalibration(ProductCalibration aCalibration)
        {
            ErrorCode = CheckAccess(true);

            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                return ErrorCode;
            }

            if (DeviceSettings2.Instance.SuperUser == false)
            {
                ErrorCode = ERROR_CODES.USER_IS_NOT_SUPERUSER;
                return ErrorCode;
            }
            else if (device != null && device.FromFile)
            {
                ErrorCode = ERROR_CODES.FILE_NOT_SUPPORTED;
                return ErrorCode;
            }
            if (device == null)
            {
                var aProductInformation = new ProductInfo();

                // A SENSOR_SCALE_NOT_SUPPORTED result from setup is tolerated. That code is later
                // overwritten by the calibration result or by UPGRADE_NOT_SUPPORTED.
                ErrorCode = ConfigureProduct(ref aProductInformation, CurrentScale, true);

                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.SENSOR_SCALE_NOT_SUPPORTED)
                    {
                        return ErrorCode;
                    }
                }
            }
            // For FridgeTag2 products setup runs again, even when it has just run above because
            // device was null.
            if (Product.DeviceType == LTD.FridgeTag2)
            {
                var aProductInformation = new ProductInfo();

                ErrorCode = ConfigureProduct(ref aProductInformation, CurrentScale, true);

                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.SENSOR_SCALE_NOT_SUPPORTED)
                    {
                        return ErrorCode;
                    }
                }
            }
            // Check if we support it
            if (device.LogEntries.Count > IOC.ZERO)
            {
                ErrorCode = device.WriteCalibration(Session, aCalibration, this);
            }
            else
            {
                // A device with no log entries gets this code, and no calibration is written.
                ErrorCode = ERROR_CODES.UPGRADE_NOT_SUPPORTED;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Marks the cache valid and builds ErrorDetails from the channel's last communication
        /// error. For STREAMING_FAILED the text is a fixed prefix, the error name and the channel
        /// details in parentheses. For any other error it is the name, a separator message and the
        /// details.
        /// </summary>
        private void UpdateCommError()
        {
            CacheValid = true;

            if (Channel.LastCommError == ReadingKind.STREAMING_FAILED)
            {
                ErrorDetails = MessageStrings.MSG5421 + Channel.LastCommError.ToString() + IOC.OPEN_PARENTHESIS + Channel.ErrorDetails + IOC.CLOSE_PARENTHESIS;
                return;
            }

            ErrorDetails = Channel.LastCommError.ToString() + MessageStrings.MSG3902 + Channel.ErrorDetails;
        }

        /// <summary>
        /// Sends the LED setting aLED to the device, and the allowed values depend on firmware
        /// level. LEVEL_30, LEVEL_31 and LEVEL_3010 accept 0–1, LEVEL_3020 accepts 0–6, LEVEL_57
        /// accepts 0–10, and any other level gets OPERATION_NOT_SUPPORTED. For example, LEVEL_3020
        /// with aLED 7 returns OPERATION_OUT_OF_RANGE, and no device command is sent.
        /// </summary>
        internal ERROR_CODES ApplyFirmwareSetting(Byte aLED)
        {
            ErrorCode = CheckAccess(true);

            if (ErrorCode != ERROR_CODES.SUCCESS)
            {
                return ErrorCode;
            }
            else if (device != null && device.FromFile)
            {
                ErrorCode = ERROR_CODES.FILE_NOT_SUPPORTED;
                return ErrorCode;
            }

            if (device == null)
            {
                // With no device yet, product setup runs first, as in UploadCalibration.
                var aProductInformation = new ProductInfo();
                ErrorCode = ConfigureProduct(ref aProductInformation, CurrentScale, true);
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.SENSOR_SCALE_NOT_SUPPORTED)
                    {
                        return ErrorCode;
                    }
                }
            }
            // Unlike UploadCalibration, the FridgeTag2 case does not rerun setup. It only
            // re-checks the code left by the earlier steps, which is SUCCESS when device already
            // existed.
            if (Product.DeviceType == LTD.FridgeTag2)
            {
                if (ErrorCode != ERROR_CODES.SUCCESS)
                {
                    if (ErrorCode != ERROR_CODES.SENSOR_SCALE_NOT_SUPPORTED)
                    {
                        return ErrorCode;
                    }
                }
            }
            // Check if we support it
            if ((device.FirmwareVersion != PRODUCT_VERSION.LEVEL_30) && (device.FirmwareVersion != PRODUCT_VERSION.LEVEL_31) && (device.FirmwareVersion != PRODUCT_VERSION.LEVEL_3010) && (device.FirmwareVersion != PRODUCT_VERSION.LEVEL_3020) && (device.FirmwareVersion != PRODUCT_VERSION.LEVEL_57))
            {
                ErrorCode = ERROR_CODES.OPERATION_NOT_SUPPORTED;
                return ErrorCode;
            }
            // Exactly one of the three level branches below runs, because they test separate
            // levels and the check above has already returned for every other level.
            if ((device.FirmwareVersion == PRODUCT_VERSION.LEVEL_30) || (device.FirmwareVersion == PRODUCT_VERSION.LEVEL_31) || (device.FirmwareVersion == PRODUCT_VERSION.LEVEL_3010))
            {
                if (aLED > IOC.ONE)
                {
                    ErrorCode = ERROR_CODES.OPERATION_OUT_OF_RANGE;
                }
                else
                {
                    ErrorCode = device.ProcessCommand(aLED, Session, Product);
                    if (ErrorCode != ERROR_CODES.SUCCESS)
                    {
                        ErrorDetails = device.ErrorDetails;
                    }
                    else
                    {
                        // After a successful command the change is written with WriteDelta. Its
                        // code is kept only in a local, so the method returns the code from
                        // ProcessCommand.
                        ERROR_CODES aTempErrorCode = device.WriteDelta(Channel, Session, false);
                    }
                }
            }
            if (device.FirmwareVersion == PRODUCT_VERSION.LEVEL_3020)
            {
                if (aLED > IOC.SIX)
                {
                    ErrorCode = ERROR_CODES.OPERATION_OUT_OF_RANGE;
                }
                else
                {
                    ErrorCode = device.ProcessCommand(aLED, Session, Product);
                    if (ErrorCode != ERROR_CODES.SUCCESS)
                    {
                        ErrorDetails = device.ErrorDetails;
                    }
                    else
                    {
                        ERROR_CODES aTempErrorCode = device.WriteDelta(Channel, Session, false);
                    }
                }
            }
            if (device.FirmwareVersion == PRODUCT_VERSION.LEVEL_57)
            {
                if (aLED > IOC.TEN)
                {
                    ErrorCode = ERROR_CODES.OPERATION_OUT_OF_RANGE;
                }
                else
                {
                    ErrorCode = device.ProcessCommand(aLED, Session, Product);
                    if (ErrorCode != ERROR_CODES.SUCCESS)
                    {
                        ErrorDetails = device.ErrorDetails;
                    }
                    else
                    {
                        ERROR_CODES aTempErrorCode = device.WriteDelta(Channel, Session, false);
                    }
                }
            }
            return ErrorCode;
        }
    }
}
