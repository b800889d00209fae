/*
 * Returns the value as MethodBase, or null when it is null or of another type.
 */
using System.Reflection;

namespace Calibration
{
    internal sealed class MethodBaseCast
    {
        internal static MethodBase Cast(object value)
        {
            return value as MethodBase;
        }
    }
}
