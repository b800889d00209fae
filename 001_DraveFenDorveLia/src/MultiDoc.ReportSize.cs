/*
 * Lays out a MultiReport to fit the printable width of its page and fills in its header, footer
 * and optional parts from the document's state. ReportAdjustSize derives one width, s, from the
 * paper size, orientation and side margins, then sizes the chart, text boxes, table columns and
 * label/data pairs as fixed offsets or fractions of s. It also stacks the chart, receiver notes,
 * data list and legend vertically, so their Top values must be set in that order. It uses the form
 * fields firstload, previouswidth and reportneedsrefresh to flag a redraw when the width changes
 * between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;


using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class MultiDoc : DocumentBase
    {

        /// <summary>
        /// Sizes the items of the report so that they fit the printable width of the page
        /// </summary>
        /// <param name="TabReport"></param>
        private void ReportAdjustSize(MultiReport TabReport)
        {
            Telerik.Reporting.Drawing.SizeU orig = TabReport.PageSettings.PaperSize;
            Telerik.Reporting.Drawing.Unit h = orig.Height;

            orig = TabReport.PageSettings.PaperSize;
            Telerik.Reporting.Drawing.Unit w = orig.Width;
            Telerik.Reporting.Drawing.Unit l = TabReport.PageSettings.Margins.Left;
            Telerik.Reporting.Drawing.Unit p = TabReport.PageSettings.Margins.Right;
            Telerik.Reporting.Drawing.Unit bottom = TabReport.PageSettings.Margins.Bottom;

            // In landscape the paper's height runs across the page, so the width and height are
            // swapped before s is computed.
            if (TabReport.PageSettings.Landscape)
            {
                orig = TabReport.PageSettings.PaperSize;
                h = orig.Width;
                orig = TabReport.PageSettings.PaperSize;
                w = orig.Height;
            }

            // This is the printable width. For example, 612 x 792 pt paper with 36 pt side margins
            // gives 540 pt in portrait and 720 pt in landscape.
            Telerik.Reporting.Drawing.Unit s = (w - l) - p;

            TabReport.Width = s;
            TabReport.InformationTextBox.Width = s - Unit.Point(438);
            TabReport.LoggerChartImage.Width = s;
            // The chart keeps a 2:1 aspect ratio, so a 540 pt width gives a 270 pt tall chart.
            TabReport.LoggerChartImage.Height = s * 0.5;

            TabReport.ReceiverNotesBox.Width = s - Unit.Point(430);

            // A null ReceiverNotes also takes this branch, because only an exact empty string
            // counts as "no notes". With notes, the box sits 6 pt under the chart and the data
            // list 6 pt under the box. Without notes, the box is hidden and the list moves up
            // under the chart.
            if (ReceiverNotes != "")
            {
                TabReport.ReceiverNotesBox.Top = TabReport.LoggerChartImage.Bottom + Unit.Point(6);
                TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                TabReport.ReceiverNotesBox.Visible = true;
                TabReport.ReceiverNotesBox.Value = ReceiverNotes;
                TabReport.DataListTable.Top = TabReport.ReceiverNotesBox.Bottom + Unit.Point(6);
            }
            else
            {
                TabReport.ReceiverNotesBox.Visible = false;
                TabReport.DataListTable.Top = TabReport.LoggerChartImage.Bottom + Unit.Point(6);
            }

            // The legend is placed from DataListTable.Bottom, so it must come after the list's Top
            // has been set in either branch above.
            TabReport.EventsLegendText.Top = TabReport.DataListTable.Bottom + Unit.Point(6);

            // A saved document shows only its file name here, while an unsaved one shows
            // DocumentName unchanged.
            if (Saved)
                TabReport.SourceTextBox.Value = string.Concat(InternalConstants.ResM.GetString("TXTReportFileSource"), " ", Path.GetFileName(DocumentName));
            else
                TabReport.SourceTextBox.Value = string.Concat(InternalConstants.ResM.GetString("TXTReportFileSource"), " ", DocumentName);
            // Adjust some properties of text boxes
            TabReport.SourceTextBox.Width = s;
            TabReport.PathTextBox.Width = s;

            TabReport.PathTextBox.Value = string.Concat(InternalConstants.ResM.GetString("TXTReportFilePath"), " ", Path.GetDirectoryName(DocumentName));


            Telerik.Reporting.TextBox pageLabel = TabReport.PageNumberLabel;
            // These pieces join into a report expression that begins with "=". The reporting
            // engine evaluates it at render time, so the localized "page" and "of" words surround
            // the live PageNumber and PageCount values.
            string[] scratch = new string[5];
            scratch[0] = "= '";
            scratch[1] = InternalConstants.ResM.GetString("MsgColumnHeaderPage");
            scratch[2] = " ' + PageNumber + ' ";
            scratch[3] = InternalConstants.ResM.GetString("Lbl_Of");
            scratch[4] = " ' + PageCount";
            pageLabel.Value = string.Concat(scratch);

            // The page label stretches from its current Left to the right edge of the printable
            // area.
            TabReport.PageNumberLabel.Width = s - TabReport.PageNumberLabel.Left;

            // The loop runs for columns 0, 6 and 12. All three are even, so each gets the extra 4
            // pt; with s = 540 that is 500 / 6 + 4 ≈ 87.3 pt. The body column and its column group
            // header get the same width so they stay aligned.
            for (int col = 0; col < 18; col += 6)
            {
                TabReport.LoggerTable.Body.Columns[col].Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
                TabReport.LoggerTable.ColumnGroups[col].ReportItem.Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
            }

            // Each label is (s − 340) / 8 wide and each value is (s − 352) / 8 + 12 wide, which
            // works out to 10.5 pt wider than the label. With s = 540 that gives 25 pt and 35.5
            // pt.
            TabReport.SerialLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.SerialDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.ModelLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.ModelDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.UserLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.UserDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.TripLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.TripDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.FirstLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.FirstDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.LastLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.LastDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.ElapsedLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.ElapsedDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.TotalLabelText.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.TotalDataText.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.RangeLabelTextBox.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.RangeDataTextBox.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.AverageLabelTextBox.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.AverageDataTextBox.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.MKTLabelTextBox.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.MKTDataTextBox.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.StdDevLabelTextBox.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.StdDevDataTextBox.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            // The spacers use the same label/value formulas so the grouped rows line up with the
            // pairs above.
            TabReport.groupspacer1.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.groupspacer2.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.groupspacer3.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.groupspacer4.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);



            // Redraw the report in case dimensions have changed
            if (!firstload)
            {
                // After the first load, any change in width since the last call sets
                // reportneedsrefresh. On the first load the width is only recorded.
                if (previouswidth != s)
                    reportneedsrefresh = true;
                previouswidth = s;
            }
            else
                previouswidth = s;

            // Add some optional dynamic parameters to the report
            if (hasShifted || GraphOptions.Checked)       // the shift key was pressed
            {
                // When shift was held or GraphOptions is checked, the date and time fields are
                // made visible with empty label values. Their widths, and those of data list
                // columns 0 and 1, are then set to zero.
                TabReport.ListDateLabel.Value = "";
                TabReport.ListDateLabel.Visible = true;
                TabReport.ListDateText.Visible = true;

                TabReport.ListTimeLabel.Value = "";
                TabReport.ListTimeLabel.Visible = true;
                TabReport.ListTimeText.Visible = true;

                TabReport.DataListTable.Body.Columns[0].Width = Unit.Point(0);
                TabReport.DataListTable.Body.Columns[1].Width = Unit.Point(0);
                TabReport.ListDateLabel.Width = Unit.Point(0);
                TabReport.ListDateText.Width = Unit.Point(0);
                TabReport.ListTimeLabel.Width = Unit.Point(0);
                TabReport.ListTimeText.Width = Unit.Point(0);
            }
            // Should there be a restricted zoom on the chart?
            TabReport.ChartZoomEnabled = ChartRangeSelect.SelectedIndex == 0;



            // Two ways of deciding to display statistics
            if (statstable.Rows.Count < Tools.maxCondensedReport)
                TabReport.ShowAllStatistics = true;
            else
                TabReport.ShowAllStatistics = false;


            // ShowAllStatistics above is true only while statstable has fewer rows than
            // Tools.maxCondensedReport. This loop covers columns 6, 10, …, 34, eight in all. Each
            // is even, so each gets the same width as the logger table columns, and the width is
            // applied to both statistics tables.
            for (int col = 6; col < 36; col += 4)
            {
                TabReport.AllStatisticsTable.Body.Columns[col].Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
                TabReport.AllStatisticsTable.ColumnGroups[col].ReportItem.Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
                TabReport.ZoomStatisticsTable.Body.Columns[col].Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
                TabReport.ZoomStatisticsTable.ColumnGroups[col].ReportItem.Width = (s - Unit.Point(40)) / 6.0 + Unit.Point(col % 2 == 0 ? 4 : 0);
            }

            // The "1" and "2" range and average pairs reuse the label/value widths, so they align
            // with the main statistics block.
            TabReport.RangeLabelTextBox1.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.RangeDataTextBox1.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.AverageLabelTextBox1.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.AverageDataTextBox1.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.RangeLabelTextBox2.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.RangeDataTextBox2.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

            TabReport.AverageLabelTextBox2.Width = (s - Unit.Point(340)) / 8.0;
            TabReport.AverageDataTextBox2.Width = (s - Unit.Point(352)) / 8.0 + Unit.Point(12);

        }
    }
}
