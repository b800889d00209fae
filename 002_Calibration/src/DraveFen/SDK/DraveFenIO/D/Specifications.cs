namespace DraveFen.SDK.DraveFenIO.D
{
    // The IsoTag protocol constants that DraveFenHandle reads; the project holds none of their
    // values, so each is 0 (arrays: one 0 entry).

    internal static class GeneralSpecifications
    {
        internal const int G_ISOTAG_BASE_BYTE20_MICRO_CL_HANDLER = 0;
        internal const int G_ISOTAG_BASE_BYTE21_MICRO_CL_HANDLER = 0;
        internal const int G_ISOTAG_BASE_IDX22_MICRO_CL_HANDLER = 0;
        internal const int G_ISOTAG_BASE_IDX23_MICRO_CL_HANDLER = 0;
        internal const int G_ISOTAG_CURRENT_MISSION_SYNC = 0;
        internal const int G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_0 = 0;
        internal const int G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_1 = 0;
        internal const int G_ISOTAG_CURRENT_MISSION_SYNC_INDEX_2 = 0;
        internal const int G_ISOTAG_LOGGER_FW_2_0_0_0 = 0;
        internal const int G_ISOTAG_PACKET_IDX1_RESPONSE = 0;
        internal const int G_ISOTAG_PACKET_SYNC_MAX_SIZE = 0;
        internal const int G_ISOTAG_PACKET_SYNC_MIN_SIZE = 0;
        internal const int G_ISOTAG_PACKET_SYNC_OFFSET = 0;
        internal const int G_ISOTAG_PACKET_SYNC_SIZE = 0;
        internal static readonly int[] G_ISOTAG_PACKET_DATA_CLOSE_COMM = new int[1];
        internal static readonly int[] G_ISOTAG_PACKET_DATA_INFO_END = new int[1];
        internal static readonly int[] G_ISOTAG_PACKET_DATA_INFO_START = new int[1];
    }

    internal static class CommandsTagSpecs
    {
        internal const byte COMMAND_CLOSE_CONNECTION = 0;
        internal const byte COMMAND_GETCHARACTERISTICS = 0;
        internal const byte COMMAND_GETCHARACTERISTICS_RESPONSE_HEADER = 0;
        internal const byte COMMAND_READ_RESPONSE = 0;
    }

    internal static class DeviceType
    {
        internal const DEVICE_TYPE GEN_2_INTERFACE = DEVICE_TYPE.UNDEFINED;
    }
}
