using System;
using System.Linq;
using System.Text;

using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
	public partial class DraveFenHandle : BaseObject, IDisposable
	{
		#region INTERNAL
		/// <summary>
		/// Attempts to read the device properties from the currently selected device.
		/// </summary>
		/// <param name="productInfo">The destination location of the device properties</param>
		/// <param name="sensorScale">The required sensor scale</param>
		/// <param name="restrictForSpecificFirmwareVersion">Passed on to the product read.</param>
		/// <returns>
		/// The error code of the operation.
		/// </returns>
		internal ERROR_CODES ConfigureProduct(ref ProductInfo productInfo, SENSOR_SCALE sensorScale, bool restrictForSpecificFirmwareVersion = false)
		{
			ErrorCode = CheckAccess(ConstantTable.GetInt32(42812) != 0);
			if (ErrorCode != 0)
			{
				return ErrorCode;
			}
			try
			{
				ErrorCode = ReadProduct(ref productInfo, ConstantTable.GetInt32(42816) != 0,
					ConstantTable.GetInt32(42820) != 0,
					sensorScale,
					restrictForSpecificFirmwareVersion,
					ConstantTable.GetInt32(42824) != 0);
				return ErrorCode;
			}
			catch (Exception ex)
			{
				ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(6853),
					ByteUtilities.GetDefaultString(), ex.ToString()));

				ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(42828);
				return ErrorCode;
			}
		}

		/// <summary>
		/// Reads the interface information block from the port driver.
		/// </summary>
		/// <param name="interfaceInformationBlock">The destination for the interface info block data.</param>
		/// <returns>
		/// The result of the operation.
		/// </returns>
		internal ERROR_CODES ReadInterfaceInfo(ref InterfaceInfo interfaceInformationBlock)
		{
			int ftStatus;
			ftStatus = Channel.GetInterfaceInfo(this.interfaceInfo, (ushort)ConstantTable.GetInt32(42832));
			
			if (!this.interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)ConstantTable.GetInt32(42836)))
				CacheValid = ConstantTable.GetInt32(42840) != 0;

			if (ftStatus == 0)
			{
				interfaceInformationBlock = ByteUtilities.DeepCopy<InterfaceInfo>(this.interfaceInfo);
				return (ERROR_CODES)ConstantTable.GetInt32(42844);
			}
			else
			{
				UpdateCommError();
				ErrorCode = MapCommError(Channel.LastCommError);
				return ErrorCode;
			}
		}

		/// <summary>
		///  Works out the read length of the log from the cached status block.
		/// </summary>
		/// <param name="startAddress">The read length, adjusted in place</param>
		/// <returns>
		///  The error code of the operation.
		/// </returns>
		private ERROR_CODES ComputeReadLength(ref uint startAddress)
		{
			// Decodes the cached status bytes; every length decision below reads from this one
			// snapshot, so a stale cache gives a stale length.
			DeviceStatusRecord streamData = new DeviceStatusRecord(this.CachedBytes.ToArray());

			//If we can't validate the checksum, the data is corrupt.
			bool HasValidChecksum = ConstantTable.GetInt32(42848) != 0;

			// The constructor reports whether the checksum held through HasValidChecksum, and the
			// table built here is also kept in Session for later log reads.
			Session = new TableInitializer(streamData.Firmware, streamData.MajorRev, ref HasValidChecksum, (byte)ConstantTable.GetInt32(42852),
				(byte)ConstantTable.GetInt32(42856));

			if (!HasValidChecksum)
			{
				return (ERROR_CODES)ConstantTable.GetInt32(42860);
			}

			// Later flag and buffer checks override earlier ones, so the last matching rule
			// decides startAddress; reordering these blocks changes the result.
			ModuleFlags Status = (ModuleFlags)streamData.LStatus;
			// A zero buffer pointer leaves the caller's startAddress unchanged.
			if (streamData.LogBufPtr != 0)
			{
				startAddress = streamData.LogBufPtr;
			}

			if (Status.HasFlag((ModuleFlags)ConstantTable.GetInt32(42864)))
			{
				startAddress = streamData.LogBufSize;
			}

			if (Status.HasFlag((ModuleFlags)ConstantTable.GetInt32(42868)))
			{
				startAddress = streamData.LogBufSize;
			}

			// This branch applies only when the buffer pointer sits below the log start position.
			if (streamData.LogBufPtr < streamData.LogStartPos)
			{
				if (Status.HasFlag((ModuleFlags)ConstantTable.GetInt32(42872)))
				{
					startAddress = streamData.LogBufSize;
				}
			}

			if (startAddress > (uint)ConstantTable.GetInt32(42876))
			{
				if ((streamData.Firmware < ConstantTable.GetInt32(42880)) ||
					(streamData.Firmware > ConstantTable.GetInt32(42884)))
				{
					// Convert.ToInt32 throws OverflowException when LogBufSize exceeds
					// int.MaxValue, which surfaces as an exception to the caller.
					int LogBufSizeInt = Convert.ToInt32(streamData.LogBufSize);

					// SensorSize is the divisor for every threshold below, so a zero entry here
					// throws DivideByZeroException.
					int SensorSize = Convert.ToInt32(Session.SensorInfo[ConstantTable.GetInt32(42888)]);


					// Each threshold is divided by SensorSize, so the first tier whose scaled
					// limit covers LogBufSize wins and larger buffers fall through to the last
					// value.
					int EndPointMaterialRatioPage;
					if (LogBufSizeInt <= (ConstantTable.GetInt32(42892) / SensorSize))
					{
						EndPointMaterialRatioPage = ConstantTable.GetInt32(42896);
					}
					else if (LogBufSizeInt <= (ConstantTable.GetInt32(42900) / SensorSize))
					{
						EndPointMaterialRatioPage = ConstantTable.GetInt32(42904);
					}
					else if (LogBufSizeInt <= (ConstantTable.GetInt32(42908) / SensorSize))
					{
						EndPointMaterialRatioPage = ConstantTable.GetInt32(42912);
					}
					else if (LogBufSizeInt <= (ConstantTable.GetInt32(42916) / SensorSize))
					{
						EndPointMaterialRatioPage = ConstantTable.GetInt32(42920);
					}
					else
					{
						EndPointMaterialRatioPage = ConstantTable.GetInt32(42924);
					}
					

					// Convert.ToUInt32 throws OverflowException if the sensor offset exceeds the
					// chosen page value, since the difference is then negative.
					uint StartAddressCorrected = Convert.ToUInt32((EndPointMaterialRatioPage - (long)Session.SensorInfo[ConstantTable.GetInt32(42928)]) / SensorSize);


					if (streamData.LogBufSize < StartAddressCorrected)
					{
						// Subtraction is unsigned and unchecked, so a LogBufSize smaller than the
						// subtracted constant wraps to a very large value.
						startAddress = streamData.LogBufSize - (uint)ConstantTable.GetInt32(42932);
					}


					if (startAddress > (uint)ConstantTable.GetInt32(42936))
					{
						if (streamData.Firmware == ConstantTable.GetInt32(42940))
						{
							// Removes a per-block share of the length plus a fixed amount; for
							// example, with a divisor of 64 and an addend of 1, a length of 640
							// becomes 640 - (10 + 1) = 629.
							startAddress = (startAddress - (startAddress / (uint)ConstantTable.GetInt32(42944) + (uint)ConstantTable.GetInt32(42948)));
						}

						else if
						((streamData.Firmware < ConstantTable.GetInt32(42952)) ||
						(streamData.Firmware > ConstantTable.GetInt32(42956)))
						{
							startAddress = (startAddress - (startAddress / (uint)ConstantTable.GetInt32(42960) + (uint)ConstantTable.GetInt32(42964)));
						}
					}
				}
			}
			return (ERROR_CODES)ConstantTable.GetInt32(42968);
		}
		#endregion

		/// <summary>
		/// Reads the product information of the device and passes it to the device's log reader.
		/// </summary>
		/// <param name="productInfo">The destination location of the device properties</param>
		internal ERROR_CODES UpdateDevice(ref ProductInfo productInfo)
		{
			try
			{
				if (device.DeviceModel == 0)
				{
					// A failed product read stops the update except for the one error code
					// tolerated below.
					ErrorCode = ReadProductInfo();
					if (ErrorCode != 0)
					{
						if ((int)ErrorCode != ConstantTable.GetInt32(42972))
						{
							return ErrorCode;
						}
					}
				}

				// device is dereferenced before this check, so a null device has already thrown
				// and been logged by the handler below.
				if (device != null)
				{
					if (device.DeviceModel != 0)
					{
						ErrorCode = device.ReadLogData(Session, ref productInfo, this);
					}
				}
			}
			catch (Exception ex)
			{
				ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(6878),
					ByteUtilities.GetDefaultString(), ex.ToString()));

				ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(42976);
				return ErrorCode;
			}
			// Returns the last assigned ErrorCode, which can be left over from an earlier
			// operation when no read ran here.
			return ErrorCode;
		}
	}
}
