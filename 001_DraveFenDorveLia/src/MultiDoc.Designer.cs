namespace DraveFen.DorveLia
{
    partial class MultiDoc
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadPageView MultiChartPageView;
        private Telerik.WinControls.UI.RadPageViewPage MultiChartChart;
        private Telerik.WinControls.UI.RadPageViewPage MultiChartData;
        private Telerik.WinControls.UI.RadPageViewPage MultiChartReport;
        internal System.Windows.Forms.DataVisualization.Charting.Chart MultiChartView;
        private Telerik.WinControls.UI.RadPanel ChartAreaPanel;
        private Telerik.WinControls.UI.RadCollapsiblePanel ChartControlsPanel;
        private Telerik.WinControls.UI.RadCommandBar ChartCommands;
        private Telerik.WinControls.UI.CommandBarRowElement ChartControls;
        private Telerik.WinControls.UI.CommandBarStripElement CommandBarChartControls;
        private Telerik.WinControls.UI.CommandBarButton ChartControlRealTime;
        private Telerik.WinControls.UI.CommandBarButton ChartControlElapsedTime;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlAnnotations;
        private Telerik.WinControls.UI.RadCheckBox ChartControlAnnotationsCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlInspectionMarks;
        private Telerik.WinControls.UI.RadCheckBox ChartControlInspectionMarksCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlDownloadMarks;
        private Telerik.WinControls.UI.RadCheckBox ChartControlDownloadMarksCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlPauseMarks;
        private Telerik.WinControls.UI.RadCheckBox ChartControlPauseMarksCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlXGrids;
        private Telerik.WinControls.UI.RadCheckBox ChartControlXGridsCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlYGrids;
        private Telerik.WinControls.UI.RadCheckBox ChartControlYGridsCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlValidated;
        private Telerik.WinControls.UI.RadCheckBox ChartControlValidatedCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlShowLegend;
        private Telerik.WinControls.UI.RadCheckBox ChartControlShowLegendCheck;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlAlignChartsItem;
        private Telerik.WinControls.UI.RadCheckBox ChartControlAlignCharts;
        private Telerik.WinControls.UI.CommandBarHostItem ChartControlAlertRangeItem;
        private Telerik.WinControls.UI.RadCheckBox ChartControlAlertRange;
        private Telerik.WinControls.UI.RadButton ChartControlsToggle;
        private Telerik.WinControls.UI.RadDropDownList ChartRangeSelect;
        internal Telerik.WinControls.UI.RadGridView LoggerDataGrid;
        private Telerik.ReportViewer.WinForms.ReportViewer MultiLoggerReportView;

        /// <summary>The multi chart window's controls: chart, data and report pages.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MultiChartPageView = new Telerik.WinControls.UI.RadPageView();
            this.MultiChartChart = new Telerik.WinControls.UI.RadPageViewPage();
            this.MultiChartData = new Telerik.WinControls.UI.RadPageViewPage();
            this.MultiChartReport = new Telerik.WinControls.UI.RadPageViewPage();
            this.MultiChartView = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ChartAreaPanel = new Telerik.WinControls.UI.RadPanel();
            this.ChartControlsPanel = new Telerik.WinControls.UI.RadCollapsiblePanel();
            this.ChartCommands = new Telerik.WinControls.UI.RadCommandBar();
            this.ChartControls = new Telerik.WinControls.UI.CommandBarRowElement();
            this.CommandBarChartControls = new Telerik.WinControls.UI.CommandBarStripElement();
            this.ChartControlRealTime = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlElapsedTime = new Telerik.WinControls.UI.CommandBarButton();
            this.ChartControlAnnotations = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlAnnotationsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlInspectionMarks = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlInspectionMarksCheck = new Telerik.WinControls.UI.RadCheckBox();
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
            this.ChartControlShowLegend = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlShowLegendCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlAlignChartsItem = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlAlignCharts = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlAlertRangeItem = new Telerik.WinControls.UI.CommandBarHostItem();
            this.ChartControlAlertRange = new Telerik.WinControls.UI.RadCheckBox();
            this.ChartControlsToggle = new Telerik.WinControls.UI.RadButton();
            this.ChartRangeSelect = new Telerik.WinControls.UI.RadDropDownList();
            this.LoggerDataGrid = new Telerik.WinControls.UI.RadGridView();
            this.MultiLoggerReportView = new Telerik.ReportViewer.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // MultiChartView
            // 
            this.MultiChartView.ChartAreas.Add(new System.Windows.Forms.DataVisualization.Charting.ChartArea("ChartArea1"));
            this.MultiChartView.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend("Legend1"));
            this.MultiChartView.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MultiChartView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MultiChartView.Name = "MultiChartView";
            this.MultiChartView.Customize += new System.EventHandler(this.CustomiseLabels);
            this.ChartAreaPanel.Controls.Add(this.MultiChartView);
            this.ChartAreaPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartAreaPanel.Name = "ChartAreaPanel";
            // 
            // CommandBarChartControls
            // 
            this.ChartControlRealTime.Name = "ChartControlRealTime";
            this.ChartControlRealTime.Text = "Real time";
            this.ChartControlElapsedTime.Name = "ChartControlElapsedTime";
            this.ChartControlElapsedTime.Text = "Elapsed time";
            this.ChartControlAnnotationsCheck.Name = "ChartControlAnnotationsCheck";
            this.ChartControlAnnotationsCheck.Text = "Annotations";
            this.ChartControlAnnotations.Name = "ChartControlAnnotations";
            this.ChartControlAnnotations.HostedControl = this.ChartControlAnnotationsCheck;
            this.ChartControlInspectionMarksCheck.Name = "ChartControlInspectionMarksCheck";
            this.ChartControlInspectionMarksCheck.Text = "Inspection marks";
            this.ChartControlInspectionMarks.Name = "ChartControlInspectionMarks";
            this.ChartControlInspectionMarks.HostedControl = this.ChartControlInspectionMarksCheck;
            this.ChartControlDownloadMarksCheck.Name = "ChartControlDownloadMarksCheck";
            this.ChartControlDownloadMarksCheck.Text = "Download marks";
            this.ChartControlDownloadMarks.Name = "ChartControlDownloadMarks";
            this.ChartControlDownloadMarks.HostedControl = this.ChartControlDownloadMarksCheck;
            this.ChartControlPauseMarksCheck.Name = "ChartControlPauseMarksCheck";
            this.ChartControlPauseMarksCheck.Text = "Pause marks";
            this.ChartControlPauseMarks.Name = "ChartControlPauseMarks";
            this.ChartControlPauseMarks.HostedControl = this.ChartControlPauseMarksCheck;
            this.ChartControlXGridsCheck.Name = "ChartControlXGridsCheck";
            this.ChartControlXGridsCheck.Text = "X grid lines";
            this.ChartControlXGrids.Name = "ChartControlXGrids";
            this.ChartControlXGrids.HostedControl = this.ChartControlXGridsCheck;
            this.ChartControlYGridsCheck.Name = "ChartControlYGridsCheck";
            this.ChartControlYGridsCheck.Text = "Y grid lines";
            this.ChartControlYGrids.Name = "ChartControlYGrids";
            this.ChartControlYGrids.HostedControl = this.ChartControlYGridsCheck;
            this.ChartControlValidatedCheck.Name = "ChartControlValidatedCheck";
            this.ChartControlValidatedCheck.Text = "Validated";
            this.ChartControlValidated.Name = "ChartControlValidated";
            this.ChartControlValidated.HostedControl = this.ChartControlValidatedCheck;
            this.ChartControlShowLegendCheck.Name = "ChartControlShowLegendCheck";
            this.ChartControlShowLegendCheck.Text = "Legend";
            this.ChartControlShowLegend.Name = "ChartControlShowLegend";
            this.ChartControlShowLegend.HostedControl = this.ChartControlShowLegendCheck;
            this.ChartControlAlignCharts.Name = "ChartControlAlignCharts";
            this.ChartControlAlignCharts.Text = "Align charts";
            this.ChartControlAlignChartsItem.Name = "ChartControlAlignChartsItem";
            this.ChartControlAlignChartsItem.HostedControl = this.ChartControlAlignCharts;
            this.ChartControlAlertRange.Name = "ChartControlAlertRange";
            this.ChartControlAlertRange.Text = "Alert range";
            this.ChartControlAlertRangeItem.Name = "ChartControlAlertRangeItem";
            this.ChartControlAlertRangeItem.HostedControl = this.ChartControlAlertRange;
            this.CommandBarChartControls.Name = "CommandBarChartControls";
            this.CommandBarChartControls.Items.AddRange(new Telerik.WinControls.UI.RadCommandBarBaseItem[] {
            this.ChartControlRealTime,
            this.ChartControlElapsedTime,
            this.ChartControlAnnotations,
            this.ChartControlInspectionMarks,
            this.ChartControlDownloadMarks,
            this.ChartControlPauseMarks,
            this.ChartControlXGrids,
            this.ChartControlYGrids,
            this.ChartControlValidated,
            this.ChartControlShowLegend,
            this.ChartControlAlignChartsItem,
            this.ChartControlAlertRangeItem});
            this.ChartControls.Strips.AddRange(new Telerik.WinControls.UI.CommandBarStripElement[] { this.CommandBarChartControls });
            this.ChartCommands.Rows.AddRange(new Telerik.WinControls.UI.CommandBarRowElement[] { this.ChartControls });
            this.ChartCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChartCommands.Name = "ChartCommands";
            this.ChartControlsPanel.Controls.Add(this.ChartCommands);
            this.ChartControlsPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.ChartControlsPanel.Name = "ChartControlsPanel";
            this.ChartControlsPanel.Width = 180;
            this.ChartControlsToggle.Dock = System.Windows.Forms.DockStyle.Right;
            this.ChartControlsToggle.Name = "ChartControlsToggle";
            this.ChartControlsToggle.Width = 16;
            // 
            // Pages
            // 
            this.MultiChartChart.Controls.Add(this.ChartAreaPanel);
            this.MultiChartChart.Controls.Add(this.ChartControlsToggle);
            this.MultiChartChart.Controls.Add(this.ChartControlsPanel);
            this.MultiChartChart.Name = "MultiChartChart";
            this.MultiChartChart.Text = "Chart";
            this.LoggerDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LoggerDataGrid.Name = "LoggerDataGrid";
            this.MultiChartData.Controls.Add(this.LoggerDataGrid);
            this.MultiChartData.Name = "MultiChartData";
            this.MultiChartData.Text = "Data";
            this.MultiLoggerReportView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MultiLoggerReportView.Name = "MultiLoggerReportView";
            this.MultiChartReport.Controls.Add(this.MultiLoggerReportView);
            this.MultiChartReport.Name = "MultiChartReport";
            this.MultiChartReport.Text = "Report";
            this.MultiChartPageView.Pages.Add(this.MultiChartChart);
            this.MultiChartPageView.Pages.Add(this.MultiChartData);
            this.MultiChartPageView.Pages.Add(this.MultiChartReport);
            this.MultiChartPageView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MultiChartPageView.Name = "MultiChartPageView";
            this.MultiChartPageView.SelectedPage = this.MultiChartChart;
            this.MultiChartPageView.SelectedPageChanged += new System.EventHandler(this.MultiDoc_TabChanged);
            this.ChartRangeSelect.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.ChartRangeSelect.Name = "ChartRangeSelect";
            this.ChartRangeSelect.Width = 120;
            // 
            // MultiDoc
            // 
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Controls.Add(this.ChartRangeSelect);
            this.Controls.Add(this.MultiChartPageView);
            this.Name = "MultiDoc";
            this.Load += new System.EventHandler(this.MultiDoc_Load);
            this.Shown += new System.EventHandler(this.MultiDoc_Shown);
            this.ResumeLayout(false);
        }
    }
}
