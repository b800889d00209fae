#define TRACE
using System;
using System.Collections.Generic;
using System.Management;
namespace Calibration
{
    abstract partial class BranchInstruction : AbstractDeviceSession
    {
        internal global::DraveFen.SDK.DraveFenIO.ERROR_CODES WriteDelta(global::Calibration.PortDriver port, global::Calibration.TableInitializer layout, bool rewriteHeader = true)
        {
            global::DraveFen.SDK.DraveFenIO.ERROR_CODES result = global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            bool trimming = false;
            bool headerRewritten = false;
            int trimIndex = 0;
            uint startAddress = 0;
            List<byte> chunk = new List<byte>();
            try
            {
                // An empty pending buffer writes nothing and reports SUCCESS.
                if (AccumulatedData.Count == 0)
                {
                    return result;
                }
                // The compare loops index both buffers in step, so they must be the same length.
                if (RawData.Count != AccumulatedData.Count)
                {
                    return global::DraveFen.SDK.DraveFenIO.ERROR_CODES.BUFFER_SIZE_MISMATCH;
                }
                if (FirmwareVersion == 10 || (FirmwareVersion == 11 || ByteUtilities.IsExtendedFirmware(FirmwareVersion) && port.FirmwareVersion == 11))
                {
                    // Firmware 10 uses the legacy end address. Firmware 11 replaces the end
                    // address with the sensor mask value.
                    uint endAddress = (uint)(FirmwareVersion == 10 ? layout.LegacyEndAddress : layout.EndAddress);
                    if (FirmwareVersion == 11)
                    {
                        endAddress = GetSensorMask(layout);
                    }
                    int firstDiff = 0;
                    if (FirmwareVersion == 10)
                    {
                        if (IsConnected())
                        {
                            if (RawData.Count > (long)layout.StatusAddresses[1])
                            {
                                if (RawData[(int)layout.StatusAddresses[0]] == 79)
                                {
                                    for (int index = 0; index < AccumulatedData.Count; index += 1)
                                    {
                                        if (AccumulatedData[index] != RawData[index] && firstDiff == 0)
                                        {
                                            firstDiff = index;
                                            break;
                                        }
                                    }
                                    // True only when the first differing byte lies at index 14
                                    // through 19 and rewriteHeader is set. Any other position, or
                                    // no difference, leaves the header alone.
                                    if ((firstDiff == 0 || firstDiff < 14 ? false : firstDiff < 20 ? true : false) & (rewriteHeader ? true : false))
                                    {
                                        short headerLength = 7;
                                        // Seven bytes starting at ClockAddresses[1] in the pending
                                        // buffer are written to device address 0.
                                        result = port.SendCommand(0, AccumulatedData.GetRange((int)layout.ClockAddresses[1], (int)headerLength));
                                        if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                                        {
                                            return result;
                                        }
                                        // This wait comes before the header is read back. The
                                        // check bytes are built from the device's copy, not the
                                        // pending one.
                                        System.Threading.Thread.Sleep(500);
                                        List<byte> readBack = port.ReadData(layout.ClockAddresses[1], (uint)headerLength, default(StepCode));
                                        List<byte> checkData = new List<byte>();
                                        checkData.AddRange(SliceBuffer(layout.ConfigAddresses[0], layout.ChecksumAddresses[4] - layout.ConfigAddresses[0], AccumulatedData));
                                        checkData.AddRange(SliceBuffer(layout.HeaderAddresses[2], 0, AccumulatedData));
                                        checkData.AddRange(readBack);
                                        // The check bytes cover the config range up to
                                        // ChecksumAddresses[4], a zero-length slice at
                                        // HeaderAddresses[2], and the bytes read back. They are
                                        // stored into the pending buffer, so the writes below send
                                        // them.
                                        WriteBytes(layout.ChecksumAddresses[3], ByteUtilities.ComputeCheckBytes(checkData.ToArray()));
                                        headerRewritten = true;
                                    }
                                }
                            }
                        }
                    }
                    firstDiff = 0;
                    for (int position = 0; position < AccumulatedData.Count; position += 1)
                    {
                        if (AccumulatedData[position] != RawData[position] && firstDiff == 0)
                        {
                            firstDiff = position;
                            break;
                        }
                    }
                    // A pending image identical to the last read gives INVALID_DATA, not SUCCESS.
                    if (firstDiff == 0)
                    {
                        return global::DraveFen.SDK.DraveFenIO.ERROR_CODES.INVALID_DATA;
                    }
                    // The low area is always written up to byte 254, starting no later than index
                    // 4. For example, firstDiff 10 becomes 4, so 251 bytes are written from
                    // address 4. A first difference at 255 or beyond skips this write.
                    if ((long)firstDiff < 255)
                    {
                        if (firstDiff > 4)
                        {
                            firstDiff = 4;
                        }
                        result = port.SendCommand((uint)firstDiff, AccumulatedData.GetRange(firstDiff, (int)(255 - (long)firstDiff)));
                        if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                        {
                            // On any failed write the pending image is discarded. The caller must
                            // rebuild it before trying again.
                            AccumulatedData.Clear();
                            return result;
                        }
                    }
                    bool userAreaWritten = false;
                    if (FirmwareVersion == 10)
                    {
                        if (IsConnected())
                        {
                            if (RawData.Count > (long)layout.StatusAddresses[1])
                            {
                                if (RawData[(int)layout.StatusAddresses[0]] == 78)
                                {
                                    // After a header rewrite the config block up to
                                    // ClockAddresses[1] is sent. Otherwise only the single byte at
                                    // StatusAddresses[2] is sent.
                                    if (headerRewritten)
                                    {
                                        result = port.SendCommand(layout.ConfigAddresses[1], AccumulatedData.GetRange((int)layout.ConfigAddresses[2], (int)((long)layout.ClockAddresses[1] - (int)layout.ConfigAddresses[2])));
                                        if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                                        {
                                            AccumulatedData.Clear();
                                            return result;
                                        }
                                    }
                                    else
                                    {
                                        result = port.SendCommand(layout.StatusAddresses[2], AccumulatedData.GetRange((int)layout.StatusAddresses[2], 1));
                                        if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                                        {
                                            AccumulatedData.Clear();
                                            return result;
                                        }
                                    }
                                    // The result of this write is checked after the next block,
                                    // together with the config-range write.
                                    result = port.SendCommand(layout.UserAddresses[0], AccumulatedData.GetRange((int)layout.UserAddresses[0], (int)(endAddress - layout.UserAddresses[0])));
                                    userAreaWritten = true;
                                }
                            }
                        }
                    }
                    // The config range is written separately only when the user area was not
                    // already written and the range is longer than 255 bytes. For example,
                    // ConfigAddresses[0] 64 and endAddress 400 give a 336-byte write.
                    if (!userAreaWritten && (long)(ulong)endAddress - (int)layout.ConfigAddresses[0] > 255)
                    {
                        result = port.SendCommand(layout.ConfigAddresses[0], AccumulatedData.GetRange((int)layout.ConfigAddresses[0], (int)((long)(ulong)endAddress - (int)layout.ConfigAddresses[0])));
                    }
                    if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        AccumulatedData.Clear();
                        return result;
                    }
                }
                else if (FirmwareVersion > 8 && FirmwareVersion < 11 || FirmwareVersion == 12)
                {
                    // lastChanged is set only for the second and later differences. A single
                    // changed byte is covered by copying firstChanged below.
                    int firstChanged = 0;
                    int lastChanged = 0;
                    for (int index = 0; index < AccumulatedData.Count; index += 1)
                    {
                        if (AccumulatedData[index] != RawData[index])
                        {
                            if (firstChanged == 0)
                            {
                                firstChanged = index;
                            }
                            else
                            {
                                lastChanged = index;
                            }
                        }
                    }
                    if (firstChanged == 0)
                    {
                        return global::DraveFen.SDK.DraveFenIO.ERROR_CODES.INVALID_DATA;
                    }
                    if (lastChanged == 0)
                    {
                        lastChanged = firstChanged;
                    }
                    // One contiguous write spans the first through the last changed byte,
                    // including the unchanged bytes between them.
                    result = port.SendCommand((uint)firstChanged, AccumulatedData.GetRange(firstChanged, lastChanged + 1 - firstChanged));
                    if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        AccumulatedData.Clear();
                        return result;
                    }
                }
                else if (FirmwareVersion == 8)
                {
                    for (int index = 0; index < AccumulatedData.Count; index += 1)
                    {
                        if (AccumulatedData[index] != RawData[index] || chunk.Count != 0)
                        {
                            if (chunk.Count == 0)
                            {
                                startAddress = System.Convert.ToUInt32(index);
                            }
                            chunk.Add(AccumulatedData[index]);
                            // A chunk is flushed at every 512-byte boundary and at the last byte.
                            // Trailing unchanged bytes are then trimmed off. For example, if the
                            // first change is at 100 and the last change below 512 is at 300,
                            // bytes 100 to 300 are written.
                            if ((long)(index + 1) % 512 == 0 || index == AccumulatedData.Count - 1)
                            {
                                trimming = true;
                                trimIndex = index;
                                while (trimming)
                                {
                                    // Walks back from the flush index, dropping unchanged bytes
                                    // until a changed one is found.
                                    if (AccumulatedData[trimIndex] == RawData[trimIndex])
                                    {
                                        chunk.RemoveAt(chunk.Count - 1);
                                        trimIndex -= 1;
                                    }
                                    else
                                    {
                                        trimming = false;
                                    }
                                }
                                result = port.SendCommand(startAddress, chunk);
                                chunk.Clear();
                            }
                            if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                            {
                                AccumulatedData.Clear();
                                return result;
                            }
                        }
                    }
                }
                else if (FirmwareVersion < 8 || ByteUtilities.IsExtendedFirmware(FirmwareVersion) && port.FirmwareVersion != 12)
                {
                    if (ByteUtilities.IsExtendedFirmware(FirmwareVersion))
                    {
                        if (port.FirmwareVersion != 12)
                        {
                            // This sets MaxTransmit on the instance, so the 128 limit persists for
                            // later calls as well.
                            MaxTransmit = 128;
                        }
                    }
                    for (int index = 0; index < AccumulatedData.Count; index += 1)
                    {
                        if (AccumulatedData[index] != RawData[index] || chunk.Count != 0)
                        {
                            if (chunk.Count == 0)
                            {
                                startAddress = System.Convert.ToUInt32(index);
                            }
                            chunk.Add(AccumulatedData[index]);
                            // Flush when any of these holds: a 6-byte boundary on firmware 4 or
                            // older, one byte short of MaxTransmit, the port's MaxDataBytes is
                            // reached, or the buffer ends.
                            if ((long)(index + 1) % 6 == 0 && FirmwareVersion <= 4 || (chunk.Count + 1 == MaxTransmit || (chunk.Count == port.MaxDataBytes || index == AccumulatedData.Count - 1)))
                            {
                                trimming = true;
                                trimIndex = index;
                                while (trimming)
                                {
                                    if (AccumulatedData[trimIndex] == RawData[trimIndex])
                                    {
                                        chunk.RemoveAt(chunk.Count - 1);
                                        trimIndex -= 1;
                                    }
                                    else
                                    {
                                        trimming = false;
                                    }
                                }
                                // Chunks of two bytes or fewer after trimming are not sent. result
                                // keeps its previous value for them.
                                if (chunk.Count > 2)
                                {
                                    result = port.SendCommand(startAddress, chunk);
                                }
                                chunk.Clear();
                            }
                            if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                            {
                                AccumulatedData.Clear();
                                return result;
                            }
                        }
                    }
                }
                else
                {
                    bool retried = false;
                    // Only the first byte of each 255-byte block is compared. A block whose first
                    // byte is unchanged is not written, even if later bytes differ.
                    for (int blockStart = 0; blockStart < AccumulatedData.Count; blockStart += byte.MaxValue)
                    {
                        if (AccumulatedData[blockStart] != RawData[blockStart])
                        {
                            int block = System.Convert.ToInt32(blockStart / 255);
                            // A block must be complete in the pending buffer. A partial final
                            // block clears the pending data and fails with INVALID_DATA.
                            if (AccumulatedData.Count < (block + 1) * 255)
                            {
                                result = global::DraveFen.SDK.DraveFenIO.ERROR_CODES.INVALID_DATA;
                                AccumulatedData.Clear();
                                return result;
                            }
                            // ReadSingle is issued for the block before its bytes are written, and
                            // again before the single retry.
                            ErrorCode = ReadSingle(port, EncodeYearOffset(block), layout.Values[0]);
                            for (int position = block * 255; position < (block + 1) * 255; position += 1)
                            {
                                if (chunk.Count == 0)
                                {
                                    startAddress = System.Convert.ToUInt32(position);
                                }
                                chunk.Add(AccumulatedData[System.Convert.ToInt32(position)]);
                                if (chunk.Count + 1 == MaxTransmit || (chunk.Count == port.MaxDataBytes || position == (block + 1) * 255 - 1))
                                {
                                    result = port.SendCommand(startAddress, chunk);
                                    chunk.Clear();
                                }
                                if (result != global::DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                                {
                                    if (!retried)
                                    {
                                        ErrorCode = ReadSingle(port, EncodeYearOffset(block), layout.Values[0]);
                                        chunk.Clear();
                                        position = block * 255;
                                        retried = true;
                                        continue;
                                    }
                                    // After the second failure the port's error details are kept
                                    // before the pending data is cleared.
                                    ErrorDetails = port.ErrorDetails;
                                    AccumulatedData.Clear();
                                    return result;
                                }
                                // The retry allowance resets after every successful position, so
                                // each failing write may be retried once.
                                retried = false;
                            }
                            blockStart = (block + 1) * 255;
                        }
                    }
                }
                // Buffers are refreshed only after every write has succeeded. Early returns skip
                // this step.
                RefreshBuffers();
            }
            catch (System.Exception ex)
            {
                // Exceptions are only traced. The method then returns whatever result held when
                // the exception occurred.
                System.Diagnostics.Trace.WriteLine(StringJoiner4.Join(StringTable.Get(10929), System.DateTime.Now.ToString(), StringTable.Get(473), ex.ToString()));
            }
            return result;
        }
    }
}
