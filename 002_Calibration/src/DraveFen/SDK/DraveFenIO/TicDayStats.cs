using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// One day's extremes and attributes plus its per-alarm statistics.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial class TicDayStats
    {
        /// <summary>
        /// Specifies the Maximum daily temperature
        /// </summary>
	    private double daymaxtemperature;
	
	    /// <summary>
        /// Specifies the Minimum daily temperature
        /// </summary>
	    private double daymintemperature;

        /// <summary>
        /// Specifies the Daily Attributes
        /// </summary>
	    private READING_ATTRIBUTES attributes;

        /// <summary>
        /// Specifies the Alarm Statistics
        /// </summary>
	    public List<TicAlarmStats> AlarmStats;

        /// <summary>
        /// Creates a new instance of the TicDayStats class 
        /// </summary>
        public TicDayStats()
        {
            // Initialise to defaults
            daymaxtemperature = ConstantTable.GetDouble(93780);
            // The maximum and minimum are set independently, and nothing keeps max at or above
            // min.
            daymintemperature = ConstantTable.GetDouble(93788);
            attributes = (READING_ATTRIBUTES)ConstantTable.GetInt(93796);
            // The table value is only the initial capacity, so Count is 0. A negative value makes
            // the List constructor throw ArgumentOutOfRangeException.
            AlarmStats = new List<TicAlarmStats>(ConstantTable.GetInt(93800));
        }

        /// <summary>
        /// Maximum daily temperature
        /// </summary>
        public double DayMaxTemperature { get { return daymaxtemperature; } set { daymaxtemperature = value; } }

        /// <summary>
        /// Minimum daily temperature
        /// </summary>
        public double DayMinTemperature { get { return daymintemperature; } set { daymintemperature = value; } }

        /// <summary>
        /// Daily Attributes
        /// </summary>
        public READING_ATTRIBUTES Attributes { get { return attributes; } set { attributes = value; } }

    }
}
