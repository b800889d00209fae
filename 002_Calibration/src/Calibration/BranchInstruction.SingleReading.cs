/*
 * Decodes one raw sensor word into a SensorReading that holds one value and one set of
 * READING_ATTRIBUTES flags. The raw word comes from the device buffers at the given offset, or
 * from rawOverride when that is non-zero. An extended-status path hands the word to
 * ScaleConversion.ProcessReading. The other path masks it to an ADC count, clamps the count, and
 * decodes it through one of several LogEntries methods chosen by FirmwareVersion and ExtendedFlag.
 * Status bits of the raw word and alert thresholds from productInfo then add further flags.
 * Everything depends on session state (FirmwareVersion, LogEntries, SelectedScale, ExtendedFlag)
 * being loaded before the call.
 */
using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// attributes arrives with flags the caller already knows and is only extended here, except
        /// in one branch that masks it. productInfo is passed by ref but only read. A rawOverride
        /// of 0 means "read from the buffer", so zero can never be used as an override word.
        /// </summary>
        internal virtual SensorReading DecodeReading(uint offset,
            READING_ATTRIBUTES attributes, ref ProductInfo productInfo,
            ushort rawOverride = 0)
        {
            var reading = new SensorReading();
            var rawWord = (ushort)ConstantTable.GetInt32(59020);
            var value = ConstantTable.GetDouble(59024);
            // The buffer path stamps the reading with the product's last reading time. The
            // override path stamps it with the current UTC time and stores the override's decimal
            // text in Comment.
            if (rawOverride == 0)
            {
                reading.TimeStamp = productInfo.LastReading;
                // For the firmware versions listed here, the word is read from ChannelTable with
                // its byte order reversed before conversion. Other versions read RawData in stored
                // order. Convert.ToUInt16 throws OverflowException if the assembled value exceeds
                // 65535, so the slice lengths taken from ConstantTable must stay small enough to
                // fit.
                if (FirmwareVersion == ConstantTable.GetInt32(59032) || (FirmwareVersion == ConstantTable.GetInt32(59036) || (FirmwareVersion == ConstantTable.GetInt32(59040) ||
                                                                (FirmwareVersion == ConstantTable.GetInt32(59044) || (FirmwareVersion == ConstantTable.GetInt32(59048) || FirmwareVersion == ConstantTable.GetInt32(59052))))))
                {
                    rawWord =
                        Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(offset, (uint)ConstantTable.GetInt32(59056), ChannelTable))));
                }
                else
                {
                    rawWord =
                        Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(offset, (uint)ConstantTable.GetInt32(59060), RawData)));
                }
            }
            else
            {
                reading.TimeStamp = DateTime.UtcNow;
                rawWord = rawOverride;
                reading.Comment = rawWord.ToString();
            }
            // In the extended-status path adc keeps this table default because that path never
            // masks the raw word into it. Later ADC-based alert comparisons for that path
            // therefore test this default, not the reading.
            var adc = (ushort)ConstantTable.GetInt32(59064);
            if (SupportsExtendedStatus())
            {
                var maskedAdc = Convert.ToUInt16(rawWord & ConstantTable.GetInt32(59068));
                var rawCount = ConstantTable.GetInt32(59072);
                // ProcessReading receives the masked word and may change attributes through the
                // ref parameter. It writes a count into rawCount, and that count is appended to
                // UsricRaw in place of the filtered count the other path records.
                value = ScaleConversion.ProcessReading(maskedAdc, ref attributes, SelectedScale, LogEntries[ConstantTable.GetInt32(59076)], ref rawCount);
                reading.UsricRaw.Add(rawCount);
                // Each bound flag is added either because the scaled value reaches the sensor's
                // alert limit (inclusive comparison) or because an input flag already signals that
                // condition.
                if (value >= productInfo.Sensors[ConstantTable.GetInt32(59080)].UpperAlert || attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59084)))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59088);
                }
                if (value <= productInfo.Sensors[ConstantTable.GetInt32(59092)].LowerAlert || attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59096)))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59100);
                }
            }
            else
            {
                // Older and newer firmware use different masks and upper limits. In both, an ADC
                // count of zero is treated as invalid, just like one above the limit.
                if (FirmwareVersion < ConstantTable.GetInt32(59104))
                {
                    adc = Convert.ToUInt16(rawWord & ConstantTable.GetInt32(59108));
                    if (adc > ConstantTable.GetInt32(59112) || adc == 0)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59116);
                    }
                }
                else
                {
                    adc = Convert.ToUInt16(rawWord & ConstantTable.GetInt32(59120));
                    if (adc > ConstantTable.GetInt32(59124) || adc == 0)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59128);
                    }
                    else if (FirmwareVersion == ConstantTable.GetInt32(59132) && RevisionMajor > ConstantTable.GetInt32(59136) || FirmwareVersion > ConstantTable.GetInt32(59140) && FirmwareVersion < ConstantTable.GetInt32(59144))
                    {
                        if ((LogEntries[ConstantTable.GetInt32(59148)].TableID & ConstantTable.GetInt32(59152)) > ConstantTable.GetInt32(59156))
                        {
                            if (adc > LogEntries[ConstantTable.GetInt32(59160)].UpperLimitADC)
                            {
                                attributes |= (READING_ATTRIBUTES)(ConstantTable.GetInt32(59164) | ConstantTable.GetInt32(59168));
                            }
                        }
                    }
                }
                // Clamping is skipped only when the firmware is one of the listed versions and the
                // masked ADC matches the given bit pattern; otherwise the count is pulled just
                // outside the log entry's ADC range. For example, with UpperLimitADC 4000 and a
                // table offset of 1, a count of 4100 becomes 4001. The sum is cast to ushort, so
                // it wraps if it passes 65535.
                if (FirmwareVersion != ConstantTable.GetInt32(59172) && (FirmwareVersion != ConstantTable.GetInt32(59176) && (FirmwareVersion != ConstantTable.GetInt32(59180) && (FirmwareVersion != ConstantTable.GetInt32(59184) && FirmwareVersion != ConstantTable.GetInt32(59188)))) || (adc & ConstantTable.GetInt32(59192)) != ConstantTable.GetInt32(59196))
                {
                    if (adc > LogEntries[ConstantTable.GetInt32(59200)].UpperLimitADC)
                    {
                        adc = (ushort)(LogEntries[ConstantTable.GetInt32(59204)].UpperLimitADC + ConstantTable.GetInt32(59208));
                    }
                    if (adc < LogEntries[ConstantTable.GetInt32(59212)].LowerLimitADC)
                    {
                        adc = (ushort)(LogEntries[ConstantTable.GetInt32(59216)].LowerLimitADC - ConstantTable.GetInt32(59220));
                    }
                }
                // The decoder depends on firmware and ExtendedFlag: DecodeRounded, DecodeFiltered
                // or DecodeValue of a log entry. Branches that see a given input flag or bit
                // pattern substitute a fixed table value instead of decoding.
                if (FirmwareVersion == ConstantTable.GetInt32(59224) && !ExtendedFlag)
                {
                    if (attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59228)))
                    {
                        value = ConstantTable.GetDouble(59232);
                    }
                    else
                    {
                        value = LogEntries[ConstantTable.GetInt32(59240)].DecodeRounded(adc, SelectedScale);
                    }
                }
                else if (FirmwareVersion == ConstantTable.GetInt32(59244) || (FirmwareVersion == ConstantTable.GetInt32(59248) || (FirmwareVersion == ConstantTable.GetInt32(59252) || (FirmwareVersion == ConstantTable.GetInt32(59256) || (FirmwareVersion == ConstantTable.GetInt32(59260) || FirmwareVersion == ConstantTable.GetInt32(59264))))))
                {
                    if (attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59268)))
                    {
                        value = ConstantTable.GetDouble(59272);
                    }
                    else if ((adc & ConstantTable.GetInt32(59280)) == ConstantTable.GetInt32(59284))
                    {
                        value = ConstantTable.GetDouble(59288);
                        // Two flags are added and then the whole flag set is ANDed with a table
                        // mask. This clears any input flags outside that mask, including ones the
                        // caller passed in.
                        attributes |= (READING_ATTRIBUTES)(ConstantTable.GetInt32(59296) | ConstantTable.GetInt32(59300));
                        var maskedAttributes = (int)attributes & ConstantTable.GetInt32(59304);
                        attributes = (READING_ATTRIBUTES)maskedAttributes;
                    }
                    else if (!ExtendedFlag)
                    {
                        value = LogEntries[ConstantTable.GetInt32(59308)].DecodeFiltered(adc, SelectedScale, ConstantTable.GetInt32(59312) != 0);
                    }
                    else
                    {
                        value = LogEntries[ConstantTable.GetInt32(59316)].DecodeValue(adc, SelectedScale);
                    }
                    // For these firmware versions a filtered count is always recorded in UsricRaw,
                    // even when value came from a fixed constant or from DecodeValue. Math.Round
                    // uses its default to-even midpoint rule here.
                    reading.UsricRaw.Add((int)Math.Round(LogEntries[ConstantTable.GetInt32(59320)].DecodeFiltered(adc, SelectedScale, ConstantTable.GetInt32(59324) != 0)));
                }
                else if (FirmwareVersion == ConstantTable.GetInt32(59328))
                {
                    if ((adc & ConstantTable.GetInt32(59332)) == ConstantTable.GetInt32(59336))
                    {
                        value = ConstantTable.GetDouble(59340);
                        attributes |= (READING_ATTRIBUTES)(ConstantTable.GetInt32(59348) | ConstantTable.GetInt32(59352));
                    }
                    else
                    {
                        value = LogEntries[ConstantTable.GetInt32(59356)].DecodeValue(adc, SelectedScale);
                    }
                }
                else
                {
                    value = LogEntries[ConstantTable.GetInt32(59360)].DecodeValue(adc, SelectedScale);
                }
                // An override reading returns here in the non-extended path, so it skips the
                // status-bit and alert checks below. In the extended-status path an override still
                // runs them.
                if (rawOverride != 0)
                {
                    reading.Reading.Add(value);
                    reading.ReadingAttributes.Add(attributes);
                    return reading;
                }
            }
            // One firmware version tests three bits of the raw word, each adding its own flag.
            // Every other version runs its own checks only when the raw word differs from a table
            // sentinel.
            if (FirmwareVersion == ConstantTable.GetInt32(59364))
            {
                if ((rawWord & ConstantTable.GetInt32(59368)) > ConstantTable.GetInt32(59372))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59376);
                }
                if ((rawWord & ConstantTable.GetInt32(59380)) > ConstantTable.GetInt32(59384))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59388);
                }
                if ((rawWord & ConstantTable.GetInt32(59392)) > ConstantTable.GetInt32(59396))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59400);
                }
            }
            else if (rawWord != ConstantTable.GetInt32(59404))
            {
                if (FirmwareVersion >= ConstantTable.GetInt32(59408) && FirmwareVersion < ConstantTable.GetInt32(59412) || (FirmwareVersion == ConstantTable.GetInt32(59416) || FirmwareVersion == ConstantTable.GetInt32(59420)))
                {
                    // The flag is not added when the input attributes already carry the checked
                    // flag, so one condition is never reported twice.
                    if (!attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59424)) && (rawWord & ConstantTable.GetInt32(59428)) > ConstantTable.GetInt32(59432))
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59436);
                    }
                }
                if (FirmwareVersion == ConstantTable.GetInt32(59440) || (FirmwareVersion == ConstantTable.GetInt32(59444) || (FirmwareVersion == ConstantTable.GetInt32(59448) || (FirmwareVersion == ConstantTable.GetInt32(59452) || FirmwareVersion == ConstantTable.GetInt32(59456)))))
                {
                    if ((rawWord & ConstantTable.GetInt32(59460)) > ConstantTable.GetInt32(59464))
                    {
                        // When the bit is set, the flag chosen depends on the firmware.
                        // MinMaxControl decides it for one version with a qualifying
                        // FormatVersion, productInfo.DAControl decides it for the other listed
                        // versions, and the rest get one fixed flag.
                        if (FirmwareVersion == ConstantTable.GetInt32(59468) && FormatVersion > ConstantTable.GetInt32(59472) && FormatVersion != ConstantTable.GetInt32(59476))
                        {
                            if (!MinMaxControl.HasFlag((LevelKind)ConstantTable.GetInt32(59480)))
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59484);
                            }
                            else
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59488);
                            }
                        }
                        else if (FirmwareVersion == ConstantTable.GetInt32(59492))
                        {
                            if (productInfo.DAControl.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(59496)))
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59500);
                            }
                            else
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59504);
                            }
                        }
                        else if (FirmwareVersion == ConstantTable.GetInt32(59508) || (FirmwareVersion == ConstantTable.GetInt32(59512) || FirmwareVersion == ConstantTable.GetInt32(59516)))
                        {
                            if (productInfo.DAControl.HasFlag((DACONTROL_FLAGS)ConstantTable.GetInt32(59520)))
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59524);
                            }
                            else
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59528);
                            }
                        }
                        else
                        {
                            attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59532);
                        }
                    }
                }
                if ((rawWord & ConstantTable.GetInt32(59536)) > ConstantTable.GetInt32(59540))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59544);
                }
                if ((rawWord & ConstantTable.GetInt32(59548)) > ConstantTable.GetInt32(59552))
                {
                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59556);
                }
            }
            // Alert evaluation runs only when the given flag is absent. Older firmware compares
            // the ADC count against the log entry's alert ADC values. Extended devices walk the
            // per-entry alert table, and all others compare the scaled value with the sensor's
            // alert limits.
            if (!attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59560)))
            {
                if (FirmwareVersion < ConstantTable.GetInt32(59564))
                {
                    if (adc <= LogEntries[ConstantTable.GetInt32(59568)].UpperAlertADC)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59572);
                    }
                    if (adc >= LogEntries[ConstantTable.GetInt32(59576)].LowerAlertADC)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59580);
                    }
                }
                else if (ByteUtilities.IsExtendedDevice(DeviceID))
                {
                    var index = ConstantTable.GetInt32(59584);
                    // The loop runs over every AlertControl entry that GetLength reports,
                    // advancing by a table step. One control bit picks the direction: the ">=
                    // threshold" test when set, "<= threshold" otherwise. A crossing adds a flag
                    // only when that entry also carries the matching enable bit.
                    while (index < (int)AlertControlArrayLength.GetLength(productInfo.AlertControl))
                    {
                        if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(59588)))
                        {
                            if (value >= productInfo.AlertThreshold[index])
                            {
                                if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(59592)))
                                {
                                    attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59596);
                                }
                            }
                        }
                        else if (value <= productInfo.AlertThreshold[index])
                        {
                            if (productInfo.AlertControl[index].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(59600)))
                            {
                                attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59604);
                            }
                        }
                        index += ConstantTable.GetInt32(59608);
                    }
                }
                else
                {
                    if (value >= productInfo.Sensors[ConstantTable.GetInt32(59612)].UpperAlert)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59616);
                    }
                    if (value <= productInfo.Sensors[ConstantTable.GetInt32(59620)].LowerAlert)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59624);
                    }
                }
                if (!SupportsExtendedStatus())
                {
                    // The alert flags are already decided by this point, so this only changes the
                    // reported number. When the value, rounded to the table's digit count, equals
                    // an alert limit exactly and the given flag is absent, the limit minus (or,
                    // below, plus) a table constant is reported instead.
                    if (Math.Round(value, ConstantTable.GetInt32(59628)) == productInfo.Sensors[ConstantTable.GetInt32(59632)].UpperAlert)
                    {
                        if (!attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59636)))
                        {
                            value = productInfo.Sensors[ConstantTable.GetInt32(59640)].UpperAlert -
                                    ConstantTable.GetDouble(59644);
                        }
                    }
                    if (Math.Round(value, ConstantTable.GetInt32(59652)) == productInfo.Sensors[ConstantTable.GetInt32(59656)].LowerAlert)
                    {
                        if (!attributes.HasFlag((READING_ATTRIBUTES)ConstantTable.GetInt32(59660)))
                        {
                            value = productInfo.Sensors[ConstantTable.GetInt32(59664)].LowerAlert +
                                    ConstantTable.GetDouble(59668);
                        }
                    }
                    // These limit flags compare the ADC count after clamping, so a clamped count
                    // of UpperLimitADC plus the offset still registers as above the limit.
                    if (adc > LogEntries[ConstantTable.GetInt32(59676)].UpperLimitADC)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59680);
                    }
                    if (adc < LogEntries[ConstantTable.GetInt32(59684)].LowerLimitADC)
                    {
                        attributes |= (READING_ATTRIBUTES)ConstantTable.GetInt32(59688);
                    }
                }
            }
            // Each call yields exactly one value and one attribute set. For the extended-status
            // path, UsricRaw also holds the count from ProcessReading.
            reading.Reading.Add(value);
            reading.ReadingAttributes.Add(attributes);
            return reading;
        }
    }
}
