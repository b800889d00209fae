/*
 * Lays out a tabular full report so that it fits the user's paper size and margins.
 * ReportAdjustSize works out the printable width and height from the user profile's page setup and
 * paper size. It then resizes and moves the report's text boxes, tables, spacers and chart image,
 * mostly as fractions of that width. Nearly every offset, divisor, index range, visibility flag
 * and page-break kind is looked up in IntTable. ProductInfo.DeviceType chooses between layout
 * branches, and the profile's export flags decide which of the chart, data list, summary and
 * day-summary sections are shown. Several steps adjust a value relative to its current setting, so
 * the result depends on the report's state before the call.
 */
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Runtime.CompilerServices;
using Telerik.Reporting.Drawing;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    //\\//\\//\\//\\//\\//\\  Revised document functions for tabular output  //\\//\\//\\//\\//\\//\\

    public partial class Document
    {
        /// <summary>
        /// Resizes TabReport in place and returns nothing. The work runs in stages:
        /// device-dependent header and table layout first, then the chart section, the data list,
        /// the summary footer and the day summary. The day-summary stage can end the method early.
        /// </summary>
        private void ReportAdjustSize(FullReport TabReport)
        {
            //Table width
            Unit PageLeft = new Unit(UserProfile.Instance.PageSetup.LeftMargin, UnitType.Inch);
            // All four margins come from the shared UserProfile instance and are read as inches,
            // so they combine with the inch-based paper dimensions below without any conversion.
            Unit PageRight = new Unit(UserProfile.Instance.PageSetup.RightMargin, UnitType.Inch);
            Unit PageTop = new Unit(UserProfile.Instance.PageSetup.TopMargin, UnitType.Inch);
            Unit PageBottom = new Unit(UserProfile.Instance.PageSetup.BottomMargin, UnitType.Inch);

            // The paper size depends on both the chosen paper kind and the custom-size setting.
            // Its Width and Height are then wrapped as inch units for the width and height
            // arithmetic.
            PaperSize PaperKind = Setting.PageSetting.GetPaperSize(UserProfile.Instance.ExportImport.PaperKind, UserProfile.Instance.ExportImport.CustomSize);

            Unit adjPageUnit = new Unit(PaperKind.Width, UnitType.Inch);
            // The usable width is the paper width minus the left and right margins. For example,
            // 8.5 in paper with 1 in margins on each side gives 6.5 in. Almost every width set
            // below is derived from this value.
            Unit tableWidth = ((adjPageUnit - PageLeft) - PageRight);

            //Document height
            Unit PageHt = new Unit(PaperKind.Height, UnitType.Inch);

            // The usable height is worked out the same way, for example 11 in minus 0.75 in top
            // and 0.75 in bottom gives 9.5 in. It is used in only one place, to size the chart
            // image when the chart gets its own page.
            Unit PageHeight = ((PageHt - PageTop) - PageBottom);

            //Resize the Document
            TabReport.Width = tableWidth;
            // The source line is built by filling a resource format string with a label text and
            // the file name part of DocumentName. The next line does the same with the directory
            // part.
            TabReport.SourceTextBox.Value = string.Format(InternalConstants.ResM.GetString(StringTable.GetString(22379)), StringTable.GetString(17924), Path.GetFileName(DocumentName));
            TabReport.PathTextBox.Value = string.Format(InternalConstants.ResM.GetString(StringTable.GetString(22211)), StringTable.GetString(20030), Path.GetDirectoryName(DocumentName));
            // The page number label extends from its current left edge to the right end of the
            // usable width, so its right edge lines up with the table edge.
            TabReport.PageNumberLabel.Width = tableWidth - TabReport.PageNumberLabel.Left;
            // Both sides of the comparison are cast to uint, so a negative device type value would
            // compare as a very large number. Device types above the looked-up bound get the full
            // detailed layout, and the rest get only the short header setup in the else branch.
            if ((uint)ProductInfo.DeviceType > (uint)IntTable.GetEnumValue(12284))
            {
                // Each of these items is made as wide as the usable width less its own fixed pixel
                // inset, with every inset read from a separate table entry.
                TabReport.EventsLegendText.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12288));
                TabReport.Spacer1.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12292));
                TabReport.Spacer2.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12296));
                TabReport.Spacer3.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12300));
                TabReport.Spacer4.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12304));
                TabReport.Spacer5.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12308));
                TabReport.Spacer6.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12312));
                TabReport.DownloadedTextBox.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12316));
                TabReport.ReadingsTimeZone.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12320));

                // This is called only after ReadingsTimeZone has its new width, so any sizing it
                // does works from the updated value.
                TabReport.ReportTimeZoneAutoSize();

                TabReport.RecorderInfoText.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12324));

                TabReport.LoggerChartImage.Width = tableWidth;
                // The chart image height scales with the usable width by a looked-up factor, so
                // the image keeps the same proportions on any paper width.
                TabReport.LoggerChartImage.Height = tableWidth * IntTable.GetDoubleValue(12328);

                TabReport.ReceiverNotesBox.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12336));
                TabReport.RecorderConfigLabel.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(12340));

                // When there are receiver notes, the box gets its visibility flag, the notes text
                // and a set spacer height. With no notes, only visibility flags for the box and
                // Spacer5 are set. Either way, Spacer5's height feeds into where the notes box is
                // placed further down.
                if (ReceiverNotes != string.Empty)
                {
                    TabReport.ReceiverNotesBox.Visible = IntTable.GetEnumValue(12344) != 0;
                    TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                    TabReport.Spacer5.Height = Unit.Pixel(IntTable.GetEnumValue(12348));
                }
                else
                {
                    TabReport.ReceiverNotesBox.Visible = IntTable.GetEnumValue(12352) != 0;
                    TabReport.Spacer5.Visible = IntTable.GetEnumValue(12356) != 0;
                }

                //Header description text width
                TabReport.LowAlarmTable.Body.Columns[IntTable.GetEnumValue(12360)].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12364))) / IntTable.GetDoubleValue(12368);
                // Table columns are sized twice: once on the body column and once on the column
                // group's report item, using the same form of expression. A change to one should
                // be matched in the other.
                TabReport.LowAlarmTable.ColumnGroups[IntTable.GetEnumValue(12376)].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12380))) / IntTable.GetDoubleValue(12384);
                TabReport.LowAlarmDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12392))) / IntTable.GetDoubleValue(12396);

                TabReport.HighAlarmTable.Body.Columns[IntTable.GetEnumValue(12404)].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12408))) / IntTable.GetDoubleValue(12412);
                TabReport.HighAlarmTable.ColumnGroups[IntTable.GetEnumValue(12420)].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12424))) / IntTable.GetDoubleValue(12428);
                TabReport.HighAlarmDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12436))) / IntTable.GetDoubleValue(12440);

                // The high-alarm label takes its Y position from the low-alarm label and gets a
                // new X at a fraction of the usable width. This puts the two labels in one row.
                PointU tmpSize = TabReport.LowAlarmLabel.Location;
                tmpSize.X = tableWidth / IntTable.GetDoubleValue(12448);
                TabReport.HighAlarmLabel.Location = tmpSize;

                // The high-alarm table is placed the same way, taking the low-alarm table's Y
                // position and an X set at a fraction of the usable width.
                tmpSize = TabReport.LowAlarmTable.Location;
                tmpSize.X = tableWidth / IntTable.GetDoubleValue(12456);
                TabReport.HighAlarmTable.Location = tmpSize;

                // Walks the events table columns from a start index to an end index in looked-up
                // steps, skipping one index. That skipped column keeps whatever width it already
                // had.
                for (int j = IntTable.GetEnumValue(12464); j < IntTable.GetEnumValue(12500); j += IntTable.GetEnumValue(12496))
                {
                    if (j != IntTable.GetEnumValue(12468))
                    {
                        TabReport.EventsTable.Body.Columns[j].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12472))) / IntTable.GetDoubleValue(12476);
                        TabReport.EventsTable.ColumnGroups[j].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12484))) / IntTable.GetDoubleValue(12488);
                    }
                }
                // The two events data text boxes get width fractions of their own, separate from
                // the column loop above.
                TabReport.EventsDataText1.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12504))) / IntTable.GetDoubleValue(12508);
                TabReport.EventsDataText2.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12516))) / IntTable.GetDoubleValue(12520);

                // For one device type, the configuration, recording, temperature, humidity and
                // alarm text fonts are made smaller. Each size is lowered from its current value,
                // so running this method twice on the same report lowers it twice.
                if ((int)ProductInfo.DeviceType == IntTable.GetEnumValue(12528))
                {
                    TabReport.ConfigLabelText.Style.Font.Size = TabReport.ConfigLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12532));
                    TabReport.ConfigDataText.Style.Font.Size = TabReport.ConfigDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12536));
                    TabReport.TempAlarmText.Style.Font.Size = TabReport.TempAlarmText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12540));
                    TabReport.HumAlarmText.Style.Font.Size = TabReport.HumAlarmText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12544));
                    TabReport.RecordsLabelText.Style.Font.Size = TabReport.RecordsLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12548));
                    TabReport.RecordsDataText.Style.Font.Size = TabReport.RecordsDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12552));
                    TabReport.TempLabelText.Style.Font.Size = TabReport.TempLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12556));
                    TabReport.TempDataText.Style.Font.Size = TabReport.TempDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12560));
                    TabReport.HumLabelText.Style.Font.Size = TabReport.HumLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12564));
                    TabReport.HumDataText.Style.Font.Size = TabReport.HumDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12568));
                    TabReport.LowAlarmLabelText.Style.Font.Size = TabReport.LowAlarmLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12572));
                    TabReport.LowAlarmDataText.Style.Font.Size = TabReport.LowAlarmDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12576));
                    TabReport.HighAlarmLabelText.Style.Font.Size = TabReport.HighAlarmLabelText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12580));
                    TabReport.HighAlarmDataText.Style.Font.Size = TabReport.HighAlarmDataText.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12584));
                }
                else
                {
                    // For other device types, some column groups in the config and recordings
                    // tables get visibility flags and fixed pixel widths in place of smaller
                    // fonts.
                    TabReport.ConfigTable.ColumnGroups[IntTable.GetEnumValue(12588)].Visible = IntTable.GetEnumValue(12592) != 0;
                    TabReport.ConfigTable.ColumnGroups[IntTable.GetEnumValue(12596)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(12600));

                    TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(12604)].Visible = IntTable.GetEnumValue(12608) != 0;
                    TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(12612)].Visible = IntTable.GetEnumValue(12616) != 0;
                    TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(12620)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(12624));
                    TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(12628)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(12632));
                }
                // The events fonts are reduced for every device type in this branch. Like the
                // sizes above, they are lowered relative to the current size.
                TabReport.EventsTimeText1.Style.Font.Size = TabReport.EventsTimeText1.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12636));
                TabReport.EventsDataText1.Style.Font.Size = TabReport.EventsDataText1.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12640));
                TabReport.EventsTimeText2.Style.Font.Size = TabReport.EventsTimeText2.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12644));
                TabReport.EventsDataText2.Style.Font.Size = TabReport.EventsDataText2.Style.Font.Size - Unit.Point(IntTable.GetEnumValue(12648));

                // For the matching device type, config and recording columns share a width
                // fraction plus a per-column pixel adjustment. Heights of the rows and text boxes
                // in these tables, and in the alarm tables, are also fixed in pixels.
                if ((int)ProductInfo.DeviceType == IntTable.GetEnumValue(12652))
                {
                    for (int col = IntTable.GetEnumValue(12656); col < IntTable.GetEnumValue(12712); col += IntTable.GetEnumValue(12708))
                    {
                        // Every column gets the same base width. The one column whose index equals
                        // the looked-up value gets one pixel adjustment, and all other columns get
                        // a different one.
                        TabReport.ConfigTable.Body.Columns[col].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12660))) / IntTable.GetDoubleValue(12664) + Unit.Pixel(col == IntTable.GetEnumValue(12672) ? IntTable.GetEnumValue(12680) : IntTable.GetEnumValue(12676));
                        TabReport.ConfigTable.ColumnGroups[col].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12684))) / IntTable.GetDoubleValue(12688) + Unit.Pixel(col == IntTable.GetEnumValue(12696) ? IntTable.GetEnumValue(12704) : IntTable.GetEnumValue(12700));
                    }
                    TabReport.ConfigDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12716))) / IntTable.GetDoubleValue(12720);
                    // The temperature and humidity alarm texts get the shared width fraction plus
                    // an extra fixed pixel amount.
                    TabReport.TempAlarmText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12728))) / IntTable.GetDoubleValue(12732) + Unit.Pixel(IntTable.GetEnumValue(12740));
                    TabReport.HumAlarmText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12744))) / IntTable.GetDoubleValue(12748) + Unit.Pixel(IntTable.GetEnumValue(12756));
                    // The row height and the heights of the text boxes in that row are set from
                    // separate table entries, one per item.
                    TabReport.ConfigTable.Body.Rows[IntTable.GetEnumValue(12760)].Height = Unit.Pixel(IntTable.GetEnumValue(12764));
                    TabReport.ConfigLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12768));
                    TabReport.ConfigDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12772));
                    TabReport.TempAlarmText.Height = Unit.Pixel(IntTable.GetEnumValue(12776));
                    TabReport.HumAlarmText.Height = Unit.Pixel(IntTable.GetEnumValue(12780));

                    for (int col = IntTable.GetEnumValue(12784); col < IntTable.GetEnumValue(12840); col += IntTable.GetEnumValue(12836))
                    {
                        // Here the adjustment is picked by a modulo test. Columns whose index is a
                        // multiple of the looked-up divisor get one pixel adjustment, and the
                        // others get the second one.
                        TabReport.RecordingsTable.Body.Columns[col].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12788))) / IntTable.GetDoubleValue(12792) + Unit.Pixel(col % IntTable.GetEnumValue(12800) == 0 ? IntTable.GetEnumValue(12808) : IntTable.GetEnumValue(12804));
                        TabReport.RecordingsTable.ColumnGroups[col].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12812))) / IntTable.GetDoubleValue(12816) + Unit.Pixel(col % IntTable.GetEnumValue(12824) == 0 ? IntTable.GetEnumValue(12832) : IntTable.GetEnumValue(12828));
                    }
                    // The data text widths add a fixed pixel amount to their fraction, while the
                    // label widths use the fraction alone.
                    TabReport.RecordsDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12844))) / IntTable.GetDoubleValue(12848) + Unit.Pixel(IntTable.GetEnumValue(12856));
                    TabReport.TempLabelText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12860))) / IntTable.GetDoubleValue(12864);
                    TabReport.TempDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12872))) / IntTable.GetDoubleValue(12876) + Unit.Pixel(IntTable.GetEnumValue(12884));
                    TabReport.HumLabelText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12888))) / IntTable.GetDoubleValue(12892);
                    TabReport.HumDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(12900))) / IntTable.GetDoubleValue(12904) + Unit.Pixel(IntTable.GetEnumValue(12912));
                    TabReport.RecordingsTable.Body.Rows[IntTable.GetEnumValue(12916)].Height = Unit.Pixel(IntTable.GetEnumValue(12920));
                    TabReport.RecordsLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12924));
                    TabReport.RecordsDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12928));
                    TabReport.TempLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12932));
                    TabReport.TempDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12936));
                    TabReport.HumLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12940));
                    TabReport.HumDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12944));

                    // The alarm tables' row and text heights are fixed in this branch only. The
                    // other device branch leaves them unchanged.
                    TabReport.LowAlarmTable.Body.Rows[IntTable.GetEnumValue(12948)].Height = Unit.Pixel(IntTable.GetEnumValue(12952));
                    TabReport.LowAlarmLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12956));
                    TabReport.LowAlarmDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12960));

                    TabReport.HighAlarmTable.Body.Rows[IntTable.GetEnumValue(12964)].Height = Unit.Pixel(IntTable.GetEnumValue(12968));
                    TabReport.HighAlarmLabelText.Height = Unit.Pixel(IntTable.GetEnumValue(12972));
                    TabReport.HighAlarmDataText.Height = Unit.Pixel(IntTable.GetEnumValue(12976));
                }
                else
                {
                    // In this branch the first sized column of each table has a fixed pixel width,
                    // and the columns in the looped range share what is left of the usable width
                    // by a divisor.
                    TabReport.ConfigTable.Body.Columns[IntTable.GetEnumValue(12980)].Width = Unit.Pixel(IntTable.GetEnumValue(12984));
                    TabReport.ConfigTable.ColumnGroups[IntTable.GetEnumValue(12988)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(12992));
                    for (int col = IntTable.GetEnumValue(12996); col < IntTable.GetEnumValue(13028); col += IntTable.GetEnumValue(13024))
                    {
                        TabReport.ConfigTable.Body.Columns[col].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13000))) / IntTable.GetDoubleValue(13004);
                        TabReport.ConfigTable.ColumnGroups[col].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13012))) / IntTable.GetDoubleValue(13016);
                    }
                    TabReport.ConfigLabelText.Width = Unit.Pixel(IntTable.GetEnumValue(13032));
                    TabReport.ConfigDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13036))) / IntTable.GetDoubleValue(13040);
                    TabReport.TempAlarmText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13048))) / IntTable.GetDoubleValue(13052);

                    TabReport.RecordsLabelText.Width = Unit.Pixel(IntTable.GetEnumValue(13060));
                    TabReport.RecordingsTable.Body.Columns[IntTable.GetEnumValue(13064)].Width = Unit.Pixel(IntTable.GetEnumValue(13068));
                    TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(13072)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(13076));
                    // This loop uses its own start, end and step entries, so the range of
                    // recording columns it resizes can differ from the config table loop above.
                    for (int col = IntTable.GetEnumValue(13080); col < IntTable.GetEnumValue(13112); col += IntTable.GetEnumValue(13108))
                    {
                        TabReport.RecordingsTable.Body.Columns[col].Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13084))) / IntTable.GetDoubleValue(13088);
                        TabReport.RecordingsTable.ColumnGroups[col].ReportItem.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13096))) / IntTable.GetDoubleValue(13100);
                    }
                    TabReport.RecordsDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13116))) / IntTable.GetDoubleValue(13120);
                    TabReport.TempLabelText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13128))) / IntTable.GetDoubleValue(13132);
                    TabReport.TempDataText.Width = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13140))) / IntTable.GetDoubleValue(13144);

                    // The row-group count is checked before indexing back from the end of the
                    // collection. Only the group at that index gets its height set.
                    if (TabReport.RecordingsTable.RowGroups.Count > IntTable.GetEnumValue(13152))
                    {
                        TabReport.RecordingsTable.RowGroups[TabReport.RecordingsTable.RowGroups.Count - IntTable.GetEnumValue(13156)].ReportItem.Height = Unit.Pixel(IntTable.GetEnumValue(13160));
                    }
                }
                // When the notes text is longer than a looked-up length, Spacer5's height is
                // replaced. This comes after the earlier assignment, so this value takes
                // precedence.
                if (ReceiverNotes.Length > IntTable.GetEnumValue(13164))
                {
                    TabReport.Spacer5.Height = Unit.Pixel(IntTable.GetEnumValue(13168));
                }
                //Edits for events table and notes box
                TabReport.EventsInfoLabel.Top = TabReport.LoggerChartImage.Location.Y + TabReport.LoggerChartImage.Height;
                // The events label, then the events table, then the notes box are stacked below
                // the chart image, each starting at the previous item's Y plus its height. Because
                // of that chain, every height used here must already be final, including
                // Spacer5's.
                TabReport.EventsTable.Top = TabReport.EventsInfoLabel.Location.Y + TabReport.EventsInfoLabel.Height;
                TabReport.ReceiverNotesBox.Top = TabReport.EventsTable.Location.Y + TabReport.EventsTable.Height + TabReport.Spacer5.Height;
            }
            else
            {
                // Device types outside the detailed range only get a report header visibility
                // flag, a fixed header height and a chart section visibility flag.
                TabReport.ReportHeader.Visible = IntTable.GetEnumValue(13172) != 0;
                TabReport.ReportHeader.Height = Unit.Pixel(IntTable.GetEnumValue(13176));
                TabReport.ChartSection.Visible = IntTable.GetEnumValue(13180) != 0;
            }
            // The first branch runs when chart printing is off, or when the size is not custom and
            // the device type is above the looked-up bound. It fills the chart image from
            // Common.GetLTSRChart and gives the section a fixed height. Otherwise the chart is
            // stretched to fill the page.
            if (!UserProfile.Instance.ExportImport.PrintChart || (!UserProfile.Instance.ExportImport.CustomSize && (uint)ProductInfo.DeviceType > (uint)IntTable.GetEnumValue(13184)))
            {
                TabReport.ChartSection.Visible = IntTable.GetEnumValue(13188) != 0;
                Image tmpImage = Common.GetLTSRChart();
                TabReport.ChartImage.Value = tmpImage;
                // The page-break kind is stored in IntTable as a number and cast to Telerik's
                // PageBreak enumeration.
                TabReport.ChartSection.PageBreak = (Telerik.Reporting.PageBreak)IntTable.GetEnumValue(13192);
                TabReport.ChartSection.Height = Unit.Pixel(IntTable.GetEnumValue(13196));
            }
            else
            {
                TabReport.ChartSection.Visible = IntTable.GetEnumValue(13200) != 0;
                TabReport.ChartSection.PageBreak = (Telerik.Reporting.PageBreak)IntTable.GetEnumValue(13204);
                // The chart image uses the usable width and height, each less a pixel inset. This
                // is the only place the usable height is used.
                TabReport.ChartImage.Width = tableWidth - Unit.Pixel(IntTable.GetEnumValue(13208));
                TabReport.ChartImage.Height = PageHeight - Unit.Pixel(IntTable.GetEnumValue(13212));
            }

            // For every device type except the one that is looked up, one column group in each of
            // the three data list tables gets a visibility flag and a fixed pixel width.
            if ((int)ProductInfo.DeviceType != IntTable.GetEnumValue(13216))
            {
                TabReport.DataListTable.ColumnGroups[IntTable.GetEnumValue(13220)].Visible = IntTable.GetEnumValue(13224) != 0;
                TabReport.DataListTable.ColumnGroups[IntTable.GetEnumValue(13228)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(13232));
                TabReport.DataListTable2.ColumnGroups[IntTable.GetEnumValue(13236)].Visible = IntTable.GetEnumValue(13240) != 0;
                TabReport.DataListTable2.ColumnGroups[IntTable.GetEnumValue(13244)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(13248));
                TabReport.DataListTable3.ColumnGroups[IntTable.GetEnumValue(13252)].Visible = IntTable.GetEnumValue(13256) != 0;
                TabReport.DataListTable3.ColumnGroups[IntTable.GetEnumValue(13260)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(13264));
            }
            // The detail section holds the data list. When the data list is printed, it gets a
            // visibility flag, a page-break kind and column widths.
            if (!UserProfile.Instance.ExportImport.PrintDataList)
            {
                TabReport.detail.Visible = IntTable.GetEnumValue(13268) != 0;
            }
            else
            {
                TabReport.detail.Visible = IntTable.GetEnumValue(13272) != 0;
                TabReport.detail.PageBreak = (Telerik.Reporting.PageBreak)IntTable.GetEnumValue(13276);

                // The date and time columns of the first data list table use the Document's
                // datelength and timelength pixel values. Each is applied to the body column, the
                // header item, the label and the text box, so all four stay the same width.
                TabReport.DataListTable.Body.Columns[IntTable.GetEnumValue(13280)].Width = Unit.Pixel(datelength);
                TabReport.DataListTable.ColumnGroups[IntTable.GetEnumValue(13284)].ReportItem.Width = Unit.Pixel(datelength);
                TabReport.ListDateLabel.Width = Unit.Pixel(datelength);
                TabReport.ListDateText.Width = Unit.Pixel(datelength);
                TabReport.DataListTable.Body.Columns[IntTable.GetEnumValue(13288)].Width = Unit.Pixel(timelength);
                TabReport.DataListTable.ColumnGroups[IntTable.GetEnumValue(13292)].ReportItem.Width = Unit.Pixel(timelength);
                TabReport.ListTimeLabel.Width = Unit.Pixel(timelength);
                TabReport.ListTimeText.Width = Unit.Pixel(timelength);

                // The second and third data list tables are moved to fixed pixel tops. They are
                // only sized, moved sideways and given a visibility flag when the column count
                // allows.
                TabReport.DataListTable2.Top = Unit.Pixel(IntTable.GetEnumValue(13296));
                TabReport.DataListTable3.Top = Unit.Pixel(IntTable.GetEnumValue(13300));

                // When columns is above the looked-up count, the second table gets the same date
                // and time widths and is moved right by tablesize, with an extra pixel offset for
                // one device type.
                if (columns > IntTable.GetEnumValue(13304))
                {
                    TabReport.DataListTable2.Body.Columns[IntTable.GetEnumValue(13308)].Width = Unit.Pixel(datelength);
                    TabReport.DataListTable2.ColumnGroups[IntTable.GetEnumValue(13312)].ReportItem.Width = Unit.Pixel(datelength);
                    TabReport.ListDateLabel2.Width = Unit.Pixel(datelength);
                    TabReport.ListDateText2.Width = Unit.Pixel(datelength);
                    TabReport.DataListTable2.Body.Columns[IntTable.GetEnumValue(13316)].Width = Unit.Pixel(timelength);
                    TabReport.DataListTable2.ColumnGroups[IntTable.GetEnumValue(13320)].ReportItem.Width = Unit.Pixel(timelength);
                    TabReport.ListTimeLabel2.Width = Unit.Pixel(timelength);
                    TabReport.ListTimeText2.Width = Unit.Pixel(timelength);
                    //Columns are wider so shift them in
                    if ((int)ProductInfo.DeviceType == IntTable.GetEnumValue(13324))
                        TabReport.DataListTable2.Left = Unit.Pixel(tablesize + IntTable.GetEnumValue(13328));
                    else
                        TabReport.DataListTable2.Left = Unit.Pixel(tablesize);

                    TabReport.DataListTable2.Visible = IntTable.GetEnumValue(13332) != 0;
                }
                // The third table is set up only when columns equals the looked-up count. It is
                // placed at a multiple of tablesize, again with an extra offset for one device
                // type, so it sits beside the second table.
                if (columns == IntTable.GetEnumValue(13336))
                {
                    TabReport.DataListTable3.Body.Columns[IntTable.GetEnumValue(13340)].Width = Unit.Pixel(datelength);
                    TabReport.DataListTable3.ColumnGroups[IntTable.GetEnumValue(13344)].ReportItem.Width = Unit.Pixel(datelength);
                    TabReport.ListDateLabel3.Width = Unit.Pixel(datelength);
                    TabReport.ListDateText3.Width = Unit.Pixel(datelength);
                    TabReport.DataListTable3.Body.Columns[IntTable.GetEnumValue(13348)].Width = Unit.Pixel(timelength);
                    TabReport.DataListTable3.ColumnGroups[IntTable.GetEnumValue(13352)].ReportItem.Width = Unit.Pixel(timelength);
                    TabReport.ListTimeLabel3.Width = Unit.Pixel(timelength);
                    TabReport.ListTimeText3.Width = Unit.Pixel(timelength);

                    if ((int)ProductInfo.DeviceType == IntTable.GetEnumValue(13356))
                        TabReport.DataListTable3.Left = Unit.Pixel(tablesize * IntTable.GetEnumValue(13360) + IntTable.GetEnumValue(13364));
                    else
                        TabReport.DataListTable3.Left = Unit.Pixel(tablesize * IntTable.GetEnumValue(13368));
                    TabReport.DataListTable3.Visible = IntTable.GetEnumValue(13372) != 0;
                }

                // SummaryAutoSize runs before the detail height is set. The detail section is then
                // sized to the first data list table's height plus a fixed pixel margin.
                TabReport.SummaryAutoSize();
                TabReport.detail.Height = TabReport.DataListTable.Height + Unit.Pixel(IntTable.GetEnumValue(13376));
            }
            if (!UserProfile.Instance.ExportImport.PrintSummary)
            {
                TabReport.SummaryFooter.Visible = IntTable.GetEnumValue(13380) != 0;
            }
            else
            {
                TabReport.SummaryFooter.Visible = IntTable.GetEnumValue(13384) != 0;
                TabReport.SummaryFooter.PageBreak = (Telerik.Reporting.PageBreak)IntTable.GetEnumValue(13388);
                // The column width is a fraction of the usable width, and a different fraction is
                // used for device types other than the looked-up one. It is then limited by a
                // lower and an upper pixel bound.
                Unit stringWidth = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13392))) / IntTable.GetDoubleValue(13396);
                if ((int)ProductInfo.DeviceType != IntTable.GetEnumValue(13404))
                {
                    stringWidth = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13408))) / IntTable.GetDoubleValue(13412);
                }
                // When the width falls below the lower bound, or rises above the upper one, it is
                // replaced by a fixed pixel width from its own table entry.
                if (stringWidth < Unit.Pixel(IntTable.GetEnumValue(13420)))
                {
                    stringWidth = Unit.Pixel(IntTable.GetEnumValue(13424));
                }
                if (stringWidth > Unit.Pixel(IntTable.GetEnumValue(13428)))
                {
                    stringWidth = Unit.Pixel(IntTable.GetEnumValue(13432));
                }

                // The first summary column is the clamped width plus a fixed pixel amount, and the
                // second is exactly the clamped width.
                TabReport.SummaryStatisticsTable.Body.Columns[IntTable.GetEnumValue(13436)].Width = stringWidth + Unit.Pixel(IntTable.GetEnumValue(13440));
                TabReport.SummaryStatisticsTable.ColumnGroups[IntTable.GetEnumValue(13444)].ReportItem.Width = stringWidth + Unit.Pixel(IntTable.GetEnumValue(13448));
                TabReport.SummaryStats1.Width = stringWidth + Unit.Pixel(IntTable.GetEnumValue(13452));
                TabReport.SummaryStatisticsTable.Body.Columns[IntTable.GetEnumValue(13456)].Width = stringWidth;
                TabReport.SummaryStatisticsTable.ColumnGroups[IntTable.GetEnumValue(13460)].ReportItem.Width = stringWidth;
                TabReport.SummaryStats2.Width = stringWidth;
                // For device types other than the looked-up one, one column group gets a
                // visibility flag and a fixed width. For that device type, a third statistics
                // column is sized like the second.
                if ((int)ProductInfo.DeviceType != IntTable.GetEnumValue(13464))
                {
                    TabReport.SummaryStatisticsTable.ColumnGroups[IntTable.GetEnumValue(13468)].Visible = IntTable.GetEnumValue(13472) != 0;
                    TabReport.SummaryStatisticsTable.ColumnGroups[IntTable.GetEnumValue(13476)].ReportItem.Width = Unit.Pixel(IntTable.GetEnumValue(13480));
                }
                else
                {
                    TabReport.SummaryStatisticsTable.Body.Columns[IntTable.GetEnumValue(13484)].Width = stringWidth;
                    TabReport.SummaryStatisticsTable.ColumnGroups[IntTable.GetEnumValue(13488)].ReportItem.Width = stringWidth;
                    TabReport.SummaryStats3.Width = stringWidth;
                }
            }
            // The day summary is skipped when it is not requested, when Common.HasDaySummary
            // reports no day summary for the product, or when the device type is zero. The early
            // return means nothing after this block runs in those cases.
            if (!UserProfile.Instance.ExportImport.PrintDaySummary || !Common.HasDaySummary(ProductInfo) || (uint)ProductInfo.DeviceType == 0u)
            {
                TabReport.DaySummarySection.Visible = IntTable.GetEnumValue(13492) != 0;
                return;
            }
            TabReport.DaySummarySection.Visible = IntTable.GetEnumValue(13496) != 0;
            TabReport.DaySummarySection.PageBreak = (Telerik.Reporting.PageBreak)IntTable.GetEnumValue(13500);
            TabReport.DaySummaryTable.Visible = IntTable.GetEnumValue(13504) != 0;

            // The day summary column width is a fraction of the usable width, limited by a lower
            // and an upper pixel bound in the same way as the summary width.
            Unit TableStringWidth = (tableWidth - Unit.Pixel(IntTable.GetEnumValue(13508))) / IntTable.GetDoubleValue(13512);
            if (TableStringWidth < Unit.Pixel(IntTable.GetEnumValue(13520)))
            {
                TableStringWidth = Unit.Pixel(IntTable.GetEnumValue(13524));
            }
            if (TableStringWidth > Unit.Pixel(IntTable.GetEnumValue(13528)))
            {
                TableStringWidth = Unit.Pixel(IntTable.GetEnumValue(13532));
            }
            // The date, above-trigger and below-trigger columns all get the same clamped width,
            // set on the body column, the header item and the text box for each one.
            TabReport.DaySummaryTable.Body.Columns[IntTable.GetEnumValue(13536)].Width = TableStringWidth;
            TabReport.DaySummaryTable.ColumnGroups[IntTable.GetEnumValue(13540)].ReportItem.Width = TableStringWidth;
            TabReport.DaySummaryDate.Width = TableStringWidth;
            TabReport.DaySummaryTable.Body.Columns[IntTable.GetEnumValue(13544)].Width = TableStringWidth;
            TabReport.DaySummaryTable.ColumnGroups[IntTable.GetEnumValue(13548)].ReportItem.Width = TableStringWidth;
            TabReport.DaySummaryAboveTrigger.Width = TableStringWidth;
            TabReport.DaySummaryTable.Body.Columns[IntTable.GetEnumValue(13552)].Width = TableStringWidth;
            TabReport.DaySummaryTable.ColumnGroups[IntTable.GetEnumValue(13556)].ReportItem.Width = TableStringWidth;
            TabReport.DaySummaryBelowTrigger.Width = TableStringWidth;
        }
    }
}
