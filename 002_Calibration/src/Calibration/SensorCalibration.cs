/*
 * Converts between raw humidity ADC counts and humidity values using the calibration points in
 * humidityTables, with every setting, table index, threshold and coefficient read from
 * ConstantTable by numeric key. The constructor loads the sensor settings and builds the tables
 * from the model and the memory bytes. DetermineCalibrationModeRH then checks each table's three
 * count/value point pairs and stores a curve mode in RHCalCurveMode. EncodeValue and DecodeValue
 * branch on that mode: a piecewise line over three points, a single line through two points, or a
 * fixed conversion shifted by one point. Modes at or below a threshold use the fixed conversion
 * alone.
 */
using System;
using System.Collections.Generic;
using SENSOR_TYPE = DraveFen.SDK.DraveFenIO.SENSOR_TYPE;
using SENSOR_SCALE = DraveFen.SDK.DraveFenIO.SENSOR_SCALE;

namespace Calibration
{
    /// <summary>
    /// Humidity calibration built on SensorCalibration2, overriding its encode, decode and
    /// calibration-check members.
    /// </summary>
    internal class SensorCalibration : SensorCalibration2
    {
        /// <summary>
        /// Current curve mode. It is seeded in the constructor and rebuilt by
        /// DetermineCalibrationModeRH, and EncodeValue treats zero as not yet determined.
        /// </summary>
        byte RHCalCurveMode;

        /// <summary>
        /// The settings and humidityTables must be assigned before BuildHumidityTables fills the
        /// tables by ref. Its returned count goes into TableCount, which DetermineCalibrationModeRH
        /// checks later.
        /// </summary>
        internal SensorCalibration(TableInitializer draveFenModel, List<byte> pmemory)
        {
            ResetCalibration();
            TempCal = ConstantTable.GetDouble(37348);
            HumidityUpper = ConstantTable.GetDouble(37356);
            HumidityMid = ConstantTable.GetDouble(37364);
            HumidityLower = ConstantTable.GetDouble(37372);
            SensorType = (SENSOR_TYPE)ConstantTable.GetInt(37380);
            SensorScale = (SENSOR_SCALE)ConstantTable.GetInt(37384);
            Extrapolate = ConstantTable.GetInt(37388) != 0;
            TempCompensation = ConstantTable.GetInt(37392) != 0;
            humidityTables = CalibrationTableFactory.Create(ConstantTable.GetInt(37396));
            RHCalCurveMode = (byte)ConstantTable.GetInt(37400);
            // IsCalibrated is called here for its side effect of setting LowerLimitADC and
            // UpperLimitADC.
            bool tempSensorType = IsCalibrated();
            TableCount = BuildHumidityTables(ref humidityTables, draveFenModel, pmemory);
        }

        /// <summary>
        /// Starts from a base mode and adds a step constant for each calibration point found: point
        /// 1 when its count is nonzero and its value differs from a constant, and points 2 and 3
        /// only when the running mode equals a given constant, so each step depends on the ones
        /// before. The result is both stored in RHCalCurveMode and returned.
        /// </summary>
        byte DetermineCalibrationModeRH()
        {
            RHCalCurveMode = (byte)ConstantTable.GetInt(36888);

            // If there is no table at the configured index, or no tables were built, a constant is
            // returned and RHCalCurveMode keeps the base value set just above.
            if (humidityTables[ConstantTable.GetInt(36892)] == null || TableCount == 0)
                return (byte)ConstantTable.GetInt(36896);

            if (humidityTables[ConstantTable.GetInt(36900)].RHCount1 != 0)
            {
                if (humidityTables[ConstantTable.GetInt(36904)].RHValue1 != ConstantTable.GetDouble(36908))
                {
                    RHCalCurveMode = (byte)(RHCalCurveMode + ConstantTable.GetInt(36916));
                }
            }

            if (humidityTables[ConstantTable.GetInt(36920)].RHCount2 != 0 && RHCalCurveMode == ConstantTable.GetInt(36924))
            {
                RHCalCurveMode = (byte)(RHCalCurveMode + ConstantTable.GetInt(36928));
            }

            if (humidityTables[ConstantTable.GetInt(36932)].RHCount3 != 0 && RHCalCurveMode == ConstantTable.GetInt(36936))
            {
                if (humidityTables[ConstantTable.GetInt(36940)].RHValue3 != ConstantTable.GetDouble(36944))
                {
                    RHCalCurveMode = (byte)(RHCalCurveMode + ConstantTable.GetInt(36952));
                }
            }

            // The two-point result is kept only if point 1 lies above point 2 in both count and
            // value; otherwise the mode falls back to a constant.
            if (RHCalCurveMode == ConstantTable.GetInt(36956))
            {
                if (!((humidityTables[ConstantTable.GetInt(36960)].RHCount1 > humidityTables[ConstantTable.GetInt(36964)].RHCount2) && (humidityTables[ConstantTable.GetInt(36968)].RHValue1 > humidityTables[ConstantTable.GetInt(36972)].RHValue2)))
                {
                    RHCalCurveMode = (byte)ConstantTable.GetInt(36976);
                }
            }

            // The three-point result needs counts and values to fall strictly from point 1 to
            // point 2 to point 3; any other ordering gives the fallback mode.
            if (RHCalCurveMode == ConstantTable.GetInt(36980))
            {
                if (!((humidityTables[ConstantTable.GetInt(36984)].RHCount1 > humidityTables[ConstantTable.GetInt(36988)].RHCount2) && (humidityTables[ConstantTable.GetInt(36992)].RHValue1 > humidityTables[ConstantTable.GetInt(36996)].RHValue2) &&
                    (humidityTables[ConstantTable.GetInt(37000)].RHCount2 > humidityTables[ConstantTable.GetInt(37004)].RHCount3) && (humidityTables[ConstantTable.GetInt(37008)].RHValue2 > humidityTables[ConstantTable.GetInt(37012)].RHValue3)))
                {
                    RHCalCurveMode = (byte)ConstantTable.GetInt(37016);
                }
            }

            return RHCalCurveMode;
        }

