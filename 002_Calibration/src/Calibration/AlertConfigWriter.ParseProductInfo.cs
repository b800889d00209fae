/*
 * Builds the product-information record for one device by reading fields of the current RawData
 * byte array through the offset maps of a TableInitializer. It first gathers ExtraFlags bits
 * chosen by DeviceID, firmware revision, IsLegacyFormat, UStatus and MultiSensor. It then fills
 * battery voltage, battery level and remaining-life figures, and copies display and day-alarm
 * bytes for two device kinds. Only after these steps does it call Validate; on success it loads
 * the table, reads product sensor data and, where extended status is supported, smart probes.
 * Every number it compares or stores comes from ConstantTable lookups.
 */
namespace Calibration
{
	using System;
	using System.Collections.Generic;
	using Microsoft.Win32;
	
	internal partial class AlertConfigWriter : BranchInstruction
	{
		/// <summary>
		/// Works on productInfo in place through ref, so each field set before a failing Validate
		/// call stays set for the caller. ExtraFlags is reset first and then only OR-ed, so bits
		/// from separate checks add up rather than replace one another.
		/// </summary>
		protected override DraveFen.SDK.DraveFenIO.ERROR_CODES ParseProductInfo(TableInitializer table, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo, List<byte> buffer)
		{
			DraveFen.SDK.DraveFenIO.ERROR_CODES result = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(30412);
			productInfo.ExtraFlags = (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30416);
			// These four branches exclude one another: a device gets the bit of the first DeviceID
			// group it matches, or the fallback bit in the final else.
			if ((int)DeviceID == ConstantTable.GetInt32(30420) || (int)DeviceID == ConstantTable.GetInt32(30424) || (int)DeviceID == ConstantTable.GetInt32(30428))
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30432);
			}
			else if ((int)DeviceID == ConstantTable.GetInt32(30436) || (int)DeviceID == ConstantTable.GetInt32(30440))
			{
				// Records whether the sensor-class byte already gave this device its bit; if not,
				// the shared bit below is added instead, so each device in this group ends with
				// one of the two bits.
				bool lightAlarmSet = false;
				if ((int)DeviceID == ConstantTable.GetInt32(30444))
				{
					if (RawData[Convert.ToInt32(table.SensorClassMap[ConstantTable.GetInt32(30448)])] == ConstantTable.GetInt32(30452))
					{
						productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30456);
						lightAlarmSet = true;
					}
				}
				if (!lightAlarmSet)
				{
					productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30460);
				}
			}
			else if (((int)DeviceID == ConstantTable.GetInt32(30464)) || ((int)DeviceID == ConstantTable.GetInt32(30468)) || ((int)DeviceID == ConstantTable.GetInt32(30472)) || ((int)DeviceID == ConstantTable.GetInt32(30476)) || ((int)DeviceID == ConstantTable.GetInt32(30480)) || ((int)DeviceID == ConstantTable.GetInt32(30484)) || ((int)DeviceID == ConstantTable.GetInt32(30488)) || ((int)DeviceID == ConstantTable.GetInt32(30492)) || ((int)DeviceID == ConstantTable.GetInt32(30496)))
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30500);
			}
			else
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30504);
			}
			// From here on the checks are independent, so a device can collect any mix of these
			// bits on top of its group bit.
			if (ByteUtilities.IsSupportedDeviceType(DeviceID))
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30508);
			}
			if (CanHandleMessage(table))
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30512);
			}
			// Added for every device, with no condition.
			productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30516);
			if (IsLegacyFormat)
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30520);
			}
			// Changes DataFlags on this object rather than productInfo; this matters for the later
			// starts check, which runs when DataFlags holds a given bit or the format is not
			// legacy.
			if ((int)DeviceID == ConstantTable.GetInt32(30524) || (int)DeviceID == ConstantTable.GetInt32(30528) || (int)DeviceID == ConstantTable.GetInt32(30532) || (int)DeviceID == ConstantTable.GetInt32(30536) || (int)DeviceID == ConstantTable.GetInt32(30540) || (int)DeviceID == ConstantTable.GetInt32(30544) || (int)DeviceID == ConstantTable.GetInt32(30548))
			{
				if (!IsLegacyFormat)
				{
					DataFlags |= (DraveFen.SDK.DraveFenIO.DATA_FLAGS)ConstantTable.GetInt32(30552);
				}
			}
			// When this UStatus bit is set, the battery figures are fixed constants and voltage is
			// not calibrated; otherwise voltage comes from CalibrateValue and the level is worked
			// out below.
			if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt32(30556)))
			{
				productInfo.Battery = (ushort)ConstantTable.GetInt32(30560);
				productInfo.BatteryVoltage = (ushort)ConstantTable.GetInt32(30564);
				productInfo.DaysRemainLife = ConstantTable.GetInt32(30568);
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30572);
			}
			else
			{
				productInfo.BatteryVoltage = CalibrateValue(table);
				// The full-voltage threshold is one RawData byte times a constant factor; a
				// product outside the allowed range is replaced with a fallback value, so a stray
				// byte cannot push the threshold past those bounds.
				int fullTh = (RawData[Convert.ToInt32(table.BatteryFullThresholdMap[ConstantTable.GetInt32(30576)])] * ConstantTable.GetInt32(30580));
				if (fullTh > ConstantTable.GetInt32(30584) || fullTh < ConstantTable.GetInt32(30588))
				{
					fullTh = ConstantTable.GetInt32(30592);
				}
				if (UStatus.HasFlag((PermissionFlags)ConstantTable.GetInt32(30596)))
				{
					// The level is computed only when this status bit is clear and the DeviceID is
					// in the listed group; any other case starts from fixed level and life values.
					if ((RawData[(int)table.BatteryStatusMap[ConstantTable.GetInt32(30600)]] & ConstantTable.GetInt32(30604)) == 0
						&& ((int)DeviceID == ConstantTable.GetInt32(30608) || (int)DeviceID == ConstantTable.GetInt32(30612) || (int)DeviceID == ConstantTable.GetInt32(30616) || (int)DeviceID == ConstantTable.GetInt32(30620) || (int)DeviceID == ConstantTable.GetInt32(30624) || (int)DeviceID == ConstantTable.GetInt32(30628) || (int)DeviceID == ConstantTable.GetInt32(30632)))
					{
						productInfo.Battery = GetMaxPayloadSize(table, productInfo);
						// A computed level above the limit is kept only while voltage is above the
						// full threshold; at or below it the level is replaced with a constant.
						if (productInfo.Battery > ConstantTable.GetInt32(30636))
						{
							if (productInfo.BatteryVoltage <= fullTh)
							{
								productInfo.Battery = (ushort)ConstantTable.GetInt32(30640);
							}
						}
						// Runs after the cap above, so the life estimate receives the final level.
						productInfo.DaysRemainLife = EstimateBatteryLife(table, productInfo);
					}
					else
					{
						productInfo.Battery = (ushort)ConstantTable.GetInt32(30644);
						productInfo.DaysRemainLife = ConstantTable.GetInt32(30648);
						if (productInfo.BatteryVoltage <= fullTh)
						{
							productInfo.Battery = (ushort)ConstantTable.GetInt32(30652);
							productInfo.DaysRemainLife = ConstantTable.GetInt32(30656);
						}
					}
					// Applied last, this low-voltage check overrides whichever level either branch
					// produced, but leaves DaysRemainLife as already set.
					if (productInfo.BatteryVoltage <= ConstantTable.GetInt32(30660))
					{
						productInfo.Battery = (ushort)ConstantTable.GetInt32(30664);
					}
				}
				else
				{
					// Without this UStatus bit neither voltage threshold is consulted; level and
					// life are constants while voltage stays calibrated.
					productInfo.Battery = (ushort)ConstantTable.GetInt32(30668);
					productInfo.DaysRemainLife = ConstantTable.GetInt32(30672);
				}
			}
			if ((int)DeviceID != ConstantTable.GetInt32(30676))
			{
				// PDFInfo is created on demand because the sensor-type check below ORs into
				// PDFInfo.PDFExtraFlags.
				if (productInfo.PDFInfo == null)
				{
					productInfo.PDFInfo = new DraveFen.SDK.DraveFenIO.PDFInfo();
				}
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30680);
				// The three revision tests are separate, so a device can pick up all three bits; a
				// RevisionMajor above the respective constant satisfies each test by itself.
				if (RevisionMajor > ConstantTable.GetInt32(30684) || FirmwareVersion > ConstantTable.GetInt32(30688))
				{
					productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30692);
				}
				if (RevisionMajor > ConstantTable.GetInt32(30696) || (RevisionMinor > ConstantTable.GetInt32(30700) || FirmwareVersion > ConstantTable.GetInt32(30704)))
				{
					productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30708);
				}
				if (RevisionMajor > ConstantTable.GetInt32(30712) || (RevisionMinor > ConstantTable.GetInt32(30716) || FirmwareVersion > ConstantTable.GetInt32(30720)))
				{
					productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30724);
				}
				// The nested inequality tests mean: add the bit unless DeviceID equals any of the
				// four excluded values.
				if ((int)DeviceID != ConstantTable.GetInt32(30728))
				{
					if ((int)DeviceID != ConstantTable.GetInt32(30732))
					{
						if ((int)DeviceID != ConstantTable.GetInt32(30736))
						{
							if ((int)DeviceID != ConstantTable.GetInt32(30740))
							{
								productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30744);
							}
						}
					}
				}
				// Tests a bit that may have been set earlier in this method; the PDF flag is then
				// set only when the sensor-type byte lies strictly between two bounds.
				if (productInfo.ExtraFlags.HasFlag((DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30748)))
				{
					if (RawData[(int)table.SensorTypeMap[ConstantTable.GetInt32(30752)]] > ConstantTable.GetInt32(30756))
					{
						if (RawData[(int)table.SensorTypeMap[ConstantTable.GetInt32(30760)]] < ConstantTable.GetInt32(30764))
						{
							productInfo.PDFInfo.PDFExtraFlags |= (DraveFen.SDK.DraveFenIO.PDF_EXTRA_FLAGS)ConstantTable.GetInt32(30768);
						}
					}
				}
			}
			// The starts check needs a nonzero start count, a configured maximum above the limit
			// and a count that has reached that maximum; the utility bits taken out by SliceBuffer
			// then decide which flag is added.
			if (DataFlags.HasFlag((DraveFen.SDK.DraveFenIO.DATA_FLAGS)ConstantTable.GetInt32(30772))
				|| !IsLegacyFormat)
			{
				if (productInfo.NumberOfStarts != 0)
				{
					if (productInfo.MaxStartsConfig > (uint)ConstantTable.GetInt32(30776))
					{
						if (productInfo.NumberOfStarts >= productInfo.MaxStartsConfig)
						{
							if (ByteUtilities.BytesToUInt32(SliceBuffer(table.UtilityBitsMap[ConstantTable.GetInt32(30780)], table.UtilityBitsMap[ConstantTable.GetInt32(30784)], RawData)) == 0)
							{
								productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30788);
							}
							else
							{
								// The two constants are OR-ed before the cast, so both bits are
								// added together when the utility word is nonzero.
								productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)(ConstantTable.GetInt32(30792) | ConstantTable.GetInt32(30796));
							}
						}
					}
				}
			}
			if (MultiSensor)
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30800);
			}
			PermissionFlags2 sensorStats = (PermissionFlags2)RawData[Convert.ToInt32(table.SensorStatsMap[ConstantTable.GetInt32(30804)])];
			// For these two DeviceIDs, LCD custom characters, day-alarm settings and probe status
			// are copied byte for byte from RawData at the offsets the maps give, and ExtraFlags
			// and DAControl are extended.
			if ((int)DeviceID == ConstantTable.GetInt32(30808) || (int)DeviceID == ConstantTable.GetInt32(30812))
			{
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30816);
				productInfo.LCDCustomChars[ConstantTable.GetInt32(30820)] = RawData[Convert.ToInt32(table.LcdCharMap1[ConstantTable.GetInt32(30824)])];
				productInfo.LCDCustomChars[ConstantTable.GetInt32(30828)] = RawData[Convert.ToInt32(table.LcdCharMap2[ConstantTable.GetInt32(30832)])];
				productInfo.DayAlarmControl = RawData[Convert.ToInt32(table.DayAlarmControlMap[ConstantTable.GetInt32(30836)])];
				productInfo.DayAlarmHour = RawData[Convert.ToInt32(table.DayAlarmHourMap[ConstantTable.GetInt32(30840)])];
				productInfo.DayAlarmMinute = RawData[Convert.ToInt32(table.DayAlarmMinuteMap[ConstantTable.GetInt32(30844)])];
				productInfo.ProbeStatus = RawData[Convert.ToInt32(table.ProbeStatusMap[ConstantTable.GetInt32(30848)])];
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30852);
				productInfo.DAControl |= (DraveFen.SDK.DraveFenIO.DACONTROL_FLAGS)ConstantTable.GetInt32(30856);
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30860);
			}
			// Validation comes after all flag and battery work, so a failure returns early with
			// productInfo partly filled but without sensor or probe data.
			result = Validate(table);
			if (result != DraveFen.SDK.DraveFenIO.ERROR_CODES.SUCCESS)
			{
				return result;
			}
			// Single-sensor devices get FillAlertSettings before LoadTable; both paths then read
			// sensor data, each with its own constant argument.
			if (MultiSensor)
			{
				LoadTable(table);
				ReadProductSensor(table, ref productInfo, ConstantTable.GetInt32(30864));
			}
			else
			{
				FillAlertSettings(table, ref productInfo);
				LoadTable(table);
				ReadProductSensor(table, ref productInfo, ConstantTable.GetInt32(30868));
			}
			// Smart probes are read only after sensor data, and their flag is added only in that
			// case.
			if (SupportsExtendedStatus())
			{
				LoadSmartProbes(table, ref productInfo);
				productInfo.ExtraFlags |= (DraveFen.SDK.DraveFenIO.EXTRA_FLAGS)ConstantTable.GetInt32(30872);
			}
			// result still holds the SUCCESS value returned by Validate, since nothing after that
			// check reassigns it.
			return result;
		}
	}
}
