/*
 * Shows the progress of a device update or recovery in up to six rows, each with a model box, an
 * update box and a progress bar. A Start method passes the device array to RenreTor.Methods,
 * records the start time and enables a one-second timer whose tick handler depends on which Start
 * method created it. Progress reaches a bar by row index through either UpdateText overload. Both
 * overloads use Invoke to apply the change on the UI thread, and the enum overload also turns the
 * state into localized text through GetText. Recover is fixed at construction and changes the
 * group title and the connection-test wording.
 */
using System;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


namespace DraveFen.DorveLia
{
    public partial class UpdateControl : UserControl
    {
        /// <summary>
        /// Cleared by StartRecover and StartUpdate but not by StartUpdateNoWait; nothing in this
        /// class sets it back to true.
        /// </summary>
        internal bool Finished;
        /// <summary>
        /// Fixed by the constructor; when true, the group box title is blank and GetText uses the
        /// recovery wording for the connection-test state.
        /// </summary>
        internal bool Recover;


        /// <summary>
        /// Time of the latest Start call, taken after the device call has returned.
        /// </summary>
        DateTime updatestart;

        /// <summary>
        /// Created by the first Start call and reused afterwards, so its Tick handler stays the one
        /// that first call attached; a later Start call of another kind only enables it again.
        /// </summary>
        Timer progresstimer;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Row index 0 to 5 maps to Progress1 to Progress6 in both UpdateText overloads.
        /// </summary>
        private System.Windows.Forms.Label ModelLabel;
        private System.Windows.Forms.Label TypeLabel;
        private Telerik.WinControls.UI.RadTextBox Model1;
        private Telerik.WinControls.UI.RadGroupBox UpdateGroupBox;
        private Telerik.WinControls.UI.RadTextBox Update2;
        private Telerik.WinControls.UI.RadTextBox Model2;
        private Telerik.WinControls.UI.RadTextBox Update1;
        private Telerik.WinControls.UI.RadProgressBar Progress3;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadTextBox Update3;
        private Telerik.WinControls.UI.RadTextBox Model3;
        private Telerik.WinControls.UI.RadProgressBar Progress2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadProgressBar Progress1;
        private Telerik.WinControls.UI.RadLabel ErrorMessageLabel;
        private Telerik.WinControls.UI.RadProgressBar Progress6;
        private Telerik.WinControls.UI.RadLabel radLabel3;
        private Telerik.WinControls.UI.RadTextBox Update6;
        private Telerik.WinControls.UI.RadTextBox Model6;
        private Telerik.WinControls.UI.RadProgressBar Progress5;
        private Telerik.WinControls.UI.RadLabel radLabel4;
        private Telerik.WinControls.UI.RadProgressBar Progress4;
        private Telerik.WinControls.UI.RadLabel radLabel5;
        private Telerik.WinControls.UI.RadTextBox Update5;
        private Telerik.WinControls.UI.RadTextBox Model5;
        private Telerik.WinControls.UI.RadTextBox Update4;
        private Telerik.WinControls.UI.RadTextBox Model4;
        private System.Windows.Forms.Label WarningLabel;
        private Telerik.WinControls.UI.RadButton TestCancelButton;
        private Telerik.WinControls.UI.RadTextBox TestTextBox;

        /// <summary>
        /// InitializeComponent must run first because the label texts set below would otherwise be
        /// overwritten or hit null fields; the test button and text box are shown only when
        /// InternalConstants.Test equals 1.
        /// </summary>
        internal UpdateControl(bool RecoverParam = false)
        {
            InitializeComponent();

            Recover = RecoverParam;

            ModelLabel.Text = InternalConstants.ResM.GetString("M150" + "23");
            UpdateGroupBox.Text = Recover ? "" : InternalConstants.ResM.GetString("M150" + "66");
            WarningLabel.Text = InternalConstants.ResM.GetString("M150" + "93");
            TypeLabel.Text = InternalConstants.ResM.GetString("M150" + "122");
            TestCancelButton.Visible = InternalConstants.Test == 1;
            TestTextBox.Visible = InternalConstants.Test == 1;

        }

