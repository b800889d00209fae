/*
 * Configures a profile on DraveFenProtocolBase. The constructor delegates to InitializeProfile,
 * which runs the base setup and then sets the name, identity, memory size, temperature limits and
 * log size from the tables. SupportsExtendedRead returns its answer from a single table value.
 */
namespace Calibration
{
    using DraveFen.SDK.DraveFenIO;

    internal sealed class MinimalProfile : DraveFenProtocolBase
    {
        internal MinimalProfile()
        {
            this.InitializeProfile();
        }

        private void InitializeProfile()
        {
            // The base setup runs first, so the table values assigned below take precedence over
            // anything it sets in these properties.
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(0xdc6);
            this.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x42bc);
            this.DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE) ConstantTable.GetValue(0x42c0);
            this.MemorySize = (uint) ConstantTable.GetValue(0x42c4);
            this.LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x42c8);
            this.UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS) ConstantTable.GetValue(0x42cc);
            this.LogSize = (uint) ConstantTable.GetValue(0x42d0);
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(0x42d4) != 0;
        }
    }
}
