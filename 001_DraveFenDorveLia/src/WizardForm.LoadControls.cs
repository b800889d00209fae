/*
 * Handles the wizard's clicks on interface controls, builds its timers, callbacks, tooltips and
 * configuration controls, wires the configuration panels' events, and runs the password prompt for
 * a clicked device. Click handling takes one of two paths depending on the shared finalscreen
 * flag. The configuration path toggles the LED state and the Next button. The final-screen path
 * picks the matching logger into selectedlogger, then sets the header and positional panel
 * controls from that logger's product flags. The password prompt reports its outcome through the
 * shared PasswordVerified field rather than through its dialog result.
 */
namespace DraveFen.DorveLia
{
    #region namespaces

    using System;
    using System.Drawing.Drawing2D;
    using System.Linq;
    using System.Windows.Forms;
    using DraveFen;
    using DraveFen.SDK;
    using DraveFen.DorveLia;
    using System.Threading;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.UI;
    using Telerik.WinControls;
    using DraveFen.CustomControls;
    using DraveFenIO = DraveFen.SDK.DraveFenIO;

    #endregion namespaces

    public partial class WizardForm : BaseForm
    {
        #region Private Member declarations

        /// <summary>
        /// The sender is cast to ConfigureControl, so any other sender throws InvalidCastException,
        /// which the catch block below reports.
        /// </summary>
        protected override void Interface_Clicked(Object sender, EventArgs e)
        {
            try
            {
				// The starting value of isEnable is true only when this resource value reads "1".
				// The final-screen path replaces it with a value derived from product flags.
				bool isEnable = (InternalConstants.ResM.GetObject("RtfRegularFont").ToString() == "1");
                if (finalscreen == false)
                {
                    // This path runs only on the configuration screen, and only while interfaces
                    // are not disabled.
                    if (configscreen == true && interfacesdisabled == false)
                    {
                        ConfigureControl Cradle = (ConfigureControl)sender;
                        utility.ClickCheck(this, InterfaceScrollPanel);

                        // Only a control that is not yet selected gets its LED set. The Next
                        // button then follows isEnable, but only when the selected logger's grid
                        // row shows the green tick.
                        if (Cradle.Selected == false && Cradle.Selected == false)
                        {
                            utility.LEDSet(this, Cradle);

                            if (ConfigWizardStepsGrid.Rows[selectedlogger].Cells[iconscolumnindex].Value == InternalConstants.GreenTick)
                            {
                                ConfigureNextButton.Enabled = (isEnable == true);
                            }
                        }
                        // Only devices whose model is DEVICE_TYPE.BOTH refresh the screen, push
                        // current settings, show the warning text and realign the controls.
                        if (Cradle.Device != null && Cradle.DeviceModel == DraveFenIO.DEVICE_TYPE.BOTH)
                        {
                            utility.RefreshScreen(this, Cradle.Device, InterfaceScrollPanel, isEnable == true);
                            Cradle.LoggerSettingUpdate(Cradle.Device, Cradle.CurrentSettingCheck());
                            Cradle.DisplayErrorMessage(console2password.WarningText);
                            controls.AlignConfigControls(this);
                        }
                    }
                }

                if (finalscreen == true)
                {
                    ConfigureControl Cradle = (ConfigureControl)sender;
                    utility.ClickCheck(this, InterfaceScrollPanel);
                    // With no loggers, the method returns here, before any indexing by
                    // selectedlogger.
                    if (BaseForm.loggers.Count == 0) return;
                    // The scan keeps the last index whose logger equals the clicked device. If
                    // none matches, selectedlogger keeps its previous value.
                    for (int index = 0; index < BaseForm.loggers.Count; ++index)
                    {
                        if ((InterfaceProduct)BaseForm.loggers[index] == Cradle.Device)
                            BaseForm.selectedlogger = index;
                    }
                    string loggername = string.Format((string)InternalConstants.ResM.GetObject("TextMainChannelDetail"), ConfigWizardStepsGrid.Rows[BaseForm.selectedlogger].Cells[loggernamecolumnindex].Value);

                    // When product info exists, isEnable becomes true only if the flag list for
                    // that device type contains MULTIPLE_USAGE_CORRECTION.
                    if (BaseForm.loggers[BaseForm.selectedlogger].ProductInfo != null)
						isEnable = InternalConstants.ProductsVsFlags[(int)BaseForm.loggers[selectedlogger].ProductInfo.DeviceType].Contains(DraveFenIO.EXTRA_FLAGS.MULTIPLE_USAGE_CORRECTION);
					else
                        isEnable = ((InterfaceProduct)BaseForm.loggers[BaseForm.selectedlogger]).ProductInfo.DeviceType == DraveFenIO.DEVICE_TYPE.BOTH;

                    // Panel children are addressed by position, so at least six are needed for
                    // index 5. For example, a count of 6 passes and a count of 5 skips this block.
                    if (MainScrollPanel.PanelContainer.Controls.Count > 5)
                    {
                        MainScrollPanel.PanelContainer.Controls[1].Enabled = isEnable;
                        MainScrollPanel.PanelContainer.Controls[2].Enabled = true;

						// With Branding cast to 6, children 3 and 5 are enabled and shown here.
						if ((int)InternalConstants.Branding == 6)
						{
							MainScrollPanel.PanelContainer.Controls[3].Enabled = true;
							MainScrollPanel.PanelContainer.Controls[3].Visible = true;
							MainScrollPanel.PanelContainer.Controls[5].Enabled = true;
							MainScrollPanel.PanelContainer.Controls[5].Visible = true;
						}
					}
                    labelTitleMainHearder.Text = loggername + GetTypeString(BaseForm.loggers[selectedlogger].ProductInfo.DeviceType);
                    // The visibility of children 3 and 5 is decided again here and overrides the
                    // block above. With branding 6 but without the MULTIPLE_USAGE_CORRECTION flag,
                    // both end up hidden while still enabled.
                    if (MainScrollPanel.PanelContainer.Controls.Count > 5)
                    {
                        if (InternalConstants.ProductsVsFlags[(int)BaseForm.loggers[selectedlogger].ProductInfo.DeviceType].Contains(DraveFenIO.EXTRA_FLAGS.MULTIPLE_USAGE_CORRECTION))
                        {
                            MainScrollPanel.PanelContainer.Controls[3].Visible = true;
                            MainScrollPanel.PanelContainer.Controls[5].Visible = (int)InternalConstants.Branding == 6;
                        }
                        else
                        {
                            Control p = MainScrollPanel.PanelContainer.Controls[3];
                            Control p2 = MainScrollPanel.PanelContainer.Controls[5];
                            p2.Visible = false;
                            p.Visible = false;
                        }
                    }
				}
            }
            catch (Exception ex)
            {
				// Any exception is shown in a message box with the current time and the full
				// exception text. It is not rethrown.
				MessageBox.Show(string.Concat(new string[]
				{
					" \r\n\r\nDate/Time:\t",
					DateTime.Now.ToString(),
					"\r\nErrorMessage:\t",
					ex.ToString(),
					"\r\n"
				}));
			}
        }

