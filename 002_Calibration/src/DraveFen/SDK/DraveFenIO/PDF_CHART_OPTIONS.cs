using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the pdf chart options, which is used to customise how the chart appears on the pdf report via the PDFChartScaling property.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum PDF_CHART_OPTIONS
	{
		/// <summary>
		/// Bits 4, 8 and 64 are left unused; the alarm lines take bits 1 and 2.
		/// </summary>
		NONE = 0,
		LOWER_ALARM_LINE = 1,
		UPPER_ALARM_LINE = 2,
		XGRIDLINES = 16,
		YGRIDLINES = 32,
		/// <summary>
		/// ELAPSED at 128 is a separate bit that combines with the grid line bits.
		/// </summary>
		ELAPSED = 128,
	}
}
