// Call proxies of the obfuscated code: each stands for one call of the framework, Telerik or the project.
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.DorveLia;

namespace Singletons
{
	internal static class ChartAreaAccess
	{
		internal static LegendCollection Invoke(Chart chart) => chart.Legends;
	}
	internal static class SingletonHolder26
	{
		internal static Legend Invoke(LegendCollection legends, int index) => legends[index];
	}
	internal static class SingletonHolder105
	{
		internal static void Invoke(Legend legend, StringAlignment alignment) => legend.Alignment = alignment;
	}
	internal static class InstanceHolder61
	{
		internal static void Invoke(Legend legend, Color color) => legend.BackColor = color;
	}
	internal static class InstanceHolder0122
	{
		internal static void Invoke(Legend legend, int width) => legend.BorderWidth = width;
	}
	internal static class ServiceHolder20
	{
		internal static void Invoke(Legend legend, Color color) => legend.BorderColor = color;
	}
	internal static class DefaultValueProvider
	{
		internal static Color Create() => Color.Gray;
	}
	internal static class StaticHolder0422
	{
		internal static Color Create(int alpha, int red, int green, int blue) => Color.FromArgb(alpha, red, green, blue);
	}
	internal static class SingletonHolder965
	{
		internal static LegendItemsCollection Invoke(Legend legend) => legend.CustomItems;
	}
	internal static class SingletonHolder333
	{
		internal static void Invoke(LegendItemsCollection items) => items.Clear();
	}
	internal static class InstanceHolder0395
	{
		internal static void Invoke(LegendItemsCollection items, LegendItem item) => items.Add(item);
	}
	internal static class VioletHolder
	{
		internal static LegendItem Create() => new LegendItem();
	}
	internal static class InstanceHolder1086
	{
		internal static void Invoke(LegendItem item, string name) => item.Name = name;
	}
	internal static class ProtectedHolder124
	{
		internal static SeriesCollection GetValue(Chart chart) => chart.Series;
		internal static SeriesCollection Invoke(Chart chart) => chart.Series;
	}
	internal static class Marker129
	{
		internal static Series GetItem(SeriesCollection series, int index) => series[index];
		internal static Series Invoke(SeriesCollection series, int index) => series[index];
	}
	internal static class LegendItemColorOps
	{
		internal static string Invoke(Series series) => series.LegendText;
	}
	internal static class Holder0463
	{
		internal static Color Invoke(Series series) => series.Color;
	}
	internal static class LegendImageOps
	{
		internal static void Invoke(LegendItem item, LegendImageStyle style) => item.ImageStyle = style;
	}
	internal static class LegendSeparatorOps
	{
		internal static void Invoke(LegendItem item, int width) => item.BorderWidth = width;
	}
	internal static class InstanceHolder0075
	{
		internal static void Invoke(LegendItem item, MarkerStyle style) => item.MarkerStyle = style;
	}
	internal static class MarkerSizeOps
	{
		internal static void Invoke(LegendItem item, int size) => item.MarkerSize = size;
	}
	internal static class ServiceHolder98
	{
		internal static void Invoke(LegendItem item, int width) => item.MarkerBorderWidth = width;
	}
	internal static class SingletonHolder131
	{
		internal static Color[] Invoke(Chart chart) => chart.PaletteCustomColors;
	}
	internal static class LegendItemVisibilityOps
	{
		internal static void Invoke(LegendItem item, Color color) => item.MarkerBorderColor = color;
	}
	internal static class MarkerColorOps
	{
		internal static void Invoke(LegendItem item, Color color) => item.MarkerColor = color;
	}
	internal static class SingletonEM
	{
		internal static bool Get(ChartOptions options) => options.ShowMarkers;
		internal static bool Invoke(ChartOptions options) => options.ShowMarkers;
	}
	internal static class SingletonHolder0834
	{
		internal static int Invoke(ChartOptions options) => options.GraphMarkerStyle;
	}
	internal static class SingletonHolder534
	{
		internal static int Invoke(ChartOptions options) => options.InspectMarkerStyle;
	}
	internal static class InstanceHolder1226
	{
		internal static bool Invoke(ChartOptions options) => options.ShowInspectionMarks;
	}
	internal static class ChartOptionsGetter
	{
		internal static int Invoke(ChartOptions options) => options.GraphCycles;
	}
	internal static class SingletonEW
	{
		internal static string GetDateFormat(ChartOptions options) => options.DateFormat;
		internal static string Invoke(ChartOptions options) => options.DateFormat;
	}
	internal static class StaticHolder1352
	{
		internal static string GetTimeFormat(ChartOptions options) => options.TimeFormat;
		internal static string Invoke(ChartOptions options) => options.TimeFormat;
	}
	internal static class SingletonHolder174
	{
		internal static void Invoke(LegendItem item, ChartDashStyle style) => item.BorderDashStyle = style;
	}
	internal static class SingletonHolder04
	{
		internal static void SetValue(Title title, Color color) => title.BackColor = color;
	}
	internal static class InstanceHolder0414
	{
		internal static void SetValue(Title title, int width) => title.BorderWidth = width;
	}
	internal static class SingletonHolder824
	{
		internal static double GetScaleUnit(double span) => Math.Ceiling(span);
	}
	internal static class SingletonAM
	{
		internal static Color Create() => Color.Silver;
	}
	internal static class SingletonHolder43
	{
		internal static Color Create() => Color.Transparent;
	}
	internal static class RemainderCalculator
	{
		internal static double Remainder(double value, double divisor) => Math.IEEERemainder(value, divisor);
	}
	internal static class InstanceHolder1216
	{
		internal static Axis GetAxis(ChartArea area) => area.AxisX;
	}
	internal static class AxisYAccessor
	{
		internal static Axis GetAxis(ChartArea area) => area.AxisY;
	}
	internal static class BrambleMarker
	{
		internal static string GetValue(Series series) => series.Name;
	}
}
