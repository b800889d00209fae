using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Localization;
using Telerik.WinControls.RichTextEditor;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls.RichTextEditor.Commands;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI.Export.GridViewExport;



namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Each block below runs for the page now selected. The chart block's else runs for every
        /// other page, so leaving the chart always resets the grid styles and detaches the mouse
        /// handlers. If no page matches, SelectedTab keeps its previous value and that value is
        /// still reported to the main window.
        /// </summary>
        private void Document_TabChanged(object Sender, EventArgs e)
        {
            // Detemine whether the tab has changed from the report view to the data view
            if (DocumentView.SelectedPage == DocumentData)
            {
                // Hide the chart grid lines
                UpdateDataGridControl(this, Properties.Settings.Default.DataChartGrids, Properties.Settings.Default.ChartGrids);
                
                // On the data page, both chart controls follow the user settings directly.
                ChartRangeSelect.Visible = Properties.Settings.Default.DataChartDropdown;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.DATA;
            }

            //Detemine whether the tab has changed from the Summary view to the Chart View
            if (DocumentView.SelectedPage == DocumentChart)
            {

                // Ensures that the chart has the correct dashed/solid styles set
                if (LoggerChartView.ChartAreas[0].AxisX.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;
                // The grid style is written only when it differs, so an unchanged setting causes
                // no redundant property change.
                if (LoggerChartView.ChartAreas[0].AxisY.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;
                if (LoggerChartView.ChartAreas["Light"].AxisX.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas["Light"].AxisX.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;

                // The chart takes the panel's position and back colour so it sits over the panel
                // seamlessly.
                LoggerChartView.Location = ChartAreaPanel.Location;
                LoggerChartView.BackColor = ChartAreaPanel.BackColor;

                // These handlers are attached each time the chart page is selected and detached
                // when any other page is selected. The two must stay paired, because a second +=
                // without a -= in between would run each handler twice.
                LoggerChartView.MouseEnter += new EventHandler(ChartControl_MouseEnter);
                LoggerChartView.MouseLeave += new EventHandler(ChartControl_MouseLeave);

                // Only offer the chart range dropdown where the logger supports it
                ChartRangeSelect.Visible = (ProductInfo.ProductFamily <= (uint)ReaderProductType.UW99) ? Properties.Settings.Default.DataChartDropdown : ProductInfo.ProductSubType > (uint)ReaderProductType.UW270;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.CHART;
            }
            else
            {
                // Ensure we are not currently adding an annotation if we have selected a tab other then the chart
                if (LoggerChartView.ChartAreas[0].AxisX.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;
                if (LoggerChartView.ChartAreas[0].AxisY.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;
                if (LoggerChartView.ChartAreas["Light"].AxisX.MajorGrid.LineDashStyle != (ChartDashStyle)Properties.Settings.Default.ChartGrids)
                    LoggerChartView.ChartAreas["Light"].AxisX.MajorGrid.LineDashStyle = (ChartDashStyle)Properties.Settings.Default.ChartGrids;

                // A handler created from the same method and target compares equal, so this
                // removes the one added on the chart page. Removing a handler that was never added
                // has no effect, so this is harmless on the first switch between non-chart pages.
                LoggerChartView.MouseEnter -= new EventHandler(ChartControl_MouseEnter);
                LoggerChartView.MouseLeave -= new EventHandler(ChartControl_MouseLeave);

                // The annotation window is left open and brought to the front, but annotating
                // stops once the chart page is no longer shown.
                if (annotatewindow != null)
                {
                    annotatewindow.BringToFront();
                    Annotating = false;
                }
            }

            //Detemine whether the tab has changed from the Data view to the Summary view
            if (DocumentView.SelectedPage == DocumentSummary)
            {
                // Ensure the stats data is updated
                DisplayStatistics();

                // Hide tho show chart range dropdown button
                ChartRangeSelect.Visible = Properties.Settings.Default.DataChartDropdown;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.SUMMARY;
            }

            if (DocumentView.SelectedPage == DocumentDay)
            {
                // Ensure the stats data is updated
                DisplayDayStats();

                // Show the text range chart dropdown button
                ChartRangeSelect.Visible = Properties.Settings.Default.DataChartDropdown;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.DAYSUMMARY;
            }

            // Detemine whether the tab has changed from the Summary view to the Report View
            if (DocumentView.SelectedPage == DocumentReport)
            {
                //code to decide what report we should show
                DisplayReport(ref this.LoggerReportView);

                // Hide tho show chart range dropdown button
                ChartRangeSelect.Visible = Properties.Settings.Default.DataChartDropdown;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.REPORT;

                // An NTC 2000 needs the report generated a second time
                if ((int)ProductInfo.ProductType == (int)ReaderProductType.NTC2000)
                {
                    // SelectedTab is already Report when the report is generated the second time.
                    DisplayReport(ref this.LoggerReportView);
                }
            }

            // Detemine whether the tab has changed from the Report view to the DayReport view
            if (DocumentView.SelectedPage == DocumentDayChart)
            {
                // Update the UI with the relevant day chart data
                DrawDayChart();

                // Show the day report dropdown button
                ChartRangeSelect.Visible = Properties.Settings.Default.DataChartDropdown;
                ChartControlsToggle.Visible = Properties.Settings.Default.DataChartShowButton;

                // Update the selected tab
                SelectedTab = SELECTEDTAB.DAYCHART;
            }

            // Let the main window know which tab is now selected
            ((MainForm)Application.OpenForms[0]).UpdateSelectedTab(SelectedTab, (SelectedTab == SELECTEDTAB.DAYSUMMARY) ? DayRealTime : RealTime);
        }

        /// <summary>
        /// Chart options are reset first, then the summary is refreshed.
        /// </summary>
        internal void ResetDocumentOptions()
        {
            ResetChartDisplay(true);
            DisplayStatistics();
        }

        /// <summary>
        /// The chart is repainted and the report is told its chart image is out of date, whether or
        /// not the pages are removed.
        /// </summary>
        internal void AfterManualScaling(bool Hidden)
        {
            // Repaint the chart
            LoggerChartView.Invalidate();

            // Remove the data and chart pages when hidden
            if (Hidden == true)
            {
                // Remove only takes the pages out of the tab control and does not dispose them.
                // Once removed, they can no longer be selected, so their TabChanged blocks cannot
                // run.
                DocumentView.Controls.Remove(DocumentData);
                DocumentView.Controls.Remove(DocumentChart);
            }

            // Chart image is no longer valid
            RefreshReport();
        }

        #region Document Events

        /// <summary>
        /// Resize handling is delegated; the document passes itself so the shared code can act on
        /// it.
        /// </summary>
        private void Document_ResizeBegin(object sender, EventArgs e)
        {
            SuspendChart(LoggerChartView);
        }

        private void Document_ResizeEnd(object sender, EventArgs e)
        {
            LoggerChartView.RefreshChart();
        }

        #endregion //Document Events

        #region ChartControl Events

        /// <summary>
        /// Gives the chart keyboard focus when the mouse enters it, but only while ChartActiveValue
        /// is true. When the window is docked and focus is already inside this document, focus
        /// moves within the document. Otherwise the host window must already hold focus, so focus
        /// is never taken from another window. Focus is never taken while the selected annotation
        /// is in annotation mode.
        /// </summary>
        private void ChartControl_MouseEnter(object Sender, EventArgs e)
        {
            if (LTAnalyzerCommon.Returns.ChartActiveValue())
            {
                // This assumes the document's parent is a HostWindow. Any other parent makes the
                // cast throw, and a null parent throws on DockState.
                if (((HostWindow)Parent).DockState != DockState.Floating && ContainsFocus)
                {
                    if (LoggerChartView != null && !LoggerChartView.Focused)
                    {
                        // Do not take the focus while annotating
                        if (AnnotationSelected == null)
                            LoggerChartView.Focus();
                        else if (!AnnotationSelected.IsSelected)
                            LoggerChartView.Focus();
                    }
                }
                else if (((HostWindow)Parent).ContainsFocus && LoggerChartView != null && !LoggerChartView.Focused)
                {
                    // Do not take the focus while annotating
                    if (AnnotationSelected == null)
                        LoggerChartView.Focus();
                    else if (!AnnotationSelected.IsSelected)
                        LoggerChartView.Focus();
                }
            }
        }

        /// <summary>
        /// Mirrors the checks in MouseEnter, but hands focus to the chart's parent instead of the
        /// chart. It uses the same rules for ChartActiveValue, dock state and annotation mode.
        /// </summary>
        private void ChartControl_MouseLeave(object Sender, EventArgs e)
        {
            if (LTAnalyzerCommon.Returns.ChartActiveValue())
            {
                if (((HostWindow)Parent).DockState != DockState.Floating && ContainsFocus)
                {
                    if (LoggerChartView != null && !LoggerChartView.Focused)
                    {
                        // Hand the focus back to the chart's container
                        if (AnnotationSelected == null)
                            LoggerChartView.Parent.Focus();
                        else if (!AnnotationSelected.IsSelected)
                            LoggerChartView.Parent.Focus();
                    }
                }
                else if (((HostWindow)Parent).ContainsFocus && LoggerChartView != null && !LoggerChartView.Focused)
                {
                    // Hand the focus back to the chart's container
                    if (AnnotationSelected == null)
                        LoggerChartView.Parent.Focus();
                    else if (!AnnotationSelected.IsSelected)
                        LoggerChartView.Parent.Focus();
                }
            }
        }

        #endregion //ChartControl Events
    }
}
