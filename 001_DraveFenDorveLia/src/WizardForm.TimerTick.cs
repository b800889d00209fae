/*
 * WizardForm - Form that assist user on how to configure a DraveFen device for the first time
 * 
 *  TimerTick is constantly called while the Wizard is visible and advances the process a little on each tick.
 *  Several boolean variables control which stage of the process is handled on each tick.
 * */

using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DraveFen.SDK;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {
        // Set while the tick error message box is open, so only one is shown at a time.
        private bool errorshown = false;
        //function that is triggered by timer event that progresses a little bit each event
        private void TimerTick(Object source, EventArgs e)
        {
            // The whole tick runs inside one try so an exception from any stage ends in the
            // handler below rather than leaving the event. The stages run in a fixed order within
            // one tick: interface polling, the info hand-off, matching results to controls,
            // waiting for the display, the completion pass, and finally cancel. Each stage has its
            // own flag, so several of them can run in the same tick.
            try
            {
                // Polling does two independent jobs on this tick: a reconnect of wireless
                // interfaces every third tick, and a four-tick cycle that drives the two WiFi
                // logger configuration steps.
                if (pollinterfaces)
                {
                    refreshcount += 1;
                    // refreshcount climbs 1, 2, 3 over three ticks; on the third the loop below
                    // runs and resets it to 0, so reconnects happen every third tick. If the
                    // interface list is empty the reset inside the loop never runs, so the counter
                    // keeps growing and the check passes on every later tick until an interface
                    // appears.
                    if (refreshcount > 2)
                    {
                        for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                        {
                            refreshcount = 0;
                            // The count is re-read on every pass, and pollinterfaces is checked
                            // again too, so clearing the flag mid-loop also stops the reconnects.
                            if (!pollinterfaces || InterfaceController.Instance.Interfaces.Count - 1 < i) //this is so it doesnt fail if the list of interfaces shrinks meanwhile
                            {
                                break;
                            }
                            if (InterfaceController.Instance.Interfaces[i].Attached)
                            {
                                if (InterfaceController.Instance.Interfaces[i].Port != null)
                                {
                                    // Only attached interfaces that have a port and are of the
                                    // WIFI or RN type are reconnected; wired types are left alone.
                                    if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == DraveFenIO.INTERFACE_TYPE.WIFI_INTERFACE || InterfaceController.Instance.Interfaces[i].Interface.DeviceType == DraveFenIO.INTERFACE_TYPE.RN_INTERFACE)
                                    {
                                        // The Interface entry is passed by ref, so Connect can
                                        // write its updated state straight back into the list
                                        // element.
                                        DraveFenIO.ERROR_CODES res = DraveFenIOService.Connect(InterfaceController.Instance.Interfaces[i].Handle, ref InterfaceController.Instance.Interfaces[i].Interface);
                                    }
                                }
                            }
                        }
                    }

                    // wificount cycles through four ticks: at 0 it becomes 1 and runs step 1, at 1
                    // it becomes 2 and runs step 2, at 2 it only becomes 3, and at 3 it becomes 4
                    // and wraps to 0. The pattern is therefore step 1, step 2, idle, idle, then
                    // step 1 again.
                    if (wificount == 0)
                    {
                        wificount++;

                        for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                        {
                            if (!pollinterfaces)
                            {
                                break;
                            }
                            // The panel's controls are read at the same index as the interface
                            // list, so both must stay in the same order and length. A shorter
                            // panel, or a control that is not a ConfigureControl, throws and ends
                            // in the catch below.
                            ConfigureControl c = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                            if (c.Selected)
                            {
                                if (c.BoxConnected)
                                {
                                    if (DraveFenIOService.IsWiFiDevice(c.DeviceModel))
                                    {
                                        // Only the first selected, connected WiFi-capable control
                                        // gets step 1 on this tick. Its index is passed so the
                                        // step knows which interface to use, and the break stops
                                        // any later match.
                                        ConfigureWiFiLoggerStep1(this, i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (wificount == 1)
                    {
                        wificount++;

                        for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                        {
                            if (!pollinterfaces)
                            {
                                break;
                            }
                            ConfigureControl c = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                            if (c.Selected)
                            {
                                if (c.BoxConnected)
                                {
                                    if (DraveFenIOService.IsWiFiDevice(c.DeviceModel))
                                    {
                                        // Step 2 takes no index and runs for the first matching
                                        // control only, one tick after step 1.
                                        ConfigureWiFiLoggerStep2(this);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        wificount++;
                        if (wificount > 3)
                        {
                            wificount = 0;
                        }
                    }
                }
                else
                {
                    // Resetting here means each new polling period waits three full ticks before
                    // its first reconnect.
                    refreshcount = 0;
                }

                // gettinginfo is only set in the block below, which comes later in the tick. As a
                // result, task2finished always runs on the tick after task1finished, never on the
                // same tick.
                if (gettinginfo)
                {
                    //wait for the task 2 to complete before this is valid
                    task2finished("", 0);
                    gettinginfo = false;
                }

                // The waiting flag starts out false, and this is where the process starts. Setting
                // waiting keeps task1finished from running again. gettinginfo queues task2finished
                // for the next tick, and waitinginfo starts result matching at once, on this same
                // tick.
                if (!waiting)
                {
                    task1finished(0, "");
                    waiting = true;
                    gettinginfo = true;
                    waitinginfo = true;
                }

                // Each gathered logger result is matched to its panel control by serial number.
                // Only selected controls that are not yet Processed are handled. Once a control is
                // marked Processed it is skipped on later ticks, so this block counts each control
                // at most once.
                if (waitinginfo)
                {
                    if (loggers.Count > 0)
                    {
                        foreach (InterfaceProduct device in loggers)
                        {
                            foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                            {
                                if (!c.Processed)
                                {
                                    if (string.Equals(device.ProductInfo.SerialNumber, c.InterfaceSN))
                                    {
                                        if (c.Selected)
                                        {
                                            c.Processed = true;
                                            processed += 1;
                                            c.Refresh();
                                            // Refresh repaints the control immediately, then the
                                            // thread pauses for 50 ms. With ten matched controls a
                                            // single tick stalls for about half a second.
                                            System.Threading.Thread.Sleep(50);
                                            // These four result codes mean the device answered and
                                            // can be read. PASSWORDREQUIRED and every other code
                                            // fall to the branches further down.
                                            if (device.Result == DraveFenIO.ERROR_CODES.SUCCESS
                                                || device.Result == DraveFenIO.ERROR_CODES.NO_READINGS
                                                || device.Result == DraveFenIO.ERROR_CODES.WARNING_NOT_STARTED
                                                || device.Result == DraveFenIO.ERROR_CODES.STOPPED)
                                            {
                                                // VersionKnown needs both a non-empty version string
                                                // and a hardware version above zero. For example,
                                                // "1.2" with hardware 0 leaves it false, although
                                                // the tooltip below still shows both values.
                                                if (device.ProductInfo.Version.Length > 0)
                                                {
                                                    if (device.ProductInfo.HardwareVersion > 0)
                                                    {
                                                        c.VersionKnown = true;
                                                    }
                                                }
                                                // The tooltip shows firmware and hardware side by
                                                // side, for example "1.2 / 3".
                                                c.ImageToolTipText = device.ProductInfo.Version + " / " + device.ProductInfo.HardwareVersion.ToString();
                                                c.DeviceModel = device.ProductInfo.DeviceType;
                                                if (c.DeviceModel == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UNKNOWN || device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_Q30)
                                                {
                                                    c.DeviceModel = device.ProductInfo.DeviceType;
                                                }
                                                // ConfigPassword is only ever set here, never
                                                // cleared, so a control keeps it from any earlier
                                                // pass.
                                                if (device.ProductInfo.ExtraFlags.HasFlag(DraveFenIO.EXTRA_FLAGS.EXTRA_FLAGS_PASSWORD))
                                                {
                                                    c.ConfigPassword = true;
                                                }
                                                // The clock is synchronised only for device types
                                                // that support it, and never over a WiFi interface.
                                                if (DraveFenIOService.SupportsClockSync(device.ProductInfo.DeviceType))
                                                {
                                                    if (device.InterfaceType != DraveFenIO.INTERFACE_TYPE.WIFI_INTERFACE)
                                                    {
                                                        SynchroniseLoggerClock(this, device.ProductInfo);
                                                    }
                                                }
                                                // && binds tighter than ||, so this reads as:
                                                // readings above zero, or a UTRED/UTREL that did not
                                                // return NO_READINGS. For example, a UTRED with 0
                                                // readings and SUCCESS counts as ready. A device
                                                // with 5 readings passes through the first clause
                                                // whatever its result.
                                                if (device.ProductInfo.NumOfReadings > 0
                                                    || (device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UTRED || device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UTREL)
                                                    && device.Result != DraveFenIO.ERROR_CODES.NO_READINGS)
                                                {
                                                    c.FinishedImage();
                                                    c.LoggerToolTipText = InternalConstants.ResM.GetString("LoggerReady");
                                                    c.Refresh();
                                                }
                                                else
                                                {
                                                    // The Contains guard keeps the attention text from
                                                    // being appended again when the same control is
                                                    // handled in a later run.
                                                    if (!c.LoggerToolTipText.Contains(InternalConstants.ResM.GetString("LoggerNeedsAttention")))
                                                    {
                                                        c.LoggerToolTipText = c.LoggerToolTipText + InternalConstants.ResM.GetString("LoggerNeedsAttention");
                                                    }
                                                    c.Refresh();
                                                }
                                                // A battery value below 2 on a device that is
                                                // currently logging blocks starting it and marks the
                                                // control Processed.
                                                if (device.ProductInfo.Battery < 2)
                                                {
                                                    if (device.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.LOGGING_CURRENTLY))
                                                    {
                                                        c.StartAllowed = false;
                                                        c.Processed = true;
                                                    }
                                                }
                                                if (device.ProductInfo.Password.Length != 0)
                                                {
                                                    if (device.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.LOGGING_CURRENTLY))
                                                    {
                                                        if (!c.PasswordEntered && !BaseForm.download)
                                                        {
                                                            // The outer checks already require
                                                            // LOGGING_CURRENTLY, so the first clause is false
                                                            // here. Because && binds first, ConfigPassword is
                                                            // set only when prestart is enabled and there are no
                                                            // readings yet.
                                                            if (!device.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.LOGGING_CURRENTLY)
                                                                || device.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.ENABLED_PRESTART) && device.ProductInfo.NumOfReadings == 0)
                                                            {
                                                                c.ConfigPassword = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                // TRED, UTRIX and LTI devices are never allowed to
                                                // start and are marked Processed, so they skip the
                                                // enable rule below.
                                                if (device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_TRED
                                                    || (device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UTRIX || device.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_LTI))
                                                {
                                                    c.StartAllowed = false;
                                                    c.Processed = true;
                                                }
                                                else if ((device.ProductInfo.NumOfReadings > 0 || !BaseForm.download) && device.ProductInfo.NumOfReadings < device.ProductInfo.MaxReadings)
                                                {
                                                    c.Enabled = true;
                                                    c.ClearProgressBar();
                                                    if (DraveFenIOService.IsBatteryLow(device.ProductInfo))
                                                    {
                                                        // A low battery also marks the control Processed and
                                                        // sets the warning flag. The configuration passes
                                                        // below therefore skip it.
                                                        c.Processed = true;
                                                        c.Warning = true;
                                                        if (!c.LoggerToolTipText.Contains(Errors.GetFriendlyError(DraveFenIO.ERROR_CODES.BATTERY_LOW_NO_UPLOAD)))
                                                        {
                                                            c.LoggerToolTipText = c.LoggerToolTipText + ", " + Errors.GetFriendlyError(DraveFenIO.ERROR_CODES.BATTERY_LOW_NO_UPLOAD);
                                                        }
                                                        c.LoggerToolTipText = string.Format(InternalConstants.ResM.GetString("BatteryLowHint"), InternalConstants.ProductName);
                                                    }
                                                }
                                                else
                                                {
                                                    c.Enabled = false;
                                                }
                                                if (device.Result == DraveFenIO.ERROR_CODES.WARNING_CLOCK_ERROR)
                                                {
                                                    c.LoggerTextColor = ResizingTabs.StatusErrorColour;
                                                    c.ImageToolTipText = Errors.GetFriendlyError(device.ErrorCode) + ", " + device.ErrorCode;
                                                    c.LoggerToolTipText = Errors.GetFriendlyError(device.ErrorCode);
                                                }
                                            }
                                            else if (device.Result == DraveFenIO.ERROR_CODES.PASSWORDREQUIRED)
                                            {
                                                // This branch looks up the result through the
                                                // control's InterfaceProductIndex rather than the
                                                // matched device, so that index must point into
                                                // loggers.
                                                c.LoggerTextColor = ResizingTabs.StatusErrorColour;
                                                c.DisabeldImage();
                                                c.ImageToolTipText = Errors.GetFriendlyError(loggers[c.InterfaceProductIndex].ErrorCode);
                                                c.LoggerToolTipText = Errors.GetFriendlyError(loggers[c.InterfaceProductIndex].ErrorCode);
                                            }
                                            else
                                            {
                                                // Failed results use the same enable rule as a
                                                // readable device, based on whatever reading counts
                                                // were returned.
                                                if ((device.ProductInfo.NumOfReadings > 0 || !BaseForm.download) && device.ProductInfo.NumOfReadings < device.ProductInfo.MaxReadings)
                                                {
                                                    c.Enabled = true;
                                                    c.ClearProgressBar();
                                                }
                                                else
                                                {
                                                    c.Enabled = false;
                                                }
                                                // A comms error only greys the image and keeps the
                                                // known model. Any other error marks the model
                                                // unknown, and the second pass below then disables
                                                // the control.
                                                if (device.Result == DraveFenIO.ERROR_CODES.COMMS_ERROR)
                                                {
                                                    c.InactiveImage();
                                                }
                                                else
                                                {
                                                    c.DisabeldImage();
                                                    c.Enabled = false;
                                                    c.LoggerTextColor = ResizingTabs.StatusErrorColour;
                                                    c.ImageToolTipText = Errors.GetFriendlyError(device.ErrorCode) + ", " + device.ErrorCode;
                                                    c.LoggerToolTipText = Errors.GetFriendlyError(device.ErrorCode);
                                                    c.DeviceModel = DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UNKNOWN;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The matching stage ends when every operation is counted or more than 15
                    // seconds have passed since getinfostart. For example, with 3 operations, 2
                    // processed and 16 s elapsed, it finishes anyway.
                    bool finished = (processed == operations);
                    if (!finished)
                    {
                        TimeSpan elapsed = DateTime.Now - getinfostart;
                        finished = elapsed.TotalSeconds > 15;
                    }

                    if (finished)
                    {
                        // Clearing waitinginfo makes this finishing pass run once, and polling
                        // resumes for the following ticks.
                        waitinginfo = false;
                        pollinterfaces = true;
                        bool removed = false;
                        // The first pass handles controls that were never matched. An error state
                        // adds the configuration error text once. Otherwise, a control that is
                        // incomplete and has no password entered asks for the password. Otherwise,
                        // a comms error shows its friendly text. HasError wins over the password
                        // prompt because it is checked first.
                        foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!c.Processed)
                            {
                                if (c.HasError)
                                {
                                    c.ClearProgressBar();
                                    if (!c.LoggerToolTipText.Contains(Errors.GetFriendlyError(DraveFenIO.ERROR_CODES.DEVICE_CONFIGURATION)))
                                    {
                                        c.LoggerToolTipText = c.LoggerToolTipText + ", " + Errors.GetFriendlyError(DraveFenIO.ERROR_CODES.DEVICE_CONFIGURATION);
                                    }
                                }
                                else if (!c.ProgressComplete && !c.PasswordEntered)
                                {
                                    RequestLoggerPassword(this, c);
                                    // PasswordVerified is read straight after the prompt, so its
                                    // value from this call decides whether ConfigPassword is
                                    // cleared.
                                    if (PasswordVerified)
                                    {
                                        c.ConfigPassword = false;
                                    }
                                }
                                else if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.COMMS_ERROR)
                                {
                                    c.LoggerToolTipText = Errors.GetFriendlyError(loggers[c.InterfaceProductIndex].ErrorCode);
                                }
                            }
                        }

                        // The second pass sets continueflag when any unmatched control has a known
                        // model. removed makes sure at most one control is removed per finish.
                        // After the first removal, the !removed test sends every later unmatched
                        // control to the else branch, which disables it.
                        bool continueflag = false;
                        foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!c.Processed)
                            {
                                if (c.DeviceModel != DraveFenIO.DEVICE_TYPE.DEVICE_TYPE_UNKNOWN && !removed)
                                {
                                    continueflag = true;
                                    if (!c.Removed && c.ProgressComplete)
                                    {
                                        // The control is removed unless it both has an error and
                                        // is marked for retry. For example, HasError true with
                                        // Retry false is still removed.
                                        if (!c.HasError || !c.Retry)
                                        {
                                            // Outside download mode the control is taken out of
                                            // the panel. In download mode it is only disabled, but
                                            // removed is set either way, so the firmware branch
                                            // below is considered.
                                            if (!BaseForm.download && !removed)
                                            {
                                                ResizingTabs.RemoveInterfaceControl(this, c.DeviceModel, InterfaceScrollPanel, false);
                                                c.Enabled = false;
                                            }
                                            else
                                            {
                                                c.Enabled = false;
                                            }
                                            removed = true;
                                            continue;
                                        }
                                    }
                                    c.Enabled = true;
                                }
                                else
                                {
                                    c.Enabled = false;
                                }
                            }
                        }
                        if (this != null)
                        {
                            FixUpTransparentBackground(ResizingTabs.BackgroundColour);
                        }

                        // If nothing was removed, the results are shown. The step-2 cell gets a
                        // tick only when no unmatched control has a known model, otherwise a
                        // cross. Outside download mode step 3 is marked with a cross. In download
                        // mode Cancel becomes Close.
                        if (!removed)
                        {
                            if (!continueflag)
                            {
                                ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.GreenTick;
                            }
                            else
                            {
                                ConfigWizardStepsGrid.Rows[1].Cells[0].Value = InternalConstants.RedCross;
                            }
                            ConfigureAgainButton.Enabled = true;
                            displayconfig = true;
                            FixUpTransparentBackground(ResizingTabs.BackgroundColour);
                            if (!BaseForm.download)
                            {
                                ConfigWizardStepsGrid.Rows[2].Cells[0].Value = InternalConstants.RedCross;
                            }
                            else
                            {
                                ConfigureCancelButton.Text = InternalConstants.ResM.GetString("Close");
                            }
                            ResizingTabs.ShowConfigurationResults(this, InterfaceScrollPanel);
                        }
                        else if (UserProfile.Instance.CheckForFirmware && !skipupdate && InternalConstants.FirmwareFiles != null && !updated)
                        {
                            firmwarescancomplete = false;
                            pollinterfaces = false;
                            ConfigureAgainButton.Enabled = false;
                            ResizingTabs.ResumeBasedonConfiguration(this, MainScrollPanel.PanelContainer, ConfigureNextButton, ConfigureCancelButton);
                        }
                        else
                        {
                            // Otherwise the display wait below takes over, and stepcomplete is
                            // switched on.
                            displayconfig = true;
                            stepcomplete.Enabled = true;
                        }
                        // updated is cleared after every finish, so the next finish can offer the
                        // firmware path again.
                        updated = false;
                    }
                }

                // The display waits until every unmatched control is a found logger, and each tick
                // that finds one still missing keeps displayconfig set. A control still missing
                // after 15 s is forced to found and skipped by the continue, so it is not added to
                // totalfound on that tick.
                if (displayconfig)
                {
                    bool condition = true;
                    int totalfound = 0;
                    foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (!c.IsFoundLogger && !c.Processed)
                        {
                            //if the interface has been scanning for more than 15 seconds, skip the fact it isnt finished.
                            TimeSpan elapsed = DateTime.Now - getinfostart;
                            if (elapsed.TotalSeconds > 15)
                            {
                                c.IsFoundLogger = true;
                                continue;
                            }
                            condition = false;
                            continue;
                        }
                        if (!c.Processed)
                        {
                            totalfound += 1;
                        }
                    }
                    if (condition)
                    {
                        displayconfig = false;
                        ConfigWizardStepsGrid.Rows[2].Cells[0].Value = InternalConstants.GreenTick;
                        if (!BaseForm.download)
                        {
                            ConfigureNextButton.Enabled = true;
                            // The preserve-description option is offered only when at least one
                            // unmatched found control was counted.
                            PreserveDescriptionCheck.Visible = (totalfound > 0);
                            ((RadLabel)MainScrollPanel.PanelContainer.Controls[0]).Text = DialogBox.WrapText(string.Format(InternalConstants.ResM.GetString("ConfigurationFinishedDescription"), InternalConstants.ProductName), InternalConstants.ParagraphFont, 400);
                            ConfigHintLabel.Text = string.Format(InternalConstants.ResM.GetString("ConfigurationFinishedHint"), InternalConstants.ProductName);
                        }
                        else
                        {
                            ConfigureCancelButton.Text = InternalConstants.ResM.GetString("Close");
                        }
                        ConfigureAgainButton.Enabled = true;
                    }
                }

                // The completion pass reports the configuration result for each selected, found,
                // unmatched control. It then marks the control Processed and counts it toward the
                // final check.
                if (complete)
                {
                    // i counts every control in the panel, matched or not, so the worker receives
                    // the control's panel position.
                    int i = 0;
                    foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (c.Selected && c.IsFoundLogger)
                        {
                            if (!c.Processed)
                            {
                                InterfaceProduct logger = loggers[c.InterfaceProductIndex];
                                if (logger.Result == DraveFenIO.ERROR_CODES.SUCCESS)
                                {
                                    string s = "";
                                    // DoesOverrideApply fills s through the ref argument. Both its
                                    // return value and s feed the warning branch below.
                                    bool condition = DLAnalyzer.DoesOverrideApply(logger.ProductInfo, ref s);
                                    // An unsupported multi-alarm setting is checked first, so it
                                    // takes precedence over any other warning.
                                    if (BaseForm.multialarm && !DraveFenIOService.SupportsMultipleAlarms(logger.ProductInfo.DeviceType))
                                    {
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationResult");
                                        c.FailedImage();
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationWarning") + " " + InternalConstants.ResM.GetString("AlarmsNotSupported");
                                        c.Refresh();
                                    }
                                    else if (logger.WarningText.Length > 0 | condition)
                                    {
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationResult");
                                        c.FailedImage();
                                        // The comma goes in only when both texts exist.
                                        // WarningText "A" with s "B" gives the warning label, then
                                        // "A, B". An empty WarningText with s "B" gives the
                                        // warning label, then " B".
                                        string[] localisation = {
                                            InternalConstants.ResM.GetString("ConfigurationWarning"),
                                            " ",
                                            logger.WarningText,
                                            (logger.WarningText.Length > 0 && s.Length > 0) ? ", " : "",
                                            s };
                                        c.LoggerToolTipText = string.Concat(localisation);
                                        c.Refresh();
                                    }
                                    else if (DraveFenIOService.IsWiFiDevice(logger.ProductInfo.DeviceType) && !DraveFenIOService.IsWiFiConfigured(logger.ProductInfo, logger.WifiConfiguredBefore))
                                    {
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationResult");
                                        c.FailedImage();
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("WiFiNotConfigured");
                                        c.Refresh();
                                    }
                                    else
                                    {
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationResult");
                                        c.FinishedImage();
                                        c.LoggerToolTipText = string.Format(InternalConstants.ResM.GetString("ConfigurationSuccessful"), InternalConstants.ProductName);
                                        c.Refresh();
                                    }

                                    // Each successful logger starts its own BackgroundWorker,
                                    // which runs RegisterLoggerLTO on a pool thread with the panel
                                    // index. Nothing waits for it, so this pass carries on at
                                    // once.
                                    if (UserProfile.Instance.DraveFenOnlineSettings.Enabled)
                                    {
                                        BackgroundWorker worker = new BackgroundWorker();
                                        worker.DoWork += new DoWorkEventHandler(RegisterLoggerLTO);
                                        worker.RunWorkerAsync(i);
                                    }
                                }
                                else
                                {
                                    if (logger.Result == DraveFenIO.ERROR_CODES.ERROR_LOGGER_RUNNING
                                        && logger.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.LOGGING_CURRENTLY)
                                        && logger.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.LOGGING_CURRENTLY))
                                    {
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("ConfigurationWarning") + " " + InternalConstants.ResM.GetString("LoggerStillRecording");
                                        c.LoggerToolTipText = InternalConstants.ResM.GetString("LoggerRunning");
                                    }
                                    else
                                    {
                                        c.LoggerToolTipText = Errors.GetFriendlyError(logger.ErrorCode);
                                        if (logger.Result == DraveFenIO.ERROR_CODES.COMMS_ERROR)
                                        {
                                            c.LoggerToolTipText = Errors.GetFriendlyError(logger.ErrorCode);
                                        }
                                    }
                                    c.DisabeldImage();
                                    c.Refresh();
                                    // Comms failures end up showing the inactive image, and other
                                    // failures keep the disabled image.
                                    if (logger.Result == DraveFenIO.ERROR_CODES.COMMS_ERROR)
                                    {
                                        c.InactiveImage();
                                    }
                                    else
                                    {
                                        c.DisabeldImage();
                                    }
                                }
                                // Every handled control, success or failure, is marked Processed
                                // and counted, so the totals below can meet.
                                c.Processed = true;
                                processed += 1;
                            }
                        }
                        i++;
                    }
                    // When BaseForm's static counters match, they and the complete flag are reset
                    // to zero or false, so a new run starts from scratch. Step 4 is then marked
                    // with a tick, the logging results resume, and polling stops.
                    if (BaseForm.operations == BaseForm.processed)
                    {
                        BaseForm.complete = false;
                        BaseForm.operations = 0;
                        BaseForm.processed = 0;

                        repeatconfigure = false;
                        FixUpTransparentBackground(ResizingTabs.BackgroundColour);
                        ConfigWizardStepsGrid.Rows[3].Cells[0].Value = InternalConstants.GreenTick;
                        ResizingTabs.ResumeLoggingResults(this);
                        pollinterfaces = false;
                    }
                }

                // Cancel is handled last, so the rest of this tick's stages have already run. The
                // flag is cleared before ExitWizard so it is acted on only once, and monitorusb
                // and stepcomplete are switched off first.
                if (cancelclicked)
                {
                    cancelclicked = false;
                    monitorusb.Enabled = false;
                    stepcomplete.Enabled = false;
                    ExitWizard();
                }
            }
            catch (Exception ex)
            {
                // A pending cancel still exits when a stage throws, and the return skips the error
                // message entirely.
                if (cancelclicked)
                {
                    cancelclicked = false;
                    monitorusb.Enabled = false;
                    stepcomplete.Enabled = false;
                    ExitWizard();
                    return;
                }
                if (!errorshown)
                {
                    errorshown = true;
                    try
                    {
                        // The message shows the current time followed by the full exception text,
                        // including its stack trace.
                        MessageBox.Show("" + System.DateTime.Now + ", " + ex.ToString() + ", " + "");
                    }
                    finally
                    {
                        // The flag is reset in finally once the box closes, even if Show itself
                        // throws, so a later failure can be shown again.
                        errorshown = false;
                    }
                }
            }
        }
    }
}
