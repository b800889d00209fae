/*
 * Loads a device's product information into the alarm-settings control and keeps the pages and
 * controls enabled or shown to match it. LoadAlarmSettings is the entry point. It deep-clones the
 * info into currentinfo, parses the firmware version, and picks a page layout from the firmware
 * range: below 4, between 5 and 6, or anything else. The last layout computes configLocked and
 * calls SetConfigLocked, and EnableCH1Controls and EnableCH2Controls later combine that same field
 * with the requested state. Each load ends by pushing the log interval into the alarm rows through
 * UpdateLogInterval and raising the channel-selection update.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace DraveFen.CustomControls
{
    [Designer(typeof(AlarmTabsData), typeof(IRootDesigner))]
    public partial class AlarmTabsData : UserControl
    {
        /// <summary>
        /// The lock test matches when profile is set and the device type is 294, or when PDF info
        /// exists and carries CONFIGURATION_LOCKED. A null PDFInfo therefore counts as unlocked
        /// unless the first part matches.
        /// </summary>
        public void SetConfigLocked(ProductInfo Info)
        {
            if ((profile && (int)Info.DeviceType == 294 /* URED30 */) || (Info.PDFInfo != null && Info.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CONFIGURATION_LOCKED)))
            {
                // Stored so that EnableCH1Controls and EnableCH2Controls keep channel controls
                // disabled while the configuration is locked.
                configLocked = true;
                foreach (Control o in USricAlarmPage.Controls)
                    o.Enabled = false;
                PDFTempUnitDropDown.Enabled = false;
                GeneratePDFCheckbox.Enabled = false;
                // For device type 299 the time-zone controls are left as they were. Every other
                // type gets the dropdown disabled and the local-time-zone box hidden and cleared.
                if ((int)Info.DeviceType != 299 /* UBRT30 */)
                {
                    PDFTimeZoneDropDown.Enabled = false;
                    PDFLocalTZCheck.Visible = false;
                    // Clearing the box matters on unlock: the unlock branch enables the dropdown
                    // when the box is unchecked, so the dropdown comes back enabled.
                    PDFLocalTZCheck.Checked = false;
                }
                foreach (Control o in USricAdvancedPage.Controls)
                    o.Enabled = false;
                // These three checks are hidden rather than disabled. Unlocking restores
                // power-save and restart from the device type, but quick start is set only by
                // LoadAlarmSettings.
                UTridQuickStart.Visible = false;
                UTridRestartCheck.Visible = false;
                UTridPowerSaveCheck.Visible = false;
                foreach (Control o in AdditionalFeaturesPage.Controls)
                    o.Enabled = false;
            }
            else
            {
                configLocked = false;
                foreach (Control o in USricAlarmPage.Controls)
                    o.Enabled = true;
                PDFTempUnitDropDown.Enabled = true;
                GeneratePDFCheckbox.Enabled = true;
                // This reads currentinfo, not Info, so LoadAlarmSettings must have run first to
                // set it.
                if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_ADV_OPTIONS_1))
                {
                    // The dropdown is editable only while the local-time-zone box is unchecked.
                    PDFTimeZoneDropDown.Enabled = !PDFLocalTZCheck.Checked;
                    PDFLocalTZCheck.Visible = true;
                    PDFLocalTZCheck.Enabled = true;
                }
                foreach (Control o in USricAdvancedPage.Controls)
                    o.Enabled = true;
                // Visibility is recalculated with the same expressions LoadAlarmSettings uses, so
                // unlocking shows the same checks as a fresh load.
                UTridPowerSaveCheck.Visible = Functions.USBWithDisplay(Info.DeviceType);
                UTridPauseCheck.Visible = Functions.USBSupportsPaused(Info.DeviceType);
                // Restart needs a display device and excludes types 293 and 294.
                UTridRestartCheck.Visible = Functions.USBWithDisplay(Info.DeviceType) && (int)Info.DeviceType != 293 && (int)Info.DeviceType != 294; // URED30
                foreach (Control o in AdditionalFeaturesPage.Controls)
                    o.Enabled = true;
            }
        }

        /// <summary>
        /// Disables every control on each page whose tab is visible; collapsed pages are skipped.
        /// Nothing here re-enables them except the page loops in SetConfigLocked and the channel
        /// methods, which cover only their own pages.
        /// </summary>
        public void SetReadOnly()
        {
            foreach (Telerik.WinControls.UI.RadPageViewPage page in AlarmTypePageView.Pages)
            {
                if (page.Item.Visibility == Telerik.WinControls.ElementVisibility.Visible)
                {
                    foreach (Control o in page.Controls)
                        o.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Remembers the requested state in ch1enabled, but the effective state also requires the
        /// configuration to be unlocked. For example, enabled = true while configLocked is true
        /// still leaves every first-channel control disabled.
        /// </summary>
        public void EnableCH1Controls(bool enabled)
        {
            ch1enabled = enabled;
            foreach (Control o in USricAlarmPage.Controls)
            {
                o.Enabled = enabled && !configLocked;
            }
        }

        /// <summary>
        /// Same rule as the first channel, applied to the second-channel page and recorded in
        /// ch2enabled.
        /// </summary>
        public void EnableCH2Controls(bool enabled)
        {
            ch2enabled = enabled;
            foreach (Control o in CH2AlarmPage.Controls)
            {
                o.Enabled = enabled && !configLocked;
            }
        }

        /// <summary>
        /// Multi-sensor USBs can only have 1 alarm set per channel per direction
        /// </summary>
        /// <returns>True if more than 1 upper or lower alarm is active on the first channel</returns>
        public bool MultiAlarmsSet()
        {
            // When the first-channel page is collapsed, the method returns false without reading
            // any alarm rows.
            if (USricAlarmPage.Item.Visibility == Telerik.WinControls.ElementVisibility.Visible)
            {
                byte ch1upper = 0;
                byte ch1lower = 0;

                for (int i = 0; i < USricUpperAlarmGroup.Controls.Count; i++)
                {
                    AlarmConfig config = USricUpperAlarmGroup.Controls[i] as AlarmConfig;
                    // GetCurrentValues refreshes the row's AlertControl from its controls, so the
                    // flag test sees what the user has set, not stale data.
                    config.GetCurrentValues();
                    if (config.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                        ch1upper++;
                }
                for (int i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
                {
                    AlarmConfig config = USricLowerAlarmGroup.Controls[i] as AlarmConfig;
                    config.GetCurrentValues();
                    if (config.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                        ch1lower++;
                }
                // For example, two upper rows with ENABLE_ALERT and one lower row give ch1upper =
                // 2, so the result is true. Only the first channel's groups are counted.
                if (ch1upper > 1 || ch1lower > 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// LoadAlarmSettings calls this with Info.LogInterval divided by 1000. The value is stored
        /// in loginterval before UpdatePeriod reads it.
        /// </summary>
        public void UpdateLogInterval(int LogInterval)
        {
            loginterval = LogInterval;
            UpdatePeriod();
        }

        /// <summary>
        /// Copies loginterval into each AlarmConfig row on the visible channel pages and has each
        /// row redraw its interval text. Rows on collapsed pages keep their previous interval.
        /// </summary>
        private void UpdatePeriod()
        {
            if (USricAlarmPage.Item.Visibility == Telerik.WinControls.ElementVisibility.Visible)
            {
                for (int i = 0; i < USricUpperAlarmGroup.Controls.Count; i++)
                {
                    (USricUpperAlarmGroup.Controls[i] as AlarmConfig).LogInterval = loginterval;
                    (USricUpperAlarmGroup.Controls[i] as AlarmConfig).SetIntervalText();
                }
                for (int i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
                {
                    (USricLowerAlarmGroup.Controls[i] as AlarmConfig).LogInterval = loginterval;
                    (USricLowerAlarmGroup.Controls[i] as AlarmConfig).SetIntervalText();
                }
            }
            
            // The second-channel groups are updated only when that page is visible.
            // LoadAlarmSettings shows it only for multi-sensor devices where ShowMultiSensor
            // returns true.
            if (CH2AlarmPage.Item.Visibility == Telerik.WinControls.ElementVisibility.Visible)
            {
                for (int i = 0; i < USricUpperAlarmGroup2.Controls.Count; i++)
                {
                    (USricUpperAlarmGroup2.Controls[i] as AlarmConfig).LogInterval = loginterval;
                    (USricUpperAlarmGroup2.Controls[i] as AlarmConfig).SetIntervalText();
                }
                for (int i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
                {
                    (USricLowerAlarmGroup2.Controls[i] as AlarmConfig).LogInterval = loginterval;
                    (USricLowerAlarmGroup2.Controls[i] as AlarmConfig).SetIntervalText();
                }
            }

            // These text refreshers run whichever pages are visible, so every delay and count
            // label follows the new interval.
            SetDelayedAlarmText();
            SetDelayedAlarmTextHum();
            SetAdvancedAlarmText();
            SetDelayedDualText();
            SetPausedCountText();
            SetUtridPausedCountText();
            UhadoSetDelayedAlarmTextHum();
        }

        /// <summary>
        /// The result depends on firmware range, extra flags and device type. Each branch sets tab
        /// visibility, selects a starting page and fills controls from Info. SetConfigLocked runs
        /// only on the last branch.
        /// </summary>
        public void LoadAlarmSettings(ProductInfo Info)
        {
            // The deep clone keeps currentinfo apart from the caller's object, so later writes
            // into Info, such as the by-ref threshold call below, do not reach currentinfo.
            currentinfo = Functions.DeepClone(Info);
            // The trimmed version string becomes a number that drives the branches. For example,
            // "5.2" gives 5.2, which takes the 5.x path; "13.1" takes the last path with
            // tempUnitsOnly set.
            firmware = Functions.GetDouble(Info.Version.Trim());
            SetCulture(culture);
            // Wi-Fi fields are cleared on each load so a previous device's values do not remain;
            // LoadWifiSettings refills them only for Wi-Fi products.
            WifiSSID.Text = string.Empty;
            WifiPasswordBox.Text = string.Empty;
            EnterpriseUsernameBox.Text = string.Empty;
            EnterprisePasswordBox.Text = string.Empty;
            // The second-channel tab is collapsed on every load; only the multi-sensor path shows
            // it again.
            CH2AlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

            // Firmware below 4 uses the temperature page, plus the humidity page for HAXO8, and
            // hides all USB and TRID pages.
            if (firmware < 4)
            {
                // Only sensor 0 in Info is converted here; currentinfo keeps its own units on this
                // path.
                if (Info.Sensors[0].MeasurementUnits != ValueScale)
                    Functions.UpdateScale(Info.Sensors[0], ValueScale);
                SetTempMaxMin(Info.Sensors[0].UpperRated, Info.Sensors[0].LowerRated);
                SetTemperature(Info.Sensors[0].LowerAlert, Info.Sensors[0].UpperAlert);
                SetAlertStates();
                SetAlarmScale();

                TempTrackBar.ThumbSize = new System.Drawing.Size(14, 16);

                TridAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                TridAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                USricAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                USricPDFPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                USricAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                TemperatureAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                AdditionalFeaturesPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                WifiSettingsPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                USBHumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                // On HAXO8 the second sensor supplies the humidity thresholds, and the humidity
                // page becomes the selected page.
                if (Info.DeviceModel == DEVICE_TYPE.HAXO8)
                {
                    SetHumidity(Info.Sensors[1].LowerAlert, Info.Sensors[1].UpperAlert);
                    AlarmTypePageView.SelectedPage = HumidityAlarmPage;
                    HumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                }
                else
                {
                    AlarmTypePageView.SelectedPage = TemperatureAlarmPage;
                    HumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                }

                // The advanced page appears only for firmware strictly between 1.39 and 2. For
                // example, 1.5 shows it, while 1.39 and 2.0 do not.
                if (firmware > 1.39 && firmware < 2)
                {
                    AdvancedAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    AdvancedAlarmSettings();
                }
                else
                    AdvancedAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                // The lower and upper advanced checks are visible when SRIC_CAN_ADVANCED_ALERT is
                // set or the model is HAXO8.
                AlarmLowerAdvCheck.Visible = (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT) ||
                    Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT) ||
                    Info.DeviceModel == DEVICE_TYPE.HAXO8);
                AlarmUpperAdvCheck.Visible = (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT) ||
                    Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT) ||
                    Info.DeviceModel == DEVICE_TYPE.HAXO8);

                AlarmUpperHumCheck.Visible = (Info.DeviceModel == DEVICE_TYPE.HAXO8);
                AlarmLowerHumCheck.Visible = (Info.DeviceModel == DEVICE_TYPE.HAXO8);

                // Runs after the advanced page visibility and checks are set on this path.
                ActivateAdvancedTab(Info);
            }

            else
            {
                // Both Info and currentinfo are converted as a whole, so the two stay in the same
                // scale for the rest of this path.
                if (Info.Sensors[0].MeasurementUnits != ValueScale)
                {
                    Functions.UpdateScale(Info, ValueScale);
                    Functions.UpdateScale(currentinfo, ValueScale);
                }

                // True for firmware from 13 up to but not including 14. It is read only on the
                // last path, where it decides whether smart-probe settings are loaded.
                bool tempUnitsOnly = (firmware >= 13 && firmware < 14); /* URTC30, UBRT30 */

                // Firmware 5.x uses the TRID alarm and advanced pages, with the display-unit
                // selector shown.
                if (firmware > 5 && firmware < 6)
                {
                    DisplayUnitLabel.Visible = true;
                    DisplayUnitSelect.Visible = true;

                    TridAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    TridAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    TemperatureAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    HumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    AdvancedAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    USricAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    USricPDFPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    USricAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    WifiSettingsPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    USBHumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                    AlarmTypePageView.SelectedPage = TridAlarmPage;

                    // The additional-features page appears when either flag is set. The inspection
                    // and display groups need HAS_EXTRA_FEATURES, while smart-probe settings load
                    // in both cases.
                    if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES) || Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_SMART_PROBE))
                    {
                        AdditionalFeaturesPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                        TridSummaryCheck.Visible = false;
                        if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
                        {
                            InspectionAlarmsGroup.Visible = true;
                            DisplaySettingsGroup.Visible = true;
                            ShowDaysRadio.Visible = true;
                            ReadAdditionalFeatures();
                        }
                        else
                        {
                            InspectionAlarmsGroup.Visible = false;
                            DisplaySettingsGroup.Visible = false;
                        }

                        LoadSmartProbeSettings(Info);
                    }
                    else
                    {
                        AdditionalFeaturesPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                        // Reaching this branch means neither flag is set, so this test passes and
                        // the summary check is shown.
                        if (!Info.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
                        {
                            TridSummaryCheck.Visible = true;
                        }
                    }

                    // Controls are enabled first; the power-save option follows
                    // SUPPORTS_DISPLAY_POWERSAVE.
                    EnableTridControls(true);
                    EnableTridOptions(true, Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_DISPLAY_POWERSAVE));

                    // Alarm Limits
                    SetDualMaxMin(Info.Sensors[0].UpperRated, Info.Sensors[0].LowerRated);
                    // The thresholds are passed as element 1 then element 0, the same order used
                    // in the other threshold calls in this method.
                    SetDualCurrent(Info.AlertThreshold[1], Info.AlertThreshold[0]);

                    // Trid Current Flags
                    TridCurrentFlags();
                    SetAdvancedFlags();
                    SetClearLatchDual();

                    // Quick-start & buzzer
                    TridBeeper.Visible = Info.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED);
                    TridQuickStart.Visible = Info.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED);
                    // The beeper box is checked when either alert control has ENABLE_BEEPER.
                    TridBeeper.Checked = (Info.AlertControl[0].HasFlag(ALERT_CONTROL.ENABLE_BEEPER) || Info.AlertControl[1].HasFlag(ALERT_CONTROL.ENABLE_BEEPER));
                    TridQuickStart.Checked = Info.DAControl.HasFlag(DACONTROL_FLAGS.QUICKSTARTSTOP);

                    // Min Max
                    TridMinMaxCheck.Visible = Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_MINMAX_RESET);
                    // Visibility comes from ExtraFlags, but the checked state comes from
                    // DeviceFlags.
                    TridMinMaxCheck.Checked = Info.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_RESET_MINMAX);

                    // For device type 273 the values are still loaded, but the controls and
                    // options are then disabled, so they show but cannot be edited.
                    if ((int)currentinfo.DeviceType == 273)
                    {
                        EnableTridControls(false);
                        EnableTridOptions(false, false);
                    }
                }
                else
                {
                    // The multi-sensor flag is read from currentinfo and decides between the
                    // first-channel page and the TRID alarm page.
                    if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR))
                    {
                        // Set Up Multi Sensor for US-RIC
                        USricAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                        // When ShowMultiSensor is true, both channel titles are built from the
                        // second-channel page's text. For example, "Channel %S" becomes "Channel
                        // 2" and "Channel 1". Once replaced, the "%S" is gone, so later loads keep
                        // the existing titles.
                        if (ShowMultiSensor())
                        {
                            CH2AlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                            string name2 = CH2AlarmPage.Text;
                            if (name2.Contains("%S"))
                            {
                                CH2AlarmPage.Text = name2.Replace("%S", "2");
                                USricAlarmPage.Text = name2.Replace("%S", "1");
                            }
                        }
                        else
                            USricAlarmPage.Text = USricAlarmPageTitle;

                        TridAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    }
                    else
                    {
                        // Skip Multi Sensor Channel Selection Check - US-RIC
                        USricAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                        // Single-sensor devices on this path use the TRID alarm page without the
                        // display-unit selector.
                        TridAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                        DisplayUnitLabel.Visible = false;
                        DisplayUnitSelect.Visible = false;

                        SetDualMaxMin(Info.Sensors[0].UpperRated, Info.Sensors[0].LowerRated);
                        SetDualCurrent(Info.AlertThreshold[1], Info.AlertThreshold[0]);
                    }

                    // Additional features are read from the device only when HAS_EXTRA_FEATURES is
                    // set; otherwise the page is collapsed.
                    if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
                    {
                        AdditionalFeaturesPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                        ReadAdditionalFeatures();

                        // Outside profile mode the summary check is hidden; in profile mode its
                        // visibility is left unchanged.
                        if (!profile)
                        {
                            TridSummaryCheck.Visible = false;
                        }
                        // Smart-probe settings load only for the firmware 13.x range; other
                        // firmware hides both smart-probe controls.
                        if (tempUnitsOnly)
                        {
                            LoadSmartProbeSettings(Info);
                        }
                        else
                        {
                            SmartProbeGroup.Visible = false;
                            SmartProbeRadioButton.Visible = false;
                        }
                        // The days radio shows in profile mode or when the device type supports
                        // total sum days.
                        ShowDaysRadio.Visible = profile || Functions.CanTotalSumDays(Info.DeviceType);
                    }
                    else
                    {
                        AdditionalFeaturesPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    }
                    TridAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    TemperatureAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    HumidityAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    AdvancedAlarmPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                    USricAdvancedPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    // Wi-Fi and humidity pages follow the device type.
                    WifiSettingsPage.Item.Visibility = Functions.WifiProduct(Info.DeviceType) ?
                        Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;
                    USBHumidityAlarmPage.Item.Visibility = Functions.USBWithHumidity(Info.DeviceType) ?
                        Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Collapsed;

                    // The PDF page shows for display devices, or when the device can generate
                    // files and individual PDFs are not disabled.
                    if (Functions.USBWithDisplay(currentinfo.DeviceType) ||
                        (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_CAN_GENERATE_FILES) && !Info.DeviceFlags.HasFlag(DEVICE_FLAGS.DISABLE_INDIVIDUAL_USB_PDF)))
                        USricPDFPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Visible;
                    else
                        USricPDFPage.Item.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;

                    // Multi-sensor devices open on the first-channel page, others on the TRID
                    // alarm page.
                    AlarmTypePageView.SelectedPage =
                        (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR)) ?
                            USricAlarmPage : TridAlarmPage;

                    if (!currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR))
                    {
                        // The thresholds are passed by ref, so SetUSricCurrent can write back into
                        // Info's array. currentinfo is unaffected because it was cloned earlier.
                        SetUSricCurrent(ref Info.AlertThreshold[1], ref Info.AlertThreshold[0]);
                    }

                    // UsricCurrentFlags
                    UsricCurrentFlags();
                    // The stop check and PDF settings apply only when the device can generate
                    // files.
                    if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_CAN_GENERATE_FILES))
                    {
                        UsricStopCheck.Visible = true;
                        USricPDFSettings();
                    }
                    else
                    {
                        UsricStopCheck.Visible = false;
                    }

                    // US Extra Flags

                    // This is from EXTRA_FLAGS.DELAY_SETTINGS_AT_4HR_INTERVAL. We need to make it compatible with new work flow
                    // And hide it from user until the feature can be requested to be enabled
                    if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.CAN_HOLDOFF))
                    {
                        // The hold-off box stays hidden in both cases; its checked state only
                        // mirrors CAN_HOLDOFF.
                        MSCHoldOffCheck.Visible = false;
                        MSCHoldOffCheck.Checked = true;
                    }
                    else
                    {
                        MSCHoldOffCheck.Visible = false;
                        MSCHoldOffCheck.Checked = false;
                    }

                    // Display devices hide the OK indicator and use the display wording for the
                    // latch and clear texts; other devices use the non-display wording.
                    if (Functions.USBWithDisplay(Info.DeviceType))
                    {
                        IndicateActiveUsric.Visible = false;
                        // Quick start is offered only to TRIDTRED types in profile mode, and is
                        // checked from LControl.
                        if (Functions.IsTRIDTRED(Info.DeviceType) && profile)
                        {
                            UTridQuickStart.Visible = true;
                            UTridQuickStart.Checked = Info.LControl.HasFlag(LCONTROL.QUICKSTARTENABLE);
                        }
                        else
                            UTridQuickStart.Visible = false;
                        IndicateActiveUsric.Text = Resources.Resources.UtridOKDescriptionLT;
                        UsricLatchCheck.Text = Resources.Resources.UtridLatchAlarmLT;
                        // These device types reuse the TRID clear-check text rather than the
                        // display clear text.
                        if (Functions.IsUTRED30(Info.DeviceType) || Functions.USBWithHumidity(Info.DeviceType) 
                            || Functions.IsTRIDTRED(Info.DeviceType))
                            UsricClearCheck.Text = TridClearCheck.Text;
                        else
                            UsricClearCheck.Text = Resources.Resources.UtridClearAlarmLT;
                    }
                    else
                    {
                        IndicateActiveUsric.Visible = true;
                        UTridQuickStart.Visible = false;
                        IndicateActiveUsric.Text = Resources.Resources.NonUtridOKDescriptionLT;
                        UsricLatchCheck.Text = Resources.Resources.NonUtridLatchAlarmLT;
                        UsricClearCheck.Text = Resources.Resources.NonUtridClearAlarmLT;
                    }

                    // This path never shows the TRID beeper; the USB beeper box is used instead.
                    TridBeeper.Visible = false;

                    // For multi-sensor devices the beeper box is checked if any alert control on
                    // sensor 0, or failing that on sensor 1, has ENABLE_BEEPER. For example, none
                    // on sensor 0 and one on sensor 1 still checks it.
                    if (ShowMultiSensor())
                    {
                        UtredBeeper.Checked = false;
                        for (int i = 0; i < Info.Sensors[0].AlertControl.Length; i++)
                        {
                            if (Info.Sensors[0].AlertControl[i].HasFlag(ALERT_CONTROL.ENABLE_BEEPER))
                            {
                                UtredBeeper.Checked = true;
                                break;
                            }
                        }
                        if (!UtredBeeper.Checked)
                        {
                            for (int i = 0; i < Info.Sensors[1].AlertControl.Length; i++)
                            {
                                if (Info.Sensors[1].AlertControl[i].HasFlag(ALERT_CONTROL.ENABLE_BEEPER))
                                {
                                    UtredBeeper.Checked = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        UtredBeeper.Checked = (Info.AlertControl[0].HasFlag(ALERT_CONTROL.ENABLE_BEEPER) || Info.AlertControl[1].HasFlag(ALERT_CONTROL.ENABLE_BEEPER));

                    UTridPowerSaveCheck.Visible = Functions.USBWithDisplay(Info.DeviceType);
                    UTridPauseCheck.Visible = Functions.USBSupportsPaused(Info.DeviceType);
                    UTridRestartCheck.Visible = Functions.USBWithDisplay(Info.DeviceType) &&
                        (int)Info.DeviceType != 293 && (int)Info.DeviceType != 294; // URED30
                    UTridPausedCount.Visible = Functions.USBSupportsPaused(Info.DeviceType);
                    UTridPausedLabel.Visible = Functions.USBSupportsPaused(Info.DeviceType);
                    UtridAlarmReview.Visible = (Info.DeviceType == DEVICE_TYPE.HM_UTRID || Info.DeviceType == DEVICE_TYPE.UTRID_CAN);
                    // This is the same lock test SetConfigLocked uses. It is computed here because
                    // the beeper visibility for type 299 needs it before SetConfigLocked runs.
                    configLocked = (profile && (int)Info.DeviceType == 294) || (Info.PDFInfo != null && Info.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CONFIGURATION_LOCKED));
                    UtredBeeper.Visible = (
                        Functions.IsUTRED30(Info.DeviceType) ||
                        Info.DeviceType == DEVICE_TYPE.UT330 ||
                        (int)Info.DeviceType == 301 /* URT-CEL30 */ ||
                        (int)Info.DeviceType == 302 /* UFH30 */ ||
                        ((int)Info.DeviceType == 299 /* UBRT30 */ && Info.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) && !configLocked));
                    // A locked type 299 device has its beeper box hidden and cleared, whatever the
                    // beeper flag said.
                    if ((int)Info.DeviceType == 299 /* UBRT30 */ && configLocked)
                    {
                        UtredBeeper.Visible = false;
                        UtredBeeper.Checked = false;
                    }
                    UTridMinMaxCheck.Visible = Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_MINMAX_RESET);
                    // Visibility follows SUPPORTS_MINMAX_RESET, and the checked state follows
                    // CLEAR_MIN_MAX in DAControl.
                    UTridMinMaxCheck.Checked = Info.DAControl.HasFlag(DACONTROL_FLAGS.CLEAR_MIN_MAX);

                    if (Functions.WifiProduct(Info.DeviceType))
                    {
                        // Fills the Wi-Fi fields that were cleared at the start of the load.
                        LoadWifiSettings();
                    }

                    if (Functions.USBWithHumidity(Info.DeviceType))
                    {
                        LoadUhadoHumidityAlarms();
                    }
                    // The scale labels are set only when the PDF page is visible; humidity devices
                    // get humidity wording and others temperature wording.
                    if (USricPDFPage.Item.Visibility == Telerik.WinControls.ElementVisibility.Visible)
                    {
                        if (Functions.USBWithHumidity(Info.DeviceType))
                        {
                            ScaleYGroupBox.Text = Resources.Resources.ScaleOptionsHumLT;
                            SensorScaleYRadio.Text = Resources.Resources.HumidityRangeLT;
                        }
                        else
                        {
                            ScaleYGroupBox.Text = Resources.Resources.ScaleOptionsTempLT;
                            SensorScaleYRadio.Text = Resources.Resources.RangeofSensorLT;
                        }
                    }
                    
                    // This runs last so the lock overrides the enable and visibility settings made
                    // above. The firmware below 4 and 5.x paths skip it and leave configLocked
                    // unchanged.
                    SetConfigLocked(Info);
                }
            }
            
            // Ensure the new alarm delay settings are set
            UpdateLogInterval((int)(Info.LogInterval / 1000));

            // After the log interval has been pushed into the alarm rows for every path, the
            // channel-selection update is raised with empty event arguments.
            HandleUpdateChannelSelection(EventArgs.Empty);
        }
    }
}
