namespace DraveFen.SDK.DraveFenIO
{
    // ProductInfo members 001's configure window (ConfigForm/BaseForm) reads.
    public partial class ProductInfo
    {
        /// <summary>The LT series generation of the logger.</summary>
        public DraveFen_LTVersion LTVersion { get; set; }
    }

    public enum DraveFen_LTVersion { UNDEFINED, L30, L50, L60, L70, L90, L100, L120, L200, SN1, SN2 }
}
