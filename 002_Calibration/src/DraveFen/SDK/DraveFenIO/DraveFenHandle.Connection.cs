#region Using Directives

using Calibration;
using DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;

#endregion Using Directives

namespace DraveFen.SDK.DraveFenIO
{
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        #region Internal Methods

        /// <summary>
        /// Reads the DraveFen data in the memory.
        /// </summary>
        /// <param name="memoryType"></param>
        /// <param name="address"></param>
        /// <param name="UserServerData"></param>
        /// <param name="MemoryEnd"></param>
        /// <param name="skipAccessCheck"></param>
        /// <returns>Device memory data</returns>
        internal Byte[] Transfer(Byte memoryType, Int32 address, List<Byte> UserServerData, Int32 MemoryEnd, Boolean skipAccessCheck = false)
        {
            // When skipAccessCheck is true, the ErrorCode left by earlier calls is what the gate
            // below tests.
            if (skipAccessCheck == false)
                this.ErrorCode = CheckAccess(ConstantTable.Get(46160) != 0);

            // A failed access check only aborts the read if the channel is still open and the
            // firmware is not one of the two excepted versions.
            if ((int)this.ErrorCode != ConstantTable.Get(46164))
                if (this.Channel.Disposed == false)
                    if ((this.Channel.FirmwareVersion != ConstantTable.Get(46168)) && (this.Channel.FirmwareVersion != ConstantTable.Get(46172)))
                        if (this.ErrorCode != ERROR_CODES.SUCCESS)
                            return (null);
            // Only the two device types allowed by the table are served; every other type gets
            // null back, not an empty array.
            if (((int)this.interfaceInfo.DeviceType != ConstantTable.Get(46176)) && ((int)this.interfaceInfo.DeviceType != ConstantTable.Get(46180)))
                return (null);

            this.ErrorCode = (ERROR_CODES)ConstantTable.Get(46184);

            // The profile is created once and reused, so a MaxReceive set here stays in effect for
            // later transfers on this handle.
            if (device == null)
            {
                device = new ExtendedDeviceProfile2(ConstantTable.Get(46188) != 0, ConstantTable.Get(46192) != 0);

                if (this.Channel.FirmwareVersion == ConstantTable.Get(46196))
                {
                    device.MaxReceive = (Byte)ConstantTable.Get(46200);
                }
            }

            Byte[] data;

            List<Byte> memoryData = new List<Byte>();

            try
            {
                /*
                 * Send Memory Header
                 */
                if (MemoryEnd != 0)
                {
                    // The order of the branches matters: the firmware-specific cases are tested
                    // before the generic memoryType 0x00 case and the fallback, and the first
                    // match wins.
                    if ((memoryType == ConstantTable.Get(46204))
                        && (this.Channel.FirmwareVersion == ConstantTable.Get(46208) || this.Channel.FirmwareVersion == ConstantTable.Get(46212)))
                    {
                        data = this.Channel.QueryResponse((uint)address, (ushort)MemoryEnd, this
                            , (ushort)ConstantTable.Get(46216), (byte)ConstantTable.Get(46220)
                            , (INTERFACE_SPEED)ConstantTable.Get(46224), ConstantTable.Get(46228) != 0).ToArray();
                        memoryData.AddRange(data);
                    }
                    else if ((memoryType == ConstantTable.Get(46232)) && (this.Channel.FirmwareVersion == ConstantTable.Get(46236)))
                    {
                        StepCode command = (StepCode)ConstantTable.Get(46240);

                        data = this.Channel.ReadData((uint)address, (ushort)MemoryEnd, command
                            , Convert.ToByte(device.MaxReceive), (ushort)ConstantTable.Get(46244)).ToArray();
                        memoryData.AddRange(data);
                    }
                    else if (memoryType == ConstantTable.Get(46248)
                        && (this.Channel.FirmwareVersion == ConstantTable.Get(46252) || this.Channel.FirmwareVersion == ConstantTable.Get(46256)))
                    {
                        StepCode command = (StepCode)ConstantTable.Get(46260);

                        data = this.Channel.ReadData((uint)address, (ushort)MemoryEnd, command
                            , Convert.ToByte(device.MaxReceive), (ushort)ConstantTable.Get(46264)).ToArray();
                        memoryData.AddRange(data);
                    }
                    else if (memoryType == 0x00)
                    {
                        StepCode command = (StepCode)ConstantTable.Get(46268);

                        data = this.Channel.ReadData((uint)address, (ushort)MemoryEnd, command
                            , Convert.ToByte(device.MaxReceive), (ushort)ConstantTable.Get(46272)).ToArray();
                        memoryData.AddRange(data);
                    }
                    else
                    {
                        // This is the default read command. Each later test can replace it, and if
                        // more than one value matched, the last match would win.
                        StepCode command = (StepCode)ConstantTable.Get(46276);

                        if (memoryType == ConstantTable.Get(46280))
                        {
                            command = (StepCode)ConstantTable.Get(46284);
                        }
                        if (memoryType == ConstantTable.Get(46288))
                        {
                            command = (StepCode)ConstantTable.Get(46292);
                        }
                        if (memoryType == ConstantTable.Get(46296))
                        {
                            command = (StepCode)ConstantTable.Get(46300);
                        }
                        if (memoryType == ConstantTable.Get(46304))
                        {
                            command = (StepCode)ConstantTable.Get(46308);
                        }
                        if (memoryType == ConstantTable.Get(46312))
                        {
                            command = (StepCode)ConstantTable.Get(46316);
                        }
                        if (memoryType == ConstantTable.Get(46320))
                        {
                            command = (StepCode)ConstantTable.Get(46324);
                        }
                        if (memoryType == ConstantTable.Get(46328))
                        {
                            command = (StepCode)ConstantTable.Get(46332);
                        }

                        data = this.Channel.ReadData((uint)address, (ushort)MemoryEnd, command
                            , Convert.ToByte(device.MaxReceive), (ushort)ConstantTable.Get(46336)).ToArray();
                        memoryData.AddRange(data);
                    }
                }

                /*
                 * Send Memory Data
                 */
                if (UserServerData != null)
                {
                    Byte tTryNo = (Byte)ConstantTable.Get(46340);
                    UInt32 DataPtr = (UInt32)ConstantTable.Get(46344);
                    List<Byte> tData = new List<Byte>();
                    // Overwrites the retry count given at declaration, so the value from the table
                    // at this line is the one used.
                    tTryNo = System.Convert.ToByte((Byte)ConstantTable.Get(46348));
                    int currentAddress = address;
                    int ToBeSentDataSize = UserServerData.Count;
                    int PacketSize = ConstantTable.Get(46352);

                    // Each pass sends one packet and subtracts its size from ToBeSentDataSize, so
                    // the loop ends once the remaining count is no longer above the table value.
                    while (ToBeSentDataSize > ConstantTable.Get(46464))
                    {
                        Byte[] tMemoryCommand = ByteUtilities.ToAddressBytes((uint)currentAddress, ConstantTable.Get(46356) != 0);
                        if (memoryType == ConstantTable.Get(46360))
                        {
                            if ((int)Channel.ChipID == ConstantTable.Get(46364))
                                tMemoryCommand[ConstantTable.Get(46368)] = (Byte)ConstantTable.Get(46372);
                        }

                        if (Channel.FirmwareVersion != ConstantTable.Get(46376))
                            PacketSize = ConstantTable.Get(46380) - (currentAddress + ConstantTable.Get(46384)) % ConstantTable.Get(46388);
                        else
                            PacketSize = ToBeSentDataSize;

                        // Caps the last packet so GetRange never reads past the end of
                        // UserServerData, which would throw and send the method into the catch
                        // block.
                        if (PacketSize > ToBeSentDataSize)
                            PacketSize = ToBeSentDataSize;
                        // currentAddress - address is the offset already sent, so source data and
                        // device address advance together.
                        byte[] tSendData = UserServerData.GetRange(currentAddress - address, PacketSize).ToArray();

                        /*
                         * Send Memory Command
                         */
                        SerialChannel tFrame;
                        if (memoryType == ConstantTable.Get(46392))
                        {
                            tFrame = PacketBuilder.CreateNotifyFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46396);
                        }
                        else if (memoryType == ConstantTable.Get(46400))
                        {
                            tFrame = PacketBuilder.CreatePingFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46404);
                        }
                        else if (memoryType == ConstantTable.Get(46408))
                        {
                            tFrame = PacketBuilder.CreatePongFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46412);
                        }
                        else if (memoryType == ConstantTable.Get(46416))
                        {
                            tFrame = PacketBuilder.CreateLoginFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46420);
                        }
                        else if (memoryType == ConstantTable.Get(46424))
                        {
                            tFrame = PacketBuilder.CreateLogoutFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46428);
                        }
                        else if (memoryType == ConstantTable.Get(46432))
                        {
                            tFrame = PacketBuilder.CreateStatusFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46436);
                        }
                        else if (memoryType == ConstantTable.Get(46440))
                        {
                            tFrame = PacketBuilder.CreateResetFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46444);
                        }
                        else if (memoryType == ConstantTable.Get(46448))
                        {
                            tFrame = PacketBuilder.CreatePingFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46452);
                        }
                        else
                        {
                            tFrame = PacketBuilder.CreateSyncFrame(tMemoryCommand, tSendData);
                            DataPtr = (UInt32)ConstantTable.Get(46456);
                        }

                        // Both counters move before the exchange, so if the exchange fails and the
                        // method returns early, currentAddress already points past the packet that
                        // failed.
                        currentAddress += PacketSize;
                        ToBeSentDataSize -= PacketSize;

                        // DataPtr was set by the frame-type branch above, so each frame kind is
                        // exchanged with its own table-defined value.
                        tData = Channel.ExchangeFrame(tFrame, DataPtr, (UInt16)ConstantTable.Get(46460), tTryNo);
                        memoryData.AddRange(tData);

                        // The frame is disposed after each exchange; if an exception is thrown
                        // first, it is not disposed.
                        tFrame.Dispose();

                        // Stops after the first failing packet and returns only the bytes gathered
                        // so far. The caller has to check ErrorCode to tell a partial result from
                        // a complete one.
                        if (ByteUtilities.ResolveErrorCode(this) != ERROR_CODES.SUCCESS)
                            return memoryData.ToArray();
                    }
                }
            }
            catch
            {
                this.ErrorCode = (ERROR_CODES)ConstantTable.Get(46468);
                return ByteBufferHolder.Instance;
            }

            // ErrorCode is set only on full success; the early returns keep the code from
            // ResolveErrorCode or from the access check.
            this.ErrorCode = (ERROR_CODES)ConstantTable.Get(46472);
            return memoryData.ToArray();
        }


        /// <summary>
        /// Clears the current error code
        /// </summary>
        /// <returns>ERROR_CODES</returns>
        internal ERROR_CODES ClearError()
        {
            this.ErrorCode = (ERROR_CODES)ConstantTable.Get(46476);
            return ErrorCode;
        }
        internal ERROR_CODES ResetDevice()
        {
            // Resetting puts the product's device type back to its table default as well as
            // setting the error code.
            this.Product.DeviceType = (DEVICE_TYPE)ConstantTable.Get(46480);
            this.ErrorCode = (ERROR_CODES)ConstantTable.Get(46484);
            return ErrorCode;
        }

        /// <summary>
        /// Writes the download data.
        /// </summary>
        /// <returns>ERROR_CODES</returns>
        internal ERROR_CODES Open(String fileName)
        {
            try
            {
                // The return value of ReadProductInfo is discarded; only ValidateHandle decides
                // whether the method carries on.
                ERROR_CODES ERROR_CODES_CONSTANTS = ReadProductInfo();
                this.ErrorCode = ByteUtilities.ValidateHandle(this);

                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                {
                    // Two error codes from the table are tolerated and fall through to the save.
                    // All others are logged to the session log and returned.
                    if (((int)this.ErrorCode != ConstantTable.Get(46488)) && ((int)this.ErrorCode != ConstantTable.Get(46492)))
                    {
                        String tTitle = StringTable.Get(7788);
                        ERROR_CODES error = this.ErrorCode;
                        ByteUtilities.AppendSessionLog(StringJoiner4.Join(tTitle, error.ToString(), StringTable.Get(7839), ErrorDetails));
                        error = this.ErrorCode;
                        return error;
                    }
                }

                Payload = ByteBufferHolder.Instance;

                // A buffered raw payload longer than the threshold is written as is; otherwise the
                // handle is serialized to the file.
                if ((Payload != null) && ((int)ArrayHelper.GetLength(Payload) > ConstantTable.Get(46496)))
                {
                    this.ErrorCode = ByteUtilities.WriteBytesToFile(fileName, Payload);
                }
                else
                {
                    DraveFenSerializer serializer = new DraveFenSerializer();
                    this.ErrorCode = serializer.ExportToFile(this, fileName, null, ConstantTable.Get(46500) != 0);
                }

                // filePath is recorded only after a successful write, so a failed save leaves the
                // previous path in place.
                if (this.ErrorCode == ERROR_CODES.SUCCESS)
                    filePath = fileName;

                return this.ErrorCode;
            }
            catch (Exception exc)
            {
                ErrorDetails = StringJoiner2.Join(StringTable.Get(7844), exc.ToString());
                return (ERROR_CODES)ConstantTable.Get(46504);
            }
        }

        /// <summary>
        /// Writes data of the DraveFen device to a file
        /// </summary>
        /// <param name="fileName">File name</param>
        ///<param name="HasNoInstallationData">True if the stored device data is to be discarded; otherwise, false</param>
        /// <returns>ERR_NONE if no error; otherwise, an error code</returns>
        internal ERROR_CODES Connect(String fileName, Boolean HasNoInstallationData = false)
        {
            ERROR_CODES ERROR_CODES_CONSTANTS;
            try
            {
                this.ErrorCode = ByteUtilities.ValidateHandle(this);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                {
                    // If validation fails while the device is unlocked, a fixed code is returned
                    // in place of the validation error.
                    if (device.IsLocked == false)
                    {
                        ERROR_CODES_CONSTANTS = (ERROR_CODES)ConstantTable.Get(46508);
                        return ERROR_CODES_CONSTANTS;
                    }

                    ERROR_CODES_CONSTANTS = this.ErrorCode;
                    return ERROR_CODES_CONSTANTS;
                }

                if (HasNoInstallationData == true)
                {
                    // This discards any buffered payload so the data is serialized from the
                    // handle.
                    Payload = ByteBufferHolder.Instance;
                }

                if ((Payload != null) && ((int)ArrayHelper.GetLength(Payload) > ConstantTable.Get(46512)))
                {
                    this.ErrorCode = ByteUtilities.WriteBytesToFile(fileName, Payload);
                }
                else
                {
                    DraveFenSerializer serializer = new DraveFenSerializer();

                    this.ErrorCode = serializer.ExportToFile(this, fileName, null, ConstantTable.Get(46516) != 0);
                }

                if (this.ErrorCode == ERROR_CODES.SUCCESS)
                {
                    // When there is no payload, the record source is validated, with one retry
                    // after a delay. The result of the second try is not checked, so a failure
                    // there does not stop the save.
                    if (Payload == null)
                    {
                        ERROR_CODES readInstallationData = this.device.ValidateRecordSource(this.Session, this.Product, this);
                        if (readInstallationData != ERROR_CODES.SUCCESS)
                        {
                            System.Threading.Thread.Sleep(ConstantTable.Get(46520));
                            readInstallationData = this.device.ValidateRecordSource(this.Session, this.Product, this);
                        }
                    }

                    filePath = fileName;
                    // The account-service result overwrites ErrorCode, so a file saved correctly
                    // can still be reported as failed.
                    this.ErrorCode = UserServer.UpdateAccount(this.Product.ChannelInfo, this.Product.UserInfo);
                }
                ERROR_CODES_CONSTANTS = this.ErrorCode;
            }
            catch
            {
                ErrorDetails = StringTable.Get(7923);
                ERROR_CODES_CONSTANTS = (ERROR_CODES)ConstantTable.Get(46524);
            }
            return ERROR_CODES_CONSTANTS;


        }

        /// <summary>
        /// Writes the file image of a product to a file
        /// </summary>
        /// <param name="FilePath">File name</param>
        /// <param name="Product">Product to be written</param>
        /// <returns>ERR_NONE if no error; otherwise, an error code</returns>
        internal ERROR_CODES Connect(String FilePath, ProductInfo Product)
        {
            try
            {
                this.ErrorCode = ByteUtilities.ValidateProductInfo(Product);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                    return this.ErrorCode;

                List<Byte> DeviceInstallationData = new List<Byte>();

                DraveFenSerializer serializer = new DraveFenSerializer();
                // BuildFileImage fills DeviceInstallationData through ref; nothing is written
                // unless it returns ERR_NONE.
                this.ErrorCode = serializer.BuildFileImage(ref DeviceInstallationData, Product, this);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                    return this.ErrorCode;

                this.ErrorCode = ByteUtilities.WriteBytesToFile(FilePath, DeviceInstallationData.ToArray());
                return (this.ErrorCode);
            }
            catch
            {
                ErrorDetails = StringTable.Get(7923);
                return (ERROR_CODES)ConstantTable.Get(46528);
            }
        }
        #endregion Internal Methods
    }
}
