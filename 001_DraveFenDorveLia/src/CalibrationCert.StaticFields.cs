/*
 * Fills the static text of a calibration certificate report, either for the device itself or for
 * one of its smart probes chosen by a channel index. The method first decides from the sensor or
 * probe state whether a certificate can be shown at all. If it can't, it writes one message into
 * CalCertText1, calls Functions.NotAvailable and stops. Otherwise it sets the serial number, model
 * and date, fills labels and paragraphs from the resource manager, and hands the calibration and
 * deviation tables to Functions helpers. The flags notAvailable, recalibrated and isHumidity are
 * fields of the partial class, and this method only ever sets them to true.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
	public partial class CalibrationCert : BaseReport
	{
        /// <summary>
        /// When IsProbe is false the device-level info and Sensors[0] are used; when true,
        /// ChannelIndex is a one-based index into SmartProbes.
        /// </summary>
        private void BindStaticFields(bool IsProbe, short ChannelIndex)
        {
            if (!IsProbe)
            {
                // Any message other than Normal or CalDue counts as recalibrated, and then none of
                // the serial, model or humidity fields are read.
                if (data.DraveFenInfo.Sensors[0].Message != (int)MessageConstant.Normal
                    && data.DraveFenInfo.Sensors[0].Message != (int)MessageConstant.CalDue)
                {
                    recalibrated = true;
                }
                else
                {
                    SerialNumber = data.DraveFenInfo.SerialNumber;
                    // Serials shorter than six characters are kept whole. For longer ones, if the
                    // first occurrence of the resource marker is at index 4 or later, the serial
                    // is cut just before it. Otherwise it is cut to six characters, so a
                    // ten-character serial with no marker, or with the marker at index 2, keeps
                    // only its first six.
                    if (SerialNumber.Length >= 6)
                    {
                        if ((SerialNumber.Contains(InternalConstants.ResM.GetString("17999"))) && (SerialNumber.IndexOf(InternalConstants.ResM.GetString("17999"), 0) >= 4))
                        {
                            SerialNumber = SerialNumber.Substring(0, SerialNumber.IndexOf(InternalConstants.ResM.GetString("17999")));
                        }
                        else
                        {
                            SerialNumber = SerialNumber.Substring(0, 6);
                        }
                    }
                    // The device path leaves CertificateDate unchanged, so the printed date comes
                    // from whatever value the field already held.
                    LoggerModel = data.DraveFenInfo.ProductID;
                    isHumidity = data.DraveFenInfo.HumidityCapable;
                }
            }
            else if (ChannelIndex <= data.DraveFenInfo.SmartProbes.Count && ChannelIndex >= 1)
            {
                // A default DateTime means the probe has no calibration date. It is checked before
                // the message, so such a probe is reported as not available rather than
                // recalibrated.
                if (data.DraveFenInfo.SmartProbes[ChannelIndex - 1].CalibratedOn == new DateTime())
                {
                    notAvailable = true;
                }
                else if (data.DraveFenInfo.SmartProbes[ChannelIndex - 1].Message != (int)MessageConstant.Normal
                    && data.DraveFenInfo.SmartProbes[ChannelIndex - 1].Message != (int)MessageConstant.CalDue)
                {
                    recalibrated = true;
                }
                else
                {
                    SerialNumber = data.DraveFenInfo.SmartProbes[ChannelIndex - 1].Serialnumber;
                    LoggerModel = data.DraveFenInfo.SmartProbes[ChannelIndex - 1].ModelName;
                    CertificateDate = data.DraveFenInfo.SmartProbes[ChannelIndex - 1].CalibratedOn;
                }
            }
            else
                notAvailable = true;

            // Not available takes precedence over recalibrated. Both branches replace "{0}" with
            // the probe or device wording and return before any other field is filled.
            if (notAvailable == true)//data not available.
            {
                CalCertText1.Value = InternalConstants.ResM.GetString("14765").Replace("{0}", IsProbe ? InternalConstants.ResM.GetString("18560") : InternalConstants.ResM.GetString("18451"));
                // Only Cap_Humidity devices get a comma and an extra sentence appended to the
                // not-available message.
                if (data.DraveFenInfo.DeviceType == DeviceTypes.Cap_Humidity)
                {
                    CalCertText1.Value += ",";
                    CalCertText1.Value += InternalConstants.ResM.GetString("45051");
                }
                Functions.NotAvailable(this);
                return;
            }
            if (recalibrated == true)
            {
                CalCertText1.Value = InternalConstants.ResM.GetString("18468").Replace("{0}", IsProbe ? InternalConstants.ResM.GetString("18560") : InternalConstants.ResM.GetString("18451"));
                Functions.NotAvailable(this);
                return;
            }

            var culture = CultureInfo.CreateSpecificCulture("19163");
            // CertificateDate is passed by ref, and the returned format string is later
            // substituted into CalCertText6.
            string dateFormat = Converters.AppDateFormatBuilder(ref CertificateDate, App.Config.ChartOptions, culture);

            CalCertTitle.Value = InternalConstants.ResM.GetString("45092");
            // The format resource receives the model, a fixed literal and the serial as arguments
            // {0}, {1} and {2}.
            CertNumberText.Value = (String.Format(InternalConstants.ResM.GetString("45121"), LoggerModel, "346", SerialNumber));
            CalCertText1.Value = InternalConstants.ResM.GetString("45152");
            CertModelText.Value = String.Format(InternalConstants.ResM.GetString("45181"), "22127", LoggerModel);
            SerialNumText.Value = String.Format(InternalConstants.ResM.GetString("45210"), "22127", SerialNumber);
            CalCertText2.Value = InternalConstants.ResM.GetString("45241");
            RefTempLabel.Value = InternalConstants.ResM.GetString("45270");
            // isHumidity is only set on the device path, so on the probe path it keeps its earlier
            // value.
            DeviationLabel.Value = isHumidity ? InternalConstants.ResM.GetString("45340") : InternalConstants.ResM.GetString("45303");
            PassFailLabel.Value = InternalConstants.ResM.GetString("45387");
            AdjustmentLabel.Value = InternalConstants.ResM.GetString("45422");

            // The device path fills the temperature tables, and the humidity tables as well when
            // isHumidity is set. The probe path binds both tables from the selected probe.
            if (!IsProbe)
            {
                Functions.CalPoints(this, data.DraveFenInfo.HumidityCapable, ref calPoints);
                Functions.DeviationPoints(this, data.DraveFenInfo.HumidityCapable, ref deviations);
                if (isHumidity == true)
                {
                    Functions.HumCalPoints(this, data.DraveFenInfo.HumidityCapable, ref humcalPoints);
                    Functions.HumDeviationPoints(this, data.DraveFenInfo.HumidityCapable, ref humdeviations);
                }
            }
            else
            {
                Functions.BindCalPointExternal(this, data.DraveFenInfo.SmartProbes[(ChannelIndex - 1)], ref calPoints);
                Functions.BindCalDeviationsExternal(this, data.DraveFenInfo.SmartProbes[(ChannelIndex - 1)], ref deviations);
            }

            CalCertText4.Value = InternalConstants.ResM.GetString("45457");
            CalCertText4a.Value = DraveFenInfo.GetAutoDeviceType(this, data.DraveFenInfo);
            CalCertText4b.Value = InternalConstants.ResM.GetString("45486");
			// These paragraphs fill placeholders with Replace rather than String.Format, so any
			// other braces in the resource text are left untouched.
			CalCertText5.Value = InternalConstants.ResM.GetString("45517");
			CalCertText5.Value = CalCertText5.Value.Replace("{2}", "22127");
			CalCertText6.Value = InternalConstants.ResM.GetString("45551");
			CalCertText6.Value = CalCertText6.Value.Replace("{2}", "22127");
			CalCertText6.Value = CalCertText6.Value.Replace("45580", dateFormat);

            // extNeg is the value substituted for "{0}" in CalCertText7. Only the non-humidity
            // branch can swap it.
            String extNeg = "45591";

            if (isHumidity == true)
            {
                // This overwrites the CalCertText2 value set above.
                CalCertText2.Value = InternalConstants.ResM.GetString("45596");
                HumCalPointsText.Value = InternalConstants.ResM.GetString("45625");
                CalCertText7.Value = InternalConstants.ResM.GetString("45654").Replace("{0}", extNeg);
                CalCertText7.Value = CalCertText7.Value.Replace("{1}", LoggerModel);
                CalCertText7.Value = CalCertText7.Value.Replace("{2}", "22127");
                CalCertText7.Value = CalCertText7.Value.Replace("{3}", "28493");
                RefHumLabel.Value = InternalConstants.ResM.GetString("45717");
                HumDeviationLabel.Value = isHumidity ? InternalConstants.ResM.GetString("45748") : InternalConstants.ResM.GetString("45303");
                HumPassFailLabel.Value = InternalConstants.ResM.GetString("45387");
                HumAdjustmentLabel.Value = InternalConstants.ResM.GetString("45422");
			}
			else
			{
				Functions.BatteryCableFix(this);

                TimeSpan travel = data.DraveFenInfo.TimeToFill;
                // Both bounds are exclusive, so 720 minutes swaps the value while exactly 600 does
                // not. The device's TimeToFill is read even when a probe certificate is being
                // built.
                if (travel.TotalMinutes > 600 && travel.TotalMinutes < 1000)
                {
                    extNeg = "45801";
                }

                // Probe and device use different templates, but both are filled with the same four
                // placeholders below.
                if (IsProbe)
                {
                    CalCertText7.Value = InternalConstants.ResM.GetString("45806").Replace("{0}", extNeg);
                }
                else
                {
                    CalCertText7.Value = InternalConstants.ResM.GetString("45845").Replace("{0}", extNeg);
                }
                CalCertText7.Value = CalCertText7.Value.Replace("{1}", LoggerModel);
                CalCertText7.Value = CalCertText7.Value.Replace("{2}", "22127");
                CalCertText7.Value = CalCertText7.Value.Replace("{3}", "28493");

            }
            // The closing text and address are set on every path that reaches this point.
            CalCertText8.Value = InternalConstants.ResM.GetString("45874");
			AddressText.Value  = InternalConstants.ResM.GetString("45903");
		}

	}

}
