using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>SimpleReport: the items the program sets, each on its own line of its section.</summary>
    public partial class SimpleReport : BaseReport
    {
        internal TextBox ConfigDataText;
        internal TextBox ConfigLabelText;
        internal Table ConfigTable;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal TextBox EventsInfoLabel;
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
        internal ReportFooterSection LTSimpleFooter;
        internal PictureBox LoggerChartImage;
        internal TextBox LowAlarmDataText;
        internal TextBox LowAlarmLabel;
        internal TextBox LowAlarmLabelText;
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
        internal TextBox Spacer5;
        internal TextBox TempAlarmText;
        internal TextBox TempDataText;
        internal TextBox TempLabelText;
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public SimpleReport()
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
            ConfigTable = Grid<Table>(detail, 8, NoHeaders, ConfigLabelText = new TextBox(), ConfigDataText = new TextBox());
            RecordingsTable = Grid<Table>(detail, 11, NoHeaders, HumLabelText = new TextBox(), HumDataText = new TextBox(), RecordsLabelText = new TextBox(), RecordsDataText = new TextBox(), TempLabelText = new TextBox(), TempDataText = new TextBox());
            HumAlarmText = Text(detail);
            TempAlarmText = Text(detail);
            LowAlarmLabel = Text(detail);
            LowAlarmTable = AlarmGrid(detail, "LowAlarmData", out LowAlarmLabelText, out LowAlarmDataText);
            HighAlarmLabel = Text(detail);
            HighAlarmTable = AlarmGrid(detail, "HighAlarmData", out HighAlarmLabelText, out HighAlarmDataText);
            LoggerChartImage = Picture(detail);
            EventsInfoLabel = Text(detail);
            EventsTable = EventsGrid(detail, out EventsTimeText1, out EventsDataText1, out EventsTimeText2, out EventsDataText2);
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            Spacer5 = Text(detail);
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        internal bool SignaturesRequired;

        /// <summary>The report settings changed: the text items take the report font again.</summary>
        internal void ReportTemplateChanged()
        {
            UpdateStyle();
        }

        /// <summary>The time zone line grows to show all of its text.</summary>
        internal void ReportTimeZoneAutoSize() => ReadingsTimeZone.CanGrow = true;
    }
}
