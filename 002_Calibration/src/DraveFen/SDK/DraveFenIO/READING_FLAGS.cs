using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the reading flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum READING_FLAGS
	{
		/// <summary>No reading flags, no additional attributes apply</summary>
		NONE = 0,
		/// <summary>The prestart log is wrapped</summary>
		WRAPPED_PRESTART_LOG = 1,
		/// <summary>The (main) log is wrapped</summary>
		WRAPPED_MAIN_LOG = 2,
		/// <summary>The readings in this result have been recalibrated and therefore do not reflect the readings stored in the logger.</summary>
		RECALIBRATED_READINGS = 4,
		HAS_VELOCITY_READINGS = 8,
		TIMESHIFTED = 16,
		// Names 001's document files use.
		INTERVAL_MARKERS = 32,
		EVENT_MARKERS = 64,
	}
}
