/*
 * Sets the vertical ranges of the logger chart's main area from the product's sensor definitions,
 * then applies the user's graph scaling choice. Normal mode uses each sensor's limit values and
 * engineering mode uses its rated values, with the secondary axis showing humidity when present
 * and otherwise mirroring temperature. Automatic scaling is handed to AutoScaleGraph, while manual
 * scaling zooms both axes to the stored option values and records the resulting view through
 * StoreGraphZoom.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Reset is used only on the automatic path, where it is forwarded to AutoScaleGraph;
        /// manual scaling ignores it.
        /// </summary>
        internal void SetChartRange(bool Reset = false)
        {
            ChartArea ChartArea;

            ChartArea = LoggerChartView.ChartAreas[InternalConstants.MainArea];
            if (ChartArea != null)
            {
                OnEnter(EventArgs.Empty);
                // These fixed bounds are the full axis range; any later zoom narrows the view
                // inside them.
                if (!Globals.EngineeringMode)
                {
                    ChartArea.AxisY.Minimum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].LowerLimit;
                    ChartArea.AxisY.Maximum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].UpperLimit;
                    if (HasHumidity)
                    {
                        ChartArea.AxisY2.Minimum = ProductInfo.Sensors[(int)LoggedSensors.HUMIDITY].LowerLimit;
                        ChartArea.AxisY2.Maximum = ProductInfo.Sensors[(int)LoggedSensors.HUMIDITY].UpperLimit;
                    }
                    else
                    {
                        // With no humidity sensor, the secondary axis copies the primary bounds so
                        // that both vertical scales match.
                        ChartArea.AxisY2.Minimum = ChartArea.AxisY.Minimum;
                        ChartArea.AxisY2.Maximum = ChartArea.AxisY.Maximum;
                    }
                }
                else
                {
                    ChartArea.AxisY.Minimum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].LowerRated;
                    ChartArea.AxisY.Maximum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].UpperRated;
                    if (HasHumidity)
                    {
                        ChartArea.AxisY2.Minimum = ProductInfo.Sensors[(int)LoggedSensors.HUMIDITY].LowerRated;
                        ChartArea.AxisY2.Maximum = ProductInfo.Sensors[(int)LoggedSensors.HUMIDITY].UpperRated;
                    }
                    else
                    {
                        // In engineering mode the mirroring reads the temperature rated values
                        // directly rather than copying from AxisY.
                        ChartArea.AxisY2.Minimum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].LowerRated;
                        ChartArea.AxisY2.Maximum = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].UpperRated;
                    }
                }
                // In any mode other than these two, only the fixed bounds set above apply.
                if (GraphOptions.Mode == DravefenGraphCustomDialog.AutomaticallyGraph)
                    DraveFenDataFunction.AutoScaleGraph(this, Reset, true);
                else if (GraphOptions.Mode == DravefenGraphCustomDialog.ManualScale)
                {
                    manualscale = true;
                    // Option values are passed as CELSIUS and converted into DocumentScale, so the
                    // zoom matches the unit the document displays.
                    ChartArea.AxisY.ScaleView.Zoom(DraveFenDataFunction.ConvertScale(GraphOptions.TemperatureMin, SENSOR_SCALE.CELSIUS, DocumentScale, 0), DraveFenDataFunction.ConvertScale(GraphOptions.TemperatureMax, SENSOR_SCALE.CELSIUS, DocumentScale, 0));
                    if (!HasHumidity)
                    {
                        ChartArea.AxisY2.ScaleView.Zoom(DraveFenDataFunction.ConvertScale(GraphOptions.TemperatureMin, SENSOR_SCALE.CELSIUS, DocumentScale, 0), DraveFenDataFunction.ConvertScale(GraphOptions.TemperatureMax, SENSOR_SCALE.CELSIUS, DocumentScale, 0));
                    }
                    else
                    {
                        // Humidity options are converted with SENSOR_SCALE.HUMIDITY rather than a
                        // temperature scale.
                        ChartArea.AxisY2.ScaleView.Zoom(DraveFenDataFunction.ConvertScale(GraphOptions.HumidityMin, SENSOR_SCALE.HUMIDITY, DocumentScale, 0), DraveFenDataFunction.ConvertScale(GraphOptions.HumidityMax, SENSOR_SCALE.HUMIDITY, DocumentScale, 0));
                    }
                    // The X maximum is passed before the X minimum, while each Y pair is passed as
                    // the view minimum then the view maximum.
                    DraveFenDataFunction.StoreGraphZoom(this, ChartArea.AxisX.Maximum, ChartArea.AxisX.Minimum, ChartArea.AxisY.ScaleView.ViewMinimum, ChartArea.AxisY.ScaleView.ViewMaximum, ChartArea.AxisY2.ScaleView.ViewMinimum, ChartArea.AxisY2.ScaleView.ViewMaximum);
                }
            }
        }
    }
}
