/*
 * Builds a multi-section Telerik report whose layout controls are held as fields on this partial
 * class, which derives from BaseReport. The constructor sets the thread's UI and formatting
 * cultures, runs the designer initialization, then calls UpdateStyle. AddTableRowColor attaches
 * one shared formatting rule that shades rows whose ReRchordingNumber field is even, across the
 * configuration, records, alarm, events and day-summary cells. AlarmStateList_NeedDataSource gives
 * its sender, cast to Table, an ObjectDataSource over the inherited data object, bound by member
 * name to SetAlarmState.
 */
namespace DraveFen.DorveLia
{
    using System;
    using System.Drawing;
    using System.Threading;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public partial class FullReportMulti : BaseReport
    {
        /// <summary>
        /// Control fields for the report layout; the internal ones can be read and set by other
        /// classes in the same assembly, while the private ones are reachable only inside this
        /// partial class.
        /// </summary>
        private Telerik.Reporting.PageFooterSection pageFooter;
        private Telerik.Reporting.PictureBox AlarmState;
        private Telerik.Reporting.PictureBox ReportLogo;
        private Telerik.Reporting.TextBox AlarmStatusLabel;
        private Telerik.Reporting.TextBox RecorderInfoLabel;
        /// <summary>
        /// DownloadedTextBox, PageNumberLabel, CurrentTimeTextBox and SourceTextBox are internal,
        /// so code elsewhere in the assembly can write their values directly.
        /// </summary>
        internal Telerik.Reporting.TextBox DownloadedTextBox;
        internal Telerik.Reporting.TextBox PageNumberLabel;
        internal Telerik.Reporting.TextBox CurrentTimeTextBox;
        internal Telerik.Reporting.TextBox SourceTextBox;
        private Telerik.Reporting.TextBox RecordedDataLabel;
        internal Telerik.Reporting.TextBox RecordsLabelText;
        internal Telerik.Reporting.TextBox RecordsDataText;
        private Telerik.Reporting.TextBox RecordsDataHeader;
        internal Telerik.Reporting.Table ConfigTable;
        /// <summary>
        /// ConfigData1 through ConfigData4 receive the alternating row rule in AddTableRowColor,
        /// while the header boxes ConfigHeader1 and ConfigHeader2 do not, so headers keep their own
        /// background.
        /// </summary>
        internal Telerik.Reporting.TextBox ConfigData1;
        internal Telerik.Reporting.TextBox ConfigData2;
        internal Telerik.Reporting.TextBox ConfigData3;
        internal Telerik.Reporting.TextBox ConfigData4;
        private Telerik.Reporting.TextBox ConfigHeader1;
        private Telerik.Reporting.TextBox ConfigHeader2;
        internal Telerik.Reporting.Table RecordingsTable;
        internal Telerik.Reporting.TextBox LowAlarmLabel;
        internal Telerik.Reporting.TextBox HighAlarmLabel;
        internal Telerik.Reporting.Table LowAlarmTable;
        /// <summary>
        /// Every LowAlarmRow and HighAlarmRow box from 1 to 6 (rows 3 to 6 are declared further
        /// down) gets the even-row shading, so a new row box stays unstriped unless it is also
        /// added in AddTableRowColor.
        /// </summary>
        internal Telerik.Reporting.TextBox LowAlarmRow1;
        internal Telerik.Reporting.TextBox LowAlarmRow2;
        private Telerik.Reporting.TextBox LowAlarmHeader;
        private Telerik.Reporting.TextBox LowAlarmHeader2;
        internal Telerik.Reporting.Table HighAlarmTable;
        internal Telerik.Reporting.TextBox HighAlarmRow1;
        internal Telerik.Reporting.TextBox HighAlarmRow2;
        private Telerik.Reporting.TextBox HighAlarmHeader1;
        private Telerik.Reporting.TextBox HighAlarmHeader2;
        internal Telerik.Reporting.PictureBox LoggerChartImage;
        private Telerik.Reporting.TextBox Spacer4;
        internal Telerik.Reporting.TextBox EventsInfoLabel;
        internal Telerik.Reporting.Table EventsTable;
        /// <summary>
        /// EventsTimeText1, EventsTimeText2, EventsDataText1 and EventsDataText2 are the only event
        /// boxes given the row shading; the EventsHeader boxes are left out.
        /// </summary>
        internal Telerik.Reporting.TextBox EventsTimeText1;
        internal Telerik.Reporting.TextBox EventsDataText1;
        internal Telerik.Reporting.TextBox EventsTimeText2;
        internal Telerik.Reporting.TextBox EventsDataText2;
        private Telerik.Reporting.TextBox EventsHeader1;
        private Telerik.Reporting.TextBox EventsHeader2;
        private Telerik.Reporting.TextBox TempHeader1;
        private Telerik.Reporting.TextBox TempHeader2;
        private Telerik.Reporting.TextBox EventsHeader3;
        private Telerik.Reporting.TextBox EventsHeader4;
        internal Telerik.Reporting.HtmlTextBox ReceiverNotesBox;
        internal Telerik.Reporting.ReportFooterSection LTSimpleFooter;
        internal Telerik.Reporting.TextBox Spacer5;
        internal Telerik.Reporting.TextBox ReadingsTimeZone;
        private Telerik.Reporting.TextBox RecordsLabelHeader;
        internal Telerik.Reporting.TextBox RecorderInfoText;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox Spacer1;
        internal Telerik.Reporting.List AlarmStateList;
        internal Telerik.Reporting.TextBox LowAlarmRow3;
        internal Telerik.Reporting.TextBox LowAlarmRow4;
        internal Telerik.Reporting.TextBox LowAlarmRow5;
        internal Telerik.Reporting.TextBox LowAlarmRow6;
        internal Telerik.Reporting.TextBox HighAlarmRow6;
        internal Telerik.Reporting.TextBox HighAlarmRow5;
        internal Telerik.Reporting.TextBox HighAlarmRow4;
        internal Telerik.Reporting.TextBox HighAlarmRow3;
        internal Telerik.Reporting.DetailSection detail;
        internal Telerik.Reporting.GroupHeaderSection ChartSection;
        internal Telerik.Reporting.GroupFooterSection DaySummarySection;
        internal Telerik.Reporting.GroupHeaderSection reportmain;
        internal Telerik.Reporting.GroupFooterSection SummaryFooter;
        internal Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        internal Telerik.Reporting.GroupFooterSection groupFooterSection;
        internal Telerik.Reporting.TextBox Spacer3;
        internal Telerik.Reporting.PictureBox ChartImage;
        internal Telerik.Reporting.TextBox EventsLegendText;
        /// <summary>
        /// The three data list tables each have their own Index, Date, Time, Events, Temp and Hum
        /// text and label boxes, marked by suffix 3, 2 or none; none of them is in the
        /// AddTableRowColor list, so they are not striped by that rule.
        /// </summary>
        internal Telerik.Reporting.Table DataListTable3;
        internal Telerik.Reporting.TextBox ListIndexText3;
        internal Telerik.Reporting.TextBox ListDateText3;
        internal Telerik.Reporting.TextBox ListTimeText3;
        internal Telerik.Reporting.TextBox ListEventsText3;
        internal Telerik.Reporting.TextBox ListTempText3;
        internal Telerik.Reporting.TextBox ListHumText3;
        internal Telerik.Reporting.TextBox Drow3sp;
        internal Telerik.Reporting.TextBox ListIndexLabel3;
        internal Telerik.Reporting.TextBox ListDateLabel3;
        internal Telerik.Reporting.TextBox ListTimeLabel3;
        internal Telerik.Reporting.TextBox ListHumLabel3;
        internal Telerik.Reporting.TextBox ListTempLabel3;
        private Telerik.Reporting.TextBox Dlsp5;
        internal Telerik.Reporting.TextBox ListEventsLabel3;
        internal Telerik.Reporting.Table DataListTable2;
        internal Telerik.Reporting.TextBox ListIndexText2;
        internal Telerik.Reporting.TextBox ListDateText2;
        internal Telerik.Reporting.TextBox ListTimeText2;
        internal Telerik.Reporting.TextBox ListEventsText2;
        internal Telerik.Reporting.TextBox ListTempText2;
        internal Telerik.Reporting.TextBox ListHumText2;
        private Telerik.Reporting.TextBox Drow2sp;
        internal Telerik.Reporting.TextBox ListIndexLabel2;
        internal Telerik.Reporting.TextBox ListDateLabel2;
        internal Telerik.Reporting.TextBox ListTimeLabel2;
        internal Telerik.Reporting.TextBox ListHumLabel2;
        internal Telerik.Reporting.TextBox ListTempLabel2;
        private Telerik.Reporting.TextBox Dlsp3;
        internal Telerik.Reporting.TextBox ListEventsLabel2;
        internal Telerik.Reporting.Table DataListTable;
        internal Telerik.Reporting.TextBox ListIndexText;
        internal Telerik.Reporting.TextBox ListDateText;
        internal Telerik.Reporting.TextBox ListTimeText;
        internal Telerik.Reporting.TextBox ListEventsText;
        internal Telerik.Reporting.TextBox ListTempText;
        internal Telerik.Reporting.TextBox ListHumText;
        private Telerik.Reporting.TextBox Drow1sp;
        internal Telerik.Reporting.TextBox ListIndexLabel;
        internal Telerik.Reporting.TextBox ListDateLabel;
        internal Telerik.Reporting.TextBox ListTimeLabel;
        internal Telerik.Reporting.TextBox ListHumLabel;
        internal Telerik.Reporting.TextBox ListTempLabel;
        private Telerik.Reporting.TextBox Dlsp1;
        internal Telerik.Reporting.TextBox ListEventsLabel;
        internal Telerik.Reporting.ReportHeaderSection ReportHeader;
        internal Telerik.Reporting.TextBox SummaryLabel;
        internal Telerik.Reporting.Table SummaryStatisticsTable;
        internal Telerik.Reporting.TextBox SummaryStats1;
        internal Telerik.Reporting.TextBox SummaryStats2;
        internal Telerik.Reporting.TextBox SummaryStats3;
        private Telerik.Reporting.TextBox SummarySpacer;
        private Telerik.Reporting.TextBox SummaryHeader1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox SummaryHeader2;
        private Telerik.Reporting.TextBox SummaryHeader3;
        internal Telerik.Reporting.TextBox DaySummaryLabel;
        /// <summary>
        /// All DaySummary cells, including the picture boxes and DaySummarySpacer, get the even-row
        /// shading, while the Day*Header boxes do not.
        /// </summary>
        internal Telerik.Reporting.Table DaySummaryTable;
        internal Telerik.Reporting.TextBox DaySummaryOffset;
        internal Telerik.Reporting.TextBox DaySummaryDate;
        internal Telerik.Reporting.TextBox DaySummaryMax;
        internal Telerik.Reporting.PictureBox DaySummaryAlarmImage;
        internal Telerik.Reporting.PictureBox DaySummaryAbove;
        internal Telerik.Reporting.PictureBox DaySummaryBelow;
        internal Telerik.Reporting.TextBox DaySummaryMin;
        internal Telerik.Reporting.TextBox DaySummaryAboveTrigger;
        internal Telerik.Reporting.TextBox DaySummaryBelowTrigger;
        private Telerik.Reporting.TextBox DaySummarySpacer;
        internal Telerik.Reporting.TextBox DayOffsetHeader;
        internal Telerik.Reporting.TextBox DayDateHeader;
        private Telerik.Reporting.TextBox textBox12;
        internal Telerik.Reporting.TextBox DayMaxHeader;
        private Telerik.Reporting.TextBox textBox4;
        internal Telerik.Reporting.TextBox DayUpperHeader;
        internal Telerik.Reporting.TextBox DayMinHeader;
        private Telerik.Reporting.TextBox textBox6;
        internal Telerik.Reporting.TextBox DayLowerHeader;
        private Telerik.Reporting.TextBox textBox8;
        internal Telerik.Reporting.TextBox PathTextBox;
        internal Telerik.Reporting.TextBox DaySummaryLegendText;

        /// <summary>
        /// The cultures are set on Thread.CurrentThread, so they apply to the whole calling thread,
        /// not only to this report, and they stay in force after the constructor returns.
        /// </summary>
        public FullReportMulti()
        {
            // CurrentUICulture governs which localized resources are looked up, while
            // CurrentCulture on the next line governs number and date formatting; they come from
            // two separate constants, so text language and value formatting can differ.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();

            // Called after InitializeComponent, so it acts on the report as the designer code has
            // built it.
            this.UpdateStyle();
        }

        /// <summary>
        /// A single FormattingRule instance is shared by every item below, so changing its filter
        /// or style afterwards changes the look of all of them at once; each call to this method
        /// creates a new rule and appends it again to each item's StyleRules.
        /// </summary>
        private void AddTableRowColor()
        {
            FormattingRule tempRule = new FormattingRule();

            // The rule applies when the IIf result equals True; for example ReRchordingNumber 4
            // gives 4 Mod 2 = 0, so IIf yields True and the row is shaded, while 7 gives 1, IIf
            // yields False and the row keeps its normal background, so rows alternate.
            tempRule.Filters.Add(new Filter("=IIf(Fields.ReRchordingNumber Mod 2 = 0, True, False)", FilterOperator.Equal, "=True"));
            // The setting is an int passed to Color.FromArgb(int), which reads it as a 32-bit ARGB
            // value with alpha in the high byte, so a stored value whose top byte is zero yields a
            // fully transparent background.
            tempRule.Style.BackgroundColor = Color.FromArgb(Properties.Settings.Default.ReportRowColor);
            ConfigData1.StyleRules.Add(tempRule);
            ConfigData2.StyleRules.Add(tempRule);
            ConfigData3.StyleRules.Add(tempRule);
            ConfigData4.StyleRules.Add(tempRule);
            RecordsLabelText.StyleRules.Add(tempRule);
            RecordsDataText.StyleRules.Add(tempRule);
            HighAlarmRow1.StyleRules.Add(tempRule);
            HighAlarmRow2.StyleRules.Add(tempRule);
            HighAlarmRow3.StyleRules.Add(tempRule);
            HighAlarmRow4.StyleRules.Add(tempRule);
            HighAlarmRow5.StyleRules.Add(tempRule);
            HighAlarmRow6.StyleRules.Add(tempRule);
            LowAlarmRow1.StyleRules.Add(tempRule);
            LowAlarmRow2.StyleRules.Add(tempRule);
            LowAlarmRow3.StyleRules.Add(tempRule);
            LowAlarmRow4.StyleRules.Add(tempRule);
            LowAlarmRow5.StyleRules.Add(tempRule);
            LowAlarmRow6.StyleRules.Add(tempRule);
            EventsTimeText1.StyleRules.Add(tempRule);
            EventsTimeText2.StyleRules.Add(tempRule);
            EventsDataText1.StyleRules.Add(tempRule);
            EventsDataText2.StyleRules.Add(tempRule);
            // The picture boxes and the spacer get the same rule as the text cells, so the shading
            // covers the whole day-summary row instead of leaving gaps behind the images.
            DaySummaryAbove.StyleRules.Add(tempRule);
            DaySummaryAboveTrigger.StyleRules.Add(tempRule);
            DaySummaryAlarmImage.StyleRules.Add(tempRule);
            DaySummaryBelow.StyleRules.Add(tempRule);
            DaySummaryBelowTrigger.StyleRules.Add(tempRule);
            DaySummaryDate.StyleRules.Add(tempRule);
            DaySummaryMax.StyleRules.Add(tempRule);
            DaySummaryMin.StyleRules.Add(tempRule);
            DaySummaryOffset.StyleRules.Add(tempRule);
            DaySummarySpacer.StyleRules.Add(tempRule);
            
        }

        /// <summary>
        /// Runs when the reporting engine asks its sender for data; a new ObjectDataSource is built
        /// on every call, so the list always reflects whatever the inherited data field holds at
        /// that moment rather than a value captured earlier.
        /// </summary>
        private void AlarmStateList_NeedDataSource(object sender, EventArgs e)
        {
            ObjectDataSource objectDataSource = new ObjectDataSource();
            // data is not declared in this file; whatever object it refers to when the event fires
            // is what the list is bound to.
            objectDataSource.DataSource = data;
            // The member is named by string and resolved at run time, so renaming SetAlarmState on
            // the data object breaks this binding without any compile error.
            objectDataSource.DataMember = "SetAlarmState";
            ((Table)sender).DataSource = objectDataSource;
        }
    }
}
