using System;
using System.Globalization;
using System.Windows.Forms;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Xunit;

public class CustomControlsTests
{
    static T Find<T>(Control owner, string name) where T : Control => (T)owner.Controls.Find(name, true)[0];

    // Shows the dialog modally and plays the user from its Shown event.
    static DialogResult Answer(Form dialog, Action user)
    {
        Exception fault = null;
        dialog.Shown += (s, e) => { try { user(); } catch (Exception x) { fault = x; dialog.Close(); } };
        DialogResult result = dialog.ShowDialog();
        if (fault != null) throw fault;
        return result;
    }

    [Fact]
    public void CSVOptions_ShowsTheStoredFlags_AndYesStoresTheBoxesSet()
    {
        ProductInfo info = new ProductInfo();
        info.PDFInfo.CSVOptions = 0x34; // 12-hour time, summary, probe serial
        CSVOptions dialog = new CSVOptions(ref info, null);
        bool probeShown = false;
        Assert.Equal(DialogResult.Yes, Answer(dialog, () =>
        {
            probeShown = Find<CheckBox>(dialog, "ShowProbeSerialCheck").Checked && Find<RadioButton>(dialog, "TimeFormat12Hour").Checked;
            Find<CheckBox>(dialog, "ShowSummaryCheck").Checked = false; // also clears probe serial
            Find<RadioButton>(dialog, "DateFormatMonth").Checked = true;
            Find<CheckBox>(dialog, "IndexColumnCheck").Checked = true;
            Find<Button>(dialog, "DecisionYes").PerformClick();
        }));
        Assert.True(probeShown);
        Assert.Equal(2 | 4 | 8, info.PDFInfo.CSVOptions);
    }

    [Fact]
    public void DecisionBox_ReturnsTheAnswerChosen_CancelApartFromNo()
    {
        DecisionBox box = new DecisionBox("Stop the logger?", "Question", RadMessageIcon.Question, 0, 0, true);
        Assert.Equal(DialogResult.Cancel, Answer(box, () => Find<Button>(box, "CancelActionButton").PerformClick()));
        box = new DecisionBox("Done", "Info", RadMessageIcon.Info, 0, 0, false, true);
        Assert.Equal(DialogResult.Yes, Answer(box, () => { Assert.False(Find<Button>(box, "DecisionNo").Visible); Find<Button>(box, "DecisionYes").PerformClick(); }));
    }

    [Fact]
    public void AlarmTabsData_LoadsTridAlarms_AndConfigTRIDWritesThemBack()
    {
        ProductInfo Make()
        {
            ProductInfo p = new ProductInfo { Version = "5.2", DeviceType = DEVICE_TYPE.TRID, NumberOfStarts = 1 };
            p.Sensors.Add(new ProductSensor { MeasurementUnits = SENSOR_SCALE.CELSIUS, LowerRated = -40, UpperRated = 85 });
            return p;
        }
        ProductInfo info = Make();
        info.AlertThreshold[0] = 8; info.AlertThreshold[1] = 2; info.AlertDelay[0] = 4;
        info.AlertControl[0] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.UPPER_ALARM | ALERT_CONTROL.ENABLE_DELAY;
        info.AlertControl[1] = ALERT_CONTROL.ENABLE_ALERT;
        using (Form form = new Form())
        {
            AlarmTabsData tabs = new AlarmTabsData(SENSOR_SCALE.CELSIUS, CultureInfo.InvariantCulture, false, false, false);
            form.Controls.Add(tabs);
            tabs.LoadAlarmSettings(info);
            Find<CheckBox>(tabs, "TridLowAlarmCheck").Checked = false;
            ProductInfo back = Make();
            string warning = "";
            tabs.ConfigTRID(ref back, ref warning);
            Assert.Equal(new[] { 8.0, 2.0 }, new[] { back.AlertThreshold[0], back.AlertThreshold[1] });
            Assert.Equal(info.AlertControl[0], back.AlertControl[0]);
            Assert.False(back.AlertControl[1].HasFlag(ALERT_CONTROL.ENABLE_ALERT));
            Assert.Equal(4, back.AlertDelay[0]);
            Assert.Equal("", warning);
        }
    }
}
