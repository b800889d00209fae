/*
 * Keeps one static SDK DraveFenHandle, which holds its default until assigned.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal sealed class DraveFenHandleHolder
    {
        internal static SDK.DraveFenIO.DraveFenHandle Instance;
    }
}
