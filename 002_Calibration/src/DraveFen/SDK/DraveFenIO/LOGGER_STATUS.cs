namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum LOGGER_STATUS
	{
	}
}
