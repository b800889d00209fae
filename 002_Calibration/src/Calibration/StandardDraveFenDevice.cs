/*
 * Gives a sealed device type that keeps all behaviour of DraveFenDeviceBase2 and only swaps the
 * property values read from the tables.
 */
namespace Calibration
{
	using System.Text;


	using DraveFen.SDK.DraveFenIO;

	internal sealed class StandardDraveFenDevice : DraveFenDeviceBase2
	{
		/// <summary>
		/// The base constructor has already set these properties. PreInitialize and
		/// InitializeDevice then run again, and this set of table entries overrides the base
		/// values.
		/// </summary>
		internal StandardDraveFenDevice() : base()
		{
			PreInitialize();
			InitializeDevice();
			this.MinLogInterval = (uint)ConstantTable.GetInt32(12304);
			this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(12308);
			this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(12312);
			this.ProductName = StringTable.GetString(3293);
			this.MaxBuffer = (uint)ConstantTable.GetInt32(12316);
			this.MemorySize = (uint)ConstantTable.GetInt32(12320);
			this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(12324);
			this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(12328);
			this.IsBusy2 = ConstantTable.GetInt32(12332) != 0;
			this.NominalCapacity = (uint)ConstantTable.GetInt32(12336);
			this.IsCalibrated2 = ConstantTable.GetInt32(12340) != 0;
			this.CycleCount = ConstantTable.GetInt32(12344);
		}
	}
}
