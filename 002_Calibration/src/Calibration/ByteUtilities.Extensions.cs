using System;
using System.Collections.Generic;
using System.IO;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    // Helpers the ByteUtilities callers use that no other partial defines; written from the callers.
    internal sealed partial class ByteUtilities
    {
        /// <summary>The value's bytes, least significant first, or most significant first when bigEndian.</summary>
        internal static byte[] ToBytes(ulong value, int size, bool bigEndian)
        {
            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
                bytes[bigEndian ? size - 1 - i : i] = (byte)(value >> (8 * i));
            return bytes;
        }

        internal static byte[] ToBytes(uint value, bool bigEndian) => ToBytes(value, 4, bigEndian);
        internal static byte[] ToBytes(ushort value, bool bigEndian) => ToBytes(value, 2, bigEndian);
        internal static byte[] GetBytes(uint value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] GetBytes(ushort value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] UInt32ToBytes(uint value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] UIntToBytes(uint value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] UShortToBytes(ushort value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] ToByteArray(uint value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] ToByteArray(ushort value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] ToAddressBytes(uint address, bool bigEndian) => ToBytes(address, bigEndian);

        internal static byte[] c0f12e9539bd5c80cf1aae181cfff80a0(uint value, bool bigEndian) => ToBytes(value, bigEndian);
        internal static byte[] ced19d6e51b861a3bd36609eda883066b(uint value, bool bigEndian) => ToBytes(value, bigEndian);

        /// <summary>True when bit number bit of value is set.</summary>
        internal static bool IsBitSet(long value, int bit) => ((value >> bit) & 1) != 0;
        internal static bool CheckBit(long value, int bit) => IsBitSet(value, bit);
        internal static bool CheckStatusBit(long value, int bit) => IsBitSet(value, bit);
        internal static bool isAttributeAlarmSet(long value, int bit) => IsBitSet(value, bit);

        /// <summary>The WPA pre-shared key of a passphrase and SSID (PBKDF2-HMAC-SHA1, 4096 rounds, 32 bytes).</summary>
        internal static byte[] ComputeWpaPsk(string password, string ssid)
        {
            using (var kdf = new System.Security.Cryptography.Rfc2898DeriveBytes(
                System.Text.Encoding.ASCII.GetBytes(password ?? ""), System.Text.Encoding.ASCII.GetBytes(ssid ?? ""), 4096))
                return kdf.GetBytes(32);
        }

        // NetworkInfo compares this hash with the stored WpaPsk, so it is the same key.
        internal static byte[] PasswordHashMD5(string password, string ssid) => ComputeWpaPsk(password, ssid);

        /// <summary>The Monday of ISO week week of year 2000 + year; valid is false for a week outside 1..53.</summary>
        internal static DateTime WeekToDate(byte week, byte year, ref bool valid)
        {
            valid = week >= 1 && week <= 53;
            DateTime jan4 = new DateTime(2000 + year, 1, 4);
            DateTime week1 = jan4.AddDays(-(((int)jan4.DayOfWeek + 6) % 7));
            return valid ? week1.AddDays(7 * (week - 1)) : DateTime.MinValue;
        }

        internal static DateTime GetDateFromWeekYear(byte week, byte year, ref bool valid) => WeekToDate(week, year, ref valid);

        // The dates below come from the product info; known is false when it holds none.
        internal static DateTime GetManufactureDate(ProductInfo info, ref bool known) => KnownDate(info.FirstConfig, ref known);
        internal static DateTime GetConfigTimestamp(ProductInfo info, ref bool known) => KnownDate(info.FirstConfig, ref known);
        internal static DateTime ReadDate(ProductInfo info, ref bool known) => KnownDate(info.FirstConfig, ref known);
        internal static DateTime LastSavedDate(ProductInfo info, ref bool known) => KnownDate(info.Downloaded, ref known);

        private static DateTime KnownDate(DateTime date, ref bool known)
        {
            known = date != DateTime.MinValue;
            return date;
        }

        /// <summary>Appends (or writes) text to folder\fileName, creating the folder.</summary>
        internal static void WriteLogFile(string folder, string text, string fileName, bool append)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName);
            if (append)
                File.AppendAllText(path, text);
            else
                File.WriteAllText(path, text);
        }

        /// <summary>Zero and all-ones are the erased-memory markers a device reads as "no value".</summary>
        internal static bool IsReservedValue(uint value) => value == 0 || value == uint.MaxValue;

        /// <summary>A seconds count past the signed range: the time lies before the base timestamp.</summary>
        internal static bool IsOverflowed(uint seconds) => (int)seconds < 0;

        /// <summary>A UTF-16 text ends on an even byte; an odd terminator index is one byte short.</summary>
        internal static bool NeedsAdjustment(int index) => index % 2 != 0;

        internal static bool NeedsIntervalAdjustment(int interval) => IsReservedValue((uint)interval);

        // Firmware 20 and later keep the extended layout and the alarm flags.
        internal static bool IsExtendedFirmware(int firmware) => firmware >= FIRMWARE.FIRMWARE_20;
        internal static bool HasAlarmFlags(int firmware) => IsExtendedFirmware(firmware);

        // Values the device stores as they are used.
        internal static byte DecodeByte(byte value) => value;
        internal static uint DecodeOffset(ushort value) => value;
        internal static uint GetCodePage(ushort value) => value;

        /// <summary>An empty (erased) reading record of 33 bytes, or 65 when extended.</summary>
        internal static byte[] BuildNullReading(uint position, bool extended)
        {
            byte[] reading = new byte[extended ? 65 : 33];
            for (int i = 0; i < reading.Length; i++)
                reading[i] = 0xFF;
            return reading;
        }
    }
}

namespace Calibration
{
    // byte[].Slice(start, end) that ByteUtilities.SplitByDelimiter calls: the items from start up to end.
    internal static class ArraySliceExtensions
    {
        internal static T[] Slice<T>(this T[] source, int start, int end) => ArrayHelper2.Slice(source, start, end - start);
    }
}
