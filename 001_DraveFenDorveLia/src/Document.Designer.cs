namespace DraveFen.DorveLia
{
    partial class Document
    {
        /// <summary>The document window's controls: chart, data, summary, day and report pages.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DocumentView = new Telerik.WinControls.UI.RadPageView();
            this.DocumentChart = new Telerik.WinControls.UI.RadPageViewPage();
            this.DocumentData = new Telerik.WinControls.UI.RadPageViewPage();
            this.DocumentSummary = new Telerik.WinControls.UI.RadPageViewPage();
            this.DocumentDay = new Telerik.WinControls.UI.RadPageViewPage();
            this.DocumentDayChart = new Telerik.WinControls.UI.RadPageViewPage();
            this.DocumentReport = new Telerik.WinControls.UI.RadPageViewPage();
            this.ChartAreaPanel = new Telerik.WinControls.UI.RadPanel();
            this.LoggerChartView = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.LoggerChartView2 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DayChartView = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ChartControlsPanel = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.ChartCommands = new Telerik.WinControls.UI.RadCommandBar();
            this.ChartControls = new Telerik.WinControls.UI.CommandBarRowElement();
            this.CommandBarChartControls = new Telerik.WinControls.UI.CommandBarStripElement();
            this.ChartControlZoomOut = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlZoomReadings = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlZoomPrevious = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlZoomNext = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlZoomMarks = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlRealTime = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlElapsedTime = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlManualScale = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlDefaultSettings = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlAnnotate = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlAlertRange = new Telerik.WinControls.UI.CommandBarToggleButton();
            this.ChartControlAnnotations = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlAnnotationsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlInspectionMarks = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlInspectionMarksCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlTempMarks = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlTempMarksCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlDownloadMarks = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlDownloadMarksCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlPauseMarks = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlPauseMarksCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlXGrids = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlXGridsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlYGrids = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlYGridsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlValidated = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlValidatedCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlAboveAlert = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlAboveAlertCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlNonAlert = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlNonAlertCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlBelowAlert = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlBelowAlertCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlsToggle = new Telerik.WinControls.UI.RadButton();
            this.ChartRangeSelect = new Telerik.WinControls.UI.RadDropDownList();
            this.LoggerDataGrid = new Telerik.WinControls.UI.RadGridView();
            this.LoggerStatisticsGrid = new Telerik.WinControls.UI.RadGridView();
            this.LoggerDaysGrid = new Telerik.WinControls.UI.RadGridView();
            this.LoggerReportView = new Telerik.ReportViewer.WinForms.ReportViewer();
            this.CalCertView = new Telerik.ReportViewer.WinForms.ReportViewer();
            this.ReportNotes = new Telerik.WinControls.UI.RadButton();
            this.ShowCertificate = new Telerik.WinControls.UI.RadButton();
            this.CalCertHelp = new System.Windows.Forms.PictureBox();
            this.DocTTControl = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // Charts: the readings chart (a main area and the light sensor's area), a spare chart and the day chart
            // 
            foreach (System.Windows.Forms.DataVisualization.Charting.Chart chart in new[] { this.LoggerChartView, this.LoggerChartView2, this.DayChartView })
            {
                chart.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("ChartArea1"));
                chart.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
                chart.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
                chart.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            this.LoggerChartView.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("Light") { Visible = false });
            this.LoggerChartView.Name = "LoggerChartView";
            this.LoggerChartView.PaletteCustomColors = new System.Drawing.Color[] { System.Drawing.Color.Red, System.Drawing.Color.Blue }; // series colours (Document.ChartMarkers reads them)
            // The chart's mouse and tooltip events are wired by SetChartEvents (InitialiseChart).
            this.LoggerChartView2.Name = "LoggerChartView2";
            this.LoggerChartView2.Visible = false;
            this.DayChartView.Name = "DayChartView";
            // 
            // ChartAreaPanel
            // 
            this.ChartAreaPanel.Controls.Add(this.LoggerChartView);
            this.ChartAreaPanel.Controls.Add(this.LoggerChartView2);
            this.ChartAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartAreaPanel.Name = "ChartAreaPanel";
            // 
            // CommandBarChartControls: the chart's buttons and the check boxes of what it shows
            // 
            this.ChartControlZoomOut.Name = "ChartControlZoomOut";
            this.ChartControlZoomOut.Text = "Zoom out";
            this.ChartControlZoomOut.Click += new System.EventHandler(this.ChartControlZoomOut_Click);
            this.ChartControlZoomReadings.Name = "ChartControlZoomReadings";
            this.ChartControlZoomReadings.Text = "Zoom to readings";
            this.ChartControlZoomReadings.Click += new System.EventHandler(this.ChartControlZoomReadings_Click);
            this.ChartControlZoomPrevious.Name = "ChartControlZoomPrevious";
            this.ChartControlZoomPrevious.Text = "Previous mark";
            this.ChartControlZoomPrevious.Click += new System.EventHandler(this.ChartControlZoomPrevious_Click);
            this.ChartControlZoomNext.Name = "ChartControlZoomNext";
            this.ChartControlZoomNext.Text = "Next mark";
            this.ChartControlZoomNext.Click += new System.EventHandler(this.ChartControlZoomNext_Click);
            this.ChartControlZoomMarks.Name = "ChartControlZoomMarks";
            this.ChartControlZoomMarks.Text = "Zoom to marks";
            this.ChartControlZoomMarks.Click += new System.EventHandler(this.ChartControlZoomMarks_Click);
            this.ChartControlRealTime.Name = "ChartControlRealTime";
            this.ChartControlRealTime.Text = "Real time";
            this.ChartControlRealTime.Click += new System.EventHandler(this.ChartControlRealTime_Click);
            this.ChartControlElapsedTime.Name = "ChartControlElapsedTime";
            this.ChartControlElapsedTime.Text = "Elapsed time";
            this.ChartControlElapsedTime.Click += new System.EventHandler(this.ChartControlElapsedTime_Click);
            this.ChartControlManualScale.Name = "ChartControlManualScale";
            this.ChartControlManualScale.Text = "Manual scale";
            this.ChartControlManualScale.Click += new System.EventHandler(this.ChartControlManualScale_Click);
            this.ChartControlDefaultSettings.Name = "ChartControlDefaultSettings";
            this.ChartControlDefaultSettings.Text = "Default settings";
            this.ChartControlDefaultSettings.Click += new System.EventHandler(this.ChartControlDefaultSettings_Click);
            this.ChartControlAnnotate.Name = "ChartControlAnnotate";
            this.ChartControlAnnotate.Text = "Annotate";
            this.ChartControlAnnotate.Click += new System.EventHandler(this.ChartControlAnnotate_Click);
            this.ChartControlAlertRange.Name = "ChartControlAlertRange";
            this.ChartControlAlertRange.Text = "Alert range";
            this.ChartControlAlertRange.Click += new System.EventHandler(this.ChartControlAlertRange_Click);
            this.ChartControlAnnotationsCheck.Name = "ChartControlAnnotationsCheck";
            this.ChartControlAnnotationsCheck.Text = "Annotations";
            this.ChartControlAnnotationsCheck.Click += new System.EventHandler(this.ChartControlAnnotations_Click);
            this.ChartControlAnnotations.Name = "ChartControlAnnotations";
            this.ChartControlAnnotations.HostedControl = this.ChartControlAnnotationsCheck;
            this.ChartControlInspectionMarksCheck.Name = "ChartControlInspectionMarksCheck";
            this.ChartControlInspectionMarksCheck.Text = "Inspection marks";
            this.ChartControlInspectionMarksCheck.Click += new System.EventHandler(this.ChartControlInspectionMarks_Click);
            this.ChartControlInspectionMarks.Name = "ChartControlInspectionMarks";
            this.ChartControlInspectionMarks.HostedControl = this.ChartControlInspectionMarksCheck;
            this.ChartControlTempMarksCheck.Name = "ChartControlTempMarksCheck";
            this.ChartControlTempMarksCheck.Text = "Temperature marks";
            this.ChartControlTempMarksCheck.Click += new System.EventHandler(this.ChartControlTempMarks_Click);
            this.ChartControlTempMarks.Name = "ChartControlTempMarks";
            this.ChartControlTempMarks.HostedControl = this.ChartControlTempMarksCheck;
            this.ChartControlDownloadMarksCheck.Name = "ChartControlDownloadMarksCheck";
            this.ChartControlDownloadMarksCheck.Text = "Download marks";
            this.ChartControlDownloadMarksCheck.Click += new System.EventHandler(this.ChartControlDownloadMarks_Click);
            this.ChartControlDownloadMarks.Name = "ChartControlDownloadMarks";
            this.ChartControlDownloadMarks.HostedControl = this.ChartControlDownloadMarksCheck;
            this.ChartControlPauseMarksCheck.Name = "ChartControlPauseMarksCheck";
            this.ChartControlPauseMarksCheck.Text = "Pause marks";
            this.ChartControlPauseMarksCheck.Click += new System.EventHandler(this.ChartControlPauseMarks_Click);
            this.ChartControlPauseMarks.Name = "ChartControlPauseMarks";
            this.ChartControlPauseMarks.HostedControl = this.ChartControlPauseMarksCheck;
            this.ChartControlXGridsCheck.Name = "ChartControlXGridsCheck";
            this.ChartControlXGridsCheck.Text = "X grid lines";
            this.ChartControlXGridsCheck.Click += new System.EventHandler(this.ChartControlXGrids_Click);
            this.ChartControlXGrids.Name = "ChartControlXGrids";
            this.ChartControlXGrids.HostedControl = this.ChartControlXGridsCheck;
            this.ChartControlYGridsCheck.Name = "ChartControlYGridsCheck";
            this.ChartControlYGridsCheck.Text = "Y grid lines";
            this.ChartControlYGridsCheck.Click += new System.EventHandler(this.ChartControlYGrids_Click);
            this.ChartControlYGrids.Name = "ChartControlYGrids";
            this.ChartControlYGrids.HostedControl = this.ChartControlYGridsCheck;
            this.ChartControlValidatedCheck.Name = "ChartControlValidatedCheck";
            this.ChartControlValidatedCheck.Text = "Validated";
            this.ChartControlValidatedCheck.Click += new System.EventHandler(this.ChartControlValidated_Click);
            this.ChartControlValidated.Name = "ChartControlValidated";
            this.ChartControlValidated.HostedControl = this.ChartControlValidatedCheck;
            this.ChartControlAboveAlertCheck.Name = "ChartControlAboveAlertCheck";
            this.ChartControlAboveAlertCheck.Text = "Above alert";
            this.ChartControlAboveAlertCheck.Click += new System.EventHandler(this.ChartControlAboveAlert_Click);
            this.ChartControlAboveAlert.Name = "ChartControlAboveAlert";
            this.ChartControlAboveAlert.HostedControl = this.ChartControlAboveAlertCheck;
            this.ChartControlNonAlertCheck.Name = "ChartControlNonAlertCheck";
            this.ChartControlNonAlertCheck.Text = "Within alert";
            this.ChartControlNonAlertCheck.Click += new System.EventHandler(this.ChartControlNonAlert_Click);
            this.ChartControlNonAlert.Name = "ChartControlNonAlert";
            this.ChartControlNonAlert.HostedControl = this.ChartControlNonAlertCheck;
            this.ChartControlBelowAlertCheck.Name = "ChartControlBelowAlertCheck";
            this.ChartControlBelowAlertCheck.Text = "Below alert";
            this.ChartControlBelowAlertCheck.Click += new System.EventHandler(this.ChartControlBelowAlert_Click);
            this.ChartControlBelowAlert.Name = "ChartControlBelowAlert";
            this.ChartControlBelowAlert.HostedControl = this.ChartControlBelowAlertCheck;
            this.CommandBarChartControls.Name = "CommandBarChartControls";
            this.CommandBarChartControls.Items.AddRange(new Telerik.WinControls.UI.RadCommandBarBaseItem[] {
            this.ChartControlZoomOut,
            this.ChartControlZoomReadings,
            this.ChartControlZoomPrevious,
            this.ChartControlZoomNext,
            this.ChartControlZoomMarks,
            this.ChartControlRealTime,
            this.ChartControlElapsedTime,
            this.ChartControlManualScale,
            this.ChartControlDefaultSettings,
            this.ChartControlAnnotate,
            this.ChartControlAlertRange,
            this.ChartControlAnnotations,
            this.ChartControlInspectionMarks,
            this.ChartControlTempMarks,
            this.ChartControlDownloadMarks,
            this.ChartControlPauseMarks,
            this.ChartControlXGrids,
            this.ChartControlYGrids,
            this.ChartControlValidated,
            this.ChartControlAboveAlert,
            this.ChartControlNonAlert,
            this.ChartControlBelowAlert});
            this.ChartControls.Strips.AddRange(new Telerik.WinControls.UI.CommandBarStripElement[] { this.CommandBarChartControls });
            this.ChartCommands.Rows.AddRange(new Telerik.WinControls.UI.CommandBarRowElement[] { this.ChartControls });
            this.ChartCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartCommands.Name = "ChartCommands";
            // 
            // ChartControlsPanel
            // 
            this.ChartControlsPanel.Controls.Add(this.ChartCommands);
            this.ChartControlsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.ChartControlsPanel.Name = "ChartControlsPanel";
            this.ChartControlsPanel.Width = 180;
            // 
            // ChartControlsToggle
            // 
            this.ChartControlsToggle.Dock = System.Windows.Forms.DockStyle.Right;
            this.ChartControlsToggle.Name = "ChartControlsToggle";
            this.ChartControlsToggle.Width = 16;
            this.ChartControlsToggle.Click += new System.EventHandler(this.ChartControlsToggle_Click);
            // 
            // DocumentChart
            // 
            this.DocumentChart.Controls.Add(this.ChartAreaPanel);
            this.DocumentChart.Controls.Add(this.ChartControlsToggle);
            this.DocumentChart.Controls.Add(this.ChartControlsPanel);
            this.DocumentChart.Name = "DocumentChart";
            this.DocumentChart.Text = "Chart";
            // 
            // LoggerDataGrid
            // 
            this.LoggerDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerDataGrid.Name = "LoggerDataGrid";
            this.DocumentData.Controls.Add(this.LoggerDataGrid);
            this.DocumentData.Name = "DocumentData";
            this.DocumentData.Text = "Data";
            // 
            // LoggerStatisticsGrid
            // 
            this.LoggerStatisticsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerStatisticsGrid.Name = "LoggerStatisticsGrid";
            this.DocumentSummary.Controls.Add(this.LoggerStatisticsGrid);
            this.DocumentSummary.Name = "DocumentSummary";
            this.DocumentSummary.Text = "Summary";
            // 
            // LoggerDaysGrid
            // 
            this.LoggerDaysGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerDaysGrid.Name = "LoggerDaysGrid";
            this.DocumentDay.Controls.Add(this.LoggerDaysGrid);
            this.DocumentDay.Name = "DocumentDay";
            this.DocumentDay.Text = "Days";
            this.LoggerDataGrid.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.LoggerDataGrid_CellBeginEdit);
            this.LoggerDataGrid.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.LoggerDataGrid_CellValueChanged);
            this.LoggerDataGrid.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.RowFormatting);
            this.LoggerDaysGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.LoggerDaysGrid_CellFormatting);
            this.DocumentDayChart.Controls.Add(this.DayChartView);
            this.DocumentDayChart.Name = "DocumentDayChart";
            this.DocumentDayChart.Text = "Day chart";
            // 
            // DocumentReport: the report, its notes button, and the calibration certificate
            // 
            this.LoggerReportView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerReportView.Name = "LoggerReportView";
            this.CalCertView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalCertView.Name = "CalCertView";
            this.CalCertView.Visible = false;
            this.ReportNotes.Dock = System.Windows.Forms.DockStyle.Top;
            this.ReportNotes.Name = "ReportNotes";
            this.ReportNotes.Text = "Notes";
            this.ReportNotes.Click += new System.EventHandler(this.ReportNotes_Click);
            this.ShowCertificate.Dock = System.Windows.Forms.DockStyle.Top;
            this.ShowCertificate.Name = "ShowCertificate";
            this.ShowCertificate.Text = "Certificate";
            this.ShowCertificate.Visible = false;
            this.ShowCertificate.Click += new System.EventHandler(this.ShowCertificate_Click);
            this.CalCertHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.CalCertHelp.Name = "CalCertHelp";
            this.CalCertHelp.Height = 16;
            this.CalCertHelp.Visible = false;
            this.CalCertHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.CalCertHelp_MouseClick);
            this.DocumentReport.Controls.Add(this.LoggerReportView);
            this.DocumentReport.Controls.Add(this.CalCertView);
            this.DocumentReport.Controls.Add(this.CalCertHelp);
            this.DocumentReport.Controls.Add(this.ShowCertificate);
            this.DocumentReport.Controls.Add(this.ReportNotes);
            this.DocumentReport.Name = "DocumentReport";
            this.DocumentReport.Text = "Report";
            // 
            // DocumentView
            // 
            this.DocumentView.Pages.Add(this.DocumentChart);
            this.DocumentView.Pages.Add(this.DocumentData);
            this.DocumentView.Pages.Add(this.DocumentSummary);
            this.DocumentView.Pages.Add(this.DocumentDay);
            this.DocumentView.Pages.Add(this.DocumentDayChart);
            this.DocumentView.Pages.Add(this.DocumentReport);
            this.DocumentView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocumentView.Name = "DocumentView";
            this.DocumentView.SelectedPage = this.DocumentChart;
            // 
            // ChartRangeSelect
            // 
            this.ChartRangeSelect.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ChartRangeSelect.Name = "ChartRangeSelect";
            this.ChartRangeSelect.Width = 120;
            this.ChartRangeSelect.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.ChartRangeSelect_SelectedIndexChanged);
            // 
            // Document
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.ChartRangeSelect);
            this.Controls.Add(this.DocumentView);
            this.Name = "Document";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Document_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Document_FormClosed);
            this.Leave += new System.EventHandler(this.Document_Leave);
            this.ResizeBegin += new System.EventHandler(this.Document_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Document_ResizeEnd);
            this.ResumeLayout(false);
        }
    }
}
