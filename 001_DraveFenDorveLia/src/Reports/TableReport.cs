using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>TableReport: the items the program sets, each on its own line of its section.</summary>
    public partial class TableReport : BaseReport
    {
        internal Table DataListTable;
        internal TextBox DayA1TimeHeader;
        internal TextBox DayA1TrigHeader;
        internal TextBox DayA2TimeHeader;
        internal TextBox DayA2TrigHeader;
        internal TextBox DayA3TimeHeader;
        internal TextBox DayA3TrigHeader;
        internal TextBox DayA4TimeHeader;
        internal TextBox DayA4TrigHeader;
        internal TextBox DayAboveHeader;
        internal TextBox DayAlarm1Time;
        internal TextBox DayAlarm1Trigger;
        internal TextBox DayAlarm2Time;
        internal TextBox DayAlarm2Trigger;
        internal TextBox DayAlarm3Time;
        internal TextBox DayAlarm3Trigger;
        internal TextBox DayAlarm4Time;
        internal TextBox DayAlarm4Trigger;
        internal TextBox DayBelowHeader;
        internal TextBox DayMaxH;
        internal TextBox DayMinH;
        internal TextBox DayOffsetH;
        internal PictureBox DaySummaryAbove;
        internal TextBox DaySummaryAboveTrigger;
        internal PictureBox DaySummaryBelow;
        internal TextBox DaySummaryBelowTrigger;
        internal TextBox DaySummaryDate;
        internal Table DaySummaryTable;
        internal TextBox DescriptionTextBox;
        internal TextBox EventsLegendText;
        internal TextBox IMaxHeader;
        internal TextBox IMinHeader;
        internal TextBox IOffsetHeader;
        internal Table IsotagDayTable;
        internal TextBox ListDateLabel;
        internal TextBox ListDateText;
        internal TextBox ListDewpointLabel;
        internal TextBox ListDewpointText;
        internal TextBox ListEventsLabel;
        internal TextBox ListEventsText;
        internal TextBox ListIndexLabel;
        internal TextBox ListNotesLabel;
        internal TextBox ListNotesText;
        internal TextBox ListTimeLabel;
        internal TextBox ListTimeText;
        internal Table MultiChartReadingsTable;
        internal TextBox MultiListCommentLabel;
        internal TextBox MultiListCommentText;
        internal TextBox MultiListDateLabel;
        internal TextBox MultiListDateText;
        internal TextBox MultiListElapsedLabel;
        internal TextBox MultiListElapsedText;
        internal TextBox MultiListEventsLabel;
        internal TextBox MultiListEventsText;
        internal TextBox MultiListHumLabel;
        internal TextBox MultiListHumText;
        internal TextBox MultiListIndexLabel;
        internal TextBox MultiListSerialLabel;
        internal TextBox MultiListSerialNumText;
        internal TextBox MultiListTempLabel;
        internal TextBox MultiListTempText;
        internal TextBox MultiListTimeLabel;
        internal TextBox MultiListTimeText;
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal PictureBox ReportLogo;
        internal TextBox SerialNumTextBox;
        internal TextBox SourceTextBox;
        internal Table SummaryStatisticsTable;
        internal TextBox SummaryStats1;
        internal TextBox SummaryStats2;
        internal TextBox SummaryStats3;
        internal Table TictDayTable;
        internal PageHeaderSection pageHeaderSection1;
        private DetailSection detail;
        private PageFooterSection pageFooter;

        public TableReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeaderSection1 = Section<PageHeaderSection>();
            detail = Section<DetailSection>();
            pageFooter = Section<PageFooterSection>();
            ReportLogo = Picture(pageHeaderSection1);
            DescriptionTextBox = Text(pageHeaderSection1);
            SerialNumTextBox = Text(pageHeaderSection1);
            EventsLegendText = Text(detail);
            // Columns in the order the preview sizes them (index, date, time, dewpoint, events, notes, second reading), then the reading.
            DataListTable = Grid<Table>(detail, 8, new ReportItem[] { ListIndexLabel = F("#"), ListDateLabel = F("Date"), ListTimeLabel = F("Time"), ListDewpointLabel = F("Dewpoint"), ListEventsLabel = F("Events"), ListNotesLabel = F("Notes"), F("Reading 2"), F("Reading") },
                F("=Fields.Index"), ListDateText = F("=Fields.Date"), ListTimeText = F("=Fields.Time"), ListDewpointText = F("=Fields.Dewpoint"), ListEventsText = F("=Fields.Events"), ListNotesText = F("=Fields.Notes"), F("=Fields.Reading2"), F("=Fields.Reading1"));
            MultiChartReadingsTable = Grid<Table>(detail, 9, new ReportItem[] { MultiListIndexLabel = F("#"), MultiListSerialLabel = F("Serial"), MultiListDateLabel = F("Date"), MultiListTimeLabel = F("Time"), MultiListElapsedLabel = F("Elapsed"), MultiListHumLabel = F("Humidity"), MultiListTempLabel = F("Temperature"), MultiListEventsLabel = F("Events"), MultiListCommentLabel = F("Comment") },
                F("=Fields.Index"), MultiListSerialNumText = F("=Fields.Serial"), MultiListDateText = F("=Fields.Date"), MultiListTimeText = F("=Fields.Time"), MultiListElapsedText = F("=Fields.Elapsed"), MultiListHumText = F("=Fields.Humidity"), MultiListTempText = F("=Fields.Temperature"), MultiListEventsText = F("=Fields.Events"), MultiListCommentText = F("=Fields.Comment"));
            DaySummaryTable = Grid<Table>(detail, 8, new ReportItem[] { DayA1TimeHeader = new TextBox(), DayA2TimeHeader = new TextBox(), DayA3TimeHeader = new TextBox(), DayA4TimeHeader = new TextBox(), DayA1TrigHeader = new TextBox(), DayA2TrigHeader = new TextBox(), DayA3TrigHeader = new TextBox(), DayA4TrigHeader = new TextBox(), DayAboveHeader = new TextBox(), DayBelowHeader = new TextBox(), DayMaxH = new TextBox(), DayMinH = new TextBox(), DayOffsetH = new TextBox() }, DayAlarm1Time = new TextBox(), DayAlarm2Time = new TextBox(), DayAlarm3Time = new TextBox(), DayAlarm4Time = new TextBox(), DayAlarm1Trigger = new TextBox(), DayAlarm2Trigger = new TextBox(), DayAlarm3Trigger = new TextBox(), DayAlarm4Trigger = new TextBox(), DaySummaryAbove = new PictureBox(), DaySummaryAboveTrigger = new TextBox(), DaySummaryBelow = new PictureBox(), DaySummaryBelowTrigger = new TextBox(), DaySummaryDate = new TextBox());
            IsotagDayTable = Grid<Table>(detail, 4, new ReportItem[] { IMaxHeader = new TextBox(), IMinHeader = new TextBox(), IOffsetHeader = new TextBox() });
            TictDayTable = Grid<Table>(detail, 9, NoHeaders);
            SummaryStatisticsTable = Grid<Table>(detail, 3, NoHeaders, SummaryStats1 = F("=Fields.Stats1"), SummaryStats2 = F("=Fields.Stats2"), SummaryStats3 = F("=Fields.Stats3"));
            Bind(DataListTable, "DataList");
            Bind(MultiChartReadingsTable, "DataList");
            Bind(SummaryStatisticsTable, "Statistics");
            // Only the table of the previewed tab is shown (the preview sets it visible).
            foreach (Table table in new[] { DataListTable, MultiChartReadingsTable, DaySummaryTable, IsotagDayTable, TictDayTable, SummaryStatisticsTable }) table.Visible = false;
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        private static TextBox F(string value) => new TextBox { Value = value };

        internal bool multichart;
        internal SELECTEDTAB Tab;
        internal object DeviceModel;
    }
}
