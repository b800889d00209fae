/*
 * Copies the high and low alarm settings from this tab's controls into a device info record passed
 * by reference. Slot 0 holds the high alarm and slot 1 the low alarm. Each threshold is clamped
 * into the first sensor's rated range, then its enable, delay, delay-type and delay-count settings
 * are set from the check boxes, drop-downs and counters. Every slot from index 2 upward is zeroed,
 * so only these two alarms remain configured.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : UserControl
    {
        /// <summary>
        /// The record is changed in place. The clamps read Sensors[0].UpperRated and LowerRated, so
        /// those must already hold the device's range.
        /// </summary>
        private void SetDualAlarms(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo)
        {
            DraveFenInfo.Sensors[0].UpperAlert = (double)HighTridAlarm.Value;
            // With a rated range of -30 to 70, a value of 85 becomes 70 and a value of -35 becomes
            // -29. This keeps the high alarm at least one degree above the lower limit.
            if ((double)HighTridAlarm.Value > DraveFenInfo.Sensors[0].UpperRated)
                DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].UpperRated;
            if ((double)HighTridAlarm.Value < DraveFenInfo.Sensors[0].LowerRated + 1) // need at least 1 degree
                DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].LowerRated + 1;
            // The threshold takes the clamped value, not the raw control value.
            DraveFenInfo.AlertThreshold[0] = DraveFenInfo.Sensors[0].UpperAlert;
            DraveFenInfo.Sensors[0].LowerAlert = (double)LowTridAlarm.Value;
            // With a rated range of -30 to 70, a value of 75 becomes 69 and a value of -40 becomes
            // -30.
            if ((double)LowTridAlarm.Value > DraveFenInfo.Sensors[0].UpperRated - 1)  // need at least 1 degree
                DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].UpperRated - 1;
            if ((double)LowTridAlarm.Value < DraveFenInfo.Sensors[0].LowerRated)
                DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].LowerRated;
            DraveFenInfo.AlertThreshold[1] = DraveFenInfo.Sensors[0].LowerAlert;

            // high temperature alarm
            DraveFenInfo.AlertControl[0] |= SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM;
            // UPPER_ALARM is set on slot 0 even when the alarm is disabled, and it is cleared on
            // slot 1 below. This marks which side each slot watches.
            if (TridHighAlarmCheck.Checked == false)
                DraveFenInfo.AlertControl[0] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
            else
            {
                DraveFenInfo.AlertControl[0] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
                // The delay flag is only changed while the alarm is enabled. A disabled alarm
                // keeps whatever delay and instant flags it had before.
                if (TridHighDelayedCheck.Checked)
                    DraveFenInfo.AlertControl[0] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;
                else
                    DraveFenInfo.AlertControl[0] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;

                // make sure switch is on for multisample logging
                if (DraveFenInfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTRIDMULTISAMPLE)
                {
                    // On multisample devices, instant and delayed triggering are kept exclusive:
                    // instant is on only when delay is off.
                    if (DraveFenInfo.AlertControl[0].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                        DraveFenInfo.AlertControl[0] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_INSTANT;
                    else
                        DraveFenInfo.AlertControl[0] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_INSTANT;
                }
            }
            // The delay type is written whether or not the alarm is enabled.
            if (HighDelayType.SelectedIndex == 1)
                DraveFenInfo.AlertControl[0] |= SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;
            else
                DraveFenInfo.AlertControl[0] &= ~SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;

            // low temperature alarm
            DraveFenInfo.AlertControl[1] &= ~SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM;
            if (TridLowAlarmCheck.Checked == false)
                DraveFenInfo.AlertControl[1] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
            else
            {
                DraveFenInfo.AlertControl[1] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
                if (TridLowDelayedCheck.Checked)
                    DraveFenInfo.AlertControl[1] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;
                else
                    DraveFenInfo.AlertControl[1] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;

                // make sure switch is on for multisample logging
                if (DraveFenInfo.DeviceType == SDK.DraveFenIO.DEVICE_TYPE.UTRIDMULTISAMPLE)
                {
                    if (DraveFenInfo.AlertControl[1].HasFlag(SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                        DraveFenInfo.AlertControl[1] &= ~SDK.DraveFenIO.ALERT_CONTROL.ENABLE_INSTANT;
                    else
                        DraveFenInfo.AlertControl[1] |= SDK.DraveFenIO.ALERT_CONTROL.ENABLE_INSTANT;
                }
            }

            // clear other alarms
            for (int i = 2; i < DraveFenInfo.AlertControl.Length; i++)
            {
                // AlertDelay and AlertThreshold are indexed with AlertControl's bounds, so they
                // need at least as many entries.
                DraveFenInfo.AlertControl[i] = 0;  // alert switched off
                DraveFenInfo.AlertDelay[i] = (ushort)0;
                DraveFenInfo.AlertThreshold[i] = (double)0;  // clear threshold
            }
            if (LowDelayType.SelectedIndex == 1)
                DraveFenInfo.AlertControl[1] |= SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;
            else
                DraveFenInfo.AlertControl[1] &= ~SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;
            // The counters hold a count starting at one, and it is stored zero-based: a count of 5
            // is written as 4.
            DraveFenInfo.AlertDelay[0] = (ushort)(HighDelayedCount.Value - 1);
            DraveFenInfo.AlertDelay[1] = (ushort)(LowDelayedCount.Value - 1);
        }
    }

}
