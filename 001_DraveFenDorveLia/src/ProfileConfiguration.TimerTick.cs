/*
 * Advances a multi-step device configuration wizard, one step per timer tick, using flag and
 * counter fields shared with the rest of the form. Each tick checks the flags in a fixed order. It
 * may release removed interfaces, then copy product-info results into the ConfigureControl panels.
 * Once every panel has reported, or 30 seconds have passed, it picks the panels that can be
 * configured and shows the configuration. When all panels are ready it starts configuring after a
 * short delay, then reports each device's result. The operations and processed counters link these
 * stages: when they match, the stage is finished and both are reset.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen.SDK;
using System.Linq;
using System.Drawing;
using Telerik.WinControls.UI.Docking;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ProfileConfiguration : BaseForm
    {
        /// <summary>
        /// Runs on every tick. Because a later block can read flags that an earlier block changed,
        /// one tick may move through several stages. The outcome therefore depends on the order of
        /// the blocks below.
        /// </summary>
        private void TimerTick(System.Object source, EventArgs e)
        {
            // All work is inside one try, so any exception is logged and does not leave the
            // handler.
            try
            {
                // Interface polling throttles itself with refreshcount. The sweep runs only when
                // polling is on, and the counter is zeroed whenever polling is off.
                if (pollinterfaces)
                {
                    // Adding 5 per tick means the sweep runs once the counter passes 130. Starting
                    // from 0, the 26th tick reaches exactly 130 and does nothing; the 27th reaches
                    // 135 and sweeps. The counter is zeroed inside the loop, so it resets only
                    // when at least one interface is listed.
                    refreshcount += 5;
                    if (refreshcount > 130)
                    {
                        for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                        {
                            refreshcount = 0;
                            // Checked on every pass, so the sweep stops as soon as polling is
                            // switched off or the list has no entry at index i.
                            if (pollinterfaces == false || (InterfaceController.Instance.Interfaces.Count - 1) < i)
                            {
                                break;
                            }
                            if (InterfaceController.Instance.Interfaces[i].InterfaceRemoved)
                            {
                                // Only removed interfaces with a non-zero port index and a device
                                // type of LTD2XX or FILE are unopened. All other entries are left
                                // unchanged.
                                if (InterfaceController.Instance.Interfaces[i].Port.PortIndex != 0)
                                {
                                    if (InterfaceController.Instance.Interfaces[i].Interface.DeviceType == LT_IO_Base.INTERFACE_TYPE.LTD2XX | InterfaceController.Instance.Interfaces[i].Interface.DeviceType == LT_IO_Base.INTERFACE_TYPE.FILE)
                                    {
                                        var returnCode = DraveFenIOService.interface_unopen(InterfaceController.Instance.Interfaces[i].Handle, ref InterfaceController.Instance.Interfaces[i].Interface);
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    refreshcount = 0;
                }

                // A pending info request is completed through task2finished and its flag is
                // cleared, so this runs once per request.
                if (gettinginfo)
                {
                    task2finished("", 0);
                    gettinginfo = false;
                }

                // While waiting is false, task1finished runs on every tick and gettinginfo and
                // waitinginfo are cleared. This means the info-collection block below is skipped
                // on that tick.
                if (!waiting)
                {
                    task1finished(0, "");
                    waiting = false;
                    gettinginfo = false;
                    waitinginfo = false;

                }

                // Info-collection stage. Each logger result is matched to its panel by interface
                // serial number. Only panels still allowed to configure and marked
                // readytoconfigure are updated, and each update counts toward processed.
                if (waitinginfo)
                {
                    if (loggers.Count > 0)
                    {
                        foreach (InterfaceProduct l in loggers)
                        {
                            foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                            {
                                if (!c.CannotConfigure)
                                {
                                    if (l.Interface == c.InterfaceSN)
                                    {
                                        if (c.readytoconfigure)
                                        {
                                            c.readytoconfigure = true;
                                            processed += 1;
                                            c.FinishedImage();
                                            // SUCCESS and E_COMPLETE_WITH_WARNINGS both count as a
                                            // usable read. Any other result code takes the warning
                                            // branch below.
                                            if (l.Result == DraveFenIO.ERROR_CODES.SUCCESS | l.Result == DraveFenIO.ERROR_CODES.E_COMPLETE_WITH_WARNINGS)
                                            {
                                                // The sub-location row is shown only when UserInfo
                                                // is longer than 16 characters and UserInfo2 is not
                                                // empty. For example, a 20-character UserInfo with a
                                                // non-empty UserInfo2 shows it.
                                                if (l.ProductInfo.UserInfo.Length > 16)
                                                {
                                                    if (l.ProductInfo.UserInfo2.Length > 0)
                                                    {
                                                        c.SubLocationVisible = true;
                                                    }
                                                }
                                                // The panel text is UserInfo, then a fixed literal,
                                                // then UserInfo2.
                                                c.LoggerText = string.Concat(l.ProductInfo.UserInfo, "19842", l.ProductInfo.UserInfo2.ToString());
                                                c.DeviceModel = l.ProductInfo.DeviceModel;
                                                // The reported model is replaced by the device type
                                                // when the model is UNKNOWN or the type is HIGH_G,
                                                // so later support checks see a specific type.
                                                if (c.DeviceModel == DraveFenIO.DEVICE_TYPE.UNKNOWN | l.ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.HIGH_G)
                                                {
                                                    c.DeviceModel = l.ProductInfo.DeviceType;
                                                }

                                                if (l.ProductInfo.ExtraFlags.HasFlag(DraveFenIO.EXTRA_FLAGS.DELAYED_START))
                                                {
                                                    c.delay = true;
                                                }

                                                // A wireless device with a protocol version below 19
                                                // (for example 18) is marked not applied, with a
                                                // resource-text reason, and flagged to add a new
                                                // profile on configure.
                                                if (l.ProductInfo.ProtocolVersion < 19)
                                                {
                                                    if (l.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.WIRELESS))
                                                    {
                                                        c.NotAppliedImage();
                                                        c.ReasonForFailure = InternalConstants.ResM.GetString("14984");
                                                        c.AddNewProfileOnConfig = true;
                                                        c.readytoconfigure = true;
                                                    }
                                                }
                                                // Hardware versions below 32 set MkIIConfigure. The
                                                // reason text and the LeaveUnprogramedCheck flag
                                                // depend on whether IsPDFHighGMKII matches the
                                                // product info.
                                                if (l.ProductInfo.HardwareVersion < 32)
                                                {
                                                    c.Refresh();
                                                    if (DraveFenIOService.IsPDFHighGMKII(l.ProductInfo))
                                                    {
                                                        c.ReasonForFailure = string.Format(InternalConstants.ResM.GetString("17385"), "17410", InternalConstants.ProductName);
                                                    }
                                                    else
                                                    {
                                                        c.ReasonForFailure = string.Format(InternalConstants.ResM.GetString("17415"), "14765", InternalConstants.ProductName);
                                                    }

                                                    c.MkIIConfigure = true;
                                                    if (DraveFenIOService.IsPDFHighGMKII(l.ProductInfo))
                                                    {
                                                        c.readytoconfigure = true;
                                                        c.LeaveUnprogramedCheck = true;
                                                    }
                                                }
                                                if (l.ProductInfo.DeviceDescription.Length != 0)
                                                {
                                                    if (l.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.WIRELESS))
                                                    {
                                                        if (!c.readytoconfigure)
                                                        {
                                                            if (c.readytoconfigure)
                                                            {
                                                                c.PreserveDescriptionCheck = true;
                                                            }
                                                        }
                                                    }
                                                }
                                                // Saves the PDF language as it was before
                                                // configuring. The completion stage compares it with
                                                // the value after configuring to find out whether
                                                // the language changed.
                                                if (loggers[c.InterfaceProductIndex].ProductInfo.PDFInfo != null)
                                                {
                                                    loggers[c.InterfaceProductIndex].PDFLangBefore = loggers[c.InterfaceProductIndex].ProductInfo.PDFInfo.PDFLanguage;
                                                }
                                                c.readytoconfigure = true;
                                            }
                                            else
                                            {
                                                // For a failed read, the panel shows a warning icon
                                                // and text built from the error message, a fixed
                                                // literal and the device model.
                                                c.ActiveImage();
                                                c.CurrentIcon = Properties.Resources.Warning;
                                                c.LoggerText = string.Concat(Errors.GetMessage(l.Result), "17924", l.ProductInfo.DeviceModel);
                                                c.readytoconfigure = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The info stage ends when every expected operation has reported, or when more
                    // than 30000 ms have passed since getinfostart. For example, with 3 operations
                    // and only 2 reports after 31 seconds, it moves on anyway.
                    if (processed == operations || DateTime.Now.Subtract(getinfostart).TotalMilliseconds > 30000)
                    {
                        waitinginfo = false;
                        bool found = false;
                        // First pass: gives each panel its final state from its flags. A changed
                        // message gives a hardware error, pending setting info gives a warning,
                        // and a panel with no product info that is not yet ready gets its
                        // sub-section configured.
                        foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!c.CannotConfigure)
                            {
                                if (c.MessageChanged)
                                {
                                    c.ReasonForFailure = Errors.GetMessage(DraveFenIO.ERROR_CODES.HARDWARE);
                                }
                                else if (c.SettingInfo)
                                {
                                    c.CurrentIcon = Properties.Resources.Warning;
                                    c.NotAppliedImage();
                                }
                                else if (!c.productInfoGot)
                                {
                                    if (!c.readytoconfigure)
                                    {
                                        ConfigSubSection(c);
                                    }
                                }

                                // Single-use device types have their accessory connection state
                                // set, unless the device is being reset to factory settings.
                                if (DraveFenIOService.is_singleuse(loggers[c.InterfaceProductIndex].ProductInfo.DeviceType))
                                {
                                    if ((int)loggers[c.InterfaceProductIndex].ResetTo != (int)RESET_TO.FACTORY_RESET)
                                    {
                                        SetAccessoryConnectionState(loggers[c.InterfaceProductIndex].ProductInfo);
                                    }
                                }
                            }
                        }

                        // Second pass: only the first panel with a known model that passes every
                        // check and is a supported product opens the configuration display, and
                        // found stops any repeat. Every later panel with a known model goes to the
                        // else branch and is marked CannotConfigure. Unsupported products are
                        // skipped and their flag is not set.
                        foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!c.CannotConfigure)
                            {
                                if (c.DeviceModel != DraveFenIO.DEVICE_TYPE.UNKNOWN & !found)
                                {
                                    if (!c.SettingInfo)
                                    {
                                        if (c.productInfoGot)
                                        {
                                            if (!c.MessageChanged || !c.AddNewProfileOnConfig)
                                            {
                                                DraveFenIO.DEVICE_TYPE productType = c.DeviceModel;
                                                if (!SupportedProduct(productType))
                                                {
                                                    continue;
                                                }
                                                found = true;
                                                DisplayConfig(model, InterfaceScrollPanel, false);
                                                continue;
                                            }
                                        }
                                    }
                                    c.CannotConfigure = true;
                                }
                                else
                                {
                                    c.CannotConfigure = true;
                                }
                            }
                        }
                        // If no panel qualified, the wizard shows a red cross in row 7, column 3,
                        // turns the retry and preserve-description controls back on and restores
                        // the cursor.
                        if (!found)
                        {
                            ConfigWizardStepsGrid.Rows[7].Cells[3].Image = InternalConstants.RedCross;
                            ConfigureAgainButton.Enabled = true;
                            PreserveDescriptionCheck.Enabled = true;
                            displayconfig = false;
                            Cursor = Cursors.Default;
                        }
                        else
                        {
                            displayconfig = false;
                        }
                        // stepcomplete is enabled whether or not a panel qualified.
                        stepcomplete.Enabled = true;
                    }
                }

                // The display stage is finished only when every panel is either at its current
                // section or marked CannotConfigure. A single panel in neither state keeps found
                // false.
                if (displayconfig)
                {
                    bool found = true;
                    foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (!c.currentSection)
                        {
                            if (!c.CannotConfigure)
                            {
                                found = false;
                            }
                        }
                    }

                    if (found)
                    {
                        displayconfig = false;
                        ConfigWizardStepsGrid.Rows[7].Cells[3].Image = InternalConstants.GreenTick;
                        PreserveDescriptionCheck.Visible = false;
                        // Records when the display stage finished, so the start step below can
                        // wait a short time before configuring.
                        starttime = DateTime.Now;
                        startconfigure = true;
                    }
                }

                if (startconfigure)
                {
                    // Configuring begins only after more than 200 ms. The flag is cleared first,
                    // so BeginConfigure runs once.
                    if (DateTime.Now.Subtract(starttime).TotalMilliseconds > 200)
                    {
                        startconfigure = false;
                        BeginConfigure();
                    }
                }


                // Completion stage. i_num counts every panel in the container, skipped panels
                // included, so it is the panel's position in the container and is not its
                // InterfaceProductIndex.
                if (complete)
                {
                    int i_num = 0;
                    foreach (ConfigureControl c in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (c.readytoconfigure)
                        {
                            if (c.currentSection)
                            {
                                if (!c.CannotConfigure)
                                {
                                    if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.SUCCESS)
                                    {
                                        string PDFLanguage = "";
                                        // GetPdfLangSupported fills PDFLanguage and returns
                                        // whether a language note applies. The block after it can
                                        // add a note when the PDF language differs from the value
                                        // saved before configuring.
                                        bool PDFLangfound = DraveFenIOService.GetPdfLangSupported(loggers[c.InterfaceProductIndex].ProductInfo, ref PDFLanguage);
                                        if (loggers[c.InterfaceProductIndex].ProductInfo.PDFInfo != null)
                                        {
                                            if (loggers[c.InterfaceProductIndex].PDFLangBefore != loggers[c.InterfaceProductIndex].ProductInfo.PDFInfo.PDFLanguage)
                                            {
                                                // The language-change note is added unless the
                                                // device has the professional PDF flag and is being
                                                // factory reset. A device that meets only one of
                                                // those two conditions still gets the note.
                                                if (!loggers[c.InterfaceProductIndex].ProductInfo.PDFInfo.PDFExtraFlags.HasFlag(DraveFenIO.PDF_EXTRA_FLAGS.PDF_EXTRA_PROFESSIONAL) || (int)loggers[c.InterfaceProductIndex].ResetTo != (int)RESET_TO.FACTORY_RESET)
                                                {
                                                    PDFLanguage = string.Concat(PDFLanguage, InternalConstants.ResM.GetString("19896"));
                                                    PDFLangfound = true;
                                                }
                                            }
                                        }

                                        // With multiple alarms on a device type where instant
                                        // start is not active, a resource message is added to
                                        // WarningText. A fixed separator goes first if the text
                                        // already holds something.
                                        if (multialarm)
                                        {
                                            if (!DraveFenIOService.GetInstantStartActivated(loggers[c.InterfaceProductIndex].ProductInfo.DeviceType))
                                            {
                                                if (loggers[c.InterfaceProductIndex].WarningText.Length > 0)
                                                {
                                                    InterfaceProduct l = loggers[c.InterfaceProductIndex];
                                                    l.WarningText = string.Concat(l.WarningText, "19891");
                                                }
                                                InterfaceProduct l1 = loggers[c.InterfaceProductIndex];
                                                l1.WarningText = string.Concat(l1.WarningText, InternalConstants.ResM.GetString("19931"));
                                            }
                                        }

                                        if (loggers[c.InterfaceProductIndex].WarningText.Length > 0 | PDFLangfound)
                                        {
                                            c.ReasonForFailure = InternalConstants.ResM.GetString("19972");
                                            c.FinishedImage();
                                            // The reason is built from a header, a fixed literal,
                                            // the warning text, a separator only when both the
                                            // warning text and PDFLanguage are non-empty, and
                                            // PDFLanguage.
                                            string[] characters = { InternalConstants.ResM.GetString("19997"), "20030", loggers[c.InterfaceProductIndex].WarningText, (loggers[c.InterfaceProductIndex].WarningText.Length > 0 && PDFLanguage.Length > 0 ? "19891" : ""), PDFLanguage };
                                            c.ReasonForFailure = string.Concat(characters);
                                            c.ClearProgressBar();
                                            // Setting PDFLangfound here records that a note was
                                            // shown, so the plain success message below is
                                            // skipped.
                                            PDFLangfound = true;
                                        }

                                        // The report-language note is shown only for device types
                                        // that support it, when descriptions are not being
                                        // preserved and the device has no custom description or
                                        // subject.
                                        if (DraveFenIOService.CanDeviceShowReportLanguageNotification(loggers[c.InterfaceProductIndex].ProductInfo.DeviceType))
                                        {
                                            if (!PreserveDescriptionCheck.Checked)
                                            {
                                                if (!DraveFenIOService.HaveCustomDescriptionOrSubject(loggers[c.InterfaceProductIndex].ProductInfo, loggers[c.InterfaceProductIndex].WifiConfiguredBefore))
                                                {
                                                    c.ReasonForFailure = InternalConstants.ResM.GetString("19972");
                                                    c.FinishedImage();
                                                    c.ReasonForFailure = string.Concat(c.ReasonForFailure, "17924", InternalConstants.ResM.GetString("20035"));
                                                    c.ClearProgressBar();
                                                    PDFLangfound = true;
                                                }
                                            }
                                        }

                                        // A plain success message is shown only when no warning,
                                        // language note or report-language note was shown for this
                                        // device.
                                        if (!PDFLangfound)
                                        {
                                            c.ReasonForFailure = InternalConstants.ResM.GetString("19972");
                                            c.FinishedImage();
                                            c.ReasonForFailure = string.Format(InternalConstants.ResM.GetString("20088"), "14765", InternalConstants.ProductName);
                                            c.ClearProgressBar();
                                        }

                                        // When online settings are enabled, each successful device
                                        // gets its own BackgroundWorker that runs
                                        // RegisterLoggerLTO, with i_num as its argument.
                                        if (Settings.Default.DraveFenOnlineSettings.Enabled)
                                        {
                                            System.ComponentModel.BackgroundWorker LTOconfigurebackgroundworker = new System.ComponentModel.BackgroundWorker();
                                            LTOconfigurebackgroundworker.DoWork += new System.ComponentModel.DoWorkEventHandler(RegisterLoggerLTO);
                                            LTOconfigurebackgroundworker.RunWorkerAsync(i_num);
                                        }
                                    }
                                    else if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.USER_EXIT)
                                    {
                                        c.ReasonForFailure = Errors.GetMessage(loggers[c.InterfaceProductIndex].Result);
                                        c.ActiveImage();
                                        c.ReasonForFailure = string.Concat(InternalConstants.ResM.GetString("19997"), "20030", InternalConstants.ResM.GetString("20121"));
                                        c.ClearProgressBar();

                                    }
                                    else if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.DEVICE_NOT_FOUND)
                                    {
                                        c.ReasonForFailure = Errors.GetMessage(loggers[c.InterfaceProductIndex].Result);
                                        c.ActiveImage();
                                        c.ReasonForFailure = string.Concat(InternalConstants.ResM.GetString("19997"), "20030", InternalConstants.ResM.GetString("139133"));
                                        c.ClearProgressBar();


                                    }
                                    else if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.E_SELF_TEST_ERROR)
                                    {
                                        c.ReasonForFailure = Errors.GetMessage(loggers[c.InterfaceProductIndex].Result);
                                        // For a self-test error, the reason from Errors.GetMessage
                                        // is replaced at once by the text from
                                        // Utility.ErrorDescriptor.
                                        c.ReasonForFailure = Utility.ErrorDescriptor(loggers[c.InterfaceProductIndex].Result);
                                    }
                                    else
                                    {
                                        bool wirelessModeMissing = false;
                                        // A COMMS_ERROR on a wireless device whose wireless mode
                                        // is NONE gets a specific reason. Every other failure gets
                                        // the generic message from Errors.GetMessage.
                                        if (loggers[c.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.COMMS_ERROR)
                                        {
                                            if (loggers[c.InterfaceProductIndex].ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.WIRELESS))
                                            {
                                                if (loggers[c.InterfaceProductIndex].ProductInfo.WirelessMode == DraveFenIO.BLE_MODES.NONE)
                                                {
                                                    c.ReasonForFailure = string.Concat(InternalConstants.ResM.GetString("19997"), "20030", InternalConstants.ResM.GetString("20160"));
                                                    c.ReasonForFailure = InternalConstants.ResM.GetString("20189");
                                                    wirelessModeMissing = true;
                                                }
                                            }
                                        }
                                        if (!wirelessModeMissing)
                                        {
                                            c.ReasonForFailure = Errors.GetMessage(loggers[c.InterfaceProductIndex].Result);
                                        }
                                        c.ActiveImage();
                                        c.ClearProgressBar();
                                    }

                                    // Every handled panel counts toward processed, whatever its
                                    // result, so the counters can match below.
                                    c.readytoconfigure = true;
                                    processed += 1;
                                }
                            }
                        }
                        i_num += 1;
                    }

                    // When every operation has been processed, the counters and flags are reset,
                    // the step shows a green tick, ProductProcessor runs and interface polling
                    // stops.
                    if (operations == processed)
                    {
                        complete = false;
                        operations = 0;
                        processed = 0;
                        repeatconfigure = false;
                        Cursor = Cursors.Default;
                        ConfigWizardStepsGrid.Rows[7].Cells[3].Image = InternalConstants.GreenTick;
                        ProductProcessor();
                        ConfigureCancelButton.Text = InternalConstants.ResM.GetString("19827");
                        pollinterfaces = false;
                    }
                }

                // The cancel request is cleared before Cancel runs, and monitorusb and
                // stepcomplete are disabled, so the cancel is handled once.
                if (cancelclicked)
                {
                    cancelclicked = false;
                    monitorusb.Enabled = false;
                    stepcomplete.Enabled = false;
                    Cancel();
                }
            }
            catch (System.Exception er)
            {
                // Errors are logged with a fixed code and the exception, and the handler then
                // returns normally.
                LogErrorWindow.LogMessage(Utility.ErrorDescriptor(15293, 0, er));
            }

        }
    }
}
