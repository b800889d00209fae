namespace DraveFen.DorveLia
{
    partial class Updates
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Updates));
            this.VersionLabel = new Telerik.WinControls.UI.RadLabel();
            this.LogoImage = new System.Windows.Forms.PictureBox();
            this.UpdatesCancel = new Telerik.WinControls.UI.RadButton();
            this.Feedback = new Telerik.WinControls.UI.RadTextBox();
            this.DownloadButton = new Telerik.WinControls.UI.RadButton();
            this.DownloadProgress = new Telerik.WinControls.UI.RadProgressBar();
            this.RequestHelpButton = new Telerik.WinControls.UI.RadButton();
            this.UpdateInfo = new System.Windows.Forms.Label();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.ReleaseNotesLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.VersionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdatesCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Feedback)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequestHelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // VersionLabel
            // 
            resources.ApplyResources(this.VersionLabel, "VersionLabel");
            this.VersionLabel.BackColor = System.Drawing.Color.Transparent;
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.RootElement.MaxSize = new System.Drawing.Size(0, 0);
            this.VersionLabel.RootElement.Opacity = 1D;
            // 
            // LogoImage
            // 
            resources.ApplyResources(this.LogoImage, "LogoImage");
            this.LogoImage.BackgroundImage = Properties.Resources.logo;
            this.LogoImage.Image = Properties.Resources.logo;
            this.LogoImage.Name = "LogoImage";
            this.LogoImage.TabStop = false;
            this.LogoImage.Click += new System.EventHandler(this.LogoImage_Click);
            // 
            // UpdatesCancel
            // 
            resources.ApplyResources(this.UpdatesCancel, "UpdatesCancel");
            this.UpdatesCancel.Image = Properties.Resources.cancel;
            this.UpdatesCancel.Name = "UpdatesCancel";
            this.UpdatesCancel.Click += new System.EventHandler(this.UpdatesCancel_Click);
            // 
            // Feedback
            // 
            resources.ApplyResources(this.Feedback, "Feedback");
            this.Feedback.Multiline = true;
            this.Feedback.Name = "Feedback";
            this.Feedback.ReadOnly = true;
            this.Feedback.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            ((Telerik.WinControls.UI.RadTextBoxItem)(this.Feedback.GetChildAt(0).GetChildAt(0))).Multiline = true;
            ((Telerik.WinControls.UI.RadTextBoxItem)(this.Feedback.GetChildAt(0).GetChildAt(0))).Font = new System.Drawing.Font("Segoe UI", 9F);
            // 
            // DownloadButton
            // 
            resources.ApplyResources(this.DownloadButton, "DownloadButton");
            this.DownloadButton.Image = Properties.Resources.download;
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // DownloadProgress
            // 
            resources.ApplyResources(this.DownloadProgress, "DownloadProgress");
            this.DownloadProgress.Name = "DownloadProgress";
            // 
            // RequestHelpButton
            // 
            resources.ApplyResources(this.RequestHelpButton, "RequestHelpButton");
            this.RequestHelpButton.Image = Properties.Resources.help;
            this.RequestHelpButton.Name = "RequestHelpButton";
            this.RequestHelpButton.Click += new System.EventHandler(this.RequestHelpButton_Click);
            // 
            // UpdateInfo
            // 
            resources.ApplyResources(this.UpdateInfo, "UpdateInfo");
            this.UpdateInfo.Name = "UpdateInfo";
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.Name = "webBrowser1";
            // 
            // ReleaseNotesLink
            // 
            resources.ApplyResources(this.ReleaseNotesLink, "ReleaseNotesLink");
            this.ReleaseNotesLink.LinkColor = System.Drawing.Color.Black;
            this.ReleaseNotesLink.Name = "ReleaseNotesLink";
            this.ReleaseNotesLink.TabStop = true;
            this.ReleaseNotesLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ReleaseNotesLink_Click);
            // 
            // Updates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ReleaseNotesLink);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.UpdateInfo);
            this.Controls.Add(this.RequestHelpButton);
            this.Controls.Add(this.DownloadProgress);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.Feedback);
            this.Controls.Add(this.UpdatesCancel);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.LogoImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Updates";
            this.RootElement.ApplyShapeToControl = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Updates_FormClosing);
            this.Load += new System.EventHandler(this.Updates_Load);
            this.Shown += new System.EventHandler(this.Updates_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.VersionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpdatesCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Feedback)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RequestHelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Telerik.WinControls.UI.RadLabel VersionLabel;
        private System.Windows.Forms.PictureBox LogoImage;
        private Telerik.WinControls.UI.RadButton UpdatesCancel;
        private Telerik.WinControls.UI.RadTextBox Feedback;
        private Telerik.WinControls.UI.RadButton DownloadButton;
        private Telerik.WinControls.UI.RadProgressBar DownloadProgress;
        private Telerik.WinControls.UI.RadButton RequestHelpButton;
        private System.Windows.Forms.Label UpdateInfo;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.LinkLabel ReleaseNotesLink;
    }
}
