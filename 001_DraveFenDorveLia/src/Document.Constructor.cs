/*
 * Builds a logger document form from a file path. It resets the per-document flags and, when
 * automation is on, copies the file into an automation folder under a name that does not collide
 * with an existing file. It then picks the file type from the extension and creates the form,
 * report and day views. Only after that does it read HasData and ProductInfo. From there it either
 * drops the document (no data, or a refused product type shown in a dialog) or sets up the tabs,
 * lists, chart and event handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using Telerik.ReportViewer.WinForms;

using DraveFen;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Logger Document form
    /// </summary>
    public partial class Document: DocumentBase
    {




        // GUI


        #region Constructor
        /// <summary>
        /// Analyze LTD &amp; LTP file
        /// </summary>
        /// <param name="FileName">File name</param>
        public Document(string FileName)
        {
            #region Initialization
            // Builds the test date from a fixed sample string whose day and month order follows
            // R.DateFormatTFront.
            testdate = (R.DateFormatTFront ? "3:32:32 12-04-2008" : "3:32:32 04-12-2008").GetTestDate();
            string filepath = FileName;
            bool filereadsuccess = false;
            Modified = false;
            autosavepdf = false;
            legendinspect = false;

            Version = "";

            MultiDocument = false;
            DocumentName = FileName;

            Functions.UpdateLangText(this, LangText);

            if (Settings.Default.Automation.Enabled)
            {
                // The copy into the automation folder runs when the folder of the opened path (the
                // working folder for a bare name) exists.
                string filename = Path.GetDirectoryName(Path.GetFullPath(DocumentName));
                if (Directory.Exists(filename))
                {
                    if (Settings.Default.Automation.Enabled)
                    {
                        // If the automation folder is missing, InternalConstants.DataPath is used
                        // instead. If that is missing too, the constructor returns before any view
                        // is created.
                        filename = Functions.GetAutomationFilePath(null, Settings.Default.AutomationFolder,
                                 SensorIndex);
                        string initialName = Path.GetFileName(DocumentName);
                        if (!Directory.Exists(filename))
                        {
                            filename = InternalConstants.DataPath;
                            if (!Directory.Exists(filename))
                            {
                                return;
                            }
                        }
                        // Picks a free name: if "log.ltd" exists, it tries "log(2).ltd", then
                        // "log(3).ltd", and so on, using the first name not found.
                        if (File.Exists(Path.Combine(filename, initialName)))
                        {
                            int counter = 2;
                            while (File.Exists(Path.Combine(filename, String.Concat(
                                     Path.GetFileNameWithoutExtension(initialName), "(", counter.ToString(), Path.GetExtension(initialName)))))
                                counter++;
                            initialName = String.Concat(
                                                            Path.GetFileNameWithoutExtension(initialName), "(", counter.ToString(), Path.GetExtension(initialName));
                        }
                        // From here DocumentName points at the copy, while filepath keeps the
                        // original path used later to remove the entry from OpenDocuments.
                        filereadsuccess = true;
                        File.Copy(DocumentName, Path.Combine(filename, initialName));
                        DocumentName = Path.Combine(filename, initialName);
                    }
                }
            }
            #endregion

            // A path queued for PDF export is flagged for automatic saving and removed from the
            // queue.
            if (Settings.Default.ExportImport.Enabled && MainForm.DocumentsToPDF.IndexOf(FileName) != -1)
            {
                autosavepdf = true;
                bool remove=MainForm.DocumentsToPDF.Remove(FileName);
            }
            // The extension check is case-insensitive and uses the original FileName. Any other
            // extension leaves FileType unchanged.
            if (Path.GetExtension(FileName).ToLower() == ".ltd")
            {
                FileType = FILE_TYPE.LT_FILE_TYPE_TEMP;

            }

            if (Path.GetExtension(FileName).ToLower() == ".ltp")
            {
                FileType = FILE_TYPE.LT_FILE_TYPE_PH;
            }

            if (Path.GetExtension(FileName).ToLower() == ".lti")
            {
                FileType = FILE_TYPE.LT_FILE_TYPE_IO3;
            }

            //clear graph options from previuos document
            if (FileType == FILE_TYPE.LT_FILE_TYPE_IO3)
            {
                // A deep clone lets chart edits in this document leave the saved default options
                // untouched.
                GraphOptions = Functions.DeepClone<ChartOptions>(Settings.Default.ChartOptions);
            }

            // The culture is set on the current thread before the views are built, so the
            // formatting done afterwards uses it.
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;

            // Form Controls
            this.CreateDocumentView();
            // Reports
            this.CreateReportViews();
            // Daily Overview Charts
            this.CreateDayView();

            // With no data, the original path is removed from OpenDocuments only if the file was
            // copied into the automation folder. The early return leaves the chart, lists and
            // handlers unset.
            if (HasData == false)
            {
                if (filereadsuccess)
                {
                    bool remove = MainForm.OpenDocuments.Remove(filepath);
                }
                return;
            }
            //Continuous products are not supported
            if(ProductInfo.ProductType == PRODUCT_TYPE.THERMODATAIO30 ||  ProductInfo.ProductType == PRODUCT_TYPE.PDFLOG ||  ProductInfo.ProductType == PRODUCT_TYPE.PHLOG)
            {
                // These three product types make the document rejected, through the dialog below.
                Indicator = true;
            }
            else {Indicator = false;}

            if(ProductInfo.ProductType != PRODUCT_TYPE.THERMODATAIO30)
            {
                // The day chart tab stays visible only for THERMODATAIO30.
                DocumentDayChart.Item.Visibility = ElementVisibility.Collapsed;      //hide days chart for other then continues data
            }
            if (Indicator == true)
            {
                string message = InternalConstants.ResM.GetString("DraveFen.DorveLia.Forms.DialogBox.ResM");
                string caption = InternalConstants.ResM.GetString("MessageBoxCaption.Warning");

                // A modal dialog is shown. After it closes, the path is removed from
                // OpenDocuments, HasData is cleared and the constructor returns.
                DialogBox dlgb = new DialogBox(InternalConstants.FormatMessage(message, "ok.gif", false), caption,
                    MessageBoxButtons.OK, RadMessageIcon.Info, 3, true, 0, true, HELP_TOPICS.CONTINUOUS_LOGGER_DATA_ERROR);
                dlgb.ShowDialog(this);

                DialogResult dr = dlgb.DialogResult;
                bool remove = MainForm.OpenDocuments.Remove(filepath);
                HasData = false;
                return;
            }

            this.DocumentView.SelectedPage = DocumentChart;
            #region Create Document Views
            // The report tab is hidden when there are no sensor structures. The day tab is hidden
            // if the product has no day view or the day summary is null or empty; any one of these
            // is enough.
            if (ProductInfo.NumSensorStructs == 0u)
            {
                DocumentReport.Item.Visibility = ElementVisibility.Collapsed;
                if (ProductInfo.HasDayView())
                {
                    DocumentDay.Item.Visibility = ElementVisibility.Collapsed;
                }
            }
            if (!ProductInfo.HasDayView())
            {
                DocumentDay.Item.Visibility = ElementVisibility.Collapsed;
            }
            if ((TridDaySummary == null) || (!TridDaySummary.HasData))
            {
                DocumentDay.Item.Visibility = ElementVisibility.Collapsed;
            }
            #endregion

            // Load Parameters List
            this.CreateParameterList(Path.GetFileName(FileName));
            //Load Inspection Summary
            this.CreateInspectionSummary();
            this.CreateDayViewGrid(false);
            this.InitialiseChart();

            // Each document starts with an empty stack of pan and zoom states.
            zoomstack = new Stack<PanZoomObject>();

            // ChartResize is registered on SelectedPageChanged before Document_TabChanged, so it
            // runs first when the tab changes.
            DocumentView.SelectedPageChanged += new EventHandler(this.ChartResize);
            this.Load += new EventHandler(this.Document_Load);
            this.Shown += new EventHandler(this.FormShown);
            DocumentView.SelectedPageChanged += new EventHandler(this.Document_TabChanged);
            DocumentView.SelectedPageChanging += new EventHandler<RadPageViewCancelEventArgs>(Document_TabChanging);
            // Register the EventHandler to get notified when the report rendering is initiating. 
            if (ProductInfo.ProductType == PRODUCT_TYPE.THERMODATAIO30 || ProductInfo.ProductType == PRODUCT_TYPE.PHLOG || ProductInfo.ProductType == PRODUCT_TYPE.PDFLOG)
            {
                LoggerReportView.RenderingBegin += new Telerik.ReportViewer.Common.RenderingBeginEventHandler(this.UHADOReportOptionsChange);
            }
            else if (ProductInfo.ProductType.IsMultiDeviceType())
            {
                LoggerReportView.RenderingBegin += new Telerik.ReportViewer.Common.RenderingBeginEventHandler(this.MultiReportOptionsChange);
            }
            else
            {
                LoggerReportView.RenderingBegin += new Telerik.ReportViewer.Common.RenderingBeginEventHandler(this.ReportOptionsChange);
            }
            LoggerChartView.PostPaint += new EventHandler<ChartPaintEventArgs>(this.ChartPostPaint);


            // Adjusts time stamps for Fahrenheit on this form once the chart and lists exist.
            UpdateTimeStampForFahrenheit(this);

            // Child index 0 puts ChartRangeSelect at the front of the z-order, with DocumentView
            // directly behind it.
            this.Controls.SetChildIndex(ChartRangeSelect, 0);
            this.Controls.SetChildIndex(DocumentView, 1);

        }
        #endregion

    }
}
