/*
 * Enum of seventeen sequential codes from 0 to 16, with Success as 0 and codes 1 to 14 naming
 * failed checks of length, check value, date fields and expiry.
 */
namespace Calibration
{
    internal enum PhaseCode
    {
        Success = 0,
        WrongLength = 1,
        InvalidCheckValue = 2,
        CheckValueMismatch = 3,
        InvalidEdition = 4,
        InvalidTier = 5,
        InvalidVariantCode = 6,
        InvalidRevision = 7,
        InvalidYear = 8,
        InvalidMonth = 9,
        InvalidDay = 10,
        InvalidDaysElapsed = 11,
        Expired = 12,
        ExpiryInPast = 13,
        ExpiryTooFar = 14,
        Phase15 = 15,
        Phase16 = 16
    }
}
