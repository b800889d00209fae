namespace DraveFenIOPrivate
{
    /// <summary>
    /// Block-read settings: the read mode and retry count match the defaults of the channel's read
    /// calls, and the log data starts at the beginning of the device memory.
    /// </summary>
    internal enum BlockConstants
    {
        CommandRead = 0,
        LogDataStart = 0,
        CommandSetOffset = 2,
    }
}
