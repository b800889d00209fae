/*
 * Keeps one static SDK TicDaySummary, which holds its default until assigned.
 */
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal sealed class TicDaySummaryHolder
    {
        internal static SDK.DraveFenIO.TicDaySummary Instance;
    }
}
