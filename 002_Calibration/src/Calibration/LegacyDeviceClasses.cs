/*
 * Two sealed thermistor calibration setups and an abstract converter contract. Each setup
 * constructor assigns the two curve parameters, the sensor type and the scale inherited from
 * ThermistorCalibration from ConstantTable calls, then calls Initialize. AbstractSensorConverter
 * only declares members for subclasses to supply: encoding a double into a raw ushort and decoding
 * it back, with and without a reference value, plus rounded and filtered decoding, a calibration
 * check, pair normalization, a range check and a register write.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal sealed class CurveConfigPrimary : ThermistorCalibration
    {
        internal CurveConfigPrimary()
        {
            CurveParamA = ConstantTable.c2f95b3e60e205b6cface910ca579e985(97376);
            CurveParamB = ConstantTable.c2f95b3e60e205b6cface910ca579e985(97384);
            SensorType = (SENSOR_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(97392);
            SensorScale = (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(97396);
            // Initialize runs last, after all four settings are assigned; moving it earlier would
            // run it before those settings hold these values.
            Initialize();
        }
    }

    internal sealed class CurveConfigSecondary : ThermistorCalibration
    {
        internal CurveConfigSecondary()
        {
            CurveParamA = ConstantTable.c2f95b3e60e205b6cface910ca579e985(97400);
            CurveParamB = ConstantTable.c2f95b3e60e205b6cface910ca579e985(97408);
            SensorType = (SENSOR_TYPE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(97416);
            SensorScale = (SENSOR_SCALE)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(97420);
            // As in CurveConfigPrimary, Initialize must stay after the four assignments.
            Initialize();
        }
    }

    internal abstract class AbstractSensorConverter : BaseObject
    {
        #region "Abstract methods to be inherited by class"
        internal abstract ushort EncodeValue(double value, SENSOR_SCALE scale);
        internal abstract ushort
            EncodeValue(
                double value,
                SENSOR_SCALE scale,
                double reference
            );
        internal abstract bool IsCalibrated();
        internal abstract double DecodeValue(ushort raw, SENSOR_SCALE scale);
        internal abstract double DecodeRounded(ushort raw, SENSOR_SCALE scale);
        internal abstract double DecodeFiltered(ushort raw, SENSOR_SCALE scale, bool filter);
        internal abstract double
            DecodeValue(
                ushort raw,
                SENSOR_SCALE scale,
                double reference
            );
        internal abstract bool TryNormalizePair(ref double first, ref double second);
        #endregion "Abstract methods to be inherited by class"  

        /// <summary>
        /// Callers may omit extra, which is then zero, and retries, which is then 2.
        /// </summary>
        internal abstract bool
            TryWriteRegister(
                ushort address,
                byte data,
                ushort extra = default(ushort),
                short retries = 2
            );

        /// <summary>
        /// Omitting scale passes USERDEFINED, the scale that ScaleConversion.ConvertScale never
        /// converts and only rounds.
        /// </summary>
        internal abstract bool
            IsWithinRange(
                double value,
                ushort raw,
                SENSOR_SCALE scale = SENSOR_SCALE.USERDEFINED
            );
    }
}
