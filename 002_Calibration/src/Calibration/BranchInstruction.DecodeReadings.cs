using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Text;

namespace Calibration
{
    abstract partial class BranchInstruction : AbstractDeviceSession
    {
        // this function handles extracting sensor readings
        internal virtual DraveFen.SDK.DraveFenIO.ERROR_CODES DecodeReadings(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, PortDriver driver, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
        {
            ParseResponse(session);  // reset structure containing ProductInfo
            productInfo.Readings.Clear();  // clear prior readings

            // Parse Header
            bool headerValid = IsReadingDue(session, productInfo);

            bool scanComplete = false;  // flag indicates that all reading have been found if true
            bool endOfData = false;  // flag indicates that no more readings structures are valid

            var result = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;  // default return value

            // Each slot's byte offset is dataStart + position * readingSize. readingSize must not
            // be zero, because it divides 5120 below.
            uint dataStart = session.LayoutValues[36]; // pointer to reading data
            uint readingSize = session.LayoutValues[37]; // reading size

            uint count = 1;
            uint readingsPerBlock = Convert.ToUInt32(5120 / readingSize);  // # of readings per bulk transfer
            uint endPosition = headerValid ? DataOffsetC : DataOffsetA;

            uint startPosition = Convert.ToUInt32(headerValid ? ConstantTable.GetValue(57448) : ConstantTable.GetValue(57444));
            uint position = startPosition;
            uint nextPosition = 0;
            var attributes = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)ConstantTable.GetValue(57460);  // user flags

            List<byte> headerBytes = BuildCheckBytes(session);
            var readings = new List<DraveFen.SDK.DraveFenIO.SensorReading>();

            // The two bytes come from index 0 and index 8, not from two adjacent bytes. Both must
            // be 0xFF for the result to be true.
            bool stoppedByButton = (ushort)((headerBytes[0] << 8) + headerBytes[8]) == 0xFFFF;   // was stop button used (to end recording)
            var blockValid = new List<bool>();

            DraveFen.SDK.DraveFenIO.SENSOR_SCALE storedScale, displayScale;

            try
            {  // Create user flags and defaults for other things.
                if (DeviceID != DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DEVICE_LT30S)
                {
                    if (!SupportsExtendedStatus())
                    {
                        // The end flag comes from a configuration address: bit 3 means the
                        // recording ended by filters, otherwise it ended by the button. The LT30S
                        // uses status bits 2 and 1 instead.
                        byte endFlags = RawData[Convert.ToInt32(session.ConfigAddresses[7])];
                        attributes = ((endFlags & 0x08) > 0x00 ? DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_FILTERS : DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON);
                    }
                }
                else
                {
                    byte endFlags = RawData[Convert.ToInt32(session.StatusAddresses[134])];
                    attributes = ((endFlags & 0x04) > 0x00 ? DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_FILTERS : DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON);
                    byte startFlags = RawData[Convert.ToInt32(session.StatusAddresses[135])];
                    attributes = attributes | ((startFlags & 0x02) > 0x00 ? DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START : 0);
                }

                // if this readings structure is the normal format, and there was a valid velocity reading, update flag
                if (!SupportsExtendedStatus() && attributes != 0)
                {
                    DraveFen.SDK.DraveFenIO.ProductInfo flagsInfo = productInfo;
                    flagsInfo.ReadingsFlag = flagsInfo.ReadingsFlag | DraveFen.SDK.DraveFenIO.READING_FLAGS.HAS_VELOCITY_READINGS;
                }

                // by default, the sensor scale in the structure and external are same...
                storedScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE;
                displayScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE;

                // Firmware 8 with a format below 8 takes the stored scale from a data flag. A
                // display unit other than Celsius, Fahrenheit or native falls back to the stored
                // scale here, but to native in the other branch.
                if (FirmwareVersion == 8u && FormatVersion < 8)
                {
                    storedScale = (DataFlags.HasFlag((DraveFen.SDK.DraveFenIO.DATA_FLAGS)ConstantTable.GetValue(57568)) ? DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE : DraveFen.SDK.DraveFenIO.SENSOR_SCALE.Scale_External);
                    // If the reading scale is in external mode, then use the measurement unit specified (probably Celcius or Farenheit, but might be native).
                    displayScale = productInfo.Sensors[0].MeasurementUnits;
                    if (displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS && displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT && displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE)
                        displayScale = storedScale;
                }
                else
                {
                    displayScale = productInfo.Sensors[0].MeasurementUnits;
                    if (displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS && displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT && displayScale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE)
                        displayScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE;
                    if (FirmwareVersion == 8u)
                        storedScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.INTERNAL_SCALE;
                    else
                        storedScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.Scale_External;
                }

                // If 0,0 is specified, calculate something from the top..
                if (DataOffsetE == 0u && DataOffsetA == 0u)
                    if (!IsReadingDue(session, productInfo))
                        return DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;

                // When memory is full and overwriting in a loop, the end offset is replaced by a
                // table value before the scan starts.
                if (LTStatus.HasFlag(ModuleFlags.MemoryFull) && LTStatus.HasFlag(ModuleFlags.LoopOverwrite))
                    DataOffsetE = (uint)ConstantTable.GetValue(57640);

                while (position < (startPosition + endPosition) && !endOfData)
                {
                    var blockAttributes = attributes;

                    // In some cases, the recording was not stopped on a particular boundary, so we strip the rest from the returned data.
                    if (position % readingsPerBlock == 0 && position > 0 && position != DataOffsetE)
                    {
                        // The position moves by only one slot, so the loop always makes progress.
                        position += 1;     // last one was full- this is just to prevent infinite loop
                        continue;
                    }

                    // parse readings from this reading block
                    count = (((position + readingsPerBlock) / readingsPerBlock) * readingsPerBlock) - position;  // end of page
                    // Stop at the logical end of our structure- either the max that can be contained in this structure, or a terminating reading in another reading structure.
                    if (position == DataOffsetA && count == 1 && position == DataOffsetE - 1 && !LTStatus.HasFlag(ModuleFlags.StoppedByButton))
                    {
                        position += 1;   // just to prevent infinite loop
                        continue;
                    }

                    // The mask equals a modulo only when readingsPerBlock is a power of two.
                    // Example: with 128 per block, DataOffsetA = 200 gives 200 & 127 = 72, so the
                    // scan jumps by count to the next boundary.
                    if (position == DataOffsetA && (position & (readingsPerBlock - 1)) > 0 && position != DataOffsetE)
                    {
                        position += count;  // start at a different position if we had a start time and it is not a nice boundary like 128.  This works for the
                        // first case only (real start time) in that start positions can be 0,8 or 32 within the first block.
                        continue;
                    }

                    // The block is trimmed so that it stops before DataOffsetA. When recording was
                    // neither stopped nor overwriting, and the start is not on a block boundary,
                    // one more reading is dropped.
                    if (position < DataOffsetA && position + count >= DataOffsetA)
                    {
                        count = DataOffsetA - position;
                        bool stopped = LTStatus.HasFlag(ModuleFlags.StoppedByButton);
                        bool overwrite = LTStatus.HasFlag(ModuleFlags.LoopOverwrite);
                        if (!(stopped || overwrite) && count > 1 && DataOffsetA % readingsPerBlock != 0)
                            count -= 1;
                        else
                        {
                            bool preStart = LTStatus.HasFlag(ModuleFlags.PreStartLogging);
                            bool preStartWrapped = LTStatus.HasFlag(ModuleFlags.PreStartWrapped);
                            // When the start is exactly on a boundary and the block is one short
                            // of full, the slot just before the start is also dropped, unless
                            // pre-start logging filled it.
                            if (!(preStart || preStartWrapped) && position + count == DataOffsetA && DataOffsetA % readingsPerBlock == 0 && count == readingsPerBlock - 1)
                                count -= 1;
                        }
                    }
                    // The block stops one slot before DataOffsetE, so the reading at the end
                    // offset is not taken into the block.
                    if (position < DataOffsetE && position + count >= DataOffsetE)
                        count = DataOffsetE - position - 1;
                    // No block may run past DataOffsetC. If position is already beyond it, count
                    // becomes zero and the zero-count step below moves the scan on.
                    if (position + count > DataOffsetC)
                    {
                        if (position > DataOffsetC)
                            count = 0;
                        else
                            count = DataOffsetC - position;
                    }

                    if (count == 0)
                    {
                        position += 1;     // last one was full- this is just to prevent infinite loop
                        continue;
                    }

                    // READ SENSOR READING/DEVICE TICK/SENSOR GLITCH FIELDS.
                    int blockStart = Convert.ToInt32(position * readingSize + dataStart);
                    // When the block would run past the end of RawData, it is cut down to the
                    // whole readings that fit, with one byte held back. The scan then ends after
                    // this block. Example: 100 bytes left with 16-byte readings gives (99 / 16) =
                    // 6.
                    if (blockStart + Convert.ToInt32(count * readingSize) > RawData.Count)
                    {
                        endOfData = true;
                        int remaining = Convert.ToInt32(RawData.Count - (position * readingSize + dataStart));
                        if (remaining <= 0) break;
                        count = Convert.ToUInt32((remaining - 1) / (long)readingSize);
                    }

                    List<byte> blockBytes = RawData.GetRange(blockStart, Convert.ToInt32(count * readingSize)); // get block of readings
                    var blockReadings = new List<DraveFen.SDK.DraveFenIO.SensorReading>();
                    for (int readingIndex = 0; readingIndex < count; readingIndex += 1)
                    {
                        uint address = Convert.ToUInt32(position * readingSize + dataStart + (readingIndex * readingSize));
                        blockReadings.Add(DecodeReading(address, blockAttributes, ref productInfo, 0));
                    }
                    var nextBytes = new List<byte>();    // next block, which we will hook onto this block of readings.

                    nextPosition = position + count;  // reading position

                    // The next position must not land on DataOffsetE, so it is pulled back one
                    // slot.
                    if (nextPosition == DataOffsetE)    // sanity check
                        nextPosition -= 1;

                    bool restartHandled = false;
                    // For restarted or paused recordings, the bytes past the block are taken from
                    // the next slot, or from the top of memory when the next slot lies past
                    // DataOffsetC or past RawData.
                    if (nextPosition >= DataOffsetA)
                    {    // check if these positions have already been read (in the case of circular buffer we went around the circle and are reading again..)
                        if (LTStatus.HasFlag(ModuleFlags.Restarted) || LTStatus.HasFlag(ModuleFlags.Paused))
                        {
                            restartHandled = true;
                            // THIS CAN HANDLE, TO A CERTAIN EXTENT- WHAT IF THE LAST time used for BUTTON pressed time is NOT the same as what we compute here.  In that case
                            // we just need to make sure that we are getting the proper reading structure- although we at least have an estimate where to look.
                            if (nextPosition < DataOffsetC && (nextPosition * readingSize + dataStart) < RawData.Count)
                            {
                                if (RawData.Count >= (nextPosition * readingSize + dataStart + 31))
                                    nextBytes = RawData.GetRange(Convert.ToInt32(nextPosition * readingSize + dataStart), 31);
                                else
                                    nextBytes.AddRange(new byte[31]); // default, continuing with current reading, will add in null reading below
                            }
                            else
                            {
                                // Going back to the top means this path always needs at least 32
                                // bytes from dataStart.
                                nextBytes = RawData.GetRange(Convert.ToInt32(dataStart), 32);
                                nextPosition = 0;  // need to go back to the top to pick up the restart?
                            }
                        }
                    }

                    if (!restartHandled)
                    {
                        if (nextPosition >= DataOffsetC)
                        {
                            // This corresponds to "BEFORE START" logging mode...
                            if ((nextPosition * readingSize + dataStart > MemorySize) && (DataOffsetA * readingSize + dataStart > MemorySize))
                                nextBytes = RawData.GetRange(Convert.ToInt32(dataStart), 31);
                            else
                            {
                                nextBytes = RawData.GetRange(Convert.ToInt32(dataStart), 31);
                                nextPosition = 0;
                            }
                        }
                        else
                        {
                            if (RawData.Count >= (nextPosition * readingSize + dataStart + 31))
                                nextBytes = RawData.GetRange(Convert.ToInt32(nextPosition * readingSize + dataStart), 31);
                            else if (DataOffsetA == nextPosition)
                            {   // remove start if we end up at our start but we don't have a full reading...
                                // The start reading is dropped when it does not have a full 31
                                // bytes behind it. The block bytes are cut to match the shorter
                                // list.
                                blockReadings.RemoveAt(blockReadings.Count - 1);
                                nextPosition -= 1;
                                nextBytes = RawData.GetRange(Convert.ToInt32(nextPosition * readingSize + dataStart), 31);
                                blockBytes = RawData.GetRange(blockStart, Convert.ToInt32((count - 1) * readingSize));
                            }
                            else nextBytes.AddRange(new byte[31]);
                        }
                        // The extra slot at nextPosition is counted, so position moves past it as
                        // well.
                        count += 1;   // plus one overflow reading is right here...
                    }

                    byte[] blockHash = ByteUtilities.ComputeHashedCheckBytes(blockBytes.ToArray());
                    byte[] blockCheck = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());
                    byte[] nullReading = ByteUtilities.BuildNullReading(nextPosition, false);
                    // Only byte 32 of the null reading is added. nullReading must therefore be at
                    // least 33 bytes long.
                    blockBytes.Add(nullReading[32]); // one more byte- add in null reading...
                    bool blockIsValid = true;
                    byte[] nullCheck = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());

                    // didn't advance?  We don't really want to include this reading structure since it doesn't appear to be valid
                    if ((nextBytes[0] == nullCheck[1] && nextBytes[1] == nullCheck[0])
                        || (headerBytes[0] == blockHash[1] && headerBytes[1] == blockHash[0])
                        || (headerBytes[15] == blockCheck[1] && headerBytes[14] == blockCheck[0]))
                    {
                        blockIsValid = false;
                        blockValid.Add(false);
                        scanComplete = true; // done scanning
                    }
                    else
                    {
                        // This second test runs only for partial blocks that are not the tail at
                        // DataOffsetC. The block is tried again with the reading at nextPosition
                        // included.
                        if (count != (DataOffsetC - position + 1) && count != readingsPerBlock)
                        {
                            blockReadings.Add(DecodeReading(Convert.ToUInt32(nextPosition * readingSize + dataStart), blockAttributes, ref productInfo, 0));
                            if (RawData.Count > ((nextPosition + 1) * readingSize + dataStart + 31))
                            {
                                nextBytes = RawData.GetRange(Convert.ToInt32((nextPosition + 1) * readingSize + dataStart), 31);
                                if (blockStart + Convert.ToInt32(blockReadings.Count * readingSize) <= RawData.Count)
                                {
                                    List<byte> extendedBytes = RawData.GetRange(blockStart, Convert.ToInt32(blockReadings.Count * readingSize));
                                    blockHash = ByteUtilities.ComputeHashedCheckBytes(extendedBytes.ToArray());
                                    extendedBytes.Add(nullReading[32]); // one more byte- add in null reading...
                                    nullCheck = ByteUtilities.ComputeCheckBytes(extendedBytes.ToArray());
                                }
                            }
                            // didn't advance?  We don't really want to include this reading structure since it doesn't appear to be valid
                            if ((nextBytes[0] == nullCheck[1] && nextBytes[1] == nullCheck[0])
                                || (headerBytes[0] == blockHash[1] && headerBytes[1] == blockHash[0]))
                            {
                                blockIsValid = false;
                                blockValid.Add(false);
                                scanComplete = true;
                            }
                            else
                            {
                                // The reading at nextPosition did not end the data, so it is
                                // removed. The last real reading is taken out and checked again
                                // one slot earlier, then put back if that check passes.
                                blockReadings.RemoveAt(blockReadings.Count - 1); //last one isn't valid- we didn't make it to beginning
                                if (blockReadings.Count > 0)
                                {
                                    var lastReading = blockReadings[blockReadings.Count - 1];  // preserve last reading for end- null reading most likely
                                    blockReadings.RemoveAt(blockReadings.Count - 1);  // extract that one
                                    List<byte> trimmedBytes = RawData.GetRange(blockStart, Convert.ToInt32(blockReadings.Count * readingSize));
                                    blockHash = ByteUtilities.ComputeHashedCheckBytes(trimmedBytes.ToArray());
                                    trimmedBytes.Add(nullReading[32]); // one more byte- add in null reading...
                                    nullCheck = ByteUtilities.ComputeCheckBytes(trimmedBytes.ToArray());
                                    nextBytes = RawData.GetRange(Convert.ToInt32((nextPosition - 1) * readingSize + dataStart), 31);
                                    // didn't advance?  We don't really want to include this reading structure since it doesn't appear to be valid
                                    if ((nextBytes[0] == nullCheck[1] && nextBytes[1] == nullCheck[0])
                                        || (headerBytes[0] == blockHash[1] && headerBytes[1] == blockHash[0]))
                                    {
                                        blockIsValid = false;
                                        blockValid.Add(false);
                                        scanComplete = true;
                                    }
                                    else
                                        blockReadings.Add(lastReading); // replace last reading
                                }
                            }
                        }

                        if (blockIsValid)
                        {
                            // If the block bytes with the next slot added match the header check,
                            // the next reading is kept and the block is recorded as valid.
                            // blockValid can gain two true entries for one block.
                            if (count != (DataOffsetC - position + 1) && count != readingsPerBlock)
                            {
                                if (RawData.Count >= ((nextPosition + 1) * readingSize + dataStart))
                                {
                                    blockBytes = blockBytes.GetRange(0, blockBytes.Count - 31);
                                    blockReadings.Add(DecodeReading(Convert.ToUInt32(nextPosition * readingSize + dataStart), blockAttributes, ref productInfo, 0));
                                    blockBytes.AddRange(RawData.GetRange(Convert.ToInt32(nextPosition * readingSize + dataStart), 31));
                                    blockHash = ByteUtilities.ComputeCheckBytes(blockBytes.ToArray());
                                    if (headerBytes[0] == blockHash[1] && headerBytes[1] == blockHash[0])
                                    {
                                        blockIsValid = true;
                                        blockValid.Add(true);
                                        scanComplete = false;
                                    }
                                    else
                                        blockReadings.RemoveAt(blockReadings.Count - 1);
                                }
                            }
                        }
                        else
                        {
                            blockValid.Add(false); // invalid block...
                            scanComplete = true; // done with scanning
                        }

                        if (blockIsValid)
                        {
                            // blockValid has one entry per pass and is used only by the log.
                            blockValid.Add(true);
                            scanComplete = false;
                        }
                    }

                    foreach (var reading in blockReadings)
                    {
                        var readingFlags = reading.ReadingAttributes;
                        // When the scan is not complete, UNRECOGNIZED_SENSOR_READING is added.
                        // When it is complete, every flag except RECORDING_ENDED_BY_BUTTON is
                        // masked out. Channel 1 is handled the same way only on firmware 8.
                        if (!scanComplete)
                            readingFlags[0] = readingFlags[0] | DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.UNRECOGNIZED_SENSOR_READING;
                        else
                            readingFlags[0] = readingFlags[0] & DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON;
                        if (FirmwareVersion == 8u)
                        {
                            if (!scanComplete)
                                readingFlags[1] = readingFlags[1] | DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.UNRECOGNIZED_SENSOR_READING;
                            else
                                readingFlags[1] = readingFlags[1] & DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_BUTTON;
                        }
                    }
                    readings.AddRange(blockReadings); // add in these readings...
                    // When the list is one short of NumOfReadings, a truncated last reading is
                    // added from nextPosition.
                    if (readings.Count == (productInfo.NumOfReadings - 1) && !scanComplete)
                    {
                        blockAttributes = blockAttributes | DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.UNRECOGNIZED_SENSOR_READING;
                        readings.Add(DecodeReading(nextPosition * readingSize + dataStart, blockAttributes,
                                                   ref productInfo, 0));  // from open circular - this is the case where the last reading has been truncated because
                    }  // the last reading is partial...

                    // process next reading structure...
                    position += count;
                }

