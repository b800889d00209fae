/*
 * Defines a device profile on the SDK base class: both constructors call SetupDevice, which runs
 * the base PreInitialize and InitializeDevice steps, then sets name, ID, model and temperature
 * limits from table lookups.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class BasicDeviceProfile : DraveFenDeviceBase
    {
        internal BasicDeviceProfile()
        {
            this.SetupDevice();
        }

        internal BasicDeviceProfile(int value)
        {
            this.SetupDevice();
        }

        private void SetupDevice()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11188);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69148);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69152);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69156);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69160);
        }

        /// <summary>
        /// Any nonzero table value enables extended reads; zero disables them.
        /// </summary>
        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt32(69164) != 0;
        }
    }
}
