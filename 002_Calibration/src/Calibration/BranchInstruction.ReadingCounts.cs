/*
 * Works out how many readings a device session holds and how they split into prestart and started
 * readings. It writes those counts into the caller's ProductInfo and then passes it to
 * ApplyProductInfo. UpdateReadingCounts reads DataOffsetA, C, D and E, AuxiliaryOffset and the
 * LTStatus flags, and picks one counting rule by flag and by the order of the offsets. Along the
 * way it may rewrite DataOffsetA and DataOffsetE on the instance, and every later step reads the
 * new values. Many counts take an offset span and subtract the block boundaries it crosses,
 * dividing by a LogSize-derived size or by GetDefaultIdentifier().
 */
namespace Calibration {
    using System;
    using DraveFen.SDK.DraveFenIO;

    internal abstract partial class BranchInstruction : AbstractDeviceSession {
        /// <summary>
        /// Runs in three stages that must stay in this order. First, the first matching branch
        /// gives a total count. Next comes a prestart count that reads the possibly rewritten
        /// DataOffsetE. Last, an optional trim removes the padding after DataOffsetA.
        /// Convert.ToUInt32 and Convert.ToUInt16 throw OverflowException rather than wrap when a
        /// difference goes negative or a block count exceeds their range.
        /// </summary>
        internal virtual void UpdateReadingCounts(TableInitializer tableInitializer, ref ProductInfo productInfo) {
            // Pulls DataOffsetA back to DataOffsetC when it lies past C by more than a table
            // value, so every span below starts no further beyond C than that amount.
            if (DataOffsetA > (uint)((int)DataOffsetC + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60256))) {
                DataOffsetA = DataOffsetC;
            }
            // Decides, together with DataOffsetE, whether the prestart count at the end is derived
            // from offsets or set to a fixed table value.
            bool computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60260) != 0;
            uint logSize = this.LogSize;
            // Block size used by the first branch and by the final reconciliation branch, while
            // other block counts divide by GetDefaultIdentifier(). Integer division drops any
            // remainder, and a LogSize of zero throws DivideByZeroException.
            uint blockSize = Convert.ToUInt32((uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60264) / logSize);

