/*
 * Fills and colours the day grid (LoggerDaysGrid) for three kinds of logger data, and sets up its
 * columns. FormatIsoData, FormatTICData and FormatTRIDData each walk grid rows at a fixed stride
 * from a day start index. For each row they pass the row and a row built by a Helpers formatter to
 * Helpers.DayGridRowAdd. Each then colours fixed statistic rows below with back or fore colours.
 * FormatDayGrid turns on sorting, centres headers, sets the date header text and two column
 * widths, and turns off auto-sizing and the new-row line. ResizeImage scales a bitmap by
 * nearest-neighbour sampling and falls back to LogoImageHolder.LogoImage on any exception.
 */
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using System.Drawing;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// The loop runs from IsoDdlocationDay up to, but not including, IsoDlocationCount in steps
        /// of IsoDayMultiodPattern. For example, a start of 0, a step of 3 and a count of 9 visit
        /// rows 0, 3 and 6. Each visited index goes to IsoDayRowFormat with the shared
        /// IsoTagDaySummary, so the formatter picks the day data by row index itself.
        /// </summary>
        internal void FormatIsoData()
        {
            for (int i = InternalConstants.IsoDdlocationDay; i < InternalConstants.IsoDlocationCount; i += InternalConstants.IsoDayMultiodPattern)
            {
                Helpers.DayGridRowAdd(Helpers.DayGridRowGet(LoggerDaysGrid, i),
                            Helpers.IsoDayRowFormat(i, IsoTagDaySummary, InvokeRequired));
            }

            // The six ISO statistic rows Max to Max5 each get a back colour and a fore colour.
            // Max4 stands out with the orange-brown 212,107,48 background and white text, while
            // the others use beige, white or light blue with black text.
            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax), Color.Beige);
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax), Color.Black);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax1), Color.White);
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax1), Color.Black);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax2), Color.Beige);
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax2), Color.Black);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax3), Color.LightBlue);
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax3), Color.Black);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax4), Color.FromArgb(212, 107, 48));
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax4), Color.White);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax5), Color.LightBlue);
            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.IsoDdlocationMax5), Color.Black);
        }

        /// <summary>
        /// The TIC rows follow the same stride pattern as the ISO rows, but the loop bound is
        /// TicDlocationCount. Besides the row index and TicDaySummary, the formatter also receives
        /// ProductInfo.
        /// </summary>
        internal void FormatTICData()
        {
            for (int i = InternalConstants.TicDdlocationDay; i < InternalConstants.TicDlocationCount; i += InternalConstants.TicDayMultiodPattern)
            {
                Helpers.DayGridRowAdd(Helpers.DayGridRowGet(LoggerDaysGrid, i),
                                                        Helpers.TicDayRowFormat(i, ProductInfo, TicDaySummary, InvokeRequired));
            }

            // TicDdlocationMax becomes a separator row in the grey-blue 165,182,192, the same
            // colour as the TRID separator. The rows after it are then coloured one by one.
            Helpers.DayGridRowDefineSeperator(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax), Color.FromArgb(165, 182, 192));

            // Max1, Max2 and Max10 get the StatisticsGridazure background, Max3 to Max9 get red
            // text, and Max11 gets the LabelColor background. Only one colour is set per row here,
            // so the other colour stays at whatever the grid already uses.
            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax1), StatisticsGridazure);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax2), StatisticsGridazure);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax3), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax4), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax5), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax6), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax7), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax8), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax9), Color.Red);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax10), StatisticsGridazure);
            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TicDdlocationMax11), LabelColor);
        }

        internal void FormatTRIDData()
        {
            // TridDaySummaries is indexed by i / TridDayMultiodPattern, so each step of the
            // pattern moves to the next summary. With a pattern of 3, rows 0, 3 and 6 read
            // summaries 0, 1 and 2. The array needs an entry for every index reached below
            // the TRID separator row TridDdlocationMax, or the indexer throws.
            for (int i = InternalConstants.TridDdlocationDay; i < InternalConstants.TridDdlocationMax; i += InternalConstants.TridDayMultiodPattern)
            {
                Helpers.DayGridRowAdd(Helpers.DayGridRowGet(LoggerDaysGrid, i),
                    Helpers.TridDayRowFormat(i, TridDaySummary.DayStats[i / InternalConstants.TridDayMultiodPattern],
                    InvokeRequired));
            }

            // Unlike the ISO and TIC loops, the TRID loop stops at this separator row rather than
            // at a count. That makes TridDdlocationMax the first row after the day rows.
            Helpers.DayGridRowDefineSeperator(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax), Color.FromArgb(165, 182, 192));

            // The TRID statistic rows repeat a pattern: an azure row, a LabelColor row, then a run
            // of red-text rows. This appears at Max1 to Max4 and Max5 to Max12, and Max13 and
            // Max14 close with azure and LabelColor.
            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax1), StatisticsGridazure);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax2), LabelColor);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax3), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax4), Color.Red);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax5), StatisticsGridazure);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax6), LabelColor);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax7), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax8), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax9), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax10), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax11), Color.Red);

            Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax12), Color.Red);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax13), StatisticsGridazure);

            Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax14), LabelColor);
            // The sign of InternalConstants.WireExcursion decides how row Max15 shows the
            // orange-brown colour. Zero or above colours the background, and a negative value
            // colours the text instead.
            if (InternalConstants.WireExcursion >= 0)
                Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax15), Color.FromArgb(212, 107, 48));
            else
                Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax15), Color.FromArgb(212, 107, 48));

            // BatteryVolts uses the opposite mapping to WireExcursion. Zero or above colours the
            // text of row Max16, and a negative value colours its background.
            if (InternalConstants.BatteryVolts >= 0)
                Helpers.DayGridCellForeColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax16), Color.FromArgb(212, 107, 48));
            else
                Helpers.DayGridCellBackColorSet(Helpers.DayGridRowGet(LoggerDaysGrid, InternalConstants.TridDdlocationMax16), Color.FromArgb(212, 107, 48));
        }

        internal void FormatDayGrid()
        {
            RadGridViewHelper.SetEnableColumnSort(LoggerDaysGrid, true);
            // Every data column gets a centred header before the date column gets its own header
            // text. The width changes below therefore apply on top of this alignment.
            foreach (GridViewDataColumn col in LoggerDaysGrid.Columns)
            {
                ColumnHelper.SetHeaderTextAlignment(col, ContentAlignment.MiddleCenter);
            }

            // Date0ColumnNumber and ValueColumnNumber index Columns directly, so both must be
            // valid column positions or the indexer throws.
            ColumnHelper.SetHeaderText(LoggerDaysGrid.Columns[InternalConstants.Date0ColumnNumber], InternalConstants.ResM.GetString("Date"));
            ColumnHelper.SetWidth(LoggerDaysGrid.Columns[InternalConstants.Date0ColumnNumber], InternalConstants.Date0ColumnWidth);
            ColumnHelper.SetWidth(LoggerDaysGrid.Columns[InternalConstants.ValueColumnNumber], InternalConstants.ValueColumnWidth);
            // Turning auto-size off stops the grid from recomputing the fixed widths set just
            // above.
            GridView.SetAutoSizeColumnsMode(LoggerDaysGrid, GridViewAutoSizeColumnsMode.None);
            GridView.SetAllowAddNewRow(LoggerDaysGrid, false);
        }

        /// <summary>
        /// Draws the whole source stretched into a new bitmap of exactly the requested size, so the
        /// aspect ratio is not kept. Nearest-neighbour sampling copies pixels without blending,
        /// which keeps hard edges when scaling up. The Graphics object is disposed after drawing,
        /// and the new bitmap passes to the caller.
        /// </summary>
        private Bitmap ResizeImage(Bitmap imgToResize, Size size)
        {
            try
            {
                Bitmap b = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
                }
                return b;
            }
            catch
            {
                // Any exception, such as a zero or negative size rejected by the Bitmap
                // constructor, returns the shared LogoImage instead of a new bitmap. A caller that
                // disposes the result in that case would dispose the shared logo.
                return LogoImageHolder.LogoImage;
            }
        }
    }
}
