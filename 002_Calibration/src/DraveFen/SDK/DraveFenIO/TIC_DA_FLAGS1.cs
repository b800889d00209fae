/*
 * Names the bits of TIC DA flags byte 1, with every value within 0 to 255. Bits 3, 4 and 5 each
 * have two names.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the TIC DA flags byte 1.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum TIC_DA_FLAGS1
	{
		NONE = 0,
		UNIT_DEGF = 1,
		ALLOWRESTART = 2,
		ALLOWSTOP = 4,
		DISABLEPROFILE = 8,
		/// <summary>
		/// Equals DISABLEPROFILE, so the enum alone cannot tell the two meanings of bit 3 apart.
		/// </summary>
		ISOTAG_BATTERYTEST = 8,
		ALERT_FLASH = 16,
		ISOTAG_STATSENABLE = 16,
		LOOKUPTABLE = 32,
		ISOTAG_LOGENABLE = 32,
		POWERSAVE1 = 64,
		POWERSAVE2 = 128,
	}
}
