/*
 * Sends a product's memory image and, optionally, its register bytes to a device over a handle's
 * channel. Transfer rejects images larger than MemorySize, authenticates, and then fills RawData
 * by one of three firmware-dependent routes. It then waits for the handle to unlock, appends the
 * image to AccumulatedData and writes the delta. ErrorCode is shared state: the size check and
 * failed register writes set it, and Transfer returns it.
 */
namespace Calibration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using DraveFen.SDK.DraveFenIO;

    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Virtual hook whose default body is empty, so a derived session need only override it
        /// when it has work to do.
        /// </summary>
        protected virtual void OnBeforeTransfer(TableInitializer session, ProductInfo product, DraveFenHandle handle)
        {
        }

        internal ERROR_CODES Transfer(TableInitializer session, RawProduct product, DraveFenHandle handle, bool writeRegisters)
        {
            // The size check runs before Authenticate, so an oversized image fails without any
            // device traffic.
            if (product.Memory.Data.Count > MemorySize)
            {
                ErrorCode = (ERROR_CODES)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63040);
                return ErrorCode;
            }
            // A failed authentication result is returned directly and is not copied into
            // ErrorCode.
            ERROR_CODES authResult = Authenticate(handle.Channel, session, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63044) != 0);
            if (authResult != ERROR_CODES.SUCCESS)
                return authResult;
            RawData.Clear();
            // This test reads the channel's firmware version, while the next branch tests this
            // session's own FirmwareVersion property.
            if (handle.Channel.FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63048))
            {
                // The read length is the image size capped at a table limit, and RawData is
                // presized to that length.
                uint num = (uint)product.Memory.Data.Count;
                if (num > (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63052))
                {
                    num = (uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63056);
                }
                RawData = new List<byte>((int)num);
                RawData.AddRange(handle.Channel.ReadData((uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63060), num, (StepCode)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63064), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63068), (ushort)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63072)));
            }
            else if (FirmwareVersion > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63076) && FirmwareVersion < ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63080))
            {
                // Both bounds of this firmware range are exclusive.
                RawData = BuildRequestPacket(handle.Channel, product.Memory.Data.Count, session);
            }
            else
            {
                RawData = handle.Channel.QueryResponse((uint)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63084), (ushort)product.Memory.Data.Count, handle, (ushort)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63088), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63092), (INTERFACE_SPEED)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63096), ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63100) != 0);
            }
            // Polls with a sleep and no timeout, so the call blocks for as long as the handle
            // stays locked.
            while (handle.Locked)
            {
                Thread.Sleep(ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63104));
            }
            // AccumulatedData is not cleared here, so it grows across successive transfers.
            AccumulatedData.AddRange(product.Memory.Data);
            // For one firmware version, once the list exceeds a limit, RemoveRange drops Count
            // minus that limit entries from a table index.
            if (handle.Channel.FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63108) && AccumulatedData.Count > ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63112))
            {
                AccumulatedData.RemoveRange(ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63116), AccumulatedData.Count - ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63120));
            }
            // The delta write runs whether or not writeRegisters is set.
            ERROR_CODES ae = WriteDelta(handle.Channel, session, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63124) != 0);
            if (writeRegisters)
            {
                // An inclusive version range plus two single versions take the packet-builder
                // route, which gets null rather than the product's register bytes.
                if ((FirmwareVersion >= ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63128) && FirmwareVersion <= ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63132)) || FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63136) || FirmwareVersion == ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63140))
                {
                    ERROR_CODES registerResult = BuildRegisterPacket(session, null, handle, ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63144) != 0);
                }
                else
                {
                    WriteRegisters(handle.Channel, session, product.Registers.Data);
                }
            }
            // Returns the stored error code, which a failed register write has set, but not the
            // result of the delta write; a failed authentication has returned above.
            return ErrorCode;
        }

        /// <summary>
        /// Slices the register bytes at offsets taken from the session's tables and sends the slice
        /// through ReadBlock.
        /// </summary>
        internal virtual void WriteRegisters(PortDriver driver, TableInitializer session, List<byte> registers)
        {
            List<byte> list = new List<byte>();
            list.AddRange(SliceBuffer(session.cc2f6a46df7617cd1a425ce3d981a6913[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63148)], session.cd1cf5bb2f84c8b09fb23b68dfc6e9425[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63152)] + session.cd1cf5bb2f84c8b09fb23b68dfc6e9425[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63156)] - session.cc2f6a46df7617cd1a425ce3d981a6913[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63160)], registers));
            ERROR_CODES result = ReadBlock(driver, list, session.cc2f6a46df7617cd1a425ce3d981a6913[ConstantTable.c30bce0c660cb29ceabedb3204b596a09(63164)]);
            // Only a failure updates ErrorCode, so a success never clears an earlier error.
            if (result != ERROR_CODES.SUCCESS) ErrorCode = result;
        }
    }
}
