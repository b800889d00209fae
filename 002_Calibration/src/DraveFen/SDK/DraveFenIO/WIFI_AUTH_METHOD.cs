using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Authentication mode used by labtag when connected to a wifi access point</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum WIFI_AUTH_METHOD
	{
		/// <summary>
		/// Values are methods, not bits, despite the Flags attribute. UNDEFINED (65535) and
		/// UNCHANGED (255) are set apart from the range 0 to 6.
		/// </summary>
		UNDEFINED = 65535,
		OPEN = 0,
		WPA_PSK = 1,
		WPA_EAP_PEAP = 2,
		WPA_EAP_PEAP_CER = 3,
		TLS = 4,
		WPA_EAP_TTLS = 5,
		WPA_EAP_TTLS_CER = 6,
		UNCHANGED = 255,
		RAW_PSK = 65536,
		WPA2_PSK = 65537,
	}
}
