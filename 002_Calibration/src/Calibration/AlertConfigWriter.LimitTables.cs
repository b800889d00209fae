/*
 * Reads alert settings and conversion tables out of the RawData byte buffer into sensor and
 * log-entry objects. ComputeAlertLimits starts the sensor's alert band at its limits and narrows
 * it with each enabled alert value read from its slot. Disabled slots get a fixed raw value
 * instead. LoadTable fills a LogEntries element's table ID and, when a masked flag test on the ID
 * byte passes, its conversion set and limits; it then repeats this for a second element when
 * LogEntries is long enough. Each multi-byte field is sliced from RawData and byte-reversed before
 * conversion, and RawData must already hold the buffer before either method runs.
 */
using System;

namespace Calibration
{
    
    internal partial class AlertConfigWriter : BranchInstruction
    {
        
        /// <summary>Computes the sensor's alert limits from the stored alert settings</summary>
        protected virtual void ComputeAlertLimits(TableInitializer table, ref global::DraveFen.SDK.DraveFenIO.ProductSensor sensor, global::DraveFen.SDK.DraveFenIO.ProductInfo productInfo, uint alertAddress, uint alertLength)
        {
            // Seeding the alerts with the limits means an alert can only tighten the band; when no
            // slot is enabled, both alerts stay equal to the limits.
            sensor.UpperAlert = sensor.UpperLimit;
            sensor.LowerAlert = sensor.LowerLimit;
            // The index i selects the AlertControl entry, the buffer slot and the USricRawAlerts
            // entry, so those arrays are walked in parallel.
            for (int i = ConstantTable.GetInt32(21884); i < (int)AlertControlArrayLength.GetLength(sensor.AlertControl); i += ConstantTable.GetInt32(21928))
            {
                // This flag test marks the slot as active; only active slots affect UpperAlert or
                // LowerAlert.
                if ((sensor.AlertControl[i].HasFlag((global::DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(21888))))
                {
                    // Each slot sits at a fixed stride from alertAddress, and alertLength bytes
                    // are read from that position.
                    uint address = (uint)(alertAddress + (i * ConstantTable.GetInt32(21892)));
                    double alertValue = (ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(address, alertLength, RawData))))) / ConstantTable.GetDouble(21896));
                    // This second flag decides whether the active slot is an upper or a lower
                    // alert.
                    if ((sensor.AlertControl[i].HasFlag((global::DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(21904))))
                    {
                        // Only a smaller value replaces UpperAlert, so the tightest upper alert
                        // wins: with an upper limit of 125 and upper alerts of 100 and 90,
                        // UpperAlert ends at 90.
                        if ((alertValue < sensor.UpperAlert))
                        {
                            sensor.UpperAlert = alertValue;
                        }
                    }
                    else
                    {
                        // Only a larger value replaces LowerAlert, so the highest lower alert
                        // wins. Each side is bounded only by its own limit, not by the other
                        // alert.
                        if ((alertValue > sensor.LowerAlert))
                        {
                            sensor.LowerAlert = alertValue;
                        }
                    }
                }
                else
                {
                    // Inactive slots leave UpperAlert and LowerAlert untouched and only set the
                    // raw entry.
                    if ((sensor.AlertControl[i].HasFlag((global::DraveFen.SDK.DraveFenIO.ALERT_CONTROL)ConstantTable.GetInt32(21908))))
                    {
                        // This branch, like the other, writes the raw alert entry to the
                        // sensor's own array.
                        sensor.USricRawAlerts[i] = ConstantTable.GetInt32(21912);
                    }
                    else
                    {
                        // The raw value depends on whether the sensor's DeviceType equals a table
                        // constant.
                        sensor.USricRawAlerts[i] = (int)sensor.DeviceType == ConstantTable.GetInt32(21916) ? ConstantTable.GetInt32(21924) : ConstantTable.GetInt32(21920);
                    }
                }
            }
            // After the loop, UpperAlert is held no higher than UpperLimit, and LowerAlert is held
            // no lower than LowerLimit just below.
            if ((sensor.UpperAlert > sensor.UpperLimit))
            {
                sensor.UpperAlert = sensor.UpperLimit;
            }
            if ((sensor.LowerAlert < sensor.LowerLimit))
            {
                sensor.LowerAlert = sensor.LowerLimit;
            }
        }

        /// <summary>Parse Public Conversion Table.</summary>
        internal override void LoadTable(TableInitializer table)
        {
            // The table ID is stored before the flag test, so it is set even when the conversion
            // set below is left untouched.
            LogEntries[ConstantTable.GetInt32(21932)].TableID = RawData[System.Convert.ToInt32(table.TableIdField[ConstantTable.GetInt32(21936)])];
            // The conversion data is parsed only when the masked ID byte matches the expected
            // pattern.
            if (((RawData[System.Convert.ToInt32(table.TableIdField[ConstantTable.GetInt32(21940)])] & ConstantTable.GetInt32(21944)) == ConstantTable.GetInt32(21948)))
            {
                // The first table always gets one fixed scale; the second table picks its scale
                // from a bit of its ID byte.
                LogEntries[ConstantTable.GetInt32(21952)].ConversionSet.ValueScale = ((global::DraveFen.SDK.DraveFenIO.SENSOR_SCALE)(ConstantTable.GetInt32(21956)));
                // The entry count comes from a single byte, so a table holds at most 255 points.
                LogEntries[ConstantTable.GetInt32(21960)].ConversionSet.NumberEntries = RawData[System.Convert.ToInt32(table.EntryCountField[ConstantTable.GetInt32(21964)])];
                // Step goes through ToInt16Safe to become a signed value before division, so it
                // can be negative, which sets the direction of the points.
                LogEntries[ConstantTable.GetInt32(21968)].ConversionSet.Step = ByteUtilities.ToInt16Safe(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.StepField[ConstantTable.GetInt32(21972)], table.StepField[ConstantTable.GetInt32(21976)], RawData))))) / ((double)(ConstantTable.GetDouble(21980)));
                // CalCount is stored as the raw 16-bit value, without scaling.
                LogEntries[ConstantTable.GetInt32(21988)].ConversionSet.CalCount = System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.CalCountField[ConstantTable.GetInt32(21992)], table.CalCountField[ConstantTable.GetInt32(21996)], RawData))));
                LogEntries[ConstantTable.GetInt32(22000)].ConversionSet.MaxValue = (ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.MaxValueField[ConstantTable.GetInt32(22004)], table.MaxValueField[ConstantTable.GetInt32(22008)], RawData))))) / ConstantTable.GetDouble(22012));
                LogEntries[ConstantTable.GetInt32(22020)].ConversionSet.MinValue = (ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.MinValueField[ConstantTable.GetInt32(22024)], table.MinValueField[ConstantTable.GetInt32(22028)], RawData))))) / ConstantTable.GetDouble(22032));
                // With zero entries, no points are added and neither limit is written.
                for (int i = ConstantTable.GetInt32(22040); i < LogEntries[ConstantTable.GetInt32(22120)].ConversionSet.NumberEntries; i += ConstantTable.GetInt32(22116))
                {
                    // Point slots follow the base offset in PointField at a fixed stride.
                    uint pointAddress = table.PointField[ConstantTable.GetInt32(22044)] + System.Convert.ToUInt32(i * ConstantTable.GetInt32(22048));
                    // The first constructor argument is computed, not read: MaxValue minus Step
                    // times i, rounded. With MaxValue 150 and Step 5, i=0 gives 150 and i=3 gives
                    // 135. The second argument is the raw 16-bit value read from the point's slot.
                    global::DraveFen.SDK.DraveFenIO.ConversionPoint point = new global::DraveFen.SDK.DraveFenIO.ConversionPoint(global::System.Math.Round(LogEntries[ConstantTable.GetInt32(22052)].ConversionSet.MaxValue - (LogEntries[ConstantTable.GetInt32(22056)].ConversionSet.Step * i), ConstantTable.GetInt32(22060)), System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(pointAddress, (uint)(ConstantTable.GetInt32(22064)), RawData)))));
                    // Nothing here clears ConversionPoints, so running LoadTable again on the same
                    // entry appends the points again.
                    LogEntries[ConstantTable.GetInt32(22068)].ConversionSet.ConversionPoints.Add(point);
                    // When Step is above the threshold, values fall from MaxValue, so the first
                    // point sets UpperLimit and the last sets LowerLimit.
                    if ((LogEntries[ConstantTable.GetInt32(22072)].ConversionSet.Step > ConstantTable.GetDouble(22076)))
                    {
                        if ((i == 0))
                        {
                            LogEntries[ConstantTable.GetInt32(22084)].UpperLimit = point.Temperature;
                        }
                        // The last index is NumberEntries minus a table constant.
                        if ((i == (LogEntries[ConstantTable.GetInt32(22088)].ConversionSet.NumberEntries - ConstantTable.GetInt32(22092))))
                        {
                            LogEntries[ConstantTable.GetInt32(22096)].LowerLimit = point.Temperature;
                        }
                    }
                    else
                    {
                        // Otherwise the values rise, so the roles swap: the first point sets
                        // LowerLimit and the last sets UpperLimit.
                        if ((i == 0))
                        {
                            LogEntries[ConstantTable.GetInt32(22100)].LowerLimit = point.Temperature;
                        }
                        if ((i == (LogEntries[ConstantTable.GetInt32(22104)].ConversionSet.NumberEntries - ConstantTable.GetInt32(22108))))
                        {
                            LogEntries[ConstantTable.GetInt32(22112)].UpperLimit = point.Temperature;
                        }
                    }
                }
            }
            
            // The second table is parsed only when LogEntries holds more elements than a table
            // constant; with fewer, only the first entry is filled.
            if ((LogEntries.Count > ConstantTable.GetInt32(22124)))
            {
                // The second table uses the same layout as the first, read through the Second*
                // field offsets.
                LogEntries[ConstantTable.GetInt32(22128)].TableID = RawData[global::System.Convert.ToInt32(table.SecondTableIdField[ConstantTable.GetInt32(22132)])];
                if (((RawData[global::System.Convert.ToInt32(table.SecondTableIdField[ConstantTable.GetInt32(22136)])] & ConstantTable.GetInt32(22140)) 
                            == ConstantTable.GetInt32(22144)))
                {
                    // The scale is chosen by testing a masked bit of the second table's ID byte
                    // against a constant.
                    LogEntries[ConstantTable.GetInt32(22148)].ConversionSet.ValueScale = ((global::DraveFen.SDK.DraveFenIO.SENSOR_SCALE)((RawData[global::System.Convert.ToInt32(table.SecondTableIdField[ConstantTable.GetInt32(22152)])] & ConstantTable.GetInt32(22156)) == ConstantTable.GetInt32(22160) ? ConstantTable.GetInt32(22168) : ConstantTable.GetInt32(22164)));
                    LogEntries[ConstantTable.GetInt32(22172)].ConversionSet.NumberEntries = RawData[global::System.Convert.ToInt32(table.SecondEntryCountField[ConstantTable.GetInt32(22176)])];
                    // As with the first table, this step is signed and sets whether the second
                    // table's values fall or rise.
                    LogEntries[ConstantTable.GetInt32(22180)].ConversionSet.Step = ByteUtilities.ToInt16Safe(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondStepField[ConstantTable.GetInt32(22184)], table.SecondStepField[ConstantTable.GetInt32(22188)], RawData))))) / ((double)(ConstantTable.GetDouble(22192)));
                    LogEntries[ConstantTable.GetInt32(22200)].ConversionSet.CalCount = System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondCalCountField[ConstantTable.GetInt32(22204)], table.SecondCalCountField[ConstantTable.GetInt32(22208)], RawData))));
                    LogEntries[ConstantTable.GetInt32(22212)].ConversionSet.MaxValue = (ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondMaxValueField[ConstantTable.GetInt32(22216)], table.SecondMaxValueField[ConstantTable.GetInt32(22220)], RawData))))) / ConstantTable.GetDouble(22224));
                    LogEntries[ConstantTable.GetInt32(22232)].ConversionSet.MinValue = (ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.SecondMinValueField[ConstantTable.GetInt32(22236)], table.SecondMinValueField[ConstantTable.GetInt32(22240)], RawData))))) / ConstantTable.GetDouble(22244));
                    // This loop mirrors the first table's loop; with zero entries it adds no
                    // points and sets no limits.
                    for (int i = ConstantTable.GetInt32(22252); (i < LogEntries[ConstantTable.GetInt32(22332)].ConversionSet.NumberEntries); i = (i + ConstantTable.GetInt32(22328)))
                    {
                        uint pointAddress = table.SecondPointField[ConstantTable.GetInt32(22256)] 
                                    + System.Convert.ToUInt32((i * ConstantTable.GetInt32(22260)));
                        // The value is computed as MaxValue minus Step times i, rounded, just as
                        // for the first table.
                        global::DraveFen.SDK.DraveFenIO.ConversionPoint point = new global::DraveFen.SDK.DraveFenIO.ConversionPoint(global::System.Math.Round((LogEntries[ConstantTable.GetInt32(22264)].ConversionSet.MaxValue 
                                        - (LogEntries[ConstantTable.GetInt32(22268)].ConversionSet.Step * i)), 
                                        ConstantTable.GetInt32(22272)), System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                                                SliceBuffer(pointAddress, (uint)(ConstantTable.GetInt32(22276)), RawData)))));
                        LogEntries[ConstantTable.GetInt32(22280)].ConversionSet.ConversionPoints.Add(point);
                        // The threshold comparison on Step again decides which end of the table
                        // gives the upper limit.
                        if ((LogEntries[ConstantTable.GetInt32(22284)].ConversionSet.Step 
                                    > ConstantTable.GetDouble(22288)))
                        {
                            if ((i == 0))
                            {
                                LogEntries[ConstantTable.GetInt32(22296)].UpperLimit = point.Temperature;
                            }
                            if ((i == (LogEntries[ConstantTable.GetInt32(22300)].ConversionSet.NumberEntries 
                                            - ConstantTable.GetInt32(22304))))
                            {
                                LogEntries[ConstantTable.GetInt32(22308)].LowerLimit = point.Temperature;
                            }
                        }
                        else
                        {
                            // When Step is not above the threshold, index zero gives the second
                            // entry's lower limit.
                            if ((i == 0))
                            {
                                LogEntries[ConstantTable.GetInt32(22312)].LowerLimit = point.Temperature;
                            }
                            if ((i == (LogEntries[ConstantTable.GetInt32(22316)].ConversionSet.NumberEntries 
                                            - ConstantTable.GetInt32(22320))))
                            {
                                LogEntries[ConstantTable.GetInt32(22324)].UpperLimit = point.Temperature;
                            }
                        }
                    }
                }
            }
        }
    }
}
