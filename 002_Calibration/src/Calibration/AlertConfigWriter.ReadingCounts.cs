/*
 * Turns a device's stored log offsets and status flags into reading counts, then turns those
 * counts into timestamps on a ProductInfo passed by reference. UpdateReadingCounts derives a block
 * size from LogSize and uses LTStatus flags to pick a formula for NumPrestartReadings and
 * NumStartedReadings. Their sum becomes NumOfReadings, and then it calls ApplyProductInfo.
 * ApplyProductInfo reads a last-reading time from the instance's byte buffers at positions given
 * by the TableInitializer. It shifts that time by time zone and SecondsOffset, then steps back by
 * the log interval to place the first reading and the record start.
 */
using System;
using System.Linq;

namespace Calibration
{
	internal partial class AlertConfigWriter : BranchInstruction
	{
		internal override void UpdateReadingCounts(TableInitializer tables, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
		{
			// DataOffsetA is capped at DataOffsetC before any of the formulas below read it.
			if (this.DataOffsetA > this.DataOffsetC)
			{
				this.DataOffsetA = this.DataOffsetC;
			}
			uint logSize = this.LogSize;
			// The division is done on unsigned integers, so any fraction is dropped; every modulo
			// below uses this whole-number block size.
			uint blockSize = Convert.ToUInt32((uint)(ConstantTable.GetInt32(26228) - (int)logSize) / logSize);
			if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26232)))
			{
				if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26236)))
				{
					// A zero offset, or one that falls exactly on a block boundary, counts the
					// full DataOffsetC. Otherwise one partial block is swapped for the remainder.
					// For example, with C=100, blockSize=10 and A=23, the count is 100-10+3=93.
					if (this.DataOffsetA == 0U)
					{
						productInfo.NumPrestartReadings = this.DataOffsetC;
					}
					else if (this.DataOffsetA % blockSize == 0U)
					{
						productInfo.NumPrestartReadings = this.DataOffsetC;
					}
					else
					{
						productInfo.NumPrestartReadings = this.DataOffsetC - blockSize + this.DataOffsetA % blockSize;
					}
				}
				else
				{
					// Without the inner flag, the offset itself is the prestart count.
					productInfo.NumPrestartReadings = this.DataOffsetA;
				}
				// In this branch DataOffsetE is reset and the started count comes from a table
				// constant rather than from the offsets.
				this.DataOffsetE = (uint)ConstantTable.GetInt32(26240);
				productInfo.NumStartedReadings = (uint)ConstantTable.GetInt32(26244);
			}
			else
			{
				// This branch mirrors the prestart one above, but fills NumStartedReadings. It
				// only runs while DataOffsetE is still zero and the flag is absent.
				if (this.DataOffsetE == 0U && !this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26248)))
				{
					if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26252)))
					{
						if (this.DataOffsetA == 0U)
						{
							productInfo.NumStartedReadings = this.DataOffsetC;
						}
						else if (this.DataOffsetA % blockSize == 0U)
						{
							productInfo.NumStartedReadings = this.DataOffsetC;
						}
						else
						{
							productInfo.NumStartedReadings = this.DataOffsetC - blockSize + this.DataOffsetA % blockSize;
						}
					}
					else
					{
						productInfo.NumStartedReadings = this.DataOffsetA;
					}
					productInfo.NumPrestartReadings = (uint)ConstantTable.GetInt32(26256);
				}
				else if (this.DataOffsetE == 0U && this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26260)))
				{
					if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26264)))
					{
						if (this.DataOffsetA % blockSize == 0U)
						{
							productInfo.NumStartedReadings = this.DataOffsetC;
						}
						else
						{
							productInfo.NumStartedReadings = this.DataOffsetC - blockSize + this.DataOffsetA % blockSize;
						}
						productInfo.NumPrestartReadings = (uint)ConstantTable.GetInt32(26268);
					}
					else
					{
						// Here the started count is the raw offset. Prestart is what is left of C
						// after A and after the unfilled rest of A's block. For example, C=100,
						// A=23 and blockSize=10 give a remainder of 3, so prestart is 100-23-7=70.
						productInfo.NumOfReadings = this.DataOffsetA;
						uint remainder = this.DataOffsetA % blockSize;
						productInfo.NumPrestartReadings = this.DataOffsetC - this.DataOffsetA - ((remainder == 0U) ? ((uint)ConstantTable.GetInt32(26272)) : (blockSize - remainder));
						productInfo.NumStartedReadings = productInfo.NumOfReadings;
					}
				}
				else if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26276)))
				{
					if (this.DataOffsetA % blockSize == 0U)
					{
						productInfo.NumStartedReadings = this.DataOffsetC;
					}
					else
					{
						productInfo.NumStartedReadings = this.DataOffsetC - blockSize + this.DataOffsetA % blockSize;
					}
					productInfo.NumPrestartReadings = (uint)ConstantTable.GetInt32(26280);
				}
				else
				{
					// The remainder is shared by the three cases that follow, which compare
					// DataOffsetA against DataOffsetE.
					uint remainder = this.DataOffsetA % blockSize;
					// When A is past E, started readings are the span between them. For example,
					// A=53 and E=50 give 3.
					if (this.DataOffsetA > this.DataOffsetE)
					{
						productInfo.NumStartedReadings = this.DataOffsetA - this.DataOffsetE;
						if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26284)))
						{
							productInfo.NumPrestartReadings = this.DataOffsetC - productInfo.NumStartedReadings - ((remainder == 0U) ? ((uint)ConstantTable.GetInt32(26288)) : (blockSize - remainder));
						}
						else
						{
							productInfo.NumPrestartReadings = this.DataOffsetE;
						}
					}
					else if (this.DataOffsetA == this.DataOffsetE || this.DataOffsetE / blockSize == this.DataOffsetA / blockSize)
					{
						// This case covers A equal to E, or A and E in the same block. It uses the
						// same partial-block formula as the earlier branches.
						productInfo.NumStartedReadings = this.DataOffsetC - blockSize + this.DataOffsetA % blockSize;
						productInfo.NumPrestartReadings = (uint)ConstantTable.GetInt32(26292);
					}
					else
					{
						// Here A is before E and in a different block. For example, C=100, E=50,
						// A=23 and blockSize=10 give started 100-50+23=73 and prestart 50-23-7=20.
						productInfo.NumStartedReadings = this.DataOffsetC - this.DataOffsetE + this.DataOffsetA;
						productInfo.NumPrestartReadings = this.DataOffsetE - this.DataOffsetA - ((remainder == 0U) ? ((uint)ConstantTable.GetInt32(26296)) : (blockSize - remainder));
					}
				}
			}
			// The two flag checks are independent, so both bits can end up ORed into ReadingsFlag.
			if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26300)))
			{
				productInfo.ReadingsFlag = (DraveFen.SDK.DraveFenIO.READING_FLAGS)((int)productInfo.ReadingsFlag | ConstantTable.GetInt32(26304));
			}
			if (this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26308)))
			{
				productInfo.ReadingsFlag = (DraveFen.SDK.DraveFenIO.READING_FLAGS)((int)productInfo.ReadingsFlag | ConstantTable.GetInt32(26312));
			}
			// This sum replaces any NumOfReadings set in the branches above. ApplyProductInfo
			// gates on it, so it must be set before that call.
			productInfo.NumOfReadings = productInfo.NumPrestartReadings + productInfo.NumStartedReadings;
			this.ApplyProductInfo(tables, ref productInfo);
		}

		internal override void ApplyProductInfo(TableInitializer tables, ref DraveFen.SDK.DraveFenIO.ProductInfo productInfo)
		{
			// MinValue marks a timestamp that has not been read; lastReading is tested for it
			// further down.
			DateTime firstReading = DateTime.MinValue;
			DateTime lastReading = DateTime.MinValue;
			// SleepStart and the sleep offset are refreshed even when the reading count is too low
			// for any timestamps to be set.
			this.SleepStart = this.HasPendingData(tables);
			this.ApplySleepOffset(productInfo);
			// When the count is not above this threshold, the timestamps in productInfo are left
			// as they came in.
			if (productInfo.NumOfReadings > (uint)ConstantTable.GetInt32(26316))
			{
				if (this.FirmwareVersion == ConstantTable.GetInt32(26320))
				{
					// Four bytes are taken from ByteTable at the listed offsets and reversed. They
					// are read as an unsigned count of seconds and combined with BaseTimestamp.
					TimeSpan value = TimeSpan.FromSeconds((double)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(this.ByteTable.GetRange(Convert.ToInt32(tables.LastReadingOffsets[ConstantTable.GetInt32(26324)]), Convert.ToInt32(tables.LastReadingOffsets[ConstantTable.GetInt32(26328)])).ToArray())));
					lastReading = DateMath.Invoke(ProtocolTimings.BaseTimestamp, value);
					if (productInfo.NumStartedReadings > (uint)ConstantTable.GetInt32(26332))
					{
						// The first-reading time is sliced from ChannelTable rather than
						// ByteTable. It is only read when there are started readings.
						firstReading = DateMath.Invoke(ProtocolTimings.BaseTimestamp, TimeSpan.FromSeconds((double)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(this.SliceBuffer(tables.StartReadingOffsets[ConstantTable.GetInt32(26336)], tables.StartReadingOffsets[ConstantTable.GetInt32(26340)], this.ChannelTable)))));
					}
				}
				else
				{
					// Other firmware values parse the timestamps directly from RawData through
					// ParseTimestamp.
					lastReading = ByteUtilities.ParseTimestamp(this.RawData.GetRange(Convert.ToInt32(tables.LastReadingOffsets[ConstantTable.GetInt32(26344)]), Convert.ToInt32(tables.LastReadingOffsets[ConstantTable.GetInt32(26348)])));
					if (productInfo.NumStartedReadings > (uint)ConstantTable.GetInt32(26352))
					{
						firstReading = ByteUtilities.ParseTimestamp(this.RawData.GetRange(Convert.ToInt32(tables.StartReadingOffsets[ConstantTable.GetInt32(26356)]), Convert.ToInt32(tables.StartReadingOffsets[ConstantTable.GetInt32(26360)])));
					}
				}
				// These nested checks compare firstReading with BaseTimestamp, with lastReading
				// and with the current UTC time. They decide whether lastReading is rebuilt from
				// firstReading instead of keeping the value read from the buffers.
				if (DateBefore.Invoke(firstReading, DateMath.Invoke(ProtocolTimings.BaseTimestamp, TimeSpan.FromHours(ConstantTable.GetDouble(26364)))))
				{
					if (!this.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(26372)))
					{
						if (DateBefore.Invoke(firstReading, DateMath.Invoke(lastReading, TimeSpan.FromDays(ConstantTable.GetDouble(26376)))) || TimeComparer.Invoke(firstReading, DateTimeAdder.Invoke(lastReading, TimeSpan.FromDays(ConstantTable.GetDouble(26384)))))
						{
							if (TimeComparer.Invoke(firstReading, DateMath.Invoke(DateTime.UtcNow, TimeSpan.FromHours(ConstantTable.GetDouble(26392)))))
							{
								// LogInterval is divided before it is multiplied, in unsigned
								// math, so the fraction is dropped first. The result is a count of
								// seconds.
								lastReading = DateMath.Invoke(firstReading, TimeSpan.FromSeconds((double)Convert.ToInt32((uint)((int)productInfo.NumStartedReadings - ConstantTable.GetInt32(26400)) * (productInfo.LogInterval / (uint)ConstantTable.GetInt32(26404)))));
							}
						}
					}
				}
				// If no time was read, lastReading falls back to BaseTimestamp and skips the
				// time-zone shift.
				if (DateEquality.Invoke(lastReading, DateTime.MinValue))
				{
					lastReading = ProtocolTimings.BaseTimestamp;
				}
				else if (this.FirmwareVersion != ConstantTable.GetInt32(26408))
				{
					// The time-zone shift is TimeZone minus a constant chosen by one DEVICE_FLAGS
					// bit, in minutes. It is not applied for the firmware version named here.
					lastReading = DateTimeAdder.Invoke(lastReading, TimeSpan.FromMinutes((double)(productInfo.TimeZone - (productInfo.DeviceFlags.HasFlag((DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(26412)) ? ConstantTable.GetInt32(26420) : ConstantTable.GetInt32(26416)))));
				}
				// SecondsOffset goes in as the seconds part, after the time-zone adjustment.
				lastReading = DateMath.Invoke(lastReading, new TimeSpan(ConstantTable.GetInt32(26424), ConstantTable.GetInt32(26428), this.SecondsOffset));
				productInfo.LastReading = lastReading;
				if (productInfo.NumOfReadings > (uint)ConstantTable.GetInt32(26432))
				{
					// FirstReading is placed a number of log intervals from lastReading, scaled by
					// NumOfReadings. Below the threshold it equals lastReading.
					firstReading = DateTimeAdder.Invoke(lastReading, new TimeSpan(ConstantTable.GetInt32(26436), ConstantTable.GetInt32(26440), Convert.ToInt32((uint)((int)productInfo.NumOfReadings - ConstantTable.GetInt32(26444)) * (productInfo.LogInterval / (uint)ConstantTable.GetInt32(26448)))));
				}
				else
				{
					firstReading = lastReading;
				}
				productInfo.FirstReading = firstReading;
				if (productInfo.NumStartedReadings > (uint)ConstantTable.GetInt32(26452))
				{
					// RecordStart is derived the same way from NumStartedReadings. If there are no
					// started readings it keeps its incoming value.
					productInfo.RecordStart = DateTimeAdder.Invoke(lastReading, new TimeSpan(ConstantTable.GetInt32(26456), ConstantTable.GetInt32(26460), Convert.ToInt32((uint)((int)productInfo.NumStartedReadings - ConstantTable.GetInt32(26464)) * (productInfo.LogInterval / (uint)ConstantTable.GetInt32(26468)))));
				}
				this.OnDisconnected(tables);
				// The instance's DisplayClockOffset is scaled by a table constant.
				productInfo.DisplayClockOffset = this.DisplayClockOffset * ConstantTable.GetInt32(26472);
				if (this.ExtendedFlag2 && this.FromFile)
				{
					// Data loaded from a file with ExtendedFlag2 set builds the offset from
					// PDFInfo.TimeZone as well.
					productInfo.DisplayClockOffset = ConstantTable.GetInt32(26476) * this.DisplayClockOffset + productInfo.PDFInfo.TimeZone * ConstantTable.GetInt32(26480);
					DraveFen.SDK.DraveFenIO.ProductInfo info = productInfo;
					info.DisplayClockOffset = info.DisplayClockOffset + ConstantTable.GetInt32(26484) * (productInfo.TimeZone - (productInfo.DeviceFlags.HasFlag((DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(26488)) ? ConstantTable.GetInt32(26496) : ConstantTable.GetInt32(26492)));
				}
			}
		}
	}
}
