/*
 * Returns a string array's length as nuint; a null array throws.
 */
namespace Calibration
{
    internal sealed class StringArrayLength
    {
        internal static nuint GetLength(string[] array)
        {
            return (nuint)array.Length;
        }
    }
}
