using System;
using System.Globalization;
using System.Windows.Forms;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Xunit;
using Xunit.Abstractions;

public class H22Scratch
{
    readonly ITestOutputHelper o; public H22Scratch(ITestOutputHelper o) { this.o = o; }
    static ProductInfo Make(string v, DEVICE_TYPE t, EXTRA_FLAGS x)
    {
        ProductInfo p = new ProductInfo { Version = v, DeviceType = t, ExtraFlags = x, NumberOfStarts = 1, MaxReadings = 8000 };
        p.Sensors.Add(new ProductSensor { MeasurementUnits = SENSOR_SCALE.CELSIUS, LowerRated = -40, UpperRated = 85, LowerAlert = 2, UpperAlert = 8 });
        return p;
    }
    [Fact]
    public void Usric()
    {
        var f = new Form();
        var b = new AlarmTabsData(SENSOR_SCALE.CELSIUS, CultureInfo.InvariantCulture, false, false, false);
        f.Controls.Add(b);
        var u = Make("6.5", DEVICE_TYPE.USRIC, EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT);
        u.AlertThreshold[0] = 9; u.AlertControl[0] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.UPPER_ALARM; u.AlertThreshold[1] = 1; u.AlertControl[1] = ALERT_CONTROL.ENABLE_ALERT; u.AlertDelay[1] = 3; u.AlertControl[1] |= ALERT_CONTROL.ENABLE_DELAY;
        b.LoadAlarmSettings(u);
        foreach (var g in new[]{"USricUpperAlarmGroup","USricLowerAlarmGroup"}) foreach (Control c in b.Controls.Find(g, true)[0].Controls) { var a=(AlarmConfig)c; o.WriteLine(g+": "+a.AlertControl+" active "+a.Active + " thr "+a.AlertThreshold+" del "+a.AlertDelay); }
        var ub = Make("6.5", DEVICE_TYPE.USRIC, u.ExtraFlags); string w = "";
        b.ConfigUSRIC(ref ub, ref w);
        o.WriteLine("USRIC: " + string.Join(" | ", ub.AlertControl) + " thr " + string.Join(",", ub.AlertThreshold) + " del " + string.Join(",", ub.AlertDelay) + " warn '" + w + "'");
    }
    [Fact]
    public void Sric()
    {
        var f = new Form();
        var b = new AlarmTabsData(SENSOR_SCALE.CELSIUS, CultureInfo.InvariantCulture, false, false, false);
        f.Controls.Add(b);
        var u = Make("3.1", DEVICE_TYPE.SRIC4, EXTRA_FLAGS.NONE);
        u.Sensors[0].SensorFlags = SENSOR_FLAGS.HI_ALERT_TRIGGER | SENSOR_FLAGS.SHOW_ACTIVE; u.Sensors[0].MaxConsecAlertDelay = 20; u.Sensors[0].MaxNonConsecAlertDelay = 20; u.Sensors[0].ConsecutiveAlertDelay = 4;
        b.LoadAlarmSettings(u);
        var ub = Make("3.1", DEVICE_TYPE.SRIC4, u.ExtraFlags);
        b.ConfigSRIC(ref ub);
        var s = ub.Sensors[0];
        o.WriteLine("SRIC: " + s.SensorFlags + " lo " + s.LowerAlert + " hi " + s.UpperAlert + " consec " + s.ConsecutiveAlertDelay + " nonc " + s.NonConsecutiveAlertDelay);
    }
}
