// Members the Functions, FileProperties and MultiDoc files call that nobody wrote, written from their callers.
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal sealed partial class Functions
    {
        /// <summary>The firmware version the certificate check reads (GetCalCertButtonEnabled).</summary>
        internal static void GetVersions(ProductInfo Info, out string FirmwareVersion) => FirmwareVersion = Info.Version ?? "";
    }

    /// <summary>Product model names of the old profile format (Functions.LoadProfiles); values of their own.</summary>
    internal static class PRODUCT_TYPE_ProfileNames
    {
        extension(PRODUCT_TYPE)
        {
            public static PRODUCT_TYPE API_SINGLE_USE_LOGGER => (PRODUCT_TYPE)101;
            public static PRODUCT_TYPE API_READER => (PRODUCT_TYPE)102;
            public static PRODUCT_TYPE API_CABLE => (PRODUCT_TYPE)103;
            public static PRODUCT_TYPE API_REUSEABLE_LOGGER => (PRODUCT_TYPE)104;
            public static PRODUCT_TYPE API_RADIO_READER => (PRODUCT_TYPE)105;
            public static PRODUCT_TYPE DACONTROL => (PRODUCT_TYPE)106;
        }
    }
}

namespace DraveFen.WindowsService
{
    internal static class Message
    {
        /// <summary>Gives a replaced or renamed profile's product info a new configuration ID (Functions.LoadProfiles).</summary>
        internal static void AddValueToPacket(ProductInfo Info, bool NewId, ushort Value) { if (NewId) Info.ConfigurationID = Value; }
    }
}

namespace DraveFen.DorveLia
{
    using System.Data;

    public partial class FileProperties
    {
        private static string GetTemperatureUnitText(SENSOR_SCALE Scale) => Scale == SENSOR_SCALE.FAHRENHEIT ? "\u00B0F" : Scale == SENSOR_SCALE.HUMIDITY ? "%RH" : "\u00B0C";

        /// <summary>The readings of the document that carry a mark.</summary>
        private static uint NumberOfMarkedReadings(Document Document)
        {
            uint count = 0;
            foreach (DataRow row in Document.Readings.Rows)
                if (((READING_ATTRIBUTES)row["READING_ATTRIBUTE"]).HasFlag(READING_ATTRIBUTES.EVENT_MARKED)) count++;
            return count;
        }
    }

    /// <summary>The signature flag the digital signature list shows as a reset; a value of its own (the SDK leaves bit 4 unused).</summary>
    internal static class SIGNATURE_FLAGS_Names
    {
        extension(SIGNATURE_FLAGS)
        {
            public static SIGNATURE_FLAGS Reset => (SIGNATURE_FLAGS)4;
        }
    }
}
