using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>version of wifi settings stored in a logger</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	public enum WIFI_SETTINGS_VERSION
	{
		/// <summary>no or unrecognised version stored in logger</summary>
		UNDEFINED = 0,
		/// <summary>
		/// Values are version numbers, not bits; zero means no version is stored.
		/// </summary>
		V2 = 1,
		V3 = 2,
	}
}
