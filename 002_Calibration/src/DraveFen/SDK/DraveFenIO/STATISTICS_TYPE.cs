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
	}
}
