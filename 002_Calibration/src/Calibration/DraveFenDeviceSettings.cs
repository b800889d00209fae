/*
 * Describes one device kind to the sensor product builder, taking every value from numbered
 * entries in ConstantTable and StringTable. The constructor runs the base setup steps and then
 * assigns logging, model, memory and temperature settings, while the overrides answer capability
 * queries and patch a ProductInfo passed by reference.
 */
using DraveFen.SDK;

namespace Calibration
{
    internal sealed class DraveFenDeviceSettings : SensorProductInfoBuilder
    {
        #region Constructor

        internal DraveFenDeviceSettings()
        {
			// Base setup runs first, so the assignments below overwrite anything it set for the
			// same properties.
			PreInitialize();
			InitializeDevice();
			LogSize = (uint)ConstantTable.GetInt(20068);
			MinLogInterval = (uint)ConstantTable.GetInt(20072);
			DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt(20076);
			DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetInt(20080);
			ProductName = StringTable.GetString(3731);
			MaxBuffer = (uint)ConstantTable.GetInt(20084);
			MemorySize = (uint)ConstantTable.GetInt(20088);
			LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt(20092);
			UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetInt(20096);
			ExtendedFlag2 = ConstantTable.GetInt(20100) != 0;
		}

        #endregion

        #region Protected Methods

        protected override bool SupportsExtendedRead()
        {
            return ConstantTable.GetInt(20032) != 0;
        }

		internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
		{
			return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetInt(20036);
		}

        internal override bool IsAckByte(byte value)
        {
            // The comparison yields 1 or 0, which is matched against a second entry, so that entry
            // decides whether bytes above the threshold or those not above it count as
            // acknowledgements.
            return (value > ConstantTable.GetInt(20040) ? 1 : 0) == ConstantTable.GetInt(20044);
        }

        protected override void ApplyReadingsConfig(ref DraveFen.SDK.DraveFenIO.ProductInfo Info)
        {
            RevisionMajor = (ushort)ConstantTable.GetInt(20048);
			Info.Version = StringTable.GetString(3705);
            Info.NumReadingsConfig = (uint)ConstantTable.GetInt(20052);
			Info.DeviceFlags = (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)((int)Info.DeviceFlags | ConstantTable.GetInt(20056));
			Info.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)Info.ExtraFlags | ConstantTable.GetInt(20060));
			// Masking after the OR lets this entry clear any bit, including ones the previous line
			// just set.
			Info.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)((int)Info.ExtraFlags & ConstantTable.GetInt(20064));
        }
        #endregion
	}
}
