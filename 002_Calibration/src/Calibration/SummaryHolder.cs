/*
 * Keeps one static ArrivalMonitor instance, which holds its default until assigned.
 */
namespace Calibration
{
    internal sealed class SummaryHolder
    {
        internal static ArrivalMonitor Instance;
    }
}
