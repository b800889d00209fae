/*
 * Builds the data table behind a per-day temperature report. Each day in IsoTagDaySummary.DayStats
 * becomes one row with its max and min temperatures clamped to display limits, event and alarm
 * icons, and high and low alarm durations, and a summary row comes last. The limits come from the
 * temperature sensor's limits plus preference offsets, converted to Fahrenheit when Celsius is
 * off. A mini-graph resource is drawn on, shrunk into one bitmap that rows share, and the source
 * image is disposed at the end.
 */
using System;
using DraveFen.SDK.DraveFenIO;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using DraveFen.DorveLia.Properties;
using System.Xml.Xsl;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using Microsoft.VisualBasic;
namespace DraveFen.DorveLia;

public partial class Document : DocumentBase
{
    internal DataTable GetIsoTable()
    {
        DataTable dataTable = new DataTable();
        // Upper display limit is the sensor's upper limit plus the TEMPERATURE_HIGH offset. The
        // lower limit below subtracts TEMPERATURE_LOW in the same way.
        double num = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].UpperLimit + (int)Document.PREFERENCE.TEMPERATURE_HIGH;
        double num2 = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].LowerLimit - (int)Document.PREFERENCE.TEMPERATURE_LOW;
        if (!Settings.Default.UseCelsius)
        {
            // The sensor limit is converted before the offset is added, so the offset is in
            // Fahrenheit units. For example, a 70 °C limit becomes 158 °F, and then the offset is
            // added.
            num = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].UpperLimit * 1.8 + 32.0 + (int)Document.PREFERENCE.TEMPERATURE_HIGH;
            num2 = ProductInfo.Sensors[(int)LoggedSensors.TEMPERATURE].LowerLimit * 1.8 + 32.0 - (int)Document.PREFERENCE.TEMPERATURE_LOW;
        }
        // Starts at the COL_TIMEST index and grows by 4 per day. A copy is passed by ref on each
        // pass, so any change ExportStrings makes to the index doesn't shift the next day's value.
        int num3 = (int)ReportPrinter.COLUMN_TYPE.COL_TIMEST;
        dataTable.Columns.Add("TIME", typeof(string));
        dataTable.Columns.Add("MAX_TEMP", typeof(double));
        dataTable.Columns.Add("MIN_TEMP", typeof(double));
        dataTable.Columns.Add("EVENTS", typeof(Image));
        dataTable.Columns.Add("HIGH_ALARM", typeof(string));
        dataTable.Columns.Add("LOW_ALARM", typeof(string));
        dataTable.Columns.Add("LIGHT_ALARM", typeof(Image));
        dataTable.Columns.Add("MOVEMENT_ALARM", typeof(Image));
        dataTable.Columns.Add("CURVE", typeof(string));
        Image image = Properties.Resources.MiniGraph;
        try
        {
            // The curve is drawn into the full-size resource first, then shrunk to 43×20 for the
            // table cells.
            MakeHourlyTemperatureGraphBitmap(image, Color.FromArgb(Settings.Default.ChartOptions.CurveColor));
            Bitmap originalImage = ResizeImage((Bitmap)image, new Size(43, 20));
            using (List<TicDayStats>.Enumerator enumerator = IsoTagDaySummary.DayStats.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TicDayStats current = enumerator.Current;
                    DataRow dataRow = dataTable.NewRow();
                    int num4 = num3;
                    dataRow["TIME"] = ExportStrings(ref num4);
                    dataRow["MAX_TEMP"] = Math.Round(current.DayMaxTemperature, 1);
                    dataRow["MIN_TEMP"] = Math.Round(current.DayMinTemperature, 1);
                    // The comparison uses the unrounded value. For example, with a limit of 75, a
                    // max of 80.04 shows as 75 and sets ABOVELIMIT on the day's attributes.
                    if (current.DayMaxTemperature > num)
                    {
                        dataRow["MAX_TEMP"] = num;
                        current.Attributes |= READING_ATTRIBUTES.ABOVELIMIT;
                    }
                    if (current.DayMinTemperature < num2)
                    {
                        dataRow["MIN_TEMP"] = num2;
                        current.Attributes |= READING_ATTRIBUTES.BELOWLIMIT;
                    }
                    if (current.Attributes.HasFlag(READING_ATTRIBUTES.RESERVED_NOT_READING))
                    {
                        // Every flagged row holds the same resized bitmap object.
                        dataRow["EVENTS"] = originalImage;
                    }
                    else
                    {
                        dataRow["EVENTS"] = DBNull.Value;
                    }
                    // No samples leaves the cell blank. Otherwise the duration is loginterval
                    // times the count, so 10 × 6 passes 60 to ConvertVBX.
                    if (Conversions.ToInteger(current.AlarmStats.HighTempStats.SampleCount) == 0)
                    {
                        dataRow["HIGH_ALARM"] = "";
                    }
                    else
                    {
                        dataRow["HIGH_ALARM"] = ConvertVBX(System.Convert.ToDouble(loginterval * Conversions.ToInteger(current.AlarmStats.HighTempStats.SampleCount)), true);
                    }
                    if (Conversions.ToInteger(current.AlarmStats.LowTempStats.SampleCount) == 0)
                    {
                        dataRow["LOW_ALARM"] = "";
                    }
                    else
                    {
                        dataRow["LOW_ALARM"] = ConvertVBX(System.Convert.ToDouble(loginterval * Conversions.ToInteger(current.AlarmStats.LowTempStats.SampleCount)), true);
                    }
                    // The light and movement cells stay unset when their flags are absent.
                    if (current.Attributes.HasFlag(READING_ATTRIBUTES.LIGHT_ON))
                    {
                        dataRow["LIGHT_ALARM"] = Properties.Resources.LightAlarm;
                    }
                    if (current.Attributes.HasFlag(READING_ATTRIBUTES.SENSOR_GLITCH))
                    {
                        dataRow["MOVEMENT_ALARM"] = Properties.Resources.MovementAlarm;
                    }
                    dataRow["CURVE"] = string.Empty;
                    dataTable.Rows.Add(dataRow);
                    num3 += 4;
                }
            }
        }
        finally
        {
            // Runs even if drawing or row building throws, so the source image is always released.
            if (image != null)
            {
                image.Dispose();
            }
        }
        DataRow dataRow2 = dataTable.NewRow();
        dataRow2["TIME"] = InternalConstants.ResM.GetString("Summary");
        // Rounds Reports up to the next multiple of loginterval. For example, 95 with an interval
        // of 10 gives 95 − 5 + 10 = 100, and an exact 90 also gives 100.
        int num5 = (int)(IsoTagDaySummary.Reports - IsoTagDaySummary.Reports % loginterval + loginterval);
        dataRow2["CURVE"] = ConvertVBX(System.Convert.ToDouble(num5), true);
        dataTable.Rows.Add(dataRow2);
        return dataTable;
    }
}
