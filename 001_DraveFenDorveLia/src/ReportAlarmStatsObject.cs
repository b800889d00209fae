/*
 * Holds one label and data pair for alarm statistics; both strings start empty rather than null.
 */
namespace DraveFen.DorveLia {
    public class ReportAlarmStatsObject
    {
        public ReportAlarmStatsObject() {
            AlarmInfoLabel = "";
            AlarmInfoData = "";
        }

        // Properties
        public string AlarmInfoLabel
        {
            get;
            set;
        }

        public string AlarmInfoData
        {
            get;
            set;
        }
    }
}
