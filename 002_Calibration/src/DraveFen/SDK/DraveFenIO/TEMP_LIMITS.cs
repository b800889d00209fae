namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the temprature limits of the loggers</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum TEMP_LIMITS
	{
		/// <summary>
		/// These limits are in whole degrees, and many members share the same value, e.g. -40.
		/// Enum.GetName and ToString on such a value may return any member that has that number.
		/// </summary>
		LOWER_TEMP_LIMIT_TRIX = -40,
		LOWER_TEMP_LIMIT_HAXO = -40,
		LOWER_TEMP_LIMIT_TREX = -40,
		LOWER_TEMP_LIMIT_SRIC = -30,
		LOWER_TEMP_LIMIT_TRIL = -85,
		LOWER_TEMP_LIMIT_TREL = -90,
		LOWER_TEMP_LIMIT_TRID = -30,
		LOWER_TEMP_LIMIT_TRED = -40,
		LOWER_TEMP_LIMIT_TIC20 = -30,
		LOWER_TEMP_LIMIT_TICT = -25,
		LOWER_TEMP_LIMIT_IS0TAG = -25,
		LOWER_TEMP_LIMIT_USRIC = -30,
		LOWER_TEMP_LIMIT_USRIC_OLD = -25,
		LOWER_TEMP_LIMIT_USRIC4 = -30,
		LOWER_TEMP_LIMIT_UTRIX = -30,
		LOWER_TEMP_LIMIT_UTRIX_OLD = -25,
		LOWER_TEMP_LIMIT_UTRID = -30,
		LOWER_TEMP_LIMIT_UTRID30 = -30,
		LOWER_TEMP_LIMIT_UTRED = -40,
		LOWER_TEMP_LIMIT_TREL30 = -90,
		LOWER_TEMP_LIMIT_UHADO = -30,
		LOWER_TEMP_LIMIT_UHAXO = -30,
		LOWER_TEMP_LIMIT_UTREL30 = -90,
		LOWER_TEMP_LIMIT_UTREL16 = -90,
		LOWER_TEMP_LIMIT_UTRIL16 = -85,
		UPPER_TEMP_LIMIT_TRIX = 85,
		UPPER_TEMP_LIMIT_HAXO = 85,
		UPPER_TEMP_LIMIT_TREX = 99,
		UPPER_TEMP_LIMIT_SRIC = 60,
		UPPER_TEMP_LIMIT_TRIL = 40,
		UPPER_TEMP_LIMIT_TREL = 40,
		UPPER_TEMP_LIMIT_TRID = 60,
		UPPER_TEMP_LIMIT_TRED = 99,
		UPPER_TEMP_LIMIT_TIC20 = 60,
		UPPER_TEMP_LIMIT_TICT = 60,
		UPPER_TEMP_LIMIT_IS0TAG = 60,
		UPPER_TEMP_LIMIT_USRIC = 60,
		UPPER_TEMP_LIMIT_UTRIX = 70,
		UPPER_TEMP_LIMIT_UTRID = 65,
		UPPER_TEMP_LIMIT_UTRID30 = 60,
		UPPER_TEMP_LIMIT_UTRED = 99,
		UPPER_TEMP_LIMIT_TREL30 = 40,
		UPPER_TEMP_LIMIT_UHADO = 70,
		UPPER_TEMP_LIMIT_UHAXO = 70,
		UPPER_TEMP_LIMIT_UTREL30 = 40,
		UPPER_TEMP_LIMIT_UTREL16 = 40,
		UPPER_TEMP_LIMIT_UTRIL16 = 40,
		/// <summary>
		/// NO_UPPER_TEMP_LIMIT (100) lies above every upper limit here, the highest being 99, and
		/// NO_LOWER_TEMP_LIMIT (-99) lies below every lower limit, the lowest being -90. Neither
		/// can be taken for a real limit.
		/// </summary>
		NO_UPPER_TEMP_LIMIT = 100,
		NO_LOWER_TEMP_LIMIT = -99,
	}
}
