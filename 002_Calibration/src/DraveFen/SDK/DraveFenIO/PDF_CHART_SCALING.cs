namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the scaling to be applied to a pdf chart</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum PDF_CHART_SCALING
	{
		/// <summary>
		/// Single values, not bits; exactly one scaling applies.
		/// </summary>
		AUTOMATIC = 0,
		CUSTOMRANGE = 1,
		SENSORRANGE = 2,
	}
}
