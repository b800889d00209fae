/*
 * Builds the day chart's legend by hand and sets the chart's starting vertical ranges.
 * SetDayChartLegend replaces the legend's custom items with one line entry per series, plus an
 * optional inspection entry. SetInitialRange resets zoom and sets both Y axes from sensor bounds
 * chosen by a saved setting.
 */
using System.Drawing;
using DataVisualization = System.Windows.Forms.DataVisualization;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
        /// <summary>
        /// Rebuilds legend entries from the current graph options, series legend texts and palette
        /// colours; it needs at least two series and two custom palette colours.
        /// </summary>
        private void SetDayChartLegend()
		{
			this.DayChartView.Legends[0].Alignment = StringAlignment.Center;
			// Alpha 0 makes the legend background fully transparent, so only the gray border
			// shows.
			this.DayChartView.Legends[0].BackColor = Color.FromArgb(0, 255, 255, 255);
			this.DayChartView.Legends[0].BorderWidth = 1;
			this.DayChartView.Legends[0].BorderColor = Color.Gray;
			// Clearing first lets repeated calls replace the entries instead of stacking
			// duplicates.
			this.DayChartView.Legends[0].CustomItems.Clear();
			// The first entry takes series 0's legend text and the first palette colour, drawn as
			// a line sample 2 pixels wide.
			DataVisualization.Charting.LegendItem legendItem = new DataVisualization.Charting.LegendItem();
			legendItem.Name = this.DayChartView.Series[0].LegendText;
			legendItem.ImageStyle = System.Windows.Forms.DataVisualization.Charting.LegendImageStyle.Line;
			legendItem.BorderWidth = 2;
			if (this.GraphOptions.ShowMarkers)
			{
				// The stored option is an integer cast to the chart's marker enum; FromArgb(int)
				// unpacks a packed ARGB colour value.
				legendItem.MarkerStyle = (DataVisualization.Charting.MarkerStyle)this.GraphOptions.GraphMarkerStyle;
				legendItem.MarkerSize = 16;
				legendItem.MarkerColor = Color.FromArgb(this.GraphOptions.GraphColourMarkers);
				legendItem.MarkerBorderWidth = 1;
			}
			else
			{
				legendItem.MarkerStyle = DataVisualization.Charting.MarkerStyle.None;
			}
			legendItem.Color = this.DayChartView.PaletteCustomColors[0];
			DataVisualization.Charting.LegendItem legendItem2 = new DataVisualization.Charting.LegendItem();
			legendItem2.Name = this.DayChartView.Series[1].LegendText;
			legendItem2.ImageStyle = System.Windows.Forms.DataVisualization.Charting.LegendImageStyle.Line;
			legendItem2.BorderWidth = 2;
			if (this.GraphOptions.ShowMarkers)
			{
				legendItem2.MarkerStyle = (DataVisualization.Charting.MarkerStyle)this.GraphOptions.GraphMarkerStyle;
				legendItem2.MarkerSize = 16;
				legendItem2.MarkerColor = Color.FromArgb(this.GraphOptions.GraphColourMarkers);
				legendItem2.MarkerBorderWidth = 1;
			}
			else
			{
				legendItem2.MarkerStyle = DataVisualization.Charting.MarkerStyle.None;
			}
			legendItem2.Color = this.DayChartView.PaletteCustomColors[1];
			legendItem2.MarkerBorderColor = this.DayChartView.PaletteCustomColors[1];
			this.DayChartView.Legends[0].CustomItems.Add(legendItem);
			this.DayChartView.Legends[0].CustomItems.Add(legendItem2);

            // The inspection entry is added only when legendinspect is set; its label comes from
            // the resource string "Inspection" and its marker uses the separate inspect style and
            // colour.
            if (this.legendinspect)
			{
				DataVisualization.Charting.LegendItem legendItem3 = new DataVisualization.Charting.LegendItem();
				legendItem3.Name = InternalConstants.ResM.GetString("Inspection");
				legendItem3.ImageStyle = System.Windows.Forms.DataVisualization.Charting.LegendImageStyle.Line;
				legendItem3.MarkerStyle = (DataVisualization.Charting.MarkerStyle)this.GraphOptions.InspectMarkerStyle;
				legendItem3.MarkerSize = 16;
				legendItem3.MarkerColor = Color.FromArgb(this.GraphOptions.GraphColourInspect);
				legendItem3.MarkerBorderColor = Color.Silver;
				this.DayChartView.Legends[0].CustomItems.Add(legendItem3);
			}
		}

		/// <summary>
		/// Sets fixed bounds on the primary and secondary Y axes of the first chart area.
		/// </summary>
		private void SetInitialRange()
		{
			ChartUtilities.ResetZoom(this.DayChartView);
			DataVisualization.Charting.ChartArea chartArea = this.DayChartView.ChartAreas[0];
			// With SingleScale off, AxisY uses sensor 0's limits and AxisY2 uses sensor 1's
			// limits, and the method returns early.
			if (!Properties.Settings.Default.SingleScale)
			{
				chartArea.AxisY.Maximum = (double)this.ProductInfo.Sensors[0].UpperLimit;
				chartArea.AxisY.Minimum = (double)this.ProductInfo.Sensors[0].LowerLimit;
				chartArea.AxisY2.Maximum = (double)this.ProductInfo.Sensors[1].UpperLimit;
				chartArea.AxisY2.Minimum = (double)this.ProductInfo.Sensors[1].LowerLimit;
				return;
			}
			// Otherwise the rated ranges of sensors 2 and 3 are used, so the sensor list must hold
			// at least four entries.
			chartArea.AxisY.Maximum = (double)this.ProductInfo.Sensors[2].UpperRated;
			chartArea.AxisY.Minimum = (double)this.ProductInfo.Sensors[2].LowerRated;
			chartArea.AxisY2.Maximum = (double)this.ProductInfo.Sensors[3].UpperRated;
			chartArea.AxisY2.Minimum = (double)this.ProductInfo.Sensors[3].LowerRated;
		}
    }
}
