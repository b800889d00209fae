/*
 * Checks a device response against computed check bytes and derives an expiry time from timestamp
 * bytes in the response data. VerifySignature parses the response and compares two check bytes
 * with RawData at positions taken from Cmd.Response_Mask. ReadExpiry builds two timestamps from
 * byte ranges located by Cmd, then falls back to the local clock in two cases. Indices, thresholds
 * and results all come from ConstantTable.
 */
using System;
using System.Collections.Generic;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        internal virtual bool VerifySignature(TableInitializer Cmd)
        {
            List<byte> resp = ParseResponse(Cmd, ConstantTable.GetInt32(60176) != 0, ByteListHolder.Current);
            byte[] hex_bytes = ByteUtilities.ComputeCheckBytes(resp.ToArray());
            // Both comparisons must match for the first ConstantTable result; the second RawData
            // index is the mask value plus an offset.
            if (RawData[Convert.ToInt32(Cmd.Response_Mask[ConstantTable.GetInt32(60180)])] == hex_bytes[ConstantTable.GetInt32(60184)])
            {
                if (RawData[Convert.ToInt32(Cmd.Response_Mask[ConstantTable.GetInt32(60188)] + (uint)ConstantTable.GetInt32(60192))] == hex_bytes[ConstantTable.GetInt32(60196)])
                    return ConstantTable.GetInt32(60200) != 0;
            }
            return ConstantTable.GetInt32(60204) != 0;
        }
        internal virtual DateTime ReadExpiry(TableInitializer Cmd, List<byte> data)
        {
            List<byte> list = new List<byte>();
            // One byte from a single position leads; the rest is a range whose start and count
            // both come from Timestamp_Byte_Start, and List.GetRange throws if that range overruns
            // data.
            list.Add(data[Convert.ToInt32(Cmd.Timestamp_Dec_Place[ConstantTable.GetInt32(60208)])]);
            list.AddRange(data.GetRange(Convert.ToInt32(Cmd.Timestamp_Byte_Start[ConstantTable.GetInt32(60212)]), Convert.ToInt32(Cmd.Timestamp_Byte_Start[ConstantTable.GetInt32(60216)])).ToArray());
            double t = ByteUtilities.BytesToUInt32(list.ToArray());
            DateTime _date_1900 = ProtocolTimings.BaseTimestamp.AddSeconds(t);
            TimeSpan _unix_from_1900 = TimeSpan.FromSeconds((double)ByteUtilities.BytesToUInt32(data.GetRange(Convert.ToInt32(Cmd.Timestamp_Dec_Place[ConstantTable.GetInt32(60220)]), Convert.ToInt32(Cmd.Timestamp_Dec_Place[ConstantTable.GetInt32(60224)])).ToArray()));
            DateTime _date_1970 = DateMath.Invoke(ProtocolTimings.BaseTimestamp, _unix_from_1900);
            DateTime _local = DateTime.Now;
            // The first timestamp is kept only when the span from TimeSpanCalculator is under the
            // threshold; otherwise the local time replaces it.
            if (TimeSpanCalculator.Invoke(_local, _date_1970).TotalMinutes < ConstantTable.GetDouble(60228))
            {
                if (TimeComparer.Invoke(_date_1900, _date_1970) && DataOffsetA == 0u)
                {
                    // This shift applies only when TimeComparer holds and DataOffsetA is zero.
                    _date_1900 = _date_1900.AddSeconds(ConstantTable.GetDouble(60236));
                }
            }
            else
            {
                _date_1900 = _local;
            }
            TimeSpan _unix_min = new TimeSpan(ConstantTable.GetInt32(60244), ConstantTable.GetInt32(60248), ConstantTable.GetInt32(60252));
            // When DateBefore holds against the local time shifted by _unix_min, the local time is
            // returned instead.
            if (DateBefore.Invoke(_date_1900, DateMath.Invoke(_local, _unix_min)))
            {
                _date_1900 = _local;
            }
            return _date_1900;
        }
    }
}
