/*
 * GetLoggerConfig builds a new DataTable of configuration text for a device. The text comes from
 * DraveFenInfo, the firmware and tab members, and localized strings looked up in
 * InternalConstants.ResM. It first defines the columns and then picks one of two row layouts from
 * the device type and extra flags. In the first layout a counted loop adds one row per index: the
 * first row holds product, serial, start-mode and start-count text, and every later row holds
 * profile, duration-limit and log-interval text. In the second layout each loop index fills its
 * own cells based on sensor decimal points, consecutive alert delay, sensor and alert-control
 * flags, device model and firmware thresholds. Some of those rows are then left out depending on
 * firmware. Each call reads the current state and returns a freshly built table.
 */
using System.ComponentModel;
using System.Data;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// The Select DataObjectMethod attribute from System.ComponentModel marks this method as a
        /// select method for data-source tooling. It takes no arguments. Everything it writes comes
        /// from instance members (DraveFenInfo, firmware, tab) and resource lookups.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetLoggerConfig()
        {
            DataTable configTable = NewEmptyDataTable.CreateTable();
            // Five columns are added in this order. The first goes through TableColumnAdder with
            // no explicit type, and the other four get the type resolved from StringHandle. All
            // later cells are addressed by integer positions from ConstantTable, so those
            // positions refer to the order set here.
            TableColumnAdder.AddColumn(configTable, StringResources.GetString(166515));
            DataColumnsAddWithType.AddColumn(DataTableColumnsGetter.GetColumns(configTable), StringResources.GetString(167329), TypeResolver.Resolve(StringHandle.GetTypeHandle()));
            DataColumnsAddWithType.AddColumn(DataTableColumnsGetter.GetColumns(configTable), StringResources.GetString(167352), TypeResolver.Resolve(StringHandle.GetTypeHandle()));
            DataColumnsAddWithType.AddColumn(DataTableColumnsGetter.GetColumns(configTable), StringResources.GetString(167373), TypeResolver.Resolve(StringHandle.GetTypeHandle()));
            DataColumnsAddWithType.AddColumn(DataTableColumnsGetter.GetColumns(configTable), StringResources.GetString(167392), TypeResolver.Resolve(StringHandle.GetTypeHandle()));

            // The first layout is used when the device type matches DeviceTypeIsContinuous.
            // Because of the ||, the extra-flags check is read only when the type test fails, and
            // the first layout is also used if those flags contain the ConstantTable flag. Every
            // other device goes to the second layout.
            if (DeviceTypeIsContinuous.IsMatch(DeviceTypeReader.GetDeviceType(DraveFenInfo)) || EnumFlagChecker.HasFlag(ProductInfoExtraFlagsGetter.GetFlags(DraveFenInfo), (DraveFenIO.EXTRA_FLAGS)ConstantTable.GetEnumValue(162348)))
            {
                // The start, bound and step all come from ConstantTable, but the body compares i
                // with the literal 0. The first-row block therefore runs only if the loop actually
                // reaches 0, and every other index takes the else block. Each iteration adds its
                // row, so the row count equals the iteration count.
                for (int i = ConstantTable.GetEnumValue(162352); i < ConstantTable.GetEnumValue(162492); i += ConstantTable.GetEnumValue(162488))
                {
                    // Each row is created from configTable so it carries the five columns. It
                    // reaches the table only through the AddRow call at the end of the iteration.
                    DataRow row = RowFactory.NewRow(configTable);

                    if (i == 0)
                    {
                        // The cell text is joined in this order: tab, the localized label,
                        // resource string 17924, and the product name from
                        // ProductInfoProductIdGetter.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162356), StringConcatFour.Join(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(42727)), StringResources.GetString(17924), ProductInfoProductIdGetter.GetProductName(DraveFenInfo)));
                        // The serial-number cell follows the same label, 17924, value pattern. The
                        // next cell has only the label and 17924, with no value appended.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162360), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167173)), StringResources.GetString(17924), ProductInfoSerialNumberGetter.Get(DraveFenInfo)));
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162364), StringConcatTwo.Format(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167210)), StringResources.GetString(17924)));

                        // The start-mode text is chosen in order, and only the first match writes.
                        // The order is: start method equal to a constant; else start delay above a
                        // constant; else start delay exactly 0; else a composed delay text.
                        if (ProductInfoStartMethodGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(162368))
                        {
                            // This reads whatever the getter returns for the cell at one index and
                            // writes it, followed by a localized text, to the cell at another
                            // index. If the getter returns null, currentText stays null and null
                            // is passed as the first piece to StringConcatTwo.Format.
                            object current = DataRowColumnValueGetter.GetValue(row, ConstantTable.GetEnumValue(162376));
                            string currentText = current == null ? null : ConvertObjectToString.GetExceptionText(current);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162372), StringConcatTwo.Format(currentText, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(32096))));
                        }
                        else if (ProductInfoStartDelayGetter.Get(DraveFenInfo) > ConstantTable.GetEnumValue(162380))
                        {
                            // This is the same read-then-append pattern with a different resource
                            // string. The read and write indices are separate ConstantTable
                            // entries.
                            object current = DataRowColumnValueGetter.GetValue(row, ConstantTable.GetEnumValue(162388));
                            string currentText = current == null ? null : ConvertObjectToString.GetExceptionText(current);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162384), StringConcatTwo.Format(currentText, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(32135))));
                        }
                        else if (ProductInfoStartDelayGetter.Get(DraveFenInfo) == 0)
                        {
                            // This branch is reached only when the delay is not above the earlier
                            // constant and is exactly 0. It appends resource string 32172.
                            object current = DataRowColumnValueGetter.GetValue(row, ConstantTable.GetEnumValue(162396));
                            string currentText = current == null ? null : ConvertObjectToString.GetExceptionText(current);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162392), StringConcatTwo.Format(currentText, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(32172))));
                        }
                        else
                        {
                            // This is the fallback when none of the three earlier tests held. The
                            // text is assembled in a string array whose size and slot positions
                            // come from ConstantTable, then joined by StringConcatArray.JoinLines.
                            // The slots hold the existing cell text, a wording, 17924, the rounded
                            // delay, and resource string 32211.
                            string[] parts = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(162404));
                            object current = DataRowColumnValueGetter.GetValue(row, ConstantTable.GetEnumValue(162412));
                            parts[ConstantTable.GetEnumValue(162408)] = current == null ? null : ConvertObjectToString.GetExceptionText(current);
                            // The delay already failed both the above-constant test and the zero
                            // test, so this comparison uses its own constant. It picks between the
                            // same two resources (32135 and 32172) that the earlier branches
                            // append.
                            parts[ConstantTable.GetEnumValue(162416)] = ProductInfoStartDelayGetter.Get(DraveFenInfo) > ConstantTable.GetEnumValue(162420) ? ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(32135)) : ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(32172));
                            parts[ConstantTable.GetEnumValue(162424)] = StringResources.GetString(17924);
                            // This is floating-point division by a double from ConstantTable, so
                            // nothing is truncated, and the result is rounded to a digit count
                            // from ConstantTable. For example, a quotient of 2.3456 rounded to 2
                            // digits gives 2.35. The value is kept in a local because
                            // DoubleToString.Format takes it by ref.
                            double delay = MathRoundToDigits.Round(ProductInfoStartDelayGetter.Get(DraveFenInfo) / ConstantTable.GetDoubleValue(162432), ConstantTable.GetEnumValue(162440));
                            parts[ConstantTable.GetEnumValue(162428)] = DoubleToString.Format(ref delay);
                            parts[ConstantTable.GetEnumValue(162444)] = StringResources.GetString(32211);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162400), StringConcatArray.JoinLines(parts));
                        }

                        // The start count is copied into a local because FlagsFormatter.Format
                        // takes it by ref. The formatted result goes after the localized label and
                        // 17924.
                        uint counter = ProductInfoNumberOfStartsGetter.Get(DraveFenInfo);
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162448), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167409)), StringResources.GetString(17924), FlagsFormatter.Format(ref counter)));
                    }
                    else
                    {
                        // Every row after the first writes the same three values: profile number,
                        // duration limit and log interval. The boolean passed to UshortToString is
                        // whether a ConstantTable entry is nonzero.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162452), StringConcatFour.Join(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167444)), StringResources.GetString(17924), UshortToString.Format(ProductInfoProfileNumberGetter.Read(DraveFenInfo), ConstantTable.GetEnumValue(162456) != 0)));
                        // When the duration limit is above a constant, it is divided as a uint,
                        // which truncates (125 / 10 gives 12), then passed through
                        // TimeSpanFromUintSeconds and formatted. Otherwise the localized text
                        // 162756 is used in place of a time.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162460), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167288)), StringResources.GetString(17924), ProductInfoDurationLimitGetter.Get(DraveFenInfo) > (uint)ConstantTable.GetEnumValue(162464) ? ParsingFormatTimeSpan.Format(TimeSpanFromUintSeconds.Convert(ProductInfoDurationLimitGetter.Get(DraveFenInfo) / (uint)ConstantTable.GetEnumValue(162468)), ConstantTable.GetEnumValue(162472) != 0) : ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(162756))));
                        // The log interval uses the same truncating uint division but has no
                        // threshold test. Unlike the duration limit, it never falls back to a
                        // substitute text.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162476), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167247)), StringResources.GetString(17924), ParsingFormatTimeSpan.Format(TimeSpanFromUintSeconds.Convert(ProductInfoLogIntervalGetter.Get(DraveFenInfo) / (uint)ConstantTable.GetEnumValue(162480)), ConstantTable.GetEnumValue(162484) != 0)));
                    }

                    DataRowCollectionAdd.AddRow(DataTableRowsGetter.GetRows(configTable), row);
                }
            }
            else
            {
                // In the second layout, each index block below is selected by equality with its
                // own ConstantTable value. These are separate if statements, not else-if, so two
                // blocks would both write the same row if their constants were equal. Whether the
                // row is kept is decided at the end of the body.
                for (int i = ConstantTable.GetEnumValue(162496); i < ConstantTable.GetEnumValue(163168); i += ConstantTable.GetEnumValue(163164))
                {
                    DataRow row = RowFactory.NewRow(configTable);
                    // The number i plus an offset is formatted between resource strings 167485 and
                    // 66457 and passed through ConvertObjectToString.GetExceptionText. The result
                    // is then used as the key for the ResM lookup, so each index gets its own
                    // localized text in this cell. The number variable is later reused as a
                    // scratch value for alert-delay text.
                    int number = i + ConstantTable.GetEnumValue(162504);
                    DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162500), ResourceManagerGetString.GetResource(InternalConstants.ResM, ConvertObjectToString.GetExceptionText(StringConcatThree.FormatMessage(StringResources.GetString(167485), IntToString.Format(ref number), StringResources.GetString(66457)))));

                    // At index 0 this writes the profile number after tab and a localized text
                    // followed by tab. A third cell is written only for one device model.
                    if (i == 0)
                    {
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162508), StringConcatTwo.Format(tab, UshortToString.Format(ProductInfoProfileNumberGetter.Read(DraveFenInfo), ConstantTable.GetEnumValue(162512) != 0)));
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162516), StringConcatTwo.Format(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167520)), tab));
                        if ((int)ProductInfoDeviceModelGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(162520))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162524), StringConcatTwo.Format(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167557)), tab));
                        }
                    }

                    // This block uses the same duration-limit threshold and truncating division as
                    // the first layout. Here the cell is tab plus the time, or tab plus text
                    // 162756, instead of label, 17924 and value.
                    if (i == ConstantTable.GetEnumValue(162528))
                    {
                        if (ProductInfoDurationLimitGetter.Get(DraveFenInfo) > (uint)ConstantTable.GetEnumValue(162532))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162536), StringConcatTwo.Format(tab, ParsingFormatTimeSpan.Format(TimeSpanFromUintSeconds.Convert(ProductInfoDurationLimitGetter.Get(DraveFenInfo) / (uint)ConstantTable.GetEnumValue(162540)), ConstantTable.GetEnumValue(162544) != 0)));
                        }
                        else
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162548), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(162756))));
                        }
                        // The scale text uses ReportDataScaleSymbolFormat with the document scale.
                        // For the matching device model, a second cell repeats it with a fixed
                        // SENSOR_SCALE taken from ConstantTable.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162552), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167592)), StringResources.GetString(17924), ReportDataScaleSymbolFormat.Format(this, DraveFenInfo, ReportDataDocumentScaleGetter.GetScale(this))));
                        if ((int)ProductInfoDeviceModelGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(162556))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162560), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167592)), StringResources.GetString(17924), ReportDataScaleSymbolFormat.Format(this, DraveFenInfo, (DraveFenIO.SENSOR_SCALE)ConstantTable.GetEnumValue(162564))));
                        }
                    }

                    if (i == ConstantTable.GetEnumValue(162568))
                    {
                        // The log interval in this layout is written as tab followed by the
                        // formatted time.
                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162572), StringConcatTwo.Format(tab, ParsingFormatTimeSpan.Format(TimeSpanFromUintSeconds.Convert(ProductInfoLogIntervalGetter.Get(DraveFenInfo) / (uint)ConstantTable.GetEnumValue(162576)), ConstantTable.GetEnumValue(162580) != 0)));
                        // Because && binds tighter than ||, this condition reads as: decimal
                        // points above A, and alert delay above B, and either (firmware outside
                        // the range and flag P) or (flags Q, R and S all set). The firmware range
                        // bounds are inclusive, so with bounds 2.0 and 3.0, firmware 1.5 or 3.5
                        // passes and 2.0, 2.5 and 3.0 do not.
                        if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162584))) > ConstantTable.GetEnumValue(162588)
                            && ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162592))) > ConstantTable.GetEnumValue(162596)
                            && ((firmware < ConstantTable.GetDoubleValue(162600) || firmware > ConstantTable.GetDoubleValue(162608)) && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162616))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162620))
                                || EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162624))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162628))
                                && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162632))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162636))
                                && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162640))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162644))))
                        {
                            // When the condition holds, the cell is resource 136577 followed by a
                            // MessageFormatter message. That message combines a localized
                            // template, string 167662, and the alert delay plus an offset.
                            number = ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162652))) + ConstantTable.GetEnumValue(162656);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162648), StringConcatTwo.Format(StringResources.GetString(136577), MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167629)), StringResources.GetString(167662), IntToString.Format(ref number))));
                        }
                        else
                        {
                            // When the condition fails, a scale text from
                            // ReportDataScaleSymbolText with the document scale is written
                            // instead, at a different cell index.
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162660), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167667)), StringResources.GetString(17924), ReportDataScaleSymbolText.Format(this, DraveFenInfo, ReportDataDocumentScaleGetter.GetScale(this))));
                        }

                        // For the matching device model, a simpler check is repeated with its own
                        // constants: no firmware test and a single flag. Its fallback uses a fixed
                        // SENSOR_SCALE from ConstantTable.
                        if ((int)ProductInfoDeviceModelGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(162664))
                        {
                            if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162668))) > ConstantTable.GetEnumValue(162672)
                                && ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162676))) > ConstantTable.GetEnumValue(162680)
                                && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162684))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162688)))
                            {
                                number = ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162696))) + ConstantTable.GetEnumValue(162700);
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162692), StringConcatTwo.Format(StringResources.GetString(136577), MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167629)), StringResources.GetString(167662), IntToString.Format(ref number))));
                            }
                            else
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162704), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167667)), StringResources.GetString(17924), ReportDataScaleSymbolText.Format(this, DraveFenInfo, (DraveFenIO.SENSOR_SCALE)ConstantTable.GetEnumValue(162708))));
                            }
                        }
                    }

                    if (i == ConstantTable.GetEnumValue(162712))
                    {
                        // Below this firmware threshold, the wording comes from sensor flags; at
                        // or above it, from the AlertControl entries. Each chain runs in order and
                        // the first match wins, ending with the fallback text 165563.
                        if (firmware < ConstantTable.GetDoubleValue(162716))
                        {
                            // Each test reads its own sensor index and flag constant from
                            // ConstantTable. Reordering these tests changes the result whenever
                            // more than one of them holds.
                            if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162724))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162728))
                                && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162732))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162736)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162740), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167704))));
                            }
                            else if (!EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162744))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162748))
                                && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162752))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162756)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162760), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167743))));
                            }
                            else if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162764))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162768))
                                && !EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162772))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162776)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162780), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167784))));
                            }
                            else
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162784), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(165563))));
                            }
                        }
                        else
                        {
                            // AlertControl is indexed with ConstantTable positions. As in the
                            // sensor-flag chain, the combined two-flag test runs before the
                            // single-flag tests, and the first match wins.
                            if (EnumFlagChecker.HasFlag(DraveFenInfo.AlertControl[ConstantTable.GetEnumValue(162788)], (DraveFenIO.ALERT_CONTROL)ConstantTable.GetEnumValue(162792))
                                && EnumFlagChecker.HasFlag(DraveFenInfo.AlertControl[ConstantTable.GetEnumValue(162796)], (DraveFenIO.ALERT_CONTROL)ConstantTable.GetEnumValue(162800)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162804), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167704))));
                            }
                            else if (EnumFlagChecker.HasFlag(DraveFenInfo.AlertControl[ConstantTable.GetEnumValue(162808)], (DraveFenIO.ALERT_CONTROL)ConstantTable.GetEnumValue(162812)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162816), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167743))));
                            }
                            else if (EnumFlagChecker.HasFlag(DraveFenInfo.AlertControl[ConstantTable.GetEnumValue(162820)], (DraveFenIO.ALERT_CONTROL)ConstantTable.GetEnumValue(162824)))
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162828), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167784))));
                            }
                            else
                            {
                                DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162832), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(165563))));
                            }
                        }

                        // Here the parentheses are explicit, so the firmware range test is simply
                        // one more required term alongside the flag. Of the three alternatives,
                        // the first two write scale text and the third writes the alert-delay
                        // message to another cell. If none match, nothing is written here.
                        if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162836))) > ConstantTable.GetEnumValue(162840)
                            && ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162844))) > ConstantTable.GetEnumValue(162848)
                            && (firmware < ConstantTable.GetDoubleValue(162852) || firmware > ConstantTable.GetDoubleValue(162860))
                            && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162868))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162872)))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162876), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167667)), StringResources.GetString(17924), ReportDataScaleSymbolText.Format(this, DraveFenInfo, ReportDataDocumentScaleGetter.GetScale(this))));
                        }
                        else if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162880))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162884))
                            && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162888))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162892))
                            && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162896))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162900)))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162904), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167667)), StringResources.GetString(17924), ReportDataScaleSymbolText.Format(this, DraveFenInfo, ReportDataDocumentScaleGetter.GetScale(this))));
                        }
                        else if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162908))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162912))
                            && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162916))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162920))
                            && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162924))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162928)))
                        {
                            // As in the earlier blocks, the displayed value is the consecutive
                            // alert delay of a ConstantTable sensor plus a ConstantTable offset.
                            number = ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162936))) + ConstantTable.GetEnumValue(162940);
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162932), StringConcatTwo.Format(StringResources.GetString(136577), MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167629)), StringResources.GetString(167662), IntToString.Format(ref number))));
                        }

                        // For the matching device model, this writes a fixed-scale text only when
                        // decimal points, alert delay and the flag all pass. It has no fallback.
                        if ((int)ProductInfoDeviceModelGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(162944))
                        {
                            if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162948))) > ConstantTable.GetEnumValue(162952) && ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162956))) > ConstantTable.GetEnumValue(162960))
                            {
                                if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162964))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162968)))
                                {
                                    DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162972), StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167667)), StringResources.GetString(17924), ReportDataScaleSymbolText.Format(this, DraveFenInfo, (DraveFenIO.SENSOR_SCALE)ConstantTable.GetEnumValue(162976))));
                                }
                            }
                        }
                    }

                    if (i == ConstantTable.GetEnumValue(162980))
                    {
                        // A single sensor flag chooses between text 167825 and the fallback text
                        // 165563.
                        if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(162984))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(162988)))
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162992), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167825))));
                        }
                        else
                        {
                            DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(162996), StringConcatTwo.Format(tab, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(165563))));
                        }

                        // These nested ifs act as one && chain. The innermost test has the same
                        // precedence shape as the earlier blocks: either (firmware outside the
                        // range and one flag) or all six following flags set.
                        if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163000))) > ConstantTable.GetEnumValue(163004))
                        {
                            if (ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163008))) > ConstantTable.GetEnumValue(163012))
                            {
                                if ((firmware < ConstantTable.GetDoubleValue(163016) || firmware > ConstantTable.GetDoubleValue(163024)) && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163032))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163036))
                                    || EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163040))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163044))
                                    && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163048))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163052))
                                    && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163056))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163060))
                                    && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163064))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163068))
                                    && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163072))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163076))
                                    && EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163080))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163084)))
                                {
                                    number = ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163092))) + ConstantTable.GetEnumValue(163096);
                                    DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(163088), StringConcatTwo.Format(StringResources.GetString(136577), MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167629)), StringResources.GetString(167662), IntToString.Format(ref number))));
                                }
                            }
                        }

                        // For the matching device model, this writes the alert-delay message only
                        // when all three nested checks pass. Otherwise the cell is left untouched.
                        if ((int)ProductInfoDeviceModelGetter.Get(DraveFenInfo) == ConstantTable.GetEnumValue(163100))
                        {
                            if (ProductSensorDecimalPointsGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163104))) > ConstantTable.GetEnumValue(163108))
                            {
                                if (ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163112))) > ConstantTable.GetEnumValue(163116))
                                {
                                    if (EnumFlagChecker.HasFlag(ProductSensorFlagsGetter.GetFlags(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163120))), (DraveFenIO.SENSOR_FLAGS)ConstantTable.GetEnumValue(163124)))
                                    {
                                        number = ProductSensorConsecutiveAlertDelayGetter.Get(ProductSensorListAt.GetSensor(DraveFenInfo.Sensors, ConstantTable.GetEnumValue(163132))) + ConstantTable.GetEnumValue(163136);
                                        DataRowColumnValueSetter.SetValue(row, ConstantTable.GetEnumValue(163128), StringConcatTwo.Format(StringResources.GetString(136577), MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(167629)), StringResources.GetString(167662), IntToString.Format(ref number))));
                                    }
                                }
                            }
                        }
                    }

                    // The continue skips the AddRow call at the end of the body. For this index,
                    // unless firmware is below the threshold, the row and any cells already set in
                    // this iteration are not added.
                    if (i == ConstantTable.GetEnumValue(163140))
                    {
                        if (!(firmware < ConstantTable.GetDoubleValue(163144)))
                        {
                            continue;
                        }
                    }

                    // The final filter adds the row when firmware is below one threshold, or when
                    // i is below a cutoff index. With firmware at or above the threshold, only the
                    // leading indices survive.
                    if (firmware < ConstantTable.GetDoubleValue(163152) || i < ConstantTable.GetEnumValue(163160))
                    {
                        DataRowCollectionAdd.AddRow(DataTableRowsGetter.GetRows(configTable), row);
                    }
                }
            }
            // In the second layout the returned table can have fewer rows than loop iterations,
            // because of the continue and the final filter.
            return configTable;
        }
    }
}
