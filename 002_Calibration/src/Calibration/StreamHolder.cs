/*
 * Keeps one static Stream reference, shared across the process and null until assigned.
 */
using System.IO;

namespace Calibration
{
    internal sealed class StreamHolder
    {
        internal static Stream Instance;
    }
}
