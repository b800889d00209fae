using System;
using System.Runtime.InteropServices;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Per-alarm counters for one day. Both are ushort and wrap past 65535 when narrowed from the
    /// table.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class TicAlarmStats
    {
        /// <summary>
        /// Specifies the Alarm Readings Count
        /// </summary>
	    private ushort alarmreadingscount;

        /// <summary>
        /// Specifies the Triggered Alarm Time
        /// </summary>
	    private ushort alarmtriggeredtime;

        /// <summary>
        /// Creates a new instance of the TicAlarmStats class 
        /// </summary>
        public TicAlarmStats()
        {
            // Initialise to defaults
            alarmreadingscount = (ushort)ConstantTable.GetInt(93772);
            alarmtriggeredtime = (ushort)ConstantTable.GetInt(93776);
        }

        /// <summary>
        /// Alarm Readings Count
        /// </summary>
        public ushort AlarmReadingsCount { get { return alarmreadingscount; } set { alarmreadingscount = value; } }

        /// <summary>
        /// Triggered Alarm Time
        /// </summary>
        public ushort AlarmTriggeredTime { get { return alarmtriggeredtime; } set { alarmtriggeredtime = value; } }
    }
}
