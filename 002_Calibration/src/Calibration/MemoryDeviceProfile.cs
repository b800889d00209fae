/*
 * Configures a memory device profile on AlertConfigurator: the constructor runs the base
 * initialization steps, then sets identity, memory size and temperature limits from tables, and
 * ApplyReadingsConfig edits the caller's ProductInfo through ref.
 */
using System;
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class MemoryDeviceProfile : AlertConfigurator
    {
        internal MemoryDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11242);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69244);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69248);
            this.MemorySize = (uint)ConstantTable.GetInt32(69252);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69256);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69260);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(69232) != 0;
        }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            // RevisionMajor is stored on the profile itself, not in productInfo, and the ushort
            // cast keeps only the low 16 bits.
            this.RevisionMajor = (ushort)ConstantTable.GetInt32(69236);
            productInfo.Version = StringTable.GetString(10966);
            // Existing ExtraFlags bits stay set; the table's bits are added.
            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags | ConstantTable.GetInt32(69240));
        }
    }
}
