/*
 * Static class exposing one shared byte field, which is zero until written.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal static class ByteRegister
    {
        internal static byte Value;
    }
}
