using System.Resources;

namespace DraveFen.Utilities
{
    /// <summary>Strongly-typed access to the strings of Res.resx beside it.</summary>
    internal static class Res
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("DraveFen.Utilities.Res", typeof(Res).Assembly);

        internal static string TAG_84 => ResourceManager.GetString("TAG_84");

        internal static string TAG_V1_Label => ResourceManager.GetString("TAG_V1_Label");

        internal static string TAG_V1_Version_Label => ResourceManager.GetString("TAG_V1_Version_Label");

        internal static string TAG_V8_Version_Label80 => ResourceManager.GetString("TAG_V8_Version_Label80");
    }
}
