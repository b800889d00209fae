/*
 * Sets up, restores and rebuilds the logger's line chart on the Document form. InitialiseChart
 * creates one DateTime line series and styles the first chart area's axes, then calls helpers for
 * events, the custom scroller, grid lines, markers and appearance. LoadZoomed reapplies a saved
 * zoom window from xmlchartzoom and redraws the plot lines for the new view. ResetChartDisplay
 * suspends the chart, rebuilds labels, background, range, series, legend, markers and crosshair
 * while resetchart is set, then refreshes it and updates the report if its page is showing.
 */
using System;
using System.Data;
using Telerik.ReportViewer.WinForms;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using System.Xml;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document
    {

        private void InitialiseChart()
        {
            // Only the first chart area is configured, and the series is bound to it by the name
            // taken from the string table.
            ChartArea chartArea = LoggerChartView.ChartAreas[0];
            Series series = new Series(SeriesInfo.LINE_CHART);

            series.ChartArea = Singletons.StringTable.GetString(198);
            series.ChartType = SeriesChartType.Line;
            series.XValueType = ChartValueType.DateTime;
            series.IsVisibleInLegend = false;
            series.Color = Color.Blue;

            LoggerChartView.Series.Add(series);
            // With these combined flags, X labels can shrink, turn in 90-degree steps or wrap to
            // fit.
            chartArea.AxisX.LabelAutoFitStyle =
            LabelAutoFitStyles.DecreaseFont | LabelAutoFitStyles.LabelsAngleStep90 | LabelAutoFitStyles.WordWrap;
            chartArea.AxisX.MajorGrid.LineColor = Color.Silver;
            chartArea.AxisX.IsLabelAutoFit = true;

            chartArea.AxisY.LabelStyle.Format = Singletons.StringTable.GetString(22079);
            chartArea.AxisY2.LabelStyle.Format = Singletons.StringTable.GetString(22079);
            chartArea.AxisY.MajorTickMark.Size = 1F;
            chartArea.AxisY2.MajorTickMark.Size = 1F;
            chartArea.AxisX.MajorTickMark.Size = 1F;
            chartArea.AxisY.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisY2.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea.AxisY2.MajorGrid.LineColor = Color.LightGray;
            chartArea.AxisX.LineWidth = 1;
            chartArea.AxisY.LineWidth = 1;
            chartArea.AxisY2.LineWidth = 1;
            chartArea.BorderWidth = 1;
            chartArea.BorderColor = InternalConstants.ChartBorderColor;

            chartArea.BorderDashStyle = ChartDashStyle.Solid;
            // The area fills the whole control, since ElementPosition is given in percent.
            chartArea.Position = new ElementPosition(0, 0, 100, 100);

            if (InternalConstants.AppSettings.ChartOptions.IsAntiAliasAndShadows)
                LoggerChartView.AntiAliasing = AntiAliasingStyles.All;
            else
                LoggerChartView.AntiAliasing = AntiAliasingStyles.None;

            SetChartEvents(LoggerChartView);
            // Integer division sets the scroller argument, so 2500 rows give 2 and any count under
            // 1000 gives 0.
            CreateCustomScroller(LoggerChartView, charttable.Rows.Count / 1000, 0);
            LoggerChartView.Images.Add(new NamedImage(Singletons.StringTable.GetString(27282), Properties.Resources.ChartCursor));
            LoggerChartView.BackColor = Color.White;

            // These run last, after the series and area settings above are in place.
            SetGridLines();
            SetChartMarkers();
            SetChartAppearance();
        }

        private void LoadZoomed(int RowCount)
        {
            if (xmlchartzoom != null)
            {
                try
                {
                    ChartArea area = LoggerChartView.ChartAreas[0];
                    XmlNode scaleNode = xmlchartzoom["Scale"];
                    XmlNode upnode = xmlchartzoom["From"];
                    XmlNode downnode = xmlchartzoom["To"];
                    XmlNode leftnode = xmlchartzoom["Left"];
                    XmlNode rightnode = xmlchartzoom["Right"];
                    XmlNode humiditynode = xmlchartzoom["Humidity"];

                    double up = Convert.ToDouble(upnode.InnerXml);
                    double down = Convert.ToDouble(downnode.InnerXml);
                    // Version is parsed with the invariant culture. Above 1.00, the saved To value
                    // counts back from the end of the log, so with loginterval 60, RowCount 101
                    // and a stored 600, down becomes 60 * 100 - 600 = 5400.
                    if (Convert.ToDouble(Version, System.Globalization.CultureInfo.InvariantCulture) > 1.00)
                    {
                        up = 0 + up;
                        down = loginterval * (RowCount - 1) - down;
                    }
                    // If either end lies outside the current X axis limits, the whole axis range
                    // is shown.
                    if (up < area.AxisX.Minimum || up > area.AxisX.Maximum || down < area.AxisX.Minimum || down > area.AxisX.Maximum)
                    {
                        up = area.AxisX.Minimum;
                        down = area.AxisX.Maximum;
                    }

                    area.AxisX.ScaleView.Zoom(up, down);
                    // ScaleAxisValue converts the primary Y values from savedscale to the current
                    // DocumentScale.
                    area.AxisY.ScaleView.Zoom(ScaleAxisValue(Convert.ToDouble(leftnode.InnerXml), savedscale, DocumentScale, 2), ScaleAxisValue(Convert.ToDouble(downnode.InnerXml), savedscale, DocumentScale, 2));

                    // The secondary axis values go through ScaleAxisValue only when HasHumidity is
                    // false; otherwise the stored values are used as read.
                    if (!HasHumidity)
                    {
                        area.AxisY2.ScaleView.Zoom(ScaleAxisValue(Convert.ToDouble(humiditynode.InnerXml), savedscale, DocumentScale, 2), ScaleAxisValue(Convert.ToDouble(rightnode.InnerXml), savedscale, DocumentScale, 2));
                    }
                    else
                    {
                        area.AxisY2.ScaleView.Zoom(Convert.ToDouble(humiditynode.InnerXml), Convert.ToDouble(rightnode.InnerXml));
                    }

                    // Plot lines use the view limits read back after zooming, not the requested
                    // values.
                    RecreateChartPlotLines(area.AxisX.ScaleView.ViewMinimum, area.AxisX.ScaleView.ViewMaximum, area.AxisY.ScaleView.ViewMinimum, area.AxisY.ScaleView.ViewMaximum, area.AxisY2.ScaleView.ViewMinimum, area.AxisY2.ScaleView.ViewMaximum);

                    zoomedload = true;
                }
                catch (Exception)
                {
                }
            }
        }

        private void ResetChartBackground()
        {
            // Strip lines on both Y axes are cleared first, so SetGridLines and SetChartTitles
            // start from empty strip collections.
            LoggerChartView.ChartAreas[0].AxisY.StripLines.Clear();
            LoggerChartView.ChartAreas[0].AxisY2.StripLines.Clear();

            SetGridLines();
            SetChartTitles(LoggerChartView);
        }

        internal void ResetChartDisplay(bool UpdateOptions = false)
        {
            // GraphOptions is reloaded from the application chart options only when the caller
            // asks for it.
            if (UpdateOptions)
                GraphOptions = Functions.DeepClone<ChartOptions>(InternalConstants.AppSettings.ChartOptions);

            DocumentScale = (SENSOR_SCALE)MainForm.ScaleValue;
            Cursor = Cursors.WaitCursor;
            SuspendChart(LoggerChartView);
            // resetchart stays true for the whole rebuild and is cleared just before RefreshChart.
            resetchart = true;

            // LimitsReset is a one-shot request: the scroller is rebuilt once and the flag is
            // cleared.
            if (MainForm.LimitsReset)
            {
                CreateCustomScroller(true);
                MainForm.LimitsReset = false;
            }

            labelchange = true; //for legends
            SetLabelsXAxis();
            LoggerChartView.ContextMenuStrip.Items.Clear();
            ResetChartBackground();
            SetChartRange(true);
            DrawSingleChart(false);
            SetChartLegend();
            SetChartMarkers();
            ResetChartCrosshair();

            resetchart = false;
            LoggerChartView.RefreshChart();
            // The report is rebuilt only when its page is the selected one.
            if (DocumentView.SelectedPage == DocumentReport)
                DisplayReport(ref LoggerReportView, true, true, true, Singletons.ReportBookHolder.Book);
            Cursor = Cursors.Default;
        }
    }
}
