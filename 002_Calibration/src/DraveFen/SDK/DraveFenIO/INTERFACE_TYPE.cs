namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the type of port.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum INTERFACE_TYPE
	{
		/// <summary>
		/// UNDEFINED (zero) is also the value of an uninitialised field.
		/// </summary>
		UNDEFINED = 0,
		SERIALRS232 = 1,
		USB = 2,
		BLUETOOTH = 3,
		USBTIC = 4,
		HID = 5,
		VIRTUAL = 6,
		LTIHID = 7,
		FTDI = 8,
		ETHERNET = 9,
		/// <summary>001: a Wi-Fi logger reached over the network.</summary>
		WIFI = 10,
		NFCV_ISO15693 = 11,
		// Names 001's device screens use.
		WIFI_INTERFACE = 1001,
		RN_INTERFACE = 1002,
	}
}
