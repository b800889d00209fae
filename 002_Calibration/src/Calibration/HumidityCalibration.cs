/*
 * Converts between a raw humidity sensor count and a relative-humidity value, using coefficients
 * A, B and C in the form A times a power of the count, plus B times the count, plus C. The
 * constructor reads default coefficients and flags from ConstantTable and builds tables from the
 * supplied bytes. It then either stores a table made from the defaults or fits the coefficients to
 * one table's three reference points. DecodeValue evaluates that form, and EncodeValue solves it
 * back for a count with a square-root expression; both may use two tables and the temperature. The
 * coefficient properties are shared state that InitializeTableConstants overwrites.
 */
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;

namespace Calibration
{
    internal sealed class HumidityCalibration : SensorCalibration2
    {
        /// <summary>
        /// Backing fields for the coefficient properties; the unnamed-table overloads of
        /// GetHumidity and GetRHPct read them, and InitializeTableConstants replaces them.
        /// </summary>
        private double m_humidityA, m_humidityB, m_humidityC;

        internal HumidityCalibration(TableInitializer initializer, List<byte> calibrationData)
            : base()
        {
            ResetCalibration();
            TempCal = ConstantTable.GetDouble(95804);
            // Default coefficients, kept only when no usable table set is built.
            humidityA = ConstantTable.GetDouble(95812);
            humidityB = ConstantTable.GetDouble(95820);
            humidityC = ConstantTable.GetDouble(95828);
            SensorType = (SENSOR_TYPE)ConstantTable.GetInt32(95836);
            SensorScale = (SENSOR_SCALE)ConstantTable.GetInt32(95840);
            Extrapolate = ConstantTable.GetInt32(95844) != 0;
            TempCompensation = ConstantTable.GetInt32(95848) != 0;
            humidityTables = CalibrationTableFactory.Create(ConstantTable.GetInt32(95852));
            // Called for its side effect of setting LowerLimitADC and UpperLimitADC; the returned
            // flag is discarded here.
            IsCalibrated();
            // The returned count becomes TableCount, which decode and encode compare with a
            // constant to choose between two tables and the instance coefficients.
            TableCount = BuildHumidityTables(ref humidityTables, initializer, calibrationData);
            // A count of zero or above the constant limit falls back to a table carrying TempCal
            // and the default coefficients; any other count fits the coefficients from one parsed
            // table, picked by whether the count equals a constant.
            if (TableCount == 0 ||
                TableCount > ConstantTable.GetInt32(95856))
            {
                humidityTables[ConstantTable.GetInt32(95860)] = new HumidityTable(TempCal, humidityA, humidityB, humidityC);
            }
            else if (TableCount == ConstantTable.GetInt32(95864))
            {
                InitializeTableConstants(humidityTables[ConstantTable.GetInt32(95868)]);
            }
            else
            {
                InitializeTableConstants(humidityTables[ConstantTable.GetInt32(95872)]);
            }
        }

        internal double humidityA { get { return m_humidityA; } set { m_humidityA = value; } }
        internal double humidityB { get { return m_humidityB; } set { m_humidityB = value; } }
        internal double humidityC { get { return m_humidityC; } set { m_humidityC = value; } }

        /// <summary>
        /// Solves the GetRHPct form for the count, given a humidity. With temperature compensation,
        /// B and C are each shifted by the temperature difference divided by a constant before
        /// solving. If A is zero the division yields infinity or NaN, and a negative value under
        /// Math.Sqrt yields NaN.
        /// </summary>
        private double GetHumidity(double rhpct, double temperature)
        {
            if (!TempCompensation)
            {
                return (Math.Sqrt(Math.Pow(humidityB, ConstantTable.GetDouble(95336)) -
                    ConstantTable.GetDouble(95344) * humidityA *
                    (humidityC - rhpct)) - humidityB) /
                    (ConstantTable.GetDouble(95352) * humidityA);
            }

            // The stored calibration temperature is converted between two constant scales so it
            // can be subtracted from the caller's temperature.
            double difference = temperature - ScaleConversion.ConvertScale(humidityTables[ConstantTable.GetInt32(95360)].CalTemp,
                (SENSOR_SCALE)ConstantTable.GetInt32(95364), (SENSOR_SCALE)ConstantTable.GetInt32(95368), (short)ConstantTable.GetInt32(95372));

            return (Math.Sqrt(Math.Pow(
                humidityB + difference / ConstantTable.GetDouble(95376), ConstantTable.GetDouble(95384)) -
                ConstantTable.GetDouble(95392) * humidityA *
                (humidityC + difference / ConstantTable.GetDouble(95400) - rhpct)) -
                (humidityB + difference / ConstantTable.GetDouble(95408))) /
                (ConstantTable.GetDouble(95416) * humidityA);
        }