                if (headerValid && DataOffsetA != 0 && !endOfData)
                {
                    // The rotation moves the readings taken from DataOffsetA onward to the front,
                    // ahead of the ones from the top of memory. blocksBefore takes one off for
                    // each full block below the start, because one slot per block is skipped by
                    // the boundary check in the scan loop. Example: with 128 readings per block
                    // and DataOffsetA = 300, blocksBefore = 299 / 128 = 2 and wrapIndex starts at
                    // 297.
                    uint blocksBefore = Convert.ToUInt32((uint)(DataOffsetA - 1) / readingsPerBlock);
                    uint wrapIndex = DataOffsetA - blocksBefore - 1;  // start 
                    if (DataOffsetA > DataOffsetE && DataOffsetE > 0 && DataOffsetE % readingsPerBlock != 0)
                        wrapIndex -= 1;
                    {
                        bool stopped = LTStatus.HasFlag(ModuleFlags.StoppedByButton);
                        bool overwrite = LTStatus.HasFlag(ModuleFlags.LoopOverwrite);
                        if ((!(stopped || overwrite)) && ((DataOffsetA % readingsPerBlock) != 1))
                            wrapIndex -= 1;
                    }
                    // wrapIndex is unsigned and must not exceed readings.Count. If it did, the
                    // subtraction would wrap around, and the array size or the CopyTo range would
                    // fail and be caught by the outer handler.
                    var bottom = new DraveFen.SDK.DraveFenIO.SensorReading[readings.Count - wrapIndex];
                    var top = new DraveFen.SDK.DraveFenIO.SensorReading[wrapIndex];
                    readings.CopyTo(Convert.ToInt32(wrapIndex), bottom, 0, Convert.ToInt32(readings.Count - wrapIndex));  // get bottom of readings...
                    readings.CopyTo(0, top, 0, Convert.ToInt32(wrapIndex));  // get top of readings...
                    readings.Clear();
                    readings.AddRange(bottom);
                    readings.AddRange(top);
                }

