/*
 * Edits one sensor alarm, either upper or lower: whether it is active, its threshold, and an
 * optional delay counted in log samples, either accumulative or consecutive. The caller calls
 * SetAlarmLimits first, then sets the properties and calls SetCurrentValues to push them into the
 * widgets. Later, GetCurrentValues reads the widgets back into AlertThreshold, AlertDelay and the
 * AlertControl flag bits. The toggle and value handlers show, hide or enable the dependent
 * widgets. Each of them reports to the parent AlarmTabsData through UpdateUsricAlarmControls,
 * passing whether this instance carries the UPPER_ALARM bit.
 */
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    [Designer(typeof(AlarmConfig), typeof(IRootDesigner))]
    public class AlarmConfig : UserControl
    {
        private AlarmTabsData parent;

        private static System.Resources.ResourceManager resm;

        private CultureInfo culture;

        private IContainer components;

        private RadCheckBox AlarmActiveCheck;

        private RadSpinEditor AlarmThreshold;

        private Label AlarmRangeLabel;

        private RadCheckBox AlarmDelayedCheck;

        private RadSpinEditor AlarmDelayCount;

        private Label AlarmDelayLabel;

        private RadDropDownList AlarmDelayType;

        private Label AlarmDelayedLabel;

        /// <summary>
        /// Set only by the activation checkbox handler, so it follows the checkbox state, including
        /// the forced toggles in SetCurrentValues.
        /// </summary>
        internal bool Active { get; private set; }
        /// <summary>
        /// Flag set: the constructor fixes the UPPER_ALARM or LOWER_ALARM bit, and GetCurrentValues
        /// sets or clears the enable, delay and consecutive bits one at a time so that bit
        /// survives.
        /// </summary>
        internal DraveFenIO.ALERT_CONTROL AlertControl { get; set; }
        /// <summary>
        /// Stored as one less than the spin count shown: a count of 5 is stored as 4.
        /// </summary>
        internal ushort AlertDelay { get; set; }
        internal double AlertThreshold { get; set; }
        internal DraveFenIO.SENSOR_SCALE ValueScale { get; set; }
        /// <summary>
        /// Seconds per log sample, multiplied by the delay count in SetIntervalText to show the
        /// delay as a duration.
        /// </summary>
        internal int LogInterval { get; set; }

        /// <summary>
        /// MaxDelayCount replaces the designer maximum of the delay spin editor and caps the stored
        /// AlertDelay at MaxDelayCount minus one.
        /// </summary>
        internal AlarmConfig(
                               AlarmTabsData ParentControl,
            bool Upper,
            int MaxDelayCount = 256)
        {
            InitializeComponent();
            this.culture = Thread.CurrentThread.CurrentUICulture;
            parent = ParentControl;
            AlarmDelayCount.Maximum = MaxDelayCount;
            AlertDelay = 1;
            AlertThreshold = 0.0;
            AlarmDelayType.SelectedIndex = 0;
            ValueScale = ParentControl.ValueScale;
            if (Upper)
                AlertControl = DraveFenIO.ALERT_CONTROL.UPPER_ALARM;
            else
                AlertControl = DraveFenIO.ALERT_CONTROL.LOWER_ALARM;
            // The unit label shows the disabled text until the alarm is activated.
            AlarmRangeLabel.Text = Resources.Resources.ReportDisabledLT;
            // The designer items are replaced with localized ones; index 0 must stay accumulative
            // and index 1 consecutive, because both value methods map DELAY_TYPE_CONSEC to index
            // 1.
            AlarmDelayType.Items.Clear();
            AlarmDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmAccumLT));
            AlarmDelayType.Items.Add(new RadListDataItem(Resources.Resources.TicAlarmConsecLT));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ScaleChildControls();
        }

        /// <summary>
        /// On the listed Windows versions, each direct RadControl child whose DPI scale factor
        /// differs from the monitor's is scaled by the monitor DPI divided component-wise by that
        /// factor. The divided value is kept in the loop variable for the next children.
        /// </summary>
        public void ScaleChildControls()
        {
            if (TelerikHelper.IsWindows8OrLower || TelerikHelper.IsWindows10CreatorsUpdateOrHigher)
            {
                SizeF using_monitor_DPI = NativeMethods.GetMonitorDpi(Screen.FromControl((Control)this), NativeMethods.DpiType.Effective);
                foreach (object control in this.Controls)
                {
                    if (control is RadControl)
                    {
                        RadControl radControl = control as RadControl;
                        if (using_monitor_DPI != radControl.RootElement.DpiScaleFactor)
                        {
                            using_monitor_DPI = TelerikDpiHelper.ScaleSizeF(using_monitor_DPI, new SizeF(1f / radControl.RootElement.DpiScaleFactor.Width, 1f / radControl.RootElement.DpiScaleFactor.Height));
                            radControl.Scale(using_monitor_DPI);
                        }
                    }
                }
            }
        }

        internal void GetCurrentValues()
        {
            AlertThreshold = (double)AlarmThreshold.Value;
            // The cast to ushort holds because the spin count is at least its minimum and at most
            // its maximum: a count of 256 gives 255.
            AlertDelay = (ushort)(AlarmDelayCount.Value - decimal.One);
            if (AlarmActiveCheck.Checked)
                AlertControl |= DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
            else
                AlertControl &= ~DraveFenIO.ALERT_CONTROL.ENABLE_ALERT;
            if (AlarmDelayedCheck.Checked)
                AlertControl |= DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;
            else
                AlertControl &= ~DraveFenIO.ALERT_CONTROL.ENABLE_DELAY;
            if (AlarmDelayType.SelectedIndex == 1)
                AlertControl |= DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;
            else
                AlertControl &= ~DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC;
        }

        /// <summary>
        /// Call before SetCurrentValues, which clamps the threshold into these bounds.
        /// </summary>
        internal void SetAlarmLimits(double Minimum, double Maximum)
        {
            AlarmThreshold.Maximum = (decimal)Maximum;
            AlarmThreshold.Minimum = (decimal)Minimum;
        }

        internal void SetCurrentValues()
        {
            try
            {
                // The threshold is clamped into the editor's range before Value is assigned. With
                // limits -20 to 50, a stored 80 becomes 50.
                if (AlertThreshold > (double)AlarmThreshold.Maximum)
                    AlertThreshold = (double)AlarmThreshold.Maximum;
                if (AlertThreshold < (double)AlarmThreshold.Minimum)
                    AlertThreshold = (double)AlarmThreshold.Minimum;
                // Capping at Maximum minus one keeps AlertDelay + 1 within the editor: with
                // Maximum 256, a stored 300 becomes 255 and is shown as 256.
                if ((decimal)AlertDelay >= AlarmDelayCount.Maximum)
                    AlertDelay = (ushort)(AlarmDelayCount.Maximum - decimal.One);
                AlarmThreshold.Value = (decimal)AlertThreshold;
                // A stored 0 is shown as 2 rather than 1, the designer's minimum count. A stored 4
                // is shown as 5.
                AlarmDelayCount.Value = (decimal)(AlertDelay > 0 ? AlertDelay + 1 : 2);
                // Checking and then unchecking each box makes its ToggleStateChanged handler run
                // even if it was already unchecked. That resets visibility, enabling and labels
                // before the flags are applied.
                AlarmDelayedCheck.Checked = true;
                AlarmDelayedCheck.Checked = false;
                AlarmActiveCheck.Checked = true;
                AlarmActiveCheck.Checked = false;
                // The delay checkbox is restored only when the alert itself is enabled.
                if (AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                {
                    this.AlarmActiveCheck.Checked = true;
                    if (AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                        AlarmDelayedCheck.Checked = true;
                    if (this.ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                        AlarmRangeLabel.Text = "°F";
                    else if (this.ValueScale == DraveFenIO.SENSOR_SCALE.KELVIN)
                        AlarmRangeLabel.Text = "K";
                    else
                        AlarmRangeLabel.Text = "°C";
                }
                else
                {
                    AlarmRangeLabel.Text = Resources.Resources.ReportDisabledLT;
                }
                if (AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC))
                    AlarmDelayType.SelectedIndex = 1;
                else
                    AlarmDelayType.SelectedIndex = 0;
                this.SetIntervalText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills "%s" in the localized template with the delay duration, LogInterval × count
        /// seconds. For example, 60 × 5 gives 300 s, shown as 5 minutes. A LogInterval of 0 gives
        /// the "no time" text.
        /// </summary>
        internal void SetIntervalText()
        {
            if (this.AlarmDelayedCheck.Checked)
                AlarmDelayLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s", TimeSpanShort(TimeSpan.FromSeconds((double)(LogInterval * AlarmDelayCount.Value)), true));
            else
                AlarmDelayLabel.Text = Resources.Resources.TridDelayedLT.Replace("%s", Resources.Resources.NoTimeLT);
        }

        /// <summary>
        /// Lets the parent allow or block activating this alarm.
        /// </summary>
        internal void UpdateActiveEnabling(bool Enable)
        {
            AlarmActiveCheck.Enabled = Enable;
        }

        private void AlarmActiveCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            Active = AlarmActiveCheck.Checked;
            AlarmDelayCount.Visible = AlarmActiveCheck.Checked;
            AlarmDelayedLabel.Visible = AlarmActiveCheck.Checked;
            AlarmDelayedCheck.Visible = AlarmActiveCheck.Checked;
            AlarmDelayType.Visible = AlarmActiveCheck.Checked;
            AlarmThreshold.Enabled = AlarmActiveCheck.Checked;
            if (AlarmActiveCheck.Checked)
            {
                if (this.ValueScale == DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                    AlarmRangeLabel.Text = "°F";
                else if (this.ValueScale == DraveFenIO.SENSOR_SCALE.KELVIN)
                    AlarmRangeLabel.Text = "K";
                else
                    AlarmRangeLabel.Text = "°C";
            }
            else
            {
                // Unchecking the delay box here runs its own handler, which hides the delay label
                // and disables the count and type.
                AlarmDelayedCheck.Checked = false;
                AlarmRangeLabel.Text = Resources.Resources.ReportDisabledLT;
            }
            this.parent.UpdateUsricAlarmControls(this.AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.UPPER_ALARM));
        }

        private void AlarmThreshold_ValueChanged(object sender, EventArgs e)
        {
            // Fires on programmatic changes too, including the assignment in SetCurrentValues.
            this.parent.UpdateUsricAlarmControls(this.AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.UPPER_ALARM));
        }

        private void AlarmDelayedCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The text is refreshed before the label is shown, so it never appears stale.
            SetIntervalText();
            AlarmDelayLabel.Visible = AlarmDelayedCheck.Checked;
            AlarmDelayCount.Enabled = AlarmDelayedCheck.Checked;
            AlarmDelayType.Enabled = AlarmDelayedCheck.Checked;
            this.parent.UpdateUsricAlarmControls(this.AlertControl.HasFlag(DraveFenIO.ALERT_CONTROL.UPPER_ALARM));
        }

        private void AlarmDelayCount_ValueChanged(object sender, EventArgs e)
        {
            SetIntervalText();
        }

        private void AlarmDelayType_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Formats the duration in the largest unit that divides it exactly, with a non-breaking
        /// space (char 160) before the unit. For example, 7200 s is not a whole number of days but
        /// is a whole number of hours, so it gives 2 hours. Fractional seconds show as decimals,
        /// such as 1.5 seconds.
        /// </summary>
        private static string TimeSpanShort(
            TimeSpan TSValue,
            bool ShowNone = false)
        {
            // When ShowNone is false, zero falls into the days branch, where TotalDays is 0, so
            // the result is an empty string. A value below one second that is not zero also
            // returns empty.
            if ((TSValue == TimeSpan.FromSeconds(0.0)) && ShowNone)
                return Resources.Resources.NoTimeLT;
            string str = "";
            if (TSValue.TotalMinutes % 1440.0 == 0.0)
            {
                if (TSValue.TotalDays == 1.0)
                    str = $" 1{(char)160}{Resources.Resources.TimeSpanDayLT}";
                if (TSValue.TotalDays > 1.0)
                    str = $" {TSValue.TotalDays}{(char)160}{Resources.Resources.TimeSpanDaysLT}";
            }
            else if (TSValue.TotalSeconds % 3600.0 == 0.0)
            {
                if (TSValue.TotalHours == 1.0)
                    str = $" 1{(char)160}{Resources.Resources.TimeSpanHourLT}";
                if (TSValue.TotalHours > 1.0)
                    str = $" {TSValue.TotalHours}{(char)160}{Resources.Resources.TimeSpanHoursLT}";
            }
            else if (TSValue.TotalSeconds % 60.0 == 0.0)
            {
                if (TSValue.TotalMinutes == 1.0)
                    str = $" 1{(char)160}{Resources.Resources.TimeSpanMinuteLT}";
                if (TSValue.TotalMinutes > 1.0)
                    str = $" {TSValue.TotalMinutes}{(char)160}{Resources.Resources.TimeSpanMinutesLT}";
            }
            else
            {
                if (TSValue.TotalSeconds == 1.0)
                    str = $" 1{(char)160}{Resources.Resources.TimeSpanSecondLT}";
                if (TSValue.TotalSeconds > 1.0)
                    str = $" {TSValue.TotalSeconds}{(char)160}{Resources.Resources.TimeSpanSecondsLT}";
            }
            // Removes the leading space that every branch adds.
            return str.TrimStart(Array.Empty<char>());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child widgets and wires the handlers. The delay maximum and
        /// item texts set here are replaced by the constructor, and the threshold range by
        /// SetAlarmLimits.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlarmConfig));
            RadListDataItem radListDataItem1 = new RadListDataItem();
            RadListDataItem radListDataItem2 = new RadListDataItem();
            AlarmActiveCheck = new RadCheckBox();
            AlarmThreshold = new RadSpinEditor();
            AlarmRangeLabel = new Label();
            AlarmDelayedCheck = new RadCheckBox();
            AlarmDelayCount = new RadSpinEditor();
            AlarmDelayLabel = new Label();
            AlarmDelayType = new RadDropDownList();
            AlarmDelayedLabel = new Label();
            ((ISupportInitialize)AlarmActiveCheck).BeginInit();
            ((ISupportInitialize)AlarmThreshold).BeginInit();
            ((ISupportInitialize)AlarmDelayedCheck).BeginInit();
            ((ISupportInitialize)AlarmDelayCount).BeginInit();
            ((ISupportInitialize)AlarmDelayType).BeginInit();
            SuspendLayout();
            resources.ApplyResources(AlarmActiveCheck, "AlarmActiveCheck");
            AlarmActiveCheck.BackColor = System.Drawing.Color.Transparent;
            AlarmActiveCheck.Name = "AlarmActiveCheck";
            AlarmActiveCheck.ToggleStateChanged += new StateChangedEventHandler(AlarmActiveCheck_ToggleStateChanged);
            resources.ApplyResources(AlarmThreshold, "AlarmThreshold");
            AlarmThreshold.Increment = new decimal(new int[4] { 1, 0, 0, 65536 });
            AlarmThreshold.Maximum = new decimal(new int[4] { 500, 0, 0, 0 });
            AlarmThreshold.Minimum = new decimal(new int[4] { 200, 0, 0, int.MinValue });
            AlarmThreshold.Name = "AlarmThreshold";
            AlarmThreshold.TabStop = false;
            AlarmThreshold.ValueChanged += new EventHandler(AlarmThreshold_ValueChanged);
            resources.ApplyResources(AlarmRangeLabel, "AlarmRangeLabel");
            AlarmRangeLabel.BackColor = System.Drawing.Color.Transparent;
            AlarmRangeLabel.Name = "AlarmRangeLabel";
            resources.ApplyResources(AlarmDelayedCheck, "AlarmDelayedCheck");
            AlarmDelayedCheck.BackColor = System.Drawing.Color.Transparent;
            AlarmDelayedCheck.Name = "AlarmDelayedCheck";
            AlarmDelayedCheck.RootElement.MinSize = new System.Drawing.Size(16, 18);
            AlarmDelayedCheck.ToggleStateChanged += new StateChangedEventHandler(AlarmDelayedCheck_ToggleStateChanged);
            resources.ApplyResources(AlarmDelayCount, "AlarmDelayCount");
            AlarmDelayCount.Maximum = new decimal(new int[4] { 256, 0, 0, 0 });
            AlarmDelayCount.Minimum = new decimal(new int[4] { 2, 0, 0, 0 });
            AlarmDelayCount.Name = "AlarmDelayCount";
            AlarmDelayCount.NullableValue = new decimal?(new decimal(new int[4] { 2, 0, 0, 0 }));
            AlarmDelayCount.TabStop = false;
            AlarmDelayCount.Value = new decimal(new int[4] { 2, 0, 0, 0 });
            AlarmDelayCount.ValueChanged += new EventHandler(AlarmDelayCount_ValueChanged);
            resources.ApplyResources(AlarmDelayLabel, "AlarmDelayLabel");
            AlarmDelayLabel.BackColor = System.Drawing.Color.Transparent;
            AlarmDelayLabel.Name = "AlarmDelayLabel";
            resources.ApplyResources(AlarmDelayType, "AlarmDelayType");
            AlarmDelayType.AutoCompleteDisplayMember = null;
            AlarmDelayType.AutoCompleteValueMember = null;
            AlarmDelayType.DefaultItemsCountInDropDown = 4;
            AlarmDelayType.DropDownStyle = RadDropDownStyle.DropDownList;
            radListDataItem1.Text = "Accumulative";
            radListDataItem2.Text = "Consecutive";
            AlarmDelayType.Items.Add(radListDataItem1);
            AlarmDelayType.Items.Add(radListDataItem2);
            AlarmDelayType.Name = "AlarmDelayType";
            AlarmDelayType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(AlarmDelayType_SelectedIndexChanged);
            resources.ApplyResources(AlarmDelayedLabel, "AlarmDelayedLabel");
            AlarmDelayedLabel.BackColor = System.Drawing.Color.Transparent;
            AlarmDelayedLabel.Name = "AlarmDelayedLabel";
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(AlarmDelayType);
            Controls.Add(AlarmDelayedCheck);
            Controls.Add(AlarmDelayCount);
            Controls.Add(AlarmThreshold);
            Controls.Add(AlarmActiveCheck);
            Controls.Add(AlarmDelayedLabel);
            Controls.Add(AlarmDelayLabel);
            Controls.Add(AlarmRangeLabel);
            Name = "AlarmConfig";
            ((ISupportInitialize)AlarmActiveCheck).EndInit();
            ((ISupportInitialize)AlarmThreshold).EndInit();
            ((ISupportInitialize)AlarmDelayedCheck).EndInit();
            ((ISupportInitialize)AlarmDelayCount).EndInit();
            ((ISupportInitialize)AlarmDelayType).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
