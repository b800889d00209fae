using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using DraveFen.SDK.DraveFenIO;

namespace Calibration;

internal abstract partial class BranchInstruction : AbstractDeviceSession
{
	protected void WriteCredentials(TableInitializer table, ProductInfo productInfo, DraveFenHandle handle, bool skipPassword)
	{
		if (!skipPassword)
		{
			List<byte> list;
			// The password is encoded with the product's code page only within these firmware
			// ranges. All other versions get UTF-8, so the same text can give different bytes and
			// lengths on different loggers.
			if (FirmwareVersion < ConstantTable.GetValue(63508) || (FirmwareVersion > ConstantTable.GetValue(63512) && FirmwareVersion < ConstantTable.GetValue(63516)))
			{
				list = new List<byte>(Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetBytes(productInfo.Password));
			}
			else
			{
				list = new List<byte>(Encoding.UTF8.GetBytes(productInfo.Password));
			}
			// A terminator byte is appended only when there is room below MaxPassword. A password
			// that fills the field is written without one.
			if (list.Count < handle.Product.MaxPassword)
			{
				list.Add((byte)ConstantTable.GetValue(63520));
			}
			WriteBytes(table.PasswordAddresses[ConstantTable.GetValue(63524)], list.ToArray());
		}
		List<byte> list2;
		if (UsesLegacyEncoding() || FirmwareVersion < ConstantTable.GetValue(63528) || (FirmwareVersion > ConstantTable.GetValue(63532) && FirmwareVersion < ConstantTable.GetValue(63536)))
		{
			list2 = new List<byte>(Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetBytes(productInfo.UserInfo));
		}
		else
		{
			list2 = new List<byte>(Encoding.UTF8.GetBytes(productInfo.UserInfo));
		}
		// Descriptions longer than MaxUserInfo are cut to that many bytes before the terminator is
		// added. The written block is therefore at most MaxUserInfo + 1 bytes. Cutting at a byte
		// count can split a multi-byte UTF-8 character.
		if (list2.Count > handle.Product.MaxUserInfo)
		{
			list2.RemoveRange((int)handle.Product.MaxUserInfo, list2.Count - handle.Product.MaxUserInfo);
			list2.Add((byte)ConstantTable.GetValue(63540));
		}
		else
		{
			list2.Add((byte)ConstantTable.GetValue(63544));
		}
		WriteBytes(table.UserInfoAddresses[ConstantTable.GetValue(63548)], list2.ToArray());
		// The second description is written only for multi-sensor devices whose table gives it a
		// nonzero address.
		if (MultiSensor && table.UserInfo2Addresses[ConstantTable.GetValue(63552)] != 0u)
		{
			List<byte> list3;
			if (UsesLegacyEncoding())
			{
				list3 = new List<byte>(Encoding.GetEncoding(Convert.ToInt32(productInfo.CodePage)).GetBytes(productInfo.UserInfo2));
			}
			else
			{
				list3 = new List<byte>(Encoding.UTF8.GetBytes(productInfo.UserInfo2));
			}
			if (list3.Count > handle.Product.MaxUserInfo)
			{
				list3.RemoveRange((int)handle.Product.MaxUserInfo, list3.Count - handle.Product.MaxUserInfo);
				list3.Add((byte)ConstantTable.GetValue(63556));
			}
			else
			{
				list3.Add((byte)ConstantTable.GetValue(63560));
			}
			WriteBytes(table.UserInfo2Addresses[ConstantTable.GetValue(63564)], list3.ToArray());
		}
		// The code page is stored as an index from ByteUtilities.LookupIndex, not as the code page
		// number itself.
		byte b = ByteUtilities.LookupIndex(Convert.ToInt32(productInfo.CodePage));
		SetByte(table.CodePageAddresses[ConstantTable.GetValue(63568)], b);
	}

	internal virtual ERROR_CODES ReadErrorCode(PortDriver port, TableInitializer table)
	{
		return port.ReadChipInfo();
	}

