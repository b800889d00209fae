/*
 * Keeps one static DynamicMethod reference, shared across the process and null until assigned.
 */
using System.Reflection.Emit;

namespace Calibration
{
    internal sealed class DynamicMethodHolder
    {
        internal static DynamicMethod Instance;
    }
}
