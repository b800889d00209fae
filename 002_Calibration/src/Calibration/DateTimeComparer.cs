/*
 * Returns true when two DateTime values differ; DateTime's inequality operator compares ticks and
 * ignores Kind.
 */
using System;

namespace Calibration
{
    internal sealed class DateTimeComparer
    {
        internal static bool NotEqual(DateTime first, DateTime second)
        {
            return first != second;
        }
    }
}
