/*
 * Concatenates four strings in order; any null argument counts as an empty string.
 */
namespace Calibration
{
    internal sealed class StringJoiner4
    {
        internal static string Join(string first, string second, string third, string fourth)
        {
            return first + second + third + fourth;
        }
    }
}
