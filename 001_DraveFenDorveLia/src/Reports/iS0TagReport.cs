using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>iS0TagReport: the items the program sets, each on its own line of its section.</summary>
    public partial class iS0TagReport : BaseReport
    {
        internal TextBox CaseContents;
        internal TextBox ConfigDataText;
        internal TextBox ConfigLabelText;
        internal Table ConfigTable;
        internal PictureBox DayChartImage;
        internal GroupHeaderSection DayChartSection;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal TextBox EventsInfoLabel;
        internal Table EventsTable;
        internal TextBox EventsTimeText1;
        internal TextBox EventsTimeText2;
        internal TextBox HighAlarmDataText;
        internal TextBox HighAlarmLabel;
        internal Table HighAlarmTable;
        internal PictureBox LoggerChartImage;
        internal TextBox LowAlarmDataText;
        internal TextBox LowAlarmLabel;
        internal Table LowAlarmTable;
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal TextBox ReadingsTimeZone;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox RecorderInfoText;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal TextBox SourceTextBox;
        internal TextBox TempAlarmText;
        internal TextBox TempDataText;
        internal TextBox TempLabelText;
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public iS0TagReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            DayChartSection = Section<GroupHeaderSection>();
            detail = Section<DetailSection>();
            pageFooter = Section<PageFooterSection>();
            DownloadedTextBox = Text(detail);
            ReadingsTimeZone = Text(detail);
            RecorderInfoText = Text(detail);
            ConfigTable = Grid<Table>(detail, 8, NoHeaders, ConfigLabelText = new TextBox(), ConfigDataText = new TextBox());
            RecordingsTable = Grid<Table>(detail, 11, NoHeaders, RecordsLabelText = new TextBox(), RecordsDataText = new TextBox(), TempLabelText = new TextBox(), TempDataText = new TextBox());
            TempAlarmText = Text(detail);
            LowAlarmLabel = Text(detail);
            LowAlarmTable = AlarmGrid(detail, "LowAlarmData", out LowAlarmDataText);
            HighAlarmLabel = Text(detail);
            HighAlarmTable = AlarmGrid(detail, "HighAlarmData", out HighAlarmDataText);
            LoggerChartImage = Picture(detail);
            DayChartImage = Picture(DayChartSection);
            EventsInfoLabel = Text(detail);
            EventsTable = EventsGrid(detail, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            CaseContents = Text(detail);
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
            ReportTitle = Text(pageHeader);
            ReportSubTitle = Text(pageHeader);
            GraphOptionsText = Text(detail);
            LogIntervalChartImage = Picture(detail);
        }

        internal TextBox ReportTitle, ReportSubTitle, GraphOptionsText;
        internal PictureBox LogIntervalChartImage;

        internal void SetReportData(ReportData Data)
        {
            data = Data;
            DataSource = Data;
        }

        internal void ChangeCulture(System.Globalization.CultureInfo culture) => Culture = culture;
        internal void Change_Title(string title) => ReportTitle.Value = title;
        internal void Change_ReportSubTitle(string subTitle) => ReportSubTitle.Value = subTitle;
        internal void Change_GraphOptions(string options) => GraphOptionsText.Value = options;
        internal void Change_TimeChart(System.Drawing.Image chart) => LoggerChartImage.Value = chart;
        internal void Change_LogIntervalChart(System.Drawing.Image chart) => LogIntervalChartImage.Value = chart;

        /// <summary>Which statistics of which product the report shows.</summary>
        internal void SetContentStatsType(DraveFen.SDK.DraveFenIO.ProductInfo info, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE type, object scale)
        {
            StatsProduct = info;
            StatsType = type;
        }

        /// <summary>The time zone line grows to show all of its text.</summary>
        internal void ReportTimeZoneAutoSize() => ReadingsTimeZone.CanGrow = true;
    }
}
