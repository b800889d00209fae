/*
 * Enum of seventeen sequential codes from 0 to 16, naming single and block steps, erase errors,
 * full-memory behaviours and a time interval; codes 12 to 16 carry only numbered names.
 */
namespace Calibration
{
    internal enum StepCode
    {
        Single = 0,
        Block = 1,
        Error_Erase_Blk = 2,
        Error_Erase_Blk_2K = 3,
        Error_Erase_Blk_4K = 4,
        Error_Erase_Blk_64K = 5,
        Error_Erase_TAG = 6,
        WRAP_WHEN_FULL = 7,
        STOPPED_WHEN_FULL = 8,
        ROLLOVER_WHEN_FULL = 9,
        IMMEDIATE_WHEN_FULL = 10,
        TIME_INTERVAL = 11,
        Step12 = 12,
        Step13 = 13,
        Step14 = 14,
        Step15 = 15,
        Step16 = 16
    }
}
