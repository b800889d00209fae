using System;


namespace Calibration
{
    /// <summary>
    /// Correction point calibration sensor cal algorithm .
    /// </summary>
    internal sealed class PolynomialSensorTable : ThermistorCalibration
    {
        /// <summary>U12 curve version; nothing in the project sets it, so it stays 0.</summary>
        private byte U12_Version;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolynomialSensorTable"/> class.
        /// </summary>
        internal PolynomialSensorTable()
        {
            // Curve parameters and sensor fields are set before Initialize runs, so it sees this
            // table's values rather than defaults.
            CurveParamA = 0.8;
            CurveParamB = 0.2;
            SensorType = DraveFen.SDK.DraveFenIO.SENSOR_TYPE.UNDEFINED;
            SensorScale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.USERDEFINED;
     

            Initialize();
        }

        /// <summary>
        /// Get the ADC word from the temperature and sensor scale specified.
        /// </summary>
        /// <param name="temperature">The temperature.</param>
        /// <param name="scale">The sensor scale used.</param>
        /// <returns>
        /// <c>ushort</c>. the ADC word of the raw sensor data.
        /// </returns>
        internal override ushort EncodeValue(double temperature, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
        {
            // With no calibration items the closed-form curve is used; any calibration items hand
            // the work to the base conversion.
            if (0 >= CalibrationItems.Count)
            {
                //  ADC_Word = Bias + 2 - Sqrt[4 + 5 * (0.8 * Bias - 40 - Temperature)], the inverse of
                //  DecodeValue's curve on its rising side (ADC words up to Bias + 2)
                double adcWord = 256.0 + 2.0 - Math.Sqrt(4.0 + 5.0 * (0.8 * 256.0 - 40.0 - ScaleConversion.ConvertScale(temperature, scale, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, 5)));

                if ((adcWord > 0))
                {
                    // Only results strictly between 0 and ushort.MaxValue are rounded and returned,
                    // so 0 stands for every out-of-range or non-positive result.
                    if ((adcWord > 0) && (adcWord < ushort.MaxValue))
                    {
                        return Convert.ToUInt16(ScaleConversion.RoundTo(adcWord, 5));
                    }
                }
                return (0);
            }
            else
            {
                return(base.EncodeValue(temperature, scale));
            }
        }


        /// <summary>
        /// Converts the specified ADC word to a temperature in the given scale.
        /// </summary>
        /// <param name="adcWord">The ADC word.</param>
        /// <param name="scale">The conversion scale for the temperature.</param>
        /// <returns>
        /// <c>double</c>. The calibrated temperature.
        /// </returns>
        internal override double DecodeValue(ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
        {

            //  Temperature = 0.8 * ADC_Word - 0.2 * Power[(ADC_Word - Bias),2] - 40
            double temperature = ScaleConversion.ConvertScale(0.8 * Convert.ToDouble(adcWord) - 0.2 * Math.Pow((Convert.ToDouble(Convert.ToInt32(adcWord) - 256)), 2.0) - 40.0, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, 5);

            // The correction works in degrees C, so it runs before the final scale change; a
            // nonzero U12_Version turns on its second argument.
            temperature = ApplyTemperatureCorrection(temperature, (U12_Version != 0));

            // The curve and correction both yield degrees C, and only this step converts to the
            // caller's scale.
            temperature = ScaleConversion.ConvertScale(temperature, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, scale, 5);


            return temperature;
        }


        internal override bool IsCalibrated()
        {
            // These ADC limits are set here as a side effect, so TryNormalizePair uses them only
            // after this method has run.
            LowerLimitADC = 0x31;
            UpperLimitADC = 0x153;
            return (true);
        }

        /// <summary>
        /// Example at ADC word 256, where the squared term vanishes: 0.8 * 256 - 40 = 164.8 degrees
        /// C.
        /// </summary>
        internal override bool TryNormalizePair(ref double lower, ref double upper)
        {
            //  Temperature = 0.8 * ADC_Word - 0.2 * Power[(ADC_Word - Bias),2] - 40

            lower = ScaleConversion.ConvertScale(0.8 * LowerLimitADC - 0.2 * Math.Pow((LowerLimitADC - 256), 2.0) - 40.0, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, 5);
            upper = ScaleConversion.ConvertScale(0.8 * UpperLimitADC - 0.2 * Math.Pow((UpperLimitADC - 256), 2.0) - 40.0, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS, 5);
    
            return (true);
        }
    }
}
