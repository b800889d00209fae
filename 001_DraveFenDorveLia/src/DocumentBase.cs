using System;
using System.Collections.Generic;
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


        // Read by MainForm to set its commands: a document with data, opened from its own file, and its zoom-to-marks history.
        internal bool ValidDocument => HasData;
        internal bool OriginalDocument = true;
        internal bool ZoomMarksHistory, ZoomMarksRedo, ZoomMarksUndo;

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

    /// <summary>A chart view saved on a document's zoom stack: the X range and both Y ranges.</summary>
    public class PanZoomObject
    {
        internal double Xstart, Xend, YPrimaryStart, YPrimaryEnd, YSecondaryStart, YSecondaryEnd;
    }
}

namespace DraveFen.DorveLia
{
    public partial class Document
    {
        // State the Document partials share and the first commit does not declare.
        internal SENSOR_SCALE DocumentScale = SENSOR_SCALE.CELSIUS;
        private SENSOR_SCALE savedscale = SENSOR_SCALE.CELSIUS;
        private string readingsscale = "";
        private string humidtyscale = "";
        private System.Xml.XmlDocument xmlreport;
        private System.Xml.XmlDocument xmlchartzoom;
        private System.Xml.XmlDocument xmlannotations;
        private string clipboard;
        private double lastzoomx, lastzoomy;
        private bool labelchange, zoomout, manualscale, resetchart, zoomedload, firstchart = true, markzoom, rangeselectactive, closing, clockdisplay = true;

        /// <summary>A report length given in thousandths of an inch.</summary>
        private static Telerik.Reporting.Drawing.Unit GetUnitFrommils(int Mils) => Telerik.Reporting.Drawing.Unit.Inch(Mils / 1000.0);

        /// <summary>The obfuscator's wrapper of a string constant.</summary>
        private static string _C(string Text) => Text;
    }

    public partial class MultiDoc
    {
        // State the MultiDoc partials share and the first commit does not declare.
        private bool hashumidity, hasShifted, dataGridFirstLoad = true, showchartlegend = true, firstload = true, reportneedsrefresh;
        internal string pdfLegend = "";
        private string subtitle = "";
        private int chartsizeadjust;
        internal System.Data.DataTable statstable = new System.Data.DataTable();
        private Telerik.Reporting.Drawing.Unit previouswidth;
        private List<OldAnnotation> oldannotations;
    }
}

namespace DraveFen.DorveLia
{
    internal static partial class Styles
    {
        /// <summary>A report length given in centimetres.</summary>
        internal static Telerik.Reporting.Drawing.Unit UnitFromCM(double Cm) => Telerik.Reporting.Drawing.Unit.Cm(Cm);
    }
}
