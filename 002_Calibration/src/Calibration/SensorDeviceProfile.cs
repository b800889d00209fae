/*
 * Configures a sensor device profile: the constructor sets identity, memory size and temperature
 * limits after base initialization, ReadNextByte supplies a fixed byte, and ApplyReadingsConfig
 * sets alert thresholds in the caller's ProductInfo.
 */
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class SensorDeviceProfile : DeviceProtocol
    {
        internal SensorDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11280);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69332);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69336);
            this.MemorySize = (uint)ConstantTable.GetInt32(69340);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69344);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69348);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(69300) != 0;
        }

        protected override byte ReadNextByte(TableInitializer initializer)
        {
            // Returns the same value on every call, and the byte cast keeps only the low 8 bits.
            return (byte)ConstantTable.GetInt32(69304);
        }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            // Both sensor indices come from tables, so the upper and lower alerts may land on the
            // same sensor or on different ones.
            productInfo.Sensors[ConstantTable.GetInt32(69308)].UpperAlert = ConstantTable.GetValue(69312);
            productInfo.Sensors[ConstantTable.GetInt32(69320)].LowerAlert = ConstantTable.GetValue(69324);
        }
    }
}
