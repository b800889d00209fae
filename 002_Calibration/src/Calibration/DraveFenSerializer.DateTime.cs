/*
 * Encodes a selection state (start time, end time, flags) into a byte list and appends keyed
 * hashes. It also decodes clock byte lists into a DateTime and builds lists of fill bytes.
 * Decoding picks a layout by the list's length, writes the fields into a text date and parses it.
 * Every layout value, such as widths, offsets, masks and separators, is read from ConstantTable
 * and StringTable.
 */
using System;
using System.Collections.Generic;
namespace Calibration {
    internal sealed partial class DraveFenSerializer {
        private List<byte> SerializeSelectionState(DraveFen.SDK.DraveFenIO.DraveFenHandle handle) {
            // Build config as byte array
            List<byte> ret = new List<byte>();
            // These defaults are kept when handle is null or its SelectionStart is
            // DateTime.MinValue, which serves as the "no selection" marker.
            DateTime tempStart = DateTime.Parse(StringTable.Get(392));
            DateTime tempEnd = DateTime.Parse(StringTable.Get(431));
            // Start and end are replaced together, so a handle with only an end set still gets
            // both defaults.
            if (handle != null) if (DateTimeComparer.NotEqual(handle.SelectionStart, DateTime.MinValue)) {
                    tempStart = handle.SelectionStart;
                    tempEnd = handle.SelectionEnd;
                }
            // The field order here sets the byte layout that the first hash covers, so reordering
            // these four calls changes both the output and its hash.
            ret.AddRange(EncodeUInt((uint)ConstantTable.Get(2624), ConstantTable.Get(2628)));
            ret.AddRange(EncodeDateTime(tempStart, ConstantTable.Get(2632), ConstantTable.Get(2636) != 0));
            ret.AddRange(EncodeDateTime(tempEnd, ConstantTable.Get(2640), ConstantTable.Get(2644) != 0));
            ret.AddRange(EncodeUInt((uint)(handle == null ? ConstantTable.Get(2648) : handle.SelectionFlags), ConstantTable.Get(2652)));
            // Calculate CRC
            ret.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(ret.ToArray())));
            // These trailing fields come after the first hash, so only the second hash covers
            // them.
            ret.AddRange(EncodeUInt(handle == null ? (uint)ConstantTable.Get(2656) : handle.FileFlags, ConstantTable.Get(2660)));
            ret.AddRange(EncodeUInt((uint)ConstantTable.Get(2664), ConstantTable.Get(2668)));
            ret.AddRange(EncodeUInt((uint)ConstantTable.Get(2672), ConstantTable.Get(2676)));
            ret.AddRange(EncodeUInt((uint)ConstantTable.Get(2680), ConstantTable.Get(2684)));
            // Update header CRC
            ret.AddRange(ReverseBytes(ByteUtilities.ComputeKeyedHash(ret.ToArray())));
            // The returned list ends with a hash over every byte before it, including the first
            // hash.
            return ret;
        }
        /// <summary class="d0"> Decode Real Time Clock Information </summary>
        /// <param name="data"> Data in question </param>
        /// <returns> Parsed Time (MinDate if error has occurred). </returns>
        internal DateTime DeserializeDateTime(List<byte> data) {
            // This is returned when no length check matches, or when indexing or parsing throws,
            // because the catch below swallows every exception.
            DateTime ret = DateTime.MinValue;
            try {
                // The three checks run in order. The middle one shortens the list so that a longer
                // record can then match the last check.
                if (data.Count == ConstantTable.Get(2688)) {
                    /* Newer style RTC */
                    string strRet = "";
                    // Each field is masked and maybe shifted from its byte, then appended with a
                    // separator to build a text date.
                    strRet = ErrorFormatter.Concat(strRet, Convert.ToString((data[ConstantTable.Get(2692)] & ConstantTable.Get(2696)) + ConstantTable.Get(2700)), StringTable.Get(470));
                    strRet = ErrorFormatter.Concat(strRet, Convert.ToString((data[ConstantTable.Get(2704)] & ConstantTable.Get(2708)) >> ConstantTable.Get(2712)), StringTable.Get(470));
                    // One of two base values is chosen by comparing masked bits against a
                    // threshold, and a scaled masked byte is then added to it.
                    strRet = ErrorFormatter.Concat(strRet, Convert.ToString(((data[ConstantTable.Get(2716)] & ConstantTable.Get(2720)) > ConstantTable.Get(2724) ? ConstantTable.Get(2732) : ConstantTable.Get(2728)) + (data[ConstantTable.Get(2736)] & ConstantTable.Get(2740)) * ConstantTable.Get(2744)), StringTable.Get(473));
                    strRet = ErrorFormatter.Concat(strRet, Convert.ToString(data[ConstantTable.Get(2748)]), StringTable.Get(476));
                    strRet = ErrorFormatter.Concat(strRet, Convert.ToString(data[ConstantTable.Get(2752)]), StringTable.Get(476));
                    strRet = LogMessages.Concat(strRet, Convert.ToString(data[ConstantTable.Get(2756)]));
                    // DateTime.Parse follows the current culture, so if the separators don't match
                    // it, this throws and MinValue is returned.
                    ret = DateTime.Parse(strRet);
                }
                // Remove Date Portion
                if (data.Count == ConstantTable.Get(2760)) {
                    // This changes the caller's list. The second RemoveRange indexes into the list
                    // that the first call has already shortened.
                    data.RemoveRange(ConstantTable.Get(2764), ConstantTable.Get(2768));
                    data.RemoveRange(ConstantTable.Get(2772), ConstantTable.Get(2776));
                }
                if (data.Count == ConstantTable.Get(2780)) {
                    /* Newest Style RTC. */
                    uint day_of_year = Convert.ToUInt32((data[ConstantTable.Get(2784)] << ConstantTable.Get(2788)) + data[ConstantTable.Get(2792)]);
                    // The array alternates number fields with separator strings and is joined into
                    // one date string below.
                    string[] fields = ArrayFactory2.Create(ConstantTable.Get(2796));
                    // The high byte is shifted left and the low byte added, forming a two-byte
                    // value.
                    fields[ConstantTable.Get(2800)] = Convert.ToInt32((data[ConstantTable.Get(2804)] << ConstantTable.Get(2808)) + data[ConstantTable.Get(2812)]).ToString();
                    fields[ConstantTable.Get(2816)] = StringTable.Get(479);
                    fields[ConstantTable.Get(2820)] = data[ConstantTable.Get(2824)].ToString();
                    fields[ConstantTable.Get(2828)] = StringTable.Get(479);
                    fields[ConstantTable.Get(2832)] = data[ConstantTable.Get(2836)].ToString();
                    fields[ConstantTable.Get(2840)] = StringTable.Get(473);
                    fields[ConstantTable.Get(2844)] = data[ConstantTable.Get(2848)].ToString();
                    fields[ConstantTable.Get(2852)] = StringTable.Get(476);
                    fields[ConstantTable.Get(2856)] = data[ConstantTable.Get(2860)].ToString();
                    fields[ConstantTable.Get(2864)] = StringTable.Get(476);
                    fields[ConstantTable.Get(2868)] = data[ConstantTable.Get(2872)].ToString();
                    string tempDate = StringJoiner.Concat(fields);
                    // If the first branch also matched, this result replaces it.
                    ret = DateTime.Parse(tempDate);
                }
            }
            catch { }
            return ret;
        }
        /// <summary>
        /// Builds a list of identical fill bytes. Start and step come from ConstantTable, so when
        /// count is not above the start value the list is empty.
        /// </summary>
        private static List<byte> CreatePaddingBytes(int count) {
            List<byte> ret = new List<byte>();
            for (int i = ConstantTable.Get(2876); i < count; i += ConstantTable.Get(2884)) {
                ret.Add((byte)ConstantTable.Get(2880));
            }
            return ret; // Return requested fill.
        }
    }
}
