/*
 * Builds statistics slots for each sensor from a product's logged readings. A slot holds minimum,
 * maximum, average, dew-point differences, an MKT value built from exponential terms, standard
 * deviations, time spent within and outside alert limits, and alarm counts. ComputeStatistics and
 * ComputeStatisticsHTs choose reading ranges and pass each one to AddSlot. AddSlot appends a new
 * Statistics entry, calls ConfigureSensor to fill its scales, limits and alert thresholds, passes
 * each reading in the range to RecordReading, and ends with FinalizeStatistics. RecordReading adds
 * to running sums and counters, and calls RecordLowAlert, RecordHighAlert or RecordAlertOccurrence
 * for readings past a threshold. FinalizeStatistics turns the sums into means and calls
 * ComputeStandardDeviation, which walks the readings a second time; all of these methods share the
 * fields set by the constructor.
 */
using System;
using System.Globalization;
namespace Calibration
{
    using Convert = System.Convert;

    /// <summary>
    /// Keeps no per-slot data of its own: every result is written into
    /// product.Sensors[sensor].Statistics[slot]. The fields are assigned only in the constructors,
    /// so one instance applies the same activationRatio and switches to every sensor and slot it
    /// processes.
    /// </summary>
    internal sealed class SensorStatistics
    {
        #region Fields

        // TelvaVan --- BEGIN
        private double activationRatio;

        // TelvaVan --- BEGIN
        private bool skipBreakErrors;

        /// <summary>
        /// When true, ComputeStandardDeviation leaves out readings that carry either of two
        /// attribute flags looked up in ConstantTable; RecordReading does not read this switch.
        /// </summary>
        private bool skipInternalErrors;

        private bool extraFilter;

        /// <summary>
        /// Read by RecordReading only on the raw-value device branch, and only when useSensorAlerts
        /// is false. When set, alerts are checked against the product-level AlertControl and
        /// AlertThreshold arrays (or the rawLimits raw arrays) instead of the single
        /// LowerAlert/UpperAlert pair.
        /// </summary>
        private bool useProductAlerts;

        /// <summary>
        /// Has priority over useProductAlerts in RecordReading. It also makes RecordAlertOccurrence
        /// take control flags and delays from the sensor's own arrays, so both methods read the
        /// same alert source.
        /// </summary>
        private bool useSensorAlerts;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Leaves every field at its default: activationRatio 0 and all switches false. With a zero
        /// ratio each MKT term is exp(0 / t), which is 1 for any nonzero t, so MKT accumulates a
        /// plain count. With all switches false, RecordReading's raw-value branch uses the single
        /// low/high threshold pair.
        /// </summary>
        internal SensorStatistics()
        {
        }

