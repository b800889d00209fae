using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO.PublicStructures
{
    /// <summary>A smart probe (or probe filter) as the logger reports it.</summary>
    [Serializable]
    [ComVisible(true)]
    public partial class SmartProbe
    {
        public PROBE_EVENT_TYPE ProbeEvent;
        public uint LogbufProbeConnected;
        public uint IndexProbeConnected;
        public uint SwapSummary;
        public byte Sensorid;
        public byte Productid;
        public string ModelName;
        public string Serialnumber;
        public byte PcbaYear;
        public byte PcbaWeek;
        public DateTime CalibratedOn;
        public byte Calinstallkey;
        public byte[] MacPrefix;
        public byte[] MacSuffix;
        public DateTime TimeProbeChanged;
    }
}
