namespace DraveFen.SDK.DraveFenIO.D
{
    /// <summary>Firmware versions that the handle tells apart; each value is the number its name carries.</summary>
    internal static class Values
    {
        internal const int DEFAULT_ISO_490 = 490;
        internal const int DEFAULT_ISO_660 = 660;
        internal const int DEFAULT_ISO_670 = 670;

        /// <summary>The factory ADC point; its value is not in the project.</summary>
        internal const ushort ADCFactory = 0;
    }
}
