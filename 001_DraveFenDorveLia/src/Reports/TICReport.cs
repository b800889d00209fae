using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>TICReport: the items the program sets, each on its own line of its section.</summary>
    public partial class TICReport : BaseReport
    {
        internal PictureBox AlarmsGraph;
        internal TextBox Config1DataText;
        internal TextBox Config1LabelText;
        internal TextBox Config2DataText;
        internal TextBox Config2LabelText;
        internal Table ConfigTable;
        internal TextBox DayA1TimeHeader;
        internal TextBox DayA1TrigHeader;
        internal TextBox DayA2TimeHeader;
        internal TextBox DayA2TrigHeader;
        internal TextBox DayA3TimeHeader;
        internal TextBox DayA3TrigHeader;
        internal TextBox DayA4TimeHeader;
        internal TextBox DayA4TrigHeader;
        internal TextBox DayAlarm1Time;
        internal TextBox DayAlarm1Trigger;
        internal TextBox DayAlarm2Time;
        internal TextBox DayAlarm2Trigger;
        internal TextBox DayAlarm3Time;
        internal TextBox DayAlarm3Trigger;
        internal TextBox DayAlarm4Time;
        internal TextBox DayAlarm4Trigger;
        internal TextBox DayMaxHeader;
        internal TextBox DayMinHeader;
        internal TextBox DayOffSetHeader;
        internal PictureBox DaySummaryGraph;
        internal GroupFooterSection DaySummarySection;
        internal Table DaySummaryTable;
        internal TextBox DownloadedTextBox;
        internal TextBox EventsDataText1;
        internal TextBox EventsDataText2;
        internal TextBox EventsInfoLabel;
        internal Table EventsTable;
        internal TextBox HighAlarm1DataText;
        internal TextBox HighAlarm1Label;
        internal Table HighAlarm1Table;
        internal TextBox HighAlarm2DataText;
        internal TextBox HighAlarm2Label;
        internal Table HighAlarm2Table;
        internal Table IndicatorInfoTable;
        internal TextBox InfoDataText;
        internal TextBox InfoLabelText;
        internal TextBox LowAlarm1DataText;
        internal TextBox LowAlarm1Label;
        internal Table LowAlarm1Table;
        internal TextBox LowAlarm2DataText;
        internal TextBox LowAlarm2Label;
        internal Table LowAlarm2Table;
        internal TextBox PageNumberLabel;
        internal HtmlTextBox ReceiverNotesBox;
        internal Table RecordingsTable;
        internal TextBox RecordsDataText;
        internal TextBox RecordsLabelText;
        internal TextBox SourceTextBox;
        internal TextBox Spacer5;
        internal TextBox TempDataText;
        internal TextBox TempLabelText;
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public TICReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            detail = Section<DetailSection>();
            DaySummarySection = Section<GroupFooterSection>();
            pageFooter = Section<PageFooterSection>();
            DownloadedTextBox = Text(detail);
            IndicatorInfoTable = Grid<Table>(detail, 2, NoHeaders, InfoLabelText = new TextBox(), InfoDataText = new TextBox());
            ConfigTable = Grid<Table>(detail, 8, NoHeaders, Config1LabelText = new TextBox(), Config2LabelText = new TextBox(), Config1DataText = new TextBox(), Config2DataText = new TextBox());
            RecordingsTable = Grid<Table>(detail, 11, NoHeaders, RecordsLabelText = new TextBox(), RecordsDataText = new TextBox(), TempLabelText = new TextBox(), TempDataText = new TextBox());
            LowAlarm1Label = Text(detail);
            LowAlarm1Table = AlarmGrid(detail, "LowAlarmData", out LowAlarm1DataText);
            LowAlarm2Label = Text(detail);
            LowAlarm2Table = Grid<Table>(detail, 2, NoHeaders, LowAlarm2DataText = new TextBox());
            HighAlarm1Label = Text(detail);
            HighAlarm1Table = AlarmGrid(detail, "HighAlarm1Data", out HighAlarm1DataText);
            HighAlarm2Label = Text(detail);
            HighAlarm2Table = AlarmGrid(detail, "HighAlarm2Data", out HighAlarm2DataText);
            AlarmsGraph = Picture(detail);
            EventsInfoLabel = Text(detail);
            EventsTable = Grid<Table>(detail, 4, NoHeaders, EventsDataText1 = new TextBox(), EventsDataText2 = new TextBox());
            Bind(EventsTable, "EventsData");
            EventsDataText1.Value = "=Fields.Event";
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            Spacer5 = Text(detail);
            DaySummaryGraph = Picture(DaySummarySection);
            DaySummaryTable = Grid<Table>(DaySummarySection, 8, new ReportItem[] { DayA1TimeHeader = new TextBox(), DayA2TimeHeader = new TextBox(), DayA3TimeHeader = new TextBox(), DayA4TimeHeader = new TextBox(), DayA1TrigHeader = new TextBox(), DayA2TrigHeader = new TextBox(), DayA3TrigHeader = new TextBox(), DayA4TrigHeader = new TextBox(), DayMaxHeader = new TextBox(), DayMinHeader = new TextBox(), DayOffSetHeader = new TextBox() }, DayAlarm1Time = new TextBox(), DayAlarm2Time = new TextBox(), DayAlarm3Time = new TextBox(), DayAlarm4Time = new TextBox(), DayAlarm1Trigger = new TextBox(), DayAlarm2Trigger = new TextBox(), DayAlarm3Trigger = new TextBox(), DayAlarm4Trigger = new TextBox());
            PageNumberLabel = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        internal bool Landscape => PageSettings.Landscape;
    }
}
