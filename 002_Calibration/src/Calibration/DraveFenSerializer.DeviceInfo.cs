/*
 * Builds three byte blocks from a DraveFenHandle: device information, a table of address/value
 * samples taken from the device's memory bytes, and a block of user signatures. Each method starts
 * from an empty List<byte> and appends fields through the class's encoding helpers (EncodeUInt,
 * PadBytes, EncodeDateTime, IntToByteArray, EncodeUnicode). It then returns the list to the
 * caller. Which fields appear, and how wide some of them are, depends on comparing the device and
 * channel FirmwareVersion against ConstantTable entries, so the layout changes with firmware. The
 * section table and the signature block both end with a byte-reversed keyed hash over the bytes
 * written before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed partial class DraveFenSerializer
    {
        /// <summary>
        /// Fields are written with no separators other than tag and count prefixes, so the order of
        /// the appends below is the layout itself.
        /// </summary>
        private List<byte> SerializeDeviceInfo(DraveFenHandle handle)
        {
            List<byte> buffer = new List<byte>();
            DEVICE_TYPE deviceType = handle.device.DeviceModel;
            // Two device models are mapped to a third before any other check, so they serialize as
            // the same type.
            if (deviceType == (DEVICE_TYPE)ConstantTable.GetInt32(2256) || deviceType == (DEVICE_TYPE)ConstantTable.GetInt32(2260))
            {
                deviceType = (DEVICE_TYPE)ConstantTable.GetInt32(2264);
            }
            // For firmware inside one range or above a threshold, the device's DeviceID replaces
            // the model outright and discards the mapping above.
            if (handle.device.FirmwareVersion > ConstantTable.GetInt32(2268) && handle.device.FirmwareVersion < ConstantTable.GetInt32(2272) || handle.device.FirmwareVersion > ConstantTable.GetInt32(2276))
            {
                deviceType = handle.device.DeviceID;
            }
            // This remap runs after the DeviceID override, so it also applies to a type taken from
            // DeviceID.
            if (deviceType == (DEVICE_TYPE)ConstantTable.GetInt32(2280))
            {
                deviceType = (DEVICE_TYPE)ConstantTable.GetInt32(2284);
            }
            // Type and chip fields are written only for these firmware combinations; the channel's
            // firmware is tested here as well as the device's.
            if (handle.device.FirmwareVersion > ConstantTable.GetInt32(2288) && handle.device.FirmwareVersion < ConstantTable.GetInt32(2292) || (handle.Channel.FirmwareVersion == ConstantTable.GetInt32(2296) || handle.device.FirmwareVersion < ConstantTable.GetInt32(2300)))
            {
                buffer.AddRange(EncodeUInt((uint)deviceType, ConstantTable.GetInt32(2304)));
                buffer.AddRange(EncodeUInt((uint)handle.device.ChipType, ConstantTable.GetInt32(2308)));
            }
            // CachedBytes is padded to one of two widths, chosen by whether the device firmware
            // equals one specific value.
            if (handle.device.FirmwareVersion != ConstantTable.GetInt32(2312))
            {
                buffer.AddRange(PadBytes(handle.CachedBytes, ConstantTable.GetInt32(2316)));
            }
            else
            {
                buffer.AddRange(PadBytes(handle.CachedBytes, ConstantTable.GetInt32(2320)));
            }
            // Each byte block is framed as a constant tag, then its element count, then the data;
            // the memory bytes follow unchanged.
            buffer.AddRange(EncodeUInt((uint)ConstantTable.GetInt32(2324), ConstantTable.GetInt32(2328)));
            buffer.AddRange(EncodeUInt((uint)handle.device.MemoryBytes.Count, ConstantTable.GetInt32(2332)));
            buffer.AddRange(handle.device.MemoryBytes);
            buffer.AddRange(EncodeUInt((uint)ConstantTable.GetInt32(2336), ConstantTable.GetInt32(2340)));
            // The count written is SecureBytes.Count taken before ApplyCipher runs, and the last
            // argument turns a table value into the boolean flag passed to the cipher.
            buffer.AddRange(EncodeUInt((uint)handle.device.SecureBytes.Count, ConstantTable.GetInt32(2344)));
            buffer.AddRange(ApplyCipher(handle, handle.device.SecureBytes, ConstantTable.GetInt32(2348) != 0));
            // Extended bytes use the same tag, count and raw-data framing, but are present only
            // for matching firmware.
            if (handle.device.FirmwareVersion > ConstantTable.GetInt32(2352) && handle.device.FirmwareVersion < ConstantTable.GetInt32(2356) || (handle.device.FirmwareVersion > ConstantTable.GetInt32(2360) || handle.device.FirmwareVersion == ConstantTable.GetInt32(2364)))
            {
                buffer.AddRange(EncodeUInt((uint)ConstantTable.GetInt32(2368), ConstantTable.GetInt32(2372)));
                buffer.AddRange(EncodeUInt((uint)handle.device.ExtendedBytes.Count, ConstantTable.GetInt32(2376)));
                buffer.AddRange(handle.device.ExtendedBytes);
            }
            // When the channel firmware differs from the table value, the download time is written
            // with its time zone, optionally preceded by the PC date and followed by a display
            // clock offset; otherwise only the download time and a constant trailer are written.
            if (handle.Channel.FirmwareVersion != ConstantTable.GetInt32(2380))
            {
                if (handle.device.FirmwareVersion < ConstantTable.GetInt32(2384) || handle.device.FirmwareVersion > ConstantTable.GetInt32(2388) && handle.device.FirmwareVersion < ConstantTable.GetInt32(2392))
                {
                    buffer.AddRange(EncodeDateTime(handle.device.PCCurrentDate, ConstantTable.GetInt32(2396), ConstantTable.GetInt32(2400) != 0));
                }
                buffer.AddRange(EncodeDateTime(handle.Product.Downloaded, ConstantTable.GetInt32(2404), ConstantTable.GetInt32(2408) != 0));
                buffer.AddRange(IntToByteArray(handle.Product.DownloadedTimeZone));
                if (handle.device.FirmwareVersion == ConstantTable.GetInt32(2412))
                {
                    buffer.AddRange(IntToByteArray(handle.Product.DisplayClockOffset));
                }
            }
            else
            {
                buffer.AddRange(EncodeDateTime(handle.Product.Downloaded, ConstantTable.GetInt32(2416), ConstantTable.GetInt32(2420) != 0));
                buffer.AddRange(EncodeUInt((uint)ConstantTable.GetInt32(2424), ConstantTable.GetInt32(2428)));
            }
            return buffer;
        }
        /// <summary>
        /// Writes a section count chosen by firmware range, then address/value pairs read from
        /// MemoryBytes over two fixed ranges and one firmware-dependent range, and ends the table
        /// with a hash.
        /// </summary>
        private List<byte> SerializeSectionTable(DraveFenHandle handle)
        {
            List<byte> buffer = new List<byte>();
            int sectionCount;
            if (handle.device.FirmwareVersion >= ConstantTable.GetInt32(2432) && handle.device.FirmwareVersion <= ConstantTable.GetInt32(2436))
            {
                sectionCount = ConstantTable.GetInt32(2440);
            }
            else
            {
                sectionCount = ConstantTable.GetInt32(2444);
            }
            // The count is taken from the table by firmware range alone, not computed from the
            // loops below.
            buffer.AddRange(EncodeUInt((uint)sectionCount, ConstantTable.GetInt32(2448)));
            // Each address doubles as a list index into MemoryBytes, so an upper bound beyond
            // MemoryBytes.Count makes the indexer throw ArgumentOutOfRangeException; each byte is
            // widened to uint before encoding.
            for (uint address = (uint)ConstantTable.GetInt32(2452); address < (uint)ConstantTable.GetInt32(2468); address += (uint)ConstantTable.GetInt32(2464))
            {
                buffer.AddRange(EncodeUInt(address, ConstantTable.GetInt32(2456)));
                buffer.AddRange(EncodeUInt((uint)handle.device.MemoryBytes[(int)address], ConstantTable.GetInt32(2460)));
            }
            for (uint address = (uint)ConstantTable.GetInt32(2472); address < (uint)ConstantTable.GetInt32(2488); address += (uint)ConstantTable.GetInt32(2484))
            {
                buffer.AddRange(EncodeUInt(address, ConstantTable.GetInt32(2476)));
                buffer.AddRange(EncodeUInt((uint)handle.device.MemoryBytes[(int)address], ConstantTable.GetInt32(2480)));
            }
            // The third range is skipped for firmware inside a closed band.
            if (handle.device.FirmwareVersion < ConstantTable.GetInt32(2492) || handle.device.FirmwareVersion > ConstantTable.GetInt32(2496))
            {
                for (uint address = (uint)ConstantTable.GetInt32(2500); address < (uint)ConstantTable.GetInt32(2516); address += (uint)ConstantTable.GetInt32(2512))
                {
                    buffer.AddRange(EncodeUInt(address, ConstantTable.GetInt32(2504)));
                    buffer.AddRange(EncodeUInt((uint)handle.device.MemoryBytes[(int)address], ConstantTable.GetInt32(2508)));
                }
            }
            // The hash covers everything written so far, count included, and its bytes are
            // appended in reverse order.
            buffer.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(buffer.ToArray())));
            return buffer;
        }
        /// <summary>
        /// Writes nothing, returning an empty list, when the signature count does not exceed the
        /// table threshold; otherwise it writes a tag, the count, each signature's fields with a
        /// per-entry hash, and a hash over the whole block.
        /// </summary>
        private List<byte> SerializeSignatures(DraveFenHandle handle)
        {
            List<byte> buffer = new List<byte>();
            if (handle.signatures.Count > ConstantTable.GetInt32(2520))
            {
                buffer.AddRange(EncodeUInt((uint)ConstantTable.GetInt32(2524), ConstantTable.GetInt32(2528)));
                buffer.AddRange(EncodeUInt((uint)handle.signatures.Count, ConstantTable.GetInt32(2532)));
                for (int index = ConstantTable.GetInt32(2536); index < handle.signatures.Count; index += ConstantTable.GetInt32(2620))
                {
                    // entry repeats the fields written to buffer but adds padding after each
                    // string, so each per-signature hash is taken over the padded form while
                    // buffer holds the strings unpadded.
                    List<byte> entry = new List<byte>();
                    buffer.AddRange(EncodeUInt((uint)handle.signatures[index].SignatureFlags, ConstantTable.GetInt32(2540)));
                    entry.AddRange(EncodeUInt((uint)handle.signatures[index].SignatureFlags, ConstantTable.GetInt32(2544)));
                    buffer.AddRange(EncodeUInt(handle.signatures[index].UserID, ConstantTable.GetInt32(2548)));
                    entry.AddRange(EncodeUInt(handle.signatures[index].UserID, ConstantTable.GetInt32(2552)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].UserName));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].UserName));
                    // The padding count is a table value minus the string length times another
                    // table value, so a longer string gets less padding.
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2556) - handle.signatures[index].UserName.Length * ConstantTable.GetInt32(2560)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].FullName));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].FullName));
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2564) - handle.signatures[index].FullName.Length * ConstantTable.GetInt32(2568)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].Description));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].Description));
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2572) - handle.signatures[index].Description.Length * ConstantTable.GetInt32(2576)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].Email));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].Email));
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2580) - handle.signatures[index].Email.Length * ConstantTable.GetInt32(2584)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].Issuer));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].Issuer));
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2588) - handle.signatures[index].Issuer.Length * ConstantTable.GetInt32(2592)));
                    buffer.AddRange(EncodeUnicode(handle.signatures[index].Signature));
                    entry.AddRange(EncodeUnicode(handle.signatures[index].Signature));
                    entry.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2596) - handle.signatures[index].Signature.Length * ConstantTable.GetInt32(2600)));
                    // Both lists receive the same timestamp encoding and time zone so that the
                    // hashed entry matches the serialized fields apart from padding.
                    buffer.AddRange(EncodeDateTime(handle.signatures[index].TimeStamp, ConstantTable.GetInt32(2604), ConstantTable.GetInt32(2608) != 0));
                    entry.AddRange(EncodeDateTime(handle.signatures[index].TimeStamp, ConstantTable.GetInt32(2612), ConstantTable.GetInt32(2616) != 0));
                    buffer.AddRange(IntToByteArray(handle.signatures[index].TimeZone));
                    entry.AddRange(IntToByteArray(handle.signatures[index].TimeZone));
                    // Only the reversed hash of entry is added to buffer; entry is not written and
                    // is recreated for the next signature.
                    buffer.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(entry.ToArray())));
                }
                // This final hash covers the tag, the count, every signature's fields and every
                // per-entry hash appended above.
                buffer.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(buffer.ToArray())));
            }
            return buffer;
        }
    }
}
