/*
 * Decodes the per-day summary records of a download from RawData into a new DaySummary, using
 * offsets held in the TableInitializer. A 32-bit status word and, when extended status is
 * supported, the first smart probe's swap summary each give one bit per day that marks that day's
 * min and max as alerted. Each record's max and min are converted from the logger's stored scale
 * to SelectedScale unless they hold an unavailable or error marker. Failures inside the parsing
 * loop set ErrorCode instead of throwing, but reads made before the try block can still throw.
 */
using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Reads RawData, FirmwareVersion, RevisionMajor and SelectedScale, so these must be set
        /// before the call. DaySummary is replaced on every call, even when the method returns
        /// early.
        /// </summary>
        protected void BuildDayStats(TableInitializer data_set_summary, ProductInfo product_info)
        {
            DACONTROL_FLAGS dacontrol_flags;
            bool temp_based_highlighting;
            byte[] status_bytes;
            uint statuses;
            ushort i;
            bool use_40c_and_60c_markings;
            byte last_day_stats;
            int running_total;
            int offset;
            SENSOR_SCALE this_sensor_scale;

            dacontrol_flags = product_info.DAControl;
            temp_based_highlighting = (product_info.DAControl.HasFlag(DACONTROL_FLAGS.TEMPERATURE_BASED_HIGHLIGHTING));
            status_bytes = SliceBuffer(data_set_summary.LastReadings[LAST_READINGS_TRIDENT_INDEX_STATUSES], data_set_summary.LastReadings[LAST_READINGS_TRIDENT_INDEX_STATUSES_NEW], RawData);
            // Combines the first four bytes of the slice big-endian, so bytes 01 02 03 04 give
            // 0x01020304. A slice shorter than four bytes throws here, outside the try.
            statuses = (uint)((status_bytes[0] << 24) + (status_bytes[1] << 16) + (status_bytes[2] << 8) + (status_bytes[3]));

            DaySummary = new TridDaySummary();
            // The day count is the single byte at the page location, capped at MAX_PAGE_STATS.
            DaySummary.NumberDayStats = RawData[Convert.ToInt32(data_set_summary.PageLocations[LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_1])];
            if (DaySummary.NumberDayStats > MAX_PAGE_STATS)
            {
                DaySummary.NumberDayStats = (ushort)MAX_PAGE_STATS;
            }

            // Zero days leaves an empty DaySummary and no error code. A count still above
            // TOTAL_NUMBER_READINGS_STATS_TOP_PAGE after the cap is rejected before any record is
            // parsed.
            if (DaySummary.NumberDayStats == 0)
            {
                return;
            }
            else if (DaySummary.NumberDayStats > TOTAL_NUMBER_READINGS_STATS_TOP_PAGE)
            {
                ErrorCode = ERROR_CODES.ERR_INVALID_NUMBER_DAY_STATS;
                return;
            }

            try
            {
                last_day_stats = (RawData)[Convert.ToInt32(data_set_summary.LastPageLocations[LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_2])];
                if (last_day_stats > RCD_MAX_NUMBER_STATS_PER_PAGE)
                {
                    last_day_stats = (byte)RCD_MAX_NUMBER_STATS_PER_PAGE;
                }

                // The first record's offset is the base offset plus last_day_stats records of the
                // layout's stride. For example, base 100, two records and stride 16 give 132.
                running_total = Convert.ToInt32(data_set_summary.DayStatsLayout[LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_3] + Convert.ToUInt32(last_day_stats * data_set_summary.DayStatsLayout[LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_4]));

                for (i = 0; i < DaySummary.NumberDayStats; i++)
                {
                    // The scale is reset on every pass. The summary-page flag, not the record,
                    // decides whether stored values are Fahrenheit.
                    this_sensor_scale = SENSOR_SCALE.CELSIUS;
                    if (dacontrol_flags.HasFlag(DACONTROL_FLAGS.USE_SUMMARY_PAGE_2))
                    {
                        this_sensor_scale = SENSOR_SCALE.FAHRENHEIT;
                    }

                    // Rev 2.5 is RTC
                    if ((FirmwareVersion == 2 && RevisionMajor >= 5) || FirmwareVersion == 3 || FirmwareVersion == 4 || FirmwareVersion == 5)
                    {
                        // Revision 5 and later of version 2, and versions 3 to 5, parse with the
                        // 40C and 60C markings. The result depends only on firmware fields, so it
                        // is the same for every day.
                        use_40c_and_60c_markings = true;
                    }
                    else
                    {
                        use_40c_and_60c_markings = false;
                    }

                    // GetRange throws when fewer than NUMBER_BYTES bytes remain at running_total,
                    // and the catch below turns that into
                    // ERR_COMPLETING_DOWNLOAD_SUMMARY_DATA_OFFLINE.
                    TridDayStats trd_stats = ByteUtilities.ParseDayStats(RawData.GetRange(running_total, TridDaySummary.NUMBER_BYTES).ToArray(), use_40c_and_60c_markings);

                    #region Adjust High Values
                    // Sentinel values are left unchanged so later code can still recognise them.
                    // At most one of the two conversions applies, since this_sensor_scale is
                    // either Celsius or Fahrenheit.
                    if (trd_stats.PeriodMaxTemp != TridDayStats.MAGIC_VALUE_WHEN_MIN_MAX_UNAVAILABLE)
                    {
                        if (trd_stats.PeriodMaxTemp != CommAbstract.VALUE_TRANSMITTED_WHEN_TEMPERATURE_ERROR)
                        {
                            // Deal with the situation where the logger's original sensor scale
                            // was C and you are now viewing in F
                            if (SelectedScale != SENSOR_SCALE.CELSIUS && this_sensor_scale == SENSOR_SCALE.CELSIUS)
                            {
                                trd_stats.PeriodMaxTemp = ScaleConversion.ConvertScale(trd_stats.PeriodMaxTemp, SENSOR_SCALE.CELSIUS, SelectedScale, SCALING_FACTOR);
                            }

                            // Deal with the situation where the logger's original sensor scale
                            // was F and you are now viewing in C
                            if (SelectedScale != SENSOR_SCALE.FAHRENHEIT && this_sensor_scale == SENSOR_SCALE.FAHRENHEIT)
                            {
                                trd_stats.PeriodMaxTemp = ScaleConversion.ConvertScale(trd_stats.PeriodMaxTemp, SENSOR_SCALE.FAHRENHEIT, SelectedScale, SCALING_FACTOR);
                            }
                        }
                    }
                    #endregion

                    #region Adjust Low Values
                    // Same rules as the max value, applied independently, so a day can have a
                    // converted max and an unavailable min.
                    if (trd_stats.PeriodMinTemp != TridDayStats.MAGIC_VALUE_WHEN_MIN_MAX_UNAVAILABLE)
                    {
                        if (trd_stats.PeriodMinTemp != CommAbstract.VALUE_TRANSMITTED_WHEN_TEMPERATURE_ERROR)
                        {
                            // Deal with the situation where the logger's original sensor scale
                            // was C and you are now viewing in F
                            if (SelectedScale != SENSOR_SCALE.CELSIUS && this_sensor_scale == SENSOR_SCALE.CELSIUS)
                            {
                                trd_stats.PeriodMinTemp = ScaleConversion.ConvertScale(trd_stats.PeriodMinTemp, SENSOR_SCALE.CELSIUS, SelectedScale, SCALING_FACTOR);
                            }

                            // Deal with the situation where the logger's original sensor scale
                            // was F and you are now viewing in C
                            if (SelectedScale != SENSOR_SCALE.FAHRENHEIT && this_sensor_scale == SENSOR_SCALE.FAHRENHEIT)
                            {
                                trd_stats.PeriodMinTemp = ScaleConversion.ConvertScale(trd_stats.PeriodMinTemp, SENSOR_SCALE.FAHRENHEIT, SelectedScale, SCALING_FACTOR);
                            }
                        }
                    }
                    #endregion

                    // Deal with high alarmed items
                    if (temp_based_highlighting)
                    {
                        // Bit i of the status word, as CheckStatusBit reads it, flags day i. Both
                        // attributes are set so the whole day shows as alerted.
                        if (ByteUtilities.CheckStatusBit(statuses, i))
                        {
                            trd_stats.MinAttributes |= READING_ATTRIBUTES.BELOWALERT;
                            trd_stats.MaxAttributes |= READING_ATTRIBUTES.ABOVEALERT;
                        }
                    }

                    // Deal with time based alarmed items
                    if (SupportsExtendedStatus())
                    {
                        // Only the first smart probe's swap summary is checked, and nothing is
                        // flagged when the list is empty.
                        if (product_info.SmartProbes.Count > 0)
                        {
                            if (ByteUtilities.CheckStatusBit(product_info.SmartProbes[0].SwapSummary, i))
                            {
                                trd_stats.MinAttributes |= READING_ATTRIBUTES.BELOWALERT;
                                trd_stats.MaxAttributes |= READING_ATTRIBUTES.ABOVEALERT;
                            }
                        }
                    }

                    // Records are added in loop order, so DayStats index i matches status bit i.
                    DaySummary.DayStats.Add(trd_stats);

                    offset = Convert.ToInt32(data_set_summary.DayStatsLayout[LAST_READINGS_TRIDENT_INDEX_STATUSES_INCREMENT]);
                    // Each step subtracts the per-byte delta and so moves to lower offsets, except
                    // when the offset equals the initial delta. There it jumps forward by the
                    // increment times TRIDENT_STATUSES_PER_BYTE; for example, increment 8 with 4
                    // per byte adds 32.
                    if (running_total == Convert.ToInt32(data_set_summary.DayStatsLayout[LAST_READINGS_TRIDENT_INDEX_STATUSES_INITIAL_DELTA]))
                    {
                        running_total = Convert.ToInt32(running_total + (offset * TRIDENT_STATUSES_PER_BYTE));
                    }
                    else
                    {
                        running_total = Convert.ToInt32(running_total - data_set_summary.DayStatsLayout[LAST_READINGS_TRIDENT_INDEX_STATUSES_PER_BYTE_DELTA]);
                    }
                }
            }
            catch
            {
                // Any exception in parsing or conversion ends the loop. Records added before it
                // stay in DaySummary.DayStats.
                ErrorCode = ERROR_CODES.ERR_COMPLETING_DOWNLOAD_SUMMARY_DATA_OFFLINE;
                return;
            }
        }
    }
}
