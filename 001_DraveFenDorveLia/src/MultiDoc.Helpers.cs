// MultiDoc members its partials call that nobody wrote, written from their callers: the multi chart shows each file's readings as one series.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.Reporting;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MultiDoc
    {
        // The chart file's kind and page tab side (DocumentMulti's in the first commit's calls); grading files are not opened here.
        private LTClassLibrary.LTCLASS_TYPE dravefen_type;
        private StripViewAlignment docmulti_tabalignment = StripViewAlignment.Top;
        private string GradeGraphFileName = "";
        private Control GradeInputTextBoxControl;

        private static class Tools
        {
            /// <summary>Up to this many statistics rows the report shows them all (one row for each chart colour).</summary>
            internal const int maxCondensedReport = 8;
        }

        /// <summary>The shortest log interval of the files, in milliseconds (the time axis' tick).</summary>
        private double Interval => Math.Max(1, Documents.Count == 0 ? 60 : Documents.Min(d => (double)d.ProductInfo.LogInterval)) * 1000;

        /// <summary>One time label for every 100 pixels of the chart.</summary>
        private static int GetLabelCount(Control Panel) => Panel.Width / 100;

        private void Change3rdPartyColors() => MultiChartView.BackColor = BackColor;

        /// <summary>
        /// Puts each file's readings into the shared multi chart tables (MainForm.MultiProducts row n, MultiReadings table n),
        /// lists the loggers shown by serial number, then draws the chart.
        /// </summary>
        private void DocIntialize()
        {
            DataTable products = MainForm.MultiProducts;
            if (products.Columns.Count == 0)
            {
                foreach (string c in new[] { "SerialNo" }) products.Columns.Add(c, typeof(string));
                foreach (string c in new[] { "RH", "TC", "LowerC", "UpperC", "LowerF", "UpperF", "LowerRH", "UpperRH" }) products.Columns.Add(c, typeof(double));
                products.Columns.Add("DeviceType", typeof(DEVICE_TYPE));
                products.Columns.Add("StartPt", typeof(int));
            }
            DisplayedDocuments.Clear();
            foreach (Document doc in Documents)
            {
                ProductInfo info = doc.ProductInfo;
                DisplayedDocuments.Add(info.SerialNumber);
                ProductSensor temp = info.Sensors[0], rh = info.Sensors.Count > 1 ? info.Sensors[1] : null;
                products.Rows.Add(info.SerialNumber, rh == null ? 0 : rh.UpperRated, 10.0, temp.LowerAlert, temp.UpperAlert, temp.LowerAlert * 9 / 5 + 32, temp.UpperAlert * 9 / 5 + 32,
                    rh == null ? 0 : rh.LowerAlert, rh == null ? 100 : rh.UpperAlert, info.DeviceType, (int)info.NumPrestartReadings);
                DataTable readings = MainForm.MultiReadings.Tables.Add();
                readings.Columns.Add("ReadingTime", typeof(DateTime));
                readings.Columns.Add(Colum.Temperature.RdrCol, typeof(double));
                readings.Columns.Add(Colum.Humidity.RdrCol, typeof(double));
                readings.Columns.Add("ReadRecordInfo", typeof(READING_ATTRIBUTES));
                readings.Columns.Add(Colum.DataLocation.RdrCol, typeof(int));
                readings.Columns.Add(Colum.DataCount.RdrCol, typeof(int));
                readings.Columns.Add(Colum.HighA.RdrCol, typeof(decimal));
                readings.Columns.Add(Colum.LowA.RdrCol, typeof(decimal));
                readings.Columns.Add("Comment", typeof(string));
                foreach (DataRow r in doc.Readings.Rows)
                    readings.Rows.Add(r["Timestamp"], r["Reading1"], r["Reading2"], r["READING_ATTRIBUTE"], readings.Rows.Count, readings.Rows.Count + 1,
                        (decimal)temp.UpperAlert, (decimal)temp.LowerAlert, r["Comment"]);
            }
            DisplayGraphs();
        }

        /// <summary>Draws one series for each shown logger from the multi chart tables.</summary>
        internal void DisplayGraphs()
        {
            MultiChartView.Series.Clear();
            for (int row = 0; row < MainForm.MultiReadings.Tables.Count && row < MainForm.MultiProducts.Rows.Count; row++)
            {
                string serial = (string)MainForm.MultiProducts.Rows[row]["SerialNo"];
                if (!DisplayedDocuments.Contains(serial) || MultiChartView.Series.IndexOf(serial) >= 0) continue;
                Series series = MultiChartView.Series.Add(serial);
                series.ChartType = SeriesChartType.FastLine;
                series.XValueType = ChartValueType.DateTime;
                foreach (DataRow r in MainForm.MultiReadings.Tables[row].Rows)
                    series.Points.AddXY((DateTime)r["ReadingTime"], (double)r[Colum.Temperature.RdrCol]);
            }
            SetGraphFormatting();
        }

        /// <summary>The data page's grid, emptied by Initialize until FormatMultiChartData fills it.</summary>

        private void InitializeSingleSelectDataGridView()
        {
            LoggerDataGrid.MultiSelect = false;
            LoggerDataGrid.ReadOnly = true;
        }

        /// <summary>The chart's command panel shows the current chart options.</summary>
        private void initChartPanel(RadCollapsiblePanel Panel, bool Omni, bool UsbLog) => DisplayChartOptions();

        /// <summary>The report is built from the chart when its tab is opened.</summary>
        private void Initiate_MultiSelect_Report(Chart Chart) => reportneedsrefresh = true;

        private void SetGraphFormatting()
        {
            MultiChartView.ChartAreas[0].AxisX.LabelStyle.Format = GraphOptions.DateFormat + " " + GraphOptions.TimeFormat;
            MultiChartView.Legends[0].Enabled = showchartlegend;
            MultiChartView.Invalidate();
        }

        /// <summary>Fills the data tab with the shown loggers' readings; the columns are fitted the first time.</summary>
        private void FormatMultiChartData(bool Full = true)
        {
            LoggerDataGrid.DataSource = GetDataGridTable(ChartRangeSelect.SelectedIndex);
            if (Full) LoggerDataGrid.BestFitColumns();
        }

        /// <summary>Shows the text as the chart's subtitle; null shows the current one again.</summary>
        private void AddSubtitleToPlot(string Text)
        {
            if (Text != null) subtitle = Text;
            MultiChartView.Titles.Clear();
            if (subtitle.Length > 0) MultiChartView.Titles.Add(subtitle);
        }

        /// <summary>Places a note of an older file format on the chart at its time and value.</summary>
        private void AddPlaceMark(OldAnnotation Annotation)
        {
            ChartArea area = MultiChartView.ChartAreas[0];
            MultiChartView.Annotations.Add(new CalloutAnnotation
            {
                AxisX = area.AxisX, AxisY = area.AxisY, AnchorX = Annotation.XTime.ToOADate(), AnchorY = Annotation.YValue,
                Text = Annotation.Text, ClipToChartArea = area.Name, BackColor = Color.PapayaWhip, LineColor = Color.Maroon
            });
        }

        /// <summary>Grading files are not opened here, so GradeGraphFileName stays empty and this is not reached.</summary>
        private void GetGradeInfo(object Sender, bool Open) { }

        private void ChartControl_MouseEnter(object Sender, EventArgs e)
        {
            if (LTAnalyzerCommon.Returns.ChartActiveValue() && ContainsFocus && !MultiChartView.Focused) MultiChartView.Focus();
        }

        private void ChartControl_MouseLeave(object Sender, EventArgs e)
        {
            if (LTAnalyzerCommon.Returns.ChartActiveValue() && MultiChartView.Focused) MultiChartView.Parent.Focus();
        }

        /// <summary>The report's data: the shown loggers' readings with the chart's picture.</summary>
        internal ReportData AdjustedReportDataSource
        {
            get
            {
                using (var stream = new System.IO.MemoryStream())
                {
                    MultiChartView.SaveImage(stream, ChartImageFormat.Png);
                    return MainForm.PrintRecordsToStringMulti(MainForm.MultiProducts, Image.FromStream(stream), DisplayedDocuments, this.GetSensorIndexes(),
                        this.GetDateFormatMulti(this, true, true), false, statstable);
                }
            }
        }

        /// <summary>Builds the multi chart report from the data and shows it in the viewer, or prints it.</summary>
        internal void CreateMultiReport(ref ReportViewer View, bool Print, bool NoResize, ReportData Data)
        {
            MultiReport report = new MultiReport { data = Data, DataSource = Data };
            report.SetPaperSize();
            report.EventsLegendText.Value = pdfLegend;
            report.LoggerChartImage.Value = Data.ChartImage;
            if (!NoResize) ReportAdjustSize(report);
            InstanceReportSource source = new InstanceReportSource { ReportDocument = report };
            if (Print) new Telerik.Reporting.Processing.ReportProcessor().PrintReport(source, null);
            View.ReportSource = source;
            View.RefreshReport();
            reportneedsrefresh = false;
        }
    }

    internal static class MultiChartNames
    {
        internal static void Initialize(this RadGridView Grid) => Grid.DataSource = null;

        extension(Annotation Annotation)
        {
            internal bool IsMultiline { get => (Annotation as TextAnnotation)?.IsMultiline ?? false; set { if (Annotation is TextAnnotation text) text.IsMultiline = value; } }
            internal bool IsTextAutoFit { get => Annotation.IsSizeAlwaysRelative; set => Annotation.IsSizeAlwaysRelative = value; }
        }
    }

    internal static class LTClassLibrary
    {
        internal enum LTCLASS_TYPE { LTCLASS_STANDARD, LTCLASS_OMNI }
    }

    /// <summary>Options of the grading and USB log tools the multi chart asks about; neither is part of this program.</summary>
    internal static class GlobalOptions
    {
        internal static string USBLogVersion = "";
        internal static bool ReflightGradingOpen;
    }

    public partial class ChartOptions
    {
        /// <summary>Target bands on the chart (sorts the multi chart's table by data location).</summary>
        public bool TargetBands;
        internal bool BallTargetBands() => TargetBands;
    }

    internal static class DEVICE_TYPE_MultiNames
    {
        extension(DEVICE_TYPE)
        {
            public static DEVICE_TYPE SINGLE_USE => (DEVICE_TYPE)1301;
        }
    }

    /// <summary>Export's text of a multi chart's grid (005 cannot name 001's and Telerik's types).</summary>
    internal static class ExportMultiDoc
    {
        extension(Export)
        {
            internal static string GetData(MultiDoc Document, RadGridView Grid)
            {
                DataGridView grid = Grid;
                StringBuilder text = new StringBuilder();
                text.AppendLine(string.Join("\t", grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText)));
                foreach (DataGridViewRow row in grid.Rows)
                    text.AppendLine(string.Join("\t", row.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => Convert.ToString(c.Value))));
                return text.ToString();
            }
        }
    }
}
