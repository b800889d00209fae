/*
 * Keeps a single static list of SDK alarm statistics, null until assigned.
 */
using System.Collections.Generic;
using SDK = DraveFen.SDK;

namespace Calibration
{
    internal sealed class AlarmStatsHolder
    {
        internal static List<SDK.DraveFenIO.AlarmStats> Instance;
    }
}
