// Call proxies of the obfuscated code (document grids, chart legend, report layout): each stands for one call.
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using DraveFen.DorveLia;

namespace Singletons
{
	// Report layout: the time zone line and the summary grow with their text
	internal static class IsoTagReportTimeZoneAutoSize { internal static void Invoke(iS0TagReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class FullMultiTimeZoneAutoSize { internal static void Execute(FullReportMulti report) => report.ReportTimeZoneAutoSize(); }
	internal static class SimpleReportTimeZoneAutoSize { internal static void UpdateTimeZone(SimpleReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class FullIsotagTimeZoneAutoSize { internal static void Invoke(FullIsotagReport report) => report.ReportTimeZoneAutoSize(); }
	internal static class FullIsotagSummaryAutoSize { internal static void Invoke(FullIsotagReport report) => report.SummaryAutoSize(); }

	internal static class TempFileNameGetter { internal static string GetTempFilePath() => System.IO.Path.GetTempFileName(); }

	// Readings grid
	internal static class RadGridColumnsGetter { internal static GridViewColumnCollection Invoke(RadGridView grid) => grid.Columns; }
	internal static class RadGridColumnAt { internal static GridViewDataColumn Invoke(GridViewColumnCollection columns, int index) => columns[index]; }
	internal static class GridColumnHeaderTextSetter { internal static void Invoke(GridViewColumn column, string text) => column.HeaderText = text; }
	internal static class VbStringsMid { internal static string Mid(string text, int start, int length) => Microsoft.VisualBasic.Strings.Mid(text, start, length); }
	internal static class ObjectConvertToString { internal static string Convert(object value) => System.Convert.ToString(value); }

	// Day statistics grid
	internal static class DocumentGetTridTable { internal static System.Data.DataTable Call(Document document, bool fahrenheit) => document.GetTRIDTable(fahrenheit); }
	internal static class DocumentGetTicTable { internal static System.Data.DataTable Call(Document document) => document.GetTICTable(); }
	internal static class DocumentFormatDayGrid { internal static void Call(Document document) => document.FormatDayGrid(); }
	internal static class DocumentFormatTridData { internal static void Call(Document document) => document.FormatTRIDData(); }
	internal static class DocumentGetIsoTable { internal static System.Data.DataTable Call(Document document) => document.GetIsoTable(); }
	internal static class DocumentFormatTicData { internal static void Call(Document document) => document.FormatTICData(); }
	internal static class DocumentFormatIsoData { internal static void Call(Document document) => document.FormatIsoData(); }

	// Chart layout (Document.ChartAppearance SetChartAppearance): alarm bands, then markers
	internal static class DocumentChangeChartBackground { internal static void UpdateAlarms(Document document) => document.ChangeChartBackground(); }
	internal static class DocumentSetChartMarkers { internal static void ForceChartUpdate(Document document) => document.SetChartMarkers(); }
	// Readings grid: low-alarm placeholder devices (as ReportData.LoggerConfig's DeviceTypeIsContinuous)
	internal static class ContinuousDeviceTypeCheck { internal static bool IsMatchingDevice(DraveFen.SDK.DraveFenIO.DEVICE_TYPE type) => MainForm.IsContinuous(type); }
	// Report layout: the summary grows with its text (as Document.FullReportSize does for FullReport)
	internal static class FullMultiSummaryAutoSize { internal static void Execute(FullReportMulti report) => report.SummaryAutoSize(); }
	// Chart
	internal static class DocumentChartMarkersSetter { internal static void UpdateMarkers(Document document) => document.SetChartMarkers(); }
	internal static class ChartAreaAxisY2Getter { internal static Axis GetAxis(ChartArea area) => area.AxisY2; }
	internal static class ChartOptionsDownloadMarkerStyleGetter { internal static int Invoke(ChartOptions options) => options.DownloadMarkerStyle; }
	internal static class ChartOptionsInspectMarkerStyleReader { internal static int Invoke(ChartOptions options) => options.InspectMarkerStyle; }
	internal static class InvalidMarkerProvider { internal static int Invoke(ChartOptions options) => options.InvalidMarkerStyle; }
	internal static class ChartOptionsPausedMarkerStyleGetter { internal static int Invoke(ChartOptions options) => options.PausedMarkerStyle; }
	internal static class ChartTitleService { internal static string GetChartTitleText(Title title) => title.Text; }
	internal static class ColorBlueGetter { internal static Color Create() => Color.Blue; }
	internal static class ColorCrimsonGetter { internal static Color Create() => Color.Crimson; }
}
