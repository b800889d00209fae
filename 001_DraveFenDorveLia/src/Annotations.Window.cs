using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // The annotations window's controls and state, written from AnnotationsNoFile.cs and the
    // document files that use it (no designer file came with it).
    public partial class Annotations
    {
        internal RadDropDownList AnnotationType, AnnotationPosition, SelectedFont, comboBox1;
        private RadSpinEditor LineWidth, FontSize, BGTransparency;
        private RadColorBox LineColor, BackgroundColor, FontColor;
        private RadCheckBox AddDataPointInfo, AddSeriesInfo;

        /// <summary>Chart positions (axis values) of the drag start and of the mouse, the mouse-down pixel, the nearest reading.</summary>
        private double startx, starty, positionx, positiony;
        internal int mousedownx, mousedowny, nearestpoint;
        /// <summary>A line, arrow or box continues from the earlier start point; annotations read the humidity series.</summary>
        internal bool repeatcreate, humidity;

        internal Annotations()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            AnnotationType = new RadDropDownList { Name = nameof(AnnotationType) };
            foreach (string type in new[] { "Callout", "Text", "Line", "Arrow", "Rectangle", "Stamp" })
                AnnotationType.Items.Add(type);
            AnnotationType.SelectedIndex = 0;
            AnnotationPosition = new RadDropDownList { Name = nameof(AnnotationPosition) };
            SelectedFont = new RadDropDownList { Name = nameof(SelectedFont) };
            foreach (FontFamily family in FontFamily.Families)
                SelectedFont.Items.Add(family.Name);
            SelectedFont.SelectedIndex = SelectedFont.Items.Count > 0 ? 0 : -1;
            comboBox1 = new RadDropDownList { Name = nameof(comboBox1) };
            LineWidth = new RadSpinEditor { Name = nameof(LineWidth), Minimum = 1, Maximum = 10, Value = 1 };
            FontSize = new RadSpinEditor { Name = nameof(FontSize), Minimum = 6, Maximum = 72, Value = 10 };
            BGTransparency = new RadSpinEditor { Name = nameof(BGTransparency), Minimum = 0, Maximum = 100, Value = 100 };
            LineColor = new RadColorBox { Name = nameof(LineColor), Color = Color.Black };
            BackgroundColor = new RadColorBox { Name = nameof(BackgroundColor), Color = Color.White };
            FontColor = new RadColorBox { Name = nameof(FontColor), Color = Color.Black };
            AddDataPointInfo = new RadCheckBox { Name = nameof(AddDataPointInfo), Text = nameof(AddDataPointInfo) };
            AddSeriesInfo = new RadCheckBox { Name = nameof(AddSeriesInfo), Text = nameof(AddSeriesInfo) };
            panel.Controls.AddRange(new Control[] { AnnotationType, AnnotationPosition, SelectedFont, FontSize, FontColor, LineWidth, LineColor, BackgroundColor, BGTransparency, AddDataPointInfo, AddSeriesInfo, comboBox1 });
            Controls.Add(panel);
            Text = nameof(Annotations);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
        }

        /// <summary>The window of a document's chart: while the document annotates, a press on the chart marks the start and the release makes the annotation.</summary>
        internal Annotations(Chart Chart) : this()
        {
            MouseEventHandler down = (s, e) => { if (ModDashboard.GetDashboard(this).Annotating) { mousedownx = e.X; mousedowny = e.Y; SetPosition(e, Chart); } };
            MouseEventHandler up = (s, e) => { if (ModDashboard.GetDashboard(this).Annotating) CreateAnnotation(Chart, e); };
            Chart.MouseDown += down;
            Chart.MouseUp += up;
            // Annotating ends with its window (the document reads the window while it annotates); a window left open has no document once that closes.
            FormClosed += (s, e) => { Chart.MouseDown -= down; Chart.MouseUp -= up; if (ModDashboard.GetDashboard(this) != null) ModDashboard.GetDashboard(this).Annotating = false; };
        }

        private ChartDashStyle GetLineDashStyle() => ChartDashStyle.Solid;

        private FontStyle GetFontStyle() => FontStyle.Regular;

        /// <summary>The mouse position as chart values.</summary>
        private void SetPosition(MouseEventArgs e, Chart Chart)
        {
            positionx = Chart.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
            positiony = Chart.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);
        }

        internal void ShowWindow() => Show();

        /// <summary>Annotations can be made while the document's annotating mode is on.</summary>
        internal void SetButtonState(bool Annotating) => AnnotationType.Enabled = Annotating;
    }

    /// <summary>The document an annotations window belongs to (its owner).</summary>
    internal static class ModDashboard
    {
        internal static Document GetDashboard(Form Window) => (Document)Window.Owner;
    }

    /// <summary>The program's log of handled errors.</summary>
    internal static class Store
    {
        internal static void LogMessage(string Message) => System.Diagnostics.Trace.WriteLine(Message);
    }

    public partial class Document
    {
        /// <summary>The annotation the user picked on the chart.</summary>
        private Annotation AnnotationSelected;
        /// <summary>The last data tooltip the chart showed, and the text a stamp annotation gets.</summary>
        internal string LastDataTooltip;
        internal string StampText => DateTime.Now.ToString(InternalConstants.Culture);
    }
}