        /// <summary>
        /// Fixed linear map of a humidity value, k1*(k2+h)/k3. Results strictly between two bounds
        /// are rounded and passed through Convert.ToUInt16; anything at or outside the bounds
        /// returns a constant.
        /// </summary>
        double RHManuadjustment(double h)
        {
            double adjusted = ConstantTable.GetDouble(37020) * (ConstantTable.GetDouble(37028) + h) / ConstantTable.GetDouble(37036);
            if (adjusted > ConstantTable.GetDouble(37044))
            {
                if (adjusted < ConstantTable.GetDouble(37052))
                {
                    // Convert.ToUInt16 rounds a double to the nearest integer and throws
                    // OverflowException outside 0 to 65535.
                    return Convert.ToUInt16(ScaleConversion.RoundTo(adjusted, (short)ConstantTable.GetInt(37060)));
                }
            }
            return ConstantTable.GetDouble(37064);
        }

        /// <summary>
        /// Fixed conversion from a count: the count is masked with a constant, divided, scaled and
        /// offset. DecodeValue uses it where EncodeValue uses RHManuadjustment.
        /// </summary>
        double RHManuConversion(UInt16 r)
        {
            return ConstantTable.GetDouble(37072) * (Convert.ToDouble(ConstantTable.GetInt(37080) & r) / ConstantTable.GetDouble(37084)) - ConstantTable.GetDouble(37092);
        }

        /// <summary>
        /// Converts a humidity value to a count. The mode is worked out only when RHCalCurveMode is
        /// zero, so a nonzero mode already in the field is used as is.
        /// </summary>
        internal override UInt16 EncodeValue(double value, SENSOR_SCALE scale, double units)
        {
            double calculateValue = ConstantTable.GetDouble(37100);

            if (RHCalCurveMode == 0)
                DetermineCalibrationModeRH();

            if (RHCalCurveMode > ConstantTable.GetInt(37108))
            {
                if (RHCalCurveMode == ConstantTable.GetInt(37112))
                {
                    double slope = 0.0;
                    double offset = 0.0;
                    // Three-point mode: values below point 2 use the segment through points 2 and
                    // 3, and all others the segment through points 1 and 2. Each line is value =
                    // count*slope + offset, solved here for count. Example: points (800, 80) and
                    // (400, 40) give slope 0.1 and offset 0, so value 60 encodes to count 600.
                    if (value < humidityTables[ConstantTable.GetInt(37116)].RHValue2)
                    {
                        slope = (humidityTables[ConstantTable.GetInt(37120)].RHValue2 - humidityTables[ConstantTable.GetInt(37124)].RHValue3) / (humidityTables[ConstantTable.GetInt(37128)].RHCount2 - humidityTables[ConstantTable.GetInt(37132)].RHCount3);
                        offset = humidityTables[ConstantTable.GetInt(37136)].RHValue2 - (humidityTables[ConstantTable.GetInt(37140)].RHCount2 * slope);
                    }
                    else
                    {
                        slope = (humidityTables[ConstantTable.GetInt(37144)].RHValue1 - humidityTables[ConstantTable.GetInt(37148)].RHValue2) / (humidityTables[ConstantTable.GetInt(37152)].RHCount1 - humidityTables[ConstantTable.GetInt(37156)].RHCount2);
                        offset = humidityTables[ConstantTable.GetInt(37160)].RHValue1 - (humidityTables[ConstantTable.GetInt(37164)].RHCount1 * slope);
                    }
                    calculateValue = (value - offset) / slope;
                }
                else if (RHCalCurveMode == ConstantTable.GetInt(37168))
                {
                    double slope = (humidityTables[ConstantTable.GetInt(37172)].RHValue1 - humidityTables[ConstantTable.GetInt(37176)].RHValue2) / (humidityTables[ConstantTable.GetInt(37180)].RHCount1 - humidityTables[ConstantTable.GetInt(37184)].RHCount2);
                    double offset = humidityTables[ConstantTable.GetInt(37188)].RHValue1 - (humidityTables[ConstantTable.GetInt(37192)].RHCount1 * slope);
                    calculateValue = (value - offset) / slope;
                }
                else if (RHCalCurveMode == ConstantTable.GetInt(37196))
                {
                    // One-point mode: the offset is count1 minus the fixed map of value1, so
                    // value1 encodes exactly to count1. If the map gives 500 and count1 is 520,
                    // every result is shifted by +20.
                    double temp = RHManuadjustment(humidityTables[ConstantTable.GetInt(37200)].RHValue1);
                    double temp2 = humidityTables[ConstantTable.GetInt(37204)].RHCount1 - temp;
                    calculateValue = RHManuadjustment(value) + temp2;
                }
            }
            else
                calculateValue = RHManuadjustment(value);

            return (UInt16)ScaleConversion.RoundTo(calculateValue, (short)ConstantTable.GetInt(37208));
        }

