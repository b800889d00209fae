/*
 * Builds the x-axis labels for the multi-chart view and fills the chart-options command bar from
 * the current display flags. CustomiseLabels, an event handler, clears the x-axis custom labels
 * and rebuilds them over the whole axis or the zoomed view, spaced in whole multiples of one
 * Interval tick. Each label shows either the time elapsed since the axis minimum or a formatted
 * date and time, depending on RealTime. DisplayChartOptions may line up the option controls in one
 * column, sets their toggle states from the current flags, and then shows the bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using DraveFen;
using ST = Telerik.Reporting;

using RVS = Telerik.ReportViewer.WinForms;

using Telerik.WinControls.UI;


namespace DraveFen.DorveLia
{
    public partial class MultiDoc : DocumentBase
    {
        /// <summary>
        /// Every call rebuilds the labels from scratch, so repeated calls do not pile up labels.
        /// </summary>
        private void CustomiseLabels(object Sender, EventArgs e)
        {
            var xAxis = MultiChartView.ChartAreas[0].AxisX;
            xAxis.CustomLabels.Clear();
            var t = DateTime.FromOADate(xAxis.Minimum);
            var Start = xAxis.Minimum;
            var Finish = xAxis.Maximum;
            // When the view minimum is a number, labels cover only the visible view range instead
            // of the whole axis.
            if (!double.IsNaN(xAxis.ScaleView.ViewMinimum))
            {
                Start = xAxis.ScaleView.ViewMinimum;
                Finish = xAxis.ScaleView.ViewMaximum;
            }
            // Target spacing between labels in OLE date days, for example a one-hour view (about
            // 0.04167 days) with a label count of 10 gives about 0.004167 days, or 360 seconds.
            var labelRange = (Finish - Start)/GetLabelCount(ChartAreaPanel);
            double tickRange;
            double rangeEnd;
            var nextTick = t.Add(TimeSpan.FromMilliseconds(Interval));
            // One tick is Interval milliseconds, converted to days by adding it to the axis
            // minimum and subtracting, so an Interval of 1000 gives about 1/86400 days.
            tickRange = nextTick.ToOADate() - xAxis.Minimum;
            // Labels are never closer together than one tick.
            if (labelRange < tickRange)
                labelRange = tickRange;
            // Rounds the spacing down to a whole number of ticks. For example, one hour over 7
            // labels is about 514.3 seconds, which becomes about 514 ticks of one second.
            labelRange -= labelRange % tickRange;
            // Each label spans half the spacing on either side of its position, capped at half a
            // day.
            rangeEnd =  labelRange / 2;
            if (rangeEnd > 0.5)
                rangeEnd = 0.5;
            // Aligns axis intervals with the tick cycle of the axis minimum. A minimum at
            // 10:00:00.250 with an Interval of 1000 gives 250.
            xAxis.IntervalOffset = t.TimeOfDay.TotalMilliseconds%Interval;
            if (!RealTime)
            {
                // If Finish is below Start, no labels are added.
                for (double r = Start; r <= Finish; r += labelRange)
                {
                    // Elapsed time is measured from the axis minimum, not the view start, so a
                    // zoomed view still shows time since the start of the data.
                    var elapsed = DateTime.FromOADate(r) - DateTime.FromOADate(xAxis.Minimum);
                    var lbl = new CustomLabel();
                    lbl.FromPosition = r - rangeEnd;
                    lbl.ToPosition = r + rangeEnd;
                    lbl.Text = TimeFormatting.FormatElapsedTime(elapsed);
                    lbl.ForeColor = InternalConstants.ChartLabelColor;
                    xAxis.CustomLabels.Add(lbl);
                }
                // While elapsed labels are shown, ChartControlRealTime is enabled and
                // ChartControlElapsedTime is disabled; the real-time branch reverses this.
                ChartControlRealTime.Enabled = true;
                ChartControlElapsedTime.Enabled = false;
            }
            else
            {
                // The label format joins the configured date format and time format.
                var DateTimeFormat = Settings.Default.ChartOptions.DateFormat + "" + Settings.Default.ChartOptions.TimeFormat;
                // Set on the axis label style as well as on each custom label.
                xAxis.LabelStyle.Format = DateTimeFormat;
                for (double r = Start; r <= Finish; r += labelRange)
                {
                    var lbl = new CustomLabel();
                    lbl.FromPosition = r - rangeEnd;
                    lbl.ToPosition = r + rangeEnd;
                    lbl.Text = DateTime.FromOADate(r).ToString(DateTimeFormat);
                    lbl.ForeColor = InternalConstants.ChartLabelColor;
                    xAxis.CustomLabels.Add(lbl);
                }
                ChartControlRealTime.Enabled = false;
                ChartControlElapsedTime.Enabled = true;
            }

        }

        /// <summary>
        /// Fills the chart-options command bar: an optional layout pass, then toggle states, then
        /// visibility.
        /// </summary>
        private void DisplayChartOptions()
        {
            // Refreshes the bar before any control is measured or moved.
            CommandBarChartControls.Refresh();
            Point pt = default;
            Size sz = default;
            // Under this culture condition, ten controls are moved to the left edge, keep their
            // own vertical position and get one shared size.
            if (InternalConstants.Culture.Name == "")
            {
                pt = new Point();
                sz = new Size();
                pt.X = 0;
                Point ptH = ChartControlAnnotationsCheck.Location;
                pt.Y = ptH.Y;
                // The shared width comes from the annotations check before it is resized, and the
                // shared height comes from ChartControlAnnotations.
                sz.Width = ChartControlAnnotationsCheck.Width;
                Size szH = ChartControlAnnotations.Size;
                sz.Height = szH.Height;
                ChartControlAnnotationsCheck.Location = pt;
                ChartControlAnnotationsCheck.Size = sz;

                ptH = ChartControlInspectionMarksCheck.Location;
                pt.Y = ptH.Y;
                ChartControlInspectionMarksCheck.Location = pt;
                ChartControlInspectionMarksCheck.Size = sz;

                ptH = ChartControlAlignCharts.Location;
                pt.Y = ptH.Y;
                ChartControlAlignCharts.Location = pt;
                ChartControlAlignCharts.Size = sz;

                ptH = ChartControlDownloadMarksCheck.Location;
                pt.Y = ptH.Y;
                ChartControlDownloadMarksCheck.Location = pt;
                ChartControlDownloadMarksCheck.Size = sz;

                ptH = ChartControlPauseMarksCheck.Location;
                pt.Y = ptH.Y;
                ChartControlPauseMarksCheck.Location = pt;
                ChartControlPauseMarksCheck.Size = sz;

                // ChartControlAlertRange is laid out here but gets no toggle state below.
                ptH = ChartControlAlertRange.Location;
                pt.Y = ptH.Y;
                ChartControlAlertRange.Size = sz;
                ChartControlAlertRange.Location = pt;

                ptH = ChartControlXGridsCheck.Location;
                pt.Y = ptH.Y;
                ChartControlXGridsCheck.Size = sz;
                ChartControlXGridsCheck.Location = pt;

                ptH = ChartControlYGridsCheck.Location;
                pt.Y = ptH.Y;
                ChartControlYGridsCheck.Size = sz;
                ChartControlYGridsCheck.Location = pt;

                ptH = ChartControlValidatedCheck.Location;
                pt.Y = ptH.Y;
                ChartControlValidatedCheck.Location = pt;
                ChartControlValidatedCheck.Size = sz;

                ptH = ChartControlShowLegendCheck.Location;
                pt.Y = ptH.Y;
                ChartControlShowLegendCheck.Location = pt;
                ChartControlShowLegendCheck.Size = sz;
            }

            // Each toggle below is set On or Off to match its flag. Annotations and legend come
            // from local fields; the others come from GraphOptions.
            if (showannotations)
            {
                ChartControlAnnotationsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlAnnotationsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowInspectionMarks)
            {
                ChartControlInspectionMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlInspectionMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowDownloadMarks)
            {
                ChartControlDownloadMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlDownloadMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowPause)
            {
                ChartControlPauseMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlPauseMarksCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowXGrid)
            {
                ChartControlXGridsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlXGridsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowYGrid)
            {
                ChartControlYGridsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlYGridsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (GraphOptions.ShowValidated)
            {
                ChartControlValidatedCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlValidatedCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            // Uses the GraphOptions property name as it is spelled.
            if (GraphOptions.AlingCharts)
            {
                ChartControlAlignCharts.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlAlignCharts.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            if (showchartlegend)
            {
                ChartControlShowLegendCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            else
            {
                ChartControlShowLegendCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }

            // The bar is shown only after every toggle state has been set.
            CommandBarChartControls.VisibleInCommandBar = true;
        }
    }
}
