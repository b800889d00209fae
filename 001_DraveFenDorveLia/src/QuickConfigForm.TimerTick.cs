/*
 * Runs the quick-configuration form's polling state machine, one pass per timer tick, with each
 * stage gated by a form field and run in a fixed order. First it periodically pings USB and
 * Bluetooth interfaces. It then copies logger info read from the devices into the matching panel
 * controls. Next it decides whether Wi-Fi setup must come first, and waits a short pause before
 * calling ConfigureDevices. Finally it records each device's result and starts registration. The
 * processed and operations counters are shared across stages to detect completion, and a cancel
 * request disables the timers and closes the form.
 */
using DraveFen.SDK;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        /// <summary>
        /// Each stage sets or clears the flags that later stages, or later ticks, test. Reordering
        /// the blocks changes which stages can run within the same tick.
        /// </summary>
        private void TimerTick(Object source, EventArgs e)
        {
            // Any exception is reported in the catch below and not rethrown. The rest of the
            // stages are skipped for this tick only.
            try
            {
                /* Check for any USB Logger or Bluetooth dongle device removed */
                if (pollinterfaces == true)
                {
                    // The index is declared outside the loop and advanced at the end of the body,
                    // so the bounds check inside the body sees the current list size.
                    int i;

                    // refreshcount grows by POLL_TIMEOUT on every tick. For example, with a
                    // refresh period three times the poll timeout, the sum first exceeds it on the
                    // fourth tick, and the pings run then.
                    refreshcount += UsbDevice.POLL_TIMEOUT;
                    // refreshcount is reset inside the loop body. With no interfaces the body
                    // never runs, so the count stays above the period and the check passes on
                    // every tick until one appears.
                    if (refreshcount > UsbDevice.REFRESH_PERIOD)
                    {
                        // The loop bound is re-read on each pass, and the break below also stops
                        // it when pollinterfaces is cleared or the list has shrunk below i.
                        for (i = 0; i < InterfaceController.Instance.Interfaces.Count;)
                        {
                            /* Check if 'pollinterfaces' got set to false during the loop, then bail out */
                            refreshcount = 0;
                            // This guard keeps the indexing below in range if the interface list
                            // shrinks during the loop.
                            if ((pollinterfaces == false) || (InterfaceController.Instance.Interfaces.Count <= i)) break;
                            // Null entries and entries without a port are stepped over; i still
                            // advances.
                            if (InterfaceController.Instance.Interfaces[i] != null)
                            {
                                if (InterfaceController.Instance.Interfaces[i].Port != null)
                                {
                                    // Only USB and Bluetooth interfaces are pinged; other device
                                    // types are left alone.
                                    if ((InterfaceController.Instance.Interfaces[i].Interface.DeviceType == DraveFenIO.INTERFACE_TYPE.USB) || (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == DraveFenIO.INTERFACE_TYPE.BLUETOOTH))
                                    {
                                        // The interface entry is passed by reference, so COMMSPING
                                        // can update the stored interface data in place.
                                        DraveFenIO.ERROR_CODES errorcode = DraveFenIOService.COMMSPING(InterfaceController.Instance.Interfaces[i].Handle, ref InterfaceController.Instance.Interfaces[i].Interface);
                                    }
                                }
                            }
                            i++;
                        }
                    }
                }
                else
                {
                    // With polling off the count restarts from zero, so the first pings come a
                    // full refresh period after polling is re-enabled.
                    refreshcount = 0;
                }

                /* Check for task 2 finishing */
                if (gettinginfo == true)
                {
                    // Clearing gettinginfo right after the call makes task2finished run once each
                    // time the flag is set.
                    task2finished("", 0);
                    gettinginfo = false;
                }

                /* Check for task 1 finishing */
                if (waiting == false)
                {
                    // This block runs whenever waiting is false. It clears waitinginfo, so the
                    // logger-info stage below only runs on ticks where waiting is true.
                    task1finished(0, "");
                    waiting = false;
                    gettinginfo = false;
                    waitinginfo = false;
                }

                /* Let's get the information for the connected loggers and iterate through all the scroll panel items */
                if (waitinginfo == true)
                {
                    // Every logger is matched against every panel control, a nested scan over
                    // loggers times controls.
                    if (loggers.Count > 0)
                    {
                        foreach (InterfaceProduct iclient in loggers)
                        {
                            foreach (ConfigureControl controldevice in InterfaceScrollPanel.PanelContainer.Controls)
                            {
                                // Placeholder controls with no device behind them are excluded
                                // here and in every later pass.
                                if (!controldevice.IsNullDevice())
                                {
                                    /* Check whether the control item in the list is associated with this logger */
                                    if (string.Equals(iclient.ProductInfo.ProductID, controldevice.InterfaceSN))
                                    {
                                        // Only controls still marked Configuring are updated.
                                        // processed grows by one per matched control and is
                                        // compared with operations further down.
                                        if (controldevice.Configuring == true)
                                        {
                                            controldevice.ProgressComplete = true;
                                            processed++;
                                            /* Now update the tool tip to show registered details */
                                            controldevice.Refresh();

                                            // FILE_TRUNCATED is accepted as a usable read, the
                                            // same as SUCCESS.
                                            if ((iclient.Result == DraveFenIO.ERROR_CODES.SUCCESS) || (iclient.Result == DraveFenIO.ERROR_CODES.FILE_TRUNCATED))
                                            {
                                                // HasUserID is set only when both the serial number
                                                // and the user info are non-empty. It is never
                                                // cleared here.
                                                if (iclient.ProductInfo.SerialNumber.Length > 0)
                                                {
                                                    if (iclient.ProductInfo.UserInfo.Length > 0)
                                                    {
                                                        controldevice.HasUserID = true;
                                                    }
                                                }

                                                // The displayed text joins serial number, a resource
                                                // separator and user info. It is built even when
                                                // either part is empty.
                                                controldevice.LoggerText = iclient.ProductInfo.SerialNumber + constants.ResM(19842) + iclient.ProductInfo.UserInfo.ToString();
                                                // The product ID is copied for every successful
                                                // read.
                                                controldevice.ProductID = iclient.ProductInfo.ProductID;

                                                // USB entries, and those whose product type is
                                                // undefined, keep the ProductID from the product info.
                                                if ((controldevice.DeviceModel == DraveFenIO.DEVICE_TYPE.USB) || (iclient.ProductInfo.ProductType == DraveFenIO.PRODUCT_TYPE.V_SERIES_UNDEFINED_TYPE))
                                                {
                                                    controldevice.ProductID = iclient.ProductInfo.ProductID;
                                                }

                                                // The temperature-only flag is only ever set here,
                                                // never cleared.
                                                if (iclient.ProductInfo.ExtraFlags.HasFlag(DraveFenIO.EXTRA_FLAGS.TemperatureOnly)) controldevice.TemperatureOnly = true;

                                                // Hardware older than NO_FIXED_SHT25 that still
                                                // reports humidity gets a not-applied image, a
                                                // warning reason and is marked complete.
                                                if (iclient.ProductInfo.HardwareVersion < (int)DraveFenIO.HARDWARE_VERSION_LTI2.NO_FIXED_SHT25)
                                                {
                                                    if (iclient.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.HasHumidity))
                                                    {
                                                        controldevice.NotAppliedImage();
                                                        controldevice.ReasonForFailure = constants.ResM(14984);
                                                        controldevice.HasWarning = true;
                                                        controldevice.ProgressComplete = true;
                                                    }
                                                }

                                                // For firmware older than EXTERNAL_PROBE_SUPPORT,
                                                // the reason text depends on whether an external
                                                // probe is fitted. Only probe-fitted loggers are
                                                // also marked complete, enabled for external input
                                                // and shown in the warning colour.
                                                if (iclient.ProductInfo.ProductVersion < (uint)DraveFenIO.FIRMWARE_VERSION.EXTERNAL_PROBE_SUPPORT)
                                                {
                                                    controldevice.DateTimeImage();
                                                    if (iclient.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.HasExternalProbe))
                                                    {
                                                        controldevice.ReasonForFailure = string.Format(constants.ResM(17385), constants.ResM(17410), InternalConstants.ProductName);
                                                    }
                                                    else
                                                    {
                                                        controldevice.ReasonForFailure = string.Format(constants.ResM(17415), constants.ResM(14765), InternalConstants.ProductName);
                                                    }

                                                    controldevice.ExternalChanged = true;
                                                    if (iclient.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.HasExternalProbe))
                                                    {
                                                        controldevice.ProgressComplete = true;
                                                        controldevice.ExternalEnabled = true;
                                                        controldevice.BackColor = InternalConstants.ColourWarningBackGround;
                                                    }
                                                }

                                                // An undefined start method is replaced with
                                                // FAST_START in the logger's own product info for
                                                // wireless-capable devices. Later stages therefore
                                                // see the substituted value. Other devices are
                                                // flagged with a start-method warning instead.
                                                if (iclient.ProductInfo.StartMethod == DraveFenIO.START_METHOD.UNDEFINED)
                                                {
                                                    if (iclient.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.WirelessCapable))
                                                    {
                                                        iclient.ProductInfo.StartMethod = DraveFenIO.START_METHOD.FAST_START;
                                                    }
                                                    else
                                                    {
                                                        controldevice.NotAppliedImage();
                                                        controldevice.ReasonForFailure = constants.ResM(151814);
                                                        controldevice.StartMethodWarning = true;
                                                        controldevice.ProgressComplete = true;
                                                    }
                                                }

                                                if (iclient.ProductInfo.NetworkInfo != null)
                                                {
                                                    if (iclient.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.CloudLogger))
                                                    {
                                                        // CloudProductLogger is raised only when network
                                                        // info is present, the cloud flag is set and the
                                                        // control is still configuring.
                                                        if (!controldevice.CloudProductLogger && controldevice.Configuring) controldevice.CloudProductLogger = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                /* Show the error reported for this logger */
                                                controldevice.FailedImage();
                                                // The failure text combines the error title, a
                                                // resource separator and the interface.
                                                controldevice.BackColor = InternalConstants.ColourWarningBackGround;
                                                controldevice.LoggerText = Errors.GetTitle(iclient.Result) + constants.ResM(17924) + iclient.Interface;
                                                controldevice.ProgressComplete = true;
                                                // Only not-found and comms errors overwrite
                                                // ReasonForFailure. Other error codes leave any
                                                // earlier reason on the control.
                                                if ((iclient.Result == DraveFenIO.ERROR_CODES.DEVICE_NOT_FOUND) || (iclient.Result == DraveFenIO.ERROR_CODES.COMMS_ERROR))
                                                {
                                                    controldevice.ReasonForFailure = Errors.GetMessage(iclient.Result);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The info stage finishes when every operation has been processed. Otherwise
                    // it finishes only once the time since getinfostart passes
                    // GET_INFO_TIMEOUT_MILLIS, so slow or missing loggers cannot stall it forever.
                    bool finished = true;
                    if (processed != operations)
                    {
                        /* Now we can check whether we have reached the timeout to stop processing, so we can take action */
                        TimeSpan getinfoend = DateTime.Now - getinfostart;
                        finished = (getinfoend.TotalMilliseconds > GET_INFO_TIMEOUT_MILLIS);
                    }

                    if (finished)
                    {
                        /* Leave this section as to not re-process the next time around */
                        waitinginfo = false;
                        // nodisplay stays true unless some device still needs its Wi-Fi
                        // configured, as found in the second pass below.
                        bool nodisplay = true;

                        foreach (ConfigureControl controldevice in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            /* Skip any unconnected control(s) from the mix, if we provide them in the list */
                            if (!controldevice.IsNullDevice())
                            {
                                // Devices with pending Wi-Fi are shown as not applied. Devices
                                // with neither Wi-Fi nor a cloud flag go straight to
                                // ProcessDevice.
                                if (controldevice.WifiPending == true)
                                {
                                    /* Replace the back colour of these controls with the warning colours */
                                    controldevice.BackColor = InternalConstants.ColourWarningBackGround;
                                    controldevice.NotAppliedImage();
                                }
                                else if ((controldevice.HasWifi == false) && (controldevice.CloudProductLogger == false))
                                {
                                    ProcessDevice(controldevice);
                                }

                                // InterfaceProductIndex must be a valid index into loggers for
                                // every non-null control. Wi-Fi settings are read only for Wi-Fi
                                // product types not yet in READ state.
                                if (DraveFenIOService.IsWifiDevice(loggers[controldevice.InterfaceProductIndex].ProductInfo.ProductType))
                                {
                                    if (loggers[controldevice.InterfaceProductIndex].WifiStatus != DraveFenIO.WIFI_STATUS.READ)
                                    {
                                        ReadWifiSettings(loggers[controldevice.InterfaceProductIndex].ProductInfo);
                                    }
                                }
                            }
                        }

                        // The second pass runs after the Wi-Fi reads above have been started.
                        foreach (ConfigureControl controldevice in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            /* Skip any unconnected control(s) from the mix, if we provide them in the list */
                            if (!controldevice.IsNullDevice())
                            {
                                if (controldevice.DeviceModel != DraveFenIO.DEVICE_TYPE.None)
                                {
                                    // A Wi-Fi device that is neither pending nor configured keeps
                                    // ProgressComplete false and skips ConfigPassword through
                                    // continue. It also clears nodisplay, which holds the wizard
                                    // at this step.
                                    if ((controldevice.WifiPending == false) && (controldevice.HasWifi == true) && (controldevice.WifiConfigured == false))
                                    {
                                        nodisplay = false;
                                        controldevice.ProgressComplete = false;
                                        continue;
                                    }
                                    // Every other non-null control, including those with no device
                                    // model, is marked for the configuration password.
                                    controldevice.ConfigPassword = true;
                                }
                                else
                                {
                                    controldevice.ConfigPassword = true;
                                }
                            }
                        }

                        // When some device still needs Wi-Fi setup, step row 1 shows a red cross
                        // and Configure Again is enabled. displayconfig is set so the next stage
                        // keeps checking selections on each tick.
                        if (!nodisplay)
                        {
                            ConfigWizardStepsGrid.Rows[1].Cells[1].Value = InternalConstants.RedCross;
                            ConfigureAgainButton.Enabled = true;
                            displayconfig = true;
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            displayconfig = false;
                        }

                        // The stepcomplete timer is enabled whether or not Wi-Fi setup is
                        // outstanding.
                        stepcomplete.Enabled = true;
                    }
                }

                /* Now at this point, we are letting the detector note whether or not to show the information on the note for the next step */
                if (displayconfig == true)
                {
                    // nowarning stays true only if every non-null control is selected. A single
                    // unselected device keeps this stage waiting on later ticks.
                    bool nowarning = true;

                    foreach (ConfigureControl controldevice in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (controldevice.Selected == false)
                        {
                            /* Skip any unconnected control(s) from the mix, if we provide them in the list */
                            if (!controldevice.IsNullDevice())
                            {
                                nowarning = false;
                            }
                        }
                    }

                    if (nowarning == true)
                    {
                        displayconfig = false;
                        // Once all devices are selected, the step shows a green tick. The start
                        // time is then stamped for the delay below.
                        ConfigWizardStepsGrid.Rows[1].Cells[1].Value = InternalConstants.GreenTick;

                        starttime = DateTime.UtcNow;
                        startconfigure = true;
                    }
                }

                /* Wait for a slight pause so that the device is ready to relaunch itself */
                if (startconfigure == true)
                {
                    // UtcNow is used on both sides of this interval, so the delay is unaffected by
                    // local clock shifts. startconfigure is cleared before ConfigureDevices, so it
                    // runs once per delay.
                    TimeSpan timespent = DateTime.UtcNow - starttime;
                    if (timespent.TotalMilliseconds > CLOSE_PERIOD_MILLIS)
                    {
                        startconfigure = false;
                        ConfigureDevices();
                    }
                }

                /* Interrogate the device states to confirm that device has changed state */
                if (complete)
                {
                    // setup counts every control in panel order, skipped ones included, so it
                    // equals the control's position in the panel when passed to the worker.
                    int setup = 0;
                    foreach (ConfigureControl controldevice in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (controldevice.Configuring == true)
                        {
                            if (controldevice.Selected == true)
                            {
                                /* Skip any unconnected control(s) from the mix, if we provide them in the list */
                                if (!controldevice.IsNullDevice())
                                {
                                    InterfaceProduct iclient = loggers[controldevice.InterfaceProductIndex];

                                    // Success results are split by whether a cloud product's Wi-Fi
                                    // settings still match WifiConfiguredBefore. A mismatch is
                                    // shown as not applied with its own reason.
                                    if (iclient.Result == DraveFenIO.ERROR_CODES.SUCCESS)
                                    {
                                        if (IsCloudProduct(iclient.ProductInfo.ProductType) && !DraveFenIOService.CompareWifiSettings(iclient.ProductInfo, iclient.WifiConfiguredBefore))
                                        {
                                            controldevice.LoggerToolTipText = constants.ResM(19972);
                                            controldevice.NotAppliedImage();
                                            controldevice.ReasonForFailure = constants.ResM(20035);
                                            controldevice.Refresh();
                                        }
                                        else
                                        {
                                            controldevice.LoggerToolTipText = constants.ResM(19972);
                                            controldevice.ClearProgressBar();
                                            controldevice.ReasonForFailure = string.Format(constants.ResM(20088), constants.ResM(14765), InternalConstants.ProductName);
                                            controldevice.Refresh();
                                        }
                                    }
                                    else
                                    {
                                        // For failures the tooltip gets the error title and the
                                        // control shows the failed image.
                                        controldevice.LoggerToolTipText = Errors.GetTitle(iclient.Result);
                                        controldevice.FailedImage();
                                        controldevice.Refresh();
                                    }

                                    /* Register the logger with DraveFen Online by making single call to our web service to register the device */
                                    if (Settings.Default.DraveFenOnlineSettings.Enabled)
                                    {
                                        // A new BackgroundWorker is started for each finished
                                        // device, with setup passed as its argument. Registration
                                        // therefore runs off the UI thread, and several workers
                                        // may overlap.
                                        BackgroundWorker BWorker = new BackgroundWorker();
                                        BWorker.DoWork += new DoWorkEventHandler(this.RegisterLoggerLTO);
                                        BWorker.RunWorkerAsync(setup);
                                    }

                                    /* Now set the control flags so it doesn't get processed again */
                                    controldevice.ProgressComplete = true;
                                    // Each finished device adds one to processed. The check below
                                    // compares this total with operations.
                                    processed++;
                                }
                            }
                        }
                        // setup advances for every control, including those the conditions above
                        // skipped.
                        setup++;
                    }

                    /* Indicate that processing has complete */
                    if (operations == processed)
                    {
                        complete = false;
                        operations = 0;
                        processed = 0;
                        repeatconfigure = false;
                        Cursor = Cursors.Default;

                        /* Now display the finishing state of the page */
                        ConfigWizardStepsGrid.Rows[1].Cells[1].Value = InternalConstants.GreenTick;
                        EnableButtons();

                        /* The configuring process has ended so allow the interfaces to be polled again */
                        ConfigureCancelButton.Text = constants.ResM(19827);
                        pollinterfaces = true;
                    }
                }

                /* Stop any timers that are running and exit the form */
                if (cancelclicked == true)
                {
                    // The flag is cleared and both timers are disabled before Close, so no further
                    // ticks from them arrive during shutdown.
                    cancelclicked = false;

                    monitorusb.Enabled = false;
                    stepcomplete.Enabled = false;

                    Close();
                }
            }
            catch (Exception ex)
            {
                // The report string wraps the local timestamp and the full exception text between
                // resource strings.
                Singletons.ErrorReporter.ReportError(string.Concat(new string[]
                {
                    constants.ResM(20235),
                    DateTime.Now.ToString(),
                    constants.ResM(4113),
                    ex.ToString(),
                    constants.ResM(4178)
                }));
            }
        }
    }
}
