/*
 * Handles mouse movement over a chart for drag-zooming and panning. While the zoom button is held
 * after a press, the cursor extends the X and Y selection. While the pan button is held, each
 * zoomed axis scrolls by the distance between the cursor and a stored start value, and X is
 * snapped to a fifth of the log interval. It relies on mousedowned, the cursor selection starts
 * and starty2 being set before moves arrive, and it sets the panning and Modified flags.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {



        protected override void ZoomPanMouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A document without readings returns here, as ZoomPanMouseDown does.
                if(Readings.Rows.Count < 1)
                {
                    return;
                }
                Chart chart = (Chart)sender;
                double x = double.NaN, x2 = double.NaN, ay2 = double.NaN;
                // This is the X scroll step; for example, a LogInterval of 10 gives 2, so the view
                // minimum lands on multiples of 2.
                double multiple = ProductInfo.LogInterval / 5.0;
                if (zoombutton == e.Button)
                {
                    // selectcolorset makes the selection colour get applied only once, on the
                    // first zoom-button move, not on every move.
                    if (!selectcolorset)
                    {
                        chart.ChartAreas[0].CursorX.SelectionColor = InternalConstants.SelectionColor;
                        chart.ChartAreas[0].CursorY.SelectionColor = InternalConstants.SelectionColor;
                        selectcolorset = true;
                    }
                }
                // If any pixel-to-value conversion throws, the move is dropped silently and does
                // not reach the outer error log.
                try
                {
                    Axis axisx = chart.ChartAreas[0].AxisX;
                    Point check = e.Location;
                    x = axisx.PixelPositionToValue(check.X);
                    Axis axisy = chart.ChartAreas[0].AxisY;
                    check = e.Location;
                    x2 = axisy.PixelPositionToValue(check.Y);
                    Axis axisy2 = chart.ChartAreas[0].AxisY2;
                    check = e.Location;
                    ay2 = axisy2.PixelPositionToValue(check.Y);
                }
                catch
                {
                    return;
                }

                if (zoombutton == e.Button)
                {
                    if (mousedowned)
                    {
                        chart.ChartAreas[0].CursorX.SelectionEnd = x;
                        chart.ChartAreas[0].CursorY.SelectionEnd = x2;
                    }
                }
                if (e.Button == panbutton) //panning
                {
                    if (mousedowned)
                    {
                        if (chart.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                        {
                            // Dragging right makes x larger, so moveup turns negative and the view
                            // minimum falls, which makes the data follow the mouse.
                            double moveup = -x + chart.ChartAreas[0].CursorX.SelectionStart;
                            double move = chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum + moveup;
                            // The snap goes toward zero because C# % keeps the dividend's sign:
                            // with a step of 2, 7.3 becomes 6 and -3 becomes -2.
                            if (move % multiple != 0)
                            {
                                move -= move % multiple;
                            }
                            chart.ChartAreas[0].AxisX.ScaleView.Scroll(move);
                            // The minimum reached after Scroll can differ from move, so it is
                            // checked again and scrolled back onto the grid only when it is off.
                            double mod = chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum % multiple;
                            move = chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum - mod;
                            if (mod != 0)
                            {
                                chart.ChartAreas[0].AxisX.ScaleView.Scroll(move);
                            }
                        }
                        if (chart.ChartAreas[0].AxisY.ScaleView.IsZoomed)
                        {
                            // Y is not snapped. Y2 follows the same drag, measured against starty2
                            // and its own cursor value, and only when primary Y is zoomed.
                            double moveup = -x2 + chart.ChartAreas[0].CursorY.SelectionStart;
                            double move = chart.ChartAreas[0].AxisY.ScaleView.ViewMinimum + moveup;
                            chart.ChartAreas[0].AxisY.ScaleView.Scroll(move);
                            moveup = -ay2 + starty2;
                            move = chart.ChartAreas[0].AxisY2.ScaleView.ViewMinimum + moveup;
                            chart.ChartAreas[0].AxisY2.ScaleView.Scroll(move);
                        }

                        panning = true;
                        Modified = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is written as one string of newline, local time, message prefix,
                // exception message and newline, and it is not rethrown.
                string[] log = new string[5];
                log[0] = InternalConstants.Newline;
                log[1] = DateTime.Now.ToString();
                log[2] = InternalConstants.MessageText;
                log[3] = ex.Message;
                log[4] = InternalConstants.Newline;
                MainForm.WriteErrorLog(String.Concat(log));
            }
        }
    }
}
