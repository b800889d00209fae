using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
    /// <summary>
    /// Profile for the second model. It uses its own table entries and also sets the extra flags.
    /// </summary>
    internal sealed class ExtendedDeviceProfile3 : ProductInfoReader {
        /// <summary>
        /// Default constructor
        /// </summary>
        internal ExtendedDeviceProfile3() {
            // call the base class to initialse the logger
            PreInitialize();

            // set up device input and data pager
            InitializeDevice();

            // set up product information
            ProductName = StringTable.GetString(0x2b64);
            DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(0x10720);    // dev type
            DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(0x10724);
            MemorySize = (uint)ConstantTable.GetInt32(0x10728);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(0x1072c);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(0x10730);
        }

        protected override bool SupportsExtendedRead() {
            return ConstantTable.GetInt32(0x10670) != 0;
        }

        /// <summary>
        /// Both flag fields are OR-ed so existing bits survive. This model leaves the reading count
        /// and battery voltage unchanged.
        /// </summary>
        protected override void ApplyReadingsConfig(ref ProductInfo productInfo) {
            productInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.GetInt32(0x10710);
            productInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.GetInt32(0x10714);
            // A negative table value wraps to a large number when cast to uint.
            productInfo.MaxStartsConfig = (uint)ConstantTable.GetInt32(0x10718);
            productInfo.StartsRemaining = ConstantTable.GetInt32(0x1071c);
        }
    } // End of class
} // End of namespace
