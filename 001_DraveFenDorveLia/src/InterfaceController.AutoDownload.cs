/*
 * Polls every known interface on a one-shot timer and starts a cradle download when a logger is
 * inserted or reported changed. AutoDownload walks Instance.Interfaces, queries each idle attached
 * device, and tracks logger presence between passes. For a new logger it hands the entry to
 * DownLoadCradle on a background STA thread. It removes entries whose query fails. The
 * autodownloading and releasinginterfaces flags are shared with Close to keep passes and list
 * removals from overlapping. Close stops the Download, Detect and DetectHID timers, turns LEDs
 * off, releases every handle, empties the list and then disposes the timers.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Threading;
using System.Windows.Forms;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
  internal sealed partial class InterfaceController
  {
    private static void AutoDownload(object stateInfo)
    {
      try
      {
        // While a pass is marked as running, no polling happens here; the else branch clears the
        // flag once more than 5000 ms have passed since lastautodownload, so a stuck flag blocks
        // polling for about five seconds at most.
        if (!autodownloading)
        {
          lastautodownload = DateTime.Now;
          // When GetInterfaces returns false, nothing is polled and firstscan is set instead.
          if (InterfaceController.Instance.GetInterfaces())
          {
            autodownloading = true;
            // The loop runs backwards so RemoveAt(index) does not shift entries still to be
            // visited; the bound check below stops early if the list shrank meanwhile.
            for (int index = InterfaceController.Instance.Interfaces.Count - 1; index != -1; --index)
            {
              if (index >= InterfaceController.Instance.Interfaces.Count)
                break;
              // Only idle, attached entries with a real device type are queried; every other entry
              // drops to the timeout check further down.
              if (!InterfaceController.Instance.Interfaces[index].Downloading && InterfaceController.Instance.Interfaces[index].Attached && InterfaceController.Instance.Interfaces[index].Interface.DeviceType != INTERFACE_VERSIONS.INTERFACE_VERSION_NONE)
              {
                InterfaceInfo interfaceInfo = InterfaceController.Instance.Interfaces[index].Interface;
                if (DraveFenIOService.LTIOGetInterfaceInformation(InterfaceController.Instance.Interfaces[index].Handle, ref interfaceInfo) == ERROR_CODES.SUCCESS)
                {
                  InterfaceController.Instance.Interfaces[index].Interface = Functions.DeepClone<InterfaceInfo>(interfaceInfo);
                  InterfaceController.Instance.Interfaces[index].LoggerPresent = interfaceInfo.StatusFlags.HasFlag(INTERFACE_STATUS.PRESENT);
                  // On the first query, PreviousLoggerPresent is set to the current state, so a
                  // logger already present then counts as new only if the device reports CHANGED.
                  if (InterfaceController.Instance.Interfaces[index].FirstCheck)
                  {
                    InterfaceController.Instance.Interfaces[index].FirstCheck = false;
                    InterfaceController.Instance.Interfaces[index].PreviousLoggerPresent = interfaceInfo.StatusFlags.HasFlag(INTERFACE_STATUS.PRESENT);
                  }
                  if (interfaceInfo.StatusFlags.HasFlag(INTERFACE_STATUS.PRESENT))
                  {
                    // A download is pending when the device sets CHANGED or when presence flipped
                    // since the last pass, for example from false to true.
                    if (interfaceInfo.StatusFlags.HasFlag(INTERFACE_STATUS.CHANGED))
                      InterfaceController.Instance.Interfaces[index].DownloadPending = true;
                    else if (InterfaceController.Instance.Interfaces[index].LoggerPresent != InterfaceController.Instance.Interfaces[index].PreviousLoggerPresent)
                      InterfaceController.Instance.Interfaces[index].DownloadPending = true;
                    if (InterfaceController.Instance.Interfaces[index].DownloadPending)
                    {
                      InterfaceController.Instance.Interfaces[index].DownloadPending = false;
                      // Holding Shift skips the download, and because DownloadPending was already
                      // cleared this insertion is not retried.
                      if (!Control.ModifierKeys.HasFlag(Keys.Shift))
                      {
                        // Downloading and LastAttach are set before the thread starts, so later
                        // passes skip this entry and the timeout below counts from this moment.
                        InterfaceController.Instance.Interfaces[index].Downloading = true;
                        InterfaceController.Instance.Interfaces[index].LastAttach = DateTime.Now;
                        ERROR_CODES errorCodes = DraveFenIOService.LTIOSetWLP200Mode(InterfaceController.Instance.Interfaces[index].Handle, LED_MODE.BLINK_GREEN);
                        ERROR_CODES checkPointResult = DraveFenIOService.LTIOSetStatusCheckPoint(InterfaceController.Instance.Interfaces[index].Handle);
                        InterfaceController.Instance.Interfaces[index].WaitAccess = true;
                        // The download runs on a background thread, so it does not keep the
                        // process alive on exit.
                        Thread thread = new Thread(new ParameterizedThreadStart(DownLoadCradle));
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.IsBackground = true;
                        thread.Start(InterfaceController.Instance.Interfaces[index]);
                      }
                    }
                  }
                  else
                  {
                    ERROR_CODES errorCodes = DraveFenIOService.LTIOSetWLP200Mode(InterfaceController.Instance.Interfaces[index].Handle, LED_MODE.OFF);
                  }
                  // Presence is remembered so the next pass can detect a change.
                  InterfaceController.Instance.Interfaces[index].PreviousLoggerPresent = InterfaceController.Instance.Interfaces[index].LoggerPresent;
                  continue;
                }
                // If another release is in progress, the loop waits 10 ms once, and if it is still
                // busy the entry is left for a later pass.
                if (releasinginterfaces)
                  Thread.Sleep(10);
                if (releasinginterfaces)
                  continue;
                // A failed information query means the device is treated as gone: its handle is
                // released and disposed and the entry is removed.
                releasinginterfaces = true;
                if (InterfaceController.Instance.Interfaces[index].Handle != null)
                {
                  if (!InterfaceController.Instance.Interfaces[index].Handle.Disposed)
                  {
                    DraveFenIOService.LTIOReleaseDevice(InterfaceController.Instance.Interfaces[index].Handle);
                    InterfaceController.Instance.Interfaces[index].Handle.Dispose();
                  }
                }
                InterfaceController.Instance.Interfaces.RemoveAt(index);
                releasinginterfaces = false;
                continue;
              }
              // For entries skipped above, Downloading is cleared and the LED blinks red once more
              // than 5000 ms (WLP200) or 20000 ms (other types) have passed since LastAttach.
              TimeSpan timeSpan = DateTime.Now - InterfaceController.Instance.Interfaces[index].LastAttach;
              if (timeSpan.TotalMilliseconds > (InterfaceController.Instance.Interfaces[index].Interface.DeviceType == INTERFACE_VERSIONS.INTERFACE_VERSION_4_0_WLP200 ? 5000.0 : 20000.0))
              {
                InterfaceController.Instance.Interfaces[index].Downloading = false;
                ERROR_CODES errorCodes = DraveFenIOService.LTIOSetWLP200Mode(InterfaceController.Instance.Interfaces[index].Handle, LED_MODE.BLINK_RED);
              }
            }
          }
          else
            firstscan = true;
          autodownloading = false;
        }
        else
        {
          TimeSpan timeSpan = DateTime.Now - lastautodownload;
          if (timeSpan.TotalMilliseconds > 5000.0)
            autodownloading = false;
        }
        // A period of 0 makes the timer fire once, 1000 ms after this pass ends, so passes are
        // spaced rather than stacked.
        if (Download != null)
          Download.Change(1000, 0);
      }
      catch (Exception ex)
      {
        Debugging.LogError(string.Concat(new string[5]
        {
          "InterfaceController.AutoDownload ",
          DateTime.Now.ToString(),
          Environment.NewLine,
          ex.Message,
          Environment.NewLine
        }));
        // Both flags are reset so an exception cannot block later passes or removals.
        autodownloading = false;
        releasinginterfaces = false;
        try
        {
          if (Download != null)
            Download.Change(1000, 0);
        }
        catch
        {
        }
      }
    }

    internal void Close()
    {
      if (Download != null)
      {
        try
        {
          // The timers are stopped first so no new callbacks start while interfaces are being torn
          // down.
          Download.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch
        {
        }
      }
      if (Detect != null)
      {
        try
        {
          Detect.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch
        {
        }
      }
      if (DetectHID != null)
      {
        try
        {
          DetectHID.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch
        {
        }
      }
      try
      {
        for (int index = InterfaceController.Instance.Interfaces.Count - 1; index != -1; --index)
        {
          if (index >= InterfaceController.Instance.Interfaces.Count)
            break;
          if (InterfaceController.Instance.Interfaces[index] != null)
          {
            if (InterfaceController.Instance.Interfaces[index].Attached)
            {
              // The LED is switched off only for entries that are attached.
              ERROR_CODES errorCodes = SetWLP200Mode(index, LED_MODE.OFF, false);
            }
          }
          if (InterfaceController.Instance.Interfaces[index].Handle != null && !InterfaceController.Instance.Interfaces[index].Handle.Disposed)
          {
            DraveFenIOService.LTIOReleaseDevice(InterfaceController.Instance.Interfaces[index].Handle);
            InterfaceController.Instance.Interfaces[index].Handle.Dispose();
          }
          // Removal is skipped if AutoDownload is releasing an interface at the same moment.
          if (releasinginterfaces)
            Thread.Sleep(10);
          if (InterfaceController.Instance.Interfaces.Count > index && !releasinginterfaces)
            InterfaceController.Instance.Interfaces.RemoveAt(index);
        }
        // The timers are disposed only after the list is cleared; any exception is swallowed, so
        // the steps after it are skipped.
        if (Download != null)
        {
          Download.Dispose();
          Download = null;
        }
        if (Detect != null)
        {
          Detect.Dispose();
          Detect = null;
        }
        if (DetectHID == null)
          return;
        DetectHID.Dispose();
        DetectHID = null;
      }
      catch
      {
      }
    }
  }
}
