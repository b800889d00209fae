/*
 * Sizes and lays out a FullReportUHado report for the paper and margins chosen in the application
 * settings. ReportAdjustSize turns those settings into a printable width and height, then derives
 * most column widths, text box widths and table positions from that width plus GetUnitFrommils
 * offsets. Device types above 8 get the full header layout; for the rest the header is hidden. The
 * chart, data list, summary and day summary sections are then shown, hidden and sized from export
 * settings. The method reads and writes document state shared with other members (firstload,
 * ReportLoaded, previouswidth, reportneedsrefresh) and reads columns, tablesize, datelength and
 * timelength, which need current values before the call.
 */
using System.IO;
using System.Linq;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Printing;

using System.Data.SqlTypes;
using System.ComponentModel.Design.Serialization;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    public  partial class Document : DocumentBase
    {
        /// <summary>
        /// Mutates TabReport in place and returns nothing. ReportWidth, the page width minus both
        /// margins, is the base for almost every size below, so a change to the paper or margin
        /// settings reflows the whole layout on the next call.
        /// </summary>
        private void ReportAdjustSize(FullReportUHado TabReport)
        {
            //Section 1
            Telerik.Reporting.Drawing.Unit LeftWidth = new Telerik.Reporting.Drawing.Unit(Properties.Settings.Default.PageSetup.LeftMargin, UnitType.Mm);
            Telerik.Reporting.Drawing.Unit RightWidth = new Telerik.Reporting.Drawing.Unit(Properties.Settings.Default.PageSetup.RightMargin, UnitType.Mm);
            Telerik.Reporting.Drawing.Unit TopHeight = new Telerik.Reporting.Drawing.Unit(Properties.Settings.Default.PageSetup.TopMargin, UnitType.Mm);
            Telerik.Reporting.Drawing.Unit BottomHeight = new Telerik.Reporting.Drawing.Unit(Properties.Settings.Default.PageSetup.BottomMargin, UnitType.Mm);
            //section 2

            PaperSize printPape = PaperSizeHelper.GetPaperSize((PAPERSIZE)Properties.Settings.Default.ExportImport.PaperKind);

            // The paper width and height are wrapped as millimetres, the same unit as the margins,
            // so the subtractions below mix compatible values.
            Telerik.Reporting.Drawing.Unit PaperHeight = new Telerik.Reporting.Drawing.Unit((double)printPape.Height, UnitType.Mm);
            // Example: with a paper width of 210 and margins of 10 on each side, ReportWidth is
            // 190 mm; with a height of 297 and margins of 10 and 10, ReportHeight is 277 mm.
            Telerik.Reporting.Drawing.Unit ReportWidth = new Telerik.Reporting.Drawing.Unit((double)printPape.Width, UnitType.Mm) - LeftWidth - RightWidth;
            Telerik.Reporting.Drawing.Unit ReportHeight = PaperHeight - TopHeight - BottomHeight;

            // The report width is set first so the item widths assigned afterwards fit inside it.
            TabReport.Width = ReportWidth;
            // The label text comes from the resource manager and is followed by a space, then only
            // the file name part of DocumentName; the next assignment uses the directory part.
            TabReport.SourceTextBox.Value = string.Concat(InternalConstants.ResM.GetString("FileS0"), " ", Path.GetFileName(DocumentName));

            TabReport.PathTextBox.Value = string.Concat(InternalConstants.ResM.GetString("PathS0"), " ", Path.GetDirectoryName(DocumentName));

            // Many text boxes use ReportWidth less GetUnitFrommils(40), leaving a small gap inside
            // the printable width.
            TabReport.PageNumberLabel.Width = ReportWidth - GetUnitFrommils(40);
            //Section 3
            if ((int)ProductInfo.DeviceType > 8)
            {

                // Only device types above 8 get this detailed header layout; the else branch hides
                // the header entirely.
                TabReport.EventsLegendText.Width = ReportWidth - GetUnitFrommils(40);
                TabReport.AlarmStateList.Width = GetUnitFrommils(1121);
                TabReport.AlarmStateList.Height = GetUnitFrommils(259);
                TabReport.DownloadedTextBox.Width = ReportWidth - GetUnitFrommils(40);
                TabReport.ReadingsTimeZone.Width = ReportWidth - GetUnitFrommils(40);
                SetTupleSourceTime(TabReport);
                TabReport.RecorderInfoText.Width = ReportWidth - GetUnitFrommils(40);
                TabReport.LoggerChartImage.Width = ReportWidth;
                // The chart keeps a fixed aspect ratio: for a 190 mm wide report it is 85.5 mm
                // tall.
                TabReport.LoggerChartImage.Height = ReportWidth * 0.45;
                TabReport.ReceiverNotesBox.Width = ReportWidth - GetUnitFrommils(40);


                // ReceiverNotes must not be null, since its Length is read here and again further
                // down.
                if (ReceiverNotes.Length != 0)
                {
                    TabReport.ReceiverNotesBox.Visible = true;
                    TabReport.ReceiverNotesBox.Value = ReceiverNotes;

                    // The spacer height chosen here depends on whether notes exist; it can be
                    // overridden further down for long notes before the final positions are
                    // computed.
                    TabReport.Spacer5.Height = GetUnitFrommils(300);

                    // This Top value is recomputed at the end of this branch from the events table
                    // position, so the later value is the one that takes effect.
                    TabReport.ReceiverNotesBox.Top = TabReport.LoggerChartImage.Location.Y + TabReport.LoggerChartImage.Height + TabReport.Spacer5.Height;
                }
                else
                {
                    TabReport.ReceiverNotesBox.Visible = false;
                    TabReport.Spacer5.Height = GetUnitFrommils(350);
                }

                // Each of the four alarm columns gets a quarter of ReportWidth less
                // GetUnitFrommils(50), and the first column gets an extra GetUnitFrommils(100).
                // The body column and its column group item receive the same width so they stay
                // aligned.
                for (int i = 0; i < 4; i = i + 1)
                {
                    // Example: if ReportWidth equals GetUnitFrommils(7050), column 0 is 1750 + 100
                    // = 1850 and columns 1 to 3 are 1750 each.
                    TabReport.TempAlarmTable.Body.Columns[i].Width = (ReportWidth - GetUnitFrommils(50)) / 4 + (i == 0 ? GetUnitFrommils(100) : GetUnitFrommils(0));
                    TabReport.TempAlarmTable.ColumnGroups[i].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 4 + (i == 0 ? GetUnitFrommils(100) : GetUnitFrommils(0));
                }
                TabReport.TempAlarmRow2.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.TempAlarmRow3.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.TempAlarmRow4.Width = (ReportWidth - GetUnitFrommils(50)) / 4 + GetUnitFrommils(100);
                TabReport.TempAlarmRow5.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.TempAlarmTable.Width = ReportWidth - GetUnitFrommils(50);


                // The humidity alarm table repeats the temperature table's sizing exactly, so the
                // two tables line up.
                for (int i = 0; i < 4; i = i + 1)
                {
                    TabReport.HumAlarmTable.Body.Columns[i].Width = (ReportWidth - GetUnitFrommils(50)) / 4 + (i == 0 ? GetUnitFrommils(100) : GetUnitFrommils(0));
                    TabReport.HumAlarmTable.ColumnGroups[i].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 4 + (i == 0 ? GetUnitFrommils(100) : GetUnitFrommils(0));
                }
                TabReport.HumAlarmRow2.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.HumAlarmRow3.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.HumAlarmRow4.Width = (ReportWidth - GetUnitFrommils(50)) / 4 + GetUnitFrommils(100);
                TabReport.HumAlarmRow5.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.HumAlarmTable.Width = ReportWidth - GetUnitFrommils(50);



                // Column 1 is skipped, so it keeps whatever width it already has; only columns 0,
                // 2 and 3 get a quarter share.
                for (int i = 0; i < 4; i = i + 1)
                {
                    if (i != 1)
                    {
                        TabReport.EventsTable.Body.Columns[i].Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                        TabReport.EventsTable.ColumnGroups[i].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                    }
                }

                TabReport.EventsDataText1.Width = (ReportWidth - GetUnitFrommils(50)) / 4;
                TabReport.EventsDataText2.Width = (ReportWidth - GetUnitFrommils(50)) / 4;


                // The one-point font reduction is cumulative on each pass, so it only runs while
                // ReportLoaded is false and firstload is true; this method does not change either
                // flag.
                if (!ReportLoaded && firstload)//refresh header
                {
                    TabReport.EventsTimeText1.Style.Font.Size = TabReport.EventsTimeText1.Style.Font.Size - Telerik.Reporting.Drawing.Unit.Point(1);
                    TabReport.EventsDataText1.Style.Font.Size = TabReport.EventsDataText1.Style.Font.Size - Telerik.Reporting.Drawing.Unit.Point(1);

                    TabReport.EventsTimeText2.Style.Font.Size = TabReport.EventsTimeText2.Style.Font.Size - Telerik.Reporting.Drawing.Unit.Point(1);
                    TabReport.EventsDataText2.Style.Font.Size = TabReport.EventsDataText2.Style.Font.Size - Telerik.Reporting.Drawing.Unit.Point(1);
                }

                // Only the first two config columns are resized. Each gets a third of the
                // available width, and column 0 gets an extra GetUnitFrommils(300).
                for (int i = 0; i < 2; i = i + 1)
                {
                    TabReport.ConfigTable.Body.Columns[i].Width = (ReportWidth - GetUnitFrommils(50)) / 3 + GetUnitFrommils(i == 0 ? 300 : 0);
                    TabReport.ConfigTable.ColumnGroups[i].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 3 + GetUnitFrommils(i == 0 ? 300 : 0);
                }
                TabReport.ConfigData1.Width = (ReportWidth - GetUnitFrommils(50)) / 3 + GetUnitFrommils(100);
                TabReport.ConfigData2.Width = (ReportWidth - GetUnitFrommils(50)) / 3 + GetUnitFrommils(100);
                TabReport.ConfigData3.Width = (ReportWidth - GetUnitFrommils(50)) / 3 + GetUnitFrommils(100);

                // The label column of the recordings table has a fixed width, while its data
                // column grows with half of the available width.
                TabReport.RecordsLabelText.Width = GetUnitFrommils(1000);
                TabReport.RecordingsTable.Body.Columns[0].Width = GetUnitFrommils(1000);
                TabReport.RecordingsTable.ColumnGroups[0].ReportItem.Width = GetUnitFrommils(1000);
                TabReport.RecordsDataText.Width = (ReportWidth - GetUnitFrommils(50)) / 2 + GetUnitFrommils(100);
                TabReport.RecordingsTable.Body.Columns[1].Width = (ReportWidth - GetUnitFrommils(50)) / 2 + GetUnitFrommils(100);
                TabReport.RecordingsTable.ColumnGroups[1].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 2 + GetUnitFrommils(100);

                TabReport.TripStatsTable.Body.Columns[0].Width = GetUnitFrommils(1000);
                TabReport.TripStatsTable.ColumnGroups[0].ReportItem.Width = GetUnitFrommils(1000);
                TabReport.TripStatsLabelText.Width = GetUnitFrommils(1000);
                // Both trip statistic value columns get a quarter of the available width less
                // GetUnitFrommils(100), so they shrink together.
                TabReport.TripStatsTable.Body.Columns[1].Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);
                TabReport.TripStatsTable.ColumnGroups[1].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);
                TabReport.TripStatsTempText.Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);
                TabReport.TripStatsTable.Body.Columns[2].Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);
                TabReport.TripStatsTable.ColumnGroups[2].ReportItem.Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);
                TabReport.TripStatsHumText.Width = (ReportWidth - GetUnitFrommils(50)) / 4 - GetUnitFrommils(100);

                // TripLeft is the fixed recordings label width plus one quarter share. The trip
                // table and its label are both placed GetUnitFrommils(100) to the right of it.
                Telerik.Reporting.Drawing.Unit TripLeft = GetUnitFrommils(1000) + (ReportWidth - GetUnitFrommils(50)) / 4;

                // The location is read, only X is changed, and the value is written back, so the
                // item's vertical position is kept.
                Telerik.Reporting.Drawing.PointU Tabarea = TabReport.TripStatsTable.Location;
                Tabarea.X = TripLeft + GetUnitFrommils(100);
                TabReport.TripStatsTable.Location = Tabarea;

                Tabarea = TabReport.TripStatisticsLabel.Location;
                Tabarea.X = TripLeft + GetUnitFrommils(100);
                TabReport.TripStatisticsLabel.Location = Tabarea;

                // After the first load, a change in printable width marks the report for refresh.
                // The flag is only ever set to true here, never cleared, and previouswidth is
                // updated in both branches so the next call compares against this width.
                if (!firstload)
                {

                    if (previouswidth != ReportWidth)//refresh header
                    {
                        reportneedsrefresh = true;
                    }
                    previouswidth = ReportWidth;
                }
                else
                {
                    previouswidth = ReportWidth;
                } 

                // Notes longer than 450 characters override the spacer height chosen earlier.
                if (ReceiverNotes.Length > 450)
                {
                    TabReport.Spacer5.Height = GetUnitFrommils(309);
                }
                // The events label, events table and notes box are stacked in this order below the
                // chart image. Each Top depends on the item placed before it, so these three lines
                // must run in this order.
                TabReport.EventsInfoLabel.Top = TabReport.LoggerChartImage.Location.Y + TabReport.LoggerChartImage.Height;
                TabReport.EventsTable.Top = TabReport.EventsInfoLabel.Location.Y + TabReport.EventsInfoLabel.Height;
                TabReport.ReceiverNotesBox.Top = TabReport.EventsTable.Location.Y + TabReport.EventsTable.Height + TabReport.Spacer5.Height;
            }
            else
            {
                // For device types of 8 or below the header takes no space. The chart section is
                // made visible here and again in the next block.
                TabReport.ReportHeader.Visible = false;
                TabReport.ReportHeader.Height = GetUnitFrommils(0);
                TabReport.ChartSection.Visible = true;
            }

            //Section 4
            if (!Properties.Settings.Default.ExportImport.PrintChartFullPage || !Properties.Settings.Default.ExportImport.PrintLandscape && (int)ProductInfo.DeviceType > 8)
            {
                TabReport.ChartSection.Visible = true;
                // Because && binds tighter than ||, this branch runs when full-page chart printing
                // is off, or when landscape is off and the device type is above 8. In this branch
                // the chart image is filled here and followed by a page break.
                Image TempGraph = GetChartImage();
                TabReport.ChartImage.Value = TempGraph;
                TabReport.ChartSection.PageBreak = Telerik.Reporting.PageBreak.After;
                TabReport.ChartSection.Height = GetUnitFrommils(350);
            }
            else
            {
                TabReport.ChartSection.Visible = true;
                TabReport.ChartSection.PageBreak = Telerik.Reporting.PageBreak.None;
                // In full-page mode the chart image is sized from the printable area less fixed
                // GetUnitFrommils margins, and no page break follows; the image value is not
                // assigned in this branch.
                TabReport.ChartImage.Width = ReportWidth - GetUnitFrommils(4800);
                TabReport.ChartImage.Height = ReportHeight - GetUnitFrommils(3650);
            }



            if (!Properties.Settings.Default.ExportImport.PrintDataList)
            {
                // When the data list is disabled, the detail section is only hidden, and none of
                // its tables are resized.
                TabReport.detail.Visible = false;
            }
            else
            {
                TabReport.detail.Visible = true;
                TabReport.detail.PageBreak = Telerik.Reporting.PageBreak.After;
                // The date and time column widths come from datelength and timelength. Each is
                // applied to the body column, its column group item, the header label and the data
                // text box, so all four stay aligned.
                TabReport.DataListTable.Body.Columns[0].Width = GetUnitFrommils(datelength);
                TabReport.DataListTable.ColumnGroups[0].ReportItem.Width = GetUnitFrommils(datelength);
                TabReport.ListDateLabel.Width = GetUnitFrommils(datelength);
                TabReport.ListDateText.Width = GetUnitFrommils(datelength);

                TabReport.DataListTable.Body.Columns[1].Width = GetUnitFrommils(timelength);
                TabReport.DataListTable.ColumnGroups[1].ReportItem.Width = GetUnitFrommils(timelength);
                TabReport.ListTimeLabel.Width = GetUnitFrommils(timelength);
                TabReport.ListTimeText.Width = GetUnitFrommils(timelength);


                // The second and third list tables are pinned to the top of the detail section so
                // they sit beside the first table rather than below it.
                TabReport.DataListTable2.Top = GetUnitFrommils(0);
                TabReport.DataListTable3.Top = GetUnitFrommils(0);



                // The second table is shown only when columns is above 1, and the third only when
                // it equals 3. With a single column, the visibility of tables 2 and 3 is left
                // unchanged here.
                if (columns > 1)
                {
                    TabReport.DataListTable2.Body.Columns[0].Width = GetUnitFrommils(datelength);
                    TabReport.DataListTable2.ColumnGroups[0].ReportItem.Width = GetUnitFrommils(datelength);
                    TabReport.ListDateLabel2.Width = GetUnitFrommils(datelength);
                    TabReport.ListDateText2.Width = GetUnitFrommils(datelength);

                    TabReport.DataListTable2.Body.Columns[1].Width = GetUnitFrommils(timelength);
                    TabReport.DataListTable2.ColumnGroups[1].ReportItem.Width = GetUnitFrommils(timelength);
                    TabReport.ListTimeLabel2.Width = GetUnitFrommils(timelength);
                    TabReport.ListTimeText2.Width = GetUnitFrommils(timelength);

                    // The second table starts one tablesize plus GetUnitFrommils(300) from the
                    // left; the third starts at twice tablesize.
                    TabReport.DataListTable2.Left = GetUnitFrommils(tablesize + 300);
                    TabReport.DataListTable2.Visible = true;

                }

                if (columns == 3)
                {
                    TabReport.DataListTable3.Body.Columns[0].Width = GetUnitFrommils(datelength);
                    TabReport.DataListTable3.ColumnGroups[0].ReportItem.Width = GetUnitFrommils(datelength);
                    TabReport.ListDateLabel3.Width = GetUnitFrommils(datelength);
                    TabReport.ListDateText3.Width = GetUnitFrommils(datelength);

                    TabReport.DataListTable3.Body.Columns[1].Width = GetUnitFrommils(timelength);
                    TabReport.DataListTable3.ColumnGroups[1].ReportItem.Width = GetUnitFrommils(timelength);
                    TabReport.ListTimeLabel3.Width = GetUnitFrommils(timelength);
                    TabReport.ListTimeText3.Width = GetUnitFrommils(timelength);

                    TabReport.DataListTable3.Left = GetUnitFrommils(tablesize * 2);
                    TabReport.DataListTable3.Visible = true;

                }

                // GetReportTableWidth runs after all column widths are set. The detail height then
                // follows the first table's height plus GetUnitFrommils(100).
                GetReportTableWidth(TabReport);
                TabReport.detail.Height = TabReport.DataListTable.Height + GetUnitFrommils(100);
            }
            //section 5
            if (!Properties.Settings.Default.ExportImport.PrintSummary)
            {
                TabReport.SummaryFooter.Visible = false;
            }
            else
            {
                TabReport.SummaryFooter.Visible = true;
                TabReport.SummaryFooter.PageBreak = Telerik.Reporting.PageBreak.None;
                // The summary column width is a third of the available width, clamped between
                // GetUnitFrommils(800) and GetUnitFrommils(2500). For example, ReportWidth =
                // GetUnitFrommils(7550) gives 2500; a very narrow page still gets 800.
                Telerik.Reporting.Drawing.Unit columnwidth = (ReportWidth - GetUnitFrommils(50)) / 3;

                if (columnwidth < GetUnitFrommils(800))
                {
                    columnwidth = GetUnitFrommils(800);
                }
                if (columnwidth > GetUnitFrommils(2500))
                {
                    columnwidth = GetUnitFrommils(2500);
                }

                // The first summary column is GetUnitFrommils(210) wider than the other two, and
                // the same width goes to its column group item and its text box.
                TabReport.SummaryStatisticsTable.Body.Columns[0].Width = columnwidth + GetUnitFrommils(210);
                TabReport.SummaryStatisticsTable.ColumnGroups[0].ReportItem.Width = columnwidth + GetUnitFrommils(210);
                TabReport.SummaryStats1.Width = columnwidth + GetUnitFrommils(210);

                TabReport.SummaryStatisticsTable.Body.Columns[1].Width = columnwidth;
                TabReport.SummaryStatisticsTable.ColumnGroups[1].ReportItem.Width = columnwidth;
                TabReport.SummaryStats2.Width = columnwidth;

                TabReport.SummaryStatisticsTable.Body.Columns[2].Width = columnwidth;
                TabReport.SummaryStatisticsTable.ColumnGroups[2].ReportItem.Width = columnwidth;
                TabReport.SummaryStats3.Width = columnwidth;

            }
            //footer
            if (!Properties.Settings.Default.ExportImport.PrintDaySummary || ProductInfo == null || ProductInfo.DeviceType == 0)
            {
                // The || checks short-circuit, so DeviceType is only read when ProductInfo is not
                // null. The section is hidden if the setting is off, ProductInfo is null, or the
                // device type is 0.
                TabReport.DaySummarySection.Visible = false;
            }
            else
            {
                TabReport.DaySummarySection.Visible = true;
                TabReport.DaySummarySection.PageBreak = Telerik.Reporting.PageBreak.After;
                TabReport.DaySummaryTable.Visible = true;

                // Day summary columns use the same third-of-width rule but with a lower upper
                // bound. For example, ReportWidth = GetUnitFrommils(7550) gives 2500, which is
                // clamped to 1599.
                Telerik.Reporting.Drawing.Unit lastcolumnwidth = (ReportWidth - GetUnitFrommils(50)) / 3;

                if (lastcolumnwidth < GetUnitFrommils(800))
                {
                    lastcolumnwidth = GetUnitFrommils(800);
                }
                if (lastcolumnwidth > GetUnitFrommils(1599))
                {
                    lastcolumnwidth = GetUnitFrommils(1599);
                }

                // All three day summary columns share one width, each applied to the body column,
                // its column group item and the matching text box.
                TabReport.DaySummaryTable.Body.Columns[0].Width = lastcolumnwidth;
                TabReport.DaySummaryTable.ColumnGroups[0].ReportItem.Width = lastcolumnwidth;
                TabReport.DaySummaryDate.Width = lastcolumnwidth;

                TabReport.DaySummaryTable.Body.Columns[1].Width = lastcolumnwidth;
                TabReport.DaySummaryTable.ColumnGroups[1].ReportItem.Width = lastcolumnwidth;
                TabReport.DaySummaryAboveTrigger.Width = lastcolumnwidth;

                TabReport.DaySummaryTable.Body.Columns[2].Width = lastcolumnwidth;
                TabReport.DaySummaryTable.ColumnGroups[2].ReportItem.Width = lastcolumnwidth;
                TabReport.DaySummaryBelowTrigger.Width = lastcolumnwidth;
            }
        }
    }
}
