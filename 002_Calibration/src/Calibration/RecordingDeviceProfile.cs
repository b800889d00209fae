/*
 * Configures a recording device profile: both constructors call SetupDevice, which runs the base
 * initialization steps, then sets name, maximum record delay, identity and temperature limits from
 * table lookups.
 */
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class RecordingDeviceProfile : DraveFenDeviceBase
    {
        internal RecordingDeviceProfile()
        {
            this.SetupDevice();
        }

        internal RecordingDeviceProfile(int value)
        {
            this.SetupDevice();
        }

        private void SetupDevice()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11233);
            // A negative table value becomes a large delay through the uint cast.
            this.MaxRecordDelay = (uint)ConstantTable.GetInt32(69208);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69212);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69216);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69220);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69224);
        }

        protected override bool SupportsExtendedRead()
        {
            // Nonzero enables extended reads; zero disables them.
            return ConstantTable.GetInt32(69228) != 0;
        }
    }
}
