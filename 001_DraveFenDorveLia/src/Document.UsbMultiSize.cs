/*
 * Lays out a USB multi-report page so that its content fits the printable width of the page.
 * ReportAdjustSize works out that width from the paper size, orientation and margins. It then
 * sizes text boxes, the chart image and the alarm, events, config and recordings tables from it,
 * using offsets and divisors read from IntTable. It also fills in the source and page-number texts
 * and shows or hides the receiver notes. Finally it compares the width with the one kept in
 * previouswidth, so a width change after the first load can set reportneedsrefresh.
 */
using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        internal void ReportAdjustSize(USBMultiReport TabReport)
        {
            Telerik.Reporting.Drawing.Unit mainwidth;
            Telerik.Reporting.Drawing.Unit leftmargin;
            Telerik.Reporting.Drawing.Unit rightmargin;
            Telerik.Reporting.Drawing.Unit width3;
            Telerik.Reporting.Drawing.SizeU sizeu;
            // Starts from the portrait paper width. In landscape, the horizontal extent is the
            // paper's height instead.
            sizeu = TabReport.PageSettings.PaperSize;
            mainwidth = sizeu.Width;
            leftmargin = TabReport.PageSettings.Margins.Left;
            rightmargin = TabReport.PageSettings.Margins.Right;
            if (TabReport.PageSettings.Landscape)
            {
                sizeu = TabReport.PageSettings.PaperSize;
                mainwidth = sizeu.Height;
            }
            ;
            // Printable width is the page width minus both margins. For example, 21.0 cm paper
            // with 1.0 cm margins gives 19.0 cm; in landscape, 29.7 cm paper height gives 27.7 cm.
            // Every width below is derived from width3, so this value must be set first.
            width3 = ((mainwidth - leftmargin) - rightmargin);
            TabReport.Width = width3;
            TabReport.AlarmStateList.Width = Styles.UnitFromCM(IntTable.GetEnumValue(10768));
            TabReport.AlarmStateList.Height = Styles.UnitFromCM(IntTable.GetEnumValue(10772));
            // Each of these boxes is narrowed by a fixed centimetre offset, keeping it inside the
            // printable area next to neighbouring items.
            TabReport.DownloadedTextBox.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10776)));
            TabReport.ReadingsTimeZone.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10780)));
            // Runs after the first boxes have been sized and before the rest of the items are laid
            // out.
            Styles.ReportPositionNonDefaultPages(TabReport);
            TabReport.RecorderInfoText.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10784)));
            TabReport.LoggerChartImage.SizeMode = (Telerik.Reporting.Drawing.ImageSizeMode)IntTable.GetEnumValue(10788);
            TabReport.LoggerChartImage.Width = width3;
            // The chart keeps a fixed aspect ratio to the printable width. A factor of 0.5 on a 19
            // cm width would give a 9.5 cm tall image.
            TabReport.LoggerChartImage.Height = (width3 * IntTable.GetDoubleValue(10792));
            TabReport.ReceiverNotesBox.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10800)));
            // Shows a localized label, a separator and only the file-name part of the document's
            // full path, so the directory is not printed.
            TabReport.SourceTextBox.Value = string.Concat(InternalConstants.ResM.GetString(StringTable.GetString(22379)), StringTable.GetString(17924), PathGetFileName.Format(PathGetFullPath.Read(DocumentName)));
            TabReport.SourceTextBox.Width = width3;
            // Stretches the label from its current left edge to the printable right edge. Its Left
            // must already be positioned.
            TabReport.PageNumberLabel.Width = (width3 - TabReport.PageNumberLabel.Left);
            Telerik.Reporting.TextBox textBox = TabReport.PageNumberLabel;
            // The label text is built by concatenating pieces stored at table-given indices.
            // Literal strings alternate with strings looked up through the resource manager.
            string[] values = new string[IntTable.GetEnumValue(10804)];
            values[IntTable.GetEnumValue(10808)] = StringTable.GetString(22408);
            values[IntTable.GetEnumValue(10812)] = InternalConstants.ResM.GetString(StringTable.GetString(22417));
            values[IntTable.GetEnumValue(10816)] = StringTable.GetString(22454);
            values[IntTable.GetEnumValue(10820)] = InternalConstants.ResM.GetString(StringTable.GetString(22495));
            values[IntTable.GetEnumValue(10824)] = StringTable.GetString(22530);
            textBox.Value = string.Concat(values);
            // Each column gets an equal share of the reduced width, plus a per-column extra; one
            // table-given column receives a different extra. The ColumnGroups index is a fixed
            // table value, not the loop variable.
            for (int column = IntTable.GetEnumValue(10828); (column < IntTable.GetEnumValue(10888)); column += IntTable.GetEnumValue(10884))
            {
                TabReport.LowAlarmTable.Body.Columns[column].Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10832))) / IntTable.GetDoubleValue(10836)) + ((column == IntTable.GetEnumValue(10844)) ? Styles.UnitFromCM(IntTable.GetEnumValue(10852)) : Styles.UnitFromCM(IntTable.GetEnumValue(10848))));
                TabReport.LowAlarmTable.ColumnGroups[IntTable.GetEnumValue(10856)].ReportItem.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10860))) / IntTable.GetDoubleValue(10864)) + ((column == IntTable.GetEnumValue(10872)) ? Styles.UnitFromCM(IntTable.GetEnumValue(10880)) : Styles.UnitFromCM(IntTable.GetEnumValue(10876))));
            }
            ;
            // The row cells use the same share-of-width formula as the table columns so that they
            // line up with them. Row 4 adds an extra width on top.
            TabReport.LowAlarmRow2.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10892))) / IntTable.GetDoubleValue(10896));
            TabReport.LowAlarmRow3.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10904))) / IntTable.GetDoubleValue(10908));
            TabReport.LowAlarmRow4.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10916))) / IntTable.GetDoubleValue(10920)) + Styles.UnitFromCM(IntTable.GetEnumValue(10928)));
            TabReport.LowAlarmRow5.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10932))) / IntTable.GetDoubleValue(10936));
            TabReport.LowAlarmTable.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10944)));
            // Same sizing scheme as the low-alarm table, with its own offsets, divisors and
            // special column.
            for (int column = IntTable.GetEnumValue(10948); (column < IntTable.GetEnumValue(11008)); column += IntTable.GetEnumValue(11004))
            {
                TabReport.HighAlarmTable.Body.Columns[column].Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10952))) / IntTable.GetDoubleValue(10956)) + ((column == IntTable.GetEnumValue(10964)) ? Styles.UnitFromCM(IntTable.GetEnumValue(10972)) : Styles.UnitFromCM(IntTable.GetEnumValue(10968))));
                TabReport.HighAlarmTable.ColumnGroups[IntTable.GetEnumValue(10976)].ReportItem.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(10980))) / IntTable.GetDoubleValue(10984)) + ((column == IntTable.GetEnumValue(10992)) ? Styles.UnitFromCM(IntTable.GetEnumValue(11000)) : Styles.UnitFromCM(IntTable.GetEnumValue(10996))));
            }
            ;
            TabReport.HighAlarmRow2.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11012))) / IntTable.GetDoubleValue(11016));
            TabReport.HighAlarmRow3.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11024))) / IntTable.GetDoubleValue(11028));
            TabReport.HighAlarmRow4.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11036))) / IntTable.GetDoubleValue(11040)) + Styles.UnitFromCM(IntTable.GetEnumValue(11048)));
            TabReport.HighAlarmRow5.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11052))) / IntTable.GetDoubleValue(11056));
            TabReport.HighAlarmTable.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11064)));
            // One table-given column is skipped and keeps its designed width. All other columns
            // get an equal share of the reduced width.
            for (int column = IntTable.GetEnumValue(11068); (column < IntTable.GetEnumValue(11104)); column += IntTable.GetEnumValue(11100))
            {
                if ((column != IntTable.GetEnumValue(11072)))
                {
                    TabReport.EventsTable.Body.Columns[column].Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11076))) / IntTable.GetDoubleValue(11080));
                    TabReport.EventsTable.ColumnGroups[column].ReportItem.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11088))) / IntTable.GetDoubleValue(11092));
                }
            }
            ;
            // With notes present, the footer, notes box and spacer are resized and the box is
            // shown. With no notes, the box is hidden and the footer and spacer get other heights.
            if ((this.ReceiverNotes != ""))
            {
                TabReport.LTSimpleFooter.Height = Styles.UnitFromCM(IntTable.GetEnumValue(11108));
                TabReport.ReceiverNotesBox.Visible = (IntTable.GetEnumValue(11112) != 0);
                TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                TabReport.Spacer5.Height = Styles.UnitFromCM(IntTable.GetEnumValue(11116));
                Telerik.Reporting.HtmlTextBox htmlTextBox1 = TabReport.ReceiverNotesBox;
                Telerik.Reporting.Drawing.PointU eventstablelocation = TabReport.EventsTable.Location;
                // Places the notes box to the right of the events table, leaving a gap equal to
                // the spacer's width. This depends on the events table width having been set by
                // the loop above.
                htmlTextBox1.Left = ((eventstablelocation.X + TabReport.EventsTable.Width) + TabReport.Spacer5.Width);
            }
            else
            {
                TabReport.ReceiverNotesBox.Visible = (IntTable.GetEnumValue(11120) != 0);
                TabReport.LTSimpleFooter.Height = Styles.UnitFromCM(IntTable.GetEnumValue(11124));
                TabReport.Spacer5.Height = Styles.UnitFromCM(IntTable.GetEnumValue(11128));
            }
            ;
            // Matches the event text cells to the events table's column share.
            TabReport.EventsDataText1.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11132))) / IntTable.GetDoubleValue(11136));
            TabReport.EventsDataText2.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11144))) / IntTable.GetDoubleValue(11148));
            // Shrinks the event fonts only before the report has loaded and only on the first
            // load. Later calls would otherwise subtract from the base font size again.
            if (!ReportLoaded)
            {
                if (firstload)
                {
                    TabReport.EventsTimeText1.Style.Font.Size = (InternalConstants.ReportFontSize - Telerik.Reporting.Drawing.Unit.Point(IntTable.GetEnumValue(11156)));
                    TabReport.EventsDataText1.Style.Font.Size = (InternalConstants.ReportFontSize - Telerik.Reporting.Drawing.Unit.Point(IntTable.GetEnumValue(11160)));
                    TabReport.EventsTimeText2.Style.Font.Size = (InternalConstants.ReportFontSize - Telerik.Reporting.Drawing.Unit.Point(IntTable.GetEnumValue(11164)));
                    TabReport.EventsDataText2.Style.Font.Size = (InternalConstants.ReportFontSize - Telerik.Reporting.Drawing.Unit.Point(IntTable.GetEnumValue(11168)));
                }
            }
            ;
            // Column 0 gets a different extra width from the other config columns. This is tested
            // against the literal 0 rather than a table value.
            for (int column = IntTable.GetEnumValue(11172); (column < IntTable.GetEnumValue(11220)); column += IntTable.GetEnumValue(11216))
            {
                TabReport.ConfigTable.Body.Columns[column].Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11176))) / IntTable.GetDoubleValue(11180)) + ((column == 0) ? Styles.UnitFromCM(IntTable.GetEnumValue(11192)) : Styles.UnitFromCM(IntTable.GetEnumValue(11188))));
                TabReport.ConfigTable.ColumnGroups[column].ReportItem.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11196))) / IntTable.GetDoubleValue(11200)) + ((column == 0) ? Styles.UnitFromCM(IntTable.GetEnumValue(11212)) : Styles.UnitFromCM(IntTable.GetEnumValue(11208))));
            }
            ;
            // The config data cells follow the same share-plus-extra formula as the config table
            // columns.
            TabReport.ConfigData1.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11224))) / IntTable.GetDoubleValue(11228)) + Styles.UnitFromCM(IntTable.GetEnumValue(11236)));
            TabReport.ConfigData2.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11240))) / IntTable.GetDoubleValue(11244)) + Styles.UnitFromCM(IntTable.GetEnumValue(11252)));
            TabReport.ConfigData3.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11256))) / IntTable.GetDoubleValue(11260)) + Styles.UnitFromCM(IntTable.GetEnumValue(11268)));
            // Two recordings columns at table-given indices are sized. The label cell matches the
            // first, and the data cell matches the second with its extra width.
            TabReport.RecordingsTable.Body.Columns[IntTable.GetEnumValue(11272)].Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11276))) / IntTable.GetDoubleValue(11280));
            TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(11288)].ReportItem.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11292))) / IntTable.GetDoubleValue(11296));
            TabReport.RecordsLabelText.Width = ((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11304))) / IntTable.GetDoubleValue(11308));
            TabReport.RecordingsTable.Body.Columns[IntTable.GetEnumValue(11316)].Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11320))) / IntTable.GetDoubleValue(11324)) + Styles.UnitFromCM(IntTable.GetEnumValue(11332)));
            TabReport.RecordingsTable.ColumnGroups[IntTable.GetEnumValue(11336)].ReportItem.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11340))) / IntTable.GetDoubleValue(11344)) + Styles.UnitFromCM(IntTable.GetEnumValue(11352)));
            TabReport.RecordsDataText.Width = (((width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11356))) / IntTable.GetDoubleValue(11360)) + Styles.UnitFromCM(IntTable.GetEnumValue(11368)));
            TabReport.RecordingsTable.Width = (width3 - Styles.UnitFromCM(IntTable.GetEnumValue(11372)));
            // After the first load, any change in printable width, for example from switching
            // orientation, assigns the refresh flag from a table value. On the first load only the
            // width is recorded, so no comparison is made against an unset value.
            if (!firstload)
            {
                if ((previouswidth != width3))
                {
                    reportneedsrefresh = (IntTable.GetEnumValue(11376) != 0);
                }
                ;
                // The current width is stored after the comparison so that the next call compares
                // against this layout.
                previouswidth = width3;
            }
            else
            {
                previouswidth = width3;
            }
            ;
        }

    }
}
