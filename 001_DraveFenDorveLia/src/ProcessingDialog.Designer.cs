namespace DraveFen.DorveLia
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    internal sealed class ProcessingDialog : RadForm
    {
        private Timer checktimer;
        private bool allowclose;
        private bool multichart;
        private MultiDoc document;
        private bool probeInfo;
        private BaseForm form;

        private System.ComponentModel.IContainer components;
        private PictureBox ProcessingIcon;
        private RadWaitingBar ProcessingWaitBar;
        private Label ProcessingDialogLabel;

        internal ProcessingDialog(bool MultiChart = false, MultiDoc MultiDocument = null, bool ProbeInfo = false, BaseForm Form = null)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;

            InitializeComponent();

            // Make the form taller on older Windows versions or without visual styles
            if (Environment.OSVersion.Version.Major < 6 || !Application.RenderWithVisualStyles)
            {
                this.Height = this.Height + (int)(10 * MainForm.ScaleValue);
            }

            multichart = MultiChart;
            document = MultiDocument;
            probeInfo = ProbeInfo;
            form = Form;

            // Center over parent window
            StartPosition = FormStartPosition.Manual;
            allowclose = false;
            Left = (MainForm.MainFormInstance.MainWindowSettings.LeftX + MainForm.MainFormInstance.MainWindowSettings.Width / 2) - (Width / 2);
            Top = (MainForm.MainFormInstance.MainWindowSettings.TopY + MainForm.MainFormInstance.MainWindowSettings.Height / 2) - (Height / 2);

            // Set up waiting animation
            ProcessingIcon.Image = Properties.Resources.email_sending48;
            ProcessingWaitBar.WaitingSpeed = 100;
            ProcessingWaitBar.WaitingStep = 1;
            ProcessingWaitBar.WaitingStyle = Telerik.WinControls.Enumerations.WaitingBarStyles.DotsLine;

            // Change text, depending on what we're doing
            if (ProbeInfo)
            {
                this.ProcessingDialogLabel.Text = InternalConstants.ResM.GetString("Update_window_1_label");
                this.Text = InternalConstants.ResM.GetString("Update_window_1_label");
            }
            else if (!MultiChart)
            {
                // Normal mail
                this.ProcessingDialogLabel.Text = InternalConstants.ResM.GetString("MainForm_SendMailItem_10");
                this.Text = InternalConstants.ResM.GetString("MainForm_SendMailItem_10");
            }
            else
            {
                // Combined chart mail
                this.ProcessingDialogLabel.Text = InternalConstants.ResM.GetString("MainForm_SendMailItem_11");
                this.Text = InternalConstants.ResM.GetString("MainForm_SendMailItem_11");
            }
        }

        // Dialog shown event handler
        private void ProcessingDialog_Shown(Object sender, EventArgs e)
        {
            if (string.Equals(ThemeResolutionService.ApplicationThemeName, "Fluent"))
            {
                ProcessingWaitBar.ThemeName = "Fluent";
            }
            
            // Adjust height of window
            Height = (int)(ProcessingWaitBar.Top + ProcessingWaitBar.Height + 40 * MainForm.ScaleValue);

            // Start progress bar
            ProcessingWaitBar.StartWaiting();
            checktimer = new Timer();
            checktimer.Tick += new EventHandler(TimerTick);
            checktimer.Interval = 100;
            checktimer.Enabled = true;
        }

        // Check status tick
        private void TimerTick(Object source, EventArgs e)
        {
            if (probeInfo == true)
            {
                // Check signals from LTWin
                if (form.Processing == false)
                {
                    Terminate();
                }
            }
            else
            {
                if (multichart == false)
                {
                    // Check signals from MailMAPI
                    if (MailMAPI.Processing == false)
                    {
                        Terminate();
                    }
                }
                else
                {
                    // Check signal from document
                    if (document.Processing == false)
                    {
                        Terminate();
                    }
                }
            }
        }

        private void Terminate()
        {
            checktimer.Enabled = false;
            checktimer.Dispose();
            ProcessingWaitBar.StopWaiting();
            ProcessingWaitBar.Dispose();
            allowclose = true;
            Close();
        }

        private void ProcessingDialog_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (allowclose == false)
            {
                // Prevent closing by user here
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ProcessingIcon = new PictureBox();
            this.ProcessingWaitBar = new RadWaitingBar();
            this.ProcessingDialogLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessingIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessingWaitBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ProcessingIcon
            // 
            this.ProcessingIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ProcessingIcon.Location = new System.Drawing.Point(169, 8);
            this.ProcessingIcon.Name = "ProcessingIcon";
            this.ProcessingIcon.Size = new System.Drawing.Size(48, 48);
            this.ProcessingIcon.TabIndex = 0;
            this.ProcessingIcon.TabStop = false;
            // 
            // ProcessingWaitBar
            // 
            this.ProcessingWaitBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.ProcessingWaitBar.Location = new System.Drawing.Point(7, 71);
            this.ProcessingWaitBar.Name = "ProcessingWaitBar";
            this.ProcessingWaitBar.Size = new System.Drawing.Size(397, 16);
            this.ProcessingWaitBar.TabIndex = 2;
            // 
            // ProcessingDialogLabel
            // 
            this.ProcessingDialogLabel.AutoSize = true;
            this.ProcessingDialogLabel.Location = new System.Drawing.Point(152, 57);
            this.ProcessingDialogLabel.MinimumSize = new System.Drawing.Size(81, 13);
            this.ProcessingDialogLabel.Name = "ProcessingDialogLabel";
            this.ProcessingDialogLabel.Size = new System.Drawing.Size(81, 13);
            this.ProcessingDialogLabel.TabIndex = 1;
            this.ProcessingDialogLabel.Text = "";
            // 
            // ProcessingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 93);
            this.Controls.Add(this.ProcessingDialogLabel);
            this.Controls.Add(this.ProcessingWaitBar);
            this.Controls.Add(this.ProcessingIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessingDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.Text = "ProcessingDialog";
            this.ThemeName = "ControlDefault";
            this.Shown += this.ProcessingDialog_Shown;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProcessingDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ProcessingIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProcessingWaitBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
