using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Masks for the sensor flags. When checked shows the current status of the sensor at the time of communication.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum SENSOR_FLAGS
	{
		/// <summary>
		/// Bit 16 is left unused between ALERT_TRIGGER and CAN_ALERT.
		/// </summary>
		NONE = 0,
		ACTIVE = 1,
		ALERT_CLEAR = 2,
		ALERT_LATCHED = 4,
		ALERT_TRIGGER = 8,
		CAN_ALERT = 32,
		CAN_CLEAR_ALERT = 64,
		/// <summary>
		/// The consecutive and accumulated alert bits, upper and lower, are not in adjacent pairs;
		/// mask each one separately.
		/// </summary>
		CONSEC_ALERT_UPPER = 128,
		SHOW_ACTIVE = 256,
		SHOW_ALERT = 512,
		HI_ALERT_TRIGGER = 1024,
		LO_ALERT_TRIGGER = 2048,
		ACCUM_ALERT_LOWER = 4096,
		ACCUM_ALERT_UPPER = 8192,
		CONSEC_ALERT_LOWER = 16384,
		CALIBRATION_DAMAGED = 32768,
		ALM_PRIORITY_SNSR = 65536,
		DIS_LWR_ALM_SNSR = 131072,
		DIS_LWR_SNSR = 262144,
		DIS_UPR_ALM_SNSR = 524288,
		DIS_UPR_SNSR = 1048576,
		ExternalSensor = 2097152,
		FAST_RATE_SNSR = 4194304,
		IN_RANGE_SNSR = 8388608,
		IS_CLOCK_SNSR = 16777216,
		InfoFlagsSupported = 33554432,
		NEVER_EXCEEDED_SNSR = 67108864,
		NEVER_TRIPPED_SNSR = 134217728,
		NOT_LOGGING_SNSR = 268435456,
		TRUE_DELAYS = 536870912,
		// Name 001's export uses.
		PAUSE_ENABLED = int.MinValue,
	}
}
