using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Calibration
{
  /// <summary>
  /// Watches for USB interface arrivals and lists device paths. syncBusy marks a broadcast or
  /// enumeration in progress so WaitUntilIdle can wait for it. While syncPaused is set, both return
  /// false without touching the device.
  /// </summary>
  internal sealed class ArrivalMonitor : IDisposable
  {
    internal static int ErrorCodeOne;
    internal static int ErrorCodeTwo;
    internal static int ErrorCodeThree;
    internal static int ErrorCodeFour;
    internal static int ErrorCodeFive;
    internal static int ErrorCodeSix;
    internal static int ErrorCodeSeven;
    internal static int ErrorCodeEight;
    internal static int ErrorCodeNine;
    internal static int ErrorCodeTen;
    internal static int ErrorCodeEleven;
    internal static int ErrorCodeTwelve;
    internal static int ErrorCodeThirteen;

    private bool syncBusy;
    private bool syncPaused;

    public ArrivalMonitor()
    {
    }

    // Uses a hidden message window to receive USB Plug and Play message
    internal bool HandleDeviceChange(Message m, string deviceId)
    {
      // Returns true only when the broadcast is a device-interface message whose name equals
      // deviceId, ignoring case. Every other broadcast gives false.
      if (syncPaused == true)
      {
        return false;
      }

      syncBusy = true;

      try
      {
        int nameLength;
        NativeMethods.DeviceNameBuffer nameBuffer = new NativeMethods.DeviceNameBuffer();
        NativeMethods.BroadcastHeader devType = new NativeMethods.BroadcastHeader();

        Marshal.PtrToStructure(m.LParam, devType);

        // Type 5 is DBT_DEVTYP_DEVICEINTERFACE, the only layout here that carries a device name
        // after the header.
        if (devType.DeviceType == 5)
        {
          // Create string to hold VID and PID of device that has had its state changed
          nameLength = Convert.ToInt32((devType.Size - 32) / 2);
          // Size counts the bytes of the header plus the UTF-16 name, so Size 132 gives (132 - 32)
          // / 2 = 50 characters. The array gets one slot beyond that count.
          nameBuffer.Name = new char[nameLength + 1];
          Marshal.PtrToStructure(m.LParam, nameBuffer);
          // Only the first nameLength characters form the compared string, so the extra slot never
          // reaches the comparison.
          String usbIdAsString = new string(nameBuffer.Name, 0, nameLength);

          // Match the VID and PID to the VID and PID of the devices we are interested in - use a case insensitive comparison
          if (String.Compare(usbIdAsString, deviceId, true) == 0)
          {
            syncBusy = false;
            return true;
          }

          syncBusy = false;
          return false;
        }
      }
      catch (Exception ex)
      {
        throw;
      }

      syncBusy = false;

      return false;
    }

    /// <summary>
    /// Puts one path per interface of the class into returnArrayVariableAddress, at that
    /// interface's enumeration index. The caller must size the array for every present device, or
    /// the write throws and the method returns false. Returns true when at least one path was read.
    /// </summary>
    internal bool GetDevicePaths(Guid guidValue, ref string[] returnArrayVariableAddress)
    {
      IntPtr deviceInfoHandle = IntPtr.Zero;

      if (syncPaused == true)
      {
        return false;
      }

      int DataLength = 0;
      IntPtr pBuffer = IntPtr.Zero;
      bool success;
      bool lastDevice = false;
      int memberIndex = 0;

      // Struct that holds info on the device interface found
      NativeMethods.DeviceInterfaceData interfaceData = default(NativeMethods.DeviceInterfaceData);

      // Set the flag to true to stop multiple calls to this function
      syncBusy = true;

      try
      {
        // After this call deviceInfoHandle contains a pointer to a device information structure
        // This structure contains a list of devices plugged in
        deviceInfoHandle = NativeMethods.SetupDiGetClassDevs(
          ref guidValue, // Device information class (GUID) - class of device to get
          IntPtr.Zero,   // Search on any enumerator (search all devices)
          IntPtr.Zero,   // Window handle not used
          0x12);         // Only return devices that are plugged in and have a device interface

        success = false;
        memberIndex = 0;
        // SetupAPI rejects the enumeration unless Size holds the marshalled size of the struct.
        interfaceData.Size = Marshal.SizeOf(interfaceData);

        // Loop until no more device interfaces are found
        do
        {
          // A false result ends the loop, which happens once memberIndex passes the last
          // interface.
          bool result = NativeMethods.SetupDiEnumDeviceInterfaces(deviceInfoHandle, IntPtr.Zero, ref guidValue, memberIndex, ref interfaceData);

          if (!result)
          {
            lastDevice = true;
          }
          else
          {
            // Get required buffer size.  Call SetupDiGetDeviceInterfaceDetail with a zero BufferSize... the function returns the required buffer size in RequiredSize
            result = NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoHandle,        // Pointer to structure
                                      ref interfaceData,
                                      IntPtr.Zero,
                                      0,
                                      ref DataLength,
                                      IntPtr.Zero);

            // Allocate memory to pBuffer for SP_DEVICE_INTERFACE_DETAIL_DATA - see documentation, allow for unicode or ansii characters
            pBuffer = Marshal.AllocHGlobal(DataLength);

            // Based on platform, set the cbSize value - a 32 bit OS needs a size of 4 + size of unicode character,
            // a 64 bit OS needs a size of 8
            Marshal.WriteInt32(pBuffer, ((IntPtr.Size == 4) ? (4 + Marshal.SystemDefaultCharSize) : 8));

            // Refill ref parameter DataLength with need buffer size
            result = NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoHandle,        // Pointer to structure
                                      ref interfaceData,
                                      pBuffer,          // Unmanaged pointer 
                                      DataLength,       // Value determined by call above - buffer size
                                      ref DataLength,   // Passed by ref - refills with remaining bytes needed
                                      IntPtr.Zero);

            IntPtr pDevicePathName;

            // Convert from an unmanaged memory block to managed memory
            if (IntPtr.Size == 8)
            {
              // The path text starts right after the 4-byte cbSize field of
              // SP_DEVICE_INTERFACE_DETAIL_DATA.
              pDevicePathName = new IntPtr(pBuffer.ToInt64() + 4);
            }
            else
            {
              pDevicePathName = new IntPtr(pBuffer.ToInt32() + 4);
            }

            // Put the string in the array
            returnArrayVariableAddress[memberIndex] = Marshal.PtrToStringAuto(pDevicePathName);

            if (IntPtr.Zero != pBuffer)
            {
              // Freed on each pass because a new buffer is allocated for every interface.
              Marshal.FreeHGlobal(pBuffer);
            }

            success = true;
          }

          memberIndex += 1;
        } while (!lastDevice);

        // Set the flag to false to allow multiple calls to this function
        syncBusy = false;

        return success;
      }
      catch (Exception ex)
      {
      }
      finally
      {
        // Free memory etc
        if (IntPtr.Zero != deviceInfoHandle)
        {
          // The list from SetupDiGetClassDevs is destroyed on every exit path, including after an
          // exception.
          int ret = NativeMethods.SetupDiDestroyDeviceInfoList(deviceInfoHandle);            // device info structure (created by SetupDiGetClassDevs - see its documentation)
        }

        syncBusy = false;
      }

      return false;
    }

    /// <summary>
    /// Polls every 500 ms until no broadcast or enumeration is running, then clears syncPaused so
    /// both can run again. Blocks the calling thread for as long as syncBusy stays set.
    /// </summary>
    public void WaitUntilIdle()
    {
      while (syncBusy == true)
      {
        System.Threading.Thread.Sleep(500);
      }

      syncPaused = false;
    }

    /// <summary>
    /// hDeviceNotification must be a window handle, since flag 0 asks for
    /// DEVICE_NOTIFY_WINDOW_HANDLE delivery. On success returnVariableAddress holds the handle to
    /// pass to UnregisterNotification, and a zero handle gives false.
    /// </summary>
    internal bool RegisterNotification(string returnArrayVariableAddress, IntPtr hDeviceNotification, System.Guid classGuid, ref IntPtr returnVariableAddress)
    {
      NativeMethods.DeviceNotifyFilter broadcastInterface = new NativeMethods.DeviceNotifyFilter();

      IntPtr pBroadcastInterface = IntPtr.Zero;
      int devBroadcastDeviceInterfaceSize = 0;

      try
      {
        // Get the size of the Broadcast Interface
        devBroadcastDeviceInterfaceSize = Marshal.SizeOf(broadcastInterface);

        broadcastInterface.Size = devBroadcastDeviceInterfaceSize;
        // Type 5 requests device-interface broadcasts, limited to the class in classGuid.
        broadcastInterface.DeviceType = 5;
        broadcastInterface.Reserved = 0;
        broadcastInterface.ClassGuid = classGuid;

        // Allocate memory for structure
        pBroadcastInterface = Marshal.AllocHGlobal(devBroadcastDeviceInterfaceSize);

        // Convert to system defined structure
        Marshal.StructureToPtr(broadcastInterface, pBroadcastInterface, true);

        // Register for USB device notifications, sent to a window handle
        returnVariableAddress = NativeMethods.RegisterDeviceNotification(hDeviceNotification, pBroadcastInterface, 0);

        // Convert IntPtr to the notification filter
        Marshal.PtrToStructure(pBroadcastInterface, broadcastInterface);

        if (returnVariableAddress == IntPtr.Zero)
        {
          return false;
        }

        return true;
      }
      catch (Exception ex)
      {
        throw;
      }
      finally
      {
        // Free unmanaged memory
        if (IntPtr.Zero != pBroadcastInterface)
        {
          // The filter buffer is freed on every path, after RegisterDeviceNotification has been
          // given it.
          Marshal.FreeHGlobal(pBroadcastInterface);
        }
      }
    }

    public void Dispose()
    {
    }

    internal void UnregisterNotification(IntPtr IntPtr)
    {
      try
      {
        bool success = NativeMethods.UnregisterDeviceNotification(IntPtr);
      }
      catch (Exception ex)
      {
        throw;
      }
    }
  }
}
