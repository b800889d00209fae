using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Xunit;

public class ExportTests
{
    [Fact]
    public void ExportFile_WritesTheReadingsInItsWindow_AsCSVXMLHTMLAndXLSX()
    {
        ProductInfo info = new ProductInfo();
        for (int i = 0; i < 4; i++)
        {
            SensorReading r = new SensorReading { TimeStamp = new DateTime(2024, 1, 1, 0, i, 0) };
            if (i < 3) r.Reading.Add(20.5 + i);
            info.Readings.Add(r);
        }
        Options options = new Options { CSVSeparator = ",", FirstReading = info.Readings[1].TimeStamp };
        options.Comments.Add(new Comment(2, "door open")); // document row 2: the first reading in the window
        string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv"), xml = Path.ChangeExtension(csv, ".xml");

        Assert.True(Export.ExportFile(csv, info, EXPORTTYPE.CSV, new Export(), options, 0));
        string[] lines = File.ReadAllLines(csv);
        Assert.Equal(4, lines.Length);
        Assert.Equal("1," + info.Readings[1].TimeStamp + "," + 21.5.ToString("F1") + ",door open", lines[1]);
        Assert.Equal("3," + info.Readings[3].TimeStamp + ",---,", lines[3]);

        options.IndexColumn = false;
        Assert.True(Export.ExportFile(xml, info, EXPORTTYPE.XML, new Export(), options, 0));
        var rows = XDocument.Load(xml).Root.Elements("Reading").Select(e => e.Elements("Value").Select(v => v.Value).ToArray()).ToArray();
        Assert.Equal(4, rows.Length);
        Assert.Equal(new[] { info.Readings[2].TimeStamp.ToString(), 22.5.ToString("F1"), "" }, rows[2]);
        // HTML and XLSX: each under its own extension beside the name given
        Assert.True(Export.ExportFile(csv, info, EXPORTTYPE.HTML, new Export(), options, 0) && Export.ExportFile(csv, info, EXPORTTYPE.EXCEL2007, new Export(), options, 0));
        string html = Path.ChangeExtension(csv, ".html"), xlsx = Path.ChangeExtension(csv, ".xlsx");
        Assert.Contains("<td>" + 22.5.ToString("F1") + "</td>", File.ReadAllText(html));
        using (SpreadsheetDocument book = SpreadsheetDocument.Open(xlsx, false)) // a workbook: its one sheet holds the same rows as the XML
        {
            var sheet = (WorksheetPart)book.WorkbookPart.GetPartById(book.WorkbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Single().Id);
            Assert.Equal(rows, sheet.Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>().Select(r => r.Elements().Select(c => c.InnerText).ToArray()).ToArray());
        }
        Assert.False(Export.ExportFile(Path.Combine(csv, "in-a-file.csv"), info, EXPORTTYPE.CSV, new Export(), options, 0));
        File.Delete(csv); File.Delete(xml); File.Delete(html); File.Delete(xlsx);
    }

    // As GenerateFiles (001 ExportFormat) hands them on: Options.Fahrenheit set, the logger's day summary attached.
    static ProductInfo OneReading(Export export)
    {
        ProductInfo info = new ProductInfo { FirstConfig = new DateTime(2024, 1, 1) };
        SensorReading r = new SensorReading { TimeStamp = new DateTime(2024, 1, 1, 8, 0, 0) };
        r.Reading.Add(5.25);
        info.Readings.Add(r);
        export.TicDaySummary = new TicDaySummary();
        export.TicDaySummary.DayStats.Add(new TicDayStats { DayMaxTemperature = 10, DayMinTemperature = -5 });
        export.Options = new Options { CSVSeparator = ",", Decimals = 2, Fahrenheit = true };
        return info;
    }

    [Fact]
    public void ExportFile_WritesFahrenheit_AndTheAttachedDaySummary()
    {
        Export export = new Export();
        ProductInfo info = OneReading(export);
        string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
        Assert.True(Export.ExportFile(csv, info, EXPORTTYPE.CSV, export, export.Options, 0));
        string[] lines = File.ReadAllLines(csv);
        File.Delete(csv);
        Assert.Equal("1," + info.Readings[0].TimeStamp + "," + 41.45.ToString("F2") + ",", lines[1]); // 5.25 °C
        Assert.Equal(4, lines.Length); // readings' heading, reading, day summary's heading, its day
        Assert.Equal(new DateTime(2024, 1, 1).ToShortDateString() + "," + 50.ToString("F2") + "," + 23.ToString("F2"), lines[3]);
    }

    static IEnumerable<string> Texts(CObject o)
    {
        if (o is COperator op && (op.Name == "Tj" || op.Name == "TJ"))
            foreach (var t in op.Operands.SelectMany(Texts)) yield return t;
        else if (o is CString s) yield return s.Value;
        else if (o is CSequence seq) foreach (var t in seq.SelectMany(Texts)) yield return t;
    }

    [Fact]
    public void ExportFile_WritesAPdf_WhoseTableReadsBack()
    {
        Export export = new Export();
        ProductInfo info = OneReading(export);
        string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Assert.True(Export.ExportFile(pdf, info, EXPORTTYPE.PDF, export, export.Options, 0));
        var doc = PdfReader.Open(pdf + ".pdf", PdfDocumentOpenMode.Import);
        string[] text = doc.Pages.Cast<PdfSharp.Pdf.PdfPage>().SelectMany(p => Texts(ContentReader.ReadContent(p))).ToArray();
        File.Delete(pdf + ".pdf");
        Assert.Equal(new[] { "DataColumnIndexCH", "DataColumnTimeCH1", "DataColumnReadingsCH", "DataColumnCommentCH", "1", info.Readings[0].TimeStamp.ToString(), 41.45.ToString("F2") }, text.Take(7));
        Assert.Contains(50.ToString("F2"), text);
    }
}
