/*
 * Static helpers used by the custom controls. Capability checks compare a DEVICE_TYPE against
 * fixed code lists. Formatting helpers cover spin-editor values, hex dumps, firmware version
 * strings, time spans and HTML-style message markup. The temperature-scale methods chain together:
 * UpdateScale(ProductInfo) calls UpdateScale(ProductSensor), which calls UpdateTemperature, and
 * USBMultiSensor decides how many sensors get converted. The class keeps no state, but the scale
 * methods change the objects passed to them in place.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using DraveFen.CustomControls.Resources;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    internal static class Functions
    {
        /// <summary>
        /// Returns true when every byte is 0x00 or 0xFF, so an empty array also returns true. A
        /// null array throws, because foreach dereferences it.
        /// </summary>
        internal static bool AllBytesDefault(byte[] ByteArray)
        {
            foreach (byte b in ByteArray)
            {
                if (b != 0 && b != 255)
                {
                    return false;
                }
            }
            return true;
        }

        internal static decimal BoundValues(RadSpinEditor Spin, int Value)
        {
            // The int overload converts to decimal without loss and delegates to the decimal
            // version.
            return BoundValues(Spin, Convert.ToDecimal(Value));
        }
        internal static decimal BoundValues(RadSpinEditor Spin, double Value)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values outside the
            // decimal range, before any clamping happens.
            return BoundValues(Spin, Convert.ToDecimal(Value));
        }
        internal static decimal BoundValues(RadSpinEditor Spin, decimal Value)
        {
            // Clamps to the spin editor's range and rounds only values inside it, using banker's
            // rounding to one decimal. With Minimum 0 and Maximum 100: 150 gives 100, -3 gives 0,
            // 12.34 gives 12.3, and 12.25 gives 12.2.
            if (Spin.Minimum > Value)
            {
                return Spin.Minimum;
            }
            else if (Spin.Maximum < Value)
            {
                return Spin.Maximum;
            }
            else
            {
                return Math.Round(Value, 1);
            }
        }
        internal static string BytesToHex(byte[] bytearray, char Separator = ' ')
        {
            if (bytearray == null)
            {
                return string.Empty;
            }
            // Each byte takes two hex digits, plus one separator slot when Separator is not the
            // null character.
            short Multiplier = 2;
            if (Separator != 0)
            {
                Multiplier = 3;
            }
            char[] c = new char[bytearray.Length * Multiplier];
            byte b;
            for (int i = 0; i < bytearray.Length; i++)
            {
                b = ((byte)(bytearray[i] >> 4));
                // Adding 0x37 to a nibble of 10 to 15 gives 'A' to 'F', and adding 0x30 to 0 to 9
                // gives '0' to '9', so the output is uppercase.
                c[i * Multiplier] = (char)(b > 9 ? b + 0x37 : b + 0x30);
                b = ((byte)(bytearray[i] & 0xF));
                c[i * Multiplier + 1] = (char)(b > 9 ? b + 0x37 : b + 0x30);
                if (Separator != 0)
                {
                    c[i * Multiplier + 2] = Separator;
                }
            }
            // The last separator slot is overwritten with a space. For example, {0x1F, 0xA0} with
            // ':' gives "1F:A0 ", and with '\0' gives "1FA0". The Length check keeps an empty
            // array from indexing -1.
            if (Separator != 0 && c.Length > 0)
            {
                c[c.Length - 1] = ' ';
            }
            return new string(c);
        }

        internal static bool CanWraparound(ProductInfo CurrentInfo)
        {
            // The first two tests read DeviceModel while the rest read DeviceType. A
            // hibernate-capable device also returns false, but only when MaxStartsConfig is
            // exactly 1.
            return !(CurrentInfo.DeviceModel == DEVICE_TYPE.LT_TEMP_BLE_50 ||
                CurrentInfo.DeviceModel == DEVICE_TYPE.LT_TEMP_BLE_20 ||
                CurrentInfo.DeviceType == DEVICE_TYPE.LT_CO2 ||
                CurrentInfo.DeviceType == DEVICE_TYPE.LT_HUMIDITY_CO2 ||
                CurrentInfo.DeviceType == DEVICE_TYPE.LT_OCEAN_TEMP_PRESSURE ||
                CurrentInfo.DeviceType == DEVICE_TYPE.LT_OCEAN_TEMP_PRESSURE_L ||
                CurrentInfo.DeviceType == DEVICE_TYPE.LTAV ||
                CurrentInfo.DeviceType == (DEVICE_TYPE)293 || CurrentInfo.DeviceType == (DEVICE_TYPE)294 || CurrentInfo.DeviceType == (DEVICE_TYPE)303 || CurrentInfo.DeviceType == (DEVICE_TYPE)304 ||
                (CurrentInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.CAN_HIBERNATE) && CurrentInfo.MaxStartsConfig == 1)
            );
        }

        internal static bool CanTotalSumDays(DEVICE_TYPE Type)
        {
            // True for exactly two type codes and false for every other value.
            if (Type == (DEVICE_TYPE)291 || Type == (DEVICE_TYPE)292)
            {
                return true;
            }
            return false;
        }

        internal static T DeepClone<T>(T Source)
        {
            // Works only if every object in the graph is marked serializable; otherwise Serialize
            // throws SerializationException.
            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, Source);
                // Serialize leaves the stream at its end, so it must be rewound before Deserialize
                // can read the copy back.
                memoryStream.Position = 0;
                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }

        internal static double GetDouble(string Firmware)
        {
            // Empty and zero spellings return 0 before any parsing. A null string is not caught
            // here and throws at the first Replace.
            if (Firmware == "" || Firmware == "0" || Firmware == "0.0" || Firmware == "0,0")
            {
                return (double)0.0;
            }
            Firmware = Firmware.Replace("A", "10");
            Firmware = Firmware.Replace("B", "11");
            Firmware = Firmware.Replace("C", "12");
            Firmware = Firmware.Replace("D", "13");
            Firmware = Firmware.Replace("E", "14");
            Firmware = Firmware.Replace("F", "15");
            Firmware = Firmware.Replace(",", ".");
            return Convert.ToDouble(Firmware, CultureInfo.InvariantCulture);
        }

        internal static bool IsNumeric(string String)
        {
            if (String == null)
            {
                return false;
            }
            long temp;
            // Accepts only whole numbers in long range, with optional sign and surrounding
            // whitespace under the current culture. So " -12 " is true, while "1.5" and values
            // beyond long range are false.
            if (long.TryParse(String, out temp))
            {
                return true;
            }
            return false;
        }

        internal static bool IsTRIDTRED(DEVICE_TYPE Type)
        {

            // True for exactly these eight type codes.
            if ((Type == (DEVICE_TYPE)291) || (Type == (DEVICE_TYPE)275) || (Type == (DEVICE_TYPE)274) ||
               (Type == (DEVICE_TYPE)301) || (Type == (DEVICE_TYPE)271) || (Type == (DEVICE_TYPE)272) ||
               (Type == (DEVICE_TYPE)292) || (Type == (DEVICE_TYPE)302))
            {
                return true;
            }
            return false;
        }

        internal static bool IsUTRED30(DEVICE_TYPE Type)
        {
            // Two named types plus six numeric codes count as this family; IsUTRED30 has no other
            // callers in this class.
            return (Type == DEVICE_TYPE.UTRED30WIFI || Type == DEVICE_TYPE.UTRED3016R ||
                Type == (DEVICE_TYPE)295 || Type == (DEVICE_TYPE)297 || Type == (DEVICE_TYPE)170 || Type == (DEVICE_TYPE)168 || Type == (DEVICE_TYPE)169 || Type == (DEVICE_TYPE)298);
        }

        internal static string MessageString(string ToFormat, string Size = "10", bool NoReplace = false)
        {
            StringBuilder sb = new StringBuilder();
            // The size tag and HTML wrapper are for Telerik's HTML-like text rendering. The
            // default size is 10.
            sb.Append($"<html><p><size={Size}>");
            sb.Append(ToFormat);
            if (!NoReplace)
            {
                // Both cases of the placeholder are replaced across the whole builder. For
                // example, "Start %s?" becomes "<html><p><size=10>Start " + ProductName + "?</p>".
                // NoReplace leaves placeholders as they are.
                sb.Replace("%S", Resources.Resources.ProductName);
                sb.Replace("%s", Resources.Resources.ProductName);
            }
            sb.Append("</p>");
            return sb.ToString();
        }
        internal static string TimeSpanShort(TimeSpan TSValue, bool ShowNone = false)
        {
            // A zero span returns the NoTime text only when ShowNone is set. Otherwise it falls
            // through, and since TotalDays is 0 neither day branch fires, so the result is "".
            if (TSValue == TimeSpan.FromSeconds(0))
            {
                if (ShowNone) { return Resources.Resources.NoTimeLT; }
            }

            string Time = "";
            // The largest unit that divides the span exactly is chosen. For example, 2 days gives
            // "2 days"; 90 minutes fails the day and hour tests but passes the minute test, giving
            // "90 minutes"; 1.5 seconds gives "1.5 seconds".
            if (TSValue.TotalMinutes % 1440 == 0)
            {
                // The non-breaking space keeps the number and its unit together when the label
                // wraps. Values of 1 use the singular resource.
                if (TSValue.TotalDays == 1) { Time = " 1" + "\u00A0" + Resources.Resources.TimeSpanDayLT; }
                if (TSValue.TotalDays > 1) { Time = " " + TSValue.TotalDays + "\u00A0" + Resources.Resources.TimeSpanDaysLT; }
            }
            else if (TSValue.TotalSeconds % 3600 == 0)
            {
                if (TSValue.TotalHours == 1) { Time = " 1" + "\u00A0" + Resources.Resources.TimeSpanHourLT; }
                if (TSValue.TotalHours > 1) { Time = " " + TSValue.TotalHours + "\u00A0" + Resources.Resources.TimeSpanHoursLT; }
            }
            else if (TSValue.TotalSeconds % 60 == 0)
            {
                if (TSValue.TotalMinutes == 1) { Time = " 1" + "\u00A0" + Resources.Resources.TimeSpanMinuteLT; }
                if (TSValue.TotalMinutes > 1) { Time = " " + TSValue.TotalMinutes + "\u00A0" + Resources.Resources.TimeSpanMinutesLT; }
            }
            else
            {
                if (TSValue.TotalSeconds == 1) { Time = " 1" + "\u00A0" + Resources.Resources.TimeSpanSecondLT; }
                if (TSValue.TotalSeconds > 1) { Time = " " + TSValue.TotalSeconds + "\u00A0" + Resources.Resources.TimeSpanSecondsLT; }
            }
            // Each branch adds a leading space, which is trimmed here. Negative spans match no "==
            // 1" or "> 1" test and return "".
            return Time.TrimStart();
        }

        internal static void UpdateScale(ProductSensor Sensor, SENSOR_SCALE ValueScale)
        {
            // Each conversion reads MeasurementUnits as the source scale, so all six limits must
            // be converted before the units are changed on the last line. Changing the units first
            // would turn each call into rounding only.
            Sensor.LowerAlert = UpdateTemperature(Sensor.LowerAlert, Sensor.MeasurementUnits, ValueScale);
            Sensor.LowerLimit = UpdateTemperature(Sensor.LowerLimit, Sensor.MeasurementUnits, ValueScale);
            Sensor.LowerRated = UpdateTemperature(Sensor.LowerRated, Sensor.MeasurementUnits, ValueScale);
            Sensor.UpperAlert = UpdateTemperature(Sensor.UpperAlert, Sensor.MeasurementUnits, ValueScale);
            Sensor.UpperLimit = UpdateTemperature(Sensor.UpperLimit, Sensor.MeasurementUnits, ValueScale);
            Sensor.UpperRated = UpdateTemperature(Sensor.UpperRated, Sensor.MeasurementUnits, ValueScale);
            Sensor.MeasurementUnits = ValueScale;
        }
        internal static void UpdateScale(ProductInfo Info, SENSOR_SCALE ValueScale)
        {
            for (int i = 0; i < Info.AlertThreshold.Length; i++)
            {
                // Device-level thresholds use the first sensor's units as their source. This loop
                // must therefore run before UpdateScale changes Sensors[0], and Sensors needs at
                // least one entry.
                Info.AlertThreshold[i] = UpdateTemperature(Info.AlertThreshold[i], Info.Sensors[0].MeasurementUnits, ValueScale);
            }
            // For multi-sensor types, every sensor's own thresholds are converted, but the limits
            // of only the first two sensors are updated, so at least two entries are needed.
            if (USBMultiSensor(Info.DeviceType) && Info.Sensors.Count > 0)
            {
                foreach (ProductSensor Sensor in Info.Sensors)
                {
                    for (int i = 0; i < Sensor.AlertThreshold.Length; i++)
                    {
                        Sensor.AlertThreshold[i] = UpdateTemperature(Sensor.AlertThreshold[i], Sensor.MeasurementUnits, ValueScale);
                    }
                }
                UpdateScale(Info.Sensors[0], ValueScale);
                UpdateScale(Info.Sensors[1], ValueScale);
            }
            else
            {
                UpdateScale(Info.Sensors[0], ValueScale);
            }
        }

        internal static double UpdateTemperature(double Value, SENSOR_SCALE From, SENSOR_SCALE To)
        {

            // Converts between Celsius, Fahrenheit and Kelvin and rounds to one decimal. For
            // example, 25 °C gives 77.0 °F and 100 °F gives 37.8 °C. Converting to the same scale,
            // or from an unlisted scale, only rounds the value.
            if (From == SENSOR_SCALE.CELSIUS)
            {
                if (To == SENSOR_SCALE.FAHRENHEIT)
                {
                    return Math.Round((Value * 1.8) + 32, 1);
                }
                else if (To == SENSOR_SCALE.KELVIN)
                {
                    return Math.Round(Value + 273.15, 1);
                }
                else
                {
                    return Math.Round(Value, 1);
                }
            }
            else if (From == SENSOR_SCALE.FAHRENHEIT)
            {
                if (To == SENSOR_SCALE.CELSIUS)
                {
                    return Math.Round((Value - 32) / 1.8, 1);
                }
                else if (To == SENSOR_SCALE.KELVIN)
                {
                    return Math.Round(((Value - 32) / 1.8) + 273.15, 1);
                }
                else
                {
                    return Math.Round(Value, 1);
                }
            }
            else if (From == SENSOR_SCALE.KELVIN)
            {
                if (To == SENSOR_SCALE.CELSIUS)
                {
                    return Math.Round(Value - 273.15, 1);
                }
                else if (To == SENSOR_SCALE.FAHRENHEIT)
                {
                    return Math.Round(((Value - 273.15) * 1.8) + 32, 1);
                }
                else
                {
                    return Math.Round(Value, 1);
                }
            }
            return Math.Round(Value, 1);
        }

        internal static bool USBMultiAlarm(DEVICE_TYPE Type)
        {

            // Membership list of types that support more than one alarm. It mixes named types with
            // numeric codes.
            return (Type == DEVICE_TYPE.UTRED16 || Type == (DEVICE_TYPE)293 || Type == (DEVICE_TYPE)294 || Type == DEVICE_TYPE.UTRIX16 ||
                Type == DEVICE_TYPE.LT_OCEAN_TEMP_PRESSURE || Type == DEVICE_TYPE.LTAV || Type == DEVICE_TYPE.UTRED3016R || Type == DEVICE_TYPE.UTRID16 || Type == DEVICE_TYPE.UHADO16 || Type == DEVICE_TYPE.UHAXO16 ||
                Type == (DEVICE_TYPE)295 || Type == (DEVICE_TYPE)296 || Type == DEVICE_TYPE.UTRED30WIFI || Type == (DEVICE_TYPE)297 || Type == (DEVICE_TYPE)170 || Type == (DEVICE_TYPE)298 ||
                Type == (DEVICE_TYPE)168 || Type == (DEVICE_TYPE)169 || Type == (DEVICE_TYPE)299 || Type == (DEVICE_TYPE)300 || Type == (DEVICE_TYPE)302 || Type == (DEVICE_TYPE)301 || Type == (DEVICE_TYPE)303 || Type == (DEVICE_TYPE)304 || Type == (DEVICE_TYPE)305 || Type == (DEVICE_TYPE)306);
        }

        internal static bool USBWithDisplay(DEVICE_TYPE Type)
        {

            // Membership list of types with a display; USBSupportsPaused builds on it.
            return (Type == DEVICE_TYPE.UTRED16 || Type == (DEVICE_TYPE)293 || Type == (DEVICE_TYPE)294 ||
                Type == DEVICE_TYPE.UTRED30WIFI || Type == DEVICE_TYPE.UTRED3016R || Type == DEVICE_TYPE.UTRID16 || Type == DEVICE_TYPE.UHADO16 ||
                Type == (DEVICE_TYPE)295 || Type == (DEVICE_TYPE)296 || Type == (DEVICE_TYPE)297 || Type == (DEVICE_TYPE)170 || Type == (DEVICE_TYPE)298 || Type == (DEVICE_TYPE)168 || Type == (DEVICE_TYPE)169 || Type == (DEVICE_TYPE)299 || Type == (DEVICE_TYPE)300 || Type == (DEVICE_TYPE)302 || Type == (DEVICE_TYPE)301 || Type == (DEVICE_TYPE)305 || Type == (DEVICE_TYPE)306);
        }

        internal static bool USBSupportsPaused(DEVICE_TYPE Type)
        {
            // These are the display types, minus the two codes 305 and 306, which are also in
            // USBWithHumidity.
            return (USBWithDisplay(Type) && Type != (DEVICE_TYPE)305 && Type != (DEVICE_TYPE)306);
        }

        internal static bool USBMultiSensor(DEVICE_TYPE Type)
        {
            // UpdateScale(ProductInfo) uses this check to decide whether to convert the per-sensor
            // thresholds and the second sensor.
            return Type == (DEVICE_TYPE)170 || Type == (DEVICE_TYPE)298 || Type == (DEVICE_TYPE)168 || Type == (DEVICE_TYPE)169;
        }

        internal static bool USBWithHumidity(DEVICE_TYPE Type)
        {
            // Two named types plus codes 305 and 306.
            return (Type == DEVICE_TYPE.UHADO16 || Type == DEVICE_TYPE.UHAXO16 || Type == (DEVICE_TYPE)305 || Type == (DEVICE_TYPE)306);
        }

        internal static bool WifiProduct(DEVICE_TYPE Type)
        {
            // One named type plus three codes. Code 170 and code 298 also appear in
            // USBMultiSensor.
            return Type == DEVICE_TYPE.UTRED30WIFI || Type == (DEVICE_TYPE)297 || Type == (DEVICE_TYPE)170 || Type == (DEVICE_TYPE)298;

        }

    }
}
