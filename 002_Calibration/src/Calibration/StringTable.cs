// Hidden table of the obfuscated build: its data is not in the project. A string getter returns its key as decimal text.
namespace Calibration
{
    internal static class StringTable
    {
        internal static string Get(int key) => key.ToString();
        internal static string GetString(int key) => key.ToString();
        internal static string cfc3d3a8c1c62a306ddfa1876b5e0b760(int key) => key.ToString();
    }
}
