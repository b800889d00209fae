/*
 * Picks a device-profile object from a product code and a hardware variant, then uses the profile
 * held in `device` to connect, read memory and upload configuration. CreateRequest subtracts a
 * base code from ProdCode and branches on the offset. In most product families it then masks
 * HardVar and compares it with table values, returning null when nothing matches. Connect,
 * ReadMemory and Upload each check the handle's state, hand the real work to `device`, and turn
 * any exception into an error code. All three store their outcome in the shared ErrorCode field,
 * and Upload gates on the ErrorCode left by earlier calls rather than connecting itself.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        /// <summary>
        /// Returns the profile for a product, or null when the code and variant match no known
        /// combination. The caller must handle null. Every returned type must be assignable to
        /// BranchInstruction. It also sets isCached: first from a constant comparison, then to true
        /// on the null path.
        /// </summary>
        internal BranchInstruction CreateRequest(byte ProdCode, byte SubProdCode, ushort HardVar, byte SensorType, UInt32 MemSize, byte Scale, bool ExtendedHumidity)
        {
            isCached = (nanoTag.NANO_CALIB_SCALES_NOT_AVAILABLE != 0);

            // Checked before the product switch, so a NanoTag product code with an in-range scale
            // gets StandardDeviceProfile no matter what HardVar is.
            if (Scale < nanoTag.NANO_CALIB_SCALES_NUM)
            {
                if (ProdCode == nanoTag.NANOTAG_PRODUCT_CODE)
                {
                    return new StandardDeviceProfile(MemSize);
                }
            }

            int Masked;
            // ProdCode is promoted to int, so a code below the base gives a negative offset that
            // matches no case and ends in null. Offsets 12–14, 16 and anything above 19 also fall
            // through to null. For example, a ProdCode equal to the base plus 4 selects case 4.
            switch (ProdCode - ConstantTable.GetValue(46988))
            {
                case 0:
                    // Only variants 0–2 are recognised here; any other variant breaks out and
                    // yields null.
                    switch (HardVar)
                    {
                        case 0:
                            return new StandardDeviceProfile(MemSize);
                        case 1:
                            return new MemorySensorDeviceProfile();
                        case 2:
                            return new SensorDeviceProfile();

                    }
                    break;

                case 1:
                    // Only variant 0 is handled. The extended analog sensor type with extended
                    // humidity gets a different profile from all other sensor types.
                    if (HardVar == 0)
                    {
                        if (SensorType == nanoTag.NANOTAG_TYPE_ANALOG_EXTENDED && ExtendedHumidity)
                        {
                            return new StartLimitedProfile();
                        }
                        else
                        {
                            return new MinimalProfile();
                        }
                    }
                    break;

                case 2:

                    // HardVar is taken as an offset from Variations.Standard, so a variant below
                    // Standard goes negative and returns null.
                    switch (HardVar - (ushort)Variations.Standard)
                    {
                        case 0:
                            // The same sensor and humidity condition as in case 1. When it holds,
                            // the result is the profile that offset 2 also returns.
                            if ((SensorType == nanoTag.NANOTAG_TYPE_ANALOG_EXTENDED) && ExtendedHumidity)
                            {
                                return new ExtendedDeviceProfile3();
                            }
                            else
                            {
                                return new CompactDeviceProfile();
                            }

                        case 1:
                            return new BasicDeviceProfile2();
                        case 2:
                            return new ExtendedDeviceProfile3();
                    }
                    break;

                case 3:
                    // The variant is masked before the comparison. The constructor flag comes from
                    // a second mask of the raw HardVar compared with a threshold.
                    Masked = HardVar & ConstantTable.GetValue(47224);
                    if (Masked == ConstantTable.GetValue(47228))
                    {
                        return new DraveFenDeviceV2((HardVar & ConstantTable.GetValue(47232)) > ConstantTable.GetValue(47236));
                    }
                    break;

                case 4:
                    // This family never breaks: every variant returns a profile. Unlisted ones,
                    // such as 4–7 and 12, fall to the default parser. Variants 11 and 14 share
                    // ExtendedLoggerProfile, and 13 and 15 share ProductProfileSensor.
                    switch (HardVar)
                    {
                        case 0:
                            return new AlternateDeviceProfile2();
                        case 1:
                            return new DefaultProductInfoParser();
                        case 2:
                            return new StandardDeviceProfile2();
                        case 3:
                            return new SecondaryDeviceProfile2();
                        case 8:
                            return new ExtendedDeviceProfile();
                        case 9:
                            return new MemoryDeviceProfile();
                        case 10:
                            return new PrimaryDeviceProfile();
                        case 11:
                            return new ExtendedLoggerProfile();
                        case 13:
                            return new ProductProfileSensor();
                        case 14:
                            return new ExtendedLoggerProfile();
                        case 15:
                            return new ProductProfileSensor();

                        default:
                            return new DefaultProductInfoParser();
                    }

                case 5:
                    Masked = HardVar & ConstantTable.GetValue(47056);
                    // The offset switch runs first. A masked value at base+0 to base+2 returns
                    // here and never reaches the if-chain below. In that chain the first equal
                    // table value wins.
                    switch (Masked - ConstantTable.GetValue(47064))
                    {
                        case 0:
                            return new ExtendedDeviceProfile2(ConstantTable.GetValue(47096) != 0, (HardVar & ConstantTable.GetValue(47100)) > ConstantTable.GetValue(47104));
                        case 1:
                            return new StandardProductConfig((HardVar & ConstantTable.GetValue(47136)) > ConstantTable.GetValue(47140));
                        case 2:
                            return new LiteProductConfig((HardVar & ConstantTable.GetValue(47112)) > ConstantTable.GetValue(47116));
                    }
                    if (Masked == ConstantTable.GetValue(47068))
                    {
                        return new DatedDeviceProfile(ConstantTable.GetValue(47108) != 0);
                    }
                    if (Masked == ConstantTable.GetValue(47072))
                    {
                        return new ExtendedDeviceProfile2(ConstantTable.GetValue(47124) != 0, (HardVar & ConstantTable.GetValue(47128)) > ConstantTable.GetValue(47132));
                    }
                    if (Masked == ConstantTable.GetValue(47080))
                    {
                        return new DatedDeviceProfile(ConstantTable.GetValue(47120) != 0);
                    }
                    if (Masked == ConstantTable.GetValue(47084))
                    {
                        // Builds the same object with the same arguments as offset 1 of the switch
                        // above.
                        return new StandardProductConfig((HardVar & ConstantTable.GetValue(47136)) > ConstantTable.GetValue(47140));
                    }
                    if (Masked == ConstantTable.GetValue(47088))
                    {
                        return new DefaunorriLiaProfile();
                    }
                    if (Masked == ConstantTable.GetValue(47092))
                    {
                        return new AlternateDeviceProfile();
                    }
                    break;

                case 6:
                    // The exact matches are tested before the range check, so any of those values
                    // that also lies inside the range still gets its specific profile.
                    Masked = HardVar & ConstantTable.GetValue(47144);
                    if (Masked == ConstantTable.GetValue(47152))
                    {
                        return new SecondaryDeviceConfig();
                    }
                    if (Masked == ConstantTable.GetValue(47156))
                    {
                        return new DeviceSettings();
                    }
                    if (Masked == ConstantTable.GetValue(47160))
                    {
                        return new DeviceConfig();
                    }
                    if (Masked == ConstantTable.GetValue(47164))
                    {
                        return new RevisionProfile();
                    }
                    // The range is inclusive at both ends: from the start value up to the start
                    // value plus the width.
                    if (Masked >= ConstantTable.GetValue(47168) && Masked <= ConstantTable.GetValue(47168) + ConstantTable.GetValue(47172))
                    {
                        return new ProductProfile();
                    }
                    break;

                case 7:
                    // The masked variant is compared with each table value in turn. The first
                    // equal value picks the profile, and no match breaks to null.
                    Masked = HardVar & ConstantTable.GetValue(47176);
                    if (Masked == ConstantTable.GetValue(47188))
                    {
                        return new ProductProfileExtended();
                    }
                    if (Masked == ConstantTable.GetValue(47192))
                    {
                        return new FullSensorProfile();
                    }
                    if (Masked == ConstantTable.GetValue(47196))
                    {
                        return new ProductProfileStandard();
                    }
                    if (Masked == ConstantTable.GetValue(47200))
                    {
                        return new DraveFenDeviceConfig();
                    }
                    if (Masked == ConstantTable.GetValue(47208))
                    {
                        return new CompactProfile();
                    }
                    if (Masked == ConstantTable.GetValue(47212))
                    {
                        return new ProductProfileMultiSensor();
                    }
                    if (Masked == ConstantTable.GetValue(47216))
                    {
                        return new ProductProfileLegacy();
                    }
                    if (Masked == ConstantTable.GetValue(47220))
                    {
                        return new PrimaryDeviceConfig();
                    }
                    break;

                case 8:

                    // The variant is taken as an offset from a base value. Offsets 0–4 and 9–10
                    // each pick a profile. Offsets 9 and 10 pass different table values into the
                    // BasicDeviceProfile constructor.
                    switch (HardVar - ConstantTable.GetValue(47004))
                    {
                        case 0:
                            return new BasicDeviceProfile();
                        case 1:
                            return new SecondaryDeviceProfile();
                        case 2:
                            return new TertiaryDeviceProfile();
                        case 3:
                            return new AlternateLoggerProfile();
                        case 4:
                            return new BasicLoggerProfile();
                        case 5:
                        // Offsets 5–8 break out on purpose and end in null.
                        case 6:
                        case 7:
                        case 8:
                            break;
                        case 9:
                            return new BasicDeviceProfile(ConstantTable.GetValue(47012));
                        case 10:
                            return new BasicDeviceProfile(ConstantTable.GetValue(47016));
                        default:
                            // Outside the listed offsets, one extra HardVar value is still
                            // accepted as a plain BasicDeviceProfile.
                            if (HardVar == ConstantTable.GetValue(47008))
                            {
                                return new BasicDeviceProfile();
                            }
                            break;
                    }
                    break;

                case 9:
                    // This family matches the raw HardVar with no mask. Two of the four accepted
                    // values pass a table value into the constructor.
                    if (HardVar == ConstantTable.GetValue(47024))
                    {
                        return new RecordingDeviceProfile();
                    }
                    if (HardVar == ConstantTable.GetValue(47028))
                    {
                        return new RecordingDeviceProfile(ConstantTable.GetValue(47040));
                    }
                    if (HardVar == ConstantTable.GetValue(47032))
                    {
                        return new RecordingDeviceProfile(ConstantTable.GetValue(47044));
                    }
                    if (HardVar == ConstantTable.GetValue(47036))
                    {
                        return new RecordingDeviceProfile();
                    }
                    break;

                case 10:

                    // Offsets 0–2 from the base, plus one separate value, all map to the same
                    // TicProductInfo.
                    switch (HardVar - ConstantTable.GetValue(47048))
                    {
                        case 0:
                        case 1:
                        case 2:
                            return new TicProductInfo();
                        default:
                            if (HardVar == ConstantTable.GetValue(47052))
                            {
                                return new TicProductInfo();
                            }
                            break;
                    }
                    break;

                case 11:
                    // The masked variant must equal one of two table values; anything else yields
                    // null.
                    Masked = HardVar & ConstantTable.GetValue(47240);
                    if (Masked == ConstantTable.GetValue(47244))
                    {
                        return new DraveFenDeviceSettings();
                    }
                    if (Masked == ConstantTable.GetValue(47248))
                    {
                        return new LogProfile();
                    }
                    break;

                case 15:
                    // The masked variant must equal one of two table values, which select the
                    // revision one or revision two configuration.
                    Masked = HardVar & ConstantTable.GetValue(47252);
                    if (Masked == ConstantTable.GetValue(47256))
                    {
                        return new RevisionOneDeviceConfig();
                    }
                    if (Masked == ConstantTable.GetValue(47260))
                    {
                        return new RevisionTwoDeviceConfig();
                    }
                    break;

                case 17:
                    Masked = HardVar & ConstantTable.GetValue(47264);
                    // An inclusive masked range, as in case 6.
                    if (Masked >= ConstantTable.GetValue(47268) && Masked <= ConstantTable.GetValue(47268) + ConstantTable.GetValue(47272))
                    {
                        return new SensorProductHandler();
                    }
                    break;

                case 18:
                    // The masked variant must equal one of two table values; anything else yields
                    // null.
                    Masked = HardVar & ConstantTable.GetValue(47276);
                    if (Masked == ConstantTable.GetValue(47280))
                    {
                        return new DraveFenDeviceBase2();
                    }
                    if (Masked == ConstantTable.GetValue(47284))
                    {
                        return new StandardDraveFenDevice();
                    }
                    break;

                case 19:
                    // The masked variant must equal one of two table values; anything else yields
                    // null.
                    Masked = HardVar & ConstantTable.GetValue(47288);
                    if (Masked == ConstantTable.GetValue(47292))
                    {
                        return new SecondaryDeviceProfile3();
                    }
                    if (Masked == ConstantTable.GetValue(47296))
                    {
                        return new PrimaryDeviceProfile2();
                    }
                    break;
            }

            // Reached on every unmatched code or variant. isCached is set before null is returned.
            isCached = true;
            return null;
        }

        /// <summary>
        /// Retrieves all the data from the device
        /// </summary>
        /// <returns>0 is successful, or one of the error codes</returns>
        internal ERROR_CODES Connect(RawProduct RawData, bool BypassCache)
        {
            // Cannot download of device is locked
            ErrorCode = CheckAccess(ConstantTable.GetValue(47304) != 0);
            // The access result is kept in ErrorCode, so a refused access is still visible to a
            // later Upload.
            if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
            {
                return ErrorCode;
            }

            // Should not be called for downloaded files
            if (device != null && device.FromFile)
            {
                // A device loaded from a file has no live link, so it is reported as not
                // initialised.
                ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.OBJECT_NOT_INITIALIZED;
                return ErrorCode;
            }

            try
            {
                ProductInfo ProdInfo = new ProductInfo();
                // Transfer runs only when ConnectDevice reports NO_ERROR. A failed connect is
                // returned as it stands.
                ErrorCode = ConnectDevice(ref ProdInfo, true, false);
                if (ErrorCode == (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    ErrorCode = device.Transfer(Session, RawData, this, BypassCache);
                }
            }
            catch
            {
                // Any exception, from connecting or from Transfer, is reported as
                // COMM_PROTOCOL_ERROR.
                ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.COMM_PROTOCOL_ERROR;
            }
            return ErrorCode;
        }

        /// <summary>
        /// Reads one memory area into SDKMem. The steps run in order: access and source checks,
        /// connect when needed, firmware gate, full product read when the cached image is
        /// incomplete, a short wait for the lock, then the read.
        /// </summary>
        internal ERROR_CODES ReadMemory(ushort Address, ref SDKMemory SDKMem)
        {
            // Cannot download of device is locked
            ErrorCode = CheckAccess(ConstantTable.GetValue(47324) != 0);
            if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
            {
                return ErrorCode;
            }

            // Should not be called for downloaded files
            if (device != null && device.FromFile)
            {
                ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.OBJECT_NOT_INITIALIZED;
                return ErrorCode;
            }

            // The null check on device below has to stay ahead of any later use of device.
            ProductInfo ProdInfo = new ProductInfo();

            // Connects only when no profile exists yet.
            if (device == null)
            {
                ErrorCode = ConnectDevice(ref ProdInfo, true, false);
                if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    return ErrorCode;
                }
            }

            // Express devices are reconnected on every read, even when a profile already exists.
            // If device was null, an Express read connects twice.
            if (Product.DeviceType == Devices.Express)
            {
                ErrorCode = ConnectDevice(ref ProdInfo, true, false);
                if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    return ErrorCode;
                }
            }

            // The check is nested. Firmware at or below the factory version passes. Firmware above
            // it but below the multi-measurement support version is rejected.
            if(device.FirmwareVersion > SDKDefines.FACTORY_FIRMWARE_VERSION)
                if (device.FirmwareVersion < nanoTag.EXPRESS_DATA_LOGGER_MULTI_MEASUREMENT_FIRMWARE_SUPPORT)
                {
                    ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.COMM_PROTOCOL_ERROR;
                    return ErrorCode;
                }

            // A raw image whose length differs from the device memory size counts as incomplete.
            // In that case the product is read again at CurrentScale before the memory read.
            if (device.RawData.Count != device.MemorySize)
            {
                ErrorCode = ReadProduct(ref ProdInfo, true, ConstantTable.GetValue(47364) != 0, CurrentScale, false, false);
                if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    return ErrorCode;
                }
            }

            //
            // Wait if the device is locked.
            //
            for (int i = 0; i < 15; i += 5)
            {
                if (Locked)
                {
                    Thread.Sleep(1000);
                }
            }

            try
            {
                // The two branches differ only in the flag passed to WriteLog, chosen by whether
                // Address is the multi-measurement data segment.
                if (Address == Express.EXPRESS_DATA_LOGGER_MULTI_MEASUREMENT_DATA_SEGMENT)
                {
                    ErrorCode = device.WriteLog(Channel, Session, ref SDKMem, ConstantTable.GetValue(47396) != 0);
                }
                else
                {
                    ErrorCode = device.WriteLog(Channel, Session, ref SDKMem, ConstantTable.GetValue(47400) != 0);
                }
            }
            catch
            {
                // The error is returned directly and not stored, so ErrorCode keeps the value from
                // the earlier steps, unlike in Connect.
                return (ERROR_CODES)BASE_OBJECT_ERROR_CODES.COMM_PROTOCOL_ERROR;
            }

            return ErrorCode;
        }

        /// <summary>
        /// Sends a new configuration, together with the raw bytes in OmtRaw, through the current
        /// profile. No connect or access check happens here: the method relies on ErrorCode from
        /// earlier calls.
        /// </summary>
        internal ERROR_CODES Upload(ProductInfo NewConfiguration, List<byte> OmtRaw)
        {
            if (device == null)
            {
                // With no profile, an earlier error blocks the upload, except
                // CHANGING_CONFIGURATION_COMPLETE, which is treated like success.
                if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.CHANGING_CONFIGURATION_COMPLETE)
                    {
                        return ErrorCode;
                    }
                }
            }

            // Express devices get the same gate even when a profile exists. Other devices that
            // have a profile skip both gates.
            if (Product.DeviceType == Devices.Express)
            {
                if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.NO_ERROR)
                {
                    if (ErrorCode != (ERROR_CODES)BASE_OBJECT_ERROR_CODES.CHANGING_CONFIGURATION_COMPLETE)
                    {
                        return ErrorCode;
                    }
                }
            }

            try
            {
                ErrorCode = device.EncodeConfig(Session, NewConfiguration, this, OmtRaw);
            }
            catch (Exception Ex)
            {
                // The full exception text goes to the trace output, and the caller sees only
                // COULD_NOT_COMPLETE_TASK.
                System.Diagnostics.Trace.WriteLine(Ex.ToString());
                ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.COULD_NOT_COMPLETE_TASK;
            }


            return ErrorCode;
        }

    }
}
