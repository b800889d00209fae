/*
 * Builds the tables shown in the logger's data grid and keeps comments edited in that grid in step
 * with the document. GetDataGridTable copies the schema of Readings, reshapes its columns for the
 * caller, and fills rows either from the chart's visible X range or by position relative to the
 * start delay. The begin-edit handler stores which reading is being edited and raises a flag. The
 * value-changed handler relies on that flag and index to write the comment into Readings and the
 * Comments list, then clears the flag.
 */
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {

        internal DataTable GetDataGridTable(int Selection, bool NeedEvents = false, bool FlagColumns = false, bool ForceZoom = false)
        {
            if (Selection == (int)ChartDataSetComboChoices.Recommended)
                Selection = (int)ChartRangeSelect.SelectedIndex;

            // Clone copies only the schema, so the table starts empty; Record is moved to the
            // front so it leads the grid.
            DataTable MyDataTable = Readings.Clone();
            MyDataTable.Columns[InternalConstants.Record].SetOrdinal(0);

            if (NeedEvents == false)
            {
                // Without NeedEvents the last two columns of the cloned schema are dropped,
                // whatever they hold, so the column order of Readings matters here.
                MyDataTable.Columns.RemoveAt(MyDataTable.Columns.Count - 1);
                MyDataTable.Columns.RemoveAt(MyDataTable.Columns.Count - 1);
            }

            if (FlagColumns)
            {
                // Flag columns are appended as integers after all reading columns.
                MyDataTable.Columns.Add(InternalConstants.Date, typeof(int));
                MyDataTable.Columns.Add(InternalConstants.Time, typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagTempCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagRHCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagLightCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagBatteryCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagProbeCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagDewpointCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagVPDCol"), typeof(int));
                MyDataTable.Columns.Add(InternalConstants.ResM.GetString("DocFlagAlarmCol"), typeof(int));
            }

            // A zoomed chart, or ForceZoom, limits rows to the visible X range; otherwise
            // Selection decides which rows are kept.
            if (ForceZoom == true || lastzoomx > 0)
            {
                // The view bounds are cut to whole seconds: a view of 120.7 to 300.9 gives 120 to
                // 300, so a reading at 300.5 seconds is left out.
                int min = (int)LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                int max = (int)LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum;

                foreach (DataRow MyRow in Readings.Rows)
                {
                    if (((TimeSpan)MyRow[InternalConstants.TotalSeconds]).TotalSeconds >= min)
                        if (((TimeSpan)MyRow[InternalConstants.TotalSeconds]).TotalSeconds <= max)
                            PopulateRow(MyRow, ref MyDataTable, NeedEvents, FlagColumns);
                }
            }
            else
            {
                long total = 0;
                foreach (DataRow dr in Readings.Rows)
                {
                    // total is the row's position in Readings. With StartDelay 5, Selection 1
                    // keeps rows 5 onward and Selection 3 keeps only rows 0 to 4. Values below 1
                    // or above 4 keep every row, while 2 and 4 add none in this branch.
                    if (Selection < 1 || Selection > 4 || (Selection == 1 && total >= ProductInfo.StartDelay) || (Selection == 3 && total < ProductInfo.StartDelay))
                        PopulateRow(dr, ref MyDataTable, NeedEvents, FlagColumns);
                    total += 1;
                }
            }
            return MyDataTable;
        }

        private void GridMenuOpening(object sender, ContextMenuOpeningEventArgs e)
        {
            RadGridView gridview = sender as RadGridView;
            if (gridview.CurrentRow != null)
            {
                RadMenuItem Item = new RadMenuItem();
                Item.Text = InternalConstants.ResM.GetString("LMCopy");
                Item.Click += new EventHandler(CopyClick2);
                RadMenuItem AllItem = new RadMenuItem();
                AllItem.Text = InternalConstants.ResM.GetString("LMCopyAll");
                AllItem.Click += new EventHandler(CopyAllClick2);
                // Default items are cleared so only the two copy entries show; with no current row
                // the menu is left unchanged.
                e.ContextMenu.Items.Clear();
                e.ContextMenu.Items.Insert(0, Item);
                e.ContextMenu.Items.Insert(1, AllItem);
                // The copy click handlers work from this stored grid.
                contextmenuinvoker = gridview;
            }
        }

        private void LoggerDataGrid_CellBeginEdit(object sender, GridViewCellCancelEventArgs e)
        {
            // The row's 1-based record number is mapped back to its index in Readings.Rows, so
            // filtered or zoomed views still edit the matching reading.
            roweditindex = Convert.ToInt32(e.Row.Cells[InternalConstants.Record].Value) - 1;
            // Marks the next value change as a user edit; CellValueChanged ignores changes made
            // while this is false.
            gridediting = true;
        }

        private void LoggerDataGrid_CellValueChanged(object Sender, GridViewCellEventArgs e)
        {
            if (gridediting == true)
            {
                ((DataRow)Readings.Rows[roweditindex])[InternalConstants.Comment] = e.Value;
                bool exists = false;
                // Comment entries use the 1-based record number: with roweditindex 6 the reading
                // is Readings.Rows[6] and the entry's Index is 7.
                for (int i = 0; i < Comments.Entries.Count; i++)
                {
                    if (Comments.Entries[i].Index == roweditindex + 1)
                    {
                        exists = true;
                        if (e.Value != null)
                        {
                            if (e.Value.ToString().Length > 0)
                            {
                                Comments.Entries[i].Text = Convert.ToString(e.Value);
                                continue;
                            }
                        }
                        // A null or empty value deletes the existing entry instead of storing
                        // blank text.
                        Comments.Entries.RemoveAt(i);
                        break;
                    }
                }
                // A new entry is added only for non-empty text, so clearing a row that had no
                // entry leaves the list unchanged.
                if (exists == false)
                { 
                    if (e.Value != null)
                    {
                        if (((string)e.Value).Length > 0)
                        {
                            Comment comment = new Comment(roweditindex + 1, Convert.ToString(e.Value));
                            Comments.Entries.Add(comment);
                        }
                    }
                }
                // Modified is set whenever an edit is handled, because Readings was written even
                // if the list did not change. The flag is then cleared so later value changes are
                // ignored.
                this.Modified = true;
                gridediting = false;
            }
        }
    }
}
