/*
 * Builds the "Events" DataTable used as a report data source: it scans a range of readings picked
 * from the first sensor's statistics, turns flagged readings into EventsItem entries with
 * localized text, adds one entry per digital signature, sorts everything by time and lays it out
 * as rows. Consecutive readings with the same limit or invalid flag are collapsed, so only the
 * first reading of a run adds that text. At 1000 or more events the rows are split into two
 * side-by-side columns. The method also sets NoEvents, and it relies on DraveFenInfo, StatsType,
 * sensorIndex, showvalid, Signatures and FormatReadingTime from the rest of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using DraveFen.SDK.DraveFenIO;
using DraveFen.DorveLia;
using Telerik.Reporting.XmlSerialization;
using Telerik.Reporting;
using System.Linq;
using System.ComponentModel;


namespace DraveFen.DorveLia
{
	[DataObject(true)]
	public partial class ReportData
	{
		// Methods
		[DataObjectMethod(DataObjectMethodType.Select, false)]
		public DataTable EventsData()
		{
			// If no statistic matches, readings 0 to 19 are used, since 0x14 is 20 and the end is
			// exclusive.
			int hour = 0;
			int endhour = 0x14;
			foreach (Statistics stat in DraveFenInfo.Sensors[0].Statistics)
			{
				// EndIndex is inclusive, so one is added to it. Each match overwrites the range,
				// so the last StatsType or SAMPLE_RATE statistic in the list decides it.
				if (stat.Type == StatsType)
				{
					hour = stat.StartIndex;
					endhour = (stat.EndIndex + 1);
				}
				if (stat.Type == DraveFen.SDK.DraveFenIO.STATISTICS_TYPE.SAMPLE_RATE)
				{
					hour = stat.StartIndex;
					endhour = (stat.EndIndex + 1);
				}
			}
			// These flags suppress repeats. Each goes false once its text is added and turns true
			// again at the first scanned reading without that flag. Example: if readings 5 to 7
			// are ABOVELIMIT and 8 is not, only reading 5 gets the ResM_min text, and 6 and 7 add
			// no item unless another flag matches.
			bool showInvalid = true;
			bool showOverRange = true;
			bool showUnderRange = true;
			List<EventsItem> events = new List<EventsItem>();
			for (int i = hour; i < endhour; i++)
			{
				bool controlChar = false;
				// Triggers, the marker and below-limit are read from attribute index 0, while
				// invalid, above-limit and probe-changed are read from sensorIndex.
				if (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.LOWTRIGGER)
					|| DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.HIGHTRIGGER)
					|| (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.BELOWLIMIT) && showUnderRange)
					|| DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED)
					|| (DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.INVALID) && showInvalid)
					|| (DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.ABOVELIMIT) && showOverRange)
					|| DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_PROBE_CHANGED))
				{
					// When showvalid is true, readings flagged NOTVALIDATED at sensorIndex are
					// dropped, and the suppression flags are not reset for them either.
					if (!DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.NOTVALIDATED) || !showvalid)
					{
						EventsItem item = new EventsItem();
						item.SetDataTime(DraveFenInfo.Readings[i].TimeStamp);
						// Text pieces are joined with no separator. A single space is put in front
						// of the first piece only when it is not the low-trigger text, because
						// controlChar is still false at that point.
						if (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.LOWTRIGGER))
						{
							item.SetStartProgram(InternalConstants.ResM.GetString("ResM_start_sensor_0"));
							controlChar = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.HIGHTRIGGER))
						{
							item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", InternalConstants.ResM.GetString("ResM_start_sensor_1")));
							controlChar = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_MARKED))
						{
							item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", InternalConstants.ResM.GetString("ResM_button")));
							controlChar = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.EVENT_PROBE_CHANGED))
						{
							item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", InternalConstants.ResM.GetString("ResM_max")));
							controlChar = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.BELOWLIMIT))
						{
							if (showUnderRange)
							{
								item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", InternalConstants.ResM.GetString("ResM_description")));
								controlChar = true;
								showUnderRange = false;
							}
						}
						else
						{
							showUnderRange = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.INVALID))
						{
							if (showInvalid)
							{
								// The invalid text is ResM_description with a "*" in front, which
								// is the same key used for below-limit.
								item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", "*", InternalConstants.ResM.GetString("ResM_description")));
								showInvalid = false;
								controlChar = true;
							}
						}
						else
						{
							showInvalid = true;
						}
						if (DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.ABOVELIMIT))
						{
							if (showOverRange)
							{
								item.SetStartProgram(string.Concat(item.GetStartProgram(), controlChar ? "" : " ", InternalConstants.ResM.GetString("ResM_min")));
								showOverRange = false;
								controlChar = true;
							}
						}
						else
						{
							showOverRange = true;
						}
						string sProgram = item.GetStartProgram();
						char[] paramArray = new char[] { '\0' };
						sProgram.TrimEnd(paramArray);
						events.Add(item);
					}
				}
				else
				{
					// For readings that add no item, a flag's suppression is reset once that flag
					// is absent, so a later run can be reported again.
					if (!DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.INVALID))
					{
						showInvalid = true;
					}
					if (!DraveFenInfo.Readings[i].ReadingAttributes[sensorIndex].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.ABOVELIMIT))
					{
						showOverRange = true;
					}
					if (!DraveFenInfo.Readings[i].ReadingAttributes[0].HasFlag(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.BELOWLIMIT))
					{
						showUnderRange = true;
					}
				}
			}
			// Each signature becomes its own entry, built from localized pieces plus the user name
			// and description.
			if (Signatures.Count > 0)
			{
				foreach (DigitalSignature signature in Signatures)
				{
					EventsItem signatureEvent =  new EventsItem();
					signatureEvent.SetDataTime(signature.TimeStamp);
					signatureEvent.SetStartProgram(string.Concat(new string[]
					{
						InternalConstants.ResM.GetString("ResM_sign_by"),
						".",
						InternalConstants.ResM.GetString("ResM_at"),
						"  ",
						InternalConstants.ResM.GetString("ResM_comments"),
						"/",
						InternalConstants.ResM.GetString("ResM_programWord"),
						" ",
						signature.UserName,
						"=",
						InternalConstants.ResM.GetString("ResM_equals"),
						" ",
						signature.Description,
						" "
					}));
					// Signed entries are marked so their time is formatted directly instead of
					// through FormatReadingTime.
					signatureEvent.SetEventSigned(true);
					events.Add(signatureEvent);
				}
			}
			// List.Sort is not stable, so entries with equal times can come out in any order.
			events.Sort((EventsItem x, EventsItem y) => System.DateTime.Compare(x.GetTimeEvent(), y.GetTimeEvent()));
			DataTable dataTable = new DataTable();
			dataTable.TableName = "Events";
			dataTable.Columns.Add("Date",typeof(string));
			dataTable.Columns.Add("Time",typeof(string));
			dataTable.Columns.Add("Event",typeof(string));
			dataTable.Columns.Add("Notes",typeof(string));
			// Double spaces inside each format are reduced to one, and two spaces separate the
			// date and the time.
			string chartFormat = InternalConstants.ChartOptions.DateFormat.Replace("  ", " ") + "  " + InternalConstants.ChartOptions.TimeFormat.Replace("  ", " ");
			// With fewer than 1000 events, each event gets its own row in columns 0 and 1, and
			// columns 2 and 3 stay blank.
			if (events.Count < 1000)
			{
				for (int k = 0; k < events.Count; k++)
				{
					var newRow = dataTable.NewRow();
					if (events[k].GetEventSigned())
					{
						newRow[0] = events[k].GetTimeEvent().ToString(chartFormat);
					}
					else
					{
						newRow[0] = FormatReadingTime(events[k].GetTimeEvent()).ToString(chartFormat);
					}
					newRow[1] = events[k].GetStartProgram();
					newRow[2] = "";
					newRow[3] = "";
					dataTable.Rows.Add(newRow);
				}
			}
			else
			{
				// Otherwise the first half of the events goes on the left and the second half on
				// the right. Example: 1001 events give 501 rows, and row m pairs event m with
				// event m+501. The last row, m=500, has rightIndex 1001, which equals Count, so
				// its right side is blank.
				for (int m = 0; m < (events.Count + 1) / 2; m++)
				{
					DataRow dr = dataTable.NewRow();
					int rightIndex = m + ((events.Count + 1) / 2);
					if (events[m].GetEventSigned())
					{
						dr[0] = events[m].GetTimeEvent().ToString(chartFormat);
					}
					else
					{
						dr[0] = FormatReadingTime(events[m].GetTimeEvent()).ToString(chartFormat);
					}
					// Trim removes the leading space that the text joining can add.
					dr[1] = events[m].GetStartProgram().Trim();
					if (rightIndex < events.Count)
					{
						if (events[rightIndex].GetEventSigned())
						{
							dr[2] = events[rightIndex].GetTimeEvent().ToString(chartFormat);
						}
						else
						{
							dr[2] = FormatReadingTime(events[rightIndex].GetTimeEvent()).ToString(chartFormat);
						}
						dr[3] = events[rightIndex].GetStartProgram().Trim();
					}
					else
					{
						dr[2] = "";
						dr[3] = "";
					}
					dataTable.Rows.Add(dr);
				}
			}
			// NoEvents records whether the table came out empty.
			if (dataTable.Rows.Count == 0)
			{
				NoEvents = true;
			}
			else
			{
				NoEvents = false;
			}
			return dataTable;
		}
	}
}
