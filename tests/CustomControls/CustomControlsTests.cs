using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Xunit;

// Under Mono every WindowsFormsSynchronizationContext posts through one control, made by the first thread
// that builds any control: that must be the program's UI thread (ProgramRun), or its awaits never resume.
// These windows are built and shown on that thread too: two threads talking to X crash Mono's X11 driver.
[Collection("Program")]
public class CustomControlsTests
{
    readonly Form ui;

    public CustomControlsTests(ProgramRun run) { ui = run.Main; }

    void OnUi(Action test) => ui.Invoke(test);

    static T Find<T>(Control owner, string name) where T : Control => (T)owner.Controls.Find(name, true)[0];

    // Shows the dialog modally and plays the user from its Shown event.
    static DialogResult Answer(Form dialog, Action user)
    {
        Exception fault = null;
        dialog.Shown += (s, e) =>
        {
            try { user(); } catch (Exception x) { fault = x; }
            if (fault != null || dialog.DialogResult == DialogResult.None) dialog.Close(); // never left open
        };
        DialogResult result = dialog.ShowDialog();
        if (fault != null) throw fault;
        return result;
    }

    [Fact]
    public void CSVOptions_ShowsTheStoredFlags_AndYesStoresTheBoxesSet()
    {
        OnUi(() =>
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
        });
    }

    [Fact]
    public void DecisionBox_ReturnsTheAnswerChosen_CancelApartFromNo()
    {
        OnUi(() =>
        {
            DecisionBox box = new DecisionBox("Stop the logger?", "Question", RadMessageIcon.Question, 0, 0, true);
            Assert.Equal(DialogResult.Cancel, Answer(box, () => Find<Button>(box, "CancelActionButton").PerformClick()));
            box = new DecisionBox("Done", "Info", RadMessageIcon.Info, 0, 0, false, true);
            Assert.Equal(DialogResult.Yes, Answer(box, () => { Assert.False(Find<Button>(box, "DecisionNo").Visible); Find<Button>(box, "DecisionYes").PerformClick(); }));
        });
    }

    static ProductInfo Make(string version, DEVICE_TYPE type, EXTRA_FLAGS flags = EXTRA_FLAGS.NONE)
    {
        ProductInfo p = new ProductInfo { Version = version, DeviceType = type, ExtraFlags = flags, NumberOfStarts = 1, MaxReadings = 8000 };
        p.Sensors.Add(new ProductSensor { MeasurementUnits = SENSOR_SCALE.CELSIUS, LowerRated = -40, UpperRated = 85, LowerAlert = 2, UpperAlert = 8, MaxConsecAlertDelay = 20, MaxNonConsecAlertDelay = 20 });
        return p;
    }

    static AlarmTabsData Load(Form form, ProductInfo info, SENSOR_SCALE scale = SENSOR_SCALE.CELSIUS, bool hideFahrenheit = false)
    {
        AlarmTabsData tabs = new AlarmTabsData(scale, CultureInfo.InvariantCulture, false, hideFahrenheit, false);
        form.Controls.Add(tabs);
        tabs.LoadAlarmSettings(info);
        return tabs;
    }

    [Fact]
    public void AlarmTabsData_LoadsTridAlarms_AndConfigTRIDWritesThemBack()
    {
        OnUi(() =>
        {
            ProductInfo info = Make("5.2", DEVICE_TYPE.TRID);
            info.AlertThreshold[0] = 8; info.AlertThreshold[1] = 2; info.AlertDelay[0] = 4;
            info.AlertControl[0] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.UPPER_ALARM | ALERT_CONTROL.ENABLE_DELAY;
            info.AlertControl[1] = ALERT_CONTROL.ENABLE_ALERT;
            using (Form form = new Form())
            {
                AlarmTabsData tabs = Load(form, info);
                Find<CheckBox>(tabs, "TridLowAlarmCheck").Checked = false;
                ProductInfo back = Make("5.2", DEVICE_TYPE.TRID);
                string warning = "";
                tabs.ConfigTRID(ref back, ref warning);
                Assert.Equal(new[] { 8.0, 2.0 }, new[] { back.AlertThreshold[0], back.AlertThreshold[1] });
                Assert.Equal(info.AlertControl[0], back.AlertControl[0]);
                Assert.False(back.AlertControl[1].HasFlag(ALERT_CONTROL.ENABLE_ALERT));
                Assert.Equal(4, back.AlertDelay[0]);
                Assert.Equal("", warning);
            }
        });
    }

    [Fact]
    public void AlarmTabsData_UsricMultiAlarms_ComeBackThroughConfigUSRIC()
    {
        OnUi(() =>
        {
            EXTRA_FLAGS flags = EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT | EXTRA_FLAGS.MULTI_SENSOR;
            ProductInfo info = Make("6.5", DEVICE_TYPE.USRIC, flags);
            info.AlertThreshold[0] = 9; info.AlertControl[0] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.UPPER_ALARM;
            info.AlertThreshold[1] = 1; info.AlertControl[1] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.ENABLE_DELAY; info.AlertDelay[1] = 3;
            using (Form form = new Form())
            {
                AlarmTabsData tabs = Load(form, info);
                ProductInfo back = Make("6.5", DEVICE_TYPE.USRIC, flags);
                string warning = "";
                tabs.ConfigUSRIC(ref back, ref warning);
                var enabled = Enumerable.Range(0, back.AlertControl.Length).Where(i => back.AlertControl[i].HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    .Select(i => back.AlertControl[i] + " " + back.AlertThreshold[i] + " " + (back.AlertControl[i].HasFlag(ALERT_CONTROL.ENABLE_DELAY) ? back.AlertDelay[i] : 0));
                Assert.Equal(new[] { info.AlertControl[0] + " 9 0", info.AlertControl[1] + " 1 3" }, enabled);
            }
        });
    }

    [Fact]
    public void AlarmTabsData_OldLayout_ADelayedAlarmIsWrittenLatched()
    {
        OnUi(() =>
        {
            ProductInfo info = Make("3.1", DEVICE_TYPE.SRIC4);
            info.Sensors[0].SensorFlags = SENSOR_FLAGS.HI_ALERT_TRIGGER;
            info.Sensors[0].ConsecutiveAlertDelay = 4;
            using (Form form = new Form())
            {
                AlarmTabsData tabs = Load(form, info);
                ProductInfo back = Make("3.1", DEVICE_TYPE.SRIC4);
                tabs.ConfigSRIC(ref back);
                Assert.Equal(SENSOR_FLAGS.ALERT_LATCHED | SENSOR_FLAGS.SHOW_ALERT | SENSOR_FLAGS.HI_ALERT_TRIGGER | SENSOR_FLAGS.LO_ALERT_TRIGGER, back.Sensors[0].SensorFlags);
                Assert.Equal(new[] { 2.0, 8.0, 4 }, new[] { back.Sensors[0].LowerAlert, back.Sensors[0].UpperAlert, back.Sensors[0].ConsecutiveAlertDelay });
            }
        });
    }

    [Fact]
    public void AlarmTabsData_ADelayAtTheSpinnerMaximum_StillLoadsItsAlarm()
    {
        OnUi(() =>
        {
            EXTRA_FLAGS flags = EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT | EXTRA_FLAGS.MULTI_SENSOR;
            ProductInfo info = Make("6.5", DEVICE_TYPE.USRIC, flags);
            info.AlertThreshold[1] = 1; info.AlertDelay[1] = 8000; // the spinner's maximum: MaxReadings
            info.AlertControl[1] = ALERT_CONTROL.ENABLE_ALERT | ALERT_CONTROL.ENABLE_DELAY;
            using (Form form = new Form())
            {
                AlarmTabsData tabs = Load(form, info);
                ProductInfo back = Make("6.5", DEVICE_TYPE.USRIC, flags);
                string warning = "";
                tabs.ConfigUSRIC(ref back, ref warning);
                var enabled = Enumerable.Range(0, back.AlertControl.Length).Where(i => back.AlertControl[i].HasFlag(ALERT_CONTROL.ENABLE_ALERT))
                    .Select(i => back.AlertControl[i] + " " + back.AlertThreshold[i] + " " + back.AlertDelay[i]);
                Assert.Equal(new[] { info.AlertControl[1] + " 1 7999" }, enabled);
            }
        });
    }

    // A USRIC never started, so its PDF unit is taken from the scale; gives its PDF unit index after the step given.
    int NewUsricPdfUnit(SENSOR_SCALE scale, bool hideFahrenheit, Action<AlarmTabsData> then)
    {
        int index = -1;
        OnUi(() =>
        {
            ProductInfo info = Make("6.5", DEVICE_TYPE.USRIC, EXTRA_FLAGS.USBLT_CAN_GENERATE_FILES);
            info.NumberOfStarts = 0;
            using (Form form = new Form())
            {
                AlarmTabsData tabs = Load(form, info, scale, hideFahrenheit);
                then(tabs);
                index = Find<ComboBox>(tabs, "PDFTempUnitDropDown").SelectedIndex;
            }
        });
        return index;
    }

    [Fact]
    public void AlarmTabsData_ANewUnlockedUsric_TakesItsPdfUnitFromTheCelsiusScale()
    {
        Assert.Equal(0, NewUsricPdfUnit(SENSOR_SCALE.CELSIUS, false, tabs => { })); // 0 is Celsius
    }

    [Fact]
    public void AlarmTabsData_FahrenheitHidden_AFahrenheitScaleSelectsTheCelsiusItemListed()
    {
        Assert.Equal(0, NewUsricPdfUnit(SENSOR_SCALE.FAHRENHEIT, true, tabs => tabs.SetTemperatureUnit(SENSOR_SCALE.FAHRENHEIT))); // the one item: Celsius
    }
}