            // First branch: A has not reached E and none of three status flags is set. The flags
            // are joined with non-short-circuit |, so all three HasFlag calls run before the
            // result is negated.
            if ((DataOffsetA < DataOffsetE)
                && !(this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60268))
                    | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60272))
                    | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60276)))) {
                // Subtracts the number of whole blocks up to A from A; for example, with A = 100
                // and blockSize = 16, used = 100 - 6 = 94.
                uint used = DataOffsetA - Convert.ToUInt32(DataOffsetA / blockSize);
                // Masks A with blockSize minus a table value and compares the result with that
                // same value to choose one of two table adjustments.
                int adjust = (((int)DataOffsetA & ((int)blockSize - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60280))) != ((int)blockSize - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60284)))
                    ? ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60288)
                    : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60292);
                // Convert.ToUInt32 throws OverflowException if the adjustment exceeds used, so
                // this branch needs used to be at least adjust.
                productInfo.NumOfReadings = Convert.ToUInt32((long)used - adjust);
                // The flag picks which of the two counts this branch records. Either way
                // DataOffsetE is rewritten on the instance to a table value, which the prestart
                // and trimming steps then read in place of the old E.
                if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60296))) {
                    productInfo.NumPrestartReadings = productInfo.NumOfReadings;
                    DataOffsetE = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60300);
                    computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60304) != 0;
                }
                else {
                    productInfo.NumStartedReadings = productInfo.NumOfReadings;
                    DataOffsetE = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60308);
                    computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60312) != 0;
                }
            }
            else if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60316))) {
                // Reached when the first branch did not apply. It counts the whole area up to
                // DataOffsetC minus its whole block count, sizing blocks by GetDefaultIdentifier()
                // rather than blockSize.
                uint remaining = DataOffsetC - Convert.ToUInt32(DataOffsetC / GetDefaultIdentifier());
                // C's position within its block, masked by GetDefaultIdentifier() minus a table
                // value, picks one of two adjustments taken off the area count.
                int adjust = (((long)DataOffsetC & (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60320))) <= ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60324))
                    ? ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60328)
                    : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60332);
                productInfo.NumOfReadings = Convert.ToUInt32((long)remaining - adjust);
                computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60336) != 0;
            }
            else if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60340))
                || (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60344)) && (DataOffsetE == 0u))) {
                // Fixed table count when this flag is set, or when the second flag is set while
                // DataOffsetE is still zero.
                productInfo.NumOfReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60348);
                computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60352) != 0;
            }
            else if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60356))) {
                // E after A means the range wraps, running from E to C and then from zero to A, so
                // its size is C - E + A less a table value and the block terms. Example with block
                // 16, C = 160, E = 120, A = 40: 80 positions, and the block terms give + 7 - 10 -
                // 2 = -5.
                if (DataOffsetE > DataOffsetA) {
                    int count = (int)(DataOffsetC - DataOffsetE + DataOffsetA) - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60360)
                        + Convert.ToUInt16(DataOffsetE / GetDefaultIdentifier())
                        - Convert.ToUInt16(DataOffsetC / GetDefaultIdentifier());
                    productInfo.NumOfReadings = (uint)(count - Convert.ToUInt16(DataOffsetA / GetDefaultIdentifier()));
                }
                else {
                    // No wrap: the span from E up to A less the block boundaries between them; for
                    // example E = 20, A = 70 and block 16 give 50 + 1 - 4 = 47.
                    productInfo.NumOfReadings = DataOffsetA - DataOffsetE
                        + Convert.ToUInt16(DataOffsetE / GetDefaultIdentifier())
                        - Convert.ToUInt16(DataOffsetA / GetDefaultIdentifier());
                }
                computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60364) != 0;
            }
            else if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60368))) {
                productInfo.NumOfReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60372);
                computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60376) != 0;
            }
            else {
                // Final branch, reached when no earlier flag matched. The starting estimate is
                // AuxiliaryOffset minus DataOffsetD when A is past a table value and
                // AuxiliaryOffset is the larger, which keeps the uint difference from wrapping;
                // otherwise it is a table value.
                if ((DataOffsetA > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60380)) && (AuxiliaryOffset > DataOffsetD)) {
                    productInfo.NumOfReadings = AuxiliaryOffset - DataOffsetD;
                }
                else {
                    productInfo.NumOfReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60384);
                }
                ulong readings = productInfo.NumOfReadings;
                // Capacity is C minus its whole block count; Convert.ToUInt16 throws if C divided
                // by the block size exceeds 65535.
                ulong capacity = DataOffsetC - Convert.ToUInt16(DataOffsetC / GetDefaultIdentifier());
                int margin = (DataOffsetE <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60388))
                    ? ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60392)
                    : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60396);
                // A prestart count is computed only when the estimate stays below capacity by more
                // than the margin. The margin is chosen by whether E is at most a table value, and
                // both sides are widened to long so the subtraction cannot wrap.
                computePrestart = (long)readings < (long)capacity - margin;

                // Four exclusive refinements are tried in order. A at a table value with E zero
                // and none of six flags set gives a fixed count. DataOffsetD above a table value
                // rebuilds an expected count from the offsets. A zero D on a matching
                // FirmwareVersion below a RevisionMajor table value gets an offset count with
                // small corrections. Otherwise a nonzero E or a flag reconciles the estimate
                // against blockSize-based offsets.
                if (((int)DataOffsetA == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60400)) && (DataOffsetE == 0u)
                    && !(this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60404))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60408))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60412))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60416))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60420))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60424)))) {
                    productInfo.NumOfReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60428);
                    computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60432) != 0;
                }
                else if ((DataOffsetD > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60436))
                    && !(this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60440))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60444))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60448))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60452)))) {
                    uint expected;
                    // Same wrapped and unwrapped span formulas as the flagged branch above, except
                    // that E equal to A counts as wrapped here, so the full C-sized range is used.
                    if (DataOffsetE >= DataOffsetA) {
                        int count = (int)(DataOffsetC - DataOffsetE + DataOffsetA) - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60456)
                            + Convert.ToUInt16(DataOffsetE / GetDefaultIdentifier())
                            - Convert.ToUInt16(DataOffsetC / GetDefaultIdentifier());
                        expected = (uint)(count - Convert.ToUInt16(DataOffsetA / GetDefaultIdentifier()));
                    }
                    else {
                        expected = DataOffsetA - DataOffsetE
                            + Convert.ToUInt16(DataOffsetE / GetDefaultIdentifier())
                            - Convert.ToUInt16(DataOffsetA / GetDefaultIdentifier());
                    }
                    // The offset-derived count replaces the estimate only when it is larger yet
                    // still below AuxiliaryOffset. Otherwise ComputeChecksum is called on
                    // tableInitializer, and a fixed count is forced only when both the checksum
                    // and the expected value match table values.
                    if ((productInfo.NumOfReadings < expected) && (expected < AuxiliaryOffset)) {
                        productInfo.NumOfReadings = expected;
                    }
                    else if ((ComputeChecksum(tableInitializer) == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60460))
                        && ((int)expected == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60464))) {
                        productInfo.NumOfReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60468);
                    }
                }
                else if ((DataOffsetD == 0u)
                    && (this.FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60472))
                    && (this.RevisionMajor < ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60476))
                    && !(this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60480))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60484))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60488))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60492)))) {
                    // Unlike the other span formulas, the block counts here divide by table values
                    // instead of GetDefaultIdentifier().
                    if (DataOffsetE >= DataOffsetA) {
                        int count = (int)(DataOffsetC - DataOffsetE + DataOffsetA) - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60496)
                            + Convert.ToUInt16(DataOffsetE / (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60500))
                            - Convert.ToUInt16(DataOffsetC / (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60504));
                        productInfo.NumOfReadings = (uint)(count - Convert.ToUInt16(DataOffsetA / (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60508)));
                        // When E equals A the wrapped formula counts the full range and a table
                        // amount is taken off. Otherwise a second table amount comes off only if
                        // two flags are clear, D is zero and the count equals AuxiliaryOffset plus
                        // a table value.
                        if (DataOffsetE == DataOffsetA) {
                            productInfo.NumOfReadings -= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60512);
                        }
                        else if (!(this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60516))
                                | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60520)))
                            && (DataOffsetD == 0u)
                            && (((int)AuxiliaryOffset + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60524)) == (int)productInfo.NumOfReadings)) {
                            productInfo.NumOfReadings -= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60528);
                        }
                    }
                    else if (productInfo.NumOfReadings != AuxiliaryOffset) {
                        // Reached when A is past E and the estimate differs from AuxiliaryOffset;
                        // the unwrapped span replaces the estimate.
                        uint corrected = DataOffsetA - DataOffsetE
                            + Convert.ToUInt16(DataOffsetE / (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60532))
                            - Convert.ToUInt16(DataOffsetA / (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60536));
                        // Near the end of the range, with the flag clear and A within a table
                        // value of C, a span that exceeds the estimate by exactly a table value is
                        // cut by a table amount before it is stored.
                        if (!this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60540))
                            && (DataOffsetA >= (uint)((int)DataOffsetC - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60544)))
                            && ((int)corrected == ((int)productInfo.NumOfReadings + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60548)))) {
                            corrected -= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60552);
                        }
                        productInfo.NumOfReadings = corrected;
                    }
                }
                else if ((DataOffsetE != 0u)
                    || (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60556))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60560))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60564))
                        | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60568)))) {
                    uint expected;
                    // Offsets divide by blockSize here. When A is not after E the range wraps, and
                    // C's block count is subtracted along with A's, as in the wrapped formulas
                    // above.
                    if (DataOffsetA > DataOffsetE) {
                        expected = DataOffsetA - DataOffsetE
                            + Convert.ToUInt16(DataOffsetE / blockSize)
                            - Convert.ToUInt16(DataOffsetA / blockSize);
                    }
                    else {
                        // E - A is taken first and is never negative here, because this path runs
                        // only when A is not after E.
                        expected = DataOffsetC - (DataOffsetE - DataOffsetA)
                            + Convert.ToUInt16(DataOffsetE / blockSize)
                            - Convert.ToUInt16(DataOffsetC / blockSize)
                            - Convert.ToUInt16(DataOffsetA / blockSize);
                    }
                    // The same end-of-range correction as in the firmware branch, applied to the
                    // blockSize-based count.
                    if (!this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60572))
                        && (DataOffsetA >= (uint)((int)DataOffsetC - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60576)))
                        && ((int)expected == ((int)productInfo.NumOfReadings + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60580)))) {
                        expected -= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60584);
                    }
                    // The estimate is capped at the offset count. When it falls short and E is
                    // still zero, the shortfall becomes a new DataOffsetE instead.
                    if (productInfo.NumOfReadings > expected) {
                        productInfo.NumOfReadings = expected;
                    }
                    else if ((productInfo.NumOfReadings < expected) && (DataOffsetE == 0u)) {
                        this.DataOffsetE = expected - productInfo.NumOfReadings;
                        // Removes the shortfall's whole block count and a table amount, and the
                        // prestart step reads this new E; for example, with blockSize 16 a
                        // shortfall of 40 becomes 38 before the table amount comes off.
                        DataOffsetE -= (DataOffsetE / blockSize) + (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60588);
                    }
                }
            }

            // Each of two status flags ORs one table bit into ReadingsFlag and keeps the existing
            // bits. The prestart step tests a ReadingsFlag bit, so these lines must run first.
            if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60592))) {
                productInfo.ReadingsFlag = (READING_FLAGS)((int)productInfo.ReadingsFlag | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60596));
            }
            if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60600))) {
                productInfo.ReadingsFlag = (READING_FLAGS)((int)productInfo.ReadingsFlag | ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60604));
            }
            // Started readings are recorded before the prestart count is added to NumOfReadings,
            // so they leave out prestart readings.
            productInfo.NumStartedReadings = productInfo.NumOfReadings;
            // A DataOffsetE equal to a table value, with the flag clear, fixes the prestart count
            // and turns off the offset-based prestart computation.
            if (((int)DataOffsetE == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60608))
                && !this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60612))) {
                productInfo.NumPrestartReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60616);
                computePrestart = (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60620) != 0;
            }

            // A fixed table value is used when computation is off, or when E is at most a table
            // value and readings exist. Otherwise the case is chosen by whether E is at or past A,
            // by a ReadingsFlag bit, or by the reading count.
            if (!computePrestart
                || ((DataOffsetE <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60624)) && (productInfo.NumOfReadings != 0u))) {
                productInfo.NumPrestartReadings = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60728);
            }
            else if (DataOffsetE >= DataOffsetA) {
                // E at or past A: the prestart span is E - A less a table value, or a table value
                // when the two are equal.
                int prestart = (DataOffsetE != DataOffsetA)
                    ? (int)(DataOffsetE - DataOffsetA) - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60628)
                    : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60632);
                productInfo.NumPrestartReadings = (uint)prestart;
                int lastIndex;
                // lastIndex is E, or E less a table value, chosen from E's low bits masked first
                // by a table value and then by GetDefaultIdentifier() minus a table value. Its
                // block is compared with A's block.
                if ((uint)((int)DataOffsetE & ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60636)) <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60640)) {
                    uint mask = Convert.ToUInt32(GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60644));
                    lastIndex = ((DataOffsetE & mask) <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60648))
                        ? (int)DataOffsetE - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60652)
                        : (int)DataOffsetE;
                }
                else {
                    lastIndex = (int)DataOffsetE - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60656);
                }
                int endBlock = Convert.ToInt32((uint)lastIndex / GetDefaultIdentifier());
                int startBlock = Convert.ToInt32(DataOffsetA / GetDefaultIdentifier());
                if (endBlock != startBlock) {
                    // Removes one reading for each block boundary between A's block and
                    // lastIndex's block; for example, with block 16, A = 20 and lastIndex = 70
                    // fall in blocks 1 and 4, so 3 are removed.
                    productInfo.NumPrestartReadings = Convert.ToUInt32(productInfo.NumPrestartReadings - (endBlock - startBlock));
                }
            }
            else if (productInfo.ReadingsFlag.HasFlag((READING_FLAGS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60660))) {
                // E before A with the ReadingsFlag bit set: the prestart range wraps. With enough
                // readings it counts E's side from zero and adds the tail from A to C, each net of
                // block counts; otherwise it takes C less a table value and C's block count.
                if (productInfo.NumOfReadings > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60664)) {
                    ulong previous = (uint)((int)DataOffsetE - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60668));
                    // Position within its block of the entry before E, as a byte; Convert.ToByte
                    // throws if the masked value exceeds 255. It picks one of two table
                    // adjustments.
                    byte offset = Convert.ToByte((long)previous & (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60672)));
                    int adjust = ((offset > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60676)) && (offset != ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60680)))
                        ? ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60688)
                        : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60684);
                    productInfo.NumPrestartReadings = Convert.ToUInt32((long)DataOffsetE - adjust);
                    productInfo.NumPrestartReadings -= Convert.ToUInt32(DataOffsetE / GetDefaultIdentifier());
                    // Adds the tail from A up to C, then removes the block boundaries between A
                    // and C; for example C = 160, A = 100 and block 16 add 60 - (10 - 6) = 56.
                    productInfo.NumPrestartReadings += DataOffsetC - DataOffsetA;
                    productInfo.NumPrestartReadings -= Convert.ToUInt32(DataOffsetC / GetDefaultIdentifier()) - Convert.ToUInt32(DataOffsetA / GetDefaultIdentifier());
                }
                else {
                    productInfo.NumPrestartReadings = DataOffsetC - (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60692);
                    productInfo.NumPrestartReadings -= Convert.ToUInt32(DataOffsetC / GetDefaultIdentifier());
                }
            }
            else if (productInfo.NumOfReadings > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60696)) {
                // Same as the wrapped case but counts only E's side, and the byte is compared with
                // GetDefaultIdentifier() less a table value.
                ulong previous = (uint)((int)DataOffsetE - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60700));
                byte offset = (byte)((long)previous & (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60704)));
                int adjust = ((offset > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60708))
                        && (offset != (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60712))))
                    ? ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60720)
                    : ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60716);
                productInfo.NumPrestartReadings = Convert.ToUInt32((long)DataOffsetE - adjust);
                productInfo.NumPrestartReadings -= Convert.ToUInt32(DataOffsetE / GetDefaultIdentifier());
            }
            else {
                // Fallback: the prestart count is E, or A when E is at most a table value, minus
                // its own whole block count; for example 50 with block 16 becomes 47.
                productInfo.NumPrestartReadings = (DataOffsetE <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60724)) ? DataOffsetA : DataOffsetE;
                productInfo.NumPrestartReadings -= Convert.ToUInt32(productInfo.NumPrestartReadings / GetDefaultIdentifier());
            }

            // The total now includes the prestart readings, while NumStartedReadings keeps the
            // value from before this sum.
            productInfo.NumOfReadings += productInfo.NumPrestartReadings;
            // Trimming applies when either of two flags is set, when E lies more than a table
            // value past A, or when A sits at a table value with E zero and more started readings
            // than a table value.
            bool trimReadings = (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60732))
                    | this.LTStatus.HasFlag((ModuleFlags)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60736)))
                || ((uint)((int)DataOffsetA + ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60740)) < DataOffsetE)
                || (((int)DataOffsetA == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60744)) && (DataOffsetE == 0u)
                    && (productInfo.NumStartedReadings > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60748)));
            if (trimReadings) {
                int padding;
                // When A's position within its block is at most a table value the padding is a
                // table value; otherwise it is the distance from A up to the next block boundary.
                if ((DataOffsetA & Convert.ToUInt32(GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60752))) <= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60756)) {
                    padding = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60760);
                }
                else {
                    // Rounds A up to the next multiple of the block size; for example A = 100 and
                    // block 16 give (116 / 16) * 16 - 100 = 112 - 100 = 12.
                    padding = ((int)((DataOffsetA + GetDefaultIdentifier()) / GetDefaultIdentifier()) * GetDefaultIdentifier()) - (int)DataOffsetA;
                }
                uint excess = (uint)padding;
                // When E is ahead of A, the excess is capped so it never runs past E, and one
                // table amount more comes off when E sits at a table position within its block.
                // Otherwise it is capped at the distance to C.
                if (((DataOffsetA + excess) > DataOffsetE) && (DataOffsetA < DataOffsetE)) {
                    excess = DataOffsetE - DataOffsetA;
                    if (((long)DataOffsetE & (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60764)))
                        == (GetDefaultIdentifier() - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60768))) {
                        excess -= (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60772);
                    }
                }
                else if ((DataOffsetA + excess) > DataOffsetC) {
                    excess = DataOffsetC - DataOffsetA;
                }
                // The excess comes off the total first. It is then charged to the prestart count
                // while that count is above a table value, and any remainder goes to prestart or
                // started readings, so each count shrinks by at most its own value.
                productInfo.NumOfReadings -= excess;
                if (productInfo.NumPrestartReadings > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(60776)) {
                    uint fromPrestart = (excess <= productInfo.NumPrestartReadings) ? excess : productInfo.NumPrestartReadings;
                    productInfo.NumPrestartReadings -= fromPrestart;
                    excess -= fromPrestart;
                }
                if (productInfo.NumPrestartReadings > excess) {
                    productInfo.NumPrestartReadings -= excess;
                }
                else {
                    // NumStartedReadings is uint; an excess larger than it brings the count down
                    // to zero.
                    productInfo.NumStartedReadings -= (excess <= productInfo.NumStartedReadings) ? excess : productInfo.NumStartedReadings;
                }
            }
            // Hands the finished counts to ApplyProductInfo by reference, after the offsets on the
            // instance have been updated.
            ApplyProductInfo(tableInitializer, ref productInfo);
        }
    }
}
