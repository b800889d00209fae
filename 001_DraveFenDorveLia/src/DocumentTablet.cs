/*
 * Sizes and lays out a report whose class is FullIsotagReport so that every section fits the
 * printable width and height taken from the profile's page setup and export settings. Margins and
 * paper size give a content width and height, and almost every text box, table column, image and
 * section is then sized or placed from those two values, usually as content width minus a pixel
 * inset, sometimes divided among columns. Items stacked vertically take their top from the item
 * above, so an item must be sized before the item below is placed. Export flags choose which
 * sections are configured, and document fields (DocumentName, ReceiverNotes, columns, datelength,
 * timelength, tablesize) feed the text and the data list layout.
 */
using System.Drawing.Printing;
using Singletons;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Reads the page setup and export settings again from the profile instance at each use
        /// instead of caching them, so every width set here comes from the same contentWidth; the
        /// order of the steps matters wherever one item's top is computed from another item's top
        /// and height.
        /// </summary>
        private void ReportAdjustSize(FullIsotagReport TabReport)
        {
            // Each margin starts as default(Unit) because UnitConstructByRef fills it through ref,
            // converting the page setup value to its unit type.
            Unit marginLeft = default(Unit);
            // Margins are read one at a time from PageSetup; each has its own table-driven
            // UnitType, so the subtractions further down combine Units that may be in different
            // unit types.
            UnitConstructByRef.InvokeStatic(ref marginLeft, PageSetupLeftMarginGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13560));
            Unit marginRight = default(Unit);
            UnitConstructByRef.InvokeStatic(ref marginRight, PageSetupRightMarginGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13564));
            Unit marginTop = default(Unit);
            UnitConstructByRef.InvokeStatic(ref marginTop, PageSetupTopMarginGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13568));
            Unit marginBottom = default(Unit);
            UnitConstructByRef.InvokeStatic(ref marginBottom, PageSetupBottomMarginGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13572));
            // Sets the font name on the report's own style before any child is sized, using the
            // InternalConstants.ReportFont value.
            ReportFontNameSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport)), InternalConstants.ReportFont);
            // Builds the PaperSize from the export paper kind together with the custom-size flag;
            // that same flag later chooses the chart height factors, so both decisions come from
            // one setting.
            PaperSize paperSize = PaperSizeFactory.InvokeStatic(ExportImportPaperKindGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport), ExportImportCustomSizeGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport));
            // The paper height is wrapped in a Unit of a table-driven type so it can be combined
            // with the margin Units.
            Unit paperHeight = new Unit((double)PaperSizeHeightSource.Invoke(paperSize), (UnitType)ConstantTable.GetEnumValue(13576));
            // Content width is the paper width minus the left margin, then minus the right margin;
            // for example a width of 850 with margins of 50 and 50, once in a common unit, gives
            // 750.
            Unit contentWidth = UnitDifference.InvokeStatic(UnitDifference.InvokeStatic(new Unit((double)PaperWidthReader.Invoke(paperSize), (UnitType)ConstantTable.GetEnumValue(13580)), marginLeft), marginRight);
            // Content height is found the same way from the top and bottom margins; it is used
            // only by the branch that sizes the full-page chart images.
            Unit contentHeight = UnitDifference.InvokeStatic(UnitDifference.InvokeStatic(paperHeight, marginTop), marginBottom);
            // Gives the report itself the content width, so each child sized below from
            // contentWidth fits inside it.
            ReportSizeSetter.Invoke(TabReport, contentWidth);
            // Leaves a fixed pixel inset on the events legend so it ends short of the right edge.
            ReportItemWidthSetter.Invoke(TabReport.EventsLegendText, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13584))));
            // The source text combines a localized resource string, a fixed string and only the
            // file name of DocumentName's full path; for a document at root/data/run1/log.x the
            // name part is log.x.
            Singletons.ReportTextBoxValueSetter.Invoke(TabReport.SourceTextBox, StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), PathGetFileName.InvokeStatic(PathGetFullPath.InvokeStatic(DocumentName))));
            ReportItemWidthSetter.Invoke(TabReport.SourceTextBox, contentWidth);
            // The path text uses the file name of DocumentName's directory, that is the last
            // folder name; for root/data/run1/log.x this is run1, not the full folder path.
            Singletons.ReportTextBoxValueSetter.Invoke(TabReport.PathTextBox, StringConcatThree.FormatMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(22211)), StringResources.GetString(20030), PathGetFileName.InvokeStatic(PathGetDirectoryName.InvokeStatic(DocumentName))));
            // Width is content width minus the label's own Left, so its right edge lands on the
            // content edge; with content 700 and Left 500 the width is 200.
            ReportItemWidthSetter.Invoke(TabReport.PageNumberLabel, UnitDifference.InvokeStatic(contentWidth, ReportItemLeftGetter.Invoke(TabReport.PageNumberLabel)));
            // Each spacer and the text items that follow get content width minus their own pixel
            // inset from the constant table, so they track the page width with differing indents.
            ReportItemWidthSetter.Invoke(TabReport.Spacer1, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13588))));
            ReportItemWidthSetter.Invoke(TabReport.Spacer2, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13592))));
            ReportItemWidthSetter.Invoke(TabReport.Spacer3, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13596))));
            ReportItemWidthSetter.Invoke(TabReport.Spacer4, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13600))));
            ReportItemWidthSetter.Invoke(TabReport.Spacer5, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13604))));
            ReportItemWidthSetter.Invoke(TabReport.DownloadedTextBox, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13608))));
            ReportItemWidthSetter.Invoke(TabReport.ReadingsTimeZone, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13612))));
            // Runs only after ReadingsTimeZone has its new width, so that call sees the adjusted
            // width.
            FullIsotagTimeZoneAutoSize.Invoke(TabReport);
            ReportItemWidthSetter.Invoke(TabReport.RecorderInfoText, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13616))));
            ReportItemWidthSetter.Invoke(TabReport.ReceiverNotesBox, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13620))));
            ReportItemWidthSetter.Invoke(TabReport.RecorderConfigLabel, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13624))));
            // The logger chart spans the whole content width, and its height is then derived from
            // that width.
            ReportItemWidthSetter.Invoke(TabReport.LoggerChartImage, contentWidth);
            // Height is content width times a factor, with one factor for custom paper and another
            // otherwise; with a factor of 0.5 and width 700 the height is 350, which keeps the
            // chart's proportions as the page width changes.
            if (ExportImportCustomSizeGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemHeightSetter.Invoke(TabReport.LoggerChartImage, UnitMultiplyByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13628)));
            }
            else
            {
                ReportItemHeightSetter.Invoke(TabReport.LoggerChartImage, UnitMultiplyByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13636)));
            }
            // Places the day chart below the logger chart, separated by a gap equal to Spacer5's
            // height; this reads the logger chart height set just above, so it must stay after
            // that step.
            ReportItemTopSetter.Invoke(TabReport.DayChartImage, UnitSum.InvokeStatic(UnitSum.InvokeStatic(ReportItemTopGetter.Invoke(TabReport.LoggerChartImage), ReportItemHeightGetter.Invoke(TabReport.LoggerChartImage)), ReportItemHeightGetter.Invoke(TabReport.Spacer5)));
            ReportItemWidthSetter.Invoke(TabReport.DayChartImage, contentWidth);
            // The day chart uses the same custom-paper choice as the logger chart, with its own
            // pair of factors.
            if (ExportImportCustomSizeGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemHeightSetter.Invoke(TabReport.DayChartImage, UnitMultiplyByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13644)));
            }
            else
            {
                ReportItemHeightSetter.Invoke(TabReport.DayChartImage, UnitMultiplyByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13652)));
            }
            // Sets ChartImage to content width minus an inset; the full-page branch further down
            // overwrites this with the full content width.
            ReportItemWidthSetter.Invoke(TabReport.ChartImage, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13660))));
            // location is reused for two different items, and each is read into a local first
            // because the Y getter takes the point by reference.
            PointU lowAlarmLabelLocation, lowAlarmTableLocation, location;
            // Receiver notes lay out differently depending on whether the ReceiverNotes text is
            // non-empty.
            if (StringLengthGetter.Invoke(ReceiverNotes) != 0)
            {
                // Sets the notes box visibility from a table constant and fills it with
                // ReceiverNotes as HTML text.
                ReportItemBaseVisibleSetter.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(13664) != 0);
                HtmlTextSetter.Invoke(TabReport.ReceiverNotesBox, ReceiverNotes);
                HtmlTextBox notesBox = TabReport.ReceiverNotesBox;
                location = ReportItemLocationGetter.Invoke(TabReport.DayChartImage);
                // Puts the notes box directly under the day chart by adding the chart's height to
                // its Y position.
                ReportItemTopSetter.Invoke(notesBox, UnitSum.InvokeStatic(PointUYGetter.InvokeStatic(ref location), ReportItemHeightGetter.Invoke(TabReport.DayChartImage)));
            }
            else
            {
                // Without notes the notes box gets visibility from another constant, and the
                // report header's height is set to the day chart's bottom (its top plus height),
                // so the header ends at that chart.
                ReportItemBaseVisibleSetter.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(13668) != 0);
                ReportSectionHeightSetter.Invoke(TabReport.reportHeader, UnitSum.InvokeStatic(ReportItemHeightGetter.Invoke(TabReport.DayChartImage), ReportItemTopGetter.Invoke(TabReport.DayChartImage)));
            }
            // Walks the events table's column indices with table-driven start, end and step,
            // skipping one index; the skipped column keeps its designed width.
            for (int i = ConstantTable.GetEnumValue(13672); i < ConstantTable.GetEnumValue(13708); i += ConstantTable.GetEnumValue(13704))
            {
                if (i != ConstantTable.GetEnumValue(13676))
                {
                    // Each visited column and its column-group item get an equal share: content
                    // width minus an inset, divided by a count; for example (700 − 100) / 4 gives
                    // 150 per column.
                    TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.EventsTable)), i), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13680))), ConstantTable.GetNumber(13684)));
                    ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.EventsTable), i)), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13692))), ConstantTable.GetNumber(13696)));
                }
            }
            // The events data text boxes use the same inset-and-divide pattern so their width
            // matches the columns they sit in.
            ReportItemWidthSetter.Invoke(TabReport.EventsDataText1, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13712))), ConstantTable.GetNumber(13716)));
            ReportItemWidthSetter.Invoke(TabReport.EventsDataText2, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13724))), ConstantTable.GetNumber(13728)));
            // Font sizes here are reduced from their current value, so repeating this would shrink
            // them again; this method does not change ReportLoaded or firstload, so limiting the
            // reduction to one pass depends on the caller updating those flags.
            if (!ReportLoaded && firstload)
            {
                FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText1)), UnitDifference.InvokeStatic(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText1))), UnitFromPoints.InvokeStatic(ConstantTable.GetEnumValue(13736))));
                FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText1)), UnitDifference.InvokeStatic(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText1))), UnitFromPoints.InvokeStatic(ConstantTable.GetEnumValue(13740))));
                FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText2)), UnitDifference.InvokeStatic(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsTimeText2))), UnitFromPoints.InvokeStatic(ConstantTable.GetEnumValue(13744))));
                FontSizeSetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText2)), UnitDifference.InvokeStatic(ReportFontSizeGetter.Invoke(ReportStyleFontGetter.Invoke(ReportItemBaseStyleGetter.Invoke(TabReport.EventsDataText2))), UnitFromPoints.InvokeStatic(ConstantTable.GetEnumValue(13748))));
            }
            // The events label starts at the notes box's bottom in both branches; when there are
            // no notes the box was not moved above, so its designed position decides where the
            // label goes.
            ReportItemTopSetter.Invoke(TabReport.EventsInfoLabel, ReportItemBottomGetter.Invoke(TabReport.ReceiverNotesBox));
            // The events table is sized from content width and placed directly under the events
            // label by adding the label's height to the label's Y.
            ReportItemWidthSetter.Invoke(TabReport.EventsTable, UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13752))));
            Table eventsTable = TabReport.EventsTable;
            location = ReportItemLocationGetter.Invoke(TabReport.EventsInfoLabel);
            ReportItemTopSetter.Invoke(eventsTable, UnitSum.InvokeStatic(PointUYGetter.InvokeStatic(ref location), ReportItemHeightGetter.Invoke(TabReport.EventsInfoLabel)));
            // The low and high alarm tables each get one body column and one column-group item
            // sized from content width by the same inset-and-divide pattern, plus matching widths
            // for their data text boxes.
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(13756)), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13760))), ConstantTable.GetNumber(13764)));
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(13772))), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13776))), ConstantTable.GetNumber(13780)));
            ReportItemWidthSetter.Invoke(TabReport.LowAlarmDataText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13788))), ConstantTable.GetNumber(13792)));
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(13800)), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13804))), ConstantTable.GetNumber(13808)));
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(13816))), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13820))), ConstantTable.GetNumber(13824)));
            ReportItemWidthSetter.Invoke(TabReport.HighAlarmDataText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13832))), ConstantTable.GetNumber(13836)));
            // The high alarm label takes the low alarm label's location with only X replaced by a
            // fraction of content width, so both labels share a row while the high label moves
            // with the page width.
            lowAlarmLabelLocation = ReportItemLocationGetter.Invoke(TabReport.LowAlarmLabel);
            PointUXSetter.InvokeStatic(ref lowAlarmLabelLocation, UnitDivideByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13844)));
            ReportItemLocationSetter.Invoke(TabReport.HighAlarmLabel, lowAlarmLabelLocation);
            // The high alarm table is positioned the same way from the low alarm table's location,
            // keeping table and label aligned in the same column.
            lowAlarmTableLocation = ReportItemLocationGetter.Invoke(TabReport.LowAlarmTable);
            PointUXSetter.InvokeStatic(ref lowAlarmTableLocation, UnitDivideByDouble.InvokeStatic(contentWidth, ConstantTable.GetNumber(13852)));
            ReportItemLocationSetter.Invoke(TabReport.HighAlarmTable, lowAlarmTableLocation);
            // The config table has one column group whose visibility comes from a constant, and
            // two leading columns given fixed pixel widths that do not depend on the page size.
            TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13860)), ConstantTable.GetEnumValue(13864) != 0);
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13868))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13872)));
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.ConfigTable)), ConstantTable.GetEnumValue(13876)), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13880)));
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13884))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13888)));
            // The remaining config columns split the leftover width equally, using the same
            // inset-and-divide pattern as the events table.
            for (int j = ConstantTable.GetEnumValue(13892); j < ConstantTable.GetEnumValue(13924); j += ConstantTable.GetEnumValue(13920))
            {
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.ConfigTable)), j), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13896))), ConstantTable.GetNumber(13900)));
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.ConfigTable), j)), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13908))), ConstantTable.GetNumber(13912)));
            }
            // The config label gets a fixed pixel width while the config and alarm data boxes
            // scale with content width.
            ReportItemWidthSetter.Invoke(TabReport.ConfigLabelText, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13928)));
            ReportItemWidthSetter.Invoke(TabReport.ConfigDataText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13932))), ConstantTable.GetNumber(13936)));
            ReportItemWidthSetter.Invoke(TabReport.TempAlarmText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13944))), ConstantTable.GetNumber(13948)));
            // The recordings table follows the config table's scheme: one fixed-width body column
            // and column-group item, then a loop that shares the content width among the rest.
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(13956)), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13960)));
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.RecordingsTable), ConstantTable.GetEnumValue(13964))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13968)));
            for (int k = ConstantTable.GetEnumValue(13972); k < ConstantTable.GetEnumValue(14004); k += ConstantTable.GetEnumValue(14000))
            {
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.RecordingsTable)), k), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13976))), ConstantTable.GetNumber(13980)));
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.RecordingsTable), k)), UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(13988))), ConstantTable.GetNumber(13992)));
            }
            // The recordings label is fixed in pixels, while the record and temperature text boxes
            // scale with content width.
            ReportItemWidthSetter.Invoke(TabReport.RecordsLabelText, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14008)));
            ReportItemWidthSetter.Invoke(TabReport.RecordsDataText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14012))), ConstantTable.GetNumber(14016)));
            ReportItemWidthSetter.Invoke(TabReport.TempLabelText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14024))), ConstantTable.GetNumber(14028)));
            ReportItemWidthSetter.Invoke(TabReport.TempDataText, UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14036))), ConstantTable.GetNumber(14040)));
            // The full-page chart layout runs only when printing charts is on and custom size is
            // on; if either flag is off, the section gets table-driven visibility, a fixed pixel
            // height and a page break mode.
            if (!ExportImportPrintChartGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport) || !ExportImportCustomSizeGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.ChartsSection, ConstantTable.GetEnumValue(14048) != 0);
                ReportSectionHeightSetter.Invoke(TabReport.ChartsSection, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14052)));
                ReportSectionPageBreakSetter.Invoke(TabReport.ChartsSection, (PageBreak)ConstantTable.GetEnumValue(14056));
            }
            else
            {
                // In the full-page layout the section takes content height minus an inset, and
                // ChartImage takes the full content width, replacing the inset width set earlier.
                ReportSectionPageBreakSetter.Invoke(TabReport.ChartsSection, (PageBreak)ConstantTable.GetEnumValue(14060));
                ReportItemBaseVisibleSetter.Invoke(TabReport.ChartsSection, ConstantTable.GetEnumValue(14064) != 0);
                ReportSectionHeightSetter.Invoke(TabReport.ChartsSection, UnitDifference.InvokeStatic(contentHeight, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14068))));
                ReportItemWidthSetter.Invoke(TabReport.ChartImage, contentWidth);
                ReportItemHeightSetter.Invoke(TabReport.ChartImage, UnitDifference.InvokeStatic(contentHeight, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14072))));
                // DayImage goes below ChartImage with a gap of spacer7's height, which needs
                // ChartImage's height from the previous step.
                ReportItemTopSetter.Invoke(TabReport.DayImage, UnitSum.InvokeStatic(UnitSum.InvokeStatic(ReportItemHeightGetter.Invoke(TabReport.ChartImage), ReportItemTopGetter.Invoke(TabReport.ChartImage)), ReportItemHeightGetter.Invoke(TabReport.spacer7)));
                ReportItemWidthSetter.Invoke(TabReport.DayImage, contentWidth);
                ReportItemHeightSetter.Invoke(TabReport.DayImage, UnitDifference.InvokeStatic(contentHeight, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14076))));
            }
            // The data list detail is laid out only when the print-data-list flag is on; otherwise
            // only its visibility is set.
            if (!ExportImportPrintDataListGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.detail, ConstantTable.GetEnumValue(14080) != 0);
            }
            else
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.detail, ConstantTable.GetEnumValue(14084) != 0);
                ReportSectionPageBreakSetter.Invoke(TabReport.detail, (PageBreak)ConstantTable.GetEnumValue(14088));
                // Each of the three data list tables gets one column group with table-driven
                // visibility and one column-group item with a fixed pixel width.
                TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14092)), ConstantTable.GetEnumValue(14096) != 0);
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14100))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14104)));
                TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14108)), ConstantTable.GetEnumValue(14112) != 0);
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14116))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14120)));
                TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14124)), ConstantTable.GetEnumValue(14128) != 0);
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14132))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14136)));
                // The datelength and timelength fields, both in pixels, size the date and time
                // columns; each one is applied to the body column, the column-group item, the
                // label and the text box so all four match.
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable)), ConstantTable.GetEnumValue(14140)), UnitFromPixels.InvokeStatic(datelength));
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14144))), UnitFromPixels.InvokeStatic(datelength));
                ReportItemWidthSetter.Invoke(TabReport.ListDateLabel, UnitFromPixels.InvokeStatic(datelength));
                ReportItemWidthSetter.Invoke(TabReport.ListDateText, UnitFromPixels.InvokeStatic(datelength));
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable)), ConstantTable.GetEnumValue(14148)), UnitFromPixels.InvokeStatic(timelength));
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14152))), UnitFromPixels.InvokeStatic(timelength));
                ReportItemWidthSetter.Invoke(TabReport.ListTimeLabel, UnitFromPixels.InvokeStatic(timelength));
                ReportItemWidthSetter.Invoke(TabReport.ListTimeText, UnitFromPixels.InvokeStatic(timelength));
                // The second and third tables get fixed pixel tops here whether or not the columns
                // count uses them.
                ReportItemTopSetter.Invoke(TabReport.DataListTable2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14156)));
                ReportItemTopSetter.Invoke(TabReport.DataListTable3, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14160)));
                // The second table is configured only when columns exceeds a threshold; if it does
                // not, its widths, left and visibility are left as they were.
                if (columns > ConstantTable.GetEnumValue(14164))
                {
                    TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable2)), ConstantTable.GetEnumValue(14168)), UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14172))), UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListDateLabel2, UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListDateText2, UnitFromPixels.InvokeStatic(datelength));
                    TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable2)), ConstantTable.GetEnumValue(14176)), UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14180))), UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListTimeLabel2, UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListTimeText2, UnitFromPixels.InvokeStatic(timelength));
                    // For one device model the second table starts tablesize plus a pixel offset
                    // from the left; for any other model it starts at exactly tablesize.
                    if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == ConstantTable.GetEnumValue(14184))
                    {
                        ReportItemLeftSetter.Invoke(TabReport.DataListTable2, UnitFromPixels.InvokeStatic(tablesize + ConstantTable.GetEnumValue(14188)));
                    }
                    else
                    {
                        ReportItemLeftSetter.Invoke(TabReport.DataListTable2, UnitFromPixels.InvokeStatic(tablesize));
                    }
                    ReportItemBaseVisibleSetter.Invoke(TabReport.DataListTable2, ConstantTable.GetEnumValue(14192) != 0);
                }
                // The third table is configured only when columns equals a specific value; because
                // this check is separate, both blocks run when that value also exceeds the earlier
                // threshold.
                if (columns == ConstantTable.GetEnumValue(14196))
                {
                    TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable3)), ConstantTable.GetEnumValue(14200)), UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14204))), UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListDateLabel3, UnitFromPixels.InvokeStatic(datelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListDateText3, UnitFromPixels.InvokeStatic(datelength));
                    TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DataListTable3)), ConstantTable.GetEnumValue(14208)), UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14212))), UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListTimeLabel3, UnitFromPixels.InvokeStatic(timelength));
                    ReportItemWidthSetter.Invoke(TabReport.ListTimeText3, UnitFromPixels.InvokeStatic(timelength));
                    // The third table's left is tablesize times a multiplier plus an offset; for
                    // example tablesize 200, multiplier 2 and offset 10 give 410.
                    ReportItemLeftSetter.Invoke(TabReport.DataListTable3, UnitFromPixels.InvokeStatic(tablesize * ConstantTable.GetEnumValue(14216) + ConstantTable.GetEnumValue(14220)));
                    ReportItemBaseVisibleSetter.Invoke(TabReport.DataListTable3, ConstantTable.GetEnumValue(14224) != 0);
                }
                // The detail section's height is read from DataListTable's height only after this
                // call, then padded with a fixed number of pixels.
                FullIsotagSummaryAutoSize.Invoke(TabReport);
                ReportSectionHeightSetter.Invoke(TabReport.detail, UnitSum.InvokeStatic(ReportItemHeightGetter.Invoke(TabReport.DataListTable), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14228))));
            }
            // The summary footer is laid out only when the print-summary flag is on; otherwise
            // only its visibility is set.
            if (!ExportImportPrintSummaryGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.SummaryFooter, ConstantTable.GetEnumValue(14232) != 0);
            }
            else
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.SummaryFooter, ConstantTable.GetEnumValue(14236) != 0);
                ReportSectionPageBreakSetter.Invoke(TabReport.SummaryFooter, (PageBreak)ConstantTable.GetEnumValue(14240));
                // size2 starts as an equal share of content width; each of the two comparisons
                // that follow can replace it with a fixed pixel width, which keeps it bounded on
                // very wide or very narrow pages.
                Unit size2 = UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14244))), ConstantTable.GetNumber(14248));
                if (UnitGreaterThan.InvokeStatic(size2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14256))))
                {
                    size2 = UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14260));
                }
                if (UnitComparer.InvokeStatic(size2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14264))))
                {
                    size2 = UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14268));
                }
                // One statistics column, its group item and SummaryStats1 get size2 plus a few
                // extra pixels, while the next column and SummaryStats2 get exactly size2.
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(14272)), UnitSum.InvokeStatic(size2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14276))));
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14280))), UnitSum.InvokeStatic(size2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14284))));
                ReportItemWidthSetter.Invoke(TabReport.SummaryStats1, UnitSum.InvokeStatic(size2, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14288))));
                TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(14292)), size2);
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14296))), size2);
                ReportItemWidthSetter.Invoke(TabReport.SummaryStats2, size2);
                // A further statistics column group gets table-driven visibility, and one group
                // item gets a fixed pixel width that does not depend on size2.
                TableGroupVisibleSetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14300)), ConstantTable.GetEnumValue(14304) != 0);
                ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14308))), UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14312)));
            }
            // The day summary is the last section; when its flag is off only its visibility is set
            // and the method returns, so nothing after this check runs.
            if (!ExportImportPrintDaySummaryGetter.Invoke(UserProfileInstanceGetter.InvokeStatic().ExportImport))
            {
                ReportItemBaseVisibleSetter.Invoke(TabReport.DaySummarySection, ConstantTable.GetEnumValue(14316) != 0);
                return;
            }
            ReportItemBaseVisibleSetter.Invoke(TabReport.DaySummarySection, ConstantTable.GetEnumValue(14320) != 0);
            ReportSectionPageBreakSetter.Invoke(TabReport.DaySummarySection, (PageBreak)ConstantTable.GetEnumValue(14324));
            ReportItemBaseVisibleSetter.Invoke(TabReport.DaySummaryTable, ConstantTable.GetEnumValue(14328) != 0);
            // size3 is computed and bounded in the same way as size2, with its own constants.
            Unit size3 = UnitDivideByDouble.InvokeStatic(UnitDifference.InvokeStatic(contentWidth, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14332))), ConstantTable.GetNumber(14336));
            if (UnitGreaterThan.InvokeStatic(size3, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14344))))
            {
                size3 = UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14348));
            }
            if (UnitComparer.InvokeStatic(size3, UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14352))))
            {
                size3 = UnitFromPixels.InvokeStatic(ConstantTable.GetEnumValue(14356));
            }
            // Both day summary columns, their group items and the above and below text boxes all
            // take size3, so the two columns stay the same width.
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(14360)), size3);
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(14364))), size3);
            ReportItemWidthSetter.Invoke(TabReport.DaySummaryAbove, size3);
            TableBodyColumnWidthSetter.Invoke(TableBodyColumnAt.Invoke(TableBodyColumnsGetter.Invoke(ReportTableBodyGetter.Invoke(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(14368)), size3);
            ReportItemWidthSetter.Invoke(TableGroupReportItemGetter.Invoke(TableGroupAt.Invoke(ReportTableColumnGroupsGetter.Invoke(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(14372))), size3);
            ReportItemWidthSetter.Invoke(TabReport.DaySummaryBelow, size3);
        }
    }
}
