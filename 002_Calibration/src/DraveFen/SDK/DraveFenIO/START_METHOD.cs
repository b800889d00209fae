/*
 * Records how a logger's recording is started, as combinable flags. UNDEFINED (zero) means no
 * start method is set.
 */
using System;

namespace DraveFen.SDK.DraveFenIO
{
	[global::System.Runtime.InteropServices.ComVisible(true)]
	[global::System.Flags]
	[global::System.Serializable]
	public enum START_METHOD
	{
		UNDEFINED = 0,
		BUTTON = 1,
		DATE_TIME = 2,
		BUTTON_SLEEP = 4,
		FAST_START = 8,
		LOGGER_START = 16,
	}
}
