// Stand-in for Telerik Reporting (Telerik.Reporting.Processing): prints reports and renders them to PDF (through PDFsharp) or to images.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }
        public string MimeType { get; internal set; }
        public string Extension { get; internal set; }
        public string DocumentName { get; internal set; }
        public bool HasErrors => Errors.Length > 0;
        public Exception[] Errors { get; internal set; } = new Exception[0];
    }

    public class ReportProcessor
    {
        internal static List<RenderedPage> Pages(ReportSource source)
            => Layout.Render((source as InstanceReportSource)?.ReportDocument);

        /// <summary>Prints every page on the printer the settings name (the default printer when null).</summary>
        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
            var pages = Pages(reportSource);
            int next = 0;
            using (var doc = new PrintDocument())
            {
                if (printerSettings != null) doc.PrinterSettings = printerSettings;
                doc.PrintPage += (s, e) =>
                {
                    Layout.Draw(pages[next++], new GdiCanvas(e.Graphics, true));
                    e.HasMorePages = next < pages.Count;
                };
                if (pages.Count > 0) doc.Print();
            }
        }

        /// <summary>
        /// "PDF" gives a PDF document; "IMAGE" gives the pages as a multi-page TIFF, or the first
        /// page in the deviceInfo["OutputFormat"] (PNG, JPEG, BMP, GIF, EMF).
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var pages = Pages(reportSource);
            var name = ((reportSource as InstanceReportSource)?.ReportDocument as Report)?.DocumentName ?? "Report";
            using (var stream = new MemoryStream())
            {
                var result = new RenderingResult { DocumentName = name };
                if (string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                {
                    WritePdf(pages, stream);
                    result.MimeType = "application/pdf";
                    result.Extension = "pdf";
                }
                else if (string.Equals(format, "IMAGE", StringComparison.OrdinalIgnoreCase))
                {
                    string output = (deviceInfo?["OutputFormat"] as string ?? "TIFF").ToUpperInvariant();
                    WriteImage(pages, output, stream);
                    result.Extension = output == "JPEG" ? "jpg" : output == "TIFF" ? "tif" : output.ToLowerInvariant();
                    result.MimeType = "image/" + (output == "JPEG" ? "jpeg" : output == "EMF" ? "x-emf" : output.ToLowerInvariant());
                }
                else throw new NotSupportedException(format);
                result.DocumentBytes = stream.ToArray();
                return result;
            }
        }

        internal static Bitmap PageImage(RenderedPage page, float dpi)
        {
            var bmp = new Bitmap(Math.Max(1, (int)(page.Width * dpi / 72)), Math.Max(1, (int)(page.Height * dpi / 72)));
            bmp.SetResolution(dpi, dpi);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                Layout.Draw(page, new GdiCanvas(g));
            }
            return bmp;
        }

        static void WriteImage(List<RenderedPage> pages, string output, Stream stream)
        {
            if (output != "TIFF")
            {
                var fmt = output == "JPEG" ? ImageFormat.Jpeg : output == "BMP" ? ImageFormat.Bmp : output == "GIF" ? ImageFormat.Gif : output == "EMF" ? ImageFormat.Emf : ImageFormat.Png;
                using (var bmp = PageImage(pages.First(), 96)) bmp.Save(stream, fmt);
                return;
            }
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Tiff.Guid);
            var frames = pages.Select(p => PageImage(p, 96)).ToList();
            var ps = new EncoderParameters(1);
            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
            frames[0].Save(stream, codec, ps);
            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
            foreach (var f in frames.Skip(1)) frames[0].SaveAdd(f, ps);
            ps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
            frames[0].SaveAdd(ps);
            frames.ForEach(f => f.Dispose());
        }

        static void WritePdf(List<RenderedPage> pages, Stream stream)
        {
            if (GlobalFontSettings.FallbackFontResolver == null) GlobalFontSettings.FallbackFontResolver = new FileFontResolver();
            using (var pdf = new PdfDocument())
            {
                foreach (var p in pages)
                {
                    var page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(p.Width);
                    page.Height = XUnit.FromPoint(p.Height);
                    using (var g = XGraphics.FromPdfPage(page)) Layout.Draw(p, new PdfCanvas(g));
                }
                pdf.Save(stream, false);
            }
        }
    }

    /// <summary>PDF target: text is written as PDF text in an embedded font, so it can be read back.</summary>
    internal class PdfCanvas : ICanvas
    {
        readonly XGraphics g;
        public PdfCanvas(XGraphics g) { this.g = g; }

        static XFont FontOf(Style s)
        {
            var f = s.Font;
            var style = (f.Bold ? XFontStyleEx.Bold : 0) | (f.Italic ? XFontStyleEx.Italic : 0) | (f.Underline ? XFontStyleEx.Underline : 0) | (f.Strikeout ? XFontStyleEx.Strikeout : 0);
            return new XFont(f.Name, Math.Max(1.0, f.Size.Points), style);
        }

        public void Fill(RectangleF r, Color c) => g.DrawRectangle(new XSolidBrush(XColor.FromArgb(c.ToArgb())), r.X, r.Y, r.Width, r.Height);
        public void Line(float x1, float y1, float x2, float y2, Color c, float width) => g.DrawLine(new XPen(XColor.FromArgb(c.ToArgb()), width), x1, y1, x2, y2);

        public SizeF Measure(string text, Style style)
        {
            var size = g.MeasureString(text, FontOf(style));
            return new SizeF((float)size.Width, (float)size.Height);
        }

        public void Text(string text, PointF at, Style style)
            => g.DrawString(text, FontOf(style), new XSolidBrush(XColor.FromArgb(style.Color.ToArgb())), new XPoint(at.X, at.Y), XStringFormats.TopLeft);

        public void Image(Image image, RectangleF r)
        {
            using (var ms = new MemoryStream())
            {
                using (var bmp = new Bitmap(image)) bmp.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                using (var x = XImage.FromStream(ms)) g.DrawImage(x, r.X, r.Y, r.Width, r.Height);
            }
        }
    }

    /// <summary>Gives PDFsharp the font files this machine has: Arial on Windows, else DejaVu Sans.</summary>
    internal class FileFontResolver : IFontResolver
    {
        static string Find(bool bold, bool italic)
        {
            string win = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial" + (bold ? (italic ? "bi" : "bd") : italic ? "i" : "") + ".ttf");
            if (File.Exists(win)) return win;
            string name = "DejaVuSans" + (bold ? (italic ? "-BoldOblique" : "-Bold") : italic ? "-Oblique" : "") + ".ttf";
            foreach (var dir in new[] { "/usr/share/fonts", "/usr/local/share/fonts", "/Library/Fonts" })
                if (Directory.Exists(dir))
                {
                    var file = Directory.GetFiles(dir, name, SearchOption.AllDirectories).FirstOrDefault();
                    if (file != null) return file;
                }
            return bold || italic ? Find(false, false) : null;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(Find(bold, italic));
        public byte[] GetFont(string faceName) => File.ReadAllBytes(faceName);
    }
}
