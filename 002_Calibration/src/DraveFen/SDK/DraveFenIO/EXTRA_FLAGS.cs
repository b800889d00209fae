/*
 * Holds a logger's optional features as a 64-bit flag set, one bit per feature, tested with
 * bitwise AND. The underlying type is long, so features from bit 31 upward fit. Every bit from 0
 * to 63 has a name, and bit 9 has two.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the extra features supported by a logger. Make sure to check for a flag before using it to make sure it isn't being emulated.<para>For example see SUPPORTS_CSV_OPTIONS</para></summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum EXTRA_FLAGS : long
	{
		NONE = 0,
		REPLACEABLE_CELL = 1,
		FIXED_CELL = 2,
		TRID_FW = 4,
		EVEN_INTERVAL = 8,
		SLTD = 16,
		LEASE_EXPIRED_PRESET = 32,
		LEASE_EXPIRED_ANALYZER = 64,
		CAN_BUTTON_STOP = 128,
		TRID_FW_SLEEP_START = 256,
		TRID_CAN_FORMAT_UPGRADE_2 = 512,
		/// <summary>
		/// Shares value 512 with TRID_CAN_FORMAT_UPGRADE_2, so a test for either name also succeeds
		/// when the other is set.
		/// </summary>
		DEMO_UNIT = 512,
		BATTERY_WARNING = 1024,
		HAXO_CAN_FORMAT_UPGRADE_2 = 2048,
		SRIC_CAN_FORMAT_UPGRADE_3 = 4096,
		SRIC_CAN_ADVANCED_ALERT = 8192,
		USBLT_CAN_GENERATE_FILES = 16384,
		USBLT_ADV_OPTIONS_1 = 32768,
		USBLT_CAN_12HR_DISPLAY = 65536,
		FW_UPDATE_AVAILABLE = 131072,
		EXPANDED_DELAY_VALUES = 262144,
		CAN_HOLDOFF = 524288,
		CAN_QUICKSTART = 1048576,
		IN_VERIFICATION_MODE = 2097152,
		IN_VERIFICATION_MODE_LOCKED = 4194304,
		HAS_EXTRA_FEATURES = 8388608,
		SUPPORTS_MINMAX_RESET = 16777216,
		CAN_FORMAT_UPGRADE = 33554432,
		SUPPORTS_DISPLAY_POWERSAVE = 67108864,
		MULTI_SENSOR = 134217728,
		SUPPORTS_SMART_PROBE = 268435456,
		SUPPORTS_CSV_OPTIONS = 536870912,
		SUPPORTS_BT_PROBE = 1073741824,
		/// <summary>
		/// Minus one as a long has all 64 bits set, so ANDing a value with this mask keeps every
		/// flag. HasFlag on it is true only when all bits are set.
		/// </summary>
		EXTRA_FLAGS_MASK = -1,
		/// <summary>
		/// This is bit 31 (2^31), the first value beyond int's range, which is why the enum is
		/// based on long.
		/// </summary>
		CAN_SET_LOG_INTERVAL = 2147483648,
		ExternalReader = 4294967296,
		INEXACT_TIME = 8589934592,
		LCD_CONFIG_OPTIONS = 17179869184,
		MeasurementInfoFlags = 34359738368,
		NoBattery = 68719476736,
		PDF_EXTRA_FLAGS = 137438953472,
		ReverseToSingleTemp = 274877906944,
		SELF_TEST_ENABLED = 549755813888,
		SUPPORTS_MIN_LOG_INTERVAL = 1099511627776,
		Saved6Flags = 2199023255552,
		Saved9Flags = 4398046511104,
		Sm7ExtraControls = 8796093022208,
		Sm7F3 = 17592186044416,
		SourceFromMemInfo = 35184372088832,
		SourceFromMemory = 70368744177664,
		StatusOnly = 140737488355328,
		StatusValid = 281474976710656,
		XF_CONFIRMATIONBUTTON = 562949953421312,
		XF_LOWPWR = 1125899906842624,
		XF_XDEL = 2251799813685248,
		// Names 001's device screens use.
		EXTRA_FLAGS_PASSWORD = 1L << 53,
		G5_2_1_UPLOAD_CAL_BLOCK = 1L << 54,
		SUPPORTS_MULTI_CALIB = 1L << 55,
		SUPPORTS_MULTI_PROBE = 1L << 56,
		MULTIPLE_USAGE_CORRECTION = 1L << 57,
		DELAYED_START = 1L << 58,
		SHOW_PDF_TOGGLE = 1L << 59,
		TemperatureOnly = 1L << 60,
		// Names 001's document files use.
		IS_ANALYZER_FILE = 1L << 61,
		NoCalCertificate = 1L << 62,
		/// <summary>
		/// Fills bit 52, which sits between XF_XDEL (bit 51) and the shift-defined names that start
		/// at bit 53.
		/// </summary>
		EF_HBT_SKIP = 1L << 52,
		/// <summary>
		/// long.MinValue has only the sign bit set, so this flag is bit 63 and makes any value
		/// containing it negative.
		/// </summary>
		TEMP_8050 = long.MinValue, // bit 63: 51 is XF_XDEL
	}
}
