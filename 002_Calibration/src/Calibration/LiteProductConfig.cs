/*
 * Configures the TX30 variant of AlertConfigWriter: the constructor runs the base initialization
 * and then sets fixed limits, sizes and identity, and the overrides supply extended-read support,
 * readings settings and a sync flag.
 */
namespace Calibration
{
    using DraveFen.SDK.DraveFenIO;

    internal sealed class LiteProductConfig : AlertConfigWriter
    {
        #region Constructors

        /// <summary>
        /// autoWakeOnTempLimitsPresent is stored as IsLegacyFormat and defaults to false; DeviceID
        /// is the same value the CT30 configuration uses.
        /// </summary>
        internal LiteProductConfig(bool autoWakeOnTempLimitsPresent = false)
        {
            PreInitialize();
            InitializeDevice();
            this.MinLogInterval = 180;
            this.DeviceModel = DEVICE_TYPE.TX30;
            this.DeviceID = DEVICE_TYPE.TRIX30_CT30;
            this.ProductName = "TX30";
            this.MaxBuffer = 175104;
            this.MemorySize = 192000;
            this.LowerTempLimit = TEMP_LIMITS.MIN_TEMPERATURE_UNKNOWN;
            this.UpperTempLimit = TEMP_LIMITS.MAX_TEMPERATURE_UNKNOWN;
            this.IsLegacyFormat = autoWakeOnTempLimitsPresent;
        }

        #endregion

        #region Methods

        protected override bool SupportsExtendedRead()
        {
            return true;
        }

        protected override void ApplyReadingsConfig(ref ProductInfo currentDraveFenState)
        {
            RevisionMajor = 0x0100;
            currentDraveFenState.Version = "1.0.0";
            currentDraveFenState.NumReadingsConfig = 2;
            // The flag is set on a copy, so currentDraveFenState keeps its device flags.
            ProductInfo temp = currentDraveFenState;
            temp.DeviceFlags = temp.DeviceFlags | DEVICE_FLAGS.HAS_EXT_EEPROM_1M_DEVICE;
        }

        /// <summary>
        /// The result depends on the table value alone: true exactly when it is non-zero.
        /// </summary>
        protected override bool IsSynchronized()
        {
            return ConstantTable.GetValue(31248) != 0;
        }

        #endregion
    }
}
