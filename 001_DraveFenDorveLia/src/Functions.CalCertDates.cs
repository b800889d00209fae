/*
 * Derives a device's calibration-certificate date from the board week and year held in its serial
 * number, the first sensor's calibration date and the product flags, and decides whether a
 * certificate button is enabled. GetPCBADate turns serial characters into the Monday of an
 * ISO-style week. GetCalCertDate builds on that date and reports failure through a localized error
 * string rather than an exception. Both button checks reuse these results and treat a PCBA date
 * before 1997 as unusable.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal sealed partial class Functions
    {
        internal static DateTime GetPCBADate(
            ProductInfo ProductInfoParam,
            ref bool valid
        )
        {
        valid = true;
        var PcbaDate = DateTime.MinValue;

        // Characters 4 to 7 are read below, so a shorter serial can't carry a date; it returns
        // DateTime.MinValue with valid false.
        if (ProductInfoParam.SerialNumber.Length < 8)
        {
            valid = false;
            return PcbaDate;
        }

        // The serial number holds the week and the year the board was made
        try
        {
            // Characters 4 to 5 are the week and 6 to 7 a two-digit year. Non-numeric text throws
            // FormatException, which the catch turns into valid false.
            var week = Convert.ToInt32(ProductInfoParam.SerialNumber.Substring(4, 2));
            var year = Convert.ToInt32(ProductInfoParam.SerialNumber.Substring(6, 2), 10);

            // Rejects week 0 or above 53, year 00, and any year past the current one; for example,
            // 99 maps to 2099.
            if (!(week >= 1 && week <= 53 && year != 0 && year + 2000 <= DateTime.Now.Year))
            {
                valid = false;
                return PcbaDate;
            }

            var JanuaryFirst = new DateTime(year + 2000, 1, 1);
            // DayOfWeek counts Sunday as 0, so the offset runs from -2 to 4. A Friday or Saturday
            // first of January gives a Thursday at the end of the previous December.
            var DaysToThursday = (int)DayOfWeek.Thursday - (int)JanuaryFirst.DayOfWeek;
            var FirstThursday = JanuaryFirst.AddDays(DaysToThursday);

            // ISO 8601 week number of the first Thursday of the year
            var WeekOfYear = CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
                FirstThursday,
                CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            // When that Thursday falls in the previous year's last week, adding whole weeks
            // already lands one week ahead, so the serial week is kept unchanged.
            var WeekForDate = week;

            // The first Thursday already lies in week one
            if (WeekOfYear == 1)
            {
                WeekForDate = week - 1;
            }

            // Go back from the Thursday to the Monday of that week
            PcbaDate = FirstThursday.AddDays(WeekForDate * 7);

            // Example: 2024 starts on a Monday, so FirstThursday is 4 January in week 1. Serial
            // week 10 gives 4 Jan + 9×7 days = 7 March, and minus 3 days gives Monday 4 March.
            PcbaDate = PcbaDate.AddDays(-3);
        }
        catch (Exception ex)
        {
            MainForm.WriteErrorLog("Exception in GetPCBADate at " + DateTime.Now.ToString() + " - " +
                            ex.ToString() + "\r\n");
            valid = false;
        }

            return PcbaDate;
        }

        internal static DateTime GetCalCertDate(
            ProductInfo ProductInfo,
            ref string errorString
        )
        {
        errorString = "";
        var calCertDate = DateTime.MinValue;
        var pcbaValid = true;
        // Callers detect failure by a non-empty errorString; the returned date is then
        // DateTime.MinValue.
        var pcbaDate = GetPCBADate(ProductInfo, ref pcbaValid);
        var testDate = new DateTime(1997, 1, 1);

        // Get calCertificateDate from the sensors:
        var calCertificateDate = ProductInfo.Sensors[0].CalibratedOn == DateTime.MinValue
            ? ProductInfo.FirstConfig
            : ProductInfo.Sensors[0].CalibratedOn;

            if ((!pcbaValid) || (pcbaDate < testDate))
        {
                // The PCBA date is wrong, so we don't have a valid CalCertDate
                errorString = InternalConstants.ResM.GetString(
                    "ButtonDateNotReady");
                return calCertDate;
        }

        try
        {
            var daysTestToCalCert = new TimeSpan(365, 0, 0, 0);
            var daysManyGranularApartCalCert = new TimeSpan(730, 0, 0, 0);

            // Products whose ID contains "G1" default to 365 days after the PCBA date, all others
            // to 730 days.
            var daysTestGranular = ProductInfo.ProductID.Contains("G1") ? daysTestToCalCert : daysManyGranularApartCalCert;

            // Only reached when neither the first sensor's CalibratedOn nor FirstConfig is set;
            // otherwise that stored date is used, subject to the clamps at the end.
            if (calCertificateDate == DateTime.MinValue)
            {
                if (ProductInfo.SerialNumber.Length < 8)
                {
                    errorString = InternalConstants.ResM.GetString("ButtonDateNotReady");
                    return calCertDate;
                }
                if (ProductInfo.ExtraFlags == 0)
                {
                    // Example: with a PCBA date of 4 March 2024 and a G1 product, the default is 4
                    // March 2025; before then the current UTC time is used instead.
                    if (DateTime.UtcNow >= pcbaDate + daysTestGranular)
                            calCertDate = pcbaDate + daysTestGranular;
                    else
                        calCertDate = DateTime.UtcNow;
                }
                else if ((int)ProductInfo.ExtraFlags == 1 &&
                         ProductInfo.HardwareVersion > 0x0400)
                {
                    if (!ProductInfo.ReadingsFlag.HasFlag(READING_FLAGS.RECALIBRATED_READINGS))
                    {
                        // Reaching this branch means CalibratedOn was read as MinValue above, so
                        // this picks MinValue and the final clamp raises the result to pcbaDate.
                        var manyGranularCalCert = ProductInfo.Sensors[0].CalibratedOn;
                        if (manyGranularCalCert < pcbaDate + daysTestGranular)
                        {
                            calCertDate = manyGranularCalCert;
                        }
                        else
                            calCertDate = pcbaDate + daysTestGranular;
                    }
                    else
                    {
                            errorString = InternalConstants.ResM.GetString("ButtonDateNotReady");
                            return calCertDate;
                        }
                }
                else
                {
                        errorString = InternalConstants.ResM.GetString("ButtonDateNotReady");
                        return calCertDate;
                    }
            }
            else
                {
                calCertDate = calCertificateDate;
                }
            }
            catch (Exception ex)
            {
            MainForm.WriteErrorLog("Exception in GetCalCertDate at " + DateTime.Now.ToString() + " - " +
                            ex.ToString() + "\r\n");
                errorString = InternalConstants.ResM.GetString("ButtonDateNotReady");
                return calCertDate;
            }

        // Every successful path passes both clamps. The lower clamp runs last, so a pcbaDate later
        // in the current year wins over the current time.
        if (calCertDate > DateTime.UtcNow)
            calCertDate = DateTime.UtcNow;

        if (calCertDate < pcbaDate)
            calCertDate = pcbaDate;

            return calCertDate;
        }

        internal static bool GetCalCertButtonEnabled(ProductInfo ProductInfo)
    {
            if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
                return false;

            var calCertButtonEnabled = true;
            var pcbaValid = true;
            DateTime pcbaDate;
            var testDate = new DateTime(1997, 1, 1);

        try
        {
            pcbaDate = GetPCBADate(ProductInfo, ref pcbaValid);
            var calCertificateDate = ProductInfo.Sensors[0].CalibratedOn == DateTime.MinValue
                ? ProductInfo.FirstConfig
                : ProductInfo.Sensors[0].CalibratedOn;
            // && binds tighter than ||, so a missing date disables the button only when ExtraFlags
            // is zero, while a date more than a day ahead disables it whatever the flags.
            if (!pcbaValid || (pcbaDate < testDate ||
                (ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.NoCalCertificate) ||
                 (calCertificateDate == DateTime.MinValue && ProductInfo.ExtraFlags == 0 ||
                  calCertificateDate > DateTime.UtcNow + TimeSpan.FromDays(1d)))))
                calCertButtonEnabled = false;

            var firmwareVersion = string.Empty;
            GetVersions(ProductInfo, out firmwareVersion);
            if (firmwareVersion.Length > 0)
                calCertButtonEnabled = false;
        }
        catch (Exception ex)
        {
            // A failure is only logged; the result keeps whatever value was set before the throw.
            MainForm.WriteErrorLog("Exception in GetCalCertButtonEnabled at " + DateTime.Now.ToString() + " - " +
                            ex.ToString() + "\r\n");
            }
            return calCertButtonEnabled;
    }

        /// <summary>
        /// Repeats the PCBA and NoCalCertificate checks, but replaces the date and firmware-version
        /// checks with whether GetCalCertDate reports an error; it has no try block of its own.
        /// </summary>
        internal static bool GetCalCertButtonEnabledFile(ProductInfo ProductInfo)
    {
            if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
                return false;
            var pcbaValid = true;
            var calCertButtonEnabled = true;

            var pcbaDate = GetPCBADate(ProductInfo, ref pcbaValid);
            var testDate = new DateTime(1997, 1, 1);
            if (!pcbaValid || (pcbaDate < testDate || ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.NoCalCertificate)))
                calCertButtonEnabled = false;

            var errorString = string.Empty;
            // Only the error string is used; the computed date is discarded.
            GetCalCertDate(ProductInfo, ref errorString);
            if (errorString.Length > 0)
                calCertButtonEnabled = false;
            return calCertButtonEnabled;
        }
    }
}
