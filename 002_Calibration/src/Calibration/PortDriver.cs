using System;
using System.Collections.Generic;
using System.Threading;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal abstract partial class PortDriver : InterfaceBase, IDisposable
    {
        internal List<byte> responseBytes;
        internal byte[] lastResponseBytes;

        protected PortDriver()
        {
        }

        internal DateTime PortOpened { get; set; }

        internal uint LTALock { get; set; }

        internal uint SyncI2CLock { get; set; }

        internal DateTime StartLTALock { get; set; }

        internal DateTime StartSyncI2CLock { get; set; }

        internal LED_MODE LEDMode { get; set; }

        internal ReadingKind LastCommError { get; set; }

        public bool Disposed { get; set; }

        internal ResponseCode MaxBaudCode { get; set; }

        internal INTERFACE_SPEED MaxBaudRate { get; set; }

        internal INTERFACE_SPEED RetryBaudRate { get; set; }

        internal ModeKind ChipID { get; set; }

        internal ushort PortIndex { get; set; }

        internal int MaxDataBytes { get; set; }

        internal bool ValidHandle { get; set; }

        internal string SerialNumber { get; set; }

        internal string USB_PID { get; set; }

        /// <summary>
        /// Sets every field to its starting value from the table. FirmwareVersion must start at 0
        /// for ParseInterfaceInfo to decode the identity on its first call.
        /// </summary>
        protected void InitializeState()
        {
            this.ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(6692);
            this.ErrorDetails = "";
            this.IgnoreUserExit = ConstantTable.GetInt32(6696) != 0;
            this.IsFeedback = ConstantTable.GetInt32(6700) != 0;
            this.Feedback = new FeedBack();
            this.FirmwareVersion = (ushort)ConstantTable.GetInt32(6704);
            this.RevisionMajor = (ushort)ConstantTable.GetInt32(6708);
            this.RevisionMinor = (ushort)ConstantTable.GetInt32(6712);
            this.PreviousSpeed = ConstantTable.GetInt32(6716);
            this.CurrentSpeed = ConstantTable.GetInt32(6720);
            this.ResetSpeed = DateTime.MinValue;
            this.PortOpened = DateTime.MinValue;
            this.LTALock = (uint)ConstantTable.GetInt32(6724);
            this.SyncI2CLock = (uint)ConstantTable.GetInt32(6728);
            this.StartLTALock = DateTime.MinValue;
            this.StartSyncI2CLock = DateTime.MinValue;
            this.LastCommError = (ReadingKind)ConstantTable.GetInt32(6732);
            this.LEDMode = (LED_MODE)ConstantTable.GetInt32(6736);
            this.Disposed = ConstantTable.GetInt32(6740) != 0;
            this.ChipID = (ModeKind)ConstantTable.GetInt32(6744);
            this.PortIndex = (ushort)ConstantTable.GetInt32(6748);
            this.MaxDataBytes = ConstantTable.GetInt32(6752);
            this.USB_PID = "";
            this.responseBytes = new List<byte>();
            this.lastResponseBytes = ByteArrayFactory.Create(ConstantTable.GetInt32(6756));
        }

        /// <summary>
        /// Writes data to address in one frame and turns the reply into an error code. The channel
        /// is disposed once the exchange returns.
        /// </summary>
        internal virtual ERROR_CODES SendCommand(uint address, List<byte> data, ushort port = 2)
        {
            byte mode = (byte)ConstantTable.GetInt32(6760);
            uint expectedLength = (uint)ConstantTable.GetInt32(6764);
            this.LastCommError = (ReadingKind)ConstantTable.GetInt32(6768);
            byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(6772) != 0);
            List<byte> response = new List<byte>();
            mode = Convert.ToByte((byte)ConstantTable.GetInt32(6776));
            SerialChannel channel = PacketBuilder.CreateWriteFrame(addressBytes, data.ToArray());
            expectedLength = (uint)ConstantTable.GetInt32(6780);
            response = this.ExchangeFrame(channel, expectedLength, port, mode);
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        /// <summary>
        /// Area 0 has a different text depending on ChipID. Areas past 4 are matched against one
        /// special value, then as an offset from a base. Offset 2, and any offset not listed, gets
        /// the generic text.
        /// </summary>
        internal string GetErrorMessage(byte area)
        {
            string text = "";
            switch (area)
            {
                case 0:
                    if (this.ChipID == 0)
                    {
                        text = StringTable.GetString(1602);
                    }
                    else
                    {
                        text = StringTable.GetString(1663);
                    }
                    break;
                case 1:
                    text = StringTable.GetString(1732);
                    break;
                case 2:
                    text = StringTable.GetString(1807);
                    break;
                case 3:
                    text = StringTable.GetString(1840);
                    break;
                case 4:
                    text = StringTable.GetString(1889);
                    break;
                default:
                    if (area == ConstantTable.GetInt32(6784))
                    {
                        text = StringTable.GetString(1920);
                    }
                    else
                    {
                        switch (area - ConstantTable.GetInt32(6788))
                        {
                            case 0:
                                text = StringTable.GetString(2041);
                                break;
                            case 1:
                                text = StringTable.GetString(2156);
                                break;
                            case 3:
                                text = StringTable.GetString(2279);
                                break;
                            default:
                                text = StringTable.GetString(2382);
                                break;
                        }
                    }
                    break;
            }
            return text;
        }

        /// <summary>
        /// The nested comparisons split the speed values into ranges before testing for exact
        /// matches. Any speed not listed falls through to the same default code in every branch.
        /// </summary>
        protected byte GetBaudCode(INTERFACE_SPEED speed)
        {
            byte code = (byte)ConstantTable.GetInt32(6792);
            int value = (int)speed;
            if (value <= ConstantTable.GetInt32(6796))
            {
                if (value <= ConstantTable.GetInt32(6800))
                {
                    if (value == ConstantTable.GetInt32(6804))
                    {
                        code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6892));
                    }
                    else if (value == ConstantTable.GetInt32(6808))
                    {
                        code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6888));
                    }
                    else
                    {
                        code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6896));
                    }
                }
                else if (value == ConstantTable.GetInt32(6812))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6884));
                }
                else if (value == ConstantTable.GetInt32(6816))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6880));
                }
                else if (value == ConstantTable.GetInt32(6820))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6876));
                }
                else
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6896));
                }
            }
            else if (value <= ConstantTable.GetInt32(6824))
            {
                if (value == ConstantTable.GetInt32(6828))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6872));
                }
                else if (value == ConstantTable.GetInt32(6832))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6868));
                }
                else if (value == ConstantTable.GetInt32(6836))
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6864));
                }
                else
                {
                    code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6896));
                }
            }
            else if (value == ConstantTable.GetInt32(6840))
            {
                code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6860));
            }
            else if (value == ConstantTable.GetInt32(6844))
            {
                code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6856));
            }
            else if (value == ConstantTable.GetInt32(6848))
            {
                code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6852));
            }
            else
            {
                code = Convert.ToByte((ResponseCode)ConstantTable.GetInt32(6896));
            }
            return code;
        }

        internal override int GetCurrentSpeed()
        {
            return this.CurrentSpeed;
        }

        internal override int GetInterfaceInfo(InterfaceInfo info, ushort port = 2)
        {
            info = new InterfaceInfo();
            return ConstantTable.GetInt32(6900);
        }

        internal override int GetMaxBaud()
        {
            return Convert.ToInt32(this.MaxBaudRate);
        }

        internal override int GetPreviousSpeed()
        {
            return this.PreviousSpeed;
        }

        internal virtual string GetDeviceName()
        {
            return "";
        }

        /// <summary>
        /// Estimates the transfer time as byteCount times a per-byte factor divided by the rate,
        /// plus a fixed overhead. For example, with a factor of 10 and a rate of 9600, 960 bytes
        /// give 1 plus the overhead. A speed of zero uses a default rate instead, so there is never
        /// a division by zero.
        /// </summary>
        internal byte CalculateDelay(uint byteCount, INTERFACE_SPEED speed)
        {
            double rate = ConstantTable.GetDouble(6904);
            if (speed != 0)
            {
                rate = (int)speed;
            }
            double delay = (uint)((int)byteCount * ConstantTable.GetInt32(6912)) / rate + ConstantTable.GetDouble(6916);
            // One firmware uses its own per-byte factor and overhead, and the result replaces the
            // general estimate.
            if (this.FirmwareVersion == ConstantTable.GetInt32(6924))
            {
                delay = (uint)((int)byteCount * ConstantTable.GetInt32(6928)) / rate + ConstantTable.GetDouble(6932);
            }
            // The result is raised to a floor, padded when an explicit speed was given, and then
            // capped. The cap keeps the rounded value within the range of a byte, so
            // Convert.ToByte does not throw.
            if (delay < ConstantTable.GetDouble(6940))
            {
                delay = ConstantTable.GetDouble(6948);
            }
            if (speed != 0)
            {
                delay += ConstantTable.GetDouble(6956);
            }
            if (delay > ConstantTable.GetDouble(6964))
            {
                delay = ConstantTable.GetDouble(6972);
            }
            return Convert.ToByte(Math.Round(delay, ConstantTable.GetInt32(6980)));
        }

        /// <summary>
        /// Reads length bytes starting at address in frames of at most blockSize minus the frame
        /// overhead. The bytes come back in address order. The method returns early with what it
        /// has gathered so far if a frame fails. The address + length sum is computed unchecked, so
        /// if it wraps past uint.MaxValue, end ends up below address, no frame is sent, and an
        /// empty list is returned.
        /// </summary>
        internal virtual List<byte> ReadData(uint address, uint length, StepCode step, byte blockSize = 17, ushort port = 2)
        {
            byte mode = (byte)ConstantTable.GetInt32(6984);
            uint end = address + length;
            List<byte> result = new List<byte>();
            // A block size of zero would make the payload cap below zero or zero, so it is
            // replaced by the default from the table before any frame is built.
            if (blockSize == 0)
            {
                blockSize = (byte)ConstantTable.GetInt32(6988);
            }
            this.LastCommError = (ReadingKind)ConstantTable.GetInt32(6992);
            // Some steps are limited to a fixed block size unless the firmware is the one named
            // here. This override runs after the zero check, so it also wins over a block size the
            // caller passed in.
            if (this.FirmwareVersion != ConstantTable.GetInt32(6996) && (int)step == ConstantTable.GetInt32(7000))
            {
                blockSize = (byte)ConstantTable.GetInt32(7004);
            }
            // For this step on firmware other than the one named, the whole range goes through a
            // single ReadFromAddress query at a fixed offset from the address, instead of through
            // the chunked loops below.
            if (this.FirmwareVersion != ConstantTable.GetInt32(7008) && (int)step == ConstantTable.GetInt32(7012))
            {
                result.AddRange(this.ReadFromAddress((uint)(ConstantTable.GetInt32(7016) + (int)address), Convert.ToUInt16(length)));
            }
            else if ((int)step == ConstantTable.GetInt32(7020) || (int)step == 0 || (int)step == ConstantTable.GetInt32(7024) || (this.FirmwareVersion != ConstantTable.GetInt32(7028) && ((int)step == ConstantTable.GetInt32(7032) || (int)step == ConstantTable.GetInt32(7036)) && (this.FirmwareVersion != ConstantTable.GetInt32(7040) && (int)step != ConstantTable.GetInt32(7044))))
            {
                byte chunk = (byte)ConstantTable.GetInt32(7048);
                // Convert.ToByte throws OverflowException if blockSize is smaller than the
                // overhead subtracted here, so callers must pass a block size larger than that
                // overhead.
                byte maxChunk = Convert.ToByte(blockSize - ConstantTable.GetInt32(7052));
                while (address < end)
                {
                    // The last frame takes only what remains. For example, 40 bytes with a cap of
                    // 16 go out as frames of 16, 16 and 8. The remainder is never above the cap,
                    // so the byte conversion cannot overflow.
                    if (end - address > maxChunk)
                    {
                        chunk = maxChunk;
                    }
                    else
                    {
                        chunk = Convert.ToByte(end - address);
                    }
                    byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7056) != 0);
                    List<byte> response = new List<byte>();
                    SerialChannel channel;
                    // The step picks both the frame builder and the transfer mode byte. The
                    // register read narrows the address with Convert.ToByte, so register addresses
                    // above 255 throw instead of wrapping.
                    if ((int)step == ConstantTable.GetInt32(7060))
                    {
                        mode = Convert.ToByte((byte)ConstantTable.GetInt32(7064));
                        channel = PacketBuilder.CreateExtendedReadFrame(addressBytes, chunk);
                    }
                    else if ((int)step == 0 || (int)step == ConstantTable.GetInt32(7068))
                    {
                        mode = Convert.ToByte((byte)ConstantTable.GetInt32(7072));
                        channel = PacketBuilder.CreateMemoryReadFrame(addressBytes, chunk);
                    }
                    else if ((int)step == ConstantTable.GetInt32(7076))
                    {
                        mode = Convert.ToByte((byte)ConstantTable.GetInt32(7080));
                        channel = PacketBuilder.CreateTypedReadFrame(address, chunk, (ErrorCode2)ConstantTable.GetInt32(7084));
                    }
                    else
                    {
                        mode = Convert.ToByte((byte)ConstantTable.GetInt32(7088));
                        channel = PacketBuilder.CreateRegisterReadFrame(Convert.ToByte(address), chunk);
                    }
                    // Some steps return extra header bytes before the data. This same value is
                    // added both to the expected length and to the start offset of the slice, so
                    // the two always stay in step.
                    int headerExtra = ConstantTable.GetInt32(7092);
                    if ((int)step == ConstantTable.GetInt32(7096))
                    {
                        headerExtra = ConstantTable.GetInt32(7100);
                    }
                    response = this.ExchangeFrame(channel, Convert.ToUInt32(chunk + ConstantTable.GetInt32(7104) + headerExtra), port, mode);
                    channel.Dispose();
                    // Only a reply of exactly the expected size is accepted. Its payload is the
                    // chunk bytes that follow the header.
                    if (response.Count == chunk + ConstantTable.GetInt32(7108) + headerExtra)
                    {
                        result.AddRange(response.GetRange(ConstantTable.GetInt32(7112) + headerExtra, chunk));
                    }
                    else
                    {
                        ERROR_CODES error = ByteUtilities.ResolveErrorCode(this, response);
                        if (error == 0)
                        {
                            this.LastCommError = ReadingKind.RES_ERR_DATA_SIZE;
                        }
                        return result;
                    }
                    address += chunk;
                }
            }
            else
            {
                ushort chunk = (ushort)ConstantTable.GetInt32(7116);
                ushort maxChunk = (ushort)ConstantTable.GetInt32(7120);
                // On this chip the per-frame cap is different. For one step the cap is the whole
                // length, so the range is read in a single frame.
                if ((int)this.ChipID == ConstantTable.GetInt32(7124))
                {
                    maxChunk = (ushort)ConstantTable.GetInt32(7128);
                    if ((int)step == ConstantTable.GetInt32(7132))
                    {
                        maxChunk = (ushort)length;
                    }
                }
                while (address < end)
                {
                    if (end - address > maxChunk)
                    {
                        chunk = maxChunk;
                    }
                    else
                    {
                        chunk = Convert.ToUInt16(end - address);
                    }
                    uint frameAddress = address;
                    // The memory area is chosen by independent if statements rather than else-if.
                    // If several conditions matched, the last one would win, so keep the step
                    // values distinct when adding cases.
                    ErrorCode2 area = (ErrorCode2)ConstantTable.GetInt32(7136);
                    if ((int)step == ConstantTable.GetInt32(7140))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7144);
                    }
                    if ((int)step == ConstantTable.GetInt32(7148))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7152);
                    }
                    if ((int)step == ConstantTable.GetInt32(7156))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7160);
                    }
                    if ((int)step == ConstantTable.GetInt32(7164))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7168);
                    }
                    if ((int)step == ConstantTable.GetInt32(7172))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7176);
                    }
                    if ((int)step == ConstantTable.GetInt32(7180))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7184);
                    }
                    if ((int)step == ConstantTable.GetInt32(7188))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7192);
                    }
                    if ((int)step == ConstantTable.GetInt32(7196))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7200);
                    }
                    if ((int)step == ConstantTable.GetInt32(7204))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7208);
                    }
                    if ((int)step == ConstantTable.GetInt32(7212))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7216);
                    }
                    if ((int)step == ConstantTable.GetInt32(7220))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7224);
                    }
                    if ((int)step == ConstantTable.GetInt32(7228))
                    {
                        area = (ErrorCode2)ConstantTable.GetInt32(7232);
                    }
                    // On one chip, this area sits at an offset, so the address placed in the frame
                    // is shifted while the loop's own address is not.
                    if ((int)area == ConstantTable.GetInt32(7236))
                    {
                        if ((int)this.ChipID == ConstantTable.GetInt32(7240))
                        {
                            frameAddress += (uint)ConstantTable.GetInt32(7244);
                        }
                    }
                    SerialChannel channel = ReportHolder.Instance;
                    mode = Convert.ToByte((byte)ConstantTable.GetInt32(7248));
                    channel = PacketBuilder.CreateFrame(frameAddress, chunk, area);
                    List<byte> response = new List<byte>();
                    response = this.ExchangeFrame(channel, Convert.ToUInt32(chunk), port, mode);
                    channel.Dispose();
                    // On a size mismatch the raw reply is appended after the data already read,
                    // and the method stops. Callers can tell a failure by LastCommError, not by
                    // the length of the result.
                    if (response.Count == chunk + ConstantTable.GetInt32(7252))
                    {
                        result.AddRange(response.GetRange(ConstantTable.GetInt32(7256), chunk));
                    }
                    else
                    {
                        this.LastCommError = (ReadingKind)ConstantTable.GetInt32(7260);
                        result.AddRange(response);
                        return result;
                    }
                    address += chunk;
                    // This chip needs a pause between consecutive frames.
                    if ((int)this.ChipID == ConstantTable.GetInt32(7264))
                    {
                        Thread.Sleep(ConstantTable.GetInt32(7268));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends a verify frame on a fixed port and mode, then maps any error to one boolean and
        /// success to the other.
        /// </summary>
        internal virtual bool VerifyResponse(uint address, byte value, bool enable)
        {
            SerialChannel channel = PacketBuilder.CreateVerifyFrame(Convert.ToByte(address), value, enable);
            List<byte> response = new List<byte>();
            response = this.ExchangeFrame(channel, (uint)ConstantTable.GetInt32(7272), (ushort)ConstantTable.GetInt32(7276), (byte)ConstantTable.GetInt32(7280));
            channel.Dispose();
            ERROR_CODES error = ByteUtilities.ResolveErrorCode(this, response);
            if (error != 0)
            {
                return ConstantTable.GetInt32(7284) != 0;
            }
            return ConstantTable.GetInt32(7288) != 0;
        }

        /// <summary>
        /// The port is reset before the interface is enabled again.
        /// </summary>
        internal override void Restart()
        {
            this.ResetPort();
            this.SetEnabled(ConstantTable.GetInt32(7292) != 0);
        }

        /// <summary>
        /// Status bits are taken from fixed positions in the reply. The maximum and retry baud
        /// rates are reset to defaults on every call, and some firmware then overrides them below.
        /// </summary>
        internal virtual void ParseInterfaceInfo(InterfaceInfo info, SerialChannel channel)
        {
            info.StatusFlags = (INTERFACE_STATUS)ConstantTable.GetInt32(7296);
            if (ByteUtilities.IsBitSet(channel.ReceiveBuffer[ConstantTable.GetInt32(7300)], ConstantTable.GetInt32(7304)))
            {
                info.StatusFlags = (INTERFACE_STATUS)((int)info.StatusFlags | ConstantTable.GetInt32(7308));
            }
            this.MaxBaudCode = (ResponseCode)ConstantTable.GetInt32(7312);
            this.MaxBaudRate = (INTERFACE_SPEED)ConstantTable.GetInt32(7316);
            this.RetryBaudRate = (INTERFACE_SPEED)ConstantTable.GetInt32(7320);
            if (ByteUtilities.IsBitSet(channel.ReceiveBuffer[ConstantTable.GetInt32(7324)], ConstantTable.GetInt32(7328)))
            {
                info.StatusFlags = (INTERFACE_STATUS)((int)info.StatusFlags | ConstantTable.GetInt32(7332));
            }
            // The full identity is decoded only while FirmwareVersion is still 0, so it is read
            // from the first reply and kept. After that, only one firmware has its supply voltage
            // refreshed.
            if (this.FirmwareVersion == 0)
            {
                // The revision byte is split into its two halves to give the major and minor
                // revision.
                byte[] revision = ByteUtilities.SplitIntoBytes(channel.ReceiveBuffer[ConstantTable.GetInt32(7336)]);
                this.FirmwareVersion = channel.ReceiveBuffer[ConstantTable.GetInt32(7340)];
                this.RevisionMajor = revision[ConstantTable.GetInt32(7344)];
                this.RevisionMinor = revision[ConstantTable.GetInt32(7348)];
                // The data size limit depends on the firmware. A matching version sets one limit,
                // and any version above the threshold sets another.
                if (this.FirmwareVersion == ConstantTable.GetInt32(7352))
                {
                    this.MaxDataBytes = ConstantTable.GetInt32(7356);
                }
                if (this.FirmwareVersion > ConstantTable.GetInt32(7360))
                {
                    this.MaxDataBytes = ConstantTable.GetInt32(7364);
                }
                info.BatchID = StringJoiner2.Join(ByteUtilities.EncodeNibbles(channel.ReceiveBuffer.GetRange(ConstantTable.GetInt32(7368), ConstantTable.GetInt32(7372)), ConstantTable.GetInt32(7376) != 0), ByteUtilities.EncodeNibbles(channel.ReceiveBuffer.GetRange(ConstantTable.GetInt32(7380), ConstantTable.GetInt32(7384)), ConstantTable.GetInt32(7388) != 0));
                string[] versionParts = ArrayFactory2.Create(ConstantTable.GetInt32(7392));
                versionParts[ConstantTable.GetInt32(7396)] = this.FirmwareVersion.ToString();
                versionParts[ConstantTable.GetInt32(7400)] = StringTable.GetString(240);
                versionParts[ConstantTable.GetInt32(7404)] = this.RevisionMajor.ToString();
                versionParts[ConstantTable.GetInt32(7408)] = StringTable.GetString(240);
                versionParts[ConstantTable.GetInt32(7412)] = this.RevisionMinor.ToString();
                info.FirmwareVersion = StringJoiner.Concat(versionParts);
                if (this.FirmwareVersion == ConstantTable.GetInt32(7416))
                {
                    info.ProductID = StringTable.GetString(2441);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7420))
                {
                    info.ProductID = StringTable.GetString(2456);
                    info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7424);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7428))
                {
                    info.ProductID = StringTable.GetString(2475);
                    info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7432);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7436))
                {
                    info.ProductID = StringTable.GetString(2490);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7440))
                {
                    info.ProductID = StringTable.GetString(2503);
                    info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7444);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7448))
                {
                    // For this firmware, the major revision chooses the device type. One revision
                    // also switches ChipID, and that changes how ReadData and GetErrorMessage
                    // behave afterwards.
                    if (this.RevisionMajor == 0)
                    {
                        info.ProductID = StringTable.GetString(2530);
                        info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7452);
                    }
                    else if (this.RevisionMajor == ConstantTable.GetInt32(7456))
                    {
                        info.ProductID = StringTable.GetString(2530);
                        info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7460);
                        this.ChipID = (ModeKind)ConstantTable.GetInt32(7464);
                    }
                    else if (this.RevisionMajor == ConstantTable.GetInt32(7468))
                    {
                        info.ProductID = StringTable.GetString(2530);
                        info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7472);
                    }
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7476))
                {
                    this.MaxBaudCode = (ResponseCode)ConstantTable.GetInt32(7480);
                    this.MaxBaudRate = (INTERFACE_SPEED)ConstantTable.GetInt32(7484);
                    // The serial number is read from the cached response bytes, not from this
                    // channel. The text is trimmed at the first zero byte and used only if its
                    // byte sum exceeds the threshold. Otherwise the serial number is built from
                    // individual bytes with a format string.
                    byte[] serial = ByteUtilities.TrimAtZeroByte(this.responseBytes.GetRange(ConstantTable.GetInt32(7488), ConstantTable.GetInt32(7492)).ToArray());
                    if (serial != null && (int)ArrayHelper.GetLength(serial) > ConstantTable.GetInt32(7496))
                    {
                        info.SerialNumber = ByteUtilities.NormalizeSerial(serial);
                    }
                    else
                    {
                        string[] serialParts = ArrayFactory2.Create(ConstantTable.GetInt32(7500));
                        serialParts[ConstantTable.GetInt32(7504)] = this.responseBytes[ConstantTable.GetInt32(7508)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7512)] = this.responseBytes[ConstantTable.GetInt32(7516)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7520)] = this.responseBytes[ConstantTable.GetInt32(7524)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7528)] = this.responseBytes[ConstantTable.GetInt32(7532)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7536)] = this.responseBytes[ConstantTable.GetInt32(7540)].ToString();
                        info.SerialNumber = StringJoiner.Concat(serialParts);
                    }
                    // The supply voltage is a 16-bit value made from two bytes: the first byte is
                    // shifted up and the second is added.
                    info.InputVoltage = (ushort)((this.responseBytes[ConstantTable.GetInt32(7544)] << ConstantTable.GetInt32(7548)) + this.responseBytes[ConstantTable.GetInt32(7552)]);
                    info.ProductID = StringTable.GetString(2530);
                    info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7556);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7560))
                {
                    this.MaxBaudCode = (ResponseCode)ConstantTable.GetInt32(7564);
                    this.MaxBaudRate = (INTERFACE_SPEED)ConstantTable.GetInt32(7568);
                    byte[] serial = ByteUtilities.TrimAtZeroByte(this.responseBytes.GetRange(ConstantTable.GetInt32(7572), ConstantTable.GetInt32(7576)).ToArray());
                    if (serial != null && (int)ArrayHelper.GetLength(serial) > ConstantTable.GetInt32(7580))
                    {
                        info.SerialNumber = ByteUtilities.NormalizeSerial(serial);
                    }
                    else
                    {
                        string[] serialParts = ArrayFactory2.Create(ConstantTable.GetInt32(7584));
                        serialParts[ConstantTable.GetInt32(7588)] = this.responseBytes[ConstantTable.GetInt32(7592)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7596)] = this.responseBytes[ConstantTable.GetInt32(7600)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7604)] = this.responseBytes[ConstantTable.GetInt32(7608)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7612)] = this.responseBytes[ConstantTable.GetInt32(7616)].ToString(StringTable.GetString(2545));
                        serialParts[ConstantTable.GetInt32(7620)] = this.responseBytes[ConstantTable.GetInt32(7624)].ToString();
                        info.SerialNumber = StringJoiner.Concat(serialParts);
                    }
                    // This firmware also keeps a slice of the response bytes in lastResponseBytes.
                    this.lastResponseBytes = this.responseBytes.GetRange(ConstantTable.GetInt32(7628), ConstantTable.GetInt32(7632)).ToArray();
                    info.InputVoltage = (ushort)((this.responseBytes[ConstantTable.GetInt32(7636)] << ConstantTable.GetInt32(7640)) + this.responseBytes[ConstantTable.GetInt32(7644)]);
                    info.ProductID = StringTable.GetString(2530);
                    info.DeviceType = (INTERFACE_TYPE)ConstantTable.GetInt32(7648);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7652))
                {
                    info.ProductID = StringTable.GetString(2548);
                }
                else if (this.FirmwareVersion == ConstantTable.GetInt32(7656))
                {
                    info.ProductID = StringTable.GetString(2573);
                }
                else
                {
                    info.ProductID = StringTable.GetString(2614);
                }
            }
            else if (this.FirmwareVersion == ConstantTable.GetInt32(7660))
            {
                info.InputVoltage = (ushort)((this.responseBytes[ConstantTable.GetInt32(7664)] << ConstantTable.GetInt32(7668)) + this.responseBytes[ConstantTable.GetInt32(7672)]);
            }
        }

        internal virtual void SetDeviceMode(ushort mode)
        {
        }

        internal virtual ERROR_CODES ReadChipInfo()
        {
            List<byte> response = new List<byte>();
            SerialChannel channel = PacketBuilder.CreateChipInfoFrame();
            response = this.ExchangeFrame(channel, (uint)ConstantTable.GetInt32(7676), (ushort)ConstantTable.GetInt32(7680), Convert.ToByte((byte)ConstantTable.GetInt32(7684)));
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        internal virtual void SetBusy(bool busy)
        {
        }

        /// <summary>
        /// Wakes the device and switches to the working baud rate, then sends one query for length
        /// bytes at address. Passing skipWake skips both steps for a device that is already awake.
        /// The port argument also sets how many wake attempts are made, so a port of 0 sends no
        /// wake frame at all.
        /// </summary>
        internal virtual List<byte> QueryResponse(uint address, ushort length, DraveFenHandle handle, ushort port = 2, byte delayOverride = 0, INTERFACE_SPEED speed = default(INTERFACE_SPEED), bool skipWake = false)
        {
            this.LastCommError = (ReadingKind)ConstantTable.GetInt32(7688);
            int retries = Convert.ToInt32(port);
            byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7692) != 0);
            // The delay is scaled from the byte count and the speed. Any positive delayOverride
            // replaces it outright.
            byte delay = this.CalculateDelay(length, speed);
            if (delayOverride > ConstantTable.GetInt32(7696))
            {
                delay = delayOverride;
            }
            SerialChannel channel = PacketBuilder.CreateWakeFrame(delay);
            if (!skipWake)
            {
                // Wake attempts stop at the first attempt that leaves no communication error.
                // There is a pause before each attempt and after each failed one.
                while (retries != 0)
                {
                    Thread.Sleep(ConstantTable.GetInt32(7700));
                    this.SendRequest(channel, port, (uint)ConstantTable.GetInt32(7704), Convert.ToByte((byte)ConstantTable.GetInt32(7708)));
                    retries -= ConstantTable.GetInt32(7712);
                    if (this.LastCommError == 0)
                    {
                        break;
                    }
                    Thread.Sleep(ConstantTable.GetInt32(7716));
                }
                // The handle's poll timer is disabled before its interval is changed and enabled
                // again afterwards. The interval grows linearly with the delay, so longer reads
                // keep the poll from firing too early.
                if (handle != null)
                {
                    handle.CacheValid = ConstantTable.GetInt32(7720) != 0;
                    handle.LastActivityTime = DateTime.Now;
                    handle.PollTimer.Enabled = ConstantTable.GetInt32(7724) != 0;
                    handle.PollTimer.Interval = Convert.ToDouble(ConstantTable.GetInt32(7728) * delay + ConstantTable.GetInt32(7732));
                    handle.PollTimer.Enabled = ConstantTable.GetInt32(7736) != 0;
                }
                // If the wake fails, the wake frame's raw receive buffer is returned as is and no
                // query is sent.
                if (this.LastCommError != 0)
                {
                    this.UpdateErrorDetails(channel);
                    return channel.ReceiveBuffer;
                }
                // A speed of zero means the cradle's maximum rate and its reported code. Any other
                // speed is sent with a fixed code. In both cases the timing byte is derived from
                // the delay.
                if (speed == 0)
                {
                    this.SetBaudRate(this.MaxBaudRate, Convert.ToByte(this.MaxBaudCode), (byte)(delay * ConstantTable.GetInt32(7740)));
                }
                else
                {
                    this.SetBaudRate(speed, (byte)ConstantTable.GetInt32(7744), (byte)(delay * ConstantTable.GetInt32(7748)));
                }
            }
            channel = PacketBuilder.CreateQueryFrame(addressBytes, ByteUtilities.ToAddressBytes(length, ConstantTable.GetInt32(7752) != 0));
            // The timeout grows with the delay, so large reads at slow rates are not cut off.
            channel.TimeOutDelay = Convert.ToUInt32(ConstantTable.GetInt32(7756) + delay * ConstantTable.GetInt32(7760));
            this.SendRequest(channel, port, (uint)ConstantTable.GetInt32(7764), (byte)ConstantTable.GetInt32(7768));
            if (this.LastCommError != 0)
            {
                this.UpdateErrorDetails(channel);
            }
            List<byte> result = new List<byte>(channel.ReceiveBuffer.Count);
            // Framing bytes are skipped at both ends. Each remaining data byte is taken at a fixed
            // stride and decoded. A receive buffer shorter than the framing gives an empty list.
            for (int last = channel.ReceiveBuffer.Count - ConstantTable.GetInt32(7772), index = ConstantTable.GetInt32(7776); index < last; index += ConstantTable.GetInt32(7780))
            {
                result.Add(ByteUtilities.DecodeByte(channel.ReceiveBuffer[index]));
            }
            channel.Dispose();
            return result;
        }

        internal virtual List<byte> ReadFromAddress(uint address, ushort length)
        {
            SerialChannel channel = PacketBuilder.CreateQueryFrame(ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7784) != 0), ByteUtilities.ToAddressBytes(length, ConstantTable.GetInt32(7788) != 0));
            byte delay = this.CalculateDelay(length, (INTERFACE_SPEED)ConstantTable.GetInt32(7792));
            channel.TimeOutDelay = Convert.ToUInt32(ConstantTable.GetInt32(7796) + delay * ConstantTable.GetInt32(7800));
            this.SendRequest(channel, (ushort)ConstantTable.GetInt32(7804), (uint)ConstantTable.GetInt32(7808), (byte)ConstantTable.GetInt32(7812));
            if (this.LastCommError != 0)
            {
                this.UpdateErrorDetails(channel);
            }
            List<byte> result = new List<byte>(channel.ReceiveBuffer.Count);
            for (int last = channel.ReceiveBuffer.Count - ConstantTable.GetInt32(7816), index = ConstantTable.GetInt32(7820); index < last; index += ConstantTable.GetInt32(7824))
            {
                result.Add(ByteUtilities.DecodeByte(channel.ReceiveBuffer[index]));
            }
            channel.Dispose();
            return result;
        }

        /// <summary>
        /// The record kind chooses the frame builder, the mode byte and the expected reply length.
        /// Some kinds use the other address encoding. An unknown kind returns an error code without
        /// sending anything.
        /// </summary>
        internal virtual ERROR_CODES WriteData(uint address, List<byte> data, RecordKind kind, ushort port = 2)
        {
            byte mode = (byte)ConstantTable.GetInt32(7828);
            uint expectedLength = (uint)ConstantTable.GetInt32(7832);
            this.LastCommError = (ReadingKind)ConstantTable.GetInt32(7836);
            byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7840) != 0);
            byte[] alternateAddressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7844) != 0);
            List<byte> response = new List<byte>();
            SerialChannel channel;
            if ((int)kind == ConstantTable.GetInt32(7848))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7852));
                channel = PacketBuilder.CreateMemoryWriteFrame(addressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7856);
            }
            else if ((int)kind == 0)
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7860));
                channel = PacketBuilder.CreateConfigWriteFrame(addressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7864);
            }
            else if ((int)kind == ConstantTable.GetInt32(7868))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7872));
                channel = PacketBuilder.CreateRegisterWriteFrame(Convert.ToByte(address), data.ToArray());
                // The register reply echoes the data, so its expected length grows with the number
                // of bytes written.
                expectedLength = Convert.ToUInt32(ConstantTable.GetInt32(7876) + data.Count);
            }
            else if ((int)kind == ConstantTable.GetInt32(7880))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7884));
                channel = PacketBuilder.CreatePongFrame(addressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7888);
            }
            else if ((int)kind == ConstantTable.GetInt32(7892))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7896));
                channel = PacketBuilder.CreateBlockWriteFrame(alternateAddressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7900);
            }
            else if ((int)kind == ConstantTable.GetInt32(7904))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7908));
                channel = PacketBuilder.CreateSetupFrame(alternateAddressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7912);
            }
            else if ((int)kind == ConstantTable.GetInt32(7916))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7920));
                channel = PacketBuilder.CreateCommandFrame(alternateAddressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7924);
            }
            else if ((int)kind == ConstantTable.GetInt32(7928))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7932));
                channel = PacketBuilder.CreateRequestFrame(alternateAddressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7936);
            }
            else if ((int)kind == ConstantTable.GetInt32(7940))
            {
                mode = Convert.ToByte((byte)ConstantTable.GetInt32(7944));
                channel = PacketBuilder.CreateReplyFrame(alternateAddressBytes, data.ToArray());
                expectedLength = (uint)ConstantTable.GetInt32(7948);
            }
            else
            {
                return (ERROR_CODES)ConstantTable.GetInt32(7952);
            }
            response = this.ExchangeFrame(channel, expectedLength, port, mode);
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        internal virtual ERROR_CODES WriteConfigByte(uint address, byte value, ushort port = 2)
        {
            byte[] payload = ByteArrayFactory.Create(ConstantTable.GetInt32(7956));
            payload[ConstantTable.GetInt32(7960)] = value;
            SerialChannel channel;
            List<byte> response = new List<byte>();
            byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt32(7964) != 0);
            // Config byte writes are refused on this firmware, and nothing is sent.
            if (this.FirmwareVersion == ConstantTable.GetInt32(7968))
            {
                return (ERROR_CODES)ConstantTable.GetInt32(7972);
            }
            channel = PacketBuilder.CreateConfigWriteFrame(addressBytes, payload);
            response = this.ExchangeFrame(channel, (uint)ConstantTable.GetInt32(7976), port, Convert.ToByte((byte)ConstantTable.GetInt32(7980)));
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        internal virtual ERROR_CODES WriteRegister(uint address, byte value, ushort port = 2)
        {
            byte[] payload = ByteArrayFactory.Create(ConstantTable.GetInt32(7984));
            payload[ConstantTable.GetInt32(7988)] = value;
            SerialChannel channel;
            List<byte> response = new List<byte>();
            channel = PacketBuilder.CreateRegisterWriteFrame(Convert.ToByte(address), payload);
            response = this.ExchangeFrame(channel, (uint)ConstantTable.GetInt32(7992), port, Convert.ToByte((byte)ConstantTable.GetInt32(7996)));
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        /// <summary>
        /// Standard dispose pattern. The finalizer is suppressed once disposal has run.
        /// </summary>
        public virtual void Dispose()
        {
            this.Dispose2(ConstantTable.GetInt32(8000) != 0);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose2(bool disposing)
        {
            // The Disposed flag makes repeated calls do nothing after the first.
            if (!this.Disposed)
            {
                this.Disposed = ConstantTable.GetInt32(8004) != 0;
            }
        }

        ~PortDriver()
        {
            this.Dispose2(ConstantTable.GetInt32(8008) != 0);
        }
    }
}
