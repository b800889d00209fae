/*
 * Converts a product's alert thresholds, readings, sensor limits and statistics in place to a
 * requested measurement scale, and also provides small text and byte helpers. ConvertProductScale
 * edits the ProductInfo passed by ref in three passes: product-level thresholds, then reading
 * rows, then each sensor's limits, statistics and thresholds. Each sensor's MeasurementUnits is
 * overwritten with the target scale only at the end of its pass. Loop starts, steps, comparison
 * values and factors come from ConstantTable, and text comes from StringTable. The other methods
 * filter characters, append two check characters to a code, copy byte arrays and write bytes as
 * nibble characters.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Calibration
{
	internal sealed partial class ByteUtilities
	{
		/// <summary>
		/// Static, so one array is shared by all code in ByteUtilities rather than held per
		/// instance.
		/// </summary>
		internal static int[] IntBuffer;

		/// <summary>
		/// Static, so one array is shared by all code in ByteUtilities rather than held per
		/// instance.
		/// </summary>
		internal static byte[] ByteBuffer;

		/// <summary>
		/// Adds value to the shared RuntimeConfiguration.Entries list only when IndexOf returns the
		/// ConstantTable value checked here.
		/// </summary>
		internal static void AddIfAbsent(string value)
		{
			if (RuntimeConfiguration.Entries.IndexOf(value) == ConstantTable.GetInt32(97880))
			{
				RuntimeConfiguration.Entries.Add(value);
			}
		}

		/// <summary>
		/// Returns one ConstantTable code when all passes finish and another when any exception is
		/// caught. Because product is edited in place, a failure partway leaves the values
		/// converted so far changed.
		/// </summary>
		internal static DraveFen.SDK.DraveFenIO.ERROR_CODES ConvertProductScale(ref DraveFen.SDK.DraveFenIO.ProductInfo product, DraveFen.SDK.DraveFenIO.SENSOR_SCALE scale)
		{
			try
			{
				// Product-level thresholds are converted from a fixed source scale taken from
				// ConstantTable, not from any sensor's units.
				if ((int)DoubleArrayLength.GetLength(product.AlertThreshold) != 0)
				{
					int c = ConstantTable.GetInt32(97884);
					while (c < (int)DoubleArrayLength.GetLength(product.AlertThreshold))
					{
						product.AlertThreshold[c] = ScaleConversion.ConvertScale(product.AlertThreshold[c], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(97888), scale, (short)ConstantTable.GetInt32(97892));
						c += ConstantTable.GetInt32(97896);
					}
				}
				using (List<DraveFen.SDK.DraveFenIO.SensorReading>.Enumerator enumerator = product.Readings.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DraveFen.SDK.DraveFenIO.SensorReading current = enumerator.Current;
						int num = ConstantTable.GetInt32(97900);
						while (num < current.Reading.Count)
						{
							// A value at column num is converted when no sensor exists at that
							// position or that sensor's units match either of two ConstantTable
							// values. Other columns are left as they are.
							if (product.Sensors.Count <= num || ((int)product.Sensors[num].MeasurementUnits == ConstantTable.GetInt32(97904) || (int)product.Sensors[num].MeasurementUnits == ConstantTable.GetInt32(97908)))
							{
								// The source scale comes from the sensor at a fixed ConstantTable
								// index, not from sensor num, so every converted column in a row
								// uses one source scale. If Sensors has no entry at that index,
								// this throws and the catch returns the failure code.
								current.Reading[num] = ScaleConversion.ConvertScale(current.Reading[num], product.Sensors[ConstantTable.GetInt32(97912)].MeasurementUnits, scale, (short)ConstantTable.GetInt32(97916));
							}
							num += (int)ConstantTable.GetInt32(97920);
						}
					}
				}
				// This pass must run after the reading pass. The reading pass reads
				// MeasurementUnits as its source scale, and this pass overwrites MeasurementUnits
				// with the target.
				using (List<DraveFen.SDK.DraveFenIO.ProductSensor>.Enumerator sensorEnumerator = product.Sensors.GetEnumerator())
				{
					while (sensorEnumerator.MoveNext())
					{
						DraveFen.SDK.DraveFenIO.ProductSensor sensor = sensorEnumerator.Current;
						// A sensor whose units equal this ConstantTable value is skipped entirely,
						// so its limits, statistics, thresholds and units all stay unchanged.
						if ((int)sensor.MeasurementUnits != ConstantTable.GetInt32(97924))
						{
							sensor.UpperAlert = ScaleConversion.ConvertScale(sensor.UpperAlert, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97928));
							sensor.UpperLimit = ScaleConversion.ConvertScale(sensor.UpperLimit, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97932));
							sensor.UpperRated = ScaleConversion.ConvertScale(sensor.UpperRated, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97936));
							sensor.LowerAlert = ScaleConversion.ConvertScale(sensor.LowerAlert, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97940));
							sensor.LowerLimit = ScaleConversion.ConvertScale(sensor.LowerLimit, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97944));
							sensor.LowerRated = ScaleConversion.ConvertScale(sensor.LowerRated, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97948));
							// A null Statistics list is left as is. Each entry's values are
							// converted from the sensor's current, not yet overwritten, units.
							if (sensor.Statistics != null)
							{
								using (List<DraveFen.SDK.DraveFenIO.Statistics>.Enumerator enumerator2 = sensor.Statistics.GetEnumerator())
								{
									while (enumerator2.MoveNext())
									{
										DraveFen.SDK.DraveFenIO.Statistics statistics = enumerator2.Current;
										statistics.Average = ScaleConversion.ConvertScale(statistics.Average, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97952));
										statistics.Highest = ScaleConversion.ConvertScale(statistics.Highest, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97956));
										statistics.Lowest = ScaleConversion.ConvertScale(statistics.Lowest, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97960));
										statistics.MKT = ScaleConversion.ConvertScale(statistics.MKT, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97964));
										statistics.AvgDewDiff = ScaleConversion.ConvertScale(statistics.AvgDewDiff, sensor.MeasurementUnits, scale, (short)ConstantTable.GetInt32(97968));
										// Degree-minutes, both standard deviations and per-alarm
										// degree-minutes are multiplied by plain ConstantTable
										// factors only for this pair of source units going to this
										// target. The branch below divides them in the reverse
										// case. Any other pair of units leaves them untouched,
										// because they do not go through ConvertScale.
										if (((int)sensor.MeasurementUnits == ConstantTable.GetInt32(97972) || (int)sensor.MeasurementUnits == ConstantTable.GetInt32(97976)) && (int)scale == ConstantTable.GetInt32(97980))
										{
											statistics.DegreeMinutesAbove = statistics.DegreeMinutesAbove * ConstantTable.GetDouble(97984);
											statistics.DegreeMinutesBelow = statistics.DegreeMinutesBelow * ConstantTable.GetDouble(97992);
											statistics.StandDevSampleBased = statistics.StandDevSampleBased * ConstantTable.GetDouble(98000);
											statistics.StandDevPopulationBased = statistics.StandDevPopulationBased * ConstantTable.GetDouble(98008);
											if (statistics.AlarmStatistics != null)
											{
												using (List<DraveFen.SDK.DraveFenIO.AlarmStats>.Enumerator enumerator3 = statistics.AlarmStatistics.GetEnumerator())
												{
													while (enumerator3.MoveNext())
													{
														DraveFen.SDK.DraveFenIO.AlarmStats alarmStats = enumerator3.Current;
														alarmStats.DegreeMinutesAlert = alarmStats.DegreeMinutesAlert * ConstantTable.GetDouble(98016);
													}
												}
											}
										}
										else if ((int)sensor.MeasurementUnits == ConstantTable.GetInt32(98024) && ((int)scale == ConstantTable.GetInt32(98028) || (int)scale == ConstantTable.GetInt32(98032)))
										{
											statistics.DegreeMinutesAbove = statistics.DegreeMinutesAbove / ConstantTable.GetDouble(98036);
											statistics.DegreeMinutesBelow = statistics.DegreeMinutesBelow / ConstantTable.GetDouble(98044);
											statistics.StandDevSampleBased = statistics.StandDevSampleBased / ConstantTable.GetDouble(98052);
											statistics.StandDevPopulationBased = statistics.StandDevPopulationBased / ConstantTable.GetDouble(98060);
											if (statistics.AlarmStatistics != null)
											{
												using (List<DraveFen.SDK.DraveFenIO.AlarmStats>.Enumerator enumerator4 = statistics.AlarmStatistics.GetEnumerator())
												{
													while (enumerator4.MoveNext())
													{
														DraveFen.SDK.DraveFenIO.AlarmStats alarmStats2 = enumerator4.Current;
														alarmStats2.DegreeMinutesAlert = alarmStats2.DegreeMinutesAlert / ConstantTable.GetDouble(98068);
													}
												}
											}
										}
										// Scale and UserScale are set to the target on every
										// entry, including entries where neither factor branch
										// ran.
										statistics.Scale = scale;
										statistics.UserScale = scale;
									}
								}
							}
							// Like the product thresholds, sensor thresholds use a fixed
							// ConstantTable source scale rather than the sensor's own units.
							if ((int)DoubleArrayLength.GetLength(sensor.AlertThreshold) != 0)
							{
								int c2 = ConstantTable.GetInt32(98076);
								while (c2 < (int)DoubleArrayLength.GetLength(sensor.AlertThreshold))
								{
									sensor.AlertThreshold[c2] = ScaleConversion.ConvertScale(sensor.AlertThreshold[c2], (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetInt32(98080), scale, (short)ConstantTable.GetInt32(98084));
									c2 += ConstantTable.GetInt32(98088);
								}
							}
							// This is set last because every conversion above for this sensor
							// takes the old MeasurementUnits as its source. A later call with the
							// same target reads the new units as the source.
							sensor.MeasurementUnits = scale;
						}
					}
				}
			}
			catch (Exception p)
			{
				// The exception is logged with a timestamp through AppendSessionLog and not
				// rethrown, so callers see only the returned code.
				AppendSessionLog(StringJoiner4.Join(StringTable.GetString(16326), DateTime.Now.ToString(), StringTable.GetString(16403), p.ToString()));
				return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(98092);
			}
			return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(98096);
		}

		/// <summary>
		/// The cast to byte keeps only the low 8 bits of each char, so wider characters are judged
		/// by those bits alone. A null text throws at text.Length.
		/// </summary>
		internal static string SanitizeAscii(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int i = ConstantTable.GetInt32(98100);
			while (i < text.Length)
			{
				char c = text[i];
				byte b = (byte)c;
				// Characters below the lower bound or above the upper bound get the same
				// StringTable replacement. That replacement need not be one character long, so the
				// output length can differ from the input.
				if (b < ConstantTable.GetInt32(98104))
				{
					stringBuilder.Append(StringTable.GetString(5222));
				}
				else if (b > ConstantTable.GetInt32(98108))
				{
					stringBuilder.Append(StringTable.GetString(5222));
				}
				else
				{
					stringBuilder.Append(c);
				}
				i += ConstantTable.GetInt32(98112);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns empty for null or short input. Otherwise it derives one character from a
		/// weighted sum over code and appends it, then derives a second character the same way over
		/// the extended text and appends that.
		/// </summary>
		internal static string ComputeTwoCharChecksum(string code)
		{
			string text = code;
			if (code == null || code.Length < ConstantTable.GetInt32(98116))
			{
				return string.Empty;
			}
			// Longer codes are cut to a ConstantTable-sized substring. The first sum below still
			// indexes code, not this cut text.
			if (code.Length > ConstantTable.GetInt32(98120))
			{
				text = code.Substring(ConstantTable.GetInt32(98124), ConstantTable.GetInt32(98128));
			}
			long num = ConstantTable.GetInt32(98132);
			int num2 = ConstantTable.GetInt32(98136);
			// Each character, minus an offset, is weighted by its position plus an offset. The
			// bound is a fixed constant rather than code.Length, so shorter input throws
			// IndexOutOfRangeException.
			for (int i = ConstantTable.GetInt32(98140); i < ConstantTable.GetInt32(98156); i += ConstantTable.GetInt32(98152))
			{
				num2 = code[i];
				num2 -= ConstantTable.GetInt32(98144);
				num += num2 * (i + ConstantTable.GetInt32(98148));
			}
			// The remainder is shifted by one of two offsets depending on a threshold, so
			// remainders on either side map to separate character ranges. A negative sum gives a
			// negative remainder under C#'s %, which takes the first branch.
			long num3 = num % ConstantTable.GetInt32(98160);
			if (num3 < ConstantTable.GetInt32(98164))
			{
				num3 += ConstantTable.GetInt32(98168);
			}
			else
			{
				num3 += ConstantTable.GetInt32(98172);
			}
			char c = (char)num3;
			text = StringJoiner2.Join(text, c.ToString());
			num = ConstantTable.GetInt32(98176);
			// The second pass indexes text, which now ends with the first check character. That
			// character therefore feeds the second one when the bound reaches it.
			for (int i = ConstantTable.GetInt32(98180); i < ConstantTable.GetInt32(98196); i += ConstantTable.GetInt32(98192))
			{
				num2 = text[i];
				num2 -= ConstantTable.GetInt32(98184);
				num += num2 * (i + ConstantTable.GetInt32(98188));
			}
			long num4 = num % ConstantTable.GetInt32(98200);
			if (num4 < ConstantTable.GetInt32(98204))
			{
				num4 += ConstantTable.GetInt32(98208);
			}
			else
			{
				num4 += ConstantTable.GetInt32(98212);
			}
			char c2 = (char)num4;
			text = StringJoiner2.Join(text, c2.ToString());
			return text;
		}

		/// <summary>
		/// Returns null for null input. Otherwise it returns a new array of equal length holding
		/// source's bytes, so later writes to either array do not show in the other.
		/// </summary>
		internal static byte[] CloneBytes(byte[] source)
		{
			if (source == null)
			{
				return null;
			}
			byte[] array = ByteArrayFactory.Create((int)ArrayHelper.GetLength(source));
			Array.Copy(source, array, (int)ArrayHelper.GetLength(source));
			return array;
		}

		/// <summary>
		/// Each byte i fills a slot of num characters starting at i * num: high nibble, low nibble,
		/// then a separator when withSeparator is set. Null input returns an empty string.
		/// </summary>
		internal static string EncodeNibbles(byte[] bytes, bool withSeparator = true)
		{
			if (bytes == null)
			{
				return string.Empty;
			}
			short num = (short)ConstantTable.GetInt32(98216);
			if (withSeparator)
			{
				num = (short)ConstantTable.GetInt32(98220);
			}
			// The buffer holds byte count times slot width characters. Any slot position left
			// unwritten stays '\0' in the returned string.
			char[] array = CharArrays.Create((int)ArrayHelper.GetLength(bytes) * num);
			for (int i = ConstantTable.GetInt32(98224); i < (int)ArrayHelper.GetLength(bytes); i += ConstantTable.GetInt32(98272))
			{
				// Nibbles above the ConstantTable threshold get one offset and the rest get
				// another, so the two value ranges map to separate character ranges.
				byte b = (byte)(bytes[i] >> ConstantTable.GetInt32(98228));
				array[i * (int)num] = (char)((b > ConstantTable.GetInt32(98232)) ? (b + ConstantTable.GetInt32(98240)) : (b + ConstantTable.GetInt32(98236)));
				b = (byte)(bytes[i] & ConstantTable.GetInt32(98244));
				array[i * (int)num + ConstantTable.GetInt32(98248)] = (char)((b > ConstantTable.GetInt32(98252)) ? (b + ConstantTable.GetInt32(98260)) : (b + ConstantTable.GetInt32(98256)));
				if (withSeparator)
				{
					array[i * (int)num + ConstantTable.GetInt32(98264)] = (char)ConstantTable.GetInt32(98268);
				}
			}
			return new string(array);
		}

		/// <summary>
		/// Uses the same slot layout as the array overload, with its own ConstantTable entries. It
		/// has no null check, so a null list throws at bytes.Count.
		/// </summary>
		internal static string EncodeNibbles(List<byte> bytes, bool withSeparator = true)
		{
			short num = (short)ConstantTable.GetInt32(98276);
			if (withSeparator)
			{
				num = (short)ConstantTable.GetInt32(98280);
			}
			char[] array = CharArrays.Create(bytes.Count * num);
			for (int i = ConstantTable.GetInt32(98284); i < bytes.Count; i += ConstantTable.GetInt32(98332))
			{
				byte b = (byte)(bytes[i] >> ConstantTable.GetInt32(98288));
				array[i * (int)num] = (char)((b > ConstantTable.GetInt32(98292)) ? (b + ConstantTable.GetInt32(98300)) : (b + ConstantTable.GetInt32(98296)));
				b = (byte)(bytes[i] & ConstantTable.GetInt32(98304));
				array[i * (int)num + ConstantTable.GetInt32(98308)] = (char)((b > ConstantTable.GetInt32(98312)) ? (b + ConstantTable.GetInt32(98320)) : (b + ConstantTable.GetInt32(98316)));
				if (withSeparator)
				{
					array[i * (int)num + ConstantTable.GetInt32(98324)] = (char)ConstantTable.GetInt32(98328);
				}
			}
			return new string(array);
		}
	}
}
