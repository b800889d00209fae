namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the types of statistics the SDK can extract from an analysed log.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum STATISTICS_TYPE
	{
		/// <summary>
		/// Single values, not bits; ALL (zero) is the default.
		/// </summary>
		ALL = 0,
		PRE_START = 1,
		AFTER_START = 2,
		BETWEEN_MARKS = 3,
		CUSTOM = 4,
		// Names 001's reports use; the SDK computes none of them.
		SAMPLE_RATE = 1001,
		THC_SENSOR_TYPE = 1002,
		BATTERY_LEVEL = 1003,
		ISOTAG_TEMP_DEGREE_MINUTES_VERIFIED = 1004,
		VERIFIED_CO2_TEMP = 1005,
		USB_DAY_RANGE = 1006,
		MMKT = 1101,
		KT = 1102,
		HKT = 1103,
		INST_LOGGED = 1104,
		INST_MAX = 1105,
		INST_MIN = 1106,
		ALL_TIME = 1107,
		LAST_YEAR = 1108,
		LAST_30DAYS = 1109,
	}
}
