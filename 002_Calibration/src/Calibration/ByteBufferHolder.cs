/*
 * Keeps one static byte array shared across the process, null until assigned.
 */
namespace Calibration
{
    internal sealed class ByteBufferHolder
    {
        internal static byte[] Instance;
    }
}
