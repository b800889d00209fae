/*
 * Supplies the tooltip text for the day-summary chart and fits its Y axes to the daily temperature
 * range. ToolTipText2 picks text by the kind of chart element under the pointer. For a data point
 * it turns the X value into a day number or a formatted date, and it shifts back one day when the
 * point lies more than half an axis unit right of the pointer; in that case it reloads the value
 * from IsoTagDaySummary.DayStats. ZoomYAxis scans the same DayStats list, rounds its extremes
 * outward to an interval and zooms both Y axes of DayChartView's first chart area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        protected void ToolTipText2(object Sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // No tooltip is built while mousedowned is set.
            if (mousedowned) return;

            // Null hit results are rejected here because both the switch and the catch block
            // dereference e.HitTestResult.
            if (e == null || e.HitTestResult == null || e.HitTestResult.Object == null) return;

            try
            {
                switch (e.HitTestResult.ChartElementType)
                {
                    case ChartElementType.PlottingArea:
                        e.Text = DocumentName;
                        return;
                    case ChartElementType.Axis:
                        e.Text = e.HitTestResult.Axis.Title;
                        return;
                    case ChartElementType.DataPoint:
                        DataPoint d = (DataPoint)e.HitTestResult.Object;
                        SENSOR_SCALE p = GraphOptions.MeasurementUnit;
                        // time starts as the raw X value and is rewritten below into a day number
                        // when ValidTime is set.
                        double val = d.YValues[0],
                            time = d.XValue;
                        ChartArea chartArea = DayChartView.ChartAreas[0];
                        DateTime StartTime = DateTime.FromOADate(chartArea.AxisX.Minimum);
                        bool UseMil = false;

                        if (double.IsNaN(time)) return;

                        // The pointer's pixel X becomes an axis value, so it can be compared with
                        // the point's X to tell which side of the pointer the point lies on.
                        double MouseTime = chartArea.AxisX.PixelPositionToValue(e.X);

                        TimeSpan timespan;
                        if (ValidTime)
                        {
                            timespan = DateTime.FromOADate(d.XValue) - StartTime;
                            // Day numbers are 1-based: a point 2.4 days after the axis minimum
                            // rounds to 2 and becomes day 3.
                            time = Math.Round(timespan.TotalDays) + 1.0;
                        }

                        if (!ValidTime)
                        {
                            // A point more than half a unit right of the pointer is shown as the
                            // previous day; for example, a point at 5 with the pointer at 4.3
                            // gives 4. UseMil makes the value be reloaded for that day.
                            if (d.XValue - MouseTime > 0.5) // Ofseting for Time -1.
                            {
                                time -= 1.0;
                                UseMil = true;
                            }
                            e.Text = string.Format(InternalConstants.ResM.GetString("TOOLTIP"), Math.Round(time, 0).ToString());

                        }
                        else if (!DayRealTime)
                        {
                            timespan = DateTime.FromOADate(d.XValue) - DateTime.FromOADate(MouseTime);

                            if (timespan.TotalDays > 0.5) // Ofseting for Time -1.
                            {
                                time -= 1.0;
                                UseMil = true;
                            }
                            e.Text = string.Format(InternalConstants.ResM.GetString("TOOLTIP"), time.ToString());
                        }
                        else
                        {
                            // The date and time formats from the app settings form one format
                            // string for DateTime.ToString.
                            string mode = InternalConstants.AppSettings.ChartOptions.DateFormat + " " + InternalConstants.AppSettings.ChartOptions.TimeFormat;
                            DateTime DT = DateTime.FromOADate(d.XValue);
                            timespan = DateTime.FromOADate(d.XValue) - DateTime.FromOADate(MouseTime);

                            if (timespan.TotalDays > 0.5) // Ofseting for Time -1.
                            {
                                time -= 1.0;
                                DT -= TimeSpan.FromDays(1.0);
                                UseMil = true;
                            }
                            e.Text = DT.ToString(mode);
                        }

                        // A NaN value leaves only the day or date line.
                        if (double.IsNaN(val)) return;

                        if (UseMil)
                        {
                            // time is decremented again before indexing DayStats; with valid
                            // times, a day shifted from 3 to 2 reads DayStats[1].
                            time -= 1.0;
                            // Only the series named "Max" reads DayMaxTemperature; every other
                            // series reads DayMinTemperature, rounded to one decimal.
                            if (e.HitTestResult.Series.Name == "Max")
                            {
                                val = Math.Round(IsoTagDaySummary.DayStats[(int)time].DayMaxTemperature, 1);
                            }
                            else
                            {
                                val = Math.Round(IsoTagDaySummary.DayStats[(int)time].DayMinTemperature, 1);
                            }
                        }

                        // The value is shown with one decimal, followed by the unit from
                        // GraphOptions.MeasurementUnit.
                        e.Text = string.Concat(new string[] { e.Text, "\n", e.HitTestResult.Series.LegendText, ": ", val.ToString("0.0"), p.ToString() });
                        return;
                    case ChartElementType.LegendArea:
                        // The legend area and the legend items get the same text: product ID,
                        // number of day entries and the localized title.
                        e.Text = string.Concat(new string[] { ProductInfo.ProductID, ", ", IsoTagDaySummary.DayStats.Count.ToString(), " ", InternalConstants.ResM.GetString("Title") });
                        return;
                    case ChartElementType.LegendItem:
                        e.Text = string.Concat(new string[] { ProductInfo.ProductID, ", ", IsoTagDaySummary.DayStats.Count.ToString(), " ", InternalConstants.ResM.GetString("Title") });
                        return;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the hit result and pointer X and are not rethrown, so
                // the tooltip keeps whatever text was set before the error.
                List<string> L = new List<string>();
                L.Add(e.HitTestResult.ToString());
                L.Add(" X: ");
                L.Add(e.X.ToString());
                L.Add(": ");
                L.Add(ex.ToString());
                Store.LogMessage(string.Concat(L));
            }
        }
        private void ZoomYAxis()
        {            
            double interval = 1.0;
            double maximum = 0.0;
            double minimum = 0.0;
            ChartArea chartArea = DayChartView.ChartAreas[0];
            int iterator = 0;
            // The first entry seeds both extremes; an empty list leaves both at 0.
            while (iterator < IsoTagDaySummary.DayStats.Count)
            {
                if (iterator == 0)
                {
                    maximum = IsoTagDaySummary.DayStats[iterator].DayMaxTemperature;
                    minimum = IsoTagDaySummary.DayStats[iterator].DayMinTemperature;
                }
                else
                {
                    if (IsoTagDaySummary.DayStats[iterator].DayMaxTemperature > maximum)
                    {
                        maximum = IsoTagDaySummary.DayStats[iterator].DayMaxTemperature;
                    }
                    if (IsoTagDaySummary.DayStats[iterator].DayMinTemperature < minimum)
                    {
                        minimum = IsoTagDaySummary.DayStats[iterator].DayMinTemperature;
                    }
                }
                iterator += 1;
            }

            // Equal extremes, including the empty case, use interval 1 instead of passing a zero
            // range to GetInterval.
            if (minimum == maximum)
            {
                interval = 1.0;
            }
            else
            {
                interval = AxisScale.GetInterval(maximum - minimum);
            }


            // max rounds up to the next multiple: 23.4 with interval 5 gives 25, while 25 itself
            // gives 30.
            var max = maximum + (interval - maximum % interval);
            // C# % keeps the dividend's sign, so a negative remainder needs one more interval:
            // -3.2 gives -5, and 12.5 gives 10.
            var min = minimum % interval < 0 ? minimum - minimum % interval - interval : minimum - minimum % interval;
            // A min already on a multiple drops one more interval, so 10 becomes 5.
            if(minimum % interval==0)
            { min -=interval; }

            
            // A YAxisDivisions of zero falls back to DefaultGraphOption.
            int graphOption = GraphOptions.YAxisDivisions;
            if (graphOption == 0)
            {
                graphOption = DefaultGraphOption;
            } 
            // divisor is the number of base intervals per label: a span of 5 to 25 with 4
            // divisions and interval 5 gives 1 + (int)1 = 2, so labels fall every 10.
            int divisor = 1 + (int)(((double)((max - min)/ graphOption) / (interval))) ;
            chartArea.AxisY.Interval = interval * divisor;
            chartArea.AxisY2.Interval = interval * divisor;

            // The primary and secondary Y axes are zoomed to the same span so their scales match.
            chartArea.AxisY.ScaleView.Zoom(min, max);
            chartArea.AxisY2.ScaleView.Zoom(min, max);
        }
    }
}
