namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>This enum is passed to the Transfer start callback to notify the user of what state the SDK is in.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum FEEDBACK_EVENT
	{
		/// <summary>
		/// Zero here means the user exited, not a neutral or default state.
		/// </summary>
		USEREXIT = 0,
		RETRY = 1,
		UPLOAD = 2,
		DOWNLOAD = 4,
		FEEDBACK_PROCESSSTARTED = 8,
	}
}
