/*
 * Chart zoom-out and reset for the Document, plus the choice of which report routine to show. Zoom
 * levels live on zoomstack as PanZoomObject entries holding X, primary-Y and secondary-Y view
 * bounds. ZoomOut adds an entry through ZoomStackPush, then ZoomOutStep pops the top entry and
 * zooms the three axes to the entry beneath it, or resets them when none is left. After that,
 * ZoomOut refreshes the chart range and the data grid.
 */
using System;
using System.Windows.Forms;
using Google.Apis.Download;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Upload;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        internal void ZoomOut(bool WheelZoom = false)
        {
            // When the stack holds 30 entries, a wheel zoom-out returns without any change unless
            // the range is DAILY_RANGE.
            if (zoomstack.Count == 30)
            {
                if (WheelZoom)
                {
                    if (GraphOptions.Range != CHART_RANGE.DAILY_RANGE)
                        return;
                }
            }
            // With at most one entry, a non-wheel zoom-out first switches the range to
            // DAILY_RANGE.
            if (zoomstack.Count <= 1)
            {
                if (!WheelZoom)
                    GraphOptions.Range = CHART_RANGE.DAILY_RANGE;
            }
            ZoomStackPush(new PanZoomObject());
            ZoomOutStep();
            // zoomout is true only while SetChartRange and FormatDataGrid run.
            zoomout = true;
            SetChartRange();
            FormatDataGrid(false, true);
            LoggerChartView.Focus();
            zoomout = false;
            // Setting mousedown to DateTime.MinValue clears any recorded press time.
            mousedown = DateTime.MinValue;
        }

        internal void ZoomReset()
        {
            // All three axes return to full view, and the stack is emptied to match.
            LoggerChartView.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            LoggerChartView.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            LoggerChartView.ChartAreas[0].AxisY2.ScaleView.ZoomReset();
            zoomstack.Clear();
            lastzoomx = double.MinValue;

            // Unlike ZoomOut, this leaves zoomout set to true.
            zoomout = true;
        }

        private void ZoomOutStep()
        {
            ChartArea CurrentChartArea = LoggerChartView.ChartAreas[0];
            // Example: with stack [A, B, C] (C on top), C is popped and the axes zoom to B, which
            // stays on the stack.
            if (zoomstack.Count > 1)
            {
                //restore last zoom position
                PanZoomObject zoomlast = zoomstack.Pop();

                PanZoomObject u = zoomstack.Peek();

                // Null entries are popped until a non-null one is on top.
                while (u == null)
                {
                    zoomstack.Pop();

                    u = zoomstack.Peek();
                }
                CurrentChartArea.AxisX.ScaleView.Zoom(u.Xstart, u.Xend);
                CurrentChartArea.AxisY.ScaleView.Zoom(u.YPrimaryStart, u.YPrimaryEnd);
                CurrentChartArea.AxisY2.ScaleView.Zoom(u.YSecondaryStart, u.YSecondaryEnd);

                return;
            }
            // A single entry is popped and the axes reset, so the stack ends empty.
            if (zoomstack.Count == 1)
            {
                //restore last zoom position
                PanZoomObject u = zoomstack.Pop();

                CurrentChartArea.AxisX.ScaleView.ZoomReset();
                CurrentChartArea.AxisY.ScaleView.ZoomReset();
                CurrentChartArea.AxisY2.ScaleView.ZoomReset();
            }
        }

        internal void DisplayReport(ref ReportViewer ReportView, bool NoResize = false, bool Print = false, bool NoPreview = false, Telerik.Reporting.ReportBook Reports = null)
        {
            // The branches are tested in order, and the first match picks the report routine.
            if (ProductInfo.SpecialProduct == SP_WILLOW_1_5)
            {
                DisplayProductReport(NoResize, ref ReportView, Print, NoPreview, Reports);
            }
            else if (ProductInfo.SpecialProduct == SP_BLUEBERRY_1 || ProductInfo.SpecialProduct == SP_BLUEBERRY_2)
            {
                // The Blueberry products use the QR/QC reports with EXPORTTYPE.PDF and an empty
                // string argument.
                DisplayQR_QC_Reports(ref ReportView, Print, "", EXPORTTYPE.PDF, NoPreview, Reports);
            }
            else if (ProductInfo.DeviceType == SP_IXDAVEL1 || ProductInfo.DeviceType == SP_IXDAVEL2 || ProductInfo.DeviceType == SP_IXDAVEL3)
            {
                DisplayProductReport(NoResize, ref ReportView, Print, NoPreview, Reports);
            }
            else if (ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.TEMP_8050) || LT2350.PlatformIs(ProductInfo.DeviceType))
            {
                DisplayProductReport(NoResize, ref ReportView, Print, NoPreview, Reports);
            }
            else
            {
                // Every branch except the Blueberry one calls DisplayProductReport with the same
                // arguments.
                DisplayProductReport(NoResize, ref ReportView, Print, NoPreview, Reports);
            }
        }
    }
}