        /// <summary>
        /// Converts a count to humidity. Unlike EncodeValue, it recomputes the mode on every call,
        /// which overwrites RHCalCurveMode and so also changes the mode later encodes use.
        /// </summary>
        internal override double DecodeValue(UInt16 adc, SENSOR_SCALE scale, double units)
        {
            double calculateValue = ConstantTable.GetDouble(37224);
            byte CalCurveMode = DetermineCalibrationModeRH();
            UInt16 tempADC;

            if (CalCurveMode > ConstantTable.GetInt(37232))
            {
                if (CalCurveMode == ConstantTable.GetInt(37236))
                {
                    double slope = 0;
                    double offset = 0;
                    // The segment is chosen by comparing the raw count with point 2's count. With
                    // the example points above, count 600 decodes to 0.1*600 + 0 = 60.
                    if (adc < humidityTables[ConstantTable.GetInt(37240)].RHCount2)
                    {
                        slope = (humidityTables[ConstantTable.GetInt(37244)].RHValue2 - humidityTables[ConstantTable.GetInt(37248)].RHValue3) / (humidityTables[ConstantTable.GetInt(37252)].RHCount2 - humidityTables[ConstantTable.GetInt(37256)].RHCount3);
                        offset = humidityTables[ConstantTable.GetInt(37260)].RHValue2 - (humidityTables[ConstantTable.GetInt(37264)].RHCount2 * slope);
                    }
                    else
                    {
                        slope = (humidityTables[ConstantTable.GetInt(37268)].RHValue1 - humidityTables[ConstantTable.GetInt(37272)].RHValue2) / (humidityTables[ConstantTable.GetInt(37276)].RHCount1 - humidityTables[ConstantTable.GetInt(37280)].RHCount2);
                        offset = humidityTables[ConstantTable.GetInt(37284)].RHValue1 - (humidityTables[ConstantTable.GetInt(37288)].RHCount1 * slope);
                    }
                    calculateValue = Convert.ToDouble(adc) * slope + offset;
                }//if(cal curve
                else if (CalCurveMode == ConstantTable.GetInt(37292))
                {
                    //High-Low Cal
                    double slope = (humidityTables[ConstantTable.GetInt(37296)].RHValue1 - humidityTables[ConstantTable.GetInt(37300)].RHValue2) / (humidityTables[ConstantTable.GetInt(37304)].RHCount1 - humidityTables[ConstantTable.GetInt(37308)].RHCount2);
                    double offset = humidityTables[ConstantTable.GetInt(37312)].RHValue1 - (humidityTables[ConstantTable.GetInt(37316)].RHCount1 * slope);
                    calculateValue = Convert.ToDouble(adc) * slope + offset;
                }
                else if (CalCurveMode == ConstantTable.GetInt(37320))
                {
                    // The offset is value1 minus the fixed conversion of count1, so count1 decodes
                    // exactly to value1.
                    double temp = RHManuConversion(humidityTables[ConstantTable.GetInt(37324)].RHCount1);
                    double temp2 = humidityTables[ConstantTable.GetInt(37328)].RHValue1 - temp;
                    calculateValue = (RHManuConversion(adc) + temp2);
                }
            }//big if
            else
            {
                calculateValue = RHManuConversion(adc);
            }

            // EncodeValue's mode check here sees the RHCalCurveMode that
            // DetermineCalibrationModeRH just set.
            tempADC = EncodeValue(calculateValue, (SENSOR_SCALE)ConstantTable.GetInt(37332), ConstantTable.GetDouble(37336));
            return ScaleConversion.RoundTo(calculateValue, (short)ConstantTable.GetInt(37344));
        }

        /// <summary>
        /// Sets the ADC limit fields from ConstantTable on every call, then reports calibration
        /// from a ConstantTable flag rather than from the tables. Because it is sealed,
        /// SensorCalibrationVariant inherits it unchanged.
        /// </summary>
        internal sealed override bool IsCalibrated()
        {
            LowerLimitADC = (UInt16)ConstantTable.GetInt(37212);
            UpperLimitADC = (UInt16)ConstantTable.GetInt(37216);

            return ConstantTable.GetInt(37220) != 0;
        }
    }
}
