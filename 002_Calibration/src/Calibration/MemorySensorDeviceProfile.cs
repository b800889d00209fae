/*
 * Configures a memory sensor profile on DeviceProtocol: after the base PreInitialize and
 * InitializeDevice steps the constructor assigns name, ID, model, memory size and temperature
 * limits from table lookups, and SupportsExtendedRead reports a table flag.
 */
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class MemorySensorDeviceProfile : DeviceProtocol
    {
        internal MemorySensorDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11293);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69356);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69360);
            this.MemorySize = (uint)ConstantTable.GetInt32(69364);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69368);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69372);
        }

        protected override bool SupportsExtendedRead()
        {
            // Nonzero means supported.
            return ConstantTable.GetInt32(69352) != 0;
        }
    }
}
