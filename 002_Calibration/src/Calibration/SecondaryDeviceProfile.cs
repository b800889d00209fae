/*
 * Configures a secondary device profile: the constructor runs the base PreInitialize and
 * InitializeDevice steps, then sets name, ID, model and temperature limits from table lookups.
 */
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class SecondaryDeviceProfile : DraveFenDeviceBase
    {
        internal SecondaryDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11199);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69172);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69176);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69180);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69184);
        }

        protected override bool SupportsExtendedRead()
        {
            // Extended reads are on for any nonzero table value and off for zero.
            return ConstantTable.GetInt32(69168) != 0;
        }
    }
}