        /// <summary>
        /// Same solution as the overload above, but with the given table's coefficients and
        /// calibration temperature.
        /// </summary>
        private double GetHumidity(double rhpct, double temperature, HumidityTable table)
        {
            if (!TempCompensation)
            {
                return (Math.Sqrt(Math.Pow(table.HumidityB, ConstantTable.GetDouble(95424)) -
                    ConstantTable.GetDouble(95432) * table.HumidityA *
                    (table.HumidityC - rhpct)) - table.HumidityB) /
                    (ConstantTable.GetDouble(95440) * table.HumidityA);
            }

            double difference = temperature - ScaleConversion.ConvertScale(table.CalTemp,
                (SENSOR_SCALE)ConstantTable.GetInt32(95448), (SENSOR_SCALE)ConstantTable.GetInt32(95452), (short)ConstantTable.GetInt32(95456));

            return (Math.Sqrt(Math.Pow(
                table.HumidityB + difference / ConstantTable.GetDouble(95460), ConstantTable.GetDouble(95468)) -
                ConstantTable.GetDouble(95476) * table.HumidityA *
                (table.HumidityC + difference / ConstantTable.GetDouble(95484) - rhpct)) -
                (table.HumidityB + difference / ConstantTable.GetDouble(95492))) /
                (ConstantTable.GetDouble(95500) * table.HumidityA);
        }

        /// <summary>
        /// Forward form using the instance coefficients: A times adc raised to a constant power,
        /// plus B times adc, plus C.
        /// </summary>
        private double GetRHPct(ushort adc)
        {
            return this.humidityA * Math.Pow(adc, ConstantTable.GetDouble(95508)) +
                this.humidityB * adc + this.humidityC;
        }

        /// <summary>
        /// Forward form using the given table's coefficients, as set by InitializeTableConstants.
        /// </summary>
        private double GetRHPct(ushort adc, HumidityTable table)
        {
            return table.HumidityA * Math.Pow(adc, ConstantTable.GetDouble(95516)) +
                table.HumidityB * adc + table.HumidityC;
        }

