/*
 * Loads a device's PDF and report settings from currentinfo into the USRIC settings controls, and
 * keeps those controls consistent while the user edits them. USricPDFSettings fills in the
 * temperature unit, Y-axis range, file outputs, chart content, date and time format, time zone and
 * language. It then calls SetFileControls, which enables or disables dependent controls from the
 * PDF, LTD and CSV checkboxes and finishes by calling HandleFileGenerationChanged. The file
 * checkbox handlers route back through SetFileControls, and the Y-scale handlers keep the lower
 * bound at least one unit below the upper. Shared state includes currentinfo, profile, inupdate
 * and configLocked; configLocked is assigned inside USricPDFSettings, so that method must run
 * before the handlers that read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using DraveFen.CustomControls.Resources;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : UserControl
    {
		/// <summary>
		/// Expects currentinfo with PDFInfo and at least one sensor, since both are read directly.
		/// The CSV and MKT controls start hidden and are shown again further down only when the
		/// device reports USBLT_ADV_OPTIONS_1.
		/// </summary>
		private void USricPDFSettings()
		{
            SetCulture(culture);
            GenerateCSVCheckbox.Visible = false;
			PDFMKTUnitLabel.Visible = false;
			PDFMKTValue.Visible = false;
			PDFShowMKT.Visible = false;
			UsricBrandnameTextBox.Text = currentinfo.PDFInfo.Brandname;

			#region USRIC Temperature Unit
			// Stored in a field because SetFileControls and the local-time-zone handler read it
			// later to decide whether the time zone controls may be edited.
			configLocked = currentinfo.PDFInfo != null && currentinfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CONFIGURATION_LOCKED);

			// A fresh device takes its unit from ValueScale. That means not a profile, not locked,
			// never started, and first sensor never calibrated. Otherwise the stored FAHRENHEIT
			// option decides. Fahrenheit is the last item and Celsius is index 0, and the
			// conversions below treat index 1 as Fahrenheit.
			if (!profile && !configLocked && currentinfo.NumberOfStarts == 0 && currentinfo.Sensors[0] != null &&
				currentinfo.Sensors[0].CalibratedOn == DateTime.MinValue)
			{
				if(ValueScale == SENSOR_SCALE.FAHRENHEIT)
				{
					PDFTempUnitDropDown.SelectedIndex = PDFTempUnitDropDown.Items.Count - 1;
				}
                else
                {
                    PDFTempUnitDropDown.SelectedIndex = 0;
                }
			}
			else if (currentinfo.PDFInfo.PDFOptions.HasFlag(PDF_OPTIONS.FAHRENHEIT))
			{
				PDFTempUnitDropDown.SelectedIndex = PDFTempUnitDropDown.Items.Count - 1;
			}
			else
			{
				PDFTempUnitDropDown.SelectedIndex = 0;
			}

			// A user-defined second sensor uses its raw rated range with no unit conversion. In
			// both branches the lower box tops out one below the upper rating and the upper box
			// starts one above the lower rating. For example, a rating of -40..85 gives lower
			// -40..84 and upper -39..85.
			if(currentinfo.Sensors.Count > 1 && currentinfo.Sensors[1].MeasurementUnits == SENSOR_SCALE.USERDEFINED)
			{
				LowerYScaleValue.Minimum = (decimal)currentinfo.Sensors[1].LowerRated;
				LowerYScaleValue.Maximum = (decimal)(currentinfo.Sensors[1].UpperRated - 1);
				LowerYScaleValue.Value = 0M;
				UpperYScaleValue.Minimum = (decimal)(currentinfo.Sensors[1].LowerRated + 1);
				UpperYScaleValue.Maximum = (decimal)currentinfo.Sensors[1].UpperRated;
				UpperYScaleValue.Value = 1M;
			}
			else
			{
				// Sensor 0's rating is converted from its own units into the unit just selected,
				// so the unit selection above has to happen first.
				LowerYScaleValue.Minimum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].LowerRated,
					currentinfo.Sensors[0].MeasurementUnits, PDFTempUnitDropDown.SelectedIndex == 1
					? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				LowerYScaleValue.Maximum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].UpperRated - 1,
					currentinfo.Sensors[0].MeasurementUnits, PDFTempUnitDropDown.SelectedIndex == 1
					? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				LowerYScaleValue.Value = 0M;
				UpperYScaleValue.Minimum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].LowerRated + 1,
					currentinfo.Sensors[0].MeasurementUnits, PDFTempUnitDropDown.SelectedIndex == 1
					? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				UpperYScaleValue.Maximum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].UpperRated,
					currentinfo.Sensors[0].MeasurementUnits, PDFTempUnitDropDown.SelectedIndex == 1
					? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				UpperYScaleValue.Value = 1M;
			}
			#endregion
			#region Scale Y Settings
			// Sensor range wins if both range flags are set; with neither flag, auto scaling is
			// selected.
			if (currentinfo.PDFInfo.ChartYAxisScaling.HasFlag(PDF_CHART_SCALING.SENSORRANGE))
			{
				SensorScaleYRadio.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			else if (currentinfo.PDFInfo.ChartYAxisScaling.HasFlag(PDF_CHART_SCALING.CUSTOMRANGE))
			{
				CustomScaleYRadio.CheckState = System.Windows.Forms.CheckState.Checked;
				// Stored limits are converted from sensor 0's units into the display unit. A
				// user-defined second sensor replaces them with the raw stored values. Each limit
				// is then clamped into its box's range, so a stored maximum of 200 with a box
				// maximum of 185 shows 185.
				double UpperScaleValue = Functions.UpdateTemperature(currentinfo.PDFInfo.ChartYAxisMax, currentinfo.Sensors[0].MeasurementUnits,
						PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				double LowerScaleValue = Functions.UpdateTemperature(currentinfo.PDFInfo.ChartYAxisMin, currentinfo.Sensors[0].MeasurementUnits,
								PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);

                if(currentinfo.Sensors.Count > 1 && currentinfo.Sensors[1].MeasurementUnits == SENSOR_SCALE.USERDEFINED)
                {
					UpperScaleValue = currentinfo.PDFInfo.ChartYAxisMax;
					LowerScaleValue = currentinfo.PDFInfo.ChartYAxisMin;
				}

				if (UpperScaleValue > (double)UpperYScaleValue.Maximum)
				{
					UpperYScaleValue.Value = UpperYScaleValue.Maximum;
				}
				else if (UpperScaleValue < (double)UpperYScaleValue.Minimum)
				{
					UpperYScaleValue.Value = UpperYScaleValue.Minimum;
				}
				else
				{
					UpperYScaleValue.Value = (decimal)UpperScaleValue;
				}

				if (LowerScaleValue > (double)LowerYScaleValue.Maximum)
				{
					LowerYScaleValue.Value = LowerYScaleValue.Maximum;
				}
				else if (LowerScaleValue < (double)LowerYScaleValue.Minimum)
				{
					LowerYScaleValue.Value = LowerYScaleValue.Minimum;
				}
				else
				{
					LowerYScaleValue.Value = (decimal)LowerScaleValue;
				}
			}
			else
			{
				AutoScaleYRadio.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			#endregion

			#region File Control
			GeneratePDFCheckbox.Checked = currentinfo.PDFInfo.FileControl.HasFlag(USB_FILE_CONTROL.PDF);
			GenerateLTDCheckbox.Checked = currentinfo.PDFInfo.FileControl.HasFlag(USB_FILE_CONTROL.LTD);
			
            //LT-801 readers can always generate LTD files
            if(currentinfo.DeviceType == DEVICE_TYPE.LT_801 && currentinfo.DeviceFlags.HasFlag(DEVICE_FLAGS.LTEXCEL_READER))
            {
                GenerateLTDCheckbox.Checked = true;
            }
			#endregion
			#region File Content
			PDFShowUpperLine.Checked = currentinfo.PDFInfo.ChartOptions.HasFlag(PDF_CHART_OPTIONS.UPPER_ALARM_LINE);
			PDFShowLowerLine.Checked = currentinfo.PDFInfo.ChartOptions.HasFlag(PDF_CHART_OPTIONS.LOWER_ALARM_LINE);
			DataListCheckBox.Checked = currentinfo.PDFInfo.PDFOptions.HasFlag(PDF_OPTIONS.DATALIST);
			PDFYAxisGrid.Checked = currentinfo.PDFInfo.ChartOptions.HasFlag(PDF_CHART_OPTIONS.YGRIDLINES);
			PDFXAxisGrid.Checked = currentinfo.PDFInfo.ChartOptions.HasFlag(PDF_CHART_OPTIONS.XGRIDLINES);
			#endregion
			#region Date and Time Formatting
			if(currentinfo.PDFInfo.PDFOptions.HasFlag(PDF_OPTIONS.CLOCK24HOUR))
			{
				TimeFormat24Hour.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			else
			{
				TimeFormat12Hour.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			if (currentinfo.PDFInfo.PDFOptions.HasFlag(PDF_OPTIONS.MONTHFIRST))
			{
				DateFormatMonth.CheckState = System.Windows.Forms.CheckState.Checked;
			}
			else
			{
				DateFormatDay.CheckState = System.Windows.Forms.CheckState.Checked;
			}

			#region Load Time zone's DD
			// Adds an entry only when a zone's base UTC offset differs from the previous zone's,
			// starting the comparison from zero. Each item's value is the offset in minutes. For
			// example, -300 shows as "UTC -05:00", because the hh:mm format prints the magnitude
			// and the sign is added separately.
			PDFTimeZoneDropDown.Items.Clear();

			TimeSpan currentoffset = TimeSpan.FromMinutes(0);

			foreach (TimeZoneInfo z in TimeZoneInfo.GetSystemTimeZones())
			{
				if (z.BaseUtcOffset.TotalMinutes != currentoffset.TotalMinutes)
				{
					PDFTimeZoneDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem("UTC "
						+ (TimeSpan.FromMinutes(z.BaseUtcOffset.TotalMinutes) < TimeSpan.FromMinutes(0) ? "-" : "+")
						+ TimeSpan.FromMinutes(z.BaseUtcOffset.TotalMinutes < 0 ? z.BaseUtcOffset.TotalMinutes : z.BaseUtcOffset.TotalMinutes).ToString("hh\\:mm"), z.BaseUtcOffset.TotalMinutes));
					currentoffset = z.BaseUtcOffset;
				}
			}

			// Appends one more entry one hour beyond the last offset seen; if that was 780
			// minutes, this adds "UTC +14:00" with value 840.
			PDFTimeZoneDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem("UTC +"
				+ TimeSpan.FromMinutes(currentoffset.TotalMinutes + 60).ToString("hh\\:mm"), currentoffset.TotalMinutes + 60));
			PDFTimeZoneDropDown.DropDownSizingMode = Telerik.WinControls.UI.SizingMode.UpDownAndRightBottom;
            #endregion
            
			#region Time Zone selection
			List<string> TimeZones = new List<string>();
			int i = 0;
			// The stored TimeZone has the opposite sign to the item values, so the 120-minute item
			// (UTC +02:00) matches a stored -120. If nothing matches, the fallback selects the
			// item whose value is 0, and leaves no selection if there is none.
			foreach(Telerik.WinControls.UI.RadListDataItem D in PDFTimeZoneDropDown.Items)
			{
				if(currentinfo.PDFInfo.TimeZone == Convert.ToInt32((double)D.Value * -1))
				{
					PDFTimeZoneDropDown.SelectedIndex = i;
					break;
				}

				i++;
			}
			if(PDFTimeZoneDropDown.SelectedIndex == -1)
			{
				i = 0;
				foreach (Telerik.WinControls.UI.RadListDataItem D in PDFTimeZoneDropDown.Items)
				{
					if (Convert.ToInt32((double)D.Value * -1) == 0)
					{
						PDFTimeZoneDropDown.SelectedIndex = i;
						break;
					}

					i++;
				}
			}
            #endregion

            #region Language Selection 
            // Item values are PDF_LANGUAGE members. English at index 0 is selected first, so an
            // unrecognised stored language still leaves a valid selection.
            PDFLangDropDown.Items.Clear();
			PDFLangDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(Resources.Resources.LangEnglishDD, PDF_LANGUAGE.ENGLISH));
			PDFLangDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(Resources.Resources.LangGermanDD, PDF_LANGUAGE.GERMAN));
			PDFLangDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(Resources.Resources.LangRussianDD, PDF_LANGUAGE.RUSSIAN));
			PDFLangDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(Resources.Resources.LangSpanishDD, PDF_LANGUAGE.SPANISH));
            PDFLangDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(Resources.Resources.LangFrenchDD, PDF_LANGUAGE.FRENCH));
			i = 0;
			PDFLangDropDown.SelectedIndex = 0;
			foreach (Telerik.WinControls.UI.RadListDataItem D in PDFLangDropDown.Items)
			{
				if (Convert.ToInt32(D.Value) == (int)currentinfo.PDFInfo.PDFLanguage)
				{
					PDFLangDropDown.SelectedIndex = i;
					break;
				}

				i++;
			}

			// Profiles can always edit the language; a device needs CAN_PDF_LANGUAGE.
			// SetFileControls applies the same rule again while PDF output is on.
			if (!profile && !currentinfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CAN_PDF_LANGUAGE))
			{
				PDFLangDropDown.Enabled = false;
			}
			else
			{
				PDFLangDropDown.Enabled = true;
			}
			#endregion
			#endregion
			#region Time Zone
			// Only devices with USBLT_ADV_OPTIONS_1 get the local-time-zone option, CSV output and
			// the MKT controls. An unlocked device or an LT_835 follows PDF_IS_CONFIG_TZ; any
			// other locked device gets the checkbox cleared and the dropdown enabled.
			if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_ADV_OPTIONS_1))
			{
				if (!configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835)
				{
					if (currentinfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.PDF_IS_CONFIG_TZ))
					{
						PDFTimeZoneDropDown.Enabled = false;
						PDFLocalTZCheck.Checked = true;
					}
					else
					{
						PDFTimeZoneDropDown.Enabled = true;
						PDFLocalTZCheck.Checked = false;
					}
				}
				else
				{
					PDFTimeZoneDropDown.Enabled = true;
					PDFLocalTZCheck.Checked = false;
				}
			#endregion
				GenerateCSVCheckbox.Visible = true;
				PDFMKTUnitLabel.Visible = true;
				PDFMKTValue.Visible = true;
				PDFShowMKT.Visible = true;
				
				if (currentinfo.PDFInfo.PDFOptions.HasFlag(PDF_OPTIONS.CALCULATEMKT))
				{
					PDFShowMKT.Checked = true;
				}
				else
				{
					PDFShowMKT.Checked = false;
				}
				// A stored MKTDeltaH of zero shows this default as "83.1440". Otherwise the stored
				// integer is divided by 1000, so 83144 displays as 83.144.
				double DH = 83.144;

				if (currentinfo.PDFInfo.MKTDeltaH == 0)
				{
					PDFMKTValue.Text = DH.ToString("00.0000");
				}
				else
				{
					PDFMKTValue.Text = ((double)currentinfo.PDFInfo.MKTDeltaH / 1000).ToString();
				}

				if (currentinfo.PDFInfo.FileControl.HasFlag(USB_FILE_CONTROL.CSV))
				{
					GenerateCSVCheckbox.Checked = true;
				}
				else
				{
					GenerateCSVCheckbox.Checked = false;
				}
			}
			else
			{
				// Without the advanced option, the local-time-zone checkbox is hidden and cleared,
				// so later rules that test PDFLocalTZCheck.Checked see false.
				PDFTimeZoneDropDown.Enabled = false;
				PDFLocalTZCheck.Visible = false;
				PDFLocalTZCheck.Checked = false;
			}

			// Runs last, after every checkbox above is set, because it derives the enabled states
			// from them.
			SetFileControls();
		}
		#region USRIC PDF Settings Language Changed
		private void PDFLangDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			// The device code page follows the language: Windows-1251 (Cyrillic) for Russian and
			// Windows-1252 for every other choice. Nothing changes without CAN_PDF_LANGUAGE, when
			// no item is selected, or before currentinfo exists.
			if (currentinfo != null && PDFLangDropDown.SelectedIndex >= 0 && currentinfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CAN_PDF_LANGUAGE))
			{
				if ((PDF_LANGUAGE)PDFLangDropDown.SelectedItem.Value == PDF_LANGUAGE.RUSSIAN)
				{
					currentinfo.CodePage = 1251u;
				}
				else
				{
					currentinfo.CodePage = 1252u;
				}
			}

		}
		#endregion

		#region USRIC PDF Settings Temperature Unit Changed
		private void PDFTempUnitDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			if (inupdate)
				return;
			// For temperature scales, the current limits are read before the ranges change. They
			// are converted from the previous unit, taken as the opposite of the new selection,
			// into the new one, then clamped into the rebuilt ranges and written back. For
			// example, switching to Fahrenheit turns 0 and 50 into 32 and 122. A user-defined
			// second sensor has no temperature unit, so nothing is converted.
			if(currentinfo.Sensors.Count < 2 || currentinfo.Sensors[1].MeasurementUnits != SENSOR_SCALE.USERDEFINED)
			{ 
				decimal CurrentUpperLimit = (decimal)Functions.UpdateTemperature((double)UpperYScaleValue.Value,
						PDFTempUnitDropDown.SelectedIndex == 0 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS,
						PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);

				decimal CurrentLowerLimit = (decimal)Functions.UpdateTemperature((double)LowerYScaleValue.Value,
					PDFTempUnitDropDown.SelectedIndex == 0 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS,
					PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);

				LowerYScaleValue.Value = 0;
				LowerYScaleValue.Minimum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].LowerRated,
							currentinfo.Sensors[0].MeasurementUnits,
							PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				LowerYScaleValue.Maximum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].UpperRated - 1,
					currentinfo.Sensors[0].MeasurementUnits,
					PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);

				UpperYScaleValue.Value = 1;
				UpperYScaleValue.Minimum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].LowerRated + 1,
							currentinfo.Sensors[0].MeasurementUnits,
							PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);
				UpperYScaleValue.Maximum = (decimal)Functions.UpdateTemperature(currentinfo.Sensors[0].UpperRated,
					currentinfo.Sensors[0].MeasurementUnits,
					PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS);

				// Each converted limit is clamped into the new Minimum..Maximum before it is
				// assigned, so a limit beyond the sensor rating lands on the nearest edge.
				if (CurrentLowerLimit < LowerYScaleValue.Minimum)
				{
					CurrentLowerLimit = LowerYScaleValue.Minimum;
				}
				if (CurrentLowerLimit > LowerYScaleValue.Maximum)
				{
					CurrentLowerLimit = LowerYScaleValue.Maximum;
				}
				if (CurrentUpperLimit < UpperYScaleValue.Minimum)
				{
					CurrentUpperLimit = UpperYScaleValue.Minimum;
				}
				if (CurrentUpperLimit > UpperYScaleValue.Maximum)
				{
					CurrentUpperLimit = UpperYScaleValue.Maximum;
				}
				LowerYScaleValue.Value = CurrentLowerLimit;
				UpperYScaleValue.Value = CurrentUpperLimit;
			}
		}
		#endregion

		#region USRIC PDF Local Time Zone Check box
		private void PDFLocalTZCheck_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Selects the item whose value equals the machine's current UTC offset, including
			// daylight saving, then locks the dropdown. This comparison does not negate the value
			// as the load code does. If no item matches, the previous selection stays.
			if (PDFLocalTZCheck.Checked)
			{
				int Offset = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
				int i = 0;
				foreach (Telerik.WinControls.UI.RadListDataItem D in PDFTimeZoneDropDown.Items)
				{
					if (Offset == Convert.ToInt32(D.Value))
					{
						PDFTimeZoneDropDown.SelectedIndex = i;
						break;
					}

					i++;
				}
				PDFTimeZoneDropDown.Enabled = false;
			}
			else
            {
                // Unchecking restores editing only when the configuration is unlocked or the
                // device is an LT_835, the same rule SetFileControls uses.
                PDFTimeZoneDropDown.Enabled = !configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835;
            }
		}
		#endregion
		#region USRIC File Control
		/// <summary>
		/// Called at the end of loading and from each file-output toggle. If any output is
		/// selected, MSCHoldOffCheck is enabled, hidden and checked, and GeneratingFiles mirrors
		/// its enabled state. PDF or CSV output enables the format and unit controls, while the
		/// chart, language and time zone rules depend on PDF specifically.
		/// </summary>
		private void SetFileControls()
		{
			if (GenerateLTDCheckbox.Checked || GeneratePDFCheckbox.Checked || GenerateCSVCheckbox.Checked)
			{
				MSCHoldOffCheck.Enabled = true;
				MSCHoldOffCheck.Visible = false;
                MSCHoldOffCheck.Checked = true;
			}
			else
			{
				MSCHoldOffCheck.Enabled = false;
                MSCHoldOffCheck.Checked = false;
			}
            GeneratingFiles = MSCHoldOffCheck.Enabled;
			if (GeneratePDFCheckbox.Checked || GenerateCSVCheckbox.Checked)
			{
				TimeFormatGroup.Enabled = true;
				DateFormatGroup.Enabled = true;
                PDFTempUnitDropDown.Enabled = !configLocked;
                if (CustomScaleYRadio.IsChecked)
				{
					UpperYScaleValue.Enabled = true;
					LowerYScaleValue.Enabled = true;
				}
				
				if (GeneratePDFCheckbox.Checked)
				{
					DataListCheckBox.Enabled = true;
                    PDFTimeZoneDropDown.Enabled = (!configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835) && !PDFLocalTZCheck.Checked;
					PDFYAxisGrid.Enabled = true;
					PDFXAxisGrid.Enabled = true;
					PDFShowUpperLine.Enabled = true;
					PDFShowLowerLine.Enabled = true;
					PDFShowMKT.Enabled = true;
					PDFMKTValue.Enabled = true;
					ScaleYGroupBox.Enabled = true;

					PDFLocalTZCheck.Enabled = (!configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835);
					if (!profile && currentinfo.PDFInfo != null && !currentinfo.PDFInfo.PDFExtraFlags.HasFlag(PDF_EXTRA_FLAGS.CAN_PDF_LANGUAGE))
					{
						PDFLangDropDown.Enabled = false;
					}
					else
					{
						PDFLangDropDown.Enabled = true;
					}
				}
				else
				{
					DataListCheckBox.Enabled = false;
					PDFYAxisGrid.Enabled = false;
					PDFXAxisGrid.Enabled = false;
					PDFShowUpperLine.Enabled = false;
					PDFShowLowerLine.Enabled = false;
					PDFShowMKT.Enabled = false;
					PDFMKTValue.Enabled = false;
					ScaleYGroupBox.Enabled = false;
                    // With CSV but no PDF, the time zone controls also require a USB device with a
                    // display, as reported by Functions.USBWithDisplay.
                    PDFTimeZoneDropDown.Enabled = (!configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835) && (Functions.USBWithDisplay(currentinfo.DeviceType) && !PDFLocalTZCheck.Checked);
                    PDFLocalTZCheck.Enabled = (!configLocked || currentinfo.DeviceType == DEVICE_TYPE.LT_835) && Functions.USBWithDisplay(currentinfo.DeviceType);
                    PDFLangDropDown.Enabled = false;
				}

				// When the device supports CSV options and CSV is on, the data list is unchecked
				// and disabled and the CSV customization button appears. This overrides the
				// data-list state set just above.
				if (currentinfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_CSV_OPTIONS))
				{
					if (GenerateCSVCheckbox.Checked)
					{
						DataListCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
						DataListCheckBox.Enabled = false;
						CustomizeCSVButton.Visible = true;
					}
					else
					{
						DataListCheckBox.Enabled = true;
						CustomizeCSVButton.Visible = false;
					}
				}
				else
				{
					CustomizeCSVButton.Visible = false;
				}
			}
			else
			{
				// With neither PDF nor CSV, only the unit and time zone controls can stay
				// editable, and only for display-equipped USB devices.
				TimeFormatGroup.Enabled = false;
				DateFormatGroup.Enabled = false;
				ScaleYGroupBox.Enabled = false;

				DataListCheckBox.Enabled = false;
				PDFYAxisGrid.Enabled = false;
				PDFXAxisGrid.Enabled = false;
				PDFShowUpperLine.Enabled = false;
				PDFShowLowerLine.Enabled = false;
				PDFShowMKT.Enabled = false;
				PDFMKTValue.Enabled = false;
				UpperYScaleValue.Enabled = false;
				LowerYScaleValue.Enabled = false;
                PDFTempUnitDropDown.Enabled = Functions.USBWithDisplay(currentinfo.DeviceType);

                PDFTimeZoneDropDown.Enabled = Functions.USBWithDisplay(currentinfo.DeviceType) && !PDFLocalTZCheck.Checked;
				PDFLocalTZCheck.Enabled = Functions.USBWithDisplay(currentinfo.DeviceType);
				PDFLangDropDown.Enabled = false;

				CustomizeCSVButton.Visible = false;
			}

			// Called last so listeners see the final GeneratingFiles value and control states.
			HandleFileGenerationChanged(EventArgs.Empty);
		}
		#endregion

		#region USRIC PDF Scale Y Radio Events
		/// <summary>
		/// Only the custom-range radio enables the limit boxes; the sensor-range and auto radios
		/// disable them.
		/// </summary>
		private void CustomScaleYRadio_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			LowerYScaleValue.Enabled = true;
			UpperYScaleValue.Enabled = true;
		}

		private void SensorScaleYRadio_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			LowerYScaleValue.Enabled = false;
			UpperYScaleValue.Enabled = false;
		}

		private void AutoScaleYRadio_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			LowerYScaleValue.Enabled = false;
			UpperYScaleValue.Enabled = false;
		}
		#endregion

		#region USRIC File Control Handlers
		private void GeneratePDFCheckbox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Turning PDF off also clears the data list before enabled states are recomputed.
			// DataListCheckBox_ToggleStateChanged keeps the reverse link.
			if (!GeneratePDFCheckbox.Checked)
			{
				DataListCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
			}

			SetFileControls();
		}

		private void GenerateLTDCheckBox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			SetFileControls();
		}
		#endregion
		#region CSV File generation
		private void GenerateCSVCheckbox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			SetFileControls();
		}
		#endregion
        
		private void LowerYScaleValue_ValueChanged(object sender, EventArgs e)
		{
			// Keeps Upper at least one above Lower, capped at Upper's maximum. For example,
			// raising Lower to 30 while Upper is 25 moves Upper to 31.
			if (LowerYScaleValue.Value + 1 > UpperYScaleValue.Value)
			{
				UpperYScaleValue.Value = Math.Min(UpperYScaleValue.Maximum, LowerYScaleValue.Value + 1);
			}
		}

		private void UpperYScaleValue_ValueChanged(object sender, EventArgs e)
		{
			// Mirror rule: Lower drops to one below Upper, floored at Lower's minimum. For
			// example, setting Upper to 5 while Lower is 8 moves Lower to 4.
			if (LowerYScaleValue.Value > UpperYScaleValue.Value - 1)
			{
				LowerYScaleValue.Value = Math.Max(LowerYScaleValue.Minimum, UpperYScaleValue.Value - 1);
			}
		}

		private void DataListCheckBox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
		{
			// Checking the data list turns PDF output on, since the list only appears in the PDF.
			if (DataListCheckBox.Checked)
			{
				GeneratePDFCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			}
		}

        /// <summary>
        /// Clears all three file outputs at once.
        /// </summary>
        public void DisableFiles()
        {
            GenerateLTDCheckbox.Checked = false;
            GeneratePDFCheckbox.Checked = false;
            GenerateCSVCheckbox.Checked = false;
        }
    }
}
