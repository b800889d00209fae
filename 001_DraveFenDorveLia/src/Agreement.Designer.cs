using System;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    internal sealed class Agreement : RadForm
    {
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Constructor for the default agreement
        /// </summary>
        internal Agreement()
        {
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            InitializeComponent();
        }

        /// <summary>
        /// Constructor for a flexible agreement. Can be an agreement or a message.
        /// </summary>
        internal Agreement(string Resource, string Title, string AgreeCheckText = "")
        {
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            InitializeComponent();

            this.Text = Title;
            AgreementBodyText.Text = InternalConstants.ResM.GetString(Resource);
            if (AgreeCheckText != "")
            {
                AgreementCheck.Text = AgreeCheckText;
            }
            this.Load += new EventHandler(Agreement_Load);
        }

        void Agreement_Load(object sender, EventArgs e)
        {
            this.Top = (int)((Properties.Settings.Default.MainWindowSettings.TopY + (Properties.Settings.Default.MainWindowSettings.Height / 2)) - (this.Height / 2));
            this.Left = (int)((Properties.Settings.Default.MainWindowSettings.LeftX + (Properties.Settings.Default.MainWindowSettings.Width / 2)) - (this.Width / 2));
        }

        void AgreementCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (AgreementCheck.Checked)
            {
                AgreeYes.Enabled = true;
                return;
            }
            AgreeYes.Enabled = false;
        }

        void AgreeNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }

        void AgreeYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        void Agreement_Shown(object sender, EventArgs e)
        {
            this.Width = (int)(AgreeNo.Left + AgreeNo.Width + 20 * MainForm.ScaleValue);
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Agreement));
            this.AgreementBodyText = new Telerik.WinControls.UI.RadTextBox();
            this.AgreementCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.AgreeYes = new Telerik.WinControls.UI.RadButton();
            this.AgreeNo = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.AgreementBodyText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreementCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreeYes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreeNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // AgreementBodyText
            // 
            resources.ApplyResources(this.AgreementBodyText, "AgreementBodyText");
            this.AgreementBodyText.Multiline = true;
            this.AgreementBodyText.Name = "AgreementBodyText";
            this.AgreementBodyText.ReadOnly = true;
            this.AgreementBodyText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // AgreementCheck
            // 
            resources.ApplyResources(this.AgreementCheck, "AgreementCheck");
            this.AgreementCheck.Name = "AgreementCheck";
            this.AgreementCheck.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.AgreementCheck_ToggleStateChanged);
            // 
            // AgreeYes
            // 
            resources.ApplyResources(this.AgreeYes, "AgreeYes");
            this.AgreeYes.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AgreeYes.Name = "AgreeYes";
            this.AgreeYes.RootElement.AccessibleDescription = null;
            this.AgreeYes.RootElement.AccessibleName = null;
            this.AgreeYes.Click += new System.EventHandler(this.AgreeYes_Click);
            // 
            // AgreeNo
            // 
            resources.ApplyResources(this.AgreeNo, "AgreeNo");
            this.AgreeNo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AgreeNo.Name = "AgreeNo";
            this.AgreeNo.RootElement.AccessibleDescription = null;
            this.AgreeNo.RootElement.AccessibleName = null;
            this.AgreeNo.Click += new System.EventHandler(this.AgreeNo_Click);
            // 
            // Agreement
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.AgreeYes);
            this.Controls.Add(this.AgreeNo);
            this.Controls.Add(this.AgreementCheck);
            this.Controls.Add(this.AgreementBodyText);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Agreement";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ThemeName = "TelerikMetroBlue";
            this.Shown += new System.EventHandler(this.Agreement_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.AgreementBodyText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreementCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreeYes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AgreeNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RadTextBox AgreementBodyText;
        private RadCheckBox AgreementCheck;
        private RadButton AgreeYes;
        private RadButton AgreeNo;
    }
}
