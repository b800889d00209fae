/*
 * Bit-flag enum of eight bits from 1 to 128; every bit from 1 through 32 has two names while 64
 * and 128 have one, so ToString may print either alias.
 */
namespace Calibration
{
    [System.Flags]
    internal enum PermissionFlags
    {
        None = 0,
        BatteryPresentCheck = 1,
        Permission1Alias = 1,
        BatteryValid = 2,
        Permission2Alias = 2,
        ExternalPowerCheck = 4,
        Permission4Alias = 4,
        NoBatteryConnected = 8,
        Permission8Alias = 8,
        Permission16 = 16,
        Permission16Alias = 16,
        Permission32 = 32,
        Permission32Alias = 32,
        Permission64 = 64,
        Permission128 = 128
    }
}
