/*
 * Works out how many axis intervals fit the day chart at its current pixel size and screen scale,
 * and sets the day chart's colours, axis styling, border and plot position. Both interval counts
 * come from the chart control's width or height divided by 50 pixels times MainForm.ScaleValue,
 * with a floor so the count never drops to zero. FormatDayChart applies shared chart defaults and
 * the day chart's own set-up first, then overrides axis and layout settings, many of them read
 * from the IntTable and StringTable lookups by numeric key.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Telerik.WinControls.UI.Export;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {

        private int NumberXDayIntervals()
        {
            int result = 15;
            if ((DayChartView.Width > 525))
            {
                // Wider charts lose 75 pixels before dividing; at scale 1 a 625-pixel width gives
                // 550 / 50 = 11 intervals.
                result = ((DayChartView.Width - 75) / (50 * MainForm.ScaleValue)).ToInt();
            }
            else
            {
                result = (DayChartView.Width / (50 * MainForm.ScaleValue)).ToInt();
            }
            // A very narrow chart, such as 20 pixels at scale 1, divides to 0, so the count is
            // raised to 2.
            if ((result < 2))
            {
                result = 2;
            }

            return result;
        }


        private int NumberYDayIntervals()
        {
            int result = 5;
            if ((DayChartView.Height > 400))
            {
                // Taller charts lose 50 pixels first; at scale 1 a 450-pixel height gives 400 / 50
                // = 8 intervals.
                result = ((DayChartView.Height - 50) / (50 * MainForm.ScaleValue)).ToInt();
            }
            else
            {
                result = (DayChartView.Height / (50 * MainForm.ScaleValue)).ToInt();
            }
            // The vertical count has a floor of 1, so a 20-pixel height still yields one interval.
            if ((result < 1))
            {
                result = 1;
            }

            return result;
        }


        private void FormatDayChart()
        {
            // With Palette set to None, series take these colours in order, so the first and third
            // series are orange and the second and fourth light blue.
            Color[] col = new Color[4];
            col[0] = InternalConstants.ChartOrange;
            col[1] = InternalConstants.ChartLtblue;
            col[2] = InternalConstants.ChartOrange;
            col[3] = InternalConstants.ChartLtblue;
            DayChartView.PaletteCustomColors = col;
            DayChartView.Palette = ChartColorPalette.None;
            System.Windows.Forms.DataVisualization.Charting.ChartArea chAreas = DayChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9172)];
            // Everything below is set after these two calls, so it takes precedence over any value
            // they give the same properties.
            ApplyChartDefaults(DayChartView);
            InitialiseDayChart();

            // VariableCount lets the chart change how many intervals it draws as the area is
            // resized.
            chAreas.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chAreas.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;
            chAreas.AxisY2.IntervalAutoMode = IntervalAutoMode.VariableCount;

            var _with2 = chAreas;
            // Table values become flags here: any non-zero value turns the setting on.
            _with2.AxisX.IsStartedFromZero = Singletons.IntTable.GetEnumValue(9188) != 0;
            _with2.AxisX.IsMarginVisible = false;
            _with2.AxisX.LabelStyle.Enabled = Singletons.IntTable.GetEnumValue(9196) != 0;
            _with2.AxisX.IsLabelAutoFit = Singletons.IntTable.GetEnumValue(9200) != 0;
            _with2.AxisX.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;
            _with2.AxisY.IsMarginVisible = false;
            _with2.AxisY.LabelStyle.Enabled = Singletons.IntTable.GetEnumValue(9208) != 0;
            _with2.AxisY.IsLabelAutoFit = Singletons.IntTable.GetEnumValue(9212) != 0;
            _with2.AxisY.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;
            _with2.AxisY2.IsMarginVisible = false;
            _with2.AxisY2.LabelStyle.Enabled = Singletons.IntTable.GetEnumValue(9220) != 0;
            _with2.AxisY2.IsLabelAutoFit = Singletons.IntTable.GetEnumValue(9224) != 0;
            _with2.AxisY2.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;

            _with2.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.LabelsAngleStep30 | LabelAutoFitStyles.LabelsAngleStep45;
            _with2.AxisX.MajorTickMark.LineColor = GlobalPlotFormat.MAJOR_TICK_MARK_COLOR;
            // This assignment replaces the X-axis auto-fit flag set earlier in this method.
            _with2.AxisX.IsLabelAutoFit = Singletons.IntTable.GetEnumValue(9232) != 0;
            _with2.AxisY.LabelStyle.Format = Singletons.StringTable.GetString(22079);
            _with2.AxisY2.LabelStyle.Format = Singletons.StringTable.GetString(22079);
            _with2.AxisY.MinorTickMark.Size = Singletons.IntTable.GetScaledInt(9236);
            _with2.AxisY2.MinorTickMark.Size = Singletons.IntTable.GetScaledInt(9240);
            _with2.AxisX.MinorTickMark.Size = Singletons.IntTable.GetScaledInt(9244);
            _with2.AxisY.MajorTickMark.LineColor = GlobalPlotFormat.MINOR_TICK_MARK_COLOR;
            _with2.AxisX.LineWidth = Singletons.IntTable.GetEnumValue(9248);
            _with2.AxisY.LineWidth = Singletons.IntTable.GetEnumValue(9252);
            _with2.AxisY2.LineWidth = Singletons.IntTable.GetEnumValue(9256);

            chAreas.BorderWidth = 1;
            chAreas.BorderColor = InternalConstants.ChartBorderColor;
            chAreas.BorderDashStyle = ChartDashStyle.Solid;
            // ElementPosition takes x, y, width and height as percentages of the chart, each
            // scaled by the lookup.
            chAreas.Position = new ElementPosition(Singletons.IntTable.GetScaledInt(9268), Singletons.IntTable.GetScaledInt(9272), Singletons.IntTable.GetScaledInt(9276), Singletons.IntTable.GetScaledInt(9280));
        }
    }
}