                if (readings.Count > 1)
                {
                    int step = 1;
                    while (step < readings.Count)
                    {
                        int index = readings.Count - 1 - step;
                        // LogInterval is in milliseconds and the integer division drops any
                        // fraction. Example: 1500 ms becomes 1 second, and an interval under 1000
                        // ms becomes 0, so no shift is applied.
                        int intervalSeconds = Convert.ToInt32(productInfo.LogInterval / (uint)1000);  // calculate interval in seconds.
                        var offset = new TimeSpan(0, 0, intervalSeconds * step);  // multiply by interval...
                        var shifted = readings[index];
                        // The offset is added to the reading at index and not to the reading after
                        // it, so each step's shift is independent of the others. Example: with a
                        // 60000 ms interval, step 3 adds 180 seconds. When SensorReading is a
                        // struct, only the copy in shifted changes and the list entry keeps its
                        // old stamp.
                        shifted.TimeStamp = readings[index].TimeStamp + offset; // this is a correctly calculated counter from the starting time...
                        step += 1;
                    }
                }

                DraveFen.SDK.DraveFenIO.ProductInfo info = productInfo;
                // The counts are rewritten only when the decoded total differs from NumOfReadings.
                // Both branches read readings[0], so an empty list throws here. Because info is a
                // copy, these writes reach productInfo only if ProductInfo is a reference type.
                if (readings.Count != productInfo.NumOfReadings)
                {
                    if (productInfo.NumOfReadings == productInfo.NumStartedReadings)
                    {
                        info.NumStartedReadings = Convert.ToUInt32(readings.Count);
                        info.NumOfReadings = productInfo.NumStartedReadings;
                        info.RecordStart = readings[0].TimeStamp;
                    }
                    if (productInfo.NumOfReadings == productInfo.NumPrestartReadings)
                    {
                        info.NumPrestartReadings = Convert.ToUInt32(readings.Count);
                        info.NumOfReadings = productInfo.NumPrestartReadings;
                    }
                    info.FirstReading = readings[0].TimeStamp;
                }

