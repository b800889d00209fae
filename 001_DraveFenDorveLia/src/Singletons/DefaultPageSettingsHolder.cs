/*
 * Keeps one static PageSettings that any code in the assembly can read or replace.
 */
using System.Drawing.Printing;

namespace Singletons
{
    internal sealed class DefaultPageSettingsHolder
    {
        /// <summary>
        /// Starts as null until assigned; each assignment replaces the shared value.
        /// </summary>
        internal static PageSettings DefaultPageSettings;
    }
}
