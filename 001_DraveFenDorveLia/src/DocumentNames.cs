using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Names the document files call and nobody wrote, written from their callers.

    public partial class Document
    {
        /// <summary>The text of the chart's selected annotations (what Copy takes while annotating).</summary>
        private string CopyText => string.Join(Environment.NewLine, LoggerChartView.Annotations.Where(a => a.IsSelected).OfType<TextAnnotation>().Select(a => a.Text));

        /// <summary>Puts a picture of the chart on the clipboard.</summary>
        private void BitmaptoClipboard(Chart Chart, string Name)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Chart.SaveImage(stream, ChartImageFormat.Bmp);
                Clipboard.SetImage(Image.FromStream(stream));
            }
        }

        /// <summary>The document window's menus that AddMenuItem adds to.</summary>
        private enum MenuContainer { File }

        private readonly ToolStripMenuItem ReportPrintItem = new ToolStripMenuItem("Print");

        /// <summary>Adds an item to the window's menu (its main menu strip, when it has one).</summary>
        private void AddMenuItem(MenuContainer Container, ToolStripMenuItem Item) => MainMenuStrip?.Items.Add(Item);

        /// <summary>Back colours of the day summary's statistics and label rows.</summary>
        private static readonly Color StatisticsGridazure = Color.Azure, LabelColor = SystemColors.Control;
    }

    /// <summary>The settings the document's constructor reads: date order, version and the multi document option.</summary>
    internal static class R
    {
        /// <summary>True when the day stands before the month in the culture's short date.</summary>
        internal static bool DateFormatTFront => CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.TrimStart('M', 'y').StartsWith("d", StringComparison.OrdinalIgnoreCase);
        internal static string Version => Application.ProductVersion;
        internal static int MultiDocument;
    }

    internal static class DocumentExtensions
    {
        /// <summary>The date and time a test string names, read with the program's culture.</summary>
        internal static DateTime GetTestDate(this string Text) => DateTime.Parse(Text, InternalConstants.Culture);

        internal static void SetThisThreadCulture(this CultureInfo Culture) => Thread.CurrentThread.CurrentCulture = Culture;

        /// <summary>Gives the window the icon.</summary>
        internal static void Extract(this Icon Icon, Form Window) => Window.Icon = Icon;
    }

    /// <summary>Rows and cell colours of the day summary grid.</summary>
    internal static class Helpers
    {
        internal static GridViewRowInfo DayGridRowGet(RadGridView Grid, int Index) => Grid.Rows[Index];

        // The values of a day summary row (Document.DayGridFormat): the day's date, then its highest and lowest temperature.
        internal static object[] IsoDayRowFormat(int Row, IsoTagDaySummary Summary, bool Invoke) =>
            DayRow(Summary.FirstDay, Summary.DayStats, (Row - InternalConstants.IsoDdlocationDay) / InternalConstants.IsoDayMultiodPattern);

        internal static object[] TicDayRowFormat(int Row, ProductInfo Product, TicDaySummary Summary, bool Invoke) =>
            DayRow(Product.FirstConfig, Summary.DayStats, (Row - InternalConstants.TicDdlocationDay) / InternalConstants.TicDayMultiodPattern);

        internal static object[] TridDayRowFormat(int Row, TridDayStats Day, bool Invoke) => new object[] { Day.PeriodMaxTemp, Day.PeriodMinTemp, Day.DurationAboveUpperAlert, Day.DurationBelowLowerAlert };

        private static object[] DayRow(DateTime First, System.Collections.Generic.List<TicDayStats> Days, int Day) =>
            Day >= 0 && Day < Days.Count ? new object[] { First.AddDays(Day).ToString("d", InternalConstants.Culture), Days[Day].DayMaxTemperature, Days[Day].DayMinTemperature } : new object[0];
        internal static void DayGridCellBackColorSet(GridViewRowInfo Row, Color Color) => Row.DefaultCellStyle.BackColor = Color;
        internal static void DayGridCellForeColorSet(GridViewRowInfo Row, Color Color) => Row.DefaultCellStyle.ForeColor = Color;

        /// <summary>Makes the row a separator line of the colour.</summary>
        internal static void DayGridRowDefineSeperator(GridViewRowInfo Row, Color Color)
        {
            Row.DefaultCellStyle.BackColor = Color;
            Row.Height = 4;
        }

        /// <summary>Writes the values into the row's cells, in order.</summary>
        internal static void DayGridRowAdd(GridViewRowInfo Row, object[] Values)
        {
            for (int i = 0; i < Values.Length && i < Row.Cells.Count; i++) Row.Cells[i].Value = Values[i];
        }
    }

    /// <summary>A column of the multi chart's data table: its name there and in the readings table it is filled from.</summary>
    internal sealed class Colum
    {
        internal readonly string ColName, RdrCol;
        private Colum(string Name) { ColName = RdrCol = Name; }
        internal static readonly Colum AllFlags = new Colum(nameof(AllFlags));
        internal static readonly Colum DataCount = new Colum(nameof(DataCount));
        internal static readonly Colum DataLocation = new Colum(nameof(DataLocation));
        internal static readonly Colum Date = new Colum(nameof(Date));
        internal static readonly Colum HighA = new Colum(nameof(HighA));
        internal static readonly Colum Humidity = new Colum(nameof(Humidity));
        internal static readonly Colum IsEndDelay = new Colum(nameof(IsEndDelay));
        internal static readonly Colum IsEndLed = new Colum(nameof(IsEndLed));
        internal static readonly Colum IsEndLgg = new Colum(nameof(IsEndLgg));
        internal static readonly Colum IsEndTime = new Colum(nameof(IsEndTime));
        internal static readonly Colum IsHighRH = new Colum(nameof(IsHighRH));
        internal static readonly Colum IsHighTemp = new Colum(nameof(IsHighTemp));
        internal static readonly Colum IsLong = new Colum(nameof(IsLong));
        internal static readonly Colum IsLowRH = new Colum(nameof(IsLowRH));
        internal static readonly Colum IsLowTemp = new Colum(nameof(IsLowTemp));
        internal static readonly Colum IsMKT = new Colum(nameof(IsMKT));
        internal static readonly Colum IsShort = new Colum(nameof(IsShort));
        internal static readonly Colum LowA = new Colum(nameof(LowA));
        internal static readonly Colum NextEvStart = new Colum(nameof(NextEvStart));
        internal static readonly Colum ReadingDate = new Colum(nameof(ReadingDate));
        internal static readonly Colum SN = new Colum("SerialNo");
        internal static readonly Colum Statistics = new Colum(nameof(Statistics));
        internal static readonly Colum SummaryGraph = new Colum(nameof(SummaryGraph));
        internal static readonly Colum Temperature = new Colum(nameof(Temperature));
        internal static readonly Colum Time = new Colum(nameof(Time));
    }

    /// <summary>Sorting, column and row settings of the document grids.</summary>
    internal static class RadGridViewHelper
    {
        internal static void SetEnableColumnSort(RadGridView Grid, bool Enable) => Grid.EnableSorting = Enable;
    }

    internal static class ColumnHelper
    {
        internal static void SetHeaderTextAlignment(GridViewDataColumn Column, ContentAlignment Alignment) => Column.HeaderTextAlignment = Alignment;
        internal static void SetHeaderText(GridViewDataColumn Column, string Text) => Column.HeaderText = Text;
        internal static void SetWidth(GridViewDataColumn Column, int Width) => Column.Width = Width;
    }

    internal static class GridView
    {
        internal static void SetAutoSizeColumnsMode(RadGridView Grid, GridViewAutoSizeColumnsMode Mode) => Grid.AutoSizeColumnsMode = Mode;
        internal static void SetAllowAddNewRow(RadGridView Grid, bool Allow) => Grid.AllowAddNewRow = Allow;
    }

    /// <summary>Reads the values of a document file's XML nodes (Document.LoadDocument).</summary>
    internal static class StringManip
    {
        internal static uint ConvertUInt(string Text) => uint.Parse(Text.Trim(), CultureInfo.InvariantCulture);
        internal static short IntParse(string Text) => short.Parse(Text.Trim(), CultureInfo.InvariantCulture);
        internal static string DecodeTLVVersion(string Text) => Text.Trim();

        /// <summary>A list of byte values written as numbers separated by commas or spaces.</summary>
        internal static System.Collections.Generic.List<byte> GetBytes(string Text) =>
            Text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(b => byte.Parse(b, CultureInfo.InvariantCulture)).ToList();
    }
}
