/*
 * Enum of four sequential values, with NONE as 0 followed by 1 to 3.
 */
namespace Calibration
{
    internal enum ResultKind
    {
        NONE = 0,
        Result1 = 1,
        Result2 = 2,
        Result3 = 3
    }
}
