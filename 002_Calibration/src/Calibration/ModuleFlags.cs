/*
 * Bit-flag enum of eleven single-bit values from 1 to 1024, plus None as 0; the values combine
 * with bitwise OR into one field.
 */
namespace Calibration
{
    [System.Flags]
    internal enum ModuleFlags
    {
        None = 0,
        StoppedByButton = 1,
        MemoryFull = 2,
        LoopOverwrite = 4,
        Paused = 8,
        Restarted = 16,
        PreStartLogging = 32,
        PreStartWrapped = 64,
        STOP_VALID = 128,
        MAIN_USER_ABORTED = 256,
        REAL_TIME_ALARM_STOP = 512,
        DELAY_ALARM_STOP = 1024,
    }
}
