namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle
    {
        // Logger status codes read by the download path (DraveFenHandle.5); written from their
        // callers, their values are not in the project.
        private const byte dStatusTransferComplete = 0, dStatusLogging = 0, dStatusLoggingCompleteInMemory = 0,
            dStatusAborted = 0, dStatusAbortedInMemory = 0, loggerStatusReadOnceGo = 0,
            ROCU2_LOGGERSTATUS19_MASK = 0, LOGGING_WAIT_TO_START_19 = 0;
        private const ushort dataUnknown = 0;
        private const uint readIntervalInMin = 0;
    }
}
