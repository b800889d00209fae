// Hidden table of the obfuscated build: its data is not in the project. Every getter holds no data (0 of its type).
namespace Calibration
{
    internal static class ConstantTable
    {
        internal static int Get(int key) => 0;
        internal static int GetInt(int key) => 0;
        internal static int GetInt32(int key) => 0;
        internal static int GetInteger(int key) => 0;
        internal static int GetValue(int key) => 0;
        internal static int Lookup(int key) => 0;
        internal static int c30bce0c660cb29ceabedb3204b596a09(int key) => 0;
        internal static double GetDouble(int key) => 0.0;
        internal static double GetNumber(int key) => 0.0;
        internal static double c2f95b3e60e205b6cface910ca579e985(int key) => 0.0;
    }
}
