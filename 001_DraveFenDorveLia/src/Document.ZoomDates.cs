/*
 * Computes zoom bounds for the logger chart and starts mouse zoom or pan gestures. RefreshView
 * restores the last saved view from zoomstack or resets all three axes. SetZoomDates and
 * SetZoomDatesByIndex clamp a requested range to the reading window chosen by ChartRangeSelect and
 * store it in CustomZoomMinX and CustomZoomMaxX. ZoomPanMouseDown records where and when the press
 * happened and switches to pan or zoom mode.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
		private void RefreshView()
		{
			var chartarea = LoggerChartView.ChartAreas["DefaultArea"];

			// Pop removes the entry, so each call steps back one saved view; once the stack is
			// empty the axes return to their full range.
			if (zoomstack.Count > 0)
			{
				var pzo = zoomstack.Pop();
				chartarea.AxisX.ScaleView.Zoom(pzo.Xstart, pzo.Xend);
				chartarea.AxisY.ScaleView.Zoom(pzo.YPrimaryStart, pzo.YPrimaryEnd);
				chartarea.AxisY2.ScaleView.Zoom(pzo.YSecondaryStart, pzo.YSecondaryEnd);
				return;
			}

			chartarea.AxisX.ScaleView.ZoomReset();
			chartarea.AxisY.ScaleView.ZoomReset();
			chartarea.AxisY2.ScaleView.ZoomReset();
		}

		public void SetZoomDates(DateTime MinDate, DateTime MaxDate)
		{
			DateTime dtmin, dtmax;
			// Builds the allowed window: index 0 spans all rows, index 1 starts at the StartDelay
			// row, and any other index ends at row NumOfReadings - 1.
			if (ChartRangeSelect.SelectedIndex == 0)
			{
				dtmin = (DateTime)Readings.Rows[0]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1]["Timestamp"];
			}
			else if (ChartRangeSelect.SelectedIndex == 1)
			{
				dtmin = (DateTime)Readings.Rows[(int)ProductInfo.StartDelay]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1]["Timestamp"];
			}
			else
			{
				dtmin = (DateTime)Readings.Rows[0]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[(int)ProductInfo.NumOfReadings - 1]["Timestamp"];
			}

			// Swapping lets callers pass the two ends in either order.
			if (MinDate > MaxDate)
			{
				DateTime tmp = MinDate;
				MinDate = MaxDate;
				MaxDate = tmp;
			}

			if (MaxDate > dtmax)
			{
				CustomZoomMaxX = dtmax;
			}
			else
			{
				CustomZoomMaxX = MaxDate;
			}

			if (MinDate < dtmin)
			{
				CustomZoomMinX = dtmin;
			}
			else
			{
				CustomZoomMinX = MinDate;
			}

			// If the requested range lies wholly outside the window, the minimum is collapsed onto
			// the maximum, which leaves an empty range.
			if (MaxDate < dtmin.AddSeconds(0.00001) || MinDate > dtmax.AddSeconds(-0.00001))
			{
				CustomZoomMinX = CustomZoomMaxX;
			}
		}

		public void SetZoomDatesByIndex(int MinIndex, int MaxIndex) // Uses zero-base index
		{
			// make sure boundaries are valid
			if (MinIndex < 0) MinIndex = 0;
			// Forces a width of at least one reading; for example, MinIndex 3 with MaxIndex 2
			// becomes MaxIndex 4.
			if (MaxIndex < MinIndex + 1) MaxIndex = MinIndex + 1;

			DateTime dtmin, dtmax;
			int readingend;

			if (ChartRangeSelect.SelectedIndex == 0) // always include the whole logger data in zooming
			{
				dtmin = (DateTime)Readings.Rows[0]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1]["Timestamp"];
				readingend = Readings.Rows.Count - 1;
			}
			else if (ChartRangeSelect.SelectedIndex == 1) // exclude delayed start from zooming
			{
				dtmin = (DateTime)Readings.Rows[(int)ProductInfo.StartDelay]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1]["Timestamp"];
				readingend = Readings.Rows.Count - 1;
			}
			else // exclude additional readings from zooming
			{
				dtmin = (DateTime)Readings.Rows[0]["Timestamp"];
				dtmax = (DateTime)Readings.Rows[(int)ProductInfo.NumOfReadings - 1]["Timestamp"];
				readingend = (int)ProductInfo.NumOfReadings - 1;
			}

			// A start at or past the last reading collapses both bounds onto dtmin.
			if (MinIndex >= readingend)
			{
				CustomZoomMaxX = dtmin;
				CustomZoomMinX = dtmin;
				return;
			}

			if (MaxIndex < readingend)
			{
				// Adds (index - 1) intervals of loginterval seconds to dtmin; for example,
				// MaxIndex 5 with loginterval 60 gives dtmin plus 240 seconds.
				CustomZoomMaxX = dtmin.AddSeconds((int)((MaxIndex - 1) * (long)loginterval));
			}
			else
			{
				CustomZoomMaxX = dtmax;
			}
			CustomZoomMinX = dtmin.AddSeconds((int)((MinIndex - 1) * (long)loginterval));
		}

		protected override void ZoomPanMouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				if (Readings.Rows.Count < 1) return;

				Chart tmpChart = (Chart)sender;
				ChartArea chartarea;
				for (int i = 0; i < tmpChart.ChartAreas.Count; i++)
				{
					// Gestures are ignored when any chart area is drawn in 3D.
					if (tmpChart.ChartAreas[i].Area3DStyle.Enable3D == true) return;
				}

				if (e.Button == MouseButtons.Left)
				{
					mousedown = DateTime.Now;
				}
				mousedowned = true;

				chartarea = tmpChart.ChartAreas["DefaultArea"];

				startx = e.X;
				starty = e.Y;
				// starty2 holds a value on the secondary axis, not a pixel position.
				starty2 = chartarea.AxisY2.PixelPositionToValue(e.Location.Y);

				tmpChart.ChartAreas["DefaultArea"].CursorX.SetCursorPixelPosition(e.Location, true);
				tmpChart.ChartAreas["DefaultArea"].CursorY.SetCursorPixelPosition(e.Location, true);

				// Turns off the chart's built-in cursor selection so that this handler controls
				// the drag.
				tmpChart.ChartAreas["DefaultArea"].CursorX.IsUserEnabled = false;
				tmpChart.ChartAreas["DefaultArea"].CursorX.IsUserSelectionEnabled = false;
				tmpChart.ChartAreas["DefaultArea"].CursorY.IsUserEnabled = false;
				tmpChart.ChartAreas["DefaultArea"].CursorY.IsUserSelectionEnabled = false;

				// Both checks run, so if panbutton and zoombutton are the same button, zoom mode
				// wins because it is set last.
				if (e.Button == panbutton)
				{
					Changepan(this, Panning.pan);
				}
				if (e.Button == zoombutton)
				{
					Changepan(this, Panning.zoom);
				}
			}
			catch (Exception ex)
			{
				// Errors are logged together with the press coordinates instead of being passed on
				// to the caller.
				MainForm.WriteErrorLog(Name + " ZoomMouseDown() Error at " + startx + "," + starty + ": " + ex.Message);
			}
		}
	}
}
