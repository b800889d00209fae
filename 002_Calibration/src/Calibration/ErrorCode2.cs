/*
 * Enum of error codes where Standard is 0 and 1 through 12 run in sequence, followed only by 14,
 * 195 and 220; 13 has no name.
 */
namespace Calibration
{
    internal enum ErrorCode2
    {
        Standard = 0,
        Error1 = 1,
        Error2 = 2,
        Error3 = 3,
        Error4 = 4,
        Error5 = 5,
        Error6 = 6,
        Error7 = 7,
        Error8 = 8,
        Error9 = 9,
        Error10 = 10,
        Error11 = 11,
        Error12 = 12,
        Error14 = 14,
        Error195 = 195,
        Error220 = 220
    }
}
