/*
 * Sets up a print preview of either one Document or a MultiDoc, picking print settings from
 * whichever tab that document has selected. Every constructor fixes the thread cultures and
 * localizes the form's texts, and most of them also put the report viewer into print-preview mode
 * with percent zoom. Each one records in document, multidoc and singledoc which kind of document
 * is the source, copies its selected tab into tab, and passes the form to
 * FormMgr.LoadPrintSettings. Depending on the tab, that call also gets a chart view, or the report
 * viewer and a report book. The Print overloads repeat the same tab dispatch on an already built
 * form, so one preview can be pointed at another document.
 */
using System.Threading;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using DraveFen.DorveLia;


namespace DraveFen.DorveLia
{
    public partial class PrintPreview : RadForm
    {
        /// <summary>
        /// Assigned only on single-document paths, which also set singledoc to true.
        /// </summary>
        private Document document;
        /// <summary>
        /// Assigned only on multi-document paths, which also set singledoc to false.
        /// </summary>
        private MultiDoc multidoc;

        private Unit leftmargin, rightmargin,topmargin,bottommargin;
        private PaperSize size ;

        private Unit height, width;

        bool singledoc;

        /// <summary>
        /// True when the stored PrintAllCharts preference is nonzero, so 1 gives true and 0 gives
        /// false.
        /// </summary>
        bool printall;
        bool printAllFiles;
        /// <summary>
        /// Copy of the source document's selected tab, and the value that every tab dispatch below
        /// tests.
        /// </summary>
        private SELECTEDTAB tab;

        /// <summary>
        /// Comes from Singleton.Do.ReportBook or from the caller; Print(ref Document) reads it for
        /// the REPORT tab.
        /// </summary>
        private Telerik.Reporting.ReportBook reportbook;

        private System.ComponentModel.IContainer components;
        private Telerik.ReportViewer.WinForms.ReportViewer PrintReportView;

