/*
 * Builds the setup instructions for the chosen logger interface and lays out the configuration
 * panel around it. The loop picks the logger whose serial number matches a selected
 * ConfigureControl and stores its index in the shared selectedlogger field. It also builds the
 * instruction text in lightstring, whose wording depends on branding and battery light status.
 * Everything after the loop reads loggers[selectedlogger], so the loop must run first. With two or
 * more interface controls, extra labels, a second ConfigureControl (config2) and calibration
 * widgets are added to Panel; with fewer, the first control itself is filled in. The method ends
 * by setting the branding-specific texts, the calcertificate, panelheading and currentpassword
 * fields.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinControls;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Linq;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using Google.Apis.Auth.OAuth2;
using MimeKit;

namespace DraveFen.DorveLia
{
	public partial class BaseForm : RadForm
	{
		/// <summary>
		/// Panel receives the new controls, and Interfaces holds the ConfigureControl rows that are
		/// read and positioned against. Profiles is not read in this method.
		/// </summary>
		protected internal void DisplayFormControls(RadScrollablePanel Panel, RadScrollablePanel Interfaces, RadButton Profiles)
		{
			ConfigureControl lConfig;
			// Joined with spaces this gives "Use <ParagraphFont> folder, and set <ProductName>
			// to". btmsg[2] alone, "folder, and set <ProductName> to", later becomes the
			// calibration button's caption.
			string[] btmsg = { "Use", InternalConstants.ParagraphFont, "folder, and set " + InternalConstants.ProductName + " to" };
			var btpart = string.Join(" ", btmsg);
			var done = InternalConstants.ResM.GetString("Done");
			var next = InternalConstants.ResM.GetString("Next");
			// Stays 1, so every "selecontrol - 1" below indexes the first control in Interfaces.
			var selecontrol = 1;
			var helptext = InternalConstants.ResM.GetString("Help");
			var lightstring = "";
			Boolean checkconfig;

			// Each child is cast to ConfigureControl, and only Selected rows change selectedlogger
			// or lightstring. When several rows are selected, the text from the last one is kept.
			for (int index = 0; index < Interfaces.PanelContainer.Controls.Count; index++)
			{
                lConfig = Interfaces.PanelContainer.Controls[index] as ConfigureControl;

				if (lConfig.Selected)
				{
					// No break, so with duplicate serial numbers the last matching logger wins. If
					// nothing matches, selectedlogger keeps whatever value it already had.
					for (int i = 0; i < loggers.Count; i++)
					{
						if (loggers[i].ProductInfo.SerialNumber == lConfig.InterfaceSN)
                        {
                            selectedlogger = i;
						}
					}
					
					// CAMLOG starts from the SourceFile1 text. Only the DOWN and UP battery
					// statuses replace it, so any other status keeps that text.
					if (InternalConstants.Branding == BRANDING.CAMLOG)
					{
						lightstring = IOSupport.SourceFile1(loggers[selectedlogger].ProductInfo);
						// Example: "<batteryPart> <interface> Done."
						if (lConfig.LightStatus == SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES)
							lightstring = string.Format("{0} {1} {2}.", batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig), done);
						// When GermanInterfaceFlag is 2 the text asks the user to click Next;
						// otherwise it reads "... <done> to continue".
						if (lConfig.LightStatus == SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_UP_BATTERIES)
							if (IOSupport.GermanInterfaceFlag == 2)
							{
								string[] Lightmsg = { batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig), "on the device, and then click", next + "," };
								var LightPart = string.Join(" ", Lightmsg);
								lightstring = LightPart;
							}
							else
							{
								string[] Lightmsg = { batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig), done, "to continue" };
								var LightPart = string.Join(" ", Lightmsg);
								lightstring = LightPart;
							}
                    }
					else if (lConfig.LightStatus != SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES)
					{
						string[] msg = { "1.", btpart, IOSupport.DeviceInterface(lConfig.LogLightConfig) + ".", "2.", batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig) + ",", "3.", done + ".", helptext, IOSupport.SelectionText(selecontrol) };
						var part = string.Join(" ", msg);
						lightstring = part;
					}
					else if (lConfig.LightStatus == SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES)
					{
						string[] msg = { "1.", batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig) + ",", "2.", btpart, IOSupport.DeviceInterface(lConfig.LogLightConfig) + ",", "3.", done + ".", helptext, IOSupport.SelectionText(selecontrol) };
						var part = string.Join(" ", msg);
						lightstring = part;
					}
					// Only "True" or "False" is read as such, ignoring case and surrounding spaces.
					// Any other text, such as a serial number, and null give false.
					bool.TryParse(lConfig.InterfaceSN, out checkconfig);

					if (InternalConstants.Branding == BRANDING.CAMLOG)
					{
						checkconfig = true;
					}

					// For CAMLOG the text built above stays as it is.
					if (checkconfig == true)
					{
						// Reached only when InterfaceSN parsed as true. For a non-DOWN status the
						// three-step text is replaced (smart probes) or extended (other loggers).
						if (lConfig.LightStatus != SDK.Status.StatusCode.DRAVEFEN_LIGHT_STATUS_DOWN_BATTERIES)
						{

							if (InternalConstants.Branding != BRANDING.CAMLOG)
							{
								// Loggers with smart probes get the probe text.
								if ((loggers[selectedlogger].ProductInfo.ExtraFlags & EXTRA_FLAGS.SUPPORTS_MULTI_PROBE) != 0)
								{
									// Gives "Please Use F folder, and set P to <ProductID>
									// <ApplicationFont> folder, and set P to", which the format
									// below completes with the interface, battery and help parts.
									string[] smpmsg = { "Please", btpart, loggers[selectedlogger].ProductInfo.ProductID, InternalConstants.ApplicationFont, "folder, and set " + InternalConstants.ProductName + " to" };
									var temppart = string.Join(" ", smpmsg);
									lightstring = string.Format("{0} {1} {2} 2. {3} {4} {5}.", temppart, IOSupport.DeviceInterface(lConfig.LogLightConfig), batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig), done, helptext);
								}
								else
								{
									// Keeps the earlier three-step text and appends the interface,
									// battery and help parts to it.
									lightstring = string.Format("{0} {1} {2}  2. {3} {4} {5}.", lightstring, IOSupport.DeviceInterface(lConfig.LogLightConfig), batteryPart, IOSupport.DeviceInterface(lConfig.LogLightConfig), done, helptext);
								}
							}
						}
					}
				}
			}

			// Kept in a field and used again near the end, when BIOSENTINEL branding renames the
			// heading.
			panelheading = IOSupport.NewGetVersionInfo(this);

			// Uses the logger selected in the loop, so it throws if the loop never set
			// selectedlogger to a valid index. The same result later sets interfacePicture
			// visibility and the CommonLanguage arguments. Product info whose text is no
			// true/false word gives false.
			bool.TryParse(Convert.ToString(loggers[selectedlogger].ProductInfo), out var externalLoggings);

			// CAMLOG always counts as external logging. This later shows interfacePicture (in the
			// single-control layout) and passes 1, 1 to both CommonLanguage calls.
			if (InternalConstants.Branding == BRANDING.CAMLOG)
			{
				externalLoggings = true;
			}

			// calcertificate is set only when product, series and device type all match. Otherwise
			// it keeps its earlier value, and it controls whether the certificate button and its
			// help icon are shown.
			if (InternalConstants.ProductId == AppProduct.LT1000P)
				if (loggers[selectedlogger].ProductClass == SDK.DeviceProductClass.SERIES_1000)
					if (loggers[selectedlogger].ProductInfo.DeviceType == DraveFenProducts.Analyze1000wV3)
						calcertificate = IOSupport.CalCertificate(this, IOSupport.SDKDeviceFamilyCode(IOSupport.GetGUIDofDraveFenDeviceList(selectedlogger)));

			if (InternalConstants.Branding == BRANDING.CAMLOG)
			{
				// The registry value is written only when OnlyCAMLOG returns 0.
				var onlycamlog = IOSupport.OnlyCAMLOG();
				if (onlycamlog == 0)
				{
					IOSupport.SetRegValue(360, "sDevLog");
				}
			}

			// Two or more interface rows: new controls are placed beside and below the existing
			// rows. Fewer rows take the else layout, which edits the first row directly.
			if (Interfaces.PanelContainer.Controls.Count >= 2)
			{
				if (Interfaces.PanelContainer.Controls.Count != 0)
				{
					// Only the last row in the container gets the true setting.
					_ = IOSupport.SetBooleanConfig(Interfaces.PanelContainer.Controls[Interfaces.PanelContainer.Controls.Count - 1], true);
				}

				// All three additions below are skipped once the container holds 12 or more rows.
				if (Interfaces.PanelContainer.Controls.Count < 12)
				{
					//Adds Text label
					var helptitle = new RadLabel();
					helptitle.Text = lightstring;
					helptitle.Font = Font;
					helptitle.Size = new Size(750, 75);
					helptitle.AutoSize = false;
					// The label sits 200 pixels from the left and 60 pixels above the first row.
					// With the row at Y=100 the label is at Y=40.
					helptitle.Location = new Point(200, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y - 60);
					helptitle.TextAlignment = ContentAlignment.TopLeft;

					// Texts longer than 168 characters switch to auto-size with a 750-pixel width
					// cap, where a height of 0 leaves height unlimited. They are also shown in a
					// message box.
					if (lightstring.Length > 168)
					{
						helptitle.AutoSize = true;
						helptitle.MaximumSize = new Size(750, 0);
						MessageBox.Show(helptitle.Text);
					}

					Panel.Controls.Add(helptitle);
				}
				if (Interfaces.PanelContainer.Controls.Count < 12)
				{
					//Adds Configure Configure Config2 at the end of layers
					var configtext2 = new RadLabel();
					// The new control goes 35 pixels below the bottom of the row at index TabIndex
					// - 2.
					config2 = IOSupport.CreateConfigureControl(InternalConstants.WindowsCulture, !IOSupport.HideFahrenheit, (int)InternalConstants.Branding, InternalConstants.WifiWizardPresent);
					config2.ToolTipText = InternalConstants.ResM.GetString("Status2");
					config2.Configurator.SetProgramDisableStatus(!InternalConstants.WifiWizardPresent);
					config2.Location = new Point(10, Interfaces.PanelContainer.Controls[config2.TabIndex - 2].Location.Y + Interfaces.PanelContainer.Controls[config2.TabIndex - 2].Size.Height + 35);
					// Added only if 230 pixels still fit above the panel bottom. For example,
					// Y=400 with Bottom=700 gives 630 < 700, so it is added.
					if (config2.Location.Y + 230 < Panel.Bottom)
					{
						config2.Font = Font;
						config2.ProductInfo = loggers[selectedlogger].ProductInfo;
						config2.Visible = (loggers[selectedlogger].DeviceClass == SDK.DeviceClass.STANDARD_DEVICE_CLASS);
						Panel.Controls.Add(config2);
					}
				}
				if (Interfaces.PanelContainer.Controls.Count < 12)
				{
					var ButtonProfile = new RadButton();
					ButtonProfile.Text = btmsg[2];
					ButtonProfile.Size = new Size(160, configheight - 1);
					ButtonProfile.Font = configheaderfont;
					ButtonProfile.AutoSize = false;
					// Placed 15 pixels to the right of the first row and 16 pixels below its top.
					ButtonProfile.Location = new Point(Interfaces.PanelContainer.Controls[selecontrol - 1].Location.X + Interfaces.PanelContainer.Controls[selecontrol - 1].Size.Width + 15, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + 16);
					ButtonProfile.Click += CalCertificate_Clicked;

					ButtonProfile.Visible = calcertificate;
					var caliconpictures = new PictureBox();
					caliconpictures.Image = Properties.Resources.Help;
					// X is offset from the button by configwidthsize10, while Y is taken from
					// InfoButton and not from the button.
					caliconpictures.Location = new Point(ButtonProfile.Location.X + configwidthsize10, InfoButton.Location.Y);
					caliconpictures.Click += CalHelp_Clicked;
					AllTTControls(ConfigTTControl, caliconpictures, "Configure Certificate Help");
					caliconpictures.Visible = calcertificate;
					Panel.Controls.Add(ButtonProfile);
					Panel.Controls.Add(caliconpictures);
					var smartprobeicon = new PictureBox();
					smartprobeicon.Image = Properties.Resources.Help;
					smartprobeicon.Location = new Point(Interfaces.PanelContainer.Controls[selecontrol - 1].Location.X + infobuttonx, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + infobuttony);
					smartprobeicon.Click += SmartProbeHelp_Clicked;
					AllTTControls(ConfigTTControl, smartprobeicon, "Configure Certificate Help");
					smartprobeicon.Visible = false;
					var helptextsmartprobe = new RadLabel();
					helptextsmartprobe.Text = helptext;
					helptextsmartprobe.Location = new Point(smartprobeicon.Location.X + infobuttonx, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + infobuttony);
					helptextsmartprobe.TextAlignment = ContentAlignment.MiddleLeft;
					helptextsmartprobe.Visible = false;
					helptextsmartprobe.ForeColor = Color.ForestGreen;
					helptextsmartprobe.AutoSize = false;

					// In this layout only CAMLOG shows the help text; the smart probe icon stays
					// hidden for every branding.
					if (InternalConstants.Branding == BRANDING.CAMLOG)
						helptextsmartprobe.Visible = true;

					Panel.Controls.Add(helptextsmartprobe);
					Panel.Controls.Add(smartprobeicon);
				}
			}
			else
			{
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction.Text = string.Format("{0} {1}.", btpart, IOSupport.DeviceInterface(((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).LogLightConfig));
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Text = string.Format("{0} {1}, {2} {3}.", batteryPart, IOSupport.DeviceInterface(((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).LogLightConfig), done, helptext);
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Configurator.SetExtraFlags(true, IOSupport.GermanInterfaceFlag == 2);
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Configurator.SetDeviceFlagsForAppProduct(loggers[selectedlogger].ProductInfo, IOSupport.OneButtonDevice());
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Location = new Point(((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Location.X, ((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Location.Y - 20);
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Font = Font;
				((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).interfacePicture.Visible = externalLoggings;

				// Outside BIOSENTINEL the arrow and Instruction2 are hidden, so the battery text
				// just set on Instruction2 is visible only there.
				if (InternalConstants.Branding != BRANDING.BIOSENTINEL)
				{
					((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).ArrowButton.Visible = false;
					((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).Instruction2.Visible = false;
				}

				//Puts Finish Text Lable
				var configtext1 = new RadLabel();
				configtext1.Text = loggers[selectedlogger].ProductInfo.ProductID;
				configtext1.Font = configheaderfont;
				configtext1.Location = new Point(10, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + Interfaces.PanelContainer.Controls[selecontrol - 1].Size.Height + 8);
				configtext1.TextAlignment = ContentAlignment.TopLeft;
				// Overrides the externalLoggings visibility set above, which is always true for
				// CAMLOG.
				if (InternalConstants.Branding == BRANDING.CAMLOG)
				{
					((ConfigureControl)Interfaces.PanelContainer.Controls[selecontrol - 1]).interfacePicture.Visible = false;
				}

				//adds config2 TTheta
				config2 = IOSupport.CreateConfigureControl(InternalConstants.WindowsCulture, !IOSupport.HideFahrenheit, (int)InternalConstants.Branding, InternalConstants.WifiWizardPresent);
				config2.Configurator.SetDeviceFlagsForAppProduct(loggers[selectedlogger].ProductInfo, IOSupport.OneButtonDevice());
				config2.ProductInfo = loggers[selectedlogger].ProductInfo;
				// TabIndex 3, placed with the row Y + configsize + 35 formula below and not with
				// the TabIndex lookup used in the other layout.
				config2.TabIndex = 2 + 1;
				config2.Location = new Point(10, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + configsize + 35);
				config2.ToolTipText = InternalConstants.ResM.GetString("Status2");
				config2.Configurator.SetProgramDisableStatus(!InternalConstants.WifiWizardPresent);
				if (InternalConstants.Branding == BRANDING.CAMLOG)
				{
					configtext1.Visible = false;
					config2.Visible = false;
				}
				//Puts the  lable
				var configtext2 = new RadLabel();
				configtext2.Text = loggers[selectedlogger].ProductInfo.ProductID;
				configtext2.Font = configheaderfont;
				// Sits 8 pixels below config2 if config2 is configsize tall. With row Y=20 and
				// configsize=100, config2 is at 155 and this label at 263.
				configtext2.Location = new Point(10, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + configsize + 35 + configsize + 8);
				configtext2.TextAlignment = ContentAlignment.TopLeft;

				var ButtonProfile = new RadButton();
				ButtonProfile.Text = btmsg[2];
				ButtonProfile.Font = configheaderfont;
				ButtonProfile.Size = new Size(160, 30);
				ButtonProfile.TextAlignment = ContentAlignment.MiddleCenter;
				ButtonProfile.ButtonElement.ToolTipText = InternalConstants.ResM.GetString("CalibrationProfile");
				ButtonProfile.Click += CalCertificate_Clicked;
				ButtonProfile.Visible = calcertificate;
				var caliconpictures = new PictureBox();
				caliconpictures.Image = Properties.Resources.Help;
				// 170 pixels is the 160-pixel button width plus a 10-pixel gap. The button's own
				// location is not set in this layout.
				caliconpictures.Location = new Point(ButtonProfile.Location.X + 170, ButtonProfile.Location.Y);
				caliconpictures.Click += CalHelp_Clicked;
				AllTTControls(ConfigTTControl, caliconpictures, "Configure Certificate Help");
				caliconpictures.Visible = calcertificate;
				var smartprobeicon = new PictureBox();
				smartprobeicon.Image = Properties.Resources.Help;
				smartprobeicon.Location = new Point(Interfaces.PanelContainer.Controls[selecontrol - 1].Location.X + 140, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + 9);
				smartprobeicon.Click += SmartProbeHelp_Clicked;
				smartprobeicon.Visible = false;
				AllTTControls(ConfigTTControl, smartprobeicon, "Configure Certificate Help");
				//Adds Text label
				var helptitle = new RadLabel();
				helptitle.Text = lightstring;
				helptitle.Font = Font;
				helptitle.Size = new Size(750, 75);
				helptitle.AutoSize = false;
				helptitle.Location = new Point(200, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y - 60);
				helptitle.TextAlignment = ContentAlignment.TopLeft;
				// Added to the panel but hidden, so in this layout lightstring is not shown
				// through this label.
				helptitle.Visible = false;
				helptitle.ForeColor = Color.ForestGreen;
				helptitle.AutoSize = false;

				//Adds Help label for smartProbe
				var helptextsmartprobe = new RadLabel();
				helptextsmartprobe.Text = helptext;
				helptextsmartprobe.Location = new Point(smartprobeicon.Location.X + 30, Interfaces.PanelContainer.Controls[selecontrol - 1].Location.Y + 10);
				helptextsmartprobe.TextAlignment = ContentAlignment.MiddleLeft;
				helptextsmartprobe.Visible = false;
				helptextsmartprobe.ForeColor = Color.ForestGreen;
				helptextsmartprobe.AutoSize = false;

				//Add all the lables/ControlColllections etc
				if (InternalConstants.Branding != BRANDING.CAMLOG)
				{
					Panel.Controls.Add(configtext1);
				}
				else
				{
					ButtonProfile.Visible = false;
					caliconpictures.Visible = false;
				}

				Panel.Controls.Add(ButtonProfile);
				Panel.Controls.Add(caliconpictures);
				Panel.Controls.Add(helptitle);

				if (InternalConstants.Branding != BRANDING.CAMLOG)
				{
					Panel.Controls.Add(config2);
				}

				Panel.Controls.Add(configtext2);
				Panel.Controls.Add(smartprobeicon);
				Panel.Controls.Add(helptextsmartprobe);
			}

			IOSupport.ElementY(this);
			// Called both before and after the BIOSENTINEL heading and title renaming, with the
			// same arguments each time.
			IOSupport.CommonLanguage(externalLoggings ? 1 : 0, externalLoggings ? 1 : 0);
			if (InternalConstants.Branding == BRANDING.BIOSENTINEL)
			{
				if (IOSupport.OEMIsForTemperature())
				{
					IOSupport.Set_Name_Text(panelheading, InternalConstants.ResM.GetString("SampleData"));
				}
				else
				{
					IOSupport.Set_Name_Text(panelheading, InternalConstants.ResM.GetString("HumidityData"));
				}

				IOSupport.Set_Name_Text(this, IOSupport.OEM() + " " + IOSupport.OEMInterfaceDetails());
			}

			IOSupport.CommonLanguage(externalLoggings ? 1 : 0, externalLoggings ? 1 : 0);
			IOSupport.HidingAbortUSB(this);
			if (InternalConstants.Branding == BRANDING.TELTALE)
			{
				IOSupport.ButtonLangTextChange(this);
			}

			// Taken from the logger chosen in the loop, so this also depends on selectedlogger
			// being valid.
			currentpassword = IOSupport.DeviceInterface(loggers[selectedlogger].ProductInfo);
		}
	}
}
