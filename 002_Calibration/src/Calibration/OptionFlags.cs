/*
 * Bit-flag enum of eight bits from 1 to 128, where 16, 32, 64 and 128 each carry a second alias
 * name, so ToString may print either name.
 */
namespace Calibration
{
    [System.Flags]
    internal enum OptionFlags
    {
        None = 0,
        ALERT_PRIORITY_CTRL = 1,
        HIGH_ALARM_CTRL = 2,
        LOW_ALARM_CTRL = 4,
        HIGH_WARNING_CTRL = 8,
        LOW_WARNING_CTRL = 16,
        Option16Alias = 16,
        NORMAL_ACTION = 32,
        Option32Alias = 32,
        TRUE_DELAYS_CTRL = 64,
        Option64Alias = 64,
        Option128 = 128,
        Option128Alias = 128
    }
}
