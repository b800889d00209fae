using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Flags to control which files are generated after a log transfer</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum USB_FILE_CONTROL
	{
		/// <summary>
		/// Bits combine, e.g. 5 generates PDF and CSV; REGENERATE sits at 128, apart from the file
		/// bits.
		/// </summary>
		NONE = 0,
		PDF = 1,
		LTD = 2,
		CSV = 4,
		OnMapping = 8,
		REGENERATE = 128,
	}
}
