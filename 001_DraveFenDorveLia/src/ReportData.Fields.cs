using System.Collections.Generic;
using System.Data;
using System.Drawing;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // The report data's state and constructors, as the callers and the other ReportData files use them.
    public partial class ReportData
    {
        internal ProductInfo DraveFenInfo;
        internal IsoTagDaySummary Days;
        internal Image ChartImage, DayChartImage;
        internal List<DigitalSignature> Signatures = new List<DigitalSignature>();
        internal SENSOR_SCALE DocumentScale;
        internal STATISTICS_TYPE StatsType;
        internal int sensorIndex, ChannelIndex, ColumnCount, RowCount, numdps, firmware;
        internal int spacing = 20;
        internal string tab = "\t", dpformat;
        internal bool showvalid, NoEvents, LongEvents;
        internal System.DateTime mintime = System.DateTime.MinValue, maxtime = System.DateTime.MaxValue;
        internal DataTable multichartstats = new DataTable(), multiloggers = new DataTable();

        public ReportData(ProductInfo info)
        {
            DraveFenInfo = info;
        }

        public ReportData(ProductInfo info, IsoTagDaySummary days, Image dayChart, Image chart) : this(info)
        {
            Days = days;
            DayChartImage = dayChart;
            ChartImage = chart;
        }

        internal void SetSensorScale(SENSOR_SCALE scale) => DocumentScale = scale;

        /// <summary>The text padded with spaces to the given width (longer text stays whole).</summary>
        internal static string RepeatedSpacing(ReportData data, string text, int width) => (text ?? "").PadRight(width);
    }

    internal static class ReportDataExtensions
    {
        /// <summary>The report data of a logger's product information.</summary>
        internal static ReportData GetReportData(this ProductInfo info) => new ReportData(info);
    }
}
