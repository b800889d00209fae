/*
 * Creates one chart annotation from the form's current style settings at the point where the user
 * clicked. The annotation kind comes from the selected index: text callouts, a line, an arrow, a
 * box, or a stamp. Position, start point, nearest-point and repeat state are read from form fields
 * that the mouse handling keeps up to date. Anchored annotations each add a hidden helper point to
 * the chart's last series and take that point's indexes as their name. The dashboard is then
 * flagged as modified, and any exception is logged instead of being thrown.
 */
using System;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{   
	public partial class Annotations : ShapedForm
	{      
    // --------------------------------------------------create annotation
    private void CreateAnnotation(Chart Chart, MouseEventArgs e)
    {

      try
      {
        // The culture is set on the calling thread and stays in force after the method returns, so
        // it also governs the number formatting in annotation names and the log timestamp.
        System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

        //check if maximum reached
        if (Chart.Annotations.Count > 599)
        {

          return;
        }

        // The early exits below also skip setting the modified flag.
        if (AnnotationType == null)
        {
          return;
        }

        if (AnnotationType.SelectedIndex < 0)
        {
          return;
        }

        //series to read the data point from
        int seriesIndex = humidity ? 1 : 0;
        if (Chart.Series[0].Name != InternalConstants.ResM + "C")
        {
          seriesIndex = 0;
        }
          
        //dashboard do different
        bool dashboard = ModDashboard.GetDashboard(this).MultiDocument;


        //if text
        if (AnnotationType.SelectedIndex < 2)
        {

          // Indexes 0 and 1 share this branch and differ only in callout style, alignment and
          // height.
          CalloutAnnotation annotation = new CalloutAnnotation();

          annotation.IsSizeAlwaysRelative = false;
          annotation.AllowTextEditing = true;
          annotation.AllowMoving = true;
          annotation.AllowResizing = true;
          annotation.AllowSelecting = true;
          annotation.AllowAnchorMoving = true;
          annotation.ClipToChartArea = Chart.ChartAreas[0].Name;
          annotation.Height = 5;
          annotation.Width = 10;

          if (AnnotationType.SelectedIndex == 0)
          {
            annotation.CalloutStyle = CalloutStyle.Borderline;

            // In a right-to-left culture the bordered callout aligns its text to the right edge
            // instead of the left.
            if (InternalConstants.Culture.TextInfo.IsRightToLeft)
            {
              annotation.Alignment = ContentAlignment.MiddleRight;
            }
            else
            {
              annotation.Alignment = ContentAlignment.MiddleLeft;
            }
          }

          if (AnnotationType.SelectedIndex == 1)
          {
            annotation.CalloutStyle = CalloutStyle.SimpleLine;
            annotation.Alignment = ContentAlignment.MiddleCenter;
            annotation.Height = 2;
          }

          annotation.Font = new Font(SelectedFont.SelectedItem.ToString(), Convert.ToInt32(FontSize.Value), GetFontStyle());
          annotation.LineDashStyle = GetLineDashStyle();
          annotation.LineWidth = Convert.ToInt32(LineWidth.Value);

          // Maps a 0 to 100 percent value onto the 0 to 255 alpha range: 40 gives 102 and 100
          // gives fully opaque 255.
          int color = Convert.ToInt32(BGTransparency.Value * 255 / 100);
          annotation.BackColor = Color.FromArgb(color, BackgroundColor.Color);
          annotation.ForeColor = FontColor.Color;
          annotation.LineColor = LineColor.Color;
          
          // Index 0 pins the annotation to a data point so it moves with the axes; any other index
          // places it at fixed coordinates.
          if (AnnotationPosition.SelectedIndex == 0)
          {
            if (!dashboard)
            {

              //get relative positions
              System.Windows.Forms.DataVisualization.Charting.DataPoint datapoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                Chart.ChartAreas[0].AxisX.PixelPositionToValue(mousedownx),
                Chart.ChartAreas[0].AxisY.PixelPositionToValue(mousedowny));

              System.Windows.Forms.DataVisualization.Charting.Series lastSeries = Chart.Series[Chart.Series.Count - 1];
              // The helper point always goes into the last series, whatever series the data info
              // is read from.
              lastSeries.Points.Add(datapoint);
              annotation.SetAnchor(lastSeries.Points[lastSeries.Points.Count - 1]);

              if (AddDataPointInfo.Checked)
              {

                if (!ModDashboard.GetDashboard(this).MultiDocument)
                {
                  // nearestpoint must be a valid index into the chosen series, or the outer catch
                  // logs the failure and no annotation is added.
                  System.Windows.Forms.DataVisualization.Charting.DataPoint nearest = Chart.Series[seriesIndex].Points[nearestpoint];

                  annotation.Text = annotation.Text + ModDashboard.GetDashboard(this).GetDataPointData(
                    nearest.XValue, nearest.YValues[0], Chart.Series[seriesIndex].Name);
                }
              }
              else
              {
                  annotation.Text = "";
              }

              // Names follow the pattern seriesIndex_pointIndex, so with 3 series and 15 points in
              // the last one the name is "2_14"; this ties the annotation to its helper point.
              annotation.Name = (Chart.Series.Count - 1).ToString() + "_" + (lastSeries.Points.Count - 1).ToString();
            }
            else
            {

              //get relative positions
              System.Windows.Forms.DataVisualization.Charting.DataPoint datapoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(
                Chart.ChartAreas[0].AxisX.PixelPositionToValue(mousedownx),
                Chart.ChartAreas[0].AxisY.PixelPositionToValue(mousedowny));

              System.Windows.Forms.DataVisualization.Charting.Series lastSeries = Chart.Series[Chart.Series.Count - 1];
              lastSeries.Points.Add(datapoint);
              annotation.SetAnchor(lastSeries.Points[lastSeries.Points.Count - 1]);

              if (AddDataPointInfo.Checked)
              {
                // In dashboard mode the text comes from the last tooltip when one exists, then
                // from the first series' legend, and otherwise stays empty.
                if (ModDashboard.GetDashboard(this).LastDataTooltip != null)
                {
                  annotation.Text = ModDashboard.GetDashboard(this).LastDataTooltip;
                }
                else if (Chart.Series.Count > 0)
                {
                  annotation.Text = Chart.Series[0].LegendText;
                }
                else
                {
                  annotation.Text = "";
                }
              }
              else
              {
                annotation.Text = "";
              }

              annotation.Name = (Chart.Series.Count - 1).ToString() + "_" + (lastSeries.Points.Count - 1).ToString();
            }

          }
          else
          {

            annotation.X = positionx;
            annotation.Y = positiony;

            //check if it should add series info
            if (AddSeriesInfo.Checked)
            {
              //single page
              if (!dashboard)
              {
                  annotation.Text = annotation.Text + Chart.Series[0].LegendText;
              }
              else
              {
                string tooltip = ModDashboard.GetDashboard(this).LastDataTooltip;

                if (tooltip == null && Chart.Series.Count > 0)
                {
                  annotation.Text = annotation.Text + Chart.Series[0].LegendText;
                }
                else
                {
                  // Keeps only what follows the first " at ", so "Temp at 12:00" contributes
                  // "12:00".
                  annotation.Text = annotation.Text + tooltip.Substring(tooltip.IndexOf(" at ") + " at ".Length);
                }
              }
            }
          }
          
          // The annotation must be in the chart before it can be resized to its content.
          Chart.Annotations.Add(annotation);

          if (annotation.Text.Length > 0)
          {
              // A failed resize is ignored and the callout keeps its default size.
              try
              {
                annotation.ResizeToContent();
              }
              catch
              {
              }
          }

        }

        //if line
        if (AnnotationType.SelectedIndex == 2)
        {
          // Outside repeated creation the start point is reset to the click, so the line is
          // measured from here; in repeated creation it begins at the earlier start point.
          if (!repeatcreate)
          {
            startx = positionx;
            starty = positiony;
          }
          
          LineAnnotation annotation = new LineAnnotation();
          annotation.IsSizeAlwaysRelative = false;
          annotation.AllowMoving = true;
          annotation.AllowSelecting = true;
          annotation.ClipToChartArea = Chart.ChartAreas[0].Name;
          annotation.LineColor = LineColor.Color;
          annotation.LineWidth = Convert.ToInt32(LineWidth.Value);
          annotation.LineDashStyle = GetLineDashStyle();
          // SetPosition runs before the width and height are taken, so positionx and positiony
          // hold the latest pointer position.
          SetPosition(e, Chart);

          // Width and height are signed, so dragging left or up gives negative values and the line
          // runs in that direction.
          annotation.Width = positionx - startx;
          annotation.Height = positiony - starty;

          // When both extents lie strictly between -7 and 7, for example width 3 and height -2,
          // the line is replaced by a flat segment 16 wide and 1 high.
          if ((annotation.Width < 0 && annotation.Width > -7) || (annotation.Width >= 0 && annotation.Width < 7))
          {
            if ((annotation.Height < 0 && annotation.Height > -7) || (annotation.Height >= 0 && annotation.Height < 7))
            {
              annotation.Height = 1;
              annotation.Width = 16;
            }
          }


          if (AnnotationPosition.SelectedIndex == 0)
          {
            //get relative positions
            System.Windows.Forms.DataVisualization.Charting.DataPoint datapoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(
              Chart.ChartAreas[0].AxisX.PixelPositionToValue(mousedownx),
              Chart.ChartAreas[0].AxisY.PixelPositionToValue(mousedowny));

            System.Windows.Forms.DataVisualization.Charting.Series lastSeries = Chart.Series[Chart.Series.Count - 1];
            lastSeries.Points.Add(datapoint);
            annotation.SetAnchor(lastSeries.Points[lastSeries.Points.Count - 1]);

            annotation.Name = (Chart.Series.Count - 1).ToString() + "_" + (lastSeries.Points.Count - 1).ToString();
          }
          else
          {
            // Unanchored lines begin at the start point, and their extent comes from the width and
            // height above.
            annotation.X = startx;
            annotation.Y = starty;
          }

          Chart.Annotations.Add(annotation);
        }

        //if arrow
        if (AnnotationType.SelectedIndex == 3)
        {
          if (!repeatcreate)
          {
            startx = positionx;
            starty = positiony;
          }
          
          ArrowAnnotation annotation = new ArrowAnnotation();
          annotation.IsSizeAlwaysRelative = false;
          annotation.AllowMoving = true;
          annotation.AllowSelecting = true;
          annotation.ClipToChartArea = Chart.ChartAreas[0].Name;
          annotation.LineColor = LineColor.Color;
          annotation.LineWidth = Convert.ToInt32(LineWidth.Value);
          annotation.LineDashStyle = GetLineDashStyle();

          // The arrowhead grows with the stroke: a line width of 3 gives an arrow size of 8.
          annotation.ArrowSize = Convert.ToInt32(2 + LineWidth.Value * 2);

          int color = Convert.ToInt32(BGTransparency.Value * 255 / 100);
          annotation.BackColor = Color.FromArgb(color, BackgroundColor.Color);
          
          SetPosition(e, Chart);

          annotation.Width = positionx - startx;
          annotation.Height = positiony - starty;

          // Applies the same below-7 rule as the line branch, so an arrow made by a click alone
          // still shows as a short stroke.
          if ((annotation.Width < 0 && annotation.Width > -7) || (annotation.Width >= 0 && annotation.Width < 7))
          {
            if ((annotation.Height < 0 && annotation.Height > -7) || (annotation.Height >= 0 && annotation.Height < 7))
            {
              annotation.Height = 1;
              annotation.Width = 16;
            }
          }

          if (AnnotationPosition.SelectedIndex == 0)
          {
            //get relative positions
            System.Windows.Forms.DataVisualization.Charting.DataPoint datapoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(
              Chart.ChartAreas[0].AxisX.PixelPositionToValue(mousedownx),
              Chart.ChartAreas[0].AxisY.PixelPositionToValue(mousedowny));

            System.Windows.Forms.DataVisualization.Charting.Series lastSeries = Chart.Series[Chart.Series.Count - 1];
            lastSeries.Points.Add(datapoint);
            annotation.SetAnchor(lastSeries.Points[lastSeries.Points.Count - 1]);

            annotation.Name = (Chart.Series.Count - 1).ToString() + "_" + (lastSeries.Points.Count - 1).ToString();
          }
          else
          {
            annotation.X = startx;
            annotation.Y = starty;
          }


          Chart.Annotations.Add(annotation);
        }

        //if box
        if (AnnotationType.SelectedIndex == 4)
        {
          
          if (!repeatcreate)
          {
            startx = positionx;
            starty = positiony;
          }

          RectangleAnnotation annotation = new RectangleAnnotation();
          annotation.IsSizeAlwaysRelative = false;
          annotation.AllowMoving = true;
          annotation.AllowSelecting = true;
          annotation.AllowTextEditing = false;
          annotation.ClipToChartArea = Chart.ChartAreas[0].Name;
          annotation.LineColor = LineColor.Color;
          annotation.LineWidth = Convert.ToInt32(LineWidth.Value);
          annotation.LineDashStyle = GetLineDashStyle();

          int color = Convert.ToInt32(BGTransparency.Value * 255 / 100);
          annotation.BackColor = Color.FromArgb(color, BackgroundColor.Color);

          // An anchored box gets a fixed 10 by 10 size and does not follow the drag.
          if (AnnotationPosition.SelectedIndex == 0)
          {
            //get relative positions
            System.Windows.Forms.DataVisualization.Charting.DataPoint datapoint = new System.Windows.Forms.DataVisualization.Charting.DataPoint(
              Chart.ChartAreas[0].AxisX.PixelPositionToValue(mousedownx),
              Chart.ChartAreas[0].AxisY.PixelPositionToValue(mousedowny));

            System.Windows.Forms.DataVisualization.Charting.Series lastSeries = Chart.Series[Chart.Series.Count - 1];
            lastSeries.Points.Add(datapoint);
            annotation.SetAnchor(lastSeries.Points[lastSeries.Points.Count - 1]);

            annotation.Name = (Chart.Series.Count - 1).ToString() + "_" + (lastSeries.Points.Count - 1).ToString();

            annotation.Width = 10;
            annotation.Height = 10;
          }
          else
          {
            annotation.X = startx;
            annotation.Y = starty;

            // Only the free-placed box reads the drag end point, so SetPosition is called just in
            // this branch.
            SetPosition(e, Chart);

            annotation.Width = positionx - startx;
            annotation.Height = positiony - starty;

            // Each extent keeps its sign but is raised to a size of at least 10: a width of -4
            // becomes -10, 6 becomes 10, and -25 stays as it is.
            if (annotation.Width < 0)
            {
              if (annotation.Width > -10)
              {
                annotation.Width = -10;
              }
            }

            if (annotation.Width >= 0 && annotation.Width < 10)
            {
              annotation.Width = 10;
            }

            if (annotation.Height < 0)
            {
              if (annotation.Height > -10)
              {
                annotation.Height = -10;
              }
            }

            if (annotation.Height >= 0)
            {
              if (annotation.Height < 10)
              {
                annotation.Height = 10;
              }
            }
          }

          Chart.Annotations.Add(annotation);

        }

        //if stamp
        if (AnnotationType.SelectedIndex == 5)
        {
          CalloutAnnotation annotation = new CalloutAnnotation();
          annotation.IsSizeAlwaysRelative = false;
          // Stamps show fixed dashboard text, so text editing is turned off, unlike the text
          // callouts.
          annotation.AllowTextEditing = false;
          annotation.AllowMoving = true;
          annotation.AllowResizing = true;
          annotation.AllowSelecting = true;
          annotation.AllowAnchorMoving = true;
          // The "." name sets stamps apart from the seriesIndex_pointIndex names of anchored
          // annotations.
          annotation.Name = ".";
          annotation.ClipToChartArea = Chart.ChartAreas[0].Name;
          // The size scales with the font: a font size of 12 gives a 120 by 24 starting box before
          // resizing to content.
          annotation.Height = Convert.ToInt32(FontSize.Value * 2);
          annotation.Width = Convert.ToInt32(FontSize.Value * 10);
          annotation.CalloutStyle = CalloutStyle.Rectangle;
          annotation.Font = new Font(SelectedFont.SelectedItem.ToString(), Convert.ToInt32(FontSize.Value), GetFontStyle());
          annotation.Alignment = ContentAlignment.MiddleCenter;
          annotation.LineDashStyle = GetLineDashStyle();
          annotation.LineWidth = Convert.ToInt32(LineWidth.Value);

          int color = Convert.ToInt32(BGTransparency.Value * 255 / 100);
          annotation.BackColor = Color.FromArgb(color, BackgroundColor.Color);
          annotation.ForeColor = FontColor.Color;
          annotation.LineColor = LineColor.Color;

          annotation.X = positionx;
          annotation.Y = positiony;

          annotation.Text = ModDashboard.GetDashboard(this).StampText;

          // With empty stamp text nothing is added, but the dashboard is still flagged as modified
          // below.
          if (annotation.Text.Length > 0)
          {
            Chart.Annotations.Add(annotation);

            try
            {
              annotation.ResizeToContent();
            }
            catch
            {
            }
          }
        }

        // Reached for every annotation index that passed the checks above, including ones that add
        // nothing.
        ModDashboard.GetDashboard(this).Modified = true;

      }
      catch (System.Exception ex)
      {

        // The parts are joined without separators: the label and timestamp run together, and " at
        // " comes before the exception text and the trailing code.
        string[] sarray =
        {
          "Creating annotations", DateTime.Now.ToString(), " at ", ex.ToString(), "B298."
        };
        Store.LogMessage(String.Concat(sarray));
      }
    }
	}
}
