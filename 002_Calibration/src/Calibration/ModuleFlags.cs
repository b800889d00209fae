namespace Calibration
{
    [System.Flags]
    internal enum ModuleFlags
    {
        /// <summary>
        /// One bit per member, so any combination fits in a byte.
        /// </summary>
        None = 0,
        Module1 = 1,
        Module2 = 2,
        Module4 = 4,
        Module8 = 8,
        Module16 = 16,
        Module32 = 32,
        Module64 = 64,
        Module128 = 128
    }
}
