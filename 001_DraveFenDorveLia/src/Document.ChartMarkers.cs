/*
 * Rebuilds the marker points, invalid-reading overlay lines and vertical event lines on the logger
 * chart from the Readings table. Each call first clears what an earlier call drew: old
 * annotations, numbered overlay series and vertical line annotations. It also resets five of the
 * legend flags. It then makes one pass per plotted quantity, walking the points already in the
 * main series and reading the attribute flags of the matching row. Markers go into a dedicated
 * marker series near the end of the series collection, and runs of invalid readings become
 * separate line series. SetChartLegend then turns the flags set during the walk into legend
 * entries.
 */
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using READING_ATTRIBUTES = DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES;
using READING_FLAGS = DraveFen.SDK.DraveFenIO.READING_FLAGS;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// The loop count comes from the existing points of Series[0] and Series[1], and rows are
        /// read at the same position plus an offset. The main series must already hold the plotted
        /// readings before this runs.
        /// </summary>
        internal void SetChartMarkers()
        {
            // Running number used as the name of each invalid-segment series ("0", "1", ...). It
            // is not reset between passes, so names stay unique across both quantities.
            int minutedivision;
            // INVALID flag of the current reading. After the row has been handled, it decides
            // whether an open invalid segment is closed.
            bool invalidindex;
            int seriesNumber;
            int i;

            // Annotations kept from an earlier drawing are removed one by one. The list is then
            // dropped so a later call does not try to remove them again.
            if (oldannotations != null)
            {
                for (int p = 0; p < oldannotations.Count; p++)
                    RemoveAnnotation(oldannotations[p]);
                oldannotations = null;
            }

            // Removes series whose names are decimal numbers, which are the invalid-segment series
            // created below. The bound is fixed before removal starts. Example: with three base
            // series and segments "0", "1", "2", Count is 6, so names "6" down to "0" are tried
            // and the three segments go.
            for (seriesNumber = LoggerChartView.Series.Count; seriesNumber >= 0; seriesNumber--)
            {
                i = LoggerChartView.Series.IndexOf("" + seriesNumber.ToString());
                if (i != -1)
                    LoggerChartView.Series.RemoveAt(i);
            }
            minutedivision = 0;
            invalidindex = false;
            legendinspect = legenddownload = legendpaused = legendinvalid = legendclock = false;
            // With no rows, only the legend is refreshed, using the flags just cleared, and no
            // markers are drawn.
            if (Readings.Rows.Count == 0) { SetChartLegend(); return; }
            // When the color scheme is below 1, the marker color below reads PaletteCustomColors
            // by pass index. Palette colors are applied here when that array is not set.
            if (LoggerChartView.PaletteCustomColors == null)
                LoggerChartView.ApplyPaletteColors();
            // Walks backwards so RemoveAt does not shift an annotation that has not yet been
            // checked past the index.
            for (i = LoggerChartView.Annotations.Count - 1; i >= 0; i--)
            {
                if (LoggerChartView.Annotations[i].GetType() == typeof(VerticalLineAnnotation))
                    LoggerChartView.Annotations.RemoveAt(i);
            }
            // With humidity there are two passes: pass 0 plots humidity (value column 2,
            // minreading[1], second-to-last series as marker series) and pass 1 plots the first
            // quantity (column 1, last series). Without humidity there is one pass with column 1.
            // The attribute column is 4 - gcount, so column 4 in pass 0 and column 3 in pass 1.
            for (int gcount = 0; gcount < (HasHumidity ? 2 : 1); gcount++)
            {
                // Markers go into this trailing series, while the line being annotated is
                // Series[gcount].
                Series plot = LoggerChartView.Series[LoggerChartView.Series.Count - 1];
                Series series = LoggerChartView.Series[gcount];
                int valuecolumn = 1;
                invalidindex = false;
                // Y value given to marker points. It starts at the minimum reading so a no-data
                // point before any valid row still gets a position, and later carries the last
                // valid row's value.
                double reading = minreading[0];
                bool lost = false;
                Series headingseries = null;
                bool fixedreading = false;
                // Only pass 0 when humidity is present, since gcount is only 0 or 1.
                if (gcount % 2 == 0 && HasHumidity)
                {
                    valuecolumn = 2;
                    reading = minreading[1];
                    plot = LoggerChartView.Series[LoggerChartView.Series.Count - 2];
                }
                // Only the two infinities pass this test; NaN fails both comparisons. Both become
                // NaN, and the no-data branch then leaves the point's own Y value alone.
                if (reading > Double.MaxValue || reading < Double.MinValue)
                {
                    reading = Double.NaN;
                }
                // Cleared so markers from an earlier call do not accumulate.
                plot.Points.Clear();
                // Schemes below 1 take the palette entry at the pass index; other schemes reuse
                // the line color. lastcolor becomes the border of interval markers.
                if (GraphOptions.ColorScheme < 1)
                    series.MarkerColor = LoggerChartView.PaletteCustomColors[gcount];
                else
                    series.MarkerColor = series.Color;
                Color lastcolor = series.MarkerColor;
                // With range selection 1 the points start at row highlightstart, so point i2
                // matches row i2 + start.
                int start = 0;
                if (ChartRangeSelect.SelectedIndex == 1)
                    start = (int)ProductInfo.highlightstart;
                for (int i2 = 0; i2 < series.Points.Count; i2++)
                {
                    // Resets the series-wide style so only points given an explicit style below
                    // show a marker.
                    plot.MarkerStyle = MarkerStyle.None;
                    bool newline = false;
                    lost = false;
                    READING_ATTRIBUTES readingstate;
                    // Outside range selection 1 the point index is the row index. Within it, the
                    // row is i2 + start unless that equals the row count. Example: 100 rows,
                    // highlightstart 40, i2 = 60 gives index 100, so row 60 is read instead.
                    if (ChartRangeSelect.SelectedIndex != 1)
                    {
                        readingstate = (READING_ATTRIBUTES)Readings.Rows[i2][4 - gcount];
                    }
                    else if (i2 + (int)ProductInfo.highlightstart == Readings.Rows.Count)
                    {
                        readingstate = (READING_ATTRIBUTES)Readings.Rows[i2][4 - gcount];
                    }
                    else
                    {
                        readingstate = (READING_ATTRIBUTES)Readings.Rows[i2 + start][4 - gcount];
                    }
                    invalidindex = readingstate.HasFlag(READING_ATTRIBUTES.INVALID);

                    // A no-data or NaN point is blanked in the main series. It keeps the last
                    // reading as its Y value, and any open invalid segment is closed. Processing
                    // stops here unless the reading is both paused and downloaded, or marks a time
                    // change, because those still need their marker or vertical line.
                    if (readingstate.HasFlag(READING_ATTRIBUTES.RDNG_NO_DATA) || double.IsNaN(series.Points[i2].YValues[0]))
                    {
                        if (!double.IsNaN(reading))
                            series.Points[i2].YValues[0] = reading;
                        series.Points[i2].IsEmpty = true;
                        lost = true;
                        if (headingseries != null)
                        {
                            if (headingseries.Points.Count > 0)
                                LoggerChartView.Series.Insert(HasHumidity ? 2 : 1, headingseries);
                            headingseries = null;
                        }
                        if (!((readingstate.HasFlag(READING_ATTRIBUTES.EVENT_PAUSED) && readingstate.HasFlag(READING_ATTRIBUTES.EVENT_DOWNLOAD))
                            || readingstate.HasFlag(READING_ATTRIBUTES.EVENT_TIME_CHANGED)))
                            continue;
                    }
                    else if (!fixedreading)
                    {
                        // Once fixedreading is set the value is frozen. Past the last row the
                        // previous row's value is used.
                        if (i2 + start < Readings.Rows.Count)
                            reading = (double)Readings.Rows[i2 + start][valuecolumn];
                        else
                            reading = (double)Readings.Rows[i2 + start - 1][valuecolumn];
                    }

                    TimeSpan timestamp;
                    // Each point adds a marker point. The first sits at row 0's time, and later
                    // ones sit one second after the previous row's time. Example: rows at 0 s and
                    // 60 s give points at 0, 1, 61. The state is replaced by row 0's flags, and
                    // fixedreading freezes the value from here on.
                    if (ChartRangeSelect.SelectedIndex == 1 && (int)ProductInfo.highlightstart == 0)
                    {
                        if (i2 == 0)
                        {
                            timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                            plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                        }
                        else
                        {
                            timestamp = (TimeSpan)Readings.Rows[i2 + start - 1][0];
                            plot.Points.Add(new DataPoint((int)(timestamp.TotalSeconds + 1.0), reading));
                        }
                        readingstate = (READING_ATTRIBUTES)Readings.Rows[0][4 - gcount];
                        newline = true;
                        fixedreading = true;
                    }
                    // start is 0 here, so rows i2 and i2 - 1 give the same timing as above when
                    // the device type is 0.
                    if (ChartRangeSelect.SelectedIndex == 2)
                    {
                        if ((int)ProductInfo.DeviceType == 0)
                        {
                            if (i2 == 0)
                            {
                                timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                            }
                            else
                            {
                                timestamp = (TimeSpan)Readings.Rows[i2 + start - 1][0];
                                plot.Points.Add(new DataPoint((int)(timestamp.TotalSeconds + 1.0), reading));
                            }
                            readingstate = (READING_ATTRIBUTES)Readings.Rows[0][4 - gcount];
                            newline = true;
                            fixedreading = true;
                        }
                    }

                    // Interval markers fall on every markerinterval-th point. Example: an interval
                    // of 5 marks points 0, 5, 10 and so on.
                    if (GraphOptions.ShowMarkers || ProductInfo.ReadingsFlag.HasFlag(READING_FLAGS.INTERVAL_MARKERS))
                    {
                        if (i2 % markerinterval == 0)
                        {
                            if (!readingstate.HasFlag(READING_ATTRIBUTES.RDNG_NO_DATA))
                            {
                                // Without the EVENT_MARKERS readings flag, the point gets the
                                // quantity's own marker. With it, only EVENT_MARKED readings get a
                                // blue cross, which sets legendcalibrated.
                                if (!ProductInfo.ReadingsFlag.HasFlag(READING_FLAGS.EVENT_MARKERS))
                                {
                                    if (!GraphOptions.ShowGaps || !readingstate.HasFlag(READING_ATTRIBUTES.INVALID))
                                    {
                                        // newline means a marker point already exists for this
                                        // reading. Later steps then restyle the last point instead
                                        // of adding a duplicate at the same time.
                                        if (!newline)
                                        {
                                            // Past the last row the previous row's time is used,
                                            // matching how the value was chosen.
                                            timestamp = (TimeSpan)Readings.Rows[i2 + start < Readings.Rows.Count ? i2 + start : i2 + start - 1][0];
                                            plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                        }
                                        if (gcount % 2 == 0 && HasHumidity)
                                        {
                                            plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.HumidityMarkerStyle;
                                            plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.HumidityMarkerSize;
                                        }
                                        else
                                        {
                                            plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.ReadingMarkerStyle;
                                            plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.ReadingMarkerSize;
                                        }
                                        plot.Points[plot.Points.Count - 1].MarkerBorderColor = lastcolor;
                                        plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                                        newline = true;
                                    }
                                    // When gaps are not shown and the chart settings ask for
                                    // invalid markers, an invalid reading's marker takes the
                                    // invalid style and color. This can override the style just
                                    // applied to the same point.
                                    if (readingstate.HasFlag(READING_ATTRIBUTES.INVALID) && !GraphOptions.ShowGaps)
                                    {
                                        if (Program.Settings.ChartOptions.ShowInvalid)
                                        {
                                            if (!newline)
                                            {
                                                timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                                plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                            }
                                            plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.InvalidMarkerStyle;
                                            plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.InvalidMarkerSize;
                                            plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                                            plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.FromArgb(GraphOptions.InvalidColor);
                                            plot.Points[plot.Points.Count - 1].Color = Color.FromArgb(GraphOptions.InvalidColor);
                                            plot.Points[plot.Points.Count - 1].MarkerColor = Color.FromArgb(GraphOptions.InvalidColor);
                                            legendinvalid = true;
                                            newline = true;
                                        }
                                    }
                                }
                                else if (!HasHumidity && readingstate.HasFlag(READING_ATTRIBUTES.EVENT_MARKED) || (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_MARKED) && gcount == 0
                                    || readingstate.HasFlag(READING_ATTRIBUTES.EVENT_MARKED) && gcount == 1))
                                {
                                    // Because gcount is only 0 or 1, the condition above reduces
                                    // to the EVENT_MARKED flag in every pass.
                                    if (!newline)
                                    {
                                        timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                        plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                    }
                                    plot.Points[plot.Points.Count - 1].MarkerStyle = MarkerStyle.Cross;
                                    plot.Points[plot.Points.Count - 1].MarkerSize = 10;
                                    plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.Blue;
                                    plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                                    legendcalibrated = true;
                                    newline = true;
                                }
                            }
                        }
                    }

                    // When gaps are shown, invalid readings get no download, pause or inspect
                    // markers.
                    if (!GraphOptions.ShowGaps || !readingstate.HasFlag(READING_ATTRIBUTES.INVALID))
                    {
                        if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_DOWNLOAD))
                        {
                            if (GraphOptions.ShowDownloadMarks)
                            {
                                if (!newline)
                                {
                                    timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                    plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                }
                                plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.DownloadMarkerStyle;
                                plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.DownloadMarkerSize;
                                plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.FromArgb(GraphOptions.DownloadColor);
                                plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                                legenddownload = true;
                                newline = true;
                            }
                        }
                        if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_PAUSED))
                        {
                            if (GraphOptions.ShowPause)
                            {
                                // Paused readings reaching here without data arrived through the
                                // paused-and-downloaded exception, and they get no pause marker.
                                if (!readingstate.HasFlag(READING_ATTRIBUTES.RDNG_NO_DATA))
                                {
                                    if (!newline)
                                    {
                                        timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                        plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                    }
                                    plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.PausedMarkerStyle;
                                    plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.PausedMarkerSize;
                                    plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.FromArgb(GraphOptions.PausedColor);
                                    plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                                    legendpaused = true;
                                    newline = true;
                                }
                            }
                        }
                        // Marked events use the inspect style here, which can restyle a cross
                        // placed by the interval step.
                        if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_MARKED) && GraphOptions.ShowEvents)
                        {
                            if (!newline)
                            {
                                timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                            }
                            plot.Points[plot.Points.Count - 1].MarkerStyle = (MarkerStyle)GraphOptions.InspectMarkerStyle;
                            plot.Points[plot.Points.Count - 1].MarkerSize = GraphOptions.InspectMarkerSize;
                            plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.FromArgb(GraphOptions.InspectColor);
                            plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                            legendinspect = true;
                            newline = true;
                        }
                    }

                    // Invalid readings that have data are drawn as a separate line in the invalid
                    // color when gaps are off. With gaps on, the main series point is emptied
                    // instead.
                    if (readingstate.HasFlag(READING_ATTRIBUTES.INVALID) && !lost)
                    {
                        if (!GraphOptions.ShowGaps)
                        {
                            if (GraphOptions.ShowInvalid)
                            {
                                // Opens a new segment on the same Y axis as the main line. If the
                                // previous row is valid and has a value, its point is added first,
                                // so the segment joins the main line.
                                if (headingseries == null)
                                {
                                    headingseries = new Series("" + minutedivision.ToString());
                                    headingseries.ChartType = SeriesChartType.Line;
                                    headingseries.XValueType = ChartValueType.Int32;
                                    headingseries.Color = Color.FromArgb(GraphOptions.InvalidColor);
                                    headingseries.BorderWidth = GraphOptions.InvalidLineWidth;
                                    headingseries.YValueType = ChartValueType.Double;
                                    headingseries.IsVisibleInLegend = false;
                                    if (series.YAxisType == AxisType.Secondary)
                                        headingseries.YAxisType = AxisType.Secondary;
                                    else
                                        headingseries.YAxisType = AxisType.Primary;
                                    minutedivision += 1;
                                    // Row 0 has no previous row to join to.
                                    if (i2 + start != 0)
                                    {
                                        if (!((READING_ATTRIBUTES)Readings.Rows[i2 + start - 1][4 - gcount]).HasFlag(READING_ATTRIBUTES.INVALID))
                                        {
                                            if (!double.IsNaN((double)Readings.Rows[i2 + start - 1][valuecolumn]))
                                            {
                                                timestamp = (TimeSpan)Readings.Rows[i2 + start - 1][0];
                                                headingseries.Points.Add(new DataPoint((int)timestamp.TotalSeconds,
                                                    (double)Readings.Rows[i2 + start - 1][valuecolumn]));
                                            }
                                        }
                                    }
                                }
                                // A NaN value adds no point, so the segment skips it.
                                if (!double.IsNaN(reading))
                                {
                                    timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                                    headingseries.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                                }
                                // If the next row is also invalid with data, this main series
                                // point is marked empty, leaving that stretch to the overlay.
                                if (i2 < series.Points.Count - 1)
                                {
                                    READING_ATTRIBUTES nextstate = (READING_ATTRIBUTES)Readings.Rows[i2 + start + 1][4 - gcount];
                                    if (nextstate.HasFlag(READING_ATTRIBUTES.INVALID))
                                    {
                                        if (!nextstate.HasFlag(READING_ATTRIBUTES.RDNG_NO_DATA))
                                            series.Points[i2].IsEmpty = true;
                                    }
                                }
                                // The legend entry for invalid readings is shown only when markers
                                // are on.
                                if (GraphOptions.ShowMarkers)
                                    legendinvalid = true;
                            }
                        }
                        else if (invalidindex)
                        {
                            // With gaps on, the invalid point is blanked so the main line shows a
                            // break.
                            series.Points[i2].IsEmpty = true;
                        }
                    }

                    // A time change or a return-alarm reading draws a vertical line through the
                    // reading's marker point, adding one if none exists yet.
                    if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_TIME_CHANGED)
                        || (readingstate.HasFlag(READING_ATTRIBUTES.RDNG_RETURN_ALM) || readingstate.HasFlag(READING_ATTRIBUTES.RDNG_RET_RETURN_ALM)))
                    {
                        if (!newline)
                        {
                            timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                            plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                        }
                        VerticalLineAnnotation line = new VerticalLineAnnotation();
                        // The first chart area is renamed to the empty string, the same name given
                        // to ClipToChartArea below.
                        LoggerChartView.ChartAreas[0].Name = "";
                        line.AnchorDataPoint = plot.Points[plot.Points.Count - 1];
                        line.LineWidth = 1;
                        line.LineDashStyle = ChartDashStyle.Solid;
                        // IsInfinitive extends the line through the whole chart area instead of
                        // ending at the anchor.
                        line.IsInfinitive = true;
                        line.ClipToChartArea = "";
                        line.StartCap = LineAnchorCapStyle.None;
                        line.EndCap = LineAnchorCapStyle.None;
                        line.LineColor = Color.Black;
                        line.AllowMoving = false;
                        line.AllowSelecting = false;
                        line.IsSizeAlwaysRelative = false;
                        LoggerChartView.Annotations.Add(line);
                        // Each flag sets its own legend entry, so one line can set both.
                        if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_TIME_CHANGED))
                        {
                            legendclock = true;
                        }
                        if (readingstate.HasFlag(READING_ATTRIBUTES.RDNG_RETURN_ALM) || readingstate.HasFlag(READING_ATTRIBUTES.RDNG_RET_RETURN_ALM))
                        {
                            legendalarm = true;
                        }
                    }

                    // A min/max clear event gets a fixed crimson four-point star regardless of the
                    // marker options.
                    if (readingstate.HasFlag(READING_ATTRIBUTES.EVENT_MINMAX_CLEAR) && GraphOptions.ShowEvents)
                    {
                        if (!newline)
                        {
                            timestamp = (TimeSpan)Readings.Rows[i2 + start][0];
                            plot.Points.Add(new DataPoint((int)timestamp.TotalSeconds, reading));
                        }
                        plot.Points[plot.Points.Count - 1].MarkerStyle = MarkerStyle.Star4;
                        plot.Points[plot.Points.Count - 1].MarkerSize = 8;
                        plot.Points[plot.Points.Count - 1].MarkerBorderColor = Color.Crimson;
                        plot.Points[plot.Points.Count - 1].MarkerBorderWidth = 1;
                        legendminmaxclear = true;
                        newline = true;
                    }

                    // An open segment is closed on the first valid reading or at the last point.
                    // It is inserted right after the main series, at index 1 or 2, and dropped if
                    // it holds no points. Example: rows valid, invalid, invalid, valid give one
                    // segment of three points, closed at the fourth row.
                    if (headingseries != null)
                    {
                        if (!invalidindex || i2 == series.Points.Count - 1)
                        {
                            if (headingseries.Points.Count > 0)
                                LoggerChartView.Series.Insert(HasHumidity ? 2 : 1, headingseries);
                            headingseries = null;
                        }
                    }
                }
            }
            // Legend entries follow the flags set during the walk.
            SetChartLegend();
        }
    }
}
