/*
 * Loads a signature file into memory and decodes its repeated signature records. LoadSignatureFile
 * checks that the file exists and is within a size limit, and reads all its bytes. It then checks
 * two marker bytes that sit before the first occurrence of a given byte value, passes the bytes to
 * ParseFile, and on an accepted result keeps them as the handle's Payload. ParseSignatures walks
 * records from a start offset to a cut-off before the end of the data. For each record it reads
 * fixed-width numbers and terminator-ended UTF-16 strings into a DigitalSignature, and builds a
 * padded copy of the record whose keyed hash is checked against bytes stored after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Calibration
{
    internal sealed partial class DraveFenSerializer
    {
        /// <summary>
        /// Returns every record fully read; an exception stops the walk but keeps the records
        /// already added, because a record is added only after all its fields and the hash check
        /// are done.
        /// </summary>
        internal List<DraveFen.SDK.DraveFenIO.DigitalSignature> ParseSignatures(List<byte> data)
        {
            List<DraveFen.SDK.DraveFenIO.DigitalSignature> list = new List<DraveFen.SDK.DraveFenIO.DigitalSignature>();
            Int32 num = ConstantTable.GetInt32(2888);
            // The loop stops once the offset reaches this cut-off, so a trailing block of the data
            // is never read as a record.
            Int32 end = data.Count - ConstantTable.GetInt32(2892);
            // This array is the terminator pattern searched for after each string field to find
            // that string's length.
            Byte[] bytes = ByteArrayFactory.Create(ConstantTable.GetInt32(2896));

            try
            {
                while (num < end)
                {
                    DraveFen.SDK.DraveFenIO.DigitalSignature s = new DraveFen.SDK.DraveFenIO.DigitalSignature();
                    // Gathers the record in the layout that is hashed later: stored bytes, with
                    // each string padded to a fixed width.
                    List<Byte> l = new List<Byte>();

                    // The bytes are reversed before conversion, so the stored byte order is the
                    // opposite of the order BytesToUInt32 reads.
                    s.SignatureFlags = (DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS)ByteUtilities.BytesToUInt32(ReverseBytes(data.GetRange(num, ConstantTable.GetInt32(2904)).ToArray()));
                    l.AddRange(data.GetRange(num, ConstantTable.GetInt32(2908)));
                    num += ConstantTable.GetInt32(2912);
                    s.UserID = ByteUtilities.BytesToUInt32(ReverseBytes(data.GetRange(num, ConstantTable.GetInt32(2916)).ToArray()));
                    l.AddRange(data.GetRange(num, ConstantTable.GetInt32(2920)));
                    num += ConstantTable.GetInt32(2924);

                    // The terminator's index in the rest of the data is the string's byte length,
                    // counted from the current offset.
                    Int32 l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());

                    // Some indexes are shifted by a constant before use as a length, and this is
                    // repeated for each string field.
                    if (ByteUtilities.NeedsAdjustment(l2))
                    {
                        l2 += ConstantTable.GetInt32(2928);
                    }

                    s.UserName = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    // Padding each string up to a fixed width keeps the hashed form the same size
                    // whatever the text length.
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2932) - l2));
                    // Moves past the string and the bytes that follow it to the start of the next
                    // field.
                    num = num + l2 + ConstantTable.GetInt32(2936);

                    l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());
                    if (ByteUtilities.NeedsAdjustment(l2)) { l2 += ConstantTable.GetInt32(2940); }
                    s.FullName = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2944) - l2));
                    num = num + l2 + ConstantTable.GetInt32(2948);

                    l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());
                    if (ByteUtilities.NeedsAdjustment(l2)) { l2 += ConstantTable.GetInt32(2952); }
                    s.Description = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2956) - l2));
                    num = num + l2 + ConstantTable.GetInt32(2960);

                    l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());
                    if (ByteUtilities.NeedsAdjustment(l2)) { l2 += ConstantTable.GetInt32(2964); }
                    s.Email = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2968) - l2));
                    num = num + l2 + ConstantTable.GetInt32(2972);

                    l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());
                    if (ByteUtilities.NeedsAdjustment(l2)) { l2 += ConstantTable.GetInt32(2976); }
                    s.Issuer = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2980) - l2));
                    num = num + l2 + ConstantTable.GetInt32(2984);

                    l2 = ByteUtilities.IndexOfSequence(bytes, data.GetRange(num, data.Count - num).ToArray());
                    if (ByteUtilities.NeedsAdjustment(l2)) { l2 += ConstantTable.GetInt32(2988); }
                    s.Signature = Encoding.Unicode.GetString(data.GetRange(num, l2).ToArray());
                    l.AddRange(data.GetRange(num, l2));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(2992) - l2));
                    num = num + l2 + ConstantTable.GetInt32(2996);

                    // The hashed copy keeps two separate slices of the stored timestamp bytes,
                    // each followed by padding, rather than the bytes as read.
                    s.TimeStamp = DeserializeDateTime(data.GetRange(num, ConstantTable.GetInt32(3000)));
                    l.AddRange(data.GetRange(num, ConstantTable.GetInt32(3004)));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(3008)));
                    l.AddRange(data.GetRange(num + ConstantTable.GetInt32(3012), ConstantTable.GetInt32(3016)));
                    l.AddRange(CreatePaddingBytes(ConstantTable.GetInt32(3020)));
                    num += ConstantTable.GetInt32(3024);

                    // The unsigned value is turned into a signed one, so the offset can be
                    // negative.
                    s.TimeZone = ByteUtilities.UIntToInt(ByteUtilities.BytesToUInt32(ReverseBytes(data.GetRange(num, ConstantTable.GetInt32(3028)).ToArray())));
                    l.AddRange(data.GetRange(num, ConstantTable.GetInt32(3032)));
                    num += ConstantTable.GetInt32(3036);

                    // The hash covers only the rebuilt bytes in l, not the raw record as stored.
                    Byte[] hash = ByteUtilities.ComputeKeyedHash(l.ToArray());

                    // Four hash bytes are compared with four stored bytes at offsets from the
                    // current position; one mismatch is enough to fail the check.
                    if (hash[ConstantTable.GetInt32(3040)] != data[num + ConstantTable.GetInt32(3044)] || 
                        hash[ConstantTable.GetInt32(3048)] != data[num + ConstantTable.GetInt32(3052)] || 
                        hash[ConstantTable.GetInt32(3056)] != data[num + ConstantTable.GetInt32(3060)] || 
                        hash[ConstantTable.GetInt32(3064)] != data[num])
                    {
                        // On a failed check the flags are masked only when the given flag is set;
                        // otherwise they are left as read.
                        if (s.SignatureFlags.HasFlag((DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS)ConstantTable.GetInt32(3068)))
                        {
                            s.SignatureFlags = (DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS)((int)s.SignatureFlags & ConstantTable.GetInt32(3072));
                        }
                    }

                    // Skips the stored hash bytes so the next pass starts at the next record.
                    num += ConstantTable.GetInt32(3076);

                    list.Add(s);
                }
            }
            catch (Exception e)
            {
                // Running past the end of the data, for example through GetRange, ends up here and
                // is only logged.
                ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), e.ToString()));
            }

            return list;
        }


        /// <summary>
        /// Gives back an error code and fills fileData and message through ParseFile. The raw bytes
        /// are stored on handle only when parsing is accepted.
        /// </summary>
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES LoadSignatureFile(string fileName, ref DraveFen.SDK.DraveFenIO.FileData fileData, ref String message, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            List<byte> byteData = new List<byte>();

            try
            {
                // The existence and size checks return before any bytes are read.
                if (!File.Exists(fileName))
                {
                    return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_FILE_NOT_FOUND;
                }

                FileInfo fi = new FileInfo(fileName);
                if (fi.Length > ConstantTable.GetInt32(3084))
                {
                    return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_FILE_TOO_LARGE;
                }

                byteData.AddRange(File.ReadAllBytes(fileName));
            }
            catch
            {
                // Any exception while checking or reading the file is reported as a read error.
                return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_FILE_READ_ERROR;
            }

            // Files at or below this length skip the marker check and go straight to parsing.
            if (byteData.Count > ConstantTable.GetInt32(3096))
            {
                // If the byte is missing IndexOf returns -1, so the positions worked out from it
                // can be negative, and the next check rejects those.
                int num = byteData.IndexOf((byte)ConstantTable.GetInt32(3100));
                int first = num - ConstantTable.GetInt32(3104);
                int last = num - ConstantTable.GetInt32(3112);

                if (first < 0 || last < 0 ||
                    byteData[first] != ConstantTable.GetInt32(3108) ||
                    byteData[last] != ConstantTable.GetInt32(3116))
                {
                    ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(482)));
                    return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_INVALID_FILE_FORMAT;
                }
            }

            try
            {
                DraveFen.SDK.DraveFenIO.ERROR_CODES e = ParseFile(byteData, ref fileData, ref message);
                // Besides SUCCESS, one other numeric result also counts as loaded, so the payload
                // is kept for it too.
                if (e == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS || (int)e == ConstantTable.GetInt32(3124))
                {
                    handle.Payload = byteData.ToArray();
                }
                return e;
            }
            catch
            {
                // If ParseFile throws, the handle's Payload is not set.
                return DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_FILE_UNEXPECTED_ERROR;
            }
        }
    }
}
