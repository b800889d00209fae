/*
 * Keeps one static IPAddress reference, shared across the process and null until assigned.
 */
using System.Net;

namespace Calibration
{
    internal sealed class IpAddressHolder
    {
        internal static IPAddress Instance;
    }
}
