using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the pdf options.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum PDF_OPTIONS
	{
		/// <summary>
		/// Flags combine, e.g. 6 means a 24 hour clock with Fahrenheit.
		/// </summary>
		NONE = 0,
		MONTHFIRST = 1,
		CLOCK24HOUR = 2,
		FAHRENHEIT = 4,
		NONVALIDATED = 8,
		INHIBIT_PDF = 16,
		SPARE = 32,
		CALCULATEMKT = 64,
		/// <summary>Show data list in pdf report</summary>
		DATALIST = 128,
	}
}
