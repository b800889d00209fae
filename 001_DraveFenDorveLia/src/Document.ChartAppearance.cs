/*
 * Recomputes the logger chart's axis intervals, point labels and Y zoom when the chart panel's
 * size, the zoom ratio on either axis, or label settings have changed. SetChartAppearance first
 * checks whether the panel has drifted from the stored documentwidth and documentheight, then
 * measures zoom as the full axis range divided by the visible range. A special branch for a series
 * with a looked-up point count labels and zooms around fixed points, then returns early. Otherwise
 * it spaces X labels over charttable rows, snaps the Y views to scale-unit multiples, and picks Y
 * intervals within the division limit. It then caches lastzoomx and lastzoomy, resets labelchange,
 * and refreshes alarms and markers when anything changed.
 */
using Singletons;
using System;
using System.Drawing.Design;
using System.Threading;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Resize replaces the width comparison's result with a looked-up value; the height
        /// comparison still runs if that value is zero.
        /// </summary>
        private void SetChartAppearance(bool Resize = false)
        {
            // While mousedowned is set, the method returns before touching any axis, label or
            // cached size.
            if (this.mousedowned)
            {
                return;
            }
            // Sets the thread culture before any label formatting below, because the
            // DateTime.ToString calls use the current culture.
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            // Yields false only when the panel width lies between documentwidth minus one
            // looked-up tolerance and documentwidth plus another. A narrower panel takes a
            // looked-up value, and a wider panel gives true.
            bool flag = (this.ChartAreaPanel.Width < this.documentwidth - IntTable.GetDoubleValue(23924) ? IntTable.GetEnumValue(23940) : (this.ChartAreaPanel.Width > this.documentwidth + IntTable.GetDoubleValue(23932) ? 1 : 0)) != 0;
            if (Resize)
            {
                flag = IntTable.GetEnumValue(23944) != 0;
            }
            // Height is compared only when the width check, or Resize, has not already set the
            // flag.
            if (!flag)
            {
                flag = (this.ChartAreaPanel.Height < this.documentheight - IntTable.GetDoubleValue(23948) ? IntTable.GetEnumValue(23964) : (this.ChartAreaPanel.Height > this.documentheight + IntTable.GetDoubleValue(23956) ? 1 : 0)) != 0;
            }
            // Stores the current panel size so the next call measures drift from this size.
            if (flag)
            {
                this.documentwidth = this.ChartAreaPanel.Width;
                this.documentheight = this.ChartAreaPanel.Height;
            }
            ChartArea chartArea = this.LoggerChartView.ChartAreas[IntTable.GetEnumValue(23968)];
            // Fallback zoom ratios, kept if the calculation below throws.
            double num = IntTable.GetDoubleValue(23972);
            double num2 = IntTable.GetDoubleValue(23980);
            // Joins the product's chart date and time formats with a looked-up separator; only the
            // RealTime label branches pass it to DateTime.ToString.
            string strB = StringConcatThree.FormatMessage(UserProfileInstanceGetter.GetCurrentProduct().ChartOptions.DateFormat, StringTable.GetString(17924), UserProfileInstanceGetter.GetCurrentProduct().ChartOptions.TimeFormat);
            try
            {
                // Zoom ratio is the full X range over the rounded visible range: an axis from 0 to
                // 1000 viewed from 250 to 500 gives 1000 / 250 = 4.
                num = (chartArea.AxisX.Maximum - chartArea.AxisX.Minimum) / (Math.Round(chartArea.AxisX.ScaleView.ViewMaximum, IntTable.GetEnumValue(23988)) - Math.Round(chartArea.AxisX.ScaleView.ViewMinimum, IntTable.GetEnumValue(23992)));
                // A ratio that DoubleIsNaNCheck rejects is replaced by a looked-up value before it
                // is compared or cached.
                if (DoubleIsNaNCheck.IsInvalid(num))
                {
                    num = IntTable.GetDoubleValue(23996);
                }
                num2 = (chartArea.AxisY.Maximum - chartArea.AxisY.Minimum) / (Math.Round(chartArea.AxisY.ScaleView.ViewMaximum, IntTable.GetEnumValue(24004)) - Math.Round(chartArea.AxisY.ScaleView.ViewMinimum, IntTable.GetEnumValue(24008)));
                if (DoubleIsNaNCheck.IsInvalid(num2))
                {
                    num2 = IntTable.GetDoubleValue(24012);
                }
            }
            catch (Exception)
            {
            }
            // Above the threshold ratio, the X scroll position is moved down to a multiple of
            // loginterval: position 1234 with loginterval 60 leaves remainder 34, so it becomes
            // 1200.
            if (num > IntTable.GetDoubleValue(24020))
            {
                int num3 = (int)chartArea.AxisX.ScaleView.Position;
                int num4 = num3 % (int)this.loginterval;
                chartArea.AxisX.ScaleView.Position = num3 - num4;
            }
            // Special case chosen by the series' point count and by the X distance between two of
            // its points; when both match, the general labelling below is skipped.
            if (this.LoggerChartView.Series[IntTable.GetEnumValue(24028)].Points.Count == IntTable.GetEnumValue(24032))
            {
                if (this.LoggerChartView.Series[IntTable.GetEnumValue(24036)].Points[IntTable.GetEnumValue(24040)].XValue - this.LoggerChartView.Series[IntTable.GetEnumValue(24044)].Points[IntTable.GetEnumValue(24048)].XValue == IntTable.GetDoubleValue(24052))
                {
                    // Clearing custom labels leaves only the per-point AxisLabel text on the X
                    // axis.
                    chartArea.AxisX.Interval = IntTable.GetDoubleValue(24060);
                    chartArea.AxisX.CustomLabels.Clear();
                    // Without RealTime, the row column holds integer seconds, converted with
                    // IntToDateTime and formatted; the same text goes on both points.
                    if (!this.RealTime)
                    {
                        string text = ParsingFormatTimeSpan.FormatDate(TimeSpanFromUintSeconds.IntToDateTime((int)this.charttable.Rows[IntTable.GetEnumValue(24068)][IntTable.GetEnumValue(24072)]), IntTable.GetEnumValue(24076) != 0);
                        this.LoggerChartView.Series[IntTable.GetEnumValue(24080)].Points[IntTable.GetEnumValue(24084)].AxisLabel = text;
                        this.LoggerChartView.Series[IntTable.GetEnumValue(24088)].Points[IntTable.GetEnumValue(24092)].AxisLabel = text;
                        // The humidity series is labelled only when the series count exceeds the
                        // looked-up index, so indexing it cannot run past the collection.
                        if (this.HasHumidity)
                        {
                            if (this.LoggerChartView.Series.Count > IntTable.GetEnumValue(24096))
                            {
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24100)].Points[IntTable.GetEnumValue(24104)].AxisLabel = text;
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24108)].Points[IntTable.GetEnumValue(24112)].AxisLabel = text;
                            }
                        }
                        this.ChartControlRealTime.Visible = IntTable.GetEnumValue(24116) != 0;
                        this.ChartControlElapsedTime.Visible = IntTable.GetEnumValue(24120) != 0;
                    }
                    else
                    {
                        // In RealTime, the row column holds a DateTime. It is converted with
                        // ProductInfo, formatted with strB, and copied to the other points.
                        DataPoint dataPoint = this.LoggerChartView.Series[IntTable.GetEnumValue(24124)].Points[IntTable.GetEnumValue(24128)];
                        DateTime dateTime = InfoDateConverter.Convert((DateTime)this.charttable.Rows[IntTable.GetEnumValue(24132)][IntTable.GetEnumValue(24136)], this.ProductInfo);
                        dataPoint.AxisLabel = dateTime.ToString(strB);
                        this.LoggerChartView.Series[IntTable.GetEnumValue(24140)].Points[IntTable.GetEnumValue(24144)].AxisLabel = this.LoggerChartView.Series[IntTable.GetEnumValue(24148)].Points[IntTable.GetEnumValue(24152)].AxisLabel;
                        if (this.HasHumidity)
                        {
                            if (this.LoggerChartView.Series.Count > IntTable.GetEnumValue(24156))
                            {
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24160)].Points[IntTable.GetEnumValue(24164)].AxisLabel = this.LoggerChartView.Series[IntTable.GetEnumValue(24168)].Points[IntTable.GetEnumValue(24172)].AxisLabel;
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24176)].Points[IntTable.GetEnumValue(24180)].AxisLabel = this.LoggerChartView.Series[IntTable.GetEnumValue(24184)].Points[IntTable.GetEnumValue(24188)].AxisLabel;
                            }
                        }
                        this.ChartControlRealTime.Visible = IntTable.GetEnumValue(24192) != 0;
                        this.ChartControlElapsedTime.Visible = IntTable.GetEnumValue(24196) != 0;
                    }
                    // markerinterval is set before UpdateMarkers, which receives this document.
                    this.markerinterval = IntTable.GetEnumValue(24200);
                    DocumentChartMarkersSetter.UpdateMarkers(this);
                    chartArea.AxisY.Interval = IntTable.GetDoubleValue(24204);
                    chartArea.AxisY2.Interval = IntTable.GetDoubleValue(24212);
                    // Y2 is zoomed to a window from a point's Y value minus one margin to a Y
                    // value plus another.
                    chartArea.AxisY2.ScaleView.Zoom(this.LoggerChartView.Series[IntTable.GetEnumValue(24220)].Points[IntTable.GetEnumValue(24224)].YValues[IntTable.GetEnumValue(24228)] - IntTable.GetDoubleValue(24232), this.LoggerChartView.Series[IntTable.GetEnumValue(24240)].Points[IntTable.GetEnumValue(24244)].YValues[IntTable.GetEnumValue(24248)] + IntTable.GetDoubleValue(24252));
                    // The point used for the primary Y window depends on HasHumidity.
                    if (this.HasHumidity)
                    {
                        chartArea.AxisY.ScaleView.Zoom(this.LoggerChartView.Series[IntTable.GetEnumValue(24260)].Points[IntTable.GetEnumValue(24264)].YValues[IntTable.GetEnumValue(24268)] - IntTable.GetDoubleValue(24272), this.LoggerChartView.Series[IntTable.GetEnumValue(24280)].Points[IntTable.GetEnumValue(24284)].YValues[IntTable.GetEnumValue(24288)] + IntTable.GetDoubleValue(24292));
                    }
                    else
                    {
                        chartArea.AxisY.ScaleView.Zoom(this.LoggerChartView.Series[IntTable.GetEnumValue(24300)].Points[IntTable.GetEnumValue(24304)].YValues[IntTable.GetEnumValue(24308)] - IntTable.GetDoubleValue(24312), this.LoggerChartView.Series[IntTable.GetEnumValue(24320)].Points[IntTable.GetEnumValue(24324)].YValues[IntTable.GetEnumValue(24328)] + IntTable.GetDoubleValue(24332));
                    }
                    try
                    {
                        // After rezooming, the Y ratio is recomputed and cached. The return that
                        // follows skips updating lastzoomx and labelchange and refreshing the
                        // alarms.
                        num2 = (chartArea.AxisY.Maximum - chartArea.AxisY.Minimum) / (Math.Round(chartArea.AxisY.ScaleView.ViewMaximum, IntTable.GetEnumValue(24340)) - Math.Round(chartArea.AxisY.ScaleView.ViewMinimum, IntTable.GetEnumValue(24344)));
                        this.lastzoomy = num2;
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
            }
            // An X division count of zero means a default is computed from the panel.
            int num5 = this.GraphOptions.XAxisDivisions;
            if (num5 == 0)
            {
                num5 = ChartDivisions.DefaultXDivisions(this, this.ChartAreaPanel);
            }
            // X labels are rebuilt only when the size drifted, the X ratio differs from the cached
            // one, or labelchange is set.
            if (flag || this.lastzoomx != num || this.labelchange)
            {
                this.documentwidth = this.ChartAreaPanel.Width;
                // Rows.Count / num5 is integer division before dividing by the ratio: 1200 rows,
                // 10 divisions and ratio 2 give 120 / 2 = 60, and 60 * 60 = 3600 with loginterval
                // 60.
                int num3 = (int)(this.charttable.Rows.Count / num5 / num) * (int)this.loginterval;
                // Few rows can truncate to 0 (5 rows over 10 divisions), so the interval is raised
                // to one loginterval.
                if (num3 < this.loginterval)
                {
                    num3 = (int)this.loginterval;
                }
                chartArea.AxisX.Interval = num3;
                int num4 = IntTable.GetEnumValue(24348);
                // Labels points by row index in looked-up steps, so each labelled row needs a
                // matching point in the series.
                while (num4 < this.charttable.Rows.Count)
                {
                    if (!this.RealTime)
                    {
                        string text = ParsingFormatTimeSpan.FormatDate(TimeSpanFromUintSeconds.IntToDateTime((int)this.charttable.Rows[num4][IntTable.GetEnumValue(24352)]), IntTable.GetEnumValue(24356) != 0);
                        this.LoggerChartView.Series[IntTable.GetEnumValue(24360)].Points[num4].AxisLabel = text;
                        if (this.HasHumidity)
                        {
                            if (this.LoggerChartView.Series.Count > IntTable.GetEnumValue(24364))
                            {
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24368)].Points[num4].AxisLabel = text;
                            }
                        }
                        this.ChartControlRealTime.Visible = IntTable.GetEnumValue(24372) != 0;
                        this.ChartControlElapsedTime.Visible = IntTable.GetEnumValue(24376) != 0;
                    }
                    else
                    {
                        DataPoint dataPoint2 = this.LoggerChartView.Series[IntTable.GetEnumValue(24380)].Points[num4];
                        DateTime dateTime2 = InfoDateConverter.Convert((DateTime)this.charttable.Rows[num4][IntTable.GetEnumValue(24384)], this.ProductInfo);
                        dataPoint2.AxisLabel = dateTime2.ToString(strB);
                        if (this.HasHumidity)
                        {
                            if (this.LoggerChartView.Series.Count > IntTable.GetEnumValue(24388))
                            {
                                this.LoggerChartView.Series[IntTable.GetEnumValue(24392)].Points[num4].AxisLabel = this.LoggerChartView.Series[IntTable.GetEnumValue(24396)].Points[num4].AxisLabel;
                            }
                        }
                        this.ChartControlRealTime.Visible = IntTable.GetEnumValue(24400) != 0;
                        this.ChartControlElapsedTime.Visible = IntTable.GetEnumValue(24404) != 0;
                    }
                    num4 += IntTable.GetEnumValue(24408);
                }
            }
            // The same Y division count is used for both AxisY and AxisY2.
            num5 = this.GraphOptions.YAxisDivisions;
            if (num5 == 0)
            {
                num5 = ChartDivisions.DefaultYDivisions(this, this.ChartAreaPanel);
            }
            // manualscale also forces Y intervals to be recomputed, even when size and ratio are
            // unchanged.
            if (flag || this.lastzoomy != num2 || this.labelchange || this.manualscale)
            {
                this.documentheight = this.ChartAreaPanel.Height;
                // Visible spans of both Y views, rounded, are the basis for the interval search.
                double num6 = Math.Round(chartArea.AxisY.ScaleView.ViewMaximum - chartArea.AxisY.ScaleView.ViewMinimum, IntTable.GetEnumValue(24412));
                double num7 = Math.Round(chartArea.AxisY2.ScaleView.ViewMaximum - chartArea.AxisY2.ScaleView.ViewMinimum, IntTable.GetEnumValue(24416));
                double num8 = ChartScaleMathCeiling.GetScaleUnit(num6);
                double num9 = ChartScaleMathCeiling.GetScaleUnit(num7);
                // Snapping widens each view outward to scale-unit multiples. With unit 5 and view
                // 3..17, the maximum becomes 17 + (5 - 2) = 20 and the minimum 3 - 3 = 0; if the
                // minimum's remainder equals the looked-up value, one more unit is subtracted.
                if (num2 > IntTable.GetDoubleValue(24420) && this.lastzoomy != num2 && !this.manualscale)
                {
                    double num10 = chartArea.AxisY.ScaleView.ViewMaximum + (num8 - RemainderCalculator.Remainder(chartArea.AxisY.ScaleView.ViewMaximum, num8));
                    double num11 = chartArea.AxisY.ScaleView.ViewMinimum - RemainderCalculator.Remainder(chartArea.AxisY.ScaleView.ViewMinimum, num8);
                    if (RemainderCalculator.Remainder(chartArea.AxisY.ScaleView.ViewMinimum, num8) == IntTable.GetDoubleValue(24428))
                    {
                        num11 -= num8;
                    }
                    num6 = num10 - num11;
                    chartArea.AxisY.ScaleView.Zoom(num11, num10);
                    num10 = chartArea.AxisY2.ScaleView.ViewMaximum + (num9 - RemainderCalculator.Remainder(chartArea.AxisY2.ScaleView.ViewMaximum, num9));
                    num11 = chartArea.AxisY2.ScaleView.ViewMinimum - RemainderCalculator.Remainder(chartArea.AxisY2.ScaleView.ViewMinimum, num9);
                    if (RemainderCalculator.Remainder(chartArea.AxisY2.ScaleView.ViewMinimum, num9) == IntTable.GetDoubleValue(24436))
                    {
                        num11 -= num9;
                    }
                    num7 = num10 - num11;
                    chartArea.AxisY2.ScaleView.Zoom(num11, num10);
                    // The ratio is recomputed after snapping so the cached value matches the new
                    // view.
                    num2 = (chartArea.AxisY.Maximum - chartArea.AxisY.Minimum) / (Math.Round(chartArea.AxisY.ScaleView.ViewMaximum, IntTable.GetEnumValue(24444)) - Math.Round(chartArea.AxisY.ScaleView.ViewMinimum, IntTable.GetEnumValue(24448)));
                }
                int num16 = IntTable.GetEnumValue(24452);
                double num17 = IntTable.GetDoubleValue(24456);
                double num18 = IntTable.GetDoubleValue(24464);
                // Grows the multiplier until span / unit / multiplier no longer exceeds the
                // division count, then sets the interval to unit * multiplier. For span 20, unit 5
                // and 2 divisions, a multiplier of 1 gives 4 (too many) and 2 gives 2, so the
                // interval is 10.
                while (num17 == IntTable.GetDoubleValue(24476))
                {
                    if (num6 / num8 / num16 > num5)
                    {
                        num16 += IntTable.GetEnumValue(24472);
                    }
                    else
                    {
                        num17 = num8 * num16;
                    }
                }
                // The same search runs for AxisY2 with its own span and unit.
                num16 = IntTable.GetEnumValue(24484);
                while (num18 == IntTable.GetDoubleValue(24492))
                {
                    if (num7 / num9 / num16 > num5)
                    {
                        num16 += IntTable.GetEnumValue(24488);
                    }
                    else
                    {
                        num18 = num9 * num16;
                    }
                }
                chartArea.AxisY.Interval = num17;
                chartArea.AxisY2.Interval = num18;
            }
            // Caches both ratios and resets labelchange, so an unchanged chart skips relabelling
            // next call. Alarms are refreshed, and the chart is updated when annotations exceed a
            // looked-up count.
            if (this.lastzoomx != num || this.lastzoomy != num2 || flag || this.labelchange)
            {
                this.lastzoomx = num;
                this.lastzoomy = num2;
                this.labelchange = IntTable.GetEnumValue(24500) != 0;
                DocumentChangeChartBackground.UpdateAlarms(this);
                if (this.LoggerChartView.Annotations.Count > IntTable.GetEnumValue(24504))
                {
                    DocumentSetChartMarkers.ForceChartUpdate(this);
                }
            }
        }
    }
}
