/*
 * Copies the user's choices from settings grids back into option objects. ChangeChartOptions walks
 * the default chart options grid, identifies each row by its description text and writes that
 * row's Boolean value into the matching flag on InternalConstants.Default.ChartOptions.
 * ChangeSummaryOptions does the same for a summary-statistics grid, but keys rows by a numeric
 * statistic code and writes into a StatisticsSelections passed in by the caller. GetMarkerEnum
 * turns a statistic caption into a numeric code from the same numbering that ChangeSummaryOptions
 * tests. Captions are compared with strings from the InternalConstants.ResM resources, so the
 * matching follows whatever text those resources return for the current UI culture.
 */
#region Using Statements
using System;
using System.ComponentModel;
using System.Management;
using System.Windows.Forms;
using System.Data;

using DraveFen.DorveLia;

using Telerik.WinControls.UI;

#endregion

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Settings form (toolstrip button)
    /// </summary>
    public partial class Settings : RadForm
    {
        #region Private Methods
   
        /// <summary>
        /// Rows are matched against resource strings rather than fixed text, so the Description
        /// column must hold text taken from the same resource entries. A row whose description
        /// matches none of them is skipped, and the option it would set keeps its previous value.
        /// The else-if chain stops at the first match, so each row sets at most one flag.
        /// </summary>
        private void ChangeChartOptions()
        {
            foreach (GridViewDataRowInfo row in DefaultChartOptionsGrid.Rows)
            {
                // The Description and Value columns are looked up by name on every row, so
                // renaming either column breaks this method.
                string Marker = Convert.ToString(row.Cells[DefaultChartOptionsGrid.Columns["Description"].Index].Value);
                if (Marker == InternalConstants.ResM.GetString("TextValues24"))
                {
                    // The Value cell is unboxed straight to bool. A null cell throws
                    // NullReferenceException and a non-Boolean cell throws InvalidCastException,
                    // which ends the loop with earlier rows applied and later rows not applied.
                    InternalConstants.Default.ChartOptions.IsDisplayAlarmLimits = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues25"))//Shade temperature background
                {
                    InternalConstants.Default.ChartOptions.IsDisplayBackgroundColour = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues26"))//Display temperatures as line chart
                {
                    InternalConstants.Default.ChartOptions.IsDisplayLineChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues27"))
                {
                    InternalConstants.Default.ChartOptions.IsDisplayUpperLowerLimits = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues28"))//Plot temperatures as area chart
                {
                    InternalConstants.Default.ChartOptions.IsPlotAreaChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues29"))//Plot temperatures as Bar chart
                {
                    InternalConstants.Default.ChartOptions.IsPlotBarChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues30"))//Plot temperatures as line chart
                {
                    InternalConstants.Default.ChartOptions.IsPlotLineChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues31"))//Plot Humidity
                {
                    InternalConstants.Default.ChartOptions.IsPlotRH = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues32"))//Plot temperatures as scatter chart
                {
                    InternalConstants.Default.ChartOptions.IsPlotScatterChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues33"))//Plot temperatures as Step chart
                {
                    InternalConstants.Default.ChartOptions.IsPlotStepChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues34"))//Plot tempertures as spline chart  
                {
                    InternalConstants.Default.ChartOptions.IsPlotSplineChart = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues35"))//Motion Detection
                {
                    InternalConstants.Default.ChartOptions.IsPlotMotion = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }
                else if (Marker == InternalConstants.ResM.GetString("TextValues36"))//Show High, low and average values  
                {
                    InternalConstants.Default.ChartOptions.IsShowHighLowAvgVals = (bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                    // LimitsReset always takes the opposite of this row's value. For example,
                    // ticking the option sets IsShowHighLowAvgVals to true and LimitsReset to
                    // false, and clearing it does the reverse.
                    MainForm.LimitsReset = !(bool)row.Cells[DefaultChartOptionsGrid.Columns["Value"].Index].Value;
                }

            }
        }
        
        /// <summary>
        /// Updates Selections in place and returns nothing. Grid must have columns named
        /// StatisticName and ShowStatistic, and each ShowStatistic cell must hold a bool for the
        /// same unboxing reason as in ChangeChartOptions.
        /// </summary>
        private void ChangeSummaryOptions(StatisticsSelections Selections,RadGridView Grid)
        {
            foreach (GridViewRowInfo row in Grid.Rows)
            {
                // Convert.ToInt32 accepts a number or a numeric string, and non-numeric text
                // throws FormatException. A null cell converts to 0, so such a row is treated as
                // the high-temperature row.
                int N = Convert.ToInt32(row.Cells[Grid.Columns["StatisticName"].Index].Value);

                // The ifs are separate rather than chained, but N has one value per row, so at
                // most one of them fires. A code outside 0 to 9 changes nothing.
                if (N == 0) //High Temperature
                {
                    Selections.HighTemp = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (1)) // Low Temperature
                {
                    Selections.LowTemp = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (2))
                {
                    Selections.AvgTemp = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (3))
                {
                    Selections.HighRH = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (4))
                {
                    Selections.LowRH = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (5))
                {
                    Selections.AvgRH = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (6))
                {
                    // Codes 6 to 9 set time-related flags rather than high, low or average
                    // readings.
                    Selections.ShowTimeAbove = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (7))
                {
                    Selections.ShowTimeBelow = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (8))
                {
                    Selections.ActualTimeAbove = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

                if (N == (9))
                {
                    Selections.ActualTimeBelow = (bool)row.Cells[Grid.Columns["ShowStatistic"].Index].Value;
                }

            }
        }

        /// <summary>
        /// Captions are compared in a fixed order and the first match wins. For example, text equal
        /// to the TextValues40 resource returns 3, and ChangeSummaryOptions then writes a row with
        /// code 3 into HighRH.
        /// </summary>
        private int GetMarkerEnum(string MarkerText)
        {
            if (MarkerText == InternalConstants.ResM.GetString("TextValues37"))//High Temperature
            {
                return 0;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues38"))//Low Temperature
            {
                return 1;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues39"))//Average Temperature
            {
                return 2;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues40"))//High Humidity
            {
                return 3;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues41"))//Low Humidity
            {
                return 4;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues42"))//Average Humidity
            {
                return 5;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues43"))//Time above Upper Limit
            {
                return 6;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues44"))//Time below Lower Limit
            {
                return 7;
            }
            else if (MarkerText == InternalConstants.ResM.GetString("TextValues45"))//Actual time above Upper Limit
            {
                return 8;
            }
            else
            {
                // Any caption that matches none of the resources gives 14. That value lies outside
                // the 0 to 9 range that ChangeSummaryOptions checks, so a row with this code
                // leaves every selection unchanged.
                return 14;
            }
        }
        #endregion
    }
}
