/*
 * Sends a command frame to a device over USB through the FTDI driver, over RS-232 or over HID,
 * collects the reply in ReceiveBuffer, then checks the reply's length, first byte, acknowledge
 * byte and trailing check bytes. For USB and RS-232, the first Transfer calls QueryFtdi or
 * QuerySerialPort. These write Frame, wait for the first byte, read until no new byte arrives
 * within TimeOutDelay milliseconds, and finish in ReadResponse. For HID, the second Transfer calls
 * SendCommand, which packs Frame into 260-byte reports with a sequence number and starts an
 * asynchronous read. OnReadCompleted and the timer handler report progress through the
 * readFinished and moreDataPending flags, which Transfer polls.
 */
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using FTD2XX_NET;
using Microsoft.Win32.SafeHandles;

namespace Calibration
{
  internal sealed class SerialChannel : DraveFen.SDK.DraveFenIO.BaseObject, IDisposable
  {
    /// <summary>
    /// Milliseconds without new data after which the USB and serial readers stop collecting; the
    /// first Transfer replaces a zero with 100 or 20 depending on the command byte.
    /// </summary>
    private uint timeOutDelay;
    /// <summary>
    /// Outgoing command; byte 2 selects the command handling in Transfer, SendCommand,
    /// OnReadCompleted and LogTraffic, and the FTDI and serial paths write it unchanged.
    /// </summary>
    internal byte[] Frame;
    /// <summary>
    /// Reply bytes; the USB and serial readers drop zero bytes that arrive before the first nonzero
    /// byte, and the last two bytes are the check bytes.
    /// </summary>
    internal List<byte> ReceiveBuffer;
    /// <summary>
    /// Written into byte 1 of the HID report, but the 145, 154/155 and 135 command branches
    /// overwrite that byte with the sequence number.
    /// </summary>
    internal byte DeviceAddress;
    /// <summary>
    /// HID stream opened on the caller's handle in SendCommand and reused by StartRead; closed by
    /// the timer handler and by read failures, disposed in ReleaseResources.
    /// </summary>
    private FileStream stream;
    private System.Timers.Timer readTimer;
    private System.Timers.Timer sendTimer;
    private bool disposed;
    /// <summary>
    /// Set from timer and read-callback threads and polled in a loop by the HID Transfer to know
    /// when a report has arrived or the wait has ended.
    /// </summary>
    private bool readFinished;
    /// <summary>
    /// Set by OnReadCompleted while remainingBytes is still positive, telling Transfer to issue
    /// another StartRead.
    /// </summary>
    private bool moreDataPending;
    /// <summary>
    /// Index in each received report from which bytes are copied into ReceiveBuffer; every command
    /// branch of SendCommand sets it to 3.
    /// </summary>
    private int payloadOffset;
    /// <summary>
    /// Bytes still expected from the device; set per command in SendCommand and reduced by each
    /// report's count byte in OnReadCompleted.
    /// </summary>
    private int remainingBytes;
    /// <summary>
    /// Milliseconds the HID Transfer waits for readFinished before it stops the read and reports a
    /// timeout.
    /// </summary>
    private readonly int responseTimeout;
    /// <summary>
    /// Period of the send and read timers; when one fires, the read is treated as finished even if
    /// no report arrived.
    /// </summary>
    private readonly int timerInterval;

    /// <summary>
    /// Leaves Frame null, so the caller must assign Frame before any transfer or log call reads it.
    /// </summary>
    internal SerialChannel()
    {
      this.responseTimeout = 2000;
      this.timerInterval = 500;
      this.ReceiveBuffer = new List<byte>();
      this.TimeOutDelay = (uint) 15;
      this.moreDataPending = false;
      this.readFinished = false;
    }

    /// <summary>
    /// Allocates a Frame of frameLength bytes for the caller to fill before a transfer.
    /// </summary>
    internal SerialChannel(
      uint frameLength)
    {
      this.responseTimeout = 2000;
      this.timerInterval = 500;
      this.Frame = ByteArrayFactory.Create((int) frameLength);
      this.ReceiveBuffer = new List<byte>();
      this.TimeOutDelay = (uint) 15;
      this.moreDataPending = false;
      this.readFinished = false;
    }

    internal uint TimeOutDelay
    {
      get
      {
        return this.timeOutDelay;
      }
      set
      {
        this.timeOutDelay = value;
      }
    }

    /// <summary>
    /// Runs only when Dispose was not called; it passes false so timers and stream, which may
    /// already be finalized, are not touched.
    /// </summary>
    ~SerialChannel()
    {
      this.ReleaseResources(false);
    }

    public void Dispose()
    {
      this.ReleaseResources(true);
      GC.SuppressFinalize((object) this);
    }

