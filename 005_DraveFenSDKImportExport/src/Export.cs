// Export, written from the program's calls (001): an export job's options and day summaries, and ExportFile,
// which writes a logger's readings in the format asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Calibration;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DraveFen.SDK.DraveFenIO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace DraveFen.SDK.ImportExport
{
    public class Export
    {
        public Options Options { get; set; }
        public IsoTagDaySummary IsoTagDaySummary { get; set; }
        public TicDaySummary TicDaySummary { get; set; }
        public TridDaySummary TridDaySummary { get; set; }

        public Export()
        {
            Options = new Options();
        }

        /// <summary>
        /// Writes the readings of sensor SensorIndex between Options.FirstReading and Options.LastReading: CSV, TAB
        /// and MAC as separated text, HTML as a table, XML as elements, EXCEL and EXCEL_XML as an Excel XML workbook,
        /// EXCEL2007 as an Office Open XML workbook, PDF as a plain table (PDFsharp). Temperatures are converted from Options.Scale
        /// to Fahrenheit when Options.Fahrenheit is set; the day summaries attached follow the readings. Returns false when nothing was written.
        /// Each type goes to its own file: FileName with the type's extension (the automatic export names the data file).
        /// </summary>
        public static bool ExportFile(string FileName, ProductInfo Info, EXPORTTYPE Type, Export Export, Options Options, short SensorIndex)
        {
            try
            {
                FileName = Path.ChangeExtension(FileName, Type == EXPORTTYPE.CSV ? ".csv" : Type == EXPORTTYPE.HTML ? ".html" : Type == EXPORTTYPE.EXCEL ? ".xls"
                    : Type == EXPORTTYPE.EXCEL2007 ? ".xlsx" : Type == EXPORTTYPE.PDF ? ".pdf" : Type == EXPORTTYPE.XML || Type == EXPORTTYPE.EXCEL_XML ? ".xml" : Options.FileExtension);
                string Value(double value) => (Options.Fahrenheit ? ScaleConversion.ConvertScale(value, Options.Scale, SENSOR_SCALE.FAHRENHEIT) : value).ToString("F" + Options.Decimals);
                List<string[]> rows = new List<string[]>();
                if (Options.Headings)
                    rows.Add(new[] { Resources.DataColumnIndexCH, Resources.DataColumnTimeCH1, Resources.DataColumnReadingsCH, Resources.DataColumnCommentCH });
                int index = 0, position = 0;
                foreach (SensorReading reading in Info.Readings)
                {
                    // A comment's Index is the reading's 1-based row in the whole file, not in the exported window.
                    position++;
                    if (reading.TimeStamp < Options.FirstReading || reading.TimeStamp > Options.LastReading)
                        continue;
                    index++;
                    Comment comment = Options.Comments.FirstOrDefault(c => c.Index == position);
                    rows.Add(new[] { index.ToString(), reading.TimeStamp.ToString(), SensorIndex < reading.Reading.Count ? Value(reading.Reading[SensorIndex]) : Options.Invalid, comment != null ? comment.Text : reading.Comment });
                }
                if (!Options.IndexColumn)
                    rows = rows.Select(row => row.Skip(1).ToArray()).ToList();
                // Day summaries: a day's date (TRID: its period's number), highest and lowest temperature; TRID also its time above and below its alerts.
                List<string[]> days = new List<string[]>();
                if (Export.IsoTagDaySummary != null)
                    days.AddRange(Export.IsoTagDaySummary.DayStats.Select((day, i) => new[] { Export.IsoTagDaySummary.FirstDay.AddDays(i).ToShortDateString(), Value(day.DayMaxTemperature), Value(day.DayMinTemperature) }));
                if (Export.TicDaySummary != null)
                    days.AddRange(Export.TicDaySummary.DayStats.Select((day, i) => new[] { Info.FirstConfig.AddDays(i).ToShortDateString(), Value(day.DayMaxTemperature), Value(day.DayMinTemperature) }));
                if (Export.TridDaySummary != null)
                    days.AddRange(Export.TridDaySummary.DayStats.Select((day, i) => new[] { (i + 1).ToString(), Value(day.PeriodMaxTemp), Value(day.PeriodMinTemp), day.DurationAboveUpperAlert.ToString(), day.DurationBelowLowerAlert.ToString() }));
                if (Options.DaySummary && days.Count > 0)
                {
                    if (Options.Headings)
                        rows.Add(new[] { Resources.DataColumnDayCH, string.Format(Resources.DataColumnMaxCH, ""), string.Format(Resources.DataColumnMinCH, ""), Resources.DaySummaryAboveCH, Resources.DaySummaryBelowCH }.Take(days.Max(day => day.Length)).ToArray());
                    rows.AddRange(days);
                }

                switch (Type)
                {
                    case EXPORTTYPE.CSV:
                    case EXPORTTYPE.TAB:
                    case EXPORTTYPE.MAC:
                        string separator = Type == EXPORTTYPE.TAB ? "\t" : Options.CSVSeparator;
                        File.WriteAllLines(FileName, rows.Select(row => string.Join(separator, row)), Encoding.UTF8);
                        return true;
                    case EXPORTTYPE.HTML:
                        File.WriteAllText(FileName, "<html><body><table>" + string.Concat(rows.Select(row => "<tr>" + string.Concat(row.Select(cell => "<td>" + WebUtility.HtmlEncode(cell) + "</td>")) + "</tr>")) + "</table></body></html>", Encoding.UTF8);
                        return true;
                    case EXPORTTYPE.XML:
                        new XElement("Readings", rows.Select(row => new XElement("Reading", row.Select(cell => new XElement("Value", cell))))).Save(FileName);
                        return true;
                    case EXPORTTYPE.EXCEL:
                    case EXPORTTYPE.EXCEL_XML:
                        XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
                        new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss), new XElement(ss + "Worksheet", new XAttribute(ss + "Name", Resources.DataColumnReadingsCH),
                            new XElement(ss + "Table", rows.Select(row => new XElement(ss + "Row", row.Select(cell => new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), cell)))))))).Save(FileName);
                        return true;
                    case EXPORTTYPE.EXCEL2007:
                        using (SpreadsheetDocument book = SpreadsheetDocument.Create(FileName, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
                        {
                            WorkbookPart part = book.AddWorkbookPart();
                            WorksheetPart sheet = part.AddNewPart<WorksheetPart>();
                            sheet.Worksheet = new Worksheet(new SheetData(rows.Select(row => new Row(row.Select(cell => new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(cell)) })))));
                            part.Workbook = new Workbook(new Sheets(new Sheet { Id = part.GetIdOfPart(sheet), SheetId = 1, Name = Resources.DataColumnReadingsCH }));
                        }
                        return true;
                    case EXPORTTYPE.PDF:
                        if (GlobalFontSettings.FallbackFontResolver == null)
                            GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
                        using (PdfDocument pdf = new PdfDocument())
                        {
                            XFont font = new XFont("Arial", 9);
                            PdfPage page = pdf.AddPage();
                            XGraphics graphics = XGraphics.FromPdfPage(page);
                            double y = 40;
                            foreach (string[] row in rows)
                            {
                                if (y > page.Height.Point - 40)
                                {
                                    graphics.Dispose();
                                    graphics = XGraphics.FromPdfPage(page = pdf.AddPage());
                                    y = 40;
                                }
                                for (int column = 0; column < row.Length; column++)
                                    graphics.DrawString(row[column] ?? "", font, XBrushes.Black, 40 + column * 110, y);
                                y += 14;
                            }
                            graphics.Dispose();
                            pdf.Save(FileName);
                        }
                        return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
