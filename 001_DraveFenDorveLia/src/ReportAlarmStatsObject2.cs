/*
 * Holds one row of alarm statistics as six text fields: setting, delay, time, triggered,
 * AlarmDegMin and status.
 */
namespace DraveFen.DorveLia {
    public class ReportAlarmStatsObject2 {
        /// <summary>
        /// Every field starts as an empty string, so a row that is only partly filled shows blanks
        /// instead of null values.
        /// </summary>
        public ReportAlarmStatsObject2() {
            AlarmSetting = "";
            AlarmDelay = "";
            AlarmTime = "";
            AlarmTriggered = "";
            AlarmDegMin = "";
            AlarmStatus = "";
        }

        // Properties
        public string AlarmSetting {
            get;
            set;
        }

        public string AlarmDelay {
            get;
            set;
        }

        public string AlarmTime {
            get;
            set;
        }

        public string AlarmTriggered {
            get;
            set;
        }

        public string AlarmDegMin {
            get;
            set;
        }

        public string AlarmStatus {
            get;
            set;
        }
    }
}
