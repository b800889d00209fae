/*
 * Static helpers for a calibration tool: they assemble unsigned integers from byte arrays, test
 * device types and text, cap values, and turn the last FTDI status on a channel or port into an
 * SDK error code. The converters share one rule: null, empty or too-long input returns the SDK's
 * UNDEFINED device-type value instead of throwing. The two error resolvers write error details
 * into the object they are given, so callers read ErrorDetails only after calling them.
 */
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.Text;
using FTD2XX_NET;

namespace Calibration
{
    internal sealed partial class ByteUtilities
    {
        /// <summary>
        /// Little-endian: data[0] is the least significant byte, so {0x34, 0x12} gives 0x1234.
        /// </summary>
        internal static uint BytesToUInt32(byte[] data)
        {
            if (data == null || data.Length == 0 || data.Length > 4)
                return (uint)DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNDEFINED;

            if (data.Length == 1)
                return (uint)Convert.ToUInt32(data[0]);

            if (data.Length == 2)
                return (uint)Convert.ToUInt32(((UInt32)data[1] << 8) + data[0]);

            if (data.Length == 3)
                return (uint)Convert.ToUInt32(((UInt32)data[2] << 16) + ((UInt32)data[1] << 8) + data[0]);
            else
                return (uint)((UInt32)data[3] << 24) + ((UInt32)data[2] << 16) + ((UInt32)data[1] << 8) + data[0];
        }
        /// <summary>
        /// Reads 2- and 4-byte input most significant byte first: {0x12, 0x34} gives 0x1234. A
        /// 3-byte array is read little-endian, in the same byte order as BytesToUInt32.
        /// </summary>
        internal static uint BytesToUInt32Reversed(byte[] data)
        {
            if (data == null || data.Length == 0 || data.Length > 4)
                return (uint)DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNDEFINED;

            if (data.Length == 1)
                return (uint)Convert.ToUInt32(data[0]);

            if (data.Length == 2)
                return (uint)Convert.ToUInt32(((UInt32)data[0] << 8) + data[1]);

            if (data.Length == 3)
                return (uint)Convert.ToUInt32(((UInt32)data[2] << 16) + ((UInt32)data[1] << 8) + data[0]);
            else
                return (uint)((UInt32)data[0] << 24) + ((UInt32)data[1] << 16) + ((UInt32)data[2] << 8) + data[3];
        }
        /// <summary>
        /// Little-endian for 1 to 8 bytes; each higher index is shifted 8 bits further left.
        /// </summary>
        internal static ulong BytesToUInt64(byte[] data)
        {
            if (data == null || data.Length == 0 || data.Length > 8)
                return (ulong)DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UNDEFINED;

            if (data.Length == 1)
                return (ulong)data[0];

            if (data.Length == 2)
                return (ulong)(((UInt64)data[1] << 8) + data[0]);

            if (data.Length == 3)
                return (ulong)(((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0]);

            if (data.Length == 4)
                return (ulong)((UInt64)data[3] << 24) + ((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0];

            if (data.Length == 5)
                return (ulong)((UInt64)data[4] << 32) + ((UInt64)data[3] << 24) + ((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0];

            if (data.Length == 6)
                return (ulong)((UInt64)data[5] << 40) + ((UInt64)data[4] << 32) + ((UInt64)data[3] << 24) + ((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0];

            if (data.Length == 7)
                return (ulong)((UInt64)data[6] << 48) + ((UInt64)data[5] << 40) + ((UInt64)data[4] << 32) + ((UInt64)data[3] << 24) + ((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0];
            else
                return (ulong)((UInt64)data[7] << 56) + ((UInt64)data[6] << 48) + ((UInt64)data[5] << 40) + ((UInt64)data[4] << 32) + ((UInt64)data[3] << 24) + ((UInt64)data[2] << 16) + ((UInt64)data[1] << 8) + data[0];
        }
        /// <summary>
        /// True only for the device types listed here; any other type, including UNDEFINED, gives
        /// false.
        /// </summary>
        internal static bool IsSupportedDeviceType(DraveFenIO.DEVICE_TYPE deviceType)
        {
            return (deviceType == DraveFenIO.DEVICE_TYPE.CM1K || deviceType == DraveFenIO.DEVICE_TYPE.DLOGM ||
                deviceType == DraveFenIO.DEVICE_TYPE.DLOGM_SW || deviceType == DraveFenIO.DEVICE_TYPE.FS2 ||
                deviceType == DraveFenIO.DEVICE_TYPE.FS2_2 || deviceType == DraveFenIO.DEVICE_TYPE.FS2_2D ||
                deviceType == DraveFenIO.DEVICE_TYPE.FS2_2D_SOURCE || deviceType == DraveFenIO.DEVICE_TYPE.FS2_2D_SW ||
                deviceType == DraveFenIO.DEVICE_TYPE.FSH || deviceType == DraveFenIO.DEVICE_TYPE.OS1_1 ||
                deviceType == DraveFenIO.DEVICE_TYPE.OS1_2 || deviceType == DraveFenIO.DEVICE_TYPE.TLOG_2 ||
                deviceType == DraveFenIO.DEVICE_TYPE.TLOG_2A ||  deviceType == DraveFenIO.DEVICE_TYPE.TLOGMC_2);
        }

        internal static bool IsAsciiString(string text)
        {
            // Each char in U+0000 to U+007F encodes to exactly one UTF-8 byte, and any other char
            // needs more, so the counts match only for pure ASCII. For example, "é" is 1 char but
            // 2 bytes and gives false. A null string throws.
            return Encoding.UTF8.GetByteCount(text) == text.Length;
        }
        /// <summary>
        /// Caps at 3000, so 5000 becomes 3000 and 2999 is returned unchanged.
        /// </summary>
        internal static UInt16 ClampToMax(UInt16 value)
        {
            if (value > 3000)
                return 3000;

            return value;
        }

        /// <summary>
        /// Caps at 33554432, so 40000000 becomes 33554432.
        /// </summary>
        internal static UInt32 ClampToMax(UInt32 value)
        {
            if (value > 33554432)
                return 33554432;

            return value;
        }
        internal static DraveFen.SDK.DraveFenIO.ERROR_CODES ResolveErrorCode(DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            // Both values are cast to int because the channel's error type and FT_STATUS are
            // compared by numeric value.
            if ((int)handle.Channel.LastCommError == (int)FTD2XX_NET.FTDI.FT_STATUS.FT_IO_ERROR)
            {
                handle.ErrorDetails = handle.Channel.ErrorDetails;
                handle.ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.LT_IO_ERROR;
                return handle.ErrorCode;
            }
            else if ((int)handle.Channel.LastCommError != 0)
            {
                // Prepends to the handle's own existing details, not the channel's, so each call
                // on a failed handle adds the prefix again.
                handle.ErrorDetails = "COMM Port Error\n" + handle.ErrorDetails;
                handle.ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.LT_COMM_PORT_ERROR;
                return handle.ErrorCode;
            }
            // A zero status leaves the handle's ErrorCode and ErrorDetails untouched.
            return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
        }
        internal static DraveFen.SDK.DraveFenIO.ERROR_CODES ResolveErrorCode(PortDriver port, List<byte> packet)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            // packet.Count is read only after an IO error matches. An IO error with a packet of
            // six bytes or fewer falls through to the next branch and is reported as a COMM port
            // error.
            if ((int)port.LastCommError == (int)FTD2XX_NET.FTDI.FT_STATUS.FT_IO_ERROR && packet.Count > 6)
            {
                // Byte index 6 of the packet is passed to the port to pick the error message.
                port.ErrorDetails = port.GetErrorMessage(packet[6]);
                result = DraveFen.SDK.DraveFenIO.ERROR_CODES.LT_IO_ERROR;
            }
            else if ((int)port.LastCommError != 0)
            {
                port.ErrorDetails = port.LastCommError.ToString();
                result = DraveFen.SDK.DraveFenIO.ERROR_CODES.LT_COMM_PORT_ERROR;
            }
            return result;
        }

    }
}
