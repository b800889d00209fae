/*
 * Sets the chart tooltip text from the element the mouse hit test reports. Data points show a time
 * and reading. Gridlines, legend items, axes and the title each get their own text, and any other
 * element shows the document name. Exceptions inside the switch are logged rather than thrown.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;



using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Runtime.Remoting.Messaging;


using Telerik.WinControls;


namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {






        protected override void ToolTipText(object Sender, ToolTipEventArgs e)
        {
            // While the mouse button is held, no tooltip text is set.
            if (mousedowned)
            {
                return;
            }
            // Without this guard, the code below would throw on a hit that found nothing.
            if (e == null || e.HitTestResult == null || e.HitTestResult.Object == null)
                return;

            // Numbers and dates are formatted in the configured Windows culture, and the culture
            // is not restored afterwards.
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            try
            {
                ChartElementType type = e.HitTestResult.ChartElementType;
                switch (type)
                {
                    case ChartElementType.DataPoint:
                        {
                            // The point is always read from the first series at the hit index,
                            // whichever series was hit.
                            DataPoint dataPoint = LoggerChartView.Series[0].Points[e.HitTestResult.PointIndex];
                            TimeSpan date = dataPoint.XValue.ToLocalDateTime();
                            double Y = dataPoint.YValues[0];
                            DraveFen.SDK.DraveFenIO.SENSOR_SCALE temperatureScale = GraphOptions.MeasurementUnit;

                            // Empty points return with no text, even though date and Y were
                            // already read.
                            if (dataPoint.IsEmpty)
                            {
                                return;
                            }
                            // Unless the hit series is configured as user-defined, the appended
                            // temperature is formatted in Celsius.
                            if (ProductInfo.GetInfo_Configured_Temperature_Scale(
                               GetTemperature(e.HitTestResult.Series.Name)) != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.USERDEFINED)
                            {
                                temperatureScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS;
                            }
                            int idx = 0;
                            // A Tag that cannot be converted to an integer throws here, and the
                            // catch logs it.
                            idx = Conversions.ToInteger(LoggerChartView.ChartAreas["ChartArea1"].Tag);
                            // Past a third of an interval beyond the Tag offset, the tooltip shows
                            // the previous interval. For example, with loginterval 10, offset 0
                            // and XValue 50: 50 > 3.33, so the time comes from 40 and Y from
                            // column 2 of Readings row 50/10 - 1 = 4.
                            if (dataPoint.XValue - idx > loginterval / 3d)
                            {
                                date = (dataPoint.XValue - loginterval).ToLocalDateTime();
                                Y = (double)Readings.Rows[(int)(dataPoint.XValue / loginterval - 1d)][2];
                            }

                            // Logs that are not real-time show the time and Y; real-time ones show
                            // the reading text plus verbose info.
                            if (!RealTime)
                                e.Text = TimeString(date, false) + ", " + ConversionService.ConvertYValueToFormattedString(Y, GraphOptions.MeasurementUnit);
                            else
                            {
                                string str = GetOtherInfo(GraphOptions.MeasurementUnit, FormatConstants.VERBOSE, InternalConstants.AppSettings.ScaleType);
                                e.Text = GetSaleReading(ref date, ProductInfo) + ", " + str;
                            }
                            // A NaN reading keeps the base text and gets no temperature suffix.
                            if (double.IsNaN(Y))
                            {
                                break;

                            }
                            // The temperature is added only when the pointer sits exactly at the
                            // value's pixel height, or when that pixel is 0.
                            if (e.Y == e.HitTestResult.ChartArea.AxisY.ValueToPixelPosition(Y) || e.HitTestResult.ChartArea.AxisY.ValueToPixelPosition(Y) == 0d)
                                e.Text += ", "
                                + InternalConstants.ResM.GetString(Constants.LongResM_FORMAT_Temperature_2) + ConversionService.ConvertYValueToFormattedString(Y, temperatureScale);

                        }

                        break;
                    case ChartElementType.Gridlines:
                        {
                            // Outside real-time mode, gridlines leave e.Text as it arrived.
                            if (RealTime)
                                e.Text = GetOtherInfo(ProductInfo);

                            break;
                        }

                    case ChartElementType.LegendItem:
                        {
                            // Legend items and axes get the same terse info text.
                            e.Text = GetOtherInfo(ProductInfo, GraphOptions.MeasurementUnit, FormatConstants.TERSE,
                                InternalConstants.ResM.GetString(Constants.LongResM_UNIT_SECONDS), InternalConstants.DefaultTempDateFormat);
                            break;
                        }

                    case ChartElementType.Axis:
                        {
                            e.Text = GetOtherInfo(ProductInfo, GraphOptions.MeasurementUnit, FormatConstants.TERSE,
                                InternalConstants.ResM.GetString(Constants.LongResM_UNIT_SECONDS), InternalConstants.DefaultTempDateFormat);
                            break;
                        }

                    case ChartElementType.Title:
                        {
                            // Only the first chart title is used.
                            e.Text = ChartTitleService.GetChartTitleText(LoggerChartView.Titles[0]);
                            break;
                        }

                    default:
                        {
                            e.Text = DocumentName;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The handler logs only the message, so e.Text may already hold partial text.
                Store.LogMessage(nameof(ToolTipText) + ": " + ex.Message);
            }
        }




    }
}
