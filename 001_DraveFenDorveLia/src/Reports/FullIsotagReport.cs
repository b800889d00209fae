using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>FullIsotagReport: the items the program sets, each on its own line of its section.</summary>
    public partial class FullIsotagReport : BaseReport
    {
        internal PictureBox ChartImage;
        internal GroupHeaderSection ChartsSection;
        internal TextBox ConfigDataText;
        internal TextBox ConfigLabelText;
        internal Table ConfigTable;
        internal Table DataListTable;
        internal Table DataListTable2;
        internal Table DataListTable3;
        internal PictureBox DayChartImage;
        internal PictureBox DayImage;
        internal PictureBox DaySummaryAbove;
        internal PictureBox DaySummaryBelow;
        internal GroupFooterSection DaySummarySection;
        internal Table DaySummaryTable;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal TextBox EventsInfoLabel;
        internal TextBox EventsLegendText;
        internal Table EventsTable;
        internal TextBox EventsTimeText1;
        internal TextBox EventsTimeText2;
        internal TextBox HighAlarmDataText;
        internal TextBox HighAlarmLabel;
        internal Table HighAlarmTable;
        internal TextBox ListDateLabel;
        internal TextBox ListDateLabel2;
        internal TextBox ListDateLabel3;
        internal TextBox ListDateText;
        internal TextBox ListDateText2;
        internal TextBox ListDateText3;
        internal TextBox ListTimeLabel;
        internal TextBox ListTimeLabel2;
        internal TextBox ListTimeLabel3;
        internal TextBox ListTimeText;
        internal TextBox ListTimeText2;
        internal TextBox ListTimeText3;
        internal PictureBox LoggerChartImage;
        internal TextBox LowAlarmDataText;
        internal TextBox LowAlarmLabel;
        internal Table LowAlarmTable;
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal TextBox ReadingsTimeZone;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox RecorderConfigLabel;
        internal TextBox RecorderInfoText;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal TextBox SourceTextBox;
        internal TextBox Spacer1;
        internal TextBox Spacer2;
        internal TextBox Spacer3;
        internal TextBox Spacer4;
        internal TextBox Spacer5;
        internal GroupFooterSection SummaryFooter;
        internal Table SummaryStatisticsTable;
        internal TextBox SummaryStats1;
        internal TextBox SummaryStats2;
        internal TextBox TempAlarmText;
        internal TextBox TempDataText;
        internal TextBox TempLabelText;
        internal DetailSection detail;
        internal ReportHeaderSection reportHeader;
        internal TextBox spacer7;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public FullIsotagReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            reportHeader = Section<ReportHeaderSection>();
            ChartsSection = Section<GroupHeaderSection>();
            detail = Section<DetailSection>();
            DaySummarySection = Section<GroupFooterSection>();
            SummaryFooter = Section<GroupFooterSection>();
            pageFooter = Section<PageFooterSection>();
            DownloadedTextBox = Text(reportHeader);
            ReadingsTimeZone = Text(reportHeader);
            RecorderConfigLabel = Text(reportHeader);
            RecorderInfoText = Text(reportHeader);
            ConfigTable = Grid<Table>(reportHeader, 8, NoHeaders, ConfigLabelText = new TextBox(), ConfigDataText = new TextBox());
            RecordingsTable = Grid<Table>(reportHeader, 11, NoHeaders, RecordsLabelText = new TextBox(), RecordsDataText = new TextBox(), TempLabelText = new TextBox(), TempDataText = new TextBox());
            TempAlarmText = Text(reportHeader);
            LowAlarmLabel = Text(reportHeader);
            LowAlarmTable = AlarmGrid(reportHeader, "LowAlarmData", out LowAlarmDataText);
            HighAlarmLabel = Text(reportHeader);
            HighAlarmTable = AlarmGrid(reportHeader, "HighAlarmData", out HighAlarmDataText);
            LoggerChartImage = Picture(reportHeader);
            ChartImage = Picture(ChartsSection);
            DayChartImage = Picture(DaySummarySection);
            DayImage = Picture(DaySummarySection);
            EventsInfoLabel = Text(reportHeader);
            EventsTable = EventsGrid(reportHeader, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            EventsLegendText = Text(reportHeader);
            ReceiverNotesBox = Line(reportHeader, new HtmlTextBox());
            Spacer1 = Text(reportHeader);
            Spacer2 = Text(reportHeader);
            Spacer3 = Text(reportHeader);
            Spacer4 = Text(reportHeader);
            Spacer5 = Text(reportHeader);
            spacer7 = Text(reportHeader);
            DataListTable = ListGrid(detail, out ListDateLabel, out ListTimeLabel, out ListDateText, out ListTimeText);
            DataListTable2 = ListGrid(detail, out ListDateLabel2, out ListTimeLabel2, out ListDateText2, out ListTimeText2);
            DataListTable3 = ListGrid(detail, out ListDateLabel3, out ListTimeLabel3, out ListDateText3, out ListTimeText3);
            DaySummaryTable = Grid<Table>(DaySummarySection, 8, NoHeaders, DaySummaryAbove = new PictureBox(), DaySummaryBelow = new PictureBox());
            SummaryStatisticsTable = Grid<Table>(SummaryFooter, 3, NoHeaders, SummaryStats1 = new TextBox(), SummaryStats2 = new TextBox());
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        /// <summary>The time zone line grows to show all of its text.</summary>
        internal void ReportTimeZoneAutoSize() => ReadingsTimeZone.CanGrow = true;

        /// <summary>The summary statistics grow to show all of their text.</summary>
        internal void SummaryAutoSize() => SummaryStats1.CanGrow = SummaryStats2.CanGrow = true;
    }
}
