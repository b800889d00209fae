/*
 * Keeps the main form's menu items in step with the document page that is active in a docking host
 * window. DocumentChanged reads the host's current page and branches on whether its content
 * control holds a single Document or a MultiDoc. It then sets Enabled on the strip and main-menu
 * items from that document's validity, zoom-mark history and readings state. When the host has no
 * tabs, it also titles and sizes the host and the form from the document. Each path ends by
 * invalidating the document so it repaints with the new state, and the static ProgramClosing flag
 * skips the whole update.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.UI.Docking;
using System.Management;
using DraveFen.Email;
using Telerik.WinControls.UI.Export;
using Telerik.WinControls.Data;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Shared by every MainForm instance; while it is true, DocumentChanged returns at once and
        /// touches no menu or window.
        /// </summary>
        internal static bool ProgramClosing = false;


        /// <summary>
        /// Refreshes the menus for whatever page is current in Window's host; Window itself is used
        /// only to reach that host.
        /// </summary>
        private void DocumentChanged(DockWindow Window)
        {
            if (ProgramClosing)
                return;

            HostWindow Host = Window.Host;

            // A window that is not in a host, or a host with no current page, leaves every menu
            // item as it was.
            if (Host == null)
                return;

            if (Host.CurrentPage == null)
                return;

            // MultiDocument false selects the single-document path, which returns before the
            // MultiDoc code below runs; both paths read the same kinds of flags from different
            // content types.
            if (Host.CurrentPage.DockContentControl.MultiDocument == false)
            {
                Document Doc = Host.CurrentPage.DockContentControl.Document;

                // Copy is enabled only for an existing document whose OriginalDocument flag is
                // set; a null document disables it.
                this.MenuStripCopy.Enabled = Doc != null && Doc.OriginalDocument;

                // With zero tabs, the host caption uses the localized format string filled with
                // the document name, and the form caption shows the bare name.
                if(Host.TabCount==0)
                {
                    Host.Text = string.Format(InternalConstants.ResM.GetString("MainFormAnalyzingWindowTitle"), Doc.DocumentName);

                    this.Text = Doc.DocumentName;

                    // Multiplying before dividing keeps integer precision: a BannerNum of 1002
                    // gives 3006/4 = 751, where dividing first would give 250*3 = 750.
                    Size DockSize = new Size(Config.BannerNum*3/4, Config.BannerLength*3/4);

                    Host.Size = DockSize;

                    // CloseAndDispose makes closing the host release it rather than hide it.
                    Host.CloseAction = Telerik.WinControls.UI.Docking.DockWindowCloseAction.CloseAndDispose;
                }

                // Whatever ValidTags holds, each zoom-mark item needs a valid document plus its
                // history flag: ZoomMarksHistory for the marks item, ZoomMarksRedo for next and
                // ZoomMarksUndo for previous, on both the strip and the main menu.
                if (Doc.ValidTags != 0)
                {
                    this.MenuStripZoomMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksHistory;
                    this.MenuStripZoomNext.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksRedo;
                    this.MenuStripZoomPrevious.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksUndo;
                    this.MainMenuZoomMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksHistory;
                    this.MainMenuNextMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksRedo;
                    this.MainMenuPreviousMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksUndo;
                }
                else
                {
                    this.MenuStripZoomMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksHistory;
                    this.MenuStripZoomNext.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksRedo;
                    this.MenuStripZoomPrevious.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksUndo;
                    this.MainMenuZoomMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksHistory;
                    this.MainMenuNextMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksRedo;
                    this.MainMenuPreviousMarks.Enabled = Doc.ValidDocument 
                        && Doc.ZoomMarksUndo;
                }

                // These four items depend on ValidDocument alone.
                this.MenuStripAverage.Enabled = Doc.ValidDocument;
                this.MenuStripSingleChart.Enabled = Doc.ValidDocument;
                this.MenuStripDigitalSignatures.Enabled = Doc.ValidDocument;
                this.MainMenuDigitalSignatures.Enabled = Doc.ValidDocument;

                // In every branch below, zoom-out and the real-time and elapsed-time items take
                // ValidDocument; whether there are readings changes only how the multi-chart item
                // is set.
                if (Doc.Readings.Rows.Count != 0)
                {
                    this.MenuStripZoomOut.Enabled = Doc.ValidDocument;
                    this.MainMenuZoomOut.Enabled = Doc.ValidDocument;

                    if (Doc.SelectedTab == SELECTEDTAB.CHART)
                    {
                        if (Doc.ValidTime)
                        {
                            if (Doc.DayRealTime)
                            {
                                this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                                this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                                this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                                this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;
                            }
                            else
                            {
                                this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                                this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                                this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                                this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;
                            }
                        }
                        else
                        {
                            this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                            this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                            this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                            this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;                            
                        }
                    }
                    else
                    {
                        if (Doc.RealTime)
                        {
                            this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                            this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                            this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                            this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;
                        }
                        else
                        {
                            this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                            this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                            this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                            this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;
                        }
                    }

                    // With readings, multi-chart ignores ValidDocument and needs the document dock
                    // to be docked and the host to hold more than one tab: two tabs in a docked
                    // host enable it, while one tab or a floating dock disables it.
                    this.MenuStripMultiChart.Enabled = !DocumentDock.IsFloating 
                        && Host.TabCount > 1;
                }
                else
                {
                    this.MenuStripZoomOut.Enabled = Doc.ValidDocument;
                    this.MenuStripRealTime.Enabled = Doc.ValidDocument;
                    this.MenuStripElapsedTime.Enabled = Doc.ValidDocument;
                    this.MainMenuZoomOut.Enabled = Doc.ValidDocument;
                    this.MainMenuRealTime.Enabled = Doc.ValidDocument;
                    this.MainMenuElapsedTime.Enabled = Doc.ValidDocument;
                    // Without readings, multi-chart falls back to ValidDocument.
                    this.MenuStripMultiChart.Enabled = Doc.ValidDocument;
                }

                // Asks the document to repaint so its view matches the state just applied.
                Doc.Invalidate();
                return;
            }

            // Multi-document pages expose their content through Multidocument rather than
            // Document.
            MultiDoc MultiDoc = Host.CurrentPage.DockContentControl.Multidocument;

            // Same Copy rule as the single-document path: an existing MultiDoc with
            // OriginalDocument set.
            this.MenuStripCopy.Enabled = MultiDoc != null 
                && MultiDoc.OriginalDocument;

            // A host with no tabs gets the same caption, size and close action as on the
            // single-document path.
            if (Host.TabCount == 0)
            {
                Host.Text = string.Format(InternalConstants.ResM.GetString("MainFormAnalyzingWindowTitle"), 
                    MultiDoc.DocumentName);
                this.Text = MultiDoc.DocumentName;

                Size DockSize = new Size(Config.BannerNum*3/4, Config.BannerLength*3/4);

                Host.Size = DockSize;
                Host.CloseAction = Telerik.WinControls.UI.Docking.DockWindowCloseAction.CloseAndDispose;
            }

            // Zoom-mark items follow the same ValidDocument-and-history rule as the
            // single-document path, here with no ValidTags check.
            this.MenuStripZoomMarks.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksHistory;
            this.MenuStripZoomNext.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksRedo;
            this.MenuStripZoomPrevious.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksUndo;
            this.MainMenuZoomMarks.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksHistory;
            this.MainMenuNextMarks.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksRedo;
            this.MainMenuPreviousMarks.Enabled = MultiDoc.ValidDocument 
                && MultiDoc.ZoomMarksUndo;

            // Chart and day-chart tabs form one case; in it, the strip real-time item and the
            // main-menu elapsed-time item are set from ValidDocument, while the main-menu
            // real-time and strip elapsed-time items keep whatever state they had.
            if (MultiDoc.SelectedTab == SELECTEDTAB.CHART 
                || MultiDoc.SelectedTab == SELECTEDTAB.DAYCHART )
            {
                this.MenuStripAverage.Enabled = MultiDoc.ValidDocument;
                this.MenuStripSingleChart.Enabled = MultiDoc.ValidDocument;
                this.MenuStripZoomOut.Enabled = MultiDoc.ValidDocument;
                this.MenuStripRealTime.Enabled = MultiDoc.ValidDocument;
                this.MainMenuElapsedTime.Enabled = MultiDoc.ValidDocument;
            }
            else
            {
                this.MenuStripAverage.Enabled = MultiDoc.ValidDocument;
                this.MenuStripSingleChart.Enabled = MultiDoc.ValidDocument;
                this.MenuStripZoomOut.Enabled = MultiDoc.ValidDocument;
                this.MenuStripRealTime.Enabled = MultiDoc.ValidDocument;

                // Outside the chart tabs, all four time items take ValidDocument whether RealTime
                // is set or not.
                if (MultiDoc.RealTime)
                {
                    this.MenuStripRealTime.Enabled = MultiDoc.ValidDocument;
                    this.MainMenuRealTime.Enabled = MultiDoc.ValidDocument;
                    this.MenuStripElapsedTime.Enabled = MultiDoc.ValidDocument;
                    this.MainMenuElapsedTime.Enabled = MultiDoc.ValidDocument;
                }
                else
                {
                    this.MenuStripRealTime.Enabled = MultiDoc.ValidDocument;
                    this.MainMenuRealTime.Enabled = MultiDoc.ValidDocument;
                    this.MenuStripElapsedTime.Enabled = MultiDoc.ValidDocument;
                    this.MainMenuElapsedTime.Enabled = MultiDoc.ValidDocument;
                }
            }

            // Multi-chart here follows ValidDocument alone, with no tab-count or floating check.
            this.MenuStripMultiChart.Enabled = MultiDoc.ValidDocument;
            this.MenuStripDigitalSignatures.Enabled = MultiDoc.ValidDocument;
            this.MainMenuDigitalSignatures.Enabled = MultiDoc.ValidDocument;

            // Repaints the multi-document view so it reflects the menu state just set.
            MultiDoc.Invalidate();
        }
    }
}