        /// <summary>
        /// The checks run in sequence with no else, so a later match overwrites an earlier one and
        /// a state matching none yields an empty string. In the exclusive Bluetooth range the text
        /// gets a space and the state's number, so a state whose numeric value is n gives the
        /// looked-up text followed by " n".
        /// </summary>
        string GetText(RenreTor.PROGRESS State)
        {
            string result = string.Empty;
            if (State == RenreTor.PROGRESS.PROGRESS_COMMTEST)
                result = Recover ? InternalConstants.ResM.GetString("M" + 42373) : (InternalConstants.ResM.GetString("M" + 14503));
            if (State == RenreTor.PROGRESS.PROGRESS_PLATFORM)
                result = InternalConstants.ResM.GetString("M" + 149252);
            if (State == RenreTor.PROGRESS.PROGRESS_FIRSTSECTOR_BOOT)
                result = InternalConstants.ResM.GetString("M" + 149271);
            if (State == RenreTor.PROGRESS.ERASING)
                result = InternalConstants.ResM.GetString("M" + 149296);
            if (State == RenreTor.PROGRESS.PROGRAMMING)
                result = InternalConstants.ResM.GetString("M" + 149333);
            if (State == RenreTor.PROGRESS.PROGRESS_VERIFY)
                result = InternalConstants.ResM.GetString("M" + 149366);
            if (State == RenreTor.PROGRESS.PROGRESS_RUN_APPLICATION)
                result = InternalConstants.ResM.GetString("M" + 149397);
            if (State > RenreTor.PROGRESS.PROGRESS_STARTED_BLUETOOTH_UPDATE && State < RenreTor.PROGRESS.PROGRESS_FINISHED_BLUETOOTH_UPDATE)
                result = InternalConstants.ResM.GetString("M" + 149420) + (char)32 + ((int)(State)).ToString();
            return (result);
        }
        /// <summary>
        /// Invoke runs the delegate on the bar's UI thread and blocks the caller until it finishes,
        /// so callers on worker threads are fine. The enum value itself becomes the bar position,
        /// but only for states strictly between the two clearing markers; FAILURE and UPDATED reset
        /// the position to 0 and colour the bar red or black.
        /// </summary>
        void SetProgress(Telerik.WinControls.UI.RadProgressBar Progress, RenreTor.PROGRESS State)
        {
          Progress.Invoke(new MethodInvoker(delegate () {

                Progress.Text = GetText(State);
                if (State > RenreTor.PROGRESS.PROGRESS_STARTED_CLEARING)
                {
                    if (State < RenreTor.PROGRESS.PROGRESS_FINISHED_CLEARING)
                        Progress.Value1 = (int)State;
                }
                if (State == RenreTor.PROGRESS.FAILURE)
                {
                    Progress.Value1 = 0;
                    Progress.BackColor = Color.Red;
                }
                if (State == RenreTor.PROGRESS.UPDATED)
                {
                    Progress.Value1 = 0;
                    Progress.BackColor = Color.Black;
                }
            }));
        }
        /// <summary>
        /// The device call completes before the start time is taken and the timer is enabled, so
        /// the first tick comes about one second after the call returns.
        /// </summary>
        internal void StartRecover(ref RenreTor.NorriLiaUSB[] devices)
        {
            Finished = false;
            WarningLabel.Visible = false;
            RenreTor.RESULT[] r = RenreTor.Methods.RecoverDevices(ref devices);
            updatestart = DateTime.Now;
            if (progresstimer == null)
            {
                progresstimer = new Timer();
                progresstimer.Tick += RecoverTick;
                progresstimer.Interval = 1000;
            }
            progresstimer.Enabled = true;
        }
        /// <summary>
        /// Same sequence as StartRecover, but it calls UpdateDevices and, if it creates the timer,
        /// attaches UpdateTick.
        /// </summary>
        internal void StartUpdate(ref RenreTor.NorriLiaUSB[] devices)
        {
            Finished = false;
            WarningLabel.Visible = false;
            RenreTor.RESULT[] r = RenreTor.Methods.UpdateDevices(ref devices);
            updatestart = DateTime.Now;
            if (progresstimer == null)
            {
                progresstimer = new Timer();
                progresstimer.Tick += UpdateTick;
                progresstimer.Interval = 1000;
            }
            progresstimer.Enabled = true;
        }

        /// <summary>
        /// Unlike StartUpdate it leaves Finished unchanged, and if it creates the timer it attaches
        /// UpdateNoWaitTick.
        /// </summary>
        internal void StartUpdateNoWait(ref RenreTor.NorriLiaUSB[] devices)
        {
            WarningLabel.Visible = false;
            RenreTor.RESULT[] r = RenreTor.Methods.UpdateDevices(ref devices);
            updatestart = DateTime.Now;
            if (progresstimer == null)
            {
                progresstimer = new Timer();
                progresstimer.Tick += UpdateNoWaitTick;
                progresstimer.Interval = 1000;
            }
            progresstimer.Enabled = true;
        }

