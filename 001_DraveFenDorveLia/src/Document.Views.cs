using System;
using System.IO;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // The steps Document(string) calls to build its views, and the chart controls' handlers (the
    // designer's buttons and check boxes, and the chart's right-click menu of AddMenuItems).
    public partial class Document
    {
        /// <summary>Builds the window's controls and reads the file into it.</summary>
        private void CreateDocumentView()
        {
            InitialiseDocument();
            AddMenuItems();
            // The reader follows the file: XML document files, CSV exports, certificate archives;
            // any other file is the logger's own data.
            string extension = Path.GetExtension(DocumentName).ToLower();
            FileType = extension == ".ltf" || extension == ".xml" ? FILE_TYPE.LTF : extension == ".csv" ? FILE_TYPE.CSV : extension == ".tgz" ? FILE_TYPE.TGZ : FILE_TYPE.TLOG;
            if (FileType == FILE_TYPE.CSV || FileType == FILE_TYPE.TGZ)
            {
                // ReloadDocument renames the grid's columns: the grid is filled from the file first.
                LTHandle = FileType == FILE_TYPE.CSV ? SDK.Files.LTFFilesHandler.ReadCSV(DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary, out IsoTagDaySummary, DocumentScale, null, 0)
                    : SDK.Files.LTFFilesHandler.ReadTGZ(DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary, out IsoTagDaySummary, DocumentScale, null, SensorIndex);
                FormatDataGrid(true);
                ReloadDocument();
            }
            LoadDocument(); // reads LTF/TLOG files; for the others it checks LTHandle and sets up the statistics
            if (!HasData) return;
            DisplayChartOptions();
            FormatDataGrid(true);
            LoadStatistics(); // the statistics with the options' ignore settings; DisplayStatistics' range keeps them
            DisplayStatistics();
        }

        /// <summary>Shows the report of the file's readings (Document_Load refreshes it); the report's chart image needs the chart's titles.</summary>
        private void CreateReportViews()
        {
            if (!HasData) return;
            SetChartTitles(LoggerChartView);
            DisplayReport(ref LoggerReportView, true);
        }

        /// <summary>Shows the day summary: its grid and its chart.</summary>
        private void CreateDayView()
        {
            if (!HasData || !ProductInfo.HasDayView()) return; // the ctor hides the day tabs of the others
            DisplayDayStats();
            DrawDayChart();
        }

        private void ChartControlZoomOut_Click(object sender, EventArgs e) => ZoomOut();
        private void ChartControlZoomReadings_Click(object sender, EventArgs e) => ZoomToReadings();
        private void ChartControlZoomPrevious_Click(object sender, EventArgs e) => ZoomPreviousMark();
        private void ChartControlZoomNext_Click(object sender, EventArgs e) => ZoomNextMark();
        private void ChartControlZoomMarks_Click(object sender, EventArgs e) => ZoomInspectionMarks();
        private void ChartControlManualScale_Click(object sender, EventArgs e) => ZoomManual();
        private void ChartControlDefaultSettings_Click(object sender, EventArgs e) => ResetDocumentOptions();
        private void ChartControlAnnotate_Click(object sender, EventArgs e)
        {
            Annotating = !Annotating;
            // Annotating goes through the document's annotations window (closing and leaving the document close it).
            if (Annotating && (annotatewindow == null || annotatewindow.IsDisposed)) annotatewindow = new Annotations(LoggerChartView) { Owner = this };
            if (Annotating) annotatewindow.ShowWindow();
        }

        private void OpenNotesAnnotation(DocumentBase Document) => OpenReportNotes();

        private void ChartControlRealTime_Click(object sender, EventArgs e)
        {
            RealTime = true;
            SetLabelsXAxis();
        }

        private void ChartControlElapsedTime_Click(object sender, EventArgs e)
        {
            RealTime = false;
            SetLabelsXAxis();
        }

        private void ChartControlAnnotations_Click(object sender, EventArgs e)
        {
            ToggleChartOption(ref showannotations);
            foreach (System.Windows.Forms.DataVisualization.Charting.Annotation annotation in LoggerChartView.Annotations)
                annotation.Visible = showannotations;
        }

        private void ChartControlInspectionMarks_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowInspectionMarks);
        private void ChartControlTempMarks_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowTemperature);
        private void ChartControlDownloadMarks_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowDownloadMarks);
        private void ChartControlPauseMarks_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowPause);
        private void ChartControlXGrids_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowXGrid);
        private void ChartControlYGrids_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowYGrid);
        private void ChartControlValidated_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowValidated);
        private void ChartControlAboveAlert_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowHighLimitArea);
        private void ChartControlNonAlert_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowNormalArea);
        private void ChartControlBelowAlert_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.ShowLowLimitArea);
        private void ChartControlAlertRange_Click(object sender, EventArgs e) => ToggleChartOption(ref GraphOptions.AlarmRange);

        /// <summary>Turns a chart option over, shows it on the chart controls and redraws the chart.</summary>
        private void ToggleChartOption(ref bool Option)
        {
            Option = !Option;
            Modified = true;
            DisplayChartOptions();
            ResetChartDisplay();
        }
    }
}
