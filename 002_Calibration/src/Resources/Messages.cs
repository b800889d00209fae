using System.Resources;

namespace DraveFen.SDK.Resources
{
    /// <summary>Strongly-typed access to the strings of Messages.resx beside it.</summary>
    internal static class Messages
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("DraveFen.SDK.Resources.Messages", typeof(Messages).Assembly);

        internal static string HandleCloseConnection => ResourceManager.GetString("HandleCloseConnection");
    }
}