        /// <summary>
        /// Any index outside 0 to 5 matches no case, and the report is dropped.
        /// </summary>
        void UpdateText(RenreTor.PROGRESS State, int Index)
        {
            switch (Index)
            {
                case 0:
                    SetProgress(Progress1, State);
                    break;
                case 1:
                    SetProgress(Progress2, State);
                    break;
                case 2:
                    SetProgress(Progress3, State);
                    break;
                case 3:
                    SetProgress(Progress4, State);
                    break;
                case 4:
                    SetProgress(Progress5, State);
                    break;
                case 5:
                    SetProgress(Progress6, State);
                    break;
            }
        }

        /// <summary>
        /// Takes caller-supplied text and a numeric state. The bar position is set only when State
        /// lies strictly between NONE and UPDATED, for example 3 if both bounds allow it. Red
        /// resets the position to NONE and turns the bar red; the UPDATED check runs afterwards, so
        /// when both apply the bar ends up black.
        /// </summary>
        public void UpdateText(int Index, string Text, int State, bool Red = false)
        {
            Telerik.WinControls.UI.RadProgressBar Progress = new Telerik.WinControls.UI.RadProgressBar();
            switch (Index)
            {
                case 0:
                    Progress = Progress1;
                    break;
                case 1:
                    Progress = Progress2;
                    break;
                case 2:
                    Progress = Progress3;
                    break;
                case 3:
                    Progress = Progress4;
                    break;
                case 4:
                    Progress = Progress5;
                    break;
                case 5:
                    Progress = Progress6;
                    break;
            }
                Progress.Invoke(new MethodInvoker(delegate () {
                    Progress.Text = Text;
                    if (State > (int)(RenreTor.PROGRESS.NONE))
                    {
                        if (State < (int)(RenreTor.PROGRESS.UPDATED))
                        {
                            Progress.Value1 = State;
                        }
                    }
                    if (Red)
                    {
                        Progress.Value1 = (int)(RenreTor.PROGRESS.NONE);
                        Progress.BackColor = Color.Red;
                    }
                    if (State == (int)(RenreTor.PROGRESS.UPDATED))
                    {
                        Progress.Value1 = (int)(RenreTor.PROGRESS.NONE);
                        Progress.BackColor = Color.Black;
                    }
            }));
        }
        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, then lets the base class
        /// release the control's handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateControl));
            this.ModelLabel = new System.Windows.Forms.Label();
            this.TypeLabel = new System.Windows.Forms.Label();

