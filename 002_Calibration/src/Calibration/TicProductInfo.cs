/*
 * Reads and writes one data-logger product's memory image. Settings, a temperature sensor
 * description, alarm and day summaries and readings are decoded from the byte list RawData, or
 * from AccumulatedData where the switched flag asks for it, at addresses and lengths held in the
 * register arrays of a TableInitializer session. ParseProductInfo fills a ProductInfo by calling
 * BuildTemperatureSensor and then ReadAlertSettings, while DecodeReadings and UpdateReadingCounts
 * add readings and time bounds. EncodeBranch loads ByteTable, and BuildRequestPacket later splices
 * it into a request image whose list index matches device address. Nearly every number, index and
 * flag is looked up through ConstantTable, and strings through StringTable, so results depend on
 * those tables' contents.
 */
using System;
using System.Collections.Generic;

namespace Calibration
{
	/// <summary>
	/// Device-specific BranchInstruction; most base members it reads (RawData, LogEntries,
	/// CalibrationBytes, ErrorCode, ByteTable) are shared state that the methods below fill and
	/// consume in turn.
	/// </summary>
	internal sealed class TicProductInfo : BranchInstruction
	{
		/// <summary>
		/// Runs PreInitialize before the sealed InitializeDevice below, then sets identity and the
		/// temperature limits that BuildTemperatureSensor later copies into the sensor's rated
		/// range.
		/// </summary>
		internal TicProductInfo()
		{
			PreInitialize();
			InitializeDevice();

			ProductName = StringTable.GetString(3624);
			DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(18812);
			DeviceModel = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetValue(18816);
			LowerTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetValue(18820);
			UpperTempLimit = (DraveFen.SDK.DraveFenIO.TEMP_LIMITS)ConstantTable.GetValue(18824);
		}

		/// <summary>
		/// Loads interval, delay, buffer and transfer-size limits from the constant table;
		/// ResetLimits restores only the two transfer sizes, so the others keep whatever this set.
		/// </summary>
		protected override sealed void InitializeDevice()
		{
			MinLogInterval = (uint)ConstantTable.GetValue(17112);
			MaxLogInterval = (uint)ConstantTable.GetValue(17116);
			MaxRecordDelay = (uint)ConstantTable.GetValue(17120);
			PasswordBytes = (ushort)ConstantTable.GetValue(17124);
			UserInfoBytes = (ushort)ConstantTable.GetValue(17128);
			ChannelInfoBytes = (ushort)ConstantTable.GetValue(17132);
			MaxBuffer = (uint)ConstantTable.GetValue(17136);
			MaxTransmit = (byte)ConstantTable.GetValue(17140);
			MaxReceive = (byte)ConstantTable.GetValue(17144);
		}

		/// <summary>
		/// The answer comes from one table constant and does not depend on the device or session
		/// state.
		/// </summary>
		protected override bool SupportsExtendedRead()
		{
			return ConstantTable.GetValue(17148) != 0;
		}

		/// <summary>
		/// Resets MaxTransmit and MaxReceive only; both are passed to every driver.ReadData call in
		/// BuildRequestPacket.
		/// </summary>
		internal override void ResetLimits()
		{
			MaxTransmit = (byte)ConstantTable.GetValue(17152);
			MaxReceive = (byte)ConstantTable.GetValue(17156);
		}

		/// <summary>
		/// Builds one temperature ProductSensor and appends it to productInfo.Sensors. The result
		/// starts as a default code and each failing check below overwrites it, so the returned
		/// code reflects the last check that failed, not the first.
		/// </summary>
		private DraveFen.SDK.DraveFenIO.ERROR_CODES BuildTemperatureSensor(ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo ,TableInitializer session )
		{
			DraveFen.SDK.DraveFenIO.ERROR_CODES c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17160);

			// Appends unconditionally, so each call grows LogEntries by one entry; the later
			// DecodeValue and IsCalibrated calls index into this list by table constants.
			LogEntries.Add(new SensorCurveSimple());

			DraveFen.SDK.DraveFenIO.ProductSensor tempSensor = new DraveFen.SDK.DraveFenIO.ProductSensor();

			tempSensor.Identifier = (ushort)ConstantTable.GetValue(17164);
			tempSensor.NumDecimalPoints = (short)ConstantTable.GetValue(17168);
			tempSensor.MaxConsecAlertDelay = (ushort)ConstantTable.GetValue(17172);
			tempSensor.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetValue(17176);

			// The rated range is the constructor's enum limits cast to int, not values read from
			// the device.
			tempSensor.UpperRated = (int)UpperTempLimit;
			tempSensor.LowerRated = (int)LowerTempLimit;

			tempSensor.DeviceType = (DraveFen.SDK.DraveFenIO.SENSOR_TYPE)ConstantTable.GetValue(17180);
			tempSensor.MeasurementUnits = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17184);

