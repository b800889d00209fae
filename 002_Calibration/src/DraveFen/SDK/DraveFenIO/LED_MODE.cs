namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum LED_MODE
	{
		/// <summary>
		/// Plain sequential codes, not bits; the colours cannot be combined by OR.
		/// </summary>
		OFF = 0,
		GREEN = 1,
		RED = 2,
		BLINK_GREEN = 3,
		BLINK_RED = 4,
		SLOW_RED = 5,
		GREEN_RED_ALT = 6,
		BLUE = 7,
		RED_WIFI = 8,
		BLUE_REDW = 9,
		ALL_LEDS = 10,
		REDS = 11,
		GREEN_BLUE = 12,
		BLINK_RED_GR = 13,
		/// <summary>001: leave the LEDs as they are (a default argument).</summary>
		LED_MODE_NONE = 1002,
		// Names 001's device screens use.
		LED_INVERTED = 1001,
		AUTO = 1003,
		NONE = 1004,
		LED_ENABLE = 1005,
		LED_DISABLE = 1006,
		NOT_CHANGED = 1007,
		ACTIVATION = 1008,
		AUDIT = 1009,
		CONLED_IDLE = 1010,
		DISABLED = 1011,
	}
}
