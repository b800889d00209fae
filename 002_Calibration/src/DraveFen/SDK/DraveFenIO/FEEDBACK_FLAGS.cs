namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>This enum is passed to the Transfer start callback to notify the SDK if the transfer should be aborted or not</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum FEEDBACK_FLAGS
	{
		/// <summary>
		/// Return EXIT to abort the transfer and OK (zero) to let it continue.
		/// </summary>
		OK = 0,
		EXIT = 1,
	}
}
