using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Represents  the current status of a port during a port scan</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum INTERFACE_STATUS
	{
		/// <summary>
		/// Flags may combine, e.g. 3 means present and changed.
		/// </summary>
		NONE = 0,
		PRESENT = 1,
		CHANGED = 2,
		INTERFACE_BOOTLOADED = 4,
	}
}
