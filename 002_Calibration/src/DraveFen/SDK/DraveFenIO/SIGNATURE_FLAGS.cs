/*
 * Holds signature date flags. Bit 2 (value 4) has no name, so ToString on a value that contains it
 * prints a number.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the signature date flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum SIGNATURE_FLAGS
	{
		NONE = 0,
		VALID = 1,
		DAYLIGHT_SAVINGS = 2,
		HAS_USER_TIMESTAMP = 8,
		SIGN_AUTOREADACTION = 16,
	}
}
