namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Represents a probe event, this is used in the EVENT_PROBE_CHANGED event reading attribute</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum PROBE_EVENT_TYPE
	{
		/// <summary>
		/// Sequential values, not bits; exactly one swap is recorded per event.
		/// </summary>
		NONE = 0,
		SWAPPED_TO_DUMB = 1,
		SWAPPED_TO_SMART = 2,
		SWAPPED_TO_BT = 3,
		PROBE_UNKNOWN = 4,
		PROBE_CONNECT = 5,
		PROBE_READ = 6,
		PROBE_ECG = 7,
	}
}
