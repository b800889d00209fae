using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;
using System;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Picks 7, 5 or 2 reading columns from the printable width, then the rows per page.
        /// Margins come from PageSetup, so they must be set before this runs.
        /// </summary>
        void GetColumnsRows(Unit PageFooterHeight, Unit DataHeaderHeight, Unit DataRowHeight)
        {
            leftmargin = this.PageSetup.LeftMargin; 
            rightmargin = this.PageSetup.RightMargin; 
            topmargin = this.PageSetup.TopMargin; 
            bottommargin = this.PageSetup.BottomMargin;
            fullwidth = width - leftmargin - rightmargin;
            fullheight = height - topmargin - bottommargin;
            testdate = new DateTime(2011, 8, 9);//arbitrary date to convert
            // Only the character count of the formatted date matters, at 6 units per character.
            // For example, a 10-character date gives 60.
            datelength = (int)(testdate.ToString(InternalConstants.AppSettings.ChartOptions.DateFormat).Length * 6.00);
            timelength = (int)(testdate.ToString(InternalConstants.AppSettings.ChartOptions.TimeFormat).Length * 6.00);
            
            // Example: date 60 + time 48 + index 10 gives 118, so 7 columns need a width above
            // 827.
            tablesize = (int)10.00 + datelength + timelength;//10 is for the index column letters
            if (fullwidth >((tablesize*7)+1))//+1 To keep a minute border
            {
                columns = 7;
            }
            //full size with stats and values
            else if (fullwidth > (tablesize * 5 + 1))
            {
                columns = 5;
            }
            //small size for 2 value charts
            else
            {
                columns=2;
            }
            if(columns==2)
            {
                rows = 10;
            }
            else
            {
                // Rows that only partly fit are dropped by the int cast.
                rows = (int)((fullheight - (PageFooterHeight + DataHeaderHeight)) / DataRowHeight);//the rows that will fit in the page based on the height
                
                
                // Readings that fill less than two pages switch to 2 columns but keep the measured
                // row count.
                if (Readings.Rows.Count < rows)//if the total number of rows is less than
                {
                    columns = 2;//only have one style - otherwise we will have spaces at end of page
                }
                
                else if (Readings.Rows.Count < rows*2)// if the total rows fill less than two normal pages - use small
                {
                    columns = 2;
                }
                
            }
        }
        /// <summary>
        /// Indexes 0, 1 and 2 select MMKT, KT and HKT. Any other index adds no statistics.
        /// </summary>
        void GetStatsType(FullReport Report)
        {
            if (ChartRangeSelect.SelectedIndex==0)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.MMKT, DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex==1)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.KT, DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == 2)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.HKT, DocumentScale);
            }
        }
        void GetStatsType(FullReportMulti Report)
        {
            if (ChartRangeSelect.SelectedIndex == 0)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.MMKT, DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == 1)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.KT, DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == 2)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, STATISTICS_TYPE.HKT, DocumentScale);
            }
        }
    }
}
