/*
 * Coordinates waiting on, hibernating, recovering and releasing the loggers held in
 * Instance.Interfaces, using static flags shared with the rest of the class. ReadyToRelease polls
 * the busy state of every interface, and after ten seconds it gives up and clears the busy flags.
 * Recover optionally waits up to a minute while autodownloading stays set, then starts RunRecovery
 * on a BackgroundWorker. RunRecovery and RunHibernation walk the list from the end and put each
 * idle, connected logger into hibernation, and RunHibernation stops the device first.
 * ReleaseInterfaces stops, deinitializes and removes interfaces, guarded by releasinginterfaces
 * against overlapping calls.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DraveFen.SDK;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// This class controls data exchange with the loggers attached to the computer.
    /// </summary>
    internal sealed partial class InterfaceController
    {
        /// <summary>
        /// Waits until none of the attached interfaces is busy, or until the wait times out
        /// </summary>
        internal static void ReadyToRelease()
        {
            // Any exception ends the wait and is shown through DisplayError instead of reaching
            // the caller.
            try
            {
                var Ready = false;

                DateTime Start = DateTime.Now;

                while (!Ready)
                {
                    // The sleep comes before the first check, so even when every interface is
                    // already idle the call takes at least 250 ms.
                    Thread.Sleep(250);

                    // Assume ready and let any single busy interface clear it again, so the loop
                    // continues until a whole pass finds nothing busy.
                    Ready = true;

                    foreach (AttachedInterface Interface in Instance.Interfaces)
                    {
                        if (Program.IsBusy(Interface))
                        {
                            Ready = false;
                        }
                    }

                    TimeSpan Elapsed = DateTime.Now - Start;

                    // With 250 ms per pass the timeout hits after about 40 passes; it then ends
                    // the loop and clears every busy flag, so the interfaces count as idle
                    // afterwards.
                    if (Elapsed.TotalMilliseconds > 10000)
                    {
                        Ready = true;

                        foreach (AttachedInterface Interface in Instance.Interfaces)
                        {
                            Program.SetBusy(Interface, false);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // The message joins constant text, the current local time and the exception
                // message.
                Program.DisplayError(string.Concat(InternalConstants.SPECIAL_CAST_VALUE, DateTime.Now.ToString(), InternalConstants.GENERIC_CONCATEMAIL_VALUE, Ex.Message, InternalConstants.GENERIC_CONCATERROR_VALUE));
            }
        }

        /// <summary>
        /// Checks the interfaces to see if any are ready to hibernate.
        /// </summary>
        private static void RunHibernation(object sender, DoWorkEventArgs e)
        {
            // RunRecovery makes the same call with true as its second argument.
            Program.OptimizationSettings(true, false);

            // The bound check below stops the loop if the list has shrunk since the walk began,
            // for example through RemoveAt in ReleaseInterfaces.
            for (int i = Instance.Interfaces.Count - 1; i != -1; i -= 1)
            {
                if (i >= Instance.Interfaces.Count)
                {
                    break;
                }

                // Only interfaces that are both idle and connected are hibernated; every other
                // interface just has change reporting switched off.
                if (!Program.IsBusy(Instance.Interfaces[i]) && Program.IsConnected(Instance.Interfaces[i]))
                {
                    // Marking it hibernating, muting reports and clearing the view all happen
                    // before StopDevice is called.
                    Instance.Interfaces[i].Hibernating = true;

                    Instance.Interfaces[i].ReportChanges = false;

                    Instance.Interfaces[i].Data.UserView = string.Empty;

                    // If the stop does not return SUCCESS, the logger is not hibernated; reporting
                    // comes back on and UserView shows the reason from GetReason.
                    DraveFen.SDK.DraveFenIO.ERROR_CODES ret = StopDevice(i, DraveFen.SDK.DraveFenIO.LED_MODE.OFF, false);

                    if (ret == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                    {
                        // With the PRESENT flag set, HibernateLogger runs on its own worker and
                        // receives index i as its argument. Without it, the logger is hibernated
                        // here on this thread.
                        if (Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.PRESENT))
                        {
                            BackgroundWorker Loader = new BackgroundWorker();

                            Loader.DoWork += HibernateLogger;

                            Loader.RunWorkerAsync(i);
                        }
                        else
                        {
                            // The view gets the resource text before reporting is re-enabled, so
                            // the change is reported along with that text.
                            Instance.Interfaces[i].Data.UserView = InternalConstants.ResM.GetString(InternalConstants.GENERIC_POST_VALUE);

                            Instance.Interfaces[i].ReportChanges = true;

                            DraveFen.SDK.DraveFenIO.ERROR_CODES hib = Instance.Interfaces[i].Handle.LTI_HibernateLogger(DraveFen.SDK.DraveFenIO.LED_MODE.OFF);
                        }
                    }
                    else
                    {
                        Instance.Interfaces[i].ReportChanges = true;

                        Instance.Interfaces[i].Data.UserView = Program.GetReason(ret);
                    }
                }
                else
                {
                    Instance.Interfaces[i].ReportChanges = false;
                }
            }
        }

        /// <summary>
        /// Waits for a running automatic download to finish, then scans attached interfaces for recovery.
        /// </summary>
        internal static void Recover()
        {
            // When CloseDown is set, neither the wait nor the recovery worker starts.
            if (CloseDown) { return; }

            DateTime Starting = DateTime.Now;

            if (Program.IsAutoUpdateEnabled(Instance))
            {
                // The false argument is passed through as is. The wait below only runs when
                // auto-update is enabled.
                Program.UpgradeAnalyzer(Instance, false);

                autodownloadactive = true;

                // Polls every 100 ms; if autodownloading never clears, the loop breaks after 60
                // seconds, about 600 sleeps.
                while (autodownloading)
                {
                    TimeSpan Elapsed = DateTime.Now - Starting;

                    if (Elapsed.TotalMilliseconds >= 60000)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                }
            }

            Program.GetActiveDownloadDate();

            // Recovery runs on a worker thread, so Recover returns as soon as it has started.
            BackgroundWorker Loader = new BackgroundWorker();

            Loader.DoWork += RunRecovery;

            Loader.RunWorkerAsync();
        }

        /// <summary>
        /// Puts the connected loggers that are not busy into hibernation
        /// </summary>
        private static void RunRecovery(object sender, DoWorkEventArgs e)
        {
            // Unlike RunHibernation, no StopDevice call comes before hibernating each logger
            // below.
            Program.OptimizationSettings(true, true);

            for (int i = Instance.Interfaces.Count - 1; i != -1; i -= 1)
            {
                if (i >= Instance.Interfaces.Count)
                {
                    break;
                }

                if (!Program.IsBusy(Instance.Interfaces[i]) && Program.IsConnected(Instance.Interfaces[i]))
                {
                    Instance.Interfaces[i].Hibernating = true;

                    Instance.Interfaces[i].ReportChanges = false;

                    Instance.Interfaces[i].Data.UserView = string.Empty;

                    // The same PRESENT split as in RunHibernation: a worker running
                    // HibernateLogger, or a direct synchronous hibernate.
                    if (Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.PRESENT))
                    {
                        BackgroundWorker Loader = new BackgroundWorker();

                        Loader.DoWork += HibernateLogger;

                        Loader.RunWorkerAsync(i);
                    }
                    else
                    {
                        Instance.Interfaces[i].Data.UserView = InternalConstants.ResM.GetString(InternalConstants.GENERIC_POST_VALUE);

                        Instance.Interfaces[i].ReportChanges = true;

                        DraveFen.SDK.DraveFenIO.ERROR_CODES hib = Instance.Interfaces[i].Handle.LTI_HibernateLogger(DraveFen.SDK.DraveFenIO.LED_MODE.OFF);
                    }
                }
                else
                {
                    Instance.Interfaces[i].ReportChanges = false;
                }
            }
        }

        /// <summary>
        /// Releases the interfaces from the analyzer application
        /// </summary>
        /// <param name="ReleaseCOMInterfaces">Releases the hardware connections if set to true</param>
        internal void ReleaseInterfaces(bool ReleaseCOMInterfaces = false)
        {
            try
            {
                // A null list makes the whole call do nothing.
                if (Instance.Interfaces != null)
                {
                    // A call made while another release is still running returns without doing
                    // anything.
                    if (!releasinginterfaces)
                    {
                        releasinginterfaces = true;

                        // Walking backwards means RemoveAt(i) only shifts entries that have
                        // already been visited.
                        for (int i = Instance.Interfaces.Count - 1; i > -1; i -= 1)
                        {
                            if (i >= Instance.Interfaces.Count)
                            {
                                break;
                            }

                            AttachedInterface interf = Instance.Interfaces[i];

                            if (interf != null)
                            {
                                // Both Ethernet and WiFi ports count as network types here.
                                bool TypeIsEthernet = Instance.Interfaces[i].Port.PortType == DraveFen.SDK.DraveFenIO.COMMPORT_TYPE.ETHERNET || Instance.Interfaces[i].Port.PortType == DraveFen.SDK.DraveFenIO.COMMPORT_TYPE.WIFI;

                                if (Instance.Interfaces[i].Handle != null)
                                {
                                    if (!Instance.Interfaces[i].Handle.Disposed)
                                    {
                                        if (Program.IsConnected(interf))
                                        {
                                            // Non-network interfaces are released whenever they
                                            // are connected. Network ones are released only when
                                            // ReleaseCOMInterfaces is true; with false, a
                                            // connected WiFi logger stays in the list.
                                            if (ReleaseCOMInterfaces || !TypeIsEthernet)
                                            {
                                                // DeInitialize and ReleaseHardware follow whatever
                                                // StopDevice returns.
                                                DraveFen.SDK.DraveFenIO.ERROR_CODES ret = StopDevice(i, DraveFen.SDK.DraveFenIO.LED_MODE.OFF, false);

                                                /* Make sure it has stopped */
                                                interf.Handle.LTI_DeInitializeLogger();

                                                interf.Handle.LTI_ReleaseHardware();

                                                Instance.Interfaces.RemoveAt(i);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (ReleaseCOMInterfaces)
                        {
                            // Clearing also drops the entries the loop skipped, such as null ones,
                            // ones without a handle, ones with a disposed handle and disconnected
                            // ones.
                            Instance.Interfaces.Clear();
                        }

                        releasinginterfaces = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                Program.DisplayError(string.Concat(InternalConstants.DWORD_COMPLY, DateTime.Now.ToString(), InternalConstants.GENERIC_CONCATEMAIL_VALUE, Ex.Message, InternalConstants.GENERIC_CONCATERROR_VALUE));
                // The flag is reset here too, so an exception does not block later release calls.
                releasinginterfaces = false;
            }
        }
    }
}
