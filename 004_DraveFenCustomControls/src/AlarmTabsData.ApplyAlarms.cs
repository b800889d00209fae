/*
 * Copies the alarm-tab controls into a ProductInfo passed by ref. Each feature is a checkbox whose
 * bit is set with |= or cleared with &= ~, so bits a method does not touch keep their earlier
 * values. Temperature and advanced settings go to Sensors[0] and humidity settings go to
 * Sensors[1]; alert thresholds are clamped against each sensor's rated range where shown.
 * SetTridAlarms runs SetDualAlarms first, then the device-wide DAControl, AlertControl and
 * DeviceFlags options, and ends with SaveSmartProbeSettings. A choice the product cannot honour is
 * added to WarningText, a ref string that builds up a comma-separated list across calls.
 */
#nullable disable
namespace DraveFen.CustomControls;

using DraveFen.CustomControls.Resources;
using DraveFen.SDK.DraveFenIO;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public partial class AlarmTabsData : UserControl
{
       /// <summary>
       /// Writes the advanced-tab settings into Sensors[0], so the product must have at least one
       /// sensor entry. The flag bits are written first, then the clamped thresholds, the delays,
       /// and last the per-side trigger bits.
       /// </summary>
       private void SetAdvancedAlarms(ref ProductInfo DraveFenInfo)
       {
           if (this.IndicateActiveCheckAdv.Checked)
           { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.SHOW_ACTIVE; }
           else
           { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.SHOW_ACTIVE; }

           if (this.LeaveEnabledCheckAdv.Checked)
           { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ALERT_LATCHED; }
           else
           { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.ALERT_LATCHED; }

           if (this.ClearAlertCheckAdv.Checked)
           { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ALERT_CLEAR; }
           else
           { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.ALERT_CLEAR; }

           // The upper alert is clamped into [LowerRated + 1, UpperRated]. Both tests use the raw
           // control value, not the already clamped field, so when both apply the second
           // assignment wins. With a rated range of -40..85, an entry of 100 stores 85 and an
           // entry of -45 stores -39.
           DraveFenInfo.Sensors[0].UpperAlert = (double)this.HighAdvancedAlarm.Value;

           if ((double)this.HighAdvancedAlarm.Value > DraveFenInfo.Sensors[0].UpperRated)
               DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].UpperRated;

           if ((double)this.HighAdvancedAlarm.Value < DraveFenInfo.Sensors[0].LowerRated + 1.0)
               DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].LowerRated + 1.0;

           // The lower alert is clamped into [LowerRated, UpperRated - 1]. With a rated range of
           // -40..85, an entry of 90 stores 84 and an entry of -50 stores -40.
           DraveFenInfo.Sensors[0].LowerAlert = (double)this.LowAdvancedAlarm.Value;

           if ((double)this.LowAdvancedAlarm.Value > DraveFenInfo.Sensors[0].UpperRated - 1.0)
               DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].UpperRated - 1.0;

           if ((double)this.LowAdvancedAlarm.Value < DraveFenInfo.Sensors[0].LowerRated)
               DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].LowerRated;
           
           // One delay field serves both sides, so either side's checkbox enables it. The count is
           // stored as control value minus one, so 5 stores 4; with both boxes unchecked the field
           // is 0.
           if (this.ConsecutiveHighCheck.Checked || this.ConsecutiveLowCheck.Checked)
           { DraveFenInfo.Sensors[0].ConsecutiveAlertDelay = (ushort)(this.ConsecutiveCountAdv.Value - 1M); }
           else
           { DraveFenInfo.Sensors[0].ConsecutiveAlertDelay = 0; }

           if (this.AccumulativeHighCheck.Checked || this.AccumulativeLowCheck.Checked)
           { DraveFenInfo.Sensors[0].NonConsecutiveAlertDelay = (ushort)(this.AccumulativeCountAdv.Value - 1M); }
           else
           { DraveFenInfo.Sensors[0].NonConsecutiveAlertDelay = 0; }

           // When the low trigger is off, only LO_ALERT_TRIGGER is cleared. CONSEC_ALERT_LOWER and
           // ACCUM_ALERT_LOWER keep whatever they held before, and they follow their checkboxes
           // only while the trigger is on.
           if (!this.InstantAdvLowAlarm.Checked)
           {
               DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.LO_ALERT_TRIGGER;
           }
           else
           {
               DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.LO_ALERT_TRIGGER;

               if (this.ConsecutiveLowCheck.Checked)
               { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.CONSEC_ALERT_LOWER; }
               else
               { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.CONSEC_ALERT_LOWER; }

               if (this.AccumulativeLowCheck.Checked)
               { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ACCUM_ALERT_LOWER; }
               else
               { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.ACCUM_ALERT_LOWER; }
           }

           // This mirrors the low-side block for the upper bits. Turning the high trigger off
           // leaves CONSEC_ALERT_UPPER and ACCUM_ALERT_UPPER unchanged.
           if (!this.InstantAdvHighAlarm.Checked)
           {
               DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.HI_ALERT_TRIGGER;
           }
           else
           {
               DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.HI_ALERT_TRIGGER;

               if (this.ConsecutiveHighCheck.Checked)
               { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.CONSEC_ALERT_UPPER; }
               else
               { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.CONSEC_ALERT_UPPER; }

               if (this.AccumulativeHighCheck.Checked)
               { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ACCUM_ALERT_UPPER; }
               else
               { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.ACCUM_ALERT_UPPER; }
           }
       }

    /// <summary>
    /// Writes the basic temperature tab into Sensors[0], using the same set/clear pattern and the
    /// same threshold clamping as the advanced tab. Unlike the advanced tab, it also drives
    /// SHOW_ALERT, and each delay has its own checkbox.
    /// </summary>
    private void SetBasicAlarms(ref ProductInfo DraveFenInfo)
    {
      if (this.IndicateActiveCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.SHOW_ACTIVE; }
      else
      { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.SHOW_ACTIVE; }

      if (this.AlarmIndicateCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.SHOW_ALERT; }
      else
      { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.SHOW_ALERT; }

      // Multi-sensor products and HAXO8 models get separate upper and lower trigger bits from two
      // checkboxes. Any other product sets or clears both trigger bits together, following the
      // single alarm-indicate checkbox.
      if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR) || DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR) || DraveFenInfo.DeviceModel == DEVICE_TYPE.HAXO8)
      {
        if (this.AlarmUpperAdvCheck.Checked)
        { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.HI_ALERT_TRIGGER; }
        else
        { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.HI_ALERT_TRIGGER; }

        if (this.AlarmLowerAdvCheck.Checked)
        { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.LO_ALERT_TRIGGER; }
        else
        { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS)~(int)SENSOR_FLAGS.LO_ALERT_TRIGGER; }
      }
      else if (this.AlarmIndicateCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.HI_ALERT_TRIGGER | SENSOR_FLAGS.LO_ALERT_TRIGGER; }
      else
      { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(SENSOR_FLAGS.HI_ALERT_TRIGGER | SENSOR_FLAGS.LO_ALERT_TRIGGER); }

      // Each delay is enabled by its own checkbox and stored as count minus one, for example 3
      // becomes 2. An unchecked box stores 0.
      if (this.ConsecutiveCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].ConsecutiveAlertDelay = (ushort) (this.ConsecutiveCountTemp.Value - 1M); }
      else
      { DraveFenInfo.Sensors[0].ConsecutiveAlertDelay = 0; }

      if (this.AccumulativeCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].NonConsecutiveAlertDelay = (ushort) (this.AccumulativeCountTemp.Value - 1M); }
      else
      { DraveFenInfo.Sensors[0].NonConsecutiveAlertDelay = 0; }

      if (this.LeaveEnabledCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ALERT_LATCHED; }
      else
      { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.ALERT_LATCHED; }

      if (this.ClearAlertCheckTemp.Checked)
      { DraveFenInfo.Sensors[0].SensorFlags |= SENSOR_FLAGS.ALERT_CLEAR; }
      else
      { DraveFenInfo.Sensors[0].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.ALERT_CLEAR; }

      // The upper alert gets the same clamp as the advanced tab, into [LowerRated + 1,
      // UpperRated], checked against the raw control value.
      DraveFenInfo.Sensors[0].UpperAlert = (double) this.HighTempAlarm.Value;

      if ((double) this.HighTempAlarm.Value > DraveFenInfo.Sensors[0].UpperRated)
        DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].UpperRated;

      if ((double) this.HighTempAlarm.Value < DraveFenInfo.Sensors[0].LowerRated + 1.0)
        DraveFenInfo.Sensors[0].UpperAlert = DraveFenInfo.Sensors[0].LowerRated + 1.0;

      DraveFenInfo.Sensors[0].LowerAlert = (double) this.LowTempAlarm.Value;

      if ((double) this.LowTempAlarm.Value > DraveFenInfo.Sensors[0].UpperRated - 1.0)
        DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].UpperRated - 1.0;

      // The early return skips only the final clamp to LowerRated, because nothing follows it. The
      // result matches the advanced tab's last check.
      if ((double) this.LowTempAlarm.Value >= DraveFenInfo.Sensors[0].LowerRated)
        return;
      DraveFenInfo.Sensors[0].LowerAlert = DraveFenInfo.Sensors[0].LowerRated;
    }

    /// <summary>
    /// Writes the humidity tab into the second sensor entry, Sensors[1], so the product must report
    /// at least two sensors.
    /// </summary>
    private void SetHumidityAlarms(ref ProductInfo DraveFenInfo)
    {
      if (this.IndicateActiveCheckHum.Checked)
      { DraveFenInfo.Sensors[1].SensorFlags |= SENSOR_FLAGS.SHOW_ACTIVE; }
      else
      { DraveFenInfo.Sensors[1].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.SHOW_ACTIVE; }

      if (this.AlarmUpperHumCheck.Checked)
      { DraveFenInfo.Sensors[1].SensorFlags |= SENSOR_FLAGS.HI_ALERT_TRIGGER; }
      else
      { DraveFenInfo.Sensors[1].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.HI_ALERT_TRIGGER; }

      if (this.AlarmLowerHumCheck.Checked)
      { DraveFenInfo.Sensors[1].SensorFlags |= SENSOR_FLAGS.LO_ALERT_TRIGGER; }
      else
      { DraveFenInfo.Sensors[1].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.LO_ALERT_TRIGGER; }

      if (this.ConsecutiveCheckHum.Checked)
      { DraveFenInfo.Sensors[1].ConsecutiveAlertDelay = (ushort) (this.ConsecutiveCountHum.Value - 1M); }
      else
      { DraveFenInfo.Sensors[1].ConsecutiveAlertDelay = 0; }

      if (this.AccumulativeCheckHum.Checked)
      { DraveFenInfo.Sensors[1].NonConsecutiveAlertDelay = (ushort) (this.AccumulativeCountHum.Value - 1M); }
      else
      { DraveFenInfo.Sensors[1].NonConsecutiveAlertDelay = 0; }

      if (this.LeaveEnabledCheckHum.Checked)
      { DraveFenInfo.Sensors[1].SensorFlags |= SENSOR_FLAGS.ALERT_LATCHED; }
      else
      { DraveFenInfo.Sensors[1].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.ALERT_LATCHED; }

      if (this.ClearAlertCheckHum.Checked)
      { DraveFenInfo.Sensors[1].SensorFlags |= SENSOR_FLAGS.ALERT_CLEAR; }
      else
      { DraveFenInfo.Sensors[1].SensorFlags &= (SENSOR_FLAGS) ~(int) SENSOR_FLAGS.ALERT_CLEAR; }

      // Both humidity thresholds are copied straight from the controls, with no clamping against
      // the rated range.
      DraveFenInfo.Sensors[1].UpperAlert = (double) this.HighHumAlarm.Value;
      DraveFenInfo.Sensors[1].LowerAlert = (double) this.LowHumAlarm.Value;
    }

    /// <summary>
    /// For an HT4000 device type the whole body is skipped and DraveFenInfo is left as it was. Any
    /// other type gets the dual alarms, the device-wide options and the probe settings, in that
    /// order.
    /// </summary>
    private void SetTridAlarms(ref ProductInfo DraveFenInfo, ref string WarningText)
    {
      if (DraveFenInfo.DeviceType != DEVICE_TYPE.HT4000)
      {
        this.SetDualAlarms(ref DraveFenInfo);

                // Set or clear beeper depending on whether the product supports it
                // and its checked state.
                if (DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) && this.TridBeeper.Checked)
        {
          // The beeper bit is applied to the first two AlertControl entries alike, so that array
          // needs at least two elements.
          DraveFenInfo.AlertControl[0] |= ALERT_CONTROL.ENABLE_BEEPER;
          DraveFenInfo.AlertControl[1] |= ALERT_CONTROL.ENABLE_BEEPER;
        }
        else
        {
          DraveFenInfo.AlertControl[0] &= ~ALERT_CONTROL.ENABLE_BEEPER;
          DraveFenInfo.AlertControl[1] &= ~ALERT_CONTROL.ENABLE_BEEPER;
          // A warning is added only when the beeper is requested but the product lacks one. The
          // separator goes in only if text already exists, so "" becomes "B" and "A" becomes "A,
          // B".
          if (!DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) && this.TridBeeper.Checked)
          {
            if (WarningText.Length > 0)
            {
              WarningText += ", ";
            }
            WarningText += Resources.Resources.BeeperWarnMT;
          }
        }

        // Set or clear QuickStart depending on whether the product supports it
        // and its checked state
        if (DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
        {
          // The QuickStart bit is written only when the beeper-installed flag is present.
          // Otherwise QUICKSTARTSTOP keeps its previous value, and no warning is added.
          if (this.TridQuickStart.Checked)
          { DraveFenInfo.DAControl |= DACONTROL_FLAGS.QUICKSTARTSTOP; }
          else
          { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.QUICKSTARTSTOP; }
        }

        // Index 1 sets Fahrenheit. Any other index clears it, including -1 when nothing is
        // selected.
        if (this.DisplayUnitSelect.SelectedIndex == 1)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.DISPLAY_FAHRENHEIT; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.DISPLAY_FAHRENHEIT; }

        if (this.TridClearCheck.Checked)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.MASTER_ALARM_CLEAR; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.MASTER_ALARM_CLEAR; }

        if (this.TridLatchCheck.Checked)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.MASTER_ALARM_LATCH; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.MASTER_ALARM_LATCH; }

        if (this.TridPowerSaveCheck.Checked)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.POWER_SAVE; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.POWER_SAVE; }

        // Because && binds tighter than ||, the sum-days bit is written unless three things all
        // hold: a profile is being applied, currentinfo (not DraveFenInfo) is one of the four
        // Ht4000 variants listed, and the product has extra features. In that one case the bit
        // keeps its prior value.
        if (!this.profile || this.currentinfo.DeviceType != DEVICE_TYPE.Ht4000CToF && this.currentinfo.DeviceType != DEVICE_TYPE.Ht4000FToC && this.currentinfo.DeviceType != DEVICE_TYPE.Ht4000Percent && this.currentinfo.DeviceType != DEVICE_TYPE.Ht4000PercentT || !DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
        {
          if (this.TridSummaryCheck.Checked)
          { DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS; }
          else
          { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS; }
        }

        if (this.TridStartCheck.Checked)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.ENABLE_RESTART; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.ENABLE_RESTART; }

        if (this.TridStopCheck.Checked)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.ENABLE_STOP; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.ENABLE_STOP; }

        if (this.TridMinMaxCheck.Checked)
        { DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.CAN_RESET_MINMAX; }
        else
        { DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.CAN_RESET_MINMAX; }

        // The pause count is spread over four bits worth 8, 4, 2 and 1, and the decimal value is
        // truncated to int. For 13: set 8 (5 left), set 4 (1 left), clear 2, set 1. For 20, all
        // four bits end up set.
        int num = (int) this.TridPausedCount.Value;
        if (num > 7)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_8LOG; num -= 8; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.PAUSE_8LOG; }

        if (num > 3)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_4LOG; num -= 4; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.PAUSE_4LOG; }

        if (num > 1)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_2LOG; num -= 2; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.PAUSE_2LOG; }
        if (num > 0)
        { DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_1LOG; }
        else
        { DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.PAUSE_1LOG; }

                // Probe settings are saved last, and only on the non-HT4000 path.
                SaveSmartProbeSettings(ref DraveFenInfo, ref WarningText);
      }
    }

    /// <summary>
    /// Edits bit 0 (value 1) and bit 7 (value 128) of ProbeStatus and leaves the other six bits
    /// alone. The first block sets the leave-unchanged state; the second block can then replace it
    /// with the radio choice.
    /// </summary>
    private void SaveSmartProbeSettings(ref ProductInfo DraveFenInfo, ref string WarningText)
    {
      if (ProbeLeaveUnchangedRadioButton.IsChecked || this.branding == 1 || !DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_SMART_PROBE))
      {
        // Masking with 254 clears bit 0, then bit 7 is set. When the product lacks smart-probe
        // support and Smart is chosen, this state stays and a warning is added. When Standard is
        // chosen, the later mask of 126 clears both bits anyway.
        DraveFenInfo.ProbeStatus &= 254;
        DraveFenInfo.ProbeStatus |= 128;
      }
      // A branding value of 1 ignores the probe radio buttons and keeps the state set just above.
      if (this.branding != 1)
      {
        if (SmartProbeRadioButton.IsChecked)
        {
          if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_SMART_PROBE))
          {
            // Bit 7 is cleared and bit 0 is set. This is reached only when the product reports
            // smart-probe support.
            DraveFenInfo.ProbeStatus &= 127;
            DraveFenInfo.ProbeStatus |= 1;
          }
          else
          {
            if (WarningText.Length > 0)
            {
              WarningText += ", ";
            }
            WarningText += Resources.Resources.SmartProbeWarnMT;
          }
        }
        else if (StandardProbeRadioButton.IsChecked)
        {
          // Masking with 126 clears bits 0 and 7 together.
          DraveFenInfo.ProbeStatus &= 126;
        }
      }
    }

    /// <summary>
    /// Follows one of two paths, depending on whether the product has extra features. If it does
    /// not and the page is hidden, nothing is written.
    /// </summary>
    private void SetAdditionalFeatures(ref ProductInfo DraveFenInfo, ref string WarningText)
    {
      if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.HAS_EXTRA_FEATURES))
      {
        // The picker's time is formatted in 24-hour form and parsed back to bytes, so 14:05 stores
        // hour 14 and minute 5.
        DraveFenInfo.DayAlarmHour = Convert.ToByte(this.InspectionTimePicker.Value.ToString("HH"));
        DraveFenInfo.DayAlarmMinute = Convert.ToByte(this.InspectionTimePicker.Value.ToString("mm"));

                // DayAlarmControl keeps bit 0 set only when inspection alarms are off; bits 1 to 7
                // are Monday to Sunday. With alarms on plus Monday and Friday it stores 2|32 = 34;
                // with alarms off and the same days it stores 35.
                byte num = 1;
                if (this.InspectionAlarmsCheck.Checked)
                    num = 0;
                if (this.MondayTrigger.Checked)
                    num |= 2;
                if (this.TuesdayTrigger.Checked)
                    num |= 4;
                if (this.WednesdayTrigger.Checked)
                    num |= 8;
                if (this.ThurdayTrigger.Checked)
                    num |= 16;
                if (this.FridayTrigger.Checked)
                    num |= 32;
                if (this.SaturdayTrigger.Checked)
                    num |= 64;
                if (this.SundayTrigger.Checked)
                    num |= 128;
                DraveFenInfo.DayAlarmControl = num;

                if (this.TextDisplayCheck.Checked)
          {
            // configTRED chooses which of the two sum-days bits to set. The other bit is left as
            // it was.
            if (this.configTRED)
              DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS_USB;
            else
              DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS;
            // The warning appears only while applying a profile to a type that cannot total sum
            // days with Show Days chosen. The sum-days bit is still set.
            if (this.applyProfile && !Functions.CanTotalSumDays(DraveFenInfo.DeviceType) && this.ShowDaysRadio.CheckState == CheckState.Checked)
            {
              if (WarningText.Length > 0)
              {
                WarningText += ", ";
              }
              WarningText += Resources.Resources.TotalSumDaysWarnMT;
            }
            // Freezer and fridge each write a fixed byte pair into the first two LCDCustomChars.
            // Any other choice writes 255 to both.
            if (this.ShowFreezerRadio.CheckState == CheckState.Checked)
            {
              DraveFenInfo.LCDCustomChars[0] = 113;
              DraveFenInfo.LCDCustomChars[1] = 80;
            }
            else if (this.ShowFridgeRadio.CheckState == CheckState.Checked)
            {
              DraveFenInfo.LCDCustomChars[0] = 113;
              DraveFenInfo.LCDCustomChars[1] = 94;
            }
            else
            {
              DraveFenInfo.LCDCustomChars[0] = byte.MaxValue;
              DraveFenInfo.LCDCustomChars[1] = byte.MaxValue;
            }
          }
          else
          {
                        // Clearing touches only the bit that configTRED selects, then both
                        // custom-character bytes are reset to 255.
                        if (this.configTRED)
                            DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS_USB;
            else
              DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS;
            DraveFenInfo.LCDCustomChars[0] = byte.MaxValue;
            DraveFenInfo.LCDCustomChars[1] = byte.MaxValue;
          }
        }
      else if (this.AdditionalFeaturesPage.Item.Visibility == ElementVisibility.Visible)
      {
        // Without extra features, both sum-days bits move together. The freezer, fridge and
        // inspection choices are not written at all; they only add warnings.
        if (this.TextDisplayCheck.Checked)
        {
          DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS_USB;
          DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS;
        }
        else
        {
          DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS_USB;
          DraveFenInfo.DAControl &= ~DACONTROL_FLAGS.SHOW_COUNT_SUMDAYS;
        }
        if (this.ShowFreezerRadio.CheckState == CheckState.Checked || this.ShowFridgeRadio.CheckState == CheckState.Checked)
        {
          if (WarningText.Length > 0)
          {
            WarningText += ", ";
          }
          WarningText = WarningText + Resources.Resources.CustomCharsWarnMT;
        }
        if (this.InspectionAlarmsCheck.Checked)
        {
          if (WarningText.Length > 0)
          {
            WarningText += ", ";
          }
          WarningText += Resources.Resources.InspectionAlarmWarnMT;
        }
      }
    }
}
