/*
 * Identifies an unsupported communication kind. Zero, the default, means the kind is unknown.
 */
namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum UNSUPPORTED_COMMS
	{
		COMMS_UNKNOWN = 0,
		COMMS_MODEM = 1,
	}
}
