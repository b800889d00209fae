// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which Mono doesn't implement: the control, its drawing and mouse work.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartPaintEventArgs : EventArgs { }
    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public object Object { get; internal set; }
        public ChartArea ChartArea { get; internal set; }
        public Axis Axis { get; internal set; }
        public Series Series { get; internal set; }
        public int PointIndex { get; internal set; } = -1;
    }
    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(int x, int y, string text, HitTestResult result) { X = x; Y = y; Text = text; HitTestResult = result; }
        public int X { get; }
        public int Y { get; }
        public string Text { get; set; }
        public HitTestResult HitTestResult { get; }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] Colors = { Color.RoyalBlue, Color.Orange, Color.Firebrick, Color.SeaGreen, Color.Purple, Color.SaddleBrown, Color.Gray };
        RectangleF legendRect; ToolTip tip; string tipText; ChartArea selecting;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            ChartAreas = new ChartAreaCollection { Chart = this }; Series = new SeriesCollection { Chart = this }; Legends = new LegendCollection { Chart = this };
            Titles = new TitleCollection { Chart = this }; Annotations = new AnnotationCollection { Chart = this };
            BackColor = Color.White;
        }
        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }
        public LegendCollection Legends { get; }
        public TitleCollection Titles { get; }
        public AnnotationCollection Annotations { get; }
        public NamedImagesCollection Images { get; } = new NamedImagesCollection();
        public AntiAliasingStyles AntiAliasing { get; set; } = AntiAliasingStyles.All;
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;
        public Color[] PaletteCustomColors { get; set; } = new Color[0];
        public object DataSource { get; set; }
        public event EventHandler Customize;
        public event EventHandler<ChartPaintEventArgs> PostPaint;
        public event EventHandler<ToolTipEventArgs> GetToolTipText;
        public void BeginInit() { }
        public void EndInit() { }

        Color[] PaletteColors => Palette == ChartColorPalette.None && PaletteCustomColors.Length > 0 ? PaletteCustomColors : Colors;
        Color ColorOf(Series s) => s.Color.IsEmpty ? PaletteColors[Series.IndexOf(s) % PaletteColors.Length] : s.Color;
        public void ApplyPaletteColors() { foreach (var s in Series) s.Color = ColorOf(s); }
        internal ChartArea AreaOf(Series s) => ChartAreas.FirstOrDefault(a => a.Name == s.ChartArea) ?? ChartAreas.FirstOrDefault();

        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (var b = new Bitmap(Width > 0 ? Width : 300, Height > 0 ? Height : 300))
            {
                using (var g = Graphics.FromImage(b)) Draw(g, new Rectangle(Point.Empty, b.Size));
                b.Save(imageStream, format == ChartImageFormat.Png ? ImageFormat.Png : format == ChartImageFormat.Bmp ? ImageFormat.Bmp : format == ChartImageFormat.Gif ? ImageFormat.Gif : ImageFormat.Jpeg);
            }
        }
        public void SaveImage(string imageFileName, ChartImageFormat format) { using (var f = File.Create(imageFileName)) SaveImage(f, format); }

        protected override void OnPaint(PaintEventArgs e) { Draw(e.Graphics, ClientRectangle); base.OnPaint(e); }

        /// <summary>Places titles at the top, the legend at the right and the areas in what is left (stacked, unless placed in percent).</summary>
        internal RectangleF PlaceAreas(ChartArea which, Rectangle? bounds = null)
        {
            RectangleF r = bounds ?? ClientRectangle;
            foreach (var t in Titles.Where(t => t.Text != "")) { r.Y += t.Font.Height + 4; r.Height -= t.Font.Height + 4; }
            legendRect = RectangleF.Empty;
            int lines = LegendLines().Count();
            if (lines > 0) { legendRect = new RectangleF(r.Right - 150, r.Top, 145, lines * (Font.Height + 4) + 16); r.Width -= 150; }
            var auto = ChartAreas.Where(a => a.Visible && a.Position.Auto).ToList();
            foreach (var a in ChartAreas.Where(a => a.Visible))
            {
                var p = a.Position; int i = auto.IndexOf(a);
                var box = p.Auto ? new RectangleF(r.X, r.Y + r.Height * i / auto.Count, r.Width, r.Height / auto.Count)
                    : new RectangleF(r.X + r.Width * p.X / 100, r.Y + r.Height * p.Y / 100, r.Width * p.Width / 100, r.Height * p.Height / 100);
                a.Plot = RectangleF.FromLTRB(box.Left + 60, box.Top + 10, box.Right - (Y2On(a) ? 60 : 20), box.Bottom - 40);
            }
            return which?.Plot ?? RectangleF.Empty;
        }
        static bool Y2On(ChartArea a) => a.AxisY2.Enabled == AxisEnabled.True || a.AxisY2.Enabled == AxisEnabled.Auto && a.SeriesIn.Any(s => s.YAxisType == AxisType.Secondary);

        System.Collections.Generic.IEnumerable<Tuple<string, Color, bool>> LegendLines() =>
            Legends.Where(l => l.Enabled).SelectMany(l => Series.Where(s => s.IsVisibleInLegend && s.Enabled).Select(s => Tuple.Create(s.LegendText != "" ? s.LegendText : s.Name, ColorOf(s), true))
                .Concat(l.CustomItems.Select(i => Tuple.Create(i.Name, i.Color.IsEmpty ? i.MarkerColor : i.Color, i.ImageStyle == LegendImageStyle.Line))));

        static Pen PenOf(Color c, float w, ChartDashStyle d)
        {
            var pen = new Pen(c, w);
            if (d == ChartDashStyle.Dash) pen.DashStyle = DashStyle.Dash; else if (d == ChartDashStyle.DashDot) pen.DashStyle = DashStyle.DashDot;
            else if (d == ChartDashStyle.DashDotDot) pen.DashStyle = DashStyle.DashDotDot; else if (d == ChartDashStyle.Dot) pen.DashStyle = DashStyle.Dot;
            return pen;
        }

        void Draw(Graphics g, Rectangle bounds)
        {
            Customize?.Invoke(this, EventArgs.Empty);
            PlaceAreas(null, bounds);
            using (var bg = new SolidBrush(BackColor)) g.FillRectangle(bg, bounds);
            g.SmoothingMode = AntiAliasing.HasFlag(AntiAliasingStyles.Graphics) ? SmoothingMode.AntiAlias : SmoothingMode.None;
            float top = bounds.Top;
            foreach (var t in Titles.Where(t => t.Text != ""))
            {
                using (var b = new SolidBrush(t.ForeColor)) g.DrawString(t.Text, t.Font, b, new RectangleF(bounds.Left, top + 2, bounds.Width, t.Font.Height + 2), new StringFormat { Alignment = StringAlignment.Center });
                top += t.Font.Height + 4;
            }
            float y = legendRect.Top + 10;
            var legend = Legends.FirstOrDefault(l => l.Enabled);
            if (!legendRect.IsEmpty && !legend.BackColor.IsEmpty) using (var b = new SolidBrush(legend.BackColor)) g.FillRectangle(b, legendRect);
            if (!legendRect.IsEmpty && !legend.BorderColor.IsEmpty) using (var p = new Pen(legend.BorderColor, legend.BorderWidth)) g.DrawRectangle(p, legendRect.X, legendRect.Y, legendRect.Width, legendRect.Height);
            foreach (var l in LegendLines())
            {
                using (var p = new Pen(l.Item2, 3)) if (l.Item3) g.DrawLine(p, legendRect.Left + 5, y + 7, legendRect.Left + 25, y + 7); else g.DrawRectangle(p, legendRect.Left + 10, y + 3, 8, 8);
                g.DrawString(l.Item1, Font, Brushes.Black, legendRect.Left + 30, y);
                y += Font.Height + 4;
            }
            var areas = ChartAreas.Where(a => a.Visible && a.Plot.Width > 0 && a.Plot.Height > 0).ToList();
            foreach (var a in areas) a.Fix(true);
            try { foreach (var a in areas) DrawArea(g, a); DrawAnnotations(g); }
            finally { foreach (var a in areas) a.Fix(false); }
            PostPaint?.Invoke(this, new ChartPaintEventArgs());
        }

        void DrawArea(Graphics g, ChartArea a)
        {
            var r = a.Plot;
            DrawAxis(g, a.AxisX, r); DrawAxis(g, a.AxisY, r);
            if (Y2On(a)) DrawAxis(g, a.AxisY2, r);
            if (a.BorderDashStyle != ChartDashStyle.NotSet) using (var p = PenOf(a.BorderColor, a.BorderWidth, a.BorderDashStyle)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
            var clip = g.Clip; g.SetClip(r);
            foreach (var c in new[] { a.CursorX, a.CursorY })
            {
                var x = a.CursorX == c; var ax = x ? a.AxisX : a.AxisY;
                if (!double.IsNaN(c.SelectionStart) && !double.IsNaN(c.SelectionEnd) && c.SelectionStart != c.SelectionEnd)
                {
                    float p0 = (float)ax.ValueToPixelPosition(Math.Min(c.SelectionStart, c.SelectionEnd)), p1 = (float)ax.ValueToPixelPosition(Math.Max(c.SelectionStart, c.SelectionEnd));
                    using (var b = new SolidBrush(Color.FromArgb(120, c.SelectionColor))) g.FillRectangle(b, x ? RectangleF.FromLTRB(p0, r.Top, p1, r.Bottom) : RectangleF.FromLTRB(r.Left, p1, r.Right, p0));
                }
                if (!double.IsNaN(c.Position))
                {
                    float p = (float)ax.ValueToPixelPosition(c.Position);
                    using (var pen = new Pen(c.LineColor)) if (x) g.DrawLine(pen, p, r.Top, p, r.Bottom); else g.DrawLine(pen, r.Left, p, r.Right, p);
                }
            }
            foreach (var s in a.SeriesIn.Where(s => s.Enabled))
            {
                var ay = s.YAxisType == AxisType.Secondary ? a.AxisY2 : a.AxisY;
                using (var pen = new Pen(ColorOf(s), s.BorderWidth))
                {
                    PointF? last = null;
                    foreach (var pt in s.Points)
                    {
                        if (pt.IsEmpty || double.IsNaN(pt.YValues[0])) { last = null; continue; }
                        var q = new PointF(Px(a.AxisX.ValueToPixelPosition(pt.XValue)), Px(ay.ValueToPixelPosition(pt.YValues[0])));
                        if (float.IsNaN(q.X) || float.IsNaN(q.Y)) { last = null; continue; }
                        if (last != null && s.ChartType != SeriesChartType.Point) g.DrawLine(pen, last.Value, q);
                        DataPointCustomProperties m = pt.MarkerStyle != MarkerStyle.None ? pt : (DataPointCustomProperties)s;
                        if (m.MarkerStyle != MarkerStyle.None)
                            using (var b = new SolidBrush(m.MarkerColor.IsEmpty ? pen.Color : m.MarkerColor)) g.FillEllipse(b, q.X - m.MarkerSize / 2f, q.Y - m.MarkerSize / 2f, m.MarkerSize, m.MarkerSize);
                        last = q;
                    }
                }
            }
            g.Clip = clip;
        }

        static float Px(double v) => (float)Math.Max(-1e6, Math.Min(1e6, v));

        /// <summary>The axis line with labels (and grid lines) at each step of its view.</summary>
        void DrawAxis(Graphics g, Axis ax, RectangleF r)
        {
            if (ax.Enabled == AxisEnabled.False) return;
            bool x = ax.Kind == 0; float edge = x ? r.Bottom : ax.Kind == 1 ? r.Left : r.Right;
            using (var pen = new Pen(Color.Black, ax.LineWidth)) if (x) g.DrawLine(pen, r.Left, edge, r.Right, edge); else g.DrawLine(pen, edge, r.Top, edge, r.Bottom);
            var fmt = new StringFormat { Alignment = x ? StringAlignment.Center : ax.Kind == 1 ? StringAlignment.Far : StringAlignment.Near, LineAlignment = x ? StringAlignment.Near : StringAlignment.Center };
            var brush = new SolidBrush(ax.LabelStyle.ForeColor);
            void Label(double v, string text)
            {
                float p = (float)ax.ValueToPixelPosition(v);
                if (ax.LabelStyle.Enabled) g.DrawString(text, ax.LabelStyle.Font, brush, x ? new PointF(p, edge + 3) : new PointF(ax.Kind == 1 ? edge - 3 : edge + 3, p), fmt);
                if (ax.MajorGrid.Enabled && ax.MajorGrid.LineDashStyle != ChartDashStyle.NotSet && ax.Kind < 2)
                    using (var gp = PenOf(ax.MajorGrid.LineColor, 1, ax.MajorGrid.LineDashStyle)) if (x) g.DrawLine(gp, p, r.Top, p, r.Bottom); else g.DrawLine(gp, r.Left, p, r.Right, p);
            }
            double lo = ax.ScaleView.ViewMinimum, hi = ax.ScaleView.ViewMaximum;
            if (ax.CustomLabels.Count > 0)
                foreach (var c in ax.CustomLabels) { double v = (c.FromPosition + c.ToPosition) / 2; if (v >= lo && v <= hi) Label(v, c.Text); }
            else if (hi > lo)
            {
                double step = ax.Interval > 0 ? ax.Interval : Axis.Step(hi - lo, ax.IntervalAutoMode == IntervalAutoMode.VariableCount ? Math.Max(2, (x ? r.Width : r.Height) / 100) : 5);
                bool date = x && ax.Area.SeriesIn.Any(s => s.XValueType == ChartValueType.DateTime);
                for (double v = Math.Ceiling((lo - ax.IntervalOffset) / step) * step + ax.IntervalOffset; v <= hi + step / 1e6 && (hi - lo) / step < 200; v += step)
                    Label(v, date ? DateTime.FromOADate(v).ToString(ax.LabelStyle.Format == "" ? "g" : ax.LabelStyle.Format) : v.ToString(ax.LabelStyle.Format == "" ? "G6" : ax.LabelStyle.Format));
            }
            brush.Dispose();
            if (ax.Title == "") return;
            using (var b = new SolidBrush(ax.TitleForeColor))
                if (x) g.DrawString(ax.Title, ax.TitleFont, b, new RectangleF(r.Left, edge + 20, r.Width, 20), new StringFormat { Alignment = StringAlignment.Center });
                else
                {
                    var st = g.Save();
                    g.TranslateTransform(ax.Kind == 1 ? edge - 58 : edge + 58, r.Top + r.Height / 2); g.RotateTransform(ax.Kind == 1 ? -90 : 90);
                    g.DrawString(ax.Title, ax.TitleFont, b, 0, 0, new StringFormat { Alignment = StringAlignment.Center });
                    g.Restore(st);
                }
        }

        /// <summary>Where an annotation is anchored: its data point, its axes' values, or X/Y in percent of the chart.</summary>
        PointF? AnchorOf(Annotation n)
        {
            var d = n.AnchorDataPoint;
            if (d?.Series?.Chart == this)
            {
                var a = AreaOf(d.Series);
                return new PointF((float)a.AxisX.ValueToPixelPosition(d.XValue), (float)(d.Series.YAxisType == AxisType.Secondary ? a.AxisY2 : a.AxisY).ValueToPixelPosition(d.YValues[0]));
            }
            if (n.AxisX != null && n.AxisY != null && !double.IsNaN(n.AnchorX) && !double.IsNaN(n.AnchorY))
                return new PointF((float)n.AxisX.ValueToPixelPosition(n.AnchorX), (float)n.AxisY.ValueToPixelPosition(n.AnchorY));
            if (double.IsNaN(n.X) || double.IsNaN(n.Y)) return null;
            return new PointF((float)(n.X * Width / 100), (float)(n.Y * Height / 100));
        }

        void DrawAnnotations(Graphics g)
        {
            var area = ChartAreas.FirstOrDefault(a => a.Visible);
            foreach (var n in Annotations.Where(n => n.Visible))
            {
                var at = AnchorOf(n);
                if (at == null || area == null) continue;
                var p = at.Value; var r = area.Plot;
                using (var pen = PenOf(n.LineColor, n.LineWidth, n.LineDashStyle))
                    if (n is VerticalLineAnnotation) g.DrawLine(pen, p.X, r.Top, p.X, r.Bottom);
                    else if (n is HorizontalLineAnnotation) g.DrawLine(pen, r.Left, p.Y, r.Right, p.Y);
                    else if (n is TextAnnotation t)
                    {
                        var s = g.MeasureString(t.Text, t.Font);
                        var box = new RectangleF(p.X + 10, p.Y - s.Height - 10, s.Width + 4, s.Height + 2);
                        if (!n.BackColor.IsEmpty) using (var b = new SolidBrush(n.BackColor)) g.FillRectangle(b, box);
                        if (n is CalloutAnnotation || n is RectangleAnnotation) { g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height); g.DrawLine(pen, p, new PointF(box.Left, box.Bottom)); }
                        using (var b = new SolidBrush(n.ForeColor)) g.DrawString(t.Text, t.Font, b, box.X + 2, box.Y + 1);
                    }
            }
        }

        internal HitTestResult HitTest(int x, int y)
        {
            var h = new HitTestResult();
            if (legendRect.Contains(x, y)) { h.ChartElementType = ChartElementType.LegendArea; h.Object = Legends.FirstOrDefault(); return h; }
            foreach (var a in ChartAreas.Where(a => a.Visible))
            {
                var r = a.Plot; h.ChartArea = a;
                if (r.Contains(x, y))
                {
                    h.ChartElementType = ChartElementType.PlottingArea; h.Object = a;
                    double best = 36; a.Fix(true);
                    foreach (var s in a.SeriesIn.Where(s => s.Enabled))
                        for (int i = 0; i < s.Points.Count; i++)
                        {
                            var pt = s.Points[i]; var ay = s.YAxisType == AxisType.Secondary ? a.AxisY2 : a.AxisY;
                            double dx = a.AxisX.ValueToPixelPosition(pt.XValue) - x, dy = ay.ValueToPixelPosition(pt.YValues[0]) - y;
                            if (dx * dx + dy * dy < best) { best = dx * dx + dy * dy; h.ChartElementType = ChartElementType.DataPoint; h.Object = pt; h.Series = s; h.PointIndex = i; }
                        }
                    a.Fix(false);
                    return h;
                }
                var axis = x < r.Left && y >= r.Top && y <= r.Bottom ? a.AxisY : y > r.Bottom && x >= r.Left && x <= r.Right ? a.AxisX : null;
                if (axis != null) { h.ChartElementType = ChartElementType.Axis; h.Axis = axis; h.Object = axis; return h; }
            }
            return new HitTestResult();
        }

        /// <summary>The areas' cursors follow a left-button press and drag where the user may move or select them.</summary>
        void MoveCursors(ChartArea a, Point at, bool start)
        {
            foreach (var c in new[] { a.CursorX, a.CursorY })
            {
                double v = c.At(new PointF(Math.Max(a.Plot.Left, Math.Min(at.X, a.Plot.Right)), Math.Max(a.Plot.Top, Math.Min(at.Y, a.Plot.Bottom))));
                if (c.IsUserEnabled) c.Position = v;
                if (c.IsUserSelectionEnabled) { if (start) c.SelectionStart = v; c.SelectionEnd = v; }
            }
            Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            selecting = e.Button == MouseButtons.Left ? ChartAreas.FirstOrDefault(a => a.Visible && a.Plot.Contains(e.Location)) : null;
            if (selecting != null) MoveCursors(selecting, e.Location, true);
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (selecting != null && e.Button == MouseButtons.Left) MoveCursors(selecting, e.Location, false);
            else if (e.Button == MouseButtons.None && GetToolTipText != null)
            {
                var h = HitTest(e.X, e.Y); var p = h.Object as DataPoint;
                var text = p == null ? "" : (p.ToolTip != "" ? p.ToolTip : h.Series.ToolTip).Replace("#VALY", p.YValues[0].ToString()).Replace("#VALX", p.XValue.ToString());
                var args = new ToolTipEventArgs(e.X, e.Y, text, h);
                GetToolTipText(this, args);
                if (args.Text != tipText) (tip = tip ?? new ToolTip()).SetToolTip(this, tipText = args.Text);
            }
            base.OnMouseMove(e);
        }
        /// <summary>A selection dragged on a zoomable axis zooms the view to it.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (selecting != null)
                foreach (var c in new[] { selecting.CursorX, selecting.CursorY })
                    if (c.IsUserSelectionEnabled && c.Axis.ScaleView.Zoomable && !double.IsNaN(c.SelectionStart) && c.SelectionStart != c.SelectionEnd)
                    {
                        c.Axis.ScaleView.Zoom(c.SelectionStart, c.SelectionEnd);
                        c.SelectionStart = c.SelectionEnd = double.NaN;
                    }
            selecting = null;
            base.OnMouseUp(e);
        }
    }
}
