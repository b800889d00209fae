using System.Collections.Generic;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Moves everything accumulated into RawData, replacing its previous contents, then empties
        /// the accumulator so the next pass starts from nothing.
        /// </summary>
        internal void RefreshBuffers()
        {
            this.RawData.Clear();
            this.RawData.AddRange(this.AccumulatedData);
            this.AccumulatedData.Clear();
            // The memory source is reset together with the buffers.
            this.MemorySource = (SampleState)ConstantTable.Get(65284);
        }
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES ReadSingle(PortDriver driver, byte value, uint address)
        {
            // This starting code is always replaced by the driver call's result.
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(65288);
            result = driver.WriteRegister(address, value, (ushort)ConstantTable.Get(65292));
            return result;
        }
        internal DraveFen.SDK.DraveFenIO.ERROR_CODES ReadBlock(PortDriver driver, List<byte> data, uint address)
        {
            DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.Get(65296);
            // Hands the caller's list and address to the driver and returns the driver's error
            // code unchanged.
            result = driver.WriteData(address, data, (RecordKind)ConstantTable.Get(65300), (ushort)ConstantTable.Get(65304));
            return result;
        }
    }
}
