/*
 * Reloads a logger document's readings, summaries and product information from its TGZ or CSV file
 * and rebuilds the grids, chart and report from them. It also tears the document down when its
 * form closes, runs the collapsible chart-controls panel, switches between the document's tab
 * pages, and opens the calibration certificate and its help query. ReloadDocument resets the
 * shared data fields, lets the file handler fill them through out parameters, and only then
 * refreshes the views that read them. Document_FormClosing disposes the chart, report view and
 * LTHandle and clears zoomstack before Document_FormClosed calls Dispose.
 */
#region Usings

using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;

using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.WinControls.Localization;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls;
using Telerik.WinControls.UI;

using System.Data;
using Telerik.WinControls.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.Themes;
using Telerik.ReportViewer.WinForms;
using System.Net.NetworkInformation;
using System.Net.Http;

using Telerik.WinControls.UI.Data;
using Telerik.WinControls.RichTextEditor.UI;

using DraveFen.SDK.ImportExport;
using DraveFen.SDK.DraveFenIO;


#region Start Addition
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Xml.Serialization;
#endregion Start Addition

#endregion Usings

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        internal void ReloadDocument()
        {
            // The measurement-unit setting sets DocumentScale, which is then passed to the grid
            // tab options and to whichever file reader runs.
            DocumentScale = (SENSOR_SCALE)ApplicationSettings.GetNumericalUnitValue((int)InternalConstants.AppSettings.ChartOptions.MeasurementUnit);

            // Fresh empty objects replace the previous load. If FileType is neither TGZ nor CSV,
            // these stay empty, because no reader overwrites them.
            ProductInfo = new ProductInfo();
            Readings = new DataTable();
            TridDaySummary = new TridDaySummary();
            TicDaySummary = new TicDaySummary();
            IsoTagDaySummary = new IsoTagDaySummary();

            GridTabs.InitialiseGridTabOptions(Options, DocumentScale);

            if (FileType == FILE_TYPE.TGZ)
            {
                XmlDocument xmldoc = new XmlDocument();

                // A missing certificate (LT_CAL_CERT_DATA_NOT_FOUND) is not reported. Any other
                // failure is shown to the user, but loading still goes on with whatever xmldoc
                // holds.
                ERROR_CODES ecode = LoadCertificateFromCT1(ref xmldoc, DocumentName);
                if (ecode != ERROR_CODES.SUCCESS && ecode != ERROR_CODES.LT_CAL_CERT_DATA_NOT_FOUND)
                {
                    DisplayError(ecode, DocumentName);
                }

                // The certificate XML goes to ReadTGZ as a list of its UTF-8 bytes.
                List<byte> CertificateXML = UTF8Encoding.UTF8.GetBytes(xmldoc.OuterXml).ToList();

                LTHandle = SDK.Files.LTFFilesHandler.ReadTGZ
                (DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary,
                out IsoTagDaySummary, DocumentScale, CertificateXML, SensorIndex);

                // Tab rows are set up only after a TGZ read; the CSV path skips this step.
                GridTabs.SetupTabRows(this);
            }

            if (FileType == FILE_TYPE.CSV)
            {
                // CSV files get no certificate bytes, and they are read for the internal sensor
                // instead of SensorIndex.
                LTHandle = SDK.Files.LTFFilesHandler.ReadCSV
                (DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary,
                out IsoTagDaySummary, DocumentScale, null, (short)LoggedSensors.INTERNAL);
            }

            // readingsscale comes from the same measurement-unit setting as DocumentScale,
            // converted by the handler into a reading scale for the grid column units.
            readingsscale = SDK.Files.LTFFilesHandler.GetScaleFromProductUnits(ApplicationSettings.GetNumericalUnitValue((int)InternalConstants.AppSettings.ChartOptions.MeasurementUnit));
            humidtyscale = ApplicationSettings.GetUnitValue(InternalConstants.ResM, "%RH");

            // update the content in the HEADER and ANALYSIS viewing modes
            ProduceReport(this);

            // only setup these items if the document is not being used as an indicator
            if (!Indicator)
            {
                // Relabels the reading column with the temperature unit and readingsscale, so the
                // column matches the data just loaded.
                GridTabsHelper.ChangeGridColumnUnits(LoggerDataGrid, InternalConstants.ColReadingIDNo, LoggerDataGrid.Columns[InternalConstants.ColReadingIDNo].HeaderText, ApplicationSettings.GetUnitValue(InternalConstants.ResM, "degr.C"), readingsscale);

                // The day-summary table includes pressure points only when the PressurePoints
                // setting is on and the device is a Trid device.
                GridTabsHelper.SetupTridDaySummaryTable(this, ApplicationSettings.Current.PressurePoints && IsTridDevice);

                ChartTabsHelper.SetupChart(this, LoggerChartView);

                // update the content in the grid viewing mode
                SummariesHelper.SetupGrid(this);
            }
        }

        /// <summary>
        /// True while at least one zoom level is stacked.
        /// </summary>
        private bool Zoomed()
        { return (zoomstack.Count > 0) ? true : false; }

        /// <summary>
        /// A cancelled save leaves the form open and untouched. Otherwise the document adds itself
        /// to the recent files, closes any annotation window, and releases its chart, report and
        /// file handle before Document_FormClosed disposes the form.
        /// </summary>
        private void Document_FormClosing(object Sender, FormClosingEventArgs e)
        {
            string foldersource = string.Empty;
            SAVE_RESULT result = SAVE_RESULT.NOTSAVED;

            // MainForm is expected at Application.OpenForms[0]. Its closeall flag is passed so
            // ModifiedCancel knows whether every document is being closed.
            result = ModifiedCancel(ref foldersource, ((MainForm)Application.OpenForms[0]).closeall);

            if (result == SAVE_RESULT.CANCELED)
            {
                // Setting Cancel keeps the form open, and returning here skips all the teardown
                // below.
                e.Cancel = true;
                return;
            }

            if (result == SAVE_RESULT.SAVED)
            {
                // The last-opened folder is updated only when a save happened and returned a
                // folder.
                if (foldersource != string.Empty)
                {
                    ((MainForm)Application.OpenForms[0]).UpdateLastFileOpened(foldersource);
                }
            }

            // During close-all, documents are not added to the recent file list one by one.
            if (!((MainForm)Application.OpenForms[0]).closeall)
            {
                ((MainForm)Application.OpenForms[0]).AddFileToRecentFileList(DocumentName);
            }

            // The closing flag is set before any controls are disposed.
            closing = true;

            if (Annotating)
            {
                annotatewindow.ShowWindow();
                annotatewindow.Close();
            }

            if (!Indicator)
            {
                // Log gets true only when there are no multi-documents and no open documents;
                // every other case passes false.
                if (MainForm.MultiDocuments.Count > 0)
                {
                    Log(LoggerChartView, false);
                }
                else
                {
                    if (MainForm.OpenDocuments.Count == 0)
                    {
                        Log(LoggerChartView, true);
                    }
                    else
                    {
                        Log(LoggerChartView, false);
                    }
                }

                // Disposing the chart while the zoom history is cleared leaves no zoom level
                // pointing at a disposed view.
                LoggerChartView.Dispose();
                zoomstack.Clear();

                this.CommandBarChartControls.Items.Clear();
                this.CommandBarChartControls.Dispose();

                // The report source is detached before the viewer is disposed.
                LoggerReportView.ReportSource = null;

                LoggerReportView.Dispose();
            }

            if (LTHandle != null)
            {
                LTHandle.Dispose();
            }

            // to free up resources used by the document once the document has been closed...makes it
            // easier to track memory leaks in the Profiler
            LoggerChartView = null;
            // These references are cleared after disposal, so nothing still points at the released
            // chart, product info or file handle.
            ProductInfo = null;
            LTHandle = null;

            if (zoomstack != null)
            {
                zoomstack.Clear();
                zoomstack = null;
            }
        }

        private void Document_FormClosed(object Sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing has finished its teardown, and disposes the form itself.
            Dispose();
        }

        private void Document_Leave(object sender, EventArgs e)
        {
            // Unlike closing, leaving the document also resets Annotating, so the annotation
            // window is not closed twice.
            if (Annotating)
            {
                annotatewindow.ShowWindow();
                annotatewindow.Close();

                Annotating = false;
            }
        }

        private void ReportNotes_Click(object sender, EventArgs e)
        {
            OpenNotesAnnotation(this);
        }

        /// <summary>
        /// Only the data, summary and day-summary tabs have a grid to refresh; the chart and report
        /// tabs do nothing here.
        /// </summary>
        internal void PreviewGridView()
        {
            if (SelectedTab == SELECTEDTAB.DATA)
            {
                PreviewGridView(ref LoggerDataGrid);
            }
            if (SelectedTab == SELECTEDTAB.SUMMARY)
            {
                PreviewGridView(ref LoggerStatisticsGrid);
            }
            if (SelectedTab == SELECTEDTAB.DAYSUMMARY)
            {
                PreviewGridView(ref LoggerDaysGrid);
            }
        }

        internal void PreviewGridView(ref RadGridView GridView)
        {
            GridView.Refresh();
        }

        #region Start Addition
        private void CommandBarChartControls_ItemOutOfOverflow(object sender, EventArgs e)
        {
            // The bar is disposed in FormClosing, so the check keeps this late overflow event from
            // touching it afterwards.
            if (CommandBarChartControls.IsDisposed == false)
            {
                CommandBarChartControls.Grip.Visibility = ElementVisibility.Visible;
            }
        }

        private void CommandBarChartControls_ItemOverflowed(object sender, EventArgs e)
        {
            // The grip is hidden while items sit in the overflow and shown again when they come
            // back.
            CommandBarChartControls.Grip.Visibility = ElementVisibility.Hidden;
        }

        private void ChartControlsPanel_Expanding(object sender, CancelEventArgs e)
        {
            // The chart area shrinks by chartpanelwidth here and grows by the same amount on
            // collapse, so widths stay balanced as long as each expand is matched by a collapse.
            ChartAreaPanel.Width = ChartAreaPanel.Width - chartpanelwidth;
            ChartControlsPanel.Visible = true;
            SizeChart();
        }

        private void ChartControlsPanel_Collapsed(object sender, EventArgs e)
        {
            ChartControlsPanel.Visible = false;
            // After collapsing, the next expand slides left; ChartControlsPanel_Expanded sets it
            // back to slide right.
            ChartControlsPanel.ExpandDirection = RadDirection.Left;
            ChartControlsPanel.AnimationType = CollapsiblePanelAnimationType.SlideLeftRight;
            ChartAreaPanel.Width = ChartAreaPanel.Width + chartpanelwidth;
            SizeChart();
        }

        private void ChartControlsToggle_Click(object sender, EventArgs e)
        {
            // The arrow icon is flipped to show the next action, and focus goes back to the chart
            // either way.
            if (ChartControlsPanel.IsExpanded == true)
            {
                ChartControlsPanel.Collapse();
                ChartControlsToggle.Image = Properties.Resources.nav_arrow_left;
                LoggerChartView.Focus();
            }
            else
            {
                ChartControlsPanel.Expand();
                ChartControlsToggle.Image = Properties.Resources.nav_arrow_right;
                LoggerChartView.Focus();
            }
        }

        private void ChartControlsPanel_Expanded(object sender, EventArgs e)
        {
            ChartControlsPanel.ExpandDirection = RadDirection.Right;
            ChartControlsPanel.AnimationType = CollapsiblePanelAnimationType.SlideRightLeft;
        }

        public void SelectChartTab(bool forceUpdate)
        {
            SelectTab(SELECTEDTAB.CHART, forceUpdate);
        }

        public void SelectTab(SELECTEDTAB selected, bool forceUpdate)
        {
            // Nothing happens when the tab is already selected, unless forceUpdate is set. In that
            // case MainForm is told about the change again, along with RealTime.
            if ((SelectedTab != selected) || forceUpdate)
            {
                SelectedTab = selected;

                if (selected == SELECTEDTAB.CHART)
                {
                    DocumentView.SelectedPage = DocumentChart;
                }
                else
                    if (selected == SELECTEDTAB.DATA)
                    {
                        DocumentView.SelectedPage = DocumentData;
                    }
                    else
                        if (selected == SELECTEDTAB.REPORT)
                        {
                            DocumentView.SelectedPage = DocumentReport;
                        }
                        else
                            if (selected == SELECTEDTAB.SUMMARY)
                            {
                                DocumentView.SelectedPage = DocumentSummary;
                            }
                            else
                                if (selected == SELECTEDTAB.DAYSUMMARY)
                                {
                                    DocumentView.SelectedPage = DocumentDay;
                                }

                ((MainForm)Application.OpenForms[0]).ActiveDocument_Changed(SelectedTab, RealTime);
            }
        }

        private void ShowCertificate_Click(object sender, EventArgs e)
        {
            DisplayCalCert(false, DocumentName, false, false, null);
        }

        private void CalCertHelp_MouseClick(object sender, MouseEventArgs e)
        {
            string CalHelp = InternalConstants.FAQHelpQuery;

            // For any branding but GENERIC, the ANALYZER placeholder in the help query is replaced
            // with the branded title before the query is started.
            if (InternalConstants.Branding != BRANDING.GENERIC)
            {
                CalHelp = CalHelp.Replace(InternalConstants.ANALYZER, DraveFen.DorveLia.Properties.Resources.DocFAQTitle);
            }

            Process.Start(CalHelp);
        }
        #endregion Start Addition

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
