// Call proxies of the obfuscated code: each stands for one call of the framework, Telerik or the project.
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.DorveLia;

namespace Singletons
{
	internal static class ChartLegendsGetter
	{
		internal static LegendCollection Invoke(Chart chart) => chart.Legends;
	}
	internal static class LegendAt
	{
		internal static Legend Invoke(LegendCollection legends, int index) => legends[index];
	}
	internal static class LegendAlignmentSetter
	{
		internal static void Invoke(Legend legend, StringAlignment alignment) => legend.Alignment = alignment;
	}
	internal static class LegendBackColorSetter
	{
		internal static void Invoke(Legend legend, Color color) => legend.BackColor = color;
	}
	internal static class LegendBorderWidthSetter
	{
		internal static void Invoke(Legend legend, int width) => legend.BorderWidth = width;
	}
	internal static class LegendBorderColorSetter
	{
		internal static void Invoke(Legend legend, Color color) => legend.BorderColor = color;
	}
	internal static class ColorGrayGetter
	{
		internal static Color Create() => Color.Gray;
	}
	internal static class ColorFromArgbChannels
	{
		internal static Color Create(int alpha, int red, int green, int blue) => Color.FromArgb(alpha, red, green, blue);
	}
	internal static class LegendCustomItemsGetter
	{
		internal static LegendItemsCollection Invoke(Legend legend) => legend.CustomItems;
	}
	internal static class LegendItemsClear
	{
		internal static void Invoke(LegendItemsCollection items) => items.Clear();
	}
	internal static class LegendItemsAdd
	{
		internal static void Invoke(LegendItemsCollection items, LegendItem item) => items.Add(item);
	}
	internal static class NewLegendItem
	{
		internal static LegendItem Create() => new LegendItem();
	}
	internal static class LegendItemNameSetter
	{
		internal static void Invoke(LegendItem item, string name) => item.Name = name;
	}
	internal static class ChartSeriesGetter
	{
		internal static SeriesCollection GetValue(Chart chart) => chart.Series;
		internal static SeriesCollection Invoke(Chart chart) => chart.Series;
	}
	internal static class ChartSeriesAt
	{
		internal static Series GetItem(SeriesCollection series, int index) => series[index];
		internal static Series Invoke(SeriesCollection series, int index) => series[index];
	}
	internal static class SeriesLegendTextGetter
	{
		internal static string Invoke(Series series) => series.LegendText;
	}
	internal static class SeriesColorGetter
	{
		internal static Color Invoke(Series series) => series.Color;
	}
	internal static class LegendImageOps
	{
		internal static void Invoke(LegendItem item, LegendImageStyle style) => item.ImageStyle = style;
	}
	internal static class LegendItemBorderWidthSetter
	{
		internal static void Invoke(LegendItem item, int width) => item.BorderWidth = width;
	}
	internal static class LegendItemMarkerStyleSetter
	{
		internal static void Invoke(LegendItem item, MarkerStyle style) => item.MarkerStyle = style;
	}
	internal static class MarkerSizeOps
	{
		internal static void Invoke(LegendItem item, int size) => item.MarkerSize = size;
	}
	internal static class LegendMarkerBorderWidthSetter
	{
		internal static void Invoke(LegendItem item, int width) => item.MarkerBorderWidth = width;
	}
	internal static class ChartPaletteColorsGetter
	{
		internal static Color[] Invoke(Chart chart) => chart.PaletteCustomColors;
	}
	internal static class LegendItemMarkerBorderColorSetter
	{
		internal static void Invoke(LegendItem item, Color color) => item.MarkerBorderColor = color;
	}
	internal static class MarkerColorOps
	{
		internal static void Invoke(LegendItem item, Color color) => item.MarkerColor = color;
	}
	internal static class ChartOptionsShowMarkersGetter
	{
		internal static bool Get(ChartOptions options) => options.ShowMarkers;
		internal static bool Invoke(ChartOptions options) => options.ShowMarkers;
	}
	internal static class ChartOptionsGraphMarkerStyleGetter
	{
		internal static int Invoke(ChartOptions options) => options.GraphMarkerStyle;
	}
	internal static class ChartOptionsInspectMarkerStyleGetter
	{
		internal static int Invoke(ChartOptions options) => options.InspectMarkerStyle;
	}
	internal static class ChartOptionsShowInspectionMarksGetter
	{
		internal static bool Invoke(ChartOptions options) => options.ShowInspectionMarks;
	}
	internal static class ChartOptionsGraphCyclesGetter
	{
		internal static int Invoke(ChartOptions options) => options.GraphCycles;
	}
	internal static class ChartOptionsDateFormatGetter
	{
		internal static string GetDateFormat(ChartOptions options) => options.DateFormat;
		internal static string Invoke(ChartOptions options) => options.DateFormat;
	}
	internal static class ChartOptionsTimeFormatGetter
	{
		internal static string GetTimeFormat(ChartOptions options) => options.TimeFormat;
		internal static string Invoke(ChartOptions options) => options.TimeFormat;
	}
	internal static class LegendItemBorderDashStyleSetter
	{
		internal static void Invoke(LegendItem item, ChartDashStyle style) => item.BorderDashStyle = style;
	}
	internal static class ChartTitleBackColorSetter
	{
		internal static void SetValue(Title title, Color color) => title.BackColor = color;
	}
	internal static class ChartTitleBorderWidthSetter
	{
		internal static void SetValue(Title title, int width) => title.BorderWidth = width;
	}
	internal static class ChartScaleMathCeiling
	{
		internal static double GetScaleUnit(double span) => Math.Ceiling(span);
	}
	internal static class ColorSilverGetter
	{
		internal static Color Create() => Color.Silver;
	}
	internal static class ColorTransparentGetter
	{
		internal static Color Create() => Color.Transparent;
	}
	internal static class RemainderCalculator
	{
		internal static double Remainder(double value, double divisor) => Math.IEEERemainder(value, divisor);
	}
	internal static class ChartAreaAxisXGetter
	{
		internal static Axis GetAxis(ChartArea area) => area.AxisX;
	}
	internal static class AxisYAccessor
	{
		internal static Axis GetAxis(ChartArea area) => area.AxisY;
	}
	internal static class SeriesNameGetter
	{
		internal static string GetValue(Series series) => series.Name;
	}
}