        #endregion Private Member declarations

        #region Properties and Events

        /// <summary>
        /// The two WinForms timers get Tick handlers here but are not started. The finish delegates
        /// discard their arguments. The stopprogress lambda reads selectedlogger when it is
        /// invoked, not when it is created.
        /// </summary>
        private void LoadControls()
        {
            stepcomplete = new System.Windows.Forms.Timer();
            stepcomplete.Tick += new EventHandler(TimerTick);
            monitorusb = new System.Windows.Forms.Timer();
            monitorusb.Tick += new EventHandler(TimerTickUSB);
			task1finished = new Task1FinishDelegate((id, response) => Step1Finish());
            task2finished = new Task2FinishDelegate((value, colindex) => Step2Finish());
            stopprogress = new StopProgress(() => StopProgressBar(selectedlogger));
            this.Text = string.Format(Application.ProductName + " - " + (string)InternalConstants.ResM.GetObject("RadDiagorticCerter1.Text") + " - " + InternalConstants.ProductName);
            ConfigTTControl.SetToolTip(ConfigWizardStepsGrid, String.Format((string)InternalConstants.ResM.GetObject("TextRightClickHint"), InternalConstants.ProductName));
            ConfigTTControl.IsBalloon = false;
            ConfigTTControl.ShowAlways = true;
            ConfigTTControl.SetToolTip(PreserveDescriptionCheck, String.Format((string)InternalConstants.ResM.GetObject("TextConfigMessageBox"), InternalConstants.Branding.ToString()));
            // Alignment runs after the three load steps, so it applies to every control they add.
            controls.LoadDefaultConfigControls(this);
            controls.LoadMainConfigControls(this);
            controls.LoadMainConfigControlsRev1(this);
            controls.AlignConfigControls(this);
        }

        /// <summary>
        /// config2's UpdateChannelSelection shares the ChannelSelectionChanged handler with
        /// config1. Each call adds the handlers again, so repeated calls fire them more than once.
        /// </summary>
        protected override void RegisterEvents()
        {
            config1.LogIntervalChanged += new EventHandler(Readings_LogIntervalChanged);
            config1.UpdateChanged += new EventHandler(Readings_UpdateChanged);
            config1.DownloadPWChanged += new EventHandler(Readings_DownloadPWChanged);
            config1.ChannelSelectionChanged += new EventHandler(Readings_ChannelSelectionChanged);
            config2.FileGenerationChanged += new EventHandler(Alarms_FileGenerationChanged);
            config2.UpdateChannelSelection += new EventHandler(Readings_ChannelSelectionChanged);
            config2.CSVHelpClicked += new EventHandler(Alarms_CSVHelpClicked);
        }

        #endregion Properties and Events

        #region Methods

        /// <summary>
        /// Each logger equal to the control's device gets its own modal prompt. PasswordVerified is
        /// cleared before the dialog opens and read after it closes.
        /// </summary>
        private void PasswordDialog(ConfigureControl Cradle)
        {
            foreach (InterfaceProduct p in WizardForm.loggers)
            {
                if (p == Cradle.Device)
                {
					PasswordVerified = false;
                    // The password-enabled state comes from console2password's product info, while
                    // download protection comes from the clicked device's product info.
                    Password passwordDialog = new Password(p.ProductInfo, this, utility.isPasswordEnabled(console2password.ProductInfo), utility.IsDownloadProtected(Cradle.Device.ProductInfo));
                    passwordDialog.Owner = this;
                    DialogResult dialogResult = passwordDialog.ShowDialog(this);

                    if (PasswordVerified)
                    {
                        // On success, the control shows its active image and ClearDiagCheck
                        // receives false.
                        Cradle.ActiveImage();
                        Cradle.ClearDiagCheck(false);
                    }
                    else
                    {
                        // On failure, the control is deselected and redrawn, shows the hint text,
                        // and ClearDiagCheck receives true.
                        Cradle.Selected = false;
                        Cradle.Refresh();
                        Cradle.DisplayErrorMessage((string)InternalConstants.ResM.GetObject("TextHintClickDraveFen"));
                        Cradle.ClearDiagCheck(true);
                    }
                }
            }
        }

        #endregion Methods
    }
}
