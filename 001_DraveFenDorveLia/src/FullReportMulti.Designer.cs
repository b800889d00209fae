using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>FullReportMulti's layout: each item on its own line of its section (BaseReport helpers).</summary>
    public partial class FullReportMulti
    {
        private void InitializeComponent()
        {
            ReportHeader = Section<ReportHeaderSection>();
            reportmain = Section<GroupHeaderSection>();
            groupHeaderSection = Section<GroupHeaderSection>();
            ChartSection = Section<GroupHeaderSection>();
            detail = Section<DetailSection>();
            DaySummarySection = Section<GroupFooterSection>();
            SummaryFooter = Section<GroupFooterSection>();
            groupFooterSection = Section<GroupFooterSection>();
            LTSimpleFooter = Section<ReportFooterSection>();
            pageFooter = Section<PageFooterSection>();

            ReportLogo = Line(ReportHeader, new PictureBox(), 17);
            AlarmStatusLabel = Text(ReportHeader);
            AlarmStateList = Grid<List>(ReportHeader, 1, NoHeaders, AlarmState = new PictureBox());
            AlarmStateList.NeedDataSource += AlarmStateList_NeedDataSource;
            DownloadedTextBox = Text(ReportHeader);
            ReadingsTimeZone = Text(ReportHeader);
            RecorderInfoLabel = Text(ReportHeader);
            RecorderInfoText = Text(ReportHeader);
            ReceiverNotesBox = Line(ReportHeader, new HtmlTextBox());
            ConfigTable = Grid<Table>(ReportHeader, 4, new ReportItem[] { ConfigHeader1 = new TextBox(), ConfigHeader2 = new TextBox() },
                ConfigData1 = new TextBox(), ConfigData2 = new TextBox(), ConfigData3 = new TextBox(), ConfigData4 = new TextBox());
            Bind(ConfigTable, "GetLoggerConfig");
            Spacer1 = Text(ReportHeader);
            RecordedDataLabel = Text(ReportHeader);
            RecordingsTable = Grid<Table>(ReportHeader, 2, new ReportItem[] { RecordsLabelHeader = new TextBox(), RecordsDataHeader = new TextBox() },
                RecordsLabelText = new TextBox(), RecordsDataText = new TextBox());
            LowAlarmLabel = Text(ReportHeader);
            LowAlarmTable = Grid<Table>(ReportHeader, 6, new ReportItem[] { LowAlarmHeader = new TextBox(), LowAlarmHeader2 = new TextBox(), textBox1 = new TextBox(), textBox3 = new TextBox(), textBox5 = new TextBox(), textBox7 = new TextBox() },
                LowAlarmRow1 = new TextBox(), LowAlarmRow2 = new TextBox(), LowAlarmRow3 = new TextBox(), LowAlarmRow4 = new TextBox(), LowAlarmRow5 = new TextBox(), LowAlarmRow6 = new TextBox());
            Bind(LowAlarmTable, "LowAlarmData");
            HighAlarmLabel = Text(ReportHeader);
            HighAlarmTable = Grid<Table>(ReportHeader, 6, new ReportItem[] { HighAlarmHeader1 = new TextBox(), HighAlarmHeader2 = new TextBox(), textBox9 = new TextBox(), textBox11 = new TextBox(), textBox13 = new TextBox(), textBox15 = new TextBox() },
                HighAlarmRow1 = new TextBox(), HighAlarmRow2 = new TextBox(), HighAlarmRow3 = new TextBox(), HighAlarmRow4 = new TextBox(), HighAlarmRow5 = new TextBox(), HighAlarmRow6 = new TextBox());
            Bind(HighAlarmTable, "HighAlarmData");
            LoggerChartImage = Picture(ReportHeader);
            Spacer4 = Text(ReportHeader);
            EventsInfoLabel = Text(ReportHeader);
            EventsTable = Grid<Table>(ReportHeader, 4, new ReportItem[] { EventsHeader1 = new TextBox(), EventsHeader2 = new TextBox(), EventsHeader3 = new TextBox(), EventsHeader4 = new TextBox(), TempHeader1 = new TextBox(), TempHeader2 = new TextBox() },
                EventsTimeText1 = new TextBox(), EventsDataText1 = new TextBox(), EventsTimeText2 = new TextBox(), EventsDataText2 = new TextBox());
            Bind(EventsTable, "EventsData");
            EventsLegendText = Text(ReportHeader);
            Spacer5 = Text(ReportHeader);

            ChartImage = Picture(ChartSection);
            Spacer3 = Text(ChartSection);

            DataListTable = Grid<Table>(detail, 7, new ReportItem[] { ListIndexLabel = new TextBox(), ListDateLabel = new TextBox(), ListTimeLabel = new TextBox(), ListEventsLabel = new TextBox(), ListTempLabel = new TextBox(), ListHumLabel = new TextBox(), Dlsp1 = new TextBox() },
                ListIndexText = new TextBox(), ListDateText = new TextBox(), ListTimeText = new TextBox(), ListEventsText = new TextBox(), ListTempText = new TextBox(), ListHumText = new TextBox(), Drow1sp = new TextBox());
            DataListTable2 = Grid<Table>(detail, 7, new ReportItem[] { ListIndexLabel2 = new TextBox(), ListDateLabel2 = new TextBox(), ListTimeLabel2 = new TextBox(), ListEventsLabel2 = new TextBox(), ListTempLabel2 = new TextBox(), ListHumLabel2 = new TextBox(), Dlsp3 = new TextBox() },
                ListIndexText2 = new TextBox(), ListDateText2 = new TextBox(), ListTimeText2 = new TextBox(), ListEventsText2 = new TextBox(), ListTempText2 = new TextBox(), ListHumText2 = new TextBox(), Drow2sp = new TextBox());
            DataListTable3 = Grid<Table>(detail, 7, new ReportItem[] { ListIndexLabel3 = new TextBox(), ListDateLabel3 = new TextBox(), ListTimeLabel3 = new TextBox(), ListEventsLabel3 = new TextBox(), ListTempLabel3 = new TextBox(), ListHumLabel3 = new TextBox(), Dlsp5 = new TextBox() },
                ListIndexText3 = new TextBox(), ListDateText3 = new TextBox(), ListTimeText3 = new TextBox(), ListEventsText3 = new TextBox(), ListTempText3 = new TextBox(), ListHumText3 = new TextBox(), Drow3sp = new TextBox());

            DaySummaryLabel = Text(DaySummarySection);
            DaySummaryTable = Grid<Table>(DaySummarySection, 10, new ReportItem[] { DayOffsetHeader = new TextBox(), DayDateHeader = new TextBox(), textBox12 = new TextBox(), DayMaxHeader = new TextBox(), textBox4 = new TextBox(), DayUpperHeader = new TextBox(), DayMinHeader = new TextBox(), textBox6 = new TextBox(), DayLowerHeader = new TextBox(), textBox8 = new TextBox() },
                DaySummaryOffset = new TextBox(), DaySummaryDate = new TextBox(), DaySummaryAlarmImage = new PictureBox(), DaySummaryMax = new TextBox(), DaySummaryAbove = new PictureBox(), DaySummaryAboveTrigger = new TextBox(),
                DaySummaryMin = new TextBox(), DaySummaryBelow = new PictureBox(), DaySummaryBelowTrigger = new TextBox(), DaySummarySpacer = new TextBox());
            DaySummaryLegendText = Text(DaySummarySection);

            SummaryLabel = Text(SummaryFooter);
            SummaryStatisticsTable = Grid<Table>(SummaryFooter, 4, new ReportItem[] { SummaryHeader1 = new TextBox(), textBox2 = new TextBox(), SummaryHeader2 = new TextBox(), SummaryHeader3 = new TextBox() },
                SummaryStats1 = new TextBox(), SummaryStats2 = new TextBox(), SummaryStats3 = new TextBox(), SummarySpacer = new TextBox());

            SourceTextBox = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            CurrentTimeTextBox = Text(pageFooter);
            PageNumberLabel = Text(pageFooter);
        }

        /// <summary>The time zone line grows to show all of its text.</summary>
        internal void ReportTimeZoneAutoSize() => ReadingsTimeZone.CanGrow = true;

        /// <summary>The summary statistics grow to show all of their text.</summary>
        internal void SummaryAutoSize() => SummaryStats1.CanGrow = SummaryStats2.CanGrow = SummaryStats3.CanGrow = true;
    }
}
