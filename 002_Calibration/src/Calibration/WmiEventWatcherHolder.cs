/*
 * Keeps one static WMI ManagementEventWatcher reference, null until assigned.
 */
using System.Management;

namespace Calibration
{
    internal sealed class WmiEventWatcherHolder
    {
        internal static ManagementEventWatcher Instance;
    }
}
