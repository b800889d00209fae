/*
 * Keeps one static SerialChannel instance, which holds its default until assigned.
 */
namespace Calibration
{
    internal sealed class ReportHolder
    {
        internal static SerialChannel Instance;
    }
}
