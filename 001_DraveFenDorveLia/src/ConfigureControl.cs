/*
 * Shows the configuration state of one interface and logger: a group box holding a serial-number
 * label, a status picture and a progress bar with an error label inside it. OnLoad runs
 * LoadValues, which fills the state fields from IntTable and StringTable, hooks Click on every
 * child control and creates the timer that Start, Stop and Close depend on. SetTimetoComplete and
 * SetTimeout set the increment and timeout that TimerTick uses. TimerTick runs on the UI thread
 * and shares percentage, complete, displayed and started with Start, Stop, Update and
 * SetProgressText to animate the bar, detect a timeout and keep the finished text visible.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Color = System.Drawing.Color;
using DraveFen.SDK.DraveFenIO;


namespace DraveFen.DorveLia
{
    public partial class ConfigureControl : UserControl
    {
         /// <summary>
         /// Stored by SetTimetoComplete and the TimetoComplete setter; Start only checks it for
         /// zero and fills in a table default.
         /// </summary>
         int timetocomplete;
         /// <summary>
         /// Current bar position: Update and the timer branches write it, and TimerTick copies it
         /// into Value1.
         /// </summary>
         int percentage;
         /// <summary>
         /// Limit in whole seconds for the phase that is not yet complete; TimerTick compares it
         /// with the elapsed time since Start, and Start uses it to choose the timer interval.
         /// </summary>
         int timeout;
         /// <summary>
         /// Step added to percentage on each tick while not complete; SetTimetoComplete derives it.
         /// </summary>
         int increment;
         /// <summary>
         /// Chooses the TimerTick branch: when true the bar is driven toward the finished state,
         /// and when false it advances by increment until the timeout.
         /// </summary>
         bool complete;
         /// <summary>
         /// Counter for the phase after completion; once above its table threshold TimerTick only
         /// advances it. Because it is a byte, the += in TimerTick wraps modulo 256 in the default
         /// unchecked context.
         /// </summary>
         byte displayed;
         /// <summary>
         /// Set by Start; TimerTick subtracts it from DateTime.Now to measure elapsed time against
         /// timeout.
         /// </summary>
         DateTime started;
         /// <summary>
         /// Prefix that the LoggerText setter puts before every value; it is replaced for good once
         /// LoggerSmallFont is true.
         /// </summary>
         string loggerleadtext;
         /// <summary>
         /// Exists only between LoadValues and Close, so Start and Stop must be called in that
         /// window.
         /// </summary>
         System.Timers.Timer configuring;

        /// <summary>
        /// Language and culture are set before InitializeComponent so they are in place when the
        /// designer code applies its resources; GetLanguage runs afterwards, once the child
        /// controls exist.
        /// </summary>
        internal ConfigureControl()
        {

            InterfaceConversion.IntializeForNewLanguage(AllLanguages.GetCurrentLanguage(), InternalConstants.Culture);
            CultureInfo.ChangeDateTimeSettings(AllLanguages.GetCurrentLanguage(), InternalConstants.WindowsCulture);
            InitializeComponent();
            GetCurrentLanguage.GetLanguage(this);
            
        }

        public string InterfaceSN { get; set; }
        public string ProgressCompleteText { get; set; }
        /// <summary>
        /// Utilise and ProgressComplete are also changed by TimerTick, so callers reading them see
        /// the timer's latest result; the other flags are loaded in LoadValues and otherwise only
        /// stored here.
        /// </summary>
        public bool Utilise { get; set; }
        public bool LeaseExpire { get; set; }
        public bool ConfigPassword { get; set; }
        public DEVICE_TYPE DeviceModel { get; set; }
        public bool Selected { get; set; }
        public bool OriginalFW { get; set; }
        public bool ProgressComplete { get; set; }
        public int InterfaceProductIndex { get; set; }
        public bool LowBattery { get; set; }
        public bool UpgradeLogger { get; set; }
        public bool DateTimeStart { get; set; }
        public bool Disabled { get; set; }
        public bool LimitedUse { get; set; }
        public bool LoggerSmallFont { get; set; }

        /// <summary>
        /// Values are loaded here rather than in the constructor, so until the control loads the
        /// timer does not exist and the fields hold their defaults.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadValues();
        }

        /// <summary>
        /// Applied only when Telerik DPI scaling is on or the system is Windows 8.1 or later. The
        /// whole control is first scaled by MainForm.DpiScale on both axes. Then each direct child
        /// RadControl whose DpiScaleFactor differs from the monitor's effective DPI is scaled by
        /// that DPI combined with per-axis ratios of two table values over the control's own
        /// factor. Only direct children are visited, which here is the group box; its own children
        /// follow through Control.Scale.
        /// </summary>
        public void ScaleChildControls()
        {

            if (RadControl.EnableDpiScaling || Telerik.WinControls.NativeMethods.IsWindows8_1OrLater)
            {
                SizeF currentscale;
                SizeF newScale;

                currentscale = Telerik.WinControls.NativeMethods.GetMonitorDpi(Screen.FromControl(this), Telerik.WinControls.NativeMethods.DpiType.Effective);
                
                newScale = new SizeF(MainForm.DpiScale, MainForm.DpiScale);
                Scale(newScale);

                foreach (object ctrl in Controls)
            {
                
                if (ctrl as RadControl != null)
                {
                    RadControl Control;
                    Control = ctrl as RadControl;
                    if (currentscale != Control.RootElement.DpiScaleFactor)
                    {
                        SizeF newScale1;
                        newScale1 = currentscale;
                        float resultx;
                        SizeF tempvar = Control.RootElement.DpiScaleFactor;

                        resultx = IntTable.GetScaledInt(201036) / tempvar.Width;
                        float resulty;

                        tempvar = Control.RootElement.DpiScaleFactor;
                        resulty = IntTable.GetScaledInt(201040) / tempvar.Height;
                        // currentscale is reassigned here, so any later child is compared with and
                        // scaled by this product rather than the monitor DPI.
                        currentscale = TelerikDpiHelper.ScaleSizeF(newScale1, new SizeF(resultx, resulty));

                        Control.Scale(currentscale);

                    }
                }
               
            }

            }

        }


        /// <summary>
        /// Must run before Start, Stop or TimerTick. It resets every state field and flag from the
        /// tables and clears InterfaceSN.
        /// </summary>
        void LoadValues()
        {
            timetocomplete = IntTable.GetEnumValue(201044);
            percentage = IntTable.GetEnumValue(201048);
            timeout = IntTable.GetEnumValue(201052);
            displayed = (byte)IntTable.GetEnumValue(201056);
            complete = IntTable.GetEnumValue(201060) != 0;
            Utilise = IntTable.GetEnumValue(201064) != 0;
            LeaseExpire = IntTable.GetEnumValue(201068) != 0;
            ConfigPassword = IntTable.GetEnumValue(201072) != 0;
            Selected = IntTable.GetEnumValue(201076) != 0;
            OriginalFW = IntTable.GetEnumValue(201080) != 0;
            ProgressComplete = IntTable.GetEnumValue(201084) != 0;
            LowBattery = IntTable.GetEnumValue(201088) != 0;
            UpgradeLogger = IntTable.GetEnumValue(201092) != 0;
            DateTimeStart = IntTable.GetEnumValue(201096) != 0;
            InterfaceSN = string.Empty;
            loggerleadtext = StringTable.GetString(203012);
            DeviceModel = (DEVICE_TYPE)IntTable.GetEnumValue(201100);
            // Called once per load; calling it again would attach a second Click handler to every
            // control.
            WireAllControls(this);
            configuring = new System.Timers.Timer();
            // Lets the Elapsed events run through this control's ISynchronizeInvoke, so TimerTick
            // can update the child controls directly.
            configuring.SynchronizingObject = this;
        }

        /// <summary>
        /// Each of the image methods replaces only the picture and leaves the tooltip and the
        /// labels unchanged.
        /// </summary>
        internal void ActiveImage()
        {
            InterfaceImage.Image = Properties.Resources.usbinterfaceactive;
        }

        internal void BatteryImage()
        {
            InterfaceImage.Image = Properties.Resources.usbbatterycheck;
        }

        internal void ClearProgressBar()
        {
            ConfigureProgressBar.Text = string.Empty ;
            ConfigureProgressBar.Value1 = IntTable.GetEnumValue(201104);
            ConfigureProgressBar.Visible = IntTable.GetEnumValue(201108) != 0;
            ConfigureProgressBar.Value2 = IntTable.GetEnumValue(201112);
        }

        internal void DateTimeImage()
        {
            InterfaceImage.Image = Properties.Resources.usbdateimage;
        }

        internal void DisabeldImage()
        {
            InterfaceImage.Image = Properties.Resources.disabled;
        }

        /// <summary>
        /// Toggles the bar's and the label's visibility from the tables. The error label sits
        /// inside the progress bar, so it can only be seen while the bar is visible.
        /// </summary>
        internal void DisplayErrorMessage(string Error)
        {
            ConfigureProgressBar.Visible = IntTable.GetEnumValue(201116) != 0;
            ErrorMessageLabel.Visible = IntTable.GetEnumValue(201120) != 0;
            ErrorMessageLabel.Text = Error;
        }

        /// <summary>
        /// Can be called more than once; after the first call the null check skips it.
        /// </summary>
        public void Close()
        {
            if (configuring != null)
            {
                configuring.Dispose();
                configuring = null;
            }
        }

        internal void FailedImage()
        {
            InterfaceImage.Image = Properties.Resources.usberror;
        }

        internal void FinishedImage()
        {
            InterfaceImage.Image = Properties.Resources.usbfinish;
        }

        /// <summary>
        /// Both tooltip properties share the single ToolTip component and are keyed by the control
        /// they describe.
        /// </summary>
        internal string LoggerToolTipText
        {
            get { return InterfaceImageToolTip.GetToolTip(LoggerSNLabel); }
            set { InterfaceImageToolTip.SetToolTip(LoggerSNLabel,value); }
        }

        internal void HideProgress()
        {
            ConfigureProgressBar.Visible = IntTable.GetEnumValue(201124) != 0;
        }
        internal string ImageToolTipText
        {
            get { return InterfaceImageToolTip.GetToolTip(InterfaceImage); }
            set { InterfaceImageToolTip.SetToolTip(InterfaceImage, value); }
        }

        internal void InactiveImage()
        {
            InterfaceImage.Image = Properties.Resources.usbinterfaceinactive;
        }

        /// <summary>
        /// InterfaceSNLabel is the group box, so this reads and writes its caption.
        /// </summary>
        internal string InterfaceText
        {
            get { return InterfaceSNLabel.Text; }
            set { InterfaceSNLabel.Text = value; }
        }

        /// <summary>
        /// Places two table strings with the colour name between them in front of the current
        /// caption. Each call adds another prefix and does not replace an earlier one.
        /// </summary>
        internal void InterfaceTextColor(Color SetColor)
        {
            InterfaceSNLabel.Text = string.Concat(StringTable.GetString(203041), SetColor.Name, StringTable.GetString(15179), InterfaceSNLabel.Text);
            
        }

        internal void LockedImage()
        {
            InterfaceImage.Image = Properties.Resources.usblockimage ;
        }

        internal Color LoggerTextColor
        {
            set { LoggerSNLabel.ForeColor = value; }
        }

        /// <summary>
        /// The getter returns the full label text, with the lead text included, not the value that
        /// was assigned.
        /// </summary>
        internal string LoggerText
        {
            get { return LoggerSNLabel.Text; }
            set
            {
                if (LoggerSmallFont)
                {
                    loggerleadtext = StringTable.GetString(203068);
                }
                LoggerSNLabel.Text = loggerleadtext + value;
            }
        }
        
        internal void NotAppliedImage()
        {
            InterfaceImage.Image = Properties.Resources.usbnotapplied;
        }

        internal void PasswordImage()
        {
            InterfaceImage.Image = Properties.Resources.usbpassword;
        }

        /// <summary>
        /// Shows the finished text at once and resets percentage, so the next tick starts from the
        /// table value.
        /// </summary>
        internal void SetProgressText()
        {
            ConfigureProgressBar.Text = ProgressCompleteText;
            ConfigureProgressBar.Value1 = IntTable.GetEnumValue(201128);
            ConfigureProgressBar.Visible = IntTable.GetEnumValue(201132) != 0;
            ConfigureProgressBar.Value2 = IntTable.GetEnumValue(201136);
            percentage = IntTable.GetEnumValue(201140);
        }

        internal void SetTimeout(int Timeout)
        {
            timeout = Timeout;
        }

        /// <summary>
        /// Reads the timer's Interval, in milliseconds, from one of two table values depending on
        /// whether timeout exceeds a threshold, so SetTimetoComplete or SetTimeout should be called
        /// first. started is taken last and TimerTick measures elapsed time from it. Each call adds
        /// another Elapsed handler.
        /// </summary>
        internal void Start()
        {
            ConfigureProgressBar.Visible = IntTable.GetEnumValue(201144) != 0;
            percentage = IntTable.GetEnumValue(201148);
            complete = (IntTable.GetEnumValue(201152) != 0);
            ProgressComplete = (IntTable.GetEnumValue(201156) != 0);
            if (timetocomplete == 0)
            {
                timetocomplete = IntTable.GetEnumValue(201160);
            }

            this.configuring.Elapsed += new ElapsedEventHandler(TimerTick);

            this.configuring.Interval = timeout > IntTable.GetEnumValue(201164) ? IntTable.GetEnumValue(201172) : IntTable.GetEnumValue(201168);

            this.configuring.Enabled = (IntTable.GetEnumValue(201176) != 0);

            started = DateTime.Now;
            
            
        }


        /// <summary>
        /// Leaves the timer object in place but changes its interval and the complete and displayed
        /// state, so the next ticks follow the branch that these table values select.
        /// </summary>
        internal void Stop()
        {
            displayed = (byte)IntTable.GetEnumValue(201180);
            configuring.Interval = IntTable.GetDouble(201184);
            complete = (IntTable.GetEnumValue(201192) != 0);

        }

        /// <summary>
        /// Checks the branches in order: the display phase after completion (displayed above its
        /// threshold), then the completing phase (complete true), then the timed phase. When the
        /// form is closing, the state is overwritten first and the same tick then continues through
        /// the branches.
        /// </summary>
        void TimerTick(object source, ElapsedEventArgs e)
        {

            if (BaseForm.FormClose)
            {
                percentage = IntTable.GetEnumValue(201196);
                complete = IntTable.GetEnumValue(201200) != 0;
                configuring.Enabled = IntTable.GetEnumValue(201204) != 0;
                ProgressComplete = IntTable.GetEnumValue(201208) != 0;
            }
            if (displayed > IntTable.GetEnumValue(201212))
            {
                // Counts ticks while the finished text is shown; past the second threshold the
                // timer's Enabled flag and the counter are reset from the table.
                displayed += (byte)IntTable.GetEnumValue(201216);
                if (displayed > IntTable.GetEnumValue(201220))
                {
                    configuring.Enabled = IntTable.GetEnumValue(201224) != 0;
                    displayed = (byte)IntTable.GetEnumValue(201228);
                }
                else
                {
                    ConfigureProgressBar.Text = ProgressCompleteText;
                    ProgressComplete = IntTable.GetEnumValue(201232) != 0;
                    ConfigureProgressBar.Value1 = IntTable.GetEnumValue(201236);
                    ConfigureProgressBar.Visible = IntTable.GetEnumValue(201240) != 0;
                    ConfigureProgressBar.Value2 = IntTable.GetEnumValue(201244);
                }

            }
            else
            {

                if (complete)
                {
                    // Above the first threshold the finished text appears and displayed moves the
                    // control into the display phase. Lower values are stepped up to table values
                    // over later ticks.
                    if (percentage > IntTable.GetEnumValue(201248))
                    {
                        ConfigureProgressBar.Text = ProgressCompleteText;
                        ProgressComplete = IntTable.GetEnumValue(201252) != 0;
                        ConfigureProgressBar.Value1 = IntTable.GetEnumValue(201256);
                        ConfigureProgressBar.Visible = IntTable.GetEnumValue(201260) != 0;
                        ConfigureProgressBar.Value2 = IntTable.GetEnumValue(201264);
                        displayed = (byte)IntTable.GetEnumValue(201268);
                    }
                    else
                    {
                        if (percentage > IntTable.GetEnumValue(201272))
                        {
                            ConfigureProgressBar.Value1 = percentage;
                            percentage = IntTable.GetEnumValue(201276);
                        }
                        else
                        {
                            if (percentage > IntTable.GetEnumValue(201280))
                            {
                                percentage = IntTable.GetEnumValue(201284);
                                ConfigureProgressBar.Value1 = percentage;
                                ConfigureProgressBar.Text = string.Empty;
                            }
                            else
                            {
                                percentage = IntTable.GetEnumValue(201288);
                                ConfigureProgressBar.Value1 = percentage;
                                ConfigureProgressBar.Text = string.Empty;
                            }
                        }

                    }
                }
                else
                {

                    TimeSpan totaltime;

                    totaltime = DateTime.Now - started;

                    // TotalSeconds is truncated, so 4.9 seconds counts as 4 and the timeout is
                    // only passed once a full second beyond it has elapsed.
                    if ((int)totaltime.TotalSeconds > timeout)
                    {
                        complete = IntTable.GetEnumValue(201292) != 0;
                        Utilise = IntTable.GetEnumValue(201296) != 0;
                        ProgressComplete = IntTable.GetEnumValue(201300) != 0;
                        HideProgress();
                    }
                    else
                    {
                        if (percentage > IntTable.GetEnumValue(201304))
                        {
                            // Above the threshold the step is increment divided by a table value
                            // using integer division, which can give zero and hold the bar still.
                            // The result is capped at a table limit.
                            percentage += increment / IntTable.GetEnumValue(201308);
                            if (percentage > IntTable.GetEnumValue(201312))
                            {
                                percentage = IntTable.GetEnumValue(201316);
                            }
                        }
                        else
                        {
                            percentage += increment;
                            if (percentage > IntTable.GetEnumValue(201320))
                            {
                                percentage = IntTable.GetEnumValue(201324);
                            }
                        }
                        ConfigureProgressBar.Value1 = percentage;
                        ConfigureProgressBar.Text = string.Empty;
                    }

                }
            }

        }

        /// <summary>
        /// increment comes from integer division by seconds, so the remainder is dropped, and
        /// seconds of zero throws DivideByZeroException. The result is raised to a table minimum,
        /// and timeout is seconds times a table factor.
        /// </summary>
        internal void SetTimetoComplete(int seconds)
        {
            timetocomplete = seconds;
            increment = IntTable.GetEnumValue(201328) / seconds;
            if (increment < IntTable.GetEnumValue(201332))
            {
                increment = IntTable.GetEnumValue(201336);
            }
            timeout = seconds * IntTable.GetEnumValue(201340);
        }

        internal int TimetoComplete
        {
            set
            {
                timetocomplete = value;
            }
        }
       
        /// <summary>
        /// Sets only the stored value; the bar shows it on the next tick, and in the timed phase
        /// increment is added to it first.
        /// </summary>
        internal void Update(int Progress)
        {
            percentage = Progress;
            
        }


        /// <summary>
        /// Recurses through every descendant, so a click anywhere inside the control reaches
        /// Wired_Click.
        /// </summary>
        void WireAllControls(Control TopControl)
        {
            foreach (Control objcontrol in TopControl.Controls)
            {
                objcontrol.Click += new EventHandler(Wired_Click);
                if (objcontrol.HasChildren)
                {
                    WireAllControls(objcontrol);
                }
            }
        }

        void Wired_Click(object sender, EventArgs e)
        {
            // Sends this control as the sender, not the child that was clicked, so handlers see
            // the whole control.
            ClickedControl(this, EventArgs.Empty);
        }


    }


}
