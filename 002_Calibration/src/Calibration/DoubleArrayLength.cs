/*
 * Returns a double array's length as nuint; a null array throws.
 */
namespace Calibration
{
    internal sealed class DoubleArrayLength
    {
        internal static nuint GetLength(double[] array)
        {
            return (nuint)array.Length;
        }
    }
}
