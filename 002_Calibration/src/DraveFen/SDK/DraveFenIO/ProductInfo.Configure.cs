namespace DraveFen.SDK.DraveFenIO
{
    // ProductInfo members 001's configure window (ConfigForm/BaseForm) reads.
    public partial class ProductInfo
    {
        /// <summary>The LT series generation of the logger.</summary>
        public DraveFen_LTVersion LTVersion { get; set; }
        /// <summary>Version of the reader (interface) and firmware revision the logger reports.</summary>
        public int ReaderVersion { get; set; }
        public int FirmwareRevision { get; set; }
        public BATTERY_STATE BatteryState { get; set; }
        /// <summary>Highest settings version the logger takes (0: any), and the interim one (0: none).</summary>
        public int SupportedVersion { get; set; }
        public uint InterimVersion { get; set; }
    }

    public enum BATTERY_STATE { OK, LOW }

    public enum DraveFen_LTVersion { UNDEFINED, L30, L50, L60, L70, L90, L100, L120, L200, SN1, SN2 }
}
