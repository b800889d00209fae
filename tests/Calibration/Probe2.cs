using System;
using System.Collections.Generic;
using System.IO;
using DraveFen.SDK.DraveFenIO;
using Xunit;
public class H18Probe2
{
    [Fact]
    public void Stats()
    {
        var o = "";
        try {
        var h = DraveFenIO.LT_OpenAccess();
        var p = new ProductInfo();
        var s = new ProductSensor { UpperLimit = 100, LowerLimit = -100, UpperRated = 100, LowerRated = -100, MeasurementUnits = SENSOR_SCALE.CELSIUS };
        p.Sensors.Add(s);
        p.Version = "1.0";
        var t = new DateTime(2024, 1, 1);
        foreach (var v in new[] { 20.0, 22, 24 })
        {
            var r = new SensorReading { TimeStamp = t };
            t = t.AddMinutes(10);
            r.Reading.Add(v); r.ReadingAttributes.Add(0);
            p.Readings.Add(r);
        }
        var e = DraveFenIO.LT_GenerateStatistics(h, ref p, false);
        o += e + "\n";
        foreach (var st in p.Sensors[0].Statistics)
            foreach (var f in typeof(Statistics).GetFields()) o += st.Type + " " + f.Name + "=" + f.GetValue(st) + "\n";
        e = DraveFenIO.LT_GenerateCustomStats(h, ref p, false, 1, 2);
        o += "custom " + e + "\n";
        foreach (var st in p.Sensors[0].Statistics)
            o += st.Type + " n=" + st.NumSamples + " avg=" + st.Average + " hi=" + st.Highest + " lo=" + st.Lowest + "\n";
        } catch (Exception ex) { o += ex; }
        File.WriteAllText("/tmp/h18/stats.txt", o);
    }
}
