/*
 * Concatenates two strings in order; a null argument is treated as empty.
 */
namespace Calibration
{
    internal sealed class StringJoiner2
    {
        internal static string Join(string first, string second)
        {
            return first + second;
        }
    }
}
