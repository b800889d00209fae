/*
 * Renders a Windows Forms chart into a one-page image report sized to the page margins, then shows
 * it, queues it or prints it. The chart is briefly resized to the report's aspect ratio, drawn to
 * a JPEG in the roaming folder, read back into memory, and then restored. Header text boxes come
 * from the single document when it is set, otherwise from the multi-document. The Print and
 * printall flags pick whether the report goes to the preview viewer, the report book or the
 * printer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
namespace DraveFen.DorveLia
{
    public partial class PrintPreview : Telerik.WinControls.UI.RadForm
    {
        internal void PreviewChart(ref System.Windows.Forms.DataVisualization.Charting.Chart ImageChart, bool Print = false, bool addToReportBook = false)
        {
            // Printable width is the page width minus both margins and a further quarter inch; the
            // report width adds that quarter inch back.
            Telerik.Reporting.Drawing.Unit widthProportion = ((width - leftmargin) - rightmargin) - Telerik.Reporting.Drawing.Unit.Inch(0.25);
            Telerik.Reporting.Drawing.Unit heightProportion = ((height - topmargin) - bottommargin) - Telerik.Reporting.Drawing.Unit.Inch(0.25);
            ImageReport iRep = new ImageReport();
            iRep.Width = widthProportion + Telerik.Reporting.Drawing.Unit.Inch(0.25);
            iRep.LoggerChartImage.Width = widthProportion;
            double heightScale = 1.0;
            // The scale rises above 1 only for a landscape printable area. For example, 10in by
            // 7.5in gives 1.333, so the image height becomes 10 / 1.333 = 7.5in. A portrait area
            // keeps the scale at 1, which makes the image square at the printable width.
            if (widthProportion / heightProportion > 1.0)
            {
                heightScale = widthProportion / heightProportion;
            }
            iRep.LoggerChartImage.Height = widthProportion / heightScale;
            if (document != null)
            {
                iRep.SourceTextBox.Value = InternalConstants.ResM.GetString("Source") + "\r\n\t" + Path.GetFileName(document.DocumentName);
                iRep.PathTextBox.Value = InternalConstants.ResM.GetString("path") + "\r\n\t" + Path.GetFileNameWithoutExtension(document.DocumentName);
                iRep.SerialNumTextBox.Value = InternalConstants.ResM.GetString("SerialNum") + "\r\n\t" + document.ProductInfo.SerialNumber;
                // A sensor index of 0 selects the device description; any other index selects the
                // sensor description.
                iRep.DescriptionTextBox.Value = InternalConstants.ResM.GetString("Description") + "\r\n\t" + (document.SensorIndex == 0 ? document.ProductInfo.DeviceDescription : document.ProductInfo.SensorDescription);
            }
            else
            {
                iRep.SourceTextBox.Value = InternalConstants.ResM.GetString("Source") + "\r\n\t" + Path.GetFileName(multidoc.DocumentName);
                iRep.PathTextBox.Value = InternalConstants.ResM.GetString("path") + "\r\n\t" + Path.GetFileNameWithoutExtension(multidoc.DocumentName);
                iRep.SerialNumTextBox.Visible = false;
                iRep.DescriptionTextBox.Visible = false;
            }
            iRep.Culture = InternalConstants.Culture;
            iRep.SourceTextBox.Width = widthProportion;
            iRep.PathTextBox.Width = widthProportion;
            iRep.PageNumberLabel.Value = ((" " + InternalConstants.ResM.GetString("Page") + " {PageNumber} ") + InternalConstants.ResM.GetString("of") + " {PageCount}  ");
            iRep.PageNumberLabel.Width = widthProportion - iRep.PageNumberLabel.Left;
            // The on-screen height is saved so the chart can be restored once the capture is done.
            int iToggle = ImageChart.Height;
            if (tab == SELECTEDTAB.SUMMARY)
            {
                ImageChart.Dock = DockStyle.Left;
            }
            // Gives the chart the same width-to-height ratio as the report image box, so the
            // bitmap fits it without stretching.
            ImageChart.Height = (int)(ImageChart.Width / heightScale);
            int iCnt = 0;
            string imageName = "devchart";
            // Makes up to twelve attempts. Each failure switches to a new file name (devchart1 to
            // devchart11) and refreshes the chart before retrying. A success sets the counter to
            // 12 to end the loop.
            while (iCnt < 12)
            {
                if (iCnt != 0)
                {
                    imageName = "devchart" + iCnt.ToString();
                }
                try
                {
                    using (Bitmap bitmap = new Bitmap(ImageChart.Width, ImageChart.Height))
                    {
                        ImageChart.DrawToBitmap(bitmap, new Rectangle(0, 0, ImageChart.Width, ImageChart.Height));
                        bitmap.Save(InternalConstants.RoamingPath + imageName + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    iCnt = 12;
                    continue;
                }
                catch { ++iCnt; ImageChart.Refresh(); continue; }
            }
            Image pImage;
            try
            {
                // Cloning the image lets the stream and file be closed while the picture stays
                // usable, so the JPEG is not held open.
                using (FileStream fs = new FileStream(InternalConstants.RoamingPath + imageName + ".jpg", FileMode.Open, FileAccess.Read))
                {
                    using (Image tempImage = Image.FromStream(fs))
                    {
                        pImage = (Image)tempImage.Clone();
                    }
                }
            }
            catch { pImage = new Bitmap(InternalConstants.RoamingPath + "devchart.jpg"); }
            // On Windows versions below 6, or when the setting is off, the picture becomes the
            // image item's value; otherwise it is set as the item's style background.
            if (System.Environment.OSVersion.Version.Major < 6 || !LTSettings.UsesVista)
            {
                iRep.LoggerChartImage.Value = pImage;
            }
            else
            {
                iRep.LoggerChartImage.Style.BackgroundImage.ImageData = pImage;
            }
            // Puts the chart's height and docking back to how they were before the capture.
            ImageChart.Height = iToggle;
            if (tab == SELECTEDTAB.SUMMARY)
            {
                ImageChart.Dock = DockStyle.None;
            }
            Telerik.Reporting.InstanceReportSource reportSource = new Telerik.Reporting.InstanceReportSource();
            reportSource.ReportDocument = iRep;
            // In preview, the report is shown and also added to the report book when requested and
            // a book exists.
            if (!Print)
            {
                PrintReportView.ReportSource = reportSource;
                if (addToReportBook)
                {
                    if (reportbook != null)
                    {
                        reportbook.ReportSources.Add(iRep);
                    }
                }
                return;
            }
            else
            {
                // When printing everything, the report is only appended to the book, and nothing
                // is sent to the printer here.
                if (printall)
                {
                    reportbook.ReportSources.Add(iRep);
                    return;
                }
                Telerik.Reporting.Processing.ReportProcessor reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
                // A fresh PrinterSettings targets the default printer.
                reportProcessor.PrintReport(reportSource, new System.Drawing.Printing.PrinterSettings());
            }
        }
    }
}
