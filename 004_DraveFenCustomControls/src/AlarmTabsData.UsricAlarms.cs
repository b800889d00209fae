/*
 * Copies the alarm, start/stop, report-file, Wi-Fi and humidity-alarm choices on a configuration
 * panel into a ProductInfo record. SetUSricAlarms reads each AlarmConfig row in the upper and
 * lower alarm groups and calls GetCurrentValues on it. It then packs the rows, upper first, into
 * the alert arrays of the record or of its first two sensors. When the alarm page is hidden,
 * SetDualAlarms fills the alarms instead. The method reads shared form state (currentinfo,
 * profile, applyProfile, configTRED, ch1enabled, ch2enabled, WifiFieldsVisible, WpaPskBytes). It
 * ends by calling HandleUpdateChannelSelection and then SaveSmartProbeSettings with the same
 * record and warning text, so both run after every field here has been set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using DraveFen.CustomControls.Resources;

namespace DraveFen.CustomControls
{
    [Designer(typeof(AlarmTabsData), typeof(System.ComponentModel.Design.IRootDesigner))]
    public partial class AlarmTabsData : UserControl
    {
		/// <summary>
		/// Copies the panel's choices into DraveFenInfo, which is taken by ref and changed in place.
		/// Device-specific conflicts are not thrown as errors. Each one appends a resource message
		/// to WarningText, joined with ", ". When PreserveDescription is true the Wi-Fi block is
		/// skipped.
		/// </summary>
		private void SetUSricAlarms(ref ProductInfo DraveFenInfo, ref string WarningText, bool PreserveDescription = false)
		{
			// The panel's alarm rows are read only while this page is visible. Otherwise
			// SetDualAlarms fills the alarms, except for device type 273, which gets neither path
			// and keeps the alarm values it already had.
			if (USricAlarmPage.Item.Visibility == ElementVisibility.Visible)
			{
				// Records with the advanced-alert flag get multi-slot packing. Without it, the
				// branch at the end of this block uses only the first row of each group and writes
				// just slots 0 and 1.
				if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SRIC_CAN_ADVANCED_ALERT))
				{					
					// In the single-channel layout, alarms go into the record's top-level arrays.
					if (!ShowMultiSensor())
					{
						// Every slot is cleared first, so slots with no panel row do not keep old
						// values. For the four listed device types, slots 0 to 2 are pre-marked as
						// upper alarms. With one upper row, for example, slots 0 and 1 stay
						// UPPER_ALARM with zero delay and zero threshold.
						for (var i = 0; i < DraveFenInfo.AlertControl.Length; i++)
						{
							DraveFenInfo.AlertControl[i] = ((currentinfo.DeviceType == DEVICE_TYPE.USRIC8 ||
							                              currentinfo.DeviceType == DEVICE_TYPE.USRIC8M ||
							                              currentinfo.DeviceType == (DEVICE_TYPE) 296 ||
							                              currentinfo.DeviceType == (DEVICE_TYPE) 293) && i < 3)
								? ALERT_CONTROL.UPPER_ALARM
								: 0;
							DraveFenInfo.AlertDelay[i] = 0;
							DraveFenInfo.AlertThreshold[i] = 0;
						}

						// For those device types the upper rows are packed so they end at slot 2.
						// With two upper rows, alarmid starts at 3 - 2 = 1 and fills slots 1 and
						// 2. For other types, packing starts at slot 0.
						var alarmid = 0;
						if (currentinfo.DeviceType == DEVICE_TYPE.USRIC8 ||
							currentinfo.DeviceType == DEVICE_TYPE.USRIC8M ||
							currentinfo.DeviceType == (DEVICE_TYPE) 293 ||
							currentinfo.DeviceType == (DEVICE_TYPE) 296)
							alarmid = 3 - USricUpperAlarmGroup.Controls.Count;
						// Upper rows are walked from the last control to the first, so the last
						// control in the Controls collection takes the lowest slot used.
						for (var i = USricUpperAlarmGroup.Controls.Count - 1; i > -1; i--)
						{
							var current = (AlarmConfig) USricUpperAlarmGroup.Controls[i];
							current.GetCurrentValues();
							// The upper bit is set on the AlarmConfig's own AlertControl before it
							// is copied, so the row object is changed as well as the record.
							current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
							DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
							DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
							DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
							alarmid++;
						}

						// For those device types the lower alarms always start at slot 3, whatever
						// the number of upper rows. For other types they follow straight after the
						// last upper slot.
						if (currentinfo.DeviceType == DEVICE_TYPE.USRIC8 ||
						    currentinfo.DeviceType == DEVICE_TYPE.USRIC8M ||
						    currentinfo.DeviceType == (DEVICE_TYPE) 296 ||
						    currentinfo.DeviceType == (DEVICE_TYPE) 293)
						{
							alarmid = 3;
						}

						for (var i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
						{
							var current = (AlarmConfig) USricLowerAlarmGroup.Controls[i];
							current.GetCurrentValues();
							current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
							DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
							DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
							DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
							alarmid++;
							// Pushing i past the end stops the loop once slot 5 has been written,
							// so any further lower rows are ignored.
							if (alarmid == 6) i = USricLowerAlarmGroup.Controls.Count;
						}

						// On a humidity model with no beeper installed, a checked beeper adds the
						// beeper warning. The Contains test keeps it from being added twice.
						if (UtredBeeper.Checked && Functions.USBWithHumidity(DraveFenInfo.DeviceType) &&
						    !DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) &&
						    !WarningText.Contains(DraveFen.CustomControls.Resources.Resources.BeeperWarnMT))
						{
							if (WarningText.Length > 0)
								WarningText += ", ";
							WarningText += DraveFen.CustomControls.Resources.Resources.BeeperWarnMT;
						}

						// This pass runs after packing, so it overrides whatever beeper bit the
						// rows supplied, empty slots included. Humidity models get the bit only
						// when a beeper is installed. Other models get it whenever the box is
						// checked.
						for (var i = 0; i < DraveFenInfo.AlertControl.Length; i++)
						{
							if (UtredBeeper.Checked)
							{
								if (Functions.USBWithHumidity(DraveFenInfo.DeviceType))
								{
									if (!DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
										DraveFenInfo.AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
									else
										DraveFenInfo.AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
								}
								else
									DraveFenInfo.AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
							}
							else
							{
								DraveFenInfo.AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
							}
						}

						// In profile mode the first six top-level slots are mirrored into
						// Sensors[0], so the profile carries the same alarms in both places. This
						// needs the Sensors[0] arrays to have at least six entries.
						if (profile && DraveFenInfo.Sensors.Count > 0)
						{
							for (short i = 0; i < 6; i++)
							{
								DraveFenInfo.Sensors[0].AlertControl[i] = DraveFenInfo.AlertControl[i];
								DraveFenInfo.Sensors[0].AlertDelay[i] = DraveFenInfo.AlertDelay[i];
								DraveFenInfo.Sensors[0].AlertThreshold[i] = DraveFenInfo.AlertThreshold[i];
							}
						}
					}
					else if (ShowMultiSensor())
					{
						var alarmid = 0;

						// On multi-sensor hardware, the channel-one groups fill Sensors[0] after
						// it is cleared. The slot order is the same as in the single-channel
						// layout: upper rows in reverse, then lower rows, stopping at slot 5.
						if (Functions.USBMultiSensor(DraveFenInfo.DeviceType))
						{
							for (var i = 0; i < DraveFenInfo.Sensors[0].AlertControl.Length; i++)
							{
								DraveFenInfo.Sensors[0].AlertControl[i] = 0;
								DraveFenInfo.Sensors[0].AlertDelay[i] = 0;
								DraveFenInfo.Sensors[0].AlertThreshold[i] = 0;
							}

							for (var i = USricUpperAlarmGroup.Controls.Count - 1; i > -1; i--)
							{
								var current = (AlarmConfig) USricUpperAlarmGroup.Controls[i];
								current.GetCurrentValues();
								current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
								DraveFenInfo.Sensors[0].AlertControl[alarmid] = current.AlertControl;
								DraveFenInfo.Sensors[0].AlertDelay[alarmid] = current.AlertDelay;
								DraveFenInfo.Sensors[0].AlertThreshold[alarmid] = current.AlertThreshold;
								alarmid++;
							}

							for (var i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
							{
								var current = (AlarmConfig) USricLowerAlarmGroup.Controls[i];
								current.GetCurrentValues();
								current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
								DraveFenInfo.Sensors[0].AlertControl[alarmid] = current.AlertControl;
								DraveFenInfo.Sensors[0].AlertDelay[alarmid] = current.AlertDelay;
								DraveFenInfo.Sensors[0].AlertThreshold[alarmid] = current.AlertThreshold;
								alarmid++;
								if (alarmid == 6) i = USricLowerAlarmGroup.Controls.Count;
							}

							// Both sensors here get the beeper bit only when the box is checked
							// and a beeper is installed.
							for (var i = 0; i < DraveFenInfo.Sensors[0].AlertControl.Length; i++)
							{
								if (UtredBeeper.Checked && DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
									DraveFenInfo.Sensors[0].AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
								else
									DraveFenInfo.Sensors[0].AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
							}

							for (var i = 0; i < DraveFenInfo.Sensors[1].AlertControl.Length; i++)
							{
								if (UtredBeeper.Checked && DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
									DraveFenInfo.Sensors[1].AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
								else
									DraveFenInfo.Sensors[1].AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
							}
						}
						else if (!Functions.USBMultiSensor(DraveFenInfo.DeviceType))
						{
							for (var i = 0; i < DraveFenInfo.AlertControl.Length; i++)
							{
								DraveFenInfo.AlertControl[i] = 0;
								DraveFenInfo.AlertDelay[i] = 0;
								DraveFenInfo.AlertThreshold[i] = 0;
							}

							// The channel-one groups fill the record when channel one is enabled.
							// The second-channel groups are used only when it is not.
							if (ch1enabled)
							{
								for (var i = USricUpperAlarmGroup.Controls.Count - 1; i > -1; i--)
								{
									var current = (AlarmConfig) USricUpperAlarmGroup.Controls[i];
									current.GetCurrentValues();
									current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
									DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
									DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
									DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
									alarmid++;
								}

								for (var i = 0; i < USricLowerAlarmGroup.Controls.Count; i++)
								{
									var current = (AlarmConfig) USricLowerAlarmGroup.Controls[i];
									current.GetCurrentValues();
									current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
									DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
									DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
									DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
									alarmid++;
									if (alarmid == 6) i = USricLowerAlarmGroup.Controls.Count;
								}

								// When both channels are enabled, only channel one's alarms are
								// written, and the warning text says so.
								if (ch2enabled)
								{
									if (WarningText.Length > 0)
										WarningText += ", ";
									WarningText += DraveFen.CustomControls.Resources.Resources.MultiSensorProfileMT;
								}
							}
							else
							{
								for (var i = USricUpperAlarmGroup2.Controls.Count - 1; i > -1; i--)
								{
									var current = (AlarmConfig) USricUpperAlarmGroup2.Controls[i];
									current.GetCurrentValues();
									current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
									DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
									DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
									DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
									alarmid++;
								}

								for (var i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
								{
									var current = (AlarmConfig) USricLowerAlarmGroup2.Controls[i];
									current.GetCurrentValues();
									current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
									DraveFenInfo.AlertControl[alarmid] = current.AlertControl;
									DraveFenInfo.AlertDelay[alarmid] = current.AlertDelay;
									DraveFenInfo.AlertThreshold[alarmid] = current.AlertThreshold;
									alarmid++;
									if (alarmid == 6) i = USricLowerAlarmGroup2.Controls.Count;
								}
							}

							// On this path the beeper bit follows the checkbox alone and does not
							// check whether a beeper is installed.
							for (var i = 0; i < DraveFenInfo.AlertControl.Length; i++)
							{
								if (UtredBeeper.Checked)
									DraveFenInfo.AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
								else
									DraveFenInfo.AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
							}
						}

						// Sensors[1] is cleared and refilled from the second-channel groups, with
						// alarmid reset to 0 so its slots start again at 0. The beeper bit that
						// follows depends on the checkbox alone.
						if (Functions.USBMultiSensor(DraveFenInfo.DeviceType))
						{
							for (var i = 0; i < DraveFenInfo.Sensors[1].AlertControl.Length; i++)
							{
								DraveFenInfo.Sensors[1].AlertControl[i] = 0;
								DraveFenInfo.Sensors[1].AlertDelay[i] = 0;
								DraveFenInfo.Sensors[1].AlertThreshold[i] = 0;
							}

							alarmid = 0;
							for (var i = USricUpperAlarmGroup2.Controls.Count - 1; i > -1; i--)
							{
								var current = (AlarmConfig) USricUpperAlarmGroup2.Controls[i];
								current.GetCurrentValues();
								current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
								DraveFenInfo.Sensors[1].AlertControl[alarmid] = current.AlertControl;
								DraveFenInfo.Sensors[1].AlertDelay[alarmid] = current.AlertDelay;
								DraveFenInfo.Sensors[1].AlertThreshold[alarmid] = current.AlertThreshold;
								alarmid++;
							}

							for (var i = 0; i < USricLowerAlarmGroup2.Controls.Count; i++)
							{
								var current = (AlarmConfig) USricLowerAlarmGroup2.Controls[i];
								current.GetCurrentValues();
								current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
								DraveFenInfo.Sensors[1].AlertControl[alarmid] = current.AlertControl;
								DraveFenInfo.Sensors[1].AlertDelay[alarmid] = current.AlertDelay;
								DraveFenInfo.Sensors[1].AlertThreshold[alarmid] = current.AlertThreshold;
								alarmid++;
								if (alarmid == 6) i = USricLowerAlarmGroup2.Controls.Count;
							}

							for (var i = 0; i < DraveFenInfo.Sensors[1].AlertControl.Length; i++)
							{
								if (UtredBeeper.Checked)
									DraveFenInfo.Sensors[1].AlertControl[i] |= ALERT_CONTROL.ENABLE_BEEPER;
								else
									DraveFenInfo.Sensors[1].AlertControl[i] &= ~ALERT_CONTROL.ENABLE_BEEPER;
							}
						}
					}
				}
				else
				{
					// Only the first row of each group is used: upper to slot 0 and lower to slot
					// 1. Each group must contain at least one control. Delays are capped, so 300
					// becomes 255 and 200 stays 200.
					var current = (AlarmConfig) USricUpperAlarmGroup.Controls[0];
					current.GetCurrentValues();
					current.AlertControl |= ALERT_CONTROL.UPPER_ALARM;
					DraveFenInfo.AlertControl[0] = current.AlertControl;
					DraveFenInfo.AlertDelay[0] = current.AlertDelay > 255 ? (ushort) 255 : current.AlertDelay;
					DraveFenInfo.AlertThreshold[0] = current.AlertThreshold;
					current = (AlarmConfig) USricLowerAlarmGroup.Controls[0];
					current.GetCurrentValues();
					current.AlertControl &= ~ALERT_CONTROL.UPPER_ALARM;
					DraveFenInfo.AlertControl[1] = current.AlertControl;
					DraveFenInfo.AlertDelay[1] = current.AlertDelay > 255 ? (ushort) 255 : current.AlertDelay;
					DraveFenInfo.AlertThreshold[1] = current.AlertThreshold;
				}
			}
			else if (DraveFenInfo.DeviceType != (DEVICE_TYPE) 273)
				SetDualAlarms(ref DraveFenInfo);

			// The master clear and latch flags and the OK LED are written on every path, after the
			// alarm packing.
			if (UsricClearCheck.Checked)
				DraveFenInfo.DAControl |= DACONTROL_FLAGS.MASTER_ALARM_CLEAR;
			else
				DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.MASTER_ALARM_CLEAR);

			if (UsricLatchCheck.Checked)
				DraveFenInfo.DAControl |= DACONTROL_FLAGS.MASTER_ALARM_LATCH;
			else
				DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.MASTER_ALARM_LATCH);

			// The sense is inverted: a checked box clears INHIBITOKLED, and an unchecked box sets
			// it.
			if (IndicateActiveUsric.Checked)
				DraveFenInfo.LControl &= ~(LCONTROL.INHIBITOKLED);
			else
				DraveFenInfo.LControl |= (LCONTROL.INHIBITOKLED);

			// configTRED chooses the flag set for stop and restart: DAControl flags here, LControl
			// flags in the else branch.
			if (configTRED)
			{
				if (UsricStopCheck.Checked)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.ENABLE_STOP;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.ENABLE_STOP);

				if (UTridRestartCheck.Checked)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.ENABLE_RESTART;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.ENABLE_RESTART);

				// Slots 0 and 1 get their beeper bit set again here, after any earlier pass.
				// Unlike the humidity check above, this warning is not tested for a duplicate.
				if (DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) && UtredBeeper.Checked)
				{
					DraveFenInfo.AlertControl[0] |= ALERT_CONTROL.ENABLE_BEEPER;
					DraveFenInfo.AlertControl[1] |= ALERT_CONTROL.ENABLE_BEEPER;
				}
				else
				{
					DraveFenInfo.AlertControl[0] &= ~(ALERT_CONTROL.ENABLE_BEEPER);
					DraveFenInfo.AlertControl[1] &= ~(ALERT_CONTROL.ENABLE_BEEPER);
					if (!DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED) && UtredBeeper.Checked)
					{
						if (WarningText.Length > 0)
							WarningText += ", ";
						WarningText += DraveFen.CustomControls.Resources.Resources.BeeperWarnMT;
					}
				}

				// QUICKSTARTSTOP changes only when a beeper is installed. Otherwise it keeps the
				// value the record already had.
				if (DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
				{
					if (UTridQuickStart.Checked)
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.QUICKSTARTSTOP;
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.QUICKSTARTSTOP);
				}

				if (PDFTempUnitDropDown.SelectedIndex == 1)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.DISPLAY_FAHRENHEIT;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.DISPLAY_FAHRENHEIT);

				if (UTridPowerSaveCheck.Checked)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.POWER_SAVE;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.POWER_SAVE);

				if (UTridMinMaxCheck.Checked)
					DraveFenInfo.DeviceFlags |= DEVICE_FLAGS.CAN_RESET_MINMAX;
				else
					DraveFenInfo.DeviceFlags &= ~(DEVICE_FLAGS.CAN_RESET_MINMAX);

				//Paused start behaviour
				var paused = (int) UTridPausedCount.Value;
				// The paused count is split into the 8, 4, 2 and 1 flags. For example, 11 sets 8
				// (leaving 3), clears 4, sets 2 (leaving 1) and sets 1.
				if (paused > 7)
				{
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_8LOG;
					paused -= 8;
				}
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_8LOG);

				if (paused > 3)
				{
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_4LOG;
					paused -= 4;
				}
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_4LOG);

				if (paused > 1)
				{
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_2LOG;
					paused -= 2;
				}
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_2LOG);

				if (paused > 0)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_1LOG;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_1LOG);

				// In this mode no report-file options are written. A checked file box only adds a
				// warning.
				if (GeneratePDFCheckbox.Checked || GenerateCSVCheckbox.Checked || GenerateLTDCheckbox.Checked)
				{
					if (WarningText.Length > 0)
						WarningText += ", ";
					WarningText += DraveFen.CustomControls.Resources.Resources.FileGenWarnMT;
				}
			}
			else
			{
				// Outside configTRED, stop and restart go to LControl, and the threshold-review
				// option goes to DAControl.
				if (UsricStopCheck.Checked)
					DraveFenInfo.LControl |= LCONTROL.STOPONUSB;
				else
					DraveFenInfo.LControl &= ~(LCONTROL.STOPONUSB);

				if (UTridRestartCheck.Checked)
					DraveFenInfo.LControl |= LCONTROL.ALLOWRESTART;
				else
					DraveFenInfo.LControl &= ~(LCONTROL.ALLOWRESTART);

				if (UtridAlarmReview.Checked)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.SHOW_THRESH_REVIEW;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.SHOW_THRESH_REVIEW);

				// For these two device types, file generation is switched off and none of the
				// report options below are written.
				if (DraveFenInfo.DeviceType == DEVICE_TYPE.UTRID16 || DraveFenInfo.DeviceType == DEVICE_TYPE.USB_DEVICE_UTRID_PDF)
				{
					DraveFenInfo.PDFInfo.FileControl = 0;
				}
				else if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_CAN_GENERATE_FILES))
				{
					// In profile mode the brand name already in the record is kept.
					if (!profile)
						DraveFenInfo.PDFInfo.Brandname = UsricBrandnameTextBox.Text;
					if (PDFTempUnitDropDown.SelectedIndex == 1) //Display in Fahrenheit
						DraveFenInfo.PDFInfo.PDFOptions |= PDF_OPTIONS.FAHRENHEIT;
					else
						DraveFenInfo.PDFInfo.PDFOptions &= ~(PDF_OPTIONS.FAHRENHEIT);

					// Scaling is reset to 0 first, so with neither radio checked it stays 0. If
					// both were checked, the custom range would win because it is tested last.
					DraveFenInfo.PDFInfo.ChartYAxisScaling = 0;
					if (SensorScaleYRadio.CheckState == CheckState.Checked)
						DraveFenInfo.PDFInfo.ChartYAxisScaling = PDF_CHART_SCALING.SENSORRANGE;
					if (CustomScaleYRadio.CheckState == CheckState.Checked)
					{
						DraveFenInfo.PDFInfo.ChartYAxisScaling = PDF_CHART_SCALING.CUSTOMRANGE;
						// When currentinfo's second sensor uses user-defined units, the bounds are
						// stored as entered. Otherwise Functions.UpdateTemperature converts them
						// from the display unit (Fahrenheit at index 1, otherwise Celsius) to the
						// units of DraveFenInfo.Sensors[0].
						if (currentinfo.Sensors.Count > 1 &&
							currentinfo.Sensors[1].MeasurementUnits == SENSOR_SCALE.USERDEFINED)
						{
							DraveFenInfo.PDFInfo.ChartYAxisMin = (double) LowerYScaleValue.Value;
							DraveFenInfo.PDFInfo.ChartYAxisMax = (double) UpperYScaleValue.Value;
						}
						else
						{
							DraveFenInfo.PDFInfo.ChartYAxisMin =
								Functions.UpdateTemperature((double) LowerYScaleValue.Value,
										   PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS,
										   DraveFenInfo.Sensors[0].MeasurementUnits);
							DraveFenInfo.PDFInfo.ChartYAxisMax =
								Functions.UpdateTemperature((double) UpperYScaleValue.Value,
										   PDFTempUnitDropDown.SelectedIndex == 1 ? SENSOR_SCALE.FAHRENHEIT : SENSOR_SCALE.CELSIUS,
										   DraveFenInfo.Sensors[0].MeasurementUnits);
						}
					}

					if (GeneratePDFCheckbox.Checked)
						DraveFenInfo.PDFInfo.FileControl |= USB_FILE_CONTROL.PDF;
					else
						DraveFenInfo.PDFInfo.FileControl &= ~(USB_FILE_CONTROL.PDF);

					if (GenerateLTDCheckbox.Checked)
						DraveFenInfo.PDFInfo.FileControl |= USB_FILE_CONTROL.LTD;
					else
						DraveFenInfo.PDFInfo.FileControl &= ~(USB_FILE_CONTROL.LTD);

					if (PDFShowUpperLine.Checked)
						DraveFenInfo.PDFInfo.ChartOptions |= PDF_CHART_OPTIONS.UPPER_ALARM_LINE;
					else
						DraveFenInfo.PDFInfo.ChartOptions &= ~(PDF_CHART_OPTIONS.UPPER_ALARM_LINE);

					if (PDFShowLowerLine.Checked)
						DraveFenInfo.PDFInfo.ChartOptions |= PDF_CHART_OPTIONS.LOWER_ALARM_LINE;
					else
						DraveFenInfo.PDFInfo.ChartOptions &= ~(PDF_CHART_OPTIONS.LOWER_ALARM_LINE);

					if (DataListCheckBox.Checked)
						DraveFenInfo.PDFInfo.PDFOptions |= PDF_OPTIONS.DATALIST;
					else
						DraveFenInfo.PDFInfo.PDFOptions &= ~(PDF_OPTIONS.DATALIST);

					if (PDFYAxisGrid.Checked)
						DraveFenInfo.PDFInfo.ChartOptions |= PDF_CHART_OPTIONS.YGRIDLINES;
					else
						DraveFenInfo.PDFInfo.ChartOptions &= ~(PDF_CHART_OPTIONS.YGRIDLINES);

					if (PDFXAxisGrid.Checked)
						DraveFenInfo.PDFInfo.ChartOptions |= PDF_CHART_OPTIONS.XGRIDLINES;
					else
						DraveFenInfo.PDFInfo.ChartOptions &= ~(PDF_CHART_OPTIONS.XGRIDLINES);

					if (TimeFormat24Hour.CheckState == CheckState.Checked)
						DraveFenInfo.PDFInfo.PDFOptions |= PDF_OPTIONS.CLOCK24HOUR;
					else
						DraveFenInfo.PDFInfo.PDFOptions &= ~(PDF_OPTIONS.CLOCK24HOUR);

					if (DateFormatMonth.CheckState == CheckState.Checked)
						DraveFenInfo.PDFInfo.PDFOptions |= PDF_OPTIONS.MONTHFIRST;
					else
						DraveFenInfo.PDFInfo.PDFOptions &= ~(PDF_OPTIONS.MONTHFIRST);

					// The dropdown value is negated and then rounded by Convert.ToInt32, which
					// rounds halves to even. For example, 5.5 becomes -5.5, which becomes -6.
					DraveFenInfo.PDFInfo.TimeZone = Convert.ToInt32((double) PDFTimeZoneDropDown.SelectedItem.Value * -1);
					if (PDFLocalTZCheck.Checked)
						DraveFenInfo.PDFInfo.PDFExtraFlags |= PDF_EXTRA_FLAGS.PDF_IS_CONFIG_TZ;
					else
						DraveFenInfo.PDFInfo.PDFExtraFlags &= ~(PDF_EXTRA_FLAGS.PDF_IS_CONFIG_TZ);

					DraveFenInfo.PDFInfo.PDFLanguage = Convert.ToUInt32(PDFLangDropDown.SelectedItem.Value);

					if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.USBLT_ADV_OPTIONS_1))
					{
						if (PDFShowMKT.CheckState == CheckState.Checked)
						{
							DraveFenInfo.PDFInfo.PDFOptions |= PDF_OPTIONS.CALCULATEMKT;
							// The entered text is scaled by 1000, so "12.5" gives 12500. Text that
							// fails to parse or convert, and an empty box, both fall back to the
							// fixed default.
							if (PDFMKTValue.Text.Length > 0)
							{
								try
								{
									var entered = Convert.ToDouble(PDFMKTValue.Text);
									DraveFenInfo.PDFInfo.MKTDeltaH = Convert.ToUInt32(entered * 1000);
								}
								catch
								{
									DraveFenInfo.PDFInfo.MKTDeltaH = 83144;
								}
							}
							else
								DraveFenInfo.PDFInfo.MKTDeltaH = 83144; //Default
						}
						else
						{
							DraveFenInfo.PDFInfo.PDFOptions &= ~(PDF_OPTIONS.CALCULATEMKT);
							DraveFenInfo.PDFInfo.MKTDeltaH = 0;
						}

						// The CSV bit is written only when the record has the advanced-options
						// flag. The CSV options are copied from currentinfo, not read from the
						// panel.
						if (GenerateCSVCheckbox.Checked)
						{
							DraveFenInfo.PDFInfo.FileControl |= USB_FILE_CONTROL.CSV;
							DraveFenInfo.PDFInfo.CSVOptions = currentinfo.PDFInfo.CSVOptions;
						}
						else
						{
							DraveFenInfo.PDFInfo.FileControl &= ~(USB_FILE_CONTROL.CSV);
						}
					}

					// This extra-flag bit is set every time the file-generation block runs and is
					// never cleared here.
					DraveFenInfo.PDFInfo.PDFExtraFlags |= PDF_EXTRA_FLAGS.PDF_EXTRA_XFLAG_SET;
				}
				else if (PDFTempUnitDropDown.SelectedIndex == 1) //Display in Fahrenheit
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.DISPLAY_FAHRENHEIT;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.DISPLAY_FAHRENHEIT);
			}

			// For display models outside configTRED, quick start is forced on for the listed
			// device types whatever the checkbox says. Types 301 and 302 are forced only when not
			// in profile mode or while applying a profile.
			if (Functions.USBWithDisplay(DraveFenInfo.DeviceType) && !configTRED)
			{
				if (UTridQuickStart.Checked ||
				    DraveFenInfo.DeviceType == DEVICE_TYPE.USRIC8 || DraveFenInfo.DeviceType == (DEVICE_TYPE) 293 ||
				    DraveFenInfo.DeviceType == DEVICE_TYPE.USRIC8M || DraveFenInfo.DeviceType == (DEVICE_TYPE) 296 ||
				    DraveFenInfo.DeviceType == (DEVICE_TYPE) 22 || DraveFenInfo.DeviceType == (DEVICE_TYPE) 295 ||
				    DraveFenInfo.DeviceType == (DEVICE_TYPE) 21 ||
				    DraveFenInfo.DeviceType == (DEVICE_TYPE) 297 || DraveFenInfo.DeviceType == (DEVICE_TYPE) 168 ||
				    DraveFenInfo.DeviceType == (DEVICE_TYPE) 169 || DraveFenInfo.DeviceType == (DEVICE_TYPE) 170 ||
				    DraveFenInfo.DeviceType == (DEVICE_TYPE) 298 ||
				    ((!profile || applyProfile) &&
				     (DraveFenInfo.DeviceType == (DEVICE_TYPE) 301 ||
				      DraveFenInfo.DeviceType == (DEVICE_TYPE) 302))
				)
					DraveFenInfo.LControl |= LCONTROL.QUICKSTARTENABLE;
				else
					DraveFenInfo.LControl &= ~(LCONTROL.QUICKSTARTENABLE);

				//Power saving
				if (UTridPowerSaveCheck.Checked)
					DraveFenInfo.DAControl |= DACONTROL_FLAGS.POWER_SAVE;
				else
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.POWER_SAVE);

				var paused = (int) UTridPausedCount.Value;
				// A nonzero count on a model without paused-start support only adds a warning. The
				// pause flags then keep their earlier values. Otherwise the count is split into
				// flags as in the configTRED branch.
				if (paused > 0 && !Functions.USBSupportsPaused(DraveFenInfo.DeviceType))
				{
					if (WarningText.Length > 0)
						WarningText += ", ";
					WarningText += DraveFen.CustomControls.Resources.Resources.PausedMT;
				}
				else
				{
					if (paused > 7)
					{
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_8LOG;
						paused -= 8;
					}
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_8LOG);

					if (paused > 3)
					{
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_4LOG;
						paused -= 4;
					}
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_4LOG);

					if (paused > 1)
					{
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_2LOG;
						paused -= 2;
					}
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_2LOG);

					if (paused > 0)
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.PAUSE_1LOG;
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.PAUSE_1LOG);
				}

				// Without min/max reset support the flag is always cleared, and a checked box only
				// produces a warning.
				if (DraveFenInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_MINMAX_RESET))
				{
					if (UTridMinMaxCheck.Checked)
						DraveFenInfo.DAControl |= DACONTROL_FLAGS.CLEAR_MIN_MAX;
					else
						DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.CLEAR_MIN_MAX);
				}
				else
				{
					DraveFenInfo.DAControl &= ~(DACONTROL_FLAGS.CLEAR_MIN_MAX);
					if (UTridMinMaxCheck.Checked)
					{
						if (WarningText.Length > 0)
							WarningText += ", ";
						WarningText += DraveFen.CustomControls.Resources.Resources.MinMaxResetWarnMT;
					}
				}
			}

			//Wifi settings
			if (Functions.WifiProduct(DraveFenInfo.DeviceType) && !PreserveDescription)
			{
				// The report intervals come from SetReportInterval, called with 300 and 3600. The
				// whole Wi-Fi block is skipped when PreserveDescription is true.
				DraveFenInfo.NetworkInfo.ReportInterval = SetReportInterval(300);
				DraveFenInfo.NetworkInfo.ReportIntervalBattery = SetReportInterval(3600);
				// Because && binds tighter than ||, new credentials are written in three cases: in
				// profile mode, when a dropdown choice other than the unchanged entry is selected,
				// or when the Wi-Fi fields are visible and either an SSID is typed or index 3 is
				// selected.
				if (profile ||
				    (WifiSelectDD.Items.Count > 0 && WifiSelectDD.SelectedIndex >= 0 &&
				     WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() != Resources.Resources.WifiUnchangedDD ||
				     (WifiFieldsVisible &&
				      (WifiSSID.Text.Length > 0 || WifiSelectDD.SelectedIndex == 3)))
				)
				{
					// Index 0 is the pre-shared-key method. With both SSID and password empty, it
					// writes a single blank entry.
					if (AuthMethodDD.SelectedIndex == 0)
					{
						if (WifiSSID.Text.Length == 0 && WifiPasswordBox.Text.Length == 0)
						{
							DraveFenInfo.NetworkInfo.WPASettings.Clear();
							var setting = new WPASetting();
							setting.SSID = "";
							setting.Password = "";
							setting.AuthMethod = WIFI_AUTH_METHOD.WPA_PSK;
							DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
						}
						else if (WifiSSID.Text.Length > 0 || WifiPasswordBox.Text.Length > 0)
						{
							if (profile || DraveFenInfo.NetworkInfo.WifiSettingsVersion >= WIFI_SETTINGS_VERSION.V2)
							{
								if (WifiSSID.Text.Length > 0)
								{
									// A password box holding the ten-asterisk mask counts as no
									// new password. It triggers the warning, and the password is
									// then stored empty while WpaPsk carries WpaPskBytes.
									if (WifiPasswordBox.Text.Length == 0 || WifiPasswordBox.Text == "**********")
									{
										if (WarningText.Length > 0)
											WarningText += ", ";
										WarningText += Resources.Resources.WifiPasswordMT;
									}
								}
							}

							DraveFenInfo.NetworkInfo.WPASettings.Clear();
							var setting = new WPASetting();
							setting.SSID = WifiSSID.Text;
							setting.Password = WifiPasswordBox.Text == "**********" ? "" : WifiPasswordBox.Text;
							setting.WpaPsk = WpaPskBytes;
							setting.AuthMethod = WIFI_AUTH_METHOD.WPA_PSK;
							DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
						}
					}
					else if (DraveFenInfo.NetworkInfo.WifiSettingsVersion < WIFI_SETTINGS_VERSION.V2 && AuthMethodDD.SelectedIndex <= 2)
					{
						if (WarningText.Length > 0)
							WarningText += ", ";
						WarningText += DraveFen.CustomControls.Resources.Resources.WifiAuthMethodMT;
					}
					else if (AuthMethodDD.SelectedIndex == 1) //OpenSecure
					{
						DraveFenInfo.NetworkInfo.WPASettings.Clear();
						var setting = new WPASetting();
						setting.SSID = WifiSSID.Text;
						setting.Username = EnterpriseUsernameBox.Text;
						setting.Password = EnterprisePasswordBox.Text;
						setting.AuthMethod = WIFI_AUTH_METHOD.WPA_EAP_PEAP;
						DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
					}
					else if (AuthMethodDD.SelectedIndex == 2) //No Auth
					{
						DraveFenInfo.NetworkInfo.WPASettings.Clear();
						var setting = new WPASetting();
						setting.SSID = WifiSSID.Text;
						setting.AuthMethod = WIFI_AUTH_METHOD.OPEN;
						DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
					}
					else if (AuthMethodDD.SelectedIndex > 2) //Remove
					{
						DraveFenInfo.NetworkInfo.WPASettings.Clear();
						var setting = new WPASetting();
						setting.SSID = "";
						setting.AuthMethod = (WIFI_AUTH_METHOD) 0xFF;
						DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
					}
				}
				else if (WifiSelectDD.SelectedIndex >= 0 &&
				         WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() == Resources.Resources.WifiUnchangedDD)
				{
					DraveFenInfo.NetworkInfo.WPASettings.Clear();
					var setting = new WPASetting();
					setting.SSID = "";
					setting.AuthMethod = (WIFI_AUTH_METHOD) 0xFF;
					DraveFenInfo.NetworkInfo.WPASettings.Add(setting);
				}
			}

			// For these device types, an SSID typed on the visible Wi-Fi page adds a warning in
			// profile mode or when a choice other than unchanged is selected.
			if (DraveFenInfo.DeviceType == DEVICE_TYPE.USRIC || DraveFenInfo.DeviceType == (DEVICE_TYPE) 295 ||
			    DraveFenInfo.DeviceType == (DEVICE_TYPE) 168 || DraveFenInfo.DeviceType == (DEVICE_TYPE) 169)
			{
				if (WifiSettingsPage.Item.Visibility == ElementVisibility.Visible && WifiSSID.Text.Length > 0)
				{
					if (profile ||
					    (!profile && WifiSelectDD.SelectedIndex >= 0 &&
					     WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() != Resources.Resources.WifiUnchangedDD))
					{
						if (WarningText.Length > 0)
							WarningText += ", ";
						WarningText += Resources.Resources.WifiSettingsMT;
					}
				}
			}

			if (Functions.USBWithHumidity(DraveFenInfo.DeviceType))
			{
				// The humidity alarms use the second set of arrays. All slots are reset, and slot
				// 0 is pre-marked as upper.
				for (var i = 0; i < DraveFenInfo.AlertControl2.Length; i++)
				{
					DraveFenInfo.AlertControl2[i] = (i == 0) ? ALERT_CONTROL.UPPER_ALARM : 0;
					DraveFenInfo.AlertDelay2[i] = 0;
					DraveFenInfo.AlertThreshold2[i] = 0;
				}

				var alarmid = 0;
				if (UhadoUpperCheck.Checked)
				{
					DraveFenInfo.AlertThreshold2[0] = (double) UhadoUpperValue.Value;
					// With both delay kinds checked, the upper alarm takes two slots with fixed
					// control values and the same threshold. Slot 0 holds the consecutive count
					// and slot 1 the accumulated count, each stored minus one, so 5 becomes 4.
					if (UhadoUpperAccumCheck.Checked && UhadoUpperConsecCheck.Checked)
					{
						alarmid = 2;
						DraveFenInfo.AlertControl2[0] = (ALERT_CONTROL) 0xE1;
						DraveFenInfo.AlertControl2[1] = (ALERT_CONTROL) 0xC1;
						DraveFenInfo.AlertThreshold2[1] = (double) UhadoUpperValue.Value;
						DraveFenInfo.AlertDelay2[0] = (ushort) (UhadoUpperConsecCount.Value - 1);
						DraveFenInfo.AlertDelay2[1] = (ushort) (UhadoUpperAccumCount.Value - 1);
					}
					else
					{
						// With one kind or none, the upper alarm takes one slot. Only one of the
						// two blocks below can run, because the case with both is handled above.
						alarmid = 1;
						DraveFenInfo.AlertControl2[0] = ALERT_CONTROL.UPPER_ALARM | ALERT_CONTROL.ENABLE_ALERT;
						if (UhadoUpperAccumCheck.Checked)
						{
							DraveFenInfo.AlertControl2[0] |= ALERT_CONTROL.ENABLE_DELAY;
							DraveFenInfo.AlertDelay2[0] = (ushort) (UhadoUpperAccumCount.Value - 1);
						}

						if (UhadoUpperConsecCheck.Checked)
						{
							DraveFenInfo.AlertControl2[0] |= (ALERT_CONTROL.ENABLE_DELAY | ALERT_CONTROL.DELAY_TYPE_CONSEC);
							DraveFenInfo.AlertDelay2[0] = (ushort) (UhadoUpperConsecCount.Value - 1);
						}
					}
				}

				// The lower alarm starts at alarmid: slot 0 with no upper alarm, or slot 1 or 2
				// after one. Upper and lower with both delay kinds therefore use slots 0 to 3.
				// Lower slots never get the upper bit.
				if (UhadoLowerCheck.Checked)
				{
					DraveFenInfo.AlertThreshold2[alarmid] = (double) UhadoLowerValue.Value;
					if (UhadoLowerAccumCheck.Checked && UhadoLowerConsecCheck.Checked)
					{
						DraveFenInfo.AlertControl2[alarmid] = (ALERT_CONTROL) 0xE0;
						DraveFenInfo.AlertControl2[alarmid + 1] = (ALERT_CONTROL) 0xC0;
						DraveFenInfo.AlertThreshold2[alarmid + 1] = (double) UhadoLowerValue.Value;
						DraveFenInfo.AlertDelay2[alarmid] = (ushort) (UhadoLowerConsecCount.Value - 1);
						DraveFenInfo.AlertDelay2[alarmid + 1] = (ushort) (UhadoLowerAccumCount.Value - 1);
					}
					else
					{
						DraveFenInfo.AlertControl2[alarmid] = ALERT_CONTROL.ENABLE_ALERT;
						if (UhadoLowerAccumCheck.Checked)
						{
							DraveFenInfo.AlertControl2[alarmid] |= ALERT_CONTROL.ENABLE_DELAY;
							DraveFenInfo.AlertDelay2[alarmid] = (ushort) (UhadoLowerAccumCount.Value - 1);
						}

						if (UhadoLowerConsecCheck.Checked)
						{
							DraveFenInfo.AlertControl2[alarmid] |= (ALERT_CONTROL.ENABLE_DELAY | ALERT_CONTROL.DELAY_TYPE_CONSEC);
							DraveFenInfo.AlertDelay2[alarmid] = (ushort) (UhadoLowerConsecCount.Value - 1);
						}
					}
				}

				// The beeper bit goes onto every humidity slot only when a beeper is installed.
				// Otherwise the beeper warning is added once.
				if (UtredBeeper.Checked)
				{
					if (DraveFenInfo.DAControl.HasFlag(DACONTROL_FLAGS.BEEPER_INSTALLED))
					{
						for (var i = 0; i < DraveFenInfo.AlertControl2.Length; i++)
							DraveFenInfo.AlertControl2[i] |= ALERT_CONTROL.ENABLE_BEEPER;
					}
					else if (!WarningText.Contains(DraveFen.CustomControls.Resources.Resources.BeeperWarnMT))
					{
						if (WarningText.Length > 0)
							WarningText += ", ";
						WarningText += DraveFen.CustomControls.Resources.Resources.BeeperWarnMT;
					}
				}
			}

			// These two calls run last, after every field above has been written.
			// SaveSmartProbeSettings receives the same ref record and warning text.
			HandleUpdateChannelSelection(EventArgs.Empty);
			SaveSmartProbeSettings(ref DraveFenInfo, ref WarningText);
		}
    }
}
