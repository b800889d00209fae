/*
 * Fills the alert part of a ProductInfo from the byte buffer RawData, using byte offsets looked up
 * in a set of tables. For each alert slot it reads a control byte cast to ALERT_CONTROL, a delay
 * and a threshold. When SelectedScale differs from a compared constant, it converts the thresholds
 * into SelectedScale. It then clamps delays against MaxReadings and thresholds against the device
 * temperature limits. A flag in Table020 chooses between a branch with six reads of each kind and
 * one with two. When LogEntries holds more entries than a set count, dual sensors are switched on
 * and the second-sensor arrays are filled and clamped the same way, with their scale and limits
 * taken from one log entry.
 */
using System;
using System.Windows.Forms;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;


namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Works in a fixed order: raw reads, then scale conversion, then clamping, so the clamps
        /// compare values that are already in SelectedScale. productInfo is passed by ref, so every
        /// write reaches the caller's copy even if ProductInfo is a value type. RawData,
        /// SelectedScale, UpperTempLimit, LowerTempLimit and LogEntries are read here but never
        /// assigned, so they must be set before the call. Because the method is protected virtual,
        /// a subclass may replace the whole fill.
        /// </summary>
        protected virtual void FillAlertSettings(TableInitializer tables, 
            ref DraveFenIO.ProductInfo productInfo)
        {
            // A nonzero entry in Table020 selects the branch that reads six control, delay and
            // threshold values, each set from its own group of tables. Zero selects the else
            // branch, which reads two of each and takes delays as single raw elements.
            if (tables.Table020[ConstantTable.GetInt32(28676)] != 0)
            {
                // Each control value is one element of RawData at an offset stored in a table,
                // cast straight to ALERT_CONTROL. A C# enum cast accepts any underlying value, so
                // a byte that names no enum member is kept as it is.
                productInfo.AlertControl[ConstantTable.GetInt32(28680)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table001[ConstantTable.GetInt32(28684)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(28688)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table005[ConstantTable.GetInt32(28692)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(28696)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table009[ConstantTable.GetInt32(28700)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(28704)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table013[ConstantTable.GetInt32(28708)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(28712)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table017[ConstantTable.GetInt32(28716)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(28720)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32
                        ( tables.Table020[ConstantTable.GetInt32(28724)] )];
                // Each delay is a slice of RawData bounded by two entries of the same table. The
                // slice bytes are reversed before BytesToUInt32, so their stored order is flipped
                // before conversion. In the default unchecked context, the cast to ushort keeps
                // only the low 16 bits; for example, a result of 70000 would be stored as 4464.
                productInfo.AlertDelay[ConstantTable.GetInt32(28728)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table002[ConstantTable.GetInt32(28732)],
                        tables.Table002[ConstantTable.GetInt32(28736)], RawData)));
                productInfo.AlertDelay[ConstantTable.GetInt32(28740)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table006[ConstantTable.GetInt32(28744)],
                        tables.Table006[ConstantTable.GetInt32(28748)], RawData)));
                productInfo.AlertDelay[ConstantTable.GetInt32(28752)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table010[ConstantTable.GetInt32(28756)],
                        tables.Table010[ConstantTable.GetInt32(28760)], RawData)));
                // The fourth to sixth delays follow the same slice pattern, using Table014,
                // Table018 and Table021.
                productInfo.AlertDelay[ConstantTable.GetInt32(28764)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table014[ConstantTable.GetInt32(28768)],
                        tables.Table014[ConstantTable.GetInt32(28772)], RawData)));
                productInfo.AlertDelay[ConstantTable.GetInt32(28776)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table018[ConstantTable.GetInt32(28780)],
                        tables.Table018[ConstantTable.GetInt32(28784)], RawData)));
                productInfo.AlertDelay[ConstantTable.GetInt32(28788)] = (ushort)ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table021[ConstantTable.GetInt32(28792)],
                        tables.Table021[ConstantTable.GetInt32(28796)], RawData)));
                productInfo.AlertThreshold[ConstantTable.GetInt32(28800)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table003[ConstantTable.GetInt32(28804)],
                        tables.Table003[ConstantTable.GetInt32(28808)], RawData))))) / ConstantTable.GetDouble(28812);
                productInfo.AlertThreshold[ConstantTable.GetInt32(28820)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table007[ConstantTable.GetInt32(28824)],
                        tables.Table007[ConstantTable.GetInt32(28828)], RawData))))) / ConstantTable.GetDouble(28832);
                productInfo.AlertThreshold[ConstantTable.GetInt32(28840)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table011[ConstantTable.GetInt32(28844)],
                        tables.Table011[ConstantTable.GetInt32(28848)], RawData))))) / ConstantTable.GetDouble(28852);
                productInfo.AlertThreshold[ConstantTable.GetInt32(28860)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table015[ConstantTable.GetInt32(28864)],
                        tables.Table015[ConstantTable.GetInt32(28868)], RawData))))) / ConstantTable.GetDouble(28872);
                // Each threshold has its own divisor constant, so a change to one read does not
                // carry over to the others.
                productInfo.AlertThreshold[ConstantTable.GetInt32(28880)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table019[ConstantTable.GetInt32(28884)],
                        tables.Table019[ConstantTable.GetInt32(28888)], RawData))))) / ConstantTable.GetDouble(28892);
                productInfo.AlertThreshold[ConstantTable.GetInt32(28900)] = ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                    ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table022[ConstantTable.GetInt32(28904)],
                        tables.Table022[ConstantTable.GetInt32(28908)], RawData))))) / ConstantTable.GetDouble(28912);

                // Conversion is skipped when SelectedScale already equals the compared constant,
                // which leaves the thresholds as decoded. Otherwise each threshold is passed
                // through ConvertScale from a fixed source scale into SelectedScale.
                if ((int)SelectedScale != ConstantTable.GetInt32(28920))
                {
                    // This step must follow the raw reads, because it takes its input from the
                    // AlertThreshold array rather than from RawData; moving it earlier would
                    // convert values that have not been read yet.
                    productInfo.AlertThreshold[ConstantTable.GetInt32(28924)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(28928)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(28932),
                            SelectedScale, (short)ConstantTable.GetInt32(28936));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(28940)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(28944)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(28948),
                            SelectedScale, (short)ConstantTable.GetInt32(28952));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(28956)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(28960)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(28964),
                            SelectedScale, (short)ConstantTable.GetInt32(28968));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(28972)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(28976)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(28980),
                            SelectedScale, (short)ConstantTable.GetInt32(28984));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(28988)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(28992)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(28996),
                            SelectedScale, (short)ConstantTable.GetInt32(29000));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(29004)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(29008)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29012),
                            SelectedScale, (short)ConstantTable.GetInt32(29016));
                }
            }
            else
            {
                // The else branch reads only two control bytes, from Table001 and Table005, the
                // same tables used by the first two control reads of the other branch.
                productInfo.AlertControl[ConstantTable.GetInt32(29020)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table001[ConstantTable.GetInt32(29024)] )];
                productInfo.AlertControl[ConstantTable.GetInt32(29028)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table005[ConstantTable.GetInt32(29032)])];
                // In this branch a delay is a single RawData element taken at one table offset,
                // not a reversed slice, so no byte reversal or ushort narrowing happens here.
                productInfo.AlertDelay[ConstantTable.GetInt32(29036)] = RawData[System.Convert.ToInt32(
                    tables.Table002[ConstantTable.GetInt32(29040)] )];
                productInfo.AlertDelay[ConstantTable.GetInt32(29044)] = RawData[
                    System.Convert.ToInt32( tables.Table006[ConstantTable.GetInt32(29048)] )];
                // Thresholds in this branch are decoded the same way as in the other branch, from
                // Table003 and Table007, each with its own divisor.
                productInfo.AlertThreshold[ConstantTable.GetInt32(29052)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(
                            ByteUtilities.ReverseBytes(
                                SliceBuffer(tables.Table003[ConstantTable.GetInt32(29056)],
                                    tables.Table003[ConstantTable.GetInt32(29060)], RawData))))) /
                    ConstantTable.GetDouble(29064);
                productInfo.AlertThreshold[ConstantTable.GetInt32(29072)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(
                            ByteUtilities.ReverseBytes(
                                SliceBuffer(tables.Table007[ConstantTable.GetInt32(29076)],
                                    tables.Table007[ConstantTable.GetInt32(29080)], RawData))))) /
                    ConstantTable.GetDouble(29084);

                // Only the two thresholds read in this branch are converted, under the same skip
                // test on SelectedScale.
                if ((int)SelectedScale != ConstantTable.GetInt32(29092))
                {
                    productInfo.AlertThreshold[ConstantTable.GetInt32(29096)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(29100)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29104),
                            SelectedScale, (short)ConstantTable.GetInt32(29108));
                    productInfo.AlertThreshold[ConstantTable.GetInt32(29112)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold[ConstantTable.GetInt32(29116)],
                            (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29120),
                            SelectedScale, (short)ConstantTable.GetInt32(29124));
                }
            }

            // The clamp runs after either branch. Its index goes from a start constant up to the
            // length that AlertControlArrayLength reports for AlertControl, stepping by another
            // constant, and each index clamps one delay and one threshold.
            for (int i = ConstantTable.GetInt32(29128);
                i < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl);
                i += ConstantTable.GetInt32(29156))
            {
                // A delay larger than MaxReadings minus a constant is cut to that value; with
                // MaxReadings 1000 and a subtracted value of 5, a delay of 1500 becomes 995. The
                // bound is cast to uint before the comparison, so if MaxReadings is below the
                // subtracted value, the bound wraps to a very large number and no delay is cut.
                if (productInfo.AlertDelay[i] > (uint)((int)productInfo.MaxReadings -
                    ConstantTable.GetInt32(29132)))
                {
                    productInfo.AlertDelay[i] =
                        (ushort)((int)productInfo.MaxReadings -
                         ConstantTable.GetInt32(29136));
                }

                //bracket the thresholds to case the units to match the units of device settings
                if (productInfo.AlertThreshold[i] > ScaleConversion.ConvertScale((int)UpperTempLimit,
                    (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29140),
                    SelectedScale,
                    (short)ConstantTable.GetInt32(29144)))
                {
                    //Limit the high alert threshold to the device maximum temperature
                    productInfo.AlertThreshold[i] = ScaleConversion.ConvertScale((int)UpperTempLimit,
                        (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29140),
                        SelectedScale,
                        (short)ConstantTable.GetInt32(29144));
                }
                // The low check runs after the high one, so if the converted lower limit ever
                // exceeded the converted upper limit, a value above the upper limit would end at
                // the lower limit. Each limit is cast to int and converted from a fixed source
                // scale into SelectedScale once for the comparison and again for the store.
                if (productInfo.AlertThreshold[i] < ScaleConversion.ConvertScale((int)LowerTempLimit,
                    (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29148),
                    SelectedScale,
                    (short)ConstantTable.GetInt32(29152)))
                {
                    //Limit the low alert threshold to the device minimum temperature
                    productInfo.AlertThreshold[i] = ScaleConversion.ConvertScale((int)LowerTempLimit,
                        (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(29148),
                        SelectedScale,
                        (short)ConstantTable.GetInt32(29152));
                }

            }
            // Second-sensor settings are read only when LogEntries has more entries than the
            // constant count. Otherwise the method ends after the first clamp loop, and
            // AlertControl2, AlertDelay2 and AlertThreshold2 are left untouched.
            if (LogEntries.Count > ConstantTable.GetInt32(29160))
            { // Handle second sensor alert
                // EnableDualSensors is called only on this path, and before any of the
                // second-sensor arrays is written.
                productInfo.EnableDualSensors();
                //Get alert settings from the loaded record split record 2

                productInfo.AlertControl2[ConstantTable.GetInt32(29164)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table023[ConstantTable.GetInt32(29168)] )];
                // As for the first sensor, each control is one raw element cast to ALERT_CONTROL.
                // The six second-sensor reads use Table023, Table027 and Table030 through
                // Table033.
                productInfo.AlertControl2[ConstantTable.GetInt32(29172)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table027[ConstantTable.GetInt32(29176)])];
                productInfo.AlertControl2[ConstantTable.GetInt32(29180)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table030[ConstantTable.GetInt32(29184)] )];
                productInfo.AlertControl2[ConstantTable.GetInt32(29188)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table031[ConstantTable.GetInt32(29192)] )];
                productInfo.AlertControl2[ConstantTable.GetInt32(29196)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table032[ConstantTable.GetInt32(29200)])];
                productInfo.AlertControl2[ConstantTable.GetInt32(29204)] =
                    (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)RawData[System.Convert.ToInt32(
                        tables.Table033[ConstantTable.GetInt32(29208)])];
                // Second-sensor delays always take the slice, reverse and ushort path, whatever
                // layout the Table020 flag chose for the first sensor.
                productInfo.AlertDelay2[ConstantTable.GetInt32(29212)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table024[ConstantTable.GetInt32(29216)],
                        tables.Table024[ConstantTable.GetInt32(29220)], RawData))));
                productInfo.AlertDelay2[ConstantTable.GetInt32(29224)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table028[ConstantTable.GetInt32(29228)],
                        tables.Table028[ConstantTable.GetInt32(29232)], RawData))));
                productInfo.AlertDelay2[ConstantTable.GetInt32(29236)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table034[ConstantTable.GetInt32(29240)],
                        tables.Table034[ConstantTable.GetInt32(29244)], RawData))));
                // The remaining delays come from Table035, Table036 and Table037, each bounded by
                // two entries of its own table.
                productInfo.AlertDelay2[ConstantTable.GetInt32(29248)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table035[ConstantTable.GetInt32(29252)],
                        tables.Table035[ConstantTable.GetInt32(29256)], RawData))));
                productInfo.AlertDelay2[ConstantTable.GetInt32(29260)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table036[ConstantTable.GetInt32(29264)],
                        tables.Table036[ConstantTable.GetInt32(29268)], RawData))));
                productInfo.AlertDelay2[ConstantTable.GetInt32(29272)] = (ushort)(ByteUtilities.BytesToUInt32(
                    ByteUtilities.ReverseBytes(SliceBuffer(
                        tables.Table037[ConstantTable.GetInt32(29276)],
                        tables.Table037[ConstantTable.GetInt32(29280)], RawData))));
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29284)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table025[ConstantTable.GetInt32(29288)],
                                tables.Table025[ConstantTable.GetInt32(29292)], RawData))))) /
                    ConstantTable.GetDouble(29296);
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29304)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table029[ConstantTable.GetInt32(29308)],
                                tables.Table029[ConstantTable.GetInt32(29312)], RawData))))) /
                    ConstantTable.GetDouble(29316);
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29324)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table038[ConstantTable.GetInt32(29328)],
                                tables.Table038[ConstantTable.GetInt32(29332)], RawData))))) /
                    ConstantTable.GetDouble(29336);
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29344)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table039[ConstantTable.GetInt32(29348)],
                                tables.Table039[ConstantTable.GetInt32(29352)], RawData))))) /
                    ConstantTable.GetDouble(29356);
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29364)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table040[ConstantTable.GetInt32(29368)],
                                tables.Table040[ConstantTable.GetInt32(29372)], RawData))))) /
                    ConstantTable.GetDouble(29376);
                productInfo.AlertThreshold2[ConstantTable.GetInt32(29384)] =
                    ScaleConversion.ToDoubleXor16(System.Convert.ToUInt16(
                        ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(
                            SliceBuffer(tables.Table041[ConstantTable.GetInt32(29388)],
                                tables.Table041[ConstantTable.GetInt32(29392)], RawData))))) /
                    ConstantTable.GetDouble(29396);

                // The second sensor's source scale is chosen from the SensorScale of one
                // LogEntries entry: one scale constant if it matches a compared value, another if
                // it does not. SensorScale2 then replaces the fixed source scale used for the
                // first sensor, both when converting the thresholds and when converting the limits
                // below.
                DraveFen.SDK.DraveFenIO.SENSOR_SCALE SensorScale2 = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)
                    ((int)LogEntries[ConstantTable.GetInt32(29404)].SensorScale ==
                     ConstantTable.GetInt32(29408)
                        ? ConstantTable.GetInt32(29416)
                        : ConstantTable.GetInt32(29412));
                // As for the first sensor, conversion is skipped when SelectedScale equals the
                // compared constant, and the thresholds stay as decoded.
                if ((int)SelectedScale != ConstantTable.GetInt32(29420))
                {
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29424)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29428)], SensorScale2, SelectedScale,
                            (short)ConstantTable.GetInt32(29432));
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29436)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29440)], SensorScale2, SelectedScale,
                            (short)ConstantTable.GetInt32(29444));
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29448)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29452)], SensorScale2,
                            SelectedScale,
                            (short)ConstantTable.GetInt32(29456));
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29460)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29464)], SensorScale2, SelectedScale,
                            (short)ConstantTable.GetInt32(29468));
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29472)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29476)], SensorScale2, SelectedScale,
                            (short)ConstantTable.GetInt32(29480));
                    productInfo.AlertThreshold2[ConstantTable.GetInt32(29484)] =
                        ScaleConversion.ConvertScale(
                            productInfo.AlertThreshold2[ConstantTable.GetInt32(29488)], SensorScale2, SelectedScale,
                            (short)ConstantTable.GetInt32(29492));
                }

                // The second sensor's upper limit is a fixed TEMP_LIMITS value when that log
                // entry's SensorScale matches a constant, and UpperTempLimit otherwise. Either way
                // it is reduced to int before ConvertScale sees it.
                int upperLimit2 = (int)((int)LogEntries[ConstantTable.GetInt32(29496)].SensorScale ==
                    ConstantTable.GetInt32(29500)
                        ? (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(29504)
                        : UpperTempLimit);
                // The lower limit is chosen the same way, between a fixed TEMP_LIMITS value and
                // LowerTempLimit, using the same log-entry test.
                int lowerLimit2 = (int)((int)LogEntries[ConstantTable.GetInt32(29508)].SensorScale ==
                    ConstantTable.GetInt32(29512)
                        ? (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt32(29516)
                        : LowerTempLimit);

                // This loop clamps the second-sensor arrays, but it takes its upper bound from the
                // length of AlertControl, not AlertControl2, with its own start and step
                // constants.
                for (int i = ConstantTable.GetInt32(29520);
                    i < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl);
                    i += ConstantTable.GetInt32(29540))
                {
                    // Delays are cut to MaxReadings minus a constant, with the same uint
                    // comparison and wrap behaviour as in the first loop.
                    if (productInfo.AlertDelay2[i] > (uint)((int)productInfo.MaxReadings -
                        ConstantTable.GetInt32(29524)))
                    {
                        productInfo.AlertDelay2[i] =
                            (ushort)((int)productInfo.MaxReadings -
                             ConstantTable.GetInt32(29528));
                    }

                    // A threshold above upperLimit2, converted from SensorScale2 into
                    // SelectedScale, is set to that converted limit; the same short constant is
                    // passed for both the check and the store.
                    if (productInfo.AlertThreshold2[i] > ScaleConversion.ConvertScale(upperLimit2,
                        SensorScale2,
                        SelectedScale,
                        (short)ConstantTable.GetInt32(29532)))
                    {
                        productInfo.AlertThreshold2[i] = ScaleConversion.ConvertScale(upperLimit2,
                            SensorScale2,
                            SelectedScale,
                            (short)ConstantTable.GetInt32(29532));
                    }
                    // A threshold below the converted lowerLimit2 is then raised to it. As in the
                    // first loop, the lower check wins if the two converted limits cross.
                    if (productInfo.AlertThreshold2[i] < ScaleConversion.ConvertScale(lowerLimit2,
                        SensorScale2,
                        SelectedScale,
                        (short)ConstantTable.GetInt32(29536)))
                    {
                        productInfo.AlertThreshold2[i] = ScaleConversion.ConvertScale(lowerLimit2,
                            SensorScale2,
                            SelectedScale,
                            (short)ConstantTable.GetInt32(29536));
                    }
                }
            }
        }
    }

}
