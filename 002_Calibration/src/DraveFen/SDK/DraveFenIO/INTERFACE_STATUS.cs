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
		// Names 001's device screens use.
		OFF = 1 << 3,
		CRADLE = 1 << 4,
		OK = 1 << 5,
		NOT_CONFIGURED_IP = 1 << 6,
		Initialised = 1 << 7,
		Ready = 1 << 8,
		Locked = 1 << 9,
		AVAILABLE = 1 << 10,
	}
}
