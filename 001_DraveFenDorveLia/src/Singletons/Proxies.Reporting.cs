// Call proxies of the obfuscated code: each stands for one call of the framework, Telerik or the project.
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using DraveFen.DorveLia;

namespace Singletons
{
	internal static class InstanceHolder25
	{
		internal static Unit Apply(int pixels) => Unit.Pixel(pixels);
		internal static Unit Invoke(int pixels) => Unit.Pixel(pixels);
		internal static Unit InvokeStatic(int pixels) => Unit.Pixel(pixels);
		internal static Unit ToUnit(int pixels) => Unit.Pixel(pixels);
	}
	internal static class HolderEQ
	{
		internal static Unit Apply(int points) => Unit.Point(points);
		internal static Unit Invoke(int points) => Unit.Point(points);
		internal static Unit InvokeStatic(int points) => Unit.Point(points);
		internal static Unit ToUnit(int points) => Unit.Point(points);
	}
	internal static class SingletonHolder394
	{
		internal static Unit Apply(Unit a, Unit b) => a - b;
		internal static Unit Invoke(Unit a, Unit b) => a - b;
		internal static Unit InvokeStatic(Unit a, Unit b) => a - b;
		internal static Unit Subtract(Unit a, Unit b) => a - b;
	}
	internal static class InstanceHolder0242
	{
		internal static Unit Add(Unit a, Unit b) => a + b;
		internal static Unit Apply(Unit a, Unit b) => a + b;
		internal static Unit Invoke(Unit a, Unit b) => a + b;
		internal static Unit InvokeStatic(Unit a, Unit b) => a + b;
	}
	internal static class InstanceHolder106
	{
		internal static Unit Apply(Unit a, double b) => a / b;
		internal static Unit Invoke(Unit a, double b) => a / b;
		internal static Unit InvokeStatic(Unit a, double b) => a / b;
		internal static Unit Scale(Unit a, double b) => a / b;
	}
	internal static class InstanceHolder0027
	{
		internal static Unit Apply(Unit a, double b) => a * b;
		internal static Unit Invoke(Unit a, double b) => a * b;
		internal static Unit InvokeStatic(Unit a, double b) => a * b;
		internal static Unit Multiply(Unit a, double b) => a * b;
	}
	internal static class Holder0493
	{
		internal static void InvokeStatic(ref Unit unit, double value, UnitType type) => unit = new Unit(value, type);
	}
	internal static class GladeKeeper
	{
		internal static void Execute(ReportItem item, Unit width) => item.Width = width;
		internal static void Invoke(ReportItem item, Unit width) => item.Width = width;
		internal static void SetWidth(ReportItem item, Unit width) => item.Width = width;
	}
	internal static class ImageSourceSetter
	{
		internal static void Invoke(ReportItem item, Unit height) => item.Height = height;
		internal static void SetHeight(ReportItem item, Unit height) => item.Height = height;
	}
	internal static class SingletonHolder1173
	{
		internal static void Execute(ReportItem item, Unit top) => item.Top = top;
		internal static void Invoke(ReportItem item, Unit top) => item.Top = top;
		internal static void SetTop(ReportItem item, Unit top) => item.Top = top;
	}
	internal static class SingletonHolder995
	{
		internal static void Execute(ReportItem item, Unit left) => item.Left = left;
		internal static void Invoke(ReportItem item, Unit left) => item.Left = left;
	}
	internal static class JadeVault
	{
		internal static Unit GetLeft(ReportItem item) => item.Left;
		internal static Unit Invoke(ReportItem item) => item.Left;
	}
	internal static class SingletonHolder10
	{
		internal static Unit Invoke(ReportItem item) => item.Top;
	}
	internal static class InstanceHolder0056
	{
		internal static Unit Execute(ReportItem item) => item.Height;
		internal static Unit GetHeight(ReportItem item) => item.Height;
		internal static Unit Invoke(ReportItem item) => item.Height;
	}
	internal static class ItemNameReader
	{
		internal static Unit Invoke(ReportItem item) => item.Bottom;
	}
	internal static class SingletonHolder1355
	{
		internal static PointU Execute(ReportItem item) => item.Location;
		internal static PointU GetLocation(ReportItem item) => item.Location;
		internal static PointU Invoke(ReportItem item) => item.Location;
	}
	internal static class AssignItem
	{
		internal static void Invoke(ReportItem item, PointU location) => item.Location = location;
		internal static void SetLocation(ReportItem item, PointU location) => item.Location = location;
	}
	internal static class InstanceHolder0013
	{
		internal static Unit Apply(ref PointU point) => point.Y;
		internal static Unit GetY(ref PointU point) => point.Y;
		internal static Unit Invoke(ref PointU point) => point.Y;
		internal static Unit InvokeStatic(ref PointU point) => point.Y;
	}
	internal static class OffsetPoint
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
	internal static class ServiceHolder100
	{
		internal static void Invoke(ReportItemBase item, bool visible) => item.Visible = visible;
		internal static void SetCanGrow(ReportItemBase item, bool visible) => item.Visible = visible;
	}
	internal static class SingletonHolder1313
	{
		internal static Style Execute(ReportItemBase item) => item.Style;
		internal static Style GetStyle(ReportItemBase item) => item.Style;
		internal static Style Invoke(ReportItemBase item) => item.Style;
	}
	internal static class ProtectedHolder36
	{
		internal static Font Execute(Style style) => style.Font;
		internal static Font GetFont(Style style) => style.Font;
		internal static Font Invoke(Style style) => style.Font;
	}
	internal static class ItemTextReader2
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
	internal static class StaticHolder120
	{
		internal static void Invoke(Font font, string name) => font.Name = name;
	}
	internal static class FooterTextSetter
	{
		internal static void Invoke(ReportSectionBase section, Unit height) => section.Height = height;
		internal static void SetHeight(ReportSectionBase section, Unit height) => section.Height = height;
	}
	internal static class SingletonHolder0753
	{
		internal static void Invoke(ReportSectionBase section, PageBreak pageBreak) => section.PageBreak = pageBreak;
	}
	internal static class PlotArea
	{
		internal static void Invoke(TextBox textBox, object value) => textBox.Value = System.Convert.ToString(value);
		internal static void SetValue(TextBox textBox, object value) => textBox.Value = System.Convert.ToString(value);
	}
	internal static class HtmlTextSetter
	{
		internal static void Invoke(HtmlTextBox textBox, string value) => textBox.Value = value;
		internal static void SetValue(HtmlTextBox textBox, string value) => textBox.Value = value;
	}
	internal static class SingletonHolder583
	{
		internal static TableBody Execute(Table table) => table.Body;
		internal static TableBody GetBody(Table table) => table.Body;
		internal static TableBody Invoke(Table table) => table.Body;
	}
	internal static class Marker075
	{
		internal static TableBodyColumnCollection Execute(TableBody body) => body.Columns;
		internal static TableBodyColumnCollection GetColumns(TableBody body) => body.Columns;
		internal static TableBodyColumnCollection Invoke(TableBody body) => body.Columns;
	}
	internal static class KeenOrchard
	{
		internal static TableBodyColumn Execute(TableBodyColumnCollection columns, int index) => columns[index];
		internal static TableBodyColumn GetItem(TableBodyColumnCollection columns, int index) => columns[index];
		internal static TableBodyColumn Invoke(TableBodyColumnCollection columns, int index) => columns[index];
	}
	internal static class TableRowAdder
	{
		internal static void Execute(TableBodyColumn column, Unit width) => column.Width = width;
		internal static void Invoke(TableBodyColumn column, Unit width) => column.Width = width;
		internal static void SetWidth(TableBodyColumn column, Unit width) => column.Width = width;
	}
	internal static class TableRowAccessor
	{
		internal static TableGroupCollection Execute(Table table) => table.ColumnGroups;
		internal static TableGroupCollection GetItems(Table table) => table.ColumnGroups;
		internal static TableGroupCollection Invoke(Table table) => table.ColumnGroups;
	}
	internal static class EarthenLantern
	{
		internal static TableGroup Execute(TableGroupCollection groups, int index) => groups[index];
		internal static TableGroup GetItem(TableGroupCollection groups, int index) => groups[index];
		internal static TableGroup Invoke(TableGroupCollection groups, int index) => groups[index];
	}
	internal static class InstanceHolder024
	{
		internal static ReportItem Execute(TableGroup group) => group.ReportItem;
		internal static ReportItem GetItem(TableGroup group) => group.ReportItem;
		internal static ReportItem Invoke(TableGroup group) => group.ReportItem;
	}
	internal static class ConfigRowVisibilitySetter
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
	internal static class InstanceHolder0316
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.LeftMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.LeftMargin;
	}
	internal static class HolderBA
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.RightMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.RightMargin;
	}
	internal static class HolderDK
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.TopMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.TopMargin;
	}
	internal static class SingletonHolder1086
	{
		internal static double Execute(PageSetup pageSetup) => pageSetup.BottomMargin;
		internal static double Invoke(PageSetup pageSetup) => pageSetup.BottomMargin;
	}
	internal static class InstanceHolder0874
	{
		internal static int Execute(ExportImport exportImport) => exportImport.PaperKind;
		internal static int Invoke(ExportImport exportImport) => exportImport.PaperKind;
	}
	internal static class InstanceHolder0126
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.CustomSize;
		internal static bool Invoke(ExportImport exportImport) => exportImport.CustomSize;
	}
	internal static class InstanceHolder0246
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintChart;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintChart;
	}
	internal static class DetailCheck
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintDataList;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintDataList;
	}
	internal static class PaperSizeFactory
	{
		internal static PaperSize Invoke(int paperKind, bool customSize) => Setting.PageSetting.GetPaperSize(paperKind, customSize);
		internal static PaperSize InvokeStatic(int paperKind, bool customSize) => Setting.PageSetting.GetPaperSize(paperKind, customSize);
	}
	internal static class SingletonHolder0322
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
	internal static class StaticHolder0832
	{
		internal static string GetResource(System.Resources.ResourceManager resources, string name) => resources.GetString(name);
	}
	internal static class Holder011
	{
		internal static string FormatMessage(string text0, object text1, object text2) => string.Concat(text0, text1, text2);
	}
	internal static class DocumentNameFormatter
	{
		internal static string Apply(string path) => System.IO.Path.GetFileName(path);
		internal static string Format(string path) => System.IO.Path.GetFileName(path);
		internal static string Invoke(string path) => System.IO.Path.GetFileName(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetFileName(path);
	}
	internal static class DocumentNameReader
	{
		internal static string Apply(string path) => System.IO.Path.GetFullPath(path);
		internal static string Invoke(string path) => System.IO.Path.GetFullPath(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetFullPath(path);
		internal static string Read(string path) => System.IO.Path.GetFullPath(path);
	}
	internal static class SingletonHolder743
	{
		internal static string Invoke(string path) => System.IO.Path.GetDirectoryName(path);
		internal static string InvokeStatic(string path) => System.IO.Path.GetDirectoryName(path);
		internal static string Read(string path) => System.IO.Path.GetDirectoryName(path);
	}
	internal static class HolderET
	{
		internal static int GetLength(string text) => text.Length;
		internal static int Invoke(string text) => text.Length;
	}
	internal static class Holder0343
	{
		internal static void Invoke(System.Data.DataRow row, int column, object value) => row[column] = value;
		internal static void SetValue(System.Data.DataRow row, int column, object value) => row[column] = value;
	}
	internal static class InstanceHolder1136
	{
		internal static object GetValue(System.Data.DataRow row, int column) => row[column];
		internal static object Invoke(System.Data.DataRow row, int column) => row[column];
	}
	internal static class InstanceHolder0222
	{
		internal static string Format(string text0, object text1) => string.Concat(text0, text1);
	}
	internal static class SingletonHolder253
	{
		internal static string Call(ref System.DateTime date, string format) => date.ToString(format);
		internal static string Format(ref System.DateTime date, string format) => date.ToString(format);
	}
	internal static class SingletonHolder883
	{
		internal static System.DateTime GetNow() => System.DateTime.Now;
	}
	internal static class StaticHolder063
	{
		internal static bool AreEqual(string a, string b) => a == b;
	}
	internal static class DualHolder72
	{
		internal static Telerik.Reporting.PageSettings GetPageSettings(Report report) => report.PageSettings;
		internal static Telerik.Reporting.PageSettings Invoke(Report report) => report.PageSettings;
	}
	internal static class SizeConverter
	{
		internal static SizeU GetPaperSize(Telerik.Reporting.PageSettings settings) => settings.PaperSize;
		internal static SizeU Invoke(Telerik.Reporting.PageSettings settings) => settings.PaperSize;
	}
	internal static class MouseBindings
	{
		internal static MarginsU GetMargins(Telerik.Reporting.PageSettings settings) => settings.Margins;
		internal static MarginsU Invoke(Telerik.Reporting.PageSettings settings) => settings.Margins;
	}
	internal static class ItemLeftProvider
	{
		internal static Unit GetLeft(MarginsU margins) => margins.Left;
		internal static Unit Invoke(MarginsU margins) => margins.Left;
	}
	internal static class Holder0993
	{
		internal static Unit GetRight(MarginsU margins) => margins.Right;
		internal static Unit Invoke(MarginsU margins) => margins.Right;
	}
	internal static class Marker021
	{
		internal static System.Data.DataColumnCollection GetColumns(System.Data.DataTable table) => table.Columns;
		internal static System.Data.DataColumnCollection Invoke(System.Data.DataTable table) => table.Columns;
	}
	internal static class StaticHolder1272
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
	internal static class SingletonHolder09
	{
		internal static string JoinLines(string[] lines) => string.Concat(lines);
	}
	internal static class SingletonHolder059
	{
		internal static Unit Apply(ref SizeU size) => size.Width;
		internal static Unit Read(ref SizeU size) => size.Width;
	}
	internal static class SingletonHolder1344
	{
		internal static bool Invoke(Telerik.Reporting.PageSettings settings) => settings.Landscape;
		internal static bool IsLandscape(Telerik.Reporting.PageSettings settings) => settings.Landscape;
	}
	internal static class InstanceHolder0514
	{
		internal static bool Invoke(Unit a, Unit b) => a > b;
		internal static bool InvokeStatic(Unit a, Unit b) => a > b;
	}
	internal static class InstanceHolder1333
	{
		internal static bool Apply(Unit a, Unit b) => a != b;
		internal static bool HasChanged(Unit a, Unit b) => a != b;
		internal static bool Invoke(Unit a, Unit b) => a != b;
	}
	internal static class InstanceHolder0845
	{
		internal static System.Data.DataRowCollection GetRows(System.Data.DataTable table) => table.Rows;
		internal static System.Data.DataRowCollection Invoke(System.Data.DataTable table) => table.Rows;
	}
	internal static class SingletonHolder923
	{
		internal static void AddRow(System.Data.DataRowCollection rows, System.Data.DataRow row) => rows.Add(row);
		internal static void Invoke(System.Data.DataRowCollection rows, System.Data.DataRow row) => rows.Add(row);
	}
	internal static class SentinelHolder099
	{
		internal static Unit GetBottom(MarginsU margins) => margins.Bottom;
		internal static Unit Invoke(MarginsU margins) => margins.Bottom;
	}
	internal static class InstanceHolder0923
	{
		internal static Unit GetTop(MarginsU margins) => margins.Top;
		internal static Unit Invoke(MarginsU margins) => margins.Top;
	}
	internal static class InstanceHolder1156
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintSummary;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintSummary;
	}
	internal static class InstanceHolder0824
	{
		internal static bool Execute(ExportImport exportImport) => exportImport.PrintDaySummary;
		internal static bool Invoke(ExportImport exportImport) => exportImport.PrintDaySummary;
	}
	internal static class Holder0783
	{
		internal static System.Data.DataTable Call() => new System.Data.DataTable();
		internal static System.Data.DataTable CreateTable() => new System.Data.DataTable();
	}
	internal static class SingletonHolder564
	{
		internal static System.Drawing.Image Invoke() => Common.GetLTSRChart();
	}
	internal static class UnitComparer
	{
		internal static bool Invoke(Unit a, Unit b) => a < b;
		internal static bool InvokeStatic(Unit a, Unit b) => a < b;
	}
	internal static class GoldenValley
	{
		internal static TableBodyRowCollection GetRows(TableBody body) => body.Rows;
	}
	internal static class SingletonHolder1273
	{
		internal static TableBodyRow GetItem(TableBodyRowCollection rows, int index) => rows[index];
	}
	internal static class MeadowMarker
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
	internal static class ExceptionText { internal static string GetExceptionText(object value) => System.Convert.ToString(value); }
	internal static class ReportOwnerLookup
	{
		internal static DraveFen.SDK.DraveFenIO.SENSOR_SCALE Call(ReportData data) => data.DocumentScale;
		internal static DraveFen.SDK.DraveFenIO.SENSOR_SCALE GetScale(ReportData data) => data.DocumentScale;
	}
	internal static class HolderAL { internal static string Call(ReportData data, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class Holder0142 { internal static string Format(ReportData data, DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class InstanceHolder1178 { internal static string Format(ReportData data, DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale) => data.GetScaleSymbol(scale); }
	internal static class InstanceHolder1212 { internal static System.DateTime Call(ReportData data, System.DateTime time) => data.FormatReadingTime(time); }
	internal static class ReadingsRange { internal static System.DateTime GetReadingDateTime(ReportData data, System.DateTime time) => data.FormatReadingTime(time); }
	internal static class FieldValueReader { internal static object Read(ReportData data, int textId) => data.AlarmStateText(textId); }
	internal static class SingletonHolder1042 { internal static STANDARD_DEVIATION Invoke(StatisticsOptions options) => options.StandardDeviation; }
	internal static class InstanceHolder0866 { internal static double Invoke(StatisticsOptions options) => options.MKTConstant; }
	internal static class InstanceHolder090 { internal static StatisticsSelections Invoke(StatisticsOptions options) => options.SummarySelections; }
	internal static class BoolFormatter { internal static string Format(System.TimeSpan span, bool seconds) => Parsing.FormatTimeSpan(span, seconds); internal static string FormatDate(System.TimeSpan span, bool seconds) => Parsing.FormatTimeSpan(span, seconds); }
	internal static class SingletonHolder052 { internal static System.TimeSpan ToText(int seconds) => System.TimeSpan.FromSeconds(seconds); }
	internal static class SingletonHolder645 { internal static System.TimeSpan Convert(uint seconds) => System.TimeSpan.FromSeconds(seconds); internal static System.TimeSpan IntToDateTime(int seconds) => System.TimeSpan.FromSeconds(seconds); }
	internal static class MossHolder { internal static uint Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.DurationLimit; }
	internal static class VineMarker { internal static uint Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.StartDelay; internal static uint GetVersion(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.ProductVersion; }
	internal static class SingletonHolder1174 { internal static int Get(DraveFen.SDK.DraveFenIO.ProductInfo info) => (int)info.StartMethod; }
	internal static class MossRegistry { internal static bool IsMatch(DraveFen.SDK.DraveFenIO.DEVICE_TYPE type) => MainForm.IsContinuous(type); }
	internal static class ProfileModeReader { internal static ushort Read(DraveFen.SDK.DraveFenIO.ProductInfo info) => info.ProfileNumber; }
	internal static class InstanceHolder1074 { internal static string Format(ushort value, bool unused) => value.ToString(); }
	internal static class PrintSettings { internal static int Get(DraveFen.SDK.DraveFenIO.ProductSensor sensor) => sensor.ConsecutiveAlertDelay; }
	internal static class ErrorReporter { internal static void ReportError(string text) => MainForm.WriteErrorLog(text); }
}
