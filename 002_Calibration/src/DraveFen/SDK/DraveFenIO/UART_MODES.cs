namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum UART_MODES
	{
		RFM12_MODE = 0,
		STM32W_MODE = 1,
		USB_MULTIDROP = 2,
	}
}
