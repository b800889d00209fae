using System.Resources;

namespace DraveFen.SDK.Properties
{
    /// <summary>Strongly-typed access to the strings of Resources.resx beside it.</summary>
    internal static class Resources
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("DraveFen.SDK.Properties.Resources", typeof(Resources).Assembly);

        internal static string ERROR_PERMISSION => ResourceManager.GetString("ERROR_PERMISSION");
    }
}
