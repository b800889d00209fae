using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>Statistics of one alert level within a Statistics entry. Times are in seconds.</summary>
    [Serializable]
    [ComVisible(true)]
    public class AlarmStats
    {
        public long TimeInAlert;
        public double DegreeMinutesAlert;
        public int ConsecutiveCount;
        public int NonConsecutiveCount;
        public int Occurances;
        public bool PreviousIsAlarm;
        public DateTime AlarmTriggered;
    }
}
