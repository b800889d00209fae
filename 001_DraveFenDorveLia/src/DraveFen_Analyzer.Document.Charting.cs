/*
 * Handles mouse-up and mouse-wheel events on the logger chart to zoom and pan its first chart
 * area. On mouse-up, a zoom-button drag selection becomes X, Y and Y2 scale-view zooms: Y values
 * are rounded through ConstantTable factors, and Y2 bounds come from the same screen pixels. A
 * pan-button release only refreshes statistics. The wheel either zooms around the pointer or
 * shifts the X view, depending on modifier keys, and snaps X to multiples of points per minute.
 * Both handlers read startx, starty and the button and key fields, which this file does not
 * assign, and log any exception to DebugWriter instead of rethrowing.
 */
namespace DraveFen.DorveLia
{

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.DataVisualization.Charting;

    using Singletons;

public  partial class Document 
	{
        protected override  void  ZoomPanMouseUp(Object sender, MouseEventArgs e)
		{

            try
			{

                // With fewer reading rows than the ConstantTable threshold, nothing is done, so
                // cursor, selection colour and flags are left as they were.
                if (Readings.Rows.Count < ConstantTable.GetEnumValue(30612))
                            return;

                Chart chart = (sender as Chart);

                // Readings per minute, derived from the log interval; the selection width is
                // measured against it to decide whether X zooming is allowed.
                double pointsperminute = this.ProductInfo.LogInterval / (uint)ConstantTable.GetEnumValue(30616);


                // These resets come before any return below, so every later exit leaves the normal
                // cursor and mousedowned cleared.
                Cursor = Cursors.Default;
                mousedowned = false;


                endx = e.X;
                endy = e.Y;
                ChartArea	a = chart.ChartAreas[0];

                if (e.Button == panbutton)
                {					
                    // After a pan, statistics are shown only when the chart has more series than
                    // the ConstantTable minimum.
                    if (LoggerChartView.Series.Count > ConstantTable.GetEnumValue(30628))
                    {
                        DisplayStatistics();
                    }
                }
                if (e.Button == zoombutton)
                {
                    // A NaN selection start means no Y range was dragged, so a zoom-button click
                    // without a selection does nothing here.
                    if (!double.IsNaN(a.CursorY.SelectionStart))
                    
                    {

                        zooming = true;
                        double ax0 = a.CursorX.SelectionStart;
                        double ax1 = a.CursorX.SelectionEnd;

                        // Multiplying, rounding with Convert.ToInt32 (to nearest, ties to even)
                        // and dividing quantizes the selected Y bounds to a fixed step.
                        double ycoordstart = Convert.ToInt32(a.CursorY.SelectionStart * ConstantTable.GetDoubleValue(30636)) / ConstantTable.GetDoubleValue(30644);
                        double ycoordend = Convert.ToInt32(a.CursorY.SelectionEnd * ConstantTable.GetDoubleValue(30652)) / ConstantTable.GetDoubleValue(30660);

                        // Pixel positions of the lower and upper Y bounds, used below to read the
                        // matching Y2 values so both axes cover the same screen band.
                        double ypixelmin = a.AxisY.ValueToPixelPosition(Math.Min(ycoordstart, ycoordend));
                        double ypixelmax = a.AxisY.ValueToPixelPosition(Math.Max(ycoordstart, ycoordend));
                        //mouse isnt moved
                        if (Math.Abs(startx - endx) < ConstantTable.GetDoubleValue(30668) && Math.Abs(starty - endy) < ConstantTable.GetDoubleValue(30676))  

                        {
                            // Collapsing each selection to its end point clears the highlighted
                            // rectangle after a click that barely moved.
                            a.CursorX.SelectionStart = a.CursorX.SelectionEnd;
                            a.CursorY.SelectionStart = a.CursorY.SelectionEnd;
                            return;
                        }

                        // Axis changes are batched between SuspendLayout and ResumeLayout; the
                        // inner catch swallows errors so layout is always resumed and the
                        // selection cleared.
                        chart.SuspendLayout();
                        try
                        {
                            bool CanZoom = false;
                            // X bounds are rounded to whole axis values and ordered, so a
                            // right-to-left drag zooms the same as a left-to-right one.
                            int xmax = Convert.ToInt32(Math.Max(ax0, ax1));
                            int xmin = Convert.ToInt32(Math.Min(ax0, ax1));

                            double ymax = Math.Max(ycoordstart, ycoordend);
                            double ymin = Math.Min(ycoordstart, ycoordend);
                            // Y2 bounds are read from the same pixels as the Y bounds and
                            // quantized the same way.
                            double y2max = Convert.ToInt32(a.AxisY2.PixelPositionToValue(ypixelmax) * ConstantTable.GetDoubleValue(30688)) / ConstantTable.GetDoubleValue(30696);
                            double y2min = Convert.ToInt32(a.AxisY2.PixelPositionToValue(ypixelmin) * ConstantTable.GetDoubleValue(30704)) / ConstantTable.GetDoubleValue(30712);
                            // Selection width in units of points per minute; only a 0/0 result
                            // becomes NaN, and it is then replaced by a ConstantTable default.
                            double xperpoint = (xmax - xmin) / pointsperminute;
                            if (double.IsNaN(xperpoint))
                            {
                                xperpoint = ConstantTable.GetDoubleValue(30720);
                            }
                            // X is zoomed only when the selection spans more than the
                            // ConstantTable minimum, which stops zooming into a too-narrow slice.
                            if (xperpoint > ConstantTable.GetDoubleValue(30728))
                            {                                                
                                a.AxisX.ScaleView.Zoom(xmin, xmax);
                                CanZoom = true;
                            }


                            // Y and Y2 are zoomed together when either range is large enough,
                            // keeping both axes aligned.
                            if (ymax - ymin > ConstantTable.GetDoubleValue(30740) || y2max - y2min > ConstantTable.GetDoubleValue(30748))
                            {                        
                                a.AxisY.ScaleView.Zoom(ymin, ymax);
                                a.AxisY2.ScaleView.Zoom(y2min, y2max);

                                CanZoom = true;
                            }

                            if (CanZoom)
                            {
                                // Interval statistics are recalculated only if some axis actually
                                // zoomed; arguments go maximum before minimum.
                                ChartCallerIO.CalculateStatisticsForInterval(this, xmax, xmin, ymax, ymin, y2max, y2min);

                                Modified = true;
                            }

                            CursorAndIntervalStatisticTimer(false);

                        }
                   
                        catch{}                    
                        chart.ResumeLayout();
                        a.CursorX.SelectionStart = a.CursorX.SelectionEnd;
                        a.CursorY.SelectionStart = a.CursorY.SelectionEnd;
                    }
                }

                // Resets the selection colour, which selectcolorset tracks, for the next drag.
                chart.ChartAreas[0].CursorX.SelectionColor = Color.LightGray;
                chart.ChartAreas[0].CursorY.SelectionColor = Color.LightGray;

                selectcolorset = false;
			}
            catch (Exception ex)
			{
				String[] messages = new String[7];
				messages[0] = Constants.APP_NAME;
				messages[1] = "Error Frm_ChartView.Chart1_MouseUp()";
				messages[2] = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
				messages[3] = 52.ToString();
				messages[4] =ex.ToString();
				messages[5] =Constants.APP_NAME;

                DebugWriter.WriteDebugText(DebugWriter.LogType.General, DebugWriter.MakeMessage(messages));
			}	
		}




