/*
 * Fills the logger days grid with a day table chosen by product type, and rewrites chosen cells
 * while the grid formats them. DisplayDayStats binds the table, runs the matching formatting calls
 * and hooks the context menu handler. LoggerDaysGrid_CellFormatting then runs once per formatted
 * cell. It reads ProductInfo and the current user profile to tell whether a cell's value sits at a
 * sensor bound, and if so replaces its text with a shifted number inside a format string.
 */
using Singletons;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Acts only when ProductInfo is set, the device model equals one looked-up value, and the
        /// cell's column name equals one of two looked-up names; any other cell is left unchanged.
        /// </summary>
        private void LoggerDaysGrid_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            if (ProductInfo != null)
            {
                if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == IntTable.GetEnumValue(27680))
                {
                    if (StringsAreEqual.AreEqual(GridViewColumnNameGetter.Invoke(CellFormattingColumnGetter.Invoke(e)), StringTable.GetString(21879))
                        || StringsAreEqual.AreEqual(GridViewColumnNameGetter.Invoke(CellFormattingColumnGetter.Invoke(e)), StringTable.GetString(21900)))
                    {
                        string cellText = GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e));
                        // The lower-bound test compares strings: the cell text must equal the
                        // indexed sensor's lower limit plus an offset, as rendered by
                        // DoubleToString, so a different number format makes the test fail.
                        double value = ProductSensorLowerLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, IntTable.GetEnumValue(27684))) + IntTable.GetDouble(27688);
                        bool lowerMatch = StringsAreEqual.AreEqual(cellText, DoubleToString.Call(ref value));
                        // The sensor's lower rated value gets a second chance to match only when
                        // the profile flag is on.
                        if (!lowerMatch && UserProfileLimitToRatedGetter.Invoke(UserProfileInstanceGetter.Call()))
                        {
                            string alternateText = GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e));
                            value = ProductSensorLowerRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, IntTable.GetEnumValue(27696))) + IntTable.GetDouble(27700);
                            lowerMatch = StringsAreEqual.AreEqual(alternateText, DoubleToString.Call(ref value));
                        }

                        if (lowerMatch)
                        {
                            GridCellElement lowerCell = CellFormattingCellElementGetter.Invoke(e);
                            string lowerFormat = StringTable.GetString(15165);
                            // The new text is built from the cell's own parsed number minus an
                            // offset, not from the limit itself. For example, if the text were 5
                            // and the offset 1, the formatted number would be 4.
                            value = NumberParser.Call(GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e))) - IntTable.GetDouble(27708);
                            GridCellElementTextSetter.Invoke(lowerCell, StringConcatTwo.Format(lowerFormat, DoubleToStringWithFormat.Call(ref value, StringTable.GetString(27868))));
                        }

                        // The text is read again here, so a cell already rewritten by the lower
                        // branch is tested in its new form.
                        string upperText = GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e));
                        value = ProductSensorUpperLimitGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, IntTable.GetEnumValue(27716))) - IntTable.GetDouble(27720);
                        bool upperMatch = StringsAreEqual.AreEqual(upperText, DoubleToString.Call(ref value));
                        if (!upperMatch)
                        {
                            // A missed upper limit ends formatting unless the profile flag is on;
                            // the rated upper value is then tried, and a second miss also returns.
                            if (!UserProfileLimitToRatedGetter.Invoke(UserProfileInstanceGetter.Call()))
                            {
                                return;
                            }
                            string alternateUpperText = GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e));
                            value = ProductSensorUpperRatedGetter.Invoke(ProductSensorListAt.Invoke(ProductInfo.Sensors, IntTable.GetEnumValue(27728))) - IntTable.GetDouble(27732);
                            if (!StringsAreEqual.AreEqual(alternateUpperText, DoubleToString.Call(ref value)))
                            {
                                return;
                            }
                        }

                        GridCellElement upperCell = CellFormattingCellElementGetter.Invoke(e);
                        string upperFormat = StringTable.GetString(27875);
                        // Mirrors the lower rewrite: the parsed number plus an offset, with the
                        // same number format but a different wrapper string.
                        value = NumberParser.Call(GridCellElementTextGetter.Invoke(CellFormattingCellElementGetter.Invoke(e))) + IntTable.GetDouble(27740);
                        GridCellElementTextSetter.Invoke(upperCell, StringConcatTwo.Format(upperFormat, DoubleToStringWithFormat.Call(ref value, StringTable.GetString(27868))));
                    }
                }
            }
        }

        /// <summary>
        /// Each branch binds a table and runs the shared day-grid formatting before the
        /// type-specific pass; the Trid and Tic branches also best-fit the columns in between,
        /// which the Iso branch skips.
        /// </summary>
        internal void DisplayDayStats()
        {
            if (TridProductCheck.Call(ProductInfo))
            {
                RadGridViewDataSourceSetter.Invoke(LoggerDaysGrid, DocumentGetTridTable.Call(this, IntTable.GetEnumValue(27748) != 0));
                DocumentFormatDayGrid.Call(this);
                RadGridViewBestFitColumns.Invoke(LoggerDaysGrid, (BestFitColumnMode)IntTable.GetEnumValue(27752));
                DocumentFormatTridData.Call(this);
            }

            // These are separate ifs rather than else-ifs, so if more than one matches, the later
            // binding replaces the earlier one.
            if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == IntTable.GetEnumValue(27756) || (int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == IntTable.GetEnumValue(27760))
            {
                RadGridViewDataSourceSetter.Invoke(LoggerDaysGrid, DocumentGetTicTable.Call(this));
                DocumentFormatDayGrid.Call(this);
                RadGridViewBestFitColumns.Invoke(LoggerDaysGrid, (BestFitColumnMode)IntTable.GetEnumValue(27764));
                DocumentFormatTicData.Call(this);
            }

            if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == IntTable.GetEnumValue(27768))
            {
                RadGridViewDataSourceSetter.Invoke(LoggerDaysGrid, DocumentGetIsoTable.Call(this));
                DocumentFormatDayGrid.Call(this);
                DocumentFormatIsoData.Call(this);
            }

            // The context menu handler is attached whether or not any branch bound a table.
            RadGridViewContextMenuOpeningSubscribe.Invoke(LoggerDaysGrid, new ContextMenuOpeningEventHandler(GridMenuOpening));

        } // end - DisplayDayStats
    }
}
