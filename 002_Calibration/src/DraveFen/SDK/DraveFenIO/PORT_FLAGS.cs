using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Flags that are passed to LT_ScanPorts to control the scan</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum PORT_FLAGS
	{
		/// <summary>
		/// Bits combine; NONE scans the ports without these extra steps.
		/// </summary>
		NONE = 0,
		USB_RESCAN = 1,
		DRIVER_RELOAD = 2,
		NO_MODEM_CHECK = 4,
		PORT_AVAILABLE = 8,
	}
}
