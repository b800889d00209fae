/*
 * Device profile whose constructor picks a product name, device type and memory size by product
 * code range, then sets model and temperature limits; it also overrides two base hooks.
 */
namespace Calibration
{
    internal sealed class StandardDeviceProfile : DeviceProtocol
    {
        internal StandardDeviceProfile(uint productCode)
            : base()
        {
            this.PreInitialize();
            // Both bounds are inclusive: a code equal to either table value takes the first
            // branch, and any other code, zero included, takes the second.
            if ((productCode >= ConstantTable.GetValue(74244)) && (productCode <= ConstantTable.GetValue(74248)))
            {
                this.ProductName = StringTable.GetString(11626);
                this.DeviceID = ((DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(74252));
                this.MemorySize = ((uint)ConstantTable.GetValue(74256));
            }
            else
            {
                this.ProductName = StringTable.GetString(11641);
                this.DeviceID = ((DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(74260));
                this.MemorySize = ((uint)ConstantTable.GetValue(74264));
            }
            // Runs after name, type and memory size are set, so an override can read them.
            this.InitializeDevice();
            this.DeviceModel = ((DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(74268));
            this.LowerTempLimit = ((DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetValue(74272));
            this.UpperTempLimit = ((DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetValue(74276));
        }

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetValue(74232) != 0;
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
        {
            // Both sides are cast to int for the comparison; if they differ, productInfo is left
            // unchanged.
            if ((int)DeviceID == (int)ConstantTable.GetValue(74236))
            {
                productInfo.NumReadingsConfig = ((uint)ConstantTable.GetValue(74240));
            }
        }
    }
}
