/*
 * Decodes the per-day statistics block from the device's raw dump into DaySummary, and picks a
 * base-size value from firmware and capability checks. ReadDayStats reads a record count and a
 * start offset from RawData through the layout tables. It then walks fixed-length records,
 * converting temperatures into SelectedScale and OR-ing alarm bits taken from attribute words into
 * each record. GetSensorMask also stores FormatVersion as a side effect. RawData, FirmwareVersion
 * and the capability checks must be ready before either method runs.
 */
using System;
using System.Linq;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Reads the period stats from the DraveFen base unit
        /// </summary>
        /// <param name="tables">Layout tables describing where the data blocks are located</param>
        /// <param name="devInfo">Information about the DraveFen base and any Smart Probes</param>
        protected void ReadDayStats(TableInitializer tables, ProductInfo devInfo)
        {
            byte scaleOffset;
            int offset;

            // The flags are copied once here; this local decides each record's source scale inside
            // the loop.
            DACONTROL_FLAGS dAControlValue = devInfo.DAControl;
            bool fahrenheit = devInfo.DAControl.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(64032));

            // Each table holds a start/end pair that picks the min and max stats slices out of
            // RawData.
            byte[] minStats = SliceBuffer(tables.PeriodMin[ConstantTable.GetInt32(64036)], tables.PeriodMin[ConstantTable.GetInt32(64040)], RawData);
            byte[] maxStats = SliceBuffer(tables.PeriodMax[ConstantTable.GetInt32(64044)], tables.PeriodMax[ConstantTable.GetInt32(64048)], RawData);

            // Four bytes of the slice, at table-given positions and shifted by table-given
            // amounts, are summed into one 32-bit word. Its bits are later tested per record index
            // as alarm flags.
            uint minStatAttributes = ((uint)minStats[ConstantTable.GetInt32(64052)] << ConstantTable.GetInt32(64056)) + ((uint)minStats[ConstantTable.GetInt32(64060)] << ConstantTable.GetInt32(64064)) + ((uint)minStats[ConstantTable.GetInt32(64068)] << ConstantTable.GetInt32(64072)) + minStats[ConstantTable.GetInt32(64076)];
            uint maxStatsAttributes = ((uint)maxStats[ConstantTable.GetInt32(64080)] << ConstantTable.GetInt32(64084)) + ((uint)maxStats[ConstantTable.GetInt32(64088)] << ConstantTable.GetInt32(64092)) + ((uint)maxStats[ConstantTable.GetInt32(64096)] << ConstantTable.GetInt32(64100)) + maxStats[ConstantTable.GetInt32(64104)];

            byte[] sensorPeriodMaxStats = SliceBuffer(tables.SensorPeriodMax[ConstantTable.GetInt32(64108)], tables.SensorPeriodMax[ConstantTable.GetInt32(64112)], RawData);

            // A third alarm word is built the same way and used only on the extended-status path
            // for later record indices.
            uint sensorMaxStatsAttributes = ((uint)sensorPeriodMaxStats[ConstantTable.GetInt32(64116)] << ConstantTable.GetInt32(64120)) + ((uint)sensorPeriodMaxStats[ConstantTable.GetInt32(64124)] << ConstantTable.GetInt32(64128)) + ((uint)sensorPeriodMaxStats[ConstantTable.GetInt32(64132)] << ConstantTable.GetInt32(64136)) + sensorPeriodMaxStats[ConstantTable.GetInt32(64140)];

            // The summary is replaced before any early return, so a zero count leaves an empty
            // summary rather than an earlier one.
            DaySummary = new TridDaySummary();
            // The count is a single byte of RawData; the device reports it, so the next check caps
            // it before it bounds the loop.
            DaySummary.NumberDayStats = RawData[Convert.ToInt32(tables.NumberDayStats[ConstantTable.GetInt32(64144)])];

            if (DaySummary.NumberDayStats > ConstantTable.GetInt32(64148))
            {
                DaySummary.NumberDayStats = (ushort)ConstantTable.GetInt32(64152);
            }
            // A count of zero reads no records and leaves ErrorCode untouched.
            if (DaySummary.NumberDayStats == 0)
            {
                return;
            }

            // Any failure in here, such as a record range past the end of RawData or a Convert
            // overflow, lands in the catch. Records added before the failure stay in DaySummary.
            try
            {
                // This byte selects where the first record sits. It is clamped first, so a bad
                // value cannot push the offset arbitrarily far.
                scaleOffset = RawData[Convert.ToInt32(tables.DayStatsScaleFactor[ConstantTable.GetInt32(64156)])];

                if (scaleOffset > ConstantTable.GetInt32(64160))
                    scaleOffset = (byte)ConstantTable.GetInt32(64164);

                // Values below the threshold index into the expanded bins region as base +
                // scaleOffset * step. For example, a base of 1000, a step of 20 and scaleOffset 3
                // give offset 1060. Larger values index into the temperature region after the
                // table constant is subtracted.
                if (scaleOffset < ConstantTable.GetInt32(64168))
                {
                    offset = Convert.ToInt32(tables.ExpandedBinsStart[ConstantTable.GetInt32(64172)] + Convert.ToUInt32(scaleOffset * tables.ExpandedBinsStart[ConstantTable.GetInt32(64176)]));
                }
                else
                {
                    offset = Convert.ToInt32(tables.TempStart[ConstantTable.GetInt32(64180)] + Convert.ToUInt32((scaleOffset - ConstantTable.GetInt32(64184)) * tables.TempStart[ConstantTable.GetInt32(64188)]));
                }

                // Loop stops at the capped count. The index also chooses which bit of the alarm
                // words applies to each record.
                for (ushort loop = (ushort)ConstantTable.GetInt32(64192); loop < DaySummary.NumberDayStats; loop += (ushort)ConstantTable.GetInt32(64416))
                {
                    SENSOR_SCALE thisScale = (SENSOR_SCALE)ConstantTable.GetInt32(64196);
                    if (dAControlValue.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(64200)))
                        thisScale = (SENSOR_SCALE)ConstantTable.GetInt32(64204);

                    // The record layout depends on firmware and revision. Matching the first
                    // combination yields a fixed table flag; otherwise one more firmware value is
                    // tested. The result is passed to the parser.
                    bool twoByteV100Sensors = ((FirmwareVersion == ConstantTable.GetInt32(64208)
                        && RevisionMajor > ConstantTable.GetInt32(64212)) || FirmwareVersion == ConstantTable.GetInt32(64216) || FirmwareVersion == ConstantTable.GetInt32(64220))
                        ? ConstantTable.GetInt32(64228) != 0 : FirmwareVersion == ConstantTable.GetInt32(64224);

                    // Each record is a fixed-length range at the current offset. GetRange throws
                    // if the range runs past RawData, which ends the loop through the catch.
                    TridDayStats dayStats = ByteUtilities.ParseDayStats(RawData.GetRange(offset, ConstantTable.GetInt32(64232)).ToArray(),
                        twoByteV100Sensors);

                    // Two sentinel values are left as they are, so markers survive unconverted.
                    // Otherwise a conversion into SelectedScale happens only when the record's
                    // scale matches a branch and SelectedScale differs from it.
                    if (dayStats.PeriodMaxTemp != ConstantTable.GetDouble(64236))
                    {
                        if (dayStats.PeriodMaxTemp != ConstantTable.GetDouble(64244))
                        {
                            if ((int)SelectedScale != ConstantTable.GetInt32(64252) && (int)thisScale == ConstantTable.GetInt32(64256))
                            {
                                dayStats.PeriodMaxTemp = ScaleConversion.ConvertScale(dayStats.PeriodMaxTemp, (SENSOR_SCALE)ConstantTable.GetInt32(64260), SelectedScale, (short)ConstantTable.GetInt32(64264));
                            }
                            if ((int)SelectedScale != ConstantTable.GetInt32(64268) && (int)thisScale == ConstantTable.GetInt32(64272))
                            {
                                dayStats.PeriodMaxTemp = ScaleConversion.ConvertScale(dayStats.PeriodMaxTemp, (SENSOR_SCALE)ConstantTable.GetInt32(64276), SelectedScale, (short)ConstantTable.GetInt32(64280));
                            }
                        }
                    }
                    // Same sentinel and scale rules as for the maximum, applied to the minimum
                    // temperature.
                    if (dayStats.PeriodMinTemp != ConstantTable.GetDouble(64284))
                    {
                        if (dayStats.PeriodMinTemp != ConstantTable.GetDouble(64292))
                        {
                            if ((int)SelectedScale != ConstantTable.GetInt32(64300) && (int)thisScale == ConstantTable.GetInt32(64304))
                            {
                                dayStats.PeriodMinTemp = ScaleConversion.ConvertScale(dayStats.PeriodMinTemp, (SENSOR_SCALE)ConstantTable.GetInt32(64308), SelectedScale, (short)ConstantTable.GetInt32(64312));
                            }
                            if ((int)SelectedScale != ConstantTable.GetInt32(64316) && (int)thisScale == ConstantTable.GetInt32(64320))
                            {
                                dayStats.PeriodMinTemp = ScaleConversion.ConvertScale(dayStats.PeriodMinTemp, (SENSOR_SCALE)ConstantTable.GetInt32(64324), SelectedScale, (short)ConstantTable.GetInt32(64328));
                            }
                        }
                    }

                    bool raiseMin = false;
                    bool raiseMax = false;

                    // Low indices read their bit from the min attributes word. Higher indices read
                    // from the max attributes word with the index shifted down, so two words cover
                    // one run of records.
                    if (loop <= ConstantTable.GetInt32(64340))
                    {
                        raiseMin = ByteUtilities.isAttributeAlarmSet(minStatAttributes, (int)loop);
                    }
                    else
                    {
                        raiseMin = ByteUtilities.isAttributeAlarmSet(maxStatsAttributes, loop - ConstantTable.GetInt32(64344));
                    }
                    // Uses the non-short-circuit operator, so both values are already computed;
                    // the same bit goes into both the min and max attributes.
                    if (fahrenheit & raiseMin)
                    {
                        dayStats.MinAttributes = (READING_ATTRIBUTES)((int)dayStats.MinAttributes | ConstantTable.GetInt32(64348));
                        dayStats.MaxAttributes = (READING_ATTRIBUTES)((int)dayStats.MaxAttributes | ConstantTable.GetInt32(64352));
                    }

                    // Only on extended-status firmware with enough smart probes. Low indices take
                    // their bit from the first listed probe's SwapSummary and later ones from the
                    // sensor max word.
                    if (SupportsExtendedStatus())
                    {
                        if (devInfo.SmartProbes.Count > ConstantTable.GetInt32(64356))
                        {
                            if (loop < ConstantTable.GetInt32(64360))
                            {
                                raiseMax = ByteUtilities.isAttributeAlarmSet(devInfo.SmartProbes[ConstantTable.GetInt32(64364)].SwapSummary, (int)loop);
                            }
                            else
                            {
                                raiseMax = ByteUtilities.isAttributeAlarmSet(sensorMaxStatsAttributes, loop - ConstantTable.GetInt32(64368));
                            }
                            if (raiseMax)
                            {
                                dayStats.MinAttributes = (READING_ATTRIBUTES)((int)dayStats.MinAttributes | ConstantTable.GetInt32(64372));
                                dayStats.MaxAttributes = (READING_ATTRIBUTES)((int)dayStats.MaxAttributes | ConstantTable.GetInt32(64376));
                            }
                        }
                    }

                    // Added after all flags are merged, so the stored record carries its final
                    // attributes.
                    DaySummary.DayStats.Add(dayStats);
                    // Records are read moving backward. Reaching the start of the expanded bins
                    // region jumps into the temperature region, and reaching the temperature start
                    // jumps back into expanded bins. Each jump lands at base plus step times a
                    // table multiplier.
                    if (offset == Convert.ToInt32(tables.ExpandedBinsStart[ConstantTable.GetInt32(64380)]))
                    {
                        offset = Convert.ToInt32(tables.TempStart[ConstantTable.GetInt32(64384)] + tables.TempStart[ConstantTable.GetInt32(64388)] * (uint)ConstantTable.GetInt32(64392));
                    }
                    else if (offset == Convert.ToInt32(tables.TempStart[ConstantTable.GetInt32(64396)]))
                    {
                        // Any other offset moves back by the expanded bins table entry, whichever
                        // region it is in.
                        offset = Convert.ToInt32(tables.ExpandedBinsStart[ConstantTable.GetInt32(64400)] + tables.ExpandedBinsStart[ConstantTable.GetInt32(64404)] * (uint)ConstantTable.GetInt32(64408));
                    }
                    else
                        offset = Convert.ToInt32(offset - tables.ExpandedBinsStart[ConstantTable.GetInt32(64412)]);
                }

            }
            catch
            {
                // Every exception is folded into one error code here, and nothing is rethrown.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(64420);
            }
        }

        /// <summary>
        /// Determines the multi sensor base size based on flags in the base data
        /// </summary>
        /// <param name="tables">Layout tables describing where the data blocks are located</param>
        /// <returns>Size of the production settable and DA support bits</returns>
        internal uint GetSensorMask(TableInitializer tables)
        {
            // Returned unchanged for any other firmware version or a too-short RawData.
            uint sensorBaseSize = (uint)ConstantTable.GetInt32(64424);

            if (FirmwareVersion == ConstantTable.GetInt32(64428))
            {
                // Guards the FormatVersion read below so a short dump does not index past RawData.
                if (RawData.Count >= ConstantTable.GetInt32(64432))
                {
                    // Callers of this method also get FormatVersion refreshed from the dump.
                    FormatVersion = RawData[(int)(short)tables.VersionC69_DayStats[ConstantTable.GetInt32(64436)]];

                    // On single-sensor units, extended status takes precedence over the connected
                    // check. If neither holds, the default stays.
                    if (MultiSensor == false)
                    {
                        if (SupportsExtendedStatus())
                        {
                            sensorBaseSize = (uint)ConstantTable.GetInt32(64440);
                        }
                        else if (IsConnected())
                        {
                            sensorBaseSize = (uint)ConstantTable.GetInt32(64444);
                        }
                    }
                    else if (SupportsSecureLogging())
                    {
                        // For multi-sensor units secure logging is checked first, then extended
                        // status, then the fallback.
                        sensorBaseSize = (uint)ConstantTable.GetInt32(64448);
                    }
                    else if (SupportsExtendedStatus())
                    {
                        sensorBaseSize = (uint)ConstantTable.GetInt32(64452);
                    }
                    else
                    {
                        sensorBaseSize = (uint)ConstantTable.GetInt32(64456);
                    }
                }
            }

            return sensorBaseSize;
        }

        /// <summary>
        /// Copyies production settings over to the fields of the provided ProductInfo object
        /// </summary>
        /// <param name="tables">Layout tables describing where the data blocks are located</param>
        /// <param name="devInfo">ProductInfo object receiving the copied settings</param>
        protected virtual void UpdateProductInfo(TableInitializer tables, ref ProductInfo devInfo)
        {
        }
    }
}