                if (SupportsExtendedStatus()) try
                    {
                        ushort probeIndex = 0; // probe position...
                        var probes = productInfo.SmartProbes.GetEnumerator();
                        while (probes.MoveNext())
                        {
                            var probe = probes.Current;
                            if (probe.TimeProbeChanged > productInfo.FirstReading)
                            {
                                if (probe.TimeProbeChanged < productInfo.LastReading)
                                {
                                    TimeSpan sinceFirst = probe.TimeProbeChanged - productInfo.FirstReading;
                                    // The time since the first reading is divided by the interval
                                    // in milliseconds to give a reading index. Example: 125
                                    // minutes at 60000 ms gives index 125. The index is
                                    // bounds-checked, so out-of-range changes are ignored.
                                    int readingIndex = (int)Math.Round(sinceFirst.TotalMilliseconds / productInfo.LogInterval);
                                    if (readingIndex >= 0 && readingIndex < readings.Count)
                                    {
                                        var probeFlags = readings[readingIndex].ReadingAttributes;
                                        // probeIndex counts the probes in enumeration order and is
                                        // used as the attribute channel. A probe beyond the
                                        // attribute array throws and is only traced.
                                        probeFlags[probeIndex] = probeFlags[probeIndex] | DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.SENSOR_GLITCH;
                                    }
                                }
                            }

                            probeIndex += 1;
                        }
                    }
                    catch (Exception probeError)
                    {
                        Trace.WriteLine(probeError.ToString());
                    }

