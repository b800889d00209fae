/*
 * Applies the linear raw-to-temperature conversion to the THLO_Temp30c3v_Shift sensor type with
 * its own offset and slope. It overrides encoding and decoding with matching constants. The
 * inherited limit setup and pair normalization then run through this class's DecodeValue.
 */
using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    sealed class SensorCurveRevised : LinearSensorConversion
    {
        #region Initialization

        internal SensorCurveRevised()
        {
            CurveParamA = -669.025870;
            CurveParamB = 218.524;

            SensorType = SENSOR_TYPE.THLO_Temp30c3v_Shift;
            SensorScale = SENSOR_SCALE.CELSIUS;
            Initialize();
        }

        #endregion

        override internal ushort EncodeValue(double readingInTemp, SENSOR_SCALE dataTempScale)
        {
            readingInTemp = ScaleConversion.ConvertScale(readingInTemp, dataTempScale, SENSOR_SCALE.KELVIN, 1);
            // The literal constants repeat CurveParamA and CurveParamB, so changing one pair
            // without the other breaks the encode/decode round trip.
            double val = ((readingInTemp - m_Celsius_Shift + 669.025870) / 218.524 * 4095.0);
            // Any value at or below zero, or at or above ushort.MaxValue, falls back to 4095.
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
            resultInKelvin = ScaleConversion.ConvertScale(resultInKelvin, SENSOR_SCALE.KELVIN, SENSOR_SCALE.KELVIN, 1);
            // Adds the inherited shift after the curve; EncodeValue removes it first.
            resultInKelvin = ScaleConversion.ShiftTemperature(resultInKelvin, m_Celsius_Shift);
            resultInKelvin = ScaleConversion.ConvertScale(resultInKelvin, SENSOR_SCALE.KELVIN, dataTempScale);
            return resultInKelvin;
        }
    }
}
