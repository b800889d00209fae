namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the sensor scales</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum SENSOR_SCALE
	{
		/// <summary>
		/// These values are bits 0 to 5 of a combined code, which SENSOR_TYPE relies on.
		/// </summary>
		USERDEFINED = 0,
		CELSIUS = 1,
		FAHRENHEIT = 2,
		KELVIN = 4,
		HUMIDITY = 8,
		LUX = 16,
		GRAVITIES = 32,
		SCALE_NONE = 64,
		INTERNAL_SCALE = 128,
		Scale_External = 256,
		// Names 001's device screens use.
		DEFAULT = 1001,
		CERTIFICATE = 1002,
	}
}
