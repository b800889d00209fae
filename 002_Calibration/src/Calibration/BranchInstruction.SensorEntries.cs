/*
 * Reads sensor and memory-layout data from a device's byte image in RawData, using addresses from
 * a TableInitializer and indexes, thresholds and flag values from ConstantTable lookups.
 * ParseSensorEntries fills LogEntries with conversion and calibration objects chosen by device ID,
 * revision, firmware and a sensor-type byte. ReadProductSensor then reads the LogEntries element
 * at a given index to build a ProductSensor, so LogEntries must be populated first.
 * AllocateMemoryBlocks copies two regions from the end of the memory image, and
 * HasSufficientLogBuffer compares LogBufferSize against ComputeEntryCapacity.
 */
using System;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
	internal abstract partial class BranchInstruction : AbstractDeviceSession {
		/// <summary>
		/// sensorIndex must be a valid LogEntries index, and Convert.ToUInt16 throws
		/// OverflowException if it is negative or above 65535.
		/// </summary>
		internal virtual void ReadProductSensor(TableInitializer tables, ref ProductInfo productInfo, int sensorIndex) {
			ProductSensor sensor = new ProductSensor();
			sensor.DeviceType = this.LogEntries[sensorIndex].SensorType;
			sensor.Identifier = Convert.ToUInt16(sensorIndex);
			sensor.NumDecimalPoints = (short)ConstantTable.GetValue(59692);
			// Both alert delays are single bytes taken from RawData at addresses looked up in the
			// tables.
			sensor.ConsecutiveAlertDelay = this.RawData[Convert.ToInt32(tables.ConsecutiveAlertDelayAddress[ConstantTable.GetValue(59696)])];
			sensor.NonConsecutiveAlertDelay = this.RawData[Convert.ToInt32(tables.NonConsecutiveAlertDelayAddress[ConstantTable.GetValue(59700)])];
			sensor.MaxConsecAlertDelay = (ushort)ConstantTable.GetValue(59704);
			sensor.MaxNonConsecAlertDelay = (ushort)ConstantTable.GetValue(59708);
			sensor.MeasurementUnits = (SENSOR_SCALE)ConstantTable.GetValue(59712);
			// The rated range converts the session's temperature limits into the sensor's
			// measurement units, with its decimal-point count applied.
			sensor.UpperRated = ScaleConversion.ConvertScale((int)this.UpperTempLimit, (SENSOR_SCALE)ConstantTable.GetValue(59716), sensor.MeasurementUnits, sensor.NumDecimalPoints);
			sensor.LowerRated = ScaleConversion.ConvertScale((int)this.LowerTempLimit, (SENSOR_SCALE)ConstantTable.GetValue(59720), sensor.MeasurementUnits, sensor.NumDecimalPoints);
			// The test reads the ConversionSet of the LogEntries element at a table-given index,
			// not necessarily the sensorIndex element; the branches differ only in the
			// source-scale constant used for the limits.
			if (this.LogEntries[ConstantTable.GetValue(59724)].ConversionSet.NumberEntries == 0) {
				sensor.UpperLimit = ScaleConversion.ConvertScale(this.LogEntries[sensorIndex].UpperLimit, (SENSOR_SCALE)ConstantTable.GetValue(59728), sensor.MeasurementUnits, sensor.NumDecimalPoints);
				sensor.LowerLimit = ScaleConversion.ConvertScale(this.LogEntries[sensorIndex].LowerLimit, (SENSOR_SCALE)ConstantTable.GetValue(59732), sensor.MeasurementUnits, sensor.NumDecimalPoints);
			} else {
				sensor.UpperLimit = ScaleConversion.ConvertScale(this.LogEntries[sensorIndex].UpperLimit, (SENSOR_SCALE)ConstantTable.GetValue(59736), sensor.MeasurementUnits, sensor.NumDecimalPoints);
				sensor.LowerLimit = ScaleConversion.ConvertScale(this.LogEntries[sensorIndex].LowerLimit, (SENSOR_SCALE)ConstantTable.GetValue(59740), sensor.MeasurementUnits, sensor.NumDecimalPoints);
			}
			// UpdateSensor and ReadSensorData run before the calibration fields are filled, so the
			// CalibratedOn and CalInstallKey assignments below overwrite anything those calls set
			// on the same fields.
			this.UpdateSensor(ref sensor);
			this.ReadSensorData(tables, ref sensor);
			// The date bytes lie between two CalibrationDateAddress entries and are joined into
			// one 32-bit value before decoding.
			byte[] dateBytes = this.SliceBuffer(tables.CalibrationDateAddress[ConstantTable.GetValue(59744)], tables.CalibrationDateAddress[ConstantTable.GetValue(59748)], this.RawData);
			sensor.CalibratedOn = this.DecodeDate(ByteUtilities.BytesToUInt32(dateBytes));
			byte[] indexBytes = ByteUtilities.SplitIntoBytes(this.RawData[Convert.ToInt32(tables.CalibrationIndexAddress[ConstantTable.GetValue(59752)])]);
			byte calibrationIndex = indexBytes[ConstantTable.GetValue(59756)];
			// The key address is a base plus calibrationIndex times a step; for example a base of
			// 100, index 2 and step 4 give 108. Convert.ToUInt16 throws if the sum exceeds 65535.
			ushort keyAddress = Convert.ToUInt16((long)(ulong)tables.CalibrationKeyAddress[ConstantTable.GetValue(59760)] + (long)((ulong)calibrationIndex * (ulong)ConstantTable.GetValue(59764)));
			sensor.CalInstallKey = this.RawData[keyAddress + ConstantTable.GetValue(59768)];
			// Clearing first leaves exactly one sensor in the list after each call.
			productInfo.Sensors.Clear();
			productInfo.Sensors.Add(sensor);
		}

		/// <summary>
		/// Clearing LogEntries first stops repeated calls from accumulating entries; the return
		/// value comes from ConstantTable flags, and early returns keep whatever entries were
		/// already added.
		/// </summary>
		internal virtual bool ParseSensorEntries(TableInitializer tables) {
			this.LogEntries.Clear();
			// For this device ID, two fixed entries are added and the sensor-type byte below is
			// never read.
			if ((int)this.DeviceID == ConstantTable.GetValue(59772)) {
				byte sensorConfig = (byte)(this.RawData[Convert.ToInt32(tables.SensorConfigAddress[ConstantTable.GetValue(59776)])] & ConstantTable.GetValue(59780));
				if (this.RevisionMajor > ConstantTable.GetValue(59784)) {
					this.LogEntries.Add(new LinearSensorConversion());
					this.LogEntries.Add(new SensorCalibration(tables, this.RawData));
					// configHigh takes the upper bits of the config byte by shifting right before
					// masking.
					byte configHigh = (byte)(this.RawData[Convert.ToInt32(tables.SensorConfigAddress[ConstantTable.GetValue(59788)])] >> ConstantTable.GetValue(59792));
					if ((configHigh & ConstantTable.GetValue(59796)) > ConstantTable.GetValue(59800)) {
						return ConstantTable.GetValue(59804) != (byte)0;
					}
					if (sensorConfig > ConstantTable.GetValue(59808)) {
						return ConstantTable.GetValue(59812) != (byte)0;
					}
				} else {
					this.LogEntries.Add(new PolynomialSensorTable());
					this.LogEntries.Add(new HumidityCalibration(tables, this.RawData));
					if (sensorConfig > ConstantTable.GetValue(59816)) {
						return ConstantTable.GetValue(59820) != (byte)0;
					}
				}
				return ConstantTable.GetValue(59824) != (byte)0;
			}
			// A second device ID also adds a fixed pair of entries and returns at once.
			if ((int)this.DeviceID == ConstantTable.GetValue(59828)) {
				this.LogEntries.Add(new SensorCurveRevised());
				this.LogEntries.Add(new SensorCalibrationVariant(tables, this.RawData));
				return ConstantTable.GetValue(59840) != (byte)0;
			}
			// The type comes from one element of the split byte and is replaced by the
			// extended-type byte when the table gives that address as nonzero.
			byte sensorType = ByteUtilities.SplitIntoBytes(this.RawData[Convert.ToInt32(tables.SensorTypeAddress[ConstantTable.GetValue(59844)])])[ConstantTable.GetValue(59848)];
			if (tables.ExtendedSensorTypeAddress[ConstantTable.GetValue(59852)] != 0u) {
				sensorType = this.RawData[Convert.ToInt32(tables.ExtendedSensorTypeAddress[ConstantTable.GetValue(59856)])];
			}
			// A zero type, or the listed firmware with an older major revision, selects
			// CurveConfigSecondary ahead of any other match.
			if (sensorType == 0 || (this.FirmwareVersion == ConstantTable.GetValue(59860) && this.RevisionMajor < ConstantTable.GetValue(59864))) {
				this.LogEntries.Add(new CurveConfigSecondary());
			} else if (sensorType == ConstantTable.GetValue(59868)) {
				this.LogEntries.Add(new CurveConfigPrimary());
			} else if (sensorType == ConstantTable.GetValue(59872)) {
				this.LogEntries.Add(new SensorCurveSimple());
			} else if (sensorType == ConstantTable.GetValue(59876)) {
				this.LogEntries.Add(new LinearSensorConversion());
			} else if (sensorType == ConstantTable.GetValue(59880)) {
				this.LogEntries.Add(new SensorCalibration(tables, this.RawData));
			} else if (sensorType == ConstantTable.GetValue(59884)) {
				this.LogEntries.Add(new SensorCurveRevised());
			} else if (sensorType == ConstantTable.GetValue(59888)) {
				this.LogEntries.Add(new SensorCalibrationVariant(tables, this.RawData));
			} else {
				// An unrecognised type returns here with LogEntries still empty.
				if (sensorType != ConstantTable.GetValue(59892)) {
					return ConstantTable.GetValue(59896) != 0;
				}
				this.LogEntries.Add(new SensorCurveBasic());
			}
			// Only for two firmware values is a second entry added after the first.
			if (this.FirmwareVersion == ConstantTable.GetValue(59900) || this.FirmwareVersion == ConstantTable.GetValue(59904)) {
				uint primaryCheck = this.RawData[Convert.ToInt32(tables.PrimaryCheckAddress[ConstantTable.GetValue(59908)])];
				uint secondaryCheck = this.RawData[Convert.ToInt32(tables.SecondaryCheckAddress[ConstantTable.GetValue(59912)])];
				// Each check byte is tested against an open range, so a value equal to either
				// bound does not count.
				if ((primaryCheck > (uint)ConstantTable.GetValue(59916) && primaryCheck < (uint)ConstantTable.GetValue(59920)) || (secondaryCheck > (uint)ConstantTable.GetValue(59924) && secondaryCheck < (uint)ConstantTable.GetValue(59928))) {
					// When either check byte is in range, a second type byte is read and mapped
					// the same way as the first.
					sensorType = this.RawData[Convert.ToInt32(tables.AlternateSensorTypeAddress[ConstantTable.GetValue(59932)])];
					if (sensorType == 0) {
						this.LogEntries.Add(new CurveConfigSecondary());
					} else if (sensorType == ConstantTable.GetValue(59936)) {
						this.LogEntries.Add(new CurveConfigPrimary());
					} else if (sensorType == ConstantTable.GetValue(59940)) {
						this.LogEntries.Add(new SensorCurveSimple());
					} else if (sensorType == ConstantTable.GetValue(59944)) {
						this.LogEntries.Add(new LinearSensorConversion());
					} else if (sensorType == ConstantTable.GetValue(59948)) {
						this.LogEntries.Add(new SensorCalibration(tables, this.RawData));
					} else if (sensorType == ConstantTable.GetValue(59952)) {
						this.LogEntries.Add(new SensorCurveRevised());
					} else if (sensorType == ConstantTable.GetValue(59956)) {
						this.LogEntries.Add(new SensorCalibrationVariant(tables, this.RawData));
					} else {
						if (sensorType != ConstantTable.GetValue(59960)) {
							return ConstantTable.GetValue(59964) != 0;
						}
						this.LogEntries.Add(new SensorCurveBasic());
					}
				} else {
					// Otherwise a SensorCalibration entry is appended and ExtendedFlag is set.
					this.LogEntries.Add(new SensorCalibration(tables, this.RawData));
					this.ExtendedFlag = (ConstantTable.GetValue(59968) != 0);
				}
			}
			return ConstantTable.GetValue(59972) != 0;
		}

		/// <summary>
		/// Returns without changes when RawData is shorter than MemorySize. The secondary region is
		/// the last bytes before MemorySize and the primary region sits directly before it; with
		/// MemorySize 1000, primary 200 and secondary 100, primary spans 700 to 899 and secondary
		/// 900 to 999.
		/// </summary>
		protected void AllocateMemoryBlocks(TableInitializer tables) {
			if ((long)this.RawData.Count < (long)(this.MemorySize)) {
				return;
			}
			this.PrimaryMemory.BlockCount = Convert.ToUInt16(this.RawData[Convert.ToInt32(tables.PrimaryBlockCountAddress[ConstantTable.GetValue(59976)])]);
			this.SecondaryMemory.BlockCount = Convert.ToUInt16(this.RawData[Convert.ToInt32(tables.SecondaryBlockCountAddress[ConstantTable.GetValue(59980)])]);
			// Block counts read from the image are capped, so a corrupt count cannot demand an
			// oversized region.
			if (this.PrimaryMemory.BlockCount > (uint)ConstantTable.GetValue(59984)) {
				this.PrimaryMemory.BlockCount = (uint)ConstantTable.GetValue(59988);
			}
			if (this.SecondaryMemory.BlockCount > (uint)ConstantTable.GetValue(59992)) {
				this.SecondaryMemory.BlockCount = (uint)ConstantTable.GetValue(59996);
			}
			// MemoryAllocated is assigned only above the threshold; at or below it the flag keeps
			// its previous value.
			if (this.PrimaryMemory.BlockCount > (uint)ConstantTable.GetValue(60000)) {
				this.PrimaryMemory.MemoryAllocated = (ConstantTable.GetValue(60004) != 0);
			}
			if (this.SecondaryMemory.BlockCount > (uint)ConstantTable.GetValue(60008)) {
				this.SecondaryMemory.MemoryAllocated = (ConstantTable.GetValue(60012) != 0);
			}
			int primaryLength = Convert.ToInt32((uint)ConstantTable.GetValue(60016) * this.PrimaryMemory.BlockCount);
			int secondaryLength = Convert.ToInt32((uint)ConstantTable.GetValue(60020) * this.SecondaryMemory.BlockCount);
			// GetRange throws ArgumentException or ArgumentOutOfRangeException if the combined
			// lengths exceed MemorySize, because the start would be negative.
			this.PrimaryMemory.ByteData = this.RawData.GetRange(Convert.ToInt32((long)(ulong)this.MemorySize - (long)(primaryLength) - (long)(secondaryLength)), primaryLength);
			this.SecondaryMemory.ByteData = this.RawData.GetRange(Convert.ToInt32((long)(ulong)this.MemorySize - (long)(secondaryLength)), secondaryLength);
		}

		/// <summary>
		/// The result is one ConstantTable flag when the buffer is smaller than the computed
		/// capacity and another otherwise.
		/// </summary>
		internal virtual bool HasSufficientLogBuffer(TableInitializer tables) {
			if ((ulong)this.LogBufferSize < (ulong)this.ComputeEntryCapacity(tables)) {
				return ConstantTable.GetValue(60024) != 0;
			}
			return ConstantTable.GetValue(60028) != 0;
		}

		/// <summary>
		/// result keeps its default unless ChannelInfo is long enough and both checked positions
		/// hold the expected values.
		/// </summary>
		protected virtual bool HasValidChannelInfo(ProductInfo productInfo) {
			bool result = ConstantTable.GetValue(60092) != 0;
			if (productInfo.ChannelInfo.Length > ConstantTable.GetValue(60096)) {
				if (productInfo.ChannelInfo[ConstantTable.GetValue(60100)] == ConstantTable.GetValue(60104)) {
					if (productInfo.ChannelInfo[ConstantTable.GetValue(60108)] == ConstantTable.GetValue(60112)) {
						result = (ConstantTable.GetValue(60116) != 0);
					}
				}
			}
			return result;
		}

		internal virtual ushort GetDefaultIdentifier() {
			return (ushort)ConstantTable.GetValue(60120);
		}

		/// <summary>
		/// Capacity is the space after the log data start divided by the entry size, truncated by
		/// integer division.
		/// </summary>
		protected virtual uint ComputeEntryCapacity(TableInitializer tables) {
			int bufferSize = Convert.ToInt32(this.LogBufferSize);
			int logSize = Convert.ToInt32(this.LogSize);
			// A zero LogSize returns a fixed value, avoiding division by zero below.
			if (logSize == 0) {
				return (uint)ConstantTable.GetValue(60124);
			}
			// Nested tiers pick a total size by comparing the buffer size with thresholds divided
			// by logSize; each division truncates, so a tier is entered only when bufferSize
			// strictly exceeds the rounded-down quotient.
			int totalSize = ((bufferSize > ConstantTable.GetValue(60128) / logSize) ? ((bufferSize > ConstantTable.GetValue(60136) / logSize) ? ((bufferSize > ConstantTable.GetValue(60144) / logSize) ? ((bufferSize > ConstantTable.GetValue(60152) / logSize) ? ConstantTable.GetValue(60160) : ConstantTable.GetValue(60156)) : ConstantTable.GetValue(60148)) : ConstantTable.GetValue(60140)) : ConstantTable.GetValue(60132));
			// This firmware value overrides the tiered size with a fixed total.
			if (this.FirmwareVersion == ConstantTable.GetValue(60164)) {
				totalSize = ConstantTable.GetValue(60168);
			}
			// For example, a total of 4096, a start address of 96 and a logSize of 16 give 250
			// entries; Convert.ToUInt32 throws if the start address exceeds the total.
			return Convert.ToUInt32((totalSize - (long)((ulong)tables.LogDataStartAddress[ConstantTable.GetValue(60172)])) / logSize);
		}
	}
}
