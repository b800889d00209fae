// Stand-in for the Evrifen helper library's string functions (Functions.DateDropDowns calls two of them).
namespace Evrifen
{
    internal static class Functions
    {
        internal static string RemoveBackSpaces(string Text) => Text.Replace("\b", "");
        internal static string ReplaceStr(string Text, string Find, string ReplaceWith) => Text.Replace(Find, ReplaceWith);
    }
}
