/*
 * Sets up a Celsius calibration for the THLO_Temp30c3v_Shift sensor type with both curve
 * parameters zero, overriding no conversion methods.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    sealed class SensorCurveSimple : ThermistorCalibration
    {
        #region Initialization

        internal SensorCurveSimple()
        {
            CurveParamA = 0;
            CurveParamB = 0;

            SensorType = SENSOR_TYPE.THLO_Temp30c3v_Shift;
            SensorScale = SENSOR_SCALE.CELSIUS;
            Initialize();
        }

        #endregion
    }
}
