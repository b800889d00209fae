using System;
using System.Collections.Generic;

using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Checks the stored calibration of one log entry and, on older firmware, tries to recover
        /// a missing check byte. The return value comes from the table values at each exit, or from
        /// the disable flag.
        /// </summary>
        protected virtual bool
            ValidateCalibration(TableInitializer initializer, int index)
        {
            // Get the current ADC and crc and signature from the dravefen data
            byte[] adcBytes = SliceBuffer(initializer.AdcRange[ConstantTable.GetInt32(53624)], initializer.AdcRange[ConstantTable.GetInt32(53628)], RawData);
            uint rawAdc = ByteUtilities.BytesToUInt32(adcBytes);
            // Convert.ToUInt16 throws OverflowException when the raw value is above 65535, and the
            // catch below then sets the result.
            ushort convertedAdc = Convert.ToUInt16(rawAdc);
            ushort ADC = convertedAdc;
            byte signatureByte = RawData[Convert.ToInt32(initializer.ConfigOffsets[ConstantTable.GetInt32(53632)])];
            byte[] signature = ByteUtilities.SplitIntoBytes(signatureByte);
            byte LCSignature = signature[ConstantTable.GetInt32(53636)];
            // This value is the starting point of the search. Each pass adds a fixed step before
            // the candidate is tried.
            byte LCCrc = (byte)ConstantTable.GetInt32(53640);
            bool disable = ConstantTable.GetInt32(53644) != 0;
            try
            {
                if (!(LCSignature >= ConstantTable.GetInt32(53648) && LCSignature <= ConstantTable.GetInt32(53652)))
                {
                    return ConstantTable.GetInt32(53656) != 0;
                }
                if (ADC < ConstantTable.GetInt32(53660) || ADC > ConstantTable.GetInt32(53664))
                {
                    return ConstantTable.GetInt32(53668) != 0;
                }

                if (FirmwareVersion < ConstantTable.GetInt32(53672))
                {
                    List<byte> cachedConfiguration = BuildReadCommand(initializer, ConstantTable.GetInt32(53676) != 0);
                    // The value is masked to 32 bits before it is widened, so a negative
                    // difference becomes a large offset, not a negative one.
                    ulong baseOffset = (uint)(ConstantTable.GetInt32(53680) - (int)initializer.ConfigOffsets[ConstantTable.GetInt32(53684)]);
                    int temp = FirmwareVersion != ConstantTable.GetInt32(53688) ? ConstantTable.GetInt32(53692) : ConstantTable.GetInt32(53696);
                    int goodStart = (int)((long)baseOffset + temp);
                    int goodCrc = goodStart + ConstantTable.GetInt32(53700);
                    bool disableDraveFen30 = (byte)ConstantTable.GetInt32(53704) != 0;
                    // A marker value or zero at the check-byte position turns recovery on or off,
                    // depending on the table value.
                    if (cachedConfiguration[goodStart] == ConstantTable.GetInt32(53708) || cachedConfiguration[goodStart] == 0)
                    {
                        disableDraveFen30 = (byte)ConstantTable.GetInt32(53712) != 0;
                    }

                    // On one firmware version the check byte and the data byte sit at other
                    // positions, so both indices are moved before use.
                    if (FirmwareVersion == ConstantTable.GetInt32(53716))
                    {
                        goodCrc -= ConstantTable.GetInt32(53720);
                        goodStart += ConstantTable.GetInt32(53724);
                    }

                    // The check position is filled before any checksum is computed, so every
                    // candidate is tested against the same value there.
                    cachedConfiguration[goodCrc] = ReadNextByte(initializer);
                    // read the DraveFen file's CRC

                    byte[] storedCrc = ByteArrayFactory.Create(ConstantTable.GetInt32(53728));
                    storedCrc[ConstantTable.GetInt32(53732)] = RawData[Convert.ToInt32(initializer.CrcOffsets[ConstantTable.GetInt32(53736)])];
                    storedCrc[ConstantTable.GetInt32(53740)] = RawData[Convert.ToInt32(initializer.CrcOffsets[ConstantTable.GetInt32(53744)] + (uint)ConstantTable.GetInt32(53748))];

                    byte[] crcBytes = storedCrc;
                    // Stored checksum bytes that are both a marker value or both zero also set
                    // whether recovery runs.
                    if (crcBytes[ConstantTable.GetInt32(53752)] == ConstantTable.GetInt32(53756) && crcBytes[ConstantTable.GetInt32(53760)] == ConstantTable.GetInt32(53764))
                    {
                        disableDraveFen30 = (byte)ConstantTable.GetInt32(53768) != 0;
                    }

                    if (crcBytes[ConstantTable.GetInt32(53772)] == 0 && crcBytes[ConstantTable.GetInt32(53776)] == 0)
                    {
                        disableDraveFen30 = (byte)ConstantTable.GetInt32(53780) != 0;
                    }

                    if (disableDraveFen30)
                    {
                        // Each candidate is written into the cached configuration and the whole
                        // buffer is checked again. The loop ends early once a match is found,
                        // because the index is reassigned.
                        for (int i = ConstantTable.GetInt32(53784); i < ConstantTable.GetInt32(53892); i += ConstantTable.GetInt32(53888))
                        {
                            LCCrc = (byte)(LCCrc + ConstantTable.GetInt32(53788));
                            if (!disable)
                            {
                                cachedConfiguration[goodStart] = LCCrc;

                                // The list is copied into a new array on every pass, so this step
                                // costs the full buffer length for each candidate.
                                byte[] bytesToEncrypt = cachedConfiguration.ToArray();
                                byte[] encryptedBytes = ByteUtilities.ComputeCheckBytes(bytesToEncrypt);

                                // Compare the 2 new encrypted bytes...
                                if (crcBytes[ConstantTable.GetInt32(53792)] == encryptedBytes[ConstantTable.GetInt32(53796)] && crcBytes[ConstantTable.GetInt32(53800)] == encryptedBytes[ConstantTable.GetInt32(53804)])
                                {
                                    // The match is written back to RawData at the config offset
                                    // plus the buffer index, minus a header size that depends on
                                    // firmware.
                                    RawData[(int)(initializer.ConfigOffsets[ConstantTable.GetInt32(53808)] + goodStart - (FirmwareVersion != ConstantTable.GetInt32(53812) ? ConstantTable.GetInt32(53816) : ConstantTable.GetInt32(53820)))] = LCCrc;
                                    RawData[(int)(initializer.ConfigOffsets[ConstantTable.GetInt32(53824)] + goodCrc - (FirmwareVersion != ConstantTable.GetInt32(53828) ? ConstantTable.GetInt32(53832) : ConstantTable.GetInt32(53836)))] = ReadNextByte(initializer);

                                    if (!ExtraFlagB)
                                    {
                                        // CalibrationBytes2 is updated only when ExtraFlagB is
                                        // clear. The firmware-dependent index matches the header
                                        // adjustment used above.
                                        CalibrationBytes2[FirmwareVersion != ConstantTable.GetInt32(53840) ? ConstantTable.GetInt32(53844) : ConstantTable.GetInt32(53848)] = LCCrc;
                                        CalibrationBytes2[FirmwareVersion != ConstantTable.GetInt32(53852) ? ConstantTable.GetInt32(53856) : ConstantTable.GetInt32(53860)] = ReadNextByte(initializer);

                                        FixCalibration = ConstantTable.GetInt32(53864) != 0;
                                    }

                                    disable = ConstantTable.GetInt32(53868) != 0;
                                    IsLocked = ConstantTable.GetInt32(53872) != 0;
                                    // The calibration items are reloaded after the fix, so the
                                    // ordering checks below see the corrected data.
                                    LoadCalibrationItems(initializer, ConstantTable.GetInt32(53876), ConstantTable.GetInt32(53880) != 0);
                                    i = ConstantTable.GetInt32(53884);
                                }
                            }
                        }
                    }
                }
                // Every calibration point must have an ADC at or below the current reading and a
                // temperature within the fixed limits.
                for (int i = ConstantTable.GetInt32(53896); i < LogEntries[index].CalibrationItems.Count; i += ConstantTable.GetInt32(53944))
                {
                    if (LogEntries[index].CalibrationItems[i].ADC > ADC)
                    {
                        return ConstantTable.GetInt32(53900) != 0;
                    }
                    if (LogEntries[index].CalibrationItems[i].Temperature < ConstantTable.GetDouble(53904) || LogEntries[index].CalibrationItems[i].Temperature > ConstantTable.GetDouble(53912))
                    {
                        return ConstantTable.GetInt32(53920) != 0;
                    }
                    // From the second point onward, ADC must not decrease and temperature must not
                    // increase, so the two run in opposite directions.
                    if (i > ConstantTable.GetInt32(53924))
                    {
                        if (LogEntries[index].CalibrationItems[i].ADC < LogEntries[index].CalibrationItems[i - ConstantTable.GetInt32(53928)].ADC)
                        {
                            return ConstantTable.GetInt32(53932) != 0; // filter by excluding the non-ADC-increasing entries
                        }
                        if (LogEntries[index].CalibrationItems[i].Temperature > LogEntries[index].CalibrationItems[i - ConstantTable.GetInt32(53936)].Temperature)
                        {
                            return ConstantTable.GetInt32(53940) != 0; // filter by excluding the non-increasing temperature entries
                        }
                    }
                }
            }
            catch (Exception) {
                // Any exception, such as an index outside the buffer or an overflow, ends
                // validation with the table value as the result.
                disable = ConstantTable.GetInt32(53948) != 0;
            }
            return disable;
        }

        /// <summary>
        /// The checksum that should be written to the device.
        /// </summary>
        protected virtual byte ReadNextByte(TableInitializer initializer)
        {
            // The check byte written back is a fixed table value, not one computed from the data.
            return
                (byte)ConstantTable.GetInt32(53952);
        }
    }
}
