/*
 * Holds user-defined logger control options as combinable bit flags that use bits 0 to 12.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the user defined function control flags of the logger.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum LCONTROL
	{
		NONE = 0,
		STOPONUSB = 1,
		STOPONDOWNLOAD = 2,
		ALLOWPUSHBUTTONSTOP = 4,
		STOPPEDBYPUSHBUTTON = 8,
		ALLOWRESTART = 16,
		QUICKSTARTENABLE = 32,
		/// <summary>
		/// Shares bit 5 with QUICKSTARTENABLE, so setting either one makes a test for the other
		/// succeed.
		/// </summary>
		WRAPENABLE = 32,
		DISABLEPAUSEONUSB = 64,
		INHIBITOKLED = 128,
		LC_ALARM_HIGH = 256,
		LC_ALARM_LOW = 512,
		LC_MEAS_STOPPED = 1024,
		LC_MULTISENSOR = 2048,
		LC_OUT_OF_RANGE = 4096,
	}
}