        public PrintPreview()
        {
            InitializeComponent();
            // These assignments change the calling thread itself, so the cultures stay in effect
            // after the form closes.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            LanguageMgr.LocalizeFormTexts(this);
            printall = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllCharts) != 0;
            printAllFiles = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllFiles) != 0;
            reportbook = Singleton.Do.ReportBook;
        }

        /// <summary>
        /// Builds the preview from the window's content, which is treated as a Document or a
        /// MultiDoc according to its MultiDocument flag.
        /// </summary>
        public PrintPreview(ref HostWindow DocumentWindow)
        {
            InitializeComponent();
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            LanguageMgr.LocalizeFormTexts(this);
            PrintReportView.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
            PrintReportView.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;
            FormMgr.RepositionForm(this);

            // Content is read as a DocumentBase for MultiDocument: a Document in the first branch,
            // a MultiDoc in the else branch.
            if (!((DocumentBase)DocumentWindow.Content).MultiDocument)
            {
                document = (Document)DocumentWindow.Content;
                document.ReportLoaded = false;
                singledoc = true;
                tab = document.SelectedTab;
                // The tab tests are separate ifs, but only one can match because tab holds a
                // single value; a tab not listed here, such as NONE, loads no settings.
                if (tab == SELECTEDTAB.CHART)
                {
                    FormMgr.LoadPrintSettings(this, ref document.LoggerChartView, false, false);
                }
                if (tab == SELECTEDTAB.DAYCHART)
                {
                    FormMgr.LoadPrintSettings(this, ref document.DayChartView, true, true) ;
                }

                if (tab == SELECTEDTAB.DATA)
                {
                    FormMgr.LoadPrintSettings(this,true, true);
                }
                if (tab == SELECTEDTAB.DAYSUMMARY)
                {
                    FormMgr.LoadPrintSettings(this,true, true);
                }
                if (tab == SELECTEDTAB.SUMMARY)
                {
                    FormMgr.LoadPrintSettings(this,true, true);
                }
                if (tab == SELECTEDTAB.REPORT)
                {
                    // The singleton report book is passed directly, because the reportbook field
                    // is not assigned until the end of this constructor.
                    FormMgr.LoadPrintSettings(this,document, ref PrintReportView, true, false, true, Singleton.Do.ReportBook);
                }
            }
            else
            {
                multidoc = (MultiDoc)DocumentWindow.Content;
                singledoc = false;
                // Only CHART, DAYCHART and SUMMARY are handled for a MultiDoc; any other tab
                // leaves the settings unloaded.
                tab = multidoc.SelectedTab;
                if (tab == SELECTEDTAB.CHART)
                {
                    FormMgr.LoadPrintSettings(this, ref multidoc.MultiChartView,  false, false);
                }
                if (tab == SELECTEDTAB.DAYCHART)
                {
                    // For a MultiDoc the day chart goes through the report viewer and report book
                    // instead of a chart view.
                    FormMgr.LoadPrintSettings(this,multidoc,ref PrintReportView, true, false,Singleton.Do.ReportBook);
                }
                if (tab == SELECTEDTAB.SUMMARY)
                {
                    FormMgr.LoadPrintSettings(this, true,true);
                }
              
             }

            printall = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllCharts) != 0;
            reportbook = Singleton.Do.ReportBook;

        }


        /// <summary>
        /// Builds the preview for one Document with the caller's report book;
        /// InitializeComponentFree is called later, after the product checks.
        /// </summary>
        public PrintPreview(Document documentParam, ref ReportBook reportBook)
        {
            
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            LanguageMgr.LocalizeFormTexts(this);

            // With no data the constructor returns here, leaving document, the report viewer and
            // all print settings untouched.
            if (!documentParam.HasData)
                return;

            document = documentParam;
            FormMgr.RepositionForm(this);
            document.ReportLoaded = false;
            singledoc = true;
            reportbook = reportBook;

            //***********License checking***********
            bool chkPrintChart = false;
            // chkPrintChart is set when IsFlashDriveGTSeries returns the numeric value of
            // PRODUCTTYPE.T.
            if (Instrument.IsFlashDriveGTSeries(document.ProductInfo) == (uint)PRODUCTTYPE.T)
            {
                chkPrintChart = true;
            }

            // Indicator is true for T-series and Ti-series products and false for all others.
            if ((Instrument.IsTseries(document.ProductInfo)==PRODUCTTYPE.T || Instrument.IsTiseries(document.ProductInfo)==PRODUCTTYPE.Ti ))          
                document.Indicator = true;
            else
                document.Indicator = false;

            // The Wi-Fi test can only set Indicator to true, never clear it.
            if (Instrument.IsTseries(document.ProductInfo) == PRODUCTTYPE.T)
            {
                if (Instrument.IsWifiseries(document.ProductInfo) == WIFIPRODUCT.T)
                    document.Indicator = true;
            }

            // The form's controls are built at this point, so PrintReportView is configured only
            // after this call.
            InitializeComponentFree();

            //***************End License Checking ********

            PrintReportView.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
            PrintReportView.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;

            // The original tab is kept because the passes below store other tabs on the document;
            // it is restored afterwards.
            SELECTEDTAB tabbuffer = document.SelectedTab;

            // When Indicator is false, settings are loaded first with REPORT and then with SUMMARY
            // stored as the document's tab, while the form's tab stays NONE.
            if (!(document.Indicator))
            {
                tab = SELECTEDTAB.NONE;
                MultiDoc.StoreSelectedTab(document, SELECTEDTAB.REPORT, false);
                FormMgr.LoadPrintSettings(this,false, false);
            }

            if (!(document.Indicator))
            {
                tab = SELECTEDTAB.NONE;
                MultiDoc.StoreSelectedTab(document, SELECTEDTAB.SUMMARY, false);
                FormMgr.LoadPrintSettings(this,false, false);
            }

            // A DAYSUMMARY pass runs when chkPrintChart is set, when Indicator is true, or for any
            // T-series product.
            if (chkPrintChart||(document.Indicator || (Instrument.IsTseries(document.ProductInfo) == PRODUCTTYPE.T)))
            {
                tab = SELECTEDTAB.NONE;
                MultiDoc.StoreSelectedTab(document, SELECTEDTAB.DAYSUMMARY, false);
                FormMgr.LoadPrintSettings(this,false,true);
            }

            // After the restore, the final LoadPrintSettings call without flags works with the
            // user's original tab.
            tab = tabbuffer;
            MultiDoc.StoreSelectedTab(document,tabbuffer, false);

            FormMgr.LoadPrintSettings(this);
            printall = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllCharts) != 0;
            

        }

        /// <summary>
        /// Mirrors the MultiDoc branch of the HostWindow constructor, but keeps the caller's report
        /// book; the DAYCHART case still passes Singleton.Do.ReportBook.
        /// </summary>
        public PrintPreview(MultiDoc documentParam, ref ReportBook reportBook)
        {
            InitializeComponent();
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            LanguageMgr.LocalizeFormTexts(this);

            PrintReportView.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
            PrintReportView.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;

            FormMgr.RepositionForm(this);

            singledoc = false;
            reportbook = reportBook;
            multidoc = documentParam;
            tab = multidoc.SelectedTab;

            if (tab == SELECTEDTAB.CHART)
            {
                FormMgr.LoadPrintSettings(this, ref documentParam.MultiChartView, false, false);
            }

            if (tab == SELECTEDTAB.DAYCHART)
            {
                FormMgr.LoadPrintSettings(this,documentParam,ref PrintReportView, true, false,Singleton.Do.ReportBook);
            }

            if (tab == SELECTEDTAB.SUMMARY)
            {
                FormMgr.LoadPrintSettings(this,true, true);
            }

            printall = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllCharts) != 0;

        }

        /// <summary>
        /// Always previews the summary: SUMMARY is written to both the form and the MultiDoc,
        /// replacing whatever tab the caller had selected.
        /// </summary>
        public PrintPreview(MultiDoc documentParam, ref ReportBook reportBook, bool XLS)
        {
            InitializeComponent();
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            LanguageMgr.LocalizeFormTexts(this);

            PrintReportView.ViewMode = Telerik.ReportViewer.WinForms.ViewMode.PrintPreview;
            PrintReportView.ZoomMode = Telerik.ReportViewer.WinForms.ZoomMode.Percent;

            FormMgr.RepositionForm(this);

            singledoc = false;
            reportbook = reportBook;
            multidoc = documentParam;

            tab = SELECTEDTAB.SUMMARY;
            multidoc.SelectedTab = SELECTEDTAB.SUMMARY;

            FormMgr.LoadPrintSettings(this, false, true);

            printall = PersistentMemory.Do.Preference(PersistentMemory.OPTIONS.PrintAllCharts) != 0;

        }

        /// <summary>
        /// Reuses an already built form for another Document; the viewer modes are not set again,
        /// and the REPORT case uses the reportbook field set by the constructor.
        /// </summary>
        public void Print(ref Document Document)
        {
            document = Document;
            FormMgr.RepositionForm(this);
            document.ReportLoaded = false;
            singledoc = true;
            tab = document.SelectedTab;

            if (tab == SELECTEDTAB.CHART)
            {
                FormMgr.LoadPrintSettings(this, ref document.LoggerChartView, false, false);
            }
            if (tab == SELECTEDTAB.DAYCHART)
            {
                FormMgr.LoadPrintSettings(this, ref document.DayChartView, true, true);
            }

            if (tab == SELECTEDTAB.DATA)
            {
                FormMgr.LoadPrintSettings(this, true, true);
            }
            if (tab == SELECTEDTAB.DAYSUMMARY)
            {
                FormMgr.LoadPrintSettings(this, true, true);
            }
            if (tab == SELECTEDTAB.SUMMARY)
            {
                FormMgr.LoadPrintSettings(this, true, true);
            }
            if (tab == SELECTEDTAB.REPORT)
            {
                FormMgr.LoadPrintSettings(this,document,ref PrintReportView, true, false, reportbook);
            }
        }

        /// <summary>
        /// Handles only the CHART and DAYCHART tabs; for DAYCHART it passes false, false, where the
        /// constructors pass true, false.
        /// </summary>
        public void Print(ref MultiDoc MultiDoc)
        {
            FormMgr.RepositionForm(this);
            multidoc = MultiDoc;
            singledoc = false;
            tab = multidoc.SelectedTab;
            if (tab == SELECTEDTAB.CHART)
            {
                FormMgr.LoadPrintSettings(this, ref multidoc.MultiChartView, false, false);
            }
            if (tab == SELECTEDTAB.DAYCHART)
            {
                FormMgr.LoadPrintSettings(this, multidoc,ref PrintReportView, false, false,reportbook);
            }
            
        }
   }
}
