using System;
using System.Collections.Generic;

namespace Calibration {
    internal abstract partial class BranchInstruction : AbstractDeviceSession {
        /// <summary>
        /// Reads region offsets from RawData at the positions the initializer's tables give, then
        /// limits them to MaxBuffer. Each offset is read from RawData as it is, before any pending
        /// writes.
        /// </summary>
        internal virtual void
            ParseResponse(TableInitializer initializer) {
            DataOffsetA =
                ByteUtilities.BytesToUInt32(SliceBuffer(
                                                initializer.OffsetTableA[ConstantTable.Get(62108)],
                                                initializer.OffsetTableA[ConstantTable.Get(62112)],
                                                RawData)
                   );

            // A zero offset is replaced from two calibration bytes only for one firmware version
            // above a given revision; otherwise it stays zero.
            if (DataOffsetA == 0) {
                if (FirmwareVersion == ConstantTable.Get(62116)) {
                    if (RevisionMajor > ConstantTable.Get(62120)) {
                        // Combines two calibration bytes by shifting the first and adding the
                        // second; the cast to ushort keeps only the low 16 bits of the sum.
                        DataOffsetA =
                            (ushort) ((((int) CalibrationBytes[ConstantTable.Get(62124)]) <<
                                       ConstantTable.Get(62128)) + CalibrationBytes[ConstantTable.Get(62132)]);
                    }
                }
            }

            AuxiliaryOffset =
                ByteUtilities.BytesToUInt32(SliceBuffer(
                                                initializer.AuxiliaryOffsetTable[ConstantTable.Get(62136)],
                                                initializer.AuxiliaryOffsetTable[ConstantTable.Get(62140)],
                                                RawData)
                   );

            DataOffsetC =
                ByteUtilities.BytesToUInt32(SliceBuffer(
                                                initializer.OffsetTableC[ConstantTable.Get(62144)],
                                                initializer.OffsetTableC[ConstantTable.Get(62148)],
                                                RawData)
                   );

            DataOffsetD =
                ByteUtilities.BytesToUInt32(SliceBuffer(
                                                initializer.OffsetTableD[ConstantTable.Get(62152)],
                                                initializer.OffsetTableD[ConstantTable.Get(62156)],
                                                RawData)
                   );

            DataOffsetE =
                ByteUtilities.BytesToUInt32(SliceBuffer(
                                                initializer.OffsetTableE[ConstantTable.Get(62160)],
                                                initializer.OffsetTableE[ConstantTable.Get(62164)],
                                                RawData)
                   );

            // The status flag check comes after the read, so the flag overrides whatever offset
            // the table gave.
            if (LTStatus.HasFlag((ModuleFlags) ConstantTable.Get(62168))) {
                DataOffsetE = (uint) ConstantTable.Get(62172);
            }

            // An out-of-range E offset is replaced by a fixed value, not clamped, whereas C below
            // is clamped to MaxBuffer.
            if (DataOffsetE > MaxBuffer) {
                DataOffsetE = (uint) ConstantTable.Get(62176);
            }

            if (DataOffsetC > MaxBuffer) {
                DataOffsetC = MaxBuffer;
            }
        }

        /// <summary>
        /// Copies RawData into the pending write copy only while that copy is empty, so earlier
        /// writes are never overwritten by a second copy. If RawData is empty, the copy stays empty
        /// and every later indexed write throws.
        /// </summary>
        internal void EnsureBufferFilled() {
            if (AccumulatedData.Count == 0) {
                AccumulatedData.AddRange(RawData);
            }
        }

        /// <summary>
        /// All write methods index AccumulatedData directly, so an index past its end throws rather
        /// than growing the list.
        /// </summary>
        internal void SetByte(uint index, byte value) {
            EnsureBufferFilled();
            AccumulatedData[System.Convert.ToInt32(index)] =
                value;
        }

        /// <summary>
        /// Writes are in place from index onward; if values runs past the end of the buffer, the
        /// bytes before that point are already written when the exception is thrown.
        /// </summary>
        internal void WriteBytes(uint index, byte[] values) {
            EnsureBufferFilled();
            for (int i = ConstantTable.Get(62180);
                 i < values.Length;
                 i += ConstantTable.Get(62184)) {
                AccumulatedData[System.Convert.ToInt32(index + i)] =
                    values[i];
            }
        }

        /// <summary>
        /// swap chooses which of the two converted bytes lands at index, so the same value can be
        /// stored in either byte order.
        /// </summary>
        internal void WriteUShort(uint index, ushort value,
                           bool
                               swap =
                                   false) {
            EnsureBufferFilled();
            var bytes =
                ByteUtilities.GetBytes(value, ConstantTable.Get(62188) != 0);
            if (swap) {
                AccumulatedData[System.Convert.ToInt32(index)] =
                    bytes[ConstantTable.Get(62192)];
                AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62196))] =
                    bytes[ConstantTable.Get(62200)];
                return;
            }
            AccumulatedData[System.Convert.ToInt32(index)] =
                bytes[ConstantTable.Get(62204)];
            AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62208))] =
                bytes[ConstantTable.Get(62212)];
        }

        /// <summary>
        /// As with WriteUShort, swap only reorders the four bytes; the bytes cover index through
        /// index+3, and all four must lie within the buffer.
        /// </summary>
        internal void WriteUInt(uint index, uint value,
                           bool
                               swap =
                                   false) {
            EnsureBufferFilled();
            var bytes =
                ByteUtilities.GetBytes(value, ConstantTable.Get(62216) != 0);
            if (swap) {
                AccumulatedData[System.Convert.ToInt32(index)] =
                    bytes[ConstantTable.Get(62220)];
                AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62224))] =
                    bytes[ConstantTable.Get(62228)];
                AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62232))] =
                    bytes[ConstantTable.Get(62236)];
                AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62240))] =
                    bytes[ConstantTable.Get(62244)];
                return;
            }
            AccumulatedData[System.Convert.ToInt32(index)] =
                bytes[ConstantTable.Get(62248)];
            AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62252))] =
                bytes[ConstantTable.Get(62256)];
            AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62260))] =
                bytes[ConstantTable.Get(62264)];
            AccumulatedData[System.Convert.ToInt32(index + ConstantTable.Get(62268))] =
                bytes[ConstantTable.Get(62272)];
        }
    }
}
