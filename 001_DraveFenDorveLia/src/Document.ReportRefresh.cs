/*
 * Handles the report side of the document: it opens a notes window, chooses font sizes from the
 * paper size, and refreshes the report viewer on demand. RedrawReport and RefreshReport share the
 * reportneedsrefresh and firstload flags.
 */
using System;
using System.Windows.Forms;
using Telerik.Reporting.Drawing;
using Telerik.ReportViewer.WinForms;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
		private void OpenReportNotes()
		{
			try
			{
				ReportNotes receiverNotes = new ReportNotes(ReceiverNotes);
				receiverNotes.Owner = this;
				receiverNotes.StartPosition = FormStartPosition.CenterParent;
				receiverNotes.Show();
			}
			catch (Exception ex)
			{
				// Failures are written to the error log with a timestamp and not rethrown.
				DateTime dateTime = DateTime.Now;
				MainForm.WriteErrorLog(dateTime.ToString() + "DorveLia.document.openreportnotes," + ex.Message);
			}
		}

		private void ReportAdjustFont(SimpleReport Report)
		{
			Unit unit;
			SizeU sizeU = Report.PageSettings.PaperSize;
			unit = sizeU.Width;
			// In landscape the paper height is used instead of the width.
			if (Report.PageSettings.Landscape)
			{
				sizeU = Report.PageSettings.PaperSize;
				unit = sizeU.Height;
			}
			contentsize = 18;
			headersize = 32;
			// The checks run from widest to narrowest, so the last match wins. For example, 8.5
			// inch paper matches both 12 and 10 but not 8, giving 10 and 22.
			if (unit < Unit.Inch(12))
			{
				contentsize = 12;
				headersize = 24;
			}
			if (unit < Unit.Inch(10))
			{
				contentsize = 10;
				headersize = 22;
			}
			if (unit < Unit.Inch(8))
			{
				contentsize = 8;
				headersize = 16;
			}
		}

		private void RedrawReport(object Sender, EventArgs e)
		{
			ReportViewer reportViewer;
			// A refresh happens only when one is pending, the first load is over, and the viewer
			// is interactive. The flag is cleared so later events skip the refresh.
			if (reportneedsrefresh)
			{
				if (!firstload)
				{
					reportViewer = (ReportViewer)Sender;
					if (reportViewer.ViewMode == ViewMode.Interactive)
					{
						reportneedsrefresh = false;
						reportViewer.RefreshReport();
					}
				}
			}
			// Until ReportLoaded is true, firstload stays set and blocks any refresh.
			if (ReportLoaded)
			{
				firstload = false;
			}
		}

		internal void RefreshReport()
		{
			// Clearing the flag stops RedrawReport from refreshing a second time.
			reportneedsrefresh = false;
			LoggerReportView.RefreshReport();
		}

		internal void RefreshReportSettings(SimpleReport TabReport)
		{
			TabReport.ReportTemplateChanged();
		}
	}
}