	/// <summary>
	/// Stops a logger that is still recording before it is reconfigured. Returns at once when
	/// StoppedLogging is already set, so a second call sends no stop command and gives only the
	/// final status.
	/// </summary>
	internal virtual ERROR_CODES Authenticate(PortDriver port, TableInitializer table, bool force = false)
	{
		if (!StoppedLogging)
		{
			if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetValue(63572)))
			{
				if (LTStatus.HasFlag((ModuleFlags)ConstantTable.GetValue(63576)) || LTStatus.HasFlag((ModuleFlags)ConstantTable.GetValue(63580)))
				{
					bool flag = (byte)ConstantTable.GetValue(63584) != 0;
					short num = (short)ConstantTable.GetValue(63588);
					// Polls until a valid reading has been processed or the retry counter reaches
					// its limit. Only invalid reads advance the counter, so a device that keeps
					// returning valid data keeps the loop running.
					while (!flag && num < ConstantTable.GetValue(63672))
					{
						byte[] array = port.ReadBytes((byte)ConstantTable.GetValue(63592), (ushort)ConstantTable.GetValue(63596));
						if ((int)ArrayHelper.GetLength(array) > ConstantTable.GetValue(63600))
						{
							flag = (byte)ConstantTable.GetValue(63604) != 0;
							// Compares two counters read from the device to see whether readings
							// are still pending. When they are, the buffered data is handled
							// before the stop command goes out.
							if (ByteUtilities.BytesToUInt32(ArrayHelper2.Slice<byte>(array, ConstantTable.GetValue(63608), ConstantTable.GetValue(63612))) > (uint)((int)ByteUtilities.BytesToUInt32(ArrayHelper2.Slice<byte>(array, ConstantTable.GetValue(63616), ConstantTable.GetValue(63620))) - ConstantTable.GetValue(63624)))
							{
								bool flag2 = EncodeBranch(port, table, ConstantTable.GetValue(63628) != 0);
								long num2 = (uint)((int)ByteUtilities.BytesToUInt32(ByteTable.GetRange(ConstantTable.GetValue(63632), ConstantTable.GetValue(63636)).ToArray()) - ((int)ByteUtilities.BytesToUInt32(ByteTable.GetRange(ConstantTable.GetValue(63640), ConstantTable.GetValue(63644)).ToArray()) & ConstantTable.GetValue(63648)));
								if (num2 == 0L || num2 == ConstantTable.GetValue(63652))
								{
									// Waits in proportion to the computed count so the device can
									// finish its pending work before polling again.
									Thread.Sleep(Convert.ToInt32((num2 + ConstantTable.GetValue(63656)) * ConstantTable.GetValue(63660)));
								}
							}
						}
						else
						{
							num = (short)(num + ConstantTable.GetValue(63664));
							Thread.Sleep(ConstantTable.GetValue(63668));
						}
					}
				}
				if (FirmwareVersion > ConstantTable.GetValue(63676) || RevisionMajor > ConstantTable.GetValue(63680))
				{
					byte b = Convert.ToByte((ModuleFlags)ConstantTable.GetValue(63684));
					bool flag3 = port.VerifyResponse(table.StatusAddresses[ConstantTable.GetValue(63688)], b, ConstantTable.GetValue(63692) != 0);
					if (!flag3)
					{
						ErrorDetails = StringTable.GetString(3539);
						// On these two firmware values the status check gets one delayed retry
						// before the stop counts as failed. All other versions fail on the first
						// mismatch.
						if (FirmwareVersion == ConstantTable.GetValue(63696) || FirmwareVersion == ConstantTable.GetValue(63700))
						{
							Thread.Sleep(ConstantTable.GetValue(63704));
							flag3 = port.VerifyResponse(table.StatusAddresses[ConstantTable.GetValue(63708)], b, ConstantTable.GetValue(63712) != 0);
						}
						if (!flag3)
						{
							return (ERROR_CODES)ConstantTable.GetValue(63716);
						}
					}
					StoppedLogging = ConstantTable.GetValue(63720) != 0;
				}
				else
				{
					// Older devices are stopped by writing back the cached status byte with the
					// logging flag cleared. The other status bits keep their cached values.
					byte b2 = Convert.ToByte(CalibrationBytes[ConstantTable.GetValue(63724)] & ~Convert.ToByte((ModuleFlags)ConstantTable.GetValue(63728)));
					ErrorCode = ReadSingle(port, b2, table.StatusAddresses[ConstantTable.GetValue(63732)]);
					if ((int)ErrorCode != 0)
					{
						ErrorDetails = StringTable.GetString(3539);
						return ErrorCode;
					}
					StoppedLogging = ConstantTable.GetValue(63736) != 0;
				}
			}
		}
		if (StoppedLogging)
		{
			return (ERROR_CODES)ConstantTable.GetValue(63740);
		}
		return (ERROR_CODES)ConstantTable.GetValue(63744);
	}

	public virtual bool SupportsExtendedStatus()
	{
		return ConstantTable.GetValue(63748) != 0;
	}

	public virtual bool SupportsSecureLogging()
	{
		return ConstantTable.GetValue(63752) != 0;
	}

	protected virtual bool UsesLegacyEncoding()
	{
		return ConstantTable.GetValue(63756) != 0;
	}

	protected virtual bool SupportsExtendedTiming()
	{
		return ConstantTable.GetValue(63760) != 0;
	}
}
