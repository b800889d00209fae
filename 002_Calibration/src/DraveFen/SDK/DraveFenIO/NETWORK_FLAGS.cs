using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the official labtag wifi network settings</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum NETWORK_FLAGS
	{
		/// <summary>
		/// Bits 5 to 7 are left unused; DHCP sits at 256.
		/// </summary>
		NONE = 0,
		ENCRYPTION = 1,
		SSL_TLS_MODE = 2,
		AIRPLANE_MODE = 4,
		/// <summary>
		/// PMF_IF_AVAILABLE and PMF_ALWAYS are separate bits, so both can be set at once.
		/// </summary>
		PMF_IF_AVAILABLE = 8,
		PMF_ALWAYS = 16,
		/// <summary>USe this flag to obtain an IP address using DHCP - IP, Gateway, Network and DNS settings will be ignored and the settings obtained from the dhcp server used instead</summary>
		DHCP = 256,
		NETWORKFLAGS_SUPPORT_NETWORK = 512,
		NET_STATIC_IP = 1024,
		SKIP_IP = 2048,
		USE_WIFI = 4096,
	}
}
