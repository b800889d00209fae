/*
 * Steps and fits the zoom of the readings chart. ZoomNextMark and ZoomPreviousMark walk the
 * Readings rows forward or back from the current zoom window to the nearest row flagged
 * EVENT_MARKED. They keep that window as reading indexes in the shared fields firstzoomedreading
 * and lastzoomedreading, and turn it into X positions by multiplying by loginterval.
 * ChartRangeSelect sets the bounds: index 0 covers the whole log and index 1 starts at
 * FirstReadingHumidity. ZoomToYReadings rounds the temperature span, and the humidity span on the
 * second Y axis, out to whole steps. ZoomToReadings calls it before rebuilding the plot lines from
 * the resulting view bounds.
 */
namespace DraveFen.DorveLia
{
  using System;
  using System.Windows.Forms.DataVisualization.Charting;
  using DraveFen.SDK.DraveFenIO;
  using Telerik.WinControls.UI;

  /// <summary>
  /// Readings document.
  /// </summary>
  public partial class Document : DocumentBase
  {
    /// <summary>
    /// Zooms the next Mark
    /// </summary>
    private void ZoomNextMark()
    {
      int firstreading = 0;
      int lastreading = 0;
      int totalreadings = 0;
      // The search starts one reading past the end of the current window.
      firstreading = this.lastzoomedreading + 1;
      if (this.ChartRangeSelect.SelectedIndex == 0)
      {
        totalreadings = (int)this.ProductInfo.NumOfReadings;
        if (firstreading >= (int)this.ProductInfo.NumOfReadings)
        {
          // Past the last reading, stepping wraps back to reading 1.
          firstreading = 1;
        }
      }
      else
      {
        totalreadings = (int)this.ProductInfo.NumOfReadings;
        if (this.ChartRangeSelect.SelectedIndex == 1)
        {
          // In the humidity range, stepping never starts before the first humidity reading, and
          // past the last reading it wraps back to it.
          if (firstreading < (int)this.ProductInfo.FirstReadingHumidity || firstreading >= totalreadings)
          {
            firstreading = (int)this.ProductInfo.FirstReadingHumidity;
          }
        }
      }

      // Finds the first EVENT_MARKED row at or after firstreading; that row becomes the first
      // reading after the new window.
      for (int i = firstreading; i < totalreadings; i += 1)
      {
        if (((DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)this.Readings.Rows[i]["READING_ATTRIBUTE"]).HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED))
        {
          lastreading = i;
          break;
        }
      }

      // When no mark is found, lastreading stays 0, so the window runs to the final reading.
      if (lastreading == 0)
      {
        lastreading = totalreadings;
      }

      // This must read the old lastzoomedreading before it is overwritten below, and it repeats
      // the same wrap and clamp used for the search start.
      this.firstzoomedreading = this.lastzoomedreading + 1;
      if (this.ChartRangeSelect.SelectedIndex == 0)
      {
        if (this.firstzoomedreading >= (int)this.ProductInfo.NumOfReadings)
        {
          this.firstzoomedreading = 1;
        }
      }
      else if (this.ChartRangeSelect.SelectedIndex == 1)
      {
        if (this.firstzoomedreading < (int)this.ProductInfo.FirstReadingHumidity || this.firstzoomedreading >= (int)this.ProductInfo.NumOfReadings)
        {
          this.firstzoomedreading = (int)this.ProductInfo.FirstReadingHumidity;
        }
      }

      // The window ends just before the mark, so the marked reading opens the next step. Example:
      // lastzoomedreading 9, a mark at row 25 and loginterval 60 give readings 10..24 and an X
      // zoom of 600..1440.
      this.lastzoomedreading = lastreading - 1;
      // A window of one reading would give a zero-width zoom, so its end is pushed out by one
      // interval.
      if (this.firstzoomedreading != this.lastzoomedreading)
      {
        firstreading = this.firstzoomedreading * (int)this.loginterval;
        lastreading = this.lastzoomedreading * (int)this.loginterval;
      }
      else
      {
        firstreading = this.firstzoomedreading * (int)this.loginterval;
        lastreading = (this.lastzoomedreading + 1) * (int)this.loginterval;
      }

      this.LoggerChartView.ChartAreas[0].AxisX.ScaleView.Zoom(firstreading, lastreading);
    }

