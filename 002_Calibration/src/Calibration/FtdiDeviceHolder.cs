/*
 * Keeps one static FTD2XX_NET FTDI device object, null until assigned.
 */
using FTD2XX_NET;

namespace Calibration
{
    internal sealed class FtdiDeviceHolder
    {
        internal static FTDI Instance;
    }
}
