/*
 * Humidity calibration that reuses SensorCalibration's conversion logic but loads its own
 * ConstantTable settings. The base constructor runs first and builds its tables. This constructor
 * then resets and reassigns the settings, replaces humidityTables with a new set and rebuilds it.
 * RHCalCurveMode is not reassigned, so it keeps the value the base constructor set.
 */
using System.Collections.Generic;
using SENSOR_TYPE = DraveFen.SDK.DraveFenIO.SENSOR_TYPE;
using SENSOR_SCALE = DraveFen.SDK.DraveFenIO.SENSOR_SCALE;

namespace Calibration
{
    internal sealed class SensorCalibrationVariant : SensorCalibration
    {
        internal SensorCalibrationVariant(TableInitializer draveFenModel, List<byte> pmemory) : base(draveFenModel, pmemory)
        {
            ResetCalibration();
            TempCal = ConstantTable.GetDouble(37492);
            HumidityUpper = ConstantTable.GetDouble(37500);
            HumidityMid = ConstantTable.GetDouble(37508);
            HumidityLower = ConstantTable.GetDouble(37516);
            SensorType = (SENSOR_TYPE)ConstantTable.GetInt(37524);
            SensorScale = (SENSOR_SCALE)ConstantTable.GetInt(37528);
            Extrapolate = ConstantTable.GetInt(37532) != 0;
            TempCompensation = ConstantTable.GetInt(37536) != 0;
            humidityTables = CalibrationTableFactory.Create(ConstantTable.GetInt(37540));
            bool tempSensorType = IsCalibrated();
            TableCount = BuildHumidityTables(ref humidityTables, draveFenModel, pmemory);
        }
      }
}
