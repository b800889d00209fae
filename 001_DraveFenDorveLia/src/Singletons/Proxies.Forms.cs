// Call proxies of the obfuscated code: each stands for one call of the framework, Telerik or the project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen.DorveLia;
using DraveFen.SDK.DraveFenIO;

namespace Singletons
{
	internal static class GridCellInfoValueGetter
	{
		internal static object Invoke(GridViewCellInfo cell) => cell.Value;
	}
	internal static class CellValueSetter
	{
		internal static void Invoke(GridViewCellInfo cell, object value) => cell.Value = value;
		internal static void SetValue(GridViewCellInfo cell, object value) => cell.Value = value;
	}
	internal static class GridCellInfoAt
	{
		internal static GridViewCellInfo GetCell(GridViewCellInfoCollection cells, int index) => cells[index];
		internal static GridViewCellInfo Invoke(GridViewCellInfoCollection cells, int index) => cells[index];
	}
	internal static class GridRowInfoCellsGetter
	{
		internal static GridViewCellInfoCollection GetCells(GridViewRowInfo row) => row.Cells;
		internal static GridViewCellInfoCollection Invoke(GridViewRowInfo row) => row.Cells;
	}
	internal static class RadGridViewRowsGetter
	{
		internal static GridViewRowCollection GetRows(RadGridView grid) => grid.Rows;
		internal static GridViewRowCollection Invoke(RadGridView grid) => grid.Rows;
	}
	internal static class GridViewRowAt
	{
		internal static GridViewRowInfo GetRow(GridViewRowCollection rows, int index) => rows[index];
		internal static GridViewRowInfo Invoke(GridViewRowCollection rows, int index) => rows[index];
	}
	internal static class RowCountReader
	{
		internal static int Invoke(GridViewRowCollection rows) => rows.Count;
	}
	internal static class CellFormattingCellElementGetter
	{
		internal static GridCellElement GetCellElement(CellFormattingEventArgs e) => e.CellElement;
		internal static GridCellElement Invoke(CellFormattingEventArgs e) => e.CellElement;
	}
	internal static class GridCellElementTextGetter
	{
		internal static string GetText(GridCellElement cell) => cell.Text;
		internal static string Invoke(GridCellElement cell) => cell.Text;
	}
	internal static class GridCellElementTextSetter
	{
		internal static void Invoke(GridCellElement cell, string text) => cell.Text = text;
		internal static void SetText(GridCellElement cell, string text) => cell.Text = text;
	}
	internal static class CellFormattingColumnGetter
	{
		internal static GridViewColumn GetRowInfo(CellFormattingEventArgs e) => e.Column;
		internal static GridViewColumn Invoke(CellFormattingEventArgs e) => e.Column;
	}
	internal static class GridViewColumnNameGetter
	{
		internal static string GetRowElementTypeName(GridViewColumn column) => column.Name;
		internal static string Invoke(GridViewColumn column) => column.Name;
	}
	internal static class StringIndexOfString
	{
		internal static int FindIndex(string text, string value) => text.IndexOf(value);
		internal static int Invoke(string text, string value) => text.IndexOf(value);
	}
	internal static class StringInsertAt
	{
		internal static string Invoke(string text, int index, string value) => text.Insert(index, value);
	}
	internal static class StringCaster
	{
		internal static string Cast(object value) => (string)value;
	}
	internal static class DoubleToString
	{
		internal static string Call(ref double value) => value.ToString();
		internal static string Format(ref double value) => value.ToString();
	}
	internal static class DoubleToStringWithFormat
	{
		internal static string Call(ref double value, string format) => value.ToString(format);
		internal static string Format(ref double value, string format) => value.ToString(format);
	}
	internal static class FormsControlEnabledSetter
	{
		internal static void SetControlProperty(Control control, bool enabled) => control.Enabled = enabled;
	}
	internal static class ControlVisibleSetter
	{
		internal static void SetVisible(Control control, bool visible) => control.Visible = visible;
	}
	internal static class ControlTextSetter
	{
		internal static void SetText(Control control, string text) => control.Text = text;
	}
	internal static class ControlHeightGetter
	{
		internal static int Get(Control control) => control.Height;
		internal static int GetHeight(Control control) => control.Height;
		internal static int Invoke(Control control) => control.Height;
	}
	internal static class ControlTopGetter
	{
		internal static int GetTop(Control control) => control.Top;
		internal static int Invoke(Control control) => control.Top;
		internal static int ReadTop(Control control) => control.Top;
	}
	internal static class ControlHeightSetter
	{
		internal static void Apply(Control control, int height) => control.Height = height;
		internal static void Invoke(Control control, int height) => control.Height = height;
		internal static void SetTop(Control control, int height) => control.Height = height;
	}
	internal static class ControlBottomGetter
	{
		internal static int GetValue(Control control) => control.Bottom;
		internal static int Invoke(Control control) => control.Bottom;
	}
	internal static class ControlTopSetter
	{
		internal static void Invoke(Control control, int top) => control.Top = top;
	}
	internal static class ControlCursorSetter
	{
		internal static void Apply(Control control, Cursor cursor) => control.Cursor = cursor;
		internal static void Invoke(Control control, Cursor cursor) => control.Cursor = cursor;
	}
	internal static class CursorsDefaultGetter
	{
		internal static Cursor Invoke() => Cursors.Default;
	}
	internal static class CursorsWaitCursorGetter
	{
		internal static Cursor Get() => Cursors.WaitCursor;
		internal static Cursor Invoke() => Cursors.WaitCursor;
	}
	internal static class ControlControlsGetter
	{
		internal static Control.ControlCollection GetChildren(Control control) => control.Controls;
	}
	internal static class ControlCollectionAt
	{
		internal static Control GetControls(Control.ControlCollection controls, int index) => controls[index];
	}
	internal static class ControlCollectionCount
	{
		internal static int GetControlCount(Control.ControlCollection controls) => controls.Count;
	}
	internal static class ScrollPanelAccessor
	{
		internal static RadScrollablePanelContainer GetPanelControl(RadScrollablePanel panel) => panel.PanelContainer;
	}
	internal static class ConfigureControlProductIndexGetter
	{
		internal static int GetLoggerIndex(ConfigureControl control) => control.InterfaceProductIndex;
	}
	internal static class ConfigureControlProductIndexSetter
	{
		internal static void SetLoggerIndex(ConfigureControl control, int index) => control.InterfaceProductIndex = index;
	}
	internal static class ConfigureControlSelectedGetter
	{
		internal static bool IsChecked(ConfigureControl control) => control.Selected;
	}
	internal static class ConfigureControlInterfaceSnGetter
	{
		internal static string GetSerialNumber(ConfigureControl control) => control.InterfaceSN;
	}
	internal static class ProductSensorListAt
	{
		internal static ProductSensor GetSensor(List<ProductSensor> sensors, int index) => sensors[index];
		internal static ProductSensor Invoke(List<ProductSensor> sensors, int index) => sensors[index];
	}
	internal static class ProductInfoExtraFlagsGetter
	{
		internal static EXTRA_FLAGS GetExtraFlags(ProductInfo info) => info.ExtraFlags;
		internal static EXTRA_FLAGS GetFlags(ProductInfo info) => info.ExtraFlags;
	}
	internal static class ProductInfoExtraFlagsSetter
	{
		internal static void SetExtraFlags(ProductInfo info, EXTRA_FLAGS flags) => info.ExtraFlags = flags;
	}
	internal static class EnumFlagChecker
	{
		internal static bool HasFlag(Enum value, Enum flag) => value.HasFlag(flag);
		internal static bool IsSet(Enum value, Enum flag) => value.HasFlag(flag);
	}
	internal static class LoggerProfileProductInfoGetter
	{
		internal static ProductInfo GetInfo(LoggerProfile profile) => profile.Profile;
	}
	internal static class ProductInfoDeviceModelGetter
	{
		internal static DEVICE_TYPE Execute(ProductInfo info) => info.DeviceModel;
		internal static DEVICE_TYPE Get(ProductInfo info) => info.DeviceModel;
		internal static DEVICE_TYPE GetProductType(ProductInfo info) => info.DeviceModel;
		internal static DEVICE_TYPE Invoke(ProductInfo info) => info.DeviceModel;
	}
	internal static class DeviceTypeReader
	{
		internal static DEVICE_TYPE GetDeviceType(ProductInfo info) => info.DeviceType;
		internal static DEVICE_TYPE Invoke(ProductInfo info) => info.DeviceType;
	}
	internal static class ProductSensorLowerLimitGetter
	{
		internal static double GetFirstLimit(ProductSensor sensor) => sensor.LowerLimit;
		internal static double Invoke(ProductSensor sensor) => sensor.LowerLimit;
	}
	internal static class ProductSensorLowerRatedGetter
	{
		internal static double GetSecondLimit(ProductSensor sensor) => sensor.LowerRated;
		internal static double Invoke(ProductSensor sensor) => sensor.LowerRated;
	}
	internal static class ProductSensorUpperLimitGetter
	{
		internal static double GetThirdLimit(ProductSensor sensor) => sensor.UpperLimit;
		internal static double Invoke(ProductSensor sensor) => sensor.UpperLimit;
	}
	internal static class ProductSensorUpperRatedGetter
	{
		internal static double GetFourthLimit(ProductSensor sensor) => sensor.UpperRated;
		internal static double Invoke(ProductSensor sensor) => sensor.UpperRated;
	}
	internal static class ProductSensorLowerRatedReader
	{
		internal static double GetMinimum(ProductSensor sensor) => sensor.LowerRated;
	}
	internal static class UserProfileLimitToRatedGetter
	{
		internal static bool Get(UserProfile profile) => profile.LimitToRated;
		internal static bool Invoke(UserProfile profile) => profile.LimitToRated;
		internal static bool IsEnabled(UserProfile profile) => profile.LimitToRated;
	}
	internal static class DialogBoxWrapText
	{
		internal static string ApplyStyle(string text, string fontName, int width) => DialogBox.WrapText(text, fontName, width);
	}
	internal static class DiagnosticsTraceWriteLine
	{
		internal static void ReportError(string message) => System.Diagnostics.Trace.WriteLine(message);
	}
	internal static class StringEqualityTest
	{
		internal static bool AreEqual(string a, string b) => a == b;
	}
	internal static class CultureInfoNameGetter
	{
		internal static string GetName(System.Globalization.CultureInfo culture) => culture.Name;
		internal static string Invoke(System.Globalization.CultureInfo culture) => culture.Name;
	}
	internal static class InterfaceControllerInstanceGetter
	{
		internal static InterfaceController GetSettings() => InterfaceController.Instance;
	}
	internal static class ConfigureControlLoggerToolTipSetter
	{
		internal static void SetStatusText(ConfigureControl control, string text) => control.LoggerToolTipText = text;
		internal static void SetToolTip(ConfigureControl control, string text) => control.LoggerToolTipText = text;
	}
	internal static class ConfigureControlImageToolTipSetter
	{
		internal static void SetMessage(ConfigureControl control, string text) => control.ImageToolTipText = text;
	}
	internal static class InterfaceProductListAt
	{
		internal static InterfaceProduct GetLogger(List<InterfaceProduct> loggers, int index) => loggers[index];
	}
	internal static class TimeSpanDaysGetter
	{
		internal static int Format(ref TimeSpan value) => value.Days;
	}
	internal static class IntToString
	{
		internal static string Call(ref int value) => value.ToString();
		internal static string Format(ref int value) => value.ToString();
		internal static string FormatValue(ref int value) => value.ToString();
	}
	internal static class ByteListIndexOf
	{
		internal static int GetResource(List<byte> list, byte value) => list.IndexOf(value);
	}
	internal static class ProductInfoProductIdGetter
	{
		internal static string GetProductName(ProductInfo info) => info.ProductID;
	}
	internal static class ProductInfoDeviceTypeAsUInt
	{
		internal static uint Execute(ProductInfo info) => (uint)info.DeviceType;
		internal static uint GetCount(ProductInfo info) => (uint)info.DeviceType;
	}
	internal static class ProductInfoNumberOfStartsGetter
	{
		internal static uint Get(ProductInfo info) => info.NumberOfStarts;
		internal static uint GetNumber(ProductInfo info) => info.NumberOfStarts;
		internal static uint GetValue(ProductInfo info) => info.NumberOfStarts;
	}
	internal static class ProductInfoLogIntervalGetter
	{
		internal static uint Get(ProductInfo info) => info.LogInterval;
		internal static uint GetValue(ProductInfo info) => info.LogInterval;
	}
	internal static class ProductInfoMaxUserInfoGetter
	{
		internal static ushort GetCapacity(ProductInfo info) => info.MaxUserInfo;
	}
	internal static class ProductInfoLControlSetter
	{
		internal static void SetLControl(ProductInfo info, LCONTROL control) => info.LControl = control;
	}
	internal static class ProductInfoLControlGetter
	{
		internal static LCONTROL GetLControl(ProductInfo info) => info.LControl;
	}
	internal static class KeyEventKeyCodeGetter
	{
		internal static Keys GetKeyCode(KeyEventArgs e) => e.KeyCode;
	}
	internal static class ObjectToString
	{
		internal static string GetText(object value) => value.ToString();
	}
	internal static class StringConcatFour
	{
		internal static string Combine(string a, string b, string c, string d) => string.Concat(a, b, c, d);
		internal static string Join(string a, string b, string c, string d) => string.Concat(a, b, c, d);
	}
	internal static class ColorRedGetter
	{
		internal static Color GetColor() => Color.Red;
	}
	internal static class ControlForeColorSetter
	{
		internal static void SetColor(Control control, Color color) => control.ForeColor = color;
	}
	internal static class TextSetter
	{
		internal static void SetText(Control control, string text) => control.Text = text;
	}
	internal static class ProductSensorDecimalPointsGetter
	{
		internal static short Get(ProductSensor sensor) => sensor.NumDecimalPoints;
	}
	internal static class StatisticsListCount
	{
		internal static int Invoke(List<Statistics> statistics) => statistics.Count;
	}
	internal static class ProductSensorListCount
	{
		internal static int Invoke(List<ProductSensor> sensors) => sensors.Count;
	}
	internal static class RadGridViewBestFitColumns
	{
		internal static void Invoke(RadGridView grid, BestFitColumnMode mode) => grid.BestFitColumns(mode);
	}
	internal static class RadGridViewContextMenuOpeningSubscribe
	{
		internal static void Invoke(RadGridView grid, ContextMenuOpeningEventHandler handler) => grid.ContextMenuOpening += handler;
	}
	internal static class GridViewColumnIsVisibleSetter
	{
		internal static void Invoke(GridViewColumn column, bool visible) => column.IsVisible = visible;
	}
	internal static class ControlDisposeCall
	{
		internal static void Invoke(Control control) => control.Dispose();
		internal static void Release(Control control) => control.Dispose();
	}
	internal static class ConfigureControlDeviceModelGetter
	{
		internal static DEVICE_TYPE GetDeviceType(ConfigureControl control) => control.DeviceModel;
		internal static DEVICE_TYPE GetMode(ConfigureControl control) => control.DeviceModel;
	}
	internal static class ConfigureControlFailedImageCall
	{
		internal static void ShowError(ConfigureControl control) => control.FailedImage();
	}
	internal static class PdfInfoFactory
	{
		internal static PDFInfo Create() => new PDFInfo();
	}
	internal static class ProductInfoDeviceTypeSetter
	{
		internal static void SetDeviceType(ProductInfo info, DEVICE_TYPE type) => info.DeviceType = type;
	}
	internal static class ProductInfoDaControlGetter
	{
		internal static DACONTROL_FLAGS GetDaControlFlags(ProductInfo info) => info.DAControl;
	}
	internal static class ProductInfoDaControlSetter
	{
		internal static void SetDaControlFlags(ProductInfo info, DACONTROL_FLAGS flags) => info.DAControl = flags;
	}
	internal static class ProductInfoSerialNumberGetter
	{
		internal static string Get(ProductInfo info) => info.SerialNumber;
		internal static string GetText(ProductInfo info) => info.SerialNumber;
	}
	internal static class TridProductCheck
	{
		internal static bool Call(ProductInfo info) => DraveFen.LTAnalyzer.LTAnalyzer_App.IsTridProduct(info); // the TRID day table (Document.DayStats)
	}
	internal static class HasDaySummaryCheck
	{
		internal static bool Invoke(ProductInfo info) => Common.HasDaySummary(info);
	}
	internal static class InterfaceProductListCount
	{
		internal static int GetCount(List<InterfaceProduct> loggers) => loggers.Count;
	}
	internal static class EnvironmentGetFolderPath
	{
		internal static string GetFolderPath(Environment.SpecialFolder folder) => Environment.GetFolderPath(folder);
	}
	internal static class ControlRefreshCall
	{
		internal static void Refresh(Control control) => control.Refresh();
	}
	internal static class FormCloseCall
	{
		internal static void Close(Form form) => form.Close();
	}
	internal static class ScreenPrimaryScreenGetter
	{
		internal static Screen Get() => Screen.PrimaryScreen;
		internal static Screen GetScreen() => Screen.PrimaryScreen;
		internal static Screen Invoke() => Screen.PrimaryScreen;
	}
	internal static class ScreenWorkingAreaGetter
	{
		internal static Rectangle Get(Screen screen) => screen.WorkingArea;
		internal static Rectangle GetArea(Screen screen) => screen.WorkingArea;
		internal static Rectangle Invoke(Screen screen) => screen.WorkingArea;
	}
	internal static class RectangleHeightGetter
	{
		internal static int Parse(Rectangle area) => area.Height;
		internal static int GetHeight(Rectangle area) => area.Height;
		internal static int Invoke(Rectangle area) => area.Height;
	}
	internal static class ControlCollectionClear
	{
		internal static void Clear(Control.ControlCollection controls) => controls.Clear();
		internal static void Invoke(Control.ControlCollection controls) => controls.Clear();
	}
	internal static class ProductListEnumeratorCurrent
	{
		internal static InterfaceProduct Invoke(ref List<InterfaceProduct>.Enumerator enumerator) => enumerator.Current;
	}
	internal static class StringTrimCharArray
	{
		internal static string Invoke(string text, char[] trimChars) => text.Trim(trimChars);
	}
	internal static class RadLabelCast
	{
		internal static RadLabel CastToRadLabel(Control control) => (RadLabel)control;
	}
	internal static class ConfigureControlCaster
	{
		internal static ConfigureControl Cast(Control control) => (ConfigureControl)control;
	}
	internal static class ControlCast
	{
		internal static Control CastToControl(object value) => (Control)value;
	}
	internal static class ControlEnabledSetter2
	{
		internal static void SetEnabled(ConfigureControl control, bool enabled) => control.Enabled = enabled;
	}
	internal static class ConfigureControlDisabledSetter
	{
		internal static void SetState(ConfigureControl control, bool disabled) => control.Disabled = disabled;
	}
	internal static class SensorMaximum
	{
		internal static double GetMaximum(ProductSensor sensor) => sensor.UpperRated;
	}
	internal static class ProductSensorFlagsGetter
	{
		internal static SENSOR_FLAGS GetFlags(ProductSensor sensor) => sensor.SensorFlags;
	}
	internal static class FlagsFormatter
	{
		internal static string Format(ref uint value) => value.ToString();
	}
	internal static class ControlSizeReader
	{
		internal static int GetWidth(Control control) => control.Width;
		internal static int GetHeight(Control control) => control.Height;
	}
	internal static class DrawingSizeFromWidthHeight
	{
		internal static Size Create(int width, int height) => new Size(width, height);
	}
	internal static class ToolStripItemImageSetter
	{
		internal static void SetSymbol(ToolStripItem item, Image image) => item.Image = image;
	}
	internal static class WorkerFactory
	{
		internal static System.ComponentModel.BackgroundWorker Invoke() => new System.ComponentModel.BackgroundWorker();
	}
	internal static class GridCellElementFontSetter
	{
		internal static void SetFont(GridCellElement cell, Font font) => cell.Font = font;
	}
	internal static class TooltipSetter
	{
		internal static void SetToolTip(ToolTip toolTip, Control control, string text) => toolTip.SetToolTip(control, text);
	}
	internal static class CancelEventArgsCancelSetter
	{
		internal static void SetCancel(System.ComponentModel.CancelEventArgs e, bool cancel) => e.Cancel = cancel;
	}
	internal static class ResourceManagerFactory
	{
		internal static System.Resources.ResourceManager Create(string baseName, System.Reflection.Assembly assembly) => new System.Resources.ResourceManager(baseName, assembly);
	}
	internal static class ExecutingAssemblyGetter
	{
		internal static System.Reflection.Assembly Get() => System.Reflection.Assembly.GetExecutingAssembly();
	}
	internal static class RadGridViewReadOnlySetter
	{
		internal static void Invoke(RadGridView grid, bool readOnly) => grid.ReadOnly = readOnly;
	}
	internal static class RadGridViewAllowAddRowSetter
	{
		internal static void Invoke(RadGridView grid, bool allow) => grid.AllowAddNewRow = allow;
	}
	internal static class RadGridViewAllowDeleteRowSetter
	{
		internal static void Invoke(RadGridView grid, bool allow) => grid.AllowDeleteRow = allow;
	}
	internal static class RadGridViewAllowEditRowSetter
	{
		internal static void Invoke(RadGridView grid, bool allow) => grid.AllowEditRow = allow;
	}
	internal static class RadGridViewDataSourceSetter
	{
		internal static void Invoke(RadGridView grid, object dataSource) => grid.DataSource = dataSource;
	}
	internal static class PdfInfoOptionsGetter
	{
		internal static PDF_OPTIONS GetPdfOptions(PDFInfo info) => info.PDFOptions;
	}
	internal static class PdfOptionsSetter
	{
		internal static void SetPdfOptions(PDFInfo info, PDF_OPTIONS options) => info.PDFOptions = options;
	}
	internal static class MyInvoke
	{
		internal static object Invoke(Control control, Delegate method) => control.Invoke(method);
	}
	internal static class ApplicationDoEventsCall
	{
		internal static void Invoke() => Application.DoEvents();
	}
	internal static class IconApplier
	{
		internal static void Invoke(Form form, Icon icon) => form.Icon = icon;
	}
	internal static class ProductListGetEnumerator
	{
		internal static List<InterfaceProduct>.Enumerator Invoke(List<InterfaceProduct> loggers) => loggers.GetEnumerator();
	}
	internal static class ControlCollectionGetEnumerator
	{
		internal static System.Collections.IEnumerator Invoke(Control.ControlCollection controls) => controls.GetEnumerator();
	}
	internal static class EnumeratorMoveNext2
	{
		internal static bool MoveNext2(System.Collections.IEnumerator enumerator) => enumerator.MoveNext();
	}
	internal static class EnumeratorCurrentObject
	{
		internal static object Invoke(System.Collections.IEnumerator enumerator) => enumerator.Current;
	}
	internal static class DisposableCast
	{
		internal static IDisposable AsDisposable(System.Collections.IEnumerator enumerator) => enumerator as IDisposable;
	}
	internal static class DisposableObjectDispose
	{
		internal static void DisposeEnumerator(IDisposable disposable) => disposable.Dispose();
	}
	internal static class EnvironmentVariableSource
	{
		internal static System.Collections.IDictionary GetVariables() => Environment.GetEnvironmentVariables();
	}
	internal static class AsciiEncodingGetter
	{
		internal static System.Text.Encoding Format() => System.Text.Encoding.ASCII;
	}
	internal static class EncodingGetBytesCall
	{
		internal static byte[] GetResource(System.Text.Encoding encoding, string text) => encoding.GetBytes(text);
	}
	internal static class ByteListAddRange
	{
		internal static void GetResource(List<byte> list, byte[] bytes) => list.AddRange(bytes);
	}
	internal static class ByteListCreate
	{
		internal static List<byte> Format() => new List<byte>();
	}
	internal static class ByteListInsertAt
	{
		internal static void GetResource(List<byte> list, int index, byte value) => list.Insert(index, value);
	}
	internal static class DateTimeToOADateCall
	{
		internal static double Convert(ref DateTime date) => date.ToOADate();
	}
	internal static class CurrentThreadGetter
	{
		internal static System.Threading.Thread Current() => System.Threading.Thread.CurrentThread;
		internal static System.Threading.Thread Invoke() => System.Threading.Thread.CurrentThread;
	}
	internal static class CultureSetter
	{
		internal static void Apply(System.Threading.Thread thread, System.Globalization.CultureInfo culture) => thread.CurrentCulture = culture;
		internal static void Invoke(System.Threading.Thread thread, System.Globalization.CultureInfo culture) => thread.CurrentCulture = culture;
	}
	internal static class ControlTextReader
	{
		internal static string GetLabelText(RadLabel label) => label.Text;
	}
	internal static class ClockProvider
	{
		internal static DateTime GetNow() => DateTime.Now;
	}
	internal static class CheckStateAssigner
	{
		internal static void Invoke(RadCheckBox checkBox, bool isChecked) => checkBox.Checked = isChecked;
	}
	internal static class CharArrayCreate
	{
		internal static char[] CreateArray(int length) => new char[length];
	}
	internal static class ApplicationOpenFormsGetter
	{
		internal static FormCollection GetConfig() => Application.OpenForms;
	}
	internal static class StringArrayFactory
	{
		internal static string[] CreateArray(int length) => new string[length];
	}
	internal static class MathRoundToDigits
	{
		internal static double Call(double value, int digits) => Math.Round(value, digits);
		internal static double Round(double value, int digits) => Math.Round(value, digits);
	}
	internal static class DoubleIsNaNCheck
	{
		internal static bool Call(double value) => double.IsNaN(value);
		internal static bool Check(double value) => double.IsNaN(value);
		internal static bool IsInvalid(double value) => double.IsNaN(value);
	}
	internal static class NumberParser
	{
		internal static double Call(string text) => double.Parse(text);
		internal static double Parse(string text) => double.Parse(text);
	}
	internal static class StringContainsText
	{
		internal static bool Contains(string text, string value) => text.Contains(value);
	}
	internal static class ConfigureControlClickedUnsubscribe
	{
		internal static void Invoke(ConfigureControl control, EventHandler handler) => control.ClickedControl -= handler;
		internal static void Unbind(ConfigureControl control, EventHandler handler) => control.ClickedControl -= handler;
	}
	internal static class ControlCollectionRemoveAt
	{
		internal static void Invoke(Control.ControlCollection controls, int index) => controls.RemoveAt(index);
		internal static void RemoveAt(Control.ControlCollection controls, int index) => controls.RemoveAt(index);
	}
	internal static class ButtonVisibleChecker
	{
		internal static bool IsVisible(Control control) => control.Visible;
	}
	internal static class StatisticsArrayFactory
	{
		internal static Statistics[] CreateStatisticsArray(int length) => new Statistics[length];
	}
	internal static class LoggerSerialNumberReader
	{
		internal static string GetSerialNumber(InterfaceProduct logger) => logger.ProductInfo.SerialNumber;
	}
	internal static class ColorFromArgbValue
	{
		internal static Color Create(int argb) => Color.FromArgb(argb);
		internal static Color Invoke(int argb) => Color.FromArgb(argb);
	}
	internal static class ControlMinimumSizeSetter
	{
		internal static void SetSize(Control control, Size size) => control.MinimumSize = size;
	}
	internal static class ByteListRemoveAt
	{
		internal static void GetResource(List<byte> list, int index) => list.RemoveAt(index);
	}
	internal static class ByteListToArray
	{
		internal static byte[] GetResource(List<byte> list) => list.ToArray();
	}
	internal static class DateTimeDayOfYearGetter
	{
		internal static int GetValue(DateTime date) => date.DayOfYear;
	}
	internal static class IntToStringWithFormat
	{
		internal static string Format(ref int value, string format) => value.ToString(format);
	}
	internal static class TimeSpanToStringWithFormat
	{
		internal static string Format(ref TimeSpan value, string format) => value.ToString(format);
	}
	internal static class HttpUtilityUrlEncode
	{
		internal static string GetResource(string text, System.Text.Encoding encoding) => System.Web.HttpUtility.UrlEncode(text, encoding);
	}
	internal static class StringFormatOneArg
	{
		internal static string Format(string format, object arg0) => string.Format(format, arg0);
	}
	internal static class ProductInfoDeviceFlagsGetter
	{
		internal static DEVICE_FLAGS GetDeviceFlags(ProductInfo info) => info.DeviceFlags;
		internal static DEVICE_FLAGS GetFlags(ProductInfo info) => info.DeviceFlags;
	}
	internal static class ProductInfoDeviceFlagsSetter
	{
		internal static void SetFlags(ProductInfo info, DEVICE_FLAGS flags) => info.DeviceFlags = flags;
	}
	internal static class ThreadCurrentUICultureSetter
	{
		internal static void Apply(System.Threading.Thread thread, System.Globalization.CultureInfo culture) => thread.CurrentUICulture = culture;
		internal static void Invoke(System.Threading.Thread thread, System.Globalization.CultureInfo culture) => thread.CurrentUICulture = culture;
	}
	internal static class FontFromFamilySize
	{
		internal static Font CreateFont(string familyName, float emSize) => new Font(familyName, emSize);
	}
	internal static class BackgroundWorkerDoWorkSubscribe
	{
		internal static void Invoke(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventHandler handler) => worker.DoWork += handler;
	}
	internal static class BackgroundWorkerRunAsync
	{
		internal static void Invoke(System.ComponentModel.BackgroundWorker worker) => worker.RunWorkerAsync();
	}
	internal static class GridCellElementMarginSetter
	{
		internal static void SetPadding(GridCellElement cell, Padding padding) => cell.Margin = padding;
	}
	internal static class ProductListEnumeratorMoveNext
	{
		internal static bool Invoke(ref List<InterfaceProduct>.Enumerator enumerator) => enumerator.MoveNext();
	}
	internal static class ControlLeftGetter
	{
		internal static int ReadLeft(Control control) => control.Left;
	}
	internal static class ExportMailAttachCsvGetter
	{
		internal static bool Invoke(ExportImport exportImport) => exportImport.MailAttachCSV;
	}
	internal static class ExportMailAttachPdfGetter
	{
		internal static bool Invoke(ExportImport exportImport) => exportImport.MailAttachPDF;
	}
	internal static class ExportMailAttachTextGetter
	{
		internal static bool Invoke(ExportImport exportImport) => exportImport.MailAttachText;
	}
	internal static class ExportMailAttachHtmlGetter
	{
		internal static bool Invoke(ExportImport exportImport) => exportImport.MailAttachHtml;
	}
	internal static class ExportMailAttachMacGetter
	{
		internal static bool Invoke(ExportImport exportImport) => exportImport.MailAttachMac;
	}
	internal static class AutomationEmailCsvGetter
	{
		internal static bool Invoke(Automation automation) => automation.EmailCSVFile;
	}
	internal static class AutomationFtpCsvGetter
	{
		internal static bool Invoke(Automation automation) => automation.FTPCSVFile;
	}
	internal static class AutomationEmailPdfGetter
	{
		internal static bool Invoke(Automation automation) => automation.EmailPDFFile;
	}
	internal static class AutomationFtpPdfGetter
	{
		internal static bool Invoke(Automation automation) => automation.FTPPDFFile;
	}
	internal static class AutomationEmailTextGetter
	{
		internal static bool Invoke(Automation automation) => automation.EmailTextFile;
	}
	internal static class AutomationFtpTextGetter
	{
		internal static bool Invoke(Automation automation) => automation.FTPTextFile;
	}
	internal static class AutomationEmailHtmlGetter
	{
		internal static bool Invoke(Automation automation) => automation.EmailHtmlFile;
	}
	internal static class AutomationFtpHtmlGetter
	{
		internal static bool Invoke(Automation automation) => automation.FTPHtmlFile;
	}
	internal static class AutomationEmailMacGetter
	{
		internal static bool Invoke(Automation automation) => automation.EmailMacFile;
	}
	internal static class AutomationFtpMacGetter
	{
		internal static bool Invoke(Automation automation) => automation.FTPMacFile;
	}
}
