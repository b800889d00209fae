using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// The document window that Document (one logger file) and MultiDoc (several files on one chart) share;
    /// the main window hosts it in a dock window and reads these members whichever of the two it holds.
    /// </summary>
    public class DocumentBase : RadForm
    {
        internal string DocumentName = "";
        internal string Version = "";
        internal bool MultiDocument;
        internal bool Modified;
        internal bool Saved;
        internal bool HasData;
        internal bool Loaded;
        internal bool Processing;
        internal ChartOptions GraphOptions = new ChartOptions();
        internal SELECTEDTAB SelectedTab;
        internal bool RealTime = true;
        internal bool DayRealTime = true;
        internal string ReceiverNotes = "";

        // Annotating the chart
        internal Annotations annotatewindow;
        internal bool Annotating;
        internal bool showannotations = true;

        // Zoom and pan with the mouse
        internal MouseButtons zoombutton = MouseButtons.Left;
        internal MouseButtons panbutton = MouseButtons.Right;
        internal bool panning;
        internal int chartpanelwidth;

        internal bool HasDocuments => HasData;

        /// <summary>Writes the document's report as a PDF file.</summary>
        internal virtual bool GeneratePDF(string FileName) => false;
        internal bool ExportToPdf(string FileName) => GeneratePDF(FileName);

        internal virtual void SizeChart() { }
        protected virtual void ClearZoomStack() { }
        protected virtual void ZoomStackPush(PanZoomObject Zoom) { }
        protected virtual void ZoomToYReadings(bool MaxZoom = true) { }
        protected virtual void ZoomPanMouseDown(object sender, MouseEventArgs e) { }
        protected virtual void ZoomPanMouseMove(object sender, MouseEventArgs e) { }
        protected virtual void ZoomPanMouseUp(object sender, MouseEventArgs e) { }
        protected virtual void ZoomPanMouseWheel(object sender, MouseEventArgs e) { }
        protected virtual void ToolTipText(object Sender, ToolTipEventArgs e) { }
        protected virtual void CustomiseLegendItem(LegendItem Item) { }
        protected virtual void DeleteAnnotation(object Sender, EventArgs e) { }
        protected virtual void PasteAnnotation(string PasteText) { }
        protected virtual void SelectAll(object Sender, EventArgs e) { }
        protected virtual void SelectAnnotation(object Sender, EventArgs e) { }
        protected virtual void DisplayError(ERROR_CODES Error, string Text) { }
    }
}
