/*
 * Builds a Telerik report of the current product's logged readings with a snapshot of the logger
 * chart, then shows it in a viewer, prints it, or adds it to a report book. Later calls refresh
 * the report already held by the viewer instead of building a new one. The chart snapshot comes
 * from GetChartImage, which saves LoggerChartView to a bitmap in the roaming folder and reads it
 * back. GetStatsType writes statistics into a report according to the chart range selector.
 * ProductInfo, LoggerChartView, ReportLoaded and firstload are state shared across these calls.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using System.Xml;
using MainConfig = DraveFen.DorveLia.FormConfig.MainConfig;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Reports non-null means the new report is only appended to that book. Otherwise it is
        /// previewed in ReportView unless NoPreview is set, and it is printed only when NoPreview
        /// and Print are both set.
        /// </summary>
        private void DisplayProductReport(bool NoResize, ref Telerik.ReportViewer.WinForms.ReportViewer ReportView, bool Print, bool NoPreview, Telerik.Reporting.ReportBook Reports)
        {
                // With no product data, the method returns before capturing a chart image or
                // touching the viewer.
                if (clsConvertStats.DT2I(ProductInfo) == 0)
                    return;
                
                // The image is captured before the try, so a failure inside GetChartImage is not
                // handled by the catch below.
                Image ChartImage = GetChartImage(NoResize);
                try
                {
                    // A full build happens while ReportLoaded is false or the viewer has no
                    // source. ReportLoaded only becomes true on a previewed first load, so
                    // otherwise every call rebuilds the report.
                    if (!ReportLoaded || clsDataChannel.GetReportSource(ReportView) == null)
                    {
                        firstload = ConstantTable.GetEnumValue(31084) != 0;
                        if (!Print)
                        {
                            // Paper size and zoom apply only to on-screen viewing, so printing
                            // skips them.
                            clsPageSetup.SetPaperSize(ReportView, GetPageSetup().PaperKind);
                            ReportView.ZoomMode = (Telerik.ReportViewer.WinForms.ZoomMode)clsPageSetup.GetScaleMode(GetPageSetup().PaperKind);
                        }

                        ReportData RD = clsDataChannel.GetReportData(ProductInfo, ChartImage, null, SensorIndex);
                        clsDataChannel.SetReportDataDocumentScale(RD, DocumentScale);
                        DraveFen.SDK.DraveFenIO.ERROR_CODES iRes = LTHandle.GetSignatures(ref RD.Signatures);
                        SimpleReport r = new SimpleReport();

                        clsMake.SetReportDataToReport(r, RD);
                        clsDataChannel.SetCulture(r, InternalConstants.Culture);
                        r.DocumentName = DocumentName;
                        r.SignaturesRequired = clsConvertStats.SignaturesRequired(ProductInfo, ConstantTable.GetEnumValue(31088) != 0);

                        if (xmlreport != null)
                        {
                            // An index past the end of the receiver node's children yields null,
                            // which fails the CDATA test and leaves ReceiverNotes as it was. A
                            // missing receiver node throws and ends in the catch below.
                            XmlNode node = xmlreport.SelectSingleNode(LTV3.CReportNode.REPORTNODE_RECEIVER).ChildNodes[ConstantTable.GetEnumValue(31092)];
                            if (node is XmlCDataSection)
                            {
                                this.ReceiverNotes = ((XmlCDataSection)node).Value;
                            }
                        }

                        // The second argument is true only when not printing, so the report is
                        // formatted differently for screen and for print.
                        FormatReportDocument(r, !Print);

                        clsDataChannel.SetChartImage(r.LoggerChartImage, ChartImage);

                        #region kludge
                        // Check the bottom (time) axis is correct, and if not, re-readout
                        // from the product

                        UInt32 ReportStop = Convert.ToUInt32(
                                                    clsConvertStats.ConvertDataChannelToString(
                                                            clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval);

                        // Both stop values are the chart's largest x value, converted and divided
                        // by loginterval, giving a count of log intervals: for example 3600 / 60 =
                        // 60. A result outside UInt32 range makes Convert.ToUInt32 throw, which is
                        // caught below.
                        UInt32 ProductStop = Convert.ToUInt32(
                                                    clsConvertStats.ConvertDataChannelToString(
                                                            clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval);
                        // When the stops differ, readings between them are fetched again if either
                        // lies beyond the chart maximum. Otherwise only the product start is
                        // re-read.
                        if (ReportStop != ProductStop)
                        {
                            if (ReportStop > Convert.ToUInt32(clsConvertStats.ConvertDataChannelToString(clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval)
                             || ProductStop < Convert.ToUInt32(clsConvertStats.ConvertDataChannelToString(clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval))
                            {
                                iRes = LTHandle.ReadingsRetrieve(ref ProductInfo, clsGeneral.ChannelFileType(ProductInfo), ReportStop, ProductStop);
                            }
                            else
                            {
                                GetProductStart(ref ProductInfo);
                            }
                        }
                        #endregion

                        // Logged events are added after any re-read, so they reflect the refreshed
                        // ProductInfo.
                        GetLoggedEvents(r);
                        if (Reports != null)
                        {
                            clsDataChannel.Add(Reports.Reports, r);
                        }
                        else
                        {
                            // The report is wrapped in an instance source so it can go to the
                            // viewer or to the printer.
                            Telerik.Reporting.InstanceReportSource iSource = new Telerik.Reporting.InstanceReportSource();
                            clsDataChannel.SetReportSource(iSource, r);
                            if (!NoPreview)
                            {
                                clsDataChannel.SetReportSource(ReportView, iSource);
                                clsDataChannel.ProcessDocument(ReportView);
                                // The redraw handler is attached and ReportLoaded set only on a
                                // first load. That flag is what routes later calls to the refresh
                                // branch.
                                if (firstload)
                                {
                                    clsMakeReport.SetReportViewerReportRefreshedToTriggerRedraw(ReportView, new EventHandler(RedrawReport));
                                    ReportLoaded = true;
                                }
                            }
                            else
                            {
                                if (Print)
                                {
                                    // The print path uses the shared print document and the
                                    // configured report printer. No viewer is involved.
                                    clsMakeReport.PrintReport(AnalyzerMobileContainer.ReportPrintDocument, iSource, MainConfig.ReportPrinter);
                                }
                            }
                        }
                    }
                    else
                    {
                        #region refresh report
                        // Check the bottom (time) axis is correct, and if not, re-readout
                        // from the product

                        UInt32 ReportStop = Convert.ToUInt32(
                                                    clsConvertStats.ConvertDataChannelToString(
                                                            clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval);

                        // This uses the same stop check as the build path, applied before the
                        // existing report is updated.
                        UInt32 ProductStop = Convert.ToUInt32(
                                                    clsConvertStats.ConvertDataChannelToString(
                                                            clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval);
                        if (ReportStop != ProductStop)
                        {
                            if (ReportStop > Convert.ToUInt32(clsConvertStats.ConvertDataChannelToString(clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval)
                             || ProductStop < Convert.ToUInt32(clsConvertStats.ConvertDataChannelToString(clsMakeChart.GetChartMaximumXValue(LoggerChartView)) / loginterval))
                            {
                                LTHandle.ReadingsRetrieve(ref ProductInfo, clsGeneral.ChannelFileType(ProductInfo), ReportStop, ProductStop);
                            }
                            else
                            {
                                GetProductStart(ref ProductInfo);
                            }
                        }
                        // The existing report is reached through the viewer's source, which must
                        // be an InstanceReportSource holding a SimpleReport. Any other source
                        // makes the cast throw into the catch.
                        GetLoggedEvents((SimpleReport)((Telerik.Reporting.InstanceReportSource)clsDataChannel.GetReportSource(ReportView)).ReportDocument);
                        clsMake.UpdateChartImageFromProductInfo((SimpleReport)((Telerik.Reporting.InstanceReportSource)clsDataChannel.GetReportSource(ReportView)).ReportDocument, ChartImage);
                        ((SimpleReport)((Telerik.Reporting.InstanceReportSource)clsDataChannel.GetReportSource(ReportView)).ReportDocument).SignaturesRequired = clsConvertStats.SignaturesRequired(ProductInfo, ConstantTable.GetEnumValue(31136) != 0);
                        // Graph options are reapplied and the document is reprocessed so the
                        // viewer shows the updated events, image and signature flag.
                        clsMake.SetReportGraphOptions((SimpleReport)((Telerik.Reporting.InstanceReportSource)clsDataChannel.GetReportSource(ReportView)).ReportDocument, clsMakeChart.GetReportGraphOptions(GraphOptions));
                        clsDataChannel.ProcessDocument(ReportView);
                        #endregion
                    }
                }
                catch (Exception er)
                {
                    // The log line is a resource prefix, timestamp, ": ", the exception message
                    // and a CRLF. The error is written and not rethrown, so callers see a normal
                    // return.
                    string[] re = new string[5];
                    re[0] = StringResources.GetString(22279);
                    re[1] = DateTime.Now.ToString();
                    re[2] = ": ";
                    re[3] = er.Message;
                    re[4] = "\r\n";
                    ERRORS.Write(String.Concat(re));
                }
                finally
                {
                    // This clears only the local reference. The image itself is not disposed here.
                    ChartImage = null;
                }
        }

        /// <summary>
        /// Retval starts as a 1x1 bitmap, so a caller gets a non-null image even when every attempt
        /// fails.
        /// </summary>
        private Image GetChartImage(bool NoResize = false)
        {
            Image Retval = new Bitmap(1, 1);
            bool success = false, resizeredone = false;
            int TryCount = 0;

            // The title is forced black for the snapshot and restored to ChartLabelColor before
            // returning.
            LoggerChartView.Titles[ConstantTable.GetEnumValue(31184)].ForeColor = Color.Black;

            while (!success)
            {
                try
                {
                    int w = LoggerChartView.Width;
                    int h = LoggerChartView.Height;
                    // The width is reset to the height times a ratio chosen by product type. The
                    // original size saved in w and h is put back after the capture. Resizing
                    // happens only on the first attempt and only when NoResize is false.
                    if (!resizeredone && !NoResize)
                    {
                        if ((int)ProductInfo.ProductType == ConstantTable.GetEnumValue(31188))
                        {
                            LoggerChartView.Width = (int)(LoggerChartView.Height * ConstantTable.GetDoubleValue(31200));
                        }
                        else
                        {
                            LoggerChartView.Width = (int)(LoggerChartView.Height * ConstantTable.GetDoubleValue(31192));
                        }
                        LoggerChartView.Update();
                    }
                    // i takes only the value 24, so the progress bar advances by 4 once per pass.
                    for (int i = 24; i < 36; i+=12)
                    {
                        UpdateProgressBar(4);
                    }

                    int dodgyCount = 3;
                    string fn = "test.bmp";
                    // On a fresh attempt, the first successful save only sets resizeredone and the
                    // loop saves again; the second success ends it. Each failed save uses one of
                    // the three tries, so three failures also end the loop.
                    while (dodgyCount > 0)
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            try
                            {
                                clsMakeChart.SaveImage(this, LoggerChartView, "test.bmp");
                                if (!resizeredone)
                                { resizeredone = true; }
                                else
                                { dodgyCount = 0; }
                            }
                            catch
                            {
                                dodgyCount -= 1;
                                for (int i = 24; i < 36; i+=12)
                                {
                                    UpdateProgressBar(4);
                                }
                                LoggerChartView.Update();
                            }
                        }
                    }
                    try
                    {
                        // The bitmap is read through a stream and cloned, so the returned image
                        // does not depend on the stream that the using blocks close.
                        using (FileStream F = File.OpenRead(InternalConstants.RoamingPath + fn + StringResources.GetString(22345)))
                        {
                            using (Image FileImage = Image.FromStream(F))
                            {
                                Retval = (Image)FileImage.Clone();
                                success = true;
                            }
                        }
                    }
                    catch
                    {
                        // The fallback loads the plain file name without the resource suffix.
                        // Image.FromFile keeps that file open while the image lives.
                        Retval = Image.FromFile(InternalConstants.RoamingPath + "test.bmp");
                        success = true;
                    }
                    LoggerChartView.Width = w;
                    LoggerChartView.Height = h;
                    LoggerChartView.Update();
                }
                catch
                {
                    // Later attempts skip resizing. After the fourth failure (TryCount 4 > 3) the
                    // loop stops and whatever Retval holds is returned.
                    TryCount = TryCount + 1;
                    resizeredone = true;
                    if (TryCount > 3)
                    {
                        success = true;
                    }
                }
            }

            LoggerChartView.Titles[ConstantTable.GetEnumValue(31292)].ForeColor = InternalConstants.ChartLabelColor;
            return Retval;
        }

        /// <summary>
        /// Each selector index mapped here writes one statistics type into Report. An index
        /// matching none of the three leaves Report untouched.
        /// </summary>
        private void GetStatsType(SimpleReport Report)
        {
            if (ChartRangeSelect.SelectedIndex == 0)
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, (STATISTICS_TYPE)ConstantTable.GetEnumValue(31296), DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == ConstantTable.GetEnumValue(31300))
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, (STATISTICS_TYPE)ConstantTable.GetEnumValue(31304), DocumentScale);
            }
            if (ChartRangeSelect.SelectedIndex == ConstantTable.GetEnumValue(31308))
            {
                clsConvertStats.GetStatisticsTypeXmlNode(Report, ProductInfo, (STATISTICS_TYPE)ConstantTable.GetEnumValue(31312), DocumentScale);
            }
        }
    }
}
