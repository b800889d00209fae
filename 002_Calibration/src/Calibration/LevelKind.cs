/*
 * Enum with None as 0, then 1, 2, 4 and 8; it is not marked Flags.
 */
namespace Calibration
{
    internal enum LevelKind
    {
        None = 0,
        TenSampleAverage = 1,
        Level2 = 2,
        Level4 = 4,
        Level8 = 8
    }
}
