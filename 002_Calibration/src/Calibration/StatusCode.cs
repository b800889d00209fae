/*
 * Enum of status codes 0 through 8 in sequence plus 255; values 9 to 254 have no name.
 */
namespace Calibration
{
    internal enum StatusCode
    {
        Status0 = 0,
        Status1 = 1,
        Status2 = 2,
        Status3 = 3,
        Status4 = 4,
        Status5 = 5,
        Status6 = 6,
        Status7 = 7,
        Status8 = 8,
        Status255 = 255
    }
}
