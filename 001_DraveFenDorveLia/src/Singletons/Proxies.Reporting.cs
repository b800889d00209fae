// Call proxies of the obfuscated code: each stands for one call of the framework, Telerik or the project.
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using DraveFen.DorveLia;

namespace Singletons
{
	internal static class UnitFromPixels
	{
		internal static Unit Apply(int pixels) => Unit.Pixel(pixels);
		internal static Unit Invoke(int pixels) => Unit.Pixel(pixels);
		internal static Unit InvokeStatic(int pixels) => Unit.Pixel(pixels);
		internal static Unit ToUnit(int pixels) => Unit.Pixel(pixels);
	}
	internal static class UnitFromPoints
	{
		internal static Unit Apply(int points) => Unit.Point(points);
		internal static Unit Invoke(int points) => Unit.Point(points);
		internal static Unit InvokeStatic(int points) => Unit.Point(points);
		internal static Unit ToUnit(int points) => Unit.Point(points);
	}
	internal static class UnitDifference
	{
		internal static Unit Apply(Unit a, Unit b) => a - b;
		internal static Unit Invoke(Unit a, Unit b) => a - b;
		internal static Unit InvokeStatic(Unit a, Unit b) => a - b;
		internal static Unit Subtract(Unit a, Unit b) => a - b;
	}
	internal static class UnitSum
	{
		internal static Unit Add(Unit a, Unit b) => a + b;
		internal static Unit Apply(Unit a, Unit b) => a + b;
		internal static Unit Invoke(Unit a, Unit b) => a + b;
		internal static Unit InvokeStatic(Unit a, Unit b) => a + b;
	}
	internal static class UnitDivideByDouble
	{
		internal static Unit Apply(Unit a, double b) => a / b;
		internal static Unit Invoke(Unit a, double b) => a / b;
		internal static Unit InvokeStatic(Unit a, double b) => a / b;
		internal static Unit Scale(Unit a, double b) => a / b;
	}
	internal static class UnitMultiplyByDouble
	{
		internal static Unit Apply(Unit a, double b) => a * b;
		internal static Unit Invoke(Unit a, double b) => a * b;
		internal static Unit InvokeStatic(Unit a, double b) => a * b;
		internal static Unit Multiply(Unit a, double b) => a * b;
	}
	internal static class UnitConstructByRef
	{
		internal static void InvokeStatic(ref Unit unit, double value, UnitType type) => unit = new Unit(value, type);
	}
	internal static class ReportItemWidthSetter
	{
		internal static void Execute(ReportItem item, Unit width) => item.Width = width;
		internal static void Invoke(ReportItem item, Unit width) => item.Width = width;
		internal static void SetWidth(ReportItem item, Unit width) => item.Width = width;
	}
	internal static class ReportItemHeightSetter
	{
		internal static void Invoke(ReportItem item, Unit height) => item.Height = height;
		internal static void SetHeight(ReportItem item, Unit height) => item.Height = height;
	}
	internal static class ReportItemTopSetter
	{
		internal static void Execute(ReportItem item, Unit top) => item.Top = top;
		internal static void Invoke(ReportItem item, Unit top) => item.Top = top;
		internal static void SetTop(ReportItem item, Unit top) => item.Top = top;
	}
	internal static class ReportItemLeftSetter
	{
		internal static void Execute(ReportItem item, Unit left) => item.Left = left;
		internal static void Invoke(ReportItem item, Unit left) => item.Left = left;
	}
	internal static class ReportItemLeftGetter
	{
		internal static Unit GetLeft(ReportItem item) => item.Left;
		internal static Unit Invoke(ReportItem item) => item.Left;
	}
	internal static class ReportItemTopGetter
	{
		internal static Unit Invoke(ReportItem item) => item.Top;
	}
	internal static class ReportItemHeightGetter
	{
		internal static Unit Execute(ReportItem item) => item.Height;
		internal static Unit GetHeight(ReportItem item) => item.Height;
		internal static Unit Invoke(ReportItem item) => item.Height;
	}
	internal static class ReportItemBottomGetter
	{
		internal static Unit Invoke(ReportItem item) => item.Bottom;
	}
	internal static class ReportItemLocationGetter
	{
		internal static PointU Execute(ReportItem item) => item.Location;
		internal static PointU GetLocation(ReportItem item) => item.Location;
		internal static PointU Invoke(ReportItem item) => item.Location;
	}
	internal static class ReportItemLocationSetter
	{
		internal static void Invoke(ReportItem item, PointU location) => item.Location = location;
		internal static void SetLocation(ReportItem item, PointU location) => item.Location = location;
	}
	internal static class PointUYGetter
	{
		internal static Unit Apply(ref PointU point) => point.Y;
		internal static Unit GetY(ref PointU point) => point.Y;
		internal static Unit Invoke(ref PointU point) => point.Y;
		internal static Unit InvokeStatic(ref PointU point) => point.Y;
	}
	internal static class PointUXSetter
	{
		internal static void Apply(ref PointU point, Unit x) => point.X = x;
		internal static void InvokeStatic(ref PointU point, Unit x) => point.X = x;
		internal static void Offset(ref PointU point, Unit x) => point.X = x;
	}
	internal static class ReportSizeSetter
	{
		internal static void Invoke(Report report, Unit width) => report.Width = width;
		internal static void SetWidth(Report report, Unit width) => report.Width = width;
	}
	internal static class ReportItemBaseVisibleSetter
	{
		internal static void Invoke(ReportItemBase item, bool visible) => item.Visible = visible;
		internal static void SetCanGrow(ReportItemBase item, bool visible) => item.Visible = visible;
	}
	internal static class ReportItemBaseStyleGetter
	{
		internal static Style Execute(ReportItemBase item) => item.Style;
		internal static Style GetStyle(ReportItemBase item) => item.Style;
		internal static Style Invoke(ReportItemBase item) => item.Style;
	}
	internal static class ReportStyleFontGetter
	{
		internal static Font Execute(Style style) => style.Font;
		internal static Font GetFont(Style style) => style.Font;
		internal static Font Invoke(Style style) => style.Font;
	}
	internal static class ReportFontSizeGetter
	{
		internal static Unit Execute(Font font) => font.Size;
		internal static Unit Invoke(Font font) => font.Size;
	}
	internal static class FontSizeSetter
	{
		internal static void Execute(Font font, Unit size) => font.Size = size;
		internal static void Invoke(Font font, Unit size) => font.Size = size;
		internal static void SetSize(Font font, Unit size) => font.Size = size;
	}
	internal static class ReportFontNameSetter
	{
		internal static void Invoke(Font font, string name) => font.Name = name;
	}
	internal static class ReportSectionHeightSetter
	{
		internal static void Invoke(ReportSectionBase section, Unit height) => section.Height = height;
		internal static void SetHeight(ReportSectionBase section, Unit height) => section.Height = height;
	}
	internal static class ReportSectionPageBreakSetter
	{
		internal static void Invoke(ReportSectionBase section, PageBreak pageBreak) => section.PageBreak = pageBreak;
	}
	internal static class ReportTextBoxValueSetter
	{
		internal static void Invoke(TextBox textBox, object value) => textBox.Value = System.Convert.ToString(value);
		internal static void SetValue(TextBox textBox, object value) => textBox.Value = System.Convert.ToString(value);
	}
	internal static class HtmlTextSetter
	{
		internal static void Invoke(HtmlTextBox textBox, string value) => textBox.Value = value;
		internal static void SetValue(HtmlTextBox textBox, string value) => textBox.Value = value;
	}
	internal static class ReportTableBodyGetter
	{
		internal static TableBody Execute(Table table) => table.Body;
		internal static TableBody GetBody(Table table) => table.Body;
		internal static TableBody Invoke(Table table) => table.Body;
	}
	internal static class TableBodyColumnsGetter
	{
		internal static TableBodyColumnCollection Execute(TableBody body) => body.Columns;
		internal static TableBodyColumnCollection GetColumns(TableBody body) => body.Columns;
		internal static TableBodyColumnCollection Invoke(TableBody body) => body.Columns;
	}
	internal static class TableBodyColumnAt
	{
		internal static TableBodyColumn Execute(TableBodyColumnCollection columns, int index) => columns[index];
		internal static TableBodyColumn GetItem(TableBodyColumnCollection columns, int index) => columns[index];
		internal static TableBodyColumn Invoke(TableBodyColumnCollection columns, int index) => columns[index];
	}
	internal static class TableBodyColumnWidthSetter
	{
		internal static void Execute(TableBodyColumn column, Unit width) => column.Width = width;
		internal static void Invoke(TableBodyColumn column, Unit width) => column.Width = width;
		internal static void SetWidth(TableBodyColumn column, Unit width) => column.Width = width;
	}
	internal static class ReportTableColumnGroupsGetter
	{
		internal static TableGroupCollection Execute(Table table) => table.ColumnGroups;
		internal static TableGroupCollection GetItems(Table table) => table.ColumnGroups;
		internal static TableGroupCollection Invoke(Table table) => table.ColumnGroups;
	}
	internal static class TableGroupAt
	{
		internal static TableGroup Execute(TableGroupCollection groups, int index) => groups[index];
		internal static TableGroup GetItem(TableGroupCollection groups, int index) => groups[index];
		internal static TableGroup Invoke(TableGroupCollection groups, int index) => groups[index];
	}
	internal static class TableGroupReportItemGetter
	{
		internal static ReportItem Execute(TableGroup group) => group.ReportItem;
		internal static ReportItem GetItem(TableGroup group) => group.ReportItem;
		internal static ReportItem Invoke(TableGroup group) => group.ReportItem;
	}
	internal static class TableGroupVisibleSetter
	{
		internal static void Execute(TableGroup group, bool visible) => group.Visible = visible;
		internal static void Invoke(TableGroup group, bool visible) => group.Visible = visible;
		internal static void SetVisible(TableGroup group, bool visible) => group.Visible = visible;
	}
	internal static class PaperSizeHeightSource
	{
		internal static int Invoke(PaperSize paperSize) => paperSize.Height;
	}
	internal static class PaperWidthReader
	{
		internal static int Invoke(PaperSize paperSize) => paperSize.Width;
	}
	internal static class PageSetupLeftMarginGetter
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.LeftMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.LeftMargin;
	}
	internal static class PageSetupRightMarginGetter
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.RightMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.RightMargin;
	}
	internal static class PageSetupTopMarginGetter
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.TopMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.TopMargin;
	}
	internal static class PageSetupBottomMarginGetter
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.BottomMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.BottomMargin;
	}
	internal static class ExportImportPaperKindGetter
	{
		internal static int Execute(ExportImport exportImport) => exportImport.PaperKind;
		internal static int Invoke(ExportImport exportImport) => exportImport.PaperKind;
	}
	internal static class ExportImportCustomSizeGetter
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.CustomSize;
		internal static bool Invoke(ExportImport exportImport) => exportImport.CustomSize;
	}
	internal static class ExportImportPrintChartGetter
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintChart;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintChart;
	}
	internal static class ExportImportPrintDataListGetter
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintDataList;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintDataList;
	}
	internal static class PaperSizeFactory
	{
		internal static PaperSize Invoke(int paperKind, bool customSize) => Setting.PageSetting.GetPaperSize(paperKind, customSize);
		internal static PaperSize InvokeStatic(int paperKind, bool customSize) => Setting.PageSetting.GetPaperSize(paperKind, customSize);
	}
	internal static class UserProfileInstanceGetter
	{
		internal static UserProfile Call() => UserProfile.Instance;
		internal static UserProfile Create() => UserProfile.Instance;
		internal static UserProfile Get() => UserProfile.Instance;
		internal static UserProfile GetCurrent() => UserProfile.Instance;
		internal static UserProfile GetCurrentProduct() => UserProfile.Instance;
		internal static UserProfile GetInstance() => UserProfile.Instance;
		internal static UserProfile Invoke() => UserProfile.Instance;
		internal static UserProfile InvokeStatic() => UserProfile.Instance;
	}
	internal static class ResourceManagerGetString
	{
		internal static string GetResource(System.Resources.ResourceManager resources, string name) => resources.GetString(name);
	}
	internal static class StringConcatThree
	{
		internal static string FormatMessage(string text0, object text1, object text2) => string.Concat(text0, text1, text2);
	}
	internal static class PathGetFileName
	{
		internal static string Apply(string path) => System.IO.Path.GetFileName(path);
		internal static string Format(string path) => System.IO.Path.GetFileName(path);
		internal static string Invoke(string path) => System.IO.Path.GetFileName(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetFileName(path);
	}
	internal static class PathGetFullPath
	{
		internal static string Apply(string path) => System.IO.Path.GetFullPath(path);
		internal static string Invoke(string path) => System.IO.Path.GetFullPath(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetFullPath(path);
		internal static string Read(string path) => System.IO.Path.GetFullPath(path);
	}
	internal static class PathGetDirectoryName
	{
		internal static string Invoke(string path) => System.IO.Path.GetDirectoryName(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetDirectoryName(path);
		internal static string Read(string path) => System.IO.Path.GetDirectoryName(path);
	}
	internal static class StringLengthGetter
	{
		internal static int GetLength(string text) => text.Length;
		internal static int Invoke(string text) => text.Length;
	}
	internal static class DataRowColumnValueSetter
	{
		internal static void Invoke(System.Data.DataRow row, int column, object value) => row[column] = value;
		internal static void SetValue(System.Data.DataRow row, int column, object value) => row[column] = value;
	}
	internal static class DataRowColumnValueGetter
	{
		internal static object GetValue(System.Data.DataRow row, int column) => row[column];
		internal static object Invoke(System.Data.DataRow row, int column) => row[column];
	}
	internal static class StringConcatTwo
	{
		internal static string Format(string text0, object text1) => string.Concat(text0, text1);
	}
	internal static class DateTimeToStringFormat
	{
		internal static string Call(ref System.DateTime date, string format) => date.ToString(format);
		internal static string Format(ref System.DateTime date, string format) => date.ToString(format);
	}
	internal static class DateTimeNowGetter
	{
		internal static System.DateTime GetNow() => System.DateTime.Now;
	}
	internal static class StringsAreEqual
	{
		internal static bool AreEqual(string a, string b) => a == b;
	}
	internal static class ReportPageSettingsGetter
	{
		internal static Telerik.Reporting.PageSettings GetPageSettings(Report report) => report.PageSettings;
		internal static Telerik.Reporting.PageSettings Invoke(Report report) => report.PageSettings;
	}
	internal static class PageSettingsPaperSizeGetter
	{
		internal static SizeU GetPaperSize(Telerik.Reporting.PageSettings settings) => settings.PaperSize;
		internal static SizeU Invoke(Telerik.Reporting.PageSettings settings) => settings.PaperSize;
	}
	internal static class PageSettingsMarginsGetter
	{
		internal static MarginsU GetMargins(Telerik.Reporting.PageSettings settings) => settings.Margins;
		internal static MarginsU Invoke(Telerik.Reporting.PageSettings settings) => settings.Margins;
	}
	internal static class MarginsULeftGetter
	{
		internal static Unit GetLeft(MarginsU margins) => margins.Left;
		internal static Unit Invoke(MarginsU margins) => margins.Left;
	}
	internal static class MarginsURightGetter
	{
		internal static Unit GetRight(MarginsU margins) => margins.Right;
		internal static Unit Invoke(MarginsU margins) => margins.Right;
	}
	internal static class DataTableColumnsGetter
	{
		internal static System.Data.DataColumnCollection GetColumns(System.Data.DataTable table) => table.Columns;
		internal static System.Data.DataColumnCollection Invoke(System.Data.DataTable table) => table.Columns;
	}
	internal static class DataColumnsAddWithType
	{
		internal static System.Data.DataColumn AddColumn(System.Data.DataColumnCollection columns, string name, System.Type type) => columns.Add(name, type);
		internal static System.Data.DataColumn Invoke(System.Data.DataColumnCollection columns, string name, System.Type type) => columns.Add(name, type);
	}
	internal static class TypeResolver
	{
		internal static System.Type Call(System.RuntimeTypeHandle handle) => System.Type.GetTypeFromHandle(handle);
		internal static System.Type Resolve(System.RuntimeTypeHandle handle) => System.Type.GetTypeFromHandle(handle);
	}
	internal static class StringHandle
	{
		internal static System.RuntimeTypeHandle GetTypeHandle() => typeof(string).TypeHandle;
	}
	internal static class StringConcatArray
	{
		internal static string JoinLines(string[] lines) => string.Concat(lines);
	}
	internal static class SizeUWidthGetter
	{
		internal static Unit Apply(ref SizeU size) => size.Width;
		internal static Unit Read(ref SizeU size) => size.Width;
	}
	internal static class PageSettingsLandscapeGetter
	{
		internal static bool Invoke(Telerik.Reporting.PageSettings settings) => settings.Landscape;
		internal static bool IsLandscape(Telerik.Reporting.PageSettings settings) => settings.Landscape;
	}
	internal static class UnitGreaterThan
	{
		internal static bool Invoke(Unit a, Unit b) => a > b;
		internal static bool InvokeStatic(Unit a, Unit b) => a > b;
	}
	internal static class UnitNotEqual
	{
		internal static bool Apply(Unit a, Unit b) => a != b;
		internal static bool HasChanged(Unit a, Unit b) => a != b;
		internal static bool Invoke(Unit a, Unit b) => a != b;
	}
	internal static class DataTableRowsGetter
	{
		internal static System.Data.DataRowCollection GetRows(System.Data.DataTable table) => table.Rows;
		internal static System.Data.DataRowCollection Invoke(System.Data.DataTable table) => table.Rows;
	}
	internal static class DataRowCollectionAdd
	{
		internal static void AddRow(System.Data.DataRowCollection rows, System.Data.DataRow row) => rows.Add(row);
		internal static void Invoke(System.Data.DataRowCollection rows, System.Data.DataRow row) => rows.Add(row);
	}
	internal static class MarginsUBottomGetter
	{
		internal static Unit GetBottom(MarginsU margins) => margins.Bottom;
		internal static Unit Invoke(MarginsU margins) => margins.Bottom;
	}
	internal static class MarginsUTopGetter
	{
		internal static Unit GetTop(MarginsU margins) => margins.Top;
		internal static Unit Invoke(MarginsU margins) => margins.Top;
	}
	internal static class ExportImportPrintSummaryGetter
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintSummary;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintSummary;
	}
	internal static class ExportImportPrintDaySummaryGetter
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintDaySummary;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintDaySummary;
	}
	internal static class NewEmptyDataTable
	{
		internal static System.Data.DataTable Call() => new System.Data.DataTable();
		internal static System.Data.DataTable CreateTable() => new System.Data.DataTable();
	}
	internal static class CommonLtsrChartGetter
	{
		internal static System.Drawing.Image Invoke() => Common.GetLTSRChart();
	}
	internal static class UnitComparer
	{
		internal static bool Invoke(Unit a, Unit b) => a < b;
		internal static bool InvokeStatic(Unit a, Unit b) => a < b;
	}
	internal static class TableBodyRowsGetter
	{
		internal static TableBodyRowCollection GetRows(TableBody body) => body.Rows;
	}
	internal static class TableBodyRowAt
	{
		internal static TableBodyRow GetItem(TableBodyRowCollection rows, int index) => rows[index];
	}
	internal static class TableBodyRowHeightSetter
	{
		internal static void SetHeight(TableBodyRow row, Unit height) => row.Height = height;
	}
	internal static class HeightReader
	{
		internal static Unit Apply(ref SizeU size) => size.Height;
		internal static Unit Read(ref SizeU size) => size.Height;
	}
	internal static class ImageSizeModeSetter
	{
		internal static void Invoke(PictureBox pictureBox, ImageSizeMode sizing) => pictureBox.Sizing = sizing;
		internal static void SetSizeMode(PictureBox pictureBox, ImageSizeMode sizing) => pictureBox.Sizing = sizing;
	}
	internal static class TableColumnAdder
	{
		internal static System.Data.DataColumn AddColumn(System.Data.DataTable table, string name) => table.Columns.Add(name);
		internal static System.Data.DataColumn Invoke(System.Data.DataTable table, string name) => table.Columns.Add(name);
	}
	internal static class RowFactory
	{
		internal static System.Data.DataRow Invoke(System.Data.DataTable table) => table.NewRow();
		internal static System.Data.DataRow NewRow(System.Data.DataTable table) => table.NewRow();
	}

	// Report data (ReportData*.cs): one call each.
	internal static class ConvertObjectToString { internal static string GetExceptionText(object value) => System.Convert.ToString(value); }
	internal static class ReportDataDocumentScaleGetter
	{
		internal static DraveFen.SDK.DraveFenIO.SENSOR_SCALE Call(ReportData data) => data.DocumentScale;
		internal static DraveFen.SDK.DraveFenIO.SENSOR_SCALE GetScale(ReportData data) => data.DocumentScale;
	}
	internal static class ReportDataScaleSymbol { internal static string Call(ReportData data, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class ReportDataScaleSymbolFormat { internal static string Format(ReportData data, DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class ReportDataScaleSymbolText { internal static string Format(ReportData data, DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class ReportDataFormatReadingTime { internal static System.DateTime Call(ReportData data, System.DateTime time) => data.FormatReadingTime(time); }
	internal static class ReportDataReadingTimeFormatter { internal static System.DateTime GetReadingDateTime(ReportData data, System.DateTime time) => data.FormatReadingTime(time); }
	internal static class ReportDataAlarmStateText { internal static object Read(ReportData data, int textId) => data.AlarmStateText(textId); }
	internal static class StatisticsOptionsDeviationGetter { internal static STANDARD_DEVIATION Invoke(StatisticsOptions options) => options.StandardDeviation; }
	internal static class StatisticsOptionsMktConstantGetter { internal static double Invoke(StatisticsOptions options) => options.MKTConstant; }
	internal static class StatisticsOptionsSummarySelectionsGetter { internal static StatisticsSelections Invoke(StatisticsOptions options) => options.SummarySelections; }
	internal static class ParsingFormatTimeSpan { internal static string Format(System.TimeSpan span, bool seconds) => Parsing.FormatTimeSpan(span, seconds); internal static string FormatDate(System.TimeSpan span, bool seconds) => Parsing.FormatTimeSpan(span, seconds); }
	internal static class TimeSpanFromIntSeconds { internal static System.TimeSpan ToText(int seconds) => System.TimeSpan.FromSeconds(seconds); }
	internal static class TimeSpanFromUintSeconds { internal static System.TimeSpan Convert(uint seconds) => System.TimeSpan.FromSeconds(seconds); internal static System.TimeSpan IntToDateTime(int seconds) => System.TimeSpan.FromSeconds(seconds); }
	internal static class ProductInfoDurationLimitGetter { internal static uint Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.DurationLimit; }
	internal static class ProductInfoStartDelayGetter { internal static uint Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.StartDelay; }
	internal static class ProductInfoProductVersionGetter { internal static uint GetVersion(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.ProductVersion; }
	internal static class ProductInfoStartMethodGetter { internal static int Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => (int)info.StartMethod; }
	internal static class DeviceTypeIsContinuous { internal static bool IsMatch(DraveFen.SDK.DraveFenIO.DEVICE_TYPE type) => MainForm.IsContinuous(type); }
	internal static class ProductInfoProfileNumberGetter { internal static ushort Read(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.ProfileNumber; }
	internal static class UshortToString { internal static string Format(ushort value, bool unused) => value.ToString(); }
	internal static class ProductSensorConsecutiveAlertDelayGetter { internal static int Get(DraveFen.SDK.DraveFenIO.ProductSensor sensor) => sensor.ConsecutiveAlertDelay; }
	internal static class ErrorReporter { internal static void ReportError(string text) => MainForm.WriteErrorLog(text); }
}
