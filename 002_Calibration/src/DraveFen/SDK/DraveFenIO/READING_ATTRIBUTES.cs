using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the reading attribute flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum READING_ATTRIBUTES
	{
		/// <summary>
		/// One reading can carry many attributes, e.g. 5 means above the limit and above the alert.
		/// </summary>
		NONE = 0,
		ABOVELIMIT = 1,
		BELOWLIMIT = 2,
		ABOVEALERT = 4,
		BELOWALERT = 8,
		LOWTRIGGER = 16,
		HIGHTRIGGER = 32,
		EVENT_USB_PAUSED = 64,
		SENSOR_DISCONNECT = 128,
		INVALID = 256,
		NOTVALIDATED = 512,
		RECALIBRATED_TEMP = 1024,
		RECALIBRATED_HUM = 2048,
		EVENT_DOWNLOAD = 4096,
		EVENT_MARKED = 8192,
		EVENT_PAUSED = 16384,
		EVENT_TIME_CHANGED = 32768,
		EVENT_MINMAX_CLEAR = 65536,
		/// <summary>
		/// This bit marks dew point as an attribute of a reading; SENSOR_TYPE uses 4 for dew point
		/// instead.
		/// </summary>
		DEWPOINT = 131072,
		EVENT_PROBE_CHANGED = 262144,
		LIGHT_ON = 524288,
	}
}
