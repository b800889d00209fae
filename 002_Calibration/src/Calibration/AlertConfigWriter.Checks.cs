using System;
using System.Collections.Generic;
using System.Linq;
using DraveFen.SDK;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using FTD2XX_NET;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Compares two bytes of the stored configuration against check bytes computed from the
        /// write command; the result comes from constant-table entries, not a literal true or
        /// false.
        /// </summary>
        private bool HasValidSignature(TableInitializer table)
        {
            // The check bytes are recomputed on every call from the built command, so any change
            // to BuildWriteCommand changes what counts as a match.
            byte[] check = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(table, ConstantTable.Get(20552) != 0).ToArray());
            var offsets = table.WriteOffsets;
            if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20556)])] == check[ConstantTable.Get(20560)])
            {
                // The second stored byte sits at a fixed distance past its offset; RawData must
                // extend that far or indexing throws.
                if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20564)] + (uint)ConstantTable.Get(20568))] == check[ConstantTable.Get(20572)])
                {
                    return ConstantTable.Get(20576) != 0;
                }
            }
            return ConstantTable.Get(20580) != 0;
        }

        protected override bool ShouldRetry(TableInitializer table)
        {
            // Same two-byte comparison as HasValidSignature, but against the erase command and
            // EraseOffsets.
            byte[] check = ByteUtilities.ComputeCheckBytes(BuildEraseCommand(table, ConstantTable.Get(20584) != 0).ToArray());
            var offsets = table.EraseOffsets;
            if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20588)])] == check[ConstantTable.Get(20592)])
            {
                if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20596)] + (uint)ConstantTable.Get(20600))] == check[ConstantTable.Get(20604)])
                {
                    return ConstantTable.Get(20608) != 0;
                }
            }
            return ConstantTable.Get(20612) != 0;
        }

        protected override bool IsCalibrated(TableInitializer table)
        {
            // Same comparison again, using the status command and StatusOffsets.
            byte[] check = ByteUtilities.ComputeCheckBytes(BuildStatusCommand(table, ConstantTable.Get(20616) != 0).ToArray());
            var offsets = table.StatusOffsets;
            if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20620)])] == check[ConstantTable.Get(20624)])
            {
                if (RawData[Convert.ToInt32(offsets[ConstantTable.Get(20628)] + (uint)ConstantTable.Get(20632))] == check[ConstantTable.Get(20636)])
                {
                    return ConstantTable.Get(20640) != 0;
                }
            }
            return ConstantTable.Get(20644) != 0;
        }

        protected override ERROR_CODES ValidateUserInfo(List<byte> data, ProductInfo info)
        {
            // User information is accepted unchanged; neither argument is read.
            return (ERROR_CODES)ConstantTable.Get(20648);
        }

        internal override ERROR_CODES ValidateRecordSource(TableInitializer table, ProductInfo info, DraveFenHandle handle)
        {
            // The alarm-reset command is sent only when the device's DAControl settings carry this
            // flag; otherwise the constant result is returned without touching the channel.
            if (((Enum)info.DAControl).HasFlag((DACONTROL_FLAGS)ConstantTable.Get(20652)))
            {
                List<byte> tmp = new List<byte> { (byte)ConstantTable.Get(20656) };
                return handle.Channel.WriteData(table.Values[ConstantTable.Get(20660)], tmp, (RecordKind)ConstantTable.Get(20664), (ushort)ConstantTable.Get(20668));
            }
            return (ERROR_CODES)ConstantTable.Get(20672);
        }
    }
}
