/*
 * Configures a tertiary device profile: the constructor runs the base PreInitialize and
 * InitializeDevice steps, then fills name, ID, model and temperature limits from table lookups.
 */
using System.Text;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class TertiaryDeviceProfile : DraveFenDeviceBase
    {
        internal TertiaryDeviceProfile()
        {
            this.PreInitialize();
            this.InitializeDevice();
            this.ProductName = StringTable.GetString(11216);
            this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(69192);
            this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(69196);
            this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69200);
            this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(69204);
        }

        protected override bool SupportsExtendedRead()
        {
            // A nonzero table value turns extended reads on; zero turns them off.
            return ConstantTable.GetInt32(69188) != 0;
        }
    }
}
