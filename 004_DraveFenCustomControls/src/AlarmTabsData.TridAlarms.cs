/*
 * Drives the dual-alarm tab. It loads the device's high and low alert settings (enable, delay,
 * delay type and delay count) into checkboxes, spinners and drop-downs. It keeps the high and low
 * limit spinners at least 0.1 apart, syncs them with a track bar range, and decides which clear
 * and latch options can be used. TridCurrentFlags is the load path: it picks the display unit,
 * then GetDualAlarms writes the stored values, SetInitialState derives enabled states from them,
 * and SetDelayedDualText refreshes the delay labels. The range handler ignores changes while
 * spinactive is raised and raises slideractive while it writes the spinners.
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
        /// Sets the culture first, then enables or disables every alarm input on the tab at once,
        /// including the unit selector. Checked states are left untouched.
        /// </summary>
        private void EnableTridControls(bool Enable)
        {
            SetCulture(culture);
            TridHighAlarmCheck.Enabled = Enable;
            TridHighDelayedCheck.Enabled = Enable;
            TridLowAlarmCheck.Enabled = Enable;
            TridLowDelayedCheck.Enabled = Enable;
            HighTridAlarm.Enabled = Enable;
            LowTridAlarm.Enabled = Enable;
            HighDelayedCount.Enabled = Enable;
            HighDelayType.Enabled = Enable;
            LowDelayedCount.Enabled = Enable;
            LowDelayType.Enabled = Enable;
            DisplayUnitSelect.Enabled = Enable;
        }

        /// <summary>
        /// Derives enabled states from the checks. A delayed check is usable only when its alarm is
        /// checked and is cleared when it is not, and the count and type inputs follow the delayed
        /// check. The delayed check is cleared before the count and type read it, so they lock
        /// whenever the alarm is off.
        /// </summary>
        private void SetInitialState()
        {
            TridHighDelayedCheck.Enabled = TridHighAlarmCheck.Checked;
            if(!TridHighAlarmCheck.Checked)
            {
                TridHighDelayedCheck.Checked = false;
            }
            TridLowDelayedCheck.Enabled = TridLowAlarmCheck.Checked;
            if (!TridLowAlarmCheck.Checked)
            {
                TridLowDelayedCheck.Checked = false;
            }
            HighDelayedCount.Enabled = TridHighDelayedCheck.Checked;
            HighDelayType.Enabled = TridHighDelayedCheck.Checked;
            LowDelayedCount.Enabled = TridLowDelayedCheck.Checked;
            LowDelayType.Enabled = TridLowDelayedCheck.Checked;
        }

        /// <summary>
        /// Fills each %s placeholder with loginterval seconds times the delay count (loginterval 10
        /// and count 6 give 60 seconds), or with NoTimeLT when the delay is off. Nothing happens
        /// while the page is hidden.
        /// </summary>
        private void SetDelayedDualText()
        {
            if (TridAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            };

            if (TridHighDelayedCheck.Checked)
            {
                HighDelayedLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s",Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * HighDelayedCount.Value)), true));
            }
            else
            {
                HighDelayedLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s",  Resources.Resources.NoTimeLT);
            };

            if (TridLowDelayedCheck.Checked)
            {
                LowDelayedLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)((decimal)loginterval * LowDelayedCount.Value)), true));
            }
            else
            {
                LowDelayedLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s",  Resources.Resources.NoTimeLT);
            };
        }

        /// <summary>
        /// Equal bounds are replaced by a default for the scale, e.g. Celsius gives -10 to 40; a
        /// scale other than the three listed keeps the equal values. Start is clamped to the low
        /// spinner's limits and End to the high spinner's, then the two are swapped if reversed
        /// before being written.
        /// </summary>
        private void SetDualCurrent(double Start, double End)
        {
            if (Start == End)
            {
                if (ValueScale == DraveFenIO.SENSOR_SCALE.CELSIUS)
                {
                    Start = -10;
                    End = 40;
                }
                if (ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                {
                    Start = 10;
                    End = 110;
                }
                if (ValueScale == DraveFenIO.SENSOR_SCALE.KELVIN)
                {
                    Start = 260;
                    End = 320;
                }
            };

            if (Start < (double)LowTridAlarm.Minimum)
            {
                Start = (double)LowTridAlarm.Minimum;
            };
            if (Start > (double)LowTridAlarm.Maximum)
            {
                Start = (double)LowTridAlarm.Maximum;
            };
            if (End < (double)HighTridAlarm.Minimum)
            {
                End = (double)HighTridAlarm.Minimum;
            };
            if (End > (double)HighTridAlarm.Maximum)
            {
                End = (double)HighTridAlarm.Maximum;
            };
            if (Start > End)
            {
                double Temp = Start;
                Start = End;
                End = Temp;
            };
            LowTridAlarm.Value = (decimal)Start;
            HighTridAlarm.Value = (decimal)End;
        }

        /// <summary>
        /// The parameter order is Maximum first. The low spinner tops out 0.1 below the maximum and
        /// the high spinner starts 0.1 above the minimum, so a 0.1 gap fits at either end: (100,
        /// -40) gives low -40 to 99.9 and high -39.9 to 100.
        /// </summary>
        private void SetDualMaxMin(double Maximum, double Minimum)
        {
            LowTridAlarm.Maximum = (decimal)Maximum - 0.1M;
            LowTridAlarm.Minimum = (decimal)Minimum;
            HighTridAlarm.Maximum = (decimal)Maximum;
            HighTridAlarm.Minimum = (decimal)Minimum + 0.1M;
        }

        /// <summary>
        /// A device that is not a profile and has never been started takes its display unit from
        /// ValueScale; otherwise the unit comes from the DISPLAY_FAHRENHEIT flag. Fahrenheit is the
        /// last item in the selector, and index 0 is used for every other case. The remaining calls
        /// run in order: values first, then enabled states derived from them, then labels.
        /// </summary>
        private void TridCurrentFlags()
        {
            if (!profile && (currentinfo.NumberOfStarts == 0))
            {
                if (ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                {
                    DisplayUnitSelect.SelectedIndex = DisplayUnitSelect.Items.Count - 1;
                }
                else
                {
                    DisplayUnitSelect.SelectedIndex = 0;
                }
            }
            else if (currentinfo.DAControl.HasFlag(DraveFenIO.DACONTROL_FLAGS.DISPLAY_FAHRENHEIT))
            {
                DisplayUnitSelect.SelectedIndex = DisplayUnitSelect.Items.Count - 1;
            }
            else
            {
                DisplayUnitSelect.SelectedIndex = 0;
            };
            GetDualAlarms();
            SetInitialState();
            SetDelayedDualText();
        }

        /// <summary>
        /// Index 0 of AlertDelay and AlertControl holds the high alarm, and index 1 holds the low
        /// alarm.
        /// </summary>
        private void GetDualAlarms()
        {
            if (ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
            {
                TridRangeLabel1.Text = "°F";
                TridRangeLabel2.Text = "°F";
            }
            else if (ValueScale == DraveFenIO.SENSOR_SCALE.KELVIN)
            {
                TridRangeLabel1.Text = "K";
                TridRangeLabel2.Text = "K";
            }
            else
            {
                TridRangeLabel1.Text = "°C";
                TridRangeLabel2.Text = "°C";
            };

            // A stored delay is one less than the count shown, so a stored 4 shows 5, and a stored
            // 0 falls back to the spinner minimum.
            if (currentinfo.AlertDelay[0] > 0)
            {
                HighDelayedCount.Value = currentinfo.AlertDelay[0] + 1;
            }
            else
            {
                HighDelayedCount.Value = HighDelayedCount.Minimum;
            };
            if (currentinfo.AlertDelay[1] > 0)
            {
                LowDelayedCount.Value = currentinfo.AlertDelay[1] + 1;
            }
            else
            {
                LowDelayedCount.Value = LowDelayedCount.Minimum;
            };

            // The delayed check is written only when the alert is enabled; if it is not,
            // SetInitialState clears it later in the load path.
            if (currentinfo.AlertControl[0].HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
            {
                TridHighAlarmCheck.Checked = true;
                if (currentinfo.AlertControl[0].HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                {
                    TridHighDelayedCheck.Checked = true;
                }
                else
                {
                    TridHighDelayedCheck.Checked = false;
                };
            }
            else
            {
                TridHighAlarmCheck.Checked = false;
            };
            // Delay type is read regardless of the enable state: index 1 for consecutive, 0
            // otherwise.
            if (currentinfo.AlertControl[0].HasFlag(DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC))
            {
                HighDelayType.SelectedIndex = 1;
            }
            else
            {
                HighDelayType.SelectedIndex = 0;
            };

            if (currentinfo.AlertControl[1].HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
            {
                TridLowAlarmCheck.Checked = true;
                if (currentinfo.AlertControl[1].HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                {
                    TridLowDelayedCheck.Checked = true;
                }
                else
                {
                    TridLowDelayedCheck.Checked = false;
                };
            }
            else
            {
                TridLowAlarmCheck.Checked = false;
            };
            if (currentinfo.AlertControl[1].HasFlag(DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC))
            {
                LowDelayType.SelectedIndex = 1;
            }
            else
            {
                LowDelayType.SelectedIndex = 0;
            };
        }

        /// <summary>
        /// Handles edits to a track bar range, except while spinactive is raised. The range keeps
        /// End at least 0.1 above Start, with Start moved down first. Its ends are then rounded to
        /// whole numbers and written to the low and high spinners with slideractive raised.
        /// Math.Round rounds halves to even, so 12.5 becomes 12 and 13.5 becomes 14.
        /// </summary>
        private void TridRangeChanged(object sender, Telerik.WinControls.Data.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == Telerik.WinControls.Data.NotifyCollectionChangedAction.ItemChanged && !spinactive)
            {
                foreach (object newItem in e.NewItems)
                {
                    if (newItem is TrackBarRange)
                    {
                        TrackBarRange Item = newItem as TrackBarRange;
                        if (Item.Start > Item.End - 0.1f)
                        {
                            Item.Start = Item.End - 0.1f;
                        };
                        if (Item.End < Item.Start + 0.1f)
                        {
                            Item.End = Item.Start + 0.1f;
                        };

                        slideractive = true;
                        LowTridAlarm.Value = (decimal)Math.Round(Item.Start);
                        HighTridAlarm.Value = (decimal)Math.Round(Item.End);
                        slideractive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes low down when high comes within 0.1 of it, e.g. high 25 against low 25 sets low
        /// to 24.9.
        /// </summary>
        private void HighTridAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (HighTridAlarm.Value < LowTridAlarm.Value + 0.1M)
            {
                LowTridAlarm.Value = HighTridAlarm.Value - 0.1M;
            }
        }

        /// <summary>
        /// Pushes high up when low comes within 0.1 of it, e.g. low 25 against high 25 sets high to
        /// 25.1.
        /// </summary>
        private void LowTridAlarm_ValueChanged(object sender, EventArgs e)
        {
            if (LowTridAlarm.Value > HighTridAlarm.Value - 0.1M)
            {
                HighTridAlarm.Value = LowTridAlarm.Value + 0.1M;
            }
        }

        /// <summary>
        /// Turning an alarm off also clears and locks its delayed check. In either case the clear
        /// and latch options are recomputed.
        /// </summary>
        private void TridHighAlarmCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            TridHighDelayedCheck.Enabled = TridHighAlarmCheck.Checked;
            if (!TridHighAlarmCheck.Checked)
            {
                TridHighDelayedCheck.Checked = false;
            }
            SetClearLatchDual();
        }

        private void TridLowAlarmCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            TridLowDelayedCheck.Enabled = TridLowAlarmCheck.Checked;
            if (!TridLowAlarmCheck.Checked)
            {
                TridLowDelayedCheck.Checked = false;
            }
            SetClearLatchDual();
        }

        /// <summary>
        /// The count and type inputs follow the delayed check. The label is refreshed only when the
        /// check is turned on.
        /// </summary>
        private void TridHighDelayedCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            HighDelayedCount.Enabled = TridHighDelayedCheck.Checked;
            HighDelayType.Enabled = TridHighDelayedCheck.Checked;
            if (TridHighDelayedCheck.Checked)
            {
                SetDelayedDualText();
            }
            SetClearLatchDual();
        }

        private void TridLowDelayedCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            LowDelayedCount.Enabled = TridLowDelayedCheck.Checked;
            LowDelayType.Enabled = TridLowDelayedCheck.Checked;
            if (TridLowDelayedCheck.Checked)
            {
                SetDelayedDualText();
            }
            SetClearLatchDual();
        }

        private void HighDelayedCount_ValueChanged(object sender, EventArgs e)
        {
            SetDelayedDualText();
        }

        private void LowDelayedCount_ValueChanged(object sender, EventArgs e)
        {
            SetDelayedDualText();
        }

        /// <summary>
        /// With both alarms off, the clear and latch boxes are locked. Otherwise clear is unlocked,
        /// and latch is forced on and locked while either alarm is delayed, or unlocked when
        /// neither is. A firmware value of at least 5 and below 6 uses the Trid boxes; any other
        /// value uses the Usric boxes.
        /// </summary>
        private void SetClearLatchDual()
        {
            if (!TridHighAlarmCheck.Checked && !TridLowAlarmCheck.Checked)
            {
                if(firmware >= 5 && firmware < 6)
                {
                    TridLatchCheck.Enabled = false;
                    TridClearCheck.Enabled = false;
                }
                else
                {
                    UsricLatchCheck.Enabled = false;
                    UsricClearCheck.Enabled = false;
                }
            }
            else
            {
                if(firmware >= 5 && firmware < 6)
                {
                    TridClearCheck.Enabled = true;
                    TridLatchCheck.Enabled = (!TridHighDelayedCheck.Checked & !TridLowDelayedCheck.Checked);
                    if (TridHighDelayedCheck.Checked || TridLowDelayedCheck.Checked)
                    {
                        TridLatchCheck.Checked = true;
                    }
                }
                else
                {
                    UsricClearCheck.Enabled = true;
                    UsricLatchCheck.Enabled = (!TridHighDelayedCheck.Checked & !TridLowDelayedCheck.Checked);
                    if (TridHighDelayedCheck.Checked || TridLowDelayedCheck.Checked)
                    {
                        UsricLatchCheck.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables every option box together. PowerSave only controls whether the
        /// power-save box is shown, not whether it is enabled.
        /// </summary>
        private void EnableTridOptions(bool Enable,bool PowerSave)
        {
            TridClearCheck.Enabled = Enable;
            TridLatchCheck.Enabled = Enable;
            TridPowerSaveCheck.Enabled = Enable;
            TridSummaryCheck.Enabled = Enable;
            TridStartCheck.Enabled = Enable;
            TridStopCheck.Enabled = Enable;
            TridPausedCount.Enabled = Enable;
            TridPauseCheck.Enabled = Enable;
            TridPowerSaveCheck.Visible = PowerSave;
        }



    }
}
