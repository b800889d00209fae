/*
 * Wraps native USB calls from NativeMethods around a SafeFileHandle for the calibration program.
 * Each Try method and IsHandleValid forwards one native call and turns any exception into a false
 * result, so callers only ever see a bool. ReadHandleInfo is the one multi-step path: it gets an
 * interface handle, queries device info into the shared Info field, reads a descriptor, and frees
 * the interface handle in its finally block.
 */
using System;
using System.Threading;

using Microsoft.Win32.SafeHandles;

namespace Calibration
{
  internal sealed class CommandSequencer
  {
    internal static short ShortSettingA;
    internal static short ShortSettingB;
    internal static short ShortSettingC;
    /// <summary>
    /// ReadHandleInfo fills this through a ref parameter and then returns it, so when the query is
    /// skipped or throws, the caller gets whatever an earlier call left here, or the default value.
    /// </summary>
    internal NativeMethods.DeviceInfo Info;
    internal NativeMethods.DeviceDetail Details;
    internal NativeMethods.HidAttributes Attributes;
    internal byte SequenceNumber;
    internal byte FlagByte;
    private static string lastText;

    public CommandSequencer()
    {
    }

    /// <summary>
    /// Marked as internal access, access from same program
    /// </summary>
    /// <param name="ftHandlePtr"></param>
    /// <returns></returns>
    internal bool IsHandleValid(SafeFileHandle ftHandlePtr)
    {
      bool success = false;

      try
      {
        // Returns true only if usbAttach itself returns true without throwing.
        success = NativeMethods.usbAttach(ftHandlePtr);
      }
      catch (Exception ex)
      {

      }

      return success;
    }

    internal NativeMethods.DeviceInfo ReadHandleInfo(SafeFileHandle ftHandlePtr)
    {
      IntPtr interfaceHandle = IntPtr.Zero;
      int status = 0;
      bool success = false;

      try
      {
        if (ftHandlePtr.IsClosed)
        {
          // Waits 100 ms once and does not reopen the handle, so the IsClosed check below still
          // decides whether any native call runs.
          Thread.Sleep(100);
        }

        if (!ftHandlePtr.IsInvalid)
        {
          if (ftHandlePtr.IsClosed == false)
          {
            success = NativeMethods.usbInitialize(ftHandlePtr, ref interfaceHandle);
            status = NativeMethods.usbQueryDeviceInfo(interfaceHandle, ref Info);

            // The descriptor buffer is sized from Info.DescriptorLength; for example, 18 gives an
            // 18-byte array. The bytes read stay in this local array, and only Info is returned.
            if (status != 0)
            {
              int length = Info.DescriptorLength;
              byte[] data = new byte[length];
              status = NativeMethods.usbGetDescriptor(1, data, ref length, interfaceHandle);
            }
          }
        }
      }
      catch (Exception ex)
      {
      }
      finally
      {
        // Runs even when the query threw, so an interface handle set by usbInitialize is always
        // released before returning.
        if (interfaceHandle != IntPtr.Zero)
        {
          success = NativeMethods.usbFree(interfaceHandle);
        }
      }

      return Info;
    }

    /// <summary>
    /// Marked as internal access, access from same program
    /// </summary>
    /// <param name="ftHandlePtr"></param>
    /// <param name="writeData"></param>
    /// <returns></returns>
    internal bool TryReadBytes(SafeFileHandle ftHandlePtr, ref byte[] writeData)
    {
      bool success = false;

      try
      {
        // Passes the whole buffer and its exact length to usbWriteQuery.
        success = NativeMethods.usbWriteQuery(ftHandlePtr, writeData, writeData.Length);
      }
      catch (Exception ex)
      {

      }

      return success;
    }

    /// <summary>
    /// Marked as internal access, access from same program
    /// </summary>
    /// <param name="ftHandlePtr"></param>
    /// <param name="writeData"></param>
    /// <returns></returns>
    internal bool TryWriteBytes(SafeFileHandle ftHandlePtr, ref byte[] writeData)
    {
      bool success = false;

      try
      {
        success = NativeMethods.usbWrite(ftHandlePtr, writeData, writeData.Length + 1);
      }
      catch (Exception ex)
      {

      }

      return success;
    }

    internal bool TryGetInt(SafeFileHandle ftHandlePtr, ref int length)
    {
      bool wasSuccess = false;

      try
      {
        wasSuccess = NativeMethods.usbRead(ftHandlePtr, ref length);
      }
      catch (Exception ex)
      {

      }

      return wasSuccess;
    }

    internal bool TryWriteBuffer(SafeFileHandle ftHandlePtr, byte[] writeData)
    {
      bool wasSent = false;

      try
      {
        wasSent = NativeMethods.usbWriteBuffer(ftHandlePtr, writeData, writeData.Length);
      }
      catch (Exception ex)
      {

      }

      return wasSent;
    }

    internal bool TryWriteBufferOffset(SafeFileHandle ftHandlePtr, byte[] writeData)
    {
      bool wasSent = false;

      try
      {
        wasSent = NativeMethods.usbWriteBufferOffset(ftHandlePtr, writeData, writeData.Length + 1);
      }
      catch (Exception ex)
      {

      }

      return wasSent;
    }

    internal bool TrySetState(SafeFileHandle ftHandlePtr, int cchNumChars)
    {
      try
      {
        // The flushBuffer result is returned as is, and an exception gives false.
        bool wasSent = NativeMethods.flushBuffer(ftHandlePtr, cchNumChars);

        return wasSent;
      }
      catch (Exception ex)
      {

      }

      return false;
    }

    // This method checks the OS version against the version the SetupDi calls were written for
    internal bool IsOsVersionSupported()
    {
      try
      {
        OperatingSystem OSInfo = System.Environment.OSVersion;

        Version OSVersionRequired = new Version(5, 1);

        // For example, Windows 10.0 differs from 5.1 and returns true, exactly 5.1 returns false,
        // and an exception reading the version also returns false.
        if (OSInfo.Version != OSVersionRequired)
        {
          return true;
        }

        return false;
      }
      catch (Exception ex)
      {

      }

      return false;
    }
  }
}