    /// <summary>
    /// The disposed flag makes repeated calls do nothing; with disposing false only the flag is
    /// set.
    /// </summary>
    protected void ReleaseResources(bool disposing)
    {
      if (this.disposed)
        return;
      if (disposing)
      {
        if (this.readTimer != null)
        {
          this.readTimer.Dispose();
          this.readTimer = null;
        }
        if (this.sendTimer != null)
        {
          this.sendTimer.Dispose();
          this.sendTimer = null;
        }
        if (this.stream != null)
        {
          this.stream.Dispose();
          this.stream = null;
        }
      }
      this.disposed = true;
    }

    /// <summary>
    /// Checks the last two bytes against ComputeCheckBytes over all bytes before them and, when the
    /// reply starts with byte 36, checks a second pair over the bytes after the first. Example with
    /// 10 bytes: outer check bytes 8 and 9 cover bytes 0–7; inner check bytes 7 and 8 cover bytes
    /// 1–6.
    /// </summary>
    private ReadingKind VerifyResponseChecksums()
    {
      // ReadResponse has already rejected replies under four bytes, so both ranges below have a
      // length of zero or more.
      int num = this.ReceiveBuffer.Count - 2;
      byte[] payload = this.ReceiveBuffer.GetRange(0, num).ToArray();
      byte[] checkBytes = ByteUtilities.ComputeCheckBytes(payload);
      byte[] received = ByteArrayFactory.Create(2);
      received[0] = Convert.ToByte(this.ReceiveBuffer[num]);
      received[1] = Convert.ToByte(this.ReceiveBuffer[num + 1]);
      if (checkBytes[0] != received[0] || checkBytes[1] != received[1])
        return ReadingKind.NO_CHECKSUM;
      if (this.ReceiveBuffer[0] == 36)
      {
        int num1 = num - 1;
        byte[] innerPayload = this.ReceiveBuffer.GetRange(1, num1 - 1).ToArray();
        byte[] innerCheckBytes = ByteUtilities.ComputeCheckBytes(innerPayload);
        received[0] = Convert.ToByte(this.ReceiveBuffer[num1]);
        received[1] = Convert.ToByte(this.ReceiveBuffer[num1 + 1]);
        if (innerCheckBytes[0] != received[0] || innerCheckBytes[1] != received[1])
          return ReadingKind.NO_CHECKSUM;
      }
      return ReadingKind.USBIO_ERR_SUCCESS;
    }

    /// <summary>
    /// Single check used by the HID Transfer: the last two bytes must equal ComputeCheckBytes over
    /// all preceding bytes.
    /// </summary>
    private ReadingKind VerifyChecksum()
    {
      int num = this.ReceiveBuffer.Count - 2;
      byte[] payload = this.ReceiveBuffer.GetRange(0, num).ToArray();
      byte[] checkBytes = ByteUtilities.ComputeCheckBytes(payload);
      byte[] received = ByteArrayFactory.Create(2);
      received[0] = Convert.ToByte(this.ReceiveBuffer[num]);
      received[1] = Convert.ToByte(this.ReceiveBuffer[num + 1]);
      if (checkBytes[0] != received[0] || checkBytes[1] != received[1])
        return ReadingKind.NO_CHECKSUM;
      return ReadingKind.USBIO_ERR_SUCCESS;
    }

    /// <summary>
    /// Final step of QueryFtdi and QuerySerialPort; under four bytes the inner range in
    /// VerifyResponseChecksums would have a negative length, so such replies are rejected first.
    /// </summary>
    internal ReadingKind ReadResponse(string message)
    {
      if (DeviceSettings2.Instance.LogMessages)
        this.LogTraffic(message);
      return this.ReceiveBuffer.Count < 4 ? ReadingKind.BAD_RESPONSE_LENGTH : this.VerifyResponseChecksums();
    }

