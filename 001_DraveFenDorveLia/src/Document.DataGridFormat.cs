/*
 * Builds the text of each reading's Comment column from its style and flag bits, then binds a
 * fresh table to LoggerDataGrid and formats it. Each call rewrites every Comment, disposes and
 * rebuilds gridtable, and resets the temperature and humidity number formats and widths. A full
 * setup runs only on a first load, or when DocumentScale or the specs-active state differs from
 * the values cached in previousscale and beyondspec by the last call. That setup covers column
 * visibility, alignment, widths, headers, conditional coloring, page size and event handlers.
 * RefreshGrid runs at the end of every call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// FirstLoad asks for the full column setup, and the body can also force it. ForceZoom is
        /// only passed on to GetDataGridTable.
        /// </summary>
        internal void FormatDataGrid(bool FirstLoad = false, bool ForceZoom = false)
        {
            // Headers and alarm rules depend on the scale, so a change since the last call forces
            // a full setup. The cache is updated at once, so the next call with the same scale
            // skips it.
            if (previousscale != DocumentScale)
                FirstLoad = true;
            previousscale = DocumentScale;

            // A change in whether specs are active also forces a full setup, and the cache is
            // updated after the check.
            if (beyondspec != ActiveReportingSession.SpecsAreActive)
                FirstLoad = true;

            beyondspec = ActiveReportingSession.SpecsAreActive;

            // Every row's Comment is rewritten before the grid table is rebuilt, so stale text
            // from an earlier call never remains.
            foreach (DataRow r in Readings.Rows)
            {
                READING_ATTRIBUTES RowStyle = (READING_ATTRIBUTES)r[_C("Reading Style")];
                // The style bits are OR-ed with the flag bits and the enum's text is taken. Each
                // comma-and-space separator becomes a newline, so every name sits on its own line.
                string Comment = (RowStyle | (READING_ATTRIBUTES)r[_C("Reading Flags")]).ToString().Replace(_C(", "), _C("\n"));
                // When the combined text equals this exact value, the row gets an empty Comment
                // and none of the substitutions below run.
                if (Comment == _C("<html>"))
                    r[_C("Comment")] = "";
                else
                {
                    // Each tag-like marker is swapped for a localized resource string looked up by
                    // key, in this fixed order.
                    Comment = Comment.Replace(_C("</html>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote1")));
                    Comment = Comment.Replace(_C("<html>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote2")));
                    Comment = Comment.Replace(_C("<b>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote3")));
                    Comment = Comment.Replace(_C("</b>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote4")));
                    Comment = Comment.Replace(_C("<i>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote5")));
                    Comment = Comment.Replace(_C("</i>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote6")));
                    Comment = Comment.Replace(_C("<u>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote7")));
                    Comment = Comment.Replace(_C("</u>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote8")));
                    Comment = Comment.Replace(_C("</html>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote1")));
                    Comment = Comment.Replace(_C("<back>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote9")));
                    Comment = Comment.Replace(_C("</back>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote10")));
                    Comment = Comment.Replace(_C("<h1>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote11")));
                    Comment = Comment.Replace(_C("</h1>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote12")));
                    Comment = Comment.Replace(_C("<h2>"), InternalConstants.ResM.GetString(_C("TEXT_ReadingNote13")));
                    if (RowStyle.HasFlag(READING_ATTRIBUTES.OUT_OF_RANGE) || RowStyle.HasFlag(READING_ATTRIBUTES.OUT_OF_RANGE))
                    {
                        // For out-of-range rows, the over-limit text and a newline are placed in
                        // front. The paragraph markers are stripped only in this branch, so other
                        // rows keep them.
                        Comment = String.Concat(InternalConstants.ResM.GetString(_C("TEXT_OverLimit")), _C("\n"), Comment);
                        Comment = Comment.Replace(_C("<p>"), "");
                        Comment = Comment.Replace(_C("</p>"), "");
                    }
                    // The chart marker becomes a graph-available note when charts are shown, and
                    // is removed otherwise.
                    if (InternalConstants.ChartOptions.ShowChart)
                    {
                        Comment = Comment.Replace(_C("<chart>"), InternalConstants.ResM.GetString(_C("TEXT_GraphAvailable")));
                    } else {
                        Comment = Comment.Replace(_C("<chart>"), "");
                    }
                    r[_C("Comment")] = Comment;
                }
            }

            // The previous table is disposed before a new one replaces it as the grid's
            // DataSource. On the first call gridtable is null, so nothing is disposed.
            if (gridtable != null)
                gridtable.Dispose();
            // The table covers the range picked in ChartRangeSelect, and ForceZoom is passed
            // through.
            gridtable = GetDataGridTable(ChartRangeSelect.SelectedIndex, true, false, ForceZoom);

            LoggerDataGrid.DataSource = gridtable;

            // These formats are reapplied on every call, so an option change shows without a full
            // setup. For example, a TemperatureFormat of "0.00" gives "{0:0.00}".
            LoggerDataGrid.Columns[5].FormatString = String.Concat(_C("{0:"), InternalConstants.ChartOptions.TemperatureFormat, _C("}"));
            LoggerDataGrid.Columns[7].FormatString = String.Concat(_C("{0:"), InternalConstants.ChartOptions.HumidityFormat, _C("}"));
            // Width is 12 pixels per format character, so "0.00" gives 4 × 12 = 48.
            LoggerDataGrid.Columns[5].Width = InternalConstants.ChartOptions.TemperatureFormat.Length * 12;
            LoggerDataGrid.Columns[7].Width = InternalConstants.ChartOptions.HumidityFormat.Length * 12;

            if (FirstLoad)
            {
                // The dew point column shows only when the option is on and the logger has
                // humidity.
                if (InternalConstants.ChartOptions.ShowDewPoint && HasHumidity)
                    LoggerDataGrid.Columns[6].IsVisible = true;
                else
                    LoggerDataGrid.Columns[6].IsVisible = false;
                // Columns 9 through 18 are hidden, so only 0 to 8 are laid out below.
                LoggerDataGrid.Columns[9].IsVisible = false;
                LoggerDataGrid.Columns[10].IsVisible = false;
                LoggerDataGrid.Columns[11].IsVisible = false;
                LoggerDataGrid.Columns[12].IsVisible = false;
                LoggerDataGrid.Columns[13].IsVisible = false;
                LoggerDataGrid.Columns[14].IsVisible = false;
                LoggerDataGrid.Columns[15].IsVisible = false;
                LoggerDataGrid.Columns[16].IsVisible = false;
                LoggerDataGrid.Columns[17].IsVisible = false;
                LoggerDataGrid.Columns[18].IsVisible = false;
                // Rows can't be added or deleted and columns can't be moved, so the grid stays
                // read-only in shape.
                LoggerDataGrid.AllowAddNewRow = false;
                LoggerDataGrid.AllowDeleteRow = false;
                LoggerDataGrid.AllowColumnReorder = false;
                LoggerDataGrid.Columns[0].TextAlignment = ContentAlignment.MiddleRight;
                LoggerDataGrid.Columns[1].TextAlignment = ContentAlignment.MiddleCenter;
                LoggerDataGrid.Columns[2].TextAlignment = ContentAlignment.MiddleCenter;
                LoggerDataGrid.Columns[5].TextAlignment = ContentAlignment.MiddleRight;
                LoggerDataGrid.Columns[6].TextAlignment = ContentAlignment.MiddleRight;
                LoggerDataGrid.Columns[7].TextAlignment = ContentAlignment.MiddleRight;
                // Columns 5 and 7 get no width here, since their widths come from the format
                // lengths above.
                LoggerDataGrid.Columns[0].Width = 50;
                LoggerDataGrid.Columns[1].Width = 80;
                LoggerDataGrid.Columns[2].Width = 70;
                LoggerDataGrid.Columns[3].Width = 100;
                LoggerDataGrid.Columns[4].Width = 100;
                LoggerDataGrid.Columns[6].Width = 70;
                LoggerDataGrid.Columns[8].Width = 300;
                LoggerDataGrid.Columns[0].MinWidth = 15;
                LoggerDataGrid.Columns[1].MinWidth = 15;
                LoggerDataGrid.Columns[2].MinWidth = 15;
                LoggerDataGrid.Columns[3].MinWidth = 15;
                LoggerDataGrid.Columns[4].MinWidth = 15;
                LoggerDataGrid.Columns[5].MinWidth = 15;
                LoggerDataGrid.Columns[6].MinWidth = 15;
                LoggerDataGrid.Columns[7].MinWidth = 15;
                LoggerDataGrid.Columns[8].MinWidth = 15;
                // Headers come from the resource strings. Temperature gets the readings scale
                // after a space, and dew point puts it in place of the "{0}" placeholder.
                LoggerDataGrid.Columns[0].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_Number"));
                LoggerDataGrid.Columns[1].HeaderText = InternalConstants.ResM.GetString(_C("TextDateTimeLog"));
                LoggerDataGrid.Columns[2].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_Time"));
                LoggerDataGrid.Columns[3].HeaderText = InternalConstants.ResM.GetString(_C("TextParameters"));
                LoggerDataGrid.Columns[4].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_Log"));
                LoggerDataGrid.Columns[5].HeaderText = String.Concat(InternalConstants.ResM.GetString(_C("TEXT_Temperature")), _C(" "), readingsscale);
                LoggerDataGrid.Columns[6].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_DewPoint")).Replace(_C("{0}"), readingsscale);
                LoggerDataGrid.Columns[7].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_Humidity"));
                LoggerDataGrid.Columns[8].HeaderText = InternalConstants.ResM.GetString(_C("TEXT_Comment"));
                LoggerDataGrid.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
                LoggerDataGrid.ShowGroupPanel = false;
                LoggerDataGrid.SelectionMode = GridViewSelectionMode.CellSelect;
                LoggerDataGrid.EnableGrouping = false;
                LoggerDataGrid.AllowColumnHeaderContextMenu = false;
                // Text wraps only in columns whose header equals the comment resource text. The
                // match is by header, not by position.
                foreach (GridViewDataColumn GVdC in LoggerDataGrid.Columns)
                    GVdC.WrapText = String.Equals(GVdC.HeaderText, InternalConstants.ResM.GetString(_C("TEXT_Comment")));
                // The format "{0:0}" shows these columns as whole numbers.
                LoggerDataGrid.Columns[0].FormatString = _C("{0:0}");
                LoggerDataGrid.Columns[3].FormatString = _C("{0:0}");
                LoggerDataGrid.Columns[4].FormatString = _C("{0:0}");

                // Both colors are parsed from HTML hex strings: qg marks below-minimum rows and qh
                // above-maximum rows. qi stays Color.Empty, so DW rows match a rule that sets no
                // color.
                Color qg = ColorTranslator.FromHtml(GraphOptions.GridCellColorHex1);
                Color qh = ColorTranslator.FromHtml(GraphOptions.GridCellColorHex2);
                Color qi = Color.Empty;

                // The temperature limits come from sensor 0, or from SensorIndex on a multi-sensor
                // logger.
                short gb = 0;
                if (MultiSensor)
                    gb = SensorIndex;
                double sb = ProductInfo.Sensors[gb].LowerAlert;
                // Telerik reads the first argument as the rule's name. The rule colors the whole
                // row when the cell value is below LowerAlert, passed as text; for example, with a
                // LowerAlert of 2.0, a reading of 1.5 gets qg.
                ConditionalFormattingObject Alarm_T_Minimum_Condition = new ConditionalFormattingObject(_C("[Alarm_Temperature_Minimum] <> '-1'"), ConditionTypes.Less, sb.ToString(), "", true);
                sb = ProductInfo.Sensors[gb].UpperAlert;
                // A value above UpperAlert colors the whole row with qh.
                ConditionalFormattingObject Alarm_T_Maximum_Condition = new ConditionalFormattingObject(_C("[Alarm_Temperature_Maximum]<> '-1'"), ConditionTypes.Greater, sb.ToString(), "", true);
                Alarm_T_Minimum_Condition.RowBackColor = qg;
                Alarm_T_Maximum_Condition.RowBackColor = qh;
                // Adding the ConditionalFormattingObject to the ConditionalFormattingObjectList of the column.
                LoggerDataGrid.Columns[5].ConditionalFormattingObjectList.Clear();
                LoggerDataGrid.Columns[5].ConditionalFormattingObjectList.Add(Alarm_T_Minimum_Condition);
                LoggerDataGrid.Columns[5].ConditionalFormattingObjectList.Add(Alarm_T_Maximum_Condition);
                // Humidity limits always come from sensor 1, whatever SensorIndex is.
                if (HasHumidity)
                {
                    sb = ProductInfo.Sensors[1].LowerAlert;
                    ConditionalFormattingObject Alarm_H_Minimum_Condition = new ConditionalFormattingObject(_C("[Alarm_Humidity_Minimum] <> '-1'"), ConditionTypes.Less, sb.ToString(), "", true);
                    sb = ProductInfo.Sensors[1].UpperAlert;
                    ConditionalFormattingObject Alarm_H_Maximum_Condition = new ConditionalFormattingObject(_C("[Alarm_Humidity_Maximum]<> '-1'"), ConditionTypes.Greater, sb.ToString(), "", true);
                    Alarm_H_Minimum_Condition.RowBackColor = qg;
                    Alarm_H_Maximum_Condition.RowBackColor = qh;
                    LoggerDataGrid.Columns[7].ConditionalFormattingObjectList.Clear();
                    LoggerDataGrid.Columns[7].ConditionalFormattingObjectList.Add(Alarm_H_Minimum_Condition);
                    LoggerDataGrid.Columns[7].ConditionalFormattingObjectList.Add(Alarm_H_Maximum_Condition);
                }

                // The third argument sets whether the whole row is colored. These Log rules color
                // only their own cell, while LowFlag, HighFlag and DW color the row. A Log text
                // containing "DW" matches both this rule and NegativeDW_Condition.
                ExpressionFormattingObject LastStartStopped_Condition = new ExpressionFormattingObject(_C("LastStartStop_Condition"), _C("[Log] LIKE '%Start Button Pressed%' OR [Log] LIKE '%Stop Button Pressed%' OR [Log] LIKE '%Stopped at Button Press%' OR [Log] LIKE '%Launch Stopped%' OR [Log] LIKE '%Pause Button Pressed%' OR [Log] LIKE '%Pause Being Implemented%' OR [Log] LIKE '%System Time Modified%' OR [Log] LIKE '%Delay Initiated%' OR [Log] LIKE '%DW%' OR [Log] LIKE '%Alarm Interval%' OR [Log] LIKE '%High Alarm Interval%'"), false);
                ExpressionFormattingObject START_Condition = new ExpressionFormattingObject(_C("Start_Condition"), _C("[Log] LIKE '%Start Button Pressed%' OR [Log] LIKE '%DW Start%'"), false);
                ExpressionFormattingObject STOP_Condition1 = new ExpressionFormattingObject(_C("StopBtn_Condition"), _C("[Log] LIKE '%Stop Button Pressed%' OR [Log] LIKE '%Stopped at Button Press%' OR [Log] LIKE '%Launch Stopped%'"), false);
                ExpressionFormattingObject STOP_Condition2 = new ExpressionFormattingObject(_C("StopThres_Condition"), _C("[Log] LIKE '%Stop at Threshold%' OR [Log] LIKE '%Launch Stop at Threshold%' OR [Log] LIKE '%Stopped at Threshold Crossing%' OR [Log] LIKE '%Stopped at Out of Band Detected%'"), false);
                ExpressionFormattingObject PAUSE_Condition = new ExpressionFormattingObject(_C("Pause_Condition"), _C("[Log] LIKE '%Pause Button Pressed%' OR [Log] LIKE '%Pause Being Implemented%'"), false);
                ExpressionFormattingObject SYSTIMECHANGED_Condition = new ExpressionFormattingObject(_C("SysTimeChange_Condition"), _C("[Log] LIKE '%System Time Modified%'"), false);
                ExpressionFormattingObject LowFlag_Condition = new ExpressionFormattingObject(_C("LowFlag_Condition"), _C("LowFlag= 'True'"), true);
                ExpressionFormattingObject HighFlag_Condition = new ExpressionFormattingObject(_C("HighFlag_Condition"), _C("HighFlag= 'True'"), true);
                ExpressionFormattingObject NegativeDW_Condition = new ExpressionFormattingObject(_C("NegativeDW_Condition"), _C("[Log] LIKE '%DW%'"), true);

                // This rule sets a cell background, while the start, stop, pause and time-change
                // rules set text colors.
                LastStartStopped_Condition.CellBackColor = ColorTranslator.FromHtml(GraphOptions.ChartTextColor);
                START_Condition.CellForeColor = ColorTranslator.FromHtml(GraphOptions.ChartWarningAlarmColor);
                STOP_Condition1.CellForeColor = ColorTranslator.FromHtml(GraphOptions.ChartCriticalAlarmColor);
                STOP_Condition2.CellForeColor = ColorTranslator.FromHtml(GraphOptions.ChartDangerColor);
                PAUSE_Condition.CellForeColor = ColorTranslator.FromHtml(GraphOptions.ChartMaskedColor);
                SYSTIMECHANGED_Condition.CellForeColor = ColorTranslator.FromHtml(GraphOptions.ChartMarkerColor);
                LowFlag_Condition.RowBackColor = qg;
                HighFlag_Condition.RowBackColor = qh;
                NegativeDW_Condition.RowBackColor = qi;

                // Each list is cleared first, so a repeated full setup does not stack duplicate
                // rules. The same rule objects are shared across several columns.
                LoggerDataGrid.Columns[0].ConditionalFormattingObjectList.Clear();
                LoggerDataGrid.Columns[0].ConditionalFormattingObjectList.Add(PAUSE_Condition);
                LoggerDataGrid.Columns[0].ConditionalFormattingObjectList.Add(LowFlag_Condition);
                LoggerDataGrid.Columns[0].ConditionalFormattingObjectList.Add(HighFlag_Condition);
                LoggerDataGrid.Columns[0].ConditionalFormattingObjectList.Add(NegativeDW_Condition);
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Clear();
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Add(STOP_Condition1);
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Add(SYSTIMECHANGED_Condition);
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Add(LowFlag_Condition);
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Add(HighFlag_Condition);
                LoggerDataGrid.Columns[1].ConditionalFormattingObjectList.Add(NegativeDW_Condition);
                LoggerDataGrid.Columns[2].ConditionalFormattingObjectList.Clear();
                LoggerDataGrid.Columns[2].ConditionalFormattingObjectList.Add(START_Condition);
                LoggerDataGrid.Columns[2].ConditionalFormattingObjectList.Add(LowFlag_Condition);
                LoggerDataGrid.Columns[2].ConditionalFormattingObjectList.Add(HighFlag_Condition);
                LoggerDataGrid.Columns[2].ConditionalFormattingObjectList.Add(NegativeDW_Condition);
                // The threshold-stop and combined Log rules go only on column 8.
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Clear();
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Add(STOP_Condition2);
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Add(LowFlag_Condition);
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Add(HighFlag_Condition);
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Add(NegativeDW_Condition);
                LoggerDataGrid.Columns[8].ConditionalFormattingObjectList.Add(LastStartStopped_Condition);

                // The humidity column is hidden when the logger has no humidity.
                if (!HasHumidity)
                    LoggerDataGrid.Columns[7].IsVisible = false;

                // There is no public setter used here, so the page size is set through a
                // non-public instance field named DataView read by reflection. If that field is
                // absent, GetField returns null and the next call throws.
                RadDataView<GridViewRowInfo> rc = (RadDataView<GridViewRowInfo>)LoggerDataGrid.GridViewElement.Template.ListSource.CollectionView;
                ((GridViewTemplate)typeof(RadDataView<GridViewRowInfo>).GetField(_C("DataView"), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rc)).PageSize = 57;
                // Handlers are attached only inside the first-load branch. A scale or specs change
                // runs it again, so each is detached first and still runs once.
                LoggerDataGrid.CellFormatting -= new CellFormattingEventHandler(LoggerDataGrid_CellFormatting);
                // Detaching before attaching keeps a single subscription even when this block runs
                // many times.
                LoggerDataGrid.ContextMenuOpening -= new ContextMenuOpeningEventHandler(GridMenuOpening);
                LoggerDataGrid.CellFormatting += new CellFormattingEventHandler(LoggerDataGrid_CellFormatting);
                LoggerDataGrid.ContextMenuOpening += new ContextMenuOpeningEventHandler(GridMenuOpening);
            }

            // Runs after every call, whether or not the full setup ran.
            RefreshGrid();
        }
    }
}
