using DraveFen.SDK;
using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Builds the start-up register block: the prefix bytes from the table, the clock seconds,
        /// the delayed start bytes and two fixed bytes. It then sends the block and the state byte,
        /// or keeps the block in NewRegisters when buildOnly is true. It returns at the first
        /// failing step.
        /// </summary>
        internal virtual ERROR_CODES BuildRegisterPacket(TableInitializer session,
            ProductInfo productInfo, DraveFenHandle handle, bool buildOnly = false)
        {
            // Check that the device is supported
            ErrorCode = CheckDeviceSupport(session, productInfo, handle);

            // If any errors, return error
            if (ErrorCode != (ERROR_CODES.SUCCESS)) return ErrorCode;

            // Get value of internal rtc
            System.Collections.Generic.List<byte> newRegisters = new System.Collections.Generic.List<byte>(ConstantTable.GetValue(54624));
            // The state is read here, before the branches, because the button-start path ORs an
            // extra flag into it.
            SwitchFlags curState = ((SwitchFlags)ConstantTable.GetValue(54628));
            // The cast to uint drops any fractional seconds since the base timestamp.
            uint secs = (uint)(TimeSpanCalculator.Invoke(DateTime.Now, ProtocolTimings.BaseTimestamp)).TotalSeconds;

            // if we have overflowed, add one 136 year period to our start date
            if (ByteUtilities.IsOverflowed(secs))
            {
                secs += (uint)ConstantTable.GetValue(54632);
            }
        

            // The clock bytes follow the prefix registers directly. A table flag chooses the byte
            // order.
            newRegisters.AddRange(ByteUtilities.ToBytes(secs, ConstantTable.GetValue(54636) != (Int32)0));

            // If we're supposed to set delayed start time        
            if ((Int32)productInfo.StartMethod ==
                ConstantTable.GetValue(54640))
            {
                // Calculate the next start
                if (TimeComparer.Invoke(productInfo.NextStart, DateMath.Invoke(DateTime.Now, new TimeSpan(ConstantTable.GetValue(54644), ConstantTable.GetValue(54648), ConstantTable.GetValue(54652)))))
                {
                    // will start immediately
                    productInfo.NextStart = DateMath.Invoke(DateTime.Now, new TimeSpan(ConstantTable.GetValue(54656), ConstantTable.GetValue(54660), ConstantTable.GetValue(54664)));
                }
                UInt32 startSecs = (uint)(TimeSpanCalculator.Invoke(productInfo.NextStart, ProtocolTimings.BaseTimestamp)).TotalSeconds;

                // if we have overflowd, add one 136 year period to our start date
                if (ByteUtilities.IsOverflowed(startSecs))
                {
                    startSecs += (uint)ConstantTable.GetValue(54668);
                }
                
                // Only a slice of the start-seconds bytes is kept. The else branch fills this same
                // position with three bytes.
                newRegisters.AddRange(ArrayHelper2.Slice<byte>(ByteUtilities.ToBytes(startSecs, ConstantTable.GetValue(54672) != (Int32)0), ConstantTable.GetValue(54676), ConstantTable.GetValue(54680)));
            }

                // Otherwise it's buttonsync, disable delayed start flag
            else
            {
                // Update state flags to set the delayed start flag if used in button start ... tricky
                if (productInfo.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetValue(54684)))
                    curState = (SwitchFlags)((Int32)curState | ConstantTable.GetValue(54688)); // use bit OR incase we've put other flags in there

                // Clear next start secs
                newRegisters.Add((Byte)ConstantTable.GetValue(54692));
                // These three bytes take the place of the start-time slice from the delayed-start
                // branch.
                newRegisters.Add((Byte)ConstantTable.GetValue(54696));
                newRegisters.Add((Byte)ConstantTable.GetValue(54700));
            }

            // Reset number 
            newRegisters.Add((Byte)ConstantTable.GetValue(54704));

            // does the user want to log on accel level trigger?
            newRegisters.Add((Byte)ConstantTable.GetValue(54708));

            // EasyTag Gen 2 will be blocked from starting BETWEEN MINOR FW VERSION 24 and 26. Fixed in 2.7.29
            if (((FirmwareVersion == ConstantTable.GetValue(54712)) 
                && (RevisionMajor < ConstantTable.GetValue(54716)) 
                && (RevisionMinor < ConstantTable.GetValue(54720))) || 
                ((FirmwareVersion == ConstantTable.GetValue(54724)) 
                && (RevisionMajor < ConstantTable.GetValue(54728)) 
                && (RevisionMinor < ConstantTable.GetValue(54732))))
            {
                // This workaround write goes to the device even when buildOnly is true. It happens
                // before the register block, and a failure stops everything that follows.
                ErrorCode = ReadSingle(handle.Channel,(Byte)ConstantTable.GetValue(54736), (uint)ConstantTable.GetValue(54740));
                if (ErrorCode != (ERROR_CODES.SUCCESS)) return ErrorCode;
            }

            // With buildOnly set, nothing further is written to the device and the bytes are only
            // stored.
            if (buildOnly == false)
            {
                // Send registers to device
                ErrorCode = ReadBlock(handle.Channel,newRegisters,session.BlockAddresses[ConstantTable.GetValue(54744)]);
                if (ErrorCode != (ERROR_CODES.SUCCESS)) return ErrorCode;

                // The state byte is written only after the block has been written successfully.
                ErrorCode = ReadSingle(handle.Channel, (Byte)(Int32)curState, session.RegisterAddresses[ConstantTable.GetValue(54748)]);
                if (ErrorCode != (ERROR_CODES.SUCCESS)) return ErrorCode;

                // Edge case, what if FW version is less than or equal to 1.2 -- writing to state reg won't set delay
                if (FirmwareVersion == ConstantTable.GetValue(54752))
                {
                    // if delayed start time bit is mistakingly written to state register..
                    if ((Int32)productInfo.StartMethod ==
                        ConstantTable.GetValue(54756))
                    {
                        // This replaces curState outright, so any flag ORed in earlier is not part
                        // of this second write.
                        curState = ((SwitchFlags)ConstantTable.GetValue(54760));

                        // Send registers to device
                        ErrorCode = ReadSingle(handle.Channel,(Byte)(Int32)curState, session.RegisterAddresses[ConstantTable.GetValue(54764)]);
                        if (ErrorCode != (ERROR_CODES.SUCCESS)) return ErrorCode;
                    }
                }

                if (productInfo.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.GetValue(54768)))
                {
                    // The result of this read becomes the method's return value, so a failure here
                    // is reported even though the writes succeeded.
                    ErrorCode = ReadErrorCode(handle.Channel, session);
                }

            }
            else
                NewRegisters = newRegisters.ToArray();

            return ErrorCode;
        }
        internal virtual ERROR_CODES CheckDeviceSupport(TableInitializer session,
            ProductInfo productInfo, DraveFenHandle handle)
        {
            // This is the base answer for every device. Derived sessions override it to reject
            // unsupported products before any bytes are built.
            return (ERROR_CODES)ConstantTable.GetValue(54772);
        }

        internal void RefreshProductInfo(ref ProductInfo productInfo)
        {
            PopulateProductInfo(ref productInfo);
        }

        // Method for generating new bit array for writing data extractions setting to the device registers
        //   destinationIndex   -   Where to start writing data exctracting setting values into the bit array
        //   length             -   The length of the data exctraction setting that is being written
        //   configValues       -   The configuration values
        internal byte[] SliceBuffer(uint destinationIndex, uint length, List<Byte> configValues)
        {
            // If given length byte is 0
            if (length == 0)
            {
                // Return a empty byte array
                byte[] result1 = ByteArrayFactory.Create(ConstantTable.GetValue(54776));
                // A zero length gives an array built from the table value rather than a slice.
                return result1;
            }

            // Check the length of the given data exctraction setting and destination index
            UInt64 endIndex = (destinationIndex + length);

            // Get count of given configuration bytes
            Int32 numBytesOfConfig = configValues.Count;

            // If the length of the data exctraction settings and the desitionIndex is greater than the amount of given configuration bytes
            if (endIndex > (UInt32)numBytesOfConfig)
            {
                // Return an empty byte array
                byte[] result2 = ByteArrayFactory.Create(ConstantTable.GetValue(54780));
                // A range that runs past the end of configValues gives an array built from the
                // table value instead of throwing. For example, index 4 with length 3 on 6 bytes
                // ends at 7, which is greater than 6.
                return result2;
            }

            // Store the portion of configuration bytes from the List starting at the destionationIndex parameter value and up to the length parameter
            List<byte> byteCollection = configValues.GetRange(Convert.ToInt32(destinationIndex), Convert.ToInt32(length));

            // Convert this portion of configuration bytes to a new bit array
            byte[] result3 = byteCollection.ToArray();

            // The returned array is a new array, so changing it leaves configValues unchanged.
            return result3;
        }
    }
}
