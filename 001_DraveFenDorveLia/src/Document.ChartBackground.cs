/*
 * Refreshes the logger chart's statistics callouts and restyles its background strip lines from
 * the current graph options. SetAnnotationStatsText recomputes sensor statistics for the visible x
 * range at most once per call. It then copies the resulting text into every annotation pair tagged
 * "Stats". ChangeChartBackground walks the strip lines of the displayed Y axis and sets colors,
 * alignment and cycle labels by each line's tag type. ChartPostPaint calls the statistics refresh
 * when auto-insert is enabled and statisticsannotation is false, and ChartCopy hands the chart to
 * Tools.SaveChartImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;
using System.Windows.Forms;
#pragma warning disable 612

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        private void SetAnnotationStatsText()
        {
            // Does nothing unless there is a chart area, a numeric view minimum, and at least one
            // sensor with statistics.
            if (this.LoggerChartView.ChartAreas.Count > 0 && !double.IsNaN(this.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum) && this.ProductInfo.Sensors.Count > 0 && this.ProductInfo.Sensors[0].Statistics.Count > 0)
            {
                bool flag = false;
                string text = string.Empty;
                // Annotations are read from the end in steps of two, treating index num-1 as the
                // tagged annotation and num-2 as its partner. With a count of 5 it checks 4 and 2
                // and stops at 1, so index 0 is never tested alone.
                int num = this.LoggerChartView.Annotations.Count;
                while (num > 1)
                {
                    if ((string)this.LoggerChartView.Annotations[num - 1].Tag == "Stats")
                    {
                        // The flag limits the statistics calculation to the first "Stats" pair,
                        // and later pairs reuse the same text.
                        if (!flag)
                        {
                            // View bounds become sample indices by dividing by loginterval and
                            // truncating. For example, a view of 120 to 600 with an interval of 60
                            // gives indices 2 and 10.
                            uint num2 = (uint)(this.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum / this.loginterval);
                            uint num3 = (uint)(this.LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum / this.loginterval);
                            // When both bounds fall in the same interval, the stored statistics
                            // are kept, but the text is still rebuilt from them.
                            if (num2 != num3)
                            {
                                // Statistics are cleared only when the start lies below the axis
                                // minimum index and the end also lies above the axis maximum
                                // index.
                                if (num2 >= this.LoggerChartView.ChartAreas[0].AxisX.Minimum / this.loginterval || num3 <= this.LoggerChartView.ChartAreas[0].AxisX.Maximum / this.loginterval)
                                {
                                    Tools.SetStatistics(this.LTHandle, ref this.ProductInfo, UserProfile.Instance.StatisticsOptions.StandardDeviation, num2, num3);
                                }
                                else
                                {
                                    Tools.ClearStatistics(this, ref this.ProductInfo);
                                }
                            }
                            text = this.GetChartStatistics();
                            flag = true;
                        }
                        // Empty statistics text leaves the existing callout text untouched.
                        if (text.Length > 0)
                        {
                            ((CalloutAnnotation)this.LoggerChartView.Annotations[num - 2]).Text = text;
                            // Errors from ResizeToContent are swallowed so a failed resize does
                            // not stop the remaining pairs.
                            try
                            {
                                ((CalloutAnnotation)this.LoggerChartView.Annotations[num - 1]).ResizeToContent();
                            }
                            catch
                            {
                            }
                        }
                    }
                    num += -2;
                }
            }
        }

        internal void ChangeChartBackground()
        {
            // The primary Y axis is used, except when humidity is present and temperature is
            // hidden, in which case AxisY2 is used.
            Axis axis = this.LoggerChartView.ChartAreas[0].AxisY;
            if (this.HasHumidity && !this.GraphOptions.ShowTemperature)
            {
                axis = this.LoggerChartView.ChartAreas[0].AxisY2;
            }
            // Every strip line on this axis is expected to carry a StripLineTag in its Tag.
            IEnumerator<System.Windows.Forms.DataVisualization.Charting.StripLine> enumerator = axis.StripLines.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    System.Windows.Forms.DataVisualization.Charting.StripLine current = enumerator.Current;
                    // For type 31 with graph colors on, a stored White becomes the user's
                    // GraphColor and any other stored color is restored. Without graph colors, the
                    // line gets the high/low color or plain white.
                    if (((StripLineTag)current.Tag).TagType == 31)
                    {
                        if (this.GraphOptions.GraphColors)
                        {
                            if (((StripLineTag)current.Tag).BackColor.Equals(Color.White))
                            {
                                current.BackColor = Color.FromArgb(this.GraphOptions.GraphColor);
                            }
                            else
                            {
                                current.BackColor = ((StripLineTag)current.Tag).BackColor;
                            }
                        }
                        else if (this.GraphOptions.GraphSimpleHighLow)
                        {
                            current.BackColor = Color.FromArgb(this.GraphOptions.GraphHighLowColor);
                        }
                        else
                        {
                            current.BackColor = Color.White;
                        }
                    }
                    // Type 11296 follows only the simple high/low option.
                    if (((StripLineTag)current.Tag).TagType == 11296)
                    {
                        if (this.GraphOptions.GraphSimpleHighLow)
                        {
                            current.BackColor = Color.FromArgb(this.GraphOptions.GraphHighLowColor);
                        }
                        else
                        {
                            current.BackColor = Color.White;
                        }
                    }
                    // Type 11297 follows the same rules as type 31, using the roast settings, and
                    // its text is aligned Far.
                    if (((StripLineTag)current.Tag).TagType == 11297)
                    {
                        if (this.GraphOptions.GraphColors_Roast)
                        {
                            if (((StripLineTag)current.Tag).BackColor.Equals(Color.White))
                            {
                                current.BackColor = Color.FromArgb(this.GraphOptions.GraphColor_Roast);
                            }
                            else
                            {
                                current.BackColor = ((StripLineTag)current.Tag).BackColor;
                            }
                        }
                        else if (this.GraphOptions.GraphSimpleHighLow)
                        {
                            current.BackColor = Color.FromArgb(this.GraphOptions.GraphHighLowColor);
                        }
                        else
                        {
                            current.BackColor = Color.White;
                        }
                        current.TextLineAlignment = StringAlignment.Far;
                    }
                    if (((StripLineTag)current.Tag).TagType == 11298)
                    {
                        // The cycle count is shown as the label, centered when it is above 1 and
                        // Near otherwise.
                        current.TextLineAlignment = (uint)this.GraphOptions.GraphCycles > 1 ? StringAlignment.Center : StringAlignment.Near;
                        current.Text = Convert.ToString(this.GraphOptions.GraphCycles);
                    }
                    if (((StripLineTag)current.Tag).TagType == 11299)
                    {
                        current.TextLineAlignment = (uint)this.GraphOptions.GraphCycles_Roast > 1 ? StringAlignment.Center : StringAlignment.Near;
                        current.Text = Convert.ToString(this.GraphOptions.GraphCycles_Roast);
                    }
                }
            }
            finally
            {
                // The enumerator is disposed even if restyling a strip line throws.
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        private void ChartCopy(object Sender, EventArgs e)
        {
            Tools.SaveChartImage(this, this.LoggerChartView, "ChartCopy");
        }

        private void ChartPostPaint(object Sender, EventArgs e)
        {
            // The refresh runs only while statisticsannotation is false and the profile's
            // AutoInsertChartStats option is on.
            if (!this.statisticsannotation && UserProfile.Instance.StatisticsOptions.AutoInsertChartStats)
            {
                this.SetAnnotationStatsText();
            }
        }
    }
}
