using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.SDK.Files
{
    /// <summary>
    /// Reads a document's file for Document.LoadDocument: the file's XML contents, and the logger data
    /// through the SDK's DraveFenHandle.LoadFile, laid out as the documents read it.
    /// </summary>
    internal static partial class LTFFilesHandler
    {
        /// <summary>Loads the file's XML; a file that is not XML gives ERROR_CODE_INVALID_FILE_FORMAT.</summary>
        internal static ERROR_CODES LoadFileContents(out XmlDocument XmlDoc, string FileName)
        {
            XmlDoc = new XmlDocument();
            if (!File.Exists(FileName)) return ERROR_CODES.ERROR_CODE_FILE_NOT_FOUND;
            try
            {
                XmlDoc.Load(FileName);
                return ERROR_CODES.SUCCESS;
            }
            catch (XmlException)
            {
                return ERROR_CODES.ERROR_CODE_INVALID_FILE_FORMAT;
            }
            catch (IOException)
            {
                return ERROR_CODES.FILE_OPEN;
            }
        }

        /// <summary>An empty readings table with the columns the document reads (Document.DataGridFormat/.46 read them by name).</summary>
        internal static DataTable NewReadings()
        {
            DataTable Readings = new DataTable();
            Readings.Columns.Add("Timestamp", typeof(DateTime));
            Readings.Columns.Add("Record", typeof(int)).AutoIncrement = true;
            Readings.Columns.Add("TotalSeconds", typeof(TimeSpan));
            Readings.Columns.Add("Reading1", typeof(double));
            Readings.Columns.Add("Reading2", typeof(double));
            Readings.Columns.Add("Attributes1", typeof(READING_ATTRIBUTES));
            Readings.Columns.Add("Attributes2", typeof(READING_ATTRIBUTES));
            Readings.Columns.Add("Reading Style", typeof(READING_ATTRIBUTES));
            Readings.Columns.Add("Reading Flags", typeof(READING_ATTRIBUTES));
            Readings.Columns.Add("Comment", typeof(string));
            Readings.Columns.Add("READING_ATTRIBUTE", typeof(READING_ATTRIBUTES));
            return Readings;
        }

        /// <summary>
        /// Loads the logger data of the file. Readings has one row per reading: Timestamp, the first and
        /// second sensor's value, their READING_ATTRIBUTES (column 4 holds the first sensor's when there is
        /// one sensor), the comment and the reading's attributes.
        /// </summary>
        internal static DraveFenHandle LoadFileReadings(string FileName, out ProductInfo Product, out DataTable Readings, out TridDaySummary TridDaySummary,
            out TicDaySummary TicDaySummary, out IsoTagDaySummary IsoTagDaySummary, SENSOR_SCALE Scale, List<byte> VisibleCategories, short SensorIndex)
        {
            DraveFenHandle handle = new DraveFenHandle();
            handle.LoadFile(FileName, Scale);
            Product = handle.Product;
            TridDaySummary = new TridDaySummary();
            TicDaySummary = new TicDaySummary();
            IsoTagDaySummary = new IsoTagDaySummary();
            Readings = NewReadings();
            if (handle.ErrorCode != ERROR_CODES.SUCCESS) return handle;

            handle.GetTridDaySummary(ref TridDaySummary, SensorIndex);
            handle.GetTicDaySummary(ref TicDaySummary);
            handle.ReadDaySummary(ref IsoTagDaySummary);
            foreach (SensorReading reading in Product.Readings)
            {
                int first = Math.Min((int)SensorIndex, reading.Reading.Count - 1);
                if (first < 0) continue;
                bool two = reading.Reading.Count > first + 1;
                READING_ATTRIBUTES a1 = reading.ReadingAttributes[first];
                READING_ATTRIBUTES a2 = two ? reading.ReadingAttributes[first + 1] : a1;
                Readings.Rows.Add(reading.TimeStamp, null, Readings.Rows.Count == 0 ? TimeSpan.Zero : reading.TimeStamp - (DateTime)Readings.Rows[0][0], reading.Reading[first], two ? reading.Reading[first + 1] : double.NaN, a1, a2, a1 | a2, (READING_ATTRIBUTES)0, reading.Comment, a1 | a2);
            }
            return handle;
        }
    }
}
