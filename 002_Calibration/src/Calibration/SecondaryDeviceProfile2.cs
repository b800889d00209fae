using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class SecondaryDeviceProfile2 : AlertConfigurator
    {
        internal SecondaryDeviceProfile2()
        {
            // Base setup runs first so the identity and limit values below take effect over
            // anything the base assigns.
            base.PreInitialize();
            base.InitializeDevice();
            base.ProductName = StringTable.Get(10994);
            base.DeviceID    = (DEVICE_TYPE)ConstantTable.Get(65352);
            base.DeviceModel = (DEVICE_TYPE)ConstantTable.Get(65356);
            base.MemorySize = (uint)ConstantTable.Get(65360);
            base.LowerTempLimit = (TEMP_LIMITS)ConstantTable.Get(65364);
            base.UpperTempLimit = (TEMP_LIMITS)ConstantTable.Get(65368);
        }
        protected override bool SupportsExtendedRead()
        {
            // Extended reads are enabled only when the table value is nonzero.
            return ConstantTable.Get(65340) != 0;
        }
        protected override void ApplyReadingsConfig(ref ProductInfo info)
        {
            base.RevisionMajor = (ushort)ConstantTable.Get(65344);
            // This version string is the same entry the primary profile uses.
            info.Version = StringTable.Get(10966);
            ProductInfo target = info;
            target.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.Get(65348);
        }
    }
}
