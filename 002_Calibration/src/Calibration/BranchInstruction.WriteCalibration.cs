/*
 * Writes the calibration held in ProductCalibration into the device memory image that this session
 * keeps in RawData. It finishes with WriteDelta only when some section has changed data. After the
 * firmware check and Authenticate, it runs independent sections in a fixed order: the temperature
 * calibration set, then the correction block (or a reset of that block when no corrections are
 * given), then the conversion points, then the humidity calibration for one firmware value. Each
 * section checks counts against RawData or constants, writes through WriteUShort, WriteBytes and
 * SetByte at addresses looked up in DevInfo tables, and sets ModifiedCalibrationData.
 * HumCalVersion collects bits from the sections and is stored just before the final check bytes.
 */
#region

using System;
using DraveFen.SDK.DraveFenIO;

#endregion

namespace Calibration {
    internal abstract partial class BranchInstruction : AbstractDeviceSession {
        /// <summary>
        /// Set device calibration
        /// </summary>
        /// <param name="DevInfo"> Information about the device </param>
        /// <param name="ProductCalibration"> An instance of the class that stores the calibration info </param>
        /// <param name="DraveFenHandle"> An instance of the DraveFenHandle object </param>
        /// <returns> Returns the error_code based on result operation </returns>
        internal ERROR_CODES WriteCalibration(
            TableInitializer DevInfo,
            ProductCalibration ProductCalibration,
            DraveFenHandle DraveFenHandle) {
            // Default count for the correction block header; it is only used inside the
            // corrections branch, where it is either replaced by the supplied count or by another
            // constant before being stored at CalPointer.
            var CorrectionCount = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62276);
            // HumCalVersion starts from the caller's object, not from RawData; later sections OR
            // bits into it, and it reaches the device only in the final commit and only for one
            // firmware value.
            var HumCalVersion = ProductCalibration.HumCalVersion;
            // The stored version byte is masked down to a small field. It does two jobs: it sets
            // the offset of the correction block below, and it is the count that a supplied
            // temperature calibration set must match.
            var TempCalVersion = (byte)(RawData[Convert.ToInt32(DevInfo.ca4825a6429c251f3f297a82561848727[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62280)])] &
                                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62284));
            // CalPointer selects one of several equally sized correction blocks by version: with a
            // base entry B and a stride S, a TempCalVersion of 2 gives B + 2·S. Convert.ToUInt32
            // throws OverflowException if the sum is negative.
            var CalPointer = Convert.ToUInt32(DevInfo.cd217a8e45dc32b2879980ac568279442[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62288)] +
                                              TempCalVersion * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62292));
            // This snapshot is read through CalPointer; the firmware-specific reassignment of
            // CalPointer below reads it again, so the later check on NewCalData looks at the same
            // block that the reset writes.
            var NewCalData =
                ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(CalPointer)]);
            // MaxCorrections bounds both the size check on the supplied corrections and the number
            // of slots every correction loop walks, including the slots that have no supplied
            // entry.
            var MaxCorrections = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62296);
            // Each section that writes sets this flag; if it stays false, the check bytes and
            // WriteDelta at the end are skipped.
            var ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62300) != 0;
            // A firmware mismatch returns before authentication, so a record meant for different
            // firmware causes no device traffic at all.
            if (ProductCalibration.FirmwareVersion != FirmwareVersion) {
                return (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62304);
            }
            // One firmware value has a different number of correction slots, so this override must
            // run before the corrections size check and loops that read MaxCorrections.
            if (FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62308)) {
                MaxCorrections = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62312);
            }
            // For this firmware the block comes from a fixed DevInfo entry rather than from the
            // version-based offset, so TempCalVersion no longer moves CalPointer.
            if (FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62316)) {
                CalPointer = DevInfo.c52c442c1e0beec44fdb4adb5ae940387[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62320)];
                NewCalData = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(CalPointer)]);
            }
            // A failed authentication stops the method before any write. Otherwise its result is
            // what the caller gets back if nothing was modified; WriteDelta replaces it.
            var ErrorCode = Authenticate(DraveFenHandle.Channel, DevInfo,
                ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62324) != 0);
            // Nothing is written before this return, so a failed authentication leaves the device
            // untouched.
            if (ErrorCode != ERROR_CODES.SUCCESS)
                return ErrorCode;
            // The temperature set is written only when points were supplied, and it is skipped
            // entirely for the firmware value tested next.
            if (ProductCalibration.CalSetTemperature.Count > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62328)) {
                if (FirmwareVersion != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62332)) {
                    // The number of points must equal the version field read from RawData; a
                    // mismatch sets ErrorDetails and returns before any point is written.
                    if (ProductCalibration.CalSetTemperature.Count != TempCalVersion) {
                        DraveFenHandle.ErrorDetails = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(10487);
                        return (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62336);
                    }
                    // Points are converted in place on the caller's objects. CalibrationScale is
                    // not changed, so after the call the list holds converted temperatures while
                    // the scale property still names the original scale.
                    if ((int)ProductCalibration.CalibrationScale != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62340)) {
                        foreach (var CalPoint in ProductCalibration.CalSetTemperature) {
                            CalPoint.Temperature = ScaleConversion.ConvertScale(
                                CalPoint.Temperature,
                                ProductCalibration.CalibrationScale,
                                (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62344),
                                (short)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62348));
                        }
                    }
                    // Each point takes two 16-bit words: the raw ADC value in one table, and the
                    // scaled temperature at a fixed offset in another. Both are indexed by Index
                    // times a stride, so point i lands at base + i·stride.
                    for (var Index = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62352);
                         Index < ProductCalibration.CalSetTemperature.Count;
                         Index += ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62392)
                    ) {
                        WriteUShort(
                            (uint)(DevInfo.cd217a8e45dc32b2879980ac568279442[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62356)] +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62360)),
                            ProductCalibration.CalSetTemperature[Index].ADC,
                            ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62364) != 0);
                        // The temperature is multiplied by a scale factor and stored as a signed
                        // short reinterpreted as ushort. Convert.ToInt16 throws OverflowException
                        // if the product leaves the short range, and rounds the product if it is
                        // fractional.
                        WriteUShort(
                            (uint)(DevInfo.cd217a8e45dc32b2879980ac568279442[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62368)] +
                                   ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62372) +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62376)),
                            ByteUtilities.ShortToUShort(
                                Convert.ToInt16(ProductCalibration.CalSetTemperature[Index].Temperature *
                                                ConstantTable.c2f95b3e60e205b6cface910ca579e985(62380))),
                            ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62388) != 0);
                    }
                    // Only this firmware value also stores the ADC calibration count and the
                    // battery calibration bytes alongside the point table.
                    if (FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62396)) {
                        // ADCCalCount is written only above the threshold, so a zero or unset
                        // count leaves the stored value as it was; the two battery bytes are
                        // written regardless.
                        if (ProductCalibration.ADCCalCount > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62400)) {
                            WriteBytes(DevInfo.cc6c047f0b8f4d8ddc39e5d7c99e12475[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62404)],
                                ByteUtilities.ced19d6e51b861a3bd36609eda883066b(
                                    ProductCalibration.ADCCalCount, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62408) != 0));
                        }
                        SetByte(DevInfo.c785ba4e937b2a6ba12817f17a6669655[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62412)],
                            ProductCalibration.BattCalTempco);
                        SetByte(DevInfo.cb92565660163d9bbb7503fac208630a7[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62416)],
                            ProductCalibration.BattCalCount);
                    }
                    // Reached only after every point was written; the early returns above leave
                    // the flag untouched.
                    ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62420) != 0;
                }
            }
            // Supplied corrections rewrite the whole block at CalPointer. When none are supplied,
            // the else branch may reset the block instead, depending on the snapshot taken
            // earlier.
            if (ProductCalibration.CorrectionsTemperature.Count > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62424)) {
                var AtNewDefaults = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62428) != 0;
                // Too many entries set ErrorDetails and return before WriteDelta is called, even
                // though the temperature set above may already have been written.
                if (ProductCalibration.CorrectionsTemperature.Count > MaxCorrections) {
                    DraveFenHandle.ErrorDetails = StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(10643);
                    return (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62432);
                }
                // Like the calibration points, correction temperatures are converted in place on
                // the caller's objects.
                if ((int)ProductCalibration.CorrectionScale != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62436)) {
                    foreach (var CorrectVal in ProductCalibration.CorrectionsTemperature) {
                        CorrectVal.Temperature = ScaleConversion.ConvertScale(
                            CorrectVal.Temperature,
                            ProductCalibration.CorrectionScale,
                            (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62440),
                            (short)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62444));
                    }
                }
                // The loop walks all MaxCorrections slots rather than only the supplied entries,
                // so a shorter list still overwrites the later slots with the constant filler
                // values in the else branch.
                for (var Index = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62448); Index < MaxCorrections;
                     Index += ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62536)) {
                    if (ProductCalibration.CorrectionsTemperature.Count > Index) {
                        // Reassigned on each iteration that has an entry, always with the same
                        // total count. Convert.ToByte would throw above 255, but the
                        // MaxCorrections check has already bounded the count.
                        CorrectionCount =
                            Convert.ToByte(ProductCalibration.CorrectionsTemperature.Count);
                        // Each slot holds a scaled temperature word at one offset and a correction
                        // byte at another, both advancing by the slot stride.
                        WriteUShort(
                            (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62452) +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62456)),
                            ByteUtilities.ShortToUShort(
                                Convert.ToInt16(ProductCalibration.CorrectionsTemperature[Index].Temperature *
                                                ConstantTable.c2f95b3e60e205b6cface910ca579e985(62460))),
                            ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62468) != 0);
                        // The correction is scaled to a short and then clamped into a byte.
                        // Convert.ToInt16 can still throw OverflowException before the clamp if
                        // the scaled value exceeds the short range.
                        SetByte(
                            (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62472) +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62476)),
                            ByteUtilities.ClampToByte(
                                Convert.ToInt16(ProductCalibration.CorrectionsTemperature[Index].Correction *
                                                ConstantTable.c2f95b3e60e205b6cface910ca579e985(62480))));
                        // An entry equal to this particular temperature and correction pair is
                        // still written, but it does not change AtNewDefaults.
                        if (ProductCalibration.CorrectionsTemperature[Index].Temperature ==
                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62488) &&
                            ProductCalibration.CorrectionsTemperature[Index].Correction ==
                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62496)) {
                            // This continue only skips the AtNewDefaults assignment below; the
                            // slot's writes have already been made.
                            continue;
                        }
                        // Any entry other than the pair tested above sets AtNewDefaults to this
                        // value, so the result after the loop depends on whether at least one such
                        // entry exists.
                        AtNewDefaults = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62504) != 0;
                    } else {
                        // Slots beyond the supplied entries get constant filler values for both
                        // the word and the byte, so entries from an earlier calibration do not
                        // survive.
                        WriteUShort(
                            (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62508) +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62512)),
                            (ushort)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62516),
                            ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62520) != 0);
                        SetByte(
                            (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62524) +
                                   Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62528)),
                            (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62532));
                    }
                }
                // The two outcomes are exclusive: one bumps the version by a constant and keeps
                // the supplied count, the other keeps the version and replaces the stored count
                // with a constant. Convert.ToByte throws if the bumped version exceeds 255.
                if (AtNewDefaults) {
                    TempCalVersion = Convert.ToByte(TempCalVersion + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62540));
                } else {
                    CorrectionCount = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62544);
                }
                // The block header goes in after the slots: first the count at CalPointer itself,
                // then the InstallKey byte at a fixed offset. The (byte) cast keeps only the low 8
                // bits of InstallKey.
                SetByte(CalPointer, CorrectionCount);
                SetByte((uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62548)),
                    (byte)ProductCalibration.InstallKey);
                // Except for one firmware value, the block also gets a date stamp from
                // EncodeDate(DateTime.Now), and the possibly bumped TempCalVersion is written back
                // into the same DevInfo table it was read from.
                if (FirmwareVersion != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62552)) {
                    WriteBytes(DevInfo.c9985c0f5a037e1175f1defe8849bb603[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62556)],
                        EncodeDate(DateTime.Now));
                    SetByte(DevInfo.ca4825a6429c251f3f297a82561848727[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62560)],
                        TempCalVersion);
                }
                // Sets this section's bit in HumCalVersion. OR keeps any bits that are already
                // set, so repeated sections cannot clear each other.
                HumCalVersion = (byte)(HumCalVersion | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62564));
                // Check bytes from BuildReadCommand are written right after the correction block;
                // the same table entry family receives check bytes again in the final commit,
                // after all sections.
                WriteBytes(DevInfo.cd1771b7dcab6c20ba14c65b13c78043f[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62568)],
                    ByteUtilities.ComputeCheckBytes(
                        BuildReadCommand(DevInfo, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62572) != 0).ToArray()));
                ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62576) != 0;
            } else if (NewCalData[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62580)] >
                       ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62584)) {
                // Every slot up to MaxCorrections is overwritten with the same filler word and
                // byte as unused slots in the branch above.
                for (var Index = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62588); Index < MaxCorrections;
                     Index += ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62620)) {
                    WriteUShort(
                        (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62592) +
                               Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62596)),
                        (ushort)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62600),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62604) != 0);
                    SetByte(
                        (uint)(CalPointer + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62608) +
                               Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62612)),
                        (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62616));
                }
                // The header count and the second header byte are also reset to constants. Unlike
                // the write branch, no InstallKey or TempCalVersion is stored.
                SetByte(CalPointer, (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62624));
                SetByte(CalPointer + (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62628),
                    (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62632));
                // The date field is cleared with a constant 16-bit word rather than stamped with
                // EncodeDate.
                WriteUShort(DevInfo.c9985c0f5a037e1175f1defe8849bb603[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62636)],
                    (ushort)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62640),
                    ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62644) != 0);
                HumCalVersion = (byte)(HumCalVersion | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62648));
                ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62652) != 0;
            }
            // Conversion points are written only when some are supplied and the firmware is above
            // a threshold; for older firmware a supplied set is silently ignored and does not set
            // the flag.
            if (ProductCalibration.ConversionSet.ConversionPoints.Count > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62656)) {
                if (FirmwareVersion > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62660)) {
                    // The supplied number of points must equal the count stored in RawData; a
                    // mismatch sets ErrorDetails and returns before WriteDelta, after any writes
                    // the earlier sections made.
                    if (ProductCalibration.ConversionSet.ConversionPoints.Count != RawData[
                        Convert.ToInt32(DevInfo.c629c51867a20a81e097d7bfea4ecd256[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62664)])]
                    ) {
                        DraveFenHandle.ErrorDetails =
                            StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(10694);
                        return (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62668);
                    }
                    for (var Index = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62672);
                         Index < ProductCalibration.ConversionSet.ConversionPoints.Count;
                         Index += ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62712)
                    ) {
                        // && binds tighter than ||, so this reads as: below the first bound, or
                        // strictly between the second and third. Inside that range the ADC value
                        // goes through one byte encoder, otherwise through the other, both at base
                        // + Index·stride.
                        if (FirmwareVersion < ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62676) ||
                            FirmwareVersion > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62680) &&
                            FirmwareVersion < ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62684)) {
                            WriteBytes(
                                (uint)(DevInfo.cb3b457061d1602b521994573c270ea5b[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62688)] +
                                       Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62692)),
                                ByteUtilities.ced19d6e51b861a3bd36609eda883066b(
                                    ProductCalibration.ConversionSet.ConversionPoints[Index].ADCValue,
                                    ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62696) != 0));
                        } else {
                            WriteBytes(
                                (uint)(DevInfo.cb3b457061d1602b521994573c270ea5b[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62700)] +
                                       Index * ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62704)),
                                ByteUtilities.c0f12e9539bd5c80cf1aae181cfff80a0(
                                    ProductCalibration.ConversionSet.ConversionPoints[Index].ADCValue,
                                    ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62708) != 0));
                        }
                    }
                    // ConversionCalCount is stored only when above the threshold; otherwise the
                    // stored count keeps its old value.
                    if (ProductCalibration.ConversionCalCount > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62716)) {
                        WriteBytes(DevInfo.c4e7a1581e96a241e5c9748ce992a98d8[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62720)],
                            ByteUtilities.ced19d6e51b861a3bd36609eda883066b(
                                ProductCalibration.ConversionCalCount,
                                ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62724) != 0));
                    }
                    // The conversion section ends with its own check bytes from BuildWriteCommand,
                    // written after every point so they are computed from the updated table.
                    WriteBytes(DevInfo.cdf22eca603d76c4199c20be8b0fc932e[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62728)],
                        ByteUtilities.ComputeCheckBytes(
                            BuildWriteCommand(DevInfo, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62732) != 0).ToArray()));
                    ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62736) != 0;
                }
            }
            // The humidity section runs for exactly one firmware value and has no count
            // validation; a set of the wrong size is skipped without an error.
            if (FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62740)) {
                // Both calibration temperatures are converted and stored back on the caller's
                // object before either is scaled for writing.
                if ((int)ProductCalibration.HumCalTempScale != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62744)) {
                    ProductCalibration.HumidityCalTemp1 = ScaleConversion.ConvertScale(
                        ProductCalibration.HumidityCalTemp1,
                        ProductCalibration.HumCalTempScale,
                        (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62748),
                        (short)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62752));
                    ProductCalibration.HumidityCalTemp2 = ScaleConversion.ConvertScale(
                        ProductCalibration.HumidityCalTemp2,
                        ProductCalibration.HumCalTempScale,
                        (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62756),
                        (short)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62760));
                }
                // Set 1 is written only when it has exactly the expected number of points. Its
                // block is the shared temperature HumidityCalTemp1 followed by three ADC and
                // temperature pairs, each at its own DevInfo address and each taken from a fixed
                // list index.
                if (ProductCalibration.CalSetHumidity1.Count == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62764)) {
                    WriteUShort(DevInfo.ce860e8a5de59b162648acb41f88dab62[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62768)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.HumidityCalTemp1 * ConstantTable.c2f95b3e60e205b6cface910ca579e985(62772))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62780) != 0);
                    // The point temperatures below are scaled and range-checked by Convert.ToInt16
                    // just like HumidityCalTemp1, so a value outside the short range throws.
                    WriteUShort(DevInfo.cc9734ad58f2bc000dc9a142cd46727c5[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62784)],
                        ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62788)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62792) != 0);
                    WriteUShort(DevInfo.caaed7741d86540fb72579108f944458b[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62796)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62800)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62804))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62812) != 0);
                    WriteUShort(DevInfo.c8d283daae8b2955fb69cddfc65b03569[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62816)],
                        ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62820)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62824) != 0);
                    WriteUShort(DevInfo.c9e3617ec6f4d7d2687b5762dd04503b0[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62828)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62832)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62836))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62844) != 0);
                    WriteUShort(DevInfo.c39ab31fb3757e2d3765d9ce701862097[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62848)],
                        ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62852)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62856) != 0);
                    WriteUShort(DevInfo.c21b6bfc4fc41d4e3986164cd8e2706b3[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62860)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity1[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62864)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62868))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62876) != 0);
                }
                // Set 2 mirrors set 1 with HumidityCalTemp2 and its own DevInfo addresses; the two
                // sets are checked independently, so either can be written without the other.
                if (ProductCalibration.CalSetHumidity2.Count == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62880)) {
                    WriteUShort(DevInfo.c16d5b368ecab39dfc011853fe4f3f374[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62884)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.HumidityCalTemp2 * ConstantTable.c2f95b3e60e205b6cface910ca579e985(62888))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62896) != 0);
                    WriteUShort(DevInfo.c79fefd350213bf03cc757d30a31d5dbd[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62900)],
                        ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62904)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62908) != 0);
                    WriteUShort(DevInfo.cafc9329519c3f13310e07f18dde50495[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62912)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62916)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62920))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62928) != 0);
                    WriteUShort(DevInfo.c09547421d3d9f3ec260f0987e5b41d57[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62932)],
                        ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62936)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62940) != 0);
                    WriteUShort(DevInfo.cc7c0331a2101e16de380cb09ee22ce91[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62944)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62948)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62952))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62960) != 0);
                    WriteUShort(DevInfo.ca33cd885db786671cfefc8d57a8abdb9[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62964)],
                        ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62968)].ADC,
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62972) != 0);
                    WriteUShort(DevInfo.c5dbcfc6c7e4c180de7bc205d2d9f24f3[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62976)],
                        ByteUtilities.ShortToUShort(
                            Convert.ToInt16(ProductCalibration.CalSetHumidity2[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62980)].Temperature *
                                            ConstantTable.c2f95b3e60e205b6cface910ca579e985(62984))),
                        ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62992) != 0);
                }
                // TableControl, the date stamp, the version bit and the check bytes are written
                // even when neither humidity set had the expected size.
                SetByte(DevInfo.cbf1af6cf41d74419cce16337aa247dd0[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(62996)],
                    ProductCalibration.TableControl);
                WriteBytes(DevInfo.c378fe6aecb1f19646f89c885a7ccd92e[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63000)],
                    EncodeDate(DateTime.Now));
                HumCalVersion = (byte)(HumCalVersion | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63004));
                // These check bytes are built after both humidity blocks and TableControl have
                // been written.
                WriteBytes(DevInfo.c86f02e8756c0c8c1a3b7ac101eace9b7[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63008)],
                    ByteUtilities.ComputeCheckBytes(
                        BuildWriteCommand(DevInfo, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63012) != 0).ToArray()));
                ModifiedCalibrationData = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63016) != 0;
            }
            // The commit runs once, after all sections, so ErrorCode from Authenticate is replaced
            // only when at least one section wrote.
            if (ModifiedCalibrationData) {
                if (FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63020)) {
                    // HumCalVersion, with the bits gathered from the sections, is stored only for
                    // this firmware value; for other firmware the bits are computed but not
                    // written.
                    SetByte(DevInfo.c94f42d5fba7b46f6e56f58f1bbe61a9d[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63024)], HumCalVersion);
                }
                // Final check bytes are computed after every section has written and just before
                // WriteDelta.
                WriteBytes(DevInfo.cd1771b7dcab6c20ba14c65b13c78043f[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63028)],
                    ByteUtilities.ComputeCheckBytes(
                        BuildReadCommand(DevInfo, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63032) != 0).ToArray()));
                ErrorCode = WriteDelta(DraveFenHandle.Channel, DevInfo,
                    ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63036) != 0);
            }
            // If ModifiedCalibrationData is false here, ErrorCode still holds the SUCCESS result
            // that passed the Authenticate check.
            return ErrorCode;
        }
    }
}
