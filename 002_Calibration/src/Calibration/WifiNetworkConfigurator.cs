/*
 * Converts Wi-Fi and server network settings between a device's raw configuration bytes and the
 * SDK's NetworkInfo object, for devices that ByteUtilities.IsBasicDevice accepts.
 * RefreshProductInfo decodes fields from RawData into a fresh NetworkInfo. LogProductInfo encodes
 * the same fields back through WriteBytes and SetByte, and finishes by writing the WPA record
 * count and a framed payload. Every offset, length, flag and enum value comes from ConstantTable
 * or from per-field entries of the TableInitializer, so the byte layout lives in those tables.
 * StartSession runs LogProductInfo as its write step, and ApplyProductInfo hands its work to
 * BuildDayStats.
 */
using System.Text;
using SDK = DraveFen.SDK;
namespace Calibration
{
	/// <summary>
	/// RawData, ErrorCode, DeviceID and the write helpers come from AlertConfigWriter; this class
	/// declares no fields of its own.
	/// </summary>
	internal class WifiNetworkConfigurator : AlertConfigWriter
	{
		public WifiNetworkConfigurator()
		{
		}

		/// <summary>
		/// The answer comes from the constant table alone, so it is the same for every device and
		/// session.
		/// </summary>
		protected override bool SupportsExtendedRead()
		{
			return ConstantTable.Get(34384) != 0;
		}

		/// <summary>
		/// Only basic devices, judged by productInfo.DeviceType, get their settings written; other
		/// devices are left untouched. ErrorCode is returned either way, so the caller sees
		/// whatever state the base class holds after the optional write.
		/// </summary>
		internal override SDK.DraveFenIO.ERROR_CODES StartSession(TableInitializer table, SDK.DraveFenIO.ProductInfo productInfo, SDK.DraveFenIO.DraveFenHandle handle)
		{
			if (ByteUtilities.IsBasicDevice(productInfo.DeviceType))
			{
				this.LogProductInfo(table, productInfo);
			}
			return this.ErrorCode;
		}

