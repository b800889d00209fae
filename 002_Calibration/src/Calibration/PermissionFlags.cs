namespace Calibration
{
    /// <summary>
    /// Each low bit has an alias sharing its value, so ToString picks one name per bit.
    /// </summary>
    [System.Flags]
    internal enum PermissionFlags
    {
        None = 0,
        Permission1 = 1,
        Permission1Alias = 1,
        Permission2 = 2,
        Permission2Alias = 2,
        Permission4 = 4,
        Permission4Alias = 4,
        Permission8 = 8,
        Permission8Alias = 8,
        Permission16 = 16,
        Permission16Alias = 16,
        Permission32 = 32,
        Permission32Alias = 32,
        Permission64 = 64,
        Permission128 = 128
    }
}
