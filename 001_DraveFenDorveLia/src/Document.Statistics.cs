/*
 * Builds, fills and styles the statistics summary grid for a logger document. Master and child
 * grid templates hold unbound data, and a copy menu serves the grid. DisplayStatistics turns the
 * chart's visible X range into sample indices using loginterval. It then either rereads statistics
 * for that index range or updates the existing ones, and always reapplies colouring and turns
 * filtering off throughout the template tree. LoadStatistics hooks cell formatting and then does
 * the first statistics read.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        internal void DisplayStatistics()
        {
            // Indices are axis positions divided by loginterval and truncated toward zero. For
            // example, a view of 30 to 95 with loginterval 10 gives start 3 and end 9.
            uint start = (uint)(LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum / loginterval);
            uint end = (uint)(LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum / loginterval);

            // When both ends fall in the same interval, the statistics step is skipped, but
            // colouring and filtering below still run.
            if (start != end)
            {
                // The range is reread only when it lies wholly beyond the axis maximum or wholly
                // before the axis minimum, both measured in indices; any overlap with the axis
                // takes the update path instead.
                if ((start > (LoggerChartView.ChartAreas[0].AxisX.Maximum / loginterval)) || (end < (LoggerChartView.ChartAreas[0].AxisX.Minimum / loginterval)))
                {
                    Task.ReadStatistics(LTHandle, ref ProductInfo, Utilities.UserOptions(), start, end);
                }
                else
                {
                    Task.UpdateStatistics(this, ref ProductInfo);
                }
            }
            SummaryFormatting.SetColor(this);
            SetupFiltering(LoggerStatisticsGrid.MasterTemplate, false);
        }

        internal string GetDataString()
        {
            return Task.CopyGridView(this, LoggerDataGrid, true);
        }

        internal string GetSummaryString()
        {
            return Task.CopyGridView(this, LoggerStatisticsGrid, true);
        }

        #region Create Explorer Views

        void LoadStatistics()
        {
            LoggerStatisticsGrid.ViewCellFormatting += new CellFormattingEventHandler(LoggerStatisticsGrid_ViewCellFormatting);

            StatisticsOptions opt = Utilities.UserOptions().StatisticsOptions;
            // In sample-count mode with PDF info present, DurationCount becomes Interval / 60 in
            // integer division, but only when Interval exceeds 60. For example, 150 gives 2, while
            // 60 or less leaves it unchanged.
            if (opt.DurationUnits == DurationUnits.Sample_Count && ProductInfo.PDFInfo != null)
            {
                if (ProductInfo.PDFInfo.Interval > 60u)
                {
                    opt.DurationCount = ProductInfo.PDFInfo.Interval / 60u;
                }
            }

            // Reads statistics using the chart's Marked option and the minimum, maximum and
            // average flags from the statistics options.
            Task.ReadStatistics(LTHandle, ref ProductInfo, Utilities.UserOptions(), Utilities.UserOptions().ChartOptions.Marked, opt.Minimum, opt.Maximum, opt.Average, true);
        }

        void LoggerStatisticsGrid_ViewCellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Header row cells are not painted in any view, so column headers stay hidden.
            if ((e.CellElement as GridHeaderRowCellElement) != null)
            {
                e.CellElement.ShouldPaint = false;
            }

            // Cells that host child views get an 8-pixel margin and no page-view border.
            GridDetailViewCellElement child = e.CellElement as GridDetailViewCellElement;
            if (child != null)
            {
                child.Margin = new System.Windows.Forms.Padding(8);
                child.PageViewElement.DrawBorder = false;
            }
        }

        /// <summary>
        /// Builds the child template: a hidden decimal column, a text column, then one text column
        /// per sensor, or exactly two when MultiSensor is set. The template is registered under the
        /// master template. If an exception occurs, it is shown in a message box and the template
        /// is still returned, possibly partly built and not added to the master.
        /// </summary>
        GridViewTemplate SetupChildForUnbound()
        {
            GridViewTemplate template = new GridViewTemplate();
            try
            {
                template.EnableGrouping = false;
                template.ShowSortingIndicators = false;
                template.AllowEditRow = false;
                GridViewDecimalColumn col0 = new GridViewDecimalColumn(Resources.ResourceTemp.LiveStatisticsGraph100);
                col0.IsVisible = false;
                template.Columns.Add(col0);
                GridViewTextBoxColumn col1 = new GridViewTextBoxColumn(Resources.ResourceTemp.LiveStatisticsGraph782);
                col1.FormatString = "";
                template.Columns.Add(col1);
                template.ShowGroupPanel = false;
                int i = ProductInfo.Sensors.Count;
                if (MultiSensor)
                {
                    i = 2;
                }
                for (int idx = 0; idx < i; ++idx)
                {
                    // Each column's header is formatted with its index, so the headers read 0, 1
                    // and so on.
                    GridViewTextBoxColumn col = new GridViewTextBoxColumn(String.Format(Resources.ResourceTemp.LiveStatisticsGraph782, idx));
                    col.FormatString = "";
                    template.Columns.Add(col);
                }

                LoggerStatisticsGrid.MasterTemplate.Templates.Add(template);
                Task.HideUnitsCommentRow(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format(Resources.ResourceTemp.ExceptionErrorMessage53, ex.ToString()));
            }

            return template;
        }

        /// <summary>
        /// Recursively applies the same filtering flag to this template and all its descendants,
        /// depth first.
        /// </summary>
        void SetupFiltering(GridViewTemplate template, bool enableFiltering)
        {
            template.EnableFiltering = enableFiltering;
            for (int i = 0; i < template.Templates.Count; ++i)
            {
                SetupFiltering(template.Templates[i], enableFiltering);
            }
        }

        /// <summary>
        /// Configures the master level: child captions on, columns filling the width, a hidden
        /// decimal column with no decimal places, and one text column.
        /// </summary>
        void SetupMasterForUnbound()
        {
            LoggerStatisticsGrid.MasterTemplate.ShowChildViewCaptions = true;
            LoggerStatisticsGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            GridViewDecimalColumn col0 = new GridViewDecimalColumn(Resources.ResourceTemp.LiveStatisticsGraph100);
            col0.DecimalPlaces = 0;
            col0.IsVisible = false;
            LoggerStatisticsGrid.MasterTemplate.Columns.Add(col0);
            GridViewTextBoxColumn col1 = new GridViewTextBoxColumn(Resources.ResourceTemp.LiveStatisticsGraph782);
            LoggerStatisticsGrid.MasterTemplate.Columns.Add(col1);
        }
        #endregion

        #region Context Menu

        private void SummaryMenuOpening(object sender, Telerik.WinControls.UI.ContextMenuOpeningEventArgs e)
        {
            RadGridView grid = sender as RadGridView;
            if (grid?.CurrentCell != null)
            {
                // Master rows and the new-row placeholder keep the default menu; only existing
                // rows in child views get Copy and Copy all.
                if (grid.CurrentRow.ViewTemplate != grid.MasterTemplate)
                {
                    if ((grid.CurrentCell.RowInfo as GridViewNewRowInfo) == null)
                    {
                        RadMenuItem SummaryCopy = new RadMenuItem();
                        SummaryCopy.Text = InternalConstants.ResM.GetString(Resources.ResourceTemp.StatisticsText8);
                        SummaryCopy.Click += new EventHandler(CopyClick);

                        RadMenuItem SummaryCopyAll = new RadMenuItem();
                        SummaryCopyAll.Text = InternalConstants.ResM.GetString(Resources.ResourceTemp.StatisticsText49);
                        SummaryCopyAll.Click += new EventHandler(CopyAllClick);

                        e.ContextMenu.Items.Clear();
                        e.ContextMenu.Items.Insert(0, SummaryCopy);
                        e.ContextMenu.Items.Insert(1, SummaryCopyAll);
                    }
                }
                // The invoking grid is recorded whenever it has a current cell, even when the menu
                // was left unchanged.
                contextmenuinvoker = grid;
            }
        }

        #endregion

        /// <summary>
        /// Walks down through the first child template at each level and sets caption visibility;
        /// templates other than index 0 are not visited.
        /// </summary>
        private void UpdateChildViewCaptionVisibility(bool visible)
        {
            GridViewTemplate temp = LoggerStatisticsGrid.MasterTemplate;
            while (temp != null)
            {
                temp.ShowChildViewCaptions = visible;
                if (temp.Templates.Count > 0)
                {
                    temp = temp.Templates[0];
                    continue;
                }
                break;
            }
        }
    }
}
