/*
 * Builds a two-column table of text rows describing a trip, using the statistics of the first
 * sensor. Rows 0 to 3 give the start time, end time, elapsed duration and reading count of the
 * block whose type equals StatsType. Rows 4 to 7 give the same four values for the battery-level
 * block. Times are looked up by index in DraveFenInfo.Readings and printed with the configured
 * date and time patterns, joined by a separator. With no statistics at all, the table comes back
 * with its columns but no rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
		[DataObjectMethod(DataObjectMethodType.Select)]
		public DataTable TripData()
		{
			Statistics stats = null;
			Statistics alarms = null;

			var flag = false;

			var chartOptions = InternalConstants.Settings.ChartOptions;
			var separator = Singletons.StringTable.GetString(17924);
			var replacement = Singletons.StringTable.GetString(43354);
			// Any separator already inside the date or time pattern is swapped for the
			// replacement, so the separator appears only once, between the date and the time.
			var format = string.Concat(
				chartOptions.DateFormat.Replace(separator, replacement),
				separator,
				chartOptions.TimeFormat.Replace(separator, replacement));

			var dataTable = new DataTable();

			dataTable.TableName = Singletons.StringTable.GetString(48542);
			dataTable.Columns.Add(Singletons.StringTable.GetString(53961), typeof(string));
			dataTable.Columns.Add(Singletons.StringTable.GetString(169494), typeof(string));

			//
			// Get statistics, if any
			//
			var statistics = DraveFenInfo.Sensors[0].Statistics;

			// If several blocks share a type, the later one wins, because each match overwrites
			// the earlier one.
			for (var i = 0; i < statistics.Count; i++)
			{
				if (statistics[i].Type == StatsType)
				{
					stats = statistics[i];
					flag = true;
				}

				if (statistics[i].Type == STATISTICS_TYPE.BATTERY_LEVEL)
				{
					alarms = statistics[i];
				}
			}

			// With no block of type StatsType, the first block is used in its place, and the
			// reported error carries the number of blocks. With zero blocks, stats stays null.
			if (!flag)
			{
				if (statistics.Count > 0)
				{
					stats = statistics[0];
				}

				var text = Singletons.StringTable.GetString(168974);
				var count = statistics.Count;

				Singletons.ErrorReporter.ReportError(string.Format(text, count.ToString()));
			}

			if (stats == null)
			{
				return dataTable;
			}

			var num = 8;

			// Without a battery-level block, rows 4 to 7 repeat the values of rows 0 to 3.
			if (alarms == null)
			{
				alarms = stats;
			}

			// Each pass adds exactly one row, and the index decides its label and value, so the
			// eight rows always come in the same order.
			for (var i = 0; i < num; i++)
			{
				var dataRow = dataTable.NewRow();

				if (i == 0)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168555)));

					var dateTime = ReportDataReadingTimeFormatter.GetReadingDateTime(this, DraveFenInfo.Readings[stats.StartIndex].TimeStamp);
					dataRow[1] = dateTime.ToString(format);
				}

				if (i == 1)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168590)));

					var dateTime = ReportDataReadingTimeFormatter.GetReadingDateTime(this, DraveFenInfo.Readings[stats.EndIndex].TimeStamp);
					dataRow[1] = dateTime.ToString(format);
				}

				if (i == 2)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168625)));
					// ElapsedTime is read as seconds, so 3600 becomes a one-hour span before it is
					// formatted.
					dataRow[1] = TimeSpan.FromSeconds(stats.ElapsedTime).ToDurationI(true);
				}

				if (i == 3)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(168660)));

					// Both indices are inclusive, so StartIndex 10 and EndIndex 14 give a count of
					// 5 readings.
					var candidate = stats.EndIndex - stats.StartIndex + 1;

					dataRow[1] = candidate.ToString();
				}

				if (i == 4)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(169272)));

					var dateTime = ReportDataReadingTimeFormatter.GetReadingDateTime(this, DraveFenInfo.Readings[alarms.StartIndex].TimeStamp);
					dataRow[1] = dateTime.ToString(format);
				}

				if (i == 5)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(169519)));

					var dateTime = ReportDataReadingTimeFormatter.GetReadingDateTime(this, DraveFenInfo.Readings[alarms.EndIndex].TimeStamp);
					dataRow[1] = dateTime.ToString(format);
				}

				if (i == 6)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(169554)));
					dataRow[1] = TimeSpan.FromSeconds(alarms.ElapsedTime).ToDurationI(true);
				}

				if (i == 7)
				{
					dataRow[0] = string.Format(tab, InternalConstants.ResM.GetString(Singletons.StringTable.GetString(169589)));

					var candidate = alarms.EndIndex - alarms.StartIndex + 1;

					dataRow[1] = candidate.ToString();
				}

				dataTable.Rows.Add(dataRow);
			}

			return dataTable;
		}
    }
}
