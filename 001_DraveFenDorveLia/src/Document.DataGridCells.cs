/*
 * Rewrites or blanks the displayed text of logger grid cells as they are formatted. Two alarm
 * strings are built from constant-table values, then the handler branches on the row element type.
 * In data rows, for matching product or device types, a cell equal to the low-alarm string is
 * swapped for a resource string. Other cells are blanked when they equal an alarm string or carry
 * a resource marker at a fixed position. Otherwise, they may be relabelled when they equal one of
 * the selected sensor's limits shifted by a constant. Header and empty rows only get the blanking
 * rule, and nothing changes when e or ProductInfo is null.
 */
using DraveFen.SDK.DraveFenIO;
using Singletons;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {

        private void LoggerDataGrid_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Both alarm strings are built on every call, before the null checks. A cell matches
            // only if DoubleToString.Format yields exactly the text the grid shows, since all
            // later tests compare strings, not numbers.
            double tempLowAlarm = ConstantTable.GetDouble(29776);
            string stempLowAlarm = DoubleToString.Format(ref tempLowAlarm);
            double tempHiAlarm = ConstantTable.GetDouble(29784);
            string stempHiAlarm = DoubleToString.Format(ref tempHiAlarm);
            if (e != null)
            {
                if (ProductInfo != null)
                {
                    // The row's element type name picks the branch; rows that are neither data,
                    // header nor empty rows are left as they are.
                    string rowElementTypeName = GridViewColumnNameGetter.GetRowElementTypeName(CellFormattingColumnGetter.GetRowInfo(e));
                    GridCellElement cell = CellFormattingCellElementGetter.GetCellElement(e);
                    if (StringsAreEqual.AreEqual(rowElementTypeName, "GridDataRowElement"))
                    {
                        // The return after the replacement skips the blanking test below, which
                        // would otherwise clear the same cell because its text equals
                        // stempLowAlarm.
                        if ((int)ProductInfoDeviceModelGetter.GetProductType(ProductInfo) == ConstantTable.GetEnumValue(29792) || ContinuousDeviceTypeCheck.IsMatchingDevice(DeviceTypeReader.GetDeviceType(ProductInfo)))
                        {
                            if (StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), stempLowAlarm))
                            {
                                GridCellElementTextSetter.SetText(cell, StringResources.GetString(28496));
                                return;
                            }
                        }

                        // The length test sits before the Mid call, so with short-circuit
                        // evaluation the substring is taken only when the text is longer than the
                        // table constant.
                        if (StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), stempHiAlarm)
                            || StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), stempLowAlarm)
                            || (StringLengthGetter.GetLength(GridCellElementTextGetter.GetText(cell)) > ConstantTable.GetEnumValue(29796)
                                && StringsAreEqual.AreEqual(VbStringsMid.Mid(GridCellElementTextGetter.GetText(cell), ConstantTable.GetEnumValue(29800), ConstantTable.GetEnumValue(29804)), StringResources.GetString(30563))))
                        {
                            GridCellElementTextSetter.SetText(cell, string.Empty);
                        }
                        else if (StringLengthGetter.GetLength(GridCellElementTextGetter.GetText(cell)) > ConstantTable.GetEnumValue(29808))
                        {
                            if (StringEqualityTest.AreEqual(VbStringsMid.Mid(GridCellElementTextGetter.GetText(cell), ConstantTable.GetEnumValue(29812), ConstantTable.GetEnumValue(29816)), StringResources.GetString(30566)))
                            {
                                if (StringEqualityTest.AreEqual(VbStringsMid.Mid(GridCellElementTextGetter.GetText(cell), ConstantTable.GetEnumValue(29820), ConstantTable.GetEnumValue(29824)), StringResources.GetString(15179)))
                                {
                                    // The sensor comes from ProductInfo.Sensors at SensorIndex;
                                    // this handler does not check the index itself.
                                    var sensor = ProductSensorListAt.GetSensor(ProductInfo.Sensors, SensorIndex);

                                    // The first limit plus a constant is formatted and compared to
                                    // the cell text. If that fails and the user profile's
                                    // limit-to-rated setting is on, the second limit is tried the
                                    // same way.
                                    double limit = ProductSensorLowerLimitGetter.GetFirstLimit(sensor) + ConstantTable.GetDouble(29828);
                                    bool isUpperLimit = StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), DoubleToString.Format(ref limit));
                                    if (!isUpperLimit && UserProfileLimitToRatedGetter.IsEnabled(UserProfileInstanceGetter.GetInstance()))
                                    {
                                        limit = ProductSensorLowerRatedGetter.GetSecondLimit(sensor) + ConstantTable.GetDouble(29836);
                                        isUpperLimit = StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), DoubleToString.Format(ref limit));
                                    }

                                    if (isUpperLimit)
                                    {
                                        string upperFormat = StringResources.GetString(15165);
                                        // The shown number is the parsed cell text minus another
                                        // table constant, formatted with a resource format and
                                        // joined to the resource label.
                                        double value = NumberParser.Parse(GridCellElementTextGetter.GetText(cell)) - ConstantTable.GetDouble(29844);
                                        GridCellElementTextSetter.SetText(cell, StringConcatTwo.Format(upperFormat, DoubleToStringWithFormat.Format(ref value, StringResources.GetString(27868))));
                                    }

                                    // The cell text is read again here, so a cell already
                                    // rewritten by the block above is compared in its new form.
                                    limit = ProductSensorUpperLimitGetter.GetThirdLimit(sensor) - ConstantTable.GetDouble(29852);
                                    bool isLowerLimit = StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), DoubleToString.Format(ref limit));
                                    // Mirrors the first check: the fourth limit is tried only when
                                    // the third did not match and the profile setting is enabled.
                                    if (!isLowerLimit && UserProfileLimitToRatedGetter.IsEnabled(UserProfileInstanceGetter.GetInstance()))
                                    {
                                        limit = ProductSensorUpperRatedGetter.GetFourthLimit(sensor) - ConstantTable.GetDouble(29860);
                                        isLowerLimit = StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), DoubleToString.Format(ref limit));
                                    }

                                    if (isLowerLimit)
                                    {
                                        string lowerFormat = StringResources.GetString(27875);
                                        // The relabelled value adds a table constant to the parsed
                                        // text, while the upper branch subtracts one; both use the
                                        // same number format resource.
                                        double value = NumberParser.Parse(GridCellElementTextGetter.GetText(cell)) + ConstantTable.GetDouble(29868);
                                        GridCellElementTextSetter.SetText(cell, StringConcatTwo.Format(lowerFormat, DoubleToStringWithFormat.Format(ref value, StringResources.GetString(27868))));
                                    }
                                }
                            }
                        }
                    }
                    else if (StringsAreEqual.AreEqual(rowElementTypeName, "GridTableHeaderRowElement") || StringsAreEqual.AreEqual(rowElementTypeName, "GridTableEmptyRowElement"))
                    {
                        // Same blanking rule as for data rows but with its own constants for
                        // length and substring position; no product-type or limit handling applies
                        // here.
                        if (StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), stempHiAlarm)
                            || StringsAreEqual.AreEqual(GridCellElementTextGetter.GetText(cell), stempLowAlarm)
                            || (StringLengthGetter.GetLength(GridCellElementTextGetter.GetText(cell)) > ConstantTable.GetEnumValue(29876)
                                && StringsAreEqual.AreEqual(VbStringsMid.Mid(GridCellElementTextGetter.GetText(cell), ConstantTable.GetEnumValue(29880), ConstantTable.GetEnumValue(29884)), StringResources.GetString(30563))))
                        {
                            GridCellElementTextSetter.SetText(cell, string.Empty);
                        }
                    }
                }
            }
        }       // Document_LoggerDataGrid_CellFormatting
    }      // Document
}
