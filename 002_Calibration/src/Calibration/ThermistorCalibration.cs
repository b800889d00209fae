/*
 * Converts between thermistor temperatures and raw ADC counts in two ways. The first is a curve
 * model fitted between the two calibration points that bracket the value: tempToADC and ADCToTemp,
 * reached through EncodeValue and DecodeValue. The second is a fixed-point lookup in
 * ConversionSet's stepped points: DecodeRounded and DecodeFiltered. Both curve paths pass
 * temperatures through ApplyTemperatureCorrection, which interpolates an offset from
 * CorrectionItems, with the sign in opposite directions for encoding and decoding. The calibration
 * lists, curve parameters and ConversionSet are shared state that Initialize resets, and
 * IsCalibrated derives the valid ADC limits from whichever data set is filled.
 */
using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
     /// <summary>
     /// ThermistorCalibration
     /// </summary>
    internal class ThermistorCalibration : SensorTable
    {
        /// <summary>
        /// Constants A and B of the curve 1/T = A + B·ln(1/R), with T in kelvin. Encoding computes
        /// R as exp(-(1/T - A)/B) and decoding inverts it as 1/(A + B·ln(1/R)) - 273.
        /// </summary>
        private double curveParamA;
        private double curveParamB;
        /// <summary>
        /// Added to the ADC count produced by tempToADC; ADCToTemp does not take it back out.
        /// </summary>
        private float reversalOffset;

        /// <summary>Calibration table versions; the number is the one the name carries.</summary>
        protected enum isVersion : byte { Version1 = 1 }

        /// <summary>When set, corrections are taken off instead of added (the raw direction).</summary>
        internal bool ShowCorrectionRaw;

        /// <summary>
        /// Sets nothing itself; Initialize is what assigns the lists and ConversionSet that the
        /// conversion methods index into.
        /// </summary>
        public ThermistorCalibration()
            : base()
        { }

        internal double CurveParamA
        {
            get { return curveParamA; }
            set { curveParamA = value; }
        }

        internal double CurveParamB
        {
            get { return curveParamB; }
            set { curveParamB = value; }
        }

        internal float ReversalOffset
        {
            get { return reversalOffset; }
            set { reversalOffset = value; }
        }

        /// <summary>
        /// Resets to version 1, table 1 and a zero offset with empty calibration, correction and
        /// conversion data; the curve parameters and ShowCorrectionRaw keep their values.
        /// </summary>
        internal void Initialize()
        {
            ReversalOffset = 0f;
            CalVersion = (Byte)isVersion.Version1;
            TableID = (Byte)1;
            CalibrationItems = new List<CalibrationItem>();
            CorrectionItems = new List<CorrectionItem>();
            ConversionSet = new ConversionSet();
        }

        /// <summary>
        /// Adds (or, with neg, subtracts) a correction interpolated linearly between the nearest
        /// correction points below and above Temperature; an exact point match uses its correction
        /// as is, and with no correction points Temperature comes back unchanged. Example: points
        /// 20 (+0.5) and 30 (+1.0), with seeds outside them, give 25 + (25-20)·(0.5/10) + 0.5 =
        /// 25.75.
        /// </summary>
        protected double ApplyTemperatureCorrection(double Temperature, bool neg = false)
        {
            if (CorrectionItems.Count > 0)
            {
                double correction = -99.99;
                double currentDiff = 50;
                double tmpDiff = 100;
                // Seeds for the bracket search: a lower point is only taken if it lies above
                // currentDiff and an upper one only if it lies below tmpDiff, so these starting
                // values limit which correction points can be chosen.
                if (CalibrationItems.Count > 0)
                {
                    currentDiff = CalibrationItems[CalibrationItems.Count - 1].Temperature;
                    tmpDiff = CalibrationItems[0].Temperature;
                }
                else
                {
                    // Without calibration points the seeds come from 298 K and 335 K converted to
                    // Celsius.
                    currentDiff = ScaleConversion.ConvertScale(298, SENSOR_SCALE.KELVIN, SENSOR_SCALE.CELSIUS, default(Byte));
                    tmpDiff = ScaleConversion.ConvertScale(335, SENSOR_SCALE.KELVIN, SENSOR_SCALE.CELSIUS, default(Byte));
                }
                // If no point qualifies on a side, that side keeps -99.99 as its correction and
                // the seed as its bound, and the interpolation below still uses them.
                double before = -99.99;
                double after = -99.99;
                bool isNoCorrection = false;
                for (int i = 0; i < CorrectionItems.Count; i++)
                {
                    if (CorrectionItems[i].Temperature == Temperature)
                    {
                        correction = CorrectionItems[i].Correction;
                        // The flag marks an exact hit so the interpolation is skipped.
                        isNoCorrection = true;
                        break;
                    }
                    if (CorrectionItems[i].Temperature > Temperature)
                    {
                        if (CorrectionItems[i].Temperature < tmpDiff)
                        {
                            tmpDiff = CorrectionItems[i].Temperature;
                            after = CorrectionItems[i].Correction;
                        }
                    }
                    else if (CorrectionItems[i].Temperature < Temperature)
                    {
                        if (CorrectionItems[i].Temperature > currentDiff)
                        {
                            currentDiff = CorrectionItems[i].Temperature;
                            before = CorrectionItems[i].Correction;
                        }
                    }
                }

                if (!isNoCorrection)
                {
                    // Straight line through (currentDiff, before) and (tmpDiff, after), evaluated
                    // at Temperature.
                    correction = (Temperature - currentDiff) * ((after - before) / (tmpDiff - currentDiff)) + before;
                }

                if (neg)
                    return Temperature - correction;
                return Temperature + correction;
            }
            return Temperature;//did not get any corrections
        }

        /// <summary>
        /// Encodes a temperature given in returnType to an ADC count. Returns 0 when there are no
        /// calibration points or the corrected temperature is not strictly bracketed by them; an
        /// exact match returns that point's stored ADC without the curve or the offset.
        /// </summary>
        private ushort tempToADC(double temp, SENSOR_SCALE returnType)
        {
            if (CalibrationItems.Count == 0) return (UInt16)0;

            temp = ScaleConversion.ConvertScale(temp, returnType, SENSOR_SCALE.CELSIUS, (byte)0);
            // The correction sign here is the opposite of the one ADCToTemp applies.
            temp = ApplyTemperatureCorrection(temp, !ShowCorrectionRaw);

            // Indexes of the nearest points below and above temp; the scan compares every point,
            // so it does not depend on list order to find them.
            int low = -1;
            int high = -1;
            //find the positions of the lower and upper
            for (int i = 0; i < CalibrationItems.Count; i++)
            {
                if (CalibrationItems[i].Temperature == temp)//found exact match
                    return CalibrationItems[i].ADC;
                else if (CalibrationItems[i].Temperature > temp)
                {
                    if (high < 0 || CalibrationItems[i].Temperature < CalibrationItems[high].Temperature)
                    {
                        high = i;
                        continue;
                    }
                }
                else if (CalibrationItems[i].Temperature < temp)
                {
                    if (low < 0 || CalibrationItems[i].Temperature > CalibrationItems[low].Temperature)
                    {
                        low = i;
                        continue;
                    }
                }
                // Reached only when a point improved neither bracket; for a list sorted by
                // temperature both brackets are then final, so the scan stops.
                if (low >= 0 && high >= 0) break;
            }


            // if we didn't find two, we've got an error
            if (low < 0 || high < 0)
            {
                return (UInt16)0;
            }

            // temperatureLowADC holds the hotter point's ADC and temperatureHighADC the cooler
            // point's.
            UInt16 temperatureLowADC = CalibrationItems[high].ADC;
            UInt16 temperatureHighADC = (UInt16)0;
            if (CalibrationItems[low].ADC > 0)
                temperatureHighADC = CalibrationItems[low].ADC;

            // we know that our target has to be somewhere between
            //   the high and low temperatures now, so we use the
            //   curve to figure out our expected ADC value
            double lowADC = Math.Exp(-(1.0 / ScaleConversion.ConvertScale(CalibrationItems[low].Temperature, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.KELVIN, (byte)0) - CurveParamA) / CurveParamB);
            // lowADC and highADC are curve resistances at the cooler and hotter point
            // temperatures, not counts. The model is ADC = k/(R + ohm). ohm is solved so the curve
            // passes through both bracketing points, then ADC(temp) = ADC_hot·(R_hot +
            // ohm)/(R(temp) + ohm) + ReversalOffset. Convert.ToUInt16 rounds to nearest and throws
            // OverflowException outside 0..65535.
            double highADC = Math.Exp(-(1.0 / ScaleConversion.ConvertScale(CalibrationItems[high].Temperature, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.KELVIN, (byte)0) - CurveParamA) / CurveParamB);
            // interpolate the ohm value between the 2 consecutive temperatures
            double ohm = (highADC * Convert.ToDouble(temperatureLowADC) / Convert.ToDouble(temperatureHighADC) - lowADC) / (1 - Convert.ToDouble(temperatureLowADC) / Convert.ToDouble(temperatureHighADC));
            // calculate the expected adc value at our temperature based on the curve
            UInt16 ADC = Convert.ToUInt16(Convert.ToDouble(temperatureLowADC) * (highADC + ohm) / (Math.Exp(-(1.0 / ScaleConversion.ConvertScale(temp, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.KELVIN, (byte)0) - CurveParamA) / CurveParamB) + ohm) + ReversalOffset);

            return ADC;
        }

        /// <summary>
        /// Decodes an ADC count to a temperature in returnType by inverting the tempToADC curve
        /// between the two calibration points whose ADCs bracket the reading. Returns -99.99
        /// unconverted when empty. Readings at or beyond either end return that end's temperature
        /// without correction, and calibration ADCs are treated as rising with index.
        /// </summary>
        private double ADCToTemp(UInt16 ADC, SENSOR_SCALE returnType)
        {
            if (CalibrationItems.Count == 0) return (double)-99.99;

            double Temperature;

            // check outside of first and last values, return values exact match
            if (ADC >= CalibrationItems[CalibrationItems.Count - 1].ADC)
            {
                Temperature = ScaleConversion.ConvertScale(CalibrationItems[CalibrationItems.Count - 1].Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);
                return Temperature;
            }
            if (ADC <= CalibrationItems[0].ADC)
            {
                Temperature = ScaleConversion.ConvertScale(CalibrationItems[0].Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);
                return Temperature;

            }
            // -1 marks a bracket that has not been found yet. The end checks above already handle
            // readings at or below point 0.
            int high = -1, low = -1;

            // Here low holds the nearest point with a larger ADC and high the nearest with a
            // smaller ADC.
            for (int i = 0; i < CalibrationItems.Count; i++)
            {
                if (CalibrationItems[i].ADC == ADC)//exact
                {
                    Temperature = CalibrationItems[i].Temperature;
                    // Corrected in the ShowCorrectionRaw direction, the opposite of tempToADC.
                    Temperature = ApplyTemperatureCorrection(Temperature, ShowCorrectionRaw);
                    Temperature = ScaleConversion.ConvertScale(Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);//return this temp
                    return Temperature;
                }
                else if (CalibrationItems[i].ADC > ADC)
                {

                    if (low < 0 || CalibrationItems[i].ADC < CalibrationItems[low].ADC)
                    {
                        low = i;
                        continue;
                    }
                }
                else if (CalibrationItems[i].ADC < ADC)
                {
                    if (high < 0 || CalibrationItems[i].ADC > CalibrationItems[high].ADC)
                    {
                        high = i;
                        continue;
                    }
                }

                if (high >= 0 && low >= 0)
                {
                    break;
                }
            }

            // if we didn't find a pair of temperatures that the ADC value sits between, we've got an error
            if (high < 0)
            {
                return ScaleConversion.ConvertScale(CalibrationItems[0].Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);//return the lowest temp
            }
            if (low < 0)
            {
                return ScaleConversion.ConvertScale(CalibrationItems[CalibrationItems.Count - 1].Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);//return the highest temp
            }

            // TemperatureADC is the smaller-ADC point's count and nextADC the larger-ADC point's.
            ushort TemperatureADC = (UInt16)0;
            if (CalibrationItems[high].ADC > 0)
                TemperatureADC = CalibrationItems[high].ADC;
            ushort nextADC = CalibrationItems[low].ADC;

            // Keeps the reading nonzero because it is a divisor in the inversion below.
            if (ADC < 1)
            {
                ADC = 1;
            }

            double lowADC = Math.Exp(-(1.0 / ScaleConversion.ConvertScale(CalibrationItems[high].Temperature, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.KELVIN, (byte)0) - CurveParamA) / CurveParamB);
            // lowADC and highADC are curve resistances at the smaller-ADC and larger-ADC points'
            // temperatures. Solving ADC = nextADC·(highADC + ohm)/(R + ohm) for R gives R =
            // nextADC·(highADC + ohm)/ADC - ohm, which the statements below feed into T = 1/(A +
            // B·ln(1/R)) - 273.
            double highADC = Math.Exp(-(1.0 / ScaleConversion.ConvertScale(CalibrationItems[low].Temperature, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.KELVIN, (byte)0) - CurveParamA) / CurveParamB);

            // interpolate the ohm value from the 2 consecutive ADCs
            double ohm = (highADC * Convert.ToDouble(nextADC) / Convert.ToDouble(TemperatureADC) - lowADC) / (1 - Convert.ToDouble(nextADC) / Convert.ToDouble(TemperatureADC));
            // calculate the expected Temperature value at our ADC based on the curve.
            Temperature = ScaleConversion.ConvertScale(1.0D / (CurveParamA + CurveParamB * Math.Log((double)1 / (nextADC * (highADC + ohm) / Convert.ToDouble(ADC) - ohm))) - 273.0D, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.CELSIUS, (byte)0);

            // apply any corrections and conversions if necessary
            Temperature = ApplyTemperatureCorrection(Temperature, ShowCorrectionRaw);
            Temperature = ScaleConversion.ConvertScale(Temperature, SENSOR_SCALE.CELSIUS, returnType, (byte)0);
            return Temperature;
        }

        /// <summary>
        /// Encoding always goes through the calibration curve, never ConversionSet.
        /// </summary>
        internal override ushort EncodeValue(double objectT, SENSOR_SCALE unit)
        {
            return tempToADC(objectT, unit);
        }

        /// <summary>
        /// Sets LowerLimitADC and UpperLimitADC from the first and last conversion points, else
        /// from the first and last calibration points; with neither, it sets 0 and 255 and returns
        /// false.
        /// </summary>
        internal override bool IsCalibrated()
        {
            if (ConversionSet.ConversionPoints.Count != 0)
            {
                LowerLimitADC = ConversionSet.ConversionPoints[0].ADCValue;
                UpperLimitADC = ConversionSet.ConversionPoints[ConversionSet.ConversionPoints.Count - 1].ADCValue;
                return true;
            }
            else if (CalibrationItems.Count == 0)
            {
                LowerLimitADC = 0;
                UpperLimitADC = 255;
                return false; // the calibration was empty...
            }
            else
            {
                LowerLimitADC = CalibrationItems[0].ADC;
                UpperLimitADC = CalibrationItems[CalibrationItems.Count - 1].ADC;
                return true;
            }
        }

        internal override double DecodeRounded(ushort ADC, SENSOR_SCALE unit)
        {
            if (ConversionSet.ConversionPoints.Count == 0)
            {
                // Old style under 3.2
                return ADCToTemp(ADC, unit);
            }

            // ConversionCount is forced to the real point count because the range check below
            // indexes by it.
            if (ConversionSet.ConversionPoints.Count != ConversionSet.ConversionCount)
            {
                ConversionSet.ConversionCount = (ushort)ConversionSet.ConversionPoints.Count;
            }
            bool found = false;
            bool useTemperature = false;
            double Temperature = -99.9;

            int center = 0;
            int nT = 0;
            // Below the first point's ADC the result is that point's temperature plus 1; above the
            // last it is the last temperature minus 1.
            if (ADC < ConversionSet.ConversionPoints[0].ADCValue)
            {   // Less than the lowest one
                Temperature = ConversionSet.ConversionPoints[0].Temperature + 1;
                found = true;
                useTemperature = true;
            }

            if (ADC > ConversionSet.ConversionPoints[ConversionSet.ConversionCount - 1].ADCValue)
            {   // Higher than highest one
                Temperature = ConversionSet.ConversionPoints[ConversionSet.ConversionCount - 1].Temperature - 1;
                found = true;
                useTemperature = true;
            }

            // Walks forward from point 0 until the reading is at or below the next point's ADC;
            // the range checks above keep center + 1 within the list.
            while (!found)
            {
                if (ADC == ConversionSet.ConversionPoints[center].ADCValue)
                {   // Definitely found it
                    Temperature = ConversionSet.ConversionPoints[center].Temperature;
                    found = true;
                    useTemperature = true;
                }
                else if (ADC > ConversionSet.ConversionPoints[center + 1].ADCValue)
                {
                    center++;
                }
                else    // ADC less than or equal to
                {
                    UInt16 U_1 = ConversionSet.ConversionPoints[center + 1].ADCValue;
                    UInt16 U = ConversionSet.ConversionPoints[center].ADCValue;
                    // Fixed point in 1/256 degree: the next point's temperature plus the fraction
                    // of Step by which the reading lies below that point's ADC. Example with
                    // U=100, U_1=120, ADC=110, Step 5 and next temperature 20: 5120 + 10·1280/20 =
                    // 5760, i.e. 22.5 degrees.
                    nT = (int)Math.Round(ConversionSet.ConversionPoints[center + 1].Temperature * 256 + (U_1 - ADC) * (ConversionSet.Step * 256) / (U_1 - U));
                    found = true;
                }
            }

            if (!useTemperature)
            {
                // Rounds the magnitude from 1/256 to 1/64 degree (add 2, shift right 2) and
                // restores the sign afterwards; the example's 5760 becomes 1440.
                bool Temp_Neg = nT < 0;
                nT = Math.Abs(nT);

                nT = nT + 2;
                nT = nT >> 2;

                // Kelvin returns the 1/64 value directly, with no offset added.
                if (unit == SENSOR_SCALE.KELVIN)
                {
                    return nT * (Temp_Neg ? -1 : 1) / 64.0;
                }
                if (unit == SENSOR_SCALE.FAHRENHEIT)
                {
                    return ScaleConversion.ConvertScale(nT * (Temp_Neg ? -1 : 1) / 64.0, SENSOR_SCALE.CELSIUS, unit, default(Byte));
                }
                else
                {
                    // Scales to 1/1024, adds 8 and divides by 16 in integers, which truncates
                    // toward zero. 1440 gives (23040 + 8)/16 = 1440, so 22.5, while -1440 gives
                    // -1439, so -22.484375.
                    nT = nT * 16 * (Temp_Neg ? -1 : 1);
                    nT += 8;
                    return nT / 16 / 64.0;
                }

            }
            // Exact hits and out-of-range results are plain Celsius converted to unit.
            return ScaleConversion.ConvertScale(Temperature, SENSOR_SCALE.CELSIUS, unit, default(Byte));
        }

        /// <summary>
        /// Decodes through ConversionSet by binary search, working in quarter degrees; unlike
        /// DecodeRounded it has no fallback, so ConversionSet must hold points. With fullTempRange
        /// the raw quarter-degree integer is returned with no unit conversion.
        /// </summary>
        internal override double DecodeFiltered(ushort ADC, SENSOR_SCALE unit, bool fullTempRange = false)
        {
            int high = ConversionSet.ConversionPoints.Count - 1;

            int low = 0, center;

            bool found = false;
            int nADC = 0;
            // Beyond either end the result is 8 quarter degrees (2 degrees) inside that end's
            // temperature, and an exact end match uses it directly; the casts truncate toward
            // zero.
            if (ADC < ConversionSet.ConversionPoints[0].ADCValue)
            {
                nADC = (int)(ConversionSet.ConversionPoints[0].Temperature * 4) + 8;
                found = true;
            }
            if (ADC == ConversionSet.ConversionPoints[0].ADCValue)
            {
                nADC = (int)(ConversionSet.ConversionPoints[0].Temperature * 4);
                found = true;
            }
            if (ADC > ConversionSet.ConversionPoints[high].ADCValue)
            {
                nADC = (int)(ConversionSet.ConversionPoints[high].Temperature * 4) - 8;
                found = true;
            }
            if (ADC == ConversionSet.ConversionPoints[high].ADCValue)
            {
                nADC = (int)(ConversionSet.ConversionPoints[high].Temperature * 4);
                found = true;
            }
            if (!found)
            {
                // Keeps points[low] below the reading and points[high] at or above it, for ADCs
                // rising with index, until the two are neighbours.
                while (low + 1 < high)
                {   // Binary chop
                    center = (low + high) / 2;
                    if (ConversionSet.ConversionPoints[center].ADCValue < ADC)
                    {
                        low = center;
                    }
                    else
                    {
                        high = center;
                    }
                }
                nADC = InterpolateADC(ADC, low);
            }

            if (fullTempRange)
            {
                return nADC;
            }
            if (unit != SENSOR_SCALE.KELVIN)
            {
                nADC += 4;
                if (unit == SENSOR_SCALE.FAHRENHEIT)
                {
                    // Both branches take the added 4 back out and scale the quarter-degree value
                    // to degrees.
                    return ScaleConversion.ConvertScale((nADC - 4) / 4.0, SENSOR_SCALE.CELSIUS, unit, default(Byte));
                }
                return (nADC - 4) / 4.0;
            }
            // Kelvin path: converts quarter degrees to 1/256, adds 2 and 273 degrees, steps
            // negative values down one, then divides by 256 in integers and that whole number by
            // 64. For example, 100 quarter degrees give (6400 + 2 + 69888)/256 = 298, returned as
            // 298/64.
            nADC = nADC * 64;
            nADC += 2;
            nADC += 273 * 256;
            if (nADC < 0)
            {
                nADC -= 1;
            }
            int temp = nADC / 256;
            return temp / 64.0;
        }

        /// <summary>
        /// Returns the temperature at ADC between points nLow and nLow+1 in quarter degrees, taking
        /// the table to start at MaxValue and fall by Step per point. Works in 1/256 degree with
        /// integer division, then rounds after dividing by 64. Example: MaxValue 100, Step 5, nLow
        /// 2, ADCs 200 and 240, reading 220: step = 20·1280/40 = 640, result = 25600 - (2560 + 640)
        /// = 22400, returned as 350 (87.5 degrees).
        /// </summary>
        private short InterpolateADC(ushort ADC, int nLow)
        {
            int step;
            step = (ADC - ConversionSet.ConversionPoints[nLow].ADCValue) * (int)Math.Round((double)ConversionSet.Step * 256) / (ConversionSet.ConversionPoints[nLow + 1].ADCValue - ConversionSet.ConversionPoints[nLow].ADCValue);
            int result = (int)Math.Round(ConversionSet.MaxValue * (double)256) - (int)(Math.Round((double)nLow * ConversionSet.Step * 256) + step);
            return (short)Math.Round(result / 64.0);
        }

        /// <summary>
        /// Unlike DecodeRounded, always uses the calibration curve and ignores ConversionSet.
        /// </summary>
        internal override double DecodeValue(ushort ADC, SENSOR_SCALE unit)
        {
            return ADCToTemp(ADC, unit);
        }
    }
}
