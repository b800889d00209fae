using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
    /// <summary>
    /// Profile for one logger model. Every product value comes from the shared string and constant
    /// tables, so the model is changed there and not here.
    /// </summary>
    internal sealed class BasicDeviceProfile2 : ProductInfoReader {
        /// <summary>
        /// Default constructor
        /// </summary>
        internal BasicDeviceProfile2() {
            // call the base class to initialse the logger
            PreInitialize();

            // set up device input and data pager
            InitializeDevice();

            // set up product information
            ProductName = StringTable.GetString(0x2b57);
            // PreInitialize and InitializeDevice run first, so these values are set on a base that
            // is already initialised.
            DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(0x106f8);    // dev type
            DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(0x106fc);
            MemorySize = (uint)ConstantTable.GetInt32(0x10700);
            LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(0x10704);
            UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(0x10708);
        }

        protected override bool SupportsExtendedRead() {
            return ConstantTable.GetInt32(0x10640) != 0;
        }

        /// <summary>
        /// The flags are OR-ed in, keeping any bits already set on productInfo, while the other
        /// fields are overwritten.
        /// </summary>
        protected override void ApplyReadingsConfig(ref ProductInfo productInfo) {
            productInfo.NumReadingsConfig = (uint)ConstantTable.GetInt32(0x106e4);
            productInfo.BatteryVoltage = (ushort)ConstantTable.GetInt32(0x106e8);
            productInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.GetInt32(0x106ec);
            // A negative table value would wrap to a large unsigned count under this cast.
            productInfo.MaxStartsConfig = (uint)ConstantTable.GetInt32(0x106f0);
            productInfo.StartsRemaining = ConstantTable.GetInt32(0x106f4);
        }
    } // End of class 
} // End of namespace
