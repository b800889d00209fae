/*
 * Holds SDK option switches as one bit each in bits 0 to 7, combined with OR. NONE leaves every
 * option off.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the sdk options flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum SDK_OPTIONS
	{
		NONE = 0,
		LOGMESSAGES = 1,
		LOGREADINGS = 2,
		LOGMEMORY = 4,
		LOGSYNCREADS = 8,
		ALLOW_RESTRICTED = 16,
		SUPERUSER = 32,
		BLOCK_LT5GEO = 64,
		SUPPORT_LT5GEO = 128,
	}
}
