/*
 * Sizes and positions the items of a Telerik report so they fit the printable width of the page.
 * That width comes from the paper size, margins and orientation. Table columns, text boxes, the
 * chart and the notes box are sized from it, and the events and notes blocks are stacked under the
 * chart in a fixed order. The method reads the class fields ReceiverNotes, DocumentName, firstload
 * and ReportLoaded. It records the resulting width in previouswidth and sets reportneedsrefresh
 * when the width changes on a later call.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        #region "Report Format Routines"

        #region "Report - adjust size, alarms, titles, callbacks"
        /// <summary>
        /// Sets every width from one value, printwidth, so a change in paper size, orientation or
        /// margins resizes the whole layout consistently.
        /// </summary>
        internal void ReportAdjustSize(UHADOReport TabReport) 
        {

            Unit pagewidth, leftmargin, rightmargin, printwidth, tripstatsleft;
            PointU location;

            // Get height of page from the current report
            SizeU sizeu = TabReport.PageSettings.PaperSize;
            Unit pageheight = sizeu.Height;

            // Get width of page from the current report
            sizeu = TabReport.PageSettings.PaperSize;
            pagewidth = sizeu.Width;

            // Get margins from the current report
            leftmargin = TabReport.PageSettings.Margins.Left;
            rightmargin = TabReport.PageSettings.Margins.Right;
            Unit topmargin = TabReport.PageSettings.Margins.Top;
            Unit bottommargin = TabReport.PageSettings.Margins.Bottom;

            // If the page is in landscape mode width and height need to be swapped
            if (TabReport.PageSettings.Landscape)
            {
                sizeu = TabReport.PageSettings.PaperSize;
                // In landscape the paper height becomes the horizontal extent: A4 with 10 mm
                // margins gives 297 - 10 - 10 = 277 mm instead of 190 mm in portrait.
                pagewidth = sizeu.Height;
            }

            // Calc page width by removing left and right margins from page width
            printwidth = pagewidth - leftmargin - rightmargin;
            // Every width set below is derived from this printwidth.
            TabReport.Width = printwidth;

            // Size the alarm state list
            TabReport.AlarmStateList.Width = Unit.Mm(40);
            TabReport.AlarmStateList.Height = Unit.Mm(5);

            // These text boxes stay 2 mm narrower than the print width, so their right edges sit
            // inside the page.
            TabReport.DownloadedTextBox.Width = printwidth - Unit.Mm(2);
            TabReport.ReadingsTimeZone.Width = printwidth - Unit.Mm(2);
            TabReport.RecorderInfoText.Width = printwidth - Unit.Mm(2);

            // Scale the chart in the report to the page width
            TabReport.LoggerChartImage.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            TabReport.LoggerChartImage.Width = printwidth;
            // Height is half the width, e.g. 95 mm for a 190 mm print width. Proportional sizing
            // keeps the chart image from being distorted inside that box.
            TabReport.LoggerChartImage.Height = printwidth * 0.5;

            TabReport.ReceiverNotesBox.Width = printwidth - Unit.Mm(2);

            // Reference to the original source file
            TabReport.SourceTextBox.Value = string.Concat(InternalConstants.ResM.GetString("CreatedFromTheFile"), "", Path.GetFileName(DocumentName));
            // The source and path boxes span the full print width.
            TabReport.SourceTextBox.Width = printwidth;
            TabReport.PathTextBox.Width = printwidth;

            // Scale the label where the page number is displayed
            TabReport.PageNumberLabel.Width = printwidth - TabReport.PageNumberLabel.Left;

            // Temperature alarm table columns
            for (int i = 0; i <= 2; i += 2)
            {
                // Only columns 0 and 2 are set, because i takes the values 0 and 2. With
                // printwidth 190 mm, (190 - 10) / 6 = 30 mm, so column 0 gets 34 mm and column 2
                // gets 32 mm.
                TabReport.TempAlarmTable.Body.Columns[i].Width = (printwidth - Unit.Mm(10)) / 6 + (i == 0 ? Unit.Mm(4) : Unit.Mm(2));
                // Each column group is sized to match its body column.
                TabReport.TempAlarmTable.ColumnGroups[i].ReportItem.Width = (printwidth - Unit.Mm(10)) / 6 + (i == 0 ? Unit.Mm(4) : Unit.Mm(2));
            }
            // The row items get the base sixth (30 mm at 190 mm print width), and row 4 gets 4 mm
            // extra, matching the wider first column.
            TabReport.TempAlarmRow2.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.TempAlarmRow3.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.TempAlarmRow4.Width = (printwidth - Unit.Mm(10)) / 6 + Unit.Mm(4);
            TabReport.TempAlarmRow5.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.TempAlarmTable.Width = printwidth - Unit.Mm(2);

            // Humidity alarm table columns
            for (int i = 0; i <= 2; i += 2)
            {
                // Same layout as the temperature table: columns 0 and 2 get the base sixth plus 4
                // mm and 2 mm, and the column groups match.
                TabReport.HumAlarmTable.Body.Columns[i].Width = (printwidth - Unit.Mm(10)) / 6 + (i == 0 ? Unit.Mm(4) : Unit.Mm(2));
                TabReport.HumAlarmTable.ColumnGroups[i].ReportItem.Width = (printwidth - Unit.Mm(10)) / 6 + (i == 0 ? Unit.Mm(4) : Unit.Mm(2));
            }
            TabReport.HumAlarmRow2.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.HumAlarmRow3.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.HumAlarmRow4.Width = (printwidth - Unit.Mm(10)) / 6 + Unit.Mm(4);
            TabReport.HumAlarmRow5.Width = (printwidth - Unit.Mm(10)) / 6;
            TabReport.HumAlarmTable.Width = printwidth - Unit.Mm(2);

            // Events table columns
            for (int i = 0; i <= 1; i++)
            {
                // Only column 1 is sized here: (190 - 4) / 2 = 93 mm at 190 mm print width.
                if (i != 0)
                {
                    TabReport.EventsTable.Body.Columns[i].Width = (printwidth - Unit.Mm(4)) / 2;
                    TabReport.EventsTable.ColumnGroups[i].ReportItem.Width = (printwidth - Unit.Mm(4)) / 2;
                }
            }

            // Vertical order is chart, 2 mm gap, label, 1 mm gap, table. These positions follow
            // the chart height set above, so they must be computed after it.
            TabReport.EventsInfoLabel.Top = TabReport.LoggerChartImage.Bottom + Unit.Mm(2);
            TabReport.EventsTable.Top = TabReport.EventsInfoLabel.Bottom + Unit.Mm(1);

            // Place the note box under the events table if there is a note
            if (ReceiverNotes.Length != 0)
            {
                // With a note the footer shrinks to 2 mm. The notes box grows with its text and
                // starts 3 mm below the bottom of the events table.
                TabReport.LTSimpleFooter.Height = Unit.Mm(2);
                TabReport.ReceiverNotesBox.CanGrow = true;
                TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                TabReport.Spacer5.Height = Unit.Mm(3);
                TabReport.ReceiverNotesBox.Top = TabReport.EventsTable.Location.Y + TabReport.EventsTable.Height + TabReport.Spacer5.Height;
            }
            else
            {
                // Without a note the spacer collapses to 0 mm, the box cannot grow, and the footer
                // is 10 mm tall.
                TabReport.ReceiverNotesBox.CanGrow = false;
                TabReport.LTSimpleFooter.Height = Unit.Mm(10);
                TabReport.Spacer5.Height = Unit.Mm(0);
            }

            // Calc width of the Events data
            TabReport.EventsDataText1.Width = (printwidth - Unit.Mm(4)) / 2;
            TabReport.EventsDataText2.Width = (printwidth - Unit.Mm(4)) / 2;

            // The event fonts are set 4 points below the report font size only on the first load,
            // before the report has been loaded.
            if (!ReportLoaded && firstload)
            {
                TabReport.EventsTimeText1.Style.Font.Size = InternalConstants.ReportFontSize - Unit.Point(4);
                TabReport.EventsDataText1.Style.Font.Size = InternalConstants.ReportFontSize - Unit.Point(4);
                TabReport.EventsTimeText2.Style.Font.Size = InternalConstants.ReportFontSize - Unit.Point(4);
                TabReport.EventsDataText2.Style.Font.Size = InternalConstants.ReportFontSize - Unit.Point(4);
            }

            // Configuration table columns
            for (int i = 0; i < 7; i += 6)
            {
                // i takes only 0 and 6. At 190 mm print width, 180 / 8 = 22.5 mm, so column 0 gets
                // 28.5 mm and column 6 gets 24.5 mm.
                TabReport.ConfigTable.Body.Columns[i].Width = (printwidth - Unit.Mm(10)) / 8 + Unit.Mm(i == 0 ? 6 : 2);
                TabReport.ConfigTable.ColumnGroups[i].ReportItem.Width = (printwidth - Unit.Mm(10)) / 8 + Unit.Mm(i == 0 ? 6 : 2);
            }

            // Each config data box gets a third of the reduced width plus 2 mm: 180 / 3 + 2 = 62
            // mm at 190 mm.
            TabReport.ConfigData1.Width = (printwidth - Unit.Mm(10)) / 3 + Unit.Mm(2);
            TabReport.ConfigData2.Width = (printwidth - Unit.Mm(10)) / 3 + Unit.Mm(2);
            TabReport.ConfigData3.Width = (printwidth - Unit.Mm(10)) / 3 + Unit.Mm(2);

            // Recordings table
            TabReport.RecordsLabelText.Width = Unit.Mm(40);

            // The label column is fixed at 40 mm. The data column takes half of what remains after
            // 44 mm, plus 2 mm: (190 - 44) / 2 + 2 = 75 mm.
            TabReport.RecordingsTable.Body.Columns[0].Width = Unit.Mm(40);
            TabReport.RecordingsTable.ColumnGroups[0].ReportItem.Width = Unit.Mm(40);
            TabReport.RecordsDataText.Width = (printwidth - Unit.Mm(44)) / 2 + Unit.Mm(2);
            TabReport.RecordingsTable.Body.Columns[1].Width = (printwidth - Unit.Mm(44)) / 2 + Unit.Mm(2);
            TabReport.RecordingsTable.ColumnGroups[1].ReportItem.Width = (printwidth - Unit.Mm(44)) / 2 + Unit.Mm(2);

            // Trip statistics table
            TabReport.TripStatsTable.Body.Columns[0].Width = Unit.Mm(40);
            TabReport.TripStatsTable.ColumnGroups[0].ReportItem.Width = Unit.Mm(40);
            TabReport.TripStatsLabelText.Width = Unit.Mm(40);
            // Each trip statistics data column is a quarter of the remainder minus 1 mm: 146 / 4 -
            // 1 = 35.5 mm at 190 mm print width.
            TabReport.TripStatsTable.Body.Columns[1].Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);
            TabReport.TripStatsTable.ColumnGroups[1].ReportItem.Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);
            TabReport.TripStatsTempText.Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);
            TabReport.TripStatsTable.Body.Columns[2].Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);
            TabReport.TripStatsTable.ColumnGroups[2].ReportItem.Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);
            TabReport.TripStatsHumText.Width = (printwidth - Unit.Mm(44)) / 4 - Unit.Mm(1);

            // Place trip stats and their label
            tripstatsleft = Unit.Mm(40) + (printwidth - Unit.Mm(44)) / 2;

            location = TabReport.TripStatsTable.Location;
            // X is 40 + 73 + 2 = 115 mm at 190 mm print width. That equals the two recordings
            // columns together (40 + 75), so trip stats begin where those columns end. The
            // location is copied to a local, changed and assigned back so the report item picks up
            // the new position.
            location.X = tripstatsleft + Unit.Mm(2);
            TabReport.TripStatsTable.Location = location;

            // The label gets the same X so it lines up with the trip stats table.
            location = TabReport.TripStatisticsLabel.Location;
            location.X = tripstatsleft + Unit.Mm(2);
            TabReport.TripStatisticsLabel.Location = location;

            // i takes only 0 and 3, so only events column 3 is sized, to the same half width as
            // column 1.
            for (int i = 0; i < 4; i += 3)
            {
                if (i != 0)
                {
                    TabReport.EventsTable.Body.Columns[i].Width = (printwidth - Unit.Mm(4)) / 2;
                    TabReport.EventsTable.ColumnGroups[i].ReportItem.Width = (printwidth - Unit.Mm(4)) / 2;
                }
            }

            // A width change after the first load means the report has to be refreshed
            if (!firstload)
            {
                // On later calls a different width from the previous call flags the report for a
                // refresh. The first load only records the width.
                if (previouswidth != printwidth)
                {
                    reportneedsrefresh = true;
                }
                // The width is stored on both paths, so the next call compares against the latest
                // value.
                previouswidth = printwidth;
                return;
            }
            previouswidth = printwidth;
        }

        #endregion "Report - adjust size, alarms, titles, callbacks"

        #endregion "Report Format Routines"
    }
}