    /// <summary>
    /// Retries up to retries times and returns the last attempt's result, pausing 100 ms after a
    /// failed attempt and 30 ms after each attempt. With retries of 0 the loop does not run and the
    /// initial success value is returned. Short replies and the table-matched first byte return at
    /// once without retrying. A wrong ack or length only marks the attempt as failed, so the next
    /// attempt runs.
    /// </summary>
    internal ReadingKind Transfer(
      SerialChannel channel,
      ushort retries,
      DraveFenIO.INTERFACE_TYPE interfaceType,
      uint expectedLength,
      FTDI ftdi,
      SerialPort serialPort = null,
      string deviceName = "",
      byte ackValue = 0)
    {
      ReadingKind result = ReadingKind.USBIO_ERR_SUCCESS;
      this.ErrorDetails = string.Empty;
      for (int attempt = 0; attempt < (int) retries; ++attempt)
      {
        try
        {
          // A zero TimeOutDelay is replaced with 100 ms for commands 134 and 135 and 20 ms for
          // others; the new value stays for later calls.
          if ((int) this.TimeOutDelay == 0)
          {
            if (channel.Frame[2] == (byte) 134 || channel.Frame[2] == (byte) 135)
              this.TimeOutDelay = 100U;
            else
              this.TimeOutDelay = 20U;
          }
          if (interfaceType == DraveFenIO.INTERFACE_TYPE.USB)
            result = channel.QueryFtdi(ftdi, deviceName);
          if (interfaceType == DraveFenIO.INTERFACE_TYPE.SERIALRS232)
            result = channel.QuerySerialPort(serialPort);
          if (result == ReadingKind.USBIO_ERR_SUCCESS)
          {
            // Fewer than 3 bytes ends as a length error and exactly 3 as a timeout, both without
            // further attempts.
            if (this.ReceiveBuffer.Count < 3)
              return ReadingKind.BAD_RESPONSE_LENGTH;
            if (this.ReceiveBuffer.Count < 4)
              return ReadingKind.USBIO_ERR_GEN_TIMEOUT;
            // A wrong first byte is only recorded; a failed ack or length check below overwrites
            // it, and otherwise it stays as the attempt's result.
            if (this.ReceiveBuffer[0] != (byte) 36)
              result = ReadingKind.BAD_RESPONSE_START_BYTE;
            // When the byte at the table position matches the table value, the first reply byte is
            // formatted into ErrorDetails and the transfer stops.
            if (this.ReceiveBuffer[ConstantTable.GetValue(49884)] == ConstantTable.GetValue(49888))
            {
              if (this.ReceiveBuffer.Count > 2)
                this.ErrorDetails = ErrorFormatter.Concat(StringTable.GetString(2939), this.ReceiveBuffer[0].ToString(StringTable.GetString(2545)), StringTable.GetString(2942));
              return ReadingKind.BAD_RESPONSE_START_BYTE;
            }
            // An ackValue of 0 and an expectedLength of 0 each turn their check off; the length is
            // tested only when the ack passes.
            if (this.ReceiveBuffer[1] != ackValue && (int) ackValue != 0)
              result = ReadingKind.BAD_ACK_VALUE;
            else if ((long) this.ReceiveBuffer.Count != (long) expectedLength && expectedLength != 0U)
              result = ReadingKind.BAD_RESPONSE_LENGTH;
          }
          if (result == ReadingKind.USBIO_ERR_SUCCESS)
            break;
          Thread.Sleep(100);
        }
        catch
        {
          // An exception in an attempt becomes UNKNOWN_RESPONSE_LENGTH, and the loop moves on to
          // the next attempt.
          result = ReadingKind.UNKNOWN_RESPONSE_LENGTH;
        }
        Thread.Sleep(30);
      }
      return result;
    }

