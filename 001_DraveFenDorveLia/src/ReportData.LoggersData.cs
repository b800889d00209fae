/*
 * Builds a report table with one row per logger that has at least one reading, pairing localized
 * labels with tab-prefixed values across twelve label/value column pairs. GetLoggersData walks the
 * multiloggers table, finds each logger's readings table in MainForm.MultiReadings, and derives
 * the first and last reading times, the duration, the alarm ranges and the resolution text. Before
 * reading capabilities, it writes each logger's device type and model into shared DraveFenInfo
 * state, which the loop overwrites for every logger. Loggers without readings add no row.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;
using DraveFen.SDK.DraveFenIO;
using System.Text;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
	public partial class ReportData
	{

		[DataObjectMethod(DataObjectMethodType.Select)]
		public DataTable GetLoggersData()
		{
			// Spaces inside the date and time formats become non-breaking spaces, so each part
			// stays unbroken when wrapped, while the one normal space between date and time can
			// still break.
			string format = InternalConstants.ChartOptions.DateFormat.Replace(" ", "\u00A0") + " " + InternalConstants.ChartOptions.TimeFormat.Replace(" ", "\u00A0");

			DataTable result = new DataTable();
			result.TableName = "LoggersData";

			// Rows are filled by position below, with labels at even indexes and values at odd
			// ones, so adding or reordering columns shifts every assignment.
			result.Columns.Add("Label1", typeof(string));
			result.Columns.Add("Value1", typeof(string));
			result.Columns.Add("Label2", typeof(string));
			result.Columns.Add("Value2", typeof(string));
			result.Columns.Add("Label3", typeof(string));
			result.Columns.Add("Value3", typeof(string));
			result.Columns.Add("Label4", typeof(string));
			result.Columns.Add("Value4", typeof(string));
			result.Columns.Add("Label5", typeof(string));
			result.Columns.Add("Value5", typeof(string));
			result.Columns.Add("Label6", typeof(string));
			result.Columns.Add("Value6", typeof(string));
			result.Columns.Add("Label7", typeof(string));
			result.Columns.Add("Value7", typeof(string));
			result.Columns.Add("Label8", typeof(string));
			result.Columns.Add("Value8", typeof(string));
			result.Columns.Add("Label9", typeof(string));
			result.Columns.Add("Value9", typeof(string));
			result.Columns.Add("Label10", typeof(string));
			result.Columns.Add("Value10", typeof(string));
			result.Columns.Add("Label11", typeof(string));
			result.Columns.Add("Value11", typeof(string));
			result.Columns.Add("Label12", typeof(string));
			result.Columns.Add("Value12", typeof(string));

			for (int i = 0; i < multiloggers.Rows.Count; i++)
			{
				DataRow multilogger = multiloggers.Rows[i];

				// These set shared state for the current logger. IsHumidityLogger below reads
				// DraveFenInfo.Capabilities, so these assignments must come first in each
				// iteration.
				DraveFenInfo.DeviceType = (DEVICE_TYPE)(int)multilogger[(int)LoggerColumn.Product];
				DraveFenInfo.DeviceModel = (DEVICE_TYPE)(int)multilogger[(int)LoggerColumn.HardwareProduct];

				// The logger row holds the index of its readings table in MultiReadings, not the
				// table itself.
				DataTable readings = MainForm.MultiReadings.Tables[(int)multilogger[(int)LoggerColumn.ReadingsTable]];
				if (readings.Rows.Count > 0)
				{
					// The first and last rows give the span, so the readings are taken to be in
					// time order.
					DateTime dtFrom = (DateTime)readings.Rows[0][(int)ReadingColumn.Time];
					DateTime dtTo = (DateTime)readings.Rows[readings.Rows.Count - 1][(int)ReadingColumn.Time];
					// One log interval is added so the last reading's interval counts: readings at
					// 10:00 and 10:50 with a 600-second interval give one hour.
					string duration = Parsing.FormatTimeSpan(dtTo - dtFrom + TimeSpan.FromSeconds((int)multilogger[(int)LoggerColumn.LogInterval]), false);

					DataRow row = result.NewRow();
					string resolution = "-";

					// With a lower alarm of 2 and an upper alarm of 8, this gives "2.0", the
					// localized "To", "8.0" and then the document scale symbol.
					string alarms = ((double)multilogger[(int)LoggerColumn.LowerAlarm]).ToString("0.0") + " " + InternalConstants.ResM.GetString("To") + " " + ((double)multilogger[(int)LoggerColumn.UpperAlarm]).ToString("0.0") + GetScaleSymbol(DocumentScale);
					// The humidity range is appended only when the upper humidity alarm is greater
					// than NoValue.
					if ((double)multilogger[(int)LoggerColumn.HumidityUpperAlarm] > NoValue)
					{
						alarms = alarms + ", " + ((double)multilogger[(int)LoggerColumn.HumidityLowerAlarm]).ToString("0.0") + " " + InternalConstants.ResM.GetString("To") + " " + ((double)multilogger[(int)LoggerColumn.HumidityUpperAlarm]).ToString("0.0") + GetScaleSymbol(SENSOR_SCALE.HUMIDITY);
					}

					// Resolution stays "-" when the temperature resolution equals NoValue, so a
					// humidity-only resolution reads as "-, " followed by the humidity value.
					if ((double)multilogger[(int)LoggerColumn.TemperatureResolution] != NoValue)
					{
						resolution = ((double)multilogger[(int)LoggerColumn.TemperatureResolution]).ToString("0.0") + GetScaleSymbol(DocumentScale);
					}
					if (IsHumidityLogger(DraveFenInfo.Capabilities))
					{
						if ((double)multilogger[(int)LoggerColumn.HumidityResolution] != NoValue)
						{
							resolution = resolution + ", " + ((double)multilogger[(int)LoggerColumn.HumidityResolution]).ToString("0.0") + GetScaleSymbol(SENSOR_SCALE.HUMIDITY);
						}
					}

					// Each value is prefixed with tab so it sits apart from its label in the
					// report.
					row[0] = InternalConstants.ResM.GetString("ReportLoggerType");
					row[1] = tab + (multilogger[(int)LoggerColumn.LoggerType]?.ToString() ?? string.Empty);
					row[2] = InternalConstants.ResM.GetString("ReportSerialNumber");
					row[3] = tab + (multilogger[(int)LoggerColumn.SerialNumber]?.ToString() ?? string.Empty);
					row[4] = InternalConstants.ResM.GetString("ReportUserId");
					row[5] = tab + (multilogger[(int)LoggerColumn.UserId]?.ToString() ?? string.Empty);
					row[6] = InternalConstants.ResM.GetString("ReportTripNumber");
					row[7] = tab + Convert.ToString(multilogger[(int)LoggerColumn.TripNumber]);
					row[8] = InternalConstants.ResM.GetString("ReportFirstReading");
					row[9] = tab + dtFrom.ToString(format);
					row[10] = InternalConstants.ResM.GetString("ReportLastReading");
					row[11] = tab + dtTo.ToString(format);
					row[12] = InternalConstants.ResM.GetString("ReportDuration");
					row[13] = tab + duration;
					row[14] = InternalConstants.ResM.GetString("ReportReadings");
					row[15] = tab + Convert.ToString(multilogger[(int)LoggerColumn.NumReadings]);
					row[16] = InternalConstants.ResM.GetString("ReportAlarms") + ":";
					row[17] = tab + alarms;
					row[18] = InternalConstants.ResM.GetString("ReportResolution");
					row[19] = tab + resolution;
					// The channel name replaces the literal "{0}" through string replacement, so
					// the resource text is not run through composite formatting.
					row[20] = InternalConstants.ResM.GetString("ReportChannel").Replace("{0}", Convert.ToString(multilogger[(int)LoggerColumn.ChannelName]));
					row[21] = tab + Convert.ToString(multilogger[(int)LoggerColumn.ChannelValue]);
					row[22] = InternalConstants.ResM.GetString("ReportNotes");
					row[23] = tab + Convert.ToString(multilogger[(int)LoggerColumn.Notes]);
					result.Rows.Add(row);
				}
			}


			return result;
		}
	}
}
