/*
 * Lays out a FullReportMulti report to fit the page chosen in the user profile. The printable
 * width and height are the paper size minus the four margins, and most text boxes, table columns
 * and column-group items are then sized as shares of that width, with offsets, divisors,
 * visibility flags and page breaks taken from ConstantTable entries. Which sections are laid out
 * depends on the profile's ExportImport print flags and on ProductInfo's device type and model.
 * The method reads and updates fields shared with the rest of the partial Document class.
 * firstload, ReportLoaded and previouswidth decide whether fonts are reduced and
 * reportneedsrefresh is set, while datelength, timelength, columns and tablesize drive the
 * data-list layout.
 */
using System.Drawing.Printing;
using System.Data;
using System.Drawing;
using System.Text;
using System.Timers;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;


using DraveFen;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Document :DocumentBase
    {
        #region Private Methods

        /// <summary>
        /// Changes TabReport in place and returns nothing. It can run more than once on the same
        /// report; the firstload, ReportLoaded and previouswidth fields decide which steps apply
        /// only once and when a width change is flagged.
        /// </summary>
        private void ReportAdjustSize(FullReportMulti TabReport)
        {
            // height1 to height4 hold page margins, not item heights. height2 and height3 come
            // from the left and right margin getters and are subtracted from the width. height4
            // and height1 come from the top and bottom getters and are subtracted from the height.
            Unit height1, height2, height3, height4;
            PointU location;


            // Each margin is read from the profile's PageSetup and wrapped in a Unit whose
            // UnitType comes from ConstantTable. The table entry therefore decides how the stored
            // margin number is interpreted, and it must agree with the units used for the paper
            // size.
            height2 = new Unit(PageSetupLeftMarginGetter.Execute(UserProfileInstanceGetter.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14376));
            height3 = new Unit(PageSetupRightMarginGetter.Execute(UserProfileInstanceGetter.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14380));
            height4 = new Unit(PageSetupTopMarginGetter.Execute(UserProfileInstanceGetter.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14384));
            height1 = new Unit(PageSetupBottomMarginGetter.Execute(UserProfileInstanceGetter.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14388));

            // The paper kind and the custom-size flag from the profile's ExportImport settings
            // select the PaperSize. System.Drawing.Printing gives PaperSize.Width and Height in
            // hundredths of an inch.
            PaperSize p = PaperSizeFactory.Invoke(ExportImportPaperKindGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport), ExportImportCustomSizeGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport));

            Unit tableheight = new Unit((double)p.Height, (UnitType)ConstantTable.GetEnumValue(14392));
            // totalwidth is the paper width with both side margins removed by two UnitDifference
            // calls. For example, a width of 850 with margins of 100 and 75 leaves 675 in the same
            // units. Almost every width set below is derived from this one value.
            Unit totalwidth = UnitDifference.Invoke(UnitDifference.Invoke(new Unit((double)p.Width, (UnitType)ConstantTable.GetEnumValue(14396)), height2), height3);
            // totalheight is the paper height minus the bottom and top margins. It is used only
            // when ChartImage is stretched over the printable area in the chart block further
            // down.
            Unit totalheight = UnitDifference.Invoke(UnitDifference.Invoke(tableheight, height1), height4);
            // The report body takes the whole printable width. Child items are kept narrower by
            // subtracting pixel offsets from totalwidth.
            TabReport.Width = totalwidth;

            // SourceTextBox gets a resource format string filled with a second resource string and
            // the file-name part of DocumentName's full path. PathTextBox, on the next line, gets
            // the last segment of the directory instead. If the path helpers follow
            // System.IO.Path, a name ending in \Run1\log.x gives Run1 there.
            TabReport.SourceTextBox.Value = StringConcatThree.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(22379)), StringResources.GetString(17924), PathGetFileName.Invoke(PathGetFullPath.Invoke(DocumentName)));
            TabReport.PathTextBox.Value = StringConcatThree.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(22211)), StringResources.GetString(20030), PathGetFileName.Invoke(PathGetDirectoryName.Invoke(DocumentName)));
            // PageNumberLabel spans totalwidth minus a fixed pixel amount, so it widens and
            // narrows with the paper.
            TabReport.PageNumberLabel.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14400)));

            // Only device types whose numeric value is above the table threshold get the logger
            // chart, alarm, events, config and recordings layout. Other types go to the else
            // branch, which only sets header and chart section visibility and the header height.
            if (ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) > (uint)ConstantTable.GetEnumValue(14404))
            {
                // EventsLegendText, DownloadedTextBox, ReadingsTimeZone and RecorderInfoText each
                // follow the page width minus their own pixel offset. AlarmStateList instead keeps
                // a fixed pixel size whatever the paper is.
                TabReport.EventsLegendText.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14408)));
                TabReport.AlarmStateList.Width = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14412));
                TabReport.AlarmStateList.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14416));
                TabReport.DownloadedTextBox.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14420)));
                TabReport.ReadingsTimeZone.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14424)));
                // FullMultiTimeZoneAutoSize is called only after ReadingsTimeZone has been given
                // its new width, so it works on the resized item.
                FullMultiTimeZoneAutoSize.Execute(TabReport);
                TabReport.RecorderInfoText.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14428)));
                TabReport.LoggerChartImage.Width = totalwidth;
                // The logger chart keeps a fixed proportion: its height is totalwidth times a
                // table factor. For example, a width of 675 with a factor of 0.5 gives a height of
                // 337.5.
                TabReport.LoggerChartImage.Height = UnitMultiplyByDouble.Invoke(totalwidth, ConstantTable.GetDoubleValue(14432));

                TabReport.ReceiverNotesBox.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14440)));
                // If there are receiver notes, the notes box is filled, Spacer5 gets one height,
                // and the box is placed under the logger chart plus the spacer. Otherwise
                // visibility and spacer height come from other entries. The box's top is set again
                // near the end of this branch, below EventsTable, and that later value replaces
                // this one.
                if (ReceiverNotes.Length > 0)
                {
                    // Visibility is a table entry compared with zero, so the table decides whether
                    // the notes box shows.
                    TabReport.ReceiverNotesBox.Visible = ConstantTable.GetEnumValue(14444) != 0;
                    TabReport.ReceiverNotesBox.Value = (string)ReceiverNotes;
                    TabReport.Spacer5.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14448));
                    // The chart's location is read into location, and PointUYGetter takes its Y
                    // through a ref. Adding the chart's height and Spacer5's height to that Y
                    // gives the notes box's top.
                    location = ReportItemLocationGetter.Execute(TabReport.LoggerChartImage);
                    ReportItemTopSetter.Execute(TabReport.ReceiverNotesBox, UnitSum.Invoke(UnitSum.Invoke(PointUYGetter.Invoke(ref location), ReportItemHeightGetter.Execute(TabReport.LoggerChartImage)), ReportItemHeightGetter.Execute(TabReport.Spacer5)));

                }
                else
                {
                    TabReport.ReceiverNotesBox.Visible = ConstantTable.GetEnumValue(14452) != 0;
                    TabReport.Spacer5.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14456));
                }

                // Each pass sets LowAlarmTable's body column i to (totalwidth minus an offset)
                // divided by a table divisor, plus a pixel extra that differs for one chosen
                // index. For example, 675 minus 15, divided by 4, gives 165 before the extra. The
                // column-group item at a fixed table index gets a width built the same way.
                for (int i = ConstantTable.GetEnumValue(14460); i < ConstantTable.GetEnumValue(14520); i += ConstantTable.GetEnumValue(14516))
                {
                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.LowAlarmTable)), i), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14464))), ConstantTable.GetDoubleValue(14468)), i == ConstantTable.GetEnumValue(14476) ? UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14484)) : UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14480))));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(14488))), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14492))), ConstantTable.GetDoubleValue(14496)), i == ConstantTable.GetEnumValue(14504) ? UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14512)) : UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14508))));

                }
                // LowAlarmRow2 to Row5 use the same share formula with their own entries, so the
                // row text fits the columns. Row4 adds a pixel extra, as the enlarged column does.
                TabReport.LowAlarmRow2.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14524))), ConstantTable.GetDoubleValue(14528));
                TabReport.LowAlarmRow3.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14536))), ConstantTable.GetDoubleValue(14540));
                TabReport.LowAlarmRow4.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14548))), ConstantTable.GetDoubleValue(14552)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14560)));
                TabReport.LowAlarmRow5.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14564))), ConstantTable.GetDoubleValue(14568));
                // The table's overall width is totalwidth minus an offset. It is set separately
                // and is not computed from the column widths.
                TabReport.LowAlarmTable.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14576)));


                // HighAlarmTable repeats the LowAlarmTable pattern with its own set of table
                // entries, so changing one alarm table's constants leaves the other unchanged.
                for (int i = ConstantTable.GetEnumValue(14580); i < ConstantTable.GetEnumValue(14640); i += ConstantTable.GetEnumValue(14636))
                {
                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.HighAlarmTable)), i), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14584))), ConstantTable.GetDoubleValue(14588)), i == ConstantTable.GetEnumValue(14596) ? UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14604)) : UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14600))));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(14608))), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14612))), ConstantTable.GetDoubleValue(14616)), i == ConstantTable.GetEnumValue(14624) ? UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14632)) : UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14628))));

                }

                TabReport.HighAlarmRow2.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14644))), ConstantTable.GetDoubleValue(14648));
                TabReport.HighAlarmRow3.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14656))), ConstantTable.GetDoubleValue(14660));
                TabReport.HighAlarmRow4.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14668))), ConstantTable.GetDoubleValue(14672)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14680)));
                TabReport.HighAlarmRow5.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14684))), ConstantTable.GetDoubleValue(14688));
                TabReport.HighAlarmTable.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14696)));


                // Every EventsTable column in the loop range gets the same share of the width,
                // except one skipped index. That column keeps whatever width it already had.
                for (int i = ConstantTable.GetEnumValue(14700); i < ConstantTable.GetEnumValue(14736); i += ConstantTable.GetEnumValue(14732))
                {
                    if (i != ConstantTable.GetEnumValue(14704))
                    {
                        TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.EventsTable)), i), UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14708))), ConstantTable.GetDoubleValue(14712)));
                        ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.EventsTable), i)), UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14720))), ConstantTable.GetDoubleValue(14724)));

                    }
                }
                // EventsDataText1 and EventsDataText2 use the share formula so the text boxes
                // match the event columns.
                TabReport.EventsDataText1.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14740))), ConstantTable.GetDoubleValue(14744));
                TabReport.EventsDataText2.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14752))), ConstantTable.GetDoubleValue(14756));

                // Each font step subtracts a point amount from the item's current size. Running it
                // on every call would shrink the text again each time, so it runs only while
                // firstload is set and ReportLoaded is not.
                if (!ReportLoaded && firstload)
                {
                    FontSizeSetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsTimeText1)), UnitDifference.Invoke(ReportFontSizeGetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsTimeText1))), UnitFromPoints.Invoke(ConstantTable.GetEnumValue(14764))));
                    FontSizeSetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsDataText1)), UnitDifference.Invoke(ReportFontSizeGetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsDataText1))), UnitFromPoints.Invoke(ConstantTable.GetEnumValue(14768))));
                    FontSizeSetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsTimeText2)), UnitDifference.Invoke(ReportFontSizeGetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsTimeText2))), UnitFromPoints.Invoke(ConstantTable.GetEnumValue(14772))));
                    FontSizeSetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsDataText2)), UnitDifference.Invoke(ReportFontSizeGetter.Execute(ReportStyleFontGetter.Execute(ReportItemBaseStyleGetter.Execute(TabReport.EventsDataText2))), UnitFromPoints.Invoke(ConstantTable.GetEnumValue(14776))));

                }


                // In ConfigTable, the first column is picked by the literal i == 0 rather than by
                // a table entry, and it gets a different pixel extra from the other columns.
                for (int i = ConstantTable.GetEnumValue(14780); i < ConstantTable.GetEnumValue(14828); i += ConstantTable.GetEnumValue(14824))
                {
                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.ConfigTable)), i), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14784))), ConstantTable.GetDoubleValue(14788)), UnitFromPixels.Invoke(i == 0 ? ConstantTable.GetEnumValue(14800) : ConstantTable.GetEnumValue(14796))));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.ConfigTable), i)), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14804))), ConstantTable.GetDoubleValue(14808)), UnitFromPixels.Invoke(i == 0 ? ConstantTable.GetEnumValue(14820) : ConstantTable.GetEnumValue(14816))));

                }


                // ConfigData1 to 3 use share-plus-extra widths so their text fits the resized
                // config columns.
                TabReport.ConfigData1.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14832))), ConstantTable.GetDoubleValue(14836)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14844)));
                TabReport.ConfigData2.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14848))), ConstantTable.GetDoubleValue(14852)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14860)));
                TabReport.ConfigData3.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14864))), ConstantTable.GetDoubleValue(14868)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14876)));

                // RecordingsTable's two columns are set one by one rather than in a loop. The
                // first gets a plain share, and the second gets a share plus a pixel extra.
                // RecordsLabelText and RecordsDataText are given matching widths.
                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(14880)), UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14884))), ConstantTable.GetDoubleValue(14888)));
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.RecordingsTable), ConstantTable.GetEnumValue(14896))), UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14900))), ConstantTable.GetDoubleValue(14904)));
                TabReport.RecordsLabelText.Width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14912))), ConstantTable.GetDoubleValue(14916));

                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(14924)), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14928))), ConstantTable.GetDoubleValue(14932)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14940))));
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.RecordingsTable), ConstantTable.GetEnumValue(14944))), UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14948))), ConstantTable.GetDoubleValue(14952)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14960))));

                TabReport.RecordsDataText.Width = UnitSum.Invoke(UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14964))), ConstantTable.GetDoubleValue(14968)), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14976)));
                // As with the alarm tables, the whole table is totalwidth minus an offset.
                TabReport.RecordingsTable.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14980)));

                // previouswidth keeps the width from the previous call. On later calls a change in
                // totalwidth sets reportneedsrefresh from a table entry; an unchanged width leaves
                // the flag as it was. On the first load the width is only recorded, so the initial
                // layout never sets the flag.
                if (!firstload)
                {
                    if (UnitNotEqual.Invoke(previouswidth, totalwidth))
                    {
                        reportneedsrefresh = ConstantTable.GetEnumValue(14984) != 0;
                    }
                    previouswidth = totalwidth;
                }
                else
                {
                    previouswidth = totalwidth;
                }

                // Notes longer than a table limit give Spacer5 another height. This runs before
                // the stacking below, so the new spacer height is counted when ReceiverNotesBox is
                // placed.
                if (ReceiverNotes.Length > ConstantTable.GetEnumValue(14988))
                {
                    TabReport.Spacer5.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(14992));
                }

                // The items are stacked in order: EventsInfoLabel under LoggerChartImage,
                // EventsTable under the label, and ReceiverNotesBox under the table plus Spacer5.
                // Each step reads the location set by the step before it, so reordering these
                // lines would place items from old positions.
                location = ReportItemLocationGetter.Execute(TabReport.LoggerChartImage);
                ReportItemTopSetter.Execute(TabReport.EventsInfoLabel, UnitSum.Invoke(PointUYGetter.Invoke(ref location), ReportItemHeightGetter.Execute(TabReport.LoggerChartImage)));
                location = ReportItemLocationGetter.Execute(TabReport.EventsInfoLabel);
                ReportItemTopSetter.Execute(TabReport.EventsTable, UnitSum.Invoke(PointUYGetter.Invoke(ref location), ReportItemHeightGetter.Execute(TabReport.EventsInfoLabel)));
                location = ReportItemLocationGetter.Execute(TabReport.EventsTable);
                ReportItemTopSetter.Execute(TabReport.ReceiverNotesBox, UnitSum.Invoke(UnitSum.Invoke(PointUYGetter.Invoke(ref location), ReportItemHeightGetter.Execute(TabReport.EventsTable)), ReportItemHeightGetter.Execute(TabReport.Spacer5)));
            }
            else
            {
                // For lower device types only the report header's visibility and height and
                // ChartSection's visibility are set. The chart block that follows can still change
                // ChartSection.Visible.
                TabReport.ReportHeader.Visible = ConstantTable.GetEnumValue(14996) != 0;
                TabReport.ReportHeader.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15000));
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15004) != 0;
            }

            // ChartSection takes a fixed height and the image from CommonLtsrChartGetter in two
            // cases: chart printing is off, or no custom size is used and the device type is above
            // a table threshold. Otherwise the chart gets its own page break and fills the
            // printable area minus offsets.
            if (!ExportImportPrintChartGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport) || (!ExportImportCustomSizeGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport) && ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) > (uint)ConstantTable.GetEnumValue(15008)))
            {
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15012) != 0;
                // CommonLtsrChartGetter supplies a System.Drawing Image, which becomes the picture
                // item's value.
                Image cc = CommonLtsrChartGetter.Invoke();

                TabReport.ChartImage.Value = cc;
                // The page break kind and the section height come from table entries. Unlike the
                // other branch, this one does not resize ChartImage itself.
                TabReport.ChartSection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15016);
                TabReport.ChartSection.Height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15020));
            }
            else
            {
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15024) != 0;
                TabReport.ChartSection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15028);
                // This is the only place totalheight is used: the image is sized to the printable
                // width and height, each minus a pixel offset.
                TabReport.ChartImage.Width = UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15032)));
                TabReport.ChartImage.Height = UnitDifference.Invoke(totalheight, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15036)));
            }

            // For every device model except the one in the table, one column group in each of the
            // three data-list tables gets a visibility flag and a fixed pixel width.
            if ((int)ProductInfoDeviceModelGetter.Execute(ProductInfo) != ConstantTable.GetEnumValue(15040))
            {
                TableGroupVisibleSetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15044)), ConstantTable.GetEnumValue(15048) != 0);
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15052))), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15056)));

                TableGroupVisibleSetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15060)), ConstantTable.GetEnumValue(15064) != 0);
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15068))), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15072)));

                TableGroupVisibleSetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15076)), ConstantTable.GetEnumValue(15080) != 0);
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15084))), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15088)));
            }

            // When data-list printing is off, the detail section is only hidden. Otherwise it is
            // shown with a page break, and the date and time columns are sized from the datelength
            // and timelength fields as they are at this call.
            if (!ExportImportPrintDataListGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport))
            {
                TabReport.detail.Visible = ConstantTable.GetEnumValue(15092) != 0;
            }
            else
            {
                TabReport.detail.Visible = ConstantTable.GetEnumValue(15096) != 0;
                TabReport.detail.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15100);
                // The date column's body width, its column-group item and both the date label and
                // date text get the same datelength, so headings and cells line up. The time
                // column follows the same pattern with timelength.
                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable)), ConstantTable.GetEnumValue(15104)), UnitFromPixels.Invoke(datelength));
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15108))), UnitFromPixels.Invoke(datelength));

                TabReport.ListDateLabel.Width = UnitFromPixels.Invoke(datelength);
                TabReport.ListDateText.Width = UnitFromPixels.Invoke(datelength);

                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable)), ConstantTable.GetEnumValue(15112)), UnitFromPixels.Invoke(timelength));
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15116))), UnitFromPixels.Invoke(timelength));

                TabReport.ListTimeLabel.Width = UnitFromPixels.Invoke(timelength);
                TabReport.ListTimeText.Width = UnitFromPixels.Invoke(timelength);

                // DataListTable2 and DataListTable3 get fixed top positions here. Their left
                // positions and visibility are set only in the column blocks below.
                ReportItemTopSetter.Execute(TabReport.DataListTable2, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15120)));
                ReportItemTopSetter.Execute(TabReport.DataListTable3, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15124)));

                // columns decides which extra side-by-side tables are set up. Above one table
                // value sets up DataListTable2, and equal to another also sets up DataListTable3.
                // The two tests are independent, so both can run.
                if (columns > ConstantTable.GetEnumValue(15128))
                {
                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable2)), ConstantTable.GetEnumValue(15132)), UnitFromPixels.Invoke(datelength));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15136))), UnitFromPixels.Invoke(datelength));

                    TabReport.ListDateLabel2.Width = UnitFromPixels.Invoke(datelength);
                    TabReport.ListDateText2.Width = UnitFromPixels.Invoke(datelength);

                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable2)), ConstantTable.GetEnumValue(15140)), UnitFromPixels.Invoke(timelength));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15144))), UnitFromPixels.Invoke(timelength));

                    TabReport.ListTimeLabel2.Width = UnitFromPixels.Invoke(timelength);
                    TabReport.ListTimeText2.Width = UnitFromPixels.Invoke(timelength);
                    // DataListTable2's left edge is tablesize, moved further by a pixel amount for
                    // one device model. For example, tablesize 200 gives 200, or 200 plus that
                    // offset for that model.
                    if ((int)ProductInfoDeviceModelGetter.Execute(ProductInfo) == ConstantTable.GetEnumValue(15148))
                    {
                        ReportItemLeftSetter.Execute(TabReport.DataListTable2, UnitFromPixels.Invoke(tablesize + ConstantTable.GetEnumValue(15152)));
                    }
                    else
                    {
                        ReportItemLeftSetter.Execute(TabReport.DataListTable2, UnitFromPixels.Invoke(tablesize));
                    }
                    TabReport.DataListTable2.Visible = ConstantTable.GetEnumValue(15156) != 0;
                }

                if (columns == ConstantTable.GetEnumValue(15160))
                {
                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable3)), ConstantTable.GetEnumValue(15164)), UnitFromPixels.Invoke(datelength));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15168))), UnitFromPixels.Invoke(datelength));

                    TabReport.ListDateLabel3.Width = UnitFromPixels.Invoke(datelength);
                    TabReport.ListDateText3.Width = UnitFromPixels.Invoke(datelength);

                    TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DataListTable3)), ConstantTable.GetEnumValue(15172)), UnitFromPixels.Invoke(timelength));
                    ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15176))), UnitFromPixels.Invoke(timelength));

                    TabReport.ListTimeLabel3.Width = UnitFromPixels.Invoke(timelength);
                    TabReport.ListTimeText3.Width = UnitFromPixels.Invoke(timelength);
                    // DataListTable3's left edge is tablesize times a table factor. For example,
                    // tablesize 200 with a factor of 2 gives 400.
                    ReportItemLeftSetter.Execute(TabReport.DataListTable3, UnitFromPixels.Invoke(tablesize * ConstantTable.GetEnumValue(15180)));
                    TabReport.DataListTable3.Visible = ConstantTable.GetEnumValue(15184) != 0;
                }

                // FullMultiSummaryAutoSize runs after the data-list widths are set. The detail
                // height is then read from DataListTable's height at that moment, plus a pixel
                // margin, so it must stay after the table is laid out.
                FullMultiSummaryAutoSize.Execute(TabReport);
                TabReport.detail.Height = UnitSum.Invoke(ReportItemHeightGetter.Execute(TabReport.DataListTable), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15188)));
            }

            // When summary printing is off, the footer is only hidden and none of its columns are
            // resized.
            if (!ExportImportPrintSummaryGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport))
            {
                TabReport.SummaryFooter.Visible = ConstantTable.GetEnumValue(15192) != 0;
            }
            else
            {
                TabReport.SummaryFooter.Visible = ConstantTable.GetEnumValue(15196) != 0;
                TabReport.SummaryFooter.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15200);
                // The value stored in height is used as column width: (totalwidth minus an offset)
                // divided by a table divisor. If it exceeds one limit it is replaced by a table
                // value, and if UnitComparer returns true against a second limit it is replaced
                // again.
                Unit height = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15204))), ConstantTable.GetDoubleValue(15208));

                if (UnitGreaterThan.Invoke(height, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15216))))
                {
                    height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15220));
                }

                // This check runs after the first one, so if both conditions hold, this
                // replacement is the one kept.
                if (UnitComparer.Invoke(height, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15224))))
                {
                    height = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15228));
                }

                // The first statistics column, its column-group item and SummaryStats1 all get
                // height plus a pixel extra. The second column and SummaryStats2 get height
                // unchanged. A third column group gets a visibility flag and a fixed width.
                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(15232)), UnitSum.Invoke(height, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15236))));
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15240))), UnitSum.Invoke(height, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15244))));
                TabReport.SummaryStats1.Width = UnitSum.Invoke(height, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15248)));

                TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(15252)), height);
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15256))), height);
                TabReport.SummaryStats2.Width = height;

                TableGroupVisibleSetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15260)), ConstantTable.GetEnumValue(15264) != 0);
                ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15268))), UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15272)));
            }

            // The day summary is skipped, with its section visibility set and an early return,
            // when day-summary printing is off, HasDaySummaryCheck returns false, or the device
            // type is zero. Because this is the last block, the return skips only the day-summary
            // sizing.
            if (!ExportImportPrintDaySummaryGetter.Execute(UserProfileInstanceGetter.Invoke().ExportImport) || (!HasDaySummaryCheck.Invoke(ProductInfo)
                || ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) == 0u))
            {
                TabReport.DaySummarySection.Visible = ConstantTable.GetEnumValue(15276) != 0;
                return;
            }

            // From here on the day summary is printed, with its own visibility flags and page
            // break from the table.
            TabReport.DaySummarySection.Visible = ConstantTable.GetEnumValue(15280) != 0;
            TabReport.DaySummarySection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15284);

            TabReport.DaySummaryTable.Visible = ConstantTable.GetEnumValue(15288) != 0;
            // width is found and limited the same way as the summary column width, using its own
            // table entries and limits. The second limit check runs last and wins if both apply.
            Unit width = UnitDivideByDouble.Invoke(UnitDifference.Invoke(totalwidth, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15292))), ConstantTable.GetDoubleValue(15296));

            if (UnitGreaterThan.Invoke(width, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15304))))
            {
                width = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15308));
            }

            if (UnitComparer.Invoke(width, UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15312))))
            {
                width = UnitFromPixels.Invoke(ConstantTable.GetEnumValue(15316));
            }

            // The date, above-trigger and below-trigger columns each set the body column, the
            // column-group item and the text box to the same width, so heading and cells stay
            // aligned.
            TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15320)), width);

            ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15324))), width);

            TabReport.DaySummaryDate.Width = width;


            TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15328)), width);
            ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15332))), width);
            TabReport.DaySummaryAboveTrigger.Width = width;

            TableBodyColumnWidthSetter.Execute(TableBodyColumnAt.Execute(TableBodyColumnsGetter.Execute(ReportTableBodyGetter.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15336)), width);
            ReportItemWidthSetter.Execute(TableGroupReportItemGetter.Execute(TableGroupAt.Execute(ReportTableColumnGroupsGetter.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15340))), width);
            TabReport.DaySummaryBelowTrigger.Width = width;
        }

        #endregion
    }
}
