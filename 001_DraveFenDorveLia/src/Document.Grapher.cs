/*
 * Sets the logger chart's axis views and provides helpers for series and legend items. CheckBounds
 * wraps all its work in BeginInit/EndInit on the chart view. When asked to reset Y, it either
 * passes scaling to DraveFenDataFunction.AutoScaleGraph or zooms both Y axes and rebuilds the plot
 * lines from the new view. It then zooms the X axis to a window chosen by the range drop-down.
 * CopySeries builds a series with the same binding and styling as an existing one, and
 * CustomiseLegendItem overrides the base hook to resize the legend symbol.
 */
using System.Drawing;
using System.Linq;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Document: Part Grapher
    /// - does the LoggerChart-specific stuff: axis ranges, series copies and legend items.
    /// </summary>
    public partial class Document : DocumentBase
    {
        // Axes

        
        /// <summary> 
        /// This function determine the absolut Axes extremea of the Chart
        /// </summary>
        private void CheckBounds(bool ResetY = false)
        {
            #region setup, locals
            // EndInit is called after the try block, so the chart leaves init mode even when the
            // empty catch swallows an exception partway through the zooms.
            LoggerChartView.BeginInit();
            try
            {
                // The Y axes change only when ResetY is true; otherwise only the X view can move.
                if (ResetY)
                {
                    // A Celsius unit goes to auto-scaling and a humidity unit gets the explicit
                    // zoom below; any other unit leaves Y untouched.
                    if (GraphOptions.MeasurementUnit == DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS)
                        DraveFenDataFunction.AutoScaleGraph(this, true, true);
                    else if (GraphOptions.MeasurementUnit == DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY)
                    {
                        manualscale = false;
                        // Casting SENSOR_SCALE.CELSIUS to an index selects one chart area, and the
                        // X, Y and Y2 axes used below all belong to it.
                        System.Windows.Forms.DataVisualization.Charting.ChartArea area = LoggerChartView.ChartAreas[(int)DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS];

                        // The primary Y bounds come from setArea, using the temperature option
                        // limits, the document scale and the ends of the temperature sensor range.
                        area.AxisY.ScaleView.Zoom(
                            setArea(GraphOptions.TemperatureMin, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, DocumentScale, TempSensorRange.MIN),
                            setArea(GraphOptions.TemperatureMax, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, DocumentScale, TempSensorRange.MAX));

                        // Without humidity data, the Y2 bounds use the temperature option limits
                        // with the SampleRange ends; with humidity data, they use the humidity
                        // limits with the HumSensorRange ends.
                        if (!HasHumidity)
                        {
                            area.AxisY2.ScaleView.Zoom(
                                setArea(GraphOptions.TemperatureMin, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY, DocumentScale, (double)SampleRange.MIN),
                                setArea(GraphOptions.TemperatureMax, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY, DocumentScale, (double)SampleRange.MAX));
                        }
                        else
                        {
                            area.AxisY2.ScaleView.Zoom(
                                setArea(GraphOptions.HumidityMin, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY, DocumentScale, HumSensorRange.MIN),
                                setArea(GraphOptions.HumidityMax, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY, DocumentScale, HumSensorRange.MAX));
                        }
                        // The plot lines take the full X Minimum/Maximum but the just-zoomed Y and
                        // Y2 view windows, so they match what is visible.
                        RecreateChartPlotLines(area.AxisX.Minimum,
                            area.AxisX.Maximum,
                            area.AxisY.ScaleView.ViewMinimum,
                            area.AxisY.ScaleView.ViewMaximum,
                            area.AxisY2.ScaleView.ViewMinimum,
                            area.AxisY2.ScaleView.ViewMaximum);
                    }
                }

                // auto-scale X axis for log intervals
                if (ChartRangeSelect.SelectedIndex != 0)
                {
                    // With zero readings this block is skipped and the X view is left as it was.
                    if (ProductInfo.NumOfReadings > 0)
                    {
                        // - magic numbers, see ctrl-click on the drop-down element in the .NET designer...
                        int startvalue = 0;
                        // Both ends start at 0. If nothing below assigns them (a single reading,
                        // or an index other than 1 or 2), start equals end and the zoom is
                        // skipped.
                        int endvalue = 0;

                        switch (ChartRangeSelect.SelectedIndex)
                        {
                            case 1:     // specific number of days
                                // Example with 2000 readings and loginterval 1: start is 2000 -
                                // 1440 = 560 and end is (2000 - 1) * 1 = 1999.
                                if (ProductInfo.NumOfReadings > 60 * 24)       // magic: from the last n days
                                {
                                    startvalue = (int)ProductInfo.NumOfReadings - 1 * 60 * 24;
                                    endvalue = (((int)ProductInfo.NumOfReadings - 1) - 0 * 60 * 24) * (int)loginterval;
                                }
                                else if (ProductInfo.NumOfReadings > 1)
                                {
                                    // just 1 day
                                    startvalue = (int)ProductInfo.NumOfReadings * (int)loginterval;
                                    // Example with 100 readings and loginterval 5: start is 500
                                    // and end is 500 + 1440 = 1940.
                                    endvalue = startvalue + 24 * 60;
                                }
                                break;

                            case 2: // all
                                if (ProductInfo.NumOfReadings > 60 * 24)
                                {
                                    startvalue = 0;
                                    // Example with 2000 readings and loginterval 1: the window is
                                    // 0..1999.
                                    endvalue = ((int)ProductInfo.NumOfReadings - 1) * (int)loginterval;
                                }
                                else if (ProductInfo.NumOfReadings > 1)
                                {
                                    // just 1 day
                                    startvalue = 0;
                                    // For 2 to 1440 readings the window is fixed at 0..1440,
                                    // whatever loginterval is.
                                    endvalue = 24 * 60;
                                }
                                break;
                        }
                        // Example with a target of 560..1999: a view of 600..900 overlaps it and
                        // is kept, while a view of 0..400 is moved.
                        if (startvalue != endvalue && // don't call us if it's the same. 
                            (LoggerChartView.ChartAreas[(int)DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS].AxisX.ScaleView.ViewMinimum > endvalue ||
                             LoggerChartView.ChartAreas[(int)DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS].AxisX.ScaleView.ViewMaximum < startvalue)) // only move the view if it no longer overlaps the selected range.
                        {
                            LoggerChartView.ChartAreas[(int)DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS].AxisX.ScaleView.Zoom(startvalue, endvalue);
                        }
                    }
                }
                else if (ChartRange != ChartRangeSelect.SelectedIndex)
                {
                    // For index 0, and only when ChartRange differs from the selection, the view
                    // shows everything from 0 to (NumOfReadings - 1) * loginterval.
                    LoggerChartView.ChartAreas[(int)DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS].AxisX.ScaleView.Zoom(0, ((int)ProductInfo.NumOfReadings - 1) * (int)loginterval);
                }
            }
            catch { }
            #endregion

            LoggerChartView.EndInit();
        }

        /// <summary>
        /// copy this created series to another one with different type 
        /// </summary>
        /// <param name="SeriesName"></param>
        /// <param name="CurrentSeries"></param>
        /// <returns></returns>
        protected System.Windows.Forms.DataVisualization.Charting.Series CopySeries(string SeriesName, System.Windows.Forms.DataVisualization.Charting.Series CurrentSeries)
        {
            // The method adds no data points, and it does not add the returned series to any
            // chart; the caller must do both.
            System.Windows.Forms.DataVisualization.Charting.Series NewSeries = new System.Windows.Forms.DataVisualization.Charting.Series(SeriesName);
            NewSeries.Name = SeriesName;
            NewSeries.IsVisibleInLegend = false;  //  hide the series from the legend
            NewSeries.ChartArea = CurrentSeries.ChartArea;
            NewSeries.ChartType = CurrentSeries.ChartType;
            NewSeries.XValueMember = CurrentSeries.XValueMember;
            NewSeries.XValueType = CurrentSeries.XValueType;
            NewSeries.YValueType = CurrentSeries.YValueType;
            NewSeries.YValueMembers = CurrentSeries.YValueMembers;
            NewSeries.ToolTip = CurrentSeries.ToolTip;
            NewSeries.Color = CurrentSeries.Color;
            NewSeries.BorderWidth = CurrentSeries.BorderWidth;

            return NewSeries;
        }

        protected override void CustomiseLegendItem(System.Windows.Forms.DataVisualization.Charting.LegendItem Item)
        {
            // Every legend item passed to this hook gets a 200 by 100 symbol size on its first
            // cell; an item with no cells would throw on the index.
            Item.Cells[0].SeriesSymbolSize = new System.Drawing.Size(200, 100);
        }
    }
}
