/*
 * Sets up a WinForms user control whose Telerik page-view tabs hold alarm limits, delays, display,
 * PDF report, probe and Wi-Fi settings, and carries the state those pages share. The constructor
 * fills the drop-down lists in a fixed order, applies the culture, sizes the group boxes and hooks
 * the trackbar range collections. After construction, callers pick the temperature unit, switch
 * culture or message display, or preselect the advanced tab. At load the Telerik child controls
 * are rescaled to the monitor DPI. Three events reach subscribers through protected raise methods,
 * and two static or private helpers check and clamp numeric text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using DraveFen.CustomControls.Properties;

namespace DraveFen.CustomControls
{
    [Designer(typeof(DraveFen.CustomControls.AlarmTabsData), typeof(IRootDesigner))]
    public partial class AlarmTabsData : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Created in the constructor rather than by the designer, so the TriD min/max tooltips are
        /// set only after it exists.
        /// </summary>
        private ToolTip tooltips;

        private bool slideractive;
        private bool spinactive;
        private bool individualactive;
        private bool advancedactive;
        private bool usricresetactive;
        private bool simpleusric;
        private bool profile;
        /// <summary>
        /// Product description and firmware level kept with the other per-device state; the shown
        /// methods do not read either one.
        /// </summary>
        private ProductInfo currentinfo;
        private double firmware;
        /// <summary>
        /// True only while SetTemperatureUnit changes the unit selections in code; it is false
        /// again once both indexes are set.
        /// </summary>
        private bool inupdate;
        private bool configLocked;
        private bool scanssids;
        /// <summary>
        /// Private auto-property backed by a non-generic SortedList, so keys are kept ordered by
        /// their comparer.
        /// </summary>
        private SortedList ssids { get; set; }
        private bool WifiFieldsVisible;
        private int loginterval;
        private bool ch1enabled;
        private bool ch2enabled;
        /// <summary>
        /// Taken from the constructor's Scale argument and exposed publicly so callers can read or
        /// change it later.
        /// </summary>
        public SENSOR_SCALE ValueScale { get; set; }
        public bool ConfigResetWarn { get; set; }
        /// <summary>
        /// Set from the constructor's Display argument and later by DisplayMessages.
        /// </summary>
        private bool displaymsg;
        private bool applyProfile;
        private int branding;

        public ushort LTOServerPort { get; set; }
        public String LTOServerURL { get; set; }

        private bool configTRED;

        /// <summary>
        /// Static, so a single ResourceManager reference is shared by every instance of the
        /// control.
        /// </summary>
        private static System.Resources.ResourceManager resm;
        private System.Globalization.CultureInfo culture;

        /// <summary>
        /// Raw byte form of a WPA pre-shared key, kept apart from the text in the password boxes.
        /// </summary>
        private byte[] WpaPskBytes;

        /// <summary>
        /// Designer-owned container for components that need disposing with the control.
        /// </summary>
        private IContainer components;
        private RadPageView AlarmTypePageView;
        private RadPageViewPage TemperatureAlarmPage;
        private RadPageViewPage HumidityAlarmPage;
        private RadPageViewPage AdvancedAlarmPage;
        private RadCheckBox IndicateActiveCheckTemp;
        private Label AboveTempLabel;
        private RadCheckBox AlarmIndicateCheckTemp;
        private RadSpinEditor HighTempAlarm;
        private RadSpinEditor LowTempAlarm;
        private Label TempRangeLabel;
        private Label ConsecutiveLabelTemp;
        private RadSpinEditor ConsecutiveCountTemp;
        private Label AccumulativeLabelTemp;
        private RadSpinEditor AccumulativeCountTemp;
        private RadCheckBox LeaveEnabledCheckTemp;
        private RadCheckBox ClearAlertCheckTemp;
        private RadTrackBar TempTrackBar;
        private RadTrackBar HumTrackBar;
        private RadCheckBox LeaveEnabledCheckHum;
        private RadCheckBox ClearAlertCheckHum;
        private Label AccumulativeLabelHum;
        private RadSpinEditor AccumulativeCountHum;
        private RadCheckBox AccumulativeCheckHum;
        private Label ConsecutiveLabelHum;
        private RadSpinEditor ConsecutiveCountHum;
        private RadCheckBox ConsecutiveCheckHum;
        private Label HumRangeLabel;
        private RadSpinEditor HighHumAlarm;
        private RadSpinEditor LowHumAlarm;
        private Label BelowHumLabel;
        private RadCheckBox AlarmIndicateCheckHum;
        private Label AboveHumLabel;
        private RadCheckBox IndicateActiveCheckHum;
        private RadCheckBox LeaveEnabledCheckAdv;
        private RadCheckBox ClearAlertCheckAdv;
        private Label AdvancedAlertLabel;
        private Label AdvRangeLabel1;
        private RadSpinEditor LowAdvancedAlarm;
        private RadSpinEditor HighAdvancedAlarm;
        private RadCheckBox IndicateActiveCheckAdv;
        private RadCheckBox InstantAdvLowAlarm;
        private RadCheckBox InstantAdvHighAlarm;
        private Label AdvRangeLabel2;
        private RadCheckBox AccumulativeLowCheck;
        private RadCheckBox AccumulativeHighCheck;
        private RadCheckBox ConsecutiveLowCheck;
        private RadCheckBox ConsecutiveHighCheck;
        private RadSpinEditor AccumulativeCountAdv;
        private RadSpinEditor ConsecutiveCountAdv;
        private RadPageViewPage TridAlarmPage;
        private RadPageViewPage TridAdvancedPage;
        private Label AccumAfterLabel;
        private Label ConsecAfterLabel;
        private RadGroupBox AdvancedAccumulativeGroup;
        private RadGroupBox AdvancedConsecutiveGroup;
        private Label TridRangeLabel2;
        private RadSpinEditor LowTridAlarm;
        private RadCheckBox TridLowAlarmCheck;
        private Label TridRangeLabel1;
        private RadSpinEditor HighTridAlarm;
        private RadCheckBox TridHighAlarmCheck;
        private Label HighDelayedLabel;
        private RadSpinEditor HighDelayedCount;
        private RadCheckBox TridHighDelayedCheck;
        private RadDropDownList HighDelayType;
        private RadDropDownList LowDelayType;
        private Label LowDelayedLabel;
        private RadSpinEditor LowDelayedCount;
        private RadCheckBox TridLowDelayedCheck;
        private Label DisplayUnitLabel;
        private RadDropDownList DisplayUnitSelect;
        private RadGroupBox LowerAlarmGroup;
        private RadGroupBox UpperAlarmGroup;
        private RadSpinEditor TridPausedCount;
        private RadCheckBox TridSummaryCheck;
        private RadCheckBox TridStartCheck;
        private RadCheckBox TridStopCheck;
        private RadCheckBox TridPowerSaveCheck;
        private RadCheckBox TridPauseCheck;
        private RadCheckBox TridLatchCheck;
        private RadCheckBox TridClearCheck;
        private Label TridPausedLabel;
        private RadGroupBox TridAdvancedAlarmGroup;
        private RadGroupBox TridAdvancedOptionsGroup;
        private RadPageViewPage USricAlarmPage;
        private RadGroupBox USricLowerAlarmGroup;
        private RadGroupBox USricUpperAlarmGroup;
        private Label UsricLowerAlarmLabel;
        private Label UsricUpperAlarmLabel;
        private RadCheckBox UsricStopCheck;
        private RadCheckBox UsricLatchCheck;
        private RadCheckBox UsricClearCheck;
        private RadCheckBox IndicateActiveUsric;
        private RadPageViewPage USricPDFPage;
        private RadDropDownList PDFTempUnitDropDown;
        private Label PDFTempUnitLabel;
        private RadCheckBox PDFShowUpperLine;
        private RadTextBoxControl UsricBrandnameTextBox;
        private Label UsricBrandnameLabel;
        private RadCheckBox PDFShowLowerLine;
        private RadCheckBox GenerateLTDCheckbox;
        private RadCheckBox GeneratePDFCheckbox;
        private Label UsricFileGenerateLabel;
        private RadGroupBox ScaleYGroupBox;
        private RadRadioButton CustomScaleYRadio;
        private RadRadioButton SensorScaleYRadio;
        private RadRadioButton AutoScaleYRadio;
        private Label LowerCustomYLabel;
        private Label UpperCustomYLabel;
        private RadSpinEditor LowerYScaleValue;
        private RadSpinEditor UpperYScaleValue;
        private RadCheckBox DataListCheckBox;
        private RadCheckBox PDFXAxisGrid;
        private RadCheckBox PDFYAxisGrid;
        private RadGroupBox DateFormatGroup;
        private RadRadioButton DateFormatMonth;
        private RadRadioButton DateFormatDay;
        private RadGroupBox TimeFormatGroup;
        private RadRadioButton TimeFormat24Hour;
        private RadRadioButton TimeFormat12Hour;
        private Label UsricPdfTimeZoneLabel;
        private RadDropDownList PDFTimeZoneDropDown;
        private RadCheckBox GenerateCSVCheckbox;
        private RadCheckBox PDFShowMKT;
        private RadMaskedEditBox PDFMKTValue;
        private Label PDFMKTUnitLabel;
        private RadCheckBox AlarmUpperAdvCheck;
        private RadCheckBox AlarmLowerAdvCheck;
        private Label BelowTempLabel;
        private RadPageViewPage USricAdvancedPage;
        private RadCheckBox UTridPauseCheck;
        private RadCheckBox UTridPowerSaveCheck;
        private Label UTridPausedLabel;
        private RadSpinEditor UTridPausedCount;
        private RadGroupBox UsricAdvancedOptionsGroup;
        private RadGroupBox UsricAdvancedAlarmGroup;
        private RadCheckBox UTridRestartCheck;
        private RadGroupBox MultiAlarmSettingsGroup;
        private Label UsricUpperAlarmDelayLabel;
        private Label UsricUpperAlarmEnableLabel;
        private Label UsricLowerAlarmEnableLabel;
        private Label UsricLowerAlarmDelayLabel;
        private PictureBox UtridUpperAlarmsImage;
        private PictureBox UtridLowerAlarmsImage;
        private RadCheckBox PDFLocalTZCheck;
        private RadCheckBox UtridAlarmReview;
        private RadCheckBox MSCHoldOffCheck;
        private RadCheckBox AccumulativeCheckTemp;
        private RadCheckBox ConsecutiveCheckTemp;
        private RadCheckBox TridBeeper;
        private RadCheckBox TridQuickStart;
        private RadPageViewPage AdditionalFeaturesPage;
        private RadGroupBox InspectionAlarmsGroup;
        private RadDateTimePicker InspectionTimePicker;
        private RadCheckBox InspectionAlarmsCheck;
        private RadCheckBox FridayTrigger;
        private RadCheckBox SundayTrigger;
        private RadCheckBox SaturdayTrigger;
        private RadCheckBox ThurdayTrigger;
        private RadCheckBox WednesdayTrigger;
        private RadCheckBox MondayTrigger;
        private RadCheckBox TuesdayTrigger;
        private RadGroupBox DisplaySettingsGroup;
        private RadCheckBox TextDisplayCheck;
        private RadRadioButton ShowFreezerRadio;
        private RadRadioButton ShowFridgeRadio;
        private RadRadioButton ShowDaysRadio;
        private RadCheckBox UTridQuickStart;
        private RadPageViewPage WifiSettingsPage;
        private Label WifiSSIDLabel;
        private RadTextBoxControl WifiSSID;
        private Label WifiPasswordLabel;
        private PasswordBox WifiPassword;
        private RadDropDownList WifiSelectDD;
        private Label WifiSelectLabel;
        private RadCheckBox UtredBeeper;
        private RadCheckBox TridMinMaxCheck;
        private RadCheckBox UTridMinMaxCheck;
        private RadPageViewPage USBHumidityAlarmPage;
        private RadGroupBox HumidityAlarmSettingsGroup;
        private Label UHadoLowerAlarmLabel;
        private RadGroupBox UHadoLowerAlarmGroup;
        private RadGroupBox UHadoUpperAlarmGroup;
        private Label UHadoUpperAlarmLabel;
        private RadCheckBox UhadoLowerCheck;
        private Label UHadoHum2Label;
        private RadSpinEditor UhadoLowerValue;
        private RadCheckBox UhadoUpperCheck;
        private Label UHadoHumLabel;
        private RadSpinEditor UhadoUpperValue;
        private Label UhadoLowerAccumLabel;
        private RadSpinEditor UhadoLowerAccumCount;
        private RadCheckBox UhadoLowerAccumCheck;
        private Label UhadoLowerConsecLabel;
        private RadSpinEditor UhadoLowerConsecCount;
        private RadCheckBox UhadoLowerConsecCheck;
        private Label UhadoUpperAccumLabel;
        private RadSpinEditor UhadoUpperAccumCount;
        private RadCheckBox UhadoUpperAccumCheck;
        private Label UhadoUpperConsecLabel;
        private RadSpinEditor UhadoUpperConsecCount;
        private RadCheckBox UhadoUpperConsecCheck;
        private Label MacLabel;
        private RadTextBoxControl MacAddress;
        private Label UsricPdfLangLabel;
        private RadDropDownList PDFLangDropDown;
        private RadCheckBox AlarmLowerHumCheck;
        private RadCheckBox AlarmUpperHumCheck;
        private RadPageViewPage CH2AlarmPage;
        private RadGroupBox radGroupBox1;
        private Label UsricLowerAlarmEnableLabel2;
        private Label UsricLowerAlarmLabel2;
        private Label UsricUpperAlarmDelayLabel2;
        private Label UsricUpperAlarmEnableLabel2;
        private Label UsricLowerAlarmDelayLabel2;
        private RadGroupBox USricLowerAlarmGroup2;
        private RadGroupBox USricUpperAlarmGroup2;
        private Label UsricUpperAlarmLabel2;
        private RadDropDownList AuthMethodDD;
        private Label AuthMethodLabel;
        private PasswordBox EnterprisePasswordBox;
        private Label EnterprisePasswordLabel;
        private Label EnterpriseUserNameLabel;
        private RadTextBoxControl EnterpriseUsernameBox;
        private RadGroupBox SmartProbeGroup;
        private RadRadioButton SmartProbeRadioButton;
        private RadRadioButton StandardProbeRadioButton;
        private RadRadioButton ProbeLeaveUnchangedRadioButton;
        private PasswordBox WifiPasswordBox;
        private PasswordBox passwordBox2;
        private RadButton CustomizeCSVButton;

        /// <summary>
        /// Read only in the constructor when the unit lists are filled, so setting it later does
        /// not add or remove the Fahrenheit items.
        /// </summary>
        public bool HideFahrenheit { get; set; }

        public event EventHandler FileGenerationChanged;
        public event EventHandler UpdateChannelSelection;
        public event EventHandler CSVHelpClicked;

        /// <summary>
        /// Optional arguments default to a non-profile, Celsius-and-Fahrenheit, message-showing
        /// setup with branding 0.
        /// </summary>
        public AlarmTabsData(SENSOR_SCALE Scale, CultureInfo Culture, bool Profile = false, bool HideFahrenheitParam = false, bool Display = true, int Branding = 0, bool ApplyProfile = false)
        {
            // Must run first: every later step reads or changes designer-created controls, which
            // are null until this call.
            this.InitializeComponent();

            this.branding = Branding;
            this.applyProfile = ApplyProfile;

            // Changes the culture of the constructing thread only; the next two lines set the
            // defaults that threads created afterwards start with.
            SetCulture(Culture);
            

            CultureInfo.DefaultThreadCurrentCulture = Culture;
            CultureInfo.DefaultThreadCurrentUICulture = Culture;
            displaymsg = Display;

            configTRED = false;

            HideFahrenheit = HideFahrenheitParam;

            // Called directly so the group boxes get their widths from the page view now, not just
            // on a later visibility change; null sender and args are fine because the handler
            // reads neither.
            this.AlarmTabsData_VisibleChanged(null, null);
            this.tooltips = new ToolTip();
            this.profile = Profile;
            this.ValueScale = Scale;

            //Update Strings
            PDFLocalTZCheck.Text = Resources.Resources.LocalTimeZoneLT.Replace("%s", "UTC" + GetUTCOffset());

            WifiFieldsVisible = false;

            // Keeps the designer's page caption so the title can later be rebuilt or restored from
            // it.
            USricAlarmPageTitle = USricAlarmPage.Text;

            ch1enabled = true;
            ch2enabled = true;


            // Any change to a trackbar's Ranges collection, such as a thumb range being added or
            // removed, reaches TempRangeChanged or HumRangeChanged.
            this.TempTrackBar.Ranges.CollectionChanged += new Telerik.WinControls.Data.NotifyCollectionChangedEventHandler(TempRangeChanged);
            this.HumTrackBar.Ranges.CollectionChanged += new Telerik.WinControls.Data.NotifyCollectionChangedEventHandler(HumRangeChanged);

            //Temperature unit items
            this.PDFTempUnitDropDown.Items.Clear();
            // Celsius is always index 0 and Fahrenheit, when present, index 1; SetTemperatureUnit
            // relies on this order.
            this.PDFTempUnitDropDown.Items.Add(new RadListDataItem(Resources.Resources.TempCelsiusLT));
            if (!this.HideFahrenheit)
                this.PDFTempUnitDropDown.Items.Add(new RadListDataItem(Resources.Resources.TempFahrenheitLT));

            //Display unit items
            this.DisplayUnitSelect.Items.Clear();
            this.DisplayUnitSelect.Items.Add(new RadListDataItem(Resources.Resources.TempCelsiusLT));
            if (!this.HideFahrenheit)
                this.DisplayUnitSelect.Items.Add(new RadListDataItem(Resources.Resources.TempFahrenheitLT));

            this.HighDelayType.Items.Clear();
            // Index 0 is the accumulative delay type and index 1 the consecutive type, in both the
            // upper and lower lists.
            this.HighDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmAccumLT));
            this.HighDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmConsecLT));

            this.LowDelayType.Items.Clear();
            this.LowDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmAccumLT));
            this.LowDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmConsecLT));

            this.AuthMethodDD.Items.Clear();
            // The position of each authentication method is its SelectedIndex: 0 WPA-PSK, 1
            // WPA-PEAP, 2 open, 3 other.
            this.AuthMethodDD.Items.Add(new RadListDataItem(Resources.Resources.AuthMethodWPA_PSKDD));
            this.AuthMethodDD.Items.Add(new RadListDataItem(Resources.Resources.AuthMethodWPA_PEAPDD));
            this.AuthMethodDD.Items.Add(new RadListDataItem(Resources.Resources.AuthMethodOpenDD));
            this.AuthMethodDD.Items.Add(new RadListDataItem(Resources.Resources.AuthMethodOtherDD));

            //TriD tootips
            tooltips.SetToolTip(TridMinMaxCheck, (Resources.Resources.ResetMinMaxTT));
            tooltips.SetToolTip(UTridMinMaxCheck, (Resources.Resources.ResetMinMaxTT));

            //Remove for now
            CustomizeCSVButton.Visible = false;
        }

        //Preselect the Advanced tab
        public void ActivateAdvancedTab(ProductInfo DraveFenInfo) 
        {

            // Nothing is preselected when the advanced page is hidden for this product.
            if (this.AdvancedAlarmPage.Item.Visibility != ElementVisibility.Visible)
                return;


            // The advanced page is chosen when the upper and lower settings disagree in any of the
            // three pairs: alarm enable, consecutive or accumulative. Example: upper alarm checked
            // with lower unchecked selects it, while both checked or both unchecked with matching
            // delay checks leaves the current page.
            if (AlarmLowerAdvCheck.Checked != AlarmUpperAdvCheck.Checked || ConsecutiveHighCheck.Checked != ConsecutiveLowCheck.Checked || AccumulativeHighCheck.Checked != AccumulativeLowCheck.Checked)
            {
                AlarmTypePageView.SelectedPage = AdvancedAlarmPage;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Base load runs first, so Load subscribers finish before the children are rescaled.
            base.OnLoad(e);
            this.ScaleChildControls();
        }

        /// <summary>
        /// Scales only direct children that are Telerik RadControls; nested controls are left to
        /// their parents' own scaling.
        /// </summary>
        public void ScaleChildControls()
        {
            // Rescaling runs only on Windows 8 or lower, or Windows 10 Creators Update or higher;
            // other versions skip it.
            if (TelerikHelper.IsWindows8OrLower || TelerikHelper.IsWindows10CreatorsUpdateOrHigher)
            {
                // Effective DPI of the monitor that currently shows this control, so a move to
                // another screen can give a different value.
                SizeF currentdpi = NativeMethods.GetMonitorDpi(Screen.FromControl(this), NativeMethods.DpiType.Effective);

                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is RadControl)
                    {
                        RadControl radCtrl = ctrl as RadControl;
                        // A control already at the monitor's factor is left as is, which stops it
                        // from being scaled twice.
                        if (currentdpi != radCtrl.RootElement.DpiScaleFactor)
                        {
                            // Divides the monitor value by the control's current factor to get the
                            // extra scaling still needed. Example: monitor 1.5 against a control
                            // at 1.25 gives 1.2 on each axis.
                            currentdpi = TelerikDpiHelper.ScaleSizeF(currentdpi, new SizeF(1/radCtrl.RootElement.DpiScaleFactor.Width, 1/radCtrl.RootElement.DpiScaleFactor.Height));

                            radCtrl.Scale(currentdpi);
                        }
                    }
                }
            }
        }

        protected virtual void HandleFileGenerationChanged(EventArgs e)
        {
            // Copying the delegate into a local first means a subscriber removed between the null
            // check and the call cannot cause a null invocation; the same pattern is used in the
            // two methods below.
            EventHandler handler = this.FileGenerationChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void HandleUpdateChannelSelection(EventArgs e)
        {
            EventHandler handler = this.UpdateChannelSelection;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void HandleCSVHelpClicked(EventArgs e)
        {
            EventHandler handler = this.CSVHelpClicked;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Public flags and texts that the owning form sets and reads; nothing shown here assigns
        /// them except USricAlarmPageTitle, which the constructor fills.
        /// </summary>
        public bool GeneratingFiles { get; set; }

        public String ChannelText { get; set; }

        public String USricAlarmPageTitle { get; set; }

        public bool WifiWizard { get; set; }

        public bool WifiWizardPresent { get; set; }

        public void DisplayMessages(bool Display)
        {
            this.displaymsg = Display;
        }

        /// <summary>
        /// Sets only CurrentCulture, which drives number and date formatting; CurrentUICulture,
        /// which picks resources, is left unchanged by this method.
        /// </summary>
        public void SetCulture(CultureInfo Culture)
        {
            this.culture = Culture;

            Thread.CurrentThread.CurrentCulture = this.culture;
        }

        public void SetTemperatureUnit(SENSOR_SCALE TempUnit)
        {
            // Raised before the indexes change, so selection-changed handlers fired by these
            // assignments run while the flag is true.
            this.inupdate = true;

            if (TempUnit == SENSOR_SCALE.FAHRENHEIT)
            {
                // Index 1 exists only when Fahrenheit was not hidden in the constructor. With
                // HideFahrenheit set, each list holds just the Celsius item, so the last index
                // is taken: Fahrenheit when listed, else Celsius.
                this.PDFTempUnitDropDown.SelectedIndex = this.PDFTempUnitDropDown.Items.Count - 1;
                this.DisplayUnitSelect.SelectedIndex = this.DisplayUnitSelect.Items.Count - 1;
            }
            else
            {
                // Any scale other than Fahrenheit maps to index 0, which is Celsius in both lists.
                this.PDFTempUnitDropDown.SelectedIndex = 0;
                this.DisplayUnitSelect.SelectedIndex = 0;
            }

            this.inupdate = false;
        }

        private String GetUTCOffset()
        {
            // UtcNow minus Now is negative east of UTC, so a negative result takes the " +"
            // branch. The "hh\:mm" custom format prints hours and minutes without a sign, so the
            // sign comes only from the prefix. Example: at UTC+05:30 the difference is -05:30 and
            // the result is " +05:30".
            if ((DateTime.UtcNow - DateTime.Now).TotalMinutes < 0)
            {
                return(" +" + (DateTime.UtcNow - DateTime.Now).ToString(@"hh\:mm"));
            }
            else if ((DateTime.UtcNow - DateTime.Now).TotalMinutes == 0)
            {
                // Zero offset gives an empty suffix, so the caller's text reads plain "UTC".
                return("");
            }
            else
            {
                // West of UTC the difference is positive, for example 04:00 at UTC-4, giving "
                // -04:00".
                return(" -" + (DateTime.UtcNow - DateTime.Now).ToString(@"hh\:mm"));
            }
        }

        public void AlarmTabsData_VisibleChanged(object sender, EventArgs e)
        {
            // Sizing is skipped while the control reports itself hidden; the widths come from the
            // page view's current width.
            if (this.Visible)
            {
                if (this.USricAlarmPage.Item.Visibility == ElementVisibility.Visible)
                {
                    // Example: a 600-pixel page view makes the multi-alarm group 578 wide and the
                    // upper and lower groups 521, leaving room beside them; the advanced groups
                    // match the multi-alarm group.
                    MultiAlarmSettingsGroup.Width = AlarmTypePageView.Width - 22;
                    USricUpperAlarmGroup.Width = MultiAlarmSettingsGroup.Width - 57;
                    USricLowerAlarmGroup.Width = MultiAlarmSettingsGroup.Width - 57;
                    UsricAdvancedAlarmGroup.Width = MultiAlarmSettingsGroup.Width;
                    UsricAdvancedOptionsGroup.Width = MultiAlarmSettingsGroup.Width;
                }

                if (this.TridAdvancedPage.Item.Visibility == ElementVisibility.Visible)
                {
                    // Both TriD advanced groups get the same width as the page view minus 22
                    // pixels.
                    TridAdvancedAlarmGroup.Width = AlarmTypePageView.Width - 22;
                    TridAdvancedOptionsGroup.Width = AlarmTypePageView.Width - 22;
                }
            }
        }

        /// <summary>
        /// Text with fewer digits than MaxVal is returned as typed, so partial entry is never
        /// clamped. Example with MaxVal 999: "12" stays "12", "1200" becomes "999", "0500" stays
        /// "0500", and text that Functions.IsNumeric rejects, such as "12a4", becomes empty.
        /// </summary>
        private static String NumericTextChange(int MaxVal, String Number)
        {
            if (Number.Length < MaxVal.ToString().Length)
                return Number;

            String val = Number;

            if (Functions.IsNumeric(val))
            {
                if (Convert.ToInt32(val) > MaxVal)
                        val = MaxVal.ToString();
            }
            else
                val = "";

            return val;
        }

        /// <summary>
        /// Accepts only non-empty text made entirely of ASCII digits that parses to at most Max, so
        /// signs, spaces and decimal points all fail.
        /// </summary>
        private bool NumOK(String Text, int Max, bool AllowZero = true)
        {
            if (Text.Length < 1)
                return false;

            // The pattern matches any character outside 0 to 9, so one stray character rejects the
            // whole text before it is parsed.
            if (Regex.IsMatch(Text, "[^0-9]"))
                return false;

            if (Convert.ToInt32(Text) > Max)
                return false;

            // With AllowZero false, any all-zero text such as "0" or "000" fails, while "05" with
            // Max 10 passes as 5.
            if(!AllowZero)
            {
                if (Convert.ToInt32(Text) == 0)
                    return false;
            }

            return true;
        }
    }
}