    /// <summary>
    /// HID counterpart of Transfer: only HID and LTIHID are accepted, and any other interface gives
    /// BAD_PARAMETER. SendCommand writes the frame and starts the read; the loop then waits until
    /// readFinished is set, and repeats StartRead while moreDataPending shows that more reports are
    /// due. Replies that pass the checks leave ReceiveBuffer filled for the caller.
    /// </summary>
    internal ReadingKind Transfer(
      SerialChannel channel,
      ushort retries,
      DraveFenIO.INTERFACE_TYPE interfaceType,
      uint expectedLength,
      SafeFileHandle handle,
      CommandSequencer sequencer,
      byte ackValue = 0)
    {
      ReadingKind result = ReadingKind.USBIO_ERR_SUCCESS;
      this.ErrorDetails = string.Empty;
      for (int attempt = 0; attempt < (int) retries; ++attempt)
      {
        try
        {
          if (interfaceType == DraveFenIO.INTERFACE_TYPE.HID || interfaceType == DraveFenIO.INTERFACE_TYPE.LTIHID)
          {
            DateTime now = DateTime.Now;
            result = channel.SendCommand(handle, sequencer);
            while (!this.readFinished)
            {
              // Once responseTimeout milliseconds have passed since the send, the stream is closed
              // and the attempt is marked as timed out.
              if (TimeSpanCalculator.Invoke(DateTime.Now, now).TotalMilliseconds > (double) this.responseTimeout)
              {
                this.StopReading();
                this.readFinished = false;
                result = ReadingKind.USBIO_ERR_GEN_TIMEOUT;
              }
            }
            // Each further report needs its own StartRead; OnReadCompleted clears moreDataPending
            // once remainingBytes is no longer positive, and a timeout clears it as well.
            while (this.moreDataPending)
            {
              now = DateTime.Now;
              result = channel.StartRead(handle);
              while (!this.readFinished)
              {
                if (TimeSpanCalculator.Invoke(DateTime.Now, now).TotalMilliseconds > (double) this.responseTimeout)
                {
                  this.StopReading();
                  this.readFinished = false;
                  this.moreDataPending = false;
                  result = ReadingKind.USBIO_ERR_GEN_TIMEOUT;
                }
              }
            }
          }
          else
            result = ReadingKind.BAD_PARAMETER;
          if (result == ReadingKind.USBIO_ERR_SUCCESS)
          {
            // Same short-reply gates as the serial Transfer; both return without another attempt.
            if (this.ReceiveBuffer.Count < 3)
              return ReadingKind.BAD_RESPONSE_LENGTH;
            if (this.ReceiveBuffer.Count < 4)
              return ReadingKind.USBIO_ERR_GEN_TIMEOUT;
            if (this.ReceiveBuffer[ConstantTable.GetValue(49988)] == ConstantTable.GetValue(49992))
            {
              if (StringChecks.AreEqual(this.ErrorDetails, string.Empty))
              {
                if (channel != null && channel.ReceiveBuffer.Count > 2)
                {
                  this.ErrorDetails = ErrorFormatter.Concat(StringTable.GetString(2939), channel.ReceiveBuffer[0].ToString(StringTable.GetString(2545)), StringTable.GetString(2942));
                }
                else
                {
                  this.ErrorDetails = StringJoiner4.Join(this.ErrorDetails, StringTable.GetString(9257), channel.ReceiveBuffer[0].ToString(StringTable.GetString(2545)), StringTable.GetString(2942));
                }
              }
              return ReadingKind.BAD_RESPONSE_START_BYTE;
            }
            // Length rules depend on the command: for 145 the expected length excludes the two
            // check bytes, for 142 it includes them, and for a reply whose third byte is 143 a
            // zero second byte counts as a refused acknowledge.
            if (this.Frame[2] == (byte) 145)
            {
              if ((long) (this.ReceiveBuffer.Count - 2) != (long) expectedLength && expectedLength != 0U)
                result = ReadingKind.INCOMPLETE_ECHO;
            }
            else if (this.Frame[2] == (byte) 142)
            {
              if ((long) this.ReceiveBuffer.Count != (long) expectedLength && expectedLength != 0U)
                result = ReadingKind.INCOMPLETE_ECHO;
            }
            else if (this.ReceiveBuffer[2] == (byte) 143)
            {
              if (this.ReceiveBuffer[1] == (byte) 0)
                result = ReadingKind.BAD_ACK_VALUE;
            }
            // Check bytes are tested only when the command-specific checks passed.
            if (result == ReadingKind.USBIO_ERR_SUCCESS)
              result = this.VerifyChecksum();
          }
          if (result == ReadingKind.USBIO_ERR_SUCCESS)
            break;
          // Cleared so the next attempt's reports are appended to an empty buffer and do not pile
          // up across attempts.
          this.ReceiveBuffer.Clear();
          bool flag = sequencer.IsHandleValid(handle);
        }
        catch (Exception ex)
        {
          // The exception text is appended to the session log with a timestamp, and the loop goes
          // on to the next attempt.
          result = ReadingKind.UNKNOWN_RESPONSE_LENGTH;
          string lineStart = ByteUtilities.GetDefaultString();
          DateTime errorTime = DateTime.Now;
          string timestamp = errorTime.ToString(StringTable.GetString(2772));
          string separator = StringTable.GetString(9262);
          string exceptionText = ex.ToString();
          ByteUtilities.AppendSessionLog(StringJoiner4.Join(lineStart, timestamp, separator, exceptionText));
        }
      }
      return result;
    }

    /// <summary>
    /// Closes the stream and stops the read timer; any exception is ignored, so a timeout can still
    /// be reported.
    /// </summary>
    private void StopReading()
    {
      try
      {
        if (this.stream != null)
          this.stream.Close();
        if (this.readTimer == null)
          return;
        this.readTimer.Stop();
      }
      catch
      {
      }
    }

