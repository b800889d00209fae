// Call proxies of the obfuscated code (document grids, chart legend, report layout): each stands for one call.
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using DraveFen.DorveLia;

namespace Singletons
{
	// Report layout: the time zone line and the summary grow with their text
	internal static class Holder0162 { internal static void Invoke(iS0TagReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class InstanceHolder0956 { internal static void Execute(FullReportMulti report) => report.ReportTimeZoneAutoSize(); }
	internal static class SingletonHolder0194 { internal static void UpdateTimeZone(SimpleReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class ReportTableBuilder { internal static void Invoke(FullIsotagReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class SingletonHolder485 { internal static void Invoke(FullIsotagReport report) => report.SummaryAutoSize(); }

	internal static class TransformData { internal static string GetTempFilePath() => System.IO.Path.GetTempFileName(); }

	// Readings grid
	internal static class Holder0912 { internal static GridViewColumnCollection Invoke(RadGridView grid) => grid.Columns; }
	internal static class StaticHolder0232 { internal static GridViewDataColumn Invoke(GridViewColumnCollection columns, int index) => columns[index]; }
	internal static class ProtectedHolder119 { internal static void Invoke(GridViewColumn column, string text) => column.HeaderText = text; }
	internal static class ItemTextGetter { internal static string Mid(string text, int start, int length) => Microsoft.VisualBasic.Strings.Mid(text, start, length); }
	internal static class StaticHolder137 { internal static string Convert(object value) => System.Convert.ToString(value); }

	// Day statistics grid
	internal static class InstanceHolder0996 { internal static System.Data.DataTable Call(Document document, bool fahrenheit) => document.GetTRIDTable(fahrenheit); }
	internal static class SentinelHolder014 { internal static System.Data.DataTable Call(Document document) => document.GetTICTable(); }
	internal static class MoonflowerHolder { internal static void Call(Document document) => document.FormatDayGrid(); }
	internal static class IsleRegistry { internal static void Call(Document document) => document.FormatTRIDData(); }
	internal static class DayStatsColumnProvider { internal static System.Data.DataTable Call(Document document) => document.GetIsoTable(); }
	internal static class SingletonHolder19 { internal static void Call(Document document) => document.FormatTICData(); }
	internal static class DayStatsFinisherThree { internal static void Call(Document document) => document.FormatIsoData(); }

	// Chart layout (Document.ChartAppearance SetChartAppearance): alarm bands, then markers
	internal static class SingletonHolder03 { internal static void UpdateAlarms(Document document) => document.ChangeChartBackground(); }
	internal static class Marker012 { internal static void ForceChartUpdate(Document document) => document.SetChartMarkers(); }
	// Readings grid: low-alarm placeholder devices (as ReportData.LoggerConfig's DeviceTypeIsContinuous)
	internal static class SingletonHolder5 { internal static bool IsMatchingDevice(DraveFen.SDK.DraveFenIO.DEVICE_TYPE type) => MainForm.IsContinuous(type); }
	// Report layout: the summary grows with its text (as Document.FullReportSize does for FullReport)
	internal static class UndoStack { internal static void Execute(FullReportMulti report) => report.SummaryAutoSize(); }
	// Chart
	internal static class SingletonHolder053 { internal static void UpdateMarkers(Document document) => document.SetChartMarkers(); }
	internal static class GlowEffect { internal static Axis GetAxis(ChartArea area) => area.AxisY2; }
	internal static class SingletonHolder732 { internal static int Invoke(ChartOptions options) => options.DownloadMarkerStyle; }
	internal static class UmbraHolder { internal static int Invoke(ChartOptions options) => options.InspectMarkerStyle; }
	internal static class InvalidMarkerProvider { internal static int Invoke(ChartOptions options) => options.InvalidMarkerStyle; }
	internal static class SingletonHolder85 { internal static int Invoke(ChartOptions options) => options.PausedMarkerStyle; }
	internal static class ChartTitleService { internal static string GetChartTitleText(Title title) => title.Text; }
	internal static class LegendShapeProvider { internal static Color Create() => Color.Blue; }
	internal static class ServiceHolder27 { internal static Color Create() => Color.Crimson; }
}
