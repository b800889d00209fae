namespace DraveFen.DorveLia
{
    using Telerik.WinControls;
    using Telerik.WinControls.UI;

    partial class AboutBox
    {
        private System.ComponentModel.IContainer components = null;
        private RadThemeManager IntroThemeManager;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DraveFen.DorveLia.AboutBox));
            this.IntroThemeManager = new Telerik.WinControls.RadThemeManager();
            this.ButtonClose = new Telerik.WinControls.UI.RadButton();
            this.LogoImage = new System.Windows.Forms.PictureBox();
            this.AboutHelp = new Telerik.WinControls.UI.RadButton();
            this.StartupCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.PrivacyPolicyLink = new System.Windows.Forms.LinkLabel();
            this.PrivacyPolicyLabel = new System.Windows.Forms.Label();
            this.ProductLabel = new System.Windows.Forms.Label();
            this.CompanyLabel = new System.Windows.Forms.Label();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.ApplicationBlurbLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AboutHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartupCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonClose
            // 
            resources.ApplyResources(this.ButtonClose, "ButtonClose");
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // LogoImage
            // 
            resources.ApplyResources(this.LogoImage, "LogoImage");
            this.LogoImage.Image = global::DraveFen.DorveLia.InternalConstants.LTv2AnalyzerAlt;
            this.LogoImage.InitialImage = global::DraveFen.DorveLia.InternalConstants.LTv2AnalyzerAlt;
            this.LogoImage.Name = "LogoImage";
            this.LogoImage.TabStop = false;
            // 
            // AboutHelp
            // 
            resources.ApplyResources(this.AboutHelp, "AboutHelp");
            this.AboutHelp.Image = global::DraveFen.DorveLia.Resource.HelpIcon;
            this.AboutHelp.Name = "AboutHelp";
            this.AboutHelp.Click += new System.EventHandler(this.AboutHelp_Click);
            // 
            // StartupCheckBox
            // 
            resources.ApplyResources(this.StartupCheckBox, "StartupCheckBox");
            this.StartupCheckBox.Name = "StartupCheckBox";
            this.StartupCheckBox.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.StartupCheckBox_ToggleStateChanged);
            // 
            // PrivacyPolicyLink
            // 
            resources.ApplyResources(this.PrivacyPolicyLink, "PrivacyPolicyLink");
            this.PrivacyPolicyLink.Name = "PrivacyPolicyLink";
            this.PrivacyPolicyLink.TabStop = true;
            this.PrivacyPolicyLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PrivacyPolicyLink_LinkClicked);
            // 
            // PrivacyPolicyLabel
            // 
            resources.ApplyResources(this.PrivacyPolicyLabel, "PrivacyPolicyLabel");
            this.PrivacyPolicyLabel.Name = "PrivacyPolicyLabel";
            // 
            // ProductLabel
            // 
            resources.ApplyResources(this.ProductLabel, "ProductLabel");
            this.ProductLabel.Name = "ProductLabel";
            // 
            // CompanyLabel
            // 
            resources.ApplyResources(this.CompanyLabel, "CompanyLabel");
            this.CompanyLabel.Name = "CompanyLabel";
            // 
            // CopyrightLabel
            // 
            resources.ApplyResources(this.CopyrightLabel, "CopyrightLabel");
            this.CopyrightLabel.Name = "CopyrightLabel";
            // 
            // ApplicationBlurbLabel
            // 
            resources.ApplyResources(this.ApplicationBlurbLabel, "ApplicationBlurbLabel");
            this.ApplicationBlurbLabel.Name = "ApplicationBlurbLabel";
            // 
            // VersionLabel
            // 
            resources.ApplyResources(this.VersionLabel, "VersionLabel");
            this.VersionLabel.Name = "VersionLabel";
            // 
            // AboutBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.ApplicationBlurbLabel);
            this.Controls.Add(this.CopyrightLabel);
            this.Controls.Add(this.CompanyLabel);
            this.Controls.Add(this.ProductLabel);
            this.Controls.Add(this.PrivacyPolicyLabel);
            this.Controls.Add(this.PrivacyPolicyLink);
            this.Controls.Add(this.StartupCheckBox);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.AboutHelp);
            this.Controls.Add(this.LogoImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Load += new System.EventHandler(this.AboutBox_Load);
            this.Shown += new System.EventHandler(this.AboutBox_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutBox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ButtonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AboutHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartupCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Telerik.WinControls.UI.RadButton ButtonClose;
        private System.Windows.Forms.PictureBox LogoImage;
        private System.Windows.Forms.LinkLabel PrivacyPolicyLink;
        private System.Windows.Forms.Label PrivacyPolicyLabel;
        private System.Windows.Forms.Label ProductLabel;
        private System.Windows.Forms.Label CompanyLabel;
        private System.Windows.Forms.Label CopyrightLabel;
        private System.Windows.Forms.Label ApplicationBlurbLabel;
        private System.Windows.Forms.Label VersionLabel;
        private Telerik.WinControls.UI.RadButton AboutHelp;
        private Telerik.WinControls.UI.RadCheckBox StartupCheckBox;
    }
}
