/*
 * Builds the rows of the high-alarm statistics section of a report as label/data pairs, with every
 * string taken from Session language lookups and passed through ChartManager.CleanCaption.
 * HighAlarmData picks the matching Statistics entry from the first sensor, and the same index from
 * a second sensor if one exists, then fills in a blank Statistics object for any sensor with no
 * match. It then adds rows in a fixed order: when the alarm was last exceeded, time above the
 * threshold, event count and degree-minutes. Firmware between the two DraveFen105 limits adds a
 * second alarm block; USB_HCIAQ and USB_CO2_30 devices get their own wording.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraveFen.SDK.DraveFenIO;
using System.ComponentModel;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// Maps the scale to a localized unit string; any scale that is not Celsius, humidity or
        /// Fahrenheit falls through to millivolts.
        /// </summary>
        internal string GetScaleSymbol(DraveFen.SDK.DraveFenIO.SENSOR_SCALE Scale)
        {
            if (Scale == DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS)
                return Session.GetLanguageString(LanguageID.IDS_DEGREE_CELSIUS);
            if (Scale == DraveFen.SDK.DraveFenIO.SENSOR_SCALE.HUMIDITY)
                return Session.GetLanguageString(LanguageID.IDS_PERCENT_RH);
            if (Scale == DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                return Session.GetLanguageString(LanguageID.IDS_DEGREE_FAHRENHEIT);

            return Session.GetLanguageString(LanguageID.IDS_MILLIVOLT);
        }

		/// <summary>
		/// Select methods for data binding; each forwards a fixed alarm number to HighAlarmData.
		/// </summary>
		[DataObjectMethod(DataObjectMethodType.Select)]
		public List<ReportAlarmStatsObject> HighAlarm1Data()
		{
			return HighAlarmData(1);
		}

		[DataObjectMethod(DataObjectMethodType.Select)]
		public List<ReportAlarmStatsObject> HighAlarm2Data()
		{
			return HighAlarmData(2);
		}

        [DataObjectMethod(DataObjectMethodType.Select)]
        public List<ReportAlarmStatsObject> HighAlarmData()
        {
            // Slot 0 holds the first sensor's entry and slot 1 the second sensor's entry for the
            // same statistics type.
            Statistics[] stats = new Statistics[3] { null, null, null };

            // The second sensor is read at the same index i as the first, so its Statistics list
            // is expected to follow the same type order.
            for (int i = 0; i < DraveFenInfo.Sensors[0].Statistics.Count; i++)
            {
                if (DraveFenInfo.Sensors[0].Statistics[i].Type == StatsType)
                {
					stats[0] = DraveFenInfo.Sensors[0].Statistics[i];

                    if (DraveFenInfo.Sensors.Count > 1)
                    {
                        stats[1] = DraveFenInfo.Sensors[1].Statistics[i];
                    }
                }

                if (DraveFenInfo.Sensors[0].Statistics[i].Type == STATISTICS_TYPE.THC_SENSOR_TYPE)
                {
                    stats[2] = DraveFenInfo.Sensors[0].Statistics[i];

                    if (DraveFenInfo.Sensors.Count > 1)
                    {
                        stats[2] = DraveFenInfo.Sensors[1].Statistics[i];
                    }
                }
            }

            // Blank Statistics objects let the row code below read fields without null checks when
            // no entry of StatsType was found.
            if (stats[0] == null)
            {
                stats[0] = new Statistics();
            }

            if (stats[1] == null)
            {
                stats[1] = new Statistics();
            }

			// The unit symbol is worked out once and then placed inside several captions, such as
			// the degree-minutes label.
			string Degree = ChartManager.CleanCaption(GetScaleSymbol(DocumentScale));
			
			List<ReportAlarmStatsObject> data = new List<ReportAlarmStatsObject>(); ReportAlarmStatsObject basic;

            ReportAlarmStatsObject heading = new ReportAlarmStatsObject();

            // Firmware strictly between the old and new limits has two high alarms, so the heading
            // names alarm 1 and a second block is added later.
            if ((firmware > DraveFen105.LT105OLDFIRMWARE) && (firmware < DraveFen105.LT105NEWFIRMWARE))
            {
                heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_1_STATISTICS) + Degree + Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_CAPTION));
            }
            else
            {
                heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_STATISTICS) + Degree + Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_CAPTION));
            }

            // DateTime.MinValue marks an alarm that was never triggered.
            if (stats[0].HighAlarmTriggered == DateTime.MinValue)
            {
                heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
            }
            else
            {
                // On USB_CO2_30 the row shows a day count instead of a timestamp: NumberDayStats
                // of 0 or 1 reads as never exceeded, and 4 gives "3" in the IDS_CO2_INIT_DURATION
                // format.
                if (DraveFenInfo.ProductType == USB_PRODUCT.USB_CO2_30)
                {
                    if (Days.NumberDayStats == 0 || Days.NumberDayStats == 1)
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
                    }
                    else
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + string.Format(Session.GetLanguageString(LanguageID.IDS_CO2_INIT_DURATION), (Days.NumberDayStats - 1).ToString()));
                    }
                }
                else
                {
                    heading.AlarmInfoData = ChartManager.CleanCaption(tab + string.Format(Session.GetLanguageString(LanguageID.IDS_THRESH_LAST_exc), Utility.FormatDateTime(FormatReadingTime(stats[0].HighAlarmTriggered))));
                }
            }

            data.Add(heading);

            // The heading variable is reused; each row gets a new object before it is added, so
            // rows already in the list are not changed.
            heading = new ReportAlarmStatsObject();
            heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_DESCRIPTION));

            // For USB_HCIAQ the duration comes from the per-day air-quality alarm reading counts
            // rather than AboveAlert, and the event-count and degree-minute rows are left out.
            if (DraveFenInfo.ProductType == USB_PRODUCT.USB_HCIAQ)
            {
                long total = 0;

                for (int i = 0; i < Days.DayStats.Count; i++)
                {
                    total += DraveFenUtility.ConvertLtTimeSpanToMins(Days.DayStats[i].AlarmStats[(int)STD_INTERVALS.STD_INTERVALS_HA1_AIRQ].AlarmReadingsCount);
                }

                if (total == 0)
                {
                    heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
                }
                else
                {
                    // The summed value is multiplied by UnitInterval and divided by 60000 before
                    // formatting, so a total of 30 with a UnitInterval of 120000 gives 60. The
                    // cast to long keeps the product in 64-bit arithmetic.
                    heading.AlarmInfoData = ChartManager.CleanCaption(tab + DraveFenUtility.ConvertMinsToString((total * (long)Days.UnitInterval) / 60000));
                }

                data.Add(heading);
            }
            else
            {
                // A zero AboveAlert span is shown as never exceeded instead of as a zero duration.
                if (stats[0].AboveAlert == 0)
                {
                    heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
                }
                else
                {
                    heading.AlarmInfoData = ChartManager.CleanCaption(tab + DraveFenUtility.ConvertMinsToString(DraveFenUtility.ConvertLtTimeSpanToMins(stats[0].AboveAlert)));
                }

                data.Add(heading);

                basic = new ReportAlarmStatsObject();
                basic.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_NUMBER_OF_EVENTS));
				// The count is formatted with an empty format string, which gives the default
				// number text.
				basic.AlarmInfoData = ChartManager.CleanCaption(tab + stats[0].HighAlarmEventsCount.ToString(""));
                data.Add(basic);

                heading = new ReportAlarmStatsObject();
                heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_TOTAL_DEGREE_MINUTES) + Degree + ":");
                // Degree-minutes above the threshold use the localized format string
                // IDS_2DP_FORMAT.
                heading.AlarmInfoData = ChartManager.CleanCaption(tab + stats[0].DegreeMinutesAbove.ToString(Session.GetLanguageString(LanguageID.IDS_2DP_FORMAT)));
                data.Add(heading);


                // The second alarm block uses the same firmware range test as the first heading,
                // so the "alarm 1" label and this block always appear together.
                if ((firmware > DraveFen105.LT105OLDFIRMWARE) && (firmware < DraveFen105.LT105NEWFIRMWARE))
                {
                    heading = new ReportAlarmStatsObject();
                    heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_2_STATISTICS) + Degree + Session.GetLanguageString(LanguageID.IDS_HIGH_ALARM_CAPTION));

                    // stats[1] is the blank placeholder when there is one sensor, so its MinValue
                    // trigger time and zero AboveAlert show as never exceeded.
                    if (stats[1].HighAlarmTriggered == DateTime.MinValue)
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
                    }
                    else
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + string.Format(Session.GetLanguageString(LanguageID.IDS_THRESH_LAST_exc), Utility.FormatDateTime(FormatReadingTime(stats[1].HighAlarmTriggered))));
                    }
                    data.Add(heading);

                    heading = new ReportAlarmStatsObject();
                    heading.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_DESCRIPTION));

                    if (stats[1].AboveAlert == 0)
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + Session.GetLanguageString(LanguageID.IDS_THRESHOLD_NEVER_EXCEEDED));
                    }
                    else
                    {
                        heading.AlarmInfoData = ChartManager.CleanCaption(tab + DraveFenUtility.ConvertMinsToString(DraveFenUtility.ConvertLtTimeSpanToMins(stats[1].AboveAlert)));
                    }
                    data.Add(heading);

                    basic = new ReportAlarmStatsObject();
                    basic.AlarmInfoLabel = ChartManager.CleanCaption(Session.GetLanguageString(LanguageID.IDS_NUMBER_OF_EVENTS));
                    basic.AlarmInfoData = ChartManager.CleanCaption(tab + stats[1].HighAlarmEventsCount.ToString(""));
                    data.Add(basic);
                }

            }

            // The list order is the display order of the report rows.
            return data;
        }
    }
}
