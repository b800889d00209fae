using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Statistics of one sensor over one selection of readings, filled by SensorStatistics.
    /// Time counters are in seconds.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public partial class Statistics
    {
        public STATISTICS_TYPE Type;
        public SENSOR_SCALE Scale;
        public SENSOR_SCALE UserScale;
        public uint Interval;
        public int StartIndex;
        public int EndIndex;
        public int NumSamples;
        public double RangeMin;
        public double RangeMax;
        public double AlertMin;
        public double AlertMax;
        public double Highest;
        public DateTime HighestDateTime;
        public double Lowest;
        public DateTime LowestDateTime;
        public double Average;
        public double MKT;
        public double StandDevSampleBased;
        public double StandDevPopulationBased;
        public double AvgDewDiff;
        public double MinDewDiff;
        public DateTime MinDewDateTime;
        public double MaxDewDiff;
        public DateTime MaxDewDateTime;
        public double DegreeMinutesAbove;
        public double DegreeMinutesBelow;
        public long ElapsedTime;
        public long WithinSpecs;
        public long AboveAlert;
        public long BelowAlert;
        public long InvalidTimeSpan;
        public long PausedTimeSpan;
        public long NotValidatedTimeSpan;
        public int HighConsecutive;
        public int HighNonConsecutive;
        public int HighConsecutiveCount;
        public int HighNonConsecutiveCount;
        public int LowConsecutive;
        public int LowNonConsecutive;
        public int LowConsecutiveCount;
        public int LowNonConsecutiveCount;
        public int HighAlarmEventsCount;
        public int LowAlarmEventsCount;
        public DateTime HighAlarmTriggered;
        public DateTime LowAlarmTriggered;
        public bool PrevAbove;
        public bool PrevBelow;
        public List<AlarmStats> AlarmStatistics = new List<AlarmStats>();
    }
}
