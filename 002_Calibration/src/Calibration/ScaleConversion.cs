/*
 * Static helpers that turn raw sensor words into temperatures and convert between Celsius,
 * Fahrenheit and Kelvin. ProcessReading first screens reserved raw codes into READING_ATTRIBUTES
 * flags. For an ordinary code it calls QuantizeReading, which decodes the 14-bit word and, for
 * Fahrenheit, calls ConvertScale, whose every result passes through RoundTo. The class holds no
 * state, so results depend only on the arguments and on the ref values the caller passes in.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    internal static class ScaleConversion
    {
        internal static double
            ConvertScale(
                double value,
                SENSOR_SCALE fromScale,
                SENSOR_SCALE toScale,
                short decimals = 3
            )
        {
            // A USERDEFINED source is only rounded, whatever toScale is, and a source or target
            // outside the three named scales also falls through to plain rounding. Example: 100
            // Celsius to Fahrenheit gives 100*1.8+32 = 212.
            if (fromScale == SENSOR_SCALE.USERDEFINED)
            {
                return RoundTo(value, decimals);
            }

            if (fromScale == SENSOR_SCALE.CELSIUS)
            {   
                // Convert from Celsius to Fahrenheit
                if (toScale == SENSOR_SCALE.FAHRENHEIT)
                {
                    return RoundTo(((value * 1.8) + 32.0), decimals);
                }

                // Convert from Celsius to Kelvin
                else if (toScale == SENSOR_SCALE.KELVIN)
                {
                    return RoundTo((value + 273.15), decimals);
                }

                else
                {  // Reading is already in the requested scale, no conversion necessary
                    return RoundTo(value, decimals);
                }
            }

            if (fromScale == SENSOR_SCALE.FAHRENHEIT)
            {
                // Convert from Fahrenheit to Celsius
                if (toScale == SENSOR_SCALE.CELSIUS)
                {
                    return RoundTo(((value - 32) / 1.8), decimals);
                }

                // Convert from Fahrenheit to Kelvin
                else if (toScale == SENSOR_SCALE.KELVIN)
                {
                    return RoundTo(((value - 32) / 1.8) + 273.15, decimals);
                }

                else
                {   // Reading is already in the requested scale, no conversion necessary
                    return RoundTo(value, decimals);
                }
            }

            if (fromScale == SENSOR_SCALE.KELVIN)
            {
                // Convert from Kelvin to Celsius
                if (toScale == SENSOR_SCALE.CELSIUS)
                {
                    return RoundTo((value - 273.15), decimals);
                }

                // Convert from Kelvin to Fahrenheit
                else if (toScale == SENSOR_SCALE.FAHRENHEIT)
                {
                    return RoundTo(((value - 273.15) * 1.8) + 32.0, decimals);
                }

                else
                {   // Reading is already in the requested scale, no conversion necessary
                    return RoundTo(value, decimals);
                }
            }

            else
            {
                return RoundTo(value, decimals);
            }
        }


        #region "Math methods"
        /// <summary>
        /// Math.Round rounds halves to even here, so 2.5 with 0 decimals gives 2, and it throws
        /// ArgumentOutOfRangeException when decimals is below 0 or above 15.
        /// </summary>
        internal static double
            RoundTo(
                double value,
                short decimals
            )
        {
            return Math.Round(value, decimals);
        }

        internal static double
            ToDoubleXor16(ushort value)
        {
            double c;

            c = value;

            // Words above 0x7FF are read as negative 12-bit two's complement: invert the low 12
            // bits, add 1, then negate. Example: 0x800 gives 0x7FF+1 = 2048, so -2048, and 0xFFF
            // gives -1.
            if (value > 0x7FF)
            {
                c = value ^ 0xFFF;
                c += 1;
                c *= -1;
            }

            return c;
        }

        internal static double
            ToDoubleXor32(uint value)
        {
            double c = value;

            // Same scheme at 16 bits: 0xFFFF gives -1 and 0x8000 gives -32768.
            if (value > 0x7FFF)
            {
                c = (uint)(value ^ 0xFFFF);
                c += 1;
                c *= -1;
            }
            return c;
        }

        internal static double
            QuantizeReading(
                ushort value,
                ref int scaledRaw,
                SENSOR_SCALE scale,
                ref double convertedValue
            )
        {
            int c = value;
            // A word above 0x1FFF is a negative 14-bit two's complement value, so 0x3FFF becomes
            // -1.
            if (c > 0x1FFF)
            { // It's negative
                c = c ^ 0x3FFF; // MAGIC # 0x3FFF  Magic bit xor;
                c += 1;  // MAGIC # 1  Two's comp
                c *= -1; // MAGIC # -1;
            }

            // The decoded count is offset by 13 and multiplied by 4. The caller gets this scaled
            // value back in scaledRaw, not the rounded result.
            c -= 13;
            c = c << 2;
            scaledRaw = c;
                        
            if (scale == SENSOR_SCALE.FAHRENHEIT)
            {
                int val = c * 450;
                val += 409;

                if (val >= 0)
                    val += 409;
                else
                    val -= 409;

                convertedValue = val / 10;
                convertedValue = convertedValue / 1000;
                c = (c + 1126) >> 12; // MAGIC # 1126  Integer rounding in Celsius offset; // MAGIC # 12  Divide by 4096;
            }
            else
            {
                // Adding a bias before shifting right by 12 divides by 4096 with rounding, and the
                // arithmetic shift rounds negative values toward negative infinity. Example: raw
                // 4096 gives (4096-13)*4 = 16332, then (16332+2048)>>12 = 4, returned as 0.04.
                c = (c + 2048) >> 12; // MAGIC # 2048  Integer rounding; // MAGIC # 12  Divide by 4096;
            }

            // The returned value is treated as Celsius whatever the scale. For Fahrenheit,
            // convertedValue is finally set from it by ConvertScale to two decimals, replacing the
            // value computed earlier in that branch.
            double d = (c / 100.0);
            if (scale == SENSOR_SCALE.FAHRENHEIT)
            {
                convertedValue = ConvertScale(d, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.FAHRENHEIT, 2);
            }
            return d;
        }

        internal static double
            ProcessReading(
                ushort reading,
                ref READING_ATTRIBUTES attributes,
                SENSOR_SCALE scale,
                SensorTable sensor,
                ref int scaledRaw
            )
        {
            // A reserved or flagged code returns 0 and leaves scaledRaw untouched; only the
            // attributes change.
            double c = 0;

            //  Invalid value checking
            if (reading == 0x1FFC)
            {
                // Flags are OR-ed into or masked out of the caller's existing attributes, so any
                // other bits already set are kept.
                attributes = attributes | READING_ATTRIBUTES.RESERVED_NOT_READING;
                attributes = attributes | READING_ATTRIBUTES.INVALID;
            }
            else if (reading == 0x1FFD)
            {
                attributes = attributes | READING_ATTRIBUTES.RESERVED_NOT_READING;
                attributes = attributes | READING_ATTRIBUTES.INVALID;
            }
            else if (reading > 0x1FFD || reading == 0)
            {
                // Zero and any code above 0x1FFD mark the word as not a reading, and they clear
                // INVALID and OUT_OF_RANGE rather than set them.
                attributes = attributes | READING_ATTRIBUTES.RESERVED_NOT_READING;
                attributes = attributes & ~READING_ATTRIBUTES.INVALID;
                attributes = attributes & ~READING_ATTRIBUTES.OUT_OF_RANGE;
            }
            else if (reading == 0x1FFF)
            {
                attributes = attributes | READING_ATTRIBUTES.RESERVED_NOT_READING;
            }
            else if (reading == 0x1FFB)
            {
                attributes = attributes | READING_ATTRIBUTES.INVALID;
            }
            else if (reading < 0x1FFB && reading > 0x1FF8)
            {
                // Codes 0x1FF9 and 0x1FFA are handled like the high codes: not a reading, with
                // INVALID and OUT_OF_RANGE cleared.
                attributes = attributes | READING_ATTRIBUTES.RESERVED_NOT_READING;
                attributes = attributes & ~READING_ATTRIBUTES.INVALID;
                attributes = attributes & ~READING_ATTRIBUTES.OUT_OF_RANGE;
            }
            else
            {
                scaledRaw = 2;
                double converted = 0;

                //  Convert reading to temperature and out of range check
                c = QuantizeReading(
                    reading,
                    ref scaledRaw,
                    scale,
                    ref converted
                );
                // The range test uses the Celsius value from QuantizeReading. A value outside -40
                // to 85 sets OUT_OF_RANGE but is kept, and only the sensor's own limits clamp it.
                if (c < -40 || c > 85)
                {
                    attributes = attributes | READING_ATTRIBUTES.OUT_OF_RANGE;
                }
                if (c > sensor.UpperLimit)
                {
                    c = sensor.UpperLimit;
                }
                if (c < sensor.LowerLimit)
                {
                    c = sensor.LowerLimit;
                }

                // Display chosen scale type
                if (scale != SENSOR_SCALE.CELSIUS)
                {
                    c = converted;
                }
            }
            return c;
        }

        internal static double
            AbsoluteDifference(double first, double second)
        {
            double c;

            // Computes the distance between the two values by sign case. Example: -3 and 5 give
            // 3+5 = 8, -7 and -2 give 7-2 = 5, and 4 and 0 fall to the last branch and give 4.
            if (first < 0)
            {
                if (second < 0)
                {
                    c = (Math.Abs(first) > Math.Abs(second)) ? (Math.Abs(first) - Math.Abs(second)) : (Math.Abs(second) - Math.Abs(first));
                }

                else
                {
                    c = (Math.Abs(first) + second);
                }
            }

            else if (second > 0)
            {
                c = (first > second) ? (first - second) : (second - first);
            }

            else
            {
                c = (first + Math.Abs(second));
            }

            return c;
        }

        internal static double
            TruncateScaled(
                double value,
                short decimals
            )
        {

            // The value is scaled by 10 times decimals, truncated toward zero, then divided by the
            // same factor. Example: 1.2345 with 2 decimals gives 24.69, truncated to 24, then
            // 24/20 = 1.2. With 0 or fewer decimals the value is only truncated.
            if (decimals > 0)
            {
                // stores value with one decimal point to avoid conversion artifacts
                value = value * 10 * decimals;
            }
            double c;
            if (value >= 0)
            {
                // Floor for positive values and Ceiling for negative ones both drop the fraction
                // toward zero, so -2.7 becomes -2.
                c = (long)Math.Floor(value);
            }
            else
            {
                c = (long)Math.Ceiling(value);
            }

            if (decimals > 0)
            {
                // divides integer by (10 * decimal places allowed) to restore value to double with decimal point
                c /= (10 * decimals);
            }
            return c;
        }

        /// <summary>Adds a temperature shift (a difference, so the same in C and K).</summary>
        internal static double ShiftTemperature(double value, double shift) => value + shift;
        #endregion
    }
}
