using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    partial class DownloadDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox DownloadDialogIcon;
        private Telerik.WinControls.UI.RadLabel DownLoadDialogLabel;
        private Telerik.WinControls.UI.RadWaitingBar DownLoadDialogProgressBar;
        private Telerik.WinControls.UI.RadButton DownloadCancel;

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager component = new ComponentResourceManager(typeof(DownloadDialog));

            this.DownLoadDialogLabel = new Telerik.WinControls.UI.RadLabel();
            this.DownloadDialogIcon = new System.Windows.Forms.PictureBox();
            this.DownLoadDialogProgressBar = new Telerik.WinControls.UI.RadWaitingBar();
            this.DownloadCancel = new Telerik.WinControls.UI.RadButton();

            ((ISupportInitialize)(this.DownLoadDialogLabel)).BeginInit();
            ((ISupportInitialize)(this.DownloadDialogIcon)).BeginInit();
            ((ISupportInitialize)(this.DownLoadDialogProgressBar)).BeginInit();
            ((ISupportInitialize)(this.DownloadCancel)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // DownLoadDialogLabel
            // 
            component.ApplyResources(this.DownLoadDialogLabel, "DownLoadDialogLabel");
            this.DownLoadDialogLabel.Name = "DownLoadDialogLabel";
            this.DownLoadDialogLabel.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            // 
            // DownloadDialogIcon
            // 
            component.ApplyResources(this.DownloadDialogIcon, "DownloadDialogIcon");
            this.DownloadDialogIcon.Name = "DownloadDialogIcon";
            this.DownloadDialogIcon.TabStop = false;
            // 
            // DownLoadDialogProgressBar
            // 
            component.ApplyResources(this.DownLoadDialogProgressBar, "DownLoadDialogProgressBar");
            this.DownLoadDialogProgressBar.Name = "DownLoadDialogProgressBar";
            this.DownLoadDialogProgressBar.WaitingStyle = Telerik.WinControls.Enumerations.WaitingBarStyles.Indeterminate;
            // 
            // DownloadCancel
            // 
            component.ApplyResources(this.DownloadCancel, "DownloadCancel");
            this.DownloadCancel.Image = Properties.Resources.Cancel;
            this.DownloadCancel.Name = "DownloadCancel";
            this.DownloadCancel.RootElement.AccessibleDescription = null;
            this.DownloadCancel.RootElement.AccessibleName = null;
            this.DownloadCancel.Click += new System.EventHandler(this.DownloadCancel_Click);
            // 
            // DownloadDialog
            // 
            component.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            Controls.AddRange(new Control[] { DownloadCancel, DownLoadDialogProgressBar, DownLoadDialogLabel, DownloadDialogIcon });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DownloadDialog";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowInTaskbar = false;
            this.ThemeName = "ControlDefault";
            this.FormClosing += new FormClosingEventHandler(this.DownloadDialog_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.DownloadDialog_FormClosed);
            this.Shown += new System.EventHandler(this.DownloadDialog_Shown);
            ((ISupportInitialize)(this.DownLoadDialogLabel)).EndInit();
            ((ISupportInitialize)(this.DownloadDialogIcon)).EndInit();
            ((ISupportInitialize)(this.DownLoadDialogProgressBar)).EndInit();
            ((ISupportInitialize)(this.DownloadCancel)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
