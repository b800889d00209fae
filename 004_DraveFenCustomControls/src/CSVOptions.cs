/*
 * Shows a modal dialog that edits the CSVOptions bit field of a ProductInfo's PDFInfo. When the
 * form is shown, the bits are decoded into the date, time and checkbox states. Choosing Yes, by
 * click or by the Y key, rebuilds the field from those states. Bits 0–1 hold the date order (0
 * year, 2 month, 3 day), 4 selects 12-hour time, 8 adds an index column, 0x10 adds a summary and
 * 0x20 adds the probe serial. The probe-serial box is enabled only while the summary box is
 * checked. The help button is forwarded to the owning AlarmTabsData.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    #region CSV Options Window
    public class CSVOptions : RadForm
    {
        /// <summary>
        /// Builds the layout from localized resources, wires the click, toggle and Shown handlers,
        /// and sets DecisionYes and DecisionNo as the Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(CSVOptions));
            this.DecisionYes = new RadButton();
            this.DecisionNo = new RadButton();
            this.CSVFormatHelpButton = new RadButton();
            this.DateFormatMonth = new RadRadioButton();
            this.DateFormatDay = new RadRadioButton();
            this.DateFormatGroup = new RadGroupBox();
            this.DateFormatYear = new RadRadioButton();
            this.TimeFormat24Hour = new RadRadioButton();
            this.TimeFormat12Hour = new RadRadioButton();
            this.TimeFormatGroup = new RadGroupBox();
            this.ShowSummaryCheck = new RadCheckBox();
            this.IndexColumnCheck = new RadCheckBox();
            this.ShowProbeSerialCheck = new RadCheckBox();
            this.ISOLabel = new Label();
            this.DecisionYes.BeginInit();
            this.DecisionNo.BeginInit();
            this.CSVFormatHelpButton.BeginInit();
            this.DateFormatMonth.BeginInit();
            this.DateFormatDay.BeginInit();
            this.DateFormatGroup.BeginInit();
            this.DateFormatGroup.SuspendLayout();
            this.DateFormatYear.BeginInit();
            this.TimeFormat24Hour.BeginInit();
            this.TimeFormat12Hour.BeginInit();
            this.TimeFormatGroup.BeginInit();
            this.TimeFormatGroup.SuspendLayout();
            this.ShowSummaryCheck.BeginInit();
            this.IndexColumnCheck.BeginInit();
            this.ShowProbeSerialCheck.BeginInit();
            this.BeginInit();
            this.SuspendLayout();
            componentResourceManager.ApplyResources(this.DecisionYes, "DecisionYes");
            this.DecisionYes.DialogResult = DialogResult.Yes;
            this.DecisionYes.Image = Properties.Resources.ButtonOK;
            this.DecisionYes.Name = "DecisionYes";
            this.DecisionYes.Click += new EventHandler(this.DecisionYes_Click);
            componentResourceManager.ApplyResources(this.DecisionNo, "DecisionNo");
            this.DecisionNo.DialogResult = DialogResult.No;
            this.DecisionNo.Image = Properties.Resources.ButtonCancel;
            this.DecisionNo.Name = "DecisionNo";
            this.DecisionNo.Click += new EventHandler(this.DecisionNo_Click);
            componentResourceManager.ApplyResources(this.CSVFormatHelpButton, "CSVFormatHelpButton");
            this.CSVFormatHelpButton.Image = Properties.Resources.ButtonHelp;
            this.CSVFormatHelpButton.Name = "CSVFormatHelpButton";
            this.CSVFormatHelpButton.Click += new EventHandler(this.CSVFormatHelpButton_Click);
            componentResourceManager.ApplyResources(this.DateFormatMonth, "DateFormatMonth");
            this.DateFormatMonth.BackColor = Color.Transparent;
            this.DateFormatMonth.Name = "DateFormatMonth";
            this.DateFormatMonth.RootElement.ControlBounds = new Rectangle(6, 40, 78, 18);
            this.DateFormatMonth.RootElement.StretchHorizontally = true;
            this.DateFormatMonth.RootElement.StretchVertically = true;
            componentResourceManager.ApplyResources(this.DateFormatDay, "DateFormatDay");
            this.DateFormatDay.BackColor = Color.Transparent;
            this.DateFormatDay.Name = "DateFormatDay";
            this.DateFormatDay.RootElement.ControlBounds = new Rectangle(6, 18, 78, 18);
            this.DateFormatDay.RootElement.StretchHorizontally = true;
            this.DateFormatDay.RootElement.StretchVertically = true;
            componentResourceManager.ApplyResources(this.DateFormatGroup, "DateFormatGroup");
            this.DateFormatGroup.AccessibleRole = AccessibleRole.Grouping;
            this.DateFormatGroup.BackColor = Color.Transparent;
            this.DateFormatGroup.Controls.Add(this.DateFormatYear);
            this.DateFormatGroup.Controls.Add(this.DateFormatMonth);
            this.DateFormatGroup.Controls.Add(this.DateFormatDay);
            this.DateFormatGroup.Name = "DateFormatGroup";
            this.DateFormatGroup.RootElement.ControlBounds = new Rectangle(169, 12, 117, 85);
            componentResourceManager.ApplyResources(this.DateFormatYear, "DateFormatYear");
            this.DateFormatYear.BackColor = Color.Transparent;
            this.DateFormatYear.Name = "DateFormatYear";
            this.DateFormatYear.RootElement.ControlBounds = new Rectangle(6, 62, 106, 18);
            this.DateFormatYear.RootElement.StretchHorizontally = true;
            this.DateFormatYear.RootElement.StretchVertically = true;
            componentResourceManager.ApplyResources(this.TimeFormat24Hour, "TimeFormat24Hour");
            this.TimeFormat24Hour.BackColor = Color.Transparent;
            this.TimeFormat24Hour.Name = "TimeFormat24Hour";
            this.TimeFormat24Hour.RootElement.ControlBounds = new Rectangle(6, 40, 60, 18);
            this.TimeFormat24Hour.RootElement.StretchHorizontally = true;
            this.TimeFormat24Hour.RootElement.StretchVertically = true;
            componentResourceManager.ApplyResources(this.TimeFormat12Hour, "TimeFormat12Hour");
            this.TimeFormat12Hour.BackColor = Color.Transparent;
            this.TimeFormat12Hour.Name = "TimeFormat12Hour";
            this.TimeFormat12Hour.RootElement.ControlBounds = new Rectangle(6, 18, 107, 18);
            this.TimeFormat12Hour.RootElement.StretchHorizontally = true;
            this.TimeFormat12Hour.RootElement.StretchVertically = true;
            componentResourceManager.ApplyResources(this.TimeFormatGroup, "TimeFormatGroup");
            this.TimeFormatGroup.AccessibleRole = AccessibleRole.Grouping;
            this.TimeFormatGroup.BackColor = Color.Transparent;
            this.TimeFormatGroup.Controls.Add(this.TimeFormat24Hour);
            this.TimeFormatGroup.Controls.Add(this.TimeFormat12Hour);
            this.TimeFormatGroup.HeaderTextAlignment = ContentAlignment.BottomLeft;
            this.TimeFormatGroup.Name = "TimeFormatGroup";
            this.TimeFormatGroup.RootElement.ControlBounds = new Rectangle(306, 12, 124, 85);
            componentResourceManager.ApplyResources(this.ShowSummaryCheck, "ShowSummaryCheck");
            this.ShowSummaryCheck.Name = "ShowSummaryCheck";
            this.ShowSummaryCheck.ToggleStateChanged += new StateChangedEventHandler(this.ShowSummaryCheck_ToggleStateChanged);
            componentResourceManager.ApplyResources(this.IndexColumnCheck, "IndexColumnCheck");
            this.IndexColumnCheck.Name = "IndexColumnCheck";
            componentResourceManager.ApplyResources(this.ShowProbeSerialCheck, "ShowProbeSerialCheck");
            this.ShowProbeSerialCheck.CheckAlignment = ContentAlignment.TopLeft;
            this.ShowProbeSerialCheck.Name = "ShowProbeSerialCheck";
            this.ShowProbeSerialCheck.TextWrap = true;
            componentResourceManager.ApplyResources(this.ISOLabel, "ISOLabel");
            this.ISOLabel.BackColor = Color.Transparent;
            this.ISOLabel.Name = "ISOLabel";
            this.AcceptButton = this.DecisionYes;
            componentResourceManager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.DecisionNo;
            this.Controls.Add(this.ISOLabel);
            this.Controls.Add(this.ShowProbeSerialCheck);
            this.Controls.Add(this.IndexColumnCheck);
            this.Controls.Add(this.ShowSummaryCheck);
            this.Controls.Add(this.TimeFormatGroup);
            this.Controls.Add(this.DateFormatGroup);
            this.Controls.Add(this.CSVFormatHelpButton);
            this.Controls.Add(this.DecisionNo);
            this.Controls.Add(this.DecisionYes);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CSVOptions";
            this.ShowIcon = false;
            this.ThemeName = "ControlDefault";
            this.Shown += new EventHandler(this.CSVOptions_Shown);
            this.DecisionYes.EndInit();
            this.DecisionNo.EndInit();
            this.CSVFormatHelpButton.EndInit();
            this.DateFormatMonth.EndInit();
            this.DateFormatDay.EndInit();
            this.DateFormatGroup.EndInit();
            this.DateFormatGroup.ResumeLayout(false);
            this.DateFormatGroup.PerformLayout();
            this.DateFormatYear.EndInit();
            this.TimeFormat24Hour.EndInit();
            this.TimeFormat12Hour.EndInit();
            this.TimeFormatGroup.EndInit();
            this.TimeFormatGroup.ResumeLayout(false);
            this.TimeFormatGroup.PerformLayout();
            this.ShowSummaryCheck.EndInit();
            this.IndexColumnCheck.EndInit();
            this.ShowProbeSerialCheck.EndInit();
            this.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;

        private RadButton DecisionYes;

        private RadButton DecisionNo;

        private RadButton CSVFormatHelpButton;

        private RadRadioButton DateFormatMonth;

        private RadRadioButton DateFormatDay;

        private RadGroupBox DateFormatGroup;

        private RadRadioButton TimeFormat24Hour;

        private RadRadioButton TimeFormat12Hour;

        private RadGroupBox TimeFormatGroup;

        private RadCheckBox ShowSummaryCheck;

        private RadCheckBox IndexColumnCheck;

        private RadCheckBox ShowProbeSerialCheck;

        private RadRadioButton DateFormatYear;

        private Label ISOLabel;
        #region Private Variables

        /// <summary>
        /// The product info whose PDFInfo.CSVOptions is decoded in CSVOptions_Shown and rewritten
        /// in DecisionYes_Click.
        /// </summary>
        private ProductInfo draveFenInfo;

        /// <summary>
        /// Owner used only to forward help clicks; it may be null.
        /// </summary>
        private AlarmTabsData parentControl;

        #endregion

        #region Public Functions

        internal CSVOptions(ref ProductInfo DraveFenInfo, AlarmTabsData ParentControl)
        {
            this.InitializeComponent();
            this.TopMost = true;
            this.draveFenInfo = DraveFenInfo;
            this.parentControl = ParentControl;
            // Starts disabled; ShowSummaryCheck_ToggleStateChanged enables it when the summary box
            // becomes checked.
            this.ShowProbeSerialCheck.Enabled = false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Y applies the selection exactly like a click on DecisionYes. Setting DialogResult
            // then closes the modal form.
            if (keyData == Keys.Y)
            {
                this.DecisionYes_Click(this.DecisionYes, EventArgs.Empty);
                this.DialogResult = DialogResult.Yes;
            }

            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.No;
            }

            // N closes without applying anything. Escape reaches this branch as well, after its
            // result was set to No.
            if (keyData == Keys.N || keyData == Keys.Escape)
            {
                this.Close();
            }

            // The base is still called, so these keys also get normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Button Handlers

        private void CloseForm()
        {
            this.Hide();
            this.Close();
        }

        private void DecisionNo_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        private void DecisionYes_Click(object sender, EventArgs e)
        {
            // Cleared first so that unchecked options drop their bits; Year leaves bits 0–1 at 0.
            // Example: Month, 12-hour and summary give 2|4|0x10 = 0x16.
            this.draveFenInfo.PDFInfo.CSVOptions = 0;
            if (this.DateFormatMonth.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 2;
            }
            else if (this.DateFormatDay.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 3;
            }

            if (this.TimeFormat12Hour.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 4;
            }

            if (this.IndexColumnCheck.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 8;
            }

            if (this.ShowSummaryCheck.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 0x10;
            }

            if (this.ShowProbeSerialCheck.CheckState == CheckState.Checked)
            {
                this.draveFenInfo.PDFInfo.CSVOptions |= 0x20;
            }
        }

        private void CancelActionButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Form Events

        private void CSVOptions_Shown(object sender, EventArgs e)
        {
            this.Focus();
            // The low two bits give the date order. Both 1 and 3 fall through to Day.
            byte DateFormatUint = (byte)(this.draveFenInfo.PDFInfo.CSVOptions & 3);
            if (DateFormatUint == 0)
            {
                this.DateFormatYear.CheckState = CheckState.Checked;
            }
            else if (DateFormatUint == 2)
            {
                this.DateFormatMonth.CheckState = CheckState.Checked;
            }
            else
            {
                this.DateFormatDay.CheckState = CheckState.Checked;
            }

            if ((this.draveFenInfo.PDFInfo.CSVOptions & 4) == 0)
            {
                this.TimeFormat24Hour.CheckState = CheckState.Checked;
            }
            else
            {
                this.TimeFormat12Hour.CheckState = CheckState.Checked;
            }

            if ((this.draveFenInfo.PDFInfo.CSVOptions & 8) != 0)
            {
                this.IndexColumnCheck.CheckState = CheckState.Checked;
            }
            else
            {
                this.IndexColumnCheck.CheckState = CheckState.Unchecked;
            }

            // Setting the summary state raises its toggle handler, which enables or disables the
            // probe-serial box before that box is set below.
            if ((this.draveFenInfo.PDFInfo.CSVOptions & 0x10) != 0)
            {
                this.ShowSummaryCheck.CheckState = CheckState.Checked;
            }
            else
            {
                this.ShowSummaryCheck.CheckState = CheckState.Unchecked;
            }

            if ((this.draveFenInfo.PDFInfo.CSVOptions & 0x20) != 0)
            {
                this.ShowProbeSerialCheck.CheckState = CheckState.Checked;
                return;
            }

            this.ShowProbeSerialCheck.CheckState = CheckState.Unchecked;
        }

        private void ShowSummaryCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (this.ShowSummaryCheck.Checked)
            {
                this.ShowProbeSerialCheck.Enabled = true;
                return;
            }

            this.ShowProbeSerialCheck.Enabled = false;
            // Unchecking is needed along with disabling; otherwise a stale 0x20 could be saved
            // without 0x10.
            this.ShowProbeSerialCheck.Checked = false;
        }

        private void CSVFormatHelpButton_Click(object sender, EventArgs e)
        {
            // Nothing happens when the dialog was built without an owner.
            if (this.parentControl != null)
            {
                this.parentControl.CSVHelpButton_Click(sender, e);
            }
        }

        #endregion

        #region Handle Form Disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

    #endregion
}
