using System.Collections.Generic;

namespace Calibration
{
    /// <summary>
    /// Settings the SDK takes at start-up (ByteUtilities.Initialize and friends) and reads while it runs.
    /// </summary>
    internal static class RuntimeConfiguration
    {
        internal static string DefaultLabel = "";

        internal static int Threshold;

        internal static bool FeatureEnabled;

        internal static short Offset;

        internal static ushort ShortLimit;

        /// <summary>Port paths in use, which port enumeration leaves out.</summary>
        internal static List<string> Entries = new List<string>();
    }
}
