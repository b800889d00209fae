namespace DraveFen.SDK.DraveFenIO
{
	/// <summary>Result codes of the SDK's base object; callers cast them to ERROR_CODES.</summary>
	internal enum BASE_OBJECT_ERROR_CODES
	{
		NO_ERROR = 0,
		COMM_PROTOCOL_ERROR,
		OBJECT_NOT_INITIALIZED,
		COULD_NOT_COMPLETE_TASK,
		CHANGING_CONFIGURATION_COMPLETE,
	}
}
