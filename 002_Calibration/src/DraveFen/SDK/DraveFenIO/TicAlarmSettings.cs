using System;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// One alarm's threshold, delay and control flag. Defaults are read from the table at keys
    /// 93756 (double, 8 wide) then 93764 and 93768.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class TicAlarmSettings
    {
        /// <summary>
        /// Specifies the Alarm Threshold
        /// </summary>
	    private double alarmthreshhold;

        /// <summary>
        /// Specifies the Alarm Delay
        /// </summary>
	    private ushort alarmdelaycount;

        /// <summary>
        /// Specifies the Alarm Control Flag
        /// </summary>
	    private ALARM_CONTROL_FLAG alarmcontrolflag;

        /// <summary>
        /// Creates a new instance of the TicAlarmSettings class 
        /// </summary>
        public TicAlarmSettings()
        {
            // Initialise to defaults
            alarmthreshhold = ConstantTable.GetDouble(93756);
            // The cast keeps only the low 16 bits of the table value.
            alarmdelaycount = (ushort)ConstantTable.GetInt(93764);
            alarmcontrolflag = (ALARM_CONTROL_FLAG)ConstantTable.GetInt(93768);
        }
	
	/// <summary>
        /// Alarm Threshold
        /// </summary>
        public double AlarmThreshHold { get { return alarmthreshhold; } set { alarmthreshhold = value; } }

        /// <summary>
        /// Alarm Delay
        /// </summary>
        public ushort AlarmDelayCount { get { return alarmdelaycount; } set { alarmdelaycount = value; } }

        /// <summary>
        /// Alarm Control Flag
        /// </summary>
        public ALARM_CONTROL_FLAG AlarmControlFlag { get { return alarmcontrolflag; } set { alarmcontrolflag = value; } }
    }
}
