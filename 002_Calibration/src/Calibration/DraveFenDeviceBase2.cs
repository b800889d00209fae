/*
 * Describes a device whose settings, flags and reading decoding come from values looked up in
 * ConstantTable and StringTable by index. The constructor sets up the base device and then fills
 * its model, limits and capacity properties from the tables. ApplyReadingsConfig merges table
 * flags into a ProductInfo. DecodeReading turns a raw sensor value into a SensorReading with
 * attribute bits and alert checks. ReadProductInfo, CanHandleMessage and IsAckByte give results
 * from table entries and do not read the device.
 */
namespace Calibration
{
	using System;




	using System.Text;


	using DraveFen.SDK.DraveFenIO;

	internal class DraveFenDeviceBase2 : ExtendedDeviceConfig
	{
		/// <summary>
		/// PreInitialize and InitializeDevice run before the property assignments, so any value
		/// they set for these properties is replaced by the table value.
		/// </summary>
		internal DraveFenDeviceBase2() : base()
		{
			PreInitialize();
			InitializeDevice();
			this.MinLogInterval = (uint)ConstantTable.GetInt32(12260);
			this.DeviceModel = (DEVICE_TYPE)ConstantTable.GetInt32(12264);
			this.DeviceID = (DEVICE_TYPE)ConstantTable.GetInt32(12268);
			this.ProductName = StringTable.GetString(3272);
			this.MaxBuffer = (uint)ConstantTable.GetInt32(12272);
			this.MemorySize = (uint)ConstantTable.GetInt32(12276);
			this.LowerTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(12280);
			this.UpperTempLimit = (TEMP_LIMITS)ConstantTable.GetInt32(12284);
			this.IsBusy2 = ConstantTable.GetInt32(12288) != 0;
			this.NominalCapacity = (uint)ConstantTable.GetInt32(12292);
			this.IsCalibrated2 = ConstantTable.GetInt32(12296) != 0;
			this.CycleCount = ConstantTable.GetInt32(12300);
		}

		/// <summary>
		/// RevisionMajor is set on this object, while every other change goes to pi, which is
		/// passed by reference so the caller sees the updated flags.
		/// </summary>
		protected override void ApplyReadingsConfig(ref ProductInfo pi)
		{
			this.RevisionMajor = (ushort)ConstantTable.GetInt32(12088);
			pi.Version = StringTable.GetString(3261);
			pi.DeviceType = this.DeviceID;
			DEVICE_FLAGS df = pi.DeviceFlags;
			df = (df | ((DEVICE_FLAGS)ConstantTable.GetInt32(12092)));
			pi.DeviceFlags = df;
			EXTRA_FLAGS ef = pi.ExtraFlags;
			ef = (ef | ((EXTRA_FLAGS)ConstantTable.GetInt32(12096)));
			pi.ExtraFlags = ef;
			// The mask is applied after the OR, so bits added by the OR can be cleared again;
			// swapping the two steps would change which extra flags remain.
			ef = (pi.ExtraFlags & ((EXTRA_FLAGS)ConstantTable.GetInt32(12100)));
			pi.ExtraFlags = ef;
			byte ps = pi.ProbeStatus;
			ps = ((byte)(ps | ConstantTable.GetInt32(12104)));
			pi.ProbeStatus = ps;
			pi.DayAlarmControl = (byte)ConstantTable.GetInt32(12108);
		}

		/// <summary>
		/// ProbeStatus is written into a RadioFirmwareResponse slot only when the tested bit is
		/// clear. ErrorCode is returned in both cases.
		/// </summary>
		internal override ERROR_CODES StartSession(TableInitializer draveFen, ProductInfo pi, DraveFenHandle draveFenHandle)
		{
			if ((pi.ProbeStatus & ConstantTable.GetInt32(12112)) == 0)
			{
				SetByte(draveFen.RadioFirmwareResponse[ConstantTable.GetInt32(12116)], pi.ProbeStatus);
			}

			return ErrorCode;
		}

		internal override void ApplyProductInfo(TableInitializer draveFen, ProductInfo pi)
		{
			ReadDayStats(draveFen, pi);
		}

		internal override void OnDisconnected(TableInitializer draveFen)
		{
			this.ExtendedFlag2 = ConstantTable.GetInt32(12120) != 0;
			// Two CoefficientResponse entries select a slice of RawData, which is read as a
			// byte-reversed uint and scaled; the int cast then drops any fraction.
			this.DisplayClockOffset = (int)ScaleConversion.ToDoubleXor32(ByteUtilities.BytesToUInt32Reversed(SliceBuffer(draveFen.CoefficientResponse[ConstantTable.GetInt32(12124)], draveFen.CoefficientResponse[ConstantTable.GetInt32(12128)], RawData)));
		}

