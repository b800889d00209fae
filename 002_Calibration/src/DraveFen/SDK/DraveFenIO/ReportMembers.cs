using System;

namespace DraveFen.SDK.DraveFenIO
{
    // Values the application's reports and calibration certificate show beside what the logger gives;
    // nothing in the SDK fills them, so they hold what the application sets.
    public partial class ProductInfo
    {
        public byte Color { get; set; }
        public string RecorderColorInfo { get; set; }
        public string KillPassword { get; set; }
        public string DeviceDescription { get; set; }
        public string SensorDescription { get; set; }
        public string DeviceTag { get; set; }
        public uint IncMagAlarmSeconds { get; set; }
        public uint DecMagAlarmSeconds { get; set; }
        public int ExternalChannelsCount { get; set; }
        public uint Capabilities { get; set; }
        public TimeSpan TimeToFill { get; set; }
        /// <summary>The product's unit preference (the logger's temperature units), by the preference's name.</summary>
        public SENSOR_SCALE this[string preference] => TempUnits;
    }

    public partial class ProductSensor
    {
        /// <summary>The sensor's calibration message (0: normal).</summary>
        public int Message { get; set; }
    }

    namespace PublicStructures
    {
        public partial class SmartProbe
        {
            /// <summary>The probe's calibration message (0: normal).</summary>
            public int Message { get; set; }
        }
    }

    public partial class PDFInfo
    {
        public uint Interval;
        public int dst_adjustment_minutes;
    }

    public partial class Statistics
    {
        public bool OutOfRange;
    }

    public partial class IsoTagDaySummary
    {
        public uint UnitInterval { get; set; }
        public byte AlarmStats { get; set; }
    }
}
