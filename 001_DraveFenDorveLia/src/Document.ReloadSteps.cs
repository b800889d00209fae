using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Text;
using System.Xml;
using System.Windows.Forms.DataVisualization.Charting;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls.UI;

namespace DraveFen.SDK.Files
{
    using DraveFen.SDK.DraveFenIO;

    /// <summary>The readers of CSV exports and TGZ archives that Document.ReloadDocument calls.</summary>
    internal static partial class LTFFilesHandler
    {
        /// <summary>The archive's first file is the logger's data file; it is read as any other.</summary>
        internal static DraveFenHandle ReadTGZ(string FileName, out ProductInfo Product, out DataTable Readings, out TridDaySummary TridDaySummary,
            out TicDaySummary TicDaySummary, out IsoTagDaySummary IsoTagDaySummary, SENSOR_SCALE Scale, List<byte> Certificate, short SensorIndex)
        {
            string data = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(FileName) + ".data");
            byte[] bytes = TgzEntry(FileName, name => !name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
            File.WriteAllBytes(data, bytes ?? new byte[0]);
            return LoadFileReadings(data, out Product, out Readings, out TridDaySummary, out TicDaySummary, out IsoTagDaySummary, Scale, null, SensorIndex);
        }

        /// <summary>A CSV export: each line whose first field is a time gives a reading of the values after it.</summary>
        internal static DraveFenHandle ReadCSV(string FileName, out ProductInfo Product, out DataTable Readings, out TridDaySummary TridDaySummary,
            out TicDaySummary TicDaySummary, out IsoTagDaySummary IsoTagDaySummary, SENSOR_SCALE Scale, List<byte> Certificate, short SensorIndex)
        {
            Product = new ProductInfo();
            TridDaySummary = new TridDaySummary();
            TicDaySummary = new TicDaySummary();
            IsoTagDaySummary = new IsoTagDaySummary();
            Readings = NewReadings();
            foreach (string line in File.ReadAllLines(FileName))
            {
                string[] fields = line.Split(',', ';', '\t');
                int next = 1;
                if (!DateTime.TryParse(fields[0].Trim('"'), CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime time))
                {
                    if (fields.Length < 2 || !DateTime.TryParse(fields[0].Trim('"') + " " + fields[1].Trim('"'), CultureInfo.CurrentCulture, DateTimeStyles.None, out time)) continue;
                    next = 2;
                }
                double first = fields.Length > next && double.TryParse(fields[next].Trim('"'), NumberStyles.Float, CultureInfo.CurrentCulture, out double v1) ? v1 : double.NaN;
                double second = fields.Length > next + 1 && double.TryParse(fields[next + 1].Trim('"'), NumberStyles.Float, CultureInfo.CurrentCulture, out double v2) ? v2 : double.NaN;
                Readings.Rows.Add(time, null, Readings.Rows.Count == 0 ? TimeSpan.Zero : time - (DateTime)Readings.Rows[0][0], first, second, (READING_ATTRIBUTES)0, (READING_ATTRIBUTES)0, (READING_ATTRIBUTES)0, (READING_ATTRIBUTES)0, "", (READING_ATTRIBUTES)0);
            }
            Product.NumOfReadings = (uint)Readings.Rows.Count;
            return new DraveFenHandle();
        }

        internal static string GetScaleFromProductUnits(float Units) => (SENSOR_SCALE)(int)Units == SENSOR_SCALE.FAHRENHEIT ? "\u00B0F" : "\u00B0C";

        /// <summary>The bytes of the first regular file of a .tgz archive that Wanted accepts, or null.</summary>
        internal static byte[] TgzEntry(string FileName, Func<string, bool> Wanted)
        {
            using (Stream tar = new GZipStream(File.OpenRead(FileName), CompressionMode.Decompress))
            {
                byte[] header = new byte[512];
                while (tar.Read(header, 0, 512) == 512 && header[0] != 0)
                {
                    string name = Encoding.ASCII.GetString(header, 0, 100).TrimEnd('\0');
                    long size = Convert.ToInt64(Encoding.ASCII.GetString(header, 124, 12).Trim('\0', ' '), 8);
                    byte[] body = new byte[(size + 511) / 512 * 512];
                    for (int read = 0; read < body.Length;)
                    {
                        int n = tar.Read(body, read, body.Length - read);
                        if (n <= 0) return null;
                        read += n;
                    }
                    if ((header[156] == '0' || header[156] == 0) && Wanted(name))
                    {
                        Array.Resize(ref body, (int)size);
                        return body;
                    }
                }
            }
            return null;
        }
    }
}

namespace DraveFen.DorveLia
{
    internal static class ApplicationSettings
    {
        internal static float GetNumericalUnitValue(int Units) => Units;
        internal static string GetUnitValue(ResourceManager Text, string Key) => Text.GetString(Key) ?? Key;

        internal static class Current
        {
            internal static bool PressurePoints => ProgramOptions.GetOptionValue(nameof(PressurePoints)) is bool points && points;
        }
    }

    internal static class GridTabs
    {
        internal static void InitialiseGridTabOptions(Options Options, SDK.DraveFenIO.SENSOR_SCALE Scale)
        {
            if (Options != null) Options.Scale = Scale;
        }

        internal static void SetupTabRows(Document Document) => Document.FormatDataGrid(true);
    }

    // The reload steps of ReloadDocument (Document.Closing).
    public partial class Document
    {
        private bool IsTridDevice => ProductInfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.TRID || ProductInfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.TRED;

        /// <summary>The calibration certificate of a TGZ archive is its XML file.</summary>
        private static SDK.DraveFenIO.ERROR_CODES LoadCertificateFromCT1(ref XmlDocument Certificate, string FileName)
        {
            byte[] xml = SDK.Files.LTFFilesHandler.TgzEntry(FileName, name => name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
            if (xml == null) return SDK.DraveFenIO.ERROR_CODES.LT_CAL_CERT_DATA_NOT_FOUND;
            using (MemoryStream stream = new MemoryStream(xml)) Certificate.Load(stream);
            return SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }


        /// <summary>The window's header names the reloaded file.</summary>
        private static void ProduceReport(Document Document) => Document.Text = Path.GetFileName(Document.DocumentName);

        private static class GridTabsHelper
        {
            internal static void ChangeGridColumnUnits(RadGridView Grid, int Column, string Header, string OldUnit, string NewUnit) =>
                Grid.Columns[Column].HeaderText = Header.Replace(OldUnit, NewUnit);

            internal static void SetupTridDaySummaryTable(Document Document, bool PressurePoints) => Document.CreateDayViewGrid(PressurePoints);
        }

        private static class ChartTabsHelper
        {
            internal static void SetupChart(Document Document, Chart Chart) => Document.DrawSingleChart(true);
        }

        private static class SummariesHelper
        {
            internal static void SetupGrid(Document Document) => Document.DisplayStatistics();
        }
    }
}
