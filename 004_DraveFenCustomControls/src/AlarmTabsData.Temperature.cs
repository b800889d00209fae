/*
 * Drives the temperature and humidity alarm pages of a Telerik WinForms user control: it loads
 * sensor alert settings from the device info into check boxes, spin editors and range track bars,
 * and keeps those controls consistent as the user edits them. SetAlertStates reads sensor 0 and,
 * on HAXO8 devices, also sensor 1 through SetAlertStatesHum, then hands off to
 * AlarmIndicateSetting to enable or clear the dependent options. The track bar and the low/high
 * spin editors write to each other, and the shared flags spinactive, slideractive, advancedactive
 * and individualactive stop a change made by one handler from being reprocessed by the handler it
 * triggers. On firmware above 1.39 and below 2.0, edits are also copied to the advanced alarm
 * controls.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : UserControl
    {
        #region FormsVersionStuff

        public void LoadSmartProbeSettings(ProductInfo Info)
        {
            // Smart-probe radios are only offered when the device reports the capability;
            // otherwise the whole group is hidden and no radio state is touched.
            if (Info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_SMART_PROBE))
            {
                //Before allowing smart probe selection, we must check that the device has not 
                //been set to profile mode as this will render the status bit useless
                if ((Info.ProbeStatus & 128) == 0 && profile)
                {
                    // Bit value 1 of ProbeStatus picks the radio: clear checks Standard, set
                    // checks Smart. For example, ProbeStatus 1 checks Smart and unchecks Standard.
                    StandardProbeRadioButton.IsChecked = ((Info.ProbeStatus & 1) == 0);
                    SmartProbeRadioButton.IsChecked = ((Info.ProbeStatus & 1) != 0);
                    ProbeLeaveUnchangedRadioButton.IsChecked = false;
                }
                else
                {
                    // The leave-unchanged choice is selected whenever bit value 128 is set or
                    // profile is false. For example, ProbeStatus 129 gives 129 & 128 = 128, so
                    // this branch runs.
                    ProbeLeaveUnchangedRadioButton.IsChecked = true;
                    StandardProbeRadioButton.IsChecked = false;
                    SmartProbeRadioButton.IsChecked = false;

                    if (!profile)
                    {
                        // Outside profile mode nothing is selected, but the radio matching bit
                        // value 1 is shown in bold so the current probe type is still visible. Two
                        // new Font objects are built on each call.
                        Font Bold = new Font(StandardProbeRadioButton.Font, FontStyle.Bold);
                        Font Regular = new Font(StandardProbeRadioButton.Font, FontStyle.Regular);
                        StandardProbeRadioButton.Font = (Info.ProbeStatus & 1) == 0 ? Bold : Regular;
                        SmartProbeRadioButton.Font = (Info.ProbeStatus & 1) != 0 ? Bold : Regular;
                    }
                }

                // All branding values except one show the smart-probe group. That one hides the
                // group even though the device supports smart probes.
                if (branding != Branded.BrateriaDataOnly)
                {
                    SmartProbeGroup.Visible = true;
                    ProbeLeaveUnchangedRadioButton.Visible = true;
                    StandardProbeRadioButton.Visible = true;
                    SmartProbeRadioButton.Visible = true;
                }
                else
                {
                    SmartProbeGroup.Visible = false;
                    ProbeLeaveUnchangedRadioButton.Visible = false;
                    StandardProbeRadioButton.Visible = false;
                    SmartProbeRadioButton.Visible = false;

                    // For BrateriaDataOnly the extra-features page is collapsed only when
                    // temperature compensation is also unsupported, so the page never ends up
                    // empty but visible.
                    if (!Info.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
                    {
                        AdditionalFeaturesPage.Item.Visibility = ElementVisibility.Collapsed;
                    }
                }
            }
            else
            {
                //Smart Probes not supported, set all visibilities to false
                SmartProbeGroup.Visible = false;
                ProbeLeaveUnchangedRadioButton.Visible = false;
                StandardProbeRadioButton.Visible = false;
                SmartProbeRadioButton.Visible = false;
            }
        }

        public bool ShowMultiSensor()
        {
            // The result is just Functions.USBMultiSensor for the current DeviceType; the local
            // flag adds nothing beyond that call.
            bool Slider = false;

            if (Functions.USBMultiSensor(currentinfo.DeviceType))
            {
                Slider = true;
            }
            
            return Slider;
        }

        private void SetAlertStates()
        {
            // Sensor 0 must exist, and Sensors[1] must exist on HAXO8 because SetAlertStatesHum
            // indexes it. Each counter is reset to 2 before its limits are set, and device values
            // are later fitted to those limits with Functions.BoundValues.
            SetCulture(culture);
            ConsecutiveCountTemp.Value = 2;
            ConsecutiveCountTemp.Minimum = 2;
            // Spin counts are the device delay plus one, so the maximum is the sensor's maximum
            // delay + 1. For example, MaxConsecAlertDelay 9 gives a maximum of 10.
            ConsecutiveCountTemp.Maximum = currentinfo.Sensors[0].MaxConsecAlertDelay + 1;
            AccumulativeCountTemp.Value = 2;
            AccumulativeCountTemp.Minimum = 2;
            AccumulativeCountTemp.Maximum = currentinfo.Sensors[0].MaxNonConsecAlertDelay + 1;
            IndicateActiveCheckTemp.Checked = (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.SHOW_ACTIVE));
            AlarmIndicateCheckTemp.Checked = (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.SHOW_ALERT));

            // Both guards stay set while the checks are loaded. spinactive makes the upper/lower
            // advanced handlers return at once, and individualactive keeps the indicate handler
            // from copying its state onto the upper and lower checks.
            individualactive = true;
            spinactive = true;
            AlarmUpperAdvCheck.Checked = false;
            AlarmLowerAdvCheck.Checked = false;

            // The indicate check ends up true only if the HI or LO trigger flag is set, replacing
            // the SHOW_ALERT value read above.
            AlarmIndicateCheckTemp.Checked = false;
            if (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.HI_ALERT_TRIGGER))
            {
                AlarmUpperAdvCheck.Checked = true;
                AlarmIndicateCheckTemp.Checked = true;
            }
            if (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.LO_ALERT_TRIGGER))
            {
                AlarmLowerAdvCheck.Checked = true;
                AlarmIndicateCheckTemp.Checked = true;
            }

            // When both delays are equal, only the count is loaded and the consecutive box stays
            // unchecked, so the delay is shown through the accumulative box below. For example,
            // both delays 3 give a consecutive count of 4 with only accumulative checked.
            if (currentinfo.Sensors[0].ConsecutiveAlertDelay > 0)
            {
                if (currentinfo.Sensors[0].ConsecutiveAlertDelay == currentinfo.Sensors[0].NonConsecutiveAlertDelay)
                {
                    ConsecutiveCountTemp.Value = Functions.BoundValues(ConsecutiveCountTemp, (currentinfo.Sensors[0].ConsecutiveAlertDelay + 1));
                    ConsecutiveCheckTemp.Checked = false;
                }
                else
                {
                    ConsecutiveCountTemp.Value = Functions.BoundValues(ConsecutiveCountTemp, (currentinfo.Sensors[0].ConsecutiveAlertDelay + 1));
                    ConsecutiveCheckTemp.Checked = true;
                }
            }
            else
            {
                ConsecutiveCheckTemp.Checked = false;
            }

            if (currentinfo.Sensors[0].NonConsecutiveAlertDelay > 0)
            {
                AccumulativeCountTemp.Value = Functions.BoundValues(AccumulativeCountTemp, (currentinfo.Sensors[0].NonConsecutiveAlertDelay + 1));
                AccumulativeCheckTemp.Checked = true;
            }
            else
            {
                AccumulativeCheckTemp.Checked = false;
            }

            individualactive = false;
            spinactive = false;

            // A delayed alarm forces the latch on and locks it, the same rule
            // ExtendedAlarmCheckTemp applies.
            if (ConsecutiveCheckTemp.Checked || AccumulativeCheckTemp.Checked)
            {
                LeaveEnabledCheckTemp.Checked = true;
                LeaveEnabledCheckTemp.Enabled = false;
            }
            // The temperature latch is read from ALERT_LATCHED only inside the else of this
            // humidity test, so it follows the flag only when neither humidity delay box is
            // checked.
            if (ConsecutiveCheckHum.Checked || AccumulativeCheckHum.Checked)
            {
                LeaveEnabledCheckHum.Checked = true;
                LeaveEnabledCheckHum.Enabled = false;
            }
            else
            {
                if (currentinfo.Sensors.Count > 1)
                {
                    LeaveEnabledCheckHum.Checked = (currentinfo.Sensors[1].SensorFlags.HasFlag(SENSOR_FLAGS.ALERT_LATCHED));
                }
                LeaveEnabledCheckTemp.Checked = (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.ALERT_LATCHED));
            }

            // Only HAXO8 loads the second sensor's alert settings and resizes the humidity track
            // bar thumb.
            if (currentinfo.DeviceModel == DEVICE_TYPE.HAXO8)
            {
                HumTrackBar.ThumbSize = new Size(14, 16);
                SetAlertStatesHum();
            }

            ClearAlertCheckTemp.Checked = (currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.ALERT_CLEAR));
            // AlarmIndicateSetting runs last so that the enabled state of the dependent checks,
            // and any clearing, reflects the loaded indicate state.
            AlarmIndicateSetting();
        }

        private void ExtendedAlarmCheckTemp()
        {
            // Either delayed mode requires a latched alert, so the latch is checked and locked.
            // Otherwise it may be edited only while the alarm indicate box is checked.
            if (ConsecutiveCheckTemp.Checked || AccumulativeCheckTemp.Checked)
            {
                LeaveEnabledCheckTemp.Checked = true;
                LeaveEnabledCheckTemp.Enabled = false;
            }
            else
            {
                LeaveEnabledCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
            }
        }
        private void SetAlarmScale()
        {
            // Fahrenheit and Kelvin get their own unit labels, and every other scale value falls
            // through to °C.
            if (ValueScale == SENSOR_SCALE.FAHRENHEIT)
            {
                TempRangeLabel.Text = "°F";
            }
            else if (ValueScale == SENSOR_SCALE.KELVIN)
            {
                TempRangeLabel.Text = "K";
            }
            else
            {
                TempRangeLabel.Text = "°C";
            }
        }
        private void SetDelayedAlarmText()
        {
            // Labels are not updated while the temperature alarm page is hidden, so they must be
            // refreshed again once it is shown.
            if (TemperatureAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            }
            if (ConsecutiveCheckTemp.Checked)
            {
                // The shown delay in seconds is loginterval times the count, then placed into the
                // %s slot of the resource text. For example, loginterval 60 with count 3 gives 180
                // seconds.
                ConsecutiveLabelTemp.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * ConsecutiveCountTemp.Value)), true));
            }
            else
            {
                ConsecutiveLabelTemp.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }

            if (AccumulativeCheckTemp.Checked)
            {
                AccumulativeLabelTemp.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * AccumulativeCountTemp.Value)), true));
            }
            else
            {
                AccumulativeLabelTemp.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }
        }
        private void SetTemperature(double Start, double End)
        {
            try
            {
            SetCulture(culture);
            // Equal bounds are replaced by a default range for the current scale: -20 to 30 °C, -4
            // to 90 °F or 250 to 300 K. For any other scale the equal values pass through
            // unchanged.
            if (Start == End)
            {
                if (ValueScale == SENSOR_SCALE.CELSIUS)
                {
                    Start = -20;
                    End = 30;
                }
                if (ValueScale == SENSOR_SCALE.FAHRENHEIT)
                {
                    Start = -4;
                    End = 90;
                }
                if (ValueScale == SENSOR_SCALE.KELVIN)
                {
                    Start = 250;
                    End = 300;
                }
            }
            // The start is clamped to the low spin editor's limits and the end to the high
            // editor's. When the end is out of range, it is replaced with the track bar's limit
            // instead.
            if (Start < (double)LowTempAlarm.Minimum)
            {
                Start = (double)LowTempAlarm.Minimum;
            }
            if (Start > (double)LowTempAlarm.Maximum)
            {
                Start = (double)LowTempAlarm.Maximum;
            }
            if (End < (double)HighTempAlarm.Minimum)
            {
                End = TempTrackBar.Minimum;
            }
            if (End > (double)HighTempAlarm.Maximum)
            {
                End = TempTrackBar.Maximum;
            }
            // Reversed bounds are swapped. For example, Start 40 and End 10 become 10 and 40.
            if (Start > End)
            {
                double Temp = Start;
                Start = End;
                End = Temp;
            }
            // Setting the range and spin values here fires their change handlers, and the
            // surrounding catch discards any exception from this whole sequence.
            TempTrackBar.Ranges[0].Start = (float)Start;
            TempTrackBar.Ranges[0].End = (float)End;
            LowTempAlarm.Value = (decimal)Start;
            HighTempAlarm.Value = (decimal)End;
            }
            catch (Exception)
            {
                // Do nothing, just ensures that the code in this routine does not
                // throw an error.
            }
        }
        private void SetTempMaxMin(double Maximum, double Minimum)
        {
            // The low editor stops 0.1 below the maximum and the high editor starts 0.1 above the
            // minimum, so a 0.1 gap between low and high is always possible. For example, Maximum
            // 60 and Minimum -20 give low -20 to 59.9 and high -19.9 to 60.
            LowTempAlarm.Maximum = Math.Round(((decimal)Maximum - (decimal)0.1), 1);
            LowTempAlarm.Minimum = Math.Round(((decimal)Minimum), 1);
            HighTempAlarm.Maximum = Math.Round(((decimal)Maximum), 1);
            HighTempAlarm.Minimum = Math.Round(((decimal)Minimum + (decimal)0.1), 1);
            TempTrackBar.Maximum = (float)Math.Round(Maximum, 1);
            TempTrackBar.Minimum = (float)Math.Round(Minimum, 1);

            // The advanced editors get the same limits only inside this firmware window. For
            // example, 1.5 qualifies, but 1.39 and 2.0 do not.
            if ((firmware > 1.39) && (firmware < 2.0))
            {
                LowAdvancedAlarm.Maximum = Math.Round(((decimal)Maximum - (decimal)0.1), 1);
                LowAdvancedAlarm.Minimum = Math.Round(((decimal)Minimum), 1);
                HighAdvancedAlarm.Maximum = Math.Round(((decimal)Maximum), 1);
                HighAdvancedAlarm.Minimum = Math.Round(((decimal)Minimum + (decimal)0.1), 1);
            }
        }
        public void UpdateControls(bool Upgrade = false)
        {
            // The min/max reset check's visibility follows Upgrade only when the advanced page is
            // visible and the device supports min/max reset; otherwise it is left as it was.
            if (TridAdvancedPage.Item.Visibility == ElementVisibility.Visible)
            {
                if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_MINMAX_RESET))
                {
                    TridMinMaxCheck.Visible = Upgrade;
                }
            }
        }
        #endregion

        #region TempTrackBar

        private void HighTempAlarm_ValueChanged(object sender, EventArgs e)
        {
            // Range 0 of the track bar must exist before the spin values can be mirrored to it.
            if (TempTrackBar.Ranges.Count > 0)
            {
                // Edits that come from the slider or the advanced page are not echoed back.
                // spinactive is then set so that TempRangeChanged ignores the range writes below.
                if (!slideractive && !advancedactive)
                {
                    spinactive = true;
                    // The low value is pushed down to keep high at least 0.1 above it. For
                    // example, high 20.0 with low 20.05 makes low 19.9.
                    if (HighTempAlarm.Value < LowTempAlarm.Value + (decimal)0.1)
                    {
                        LowTempAlarm.Value = HighTempAlarm.Value - (decimal)0.1;
                    }
                    TempTrackBar.Ranges[0].Start = (float)LowTempAlarm.Value;
                    TempTrackBar.Ranges[0].End = (float)HighTempAlarm.Value;

                    if ((firmware > 1.39) && (firmware < 2.0) )
                    {
                        HighAdvancedAlarm.Value = HighTempAlarm.Value;
                    }
                    spinactive = false;
                }
            }

        }
        private void LowTempAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (TempTrackBar.Ranges.Count > 0)
            {
                if (!slideractive && !advancedactive)
                {
                    spinactive = true;
                    // The high value is pushed up to keep it at least 0.1 above low. For example,
                    // low 25.0 with high 25.0 makes high 25.1.
                    if (LowTempAlarm.Value > HighTempAlarm.Value - (decimal)0.1)
                    {
                        HighTempAlarm.Value = LowTempAlarm.Value + (decimal)0.1;
                    }
                    TempTrackBar.Ranges[0].End = (float)HighTempAlarm.Value;
                    TempTrackBar.Ranges[0].Start = (float)LowTempAlarm.Value;

                    if ((firmware > 1.39) && (firmware <2.0))
                    {
                        LowAdvancedAlarm.Value = LowTempAlarm.Value;
                    }
                    spinactive = false;
                }
            }
        }
        private void TempRangeChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only edits to existing ranges are handled, not adds or removes, and none are handled
            // while a spin editor or the advanced page is driving the change.
            if (e.Action == NotifyCollectionChangedAction.ItemChanged)
            {
                if (!spinactive && !advancedactive)
                {
                    foreach (var o in e.NewItems)
                    {
                        try
                        {
                        TrackBarRange tempRange = o as TrackBarRange;
                        if (tempRange != null)
                        {
                            // A minimum width of 0.1 is kept by moving Start below End. The second
                            // test only applies when the first left the range still too narrow.
                            if (tempRange.Start > tempRange.End - .1f)
                            {
                                tempRange.Start = tempRange.End - .1f;
                            }
                            if (tempRange.End < tempRange.Start + .1f)
                            {
                                tempRange.End = tempRange.Start + .1f;
                            }

                            // slideractive stops the spin handlers from writing the rounded values
                            // back into the range. Values are rounded to one decimal to match the
                            // spin editors.
                            slideractive = true;
                            LowTempAlarm.Value = (decimal)Math.Round(tempRange.Start, 1);
                            HighTempAlarm.Value = (decimal)Math.Round(tempRange.End, 1);
                            if ((firmware > 1.39) && (firmware < 2.0))
                            {
                                LowAdvancedAlarm.Value = LowTempAlarm.Value;
                                HighAdvancedAlarm.Value = HighTempAlarm.Value;
                            }
                            slideractive = false;
                        }
                        }
                        catch (Exception)
                        {
                            // Do nothing, just ensures that the code in this routine does not
                            // throw an error.
                        }
                    }
                }
            }

        }
        #endregion

        #region Alarm Page

        private void ConsecutiveCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ExtendedAlarmCheckTemp();
            // In the firmware window, switching on consecutive delay also turns on both instant
            // advanced alarms, and the per-threshold consecutive checks follow this box while
            // spinactive suppresses their echoes.
            if (!advancedactive)
            {
                if ((firmware > 1.39) && (firmware < 2.0))
                {
                    if (ConsecutiveCheckTemp.Checked)
                    {
                        InstantAdvHighAlarm.Checked = true;
                        InstantAdvLowAlarm.Checked = true;
                    }

                    // Enable / Disable Individual Thresholds
                    spinactive = true;
                    ConsecutiveHighCheck.Checked = ConsecutiveCheckTemp.Checked;
                    ConsecutiveLowCheck.Checked = ConsecutiveCheckTemp.Checked;
                    spinactive = false;
                }
            }
            SetDelayedAlarmText();
        }

        private void AccumulativeCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ExtendedAlarmCheckTemp();
            // Same coupling as the consecutive toggle, applied to the per-threshold accumulative
            // checks.
            if (!advancedactive)
            {
                if ((firmware > 1.39) && (firmware < 2.0))
                {
                    if (AccumulativeCheckTemp.Checked)
                    {
                        InstantAdvHighAlarm.Checked = true;
                        InstantAdvLowAlarm.Checked = true;
                    }

                    // Enable / Disable Individual Thresholds
                    spinactive = true;
                    AccumulativeHighCheck.Checked = AccumulativeCheckTemp.Checked;
                    AccumulativeLowCheck.Checked = AccumulativeCheckTemp.Checked;
                    spinactive = false;
                }
            }
            SetDelayedAlarmText();
        }

        private void AlarmIndicateCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AlarmIndicateSetting();
            // Upper and lower advanced checks only follow this box when the change did not come
            // from them. Otherwise, checking one would switch the other on too.
            if (!advancedactive)
            {
                spinactive = true;
                InstantAdvHighAlarm.Checked = AlarmIndicateCheckTemp.Checked;
                InstantAdvLowAlarm.Checked = AlarmIndicateCheckTemp.Checked;
                spinactive = false;
            }
            if (AlarmUpperAdvCheck.Visible)
            {
                if (!individualactive)
                {
                    spinactive = true;
                    AlarmUpperAdvCheck.Checked = AlarmIndicateCheckTemp.Checked;
                    AlarmLowerAdvCheck.Checked = AlarmIndicateCheckTemp.Checked;
                    spinactive = false;
                }
            }
        }

        private void ConsecutiveCount_ValueChanged(object sender, EventArgs e)
        {
            // The accumulative count is kept at or above the consecutive count. For example,
            // raising consecutive to 5 while accumulative is 4 sets accumulative to 5, and its
            // handler then finds nothing to correct.
            if (ConsecutiveCountTemp.Value > AccumulativeCountTemp.Value)
            {
                AccumulativeCountTemp.Value = ConsecutiveCountTemp.Value;
            }
            if ((firmware > 1.39) && (firmware < 2.0))
            {
                if (!advancedactive)
                {
                    ConsecutiveCountAdv.Value = ConsecutiveCountTemp.Value;
                }
            }
            SetDelayedAlarmText();
        }

        private void AccumulativeCount_ValueChanged(object sender, EventArgs e)
        {
            // Lowering accumulative below consecutive pulls consecutive down to match, the reverse
            // of the rule above.
            if (AccumulativeCountTemp.Value < ConsecutiveCountTemp.Value)
            {
                ConsecutiveCountTemp.Value = AccumulativeCountTemp.Value;
            }
            if ((firmware > 1.39) && (firmware < 2.0))
            {
                if (!advancedactive)
                {
                    AccumulativeCountAdv.Value = AccumulativeCountTemp.Value;
                }
            }
            SetDelayedAlarmText();
        }

        private void IndicateActiveCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // On HAXO8 the show-active state is mirrored to the humidity page; on other models it
            // goes to the advanced page. The reverse handlers below copy back into this box.
            if (currentinfo.DeviceModel == DEVICE_TYPE.HAXO8)
            {
                IndicateActiveCheckHum.Checked = IndicateActiveCheckTemp.Checked;
            }
            else
            {
                IndicateActiveCheckAdv.Checked = IndicateActiveCheckTemp.Checked;
            }
        }

        private void ClearAlertCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Clear-alert is mirrored by the same HAXO8 or advanced rule as show-active.
            if (currentinfo.DeviceModel == DEVICE_TYPE.HAXO8)
            {
                ClearAlertCheckHum.Checked = ClearAlertCheckTemp.Checked;
            }
            else
            {
                ClearAlertCheckAdv.Checked = ClearAlertCheckTemp.Checked;
            }
        }

        private void IndicateActiveCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            IndicateActiveCheckTemp.Checked = IndicateActiveCheckHum.Checked;
        }

        private void ClearAlertCheckHum_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ClearAlertCheckTemp.Checked = ClearAlertCheckHum.Checked;
        }

        private void IndicateActiveCheckAdv_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            IndicateActiveCheckTemp.Checked = IndicateActiveCheckAdv.Checked;
        }

        private void ClearAlertCheckAdv_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ClearAlertCheckTemp.Checked = ClearAlertCheckAdv.Checked;
        }

        private void AlarmTypePageView_SelectedPageChanged(object sender, EventArgs e)
        {
            UpdatePeriod();
        }
        private void AlarmLowerAdvCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Changes made by code under spinactive are ignored. individualactive keeps the
            // indicate handler from overwriting the other individual check.
            if (spinactive)
            {
                return;
            }
            individualactive = true;
            // The indicate box is the OR of the two threshold checks, so it is cleared only when
            // both are unchecked.
            if (AlarmLowerAdvCheck.Checked || AlarmUpperAdvCheck.Checked)
            {
                AlarmIndicateCheckTemp.Checked = true;
            }
            else
            {
                AlarmIndicateCheckTemp.Checked = false;
            }
            individualactive = false;
        }
        private void AlarmUpperAdvCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (spinactive)
            {
                return;
            }
            individualactive = true;
            if (AlarmLowerAdvCheck.Checked || AlarmUpperAdvCheck.Checked)
            {
                AlarmIndicateCheckTemp.Checked = true;
            }
            else
            {
                AlarmIndicateCheckTemp.Checked = false;
            }
            individualactive = false;
        }

        private void AlarmLowerHumCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Humidity counterpart of the advanced threshold handlers, with the same guards and OR
            // rule.
            if (spinactive) 
            {
                return;
            }
            individualactive = true;
            if (AlarmLowerHumCheck.Checked || AlarmUpperHumCheck.Checked)
            {
                AlarmIndicateCheckHum.Checked = true;
            }
            else
            {
                AlarmIndicateCheckHum.Checked = false;
            }
            individualactive = false;
        }
        private void AlarmUpperHumCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (spinactive)
            {
                return;
            }
            individualactive = true;
            if (AlarmLowerHumCheck.Checked || AlarmUpperHumCheck.Checked)
            {
                AlarmIndicateCheckHum.Checked = true;
            }
            else
            {
                AlarmIndicateCheckHum.Checked = false;
            }
            individualactive = false;
        }

        private void LeaveEnabledCheckTemp_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The latch state is copied one way, to the advanced page only.
            LeaveEnabledCheckAdv.Checked = LeaveEnabledCheckTemp.Checked;
        }

        #endregion

        #region GeneralPage
        private void AlarmIndicateSetting()
        {
            SetCulture(culture);
            // Unchecking the indicate box disables the dependent options and also clears them, so
            // no delayed, latched or clear-alert setting is left on without an alarm.
            if (currentinfo.DeviceModel != DEVICE_TYPE.HAXO8)
            {
                ConsecutiveCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                AccumulativeCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                ClearAlertCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                LeaveEnabledCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                if (!AlarmIndicateCheckTemp.Checked)
                {
                    LeaveEnabledCheckTemp.Checked = false;
                    ClearAlertCheckTemp.Checked = false;
                    ConsecutiveCheckTemp.Checked = false;
                    AccumulativeCheckTemp.Checked = false;
                }
                ExtendedAlarmCheckTemp();
                SetDelayedAlarmText();
            }
            else
            {
                ConsecutiveCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                AccumulativeCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                LeaveEnabledCheckTemp.Enabled = AlarmIndicateCheckTemp.Checked;
                // On HAXO8 both sensors share one clear-alert setting. It stays enabled while
                // either indicate box is checked and is cleared only when both are off.
                ClearAlertCheckTemp.Enabled = ClearAlertCheckHum.Enabled = (AlarmIndicateCheckTemp.Checked || AlarmIndicateCheckHum.Checked);
                if (!AlarmIndicateCheckTemp.Checked)
                {
                    LeaveEnabledCheckTemp.Checked = false;
                    ConsecutiveCheckTemp.Checked = false;
                    AccumulativeCheckTemp.Checked = false;
                    if (!AlarmIndicateCheckHum.Checked)
                    {
                        ClearAlertCheckHum.Checked = ClearAlertCheckTemp.Checked = false;
                    }
                }
                ExtendedAlarmCheckHum();
                ExtendedAlarmCheckTemp();
                SetDelayedAlarmText();
            }
        }

        #endregion //GeneralPage

        #region HumidityDataPage

        private void ExtendedAlarmCheckHum()
        {
            // Humidity version of the latch rule: a delayed alarm forces the latch on and locks
            // it.
            if (ConsecutiveCheckHum.Checked || AccumulativeCheckHum.Checked)
            {
                LeaveEnabledCheckHum.Checked = true;
                LeaveEnabledCheckHum.Enabled = false;
            }
            else
            {
                LeaveEnabledCheckHum.Enabled = AlarmIndicateCheckHum.Checked;
            }
        }
        private void HumidityIndicateSetting()
        {
            ConsecutiveCheckHum.Enabled = AlarmIndicateCheckHum.Checked;
            AccumulativeCheckHum.Enabled = AlarmIndicateCheckHum.Checked;
            LeaveEnabledCheckHum.Enabled = AlarmIndicateCheckHum.Checked;
            // The shared clear-alert checks stay enabled while either sensor's indicate box is
            // checked.
            ClearAlertCheckTemp.Enabled = ClearAlertCheckHum.Enabled = (AlarmIndicateCheckTemp.Checked || AlarmIndicateCheckHum.Checked);
            // The threshold checks follow the indicate box unless the change came from them.
            // spinactive keeps their handlers from recomputing the indicate box meanwhile.
            if (!individualactive)
            {
                spinactive = true;
                AlarmUpperHumCheck.Checked = AlarmIndicateCheckHum.Checked;
                AlarmLowerHumCheck.Checked = AlarmIndicateCheckHum.Checked;
                spinactive = false;
            }
            if (!AlarmIndicateCheckHum.Checked)
            {
                LeaveEnabledCheckHum.Checked = false;
                ConsecutiveCheckHum.Checked = false;
                AccumulativeCheckHum.Checked = false;
                if (!AlarmIndicateCheckTemp.Checked)
                {
                    ClearAlertCheckTemp.Checked = ClearAlertCheckHum.Checked = false;
                }
            }
            ExtendedAlarmCheckHum();
            SetDelayedAlarmTextHum();
        }

        private void HumRangeChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.ItemChanged)
            {
                // Unlike TempRangeChanged, this handler has no exception catch and does not check
                // advancedactive.
                if (!spinactive)
                {
                    foreach (var o in e.NewItems)
                    {
                        TrackBarRange tempRange = o as TrackBarRange;
                        if (tempRange != null)
                        {
                            // The same 0.1 minimum width and one-decimal rounding as the
                            // temperature range are applied before the humidity spin values are
                            // set.
                            if (tempRange.Start > tempRange.End - .1f)
                            {
                                tempRange.Start = tempRange.End - .1f;
                            }
                            if (tempRange.End < tempRange.Start + .1f)
                            {
                                tempRange.End = tempRange.Start + .1f;
                            }

                            slideractive = true;
                            LowHumAlarm.Value = (decimal)Math.Round(tempRange.Start, 1);
                            HighHumAlarm.Value = (decimal)Math.Round(tempRange.End, 1);
                            slideractive = false;
                        }
                    }
                }
            }
        }
        private void SetAlertStatesHum()
        {
            // Sensor 1 must exist. Limits and the delay + 1 mapping match SetAlertStates. For
            // example, a non-consecutive delay of 4 gives an accumulative count of 5.
            ConsecutiveCountHum.Value = 2;
            ConsecutiveCountHum.Minimum = 2;
            ConsecutiveCountHum.Maximum = currentinfo.Sensors[1].MaxConsecAlertDelay + 1;
            AccumulativeCountHum.Value = 2;
            AccumulativeCountHum.Minimum = 2;
            AccumulativeCountHum.Maximum = currentinfo.Sensors[1].MaxNonConsecAlertDelay + 1;


            if (currentinfo.Sensors[1].ConsecutiveAlertDelay > 0)
            {
                if (currentinfo.Sensors[1].ConsecutiveAlertDelay == currentinfo.Sensors[1].NonConsecutiveAlertDelay)
                {
                    ConsecutiveCountHum.Value = Functions.BoundValues(ConsecutiveCountHum, currentinfo.Sensors[1].ConsecutiveAlertDelay + 1);
                    ConsecutiveCheckHum.Checked = false;
                }
                else
                {
                    ConsecutiveCountHum.Value = Functions.BoundValues(ConsecutiveCountHum, currentinfo.Sensors[1].ConsecutiveAlertDelay + 1);
                    ConsecutiveCheckHum.Checked = true;
                }
            }
            else
            {
                ConsecutiveCheckHum.Checked = false;
            }
            if (currentinfo.Sensors[1].NonConsecutiveAlertDelay > 0)
            {
                AccumulativeCountHum.Value = Functions.BoundValues(AccumulativeCountHum, (currentinfo.Sensors[1].NonConsecutiveAlertDelay + 1));
                AccumulativeCheckHum.Checked = true;
            }
            else
            {
                AccumulativeCheckHum.Checked = false;
            }

            IndicateActiveCheckHum.Checked = (currentinfo.Sensors[1].SensorFlags.HasFlag(SENSOR_FLAGS.SHOW_ACTIVE));

            if (ConsecutiveCheckHum.Checked || AccumulativeCheckHum.Checked)
            {
                LeaveEnabledCheckHum.Checked = true;
                LeaveEnabledCheckHum.Enabled = false;
            }
            else
            {
                LeaveEnabledCheckHum.Checked = (currentinfo.Sensors[1].SensorFlags.HasFlag(SENSOR_FLAGS.ALERT_LATCHED));
            }

            // With both guards set, the threshold handlers return at once and
            // HumidityIndicateSetting keeps the loaded upper and lower checks instead of copying
            // the indicate state onto them.
            individualactive = true;
            spinactive = true;
            AlarmUpperHumCheck.Checked = (currentinfo.Sensors[1].SensorFlags.HasFlag(SENSOR_FLAGS.HI_ALERT_TRIGGER));
            AlarmLowerHumCheck.Checked = (currentinfo.Sensors[1].SensorFlags.HasFlag(SENSOR_FLAGS.LO_ALERT_TRIGGER));
            // The indicate box is derived from the HI and LO trigger flags rather than being read
            // directly.
            AlarmIndicateCheckHum.Checked = AlarmUpperHumCheck.Checked || AlarmLowerHumCheck.Checked;
            HumidityIndicateSetting();
            individualactive = false;
            spinactive = false;
        }
        #endregion
    }
}
