using Telerik.Reporting;

namespace DraveFen.DorveLia
{
    /// <summary>MultiReport: the items the program sets, each on its own line of its section.</summary>
    public partial class MultiReport : BaseReport
    {
        internal Table AllStatisticsTable;
        internal TextBox AverageDataTextBox;
        internal TextBox AverageDataTextBox1;
        internal TextBox AverageDataTextBox2;
        internal TextBox AverageLabelTextBox;
        internal TextBox AverageLabelTextBox1;
        internal TextBox AverageLabelTextBox2;
        internal Table DataListTable;
        internal TextBox ElapsedDataText;
        internal TextBox ElapsedLabelText;
        internal TextBox EventsLegendText;
        internal TextBox FirstDataText;
        internal TextBox FirstLabelText;
        internal TextBox InformationTextBox;
        internal TextBox LastDataText;
        internal TextBox LastLabelText;
        internal TextBox ListDateLabel;
        internal TextBox ListDateText;
        internal TextBox ListTimeLabel;
        internal TextBox ListTimeText;
        internal PictureBox LoggerChartImage;
        internal Table LoggerTable;
        internal TextBox MKTDataTextBox;
        internal TextBox MKTLabelTextBox;
        internal TextBox ModelDataText;
        internal TextBox ModelLabelText;
        internal TextBox PageNumberLabel;
        internal TextBox PathTextBox;
        internal TextBox RangeDataTextBox;
        internal TextBox RangeDataTextBox1;
        internal TextBox RangeDataTextBox2;
        internal TextBox RangeLabelTextBox;
        internal TextBox RangeLabelTextBox1;
        internal TextBox RangeLabelTextBox2;
        internal HtmlTextBox ReceiverNotesBox;
        internal TextBox SerialDataText;
        internal TextBox SerialLabelText;
        internal TextBox SourceTextBox;
        internal TextBox StdDevDataTextBox;
        internal TextBox StdDevLabelTextBox;
        internal TextBox TotalDataText;
        internal TextBox TotalLabelText;
        internal TextBox TripDataText;
        internal TextBox TripLabelText;
        internal TextBox UserDataText;
        internal TextBox UserLabelText;
        internal Table ZoomStatisticsTable;
        internal TextBox groupspacer1;
        internal TextBox groupspacer2;
        internal TextBox groupspacer3;
        internal TextBox groupspacer4;
        private DetailSection detail;
        private PageHeaderSection pageHeader;
        private PageFooterSection pageFooter;

        public MultiReport()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            pageHeader = Section<PageHeaderSection>();
            detail = Section<DetailSection>();
            pageFooter = Section<PageFooterSection>();
            InformationTextBox = Text(detail);
            LoggerTable = Grid<Table>(detail, 13, NoHeaders, ElapsedLabelText = new TextBox(), ElapsedDataText = new TextBox(), FirstLabelText = new TextBox(), FirstDataText = new TextBox(), LastLabelText = new TextBox(), LastDataText = new TextBox(), ModelLabelText = new TextBox(), ModelDataText = new TextBox(), SerialLabelText = new TextBox(), SerialDataText = new TextBox(), TotalLabelText = new TextBox(), TotalDataText = new TextBox(), TripLabelText = new TextBox(), TripDataText = new TextBox(), UserLabelText = new TextBox(), UserDataText = new TextBox());
            Bind(LoggerTable, "GetLoggersData");
            LoggerChartImage = Picture(detail);
            EventsLegendText = Text(detail);
            ReceiverNotesBox = Line(detail, new HtmlTextBox());
            groupspacer1 = Text(detail);
            groupspacer2 = Text(detail);
            groupspacer3 = Text(detail);
            groupspacer4 = Text(detail);
            DataListTable = ListGrid(detail, out ListDateLabel, out ListTimeLabel, out ListDateText, out ListTimeText);
            AllStatisticsTable = Grid<Table>(detail, 35, NoHeaders, AverageLabelTextBox = new TextBox(), AverageDataTextBox = new TextBox(), MKTLabelTextBox = new TextBox(), MKTDataTextBox = new TextBox(), RangeLabelTextBox = new TextBox(), RangeDataTextBox = new TextBox(), StdDevLabelTextBox = new TextBox(), StdDevDataTextBox = new TextBox(), AverageLabelTextBox1 = new TextBox(), AverageDataTextBox1 = new TextBox(), RangeLabelTextBox1 = new TextBox(), RangeDataTextBox1 = new TextBox(), AverageLabelTextBox2 = new TextBox(), AverageDataTextBox2 = new TextBox(), RangeLabelTextBox2 = new TextBox(), RangeDataTextBox2 = new TextBox());
            ZoomStatisticsTable = Grid<Table>(detail, 35, NoHeaders);
            PageNumberLabel = Text(pageFooter);
            PathTextBox = Text(pageFooter);
            SourceTextBox = Text(pageFooter);
        }

        internal bool ShowAllStatistics { get => AllStatisticsTable.Visible; set => AllStatisticsTable.Visible = value; }
        internal bool ChartZoomEnabled { get => ZoomStatisticsTable.Visible; set => ZoomStatisticsTable.Visible = value; }
    }
}
