/*
 * Holds the settings that shape an import or export report: which columns and statistics appear,
 * which readings are skipped, how values and separators are written, and which time zone applies.
 * The Options constructor supplies defaults, which callers can override one property at a time.
 * Comments carries per-reading notes as Comment objects. Two internal enums give flag values for
 * alarms and readings, and TIMEZONE lists the time zone choices for a report.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DraveFen.SDK.ImportExport
{
    /// <summary>
    /// LOWER is zero, so ANDing a value with it always gives zero; the remaining members are single
    /// bits that can be ORed together.
    /// </summary>
    internal enum AFLAGS : int
    {
        LOWER = 0x00,
        UPPER = 0x01,
        HUMIDITY = 0x02,
        DELAYED = 0x04,
        CONSECUTIVE = 0x08,
        LATCHING = 0x10
    }

    /// <summary>
    /// Each member is a distinct bit from 0x0001 to 0x0080, so any combination fits in the low
    /// byte; all eight together give 0xFF.
    /// </summary>
    internal enum RFLAGS : int
    {
        INSPECTION = 0x0001,
        DOWNLOAD = 0x0002,
        PAUSED = 0x0004,
        CLOCK = 0x0008,
        NONVALID = 0x0010,
        INVALID = 0x0020,
        PRESTART = 0x0040,
        SERVER = 0x0080
    }

    /// <summary>
    /// Choose timezone for report
    /// </summary>
    public enum TIMEZONE
    {
        LOCAL,
        UTC,
        CONFIGURATION,
        DOWNLOAD,
        CUSTOM
    }

    /// <summary>
    /// Data structure for import export options.
    /// </summary>
    [Serializable]
    public class Options
    {
        public bool PreStart { get; set; }
        public bool Headings { get; set; }
        public bool Summary { get; set; }
        public bool BlankOutRange { get; set; }
        public bool RealTime { get; set; }
        public bool Elapsed { get; set; }
        public bool DaySummary { get; set; }
        public bool DisplayClock { get; set; }
        public bool PDFTimeZone { get; set; }
        public bool StdDevSample { get; set; }
        public int StatDPs { get; set; }
        public int CustomOffset { get; set; }
        public string CSVSeparator { get; set; }
        public string ProductName { get; set; }
        public string OutofRange { get; set; }
        public string Invalid { get; set; }
        public string FileExtension { get; set; }
        public DraveFenIO.SENSOR_SCALE Scale { get; set; }
        public TIMEZONE TimeZone { get; set; }
        public bool IgnorePaused { get; set; }
        public bool IgnoreNonValidated { get; set; }
        public bool IgnorePreStart { get; set; }
        public bool LimitToRated { get; set; }
        public bool ShowElapsed { get; set; }
        public bool ShowRange { get; set; }
        public bool ShowAverage { get; set; }
        public bool ShowDeviation { get; set; }
        public bool ShowDMBelowAlert { get; set; }
        public bool ShowDMAboveAlert { get; set; }
        public bool ShowMKT { get; set; }
        public bool ShowTimeBelow { get; set; }
        public bool ShowTimeAbove { get; set; }
        public bool ShowTimeNot { get; set; }
        public double MKTConstant { get; set; }
        public bool ShowDewPoint { get; set; }
        public bool MarkNonValidated { get; set; }
        public bool ShowOnlyValidated { get; set; }
        public Boolean ShowNumberStarted { get; set; }
        public DateTime FirstReading { get; set; }
        public DateTime LastReading { get; set; }
        public List<Comment> Comments { get; set; }
        public Boolean IndexColumn { get; set; }
        public bool ProbeSerial { get; set; }
        public DraveFenIO.ProductInfo ProductInfo { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Initialized inline rather than in the constructor; inline initializers run before the
        /// constructor body, so a new instance reads 1.
        /// </summary>
        public int Decimals { get; set; } = 1;
        public bool Fahrenheit { get; set; }

        /// <summary>
        /// Members not assigned here keep their type defaults: DisplayClock, PDFTimeZone and
        /// Fahrenheit are false, CustomOffset is 0, and Language is null.
        /// </summary>
        public Options()
        {
            IgnoreNonValidated = true;
            IgnorePreStart = true;
            IgnorePaused = true;
            PreStart = true;
            Headings = true;
            Summary = true;
            BlankOutRange = true;
            RealTime = true;
            Elapsed = true;
            DaySummary = true;
            StdDevSample = true;
            LimitToRated = true;
            // Read from the culture that is current at construction, for example a comma under
            // en-US or a semicolon under de-DE.
            CSVSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            ProductName = "DraveFen";
            OutofRange = "**";
            Invalid = "---";
            Scale = DraveFenIO.SENSOR_SCALE.CELSIUS;
            StatDPs = 1;
            FileExtension = ".txt";
            MKTConstant = 83.144;
            ShowElapsed = true;
            ShowRange = true;
            ShowAverage = true;
            ShowDeviation = true;
            ShowDMBelowAlert = true;
            ShowDMAboveAlert = true;
            ShowMKT = true;
            ShowTimeBelow = true;
            ShowTimeAbove = true;
            ShowTimeNot = true;
            TimeZone = TIMEZONE.CONFIGURATION;
            ShowDewPoint = false;
            MarkNonValidated = false;
            ShowOnlyValidated = false;
            // MinValue and MaxValue span every representable DateTime, so the default range sets
            // no bound at either end.
            FirstReading = DateTime.MinValue;
            LastReading = DateTime.MaxValue;
            ShowNumberStarted = false;
            IndexColumn = true;
            ProbeSerial = false;
            // Each new instance gets its own empty list, so Add works without a null check.
            Comments = new List<Comment>();
        }
    }
}
