using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Linear thermistor curve: kelvin = A + B * adc / 4095, with the result shifted by
    /// m_Celsius_Shift on decode.
    /// </summary>
    class LinearSensorConversion : ThermistorCalibration
    {
        /// <summary>Shift added on decode; nothing in the project sets it, so it stays 0.</summary>
        protected double m_Celsius_Shift;

        #region Initialization

        internal LinearSensorConversion()
        {
            CurveParamA = -693.03671;
            CurveParamB = 225.533;

            SensorType = SENSOR_TYPE.THLO_Temp15c3v_Shift;
            SensorScale = SENSOR_SCALE.CELSIUS;
            Initialize();
        }

        #endregion

        override internal ushort EncodeValue(double readingInTemp, SENSOR_SCALE dataTempScale)
        {
            readingInTemp = ScaleConversion.ConvertScale(readingInTemp, dataTempScale, SENSOR_SCALE.KELVIN, 1);
            // Inverse of the decode curve; the shift that decode adds is taken off first.
            double val = ((readingInTemp - m_Celsius_Shift + 693.03671) / 225.533 * 4095.0);
            // Out-of-range or non-positive results, including NaN, fall back to full scale 4095
            // instead of throwing in Convert.
            if (val > 0 && val < ushort.MaxValue)
            {
                return Convert.ToUInt16(ScaleConversion.RoundTo(val, 0));
            }
            else
            {
                return 4095;
            }
        }

        override internal double DecodeValue(ushort rawADC, SENSOR_SCALE dataTempScale)
        {
            // turn to A + B*(adc value) / 4095
            double resultInKelvin = CurveParamA + CurveParamB * rawADC / 4095.0;
            // Kelvin to kelvin only applies the one-decimal rounding before the shift.
            resultInKelvin = ScaleConversion.ConvertScale(resultInKelvin, SENSOR_SCALE.KELVIN, SENSOR_SCALE.KELVIN, 1);
            resultInKelvin = ScaleConversion.ShiftTemperature(resultInKelvin, m_Celsius_Shift);
            resultInKelvin = ScaleConversion.ConvertScale(resultInKelvin, SENSOR_SCALE.KELVIN, dataTempScale);
            return resultInKelvin;
        }

        override internal bool IsCalibrated()
        {
            // Sets the raw window as a side effect; callers must run this before TryNormalizePair.
            LowerLimitADC = 75;
            UpperLimitADC = 4095;
            return true;
        }

        override internal bool TryNormalizePair(ref double dblLowerLimit, ref double dblUpperLimit)
        {
            // The curve maps higher raw values to higher kelvin, so the lower raw limit gives the
            // lower bound.
            dblLowerLimit = DecodeValue(LowerLimitADC, SENSOR_SCALE.CELSIUS);
            dblUpperLimit = DecodeValue(UpperLimitADC, SENSOR_SCALE.CELSIUS);
            return true;
        }

    }
}
