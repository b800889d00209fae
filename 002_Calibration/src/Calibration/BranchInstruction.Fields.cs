using System.Collections.Generic;

namespace Calibration
{
    internal abstract partial class BranchInstruction
    {
        // Layout constants of the day-summary pages (BranchInstruction.BuildDayStats); written from their
        // callers, their values are not in the project.
        private const int LAST_READINGS_TRIDENT_INDEX_STATUSES = 0, LAST_READINGS_TRIDENT_INDEX_STATUSES_NEW = 0,
            LAST_READINGS_TRIDENT_INDEX_STATUSES_INCREMENT = 0, LAST_READINGS_TRIDENT_INDEX_STATUSES_INITIAL_DELTA = 0,
            LAST_READINGS_TRIDENT_INDEX_STATUSES_PER_BYTE_DELTA = 0, TRIDENT_STATUSES_PER_BYTE = 0,
            LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_1 = 0, LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_2 = 0,
            LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_3 = 0, LAST_READINGS_TRIDENT_INDEX_HISTORY_LOCATION_4 = 0,
            TOTAL_NUMBER_READINGS_STATS_TOP_PAGE = 0, MAX_PAGE_STATS = 0, RCD_MAX_NUMBER_STATS_PER_PAGE = 0;
        private const short SCALING_FACTOR = 0;

        // Byte images of a device that the file loader (DraveFenHandle.FileBlock) and the serializer
        // (DraveFenSerializer.DeviceInfo) and the tag commands (DraveFenHandle.DeviceReport) keep on the session.
        internal List<byte> SetupData = new List<byte>(), secondaryTagSetupData = new List<byte>(),
            ServerPath = new List<byte>(), ConfigData = new List<byte>(), AdapterData = new List<byte>(),
            MemoryBytes = new List<byte>(), SecureBytes = new List<byte>(), ExtendedBytes = new List<byte>();
        internal byte[] StatusBytes;

        // Whether the log has wrapped (DecodeReadings); AlertConfigWriter overrides it. Base: memory full
        // and overwriting in a loop, the test DecodeReadings makes.
        protected virtual bool IsReadingDue(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
            => LTStatus.HasFlag(ModuleFlags.MemoryFull) && LTStatus.HasFlag(ModuleFlags.LoopOverwrite);
    }
}
