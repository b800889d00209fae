/*
 * Migrates a legacy binary settings file from the roaming folder into the shared profile instance.
 * LoadOldFile reads the whole file into one byte buffer and checks a four-byte ASCII signature and
 * a 16-bit version. It then walks a single running offset through flag words, length-prefixed
 * UTF-16 strings, RGB triplets and counted records, copying each decoded value into instance and
 * its ChartOptions, Automation, StatisticsOptions and ExportImport groups. Each block past the
 * base layout is read only when the stored version reaches its threshold, so the version decides
 * the byte layout. Values written before an early false return stay set on the instance.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DraveFen.DorveLia
{
	///<summary>
	/// Implements the collection of per-user settings.
	///</summary>
	public sealed partial class UserProfile
	{
		/// <summary>
		/// Returns true only when every block allowed by the file's version has been decoded.
		/// Returns false when the file is absent, empty, has a foreign signature or a newer
		/// version, runs short, or throws while parsing.
		/// </summary>
		internal bool LoadOldFile(ref string MessageParam)
		{
			// The resolved path is kept in the oldprofilefile field as well as used here.
			oldprofilefile = Path.Combine(InternalConstants.RoamingPath, "LTAnalyzerOLD.config");
			// A missing file is the plain nothing-to-migrate case and returns before any profile
			// state changes.
			if (!File.Exists(oldprofilefile))
				return false;

			// Set before any profile value below is written.
			instance.onupdateloading = true;

			// This open sits outside the try block, so an exception from File.Open reaches the
			// caller instead of becoming a false return.
			BinaryReader reader = new BinaryReader(File.Open(oldprofilefile, FileMode.Open));
			// Four ASCII signature bytes come first. VERSION_SIZE also serves as the stride for
			// most 16-bit words further on.
			const int HEADER_SIZE = 4;
			const int VERSION_SIZE = 2;

			int offset, size;
			byte[] buf;
			string header;
			try
			{
				offset = 0;
				// The whole file is buffered at once, and every later read indexes buf, not the
				// stream.
				size = (int)reader.BaseStream.Length;
				// An empty file closes the reader and fails without touching the profile.
				if (size == 0)
				{
					reader.Close();
					return false;
				}
				long foffset = reader.BaseStream.Seek((long)0, SeekOrigin.Begin);
				buf = new byte[size];
				// The reader is closed right after this single read, because all parsing from here
				// on works on the in-memory copy.
				int bytesRead = reader.Read(buf, 0, size);
				reader.Close();
				if (bytesRead == 0)
					return false;
				// The signature must match exactly and is case sensitive. Any other four bytes
				// mean the file is not this format.
				header = Encoding.ASCII.GetString(buf, 0, HEADER_SIZE);
				if (!header.Equals(@"LTPR"))
					return false;

				offset = HEADER_SIZE;
				if (offset + VERSION_SIZE > size)
					return false;
				// BitConverter uses the machine's byte order. A version above the running
				// program's version is refused, so older code never guesses at a newer layout.
				uint fileversion = BitConverter.ToUInt16(buf, offset);
				if (fileversion > InternalConstants.ProgramVersion)
					return false;
				offset += VERSION_SIZE;
				if (offset + VERSION_SIZE > size)
					return false;
				// The first flag word packs independent switches. Bits 0x1 through 0x8 set their
				// automation option both ways.
				uint bits = BitConverter.ToUInt16(buf, offset);
				if ((bits & 0x0001) != 0)
				{
					instance.Automation.SendUpdates = true;
				}
				else
				{
					instance.Automation.SendUpdates = false;
				}

				if ((bits & 0x0002) != 0)
				{
					instance.Automation.SendData = true;
				}
				else
				{
					instance.Automation.SendData = false;
				}

				if ((bits & 0x0004) != 0)
				{
					instance.Automation.UseSavePath = true;
				}
				else
				{
					instance.Automation.UseSavePath = false;
				}

				if ((bits & 0x0008) != 0)
				{
					instance.Automation.UseDestinationPath = true;
				}
				else
				{
					instance.Automation.UseDestinationPath = false;
				}

				// Unlike the bits above, a clear 0x10 leaves UseArchiveSavePath at its previous
				// value.
				if ((bits & 0x0010) != 0)
				{
					instance.Automation.UseArchiveSavePath = true;
				}

				// Every branch sets both chart options false. Only when 0x20, 0x80 and 0x100 are
				// all set are they left alone. For example, bits 0x01A0 keep the existing values,
				// while bits 0x0020 alone clear both.
				if ((bits & 0x0020) == 0)
				{
					instance.ChartOptions.SmoothCurves = false;
					instance.ChartOptions.ShowMinMaxMean = false;
				}
				else if ((bits & 0x0080) == 0)
				{
					instance.ChartOptions.ShowMinMaxMean = false;
					instance.ChartOptions.SmoothCurves = false;
				}
				else if ((bits & 0x0100) == 0)
				{
					instance.ChartOptions.ShowMinMaxMean = false;
					instance.ChartOptions.SmoothCurves = false;
				}

				// Bit 0x0800 holds ShowFirstLastCharts; bit 0x0400 belongs to the time-zone
				// switch below.
				instance.ChartOptions.ShowFirstLastCharts = ((bits & 0x0800) == (0x0800));
				// Bits 0x200 and 0x400 form a two-bit selector. For example, bits 0x0400 give
				// COMPUTERTIME. CustomDisplayTimeZone is only ever set to true, and only under
				// CUSTOM.
				switch (bits & 0x600)
				{
					case 0x00:
						instance.DisplayTimeZone = DISPLAY_TIMEZONE.GMT;
						break;
					case 0x200:
						instance.DisplayTimeZone = DISPLAY_TIMEZONE.TAGTIME;
						break;
					case 0x400:
						instance.DisplayTimeZone = DISPLAY_TIMEZONE.COMPUTERTIME;
						break;
					case 0x600:
						instance.DisplayTimeZone = DISPLAY_TIMEZONE.CUSTOM;
						if ((bits & 0x0040) == 0x0040)
							instance.CustomDisplayTimeZone = true;
						break;
				}
				// Bits 0x1000, 0x2000 and 0x4000 each set one boolean both ways.
				if ((bits & 0x01000) > 0)
				{
					instance.UseAlarmDelayForTextCalcs = true;
				}
				else
				{
					instance.UseAlarmDelayForTextCalcs = false;
				}
				if ((bits & 0x02000) > 0)
				{
					instance.ShowMKTinDeltaCalcs = true;
				}
				else
				{
					instance.ShowMKTinDeltaCalcs = false;
				}
				if ((bits & 0x4000) > 0)
				{
					instance.Automation.UseReportSettings = true;
				}
				else
				{
					instance.Automation.UseReportSettings = false;
				}

				// This check asks for 13 bytes ahead although the next read takes only two.
				offset += VERSION_SIZE;
				if (offset + 0x000D > size) { return false; }

				uint temp1 = BitConverter.ToUInt16(buf, offset);
				// Stored numbers that match none of the three cases leave ScaleType unchanged.
				switch ((SCALE_TYPE)temp1)
				{
					case SCALE_TYPE.SENSOR_SCALE_GLOBAL:
						instance.ScaleType = SCALE_TYPE.SENSOR_SCALE_GLOBAL;
						break;
					case SCALE_TYPE.SENSOR_SCALE_PORT:
						instance.ScaleType = SCALE_TYPE.SENSOR_SCALE_PORT;
						break;
					case SCALE_TYPE.SENSOR_SCALE_RECORDER:
						instance.ScaleType = SCALE_TYPE.SENSOR_SCALE_RECORDER;
						break;
				}

				offset += VERSION_SIZE;
				if (offset + 0x0001 > size) { return false; }

				// The parent tab index takes a single byte, so from here the offset is no longer
				// even-aligned.
				instance.ParentTabIndex = (byte)buf[offset];
				offset += 0x0001;
				if (offset + 0x0004 > size) { return false; }

				// The 32-bit stored value is reinterpreted as an int index.
				uint temp2 = BitConverter.ToUInt32(buf, offset);
				instance.TemprangeTabIndex = (int)temp2;
				offset += 0x0004;
				if (offset + 0x0002 > size) { return false; }

				uint temp3 = BitConverter.ToUInt16(buf, offset);
				// 0, 1 and 2 choose an explicit order, and any other value falls back to Default.
				switch (temp3)
				{
					case 0:
						instance.DateFormat = DATE_FORMAT.DayFirst;
						break;
					case 1:
						instance.DateFormat = DATE_FORMAT.MonthFirst;
						break;
					case 2:
						instance.DateFormat = DATE_FORMAT.YearFirst;
						break;
					default:
						instance.DateFormat = DATE_FORMAT.Default;
						break;
				}
				offset += 0x0002;
				if (offset + 0x0002 > size) { return false; }

				// Zero selects IS_o, and any nonzero word selects IS_i.
				if (BitConverter.ToUInt16(buf, offset) == 0)
				{
					instance.TimeFormat = TIME_FORMAT.IS_o;
				}
				else
				{
					instance.TimeFormat = TIME_FORMAT.IS_i;
				}
				offset += 0x0002;
				// The prefix counts UTF-16 characters, so it is doubled to get bytes. For example,
				// a prefix of 5 reads 10 bytes. The prefix itself has no separate bounds check; a
				// read past the buffer throws and the catch turns it into false.
				int len = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
				offset += 0x0002;
				if (offset + len > size) { return false; }
				instance.RoamingPath = Encoding.Unicode.GetString(buf, offset, len);
				offset += len;
				// Two bytes separate this string from the next length prefix.
				offset += 0x0002;
				int len10 = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
				offset += 0x0002;
				if (offset + len10 > size) { return false; }
				instance.Automation.Reporttemplatepath = Encoding.Unicode.GetString(buf, offset, len10);
				offset += len10;
				// Six bytes of words that are not interpreted are stepped over before the port
				// count.
				offset += 0x0002;

				offset += 0x0002;

				offset += 0x0002;
				if (offset + 0x0002 > size) { return false; }

				// The port list is replaced only when the count is nonzero, so a zero count keeps
				// whatever list the profile already held.
				uint temp5 = BitConverter.ToUInt16(buf, offset);
				offset += 0x0002;
				ushort i;
				if (temp5 != 0)
				{
					instance.DisabledPorts = new List<string>();
				}

				// Each record is a status byte, a character-count byte and that many UTF-16
				// characters. For example, 00 03 followed by six bytes adds a three-character
				// name. Only records whose status byte is zero are added. These reads have no
				// bounds checks of their own.
				for (i = 0; i < temp5; i += 0x0001)
				{
					byte disabled = buf[offset];
					offset += 0x0001;
					byte strlen = buf[offset];
					offset += 0x0001;
					if (disabled == (int)0)
					{
						instance.DisabledPorts.Add(Encoding.Unicode.GetString(buf, offset, strlen * 0x02));
					}
					offset += (int)strlen * 0x02;
				}

				if (offset + 0x0002 > size) { return false; }

				// 0 and 1 pick their own modes, and 2 or any other value gives
				// ShowUSBRefreshButton.
				uint temp6 = BitConverter.ToUInt16(buf, offset);
				switch (temp6)
				{
					case 0:
						instance.DefaultLaunchMode = PreferenceDefaultMode.ScannerUpdate;
						break;
					case 1:
						instance.DefaultLaunchMode = PreferenceDefaultMode.QuickScanLaunch;
						break;
					case 2:
						instance.DefaultLaunchMode = PreferenceDefaultMode.ShowUSBRefreshButton;
						break;
					default:
						instance.DefaultLaunchMode = PreferenceDefaultMode.ShowUSBRefreshButton;
						break;
				}

				// The email strings follow each other with no gap, so the next prefix is read
				// immediately after the string bytes.
				offset += 0x0002;
				len = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
				offset += 0x0002;
				if (offset + len > size) { return false; }
				instance.UserEmail = Encoding.Unicode.GetString(buf, offset, len);
				// An address that EmailChecker rejects is replaced by a fixed fallback, so the
				// profile never keeps an invalid stored value.
				if (!EmailChecker.IsValid(instance.UserEmail))
				{
					instance.UserEmail = @"info@company.example";
				}
				offset += len;
				len = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
				offset += 0x0002;
				if (offset + len > size) { return false; }
				instance.OldUserClientEmail = Encoding.Unicode.GetString(buf, offset, len);
				if (!EmailChecker.IsValid(instance.OldUserClientEmail))
				{
					instance.OldUserClientEmail = @"user@";
				}
				// Five 16-bit words are stepped over without being read.
				offset += len;
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0002;
				if (offset + 0x0002 > size) { return false; }

				temp1 = BitConverter.ToUInt16(buf, offset);
				// Bits 5–9 of the word form a five-bit visibility mask. For example, word 0x0120
				// gives (0x120 & 0x3E0) >> 5 = 9, which is 0x08 | 0x01, so only AlarmMinvisible
				// and Humidityvisible become true.
				byte temp7 = (byte)((BitConverter.ToUInt16(buf, offset) & 0x3E0) >> 0x5);
				byte temp8 = (byte)(temp7 & 0x001F);
				if ((temp8 & 0x0010) == 0)
				{
					instance.ChartOptions.AlarmMaxvisible = false;
				}
				else
				{
					instance.ChartOptions.AlarmMaxvisible = true;
				}
				if ((temp8 & 0x0008) == 0)
				{
					instance.ChartOptions.AlarmMinvisible = false;
				}
				else
				{
					instance.ChartOptions.AlarmMinvisible = true;
				}
				if ((temp8 & 0x0004) == 0)
				{
					instance.ChartOptions.Temperaturevisible = false;
				}
				else
				{
					instance.ChartOptions.Temperaturevisible = true;
				}
				if ((temp8 & 0x0002) == 0)
				{
					instance.ChartOptions.Alarmvisible = false;
				}
				else
				{
					instance.ChartOptions.Alarmvisible = true;
				}
				if ((temp8 & 0x0001) == 0)
				{
					instance.ChartOptions.Humidityvisible = false;
				}
				else
				{
					instance.ChartOptions.Humidityvisible = true;
				}
				// temp7 holds at most 0x1F after the mask and shift, so the 0x20 and 0x40 tests
				// find zero and both measurement flags are set false.
				if ((temp7 & 0x0020) == 0)
				{
					instance.ChartOptions.Measurement2visible = false;
				}
				else
				{
					instance.ChartOptions.Measurement2visible = true;
				}
				if ((temp7 & 0x0040) == 0)
				{
					instance.ChartOptions.Measurement1visible = false;
				}
				else
				{
					instance.ChartOptions.Measurement1visible = true;
				}
				// Bits 3–4 of temp7 give a value from 0 to 3 that is never negative. Zero maps to
				// NONE and 1–3 map to ADD; for example, temp7 = 0x10 gives 2 and so ADD.
				short temp9 = (short)((temp7 & 0x0018) >> 0x0003);

				if (temp9 < (int)0)
				{
					instance.ChartOptions.TextVisible = (COMPENSATION_TYPE)temp9;
				}
				else if (temp9 == (int)0)
				{
					instance.ChartOptions.TextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_NONE;
				}
				else if (temp9 < (int)4)
				{
					instance.ChartOptions.TextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_ADD;
				}
				else
				{
					instance.ChartOptions.TextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_ADD;
				}
				// The same word is read again for its low three bits. Bits 0–1 feed
				// ALARMTextVisible with the same NONE/ADD mapping, and bit 2 feeds
				// OVERALARMTextVisible.
				temp7 = (byte)((BitConverter.ToUInt16(buf, offset) & 0x7) >> 0x0000);
				temp9 = (short)(temp7 & 0x03);
				if (temp9 < (int)0)
				{
					instance.ChartOptions.ALARMTextVisible = (COMPENSATION_TYPE)temp9;
				}
				else if (temp9 == (int)0)
				{
					instance.ChartOptions.ALARMTextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_NONE;
				}
				else if (temp9 < (int)4)
				{
					instance.ChartOptions.ALARMTextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_ADD;
				}
				else
				{
					instance.ChartOptions.ALARMTextVisible = COMPENSATION_TYPE.COMPENSATION_TYPE_ADD;
				}

				if ((temp7 & 0x04) == 0)
				{
					instance.ChartOptions.OVERALARMTextVisible = false;
				}
				else
				{
					instance.ChartOptions.OVERALARMTextVisible = true;
				}
				// temp7 is at most 7 here, so the 0x08 test finds zero and UNDERALARMTextVisible
				// is set false.
				if ((temp7 & 0x08) == 0)
				{
					instance.ChartOptions.UNDERALARMTextVisible = false;
				}
				else
				{
					instance.ChartOptions.UNDERALARMTextVisible = true;
				}


				offset += 0x0002;

				if (offset + 0x000D > size) { return false; }

				// Each colour is three bytes in R, G, B order, and FromArgb(r, g, b) makes it
				// fully opaque.
				ChartOptions.LineColor = System.Drawing.Color.FromArgb(buf[offset], buf[offset + 0x0001], buf[offset + 0x0002]);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				ChartOptions.BarColor = System.Drawing.Color.FromArgb(buf[offset], buf[offset + 0x0001], buf[offset + 0x0002]);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				ChartOptions.ErrorColor = System.Drawing.Color.FromArgb(buf[offset], buf[offset + 0x0001], buf[offset + 0x0002]);

				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				// These two colours are stored as packed ARGB ints, not Color values. For example,
				// bytes FF 00 00 give an opaque red whose ToArgb is 0xFFFF0000, or -65536.
				System.Drawing.Color er = System.Drawing.Color.FromArgb(buf[offset], buf[offset + 0x0001], buf[offset + 0x0002]);
				int temperaturecol = er.ToArgb();
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				System.Drawing.Color erer = System.Drawing.Color.FromArgb(buf[offset], buf[offset + 0x0001], buf[offset + 0x0002]);

				int humiditycol = erer.ToArgb();
				offset += 0x0003;
				if (offset + 0x0002 > size) { return false; }
				ChartOptions.ColorArray[0] = temperaturecol;
				ChartOptions.ColorArray[1] = humiditycol;
				// Marks ColorArray as filled from the file.
				ChartOptions.Colourset = true;

				if (offset + 0x0002 > size) { return false; }
				offset += 0x0002;

				// From version 0x12E (302), a statistics block follows. A count word comes first,
				// then count records of four bytes each; bit 0 of each record's first byte becomes
				// a display flag and bytes 2–3 hold a 16-bit value. For example, a count of 2
				// consumes 8 bytes. Both lists start from helper lists seeded from the count.
				if (fileversion >= 0x12E)
				{
					if (offset + 0x0002 > size) { return false; }
					ushort temp12 = BitConverter.ToUInt16(buf, offset);
					offset += 0x0002;


					List<bool> temporary = InternalConstants.UInt16ToBitList(temp12);

					List<uint> temporary1 = InternalConstants.UInt16ToUIntList(temp12);


					for (int j = 0x0000; j < temp12; j += 0x0001)
					{
						if (offset + 0x0004 > size) { return false; }
						if ((buf[offset] & 0x0001) == 0)
						{
							temporary.Add(false);
						}
						else
						{
							temporary.Add(true);
						}
						temporary1.Add(BitConverter.ToUInt16(buf, offset + 0x0002));
						offset += 0x0004;
					}

					if (temp12 > 0x0000)
					{
						instance.StatisticsOptions.Displaystats.AddRange(temporary);
					}


					// Counts above 22 add a fill-method entry. A two-byte flag is set to use the
					// previous value when true; when false, an eight-byte double custom value
					// follows. An entry therefore takes 2 or 10 bytes. Counts above 23 repeat this
					// for the curve fill.
					if (temp12 > 0x0016)
					{
						if (offset + 0x0002 > size) { return false; }
						bool temporary2 = InternalConstants.ByteToBoolean(buf, offset);
						if (temporary2) { instance.StatisticsOptions.Fillmethod = FILTER_FILLMETHOD.FILTER_FILLMETHOD_USEPREVIOUSVALUE; }
						offset += 0x0002;
						if (!temporary2)
						{
							instance.StatisticsOptions.Customfillvalue = BitConverter.ToDouble(buf, offset);
							offset += 0x0008;
						}
						if (temp12 > 0x0017)
						{
							temporary2 = InternalConstants.ByteToBoolean(buf, offset);
							((instance).StatisticsOptions).Fillcurvedisplaymethod = temporary2 ? FillCurveMethod.MIN_USEPREVIOUSVALUE : FillCurveMethod.MIN_USECUSTOMVALUE;
							offset += 0x0002;
							if (!temporary2)
							{
								((instance).StatisticsOptions).Fillcurvecustomvalue = BitConverter.ToDouble(buf, offset);
								offset += 0x0008;
							}
						}

					}
				}
				// Two bytes are stepped over whatever the version.
				offset += 0x0002;

				if (offset + 0x000E > size) { return false; }
				// A 32-bit word is read, but the offset later advances by only two bytes, so the
				// next 16-bit read overlaps its upper half. Bits 0–2 give the range show-max,
				// show-min and filled switches.
				uint temp13 = BitConverter.ToUInt32(buf, offset);
				byte temp14 = (byte)InternalConstants.Uint32ToByte(temp13 & 0x3F);
				if ((temp14 & 0x01) == 0)
				{
					instance.ChartOptions.RangeShowMax = false;
				}
				else
				{
					instance.ChartOptions.RangeShowMax = true;
				}
				if ((temp14 & 0x02) == 0)
				{
					instance.ChartOptions.RangeShowMin = false;
				}
				else
				{
					instance.ChartOptions.RangeShowMin = true;
				}
				if ((temp14 & 0x04) == 0)
				{
					instance.ChartOptions.RangeShowFilled = false;
				}
				else
				{
					instance.ChartOptions.RangeShowFilled = true;
				}
				offset += 0x0002;
				if (offset + 0x000D > size) { return false; }
				temp1 = BitConverter.ToUInt16(buf, offset);
				// The low five bits give the port to highlight, in the range 0–31.
				instance.ChartOptions.PortToHighlight = (short)(temp1 & 0x001F);
				offset += 0x0002;

				// Bits 6–7 give a value from 0 to 3. Zero means DEPLOYING, and 1–3 mean ROOM.
				temp14 = (byte)(InternalConstants.Uint32ToByte((temp13 & 0xC0) >> 0x06));
				temp9 = (short)(temp14 & 0x03);
				if (temp9 < (int)0)
				{
					instance.ChartOptions.FloatingRange = (CHART_RANGE)temp9;
				}
				else if (temp9 == (int)0)
				{
					instance.ChartOptions.FloatingRange = CHART_RANGE.CHART_RANGE_DEPLOYING;
				}
				else
				{
					instance.ChartOptions.FloatingRange = CHART_RANGE.CHART_RANGE_ROOM;
				}
				// Only bit 8 survives the mask, so temp14 is 0 or 1. As a result,
				// ShowTemperatureAverage is set false and TemperatureMinmaxValues becomes MDKT in
				// every case.
				temp14 = (byte)InternalConstants.Uint32ToByte((temp13 & 0x100) >> 0x08);
				if ((temp14 & 0x01) == 0)
				{
					instance.ChartOptions.RangeHighlight = false;
				}
				else
				{
					instance.ChartOptions.RangeHighlight = true;
				}
				if ((temp14 & 0x02) == 0)
				{
					instance.ChartOptions.ShowTemperatureAverage = false;
				}
				else
				{
					instance.ChartOptions.ShowTemperatureAverage = true;
				}

				temp9 = (short)((temp14 & 0x1C) >> 0x02);
				if (temp9 < (int)0)
				{
					instance.ChartOptions.TemperatureMinmaxValues = (DraveFen.SDK.Statistics.STAT_TEMPERATURE)temp9;
				}
				else if (temp9 == (int)0)
				{
					instance.ChartOptions.TemperatureMinmaxValues = DraveFen.SDK.Statistics.STAT_TEMPERATURE.STAT_TEMPERATURE_MDKT;
				}
				else if (temp9 < (int)4)
				{
					instance.ChartOptions.TemperatureMinmaxValues = DraveFen.SDK.Statistics.STAT_TEMPERATURE.STAT_TEMPERATURE_AVERAGE;
				}
				else
				{
					instance.ChartOptions.TemperatureMinmaxValues = DraveFen.SDK.Statistics.STAT_TEMPERATURE.STAT_TEMPERATURE_AVERAGE;
				}


				// Three text colours follow as RGB triplets, then two single bytes are stepped
				// over.
				offset += 0x0002;
				if (offset + 0x000D > size) { return false; }
				byte r = buf[offset];
				byte g = buf[offset + 0x0001];
				byte b = buf[offset + 0x0002];
				ChartOptions.TextColorOccurance = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				r = buf[offset];
				g = buf[offset + 0x0001];
				b = buf[offset + 0x0002];
				ChartOptions.TextColorValueAbove = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				r = buf[offset];
				g = buf[offset + 0x0001];
				b = buf[offset + 0x0002];
				ChartOptions.TextColorValueBelow = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				offset += 0x0001;
				offset += 0x0001;
				if (offset + 0x0002 > size) { return false; }

				// Only bit 0 of this word is used.
				uint temp15 = (BitConverter.ToUInt16(buf, offset));
				if ((temp15 & 0x1) == 0)
				{
					instance.ChartOptions.ShowModuleName = false;
				}
				else
				{
					instance.ChartOptions.ShowModuleName = true;
				}
				offset += 0x0002;
				// Three more label colours, then nine bytes stepped over (2+2+2+1+2).
				if (offset + 0x000D > size) { return false; }
				r = buf[offset];
				g = buf[offset + 0x0001];
				b = buf[offset + 0x0002];
				ChartOptions.TextColorYAxisLabel = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				r = buf[offset];
				g = buf[offset + 0x0001];
				b = buf[offset + 0x0002];
				ChartOptions.TextColorRightAxisLabel = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				if (offset + 0x000D > size) { return false; }
				r = buf[offset];
				g = buf[offset + 0x0001];
				b = buf[offset + 0x0002];
				ChartOptions.TextColorModuleName = System.Drawing.Color.FromArgb(r, g, b);
				offset += 0x0003;
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0001;
				offset += 0x0002;


				if (offset + 0x0004 > size) { return false; }
				// The stored int is scaled as n*5+5 and cast to short. For example, a stored 3
				// becomes 20.
				instance.ChartOptions.CurvePreference = (short)(BitConverter.ToInt32(buf, offset) * 0x5 + 0x5);
				offset += 0x0004;
				if (offset + 0x0002 > size) { return false; }
				// These signed 16-bit values are cast straight to their enums without a range
				// check, so an unknown number is kept as-is.
				instance.ChartOptions.DownSampledFactor = BitConverter.ToInt16(buf, offset);
				offset += 0x0002;
				if (offset + 0x0002 > size) { return false; }
				instance.ChartOptions.ChartOrder = (DraveFen.SDK.DraveFenIO.CHART_ORDER)(BitConverter.ToInt16(buf, offset));
				offset += 0x0002;
				if (offset + 0x0002 > size) { return false; }
				instance.ChartOptions.Selectcurves = (SelectCurves)(BitConverter.ToInt16(buf, offset));
				offset += 0x0002;
				// Eight bytes are stepped over.
				offset += 0x0002;
				offset += 0x0002;
				offset += 0x0004;

				// From version 0x12F (303), two words are read; any nonzero word means visible.
				// One bounds check is made, and it comes before the first word.
				if (fileversion >= 0x12F)
				{
					if (offset + 0x0002 > size) { return false; }

					instance.ChartOptions.AlarmLinevisible = Convert.ToBoolean(BitConverter.ToUInt16(buf, offset));
					offset += 0x0002;

					instance.ChartOptions.AlarmRingvisible = Convert.ToBoolean(BitConverter.ToUInt16(buf, offset));
					offset += 0x0002;
				}

				// From version 0x132 (306), four bytes are stepped over.
				if (fileversion >= 0x132)
				{
					offset += 0x0002;
					offset += 0x0002;
				}
				// Version 307 and later repeat the automation switches in a word of their own.
				// This overrides the first flag word, and it can also clear UseArchiveSavePath.
				if (fileversion >= 307)
				{
					if (offset + 0x0002 > size) { return false; }
					uint temp16 = BitConverter.ToUInt16(buf, offset);
					instance.Automation.SendUpdates = ((temp16 & 0x1) > (int)0);
					instance.Automation.SendData = ((temp16 & 0x2) > (int)0);
					instance.Automation.UseSavePath = ((temp16 & 0x4) > (int)0);
					instance.Automation.UseDestinationPath = ((temp16 & 0x8) > (int)0);
					instance.Automation.UseArchiveSavePath = ((temp16 & 0x10) > (int)0);
					offset += 0x0002;
				}

				// From version 308, a font family name is read. Its character count sits in a
				// four-byte slot. The current size and style are kept, and only the family
				// changes.
				if (fileversion >= 308)
				{
					if (offset + 0x0004 > size) { return false; }
					int temp17 = (int)BitConverter.ToUInt16(buf, offset) * 0x2;
					offset += 0x0004;
					if (offset + temp17 > size) { return false; }
					string temp18 = Encoding.Unicode.GetString(buf, offset, temp17);
					instance.UserFont = new System.Drawing.Font(temp18, instance.UserFont.Size, instance.UserFont.Style);
					offset += temp17;
				}
				// From version 0x135 (309), log fields are read. k starts at 1 and steps by 2
				// while below the count, so a count of 5 reads two words. If bits 4–5 are zero,
				// the precision is the low two bits plus 3; otherwise it is plus 6. Bit 0x100 sets
				// LowBattery. For example, 0x0112 gives a precision of 8 with LowBattery set.
				if (fileversion >= 0x135)
				{
					if (offset + 0x0002 > size) { return false; }

					uint temp19 = BitConverter.ToUInt16(buf, offset);
					instance.ConfigLogFields.Clear();
					List<uint> fields = new List<uint>();
					uint count = (uint)0x0001;
					int k = 0x0000;
					for (k = 0x0001; k < temp19; k += 0x0002)
					{
						if (offset + 0x0002 > size) { return false; }
						count = BitConverter.ToUInt16(buf, offset);
						fields.Add(count);
						LogOption lo = new LogOption();
						if ((count & 0x0030) < 0x0010)
						{
							lo.Precision = ((byte)(count & 0x0003)) + 0x03;
						}
						else
						{
							lo.Precision = ((byte)(count & 0x0003)) + 0x06;
						}
						lo.LowBattery = ((count & 0x0100) > 0x0000);
						instance.ConfigLogFields.Add(lo);
						offset += 0x0002;
					}
					// After the entries from the file, fifteen fixed entries are always appended.
					// The first has precision 3. The next three have precision 1–3 with LowBattery
					// false. The last eleven have precision 1–11 with LowBattery true.
					LogOption temp9x = new LogOption();
					temp9x.Precision = 0x03;
					temp9x.LowBattery = false;
					instance.ConfigLogFields.Add(temp9x);
					for (k = 0x0001; k < 0x0004; k += 0x0001)
					{
						LogOption protection = new LogOption();
						protection.Precision = k;
						protection.LowBattery = false;
						instance.ConfigLogFields.Add(protection);
					}
					for (k = 0x0001; k < 0x000C; k += 0x0001)
					{
						LogOption temperature = new LogOption();
						temperature.Precision = k;
						temperature.LowBattery = true;
						instance.ConfigLogFields.Add(temperature);
					}

					if (offset + 0x0002 > size) { return false; }
					// The Languages string uses the doubled character-count convention.
					temp19 = (uint)(BitConverter.ToUInt16(buf, offset) * 0x2);
					offset += 0x0002;
					if (offset + temp19 > size) { return false; }
					instance.Languages = Encoding.Unicode.GetString(buf, offset, (int)temp19);

					offset += (int)temp19;
				}

				// From version 0x137 (311), the low two bits pick the export content. 0 exports
				// both chart and data, 1 the chart only, 2 the data only and 3 neither. Bit 0x8 of
				// the following word gives Locked.
				if (fileversion >= 0x137)
				{

					if (offset + 0x0002 > size) { return false; }
					uint temp20 = (uint)(BitConverter.ToUInt16(buf, offset) & 0x3);

					switch (temp20)
					{
						case 0: { instance.ExportImport.Exportchart = true; instance.ExportImport.Exportdata = true; break; }
						case 1: { instance.ExportImport.Exportchart = true; instance.ExportImport.Exportdata = false; break; }
						case 2: { instance.ExportImport.Exportchart = false; instance.ExportImport.Exportdata = true; break; }
						case 3: { instance.ExportImport.Exportchart = false; instance.ExportImport.Exportdata = false; break; }
					}

					offset += 0x0002;
					if (offset + 0x0002 > size) { return false; }
					instance.ExportImport.Locked = ((BitConverter.ToUInt16(buf, offset) & 0x8) == 0x8);
					offset += 0x0002;
				}

				// From version 0x139 (313), one HTML template path is appended to the list. Its
				// character count sits in a four-byte slot.
				if (fileversion >= 0x139)
				{
					if (offset + 0x0004 > size) { return false; }
					int temp21 = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
					offset += 0x0004;
					if (offset + temp21 > size) { return false; }
					instance.HtmlTemplates.Add(Encoding.Unicode.GetString(buf, offset, temp21));
					offset += temp21;
				}

				// From version 0x13A (314), stored values 0–6 select a paper size. Any other value
				// leaves PDFPaperSize unchanged. Bit 0 of the next word gives the landscape
				// setting.
				if (fileversion >= 0x13A)
				{
					if (offset + 0x0002 > size) { return false; }

					uint temp22 = BitConverter.ToUInt16(buf, offset);
					if (temp22 == 0u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.Letter;
					}
					if (temp22 == 1u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.Legal;
					}
					if (temp22 == 2u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.A1;
					}
					if (temp22 == 3u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.A2;
					}
					if (temp22 == 4u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.A3;
					}
					if (temp22 == 5u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.A4;
					}
					if (temp22 == 6u)
					{
						instance.ExportImport.PDFPaperSize = PAPERSIZE.A5;
					}
					offset += 0x0002;

					if (offset + 0x0002 > size) { return false; }
					// read in landscape
					instance.ExportImport.PrintLandscape = ((BitConverter.ToUInt16(buf, offset) & 0x1) == 0x1);
					offset += 0x0002;
				}

				// From version 0x13B (315), one template name is appended, using the same
				// four-byte-slot prefix.
				if (fileversion >= 0x13B)
				{
					if (offset + 0x0004 > size) { return false; }
					int temp23 = (int)BitConverter.ToUInt16(buf, offset) * 0x02;
					offset += 0x0004;
					if (offset + temp23 > size) { return false; }
					instance.TemplateName.Add(Encoding.Unicode.GetString(buf, offset, temp23));

					offset += temp23;
				}

				// Unlike the other strings, this prefix is used directly as a byte count, so a
				// prefix of 10 yields five characters.
				if (fileversion >= 0x13F)
				{
					if (offset + 0x0004 > size) { return false; }
					int temp24 = (int)BitConverter.ToUInt16(buf, offset);
					offset += 0x0004;
					if (offset + temp24 > size) { return false; }
					instance.GoogleAccessToken = Encoding.Unicode.GetString(buf, offset, temp24);
					offset += temp24;
				}

				// Files older than version 0x141 (321) carry four extra bytes here, which are
				// stepped over.
				if (fileversion < 0x141)
				{
					offset += 0x0002;
					offset += 0x0002;
				}

				// From version 0x143 (323), three header values come before the strings. They are
				// an export mode in a four-byte slot, a template path byte length as an Int32, and
				// a save path byte length in a four-byte slot. The mode overrides the one set by
				// the 0x137 block, using the same 0–3 mapping.
				if (fileversion >= 0x143)
				{
					if (offset + 0x0004 > size) { return false; }
					int temp25 = (int)BitConverter.ToUInt16(buf, offset);
					offset += 0x0004;
					if (offset + 0x0004 > size) { return false; }

					int temp26 = BitConverter.ToInt32(buf, offset);
					offset += 0x0004;
					if (offset + temp26 > size) { return false; }

					int temp27 = (int)BitConverter.ToUInt16(buf, offset);
					offset += 0x0004;
					if (offset + temp27 > size) { return false; }

					if (temp25 == (int)0)
					{
						instance.ExportImport.Exportchart = true;
						instance.ExportImport.Exportdata = true;
					}
					if (temp25 == (int)1)
					{
						instance.ExportImport.Exportchart = true;
						instance.ExportImport.Exportdata = false;
					}
					if (temp25 == (int)2)
					{
						instance.ExportImport.Exportchart = false;
						instance.ExportImport.Exportdata = true;
					}
					if (temp25 == (int)3)
					{
						instance.ExportImport.Exportchart = false;
						instance.ExportImport.Exportdata = false;
					}

					// A template length of zero or less steps over four bytes instead of reading a
					// string.
					if (temp26 <= (int)0) { offset += 0x0004; }
					if (temp26 > (int)0)
					{
						instance.ExportImport.ChosenHTMLTemplatePath = Encoding.Unicode.GetString(buf, offset, temp26);

						offset += temp26;
					}

					// An empty save path falls back to InternalConstants.DefaultExportPath.
					if ((int)0 == temp27)
					{
						instance.ExportImport.ChosenSavePath = InternalConstants.DefaultExportPath;
					}
					if ((int)0 < temp27)
					{
						instance.ExportImport.ChosenSavePath = Encoding.Unicode.GetString(buf, offset, temp27);

						offset += temp27;
					}
				}

				// From version 0x147 (327), the value is read as three inverted bits: 4 clears
				// AlarmMax, 2 clears AlarmMin and 1 clears Alarm. For example, 5 leaves only
				// AlarmMinvisible true. Values above 7 change nothing. This overrides the earlier
				// bit-field visibility.
				if (fileversion >= 0x147)
				{
					if (offset + 0x0002 > size) { return false; }

					switch (BitConverter.ToUInt16(buf, offset))
					{
						case 0x0000: { instance.ChartOptions.AlarmMaxvisible = true; instance.ChartOptions.AlarmMinvisible = true; instance.ChartOptions.Alarmvisible = true; break; }
						case 0x0001: { instance.ChartOptions.AlarmMaxvisible = true; instance.ChartOptions.AlarmMinvisible = true; instance.ChartOptions.Alarmvisible = false; break; }
						case 0x0002: { instance.ChartOptions.AlarmMaxvisible = true; instance.ChartOptions.AlarmMinvisible = false; instance.ChartOptions.Alarmvisible = true; break; }
						case 0x0003: { instance.ChartOptions.AlarmMaxvisible = true; instance.ChartOptions.AlarmMinvisible = false; instance.ChartOptions.Alarmvisible = false; break; }
						case 0x0004: { instance.ChartOptions.AlarmMaxvisible = false; instance.ChartOptions.AlarmMinvisible = true; instance.ChartOptions.Alarmvisible = true; break; }
						case 0x0005: { instance.ChartOptions.AlarmMaxvisible = false; instance.ChartOptions.AlarmMinvisible = true; instance.ChartOptions.Alarmvisible = false; break; }
						case 0x0006: { instance.ChartOptions.AlarmMaxvisible = false; instance.ChartOptions.AlarmMinvisible = false; instance.ChartOptions.Alarmvisible = true; break; }
						case 0x0007: { instance.ChartOptions.AlarmMaxvisible = false; instance.ChartOptions.AlarmMinvisible = false; instance.ChartOptions.Alarmvisible = false; break; }
					}

					offset += 0x0002;
				}

				// From version 0x148 (328), a zero word means the tag is excluded, so the sense is
				// inverted. Four trailing bytes are stepped over.
				if (fileversion >= 0x148)
				{
					if (offset + 0x0002 > size) { return false; }
					instance.ChartOptions.ExcludedisplayTAG1 = (BitConverter.ToUInt16(buf, offset)) == 0;
					offset += 0x0002;
					if (offset + 0x0002 > size) { return false; }
					instance.ChartOptions.ExcludedisplayTAG2 = (BitConverter.ToUInt16(buf, offset)) == 0;
					offset += 0x0002;
					offset += 0x0002;
					offset += 0x0002;
				}


				// From version 0x14B (331), the decoded value is scaled by AlarmMultiply and then
				// AlarmAdd. The field takes four bytes.
				if (fileversion >= 0x14B)
				{
					if (offset + 0x0002 > size) { return false; }
					instance.ChartOptions.LowerBound = InternalConstants.ByteToDouble(buf, offset) * instance.ChartOptions.AlarmMultiply + instance.ChartOptions.AlarmAdd;
					offset += 0x0004;
				}

				// From version 0x14C (332), BitConverter.ToBoolean looks at one byte and treats
				// any nonzero byte as true. Four bytes are consumed.
				if (fileversion >= 0x14C)
				{
					if (offset + 0x0002 > size) { return false; }
					instance.ChartOptions.Nativetemperaturechosen = (bool)(BitConverter.ToBoolean(buf, offset));
					offset += 0x0002;
					offset += 0x0002;
				}

				// From version 0x14D (333), a 16-bit combine count is read, with four trailing
				// bytes stepped over.
				if (fileversion >= 0x14D)
				{
					if (offset + 0x0002 > size) { return false; }
					instance.ChartOptions.CustomSampleCombine = BitConverter.ToUInt16(buf, offset);
					offset += 0x0002;
					offset += 0x0002;
					offset += 0x0002;
				}

				// From version 0x14E (334), only bit 0 is used, and the field takes four bytes.
				if (fileversion >= 0x14E)
				{
					if (offset + 0x0002 > size) { return false; }

					if ((BitConverter.ToUInt16(buf, offset) & 0x1) == 0x01)
					{
						instance.ChartOptions.SafeArea = true;
					}
					else
					{
						instance.ChartOptions.SafeArea = false;
					}

					offset += 0x0002;
					offset += 0x0002;
				}

				if (fileversion >= 0x14F)
				{
					if (offset + 0x0004 > size) { return false; }
					instance.PageSetup.ReportSignature = InternalConstants.ByteToBoolean(buf, offset);
					offset += 0x0004;
				}

				// From version 0x150 (336), there are four boolean slots of four bytes each. The
				// first and third set HardLimitMax and the second and fourth set HardLimitMin, all
				// to the same constant. A false slot leaves the limit unchanged.
				if (fileversion >= 0x150)
				{
					if (offset + 0x0002 > size) { return false; }
					if (BitConverter.ToBoolean(buf, offset))
					{
						instance.StatisticsOptions.HardLimitMax = 1198979439;
					}
					offset += 0x0004;

					if (offset + 0x0002 > size) { return false; }
					if (BitConverter.ToBoolean(buf, offset))
					{
						instance.StatisticsOptions.HardLimitMin = 1198979439;
					}

					offset += 0x0004;

					if (offset + 0x0002 > size) { return false; }
					if (BitConverter.ToBoolean(buf, offset))
					{
						instance.StatisticsOptions.HardLimitMax = 1198979439;
					}
					offset += 0x0004;

					if (offset + 0x0002 > size) { return false; }
					if (BitConverter.ToBoolean(buf, offset))
					{
						instance.StatisticsOptions.HardLimitMin = 1198979439;
					}

					offset += 0x0004;

					// From version 0x152 (338), a true flag sets
					// ReportUseScannedUserorOverwritetemplate, and false leaves it as it was. Only
					// when the flag is false is PdfSubject decoded at the next offset. Either way,
					// eight bytes are consumed in total.
					if (fileversion > 0x151)
					{
						if (offset + 0x0002 > size) { return false; }
						bool tempor = InternalConstants.ByteToBoolean(buf, offset);
						if (tempor)
						{
							instance.Automation.ReportUseScannedUserorOverwritetemplate = true;
						}
						offset += 0x0004;

						if (!tempor)
						{
							instance.Automation.PdfSubject = InternalConstants.ByteToString(buf, offset);
						}

						offset += 0x0004;

						// From version 0x154 (340), IncludeTemplate is set both ways from a
						// four-byte slot.
						if (fileversion > 0x153)
						{
							if (offset + 0x0002 > size) { return false; }

							bool tempr = InternalConstants.ByteToBoolean(buf, offset);

							instance.Automation.IncludeTemplate = tempr;

							offset += 0x0004;
						}
					}
				}

				// From version 0x152 (338), two more bytes are stepped over.
				if (fileversion >= 0x152)
				{
					offset += 0x0002;
				}
				// Versions 350–355 and 358 onward have a trailing block, while 356 and 357 do not.
				// Its second word overrides the Selectcurves value read earlier, and eight bytes
				// follow it.
				if ((fileversion >= 350 && fileversion <= 355) || fileversion >= 358)
				{
					if (offset + 0x0002 > size) { return false; }
					ushort temp28 = BitConverter.ToUInt16(buf, offset);
					offset += 0x0002;

					instance.ChartOptions.Selectcurves = ((SelectCurves)((short)BitConverter.ToUInt16(buf, offset)));
					offset += 0x0002;
					offset += 0x0002;
					offset += 0x0002;
					offset += 0x0004;
				}
			}
			catch (Exception ex)
			{
				// Any exception during parsing, such as an index past the buffer or an unusable
				// font name, is logged with the local time and the exception text. The method then
				// returns false.
				string[] str = new string[] { "Errors LoadOldFile() ", DateTime.Now.ToLongTimeString(), " exception:", ex.ToString(), " " };
				InternalConstants.Inner_Stuff.InnerLogger(String.Concat(str));

				if (reader != null) { reader.Close(); }
				return false;
			}
			// Reached only when every version-gated block has been consumed without an early exit.
			return true;
		}

	}
}
