using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class PrimaryDeviceProfile : AlertConfigurator
    {
        internal PrimaryDeviceProfile()
        {
            // Base setup runs first so the identity and limit values below take effect over
            // anything the base assigns.
            base.PreInitialize();
            base.InitializeDevice();
            base.ProductName = StringTable.Get(10975);
            base.DeviceID    = (DEVICE_TYPE)ConstantTable.Get(65320);
            base.DeviceModel = (DEVICE_TYPE)ConstantTable.Get(65324);
            base.MemorySize = (uint)ConstantTable.Get(65328);
            base.LowerTempLimit = (TEMP_LIMITS)ConstantTable.Get(65332);
            base.UpperTempLimit = (TEMP_LIMITS)ConstantTable.Get(65336);
        }
        protected override bool SupportsExtendedRead()
        {
            // Extended reads are enabled only when the table value is nonzero.
            return ConstantTable.Get(65308) != 0;
        }
        protected override void ApplyReadingsConfig(ref ProductInfo info)
        {
            base.RevisionMajor = (ushort)ConstantTable.Get(65312);
            // This version string is the same entry the secondary profile uses.
            info.Version = StringTable.Get(10966);
            ProductInfo target = info;
            target.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.Get(65316);
        }
    }
}
