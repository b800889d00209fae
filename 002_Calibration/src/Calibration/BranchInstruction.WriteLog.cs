/*
 * WriteLog uploads a memory structure's history bytes to a device and updates the matching header
 * fields. It authenticates first. It then either updates the header alone (when there are no
 * bytes) or pads, caps and chunks the bytes and writes them page by page to the top of device
 * memory. After that it computes check bytes, writes the parameters through WriteDelta and, only
 * on success, keeps a DeepCopy of the structure in SecondaryMemory or PrimaryMemory.
 * ConvertSensorUnits rescales the six threshold values of each sensor to new units, and
 * OnLogOpened is an empty overridable hook.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DraveFen.SDK.DraveFenIO;
using FTD2XX_NET;
using System.Management;
using System.Windows.Forms;
using System.Diagnostics;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        #region Prepare data methods

        /// <summary>
        /// Prepares data to write to the device memory.
        /// </summary>
        /// <param name="device">Port driver used to write the memory</param>
        /// <param name="structDevice">Device address tables</param>
        /// <param name="structmemory">Memory structure</param>
        /// <param name="throwWrapping">true for a wrapping memory</param>
        /// <returns>Result of the operation</returns>
        internal ERROR_CODES WriteLog(PortDriver device, TableInitializer structDevice, ref SDKMemory structmemory, bool throwWrapping = false)
        {
            // Any exception below is traced and turned into an error code stored in ErrorCode
            // instead of propagating, so callers only ever see the returned code.
            try
            {
                byte[] byData;
                int countMemory = ConstantTable.GetInt32(63168);

                // Check firmware
                if (FirmwareVersion == ConstantTable.GetInt32(63172))
                {
                    // Check format
                    if (FormatVersion < ConstantTable.GetInt32(63176))
                    {
                        // When the firmware matches one table value and the format version is
                        // below another, the method returns a table error before authenticating,
                        // so nothing reaches the device.
                        return (ERROR_CODES)ConstantTable.GetInt32(63180);
                    }
                }

                // Authentication must succeed before any device write; its failure code is
                // returned unchanged.
                ERROR_CODES result = Authenticate(device, structDevice, ConstantTable.GetInt32(63184) != 0);
                if (result != ERROR_CODES.SUCCESS)
                    return result;

                // idx is read from the RawData slice bounded by two byMemoryIndex entries and
                // truncated to 16 bits; the header values written below are derived from it.
                ushort idx = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(structDevice.byMemoryIndex[ConstantTable.GetInt32(63188)], structDevice.byMemoryIndex[ConstantTable.GetInt32(63192)], RawData));

                // No history to write. Write a header in the memory.
                if (structmemory.ByteData.Count == 0)
                {
                    // With no history bytes only header fields change, but in the wrapping case
                    // existing primary data is first rewritten to the device.
                    if (throwWrapping)
                    {
                        // The value is idx minus a RawData count times a table constant
                        // integer-divided by LogSize; e.g. idx 500, count 2 and quotient 4 give
                        // 500 - 8 = 492.
                        byte[] byTs = ByteUtilities.ToBytes(
                            idx
                            - RawData[Convert.ToInt32(structDevice.byMemory2[ConstantTable.GetInt32(63196)])]
                            * ((uint)ConstantTable.GetInt32(63200) / LogSize), ConstantTable.GetInt32(63204) != 0);
                        if (PrimaryMemory.MemoryAllocated)
                        {
                            // Subtracting the primary block bytes from MemorySize places that data
                            // directly below MemorySize; e.g. 4096 - 2 * 256 = 3584.
                            uint szMemory = MemorySize - PrimaryMemory.BlockCount * (uint)ConstantTable.GetInt32(63208);
                            // A failed write is returned before any header field is touched.
                            ErrorCode = device.WriteData(szMemory, PrimaryMemory.ByteData, (RecordKind)ConstantTable.GetInt32(63212), (ushort)ConstantTable.GetInt32(63216));

                            if (ErrorCode != ERROR_CODES.SUCCESS)
                                return ErrorCode;
                        }

                        // Wrapping stores the value at a byMemory offset and a fixed byte into
                        // byMemory1; the other branch does the same with byMemory1 and byMemory2
                        // swapped.
                        WriteBytes(structDevice.byMemory[ConstantTable.GetInt32(63220)], byTs);
                        SetByte(structDevice.byMemory1[ConstantTable.GetInt32(63224)], (byte)ConstantTable.GetInt32(63228));
                    }
                    else
                    {
                        byte[] byTs = ByteUtilities.ToBytes(
                            idx
                            - RawData[Convert.ToInt32(structDevice.byMemory1[ConstantTable.GetInt32(63232)])]
                            * ((uint)ConstantTable.GetInt32(63236) / LogSize), ConstantTable.GetInt32(63240) != 0);
                        WriteBytes(structDevice.byMemory[ConstantTable.GetInt32(63244)], byTs);
                        SetByte(structDevice.byMemory2[ConstantTable.GetInt32(63248)], (byte)ConstantTable.GetInt32(63252));
                    }
                }
                else // History write needs to append the header
                {
                    structmemory.MemoryAllocated = ConstantTable.GetInt32(63256) != 0;

                    // Update size to write
                    if (structmemory.ByteData.Count % ConstantTable.GetInt32(63260) == 0)
                    {
                        // When the byte count divides evenly, BlockCount is the plain quotient.
                        structmemory.BlockCount = Convert.ToUInt32(structmemory.ByteData.Count / ConstantTable.GetInt32(63264));
                    }
                    else
                    {
                        // Otherwise BlockCount is the quotient plus a table constant, and fill
                        // bytes are appended until the count reaches BlockCount times the block
                        // constant; with divisor 256, increment 1 and step 1, 300 bytes give 2
                        // blocks and are padded to 512.
                        structmemory.BlockCount = Convert.ToUInt32(structmemory.ByteData.Count / ConstantTable.GetInt32(63268)) + (uint)ConstantTable.GetInt32(63272);
                        int j = Convert.ToInt32(structmemory.BlockCount * (uint)ConstantTable.GetInt32(63276));
                        countMemory = structmemory.ByteData.Count;
                        for (; countMemory < j; countMemory += ConstantTable.GetInt32(63284))
                        {
                            structmemory.ByteData.Add((byte)ConstantTable.GetInt32(63280));
                        }
                    }

                    // BlockCount has a table ceiling; above it the count is clamped and ByteData
                    // is cut to that many blocks, taken from a table start offset.
                    if (structmemory.BlockCount > (uint)ConstantTable.GetInt32(63288))
                    {
                        structmemory.BlockCount = (uint)ConstantTable.GetInt32(63292);
                        structmemory.ByteData = structmemory.ByteData.GetRange(ConstantTable.GetInt32(63296), Convert.ToInt32(structmemory.BlockCount * (uint)ConstantTable.GetInt32(63300)));
                    }

                    // byteData is the contiguous image to upload: wrapping puts primary data
                    // before this structure, otherwise this structure comes before secondary data.
                    List<byte> byteData = new List<byte>();
                    uint szMemory;

                    // Check if first blocks were allocated
                    if (throwWrapping)
                    {
                        if (PrimaryMemory.MemoryAllocated)
                        {
                            byteData.AddRange(PrimaryMemory.ByteData);
                        }
                        byteData.AddRange(structmemory.ByteData);
                        // The start address is MemorySize minus both parts' block bytes, so the
                        // combined image ends at MemorySize.
                        szMemory = MemorySize - PrimaryMemory.BlockCount * (uint)ConstantTable.GetInt32(63304) - structmemory.BlockCount * (uint)ConstantTable.GetInt32(63308);
                    }
                    else
                    {
                        byteData.AddRange(structmemory.ByteData);
                        if (SecondaryMemory.MemoryAllocated)
                        {
                            byteData.AddRange(SecondaryMemory.ByteData);
                        }
                        // This is the same arithmetic as the wrapping case, using
                        // SecondaryMemory's block count.
                        szMemory = MemorySize - SecondaryMemory.BlockCount * (uint)ConstantTable.GetInt32(63312) - structmemory.BlockCount * (uint)ConstantTable.GetInt32(63316);
                    }

                    // Calculate the maximum memory size that can be sent to the parameters
                    Int32 maxMemory = Math.Min(MaxTransmit - ConstantTable.GetInt32(63320), device.MaxDataBytes);

                    // Send to device memory as many packets as necessary to upload all
                    // meta blocks.
                    uint szBlock = (uint)ConstantTable.GetInt32(63324);
                    int nStart = ConstantTable.GetInt32(63328);
                    // nInc is the offset into byteData already sent; the loop runs until every
                    // byte is uploaded.
                    int nInc = ConstantTable.GetInt32(63332);
                    List<byte> todevice = new List<byte>();
                    result = (ERROR_CODES)ConstantTable.GetInt32(63336);

                    szBlock = szMemory;
                    while (nInc < byteData.Count)
                    {
                        todevice.Clear();
                        // Each chunk is at most maxMemory bytes, and less for the final remainder.
                        nStart = Math.Min(maxMemory, byteData.Count - nInc);

                        uint nFirstBlock = szBlock / (uint)ConstantTable.GetInt32(63340);
                        // nLastBlock is the page index of the chunk's end address, and
                        // nLastPageMemory is the end's offset within that page.
                        uint nLastBlock = (szBlock + (uint)nStart) / (uint)ConstantTable.GetInt32(63344);
                        uint nLastPageMemory = (uint)((szBlock + (long)nStart) % ConstantTable.GetInt32(63348));

                        // Check if the block to write is within one page
                        if (szBlock / (uint)ConstantTable.GetInt32(63352) != (szBlock + (long)nStart) / ConstantTable.GetInt32(63356) && nLastPageMemory != 0)
                        {
                            // A chunk that crosses a page boundary without ending exactly on one
                            // is shortened to stop at nLastBlock's page start; with 256-byte
                            // pages, szBlock 200 and nStart 100 end at 300, so nStart becomes 256
                            // - 200 = 56.
                            nStart = (int)(nLastBlock * (uint)ConstantTable.GetInt32(63360) - szBlock);
                        }

                        todevice.AddRange(byteData.GetRange(nInc, nStart));

                        // Send data
                        result = device.WriteData(szBlock, todevice, (RecordKind)ConstantTable.GetInt32(63364), (ushort)ConstantTable.GetInt32(63368));
                        // On failure the chunks already sent stay on the device and no header or
                        // snapshot is updated.
                        if (result != ERROR_CODES.SUCCESS)
                            return result;

                        // The byteData offset and the device address advance by the same amount so
                        // they stay in step.
                        nInc += nStart;

                        // Calculate next address
                        szBlock += (uint)nStart;
                    }

                    if (throwWrapping)
                    {
                        // BlockCount is stored as a single byte.
                        SetByte(structDevice.byMemory1[ConstantTable.GetInt32(63372)], (byte)structmemory.BlockCount);
                    }
                    else
                    {
                        SetByte(structDevice.byMemory2[ConstantTable.GetInt32(63376)], (byte)structmemory.BlockCount);
                    } // else

                    if (!PrimaryMemory.MemoryAllocated)
                    {
                        if (!SecondaryMemory.MemoryAllocated)
                        { // if there is no last data in the memory. start from the first page
                            // Only when neither memory slot holds data and the byte count exceeds
                            // a table value is idx reloaded from a byMemory slice and written into
                            // byMemoryIndex.
                            if (structmemory.ByteData.Count > ConstantTable.GetInt32(63380))
                            {
                                idx = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(structDevice.byMemory[ConstantTable.GetInt32(63384)], structDevice.byMemory[ConstantTable.GetInt32(63388)], RawData));
                                WriteUShort(structDevice.byMemoryIndex[ConstantTable.GetInt32(63392)], idx, ConstantTable.GetInt32(63396) != 0);
                            }
                        }
                    }

                    // The header value is idx, possibly reloaded above, minus the sum of two
                    // AccumulatedData counts times the same constant-over-LogSize factor.
                    byte[] byMemory2 = ByteUtilities.ToBytes(idx - (uint)((AccumulatedData[Convert.ToInt32(structDevice.byMemory2[ConstantTable.GetInt32(63400)])]
                        + AccumulatedData[Convert.ToInt32(structDevice.byMemory1[ConstantTable.GetInt32(63404)])])
                        * (long)((uint)ConstantTable.GetInt32(63408) / LogSize)), ConstantTable.GetInt32(63412) != 0);

                    WriteBytes(structDevice.byMemory[ConstantTable.GetInt32(63416)], byMemory2);

                    // usLastIndex is v - (v * LogSize / constant + constant2), truncated to 16
                    // bits; e.g. v 1000, LogSize 16, divisor 256 and addend 1 give 1000 - 63 =
                    // 937.
                    UInt16 usLastIndex = (UInt16)((int)ByteUtilities.BytesToUInt32(byMemory2)
                             - ((int)Convert.ToUInt32(ByteUtilities.BytesToUInt32(byMemory2) *
                                       LogSize
                                     / (uint)ConstantTable.GetInt32(63420)) + ConstantTable.GetInt32(63424)));

                    // Update other parameters
                    if (ByteUtilities.BytesToUInt32(SliceBuffer(structDevice.byTimestamp[ConstantTable.GetInt32(63428)], structDevice.byTimestamp[ConstantTable.GetInt32(63432)], RawData)) > usLastIndex)
                    {
                        // The stored timestamp index is only lowered to usLastIndex, never raised.
                        WriteBytes(structDevice.byTimestamp[ConstantTable.GetInt32(63436)], ByteUtilities.ToBytes(usLastIndex, ConstantTable.GetInt32(63440) != 0));
                    }
                }

                // Prepare parameters to write
                byData = ByteUtilities.ComputeCheckBytes(ParseResponse(structDevice, ConstantTable.GetInt32(63444) != 0, ByteListHolder.Current).ToArray());

                if (structDevice.byStateSetting[ConstantTable.GetInt32(63448)] != 0)
                {
                    // Two check bytes combine into one ushort, the first shifted left; with a
                    // shift of 8, bytes 0x12 and 0x34 give 0x1234.
                    WriteUShort(structDevice.byStateSetting[ConstantTable.GetInt32(63452)], (UInt16)((byData[ConstantTable.GetInt32(63456)] << ConstantTable.GetInt32(63460)) + byData[ConstantTable.GetInt32(63464)]), ConstantTable.GetInt32(63468) != 0);
                }

                // Write parameters to device
                ErrorCode = WriteDelta(device, structDevice, ConstantTable.GetInt32(63472) != 0);
                // The snapshot is kept only when WriteDelta succeeds, so a failed parameter write
                // leaves both memory slots unchanged.
                if (ErrorCode == ERROR_CODES.SUCCESS)
                {
                    if (throwWrapping)
                    {
                        // The wrapping case saves into SecondaryMemory, the opposite slot from the
                        // one it placed first in byteData, using structmemory after padding or
                        // trimming.
                        SecondaryMemory = ByteUtilities.DeepCopy<SDKMemory>(structmemory);
                    }
                    else
                    {
                        // The non-wrapping case saves into PrimaryMemory.
                        PrimaryMemory =
                            ByteUtilities.DeepCopy<SDKMemory>(structmemory);
                    } // else
                } // if 
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
                // Device writes made before the exception are not undone.
                ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(63476);
            }

            // The result comes from ErrorCode, which holds the last device write, WriteDelta
            // result or exception code.
            return ErrorCode;
        }
        #endregion

        /// <summary>
        /// The base implementation does nothing and nothing in this file calls it; derived classes
        /// may override it.
        /// </summary>
        protected virtual void OnLogOpened(TableInitializer structDevice, ProductInfo openDeviceProduct, DraveFenHandle openDraveFenDeviceHandle)
        {
        }
        #region Set/Apply user units methods
        /// <summary>
        /// Re-calculates the sensor alert, limit and rated values to the given units.
        /// </summary>
        protected void ConvertSensorUnits(ref ProductInfo Product, SENSOR_SCALE setUnits, SENSOR_SCALE oldUnits)
        {

            // Each sensor whose unit differs from a table value gets setUnits and six converted
            // thresholds; sensors with that unit are left untouched.
            foreach (ProductSensor sensor in Product.Sensors)
            {
                if ((int)sensor.MeasurementUnits != ConstantTable.GetInt32(63480))
                {
                    // The unit is overwritten first, so the conversions take oldUnits from the
                    // parameter rather than from the sensor's previous unit.
                    sensor.MeasurementUnits = setUnits;
                    // Update alert values 
                    sensor.LowerAlert = ScaleConversion.ConvertScale(sensor.LowerAlert, oldUnits, setUnits, (short)ConstantTable.GetInt32(63484));
                    // Each threshold is converted independently with its own short table argument,
                    // so the six calls can be reordered without changing results.
                    sensor.LowerLimit = ScaleConversion.ConvertScale(sensor.LowerLimit, oldUnits, setUnits, (short)ConstantTable.GetInt32(63488));
                    sensor.LowerRated = ScaleConversion.ConvertScale(sensor.LowerRated, oldUnits, setUnits, (short)ConstantTable.GetInt32(63492));
                    sensor.UpperAlert = ScaleConversion.ConvertScale(sensor.UpperAlert, oldUnits, setUnits, (short)ConstantTable.GetInt32(63496));
                    sensor.UpperLimit = ScaleConversion.ConvertScale(sensor.UpperLimit, oldUnits, setUnits, (short)ConstantTable.GetInt32(63500));
                    sensor.UpperRated = ScaleConversion.ConvertScale(sensor.UpperRated, oldUnits, setUnits, (short)ConstantTable.GetInt32(63504));
                }
            }
        }
        #endregion
    }
}
