// Stand-in for Telerik Reporting: lays the report's items out on pages and draws them on any canvas (screen, printer, PDF).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    /// <summary>One item placed on a page; x, y, width, height in points.</summary>
    internal class Placed
    {
        public RectangleF R;
        public ReportItemBase Item;
        public object Data;
    }

    internal class RenderedPage
    {
        public float Width, Height;
        public int Number, Count;
        public readonly List<Placed> Items = new List<Placed>();
    }

    /// <summary>What a target draws on: points as the unit, origin at the page's top left.</summary>
    internal interface ICanvas
    {
        void Fill(RectangleF r, Color c);
        void Line(float x1, float y1, float x2, float y2, Color c, float width);
        SizeF Measure(string text, Style style);
        void Text(string text, PointF at, Style style);
        void Image(Image image, RectangleF r);
    }

    internal static class Layout
    {
        class Block { public float Top, Height; public List<Placed> Items = new List<Placed>(); }

        static float Pt(Unit u) => (float)u.Points;

        static readonly Bitmap measureBitmap = new Bitmap(1, 1);

        /// <summary>The pages of a report, or of every report of a book one after the other.</summary>
        public static List<RenderedPage> Render(IReportDocument doc)
        {
            var pages = new List<RenderedPage>();
            if (doc is Report report) pages.AddRange(Render(report));
            else if (doc is ReportBook book)
            {
                foreach (var r in book.Reports) pages.AddRange(Render(r));
                foreach (var s in book.ReportSources)
                    if (s is InstanceReportSource i && i.ReportDocument != null) pages.AddRange(Render(i.ReportDocument));
            }
            return pages;
        }

        static List<RenderedPage> Render(Report report)
        {
            var ps = report.PageSettings;
            float w = Pt(ps.PaperSize.Width), h = Pt(ps.PaperSize.Height);
            if (ps.Landscape) { var t = w; w = h; h = t; }
            float left = Pt(ps.Margins.Left), top = Pt(ps.Margins.Top), bottom = h - Pt(ps.Margins.Bottom);
            var sections = report.Items.OfType<ReportSectionBase>().Where(s => s.Visible).ToList();
            var header = sections.OfType<PageHeaderSection>().FirstOrDefault();
            var footer = sections.OfType<PageFooterSection>().FirstOrDefault();
            float contentTop = top + (header != null ? Pt(header.Height) : 0);
            float contentBottom = bottom - (footer != null ? Pt(footer.Height) : 0);

            // Body order: report header, group headers outer to inner, detail (once per record), group footers, report footer.
            var body = new List<ReportSectionBase>();
            body.AddRange(sections.OfType<ReportHeaderSection>());
            foreach (var g in report.Groups) if (g.GroupHeader != null && g.GroupHeader.Visible) body.Add(g.GroupHeader);
            var detail = sections.OfType<DetailSection>().FirstOrDefault();
            var footers = new List<ReportSectionBase>();
            foreach (var g in report.Groups) if (g.GroupFooter != null && g.GroupFooter.Visible) footers.Insert(0, g.GroupFooter);
            footers.AddRange(sections.OfType<ReportFooterSection>());

            var pages = new List<RenderedPage>();
            RenderedPage page = null;
            float cursor = 0;
            Action newPage = () => { page = new RenderedPage { Width = w, Height = h }; pages.Add(page); cursor = contentTop; };
            newPage();
            Action<ReportSectionBase, object> flow = (section, data) =>
            {
                if ((section.PageBreak == PageBreak.Before || section.PageBreak == PageBreak.BeforeAndAfter) && cursor > contentTop) newPage();
                float extent;
                var blocks = LayoutItems(section.Items, data, Pt(section.Height), out extent);
                float shift = 0;
                foreach (var b in blocks)
                {
                    float y = cursor + b.Top + shift;
                    if (y + b.Height > contentBottom && y > contentTop + 0.5f)
                    {
                        float oldBase = cursor + b.Top;
                        newPage();
                        shift = contentTop - oldBase;
                        y = contentTop;
                    }
                    foreach (var p in b.Items) { p.R.Offset(left, y); page.Items.Add(p); }
                }
                cursor = cursor + extent + shift;
                if (cursor > contentBottom) newPage();
                if (section.PageBreak == PageBreak.After || section.PageBreak == PageBreak.BeforeAndAfter) newPage();
            };
            foreach (var s in body) flow(s, report.DataSource);
            if (detail != null) foreach (var record in Records(report.DataSource)) flow(detail, record);
            foreach (var s in footers) flow(s, report.DataSource);
            if (pages.Count > 1 && pages[pages.Count - 1].Items.Count == 0) pages.RemoveAt(pages.Count - 1);

            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].Number = i + 1;
                pages[i].Count = pages.Count;
                if (header != null) Stamp(pages[i], header, left, top, report.DataSource);
                if (footer != null) Stamp(pages[i], footer, left, contentBottom, report.DataSource);
            }
            return pages;
        }

        static void Stamp(RenderedPage page, ReportSectionBase section, float x, float y, object data)
        {
            float extent;
            foreach (var b in LayoutItems(section.Items, data, Pt(section.Height), out extent))
                foreach (var p in b.Items) { p.R.Offset(x, y + b.Top); page.Items.Add(p); }
        }

        /// <summary>The records a data source stands for: an enumerable gives its elements, anything else itself.</summary>
        static IEnumerable<object> Records(object source)
        {
            if (source is ObjectDataSource ods)
            {
                source = ods.DataSource;
                if (source != null && !string.IsNullOrEmpty(ods.DataMember))
                {
                    var t = source.GetType();
                    var prop = t.GetProperty(ods.DataMember);
                    var field = t.GetField(ods.DataMember);
                    var method = t.GetMethod(ods.DataMember, Type.EmptyTypes);
                    source = prop != null ? prop.GetValue(source) : field != null ? field.GetValue(source) : method?.Invoke(source, null);
                }
            }
            if (source is System.Data.DataTable dt) source = dt.DefaultView;
            if (source is IEnumerable e && !(source is string)) return e.Cast<object>();
            return new[] { source };
        }

        /// <summary>
        /// Items of a section as blocks (a table gives one block a row) with tops relative to the
        /// section. An item that grows pushes down the items that stood below it.
        /// </summary>
        static List<Block> LayoutItems(IEnumerable<ReportItemBase> items, object data, float sectionHeight, out float extent)
        {
            var blocks = new List<Block>();
            var growth = new List<KeyValuePair<float, float>>();
            extent = sectionHeight;
            foreach (var item in items.Where(i => i.Visible && i.Style.Visible).OrderBy(i => i.Top.Points))
            {
                float x = Pt(item.Left), y0 = Pt(item.Top), w = Pt(item.Width), h = Pt(item.Height);
                float y = y0 + growth.Where(g => g.Key <= y0 + 0.01f).Sum(g => g.Value);
                float used;
                if (item is Table table) used = LayoutTable(table, x, y, data, blocks);
                else
                {
                    used = h;
                    if (item is TextItemBase t && t.CanGrow)
                        used = Math.Max(h, TextHeight(Evaluate(t, data, 0, 0), t.Style, w));
                    var b = new Block { Top = y, Height = used };
                    b.Items.Add(new Placed { R = new RectangleF(x, 0, w, used), Item = item, Data = data });
                    blocks.Add(b);
                }
                if (used > h) growth.Add(new KeyValuePair<float, float>(y0 + h, used - h));
                extent = Math.Max(extent, y + used);
            }
            extent = Math.Max(extent, sectionHeight + growth.Sum(g => g.Value));
            return blocks.OrderBy(b => b.Top).ToList();
        }

        static float LayoutTable(Table table, float x, float y, object data, List<Block> blocks)
        {
            // A column whose group is hidden takes no room.
            var widths = table.Body.Columns.Select((c, i) => i < table.ColumnGroups.Count && !table.ColumnGroups[i].Visible ? 0 : Pt(c.Width)).ToList();
            float top = y;
            var head = new Block { Top = y };
            float cx = x;
            for (int c = 0; c < widths.Count; c++)
            {
                var cell = c < table.ColumnGroups.Count ? table.ColumnGroups[c].ReportItem : null;
                if (cell != null && cell.Visible && widths[c] > 0)
                {
                    head.Height = Math.Max(head.Height, Pt(cell.Height));
                    head.Items.Add(new Placed { R = new RectangleF(cx, 0, widths[c], 0), Item = cell, Data = data });
                }
                cx += widths[c];
            }
            if (head.Items.Count > 0)
            {
                foreach (var p in head.Items) p.R.Height = head.Height;
                blocks.Add(head);
                y += head.Height;
            }
            if (table.DataSource == null) table.OnNeedDataSource();
            var records = table.DataSource == null ? new object[] { data } : Records(table.DataSource);
            foreach (var record in records)
            {
                for (int r = 0; r < table.Body.Rows.Count; r++)
                {
                    var block = new Block { Top = y, Height = Pt(table.Body.Rows[r].Height) };
                    cx = x;
                    for (int c = 0; c < widths.Count; c++)
                    {
                        ReportItemBase cell;
                        if (table.Body.Cells.TryGetValue((r, c), out cell) && cell.Visible && widths[c] > 0)
                        {
                            if (cell is TextItemBase t && t.CanGrow)
                                block.Height = Math.Max(block.Height, TextHeight(Evaluate(t, record, 0, 0), t.Style, widths[c]));
                            block.Items.Add(new Placed { R = new RectangleF(cx, 0, widths[c], 0), Item = cell, Data = record });
                        }
                        cx += widths[c];
                    }
                    foreach (var p in block.Items) p.R.Height = block.Height;
                    blocks.Add(block);
                    y += block.Height;
                }
            }
            return y - top;
        }

        /// <summary>
        /// The text of an item. "=a + b" joins quoted texts, Fields.Name of the record, PageNumber,
        /// PageCount and Now(); "{...}" inside plain text is one such term.
        /// </summary>
        internal static string Evaluate(TextItemBase item, object record, int page, int count)
        {
            string value = item.Value ?? "";
            if (item is HtmlTextBox)
                value = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(value, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]*>", ""));
            if (value.StartsWith("="))
                return string.Concat(Regex.Matches(value.Substring(1), "\"[^\"]*\"|[^+]+").Cast<Match>().Select(m => Term(m.Value.Trim(), record, page, count)));
            return Regex.Replace(value, @"\{([^{}]+)\}", m => Term(m.Groups[1].Value.Trim(), record, page, count));
        }

        static string Term(string term, object record, int page, int count)
        {
            if (term.StartsWith("\"")) return term.Trim('"');
            if (term == "PageNumber" || term == "Page") return page.ToString();
            if (term == "PageCount") return count.ToString();
            if (term == "Now()") return DateTime.Now.ToString();
            if (term.StartsWith("Fields.") && record != null)
            {
                string name = term.Substring(7);
                var prop = TypeDescriptor.GetProperties(record).Find(name, true);
                var field = record.GetType().GetField(name);
                return Convert.ToString(prop != null ? prop.GetValue(record) : field?.GetValue(record));
            }
            return term;
        }

        /// <summary>Splits text into lines that fit the width, breaking at spaces.</summary>
        static List<string> Wrap(string text, Style style, float width, Func<string, float> measure)
        {
            var lines = new List<string>();
            foreach (var para in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (var word in para.Replace("\t", "    ").Split(' '))
                {
                    string tryLine = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && measure(tryLine) > width) { lines.Add(line); line = word; }
                    else line = tryLine;
                }
                lines.Add(line);
            }
            return lines;
        }

        static float Inner(Style s, float width) => width - Pt(s.Padding.Left) - Pt(s.Padding.Right);

        static float TextHeight(string text, Style style, float width)
        {
            using (var g = Graphics.FromImage(measureBitmap))
            {
                var canvas = new GdiCanvas(g);
                var lines = Wrap(text, style, Inner(style, width), s => canvas.Measure(s, style).Width);
                return lines.Count * canvas.Measure("Ag", style).Height + Pt(style.Padding.Top) + Pt(style.Padding.Bottom);
            }
        }

        /// <summary>Draws a laid-out page: backgrounds, borders, text and pictures.</summary>
        internal static void Draw(RenderedPage page, ICanvas canvas)
        {
            foreach (var p in page.Items)
            {
                var s = p.Item.Style;
                var r = p.R;
                if (s.BackgroundColor.A > 0) canvas.Fill(r, s.BackgroundColor);
                if (p.Item is TextItemBase t)
                {
                    string text = Evaluate(t, p.Data, page.Number, page.Count);
                    float inner = Inner(s, r.Width);
                    var lines = t.TextWrap ? Wrap(text, s, inner, x => canvas.Measure(x, s).Width) : text.Replace("\r\n", "\n").Split('\n').ToList();
                    float lh = canvas.Measure("Ag", s).Height;
                    float y = r.Top + Pt(s.Padding.Top);
                    float free = r.Height - Pt(s.Padding.Top) - Pt(s.Padding.Bottom) - lines.Count * lh;
                    if (s.VerticalAlign == VerticalAlign.Middle) y += Math.Max(0, free / 2);
                    else if (s.VerticalAlign == VerticalAlign.Bottom) y += Math.Max(0, free);
                    foreach (var line in lines)
                    {
                        float lw = canvas.Measure(line, s).Width, x = r.Left + Pt(s.Padding.Left);
                        if (s.TextAlign == HorizontalAlign.Center) x += (inner - lw) / 2;
                        else if (s.TextAlign == HorizontalAlign.Right) x += inner - lw;
                        if (line.Length > 0) canvas.Text(line, new PointF(x, y), s);
                        y += lh;
                    }
                }
                else if (p.Item is PictureBox pb)
                {
                    Image img = pb.Value as Image;
                    if (img == null && pb.Value is string path && System.IO.File.Exists(path)) img = System.Drawing.Image.FromFile(path);
                    if (img != null) canvas.Image(img, Fit(img, r, pb.Sizing));
                }
                Borders(canvas, s, r);
            }
        }

        static RectangleF Fit(Image img, RectangleF r, ImageSizeMode mode)
        {
            float iw = img.Width * 72f / Math.Max(1f, img.HorizontalResolution), ih = img.Height * 72f / Math.Max(1f, img.VerticalResolution);
            if (mode == ImageSizeMode.Stretch) return r;
            if (mode == ImageSizeMode.ScaleProportional)
            {
                float k = Math.Min(r.Width / iw, r.Height / ih);
                iw *= k; ih *= k;
                return new RectangleF(r.Left + (r.Width - iw) / 2, r.Top + (r.Height - ih) / 2, iw, ih);
            }
            if (mode == ImageSizeMode.Center) return new RectangleF(r.Left + (r.Width - iw) / 2, r.Top + (r.Height - ih) / 2, iw, ih);
            return new RectangleF(r.Left, r.Top, iw, ih);
        }

        static void Borders(ICanvas canvas, Style s, RectangleF r)
        {
            var b = s.BorderStyle;
            Action<BorderType?, Unit?, Color?, float, float, float, float> side = (type, width, color, x1, y1, x2, y2) =>
            {
                if ((type ?? b.Default) != BorderType.None)
                    canvas.Line(x1, y1, x2, y2, color ?? s.BorderColor.Default, Pt(width ?? s.BorderWidth.Default));
            };
            side(b.Top, s.BorderWidth.Top, s.BorderColor.Top, r.Left, r.Top, r.Right, r.Top);
            side(b.Bottom, s.BorderWidth.Bottom, s.BorderColor.Bottom, r.Left, r.Bottom, r.Right, r.Bottom);
            side(b.Left, s.BorderWidth.Left, s.BorderColor.Left, r.Left, r.Top, r.Left, r.Bottom);
            side(b.Right, s.BorderWidth.Right, s.BorderColor.Right, r.Right, r.Top, r.Right, r.Bottom);
        }
    }

    /// <summary>System.Drawing target: screen pages, page images and the printer. Points are scaled to the device's pixels here.</summary>
    internal class GdiCanvas : ICanvas
    {
        readonly Graphics g;
        readonly float k;
        readonly GraphicsUnit unit;
        // A printer's page is drawn in points: Mono's printing surface places and sizes text in points whatever the page unit.
        public GdiCanvas(Graphics g, bool printer = false) { this.g = g; g.PageUnit = unit = printer ? GraphicsUnit.Point : GraphicsUnit.Pixel; k = printer ? 1f : g.DpiX / 72f; g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; }

        System.Drawing.Font FontOf(Style s)
        {
            var f = s.Font;
            var style = (f.Bold ? FontStyle.Bold : 0) | (f.Italic ? FontStyle.Italic : 0) | (f.Underline ? FontStyle.Underline : 0) | (f.Strikeout ? FontStyle.Strikeout : 0);
            return new System.Drawing.Font(f.Name, Math.Max(1f, (float)f.Size.Points) * k, style, unit);
        }

        RectangleF Px(RectangleF r) => new RectangleF(r.X * k, r.Y * k, r.Width * k, r.Height * k);
        public void Fill(RectangleF r, Color c) { using (var b = new SolidBrush(c)) g.FillRectangle(b, Px(r)); }
        public void Line(float x1, float y1, float x2, float y2, Color c, float width) { using (var p = new Pen(c, width * k)) g.DrawLine(p, x1 * k, y1 * k, x2 * k, y2 * k); }

        public SizeF Measure(string text, Style style)
        {
            using (var f = FontOf(style))
            {
                var size = g.MeasureString(text, f, PointF.Empty, StringFormat.GenericTypographic);
                return new SizeF(size.Width / k, size.Height / k);
            }
        }

        public void Text(string text, PointF at, Style style)
        {
            using (var f = FontOf(style))
            using (var b = new SolidBrush(style.Color))
                g.DrawString(text, f, b, new PointF(at.X * k, at.Y * k), StringFormat.GenericTypographic);
        }

        public void Image(Image image, RectangleF r) => g.DrawImage(image, Px(r));
    }
}
