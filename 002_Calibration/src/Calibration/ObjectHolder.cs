/*
 * Keeps one static object reference of any type, null until assigned.
 */
namespace Calibration
{
    internal sealed class ObjectHolder
    {
        internal static object Instance;
    }
}
