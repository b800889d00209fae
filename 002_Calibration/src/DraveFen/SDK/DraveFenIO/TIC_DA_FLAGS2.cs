/*
 * Names the bits of user-defined flags byte 2. Its eight distinct flags cover bits 0 to 7, so each
 * bit of the byte maps to one member.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the user defined flags byte 2.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum TIC_DA_FLAGS2
	{
		NONE = 0,
		ALARM_SYMBOL = 1,
		ARROW_ALARM = 2,
		ARROW_ICON = 4,
		HIDE_MIN_MAX = 8,
		TIME_LAPSE_MODE = 16,
		STANDARD20 = 32,
		ISOTAG_DELAYSTOP = 64,
		INCLUSIVE_ALARMS = 128,
	}
}
