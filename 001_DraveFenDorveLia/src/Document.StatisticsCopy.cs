/*
 * Part of the Document class that handles four jobs. It refreshes the report viewer when its
 * options change. It picks a statistic string for the chart from the current sensor's statistics.
 * It copies grid rows to the clipboard as tab-separated text, with rows ending in CRLF, date
 * columns split into date and time fields, and child rows placed under their parent. It also
 * builds the two-level statistics grid, linking master and child templates through "Column 1". The
 * copy methods share the clipboard field, and the menu handlers act on the grid held in
 * contextmenuinvoker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        // event handlers

        internal void ReportOptionsChange(object Sender, CancelEventArgs e)
        {
            // The sender must be a ReportViewer whose source is an InstanceReportSource wrapping a
            // SimpleReport, or a cast throws InvalidCastException.
            SimpleReport reportOptions = (SimpleReport)((InstanceReportSource)((ReportViewer)Sender).ReportSource).ReportDocument;
            this.setReportTitles(reportOptions);
            this.setReportLogo(reportOptions);
            this.setReportFooter(reportOptions, (string)ProgramOptions.GetOptionValue(Constants.REPORT_USED_FOR));
            // Titles, logo and footer are set on the report object first, and only then is
            // LoggerReportView's source replaced with what getReportInstance returns for its
            // current source.
            this.LoggerReportView.ReportSource = this.getReportInstance(this.LoggerReportView.ReportSource);
        }

        /// <summary>
        /// Scans the current sensor's statistics for the type cast from 1. If that gives no text,
        /// it falls back to a type chosen by the chart range selection. When several entries match
        /// a type, the last one wins, because each match overwrites value.
        /// </summary>
        internal string GetChartStatistics()
        {
            string value = string.Empty;
            for (int index = 0; index < ProductInfo.Sensors[SensorIndex].Statistics.Count; index++) {
                if (ProductInfo.Sensors[SensorIndex].Statistics[index].Type == (STATISTICS_TYPE)Enum.ToObject(
                        typeof(STATISTICS_TYPE), Enum.ToObject(typeof(STATISTICS_TYPE), 1))) {
                    value = this.formatStatisticValue(index);
                }
            }
            // An empty result from the first pass triggers the fallback, whether no entry matched
            // or formatStatisticValue returned an empty string.
            if (value.Length == 0) {
                // The type cast from -1 stays in use when the range selection is neither index 0
                // nor 1. For example, SelectedIndex 2 keeps it, so only entries of that type are
                // formatted.
                STATISTICS_TYPE type = (STATISTICS_TYPE)Enum.ToObject(typeof(STATISTICS_TYPE), -1);

                if (this.ChartRangeSelect.SelectedIndex == 0) {
                    type = (STATISTICS_TYPE)Enum.ToObject(typeof(STATISTICS_TYPE), 9);
                } else if (this.ChartRangeSelect.SelectedIndex == 1) {
                    type = (STATISTICS_TYPE)Enum.ToObject(typeof(STATISTICS_TYPE), 10);
                }

                for (int index = 0; index < ProductInfo.Sensors[SensorIndex].Statistics.Count; index++) {
                    if (ProductInfo.Sensors[SensorIndex].Statistics[index].Type == type) {
                        value = this.formatStatisticValue(index);
                    }
                }
            }
            // Returns an empty string when neither pass finds an entry that formats to text.
            return value;
        }

        private void CopyAllClick(object sender, EventArgs e)
        {
            // Both menu handlers read contextmenuinvoker at click time, so they copy whichever
            // grid that field holds then.
            this.CopyAllRows(this.contextmenuinvoker);
        }

        private void CopyClick(object sender, EventArgs e)
        {
            this.CopySelected(this.contextmenuinvoker);
        }

        private void CopyAllRows(RadGridView radGridView)
        {
            // The text is kept in the clipboard field and also placed on the system clipboard. The
            // program options decide whether sections are spaced.
            this.clipboard = this.CopyAllRowsToString(radGridView, ProgramOptions.ShouldSpaceGridSections());
            Clipboard.SetText(this.clipboard);
        }

        /// <summary>
        /// Cells are joined by tabs, each row ends with CRLF, and each parent row's child rows
        /// follow it directly. For example, a parent with cells "A" and "B" and one child with "1"
        /// and "2" gives "A\tB\r\n1\t2\r\n".
        /// </summary>
        string CopyAllRowsToString(RadGridView RadGridView, bool SpaceSections = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            IEnumerator<GridViewRowInfo> enumerator = RadGridView.Rows.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    GridViewRowInfo rowInfo = enumerator.Current;
                    for (int index = 0; index < rowInfo.Cells.Count; index++) {
                        if (index > 0) {
                            stringBuilder.Append("\t");
                        }
                        // Columns are matched by exact type. A date-time column becomes two
                        // fields, date then time, each in its app-setting format, so it fills two
                        // tab-separated slots. The cast needs the cell to hold a DateTime.
                        if (rowInfo.Cells[index].ColumnInfo.GetType() == typeof(GridViewDateTimeColumn)) {
                            DateTime d_time = (DateTime)rowInfo.Cells[index].Value;
                            string custom_date_time = d_time.ToString(InternalConstants.AppSettings.ChartOptions.DateFormat);
                            d_time = (DateTime)rowInfo.Cells[index].Value;
                            string d_timeString = d_time.ToString(InternalConstants.AppSettings.ChartOptions.TimeFormat);
                            stringBuilder.Append(custom_date_time);
                            StringBuilder sb1 = stringBuilder.Append("\t");
                            stringBuilder.Append(d_timeString);
                            // Skips the generic ToString append below, since the date and time
                            // fields are already written.
                            continue;
                        }
                        stringBuilder.Append(rowInfo.Cells[index].Value.ToString());
                    }
                    StringBuilder sb = stringBuilder.Append("\r\n");
                    // Child rows are written only for parents that have any.
                    if (rowInfo.ChildRows.Count > 0) {
                        IEnumerator<GridViewRowInfo> childEnumerator = rowInfo.ChildRows.GetEnumerator();
                        try {
                            while (childEnumerator.MoveNext()) {
                                GridViewRowInfo childRowinfo = childEnumerator.Current;
                                for (int childIndex = 0; childIndex < childRowinfo.Cells.Count; childIndex++) {
                                    if (childIndex > 0) {
                                        stringBuilder.Append("\t");
                                    }
                                    if (childRowinfo.Cells[childIndex].Value == null) {
                                        stringBuilder.Append("\t");
                                    }
                                    else {
                                        stringBuilder.Append(childRowinfo.Cells[childIndex].Value.ToString());
                                    }
                                }
                                StringBuilder sb2 = stringBuilder.Append("\r\n");
                            }
                        }
                        finally {
                            // Disposing in finally releases the child enumerator even when a
                            // cell's formatting throws partway.
                            if (childEnumerator != null) {
                                childEnumerator.Dispose();
                            }
                        }

                        // The two extra CRLFs after the last child leave two blank lines before
                        // the next parent row.
                        if (SpaceSections) {
                            // When copying multiple sections, separate the sections:
                            StringBuilder sb1 = stringBuilder.Append("\r\n");
                            StringBuilder sb2 = stringBuilder.Append("\r\n");
                        }
                    }
                }
            } finally {
                if (enumerator != null)
                    enumerator.Dispose();
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the same tab and CRLF text from top-level rows only, with no date splitting and
        /// no child rows.
        /// </summary>
        private void CopyGridRows(RadGridView RadGridView)
        {
            StringBuilder stringBuilder = new StringBuilder();
            IEnumerator<GridViewRowInfo> enumerator = RadGridView.Rows.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    GridViewRowInfo rowInfo = enumerator.Current;
                    for (int index = 0; index < rowInfo.Cells.Count; index++) {
                        if (index > 0) {
                            stringBuilder.Append("\t");
                        }
                        if (rowInfo.Cells[index].Value == null) {
                            stringBuilder.Append("\t");
                        }
                        else {
                            stringBuilder.Append(rowInfo.Cells[index].Value.ToString());
                        }
                    }
                    StringBuilder sb = stringBuilder.Append("\r\n");
                }
            } finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }

            // Overwrites the clipboard field, the same state CopyAllRows sets, before pushing the
            // text to the system clipboard.
            clipboard = stringBuilder.ToString();
            Clipboard.SetText(clipboard);
        }

        // Statistics View:
        private void CreateUnboundHierarchy()
        {
            // DeferRefresh holds off grid updates until it is disposed in finally, so the reset,
            // template setup and new relation show in a single refresh.
            IDisposable deferRefresh = LoggerStatisticsGrid.DeferRefresh();
            try
            {
                LoggerStatisticsGrid.MasterTemplate.Reset();
                this.SetupMasterForUnbound();
                GridViewTemplate viewTemplate = this.SetupChildForUnbound();
                // The relation matches master and child rows on their "Column 1" values, so each
                // child row shows under the parent whose "Column 1" equals its own.
                GridViewRelation rowViewRelation = new GridViewRelation(LoggerStatisticsGrid.MasterTemplate, viewTemplate);
                rowViewRelation.RelationName = "SummaryRelation";
                rowViewRelation.ParentColumnNames.Add("Column 1");
                rowViewRelation.ChildColumnNames.Add("Column 1");
                LoggerStatisticsGrid.Relations.Add(rowViewRelation);
            }
            finally
            {
                if (deferRefresh != null) {
                    deferRefresh.Dispose();
                }
            }

            LoggerStatisticsGrid.ContextMenuOpening += SummaryMenuOpening;
            this.LoggerStatisticsGrid.MasterTemplate.Columns[0].AutoSizeMode = BestFitColumnMode.DisplayedDataCells;
            try {
                int SelectedIndex = 0;
                int TallestString = 0;

                // Finds the child row with the longest text in cell 1 and reads its cell 0 as a
                // master row index. For example, children with lengths 3 and 7 select the second
                // child's cell 0. Any exception in this block, such as an index out of range, is
                // swallowed by the empty catch.
                for (int r = 0; r < this.LoggerStatisticsGrid.Rows.Count; r++) {
                    IEnumerator<GridViewRowInfo> childEnumerator = this.LoggerStatisticsGrid.Rows[r].ChildRows.GetEnumerator();
                    try {
                        while (childEnumerator.MoveNext()) {
                            GridViewRowInfo row = childEnumerator.Current;
                            if (row.Cells[1].Value.ToString().Length > TallestString) {
                                TallestString = row.Cells[1].Value.ToString().Length;
                                SelectedIndex = Convert.ToInt32(row.Cells[0].Value);
                            }
                        }
                    } finally {
                        if (childEnumerator != null) {
                            childEnumerator.Dispose();
                        }
                    }
                }
                this.LoggerStatisticsGrid.Rows[SelectedIndex].IsExpanded = true;

                // Every master row is then expanded, including the one expanded just above.
                for (int r = 0; r < this.LoggerStatisticsGrid.Rows.Count; r++) {
                    this.LoggerStatisticsGrid.Rows[r].IsExpanded = true;
                }
            } catch { }
        }

    }
}