		internal override void RefreshProductInfo(TableInitializer table, ref SDK.DraveFenIO.ProductInfo productInfo)
		{
			// A new NetworkInfo replaces the old one before the device check, so a non-basic
			// device comes back with an empty object rather than values left over from an earlier
			// read.
			productInfo.NetworkInfo = new SDK.DraveFenIO.NetworkInfo();
			// This check uses the base class's DeviceID, not productInfo.DeviceType as
			// StartSession does.
			if (!ByteUtilities.IsBasicDevice(this.DeviceID))
			{
				return;
			}
			// The version is set from the constant table; it is not read from RawData.
			productInfo.NetworkInfo.WifiSettingsVersion = (SDK.DraveFenIO.WIFI_SETTINGS_VERSION)ConstantTable.Get(34388);
			// Each numeric field is cut out of RawData by SliceBuffer, using two entries of its
			// field descriptor. NetWorkConfig, MTU, the four alternate keys, rounds, power, port
			// and both report intervals are byte-reversed before conversion, but the address and
			// DNS fields are not. LogProductInfo reverses exactly the same set, so changing one
			// side without the other flips that field's byte order.
			productInfo.NetworkInfo.NetWorkConfig = (SDK.DraveFenIO.NETWORK_FLAGS)((int)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.NetworkConfigField[ConstantTable.Get(34392)], table.NetworkConfigField[ConstantTable.Get(34396)], RawData))));
			productInfo.NetworkInfo.IPAddress = ByteUtilities.BytesToUInt32(SliceBuffer(table.IPAddressField[ConstantTable.Get(34400)], table.IPAddressField[ConstantTable.Get(34404)], RawData));
			productInfo.NetworkInfo.NetMask = ByteUtilities.BytesToUInt32(SliceBuffer(table.NetMaskField[ConstantTable.Get(34408)], table.NetMaskField[ConstantTable.Get(34412)], RawData));
			productInfo.NetworkInfo.Gateway = ByteUtilities.BytesToUInt32(SliceBuffer(table.GatewayField[ConstantTable.Get(34416)], table.GatewayField[ConstantTable.Get(34420)], RawData));
			productInfo.NetworkInfo.PrimaryDNS = ByteUtilities.BytesToUInt32(SliceBuffer(table.PrimaryDnsField[ConstantTable.Get(34424)], table.PrimaryDnsField[ConstantTable.Get(34428)], RawData));
			productInfo.NetworkInfo.AlternateDNS = ByteUtilities.BytesToUInt32(SliceBuffer(table.AlternateDnsField[ConstantTable.Get(34432)], table.AlternateDnsField[ConstantTable.Get(34436)], RawData));
			// The 32-bit result is narrowed to 16 bits and keeps only the low half: a decoded
			// 0x000105DC becomes 0x05DC, which is 1500. The short casts below narrow the same way,
			// and a set high bit turns into a negative value.
			productInfo.NetworkInfo.MTU = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.MtuField[ConstantTable.Get(34440)], table.MtuField[ConstantTable.Get(34444)], RawData)));
			productInfo.NetworkInfo.AlternateKey1 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.AlternateKey1Field[ConstantTable.Get(34448)], table.AlternateKey1Field[ConstantTable.Get(34452)], RawData)));
			productInfo.NetworkInfo.AlternateKey2 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.AlternateKey2Field[ConstantTable.Get(34456)], table.AlternateKey2Field[ConstantTable.Get(34460)], RawData)));
			productInfo.NetworkInfo.AlternateKey3 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.AlternateKey3Field[ConstantTable.Get(34464)], table.AlternateKey3Field[ConstantTable.Get(34468)], RawData)));
			productInfo.NetworkInfo.AlternateKey4 = ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.AlternateKey4Field[ConstantTable.Get(34472)], table.AlternateKey4Field[ConstantTable.Get(34476)], RawData)));
			productInfo.NetworkInfo.DefaultRounds = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.DefaultRoundsField[ConstantTable.Get(34480)], table.DefaultRoundsField[ConstantTable.Get(34484)], RawData)));
			productInfo.NetworkInfo.WifiPower = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.WifiPowerField[ConstantTable.Get(34488)], table.WifiPowerField[ConstantTable.Get(34492)], RawData)));
			productInfo.NetworkInfo.LTServerPort = (ushort)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ServerPortField[ConstantTable.Get(34496)], table.ServerPortField[ConstantTable.Get(34500)], RawData)));
			productInfo.NetworkInfo.ReportInterval = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ReportIntervalField[ConstantTable.Get(34504)], table.ReportIntervalField[ConstantTable.Get(34508)], RawData)));
			productInfo.NetworkInfo.ReportIntervalBattery = (short)ByteUtilities.BytesToUInt32(ByteUtilities.ReverseBytes(SliceBuffer(table.ReportIntervalBatteryField[ConstantTable.Get(34512)], table.ReportIntervalBatteryField[ConstantTable.Get(34516)], RawData)));
			// The MAC address is kept as the raw slice, with no conversion.
			productInfo.NetworkInfo.MacAddress = SliceBuffer(table.MacAddressField[ConstantTable.Get(34520)], table.MacAddressField[ConstantTable.Get(34524)], RawData);
			// Text fields are cut at their first zero byte by TrimAtZeroByte. When that returns
			// null, the property keeps whatever the fresh NetworkInfo gave it.
			byte[] array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.ServerUrlField[ConstantTable.Get(34528)], table.ServerUrlField[ConstantTable.Get(34532)], RawData));
			if (array2 != null)
			{
				productInfo.NetworkInfo.LTServerURL = Encoding.ASCII.GetString(array2);
			}
			array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.ServerUserNameField[ConstantTable.Get(34536)], table.ServerUserNameField[ConstantTable.Get(34540)], RawData));
			if (array2 != null)
			{
				productInfo.NetworkInfo.ServerUserName = Encoding.ASCII.GetString(array2);
			}
			array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.ServerPasswordField[ConstantTable.Get(34544)], table.ServerPasswordField[ConstantTable.Get(34548)], RawData));
			if (array2 != null)
			{
				productInfo.NetworkInfo.ServerPassword = Encoding.ASCII.GetString(array2);
			}
			array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.ServerIdField[ConstantTable.Get(34552)], table.ServerIdField[ConstantTable.Get(34556)], RawData));
			if (array2 != null)
			{
				productInfo.NetworkInfo.ServerID = Encoding.ASCII.GetString(array2);
			}
			array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.UpdatePathField[ConstantTable.Get(34560)], table.UpdatePathField[ConstantTable.Get(34564)], RawData));
			if (array2 != null)
			{
				productInfo.NetworkInfo.UpdatePath = Encoding.ASCII.GetString(array2);
			}
			// The record count is a single byte of RawData. It is used only when it lies strictly
			// between two table bounds; outside them WPASettings is not created at all.
			int num = RawData[(int)table.WpaCountField[ConstantTable.Get(34568)]];
			if (num > ConstantTable.Get(34572) && num < ConstantTable.Get(34576))
			{
				productInfo.NetworkInfo.WPASettings = new System.Collections.Generic.List<SDK.DraveFenIO.WPASetting>(num);
				// Records lie back to back. Record i starts at the SSID base entry plus i times a
				// stride, where the stride is one SsidField entry plus one WpaPskField entry. With
				// base B and stride S, record 2 begins at B + 2S, and its PSK begins one further
				// SsidField entry later.
				for (uint num2 = (uint)ConstantTable.Get(34580); (long)(ulong)num2 < num; num2 += (uint)ConstantTable.Get(34624))
				{
					var wPASetting = new SDK.DraveFenIO.WPASetting();
					// Every record gets the same AuthMethod from the constant table; the method is
					// not read from the device.
					wPASetting.AuthMethod = (SDK.DraveFenIO.WIFI_AUTH_METHOD)ConstantTable.Get(34584);
					array2 = ByteUtilities.TrimAtZeroByte(SliceBuffer(table.SsidField[ConstantTable.Get(34588)] + (table.SsidField[ConstantTable.Get(34592)] + table.WpaPskField[ConstantTable.Get(34596)]) * num2, table.SsidField[ConstantTable.Get(34600)], RawData));
					// A record whose SSID slice yields null is dropped, so WPASettings can end up
					// shorter than the count byte.
					if (array2 != null)
					{
						wPASetting.SSID = Encoding.ASCII.GetString(array2);
						wPASetting.WpaPsk = SliceBuffer(table.SsidField[ConstantTable.Get(34604)] + (table.SsidField[ConstantTable.Get(34608)] + table.WpaPskField[ConstantTable.Get(34612)]) * num2 + table.SsidField[ConstantTable.Get(34616)], table.WpaPskField[ConstantTable.Get(34620)], RawData);
						productInfo.NetworkInfo.WPASettings.Add(wPASetting);
					}
				}
			}
		}

		/// <summary>
		/// The start method is fixed by the constant table and does not depend on the device.
		/// </summary>
		internal override SDK.DraveFenIO.START_METHOD GetStartMethod()
		{
			return (SDK.DraveFenIO.START_METHOD)ConstantTable.Get(34628);
		}

		internal override void ApplyProductInfo(TableInitializer table, SDK.DraveFenIO.ProductInfo productInfo)
		{
			// Network settings play no part here; all the work is done by BuildDayStats.
			this.BuildDayStats(table, productInfo);
		}

		internal override void LogProductInfo(TableInitializer table, SDK.DraveFenIO.ProductInfo productInfo)
		{
			// Both report intervals are written before the early return below, so they reach the
			// device even when the rest is skipped. The short is cast to uint first, so -1 is
			// encoded from 0xFFFFFFFF.
			this.WriteBytes(table.ReportIntervalField[ConstantTable.Get(34632)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes((uint)productInfo.NetworkInfo.ReportInterval, ConstantTable.Get(34636) != 0)));
			this.WriteBytes(table.ReportIntervalBatteryField[ConstantTable.Get(34640)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes((uint)productInfo.NetworkInfo.ReportIntervalBattery, ConstantTable.Get(34644) != 0)));
			// The rest is skipped when two things hold: the list holds more than a table-given
			// number of records, and the record at a table-given index has one particular auth
			// method. Everything after the report intervals is then left out, including the WPA
			// count and the framed payload.
			if (productInfo.NetworkInfo.WPASettings.Count > ConstantTable.Get(34648) && (int)productInfo.NetworkInfo.WPASettings[ConstantTable.Get(34652)].AuthMethod == ConstantTable.Get(34656))
			{
				return;
			}
			// The version and an extra NETWORK_FLAGS bit are set before the config word is
			// encoded, so the written word carries that bit.
			productInfo.NetworkInfo.WifiSettingsVersion = (SDK.DraveFenIO.WIFI_SETTINGS_VERSION)ConstantTable.Get(34660);
			var networkInfo = productInfo.NetworkInfo;
			networkInfo.NetWorkConfig = (SDK.DraveFenIO.NETWORK_FLAGS)((int)networkInfo.NetWorkConfig | ConstantTable.Get(34664));
			this.WriteBytes(table.NetworkConfigField[ConstantTable.Get(34668)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes((uint)((int)productInfo.NetworkInfo.NetWorkConfig), ConstantTable.Get(34672) != 0)));
			// Address, mask, gateway and DNS values are written without ReverseBytes, mirroring
			// RefreshProductInfo.
			this.WriteBytes(table.IPAddressField[ConstantTable.Get(34676)], ByteUtilities.ToBytes(productInfo.NetworkInfo.IPAddress, ConstantTable.Get(34680) != 0));
			this.WriteBytes(table.NetMaskField[ConstantTable.Get(34684)], ByteUtilities.ToBytes(productInfo.NetworkInfo.NetMask, ConstantTable.Get(34688) != 0));
			this.WriteBytes(table.GatewayField[ConstantTable.Get(34692)], ByteUtilities.ToBytes(productInfo.NetworkInfo.Gateway, ConstantTable.Get(34696) != 0));
			this.WriteBytes(table.PrimaryDnsField[ConstantTable.Get(34700)], ByteUtilities.ToBytes(productInfo.NetworkInfo.PrimaryDNS, ConstantTable.Get(34704) != 0));
			this.WriteBytes(table.AlternateDnsField[ConstantTable.Get(34708)], ByteUtilities.ToBytes(productInfo.NetworkInfo.AlternateDNS, ConstantTable.Get(34712) != 0));
			this.WriteBytes(table.MtuField[ConstantTable.Get(34716)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.MTU, ConstantTable.Get(34720) != 0)));
			this.WriteBytes(table.AlternateKey1Field[ConstantTable.Get(34724)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.AlternateKey1, ConstantTable.Get(34728) != 0)));
			this.WriteBytes(table.AlternateKey2Field[ConstantTable.Get(34732)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.AlternateKey2, ConstantTable.Get(34736) != 0)));
			this.WriteBytes(table.AlternateKey3Field[ConstantTable.Get(34740)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.AlternateKey3, ConstantTable.Get(34744) != 0)));
			this.WriteBytes(table.AlternateKey4Field[ConstantTable.Get(34748)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.AlternateKey4, ConstantTable.Get(34752) != 0)));
			this.WriteBytes(table.DefaultRoundsField[ConstantTable.Get(34756)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes((uint)productInfo.NetworkInfo.DefaultRounds, ConstantTable.Get(34760) != 0)));
			this.WriteBytes(table.WifiPowerField[ConstantTable.Get(34764)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes((uint)productInfo.NetworkInfo.WifiPower, ConstantTable.Get(34768) != 0)));
			this.WriteBytes(table.ServerPortField[ConstantTable.Get(34772)], ByteUtilities.ReverseBytes(ByteUtilities.ToBytes(productInfo.NetworkInfo.LTServerPort, ConstantTable.Get(34776) != 0)));
			// Each string is bounded by its field entry. The test is >=, so a string that exactly
			// fills the field is shortened too. The cut text is stored back on NetworkInfo, then
			// ASCII-encoded with one table-given byte appended after it. The same pattern repeats
			// for the user name, password, ID and update path.
			if (productInfo.NetworkInfo.LTServerURL.Length >= (long)(ulong)table.ServerUrlField[ConstantTable.Get(34780)])
			{
				productInfo.NetworkInfo.LTServerURL = productInfo.NetworkInfo.LTServerURL.Substring(ConstantTable.Get(34784), (int)(table.ServerUrlField[ConstantTable.Get(34788)] - ConstantTable.Get(34792)));
			}
			var list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.LTServerURL));
			list.Add((byte)ConstantTable.Get(34796));
			this.WriteBytes(table.ServerUrlField[ConstantTable.Get(34800)], list.ToArray());
			if (productInfo.NetworkInfo.ServerUserName.Length >= (long)(ulong)table.ServerUserNameField[ConstantTable.Get(34804)])
			{
				productInfo.NetworkInfo.ServerUserName = productInfo.NetworkInfo.ServerUserName.Substring(ConstantTable.Get(34808), (int)(table.ServerUserNameField[ConstantTable.Get(34812)] - ConstantTable.Get(34816)));
			}
			list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerUserName));
			list.Add((byte)ConstantTable.Get(34820));
			this.WriteBytes(table.ServerUserNameField[ConstantTable.Get(34824)], list.ToArray());
			if (productInfo.NetworkInfo.ServerPassword.Length >= (long)(ulong)table.ServerPasswordField[ConstantTable.Get(34828)])
			{
				productInfo.NetworkInfo.ServerPassword = productInfo.NetworkInfo.ServerPassword.Substring(ConstantTable.Get(34832), (int)(table.ServerPasswordField[ConstantTable.Get(34836)] - ConstantTable.Get(34840)));
			}
			list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerPassword));
			list.Add((byte)ConstantTable.Get(34844));
			this.WriteBytes(table.ServerPasswordField[ConstantTable.Get(34848)], list.ToArray());
			if (productInfo.NetworkInfo.ServerID.Length >= (long)(ulong)table.ServerIdField[ConstantTable.Get(34852)])
			{
				productInfo.NetworkInfo.ServerID = productInfo.NetworkInfo.ServerID.Substring(ConstantTable.Get(34856), (int)(table.ServerIdField[ConstantTable.Get(34860)] - ConstantTable.Get(34864)));
			}
			list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.ServerID));
			list.Add((byte)ConstantTable.Get(34868));
			this.WriteBytes(table.ServerIdField[ConstantTable.Get(34872)], list.ToArray());
			if (productInfo.NetworkInfo.UpdatePath.Length >= (long)(ulong)table.UpdatePathField[ConstantTable.Get(34876)])
			{
				productInfo.NetworkInfo.UpdatePath = productInfo.NetworkInfo.UpdatePath.Substring(ConstantTable.Get(34880), (int)(table.UpdatePathField[ConstantTable.Get(34884)] - ConstantTable.Get(34888)));
			}
			list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(productInfo.NetworkInfo.UpdatePath));
			list.Add((byte)ConstantTable.Get(34892));
			this.WriteBytes(table.UpdatePathField[ConstantTable.Get(34896)], list.ToArray());
			// num counts the record slots actually written to the device and is separate from
			// num2, the index into WPASettings. The write offsets use the same base-plus-stride
			// layout that RefreshProductInfo reads.
			long num = ConstantTable.Get(34900);
			int num2;
			for (num2 = ConstantTable.Get(34904); num2 < productInfo.NetworkInfo.WPASettings.Count; num2 += ConstantTable.Get(35088))
			{
				// Reaching a table-given index ends the loop, which caps how many list entries are
				// considered.
				if (num2 == ConstantTable.Get(34908))
				{
					break;
				}
				var wPASetting = productInfo.NetworkInfo.WPASettings[num2];
				// Only records with one particular auth method are written; others are skipped
				// without using a slot.
				if ((int)wPASetting.AuthMethod == ConstantTable.Get(34912))
				{
					// A record with an SSID, an empty password and a PSK of the expected length is
					// written with its stored PSK unchanged, and takes the next slot.
					if (wPASetting.SSID.Length > ConstantTable.Get(34916) && wPASetting.Password.Length == 0 && (int)ArrayHelper.GetLength(wPASetting.WpaPsk) == ConstantTable.Get(34920))
					{
						if (wPASetting.SSID.Length >= (long)(ulong)table.SsidField[ConstantTable.Get(34924)])
						{
							wPASetting.SSID = wPASetting.SSID.Substring(ConstantTable.Get(34928), (int)(table.SsidField[ConstantTable.Get(34932)] - ConstantTable.Get(34936)));
						}
						list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(wPASetting.SSID));
						list.Add((byte)ConstantTable.Get(34940));
						// The SSID goes at the slot start and the PSK one SsidField entry past it,
						// matching the read side.
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(34944)] + (long)(ulong)(table.SsidField[ConstantTable.Get(34948)] + table.WpaPskField[ConstantTable.Get(34952)]) * num), list.ToArray());
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(34956)] + (long)(ulong)(table.SsidField[ConstantTable.Get(34960)] + table.WpaPskField[ConstantTable.Get(34964)]) * num + (long)(ulong)table.SsidField[ConstantTable.Get(34968)]), wPASetting.WpaPsk);
						num += ConstantTable.Get(34972);
						continue;
					}
					// In this branch the PSK is derived or reused. The SSID is shortened first, so
					// ComputeWpaPsk sees exactly the SSID that gets written.
					if (wPASetting.SSID.Length > ConstantTable.Get(34976))
					{
						if (wPASetting.SSID.Length >= (long)(ulong)table.SsidField[ConstantTable.Get(34980)])
						{
							wPASetting.SSID = wPASetting.SSID.Substring(ConstantTable.Get(34984), (int)(table.SsidField[ConstantTable.Get(34988)] - ConstantTable.Get(34992)));
						}
						if (wPASetting.Password.Length > ConstantTable.Get(34996))
						{
							if (wPASetting.Password.Length > ConstantTable.Get(35000))
							{
								// A password longer than a table limit is cut to a table-given
								// length before the PSK is computed from it.
								wPASetting.Password = wPASetting.Password.Substring(ConstantTable.Get(35004), ConstantTable.Get(35008));
							}
							wPASetting.WpaPsk = ByteUtilities.ComputeWpaPsk(wPASetting.Password, wPASetting.SSID);
						}
						else if (productInfo.NetworkInfo.WpaPskEmpty())
						{
							// With no password, the PSK becomes a new table-sized array when
							// WpaPskEmpty reports true. Otherwise it is copied from the list entry
							// at a table-given index.
							wPASetting.WpaPsk = ByteArrayFactory.Create(ConstantTable.Get(35012));
						}
						else
						{
							wPASetting.WpaPsk = productInfo.NetworkInfo.WPASettings[ConstantTable.Get(35016)].WpaPsk;
						}
						list = new System.Collections.Generic.List<byte>(Encoding.ASCII.GetBytes(wPASetting.SSID));
						list.Add((byte)ConstantTable.Get(35020));
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(35024)] + (long)(ulong)(table.SsidField[ConstantTable.Get(35028)] + table.WpaPskField[ConstantTable.Get(35032)]) * num), list.ToArray());
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(35036)] + (long)(ulong)(table.SsidField[ConstantTable.Get(35040)] + table.WpaPskField[ConstantTable.Get(35044)]) * num + (long)(ulong)table.SsidField[ConstantTable.Get(35048)]), wPASetting.WpaPsk);
						num += ConstantTable.Get(35052);
						continue;
					}
					// An empty SSID writes a fresh table-sized array at the SSID position and the
					// record's own PSK after it. num is not advanced, so the next written record
					// reuses the same slot.
					if (wPASetting.SSID.Length == 0)
					{
						var array3 = ByteArrayFactory.Create(ConstantTable.Get(35056));
						list = new System.Collections.Generic.List<byte>(array3);
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(35060)] + (long)(ulong)(table.SsidField[ConstantTable.Get(35064)] + table.WpaPskField[ConstantTable.Get(35068)]) * num), list.ToArray());
						this.WriteBytes((uint)((long)(ulong)table.SsidField[ConstantTable.Get(35072)] + (long)(ulong)(table.SsidField[ConstantTable.Get(35076)] + table.WpaPskField[ConstantTable.Get(35080)]) * num + (long)(ulong)table.SsidField[ConstantTable.Get(35084)]), wPASetting.WpaPsk);
					}
				}
			}
			// The count byte takes WPASettings.Count, not the number of slots num advanced
			// through. The byte cast keeps only the low 8 bits, so 256 records would be stored as
			// 0.
			this.SetByte(table.WpaCountField[ConstantTable.Get(35092)], (byte)productInfo.NetworkInfo.WPASettings.Count);
			// The framed payload is written after every field write above, and its flag argument
			// comes from the constant table.
			this.WriteBytes(table.PayloadField[ConstantTable.Get(35096)], this.GetFramedPayload(table, ConstantTable.Get(35100) != 0));
		}
	}
}
