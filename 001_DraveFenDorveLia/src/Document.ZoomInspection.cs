/*
 * Zooms the logger chart's X axis onto one span of readings, found by scanning the attribute flags
 * in column 6 of Readings, or onto a time range the user sets. The two inspection methods first
 * pick a row range from ChartRangeSelect: the whole log, the rows after LastInspection, or the
 * rows up to LastInspection. They return false when that range has fewer than 10 rows or no
 * flagged row. Otherwise they turn row indexes into X positions by multiplying by loginterval.
 * After zooming they refresh statistics when options exist, rescale Y through ZoomToYReadings and
 * redraw the report, in that order. ZoomManual instead takes its Y ranges from GraphOptions and
 * rebuilds the plot lines.
 */
using System;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Zooms onto the last segment of the range, where a new segment starts at each flagged
        /// row: EVENT_MARKED when Inspection is set, RECORDING_ENDED_BY_BUTTON when Download is
        /// set. The zoom fields are cleared first, so a false return leaves both at 0.
        /// </summary>
        private bool ZoomInspectionLast(bool Inspection = true, bool Download = false)
        {
            firstzoomedreading = 0;
            lastzoomedreading = 0;
            int start = 0;
            int last = 0;
            int end = 0;
            bool found = false;

            if (ChartRangeSelect.SelectedIndex == 0)
            {
                start = 0;
                end = (int)ProductInfo.NumOfReadings;
            }
            else if (ChartRangeSelect.SelectedIndex == 1)
            {
                start = (int)ProductInfo.LastInspection;
                end = (int)ProductInfo.NumOfReadings;
            }
            else
            {
                start = 0;
                end = (int)ProductInfo.LastInspection;
            }

            // A range under 10 rows is not split, and false tells the caller no zoom was applied.
            if ((end - start) < 10)
            {
                return false;
            }

            // The first flagged row found here becomes the exclusive end of the first segment.
            for (int i = start; i < end; i++)
            {
                if (Inspection==true)
                {
                    if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.EVENT_MARKED))
                    {
                        last = i;
                        found = true;
                        break;
                    }                    
                }

                if (Download==true)
                {
                    if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON))
                    {
                        last = i;
                        found = true;
                        break;
                    }
                }

            }

            //no inspection before next download or end of log return whole log 
            if (!found)
            {
                return false;
            }

            // A flag on the very first row would give an empty segment, so the end moves one row
            // on and the segment is that single row.
            if (start == last) last++;
            firstzoomedreading = start;
            lastzoomedreading = last - 1;

            // Walks forward one segment at a time until a segment reaches end. Example: range
            // 0..100 with flags at 20 and 50 gives segments 0–19 and 20–49, then no later flag, so
            // last becomes 100 and the kept segment is 50–99.
            while (last != end)
            {
                start = lastzoomedreading + 1;
                last = 0;
                end = 0;
                if (ChartRangeSelect.SelectedIndex == 2)
                {
                    end = (int)ProductInfo.LastInspection;
                }
                else
                {
                    end = (int)ProductInfo.NumOfReadings;
                }

                // Scanning begins one past the segment start so the flag that opened this segment
                // is not found again.
                for (int i = start + 1; i < end; i++)
                {

                    if (Inspection == true)
                    {
                        if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.EVENT_MARKED))
                        {
                            last = i;
                            break;
                        }
                    }

                    if (Download==true)
                    {
                        if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON))
                        {
                            last = i;
                            break;
                        }
                    }
                }

                // 0 means no later flag was found, so the segment runs to end, which also stops
                // the loop.
                if (last == 0) last = end;
                firstzoomedreading = lastzoomedreading + 1;
                lastzoomedreading = last - 1;
            }

            int startdatetime;
            int lastdatetime;

            if (firstzoomedreading != lastzoomedreading)
            {
                startdatetime = firstzoomedreading * (int)loginterval;
                lastdatetime = lastzoomedreading * (int)loginterval;
            }
            else
            {
                // A one-row segment would give a zero-width zoom, so the view is widened one
                // reading back.
                firstzoomedreading = firstzoomedreading - 1;
                startdatetime = firstzoomedreading * (int)loginterval;
                lastdatetime = lastzoomedreading * (int)loginterval;
            }

            LoggerChartView.ChartAreas[0].AxisX.ScaleView.Zoom(startdatetime, lastdatetime);

            if (InternalConstants.AppSettings.StatisticsOptions != null)
            {
                DisplayStatistics();
            }

            ZoomToYReadings(true);

            DisplayReport(ref LoggerReportView, false, false, false, Singletons.ReportBookHolder.Book);

            return true;
        }

        /// <summary>
        /// Zooms onto the first segment only, from the range start up to but not including the
        /// first EVENT_MARKED row, or the first RECORDING_ENDED_BY_BUTTON row when Download is set.
        /// It does not clear the zoom fields, so a false return keeps their old values.
        /// </summary>
        private bool ZoomInspectionMarks(bool Download = false)
        {
            int start = 0;
            int last = 0;
            int end = 0;
            bool found = false;

            if (ChartRangeSelect.SelectedIndex == 0)
            {
                start = 0;
                end = (int)ProductInfo.NumOfReadings;
            }
            else if (ChartRangeSelect.SelectedIndex == 1)
            {
                start = (int)ProductInfo.LastInspection;
                end = (int)ProductInfo.NumOfReadings;
            }
            else
            {
                start = 0;
                end = (int)ProductInfo.LastInspection;
            }

            if ((end - start) < 10)
            {
                return false;
            }

            for (int i = start; i < end; i++)
            {
                // EVENT_MARKED is checked whatever Download is.
                if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.EVENT_MARKED))
                {
                    last = i;
                    found = true;
                    break;
                }
                if (Download==true)
                {
                    if (((READING_ATTRIBUTES)Readings.Rows[i][6]).HasFlag(READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON))
                    {
                        last = i;
                        found = true;
                        break;
                    }
                }
            }

            //no inspection before next download or end of log return whole log 
            if (!found)
            {
                return false;
            }

            if (start == last) last++;
            firstzoomedreading = start;
            lastzoomedreading = last - 1;

            int startdatetime;
            int lastdatetime;

            if (firstzoomedreading != lastzoomedreading)
            {
                startdatetime = firstzoomedreading * (int)loginterval;
                lastdatetime = lastzoomedreading * (int)loginterval;
            }
            else
            {
                // Here a one-row segment is widened one reading forward, not back.
                startdatetime = firstzoomedreading * (int)loginterval;
                lastdatetime = (lastzoomedreading + 1) * (int) loginterval;
            }

            LoggerChartView.ChartAreas[0].AxisX.ScaleView.Zoom(startdatetime, lastdatetime);

            if (InternalConstants.AppSettings.StatisticsOptions != null)
            {
                DisplayStatistics();
            }

            ZoomToYReadings(true);

            DisplayReport(ref LoggerReportView, false, false, false, Singletons.ReportBookHolder.Book);

            return true;
        }

        /// <summary>
        /// Zooms to CustomZoomMinX..CustomZoomMaxX and to the GraphOptions Y limits, and marks the
        /// scale as manual.
        /// </summary>
        internal void ZoomManual(bool AllCharts = false)
        {
            manualscale = true;
            var chartArea = LoggerChartView.ChartAreas[0];
            // X positions are seconds after the timestamp in column 2 of the first row; for
            // example, a minimum 90 minutes after it becomes 5400.
            var minX = CustomZoomMinX.Subtract((DateTime)Readings.Rows[0][2]).TotalSeconds;
            var maxX = CustomZoomMaxX.Subtract((DateTime)Readings.Rows[0][2]).TotalSeconds;
            // Equal bounds would be zero-width, so in that case the X view is left as it was.
            if (minX != maxX)
            {
                chartArea.AxisX.ScaleView.Zoom(minX, maxX);
            }

            // The temperature limits in GraphOptions are Celsius and go through ScaleAxisValue
            // with DocumentScale before zooming.
            chartArea.AxisY.ScaleView.Zoom(ScaleAxisValue(GraphOptions.TemperatureMin, SENSOR_SCALE.CELSIUS, DocumentScale, 1), ScaleAxisValue(GraphOptions.TemperatureMax, SENSOR_SCALE.CELSIUS, DocumentScale, 1));
            
            // Without humidity, the secondary axis repeats the temperature range.
            if (!HasHumidity)
            {
                chartArea.AxisY2.ScaleView.Zoom(ScaleAxisValue(GraphOptions.TemperatureMin, SENSOR_SCALE.CELSIUS, DocumentScale, 1), ScaleAxisValue(GraphOptions.TemperatureMax, SENSOR_SCALE.CELSIUS, DocumentScale, 1));
            }
            else
            {
                // When both humidity limits are 0, the secondary axis view is left unchanged.
                if ((GraphOptions.HumidityMin != 0) || (GraphOptions.HumidityMax != 0))
                {
                    chartArea.AxisY2.ScaleView.Zoom(GraphOptions.HumidityMin, GraphOptions.HumidityMax);
                }
            }

            // The view bounds are read after the zooms so the plot lines match the new visible
            // ranges; where a zoom was skipped, the previous bounds are used.
            RecreateChartPlotLines(chartArea.AxisX.ScaleView.ViewMinimum, chartArea.AxisX.ScaleView.ViewMaximum, chartArea.AxisY.ScaleView.ViewMinimum, chartArea.AxisY.ScaleView.ViewMaximum, chartArea.AxisY2.ScaleView.ViewMinimum, chartArea.AxisY2.ScaleView.ViewMaximum);
        }
    }
}