                productInfo.Readings.AddRange(readings);
                info.NumReadingStructs = Convert.ToUInt32(readings.Count);

                if (DeviceSettings2.Instance.LogReadings)
                {
                    var log = new StringBuilder();
                    var logHeader = new string[9];
                    logHeader[0] = DeviceID.ToString();
                    logHeader[2] = FirmwareVersion.ToString();
                    logHeader[4] = productInfo.ChannelInfo;
                    logHeader[5] = ByteUtilities.GetDefaultString();
                    logHeader[6] = ByteUtilities.GetDefaultString();
                    logHeader[7] = FormatVersion.ToString();
                    logHeader[8] = ByteUtilities.GetDefaultString();
                    log.Append(string.Concat(logHeader));

                    int blockIndex = 0;
                    while (blockIndex < blockValid.Count)
                    {
                        var line = new string[7];
                        line[1] = ",";
                        line[2] = (blockIndex + 1).ToString();
                        line[4] = ",";
                        line[5] = blockValid[blockIndex].ToString();
                        line[6] = ByteUtilities.GetDefaultString();
                        log.Append(string.Concat(line));
                        blockIndex = blockIndex + 1;
                    }

                    int readingNumber = 0;
                    while (readingNumber < productInfo.Readings.Count)
                    {
                        var reading = productInfo.Readings[readingNumber];
                        log.Append(string.Concat(ByteUtilities.GetDefaultString(), (readingNumber + 1).ToString(",,,,"), ",", string.Format(",{0},", reading.Reading[0])));
                        if (FirmwareVersion == 8u)
                        {
                            log.Append(string.Concat("      ,", string.Format(",{0},", reading.Reading[1])));
                        }
                        log.Append(string.Concat(",", reading.TimeStamp.ToString("dd/MM/yyyy HH:mm:ss"), ",0x{0:X8},", reading.ReadingAttributes[0].ToString()));
                        if (FirmwareVersion == 8u)
                        {
                            log.Append(string.Concat("      ,", reading.ReadingAttributes[1].ToString()));
                        }
                        readingNumber += 1;
                    }

                    ByteUtilities.AppendSessionLog(log.ToString());
                }

                if (endOfData)
                    result = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                // Any exception is traced and turned into a table-defined error code. Readings
                // added before the failure may stay in productInfo.Readings.
                result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(58416);
            }

            return result;
        }
    }
}
