using System;

namespace DraveFen.SDK.DraveFenIO
{
    // Members of a logger's ProductInfo that 001's device screens (profiles, configuration) read and write, with no other name in the SDK.
    public partial class ProductInfo
    {
        /// <summary>The configuration a profile was made from (reset when a profile loads).</summary>
        public uint ConfigurationID { get; set; }

        /// <summary>Date the logger's report licence runs out (the profile expiry check compares it with now).</summary>
        public DateTime RepDelta { get; set; }

        public uint ProductVersion { get; set; }
        public int SDKNumber { get; set; }
        public bool Generic30FakeGenuine { get; set; }
        public int ProtocolVersion { get; set; }
        public int HardwareVersion { get; set; }

        /// <summary>Hardware identification bytes; the first is the firmware version.</summary>
        public byte[] hwID { get; set; } = new byte[1];

        public BLE_MODES WirelessMode { get; set; }
    }

    /// <summary>Bluetooth Low Energy mode of a logger.</summary>
    public enum BLE_MODES { NONE }
}
