/*
 * A Telerik-based WinForms user control that shows one data logger's configuration for editing and
 * writes the edits back. LoadLoggerSettings deep-copies a ProductInfo into currentinfo and fills
 * the user-info, password, start-method, interval, delay and readings controls from it. Only after
 * that does it set settingsloaded, so the interval and delay handlers react to user edits and not
 * to the loading. Change handlers keep the readings count, days recording and log interval
 * consistent, and the readingsadjust and isinupdate flags stop those handlers from re-entering
 * each other. ChangeConfiguration later copies the control state into a caller's ProductInfo,
 * correcting out-of-range values and collecting a comma-separated warning text, while
 * CheckDateTime and CheckPasswordEntry ask the user to confirm risky choices.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using DraveFen.CustomControls.Resources;
using DraveFen.CustomControls;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    [Designer(typeof(ReadingsUserData), typeof(IRootDesigner))]
    public partial class ReadingsUserData : UserControl
    {
        /// <summary>
        /// Values stored in the StartMethodDropDown items; ChangeConfiguration maps them to the
        /// device START_METHOD, and HIBERNATION becomes BUTTON_SLEEP.
        /// </summary>
        private enum START_SELECTION
        {
            PUSH_BUTTON = 0,
            DATE_TIME = 1,
            HIBERNATION = 2
        }

        /// <summary>
        /// Unit values stored in the interval and delay unit drop-downs. GetTimeSpan and
        /// SetTimeSpan compare item values against these numbers, so each list can hold its own
        /// subset of units in its own order.
        /// </summary>
        private enum TIME_UNIT
        {
            SECONDS = 0,
            MINUTES = 1,
            HOURS = 2,
            DAYS = 3
        }

        internal static ResourceManager resm;
        /// <summary>
        /// LoadUserSettings does not copy a device password equal to this constant into
        /// PasswordTextBox; the box is left empty instead.
        /// </summary>
        private const string FWPassword = "FIRMWARE_PASSWORD";
        /// <summary>
        /// Parsed with the shared dateformat and the invariant provider; both are static, so they
        /// are already set when this instance initializer runs.
        /// </summary>
        private readonly DateTime start = DateTime.ParseExact("20170101000000", dateformat, provider);
        /// <summary>
        /// True when the loaded device's DeviceModel is LT_USB; it decides whether maxdelay comes
        /// from the device's MaxRecordDelay or from the fixed 64800 seconds.
        /// </summary>
        private bool usricfirmware;
        private ProductInfo currentinfo;
        /// <summary>
        /// Start time chosen for a date/time start. The picker handlers keep it in step with the
        /// two pickers, and ChangeConfiguration raises it to at least three minutes ahead and may
        /// shift it by LocalUTCOffset before storing it.
        /// </summary>
        private DateTime nextstart;
        /// <summary>
        /// timechanging and datechanging stop the two picker handlers from feeding each other: each
        /// handler sets its flag while it pushes nextstart into the other picker.
        /// </summary>
        private bool timechanging;
        private bool datechanging;
        /// <summary>
        /// Code page used to encode the user info and password into bytes for the length limits. It
        /// is set from the device, is replaced by the input language's ANSI code page when
        /// non-ASCII text is typed, and ChangeConfiguration writes it back.
        /// </summary>
        private int codepage;
        /// <summary>
        /// Set by ChangeInterval and ChangeReadings while they write ConfigDaysRecording, so that
        /// ChangeDays, reached through the days handler, does nothing instead of recomputing the
        /// readings again.
        /// </summary>
        private bool readingsadjust;
        private bool loaded;
        /// <summary>
        /// Re-entrancy guard shared by the interval, delay, text-change and channel handlers; code
        /// that sets text or spin values itself raises it, so those handlers skip their own
        /// adjustments.
        /// </summary>
        private bool isinupdate;
        /// <summary>
        /// True when the device has EXTRA_FLAGS.EVEN_INTERVAL; LogIntervalTime_ValueChanged then
        /// moves an odd second count to an even neighbour.
        /// </summary>
        private bool evenseconds;
        /// <summary>
        /// Upper limit, in days from now, for a date/time start in the pickers and for accepting
        /// the device's stored NextStart.
        /// </summary>
        private int maxdatetimestart;
        private string intervalstring;
        private string delaystring;
        private static CultureInfo provider = CultureInfo.InvariantCulture;
        private static string dateformat = "yyyyMMddHHmmss";
        /// <summary>
        /// Zero-length span. GetTimeSpan returns it when no unit is selected, and the change
        /// handlers read it as a sign that a value was stepped down past 1.
        /// </summary>
        private static TimeSpan notime = TimeSpan.FromSeconds(0);
        /// <summary>
        /// previousinterval and previousdelay hold the value from just before the current change,
        /// captured by the ValueChanging handlers; the changed handlers compare against them to
        /// tell which way a step went.
        /// </summary>
        private TimeSpan previousinterval;
        private TimeSpan previousdelay;
        /// <summary>
        /// Allowed log interval range. mininterval comes from the device's MinLogInterval in
        /// milliseconds, maxinterval is fixed by the constructor, and maxdelay bounds the start
        /// delay.
        /// </summary>
        private TimeSpan mininterval;
        private TimeSpan maxinterval;
        private TimeSpan maxdelay;
        /// <summary>
        /// When false, no confirmation dialogs are shown and OnLoad skips DPI scaling; the checks
        /// that would otherwise ask the user then pass.
        /// </summary>
        private bool displaymsg;
        /// <summary>
        /// False while LoadLoggerSettings fills the controls, so the interval and delay handlers
        /// ignore the values being loaded.
        /// </summary>
        private bool settingsloaded;
        /// <summary>
        /// Minutes to add to a local time to get UTC, which is the negated local offset; used to
        /// move nextstart between local time and UTC.
        /// </summary>
        private int LocalUTCOffset;
        private CultureInfo culture;
        /// <summary>
        /// Mirrors PasswordDownloadCheckBox after each toggle, for hosts that handle
        /// DownloadPWChanged.
        /// </summary>
        public bool DownloadPW { get; set; }
        /// <summary>
        /// Log interval in whole seconds, updated after each accepted interval change and before
        /// LogIntervalChanged is raised.
        /// </summary>
        public int LogInterval { get; set; }
        /// <summary>
        /// True when a profile is being edited rather than a connected device. It changes which
        /// controls are shown (the max-readings option, the channel group, the lease label) and
        /// skips the firmware-version rules.
        /// </summary>
        public bool IsProfile { get; set; }
        public bool Editing { get; set; }
        /// <summary>
        /// Set by the host while a profile is applied to a device. It switches some start-time
        /// arithmetic to UTC, skips the picker range limits and turns an unsupported hibernation
        /// start into a warning.
        /// </summary>
        public bool ApplyingProfile { get; set; }

        /// <summary>
        /// Prepares the empty control for a logger type before any device is loaded: unit lists,
        /// default limits, the readings maximum for the type, picker formats and the wraparound
        /// default. The actual settings arrive later through LoadLoggerSettings.
        /// </summary>
        public ReadingsUserData(DEVICE_TYPE LoggerType, bool Display = true)
        {
            TimeSpan DiffTime = DateTime.Now - DateTime.UtcNow;
            // Example: on a machine at UTC+2, DiffTime is 120 minutes and LocalUTCOffset becomes
            // -120; at UTC-5 it becomes 300. Convert.ToInt32 rounds the minute total to the
            // nearest whole number.
            LocalUTCOffset = Convert.ToInt32(DiffTime.TotalMinutes) * -1;
            InitializeComponent();

            isinupdate = false;
            Editing = false;
            displaymsg = Display;
            ApplyingProfile = false;
            ChannelNullText = Resources.Resources.NoTimeLT;

            // A label whose resource text is a single period is blanked; the resulting texts are
            // then kept in intervalstring and delaystring.
            if (ConfigStartDelayLabelEnd.Text == ".")
            {
                ConfigStartDelayLabelEnd.Text = "";
            }
            if (ConfigIntervalLabelEnd.Text == ".")
            {
                ConfigIntervalLabelEnd.Text = "";
            }

            // 64800 seconds is 18 hours.
            maxinterval = TimeSpan.FromSeconds(64800); // default for all products
            LoadLogIntervalDD(LoggerType);
            LoadStartDelayDD(LoggerType);
            intervalstring = ConfigIntervalLabelEnd.Text;
            delaystring = ConfigStartDelayLabelEnd.Text;
            // A date/time start may be set up to 180 days ahead.
            maxdatetimestart = 180;

            // Calls the visibility handler directly with null arguments; its body takes no action.
            ReadingsUserData_VisibleChanged(null, null);

            // maximum readings limit needed for new profile
            if (LoggerType == DEVICE_TYPE.LT_THERMOU)
            {
                // Readings limit for the spin editor, chosen by logger type. A later
                // LoadLoggerSettings replaces it with the device's MaxReadings through
                // SetMaxReadingsLimit.
                ConfigReadingsCount.Maximum = 16159;
            }
            else if (LoggerType == DEVICE_TYPE.LT_THERMOC)
            {
                ConfigReadingsCount.Maximum = 8003;
            }
            else if (LoggerType == DEVICE_TYPE.LT_THERMOL)
            {
                ConfigReadingsCount.Maximum = 3967;
            }
            else if (LoggerType == DEVICE_TYPE.LT_TRI)
            {
                ConfigReadingsCount.Maximum = 3937;
            }
            else if (LoggerType == DEVICE_TYPE.LT_THERMOUSB)
            {
                ConfigReadingsCount.Maximum = 8001;
            }
            else if (LoggerType == DEVICE_TYPE.LT_THERMOR || LoggerType == DEVICE_TYPE.LT_THERMO20 || LoggerType == DEVICE_TYPE.LT_THERMOUX20)
            {
                ConfigReadingsCount.Maximum = 16129;
            }
            else
            {
                ConfigReadingsCount.Maximum = 8031;
            }

            // A thread object is created but never started; only its CurrentCulture is read and
            // applied to the date picker.
            Thread T = new Thread(new ThreadStart(() => { return; }));
            StartDatePicker.Culture = T.CurrentCulture;
            StartDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            StartDatePicker.Culture = T.CurrentCulture;
            StartTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;

            // Wraparound logging is the initial choice until a device's flags are loaded.
            ConfigWrapRadioButton.IsChecked = true;
        }

        /// <summary>
        /// Scaling runs only when messages are enabled, so a control created for silent use keeps
        /// its layout unchanged.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (displaymsg)
            {
                ScaleChildControls();
            }
        }

        /// <summary>
        /// Rescales each top-level Telerik child to the monitor's effective DPI on the Windows
        /// versions TelerikHelper reports. The target scale is divided by the control's current
        /// DpiScaleFactor so that only the missing ratio is applied: a monitor at 1.5 and a control
        /// at 1.0 give a 1.5 scale, and a control already at 1.5 is skipped. Only direct children,
        /// such as the two group boxes, are visited.
        /// </summary>
        public void ScaleChildControls()
        {
            if (TelerikHelper.IsWindows8OrLower || TelerikHelper.IsWindows10CreatorsUpdateOrHigher)
            {
                SizeF drawScale = NativeMethods.GetMonitorDpi(Screen.FromControl(this), NativeMethods.DpiType.Effective);
                foreach (object i in this.Controls)
                {
                    if (i is RadControl)
                    {
                        RadControl control = i as RadControl;
                        // Do not scale further the control if the scale is already set to that value
                        if (drawScale != (control).RootElement.DpiScaleFactor)
                        {
                            drawScale = TelerikDpiHelper.ScaleSizeF(drawScale, new SizeF(1 / (control).RootElement.DpiScaleFactor.Width, 1 / (control).RootElement.DpiScaleFactor.Height));
                            (control).Scale(drawScale);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null reference; the three methods below follow the
        /// same pattern.
        /// </summary>
        protected virtual void HandleIntervalChanged(EventArgs e)
        {
            var handler = LogIntervalChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void HandleUpdateChanged(EventArgs e)
        {
            var handler = UpdateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void HandleDownloadPWChanged(EventArgs e)
        {
            var handler = DownloadPWChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void HandleChannelSelectionChanged(EventArgs e)
        {
            var handler = ChannelSelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        public event EventHandler LogIntervalChanged;
        public event EventHandler UpdateChanged;
        public event EventHandler DownloadPWChanged;
        public event EventHandler ChannelSelectionChanged;

        public void SetDescription(string Description)
        {
            RecorderIDTextBox.Text = Description;
        }

        public void DisplayMessages(bool Display)
        {
            this.displaymsg = Display;
        }

        public string GetDescription()
        {
            return RecorderIDTextBox.Text;
        }

        public bool IsWraparound()
        {
            return ConfigWrapRadioButton.IsChecked;
        }

        /// <summary>
        /// The spin editor value cast to int; it returns the configured count even when wraparound
        /// is selected.
        /// </summary>
        public int ReadingCount => (int)ConfigReadingsCount.Value;

        public bool IsCH1Only()
        {
            return ConfigChannel1RadioButton.CheckState == CheckState.Checked;
        }

        public bool IsCH2Only()
        {
            return ConfigChannel2RadioButton.CheckState == CheckState.Checked;
        }

        /// <summary>
        /// Placeholder text template for the channel text boxes; LogChannelsCheck replaces %S with
        /// the channel number. The constructor sets it from NoTimeLT.
        /// </summary>
        public string ChannelNullText { get; set; }

        /// <summary>
        /// Copies an object by serialising it to memory with BinaryFormatter and reading it back,
        /// which gives a separate object graph. The type and everything it references must be
        /// marked serializable, or Serialize throws. Position is reset to 0 so that Deserialize
        /// reads from the start of the stream.
        /// </summary>
        private static T DeepClone<T>(T Source)
        {
            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, Source);
                memoryStream.Position = 0;
                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// Wraps text in Telerik HTML-like markup at the given size and, unless NoReplace is set,
        /// replaces %S and %s with the product name. Example: "Check %s" becomes
        /// "&lt;html&gt;&lt;p&gt;&lt;size=10&gt;Check " followed by the product name and
        /// "&lt;/p&gt;".
        /// </summary>
        private static string MessageString(string ToFormat, string Size = "10", bool NoReplace = false)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<html><p><size=" + Size + ">");
            str.Append(ToFormat);
            if (!NoReplace)
            {
                str.Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                str.Replace("%s", DraveFen.CustomControls.Resources.Resources.ProductName);
            }
            str.Append("</p>");
            return str.ToString();
        }

        /// <summary>
        /// Stores the culture in the culture field; setting it changes nothing else in this
        /// control.
        /// </summary>
        public void SetCulture(CultureInfo Culture)
        {
            culture = Culture;
        }

        /// <summary>
        /// Reads a spin value and a unit drop-down as a TimeSpan. The spin value is cast to int, so
        /// fractions are dropped. With no unit selected, or with a unit value outside TIME_UNIT,
        /// the result is zero. Example: 90 with MINUTES gives 1 hour 30 minutes.
        /// </summary>
        private static TimeSpan GetTimeSpan(RadSpinEditor Value, RadDropDownList Unit)
        {
            TimeSpan ts;
            ts = new TimeSpan();
            if (Unit.SelectedIndex == -1)
            {
                return ts;
            }
            int item = (int)Unit.SelectedValue;
            if (item == (int)TIME_UNIT.SECONDS)
            {
                ts = TimeSpan.FromSeconds((int)Value.Value);
            }
            else if (item == (int)TIME_UNIT.MINUTES)
            {
                ts = TimeSpan.FromMinutes((int)Value.Value);
            }
            else if (item == (int)TIME_UNIT.HOURS)
            {
                ts = TimeSpan.FromHours((int)Value.Value);
            }
            else if (item == (int)TIME_UNIT.DAYS)
            {
                ts = TimeSpan.FromDays((int)Value.Value);
            }
            return ts;
        }

        /// <summary>
        /// Writes a TimeSpan back into a spin editor and unit list, choosing the first unit in list
        /// order that divides the span exactly. In the interval list (hours, minutes, seconds),
        /// 7200 s becomes 2 hours and 5400 s becomes 90 minutes. If no item fits, such as 90 s in
        /// the delay list, which has no seconds, the loop runs past the list and selects its last
        /// unit with value 1.
        /// </summary>
        private static void SetTimeSpan(TimeSpan Time, RadSpinEditor Value, RadDropDownList Unit)
        {
            bool valueset;
            int i;
            valueset = false;
            i = 0;
            // A zero span only clears the spin value; the selected unit stays as it was.
            if (Time == notime)
            {
                Value.Value = 0;
                return;
            }
            while (!valueset)
            {
                if (i < Unit.Items.Count)
                {
                    if ((int)Unit.Items[i].Value == (int)TIME_UNIT.DAYS)
                    {
                        // Each test needs at least one whole unit and no remainder, so in the
                        // delay list 43200 s skips days and is shown as 12 hours.
                        if ((int)Time.TotalSeconds > 86399 && ((int)Time.TotalSeconds % 86400) == 0)
                        {
                            Unit.SelectedIndex = i;
                            Value.Value= (int)Time.TotalSeconds / 86400;
                            valueset = true;
                        }
                    }
                    else if ((int)Unit.Items[i].Value == (int)TIME_UNIT.HOURS)
                    {
                        if ((int)Time.TotalSeconds > 3599 && ((int)Time.TotalSeconds % 3600) == 0)
                        {
                            Unit.SelectedIndex = i;
                            Value.Value = (int)Time.TotalSeconds / 3600;
                            valueset = true;
                        }
                    }
                    else if ((int)Unit.Items[i].Value == (int)TIME_UNIT.MINUTES)
                    {
                        if ((int)Time.TotalSeconds > 59 && ((int)Time.TotalSeconds % 60) == 0)
                        {
                            Unit.SelectedIndex = i;
                            Value.Value = (int)Time.TotalSeconds / 60;
                            valueset = true;
                        }
                    }
                    else if ((int)Unit.Items[i].Value == (int)TIME_UNIT.SECONDS)
                    {
                        // Seconds accepts any value, so in a list that contains it the search ends
                        // at that item at the latest.
                        Unit.SelectedIndex = i;
                        Value.Value = (int)Time.TotalSeconds;
                        valueset = true;
                    }
                }
                else
                {
                    Unit.SelectedIndex = Unit.Items.Count - 1;
                    Value.Value = 1;
                    valueset = true;
                }
                i++;
            }
        }

        /// <summary>
        /// Formats a span as one number and a unit name, using the largest unit that divides it
        /// exactly; the non-breaking space keeps the number and unit together. Example: 5400 s is
        /// not a whole number of days or hours, so it becomes "90" followed by the minutes text.
        /// </summary>
        private static string TimeSpanShort(TimeSpan TSValue, bool ShowNone = false)
        {
            // Zero returns the no-time text only when ShowNone is set. Otherwise it falls into the
            // days branch, where neither count test matches, and the result is an empty string.
            if (TSValue == TimeSpan.FromSeconds(0))
            {
                if (ShowNone)
                {
                    return Resources.Resources.NoTimeLT;
                }
            }

            string returnStr = "";
            if (TSValue.TotalMinutes % 1440 == 0)
            {
                if (TSValue.TotalDays == 1)
                {
                    returnStr = " 1\u00A0" + Resources.Resources.TimeSpanDayLT;
                }
                if (TSValue.TotalDays > 1)
                {
                    returnStr = " " + TSValue.TotalDays.ToString() + "\u00A0" + Resources.Resources.TimeSpanDaysLT;
                }
            }
            else if (TSValue.TotalSeconds % 3600 == 0)
            {
                if (TSValue.TotalHours == 1)
                {
                    returnStr = " 1\u00A0" + Resources.Resources.TimeSpanHourLT;
                }
                if (TSValue.TotalHours > 1)
                {
                    returnStr = " " + TSValue.TotalHours.ToString() + "\u00A0" + Resources.Resources.TimeSpanHoursLT;
                }
            }
            else if (TSValue.TotalSeconds % 60 == 0)
            {
                if (TSValue.TotalMinutes == 1)
                {
                    returnStr = " 1\u00A0" + Resources.Resources.TimeSpanMinuteLT;
                }
                if (TSValue.TotalMinutes > 1)
                {
                    returnStr = " " + TSValue.TotalMinutes.ToString() + "\u00A0" + Resources.Resources.TimeSpanMinutesLT;
                }
            }
            else
            {
                if (TSValue.TotalSeconds == 1)
                {
                    returnStr = " 1\u00A0" + Resources.Resources.TimeSpanSecondLT;
                }
                if (TSValue.TotalSeconds > 1)
                {
                    returnStr = " " + TSValue.TotalSeconds.ToString() + "\u00A0" + Resources.Resources.TimeSpanSecondsLT;
                }
            }
            // Removes the leading space that every non-empty result starts with.
            return returnStr.TrimStart(null);
        }

        /// <summary>
        /// Copies the edited settings into the caller's ProductInfo. User info and password are
        /// taken only when PreserveDescription is false, and trip settings are skipped for
        /// LT_TRIPLE_DL devices. Out-of-range values are corrected rather than rejected, with a
        /// reason appended to WarningText. The method ends by refreshing the days display through
        /// ChangeInterval.
        /// </summary>
        public void ChangeConfiguration(ref ProductInfo DraveFenInfo, bool PreserveDescription, ref string WarningText)
        {
            DEVICE_FLAGS oldflags;
            string oldpass;
            // The starting flags and password are kept so that the locked-device check at the end
            // can tell whether any password setting changed.
            oldflags = DraveFenInfo.DeviceFlags;
            oldpass = DraveFenInfo.Password;

            if (!PreserveDescription)
            {
                isinupdate = true;
                // User info is cut to MaxUserInfo characters, using the limit from currentinfo
                // rather than from the target object.
                DraveFenInfo.UserInfo = (RecorderIDTextBox.Text.Length <= currentinfo.MaxUserInfo) ? RecorderIDTextBox.Text : RecorderIDTextBox.Text.Substring(0, (int)currentinfo.MaxUserInfo);
                DraveFenInfo.UserInfo2 = (RecorderID2TextBox.Text.Length <= currentinfo.MaxUserInfo) ? RecorderID2TextBox.Text : RecorderID2TextBox.Text.Substring(0, (int)currentinfo.MaxUserInfo);
                isinupdate = false;
            }

            // The download-password flag is cleared first and set again only inside the password
            // block, so whenever that block is skipped the flag stays cleared.
            DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.PASSWORD_DOWNLOAD;
            // Password settings are applied when the device cannot take the format upgrade, or
            // when the upgrade box is ticked.
            if (!DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.CAN_FORMAT_UPGRADE) || UpgradeCheckBox.Checked) // Password screen
            {
                if (!PreserveDescription)
                {
                    // With neither password box ticked, the text is blanked so no password is
                    // written.
                    if (!PasswordConfigureCheckBox.Checked && !PasswordDownloadCheckBox.Checked)
                    {
                        PasswordTextBox.Text = "";
                    }
                    DraveFenInfo.Password = PasswordTextBox.Text;
                    bool PasswordOK;
                    // An empty password turns both password flags off even if their boxes are
                    // ticked; the download flag also needs CAN_PASSWORD_DOWNLOAD on the device.
                    PasswordOK = DraveFenInfo.Password.Length != 0;
                    if (PasswordConfigureCheckBox.Checked && PasswordOK)
                    {
                        DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.PASSWORD_ENABLED;
                    }
                    else
                    {
                        DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.PASSWORD_ENABLED;
                    }
                    if (PasswordDownloadCheckBox.Checked && DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_PASSWORD_DOWNLOAD) && PasswordOK)
                    {
                        DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.PASSWORD_DOWNLOAD;
                    }
                    else
                    {
                        DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.PASSWORD_DOWNLOAD;
                    }
                }
            }

            // LT_TRIPLE_DL devices keep their stored start, readings, interval, delay and channel
            // settings; only user info and password are updated for them.
            if (DraveFenInfo.DeviceType != DEVICE_TYPE.LT_TRIPLE_DL)
            {
                if ((int)StartMethodDropDown.SelectedValue == (int)START_SELECTION.HIBERNATION)
                {
                    DraveFenInfo.StartMethod = START_METHOD.BUTTON_SLEEP;
                }
                else if ((int)StartMethodDropDown.SelectedValue == (int)START_SELECTION.DATE_TIME)
                {
                    DraveFenInfo.StartMethod = START_METHOD.DATE_TIME;
                    DateTime TempTime;
                    DateTime MinTime;
                    // When a profile is applied to a USB-model, non-PDF device, the current time
                    // is taken as UTC, the same choice CheckDateTime and the start-method handler
                    // make.
                    TempTime = (ApplyingProfile && currentinfo.DeviceModel == DEVICE_TYPE.LT_USB && currentinfo.DeviceType != DEVICE_TYPE.LT_PDF) ? DateTime.Now.ToUniversalTime() : DateTime.Now;
                    // Example: at 10:15:42 the seconds are removed, giving 10:15:00, and three
                    // minutes are added, so a nextstart earlier than 10:18:00 is raised to
                    // 10:18:00. Any sub-second part of the clock is kept.
                    MinTime = TempTime - TimeSpan.FromSeconds(TempTime.Second) + TimeSpan.FromMinutes(3); // start in three minutes or more
                    if (nextstart < MinTime)
                    {
                        nextstart = MinTime;
                    }
                    // No challange for PDF.
                    if (!ApplyingProfile && DraveFenInfo.DeviceModel == DEVICE_TYPE.LT_USB && DraveFenInfo.DeviceType != DEVICE_TYPE.LT_PDF)
                    {
                        // Four cases convert nextstart. A normal save to a USB-model non-PDF
                        // device adds LocalUTCOffset, turning the picker's local time into UTC.
                        // Applying a profile from a USB source to a non-USB target subtracts it,
                        // and applying from a non-USB source to a USB target adds it. Every other
                        // case stores nextstart unchanged. At UTC+2 the offset is -120, so 12:00
                        // local is stored as 10:00.
                        DraveFenInfo.NextStart = nextstart.AddMinutes(LocalUTCOffset);
                    }
                    else if (ApplyingProfile && currentinfo.DeviceModel == DEVICE_TYPE.LT_USB && DraveFenInfo.DeviceModel != DEVICE_TYPE.LT_USB)
                    {
                        DraveFenInfo.NextStart = nextstart.AddMinutes(-LocalUTCOffset);
                    }
                    else if (ApplyingProfile && currentinfo.DeviceModel != DEVICE_TYPE.LT_USB && DraveFenInfo.DeviceModel == DEVICE_TYPE.LT_USB)
                    {
                        DraveFenInfo.NextStart = nextstart.AddMinutes(LocalUTCOffset);
                    }
                    else
                    {
                        DraveFenInfo.NextStart = nextstart;
                    }
                }
                else
                {
                    DraveFenInfo.StartMethod = START_METHOD.BUTTON;
                    if (!IsProfile)
                    {
                        // The version text is parsed as a number. Firmware from 4.0 up to, but not
                        // including, 4.03 with a non-zero delay is switched to a hibernation
                        // start, and the drop-down is changed to match.
                        double versiondotnet = Functions.GetDouble(DraveFenInfo.Version.Trim());
                        if (versiondotnet >= 4.0 && versiondotnet < 4.03)
                        {
                            // for 4.0 to 4.02 firmware, default is hibernation, now is delayed.
                            if ((uint)GetTimeSpan(DelayIntervalValue, DelayIntervalUnit).TotalMilliseconds > 0)
                            {
                                DraveFenInfo.StartMethod = START_METHOD.BUTTON_SLEEP;
                                StartMethodDropDown.SelectedValue = (int)START_SELECTION.HIBERNATION;
                            }
                        }
                    }
                }
                // Pre-start is cleared for date/time starts even when its box is ticked; this
                // check reads the drop-down after any hibernation switch above.
                if ((int)StartMethodDropDown.SelectedValue == (int)START_SELECTION.DATE_TIME || !ConfigPreStartCheckBox.Checked)
                {
                    DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.ENABLED_PRESTART;
                }
                else
                {
                    DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.ENABLED_PRESTART;
                }

                // A hibernation start applied from a profile to an LT_HIBERNATE device is turned
                // back into a button start, and the hibernation text is added to WarningText.
                if (ApplyingProfile && (int)StartMethodDropDown.SelectedValue == (int)START_SELECTION.HIBERNATION && DraveFenInfo.DeviceType == DEVICE_TYPE.LT_HIBERNATE)
                {
                    DraveFenInfo.StartMethod = START_METHOD.BUTTON;
                    if (WarningText.Length > 0)
                    {
                        // Warnings are joined with ", ": an empty text becomes "A", then "A, B".
                        WarningText = WarningText + ", ";
                    }
                    WarningText = WarningText + Resources.Resources.ConfigHibernationDD;
                    DraveFenInfo.LogInterval = DraveFenInfo.MinLogInterval;
                }
                if (ConfigWrapRadioButton.IsChecked)
                {
                    // record until stopped (wraparound)
                    DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.LOGGING_CONTINUOUS;
                }
                else
                {
                    // record to memory full (no wraparound)
                    DraveFenInfo.DeviceFlags &= ~DEVICE_FLAGS.LOGGING_CONTINUOUS;
                    // MaxReadingsRadioButton is shown only for profiles and takes the device
                    // maximum. Any count is then capped, so 9000 against a MaxReadings of 8031 is
                    // stored as 8031.
                    if (MaxReadingsRadioButton.IsChecked)
                    {
                        DraveFenInfo.NumReadingsConfig = DraveFenInfo.MaxReadings;
                    }
                    else
                    {
                        DraveFenInfo.NumReadingsConfig = (uint)ConfigReadingsCount.Value;
                    }
                    if (DraveFenInfo.NumReadingsConfig > DraveFenInfo.MaxReadings)
                    {
                        DraveFenInfo.NumReadingsConfig = DraveFenInfo.MaxReadings;
                    }
                }

                uint templog;
                // Interval in milliseconds from the spin and unit; for example, 2 minutes gives
                // 120000. A value below the device's MinLogInterval is replaced by the minimum and
                // noted in WarningText.
                templog = (uint)GetTimeSpan(LogIntervalValue, LogIntervalUnit).TotalMilliseconds;
                if (templog < DraveFenInfo.MinLogInterval)
                {
                    if (WarningText.Length > 0)
                    {
                        WarningText = WarningText + ", ";
                    }
                    WarningText = WarningText + Resources.Resources.LogIntervalMT;
                    DraveFenInfo.LogInterval = DraveFenInfo.MinLogInterval;
                }
                else
                {
                    DraveFenInfo.LogInterval = templog;
                }
                // The start delay is stored in milliseconds; during editing, the delay handler
                // holds it at or below maxdelay.
                DraveFenInfo.StartDelay = (uint)GetTimeSpan(DelayIntervalValue, DelayIntervalUnit).TotalMilliseconds;
                if (!PreserveDescription)
                {
                    // The code page is written under the same PreserveDescription condition as the
                    // user info.
                    DraveFenInfo.CodePage = (uint)codepage;
                }

                // The channel choice counts only when the channel radio buttons are enabled, which
                // LogChannelsCheck allows for multi-sensor devices; otherwise CH1 is stored.
                if (ConfigChannel1RadioButton.Enabled)
                {
                    if (ConfigChannel1RadioButton.CheckState == CheckState.Checked)
                    {
                        DraveFenInfo.DisplayChannels = DISPLAY_CHANNELS.CH1;
                    }
                    else if (ConfigChannel2RadioButton.CheckState == CheckState.Checked)
                    {
                        DraveFenInfo.DisplayChannels = DISPLAY_CHANNELS.CH2;
                    }
                    else
                    {
                        DraveFenInfo.DisplayChannels = DISPLAY_CHANNELS.ALL;
                    }
                }
                else
                {
                    DraveFenInfo.DisplayChannels = DISPLAY_CHANNELS.CH1;
                }
            }

            // locked
            if (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_LOCKED))
            {
                // On a password-locked device, any difference from the starting password flags or
                // text adds a warning; the new values are still written.
                if (oldflags.HasFlag(DEVICE_FLAGS.PASSWORD_ENABLED) != DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_ENABLED)
                    || oldflags.HasFlag(DEVICE_FLAGS.PASSWORD_DOWNLOAD) != DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_DOWNLOAD)
                    || oldpass != DraveFenInfo.Password)
                {
                    if (WarningText.Length > 0)
                    {
                        WarningText = WarningText + ", ";
                    }
                    WarningText = WarningText + Resources.Resources.PasswordLockedWarnMT;
                }
            }

            // Recomputes the days display from the final readings and interval.
            ChangeInterval();
        }

        /// <summary>
        /// Asks the user to confirm a date/time start that is less than two minutes away. The check
        /// runs only when messages are on and the time picker is visible. No or Cancel returns
        /// false, and every other path returns true. The dialog is placed at the control's
        /// horizontal centre and top edge, in its parent's coordinates.
        /// </summary>
        public bool CheckDateTime()
        {
            if (displaymsg)
            {
                DateTime TempTime;
                // Uses UTC for the same profile-to-USB case as ChangeConfiguration, so the
                // comparison is made in the same frame as nextstart.
                TempTime = (ApplyingProfile && currentinfo.DeviceModel == DEVICE_TYPE.LT_USB && currentinfo.DeviceType != DEVICE_TYPE.LT_PDF) ? DateTime.Now.ToUniversalTime() : DateTime.Now;
                // there might be no start date/time, MM setting
                if (StartTimePicker.Visible && nextstart < TempTime + TimeSpan.FromSeconds(120))
                {
                    DialogResult dialogResult;
                    int x;
                    int y;
                    x = this.Left + (this.Width / 2);
                    y = this.Top;
                    using (DecisionBox ConfirmBox = new DecisionBox(MessageString(Resources.Resources.DateTimePastM), Resources.Resources.DateTimePastMT, RadMessageIcon.Exclamation, Xposition: x, Yposition: y))
                    {
                        dialogResult = ConfirmBox.ShowDialog(this);
                    }
                    if (dialogResult == DialogResult.No || dialogResult == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
            }
            // whether or not displaymsg for this
            return true;
        }

        /// <summary>
        /// Warns when a download password is set but the configuration password is not. Answering
        /// No ticks the configuration box and returns false so the caller can stop; Yes or Cancel
        /// returns true and keeps the settings.
        /// </summary>
        public bool CheckPasswordEntry()
        {
            if (displaymsg && PasswordTextBox.Text.Length > 0 && PasswordDownloadCheckBox.Checked && !PasswordConfigureCheckBox.Checked)
            {
                DialogResult dialogResult;
                int x;
                int y;

                x = this.Left + (this.Width / 2);
                y = this.Top;

                using (DecisionBox ConfirmBox = new DecisionBox(MessageString(Resources.Resources.NoConfigPasswordM), Resources.Resources.ConfirmationMT, RadMessageIcon.Exclamation, Xposition: x, Yposition: y))
                {
                    dialogResult = ConfirmBox.ShowDialog(this);
                }
                if (dialogResult == DialogResult.No)
                {
                    PasswordConfigureCheckBox.Checked = true;
                    return false;
                }
            }
            // whether or not displaymsg for this
            return true;
        }

        /// <summary>
        /// True when no-wraparound logging asks for more than 7777 readings; TrixLargeSize and
        /// USricLargeSize do the same with 8031 and 8001.
        /// </summary>
        public bool TridLargeSize()
        {
            if (ConfigNoWrapRadioButton.IsChecked && ConfigReadingsCount.Value > 7777)
            {
                return true;
            }
            return false;
        }

        public bool TrixLargeSize()
        {
            if (ConfigNoWrapRadioButton.IsChecked && ConfigReadingsCount.Value > 8031)
            {
                return true;
            }
            return false;
        }

        public bool USricLargeSize()
        {
            if (ConfigNoWrapRadioButton.IsChecked && ConfigReadingsCount.Value > 8001)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recomputes the readings, and if needed the interval, after the days value changes. If
        /// the days exceed what the current readings and interval cover, readings become
        /// days*86400/interval rounded up. When that is more than MaxReadings, the interval is
        /// raised to the next multiple of 30 seconds and the loop tries again. Example: 10 s
        /// interval, 2 days, MaxReadings 8031: 17280 readings is too many, while 30 s gives 5760,
        /// which fits.
        /// </summary>
        private void ChangeDays()
        {
            if (!readingsadjust)
            {
                TimeSpan TempInterval;
                TempInterval = GetTimeSpan(LogIntervalValue, LogIntervalUnit);
                if ((int)ConfigDaysRecording.Value > TimeSpan.FromSeconds((int)ConfigReadingsCount.Value * TempInterval.TotalSeconds).TotalDays)
                {
                    bool valueset;
                    valueset = false;
                    while (!valueset)
                    {
                        double recordsf;
                        int recordin;
                        recordsf = TimeSpan.FromDays((int)ConfigDaysRecording.Value).TotalSeconds / TempInterval.TotalSeconds;
                        recordin = (int)recordsf;
                        if (recordsf > recordin)
                        {
                            recordin++;
                        }
                        if (recordin <= currentinfo.MaxReadings)
                        {
                            ConfigReadingsCount.Value = recordin;
                            // The possibly larger interval is written back through SetTimeSpan,
                            // which also picks the unit.
                            SetTimeSpan(TempInterval, LogIntervalValue, LogIntervalUnit);
                            valueset = true;
                        }
                        else
                        {
                            // Rounds up to the next 30-second step: 10 s becomes 30 s, 30 s
                            // becomes 60 s, and 45 s becomes 60 s.
                            TempInterval = TempInterval + TimeSpan.FromSeconds(30) - TimeSpan.FromSeconds(TempInterval.TotalSeconds % 30);
                        }
                    }
                }
                else
                {
                    // Days at or below the current span: readings are set to cover them, rounded
                    // up, and the interval is left alone. Example: 1 day at 7 s gives 12342.86, so
                    // 12343 readings, which still works out to 1 whole day in ChangeReadings. Zero
                    // days sets one reading.
                    if (ConfigDaysRecording.Value > 0)
                    {
                        double recordsf;
                        int recordin;
                        recordsf = (double)(ConfigDaysRecording.Value * 24 * 60 * 60) / TempInterval.TotalSeconds;
                        recordin = (int)recordsf;
                        if (recordsf > recordin)
                        {
                            recordin++;
                        }
                        // When the value changes, this assignment runs
                        // ConfigReadingsCount_ValueChanged, which caps the count at MaxReadings
                        // and recomputes days with readingsadjust set.
                        ConfigReadingsCount.Value = recordin;
                    }
                    else
                    {
                        ConfigReadingsCount.Value = 1;
                    }
                }
            }
        }

        /// change "days recording" from readings and interval
        private void ChangeInterval()
        {
            int readings;
            int TempDays;
            TimeSpan TempSpan;
            // any change to readings and days should be guarded against ReadingsChange and DaysChange handlers
            readingsadjust = true;
            // Days are readings times interval, truncated: 5760 readings at 30 s is 172800 s,
            // exactly 2 days, while 5000 readings at 30 s is 150000 s and shows as 1 day.
            readings = (int)ConfigReadingsCount.Value;
            TempSpan = GetTimeSpan(LogIntervalValue, LogIntervalUnit);
            TempSpan = TimeSpan.FromSeconds(readings * TempSpan.TotalSeconds);
            TempDays = (int)TempSpan.TotalDays;

            // check limits
            if (TempDays > ConfigDaysRecording.Maximum)
            {
                // Days are held to the spin editor's maximum, which InitializeComponent sets to
                // 1000000.
                ConfigDaysRecording.Value = ConfigDaysRecording.Maximum;
            }
            else
            {
                ConfigDaysRecording.Value = TempDays;
            }

            // Checks the value again after assignment and rewrites it if the editor did not keep
            // it.
            if ((int)ConfigDaysRecording.Value != TempDays)
            {
                if (TempDays > ConfigDaysRecording.Maximum)
                {
                    ConfigDaysRecording.Value = ConfigDaysRecording.Maximum;
                }
                else
                {
                    ConfigDaysRecording.Value = TempDays;
                }
            }

            // With a device duration limit, the unit label shows the limit text with %lu replaced
            // by the limit; otherwise it shows the plain days text.
            if (currentinfo.DurationLimit > 0)
            {
                ConfigDaySpanLabel2.Text = Resources.Resources.ConfigLimitDaysLT.Replace("%lu", currentinfo.DurationLimit.ToString());
            }
            else
            {
                ConfigDaySpanLabel2.Text = Resources.Resources.TimeSpanDaysLT;
            }

            // done; readings and days changes will run, but skip this
            readingsadjust = false;
        }

        /// <summary>
        /// The same days computation as ChangeInterval, without the maximum check or the label
        /// update; called from the readings handler after each readings change.
        /// </summary>
        private void ChangeReadings()
        {
            int readings;
            int TempDays;
            TimeSpan TempSpan;
            // any change to readings and days should be guarded against ReadingsChange and DaysChange handlers
            readingsadjust = true;
            readings = (int)ConfigReadingsCount.Value;
            TempSpan = GetTimeSpan(LogIntervalValue, LogIntervalUnit);
            TempSpan = TimeSpan.FromSeconds(readings * TempSpan.TotalSeconds);
            TempDays = (int)TempSpan.TotalDays;

            ConfigDaysRecording.Value = TempDays;
            if ((int)ConfigDaysRecording.Value != TempDays)
            {
                ConfigDaysRecording.Value = TempDays;
            }
            readingsadjust = false;
        }

        public void ClearDownloadPassword()
        {
            PasswordDownloadCheckBox.Checked = false;
        }

        /// <summary>
        /// Enables or disables the trip controls together. ConfigWrapRadioButton is not in the
        /// list, so its state comes from WrapLoggingState and SetConfigLocked.
        /// </summary>
        private void EnableControls(bool Enable)
        {
            // trip controls
            StartMethodDropDown.Enabled = Enable;
            ConfigPreStartCheckBox.Enabled = Enable;
            ConfigNoWrapRadioButton.Enabled = Enable;
            LogIntervalValue.Enabled = Enable;
            LogIntervalUnit.Enabled = Enable;
            DelayIntervalValue.Enabled = Enable;
            DelayIntervalUnit.Enabled = Enable;
            ConfigDaysRecording.Enabled = Enable;
            ConfigReadingsCount.Enabled = Enable;
        }

        /// <summary>
        /// Refreshes the days value from the current readings and interval before returning it.
        /// </summary>
        public int GetDaysRecording()
        {
            ChangeInterval();
            return (int)ConfigDaysRecording.Value;
        }

        public string GetPassword()
        {
            return PasswordTextBox.Text;
        }

        /// <summary>
        /// Cut to MaxUserInfo characters, as in ChangeConfiguration, so the host sees the same text
        /// that would be written.
        /// </summary>
        public string GetUserInfo()
        {
            if (RecorderIDTextBox.Text.Length > currentinfo.MaxUserInfo)
            {
                return RecorderIDTextBox.Text.Substring(0, (int)currentinfo.MaxUserInfo);
            }
            return RecorderIDTextBox.Text;
        }

        // Hide user info for a download only
        public void HideUserInfo()
        {
            // Unlike DisplayUserInfo, this leaves the battery label, the upgrade box and the
            // second text box untouched.
            this.RecorderIDTextBox.Visible = false;
            this.PasswordConfigureCheckBox.Visible = false;
            this.PasswordDownloadCheckBox.Visible = false;
            this.PasswordTextBox.Visible = false;
            this.ConfigPasswordLabel.Visible = false;
            this.ConfigRecorderIDLabel.Visible = false;
        }

        public void DisplayUserInfo(bool Visible)
        {
            this.RecorderIDTextBox.Visible = Visible;
            this.PasswordConfigureCheckBox.Visible = Visible;
            this.PasswordDownloadCheckBox.Visible = Visible;
            // The password box appears only when one of the two password options is ticked.
            this.PasswordTextBox.Visible = Visible && (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
            this.ConfigPasswordLabel.Visible = Visible;
            this.ConfigRecorderIDLabel.Visible = Visible;
        }

        private void LeaseCheck()
        {
            // The starts-remaining label appears only for lease-controlled devices with starts
            // left, and never for profiles; %d takes the count.
            if (currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.LEASE_CONTROL) && currentinfo.StartsRemaining > 0 && !IsProfile)
            {
                StartsRemainLabel.Text = Resources.Resources.StartsRemainingLT.Replace("%d", currentinfo.StartsRemaining.ToString());
                StartsRemainLabel.Visible = true;
            }
            else
            {
                StartsRemainLabel.Visible = false;
            }
        }

        /// <summary>
        /// Entry point for showing a device or profile. The ProductInfo is deep-copied, so changes
        /// made while loading, such as clamping NumReadingsConfig or raising MaxRecordDelay, leave
        /// the caller's object untouched. User settings load before trip settings, and
        /// settingsloaded stays false until the end so the interval and delay handlers ignore the
        /// loading. IsProfile is read by several steps, so it needs its value before this call.
        /// </summary>
        public void LoadLoggerSettings(ProductInfo Info, bool ShowBattery = true)
        {
            currentinfo = DeepClone(Info);
            settingsloaded = false;
            if (ShowBattery)
            {
                this.ConfigBatteryLabel.Visible = true;
            }
            else
            {
                this.ConfigBatteryLabel.Visible = false;
            }
            // mininterval and maxdelay are set here and again in LoadTripSettings, after
            // MaxRecordDelay may have been raised.
            mininterval = TimeSpan.FromMilliseconds(currentinfo.MinLogInterval);
            usricfirmware = (currentinfo.DeviceModel == DEVICE_TYPE.LT_USB);
            if (usricfirmware)
            {
                maxdelay = TimeSpan.FromMilliseconds(currentinfo.MaxRecordDelay);
            }
            else
            {
                maxdelay = TimeSpan.FromSeconds(64800);
            }
            LoadUserSettings();
            LoadTripSettings();

            // The upgrade box is shown when any of the three upgrade flags is present, and is
            // unticked when hidden so that UpgradeLogger reports false.
            if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.CAN_FORMAT_UPGRADE) || currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.TRID_CAN_FORMAT_UPGRADE_2) || currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_FORMAT_UPGRADE_3))
            {
                UpgradeCheckBox.Visible = true;
            }
            else
            {
                UpgradeCheckBox.Checked = false;
                UpgradeCheckBox.Visible = false;
            }
            if (!IsProfile)
            {
                MaxReadingsRadioButton.Visible = false;
            }
            else
            {
                MaxReadingsRadioButton.Visible = true;
            }
            SetToolTips();
            // Locked-configuration rules are applied after the trip settings, so they override the
            // enable states set while loading.
            SetConfigLocked(currentinfo);
            if (currentinfo.DeviceType == DEVICE_TYPE.LT_TRIPLE_DL)
            {
                EnableControls(false);
            }
            settingsloaded = true;
        }

        /// <summary>
        /// Decides whether the second-channel controls appear and whether they can be used.
        /// Profiles show them for the listed device types, connected devices show them only with
        /// MULTI_SENSOR, and they are enabled only with MULTI_SENSOR. Because
        /// RecorderID2TextBox.Visible is assigned twice, the second text box ends up shown only
        /// when enabled.
        /// </summary>
        private void LogChannelsCheck()
        {
            bool TempVisible;
            TempVisible = IsProfile && (currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOUB || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOBRDUSB
                                        || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOU13 || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOU13B || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOU13BRDUSB
                                        || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOU30B || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOU30BRDUSB || currentinfo.DeviceType == DEVICE_TYPE.LT_THERMORB);
            TempVisible = TempVisible || (!IsProfile && currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR));
            bool TempEnabled;
            TempEnabled = TempVisible && (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.MULTI_SENSOR));

            RecorderID2TextBox.Visible = TempVisible;
            RecorderID2TextBox.NullText = ChannelNullText.Replace("%S", "2");
            ChannelGroupBox.Visible = TempVisible;
            ConfigChannelLabel.Visible = TempVisible;
            ConfigChannelsBothRadioButton.Visible = TempVisible;
            ConfigChannel1RadioButton.Visible = TempVisible;
            ConfigChannel2RadioButton.Visible = TempVisible;

            RecorderID2TextBox.Visible = TempEnabled;
            ConfigChannelLabel.Enabled = TempEnabled;
            ConfigChannelsBothRadioButton.Enabled = TempEnabled;
            ConfigChannel1RadioButton.Enabled = TempEnabled;
            ConfigChannel2RadioButton.Enabled = TempEnabled;

            // When enabled, the device's DisplayChannels picks the radio button; otherwise channel
            // 1 is forced, matching the CH1 that ChangeConfiguration stores when these buttons are
            // disabled.
            if (TempEnabled)
            {
                RecorderIDTextBox.NullText = ChannelNullText.Replace("%S", "1");
                if (currentinfo.DisplayChannels == DISPLAY_CHANNELS.CH1)
                {
                    ConfigChannel1RadioButton.CheckState = CheckState.Checked;
                }
                else if (currentinfo.DisplayChannels == DISPLAY_CHANNELS.CH2)
                {
                    ConfigChannel2RadioButton.CheckState = CheckState.Checked;
                }
                else
                {
                    ConfigChannelsBothRadioButton.CheckState = CheckState.Checked;
                }
            }
            else
            {
                ConfigChannel1RadioButton.CheckState = CheckState.Checked;
                RecorderIDTextBox.NullText = "";
            }
        }

        /// <summary>
        /// Enables or hides configuration controls for a ProductInfo. Editing is blocked for a
        /// basic PDF device in a profile, or when the PDF info carries CONFIGURATION_LOCKED.
        /// Readings and days stay disabled for wraparound logging, and the delay controls are
        /// disabled for date/time starts. Wraparound capability is checked on currentinfo, not on
        /// Info.
        /// </summary>
        public void SetConfigLocked(ProductInfo Info)
        {
            bool Enable;
            Enable = true;
            if ((IsProfile && Info.DeviceType == DEVICE_TYPE.LT_PDF_BASIC) || (Info.PDFInfo != null && Info.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CONFIGURATION_LOCKED)))
            {
                Enable = false;
            }

            this.PasswordDownloadCheckBox.Visible = Enable;
            this.PasswordConfigureCheckBox.Visible = Enable;
            this.ConfigPasswordLabel.Visible = Enable;
            this.PasswordTextBox.Visible = Enable && (Info.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_ENABLED) || Info.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_DOWNLOAD));
            // Pre-start is shown only for button starts; date/time and hibernation starts hide it.
            this.ConfigPreStartCheckBox.Visible = Enable && Info.StartMethod != START_METHOD.DATE_TIME && !(Info.StartMethod == START_METHOD.BUTTON_SLEEP);
            this.StartMethodDropDown.Enabled = Enable;

            this.MaxReadingsRadioButton.Enabled = Enable;
            this.ConfigWrapRadioButton.Enabled = Enable && Functions.CanWraparound(currentinfo);
            this.ConfigNoWrapRadioButton.Enabled = Enable;
            this.ConfigDaysRecording.Enabled = Enable && !Info.DeviceFlags.HasFlag(DEVICE_FLAGS.LOGGING_CONTINUOUS);
            this.ConfigReadingsCount.Enabled = Enable && !Info.DeviceFlags.HasFlag(DEVICE_FLAGS.LOGGING_CONTINUOUS);

            this.LogIntervalValue.Enabled = Enable;
            this.LogIntervalUnit.Enabled = Enable;

            this.DelayIntervalValue.Enabled = (Enable && !(Info.StartMethod == START_METHOD.DATE_TIME));
            this.DelayIntervalUnit.Enabled = (Enable && !(Info.StartMethod == START_METHOD.DATE_TIME));
        }

        /// <summary>
        /// Fills the interval units in the order hours, minutes, seconds; SetTimeSpan relies on
        /// this order to prefer the largest exact unit. Hours is selected first.
        /// </summary>
        internal void LoadLogIntervalDD(DEVICE_TYPE Model)
        {
            LogIntervalUnit.Items.Clear();
            // LogInterval is multiplied by 1,000; stored in milliseconds
            LogIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanHoursLT, (int)TIME_UNIT.HOURS));
            LogIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanMinutesLT, (int)TIME_UNIT.MINUTES));
            LogIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanSecondsLT, (int)TIME_UNIT.SECONDS));
            LogIntervalUnit.SelectedIndex = 0;
        }

        /// <summary>
        /// Delay units are hours and minutes, with days first for LT_USB. Index 2 for USB and index
        /// 1 otherwise both select minutes.
        /// </summary>
        internal void LoadStartDelayDD(DEVICE_TYPE Model)
        {
            DelayIntervalUnit.Items.Clear();
            // StartDelay is multiplied by 1,000; stored in milliseconds
            if (Model == DEVICE_TYPE.LT_USB)
            {
                DelayIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanDaysLT, (int)TIME_UNIT.DAYS));
            }
            DelayIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanHoursLT, (int)TIME_UNIT.HOURS));
            DelayIntervalUnit.Items.Add(new RadListDataItem(Resources.Resources.TimeSpanMinutesLT, (int)TIME_UNIT.MINUTES));
            DelayIntervalUnit.SelectedIndex = Model == DEVICE_TYPE.LT_USB ? 2 : 1;
        }

        /// <summary>
        /// Lists only the start methods the device supports and selects the first. It then switches
        /// to the device's current method: to date/time directly, and to hibernation only if that
        /// is supported.
        /// </summary>
        private void LoadStartMethods()
        {
            StartMethodDropDown.Items.Clear();
            if (currentinfo.StartMethodSupported.HasFlag(START_METHOD.BUTTON))
            {
                StartMethodDropDown.Items.Add(new RadListDataItem(Resources.Resources.ConfigPushButtonDD, (int)START_SELECTION.PUSH_BUTTON));
            }
            if (currentinfo.StartMethodSupported.HasFlag(START_METHOD.DATE_TIME))
            {
                StartMethodDropDown.Items.Add(new RadListDataItem(Resources.Resources.ConfigDateTimeDD, (int)START_SELECTION.DATE_TIME));
            }
            if (currentinfo.StartMethodSupported.HasFlag(START_METHOD.BUTTON_SLEEP))
            {
                StartMethodDropDown.Items.Add(new RadListDataItem(Resources.Resources.ConfigHibernationDD, (int)START_SELECTION.HIBERNATION));
            }
            StartMethodDropDown.SelectedIndex = 0;
            if (currentinfo.StartMethod == START_METHOD.DATE_TIME)
            {
                StartMethodDropDown.SelectedValue = (int)START_SELECTION.DATE_TIME;
            }
            if (currentinfo.StartMethod == START_METHOD.BUTTON_SLEEP && currentinfo.StartMethodSupported.HasFlag(START_METHOD.BUTTON_SLEEP))
            {
                // use hibernation for start delay
                StartMethodDropDown.SelectedValue = (int)START_SELECTION.HIBERNATION;
            }
        }

        /// <summary>
        /// Fills the trip controls from currentinfo. The interval is set before the delay unit list
        /// is rebuilt, and the readings before the start method. The delay value is written only if
        /// its spin editor is enabled.
        /// </summary>
        private void LoadTripSettings()
        {
            // start here so user can download data if there's a load problem
            EnableControls(true);

            evenseconds = currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.EVEN_INTERVAL);
            mininterval = TimeSpan.FromMilliseconds(currentinfo.MinLogInterval);
            SetTimeSpan(TimeSpan.FromMilliseconds(currentinfo.LogInterval), LogIntervalValue, LogIntervalUnit);
            LoadStartDelayDD(currentinfo.DeviceModel);
            // MaxRecordDelay is raised to at least the per-type value from GetMaxRecordDelay, so a
            // device reporting less still allows that delay.
            if (currentinfo.MaxRecordDelay < GetMaxRecordDelay(currentinfo))
            {
                currentinfo.MaxRecordDelay = GetMaxRecordDelay(currentinfo);
            }
            // set the values
            usricfirmware = (currentinfo.DeviceModel == DEVICE_TYPE.LT_USB);
            if (usricfirmware)
            {
                maxdelay = TimeSpan.FromMilliseconds(currentinfo.MaxRecordDelay);
            }
            else
            {
                maxdelay = TimeSpan.FromSeconds(64800); // 18 hours
            }
            SetInitialReadings();
            LoadStartMethods();
            if (DelayIntervalValue.Enabled)
            {
                SetTimeSpan(TimeSpan.FromMilliseconds(currentinfo.StartDelay), DelayIntervalValue, DelayIntervalUnit);
            }
            // Devices that cannot wrap lose the wraparound option, and a wraparound selection is
            // moved to no-wraparound.
            if (!Functions.CanWraparound(currentinfo))
            {
                // disable wraparound for products without wraparound feature
                WrapLoggingState(false);
                if (ConfigWrapRadioButton.CheckState == CheckState.Checked)
                {
                    ConfigNoWrapRadioButton.CheckState = CheckState.Checked;
                }
            }
            else
            {
                WrapLoggingState(true);
            }
            // Errors in the pre-start, lease and channel steps are written to the trace, and
            // loading continues.
            try
            {
                SetPrestartCheck();
                LeaseCheck();
                LogChannelsCheck();
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.TraceError(exc.ToString());
            }
            // Trip controls are disabled again for LT_TRIPLE_DL, whose trip settings
            // ChangeConfiguration does not write.
            if (currentinfo.DeviceType == DEVICE_TYPE.LT_TRIPLE_DL)
            {
                EnableControls(false);
            }
        }

        /// <summary>
        /// Fills the user info, the password controls and the battery label from currentinfo.
        /// isinupdate is raised while text is set, so the text-change handlers skip their code-page
        /// checks and trimming.
        /// </summary>
        private void LoadUserSettings()
        {
            codepage = (int)currentinfo.CodePage;
            // Checks that an encoding exists for the device's code page; if GetEncoding throws, 0
            // is used instead.
            try
            {
                Encoding encoding = Encoding.GetEncoding(codepage);
            }
            catch
            {
                codepage = 0;
            }
            loaded = true;
            isinupdate = true;
            RecorderIDTextBox.Text = currentinfo.UserInfo.Length <= currentinfo.MaxUserInfo ? currentinfo.UserInfo : currentinfo.UserInfo.Substring(0, (int)currentinfo.MaxUserInfo);
            RecorderIDTextBox.MaxLength = (int)currentinfo.MaxUserInfo;
            RecorderID2TextBox.Text = currentinfo.UserInfo2.Length <= currentinfo.MaxUserInfo ? currentinfo.UserInfo2 : currentinfo.UserInfo2.Substring(0, (int)currentinfo.MaxUserInfo);
            RecorderID2TextBox.MaxLength = (int)currentinfo.MaxUserInfo;
            // Upgrade-capable devices start with password editing disabled; the upgrade box
            // handler can enable it.
            if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.CAN_FORMAT_UPGRADE))
            {
                PasswordState(false);
                UpgradeCheckBox.Visible = true;
            }
            else
            {
                PasswordState(true);
            }
            if (currentinfo.Password.Length > 0 && currentinfo.Password != FWPassword)
            {
                PasswordTextBox.Text = currentinfo.Password;
            }
            else
            {
                PasswordTextBox.Text = String.Empty;
            }
            isinupdate = false;
            // The password boxes follow the device flags only for devices without the upgrade
            // option; upgrade-capable devices keep the boxes' current state.
            if (!currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.CAN_FORMAT_UPGRADE))
            {
                PasswordDownloadCheckBox.Checked = currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_DOWNLOAD);
                PasswordConfigureCheckBox.Checked = currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_ENABLED);
                if (!currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_PASSWORD_DOWNLOAD))
                {
                    PasswordDownloadCheckBox.Visible = false;
                }
                else
                {
                    PasswordDownloadCheckBox.Visible = true;
                }
            }
            // A password-locked device keeps all three password controls disabled, overriding
            // PasswordState.
            PasswordTextBox.Enabled = !currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_LOCKED);
            PasswordDownloadCheckBox.Enabled = !currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_LOCKED);
            PasswordConfigureCheckBox.Enabled = !currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.PASSWORD_LOCKED);
            // Battery text is chosen in this order: BatteryVoltage 999 shows the indicator text in
            // red; Battery above 500 shows OK in green; 0 shows low in red; above 200 shows a
            // percentage in green; anything else shows a percentage in red. The percentage is
            // Battery divided by 10, so 350 shows 35 in green and 150 shows 15 in red.
            if (currentinfo.BatteryVoltage == 999)
            {
                ConfigBatteryLabel.Text = Resources.Resources.BatteryIndLT.Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                ConfigBatteryLabel.ForeColor = Color.DarkRed;
            }
            else if (currentinfo.Battery > 500)
            {
                try
                {
                    ConfigBatteryLabel.Text = Resources.Resources.BatteryOKLT.Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                    ConfigBatteryLabel.ForeColor = Color.DarkGreen;
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Trace.TraceError(exc.ToString());
                }

            }
            else if (currentinfo.Battery == 0)
            {
                ConfigBatteryLabel.Text = Resources.Resources.BatteryLowLT.Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                ConfigBatteryLabel.ForeColor = Color.DarkRed;
            }
            else if (currentinfo.Battery > 200)
            {
                ConfigBatteryLabel.Text = Resources.Resources.BatteryPercentLT.Replace("%P", Convert.ToInt32(currentinfo.Battery / 10).ToString()).Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                ConfigBatteryLabel.ForeColor = Color.DarkGreen;
            }
            else
            {
                ConfigBatteryLabel.Text = Resources.Resources.BatteryPercentLT.Replace("%P", Convert.ToInt32(currentinfo.Battery / 10).ToString()).Replace("%S", DraveFen.CustomControls.Resources.Resources.ProductName);
                ConfigBatteryLabel.ForeColor = Color.DarkRed;
            }
            // Raised after loading so the host can react to the loaded channel state.
            HandleChannelSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// The download password can be enabled only if the device has CAN_PASSWORD_DOWNLOAD.
        /// </summary>
        private void PasswordState(bool Enable)
        {
            PasswordTextBox.Enabled = Enable;
            PasswordConfigureCheckBox.Enabled = Enable;
            PasswordDownloadCheckBox.Enabled = (currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_PASSWORD_DOWNLOAD) & Enable);
        }

        /// <summary>
        /// Sets the readings controls from currentinfo, first holding NumReadingsConfig within 1 to
        /// MaxReadings. Wraparound devices show the full memory count with readings and days
        /// disabled. Otherwise the stored count is used, and a profile whose count equals
        /// MaxReadings selects the maximum option.
        /// </summary>
        private void SetInitialReadings() // for trip loading
        {
            ConfigMaxReadingsLabel.Text = Resources.Resources.ConfigMaxReadingsLT.Replace("%lu", currentinfo.MaxReadings.ToString());

            if (currentinfo.NumReadingsConfig > currentinfo.MaxReadings)
            {
                currentinfo.NumReadingsConfig = currentinfo.MaxReadings;
            }
            if (currentinfo.NumReadingsConfig < 1)
            {
                currentinfo.NumReadingsConfig = 1;
            }
            if (currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.LOGGING_CONTINUOUS))
            {
                // wraparound
                ConfigWrapRadioButton.IsChecked = true;
                ConfigDaysRecording.Enabled = false;
                ConfigReadingsCount.Enabled = false;
                SetMaxReadingsLimit(currentinfo.MaxReadings, currentinfo.MaxReadings, 0);
                ConfigReadingsCount.Value = currentinfo.MaxReadings;
                ChangeInterval();
            }
            else
            {
                if (IsProfile)
                {
                    if (currentinfo.MaxReadings != currentinfo.NumReadingsConfig)
                    {
                        // no wraparound, set readings to default
                        ConfigNoWrapRadioButton.IsChecked = true;
                    }
                    else
                    {
                        // maxiumum
                        MaxReadingsRadioButton.IsChecked = true;
                    }
                }
                else
                {
                    // default to device readings for no wraparound logging
                    ConfigNoWrapRadioButton.IsChecked = true;
                }
                ConfigDaysRecording.Enabled = true;
                ConfigReadingsCount.Enabled = true;
                SetMaxReadingsLimit(currentinfo.MaxReadings, currentinfo.NumReadingsConfig, 0);
                ConfigReadingsCount.Value = (currentinfo.NumReadingsConfig > currentinfo.MaxReadings) ? currentinfo.MaxReadings : currentinfo.NumReadingsConfig;
                ChangeInterval();
            }
        }

        /// <summary>
        /// Pre-start is ticked when its flag is set or pre-start readings exist, except for
        /// date/time starts.
        /// </summary>
        private void SetPrestartCheck()
        {
            if ((currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.ENABLED_PRESTART)) || (currentinfo.NumPrestartReadings > 0))
            {
                if (currentinfo.StartMethod != START_METHOD.DATE_TIME)
                {
                    // date time start can not have valid pre-start readings in 3.xx
                    ConfigPreStartCheckBox.Checked = true;
                    return;
                }
            }
            ConfigPreStartCheckBox.Checked = false;
        }

        /// <summary>
        /// Sets the readings spin editor's maximum to Max.
        /// </summary>
        private void SetMaxReadingsLimit(uint Max, uint Value, byte Bar)
        {
            ConfigReadingsCount.Maximum = Max;
        }

        /// <summary>
        /// Chooses the upgrade tooltip by device; the tests run in order, so a later match replaces
        /// an earlier one.
        /// </summary>
        private void SetToolTips()
        {
            if (currentinfo.DeviceType == DEVICE_TYPE.LT_THERMOC)
            {
                ReadingsTTControl.SetToolTip(UpgradeCheckBox, Resources.Resources.DownloadUpgradeTT.Replace("%S", Resources.Resources.ProductName));
            }
            if (currentinfo.DeviceType == DEVICE_TYPE.LT_TRIPLE_DL)
            {
                ReadingsTTControl.SetToolTip(UpgradeCheckBox, Resources.Resources.PasswordUpgradeTT.Replace("%S", Resources.Resources.ProductName));
            }
            if (currentinfo.DeviceModel == DEVICE_TYPE.LT_TRIPLE)
            {
                ReadingsTTControl.SetToolTip(UpgradeCheckBox, Resources.Resources.MinMaxUpgradeTT.Replace("%S", Resources.Resources.ProductName));
            }
        }

        /// <summary>
        /// Same result as DisplayUserInfo(true).
        /// </summary>
        public void ShowUserInfo()
        {
            this.RecorderIDTextBox.Visible = true;
            this.PasswordConfigureCheckBox.Visible = true;
            this.PasswordDownloadCheckBox.Visible = true;
            this.PasswordTextBox.Visible = (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
            this.ConfigPasswordLabel.Visible = true;
            this.ConfigRecorderIDLabel.Visible = true;
        }

        public bool UpgradeLogger()
        {
            return UpgradeCheckBox.Checked;
        }

        private void WrapLoggingState(bool Enable)
        {
            ConfigWrapRadioButton.Enabled = Enable;
        }

        private void ConfigDaysRecording_GotFocus(object sender, EventArgs e)
        {
        }

        // assumes any change in Days should change Readings, LogIntervalValue, and LogIntervalUnit, based on the current LogIntervalUnit
        private void ConfigDaysRecording_ValueChanged(object sender, EventArgs e)
        {
            // validity will be checked elsewhere
            ChangeDays();
        }

        private void ConfigReadingsCount_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Caps the readings at the device's MaxReadings before recomputing days; the capping
        /// assignment may raise this handler again with the capped value.
        /// </summary>
        private void ConfigReadingsCount_ValueChanged(object sender, EventArgs e)
        {
            if ((int)ConfigReadingsCount.Value > currentinfo.MaxReadings)
            {
                ConfigReadingsCount.Value = currentinfo.MaxReadings;
            }
            ChangeReadings();
        }

		/// <summary>
		/// Normalises the start delay after a spin or unit change. Stepping down from 1 hour or 24
		/// hours gives zero in the old unit, which becomes 59 minutes or 23 hours. Values above
		/// maxdelay are cut to it, and 60 minutes and 24 hours are rewritten so SetTimeSpan can
		/// show them in the larger unit. isinupdate keeps these rewrites from re-running this
		/// handler's logic.
		/// </summary>
		private void StartDelayTime_ValueChanged(object sender, EventArgs e)
        {
            if (settingsloaded && !isinupdate)
            {
                isinupdate = true;
                TimeSpan TempLogDelay;
                TempLogDelay = GetTimeSpan(DelayIntervalValue, DelayIntervalUnit);
                // handle 60 minutes to 1 hour
                if (TempLogDelay == notime)
                {
                    // Example: the delay shows 1 hour and is stepped down; the spin now reads 0
                    // hours and previousdelay is 1 hour, so 59 minutes is written back.
                    if (previousdelay == TimeSpan.FromHours(24))
                    {
                        TempLogDelay = TimeSpan.FromHours(23);
                    }
                    if (previousdelay == TimeSpan.FromHours(1))
                    {
                        TempLogDelay = TimeSpan.FromMinutes(59);
                    }
                }
                // check values
                if (TempLogDelay > maxdelay)
                {
                    // Example: with a maxdelay of 18 hours, 20 hours is set back to 18 hours.
                    SetTimeSpan(maxdelay, DelayIntervalValue, DelayIntervalUnit);
                }
                else if (TempLogDelay < notime)
                {
                    SetTimeSpan(notime, DelayIntervalValue, DelayIntervalUnit);
                }
                else
                {
                    // 1 hour increments above 60 minutes and one day increments above 24 hours
                    if (TempLogDelay == TimeSpan.FromMinutes(60) || TempLogDelay == TimeSpan.FromHours(24))
                    {
                        // 60 minutes becomes 1 hour; 24 hours becomes 1 day only where the list
                        // has a days unit, and otherwise stays 24 hours.
                        SetTimeSpan(TempLogDelay, DelayIntervalValue, DelayIntervalUnit);
                    }
                    if (TempLogDelay == TimeSpan.FromMinutes(59) || TempLogDelay == TimeSpan.FromHours(23))
                    {
                        SetTimeSpan(TempLogDelay, DelayIntervalValue, DelayIntervalUnit);
                    }
                }
                isinupdate = false;
            }
        }



        /// Set readings and Days Recording if units or LogIntervalValue changes (..._ValueChanged...)
        private void LogIntervalTime_ValueChanged(object sender, EventArgs e)
        {
            // Normalises the log interval after a spin or unit change, then updates days and
            // LogInterval and raises LogIntervalChanged. Zero after 24 h, 1 h or 1 min becomes 23
            // h, 59 min or 59 s, and values are held between mininterval and maxinterval. With
            // evenseconds, an odd count moves one more second in the direction of the change, so 5
            // s after 4 s becomes 6 s, and 5 s after 6 s becomes 4 s.
            if (settingsloaded && !isinupdate)
            {
                isinupdate = true;
                TimeSpan TempInterval;
                TempInterval = GetTimeSpan(LogIntervalValue, LogIntervalUnit);

                // handle 60 minutes to 1 hour
                if (TempInterval == notime)
                {
                    if (previousinterval == TimeSpan.FromHours(24))
                    {
                        TempInterval = TimeSpan.FromHours(23);
                    }
                    if (previousinterval == TimeSpan.FromHours(1))
                    {
                        TempInterval = TimeSpan.FromMinutes(59);
                    }
                    if (previousinterval == TimeSpan.FromMinutes(1))
                    {
                        TempInterval = TimeSpan.FromSeconds(59);
                    }
                }

                // adjust if needed and make sure it is in ranges
                if (TempInterval < mininterval)
                {
                    SetTimeSpan(mininterval, LogIntervalValue, LogIntervalUnit);
                }
                else if (TempInterval > maxinterval)
                {
                    SetTimeSpan(maxinterval, LogIntervalValue, LogIntervalUnit);
                }
                else
                {
                    // force even seconds if needed, for RH
                    if (evenseconds && TempInterval > previousinterval && ((TempInterval.TotalSeconds % 2) != 0))
                    {
                        TempInterval = TempInterval + TimeSpan.FromSeconds(1);
                        SetTimeSpan(TempInterval, LogIntervalValue, LogIntervalUnit);
                    }
                    if (evenseconds && TempInterval < previousinterval && ((TempInterval.TotalSeconds % 2) != 0))
                    {
                        TempInterval = TempInterval - TimeSpan.FromSeconds(1);
                        SetTimeSpan(TempInterval, LogIntervalValue, LogIntervalUnit);
                    }

                    // 59 s and whole-minute values are rewritten so SetTimeSpan shows them in the
                    // largest exact unit: 60 s becomes 1 minute, and 3600 s becomes 1 hour.
                    if (TempInterval.TotalSeconds == 59)
                    {
                        SetTimeSpan(TempInterval, LogIntervalValue, LogIntervalUnit);
                    }
                    // change 60 seconds to 1 minute, or 3600 to 1 hour or 24 to 1 day
                    if ((TempInterval.TotalSeconds % 60) == 0)
                    {
                        SetTimeSpan(TempInterval, LogIntervalValue, LogIntervalUnit);
                    }
                }
                // Runs for every accepted change, including clamped ones, so the days and the
                // LogInterval seconds follow what the controls now show.
                ChangeInterval();
                LogInterval = (int)GetTimeSpan(LogIntervalValue, LogIntervalUnit).TotalSeconds;
                HandleIntervalChanged(EventArgs.Empty);
                isinupdate = false;
            }
        }

        /// <summary>
        /// Records the interval before the change; the unit drop-down's changing event reaches this
        /// method through ConfigIntervalTime_ValueChanging.
        /// </summary>
        private void LogIntervalTime_ValueChanging(object sender, ValueChangingEventArgs e)
        {
            previousinterval = GetTimeSpan(LogIntervalValue, LogIntervalUnit);
        }

        /// <summary>
        /// Readings and days can be edited only for no-wraparound logging; the wrap button's
        /// handler sets the same states from the other side.
        /// </summary>
        private void ConfigNoWrapRadioButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ConfigDaysRecording.Enabled = ConfigNoWrapRadioButton.IsChecked;
            ConfigReadingsCount.Enabled = ConfigNoWrapRadioButton.IsChecked;
        }

        private void ConfigWrapRadioButton_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ConfigDaysRecording.Enabled = !ConfigWrapRadioButton.IsChecked;
            ConfigReadingsCount.Enabled = !ConfigWrapRadioButton.IsChecked;
        }

        private void LogIntervalTime_Enter(object sender, EventArgs e)
        {
        }

        private void StartDelayTime_Enter(object sender, EventArgs e)
        {
        }

        private void StartTimePicker_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the controls for the chosen start method. Button and hibernation starts show the
        /// delay and hide the date pickers, with pre-start turned off for hibernation. Date/time
        /// starts hide the delay and pre-start, zero the delay and load nextstart into the pickers.
        /// </summary>
        private void StartMethodDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (StartMethodDropDown.Items.Count > 0)
            {
                if (StartMethodDropDown.SelectedValue == null)
                {
                    // Designer seems to need this; nothing to do though
                }
                else if ((int)StartMethodDropDown.SelectedValue != (int)START_SELECTION.DATE_TIME)
                {
                    // not the start date/time
                    SetPrestartCheck();

                    ConfigPreStartCheckBox.Visible = true;
                    DelayIntervalValue.Visible = true;
                    DelayIntervalUnit.Visible = true;
                    DelayIntervalValue.Enabled = true;
                    DelayIntervalUnit.Enabled = true;
                    ConfigStartDelayLabel.Visible = true;
                    ConfigStartDelayLabelEnd.Visible = true;

                    DateTimeStartLabel.Visible = false;
                    StartDatePicker.Visible = false;
                    StartTimePicker.Visible = false;

                    if ((int)StartMethodDropDown.SelectedValue == (int)START_SELECTION.HIBERNATION)
                    {
                        ConfigPreStartCheckBox.Enabled = false;
                        ConfigPreStartCheckBox.Checked = false;
                    }
                    else
                    {
                        ConfigPreStartCheckBox.Enabled = true;
                        if (!IsProfile)
                        {
                            // A push-button start on firmware from 4.0 up to, but not including,
                            // 4.03 hides the delay and sets it to 0, except for profiles.
                            double versiondotnet = Functions.GetDouble(currentinfo.Version.Trim());
                            if (versiondotnet >= 4.0 && versiondotnet < 4.03)
                            {
                                // for 4.0 to 4.02 firmware, default is hibernation, now is delayed.
                                DelayIntervalValue.Visible = false;
                                DelayIntervalUnit.Visible = false;
                                DelayIntervalValue.Value = 0;
                            }
                        }
                    }
                }
                else
                {
                    // set min/max range
                    if (!ApplyingProfile)
                    {
                        // The picker range runs from two minutes ahead to maxdatetimestart days
                        // ahead; it is left unset while a profile is applied.
                        StartDatePicker.MinDate = DateTime.Now + TimeSpan.FromSeconds(120);
                        StartDatePicker.MaxDate = DateTime.Now + TimeSpan.FromDays(maxdatetimestart);
                        StartTimePicker.MinDate = DateTime.Now + TimeSpan.FromSeconds(120);
                        StartTimePicker.MaxDate = DateTime.Now + TimeSpan.FromDays(maxdatetimestart);
                    }

                    DateTime TempTime;
                    TempTime = (ApplyingProfile && currentinfo.DeviceModel == DEVICE_TYPE.LT_USB && currentinfo.DeviceType != DEVICE_TYPE.LT_PDF) ? DateTime.Now.ToUniversalTime() : DateTime.Now;

                    // A stored start outside that window is replaced by a time two minutes ahead,
                    // rounded up to the next whole minute: at 10:15:42, 10:17:42 plus 18 s gives
                    // 10:18:00.
                    if (currentinfo.NextStart < TempTime + TimeSpan.FromSeconds(120) || currentinfo.NextStart > TempTime + TimeSpan.FromDays(maxdatetimestart))
                    {
                        nextstart = TempTime + TimeSpan.FromSeconds(120) + TimeSpan.FromSeconds(60 - TempTime.Second);
                    }
                    else if (IsProfile && Editing && currentinfo.DeviceModel == DEVICE_TYPE.LT_USB && currentinfo.DeviceType != DEVICE_TYPE.LT_PDF) // PDF device only USB
                    {
                        // When a USB profile is being edited, the stored start is taken as UTC and
                        // converted to local time for the pickers, the reverse of the save in
                        // ChangeConfiguration.
                        nextstart = currentinfo.NextStart.AddMinutes(-LocalUTCOffset);
                    }
                    else
                    {
                        nextstart = currentinfo.NextStart;
                    }

                    // put nextstart into the pickers
                    StartDatePicker.Value = nextstart;
                    StartTimePicker.Value = nextstart;

                    // disable pre-start for the date/time start
                    DelayIntervalValue.Value = 0;
                    ConfigPreStartCheckBox.Checked = false;
                    ConfigPreStartCheckBox.Visible = false;
                    DelayIntervalValue.Visible = false;
                    DelayIntervalUnit.Visible = false;

                    ConfigStartDelayLabel.Visible = false;
                    ConfigStartDelayLabelEnd.Visible = false;

                    // show date and time pickers
                    DateTimeStartLabel.Visible = true;
                    StartDatePicker.Visible = true;
                    StartTimePicker.Visible = true;
                }
            }
        }

        /// <summary>
        /// Combines the date picker's date with the time picker's time into nextstart, then copies
        /// it to the time picker with datechanging set, so that picker's handler does not write
        /// back.
        /// </summary>
        private void StartDatePicker_ValueChanged(object sender, EventArgs e)
        {
            if (StartDatePicker.Visible)
            {
                if (!timechanging)
                {
                    // The date and time are joined as text and parsed back in the current culture;
                    // fractions of a second are dropped.
                    nextstart = DateTime.Parse(StartDatePicker.Value.ToString("yyyy/MM/dd ") + StartTimePicker.Value.ToString("HH:mm:ss"));
                    datechanging = true;
                    StartTimePicker.Value = nextstart;
                    datechanging = false;
                }
            }
        }

        /// <summary>
        /// The time picker's full value becomes nextstart and is pushed to the date picker while
        /// timechanging is set.
        /// </summary>
        private void StartTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (StartTimePicker.Visible)
            {
                if (!datechanging)
                {
                    nextstart = StartTimePicker.Value;
                    timechanging = true;
                    StartDatePicker.Value = nextstart;
                    timechanging = false;
                }
            }
        }

        /// <summary>
        /// Clears the whole password if any of its characters encodes, in the current codepage, to
        /// a first byte above 127.
        /// </summary>
        private void CheckPassword()
        {
            for (int i = 0; i < PasswordTextBox.Text.Length; i++)
            {
                if (Encoding.GetEncoding(codepage).GetBytes(PasswordTextBox.Text.Substring(i, 1))[0] > 127)
                {
                    PasswordTextBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Cuts a text box to MaxLength bytes in codepage. Example: text that encodes to 18 bytes
        /// with a MaxLength of 16 keeps the first 16 bytes, and if decoding those throws, 15 bytes
        /// are kept. Text within the limit is still encoded and decoded again, so characters the
        /// code page cannot hold may be replaced.
        /// </summary>
        private void TrimByteField(RadTextBoxControl TextBox, ushort MaxLength)
        {
            byte[] TempBytes = Encoding.GetEncoding(codepage).GetBytes(TextBox.Text);
            if (TempBytes.Length > MaxLength)
            {
                byte[] TempByteTrim = new byte[MaxLength];
                Array.Copy(TempBytes, TempByteTrim, MaxLength);
                try
                {
                    TextBox.Text = Encoding.GetEncoding(codepage).GetString(TempByteTrim);
                }
                catch
                {
                    byte[] TempByteTrim2 = new byte[MaxLength - 1];
                    Array.Copy(TempByteTrim, TempByteTrim2, MaxLength - 1);
                    TextBox.Text = Encoding.GetEncoding(codepage).GetString(TempByteTrim2);
                }
            }
            else
            {
                TextBox.Text = Encoding.GetEncoding(codepage).GetString(TempBytes);
            }
        }

        /// <summary>
        /// Each character that differs from the stored user info, or lies beyond it, is tested: a
        /// first byte above 127 in the input language's ANSI code page means non-ASCII text was
        /// typed. If that code page differs from codepage, the password is checked and codepage
        /// then switches. The text is finally trimmed to MaxUserInfo bytes.
        /// </summary>
        private void RecorderIDTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!isinupdate)
            {
                for (int i = 0; i < RecorderIDTextBox.Text.Length; i++)
                {
                    if (i < currentinfo.UserInfo.Length)
                    {
                        if (RecorderIDTextBox.Text.Substring(i, 1) != currentinfo.UserInfo.Substring(i, 1))
                        {
                            if (Encoding.GetEncoding(InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage).GetBytes(RecorderIDTextBox.Text.Substring(i, 1))[0] > 127)
                            {
                                if (InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage != codepage)
                                {
                                    // CheckPassword runs before the switch, so the password is
                                    // judged with the code page it was entered under.
                                    CheckPassword();
                                    codepage = InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Encoding.GetEncoding(InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage).GetBytes(RecorderIDTextBox.Text.Substring(i, 1))[0] > 127)
                        {
                            if (InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage != codepage)
                            {
                                CheckPassword();
                                codepage = InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage;
                            }
                        }
                    }
                }
                TrimByteField(RecorderIDTextBox, currentinfo.MaxUserInfo);
            }
        }

        /// <summary>
        /// An emptied password unticks both password options. New non-ASCII characters switch
        /// codepage as in the user-info handler, and the user info is trimmed again under the new
        /// code page. The password is then trimmed to MaxPassword bytes.
        /// </summary>
        private void PasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            if (!isinupdate)
            {
                if (PasswordTextBox.Text.Length == 0)
                {
                    this.PasswordConfigureCheckBox.Checked = false;
                    this.PasswordDownloadCheckBox.Checked = false;
                }

                for (int i = 0; i < PasswordTextBox.Text.Length; i++)
                {
                    if (i < currentinfo.Password.Length)
                    {
                        if (PasswordTextBox.Text.Substring(i, 1) != currentinfo.Password.Substring(i, 1))
                        {
                            if (Encoding.GetEncoding(InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage).GetBytes(PasswordTextBox.Text.Substring(i, 1))[0] > 127)
                            {
                                if (InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage != codepage)
                                {
                                    codepage = InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage;
                                    TrimByteField(RecorderIDTextBox, currentinfo.MaxUserInfo);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Encoding.GetEncoding(InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage).GetBytes(PasswordTextBox.Text.Substring(i, 1))[0] > 127)
                        {
                            if (InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage != codepage)
                            {
                                codepage = InputLanguage.CurrentInputLanguage.Culture.TextInfo.ANSICodePage;
                                TrimByteField(RecorderIDTextBox, currentinfo.MaxUserInfo);
                            }
                        }
                    }
                }
                TrimByteField(PasswordTextBox, currentinfo.MaxPassword);
            }
        }

        /// <summary>
        /// Applies the upgrade choice. For LT_THERMOC it enables the download password option; for
        /// LT_TRIPLE_DL it enables all password controls, or clears them when the box is unticked.
        /// Devices with SRIC_CAN_FORMAT_UPGRADE_3 rerun the interval check, and UpdateChanged is
        /// raised in every case.
        /// </summary>
        private void UpgradeCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (currentinfo.DeviceModel == DEVICE_TYPE.LT_THERMOC)
            {
                if (UpgradeCheckBox.Checked)
                {
                    PasswordDownloadCheckBox.Enabled = true;
                }
                else
                {
                    PasswordDownloadCheckBox.Checked = false;
                    PasswordDownloadCheckBox.Enabled = false;
                }
            }
            if (currentinfo.DeviceType == DEVICE_TYPE.LT_TRIPLE_DL)
            {
                // existing for 32/64K only
                if (UpgradeCheckBox.Checked)
                {
                    PasswordTextBox.Enabled = true;
                    PasswordConfigureCheckBox.Enabled = true;
                    PasswordDownloadCheckBox.Enabled = true;
                }
                else
                {
                    PasswordTextBox.Text = "";
                    PasswordTextBox.Enabled = false;
                    PasswordConfigureCheckBox.Checked = false;
                    PasswordConfigureCheckBox.Enabled = false;
                    PasswordDownloadCheckBox.Checked = false;
                    PasswordDownloadCheckBox.Enabled = false;
                }
            }
            if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_FORMAT_UPGRADE_3))
            {
                // Called with null arguments; the interval handler does not read them.
                LogIntervalTime_ValueChanged(null, null);
            }
            HandleUpdateChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Enables the text box for the selected channel, or both for the all-channels button, and
        /// raises ChannelSelectionChanged; skipped while isinupdate is set.
        /// </summary>
        private void Controls_ChannelSelectionChanged(object sender, StateChangedEventArgs args)
        {
            if (!isinupdate)
            {
                if (ConfigChannel1RadioButton.IsChecked)
                {
                    RecorderIDTextBox.Enabled = true;
                    RecorderID2TextBox.Enabled = false;
                }
                else if (ConfigChannel2RadioButton.IsChecked)
                {
                    RecorderIDTextBox.Enabled = false;
                    RecorderID2TextBox.Enabled = true;
                }
                else
                {
                    RecorderIDTextBox.Enabled = true;
                    RecorderID2TextBox.Enabled = true;
                }
                HandleChannelSelectionChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ticking the download password on a USB-model device other than LT_TRI or LT_PDF asks for
        /// confirmation when messages are on and loading is done; otherwise the answer counts as
        /// Yes. No or Cancel unticks the box, which runs this handler again for the unticked state.
        /// DownloadPW, the event and the password visibility then follow the box.
        /// </summary>
        private void PasswordDownloadCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if ((currentinfo.DeviceModel == DEVICE_TYPE.LT_USB) && 
                (currentinfo.DeviceType != DEVICE_TYPE.LT_TRI && currentinfo.DeviceType != DEVICE_TYPE.LT_PDF) &&
                PasswordDownloadCheckBox.Checked)
            {
                DialogResult dialogResult;
                dialogResult = DialogResult.Yes;
                if (displaymsg && settingsloaded)
                {
                    int x;
                    int y;
                    x = this.Left + (this.Width / 2);
                    y = this.Top;
                    using (DecisionBox ConfirmBox = new DecisionBox(MessageString(Resources.Resources.UsricDownloadPassM.Replace("%P", currentinfo.ProductID)), Resources.Resources.WarningMessageMT, RadMessageIcon.Exclamation, Xposition: x, Yposition: y))
                    {
                        dialogResult = ConfirmBox.ShowDialog(this);
                    }
                }
                if (dialogResult == DialogResult.No || dialogResult == DialogResult.Cancel)
                {
                    PasswordDownloadCheckBox.CheckState = CheckState.Unchecked;
                }
            }
            this.DownloadPW = PasswordDownloadCheckBox.Checked;
            HandleDownloadPWChanged(EventArgs.Empty);
            this.PasswordTextBox.Visible = (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
            this.ConfigPasswordLabel.Visible = (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
        }

        public void ReadingsUserData_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void PasswordConfigureCheckBox_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            PasswordTextBox.Visible = (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
            this.ConfigPasswordLabel.Visible = (PasswordDownloadCheckBox.Checked || PasswordConfigureCheckBox.Checked);
        }

        /// <summary>
        /// Longest start delay in milliseconds by device type: 65535000 (65535 seconds) by default
        /// and 3888000000 (45 days) for the listed types; both fit in a uint.
        /// </summary>
        private uint GetMaxRecordDelay(ProductInfo Info)
        {
            uint Device = 65535000;
            if (Info.DeviceType == DEVICE_TYPE.LT_THERMOUSB || Info.DeviceType == DEVICE_TYPE.LT_THERMOR || Info.DeviceType == DEVICE_TYPE.LT_THERMOU30 ||
                Info.DeviceType == DEVICE_TYPE.LT_THERMOU30USB || Info.DeviceType == DEVICE_TYPE.LT_THERMOR13 || Info.DeviceType == DEVICE_TYPE.LT_THERMOU20 || Functions.IsUTRED30(Info.DeviceType)
                || (Info.DeviceType == DEVICE_TYPE.LT_U14 || Info.DeviceType == DEVICE_TYPE.LT_U14REUSE || Info.DeviceType == DEVICE_TYPE.LT_HIBERNATE || currentinfo.DeviceType == DEVICE_TYPE.LT_PDF_BASIC || Info.DeviceType == DEVICE_TYPE.LT_THERMOBRD128 || Info.DeviceType == DEVICE_TYPE.LT_THERMORBRDUSB))
            {
                Device = 3888000000;
            }
            return Device;
        }

        /// <summary>
        /// Adapts a drop-down position event to the interval handler with null arguments; the two
        /// methods below forward in the same way.
        /// </summary>
        private void LogIntervalTime_ValueChanged2(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            LogIntervalTime_ValueChanged(sender, null);
        }

        private void StartDelayTime_ValueChanged2(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            StartDelayTime_ValueChanged(sender, null);
        }

        private void ConfigIntervalTime_ValueChanging(object sender, Telerik.WinControls.UI.Data.PositionChangingCancelEventArgs e)
        {
            LogIntervalTime_ValueChanging(sender, null);
        }

        /// <summary>
        /// Records the delay before the change so StartDelayTime_ValueChanged can tell a step down
        /// from 1 hour or 24 hours.
        /// </summary>
        private void DelayIntervalValue_ValueChanging(object sender, Telerik.WinControls.UI.ValueChangingEventArgs e)
        {
            previousdelay = GetTimeSpan(DelayIntervalValue, DelayIntervalUnit);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: creates the two group boxes and their children, applies localized
        /// resources and wires the events. The interval and delay spin editors and their unit lists
        /// each share one changed handler, and ValueChanging handlers capture the old values. The
        /// readings editor starts at 1 with a range of 1 to 8031, days go up to 1000000, and
        /// interval and delay values go up to 65535.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadingsUserData));
            this.ConfigRecorderIDLabel = new System.Windows.Forms.Label();
            this.ConfigUserInfoGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.RecorderID2TextBox = new Telerik.WinControls.UI.RadTextBoxControl();
            this.UpgradeCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.StartsRemainLabel = new System.Windows.Forms.Label();
            this.RecorderIDTextBox = new Telerik.WinControls.UI.RadTextBoxControl();
            this.PasswordDownloadCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.ConfigBatteryLabel = new System.Windows.Forms.Label();
            this.PasswordConfigureCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.PasswordTextBox = new Telerik.WinControls.UI.RadTextBoxControl();
            this.ConfigPasswordLabel = new System.Windows.Forms.Label();
            this.ConfigLoggingGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.ChannelGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.ConfigChannelLabel = new System.Windows.Forms.Label();
            this.ConfigChannel2RadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.ConfigChannel1RadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.ConfigChannelsBothRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.DelayIntervalUnit = new Telerik.WinControls.UI.RadDropDownList();
            this.DelayIntervalValue = new Telerik.WinControls.UI.RadSpinEditor();
            this.LogIntervalUnit = new Telerik.WinControls.UI.RadDropDownList();
            this.LogIntervalValue = new Telerik.WinControls.UI.RadSpinEditor();
            this.DateTimeStartLabel = new System.Windows.Forms.Label();
            this.MaxReadingsRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.ConfigNoWrapRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.DateTimeStartLabelEnd = new System.Windows.Forms.Label();
            this.ConfigStartDelayLabelEnd = new System.Windows.Forms.Label();
            this.ConfigIntervalLabelEnd = new System.Windows.Forms.Label();
            this.StartTimePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.StartDatePicker = new Telerik.WinControls.UI.RadDateTimePicker();
            this.ConfigReadingsCount = new Telerik.WinControls.UI.RadSpinEditor();
            this.ConfigDaysRecording = new Telerik.WinControls.UI.RadSpinEditor();
            this.ConfigStartDelayLabel = new System.Windows.Forms.Label();
            this.ConfigIntervalLabel = new System.Windows.Forms.Label();
            this.StartMethodDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.ConfigReadingsLabel = new System.Windows.Forms.Label();
            this.ConfigDaySpanLabel = new System.Windows.Forms.Label();
            this.ConfigWrapRadioButton = new Telerik.WinControls.UI.RadRadioButton();
            this.ConfigPreStartCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.ConfigDaySpanLabel2 = new System.Windows.Forms.Label();
            this.ConfigMaxReadingsLabel = new System.Windows.Forms.Label();
            this.ReadingsTTControl = new System.Windows.Forms.ToolTip(this.components);
            this.PanelContainer = new Telerik.WinControls.UI.RadScrollablePanelContainer();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigUserInfoGroup)).BeginInit();
            this.ConfigUserInfoGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RecorderID2TextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpgradeCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecorderIDTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordDownloadCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordConfigureCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigLoggingGroup)).BeginInit();
            this.ConfigLoggingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChannelGroupBox)).BeginInit();
            this.ChannelGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannel2RadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannel1RadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannelsBothRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayIntervalUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayIntervalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogIntervalUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogIntervalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxReadingsRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigNoWrapRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartTimePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDatePicker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigReadingsCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigDaysRecording)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartMethodDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWrapRadioButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigPreStartCheckBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ConfigRecorderIDLabel
            // 
            resources.ApplyResources(this.ConfigRecorderIDLabel, "ConfigRecorderIDLabel");
            this.ConfigRecorderIDLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigRecorderIDLabel.Name = "ConfigRecorderIDLabel";
            // 
            // ConfigUserInfoGroup
            // 
            resources.ApplyResources(this.ConfigUserInfoGroup, "ConfigUserInfoGroup");
            this.ConfigUserInfoGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ConfigUserInfoGroup.Controls.Add(this.RecorderID2TextBox);
            this.ConfigUserInfoGroup.Controls.Add(this.UpgradeCheckBox);
            this.ConfigUserInfoGroup.Controls.Add(this.StartsRemainLabel);
            this.ConfigUserInfoGroup.Controls.Add(this.RecorderIDTextBox);
            this.ConfigUserInfoGroup.Controls.Add(this.PasswordDownloadCheckBox);
            this.ConfigUserInfoGroup.Controls.Add(this.ConfigBatteryLabel);
            this.ConfigUserInfoGroup.Controls.Add(this.PasswordConfigureCheckBox);
            this.ConfigUserInfoGroup.Controls.Add(this.PasswordTextBox);
            this.ConfigUserInfoGroup.Controls.Add(this.ConfigPasswordLabel);
            this.ConfigUserInfoGroup.Controls.Add(this.ConfigRecorderIDLabel);
            this.ConfigUserInfoGroup.Name = "ConfigUserInfoGroup";
            // 
            // RecorderID2TextBox
            // 
            resources.ApplyResources(this.RecorderID2TextBox, "RecorderID2TextBox");
            this.RecorderID2TextBox.Name = "RecorderID2TextBox";
            // 
            // UpgradeCheckBox
            // 
            resources.ApplyResources(this.UpgradeCheckBox, "UpgradeCheckBox");
            this.UpgradeCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.UpgradeCheckBox.Name = "UpgradeCheckBox";
            this.UpgradeCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.UpgradeCheckBox_ToggleStateChanged);
            // 
            // StartsRemainLabel
            // 
            resources.ApplyResources(this.StartsRemainLabel, "StartsRemainLabel");
            this.StartsRemainLabel.BackColor = System.Drawing.Color.Transparent;
            this.StartsRemainLabel.ForeColor = System.Drawing.Color.DarkGreen;
            this.StartsRemainLabel.Name = "StartsRemainLabel";
            // 
            // RecorderIDTextBox
            // 
            resources.ApplyResources(this.RecorderIDTextBox, "RecorderIDTextBox");
            this.RecorderIDTextBox.Name = "RecorderIDTextBox";
            this.RecorderIDTextBox.TextChanged += new System.EventHandler(this.RecorderIDTextBox_TextChanged);
            // 
            // PasswordDownloadCheckBox
            // 
            resources.ApplyResources(this.PasswordDownloadCheckBox, "PasswordDownloadCheckBox");
            this.PasswordDownloadCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.PasswordDownloadCheckBox.Name = "PasswordDownloadCheckBox";
            this.PasswordDownloadCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.PasswordDownloadCheckBox_ToggleStateChanged);
            // 
            // ConfigBatteryLabel
            // 
            resources.ApplyResources(this.ConfigBatteryLabel, "ConfigBatteryLabel");
            this.ConfigBatteryLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigBatteryLabel.Name = "ConfigBatteryLabel";
            // 
            // PasswordConfigureCheckBox
            // 
            resources.ApplyResources(this.PasswordConfigureCheckBox, "PasswordConfigureCheckBox");
            this.PasswordConfigureCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.PasswordConfigureCheckBox.Name = "PasswordConfigureCheckBox";
            this.PasswordConfigureCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.PasswordConfigureCheckBox_ToggleStateChanged);
            // 
            // PasswordTextBox
            // 
            resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.TextChanged += new System.EventHandler(this.PasswordTextBox_TextChanged);
            // 
            // ConfigPasswordLabel
            // 
            resources.ApplyResources(this.ConfigPasswordLabel, "ConfigPasswordLabel");
            this.ConfigPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigPasswordLabel.Name = "ConfigPasswordLabel";
            // 
            // ConfigLoggingGroup
            // 
            resources.ApplyResources(this.ConfigLoggingGroup, "ConfigLoggingGroup");
            this.ConfigLoggingGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ConfigLoggingGroup.Controls.Add(this.ChannelGroupBox);
            this.ConfigLoggingGroup.Controls.Add(this.DelayIntervalUnit);
            this.ConfigLoggingGroup.Controls.Add(this.DelayIntervalValue);
            this.ConfigLoggingGroup.Controls.Add(this.LogIntervalUnit);
            this.ConfigLoggingGroup.Controls.Add(this.LogIntervalValue);
            this.ConfigLoggingGroup.Controls.Add(this.DateTimeStartLabel);
            this.ConfigLoggingGroup.Controls.Add(this.MaxReadingsRadioButton);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigNoWrapRadioButton);
            this.ConfigLoggingGroup.Controls.Add(this.DateTimeStartLabelEnd);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigStartDelayLabelEnd);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigIntervalLabelEnd);
            this.ConfigLoggingGroup.Controls.Add(this.StartTimePicker);
            this.ConfigLoggingGroup.Controls.Add(this.StartDatePicker);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigReadingsCount);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigDaysRecording);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigStartDelayLabel);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigIntervalLabel);
            this.ConfigLoggingGroup.Controls.Add(this.StartMethodDropDown);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigReadingsLabel);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigDaySpanLabel);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigWrapRadioButton);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigPreStartCheckBox);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigDaySpanLabel2);
            this.ConfigLoggingGroup.Controls.Add(this.ConfigMaxReadingsLabel);
            this.ConfigLoggingGroup.Name = "ConfigLoggingGroup";
            // 
            // ChannelGroupBox
            // 
            this.ChannelGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ChannelGroupBox.Controls.Add(this.ConfigChannelLabel);
            this.ChannelGroupBox.Controls.Add(this.ConfigChannel2RadioButton);
            this.ChannelGroupBox.Controls.Add(this.ConfigChannel1RadioButton);
            this.ChannelGroupBox.Controls.Add(this.ConfigChannelsBothRadioButton);
            resources.ApplyResources(this.ChannelGroupBox, "ChannelGroupBox");
            this.ChannelGroupBox.Name = "ChannelGroupBox";
            this.ChannelGroupBox.TabStop = false;
            // 
            // ConfigChannelLabel
            // 
            resources.ApplyResources(this.ConfigChannelLabel, "ConfigChannelLabel");
            this.ConfigChannelLabel.Name = "ConfigChannelLabel";
            // 
            // ConfigChannel2RadioButton
            // 
            resources.ApplyResources(this.ConfigChannel2RadioButton, "ConfigChannel2RadioButton");
            this.ConfigChannel2RadioButton.Name = "ConfigChannel2RadioButton";
            this.ConfigChannel2RadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.Controls_ChannelSelectionChanged);
            // 
            // ConfigChannel1RadioButton
            // 
            resources.ApplyResources(this.ConfigChannel1RadioButton, "ConfigChannel1RadioButton");
            this.ConfigChannel1RadioButton.Name = "ConfigChannel1RadioButton";
            this.ConfigChannel1RadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.Controls_ChannelSelectionChanged);
            // 
            // ConfigChannelsBothRadioButton
            // 
            resources.ApplyResources(this.ConfigChannelsBothRadioButton, "ConfigChannelsBothRadioButton");
            this.ConfigChannelsBothRadioButton.Name = "ConfigChannelsBothRadioButton";
            this.ConfigChannelsBothRadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.Controls_ChannelSelectionChanged);
            // 
            // DelayIntervalUnit
            // 
            resources.ApplyResources(this.DelayIntervalUnit, "DelayIntervalUnit");
            this.DelayIntervalUnit.AutoCompleteDisplayMember = null;
            this.DelayIntervalUnit.AutoCompleteValueMember = null;
            this.DelayIntervalUnit.DefaultItemsCountInDropDown = 4;
            this.DelayIntervalUnit.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.DelayIntervalUnit.Name = "DelayIntervalUnit";
            this.DelayIntervalUnit.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.StartDelayTime_ValueChanged);
            // 
            // DelayIntervalValue
            // 
            resources.ApplyResources(this.DelayIntervalValue, "DelayIntervalValue");
            this.DelayIntervalValue.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.DelayIntervalValue.Name = "DelayIntervalValue";
            this.DelayIntervalValue.TabStop = false;
            this.DelayIntervalValue.ValueChanged += new System.EventHandler(this.StartDelayTime_ValueChanged);
            this.DelayIntervalValue.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.DelayIntervalValue_ValueChanging);
            this.DelayIntervalValue.Enter += new System.EventHandler(this.StartDelayTime_Enter);
            // 
            // LogIntervalUnit
            // 
            resources.ApplyResources(this.LogIntervalUnit, "LogIntervalUnit");
            this.LogIntervalUnit.AutoCompleteDisplayMember = null;
            this.LogIntervalUnit.AutoCompleteValueMember = null;
            this.LogIntervalUnit.DefaultItemsCountInDropDown = 4;
            this.LogIntervalUnit.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.LogIntervalUnit.Name = "LogIntervalUnit";
            this.LogIntervalUnit.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.LogIntervalTime_ValueChanged);
            this.LogIntervalUnit.SelectedIndexChanging += new Telerik.WinControls.UI.Data.PositionChangingEventHandler(this.ConfigIntervalTime_ValueChanging);
            // 
            // LogIntervalValue
            // 
            resources.ApplyResources(this.LogIntervalValue, "LogIntervalValue");
            this.LogIntervalValue.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.LogIntervalValue.Name = "LogIntervalValue";
            this.LogIntervalValue.TabStop = false;
            this.LogIntervalValue.ValueChanged += new System.EventHandler(this.LogIntervalTime_ValueChanged);
            this.LogIntervalValue.ValueChanging += new Telerik.WinControls.UI.ValueChangingEventHandler(this.LogIntervalTime_ValueChanging);
            this.LogIntervalValue.Enter += new System.EventHandler(this.LogIntervalTime_Enter);
            // 
            // DateTimeStartLabel
            // 
            resources.ApplyResources(this.DateTimeStartLabel, "DateTimeStartLabel");
            this.DateTimeStartLabel.BackColor = System.Drawing.Color.Transparent;
            this.DateTimeStartLabel.Name = "DateTimeStartLabel";
            // 
            // MaxReadingsRadioButton
            // 
            resources.ApplyResources(this.MaxReadingsRadioButton, "MaxReadingsRadioButton");
            this.MaxReadingsRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.MaxReadingsRadioButton.Name = "MaxReadingsRadioButton";
            // 
            // ConfigNoWrapRadioButton
            // 
            resources.ApplyResources(this.ConfigNoWrapRadioButton, "ConfigNoWrapRadioButton");
            this.ConfigNoWrapRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.ConfigNoWrapRadioButton.Name = "ConfigNoWrapRadioButton";
            this.ConfigNoWrapRadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ConfigNoWrapRadioButton_ToggleStateChanged);
            // 
            // DateTimeStartLabelEnd
            // 
            resources.ApplyResources(this.DateTimeStartLabelEnd, "DateTimeStartLabelEnd");
            this.DateTimeStartLabelEnd.BackColor = System.Drawing.Color.Transparent;
            this.DateTimeStartLabelEnd.Name = "DateTimeStartLabelEnd";
            // 
            // ConfigStartDelayLabelEnd
            // 
            resources.ApplyResources(this.ConfigStartDelayLabelEnd, "ConfigStartDelayLabelEnd");
            this.ConfigStartDelayLabelEnd.BackColor = System.Drawing.Color.Transparent;
            this.ConfigStartDelayLabelEnd.Name = "ConfigStartDelayLabelEnd";
            // 
            // ConfigIntervalLabelEnd
            // 
            resources.ApplyResources(this.ConfigIntervalLabelEnd, "ConfigIntervalLabelEnd");
            this.ConfigIntervalLabelEnd.BackColor = System.Drawing.Color.Transparent;
            this.ConfigIntervalLabelEnd.Name = "ConfigIntervalLabelEnd";
            // 
            // StartTimePicker
            // 
            resources.ApplyResources(this.StartTimePicker, "StartTimePicker");
            this.StartTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.StartTimePicker.Name = "StartTimePicker";
            this.StartTimePicker.RootElement.MinSize = new System.Drawing.Size(100, 20);
            this.StartTimePicker.ShowUpDown = true;
            this.StartTimePicker.TabStop = false;
            this.StartTimePicker.Value = new System.DateTime(2014, 1, 7, 13, 53, 33, 339);
            this.StartTimePicker.ValueChanged += new System.EventHandler(this.StartTimePicker_ValueChanged);
            this.StartTimePicker.Enter += new System.EventHandler(this.StartTimePicker_Enter);
            // 
            // StartDatePicker
            // 
            resources.ApplyResources(this.StartDatePicker, "StartDatePicker");
            this.StartDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.StartDatePicker.Name = "StartDatePicker";
            this.StartDatePicker.RootElement.MinSize = new System.Drawing.Size(90, 20);
            this.StartDatePicker.TabStop = false;
            this.StartDatePicker.Value = new System.DateTime(2014, 1, 7, 13, 53, 33, 339);
            this.StartDatePicker.ValueChanged += new System.EventHandler(this.StartDatePicker_ValueChanged);
            // 
            // ConfigReadingsCount
            // 
            resources.ApplyResources(this.ConfigReadingsCount, "ConfigReadingsCount");
            this.ConfigReadingsCount.Maximum = new decimal(new int[] {
            8031,
            0,
            0,
            0});
            this.ConfigReadingsCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ConfigReadingsCount.Name = "ConfigReadingsCount";
            this.ConfigReadingsCount.NullableValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ConfigReadingsCount.TabStop = false;
            this.ConfigReadingsCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ConfigReadingsCount.ValueChanged += new System.EventHandler(this.ConfigReadingsCount_ValueChanged);
            this.ConfigReadingsCount.GotFocus += new System.EventHandler(this.ConfigReadingsCount_GotFocus);
            // 
            // ConfigDaysRecording
            // 
            resources.ApplyResources(this.ConfigDaysRecording, "ConfigDaysRecording");
            this.ConfigDaysRecording.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.ConfigDaysRecording.Name = "ConfigDaysRecording";
            this.ConfigDaysRecording.TabStop = false;
            this.ConfigDaysRecording.ValueChanged += new System.EventHandler(this.ConfigDaysRecording_ValueChanged);
            this.ConfigDaysRecording.GotFocus += new System.EventHandler(this.ConfigDaysRecording_GotFocus);
            // 
            // ConfigStartDelayLabel
            // 
            resources.ApplyResources(this.ConfigStartDelayLabel, "ConfigStartDelayLabel");
            this.ConfigStartDelayLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigStartDelayLabel.Name = "ConfigStartDelayLabel";
            // 
            // ConfigIntervalLabel
            // 
            resources.ApplyResources(this.ConfigIntervalLabel, "ConfigIntervalLabel");
            this.ConfigIntervalLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigIntervalLabel.Name = "ConfigIntervalLabel";
            // 
            // StartMethodDropDown
            // 
            resources.ApplyResources(this.StartMethodDropDown, "StartMethodDropDown");
            this.StartMethodDropDown.AutoCompleteDisplayMember = null;
            this.StartMethodDropDown.AutoCompleteValueMember = null;
            this.StartMethodDropDown.DefaultItemsCountInDropDown = 4;
            this.StartMethodDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.StartMethodDropDown.Name = "StartMethodDropDown";
            this.StartMethodDropDown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.StartMethodDropDown_SelectedIndexChanged);
            // 
            // ConfigReadingsLabel
            // 
            resources.ApplyResources(this.ConfigReadingsLabel, "ConfigReadingsLabel");
            this.ConfigReadingsLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigReadingsLabel.Name = "ConfigReadingsLabel";
            // 
            // ConfigDaySpanLabel
            // 
            resources.ApplyResources(this.ConfigDaySpanLabel, "ConfigDaySpanLabel");
            this.ConfigDaySpanLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigDaySpanLabel.Name = "ConfigDaySpanLabel";
            // 
            // ConfigWrapRadioButton
            // 
            resources.ApplyResources(this.ConfigWrapRadioButton, "ConfigWrapRadioButton");
            this.ConfigWrapRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.ConfigWrapRadioButton.Name = "ConfigWrapRadioButton";
            this.ConfigWrapRadioButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.ConfigWrapRadioButton_ToggleStateChanged);
            // 
            // ConfigPreStartCheckBox
            // 
            resources.ApplyResources(this.ConfigPreStartCheckBox, "ConfigPreStartCheckBox");
            this.ConfigPreStartCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.ConfigPreStartCheckBox.Name = "ConfigPreStartCheckBox";
            // 
            // ConfigDaySpanLabel2
            // 
            resources.ApplyResources(this.ConfigDaySpanLabel2, "ConfigDaySpanLabel2");
            this.ConfigDaySpanLabel2.BackColor = System.Drawing.Color.Transparent;
            this.ConfigDaySpanLabel2.Name = "ConfigDaySpanLabel2";
            // 
            // ConfigMaxReadingsLabel
            // 
            resources.ApplyResources(this.ConfigMaxReadingsLabel, "ConfigMaxReadingsLabel");
            this.ConfigMaxReadingsLabel.BackColor = System.Drawing.Color.Transparent;
            this.ConfigMaxReadingsLabel.Name = "ConfigMaxReadingsLabel";
            // 
            // PanelContainer
            // 
            resources.ApplyResources(this.PanelContainer, "PanelContainer");
            // 
            // ReadingsUserData
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ConfigLoggingGroup);
            this.Controls.Add(this.ConfigUserInfoGroup);
            this.Name = "ReadingsUserData";
            ((System.ComponentModel.ISupportInitialize)(this.ConfigUserInfoGroup)).EndInit();
            this.ConfigUserInfoGroup.ResumeLayout(false);
            this.ConfigUserInfoGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RecorderID2TextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpgradeCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecorderIDTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordDownloadCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordConfigureCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PasswordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigLoggingGroup)).EndInit();
            this.ConfigLoggingGroup.ResumeLayout(false);
            this.ConfigLoggingGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChannelGroupBox)).EndInit();
            this.ChannelGroupBox.ResumeLayout(false);
            this.ChannelGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannel2RadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannel1RadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigChannelsBothRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayIntervalUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DelayIntervalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogIntervalUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogIntervalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxReadingsRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigNoWrapRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartTimePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDatePicker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigReadingsCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigDaysRecording)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartMethodDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWrapRadioButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigPreStartCheckBox)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds components such as the tooltip; Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ConfigRecorderIDLabel;
        private RadGroupBox ConfigUserInfoGroup;
        private RadTextBoxControl RecorderIDTextBox;
        private System.Windows.Forms.Label ConfigPasswordLabel;
        private RadCheckBox PasswordDownloadCheckBox;
        private RadCheckBox PasswordConfigureCheckBox;
        private RadTextBoxControl PasswordTextBox;
        private RadGroupBox ConfigLoggingGroup;
        private RadRadioButton ConfigNoWrapRadioButton;
        private RadRadioButton ConfigWrapRadioButton;
        private RadCheckBox ConfigPreStartCheckBox;
        private RadSpinEditor ConfigDaysRecording;
        private System.Windows.Forms.Label ConfigDaySpanLabel;
        private System.Windows.Forms.Label ConfigDaySpanLabel2;
        private System.Windows.Forms.Label ConfigMaxReadingsLabel;
        private RadSpinEditor ConfigReadingsCount;
        private System.Windows.Forms.Label ConfigReadingsLabel;
        private RadDropDownList StartMethodDropDown;
        private System.Windows.Forms.Label ConfigIntervalLabel;
        private System.Windows.Forms.Label ConfigStartDelayLabel;
        private System.Windows.Forms.Label DateTimeStartLabel;
        private RadDateTimePicker StartDatePicker;
        private RadDateTimePicker StartTimePicker;
        private System.Windows.Forms.Label ConfigStartDelayLabelEnd;
        private System.Windows.Forms.Label ConfigIntervalLabelEnd;
        private System.Windows.Forms.Label DateTimeStartLabelEnd;
        private System.Windows.Forms.Label ConfigBatteryLabel;
        private System.Windows.Forms.Label StartsRemainLabel;
        private RadCheckBox UpgradeCheckBox;
        private System.Windows.Forms.ToolTip ReadingsTTControl;
        private RadRadioButton MaxReadingsRadioButton;
        private RadDropDownList DelayIntervalUnit;
        private RadSpinEditor DelayIntervalValue;
        private RadDropDownList LogIntervalUnit;
        private RadSpinEditor LogIntervalValue;
        private RadScrollablePanelContainer PanelContainer;
        private RadGroupBox ChannelGroupBox;
        private RadRadioButton ConfigChannel2RadioButton;
        private RadRadioButton ConfigChannel1RadioButton;
        private RadRadioButton ConfigChannelsBothRadioButton;
        private System.Windows.Forms.Label ConfigChannelLabel;
        private RadTextBoxControl RecorderID2TextBox;

    }
}
