using System.Drawing.Printing;

namespace Singletons
{
    internal sealed class StaticHolder0142
    {
        /// <summary>
        /// Null until assigned; every caller shares this one instance.
        /// </summary>
        internal static PageSettings DefaultPageSettings;
    }
}
