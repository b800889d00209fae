/*
 * Connects to a device by reading a status block from the channel, or reusing the cached copy, and
 * building a DeviceStatusRecord and a TableInitializer session from its firmware and revision. A
 * product identifier and extra fields are then read from an address that depends on the firmware
 * family. CreateRequest builds the device object, which receives the status fields, and the
 * session may be rebuilt from the values just read. CachedBytes, isInitialized, Session, device
 * and ErrorCode are shared across calls, so a later call can reuse what an earlier one stored.
 * ReadProductInfo opens a device through Open and fills a new ProductInfo from it.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Management;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
	public partial class DraveFenHandle : BaseObject, IDisposable
	{
		/// <summary>
		/// Failures on the early paths set ErrorCode and return it. forceUpdate picks the shorter
		/// CreateRequest overload and skips rebuilding the session. isDetected decides whether
		/// status bits are checked before the final code is returned.
		/// </summary>
		internal ERROR_CODES ConnectDevice(ref ProductInfo prodInfo, bool forceUpdate = false, bool isDetected = false)
		{
			byte[] m;
			bool mapValid = true;
			ushort prod_id;
			byte reserved_1, reserved_2;
			bool bOKdBit;
			List<byte> buf;

			// The channel is read only when the handle is not yet initialized or the cache is
			// shorter than the table length. Otherwise the cached bytes are reused and no read is
			// made.
			if (!(this.isInitialized) || this.CachedBytes.Count < ConstantTable.GetInt32(42980))
			{
				m = Channel.ReadBytes((byte)ConstantTable.GetInt32(42984), (ushort)ConstantTable.GetInt32(42988));
				// A failed or null read is retried once after a pause. If the retry also fails,
				// the comm error is recorded, mapped and returned.
				if (Channel.LastCommError != ReadingKind.USBIO_ERR_SUCCESS || m == null)
				{
					System.Threading.Thread.Sleep(ConstantTable.GetInt32(42992));
					m = Channel.ReadBytes((byte)ConstantTable.GetInt32(42996), (ushort)ConstantTable.GetInt32(43000));
					if (Channel.LastCommError != ReadingKind.USBIO_ERR_SUCCESS || m == null)
					{
						UpdateCommError();
						this.ErrorCode = MapCommError(Channel.LastCommError);
						return this.ErrorCode;
					}
				}
				// A reply shorter than the required length is rejected through the same comm-error
				// path, whatever LastCommError holds.
				if (ArrayHelper.GetLength(m) < ConstantTable.GetInt32(43004))
				{
					UpdateCommError();
					this.ErrorCode = MapCommError(Channel.LastCommError);
					return this.ErrorCode;
				}

				// For any chip but one ID the reply is cut to a sub-range. For that ID it is kept
				// whole but must reach a minimum length; otherwise a fixed error code is returned,
				// with ErrorDetails set from a ReadingKind value.
				if ((int)Channel.ChipID != ConstantTable.GetInt32(43008))
					m = ArrayHelper2.Slice<byte>(m, ConstantTable.GetInt32(43012), ConstantTable.GetInt32(43016));
				else if (ArrayHelper.GetLength(m) < ConstantTable.GetInt32(43020))
				{
					this.ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(43024);
					ReadingKind reason = (ReadingKind)ConstantTable.GetInt32(43028);
					this.ErrorDetails = reason.ToString();
					return this.ErrorCode;
				}

				// The cache is replaced only after the reply passes the checks above, so a failed
				// read leaves the previous cache in place.
				CachedBytes.Clear();
				CachedBytes.AddRange(m);
			}
			else
				m = CachedBytes.ToArray();

			mapValid = ConstantTable.GetInt32(43032) != 0;

			DeviceStatusRecord ls = new DeviceStatusRecord(m);

			// TableInitializer reports through the ref flag whether a map exists for this firmware
			// and revision. A false result aborts the connect.
			Session = new TableInitializer(ls.Firmware, ls.MajorRev, ref mapValid, (byte)ConstantTable.GetInt32(43036), (byte)ConstantTable.GetInt32(43040));
			if (!mapValid)
			{
				this.ErrorCode = (ERROR_CODES)ConstantTable.GetInt32(43044);
				return this.ErrorCode;
			}

			isCached = ConstantTable.GetInt32(43048) != 0;

			// The version is built as firmware, a separator, then major and minor revision, each
			// formatted with the same format string.
			prodInfo.Version = string.Concat(ls.Firmware.ToString(StringTable.GetString(2545)), StringTable.GetString(240),
				ls.MajorRev.ToString(StringTable.GetString(2545)), ls.MinorRev.ToString(StringTable.GetString(2545)));

			// These defaults hold unless a branch below overwrites them; prod_id starts from the
			// status record.
			prod_id = ls.ProductID;
			reserved_1 = (byte)ConstantTable.GetInt32(43052);
			reserved_2 = (byte)ConstantTable.GetInt32(43056);
			bOKdBit = ConstantTable.GetInt32(43060) != 0;
			buf = new List<byte>();

			try
			{
				if (Channel.FirmwareVersion == ConstantTable.GetInt32(43064))
				{

					// On OS major versions below the table value, the channel is polled after a
					// pause. A successful probe sets the counter to its exit value; each failure
					// decrements it and waits, so polling ends after success or once the attempts
					// run out.
					if (System.Environment.OSVersion.Version.Major < ConstantTable.GetInt32(43068))
					{
						int attempts = ConstantTable.GetInt32(43072);
						System.Threading.Thread.Sleep(ConstantTable.GetInt32(43076));
						while (attempts > ConstantTable.GetInt32(43100))
						{
							byte[] probe = Channel.ReadBytes((byte)ConstantTable.GetInt32(43080), (ushort)ConstantTable.GetInt32(43084));
							if (Channel.LastCommError == ReadingKind.USBIO_ERR_SUCCESS)
								attempts = ConstantTable.GetInt32(43088);
							else
							{
								attempts -= ConstantTable.GetInt32(43092);
								System.Threading.Thread.Sleep(ConstantTable.GetInt32(43096));
							}
						}
					}

					if (ls.Firmware != ConstantTable.GetInt32(43104))
					{
						buf = Channel.ReadData(Session.ExtendedAddresses[ConstantTable.GetInt32(43108)], (uint)ConstantTable.GetInt32(43112),
							(StepCode)ConstantTable.GetInt32(43116), (byte)ConstantTable.GetInt32(43120), (ushort)ConstantTable.GetInt32(43124));
						if (ByteUtilities.ResolveErrorCode(this) != ERROR_CODES.SUCCESS)
							return this.ErrorCode;
						// The product ID combines two buffer bytes, one shifted above the other,
						// then masked to the valid width.
						prod_id = Convert.ToUInt16(((buf[ConstantTable.GetInt32(43128)] << ConstantTable.GetInt32(43132)) + buf[ConstantTable.GetInt32(43136)]) & ConstantTable.GetInt32(43140));
					}
				}
				else
				{
					// Firmware inside this open range reads from the legacy address table, and the
					// product ID is a single byte of the reply.
					if (ls.Firmware > ConstantTable.GetInt32(43144) && ls.Firmware < ConstantTable.GetInt32(43148))
					{
						buf = Channel.ReadData(Session.LegacyAddresses[ConstantTable.GetInt32(43152)], (uint)ConstantTable.GetInt32(43156),
							(StepCode)ConstantTable.GetInt32(43160), (byte)ConstantTable.GetInt32(43164), (ushort)ConstantTable.GetInt32(43168));
						if (ByteUtilities.ResolveErrorCode(this) != ERROR_CODES.SUCCESS)
							return this.ErrorCode;

						prod_id = buf[ConstantTable.GetInt32(43172)];
					}
					else if (ByteUtilities.IsExtendedFirmware(ls.Firmware))
					{
						uint productAddr = Session.WideAddresses[ConstantTable.GetInt32(43176)];
						buf = Channel.ReadData(productAddr, (uint)ConstantTable.GetInt32(43180), (StepCode)ConstantTable.GetInt32(43184),
							(byte)ConstantTable.GetInt32(43188), (ushort)ConstantTable.GetInt32(43192));
						if (ByteUtilities.ResolveErrorCode(this) != ERROR_CODES.SUCCESS)
							return this.ErrorCode;

						// This branch checks the read result before indexing the buffer; a
						// short buffer raises an exception, which the catch below logs and reports.
						prod_id = Convert.ToUInt16(((buf[ConstantTable.GetInt32(43196)] << ConstantTable.GetInt32(43200)) + buf[ConstantTable.GetInt32(43204)]) & ConstantTable.GetInt32(43208));
					}
					else
					{
						// On a first connect the product area is read, falling back to the
						// alternate table when the product address is zero. Later connects copy
						// FallbackData instead of reading. The error check after this runs in both
						// cases.
						if (!isInitialized)
						{
							uint productAddr = Session.ProductAddresses[ConstantTable.GetInt32(43212)];
							if (productAddr == 0) productAddr = Session.AlternateAddresses[ConstantTable.GetInt32(43216)];

							buf = Channel.ReadData(productAddr, (uint)ConstantTable.GetInt32(43220)
								, (StepCode)ConstantTable.GetInt32(43224), (byte)ConstantTable.GetInt32(43228), (ushort)ConstantTable.GetInt32(43232));
						}
						else
						{
							buf.Clear();
							buf.AddRange(FallbackData);
						}

						if (ByteUtilities.ResolveErrorCode(this) != ERROR_CODES.SUCCESS)
							return this.ErrorCode;

						// prod_id is replaced only when the product address entry is nonzero,
						// using one byte from the split of a buffer byte.
						if (Session.ProductAddresses[ConstantTable.GetInt32(43236)] != 0)
						{
							byte[] prodid = ByteUtilities.SplitIntoBytes(buf[ConstantTable.GetInt32(43240)]);
							prod_id = prodid[ConstantTable.GetInt32(43244)];
						}

						// reserved_1 comes from a firmware-specific offset. For two firmware
						// values, reserved_2 is also read, and bOKdBit is set when a masked byte
						// exceeds the threshold.
						reserved_1 = (ls.Firmware == ConstantTable.GetInt32(43248) ? buf[ConstantTable.GetInt32(43256)] : buf[ConstantTable.GetInt32(43252)]);

						if (ls.Firmware == ConstantTable.GetInt32(43260))
						{
							reserved_2 = buf[ConstantTable.GetInt32(43264)];
							bOKdBit = (buf[ConstantTable.GetInt32(43268)] & ConstantTable.GetInt32(43272)) > ConstantTable.GetInt32(43276);
						}
						else if (ls.Firmware == ConstantTable.GetInt32(43280))
						{
							reserved_2 = buf[ConstantTable.GetInt32(43284)];
							bOKdBit = (buf[ConstantTable.GetInt32(43288)] & ConstantTable.GetInt32(43292)) > ConstantTable.GetInt32(43296);
						}
					}
				}
			}
			catch (Exception Exceptions)
			{
				// Any exception, such as indexing past a short buffer, is logged and reported as
				// COMM_PROTOCOL_ERROR. isInitialized is not updated, so the next call reads again.
				ByteUtilities.AppendSessionLog(string.Concat(ByteUtilities.GetDefaultString(), StringTable.GetString(6915), Exceptions.ToString(), ByteUtilities.GetDefaultString()));
				this.ErrorCode = (ERROR_CODES)BASE_OBJECT_ERROR_CODES.COMM_PROTOCOL_ERROR;
				return this.ErrorCode;
			}

			// isInitialized is set only after the product read has succeeded.
			isInitialized = ConstantTable.GetInt32(43300) != 0;

			if (!forceUpdate)
				device = CreateRequest(ls.Firmware, ls.MajorRev, prod_id, reserved_2, ls.LogBufSize, reserved_1, bOKdBit);
			else
				device = CreateRequest(ls.Firmware, ls.MajorRev, ls.LogBufSize);

			// A null device returns a table code without updating ErrorCode.
			if (device == null)
			{
				return (ERROR_CODES)ConstantTable.GetInt32(43304);
			}
			device.FirmwareVersion = ls.Firmware;
			device.RevisionMajor = ls.MajorRev;
			device.RevisionMinor = ls.MinorRev;
			device.ProductID = prod_id;
			// For one firmware value the revision is normalized before ResetLimits runs.
			if (device.FirmwareVersion == ConstantTable.GetInt32(43308))
			{
				ByteUtilities.NormalizeDeviceRevision(ref device);
			}
			device.ResetLimits();

			device.LogBufferSize = ls.LogBufSize;
			// The raw status bytes that were read or cached are stored on the device as
			// CalibrationBytes.
			device.CalibrationBytes = m;

			device.LTStatus = (ModuleFlags)ls.LStatus;
			device.AlertStatus = (ControlFlags)ls.AStatus;
			device.UStatus = (PermissionFlags)ls.UStatus;
			// The session is rebuilt with reserved_1 when the firmware matches and reserved_1 is
			// below the limit.
			if (!forceUpdate)
			{
				if (ls.Firmware == ConstantTable.GetInt32(43312) && reserved_1 < ConstantTable.GetInt32(43316))
				{
					Session = new TableInitializer(ls.Firmware, ls.MajorRev, ref mapValid, reserved_1, (byte)ConstantTable.GetInt32(43320));
				}
			}
			// For one firmware value, two specific product IDs rebuild the session, passing the
			// product ID as its last argument.
			if (!forceUpdate)
			{
				if (ls.Firmware == ConstantTable.GetInt32(43324))
				{
					if (prod_id == ConstantTable.GetInt32(43328) || prod_id == ConstantTable.GetInt32(43332))
					{
						Session = new TableInitializer(ls.Firmware, ls.MajorRev, ref mapValid, reserved_1, (byte)prod_id);
					}
				}
			}

			// Without isDetected the method returns right after device setup, and none of the
			// status checks below run.
			if (!isDetected)
				return (ERROR_CODES)ConstantTable.GetInt32(43336);
			// One firmware value checks SStatus against four values. Firmware outside a range
			// checks four LTStatus flags, or a log pointer past its limit. All remaining firmware
			// checks SStatus against two values. Each match returns its own code; otherwise the
			// final code is returned.
			if (ls.Firmware == ConstantTable.GetInt32(43340))
			{
				if ((ls.SStatus == ConstantTable.GetInt32(43344) || ls.SStatus == ConstantTable.GetInt32(43348) || ls.SStatus == ConstantTable.GetInt32(43352) || ls.SStatus == ConstantTable.GetInt32(43356)))
				{
					return (ERROR_CODES)ConstantTable.GetInt32(43360);
				}
			}
			else if (ls.Firmware < ConstantTable.GetInt32(43364) || ls.Firmware > ConstantTable.GetInt32(43368))
			{
				if (((device.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(43372))) || (device.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(43376))) || (device.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(43380))) || (device.LTStatus.HasFlag((ModuleFlags)ConstantTable.GetInt32(43384))) || ls.LogBufPtr > (uint)ConstantTable.GetInt32(43388)))
				{
					return (ERROR_CODES)ConstantTable.GetInt32(43392);
				}
			}
			else if ((ls.SStatus == ConstantTable.GetInt32(43396) || ls.SStatus == ConstantTable.GetInt32(43400)))
			{
				return (ERROR_CODES)ConstantTable.GetInt32(43404);
			}

			return (ERROR_CODES)ConstantTable.GetInt32(43408);
		}

		/// <summary>
		/// prodInfo is replaced only when Open succeeds; on failure the caller's value is left as
		/// it was and the Open result is returned.
		/// </summary>
		internal ERROR_CODES ReadProductInfo(ref ProductInfo prodInfo, DEVICE_TYPE type)
		{
			ERROR_CODES res = (ERROR_CODES)ConstantTable.GetInt32(43412);
			res = Open(type, null, null, (byte)ConstantTable.GetInt32(43416), (byte)ConstantTable.GetInt32(43420));

			if (res == ERROR_CODES.SUCCESS)
			{
				prodInfo = new ProductInfo();
				device.RefreshProductInfo(ref prodInfo);
			}

			return res;
		}
	}
}
