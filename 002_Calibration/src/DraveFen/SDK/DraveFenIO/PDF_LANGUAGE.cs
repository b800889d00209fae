namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Defines the languages supported by SRIC pdf reports. In the case of unspecified, the language of the device is used.</summary>
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum PDF_LANGUAGE
	{
		/// <summary>
		/// The non-zero values are Windows locale IDs, e.g. 1033 for English (United States).
		/// Although marked Flags, these values overlap in bits and must not be ORed together.
		/// </summary>
		UNSPECIFIED = 0,
		ENGLISH = 1033,
		GERMAN = 1031,
		RUSSIAN = 1049,
		SPANISH = 1034,
		FRENCH = 1036,
	}
}
