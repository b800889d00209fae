namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Serializable]
	public enum PRODUCT_ID
	{
		LX1350_TEMP = 50,
		LX1352_LIGHT = 52,
		LX1353_LIGHT_TEMP = 53,
	}
}
