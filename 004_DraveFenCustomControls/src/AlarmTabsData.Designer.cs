#pragma warning disable 108
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : System.Windows.Forms.UserControl
    {
        private int GetPauseDuration()
        {
            int PauseDuration = 0;
            if (currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.PAUSE_1LOG)) PauseDuration++;
            if (currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.PAUSE_2LOG)) PauseDuration += 2;
            if (currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.PAUSE_4LOG)) PauseDuration += 4;
            if (currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.PAUSE_8LOG)) PauseDuration += 8;
            return PauseDuration;
        }
        private void SetAdvancedFlags()
        {
            TridClearCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.MASTER_ALARM_CLEAR);
            TridLatchCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.MASTER_ALARM_LATCH);
            TridPowerSaveCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.POWER_SAVE);
            TridSummaryCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS);
            TridStopCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.ENABLE_STOP);
            usricresetactive = true;
            TridStartCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.ENABLE_RESTART);
            usricresetactive = false;
            TridPausedCount.Value = GetPauseDuration();
            TridPausedCount_ValueChanged(null, null);
            TridPauseCheck.Checked = (TridPausedCount.Value > 0);
        }
        private void ReadAdditionalFeatures()
        {
            DateTime tempdatetime = DateTime.ParseExact("20170101160000", "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            if ((currentinfo.DayAlarmHour <= 23 && currentinfo.DayAlarmMinute <= 59))
            {
                tempdatetime = DateTime.ParseExact("20170101" + currentinfo.DayAlarmHour.ToString("D2")
                    + currentinfo.DayAlarmMinute.ToString("D2") + "00",
               "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            }
            InspectionTimePicker.Value = tempdatetime;
            InspectionAlarmsCheck.Checked = (currentinfo.DayAlarmControl & 0x01) == 0;
            MondayTrigger.Checked = (currentinfo.DayAlarmControl & 0x02) > 0;
            TuesdayTrigger.Checked = (currentinfo.DayAlarmControl & 0x04) > 0;
            WednesdayTrigger.Checked = (currentinfo.DayAlarmControl & 0x08) > 0;
            ThurdayTrigger.Checked = (currentinfo.DayAlarmControl & 0x10) > 0;
            FridayTrigger.Checked = (currentinfo.DayAlarmControl & 0x20) > 0;
            SaturdayTrigger.Checked = (currentinfo.DayAlarmControl & 0x40) > 0;
            SundayTrigger.Checked = (currentinfo.DayAlarmControl & 0x80) > 0;
            if (Functions.USBWithDisplay(currentinfo.DeviceType))
            {
                TextDisplayCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS_USB);
                TridSummaryCheck.Checked = TextDisplayCheck.Checked;
            }
            else
            {
                TextDisplayCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS);
                TridSummaryCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS);
            }
            if (currentinfo.LCDCustomChars[0] == 'q')
            {
                if (currentinfo.LCDCustomChars[1] == 'P')
                {
                    ShowFreezerRadio.CheckState = CheckState.Checked;
                }
                else
                {
                    ShowFridgeRadio.CheckState = CheckState.Checked;
                }
            }
            else
            {
                if (!Functions.CanTotalSumDays(currentinfo.DeviceType) && !profile)
                {
                    ShowFridgeRadio.CheckState = CheckState.Checked;
                }
                else
                {
                    ShowDaysRadio.CheckState = CheckState.Checked;
                }
            }
        }
        private void SetPausedCountText()
        {
            if (!TridAdvancedPage.Item.Visibility.Equals(Telerik.WinControls.ElementVisibility.Visible))
            {
                return;
            }
            if (TridPausedCount.Value == 0)
            {
                TridPauseCheck.Checked = false;
                TridPausedLabel.Text = Resources.Resources.TridPausedTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            }
            else
            {
                TridPauseCheck.Checked = true;
                TridPausedLabel.Text = Resources.Resources.TridPausedTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * TridPausedCount.Value)), true));
            }
        }
        private void TridPausedCount_ValueChanged(object sender, EventArgs e)
        {
            SetPausedCountText();
        }
        private void TridPauseCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (!TridPauseCheck.Checked)
            {
                TridPausedCount.Value = 0;
            }
            else
            {
                if (TridPausedCount.Value == 0)
                {
                    TridPausedCount.Value = 1;
                }
            }
        }
        private void LeaveEnabledCheckAdv_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            LeaveEnabledCheckTemp.Checked = LeaveEnabledCheckAdv.Checked;
        }
        private void TridStartCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (displaymsg && !usricresetactive && TridStartCheck.Checked && ConfigResetWarn == false)
            {
                int x = this.Left + (this.Width / 2);
                int y = this.Top;
                using (DecisionBox db = new DecisionBox(Functions.MessageString(Resources.Resources.ResetWarningM, "10"), Resources.Resources.WarningMessageMT, Telerik.WinControls.RadMessageIcon.Exclamation, x, y))
                {
                    DialogResult dlgresult;
                    dlgresult = db.ShowDialog();
                    if (dlgresult == DialogResult.No || dlgresult == DialogResult.Cancel)
                    {
                        TridStartCheck.Checked = false;
                        return;
                    }
                    else
                    {
                        ConfigResetWarn = true;
                    }
                }
            }
        }
        private double CheckUsricAlarms(double Value)
        {
            if (Value > currentinfo.Sensors[0].UpperRated) Value = currentinfo.Sensors[0].UpperRated;
            if (Value < currentinfo.Sensors[0].LowerRated) Value = currentinfo.Sensors[0].LowerRated;
            return Value;
        }
        private void SetUSricCurrent(ref double Start, ref double End)
        {
            if (Start == End)
            {
                if (ValueScale == SDK.DraveFenIO.SENSOR_SCALE.CELSIUS) { Start = -10; End = 40; }
                if (ValueScale == SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT) { Start = 10; End = 110; }
                if (ValueScale == SDK.DraveFenIO.SENSOR_SCALE.KELVIN) { Start = 260; End = 320; }
            }
            if (Start < currentinfo.Sensors[0].LowerRated) Start = currentinfo.Sensors[0].LowerRated;
            if (Start > currentinfo.Sensors[0].UpperRated) Start = currentinfo.Sensors[0].UpperRated;
            if (End < currentinfo.Sensors[0].LowerRated) End = currentinfo.Sensors[0].LowerRated;
            if (End > currentinfo.Sensors[0].UpperRated) End = currentinfo.Sensors[0].UpperRated;
            if (Start > End)
            {
                double tempdouble = Start;
                Start = End;
                End = tempdouble;
            }
        }
        private void UsricCurrentFlags()
        {
            bool firstalarmsfound = false;
            bool secondalarmsfound = false;
            int actualflag;
            USricUpperAlarmGroup.Controls.Clear();
            USricLowerAlarmGroup.Controls.Clear();
            USricUpperAlarmGroup2.Controls.Clear();
            USricLowerAlarmGroup2.Controls.Clear();
            if (currentinfo.ExtraFlags.HasFlag(SDK.DraveFenIO.EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT))
            {
                simpleusric = false;
                int activeupper = 0;
                int activelower = 0;
                int activeupper2 = 0;
                int activelower2 = 0;
                List<AlarmConfig> higheralarms = new List<AlarmConfig>();

                usricresetactive = true;
                if (!ShowMultiSensor())
                {
                    for (int i = 0; i < currentinfo.AlertControl.Length; i++)
                    { //for any flags actually used
                        if (currentinfo.AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                        {
                            if (currentinfo.AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                                activeupper++;
                            else
                                activelower++;
                        }

                    }
                    for (int i = 0; i < currentinfo.AlertControl.Length; i++)
                    {
                        if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8
                            || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8M || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRID16 || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTREL16)
                        {
                            if (i < 3) actualflag = 2 - i; else actualflag = i;
                        }
                        else
                            actualflag = i;
                        if (currentinfo.AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                            secondalarmsfound = true;
                        AlarmConfig newalarm = new AlarmConfig(this, false, (int)currentinfo.MaxReadings);
                        newalarm.LogInterval = loginterval;
                        newalarm.AlertControl = currentinfo.AlertControl[actualflag];
                        newalarm.AlertDelay = currentinfo.AlertDelay[actualflag];
                        newalarm.AlertThreshold = CheckUsricAlarms(currentinfo.AlertThreshold[actualflag]);
                        newalarm.SetCurrentValues();
                        newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated);

                        if (currentinfo.AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated + 0.1, currentinfo.Sensors[0].UpperRated);
                            if (higheralarms.Count <= activeupper) higheralarms.Add(newalarm);
                        }
                        else
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated - 0.1);
                            if (USricLowerAlarmGroup.Controls.Count <= activelower) USricLowerAlarmGroup.Controls.Add(newalarm);
                        }
                    }
                    if ((activeupper + activelower) > 0) firstalarmsfound = true;
                    if (!(currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8
                        || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8M || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTREL16))
                        higheralarms.Reverse();
                    foreach (AlarmConfig alarmconfig in higheralarms)
                    {
                        USricUpperAlarmGroup.Controls.Add(alarmconfig);
                    }
                }//end of single sensor section
                else
                {
                    List<AlarmConfig> higheralarms2 = new List<AlarmConfig>();
                    for (int i = 0; i < currentinfo.Sensors[0].AlertControl.Length; i++)
                    { //for any flags actually used
                        if (currentinfo.Sensors[0].AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                        {
                            if (currentinfo.Sensors[0].AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                                activeupper++;
                            else
                                activelower++;
                        }
                    }
                    for (int i = 0; i < currentinfo.Sensors[0].AlertControl.Length; i++)
                    {
                        actualflag = i;
                        if (currentinfo.Sensors[0].AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                            secondalarmsfound = true;
                        AlarmConfig newalarm = new AlarmConfig(this, false, (int)currentinfo.MaxReadings);
                        newalarm.LogInterval = loginterval;
                        newalarm.AlertControl = currentinfo.Sensors[0].AlertControl[actualflag];
                        newalarm.AlertDelay = currentinfo.Sensors[0].AlertDelay[actualflag];
                        newalarm.AlertThreshold = CheckUsricAlarms(currentinfo.Sensors[0].AlertThreshold[actualflag]);
                        newalarm.SetCurrentValues();
                        newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated);

                        if (currentinfo.Sensors[0].AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated + 0.1, currentinfo.Sensors[0].UpperRated);
                            if (higheralarms.Count <= activeupper) higheralarms.Add(newalarm);
                        }
                        else
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated - 0.1);
                            if (USricLowerAlarmGroup.Controls.Count <= activelower) USricLowerAlarmGroup.Controls.Add(newalarm);
                        }
                    }
                    if ((activeupper + activelower) > 0) firstalarmsfound = true;
                    higheralarms.Reverse();
                    foreach (AlarmConfig alarmconfig in higheralarms)
                    {
                        USricUpperAlarmGroup.Controls.Add(alarmconfig);
                    }
                    for (int i = 0; i < currentinfo.Sensors[1].AlertControl.Length; i++)
                    { //for any flags actually used
                        if (currentinfo.Sensors[1].AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                        {
                            if (currentinfo.Sensors[1].AlertControl[i].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                                activeupper2++;
                            else
                                activelower2++;
                        }
                    }
                    for (int i = 0; i < currentinfo.Sensors[1].AlertControl.Length; i++)
                    {
                        actualflag = i;
                        if (currentinfo.Sensors[1].AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                            secondalarmsfound = true;
                        AlarmConfig newalarm = new AlarmConfig(this, false, (int)currentinfo.MaxReadings);
                        newalarm.LogInterval = loginterval;
                        newalarm.AlertControl = currentinfo.Sensors[1].AlertControl[actualflag];
                        newalarm.AlertDelay = currentinfo.Sensors[1].AlertDelay[actualflag];
                        newalarm.AlertThreshold = Math.Max(Math.Min(currentinfo.Sensors[1].AlertThreshold[actualflag], currentinfo.Sensors[1].UpperRated), currentinfo.Sensors[1].LowerRated);
                        newalarm.SetCurrentValues();
                        newalarm.SetAlarmLimits(currentinfo.Sensors[1].LowerRated, currentinfo.Sensors[1].UpperRated);

                        if (currentinfo.Sensors[1].AlertControl[actualflag].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[1].LowerRated + 0.1, currentinfo.Sensors[1].UpperRated);
                            if (higheralarms2.Count <= activeupper2) higheralarms2.Add(newalarm);
                        }
                        else
                        {
                            newalarm.SetAlarmLimits(currentinfo.Sensors[1].LowerRated, currentinfo.Sensors[1].UpperRated - 0.1);
                            if (USricLowerAlarmGroup2.Controls.Count <= activelower2) USricLowerAlarmGroup2.Controls.Add(newalarm);
                        }
                    }
                    if ((activeupper2 + activelower2) > 0) firstalarmsfound = true;
                    higheralarms2.Reverse();
                    foreach (AlarmConfig alarmconfig in higheralarms2)
                    {
                        USricUpperAlarmGroup2.Controls.Add(alarmconfig);
                    }
                }//end of dual sensor section
                UsricRedrawAlarms(activeupper, activelower);
                if (ShowMultiSensor())
                {
                    UsricRedrawAlarms2(activeupper2, activelower2);
                }
                UsricRedrawGroups(false);
                usricresetactive = false;
                if (Functions.USBWithHumidity(currentinfo.DeviceType))
                {
                    if (UhadoLowerCheck.Checked || UhadoUpperCheck.Checked)
                    {
                        firstalarmsfound = true;
                    }
                    if (UhadoUpperAccumCheck.Checked || UhadoUpperConsecCheck.Checked || UhadoLowerAccumCheck.Checked || UhadoLowerConsecCheck.Checked)
                        secondalarmsfound = true;
                }
            }
            else
            {
                simpleusric = true;
                GetDualAlarms();
                SetInitialState();
                SetDelayedDualText();
            }

            //some settings can be shown we need but not set automatically or on a 
            //device incapable of alarm firmware 6 or above
            UsricClearCheck.Enabled = firstalarmsfound || currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS);
            UsricLatchCheck.Enabled = firstalarmsfound && !secondalarmsfound || currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS);
            UsricLatchCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.MASTER_ALARM_LATCH);

            UsricStopCheck.Checked = currentinfo.LControl.HasFlag(SDK.DraveFenIO.LCONTROL.STOPONUSB);
            UtridAlarmReview.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.SHOW_THRESH_REVIEW);
            IndicateActiveUsric.Checked = !currentinfo.LControl.HasFlag(SDK.DraveFenIO.LCONTROL.INHIBITOKLED);
            if (Functions.USBWithDisplay(currentinfo.DeviceType))
            {
                IndicateActiveUsric.Checked = true;
            }
            usricresetactive = true;
            UTridRestartCheck.Checked = currentinfo.LControl.HasFlag(SDK.DraveFenIO.LCONTROL.ALLOWRESTART);
            usricresetactive = false;
            UsricClearCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.MASTER_ALARM_CLEAR);
            if (!currentinfo.ExtraFlags.HasFlag(SDK.DraveFenIO.EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT))
            //These 2 should be left alone for 6.4 devices, boolean allow us to jump out the function that is coded for this
            { SetClearLatchDual(); }
            UTridPowerSaveCheck.Checked = currentinfo.DAControl.HasFlag(SDK.DraveFenIO.DACONTROL_FLAGS.POWER_SAVE);
            UTridPausedCount.Value = GetPauseDuration();
            UTridPauseCheck.Checked = (UTridPausedCount.Value > 0);
            UTridPausedCount_ValueChanged(null, null);
        }
        private void SetUtridPausedCountText()
        {
            if (!UTridPausedCount.Visible)
            {
                return;
            }
            if (UTridPausedCount.Value == 0)
            {
                UTridPauseCheck.Checked = false;
                UTridPausedLabel.Text = Resources.Resources.TridPausedTimeLT.Replace("%s", Resources.Resources.NoTimeLT);
            }
            else
            {
                UTridPauseCheck.Checked = true;
                UTridPausedLabel.Text = Resources.Resources.TridPausedTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * UTridPausedCount.Value)), true));
            }
        }
        private void ShowHideUSBAlarmLabels()
        {
            if (USricUpperAlarmGroup.Controls.Count == 1 && USricLowerAlarmGroup.Controls.Count < 4 && simpleusric == true)
            {
                UsricUpperAlarmEnableLabel.Visible = true;
                UsricUpperAlarmDelayLabel.Visible = ((AlarmConfig)USricUpperAlarmGroup.Controls[0]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT);
            }
            else
            {
                UsricUpperAlarmDelayLabel.Visible = false;
                UsricUpperAlarmEnableLabel.Visible = false;
            }
            if (USricLowerAlarmGroup.Controls.Count == 1 && USricUpperAlarmGroup.Controls.Count < 4 && simpleusric == true)
            {
                UsricLowerAlarmEnableLabel.Visible = true;
                UsricLowerAlarmDelayLabel.Visible = ((AlarmConfig)USricLowerAlarmGroup.Controls[0]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT);
            }
            else
            {
                UsricLowerAlarmDelayLabel.Visible = false;
                UsricLowerAlarmEnableLabel.Visible = false;
            }
            if (ShowMultiSensor())
            {
                if (USricUpperAlarmGroup2.Controls.Count == 1 && USricLowerAlarmGroup2.Controls.Count < 4 && simpleusric == true)
                {
                    UsricUpperAlarmEnableLabel2.Visible = true;
                    UsricUpperAlarmDelayLabel2.Visible = ((AlarmConfig)USricUpperAlarmGroup2.Controls[0]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT);
                }
                else
                {
                    UsricUpperAlarmDelayLabel2.Visible = false;
                    UsricUpperAlarmEnableLabel2.Visible = false;
                }
                if (USricLowerAlarmGroup2.Controls.Count == 1 && USricUpperAlarmGroup2.Controls.Count < 4 && simpleusric == true)
                {
                    UsricLowerAlarmEnableLabel2.Visible = true;
                    UsricLowerAlarmDelayLabel2.Visible = ((AlarmConfig)USricLowerAlarmGroup2.Controls[0]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT);
                }
                else
                {
                    UsricLowerAlarmDelayLabel2.Visible = false;
                    UsricLowerAlarmEnableLabel2.Visible = false;
                }
            }
        }
        private void UsricRedrawAlarms(int UpperCount, int LowerCount)
        {
            if (!USricAlarmPage.Item.Visibility.Equals(Telerik.WinControls.ElementVisibility.Visible))
            {
                return;
            }
            int unusedalarm = -1;
            bool addenabled = UpperCount + LowerCount < 6 && USricUpperAlarmGroup.Controls.Count < 5
                            && USricUpperAlarmGroup.Controls.Count + USricLowerAlarmGroup.Controls.Count < 7;
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8
                            || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8M || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTREL16)
            {
                addenabled = USricUpperAlarmGroup.Controls.Count < 3;
            }
            if (Functions.USBWithHumidity(currentinfo.DeviceType))
            {
                addenabled = USricUpperAlarmGroup.Controls.Count < 2;
            }
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRID16)
            {
                addenabled = false;
            }
            for (int i = 0; i < USricUpperAlarmGroup.Controls.Count; i++)
            {
                if (!((AlarmConfig)USricUpperAlarmGroup.Controls[i]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                {
                    unusedalarm = i;
                }
            }
            if (unusedalarm == -1 & addenabled)
            {
                AlarmConfig alarmconfig = new AlarmConfig(this, true, (int)currentinfo.MaxReadings);
                alarmconfig.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated);
                alarmconfig.LogInterval = loginterval;
                USricUpperAlarmGroup.Controls.Add(alarmconfig);
            }
            else if (!(unusedalarm == -1))
            {
                if (!(unusedalarm == USricUpperAlarmGroup.Controls.Count - 1))
                {
                    AlarmConfig alarmconfigtemp = (AlarmConfig)USricUpperAlarmGroup.Controls[unusedalarm];
                    USricUpperAlarmGroup.Controls.RemoveAt(unusedalarm);
                    USricUpperAlarmGroup.Controls.Add(alarmconfigtemp);
                }
            }
            unusedalarm = -1;
            addenabled = UpperCount + LowerCount < 6 && USricLowerAlarmGroup.Controls.Count < 5
                            && USricUpperAlarmGroup.Controls.Count + USricLowerAlarmGroup.Controls.Count < 7;
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8
                        || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRIC8M || currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTREL16)
            {
                addenabled = USricLowerAlarmGroup.Controls.Count < 3;
            }
            if (Functions.USBWithHumidity(currentinfo.DeviceType))
            {
                addenabled = USricLowerAlarmGroup.Controls.Count < 2;
            }
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRID16)
            {
                addenabled = false;
            }
            for (int i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
            {
                if (!((AlarmConfig)USricLowerAlarmGroup.Controls[i]).AlertControl.HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                {
                    unusedalarm = i;
                }
            }
            if (unusedalarm == -1 & addenabled)
            {
                AlarmConfig alarmconfig = new AlarmConfig(this, false, (int)currentinfo.MaxReadings);
                alarmconfig.LogInterval = loginterval;
                alarmconfig.SetAlarmLimits(currentinfo.Sensors[0].LowerRated, currentinfo.Sensors[0].UpperRated);
                USricLowerAlarmGroup.Controls.Add(alarmconfig);
            }
            else if (!(unusedalarm == -1))
            {
                if (!(unusedalarm == USricLowerAlarmGroup.Controls.Count - 1))
                {
                    AlarmConfig alarmconfigtemp = (AlarmConfig)USricLowerAlarmGroup.Controls[unusedalarm];
                    USricLowerAlarmGroup.Controls.RemoveAt(unusedalarm);
                    USricLowerAlarmGroup.Controls.Add(alarmconfigtemp);
                }
            }
            int max;
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRID16) max = 2;
            else
                if (Functions.USBWithHumidity(currentinfo.DeviceType)) max = 4;
            else max = 6;
            if (UpperCount + LowerCount == max && !(unusedalarm == -1))
            {
                USricLowerAlarmGroup.Controls.RemoveAt(USricLowerAlarmGroup.Controls.Count - 1);
            }// It is no room for another alarm, remove the fake one
            if (currentinfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.USRID16)
            {
                if (USricUpperAlarmGroup.Controls.Count > 1)
                {
                    USricUpperAlarmGroup.Controls.RemoveAt(USricUpperAlarmGroup.Controls.Count - 1);
                }
                if (USricLowerAlarmGroup.Controls.Count > 1)
                {
                    USricLowerAlarmGroup.Controls.RemoveAt(USricLowerAlarmGroup.Controls.Count - 1);
                }
            }
        }
    }
}
#pragma warning restore 1591
