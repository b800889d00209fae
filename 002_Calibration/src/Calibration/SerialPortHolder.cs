/*
 * Keeps one static SerialPort reference, shared across the process and null until assigned.
 */
using System.IO.Ports;

namespace Calibration
{
    internal sealed class SerialPortHolder
    {
        internal static SerialPort Instance;
    }
}
