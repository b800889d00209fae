/*
 * Loads a device profile into the profile configuration form and tears the form down again.
 * SetProfile derives a firmware number from the profile's hardware ID and picks the device model
 * used for the wizard steps. On first use it fills the main scroll panel with caption labels, a
 * readings control, an identification control, and a hidden certificate button with its help icon.
 * On later calls it only refreshes the existing readings and alarm controls, which it finds by
 * their fixed positions 3 and 4 in the panel. RestartProcess clears the wizard step texts and the
 * interface panel, hides the first panel control and disposes the form.
 */
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using DraveFen.CustomControls;

namespace DraveFen.DorveLia
{
    public partial class ProfileConfiguration : BaseForm
    {
        /// <summary>
        /// Clears the polling and close flags, the interface panel and the step texts in rows 1 to
        /// 3, and hides the panel's first control if there is one. The main window repositions the
        /// form while it is still live, and then the form is disposed, so nothing may use it after
        /// this call.
        /// </summary>
        private void RestartProcess()
        {
            FormClose = false;
            pollinterfaces = false;
            InterfaceScrollPanel.PanelContainer.Controls.Clear();
            ConfigWizardStepsGrid.Rows[1].Cells[0].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[2].Cells[0].Value = string.Empty;
            ConfigWizardStepsGrid.Rows[3].Cells[0].Value = string.Empty;
            if (MainScrollPanel.PanelContainer.Controls.Count > 0)
                MainScrollPanel.PanelContainer.Controls[0].Visible = false;
            frmMDIMain.RePositionIfInParkMode(this);
            Dispose();
        }

        internal void SetProfile(ProductInfo Profile, bool PreserveInfo)
        {
            configprofile = Profile;
            Active = true;
            PreserveDescriptionCheck.Checked = PreserveInfo;
            // The first hwID byte holds the firmware version as two hex digits after the point:
            // the high digit gives tenths and the low digit gives hundredths.
            firmware = (configprofile.hwID[0] >> 4) / 10.0 + (configprofile.hwID[0] & 0x0F) / 100.0;
            // The model from MT50product.GetModel is the default. The profile's own DeviceType
            // replaces it for firmware 0.45 and up, for firmware from 0.30 up to but not including
            // 0.34, or when DeviceType is 2. Example: hwID[0] = 0x32 gives 0.3 + 0.02 = 0.32,
            // which falls in the middle range.
            model = (DEVICE_TYPE)MT50product.GetModel(configprofile);
            if (firmware >= .45 || (firmware >= .30 && firmware < .34 ||
                (int)configprofile.DeviceType == 2))
                model = configprofile.DeviceType;
            AnalyzerTools.SetConfigWizardSteps(this, model);
            // On an empty panel this label becomes Controls[0], the control RestartProcess hides.
            // The block below still runs afterwards because the count is then 1.
            if (MainScrollPanel.PanelContainer.Controls.Count == 0)
            {
                RadLabel AdvHelpLabel = AnalyzerTools.GetCaptionLabel();
                MainScrollPanel.PanelContainer.Controls.Add(AdvHelpLabel);
            }
            // Builds the panel only once, in a fixed order: labels at 1 and 2, config1 at 3,
            // config2 at 4, the certificate button at 5 and the help icon at 6. The refresh path
            // at the end depends on indexes 3 and 4, so adding or reordering controls here breaks
            // it.
            if (MainScrollPanel.PanelContainer.Controls.Count < 2)
            {
                config1 = new ReadingsUserData((DEVICE_TYPE)0, false);
                config1.ReadingsConfigurationGroup.Text = InternalConstants.ResM.GetString("sReadingsConfiguration");
                config1.SetHideHibernate(false);
                config1.AllChannelsRadio.Checked = false;
                config2 = AlarmTabsData
                    .Instance(Thread.CurrentThread.CurrentCulture, InternalConstants.WindowsCulture, false,
                    InternalConstants.HideFahrenheit, false, (int)InternalConstants.Branding, false);
                config2.configGroup.Text = InternalConstants.ResM.GetString("sIdentificationLabel");
                // Channel changes from both data controls go to the same handler.
                config1.ChannelSelectionChanged += 
                    new EventHandler(Readings_ChannelSelectionChanged);
                config2.UpdateChannelSelection += 
                    new EventHandler(Readings_ChannelSelectionChanged);
                RadLabel AdvHelpLabel = AnalyzerTools.GetCaptionLabel();
                AdvHelpLabel.Location = new Point(10, 18);
                RadLabel AdvProgLabel = AnalyzerTools.GetCaptionLabel();
                MainScrollPanel.PanelContainer.Controls.Add(AdvHelpLabel);
                MainScrollPanel.PanelContainer.Controls.Add(AdvProgLabel);
                config1.SetLibraryChannels(configprofile, true);
                // Both data controls are added disabled, so they show the profile but take no
                // input here.
                config1.Enabled = false;
                MainScrollPanel.PanelContainer.Controls.Add(config1);
                config2.SetDataSource(configprofile);
                config2.Enabled = false;
                MainScrollPanel.PanelContainer.Controls.Add(config2);
                string CalCertText = InternalConstants.ResM.GetString("sCertificateLabel");
                int height = 19;
                CalCertText = InternalConstants.ResM.GetString("sViewCertificate");
                RadButton CalCertificateButton = new RadButton();
                CalCertificateButton.Text = CalCertText;
                CalCertificateButton.MinimumSize = new Size(60, height);
                CalCertificateButton.Size = new Size(135, 19);
                CalCertificateButton.Location = new Point(294, 6);
                CalCertificateButton.TextAlignment = 
                    ContentAlignment.MiddleCenter;
                CalCertificateButton.Name = "sNameCalibrationCertificateButton";
                CalCertificateButton.Click += new EventHandler(CalCertificate_Clicked);
                // The certificate button and its help icon start hidden, and when Branding is 0
                // they are also disabled.
                CalCertificateButton.Visible = false;
                if ((int)InternalConstants.Branding == 0)
                    CalCertificateButton.Enabled = false;
                MainScrollPanel.PanelContainer.Controls.Add(CalCertificateButton);
                PictureBox pbCalHelp = new PictureBox();
                pbCalHelp.Image = DraveFen.DorveLia.Properties.Resources.Help_Tsmall;
                // Places the help icon 4 pixels right of the button, aligned to the button's top.
                pbCalHelp.Location = new Point
                    (CalCertificateButton.Right + 4, CalCertificateButton.Top);
                pbCalHelp.Name = "sNameCalibrationHelpButton";
                pbCalHelp.Click += new EventHandler(CalHelp_Clicked);
                ConfigTTControl.SetToolTip(pbCalHelp, InternalConstants.ResM.GetString("sCalHelpText"));
                pbCalHelp.Visible = false;
                if ((int)InternalConstants.Branding == 0)
                    pbCalHelp.Enabled = false;
                MainScrollPanel.PanelContainer.Controls.Add(pbCalHelp);
                // Skips the refresh below, because the new controls have already received the
                // profile.
                return;
            }
            (MainScrollPanel.PanelContainer.Controls[3] as ReadingsUserData)
                .SetLibraryChannels(configprofile, false);
            (MainScrollPanel.PanelContainer.Controls[4] as AlarmTabsData)
                .SetCulture(Thread.CurrentThread.CurrentCulture);
            (MainScrollPanel.PanelContainer.Controls[4] as AlarmTabsData)
                .SetDataSource(configprofile);
        }
    }
}
