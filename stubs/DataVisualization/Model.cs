// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which Mono doesn't implement: the chart's elements.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }
    public enum AxisEnabled { Auto, True, False }
    public enum AxisType { Primary, Secondary }
    public enum CalloutStyle { SimpleLine, Borderline, Rectangle }
    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum ChartElementType { Nothing, Title, PlottingArea, Axis, Gridlines, DataPoint, LegendArea, LegendItem }
    public enum ChartImageFormat { Jpeg, Png, Bmp, Gif }
    public enum ChartValueType { Auto, Double, Int32, DateTime }
    public enum Docking { Top, Right, Bottom, Left }
    public enum IntervalAutoMode { FixedCount, VariableCount }
    [Flags] public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, OffsetLabels = 4, LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }
    public enum LegendImageStyle { Rectangle, Line, Marker }
    public enum LineAnchorCapStyle { None, Arrow }
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
    public enum SeriesChartType { Point, Line, FastLine }

    public class ChartElement { public object Tag { get; set; } internal Chart Chart; }
    public class ChartNamedElement : ChartElement { public string Name { get; set; } }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        internal Chart Chart;
        public T this[string name] => this.First(e => e.Name == name);
        public int IndexOf(string name) { for (int i = 0; i < Count; i++) if (this[i].Name == name) return i; return -1; }
        protected override void InsertItem(int index, T item) { item.Chart = Chart; base.InsertItem(index, item); }
    }
    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }
    public class LegendCollection : ChartNamedElementCollection<Legend> { }
    public class AnnotationCollection : ChartNamedElementCollection<Annotation> { }
    public class SeriesCollection : ChartNamedElementCollection<Series> { public Series Add(string name) { var s = new Series(name); Add(s); return s; } }
    public class TitleCollection : ChartNamedElementCollection<Title> { public Title Add(string text) { var t = new Title { Name = text, Text = text }; Add(t); return t; } }
    public class CustomLabelsCollection : Collection<CustomLabel> { }
    public class StripLinesCollection : Collection<StripLine> { }
    public class LegendItemsCollection : Collection<LegendItem> { }
    public class LegendCellCollection : Collection<LegendCell> { }
    public class NamedImagesCollection : Collection<NamedImage> { }

    public class NamedImage { public NamedImage(string name, Image image) { Name = name; Image = image; } public string Name { get; set; } public Image Image { get; set; } }
    public class ElementPosition { internal bool Auto = true; public ElementPosition() { } public ElementPosition(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; Auto = false; } public float X, Y, Width, Height; }
    public class ChartArea3DStyle { public bool Enable3D { get; set; } }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea(string name)
        {
            Name = name;
            AxisX = new Axis(this, 0); AxisY = new Axis(this, 1); AxisY2 = new Axis(this, 2);
            CursorX = new Cursor(AxisX); CursorY = new Cursor(AxisY);
        }
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisY2 { get; }
        public Cursor CursorX { get; }
        public Cursor CursorY { get; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public ElementPosition Position { get; set; } = new ElementPosition();
        public bool Visible { get; set; } = true;
        /// <summary>The scales are worked out from the points whenever they are read.</summary>
        public void RecalculateAxesScale() { }
        internal RectangleF Plot;
        internal void Fix(bool on) { AxisX.Fix(on); AxisY.Fix(on); AxisY2.Fix(on); }
        internal IEnumerable<Series> SeriesIn => Chart == null ? Enumerable.Empty<Series>() : Chart.Series.Where(s => Chart.AreaOf(s) == this);
    }

    public class Axis
    {
        internal readonly ChartArea Area; internal readonly int Kind; // 0 X, 1 Y, 2 Y2
        double min = double.NaN, max = double.NaN;
        internal Axis(ChartArea area, int kind) { Area = area; Kind = kind; ScaleView = new AxisScaleView(this); }
        public AxisScaleView ScaleView { get; }
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
        public StripLinesCollection StripLines { get; } = new StripLinesCollection();
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Grid MajorGrid { get; set; } = new Grid();
        public TickMark MajorTickMark { get; set; } = new TickMark();
        public TickMark MinorTickMark { get; set; } = new TickMark { Enabled = false };
        public AxisEnabled Enabled { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLabelAutoFit { get; set; } = true;
        public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
        public bool IsMarginVisible { get; set; } = true;
        public bool IsStartedFromZero { get; set; } = true;
        public int LineWidth { get; set; } = 1;
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color TitleForeColor { get; set; } = Color.Black;
        public double Minimum { get => double.IsNaN(min) ? AutoRange().Item1 : min; set => min = value; }
        public double Maximum { get => double.IsNaN(max) ? AutoRange().Item2 : max; set => max = value; }

        /// <summary>The range of the points drawn on this axis; a value axis is rounded out to its step.</summary>
        Tuple<double, double> AutoRange()
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (var s in Area.SeriesIn)
                if (Kind == 0 || (Kind == 2) == (s.YAxisType == AxisType.Secondary))
                    foreach (var p in s.Points)
                    {
                        double v = Kind == 0 ? p.XValue : p.YValues[0];
                        if (!p.IsEmpty && !double.IsNaN(v)) { lo = Math.Min(lo, v); hi = Math.Max(hi, v); }
                    }
            if (lo > hi) return Tuple.Create(0.0, 100.0);
            if (Kind > 0)
            {
                if (IsStartedFromZero) { lo = Math.Min(lo, 0); hi = Math.Max(hi, 0); }
                double step = Step(hi - lo, 5);
                lo = Math.Floor(lo / step) * step; hi = Math.Ceiling(hi / step) * step;
            }
            if (lo == hi) { lo -= 1; hi += 1; }
            return Tuple.Create(lo, hi);
        }
        internal static double Step(double range, double count)
        {
            if (!(range > 0)) return 1;
            double raw = range / count, e = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / e;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
        }
        RectangleF Plot => Area.Plot.IsEmpty && Area.Chart != null ? Area.Chart.PlaceAreas(Area) : Area.Plot;
        internal double[] Fixed; // the view while a paint or hit test reads it point by point
        internal void Fix(bool on) => Fixed = on ? new[] { ScaleView.ViewMinimum, ScaleView.ViewMaximum } : null;
        public double PixelPositionToValue(double position)
        {
            var r = Plot; double lo = Fixed?[0] ?? ScaleView.ViewMinimum, hi = Fixed?[1] ?? ScaleView.ViewMaximum;
            return Kind == 0 ? lo + (position - r.Left) / r.Width * (hi - lo) : lo + (r.Bottom - position) / r.Height * (hi - lo);
        }
        public double ValueToPixelPosition(double axisValue)
        {
            var r = Plot; double lo = Fixed?[0] ?? ScaleView.ViewMinimum, hi = Fixed?[1] ?? ScaleView.ViewMaximum;
            return Kind == 0 ? r.Left + (axisValue - lo) / (hi - lo) * r.Width : r.Bottom - (axisValue - lo) / (hi - lo) * r.Height;
        }
    }

    public class AxisScaleView
    {
        readonly Axis axis; readonly Stack<double[]> views = new Stack<double[]>();
        double position = double.NaN, size = double.NaN;
        internal AxisScaleView(Axis axis) { this.axis = axis; }
        public bool Zoomable { get; set; } = true;
        public double SmallScrollSize { get; set; } = double.NaN;
        public bool IsZoomed => !double.IsNaN(size);
        public double Size { get => size; set { size = value; Changed(); } }
        public double ViewMinimum => IsZoomed ? position : axis.Minimum;
        public double ViewMaximum => IsZoomed ? position + size : axis.Maximum;
        /// <summary>The start of the view; a zoomed view stays inside the axis range.</summary>
        public double Position
        {
            get => position;
            set { position = IsZoomed ? Math.Max(axis.Minimum, Math.Min(value, axis.Maximum - size)) : value; Changed(); }
        }
        public void Scroll(double newPosition) => Position = newPosition;
        public void Zoom(double viewStart, double viewEnd)
        {
            views.Push(new[] { position, size });
            size = Math.Abs(viewEnd - viewStart); position = Math.Min(viewStart, viewEnd);
            Changed();
        }
        public void ZoomReset() => ZoomReset(1);
        /// <summary>Goes back the given number of zooms; 0 goes back to the whole axis.</summary>
        public void ZoomReset(int numberOfViews)
        {
            for (int n = numberOfViews == 0 ? views.Count : numberOfViews; n > 0 && views.Count > 0; n--) { var v = views.Pop(); position = v[0]; size = v[1]; }
            Changed();
        }
        void Changed() => axis.Area.Chart?.Invalidate();
    }

    public class AxisScrollBar { public bool Enabled { get; set; } = true; public bool IsPositionedInside { get; set; } = true; }
    public class LabelStyle { public int Angle { get; set; } public bool Enabled { get; set; } = true; public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8); public Color ForeColor { get; set; } = Color.Black; public string Format { get; set; } = ""; }
    public class Grid { public bool Enabled { get; set; } = true; public Color LineColor { get; set; } = Color.Black; public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid; }
    public class TickMark : Grid { public float Size { get; set; } = 1; }
    public class CustomLabel { public Color ForeColor { get; set; } = Color.Black; public double FromPosition { get; set; } public double ToPosition { get; set; } public string Text { get; set; } = ""; }
    public class StripLine : ChartElement { public Color BackColor { get; set; } public string Text { get; set; } = ""; public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near; }

    public class Cursor
    {
        internal readonly Axis Axis;
        internal Cursor(Axis axis) { Axis = axis; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public Color LineColor { get; set; } = Color.Red;
        public Color SelectionColor { get; set; } = Color.LightGray;
        public double Position { get; set; } = double.NaN;
        public double SelectionStart { get; set; } = double.NaN;
        public double SelectionEnd { get; set; } = double.NaN;
        internal double At(PointF p) => Axis.PixelPositionToValue(Axis.Kind == 0 ? p.X : p.Y);
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary) => Position = At(point);
    }

    public class DataPointCustomProperties : ChartNamedElement
    {
        public string AxisLabel { get; set; } = "";
        public int BorderWidth { get; set; } = 1;
        public Color Color { get; set; }
        public bool IsVisibleInLegend { get; set; } = true;
        public string LegendText { get; set; } = "";
        public Color MarkerBorderColor { get; set; }
        public int MarkerBorderWidth { get; set; } = 1;
        public Color MarkerColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        public MarkerStyle MarkerStyle { get; set; }
        public string ToolTip { get; set; } = "";
    }

    public class DataPoint : DataPointCustomProperties
    {
        internal Series Series;
        public DataPoint() { }
        public DataPoint(double xValue, double yValue) { XValue = xValue; YValues = new[] { yValue }; }
        public bool IsEmpty { get; set; }
        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0.0 };
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;
        internal DataPointCollection(Series series) { this.series = series; }
        protected override void InsertItem(int index, DataPoint item) { item.Series = series; base.InsertItem(index, item); }
        static double Value(object v) => v is DateTime d ? d.ToOADate() : v == null || v is DBNull ? double.NaN : Convert.ToDouble(v);

        public int AddXY(object xValue, params object[] yValue)
        {
            var p = new DataPoint { YValues = yValue.Select(Value).ToArray() };
            if (xValue is string s) { p.AxisLabel = s; p.XValue = Count + 1; } else p.XValue = Value(xValue);
            if (xValue is DateTime && series.XValueType == ChartValueType.Auto) series.XValueType = ChartValueType.DateTime;
            p.IsEmpty = double.IsNaN(p.YValues[0]);
            Add(p);
            return Count - 1;
        }

        /// <summary>Fills the points from a list of rows or objects, reading the named fields.</summary>
        public void DataBind(IEnumerable dataSource, string xField, string yFields, string otherFields)
        {
            Clear();
            foreach (var item in dataSource)
            {
                var fields = TypeDescriptor.GetProperties(item);
                AddXY(fields[xField].GetValue(item), yFields.Split(',').Select(f => fields[f.Trim()].GetValue(item)).ToArray());
            }
        }
    }

    public class Series : DataPointCustomProperties
    {
        public Series(string name) { Name = name; Points = new DataPointCollection(this); }
        public DataPointCollection Points { get; }
        public string ChartArea { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public bool Enabled { get; set; } = true;
        public string XValueMember { get; set; } = "";
        public string YValueMembers { get; set; } = "";
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public AxisType YAxisType { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public Legend(string name) { Name = name; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; } = 1;
        public LegendItemsCollection CustomItems { get; } = new LegendItemsCollection();
        public bool Enabled { get; set; } = true;
    }

    public class LegendCell { public Size SeriesSymbolSize { get; set; } = new Size(200, 70); }
    public class LegendItem
    {
        public string Name { get; set; } = "";
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public LegendCellCollection Cells { get; } = new LegendCellCollection();
        public Color Color { get; set; }
        public LegendImageStyle ImageStyle { get; set; }
        public Color MarkerBorderColor { get; set; }
        public int MarkerBorderWidth { get; set; } = 1;
        public Color MarkerColor { get; set; }
        public int MarkerSize { get; set; } = 5;
        public MarkerStyle MarkerStyle { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public Color BackColor { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Docking Docking { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color ForeColor { get; set; } = Color.Black;
        public string Text { get; set; } = "";
    }

    public abstract class Annotation : ChartNamedElement
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool AllowAnchorMoving { get; set; }
        public bool AllowMoving { get; set; }
        public bool AllowPathEditing { get; set; }
        public bool AllowResizing { get; set; }
        public bool AllowSelecting { get; set; }
        public bool AllowTextEditing { get; set; }
        public DataPoint AnchorDataPoint { get; set; }
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public Color BackColor { get; set; }
        public string ClipToChartArea { get; set; } = "NotSet";
        public Color ForeColor { get; set; } = Color.Black;
        public double Height { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public bool IsSelected { get; set; }
        public bool IsSizeAlwaysRelative { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
        public bool Visible { get; set; } = true;
        public void SetAnchor(DataPoint dataPoint) => AnchorDataPoint = dataPoint;
        /// <summary>A text annotation takes the size of its text, in percent of the chart.</summary>
        public void ResizeToContent()
        {
            if (!(this is TextAnnotation t) || Chart == null || Chart.Width == 0 || Chart.Height == 0) return;
            var s = TextRenderer.MeasureText(t.Text, t.Font);
            Width = (s.Width + 6) * 100.0 / Chart.Width; Height = (s.Height + 4) * 100.0 / Chart.Height;
        }
    }
    public class TextAnnotation : Annotation { public string Text { get; set; } = ""; public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8); public bool IsMultiline { get; set; } }
    public class CalloutAnnotation : TextAnnotation { public CalloutStyle CalloutStyle { get; set; } }
    public class RectangleAnnotation : TextAnnotation { }
    public class LineAnnotation : Annotation { public bool IsInfinitive { get; set; } public LineAnchorCapStyle StartCap { get; set; } public LineAnchorCapStyle EndCap { get; set; } }
    public class VerticalLineAnnotation : LineAnnotation { }
    public class HorizontalLineAnnotation : LineAnnotation { }
    public class ArrowAnnotation : Annotation { public int ArrowSize { get; set; } = 5; }
}
