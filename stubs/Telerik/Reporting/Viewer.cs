// Stand-in for Telerik Reporting (Telerik.ReportViewer.WinForms): a WinForms control that shows the rendered pages of its report source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ReportSource = Telerik.Reporting.ReportSource;
using Telerik.Reporting.Processing;

namespace Telerik.ReportViewer.Common
{
    public delegate void RenderingBeginEventHandler(object sender, CancelEventArgs args);
}

namespace Telerik.ReportViewer.WinForms
{
    public enum ViewMode { Interactive, PrintPreview }
    public enum ZoomMode { FullPage, PageWidth, Percent }

    public class ReportViewer : UserControl
    {
        readonly Panel pagesPanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
        readonly List<Bitmap> pageImages = new List<Bitmap>();
        ReportSource reportSource;
        bool rendering;

        public ReportViewer()
        {
            Controls.Add(pagesPanel);
            pagesPanel.Resize += (s, e) => PlacePages();
        }

        public event Common.RenderingBeginEventHandler RenderingBegin;

        /// <summary>The report shown. Set outside a refresh, it is rendered once the control has a window.</summary>
        public ReportSource ReportSource
        {
            get => reportSource;
            set
            {
                reportSource = value;
                if (!rendering && IsHandleCreated) BeginInvoke((Action)RefreshReport);
            }
        }

        public ViewMode ViewMode { get; set; }
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Percent;
        public int ZoomPercent { get; set; } = 100;
        public bool DocumentMapVisible { get; set; }
        public bool ParametersAreaVisible { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowParametersButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowPrintButton { get; set; }
        public bool ShowStopButton { get; set; }
        public bool ShowPageNavigationControls { get; set; }
        public IDictionary AccessibilityKeyMap { get; set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (reportSource != null) BeginInvoke((Action)RefreshReport);
        }

        /// <summary>Raises RenderingBegin (which may cancel or change the source) and renders the pages again.</summary>
        public void RefreshReport()
        {
            if (rendering) return;
            rendering = true;
            try
            {
                var args = new CancelEventArgs();
                RenderingBegin?.Invoke(this, args);
                if (args.Cancel) return;
                pageImages.ForEach(b => b.Dispose());
                pageImages.Clear();
                foreach (var page in ReportProcessor.Pages(reportSource)) pageImages.Add(ReportProcessor.PageImage(page, 96));
            }
            finally { rendering = false; }
            PlacePages();
        }

        /// <summary>Pages one under the other, scaled by the zoom mode.</summary>
        void PlacePages()
        {
            pagesPanel.SuspendLayout();
            while (pagesPanel.Controls.Count > pageImages.Count) pagesPanel.Controls[pagesPanel.Controls.Count - 1].Dispose();
            while (pagesPanel.Controls.Count < pageImages.Count) pagesPanel.Controls.Add(new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White });
            int y = 10 + pagesPanel.AutoScrollPosition.Y;
            for (int i = 0; i < pageImages.Count; i++)
            {
                var img = pageImages[i];
                double k = ZoomPercent / 100.0;
                if (ZoomMode == ZoomMode.PageWidth) k = Math.Max(50, pagesPanel.ClientSize.Width - 40) / (double)img.Width;
                if (ZoomMode == ZoomMode.FullPage) k = Math.Min(Math.Max(50, pagesPanel.ClientSize.Width - 40) / (double)img.Width, Math.Max(50, pagesPanel.ClientSize.Height - 20) / (double)img.Height);
                var box = (PictureBox)pagesPanel.Controls[i];
                box.Image = img;
                box.Size = new Size((int)(img.Width * k), (int)(img.Height * k));
                box.Location = new Point(Math.Max(10, (pagesPanel.ClientSize.Width - box.Width) / 2) + pagesPanel.AutoScrollPosition.X, y);
                y += box.Height + 10;
            }
            pagesPanel.ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) pageImages.ForEach(b => b.Dispose());
            base.Dispose(disposing);
        }
    }
}
