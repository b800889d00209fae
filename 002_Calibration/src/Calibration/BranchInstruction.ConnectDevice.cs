/*
 * Prepares and starts a logging session on a connected device. ConnectDevice checks the device
 * model against FirmwareVersion and a time window, then runs CheckStartLimit and the optional
 * status and validation steps. It then edits the in-memory RawData image: status, counters,
 * pointers, interval, limits, start time, time zone and check bytes. Many of these writes are
 * skipped when the session's address for the field is zero. After StartSession and a CRC update,
 * the image is either sent with WriteDelta or, in compare-only mode, only compared by length with
 * AccumulatedData, and BuildRegisterPacket gives the final result.
 */
namespace Calibration
{
	internal abstract partial class BranchInstruction : AbstractDeviceSession
	{
		internal override DraveFen.SDK.DraveFenIO.ERROR_CODES ConnectDevice(TableInitializer session, DraveFen.SDK.DraveFenIO.ProductInfo productInfo, DraveFen.SDK.DraveFenIO.DraveFenHandle handle, bool validate = true, bool compareOnly = false)
		{
			// The model passes if FirmwareVersion equals the type code derived from DeviceModel,
			// or if FirmwareVersion and the model match one specific alternate pair. Otherwise the
			// error is returned without being stored in ErrorCode, unlike the later failures.
			if (FirmwareVersion != ByteUtilities.GetDeviceTypeCode(productInfo.DeviceModel))
			{
				if (FirmwareVersion != ConstantTable.GetInt32(54196) || (int)productInfo.DeviceModel != ConstantTable.GetInt32(54200))
				{
					return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(54204);
				}
			}
			// If the gap between now and a date parsed from the string table is below a configured
			// number of seconds, the method stops here, before any device traffic or buffer edits.
			if (TimeSpanCalculator.Invoke(System.DateTime.Now, System.DateTime.Parse(StringTable.GetString(10154))).TotalSeconds < ConstantTable.GetDouble(54208))
			{
				ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(54216);
				return ErrorCode;
			}
			ErrorCode = CheckStartLimit(session, productInfo, handle);
			if ((int)ErrorCode != 0)
			{
				return ErrorCode;
			}
			// Trims RawData so it is no longer than the image size. With 1200 bytes and both
			// looked-up sizes equal to 1024, RemoveRange(1024, 176) leaves 1024 bytes.
			if (RawData.Count > (long)(ulong)session.ImageSizes[ConstantTable.GetInt32(54220)])
			{
				RawData.RemoveRange((int)session.ImageSizes[ConstantTable.GetInt32(54224)], (int)(RawData.Count - (long)(ulong)session.ImageSizes[ConstantTable.GetInt32(54228)]));
			}
			// For one firmware and product pair, and a user who is not SuperUser, all
			// configuration writes below are skipped and only StartSession runs.
			if (FirmwareVersion == ConstantTable.GetInt32(54232))
			{
				if (ProductID == ConstantTable.GetInt32(54236))
				{
					if (!DeviceSettings2.Instance.SuperUser)
					{
						ErrorCode = StartSession(session, productInfo, handle);
						return ErrorCode;
					}
				}
			}
			if (SupportsExtendedStatus())
			{
				ErrorCode = SendCommandByte(session, productInfo.ProbeStatus);
				if ((int)ErrorCode != 0)
				{
					return ErrorCode;
				}
				ErrorCode = GetLastError(session);
				if ((int)ErrorCode != 0)
				{
					return ErrorCode;
				}
			}
			EnsureBufferFilled();
			if (validate)
			{
				ErrorCode = ValidateStart(session, productInfo, handle);
				if ((int)ErrorCode != 0)
				{
					return ErrorCode;
				}
			}
			// For this firmware, the product-info callback is skipped in compare-only mode, but a
			// zero Battery value fails the connect in both modes.
			if (FirmwareVersion == ConstantTable.GetInt32(54240))
			{
				if (!compareOnly)
				{
					OnProductInfoReceived(session, productInfo, handle);
				}
				if (productInfo.Battery == 0)
				{
					ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(54244);
					return ErrorCode;
				}
			}
			int timeZoneOffset;
			// In compare-only mode this block is skipped, so no status byte is written and no read
			// or delay happens. Thread.Sleep takes milliseconds.
			if (((System.Enum)productInfo.DeviceFlags).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(54248)) && !compareOnly)
			{
				RawData[(int)session.AlertStatusAddresses[ConstantTable.GetInt32(54252)]] = (byte)ConstantTable.GetInt32(54256);
				byte statusByte = (byte)((int)LTStatus & ConstantTable.GetInt32(54260));
				ErrorCode = ReadSingle(handle.Channel, statusByte, session.StatusRegisterAddresses[ConstantTable.GetInt32(54264)]);
				System.Threading.Thread.Sleep(ConstantTable.GetInt32(54268));
			}
			// This check covers the ReadSingle result. Every earlier assignment to ErrorCode in
			// this method already returned on a nonzero code.
			if ((int)ErrorCode != 0)
			{
				handle.ErrorDetails = StringTable.GetString(3769);
				return ErrorCode;
			}
			if (FixCalibration)
			{
				SetByte((uint)ConstantTable.GetInt32(54272), CalibrationBytes2[ConstantTable.GetInt32(54276)]);
				SetByte((uint)ConstantTable.GetInt32(54280), CalibrationBytes2[ConstantTable.GetInt32(54284)]);
				RawData[ConstantTable.GetInt32(54288)] = (byte)(CalibrationBytes2[ConstantTable.GetInt32(54292)] != 0 ? ConstantTable.GetInt32(54300) : ConstantTable.GetInt32(54296));
				RawData[ConstantTable.GetInt32(54304)] = (byte)(CalibrationBytes2[ConstantTable.GetInt32(54308)] != 0 ? ConstantTable.GetInt32(54316) : ConstantTable.GetInt32(54312));
				FixCalibration = ConstantTable.GetInt32(54320) != 0;
			}
			// A zero address means the session has no such field, so the write is skipped. The
			// same rule holds for each address check below.
			if (session.ResetCounterAddresses[ConstantTable.GetInt32(54324)] != 0u)
			{
				WriteUShort(session.ResetCounterAddresses[ConstantTable.GetInt32(54328)], (ushort)ConstantTable.GetInt32(54332), ConstantTable.GetInt32(54336) != 0);
			}
			if (session.ResetPointerAddresses[ConstantTable.GetInt32(54340)] != 0u)
			{
				WriteUShort(session.ResetPointerAddresses[ConstantTable.GetInt32(54344)], (ushort)ConstantTable.GetInt32(54348), ConstantTable.GetInt32(54352) != 0);
			}
			if (session.LogIntervalAddresses[ConstantTable.GetInt32(54356)] != 0u)
			{
				WriteUShort(session.LogIntervalAddresses[ConstantTable.GetInt32(54360)], ComputeLogInterval(productInfo, handle), ConstantTable.GetInt32(54364) != 0);
			}
			// With this flag set, a fixed limit is written. Otherwise NumReadingsConfig is cast to
			// ushort, so values above 65535 wrap.
			if (((System.Enum)productInfo.DeviceFlags).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(54368)))
			{
				if (session.ReadingLimitAddresses[ConstantTable.GetInt32(54372)] != 0u)
				{
					WriteUShort(session.ReadingLimitAddresses[ConstantTable.GetInt32(54376)], (ushort)ConstantTable.GetInt32(54380), ConstantTable.GetInt32(54384) != 0);
				}
			}
			else if (session.ReadingLimitAddresses[ConstantTable.GetInt32(54388)] != 0u)
			{
				WriteUShort(session.ReadingLimitAddresses[ConstantTable.GetInt32(54392)], (ushort)productInfo.NumReadingsConfig, ConstantTable.GetInt32(54396) != 0);
			}
			if (session.StartDelayAddresses[ConstantTable.GetInt32(54400)] != 0u)
			{
				WriteUShort(session.StartDelayAddresses[ConstantTable.GetInt32(54404)], (ushort)(productInfo.StartDelay / (uint)ConstantTable.GetInt32(54408)), ConstantTable.GetInt32(54412) != 0);
			}
			if (((System.Enum)productInfo.DeviceFlags).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.DEVICE_FLAGS)ConstantTable.GetInt32(54416)) && session.StartTimeAddresses[ConstantTable.GetInt32(54420)] != 0u)
			{
				// The start time is the whole seconds since ProtocolTimings.BaseTimestamp plus a
				// fraction of LogInterval. If ByteUtilities flags the result as reserved, a fixed
				// amount is added before it is stored.
				uint startTime = (uint)TimeSpanCalculator.Invoke(System.DateTime.Now, ProtocolTimings.BaseTimestamp).TotalSeconds + productInfo.LogInterval / (uint)ConstantTable.GetInt32(54424);
				if (ByteUtilities.IsReservedValue(startTime))
				{
					startTime += (uint)ConstantTable.GetInt32(54428);
				}
				WriteUInt(session.StartTimeAddresses[ConstantTable.GetInt32(54432)], startTime, ConstantTable.GetInt32(54440) != 0);
			}
			// The offset is taken in minutes, scaled, and adjusted when daylight saving is in
			// effect. It is then divided and passed through ClampToByte to fit the one-byte field.
			timeZoneOffset = (int)System.TimeZoneInfo.Local.GetUtcOffset(System.DateTime.Now).TotalMinutes * ConstantTable.GetInt32(54444);
			if (System.TimeZoneInfo.Local.IsDaylightSavingTime(System.DateTime.Now))
			{
				timeZoneOffset += ConstantTable.GetInt32(54448);
			}
			SetByte(session.TimeZoneAddresses[ConstantTable.GetInt32(54452)], ByteUtilities.ClampToByte(timeZoneOffset / ConstantTable.GetInt32(54456)));
			// The duration limit is written only for users with AllowRestricted or SuperUser, and
			// only one byte of its converted form is kept.
			if (DeviceSettings2.Instance.AllowRestricted || DeviceSettings2.Instance.SuperUser)
			{
				if (session.DurationLimitAddresses[ConstantTable.GetInt32(54460)] != 0u)
				{
					SetByte(session.DurationLimitAddresses[ConstantTable.GetInt32(54464)], ByteUtilities.ToByteArray(productInfo.DurationLimit, ConstantTable.GetInt32(54468) != 0)[ConstantTable.GetInt32(54472)]);
				}
			}
			// The record, log-open callback and product info are handled before the counter and
			// check-byte edits below and before StartSession.
			WriteRecord(session, productInfo, handle);
			OnLogOpened(session, productInfo, handle);
			SendProductInfo(session, productInfo, ConstantTable.GetInt32(54476) != 0);
			if (FirmwareVersion != ConstantTable.GetInt32(54480) && session.ConfigCounterAddresses[ConstantTable.GetInt32(54484)] > (uint)ConstantTable.GetInt32(54488))
			{
				// Order matters: the reduced counter is stored with SetByte before
				// BuildReadCommand is called. The two check bytes then go to consecutive
				// positions, the base address and an offset from it.
				byte configCounter = RawData[System.Convert.ToInt32(session.ConfigCounterAddresses[ConstantTable.GetInt32(54492)])];
				if (configCounter > ConstantTable.GetInt32(54496))
				{
					configCounter = (byte)(configCounter - ConstantTable.GetInt32(54500));
					SetByte(session.ConfigCounterAddresses[ConstantTable.GetInt32(54504)], configCounter);
					byte[] readChecksum = ByteUtilities.ComputeCheckBytes(BuildReadCommand(session, ConstantTable.GetInt32(54508) != 0).ToArray());
					SetByte(session.ReadChecksumAddresses[ConstantTable.GetInt32(54512)], readChecksum[ConstantTable.GetInt32(54516)]);
					SetByte(session.ReadChecksumAddresses[ConstantTable.GetInt32(54520)] + (uint)ConstantTable.GetInt32(54524), readChecksum[ConstantTable.GetInt32(54528)]);
				}
			}
			else if (FirmwareVersion == ConstantTable.GetInt32(54532) && ((int)session.ConfigFlagAddresses[ConstantTable.GetInt32(54536)] & ConstantTable.GetInt32(54540)) != 0)
			{
				byte configFlags = RawData[System.Convert.ToInt32(session.ConfigFlagAddresses[ConstantTable.GetInt32(54544)])];
				if (configFlags > ConstantTable.GetInt32(54548))
				{
					configFlags = (byte)(configFlags & ConstantTable.GetInt32(54552));
					SetByte(session.ConfigFlagAddresses[ConstantTable.GetInt32(54556)], configFlags);
					byte[] writeChecksum = ByteUtilities.ComputeCheckBytes(BuildWriteCommand(session, ConstantTable.GetInt32(54560) != 0).ToArray());
					SetByte(session.WriteChecksumAddresses[ConstantTable.GetInt32(54564)], writeChecksum[ConstantTable.GetInt32(54568)]);
					SetByte(session.WriteChecksumAddresses[ConstantTable.GetInt32(54572)] + (uint)ConstantTable.GetInt32(54576), writeChecksum[ConstantTable.GetInt32(54580)]);
				}
			}
			ErrorCode = StartSession(session, productInfo, handle);
			if ((int)ErrorCode != 0)
			{
				return ErrorCode;
			}
			CheckSource(session);
			// The CRC field is written after all edits above, from the value ReadUInt16 returns at
			// this point.
			WriteUShort(session.CrcAddresses[ConstantTable.GetInt32(54584)], ReadUInt16(session, ConstantTable.GetInt32(54588) != 0), ConstantTable.GetInt32(54592) != 0);
			ErrorCode = CheckConnection(session, handle);
			// Only this one code from CheckConnection aborts; any other result lets the method
			// continue.
			if ((int)ErrorCode == ConstantTable.GetInt32(54596))
			{
				return ErrorCode;
			}
			handle.Channel.GetInterfaceInfo(handle.interfaceInfo, (ushort)ConstantTable.GetInt32(54600));
			if (((System.Enum)handle.interfaceInfo.StatusFlags).HasFlag((System.Enum)(DraveFen.SDK.DraveFenIO.INTERFACE_STATUS)ConstantTable.GetInt32(54604)))
			{
				return (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(54608);
			}
			// In compare-only mode nothing is sent, and a length difference between RawData and
			// AccumulatedData is recorded as an error. That code is then returned without
			// calling BuildRegisterPacket.
			if (!compareOnly)
			{
				ErrorCode = WriteDelta(handle.Channel, session, ConstantTable.GetInt32(54612) != 0);
				if ((int)ErrorCode != 0)
				{
					handle.ErrorDetails = StringTable.GetString(3832);
					return ErrorCode;
				}
			}
			else if (RawData.Count != AccumulatedData.Count)
			{
				ErrorCode = (DraveFen.SDK.DraveFenIO.ERROR_CODES)ConstantTable.GetInt32(54616);
				return ErrorCode;
			}
			// The result of BuildRegisterPacket is returned as is, and CalibrationApplied is set
			// whether or not that result is zero.
			ErrorCode = BuildRegisterPacket(session, productInfo, handle, compareOnly);
			CalibrationApplied = ConstantTable.GetInt32(54620) != 0;
			return ErrorCode;
		}
	}
}
