/*
 * Handlers for report-viewer option changes recast the viewer's report document, recompute font
 * sizes from the paper edge, request product statistics for the selected chart range and update
 * report status from LoggerReportView. Font sizes are kept in the shared contentsize and
 * headersize fields rather than applied to the report here.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    public partial class Document
    {


      /// <summary>
      /// Steps run in order: fonts and parameters are set before statistics are requested, and the
      /// viewer refreshes before status is read back from LoggerReportView.
      /// </summary>
      internal void IS0TagReportOptionsChange(object Sender, CancelEventArgs e)
      {
        iS0TagReport Report = (iS0TagReport)((InstanceReportSource)((Telerik.ReportViewer.WinForms.ReportViewer)Sender).ReportSource).ReportDocument;

        ReportAdjustFont(Report);
        Program.SetReportParameters(Report);
        GetStatsType(Report);
        LoggerReportView.RefreshReport();
        Program.SetReportStatus((iS0TagReport)((InstanceReportSource)LoggerReportView.ReportSource).ReportDocument);
      }

      /// <summary>
      /// Only indexes 0, 4 and 5 request statistics; any other selection leaves the report's
      /// statistics unchanged.
      /// </summary>
      private void GetStatsType(USBMultiReport Report)
      {
        if (ChartRangeSelect.SelectedIndex == 0) // DAY
          Report.ProductStats(ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.USB_DAY_RANGE, DocumentScale);
        if (ChartRangeSelect.SelectedIndex == 4) // CUSTOM
          Report.ProductStats(ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.CUSTOM, DocumentScale);
        if (ChartRangeSelect.SelectedIndex == 5) // ALL
          Report.ProductStats(ProductInfo, DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.ALL, DocumentScale);
      }

      internal void MultiReportOptionsChange(object Sender, CancelEventArgs e)
      {
        USBMultiReport Report = (USBMultiReport)((InstanceReportSource)((Telerik.ReportViewer.WinForms.ReportViewer)Sender).ReportSource).ReportDocument;
        ReportAdjustFont(Report);
        GetStatsType(Report);
        Program.SetReportStatus((USBMultiReport)((InstanceReportSource)LoggerReportView.ReportSource).ReportDocument);
      }

      /// <summary>
      /// Measures the paper width, or its height when landscape, and each smaller threshold
      /// overrides the last; a 15 cm edge gives 7/8, then 4/5, and stays there since it is not
      /// under 14 cm.
      /// </summary>
      private void ReportAdjustFont(USBMultiReport Report)
      {
        Unit u;
        SizeU punits = Report.PageSettings.PaperSize;
        u = punits.Width;

        if (Report.PageSettings.Landscape)
        {
          punits = Report.PageSettings.PaperSize;
          u = punits.Height;
        }

        contentsize = 8;
        headersize = 9;

        if( u <= Unit.Cm(20.0))
        {
          contentsize = 7;
          headersize = 8;
        }
        if (u < Unit.Cm(18.0))
        {
          contentsize = 4;
          headersize = 5;
        }
        if (u < Unit.Cm(14.0))
        {
          contentsize = 3;
          headersize = 4;
        }
      }
    }
}