    /// <summary>
    /// Starts reading the next report on the stream that SendCommand opened, with a fresh read
    /// timer that ends the wait if nothing arrives within timerInterval. With an invalid handle it
    /// changes no flags and returns success.
    /// </summary>
    internal ReadingKind StartRead(
      SafeFileHandle handle)
    {
      byte[] array = ByteArrayFactory.Create(2048);
      ReadingKind result = ReadingKind.USBIO_ERR_SUCCESS;
      if (!handle.IsInvalid)
      {
        this.readFinished = false;
        // The previous read timer is disposed so it stops raising Elapsed during this read.
        if (this.readTimer != null)
          this.readTimer.Dispose();
        this.readTimer = new System.Timers.Timer((double) this.timerInterval);
        this.readTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerElapsed);
        this.readTimer.Start();
        if (this.stream.CanRead)
        {
          // The buffer is passed as state so OnReadCompleted can recover it from AsyncState.
          this.stream.BeginRead(array, 0, (int) ArrayHelper.GetLength(array), new AsyncCallback(this.OnReadCompleted), (object) array);
        }
        else
        {
          this.stream.Close();
          this.readFinished = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Builds a 260-byte report with a 255 marker, sequence number and length byte ahead of the
    /// frame bytes, writes it to a FileStream over the handle, and begins the asynchronous read of
    /// the answer. Command 145 frames longer than 4 bytes are split across several reports. It also
    /// sets payloadOffset and remainingBytes, which OnReadCompleted uses to decide whether more
    /// reports follow.
    /// </summary>
    internal ReadingKind SendCommand(
      SafeFileHandle handle,
      CommandSequencer sequencer)
    {
      byte[] readBuffer = ByteArrayFactory.Create(2048);
      byte[] packet = ByteArrayFactory.Create(260);
      ReadingKind result = ReadingKind.USBIO_ERR_SUCCESS;
      bool streamCreated = false;
      // This timer is started before the handle is checked, so even an invalid handle ends with
      // readFinished set when it fires. The timers of an earlier transfer are released first, so
      // they cannot fire into this one.
      if (this.sendTimer != null)
        this.sendTimer.Dispose();
      if (this.readTimer != null)
        this.readTimer.Dispose();
      this.sendTimer = new System.Timers.Timer((double) this.timerInterval);
      this.sendTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerElapsed);
      this.sendTimer.Start();
      if (!handle.IsInvalid)
      {
        packet[0] = byte.MaxValue;
        packet[1] = this.DeviceAddress;
        // The sequence number wraps from 255 back to 0; it advances once per command and once more
        // for each full report of a split frame.
        if ((int) sequencer.SequenceNumber != (int) byte.MaxValue)
        {
          sequencer.SequenceNumber = (byte) ((int) sequencer.SequenceNumber + 1);
        }
        else
        {
          sequencer.SequenceNumber = (byte) 0;
        }
        if (this.Frame[2] == (byte) 145)
        {
          if ((int) ArrayHelper.GetLength(this.Frame) > 4)
          {
            streamCreated = true;
            // The first two frame bytes are not sent here; remaining counts from index 2. Example:
            // a 500-byte frame leaves 498, two full reports take 466, and the final report carries
            // 32 bytes starting at index 468.
            int remaining = (int) ArrayHelper.GetLength(this.Frame) - 2;
            int offset = 2;
            // The stream is opened before the loop because full reports are written as they are
            // filled; streamCreated stops the common code below from opening a second stream.
            this.stream = new FileStream(handle, FileAccess.ReadWrite, (int) ArrayHelper.GetLength(packet), false);
            while (remaining > 234)
            {
              packet[0] = byte.MaxValue;
              packet[1] = sequencer.SequenceNumber;
              packet[2] = (byte) 234;
              for (int index = 0; index < 233; ++index)
                packet[3 + index] = this.Frame[index + offset];
              if ((int) sequencer.SequenceNumber != (int) byte.MaxValue)
              {
                sequencer.SequenceNumber = (byte) ((int) sequencer.SequenceNumber + 1);
              }
              else
              {
                sequencer.SequenceNumber = (byte) 0;
              }
              remaining -= 233;
              offset += 233;
              this.stream.Write(packet, 0, (int) ArrayHelper.GetLength(packet));
            }
            // The last report is not written here; the common write below sends it.
            packet[0] = byte.MaxValue;
            packet[1] = sequencer.SequenceNumber;
            packet[2] = (byte) remaining;
            int index1 = 0;
            while (index1 < remaining)
            {
              packet[3 + index1] = this.Frame[index1 + offset];
              ++index1;
            }
          }
          else
          {
            packet[0] = byte.MaxValue;
            packet[1] = sequencer.SequenceNumber;
            packet[2] = (byte) (int) ArrayHelper.GetLength(this.Frame);
            int num1 = 3;
            while (num1 < (int) ArrayHelper.GetLength(this.Frame))
            {
              packet[3 + num1] = this.Frame[num1];
              num1 += 3;
            }
          }
          this.payloadOffset = 3;
          this.remainingBytes = ConstantTable.GetValue(50280);
        }
        else if (this.Frame[2] == (byte) 154 || this.Frame[2] == (byte) 155)
        {
          packet[0] = byte.MaxValue;
          packet[1] = sequencer.SequenceNumber;
          packet[2] = (byte) (int) ArrayHelper.GetLength(this.Frame);
          int num1 = 3;
          while (num1 < (int) ArrayHelper.GetLength(this.Frame))
          {
            packet[3 + num1] = this.Frame[num1];
            ++num1;
          }
          this.payloadOffset = 3;
          this.remainingBytes = ConstantTable.GetValue(50332);
        }
        else if (this.Frame[2] == (byte) 135)
        {
          packet[0] = byte.MaxValue;
          packet[1] = sequencer.SequenceNumber;
          packet[2] = (byte) (int) ArrayHelper.GetLength(this.Frame);
          int num1 = 3;
          while (num1 < (int) ArrayHelper.GetLength(this.Frame))
          {
            packet[3 + num1] = this.Frame[num1];
            ++num1;
          }
          this.payloadOffset = 3;
          // For command 135 the expected reply size is a little-endian count in frame bytes 4 and
          // 5 plus 6. Example: bytes 0x10 and 0x01 give 272 + 6 = 278.
          this.remainingBytes = (int) this.Frame[4] + ((int) this.Frame[5] << 8) + 6;
        }
        try
        {
          // Single-report commands open the stream here, with a buffer the size of one report.
          if (!streamCreated)
            this.stream = new FileStream(handle, FileAccess.ReadWrite, (int) ArrayHelper.GetLength(packet), false);
          // The full report length is written whatever value the length byte holds.
          this.stream.Write(packet, 0, (int) ArrayHelper.GetLength(packet));
          this.readFinished = false;
          // readFinished is cleared before the new read timer starts, so Transfer waits for this
          // reply and not an earlier one.
          this.readTimer = new System.Timers.Timer((double) this.timerInterval);
          this.readTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimerElapsed);
          this.readTimer.Start();
          if (this.stream.CanRead)
          {
            this.stream.BeginRead(readBuffer, 0, (int) ArrayHelper.GetLength(readBuffer), new AsyncCallback(this.OnReadCompleted), (object) readBuffer);
          }
          else
          {
            // A stream that cannot read fails the command; the send timer started above still
            // fires and sets readFinished.
            this.stream.Close();
            this.readFinished = false;
            result = ReadingKind.UNKNOWN_RESPONSE_LENGTH;
            this.readTimer.Stop();
          }
        }
        catch (Exception)
        {
          // A failure while writing or starting the read is reported the same way.
          this.readFinished = false;
          result = ReadingKind.UNKNOWN_RESPONSE_LENGTH;
          this.readTimer.Stop();
        }
      }
      else
        result = ReadingKind.FAIL_OPEN_PORT;
      return result;
    }

