/*
 * Bit-flag enum of eight bits from 1 to 128; the bits 4, 64 and 128 each also have an alias name.
 */
namespace Calibration
{
    [System.Flags]
    internal enum SwitchFlags
    {
        None = 0,
        Flag1 = 1,
        Flag2 = 2,
        Flag4 = 4,
        Flag4Alias = 4,
        Flag8 = 8,
        Flag16 = 16,
        Flag32 = 32,
        Flag64 = 64,
        Flag64Alias = 64,
        Flag128 = 128,
        Flag128Alias = 128
    }
}
