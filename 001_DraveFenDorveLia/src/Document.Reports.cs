/*
 * Builds an iS0Tag report from the day summary, the day chart image and, for newer package
 * revisions, the logger chart image, then shows it, prints it or adds it to a report book. The
 * first time, or when the viewer has no report source, it creates new report data and a new report
 * object and fills them. Later calls take the report back from the viewer's InstanceReportSource
 * and only refresh its charts, subtitle and graph options. Both paths turn the logger chart's
 * visible X range into interval indices and use them to choose between loading events for that
 * range and refilling values. Any exception is caught, written to the error log and not rethrown.
 */
using System;
using System.IO;
using System.Xml;
using Telerik.ReportViewer.WinForms;
using Telerik.Reporting;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        void DisplayiS0TagReport(bool NoResize, ref ReportViewer ReportView, bool Print, bool NoPreview = false, ReportBook Reports = null)
        {
            // The day chart must be drawn before its image can be captured below.
            if (!dayrendered)
            {
                DrawDayChart();
            }
            // There is nothing to report without a day summary, so the method returns with no
            // report built.
            if (IsoTagDaySummary == null)
            {
                return;
            }
            if (Convert.ToDouble((uint)ProductInfo.DeviceType) < Singletons.IntTable.GetDouble(9792))
            {
                //Only for IsoTag
                return;
            }
            // The substituted legend text is in place only around the GetDayChartImage call, and
            // the saved text is written back right after it.
            string SavedLegend = DayChartView.Series[Singletons.IntTable.GetEnumValue(9800)].LegendText;
            DayChartView.Series[Singletons.IntTable.GetEnumValue(9804)].LegendText = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(22190));
            System.Drawing.Image i = GetDayChartImage(NoResize);
            System.Drawing.Image i2 = null;
            DayChartView.Series[Singletons.IntTable.GetEnumValue(9808)].LegendText = SavedLegend;
            // At or below this revision i2 stays null, and that null reaches ReportData and
            // Change_LogIntervalChart.
            if (ProductInfo.PackageRevision > (uint)Singletons.IntTable.GetEnumValue(9812))
            {
                i2 = GetChartImage(NoResize);
            }
            try
            {
                // The report is rebuilt if it was never marked loaded or if the viewer has lost
                // its source, even when ReportLoaded is true.
                if (!ReportLoaded || ReportView.ReportSource == null)
                {
                    firstload = Singletons.IntTable.GetEnumValue(9816) != 0;
                    // Zoom settings only matter for on-screen viewing, so they are skipped when
                    // printing.
                    if (!Print)
                    {
                        ReportView.ZoomPercent = UserProfile.Instance.PageSetup.ReportZoomPercent;
                        ReportView.ZoomMode = (ZoomMode)UserProfile.Instance.PageSetup.ReportDefaultZoom;
                    }
                    ReportData ReportDat = new ReportData(ProductInfo, IsoTagDaySummary, i2, null);
                    ReportDat.DocumentScale = DocumentScale;
                    LTHandle.GetSignatures(ref ReportDat.Signatures);
                    iS0TagReport Rep = new iS0TagReport();
                    Rep.SetReportData(ReportDat);
                    Rep.ChangeCulture(InternalConstants.Culture);
                    Rep.Change_Title(GetReportTitle(DocumentName));
                    Rep.Change_ReportSubTitle(GetReportSubTitle(ProductInfo, Singletons.IntTable.GetEnumValue(9820) != 0));

                    Rep.PathTextBox.Value = string.Format(InternalConstants.ResM.GetString(Singletons.StringTable.GetString(22211)), Singletons.StringTable.GetString(20030), Path.GetFileName(GetValidFileName(DocumentName)));

                    XmlNode notenode;
                    // ReceiverNotes is replaced only when the chosen child node is a CDATA
                    // section. Any other node type leaves the earlier value in place.
                    if (xmlreport != null)
                    {
                        notenode = xmlreport.SelectSingleNode(Singletons.StringTable.GetString(22252)).ChildNodes[Singletons.IntTable.GetEnumValue(9824)];
                        if (notenode is XmlCDataSection)
                        {
                            ReceiverNotes = ((XmlCDataSection)notenode).Value;
                        }
                    }
                    Rep.Change_TimeChart(i);
                    Rep.Change_LogIntervalChart(i2);
                    PopulateDayChart(Rep);
                    uint FirstInterval, LastInterval;
                    // The casts to uint truncate. For example, a view minimum of 3600 with a
                    // loginterval of 600 gives interval 6, and 3900 also gives 6.
                    FirstInterval = (uint)(LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9828)].AxisX.ScaleView.ViewMinimum / loginterval);
                    LastInterval = (uint)(LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9832)].AxisX.ScaleView.ViewMaximum / loginterval);
                    // When both ends fall in the same interval, neither events nor values are
                    // reloaded.
                    if (FirstInterval != LastInterval)
                    {
                        // A view narrower than the full axis on either side loads events for just
                        // the visible intervals. A view covering the whole axis refills the values
                        // instead.
                        if (FirstInterval > LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9836)].AxisX.Minimum / loginterval || LastInterval < LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9840)].AxisX.Maximum / loginterval)
                        {
                            LTHandle.LoadEvents(ref ProductInfo, UserProfile.Instance.StatisticsOptions, FirstInterval, LastInterval);
                        }
                        else
                        {
                            FillIS0Values(ref ProductInfo);
                        }
                    }
                    PopulateWeeksChart(Rep);
                    // When a report book is supplied, the report is only collected into it, and
                    // the viewer and printer are not touched.
                    if (Reports != null)
                    {
                        Reports.Reports.Add(Rep);
                    }
                    else
                    {
                        InstanceReportSource ReportSrc = new InstanceReportSource();
                        ReportSrc.ReportDocument = Rep;
                        if (NoPreview)
                        {
                            // This prints straight from the report source without a viewer.
                            new Telerik.Reporting.Processing.ReportProcessor().PrintReport(ReportSrc, null);
                        }
                        else
                        {
                            ReportView.ReportSource = ReportSrc;
                            ReportView.RefreshReport();
                            // The Resize handler and ReportLoaded are set only when firstload came
                            // out true. Otherwise the next call takes the rebuild path again.
                            if (firstload)
                            {
                                LoggerReportView.Resize += new EventHandler(RedrawReport);
                                ReportLoaded = Singletons.IntTable.GetEnumValue(9868) != 0;
                            }
                        }
                    }
                }
                else
                {
                    uint FirstInterval, LastInterval;
                    FirstInterval = (uint)(LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9872)].AxisX.ScaleView.ViewMinimum / loginterval);
                    LastInterval = (uint)(LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9876)].AxisX.ScaleView.ViewMaximum / loginterval);
                    if (FirstInterval != LastInterval)
                    {
                        if (FirstInterval > LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9880)].AxisX.Minimum / loginterval || LastInterval < LoggerChartView.ChartAreas[Singletons.IntTable.GetEnumValue(9884)].AxisX.Maximum / loginterval)
                        {
                            ERROR_CODES ec = LTHandle.LoadEvents(ref ProductInfo, UserProfile.Instance.StatisticsOptions, FirstInterval, LastInterval);
                        }
                        else
                        {
                            FillIS0Values(ref ProductInfo);
                        }
                    }
                    // This cast expects the viewer's source to be an InstanceReportSource holding
                    // an iS0TagReport. Anything else throws and ends in the catch below.
                    iS0TagReport Rep = (iS0TagReport)((InstanceReportSource)ReportView.ReportSource).ReportDocument;
                    PopulateWeeksChart(Rep);
                    Rep.Change_LogIntervalChart(i2);
                    Rep.Change_TimeChart(i);
                    Rep.Change_ReportSubTitle(GetReportSubTitle(ProductInfo, Singletons.IntTable.GetEnumValue(9888) != 0));
                    // Only this refresh path passes the current graph options into the report.
                    Rep.Change_GraphOptions(GraphOptions.ToString());
                    ReportView.RefreshReport();
                }
                return;
            }
            catch (Exception ex)
            {
                // The log entry is built from fixed strings, the current time and the exception
                // message, joined with no separator.
                string[] Msg = new string[Singletons.IntTable.GetEnumValue(9892)];
                Msg[Singletons.IntTable.GetEnumValue(9896)] = Singletons.StringTable.GetString(22279);
                Msg[Singletons.IntTable.GetEnumValue(9900)] = DateTime.Now.ToString();
                Msg[Singletons.IntTable.GetEnumValue(9904)] = Singletons.StringTable.GetString(4113);
                Msg[Singletons.IntTable.GetEnumValue(9908)] = ex.Message;
                Msg[Singletons.IntTable.GetEnumValue(9912)] = Singletons.StringTable.GetString(4178);
                MainForm.WriteErrorLog(string.Concat(Msg));
            }
        }
    }
}
