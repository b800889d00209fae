/*
 * Describes one alarm for a report by its name, a result string and an image of its state; both
 * constructors start the state at the alarm_unknown resource image and the result at an empty
 * string.
 */
namespace DraveFen.DorveLia {
    using System.Drawing;

    public class ReportAlarmObject {
        public ReportAlarmObject() {
            AlarmName = "";
            AlarmState = Properties.Resources.alarm_unknown;
            AlarmResult = "";
        }

        /// <summary>
        /// Uses the same defaults as the parameterless constructor but takes the alarm name from
        /// the caller.
        /// </summary>
        public ReportAlarmObject(string Name) {
            AlarmName = Name;
            AlarmState = Properties.Resources.alarm_unknown;
            AlarmResult = "";
        }

        // Properties
        public string AlarmName {
            get;
            set;
        }

        public Image AlarmState {
            get;
            set;
        }

        public string AlarmResult {
            get;
            set;
        }
    }
}