        internal override ushort EncodeValue(double rhpct, SENSOR_SCALE temperatureScale, double temperature)
        {
            double raw = ConstantTable.GetDouble(95524);

            // The caller's temperature is moved to a fixed scale so that it can be compared with
            // the tables' CalTemp values.
            temperature = ScaleConversion.ConvertScale(temperature, temperatureScale, (SENSOR_SCALE)ConstantTable.GetInt32(95532), (short)ConstantTable.GetInt32(95536));

            // With the two-table count, an exact CalTemp match uses that table; otherwise the
            // result is either extrapolated from both tables or taken from one table chosen by
            // temperature.
            if (TableCount == ConstantTable.GetInt32(95540))
            {
                if (temperature == humidityTables[ConstantTable.GetInt32(95544)].CalTemp)
                {
                    raw = GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95548)]);
                }
                else if (temperature == humidityTables[ConstantTable.GetInt32(95552)].CalTemp)
                {
                    raw = GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95556)]);
                }
                else
                {
                    if (Extrapolate)
                    {
                        double x1 = GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95560)]);
                        double x2 = GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95564)]);
                        // Linear extrapolation along the line through the two table results. For
                        // example, x1 = 40, x2 = 30, a temperature 5 away from the reference
                        // CalTemp and CalTemps 10 apart give 40 + 10 * 5 / 10 = 45.
                        raw = x1 + (x1 - x2) * (temperature - humidityTables[ConstantTable.GetInt32(95568)].CalTemp) /
                            (humidityTables[ConstantTable.GetInt32(95572)].CalTemp - humidityTables[ConstantTable.GetInt32(95576)].CalTemp);
                    }
                    else
                    {
                        raw = temperature > humidityTables[ConstantTable.GetInt32(95580)].CalTemp ?
                            GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95588)]) :
                            GetHumidity(rhpct, temperature, humidityTables[ConstantTable.GetInt32(95584)]);
                    }
                }
            }
            else
            {
                raw = GetHumidity(rhpct, temperature);
            }

            // Only values above the threshold are rounded and converted. Convert.ToUInt16 throws
            // OverflowException when the rounded value exceeds 65535. NaN fails the comparison and
            // falls through to the constant fallback count.
            if (raw > ConstantTable.GetDouble(95592))
            {
                return Convert.ToUInt16(ScaleConversion.RoundTo(raw, (short)ConstantTable.GetInt32(95600)));
            }

            return (ushort)ConstantTable.GetInt32(95604);
        }

        internal sealed override bool IsCalibrated()
        {
            //just setting the low and high values of the sensor.
            LowerLimitADC = (ushort)ConstantTable.GetInt32(95608);
            UpperLimitADC = (ushort)ConstantTable.GetInt32(95612);
            // The result depends only on this constant, not on the tables or coefficients.
            return ConstantTable.GetInt32(95616) != 0;
        }

        internal override HumidityTable[] GetHumidityTables()
        {
            // Returns the array itself, so callers share it and see any change to its entries.
            return humidityTables;
        }

        internal override double DecodeValue(ushort adc, SENSOR_SCALE temperatureScale, double temperature)
        {
            // Unlike EncodeValue, this method compares temperature with CalTemp exactly as passed,
            // without converting it between scales.
            double raw = ConstantTable.GetDouble(95620);

            if (TableCount == ConstantTable.GetInt32(95628))
            {
                if (temperature == humidityTables[ConstantTable.GetInt32(95632)].CalTemp)
                {
                    raw = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95636)]);
                }
                else if (temperature == humidityTables[ConstantTable.GetInt32(95640)].CalTemp)
                {
                    raw = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95644)]);
                }
                else if (Extrapolate == true)
                {
                    double x1 = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95648)]);
                    double x2 = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95652)]);
                    // Same extrapolation as in EncodeValue, applied to the humidity values that
                    // two tables produce for this count.
                    raw = x1 + (x1 - x2) * (temperature - humidityTables[ConstantTable.GetInt32(95656)].CalTemp) /
                        (humidityTables[ConstantTable.GetInt32(95660)].CalTemp - humidityTables[ConstantTable.GetInt32(95664)].CalTemp);
                }
                else if (temperature > humidityTables[ConstantTable.GetInt32(95668)].CalTemp)
                {
                    raw = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95672)]);
                }
                else
                {
                    raw = GetRHPct(adc, humidityTables[ConstantTable.GetInt32(95676)]);
                }
            }
            else
            {
                raw = GetRHPct(adc);
            }

            // The correction scales linearly with the count. For example, a temperature 5 above
            // calTemp and a bracket value of 0.2 raise raw by 1.
            if (TempCompensation == true)
            {
                double calTemp = ScaleConversion.ConvertScale(humidityTables[ConstantTable.GetInt32(95680)].CalTemp,
                    (SENSOR_SCALE)ConstantTable.GetInt32(95684), (SENSOR_SCALE)ConstantTable.GetInt32(95688), (short)ConstantTable.GetInt32(95692));

                raw += (temperature - calTemp) * (ConstantTable.GetDouble(95696) + ConstantTable.GetDouble(95704) * adc);
            }

            // Clamps the result to a range set by constants. NaN passes neither comparison, so it
            // reaches RoundTo unchanged.
            if (raw < ConstantTable.GetDouble(95712))
            {
                raw = ConstantTable.GetDouble(95720);
            }
            else if (raw > ConstantTable.GetDouble(95728))
            {
                raw = ConstantTable.GetDouble(95736);
            }

            return ScaleConversion.RoundTo(raw, (short)ConstantTable.GetInt32(95744));
        }

        /// <summary>
        /// Fits A, B and C so that the form passes through the table's three count and value pairs.
        /// Equal counts make a divisor zero, which gives infinity or NaN.
        /// </summary>
        private void InitializeTableConstants(HumidityTable table)
        {
            //The code below just rearranges the equations to find the appropriate coefficients based on the table.
            humidityA = ((table.RHValue1 - table.RHValue2) / (table.RHCount1 - table.RHCount2) -
                (table.RHValue2 - table.RHValue3) / (table.RHCount2 - table.RHCount3)) /
                ((Math.Pow(table.RHCount3, ConstantTable.GetDouble(95748)) - Math.Pow(table.RHCount2, ConstantTable.GetDouble(95756))) /
                (table.RHCount2 - table.RHCount3) - (Math.Pow(table.RHCount2, ConstantTable.GetDouble(95764)) - Math.Pow(table.RHCount1, ConstantTable.GetDouble(95772))) /
                (table.RHCount1 - table.RHCount2));

            // B needs the A just computed, and C below needs both, so these assignments must stay
            // in this order.
            humidityB = (humidityA *
                (Math.Pow(table.RHCount3, ConstantTable.GetDouble(95780)) - Math.Pow(table.RHCount2, ConstantTable.GetDouble(95788))) +
                table.RHValue2 - table.RHValue3) /
                (table.RHCount2 - table.RHCount3);

            humidityC = table.RHValue2 - humidityA *
                Math.Pow(table.RHCount2, ConstantTable.GetDouble(95796)) - humidityB * table.RHCount2;

            // Copying the fitted values into the table lets the table-based GetRHPct and
            // GetHumidity overloads use them later.
            table.HumidityA = humidityA;
            table.HumidityB = humidityB;
            table.HumidityC = humidityC;
        }
    }
}
