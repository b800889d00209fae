/*
 * Implements the device protocol for a logger with an internal temperature channel, a second
 * temperature channel and a humidity channel. It works on the byte buffers RawData and
 * AccumulatedData, located through address tables held by a TableInitializer session. Read, write
 * and response ranges are sliced out of those buffers and passed through
 * ByteUtilities.ComputeCheckBytes, either to check the bytes stored with them or to rebuild those
 * bytes. ParseProductInfo drives reading: it reads battery data, validates, and then calls
 * ReadProductSensor. ReadProductSensor builds three ProductSensor entries, and DecodeReading and
 * OnLogOpened address them by position. OnLogOpened and ProcessCommand write in the other
 * direction, encoding sensor settings back into the buffers, and UpdateSensor and OnLogOpened
 * translate between OptionFlags alert-control bits and SENSOR_FLAGS.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Resources;

using System.Windows.Forms;


using FTD2XX_NET;

using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
	/// <summary>
	/// Abstract base for device protocol classes; InitializeDevice is sealed, so the baseline
	/// limits set there apply to every derived device, while the other overrides can still be
	/// replaced.
	/// </summary>
	internal abstract class DraveFenProtocolBase : BranchInstruction
	{
		#region Protected Member Functions

		protected DraveFenProtocolBase()
		{
		}

		// Initializes constants specific for a device
		protected sealed override void InitializeDevice()
		{
			//Baseline Constants for all DraveFen Products
			MinLogInterval = 30000;
			// (1<<16)-1 is 65535, so the maximum is 65,535,000: the largest 16-bit count, scaled
			// by 1000 to the units MinLogInterval uses.
			MaxLogInterval = ((1<<16)-1) * 1000;
			// 65534, one below the largest 16-bit value.
			MaxRecordDelay = ((1<<16) - 2);
			PasswordBytes = 4;
			UserInfoBytes = 16;
			ChannelInfoBytes = 8;
			// 512 * 1024 is 524,288.
			MaxBuffer = 512 * 1024;
		}

		// Calculates battery voltage based on information read in from a logger
		protected override ushort CalibrateValue(TableInitializer session)
		{
			double num;
			double num22;
			// Both reads take the same byte, since 0x42 is 66, so for any nonzero byte the ratio
			// is 1 and the result is 154.08 rounded by Convert.ToUInt16 to 154; a zero byte takes
			// the guard below and yields 0.
			num = Convert.ToDouble(CalibrationBytes[66]);
			num22 = Convert.ToDouble(CalibrationBytes[0x42]);
			if (num22 != 0.0)
			{
				return Convert.ToUInt16((double) ((154.08 * num) / num22));
			}
			return Convert.ToUInt16((int) 0);
		}

		/// <summary>
		/// Copies the read range from RawData, or from AccumulatedData when accumulated is true;
		/// the length is end minus start as unsigned values, so ReadEndAddress must not be below
		/// ReadStartAddress or the subtraction underflows to a huge length.
		/// </summary>
		internal override List<byte> BuildReadCommand(TableInitializer session, bool accumulated = false)
		{
			List<byte> list = new List<byte>();
			uint position;
			position = session.ReadStartAddress[0x2d];
			uint num2;
			num2 = session.ReadEndAddress[0x2d] - session.ReadStartAddress[0x2d];
			List<byte> source;
			if (!accumulated)
			{
				source = RawData;
			}
			else
			{
				source = AccumulatedData;
			}
			list.AddRange(SliceBuffer(position, num2, source));
			return list;
		}

		/// <summary>
		/// Builds the write range as two slices from the same buffer chosen by accumulated: the
		/// main slice from WriteStartAddress, whose length also adds WriteEndAddress[0x26], and a
		/// second slice from ExtraStartAddress. CheckWriteChecksum and GetPayload2 pass true, so
		/// their check bytes cover AccumulatedData.
		/// </summary>
		internal override List<byte> BuildWriteCommand(TableInitializer session, bool accumulated = false)
		{
			List<byte> list = new List<byte>();
			uint position, num3;
			position = session.WriteStartAddress[0x2d];
			num3 = session.WriteEndAddress[0x2d] - session.WriteStartAddress[0x2d] + session.WriteEndAddress[0x26];
			List<byte> source;
			if (!accumulated)
			{
				source = RawData;
			}
			else
			{
				source = AccumulatedData;
			}
			list.AddRange(SliceBuffer(position, num3, source));
			list.AddRange(SliceBuffer(session.ExtraStartAddress[0x26], session.ExtraEndAddress[0x26] - session.ExtraStartAddress[0x3a] + session.ExtraEndAddress[0x26], accumulated ? AccumulatedData : RawData));
			return list;
		}

		/// <summary>
		/// The read range is checked first, and a failure there returns false without checking the
		/// write range.
		/// </summary>
		protected override bool IsValidResponse(TableInitializer session)
		{

			if (!CheckReadChecksum(session))
			{
				return false;
			}

			if (!CheckWriteChecksum(session))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// For each of the read and write ranges, it appends the two bytes already stored at that
		/// range's checksum address in RawData, then the full ComputeCheckBytes result over the
		/// range taken from AccumulatedData. The capacity of 18 only presizes the list; the final
		/// length depends on the array ComputeCheckBytes returns.
		/// </summary>
		internal override List<byte> GetPayload2(TableInitializer session)
		{
			List<byte> list = new List<byte>(18);
			// Start Address
			list.Add(RawData[Convert.ToInt32(session.ReadChecksumAddress[17])]);
			list.Add(RawData[Convert.ToInt32(session.ReadChecksumAddress[17]) + 1]);
			// Data Size
			List<byte> listdata = BuildReadCommand(session, true);
			byte[] tempbyte = ByteUtilities.ComputeCheckBytes(listdata.ToArray());
			list.AddRange(tempbyte);

			list.Add(RawData[Convert.ToUInt16(session.WriteChecksumAddress[17])]);
			list.Add(RawData[Convert.ToUInt16(session.WriteChecksumAddress[17]) + 1]);
			// Data Size
			tempbyte = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(session, true).ToArray());
			list.AddRange(tempbyte);
			return list;
		}
		/// <summary>
		/// This always accepts, so CheckReadChecksum and CheckWriteChecksum pass even on a mismatch
		/// unless a derived class overrides this method.
		/// </summary>
		protected override bool ValidateCalibration(TableInitializer session, int index )
		{
			return true;
		}
		private bool CheckReadChecksum(TableInitializer session)
		{
			byte[] commandbytes = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, true).ToArray());
			// Compares the stored byte at ReadChecksumAddress with element 13 of the computed
			// check bytes, and the byte three positions further on with element 15; the computed
			// array needs at least 16 elements. A mismatch on either defers to ValidateCalibration
			// with index 0.
			if (RawData[Convert.ToInt32(session.ReadChecksumAddress[17])] != commandbytes[13] || RawData[(int)(Convert.ToInt32(session.ReadChecksumAddress[17]) + 3)] != commandbytes[15])
			{
				if (!ValidateCalibration(session, 0))
					return false;
			}
			return true;
		}

		private bool CheckWriteChecksum(TableInitializer session)
		{
			// Same comparison as CheckReadChecksum, applied to the write range and
			// WriteChecksumAddress.
			byte[] commandbytes = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(session, true).ToArray());
			if ((RawData[Convert.ToInt32(session.WriteChecksumAddress[17])] != commandbytes[13]) || (RawData[(int)(Convert.ToInt32(session.WriteChecksumAddress[17]) + 3)] != commandbytes[15]))
			{
				if (!ValidateCalibration(session, 0))
					return false;
			}
			return true;
		}

		protected override bool LoadCalibrationItems(TableInitializer session, int index, bool reload = false)
		{
			return ReadCorrectionItems(session, 0x28, index);
		}

		/// <summary>
		/// Splits the byte at the read start address with SplitIntoBytes: one part becomes
		/// CalVersion and another bounds the loop, while CalInstallKey is read from its own
		/// address. Each iteration computes an item address as the correction table base plus item
		/// times a stride, reads a reference value and one correction byte there, scales both by
		/// table divisors and appends a CorrectionItem to LogEntries[index]. Nothing is cleared
		/// first, so repeated calls append duplicate items.
		/// </summary>
		protected override bool ReadCorrectionItems(TableInitializer session, byte itemCount, int index)
		{
			byte[] versionBytes = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(session.ReadStartAddress[ConstantTable.GetInt32(51264)])]);
			CalInstallKey = RawData[Convert.ToInt32(session.CalInstallKeyAddress[ConstantTable.GetInt32(51268)])];
			CalVersion = versionBytes[ConstantTable.GetInt32(51272)];
			for (int item = ConstantTable.GetInt32(51276); item < versionBytes[ConstantTable.GetInt32(51316)]; item += ConstantTable.GetInt32(51312))
			{
				uint itemAddress = Convert.ToUInt32(session.CorrectionTableAddress[ConstantTable.GetInt32(51280)] + item * ConstantTable.GetInt32(51284));
				// The reference slice is turned into a 32-bit value, narrowed to 16 bits and read
				// as signed by ToInt16Safe before it is divided.
				short rawReference = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(itemAddress, (uint)ConstantTable.GetInt32(51288), RawData))));
				byte rawCorrection = RawData[Convert.ToInt32(itemAddress + (uint)ConstantTable.GetInt32(51292))];
				double reference = rawReference / ConstantTable.GetDouble(51296);
				double correction = ByteUtilities.ToInt16Safe(rawCorrection) / ConstantTable.GetDouble(51304);
				CorrectionItem correctionItem = new CorrectionItem(reference, correction);
				LogEntries[index].CorrectionItems.Add(correctionItem);
			}
			return ConstantTable.GetInt32(51320) != 0;
		}

		/// <summary>
		/// On SUCCESS the flags are replaced by NOT_LOGGING_SNSR, discarding whatever the caller
		/// had set; on any other ErrorCode the existing flags are kept and only added to.
		/// </summary>
		internal override void UpdateSensor(ref ProductSensor sensor)
		{
			if (ErrorCode == ERROR_CODES.SUCCESS)
			{
				sensor.SensorFlags = SENSOR_FLAGS.NOT_LOGGING_SNSR;
			}

			// These three flags are added on every call, whatever the ErrorCode.
			sensor.SensorFlags |= SENSOR_FLAGS.IN_RANGE_SNSR | SENSOR_FLAGS.NEVER_TRIPPED_SNSR | SENSOR_FLAGS.NEVER_EXCEEDED_SNSR;

			// Exactly one of ALM_PRIORITY_SNSR and FAST_RATE_SNSR is added, chosen by
			// ALERT_PRIORITY_CTRL; OnLogOpened maps either of them back to that control bit.
			if (AlertControl.HasFlag((OptionFlags.ALERT_PRIORITY_CTRL)))
			{
				sensor.SensorFlags |= SENSOR_FLAGS.ALM_PRIORITY_SNSR;
			}
			if (!AlertControl.HasFlag((OptionFlags.ALERT_PRIORITY_CTRL)))
			{
				sensor.SensorFlags |= SENSOR_FLAGS.FAST_RATE_SNSR;
			}


			// Both branches map the four alarm and warning control bits to the same disable flags,
			// so the sensor type does not change the result; OnLogOpened reverses this mapping.
			if (sensor.DeviceType == SENSOR_TYPE.INTERNAL_SENSOR)
			{
				if (AlertControl.HasFlag((OptionFlags.HIGH_ALARM_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_UPR_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.LOW_ALARM_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_LWR_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.HIGH_WARNING_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_UPR_ALM_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.LOW_WARNING_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_LWR_ALM_SNSR;
				}
			}
			else
			{
				if (AlertControl.HasFlag((OptionFlags.HIGH_ALARM_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_UPR_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.LOW_ALARM_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_LWR_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.HIGH_WARNING_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_UPR_ALM_SNSR;
				}
				if (AlertControl.HasFlag((OptionFlags.LOW_WARNING_CTRL)))
				{
					sensor.SensorFlags |= SENSOR_FLAGS.DIS_LWR_ALM_SNSR;
				}
			}

			// TRUE_DELAYS is added only for a sensor already flagged IS_CLOCK_SNSR whose two
			// delays are both nonzero; OnLogOpened turns it back into TRUE_DELAYS_CTRL.
			if (sensor.SensorFlags.HasFlag(SENSOR_FLAGS.IS_CLOCK_SNSR))
			{
				if (sensor.ConsecutiveAlertDelay != 0)
				{
					if (sensor.NonConsecutiveAlertDelay != 0)
					{
						sensor.SensorFlags |= SENSOR_FLAGS.TRUE_DELAYS;
					}
				}
			}
		}

		/// <summary>
		/// Fills info.Sensors in a fixed order (0 internal temperature, 1 temperature, 2 humidity)
		/// with identifiers index, index+1 and index+2. LogEntries[index] and LogEntries[index+1]
		/// supply the types, so LogEntries must hold at least index+2 entries, and also entries 0
		/// and 1 for the ADC alerts.
		/// </summary>
		internal override void ReadProductSensor(TableInitializer session, ref ProductInfo info, int index)
		{
			// ADC alert words are read at offset [79] with length [78]; the entries for both
			// sensors take their length from the first sensor's address tables.
			LogEntries[0].LowerAlertADC = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAdcAddress[79], session.LowerAlertAdcAddress[78], RawData));
			LogEntries[0].UpperAlertADC = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAdcAddress[79], session.UpperAlertAdcAddress[78], RawData));
			LogEntries[1].LowerAlertADC = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAdcAddress2[79], session.LowerAlertAdcAddress[78], RawData));
			LogEntries[1].UpperAlertADC = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAdcAddress2[79], session.UpperAlertAdcAddress[78], RawData));
			// A zero upper alert ADC is replaced by that entry's upper limit ADC; otherwise
			// DecodeReading's sensorReading >= UpperAlertADC test would flag every reading.
			foreach (SensorTable entry in LogEntries)
			{
				if (entry.UpperAlertADC == 0)
				{
					entry.UpperAlertADC = entry.UpperLimitADC;
				}
			}
			ProductSensor internalTemp;
			ProductSensor temp;
			ProductSensor humid;

			internalTemp = new ProductSensor();
			temp = new ProductSensor();
			humid = new ProductSensor();

			// Clearing first means the three Add calls below leave exactly three sensors.
			info.Sensors.Clear();

			// BEGIN_DELAY_STATUS sets the first sensor's alarm flags and ALERT_STATUS_0 sets the
			// second's; these are assignments, and no other alarm flags are set here.
			if (AlertStatus.HasFlag(global::Calibration.ControlFlags.BEGIN_DELAY_STATUS))
			{
				internalTemp.AlarmFlags = ALARM_FLAGS.NOT_LOG_YET_ALRM;
			}
			if (AlertStatus.HasFlag(global::Calibration.ControlFlags.ALERT_STATUS_0))
			{
				temp.AlarmFlags = ALARM_FLAGS.IN_ALARM;
			}

			// Delays are single bytes in RawData; the maximum delay fields are fixed at 1.
			internalTemp.DeviceType = LogEntries[index].SensorType;
			internalTemp.Identifier = Convert.ToUInt16(index);
			internalTemp.NumDecimalPoints = 1;
			internalTemp.ConsecutiveAlertDelay = RawData[Convert.ToInt32(session.ConsecDelayAddress[97])];
			internalTemp.NonConsecutiveAlertDelay = RawData[Convert.ToInt32(session.NonConsecDelayAddress[97])];
			internalTemp.MaxConsecAlertDelay = 1;
			internalTemp.MaxNonConsecAlertDelay = 1;
			internalTemp.MeasurementUnits = SENSOR_SCALE.CELSIUS;
			internalTemp.UpperRated = ScaleConversion.ConvertScale((int)UpperTempLimit, SENSOR_SCALE.CELSIUS, internalTemp.MeasurementUnits, internalTemp.NumDecimalPoints);
			internalTemp.LowerRated = ScaleConversion.ConvertScale((int)LowerTempLimit, SENSOR_SCALE.CELSIUS, internalTemp.MeasurementUnits, internalTemp.NumDecimalPoints);

			// Seeds lower with 3e10 and upper with -1e9 before TryNormalizePair updates them by
			// reference; whatever comes back, the upper limit is capped at 135.0.
			double lowerLimit = 30000000000.0;
			double upperLimit = -1000000000.0;
			bool isConverted = LogEntries[0].TryNormalizePair(ref lowerLimit, ref upperLimit);

			if (upperLimit > 135.0)
			{
				upperLimit = 135.0;
			}
			internalTemp.UpperLimit = ScaleConversion.ConvertScale(upperLimit, SENSOR_SCALE.CELSIUS, internalTemp.MeasurementUnits, internalTemp.NumDecimalPoints);
			internalTemp.LowerLimit = ScaleConversion.ConvertScale(lowerLimit, SENSOR_SCALE.CELSIUS, internalTemp.MeasurementUnits, internalTemp.NumDecimalPoints);
			// UpdateSensor runs before the alerts and calibration date are set, because it reads
			// only flags and delays, which are already in place.
			UpdateSensor(ref internalTemp);

			// Read the upper and lower alert values
			short AlertUpper;
			short AlertLower;
			// Alert words hold tenths: a stored 250 gives 25.0 after the division below, and
			// ConvertScale is then called with 0 decimals.
			AlertUpper = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAddress[79], session.UpperAlertAddress[78], RawData))));
			AlertLower = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAddress[79], session.LowerAlertAddress[78], RawData))));

			// Older formats store alerts in the scale selected by ALERT_FAHRENHEIT, so a stored
			// 770 with that flag is 77.0 Fahrenheit and is converted into the sensor's Celsius
			// units; newer formats are always read as Celsius. ProcessCommand performs a similar
			// conversion when it raises the format version.
			if (FormatVersion < ConstantTable.GetInt32(51600))
			{
				SENSOR_SCALE LoggerScale = SENSOR_SCALE.CELSIUS;

				if (DataFlags.HasFlag(DATA_FLAGS.ALERT_FAHRENHEIT))
				{
					LoggerScale = SENSOR_SCALE.FAHRENHEIT;
				}
				internalTemp.UpperAlert =
					ScaleConversion.ConvertScale(
						AlertUpper / 10.0,
						LoggerScale,
						internalTemp.MeasurementUnits,
						0
					);
				internalTemp.LowerAlert =
					ScaleConversion.ConvertScale(
						AlertLower / 10.0,
						LoggerScale,
						internalTemp.MeasurementUnits,
						0
					);
			}
			else
			{
				internalTemp.UpperAlert =
					ScaleConversion.ConvertScale(
						AlertUpper / 10.0,
						SENSOR_SCALE.CELSIUS,
						internalTemp.MeasurementUnits,
						0
					);
				internalTemp.LowerAlert =
					ScaleConversion.ConvertScale(
						AlertLower / 10.0,
						SENSOR_SCALE.CELSIUS,
						internalTemp.MeasurementUnits,
						0
					);
			}

			// This local hides the CalInstallKey member for the rest of the method; its value
			// comes from WriteEndAddress[17], not from the CalInstallKeyAddress used in
			// ReadCorrectionItems.
			byte CalInstallKey = RawData[Convert.ToInt32(session.WriteEndAddress[17])];
			byte[] CalDate = SliceBuffer(session.CalDateAddress[0], session.CalDateAddress[2], RawData);
			internalTemp.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(CalDate));
			internalTemp.CalInstallKey = CalInstallKey;

			info.Sensors.Add(internalTemp);

			temp.DeviceType = LogEntries[index + 1].SensorType;
			temp.Identifier = Convert.ToUInt16(index + 1);
			temp.NumDecimalPoints = 1;
			temp.ConsecutiveAlertDelay = RawData[Convert.ToInt32(session.ConsecDelayAddress2[97])];
			temp.NonConsecutiveAlertDelay = RawData[Convert.ToInt32(session.NonConsecDelayAddress2[97])];
			temp.MaxConsecAlertDelay = 1;
			temp.MaxNonConsecAlertDelay = 1;
			temp.MeasurementUnits = SENSOR_SCALE.CELSIUS;
			// The second temperature channel has a fixed 0 to 60 range instead of the device
			// limits used for the first channel.
			temp.UpperLimit = 60;
			temp.UpperRated = 60;
			temp.LowerLimit = 0;
			temp.LowerRated = 0;
			// This channel's alerts are stored in hundredths: a stored 4550 gives 45.5, matching
			// the *100 encoding in OnLogOpened.
			temp.UpperAlert = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAddress2[79], session.UpperAlertAddress2[78], RawData)))) / 100.0;
			temp.LowerAlert = ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAddress2[79], session.LowerAlertAddress2[78], RawData)))) / 100.0;
			CalDate = SliceBuffer(session.CalDateAddress2[15], session.CalDateAddress2[14], RawData);

			UpdateSensor(ref temp);
			info.Sensors.Add(temp);

			// The humidity entry gets only its identity and units; no limits, alerts or
			// UpdateSensor flags are set for it.
			humid.DeviceType = SENSOR_TYPE.HUMIDITY;
			humid.Identifier = Convert.ToUInt16(index + 2);
			humid.NumDecimalPoints = 1;
			humid.MeasurementUnits = SENSOR_SCALE.HUMIDITY;

			info.Sensors.Add(humid);
		}

		/// <summary>
		/// Produces three values, each with its own attributes: temperature, humidity and a third
		/// value from CalculateResistance. With calibrationCode 0 it reads two 16-bit words from
		/// RawData, the one at address+0xB into UpperAlert and the one at address into LowerAlert.
		/// Any other code seeds both words from the code and stamps the reading with the current
		/// UTC time.
		/// </summary>
		internal override SensorReading DecodeReading(uint address, READING_ATTRIBUTES attributes, ref ProductInfo info, ushort calibrationCode = 0)
		{
			SensorReading reading;
			READING_ATTRIBUTES tempReadAttrib;
			READING_ATTRIBUTES humidReadAttrib;
			ushort UpperAlert = 0x000;
			ushort LowerAlert = 0x000;

			reading = new SensorReading();
			tempReadAttrib = attributes;
			humidReadAttrib = attributes;

			if (calibrationCode == 0)
			{
				reading.TimeStamp = info.LastReading;
				UpperAlert = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(address + 0xB, 2, RawData)));
				LowerAlert = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(address, 2, RawData)));
			}
			else
			{
				//set time to the time of the calibration
				reading.TimeStamp = DateTime.UtcNow;

				UpperAlert = calibrationCode;
				LowerAlert = calibrationCode;
				// LowerAlert is reduced by 10 until it is 10 or less: code 37 gives 37, 27, 17 and
				// then 7, and code 30 stops at 10.
				while (LowerAlert > 10)
				{
					LowerAlert = (ushort)(LowerAlert - 10);
				}
				if (LowerAlert == 0)
				{
					LowerAlert = 12;
				}
				reading.Comment = ErrorFormatter.Concat(UpperAlert.ToString(), StringTable.GetString(470), LowerAlert.ToString());

			}

			ushort sensorReading = 0x0000;
			// The low 14 bits of the UpperAlert word are the temperature count, clamped into the
			// first entry's limit ADC range; because of the clamp, the zero test below can only
			// pass when LowerLimitADC is 0.
			sensorReading = Convert.ToUInt16(UpperAlert & 0x3fff);
			if (sensorReading > LogEntries[0].UpperLimitADC)
			{
				sensorReading = LogEntries[0].UpperLimitADC;
			}
			if (sensorReading < LogEntries[0].LowerLimitADC)
			{
				sensorReading = LogEntries[0].LowerLimitADC;
			}
		
			// calculated temperature value
			double temperatureValue = LogEntries[0].DecodeValue(sensorReading, SelectedScale);

			// Bits 10 to 13 of the LowerAlert word form a 4-bit field, and a value above 4 marks
			// ABOVELIMIT; for example, 0x1400 gives 5. A word of 0xFFFF skips both tests. These
			// bits also fall inside the 14-bit mask used for the humidity count below.
			if (LowerAlert != 0xffff)
			{
				if (((LowerAlert & 0x3C00) >> 10) > 4)
				{
					tempReadAttrib |= READING_ATTRIBUTES.ABOVELIMIT;
				}
				if ((LowerAlert & ConstantTable.GetInt32(51888)) > ConstantTable.GetInt32(51892))
				{
					tempReadAttrib |= READING_ATTRIBUTES.BELOWLIMIT;
				}
			}

			// Counts above the table threshold, or zero, set RDNG_USED and replace the value with
			// -1000; alarm and limit flags are evaluated only for non-calibration reads that pass
			// this test.
			if (sensorReading > ConstantTable.GetInt32(51900) || sensorReading == 0)
			{
				tempReadAttrib |= READING_ATTRIBUTES.RDNG_USED;
				temperatureValue = -1000;
			}
			else if (calibrationCode == 0)
			{
				if (sensorReading >= LogEntries[0].UpperAlertADC)
				{
					tempReadAttrib |= READING_ATTRIBUTES.RDNG_RETURN_ALM;
				}
				if (sensorReading <= LogEntries[0].LowerAlertADC)
				{
					tempReadAttrib |= READING_ATTRIBUTES.RDNG_RET_RETURN_ALM;
				}

				// A value that rounds to exactly the upper alert is moved 1 unit below it unless
				// RDNG_RETURN_ALM is set: with an alert of 30.0, a value of 29.96 becomes 29.0.
				if (Math.Round(temperatureValue, 1) == info.Sensors[0].UpperAlert)
				{
					if (!tempReadAttrib.HasFlag(READING_ATTRIBUTES.RDNG_RETURN_ALM))
					{
						temperatureValue = info.Sensors[0].UpperAlert - 1;
					}
				}
				// In the same way, a value that rounds to the lower alert is moved 1 unit above
				// it, gated on RDNG_USED.
				if (Math.Round(temperatureValue, 1) == info.Sensors[0].LowerAlert)
				{
					if (!tempReadAttrib.HasFlag(READING_ATTRIBUTES.RDNG_USED))
					{
						temperatureValue = info.Sensors[0].LowerAlert + 1;
					}
				}

				if (sensorReading == LogEntries[0].UpperLimitADC)
				{
					tempReadAttrib |= READING_ATTRIBUTES.ABOVELIMIT;
				}
				if (sensorReading == LogEntries[0].LowerLimitADC)
				{
					tempReadAttrib |= READING_ATTRIBUTES.BELOWLIMIT;
				}
			}
			reading.Reading.Add(temperatureValue);
			reading.ReadingAttributes.Add(tempReadAttrib);

			// Humidity uses the low 14 bits of the LowerAlert word, clamped with the same
			// first-entry ADC limits.
			sensorReading = Convert.ToUInt16(LowerAlert & 0x3fff);
			if (sensorReading > LogEntries[0].UpperLimitADC)
			{
				sensorReading = LogEntries[0].UpperLimitADC;
			}
			if (sensorReading < LogEntries[0].LowerLimitADC)
			{
				sensorReading = LogEntries[0].LowerLimitADC;
			}
			// Decoding takes the temperature converted to Celsius with one decimal as an extra
			// argument, including a -1000 marker; the result is then clamped to the 0 to 100
			// range.
			double humidityValue = LogEntries[0].DecodeValue(sensorReading, SENSOR_SCALE.HUMIDITY, ScaleConversion.ConvertScale(temperatureValue, SelectedScale, SENSOR_SCALE.CELSIUS, 1));

			if (humidityValue > 100)
			{
				humidityValue = 100;
			}
			if (humidityValue < 0)
			{
				humidityValue = 0;
			}

			if (sensorReading > ConstantTable.GetInt32(52064) || sensorReading == 0)
			{
				humidReadAttrib |= READING_ATTRIBUTES.RDNG_USED;
				humidityValue = -1000;
			}
			else if (calibrationCode == 0)
			{
				// The same 0x3C00 field tests run again for humidity, here only on non-calibration
				// reads.
				if (LowerAlert != 0xffff)
				{
					if (((LowerAlert & 0x3C00) >> 10)  > 4)
					{
						humidReadAttrib |= READING_ATTRIBUTES.ABOVELIMIT;
					}
					if ((LowerAlert & ConstantTable.GetInt32(52096)) > ConstantTable.GetInt32(52100))
					{
						humidReadAttrib |= READING_ATTRIBUTES.BELOWLIMIT;
					}
				}

				if (sensorReading >= LogEntries[0].UpperAlertADC)
				{
					humidReadAttrib |= READING_ATTRIBUTES.RDNG_RETURN_ALM;
				}
				if (sensorReading <= LogEntries[0].LowerAlertADC)
				{
					humidReadAttrib |= READING_ATTRIBUTES.RDNG_RET_RETURN_ALM;
				}

				// Humidity nudges are 0.1 and compare against info.Sensors[1] in the order
				// ReadProductSensor builds, whose alerts are stored in hundredths.
				if (Math.Round(humidityValue, 1) == info.Sensors[1].UpperAlert)
				{
					if (!humidReadAttrib.HasFlag(READING_ATTRIBUTES.RDNG_RETURN_ALM))
					{
						humidityValue = info.Sensors[1].UpperAlert - 0.1;
					}
				}
				if (Math.Round(humidityValue, 1) == info.Sensors[1].LowerAlert)
				{
					if (!humidReadAttrib.HasFlag(READING_ATTRIBUTES.RDNG_RET_RETURN_ALM))
					{
						humidityValue = info.Sensors[1].LowerAlert + 0.1;
					}
				}

				if (sensorReading == LogEntries[0].UpperLimitADC)
				{
					humidReadAttrib |= READING_ATTRIBUTES.ABOVELIMIT;
				}
				if (sensorReading == LogEntries[0].LowerLimitADC)
				{
					humidReadAttrib |= READING_ATTRIBUTES.BELOWLIMIT;
				}
			}

			reading.Reading.Add(humidityValue);
			reading.ReadingAttributes.Add(humidReadAttrib);

			// A NaN in either value yields 0 with RDNG_NO_DATA; the -1000 marker is not NaN, so it
			// still goes through CalculateResistance.
			if (double.IsNaN(humidityValue) || double.IsNaN(temperatureValue))
			{
				reading.Reading.Add(0);
				reading.ReadingAttributes.Add(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.RDNG_NO_DATA);
			}
			else
			{
				// The result is treated as Celsius, converted to SelectedScale with one decimal,
				// and capped at the temperature held in Reading[0].
				double dewPointValue = ByteUtilities.CalculateResistance(humidityValue, temperatureValue, SelectedScale);
				reading.Reading.Add(ScaleConversion.ConvertScale(dewPointValue, SENSOR_SCALE.CELSIUS, SelectedScale, 1));
				reading.ReadingAttributes.Add(DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES.NONE);

				if (reading.Reading[2] > reading.Reading[0])
				{
					reading.Reading[2] = reading.Reading[0];
				}
			}
			return reading;
		}

		internal override START_METHOD GetStartMethod()
		{
			// Matches the StartMethod and StartMethodSupported values that PopulateProductInfo
			// reports.
			return START_METHOD.LOGGER_START;
		}

		protected override bool RequiresReset()
		{
			return false;
		}

		internal override ushort GetDefaultIdentifier()
		{
			// sizeof(ushort) is the constant 2.
			return sizeof(ushort);
		}

		/// <summary>
		/// Joins three slices from one buffer: the response range, the alert-control range from
		/// AlertControlAddress to AlertControlEndAddress, and the status range, whose length is
		/// StatusLengthA plus StatusLengthB. ProcessCommand computes check bytes over this result
		/// with accumulated set to true.
		/// </summary>
		internal override List<byte> ParseResponse(TableInitializer session, bool accumulated = false, List<byte> expected = null)
		{
			List<byte> list = new List<byte>();
			uint position;
			position = session.ResponseStartAddress[0x2d];
			uint num2;
			num2 = session.ResponseEndAddress[0x2d] - session.ResponseStartAddress[0x2d];
			List<byte> source;
			if (!accumulated)
			{
				source = RawData;
			}
			else
			{
				source = AccumulatedData;
			}
			list.AddRange(SliceBuffer(position, num2, source));
			list.AddRange(SliceBuffer(session.AlertControlAddress[0x26], session.AlertControlEndAddress[0x26] - session.AlertControlAddress[0x26], accumulated ? AccumulatedData : RawData));
			list.AddRange(SliceBuffer(session.StatusAddress[0x2d], session.StatusLengthA[0x2d] + session.StatusLengthB[0x2d], accumulated ? AccumulatedData : RawData));
			return list;
		}

		protected override void PopulateProductInfo(ref ProductInfo info)
		{
			// RevisionMajor 0 makes ReadErrorCode and ParseProductInfo take their pre-revision-6
			// paths until the revision is set elsewhere.
			RevisionMajor = 0;
			ProductSensor temperature = new ProductSensor();
			temperature.DeviceType = SENSOR_TYPE.INTERNAL_SENSOR;
			temperature.Identifier = 0;
			temperature.NumDecimalPoints = 0;
			temperature.MaxConsecAlertDelay = 1;
			temperature.MaxNonConsecAlertDelay = 1;
			temperature.MeasurementUnits = SENSOR_SCALE.CELSIUS;
			temperature.UpperRated = (int)UpperTempLimit;
			temperature.LowerRated = (int)LowerTempLimit;
			temperature.UpperLimit = (int)UpperTempLimit;
			temperature.LowerLimit = (int)LowerTempLimit;
			temperature.SensorFlags = SENSOR_FLAGS.IN_RANGE_SNSR;
			// The alerts span the full signed 16-bit range, 32767 and -32768.
			temperature.UpperAlert = 32767;
			temperature.LowerAlert = -32768;

			info.Sensors.Clear();
			info.Sensors.Add(temperature);

			ProductSensor temperature2 = new ProductSensor();
			temperature2.DeviceType = SENSOR_TYPE.TEMPERATURE;
			temperature2.Identifier = 1;
			temperature2.NumDecimalPoints = 0;
			temperature2.MaxConsecAlertDelay = 1;
			temperature2.MaxNonConsecAlertDelay = 1;
			temperature2.MeasurementUnits = SENSOR_SCALE.CELSIUS;
			temperature2.UpperRated = 60;
			temperature2.LowerRated = 0;
			temperature2.UpperLimit = 60;
			temperature2.LowerLimit = 0;
			temperature2.SensorFlags = SENSOR_FLAGS.IN_RANGE_SNSR;
			temperature2.UpperAlert = 32767;
			temperature2.LowerAlert = -32768;

			info.Sensors.Add(temperature2);

			ProductSensor humidity = new ProductSensor();
			humidity.DeviceType = SENSOR_TYPE.HUMIDITY;
			humidity.Identifier = 1;
			humidity.NumDecimalPoints = 0;
			humidity.MaxConsecAlertDelay = 1;
			humidity.MaxNonConsecAlertDelay = 1;
			humidity.MeasurementUnits = SENSOR_SCALE.HUMIDITY;
			humidity.UpperRated = (int)UpperTempLimit;
			humidity.LowerRated = (int)LowerTempLimit;
			humidity.UpperLimit = (int)UpperTempLimit;
			humidity.LowerLimit = (int)LowerTempLimit;
			humidity.SensorFlags = SENSOR_FLAGS.IN_RANGE_SNSR;
			humidity.UpperAlert = 32767;
			humidity.LowerAlert = -32768;

			info.Sensors.Add(humidity);

			info.DeviceType = DeviceID;
			info.DeviceModel = DeviceModel;
			info.ProductID = ProductName;

			info.MaxChannelInfo = ChannelInfoBytes;
			info.MaxUserInfo = UserInfoBytes;
			info.MaxPassword = PasswordBytes;
			info.MaxDurationLimit = 16320;
			info.MaxStartDelay = 32640;
			info.MinLogInterval = MinLogInterval;
			info.MaxLogInterval = MaxLogInterval;
			info.MaxRecordDelay = MaxRecordDelay;

			int remainder;
			// MaxReadings rounds LogBufferSize to 2-byte units: 1000 gives 500*2 + 0 = 1000, while
			// 1001 gives 500*2 + (1 - 2) = 999.
			int Division = Math.DivRem((int)LogBufferSize, sizeof(short), out remainder);
			info.MaxReadings = (uint)(Division * sizeof(short) + (remainder == 0?0:(remainder - sizeof(short))));
			info.NumReadingsConfig = 0;
			info.MaxNumberSensors = (ushort)ConstantTable.GetInt32(52476);
			info.Battery = 205;
			info.BatteryVoltage = 360;
			info.DaysRemainLife = 0;
			info.Version = StringTable.GetString(9679);
			info.LogInterval = (uint)(60 * 1000);
			info.StartMethod = START_METHOD.LOGGER_START;

			info.StartMethodSupported = START_METHOD.LOGGER_START;

			info.DeviceFlags = DEVICE_FLAGS.OOL_POSSIBLE_24H;
			info.ExtraFlags = EXTRA_FLAGS.CAN_SET_LOG_INTERVAL;
		}

		/// <summary>
		/// Writes the sensor settings back: the first sensor's flags become one OptionFlags byte,
		/// then the delays, ADC alert words and scaled alert words for both sensors, and finally
		/// the calibration date through UpdateCalibratedOnDate.
		/// </summary>
		protected override void OnLogOpened(TableInitializer session, ProductInfo info, DraveFenHandle handle)
		{
			OptionFlags AlertSetting = OptionFlags.None;
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.DIS_UPR_SNSR))
			{
				AlertSetting |= OptionFlags.HIGH_ALARM_CTRL;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.DIS_LWR_SNSR))
			{
				AlertSetting |= OptionFlags.LOW_ALARM_CTRL;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.DIS_UPR_ALM_SNSR))
			{
				AlertSetting |= OptionFlags.HIGH_WARNING_CTRL;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.DIS_LWR_ALM_SNSR))
			{
				AlertSetting |= OptionFlags.LOW_WARNING_CTRL;
			}
			// ALERT_PRIORITY_CTRL is set when FAST_RATE_SNSR is absent or ALM_PRIORITY_SNSR is
			// present, which inverts the either-or choice made in UpdateSensor.
			if (!info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.FAST_RATE_SNSR))
			{
				AlertSetting |= OptionFlags.ALERT_PRIORITY_CTRL;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.IN_RANGE_SNSR))
			{
				AlertSetting |= OptionFlags.NORMAL_ACTION;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.ALM_PRIORITY_SNSR))
			{
				AlertSetting |= OptionFlags.ALERT_PRIORITY_CTRL;
			}
			if (info.Sensors[0].SensorFlags.HasFlag(SENSOR_FLAGS.TRUE_DELAYS))
			{
				AlertSetting |= OptionFlags.TRUE_DELAYS_CTRL;
			}

			// Only the first element of ToBytes(..., false) is stored, so the combined setting
			// must fit in one byte.
			SetByte(session.AlertControlAddress[0x26], ByteUtilities.ToBytes((uint)AlertSetting, false)[0]);
			//Devices that don't support consecutive delays set them to be the same as the nonconsecutive delays
			if (info.Sensors[0].ConsecutiveAlertDelay == 0)
			{
				info.Sensors[0].ConsecutiveAlertDelay = info.Sensors[0].NonConsecutiveAlertDelay;
			}
			if (info.Sensors[1].ConsecutiveAlertDelay == 0)
			{
				info.Sensors[1].ConsecutiveAlertDelay = info.Sensors[1].NonConsecutiveAlertDelay;
			}
			// Each delay is written as a single byte, the first element of its ToBytes result.
			SetByte(session.ConsecDelayAddress[0x26], ByteUtilities.ToBytes(info.Sensors[0].ConsecutiveAlertDelay, false)[0]);
			SetByte(session.NonConsecDelayAddress[0x26], ByteUtilities.ToBytes(info.Sensors[0].NonConsecutiveAlertDelay, false)[0]);
			SetByte(session.ConsecDelayAddress2[0x26], ByteUtilities.ToBytes(info.Sensors[1].ConsecutiveAlertDelay, false)[0]);
			SetByte(session.NonConsecDelayAddress2[0x26], ByteUtilities.ToBytes(info.Sensors[1].NonConsecutiveAlertDelay, false)[0]);
			ushort upperAlert = 0, upperAlert2 = 0;
			ushort lowerAlert = 0, lowerAlert2 = 0;
			upperAlert = LogEntries[0].EncodeValue(info.Sensors[0].UpperAlert, info.Sensors[0].MeasurementUnits);
			lowerAlert = LogEntries[0].EncodeValue(info.Sensors[0].LowerAlert, info.Sensors[0].MeasurementUnits);
			// The second sensor's ADC encoding also receives the first sensor's matching alert as
			// a third argument.
			upperAlert2 = LogEntries[1].EncodeValue(info.Sensors[1].UpperAlert, info.Sensors[1].MeasurementUnits, info.Sensors[0].UpperAlert);
			lowerAlert2 = LogEntries[1].EncodeValue(info.Sensors[1].LowerAlert, info.Sensors[1].MeasurementUnits, info.Sensors[0].LowerAlert);

			ushort alert0, alert1;
			// Format 0 stores the first sensor's alerts in tenths of its own units using
			// Convert.ToInt16, which rounds (25.36 becomes 254) and throws OverflowException
			// outside -32768..32767. Later formats convert to Celsius first, and the (short) cast
			// then truncates instead of rounding.
			if (FormatVersion == 0)
			{
				alert0 = ByteUtilities.ShortToUShort(Convert.ToInt16(info.Sensors[0].UpperAlert * 10.0));
				alert1 = ByteUtilities.ShortToUShort(Convert.ToInt16(info.Sensors[0].LowerAlert * 10.0));
			}
			else
			{
				alert0 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.Sensors[0].UpperAlert, info.Sensors[0].MeasurementUnits, SENSOR_SCALE.CELSIUS, 1) * 10.0));
				alert1 = ByteUtilities.ShortToUShort((short)(ScaleConversion.ConvertScale(info.Sensors[0].LowerAlert, info.Sensors[0].MeasurementUnits, SENSOR_SCALE.CELSIUS, 1) * 10.0));
			}
			// The second sensor's alerts are stored in hundredths (45.5 becomes 4550), so
			// Convert.ToInt16 limits them to about ±327.67.
			ushort alert2 = ByteUtilities.ShortToUShort(Convert.ToInt16(info.Sensors[1].UpperAlert * 100.0));
			ushort alert3 = ByteUtilities.ShortToUShort(Convert.ToInt16(info.Sensors[1].LowerAlert * 100.0));

			WriteUShort(session.UpperAlertAdcAddress[0x26], upperAlert, false);
			WriteUShort(session.LowerAlertAdcAddress[0x26], lowerAlert, false);
			WriteUShort(session.UpperAlertAddress[0x26], alert0, false);
			WriteUShort(session.LowerAlertAddress[0x26], alert1, false);
			WriteUShort(session.UpperAlertAdcAddress2[0x26], upperAlert2, false);
			WriteUShort(session.LowerAlertAdcAddress2[0x26], lowerAlert2, false);
			WriteUShort(session.UpperAlertAddress2[0x26], alert2, false);
			WriteUShort(session.LowerAlertAddress2[0x26], alert3, false);
			UpdateCalibratedOnDate(session, info, false);
		}

		internal override ERROR_CODES ReadErrorCode(PortDriver port, TableInitializer session)
		{
			// Revision 6 and later read the error code with ReadSingle at ErrorCodeAddress,
			// passing 0x2e; older revisions ask the port for its chip info.
			if (RevisionMajor >= 6)
			{
				return ReadSingle(port, 0x2e, session.ErrorCodeAddress[0x26]);
			}
			return port.ReadChipInfo();
		}

		protected override ERROR_CODES ParseProductInfo(TableInitializer session, ref ProductInfo info, List<byte> buffer)
		{
			ERROR_CODES errStatus = ERROR_CODES.SUCCESS;
			// Battery info is read first, and for revision 6 and later its voltage is replaced by
			// CalibrateValue.
			ReadBatteryInfo(ref info);

			if (RevisionMajor >= 6)
			{
				info.BatteryVoltage = CalibrateValue(session);
			}
			info.ExtraFlags = EXTRA_FLAGS.CAN_SET_LOG_INTERVAL;
			if ( FormatVersion == 0 )
			{
				info.ExtraFlags = EXTRA_FLAGS.CAN_SET_LOG_INTERVAL;
			}
			// Validate's result is returned, but ReadProductSensor runs with index 0 whatever that
			// result is.
			errStatus = Validate(session);
			ReadProductSensor(session, ref info, 0);
			return errStatus;
		}

		/// <summary>
		/// Passing the current version returns SUCCESS without writing anything. Moving from a
		/// version below the table threshold to a nonzero one rewrites the first sensor's alert
		/// words as Celsius tenths: a stored 770 with ALERT_FAHRENHEIT is 77.0 F, which becomes 25
		/// C after zero-decimal conversion and is written back as 250.
		/// </summary>
		internal override ERROR_CODES ProcessCommand(byte formatVersion, TableInitializer session, ProductInfo info)
		{
			ErrorCode = ERROR_CODES.SUCCESS;
			if (FormatVersion == formatVersion)
				return ErrorCode;
			if (FormatVersion < ConstantTable.GetInt32(53000) && formatVersion > 0)
			{
				double upperLimit = Convert.ToDouble(ByteUtilities.ToInt16Safe((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperAlertAddress[79], session.UpperAlertAddress[78], RawData))) / 10.0);
				double lowerLimit = Convert.ToDouble(ByteUtilities.ToInt16Safe((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerAlertAddress[79], session.LowerAlertAddress[78], RawData))) / 10.0);
				SENSOR_SCALE LoggerScale = SENSOR_SCALE.CELSIUS;
				if (DataFlags.HasFlag(DATA_FLAGS.ALERT_FAHRENHEIT))
				{
					LoggerScale = SENSOR_SCALE.FAHRENHEIT;
				}
				upperLimit = ScaleConversion.ConvertScale(upperLimit, LoggerScale, SENSOR_SCALE.CELSIUS, 0) * 10.0;
				lowerLimit = ScaleConversion.ConvertScale(lowerLimit, LoggerScale, SENSOR_SCALE.CELSIUS, 0) * 10.0;
				WriteUShort(session.UpperAlertAddress[79], ByteUtilities.ShortToUShort(Convert.ToInt16(upperLimit)), false);
				WriteUShort(session.LowerAlertAddress[79], ByteUtilities.ShortToUShort(Convert.ToInt16(lowerLimit)), false);
			}

			// The version byte and the FormatVersion member are updated before the check bytes are
			// recomputed.
			SetByte(session.FormatVersionAddress[17], formatVersion);
			FormatVersion = formatVersion;
			info.ExtraFlags &= EXTRA_FLAGS.EXTRA_FLAGS_MASK;
			info.DeviceFlags |= DEVICE_FLAGS.IN_RANGE_POSSIBLE;

			// Elements 12 and 13 of the check bytes are joined big-endian into one word (0x12 and
			// 0x34 give 0x1234), which is written only when AlertControlEndAddress[17] is nonzero.
			byte[] data = ByteUtilities.ComputeCheckBytes(ParseResponse(session, true, ByteListHolder.Current).ToArray());
			if (session.AlertControlEndAddress[17] != 0)
			{
				WriteUShort(session.AlertControlEndAddress[17], (ushort)((data[12] << 8) + data[13]), true);
			}
			return ErrorCode;
		}

		/// <summary>
		/// Compatible only when the byte at ExtraStartAddress[17] is 0 and both parts of the split
		/// firmware version byte are below their bounds, the first part below 20.
		/// </summary>
		internal bool IsFirmwareCompatible(TableInitializer session)
		{
			byte[] versionBytes;
			versionBytes = ByteUtilities.SplitIntoBytes(RawData[Convert.ToInt32(session.FirmwareVersionAddress[17])]);

			if (RawData[Convert.ToInt32(session.ExtraStartAddress[17])] == 0)
			{
				if (versionBytes[1] < ConstantTable.GetInt32(53152) && versionBytes[0] < 20)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Both outcomes come from the constant table; value only selects which entry is read, by
		/// comparison with a threshold.
		/// </summary>
		internal override bool IsFlagSet(byte value)
		{
			if (value > ConstantTable.GetInt32(53172))
			{
				return ConstantTable.GetInt32(53176) != 0;
			}
			return ConstantTable.GetInt32(53180) != 0;
		}

		internal override bool IsErrorByte(byte value)
		{
			// The answer comes from the constant table and does not depend on value; IsEndByte
			// works the same way.
			return ConstantTable.GetInt32(53184) != 0;
		}

		internal override bool IsAckByte(byte value)
		{
			// A value above the threshold becomes 1, otherwise 0, and the result is whether that
			// number equals the table entry.
			return (value > ConstantTable.GetInt32(53188) ? 1 : 0) == ConstantTable.GetInt32(53192);
		}

		internal override bool IsEndByte(byte value)
		{
			return ConstantTable.GetInt32(53196) != 0;
		}

		/// <summary>
		/// Only sets ProductID and always returns SUCCESS; nothing is read from session.
		/// </summary>
		protected override ERROR_CODES ReadProductInfo(TableInitializer session, ref ProductInfo info)
		{
			ERROR_CODES errStatus = ERROR_CODES.SUCCESS;
			info.ProductID = ProductName;
			return errStatus;
		}
		#endregion
	}
}
