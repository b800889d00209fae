using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    // The device members of Program, as the download, hibernate and recover code calls them.
    internal static partial class Program
    {
        /// <summary>True while the open interface is a HID device.</summary>
        internal static bool isHid;

        /// <summary>Set while hibernation (and recovery) run, so the detection scans leave the interfaces alone.</summary>
        internal static bool Hibernating, Recovering;

        internal static bool IsBusy(AttachedInterface Interface) => Interface.Busy;

        internal static void SetBusy(AttachedInterface Interface, bool Busy) => Interface.Busy = Busy;

        internal static bool IsConnected(AttachedInterface Interface) => Interface.Connected;

        internal static void OptimizationSettings(bool hibernating, bool recovering)
        {
            Hibernating = hibernating;
            Recovering = recovering;
        }

        /// <summary>The SDK's text for an error, shown to the user in the interface's status.</summary>
        internal static string GetReason(ERROR_CODES Result) => InternalConstants.ResM.GetString(Result.ToString());

        internal static bool IsAutoUpdateEnabled(InterfaceController Controller) => Controller.GetVolume();

        internal static void UpgradeAnalyzer(InterfaceController Controller, bool On) => Controller.SetVolume(On);

        /// <summary>The time of the last automatic download.</summary>
        internal static System.DateTime GetActiveDownloadDate() => InterfaceController.LastAutoDownload;
    }
}
