using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class ConfigureControl
    {
        //Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadLabel LoggerSNLabel;
        private Telerik.WinControls.UI.RadProgressBar ConfigureProgressBar;
        private Telerik.WinControls.UI.RadLabel ErrorMessageLabel;
        private System.Windows.Forms.PictureBox InterfaceImage;
        private Telerik.WinControls.UI.RadGroupBox InterfaceSNLabel;
        private System.Windows.Forms.ToolTip InterfaceImageToolTip;
        //NOTE: the following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureControl));
            this.LoggerSNLabel = new Telerik.WinControls.UI.RadLabel();
            this.ConfigureProgressBar = new Telerik.WinControls.UI.RadProgressBar();
            this.ErrorMessageLabel = new Telerik.WinControls.UI.RadLabel();
            this.InterfaceImage = new System.Windows.Forms.PictureBox();
            this.InterfaceSNLabel = new Telerik.WinControls.UI.RadGroupBox();
            this.InterfaceImageToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.LoggerSNLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureProgressBar)).BeginInit();
            this.ConfigureProgressBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMessageLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceSNLabel)).BeginInit();
            this.InterfaceSNLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoggerSNLabel
            // 
            resources.ApplyResources(this.LoggerSNLabel, "LoggerSNLabel");
            this.LoggerSNLabel.ForeColor = System.Drawing.Color.Red;
            this.LoggerSNLabel.Name = "LoggerSNLabel";
            // 
            // ConfigureProgressBar
            // 
            this.ConfigureProgressBar.Controls.Add(this.ErrorMessageLabel);
            resources.ApplyResources(this.ConfigureProgressBar, "ConfigureProgressBar");
            this.ConfigureProgressBar.Name = "ConfigureProgressBar";
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.ErrorMessageLabel, "ErrorMessageLabel");
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            // 
            // InterfaceImage
            // 
            this.InterfaceImage.Image = global::DraveFen.DorveLia.Properties.Resources.usbinterfaceactive;
            this.InterfaceImage.InitialImage = global::DraveFen.DorveLia.Properties.Resources.usbinterfaceinactive;
            resources.ApplyResources(this.InterfaceImage, "InterfaceImage");
            this.InterfaceImage.Name = "InterfaceImage";
            this.InterfaceImage.TabStop = false;
            // 
            // InterfaceSNLabel
            // 
            this.InterfaceSNLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.InterfaceSNLabel.Controls.Add(this.LoggerSNLabel);
            this.InterfaceSNLabel.Controls.Add(this.InterfaceImage);
            this.InterfaceSNLabel.Controls.Add(this.ConfigureProgressBar);
            resources.ApplyResources(this.InterfaceSNLabel, "InterfaceSNLabel");
            this.InterfaceSNLabel.Name = "InterfaceSNLabel";
            // 
            // ConfigureControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.InterfaceSNLabel);
            this.Name = "ConfigureControl";
            ((System.ComponentModel.ISupportInitialize)(this.LoggerSNLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureProgressBar)).EndInit();
            this.ConfigureProgressBar.ResumeLayout(false);
            this.ConfigureProgressBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorMessageLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceSNLabel)).EndInit();
            this.InterfaceSNLabel.ResumeLayout(false);
            this.InterfaceSNLabel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
