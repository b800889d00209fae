/*
 * Fills Telerik report header text from the day-summary grid, pushes the current statistics choice
 * and company details into a report, and picks font sizes from the page width. The two
 * options-change handlers take the report from the sender viewer, fill it in, and then refresh
 * LoggerReportView so the new values show. GetStatsType has one overload per report type, and both
 * turn the chart-range selection into a statistics type. ReportAdjustFont writes its results to
 * the contentsize and headersize fields rather than returning them.
 */
#region Namespaces

using System.ComponentModel;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.ReportViewer.WinForms;
using DraveFen.SDK.DraveFenIO;

#endregion

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Definition of the document class
    /// </summary>
    public partial class Document : DocumentBase
    {
        #region Methods

        /// <summary>
        /// Copies each named column's header text from LoggerDaysGrid so that the report's
        /// day-summary headers match the grid. A column name missing from the grid fails at the
        /// lookup.
        /// </summary>
        private void SetDaySummaryHeaders(TICReport Report)
        {
            Report.DayOffSetHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayStartOffset].HeaderText;
            Report.DayMaxHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayMax].HeaderText;
            Report.DayMinHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayMin].HeaderText;
            Report.DayA1TimeHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA1Time].HeaderText;
            Report.DayA1TrigHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA1Trigger].HeaderText;
            Report.DayA2TimeHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA2Time].HeaderText;
            Report.DayA2TrigHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA2Trigger].HeaderText;
            Report.DayA3TimeHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA3Time].HeaderText;
            Report.DayA3TrigHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA3Trigger].HeaderText;
            Report.DayA4TimeHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA4Time].HeaderText;
            Report.DayA4TrigHeader.Value = LoggerDaysGrid.Columns[Properties.Resources.strDayA4Trigger].HeaderText;
        }

        /// <summary>
        /// Handles a viewer options change. Sender must be a ReportViewer whose source is an
        /// InstanceReportSource holding a TICReport, or the casts throw InvalidCastException.
        /// </summary>
        internal void TicReportOptionsChange(object Sender, CancelEventArgs e)
        {
            TICReport Report = (TICReport)(((InstanceReportSource)((ReportViewer)Sender).ReportSource).ReportDocument);
            // Reads the PDF setting again on each options change.
            pdfreport = Properties.Settings.Default.Pdf;
            SetReportCompanyInfo(Report);
            GetStatsType(Report);
            // Headers are copied after the statistics are set, and RefreshReport comes last so
            // that the viewer renders every update.
            SetDaySummaryHeaders(Report);
            TICReport Rep = (TICReport)(((InstanceReportSource)LoggerReportView.ReportSource).ReportDocument);
            LoggerReportView.RefreshReport();
        }

        /// <summary>
        /// Index 0 maps to logged values, 1 to maximum and 2 to minimum. Any other index, such as
        /// -1 when nothing is selected, matches no branch and leaves the report statistics
        /// unchanged.
        /// </summary>
        private void GetStatsType(UHADOReport Report)
        {
            if (ChartRangeSelect.SelectedIndex == 0)
            {                
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_LOGGED, DocumentScale);
            }

            if (ChartRangeSelect.SelectedIndex == 1)
            {
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_MAX, DocumentScale);
            }

            if (ChartRangeSelect.SelectedIndex == 2)
            {
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_MIN, DocumentScale);
            }
        }
        
        /// <summary>
        /// Uses the same index-to-statistics mapping as the UHADOReport overload, applied to a full
        /// report.
        /// </summary>
        private void GetStatsType(FullReportUHado Report)
        {
            if (ChartRangeSelect.SelectedIndex == 0)
            {
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_LOGGED, DocumentScale);
            }

            if (ChartRangeSelect.SelectedIndex == 1)
            {
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_MAX, DocumentScale);
            }

            if (ChartRangeSelect.SelectedIndex == 2)
            {
                SetReportStatistics(Report, ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.INST_MIN, DocumentScale);
            }
        }
        
        /// <summary>
        /// Works like the TIC handler, but uses the single-argument SetReportStatistics, so the
        /// chart-range selection is not consulted here.
        /// </summary>
        internal void UHADOReportOptionsChange(object Sender, CancelEventArgs e)
        {
            UHADOReport Report = (UHADOReport)(((InstanceReportSource)((ReportViewer)Sender).ReportSource).ReportDocument);

            SetReportCompanyInfo(Report);
            SetReportStatistics(Report);

            LoggerReportView.RefreshReport();
        }

        private void ReportAdjustFont(UHADOReport Report)
        {
            // The usable width is the paper width, or the paper height in landscape. For example,
            // 8.27 by 11.69 inch paper in landscape gives 11.69.
            Unit ReportWidth = Report.PageSettings.PaperSize.Width;
            
            if (Report.PageSettings.Landscape)
            {
                ReportWidth = Report.PageSettings.PaperSize.Height;
            }

            contentsize = 7;
            
            headersize = 11;

            // The checks run in sequence, and each narrower threshold overrides the one before.
            // Widths of 8.5 inches keep 7/11, 8.27 gives 6/9, 7.2 gives 5/9 and 6.9 gives 5/7.
            if (ReportWidth <= Unit.Inch(8.27))
            {
                contentsize = 6;
                headersize = 9;
            }

            if (ReportWidth < Unit.Inch(7.5))
            {
                contentsize = 5;
                headersize = 9;
            }

            if (ReportWidth < Unit.Inch(7))
            {
                contentsize = 5;
                headersize = 7;
            }
        }

        #endregion
    }
}
