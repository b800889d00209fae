using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>FullReport: the items the program sets, each on its own line of its section.</summary>
    public partial class FullReport : BaseReport
    {
        internal PictureBox ChartImage;
        internal GroupHeaderSection ChartSection;
        internal TextBox ConfigDataText;
        internal TextBox ConfigLabelText;
        internal Table ConfigTable;
        internal TextBox CurrentTimeTextBox;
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
        internal TextBox HighAlarmDataText;
        internal TextBox HighAlarmLabel;
        internal TextBox HighAlarmLabelText;
        internal Table HighAlarmTable;
        internal TextBox HumAlarmText;
        internal TextBox HumDataText;
        internal TextBox HumLabelText;
        internal TextBox ListDateLabel;
        internal TextBox ListDateLabel2;
        internal TextBox ListDateLabel3;
        internal TextBox ListDateText;
        internal TextBox ListDateText2;
        internal TextBox ListDateText3;
        internal TextBox ListIndexLabel;
        internal TextBox ListIndexText;
        internal TextBox ListTimeLabel;
        internal TextBox ListTimeLabel2;
        internal TextBox ListTimeLabel3;
        internal TextBox ListTimeText;
        internal TextBox ListTimeText2;
        internal TextBox ListTimeText3;
        internal PictureBox LoggerChartImage;
        internal TextBox LowAlarmDataText;
        internal TextBox LowAlarmLabel;
        internal TextBox LowAlarmLabelText;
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
        internal ReportHeaderSection ReportHeader;
        internal TextBox SourceTextBox;
        internal TextBox Spacer1;
        internal TextBox Spacer2;
        internal TextBox Spacer3;
        internal TextBox Spacer4;
        internal TextBox Spacer5;
        internal TextBox Spacer6;
        internal GroupFooterSection SummaryFooter;
        internal Table SummaryStatisticsTable;
        internal TextBox SummaryStats1;
        internal TextBox SummaryStats2;
        internal TextBox SummaryStats3;
        internal TextBox TempAlarmText;
        internal TextBox TempDataText;
        internal TextBox TempLabelText;
        internal DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public FullReport()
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
            RecorderConfigLabel = Text(ReportHeader);
            RecorderInfoText = Text(ReportHeader);
            ConfigTable = Grid<Table>(ReportHeader, 8, NoHeaders, ConfigLabelText = new TextBox(), ConfigDataText = new TextBox());
            RecordingsTable = Grid<Table>(ReportHeader, 11, NoHeaders, HumLabelText = new TextBox(), HumDataText = new TextBox(), RecordsLabelText = new TextBox(), RecordsDataText = new TextBox(), TempLabelText = new TextBox(), TempDataText = new TextBox());
            HumAlarmText = Text(ReportHeader);
            TempAlarmText = Text(ReportHeader);
            LowAlarmLabel = Text(ReportHeader);
            LowAlarmTable = AlarmGrid(ReportHeader, "LowAlarmData", out LowAlarmLabelText, out LowAlarmDataText);
            HighAlarmLabel = Text(ReportHeader);
            HighAlarmTable = AlarmGrid(ReportHeader, "HighAlarmData", out HighAlarmLabelText, out HighAlarmDataText);
            LoggerChartImage = Picture(ReportHeader);
            ChartImage = Picture(ChartSection);
            EventsInfoLabel = Text(ReportHeader);
            EventsTable = EventsGrid(ReportHeader, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            EventsLegendText = Text(ReportHeader);
            ReceiverNotesBox = Line(ReportHeader, new HtmlTextBox());
            Spacer1 = Text(ReportHeader);
            Spacer2 = Text(ReportHeader);
            Spacer3 = Text(ReportHeader);
            Spacer4 = Text(ReportHeader);
            Spacer5 = Text(ReportHeader);
            Spacer6 = Text(ReportHeader);
            DataListTable = Grid<Table>(detail, 7, new ReportItem[] { ListDateLabel = new TextBox(), ListIndexLabel = new TextBox(), ListTimeLabel = new TextBox() }, ListDateText = new TextBox(), ListIndexText = new TextBox(), ListTimeText = new TextBox());
            DataListTable2 = ListGrid(detail, out ListDateLabel2, out ListTimeLabel2, out ListDateText2, out ListTimeText2);
            DataListTable3 = ListGrid(detail, out ListDateLabel3, out ListTimeLabel3, out ListDateText3, out ListTimeText3);
            DaySummaryTable = Grid<Table>(DaySummarySection, 8, NoHeaders, DaySummaryAboveTrigger = new TextBox(), DaySummaryBelowTrigger = new TextBox(), DaySummaryDate = new TextBox());
            SummaryStatisticsTable = Grid<Table>(SummaryFooter, 3, NoHeaders, SummaryStats1 = new TextBox(), SummaryStats2 = new TextBox(), SummaryStats3 = new TextBox());
            CurrentTimeTextBox = Text(pageFooter);
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
            headerSponsorLogo = Line(pageHeader, new PictureBox(), 15);
            footerSponsorLogo = Line(pageFooter, new PictureBox(), 15);
        }

        private PictureBox headerSponsorLogo, footerSponsorLogo;
        internal object ReadingsScale;
        internal System.Drawing.Image HeaderSponsorLogo { get => headerSponsorLogo.Value as System.Drawing.Image; set => headerSponsorLogo.Value = value; }
        internal System.Drawing.Image FooterSponsorLogo { get => footerSponsorLogo.Value as System.Drawing.Image; set => footerSponsorLogo.Value = value; }

        /// <summary>The composite report shows every section: chart, readings and summaries together.</summary>
        internal void UseCompositeReport()
        {
            foreach (ReportItemBase section in Items) section.Visible = true;
        }

        /// <summary>The time zone line grows to show all of its text.</summary>
        internal void ReportTimeZoneAutoSize() => ReadingsTimeZone.CanGrow = true;

        /// <summary>The summary statistics grow to show all of their text.</summary>
        internal void SummaryAutoSize()
        {
            SummaryStats1.CanGrow = SummaryStats2.CanGrow = SummaryStats3.CanGrow = true;
        }
    }
}
