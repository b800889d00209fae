using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the extra pdf options 1 flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum PDF_EXTRA_FLAGS
	{
		/// <summary>
		/// Each bit is independent; NONE clears every extra PDF option.
		/// </summary>
		NONE = 0,
		PDF_IS_CONFIG_TZ = 1,
		PRIORITISE_COMS = 2,
		CAN_PDF_LANGUAGE = 4,
		CONFIGURATION_LOCKED = 8,
		PDF_EXTRA_XFLAG_SET = 16,
		PDF_OPTION_TIMEONLY = 32,
		FORMAT_DATE = 1,
		FORMAT_TIME = 2,
		FORMAT_DATE_TIME = 3,
		PF_TAG89 = 64,
		/// <summary>001: a professional PDF logger.</summary>
		PDF_EXTRA_PROFESSIONAL = 128,
	}
}