			// When the stored signature does not match, ExtraFlagB picks the outcome: with it set,
			// a fixed error code is used; without it, ValidateCalibration decides, and in this
			// class it returns a constant regardless of its arguments.
			if (!IsValidResponse(session))
			{
				if (!ExtraFlagB)
				{
					if (!ValidateCalibration(session, ConstantTable.GetValue(17188)))
					{
						c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17192);
					}
				}
				else
				{
					c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17196);
				}
			}

			// This check runs whether or not the signature check above failed, so its failure
			// replaces any code set there.
			if (!LoadCalibrationItems(session ,ConstantTable.GetValue(17200),ConstantTable.GetValue(17204)!=0))
			{	
				c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17208);
			}

			// The upper limit is a calibration item's temperature converted between two
			// table-chosen scales with a table-chosen decimal count.
			tempSensor.UpperLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetValue(17212)].CalibrationItems[ConstantTable.GetValue(17216)].Temperature, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17220), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17224), (short)ConstantTable.GetValue(17228));
			// The item index is counted back from the end of the CalibrationItems list, so the
			// list must hold at least that many items or the indexer throws
			// ArgumentOutOfRangeException.
			tempSensor.LowerLimit = ScaleConversion.ConvertScale(LogEntries[ConstantTable.GetValue(17232)].CalibrationItems[LogEntries[ConstantTable.GetValue(17236)].CalibrationItems.Count - ConstantTable.GetValue(17240)].Temperature, (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17244), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17248), (short)ConstantTable.GetValue(17252));

			//validate default channel and save scalingvalues
			if (!LogEntries[ConstantTable.GetValue(17256)].IsCalibrated())
			{
				// Set after the limits are already written, so the sensor still carries limits
				// even when calibration is reported as missing.
				c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17260);
			}

			// Fills UpperAlert and LowerAlert through the ref parameter before the alarm flags are
			// decided.
			ReadSensorData(session, ref tempSensor);

			//alarms control flags
			if ( AlertStatus.HasFlag((ControlFlags)ConstantTable.GetValue(17264)) 
				|| AlertStatus.HasFlag((ControlFlags)ConstantTable.GetValue(17268)))
				tempSensor.AlarmFlags = (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)ConstantTable.GetValue(17272);

			// The first test above assigns AlarmFlags outright, while this one and the next OR
			// bits in; if the assignment ran after them it would erase these bits, and when its
			// condition is false the flags keep their earlier value.
			if (AlertStatus.HasFlag((ControlFlags)ConstantTable.GetValue(17276)))
				tempSensor.AlarmFlags |= (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)ConstantTable.GetValue(17280);

			if (AlertStatus.HasFlag((ControlFlags)ConstantTable.GetValue(17284)))

				tempSensor.AlarmFlags |= (DraveFen.SDK.DraveFenIO.ALARM_FLAGS)ConstantTable.GetValue(17288);

			// The sensor is added only after every field is set; nothing here adds it to
			// productInfo on an earlier return, because there is none.
			productInfo.Sensors.Add(tempSensor);

			return c;

		}

		/// <summary>
		/// Copies the bytes from the signature register's address up to the start-delay register's
		/// address. The count is the difference of the two, e.g. addresses 16 and 48 give a 32-byte
		/// slice; the result is the input IsValidResponse and GetPayload2 hash.
		/// </summary>
		internal override List<byte> BuildReadCommand(TableInitializer session , bool switched = false)
		{
			List<byte>c = new List<byte>();

			// d is another reference to the same list, so AddRange on d fills the returned c.
			List<byte> d = c;

			uint tempAlertLow, tempAlertHigh;
			tempAlertLow = session.SignatureRegister[ConstantTable.GetValue(17292)];
			tempAlertHigh = session.StartDelayRegister[ConstantTable.GetValue(17296)] - session.SignatureRegister[ConstantTable.GetValue(17300)];

			List<byte> e;
			// switched selects AccumulatedData instead of RawData as the source buffer; the range
			// is the same either way.
			if (!switched)
			{
				//For Normal CF=1
				e = RawData;
			}
			else
			{
				//For Switched CF=0
				e = AccumulatedData;
			}
	
			// SliceBuffer is given a start and a byte count computed above; a start-delay address
			// below the signature address would wrap the uint count.
			d.AddRange(SliceBuffer(tempAlertLow, tempAlertHigh, e));

			return c;
		}

		/// <summary>
		/// Computes check bytes over BuildReadCommand's range and compares two of them with two
		/// bytes stored in RawData at the session-log address and at that address plus a table
		/// offset. Only when both match is the first constant returned; any mismatch falls through
		/// to the second.
		/// </summary>
		protected override bool IsValidResponse(TableInitializer session)
		{

			byte[] tagSig = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetValue(17304) != 0).ToArray());

			// System.Convert.ToInt32 throws OverflowException for a register value above
			// int.MaxValue, and the indexer throws if RawData is shorter than the address.
			if (RawData[System.Convert.ToInt32(session.SessionLogRegister[ConstantTable.GetValue(17308)])] == tagSig[ConstantTable.GetValue(17312)])
			{
				if (RawData[System.Convert.ToInt32(session.SessionLogRegister[ConstantTable.GetValue(17316)] + (uint)ConstantTable.GetValue(17320))] == tagSig[ConstantTable.GetValue(17324)])
				{
					return ConstantTable.GetValue(17328) != 0;
				}
			}
			
			return ConstantTable.GetValue(17332) != 0;

		}

		/// <summary>
		/// Returns a table constant; session and index do not affect the result.
		/// </summary>
		protected override bool ValidateCalibration(TableInitializer session, int index)
		{
			return ConstantTable.GetValue(17336) != 0;
		}

		/// <summary>
		/// Builds the two stored signature bytes followed by freshly computed check bytes, so a
		/// caller can compare stored and computed values side by side. The constructor argument is
		/// only the list's initial capacity, not a limit.
		/// </summary>
		internal override List<byte> GetPayload2(TableInitializer session)
		{
			List<byte> c = new List<byte>(ConstantTable.GetValue(17340));

			c.Add(RawData[System.Convert.ToInt32(session.SessionLogRegister[ConstantTable.GetValue(17344)])]);
			c.Add(RawData[System.Convert.ToInt32(session.SessionLogRegister[ConstantTable.GetValue(17348)]) + ConstantTable.GetValue(17352)]);

			byte[] tagSignature = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetValue(17356) != 0).ToArray());

			c.AddRange(tagSignature);

			return c;
		}
	
		/// <summary>
		/// Decodes the raw upper and lower threshold registers through a LogEntries curve into the
		/// sensor's alert values. Each register is read as up to 32 bits and then truncated to
		/// ushort before decoding.
		/// </summary>
		internal override void ReadSensorData(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductSensor sensor)
		{
			sensor.UpperAlert = LogEntries[ConstantTable.GetValue(17360)].DecodeValue((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperThresholdRegister[ConstantTable.GetValue(17364)], session.UpperThresholdRegister[ConstantTable.GetValue(17368)], RawData)), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17372));
			sensor.LowerAlert = LogEntries[ConstantTable.GetValue(17376)].DecodeValue((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerThresholdRegister[ConstantTable.GetValue(17380)], session.LowerThresholdRegister[ConstantTable.GetValue(17384)], RawData)), (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)ConstantTable.GetValue(17388));
		}

		/// <summary>
		/// Rebuilds IsoTagDay from RawData on every call: two alarm settings, day flags, trigger
		/// times, trip extremes, one TicDayStats per stored day summary record, and run time.
		/// </summary>
		internal override void ApplyProductInfo(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
		{
			//DAControl DAControl flags
			DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS c = productInfo.DAControl;

			// New object to hold
			IsoTagDay = new DraveFen.SDK.DraveFenIO.IsoTagDaySummary();

			// The factory sizes the array; each used slot is then replaced with a new
			// TicAlarmSettings before its fields are set.
			DraveFen.SDK.DraveFenIO.TicAlarmSettings[] alarmSettings = AlarmSettingsFactory.Create(ConstantTable.GetValue(17392));

			// Any exception inside, such as an index past RawData or an overflow in
			// Convert.ToUInt16, is caught below and turned into ErrorCode, leaving IsoTagDay
			// partly filled.
			try
			{
				alarmSettings[ConstantTable.GetValue(17396)] = new DraveFen.SDK.DraveFenIO.TicAlarmSettings();

				alarmSettings[ConstantTable.GetValue(17400)].AlarmThreshHold =
					LogEntries[ConstantTable.GetValue(17404)].DecodeValue(
						(ushort)ByteUtilities.BytesToUInt32(
						SliceBuffer(session.UpperThresholdRegister[ConstantTable.GetValue(17408)],
						session.UpperThresholdRegister[ConstantTable.GetValue(17412)],
						RawData)),
						SelectedScale);

				// Convert.ToUInt16 throws OverflowException if the register holds more than 65535,
				// which the catch below absorbs.
				alarmSettings[ConstantTable.GetValue(17416)].AlarmDelayCount = 
					System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(
					SliceBuffer(session.UpperDelayRegister[ConstantTable.GetValue(17420)],
					session.UpperDelayRegister[ConstantTable.GetValue(17424)],
					RawData)));

				// The control register is masked by a table constant, so only the selected bits
				// reach AlarmControlFlag.
				alarmSettings[ConstantTable.GetValue(17428)].AlarmControlFlag = 
					(DraveFen.SDK.DraveFenIO.ALARM_CONTROL_FLAG)
					((int)ByteUtilities.BytesToUInt32(
					SliceBuffer(session.UpperControlRegister[ConstantTable.GetValue(17432)],
					session.UpperControlRegister[ConstantTable.GetValue(17436)],
					RawData)) & ConstantTable.GetValue(17440));

				// Second alarm setting, built the same way from the lower threshold, delay and
				// control registers.
				alarmSettings[ConstantTable.GetValue(17444)] = new DraveFen.SDK.DraveFenIO.TicAlarmSettings();

				alarmSettings[ConstantTable.GetValue(17448)].AlarmThreshHold =
					LogEntries[ConstantTable.GetValue(17452)].DecodeValue(
						(ushort)ByteUtilities.BytesToUInt32(
						SliceBuffer(session.LowerThresholdRegister[ConstantTable.GetValue(17456)],
						session.LowerThresholdRegister[ConstantTable.GetValue(17460)],
						RawData)),
						SelectedScale);
					
				alarmSettings[ConstantTable.GetValue(17464)].AlarmDelayCount = 
					System.Convert.ToUInt16(ByteUtilities.BytesToUInt32(
					SliceBuffer(session.LowerDelayRegister[ConstantTable.GetValue(17468)],
					session.LowerDelayRegister[ConstantTable.GetValue(17472)],
					RawData)));

				alarmSettings[ConstantTable.GetValue(17476)].AlarmControlFlag = 
					(DraveFen.SDK.DraveFenIO.ALARM_CONTROL_FLAG)
					((int)ByteUtilities.BytesToUInt32(
					SliceBuffer(session.LowerControlRegister[ConstantTable.GetValue(17480)],
					session.LowerControlRegister[ConstantTable.GetValue(17484)],
					RawData)) & ConstantTable.GetValue(17488));

				//Add settings to object
				IsoTagDay.AlarmSettings.Add(alarmSettings[ConstantTable.GetValue(17492)]);
				// Both settings are appended in this order, so list position identifies which
				// table-indexed slot each came from.
				IsoTagDay.AlarmSettings.Add(alarmSettings[ConstantTable.GetValue(17496)]);

				//ORed together Flags for entire day
				IsoTagDay.DAFlags1 = (DraveFen.SDK.DraveFenIO.TIC_DA_FLAGS1)
					RawData[
					System.Convert.ToInt32(session.DayFlags1Register[ConstantTable.GetValue(17500)])];
				// Each day-flags field is one byte read at its register's address.
				IsoTagDay.DAFlags2 = (DraveFen.SDK.DraveFenIO.TIC_DA_FLAGS2)
					RawData[
					System.Convert.ToInt32(session.DayFlags2Register[ConstantTable.GetValue(17504)])];

				// Trigger times are raw 32-bit values; they are not converted to DateTime here.
				IsoTagDay.UpperTriggerTime = 
					ByteUtilities.BytesToUInt32(
					SliceBuffer(session.UpperTriggerRegister[ConstantTable.GetValue(17508)],
					session.UpperTriggerRegister[ConstantTable.GetValue(17512)],
					RawData));

				IsoTagDay.LowerTriggerTime = 
					ByteUtilities.BytesToUInt32(
					SliceBuffer(session.LowerTriggerRegister[ConstantTable.GetValue(17516)],
					session.LowerTriggerRegister[ConstantTable.GetValue(17520)],
					RawData));

				// Trip maximum and minimum are decoded with SelectedScale, so they follow the
				// scale currently chosen, not the sensor's MeasurementUnits.
				IsoTagDay.TripMaxTemp = 
					LogEntries[ConstantTable.GetValue(17524)].DecodeValue(
					(ushort)ByteUtilities.BytesToUInt32(
					SliceBuffer(session.TripMaxRegister[ConstantTable.GetValue(17528)],
					session.TripMaxRegister[ConstantTable.GetValue(17532)],
					RawData)),
					SelectedScale);

				IsoTagDay.TripMinTemp = 
					LogEntries[ConstantTable.GetValue(17536)].DecodeValue(
					(ushort)ByteUtilities.BytesToUInt32(
					SliceBuffer(session.TripMinRegister[ConstantTable.GetValue(17540)],
					session.TripMinRegister[ConstantTable.GetValue(17544)],
					RawData)),
					SelectedScale);

				// Day records start at the day-summary address. The record count combines two
				// CalibrationBytes entries as a shifted high part plus a low part, and is then
				// capped by the check below.
				ushort ticDayOffset = System.Convert.ToUInt16(session.DaySummaryRegister[ConstantTable.GetValue(17548)]);
				int ticDaySummaryLength = (CalibrationBytes[ConstantTable.GetValue(17552)] << ConstantTable.GetValue(17556)) + CalibrationBytes[ConstantTable.GetValue(17560)];

				// Clamping the count bounds how far the loop below can walk through RawData.
				if (ticDaySummaryLength > ConstantTable.GetValue(17564))
				{
					ticDaySummaryLength = ConstantTable.GetValue(17568);
				}

				// End offset equals start plus count times record stride, e.g. start 100, 3
				// records of 8 bytes end at 124, visiting 100, 108 and 116; Convert.ToUInt16
				// throws for an end above 65535.
				ushort ticDayStatBytes = System.Convert.ToUInt16(ticDayOffset + ticDaySummaryLength
					* session.DaySummaryRegister[ConstantTable.GetValue(17572)]);

				// One pass per day record; ticDayOffset advances by the stride at the bottom of
				// the loop.
				while (ticDayOffset < ticDayStatBytes)
				{
					DraveFen.SDK.DraveFenIO.TicDayStats ticDayStats = new DraveFen.SDK.DraveFenIO.TicDayStats();

					// Two alarm-stat slots per day, each refilled with a fresh object before use.
					DraveFen.SDK.DraveFenIO.TicAlarmStats[] ticAlarmStats = AlarmStatsFactory.Create(ConstantTable.GetValue(17576));

					ticAlarmStats[ConstantTable.GetValue(17580)] = new DraveFen.SDK.DraveFenIO.TicAlarmStats();

					// The count is one byte plus the masked bits of another byte times a
					// multiplier, so the first record byte shares its other bits with the flag
					// tested further down.
					ticAlarmStats[ConstantTable.GetValue(17584)].AlarmReadingsCount =
						System.Convert.ToUInt16(RawData[ticDayOffset + ConstantTable.GetValue(17588)] 
						+ (RawData[(int)ticDayOffset] & ConstantTable.GetValue(17592)) * ConstantTable.GetValue(17596));

					// A raw count equal to one table constant is replaced by another before it is
					// stored or compared.
					if (ticAlarmStats[ConstantTable.GetValue(17600)].AlarmReadingsCount == ConstantTable.GetValue(17604))
					{
						ticAlarmStats[ConstantTable.GetValue(17608)].AlarmReadingsCount = (ushort)ConstantTable.GetValue(17612);
					}

					ticAlarmStats[ConstantTable.GetValue(17616)] = new DraveFen.SDK.DraveFenIO.TicAlarmStats();

					// Second count, built the same way from different byte offsets within the
					// record.
					ticAlarmStats[ConstantTable.GetValue(17620)].AlarmReadingsCount =
						System.Convert.ToUInt16(RawData[ticDayOffset + ConstantTable.GetValue(17624)] 
						+ (RawData[ticDayOffset + ConstantTable.GetValue(17628)] & ConstantTable.GetValue(17632)) * ConstantTable.GetValue(17636));

					if (ticAlarmStats[ConstantTable.GetValue(17640)].AlarmReadingsCount == ConstantTable.GetValue(17644))
					{
						ticAlarmStats[ConstantTable.GetValue(17648)].AlarmReadingsCount = (ushort)ConstantTable.GetValue(17652);
					}

					ticDayStats.AlarmStats.Add(ticAlarmStats[ConstantTable.GetValue(17656)]);
					ticDayStats.AlarmStats.Add(ticAlarmStats[ConstantTable.GetValue(17660)]);

					// Day maximum is a fixed-length slice at the record start, masked before
					// decoding so only the temperature bits reach DecodeValue.
					ticDayStats.DayMaxTemperature =
						LogEntries[ConstantTable.GetValue(17664)].DecodeValue(
						(ushort)((int)ByteUtilities.BytesToUInt32(
						SliceBuffer(System.Convert.ToUInt16(ticDayOffset), (uint)ConstantTable.GetValue(17668),
						RawData)) & ConstantTable.GetValue(17672)),
						SelectedScale);

					// Day minimum uses the same length and mask scheme at a table offset within
					// the record.
					ticDayStats.DayMinTemperature =
						LogEntries[ConstantTable.GetValue(17676)].DecodeValue(
						(ushort)((int)ByteUtilities.BytesToUInt32(
						SliceBuffer(System.Convert.ToUInt16(ticDayOffset + ConstantTable.GetValue(17680)), (uint)ConstantTable.GetValue(17684),
						RawData)) & ConstantTable.GetValue(17688)),
						SelectedScale);

					//check if difference exists, then Alarm!
					if (ticDayStats.AlarmStats[ConstantTable.GetValue(17692)].AlarmReadingsCount > ConstantTable.GetValue(17696))
					{
						// Attributes are OR-ed, so the two count checks and the flag-byte check
						// below can all mark the same day.
						ticDayStats.Attributes = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
							((int)ticDayStats.Attributes | ConstantTable.GetValue(17700));

					}

					if (ticDayStats.AlarmStats[ConstantTable.GetValue(17704)].AlarmReadingsCount > ConstantTable.GetValue(17708))
					{
						ticDayStats.Attributes = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES) 
							((int)ticDayStats.Attributes | ConstantTable.GetValue(17712));
					}

					// Tests bits of the record's first byte directly, the same byte whose masked
					// bits fed the first count.
					if ((RawData[(int)ticDayOffset] & ConstantTable.GetValue(17716)) > ConstantTable.GetValue(17720))
					{
						ticDayStats.Attributes = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)
							((int)ticDayStats.Attributes | ConstantTable.GetValue(17724));
					}

					IsoTagDay.DayStats.Add(ticDayStats);
					// Advances by the record stride; Convert.ToUInt16 throws if the sum exceeds
					// 65535, which the catch absorbs.
					ticDayOffset = System.Convert.ToUInt16(ticDayOffset + session.DaySummaryRegister[ConstantTable.GetValue(17728)]);
				}

				// Run time is read after the loop; an exception in any day record skips it.
				IsoTagDay.RunTime = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.RunTimeRegister[ConstantTable.GetValue(17732)],
					session.RunTimeRegister[ConstantTable.GetValue(17736)],
					RawData));

				// Stored as ushort, so it mirrors DayStats.Count only while that fits in 16 bits.
				IsoTagDay.NumberDayStats = (ushort)IsoTagDay.DayStats.Count;
			}
			catch
			{
				ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17740);
			}
		}

		/// <summary>
		/// Reads normal and extended reading counts, clamps them, decodes each reading at base plus
		/// index times stride, shifts the timestamps, and appends the batch to productInfo. The
		/// returned code is the value set at the start; nothing below changes it.
		/// </summary>
		internal override DraveFen.SDK.DraveFenIO.ERROR_CODES DecodeReadings(TableInitializer session , ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo , PortDriver driver , DraveFen.SDK.DraveFenIO.DraveFenHandle handle )
		{
			DraveFen.SDK.DraveFenIO.ERROR_CODES c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(17744);

			System.DateTime logStart = productInfo.RecordStart;

			uint tempReadings = ByteUtilities.BytesToUInt32(
				SliceBuffer(session.ReadingCountRegister[ConstantTable.GetValue(17748)],
					session.ReadingCountRegister[ConstantTable.GetValue(17752)],
						RawData));

			uint extTempReadings = ByteUtilities.BytesToUInt32(
				SliceBuffer(session.ExtReadingCountRegister[ConstantTable.GetValue(17756)],
					session.ExtReadingCountRegister[ConstantTable.GetValue(17760)],
					RawData));

			uint tempBreach = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.BreachRegister[ConstantTable.GetValue(17764)],
						session.BreachRegister[ConstantTable.GetValue(17768)],
						RawData));

			uint tempBreachExt = ByteUtilities.BytesToUInt32(
				SliceBuffer(session.ExtBreachRegister[ConstantTable.GetValue(17772)],
					session.ExtBreachRegister[ConstantTable.GetValue(17776)],
					RawData));

			// A count equal to a table sentinel is replaced first and then capped, so the loops
			// below never run past the cap.
			if ((int)tempReadings == ConstantTable.GetValue(17780))
			{
				tempReadings = (uint)ConstantTable.GetValue(17784);
			}

			if (tempReadings > (uint)ConstantTable.GetValue(17788))
			{
				tempReadings = (uint)ConstantTable.GetValue(17792);
			}

			// Extended count gets the same sentinel replacement and cap, with its own constants.
			if ((int)extTempReadings == ConstantTable.GetValue(17796))
			{
				extTempReadings = (uint)ConstantTable.GetValue(17800);
			}

			if (extTempReadings > (uint)ConstantTable.GetValue(17804))
			{
				extTempReadings = (uint)ConstantTable.GetValue(17808);
			}

			List<DraveFen.SDK.DraveFenIO.SensorReading> readings = new List<DraveFen.SDK.DraveFenIO.SensorReading>();

			DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES currAttributes = (DraveFen.SDK.DraveFenIO.READING_ATTRIBUTES)ConstantTable.GetValue(17812);

			// read normal temp readings
			for (int i = ConstantTable.GetValue(17816); i < tempReadings; i += ConstantTable.GetValue(17832))
			{
				// Offset equals base address plus i times record stride, e.g. base 512, stride 2
				// and i 3 give 518.
				uint readingOffset = System.Convert.ToUInt32(session.ReadingsRegister[ConstantTable.GetValue(17820)]
					+ i * session.ReadingsRegister[ConstantTable.GetValue(17824)]);

				// DecodeReading builds each SensorReading from RawData at that offset; the two
				// loops differ only in their registers and the constant passed last.
				readings.Add(DecodeReading(readingOffset, currAttributes, ref productInfo, (ushort)ConstantTable.GetValue(17828)));
			}

			// read extended temp readings
			for (int i = ConstantTable.GetValue(17836); i < extTempReadings; i += ConstantTable.GetValue(17852))
			{
				// Extended readings come from their own base and stride and are appended after all
				// normal readings.
				uint readingOffset = System.Convert.ToUInt32(session.ExtReadingsRegister[ConstantTable.GetValue(17840)]
					+ i * session.ExtReadingsRegister[ConstantTable.GetValue(17844)]);

				readings.Add(DecodeReading(readingOffset, currAttributes, ref productInfo, (ushort)ConstantTable.GetValue(17848)));
			}

			// Time redistribution of the readings
			if (readings.Count > ConstantTable.GetValue(17856))
			{
				// Timestamps are adjusted from the end of the list backwards: the reading at
				// position Count minus k minus i receives an offset that grows with i.
				int i = ConstantTable.GetValue(17860);
				while (i < readings.Count)
				{
					int index = readings.Count - ConstantTable.GetValue(17864) - i;
					// TimeSpan(hours, minutes, seconds); the seconds are LogInterval divided by a
					// constant times (i + k), e.g. a quotient of 60 and i + k of 3 give 180
					// seconds.
					System.TimeSpan offset = new System.TimeSpan(ConstantTable.GetValue(17868), ConstantTable.GetValue(17872), System.Convert.ToInt32((productInfo.LogInterval / (uint)ConstantTable.GetValue(17876)))*(i + ConstantTable.GetValue(17880)));
					// DateTimeAdder is a delegate; the reading's timestamp is replaced by its
					// result for the offset.
					readings[index].TimeStamp = DateTimeAdder.Invoke(readings[index].TimeStamp, offset);
					i += ConstantTable.GetValue(17884);
				}

				// First and last reading times are set only when the list is longer than the
				// threshold; otherwise productInfo keeps its earlier values.
				productInfo.FirstReading = readings[ConstantTable.GetValue(17888)].TimeStamp;
				productInfo.LastReading = readings[readings.Count - ConstantTable.GetValue(17892)].TimeStamp;
			}

			// Appends to any readings already present, so NumOfReadings counts the whole list
			// while NumReadingStructs counts only this batch.
			productInfo.Readings.AddRange(readings);

			productInfo.NumReadingStructs = Convert.ToUInt32(readings.Count);
			productInfo.NumOfReadings =
				(uint)productInfo.Readings.Count;
			productInfo.NumStartedReadings =
				(uint)productInfo.Readings.Count;

			return c;
		}

		/// <summary>
		/// Clears ByteTable and refills it with the device command area read through the driver,
		/// from a fixed start through the command register's address plus length.
		/// BuildRequestPacket splices ByteTable in later, so this must run first.
		/// </summary>
		internal override bool EncodeBranch(PortDriver driver , TableInitializer session , bool force = false)
		{
			ByteTable.Clear();

			//clear defaults out of session log before appending
			ByteTable.AddRange(driver.ReadData((uint)ConstantTable.GetValue(17896), (ushort)(session.DeviceCommandRegister[ConstantTable.GetValue(17900)] + session.DeviceCommandRegister[ConstantTable.GetValue(17904)]), (StepCode)ConstantTable.GetValue(17908), (byte)ConstantTable.GetValue(17912), (ushort)ConstantTable.GetValue(17916)));
			// A short read selects one table constant as the result and a full read the other.
			if (ByteTable.Count < (long)(ulong)(session.DeviceCommandRegister[ConstantTable.GetValue(17920)] + session.DeviceCommandRegister[ConstantTable.GetValue(17924)]))
			{
				return ConstantTable.GetValue(17928) != 0;
			}
			return ConstantTable.GetValue(17932) != 0;
		}

		internal override DraveFen.SDK.DraveFenIO.START_METHOD GetStartMethod()
		{
			// Start method is a table constant, independent of the device image.
			return (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetValue(17936);
		}

		protected override bool HasPendingData(TableInitializer session)
		{
			// Pending data is reported from a table constant; session is not read.
			return ConstantTable.GetValue(17940) != 0;
		}

		/// <summary>
		/// Same slicing as BuildReadCommand but over the range from the start-delay address to the
		/// session-log-end address.
		/// </summary>
		internal override List<byte> ParseResponse(TableInitializer session, bool switched = false, List<byte> data = null)
		{
			List<byte> c = new List<byte>();

			List<byte> d = c;

			uint burstAlert1, burstAlert2;

			burstAlert1 = session.StartDelayRegister[ConstantTable.GetValue(17944)];
			// The count is the end address minus the start address and wraps as a uint if the end
			// lies before the start.
			burstAlert2 = session.SessionLogEndRegister[ConstantTable.GetValue(17948)] - session.StartDelayRegister[ConstantTable.GetValue(17952)];
				
			List<byte> e;

			if (!switched)
			{
				//For Normal CF=1
				e = RawData;
			}
			else
			{
				//For Switched CF=0
				e = AccumulatedData;
			}

			d.AddRange(SliceBuffer(burstAlert1, burstAlert2, e));
			return c;
		}
		
		/// <summary>
		/// Recomputes reading counts and the recording start and end times from RawData, but only
		/// when RawData extends past the extended count register's address; otherwise NumOfReadings
		/// becomes a table constant.
		/// </summary>
		internal override void UpdateReadingCounts(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
		{
			if (RawData.Count > (long)(ulong)session.ExtReadingCountRegister[ConstantTable.GetValue(17956)])
			{
				uint tempReadings = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.ReadingCountRegister[ConstantTable.GetValue(17960)],
						session.ReadingCountRegister[ConstantTable.GetValue(17964)],
							RawData));

				uint extLowTempReadings = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.ExtReadingCountRegister[ConstantTable.GetValue(17968)],
						session.ExtReadingCountRegister[ConstantTable.GetValue(17972)],
						RawData));

				// Same sentinel replacement and cap as in DecodeReadings, so both methods agree on
				// the counts.
				if ((int)tempReadings == ConstantTable.GetValue(17976))
				{
					tempReadings = (uint)ConstantTable.GetValue(17980);
				}

				if (tempReadings > (uint)ConstantTable.GetValue(17984))
				{
					tempReadings = (uint)ConstantTable.GetValue(17988);
				}

				if ((int)extLowTempReadings == ConstantTable.GetValue(17992))
				{
					extLowTempReadings = (uint)ConstantTable.GetValue(17996);
				}

				if (extLowTempReadings > (uint)ConstantTable.GetValue(18000))
				{
					extLowTempReadings = (uint)ConstantTable.GetValue(18004);
				}

				// The total is the sum of both clamped counts; NumStartedReadings is set to the
				// same value.
				productInfo.NumOfReadings = tempReadings + extLowTempReadings;
				productInfo.NumStartedReadings = productInfo.NumOfReadings;

				System.DateTime logEnd, logStart;

				uint secsToRecord = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.RecordTimeRegister[ConstantTable.GetValue(18008)],
						session.RecordTimeRegister[ConstantTable.GetValue(18012)],
							RawData));

				uint startDelay = ByteUtilities.BytesToUInt32(
					SliceBuffer(session.RunTimeRegister[ConstantTable.GetValue(18016)],
						session.RunTimeRegister[ConstantTable.GetValue(18020)],
						RawData));

				//change recording initialization frame
				productInfo.TimeZone = productInfo.DownloadedTimeZone;

				//device already started
				productInfo.DeviceFlags &= (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(18024);
			
				// The end time starts from the download time; DownloadedTimeZone is passed as the
				// minutes argument of TimeSpan(hours, minutes, seconds).
				logEnd = DateTimeAdder.Invoke(productInfo.Downloaded, 
					new System.TimeSpan(ConstantTable.GetValue(18028), productInfo.DownloadedTimeZone, 
					ConstantTable.GetValue(18032)));

				// Uses the record-time branch only when that value is nonzero, not the sentinel,
				// and larger than the start delay. Both values go to TimeSpan.FromMinutes, e.g.
				// 1440 and 60 derive RecordStart from 1440 minutes and move logEnd by 1380.
				if (secsToRecord != 0u && (int)secsToRecord != ConstantTable.GetValue(18036) && secsToRecord > startDelay)
				{
					//For recording long tags that have recording delay that 
					//makes this recording last differently than the expected recording time...
					//set recording end from here BACK, leaving delay as left at the end of recording
					productInfo.RecordStart =
						DateTimeAdder.Invoke(logEnd, System.TimeSpan.FromMinutes(secsToRecord)); 
					// logEnd is changed only after RecordStart has been derived from its earlier
					// value, so these two lines must stay in this order.
					logEnd = DateTimeAdder.Invoke(logEnd, System.TimeSpan.FromMinutes(secsToRecord - startDelay));
				}
				else
				{
					// Otherwise RecordStart is derived from logEnd and the start delay alone, and
					// logEnd stays at the download-based time.
					productInfo.RecordStart =
						DateTimeAdder.Invoke(logEnd, System.TimeSpan.FromMinutes(startDelay));
				}

				// The span is (count minus k) times LogInterval divided by a constant, in seconds,
				// e.g. 11 readings, k of 1 and a quotient of 60 give 600 seconds between first and
				// last.
				if (productInfo.NumOfReadings > (uint)ConstantTable.GetValue(18040))
				{
					logStart = DateTimeAdder.Invoke(logEnd, new System.TimeSpan(ConstantTable.GetValue(18044), ConstantTable.GetValue(18048), System.Convert.ToInt32((uint)((int)productInfo.NumOfReadings - ConstantTable.GetValue(18052)) * 
						(productInfo.LogInterval / (uint)ConstantTable.GetValue(18056)))));

					productInfo.LastReading = logEnd;
					productInfo.FirstReading = logStart;
				}
			}
			else
			{
				productInfo.NumOfReadings = (uint)ConstantTable.GetValue(18060);
			}
		}

		/// <summary>
		/// Assembles a memory image in address order: read areas, ByteTable, and padding runs that
		/// add one fill byte per address step. Each list index then equals a device address, which
		/// the GetRange calls below rely on; if ByteTable does not span exactly the command area,
		/// later offsets will not line up.
		/// </summary>
		internal override List<byte> BuildRequestPacket(PortDriver driver, int length, TableInitializer session)
		{
            List<byte> c = new List<byte>();
			
			//0 Clear command
			c.AddRange(driver.ReadData((uint)ConstantTable.GetValue(18064), (ushort)(session.ClearRegister[ConstantTable.GetValue(18068)] + session.ClearRegister[ConstantTable.GetValue(18072)]), (StepCode)ConstantTable.GetValue(18076), MaxReceive, (ushort)ConstantTable.GetValue(18080)));

			//1 first clear register until device command's starting address
			int clearRegister = System.Convert.ToInt32(session.ClearRegister[ConstantTable.GetValue(18084)] + session.ClearRegister[ConstantTable.GetValue(18088)]);
			//fill	
			while (clearRegister < System.Convert.ToInt32(session.CommandStartRegister[ConstantTable.GetValue(18100)]))
			{
				c.Add((byte)ConstantTable.GetValue(18092));

                clearRegister += ConstantTable.GetValue(18096);
			}

			//2 Device Command
            c.AddRange(ByteTable);

            //3 clear register until session log command starting address
            clearRegister = System.Convert.ToInt32(session.CommandEndRegister[ConstantTable.GetValue(18104)]);
            //fill
            while (clearRegister < System.Convert.ToInt32(session.SessionLogRegister[ConstantTable.GetValue(18116)]))
            {
                c.Add((byte)ConstantTable.GetValue(18108));

                clearRegister += ConstantTable.GetValue(18112);
            }

			//4 session log command
            c.AddRange(driver.ReadData((ushort)session.SessionLogRegister[ConstantTable.GetValue(18120)], (ushort)(session.SessionLogEndRegister[ConstantTable.GetValue(18124)] + session.SessionLogEndRegister[ConstantTable.GetValue(18128)] - session.SessionLogRegister[ConstantTable.GetValue(18132)]), (StepCode)ConstantTable.GetValue(18136), MaxReceive, (ushort)ConstantTable.GetValue(18140)));

			//5 fill marker bytes to pad to download area starting address
			for (int writeStart = System.Convert.ToInt32(session.SessionLogEndRegister[ConstantTable.GetValue(18144)] + session.SessionLogEndRegister[ConstantTable.GetValue(18148)]);
				writeStart < (long)(ulong)session.DaySummaryRegister[ConstantTable.GetValue(18160)];
				writeStart += ConstantTable.GetValue(18156))
			{
				// Pads from the session-log end to the day-summary address, one byte per step.
				c.Add((byte)ConstantTable.GetValue(18152));
			}
            
			//write the rest of the page if needed
            if (length > (long)(ulong)session.DaySummaryRegister[ConstantTable.GetValue(18164)])
            {
				//read download area starting data
                c.AddRange(driver.ReadData(session.DaySummaryRegister[ConstantTable.GetValue(18168)],
                    (ushort)(length - (long)(ulong)session.DaySummaryRegister[ConstantTable.GetValue(18172)]),
                    (StepCode)ConstantTable.GetValue(18176), MaxReceive, (ushort)ConstantTable.GetValue(18180)));

				// The second read ends at length, so padding resumes from there to the upper
				// trigger address.
				int writeStart = length;
				//Fill till the end of the values to write
				while (writeStart < System.Convert.ToInt32(session.UpperTriggerRegister[ConstantTable.GetValue(18192)]))
                {
					c.Add((byte)ConstantTable.GetValue(18184));
					writeStart += ConstantTable.GetValue(18188);
                }

				c.AddRange(driver.ReadData(session.UpperTriggerRegister[ConstantTable.GetValue(18196)],
					(ushort)(session.ReadingsRegister[ConstantTable.GetValue(18200)] - session.UpperTriggerRegister[ConstantTable.GetValue(18204)]),
					(StepCode)ConstantTable.GetValue(18208), MaxReceive, (ushort)ConstantTable.GetValue(18212)));

                //6 extended burst
				uint burstAlert1, burstAlert2, burstAlertCount, burstAlertPeriod;
				ushort burstStart;
				long burstLength;

				// These three values are read back from c itself at register addresses, which only
				// works because of the address alignment kept above.
				burstAlert1 = ByteUtilities.BytesToUInt32(c.GetRange((int)session.RunTimeRegister[ConstantTable.GetValue(18216)],
					(int)session.RunTimeRegister[ConstantTable.GetValue(18220)]).ToArray());

				burstAlert2 = ByteUtilities.BytesToUInt32(c.GetRange((int)session.UpperTriggerRegister[ConstantTable.GetValue(18224)],
					(int)session.UpperTriggerRegister[ConstantTable.GetValue(18228)]).ToArray());

				burstAlertCount = ByteUtilities.BytesToUInt32(c.GetRange((int)session.LowerTriggerRegister[ConstantTable.GetValue(18232)],
					(int)session.LowerTriggerRegister[ConstantTable.GetValue(18236)]).ToArray());

				burstAlertPeriod = session.ReadingsRegister[ConstantTable.GetValue(18240)];
                burstStart = (ushort)ConstantTable.GetValue(18244);

				// When both values equal their table constants, the burst length uses burstAlert1;
				// otherwise it uses the smaller of the two. The value is divided by the
				// log-interval byte in c, increased by k and multiplied by the stride, e.g. 3600,
				// 60, k of 1 and stride 2 give 122.
				if ((int)burstAlert2 == ConstantTable.GetValue(18248) && (int)burstAlertCount == ConstantTable.GetValue(18252))
                {
					burstLength = ((long)(burstAlert1 / c[(int)session.LogIntervalRegister[ConstantTable.GetValue(18256)]]) + ConstantTable.GetValue(18260))
						* (long)session.ExtReadingsRegister[ConstantTable.GetValue(18264)];
                }
                else
                {
					burstLength = (((int)((burstAlert2 < burstAlertCount ? burstAlert2 : burstAlertCount) / c[(int)session.LogIntervalRegister[ConstantTable.GetValue(18268)]]) + ConstantTable.GetValue(18272))
						* (int)session.ExtReadingsRegister[ConstantTable.GetValue(18276)]);
                }

				// The length is capped before the ushort cast, so a product above 65535 cannot
				// wrap past the cap.
				if (burstLength > ConstantTable.GetValue(18280))
				{
					burstLength = ConstantTable.GetValue(18284);
				}
				// The cap above keeps this ushort cast from wrapping.
				burstStart = (ushort)burstLength;

				// The burst area is read from burstAlertPeriod, which holds the readings
				// register's address.
				c.AddRange(driver.ReadData(burstAlertPeriod, burstStart,
					(StepCode)ConstantTable.GetValue(18288), MaxReceive, (ushort)ConstantTable.GetValue(18292)));

				// Pads from the end of the burst read up to the breach register's address.
				writeStart = System.Convert.ToInt32(burstAlertPeriod + burstStart);
				while (writeStart < System.Convert.ToInt32(session.BreachRegister[ConstantTable.GetValue(18304)]))
				{
					c.Add((byte)ConstantTable.GetValue(18296));
					writeStart += ConstantTable.GetValue(18300);
				}

				// Uses the same test as the burst-length choice, so both decisions follow the same
				// two values.
				if ((int)burstAlert2 == ConstantTable.GetValue(18308) && (int)burstAlertCount == ConstantTable.GetValue(18312))
				{
					c.AddRange(driver.ReadData(session.BreachRegister[ConstantTable.GetValue(18316)],
						(ushort)(session.BreachRegister[ConstantTable.GetValue(18320)] + session.ReadingCountRegister[ConstantTable.GetValue(18324)]),
						(StepCode)ConstantTable.GetValue(18328), MaxReceive, (ushort)ConstantTable.GetValue(18332)));

					//read extended data
					writeStart = System.Convert.ToInt32(session.ExtReadingsRegister[ConstantTable.GetValue(18336)]);
					// Pads from the extended readings address to the end of the extended count
					// register.
					while (writeStart < System.Convert.ToInt32(session.ExtReadingCountRegister[ConstantTable.GetValue(18348)] + session.ExtReadingCountRegister[ConstantTable.GetValue(18352)]))
					{
						c.Add((byte)ConstantTable.GetValue(18340));
						writeStart += ConstantTable.GetValue(18344);
					}
				}
				else
				{

					// The extended breach block is read first to learn its count, but it is
					// appended last, after the padding, so it lands at its own address.
					List<byte> burstAlertExtData = 
						driver.ReadData(session.ExtBreachRegister[ConstantTable.GetValue(18356)],
						(ushort)(session.ExtBreachRegister[ConstantTable.GetValue(18360)] 
						+ session.ExtReadingCountRegister[ConstantTable.GetValue(18364)]),
						(StepCode)ConstantTable.GetValue(18368), MaxReceive, (ushort)ConstantTable.GetValue(18372));

					// A count equal to the sentinel is replaced before it sizes the read and the
					// padding.
					burstAlertCount = ByteUtilities.BytesToUInt32(
						burstAlertExtData.GetRange(ConstantTable.GetValue(18376), ConstantTable.GetValue(18380)).ToArray());

					if ((int)burstAlertCount == ConstantTable.GetValue(18384))
					{
						burstAlertCount = (uint)ConstantTable.GetValue(18388);
					}

					// Read length equals stride times count plus the extended breach length plus
					// the extended count length, e.g. 2 × 10 + 4 + 4 = 28, truncated to ushort.
					c.AddRange(driver.ReadData(session.BreachRegister[ConstantTable.GetValue(18392)],
						(ushort)(session.ExtReadingsRegister[ConstantTable.GetValue(18396)] * burstAlertCount + session.ExtBreachRegister[ConstantTable.GetValue(18400)]
						+ session.ExtReadingCountRegister[ConstantTable.GetValue(18404)]),
						(StepCode)ConstantTable.GetValue(18408), MaxReceive, (ushort)ConstantTable.GetValue(18412)));

					// Padding starts after the extended records actually present and stops at the
					// extended breach address, where the saved block is appended next.
					writeStart = System.Convert.ToInt32(session.ExtReadingsRegister[ConstantTable.GetValue(18416)] + session.ExtReadingsRegister[ConstantTable.GetValue(18420)] * burstAlertCount);
					while (writeStart < System.Convert.ToInt32(session.ExtBreachRegister[ConstantTable.GetValue(18432)]))
					{
						c.Add((byte)ConstantTable.GetValue(18424));
						writeStart += ConstantTable.GetValue(18428);
					}

					// append burst alerts first reference, extended data packet to there
					c.AddRange(burstAlertExtData);
				}
			}

			return c;
		}

		/// <summary>
		/// Stores the code from ReadErrorCode, called with handle.Channel, into ErrorCode and also
		/// returns it.
		/// </summary>
		private DraveFen.SDK.DraveFenIO.ERROR_CODES ReadDeviceError(TableInitializer session ,DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
		{
			ErrorCode = ReadErrorCode(handle.Channel, session);

			return ErrorCode;
		}

		/// <summary>
		/// Sends the area from the fixed start through the end of the device command register. A
		/// failed ReadBlock is stored in ErrorCode.
		/// </summary>
		internal override void WriteRegisters(PortDriver driver , TableInitializer session , List<byte> data)
		{
			List<byte> c = new List<byte>();

			//clear
			c.AddRange(SliceBuffer((uint)ConstantTable.GetValue(18436), 
				session.DeviceCommandRegister[ConstantTable.GetValue(18440)] + session.DeviceCommandRegister[ConstantTable.GetValue(18444)], data));

			//write, control
			DraveFen.SDK.DraveFenIO.ERROR_CODES ec = ReadBlock(driver, c, (uint)ConstantTable.GetValue(18448));
			// ErrorCode changes only on failure, so a success here leaves any earlier error in
			// place.
			if (ec != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS) ErrorCode = ec;
		}

		/// <summary>
		/// Writes the upper and lower alert control, delay and threshold registers from
		/// productInfo, the reverse of ReadAlertSettings. Delays get a table constant added;
		/// thresholds are encoded through a LogEntries curve with SelectedScale.
		/// </summary>
		protected override void OnLogOpened(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle)
		{
            //write Alert Control flags
			WriteUShort(session.UpperControlRegister[ConstantTable.GetValue(18452)],
				(ushort)(int)productInfo.AlertControl[ConstantTable.GetValue(18456)], ConstantTable.GetValue(18460) != 0);

			// Lower control register, written the same way as the upper one from its own
			// AlertControl slot.
			WriteUShort(session.LowerControlRegister[ConstantTable.GetValue(18464)],
				(ushort)(int)productInfo.AlertControl[ConstantTable.GetValue(18468)], ConstantTable.GetValue(18472) != 0);

			//write delay
			WriteUShort(session.UpperDelayRegister[ConstantTable.GetValue(18476)],
				(ushort)(productInfo.AlertDelay[ConstantTable.GetValue(18480)] + ConstantTable.GetValue(18484)), ConstantTable.GetValue(18488) != 0);

			// Lower delay gets the same table offset added before the ushort cast.
			WriteUShort(session.LowerDelayRegister[ConstantTable.GetValue(18492)],
				(ushort)(productInfo.AlertDelay[ConstantTable.GetValue(18496)] + ConstantTable.GetValue(18500)), ConstantTable.GetValue(18504) != 0);

			//write burst alert thresholds
			ushort burstThreshLower = LogEntries[ConstantTable.GetValue(18508)].EncodeValue(
				productInfo.AlertThreshold[ConstantTable.GetValue(18512)],
				SelectedScale);

			// The variable names stand as written; which AlertThreshold slot reaches which
			// register is set by the table indexes.
			ushort burstThreshUpper = LogEntries[ConstantTable.GetValue(18516)].EncodeValue(
				productInfo.AlertThreshold[ConstantTable.GetValue(18520)],
				SelectedScale);

			// The last boolean argument of each WriteUShort call is a table constant.
			WriteUShort(session.UpperThresholdRegister[ConstantTable.GetValue(18524)],
				burstThreshLower, ConstantTable.GetValue(18528) != 0);

			WriteUShort(session.LowerThresholdRegister[ConstantTable.GetValue(18532)],
				burstThreshUpper, ConstantTable.GetValue(18536) != 0);
		}

		internal override DraveFen.SDK.DraveFenIO.ERROR_CODES ReadErrorCode(PortDriver driver, TableInitializer session)
		{
			// Queries the driver's chip info only when a CalibrationBytes entry differs from a
			// constant; otherwise a fixed code is returned without I/O.
			if (CalibrationBytes[ConstantTable.GetValue(18540)] != ConstantTable.GetValue(18544))
			{
				return driver.ReadChipInfo();
			}

			return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(18548);
		}
		
		/// <summary>
		/// Sends the register write only when a CalibrationBytes entry equals a constant; otherwise
		/// a fixed code is returned and ErrorCode is left untouched.
		/// </summary>
		internal override DraveFen.SDK.DraveFenIO.ERROR_CODES Authenticate(PortDriver driver, TableInitializer session, bool flag = false)
		{
			if (CalibrationBytes[ConstantTable.GetValue(18552)] == ConstantTable.GetValue(18556))
			{
				//do stopped logging, which includes CONFIG!
				ErrorCode = driver.WriteRegister(session.Values[ConstantTable.GetValue(18560)], (byte)ConstantTable.GetValue(18564), (ushort)ConstantTable.GetValue(18568));

				// A failed write stores a message in ErrorDetails; a successful one sets
				// StoppedLogging, so each field changes in only one of the two cases.
				if (ErrorCode != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
				{
					ErrorDetails = StringTable.GetString(3539);
				}
				else
				{
					StoppedLogging = ConstantTable.GetValue(18572) != 0;
				}

				return ErrorCode;
			}

			return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(18576);
		}

		/// <summary>
		/// Reads alert control, delay and threshold values from RawData into productInfo's arrays.
		/// Delays are decreased by a constant only when above a threshold, e.g. a raw 5 with
		/// threshold 1 and offset 1 becomes 4, while a raw 0 stays 0 instead of wrapping.
		/// </summary>
		protected void ReadAlertSettings(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
		{
			productInfo.AlertControl[ConstantTable.GetValue(18580)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)(int)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperControlRegister[ConstantTable.GetValue(18584)], session.UpperControlRegister[ConstantTable.GetValue(18588)], RawData));

			productInfo.AlertControl[ConstantTable.GetValue(18592)] = (DraveFen.SDK.DraveFenIO.ALERT_CONTROL)(int)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerControlRegister[ConstantTable.GetValue(18596)], session.LowerControlRegister[ConstantTable.GetValue(18600)], RawData));

			productInfo.AlertDelay[ConstantTable.GetValue(18604)] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperDelayRegister[ConstantTable.GetValue(18608)], session.UpperDelayRegister[ConstantTable.GetValue(18612)], RawData));

			if (productInfo.AlertDelay[ConstantTable.GetValue(18616)] > ConstantTable.GetValue(18620))
			{
				productInfo.AlertDelay[ConstantTable.GetValue(18624)] = (ushort)(productInfo.AlertDelay[ConstantTable.GetValue(18624)] - ConstantTable.GetValue(18628));
			}

			//read alert delay
			productInfo.AlertDelay[ConstantTable.GetValue(18632)] = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerDelayRegister[ConstantTable.GetValue(18636)], session.LowerDelayRegister[ConstantTable.GetValue(18640)], RawData));

			// Lower delay is handled the same way, with its own threshold and offset constants.
			if (productInfo.AlertDelay[ConstantTable.GetValue(18644)] > ConstantTable.GetValue(18648))
			{
				productInfo.AlertDelay[ConstantTable.GetValue(18652)] = (ushort)(productInfo.AlertDelay[ConstantTable.GetValue(18652)] - ConstantTable.GetValue(18656));
			}

			//read alert thresholds
			productInfo.AlertThreshold[ConstantTable.GetValue(18660)]= LogEntries[ConstantTable.GetValue(18664)].DecodeValue((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.UpperThresholdRegister[ConstantTable.GetValue(18668)], session.UpperThresholdRegister[ConstantTable.GetValue(18672)], RawData)), SelectedScale);
			productInfo.AlertThreshold[ConstantTable.GetValue(18676)]= LogEntries[ConstantTable.GetValue(18680)].DecodeValue((ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.LowerThresholdRegister[ConstantTable.GetValue(18684)], session.LowerThresholdRegister[ConstantTable.GetValue(18688)], RawData)), SelectedScale);
		}

		/// <summary>
		/// Fills battery, profile, timing, start method and device flags, then calls
		/// BuildTemperatureSensor, which also appends a curve to LogEntries, and then
		/// ReadAlertSettings, which decodes thresholds through LogEntries. The returned code is
		/// BuildTemperatureSensor's, replacing the initial value.
		/// </summary>
		protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ParseProductInfo(TableInitializer session, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, List<byte> response)
		{
			DraveFen.SDK.DraveFenIO.ERROR_CODES c = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetValue(18692);

			// Both battery fields are table constants picked by one UStatus permission flag;
			// nothing here reads them from the device.
			if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetValue(18696)))
			{
				productInfo.Battery = (ushort)ConstantTable.GetValue(18700);
				productInfo.BatteryVoltage = (ushort)ConstantTable.GetValue(18704);

			}
			else
			{
				productInfo.Battery = (ushort)ConstantTable.GetValue(18708);

				productInfo.BatteryVoltage = (ushort)ConstantTable.GetValue(18712);
			}

			productInfo.ProfileNumber = (ushort)ByteUtilities.BytesToUInt32(SliceBuffer(session.ProfileRegister[ConstantTable.GetValue(18716)], session.ProfileRegister[ConstantTable.GetValue(18720)], RawData));

			productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetValue(18724);

			// Both raw register values are multiplied by table factors; the resulting LogInterval
			// feeds the time arithmetic in DecodeReadings and UpdateReadingCounts.
			productInfo.StartDelay = ByteUtilities.BytesToUInt32(SliceBuffer(session.StartDelayRegister[ConstantTable.GetValue(18728)], session.StartDelayRegister[ConstantTable.GetValue(18732)], RawData)) * (uint)ConstantTable.GetValue(18736);
			productInfo.LogInterval = ByteUtilities.BytesToUInt32(SliceBuffer(session.LogIntervalRegister[ConstantTable.GetValue(18740)], session.LogIntervalRegister[ConstantTable.GetValue(18744)], RawData)) * (uint)ConstantTable.GetValue(18748);

			//Stop flag
			if (CalibrationBytes[ConstantTable.GetValue(18752)] != ConstantTable.GetValue(18756))
			{
				productInfo.StartMethod = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetValue(18760);
			}
			else
			{
				productInfo.StartMethod = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetValue(18764);
			}

			productInfo.StartMethodSupported = (DraveFen.SDK.DraveFenIO.START_METHOD)ConstantTable.GetValue(18768);

			// The conditional flag is OR-ed in before the unconditional one; both only add bits.
			if (CalibrationBytes[ConstantTable.GetValue(18772)] == ConstantTable.GetValue(18776))
			{
				productInfo.DeviceFlags |= (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(18780);
			}
			productInfo.DeviceFlags |= (DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetValue(18784);

			// Any code set earlier in this method is discarded in favor of this call's result.
			c = BuildTemperatureSensor(ref productInfo,session);

			//alerttype, alertflags, delays, thresholds
			ReadAlertSettings(session, ref productInfo);

			return c;
		}

		/// <summary>
		/// Returns a table constant whatever the byte value; the same holds for the error-byte and
		/// end-byte checks below.
		/// </summary>
		internal override bool IsFlagSet(byte value)
		{
			return ConstantTable.GetValue(18788) != 0;
		}

		internal override bool IsErrorByte(byte value)
		{
			return ConstantTable.GetValue(18792) != 0;
		}

		internal override bool IsEndByte(byte value)
		{
			return ConstantTable.GetValue(18796) != 0;
		}

		/// <summary>
		/// Bytes above a threshold are accepted only if they equal one value; all others get the
		/// fixed constant result.
		/// </summary>
		internal override bool IsAckByte(byte value)
		{
			if (value > ConstantTable.GetValue(18800))
			{
				return value == ConstantTable.GetValue(18804);
			}

			return ConstantTable.GetValue(18808) != 0;
		}
	}
}
