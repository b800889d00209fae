/*
 * Clamps the alert delays and thresholds held in a ProductInfo, then encodes them into the byte
 * tables of a TableInitializer when a log is opened. A first loop limits delays against
 * MaxReadings and thresholds against the class's upper and lower temperature limits converted into
 * SelectedScale, writing the clamped values back into productInfo. A byte in Table020 then picks
 * one of two layouts. The wide layout also merges masked control bits from the handle's product
 * and writes six control, delay and threshold slots. The narrow layout writes two slots with
 * one-byte delays. When productInfo lists enough sensors, the second-sensor arrays are clamped and
 * written the same way, and UpdateCalibratedOnDate runs last.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Indexes, offsets, scales, flags and factors below come from ConstantTable slots rather
        /// than literals, so each step's effect depends on those table contents. The productInfo
        /// arrays are changed in place before they are encoded, so the caller's productInfo keeps
        /// the clamped values afterwards.
        /// </summary>
        protected override void OnLogOpened(TableInitializer tables, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // Mask that selects which control bits are copied from handle.Product into
            // productInfo. It is read once here and reused for both the first sensor's and the
            // second sensor's control arrays.
            ALERT_CONTROL controlMask = (ALERT_CONTROL)ConstantTable.GetInt32(27476);
            // Start index for the clamping loop. The bound is the length AlertControlArrayLength
            // reports for AlertControl, so AlertDelay and AlertThreshold must hold at least that
            // many entries or the indexing fails.
            int index = ConstantTable.GetInt32(27480);
            while (index < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl))
            {
                // With MaxReadings M, a delay above M minus one table offset is replaced by M
                // minus a second, separately read offset, so the compared and assigned bounds need
                // not match. If M minus the offset is negative, the unchecked cast to uint wraps
                // it to a very large value and no delay is clamped.
                if (productInfo.AlertDelay[index] > (uint)((int)productInfo.MaxReadings - ConstantTable.GetInt32(27484)))
                {
                    // The (ushort) cast keeps only the low 16 bits, so the stored delay is M minus
                    // the offset modulo 65536.
                    productInfo.AlertDelay[index] = (ushort)((int)productInfo.MaxReadings - ConstantTable.GetInt32(27488));
                }

                // UpperTempLimit is converted from a table-given scale into SelectedScale with a
                // table-given short argument. A larger threshold is replaced by that converted
                // limit cast to int, and the conversion is repeated for the assignment rather than
                // reused.
                if (productInfo.AlertThreshold[index] > (ScaleConversion.ConvertScale((int)UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(27492), SelectedScale, (short)ConstantTable.GetInt32(27496))))
                {
                    productInfo.AlertThreshold[index] = (int)(ScaleConversion.ConvertScale((int)UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(27500), SelectedScale, (short)ConstantTable.GetInt32(27504)));
                }

                // Mirrors the upper clamp with LowerTempLimit. Because it runs second, a lower
                // limit that converted above the upper one would leave the threshold at the lower
                // limit.
                if (productInfo.AlertThreshold[index] < (ScaleConversion.ConvertScale((int)LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(27508), SelectedScale, (short)ConstantTable.GetInt32(27512))))
                {
                    productInfo.AlertThreshold[index] = (int)(ScaleConversion.ConvertScale((int)LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetInt32(27516), SelectedScale, (short)ConstantTable.GetInt32(27520)));
                }

                // Advances by a table-given step toward the AlertControl length.
                index += ConstantTable.GetInt32(27524);
            }

            // A nonzero byte at a table index of Table020 chooses the six-slot layout with
            // two-byte delays, and zero chooses the two-slot layout with one-byte delays. Table020
            // is also written in the six-slot branch, so this test sees whatever that slot held
            // before this call's writes.
            if (tables.Table020[ConstantTable.GetInt32(27528)] != 0x00)
            {
                // Uses the same length bound as the clamp loop, so handle.Product.AlertControl
                // must hold at least as many entries as productInfo.AlertControl.
                for (int controlIndex = ConstantTable.GetInt32(27532); controlIndex < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl); controlIndex += ConstantTable.GetInt32(27536))
                {
                    // Bits are only ORed in, never cleared. Were the mask 0x04, a requested 0x01
                    // and a device value 0x05 would give 0x01 | (0x05 & 0x04) = 0x05.
                    productInfo.AlertControl[controlIndex] |= (ALERT_CONTROL)(handle.Product.AlertControl[controlIndex] & controlMask);
                }

                // Each control value is narrowed to its low byte by the (byte) cast and stored in
                // one of six tables. The paired table indexes decide which AlertControl entry
                // feeds which table.
                SetByte(tables.Table001[ConstantTable.GetInt32(27540)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27544)]);
                SetByte(tables.Table005[ConstantTable.GetInt32(27548)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27552)]);
                SetByte(tables.Table009[ConstantTable.GetInt32(27556)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27560)]);
                SetByte(tables.Table013[ConstantTable.GetInt32(27564)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27568)]);
                SetByte(tables.Table017[ConstantTable.GetInt32(27572)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27576)]);
                SetByte(tables.Table020[ConstantTable.GetInt32(27580)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27584)]);
                // Delays take two bytes. UShortToBytes turns the ushort into bytes, with a flag
                // taken from whether a table value is nonzero. ReverseBytes flips their order
                // before WriteBytes stores them at the table index. The same pattern repeats for
                // all six delay tables.
                WriteBytes(tables.Table002[ConstantTable.GetInt32(27588)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27592)],
                                                                              ConstantTable.GetInt32(27596) != 0
                                                                        )));
                WriteBytes(tables.Table006[ConstantTable.GetInt32(27600)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27604)],
                                                                              ConstantTable.GetInt32(27608) != 0
                                                                        )));
                WriteBytes(tables.Table010[ConstantTable.GetInt32(27612)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27616)],
                                                                              ConstantTable.GetInt32(27620) != 0
                                                                        )));

                WriteBytes(tables.Table014[ConstantTable.GetInt32(27624)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27628)],
                                                                              ConstantTable.GetInt32(27632) != 0
                                                                        )));

                WriteBytes(tables.Table018[ConstantTable.GetInt32(27636)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27640)],
                                                                              ConstantTable.GetInt32(27644) != 0
                                                                        )));

                WriteBytes(tables.Table021[ConstantTable.GetInt32(27648)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay[ConstantTable.GetInt32(27652)],
                                                                              ConstantTable.GetInt32(27656) != 0
                                                                        )));

                {
                    // The stored threshold is converted from SelectedScale into a table-given
                    // scale, multiplied by a table factor, truncated toward zero by the (short)
                    // cast, and passed through ShortToUShort. A product of 123.9 becomes 123, and
                    // -123.9 becomes -123. The scaled value must lie within the short range.
                    ushort thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27660)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27664), (short)ConstantTable.GetInt32(27668)) * ConstantTable.GetDouble(27672)));

                    // The four thresholds in this block and the two in the next follow the same
                    // convert, scale, truncate, reverse and write sequence. They differ only in
                    // the table slots they read.
                    WriteBytes(tables.Table003[ConstantTable.GetInt32(27680)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27684) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27688)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27692), (short)ConstantTable.GetInt32(27696)) * ConstantTable.GetDouble(27700)));

                    WriteBytes(tables.Table007[ConstantTable.GetInt32(27708)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27712) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27716)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27720), (short)ConstantTable.GetInt32(27724)) * ConstantTable.GetDouble(27728)));

                    WriteBytes(tables.Table011[ConstantTable.GetInt32(27736)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27740) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27744)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27748), (short)ConstantTable.GetInt32(27752)) * ConstantTable.GetDouble(27756)));

                    WriteBytes(tables.Table015[ConstantTable.GetInt32(27764)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27768) != 0
                                                                            )));
                }
                {
                    // Handles the remaining two threshold tables, Table019 and Table022, with its
                    // own thresholdValue local scoped by the braces.
                    ushort thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27772)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27776), (short)ConstantTable.GetInt32(27780)) * ConstantTable.GetDouble(27784)));

                    WriteBytes(tables.Table019[ConstantTable.GetInt32(27792)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27796) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27800)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27804), (short)ConstantTable.GetInt32(27808)) * ConstantTable.GetDouble(27812)));

                    WriteBytes(tables.Table022[ConstantTable.GetInt32(27820)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(27824) != 0
                                                                            )));
                }

            }
            else
            {
                // Only two control bytes are written here. Unlike the wide branch, no bits from
                // handle.Product are merged into AlertControl first.
                SetByte(tables.Table001[ConstantTable.GetInt32(27828)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27832)]);
                SetByte(tables.Table005[ConstantTable.GetInt32(27836)], (byte)productInfo.AlertControl[ConstantTable.GetInt32(27840)]);

                // Delays take one byte each, and the (byte) cast keeps the low 8 bits, so a delay
                // of 300 would be written as 44.
                try
                {
                    SetByte(tables.Table002[ConstantTable.GetInt32(27844)], (byte)productInfo.AlertDelay[ConstantTable.GetInt32(27848)]);
                    SetByte(tables.Table006[ConstantTable.GetInt32(27852)], (byte)productInfo.AlertDelay[ConstantTable.GetInt32(27856)]);
                }
                catch
                {
                    // If either read or write above throws, both delay slots are overwritten with
                    // table-given bytes, even when the first SetByte had already succeeded. The
                    // exception is not rethrown.
                    SetByte(tables.Table002[ConstantTable.GetInt32(27860)], (byte)ConstantTable.GetInt32(27864));
                    SetByte(tables.Table006[ConstantTable.GetInt32(27868)], (byte)ConstantTable.GetInt32(27872));
                }

                // Both thresholds, picked by table indexes, are computed before either is written.
                // Each is converted from SelectedScale to a table-given scale, scaled by a table
                // factor and truncated to short, as in the wide branch.
                ushort upperValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27876)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27880), (short)ConstantTable.GetInt32(27884)) * ConstantTable.GetDouble(27888)));
                ushort lowerValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold[ConstantTable.GetInt32(27896)], SelectedScale, (SENSOR_SCALE)ConstantTable.GetInt32(27900), (short)ConstantTable.GetInt32(27904)) * ConstantTable.GetDouble(27908)));

                WriteBytes(tables.Table003[ConstantTable.GetInt32(27916)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              upperValue,
                                                                              ConstantTable.GetInt32(27920) != 0
                                                                        )));
                WriteBytes(tables.Table007[ConstantTable.GetInt32(27924)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              lowerValue,
                                                                              ConstantTable.GetInt32(27928) != 0
                                                                        )));
            }

            // The second-sensor block runs only when productInfo.Sensors has more entries than a
            // table-given count. The Sensors lookups below use table indexes, which must stay
            // below Sensors.Count.
            if (productInfo.Sensors.Count > ConstantTable.GetInt32(27932))
            {
                // When the selected sensor's MeasurementUnits equal a table value, a TEMP_LIMITS
                // value from the table replaces UpperTempLimit. The lower limit is chosen the same
                // way against LowerTempLimit, and both are computed once, before the loop.
                int upperLimit = (int)(((int)productInfo.Sensors[ConstantTable.GetInt32(27936)].MeasurementUnits == ConstantTable.GetInt32(27940)) ? (TEMP_LIMITS)ConstantTable.GetInt32(27944) : UpperTempLimit);
                int lowerLimit = (int)(((int)productInfo.Sensors[ConstantTable.GetInt32(27948)].MeasurementUnits == ConstantTable.GetInt32(27952)) ? (TEMP_LIMITS)ConstantTable.GetInt32(27956) : LowerTempLimit);
                // Walks AlertControl2 with a table-given start and step, merging control bits and
                // clamping the delay and threshold at each visited index. AlertDelay2,
                // AlertThreshold2 and handle.Product.AlertControl2 must therefore be at least as
                // long.
                for (int sensorIndex = ConstantTable.GetInt32(27960); sensorIndex < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl2); sensorIndex += ConstantTable.GetInt32(28028))
                {
                    // Same masked OR as for the first sensor, using the controlMask read at the
                    // top.
                    productInfo.AlertControl2[sensorIndex] |= (ALERT_CONTROL)(handle.Product.AlertControl2[sensorIndex] & controlMask);
                    // Same delay clamp as for the first sensor, with its own pair of MaxReadings
                    // offsets and the same wrap on a negative difference.
                    if (productInfo.AlertDelay2[sensorIndex] > (uint)((int)productInfo.MaxReadings - ConstantTable.GetInt32(27964)))
                    {
                        productInfo.AlertDelay2[sensorIndex] = (ushort)((int)productInfo.MaxReadings - ConstantTable.GetInt32(27968));
                    }

                    // The units test picks a sensor by a table index rather than by sensorIndex,
                    // so it does not depend on sensorIndex.
                    if ((int)productInfo.Sensors[ConstantTable.GetInt32(27972)].MeasurementUnits == ConstantTable.GetInt32(27976))
                    {
                        // For matching units, the threshold is held between two doubles from the
                        // table, with no scale conversion. The replacement values come from slots
                        // separate from the comparison bounds.
                        if (productInfo.AlertThreshold2[sensorIndex] > ConstantTable.GetDouble(27980))
                        {
                            productInfo.AlertThreshold2[sensorIndex] = ConstantTable.GetDouble(27988);
                        }

                        if (productInfo.AlertThreshold2[sensorIndex] < ConstantTable.GetDouble(27996))
                        {
                            productInfo.AlertThreshold2[sensorIndex] = ConstantTable.GetDouble(28004);
                        }
                    }
                    else
                    {
                        // Otherwise upperLimit and lowerLimit, chosen before the loop, are
                        // converted into SelectedScale and used as bounds. The assignments
                        // truncate the converted value to int, as in the first sensor's clamp.
                        if (productInfo.AlertThreshold2[sensorIndex] > (ScaleConversion.ConvertScale(upperLimit, (SENSOR_SCALE)ConstantTable.GetInt32(28012), SelectedScale, (short)ConstantTable.GetInt32(28016))))
                        {
                            productInfo.AlertThreshold2[sensorIndex] = (int)ScaleConversion.ConvertScale(upperLimit, (SENSOR_SCALE)ConstantTable.GetInt32(28012), SelectedScale, (short)ConstantTable.GetInt32(28016));
                        }

                        if (productInfo.AlertThreshold2[sensorIndex] < (ScaleConversion.ConvertScale(lowerLimit, (SENSOR_SCALE)ConstantTable.GetInt32(28020), SelectedScale, (short)ConstantTable.GetInt32(28024))))
                        {
                            productInfo.AlertThreshold2[sensorIndex] = (int)ScaleConversion.ConvertScale(lowerLimit, (SENSOR_SCALE)ConstantTable.GetInt32(28020), SelectedScale, (short)ConstantTable.GetInt32(28024));
                        }
                    }
                }

                // Second-sensor control bytes go to six tables, the last four being the
                // Sensor2ControlTable fields, each narrowed to its low byte.
                SetByte(tables.Table023[ConstantTable.GetInt32(28032)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28036)]);
                SetByte(tables.Table027[ConstantTable.GetInt32(28040)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28044)]);
                SetByte(tables.Sensor2ControlTable3[ConstantTable.GetInt32(28048)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28052)]);
                SetByte(tables.Sensor2ControlTable4[ConstantTable.GetInt32(28056)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28060)]);
                SetByte(tables.Sensor2ControlTable5[ConstantTable.GetInt32(28064)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28068)]);
                SetByte(tables.Sensor2ControlTable6[ConstantTable.GetInt32(28072)], (byte)productInfo.AlertControl2[ConstantTable.GetInt32(28076)]);
                // Second-sensor delays always use the two-byte reversed encoding of the wide
                // first-sensor layout. The Table020 switch does not apply here.
                WriteBytes(tables.Table024[ConstantTable.GetInt32(28080)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28084)],
                                                                              ConstantTable.GetInt32(28088) != 0
                                                                        )));
                WriteBytes(tables.Table028[ConstantTable.GetInt32(28092)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28096)],
                                                                              ConstantTable.GetInt32(28100) != 0
                                                                        )));
                WriteBytes(tables.Sensor2DelayTable3[ConstantTable.GetInt32(28104)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28108)],
                                                                              ConstantTable.GetInt32(28112) != 0
                                                                        )));

                WriteBytes(tables.Sensor2DelayTable4[ConstantTable.GetInt32(28116)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28120)],
                                                                              ConstantTable.GetInt32(28124) != 0
                                                                        )));

                WriteBytes(tables.Sensor2DelayTable5[ConstantTable.GetInt32(28128)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28132)],
                                                                              ConstantTable.GetInt32(28136) != 0
                                                                        )));

                WriteBytes(tables.Sensor2DelayTable6[ConstantTable.GetInt32(28140)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                              productInfo.AlertDelay2[ConstantTable.GetInt32(28144)],
                                                                              ConstantTable.GetInt32(28148) != 0
                                                                        )));



                // Source scale for encoding the second sensor's thresholds. It is SelectedScale
                // unless the selected sensor's units match a table value, in which case a
                // table-given scale is used instead.
                SENSOR_SCALE sensor2Scale = SelectedScale;
                if ((int)productInfo.Sensors[ConstantTable.GetInt32(28152)].MeasurementUnits == ConstantTable.GetInt32(28156))
                {
                    sensor2Scale = (SENSOR_SCALE)ConstantTable.GetInt32(28160);
                }

                {
                    // Six thresholds are converted from sensor2Scale to a table-given scale,
                    // multiplied by a table factor, truncated by the (short) cast, passed through
                    // ShortToUShort and written reversed. thresholdValue is reused between writes,
                    // so each conversion must come just before its own write.
                    ushort thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28164)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28168), (short)ConstantTable.GetInt32(28172)) * ConstantTable.GetDouble(28176)));

                    WriteBytes(tables.Table025[ConstantTable.GetInt32(28184)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28188) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28192)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28196), (short)ConstantTable.GetInt32(28200)) * ConstantTable.GetDouble(28204)));

                    WriteBytes(tables.Table029[ConstantTable.GetInt32(28212)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28216) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28220)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28224), (short)ConstantTable.GetInt32(28228)) * ConstantTable.GetDouble(28232)));

                    WriteBytes(tables.Sensor2ThresholdTable3[ConstantTable.GetInt32(28240)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28244) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28248)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28252), (short)ConstantTable.GetInt32(28256)) * ConstantTable.GetDouble(28260)));

                    WriteBytes(tables.Sensor2ThresholdTable4[ConstantTable.GetInt32(28268)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28272) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28276)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28280), (short)ConstantTable.GetInt32(28284)) * ConstantTable.GetDouble(28288)));

                    WriteBytes(tables.Sensor2ThresholdTable5[ConstantTable.GetInt32(28296)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28300) != 0
                                                                            )));

                    thresholdValue = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(productInfo.AlertThreshold2[ConstantTable.GetInt32(28304)], sensor2Scale, (SENSOR_SCALE)ConstantTable.GetInt32(28308), (short)ConstantTable.GetInt32(28312)) * ConstantTable.GetDouble(28316)));

                    WriteBytes(tables.Sensor2ThresholdTable6[ConstantTable.GetInt32(28324)], ByteUtilities.ReverseBytes(ByteUtilities.UShortToBytes(
                                                                                  thresholdValue,
                                                                                  ConstantTable.GetInt32(28328) != 0
                                                                            )));
                }

            }

            // Reached under both layouts and whether or not the second-sensor block ran, after all
            // table writes. Its flag comes from whether a table value is nonzero.
            UpdateCalibratedOnDate(tables, productInfo, ConstantTable.GetInt32(28332) != 0);
        }
    }
}
