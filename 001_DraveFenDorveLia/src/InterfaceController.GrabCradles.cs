namespace DraveFen.DorveLia
{
    /// <summary>
    /// Controls the cradle detection and autodownload services.
    /// Singleton class.
    /// </summary>
    internal sealed partial class InterfaceController
    {
        /// <summary>
        /// Serialises the release section in GrabCradles.
        /// </summary>
        private static readonly object grabCradlesReleaseLock = new object();
        #region Static methods
        /// <summary>
        /// Runs as a BackgroundWorker DoWork handler. Every wait below measures from the one
        /// startDT, so all the waits share a single RefreshLimitMilliseconds budget. Once the
        /// detection wait has used it up, each later Busy wait ends after its first check.
        /// GottenCradles stays false until the method reaches its end. currentlydetecting is set
        /// true here and is not cleared in this method, so IsActive reports true while it stays
        /// set.
        /// </summary>
        internal static void GrabCradles(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //If the application is closing, return
            if (CloseDown)
            {
                return;
            }
            //If cradles haven't been found since the application launched, set a flag
            GottenCradles = false;
            //Retrieve the current system time
            System.DateTime startDT = System.DateTime.Now;
            //If currently detecting cradles, sleep wait until no detection occurring
            while (currentlydetecting)
            {
                //How long has the system been wiating
                System.TimeSpan diff = System.DateTime.Now.Subtract(startDT);
                // If the system has been waiting longer than the refresh limit
                if (diff.TotalMilliseconds >= InternalConstants.RefreshLimitMilliseconds)
                {
                    // Move on
                    break;
                }
                // The loop ends either when detection stops or when the limit passes. For example,
                // with a 1000 ms limit and a 100 ms sleep it checks about ten times, and it can
                // overrun the limit by up to one sleep.
                System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
            }
            //Detecting cradles
            currentlydetecting = true;
            //If an event on an interface has occurred
            if (InterfaceEvent)
            {
                //Loop through all the interfaces, in reverse order
                for (int i = InterfaceController.Instance.Interfaces.Count - 1; i != -1; i--)
                {
                    // If the list has become shorter
                    if (i >= InterfaceController.Instance.Interfaces.Count)
                    {
                        //Break out
                        break;
                    }
                    //If the cradle holds no instrument
                    if (InterfaceController.Instance.Interfaces[i].Empty)
                    {
                        //While the interface is busy, wait for it to finish
                        while (InterfaceController.Instance.Interfaces[i].Busy)
                        {
                            //How long has the system been wiating
                            System.TimeSpan diff = System.DateTime.Now.Subtract(startDT);
                            // If the system has been waiting longer than the refresh limit
                            if (diff.TotalMilliseconds >= InternalConstants.RefreshLimitMilliseconds)
                            {
                                // Move on
                                break;
                            }
                            //Sleep wait
                            System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
                        }
                        //If the cradle still hasn't been removed from the list
                        if (InterfaceController.Instance.Interfaces[i].Port.DeviceType != ProductCode.Null && InterfaceController.Instance.Interfaces[i].Port.DeviceType != ProductCode.Unknown)
                        {
                            lock (grabCradlesReleaseLock)
                            {
                            //Wait for no thread to be accessing the infterface list already
                            while (releasinginterfaces)
                            {
                                //Sleep wait until thread safe to access the collections
                                System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
                            }
                            //If there are no threads accessing the infterface list
                            if (!releasinginterfaces && i < InterfaceController.Instance.Interfaces.Count && InterfaceController.Instance.Interfaces[i].Empty && InterfaceController.Instance.Interfaces[i].Port.DeviceType != ProductCode.Null && InterfaceController.Instance.Interfaces[i].Port.DeviceType != ProductCode.Unknown)
                            {
                                //Bolt the door
                                releasinginterfaces = true;
                                //If the interface has a handle and the handle hasn't been disposed
                                if (InterfaceController.Instance.Interfaces[i].Handle != null)
                                {
                                    // Handle is checked for null first, so Disposed is only read
                                    // on a real object.
                                    if (!InterfaceController.Instance.Interfaces[i].Handle.Disposed)
                                    {
                                        // Release the interface handle
                                        DraveFenIOService.CloseInterface(InterfaceController.Instance.Interfaces[i].Handle);
                                        // The interface is closed before it is released. Both
                                        // calls are skipped for a disposed handle, but the entry
                                        // is still removed below. Removing at i shifts only the
                                        // later entries, and the reverse loop has already visited
                                        // those.
                                        DraveFenIOService.ReleaseInterface(InterfaceController.Instance.Interfaces[i].Handle);
                                    }
                                }
                                //Remove the cradle from the list of cradles
                                InterfaceController.Instance.Interfaces.RemoveAt(i);
                                //Open the door
                                releasinginterfaces = false;
                            }
                            }
                        }
                    }
                }
                //The event on the interface has been handled, the major thread can return to monitoring, downloading or idling
                InterfaceEvent = false;
            }
            //Determine what to do with the detected interfaces
            if (autodownloadactive)
            {
                //Reset the tableLayoutPanel toindicate autodownloading
                StateController.EnableClearAll(false, true);
            }
            else
            {
                //Reset the tableLayoutPanel toindicate idling
                StateController.EnableClearAll(false, false);
            }
            //Sleep wait before placing the cradles
            System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
            //Loop through all the interfaces again, but simply placing the instruments that are waiting to send back
            for (int i = InterfaceController.Instance.Interfaces.Count - 1; i != -1; i--)
            {
                // If the list is still too long
                if (i >= InterfaceController.Instance.Interfaces.Count)
                {
                    //Break out
                    break;
                }
                //If the interface is not busy and holds no instrument
                if (!InterfaceController.Instance.Interfaces[i].Busy && InterfaceController.Instance.Interfaces[i].Empty)
                {
                    //If the interface is still in the list
                    if (InterfaceController.Instance.Interfaces.Count > i)
                    {
                        // err is declared outside the try so that the catch can assign it. Every
                        // path then reaches the status checks below with a value.
                        DraveFen.SDK.DraveFenIO.ERROR_CODES err;
                        //Place the cradle in the correct LED Mode
                        try
                        {
                            // The SDK is addressed here by the list position i, not by the
                            // interface handle.
                            err = DraveFenIOService.SetLEDMode(i, DraveFen.SDK.DraveFenIO.LED_MODE.AUTO, true);
                        }
                        catch
                        {
                            // Any exception from SetLEDMode is mapped to INTERFACE_OPERATION_FAIL.
                            // That sends the cradle down the status-reset branch instead of ending
                            // the worker.
                            err = DraveFen.SDK.DraveFenIO.ERROR_CODES.FAILURE;
                        }
                        //If the interface's LED mode could not be set
                        if (err != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                        {
                            //Hide the instrument light status
                            InterfaceController.Instance.Interfaces[i].Interface.StatusFlags |= DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.OFF;
                            //Clear any possible status
                            InterfaceController.Instance.Interfaces[i].Interface.StatusFlags &= DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.CRADLE;
                            //Reset the status on the cradle in the cradle list
                            StateController.SetReadyStatus(InterfaceController.Instance.Interfaces[i], err);
                        }
                        else if (InterfaceController.Instance.Interfaces[i].Interface.StatusFlags.HasFlag(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS.INTERFACE_BOOTLOADED))
                        {
                            DraveFen.SDK.DraveFenIO.ERROR_CODES pluggedin = DraveFenIOService.IsInterfacePluggedIn(InterfaceController.Instance.Interfaces[i].Handle);
                        }
                        else if (InterfaceController.Instance.Interfaces[i].Interface.ProductID != ProductCode.TREMLOG100C && InterfaceController.Instance.Interfaces[i].Interface.ProductID != ProductCode.TREMLOG200CM)
                        {
                            //Start monitoring for unplugging
                            if (InterfaceController.Instance.Interfaces[i].Interface.ProductID != ProductCode.TREMLOG100C && InterfaceController.Instance.Interfaces[i].Interface.ProductID != ProductCode.TREMLOG200CM)
                            {
                                // Reached only when AUTO was set successfully and the status has
                                // no BUILD flag. TREMLOG100C and TREMLOG200CM cradles are left in
                                // AUTO.
                                err = DraveFenIOService.SetLEDMode(i, DraveFen.SDK.DraveFenIO.LED_MODE.BLINK_GREEN, false);
                            }
                        }
                    }
                }
            }
            //Tell the service that this onetime process has been run
            GottenCradles = true;
        }
        /// <summary>
        /// Tell all the cradles to go into idle mode and stop receiving information
        /// </summary>
        internal static void Hibernate()
        {
            //If the application is closing, return
            if (CloseDown)
            {
                // Returning here leaves the autodownload service uncancelled and starts no
                // hibernation worker.
                return;
            }
            //Retrieve the current system time
            System.DateTime startDT = System.DateTime.UtcNow;
            //If user has enabled volume level download
            if (InterfaceController.Instance.GetVolume())
            {
                //Disable the volume level download
                InterfaceController.Instance.SetVolume(false);
                //Keep the property set
                autodownloadactive = true;
                //If already autodownloading
                while (autodownloading)
                {
                    //How long has the system been wiating
                    System.TimeSpan diff = System.DateTime.UtcNow.Subtract(startDT);
                    // If the system has been waiting longer than the refresh limit
                    if (diff.TotalMilliseconds >= InternalConstants.RefreshLimitMilliseconds)
                    {
                        // Move on
                        break;
                    }
                    //Sleep wait
                    System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
                }
            }
            // This runs whether or not volume download was enabled. The wait above is bounded, so
            // a download may still be running when cancellation is requested. CancelAsync only
            // sets CancellationPending, and it throws if the worker was not created with
            // WorkerSupportsCancellation.
            AutodownloadService.Global.CancelAsync();
            // Create a new backgroundworker
            System.ComponentModel.BackgroundWorker monitorService = new System.ComponentModel.BackgroundWorker();
            //Set the backgroundworker to run the hibernation
            monitorService.DoWork += new System.ComponentModel.DoWorkEventHandler(RunHibernation);
            //Run the background worker
            monitorService.RunWorkerAsync();
        }
        /// <summary>
        /// Tell the cradle at the specified interface to go into to idle mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void HibernateLogger(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            //Cast the passed variable to extract the interface number
            int intface = (int)e.Argument;
            //Use the Windows culture for formatting and the application culture for the user interface
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            // Pool threads do not pick up cultures assigned on the UI thread, so both are set
            // before any text is produced. Busy is cleared and Hibernating is set further down on
            // every path, even when the product info can't be read.
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            //Initialize a product info structure
            DraveFen.SDK.DraveFenIO.ProductInfo pro = new DraveFen.SDK.DraveFenIO.ProductInfo();
            //Check whether the interface is plugged in
            DraveFen.SDK.DraveFenIO.ERROR_CODES err = DraveFenIOService.IsInterfacePluggedIn(InterfaceController.Instance.Interfaces[intface].Handle);
            //Check whether an instrument is plugged in
            DraveFen.SDK.DraveFenIO.ERROR_CODES prodErr = DraveFenIOService.IsPluggedIn(InterfaceController.Instance.Interfaces[intface].Handle, DraveFen.SDK.DraveFenIO.LED_MODE.AUTO);
            //Retrieve the interface info
            err = DraveFenIOService.ReadUSBInterfaceProductInfo(InterfaceController.Instance.Interfaces[intface].Handle, ref pro, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS);
            //Set the info in the interface list
            InterfaceController.Instance.Interfaces[intface].Status = pro.ProductID;
            //If informational error, continue
            if (err == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS || (err == DraveFen.SDK.DraveFenIO.ERROR_CODES.NO_SDK_MEMORY_ALLOCATED || err == DraveFen.SDK.DraveFenIO.ERROR_CODES.TOO_COLD || err == DraveFen.SDK.DraveFenIO.ERROR_CODES.TOO_HOT))
            {
                //Unplug the instrument
                err = DraveFenIOService.UnplugInstrument(InterfaceController.Instance.Interfaces[intface].Handle);
                //If no error unplugging the instrument
                if (err == DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
                {
                    //Say that autodownload is running
                    InterfaceController.Instance.Interfaces[intface].Autodownloading(true);
                    //Revert the LED status back to what is was before
                    prodErr = DraveFenIOService.SetLEDMode(intface, DraveFen.SDK.DraveFenIO.LED_MODE.AUTO, true);
                }
                else
                {
                    //Set the error code status in the interface
                    StateController.SetReadyStatus(InterfaceController.Instance.Interfaces[intface], err);
                    //Say that autodownload is not running
                    InterfaceController.Instance.Interfaces[intface].Autodownloading(false);
                    //Revert the LED status back to what is was before
                    prodErr = DraveFenIOService.SetLEDMode(intface, DraveFen.SDK.DraveFenIO.LED_MODE.AUTO, true);
                }
            }
            //The interface is no longer busy
            InterfaceController.Instance.Interfaces[intface].Busy = false;
            //Mark the interface as hibernating
            InterfaceController.Instance.Interfaces[intface].Hibernating = true;
        }

        /// <summary>
        /// True while an autodownload is running or cradle detection is in progress.
        /// </summary>
        internal static bool IsActive()
        {
            if (!autodownloading)
            {
                // When no autodownload is running, activity depends only on detection.
                return currentlydetecting;
            }
            return true;
        }
        /// <summary>
        /// This uses the same bounded wait as Hibernate, but it does not cancel the global
        /// autodownload service. It starts a separate worker running RunDownload.
        /// autodownloadactive is set only when volume download was on, and GrabCradles reads that
        /// flag to choose the autodownloading layout over the idle one.
        /// </summary>
        internal static void ManualDownload()
        {
            //If the application is closing, return
            if (CloseDown)
            {
                // Returning here starts no download worker and leaves the volume setting
                // untouched.
                return;
            }
            //Retrieve the current system time
            System.DateTime startDT = System.DateTime.UtcNow;
            //If user has enabled volume level download
            if (InterfaceController.Instance.GetVolume())
            {
                //Disable the volume level download
                InterfaceController.Instance.SetVolume(false);
                //Keep the property set
                autodownloadactive = true;
                //If already autodownloading
                while (autodownloading)
                {
                    //How long has the system been wiating
                    System.TimeSpan diff = System.DateTime.UtcNow.Subtract(startDT);
                    // If the system has been waiting longer than the refresh limit
                    if (diff.TotalMilliseconds >= InternalConstants.RefreshLimitMilliseconds)
                    {
                        // Move on
                        break;
                    }
                    //Sleep wait
                    System.Threading.Thread.Sleep(InternalConstants.SleepWaitMilliseconds);
                }
            }
            //Instantiate a backgroundworker
            System.ComponentModel.BackgroundWorker autodownloadService = new System.ComponentModel.BackgroundWorker();
            //Set the backgroundworker to run the download
            autodownloadService.DoWork += new System.ComponentModel.DoWorkEventHandler(RunDownload);
            //Run the background worker
            autodownloadService.RunWorkerAsync();
        }
        #endregion
    }
}
