/*
 * Configures a profile on DraveFenProtocolBase that carries start-count settings.
 * InitializeProfile, called from the constructor, runs the base setup and loads the name,
 * identity, memory size, temperature limits and log size from the tables. ApplyReadingsConfig adds
 * flag bits and sets MaxStartsConfig and StartsRemaining on the caller's ProductInfo.
 */
namespace Calibration
{
    using DraveFen.SDK.DraveFenIO;

    internal sealed class StartLimitedProfile : DraveFenProtocolBase
    {
        internal StartLimitedProfile()
        {
            this.InitializeProfile();
        }

        private void InitializeProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(0xdb9);
            this.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x4294);
            this.DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x4298);
            this.MemorySize = (uint) ConstantTable.GetValue(0x429c);
            this.LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x42a0);
            this.UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x42a4);
            this.LogSize = (uint) ConstantTable.GetValue(0x42a8);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(0x42ac) != 0;
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // Only an OR is applied here, so existing DeviceFlags bits are kept and none are
            // cleared. ExtraFlags is left as the caller passed it.
            productInfo.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS) (((int) productInfo.DeviceFlags) | ConstantTable.GetValue(0x42b0));
            productInfo.MaxStartsConfig = (uint) ConstantTable.GetValue(0x42b4);
            // StartsRemaining is overwritten from the table on each call, not adjusted from its
            // previous value.
            productInfo.StartsRemaining = ConstantTable.GetValue(0x42b8);
        }
    }
}
