namespace Singletons {
    internal sealed class PrintSettingsHolder {
        internal static DraveFen.DorveLia.PrintPageSettings PrintSettings;
    }
}
namespace Singletons {
    internal sealed class RefreshTimerHolder {
        internal static System.Timers.Timer RefreshTimer;
    }
}
