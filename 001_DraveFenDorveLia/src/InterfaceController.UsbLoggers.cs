/*
 * Reconciles the shared InterfaceController.Instance.Interfaces list with the USB COM ports that
 * DraveFenIOService reports. Both methods enumerate ports and ask each port with no matching entry
 * to report a heartbeat. They then flag any closed entry that now matches, and walk the list
 * backwards to remove entries whose port has gone. GrabLoggers also switches the port LED off and,
 * after the first scan, may start a background download. They share static flags: CloseDown aborts
 * work, currentlydetecting keeps the two methods from overlapping, firstscan marks the first scan,
 * and releasinginterfaces postpones removals.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    internal sealed partial class InterfaceController
    {
        /// <summary>
        /// With Timer true, only the COM port list is fetched. The port-count report, matching,
        /// removal and the clearing of firstscan are all skipped, and Wizard is not read here.
        /// </summary>
        internal static void DetectUSBLoggers(bool Timer = false, bool Wizard = false)
        {
            if (CloseDown)
            {
                return;
            }
            // currentlydetecting is shared with GrabLoggers, so a call made while either method is
            // scanning returns at once instead of waiting.
            if (!currentlydetecting)
            {
                currentlydetecting = true;
                try
                {
                    // DetectedPorts is filled in place by GetDevicePortsEx below and then serves
                    // as the list of ports currently present.
                    var DetectedPorts = DraveFenIOService.GetCOMPorts();
                    var PortCount = 0;
                    if (!Timer)
                    {
                        MyGlobals.UI_AppMessages.Report_PortCount(DetectedPorts);
                        PortCount = 0;
                        // Only USB ports are requested, and a result of 0 counts as success. On
                        // any other code, matching and removal are skipped, but firstscan is still
                        // cleared further down.
                        var intResult = (int)DraveFenIOService.GetDevicePortsEx(DetectedPorts, ref PortCount, DraveFen.SDK.DraveFenIO.COMMPORT_TYPE.USB);
                        if (intResult == 0)
                        {
                            foreach (DraveFen.SDK.DraveFenIO.PortInfo Port in DetectedPorts)
                            {
                                bool pAlreadyOpen = false;
                                // An entry matches a port when its Name, parsed as an integer,
                                // equals the port index. A non-numeric Name throws
                                // FormatException, which the catch below turns into a debug line,
                                // ending this scan.
                                for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                                {
                                    if (Port.PortIndex == Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name))
                                    {
                                        pAlreadyOpen = true;
                                    }
                                }
                                if (!pAlreadyOpen)
                                {
                                    // Only ports that have no entry yet are asked to report a
                                    // heartbeat.
                                    Port.Interface.ReportHeartbeat(Convert.ToInt32(Port.PortIndex));
                                    // The first pass found no match, so this pass can only hit an
                                    // entry added to the list after that pass.
                                    for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                                    {
                                        if (Port.PortIndex == Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name))
                                        {
                                            if (!InterfaceController.Instance.Interfaces[i].IsOpen)
                                            {
                                                // Only closed entries with IsTLIInterface set are
                                                // flagged for a heartbeat.
                                                if (InterfaceController.Instance.Interfaces[i].IsTLIInterface)
                                                {
                                                    InterfaceController.Instance.Interfaces[i].ReportHeartbeat = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Re-checked after the heartbeat calls so that no removal starts once
                            // shutdown has been signalled.
                            if (CloseDown)
                            {
                                return;
                            }
                            // Walks backwards so RemoveAt(i) does not shift entries still to be
                            // visited. For example, with three entries, removing index 2 leaves
                            // indices 1 and 0 in place.
                            for (int i = InterfaceController.Instance.Interfaces.Count - 1; i > -1; i += -1)
                            {
                                // Stops if the list has shrunk below i from elsewhere while the
                                // loop runs.
                                if (i >= InterfaceController.Instance.Interfaces.Count)
                                {
                                    break;
                                }
                                var PortFound = false;
                                foreach (DraveFen.SDK.DraveFenIO.PortInfo Port in DetectedPorts)
                                {
                                    if (Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name) == Port.PortIndex)
                                    {
                                        PortFound = true;
                                    }
                                }
                                if (!PortFound)
                                {
                                    // Only an entry whose Port converts to 263 is removed; any
                                    // other missing entry stays in the list.
                                    if (Convert.ToUInt32(InterfaceController.Instance.Interfaces[i].Port) == 263u)
                                    {
                                        var TimeNow = DateTime.Now;
                                        System.Diagnostics.Debug.Print(string.Concat(TimeNow.ToString("dd/MM/yyyy HH:mm:ss"), " Interface Removed"));
                                        // While interfaces are being released, the removal waits
                                        // 100 ms and re-reads the flag. It goes ahead only if the
                                        // release finished during that wait; otherwise the entry
                                        // is left for a later scan.
                                        if (releasinginterfaces)
                                        {
                                            Thread.Sleep(100);
                                        }
                                        if (!releasinginterfaces)
                                        {
                                            InterfaceController.Instance.Interfaces.RemoveAt(i);
                                        }
                                    }
                                }
                            }
                        }
                        firstscan = false;
                    }
                }
                catch (Exception ex)
                {
                    // Joins the method label, local time and exception message into one debug
                    // line. Nothing is rethrown, so callers never see the failure.
                    var sError = new string[5];
                    sError[0] = "Sub function=DetectLoggers  Date:  ";
                    DateTime ErrorTime = DateTime.Now;
                    sError[1] = ErrorTime.ToString();
                    sError[2] = "  Message:  ";
                    sError[3] = ex.Message;
                    sError[4] = "  DorveLia";
                    System.Diagnostics.Debug.Print(string.Concat(sError));
                    // Clearing releasinginterfaces after a failure lets later scans remove entries
                    // again.
                    releasinginterfaces = false;
                }
                // Placed after the try/catch, so a caught exception still allows the next scan to
                // run.
                currentlydetecting = false;
            }
        }

        /// <summary>
        /// Runs the same reconciliation as DetectUSBLoggers, without the Timer switch or port-count
        /// report. It adds LED handling and an automatic download for newly seen loggers.
        /// </summary>
        internal static void GrabLoggers()
        {
            if (CloseDown)
            {
                return;
            }
            if (!currentlydetecting)
            {
                currentlydetecting = true;
                try
                {
                    var ErrorCode = DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS;
                    var DetectedPorts = DraveFenIOService.GetCOMPorts();
                    var PortCount = default(int);
                    // Here firstscan is cleared only when enumeration succeeds, so no download can
                    // start before one scan has succeeded.
                    ErrorCode = DraveFenIOService.GetDevicePortsEx(DetectedPorts, ref PortCount, DraveFen.SDK.DraveFenIO.COMMPORT_TYPE.USB);
                    if (ErrorCode == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        foreach (DraveFen.SDK.DraveFenIO.PortInfo Port in DetectedPorts)
                        {
                            bool pAlreadyOpen = false;
                            for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                            {
                                if (Port.PortIndex == Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name))
                                {
                                    pAlreadyOpen = true;
                                }
                            }
                            if (!pAlreadyOpen)
                            {
                                Port.Interface.ReportHeartbeat(Convert.ToInt32(Port.PortIndex));
                                for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                                {
                                    if (Port.PortIndex == Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name))
                                    {
                                        if (!InterfaceController.Instance.Interfaces[i].IsOpen)
                                        {
                                            // The LED call is given the list index i, not the port
                                            // index. Its result picks the branch below, and a
                                            // failure skips both branches.
                                            ErrorCode = DraveFenIOService.SetLEDMode(i, DraveFen.SDK.DraveFenIO.LED_MODE.OFF, false);
                                            // The download branch needs the LED call to succeed,
                                            // firstscan to be false and the entry's Port.PortIndex
                                            // to be 0. If only the first condition holds, control
                                            // falls to the next branch.
                                            if (ErrorCode == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS & !firstscan && InterfaceController.Instance.Interfaces[i].Port.PortIndex == 0u)
                                            {
                                                // Holding Shift while the logger appears suppresses
                                                // the download, as does a false GetVolume() or
                                                // DownloadAllowed being off.
                                                if (InterfaceController.Instance.GetVolume() && InterfaceController.Instance.DownloadAllowed && !Control.ModifierKeys.HasFlag(Keys.Shift))
                                                {
                                                    var DownLoadCradleThread = new Thread(new ParameterizedThreadStart(DownLoadCradle));
                                                    // The thread runs in a single-threaded apartment so
                                                    // code on it can use Windows Forms and
                                                    // apartment-threaded COM objects. As a background
                                                    // thread, it does not keep the process alive at
                                                    // exit.
                                                    DownLoadCradleThread.SetApartmentState(ApartmentState.STA);
                                                    DownLoadCradleThread.IsBackground = true;
                                                    DownLoadCradleThread.Start(InterfaceController.Instance.Interfaces[i]);
                                                }
                                            }
                                            else if (ErrorCode == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                                            {
                                                // Re-checks the index in case the list has shrunk
                                                // since the outer loop test.
                                                if (InterfaceController.Instance.Interfaces.Count > i)
                                                {
                                                    var LedResult = DraveFenIOService.SetLEDMode(i, DraveFen.SDK.DraveFenIO.LED_MODE.OFF, false);
                                                    // Entries whose serial number is listed in
                                                    // DisabledPorts get both USB port LED flags set.
                                                    if (InterfaceController.Instance.DisabledPorts.Contains(InterfaceController.Instance.Interfaces[i].Interface.SerialNumber))
                                                    {
                                                        InterfaceController.Instance.Interfaces[i].DisableUSBPortLED = true;
                                                        InterfaceController.Instance.Interfaces[i].ChangeUSBPortLED = true;
                                                    }
                                                }
                                            }
                                            // Set for every matched closed entry, whatever the LED
                                            // call returned.
                                            InterfaceController.Instance.Interfaces[i].ReportHeartbeat = true;
                                        }
                                    }
                                }
                            }
                        }
                        for (int i = InterfaceController.Instance.Interfaces.Count - 1; i > -1; i += -1)
                        {
                            if (i >= InterfaceController.Instance.Interfaces.Count)
                            {
                                break;
                            }
                            var PortFound = false;
                            foreach (DraveFen.SDK.DraveFenIO.PortInfo Port in DetectedPorts)
                            {
                                if (Convert.ToInt32(InterfaceController.Instance.Interfaces[i].Name) == Port.PortIndex)
                                {
                                    PortFound = true;
                                }
                            }
                            if (!PortFound)
                            {
                                if (Convert.ToUInt32(InterfaceController.Instance.Interfaces[i].Port) == 263u)
                                {
                                    if (releasinginterfaces)
                                    {
                                        Thread.Sleep(100);
                                    }
                                    // Unlike DetectUSBLoggers, removal here also stops once
                                    // CloseDown is set, and no debug line is written.
                                    if (!releasinginterfaces && !CloseDown)
                                    {
                                        InterfaceController.Instance.Interfaces.RemoveAt(i);
                                    }
                                }
                            }
                        }
                        firstscan = false;
                    }
                }
                catch (Exception ex)
                {
                    // Uses the same DetectLoggers label as the other method but, unlike it, leaves
                    // releasinginterfaces unchanged.
                    var sError = new string[5];
                    sError[0] = "Sub function=DetectLoggers  Date:  ";
                    DateTime ErrorTime = DateTime.Now;
                    sError[1] = ErrorTime.ToString();
                    sError[2] = "  Message:  ";
                    sError[3] = ex.Message;
                    sError[4] = "  DorveLia";
                    System.Diagnostics.Debug.Print(string.Concat(sError));
                }
                currentlydetecting = false;
            }
        }
    }
}
