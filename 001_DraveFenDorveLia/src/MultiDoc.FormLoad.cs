/*
 * Handles the load, shown and tab-change events of a document that presents logger data as a
 * chart, a data grid and a report on tabbed pages. Load runs the setup calls in a fixed order,
 * replays a saved subtitle and annotations, widens the chart-control toggle buttons, places the
 * overlay controls and hides the collapsible panel's built-in elements. Shown selects the chart
 * tab, hooks the chart's mouse enter and leave handlers and reports the tab to the parent
 * MainForm. A tab change formats the grid, re-hooks or unhooks the chart handlers, or rebuilds the
 * report, then reports the new tab to MainForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Reporting;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Defines a class which represents a telerik RadDocument within a
    /// RadDock user interface.
    /// </summary>
    public partial class MultiDoc : DocumentBase
    {
        private void MultiDoc_Load(object Sender, EventArgs e)
        {
            Change3rdPartyColors();
            DocIntialize();
            InitializeSingleSelectDataGridView();
            // The Omni flag is true only for the LTCLASS_OMNI type; the second flag is true only
            // when USBLogVersion is exactly the string "True", so "true" gives false.
            initChartPanel(ChartControlsPanel, dravefen_type == LTClassLibrary.LTCLASS_TYPE.LTCLASS_OMNI ? true : false, GlobalOptions.USBLogVersion == "True" ? true : false);
            Initiate_MultiSelect_Report(MultiChartView);
            SetGraphFormatting();
            LoggerDataGrid.Initialize();
            FormatMultiChartData();
            if (subtitle.Length > 0)
            {
                AddSubtitleToPlot(subtitle);
            }
            if (oldannotations != null)
            {
                // Saved annotations are replayed through AddPlaceMark and then cleared, so a later
                // Load does not add them again.
                for (int i = 0; i < oldannotations.Count; i++)
                {
                    AddPlaceMark(oldannotations[i]);
                }
                oldannotations = null;
            }
            if (chartsizeadjust > 0)
            {
                // Buttons are sized 32 pixels narrower than the chart panel; for example, a panel
                // width of 200 gives 168.
                int newwidth = chartpanelwidth - 32;
                for (int ii = CommandBarChartControls.HostedItems.Count - 1; ii >= 0; ii--)
                {
                    RadCommandBarBaseItem t = CommandBarChartControls.HostedItems[ii];
                    t.DisplayStyle = DisplayStyle.ImageAndText;
                    // The match is on the exact runtime type name, so only CommandBarToggleButton
                    // items get the resized, left-aligned checkbox.
                    if (t.GetType().Name == "CommandBarToggleButton")
                    {
                        RadCheckBox tbox = ((CommandBarToggleButton)t).HostedControl as RadCheckBox;
                        tbox.Size = new Size(newwidth, ((CommandBarToggleButton)t).Size.Height);
                        tbox.TextAlignment = ContentAlignment.MiddleLeft;
                        tbox.AutoSize = false;
                        tbox.Size = new Size(newwidth, ((CommandBarToggleButton)t).Size.Height);
                    }
                }
            }
            MultiChartPageView.TabAlignment = docmulti_tabalignment;
            // The offset scales with the display; at ScaleValue 1.5 the control sits at x 48, 48
            // pixels above the form's bottom edge.
            ChartRangeSelect.Location = new Point((int)(32 * MainForm.ScaleValue), Size.Height - (int)(32 * MainForm.ScaleValue));
            // The shift is relative to the current position, moving the control up 80 scaled
            // pixels (120 at ScaleValue 1.5).
            ChartControlAlertRange.Location = new Point(ChartControlAlertRange.Location.X, (int)(ChartControlAlertRange.Location.Y - 80 * MainForm.ScaleValue));
            ChartControlsPanel.Dock = DockStyle.Right;
            ChartControlsPanel.PanelElement.FindElement<NoRepaintCollapsiblePanelCollapsedContainerElement>().Visibility = ElementVisibility.Hidden;
            ChartControlsPanel.CollapsiblePanelElement.PanelContentElement.FindElement<NoRepaintCollapsiblePanelContentElement>().Visibility = ElementVisibility.Collapsed;

            // The controls panel is made visible only while GetGradeInfo runs, then hidden again.
            if ((GradeGraphFileName.Length > 0) && (GradeInputTextBoxControl != null))
            {                
                ChartControlsPanel.Visible = true;
                GetGradeInfo(null, GlobalOptions.ReflightGradingOpen);
                ChartControlsPanel.Visible = false;
            }

            foreach(Annotation annot in MultiChartView.Annotations)
            {
                annot.IsSizeAlwaysRelative = true;
                annot.IsMultiline = true;
                annot.IsTextAutoFit = true;
            }
            // Loaded is set only after every setup step above has finished.
            Loaded = true;
        }

        private void MultiDoc_Shown(object Sender, EventArgs e)
        {
            this.SelectedTab = SELECTEDTAB.CHART;
            MultiChartView.MouseEnter += new EventHandler(ChartControl_MouseEnter);
            MultiChartView.MouseLeave += new EventHandler(ChartControl_MouseLeave);

            // The cast requires the hosting form to be a MainForm; any other parent throws
            // InvalidCastException.
            MainForm parent = (MainForm)this.ParentForm;

            // The tab was just set to CHART, so RealTime rather than DayRealTime is passed here.
            parent.UpdateSelectedTab(this.SelectedTab, (this.SelectedTab != SELECTEDTAB.DAYSUMMARY) ? this.RealTime : this.DayRealTime);
            ChartRangeSelect.Visible = false;
            ChartRangeSelect.BringToFront();
            ChartControlsToggle.BringToFront();
            this.Processing = false;
        }

        private void MultiDoc_TabChanged(object Sender, EventArgs e)
        {
            if (MultiChartPageView.SelectedPage == MultiChartData)
            {
                // The first visit to the data page passes true; the flag is then cleared, so every
                // later visit passes false.
                FormatMultiChartData(dataGridFirstLoad);
                if (dataGridFirstLoad)
                    dataGridFirstLoad = false;
                ChartRangeSelect.Visible = false;
                ChartControlsToggle.Visible = false;
                SelectedTab = SELECTEDTAB.DATA;
            }
            if (MultiChartPageView.SelectedPage == MultiChartChart)
            {
                // The chart takes the location and size of ChartAreaPanel each time its page is
                // selected.
                MultiChartView.Location = ChartAreaPanel.Location;
                MultiChartView.Size = ChartAreaPanel.Size;
                MultiChartView.MouseEnter += new EventHandler(ChartControl_MouseEnter);
                MultiChartView.MouseLeave += new EventHandler(ChartControl_MouseLeave);
                SelectedTab = SELECTEDTAB.CHART;
                ChartRangeSelect.Visible = false;
                ChartRangeSelect.BringToFront();
                ChartControlsToggle.Visible = false;
                ChartControlsToggle.BringToFront();
                AddSubtitleToPlot(null);
            }
            else
            {
                // Removing a new delegate for the same method and instance detaches the handler
                // added earlier.
                MultiChartView.MouseEnter -= new EventHandler(ChartControl_MouseEnter);
                MultiChartView.MouseLeave -= new EventHandler(ChartControl_MouseLeave);
                if (annotatewindow != null)
                {
                    // The annotation window receives the current annotating state before
                    // annotating is switched off.
                    annotatewindow.SetButtonState(Annotating);
                    Annotating = false;
                }
            }

            if (MultiChartPageView.SelectedPage == MultiChartReport)
            {
                SelectedTab = SELECTEDTAB.REPORT;
                ChartRangeSelect.Visible = false;
                ChartRangeSelect.BringToFront();
                ChartControlsToggle.Visible = false;
                ChartControlsToggle.BringToFront();
                // The report is rebuilt from AdjustedReportDataSource every time the report page
                // is selected.
                CreateMultiReport(ref MultiLoggerReportView, false, false, AdjustedReportDataSource);
            }
            
            ((MainForm)this.ParentForm).UpdateSelectedTab(this.SelectedTab, (this.SelectedTab == SELECTEDTAB.DAYSUMMARY) ? this.DayRealTime : this.RealTime);
        }
    }
}
