/*
 * Static class holding two shared byte fields, both zero until written.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal static class FlagRegister
    {
        internal static byte FlagA;

        internal static byte FlagB;
    }
}
