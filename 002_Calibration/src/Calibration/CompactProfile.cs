/*
 * Defines one device profile on top of WifiNetworkConfigurator. The constructor runs the base
 * PreInitialize and InitializeDevice steps, then fills in the identity, log interval, buffer and
 * memory sizes, and temperature limits from ConstantTable and StringTable lookups. The overrides
 * answer the base class's questions about acknowledgement bytes and message handling.
 * ApplyReadingsConfig patches the ProductInfo that the caller passes by reference.
 */
namespace Calibration
{
    using System;
    using DraveFen.SDK.DraveFenIO;

    internal sealed class CompactProfile : WifiNetworkConfigurator
    {
        internal CompactProfile()
        {
            // The base setup runs before any property is assigned, so the table values below
            // replace whatever these two calls leave in the same properties.
            this.PreInitialize();
            this.InitializeDevice();
            this.MinLogInterval = (uint) ConstantTable.GetValue(0x4274);
            this.DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x4278);
            this.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x427c);
            this.ProductName = StringTable.GetString(0xda4);
            this.MaxBuffer = (uint) ConstantTable.GetValue(0x4280);
            this.MemorySize = (uint) ConstantTable.GetValue(0x4284);
            this.LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x4288);
            this.UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x428c);
            this.IsBusy2 = ConstantTable.GetValue(0x4290) != 0;
        }

        internal override bool IsAckByte(byte value)
        {
            // The comparison gives 1 or 0, which is then matched against a second table value. So
            // depending on that value, the method accepts either bytes above the threshold or
            // bytes at or below it.
            return ((value > ConstantTable.GetValue(0x4258)) ? 1 : 0) == ConstantTable.GetValue(0x425c);
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            productInfo.Version = StringTable.GetString(0xcf2);
            productInfo.NetworkInfo = new DraveFen.SDK.DraveFenIO.NetworkInfo();
            productInfo.NumReadingsConfig = (uint) ConstantTable.GetValue(0x4260);
            // OR adds table bits to the flags already present. The AND on ExtraFlags two lines
            // down then clears every bit outside its mask, so a bit added by the OR survives only
            // if the mask keeps it.
            productInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS) (((int) productInfo.DeviceFlags) | ConstantTable.GetValue(0x4264));
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) | ConstantTable.GetValue(0x4268));
            productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS) (((int) productInfo.ExtraFlags) & ConstantTable.GetValue(0x426c));
        }

        protected override bool CanHandleMessage(TableInitializer message)
        {
            return ConstantTable.GetValue(0x4270) != 0;
        }
    }
}
