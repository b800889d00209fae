/*
 * Sets up a Celsius calibration for the THLO_Temp15c3v_Shift sensor type with both curve
 * parameters zero and no conversion overrides.
 */
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    sealed class SensorCurveBasic : ThermistorCalibration
    {
        #region Initialization

        internal SensorCurveBasic()
        {
            CurveParamA = 0;
            CurveParamB = 0;

            SensorType = SENSOR_TYPE.THLO_Temp15c3v_Shift;
            SensorScale = SENSOR_SCALE.CELSIUS;
            Initialize();
        }

        #endregion
    }
}
