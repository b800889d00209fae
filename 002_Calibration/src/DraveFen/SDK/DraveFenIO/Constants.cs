using System;

namespace DraveFen.SDK.DraveFenIO
{
    // The SDK's named constants, written from their callers. Values the code itself shows (a SHA-1
    // is 20 bytes, an IPv4 address 4) are given; the request codes only need to differ; the rest
    // are not in the project and stay 0 (strings: their own name).
    internal static class Constants
    {
        internal const ushort REQUEST_CODE = 0, REQUEST_CODE_GET_USERINFO = 1, REQUEST_CODE_LOGIN = 2,
            REQUEST_CODE_GET_SIGNATURES = 3, REQUEST_CODE_LOGOUT = 4, REQUEST_CODE_CHANGE_PWD = 5,
            REQUEST_CODE_GET_UID = 6, REQUEST_CODE_DEVICE_DATA = 7, REQUEST_CODE_VALIDATE_USER = 8;
        internal const string REQUEST = "REQUEST", CONFIG_VALUE_NAME = "CONFIG_VALUE_NAME",
            LocalServerName = "localhost", NotLayedDownByUs = "NotLayedDownByUs",
            SERVER_GUID = "00000000-0000-0000-0000-000000000000";
        internal const int SHA1_LENGTH = 20, IP4_Length = 4, HEADER_SIZE = 0, ID_CODE = 0,
            CLIENT_ACCEPTANCE_WAIT = 0, MAX_PACKET_BYTELENGTH = 0, MAX_MESSAGE_SIZE = 0, NET_DATA_SIZE = 0,
            CLEINT_MAJOR_VERSION_RANGE = 0, CLIENT_MINOR_VERSION_RANGE = 0, RESERVED_INT_ZERO = 0,
            MAX_USER_NAME = 0, MAX_FULL_NAME = 0, MAX_DESCRIPTION = 0, MAX_EMAIL_ADDRESS = 0,
            MAX_PASSWORD = 0, MAX_ISSUER = 0, MAX_SIGNATURE = 0,
            CYVONO_THR_WAKEUP_ACK = 0, THR_WAKEUP_ACK = 0, PRODUCTINFO_OFFSET = 0, PRODUCTINFO_LENGTH = 0,
            UDRAG_LOGENTRY_0 = 0, UDRAG_LOGENTRY_FILENAME = 0, LOGFILE_HEADER_VERSION = 0,
            LOGFILE_HEADER_LOGENTRY0 = 0, LOGFILE_HEADER_CYVONO_SENSORTYPE = 0, LOSTLOGFILE_SENSORTYPE_LENGTH = 0,
            CHIP_K2 = 0, CHIP_POISE2 = 0;
        internal const ushort ANSWER_REQUEST_RETRY = 0, UDRAG_COMMBLOCK_RETRIES = 0;
        internal const byte UDRAG_COMMBLOCK_LENGTH = 0, TABLE_INIT_MODE = 0, TABLE_INIT_FLAGS = 0,
            DEFAULT_READCMD_WAKEUPCHARS = 0, FIRMWARE_3_0_0 = 0, FIRMWARE_3_1_0 = 0, FIRMWARE_3_2_0 = 0,
            FIRMWARE_3_6_0 = 0, FIRMWARE_3_7_0 = 0, FIRMWARE_3_8_0 = 0, FIRMWARE_3_9_0 = 0;
        internal const bool USE_LOW_DELAY_CODE = false, WARMSTART = false, DELAYED_STARTMODE = false,
            FILENAME_SWAP_NIBBLES = false;
    }

    internal static class Defaults
    {
        internal const ushort MAJOR_VERSION_CODE = 0, MINOR_VERSION_CODE = 0, DEFAULT_PORT = 0;
        internal const uint DEFAULT_CHECKSUM = 0;
        internal const int IP4_Length = 4, IP6_Length = 16;
    }
}
