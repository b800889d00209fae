/*
 * Converts a stored reading timestamp into the time shown to the user. The adjustment depends on
 * device family and type, the DST settings, the display-time-zone setting and whether a custom
 * offset is active, and each branch returns once its adjustment is applied.
 */
using System;

using System.ComponentModel.Design;
using Telerik.WinControls;
using Telerik.WinControls.Data;

using DraveFen;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        internal DateTime FormatReadingTime(DateTime Reading)
        {
            // Values equal to mintime or maxtime skip every adjustment and are returned as they
            // are.
            if (Reading == mintime)
            {
                return mintime;
            }
            if (Reading == maxtime)
            {
                return maxtime;
            }
            if (MainForm.IsThermistor(DraveFenInfo.ProductFamily, DraveFenInfo.DeviceType))
            {
                if (MainForm.IsContinuous(DraveFenInfo.DeviceType))
                {
                    // Continuous thermistor devices with either DST setting only move back one
                    // sample interval; no time-zone offset follows.
                    if (Properties.Settings.Default.bDST_Mode == true || Properties.Settings.Default.bDST_Intelligent == true)
                    {
                        Reading = Reading.Add(-DraveFenInfo.SampleInterval);
                        return Reading;
                    }
                }
            }
            if (!MainForm.CustomOffset)
            {
                if (MainForm.IsThermistor(DraveFenInfo.ProductFamily, DraveFenInfo.DeviceType))
                {
                    if (Properties.Settings.Default.bDST_Mode == true)
                    {
                        Reading = Reading.Add(-DraveFenInfo.SampleInterval);
                        return Reading;
                    }
                }
                // PDFInfo must be present because the DST adjustment minutes are read from it.
                if (DraveFenInfo.ProductFamily == PRODUCT_FAMILY.VIBRATION && DraveFenInfo.DeviceType != DEVICE_TYPES.THERMISTOR && DraveFenInfo.PDFInfo != null)
                {
                    if (Properties.Settings.Default.bDST_Intelligent == true || (MainForm.IsContinuous(DraveFenInfo.DeviceType) && Properties.Settings.Default.bDST_Mode == true))
                    {
                        Reading = Reading.Add(TimeSpan.FromMinutes(DraveFenInfo.TimeZone)).Subtract(TimeSpan.FromMinutes(DraveFenInfo.PDFInfo.dst_adjustment_minutes));
                        return Reading;
                    }
                }
                if (Properties.Settings.Default.DisplayTimeZone != DISPLAY_TIMEZONE.LT_LOGGER)
                {
                    // Example: with TimeZone 120 and no HIGHER_CHANNEL this adds 90 minutes, and
                    // the programming-PC case then subtracts 120, a net shift of minus 30 minutes.
                    Reading = Reading.Add(TimeSpan.FromMinutes(DraveFenInfo.TimeZone - (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.HIGHER_CHANNEL) ? 60 : 30)));
                }
                switch (Properties.Settings.Default.DisplayTimeZone)
                {
                    case DISPLAY_TIMEZONE.LT_PROGRAMMING_PC:
                        Reading = Reading.Subtract(TimeSpan.FromMinutes(DraveFenInfo.TimeZone));
                        break;
                    case DISPLAY_TIMEZONE.LT_LOGGER:
                        break;
                    case DISPLAY_TIMEZONE.LT_EXPORT_PC:
                        DateTime missionStart = DraveFenInfo.RecordStart;
                        // The offset is taken from RecordStart only, so every reading gets the
                        // same shift even across a DST change.
                        Reading = Reading.Subtract(missionStart - missionStart.ToLocalTime());
                        break;
                }
            }
            else
            {
                // Applies the same 30- or 60-minute correction, plus the selected zone's base
                // offset and 60 more minutes if RecordStart is in its daylight time; the display
                // setting is ignored.
                Reading = Reading.Add(TimeSpan.FromMinutes(DraveFenInfo.TimeZone - (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.HIGHER_CHANNEL) ? 60 : 30))).Add(MainForm.SelectedTimeZone.BaseUtcOffset + TimeSpan.FromMinutes(MainForm.SelectedTimeZone.IsDaylightSavingTime(DraveFenInfo.RecordStart) ? 60 : 0));
            }
            return Reading;
        }
    }
}
