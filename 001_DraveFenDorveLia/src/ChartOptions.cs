using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// A document's chart settings (written from the documents' use of GraphOptions): what the chart shows,
    /// its colours (ARGB values or HTML colour text), marker styles and sizes, and the range in view.
    /// Settings.Default.ChartOptions holds the user's defaults; each document works on a deep copy.
    /// </summary>
    [Serializable]
    public partial class ChartOptions
    {
        // What the chart shows
        public bool ShowTemperature = true;
        public bool ShowChart = true;
        public bool Marked = true;
        public bool ShowMarkers = true;
        public bool ShowEvents = true;
        public bool ShowGaps = true;
        public bool ShowInspectionMarks = true;
        public bool ShowDownloadMarks = true;
        public bool ShowDeleteDownloadMark = true;
        public bool ShowPause = true;
        public bool ShowInvalid = true;
        public bool ShowValidated = true;
        public bool ShowMinMaxMean;
        public bool ShowReadingsThermometer;
        public bool ShowAlarmArea;
        public bool ShowHighLimitArea = true;
        public bool ShowLowLimitArea = true;
        public bool ShowNormalArea = true;
        public bool AlarmRange;
        public bool ShowXGrid = true;
        public bool ShowYGrid = true;
        public bool ShowElapsedTime;
        public bool AlingCharts;
        public bool Checked;
        public bool GraphColors = true;
        public bool GraphColors_Roast;
        public bool GraphSimpleHighLow;

        // Colours as ARGB values
        public int GraphColor = Color.White.ToArgb();
        public int GraphColor_Roast = Color.White.ToArgb();
        public int GraphHighLowColor = Color.MistyRose.ToArgb();
        public int GraphColourInspect = Color.Green.ToArgb();
        public int GraphColourMarkers = Color.Blue.ToArgb();
        public int InspectColor = Color.Green.ToArgb();
        public int DownloadColor = Color.Blue.ToArgb();
        public int PausedColor = Color.Orange.ToArgb();
        public int InvalidColor = Color.Gray.ToArgb();
        public int ColorScheme;
        public int CurveColor = Color.Blue.ToArgb();

        // Colours as HTML text
        public string ChartTextColor = "#000000";
        public string ChartWarningAlarmColor = "#FFA500";
        public string ChartCriticalAlarmColor = "#FF0000";
        public string ChartDangerColor = "#8B0000";
        public string ChartMaskedColor = "#808080";
        public string ChartMarkerColor = "#0000FF";
        public string GridCellColorHex1 = "#FFFFFF";
        public string GridCellColorHex2 = "#F0F0F0";

        // Markers (MarkerStyle values) and lines
        public int GraphMarkerStyle = (int)MarkerStyle.Circle;
        public int ReadingMarkerStyle = (int)MarkerStyle.None;
        public int HumidityMarkerStyle = (int)MarkerStyle.None;
        public int InspectMarkerStyle = (int)MarkerStyle.Triangle;
        public int DownloadMarkerStyle = (int)MarkerStyle.Diamond;
        public int PausedMarkerStyle = (int)MarkerStyle.Square;
        public int InvalidMarkerStyle = (int)MarkerStyle.Cross;
        public int ReadingMarkerSize = 5;
        public int HumidityMarkerSize = 5;
        public int InspectMarkerSize = 8;
        public int DownloadMarkerSize = 8;
        public int PausedMarkerSize = 8;
        public int InvalidMarkerSize = 8;
        public int LineWidth = 1;
        public int InvalidLineWidth = 1;
        public int Width = 1;
        public int GraphCycles = 1;
        public int GraphCycles_Roast = 1;
        public int XAxisDivisions;
        public int YAxisDivisions;
        public int TimeLegend;

        // Scale and range; zero minimum and maximum mean automatic
        public SENSOR_SCALE MeasurementUnit = SENSOR_SCALE.CELSIUS;
        public string Language = "";
        public string TemperatureFormat = "0.0";
        public string HumidityFormat = "0.0";
        public double TemperatureMin;
        public double TemperatureMax;
        public double HumidityMin;
        public double HumidityMax;
        public CHART_RANGE Range;
        public DateTime StartDate = DateTime.MinValue;
        public DateTime EndDate = DateTime.MaxValue;
    }
}
