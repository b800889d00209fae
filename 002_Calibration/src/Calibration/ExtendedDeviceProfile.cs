/*
 * Configures an alert-capable device profile: the constructor runs the base initialization steps,
 * then sets identity, memory size and temperature limits from tables, and ApplyReadingsConfig
 * adjusts the caller's ProductInfo through ref.
 */
using System;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class ExtendedDeviceProfile : AlertConfigurator
    {
        internal ExtendedDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11261);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69280);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69284);
            // The uint cast turns a negative table value into a large unsigned size.
            this.MemorySize = (uint)ConstantTable.GetInt32(69288);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69292);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69296);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(69264) != 0;
        }

        protected override void ApplyReadingsConfig(ref ProductInfo productInfo)
        {
            this.RevisionMajor = (ushort)ConstantTable.GetInt32(69268);
            productInfo.Version = StringTable.GetString(10966);
            // The OR keeps flag bits already set on productInfo and adds the table's bits, whereas
            // DAControl below is overwritten outright.
            productInfo.ExtraFlags = (EXTRA_FLAGS)((int)productInfo.ExtraFlags | ConstantTable.GetInt32(69272));
            productInfo.DAControl = (DACONTROL_FLAGS)ConstantTable.GetInt32(69276);
        }
    }
}
