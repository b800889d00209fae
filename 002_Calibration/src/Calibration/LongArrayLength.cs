/*
 * Returns a long array's length as nuint; a null array throws.
 */
namespace Calibration
{
    internal sealed class LongArrayLength
    {
        internal static nuint GetLength(long[] array)
        {
            return (nuint)array.Length;
        }
    }
}
