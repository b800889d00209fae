/*
 * Enum of four sequential values from 0 to 3, with one named chip type.
 */
namespace Calibration
{
    internal enum ModeKind
    {
        Mode0 = 0,
        CHIP_TYPE_FT232HL = 1,
        Mode2 = 2,
        Mode3 = 3
    }
}