    /// <summary>
    /// Zooms the previous Mark
    /// </summary>
    private void ZoomPreviousMark()
    {
      int firstreading = 0;
      int lastreading = 0;
      int totalreadings = 0;
      // The backward search starts one reading before the current window's start.
      firstreading = this.firstzoomedreading - 1;
      if (this.ChartRangeSelect.SelectedIndex == 0)
      {
        // The whole log starts at reading 0; the search never starts past the last reading.
        totalreadings = 0;
        if (firstreading >= (int)this.ProductInfo.NumOfReadings)
        {
          firstreading = (int)this.ProductInfo.NumOfReadings - 1;
        }
      }
      else
      {
        totalreadings = 1;
        // In the humidity range, the search runs back no further than the first humidity reading.
        if (this.ChartRangeSelect.SelectedIndex == 1)
        {
          totalreadings = (int)this.ProductInfo.FirstReadingHumidity;
        }
      }

      lastreading = totalreadings;
      // Walks back to the previous EVENT_MARKED row and stops above the lower bound; with no mark,
      // the window opens at the bound itself.
      for (int i = firstreading; i > totalreadings; i -= 1)
      {
        if (((DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)this.Readings.Rows[i]["READING_ATTRIBUTE"]).HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED))
        {
          lastreading = i;
          break;
        }
      }

      // This uses the old firstzoomedreading, so it has to run before that field is replaced by
      // the found mark below.
      this.lastzoomedreading = this.firstzoomedreading - 1;
      if (this.ChartRangeSelect.SelectedIndex == 0)
      {
        if (this.lastzoomedreading > (int)this.ProductInfo.NumOfReadings)
        {
          this.lastzoomedreading = (int)this.ProductInfo.NumOfReadings - 1;
        }
      }
      else if (this.ChartRangeSelect.SelectedIndex == 1)
      {
        if (this.lastzoomedreading < (int)this.ProductInfo.FirstReadingHumidity)
        {
          this.lastzoomedreading = (int)this.ProductInfo.FirstReadingHumidity;
        }
      }

      // Example: firstzoomedreading 30, a mark at row 18 and loginterval 60 give readings 18..29
      // and an X zoom of 1080..1740.
      this.firstzoomedreading = lastreading;
      if (this.firstzoomedreading != this.lastzoomedreading)
      {
        firstreading = this.firstzoomedreading * (int)this.loginterval;
        lastreading = this.lastzoomedreading * (int)this.loginterval;
      }
      else
      {
        firstreading = this.firstzoomedreading * (int)this.loginterval;
        lastreading = (this.lastzoomedreading + 1) * (int)this.loginterval;
      }

