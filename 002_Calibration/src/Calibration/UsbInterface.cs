/*
 * Talks to a device through a Windows HID device path and overrides PortDriver's transfer methods.
 * Each request opens the path, sends one SerialChannel frame and closes the handle again. The
 * PortInfo constructor takes the path, device address and data-size limit from the port
 * description, and it can start a WMI device-change watcher whose handler sets Detached; most
 * transfer methods check Detached first and return early with a wrong-stick error. The larger
 * operations split work into chunks or blocks, build frames with PacketBuilder, pass them through
 * ExchangeFrame and judge each reply by its length or by ResolveErrorCode. LastCommError is the
 * shared result: SendRequest resets it at the start of every request, and callers read it
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.ComponentModel;

using System.Management;                  //Needed to reference the WMI code

using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32.SafeHandles;
using DraveFen.SDK.DraveFenIO;
using FTD2XX_NET;                          //Needed to access FTDI USB/UART DLL

namespace Calibration
{
    internal class UsbInterface : PortDriver
    {
        /// <summary>
        /// SetEnabled and SendRequest each open this with CreateFile and close it before returning,
        /// so between requests it holds a closed handle. IsReady only tests it for null or invalid.
        /// </summary>
        protected SafeFileHandle DeviceHandle;
        /// <summary>
        /// Created only by the PortInfo constructor. SetEnabled stores the handle info in it, and
        /// SendRequest passes it to every Transfer.
        /// </summary>
        protected CommandSequencer Settings;
        /// <summary>
        /// Taken from portInfo.Description. It is the CreateFile path for every open, and
        /// OnDeviceArrived compares it with the enumerated HID paths.
        /// </summary>
        protected string DevicePath;
        /// <summary>
        /// Chosen in the PortInfo constructor from the port's DeviceID and stamped on each outgoing
        /// channel.
        /// </summary>
        protected byte DeviceAddress;
        protected bool RequiresReset;

        /// <summary>
        /// Used by OnDeviceArrived to enumerate the device paths for the HID interface GUID.
        /// </summary>
        protected ArrivalMonitor Monitor;
        protected Guid InterfaceGuid;
        /// <summary>
        /// Raises OnDeviceArrived for every Win32_DeviceChangeEvent, not only for this device.
        /// </summary>
        protected ManagementEventWatcher Watcher;
        /// <summary>
        /// Written only by OnDeviceArrived, which runs on the watcher's event thread, and read by
        /// the transfer methods on the caller's thread.
        /// </summary>
        internal bool Detached;

        protected static ushort UsbVendorId;
        protected static ushort UsbProductId;

        /// <summary>
        /// Sets only the chip type. Settings, DevicePath and the watcher stay unset, so this
        /// instance is not ready for SendRequest.
        /// </summary>
        internal UsbInterface()
            : base()
        {
            InitializeState();
            ChipID = ModeKind.CHIP_TYPE_FT232HL;
        }

        /// <summary>
        /// Fills in the port details from portInfo. When skipWatcher is false, it also begins
        /// device-change monitoring before the rest of the fields are set.
        /// </summary>
        internal UsbInterface(DraveFen.SDK.DraveFenIO.PortInfo portInfo, bool skipWatcher)
            : base()
        {
            InitializeState();
            // The product id is the text after "PID_", so a DeviceType ending in "PID_ABCD" yields
            // "ABCD" joined after a table string. If "PID_" is absent, IndexOf gives -1 and the
            // substring starts at index 3.
            if (portInfo.DeviceType.Length > 5)
            {
                USB_PID = StringJoiner2.Join(StringTable.GetString(2945), portInfo.DeviceType.Substring(portInfo.DeviceType.IndexOf("PID_") + 4));
            }
            ChipID = ModeKind.CHIP_TYPE_FT232HL;
            // This is the default limit. The PortIndex test below can replace it.
            MaxDataBytes = ConstantTable.GetInt(9004);
            Settings = new CommandSequencer();
            Settings.FlagByte = (byte)ConstantTable.GetInt(9008);
            DevicePath = portInfo.Description;
            // With skipWatcher set, no watcher runs, so Detached stays false for the life of the
            // object.
            if (!skipWatcher)
            {
                StartWatching();
            }
            // Two DeviceID values share one bus address, and every other device gets the second
            // address.
            if ((int)portInfo.DeviceID == ConstantTable.GetInt(9012) || (int)portInfo.DeviceID == ConstantTable.GetInt(9016))
            {
                DeviceAddress = (byte)ConstantTable.GetInt(9020);
            }
            else
            {
                DeviceAddress = (byte)ConstantTable.GetInt(9024);
            }
            // Both sides are cast to uint, so the masked PortIndex is compared as an unsigned
            // value.
            if ((uint)((int)portInfo.PortIndex & ConstantTable.GetInt(9028)) > (uint)ConstantTable.GetInt(9032))
            {
                MaxDataBytes = ConstantTable.GetInt(9036);
            }
            SerialNumber = portInfo.SerialNumber;
        }

        /// <summary>
        /// Only the first call does any work. When disposing, it disposes the monitor and watcher
        /// and replaces them with shared holder instances instead of null, and Disposed is then
        /// taken from a table flag.
        /// </summary>
        protected override void Dispose2(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    if (Monitor != null)
                    {
                        Monitor.Dispose();
                        Monitor = SummaryHolder.Instance;
                    }
                    if (Watcher != null)
                    {
                        Watcher.Dispose();
                        Watcher = WmiEventWatcherHolder.Instance;
                    }
                }
                Disposed = ConstantTable.GetInt(8128) != 0;
            }
        }

        /// <summary>
        /// Creates the monitor before starting the watcher, because the event handler uses Monitor
        /// as soon as the first event arrives.
        /// </summary>
        protected void StartWatching()
        {
            this.Monitor = new ArrivalMonitor();
            this.Watcher = new ManagementEventWatcher();
            this.Watcher.Query = new WqlEventQuery(string.Format("SELECT * FROM Win32_DeviceChangeEvent"));
            this.Watcher.EventArrived += new EventArrivedEventHandler(OnDeviceArrived);
            this.Watcher.Start();
        }

        /// <summary>
        /// Re-enumerates all HID device paths on each device change and looks for this object's
        /// DevicePath among them. The result is turned into Detached through table constants.
        /// </summary>
        protected void OnDeviceArrived(object sender, EventArrivedEventArgs e)
        {
            Guid deviceGuid = Guid.Empty;
            string[] devicePaths = ArrayFactory2.Create(ConstantTable.GetInt(8132));
            NativeMethods.GetHidGuid(ref deviceGuid);
            bool found = false;
            try
            {
                // If enumeration throws, a table flag stands in for its result rather than letting
                // the exception escape the watcher thread.
                found = this.Monitor.GetDevicePaths(deviceGuid, ref devicePaths);
            }
            catch
            {
                found = ConstantTable.GetInt(8136) != 0;
            }
            bool missing = ConstantTable.GetInt(8140) != 0;
            try
            {
                if (found)
                {
                    // The loop's start and step come from the table, and null slots in the path
                    // array are skipped.
                    for (int i = ConstantTable.GetInt(8144); i < devicePaths.Length; i += ConstantTable.GetInt(8152))
                    {
                        if (devicePaths[i] != null)
                        {
                            if (StringChecks.AreEqual(devicePaths[i], this.DevicePath))
                            {
                                missing = ConstantTable.GetInt(8148) != 0;
                            }
                        }
                    }
                }
                // Any exception in the search is swallowed, and Detached then keeps its previous
                // value.
                Detached = ((missing ? 1 : 0) == ConstantTable.GetInt(8156));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the device path once to record ValidHandle, the HID interface GUID and the handle
        /// info in Settings, then closes the handle. The handle is closed even when the open
        /// failed.
        /// </summary>
        internal override void SetEnabled(bool enable = false)
        {
            DeviceHandle = NativeMethods.CreateFile(DevicePath, (uint)ConstantTable.GetInt(8160), ConstantTable.GetInt(8164), IntPtr.Zero, ConstantTable.GetInt(8168), ConstantTable.GetInt(8172), IntPtr.Zero);
            if (!DeviceHandle.IsInvalid)
            {
                ValidHandle = ConstantTable.GetInt(8176) != 0;
                NativeMethods.GetHidGuid(ref InterfaceGuid);
                Settings.Info = Settings.ReadHandleInfo(DeviceHandle);
                bool flushed = Settings.IsHandleValid(DeviceHandle);
            }
            DeviceHandle.Close();
        }

        internal override void ResetPort()
        {
        }

        /// <summary>
        /// Sends a single mode frame only when the stick is attached, FirmwareVersion matches one
        /// table value and RevisionMajor is below a limit.
        /// </summary>
        internal override void ConnectPort()
        {
            try
            {
                if (!Detached)
                {
                    if (FirmwareVersion == ConstantTable.GetInt(8180))
                    {
                        if (RevisionMajor < ConstantTable.GetInt(8184))
                        {
                            RequiresReset = ConstantTable.GetInt(8188) != 0;
                            SerialChannel channel = PacketBuilder.CreateModeFrame((byte)ConstantTable.GetInt(8192), ConstantTable.GetInt(8196) != 0);
                            this.SendRequest(channel, (ushort)ConstantTable.GetInt(8200), (uint)ConstantTable.GetInt(8204), (byte)ConstantTable.GetInt(8208));
                            channel.Dispose();
                            // Is set after the request whatever SendRequest reported, so callers
                            // see this code after a successful send too.
                            LastCommError = ReadingKind.USBIO_ERR_GEN_INCORRECT_DEVICE_IO30;
                        }
                    }
                }
            }
            finally
            {
                // The finally block closes any handle still left open, including when SendRequest
                // throws.
                if (DeviceHandle != null)
                {
                    if (!DeviceHandle.IsClosed)
                    {
                        DeviceHandle.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Two firmware values are handled by the base driver. Every other version writes a
        /// timestamped line with the version to the session log and reports the command as not
        /// supported.
        /// </summary>
        internal override ERROR_CODES SendCommand(uint address, List<byte> data, ushort timeout = 2)
        {
            if (FirmwareVersion == ConstantTable.GetInt(8216) || FirmwareVersion == ConstantTable.GetInt(8220))
            {
                return base.SendCommand(address, data, timeout);
            }
            string prefix = ByteUtilities.GetDefaultString();
            DateTime now = DateTime.Now;
            ByteUtilities.AppendSessionLog(StringJoiner4.Join(prefix, now.ToString(StringTable.GetString(2772)), StringTable.GetString(2789), FirmwareVersion.ToString()));
            LastCommError = ReadingKind.USBIO_ERR_COMMAND_NOT_SUPPORTED;
            return ERROR_CODES.USBIO_ERR_COMMAND_NOT_SUPPORTED;
        }

        /// <summary>
        /// Returns table-defined int codes. The checks run in this order: detached, zero
        /// MaxDataBytes, not ready, send failure and any exception, and each has its own code.
        /// </summary>
        internal override int GetInterfaceInfo(InterfaceInfo interfaceInfo, ushort timeout = 2)
        {
            if (Detached)
            {
                LastCommError = ReadingKind.USBIO_ERR_BRIDGE_WRONG_STICK;
                return ConstantTable.GetInt(8236);
            }
            try
            {
                if (MaxDataBytes == 0) // Not much we can do...
                {
                    LastCommError = ReadingKind.ERR_BUFFER_OVERFLOW;
                    return ConstantTable.GetInt(8244);
                }
                if (!IsReady())
                {
                    return ConstantTable.GetInt(8248);
                }
                SerialChannel channel = PacketBuilder.CreateInfoFrame(LEDMode);
                channel.DeviceAddress = DeviceAddress;
                // SendRequest opens and closes the device itself, so the IsReady check above did
                // not open anything.
                this.SendRequest(channel, timeout, (uint)ConstantTable.GetInt(8252), (byte)ConstantTable.GetInt(8256));
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    channel.Dispose();
                    return ConstantTable.GetInt(8260);
                }

                // For a long enough reply, responseBytes becomes a fixed-range copy with one byte
                // overwritten and check bytes added, computed over another range of the reply. A
                // short reply is kept as the channel's own list.
                if (channel.ReceiveBuffer.Count > ConstantTable.GetInt(8264)) // We have data...
                {
                    responseBytes = channel.ReceiveBuffer.GetRange(ConstantTable.GetInt(8268), ConstantTable.GetInt(8272));
                    responseBytes[ConstantTable.GetInt(8276)] = (byte)ConstantTable.GetInt(8280);
                    responseBytes.AddRange(ByteUtilities.ComputeCheckBytes(channel.ReceiveBuffer.GetRange(ConstantTable.GetInt(8284), ConstantTable.GetInt(8288)).ToArray()));
                }
                else
                {
                    responseBytes = channel.ReceiveBuffer;
                }
                ParseInterfaceInfo(interfaceInfo, channel);
                // The serial number parsed from the device replaces the one copied from PortInfo,
                // and GetDeviceName returns that value.
                SerialNumber = interfaceInfo.SerialNumber;
                if (FirmwareVersion == ConstantTable.GetInt(8292))
                {
                    // For one firmware value, the mode is changed with SetBusy and any error it
                    // left is cleared afterwards.
                    SetBusy(ConstantTable.GetInt(8296) != 0);
                    LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
                }
                channel.Dispose();
            }
            catch
            {
                // Any exception in the exchange or parsing is reported as a read failure.
                LastCommError = ReadingKind.USBIO_ERR_GEN_READFILE_FAILED;
                return ConstantTable.GetInt(8308);
            }
            return ConstantTable.GetInt(8312);
        }

        /// <summary>
        /// This is the PortInfo serial number until GetInterfaceInfo replaces it with the device's
        /// own.
        /// </summary>
        internal override string GetDeviceName()
        {
            return SerialNumber;
        }

        /// <summary>
        /// Builds a legacy read frame, or a default frame for revisions at or above a table value.
        /// SendRequest stamps DeviceAddress again, so the replacement frame also carries the
        /// address.
        /// </summary>
        internal override byte[] ReadBytes(byte mode = 0, ushort timeout = 2)
        {
            if (Detached)
            {
                LastCommError = ReadingKind.USBIO_ERR_BRIDGE_WRONG_STICK;
                return ByteArrayFactory.Create(ConstantTable.GetInt(8320));
            }
            SerialChannel channel = PacketBuilder.CreateLegacyReadFrame(mode);
            channel.DeviceAddress = DeviceAddress;
            if (RevisionMajor >= ConstantTable.GetInt(8324))
            {
                channel = PacketBuilder.CreateDefaultFrame(mode);
            }
            try
            {
                this.SendRequest(channel, timeout, (uint)ConstantTable.GetInt(8328), System.Convert.ToByte(ConstantTable.GetInt(8332)));
                // On newer revisions, a reported error is cleared when one reply byte differs from
                // a table value, so such replies count as successful reads.
                if (RevisionMajor >= ConstantTable.GetInt(8336))
                {
                    if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                    {
                        if (channel.ReceiveBuffer[ConstantTable.GetInt(8340)] != ConstantTable.GetInt(8344))
                        {
                            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
                        }
                    }
                }
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    UpdateErrorDetails(channel);
                }
                // The caller gets a copy of the receive buffer, so disposing the channel
                // afterwards does not affect it.
                List<byte> result = new List<byte>();
                result.AddRange(channel.ReceiveBuffer);
                channel.Dispose();
                return result.ToArray();
            }
            catch
            {
                // After an exception, a table-sized array comes back and LastCommError tells the
                // caller the read failed.
                LastCommError = ReadingKind.USBIO_ERR_GEN_NON_READ;
            }
            channel.Dispose();
            return ByteArrayFactory.Create(ConstantTable.GetInt(8356));
        }

        /// <summary>
        /// Does not touch the device. It checks Detached, then whether the handle is null or
        /// invalid, sets LastCommError for either failure and returns table flags.
        /// </summary>
        internal override bool IsReady()
        {
            try
            {
                if (Detached)
                {
                    LastCommError = ReadingKind.USBIO_ERR_BRIDGE_WRONG_STICK;
                    return ConstantTable.GetInt(8364) != 0;
                }
                if (DeviceHandle == null || DeviceHandle.IsInvalid)
                {
                    LastCommError = ReadingKind.USBIO_ERR_GEN_DRIVER;
                    return ConstantTable.GetInt(8372) != 0;
                }
                return ConstantTable.GetInt(8376) != 0;
            }
            catch
            {
                LastCommError = ReadingKind.USBIO_ERR_GEN_DRIVER;
                return ConstantTable.GetInt(8384) != 0;
            }
        }

        /// <summary>
        /// Gives firmware below a threshold, and the 2K and 4K erase codes, to the base driver. For
        /// one firmware value only the 64K, plain block and TAG codes stay here.
        /// </summary>
        internal override List<byte> ReadData(uint address, uint length, StepCode code, byte packetSize = 17, ushort timeout = 2)
        {
            if (FirmwareVersion < ConstantTable.GetInt(8388) || code == StepCode.Error_Erase_Blk_2K || code == StepCode.Error_Erase_Blk_4K)
            {
                return base.ReadData(address, length, code, packetSize, timeout);
            }
            if (FirmwareVersion == ConstantTable.GetInt(8400) && code != StepCode.Error_Erase_Blk_64K && code != StepCode.Error_Erase_Blk && code != StepCode.Error_Erase_TAG)
            {
                return base.ReadData(address, length, code, packetSize, timeout);
            }
            byte command = (byte)ConstantTable.GetInt(8412);
            // This sum is uint, so if address plus length wraps past the maximum, end is below
            // address and the loop reads nothing.
            uint end = address + length;
            List<byte> result = new List<byte>();
            if (packetSize == 0)
            {
                // A zero packetSize is replaced by a table default before the chunk size is
                // derived from it.
                packetSize = (byte)ConstantTable.GetInt(8416);
            }
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            // The 2K and 4K codes went to the base driver above, so in practice this loop runs for
            // the 64K and plain block codes.
            if (code == StepCode.Error_Erase_Blk_64K || code == StepCode.Error_Erase_Blk || code == StepCode.Error_Erase_Blk_2K || code == StepCode.Error_Erase_Blk_4K)
            {
                byte chunk = (byte)ConstantTable.GetInt(8436);
                // The framing overhead is taken off the packet size. Convert.ToByte throws
                // OverflowException if that result is negative or above 255.
                byte maxChunk = System.Convert.ToByte(packetSize - ConstantTable.GetInt(8440));
                while (address < end)
                {
                    if (Detached) // If not connected fast break out !
                    {
                        LastCommError = ReadingKind.USBIO_ERR_BRIDGE_WRONG_STICK;
                        return result;
                    }
                    // With a maximum chunk of 16 and a length of 40, the chunks are 16, 16 and 8.
                    if (end - address > maxChunk)
                    {
                        chunk = maxChunk;
                    }
                    else
                    {
                        chunk = System.Convert.ToByte(end - address);
                    }
                    byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt(8448) != 0);
                    List<byte> response = new List<byte>();
                    SerialChannel channel;
                    if (code == StepCode.Error_Erase_Blk_64K)
                    {
                        command = System.Convert.ToByte(ConstantTable.GetInt(8456));
                        channel = PacketBuilder.CreateEraseBlock64KFrame(addressBytes, chunk);

                    }
                    else if (code == StepCode.Error_Erase_Blk)
                    {
                        command = System.Convert.ToByte(ConstantTable.GetInt(8460));
                        channel = PacketBuilder.CreateEraseBlockFrame(addressBytes, chunk);

                    }
                    else if (code == StepCode.Error_Erase_Blk_2K)
                    {
                        command = System.Convert.ToByte(ConstantTable.GetInt(8468));
                        channel = PacketBuilder.CreateFrame(address, chunk, ErrorCode2.Standard);
                    }
                    else if (code == StepCode.Error_Erase_Blk_4K)
                    {
                        command = System.Convert.ToByte(ConstantTable.GetInt(8480));
                        channel = PacketBuilder.CreateFrame(address, chunk, ErrorCode2.Standard);
                    }
                    else
                    {
                        command = System.Convert.ToByte(ConstantTable.GetInt(8488));
                        channel = PacketBuilder.CreateEraseTagFrame(System.Convert.ToByte(address), chunk);
                    }
                    // Each chunk is asked for with the framing bytes added to its expected length.
                    // Only a reply of exactly chunk plus framing bytes is accepted, and the
                    // payload is then cut out of it.
                    response = ExchangeFrame(channel, System.Convert.ToUInt32(chunk + ConstantTable.GetInt(8492)), timeout, command);
                    channel.Dispose();
                    if (response.Count == chunk + ConstantTable.GetInt(8496))
                    {
                        result.AddRange(response.GetRange(ConstantTable.GetInt(8500), chunk));
                    }
                    else
                    {
                        // The error check runs on the failed reply. When it reports success, the
                        // reply's wrong size is the error; either way the read stops here rather
                        // than leave a gap in the result.
                        ERROR_CODES error = ByteUtilities.ResolveErrorCode(this, response);
                        if (error == ERROR_CODES.SUCCESS)
                        {
                            LastCommError = ReadingKind.RES_ERR_DATA_SIZE;
                        }
                        return result;
                    }
                    // The address moves on only after a chunk has been accepted, so the result
                    // always holds whole chunks that follow one another.
                    address += chunk;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the channel's own ReceiveBuffer list on every path: when detached, after an
        /// error and after an exception. Callers judge success by LastCommError or by the length of
        /// the reply.
        /// </summary>
        internal override List<byte> ExchangeFrame(SerialChannel channel, uint expectedLength, ushort timeout, byte command = 0)
        {
            if (Detached) // If not connected fast break out !
            {
                LastCommError = ReadingKind.USBIO_ERR_BRIDGE_WRONG_STICK;
                return channel.ReceiveBuffer;
            }
            try
            {
                this.SendRequest(channel, timeout, expectedLength, command);
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    UpdateErrorDetails(channel);
                }
                return channel.ReceiveBuffer;
            }
            catch
            {
                LastCommError = ReadingKind.USBIO_ERR_GEN_NON_READ;
                return channel.ReceiveBuffer;
            }
        }

        /// <summary>
        /// Opens the device path, runs one Transfer on the frame and closes the handle. Clearing
        /// LastCommError and ErrorDetails first means the results describe only this request,
        /// unless IsReady sets an error and the method returns before opening.
        /// </summary>
        internal override void SendRequest(SerialChannel channel, ushort timeout, uint expectedLength = 0u, byte command = 0)
        {
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            ErrorDetails = string.Empty;
            if (!IsReady())
            {
                return;
            }
            try
            {
                this.DeviceHandle = NativeMethods.CreateFile(DevicePath, (uint)ConstantTable.GetInt(8516), ConstantTable.GetInt(8520), IntPtr.Zero, ConstantTable.GetInt(8524), ConstantTable.GetInt(8528), IntPtr.Zero);
                if (DeviceHandle.IsInvalid)
                {
                    DeviceHandle.Close();
                    LastCommError = ReadingKind.FAIL_OPEN_PORT;
                    return;
                }
                // Settings checks the freshly opened handle before the transfer uses it.
                bool flushed = Settings.IsHandleValid(DeviceHandle);
                channel.DeviceAddress = DeviceAddress;
                // Transfer's return value becomes LastCommError. The ReadResponse result is
                // labelled with the device path and is not used to change that error.
                LastCommError = channel.Transfer(channel, timeout, DraveFen.SDK.DraveFenIO.INTERFACE_TYPE.HID, expectedLength, DeviceHandle, Settings, command);
                ReadingKind responseCode = channel.ReadResponse(StringJoiner2.Join(StringTable.GetString(2912), DevicePath));
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    UpdateErrorDetails(channel);
                }
                DeviceHandle.Close();
            }
            catch
            {
                // Any exception here is reported as port in use; an open that fails without one
                // is reported as a failed open above.
                LastCommError = ReadingKind.USBIO_ERR_GEN_PORT_USED;
            }
        }

        /// <summary>
        /// Fills ErrorDetails only when it is empty, and SendRequest clears it, so the text
        /// describes the first failure of the current request. The incorrect-device error is
        /// described by a reply byte formatted between two table strings when the reply is long
        /// enough, and otherwise by the enum name.
        /// </summary>
        internal override void UpdateErrorDetails(SerialChannel channel)
        {
            if (LastCommError == ReadingKind.USBIO_ERR_GEN_INCORRECT_DEVICE_IO30)
            {
                if (StringChecks.AreEqual(ErrorDetails, ""))
                {
                    if (channel != null)
                    {
                        if (channel.ReceiveBuffer.Count > ConstantTable.GetInt(8544))
                        {
                            string prefix = StringTable.GetString(2939);
                            byte code = channel.ReceiveBuffer[ConstantTable.GetInt(8548)];
                            ErrorDetails = ErrorFormatter.Concat(prefix, code.ToString(StringTable.GetString(2545)), StringTable.GetString(2942));
                        }
                        else
                        {
                            ErrorDetails = LastCommError.ToString();
                        }
                    }
                    else
                    {
                        ErrorDetails = LastCommError.ToString();
                    }
                }
            }
            else if (StringChecks.AreEqual(ErrorDetails, ""))
            {
                ErrorDetails = LastCommError.ToString();
            }
        }


        /// <summary>
        /// Only one mode value changes MaxDataBytes, and any other value leaves it unchanged.
        /// </summary>
        internal override void SetDeviceMode(ushort mode)
        {
            if (mode == ConstantTable.GetInt(8552))
            {
                MaxDataBytes = ConstantTable.GetInt(8556);
            }
        }

        /// <summary>
        /// Records the old and new speed before sending, so PreviousSpeed and CurrentSpeed are
        /// updated even if the frame fails. A zero baudCode is replaced by the code GetBaudCode
        /// maps to the speed.
        /// </summary>
        internal override ReadingKind SetBaudRate(DraveFen.SDK.DraveFenIO.INTERFACE_SPEED speed, byte baudCode, byte delay = 0)
        {
            PreviousSpeed = CurrentSpeed;
            CurrentSpeed = (int)speed;
            if (baudCode == 0)
            {
                baudCode = GetBaudCode(speed);
            }
            SerialChannel channel = PacketBuilder.CreateBaudRateFrame(baudCode, (byte)ConstantTable.GetInt(8560));
            this.SendRequest(channel, (ushort)ConstantTable.GetInt(8564), (uint)ConstantTable.GetInt(8568), (byte)ConstantTable.GetInt(8572));
            channel.Dispose();
            // Both branches return LastCommError as SendRequest left it.
            if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
            {
                return LastCommError;
            }
            return ReadingKind.USBIO_ERR_SUCCESS;
        }

        /// <summary>
        /// Does nothing for one firmware value. For a second value it acts only at one specific
        /// revision, and every other firmware sends a mode frame carrying the busy flag.
        /// </summary>
        internal override void SetBusy(bool busy)
        {
            if (FirmwareVersion != ConstantTable.GetInt(8580))
            {
                if (FirmwareVersion != ConstantTable.GetInt(8584) || RevisionMajor != ConstantTable.GetInt(8588))
                {
                    RequiresReset = ConstantTable.GetInt(8592) != 0;
                    SerialChannel channel = PacketBuilder.CreateModeFrame((byte)ConstantTable.GetInt(8596), busy);
                    this.SendRequest(channel, (ushort)ConstantTable.GetInt(8600), (uint)ConstantTable.GetInt(8604), (byte)ConstantTable.GetInt(8608));
                    channel.Dispose();
                    if (busy)
                    {
                        // Pauses only when entering the busy state, so the caller's next request
                        // comes after a fixed delay.
                        System.Threading.Thread.Sleep(ConstantTable.GetInt(8612));
                    }
                }
            }
        }

        /// <summary>
        /// Runs in two phases. It first wakes the device and sets the baud rate, unless skipWake is
        /// set, then reads the range in chunks. The timeout doubles as the number of wake attempts,
        /// so a timeout of zero makes no wake attempt and goes on as if the wake had succeeded.
        /// </summary>
        internal override List<byte> QueryResponse(uint address, ushort length, DraveFen.SDK.DraveFenIO.DraveFenHandle handle, ushort timeout = 2, byte delay = 0, DraveFen.SDK.DraveFenIO.INTERFACE_SPEED speed = DraveFen.SDK.DraveFenIO.INTERFACE_SPEED.Automatic, bool skipWake = false)
        {
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            int retries = System.Convert.ToInt32(timeout);
            byte wakeDelay = CalculateDelay(length, speed);
            SerialChannel wakeChannel = PacketBuilder.CreateWakeFrame(wakeDelay);
            DateTime startTime = DateTime.Now;
            ushort chunk = (ushort)ConstantTable.GetInt(8672);
            ushort maxChunk = (ushort)ConstantTable.GetInt(8676);
            uint end = address + length;
            List<byte> result = new List<byte>(length + ConstantTable.GetInt(8680));
            // The FT232HL chip type, set by both constructors, allows a larger chunk size.
            if (ChipID == ModeKind.CHIP_TYPE_FT232HL)
            {
                maxChunk = (ushort)ConstantTable.GetInt(8688);
            }
            if (!skipWake)
            {
                while (retries != 0)
                {
                    this.SendRequest(wakeChannel, timeout, (uint)ConstantTable.GetInt(8620), System.Convert.ToByte(ConstantTable.GetInt(8624)));
                    // Each attempt uses up a table-set amount of the retry count, and a pause
                    // separates failed attempts.
                    retries -= ConstantTable.GetInt(8628);
                    if (LastCommError == ReadingKind.USBIO_ERR_SUCCESS)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(ConstantTable.GetInt(8632));
                }

                handle.CacheValid = ConstantTable.GetInt(8636) != 0;
                handle.LastActivityTime = DateTime.Now;
                handle.PollTimer.Enabled = ConstantTable.GetInt(8640) != 0; // Start UI watchdog timer and reset it !
                // The watchdog interval grows with the wake delay. A table factor times wakeDelay
                // is added to 1000 milliseconds.
                handle.PollTimer.Interval = System.Convert.ToDouble((ConstantTable.GetInt(8644) * wakeDelay) + 1000);
                handle.PollTimer.Enabled = ConstantTable.GetInt(8652) != 0;


                // If the last wake attempt failed, the wake reply is returned as a copy, because
                // the wake channel is disposed before returning.
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    UpdateErrorDetails(wakeChannel);
                    List<byte> failed = new List<byte>(wakeChannel.ReceiveBuffer.Count);
                    failed.AddRange(wakeChannel.ReceiveBuffer);
                    wakeChannel.Dispose();
                    return failed;
                }
                // Automatic speed switches to the driver's maximum baud rate and code, while a
                // fixed speed uses a table code. Both pass a delay scaled from wakeDelay.
                if (speed == INTERFACE_SPEED.Automatic)
                {
                    ReadingKind speedResult = SetBaudRate(this.MaxBaudRate, System.Convert.ToByte(MaxBaudCode), (byte)(wakeDelay * ConstantTable.GetInt(8656)));
                }
                else
                {
                    ReadingKind speedResult = SetBaudRate(speed, (byte)ConstantTable.GetInt(8660), (byte)(wakeDelay * ConstantTable.GetInt(8664)));
                }
            }
            wakeChannel.Dispose();
            // This reset clears any error from the wake or the baud-rate change, so a failed speed
            // change does not stop the read.
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            while (address < end)
            {
                if (end - address > maxChunk)
                {
                    chunk = maxChunk;
                }
                else
                {
                    chunk = System.Convert.ToUInt16(end - address);
                }
                uint addr = address;
                // Addresses below a table limit have a fixed table offset added before the frame
                // is built. The range itself is still counted from the caller's address.
                if (addr < (uint)ConstantTable.GetInt(8692))
                {
                    addr += (uint)ConstantTable.GetInt(8696);
                }
                byte command = System.Convert.ToByte(ConstantTable.GetInt(8700));
                SerialChannel channel = PacketBuilder.CreateFrame(addr, chunk, ErrorCode2.Standard);
                List<byte> response = new List<byte>(chunk + ConstantTable.GetInt(8708));
                response = ExchangeFrame(channel, System.Convert.ToUInt32(chunk), (ushort)ConstantTable.GetInt(8712), command);
                channel.Dispose();
                // A reply with the wrong size is reported as a timeout, and the whole raw reply,
                // framing bytes included, is appended before returning.
                if (response.Count == chunk + ConstantTable.GetInt(8716))
                {
                    result.AddRange(response.GetRange(ConstantTable.GetInt(8720), chunk));
                }
                else
                {
                    LastCommError = ReadingKind.USBIO_ERR_GEN_TIMEOUT;
                    result.AddRange(response);
                    return result;
                }
                if (LastCommError != ReadingKind.USBIO_ERR_SUCCESS)
                {
                    return result;
                }
                address += chunk;
            }
            // The final size check is only reached when every chunk succeeded. It catches a total
            // that still differs from the requested length.
            if (result.Count != length)
            {
                LastCommError = ReadingKind.RES_ERR_DATA_SIZE;
            }
            return result;
        }

        /// <summary>
        /// Addresses above a table limit go to the base driver. Lower ones are read in a single
        /// frame with no chunking, so length is bounded only by its ushort type.
        /// </summary>
        internal override List<byte> ReadFromAddress(uint address, ushort length)
        {
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            if (address > (uint)ConstantTable.GetInt(8736))
            {
                return base.ReadFromAddress(address, length);
            }
            byte command = System.Convert.ToByte(ConstantTable.GetInt(8740));
            SerialChannel channel = PacketBuilder.CreateFrame(address, length, ErrorCode2.Standard);
            List<byte> response = new List<byte>(length + ConstantTable.GetInt(8748));
            // The wait passed here is a fixed table timeout, not one chosen by the caller.
            response = ExchangeFrame(channel, length, (ushort)ConstantTable.GetInt(8752), command);
            channel.Dispose();
            if (response.Count != length + ConstantTable.GetInt(8756))
            {
                LastCommError = ReadingKind.RES_ERR_DATA_SIZE;
                // A reply shorter than the framing bytes holds no data.
                if (response.Count < ConstantTable.GetInt(8768))
                {
                    return new List<byte>();
                }
            }
            // The framing bytes are stripped whatever the reply length was.
            return response.GetRange(ConstantTable.GetInt(8764), response.Count - ConstantTable.GetInt(8768));
        }

        /// <summary>
        /// Checks IsReady before the firmware test, so even firmware handled by the base driver
        /// gets the driver error when the stick is detached or the handle is bad.
        /// </summary>
        internal override ERROR_CODES WriteData(uint address, List<byte> data, RecordKind kind, ushort timeout = 2)
        {
            if (!IsReady())
            {
                return ERROR_CODES.USBIO_ERR_GEN_DRIVER;
            }
            if (FirmwareVersion == ConstantTable.GetInt(8776) || FirmwareVersion == ConstantTable.GetInt(8780))
            {
                return base.WriteData(address, data, kind, timeout);
            }
            byte command = (byte)ConstantTable.GetInt(8784);
            uint expectedLength = (uint)ConstantTable.GetInt(8788);
            LastCommError = ReadingKind.USBIO_ERR_SUCCESS;
            List<byte> response = new List<byte>();
            command = System.Convert.ToByte(ConstantTable.GetInt(8796));
            int position = (int)address;
            int remaining = data.Count;
            int blockLength = ConstantTable.GetInt(8800);
            // Sends the data in blocks until the remaining count reaches the table threshold.
            // Position is the absolute address and remaining is the number of bytes not yet sent.
            while (remaining > ConstantTable.GetInt(8924))
            {
                byte[] addressBytes;
                // On newer revisions, Notify records are addressed at a table offset added to the
                // position.
                if (RevisionMajor >= ConstantTable.GetInt(8804) && kind == RecordKind.Notify)
                {
                    addressBytes = ByteUtilities.ToAddressBytes((uint)(ConstantTable.GetInt(8812) + position), ConstantTable.GetInt(8816) != 0);
                }
                else
                {
                    addressBytes = ByteUtilities.ToAddressBytes((uint)position, ConstantTable.GetInt(8820) != 0);
                }
                // Each block ends at the next boundary of a fixed table size. If that size were
                // 256 with no offset, position 0x1F0 would give 256 - 0xF0 = 16 bytes, and the
                // next block would start aligned at 0x200.
                blockLength = ConstantTable.GetInt(8824) - ((position + ConstantTable.GetInt(8828)) % ConstantTable.GetInt(8832));
                if (blockLength > remaining)
                {
                    blockLength = remaining;
                }
                // Position minus the starting address gives the index into data, so the first
                // block reads from index 0.
                byte[] payload = data.GetRange(position - (int)address, blockLength).ToArray();
                SerialChannel frame;
                // The record kind picks both the frame builder and the reply length to expect. An
                // unknown kind returns a data-size error before that block is sent.
                if (kind == RecordKind.Notify)
                {
                    frame = PacketBuilder.CreateNotifyFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8840);
                }
                else if (kind == RecordKind.Ping)
                {
                    frame = PacketBuilder.CreatePingFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8844);
                }
                else if (kind == RecordKind.Login)
                {
                    frame = PacketBuilder.CreateLoginFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8852);
                }
                else if (kind == RecordKind.Sync)
                {
                    frame = PacketBuilder.CreateSyncFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8860);
                }
                else if (kind == RecordKind.Status)
                {
                    frame = PacketBuilder.CreateStatusFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8868);
                }
                else if (kind == RecordKind.Reset)
                {
                    frame = PacketBuilder.CreateResetFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8876);
                }
                else if (kind == RecordKind.Data)
                {
                    frame = PacketBuilder.CreateDataFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8884);
                }
                else if (kind == RecordKind.Pong)
                {
                    frame = PacketBuilder.CreatePongFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8892);
                }
                else if (kind == RecordKind.Request)
                {
                    frame = PacketBuilder.CreateRequestFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8900);
                }
                else if (kind == RecordKind.Reply)
                {
                    frame = PacketBuilder.CreateReplyFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8908);
                }
                else if (kind == RecordKind.Ack)
                {
                    frame = PacketBuilder.CreateAckFrame(addressBytes, payload);
                    expectedLength = (uint)ConstantTable.GetInt(8916);
                }
                else
                {
                    return ERROR_CODES.RES_ERR_DATA_SIZE;
                }
                frame.DeviceAddress = DeviceAddress;
                // Position and remaining move forward before the exchange. A failure therefore
                // returns with earlier blocks already written and this block counted as sent.
                position += blockLength;
                remaining -= blockLength;
                response = ExchangeFrame(frame, expectedLength, timeout, command);
                frame.Dispose();
                // The first block that ResolveErrorCode rejects stops the write and returns its
                // error.
                ERROR_CODES error = ByteUtilities.ResolveErrorCode(this, response);
                if (error != ERROR_CODES.SUCCESS)
                {
                    return error;
                }
            }
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Writes one byte as a Ping frame with a table-sized payload holding the value at a table
        /// index. The result comes from ResolveErrorCode on the reply, and two firmware values go
        /// to the base driver instead.
        /// </summary>
        internal override ERROR_CODES WriteConfigByte(uint address, byte value, ushort timeout = 2)
        {
            if (FirmwareVersion == ConstantTable.GetInt(8932) || FirmwareVersion == ConstantTable.GetInt(8936))
            {
                return base.WriteConfigByte(address, value, timeout);
            }
            byte[] payload = ByteArrayFactory.Create(ConstantTable.GetInt(8940));
            payload[ConstantTable.GetInt(8944)] = value;
            SerialChannel channel = PacketBuilder.CreatePingFrame(ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt(8948) != 0), payload);
            channel.DeviceAddress = DeviceAddress;
            List<byte> response = new List<byte>();
            response = ExchangeFrame(channel, (uint)ConstantTable.GetInt(8952), timeout, System.Convert.ToByte(ConstantTable.GetInt(8956)));
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }

        /// <summary>
        /// Writes one register value the same way WriteConfigByte does, but as a Sync frame with
        /// its own table-set reply length and command byte.
        /// </summary>
        internal override ERROR_CODES WriteRegister(uint address, byte value, ushort timeout = 2)
        {
            if (FirmwareVersion == ConstantTable.GetInt(8960) || FirmwareVersion == ConstantTable.GetInt(8964))
            {
                return base.WriteRegister(address, value, timeout);
            }
            byte[] payload = ByteArrayFactory.Create(ConstantTable.GetInt(8968));
            payload[ConstantTable.GetInt(8972)] = value;
            byte[] data = payload;
            List<byte> response = new List<byte>();
            byte[] addressBytes = ByteUtilities.ToAddressBytes(address, ConstantTable.GetInt(8976) != 0);
            SerialChannel channel = PacketBuilder.CreateSyncFrame(addressBytes, data);
            channel.DeviceAddress = DeviceAddress;
            response = ExchangeFrame(channel, (uint)ConstantTable.GetInt(8980), timeout, System.Convert.ToByte(ConstantTable.GetInt(8984)));
            channel.Dispose();
            return ByteUtilities.ResolveErrorCode(this, response);
        }
    }
}
