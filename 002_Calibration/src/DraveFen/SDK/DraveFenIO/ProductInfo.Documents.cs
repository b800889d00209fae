using System;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>Product families the application's documents tell apart (continuous loggers,
    /// readers, programmers); a product info read from a logger file is none of them.</summary>
    [Serializable]
    public enum PRODUCT_TYPE
    {
        V_SERIES_UNDEFINED_TYPE = 0,
        THERMODATAIO30,
        PDFLOG,
        PHLOG,
        LOG32,
        LOG100,
        LOG200,
        RAPID_USB,
        RAPID_UHF,
        LT30Programmer,
        THERMO3_COUNTER,
        EMD_COUNTER,
        THERMO3_IAQ,
    }

    // Members the application's documents keep on the product info beside what the logger gives.
    public partial class ProductInfo
    {
        public PRODUCT_TYPE ProductType { get; set; }
        public uint ProductSubType { get; set; }
        public uint ProductFamily { get; set; }
        public uint SpecialProduct { get; set; }
        public uint MultiTagFlags { get; set; }
        /// <summary>Reading indexes: the last inspection mark, the first humidity reading and the
        /// first highlighted reading.</summary>
        public uint LastInspection { get; set; }
        public uint FirstReadingHumidity { get; set; }
        public uint highlightstart { get; set; }
        /// <summary>The logger firmware package revision the ISO tag report asks for.</summary>
        public uint PackageRevision { get; set; }
        /// <summary>The TRID day summary format version of the file (0: none).</summary>
        public uint TridVersion { get; set; }
    }

    // The sensor's identity for the heat-stress (HTM) view and for the base view; the document
    // switches ID and LoggerSensorId between them.
    public partial class ProductSensor
    {
        public ushort LoggerSensorId { get; set; }
        public ushort BaseID { get; set; }
        public ushort BaseLoggerSensorId { get; set; }
        public ushort HTM_ID { get; set; }
        public ushort HTM_LoggerSensorId { get; set; }
        public SENSOR_TYPE HTM_SensorType { get; set; }
    }

    public partial class TicDayStats
    {
        /// <summary>The day's kinetic temperature as the TIC day table shows it.</summary>
        public double KineticD { get; set; }
    }

    public partial class IsoTagDaySummary
    {
        /// <summary>The seconds the tag's day reports cover, as the ISO day table sums them.</summary>
        public uint Reports { get; set; }
    }
}
