/*
 * Marks each reading with a 32-bit flag set that combines limit and alert states, sensor and
 * recording events, and reading status. The flags are combined with OR and tested with AND. Every
 * bit from 0 to 31 has exactly one name, so each bit maps to a single attribute.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the reading attribute flags.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum READING_ATTRIBUTES : uint
	{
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
		DEWPOINT = 131072,
		EVENT_PROBE_CHANGED = 262144,
		LIGHT_ON = 524288,
		OUT_OF_RANGE = 1048576,
		RDNG_NO_DATA = 2097152,
		RDNG_RETURN_ALM = 4194304,
		RDNG_RET_RETURN_ALM = 8388608,
		RDNG_USED = 16777216,
		RECORDING_ENDED_BY_BUTTON = 33554432,
		RECORDING_ENDED_BY_DELAYED_START = 67108864,
		RECORDING_ENDED_BY_FILTERS = 134217728,
		RECORD_TYPE_LIVE_READING = 268435456,
		RESERVED_NOT_READING = 536870912,
		SENSOR_GLITCH = 1073741824,
		/// <summary>
		/// Bit 31 is a positive constant only because the enum is based on uint. An int-based enum
		/// could hold it only as a negative value.
		/// </summary>
		UNRECOGNIZED_SENSOR_READING = 2147483648,
	}
}
