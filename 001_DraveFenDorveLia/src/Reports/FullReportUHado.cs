using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>FullReportUHado: the items the program sets, each on its own line of its section.</summary>
    public partial class FullReportUHado : BaseReport
    {
        internal Telerik.Reporting.List AlarmStateList;
        internal PictureBox ChartImage;
        internal GroupHeaderSection ChartSection;
        internal TextBox ConfigData1;
        internal TextBox ConfigData2;
        internal TextBox ConfigData3;
        internal Table ConfigTable;
        internal Table DataListTable;
        internal Table DataListTable2;
        internal Table DataListTable3;
        internal TextBox DaySummaryAboveTrigger;
        internal TextBox DaySummaryBelowTrigger;
        internal TextBox DaySummaryDate;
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
        internal TextBox HumAlarmRow2;
        internal TextBox HumAlarmRow3;
        internal TextBox HumAlarmRow4;
        internal TextBox HumAlarmRow5;
        internal Table HumAlarmTable;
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
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal TextBox ReadingsTimeZone;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox RecorderInfoText;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal ReportHeaderSection ReportHeader;
        internal TextBox SourceTextBox;
        internal TextBox Spacer5;
        internal GroupFooterSection SummaryFooter;
        internal Table SummaryStatisticsTable;
        internal TextBox SummaryStats1;
        internal TextBox SummaryStats2;
        internal TextBox SummaryStats3;
        internal TextBox TempAlarmRow2;
        internal TextBox TempAlarmRow3;
        internal TextBox TempAlarmRow4;
        internal TextBox TempAlarmRow5;
        internal Table TempAlarmTable;
        internal TextBox TripStatisticsLabel;
        internal TextBox TripStatsHumText;
        internal TextBox TripStatsLabelText;
        internal Table TripStatsTable;
        internal TextBox TripStatsTempText;
        internal DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public FullReportUHado()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            ReportHeader = Section<ReportHeaderSection>();
            ChartSection = Section<GroupHeaderSection>();
            detail = Section<DetailSection>();
            DaySummarySection = Section<GroupFooterSection>();
            SummaryFooter = Section<GroupFooterSection>();
            pageFooter = Section<PageFooterSection>();
            DownloadedTextBox = Text(ReportHeader);
            ReadingsTimeZone = Text(ReportHeader);
            RecorderInfoText = Text(ReportHeader);
            ConfigTable = Grid<Table>(ReportHeader, 8, NoHeaders, ConfigData1 = new TextBox(), ConfigData2 = new TextBox(), ConfigData3 = new TextBox());
            RecordingsTable = Grid<Table>(ReportHeader, 11, NoHeaders, RecordsLabelText = new TextBox(), RecordsDataText = new TextBox());
            HumAlarmTable = Grid<Table>(ReportHeader, 3, NoHeaders, HumAlarmRow2 = new TextBox(), HumAlarmRow3 = new TextBox(), HumAlarmRow4 = new TextBox(), HumAlarmRow5 = new TextBox());
            TempAlarmTable = Grid<Table>(ReportHeader, 3, NoHeaders, TempAlarmRow2 = new TextBox(), TempAlarmRow3 = new TextBox(), TempAlarmRow4 = new TextBox(), TempAlarmRow5 = new TextBox());
            AlarmStateList = Grid<Telerik.Reporting.List>(ReportHeader, 1, NoHeaders);
            TripStatisticsLabel = Text(ReportHeader);
            TripStatsTable = Grid<Table>(ReportHeader, 3, NoHeaders, TripStatsLabelText = new TextBox(), TripStatsHumText = new TextBox(), TripStatsTempText = new TextBox());
            LoggerChartImage = Picture(ReportHeader);
            ChartImage = Picture(ChartSection);
            EventsInfoLabel = Text(ReportHeader);
            EventsTable = EventsGrid(ReportHeader, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            EventsLegendText = Text(ReportHeader);
            ReceiverNotesBox = Line(ReportHeader, new HtmlTextBox());
            Spacer5 = Text(ReportHeader);
            DataListTable = ListGrid(detail, out ListDateLabel, out ListTimeLabel, out ListDateText, out ListTimeText);
            DataListTable2 = ListGrid(detail, out ListDateLabel2, out ListTimeLabel2, out ListDateText2, out ListTimeText2);
            DataListTable3 = ListGrid(detail, out ListDateLabel3, out ListTimeLabel3, out ListDateText3, out ListTimeText3);
            DaySummaryTable = Grid<Table>(DaySummarySection, 8, NoHeaders, DaySummaryAboveTrigger = new TextBox(), DaySummaryBelowTrigger = new TextBox(), DaySummaryDate = new TextBox());
            SummaryStatisticsTable = Grid<Table>(SummaryFooter, 3, NoHeaders, SummaryStats1 = new TextBox(), SummaryStats2 = new TextBox(), SummaryStats3 = new TextBox());
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }
    }
}
