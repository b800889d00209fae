/*
 * Helpers on a shared partial class. CalculateResistance limits a table index and a reading,
 * converts the reading to one fixed scale, interpolates between adjacent IntBuffer entries and
 * turns the result into a resistance. The two WriteLogRecord overloads build the same fixed-slot
 * record around nibble-encoded bytes and pass it to AppendSessionLog, which CalculateResistance
 * also uses to log failures. ShiftUpperCase shifts character codes, and GetDeviceTimeout picks one
 * of two timeouts. All limits, slot positions and factors come from ConstantTable lookups.
 */
namespace Calibration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DraveFen.SDK.DraveFenIO;

    internal sealed partial class ByteUtilities
    {
        /// <summary>
        /// If anything in the try block throws, this returns the starting value from ConstantTable.
        /// Callers can tell that failure from a computed result only through the session log.
        /// </summary>
        internal static double CalculateResistance(double tableIndex, double reading, SENSOR_SCALE scale)
        {
            double resistance = ConstantTable.GetDouble(99276);

            // Each limit check substitutes a value from its own ConstantTable entry, so the
            // replacement need not equal the limit that was tested.
            if (tableIndex > ConstantTable.GetDouble(99284))
            {
                tableIndex = ConstantTable.GetDouble(99292);
            }

            if (tableIndex < ConstantTable.GetDouble(99300))
            {
                tableIndex = ConstantTable.GetDouble(99308);
            }

            // The reading is converted to one fixed scale before it is limited, so the limits
            // apply in that scale whatever scale the caller passed.
            reading = ScaleConversion.ConvertScale(reading, scale, (SENSOR_SCALE)ConstantTable.GetInt32(99316), (short)ConstantTable.GetInt32(99320));

            if (reading < ConstantTable.GetDouble(99324))
            {
                reading = ConstantTable.GetDouble(99332);
            }

            if (reading > ConstantTable.GetDouble(99340))
            {
                reading = ConstantTable.GetDouble(99348);
            }

            try
            {
                double lowerIndex = Math.Floor(tableIndex);
                int lowerValue = IntBuffer[(int)lowerIndex];
                double interpolated = ConstantTable.GetDouble(99356);

                // A whole-number index uses its single entry. Otherwise the next entry is read,
                // and the remainder of the index by a table constant weights the difference
                // between the two entries. The (int) cast truncates that offset toward zero.
                if (Math.Ceiling(tableIndex) != lowerIndex)
                {
                    int upperValue = IntBuffer[(int)lowerIndex + ConstantTable.GetInt32(99364)];
                    int offset = (int)((tableIndex % ConstantTable.GetDouble(99368)) * (upperValue - lowerValue));
                    interpolated = (lowerValue + offset) / ConstantTable.GetDouble(99376) * ConstantTable.GetDouble(99384);
                }
                else
                {
                    interpolated = (IntBuffer[(int)(lowerIndex)] / ConstantTable.GetDouble(99392)) * ConstantTable.GetDouble(99400);
                }

                // Double division does not throw, so a zero denominator here or below yields
                // infinity or NaN rather than reaching the catch block.
                double combined = interpolated + ConstantTable.GetDouble(99408) * reading / (ConstantTable.GetDouble(99416) + reading);

                resistance = ConstantTable.GetDouble(99424) * combined / (ConstantTable.GetDouble(99432) - combined);
            }
            catch (Exception ex)
            {
                // Logs the UTC timestamp and the full exception text, then falls through to return
                // the starting value.
                AppendSessionLog(ErrorFormatter.Concat(DateTime.UtcNow.ToString(), StringTable.GetString(0x416A), ex.ToString()));
            }

            return resistance;
        }

        /// <summary>
        /// Copies the list to an array and builds the same slot layout as the array overload. Both
        /// overloads must change together if the record layout changes.
        /// </summary>
        internal static void WriteLogRecord(List<byte> data, string prefix = "")
        {
            string[] parts = ArrayFactory2.Create(ConstantTable.GetInt32(99440));
            parts[ConstantTable.GetInt32(99444)] = prefix;
            parts[ConstantTable.GetInt32(99448)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99452)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99456)] = StringTable.GetString(0x4199);
            parts[ConstantTable.GetInt32(99460)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99464)] = GetDefaultString();
            // EncodeNibbles gets true only when its ConstantTable entry is non-zero.
            parts[ConstantTable.GetInt32(99468)] = EncodeNibbles(data.ToArray(), ConstantTable.GetInt32(99472) != 0);
            parts[ConstantTable.GetInt32(99476)] = GetDefaultString();

            string record = StringJoiner.Concat(parts);
            AppendSessionLog(record);
        }

        internal static void WriteLogRecord(byte[] data, string prefix = "")
        {
            string[] parts = ArrayFactory2.Create(ConstantTable.GetInt32(99480));
            parts[ConstantTable.GetInt32(99484)] = prefix;
            parts[ConstantTable.GetInt32(99488)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99492)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99496)] = StringTable.GetString(0x4199);
            parts[ConstantTable.GetInt32(99500)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99504)] = GetDefaultString();
            parts[ConstantTable.GetInt32(99508)] = EncodeNibbles(data, ConstantTable.GetInt32(99512) != 0);
            parts[ConstantTable.GetInt32(99516)] = GetDefaultString();

            string record = StringJoiner.Concat(parts);
            AppendSessionLog(record);
        }

        internal static string ShiftUpperCase(string text, bool useAlternateOffset = false)
        {
            StringBuilder result = new StringBuilder();
            // ToUpper follows the current culture's casing rules.
            text = text.ToUpper();
            int offset = useAlternateOffset? ConstantTable.GetInt32(99524): ConstantTable.GetInt32(99520);
            // The start index, the step and the offset all come from ConstantTable. Each visited
            // character of the uppercased text has that offset added to its code.
            for (int index = ConstantTable.GetInt32(99528); index < text.Length; index += ConstantTable.GetInt32(99532))
            {
                StringBuilder appended = result.Append((char)(text[index] + offset));
            }
            return result.ToString();
        }

        internal static TimeSpan GetDeviceTimeout(ProductInfo product)
        {
            // The four-argument TimeSpan constructor takes days, hours, minutes and seconds.
            TimeSpan defaultTimeout = new TimeSpan(ConstantTable.GetInt32(99536), ConstantTable.GetInt32(99540), ConstantTable.GetInt32(99544), ConstantTable.GetInt32(99548));
            TimeSpan extendedTimeout = new TimeSpan(ConstantTable.GetInt32(99552), ConstantTable.GetInt32(99556), ConstantTable.GetInt32(99560), ConstantTable.GetInt32(99564));
            // The extended timeout requires both a device type matching one of two ConstantTable
            // values and the flag. Every other product gets the default.
            if ((int)product.DeviceType == ConstantTable.GetInt32(99568) || (int)product.DeviceType == ConstantTable.GetInt32(99572))
            {
                if (product.ExtraFlags.HasFlag((EXTRA_FLAGS)ConstantTable.GetInt32(99576)))
                    return extendedTimeout;
            }
            return defaultTimeout;
        }

    }
}
