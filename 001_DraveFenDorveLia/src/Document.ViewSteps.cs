using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>Names of the chart's series (Document.Chart.cs).</summary>
    internal static class SeriesInfo
    {
        internal const string LINE_CHART = nameof(LINE_CHART);
    }

    /// <summary>The report settings the open documents work with (Document.45).</summary>
    internal static class ActiveReportingSession
    {
        /// <summary>True while readings beyond the sensors' specification are shown as such.</summary>
        internal static bool SpecsAreActive;
        internal static ChartOptions ChartOptions => InternalConstants.AppSettings.ChartOptions;
    }

    internal static class ChartRedraw
    {
        /// <summary>Ends a SuspendChart and repaints the chart.</summary>
        internal static void RefreshChart(this Chart Chart)
        {
            Chart.ResumeLayout();
            Chart.Refresh();
        }
    }

    // The chart steps Document.Chart.cs calls that no other file holds.
    public partial class Document
    {
        private void SetChartEvents(Chart Chart)
        {
            Chart.MouseDown += ZoomPanMouseDown;
            Chart.MouseMove += ZoomPanMouseMove;
            Chart.MouseUp += ZoomPanMouseUp;
            Chart.MouseWheel += ZoomPanMouseWheel;
            Chart.GetToolTipText += ToolTipText;
        }

        /// <summary>The X scroll bar shows once the readings fill a page (a thousand rows).</summary>
        private void CreateCustomScroller(Chart Chart, int Pages, int Position)
        {
            AxisScrollBar bar = Chart.ChartAreas[0].AxisX.ScrollBar;
            bar.Enabled = Pages > 0;
            bar.IsPositionedInside = true;
            if (Pages > 0) Chart.ChartAreas[0].AxisX.ScaleView.Position = Position;
        }

        private void CreateCustomScroller(bool Reset) => CreateCustomScroller(LoggerChartView, charttable.Rows.Count / 1000, 0);

        private void SuspendChart(Chart Chart) => Chart.SuspendLayout();

        private void ResetChartCrosshair()
        {
            ChartArea area = LoggerChartView.ChartAreas[0];
            area.CursorX.Position = double.NaN;
            area.CursorY.Position = double.NaN;
        }

        /// <summary>A temperature axis value saved in one scale, shown in another.</summary>
        private static double ScaleAxisValue(double Value, SENSOR_SCALE From, SENSOR_SCALE To, int Decimals)
        {
            if (From == To) return Value;
            if (To == SENSOR_SCALE.FAHRENHEIT) return System.Math.Round(Value * 9 / 5 + 32, Decimals);
            return System.Math.Round((Value - 32) * 5 / 9, Decimals);
        }

        /// <summary>After a zoom: scroll steps follow the new view, and the markers are drawn for it.</summary>
        private void RecreateChartPlotLines(double MinX, double MaxX, double MinY, double MaxY, double MinY2, double MaxY2)
        {
            UserChartFormating.SetAmountForScrollBar(this, MinX, MaxX, MinY, MaxY, MinY2, MaxY2);
            SetChartMarkers();
        }
    }
}
