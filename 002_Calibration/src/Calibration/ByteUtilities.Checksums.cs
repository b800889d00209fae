/*
 * Static byte, file and setup helpers for calibration data: checksum and keyed-hash check bytes,
 * whole-file reads and writes, BinaryFormatter round trips, and in-place byte-list edits,
 * splitting and chunking. Initialize and CheckLicense also write flags into the shared
 * DeviceSettings2.Instance and RuntimeConfiguration state, which other code reads later. Of the
 * members shown here, only RebuildPayload calls another one, SwapNibbles. Several helpers change
 * their input in place and return it, so callers see the change in their own array or list.
 */
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Calibration
{
    internal sealed partial class ByteUtilities
    {
        internal static byte[] Fletcher16Checksum(byte[] bin)
        {
            // Both running sums are kept in short, and each result keeps only its low byte. For
            // input {1,2}, a goes 1→2→4 and b goes 0→2→6, so the result is {0,0,4,6}.
            short a = 1, b = 0;
            int i = 0;
            while (i < bin.Length)
            {
                a = (short)(a + bin[i]);
                if (a >= 65521)
                {
                    a = (short)(a - 65521);
                }
                b = (short)(b + a);
                if (b >= 65521)
                {
                    b = (short)(b - 65521);
                }
                i += (1);
            }
            // Indices 0 and 1 are never written, so they stay zero.
            byte[] output = new byte[4];
            output[2] = (byte)a; output[3] = (byte)b;

            return output;
        }
        internal static byte[] ComputeHashedCheckBytes(byte[] bin)
        {
            // The HMAC key comes from KeyProvider, so the check bytes hold only under that same
            // key.
            var hasher = new HmacDigest(KeyProvider.GetKey(BrowsableFlagKind.Sha512)); var hash = hasher.ComputeHash(bin);
            byte[] output = new byte[2];
            // The modulo gives 0..254, so this byte is always 1..255. For example, hash bytes 0x10
            // and 0x20 sum to 48, and 255−48 = 207 (0xCF).
            output[0] = Convert.ToByte(0xFF - (hash[0] + hash[1]) % 0xFF);
            output[1] = hash[2];
            return output;
        }
        internal static byte[] ComputeHashPrefix(byte[] bin)
        {
            var hasher = new HmacDigest(KeyProvider.GetKey(BrowsableFlagKind.Sha512)); var hash = hasher.ComputeHash(bin);
            // The output length and both source and target positions come from ConstantTable, so
            // two hash bytes are copied into whatever slots those values name.
            byte[] output = new byte[ConstantTable.GetInt32(101628)];
            output[ConstantTable.GetInt32(101632)] = hash[ConstantTable.GetInt32(101636)];
            output[ConstantTable.GetInt32(101640)] = hash[ConstantTable.GetInt32(101644)];
            return output;
        }
        internal static List<byte> ReadFileBytes(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            // The whole file is read with one Read call into a buffer sized from the stream
            // length, cast to int.
            byte[] buf = new byte[(int)fs.Length];
            int r = fs.Read(buf, 0, (int)fs.Length);
            List<byte> Hex = new List<byte>((int)fs.Length);
            Hex.AddRange(buf);
            fs.Flush();
            fs.Close();
            return Hex;
        }
        /// <summary>
        /// Any exception, during decompression, cast or deserialization, is swallowed and gives
        /// default(T). A caller can't tell a failure from a stored default value.
        /// </summary>
        internal static T Deserialize<T>(byte[] data, bool compressed = false)
        {
            try
            {
                if (compressed)
                {
                    data = GZipDecompress(data);
                }
                using (MemoryStream stream = new MemoryStream(data))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    return (T)formatter.Deserialize(stream);
                }
            }
            catch
            {
            }
            return default(T);
        }
        internal static void RemovePath(string path)
        {
            // The path is removed only when it is already in Entries.
            if (RuntimeConfiguration.Entries.IndexOf(path) != -1)
            {
                bool removed = RuntimeConfiguration.Entries.Remove(path);
            }
        }
        internal static DraveFenIO.ERROR_CODES CheckLicense(string licenseKey, ref string message)
        {
            ProductKey key = new ProductKey();
            PhaseCode result = key.Validate(licenseKey);
            // Both privilege flags and the message are reset before the key is checked. A failed
            // or expired key therefore leaves both flags false.
            DeviceSettings2.Instance.AllowRestricted = false;
            DeviceSettings2.Instance.SuperUser = false;
            message = StringTable.GetString(16952);
            if (result == PhaseCode.Success)
            {
                // The expiry date is built from the key's year, month and day. If those fields
                // form no valid date, the DateTime constructor throws, and nothing here catches
                // it.
                DateTime expiry = new DateTime((int)key.Year, (int)key.Month, (int)key.Day, ConstantTable.GetInt32(101672), ConstantTable.GetInt32(101676), ConstantTable.GetInt32(101680));
                if (key.DaysElapsed > (uint)ConstantTable.GetInt32(101684))
                {
                    // Once DaysElapsed passes a threshold, the expiry moves back by DaysElapsed
                    // minus a second constant.
                    expiry = expiry.AddDays(-(long)(key.DaysElapsed - (uint)ConstantTable.GetInt32(101688)));
                }
                // When DateBefore returns true for (now, expiry), the license counts as expired.
                if (DateBefore.Invoke(DateTime.Now, expiry))
                {
                    message = PhaseCode.Expired.ToString(StringTable.GetString(2976));
                    return DraveFenIO.ERROR_CODES.LICENSE_EXPIRED;
                }
                if ((int)key.Edition == ConstantTable.GetInt32(101700))
                {
                    // For this edition, masked Revision bits pick SuperUser or AllowRestricted,
                    // never both.
                    if ((key.Revision & ConstantTable.GetInt32(101704)) == ConstantTable.GetInt32(101708))
                    {
                        DeviceSettings2.Instance.SuperUser = true;
                    }
                    else
                    {
                        DeviceSettings2.Instance.AllowRestricted = true;
                    }
                }
                if ((int)key.Edition == ConstantTable.GetInt32(101720))
                {
                    if (key.Tier.HasFlag(ToggleState.On))
                    {
                        DeviceSettings2.Instance.SuperUser = true;
                    }
                }
                // ResellerID is set only on success and is cut down to a byte after masking.
                DeviceSettings2.Instance.ResellerID = (byte)(key.Revision & ConstantTable.GetInt32(101732));
                return DraveFenIO.ERROR_CODES.SUCCESS;
            }
            message = result.ToString(StringTable.GetString(2976));
            return DraveFenIO.ERROR_CODES.INVALID_LICENSE;
        }
        internal static byte[] ReverseBytes(byte[] data)
        {
            // The caller's array is reversed in place, and that same array is returned.
            Array.Reverse(data);
            return data;
        }
        internal static DraveFenIO.ERROR_CODES WriteBytesToFile(string path, byte[] arr)
        {
            try
            {
                // FileMode.Create replaces any existing file. Exceptions are logged with a default
                // prefix and become FILE_WRITE_ERROR.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter writer = new BinaryWriter(fs))
                    {
                        writer.Write(arr);
                        writer.Flush();
                    }

                }
            }
            catch (Exception ex)
            {
                AppendSessionLog(GetDefaultString() + ex.ToString());
                return DraveFenIO.ERROR_CODES.FILE_WRITE_ERROR;
            }
            return DraveFenIO.ERROR_CODES.SUCCESS;
        }
        internal static byte[] RebuildPayload(TableInitializer table, List<byte> key)
        {
            byte[] dataBytes = new byte[(int)table.Values[ConstantTable.GetInt32(101760)]];
            // Every even-indexed byte of the caller's key list is nibble-swapped in place, up to a
            // table-given bound.
            for (var n = 0; n < table.Values[ConstantTable.GetInt32(101772)]; n += 2)
            {
                key[n] = SwapNibbles(key[n]);
            }

            for (int n = ConstantTable.GetInt32(101776); n < table.Values[ConstantTable.GetInt32(101788)]; n += ConstantTable.GetInt32(101784))
            {
                // key[n] goes to position Length−(n+offset), so as n grows, dataBytes fills from
                // the back toward the front.
                dataBytes[dataBytes.Length - (n + ConstantTable.GetInt32(101780))] = key[n];
            }

            return dataBytes;
        }
        internal static DraveFenIO.ERROR_CODES Initialize(DraveFenIO.SDK_OPTIONS options, string label, int threshold)
        {
            // The label replaces DefaultLabel only when it is longer than a configured length.
            // Threshold is always stored.
            if (label.Length > ConstantTable.GetInt32(101792))
            {
                RuntimeConfiguration.DefaultLabel = label;
            }
            RuntimeConfiguration.Threshold = threshold;
            try
            {
                if (options.HasFlag(DraveFenIO.SDK_OPTIONS.SUPPORT_LT5GEO))
                {
                    DeviceSettings2.Instance.SupportLT5GEO = true;
                }
                else
                {
                    DeviceSettings2.Instance.SupportLT5GEO = false;
                }
                if (options.HasFlag(DraveFenIO.SDK_OPTIONS.LOGMESSAGES))
                {
                    DeviceSettings2.Instance.LogMessages = true;
                }
                else
                {
                    DeviceSettings2.Instance.LogMessages = false;
                }
                if (options.HasFlag(DraveFenIO.SDK_OPTIONS.LOGREADINGS))
                {
                    DeviceSettings2.Instance.LogReadings = true;
                }
                else
                {
                    DeviceSettings2.Instance.LogReadings = false;
                }
                // The range check runs after all three flags have been applied. An out-of-range
                // value still leaves those settings changed.
                if ((int)options > ConstantTable.GetInt32(101832))
                {
                    return DraveFenIO.ERROR_CODES.INVALID_PARAMETER;
                }
                return DraveFenIO.ERROR_CODES.SUCCESS;
            }
            catch
            {
                return DraveFenIO.ERROR_CODES.FAILURE;
            }
        }
        internal static MemoryStream SerializeToStream(object obj)
        {
            MemoryStream stream = new MemoryStream();
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, obj);
            // The stream is rewound so the caller can read it at once. The caller owns the stream
            // and must dispose it.
            stream.Position = 0;
            return stream;
        }
        internal static List<byte> OverwriteBytes(ref List<byte> list, uint offset, byte[] bytes)
        {
            // If the range doesn't fit, the list is returned unchanged with no error. For Count
            // 10, offset 8 and 3 bytes, 11 > 10 leaves it untouched, while offset 7 writes indices
            // 7..9. The sum is done in long, so a large offset can't overflow.
            if (list.Count < (long)offset + bytes.Length)
            {
                return list;
            }
            for (int i = 0; i < bytes.Length; i++)
            {
                list[(int)(i + offset)] = bytes[i];
            }
            return list;
        }
        internal static byte SwapNibbles(byte i)
        {
            // For example, 0x3C becomes 0xC3.
            byte ret = Convert.ToByte(((i & 0xF) << 4) + ((i & 0xF0) >> 4));
            return ret;
        }
        internal static List<byte[]> SplitByDelimiter(byte[] btArr, byte spliter)
        {
            List<byte[]> ret = new List<byte[]>();
            int start = 0;
            int end = 0;
            int i = 0;
            while (i < btArr.Length)
            {
                // Splitting happens at each zero byte, and start<end skips empty segments. For
                // {1,2,0,0,3,0,4}, segments start at 0 and at 4. The trailing {4} is never added
                // because no zero follows it.
                if (btArr[i] == 0)
                {
                    end = i;
                    if (start < end)
                        ret.Add(btArr.Slice(start, end));
                    start = i + 1;

                }
                i += 1;

            }
            return ret;
        }
        internal static List<List<T>> ChunkList<T>(List<T> me, int size)
        {
            var list = new List<List<T>>();
            // size must be positive: zero never advances i, and a negative size makes GetRange
            // throw. For 5 items with size 2, the chunks are 2, 2 and 1, each a new list.
            for (int i = 0; i < me.Count; i += size)
                list.Add(me.GetRange(i, Math.Min(size, me.Count - i)));
            return list;
        }

    }
}
