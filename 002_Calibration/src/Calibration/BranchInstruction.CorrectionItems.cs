/*
 * Decodes a device memory image held in RawData into the conversion table and correction items of
 * LogEntries, using byte offsets and ranges supplied by a TableInitializer. LoadTable reads a
 * table ID. Unless the ID matches a sentinel, it fills the conversion set's scale, entry count,
 * step, calibration count and value range, builds conversion points, and derives limits from them.
 * ReadCorrectionItems checks a version byte, locates one sensor's record, stores CalVersion and
 * appends correction items. Every index, stride and divisor comes from a ConstantTable lookup.
 */
using System;

namespace Calibration
{
    abstract partial class BranchInstruction : AbstractDeviceSession
    {
        internal virtual void LoadTable(TableInitializer initializer)
        {
            // The table ID is one RawData byte at the initializer's offset. When it equals the
            // sentinel tested below, the conversion set is left as it was.
            this.LogEntries[ConstantTable.GetInt32(55820)].TableID =
                this.RawData[Convert.ToInt32(initializer.TableIdOffsets[ConstantTable.GetInt32(55824)])];
            if (this.LogEntries[ConstantTable.GetInt32(55828)].TableID != ConstantTable.GetInt32(55832))
            {
                this.LogEntries[ConstantTable.GetInt32(55836)].ConversionSet.ValueScale = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(55840);
                this.LogEntries[ConstantTable.GetInt32(55844)].ConversionSet.NumberEntries = this.RawData[Convert.ToInt32(initializer.EntryCountOffsets[ConstantTable.GetInt32(55848)])];
                this.LogEntries[ConstantTable.GetInt32(55852)].ConversionSet.Step = Convert.ToDouble(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                    initializer.StepRange[ConstantTable.GetInt32(55856)],
                    initializer.StepRange[ConstantTable.GetInt32(55860)],
                    this.RawData))) / ConstantTable.GetDouble(55864);
                // Convert.ToUInt16 throws OverflowException when the sliced value exceeds 65535,
                // so an oversized field ends LoadTable here. MaxValue and MinValue below carry the
                // same risk.
                this.LogEntries[ConstantTable.GetInt32(55872)].ConversionSet.CalCount = Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                    initializer.CalCountRange[ConstantTable.GetInt32(55876)],
                    initializer.CalCountRange[ConstantTable.GetInt32(55880)],
                    this.RawData)));
                this.LogEntries[ConstantTable.GetInt32(55884)].ConversionSet.MaxValue = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                    initializer.MaxValueRange[ConstantTable.GetInt32(55888)],
                    initializer.MaxValueRange[ConstantTable.GetInt32(55892)],
                    this.RawData)))) / ConstantTable.GetDouble(55896);
                this.LogEntries[ConstantTable.GetInt32(55904)].ConversionSet.MinValue = ScaleConversion.ToDoubleXor16(Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                    initializer.MinValueRange[ConstantTable.GetInt32(55908)],
                    initializer.MinValueRange[ConstantTable.GetInt32(55912)],
                    this.RawData)))) / ConstantTable.GetDouble(55916);
                // Each point's first value counts down from MaxValue. With MaxValue 100 and Step
                // 0.5, i = 4 gives 100 − 0.5 × 4 = 98.
                for (int i = ConstantTable.GetInt32(55924); i < this.LogEntries[ConstantTable.GetInt32(55956)].ConversionSet.NumberEntries; i += ConstantTable.GetInt32(55952))
                {
                    // The point's 16-bit reading sits at the ConversionDataOffsets base plus i
                    // times a fixed stride.
                    uint num = initializer.ConversionDataOffsets[ConstantTable.GetInt32(55928)] + Convert.ToUInt32(i * ConstantTable.GetInt32(55932));
                    DraveFen.SDK.DraveFenIO.ConversionPoint conversionPoint = new DraveFen.SDK.DraveFenIO.ConversionPoint(this.LogEntries[ConstantTable.GetInt32(55936)].ConversionSet.MaxValue - this.LogEntries[ConstantTable.GetInt32(55940)].ConversionSet.Step * (double)i, Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                        num,
                        (uint)ConstantTable.GetInt32(55944),
                        this.RawData))));
                    // The list is not cleared first, so a second call on the same entry appends to
                    // the points already there.
                    this.LogEntries[ConstantTable.GetInt32(55948)].ConversionSet.ConversionPoints.Add(conversionPoint);
                }
                // Limits are set only when more points than the threshold were built. Otherwise
                // the limit fields keep their earlier values.
                if (this.LogEntries[ConstantTable.GetInt32(55960)].ConversionSet.ConversionPoints.Count > ConstantTable.GetInt32(55964))
                {
                    this.LogEntries[ConstantTable.GetInt32(55968)].UpperLimit = this.LogEntries[ConstantTable.GetInt32(55972)].ConversionSet.ConversionPoints[ConstantTable.GetInt32(55976)].Temperature;
                    // Upper ADC and lower temperature are indexed back from the end of the list,
                    // while upper temperature and lower ADC use fixed indexes.
                    this.LogEntries[ConstantTable.GetInt32(55980)].UpperLimitADC = this.LogEntries[ConstantTable.GetInt32(55984)].ConversionSet.ConversionPoints[this.LogEntries[ConstantTable.GetInt32(55988)].ConversionSet.ConversionPoints.Count - ConstantTable.GetInt32(55992)].ADCValue;
                    this.LogEntries[ConstantTable.GetInt32(55996)].LowerLimit = this.LogEntries[ConstantTable.GetInt32(56000)].ConversionSet.ConversionPoints[this.LogEntries[ConstantTable.GetInt32(56004)].ConversionSet.ConversionPoints.Count - ConstantTable.GetInt32(56008)].Temperature;
                    this.LogEntries[ConstantTable.GetInt32(56012)].LowerLimitADC = this.LogEntries[ConstantTable.GetInt32(56016)].ConversionSet.ConversionPoints[ConstantTable.GetInt32(56020)].ADCValue;
                }
            }
        }

        /// <summary>
        /// Returns a ConstantTable-derived flag, with separate lookups for a low version byte, an
        /// exception while reading, and completion.
        /// </summary>
        protected virtual bool ReadCorrectionItems(TableInitializer initializer, byte sensorIndex, int tableIndex)
        {
            if (RawData[Convert.ToInt32(initializer.CorrectionVersionOffsets[ConstantTable.GetInt32(56024)])] < ConstantTable.GetInt32(56028))
                return ConstantTable.GetInt32(56032) != 0;

            // Convert.ToUInt16 throws OverflowException above 65535. This happens outside the try,
            // so the exception reaches the caller.
            ushort address = Convert.ToUInt16(initializer.CorrectionDataOffsets[ConstantTable.GetInt32(56036)] + sensorIndex * ConstantTable.GetInt32(56040));
            // The record's first byte is split. One part becomes CalVersion and another sets how
            // many correction entries the loop reads.
            byte[] conv_data = ByteUtilities.SplitIntoBytes(this.RawData[(int)address]);
            this.CalVersion = conv_data[ConstantTable.GetInt32(56044)];
            try
            {
                for (int i = ConstantTable.GetInt32(56048); i < conv_data[ConstantTable.GetInt32(56088)]; i += ConstantTable.GetInt32(56084))
                {
                    // The entry's 16-bit field is reinterpreted as signed through ToInt16Safe
                    // before scaling.
                    uint num = Convert.ToUInt32(address + ConstantTable.GetInt32(56052) + i * ConstantTable.GetInt32(56056));
                    short num2 = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(this.SliceBuffer(
                        num,
                        (uint)ConstantTable.GetInt32(56060),
                        this.RawData))));
                    // A one-byte field at a further fixed offset is also made signed, then scaled
                    // by its own divisor.
                    byte b = this.RawData[Convert.ToInt32(num + (uint)ConstantTable.GetInt32(56064))];
                    double correctedValue = Convert.ToDouble(num2) / ConstantTable.GetDouble(56068);
                    double value = Convert.ToDouble(ByteUtilities.ToInt16Safe(b)) / ConstantTable.GetDouble(56076);
                    DraveFen.SDK.DraveFenIO.CorrectionItem correctionItem = new DraveFen.SDK.DraveFenIO.CorrectionItem(correctedValue, value);
                    // If an exception occurs midway, the items already added to the caller-chosen
                    // entry stay in place.
                    this.LogEntries[tableIndex].CorrectionItems.Add(correctionItem);
                }
            }
            catch
            {
                // An exception, such as an index past the end of RawData, stops reading and
                // returns the flag at this ConstantTable index.
                return ConstantTable.GetInt32(56092) != 0;
            }
            return ConstantTable.GetInt32(56096) != 0;
        }
    }
}