		protected override void  ZoomPanMouseWheel(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
                // The sign of the wheel delta picks the branch below: above the threshold zooms
                // in, otherwise the zoom is reset.
                double zoomfactor = e.Delta / ConstantTable.GetDoubleValue(30804);
                double position = ConstantTable.GetDoubleValue(30812);

                // The integer cast truncates the readings-per-minute value used for snapping.
                int pointsperminute = (int)(this.ProductInfo.LogInterval / (uint)ConstantTable.GetEnumValue(30820));

                Chart chart = (sender as Chart);
                ChartArea area = chart.ChartAreas[0];

                // Zoom when the zoom key is held, or when no zoom key is set and the pan key is
                // not held.
                if (((ModifierKeys & zoommodkey) == zoommodkey && zoommodkey != Keys.None) || (zoommodkey == Keys.None && (ModifierKeys & panmodkey) != panmodkey))
                {
                    if (zoomfactor > ConstantTable.GetDoubleValue(30828))
                    {
                        // Small positive wheel steps are raised to a floor factor so every zoom-in
                        // step has at least a set strength.
                        if (zoomfactor < ConstantTable.GetDoubleValue(30836))
                        {
                            zoomfactor = ConstantTable.GetDoubleValue(30844);
                        }

                        Cursor = Cursors.WaitCursor;
                        chart.SuspendLayout();

                        try
                        {
                            zooming = true;

                            // Each side of the new view is the current width divided by position;
                            // e.g. width 600 with position 3 gives pointer ±200, a width of 400.
                            position = zoomfactor * ConstantTable.GetDoubleValue(30856);
                            double xviewmin = area.AxisX.ScaleView.ViewMinimum;
                            double xviewmax = area.AxisX.ScaleView.ViewMaximum;
                            double yviewmin = area.AxisY.ScaleView.ViewMinimum;
                            double yviewmax = area.AxisY.ScaleView.ViewMaximum;
                            double y2viewmin = area.AxisY2.ScaleView.ViewMinimum;
                            double y2viewmax = area.AxisY2.ScaleView.ViewMaximum;

                            double newmin = area.AxisX.PixelPositionToValue(e.Location.X) - (xviewmax - xviewmin) / position;
                            double newmax = area.AxisX.PixelPositionToValue(e.Location.X) + (xviewmax - xviewmin) / position;
                            // Snaps newmin down to a multiple of points per minute, e.g. 125 with
                            // 60 becomes 120; a negative newmin moves toward zero instead.
                            if (newmin % pointsperminute != ConstantTable.GetDoubleValue(30864))
                            {
                                newmin = newmin - newmin % pointsperminute;
                            }

                            // Zooming happens only while the current view, measured in points per
                            // minute, is still wider than the ConstantTable limit.
                            double xrange = (xviewmax - xviewmin) / pointsperminute;
                            if (double.IsNaN(xrange))
                            {
                                xrange = ConstantTable.GetDoubleValue(30872);
                            }
                            if (xrange > ConstantTable.GetDoubleValue(30880))
                            {
                                area.AxisX.ScaleView.Zoom(newmin, newmax);

                                // Statistics use the new X range but the unchanged Y and Y2 views.
                                ChartCallerIO.CalculateStatisticsForInterval(this, newmax, newmin, yviewmax, yviewmin, y2viewmax, y2viewmin);
                            }

                            CursorAndIntervalStatisticTimer(false);
                        }

                        catch { }

                        LoggerChartView.ResumeLayout();

                        Cursor = Cursors.Default;
                    }

                    else
                    {
                        // A wheel step at or below the threshold resets the zoom instead of
                        // zooming out gradually.
                        ZoomReset();
                    }

                    ((MainForm)Application.OpenForms[0]).UpdateZoomButtons();
                }

                //pan
                else if (((ModifierKeys & panmodkey) == panmodkey && panmodkey != Keys.None) || (panmodkey == Keys.None && (ModifierKeys & zoommodkey) != zoommodkey))
                {
                    // Panning only applies to a zoomed X view; at full scale nothing moves.
                    if (area.AxisX.ScaleView.IsZoomed)
                    {
                        panning = true;
                        // Shift size scales with wheel delta and readings per minute; its sign
                        // follows the wheel direction.
                        double amount = zoomfactor * pointsperminute * ConstantTable.GetDoubleValue(30908);
                        double newposition = area.AxisX.ScaleView.Position + amount;

                        area.AxisX.ScaleView.Position = newposition;
                        // The position is read back so snapping works on the value the chart
                        // actually kept.
                        newposition = area.AxisX.ScaleView.Position;
                        double numberofpositiontosmooth = newposition % pointsperminute;

                        // The kept position is snapped down to a multiple of points per minute,
                        // matching the zoom snapping.
                        if (numberofpositiontosmooth != ConstantTable.GetDoubleValue(30916))
                        {
                            newposition -= numberofpositiontosmooth;
                            area.AxisX.ScaleView.Position = newposition;
                        }
                    }
                }
            }

            catch(Exception ex)
            {
				String[] messages = new String[7];
				messages[0] = Constants.APP_NAME;
				messages[1] = "Error Frm_ChartView.Chart1_MouseWheel()";
				messages[2] = DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss");
				messages[3] = 929.ToString();
				messages[4] = ex.ToString();
				messages[5] =Constants.APP_NAME;

                DebugWriter.WriteDebugText(DebugWriter.LogType.General, DebugWriter.MakeMessage(messages));				
			}
		}

    }
}
