/*
 * Returns a char array's length as nuint; a null array throws.
 */
namespace Calibration
{
    internal sealed class CharArrayLength
    {
        internal static nuint GetLength(char[] array)
        {
            return (nuint)array.Length;
        }
    }
}
