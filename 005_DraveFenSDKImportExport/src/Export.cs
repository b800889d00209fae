// Export, written from the program's calls (001): an export job's options and day summaries, and ExportFile,
// which writes a logger's readings in the format asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DraveFen.SDK.DraveFenIO;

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
        /// EXCEL2007 as an Office Open XML workbook.
        /// PDF is not written here (the program renders it). Returns false when nothing was written.
        /// Each type goes to its own file: FileName with the type's extension (the automatic export names the data file).
        /// </summary>
        public static bool ExportFile(string FileName, ProductInfo Info, EXPORTTYPE Type, Export Export, Options Options, short SensorIndex)
        {
            try
            {
                FileName = Path.ChangeExtension(FileName, Type == EXPORTTYPE.CSV ? ".csv" : Type == EXPORTTYPE.HTML ? ".html" : Type == EXPORTTYPE.EXCEL ? ".xls"
                    : Type == EXPORTTYPE.EXCEL2007 ? ".xlsx" : Type == EXPORTTYPE.XML || Type == EXPORTTYPE.EXCEL_XML ? ".xml" : Options.FileExtension);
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
                    rows.Add(new[] { index.ToString(), reading.TimeStamp.ToString(), SensorIndex < reading.Reading.Count ? reading.Reading[SensorIndex].ToString("F" + Options.Decimals) : Options.Invalid, comment != null ? comment.Text : reading.Comment });
                }
                if (!Options.IndexColumn)
                    rows = rows.Select(row => row.Skip(1).ToArray()).ToList();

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
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
