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
        /// Lays the report out for the current page setup and export settings. The page's usable
        /// width and height come first, and every later width is derived from them. Then each
        /// section is sized, shown or hidden in turn. The day summary part returns early when it is
        /// not wanted, so any step added after it will not always run.
        /// </summary>
        private void ReportAdjustSize(FullReportMulti TabReport)
        {
            Unit height1, height2, height3, height4;
            PointU location;


            // Despite their names, height2 and height3 feed the width calculation and height1 and
            // height4 feed the height calculation. Keep each margin paired with the paper
            // dimension it is combined with.
            height2 = new Unit(InstanceHolder0316.Execute(SingletonHolder0322.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14376));
            height3 = new Unit(HolderBA.Execute(SingletonHolder0322.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14380));
            height4 = new Unit(HolderDK.Execute(SingletonHolder0322.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14384));
            height1 = new Unit(SingletonHolder1086.Execute(SingletonHolder0322.Invoke().PageSetup), (UnitType)ConstantTable.GetEnumValue(14388));

            // The paper size depends on two export settings. The second of these also decides
            // whether the chart section is shown, so changing it affects both size and layout.
            PaperSize p = PaperSizeFactory.Invoke(InstanceHolder0874.Execute(SingletonHolder0322.Invoke().ExportImport), InstanceHolder0126.Execute(SingletonHolder0322.Invoke().ExportImport));

            Unit tableheight = new Unit((double)p.Height, (UnitType)ConstantTable.GetEnumValue(14392));
            // The paper width is combined with each horizontal margin in turn. Every column, text
            // box and table width below is derived from this value, so the page width must be
            // settled before anything else is sized.
            Unit totalwidth = SingletonHolder394.Invoke(SingletonHolder394.Invoke(new Unit((double)p.Width, (UnitType)ConstantTable.GetEnumValue(14396)), height2), height3);
            // totalheight is used only when the chart image is sized on its own page.
            Unit totalheight = SingletonHolder394.Invoke(SingletonHolder394.Invoke(tableheight, height1), height4);
            // The report width is set before its children are sized, so child widths derived from
            // totalwidth fit inside it.
            TabReport.Width = totalwidth;

            TabReport.SourceTextBox.Value = Holder011.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(22379)), StringResources.GetString(17924), DocumentNameFormatter.Invoke(DocumentNameReader.Invoke(DocumentName)));
            TabReport.PathTextBox.Value = Holder011.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(22211)), StringResources.GetString(20030), DocumentNameFormatter.Invoke(SingletonHolder743.Invoke(DocumentName)));
            TabReport.PageNumberLabel.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14400)));

            // Only product values above this threshold get the full header layout. For all others,
            // the header is hidden and flattened and the chart section's visibility is set in the
            // else branch.
            if (ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) > (uint)ConstantTable.GetEnumValue(14404))
            {
                TabReport.EventsLegendText.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14408)));
                TabReport.AlarmStateList.Width = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14412));
                TabReport.AlarmStateList.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14416));
                TabReport.DownloadedTextBox.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14420)));
                TabReport.ReadingsTimeZone.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14424)));
                InstanceHolder0956.Execute(TabReport);
                TabReport.RecorderInfoText.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14428)));
                TabReport.LoggerChartImage.Width = totalwidth;
                TabReport.LoggerChartImage.Height = InstanceHolder0027.Invoke(totalwidth, ConstantTable.GetDoubleValue(14432));

                TabReport.ReceiverNotesBox.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14440)));
                // When notes exist, the notes box is first placed below the chart plus the spacer.
                // The placement made after the events table, later in this block, runs
                // unconditionally and replaces it.
                if (ReceiverNotes.Length > 0)
                {
                    TabReport.ReceiverNotesBox.Visible = ConstantTable.GetEnumValue(14444) != 0;
                    TabReport.ReceiverNotesBox.Value = (string)ReceiverNotes;
                    TabReport.Spacer5.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14448));
                    location = SingletonHolder1355.Execute(TabReport.LoggerChartImage);
                    // The position is the chart's location offset by the chart's own measure and
                    // the spacer's measure. The chart must therefore already be sized, which
                    // happens a few lines above.
                    SingletonHolder1173.Execute(TabReport.ReceiverNotesBox, InstanceHolder0242.Invoke(InstanceHolder0242.Invoke(InstanceHolder0013.Invoke(ref location), InstanceHolder0056.Execute(TabReport.LoggerChartImage)), InstanceHolder0056.Execute(TabReport.Spacer5)));

                }
                else
                {
                    TabReport.ReceiverNotesBox.Visible = ConstantTable.GetEnumValue(14452) != 0;
                    TabReport.Spacer5.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14456));
                }

                // Each pass sets two matching widths for column i from the same page-relative
                // formula. One column index gets a different fixed addition from the others.
                for (int i = ConstantTable.GetEnumValue(14460); i < ConstantTable.GetEnumValue(14520); i += ConstantTable.GetEnumValue(14516))
                {
                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.LowAlarmTable)), i), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14464))), ConstantTable.GetDoubleValue(14468)), i == ConstantTable.GetEnumValue(14476) ? InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14484)) : InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14480))));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(14488))), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14492))), ConstantTable.GetDoubleValue(14496)), i == ConstantTable.GetEnumValue(14504) ? InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14512)) : InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14508))));

                }
                // These cell widths follow the same pattern as the column widths set in the loop
                // above. If one formula changes, change the others with it so the cells and
                // columns stay in step.
                TabReport.LowAlarmRow2.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14524))), ConstantTable.GetDoubleValue(14528));
                TabReport.LowAlarmRow3.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14536))), ConstantTable.GetDoubleValue(14540));
                TabReport.LowAlarmRow4.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14548))), ConstantTable.GetDoubleValue(14552)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14560)));
                TabReport.LowAlarmRow5.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14564))), ConstantTable.GetDoubleValue(14568));
                TabReport.LowAlarmTable.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14576)));


                // This has the same structure as the low alarm table. Keep the two tables'
                // formulas alike so the two tables line up on the page.
                for (int i = ConstantTable.GetEnumValue(14580); i < ConstantTable.GetEnumValue(14640); i += ConstantTable.GetEnumValue(14636))
                {
                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.HighAlarmTable)), i), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14584))), ConstantTable.GetDoubleValue(14588)), i == ConstantTable.GetEnumValue(14596) ? InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14604)) : InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14600))));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(14608))), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14612))), ConstantTable.GetDoubleValue(14616)), i == ConstantTable.GetEnumValue(14624) ? InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14632)) : InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14628))));

                }

                TabReport.HighAlarmRow2.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14644))), ConstantTable.GetDoubleValue(14648));
                TabReport.HighAlarmRow3.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14656))), ConstantTable.GetDoubleValue(14660));
                TabReport.HighAlarmRow4.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14668))), ConstantTable.GetDoubleValue(14672)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14680)));
                TabReport.HighAlarmRow5.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14684))), ConstantTable.GetDoubleValue(14688));
                TabReport.HighAlarmTable.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14696)));


                // One column index is skipped here, so its width keeps whatever the layout already
                // holds.
                for (int i = ConstantTable.GetEnumValue(14700); i < ConstantTable.GetEnumValue(14736); i += ConstantTable.GetEnumValue(14732))
                {
                    if (i != ConstantTable.GetEnumValue(14704))
                    {
                        TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.EventsTable)), i), InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14708))), ConstantTable.GetDoubleValue(14712)));
                        GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.EventsTable), i)), InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14720))), ConstantTable.GetDoubleValue(14724)));

                    }
                }
                TabReport.EventsDataText1.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14740))), ConstantTable.GetDoubleValue(14744));
                TabReport.EventsDataText2.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14752))), ConstantTable.GetDoubleValue(14756));

                // Each call reads the current font size and combines it with a fixed amount.
                // Running it again would apply the change a second time, so it is limited to the
                // first load before the report is loaded.
                if (!ReportLoaded && firstload)
                {
                    FontSizeSetter.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsTimeText1)), SingletonHolder394.Invoke(ItemTextReader2.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsTimeText1))), HolderEQ.Invoke(ConstantTable.GetEnumValue(14764))));
                    FontSizeSetter.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsDataText1)), SingletonHolder394.Invoke(ItemTextReader2.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsDataText1))), HolderEQ.Invoke(ConstantTable.GetEnumValue(14768))));
                    FontSizeSetter.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsTimeText2)), SingletonHolder394.Invoke(ItemTextReader2.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsTimeText2))), HolderEQ.Invoke(ConstantTable.GetEnumValue(14772))));
                    FontSizeSetter.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsDataText2)), SingletonHolder394.Invoke(ItemTextReader2.Execute(ProtectedHolder36.Execute(SingletonHolder1313.Execute(TabReport.EventsDataText2))), HolderEQ.Invoke(ConstantTable.GetEnumValue(14776))));

                }


                for (int i = ConstantTable.GetEnumValue(14780); i < ConstantTable.GetEnumValue(14828); i += ConstantTable.GetEnumValue(14824))
                {
                    // Column 0 gets a different fixed addition from the other configuration
                    // columns.
                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.ConfigTable)), i), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14784))), ConstantTable.GetDoubleValue(14788)), InstanceHolder25.Invoke(i == 0 ? ConstantTable.GetEnumValue(14800) : ConstantTable.GetEnumValue(14796))));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.ConfigTable), i)), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14804))), ConstantTable.GetDoubleValue(14808)), InstanceHolder25.Invoke(i == 0 ? ConstantTable.GetEnumValue(14820) : ConstantTable.GetEnumValue(14816))));

                }


                TabReport.ConfigData1.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14832))), ConstantTable.GetDoubleValue(14836)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14844)));
                TabReport.ConfigData2.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14848))), ConstantTable.GetDoubleValue(14852)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14860)));
                TabReport.ConfigData3.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14864))), ConstantTable.GetDoubleValue(14868)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14876)));

                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(14880)), InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14884))), ConstantTable.GetDoubleValue(14888)));
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.RecordingsTable), ConstantTable.GetEnumValue(14896))), InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14900))), ConstantTable.GetDoubleValue(14904)));
                TabReport.RecordsLabelText.Width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14912))), ConstantTable.GetDoubleValue(14916));

                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(14924)), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14928))), ConstantTable.GetDoubleValue(14932)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14940))));
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.RecordingsTable), ConstantTable.GetEnumValue(14944))), InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14948))), ConstantTable.GetDoubleValue(14952)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14960))));

                TabReport.RecordsDataText.Width = InstanceHolder0242.Invoke(InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14964))), ConstantTable.GetDoubleValue(14968)), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14976)));
                TabReport.RecordingsTable.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14980)));

                // previouswidth is updated on every pass, so the comparison always uses the width
                // from the previous call. On first load there is nothing to compare against, and
                // the width is only recorded.
                if (!firstload)
                {
                    if (InstanceHolder1333.Invoke(previouswidth, totalwidth))
                    {
                        // Raises the refresh flag when the comparison between the previous width
                        // and the new page width holds.
                        reportneedsrefresh = ConstantTable.GetEnumValue(14984) != 0;
                    }
                    previouswidth = totalwidth;
                }
                else
                {
                    previouswidth = totalwidth;
                }

                // Spacer5's height is read by the notes box placement below. It must therefore be
                // final before that placement runs.
                if (ReceiverNotes.Length > ConstantTable.GetEnumValue(14988))
                {
                    TabReport.Spacer5.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(14992));
                }

                // These steps stack the elements in a fixed order: chart, events label, events
                // table, notes box. Each one reads the location and measure of the element above
                // it, which the previous step has just set. Reordering them would place items
                // against stale positions.
                location = SingletonHolder1355.Execute(TabReport.LoggerChartImage);
                SingletonHolder1173.Execute(TabReport.EventsInfoLabel, InstanceHolder0242.Invoke(InstanceHolder0013.Invoke(ref location), InstanceHolder0056.Execute(TabReport.LoggerChartImage)));
                location = SingletonHolder1355.Execute(TabReport.EventsInfoLabel);
                SingletonHolder1173.Execute(TabReport.EventsTable, InstanceHolder0242.Invoke(InstanceHolder0013.Invoke(ref location), InstanceHolder0056.Execute(TabReport.EventsInfoLabel)));
                location = SingletonHolder1355.Execute(TabReport.EventsTable);
                SingletonHolder1173.Execute(TabReport.ReceiverNotesBox, InstanceHolder0242.Invoke(InstanceHolder0242.Invoke(InstanceHolder0013.Invoke(ref location), InstanceHolder0056.Execute(TabReport.EventsTable)), InstanceHolder0056.Execute(TabReport.Spacer5)));
            }
            else
            {
                TabReport.ReportHeader.Visible = ConstantTable.GetEnumValue(14996) != 0;
                TabReport.ReportHeader.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15000));
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15004) != 0;
            }

            // The chart section's layout depends on an export setting, on the second paper setting
            // and on the product value. The else branch sizes the chart image from the full usable
            // width and height.
            if (!InstanceHolder0246.Execute(SingletonHolder0322.Invoke().ExportImport) || (!InstanceHolder0126.Execute(SingletonHolder0322.Invoke().ExportImport) && ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) > (uint)ConstantTable.GetEnumValue(15008)))
            {
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15012) != 0;
                Image cc = SingletonHolder564.Invoke();

                TabReport.ChartImage.Value = cc;
                TabReport.ChartSection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15016);
                TabReport.ChartSection.Height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15020));
            }
            else
            {
                TabReport.ChartSection.Visible = ConstantTable.GetEnumValue(15024) != 0;
                TabReport.ChartSection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15028);
                TabReport.ChartImage.Width = SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15032)));
                TabReport.ChartImage.Height = SingletonHolder394.Invoke(totalheight, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15036)));
            }

            // For every product type except one, rows of all three list tables are set from fixed
            // flags and given fixed widths. This happens before the detail section decides which
            // of those tables to show.
            if ((int)ProductInfoDeviceModelGetter.Execute(ProductInfo) != ConstantTable.GetEnumValue(15040))
            {
                ConfigRowVisibilitySetter.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15044)), ConstantTable.GetEnumValue(15048) != 0);
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15052))), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15056)));

                ConfigRowVisibilitySetter.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15060)), ConstantTable.GetEnumValue(15064) != 0);
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15068))), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15072)));

                ConfigRowVisibilitySetter.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15076)), ConstantTable.GetEnumValue(15080) != 0);
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15084))), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15088)));
            }

            // When the detail setting is off, the whole detail section is hidden and the list
            // tables are left as they are.
            if (!DetailCheck.Execute(SingletonHolder0322.Invoke().ExportImport))
            {
                TabReport.detail.Visible = ConstantTable.GetEnumValue(15092) != 0;
            }
            else
            {
                TabReport.detail.Visible = ConstantTable.GetEnumValue(15096) != 0;
                TabReport.detail.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15100);
                // The date and time columns of each list table are sized from datelength and
                // timelength. The matching label and text boxes get the same widths, so headers
                // and values line up.
                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable)), ConstantTable.GetEnumValue(15104)), InstanceHolder25.Invoke(datelength));
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15108))), InstanceHolder25.Invoke(datelength));

                TabReport.ListDateLabel.Width = InstanceHolder25.Invoke(datelength);
                TabReport.ListDateText.Width = InstanceHolder25.Invoke(datelength);

                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable)), ConstantTable.GetEnumValue(15112)), InstanceHolder25.Invoke(timelength));
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable), ConstantTable.GetEnumValue(15116))), InstanceHolder25.Invoke(timelength));

                TabReport.ListTimeLabel.Width = InstanceHolder25.Invoke(timelength);
                TabReport.ListTimeText.Width = InstanceHolder25.Invoke(timelength);

                // Tables 2 and 3 first get fixed values here. The column-count branches below
                // overwrite these values only for the tables they show.
                SingletonHolder1173.Execute(TabReport.DataListTable2, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15120)));
                SingletonHolder1173.Execute(TabReport.DataListTable3, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15124)));

                // Table 2 is used only when there are more columns than this threshold. Table 3 is
                // used only when the column count equals the value checked further down.
                if (columns > ConstantTable.GetEnumValue(15128))
                {
                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable2)), ConstantTable.GetEnumValue(15132)), InstanceHolder25.Invoke(datelength));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15136))), InstanceHolder25.Invoke(datelength));

                    TabReport.ListDateLabel2.Width = InstanceHolder25.Invoke(datelength);
                    TabReport.ListDateText2.Width = InstanceHolder25.Invoke(datelength);

                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable2)), ConstantTable.GetEnumValue(15140)), InstanceHolder25.Invoke(timelength));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable2), ConstantTable.GetEnumValue(15144))), InstanceHolder25.Invoke(timelength));

                    TabReport.ListTimeLabel2.Width = InstanceHolder25.Invoke(timelength);
                    TabReport.ListTimeText2.Width = InstanceHolder25.Invoke(timelength);
                    if ((int)ProductInfoDeviceModelGetter.Execute(ProductInfo) == ConstantTable.GetEnumValue(15148))
                    {
                        // For one product type, the value given for table 2 is tablesize plus a
                        // fixed amount. For every other product type, tablesize is used on its
                        // own.
                        SingletonHolder995.Execute(TabReport.DataListTable2, InstanceHolder25.Invoke(tablesize + ConstantTable.GetEnumValue(15152)));
                    }
                    else
                    {
                        SingletonHolder995.Execute(TabReport.DataListTable2, InstanceHolder25.Invoke(tablesize));
                    }
                    TabReport.DataListTable2.Visible = ConstantTable.GetEnumValue(15156) != 0;
                }

                if (columns == ConstantTable.GetEnumValue(15160))
                {
                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable3)), ConstantTable.GetEnumValue(15164)), InstanceHolder25.Invoke(datelength));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15168))), InstanceHolder25.Invoke(datelength));

                    TabReport.ListDateLabel3.Width = InstanceHolder25.Invoke(datelength);
                    TabReport.ListDateText3.Width = InstanceHolder25.Invoke(datelength);

                    TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DataListTable3)), ConstantTable.GetEnumValue(15172)), InstanceHolder25.Invoke(timelength));
                    GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DataListTable3), ConstantTable.GetEnumValue(15176))), InstanceHolder25.Invoke(timelength));

                    TabReport.ListTimeLabel3.Width = InstanceHolder25.Invoke(timelength);
                    TabReport.ListTimeText3.Width = InstanceHolder25.Invoke(timelength);
                    // Table 3 uses a multiple of tablesize. This keeps it clear of table 2, which
                    // is set from tablesize itself.
                    SingletonHolder995.Execute(TabReport.DataListTable3, InstanceHolder25.Invoke(tablesize * ConstantTable.GetEnumValue(15180)));
                    TabReport.DataListTable3.Visible = ConstantTable.GetEnumValue(15184) != 0;
                }

                UndoStack.Execute(TabReport);
                // The detail height follows DataListTable's measure plus a fixed amount. It is set
                // only after all three list tables are configured.
                TabReport.detail.Height = InstanceHolder0242.Invoke(InstanceHolder0056.Execute(TabReport.DataListTable), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15188)));
            }

            if (!InstanceHolder1156.Execute(SingletonHolder0322.Invoke().ExportImport))
            {
                TabReport.SummaryFooter.Visible = ConstantTable.GetEnumValue(15192) != 0;
            }
            else
            {
                TabReport.SummaryFooter.Visible = ConstantTable.GetEnumValue(15196) != 0;
                TabReport.SummaryFooter.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15200);
                // Despite its name, height is used as a width for the summary statistics columns
                // and text boxes. It is derived from totalwidth scaled by a fixed factor.
                Unit height = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15204))), ConstantTable.GetDoubleValue(15208));

                // Each of these two checks can replace the computed value with a fixed unit. The
                // final summary width therefore does not always scale with the page.
                if (InstanceHolder0514.Invoke(height, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15216))))
                {
                    height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15220));
                }

                if (UnitComparer.Invoke(height, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15224))))
                {
                    height = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15228));
                }

                // The first summary column and its text box get the clamped value plus a fixed
                // amount. The second summary column and its text box get the clamped value
                // exactly.
                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(15232)), InstanceHolder0242.Invoke(height, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15236))));
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15240))), InstanceHolder0242.Invoke(height, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15244))));
                TabReport.SummaryStats1.Width = InstanceHolder0242.Invoke(height, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15248)));

                TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(15252)), height);
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15256))), height);
                TabReport.SummaryStats2.Width = height;

                ConfigRowVisibilitySetter.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15260)), ConstantTable.GetEnumValue(15264) != 0);
                GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(15268))), InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15272)));
            }

            // The day summary is hidden, and the method returns, in three cases. These are when
            // the export setting is off, when the product check fails, or when the product value
            // is zero.
            if (!InstanceHolder0824.Execute(SingletonHolder0322.Invoke().ExportImport) || (!SingletonHolder0814.Invoke(ProductInfo)
                || ProductInfoDeviceTypeAsUInt.Execute(ProductInfo) == 0u))
            {
                TabReport.DaySummarySection.Visible = ConstantTable.GetEnumValue(15276) != 0;
                return;
            }

            TabReport.DaySummarySection.Visible = ConstantTable.GetEnumValue(15280) != 0;
            TabReport.DaySummarySection.PageBreak = (PageBreak)ConstantTable.GetEnumValue(15284);

            TabReport.DaySummaryTable.Visible = ConstantTable.GetEnumValue(15288) != 0;
            // width is derived from totalwidth the same way as the summary statistics width. It is
            // then checked against its own fixed bounds.
            Unit width = InstanceHolder106.Invoke(SingletonHolder394.Invoke(totalwidth, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15292))), ConstantTable.GetDoubleValue(15296));

            // As with the summary statistics, either check may swap the computed width for a fixed
            // unit.
            if (InstanceHolder0514.Invoke(width, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15304))))
            {
                width = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15308));
            }

            if (UnitComparer.Invoke(width, InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15312))))
            {
                width = InstanceHolder25.Invoke(ConstantTable.GetEnumValue(15316));
            }

            // All three day summary columns and their text boxes share one width, so they stay
            // equal whatever the page size.
            TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15320)), width);

            GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15324))), width);

            TabReport.DaySummaryDate.Width = width;


            TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15328)), width);
            GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15332))), width);
            TabReport.DaySummaryAboveTrigger.Width = width;

            TableRowAdder.Execute(KeenOrchard.Execute(Marker075.Execute(SingletonHolder583.Execute(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(15336)), width);
            GladeKeeper.Execute(InstanceHolder024.Execute(EarthenLantern.Execute(TableRowAccessor.Execute(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(15340))), width);
            TabReport.DaySummaryBelowTrigger.Width = width;
        }

        #endregion
    }
}
