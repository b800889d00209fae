/*
 * Lays out and fills a document window once it is first shown. It places the chart range selector,
 * adds the tab page that fits the file type, product and alarm indicator, and sets certificate and
 * zoom control visibility. When autosave is on it writes a PDF and queues it for e-mail or FTP
 * upload. Finally it applies any pending zoom state, clearing the one-shot flags zoomedmarks and
 * zoomedload so the work is not repeated.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        private void FormShown(object Sender, System.EventArgs e)
        {
            // Tracks the rightmost pixel edge reached by any page header item; it stays 0 when the
            // header has no items.
            int i1 = 0;

            /* set chart selection box next to button bar */

            for (int i2 = 0; i2 < DocumentView.PageViewElement.PageHeaderElement.Items.Count; i2 += 1)
            {
                // Each item's edge is its X location plus its desired width and both horizontal
                // margins, e.g. X 10, width 80, margins 2 and 3 give 95.
                int w = (int)DocumentView.PageViewElement.PageHeaderElement.Items[i2].DesiredSize.Width + DocumentView.PageViewElement.PageHeaderElement.Items[i2].Margin.Right + DocumentView.PageViewElement.PageHeaderElement.Items[i2].Margin.Left;
                int ix = DocumentView.PageViewElement.PageHeaderElement.Items[i2].Location.X;

                if (ix + w > i1)
                    i1 = ix + w;
            }

            // The 5 and 22 pixel offsets are scaled by ScaleValue and truncated, e.g. scale 1.5
            // and edge 95 give X 102 and Y Height - 33.
            ChartRangeSelect.Location = new Point(i1 + (int)(5 * MainForm.ScaleValue), this.Height - (int)(22 * MainForm.ScaleValue));


            /* prepare day time text for display */

            if (ProductInfo == DraveFen.SDK.DraveFenIO.ProductInfo.SingleUseRecorder)
            {
                // Only a SingleUseRecorder gets the day chart page, and it is added before any
                // page the branches below add.
                DocumentView.Pages.Add(DocumentDayChart);
            }


            /* non-success alarm indicator */

            if (!Indicator)
            {
                /* calibration certificate, show certificate otherwise show graphs */

                if (Globals.FileType == 1)
                {
                    // File type 1 shows the data page, file type 3 shows the summary, and type 2
                    // shows the report only for RFLGR types T1 or T2; every other case falls
                    // through to the chart branch.
                    DocumentView.Pages.Add(DocumentData);
                    SelectedTab = SELECTEDTAB.DATA;
                } else if (Globals.FileType == 2 && (InternalConstants.RFLGRType == InternalConstants.RFLGR.T1 || InternalConstants.RFLGRType == InternalConstants.RFLGR.T2))
                {
                    DocumentView.Pages.Add(DocumentReport);

                    // The report viewer is passed by ref together with the MKT, OGTT, freeze
                    // warning and PDF/A settings before the report tab is selected.
                    MainForm.SetAsposeLicense(this, ref LoggerReportView, Globals.UseMKT, Globals.UseOGTT, Globals.UseFreezeWarning, ThePreferences.PDFAFormat);

                    SelectedTab = SELECTEDTAB.REPORT;
                } else if (Globals.FileType == 3)
                {
                    DocumentView.Pages.Add(DocumentSummary);
                    new SetupDocument().PrepareSummaryInformation(this);
                    SelectedTab = SELECTEDTAB.SUMMARY;
                } else
                {
                    // The chart branch always hooks the mouse enter and leave handlers, but adds
                    // the chart page and sets chartrefresh only for a SingleUseLogger.
                    LoggerChartView.MouseEnter += ChartControl_MouseEnter;
                    LoggerChartView.MouseLeave += ChartControl_MouseLeave;

                    if (ProductInfo == DraveFen.SDK.DraveFenIO.ProductInfo.SingleUseLogger)
                    {
                        chartrefresh = true;
                        DocumentView.Pages.Add(DocumentChart);
                    }

                    SelectedTab = SELECTEDTAB.CHART;
                }


                /* show / hide icons */

                ShowCertificate.Visible = Functions.GetCalCertButtonEnabled( ProductInfo );

                // With DRAVEFEN branding the help icon inverts its current visibility on each call,
                // apart from the certificate icon; other brandings show the help icon only when no
                // certificate is available.
                if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
                {
                    /* alternate between traceable calibration certificate and calibration help */

                    ShowCertificate.Enabled = (ShowCertificate.Visible) ? true : false;
                    ShowCertificate.Visible = (ShowCertificate.Visible) ? true : false;
                    // Enabled is computed from the old CalCertHelp visibility before Visible is
                    // flipped, so after both lines Enabled matches the new visibility.
                    CalCertHelp.Enabled = (!CalCertHelp.Visible) ? true : false;
                    CalCertHelp.Visible = (!CalCertHelp.Visible) ? true : false;

                } else
                    CalCertHelp.Visible = ShowCertificate.Visible ? false : true;

                // The tooltip text comes from the resource key CAL_CT whichever branding branch
                // ran.
                DocTTControl.SetToolTip( CalCertHelp, InternalConstants.ResM.GetString("CAL_CT") );

            } else
            {
                /* alarm indicator used, report is all we show */

                MainForm.SetAsposeLicense(this, ref LoggerReportView, Globals.UseMKT, Globals.UseOGTT, Globals.UseFreezeWarning, ThePreferences.PDFAFormat);
                // With the alarm indicator set, no page is added here, the report tab is selected,
                // and both certificate icons are made visible.
                SelectedTab = SELECTEDTAB.REPORT;
                ShowCertificate.Visible = true;
                CalCertHelp.Visible = true;
            }


            /* hide visible controls */

            if (!legendinspect)
            {
                // The three zoom buttons follow Globals.ShowChart unless legendinspect is set, in
                // which case they keep their current visibility.
                ChartControlZoomMarks.Visible = (Globals.ShowChart) ? true : false;
                ChartControlZoomNext.Visible = (Globals.ShowChart) ? true : false;
                ChartControlZoomPrevious.Visible = (Globals.ShowChart) ? true : false;
            }


            /* draw and display time axis if required */

            new Document_DatumTools().PrepareDateTimeAxisLabels((DocumentView.SelectedPage == DocumentChart) ? RealTime : DayRealTime);


            /* range select and visible toggle */

            if (!Indicator && ProductInfo != DraveFen.SDK.DraveFenIO.ProductInfo.SingleUseLogger)
            {
                 // The range selector is shown only when there is no alarm indicator and the
                 // product is not a SingleUseLogger; otherwise its visibility is left as it was.
                 ChartRangeSelect.Visible = (Globals.ShowChart) ? true : false;
            }

            ChartRangeSelect.Update();
            ChartControlsToggle.Update();


            /* do automatic save if selected */

            if (autosavepdf)
            {
                // The autosave target is an autosave subfolder beside the document, and the
                // fallback is the data path, both named after the document with a .pdf extension.
                string autosavefile = Path.Combine(Path.GetDirectoryName(DocumentName), "autosave/", Path.GetFileNameWithoutExtension(DocumentName) + ".pdf");
                string autosavefile2 = Path.Combine(InternalConstants.DataPath, Path.GetFileNameWithoutExtension(DocumentName) + ".pdf");
                bool RESULT = false;

                MainForm.LogBook_SaveChartReport(this, Path.GetFileNameWithoutExtension(DocumentName) + ".pdf");

                // The first attempt targets the autosave path when no directory of that name
                // exists or demo mode is on. If it is skipped or returns false, the PDF is written
                // to the data path and then copied to the autosave path.
                if (!Directory.Exists(autosavefile) || Globals.UseDemo)
                {
                    RESULT = MainForm.LogBook_ReportViewPreviewControl(this, autosavefile);
                }

                if (!RESULT)
                {
                    RESULT = MainForm.LogBook_ReportViewPreviewControl(this, autosavefile2);
                    if (RESULT)
                    {
                        try
                        {
                            // File.Copy does not overwrite, so it throws when the autosave file
                            // already exists, and the catch drops that and any other copy error.
                            File.Copy(autosavefile2, autosavefile);
                        } catch
                        {
                            /* don't sweat it on fail */
                        }
                    }
                }

                if (Globals.ThisAutomation.Automation)
                {
                    if (ThePreferences.Automation.AutoEmail)
                    {
                        string logname = new Document_DownloadTools().BuildFileName(ProductInfo, ThePreferences.Automation.AutoFileDateStamp, SensorIndex);
                        // The e-mail attachment is the autosave PDF saved above.
                        MainForm.Files2Email.Add(autosavefile);
                    }
                }

                if (Globals.ThisAutomation.Automation)
                {
                    if (ThePreferences.Automation.AutoFTP)
                    {
                        MainForm.Files2Upload.Add(autosavefile);
                    }
                }

                // The same call is repeated with an empty name after saving and queueing,
                // following the earlier call that gave the PDF name.
                MainForm.LogBook_SaveChartReport(this, "");
            }


            /* tool tips for data */

            if (ProductInfo == DraveFen.SDK.DraveFenIO.ProductInfo.DataPod)
                DayChartView.GetToolTipText += ToolTipText2;


            /* toggle between zoom modes */

            if (zoomedmarks)
            {
                // A zoom by marks is skipped when a data-zoom load is pending; in both cases
                // zoomedmarks is cleared afterwards.
                if (!zoomedload)
                {
                    bool res2 = false;

                    // The zoom routine is picked from the file type and Globals.SelectedTab, not
                    // the instance SelectedTab set above; with no match res2 stays false.
                    if (Globals.FileType == 0)
                    {
                        res2 = new Document_ChartTools().ZoomChart2(this, false);
                    } else if (Globals.FileType == 1)
                    {
                        res2 = new Document_DataTools().ZoomData2(this);
                    } else if (Globals.FileType == 2 && Globals.SelectedTab == SELECTEDTAB.REPORT)
                    {
                        res2 = new Document_ReportTools().ZoomReport2(this, false);
                    } else if (Globals.FileType == 2 && Globals.SelectedTab == SELECTEDTAB.CHART)
                    {
                        res2 = new Document_ReportTools().ZoomChart2(this, false, false);
                    } else if (Globals.FileType == 2 && Globals.SelectedTab == SELECTEDTAB.DAYCHART)
                    {
                        res2 = new Document_ReportTools().ZoomDayChart2(this, false, false);
                    }

                    if (res2)
                    {
                        // After a successful zoom, direct labels and the title are rebuilt from
                        // the channel-1 chart area's X axis font, angle and colours, and
                        // labelchange is set.
                        ChartArea chart2 = LoggerChartView.ChartAreas[LOGTAGCHANNELS_CH1];

                        new AnalyzerElements.DirectLabel().ConstructLabel(this, chart2.AxisX.LabelStyle.Angle, chart2.AxisX.LabelStyle.Font.Name, chart2.AxisX.LabelStyle.Font.Size, chart2.AxisX.LabelStyle.ForeColor);
                        new AnalyzerElements.DirectLabel().ConstructTitle(this, chart2.AxisX.TitleFont.Name, chart2.AxisX.TitleFont.Size, chart2.AxisX.TitleForeColor);

                        labelchange = true;

                        new Document_ReportTools().ReprepareDirectLabelOptions(this, false);
                        new Document_ReportTools().ShowBaseLabel(this, false);
                    }

                }

                zoomedmarks = false;
            }


            /* chart by data zoom loaded */

            if (zoomedload)
            {
                // A pending data-zoom load only shows the base label, then clears its flag.
                new Document_ReportTools().ShowBaseLabel(this, false);

                zoomedload = false;
            }
        }
    }
}
