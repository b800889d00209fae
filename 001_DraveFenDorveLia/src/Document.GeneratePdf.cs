/*
 * Exports the open document as a report file at the path given to GeneratePDF, choosing a
 * generator by product type and subtype. Counter, three-variable and Series 2 products are handed
 * whole to LTAnalyzer_App generators, and their result is returned. Every other product gets a
 * FullReport built here from page settings, chart image, readings, signatures, optional statistics
 * and Trid day summaries, and a sponsor logo. That report is written through SavePDF. The fields
 * papersize, height and width are set first because the report's page size is read from them
 * later.
 */
#region Imports

using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;



#endregion


namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        #region PDF report generation

        /// <summary>
        /// Returns true only after SavePDF finishes; an exception in the FullReport path is shown
        /// in a message box and the method returns false.
        /// </summary>
        internal override bool GeneratePDF(string FileName)
        {
            Cursor = Cursors.WaitCursor;


            #region Initialise PDF properties


            // The UI culture comes from InternalConstants.Culture and the formatting culture from
            // WindowsCulture, so numbers and dates in the report follow the latter.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture   = InternalConstants.WindowsCulture;


            // The stored setting is cast to PAPERSIZE; the resulting width and height become the
            // FullReport page size.
            papersize = PaperSizeHelper.GetPaperSize((PAPERSIZE)Properties.Settings.Default.ExportImport.PDFPaperSize);

            height = new Unit(papersize.Height);
            width  = new Unit(papersize.Width);


            // The output keeps the directory and base name but always takes the PDF extension
            // constant. For C:\out\log.txt the pieces are C:\out, the separator constant, log and
            // that extension.
            string ExportFileName = String.Concat(Path.GetDirectoryName(FileName), InternalConstants.PathSeparator, Path.GetFileNameWithoutExtension(FileName), InternalConstants.PdfFileExt);


            #endregion


            #region Generate Two Variable Report


            // The order of these checks matters: a product matching an earlier branch never
            // reaches the later ones or the FullReport path.
            if (ProductInfo.ProductType == PRODUCT_TYPE.THERMO3_COUNTER || ProductInfo.ProductType == PRODUCT_TYPE.EMD_COUNTER)
            {
                return DraveFen.LTAnalyzer.LTAnalyzer_App.GenerateReport2Var(this, ref LoggerReportView, Properties.Settings.Default.ExportImport.UseWaterMarkForDemo != 0, FileName, (EXPORTTYPE)Properties.Settings.Default.PDFExportFormat, Properties.Settings.Default.ExportImport.UseHTMLWithAlternates != 0, LTAnalyzer.Properties.Resources.ALT_5);
            }


            #endregion


            #region Generate Three Variable Report


            if (ProductInfo.ProductType == PRODUCT_TYPE.THERMO3_IAQ)
            {
                return DraveFen.LTAnalyzer.LTAnalyzer_App.GenerateReport3Var(this, FileName, (EXPORTTYPE)Properties.Settings.Default.PDFExportFormat);
            }


            #endregion


            #region Generate Series 2 Reports


            if (LTAnalyzer.LTAnalyzer_App.IsSeries2Product(ProductInfo.ProductSubType))
            {
                // These four Series 2 subtypes get the Series 2 layout; any other Series 2 subtype
                // falls through to the four-variable report for the current SensorIndex.
                if (ProductInfo.ProductSubType == LTProductSubType.EMD_SERIES_2_THERMO4 || (ProductInfo.ProductSubType == LTProductSubType.EMD_SERIES_2_THERMO2 || ProductInfo.ProductSubType == LTProductSubType.EMD_SERIES_2_EXT_THERMO2 || ProductInfo.ProductSubType == LTProductSubType.EMD_SERIES_2_TEMPERATURE_HUMIDITY))
                {
                    return DraveFen.LTAnalyzer.LTAnalyzer_App.GenerateSeries2Report(this, FileName, (EXPORTTYPE)Properties.Settings.Default.PDFExportFormat);
                }

                return DraveFen.LTAnalyzer.LTAnalyzer_App.GenerateReport4Var(this, FileName, (EXPORTTYPE)Properties.Settings.Default.PDFExportFormat, SensorIndex);
            }


            #endregion


            #region Special FullReport


            // The chart image is loaded before the try block, so the finally clause can clear it
            // on both the success and the failure path.
            Image chartimage = DraveFen.LTAnalyzer.LTAnalyzer_App.LoadReportChartImage(this, Properties.Settings.Default.ExportImport.ExportChartMaximised != 0);

            // The first chart legend is switched on before the report is assembled.
            LoggerChartView.Legends[0].Enabled = true;


            try
            {
                #region FullReport



                FullReport report = new FullReport();


                // The PaperKind is looked up again from the same setting, so it matches the size
                // set on the next line.
                report.PageSettings.PaperKind  = PaperSizeHelper.GetPaperSize((PAPERSIZE)Properties.Settings.Default.ExportImport.PDFPaperSize).Kind;
                report.PageSettings.PaperSize  = new SizeU(width, height);
                report.PageSettings.Landscape  = Properties.Settings.Default.ExportImport.ExportRotated;


                report.Culture = InternalConstants.Culture;


                report.DocumentName = Path.GetFileNameWithoutExtension(DocumentName);


                LTAnalyzer.LTAnalyzer_App.GetFileGuidPassword(this, LTAnalyzer.LTAnalyzer_App.GetCurrentTimeText(LTAnalyzer.LTAnalyzer_App.GetCurrentTimeText(report.SourceTextBox.Value, report.PathTextBox.Value), report.CurrentTimeTextBox.Value), report.ListIndexLabel.Value, report.ListIndexText.Value);


                // The readings and summary text are collected for the selected chart range; the
                // settings flags choose log-range focus, remote communication statistics and
                // whether units are always shown.
                ReportData reportdata = new ReportData(ProductInfo, chartimage, LTAnalyzer.LTAnalyzer_App.GetDocumentPropertiesAndTemperatureHumidity(this, ChartRangeSelect.SelectedIndex, Properties.Settings.Default.ExportImport.FocusChartLogRange != 0, Properties.Settings.Default.ExportImport.SummaryShowRemoteCommStats != 0, Properties.Settings.Default.ExportImport.AlwaysShowReadingUnits != 0), SensorIndex);

                reportdata.DocumentScale = DocumentScale;


                // The grid layout comes from the document's columns and rows fields.
                reportdata.ColumnCount = columns;
                reportdata.RowCount    = rows;


                // Signatures are filled in place through the ref argument, into the ReportData
                // instance.
                DraveFen.LTAnalyzer.LTAnalyzer_App.LoadReportSignatures(LTHandle, ref reportdata.Signatures);


                // LoadDocumentProperties runs before the statistics table is generated, so the
                // table is built from freshly loaded properties.
                if (Properties.Settings.Default.ExportImport.ExportStatisticsGrid)
                {
                    LTAnalyzer.LTAnalyzer_App.LoadDocumentProperties(this);
                    reportdata.Statistics = DataGridExport.GenerateStatisticsDataTable(this, LoggerStatisticsGrid, Properties.Settings.Default.ExportImport.DisplayAlarmDurations != 0);
                }


                // Trid day summaries are added only when all three hold: the setting is on,
                // TridVersion is above Globals.NULL, and IsTridProduct accepts the product.
                if (Properties.Settings.Default.ExportImport.ExportEvenLogPoints)
                {
                    if (ProductInfo.TridVersion > (uint)Globals.NULL)
                    {
                        if (LTAnalyzer.LTAnalyzer_App.IsTridProduct(ProductInfo))
                        {
                            reportdata.SetTridDaySummaries(LTAnalyzer.LTAnalyzer_App.GetReportDecodedData(this, Properties.Settings.Default.ExportImport.OverrideTridDaySuics != 0), TridDaySummary);
                        }
                    }
                }


                // The data source is attached before the layout choices below, which decide which
                // sections render it.
                report.DataSource = reportdata;


                // A header logo needs all three conditions: the functionality check passes, the
                // subtype is MAC-based, and either sponsor-logo setting is on. In every other case
                // the logo goes in the footer.
                if (Document_App.CheckAppFunctionality(ProductInfo.ProductType, ProductInfo.ProductSubType) && IsMacBasedProduct(ProductInfo.ProductSubType) && (Properties.Settings.Default.ShowSponsorLogoInHeader || Properties.Settings.Default.ShowSponsorLogoOnly))
                {
                    report.HeaderSponsorLogo = LTAnalyzer.LTAnalyzer_App.LoadReportSponsorLogo(ProductInfo, Properties.Settings.Default.ExportImport.UseReportSponsorLogo != 0);
                }
                else
                {
                    report.FooterSponsorLogo = LTAnalyzer.LTAnalyzer_App.LoadReportSponsorLogo(ProductInfo, Properties.Settings.Default.ExportImport.UseReportSponsorLogo != 0);
                }


                report.ReadingsScale = readingsscale;


                // Receiver notes are read only when an XML report is loaded and its first notes
                // child has content; the text is trimmed.
                if (xmlreport != null)
                {
                    XmlNode ReceiverNotesNode = xmlreport.SelectSingleNode(InternalConstants.ReceiverNotesNodeName).ChildNodes[0];

                    if (ReceiverNotesNode.FirstChild != null)
                    {
                        ReceiverNotes = ReceiverNotesNode.InnerText.Trim();
                    }
                }


                // The composite layout is used when the setting asks for it. A non-Trid product
                // (TridVersion 0) also gets it when time-span focus, the statistics grid and even
                // log points are all off.
                if (Properties.Settings.Default.ExportImport.ExportComposite)
                {
                    report.UseCompositeReport();
                }
                else if (ProductInfo.TridVersion == 0u)
                {
                    if (!Properties.Settings.Default.ExportImport.ExportComposite && !Properties.Settings.Default.ExportImport.ExportTimeSpanSummaryPreserveFocus)
                    {
                        if (!Properties.Settings.Default.ExportImport.ExportStatisticsGrid)
                        {
                            if (!Properties.Settings.Default.ExportImport.ExportEvenLogPoints)
                            {
                                report.UseCompositeReport();
                            }
                        }
                    }
                }


                LTAnalyzer.LTAnalyzer_App.DrawApplicableReportSignatureBar(this, report);


                // Each visible view bound is divided by the log interval and truncated to a whole
                // log index. For example, a view of 600 to 3600 with an interval of 60 gives 10
                // and 60.
                uint PreviousLogInterval = (uint)(LoggerChartView.ChartAreas[(int)ChartViewAreas.ChartAreaSimpleView].AxisX.ScaleView.ViewMinimum / loginterval);

                uint PresentLogInterval  = (uint)(LoggerChartView.ChartAreas[(int)ChartViewAreas.ChartAreaSimpleView].AxisX.ScaleView.ViewMaximum / loginterval);


                if (PreviousLogInterval != PresentLogInterval)
                {
                    // If the view is narrower than the full axis at either end, only the visible
                    // index range is fetched. If it spans the whole axis, the document is
                    // refreshed instead.
                    if ((PreviousLogInterval > LoggerChartView.ChartAreas[(int)ChartViewAreas.ChartAreaSimpleView].AxisX.Minimum / loginterval) || (PresentLogInterval < LoggerChartView.ChartAreas[(int)ChartViewAreas.ChartAreaSimpleView].AxisX.Maximum / loginterval))
                    {
                        LTAnalyzer.LTAnalyzer_App.GetDownloadDataRange(LTHandle, ref ProductInfo, (LoggingDelays)Properties.Settings.Default.DownloadDataRange, PreviousLogInterval, PresentLogInterval);
                    }
                    else
                    {
                        RefreshDocumentAfterLogPropertiesUpdated(this, ref ProductInfo);
                    }
                }



                // DecideOnRendition is given the finished report, after all data and layout
                // settings are in place.
                LTAnalyzer.LTAnalyzer_App.DecideOnRendition(this, report);



                InstanceReportSource instanceReportSource = new InstanceReportSource();

                instanceReportSource.ReportDocument = report;


                System.Collections.Hashtable reportParameters = new System.Collections.Hashtable();

                reportParameters.Add("Title", InternalConstants.ReportTitle);
                reportParameters.Add("Company", InternalConstants.CompanyName);


                // The persistent name comes from the bare document file name. A .txt document also
                // gets AppendForTxtExport applied and keeps the txt extension; every other
                // document gets the PDF extension.
                string persistentString = DraveFen.LTAnalyzer.LTAnalyzer_App.GetActualDocumentFilename(Path.GetFileName(DocumentName));

                // The extension is lowercased before comparing, so .TXT and .txt are treated the
                // same.
                if (String.Equals(Path.GetExtension(DocumentName).ToLower(), InternalConstants.TxtFileExt))
                {
                    persistentString = DraveFen.LTAnalyzer.LTAnalyzer_App.AppendForTxtExport(persistentString);
                }

                reportParameters.Add("PersistentReportFileName", String.Concat(persistentString, String.Equals(Path.GetExtension(DocumentName).ToLower(), InternalConstants.TxtFileExt) ? InternalConstants.TxtFileExt : InternalConstants.PdfFileExt));


                // SavePDF takes the output path, the tag table and the instance source, and writes
                // the file when SaveAsPDF is called.
                SavePDF savepdf = new SavePDF();

                savepdf.FileName    = ExportFileName;
                savepdf.ReportingTags = reportParameters;
                savepdf.ReportSource  = instanceReportSource;

                savepdf.SaveAsPDF();


                Cursor = Cursors.Default;


                return (true);



                #endregion
            }
            catch (System.Exception h)
            {
                // The message joins a date stamp, the exception's full text and the postfix
                // constant; execution then reaches the false return below.
                IOMessageBox.Show(InternalConstants.DateStampPrefix   + DateTime.Now.ToString() +
                                  InternalConstants.ExceptionPrefix   + h.ToString()            +
                                  InternalConstants.SampleCodePostfix);
            }
            finally
            {
                // The local reference to the chart image is dropped on both success and failure.
                chartimage = null;
            }


            #endregion


            // Reached only after a caught exception, because the success path returns inside the
            // try block.
            Cursor = Cursors.Default;


            return (false);
        }

        #endregion
    }
}
