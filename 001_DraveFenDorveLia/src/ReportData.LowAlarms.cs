/*
 * Builds the rows of the low-alarm summary table in a report, each row a label and a tab-prefixed
 * value. It first picks one statistics entry from sensor 0 and, when there is a second sensor, the
 * entry at the same position in sensor 1's list. Any slot left unfilled gets an empty Statistics
 * object. It then reads class state such as the device type, firmware, Days, tab and DocumentScale
 * to decide which rows to add and how to format them. ISO_RH devices take their values from Days
 * rather than from the picked statistics.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using Telerik.WinControls.UI;
using Telerik.Reporting;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        #region alarm summary stats

        /// <summary>
        /// The Select attribute marks this method as the one that supplies rows when the class is
        /// bound as a data object; rows come back in the order they are added.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<ReportAlarmStatsObject> LowAlarmData()
        {
            // Slot 0 holds sensor 0's chosen entry and slot 1 holds sensor 1's entry at the same
            // index, so the two are paired by list position.
            DraveFen.SDK.DraveFenIO.Statistics[] stats = new DraveFen.SDK.DraveFenIO.Statistics[2];
            // find the stats
            for (int i = 0; i < DraveFenInfo.Sensors[0].Statistics.Count(); i++)
            {
                // A later matching entry overwrites an earlier one, so the last match in the list
                // wins; a second sensor's entry at the same index goes to stats[1].
                if (DraveFenInfo.Sensors[0].Statistics[i].Type == StatsType)
                {
                    stats[0] = DraveFenInfo.Sensors[0].Statistics[i];
                    if (DraveFenInfo.Sensors.Count() > 1)
                    {
                        stats[1] = DraveFenInfo.Sensors[1].Statistics[i];
                    }
                }
                // ISOTAG has these
                if (DraveFenInfo.Sensors[0].Statistics[i].Type == DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.ISOTAG_TEMP_DEGREE_MINUTES_VERIFIED || DraveFenInfo.Sensors[0].Statistics[i].Type == DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.VERIFIED_CO2_TEMP)
                {
                    // These two verified types match whatever StatsType is, so in a mixed list the
                    // entry that comes last wins.
                    stats[0] = DraveFenInfo.Sensors[0].Statistics[i];
                    if (DraveFenInfo.Sensors.Count() > 1)
                    {
                        stats[1] = DraveFenInfo.Sensors[1].Statistics[i];
                    }
                }
            }
            // init empty if null
            if (stats[0] == null)
            {
                // Filling the slots here means every later field read works on an object rather
                // than on null.
                stats[0] = new DraveFen.SDK.DraveFenIO.Statistics();
            }
            if (stats[1] == null)
            {
                stats[1] = new DraveFen.SDK.DraveFenIO.Statistics();
            }

            // Spaces are removed from each part before the two are joined with a single space, so
            // "dd MM yyyy" and "HH mm" become "ddMMyyyy HHmm".
            string dateTimeFormat = InternalConstants.ChartOptions.DateFormat.Replace(" ", string.Empty) + " " + InternalConstants.ChartOptions.TimeFormat.Replace(" ", string.Empty);

            List<ReportAlarmStatsObject> collection = new List<ReportAlarmStatsObject>();
            ReportAlarmStatsObject temprpt = new ReportAlarmStatsObject();
            // Firmware values from 125 to 32767 get the longer label here and, further down, the
            // extra second-sensor rows.
            if (firmware > 124 && firmware < 32768)
            {
                temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDSnsrLowAlarmTriggeredFormatVRT") + " " + InternalConstants.ResM.GetString("TDSnsrBelowAlarmLimitGrp") + ":";
            }
            else
            {
                temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDSnsrBelowAlarmLimitGrp") + ":" + tab;
            }

            // DateTime.MinValue means the low alarm never triggered. ISO_RH devices skip this
            // check and use Days instead.
            if (stats[0].LowAlarmTriggered == DateTime.MinValue && DraveFenInfo.DeviceType != USB_TYPE.ISO_RH)
            {
                temprpt.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
            }
            else if (DraveFenInfo.DeviceType == USB_TYPE.ISO_RH)
            {
                // Both 0x00 and 0x80 count as no alarm. Any other value is taken as minutes, so 90
                // shows as one hour thirty minutes.
                if (Days.AlarmStats == 0x00 || Days.AlarmStats == 0x80)
                {
                    temprpt.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
                }
                else
                {
                    temprpt.AlarmInfoData = tab + Parsing.FormatTimeSpan(TimeSpan.FromMinutes(Days.AlarmStats), true);
                }

            }
            else
            {
                // The trigger time goes through FormatReadingTime first and is then printed with
                // the space-trimmed date and time format.
                temprpt.AlarmInfoData = tab + FormatReadingTime(stats[0].LowAlarmTriggered).ToString(dateTimeFormat);
            }
            collection.Add(temprpt);

            // The second row holds the time spent below the limit.
            ReportAlarmStatsObject tempts = new ReportAlarmStatsObject();
            tempts.AlarmInfoLabel = string.Format(@"{0}:", InternalConstants.ResM.GetString("EDRTabAlarmStat"));

            if (DraveFenInfo.DeviceType == USB_TYPE.ISO_RH)
            {
                int count = 0;
                // The loop steps by two, so only entries 0, 2, 4 and so on are read, and only the
                // low four bits of each count are kept. Counts of 0x23 and 0x05 at indices 0 and 2
                // add up to 3 + 5 = 8.
                for (int i = 0; i < Days.DayStats.Count(); i += 2)
                {
                    count += (0x0F & Days.DayStats[i].AlarmStats[0].AlarmReadingsCount);
                }
                if (count == 0)
                {
                    tempts.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
                }
                else
                {
                    // Dividing LogInterval by 60.0 gives minutes per reading. Eight readings at a
                    // LogInterval of 300 come to 8 × 5 = 40 minutes.
                    tempts.AlarmInfoData = tab + Parsing.FormatTimeSpan(TimeSpan.FromMinutes(count * (DraveFenInfo.LogInterval / 60.0)), true);
                }

                // On the ISO_RH path the list stops after these two rows.
                collection.Add(tempts);
            }
            else
            {
                #region alarm value below
                // A zero BelowAlert shows "none". Otherwise the value is read as seconds.
                if (stats[0].BelowAlert == 0)
                {
                    tempts.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
                }
                else
                {
                    tempts.AlarmInfoData = tab + Parsing.FormatTimeSpan(TimeSpan.FromSeconds(stats[0].BelowAlert), true);
                }

                collection.Add(tempts);

                temprpt = new ReportAlarmStatsObject();
                temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDLowAlarmNum");
                // The value is the raw number of low-alarm events for the first sensor.
                temprpt.AlarmInfoData = tab + stats[0].LowAlarmEventsCount.ToString();
                collection.Add(temprpt);

                temprpt = new ReportAlarmStatsObject();
                // The label's {0} placeholder is replaced by the symbol for the report's scale,
                // and the value is shown with one decimal place.
                temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDLowAlarmInDegreeMin").Replace("{0}", GetScaleSymbol(DocumentScale));
                temprpt.AlarmInfoData = tab + stats[0].DegreeMinutesBelow.ToString("0.0");
                collection.Add(temprpt);

                // These rows repeat the trigger time, time below and event count using slot 1,
                // which is the empty object when there is only one sensor.
                if (firmware > 124 && firmware < 32768)
                {
                    temprpt = new ReportAlarmStatsObject();
                    temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDTotalAlarmEventsCount") + " " + InternalConstants.ResM.GetString("TDSnsrBelowAlarmLimitGrp") + ":";
                    if (stats[1].LowAlarmTriggered == DateTime.MinValue)
                    {
                        temprpt.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
                    }
                    else
                    {
                        temprpt.AlarmInfoData = tab + FormatReadingTime(stats[1].LowAlarmTriggered).ToString(dateTimeFormat);
                    }
                    collection.Add(temprpt);

                    temprpt = new ReportAlarmStatsObject();
                    temprpt.AlarmInfoLabel = string.Format(@"{0}:", InternalConstants.ResM.GetString("EDRTabAlarmStat"));
                    if (stats[1].BelowAlert == 0)
                    {
                        temprpt.AlarmInfoData = tab + InternalConstants.ResM.GetString("TDSnsrLowAlarmNoneFormat");
                    }
                    else
                    {
                        temprpt.AlarmInfoData = tab + Parsing.FormatTimeSpan(TimeSpan.FromSeconds(stats[1].BelowAlert), true);
                    }
                    collection.Add(temprpt);

                    temprpt = new ReportAlarmStatsObject();
                    temprpt.AlarmInfoLabel = InternalConstants.ResM.GetString("TDLowAlarmNum");
                    temprpt.AlarmInfoData = tab + stats[1].LowAlarmEventsCount.ToString();
                    collection.Add(temprpt);
                }

            #endregion
            }
            // The list holds two rows for ISO_RH devices, and four rows for other devices, or
            // seven when the firmware is in the extended range.
            return collection;
        }
        #endregion
    }
}