        //TelvaVan
        internal SensorStatistics(
              double activationEnergy,
              bool breakErrors,
              bool internalErrors,
              bool extra)
        {
            // TelvaVan --- BEGIN
            activationRatio =
                Convert.ToDouble(
                    activationEnergy,
                    CultureInfo.InvariantCulture)
                / ConstantTable.GetDouble(6428);


            // TelvaVan --- BEGIN
            skipBreakErrors = breakErrors;

            // The two skip switches act only in ComputeStandardDeviation: internalErrors drops
            // readings with either of two attribute flags, breakErrors drops readings with a
            // third.
            skipInternalErrors = internalErrors;

            extraFilter = extra;

            // Any nonzero table value turns on the per-sensor alert arrays for RecordReading and
            // RecordAlertOccurrence alike.
            useSensorAlerts =
                ConstantTable.GetInt32(6436) != 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares one slot before any reading is recorded into it. It copies MeasurementUnits
        /// into Scale, settles UserScale, converts the rated and alert limits into
        /// RangeMin/RangeMax and AlertMin/AlertMax, and copies LogInterval into Interval. Then,
        /// depending on device type, model and flags, it sets the Low/High Consecutive and
        /// NonConsecutive thresholds that RecordLowAlert and RecordHighAlert compare against.
        /// statisticsIndex must already exist in the sensor's Statistics list, which AddSlot
        /// ensures by appending first.
        /// </summary>
        internal void ConfigureSensor(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              int statisticsIndex,
              ushort sensorIndex)
        {
            // The Version string is parsed once here. Only the version range tests on the
            // sensor-flag branch below use it.
            var version = ByteUtilities.ParseInvariantDouble(
                    product.Version);

            // Manual Alerts are always vs what is being displayed as the readings --- BEGIN
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex].Scale =
                product.Sensors[sensorIndex].MeasurementUnits;
            // UserScale keeps its value only when it equals one of four ConstantTable values. Any
            // other value, including the scale AddSlot passed in, is replaced by the Scale just
            // copied from MeasurementUnits. The nested ifs form a chain of not-equal tests, so the
            // replacement happens only when all four fail.
            if ((int)product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].UserScale
                != ConstantTable.GetInt32(5296))
            {
                if ((int)product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].UserScale
                    != ConstantTable.GetInt32(5300))
                {
                    if ((int)product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].UserScale
                        != ConstantTable.GetInt32(5304))
                    {
                        if ((int)product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].UserScale
                            != ConstantTable.GetInt32(5308))
                        {
                            // Reached only when UserScale matched none of the four accepted
                            // values.
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].UserScale =
                                product.Sensors[sensorIndex]
                                    .Statistics[statisticsIndex].Scale;
                        }
                    }
                }
            }

            // RangeMin is computed from LowerRated by ScaleConversion.ConvertScale, with the
            // slot's Scale and UserScale as arguments. Any change to how UserScale is settled
            // above therefore changes the range and alert bounds computed here.
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex]
                .RangeMin =
                ScaleConversion.ConvertScale(
                    product.Sensors[sensorIndex].LowerRated,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .Scale,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .UserScale,
                    (short)ConstantTable.GetInt32(5312));

            // RangeMax uses the same call shape with UpperRated and its own table constant.
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex]
                .RangeMax =
                ScaleConversion.ConvertScale(
                    product.Sensors[sensorIndex].UpperRated,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .Scale,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .UserScale,
                    (short)ConstantTable.GetInt32(5316));


            // AlertMin and AlertMax are built the same way from LowerAlert and UpperAlert.
            // RecordReading's scaled-value branch compares every reading against exactly these two
            // fields, so they must be set before the first reading is recorded.
            product.Sensors[sensorIndex].Statistics[
                statisticsIndex]
                .AlertMin =
                ScaleConversion.ConvertScale(
                    product.Sensors[sensorIndex].LowerAlert,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .Scale,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .UserScale,
                    (short)ConstantTable.GetInt32(5320));

            // AlertMax follows the same conversion as AlertMin, using UpperAlert.
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex]
                .AlertMax =
                ScaleConversion.ConvertScale(
                    product.Sensors[sensorIndex].UpperAlert,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .Scale,
                    product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .UserScale,
                    (short)ConstantTable.GetInt32(5324));


            // RecordReading divides Interval by a table constant on every call to get sampleTime,
            // the amount each time total grows by for that reading.
            product.Sensors[sensorIndex].Statistics[
                statisticsIndex].Interval =
                product.LogInterval;
            // Manual Alerts are always vs what is being displayed as the readings --- END

            if (ByteUtilities.IsExtendedDevice(
                    product.DeviceType)
                || product.ExtraFlags.HasFlag(
                    (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)
                    ConstantTable.GetInt32(5328)))
            {
                for (var i = ConstantTable.GetInt32(5332);
                     i < (int)AlertControlArrayLength.GetLength(
                         product.AlertControl);
                     i += ConstantTable.GetInt32(5336))
                {
                }
            }
            else
            {
                // Reached only for non-extended devices without the extra flag. Any DeviceModel
                // other than four table values sets its thresholds from SensorFlags and the
                // sensor's own alert delays, then returns. The four listed models skip this block
                // and fall through to the product-level AlertControl and AlertDelay setup.
                if ((int)product.DeviceModel
                    != ConstantTable.GetInt32(5340)
                    && (int)product.DeviceModel
                    != ConstantTable.GetInt32(5344)
                    && (int)product.DeviceModel
                    != ConstantTable.GetInt32(5348)
                    && (int)product.DeviceModel
                    != ConstantTable.GetInt32(5352))
                {
                    // TelvaVan and we have a different sensor setup --- BEGIN
                    if (product.Sensors[sensorIndex].SensorFlags
                            .HasFlag(
                                (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                ConstantTable.GetInt32(5356)))
                    {
                        // LowConsecutive is set from ConsecutiveAlertDelay plus a table constant
                        // when a second sensor flag is present, or when the parsed version lies
                        // below the first table bound or above the second. Otherwise
                        // LowConsecutive keeps whatever value the slot already held.
                        if (product.Sensors[sensorIndex].SensorFlags
                                .HasFlag(
                                    (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                    ConstantTable.GetInt32(5360))
                            || (Convert.ToDouble(version) < ConstantTable.GetDouble(5364))
                            || Convert.ToDouble(version) > ConstantTable.GetDouble(5372))
                        {
                            // The amount added here is a single table constant. The high side
                            // below instead picks between two amounts.
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].LowConsecutive =
                                product.Sensors[sensorIndex]
                                    .ConsecutiveAlertDelay + ConstantTable.GetInt32(5380);
                        }

                        // The non-consecutive threshold follows the same pattern, with
                        // NonConsecutiveAlertDelay and its own flag and version bounds. The two
                        // tests are independent, so either, both or neither may write.
                        if (product.Sensors[sensorIndex].SensorFlags
                                .HasFlag(
                                    (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                    ConstantTable.GetInt32(5384))
                            || (Convert.ToDouble(version) < ConstantTable.GetDouble(5388))
                            || Convert.ToDouble(version) > ConstantTable.GetDouble(5396))
                        {
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].LowNonConsecutive =
                                product.Sensors[sensorIndex]
                                    .NonConsecutiveAlertDelay + ConstantTable.GetInt32(5404);
                        }

                        // This else-if chain applies at most one correction. If both are zero,
                        // both get one table value. If they are equal, only LowConsecutive is
                        // rewritten. If consecutive is larger, only LowNonConsecutive is
                        // rewritten. A consecutive value smaller than the non-consecutive one is
                        // kept: LowConsecutive 4 with LowNonConsecutive 6 passes unchanged, while
                        // 6 with 4 takes the third branch.
                        if (product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .LowConsecutive == 0
                            && product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                    .LowNonConsecutive == 0)
                        {
                            // The chained assignment gives both low thresholds the same table
                            // value.
                            product.Sensors[
                                sensorIndex].Statistics[statisticsIndex].LowConsecutive =
                                product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex].LowNonConsecutive =
                                ConstantTable.GetInt32(5408);
                        }
                        else if (product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .LowConsecutive
                            == product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].LowNonConsecutive)
                        {
                            // Equal non-zero thresholds are split by rewriting only the
                            // consecutive one.
                            product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .LowConsecutive = ConstantTable.GetInt32(5412);
                        }
                        else if (product.Sensors[sensorIndex].Statistics[
                                     statisticsIndex]
                            .LowConsecutive
                                 > product.Sensors[sensorIndex]
                                     .Statistics[statisticsIndex].LowNonConsecutive)
                        {
                            // A consecutive threshold above the non-consecutive one is resolved by
                            // rewriting only the non-consecutive side.
                            product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .LowNonConsecutive = ConstantTable.GetInt32(5416);
                        }
                    }
                    else
                    {
                        // Without the enabling sensor flag, both low thresholds are forced to one
                        // table value, ignoring the alert delays and the version.
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .LowConsecutive =
                            product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .LowNonConsecutive = ConstantTable.GetInt32(5420);
                    }

                    // The high side mirrors the low side with its own flags and version bounds.
                    // The difference is that the amount added to the delay is chosen by comparing
                    // the delay against a table threshold, rather than being one fixed constant.
                    if (product.Sensors[sensorIndex].SensorFlags
                            .HasFlag(
                                (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                ConstantTable.GetInt32(5424)))
                    {
                        if (product.Sensors[sensorIndex].SensorFlags
                                .HasFlag(
                                    (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                    ConstantTable.GetInt32(5428))
                            || (Convert.ToDouble(version) < ConstantTable.GetDouble(5432))
                            || Convert.ToDouble(version) > ConstantTable.GetDouble(5440))
                        {
                            // The ternary adds one of two table increments. A delay above the
                            // threshold takes the first listed constant; a delay exactly equal to
                            // the threshold takes the second, because the test is strictly
                            // greater-than.
                            product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex]
                                .HighConsecutive = product.Sensors[sensorIndex]
                                                       .ConsecutiveAlertDelay
                                                   + (product.Sensors[sensorIndex]
                                                          .ConsecutiveAlertDelay
                                                      > ConstantTable.GetInt32(
                                                          5448)
                                                          ? ConstantTable.GetInt32(
                                                              5456)
                                                          : ConstantTable.GetInt32(
                                                              5452));
                        }

                        if (product.Sensors[sensorIndex].SensorFlags
                                .HasFlag(
                                    (DraveFen.SDK.DraveFenIO.SENSOR_FLAGS)
                                    ConstantTable.GetInt32(5460))
                            || (Convert.ToDouble(version) < ConstantTable.GetDouble(5464))
                            || Convert.ToDouble(version) > ConstantTable.GetDouble(5472))
                        {
                            // The same threshold choice is applied to NonConsecutiveAlertDelay for
                            // the high non-consecutive value.
                            product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex]
                                .HighNonConsecutive = product.Sensors[sensorIndex]
                                                          .NonConsecutiveAlertDelay
                                                      + (product.Sensors[sensorIndex]
                                                             .NonConsecutiveAlertDelay
                                                         > ConstantTable.GetInt32(
                                                             5480)
                                                             ? ConstantTable.GetInt32(
                                                                 5488)
                                                             : ConstantTable.GetInt32(
                                                                 5484));
                        }

                        // The same at-most-one correction as the low side, applied to the high
                        // pair.
                        if (product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighConsecutive == 0
                            && product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                    .HighNonConsecutive == 0)
                        {
                            // When both high thresholds are zero, both get one table value.
                            product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighConsecutive =
                                product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                    .HighNonConsecutive = ConstantTable.GetInt32(
                                                              5492);
                        }
                        else if (product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighConsecutive
                            == product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighNonConsecutive)
                        {
                            // Equal high thresholds have only the consecutive one rewritten.
                            product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighConsecutive = ConstantTable.GetInt32(5496);
                        }
                        else if (product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighConsecutive
                            > product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighNonConsecutive)
                        {
                            // A larger consecutive high threshold has only the non-consecutive
                            // side rewritten.
                            product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighNonConsecutive = ConstantTable.GetInt32(5500);
                        }
                    }
                    else
                    {
                        // Without the high-side sensor flag, both high thresholds get one table
                        // value.
                        product.Sensors[
                            sensorIndex].Statistics[statisticsIndex]
                            .HighConsecutive =
                            product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                .HighNonConsecutive = ConstantTable.GetInt32(5504);
                    }

                    // TelvaVan and we have a different sensor setup --- END
                    return;
                }

                // Reached only for the four models excluded above. The low thresholds come from
                // the product-wide AlertControl and AlertDelay arrays at table-chosen indices, so
                // every sensor of such a product derives them from the same entries.
                if (product.AlertControl[
                        ConstantTable.GetInt32(5508)]
                    .HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5512)))
                {
                    // When two control flags are both set, the delay feeds LowConsecutive.
                    // Otherwise, if a third flag is set, it feeds LowNonConsecutive. At most one
                    // of the two is written here.
                    if (product.AlertControl[
                            ConstantTable.GetInt32(5516)]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5520))
                        && product.AlertControl[
                                ConstantTable.GetInt32(5524)]
                            .HasFlag(
                                (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)
                                ConstantTable.GetInt32(5528)))
                    {
                        // The added amount depends on whether a delay entry exceeds a table
                        // threshold. The entry tested and the entry added are located by separate
                        // table lookups.
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].LowConsecutive =
                            product.AlertDelay[
                                ConstantTable.GetInt32(5532)]
                            + (product.AlertDelay[
                                   ConstantTable.GetInt32(5536)]
                               > ConstantTable.GetInt32(5540)
                                   ? ConstantTable.GetInt32(
                                       5548)
                                   : ConstantTable.GetInt32(
                                       5544));
                    }
                    else if (product.AlertControl[
                            ConstantTable.GetInt32(5552)]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5556)))
                    {
                        // Same construction as above, written to the non-consecutive low
                        // threshold.
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].LowNonConsecutive =
                            product.AlertDelay[
                                ConstantTable.GetInt32(5560)]
                            + (product.AlertDelay[
                                   ConstantTable.GetInt32(5564)]
                               > ConstantTable.GetInt32(5568)
                                   ? ConstantTable.GetInt32(5576)
                                   : ConstantTable.GetInt32(5572));
                    }

                    // Only the both-zero case is corrected here. Unlike the sensor-flag path,
                    // there is no equal or greater-than adjustment, so whatever pair the delays
                    // produced is kept.
                    if (product.Sensors[
                            sensorIndex].Statistics[statisticsIndex]
                            .LowConsecutive == 0)
                    {
                        if (product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .LowNonConsecutive == 0)
                        {
                            product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                    .LowConsecutive
                                = product.Sensors[
                                        sensorIndex].Statistics[statisticsIndex]
                                    .LowNonConsecutive =
                                    ConstantTable.GetInt32(5580);
                        }
                    }
                }
                else
                {
                    // Without the enabling control flag, both low thresholds get a fixed table
                    // value.
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .LowConsecutive =
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .LowNonConsecutive = ConstantTable.GetInt32(5584);
                }

                // The high side repeats the low-side logic with its own control indices, flags and
                // table constants.
                if (product.AlertControl[
                        ConstantTable.GetInt32(5588)]
                    .HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5592)))
                {
                    if (product.AlertControl[
                            ConstantTable.GetInt32(5596)]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5600))
                        && product.AlertControl[
                                ConstantTable.GetInt32(5604)]
                            .HasFlag(
                                (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)
                                ConstantTable.GetInt32(5608)))
                    {
                        // HighConsecutive is taken from a product-wide delay plus an increment
                        // chosen by a table threshold.
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].HighConsecutive =
                            product.AlertDelay[
                                ConstantTable.GetInt32(5612)]
                            + (product.AlertDelay[
                                   ConstantTable.GetInt32(5616)]
                               > ConstantTable.GetInt32(5620)
                                   ? ConstantTable.GetInt32(
                                       5628)
                                   : ConstantTable.GetInt32(
                                       5624));
                    }
                    else if (product.AlertControl[
                            ConstantTable.GetInt32(5632)]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5636)))
                    {
                        // HighNonConsecutive is built the same way when only the single control
                        // flag is present.
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].HighNonConsecutive =
                            product.AlertDelay[
                                ConstantTable.GetInt32(5640)]
                            + (product.AlertDelay[
                                   ConstantTable.GetInt32(5644)]
                               > ConstantTable.GetInt32(5648)
                                   ? ConstantTable.GetInt32(5656)
                                   : ConstantTable.GetInt32(5652));
                    }

                    // As on the low side, only the case where both high thresholds are zero is
                    // corrected.
                    if (product.Sensors[
                            sensorIndex].Statistics[statisticsIndex]
                            .HighConsecutive == 0)
                    {
                        if (product.Sensors[
                                sensorIndex].Statistics[statisticsIndex]
                                .HighNonConsecutive == 0)
                        {
                            product.Sensors[
                                    sensorIndex].Statistics[statisticsIndex]
                                    .HighConsecutive
                                = product.Sensors[
                                        sensorIndex].Statistics[statisticsIndex]
                                    .HighNonConsecutive =
                                    ConstantTable.GetInt32(5660);
                        }
                    }
                }
                else
                {
                    // Without the high-side control flag, both high thresholds get a fixed table
                    // value.
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .HighConsecutive =
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .HighNonConsecutive = ConstantTable.GetInt32(5664);
                }
            }
        }

        /// <summary>
        /// Folds one reading into one slot. The time totals grow on every call. Invalid, paused and
        /// not-validated readings stop after their spans are updated and add nothing else,
        /// including to NumSamples. Other readings update Lowest/Highest, the dew differences, the
        /// Average and AvgDewDiff sums and MKT, then pass through one of several alert paths chosen
        /// by device model, device type and the alert-source switches. ConfigureSensor must have
        /// prepared the slot, and FinalizeStatistics must run after the last call.
        /// </summary>
        internal void RecordReading(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              ref BranchInstruction rawLimits,
              int sensorIndex,
              int statisticsIndex,
              bool alternateInterval,
              double reading,
              double dewPoint,
              DraveFen.SDK.DraveFenIO.SENSOR_SCALE readingScale,
              DateTime timestamp,
              bool notValidated,
              bool paused,
              bool invalid,
              bool suppressEvents,
              byte alertsEnabled)
        {
            // Interval is divided by a table constant in unsigned integer arithmetic, so any
            // remainder is dropped before the int cast. The result is the time credited to this
            // reading in every total below.
            var sampleTime = (int)(
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .Interval / (uint)ConstantTable.GetInt32(5668));

            // alternateInterval swaps in a different divisor. AddSlot always passes false.
            if (alternateInterval)
            {
                sampleTime = (int)(
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .Interval / (uint)ConstantTable.GetInt32(5672));
            }

            // ElapsedTime grows for every reading, including invalid, paused and not-validated
            // ones, so it covers the whole range handed in.
            product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .ElapsedTime += sampleTime;

            // notValidated and paused are tested independently, so a reading with both flags adds
            // sampleTime to both spans.
            if (notValidated)
            {
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .NotValidatedTimeSpan += sampleTime;
            }

            // PausedTimeSpan is the only effect a paused reading has beyond ElapsedTime (and
            // NotValidatedTimeSpan when also not validated).
            if (paused)
            {
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .PausedTimeSpan += sampleTime;
            }

            // Invalid is tested after the other two flags, so an invalid reading that is also
            // paused or not validated is counted in those spans too. Nothing else is then recorded
            // for it.
            if (invalid)
            {
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .InvalidTimeSpan += sampleTime;

                return;
            }

            // Paused or not-validated readings end here with their time already counted. They
            // change no extreme, sum, alert state or NumSamples, which keeps FinalizeStatistics'
            // divisor limited to readings that reach the end.
            if ((paused | notValidated) == true)
            {
                return;
            }

            // scaledValue and convertedValue start from table defaults and are overwritten by
            // whichever conversion branch applies. scaledValue feeds the extremes, sums and scaled
            // alerts; outside the branches, convertedValue is read only for MKT on one device
            // combination.
            var scaledValue = ConstantTable.GetDouble(5676);
            // Math.Round without a MidpointRounding argument rounds halves to even, so 2.5 becomes
            // 2 and 3.5 becomes 4. The raw alert paths compare this same rounded reading, because
            // rawValue is reset to it after the conversion branches.
            var rawValue = (int)System.Math.Round(reading);
            var convertedValue = ConstantTable.GetDouble(5684);

            // Any model other than a table value, or that model with a table device type, converts
            // the reading with ConvertScale and rounds it. Only the remaining combination uses the
            // integer arithmetic in the two branches below.
            if ((int)product.DeviceModel
                != ConstantTable.GetInt32(5692)
                || ((int)product.DeviceType
                    == ConstantTable.GetInt32(5696)))
            {
                // Math.Round with a digit count rounds to that many fractional digits, again
                // sending halves to even, with the digit count taken from a table value.
                scaledValue = System.Math.Round(
                    ScaleConversion.ConvertScale(
                        reading,
                        readingScale,
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].UserScale,
                        (short)ConstantTable.GetInt32(5700)),
                    ConstantTable.GetInt32(5704));
            }
            // TelvaVan --- BEGIN
            else if (readingScale
                     != (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                     ConstantTable.GetInt32(5708))
            {
                // For the remaining combination with a reading scale other than a table value,
                // rawValue is offset, shifted right and divided to form scaledValue. The shift is
                // arithmetic on an int, so negative values round toward negative infinity: -3 >> 1
                // is -2, not -1.
                rawValue += ConstantTable.GetInt32(5712);
                scaledValue = (rawValue >> ConstantTable.GetInt32(5716))
                    / ConstantTable.GetDouble(5720);

                // rawValue is reset to the rounded reading before convertedValue is derived, so
                // the offset added above affects only scaledValue.
                rawValue = (int)System.Math.Round(reading);
                convertedValue = rawValue / ConstantTable.GetDouble(5728);

                // For one further reading scale, scaledValue is recomputed by passing the shifted
                // value through ConvertScale from a table scale to UserScale and rounding.
                // convertedValue keeps the unrounded conversion for MKT.
                if (readingScale
                    == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                    ConstantTable.GetInt32(5736))
                {
                    convertedValue = ScaleConversion.ConvertScale(
                        scaledValue,
                        (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                        ConstantTable.GetInt32(5740),
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].UserScale,
                        (short)ConstantTable.GetInt32(5744));

                    scaledValue = System.Math.Round(
                        convertedValue,
                        ConstantTable.GetInt32(5748));
                }
            }
            else
            {
                // This branch runs when the reading scale equals the table value tested above. It
                // rescales rawValue with a multiply and two additions, plus a further subtraction
                // when the result is below a table bound.
                rawValue *= ConstantTable.GetInt32(5752);
                rawValue += ConstantTable.GetInt32(5756);
                rawValue += ConstantTable.GetInt32(5760);

                if (rawValue < ConstantTable.GetInt32(5764))
                {
                    rawValue -= ConstantTable.GetInt32(5768);
                }

                // convertedValue divides as a double. scaledValue first divides rawValue by an int
                // constant in integer arithmetic, which truncates toward zero as 7 / 2 gives 3,
                // and only then divides by a double.
                convertedValue = rawValue / ConstantTable.GetDouble(5772);
                scaledValue = rawValue / ConstantTable.GetInt32(5780)
                    / ConstantTable.GetDouble(5784);
            }
            // TelvaVan --- END

            rawValue = (int)System.Math.Round(reading);
            // Lowest moves only when scaledValue is strictly smaller, so a later reading equal to
            // the current minimum keeps the earlier LowestDateTime. For example, Lowest 5.0 and a
            // scaled reading of 3.0 set Lowest to 3.0 with this timestamp.
            if (product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                    .Lowest > scaledValue)
            {
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].Lowest = scaledValue;
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].LowestDateTime = timestamp;
            }

            // Highest mirrors Lowest with a strict greater-than, so a tie keeps the earlier
            // HighestDateTime.
            if (product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex]
                    .Highest < scaledValue)
            {
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].Highest = scaledValue;
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].HighestDateTime = timestamp;
            }

            // The dew differences are scaledValue minus dewPoint. AddSlot passes 0 for dewPoint,
            // so on that path MinDewDiff and MaxDewDiff follow the scaled reading itself, for
            // example 22.5 - 0 = 22.5.
            if (product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                    .MinDewDiff
                > scaledValue - dewPoint)
            {
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].MinDewDiff = scaledValue - dewPoint;
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].MinDewDateTime = timestamp;
            }

            // MaxDewDiff grows only on a strictly larger difference and stamps MaxDewDateTime with
            // this reading's time.
            if (product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].MaxDewDiff
                < scaledValue - dewPoint)
            {
                product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].MaxDewDiff = scaledValue - dewPoint;
                product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].MaxDewDateTime =
                    timestamp;
            }

            // Average and AvgDewDiff hold running sums until FinalizeStatistics divides them by
            // NumSamples. Read before that, they are totals, not means.
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex].Average += scaledValue;
            product.Sensors[sensorIndex]
                .Statistics[statisticsIndex].AvgDewDiff += scaledValue - dewPoint;

            // TelvaVan --- BEGIN

            double mktValue;

            // MKT collects one term per reading unless UserScale equals a table value. The term is
            // exp(activationRatio / t), where t is the reading after ConvertScale from UserScale
            // to a table scale. FinalizeStatistics later computes activationRatio / ln(MKT /
            // NumSamples). If every reading gives the same t and NumSamples equals the number of
            // terms, the mean term is exp(activationRatio / t), its log is activationRatio / t,
            // and the result is t again before the final conversion.
            if ((int)product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .UserScale
                != ConstantTable.GetInt32(5792))
            {
                mktValue = scaledValue;

                // For one model with any device type other than a table value, MKT uses
                // convertedValue instead of scaledValue.
                if ((int)product.DeviceModel
                    == ConstantTable.GetInt32(5796)
                    && (int)product.DeviceType
                    != ConstantTable.GetInt32(5800))
                {
                    mktValue = convertedValue;
                }

                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .MKT += System.Math.Exp(
                    activationRatio
                    / ScaleConversion.ConvertScale(
                        mktValue,
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].UserScale,
                        (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                        ConstantTable.GetInt32(5804),
                        (short)ConstantTable.GetInt32(5808)));
            }

            // Models other than a table value, or that model with a table device type, compare the
            // scaled value against AlertMin and AlertMax from ConfigureSensor. The remaining
            // combination compares the rounded raw reading against integer thresholds in the else
            // branch.
            if ((int)product.DeviceModel
                != ConstantTable.GetInt32(5812)
                || (int)product.DeviceType
                    == ConstantTable.GetInt32(5816))
            {
                // When alertsEnabled equals a table value, the reading is counted as within specs
                // in the else branch. AddSlot always passes 1.
                if (alertsEnabled
                    != ConstantTable.GetInt32(5820))
                {
                    // isAbove and isBelow start from table values and may be changed by the two
                    // threshold tests. The within-specs block runs only when both are false
                    // afterwards.
                    var isAbove = (byte)ConstantTable.GetInt32(
                                5824) != 0;
                    var isBelow = (byte)ConstantTable.GetInt32(
                                5828) != 0;

                    // The below and above tests are separate ifs, not an else chain, so when
                    // AlertMin is not below AlertMax one reading can count as both. For example,
                    // AlertMin 10, AlertMax 5 and a scaled value of 7 satisfy 7 <= 10 and 7 >= 5.
                    // The AlertMin < AlertMax guards then skip both counter resets, so neither
                    // side's run is broken.
                    if (scaledValue <= product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].AlertMin)
                    {
                        if (product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AlertMin
                            < product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AlertMax)
                        {
                            // Going below resets the high side's consecutive count, so a reading
                            // that jumps from above to below starts the high run over.
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].HighConsecutiveCount =
                                ConstantTable.GetInt32(5832);
                        }

                        product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].BelowAlert +=
                            sampleTime;

                        // DegreeMinutesBelow adds the distance below AlertMin times sampleTime
                        // divided by a double constant. The division is floating-point, so no
                        // remainder is lost. A reading exactly at AlertMin adds time but zero
                        // degrees.
                        product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].DegreeMinutesBelow +=
                            (product.Sensors[sensorIndex]
                                 .Statistics[statisticsIndex].AlertMin - scaledValue)
                            * (sampleTime / ConstantTable.GetDouble(5836));

                        isBelow = (byte)ConstantTable.GetInt32(5844) != 0;

                        // suppressEvents only stops the RecordLowAlert call. Time and degree
                        // totals still grow while events are suppressed. AddSlot passes false.
                        if (suppressEvents == false)
                        {
                            RecordLowAlert(
                                ref product,
                                sensorIndex,
                                statisticsIndex,
                                timestamp);
                        }
                    }

                    // A reading exactly equal to AlertMax counts as above because the test is >=,
                    // just as one equal to AlertMin counts as below.
                    if (scaledValue >= product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .AlertMax)
                    {
                        if (product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AlertMin
                            < product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AlertMax)
                        {
                            // forget about number of consecutives in a row
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].LowConsecutiveCount =
                                ConstantTable.GetInt32(5848);
                        }

                        // AboveAlert grows by sampleTime even when the alert call below is
                        // suppressed.
                        product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AboveAlert +=
                            sampleTime;
                        // The same weighting as the low side, using the distance past AlertMax.
                        product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].DegreeMinutesAbove +=
                            (scaledValue - product.Sensors[sensorIndex]
                                 .Statistics[statisticsIndex].AlertMax)
                            * (sampleTime / ConstantTable.GetDouble(5852));

                        isAbove = (byte)ConstantTable.GetInt32(5860) != 0;

                        if (suppressEvents == false)
                        {
                            RecordHighAlert(
                                ref product,
                                sensorIndex,
                                statisticsIndex,
                                timestamp);
                        }
                    }

                    // Only a reading that tripped neither side resets both consecutive counts,
                    // adds to WithinSpecs, and sets PrevAbove and PrevBelow to a table value.
                    // RecordLowAlert and RecordHighAlert read those two fields on the next alert.
                    if (isBelow == false && isAbove == false)
                    {
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .HighConsecutiveCount = ConstantTable.GetInt32(
                                                        5864);
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .LowConsecutiveCount = ConstantTable.GetInt32(
                                                       5868);
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .WithinSpecs += sampleTime;
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .PrevAbove =
                            product.Sensors[sensorIndex]
                                 .Statistics[statisticsIndex].PrevBelow =
                             ConstantTable.GetInt32(5872) != 0;
                    }
                }
                else
                {
                    // With alerts disabled, every reading that reaches this point is treated as
                    // within specs, with the same resets.
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .HighConsecutiveCount = ConstantTable.GetInt32(5876);
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .LowConsecutiveCount = ConstantTable.GetInt32(
                                                   5880);
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .WithinSpecs += sampleTime;
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .PrevAbove =
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                            .PrevBelow = ConstantTable.GetInt32(5884) != 0;
                }
            }
            else
            {
                // TelvaVan and we have a different sensor setup --- BEGIN
                if (useSensorAlerts)
                {
                    // Per-sensor alert path. Each entry of the sensor's AlertControl array is an
                    // independent alert with its own threshold and AlarmStatistics entry at
                    // alertIndex. inAlert records whether any entry tripped, so WithinSpecs grows
                    // only when none did.
                    var inAlert = (byte)ConstantTable.GetInt32(5888) != 0;
                    // The loop runs from a table start index up to the length
                    // AlertControlArrayLength.GetLength reports, in table-sized steps.
                    for (var alertIndex = ConstantTable.GetInt32(5892); alertIndex < (int)AlertControlArrayLength.GetLength(product.Sensors[sensorIndex].AlertControl); alertIndex += ConstantTable.GetInt32(6004))
                    {
                        var control = product.Sensors[sensorIndex]
                            .AlertControl[alertIndex];

                        // The stored threshold times a table factor is truncated toward zero by
                        // the int cast, not rounded: a product of 249.9 gives 249, and -249.9
                        // gives -249.
                        var threshold = (int)(product.Sensors[sensorIndex]
                            .AlertThreshold[alertIndex] * ConstantTable.GetDouble(5896));

                        // When rawLimits is supplied, the threshold is taken from the sensor's own
                        // USricRawAlerts entry instead of the scaled AlertThreshold.
                        if (rawLimits != null)
                        {
                            threshold = product.Sensors[sensorIndex]
                                .USricRawAlerts[alertIndex];
                        }

                        // A control flag chooses the direction: with it the alert trips at or
                        // above the threshold, without it at or below.
                        if (control.HasFlag(
                                (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5904)))
                        {
                            if (rawValue >= threshold)
                            {
                                inAlert = (byte)ConstantTable.GetInt32(5908) != 0;

                                // Only controls carrying a further flag reach
                                // RecordAlertOccurrence. The time and degree totals below grow for
                                // any tripped alert.
                                if (control.HasFlag(
                                        (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5912)))
                                {
                                    RecordAlertOccurrence(
                                        ref product,
                                        ref rawLimits,
                                        sensorIndex,
                                        statisticsIndex,
                                        alertIndex,
                                        timestamp);
                                }

                                // TimeInAlert accumulates per alert, separately from the slot-wide
                                // BelowAlert and AboveAlert used on the other paths.
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                    .AlarmStatistics[alertIndex].TimeInAlert += sampleTime;
                                // PreviousIsAlarm is written after RecordAlertOccurrence has read
                                // it, so that call still sees the previous reading's state.
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(5916) != 0;

                                // excess is in raw integer units and is scaled by a tenths or ones
                                // multiplier. It is then divided by a double constant and weighted
                                // by sampleTime. For example, rawValue 250 against threshold 240
                                // gives an excess of 10 before the multiplier.
                                var excess = rawValue - threshold;
                                if (readingScale
                                    == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                                    ConstantTable.GetInt32(5920))
                                {
                                    // tenths
                                    excess *= ConstantTable.GetInt32(5924);
                                }
                                else
                                {
                                    // ones
                                    excess *= ConstantTable.GetInt32(5928);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex].AlarmStatistics[alertIndex].DegreeMinutesAlert +=
                                    (excess / ConstantTable.GetDouble(
                                         5932)) * (sampleTime / ConstantTable.GetDouble(5940));
                            }
                            else
                            {
                                // A reading on the safe side resets this alert's ConsecutiveCount.
                                // NonConsecutiveCount is not touched, so it keeps counting across
                                // gaps.
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].ConsecutiveCount =
                                    ConstantTable.GetInt32(5948);

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(5952) != 0;
                            }
                        }
                        else
                        {
                            // A below-type alert does the same bookkeeping, with the deficit
                            // threshold - rawValue.
                            if (rawValue <= threshold)
                            {
                                inAlert = (byte)ConstantTable.GetInt32(5956) != 0;

                                if (control.HasFlag(
                                        (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(5960)))
                                {
                                    RecordAlertOccurrence(
                                        ref product,
                                        ref rawLimits,
                                        sensorIndex,
                                        statisticsIndex,
                                        alertIndex,
                                        timestamp);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                    .AlarmStatistics[alertIndex].TimeInAlert += sampleTime;

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(5964) != 0;

                                // For example, threshold 240 and rawValue 230 give a deficit of 10
                                // before the tenths or ones multiplier.
                                var deficit = threshold - rawValue;
                                if (readingScale
                                    == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                                    ConstantTable.GetInt32(5968))
                                {
                                    // tenths
                                    deficit *= ConstantTable.GetInt32(5972);
                                }
                                else
                                {
                                    // ones
                                    deficit *= ConstantTable.GetInt32(5976);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex].AlarmStatistics[alertIndex].DegreeMinutesAlert +=
                                    (deficit / ConstantTable.GetDouble(
                                         5980)) * (sampleTime / ConstantTable.GetDouble(5988));
                            }
                            else
                            {
                                // The safe side of a below-type alert resets only its consecutive
                                // run and its previous-state marker.
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].ConsecutiveCount =
                                    ConstantTable.GetInt32(5996);

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(6000) != 0;
                            }
                        }
                    }

                    // WithinSpecs grows only if no alert in the loop tripped.
                    if (inAlert == false)
                    {
                        product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex]
                                .WithinSpecs +=
                            sampleTime;
                    }
                }
                else if (useProductAlerts == true)
                {
                    // Product-level alert path. It follows the same logic as the per-sensor loop,
                    // but control and threshold come from the product's AlertControl and
                    // AlertThreshold, or from rawLimits.USricRawAlerts when rawLimits is supplied.
                    var inAlert = (byte)ConstantTable.GetInt32(6008) != 0;
                    for (var alertIndex = ConstantTable.GetInt32(6012); alertIndex < (int)AlertControlArrayLength.GetLength(product.AlertControl); alertIndex += ConstantTable.GetInt32(6136))
                    {
                        var control = product.AlertControl[alertIndex];
                        var threshold = (int)(product.AlertThreshold[alertIndex]
                                      * ConstantTable.GetDouble(6016));

                        if (rawLimits != null)
                        {
                            threshold = rawLimits.USricRawAlerts[alertIndex];
                        }

                        // For the sensor whose index equals a table value, the second product
                        // arrays (AlertControl2, AlertThreshold2, USricRawAlerts2) replace the
                        // first. These assignments run after the first set was read, so for that
                        // sensor the first set has no effect. RecordAlertOccurrence makes the same
                        // switch for control and delay.
                        if (sensorIndex
                            == ConstantTable.GetInt32(6024))
                        {
                            control = product.AlertControl2[alertIndex];
                            threshold = (int)(product.AlertThreshold2[alertIndex]
                                      * ConstantTable.GetDouble(6028));

                            if (rawLimits != null)
                            {
                                threshold = rawLimits.USricRawAlerts2[alertIndex];
                            }
                        }

                        // As in the per-sensor loop, one control flag selects trip-at-or-above,
                        // and its absence selects trip-at-or-below.
                        if (control.HasFlag(
                                (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(6036)))
                        {
                            if (rawValue >= threshold)
                            {
                                inAlert = (byte)ConstantTable.GetInt32(6040) != 0;

                                // Only controls with the further flag are passed to
                                // RecordAlertOccurrence, which reads PreviousIsAlarm before the
                                // line below updates it.
                                if (control.HasFlag(
                                        (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(6044)))
                                {
                                    RecordAlertOccurrence(
                                        ref product,
                                        ref rawLimits,
                                        sensorIndex,
                                        statisticsIndex,
                                        alertIndex,
                                        timestamp);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                    .AlarmStatistics[alertIndex].TimeInAlert += sampleTime;
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(6048) != 0;

                                // excess is raw units scaled by the tenths or ones multiplier,
                                // then weighted by sampleTime into DegreeMinutesAlert.
                                var excess = rawValue - threshold;
                                if (readingScale
                                    == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                                    ConstantTable.GetInt32(6052))
                                {
                                    // tenths
                                    excess *= ConstantTable.GetInt32(6056);
                                }
                                else
                                {
                                    // ones
                                    excess *= ConstantTable.GetInt32(6060);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex].AlarmStatistics[alertIndex].DegreeMinutesAlert +=
                                    (excess / ConstantTable.GetDouble(
                                         6064)) * (sampleTime / ConstantTable.GetDouble(6072));
                            }
                            else
                            {
                                // The safe side resets only ConsecutiveCount, leaving
                                // NonConsecutiveCount to run on.
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].ConsecutiveCount =
                                    ConstantTable.GetInt32(6080);

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(6084) != 0;
                            }
                        }
                        else
                        {
                            // The below-type product alert trips when the rounded reading is at or
                            // under its threshold.
                            if (rawValue <= threshold)
                            {
                                inAlert = (byte)ConstantTable.GetInt32(6088) != 0;

                                if (control.HasFlag(
                                        (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(6092)))
                                {
                                    RecordAlertOccurrence(
                                        ref product,
                                        ref rawLimits,
                                        sensorIndex,
                                        statisticsIndex,
                                        alertIndex,
                                        timestamp);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                    .AlarmStatistics[alertIndex].TimeInAlert += sampleTime;

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(6096) != 0;

                                // deficit is threshold minus rawValue, so it is never negative
                                // inside this branch.
                                var deficit = threshold - rawValue;
                                if (readingScale
                                    == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                                    ConstantTable.GetInt32(6100))
                                {
                                    // tenths
                                    deficit *= ConstantTable.GetInt32(6104);
                                }
                                else
                                {
                                    // ones
                                    deficit *= ConstantTable.GetInt32(6108);
                                }

                                product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex].AlarmStatistics[alertIndex].DegreeMinutesAlert +=
                                    (deficit / ConstantTable.GetDouble(
                                         6112)) * (sampleTime / ConstantTable.GetDouble(6120));
                            }
                            else
                            {
                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].ConsecutiveCount =
                                    ConstantTable.GetInt32(6128);

                                product.Sensors[sensorIndex].Statistics[
                                        statisticsIndex]
                                        .AlarmStatistics[alertIndex].PreviousIsAlarm =
                                    ConstantTable.GetInt32(6132) != 0;
                            }
                        }
                    }

                    // As before, WithinSpecs grows only when no product-level alert tripped on
                    // this reading.
                    if (inAlert == false)
                    {
                        product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex]
                                .WithinSpecs +=
                            sampleTime;
                    }
                }
                else
                {
                    // Fallback raw path when neither alert switch is on. It uses one low and one
                    // high threshold from LowerAlert and UpperAlert times table factors, truncated
                    // by the int cast, or rawLimits.UsricRawLow and UsricRawHigh when rawLimits is
                    // supplied.
                    var lowThreshold = (int)(product.Sensors[sensorIndex]
                        .LowerAlert * ConstantTable.GetDouble(6140));

                    var highThreshold = (int)(product.Sensors[sensorIndex]
                        .UpperAlert * ConstantTable.GetDouble(6148));

                    if (rawLimits != null)
                    {
                        lowThreshold = rawLimits.UsricRawLow;
                        highThreshold = rawLimits.UsricRawHigh;
                    }

                    // Unlike the scaled path, this is an if / else-if / else chain, so a reading
                    // counts as below, above or within, never two at once, and below is tested
                    // first. For example, lowThreshold 300, highThreshold 200 and rawValue 250
                    // count only as below.
                    if (rawValue <= lowThreshold)
                    {
                        // forget about number of consecutives in a row
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .HighConsecutiveCount = ConstantTable.GetInt32(
                                                        6156);
                        // BelowAlert grows by the reading's sampleTime, as on the scaled path.
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .BelowAlert +=
                            sampleTime;

                        // deficit is in raw integer units and is scaled by the tenths or ones
                        // multiplier before weighting.
                        var deficit = lowThreshold - rawValue;
                        if (readingScale == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                            ConstantTable.GetInt32(6160)) // tenths
                        {
                            deficit *= ConstantTable.GetInt32(6164);
                        }
                        else
                        {
                            deficit *= ConstantTable.GetInt32(6168);
                        }

                        // The same degree weighting as the scaled path, but measured from the
                        // integer threshold rather than AlertMin.
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .DegreeMinutesBelow +=
                            (deficit / ConstantTable.GetDouble(6172))
                            * (sampleTime / ConstantTable.GetDouble(6180));

                        // Event counting goes through RecordLowAlert unless events are suppressed.
                        // The totals above are recorded either way.
                        if (suppressEvents == false)
                        {
                            RecordLowAlert(
                                ref product,
                                sensorIndex,
                                statisticsIndex,
                                timestamp);
                        }
                    }
                    else if (rawValue >= highThreshold)
                    {
                        // forget about number of consecutives in a row
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .LowConsecutiveCount = ConstantTable.GetInt32(6188);
                        // AboveAlert grows once the low test has failed and the rounded reading is
                        // at or over highThreshold.
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .AboveAlert +=
                            sampleTime;

                        // excess is rawValue minus highThreshold, so it is zero or more here.
                        var excess = rawValue - highThreshold;
                        if (readingScale == (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                            ConstantTable.GetInt32(6192)) // tenths
                        {
                            excess *= ConstantTable.GetInt32(6196);
                        }
                        else
                        {
                            excess *= ConstantTable.GetInt32(6200);
                        }

                        // Degree-minutes above use the same double divisions as the low side, with
                        // their own table constants.
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .DegreeMinutesAbove +=
                            (excess / ConstantTable.GetDouble(6204))
                            * (sampleTime / ConstantTable.GetDouble(6212));

                        if (suppressEvents == false)
                        {
                            RecordHighAlert(
                                ref product,
                                sensorIndex,
                                statisticsIndex,
                                timestamp);
                        }
                    }
                    else
                    {
                        // forget about number of consecutives in a row
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .HighConsecutiveCount = ConstantTable.GetInt32(6220);
                        // A within-range reading clears both consecutive runs, so the next alert
                        // on either side starts a new run.
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].LowConsecutiveCount = ConstantTable.GetInt32(
                                                                                          6224);
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .WithinSpecs += sampleTime;
                        // Setting both Prev flags to a table value means the next alert reading is
                        // not treated as adjacent to this one.
                        product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                                .PrevAbove =
                            product.Sensors[sensorIndex]
                                 .Statistics[statisticsIndex].PrevBelow =
                             ConstantTable.GetInt32(6228) != 0;
                    }
                }
                // TelvaVan --- END
            }

            // NumSamples grows only for readings that got past the invalid, paused and
            // not-validated returns, whatever alert path they took. It is the divisor
            // FinalizeStatistics uses for Average, AvgDewDiff and MKT.
            product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .NumSamples += ConstantTable.GetInt32(6232);
        }

        /// <summary>
        /// Updates one alert's AlarmStatistics entry for a reading that tripped it. It picks
        /// control and delay from the same source RecordReading used, decides whether this reading
        /// adds to Occurances, stamps AlarmTriggered when Occurances reaches a table value, then
        /// marks the alert active and advances both of its counters.
        /// </summary>
        private void RecordAlertOccurrence(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              ref BranchInstruction rawLimits,
              int sensorIndex,
              int statisticsIndex,
              int alertIndex,
              DateTime timestamp)
        {
            // The product-wide arrays are the default. useSensorAlerts switches to the sensor's
            // arrays; otherwise the table-chosen sensor index switches to the second product
            // arrays. This matches the choices RecordReading made in its two alert loops.
            var control = product.AlertControl[alertIndex];
            var delay = product.AlertDelay[alertIndex];

            if (useSensorAlerts)
            {
                control = product.Sensors[sensorIndex]
                    .AlertControl[alertIndex];
                delay = product.Sensors[sensorIndex]
                    .AlertDelay[alertIndex];
            }
            else if (sensorIndex
                     == ConstantTable.GetInt32(6236))
            {
                control = product.AlertControl2[alertIndex];
                delay = product.AlertDelay2[alertIndex];
            }

            // With a delay-style control flag, Occurances grows when a counter equals the delay:
            // ConsecutiveCount if a second flag is set, otherwise NonConsecutiveCount. The
            // comparison runs before the counters are advanced at the end of this method, so it
            // sees the count built by earlier readings. Because it tests equality, a counter that
            // steps past the delay without landing on it adds nothing.
            if (control.HasFlag((DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(6240)))
            {
                if (control.HasFlag(
                        (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)
                        ConstantTable.GetInt32(6244)))
                {
                    if (product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].AlarmStatistics[alertIndex]
                            .ConsecutiveCount
                        == delay)
                    {
                        // A consecutive-type alert gets its occurrence only when the unbroken run
                        // matches the delay.
                        product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex].AlarmStatistics[alertIndex]
                                .Occurances +=
                            ConstantTable.GetInt32(6248);
                    }
                }
                else if (product.Sensors[sensorIndex].Statistics[
                                 statisticsIndex].AlarmStatistics[alertIndex]
                             .NonConsecutiveCount
                         == delay)
                {
                    // A non-consecutive-type alert compares the running total of tripped readings,
                    // which is never reset in this class, against the delay.
                    product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].AlarmStatistics[alertIndex]
                            .Occurances +=
                        ConstantTable.GetInt32(6252);
                }
            }
            else if (product.Sensors[sensorIndex].Statistics[
                             statisticsIndex]
                         .AlarmStatistics[alertIndex].PreviousIsAlarm == false)
            {
                // Without the delay flag, Occurances counts entries into alarm. It grows only when
                // the previous reading left this alert inactive, which RecordReading's
                // non-tripping branch records.
                product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].AlarmStatistics[alertIndex]
                        .Occurances +=
                    ConstantTable.GetInt32(6256);
            }

            // AlarmTriggered takes this timestamp when Occurances equals a table value and
            // DateEquality.Invoke reports the stored time as DateTime.MinValue, so a time already
            // set is kept.
            if (product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .AlarmStatistics[alertIndex].Occurances
                    == ConstantTable.GetInt32(6260)
                && DateEquality.Invoke(
                    product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].AlarmStatistics[alertIndex].AlarmTriggered,
                    DateTime.MinValue))
            {
                product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .AlarmStatistics[alertIndex].AlarmTriggered =
                    timestamp;
            }

            // PreviousIsAlarm and both counters are updated after all the tests above, so those
            // tests always reflect the readings before this one.
            product.Sensors[sensorIndex].Statistics[
                statisticsIndex].AlarmStatistics[alertIndex].PreviousIsAlarm
                = ConstantTable.GetInt32(6264) != 0;

            product.Sensors[sensorIndex].Statistics[
                    statisticsIndex].AlarmStatistics[alertIndex]
                .ConsecutiveCount +=
                ConstantTable.GetInt32(6268);

            // NonConsecutiveCount is advanced here and reset nowhere in this class, so it totals
            // every reading that reached this method for this alert across the slot.
            product.Sensors[sensorIndex].Statistics[
                statisticsIndex].AlarmStatistics[alertIndex].NonConsecutiveCount
                += ConstantTable.GetInt32(6272);
        }

        /// <summary>
        /// Counts one below-limit reading toward the low alarm. A table amount is always added to
        /// LowNonConsecutiveCount. LowConsecutiveCount continues when the previous reading was also
        /// below (PrevBelow) or when the run is at zero, and otherwise restarts at a table value. A
        /// low alarm event is counted when either count lands exactly on its nonzero threshold from
        /// ConfigureSensor.
        /// </summary>
        private void RecordLowAlert(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              int sensorIndex,
              int statisticsIndex,
              DateTime timestamp)
        {
            // The non-consecutive count is never reset by RecordReading's in-spec branch, so it
            // spans gaps between alert readings.
            product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].LowNonConsecutiveCount +=
                ConstantTable.GetInt32(6276);

            // if we were right next to a sample that was in alert
            // then add this one as well
            if (product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex]
                        .PrevBelow
                    == true
                || product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].LowConsecutiveCount == 0)
            {
                // Continuing the run covers both an adjacent below reading and a run that
                // RecordReading just reset to zero.
                product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .LowConsecutiveCount +=
                    ConstantTable.GetInt32(6280);
            }
            else
            {
                // A below reading not adjacent to the previous one, with a non-zero count left
                // over, restarts the run from a table value.
                product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .LowConsecutiveCount =
                    ConstantTable.GetInt32(6284);
            }

            // A zero threshold never triggers, because each side also requires the configured
            // value to be nonzero. That is why ConfigureSensor's both-zero handling decides
            // whether any low trigger exists. Because the test is equality, a run triggers once as
            // it reaches the threshold: LowConsecutive 3 triggers when the count reaches 3, not
            // again at 4 or 5.
            if ((product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].LowConsecutiveCount
                    == product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].LowConsecutive
                    && product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].LowConsecutive != 0)
                || (product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].LowNonConsecutiveCount
                    == product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].LowNonConsecutive
                    && product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].LowNonConsecutive != 0))
            {
                // Either trigger adds a table amount to LowAlarmEventsCount, even if both match on
                // the same reading.
                product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].LowAlarmEventsCount +=
                    ConstantTable.GetInt32(6288);

                // LowAlarmTriggered records the time when the event count equals a table value.
                if (product.Sensors[sensorIndex].Statistics[
                                statisticsIndex].LowAlarmEventsCount
                            == ConstantTable.GetInt32(6292))
                {
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].LowAlarmTriggered =
                        timestamp;
                }

                // For one table device model the event count is capped: above a table limit, it is
                // set back to a table value.
                if ((int)product.DeviceModel
                    == ConstantTable.GetInt32(6296))
                {
                    var eventsCount =
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].LowAlarmEventsCount;
                    if (eventsCount > ConstantTable.GetInt32(6300))
                    {
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].LowAlarmEventsCount = 
                            ConstantTable.GetInt32(6304);
                    }
                }
            }

            // PrevBelow is set last, so the run test above used the previous reading's state.
            product.Sensors[sensorIndex]
                    .Statistics[statisticsIndex].PrevBelow =
                ConstantTable.GetInt32(6308) != 0;
        }

        /// <summary>
        /// Mirror of RecordLowAlert for readings at or above the high limit. It uses PrevAbove,
        /// HighConsecutiveCount and HighNonConsecutiveCount, and the HighConsecutive and
        /// HighNonConsecutive thresholds from ConfigureSensor. The same equality and nonzero rules
        /// decide when HighAlarmEventsCount grows.
        /// </summary>
        private void RecordHighAlert(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              int sensorIndex,
              int statisticsIndex,
              DateTime timestamp)
        {
            // The non-consecutive high count grows on every high alert reading, whether or not it
            // is adjacent to the last one.
            product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .HighNonConsecutiveCount +=
                ConstantTable.GetInt32(6312);

            // if we were right next to a sample that was in alert
            // then add this one as well
            if (product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .PrevAbove
                    == true
                || product.Sensors[sensorIndex].Statistics[
                    statisticsIndex].HighConsecutiveCount == 0)
            {
                // The run continues when the previous reading was above or when the run was reset
                // to zero.
                product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .HighConsecutiveCount +=
                    ConstantTable.GetInt32(6316);
            }
            else
            {
                // Otherwise the high run restarts at a table value.
                product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .HighConsecutiveCount =
                    ConstantTable.GetInt32(6320);
            }

            // Both high triggers need a nonzero threshold and an exact match, as on the low side.
            if ((product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].HighConsecutiveCount
                    == product.Sensors[sensorIndex]
                        .Statistics[statisticsIndex].HighConsecutive
                    && product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].HighConsecutive != 0)
                || (product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .HighNonConsecutiveCount
                    == product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].HighNonConsecutive
                    && product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].HighNonConsecutive != 0))
            {
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .HighAlarmEventsCount += ConstantTable.GetInt32(6324);

                // HighAlarmTriggered is stamped when the high event count equals a table value.
                if (product.Sensors[sensorIndex].Statistics[
                                statisticsIndex].HighAlarmEventsCount
                            == ConstantTable.GetInt32(6328))
                {
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].HighAlarmTriggered =
                        timestamp;
                }

                // The same cap applies to the high event count for the table device model.
                if ((int)product.DeviceModel
                    == ConstantTable.GetInt32(6332))
                {
                    var eventsCount =
                        product.Sensors[sensorIndex]
                            .Statistics[statisticsIndex].HighAlarmEventsCount;
                    if (eventsCount > ConstantTable.GetInt32(6336))
                    {
                        // fix the count
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].HighAlarmEventsCount = 
                            ConstantTable.GetInt32(6340);
                    }
                }
            }

            // PrevAbove is written after the tests, so it describes this reading for the next
            // call.
            product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .PrevAbove = ConstantTable.GetInt32(6344) != 0;
        }

        /// <summary>
        /// Turns RecordReading's sums into final values, but only when NumSamples exceeds a table
        /// value. Average and AvgDewDiff are divided by NumSamples, MKT is converted from its
        /// exponential sum, and ComputeStandardDeviation runs. Below that count the sums stay as
        /// totals and the deviations are not touched. Each call divides the averages again, so it
        /// belongs once per slot, after the last RecordReading.
        /// </summary>
        internal void FinalizeStatistics(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              int sensorIndex,
              int statisticsIndex,
              bool useRatedLimits)
        {
            if (product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .NumSamples > ConstantTable.GetInt32(6348))
            {
                // Average becomes a mean here; ComputeStandardDeviation relies on this.
                product.Sensors[sensorIndex].Statistics[
                    statisticsIndex].Average /=
                    product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].NumSamples;
                product.Sensors[sensorIndex].Statistics[
                    statisticsIndex].AvgDewDiff /=
                    product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].NumSamples;

                if ((int)product.Sensors[sensorIndex].Statistics[
                                statisticsIndex]
                            .Scale
                    != ConstantTable.GetInt32(6352))
                {
                    // MKT becomes activationRatio / ln(MKT / NumSamples), passed through
                    // ConvertScale into UserScale. This step is gated on Scale, whereas
                    // accumulation in RecordReading was gated on UserScale. If the mean term is
                    // exactly 1, Math.Log returns 0 and the division yields infinity, or NaN when
                    // activationRatio is also 0.
                    product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].MKT =
                        ScaleConversion.ConvertScale(
                            activationRatio
                            /
                            System.Math.Log(
                                product.Sensors[sensorIndex]
                                    .Statistics[statisticsIndex].MKT
                                /
                                product.Sensors[sensorIndex].Statistics[
                                    statisticsIndex].NumSamples),
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                            ConstantTable.GetInt32(6356),
                            product.Sensors[sensorIndex]
                                .Statistics[statisticsIndex]
                                .UserScale,
                            (short)ConstantTable.GetInt32(6360));
                }

                // ComputeStandardDeviation measures deviations from Average, so it must follow the
                // division above.
                ComputeStandardDeviation(
                    ref product,
                    sensorIndex,
                    statisticsIndex,
                    useRatedLimits);
            }
        }

        /// <summary>
        /// Second pass over the product's readings, from StartIndex up to EndIndex plus a table
        /// offset, stepping by a table amount. It skips readings by the error flags chosen in the
        /// constructor and by two further attribute flags, clamps each kept reading to rated or
        /// plain limits, optionally rounds it, and adds its deviation from Average raised to a
        /// table power. The sum is held in StandDevSampleBased, which is later overwritten with the
        /// final sample-based value.
        /// </summary>
        internal void ComputeStandardDeviation(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              int sensorIndex,
              int statisticsIndex,
              bool useRatedLimits)
        {
            var index = product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .StartIndex;

            // index starts at the slot's StartIndex, which AddSlot set from the same range that
            // RecordReading walked.
            for (var end = product.Sensors[sensorIndex].Statistics[
                             statisticsIndex]
                             .EndIndex
                         + ConstantTable.GetInt32(6364);
                 index < end;
                 index += ConstantTable.GetInt32(6408))
            {
                // if you are checking for internal errors and they exist, skip the reading
                if (skipInternalErrors == true)
                {
                    // Readings with this attribute are skipped when skipInternalErrors is set.
                    if (product.Readings[index].ReadingAttributes[sensorIndex]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
                            ConstantTable.GetInt32(6368)))
                    {
                        continue;
                    }
                }

                // A second attribute flag is also skipped under skipInternalErrors.
                if (skipInternalErrors == true)
                {
                    if (product.Readings[index].ReadingAttributes[sensorIndex]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
                            ConstantTable.GetInt32(6372)))
                    {
                        continue;
                    }
                }

                // if you are checking break errors and they exist, skip the reading
                if (skipBreakErrors == true)
                {
                    // With skipBreakErrors set, readings carrying a third attribute flag are
                    // skipped.
                    if (product.Readings[index].ReadingAttributes[sensorIndex]
                        .HasFlag(
                            (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
                            ConstantTable.GetInt32(6376)))
                    {
                        continue;
                    }
                }

                // Readings carrying either of two more attribute flags add no term, whatever the
                // switches say.
                if (!product.Readings[index].ReadingAttributes[sensorIndex].
                    HasFlag((DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
                    ConstantTable.GetInt32(6380)) &&
                    !product.Readings[index].ReadingAttributes[sensorIndex].
                         HasFlag((DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
                    ConstantTable.GetInt32(6384)))
                {
                    // The stored reading is used directly, not the scaledValue that RecordReading
                    // derived from it.
                    var reading = product.Readings[index].Reading[sensorIndex];

                    // With useRatedLimits the reading is clamped into LowerRated..UpperRated,
                    // otherwise into LowerLimit..UpperLimit; for example, UpperRated 100 turns
                    // 104.2 into 100. The upper bound is applied first, so if a lower bound
                    // exceeds the upper one the lower wins: upper 10, lower 20 and a reading of 15
                    // end as 20.
                    if (useRatedLimits)
                    {
                        // the rated limit overrides any other limits if it is exceeded
                        if (reading > product.Sensors[sensorIndex].UpperRated)
                        {
                            reading = product.Sensors[sensorIndex].UpperRated;
                        }

                        if (reading < product.Sensors[sensorIndex].LowerRated)
                        {
                            reading = product.Sensors[sensorIndex].LowerRated;
                        }
                    }
                    else
                    {
                        // the limit overrides any other limits if it is exceeded
                        if (reading > product.Sensors[sensorIndex].UpperLimit)
                        {
                            reading = product.Sensors[sensorIndex].UpperLimit;
                        }

                        if (reading < product.Sensors[sensorIndex].LowerLimit)
                        {
                            reading = product.Sensors[sensorIndex].LowerLimit;
                        }
                    }

                    // Rounding uses a model/type test of the same shape as RecordReading's
                    // conversion branch, with Math.Round sending halves to even.
                    if ((int)product.DeviceModel
                            != ConstantTable.GetInt32(6388)
                        || ((int)product.DeviceType
                            == ConstantTable.GetInt32(6392)))
                    {
                        reading = System.Math.Round(reading, ConstantTable.GetInt32(6396));
                    }

                    // we need the square of the difference between readings
                    // and the avg temperature so we must loop through the
                    // temperatures twice because we do not have the avg
                    // temp until the end
                    product.Sensors[sensorIndex].Statistics[
                            statisticsIndex]
                        .StandDevSampleBased +=
                        System.Math.Pow(
                            reading - product.Sensors[sensorIndex].Statistics[
                                statisticsIndex].Average,
                            ConstantTable.GetDouble(6400));
                }
            }

            // Both deviations divide the accumulated sum: the population value by NumSamples, the
            // sample value by NumSamples minus a table value. The population value must be
            // computed first, because the next statement overwrites StandDevSampleBased, which
            // holds the sum both use.
            if (product.Sensors[sensorIndex].Statistics[
                    statisticsIndex]
                .NumSamples > ConstantTable.GetInt32(6412))
            {
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .StandDevPopulationBased =
                    System.Math.Sqrt(
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].StandDevSampleBased
                        / product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].NumSamples);

                // The sample-based value replaces the accumulator in the same field.
                product.Sensors[sensorIndex].Statistics[
                        statisticsIndex]
                    .StandDevSampleBased =
                    System.Math.Sqrt(
                        product.Sensors[sensorIndex].Statistics[
                            statisticsIndex].StandDevSampleBased
                        /
                        (product.Sensors[sensorIndex].Statistics[
                             statisticsIndex].NumSamples - ConstantTable.GetInt32(6416)));
            }
            else
            {
                // With too few samples, both fields get one table value and the accumulated sum is
                // discarded.
                product.Sensors[sensorIndex].Statistics[
                    statisticsIndex].StandDevPopulationBased =
                    product.Sensors[sensorIndex].Statistics[
                        statisticsIndex].StandDevSampleBased =
                    ConstantTable.GetDouble(6420);
            }
        }

        /// <summary>
        /// LT_GenerateStatistics: for each sensor, the slots ALL, and PRE_START and AFTER_START when
        /// the log has pre-start readings, each run through ConfigureSensor, RecordReading and
        /// FinalizeStatistics. Marks of pre-start readings do not end the pre-start slot when
        /// ignoreMarksInPreStart is set.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES ComputeStatistics(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              ref BranchInstruction rawLimits,
              DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale,
              bool ignoreMarksInPreStart,
              bool useRatedLimits)
        {
            // preStart starts at the reading count and drops to NumPrestartReadings only when that
            // is smaller, so a prestart count equal to or above the log length produces no split.
            int count = product.Readings.Count, preStart = count;
            if (product.NumPrestartReadings < (uint)count)
                preStart = (int)product.NumPrestartReadings;
            // Unless ignoreMarksInPreStart is set, the first pre-start reading with EVENT_MARKED
            // on any sensor's attributes ends the pre-start range; setting preStart to i also ends
            // the loop. For example, 100 readings, NumPrestartReadings 20 and a mark at reading 7
            // give PRE_START 0..6 and AFTER_START 7..99.
            for (int i = 0; i < preStart && !ignoreMarksInPreStart; i++)
                if (product.Readings[i].ReadingAttributes.Exists(a => a.HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED)))
                    preStart = i;
            // Each sensor's Statistics list is cleared first, which removes CUSTOM slots too. The
            // slots are then ALL at index 0 and, when split, PRE_START at 1 and AFTER_START at 2.
            for (int s = 0; s < product.Sensors.Count; s++)
            {
                product.Sensors[s].Statistics.Clear();
                // ALL spans 0..count-1. With no readings that is 0..-1: AddSlot visits no reading,
                // but the slot still goes through ConfigureSensor and FinalizeStatistics.
                AddSlot(ref product, ref rawLimits, s, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.ALL, 0, count - 1, scale, useRatedLimits);
                // The split is added only when preStart lies strictly between 0 and count; a mark
                // on reading 0 gives preStart 0 and no split.
                if (preStart > 0 && preStart < count)
                {
                    AddSlot(ref product, ref rawLimits, s, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.PRE_START, 0, preStart - 1, scale, useRatedLimits);
                    AddSlot(ref product, ref rawLimits, s, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.AFTER_START, preStart, count - 1, scale, useRatedLimits);
                }
            }
            // SUCCESS is the only value this method returns.
            return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// LT_GenerateCustomStats: a CUSTOM slot for each sensor over readings first to last (all
        /// readings when that range is not within the log). gated: only readings not paused.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES ComputeStatisticsHTs(
              ref DraveFen.SDK.DraveFenIO.ProductInfo product,
              ref BranchInstruction rawLimits,
              DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale,
              int first,
              int last,
              bool useRatedLimits,
              bool gated)
        {
            // An out-of-range request falls back to the whole log instead of failing: first 5 with
            // last 3, or last equal to Readings.Count, both become 0..Count-1.
            if (first < 0 || last < first || last >= product.Readings.Count)
            {
                first = 0;
                last = product.Readings.Count - 1;
            }
            for (int s = 0; s < product.Sensors.Count; s++)
            {
                // Only earlier CUSTOM slots are removed, so slots from ComputeStatistics keep
                // their positions and the new CUSTOM slot is appended after them.
                product.Sensors[s].Statistics.RemoveAll(x => x.Type == DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.CUSTOM);
                AddSlot(ref product, ref rawLimits, s, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.CUSTOM, first, last, scale, useRatedLimits, gated);
            }
            // Like ComputeStatistics, this always reports SUCCESS.
            return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Creates and fills one slot. The new Statistics entry is appended, so its index is Count
        /// - 1. ConfigureSensor prepares it, each reading from start to end inclusive goes to
        /// RecordReading, and FinalizeStatistics closes it. Both bounds must lie within
        /// product.Readings unless end is below start, in which case no reading is visited.
        /// </summary>
        private void AddSlot(ref DraveFen.SDK.DraveFenIO.ProductInfo product, ref BranchInstruction rawLimits, int sensor,
              DraveFen.SDK.DraveFenIO.STATISTICS_TYPE type, int start, int end, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale,
              bool useRatedLimits, bool gated = false)
        {
            // UserScale starts as the requested scale, but ConfigureSensor keeps it only if it is
            // one of its four accepted values; otherwise it is replaced with the sensor's
            // MeasurementUnits.
            var slot = new DraveFen.SDK.DraveFenIO.Statistics { Type = type, StartIndex = start, EndIndex = end, UserScale = scale };
            product.Sensors[sensor].Statistics.Add(slot);
            // The index is read right after Add, so it points at this slot for the rest of the
            // method.
            int index = product.Sensors[sensor].Statistics.Count - 1;
            // sensor is narrowed to ushort for ConfigureSensor; an unchecked cast would wrap an
            // index above 65535.
            ConfigureSensor(ref product, index, (ushort)sensor);
            for (int i = start; i <= end; i++)
            {
                var r = product.Readings[i];
                var attributes = r.ReadingAttributes[sensor];
                // Either pause attribute counts as paused.
                bool paused = attributes.HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_PAUSED)
                    || attributes.HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_USB_PAUSED);
                // When gated, paused readings are skipped entirely, so they add nothing, not even
                // ElapsedTime or PausedTimeSpan. When not gated, they reach RecordReading, which
                // counts their time and then stops early.
                if (gated && paused)
                    continue;
                // The fixed arguments are alternateInterval false, dewPoint 0, the sensor's
                // MeasurementUnits as reading scale, suppressEvents false and alertsEnabled 1. The
                // not-validated and invalid flags come from the reading's attributes.
                RecordReading(ref product, ref rawLimits, sensor, index, false, r.Reading[sensor], 0,
                    product.Sensors[sensor].MeasurementUnits, r.TimeStamp,
                    attributes.HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.NOTVALIDATED), paused,
                    attributes.HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.INVALID), false, 1);
            }
            // FinalizeStatistics runs exactly once per slot here, after the last reading, as its
            // repeated division of the averages requires.
            FinalizeStatistics(ref product, sensor, index, useRatedLimits);
        }
        #endregion
    }
}
