namespace Calibration
{
    /// <summary>
    /// Alias pairs share a bit, so combining both sets just one flag.
    /// </summary>
    [System.Flags]
    internal enum OptionFlags
    {
        None = 0,
        Option1 = 1,
        Option2 = 2,
        Option4 = 4,
        Option8 = 8,
        Option16 = 16,
        Option16Alias = 16,
        Option32 = 32,
        Option32Alias = 32,
        Option64 = 64,
        Option64Alias = 64,
        Option128 = 128,
        Option128Alias = 128
    }
}
