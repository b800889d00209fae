using System.Drawing.Printing;
using Singletons;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// This sizes and places the report items to fit the page setup and paper size. The steps
        /// are order dependent, because later items read sizes and positions set earlier.
        /// </summary>
        private void ReportAdjustSize(FullIsotagReport TabReport)
        {
            // Each margin starts as default(Unit) because Holder0493 fills it through ref,
            // converting the page setup value to its unit type.
            Unit marginLeft = default(Unit);
            Holder0493.InvokeStatic(ref marginLeft, InstanceHolder0316.Invoke(SingletonHolder0322.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13560));
            Unit marginRight = default(Unit);
            Holder0493.InvokeStatic(ref marginRight, HolderBA.Invoke(SingletonHolder0322.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13564));
            Unit marginTop = default(Unit);
            Holder0493.InvokeStatic(ref marginTop, HolderDK.Invoke(SingletonHolder0322.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13568));
            Unit marginBottom = default(Unit);
            Holder0493.InvokeStatic(ref marginBottom, SingletonHolder1086.Invoke(SingletonHolder0322.InvokeStatic().PageSetup), (UnitType)ConstantTable.GetEnumValue(13572));
            // The report font is applied before any sizing, so later size reads see it.
            StaticHolder120.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport)), InternalConstants.ReportFont);
            // The paper size comes from two export settings. The second of them also chooses the
            // chart height factors and gates the charts section below, so changing it moves more
            // than the page size.
            PaperSize paperSize = PaperSizeFactory.InvokeStatic(InstanceHolder0874.Invoke(SingletonHolder0322.InvokeStatic().ExportImport), InstanceHolder0126.Invoke(SingletonHolder0322.InvokeStatic().ExportImport));
            Unit paperHeight = new Unit((double)PaperSizeHeightSource.Invoke(paperSize), (UnitType)ConstantTable.GetEnumValue(13576));
            // contentWidth is derived from the paper width with the left and right margins
            // applied. Almost every width below is computed from it.
            Unit contentWidth = SingletonHolder394.InvokeStatic(SingletonHolder394.InvokeStatic(new Unit((double)PaperWidthReader.Invoke(paperSize), (UnitType)ConstantTable.GetEnumValue(13580)), marginLeft), marginRight);
            // contentHeight is read only in the charts branch below. Every other item is sized
            // from contentWidth.
            Unit contentHeight = SingletonHolder394.InvokeStatic(SingletonHolder394.InvokeStatic(paperHeight, marginTop), marginBottom);
            // The report width is set before any item is sized from the same contentWidth.
            ReportSizeSetter.Invoke(TabReport, contentWidth);
            // This and the similar calls below size each item from contentWidth combined with a
            // constant of its own.
            GladeKeeper.Invoke(TabReport.EventsLegendText, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13584))));
            Singletons.PlotArea.Invoke(TabReport.SourceTextBox, Holder011.FormatMessage(StaticHolder0832.GetResource(InternalConstants.ResM, StringResources.GetString(22379)), StringResources.GetString(17924), DocumentNameFormatter.InvokeStatic(DocumentNameReader.InvokeStatic(DocumentName))));
            GladeKeeper.Invoke(TabReport.SourceTextBox, contentWidth);
            // PathTextBox is only filled here. Unlike SourceTextBox, it is not resized.
            Singletons.PlotArea.Invoke(TabReport.PathTextBox, Holder011.FormatMessage(StaticHolder0832.GetResource(InternalConstants.ResM, StringResources.GetString(22211)), StringResources.GetString(20030), DocumentNameFormatter.InvokeStatic(SingletonHolder743.InvokeStatic(DocumentName))));
            // The page number label's size is computed from contentWidth and a value read from the
            // label itself, so its designer value feeds the result.
            GladeKeeper.Invoke(TabReport.PageNumberLabel, SingletonHolder394.InvokeStatic(contentWidth, JadeVault.Invoke(TabReport.PageNumberLabel)));
            GladeKeeper.Invoke(TabReport.Spacer1, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13588))));
            GladeKeeper.Invoke(TabReport.Spacer2, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13592))));
            GladeKeeper.Invoke(TabReport.Spacer3, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13596))));
            GladeKeeper.Invoke(TabReport.Spacer4, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13600))));
            GladeKeeper.Invoke(TabReport.Spacer5, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13604))));
            GladeKeeper.Invoke(TabReport.DownloadedTextBox, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13608))));
            GladeKeeper.Invoke(TabReport.ReadingsTimeZone, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13612))));
            // This sits between the header items and the recorder items, and runs before the chart
            // sizing.
            ReportTableBuilder.Invoke(TabReport);
            GladeKeeper.Invoke(TabReport.RecorderInfoText, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13616))));
            GladeKeeper.Invoke(TabReport.ReceiverNotesBox, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13620))));
            GladeKeeper.Invoke(TabReport.RecorderConfigLabel, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13624))));
            GladeKeeper.Invoke(TabReport.LoggerChartImage, contentWidth);
            // The image height is derived from contentWidth and one of two factors picked by the
            // export setting, so the chart scales with the printable width.
            if (InstanceHolder0126.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ImageSourceSetter.Invoke(TabReport.LoggerChartImage, InstanceHolder0027.InvokeStatic(contentWidth, ConstantTable.GetNumber(13628)));
            }
            else
            {
                ImageSourceSetter.Invoke(TabReport.LoggerChartImage, InstanceHolder0027.InvokeStatic(contentWidth, ConstantTable.GetNumber(13636)));
            }
            // DayChartImage is placed from values read off LoggerChartImage and Spacer5. It must
            // stay after both are set above, or it reads their earlier values.
            SingletonHolder1173.Invoke(TabReport.DayChartImage, InstanceHolder0242.InvokeStatic(InstanceHolder0242.InvokeStatic(SingletonHolder10.Invoke(TabReport.LoggerChartImage), InstanceHolder0056.Invoke(TabReport.LoggerChartImage)), InstanceHolder0056.Invoke(TabReport.Spacer5)));
            GladeKeeper.Invoke(TabReport.DayChartImage, contentWidth);
            if (InstanceHolder0126.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ImageSourceSetter.Invoke(TabReport.DayChartImage, InstanceHolder0027.InvokeStatic(contentWidth, ConstantTable.GetNumber(13644)));
            }
            else
            {
                ImageSourceSetter.Invoke(TabReport.DayChartImage, InstanceHolder0027.InvokeStatic(contentWidth, ConstantTable.GetNumber(13652)));
            }
            GladeKeeper.Invoke(TabReport.ChartImage, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13660))));
            // location is shared scratch storage for the notes box and the events table placement.
            PointU lowAlarmLabelLocation, lowAlarmTableLocation, location;
            // With notes present, the box is filled and placed from the day chart. Without notes,
            // the report header is sized from the day chart instead, and the box is not moved.
            if (HolderET.Invoke(ReceiverNotes) != 0)
            {
                ServiceHolder100.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(13664) != 0);
                HtmlTextSetter.Invoke(TabReport.ReceiverNotesBox, ReceiverNotes);
                HtmlTextBox notesBox = TabReport.ReceiverNotesBox;
                location = SingletonHolder1355.Invoke(TabReport.DayChartImage);
                SingletonHolder1173.Invoke(notesBox, InstanceHolder0242.InvokeStatic(InstanceHolder0013.InvokeStatic(ref location), InstanceHolder0056.Invoke(TabReport.DayChartImage)));
            }
            else
            {
                ServiceHolder100.Invoke(TabReport.ReceiverNotesBox, ConstantTable.GetEnumValue(13668) != 0);
                FooterTextSetter.Invoke(TabReport.reportHeader, InstanceHolder0242.InvokeStatic(InstanceHolder0056.Invoke(TabReport.DayChartImage), SingletonHolder10.Invoke(TabReport.DayChartImage)));
            }
            // One index is skipped, so that entry of the events table keeps its designer size.
            // Every other index gets a size derived from contentWidth.
            for (int i = ConstantTable.GetEnumValue(13672); i < ConstantTable.GetEnumValue(13708); i += ConstantTable.GetEnumValue(13704))
            {
                if (i != ConstantTable.GetEnumValue(13676))
                {
                    TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.EventsTable)), i), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13680))), ConstantTable.GetNumber(13684)));
                    GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.EventsTable), i)), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13692))), ConstantTable.GetNumber(13696)));
                }
            }
            GladeKeeper.Invoke(TabReport.EventsDataText1, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13712))), ConstantTable.GetNumber(13716)));
            GladeKeeper.Invoke(TabReport.EventsDataText2, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13724))), ConstantTable.GetNumber(13728)));
            // This block runs only on the first load, before the report is marked loaded. Each new
            // font size is computed from the item's current size, so running it again would apply
            // the change a second time.
            if (!ReportLoaded && firstload)
            {
                FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText1)), SingletonHolder394.InvokeStatic(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText1))), HolderEQ.InvokeStatic(ConstantTable.GetEnumValue(13736))));
                FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText1)), SingletonHolder394.InvokeStatic(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText1))), HolderEQ.InvokeStatic(ConstantTable.GetEnumValue(13740))));
                FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText2)), SingletonHolder394.InvokeStatic(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsTimeText2))), HolderEQ.InvokeStatic(ConstantTable.GetEnumValue(13744))));
                FontSizeSetter.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText2)), SingletonHolder394.InvokeStatic(ItemTextReader2.Invoke(ProtectedHolder36.Invoke(SingletonHolder1313.Invoke(TabReport.EventsDataText2))), HolderEQ.InvokeStatic(ConstantTable.GetEnumValue(13748))));
            }
            // EventsInfoLabel is placed from a value of ReceiverNotesBox. It must follow the notes
            // handling above, and the events table placement below depends on this label.
            SingletonHolder1173.Invoke(TabReport.EventsInfoLabel, ItemNameReader.Invoke(TabReport.ReceiverNotesBox));
            GladeKeeper.Invoke(TabReport.EventsTable, SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13752))));
            Table eventsTable = TabReport.EventsTable;
            // location is reused here. It now holds the events info label's position instead of
            // the day chart's.
            location = SingletonHolder1355.Invoke(TabReport.EventsInfoLabel);
            SingletonHolder1173.Invoke(eventsTable, InstanceHolder0242.InvokeStatic(InstanceHolder0013.InvokeStatic(ref location), InstanceHolder0056.Invoke(TabReport.EventsInfoLabel)));
            // The low and high alarm tables follow the same pattern as the events table. Each
            // entry and its cell item get sizes from contentWidth and their own constants.
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.LowAlarmTable)), ConstantTable.GetEnumValue(13756)), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13760))), ConstantTable.GetNumber(13764)));
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.LowAlarmTable), ConstantTable.GetEnumValue(13772))), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13776))), ConstantTable.GetNumber(13780)));
            GladeKeeper.Invoke(TabReport.LowAlarmDataText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13788))), ConstantTable.GetNumber(13792)));
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.HighAlarmTable)), ConstantTable.GetEnumValue(13800)), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13804))), ConstantTable.GetNumber(13808)));
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.HighAlarmTable), ConstantTable.GetEnumValue(13816))), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13820))), ConstantTable.GetNumber(13824)));
            GladeKeeper.Invoke(TabReport.HighAlarmDataText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13832))), ConstantTable.GetNumber(13836)));
            // The high alarm label and table are placed by offsetting the low alarm positions by
            // an amount derived from contentWidth. The gap between the two pairs therefore scales
            // with the page width.
            lowAlarmLabelLocation = SingletonHolder1355.Invoke(TabReport.LowAlarmLabel);
            OffsetPoint.InvokeStatic(ref lowAlarmLabelLocation, InstanceHolder106.InvokeStatic(contentWidth, ConstantTable.GetNumber(13844)));
            AssignItem.Invoke(TabReport.HighAlarmLabel, lowAlarmLabelLocation);
            lowAlarmTableLocation = SingletonHolder1355.Invoke(TabReport.LowAlarmTable);
            OffsetPoint.InvokeStatic(ref lowAlarmTableLocation, InstanceHolder106.InvokeStatic(contentWidth, ConstantTable.GetNumber(13852)));
            AssignItem.Invoke(TabReport.HighAlarmTable, lowAlarmTableLocation);
            // In the configuration table, one entry's visibility is set and two entries get fixed
            // sizes that do not follow the paper width.
            ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13860)), ConstantTable.GetEnumValue(13864) != 0);
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13868))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13872)));
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.ConfigTable)), ConstantTable.GetEnumValue(13876)), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13880)));
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), ConstantTable.GetEnumValue(13884))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13888)));
            // The remaining configuration entries are sized from contentWidth on each pass.
            for (int j = ConstantTable.GetEnumValue(13892); j < ConstantTable.GetEnumValue(13924); j += ConstantTable.GetEnumValue(13920))
            {
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.ConfigTable)), j), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13896))), ConstantTable.GetNumber(13900)));
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.ConfigTable), j)), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13908))), ConstantTable.GetNumber(13912)));
            }
            // The label text keeps a fixed size, while the data text beside it follows
            // contentWidth.
            GladeKeeper.Invoke(TabReport.ConfigLabelText, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13928)));
            GladeKeeper.Invoke(TabReport.ConfigDataText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13932))), ConstantTable.GetNumber(13936)));
            GladeKeeper.Invoke(TabReport.TempAlarmText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13944))), ConstantTable.GetNumber(13948)));
            // The recordings table repeats the configuration pattern: fixed sizes first, then
            // sizes from contentWidth in the loop.
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.RecordingsTable)), ConstantTable.GetEnumValue(13956)), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13960)));
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.RecordingsTable), ConstantTable.GetEnumValue(13964))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13968)));
            for (int k = ConstantTable.GetEnumValue(13972); k < ConstantTable.GetEnumValue(14004); k += ConstantTable.GetEnumValue(14000))
            {
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.RecordingsTable)), k), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13976))), ConstantTable.GetNumber(13980)));
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.RecordingsTable), k)), InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(13988))), ConstantTable.GetNumber(13992)));
            }
            GladeKeeper.Invoke(TabReport.RecordsLabelText, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14008)));
            GladeKeeper.Invoke(TabReport.RecordsDataText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14012))), ConstantTable.GetNumber(14016)));
            GladeKeeper.Invoke(TabReport.TempLabelText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14024))), ConstantTable.GetNumber(14028)));
            GladeKeeper.Invoke(TabReport.TempDataText, InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14036))), ConstantTable.GetNumber(14040)));
            // The charts section is sized from contentHeight only when both export settings are
            // true. If either is false, the section gets fixed values and the chart images are
            // left as sized above.
            if (!InstanceHolder0246.Invoke(SingletonHolder0322.InvokeStatic().ExportImport) || !InstanceHolder0126.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ServiceHolder100.Invoke(TabReport.ChartsSection, ConstantTable.GetEnumValue(14048) != 0);
                FooterTextSetter.Invoke(TabReport.ChartsSection, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14052)));
                SingletonHolder0753.Invoke(TabReport.ChartsSection, (PageBreak)ConstantTable.GetEnumValue(14056));
            }
            else
            {
                SingletonHolder0753.Invoke(TabReport.ChartsSection, (PageBreak)ConstantTable.GetEnumValue(14060));
                ServiceHolder100.Invoke(TabReport.ChartsSection, ConstantTable.GetEnumValue(14064) != 0);
                FooterTextSetter.Invoke(TabReport.ChartsSection, SingletonHolder394.InvokeStatic(contentHeight, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14068))));
                GladeKeeper.Invoke(TabReport.ChartImage, contentWidth);
                ImageSourceSetter.Invoke(TabReport.ChartImage, SingletonHolder394.InvokeStatic(contentHeight, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14072))));
                // DayImage is placed from ChartImage's values and spacer7, so it must follow the
                // ChartImage sizing on the two lines above.
                SingletonHolder1173.Invoke(TabReport.DayImage, InstanceHolder0242.InvokeStatic(InstanceHolder0242.InvokeStatic(InstanceHolder0056.Invoke(TabReport.ChartImage), SingletonHolder10.Invoke(TabReport.ChartImage)), InstanceHolder0056.Invoke(TabReport.spacer7)));
                GladeKeeper.Invoke(TabReport.DayImage, contentWidth);
                ImageSourceSetter.Invoke(TabReport.DayImage, SingletonHolder394.InvokeStatic(contentHeight, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14076))));
            }
            // The detail list section is configured only when the detail setting is on. Otherwise
            // it only gets the fixed setting on the next line.
            if (!DetailCheck.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ServiceHolder100.Invoke(TabReport.detail, ConstantTable.GetEnumValue(14080) != 0);
            }
            else
            {
                ServiceHolder100.Invoke(TabReport.detail, ConstantTable.GetEnumValue(14084) != 0);
                SingletonHolder0753.Invoke(TabReport.detail, (PageBreak)ConstantTable.GetEnumValue(14088));
                ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14092)), ConstantTable.GetEnumValue(14096) != 0);
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14100))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14104)));
                ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14108)), ConstantTable.GetEnumValue(14112) != 0);
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14116))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14120)));
                ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14124)), ConstantTable.GetEnumValue(14128) != 0);
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14132))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14136)));
                // The date and time entries of each list table, and their label and text items,
                // share datelength and timelength, so all list tables line up.
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable)), ConstantTable.GetEnumValue(14140)), InstanceHolder25.InvokeStatic(datelength));
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14144))), InstanceHolder25.InvokeStatic(datelength));
                GladeKeeper.Invoke(TabReport.ListDateLabel, InstanceHolder25.InvokeStatic(datelength));
                GladeKeeper.Invoke(TabReport.ListDateText, InstanceHolder25.InvokeStatic(datelength));
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable)), ConstantTable.GetEnumValue(14148)), InstanceHolder25.InvokeStatic(timelength));
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable), ConstantTable.GetEnumValue(14152))), InstanceHolder25.InvokeStatic(timelength));
                GladeKeeper.Invoke(TabReport.ListTimeLabel, InstanceHolder25.InvokeStatic(timelength));
                GladeKeeper.Invoke(TabReport.ListTimeText, InstanceHolder25.InvokeStatic(timelength));
                // The second and third list tables get fixed values here before the column checks
                // below.
                SingletonHolder1173.Invoke(TabReport.DataListTable2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14156)));
                SingletonHolder1173.Invoke(TabReport.DataListTable3, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14160)));
                // The second list table is set up only when columns is above this threshold. The
                // third is set up only when columns equals the value checked below, so both can
                // apply.
                if (columns > ConstantTable.GetEnumValue(14164))
                {
                    TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable2)), ConstantTable.GetEnumValue(14168)), InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14172))), InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(TabReport.ListDateLabel2, InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(TabReport.ListDateText2, InstanceHolder25.InvokeStatic(datelength));
                    TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable2)), ConstantTable.GetEnumValue(14176)), InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable2), ConstantTable.GetEnumValue(14180))), InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(TabReport.ListTimeLabel2, InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(TabReport.ListTimeText2, InstanceHolder25.InvokeStatic(timelength));
                    // For one product type, the second table gets an extra fixed amount added to
                    // tablesize.
                    if ((int)ProductInfoDeviceModelGetter.Invoke(ProductInfo) == ConstantTable.GetEnumValue(14184))
                    {
                        SingletonHolder995.Invoke(TabReport.DataListTable2, InstanceHolder25.InvokeStatic(tablesize + ConstantTable.GetEnumValue(14188)));
                    }
                    else
                    {
                        SingletonHolder995.Invoke(TabReport.DataListTable2, InstanceHolder25.InvokeStatic(tablesize));
                    }
                    ServiceHolder100.Invoke(TabReport.DataListTable2, ConstantTable.GetEnumValue(14192) != 0);
                }
                if (columns == ConstantTable.GetEnumValue(14196))
                {
                    TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable3)), ConstantTable.GetEnumValue(14200)), InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14204))), InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(TabReport.ListDateLabel3, InstanceHolder25.InvokeStatic(datelength));
                    GladeKeeper.Invoke(TabReport.ListDateText3, InstanceHolder25.InvokeStatic(datelength));
                    TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DataListTable3)), ConstantTable.GetEnumValue(14208)), InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DataListTable3), ConstantTable.GetEnumValue(14212))), InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(TabReport.ListTimeLabel3, InstanceHolder25.InvokeStatic(timelength));
                    GladeKeeper.Invoke(TabReport.ListTimeText3, InstanceHolder25.InvokeStatic(timelength));
                    // The third table's value is tablesize times a factor plus a fixed amount, so
                    // it tracks tablesize.
                    SingletonHolder995.Invoke(TabReport.DataListTable3, InstanceHolder25.InvokeStatic(tablesize * ConstantTable.GetEnumValue(14216) + ConstantTable.GetEnumValue(14220)));
                    ServiceHolder100.Invoke(TabReport.DataListTable3, ConstantTable.GetEnumValue(14224) != 0);
                }
                // This runs after all list tables are set up. The detail footer on the next line
                // reads DataListTable's value, so it must come after the tables are sized.
                SingletonHolder485.Invoke(TabReport);
                // The detail footer is sized from DataListTable's value plus a constant.
                FooterTextSetter.Invoke(TabReport.detail, InstanceHolder0242.InvokeStatic(InstanceHolder0056.Invoke(TabReport.DataListTable), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14228))));
            }
            if (!InstanceHolder1156.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ServiceHolder100.Invoke(TabReport.SummaryFooter, ConstantTable.GetEnumValue(14232) != 0);
            }
            else
            {
                ServiceHolder100.Invoke(TabReport.SummaryFooter, ConstantTable.GetEnumValue(14236) != 0);
                SingletonHolder0753.Invoke(TabReport.SummaryFooter, (PageBreak)ConstantTable.GetEnumValue(14240));
                // The column size is derived from contentWidth, and then two checks against fixed
                // bounds can replace it with fixed values. This stops very narrow or very wide
                // paper from pushing it outside those bounds.
                Unit size2 = InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14244))), ConstantTable.GetNumber(14248));
                if (InstanceHolder0514.InvokeStatic(size2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14256))))
                {
                    size2 = InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14260));
                }
                if (UnitComparer.InvokeStatic(size2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14264))))
                {
                    size2 = InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14268));
                }
                // The summary statistics entries use size2, some with a fixed amount added and
                // some without.
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(14272)), InstanceHolder0242.InvokeStatic(size2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14276))));
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14280))), InstanceHolder0242.InvokeStatic(size2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14284))));
                GladeKeeper.Invoke(TabReport.SummaryStats1, InstanceHolder0242.InvokeStatic(size2, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14288))));
                TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.SummaryStatisticsTable)), ConstantTable.GetEnumValue(14292)), size2);
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14296))), size2);
                GladeKeeper.Invoke(TabReport.SummaryStats2, size2);
                // One summary statistics entry has its visibility set and gets a fixed size.
                ConfigRowVisibilitySetter.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14300)), ConstantTable.GetEnumValue(14304) != 0);
                GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.SummaryStatisticsTable), ConstantTable.GetEnumValue(14308))), InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14312)));
            }
            // This returns early when the day summary is off, so anything added after this block
            // runs only when that setting is on.
            if (!InstanceHolder0824.Invoke(SingletonHolder0322.InvokeStatic().ExportImport))
            {
                ServiceHolder100.Invoke(TabReport.DaySummarySection, ConstantTable.GetEnumValue(14316) != 0);
                return;
            }
            ServiceHolder100.Invoke(TabReport.DaySummarySection, ConstantTable.GetEnumValue(14320) != 0);
            SingletonHolder0753.Invoke(TabReport.DaySummarySection, (PageBreak)ConstantTable.GetEnumValue(14324));
            ServiceHolder100.Invoke(TabReport.DaySummaryTable, ConstantTable.GetEnumValue(14328) != 0);
            // The same bounded sizing is used as for the summary statistics, each with its own
            // constants.
            Unit size3 = InstanceHolder106.InvokeStatic(SingletonHolder394.InvokeStatic(contentWidth, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14332))), ConstantTable.GetNumber(14336));
            if (InstanceHolder0514.InvokeStatic(size3, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14344))))
            {
                size3 = InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14348));
            }
            if (UnitComparer.InvokeStatic(size3, InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14352))))
            {
                size3 = InstanceHolder25.InvokeStatic(ConstantTable.GetEnumValue(14356));
            }
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(14360)), size3);
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(14364))), size3);
            GladeKeeper.Invoke(TabReport.DaySummaryAbove, size3);
            TableRowAdder.Invoke(KeenOrchard.Invoke(Marker075.Invoke(SingletonHolder583.Invoke(TabReport.DaySummaryTable)), ConstantTable.GetEnumValue(14368)), size3);
            GladeKeeper.Invoke(InstanceHolder024.Invoke(EarthenLantern.Invoke(TableRowAccessor.Invoke(TabReport.DaySummaryTable), ConstantTable.GetEnumValue(14372))), size3);
            GladeKeeper.Invoke(TabReport.DaySummaryBelow, size3);
        }
    }
}
