/*
 * Drives the advanced temperature alarm tab. It loads the first sensor's alert flags and delay
 * counts into high/low instant and delayed-alarm checkboxes and count spinners. It keeps those
 * controls consistent as the user toggles them, and mirrors the choices into the matching Temp-tab
 * checks, count spinners and high/low temperature spinners. AdvancedAlarmSettings is the load
 * path: it sets unit labels and spinner limits before SetAdvancedAlarms writes the stored values.
 * The shared flags spinactive and slideractive suppress mirroring while other code drives the
 * controls, and advancedactive is raised around writes made from this tab. Each delayed-check
 * toggle and count change ends in SetAdvancedAlarmText, which turns counts into durations.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.CustomControls.Resources;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : UserControl
    {
        /// <summary>
        /// Runs after any of the four delayed checks toggles. Any delayed alarm forces the
        /// leave-enabled box on and locks it; with none, the box is unlocked but keeps its checked
        /// state. Unless a spinner update is in progress, the Temp tab's consecutive and
        /// accumulative checks are set to whether either side (high or low) uses that delay kind,
        /// with advancedactive raised during those writes.
        /// </summary>
        private void AdvancedAlarmCheck()
        {
            SetCulture(culture);
            if (ConsecutiveHighCheck.Checked || ConsecutiveLowCheck.Checked || AccumulativeHighCheck.Checked || AccumulativeLowCheck.Checked)
            {
                LeaveEnabledCheckAdv.Checked = true;
                LeaveEnabledCheckAdv.Enabled = false;
            }
            else
            {
                LeaveEnabledCheckAdv.Enabled = true;
            }
            if (!spinactive)
            {
                advancedactive = true;
                if (ConsecutiveHighCheck.Checked || ConsecutiveLowCheck.Checked)
                {
                    ConsecutiveCheckTemp.Checked = true;
                }
                else
                {
                    ConsecutiveCheckTemp.Checked = false;
                }
                if (AccumulativeHighCheck.Checked || AccumulativeLowCheck.Checked)
                {
                    AccumulativeCheckTemp.Checked = true;
                }
                else
                {
                    AccumulativeCheckTemp.Checked = false;
                }
                advancedactive = false;
            }
            SetAdvancedAlarmText();
            // Under the listed conditions the accumulative count is raised to the consecutive
            // count, e.g. consecutive 5 against accumulative 3 makes accumulative 5.
            if (ConsecutiveCountAdv.Value > AccumulativeCountAdv.Value && AccumulativeHighCheck.Checked && ConsecutiveHighCheck.Checked && ConsecutiveHighCheck.Checked && ConsecutiveLowCheck.Checked && !advancedactive)
            {
                AccumulativeCountAdv.Value = ConsecutiveCountAdv.Value;
            }
        }

        /// <summary>
        /// Unit labels follow ValueScale, with Celsius used for any scale other than Fahrenheit or
        /// Kelvin. Both counts reset to 2. Enable states are derived before SetAdvancedAlarms loads
        /// the stored flags and delays.
        /// </summary>
        private void AdvancedAlarmSettings()
        {
            if (ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
            {
                AdvRangeLabel1.Text = "°F";
                AdvRangeLabel2.Text = "°F";
            }
            else if (ValueScale == DraveFenIO.SENSOR_SCALE.KELVIN)
            {
                AdvRangeLabel1.Text = "K";
                AdvRangeLabel2.Text = "K";
            }
            else
            {
                AdvRangeLabel1.Text = "°C";
                AdvRangeLabel2.Text = "°C";
            };

            ConsecutiveCountAdv.Value = 2;
            ConsecutiveCountAdv.Minimum = 2;
            // The spinners show the stored delay plus one, so the device limit gets the same
            // offset: a device maximum of 9 allows a count of 10.
            ConsecutiveCountAdv.Maximum = currentinfo.Sensors[0].MaxConsecAlertDelay + 1;

            AccumulativeCountAdv.Value = 2;
            AccumulativeCountAdv.Minimum = 2;
            AccumulativeCountAdv.Maximum = currentinfo.Sensors[0].MaxNonConsecAlertDelay + 1;

            AdvancedIndicateSetting();
            SetAdvancedAlarms();
        }

        /// <summary>
        /// Delayed checks are usable only on the side whose instant alarm is on. With both instant
        /// alarms off, leave-enabled and clear-alert are unchecked and locked. Otherwise the
        /// leave-enabled rule from ExtendedAlarmCheckAdv applies and clear-alert is unlocked
        /// without changing its checked state.
        /// </summary>
        private void AdvancedIndicateSetting()
        {
            ConsecutiveHighCheck.Enabled = InstantAdvHighAlarm.Checked;
            AccumulativeHighCheck.Enabled = InstantAdvHighAlarm.Checked;
            ConsecutiveLowCheck.Enabled = InstantAdvLowAlarm.Checked;
            AccumulativeLowCheck.Enabled = InstantAdvLowAlarm.Checked;

            if (!InstantAdvHighAlarm.Checked && !InstantAdvLowAlarm.Checked)
            {
                LeaveEnabledCheckAdv.Checked = false;
                ClearAlertCheckAdv.Checked = false;
                LeaveEnabledCheckAdv.Enabled = false;
                ClearAlertCheckAdv.Enabled = false;
            }
            else
            {
                ExtendedAlarmCheckAdv();
                ClearAlertCheckAdv.Enabled = true;
            };
        }

        /// <summary>
        /// Mirrors the instant-alarm pair into AlarmIndicateCheckTemp: both on checks it, both off
        /// clears it, and exactly one on leaves it as it was. Skipped while spinactive is raised.
        /// </summary>
        private void AdvancedInstantRepeat()
        {
            if (!spinactive)
            {
                advancedactive = true;
                if (InstantAdvHighAlarm.Checked && InstantAdvLowAlarm.Checked)
                {
                    AlarmIndicateCheckTemp.Checked = true;
                }
                else if (!InstantAdvHighAlarm.Checked && !InstantAdvLowAlarm.Checked)
                {
                    AlarmIndicateCheckTemp.Checked = false;
                }
                advancedactive = false;
            }
        }

        /// <summary>
        /// Same leave-enabled rule as the start of AdvancedAlarmCheck: any delayed alarm checks and
        /// locks the box, and none only unlocks it.
        /// </summary>
        private void ExtendedAlarmCheckAdv()
        {
            if (ConsecutiveHighCheck.Checked || ConsecutiveLowCheck.Checked || AccumulativeHighCheck.Checked || AccumulativeLowCheck.Checked)
            {
                LeaveEnabledCheckAdv.Checked = true;
                LeaveEnabledCheckAdv.Enabled = false;
            }
            else
            {
                LeaveEnabledCheckAdv.Enabled = true;
            }
        }


        /// <summary>
        /// Loads the first sensor's SensorFlags into the checkboxes with advancedactive raised
        /// throughout. Each side's delayed checks are taken from their flags only when that side's
        /// trigger flag is set; otherwise the instant check and both delayed checks on that side
        /// are cleared.
        /// </summary>
        private void SetAdvancedAlarms()
        {
            advancedactive = true;
            if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.LO_ALERT_TRIGGER))
            {
                InstantAdvLowAlarm.Checked = true;
                if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.CONSEC_ALERT_LOWER))
                {
                    ConsecutiveLowCheck.Checked = true;
                }
                else
                {
                    ConsecutiveLowCheck.Checked = false;
                }
                if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.ACCUM_ALERT_LOWER))
                {
                    AccumulativeLowCheck.Checked = true;
                }
                else
                {
                    AccumulativeLowCheck.Checked = false;
                }
            }
            else
            {
                InstantAdvLowAlarm.Checked = false;
                ConsecutiveLowCheck.Checked = false;
                AccumulativeLowCheck.Checked = false;
            };

            if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.HI_ALERT_TRIGGER))
            {
                InstantAdvHighAlarm.Checked = true;
                if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.CONSEC_ALERT_UPPER))
                {
                    ConsecutiveHighCheck.Checked = true;
                }
                else
                {
                    ConsecutiveHighCheck.Checked = false;
                }
                if (currentinfo.Sensors[0].SensorFlags.HasFlag(DraveFenIO.SENSOR_FLAGS.ACCUM_ALERT_UPPER))
                {
                    AccumulativeHighCheck.Checked = true;
                }
                else
                {
                    AccumulativeHighCheck.Checked = false;
                }
            }
            else
            {
                InstantAdvHighAlarm.Checked = false;
                ConsecutiveHighCheck.Checked = false;
                AccumulativeHighCheck.Checked = false;
            };

            // A stored delay of 0 leaves the count as it was (2 after AdvancedAlarmSettings). A
            // positive delay d is shown as d + 1 and passed through Functions.BoundValues with the
            // spinner.
            if (currentinfo.Sensors[0].ConsecutiveAlertDelay > 0)
            {
                ConsecutiveCountAdv.Value = Functions.BoundValues(ConsecutiveCountAdv, (decimal)currentinfo.Sensors[0].ConsecutiveAlertDelay + 1);
            };
            if (currentinfo.Sensors[0].NonConsecutiveAlertDelay > 0)
            {
                AccumulativeCountAdv.Value = Functions.BoundValues(AccumulativeCountAdv, (decimal)currentinfo.Sensors[0].NonConsecutiveAlertDelay + 1);
            };

            // Runs last so the leave-enabled state reflects the delayed checks just loaded.
            ExtendedAlarmCheckAdv();
            advancedactive = false;
        }

        /// <summary>
        /// Fills each group title's %s placeholder with loginterval seconds times the count, e.g.
        /// loginterval 60 and count 5 give 300 seconds. When neither side uses that delay kind, the
        /// NoTimeLT text is used instead.
        /// </summary>
        private void SetAdvancedAlarmText()
        {
            // While the advanced page is hidden, both titles are left untouched.
            if (AdvancedAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            };
            if (ConsecutiveHighCheck.Checked || ConsecutiveLowCheck.Checked)
            {
                AdvancedConsecutiveGroup.Text = Resources.Resources.ConsecutiveTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * ConsecutiveCountAdv.Value)), true));
            }
            else
            {
                AdvancedConsecutiveGroup.Text = Resources.Resources.ConsecutiveTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            };
            if (AccumulativeHighCheck.Checked || AccumulativeLowCheck.Checked)
            {
                AdvancedAccumulativeGroup.Text = Resources.Resources.AccumulativeTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * AccumulativeCountAdv.Value)), true));
            }
            else
            {
                AdvancedAccumulativeGroup.Text = Resources.Resources.AccumulativeTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            };
        }

        /// <summary>
        /// Unchecking the high instant alarm also clears and locks both high delayed checks;
        /// checking it unlocks them. AdvancedIndicateSetting then recomputes the dependent boxes,
        /// and AdvancedInstantRepeat mirrors the pair into the Temp tab.
        /// </summary>
        private void InstantAdvHighAlarm_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (InstantAdvHighAlarm.Checked)
            {
                ConsecutiveHighCheck.Enabled = true;
                AccumulativeHighCheck.Enabled = true;
            }
            else
            {
                ConsecutiveHighCheck.Checked = false;
                AccumulativeHighCheck.Checked = false;
                ConsecutiveHighCheck.Enabled = false;
                AccumulativeHighCheck.Enabled = false;
            };
            AdvancedIndicateSetting();
            AdvancedInstantRepeat();
        }

        /// <summary>
        /// Low-side counterpart of the high instant toggle, with the same order of steps.
        /// </summary>
        private void InstantAdvLowAlarm_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (InstantAdvLowAlarm.Checked)
            {
                ConsecutiveLowCheck.Enabled = true;
                AccumulativeLowCheck.Enabled = true;
            }
            else
            {
                ConsecutiveLowCheck.Checked = false;
                AccumulativeLowCheck.Checked = false;
                ConsecutiveLowCheck.Enabled = false;
                AccumulativeLowCheck.Enabled = false;
            };
            AdvancedIndicateSetting();
            AdvancedInstantRepeat();
        }

	    /// <summary>
	    /// Acts only when the temperature track bar has a range and neither the slider nor a
	    /// spinner is driving the values. The low advanced spinner is kept at least 0.1 below the
	    /// high one (high 20.0 with low 20.0 pushes low to 19.9). The high value is then copied to
	    /// the Temp tab's HighTempAlarm.
	    /// </summary>
	    private void HighAdvancedAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (TempTrackBar.Ranges.Count > 0 && !slideractive && !spinactive)
            {
                advancedactive = true;
                if (HighAdvancedAlarm.Value - 0.1M < LowAdvancedAlarm.Value)
                {
                    LowAdvancedAlarm.Value = HighAdvancedAlarm.Value - 0.1M;
                }
                HighTempAlarm.Value = HighAdvancedAlarm.Value;
                advancedactive = false;
            }

        }

        /// <summary>
        /// Mirror of the high handler: low 30.0 against high 30.0 pushes high to 30.1 before
        /// LowTempAlarm receives the low value.
        /// </summary>
        private void LowAdvancedAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (TempTrackBar.Ranges.Count > 0 && !slideractive && !spinactive)
            {
                advancedactive = true;
                if (LowAdvancedAlarm.Value + 0.1M > HighAdvancedAlarm.Value)
                {
                    HighAdvancedAlarm.Value = LowAdvancedAlarm.Value + 0.1M;
                }
                LowTempAlarm.Value = LowAdvancedAlarm.Value;
                advancedactive = false;
            }
        }
        
        /// <summary>
        /// Copies the count to the Temp tab with advancedactive raised, and lowers the flag before
        /// the title is refreshed.
        /// </summary>
        private void ConsecutiveCountAdv_ValueChanged(object sender, EventArgs e)
        {
            advancedactive = true;
            ConsecutiveCountTemp.Value = ConsecutiveCountAdv.Value;
            advancedactive = false;
            SetAdvancedAlarmText();
        }

        /// <summary>
        /// Accumulative counterpart of the consecutive count handler, with the same flag order.
        /// </summary>
        private void AccumulativeCountAdv_ValueChanged(object sender, EventArgs e)
        {
            advancedactive = true;
            AccumulativeCountTemp.Value = AccumulativeCountAdv.Value;
            advancedactive = false;
            SetAdvancedAlarmText();
        }

        /// <summary>
        /// All four delayed-check toggles go through AdvancedAlarmCheck, so the leave-enabled lock,
        /// the Temp-tab mirroring and the titles stay in step.
        /// </summary>
        private void ConsecutiveHighCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AdvancedAlarmCheck();
        }

        private void ConsecutiveLowCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AdvancedAlarmCheck();
        }

        private void AccumulativeHighCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AdvancedAlarmCheck();
        }

        private void AccumulativeLowCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AdvancedAlarmCheck();
        }
    }
}
