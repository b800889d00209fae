/*
 * Enum with values 0 through 4 and 6; the value 5 has no name.
 */
namespace Calibration
{
    internal enum CodeKind
    {
        Code0 = 0,
        Code1 = 1,
        Code2 = 2,
        Code3 = 3,
        Code4 = 4,
        Code6 = 6
    }
}
