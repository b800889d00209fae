/*
 * Keeps one static TcpClient reference, shared across the process and null until assigned.
 */
using System.Net.Sockets;

namespace Calibration
{
    internal sealed class TcpClientHolder
    {
        internal static TcpClient Instance;
    }
}