		/// <summary>
		/// With sensorStatus 0 the status word is sliced out of sensorValue and the time comes from
		/// pi.LastReading. Otherwise the given status is used and stored as Comment, and the time
		/// is the current UTC time.
		/// </summary>
		internal override SensorReading DecodeReading(uint sensorValue, READING_ATTRIBUTES readingAttributes, ref ProductInfo pi, ushort sensorStatus = 0)
		{
			SensorReading sr = new SensorReading();
			READING_ATTRIBUTES ra = readingAttributes;

			ushort ss = (ushort)ConstantTable.GetInt32(12132);
			double t = ConstantTable.GetDouble(12136);
			ushort badProbeFlags = (ushort)ConstantTable.GetInt32(12144);
			if (sensorStatus == 0)
			{
				sr.TimeStamp = pi.LastReading;
				ss = Convert.ToUInt16(ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(sensorValue, (uint)ConstantTable.GetInt32(12148), ChannelTable))));
			}
			else
			{
				sr.TimeStamp = DateTime.UtcNow;
				ss = sensorStatus;
				sr.Comment = ss.ToString();
			}

			// A status of zero, or one equal to this table entry, skips all four bit tests, so ra
			// keeps only the incoming attributes.
			if (ss != ConstantTable.GetInt32(12152) && ss != 0)
			{
				if ((ss & ConstantTable.GetInt32(12156)) > ConstantTable.GetInt32(12160))
				{
					ra = (READING_ATTRIBUTES)((int)ra | ConstantTable.GetInt32(12164));
				}

				if ((ss & ConstantTable.GetInt32(12168)) > ConstantTable.GetInt32(12172))
				{
					ra = (READING_ATTRIBUTES)((int)ra | ConstantTable.GetInt32(12176));
				}

				if ((ss & ConstantTable.GetInt32(12180)) > ConstantTable.GetInt32(12184))
				{
					ra = (READING_ATTRIBUTES)((int)ra | ConstantTable.GetInt32(12188));
				}

				if ((ss & ConstantTable.GetInt32(12192)) > ConstantTable.GetInt32(12196))
				{
					ra = (READING_ATTRIBUTES)((int)ra | ConstantTable.GetInt32(12200));
				}
			}

			READING_ATTRIBUTES on = readingAttributes | ra;

			badProbeFlags = Convert.ToUInt16(ss & ConstantTable.GetInt32(12204));
			int i = ConstantTable.GetInt32(12208);
			// ProcessReading returns the value and also updates on and i through ref.
			t = ScaleConversion.ProcessReading(badProbeFlags, ref on, this.SelectedScale, LogEntries[ConstantTable.GetInt32(12212)], ref i);
			// UsricRaw is filled on every call, but Reading and ReadingAttributes are filled only
			// when sensorStatus is 0.
			sr.UsricRaw.Add(i);

			if (sensorStatus == 0)
			{
				// A slot with the first control flag raises a bit when the reading is at or above
				// its threshold. A slot without it raises a bit when the reading is at or below.
				// In each case a second flag must also be set.
				for (int al = ConstantTable.GetInt32(12216); al < (int)AlertControlArrayLength.GetLength(pi.AlertControl); al += ConstantTable.GetInt32(12240))
				{
					if (pi.AlertControl[al].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(12220)))
					{
						if (t >= pi.AlertThreshold[al])
						{
							if (pi.AlertControl[al].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(12224)))
							{
								on = (READING_ATTRIBUTES)((int)on | ConstantTable.GetInt32(12228));
							}
						}
					}
					else
					{
						if (t <= pi.AlertThreshold[al])
						{
							if (pi.AlertControl[al].HasFlag((ALERT_CONTROL)ConstantTable.GetInt32(12232)))
							{
								on = (READING_ATTRIBUTES)((int)on | ConstantTable.GetInt32(12236));
							}
						}
					}
				}

				sr.Reading.Add(t);
				sr.ReadingAttributes.Add(on);
			}

			return sr;
		}

		internal override bool IsAckByte(byte st)
		{
			// The comparison is turned into 1 or 0 and matched against a table entry, so that
			// entry decides whether "above" or "not above" counts.
			return (st > ConstantTable.GetInt32(12244) ? 1 : 0) == ConstantTable.GetInt32(12248);
		}

		protected override ERROR_CODES ReadProductInfo(TableInitializer draveFen, ref ProductInfo pi)
		{
			return (ERROR_CODES)ConstantTable.GetInt32(12252);
		}

		protected override bool CanHandleMessage(TableInitializer draveFen)
		{
			return ConstantTable.GetInt32(12256) != 0;
		}
	}
}
