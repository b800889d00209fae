/*
 * Returns a ParameterInfo array's length as nuint; a null array throws.
 */
using System.Reflection;

namespace Calibration
{
    internal sealed class ParameterInfoArrayLength
    {
        internal static nuint GetLength(ParameterInfo[] array)
        {
            return (nuint)array.Length;
        }
    }
}
