/*
 * Holds the state shared by a sensor conversion table: calibration and correction item lists, a
 * conversion set, ADC and temperature limits, alert words, scale and type, each behind a plain
 * property. It also supplies fallback overrides that do no conversion. Encoders and decoders
 * return 0, checks and register writes return false, and the humidity lookup returns null. A
 * derived table must therefore override every operation it relies on, since a fallback 0 looks
 * like a real reading.
 */
using System.Collections.Generic;

namespace Calibration
{
    abstract class SensorTable : AbstractSensorConverter
    {
        /// <summary>
        /// The lists and the conversion set have no initializer, so they stay null until assigned;
        /// reading Count on them before that throws.
        /// </summary>
        internal List<DraveFen.SDK.DraveFenIO.CalibrationItem> CalibrationItems; 
        internal List<DraveFen.SDK.DraveFenIO.CorrectionItem> CorrectionItems;
        internal DraveFen.SDK.DraveFenIO.ConversionSet ConversionSet;
        byte calVersion;
        internal byte CalVersion
        {
          get { return calVersion; }
          set { calVersion = value; }

        }

        byte tableId; 
        internal byte TableID
        {
            get { return tableId; }
            set { tableId = value; }

        }
        DraveFen.SDK.DraveFenIO.SENSOR_TYPE sensorType;
        internal DraveFen.SDK.DraveFenIO.SENSOR_TYPE SensorType
        {
            get { return sensorType; }
            set { sensorType = value; }

        }
        /// <summary>
        /// No setter validates its value: nothing keeps a lower limit below its upper one or ties
        /// the ADC words to the temperature limits.
        /// </summary>
        ushort upperLimitAdc;
        internal ushort UpperLimitADC
        {
            get { return upperLimitAdc; }
            set { upperLimitAdc = value; }

        }

        ushort lowerLimitAdc;
        internal ushort LowerLimitADC
        {
            get { return lowerLimitAdc; }
            set { lowerLimitAdc = value; }

        }

        ushort upperAlertAdc;
        internal ushort UpperAlertADC
        {
            get { return upperAlertAdc; }
            set { upperAlertAdc = value; }

        }

        ushort lowerAlertAdc;
        internal ushort LowerAlertADC
        {
            get { return lowerAlertAdc; }
            set { lowerAlertAdc = value; }

        }

        double upperLimit;
        internal double UpperLimit
        {
            get { return upperLimit; }
            set { upperLimit = value; }

        }

        double lowerLimit;
        internal double LowerLimit
        {
            get { return lowerLimit; }
            set { lowerLimit = value; }

        }

        DraveFen.SDK.DraveFenIO.SENSOR_SCALE sensorScale;
        internal DraveFen.SDK.DraveFenIO.SENSOR_SCALE SensorScale
        {
            get { return sensorScale; }
            set { sensorScale = value; }

        }

        /// <summary>
        /// Both fallback encoders return 0 for any input, the same word a real encoder may use for
        /// an out-of-range result.
        /// </summary>
        internal override ushort EncodeValue(double value, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
        {
            // If you don't override me then bummer..
            return (0);
        }
        internal override ushort EncodeValue(double value, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale, double parameter)
        {
            // If you don't override me then bummer..
            return (0);
        }

        /// <summary>
        /// A table that does not override this reports itself uncalibrated.
        /// </summary>
        internal override bool IsCalibrated()
        {
            // If you don't override me then bummer..
            return false;
        }

        /// <summary>
        /// Empty hook: product calibration data passed to a table that does not override it is
        /// ignored.
        /// </summary>
        internal virtual void ApplyProductCalibration(DraveFen.SDK.DraveFenIO.ProductCalibration productCalibration)
        {
        }

        /// <summary>
        /// Returns 0 regardless of the CalVersion property; the two are not linked here.
        /// </summary>
        internal virtual byte GetCalVersion()
        {
            return (0);
        }

        /// <summary>
        /// Every fallback decoder returns 0.0 for any ADC word and scale, and the filter flag is
        /// ignored.
        /// </summary>
        internal override double DecodeRounded(ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
        {
            return(0);
        }
        internal override double DecodeFiltered(ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale, bool filter = false)
        {
            return(0);
        }
        internal override double DecodeValue(ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
        {
            return(0);
        }
        internal override double DecodeValue(ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale, double parameter)
        {
            return(0);

        }


        /// <summary>
        /// Leaves both references unchanged and reports failure.
        /// </summary>
        internal override bool TryNormalizePair(ref double lower, ref double upper)
        {
            return false;
        }
        /// <summary>
        /// Writes nothing and returns false for any address, offset or count.
        /// </summary>
        internal override bool TryWriteRegister(ushort address, byte data, ushort offset = 0, short count = 1)
        {
            return false;
        }

        /// <summary>
        /// Returns false for every value, so nothing counts as in range by default.
        /// </summary>
        internal override bool IsWithinRange(double value, ushort adcWord, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.USERDEFINED)
        {
            return false;
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must check before indexing.
        /// </summary>
        internal virtual DraveFen.SDK.DraveFenIO.HumidityTable[] GetHumidityTables()
        {
            return null;
        }

        /// <summary>
        /// Protected hook with no effect unless overridden.
        /// </summary>
        protected virtual void ResetCalibration()
        {
        }
    }

}
