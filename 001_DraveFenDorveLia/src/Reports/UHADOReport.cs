using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>UHADOReport: the items the program sets, each on its own line of its section.</summary>
    public partial class UHADOReport : BaseReport
    {
        internal Telerik.Reporting.List AlarmStateList;
        internal TextBox ConfigData1;
        internal TextBox ConfigData2;
        internal TextBox ConfigData3;
        internal Table ConfigTable;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal TextBox EventsInfoLabel;
        internal Table EventsTable;
        internal TextBox EventsTimeText1;
        internal TextBox EventsTimeText2;
        internal TextBox HumAlarmRow2;
        internal TextBox HumAlarmRow3;
        internal TextBox HumAlarmRow4;
        internal TextBox HumAlarmRow5;
        internal Table HumAlarmTable;
        internal ReportFooterSection LTSimpleFooter;
        internal PictureBox LoggerChartImage;
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal TextBox ReadingsTimeZone;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox RecorderInfoText;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal TextBox SourceTextBox;
        internal TextBox Spacer5;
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
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public UHADOReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            detail = Section<DetailSection>();
            LTSimpleFooter = Section<ReportFooterSection>();
            pageFooter = Section<PageFooterSection>();
            DownloadedTextBox = Text(detail);
            ReadingsTimeZone = Text(detail);
            RecorderInfoText = Text(detail);
            ConfigTable = Grid<Table>(detail, 8, NoHeaders, ConfigData1 = new TextBox(), ConfigData2 = new TextBox(), ConfigData3 = new TextBox());
            RecordingsTable = Grid<Table>(detail, 11, NoHeaders, RecordsLabelText = new TextBox(), RecordsDataText = new TextBox());
            HumAlarmTable = Grid<Table>(detail, 3, NoHeaders, HumAlarmRow2 = new TextBox(), HumAlarmRow3 = new TextBox(), HumAlarmRow4 = new TextBox(), HumAlarmRow5 = new TextBox());
            TempAlarmTable = Grid<Table>(detail, 3, NoHeaders, TempAlarmRow2 = new TextBox(), TempAlarmRow3 = new TextBox(), TempAlarmRow4 = new TextBox(), TempAlarmRow5 = new TextBox());
            AlarmStateList = Grid<Telerik.Reporting.List>(detail, 1, NoHeaders);
            TripStatisticsLabel = Text(detail);
            TripStatsTable = Grid<Table>(detail, 3, NoHeaders, TripStatsLabelText = new TextBox(), TripStatsHumText = new TextBox(), TripStatsTempText = new TextBox());
            LoggerChartImage = Picture(detail);
            EventsInfoLabel = Text(detail);
            EventsTable = EventsGrid(detail, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            Spacer5 = Text(detail);
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }
    }
}
