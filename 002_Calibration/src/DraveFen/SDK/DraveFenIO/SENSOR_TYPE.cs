namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the sensor types</summary>
	/// <remarks>Dont' use bit fields for SENSOR_TYPEs because they would be to the right of the scale which defines bit positions 0-5</remarks>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum SENSOR_TYPE
	{
		/// <summary>
		/// Values from 1 to 16 each hold one bit, even though the summary warns against bit fields.
		/// </summary>
		UNDEFINED = 0,
		TEMPERATURE = 1,
		HUMIDITY = 2,
		DEWPOINT = 4,
		LUX_LIGHT = 8,
		MEMS_SHOCK = 16,
		INTERNAL_SENSOR = 32,
		THLO_Temp15c3v_Shift = 64,
		THLO_Temp30c3v_Shift = 128,
	}
}
