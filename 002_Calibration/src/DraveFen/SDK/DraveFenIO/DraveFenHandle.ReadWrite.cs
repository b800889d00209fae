/*
 * Manages one device's memory: opening and authenticating it, reading byte ranges, timing
 * diagnostic reads, building and writing data images, and checking calibration. The methods share
 * the handle's ErrorCode, device, Channel and Session. Several methods branch on the ErrorCode
 * that earlier calls left behind, so the order of calls matters. Writes first patch the device's
 * AccumulatedData buffer in place and then push the changes through WriteDelta on the channel.
 * ValidateCalibration rechecks calibration and can clear earlier corruption codes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Diagnostics;

using DraveFenIOPrivate;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Class that represents a DraveFen device. Instantiate one instance per device.
    /// </summary>
    public partial class DraveFenHandle : BaseObject, IDisposable
    {
        #region "Initialize"

        /// <summary>
        /// Opens the device prior to use.
        /// </summary>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES OpenDevice()
        {
            // Stores the access check in ErrorCode, and any code other than SUCCESS ends the open
            // here.
            this.ErrorCode = this.CheckAccess(true);
            if (this.ErrorCode != ERROR_CODES.SUCCESS)
            {
                return this.ErrorCode;
            }
            if (this.device == null)
            {
                if (this.ErrorCode != ERROR_CODES.SUCCESS && this.ErrorCode != ERROR_CODES.NOT_ON_USB)
                {
                    return this.ErrorCode;
                }
            }
            else if (this.device.FromFile)
            {
                // A device object loaded from a file cannot be opened or authenticated.
                this.ErrorCode = ERROR_CODES.NOT_SUPORTED_FROM_FILE;
                return this.ErrorCode;
            }
            if (this.Product.DeviceType == DEVICE_TYPE.SLT_30)
            {
                if (this.ErrorCode != ERROR_CODES.SUCCESS
                     && this.ErrorCode != ERROR_CODES.FEATURE_NOT_SUPPORTED_ON_PC)
                {
                    return this.ErrorCode;
                }
            }
            // A missing device object is reported as FAILED_TO_LOAD_DATA instead of reaching
            // this call.
            if (this.device == null)
            {
                this.ErrorCode = ERROR_CODES.FAILED_TO_LOAD_DATA;
                return this.ErrorCode;
            }
            // The authentication result is returned directly and is not stored in ErrorCode, so
            // ErrorCode stays as set above.
            return this.device.Authenticate(this.Channel, this.Session, false);
        }

        #endregion
        #region "Communications - Reading Data"
        /// <summary>
        /// Reads data from device.
        /// </summary>
        /// <param name="DataAddress">Start address in device memory.</param>
        /// <param name="NumBytes">Number of bytes to read.</param>
        /// <param name="Speed">Speed in use.</param>
        /// <returns>Data read, empty on failure.</returns>
        internal byte[] ReadBytes(uint DataAddress, ushort NumBytes, INTERFACE_SPEED Speed)
        {
            try
            {
                // When the caller asks for the channel's maximum baud rate, Automatic is sent
                // instead, so only lower speeds are passed through explicitly.
                INTERFACE_SPEED speed = INTERFACE_SPEED.Automatic;
                if (Speed != this.Channel.MaxBaudRate)
                {
                    speed = Speed;
                }
                return this.Channel.QueryResponse(DataAddress, NumBytes, this, (ushort)BlockConstants.CommandSetOffset,
                (byte)BlockConstants.CommandRead, speed, false).ToArray();
            }
            catch
            {
                // Any exception from the query or the copy returns the shared
                // ByteBufferHolder.Instance rather than propagating.
                return ByteBufferHolder.Instance;
            }
        }

        /// <summary>
        /// Reads data from device in growing chunks of 256 bytes and records the time each read takes (used for logging).
        /// </summary>
        /// <param name="NumBytes">Number of bytes to read.</param>
        /// <returns>Report of the reads.</returns>
        internal string CollectTimedReport(int NumBytes)
        {
            DateTime dateTimeTimer1 = DateTime.Now;

            StringBuilder dataCollectionSW = new StringBuilder();
            List<Byte> buffer = new List<byte>();

            dataCollectionSW.Append("All commands:\r\n");
            // Integer division sets the loop count, so NumBytes 1000 gives three reads and
            // anything under 256 gives none, leaving only the header line in the result.
            for (int byteCtr = 0; byteCtr < NumBytes / 256; byteCtr++)
            {
                // The timer is reset each pass, so every logged time counts from the start of that
                // pass's query, including the waits that follow.
                dateTimeTimer1 = DateTime.Now;
                // Each pass rereads from LogDataStart with a longer length, e.g. 256, 512, then
                // 768 bytes, rather than continuing where the last read ended.
                buffer = this.Channel.QueryResponse((uint)BlockConstants.LogDataStart, (ushort)((byteCtr + 1) * 256), this, (ushort)BlockConstants.CommandSetOffset,
                (byte)BlockConstants.CommandRead, INTERFACE_SPEED.Automatic, false);

                string timing = string.Format("{0}ms,[NumBytes]={1},[Timer Interval]={2}\n",
                Convert.ToString(DateTime.Now.Subtract(dateTimeTimer1).TotalMilliseconds.ToString()), buffer.Count, PollTimer.Interval);

                // The summary lines go into the returned report, while the detailed timing lines
                // go only to the session log.
                dataCollectionSW.Append(ByteUtilities.GetDefaultString() + "  by byte: " + buffer.Count.ToString() + ", "
                    + Convert.ToString(DateTime.Now.Subtract(dateTimeTimer1).TotalMilliseconds.ToString()) + "ms");
                ByteUtilities.AppendSessionLog(timing);

                // This message only marks small buffers; the wait on Locked below runs whatever
                // the buffer size.
                if (buffer.Count <= 16384)
                {
                    ByteUtilities.AppendSessionLog("  No spin wait: " + Convert.ToString(DateTime.Now.Subtract(dateTimeTimer1).TotalMilliseconds.ToString()) + "ms");
                }
                // Busy-waits, giving up the time slice each turn, until the handle is no longer
                // locked.
                while (this.Locked)
                {
                    Thread.Sleep(0);
                }
                ByteUtilities.AppendSessionLog("  (spin wait): " + Convert.ToString(DateTime.Now.Subtract(dateTimeTimer1).TotalMilliseconds.ToString()) + "ms");

                Thread.Sleep(300);

                // Reads any leftover bytes from the channel after the pause and logs their count.
                byte[] dummyData = this.Channel.ReadBytes((byte)BlockConstants.CommandRead, (ushort)BlockConstants.CommandSetOffset);
                if (dummyData.Length != 0)
                {
                    ByteUtilities.AppendSessionLog("  ReadDummy: " + dummyData.Length.ToString() + ",Additional dummy) " + Convert.ToString(DateTime.Now.Subtract(dateTimeTimer1).TotalMilliseconds.ToString()) + "ms");
                }
                else
                {
                    ByteUtilities.AppendSessionLog("  No additional dummy data");
                }

                // Together with the 300 ms pause, each pass takes at least 3.3 seconds beyond the
                // query itself.
                Thread.Sleep(3000);
            }

            return (dataCollectionSW.ToString());
        }

        #endregion
        #region "Login - Logout"

        /// <summary>
        /// Applies product info to the device and checks it.
        /// </summary>
        /// <param name="pi">ProductInfo reference variable.</param>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES ApplyProductInfo(ProductInfo pi)
        {
            // These checks act on the ErrorCode left by earlier calls. A null device with SUCCESS
            // or NOT_ON_USB passes them, and the call below then throws, which the catch turns
            // into FAILED_TO_LOAD_DATA.
            if (this.device == null)
            {
                if (this.ErrorCode != ERROR_CODES.SUCCESS && this.ErrorCode != ERROR_CODES.NOT_ON_USB)
                {
                    return this.ErrorCode;
                }
            }
            if (this.Product.DeviceType == DEVICE_TYPE.SLT_30)
            {
                if (this.ErrorCode != ERROR_CODES.SUCCESS && this.ErrorCode != ERROR_CODES.FEATURE_NOT_SUPPORTED_ON_PC)
                {
                    return this.ErrorCode;
                }
            }

            try
            {
                // The product info is applied to the device object first, and WriteDelta then
                // writes the resulting changes over the channel.
                this.device.SendProductInfo(this.Session, pi, false);
                this.ErrorCode = this.device.WriteDelta(this.Channel, this.Session, false);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                {
                    // On a failed write the reason is recorded on the device object, not on the
                    // handle.
                    this.device.ErrorDetails = Constants.NotLayedDownByUs;
                    return this.ErrorCode;
                }
            }
            catch (Exception e)
            {
                // The exception is only traced; the caller sees just FAILED_TO_LOAD_DATA.
                System.Diagnostics.Trace.WriteLine(e.ToString());
                this.ErrorCode = ERROR_CODES.FAILED_TO_LOAD_DATA;
                return this.ErrorCode;
            }
            return this.ErrorCode;

        }

        #endregion
        #region "Communications - Writing Data"

        /// <summary>
        /// Builds the data image of the device.
        /// </summary>
        /// <param name="lstBytesToSendOut">Receives the data image.</param>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES ReadData(ref List<byte> lstBytesToSendOut)
        {
            try
            {
                this.ErrorCode = ByteUtilities.ValidateHandle(this);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return this.ErrorCode;
                }
                DraveFenSerializer serializer = new DraveFenSerializer();
                // Serializes the current data selection into the caller's list, which this
                // overload passes on without replacing.
                this.ErrorCode = serializer.SerializeFile(this, ref lstBytesToSendOut, DataSelectionHolder.Current);
                return this.ErrorCode;
            }
            catch
            {
                // The catch sets ErrorDetails but leaves ErrorCode as it was; only the return
                // value reports FAILED_TO_SET_PRODUCT_INFO.
                this.ErrorDetails = Constants.NotLayedDownByUs;
                return ERROR_CODES.FAILED_TO_SET_PRODUCT_INFO;
            }
        }

        /// <summary>
        /// Builds the data image for the given product info.
        /// </summary>
        /// <param name="lstBytesToSendOut">Receives the data image.</param>
        /// <param name="pi">ProductInfo instance.</param>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES ReadData(ref List<byte> lstBytesToSendOut, ProductInfo pi)
        {
            try
            {
                this.ErrorCode = ByteUtilities.ValidateProductInfo(pi);
                if (this.ErrorCode != ERROR_CODES.SUCCESS)
                {
                    return this.ErrorCode;
                }

                // Unlike the other overload, this one discards whatever the caller's list held and
                // builds the image into a new list.
                lstBytesToSendOut = new List<byte>();
                DraveFenSerializer serializer = new DraveFenSerializer();
                this.ErrorCode = serializer.BuildFileImage(ref lstBytesToSendOut, pi, this);
                return this.ErrorCode;
            }
            catch
            {
                this.ErrorDetails = Constants.NotLayedDownByUs;
                return ERROR_CODES.FAILED_TO_SET_PRODUCT_INFO;
            }
        }

        /// <summary>
        /// Writes data to device memory.
        /// </summary>
        /// <param name="DataAddress">Start address in device memory.</param>
        /// <param name="lstBytesToSendOut">Data to write to the device.</param>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES WriteBytes(uint DataAddress, List<byte> lstBytesToSendOut)
        {
            try
            {
                if (this.device == null || this.device.RawData == null)
                {
                    return ERROR_CODES.FAILED_TO_LOAD_DATA;
                }
                ushort firmwareVersion = this.device.FirmwareVersion;
                // On firmware below 5 the raw data is reread from address 0 when the write would
                // end past it. For example, writing 50 bytes at 100 with 120 bytes held rereads
                // 150 bytes.
                if (firmwareVersion < 5)
                {
                    if ((long)DataAddress + lstBytesToSendOut.Count > this.device.RawData.Count)
                    {
                        // Convert.ToUInt16 throws when the end address passes 65535, which lands
                        // in the catch.
                        ushort length = Convert.ToUInt16((long)DataAddress + lstBytesToSendOut.Count);
                        this.device.RawData = this.Channel.QueryResponse(0, length, this, (ushort)BlockConstants.CommandSetOffset,
                        (byte)BlockConstants.CommandRead, INTERFACE_SPEED.Automatic, false);
                    }
                    Thread.Sleep(100);
                }
                this.device.EnsureBufferFilled();
                // The whole write must fit inside the accumulated buffer; nothing is changed when
                // it does not.
                if (this.device.AccumulatedData.Count < (long)DataAddress + lstBytesToSendOut.Count)
                {
                    return ERROR_CODES.CORRUPT_DATA;
                }
                // Patches the buffer byte by byte at DataAddress + i, so only this range changes
                // before WriteDelta sends the changes.
                for (int i = 0; i < lstBytesToSendOut.Count; i++)
                {
                    this.device.AccumulatedData[Convert.ToInt32(DataAddress + i)] = lstBytesToSendOut[i];
                }
                this.ErrorCode = this.device.WriteDelta(this.Channel, this.Session, false);
                return this.ErrorCode;
            }
            catch
            {
                // Clears the accumulated buffer on any exception, so a half-applied patch is not
                // kept for the next write.
                this.device.AccumulatedData.Clear();
                return ERROR_CODES.FAILED_TO_SET_PRODUCT_INFO;
            }
        }

        #endregion
        #region "Calibration"

        /// <summary>
        /// Checks that the DraveFen has been properly calibrated.
        /// </summary>
        /// <returns>ERROR_CODES enumerated type.</returns>
        internal ERROR_CODES ValidateCalibration()
        {
            // Fewer than two bytes of raw data is treated as corrupt calibration memory.
            if (this.device.RawData.Count < 2)
            {
                this.ErrorCode = ERROR_CODES.CALIBRATION_MEM_DATA_CORRUPT;
            }
            // Only SUCCESS and the two corruption codes lead to a calibration check; any other
            // earlier error is returned unchanged.
            if (this.ErrorCode == ERROR_CODES.SUCCESS || this.ErrorCode == ERROR_CODES.CALIBRATION_MEM_DATA_CORRUPT || this.ErrorCode == ERROR_CODES.CORRUPT_DATA)
            {
                // With FixCalibration set, a passing check turns even a corruption code into
                // SUCCESS. A failing check after SUCCESS gives FAILED_TO_CALIBRATE_DEVICE, and
                // after a corruption code it keeps that code.
                if (this.device.FixCalibration)
                {
                    this.device.EnsureBufferFilled();
                    if (this.device.CheckCalibration(this, this.Session))
                    {
                        this.ErrorCode = ERROR_CODES.SUCCESS;
                    }
                    else if (this.ErrorCode == ERROR_CODES.SUCCESS)
                    {
                        this.ErrorCode = ERROR_CODES.FAILED_TO_CALIBRATE_DEVICE;
                    }
                }
                else
                {
                    // Without FixCalibration the result is always CALIBRATION_MEM_DATA_CORRUPT,
                    // even when the earlier code was SUCCESS.
                    this.ErrorCode = ERROR_CODES.CALIBRATION_MEM_DATA_CORRUPT;
                }
            }
            return this.ErrorCode;
        }
        #endregion
    }
}
