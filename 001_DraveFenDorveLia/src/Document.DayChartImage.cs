/*
 * Builds the parts of a bundled report: the day chart is exported to a PNG, read back and returned
 * as a bitmap; the chart range selector's index picks the report's statistics period; and the size
 * of the case contents picks the content and header font sizes. GetDayChartImage may change the
 * chart's width, and it sets it back to the saved value after each attempt that gets past the
 * export.
 */
using System.Drawing;
using System.IO;
using System.Threading;
using Telerik.Reporting.Drawing;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        #region Functions

        #region Operation

        #region Document budleing

        #region GetDayChartImage
        private Image GetDayChartImage(bool NoResize = false)
        {
            // This small placeholder is returned if no attempt loads an image.
            var Img = new Bitmap(18, 10);
            bool success = false;
            bool dim = false;
            // Counter starts above the limit of 3 checked in the outer catch, so the first
            // exception out of the loop body sets success and the current Img is returned.
            int Counter = 8;
            while (!success)
            {
                try
                {
                    int ChartW = DayChartView.Width;
                    if (!dim)
                    {
                        if (!NoResize)
                        {
                            DayChartView.Width = (int)(DayChartView.Width * 1);
                            DayChartView.Refresh();
                        }
                    }

                    int Tries = 0;
                    string filename = @"\DayShot";
                    // The first successful export sets dim, and the next one sets Tries to 999, so
                    // two successful exports end the loop. Each failed export adds one to Tries,
                    // refreshes the chart and tries again, and the loop gives up after 30
                    // failures.
                    while (Tries < 30)
                    {
                        try
                        {
                            ExportChart(DayChartView, filename + ".png");
                            if (!dim)
                                dim = true;
                            else
                            {
                                Tries = 999;
                            }
                            Thread.Sleep(100);
                        }
                        catch
                        {
                            Tries++;
                            Thread.Sleep(100);
                            DayChartView.Refresh();
                            Thread.Sleep(100);
                        }
                    }

                    try
                    {
                        using (var fs = new FileStream(InternalConstants.RoamingPath + filename + ".png", FileMode.Open, FileAccess.Read))
                        {
                            using (var img = Image.FromStream(fs))
                            {
                                // The image is copied into a new Bitmap because GDI+ needs the
                                // source stream to stay open for as long as an image made by
                                // FromStream exists. The copy lets both the stream and the decoded
                                // image be disposed.
                                Img = new Bitmap(img);
                                success = true;
                            }
                        }
                    }
                    catch
                    {
                        // If this load also throws, the outer catch ends the loop.
                        Img = new Bitmap(InternalConstants.RoamingPath + $@"\DayShot.png");
                        success = true;             // ignore on purpose
                    }
                    DayChartView.Width = ChartW;
                    DayChartView.Refresh();
                }
                catch
                {
                    Thread.Sleep(100);
                    ++Counter;
                    dim = true;
                    if (Counter > 3)                           // Infinite loop
                        success = true;
                }
            }

            return Img;
        }
        #endregion

        #region GetStatsType
        private void GetStatsType(iS0TagReport Report)
        {
            // Indexes 0, 1 and 2 map to all time, last year and last 30 days. Any other index
            // leaves the report's statistics type unchanged.
            if (ChartRangeSelect.SelectedIndex == 0)
            {
                Report.SetContentStatsType(this.ProductInfo, STATISTICS_TYPE.ALL_TIME, this.DocumentScale);
            }

            if (ChartRangeSelect.SelectedIndex == 1)
            {
                Report.SetContentStatsType(this.ProductInfo, STATISTICS_TYPE.LAST_YEAR, this.DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == 2)
            {
                Report.SetContentStatsType(this.ProductInfo, STATISTICS_TYPE.LAST_30DAYS, this.DocumentScale);
            }
        }
        #endregion

        #region ReportAdjustFont
        private void ReportAdjustFont(iS0TagReport Report)
        {
            Unit cWidth;
            var cSize = Report.CaseContents.Size;
            cWidth = cSize.Width;
            // When the contents sit directly in a report section, the height is measured instead
            // of the width.
            if (Report.CaseContents.Parent is Telerik.Reporting.ReportSectionBase)     // Case portrait when exporting .pdf - then subsection is true
            {
                cSize = Report.CaseContents.Size;
                cWidth = cSize.Height;
            }

            contentsize = 9;        // Original
            headersize = 10;        // Original

            // The checks run in order, and each later match overrides the earlier ones. So 150 mm
            // gives content 7 and header 8, while 180 mm keeps 9 and 10.
            if (cWidth < Unit.Mm(175))
            {//17.5cm
                contentsize = 8;
                headersize = 8;
            }
            if (cWidth <= Unit.Mm(160))
            {//16cm
                contentsize = 7;
                headersize = 8;
            }

            if (cWidth <= Unit.Mm(145))
            {//14.5cm
                contentsize = 6;
                headersize = 7;
            }


        }
        #endregion



        #endregion




        #endregion
        #endregion
    }
}
