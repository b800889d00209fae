/*
 * Builds a table report for the print preview form from either the single open document or the
 * multi-document view, then shows it, collects it into the report book, or prints it. PreviewTable
 * first derives a printable width from the form's page width and margins. It then fills a
 * ReportData p with device-specific data and header text, and sizes and reveals the table that
 * matches the selected tab: reading list, statistics or day summary. Column widths come from that
 * printable width or from the lengths of localized and date-formatted strings, clamped where
 * shown. The form fields document, multidoc, tab, reportbook and printall decide which paths run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Processing;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    public partial class PrintPreview : RadForm
    {
        /// <summary>
        /// Print false puts the report in the preview viewer, and also adds it to reportbook when
        /// one exists. Print true either adds it to reportbook when printall is set, or sends it to
        /// a printer. XLS only hides the logo and the page header section; the rest of the layout
        /// is unchanged.
        /// </summary>
        internal void PreviewTable(bool Print = false, bool XLS = false)
        {
            // Printable width with a further 2 mm held back. For a 210 mm page with 10 mm left and
            // right margins this gives 188 mm, the width every table below is fitted against.
            Unit width = this.width - this.leftmargin - this.rightmargin - Unit.Mm(2);
            TableReport report = new TableReport();

            // The report body gets the 2 mm back, so with the numbers above the report is 190 mm
            // wide while its tables are sized against 188 mm.
            report.Width = width + Unit.Mm(2);

            ReportData p;
            // Records which source filled p. Later steps use it to choose between document and
            // multidoc, because only one of them is read on each path.
            bool MultiDoc = false;

            // Both start hidden; only the multi-document reading list turns them back on further
            // down.
            report.EventsLegendText.Visible = false;
            report.MultiChartReadingsTable.Visible = false;
            if (XLS)
            {
                report.ReportLogo.Visible = false;
                report.pageHeaderSection1.Visible = false;
            }


            // Drives the layout. When set, the statistics table keeps a third column and the
            // single-document reading list keeps column 6. When clear, that space goes to the
            // remaining columns.
            bool Multi = false;

            if (document != null)
            {
                // Set for an IsoTag product or for any product with more than one sensor.
                Multi = (dsDraveFen.TaggerationMulti.IsoTag(document.ProductInfo) || (document.ProductInfo.Sensors.Count > 1));

                // All four header lines share one localized format, filled with a fixed caption
                // and a value.
                report.SourceTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"), "File Opened from:", document.DocumentName);
                report.PathTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"), "File Path:", Path.GetDirectoryName(document.DocumentName));
                report.SerialNumTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"), "Serial Num:", dsDraveFen.TaggerationMulti.DisplaySerialNum(document.ProductInfo));
                // Sensor index 0 shows the product description; any other index shows the selected
                // sensor's description.
                report.DescriptionTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"),
                    "Description:",
                    document.SensorIndex == 0 ? dsDraveFen.TaggerationMulti.DisplayDescription(document.ProductInfo) : dsDraveFen.TaggerationMulti.DisplaySensorDescription(document.ProductInfo));

                // Each device family builds p from a different source. All three branches then
                // fill p.Signatures through the ref argument, using the document's handle.
                if (document.ProductInfo.DeviceType == dsDraveFen.RTD)
                {
                    // RTD devices build p from the IsoTag day summary, then set its descriptive
                    // parameters from this form's chart options.
                    p = MainForm.PrintMultiPTindex(document.ProductInfo, document.IsoTagDaySummary, null, 0);
                    MainForm.InitReportParameters(p, MainForm.GetDescription(document), this.rL.ChartOptions);

                    DraveFenIO.ERROR_CODES r = CSVext.GetSignature(document.LTHandle, ref p.Signatures);
                }
                else if (document.ProductInfo.DeviceType == dsDraveFen.DraveFenGT3 || document.ProductInfo.DeviceType == dsDraveFen.ExtTRH)
                {
                    // GT3 and ExtTRH devices build p from the Tic day summary, with the same
                    // parameter setup as RTD.
                    p = MainForm.PrintMultiGT3(document.ProductInfo, document.TicDaySummary);
                    MainForm.InitReportParameters(p, MainForm.GetDescription(document), this.rL.ChartOptions);

                    DraveFenIO.ERROR_CODES r = CSVext.GetSignature(document.LTHandle, ref p.Signatures);
                }
                else
                {
                    // Every other device type builds p from the document's record data for its
                    // current sensor index.
                    p = MainForm.PrintRecordsToString(
                        document.ProductInfo,
                        null,
                        document.GetData(0, true, true, true),
                        document.SensorIndex);

                    CSVext.GetSignature(document.LTHandle, ref p.Signatures);
                }

                // Runs after whichever branch built p, so the document's scale reaches p for every
                // device type.
                CSVext.FillReportParameters(p, document.DocumentScale);

            }
            else
            {
                // With no single document open, the report is built from the multi-document view,
                // its statistics included. The day-summary branch below reads document directly,
                // so it is reached only when document is set.
                MultiDoc = true;
                report.multichart = true;
                // Builds p from all displayed documents, each with its own sensor index and the
                // view's combined date format. The view's statistics table is passed here, which
                // is why the summary tab below copies statistics only for a single document.
                p = MainForm.PrintRecordsToStringMulti(MainForm.MultiProducts,
                    null,
                    multidoc.DisplayedDocuments,
                    multidoc.GetSensorIndexes(),
                    multidoc.GetDateFormatMulti(multidoc, true, true),
                    false,
                    multidoc.statstable);

                report.SourceTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"), "File Opened from:", multidoc.DocumentName);
                report.PathTextBox.Value = string.Format(InternalConstants.ResM.GetString("Reports_DataSource"), "File Path:", Path.GetDirectoryName(multidoc.DocumentName));
                // The events legend comes from the multi-document view; it stays hidden unless the
                // reading-list tab is shown.
                report.EventsLegendText.Value = multidoc.pdfLegend;
                Multi = FileOpen.IsReportMultiChart(multidoc);
                // In the single-document path these two fields come from one product, so here they
                // are hidden rather than filled.
                report.DescriptionTextBox.Visible = false;
                report.SerialNumTextBox.Visible = false;

            }


            // Cleared on both paths before p is handed to AddReportParameters.
            p.LongEvents = false;

            // Builds a report expression rather than fixed text. The leading = makes the report
            // evaluate it per page, joining the localized page label, PageNumber, the localized
            // "of" text and PageCount.
            report.PageNumberLabel.Value = string.Concat(new string[] { "= \"", InternalConstants.ResM.GetString("General_PageNumberLabel"), " \" + PageNumber + \" ", InternalConstants.ResM.GetString("Reports_PageOf"), " \" + PageCount" });


            // The three tab blocks test the same value, so at most one of them runs. For any other
            // tab value, no table is sized or made visible here.
            if (tab == SELECTEDTAB.DATA)
            {
                report.DocumentName = InternalConstants.ResM.GetString("Reports_DataListTitle");

                if (!MultiDoc)
                {
                    report.MultiChartReadingsTable.Visible = false;
                    // The reading list is copied from the document into p only on this path; the
                    // multi-document path already has its rows from the call that built p.
                    p.DataList = document.DataList;

                    p.ColumnCount = 2;
                    p.RowCount = 1;

                    // The index column gets 2 mm per character of a localized sample string, with
                    // a floor of 3 characters. A 5-character string gives 10 mm, and a 2-character
                    // one still gives 6 mm.
                    int gtiw = Math.Max(3, InternalConstants.ResM.GetString("Reports_GridTableItem_Width").Length) * 2;

                    // Each width is written to the body column, the column group's header item and
                    // the matching text boxes, so headers and cells stay aligned.
                    report.DataListTable.Body.Columns[0].Width = Unit.Mm(gtiw);
                    report.DataListTable.ColumnGroups[0].ReportItem.Width = Unit.Mm(gtiw);
                    report.ListIndexLabel.Width = Unit.Mm(gtiw);
                    report.ListIndexLabel.Width = Unit.Mm(gtiw);

                    // Only the lengths of this fixed date, printed in the user's date and time
                    // formats, are used; they size the date and time columns.
                    DateTime sampleDate = DateTime.Parse("08/08/2009");

                    // About 2.4 mm per character, truncated. A ten-character date such as
                    // 08/08/2009 gives 24 mm.
                    int dateWidth = (int)(sampleDate.ToString(ChartOptions.DateFormat).Length * 2.4d);

                    int ci1 = sampleDate.ToString(ChartOptions.TimeFormat).Length;

                    // A floor of five characters. A shorter time format still gets (int)(5 * 2.4)
                    // = 12 mm, while "12:00 AM" (eight characters, since the parsed date has a
                    // midnight time) gets 19 mm.
                    if (ci1 < 5)
                        ci1 = 5;

                    int xw = (int)(ci1 * 2.4d);

                    int tiw;

                    report.DataListTable.Body.Columns[1].Width = Unit.Mm(dateWidth);
                    report.DataListTable.ColumnGroups[1].ReportItem.Width = Unit.Mm(dateWidth);
                    report.ListDateLabel.Width = Unit.Mm(dateWidth);
                    report.ListDateText.Width = Unit.Mm(dateWidth);

                    report.DataListTable.Body.Columns[2].Width = Unit.Mm(xw);
                    report.DataListTable.ColumnGroups[2].ReportItem.Width = Unit.Mm(xw);
                    report.ListTimeLabel.Width = Unit.Mm(xw);
                    report.ListTimeText.Width = Unit.Mm(xw);

                    // The dew point column appears only when the chart options ask for it and the
                    // product is an IsoTag. Its width is 2 mm per character of a localized string,
                    // with a floor of five characters (10 mm).
                    if (ChartOptions.ShowDewPoint && dsDraveFen.TaggerationMulti.IsoTag(document.ProductInfo))
                    {
                        tiw = Math.Max(5, InternalConstants.ResM.GetString("Reports_GridTableItem_Width7").Length) * 2;
                    }
                    else
                    {
                        // Without dew point the column is hidden and given zero width, so all its
                        // space goes to the events and notes columns.
                        tiw = 0;
                        report.DataListTable.ColumnGroups[3].Visible = false;
                    }

                    report.DataListTable.ColumnGroups[3].ReportItem.Width = Unit.Mm(tiw);
                    report.DataListTable.Body.Columns[3].Width = Unit.Mm(tiw);
                    report.ListDewpointLabel.Width = Unit.Mm(tiw);
                    report.ListDewpointText.Width = Unit.Mm(tiw);

                    // Space left for events and notes. With 188 mm printable width, 24 mm date, 12
                    // mm time and no dew point: 188 - (10 + 12 + 24 + 0) = 142 mm.
                    Unit yh = width - Unit.Mm(10 + xw + dateWidth + tiw);


                    // Column 6 is hidden further down when Multi is clear, and its 0.6 inch is
                    // given back here. In the example, 142 mm becomes about 157 mm.
                    if (!Multi)
                    {
                        yh += Unit.Inch(0.6f);
                    }


                    // The result is clamped to 4.75–5.8 inches (about 120.7–147.3 mm). The 157 mm
                    // from the example is cut to 147.3 mm.
                    if (yh < Unit.Inch(4.75f))
                    {
                        yh = Unit.Inch(4.75f);
                    }


                    if (yh > Unit.Inch(5.8f))
                    {
                        yh = Unit.Inch(5.8f);
                    }

                    // Events and notes split the clamped width equally. In the example each gets
                    // about 73.7 mm.
                    report.DataListTable.Body.Columns[4].Width = yh / 2;
                    report.DataListTable.ColumnGroups[4].ReportItem.Width = yh / 2;
                    report.ListEventsLabel.Width = yh / 2;
                    report.ListEventsText.Width = yh / 2;

                    report.DataListTable.Body.Columns[5].Width = yh / 2;
                    report.DataListTable.ColumnGroups[5].ReportItem.Width = yh / 2;
                    report.ListNotesLabel.Width = yh / 2;
                    report.ListNotesText.Width = yh / 2;

                    // Hides column 6 and sets its width to the same 0.6 inch that was added to yh
                    // above.
                    if (!Multi)
                    {
                        report.DataListTable.ColumnGroups[6].Visible = false;
                        report.DataListTable.ColumnGroups[6].ReportItem.Width = Unit.Inch(0.6f);
                    }

                    report.EventsLegendText.Visible = false;
                    report.DataListTable.Visible = true;
                }
                else
                {
                    // The multi-document list uses mostly fixed widths, because its columns do not
                    // depend on a single product's settings.
                    p.ColumnCount = 2;
                    p.RowCount = 1;

                    int gtiw = Math.Max(3, InternalConstants.ResM.GetString("Reports_GridTableItem_Width").Length) * 2;

                    report.MultiChartReadingsTable.Body.Columns[0].Width = Unit.Mm(gtiw);
                    report.MultiChartReadingsTable.ColumnGroups[0].ReportItem.Width = Unit.Mm(gtiw);
                    report.MultiListIndexLabel.Width = Unit.Mm(gtiw);
                    report.MultiListIndexLabel.Width = Unit.Mm(gtiw);

                    DateTime sampleDate = DateTime.Parse("08/08/2009");

                    int dateWidth = (int)(sampleDate.ToString(ChartOptions.DateFormat).Length * 2.4d);

                    int ci1 = sampleDate.ToString(ChartOptions.TimeFormat).Length;

                    if (ci1 < 5)
                        ci1 = 5;

                    int xw = (int)(ci1 * 2.4d);

                    // The serial number column is a fixed 20 mm.
                    int serialWidth = 20;

                    report.MultiChartReadingsTable.Body.Columns[1].Width = Unit.Mm(serialWidth);
                    report.MultiChartReadingsTable.ColumnGroups[1].ReportItem.Width = Unit.Mm(serialWidth);
                    report.MultiListSerialLabel.Width = Unit.Mm(serialWidth);
                    report.MultiListSerialNumText.Width = Unit.Mm(serialWidth);

                    // In elapsed mode, with elapsed time shown, or with a view that is not
                    // real-time, the date and time columns shrink to 1 mm and their labels and
                    // text are hidden. Only the elapsed column then carries the time.
                    if (multidoc.IsElapsedMode || multidoc.GraphOptions.ShowElapsedTime || !multidoc.RealTime)
                    {
                        report.MultiChartReadingsTable.Body.Columns[2].Width = Unit.Mm(1);
                        report.MultiChartReadingsTable.Body.Columns[3].Width = Unit.Mm(1);
                        report.MultiListDateLabel.Visible = false;
                        report.MultiListDateText.Visible = false;
                        report.MultiListTimeLabel.Visible = false;
                        report.MultiListTimeText.Visible = false;
                    }
                    else
                    {
                        report.MultiChartReadingsTable.Body.Columns[2].Width = Unit.Mm(dateWidth);
                        report.MultiChartReadingsTable.ColumnGroups[2].ReportItem.Width = Unit.Mm(dateWidth);
                        report.MultiListDateLabel.Width = Unit.Mm(dateWidth);
                        report.MultiListDateText.Width = Unit.Mm(dateWidth);

                        report.MultiChartReadingsTable.Body.Columns[3].Width = Unit.Mm(xw);
                        report.MultiChartReadingsTable.ColumnGroups[3].ReportItem.Width = Unit.Mm(xw);
                        report.MultiListTimeLabel.Width = Unit.Mm(xw);
                        report.MultiListTimeText.Width = Unit.Mm(xw);
                    }

                    // Elapsed time always gets 18 mm, whichever way the date and time columns were
                    // sized.
                    int elapsedWidth = 18;

                    report.MultiChartReadingsTable.Body.Columns[4].Width = Unit.Mm(elapsedWidth);
                    report.MultiChartReadingsTable.ColumnGroups[4].ReportItem.Width = Unit.Mm(elapsedWidth);
                    report.MultiListElapsedLabel.Width = Unit.Mm(elapsedWidth);
                    report.MultiListElapsedText.Width = Unit.Mm(elapsedWidth);

                    // The humidity column is 14 mm when the view counts as a multi-chart report;
                    // otherwise it collapses to 1 mm with its label and text hidden.
                    if (FileOpen.IsReportMultiChart(multidoc))
                    {
                        report.MultiChartReadingsTable.Body.Columns[5].Width = Unit.Mm(14);
                        report.MultiChartReadingsTable.ColumnGroups[5].ReportItem.Width = Unit.Mm(14);
                        report.MultiListHumLabel.Width = Unit.Mm(14);
                        report.MultiListHumText.Width = Unit.Mm(14);
                    }
                    else
                    {
                        report.MultiChartReadingsTable.Body.Columns[5].Width = Unit.Mm(1);
                        report.MultiListHumLabel.Visible = false;
                        report.MultiListHumText.Visible = false;
                    }

                    // Temperature is a fixed 14 mm column.
                    report.MultiChartReadingsTable.Body.Columns[6].Width = Unit.Mm(14);
                    report.MultiChartReadingsTable.ColumnGroups[6].ReportItem.Width = Unit.Mm(14);
                    report.MultiListTempLabel.Width = Unit.Mm(14);
                    report.MultiListTempText.Width = Unit.Mm(14);

                    // Events and comment text boxes share the 30 mm width of column 7; column 8 is
                    // also 30 mm.
                    report.MultiChartReadingsTable.Body.Columns[7].Width = Unit.Mm(30);
                    report.MultiChartReadingsTable.ColumnGroups[7].ReportItem.Width = Unit.Mm(30);
                    report.MultiListEventsLabel.Width = Unit.Mm(30);
                    report.MultiListEventsText.Width = Unit.Mm(30);
                    report.MultiListCommentLabel.Width = Unit.Mm(30);
                    report.MultiListCommentText.Width = Unit.Mm(30);

                    report.MultiChartReadingsTable.Body.Columns[8].Width = Unit.Mm(30);
                    report.MultiChartReadingsTable.ColumnGroups[8].ReportItem.Width = Unit.Mm(30);

                    report.EventsLegendText.Visible = true;
                    report.MultiChartReadingsTable.Visible = true;
                }
            }


            if (tab == SELECTEDTAB.SUMMARY)
            {
                // Statistics for a single document are copied here; the multi-document path
                // already has them from the call that built p.
                report.DocumentName = InternalConstants.ResM.GetString("Reports_DataStatisticsTitle");
                if (!MultiDoc)
                    p.Statistics = document.Statistics;

                // With Multi, three value columns share the width after 30 mm is set aside;
                // without it, two do. At 188 mm that is 158 / 3 ≈ 52.7 mm, or 158 / 2 = 79 mm.
                Unit statsWidth = (width - Unit.Mm(30)) / 3;
                if (!Multi)
                {
                    statsWidth = (width - Unit.Mm(30)) / 2;
                }

                // Clamped to 30–60 mm, so the 79 mm two-column case becomes 60 mm.
                if (statsWidth > Unit.Mm(60))
                {
                    statsWidth = Unit.Mm(60);
                }

                if (statsWidth < Unit.Mm(30))
                {
                    statsWidth = Unit.Mm(30);
                }

                // The first column is 10 mm wider than the value columns.
                report.SummaryStatisticsTable.Body.Columns[0].Width = statsWidth + Unit.Mm(10);
                report.SummaryStatisticsTable.ColumnGroups[0].ReportItem.Width = statsWidth + Unit.Mm(10);
                report.SummaryStats1.Width = statsWidth + Unit.Mm(10);

                report.SummaryStatisticsTable.Body.Columns[1].Width = statsWidth;
                report.SummaryStatisticsTable.ColumnGroups[1].ReportItem.Width = statsWidth;
                report.SummaryStats2.Width = statsWidth;

                // Without Multi, the third column group is hidden and shrunk to 1 mm.
                if (!Multi)
                {
                    report.SummaryStatisticsTable.ColumnGroups[2].Visible = false;
                    report.SummaryStatisticsTable.ColumnGroups[2].ReportItem.Width = Unit.Mm(1);
                }
                else
                {
                    report.SummaryStatisticsTable.Body.Columns[2].Width = statsWidth;
                    report.SummaryStatisticsTable.ColumnGroups[2].ReportItem.Width = statsWidth;
                    report.SummaryStats3.Width = statsWidth;
                }

                report.SummaryStatisticsTable.Visible = true;
            }


            if (tab == SELECTEDTAB.DAYSUMMARY)
            {
                // The day summary reads document directly for its device type, grid headers and
                // description.
                report.DocumentName = InternalConstants.ResM.GetString("Reports_ThermobuttonDayTitle");

                if (document.ProductInfo.DeviceType == dsDraveFen.RTD)
                {
                    // RTD above and below columns share what remains after 80 mm, clamped to 20–40
                    // mm. At 188 mm, (188 - 80) / 2 = 54 mm, which is cut to 40 mm.
                    Unit GTIHeightI = (width - Unit.Mm(80)) / 2;

                    if (GTIHeightI > Unit.Mm(40))
                    {
                        GTIHeightI = Unit.Mm(40);
                    }

                    if (GTIHeightI < Unit.Mm(20))
                    {
                        GTIHeightI = Unit.Mm(20);
                    }

                    report.IsotagDayTable.Body.Columns[2].Width = GTIHeightI;
                    report.IsotagDayTable.ColumnGroups[2].ReportItem.Width = GTIHeightI;
                    report.DaySummaryAbove.Width = GTIHeightI;
                    report.IsotagDayTable.Body.Columns[3].Width = GTIHeightI;
                    report.IsotagDayTable.ColumnGroups[3].ReportItem.Width = GTIHeightI;
                    report.DaySummaryBelow.Width = GTIHeightI;


                    // The max and min headers insert the temperature unit taken from the product's
                    // unit preference.
                    report.IOffsetHeader.Value = InternalConstants.ResM.GetString("Reports_IsotagOffsetC");

                    report.IMaxHeader.Value = string.Format(InternalConstants.ResM.GetString("Reports_ThermobuttonMaxHeader"),
                        dsDraveFen.TaggerationMulti.DisplayTemperatureUnits(document.ProductInfo[InternalConstants.unit_preferences]));

                    report.IMinHeader.Value = string.Format(InternalConstants.ResM.GetString("Reports_ThermobuttonMinHeader"),
                        dsDraveFen.TaggerationMulti.DisplayTemperatureUnits(document.ProductInfo[InternalConstants.unit_preferences]));

                    // Above and below headers are copied from the on-screen day grid, with line
                    // breaks replaced by spaces so each header fits one report line.
                    report.DayAboveHeader.Value = document.LoggerDaysGrid.Columns[2].HeaderText.Replace("\n", " ");

                    report.DayBelowHeader.Value = document.LoggerDaysGrid.Columns[3].HeaderText.Replace("\n", " ");

                    report.IsotagDayTable.Visible = true;


                }
                else if (document.ProductInfo.DeviceType == dsDraveFen.DraveFenGT3 || document.ProductInfo.DeviceType == dsDraveFen.ExtTRH)
                {
                    // Eight alarm columns (four time and trigger pairs) split what remains after
                    // 60 mm equally, with no clamp. At 188 mm each is (188 - 60) / 8 = 16 mm.
                    Unit SL = (width - Unit.Mm(60)) / 8;
                    report.TictDayTable.Body.Columns[1].Width = SL;
                    report.TictDayTable.ColumnGroups[1].ReportItem.Width = SL;
                    report.DayAlarm1Time.Width = SL;
                    report.TictDayTable.Body.Columns[2].Width = SL;
                    report.TictDayTable.ColumnGroups[2].ReportItem.Width = SL;
                    report.DayAlarm1Trigger.Width = SL;
                    report.TictDayTable.Body.Columns[3].Width = SL;
                    report.TictDayTable.ColumnGroups[3].ReportItem.Width = SL;
                    report.DayAlarm2Time.Width = SL;
                    report.TictDayTable.Body.Columns[4].Width = SL;
                    report.TictDayTable.ColumnGroups[4].ReportItem.Width = SL;
                    report.DayAlarm2Trigger.Width = SL;
                    report.TictDayTable.Body.Columns[5].Width = SL;
                    report.TictDayTable.ColumnGroups[5].ReportItem.Width = SL;
                    report.DayAlarm3Time.Width = SL;
                    report.TictDayTable.Body.Columns[6].Width = SL;
                    report.TictDayTable.ColumnGroups[6].ReportItem.Width = SL;
                    report.DayAlarm3Trigger.Width = SL;
                    report.TictDayTable.Body.Columns[7].Width = SL;
                    report.TictDayTable.ColumnGroups[7].ReportItem.Width = SL;
                    report.DayAlarm4Time.Width = SL;
                    report.TictDayTable.Body.Columns[8].Width = SL;
                    report.TictDayTable.ColumnGroups[8].ReportItem.Width = SL;
                    report.DayAlarm4Trigger.Width = SL;


                    // The offset and alarm headers are copied from the on-screen day grid columns
                    // 1 and 4 to 11, so the report uses the same captions.
                    report.DayOffsetH.Value = document.LoggerDaysGrid.Columns[1].HeaderText;
                    report.DayMaxH.Value = string.Format(InternalConstants.ResM.GetString("Reports_ThermobuttonMaxHeader"),
                        dsDraveFen.TaggerationMulti.DisplayTemperatureUnits(document.ProductInfo[InternalConstants.unit_preferences]));

                    report.DayMinH.Value = string.Format(InternalConstants.ResM.GetString("Reports_ThermobuttonMinHeader"),
                       dsDraveFen.TaggerationMulti.DisplayTemperatureUnits(document.ProductInfo[InternalConstants.unit_preferences]));


                    report.DayA1TimeHeader.Value = document.LoggerDaysGrid.Columns[4].HeaderText;
                    report.DayA1TrigHeader.Value = document.LoggerDaysGrid.Columns[5].HeaderText;
                    report.DayA2TimeHeader.Value = document.LoggerDaysGrid.Columns[6].HeaderText;
                    report.DayA2TrigHeader.Value = document.LoggerDaysGrid.Columns[7].HeaderText;
                    report.DayA3TimeHeader.Value = document.LoggerDaysGrid.Columns[8].HeaderText;
                    report.DayA3TrigHeader.Value = document.LoggerDaysGrid.Columns[9].HeaderText;
                    report.DayA4TimeHeader.Value = document.LoggerDaysGrid.Columns[10].HeaderText;
                    report.DayA4TrigHeader.Value = document.LoggerDaysGrid.Columns[11].HeaderText;


                    report.TictDayTable.Visible = true;

                }
                else
                {
                    // Parameters are set again with the day-summary description, replacing the
                    // description this branch's document got earlier.
                    MainForm.InitReportParameters(p, document.GetDaySummaryDescription(false), this.rL.ChartOptions);

                    // The date, above and below columns each get (width - 30 mm) / 2, clamped to
                    // 30–60 mm. At 188 mm that is 79 mm, cut to 60 mm, so the three columns total
                    // 180 mm.
                    Unit GTIHeightD = (width - Unit.Mm(30)) / 2;

                    if (GTIHeightD > Unit.Mm(60))
                    {
                        GTIHeightD = Unit.Mm(60);
                    }

                    if (GTIHeightD < Unit.Mm(30))
                    {
                        GTIHeightD = Unit.Mm(30);
                    }

                    report.DaySummaryTable.Body.Columns[0].Width = GTIHeightD;
                    report.DaySummaryTable.ColumnGroups[0].ReportItem.Width = GTIHeightD;
                    report.DaySummaryDate.Width = GTIHeightD;
                    report.DaySummaryTable.Body.Columns[1].Width = GTIHeightD;
                    report.DaySummaryTable.ColumnGroups[1].ReportItem.Width = GTIHeightD;
                    report.DaySummaryAboveTrigger.Width = GTIHeightD;
                    report.DaySummaryTable.Body.Columns[2].Width = GTIHeightD;
                    report.DaySummaryTable.ColumnGroups[2].ReportItem.Width = GTIHeightD;
                    report.DaySummaryBelowTrigger.Width = GTIHeightD;

                    report.DaySummaryTable.Visible = true;

                }

            }

            // The device model is set only when a single document supplied the product.
            if (!MultiDoc)
            {
                report.DeviceModel = document.ProductInfo.DeviceType;
            }


            report.Tab = tab;

            // p is handed over only after DataList, Statistics, LongEvents and the day-summary
            // parameters above are set.
            MainForm.AddReportParameters(report, p);


            // Every table is pinned to the left edge of the report body, whichever one is visible.
            report.DataListTable.Left = Unit.Mm(0);
            report.SummaryStatisticsTable.Left = Unit.Mm(0);
            report.IsotagDayTable.Left = Unit.Mm(0);
            report.TictDayTable.Left = Unit.Mm(0);
            report.DaySummaryTable.Left = Unit.Mm(0);
            report.MultiChartReadingsTable.Left = Unit.Mm(0);

            // Source and path lines span the full printable width.
            report.SourceTextBox.Width = width;
            report.PathTextBox.Width = width;

            // The page number label stretches from its own left position to the printable width's
            // right edge.
            report.PageNumberLabel.Width = width - report.PageNumberLabel.Left;

            // The report is wrapped in an instance source, which the preview viewer and the report
            // processor both accept.
            InstanceReportSource rs = new InstanceReportSource();
            rs.ReportDocument = report;

            if (!Print)
            {
                PrintReportView.ReportSource = rs;

                if (reportbook != null)
                {
                    reportbook.Reports.Add(report);
                }
            }
            else
            {
                // With printall the report is only collected into reportbook here; nothing is
                // printed in this method on that path.
                if (printall)
                {
                    reportbook.Reports.Add(report);
                }
                else
                {
                    // The search stops at the first installed printer whose settings report
                    // IsValid. The report is then printed once with MainForm.printerSettings and
                    // the method returns. If no installed printer is valid, nothing is printed.
                    foreach (object _PrinterName in PrinterSettings.InstalledPrinters)
                    {
                        PrinterSettings myPrinterSettings = new PrinterSettings();
                        myPrinterSettings.PrinterName = _PrinterName.ToString();

                        if (myPrinterSettings.IsValid)
                        {
                            new ReportProcessor().PrintReport(rs, MainForm.printerSettings);
                            return;
                        }
                    }
                }
            }

        }
    }
}
