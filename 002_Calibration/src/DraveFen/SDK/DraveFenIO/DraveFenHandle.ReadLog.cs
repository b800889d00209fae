/*
 * Reads logged data and a log file name from a device, either from raw data already held by the
 * device object or over the communication channel. Both methods first check access, storing the
 * result in ErrorCode. On the channel path they read a status block, retrying once on non-K2
 * chips, and build a DeviceStatusRecord and a TableInitializer. The initializer reports through a
 * ref flag whether the log must be reinitialized, and only then is a step code chosen by firmware
 * and the data read. Both methods share the ErrorCode and device fields, and ReadLog may replace
 * device.
 */
using System;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        //
        //calls read on the chip, returns the next 'chunk' of raw data collected up to that call
        //
        //start is the byte offset from the memory beginning to start returning data from
        //length is the number of bytes to return
        //
        internal byte[] ReadLog(uint start, ushort length)
        {
            // The result stays in ErrorCode, so a caller that gets null back can still look up why
            // the access check failed.
            ErrorCode = CheckAccess(Constants.USE_LOW_DELAY_CODE);
            
            if (ERROR_CODES.SUCCESS != ErrorCode)
            {
                return null;
            }
            
            try
            {
                if (null != device)
                {
                    if (device.FromFile)
                    {
                        // The cached copy is used only when the whole range fits. For example,
                        // start 100 and length 20 need at least 120 bytes. Otherwise a file-backed
                        // device falls through to a channel read.
                        if (device.RawData.Count >= (start + length))
                        {
                            return device.RawData.GetRange(Convert.ToInt32(start), Convert.ToInt32(length)).ToArray();
                        }
                    }
                }
                
                // warmStart decides whether device is replaced later, either before the read or
                // after a read that needs no reinit. It uses DELAYED_STARTMODE in place of
                // WARMSTART when there is no device object yet.
                bool warmStart = Constants.WARMSTART;
                
                if (null == device)
                {
                    warmStart = Constants.DELAYED_STARTMODE;
                }
                
                byte[] responseCode = Channel.ReadBytes(Constants.UDRAG_COMMBLOCK_LENGTH, Constants.UDRAG_COMMBLOCK_RETRIES);
                
                // K2 chips give up at once on a short reply, while other chips get one more read
                // before giving up.
                if (Constants.CHIP_K2 == Channel.ChipID)
                {
                    if (responseCode.Length < Constants.CYVONO_THR_WAKEUP_ACK)
                    {
                        return ByteBufferHolder.Instance;
                    }
                }
                else
                {
                    if (responseCode.Length < Constants.THR_WAKEUP_ACK)
                    {
                        //if we got back a no break because CTS is high, then wait and try once more
                        responseCode = Channel.ReadBytes(Constants.UDRAG_COMMBLOCK_LENGTH, Constants.UDRAG_COMMBLOCK_RETRIES);
                        
                        if (responseCode.Length < Constants.THR_WAKEUP_ACK)
                        {
                            return ByteBufferHolder.Instance;
                        }
                    }

                    // Only non-K2 replies are cut down to the product info section. A K2 reply
                    // goes whole into DeviceStatusRecord.
                    responseCode = ArrayHelper2.Slice<byte>(responseCode, Constants.PRODUCTINFO_OFFSET, Constants.PRODUCTINFO_LENGTH);
                }
                    
                DeviceStatusRecord tempinfo = new DeviceStatusRecord(responseCode);

                bool reinitLog = false;

                // The constructor sets reinitLog through the ref argument. When it stays false, no
                // data is read and the method ends by returning null.
                TableInitializer table = new TableInitializer(tempinfo.Firmware, tempinfo.MajorRev, ref reinitLog, Constants.TABLE_INIT_MODE, Constants.TABLE_INIT_FLAGS);

                // The checks run in order, so a later match overrides an earlier one, and firmware
                // outside every listed case keeps STOPPED_WHEN_FULL. Because && binds tighter than
                // ||, the first test means strictly between 3.0.0 and 3.1.0, or exactly 3.2.0.
                StepCode s = StepCode.STOPPED_WHEN_FULL;
                if (reinitLog)
                {
                    if (tempinfo.Firmware > Constants.FIRMWARE_3_0_0 && tempinfo.Firmware < Constants.FIRMWARE_3_1_0
                        || tempinfo.Firmware == Constants.FIRMWARE_3_2_0)
                    {
                        s = StepCode.WRAP_WHEN_FULL;
                    }
                    
                    if ((tempinfo.Firmware > Constants.FIRMWARE_3_6_0) && (tempinfo.Firmware < Constants.FIRMWARE_3_7_0))
                    {
                        s = StepCode.IMMEDIATE_WHEN_FULL;
                    }

                    if (tempinfo.Firmware == Constants.FIRMWARE_3_8_0)
                    {
                        s = StepCode.ROLLOVER_WHEN_FULL;
                    }

                    if (tempinfo.Firmware == Constants.FIRMWARE_3_9_0)
                    {
                        s = StepCode.TIME_INTERVAL;
                    }
                    
                    if (warmStart)
                    {
                        // device is rebuilt from the fresh status record before the read, so
                        // MaxReceive below matches the firmware, revision and log buffer size just
                        // read.
                        device = CreateRequest(tempinfo.Firmware, tempinfo.MajorRev, tempinfo.LogBufSize);
                    }
                    
                    DateTime optStartTime = DateTime.Now;
                    // Convert.ToByte throws OverflowException for a MaxReceive above 255. The
                    // catch below logs it and the method returns null.
                    byte[] response = Channel.ReadData(start,
                                                       length,
                                                       s, 
                                                       System.Convert.ToByte(device.MaxReceive),
                                                       Constants.DEFAULT_READCMD_WAKEUPCHARS).ToArray();

                    // Elapsed time is measured from just before ReadData, so only the channel read
                    // itself is timed.
                    if (DeviceSettings2.Instance.LogSyncRead)
                    {
                        double elapsed = DateTime.Now.Subtract(optStartTime).TotalMilliseconds;
                        string optTime = Convert.ToString(elapsed.ToString("0.00000")) + " ms]";
                        
                        // The twelve parts are joined with no extra separators. Major and minor
                        // revision sit side by side, so revision 3 and minor 1 print as "31", and
                        // the elapsed time follows the " [Name]" label.
                        string[] output = new string[12];
                        output[0] = ByteUtilities.GetDefaultString();
                        
                        output[1] = "[ID]"; 
                        output[2] = device.DeviceID.ToString();
                        
                        output[3] = " [FW]"; 
                        output[4] = device.FirmwareVersion.ToString();
                        
                        output[5] = " [Rev]"; 
                        output[6] = device.RevisionMajor.ToString();
                        output[7] = device.RevisionMinor.ToString();
                        
                        output[8] = " [Name]"; 
                        output[9] = optTime;
                        
                        output[10] = " [TotalRx]"; 
                        output[11] = response.Length.ToString();                        

                        //create block of text summarizing timing
                        ByteUtilities.AppendSessionLog(string.Concat(output));
                    }

                    return response;
                }

                if (warmStart)
                {
                    // This runs only when no reinit was needed. device is taken from
                    // ReadingSummaryHolder.Current, and the method still returns null.
                    device = ReadingSummaryHolder.Current;
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed, so the caller sees the same null as for
                // a read that needed no reinit.
                ByteUtilities.AppendSessionLog(ex.ToString());
            }

            return null;
        }
 
        /// <summary>
        /// Writes a file name into ret and returns ErrorCode. ret is left untouched on every
        /// failure path and when no reinit is needed. The channel is used when there is no device
        /// or Product.DeviceType is 0. Otherwise the name is cut from cached RawData using the
        /// offset and length kept in Session.raw.
        /// </summary>
        internal ERROR_CODES ReadLogText(ref string ret){
            ErrorCode = CheckAccess(Constants.USE_LOW_DELAY_CODE);
            
            if (ERROR_CODES.SUCCESS != ErrorCode)
            {
                return ErrorCode;
            }
            
            if (null == device || 0 == Product.DeviceType)
            {
                byte[] responseCode = Channel.ReadBytes(Constants.UDRAG_COMMBLOCK_LENGTH, Constants.UDRAG_COMMBLOCK_RETRIES);

                if (Constants.CHIP_K2 == Channel.ChipID)
                {
                    if (responseCode.Length < Constants.CYVONO_THR_WAKEUP_ACK)
                    {
                        return ERROR_CODES.READ_ERROR;
                    }
                }
                else
                {
                    // As in ReadLog, a short reply on a non-K2 chip gets exactly one retry before
                    // READ_ERROR is returned.
                    if (responseCode.Length < Constants.THR_WAKEUP_ACK)
                    {   //if we got back a no break because CTS is high, then wait and try once more
                        responseCode = Channel.ReadBytes(Constants.UDRAG_COMMBLOCK_LENGTH, Constants.UDRAG_COMMBLOCK_RETRIES);

                        if (responseCode.Length < Constants.THR_WAKEUP_ACK)
                        {
                            return ERROR_CODES.READ_ERROR;
                        }
                    }

                    responseCode = ArrayHelper2.Slice<byte>(responseCode, Constants.PRODUCTINFO_OFFSET, Constants.PRODUCTINFO_LENGTH);
                }

                DeviceStatusRecord tempInfo = new DeviceStatusRecord(responseCode);

                bool reinitLog = false;
                TableInitializer table = new TableInitializer(tempInfo.Firmware, tempInfo.MajorRev, ref reinitLog, Constants.TABLE_INIT_MODE, Constants.TABLE_INIT_FLAGS);
                // The step choice differs from ReadLog here. Any firmware above 3.0.0 starts at
                // WRAP_WHEN_FULL, and there is no separate case for 3.9.0.
                StepCode s = StepCode.STOPPED_WHEN_FULL;
                // Without reinit, ret is not set and the SUCCESS from the access check is
                // returned.
                if (reinitLog)
                {
                    if (tempInfo.Firmware > Constants.FIRMWARE_3_0_0)
                    {
                        s = StepCode.WRAP_WHEN_FULL;
                    }
                    
                    if ((tempInfo.Firmware > Constants.FIRMWARE_3_6_0) && (tempInfo.Firmware < Constants.FIRMWARE_3_7_0))
                    {
                        s = StepCode.IMMEDIATE_WHEN_FULL;
                    }

                    if (tempInfo.Firmware == Constants.FIRMWARE_3_8_0)
                    {
                        s = StepCode.ROLLOVER_WHEN_FULL;
                    }
                    
                    // The offset and length come from the table entries, with the length cast to
                    // byte and the receive size fixed at 2.
                    byte[] response = Channel.ReadData(table.raw[Constants.UDRAG_LOGENTRY_0], (byte)table.raw[Constants.UDRAG_LOGENTRY_FILENAME], s, 2, Constants.DEFAULT_READCMD_WAKEUPCHARS).ToArray();
                    
                    // A K2 header with a reply of exactly UDRAG_LOGENTRY_FILENAME bytes builds the
                    // name from the nine bytes at UDRAG_LOGENTRY_0 plus the sensor type in
                    // decimal. Any other reply falls through and the whole reply is encoded.
                    if (Constants.CHIP_K2 == table.raw[Constants.LOGFILE_HEADER_VERSION])
                    {
                        if (response.Length == Constants.UDRAG_LOGENTRY_FILENAME)
                        {
                            ret = ByteUtilities.EncodeNibbles(ArrayHelper2.Slice<byte>(response, Constants.UDRAG_LOGENTRY_0, 9), Constants.FILENAME_SWAP_NIBBLES);

                            string StringSensor = Convert.ToInt32(response[Constants.LOGFILE_HEADER_CYVONO_SENSORTYPE]).ToString();
                            // A sensor type whose decimal text has exactly
                            // LOSTLOGFILE_SENSORTYPE_LENGTH digits gets one leading zero.
                            if (StringSensor.Length == Constants.LOSTLOGFILE_SENSORTYPE_LENGTH)
                            {
                                StringSensor = "0" + StringSensor;
                            }

                            ret = ret + StringSensor;
                            return ErrorCode;
                        }
                    }
                    ret = ByteUtilities.EncodeNibbles(response, Constants.FILENAME_SWAP_NIBBLES);
                }
            }
            else if (device.RawData.Count > (Session.raw[Constants.LOGFILE_HEADER_LOGENTRY0] + Session.raw[Constants.LOGFILE_HEADER_LOGENTRY0 + 1]))
            {
                // The range check adds the LOGENTRY0 header entries, and this read uses the same
                // entries as the offset and length.
                byte[] response = device.RawData.GetRange(Convert.ToInt32(Session.raw[Constants.LOGFILE_HEADER_LOGENTRY0]), Convert.ToInt32(Session.raw[Constants.LOGFILE_HEADER_LOGENTRY0 + 1])).ToArray();
                // This is the same K2 naming as the channel path, but without the reply length
                // check.
                if (Constants.CHIP_K2 == Session.raw[Constants.LOGFILE_HEADER_VERSION])
                {
                    ret = ByteUtilities.EncodeNibbles(ArrayHelper2.Slice<byte>(response, Constants.UDRAG_LOGENTRY_0, 9), Constants.FILENAME_SWAP_NIBBLES);

                    string StringSensor = Convert.ToInt32(response[Constants.LOGFILE_HEADER_CYVONO_SENSORTYPE]).ToString();
                    if (StringSensor.Length == Constants.LOSTLOGFILE_SENSORTYPE_LENGTH)
                    {
                        StringSensor = "0" + StringSensor;
                    }

                    ret = ret + StringSensor;
                }
                else
                {
                    ret = ByteUtilities.EncodeNibbles(response, Constants.FILENAME_SWAP_NIBBLES);
                }
            }
            else
            {
                // When the cached data is too short for the header's range, READ_ERROR is both
                // stored and returned.
                ErrorCode = ERROR_CODES.READ_ERROR;
            }
            return ErrorCode;
        }
    }
}