            this.Model1 = new Telerik.WinControls.UI.RadTextBox();
            this.UpdateGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.TestCancelButton = new Telerik.WinControls.UI.RadButton();
            this.WarningLabel = new System.Windows.Forms.Label();
            this.Progress6 = new Telerik.WinControls.UI.RadProgressBar();
            this.radLabel3 = new Telerik.WinControls.UI.RadLabel();
            this.Update6 = new Telerik.WinControls.UI.RadTextBox();
            this.Model6 = new Telerik.WinControls.UI.RadTextBox();
            this.Progress5 = new Telerik.WinControls.UI.RadProgressBar();
            this.radLabel4 = new Telerik.WinControls.UI.RadLabel();
            this.Progress4 = new Telerik.WinControls.UI.RadProgressBar();
            this.radLabel5 = new Telerik.WinControls.UI.RadLabel();
            this.Update5 = new Telerik.WinControls.UI.RadTextBox();
            this.Model5 = new Telerik.WinControls.UI.RadTextBox();
            this.Update4 = new Telerik.WinControls.UI.RadTextBox();
            this.Model4 = new Telerik.WinControls.UI.RadTextBox();
            this.Progress3 = new Telerik.WinControls.UI.RadProgressBar();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            this.Update3 = new Telerik.WinControls.UI.RadTextBox();
            this.Model3 = new Telerik.WinControls.UI.RadTextBox();
            this.Progress2 = new Telerik.WinControls.UI.RadProgressBar();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.Progress1 = new Telerik.WinControls.UI.RadProgressBar();
            this.ErrorMessageLabel = new Telerik.WinControls.UI.RadLabel();
            this.Update2 = new Telerik.WinControls.UI.RadTextBox();
            this.Model2 = new Telerik.WinControls.UI.RadTextBox();
            this.Update1 = new Telerik.WinControls.UI.RadTextBox();
            this.TestTextBox = new Telerik.WinControls.UI.RadTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.Model1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateGroupBox)).BeginInit();
            this.UpdateGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TestCancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress6)).BeginInit();
            this.Progress6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress5)).BeginInit();
            this.Progress5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress4)).BeginInit();
            this.Progress4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress3)).BeginInit();
            this.Progress3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress2)).BeginInit();
            this.Progress2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress1)).BeginInit();
            this.Progress1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMessageLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ModelLabel
            // 
            resources.ApplyResources(this.ModelLabel, "ModelLabel");
            this.ModelLabel.BackColor = System.Drawing.Color.Transparent;
            this.ModelLabel.Name = "ModelLabel";
            // 
            // TypeLabel
            // 
            resources.ApplyResources(this.TypeLabel, "TypeLabel");
            this.TypeLabel.BackColor = System.Drawing.Color.Transparent;
            this.TypeLabel.Name = "TypeLabel";
            // 
            // Model1
            // 
            resources.ApplyResources(this.Model1, "Model1");
            this.Model1.Name = "Model1";
            this.Model1.ReadOnly = true;
            this.Model1.RootElement.MinSize = new System.Drawing.Size(257, 20);
            // 
            // UpdateGroupBox
            // 
            resources.ApplyResources(this.UpdateGroupBox, "UpdateGroupBox");
            this.UpdateGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.UpdateGroupBox.Controls.Add(this.TestTextBox);
            this.UpdateGroupBox.Controls.Add(this.TestCancelButton);
            this.UpdateGroupBox.Controls.Add(this.WarningLabel);
            this.UpdateGroupBox.Controls.Add(this.Progress6);
            this.UpdateGroupBox.Controls.Add(this.Update6);
            this.UpdateGroupBox.Controls.Add(this.Model6);
            this.UpdateGroupBox.Controls.Add(this.Progress5);
            this.UpdateGroupBox.Controls.Add(this.Progress4);
            this.UpdateGroupBox.Controls.Add(this.Update5);
            this.UpdateGroupBox.Controls.Add(this.Model5);
            this.UpdateGroupBox.Controls.Add(this.Update4);
            this.UpdateGroupBox.Controls.Add(this.Model4);
            this.UpdateGroupBox.Controls.Add(this.Progress3);
            this.UpdateGroupBox.Controls.Add(this.Update3);
            this.UpdateGroupBox.Controls.Add(this.Model3);
            this.UpdateGroupBox.Controls.Add(this.Progress2);
            this.UpdateGroupBox.Controls.Add(this.Progress1);
            this.UpdateGroupBox.Controls.Add(this.Update2);
            this.UpdateGroupBox.Controls.Add(this.Model2);
            this.UpdateGroupBox.Controls.Add(this.Update1);
            this.UpdateGroupBox.Controls.Add(this.ModelLabel);
            this.UpdateGroupBox.Controls.Add(this.Model1);
            this.UpdateGroupBox.Controls.Add(this.TypeLabel);
            this.UpdateGroupBox.Name = "UpdateGroupBox";
            // 
            // TestCancelButton
            // 
            resources.ApplyResources(this.TestCancelButton, "TestCancelButton");
            this.TestCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.TestCancelButton.Image = Properties.Resources.Cancel;
            this.TestCancelButton.Name = "TestCancelButton";
            // 
            // WarningLabel
            // 
            resources.ApplyResources(this.WarningLabel, "WarningLabel");
            this.WarningLabel.BackColor = System.Drawing.Color.Transparent;
            this.WarningLabel.ForeColor = System.Drawing.Color.Red;
            this.WarningLabel.Name = "WarningLabel";
            // 
            // Progress6
            // 
            resources.ApplyResources(this.Progress6, "Progress6");
            this.Progress6.Controls.Add(this.radLabel3);
            this.Progress6.Name = "Progress6";
            // 
            // radLabel3
            // 
            this.radLabel3.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.radLabel3, "radLabel3");
            this.radLabel3.Name = "radLabel3";
            // 
            // Update6
            // 
            resources.ApplyResources(this.Update6, "Update6");
            this.Update6.Name = "Update6";
            this.Update6.ReadOnly = true;
            this.Update6.RootElement.MinSize = new System.Drawing.Size(289, 20);
            // 
            // Model6
            // 
            resources.ApplyResources(this.Model6, "Model6");
            this.Model6.Name = "Model6";
            this.Model6.ReadOnly = true;
            this.Model6.RootElement.MinSize = new System.Drawing.Size(257, 20);
            // 
            // Progress5
            // 
            resources.ApplyResources(this.Progress5, "Progress5");
            this.Progress5.Controls.Add(this.radLabel4);
            this.Progress5.Name = "Progress5";
            // 
            // radLabel4
            // 
            this.radLabel4.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.radLabel4, "radLabel4");
            this.radLabel4.Name = "radLabel4";
            // 
            // Progress4
            // 
            resources.ApplyResources(this.Progress4, "Progress4");
            this.Progress4.Controls.Add(this.radLabel5);
            this.Progress4.Name = "Progress4";
            // 
            // radLabel5
            // 
            this.radLabel5.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.radLabel5, "radLabel5");
            this.radLabel5.Name = "radLabel5";
            // 
            // Update5
            // 
            resources.ApplyResources(this.Update5, "Update5");
            this.Update5.Name = "Update5";
            this.Update5.ReadOnly = true;
            // 
            // Model5
            // 
            resources.ApplyResources(this.Model5, "Model5");
            this.Model5.Name = "Model5";
            this.Model5.ReadOnly = true;
            // 
            // Update4
            // 
            resources.ApplyResources(this.Update4, "Update4");
            this.Update4.Name = "Update4";
            this.Update4.ReadOnly = true;
            // 
            // Model4
            // 
            resources.ApplyResources(this.Model4, "Model4");
            this.Model4.Name = "Model4";
            this.Model4.ReadOnly = true;
            this.Model4.RootElement.MinSize = new System.Drawing.Size(257, 20);
            // 
            // Progress3
            // 
            resources.ApplyResources(this.Progress3, "Progress3");
            this.Progress3.Controls.Add(this.radLabel2);
            this.Progress3.Name = "Progress3";
            // 
            // radLabel2
            // 
            this.radLabel2.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            // 
            // Update3
            // 
            resources.ApplyResources(this.Update3, "Update3");
            this.Update3.Name = "Update3";
            this.Update3.ReadOnly = true;
            this.Update3.RootElement.MinSize = new System.Drawing.Size(289, 20);
            // 
            // Model3
            // 
            resources.ApplyResources(this.Model3, "Model3");
            this.Model3.Name = "Model3";
            this.Model3.ReadOnly = true;
            this.Model3.RootElement.MinSize = new System.Drawing.Size(257, 20);
            // 
            // Progress2
            // 
            resources.ApplyResources(this.Progress2, "Progress2");
            this.Progress2.Controls.Add(this.radLabel1);
            this.Progress2.Name = "Progress2";
            // 
            // radLabel1
            // 
            this.radLabel1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            // 
            // Progress1
            // 
            resources.ApplyResources(this.Progress1, "Progress1");
            this.Progress1.Controls.Add(this.ErrorMessageLabel);
            this.Progress1.Name = "Progress1";
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.ErrorMessageLabel, "ErrorMessageLabel");
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            // 
            // Update2
            // 
            resources.ApplyResources(this.Update2, "Update2");
            this.Update2.Name = "Update2";
            this.Update2.ReadOnly = true;
            // 
            // Model2
            // 
            resources.ApplyResources(this.Model2, "Model2");
            this.Model2.Name = "Model2";
            this.Model2.ReadOnly = true;
            // 
            // Update1
            // 
            resources.ApplyResources(this.Update1, "Update1");
            this.Update1.Name = "Update1";
            this.Update1.ReadOnly = true;
            // 
            // TestTextBox
            // 
            resources.ApplyResources(this.TestTextBox, "TestTextBox");
            this.TestTextBox.Name = "TestTextBox";
            this.TestTextBox.ReadOnly = true;
            this.TestTextBox.RootElement.MinSize = new System.Drawing.Size(276, 20);
            // 
            // UpdateControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.Controls.Add(this.UpdateGroupBox);
            this.Name = "UserPrograms";
            ((System.ComponentModel.ISupportInitialize)(this.Model1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateGroupBox)).EndInit();
            this.UpdateGroupBox.ResumeLayout(false);
            this.UpdateGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TestCancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress6)).EndInit();
            this.Progress6.ResumeLayout(false);
            this.Progress6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress5)).EndInit();
            this.Progress5.ResumeLayout(false);
            this.Progress5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress4)).EndInit();
            this.Progress4.ResumeLayout(false);
            this.Progress4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress3)).EndInit();
            this.Progress3.ResumeLayout(false);
            this.Progress3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress2)).EndInit();
            this.Progress2.ResumeLayout(false);
            this.Progress2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Progress1)).EndInit();
            this.Progress1.ResumeLayout(false);
            this.Progress1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMessageLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Model2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Update1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestTextBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
