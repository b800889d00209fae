namespace Singletons {
    internal sealed class InstanceHolder0614 {
        internal static DraveFen.DorveLia.PrintPageSettings PrintSettings;
    }
}
namespace Singletons {
    internal sealed class InstanceHolder1245 {
        internal static System.Timers.Timer RefreshTimer;
    }
}