      this.LoggerChartView.ChartAreas["ChartArea1"].AxisX.ScaleView.Zoom(firstreading, lastreading);
      // Refits both Y axes to the readings now in view.
      this.ZoomToYReadings(false);
    }

    /// <summary>
    /// Zoom to present readings
    /// </summary>
    /// <param name="Reset">Reset boolean value</param>
    /// <param name="AllCharts">If True then all charts are effected else only current one</param>
    internal void ZoomToReadings(bool Reset = false, bool AllCharts = false)
    {
      ChartArea ChartArea = this.LoggerChartView.ChartAreas["ChartArea1"];
      if (Reset)
      {
        // Reset drops the stored zoom states before the refit.
        this.ClearZoomStack();
      }

      this.ZoomToYReadings(false);
      if (AllCharts)
      {
        this.UpdateAllCharts();
      }

      // The plot lines are rebuilt after the Y refit, so they use the axis bounds just set.
      this.RecreateChartPlotLines(ChartArea.AxisX.ScaleView.ViewMinimum, ChartArea.AxisX.ScaleView.ViewMaximum, ChartArea.AxisY.ScaleView.ViewMinimum, ChartArea.AxisY.ScaleView.ViewMaximum, ChartArea.AxisY2.ScaleView.ViewMinimum, ChartArea.AxisY2.ScaleView.ViewMaximum);
    }

    /// <summary>
    /// Update ZoomStack
    /// </summary>
    /// <param name="Zoom">PanZoomObject</param>
    protected override void ZoomStackPush(PanZoomObject Zoom)
    {
      // Stores a zoom state on zoomstack, which ClearZoomStack empties when ZoomToReadings is
      // called with Reset.
      this.zoomstack.Push(Zoom);
    }

    /// <summary>
    /// Zooms to Y readings
    /// </summary>
    /// <param name="MaxZoom">zoom value set true to max </param>
    protected override void ZoomToYReadings(bool MaxZoom = true)
    {
      ChartArea ChartArea = this.LoggerChartView.ChartAreas[0];
      double scalemin = 1.1;
      double scalemax = 1.1;
      double max = this.maxreading[(int)LoggedSensors.TEMPERATURE];
      double min = this.minreading[(int)LoggedSensors.TEMPERATURE];
      // With MaxZoom false, CurrentMinMax refreshes currentmin and currentmax, and the temperature
      // limits come from the visible readings instead of the whole log.
      if (!MaxZoom)
      {
        this.CurrentMinMax();
        max = this.currentmax[(int)LoggedSensors.TEMPERATURE];
        min = this.currentmin[(int)LoggedSensors.TEMPERATURE];
      }

      // The step is 2.8 for a flat trace, or 4.2 around a fixed 20.0 when min exceeds max.
      // Otherwise it is the whole log's temperature span rounded up, even when only the visible
      // readings are being fitted.
      if (min == max)
      {
        scalemin = 2.8;
      }
      else if (min > max)
      {
        min = max = 20.0;
        scalemin = 4.2;
      }
      else
      {
        scalemin = Math.Ceiling(this.maxreading[(int)LoggedSensors.TEMPERATURE] - this.minreading[(int)LoggedSensors.TEMPERATURE]);
      }

      // IEEERemainder rounds to the nearest multiple. Example: max 23.4, min 18.2, step 6 gives
      // remainders -0.6 and 0.2, so the axis runs from 18.0 to 30.0.
      double rymax = max + (scalemin - Math.IEEERemainder(max, scalemin));
      double rymin = min - Math.IEEERemainder(min, scalemin);
      // A minimum that is an exact multiple of the step drops one more step, leaving space below
      // the trace.
      if (Math.IEEERemainder(min, scalemin) == 0.0)
      {
        rymin -= scalemin;
      }

      // Without humidity, both Y axes share the temperature range.
      if (!this.HasHumidity)
      {
        ChartArea.AxisY.ScaleView.Zoom(rymin, rymax);
        ChartArea.AxisY2.ScaleView.Zoom(rymin, rymax);
      }

      if (this.HasHumidity)
      {
        double scaleylmax = ChartArea.AxisY.Maximum;
        double scaleylmin = ChartArea.AxisY.Minimum;
        double scaleyrmax = ChartArea.AxisY2.Maximum;
        double scaleyrmin = ChartArea.AxisY2.Minimum;
        double rdymax = (double)this.maxreading[(int)LoggedSensors.HUMIDITY];
        double rdymin = (double)this.minreading[(int)LoggedSensors.HUMIDITY];
        if (!MaxZoom)
        {
          rdymax = (double)this.currentmax[(int)LoggedSensors.HUMIDITY];
          rdymin = (double)this.currentmin[(int)LoggedSensors.HUMIDITY];
        }

        // The humidity step mirrors the temperature step, but its equality test always uses the
        // whole-log limits and it has no case for min above max.
        if ((double)this.minreading[(int)LoggedSensors.HUMIDITY] == (double)this.maxreading[(int)LoggedSensors.HUMIDITY])
        {
          scalemax = 2.8;
        }
        else
        {
          scalemax = Math.Ceiling(this.maxreading[(int)LoggedSensors.HUMIDITY] - this.minreading[(int)LoggedSensors.HUMIDITY]);
        }

        double rdyrmax = rdymax + (scalemax - Math.IEEERemainder(rdymax, scalemax));
        double rdyrmin = rdymin - Math.IEEERemainder(rdymin, scalemax);
        if (Math.IEEERemainder(rdymin, scalemax) == 0.0)
        {
          rdyrmin -= scalemax;
        }

        bool scalebystep = false;
        // This is the share of each axis span that lies above the sensor's average. If humidity's
        // share is smaller, the temperature top is raised and the humidity bottom is lowered,
        // which pushes temperature down and humidity up; otherwise the opposite happens, so the
        // two traces separate vertically.
        double humscale = (rymax - average[(int)LoggedSensors.TEMPERATURE]) / (rymax - rymin);
        if ((rdyrmax - average[(int)LoggedSensors.HUMIDITY]) / (rdyrmax - rdyrmin) < humscale)
        {
          scalebystep = true;
        }

        if (scalebystep)
        {
          // The widening is half the span, truncated to an int, and it is clamped to the axis
          // Minimum or Maximum.
          int interval = (int)((rymax - rymin) / 2);
          rymax += interval;
          if (rymax > scaleylmax)
          {
            rymax = scaleylmax;
          }

          interval = (int)((rdyrmax - rdyrmin) / 2);
          rdyrmin -= interval;
          if (rdyrmin < scaleyrmin)
          {
            rdyrmin = scaleyrmin;
          }
        }
        else
        {
          int interval = (int)((rymax - rymin) / 2);
          rymin -= interval;
          if (rymin < scaleylmin)
          {
            rymin = scaleylmin;
          }

          interval = (int)((rdyrmax - rdyrmin) / 2);
          rdyrmax += interval;
          if (rdyrmax > scaleyrmax)
          {
            rdyrmax = scaleyrmax;
          }
        }

        ChartArea.AxisY.ScaleView.Zoom(rymin, rymax);
        ChartArea.AxisY2.ScaleView.Zoom(rdyrmin, rdyrmax);
      }
    }
  }
}
