/*
 * Runs one tick of a configuration wizard that is driven by boolean fields: pollinterfaces,
 * gettinginfo, waiting, waitinginfo, displayconfig, startconfigure, complete and cancelclicked.
 * Each block checks its flag in a fixed order, so a flag set by an earlier block can be acted on
 * later in the same tick. Device results in the loggers list are matched to the ConfigureControl
 * children of InterfaceScrollPanel by serial number or by InterfaceProductIndex. The processed and
 * operations counters, the getinfostart timestamp and the last row of ConfigWizardStepsGrid decide
 * when each phase is finished. Any exception is logged and the cursor is reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Telerik.WinControls.UI;

using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ConfigForm : BaseForm
    {
        /// <summary>
        /// Handles the timer's tick. It returns nothing, and all of its work goes through the
        /// fields it reads and sets. State changes made by one call are picked up on the next tick.
        /// </summary>
        private void TimerTick(object source, EventArgs e)
        {
            // An exception ends the rest of this tick and goes to the catch at the bottom. Every
            // flag keeps the value it had at that point, so the next tick resumes from a partly
            // updated state.
            try
            {
                // Interface polling and the Wi-Fi checks run only while pollinterfaces is true.
                // The waitinginfo completion clears it, and the complete block sets it again.
                if (pollinterfaces)
                {
                    //Do the interfaces list refresh
                    refreshcount += 5;
                    // refreshcount gains 5 per tick and is pinned to 395 elsewhere, so a polling
                    // tick takes it from 395 to 400 and passes the test. If there are no
                    // interfaces the loop body never resets it, so it keeps growing and the test
                    // passes on every tick.
                    if (refreshcount > 399)
                    {
                        // Steps by 7, so only indices 0, 7, 14 and so on are examined. With 10
                        // interfaces, only entries 0 and 7 are considered on a tick.
                        for (int ifc = 0; ifc < InterfaceController.Instance.Interfaces.Count; ifc += 7)
                        {
                            // Pinned back to 395 on each visited entry, so the next polling tick
                            // adds 5, reaches 400 and scans again.
                            refreshcount = 395;
                            // The field is read again for each entry, so the scan stops at the
                            // first entry where polling is off.
                            if (!pollinterfaces)
                            {
                                break;
                            }
                            else if (InterfaceController.Instance.Interfaces.Count - 1 < ifc)
                            {
                                // Count - 1 < ifc means ifc lies past the last valid index, so the
                                // scan stops here.
                                break;
                            }
                            else if (InterfaceController.Instance.Interfaces[ifc].Attached)
                            {
                                // Only attached interfaces with a nonzero PortIndex are tested.
                                // Port index 0 is never passed to TestInterface.
                                if (InterfaceController.Instance.Interfaces[ifc].Port.PortIndex != 0)
                                {
                                    // Only NFCV_ISO15693 and BLUETOOTH interfaces go on to be
                                    // tested. Every other type skips to the next index.
                                    if ((InterfaceController.Instance.Interfaces[ifc].Interface.DeviceType != DraveFenIO.INTERFACE_TYPE.NFCV_ISO15693) &&
                                       (InterfaceController.Instance.Interfaces[ifc].Interface.DeviceType != DraveFenIO.INTERFACE_TYPE.BLUETOOTH))
                                    {
                                        continue;
                                    }
                                    // The entry's Interface is passed by ref, so TestInterface can
                                    // overwrite the stored value directly.
                                    DraveFenIOService.TestInterface(InterfaceController.Instance.Interfaces[ifc].Handle, ref InterfaceController.Instance.Interfaces[ifc].Interface);
                                }
                            }
                        }
                    }
                    // wificount runs a cycle of 193 ticks. At 0 it does the SSID pass and becomes
                    // 5. It then rises by 1 per tick to 50, where it does the list pass and
                    // becomes 55. It rises again until it reaches 201, which resets it to 0. Each
                    // pass runs once per cycle.
                    if (wificount == 0)
                    {
                        wificount += 5;
                        // Visits positions 5, 11, 17 and so on. The bound is the interface count,
                        // but the items read are panel controls, so each index is checked against
                        // Controls.Count before the cast.
                        for (int ifc = 5; ifc < InterfaceController.Instance.Interfaces.Count; ifc += 6)
                        {
                            if (!pollinterfaces)
                            {
                                break;
                            }
                            else if (InterfaceScrollPanel.PanelContainer.Controls.Count > ifc)
                            {
                                // A control qualifies only if it is still waiting for info, has a
                                // pending Wi-Fi request and reports a model that IsWiFiDevice
                                // accepts.
                                if (((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).waitinginfo)
                                {
                                    if (((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).WifiPending)
                                    {
                                        if (DraveFenIOService.IsWiFiDevice(((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).DeviceModel))
                                        {
                                            // UpdateSSIDs receives the control's panel position,
                                            // and the break limits this to one control per pass.
                                            UpdateSSIDs(ifc);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (wificount == 50)
                    {
                        wificount += 5;
                        // Visits positions 10, 16, 22 and so on. The checks are the same as in the
                        // 0 pass.
                        for (int ifc = 10; ifc < InterfaceController.Instance.Interfaces.Count; ifc += 6)
                        {
                            if (!pollinterfaces)
                            {
                                break;
                            }
                            else if (InterfaceScrollPanel.PanelContainer.Controls.Count > ifc)
                            {
                                if (((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).waitinginfo)
                                {
                                    if (((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).WifiPending)
                                    {
                                        if (DraveFenIOService.IsWiFiDevice(((ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[ifc]).DeviceModel))
                                        {
                                            // Unlike the other pass, this call takes no index. It
                                            // runs at most once, for the first qualifying control.
                                            UpdateSSIDList();
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Ticks between the two pass points only count up. The value wraps to 0
                        // once it passes 200.
                        wificount += 1;
                        if (wificount > 200)
                        {
                            wificount = 0;
                        }
                    }
                }
                else
                {
                    // Holding 395 while polling is off means the first tick after polling resumes
                    // reaches 400 and scans at once.
                    refreshcount = 395;
                }
                if (gettinginfo)
                {
                    // The completion callback for gettinginfo runs once, and the flag is cleared
                    // straight after.
                    task2finished("", 0);
                    gettinginfo = false;
                }
                if (!waiting)
                {
                    // When waiting is false, task1finished runs, waiting is set true, and both
                    // info flags are cleared. That means the waitinginfo block below is skipped on
                    // this tick.
                    task1finished(0, "");
                    waiting = true;
                    gettinginfo = false;
                    waitinginfo = false;
                }
                // Collects the device results. The phase ends when every expected result is in, or
                // when 1500 ms have passed since getinfostart.
                if (waitinginfo)
                {
                    // Each logger is compared with every panel control. A control counts only
                    // once, because its waitinginfo is cleared as soon as it matches.
                    if (loggers.Count > 0)
                    {
                        // The empty catch stops matching for the rest of this tick without logging
                        // anything. The completion check below still runs.
                        try
                        {
                            foreach (InterfaceProduct devc in loggers)
                            {
                                foreach (ConfigureControl cc in InterfaceScrollPanel.PanelContainer.Controls)
                                {
                                    // A control and a result match only when both are non-null,
                                    // the control is not disposed, the serial numbers are equal
                                    // and the control is still waiting.
                                    if ((cc != null) && (!cc.IsDisposed) && (devc != null) && (devc.ProductInfo.SerialNumber == cc.InterfaceSN) && (cc.waitinginfo))
                                    {
                                        cc.waitinginfo = false;
                                        // Each matched control adds one to processed, which is
                                        // compared with operations below.
                                        processed += 1;
                                        cc.Refresh();
                                        // Results of SUCCESS or SUCCESS_WITH_WARNING fill in the
                                        // control's details. Any other result shows the error in
                                        // red.
                                        if ((devc.Result == DraveFenIO.ERROR_CODES.SUCCESS) ||
                                           (devc.Result == DraveFenIO.ERROR_CODES.SUCCESS_WITH_WARNING))
                                        {
                                            // ShowNames is turned on only when both the serial
                                            // number and the ProductID are non-empty. It is never
                                            // turned off here.
                                            if (devc.ProductInfo.SerialNumber.Length > 0)
                                            {
                                                if (devc.ProductInfo.ProductID.Length > 0)
                                                {
                                                    cc.ShowNames = true;
                                                }
                                            }
                                            // The shown text is the serial number, then a
                                            // separator resource, then the ProductID.
                                            cc.LoggerText = String.Concat(devc.ProductInfo.SerialNumber, Strings.ResT.Key(19842), devc.ProductInfo.ProductID);
                                            cc.DeviceModel = devc.ProductInfo.DeviceType;
                                            // Falls back to ProductInfo.DeviceModel when
                                            // DeviceType is NIL, and also whenever DeviceModel is
                                            // UPCC_T2.
                                            if ((cc.DeviceModel == DraveFenIO.DEVICE_TYPE.NIL) || (devc.ProductInfo.DeviceModel == DraveFenIO.DEVICE_TYPE.UPCC_T2))
                                            {
                                                cc.DeviceModel = devc.ProductInfo.DeviceModel;
                                            }
                                            if (devc.ProductInfo.ExtraFlags.HasFlag(DraveFenIO.EXTRA_FLAGS.SHOW_PDF_TOGGLE))
                                            {
                                                cc.AllowPDFToggle = true;
                                            }
                                            // Devices that IsWifiDevice accepts by product type
                                            // are connected through ProductConnect, except when
                                            // the result came over HID.
                                            if (DraveFenIOService.IsWifiDevice(devc.ProductInfo.ProductType))
                                            {
                                                if (devc.InterfaceType != DraveFenIO.INTERFACE_TYPE.HID)
                                                {
                                                    ProductConnect(devc.ProductInfo);
                                                }
                                            }
                                            // Only devices with ReaderVersion below 38 that have
                                            // GOOD_BATTERY_CHECK are enabled here. Nothing in this
                                            // method disables a control.
                                            if (devc.ProductInfo.ReaderVersion < 38)
                                            {
                                                if (devc.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.GOOD_BATTERY_CHECK))
                                                {
                                                    cc.Enabled = true;
                                                }
                                            }
                                            // IsIntrinsicallySafe is set only when the version
                                            // string is non-empty, the INTRINSIC flag is present
                                            // and the interface is not shared.
                                            if (devc.ProductInfo.Version.Length != 0)
                                            {
                                                if (devc.ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.INTRINSIC))
                                                {
                                                    if (!cc.IsSharedInterface)
                                                    {
                                                        cc.IsIntrinsicallySafe = true;
                                                    }
                                                }
                                            }
                                            // For FirmwareRevision below 45, ReasonForFailure is
                                            // taken from one of two resource messages, chosen by
                                            // HasErrorLogging, with the product name filled in.
                                            // CheckErrorLogging is then set.
                                            if (devc.ProductInfo.FirmwareRevision < 45)
                                            {
                                                cc.ActiveImage();
                                                if (DraveFenIOService.HasErrorLogging(devc.ProductInfo))
                                                {
                                                    cc.ReasonForFailure = InternalConstants.ResM.GetString(Strings.ResM.Key(17385)).Replace(Strings.ResT.Key(17410), InternalConstants.ProductName);
                                                }
                                                else
                                                {
                                                    cc.ReasonForFailure = InternalConstants.ResM.GetString(Strings.ResM.Key(17415)).Replace(Strings.ResT.Key(24), InternalConstants.ProductName);
                                                }
                                                cc.CheckErrorLogging = true;
                                                if (DraveFenIOService.HasErrorLogging(devc.ProductInfo))
                                                {
                                                    cc.waitinginfo = false;
                                                    // When error logging is active the control is marked
                                                    // confirmed, and its tooltip shows the
                                                    // ERROR_LOGGING_ACTIVE message.
                                                    cc.Confirmed = true;
                                                    cc.LoggerToolTipText = Errors.GetMessage(DraveFenIO.ERROR_CODES.ERROR_LOGGING_ACTIVE);
                                                }
                                            }
                                            // Records the PDF language before configuration, using
                                            // the control's InterfaceProductIndex. The complete
                                            // block compares against this value to find language
                                            // changes.
                                            if (loggers[cc.InterfaceProductIndex].ProductInfo.PDFInfo != null)
                                            {
                                                loggers[cc.InterfaceProductIndex].PDFLangBefore = loggers[cc.InterfaceProductIndex].ProductInfo.PDFInfo.PDFLanguage;
                                            }
                                        }
                                        else
                                        {
                                            // The failure text is the error message, then a
                                            // separator resource, then the interface. Only
                                            // DEVICE_NOT_FOUND and DRIVER_MISSING also get a
                                            // friendly reason.
                                            cc.ActiveImage();
                                            cc.LoggerTextColor = Color.Red;
                                            cc.LoggerText = String.Concat(Errors.GetMessage(devc.Result), Strings.ResT.Key(17924), devc.Interface);
                                            if ((devc.Result == DraveFenIO.ERROR_CODES.DEVICE_NOT_FOUND) || (devc.Result == DraveFenIO.ERROR_CODES.DRIVER_MISSING))
                                            {
                                                cc.ReasonForFailure = Errors.GetFriendlyError(devc.Result);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch { }

                    }
                    // Example: with 3 operations, 2 matched results and 1600 ms elapsed, the
                    // timeout fires and operations becomes 2. The complete block's operations ==
                    // processed test then counts only the devices that answered.
                    if ((processed == operations) || ((DateTime.Now - getinfostart).TotalMilliseconds > 1500))
                    {
                        waitinginfo = false;
                        if (processed != operations)
                        {
                            operations = processed;
                        }
                        // Polling stops until the complete block finishes and sets it again.
                        pollinterfaces = false;
                        bool passclick = false;
                        // The first pass marks each live control. Controls with errors get the
                        // READ_ERROR tooltip, and controls needing a driver get red text and a
                        // driver message. Controls that are not configurable and not shared are
                        // removed.
                        foreach (ConfigureControl cc in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!cc.IsDisposed)
                            {
                                if (cc.HasError)
                                {
                                    cc.ActiveImage();
                                    cc.LoggerToolTipText = Errors.GetMessage(DraveFenIO.ERROR_CODES.READ_ERROR);
                                }
                                else if (cc.NeedsDriver)
                                {
                                    cc.LoggerTextColor = Color.Red;
                                    cc.NotAppliedImage();
                                    cc.ReasonForFailure = InternalConstants.ResM.GetString(Strings.ResM.Key(14984)).Replace(Strings.ResT.Key(24), InternalConstants.ProductName);
                                }
                                else if (!cc.IsConfigurable)
                                {
                                    if (!cc.IsSharedInterface)
                                    {
                                        RemoveConfigureControl(cc);
                                    }
                                }
                            }
                        }
                        // nothanks becomes true once a control with a non-NIL model is reached
                        // before any type has been activated. It selects the red cross below.
                        bool nothanks = false;
                        foreach (ConfigureControl cc2 in InterfaceScrollPanel.PanelContainer.Controls)
                        {
                            if (!cc2.IsDisposed)
                            {
                                // After one ActivateType call sets passclick, every later control
                                // falls to the else and loses ShowReconfiguration, so at most one
                                // type is activated per pass.
                                if ((cc2.DeviceModel != DraveFenIO.DEVICE_TYPE.NIL) && (!passclick))
                                {
                                    nothanks = true;
                                    // A control is eligible only if it needs no driver and is
                                    // configurable. The two HasError terms are the same, so an
                                    // error state does not block it here.
                                    if ((!cc2.NeedsDriver) && (cc2.IsConfigurable) && ((!cc2.HasError) || (!cc2.HasError)))
                                    {
                                        // On a first run, the first eligible control activates its
                                        // type directly, without CheckType.
                                        if (!repeatconfigure)
                                        {
                                            passclick = true;
                                            ActivateType(cc2.DeviceModel, InterfaceScrollPanel, false);
                                            cc2.ShowReconfiguration = false;
                                        }
                                        else if ((cc2.DeviceModel == DraveFenIO.DEVICE_TYPE.UPCC_T2) || (cc2.DeviceModel == DraveFenIO.DEVICE_TYPE.PDF_S4) || (cc2.DeviceModel == DraveFenIO.DEVICE_TYPE.PDF_S3))
                                        {
                                            // On repeat runs, UPCC_T2 and the PDF types are opened
                                            // again when they match firstType or when firstType
                                            // holds int.MinValue.
                                            if ((firstType == cc2.DeviceModel) || ((int)firstType == int.MinValue))
                                            {
                                                // Even when the type matches, CheckType must also
                                                // pass before the type is activated. When it fails,
                                                // only the reconfiguration option is hidden.
                                                if (CheckType(cc2.DeviceModel))
                                                {
                                                    passclick = true;
                                                    ActivateType(cc2.DeviceModel, InterfaceScrollPanel, false);
                                                    cc2.ShowReconfiguration = false;
                                                }
                                                else
                                                {
                                                    cc2.ShowReconfiguration = false;
                                                }
                                            }
                                            else
                                            {
                                                cc2.ShowReconfiguration = false;
                                            }
                                        }
                                        else if ((cc2.DeviceModel == DraveFenIO.DEVICE_TYPE.HAZCHECK_HUMIDITY) || (cc2.DeviceModel == DraveFenIO.DEVICE_TYPE.HAZCHECK_TEMPERATURE))
                                        {
                                            // Unlike the UPCC_T2 and PDF case, HAZCHECK types need
                                            // an exact firstType match. The int.MinValue value
                                            // does not qualify here.
                                            if (firstType == cc2.DeviceModel)
                                            {
                                                if (CheckType(cc2.DeviceModel))
                                                {
                                                    passclick = true;
                                                    ActivateType(cc2.DeviceModel, InterfaceScrollPanel, false);
                                                    cc2.ShowReconfiguration = false;
                                                }
                                                else
                                                {
                                                    cc2.ShowReconfiguration = false;
                                                }
                                            }
                                            else
                                            {
                                                cc2.ShowReconfiguration = false;
                                            }
                                        }
                                        else if (CheckType(cc2.DeviceModel))
                                        {
                                            // For any other model, a passing CheckType activates
                                            // the type but leaves ShowReconfiguration as it was.
                                            passclick = true;
                                            ActivateType(cc2.DeviceModel, InterfaceScrollPanel, false);
                                        }
                                    }
                                    else
                                    {
                                        // Controls that need a driver or are not configurable
                                        // cannot be reconfigured.
                                        cc2.ShowReconfiguration = false;
                                    }
                                }
                                else
                                {
                                    cc2.ShowReconfiguration = false;
                                }
                            }
                        }
                        // The wizard closes the step here when configcontinue is false or nothing
                        // was activated. The last grid row gets a green tick only if no typed
                        // control was seen, and a red cross otherwise.
                        if ((!configcontinue) || (!passclick))
                        {
                            if (!nothanks)
                            {
                                // The step's status icon and its Tag resource are always written
                                // to the last row of ConfigWizardStepsGrid.
                                ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Cells[0].Value = InternalConstants.GreenTick;
                                ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Tag = Strings.ResT.Key(19458);
                            }
                            else
                            {
                                ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Cells[0].Value = InternalConstants.RedCross;
                                ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Tag = Strings.ResT.Key(19851);
                            }
                            ConfigureAgainButton.Visible = true;
                            displayconfig = true;
                            this.Cursor = Cursors.Default;
                            // A repeat run ends here. It switches to the final screen, clears
                            // repeatconfigure and shows the configured text.
                            if (repeatconfigure)
                            {
                                finalscreen = true;
                                repeatconfigure = false;
                                DisplayConfiguredText();
                            }
                        }
                        else
                        {
                            // A type was activated and continuation is on, so the display phase
                            // below is skipped and the activated flow takes over.
                            displayconfig = false;
                        }
                        this.Cursor = Cursors.Default;
                        // The stepcomplete timer is re-enabled once the info phase has finished.
                        stepcomplete.Enabled = true;
                    }
                }
                // Waits until every live control has DisplayAll set. A control that still lacks it
                // keeps startpg false until 1500 ms have passed since getinfostart.
                if (displayconfig)
                {
                    bool startpg = true;
                    foreach (ConfigureControl ctl in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (!ctl.DisplayAll)
                        {
                            if (!ctl.IsDisposed)
                            {
                                // Example: at 1200 ms a control without DisplayAll sets startpg
                                // false, so this block runs again on the next tick. At 1600 ms
                                // DisplayAll is set and startpg stays true.
                                TimeSpan sw1 = DateTime.Now - getinfostart;
                                if (sw1.TotalMilliseconds > 1500)
                                {
                                    ctl.DisplayAll = true;
                                }
                                else
                                {
                                    startpg = false;
                                }
                            }
                        }
                    }
                    if (startpg)
                    {
                        displayconfig = false;
                        ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Cells[0].Value = InternalConstants.GreenTick;
                        ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Tag = Strings.ResT.Key(19458);
                        // On a first run the next-step controls are shown. A repeat run goes to
                        // the summary path instead.
                        if (!repeatconfigure)
                        {
                            ConfigureNextButton.Visible = true;
                            ConfigureAgainButton.Visible = true;
                            PreserveDescriptionCheck.Enabled = true;
                            // The save-profile button is visible only when SaveProfileEnabled
                            // allows it.
                            SaveProfileButton.Visible = SaveProfileEnabled();
                            SetMonitorUSB();
                            ConfigHintLabel.Text = InternalConstants.ResM.GetString(Strings.ResM.Key(19866)).Replace(Strings.ResT.Key(24), InternalConstants.ProductName);
                        }
                        else
                        {
                            // Sixteen iterations of 100 ms each block this handler for about 1.6
                            // seconds before the summary is updated.
                            for (int i = 0; i < 32; i += 2)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            // Controls on MainScrollPanel are reached by fixed positions: 2, 39,
                            // 47, 48 and 49. Changing the order in which controls are added
                            // changes what these indexes reach. A failed RadLabel cast throws, and
                            // the outer catch handles it.
                            RadLabel SummaryHeadLabel = (RadLabel)MainScrollPanel.PanelContainer.Controls[2];
                            // Appends the wrapped resource text, with the product name filled in,
                            // to the existing summary heading. The wrap argument is 37.
                            SummaryHeadLabel.Text = String.Concat(SummaryHeadLabel.Text, DialogBox.WrapText(InternalConstants.ResM.GetString(Strings.ResM.Key(19228)).Replace(Strings.ResT.Key(24), InternalConstants.ProductName), InternalConstants.ParagraphFont, 37));
                            MainScrollPanel.PanelContainer.Controls[39].Enabled = true;
                            PreserveDescriptionCheck.Enabled = true;
                            // When settings review is checked, the review controls and buttons are
                            // enabled. Position 49 is shown or hidden to match
                            // PreserveDescriptionCheck, and quick configuration is turned off.
                            if (ReviewSettingsCheckBox.Checked)
                            {
                                MainScrollPanel.PanelContainer.Controls[47].Enabled = true;
                                MainScrollPanel.PanelContainer.Controls[48].Enabled = true;
                                ConfigureNextButton.Visible = true;
                                ConfigureAgainButton.Visible = true;
                                SaveProfileButton.Visible = SaveProfileEnabled();
                                if (PreserveDescriptionCheck.Checked)
                                {
                                    MainScrollPanel.PanelContainer.Controls[49].Show();
                                }
                                else
                                {
                                    MainScrollPanel.PanelContainer.Controls[49].Hide();
                                }
                                quickconfigure = false;
                            }
                            else
                            {
                                // Without review, the buttons and the hint are hidden and
                                // startconfigure is set with a UTC start time, so the block below
                                // runs in this same tick.
                                this.Cursor = Cursors.WaitCursor;
                                SaveProfileButton.Visible = false;
                                ConfigureNextButton.Visible = false;
                                ConfigureAgainButton.Visible = false;
                                ConfigHintLabel.Text = "";
                                starttime = DateTime.UtcNow;
                                startconfigure = true;
                            }
                        }
                    }
                }
                if (startconfigure)
                {
                    // Sleeps in 100 ms steps until 1450 ms have passed since starttime. When
                    // startconfigure was set in this same tick, that takes about 15 sleeps.
                    while ((DateTime.UtcNow - starttime).TotalMilliseconds < 1450)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    startconfigure = false;
                    // ReviewHintTemplate runs only after the wait has ended and the flag has been
                    // cleared.
                    ReviewHintTemplate();
                }
                // Reports results for controls that are still waiting, already displayed and not
                // disposed. Each control's result is found through its InterfaceProductIndex into
                // loggers.
                if (complete)
                {
                    foreach (ConfigureControl cc2 in InterfaceScrollPanel.PanelContainer.Controls)
                    {
                        if (cc2.waitinginfo)
                        {
                            if (cc2.DisplayAll)
                            {
                                if (!cc2.IsDisposed)
                                {
                                    if (loggers[cc2.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.SUCCESS)
                                    {
                                        String choice = "";
                                        // Check_HopDescriptions fills choice through ref and
                                        // returns whether descriptions were skipped. Later steps
                                        // may add to both.
                                        Boolean hopdescriptions = Check_HopDescriptions(loggers[cc2.InterfaceProductIndex].ProductInfo, ref choice);
                                        if (loggers[cc2.InterfaceProductIndex].ProductInfo.PDFInfo != null)
                                        {
                                            // A changed PDF language on a device without
                                            // CAN_PDF_LANGUAGE adds a message to choice, separated
                                            // from any earlier text, and counts as skipped
                                            // descriptions.
                                            if (loggers[cc2.InterfaceProductIndex].PDFLangBefore != loggers[cc2.InterfaceProductIndex].ProductInfo.PDFInfo.PDFLanguage)
                                            {
                                                if (!loggers[cc2.InterfaceProductIndex].ProductInfo.PDFInfo.PDFExtraFlags.HasFlag(DraveFenIO.PDF_EXTRA_FLAGS.CAN_PDF_LANGUAGE))
                                                {
                                                    if (choice.Length > 0)
                                                    {
                                                        choice += Strings.ResT.Key(19891);
                                                    }
                                                    choice += InternalConstants.ResM.GetString(Strings.ResM.Key(19896));
                                                    hopdescriptions = true;
                                                }
                                            }
                                        }
                                        // When multi-alarm was requested but the product type
                                        // lacks it, a message is appended to WarningText, after a
                                        // separator if WarningText already had text.
                                        if (multialarm)
                                        {
                                            if (!DraveFenIOService.HasMultiAlarm(loggers[cc2.InterfaceProductIndex].ProductInfo.ProductType))
                                            {
                                                if (loggers[cc2.InterfaceProductIndex].WarningText.Length > 0)
                                                {
                                                    InterfaceProduct hxel = loggers[cc2.InterfaceProductIndex];
                                                    hxel.WarningText = hxel.WarningText + Strings.ResT.Key(19891);
                                                }
                                                InterfaceProduct hpx = loggers[cc2.InterfaceProductIndex];
                                                hpx.WarningText = hpx.WarningText + InternalConstants.ResM.GetString(Strings.ResM.Key(19931));
                                            }
                                        }
                                        // Warnings or skipped descriptions give a five-part
                                        // reason: header, separator, warnings, a separator only
                                        // when both warnings and choice are non-empty, and choice.
                                        // Example: warnings "A" with an empty choice gives header,
                                        // separator and "A".
                                        if ((loggers[cc2.InterfaceProductIndex].WarningText.Length > 0) || (hopdescriptions))
                                        {
                                            cc2.LoggerToolTipText = InternalConstants.ResM.GetString(Strings.ResM.Key(19972));
                                            cc2.NotAppliedImage();
                                            ConfigureControl ctlconfirm = cc2;
                                            String[] hyxe = new String[5];
                                            hyxe[0] = InternalConstants.ResM.GetString(Strings.ResM.Key(19997));
                                            hyxe[1] = Strings.ResT.Key(20030);
                                            hyxe[2] = loggers[cc2.InterfaceProductIndex].WarningText;
                                            String triple;
                                            if ((loggers[cc2.InterfaceProductIndex].WarningText.Length > 0) && (choice.Length > 0))
                                            {
                                                triple = Strings.ResT.Key(19891);
                                            }
                                            else
                                            {
                                                triple = "";
                                            }
                                            hyxe[3] = triple;
                                            hyxe[4] = choice;
                                            ctlconfirm.ReasonForFailure = String.Concat(hyxe);
                                            cc2.ActiveImage();
                                        }
                                        else if ((DraveFenIOService.IsWifiDevice(loggers[cc2.InterfaceProductIndex].ProductInfo.ProductType)) &&
                                                 (!DraveFenIOService.CompareWifiSettings(loggers[cc2.InterfaceProductIndex].ProductInfo, loggers[cc2.InterfaceProductIndex].WifiConfiguredBefore)))
                                        {
                                            // A Wi-Fi device whose settings do not match
                                            // WifiConfiguredBefore, as judged by
                                            // CompareWifiSettings, gets its own not-applied
                                            // message.
                                            cc2.LoggerToolTipText = InternalConstants.ResM.GetString(Strings.ResM.Key(19972));
                                            cc2.NotAppliedImage();
                                            cc2.ReasonForFailure = InternalConstants.ResM.GetString(Strings.ResM.Key(20035));
                                            cc2.ActiveImage();
                                        }
                                        else
                                        {
                                            cc2.LoggerToolTipText = InternalConstants.ResM.GetString(Strings.ResM.Key(19972));
                                            // Only results with no warnings, no skipped
                                            // descriptions and no Wi-Fi mismatch get the finished
                                            // image and the success reason.
                                            cc2.FinishedImage();
                                            cc2.ReasonForFailure = InternalConstants.ResM.GetString(Strings.ResM.Key(20088)).Replace(Strings.ResT.Key(24), InternalConstants.ProductName);
                                            cc2.ActiveImage();
                                        }
                                    }
                                    else if (loggers[cc2.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.CONFIG_BLOCKED)
                                    {
                                        // CONFIG_BLOCKED shows its error message as the tooltip,
                                        // and the standard header followed by a blocked message as
                                        // the reason.
                                        cc2.LoggerToolTipText = Errors.GetMessage(loggers[cc2.InterfaceProductIndex].Result);
                                        cc2.ActiveImage();
                                        cc2.ReasonForFailure = String.Concat(InternalConstants.ResM.GetString(Strings.ResM.Key(19997)), Strings.ResT.Key(20030), InternalConstants.ResM.GetString(Strings.ResM.Key(20121)));
                                        cc2.ActiveImage();
                                    }
                                    else
                                    {
                                        // The low-battery reason needs all three conditions:
                                        // BATTERY_LOW_NO_UPLOAD, the BATTERY_WARNING flag and a
                                        // LOW battery state. Anything else gets the generic
                                        // message.
                                        if ((loggers[cc2.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.BATTERY_LOW_NO_UPLOAD) &&
                                            (loggers[cc2.InterfaceProductIndex].ProductInfo.DeviceFlags.HasFlag(DraveFenIO.DEVICE_FLAGS.BATTERY_WARNING)) &&
                                            (loggers[cc2.InterfaceProductIndex].ProductInfo.BatteryState == DraveFenIO.BATTERY_STATE.LOW))
                                        {
                                            cc2.ReasonForFailure = String.Concat(InternalConstants.ResM.GetString(Strings.ResM.Key(19997)), Strings.ResT.Key(20030), InternalConstants.ResM.GetString(Strings.ResM.Key(20160)));
                                            cc2.LoggerToolTipText = InternalConstants.ResM.GetString(Strings.ResM.Key(20189));
                                        }
                                        else
                                        {
                                            cc2.LoggerToolTipText = Errors.GetMessage(loggers[cc2.InterfaceProductIndex].Result);
                                            if (loggers[cc2.InterfaceProductIndex].Result == DraveFenIO.ERROR_CODES.DRIVER_MISSING)
                                            {
                                                // Among the remaining failures, only DRIVER_MISSING
                                                // also gets a friendly reason.
                                                cc2.ReasonForFailure = Errors.GetFriendlyError(loggers[cc2.InterfaceProductIndex].Result);
                                            }
                                        }
                                        cc2.ActiveImage();
                                        cc2.ActiveImage();
                                    }
                                    // Clearing waitinginfo and counting the control keeps each
                                    // control from being reported more than once.
                                    cc2.waitinginfo = false;
                                    processed += 1;
                                }
                            }
                        }
                    }
                    // Once every expected result is reported, the counters and the repeat flag are
                    // reset, the last grid row gets a green tick and the license check runs.
                    if (operations == processed)
                    {
                        complete = false;
                        operations = 0;
                        processed = 0;
                        repeatconfigure = false;
                        this.Cursor = Cursors.Default;
                        ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Cells[0].Value = InternalConstants.GreenTick;
                        ConfigWizardStepsGrid.Rows[ConfigWizardStepsGrid.RowCount - 1].Tag = Strings.ResT.Key(20218);
                        showlicensecheck();
                        // The summary labels for selectedlogger are updated only when more than
                        // one logger is present.
                        if (loggers.Count > 1)
                        {
                            Boolean showPDF = ProductIsMultiLang(loggers[selectedlogger].ProductInfo);
                            // The count check gates only the changes at positions 11, 6 and 10.
                            if (MainScrollPanel.PanelContainer.Controls.Count > 21)
                            {
                                MainScrollPanel.PanelContainer.Controls[11].Visible = showPDF;
                                // Branding is compared as an int. A value of 1 shows position 6
                                // and enables position 10.
                                if ((int)InternalConstants.Branding == 1)
                                {
                                    MainScrollPanel.PanelContainer.Controls[6].Visible = true;
                                    MainScrollPanel.PanelContainer.Controls[10].Enabled = true;
                                }
                            }
                            // The label text is a resource, then the ProductID, then a resource.
                            // Split then processes it with a resource argument before it is shown
                            // at position 31.
                            String t2Label = String.Concat(InternalConstants.ResM.GetString(Strings.ResM.Key(15283)), loggers[selectedlogger].ProductInfo.ProductID, Strings.ResT.Key(15268));
                            ((RadLabel)MainScrollPanel.PanelContainer.Controls[31]).Text = DraveFenIOService.Split(t2Label, Strings.ResT.Key(509), true);
                        }
                        // Turning polling back on restarts the interface and Wi-Fi checks on later
                        // ticks.
                        pollinterfaces = true;
                    }
                }
                // Cancel is handled last in the tick. It re-enables both timers before
                // ConfigureCancel runs.
                if (cancelclicked)
                {
                    cancelclicked = false;
                    monitorusb.Enabled = true;
                    stepcomplete.Enabled = true;
                    ConfigureCancel();
                }
            }
            catch (Exception exp)
            {
                // The log entry is built from a resource prefix, the local time, a resource, the
                // exception text and a closing resource.
                MainForm.WriteErrorLog(Strings.ResT.Key(20235) + DateTime.Now.ToString() + Strings.ResT.Key(4113) + exp.ToString() + Strings.ResT.Key(4178));
                // Restores the default cursor, because earlier steps in the tick may have set the
                // wait cursor.
                this.Cursor = Cursors.Default;
            }
        }
    }
}
