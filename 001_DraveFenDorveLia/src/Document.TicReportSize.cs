/*
 * Lays out a TICReport at run time so its items fill the printable width of the page.
 * ReportAdjustSize either works out the shared fullwidth field from the report's paper size,
 * orientation and margins, or, when pdfreport is set, reuses the fullwidth the field already
 * holds. Nearly every width, column and second-half position below comes from fullwidth, most of
 * them as half of the inner width left after taking off two Bandssep. The notes box, events label
 * and events table are stacked in turn, so their Top values must be set in that order. The method
 * also keeps fullwidth in previouswidth to raise reportneedsrefresh when the width changes on a
 * later load, and it shows the day summary table only when pdfreport and the export-data setting
 * are both on.
 */
using DraveFen;
using Microsoft.Win32;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        // Adjust sizes at run-time (before display) to fit width or Screen etc.
        private void ReportAdjustSize(TICReport TabReport)
        {
            // When pdfreport is true this whole block is skipped, so fullwidth, height, width and
            // the margins keep whatever values those fields already hold.
            if (!pdfreport)
            {
                height = TabReport.PageSettings.PaperSize.Height;
                width = TabReport.PageSettings.PaperSize.Width;

                leftmargin = TabReport.PageSettings.Margins.Left;
                rightmargin = TabReport.PageSettings.Margins.Right;
                topmargin = TabReport.PageSettings.Margins.Top;
                bottommargin = TabReport.PageSettings.Margins.Bottom;

                // In landscape the paper's width and height are swapped before the margins come
                // off; for example, a 210 by 297 sheet with margins of 10 on each side gives
                // fullwidth 190 upright but 297 - 10 - 10 = 277 in landscape.
                if (TabReport.PageSettings.Landscape)
                {
                    height = TabReport.PageSettings.PaperSize.Width;
                    width = TabReport.PageSettings.PaperSize.Height;
                }

                //  Width minus left and right margins.
                fullwidth = (width - leftmargin) - rightmargin;
            }

            TabReport.Width = fullwidth;
            // The downloaded text box loses 0.25 passed through MMToDocUnit, the alarms graph
            // loses Alarmgraphborder once, and the day graph loses Daygraphborder twice.
            TabReport.DownloadedTextBox.Width = fullwidth - 0.25d.MMToDocUnit();
            TabReport.DaySummaryGraph.Width = fullwidth - 2 * Daygraphborder.MMToDocUnit();
            // The height is set to fullwidth itself, not to the graph's reduced width, so the
            // graph ends up 2 * Daygraphborder taller than it is wide.
            TabReport.DaySummaryGraph.Height = fullwidth;
            TabReport.AlarmsGraph.Width = fullwidth - Alarmgraphborder.MMToDocUnit();
            // Bandssep is taken off twice and is not passed through MMToDocUnit, unlike the graph
            // borders; most of the widths below are built from this inner width.
            TabReport.Spacer5.Width = fullwidth - 2 * Bandssep;
            TabReport.ReceiverNotesBox.Width = fullwidth - 2 * Bandssep;
            // ReceiverNotes must not be null here; an empty string hides the box, and any other
            // text shows it just below the day summary graph plus Spacer5's height, using the
            // graph height set above.
            if (ReceiverNotes.Length != 0)
            {
                TabReport.ReceiverNotesBox.Visible = true;
                TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                TabReport.ReceiverNotesBox.Top
                    = TabReport.DaySummaryGraph.Location.Y + TabReport.DaySummaryGraph.Height
                      + TabReport.Spacer5.Height;
            }
            else
            {
                TabReport.ReceiverNotesBox.Visible = false;
            }
            // The source line comes from the LTCON1116 resource format, filled with
            // BuildNumber.Name and the document's file name with its directory removed.
            TabReport.SourceTextBox.Value
                = string.Format(InternalConstants.ResM.GetString("LTCON1116"),
                                BuildNumber.Name, Path.GetFileName(DocumentName));
            // This takes the notes box's Bottom even when the box is hidden, so it must come after
            // the box's Top is set above; the events table then stacks under the label.
            TabReport.EventsInfoLabel.Top = TabReport.ReceiverNotesBox.Bottom;
            TabReport.EventsTable.Top = TabReport.EventsInfoLabel.Bottom;
            TabReport.EventsTable.Width = fullwidth - 2 * Bandssep;
            // Resize cell widths so they use the full width.
            for (int col = 0; col < 4; col += 3)
            {
                // The loop runs only for col 0 and col 3, so only those two events-table columns
                // are set to half the inner width here.
                if (col != 2)
                {
                    TabReport.EventsTable.Body.Columns[col].Width = (fullwidth - 2 * Bandssep) / 2;
                    TabReport.EventsTable.ColumnGroups[col].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
                }
            }
            TabReport.EventsDataText1.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.EventsDataText2.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.PageNumberLabel.Width = fullwidth - 2 * Bandssep;
            // The indicator table's two columns share the inner width less 2 * Infix: the first
            // takes half and the second takes what remains, so the two always add up to the whole;
            // for example, fullwidth 190, Bandssep 5 and Infix 2 leave 176, split as 88 and 88.
            TabReport.IndicatorInfoTable.Width = fullwidth - 2 * Bandssep;
            // Resize cell widths so they use the full width.
            Unit lastwidth = (fullwidth - 2 * Bandssep - 2 * Infix) / 2;
            // Col one
            TabReport.IndicatorInfoTable.Body.Columns[0].Width = lastwidth;
            // Col two
            TabReport.IndicatorInfoTable.Body.Columns[1].Width = fullwidth - 2 * Bandssep - 2 * Infix - lastwidth;
            // The column group items and both text boxes get the same widths as the body columns
            // just set, so each pair stays equal.
            TabReport.IndicatorInfoTable.ColumnGroups[0].ReportItem.Width = lastwidth;
            TabReport.IndicatorInfoTable.ColumnGroups[1].ReportItem.Width = fullwidth - 2 * Bandssep - 2 * Infix - lastwidth;
            TabReport.InfoLabelText.Width = lastwidth;
            TabReport.InfoDataText.Width = fullwidth - 2 * Bandssep - 2 * Infix - lastwidth;
            // The loop runs only for col 0 and col 7, so those two ConfigTable columns and the
            // four config text boxes each get half the inner width.
            for (int col = 0; col < 8; col += 7)
            {
                TabReport.ConfigTable.Body.Columns[col].Width = (fullwidth - 2 * Bandssep) / 2;
                TabReport.ConfigTable.ColumnGroups[col].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            }
            TabReport.Config1LabelText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.Config1DataText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.Config2LabelText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.Config2DataText.Width = (fullwidth - 2 * Bandssep) / 2;
            // The loop runs only for col 0 and col 10, so those two RecordingsTable columns get
            // half the inner width, as do the records and temperature text boxes.
            for (int col = 0; col < 11; col += 10)
            {
                TabReport.RecordingsTable.Body.Columns[col].Width = (fullwidth - 2 * Bandssep) / 2;
                TabReport.RecordingsTable.ColumnGroups[col].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            }
            TabReport.RecordsLabelText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.RecordsDataText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.TempLabelText.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.TempDataText.Width = (fullwidth - 2 * Bandssep) / 2;

            // In each of the four alarm tables only column 1, its group item and its data text box
            // are resized to half the inner width; column 0 is left as it is here.
            TabReport.LowAlarm1Table.Body.Columns[1].Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm1Table.ColumnGroups[1].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm1DataText.Width = (fullwidth - 2 * Bandssep) / 2;

            TabReport.LowAlarm2Table.Body.Columns[1].Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm2Table.ColumnGroups[1].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm2DataText.Width = (fullwidth - 2 * Bandssep) / 2;

            TabReport.HighAlarm1Table.Body.Columns[1].Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm1Table.ColumnGroups[1].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm1DataText.Width = (fullwidth - 2 * Bandssep) / 2;

            TabReport.HighAlarm2Table.Body.Columns[1].Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm2Table.ColumnGroups[1].ReportItem.Width = (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm2DataText.Width = (fullwidth - 2 * Bandssep) / 2;

            Telerik.Reporting.Drawing.PointU loc;

            loc = TabReport.HighAlarm1Label.Location;
            // Each second alarm label or table sits beside its first one, offset by half the inner
            // width, so the two halves share the line whatever the paper width.
            loc.X += (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm2Label.Location = loc;
            // The low alarm label and then both alarm tables get the same half-inner-width offset
            // from their first counterparts.
            loc = TabReport.LowAlarm1Label.Location;
            loc.X += (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm2Label.Location = loc;
            loc = TabReport.HighAlarm1Table.Location;
            loc.X += (fullwidth - 2 * Bandssep) / 2;
            TabReport.HighAlarm2Table.Location = loc;
            loc = TabReport.LowAlarm1Table.Location;
            loc.X += (fullwidth - 2 * Bandssep) / 2;
            TabReport.LowAlarm2Table.Location = loc;

            // On later loads, a fullwidth that differs from the previous call's sets
            // reportneedsrefresh, and this method never clears that flag; the first load only
            // records the width, so it cannot raise a refresh.
            if (!firstload)
            {
                if (previouswidth != fullwidth)
                {
                    reportneedsrefresh = true;
                }
                previouswidth = fullwidth;
            }
            else
            {
                previouswidth = fullwidth;
            }
            // The day summary section is hidden in both branches; only in this one is the table
            // shown in its place, with the section's page break turned off.
            if (pdfreport && InternalConstants.AppSettings.ExportImport.Exportdata)
            {
                TabReport.DaySummarySection.Visible = false;
                TabReport.DaySummaryTable.Width = fullwidth;
                TabReport.DaySummarySection.PageBreak = PageBreak.None;
                TabReport.DaySummaryTable.Visible = true;

                // All eight DaySummaryTable columns, a time and a trigger for each of four alarms,
                // get the same half inner width, and so do their group items and text boxes.
                Unit halfwidth = (fullwidth - 2 * Bandssep) / 2;
                // Col one
                TabReport.DaySummaryTable.Body.Columns[0].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[0].ReportItem.Width = halfwidth;
                TabReport.DayAlarm1Time.Width = halfwidth;
                // Col two
                TabReport.DaySummaryTable.Body.Columns[1].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[1].ReportItem.Width = halfwidth;
                TabReport.DayAlarm1Trigger.Width = halfwidth;
                // Col one
                TabReport.DaySummaryTable.Body.Columns[2].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[2].ReportItem.Width = halfwidth;
                TabReport.DayAlarm2Time.Width = halfwidth;
                // Col two
                TabReport.DaySummaryTable.Body.Columns[3].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[3].ReportItem.Width = halfwidth;
                TabReport.DayAlarm2Trigger.Width = halfwidth;
                // Col one
                TabReport.DaySummaryTable.Body.Columns[4].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[4].ReportItem.Width = halfwidth;
                TabReport.DayAlarm3Time.Width = halfwidth;
                // Col two
                TabReport.DaySummaryTable.Body.Columns[5].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[5].ReportItem.Width = halfwidth;
                TabReport.DayAlarm3Trigger.Width = halfwidth;
                // Col one
                TabReport.DaySummaryTable.Body.Columns[6].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[6].ReportItem.Width = halfwidth;
                TabReport.DayAlarm4Time.Width = halfwidth;
                // Col two
                TabReport.DaySummaryTable.Body.Columns[7].Width = halfwidth;
                TabReport.DaySummaryTable.ColumnGroups[7].ReportItem.Width = halfwidth;
                TabReport.DayAlarm4Trigger.Width = halfwidth;
            }
            else
            {
                // Outside this export case the section is hidden, and DaySummaryTable's visibility
                // is left as it was.
                TabReport.DaySummarySection.Visible = false;
            }
        }
    }
}
