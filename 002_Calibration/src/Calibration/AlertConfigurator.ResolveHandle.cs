using System;
using System.Collections.Generic;

namespace Calibration
{
    internal abstract partial class AlertConfigurator : BranchInstruction
    {
        /// <summary>
        /// Reads the identity block, unlocks the device and rewrites its configuration registers.
        /// Early returns hand back ErrorCode directly, bypassing the formatOk check at the end.
        /// </summary>
        protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ResolveHandle(TableInitializer tables, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            bool formatOk = true;

            try
            {
                EnsureBufferFilled();

                bool lightSensorFitted = false;

                List<byte> deviceInfo = new List<byte> { };

                // Pause before reading the identity block.
                System.Threading.Thread.Sleep(ConstantTable.Get(69716));
                ErrorCode = ParseFrame(tables, handle, ref deviceInfo, ref formatOk, ref lightSensorFitted);

                if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS) return ErrorCode;
                else
                {
                    // Configuration is written only when the identity block parsed as formatted;
                    // otherwise control falls to the final return with a format error.
                    if (formatOk == true)
                    {
                        bool authenticated = false;
                        short attempts = 0;

                        // Up to 15 unlock attempts; the loop ends on the first ERROR_OK. If all
                        // fail, the last failure code is returned and nothing is written.
                        while ((authenticated == false) && (attempts < 15))
                        {
                            ErrorCode = Authenticate
                                (handle.Channel, tables, true);

                            if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                            {
                                attempts++;
                            }
                            else
                            {
                                authenticated = true;
                            }
                        }

                        if (authenticated == false) return ErrorCode;

                        //Initialize the Address Pointer registers
                        WriteBytes((uint)ConstantTable.Get(69744), (deviceInfo.GetRange(ConstantTable.Get(69748), ConstantTable.Get(69752))).ToArray());
                        SetByte((uint)ConstantTable.Get(69756), deviceInfo[ConstantTable.Get(69760)]);
                        SetByte((uint)ConstantTable.Get(69764), deviceInfo[ConstantTable.Get(69768)]);
                        SetByte((uint)ConstantTable.Get(69772), deviceInfo[ConstantTable.Get(69776)]);

                        bool extendedStatus;
                        DraveFen.SDK.DraveFenIO.DATA_FLAGS timezoneFlags;
                        int utcOffsetSeconds;
                        DraveFen.SDK.DraveFenIO.ProductInfo productInfo;
                        bool dateValid;
                        DateTime manufactureDate;
                        byte uartMode;
                        byte curveType;
                        byte[] checkBytes;

                        //Initialize the status registers.
                        for (UInt32 address = 0x2e; address < 0x2e + 10; address += 2)
                        {
                            SetByte(address, 0xFF);
                        }

                        for (UInt32 address = 0x38; address < 0x38 + 10; address += 2)
                        {
                            SetByte(address, 0xFF);
                        }

                        //Set the Product ID and calibration flag
                        ProductID = (byte)(deviceInfo[0x00] & 0x1F);
                        extendedStatus = SupportsExtendedStatus();
                        // The light-sensor flag decides both the flag byte and the product code;
                        // with a light sensor, extended status picks LX1352, otherwise LX1353, and
                        // without one LX1350.
                        SetByte((uint)ConstantTable.Get(69820), (byte)(lightSensorFitted == true ? 0x80 : 0x00));
                        SetByte((uint)ConstantTable.Get(69832),
                            (byte)((lightSensorFitted == true) ? ((extendedStatus == true) ? (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1352_LIGHT : (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1353_LIGHT_TEMP) : (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1350_TEMP));

                        SetByte((uint)ConstantTable.Get(69848), (byte)((lightSensorFitted == true) ? 0x04 : 0x00));
                        // Repeats the product code written above at a second register so both
                        // places stay in agreement.
                        SetByte((uint)ConstantTable.Get(69860),
                            (byte)((lightSensorFitted == true) ? ((extendedStatus == true) ? (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1352_LIGHT : (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1353_LIGHT_TEMP) : (byte)DraveFen.SDK.DraveFenIO.PRODUCT_ID.LX1350_TEMP));
                        SetByte((uint)ConstantTable.Get(69876), (byte)0x20);
                        SetByte((uint)ConstantTable.Get(69884), (byte)0x00);
                        SetByte((uint)ConstantTable.Get(69892), (byte)0x00);
                        for (UInt32 address = 0x80; address < 0x80 + 10; address += 2)
                        {
                            SetByte(address, (byte)0xFF);
                        }

                        SetByte(tables.Table001[ConstantTable.Get(69916)], (byte)ConstantTable.Get(69920));
                        SetByte(tables.Table002[ConstantTable.Get(69924)], (byte)ConstantTable.Get(69928));
                        SetByte(tables.Table003[ConstantTable.Get(69932)], (byte)ConstantTable.Get(69936));
                        SetByte(tables.Table003[ConstantTable.Get(69940)] + (uint)ConstantTable.Get(69944), (byte)ConstantTable.Get(69948));
                        SetByte(tables.Table005[ConstantTable.Get(69952)], (byte)ConstantTable.Get(69956));
                        SetByte(tables.Table006[ConstantTable.Get(69960)], (byte)ConstantTable.Get(69964));
                        SetByte(tables.Table007[ConstantTable.Get(69968)], (byte)ConstantTable.Get(69972));
                        SetByte(tables.Table007[ConstantTable.Get(69976)] + (uint)ConstantTable.Get(69980), (byte)ConstantTable.Get(69984));
                        for (UInt32 address = (uint)ConstantTable.Get(69988); address < (uint)ConstantTable.Get(70000); address += (uint)ConstantTable.Get(69996))
                        {
                            SetByte(address, (byte)ConstantTable.Get(69992));
                        }

                        //Update the event counter associated with the logging session.
                        SetByte(tables.EventCounterRegisters[ConstantTable.Get(70004)], 0x00);

                        //Update the application software version
                        SetByte(tables.SoftwareVersionRegisters[ConstantTable.Get(70012)], (byte)
                            (RevisionMajor >= 0x09 ? ConstantTable.Get(70020) : ConstantTable.Get(70024)));
                        SetByte(tables.ReleaseRegisters[ConstantTable.Get(70028)], (byte)0x02);
                        SetByte(tables.FeatureRegisters[ConstantTable.Get(70036)],
                            (byte)((lightSensorFitted == true) ? 0x01 : 0x00));
                        SetByte(tables.FeatureRegisters[ConstantTable.Get(70048)] + (uint)ConstantTable.Get(70052), (byte)0x00);

                        //Update the timezone
                        if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                        {
                            // The flag reflects only the moment of programming; it is not updated
                            // if the device is later used across a daylight-saving change.
                            timezoneFlags = DraveFen.SDK.DraveFenIO.DATA_FLAGS.TIMEZONE_ADJUST_FLAG;
                        }
                        else
                        {
                            timezoneFlags = DraveFen.SDK.DraveFenIO.DATA_FLAGS.NONE;
                        }
                        SetByte(tables.TimezoneFlagRegisters[ConstantTable.Get(70068)], (byte)timezoneFlags);

                        //Update the timezone offset in hours
                        utcOffsetSeconds = (int)(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes) * 60;
                        // GetUtcOffset already includes daylight saving, so during summer time
                        // this adds a second hour, e.g. UTC+1 with DST gives 7200 + 3600 = 10800
                        // seconds, stored as 3.
                        if (TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now))
                        {
                            utcOffsetSeconds += 3600;
                        }
                        // The hour count is clamped to byte range before being stored, so a
                        // negative offset is not written as its two's-complement byte.
                        SetByte(tables.TimezoneOffsetRegisters[ConstantTable.Get(70080)], ByteUtilities.ClampToByte(utcOffsetSeconds / 3600));

                        //Initialize the reserved registers
                        for (UInt32 address = 0xA8; address < 0xA8 + 10; address += 2)
                        {
                            SetByte(address, 0xFF);
                        }

                        //Update the STM32W UART Install Codes ROM array
                        WriteBytes(tables.UartRomRegisters[ConstantTable.Get(70104)], deviceInfo.GetRange(0x20, 18).ToArray());

                        // Only the serial number is filled in before the manufacture date is
                        // derived from it.
                        productInfo = new DraveFen.SDK.DraveFenIO.ProductInfo();
                        productInfo.SerialNumber = ByteUtilities.EncodeNibbles(deviceInfo.GetRange(0x7C, 4), false);
                        dateValid = false;
                        manufactureDate = ByteUtilities.GetManufactureDate(productInfo, ref dateValid);
                        // When no valid date can be derived, the Unix epoch is written instead, so
                        // the register is never left holding stale data.
                        if (dateValid == true)
                        {
                            WriteBytes(tables.UpdateTimeRegisters[ConstantTable.Get(70132)], EncodeDate(manufactureDate));
                        }
                        else
                        {
                            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);
                            WriteBytes(tables.UpdateTimeRegisters[ConstantTable.Get(70148)], EncodeDate(epoch));
                        }
                        // The check bytes are computed over the read command built from the
                        // registers staged so far, so this must follow all writes it is meant to
                        // cover.
                        WriteBytes(tables.UartRomRegisters[ConstantTable.Get(70152)], ByteUtilities.ComputeCheckBytes(
                            BuildReadCommand(tables, true).ToArray()));

                        //Update the STM32W UART Mode ROM Array
                        uartMode = (byte)(AccumulatedData[(int)tables.ModeIndices[ConstantTable.Get(70160)]] & 0x03);

                        UInt32 uartModeAddress = tables.UartModeRegisters[ConstantTable.Get(70168)];
                        int uartModeValue;
                        if ((uartMode == 0x00) || (uartMode == 0x03)) uartModeValue = (int)DraveFen.SDK.DraveFenIO.UART_MODES.RFM12_MODE;
                        else if ((uartMode == 0x01) || (uartMode == 0x02))
                        {
                            // Modes 1 and 2 depend on the firmware revision: 0xA and above select
                            // STM32W, older revisions fall back to USB multidrop.
                            if (RevisionMajor >= 0xA) uartModeValue = (int)DraveFen.SDK.DraveFenIO.UART_MODES.STM32W_MODE;
                            else uartModeValue = (int)DraveFen.SDK.DraveFenIO.UART_MODES.USB_MULTIDROP;
                        }
                        else uartModeValue = (int)DraveFen.SDK.DraveFenIO.UART_MODES.STM32W_MODE;

                        SetByte(uartModeAddress, (byte)uartModeValue);

                        //Update the main ROM Uart Fixed Trigger Level Array
                        WriteUShort(tables.TriggerLevelRegisters[ConstantTable.Get(70200)], (ushort)((uartMode == 0x00 || uartMode == 0x02)
                            ? ConstantTable.Get(70224)
                            : ((uartMode == 0x01) || (uartMode == 0x03)
                                ? ConstantTable.Get(70220)
                                : ConstantTable.Get(70216))), false);

                        //Update the RFM12 power ROM array
                        WriteBytes(tables.RfPowerRegisters[ConstantTable.Get(70232)], AccumulatedData.GetRange(0x04, 8).ToArray());

                        //Update the spectral ROM arrays and calibration flags
                        WriteUShort(tables.SpectralRegistersA[ConstantTable.Get(70244)], (ushort)((uartMode == 0x00 || uartMode == 0x02)
                            ? ConstantTable.Get(70268)
                            : ((uartMode == 0x01) || (uartMode == 0x03)
                                ? ConstantTable.Get(70264)
                                : ConstantTable.Get(70260))), false);
                        // Same mode grouping as the trigger level and the first spectral register.
                        WriteUShort(tables.SpectralRegistersB[ConstantTable.Get(70276)], (ushort)((uartMode == 0x00 || uartMode == 0x02)
                            ? ConstantTable.Get(70300)
                            : ((uartMode == 0x01) || (uartMode == 0x03)
                                ? ConstantTable.Get(70296)
                                : ConstantTable.Get(70292))), false);
                        // Unlike the two spectral registers above, this one has only two choices:
                        // modes 0 and 2 against everything else.
                        WriteUShort(tables.SpectralRegistersC[ConstantTable.Get(70308)], (ushort)((uartMode == 0x00 || uartMode == 0x02)
                            ? ConstantTable.Get(70320)
                            : ConstantTable.Get(70316)), false);

                        //Select the sensor curve
                        curveType = deviceInfo[ConstantTable.Get(70328)];
                        // Cleared before adding, so the list holds exactly one curve entry on
                        // success; an unknown curve type leaves it empty and returns
                        // ERROR_UNSUPPORTED_SENSOR.
                        LogEntries.Clear();
                        if (curveType == 0)
                        {
                            LogEntries.Add(new CurveConfigSecondary());
                        }
                        else if (curveType == ConstantTable.Get(70340))
                        {
                            LogEntries.Add(new CurveConfigPrimary());
                        }
                        else
                        {
                            ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_UNSUPPORTED_SENSOR;
                            return ErrorCode;
                        }

                        if (!LoadCalibrationItems(tables, ConstantTable.Get(70348), ConstantTable.Get(70352) != 0))
                        {
                            ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_READ_CALIBRATION_FAILED;
                            return ErrorCode;
                        }

                        // AccumulatedData is passed by reference and may be replaced; it is not
                        // read again after this point in this method.
                        if (!LoadConversionTable(tables, ref AccumulatedData))
                        {
                            ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_READ_CONVERSION_FAILED;
                            return ErrorCode;
                        }

                        //Update the range ROM arrays
                        checkBytes = ByteUtilities.ComputeCheckBytes(ParseResponse(tables, ConstantTable.Get(70364) != 0, ByteListHolder.Current).ToArray());
                        // Two of the check bytes are packed big-endian into one word, e.g. 0x12
                        // and 0x34 become 0x1234.
                        WriteUShort(tables.RangeRegisters[ConstantTable.Get(70368)], (ushort)((checkBytes[ConstantTable.Get(70372)] << 8) + checkBytes[ConstantTable.Get(70380)]), false);

                        // All register writes above are only staged until this call; an error here
                        // returns before the calibration read and lock flags below.
                        ErrorCode = WriteDelta(handle.Channel, tables, ConstantTable.Get(70388) != 0);
                        if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS) return ErrorCode;

                        ErrorCode = ReadSingle(handle.Channel, (byte)0xFF, tables.CalibrationRegisters[ConstantTable.Get(70396)]);

                        // These flags are set even when ReadSingle failed, before its error code
                        // is checked.
                        IsLocked = ConstantTable.Get(70400) != 0;
                        CalibrationApplied = ConstantTable.Get(70404) != 0;

                        if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS) return ErrorCode;
                    }
                }
            }
            catch (System.Exception exception)
            {
                System.Diagnostics.Trace.WriteLine(System.String.Format("{0}:{1}:{2}", System.DateTime.Now.ToString(), "ResolveHandle", exception.ToString()));
                formatOk = false;
            }

            // The catch traces the exception and clears formatOk, so a throw, like a ParseFrame
            // that clears formatOk, yields ERROR_FORMAT_DEVICE_INFO_FAILED.
            if (formatOk == true) return result;
            else return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_FORMAT_DEVICE_INFO_FAILED;
        }
    }
}
