/*
 * Builds text blocks and a statistics table for a report, reading the shared DraveFenInfo,
 * sensorIndex and spacing state of ReportData. Each text method grows one string by repeated
 * three-part formatting, appending a label and a value padded through RepeatedSpacing, so the
 * order of steps is the order of lines in the output. The Color byte picks the final line: a fixed
 * text for Blue or zero, or a colour ratio rounded to a digit count from ConstantTable. The two
 * chart methods only hand a has-readings flag to GetMultiChartStats.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.ComponentModel;

using DraveFen.SDK.DraveFenIO;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// The Select attribute lets data-source designers list this method as a read operation; it
        /// takes no arguments and returns the finished text.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetRecorderInfo()
        {
            string recorderInfo = string.Empty;
            // A sensorIndex of 0 picks the first sensor's calibration date; any other value, not
            // just 1, picks the second.
            string strCalDate = (sensorIndex == 0) ? DraveFenInfo.Sensor1CalibrationDateInfo : DraveFenInfo.Sensor2CalibrationDateInfo;

            // With no colour info the result is the single line label:date, and none of the colour
            // lines below are added.
            if (string.IsNullOrEmpty(DraveFenInfo.RecorderColorInfo))
            {
                recorderInfo = string.Format("{0}:{1}",
                    InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_LASTCALIBRATED), PathGetFileName.Format(strCalDate));
            }
            else
            {
                //Display Color
                recorderInfo = string.Format("{0}:{1}",
                    InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_REPORT_COLOUR), Environment.NewLine);

                // From here each step appends to recorderInfo, so moving a step reorders the
                // printed lines.
                recorderInfo = string.Format("{0}{1}{2}",
                    recorderInfo
                    , StringResources.GetString(168841), RepeatedSpacing(this, DraveFenInfo.Password, spacing));

                recorderInfo = string.Format("{0}{1}{2}",
                    recorderInfo,
                    StringResources.GetString(34213)
                    , RepeatedSpacing(this, DraveFenInfo.KillPassword, spacing));

                // This value is padded by spacing + 4 rather than spacing, so it sits four
                // positions further than the lines above.
                uint recorderValue = ProductInfoNumberOfStartsGetter.GetValue(DraveFenInfo);
                recorderInfo = string.Format("{0}{1}{2}",
                    recorderInfo,
                    StringResources.GetString(31157),
                    RepeatedSpacing(this, recorderValue.ToString(), spacing + 4));

                // The trailing colon and newline go through PathGetFileName together with
                // the date.
                recorderInfo = string.Format("{0}{1}{2}",
                    recorderInfo, StringResources.GetString(162215), PathGetFileName.Format(string.Format("{0}:{1}", strCalDate, Environment.NewLine)));

                // Blue is tested before the range checks, so an exact Blue match never reaches the
                // ratio branch even if its value lies in that range.
                if (DraveFenInfo.Color == (byte)RecorderColorIdentifier.Blue)
                {
                    recorderInfo = string.Format("{0}{1}{2}",
                        recorderInfo,
                        InternalConstants.RESM_KEY_REPORT_SPACING,
                        RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLUERECORDERINFO), spacing));
                }
                else if (DraveFenInfo.Color > (byte)RecorderColorIdentifier.White)
                {
                    //smart painter concentration
                    recorderInfo = string.Format("{0}{1}{2}",
                        recorderInfo,
                        InternalConstants.RESM_KEY_REPORT_SPACING,
                        RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_SMARTPAINTERRECORDERINFO), spacing));
                }
                else
                {
                    // Zero is only tested here, after Blue and values above White are ruled out,
                    // and it prints the black text with no ratio.
                    if (DraveFenInfo.Color == 0)
                    {
                        recorderInfo = string.Format("{0}{1}{2}",
                            recorderInfo,
                            InternalConstants.RESM_KEY_REPORT_SPACING,
                            RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLACKRECORDERINFO), spacing));
                    }
                    else
                    {
                        // recorderInfo is captured before it is overwritten, so the assignment
                        // below appends to the text built so far.
                        string testRecoderUnit = recorderInfo;
                        string testRecoderSpacing = InternalConstants.RESM_KEY_REPORT_SPACING;
                        ReportData testReprotData = this;
                        string testRecoderTxt;
                        // Only nonzero colours up to White get here; up to Silver use the black
                        // text, higher ones the smart painter text.
                        if (DraveFenInfo.Color <= (byte)RecorderColorIdentifier.Silver)
                        {
                            testRecoderTxt = InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLACKRECORDERINFO);
                        }
                        else
                        {
                            testRecoderTxt = InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_SMARTPAINTERRECORDERINFO);
                        }

                        string spacingString = ":";
                        
                        // The colour is divided as a double, so a zero limit gives infinity rather
                        // than an exception; for example Color 30 over a limit of 60 gives 0.5
                        // before rounding. Math.Round throws if the digit count is outside 0 to
                        // 15.
                        double testRecoderPixel = Math.Round(Convert.ToDouble(DraveFenInfo.Color) / Convert.ToDouble(Constants.DRAVEFEN_COLOR_TWO_WORD_LIMIT), ConstantTable.GetEnumValue(163516));
                        
                        // The ratio line reads text, colon, rounded ratio, then the suffix
                        // resource, padded as one value.
                        recorderInfo = string.Format("{0}{1}{2}",
                        testRecoderUnit,
                        testRecoderSpacing,
                        RepeatedSpacing(testReprotData, string.Format("{0}{1}{2}{3}", testRecoderTxt, spacingString, testRecoderPixel.ToString(), StringResources.GetString(32211)), spacing));
                    }
                }
            }
            return recorderInfo;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public string GetIsotagInfo()
        {
            // Same layout as GetRecorderInfo's colour block, but with an access-password heading,
            // no number-of-starts line and no empty-colour shortcut.
            string isotagInfo = string.Format("{0}:{1}",
                InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_ACCESSPASSWORD), Environment.NewLine);
            isotagInfo = string.Format("{0}{1}{2}",
                isotagInfo, StringResources.GetString(168841), RepeatedSpacing(this, DraveFenInfo.Password, spacing));
            isotagInfo = string.Format("{0}{1}{2}",
                isotagInfo, StringResources.GetString(34213), RepeatedSpacing(this, DraveFenInfo.KillPassword, spacing));

            // The first sensor's date is always used here; sensorIndex is not consulted.
            isotagInfo = string.Format("{0}{1}{2}", isotagInfo,
                StringResources.GetString(162215),
                PathGetFileName.Format(string.Format("{0}:{1}", DraveFenInfo.Sensor1CalibrationDateInfo, Environment.NewLine)));


            if (DraveFenInfo.Color == (byte)RecorderColorIdentifier.Blue)
            {
                isotagInfo = string.Format("{0}{1}{2}", isotagInfo, InternalConstants.RESM_KEY_REPORT_SPACING, RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLUERECORDERINFO), spacing));
            }
            else if (DraveFenInfo.Color > (byte)RecorderColorIdentifier.White)
            {
                //smart painter concentration
                isotagInfo = string.Format("{0}{1}{2}", isotagInfo, InternalConstants.RESM_KEY_REPORT_SPACING, RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_SMARTPAINTERRECORDERINFO), spacing));
            }
            else
            {
                if (DraveFenInfo.Color == 0)
                {
                    isotagInfo = string.Format("{0}{1}{2}", isotagInfo, InternalConstants.RESM_KEY_REPORT_SPACING, RepeatedSpacing(this, InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLACKRECORDERINFO), spacing));
                }
                else
                {
                    // Values above Silver take the smart painter text, matching the split in
                    // GetRecorderInfo.
                    string textFirstPart1 = DraveFenInfo.Color > (byte)RecorderColorIdentifier.Silver ? InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_SMARTPAINTERRECORDERINFO) : InternalConstants.ResM.GetString(InternalConstants.RESM_KEY_BLACKRECORDERINFO);
                    string spacingConc1 = ":";
                    // Unlike GetRecorderInfo, the colour is divided by the one-word limit and
                    // rounded to a digit count from a different ConstantTable entry.
                    double oneWordRedIsotagHighColor = Math.Round(Convert.ToDouble(DraveFenInfo.Color) / Convert.ToDouble(Constants.DRAVEFEN_COLOR_ONE_WORD_LIMIT), ConstantTable.GetEnumValue(163540));
                    isotagInfo = string.Format("{0}{1}{2}",
                        isotagInfo, InternalConstants.RESM_KEY_REPORT_SPACING, RepeatedSpacing(this, string.Format("{0}{1}{2}{3}", textFirstPart1, spacingConc1, oneWordRedIsotagHighColor.ToString(), StringResources.GetString(32211)), spacing));
                }
            }
            return isotagInfo;
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetMultiChartStatistics()
        {
            // The flag is true only when at least one reading exists; a zero count passes false.
            return GetMultiChartStats(DraveFenInfo.NumOfReadings > 0);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetZoomedMultiChartStatistics()
        {
            // Passes the same flag as GetMultiChartStatistics, so both return what
            // GetMultiChartStats builds for it.
            return GetMultiChartStats(DraveFenInfo.NumOfReadings > 0);
        }

    }
}
