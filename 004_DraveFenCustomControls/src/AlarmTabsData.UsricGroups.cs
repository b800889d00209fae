/*
 * Keeps the stacked upper and lower alarm threshold editors on the alarm page consistent for the
 * first sensor and, when ShowMultiSensor() is true, for a second sensor. UpdateUsricAlarmControls
 * is the entry point. It reads every AlarmConfig, counts the enabled ones and drops surplus
 * disabled editors. It then calls the redraw-alarms methods so each group keeps at most one
 * disabled spare editor, and calls UsricRedrawGroups to size, place and order the thresholds.
 * Last, it sets the clear and latch checkboxes. The usricresetactive flag blocks re-entry during
 * that pass and also suppresses the restart warning dialog.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using System.Windows.Forms;

using DraveFen.SDK.DraveFenIO;
using DraveFen.CustomControls.Resources;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.ComponentModel.Design;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Gives the second sensor's groups a disabled spare editor where room allows, or moves an
        /// existing one to the last index. UpperCount and LowerCount are the enabled-alarm counts
        /// that UpdateUsricAlarmControls has just taken from these groups.
        /// </summary>
        private void UsricRedrawAlarms2(int UpperCount, int LowerCount)
        {
            // Index of the last disabled editor in the group being scanned, or -1 if every editor
            // is enabled.
            int foundred = -1;
            // A spare may be added only while fewer than 6 alarms are enabled, the upper group
            // holds fewer than 5 editors and both groups together hold fewer than 7. For example,
            // 4 upper editors plus 2 lower editors gives 6, so a spare is still allowed.
            bool combiningallowed = (UpperCount + LowerCount < 6) && (USricUpperAlarmGroup2.Controls.Count < 5) && (USricUpperAlarmGroup2.Controls.Count + USricLowerAlarmGroup2.Controls.Count < 7);

            /* look for a red alarm */
            for (int i = 0; i < USricUpperAlarmGroup2.Controls.Count; i++)
            {
                // An editor without ENABLE_ALERT counts as the disabled spare. If several match,
                // the highest index wins.
                if (!((AlarmConfig)USricUpperAlarmGroup2.Controls[i]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                {
                    foundred = i;
                }
            }

            /* if any empty slots, add a red alarm */
            if ((foundred == -1) && (combiningallowed))
            {
                // The new upper spare takes its limits from the second sensor's rated range and
                // uses the current log interval.
                AlarmConfig AC = new AlarmConfig(this, true, (int)currentinfo.MaxReadings);
                AC.SetAlarmLimits(currentinfo.Sensors[1].LowerRated, currentinfo.Sensors[1].UpperRated);
                AC.LogInterval = loginterval;

                USricUpperAlarmGroup2.Controls.Add(AC);

                combiningallowed = (USricUpperAlarmGroup2.Controls.Count + USricLowerAlarmGroup2.Controls.Count < 7) && USricLowerAlarmGroup2.Controls.Count < 5;
            }
            else if (foundred != -1 && foundred != USricUpperAlarmGroup2.Controls.Count - 1) //make sure red alarm is at bottom
            {
                // The spare is taken out and added again so that it becomes the last child.
                // UsricRedrawGroups stacks the upper group from the bottom upward, so the last
                // index is drawn topmost.
                AlarmConfig AC = (AlarmConfig)USricUpperAlarmGroup2.Controls[foundred];
                USricUpperAlarmGroup2.Controls.RemoveAt(foundred);
                USricUpperAlarmGroup2.Controls.Add(AC);

            }

            foundred = -1;

            // Recomputed against the lower group's own size before it is scanned, so the upper
            // group's additions above count toward the total of 7.
            combiningallowed = (UpperCount + LowerCount < 6) && (USricLowerAlarmGroup2.Controls.Count < 5) && (USricUpperAlarmGroup2.Controls.Count + USricLowerAlarmGroup2.Controls.Count < 7);

            for (int i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
            {
                if (!((AlarmConfig)USricLowerAlarmGroup2.Controls[i]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                {
                    foundred = i;
                }
            }

            if ((foundred == -1) && (combiningallowed))
            {
                // The lower spare is built the same way with false as the second argument,
                // matching the true used for the upper group.
                AlarmConfig AC = new AlarmConfig(this, false, (int)currentinfo.MaxReadings);
                AC.LogInterval = loginterval;
                AC.SetAlarmLimits(currentinfo.Sensors[1].LowerRated, currentinfo.Sensors[1].UpperRated);
                USricLowerAlarmGroup2.Controls.Add(AC);
            }
            else if (foundred != -1 && foundred != USricLowerAlarmGroup2.Controls.Count - 1) //make sure red alarm is at bottom
            {
                AlarmConfig AC = (AlarmConfig)USricLowerAlarmGroup2.Controls[foundred];
                USricLowerAlarmGroup2.Controls.RemoveAt(foundred);
                USricLowerAlarmGroup2.Controls.Add(AC);

            }

            // With 6 enabled alarms no spare editor is kept. The lower spare is at the last index
            // by this point, whether it was already last or was moved there just above.
            int maxConfigurableAlarms = 6; //temperature alarms always present for this device, if there are 6 alarms then one of them is a red alarm - remove it
            if (((UpperCount + LowerCount) == maxConfigurableAlarms) && foundred != -1)
            {
                // Runs only when the lower scan found a spare. For example, 4 upper plus 2 lower
                // enabled alarms with a lower spare removes that spare.
                USricLowerAlarmGroup2.Controls.RemoveAt(USricLowerAlarmGroup2.Controls.Count - 1);
            }
        }
        /// <summary>
        /// Sizes and positions both groups and their labels, and forces thresholds into order.
        /// Upper names the side whose first threshold is kept fixed; the other side's first editor
        /// is pushed 0.1 away from it. Every group must hold at least one editor, because
        /// Controls[0].Height is read without a check.
        /// </summary>
        private void UsricRedrawGroups(bool Upper)
        {

            // Nothing is laid out while the page's tab is hidden.
            if (USricAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            }
            UsricLowerAlarmLabel.Visible = (currentinfo.DeviceType != DEVICE_TYPE.TRID) && (currentinfo.DeviceType != DEVICE_TYPE.USRID16W) && ((int)currentinfo.DeviceType != 296);
            UsricLowerAlarmLabel.Visible = (currentinfo.DeviceType != DEVICE_TYPE.TRID) && (currentinfo.DeviceType != DEVICE_TYPE.USRID16W) && ((int)currentinfo.DeviceType != 296);
            // The two images are shown for exactly the device types for which the lower label is
            // hidden.
            UtridUpperAlarmsImage.Visible = (currentinfo.DeviceType == DEVICE_TYPE.TRID) || (currentinfo.DeviceType == DEVICE_TYPE.USRID16W) || ((int)currentinfo.DeviceType == 296);
            UtridLowerAlarmsImage.Visible = (currentinfo.DeviceType == DEVICE_TYPE.TRID) || (currentinfo.DeviceType == DEVICE_TYPE.USRID16W) || ((int)currentinfo.DeviceType == 296);
            // When both groups have fewer than 4 editors, each group reserves 3.5 rows. For
            // example, with 30-pixel rows a group is 5 + 105 = 110 pixels high.
            if ((USricUpperAlarmGroup.Controls.Count < 4) && (USricLowerAlarmGroup.Controls.Count < 4))
            {
                USricUpperAlarmGroup.Size = new Size(USricUpperAlarmGroup.Size.Width, 5 + (int)(USricUpperAlarmGroup.Controls[0].Height * 3.5));
                USricLowerAlarmGroup.Size = new Size(USricLowerAlarmGroup.Size.Width, 5 + (int)(USricLowerAlarmGroup.Controls[0].Height * 3.5));
            }
            else
            {
                // Otherwise each group grows to fit its own count. For example, 5 editors of 30
                // pixels gives 5 + 150 = 155.
                USricUpperAlarmGroup.Size = new Size(USricUpperAlarmGroup.Size.Width, 5 + USricUpperAlarmGroup.Controls[0].Height * USricUpperAlarmGroup.Controls.Count);
                USricLowerAlarmGroup.Size = new Size(USricLowerAlarmGroup.Size.Width, 5 + USricLowerAlarmGroup.Controls[0].Height * USricLowerAlarmGroup.Controls.Count);
            }
            UsricUpperAlarmLabel.Size = new Size(UsricUpperAlarmLabel.Size.Width, USricUpperAlarmGroup.Size.Height - 3);
            UsricLowerAlarmLabel.Size = new Size(UsricLowerAlarmLabel.Size.Width, USricLowerAlarmGroup.Size.Height - 3);
            // The lower group starts 3 pixels below the upper group's bottom edge, and its label
            // starts 6 pixels below it.
            USricLowerAlarmGroup.Location = new Point(USricLowerAlarmGroup.Location.X, USricUpperAlarmGroup.Size.Height + (USricUpperAlarmGroup.Location.Y) + 3);

            UsricLowerAlarmLabel.Location = new Point(UsricLowerAlarmLabel.Location.X, USricUpperAlarmGroup.Size.Height + (USricUpperAlarmGroup.Location.Y) + 6);
            for (int i = 0; i < USricUpperAlarmGroup.Controls.Count; i++)
            {
                AlarmConfig AC = (AlarmConfig)USricUpperAlarmGroup.Controls[i];
                // Upper editors are stacked from the bottom up. With a height of 110 and 30-pixel
                // rows, indices 0, 1 and 2 land at y 78, 48 and 18, so index 0 sits next to the
                // lower group.
                int newy = USricUpperAlarmGroup.Size.Height - 2 - AC.Height * (i + 1);
                AC.Location = new Point(3, newy);
                // When Upper is false, the upper first threshold is raised to at least the lower
                // first threshold plus 0.1. For example, lower 20 and upper 19 makes upper 20.1.
                if ((i == 0) && Upper == false)  //red alarm is first in upper group
                {
                    if (AC.AlertThreshold < ((AlarmConfig)USricLowerAlarmGroup.Controls[0]).AlertThreshold + 0.1)
                    {
                        AC.AlertThreshold = ((AlarmConfig)USricLowerAlarmGroup.Controls[0]).AlertThreshold + 0.1;
                        AC.SetCurrentValues();
                    }
                }
                // Thresholds must not fall going up the upper stack. A higher editor with a
                // smaller value is raised to match the one below. This step is skipped when
                // simpleusric is true.
                if ((simpleusric == false) && USricUpperAlarmGroup.Controls.Count > (i + 1))
                {
                    if (AC.AlertThreshold > ((AlarmConfig)USricUpperAlarmGroup.Controls[i + 1]).AlertThreshold)
                    {
                        ((AlarmConfig)USricUpperAlarmGroup.Controls[i + 1]).AlertThreshold = AC.AlertThreshold;
                        ((AlarmConfig)USricUpperAlarmGroup.Controls[i + 1]).SetCurrentValues();
                    }
                    // UpdateActiveEnabling receives false when the editor above is an enabled
                    // alarm and true when it is the disabled spare.
                    if (((AlarmConfig)USricUpperAlarmGroup.Controls[i + 1]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    {
                        AC.UpdateActiveEnabling(false);
                    }
                    else
                    {
                        AC.UpdateActiveEnabling(true);
                    }
                }
            }
            for (int i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
            {
                AlarmConfig AC = (AlarmConfig)USricLowerAlarmGroup.Controls[i];
                // Lower editors are stacked top down from y 2, so index 0 sits next to the upper
                // group.
                AC.Location = new Point(3, 2 + i * AC.Height);
                if (i == 0)
                {
                    // When Upper is true, the lower first threshold is capped at the upper first
                    // threshold minus 0.1. For example, upper 30 and lower 29.95 becomes 29.9.
                    if (Upper)//red alarm is first in lower group
                    {
                        if (AC.AlertThreshold > ((AlarmConfig)USricUpperAlarmGroup.Controls[0]).AlertThreshold - 0.1)
                        {
                            AC.AlertThreshold = ((AlarmConfig)USricUpperAlarmGroup.Controls[0]).AlertThreshold - 0.1;
                            AC.SetCurrentValues();
                        }

                    }
                }
                // Thresholds must not rise going down the lower stack. A lower editor with a
                // larger value is cut to match the one above it.
                if ((simpleusric == false) && USricLowerAlarmGroup.Controls.Count > (i + 1))
                {
                    if (AC.AlertThreshold < ((AlarmConfig)USricLowerAlarmGroup.Controls[i + 1]).AlertThreshold)
                    {
                        ((AlarmConfig)USricLowerAlarmGroup.Controls[i + 1]).AlertThreshold = AC.AlertThreshold;
                        ((AlarmConfig)USricLowerAlarmGroup.Controls[i + 1]).SetCurrentValues();
                    }
                    if (((AlarmConfig)USricLowerAlarmGroup.Controls[i + 1]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    {
                        AC.UpdateActiveEnabling(false);
                    }
                    else
                    {
                        AC.UpdateActiveEnabling(true);
                    }
                }
            }
            // The second sensor's groups get the same sizing and threshold ordering, except that
            // the ordering here does not depend on simpleusric.
            if (ShowMultiSensor())
            {
                if ((USricUpperAlarmGroup2.Controls.Count < 4) && (USricLowerAlarmGroup2.Controls.Count < 4))
                {
                    USricUpperAlarmGroup2.Size = new Size(USricUpperAlarmGroup2.Size.Width, 5 + (int)(USricUpperAlarmGroup2.Controls[0].Height * 3.5));
                    USricLowerAlarmGroup2.Size = new Size(USricLowerAlarmGroup2.Size.Width, 5 + (int)(USricLowerAlarmGroup2.Controls[0].Height * 3.5));
                }
                else
                {
                    USricUpperAlarmGroup2.Size = new Size(USricUpperAlarmGroup2.Size.Width, 5 + USricUpperAlarmGroup2.Controls[0].Height * USricUpperAlarmGroup2.Controls.Count);
                    USricLowerAlarmGroup2.Size = new Size(USricLowerAlarmGroup2.Size.Width, 5 + USricLowerAlarmGroup2.Controls[0].Height * USricLowerAlarmGroup2.Controls.Count);
                }
                UsricUpperAlarmLabel2.Size = new Size(UsricUpperAlarmLabel2.Size.Width, USricUpperAlarmGroup2.Size.Height - 3);
                UsricLowerAlarmLabel2.Size = new Size(UsricLowerAlarmLabel2.Size.Width, USricLowerAlarmGroup2.Size.Height - 3);
                USricLowerAlarmGroup2.Location = new Point(USricLowerAlarmGroup2.Location.X, USricUpperAlarmGroup2.Size.Height + (USricUpperAlarmGroup2.Location.Y) + 3);

                UsricLowerAlarmLabel2.Location = new Point(UsricLowerAlarmLabel2.Location.X, USricUpperAlarmGroup2.Size.Height + (USricUpperAlarmGroup2.Location.Y) + 6);

                for (int i = 0; i < USricUpperAlarmGroup2.Controls.Count; i++)
                {
                    AlarmConfig AC = (AlarmConfig)USricUpperAlarmGroup2.Controls[i];
                    int newy = USricUpperAlarmGroup2.Size.Height - 2 - AC.Height * (i + 1);
                    AC.Location = new Point(3, newy);
                    if ((i == 0) && Upper == false)  //red alarm is first in upper group
                    {
                        if (AC.AlertThreshold < ((AlarmConfig)USricLowerAlarmGroup2.Controls[0]).AlertThreshold + 0.1)
                        {
                            AC.AlertThreshold = ((AlarmConfig)USricLowerAlarmGroup2.Controls[0]).AlertThreshold + 0.1;
                            AC.SetCurrentValues();
                        }
                    }
                    if (USricUpperAlarmGroup2.Controls.Count > (i + 1))
                    {
                        if (AC.AlertThreshold > ((AlarmConfig)USricUpperAlarmGroup2.Controls[i + 1]).AlertThreshold)
                        {
                            ((AlarmConfig)USricUpperAlarmGroup2.Controls[i + 1]).AlertThreshold = AC.AlertThreshold;
                            ((AlarmConfig)USricUpperAlarmGroup2.Controls[i + 1]).SetCurrentValues();
                        }
                        if (((AlarmConfig)USricUpperAlarmGroup2.Controls[i + 1]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                        {
                            AC.UpdateActiveEnabling(false);
                        }
                        else
                        {
                            AC.UpdateActiveEnabling(true);
                        }
                    }
                }
                for (int i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
                {
                    AlarmConfig AC = (AlarmConfig)USricLowerAlarmGroup2.Controls[i];
                    AC.Location = new Point(3, 2 + i * AC.Height);
                    if (i == 0)
                    {
                        if (Upper)//red alarm is first in lower group
                        {
                            if (AC.AlertThreshold > ((AlarmConfig)USricUpperAlarmGroup2.Controls[0]).AlertThreshold - 0.1)
                            {
                                AC.AlertThreshold = ((AlarmConfig)USricUpperAlarmGroup2.Controls[0]).AlertThreshold - 0.1;
                                AC.SetCurrentValues();
                            }

                        }
                    }
                    if (USricLowerAlarmGroup2.Controls.Count > (i + 1))
                    {
                        if (AC.AlertThreshold < ((AlarmConfig)USricLowerAlarmGroup2.Controls[i + 1]).AlertThreshold)
                        {
                            ((AlarmConfig)USricLowerAlarmGroup2.Controls[i + 1]).AlertThreshold = AC.AlertThreshold;
                            ((AlarmConfig)USricLowerAlarmGroup2.Controls[i + 1]).SetCurrentValues();
                        }
                        if (((AlarmConfig)USricLowerAlarmGroup2.Controls[i + 1]).AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                        {
                            AC.UpdateActiveEnabling(false);
                        }
                        else
                        {
                            AC.UpdateActiveEnabling(true);
                        }
                    }
                }
            }
            // Label visibility is refreshed after the layout has changed.
            ShowHideUSBAlarmLabels();

        }

        /// <summary>
        /// Re-reads every editor, prunes disabled editors, re-adds spares, re-lays out the groups
        /// and updates the clear and latch checkboxes. Upper is passed on to UsricRedrawGroups.
        /// </summary>
        internal void UpdateUsricAlarmControls(bool Upper)
        {
            // Returns at once if a pass is already running or the page is hidden. Changes made
            // during a pass can trigger this method again, and the check stops that.
            if ((usricresetactive) || (USricAlarmPage.Item.Visibility != ElementVisibility.Visible))
            {
                return;
            }
            // Cleared only at the end of the method, so the guard holds for the whole pass.
            usricresetactive = true;
            bool alarmsexist = false;
            bool LatchNeeded = false;
            int upperalarms = 0;
            int loweralarms = 0;
            int upperremove = -1;
            int lowerremove = -1;
            int upperred = -1;
            // GetCurrentValues runs on each editor before its flags are read, so the counts
            // reflect the editor's current values.
            for (int i = 0; i < USricUpperAlarmGroup.Controls.Count; i++)
            {
                AlarmConfig AC = (AlarmConfig)USricUpperAlarmGroup.Controls[i];
                AC.GetCurrentValues();
                if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                {
                    alarmsexist = true;
                    upperalarms++;
                    if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_DELAY))
                    {
                        LatchNeeded = true;
                    }
                }
                else
                {
                    // The first disabled editor has an index equal to the number of enabled
                    // editors before it, so it becomes upperred, the spare. Any later disabled
                    // editor has a larger index and becomes upperremove; only the last such one is
                    // kept.
                    if (i > upperalarms)
                    {
                        upperremove = i;
                    }
                    else
                    {
                        upperred = i;
                    }
                }
            }
            // upperremove is always greater than upperred, so removing it first leaves the
            // upperred index valid for the removal further down.
            if (upperremove != -1)
            {
                USricUpperAlarmGroup.Controls.RemoveAt(upperremove);
            }
            for (int i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
            {
                AlarmConfig AC = (AlarmConfig)USricLowerAlarmGroup.Controls[i];
                AC.GetCurrentValues();
                if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                {
                    alarmsexist = true;
                    loweralarms++;
                    if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_DELAY))
                    {
                        LatchNeeded = true;
                    }
                }
                else
                {
                    // In the lower group the first disabled editor is kept as the spare and only a
                    // later one is marked for removal.
                    if (i > loweralarms)
                    {
                        lowerremove = i;
                    }
                }
            }
            // For devices with humidity, the humidity checkboxes also count as existing alarms.
            // Their accumulate and consecutive options require latching, just as the delay flag
            // does.
            if (Functions.USBWithHumidity(currentinfo.DeviceType))
            {

                if (UhadoLowerCheck.Checked || UhadoUpperCheck.Checked)
                {
                    alarmsexist = true;
                }
                if ((UhadoUpperCheck.Checked && (UhadoUpperAccumCheck.Checked || UhadoUpperConsecCheck.Checked)) ||
                        (UhadoLowerCheck.Checked && (UhadoLowerAccumCheck.Checked || UhadoLowerConsecCheck.Checked)))
                {
                    LatchNeeded = true;
                }
            }

            // Six enabled alarms leave no room for a spare, so the upper spare found above is
            // dropped.
            int maxConfigurableAlarms = 6; //temperature alarms always present for this device, if there are 6 alarms then one of them is a red alarm - remove it
            if (((upperalarms + loweralarms) == maxConfigurableAlarms) && upperred != -1)
            {
                USricUpperAlarmGroup.Controls.RemoveAt(upperred);
            }

            if (lowerremove != -1)
            {
                USricLowerAlarmGroup.Controls.RemoveAt(lowerremove);
            }
            // Each group is left with at most one disabled editor before the group-one redraw
            // runs.
            UsricRedrawAlarms(upperalarms, loweralarms);
            if (ShowMultiSensor())
            {
                // The counters and indices restart for the second sensor. alarmsexist and
                // LatchNeeded carry over, so either sensor can enable the checkboxes.
                upperalarms = loweralarms = 0;
                upperremove = lowerremove = upperred = -1;
                for (int i = 0; i < USricUpperAlarmGroup2.Controls.Count; i++)
                {
                    AlarmConfig AC = (AlarmConfig)USricUpperAlarmGroup2.Controls[i];
                    AC.GetCurrentValues();
                    if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    {
                        alarmsexist = true;
                        upperalarms++;
                        if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_DELAY))
                        {
                            LatchNeeded = true;
                        }
                    }
                    else
                    {
                        if (i > upperalarms)
                        {
                            upperremove = i;
                        }
                        else
                        {
                            upperred = i;
                        }
                    }
                }
                if (upperremove != -1)
                {
                    USricUpperAlarmGroup2.Controls.RemoveAt(upperremove);
                }
                for (int i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
                {
                    AlarmConfig AC = (AlarmConfig)USricLowerAlarmGroup2.Controls[i];
                    AC.GetCurrentValues();
                    if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    {
                        alarmsexist = true;
                        loweralarms++;
                        if (AC.AlertControl.HasFlag(ALERT_CONTROL.ENABLE_DELAY))
                        {
                            LatchNeeded = true;
                        }
                    }
                    else
                    {
                        if (i > loweralarms)
                        {
                            lowerremove = i;
                        }
                    }
                }

                maxConfigurableAlarms = 6;
                if (((upperalarms + loweralarms) == maxConfigurableAlarms) && upperred != -1)
                {
                    USricUpperAlarmGroup2.Controls.RemoveAt(upperred);
                }

                if (lowerremove != -1)
                {
                    USricLowerAlarmGroup2.Controls.RemoveAt(lowerremove);
                }
                UsricRedrawAlarms2(upperalarms, loweralarms);
            }
            // Layout runs after both redraws so that it sees the final editor counts.
            UsricRedrawGroups(Upper);
            // The clear checkbox is usable only when some alarm exists and the first sensor's
            // flags allow clearing.
            UsricClearCheck.Enabled = alarmsexist && currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.CAN_CLEAR_ALERT);
            if (!alarmsexist)
            {
                UsricClearCheck.Enabled = false;
            }
            else
            {
                UsricClearCheck.Enabled = currentinfo.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.CAN_CLEAR_ALERT);
            }
            // In diagnostic mode the latch checkbox is left unchanged.
            if (!currentinfo.DAControl.HasFlag(DACONTROL_FLAGS.DIAGNOSTIC_MODE))
            {
                // If any alarm needs latching, latch is forced on and locked. Otherwise it is
                // usable exactly when some alarm exists.
                if (!LatchNeeded)
                {
                    UsricLatchCheck.Enabled = alarmsexist;
                }
                else
                {
                    UsricLatchCheck.Checked = true;
                    UsricLatchCheck.Enabled = false;
                }
            }
            usricresetactive = false;
        }



        /// <summary>
        /// Keeps the pause count's text in step with its value.
        /// </summary>
        private void UTridPausedCount_ValueChanged(object sender, EventArgs e)
        {
            SetUtridPausedCountText();
        }

        /// <summary>
        /// Keeps the pause checkbox and count consistent: the count is 0 exactly when the box is
        /// unchecked.
        /// </summary>
        private void UTridPauseCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (UTridPauseCheck.Checked == false)
            {
                UTridPausedCount.Value = 0;
            }
            else
            {
                // Checking the box with a count of 0 starts the count at 1.
                if (UTridPausedCount.Value == 0)
                {
                    UTridPausedCount.Value = 1;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation the first time the restart checkbox is checked.
        /// </summary>
        private void UTridRestartCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            if (displaymsg)
            {
                // The dialog is anchored at the top edge, horizontally centred on this control's
                // bounds within its parent.
                int xloc = this.Left + this.Width / 2;
                int yloc = this.Top;

                // No dialog appears during an UpdateUsricAlarmControls pass or after the user has
                // already accepted the warning once.
                if ((usricresetactive == false) && (UTridRestartCheck.Checked == true) && (ConfigResetWarn == false))
                {
                    using (DecisionBox DB = new DecisionBox(Functions.MessageString(Resources.Resources.ResetWarningM, "10"), Resources.Resources.WarningMessageMT,
                                        RadMessageIcon.Exclamation, xloc, yloc, false))
                    {
                        // Unchecking on No or Cancel raises this handler again, but Checked is
                        // then false, so no second dialog appears.
                        DialogResult dr = DB.ShowDialog();
                        if ((dr == System.Windows.Forms.DialogResult.No) || (dr == System.Windows.Forms.DialogResult.Cancel))
                        {
                            UTridRestartCheck.Checked = false;
                            return;
                        }
                        else
                        {
                            // Any other answer is remembered, so later checks skip the warning.
                            ConfigResetWarn = true;
                        }

                    }
                }
            }
        }
    }

}
#pragma warning restore 1591