    /// <summary>
    /// Shared by the send and read timers: when either fires, the read counts as finished with
    /// nothing pending, and the stream is closed. The timers are stopped here only when their Site
    /// is set.
    /// </summary>
    private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      this.readFinished = true;
      this.moreDataPending = false;
      if (this.stream != null)
      {
        if (this.stream.CanTimeout)
          this.stream.ReadTimeout = 2000;
        this.stream.Close();
      }
      if (this.readTimer != null && this.readTimer.Site != null)
        this.readTimer.Stop();
      if (this.sendTimer == null || this.sendTimer.Site == null)
        return;
      this.sendTimer.Stop();
    }

    private void OnSendTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      this.readFinished = true;
      this.moreDataPending = false;
      if (this.stream != null)
      {
        if (this.stream.CanTimeout)
          this.stream.ReadTimeout = 2000;
        this.stream.Close();
      }
      if (this.readTimer != null && this.readTimer.Site != null)
        this.readTimer.Stop();
      if (this.sendTimer == null || this.sendTimer.Site == null)
        return;
      this.sendTimer.Stop();
    }

    /// <summary>
    /// Runs when the asynchronous read completes. It takes the count byte at index 3, works out how
    /// many bytes to copy, lowers remainingBytes and sets moreDataPending while bytes are still
    /// expected. It then appends the slice to ReceiveBuffer before setting readFinished. Any
    /// exception, including EndRead on a stream a timer closed, clears both flags and closes the
    /// stream.
    /// </summary>
    private void OnReadCompleted(IAsyncResult asyncResult)
    {
      try
      {
        byte[] buffer = AsyncStateReader.ToByteArray(asyncResult.AsyncState);
        this.stream.EndRead(asyncResult);
        this.readTimer.Stop();
        int length = 0;
        if (buffer[0] == byte.MaxValue && buffer[2] == (byte) 145 && buffer[ConstantTable.GetValue(50476)] == ConstantTable.GetValue(50480))
        {
          // For a 145 report that matches the table test, one byte fewer is counted against
          // remainingBytes. Example: a count of 40 gives length 43 and lowers remainingBytes by 39
          // here, or by 40 in the other case.
          length = (int) buffer[3] + 3;
          this.remainingBytes -= (int) buffer[3] - 1;
        }
        else
        {
          length = (int) buffer[3] + 3;
          this.remainingBytes -= (int) buffer[3];
        }
        // A 15-byte report, arriving when no further report was pending and with byte 4 at 255,
        // takes a table length chosen by Frame's length when byte 5 is also 255. Otherwise its
        // length is byte 7 plus 15; for example, byte 7 of 20 gives 35.
        if (length == 15 && !this.moreDataPending && buffer[4] == byte.MaxValue)
        {
          if (buffer[5] == byte.MaxValue)
          {
            if ((int) ArrayHelper.GetLength(this.Frame) == ConstantTable.GetValue(50532))
              length = ConstantTable.GetValue(50536);
            else
              length = ConstantTable.GetValue(50540);
          }
          else
          {
            length = (int) buffer[7] + 7 + 4 + 4;
          }
        }
        this.moreDataPending = false;
        // Only reports starting with 255 can ask for a further read.
        if (buffer[0] == byte.MaxValue && this.remainingBytes > 0)
          this.moreDataPending = true;
        // The slice is added before readFinished is set, so Transfer does not check the reply
        // before it is in ReceiveBuffer.
        if (asyncResult.IsCompleted)
        {
          this.ReceiveBuffer.AddRange(ArrayHelper2.Slice<byte>(buffer, this.payloadOffset, length));
          this.readFinished = true;
        }
      }
      catch
      {
        // readFinished stays false here, so Transfer keeps waiting until its own timeout or a
        // timer handler ends the wait.
        this.readFinished = false;
        this.moreDataPending = false;
        if (this.stream != null)
        {
          if (this.stream.CanTimeout)
          {
            this.stream.WriteTimeout = 2000;
            this.stream.ReadTimeout = 2000;
          }
          this.stream.Close();
        }
        if (this.readTimer == null)
          return;
        this.readTimer.Stop();
      }
    }

    /// <summary>
    /// Clears both port buffers, waits 255 ms, writes Frame, then polls once per millisecond for
    /// the first byte and reports a timeout after 1000 polls. It then reads until TimeOutDelay
    /// passes with no new bytes, with each arrival moving the deadline forward. The logged wait
    /// value is twice the poll count; for example, 37 polls log 74.
    /// </summary>
    internal ReadingKind QuerySerialPort(
      SerialPort serialPort)
    {
      int elapsed = 0;
      int bytesToRead = 0;
      byte num = 0;
      int waitTime = 0;
      serialPort.DiscardInBuffer();
      serialPort.DiscardOutBuffer();
      Thread.Sleep((int) byte.MaxValue);
      serialPort.Write(this.Frame, 0, (int) ArrayHelper.GetLength(this.Frame));
      while (serialPort.BytesToRead == 0)
      {
        Thread.Sleep(1);
        elapsed += 1;
        if ((long) elapsed > 1000L)
          return ReadingKind.USBIO_ERR_GEN_TIMEOUT;
      }
      waitTime = elapsed * 2;
      this.ReceiveBuffer.Clear();
      DateTime dateTime = DateMath.Invoke(DateTime.Now, new TimeSpan(0, 0, 0, 0, (int) this.TimeOutDelay));
      while (TimeComparer.Invoke(DateTime.Now, dateTime))
      {
        bytesToRead = serialPort.BytesToRead;
        if (bytesToRead == 0)
        {
          // An idle check sleeps 255 ms, which is longer than the default 15 ms TimeOutDelay.
          Thread.Sleep((int) byte.MaxValue);
        }
        else
        {
          dateTime = DateMath.Invoke(DateTime.Now, new TimeSpan(0, 0, 0, 0, (int) this.TimeOutDelay));
          for (int index = 0; index < bytesToRead; ++index)
          {
            num = Convert.ToByte(serialPort.ReadByte());
            // Zero bytes are dropped only until the first nonzero byte arrives; after that every
            // byte is kept.
            if (this.ReceiveBuffer.Count != 0 || num != (byte) 0)
              this.ReceiveBuffer.Add(num);
          }
        }
      }
      string[] strArray = ArrayFactory2.Create(7);
      strArray[0] = StringTable.GetString(9331);
      strArray[1] = serialPort.PortName;
      strArray[2] = StringTable.GetString(9372);
      strArray[3] = waitTime.ToString();
      strArray[4] = StringTable.GetString(7670);
      string message = StringJoiner.Concat(strArray);
      return this.ReadResponse(message);
    }

    /// <summary>
    /// FTDI version of the same exchange: Purge with mask 3 clears both receive and transmit
    /// buffers, then Frame is written and GetRxBytesAvailable is polled once per millisecond for up
    /// to 1000 polls. Available data is then read until TimeOutDelay passes with no new data. A
    /// driver status other than FT_OK ends the exchange through FtdiError.
    /// </summary>
    internal ReadingKind QueryFtdi(
      FTDI ftdi,
      string deviceName)
    {
      int elapsed = 0;
      uint bytesWritten = 0;
      uint bytesAvailable = 0;
      uint bytesRead = 0;
      FTDI.FT_STATUS status = ftdi.Purge(3U);
      if (status != FTDI.FT_STATUS.FT_OK)
        return this.FtdiError(status);
      Thread.Sleep((int) byte.MaxValue);
      status = ftdi.Write(this.Frame, (int) ArrayHelper.GetLength(this.Frame), ref bytesWritten);
      if (status != FTDI.FT_STATUS.FT_OK)
        return this.FtdiError(status);
      while ((long) elapsed < 1000L)
      {
        Thread.Sleep(1);
        status = ftdi.GetRxBytesAvailable(ref bytesAvailable);
        if (bytesAvailable > 0U)
          break;
        elapsed += 1;
      }
      int waitTime = elapsed * 2;
      DateTime now = DateTime.Now;
      // elapsed reaches 1000 only when no byte arrived; a failing status from the last poll is
      // reported ahead of the plain timeout.
      if ((long) elapsed == 1000L)
        return status != FTDI.FT_STATUS.FT_OK ? this.FtdiError(status) : ReadingKind.USBIO_ERR_GEN_TIMEOUT;
      this.ReceiveBuffer.Clear();
      DateTime dateTime = DateMath.Invoke(DateTime.Now, new TimeSpan(0, 0, 0, 0, (int) this.TimeOutDelay));
      while (TimeComparer.Invoke(DateTime.Now, dateTime))
      {
        status = ftdi.GetRxBytesAvailable(ref bytesAvailable);
        if (bytesAvailable == 0U)
        {
          Thread.Sleep((int) byte.MaxValue);
        }
        else
        {
          dateTime = DateMath.Invoke(DateTime.Now, new TimeSpan(0, 0, 0, 0, (int) this.TimeOutDelay));
          // Each read asks for the bytes reported as available, and only bytesRead of them are
          // kept.
          byte[] array = ByteArrayFactory.Create((int) bytesAvailable);
          status = ftdi.Read(array, bytesAvailable, ref bytesRead);
          for (int index = 0; (long) index < (long) bytesRead; ++index)
          {
            if (this.ReceiveBuffer.Count != 0 || array[index] != (byte) 0)
              this.ReceiveBuffer.Add(array[index]);
          }
        }
        if (status != FTDI.FT_STATUS.FT_OK)
          return this.FtdiError(status);
      }
      string[] message = ArrayFactory2.Create(7);
      message[0] = StringTable.GetString(9425);
      message[1] = deviceName;
      message[2] = StringTable.GetString(9452);
      message[3] = waitTime.ToString();
      message[4] = StringTable.GetString(9489);
      // The log also records the time from the first byte to the end of reading.
      double totalMilliseconds = TimeSpanCalculator.Invoke(DateTime.Now, now).TotalMilliseconds;
      message[5] = totalMilliseconds.ToString(StringTable.GetString(7667));
      message[6] = StringTable.GetString(7670);
      string text = StringJoiner.Concat(message);
      return this.ReadResponse(text);
    }

    /// <summary>
    /// Puts the driver status name into ErrorDetails and maps every driver failure to
    /// USBIO_ERR_GEN_DRIVER.
    /// </summary>
    private ReadingKind FtdiError(
      FTDI.FT_STATUS status)
    {
      this.ErrorDetails = ((Enum) status).ToString(StringTable.GetString(2976));
      return ReadingKind.USBIO_ERR_GEN_DRIVER;
    }

    /// <summary>
    /// Appends the sent frame and the received bytes, each after a timestamp and written as
    /// nibble-encoded text, to a log file under the common application data folder. Two kinds of
    /// frame, picked by table values at byte 2 followed by zero bytes, are not logged.
    /// </summary>
    private void LogTraffic(string message)
    {
      if (this.Frame[2] == ConstantTable.GetValue(50856) && this.Frame[1] == (byte) 0)
        return;
      if (this.Frame[2] == ConstantTable.GetValue(50872) && this.Frame[3] == (byte) 0 && this.Frame[4] == (byte) 0)
        return;
      string path = StringJoiner4.Join(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), StringTable.GetString(308), RuntimeConfiguration.DefaultLabel, StringTable.GetString(9554));
      string header = StringTable.GetString(9565);
      DateTime dateTime = DateTime.Now;
      string title = ErrorFormatter.Concat(header, dateTime.ToString(StringTable.GetString(9594)), StringTable.GetString(9611));
      string text = StringJoiner2.Join(ByteUtilities.GetDefaultString(), message);
      if ((int) ArrayHelper.GetLength(this.Frame) != 0)
      {
        string[] strArray = ArrayFactory2.Create(7);
        strArray[0] = text;
        strArray[1] = ByteUtilities.GetDefaultString();
        dateTime = DateTime.Now;
        strArray[2] = dateTime.ToString(StringTable.GetString(9620));
        strArray[3] = StringTable.GetString(9639);
        strArray[4] = ByteUtilities.EncodeNibbles(this.Frame, false);
        text = StringJoiner.Concat(strArray);
      }
      if (this.ReceiveBuffer.Count > 0)
      {
        string[] strArray = ArrayFactory2.Create(7);
        strArray[0] = text;
        strArray[1] = ByteUtilities.GetDefaultString();
        dateTime = DateTime.Now;
        strArray[2] = dateTime.ToString(StringTable.GetString(9620));
        strArray[3] = StringTable.GetString(9660);
        strArray[4] = ByteUtilities.EncodeNibbles(this.ReceiveBuffer, false);
        strArray[5] = ByteUtilities.GetDefaultString();
        text = StringJoiner.Concat(strArray);
      }
      string upper = ByteUtilities.ShiftUpperCase(text, true);
      ByteUtilities.WriteLogFile(path, upper, title, true);
    }
  }
}
