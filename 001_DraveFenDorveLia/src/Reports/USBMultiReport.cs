using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>USBMultiReport: the items the program sets, each on its own line of its section.</summary>
    public partial class USBMultiReport : BaseReport
    {
        internal Telerik.Reporting.List AlarmStateList;
        internal TextBox ConfigData1;
        internal TextBox ConfigData2;
        internal TextBox ConfigData3;
        internal Table ConfigTable;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal Table EventsTable;
        internal TextBox EventsTimeText1;
        internal TextBox EventsTimeText2;
        internal TextBox HighAlarmRow2;
        internal TextBox HighAlarmRow3;
        internal TextBox HighAlarmRow4;
        internal TextBox HighAlarmRow5;
        internal Table HighAlarmTable;
        internal ReportFooterSection LTSimpleFooter;
        internal PictureBox LoggerChartImage;
        internal TextBox LowAlarmRow2;
        internal TextBox LowAlarmRow3;
        internal TextBox LowAlarmRow4;
        internal TextBox LowAlarmRow5;
        internal Table LowAlarmTable;
        internal TextBox PageNumberLabel;
        internal TextBox ReadingsTimeZone;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox RecorderInfoText;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal TextBox SourceTextBox;
        internal TextBox Spacer5;
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public USBMultiReport()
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
            LowAlarmTable = Grid<Table>(detail, 2, NoHeaders, LowAlarmRow2 = new TextBox(), LowAlarmRow3 = new TextBox(), LowAlarmRow4 = new TextBox(), LowAlarmRow5 = new TextBox());
            Bind(LowAlarmTable, "LowAlarmData");
            HighAlarmTable = Grid<Table>(detail, 2, NoHeaders, HighAlarmRow2 = new TextBox(), HighAlarmRow3 = new TextBox(), HighAlarmRow4 = new TextBox(), HighAlarmRow5 = new TextBox());
            Bind(HighAlarmTable, "HighAlarmData");
            AlarmStateList = Grid<Telerik.Reporting.List>(detail, 1, NoHeaders);
            LoggerChartImage = Picture(detail);
            EventsTable = EventsGrid(detail, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            Spacer5 = Text(detail);
            PageNumberLabel = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        /// <summary>Which statistics of which product the report shows.</summary>
        internal void ProductStats(DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE type, object scale)
        {
            StatsProduct = info;
            StatsType = type;
        }
    }
}
