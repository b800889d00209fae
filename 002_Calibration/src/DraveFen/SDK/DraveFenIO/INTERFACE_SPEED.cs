/*
 * Lists serial port speeds, each member's value equal to its baud rate, so casting to int gives
 * the rate directly.
 */
namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the speedset for serial ports.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum INTERFACE_SPEED
	{
		BAUD_91000 = 91000,
		BAUD_76800 = 76800,
		BAUD_57600 = 57600,
		BAUD_56000 = 56000,
		BAUD_38400 = 38400,
		BAUD_19200 = 19200,
		BAUD_9600 = 9600,
		/// <summary>
		/// Zero, so an unset INTERFACE_SPEED field reads as Automatic.
		/// </summary>
		Automatic = 0,
	}
}
