/*
 * Static byte and text helpers: they parse text into byte arrays, trim at a marker byte, write
 * 16-bit, 32-bit and raw values into a List<byte> at an offset, compute a shift-and-XOR checksum
 * over fixed-size words, build a DateTime from buffer bytes, remap device IDs by revision, write
 * log files, and serialize objects with BinaryFormatter. Every constant comes from ConstantTable
 * and every literal string from StringTable, so sizes, indexes, radixes and thresholds are set
 * there, not here. The write helpers change the list they are given in place and return that same
 * list, so calls can be chained. State outside the methods is only read from or written to
 * RuntimeConfiguration and DeviceSettings2.Instance.
 */
using System;
using System.ComponentModel;
using System.IO;

namespace Calibration
{
	internal sealed partial class ByteUtilities
	{
		/// <summary>
		/// Empty input, or input that is empty after the regex cleanup and Trim, returns the
		/// table-sized empty array. Otherwise the text is split into tokens in one of three ways,
		/// and each token becomes one byte.
		/// </summary>
		internal static byte[] ParseHexBytes(string text, int length = 0)
		{
			byte[] empty = new byte[ConstantTable.Get(101900)];
			byte[] result;
			if (text.Length == 0)
			{
				result = empty;
			}
			else
			{
				text = System.Text.RegularExpressions.Regex.Replace(text.Trim(), StringTable.Get(16967), StringTable.Get(473));
				text = text.Trim();
				if (text.Length == 0)
				{
					result = empty;
				}
				else
				{
					string[] parts;
					// When the text contains the table-given separator char, it is split on that
					// single char, using a one-element char array.
					if (text.IndexOf(((char)ConstantTable.Get(101904))) != ConstantTable.Get(101908))
					{
						string s = text;
						char[] array = new char[ConstantTable.Get(101912)];
						array[ConstantTable.Get(101916)] = ((char)ConstantTable.Get(101920));
						parts = s.Split(array);
					}
					else
					{
						if (text.Length > ConstantTable.Get(101924))
						{
							// With no separator, long text is cut into fixed-width chunks. Each
							// chunk starts at the loop index times a table width, so the index
							// counts chunks, not characters.
							System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(text.Length / ConstantTable.Get(101928));
							for (int i = ConstantTable.Get(101932); i < text.Length / ConstantTable.Get(101948); i += ConstantTable.Get(101944))
							{
								list.Add(text.Substring(i * ConstantTable.Get(101936), ConstantTable.Get(101940)));
							}
							parts = list.ToArray();
						}
						else
						{
							// Text at or under the threshold is kept whole as a single token.
							string[] array;
							parts = (array = new string[ConstantTable.Get(101952)]);
							array[ConstantTable.Get(101956)] = text;
						}
					}
					if ((int)StringArrayLength.GetLength(parts) == 0)
					{
						result = empty;
					}
					else
					{
						// A length of 0 sizes the output to the token count. A larger caller
						// length leaves the extra trailing bytes at zero.
						int num = (length == 0) ? (int)StringArrayLength.GetLength(parts) : length;
						byte[] array2 = new byte[num];
						for (int i = ConstantTable.Get(101960); i < (int)StringArrayLength.GetLength(parts); i += ConstantTable.Get(101968))
						{
							// Convert.ToByte with an explicit base throws on an invalid or
							// out-of-range token. Nothing here catches it, so the exception
							// reaches the caller.
							array2[i] = System.Convert.ToByte(parts[i], ConstantTable.Get(101964));
						}
						result = array2;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// ClearCachedData makes later culture-dependent parsing, such as DateTime.Parse in
		/// ParseTimestamp, use current system settings. The method then sets the global
		/// FeatureEnabled flag from a table constant.
		/// </summary>
		internal static void ResetCultureCache()
		{
			System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
			bool featureEnabled = ConstantTable.Get(101972) != 0;
			RuntimeConfiguration.FeatureEnabled = featureEnabled;
		}

		/// <summary>
		/// Null input returns null, and a marker byte at index 0 also returns null. A marker found
		/// past the threshold returns a slice that ends at the marker. Every other case returns the
		/// same array instance, not a copy.
		/// </summary>
		internal static byte[] TrimAtZeroByte(byte[] data)
		{
			byte[] result;
			if (data == null)
			{
				result = null;
			}
			else
			{
				int index = Array.IndexOf<byte>(data, (byte)ConstantTable.Get(101976));
				if (index == 0)
				{
					result = null;
				}
				else
				{
					if (index > ConstantTable.Get(101980))
					{
						result = ArrayHelper2.Slice<byte>(data, ConstantTable.Get(101984), index);
					}
					else
					{
						result = data;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Overwrites two existing elements and never grows the list, so offset + 1 must already be
		/// a valid index or List throws. The table-driven flag passed to ToBytes chooses the byte
		/// order.
		/// </summary>
		internal static System.Collections.Generic.List<byte> WriteUInt16At(System.Collections.Generic.List<byte> buffer, uint offset, ushort value)
		{
			byte[] array = ToBytes(value, ConstantTable.Get(101988) != 0);
			buffer[(int)offset] = array[ConstantTable.Get(101992)];
			buffer[(int)offset + ConstantTable.Get(101996)] = array[ConstantTable.Get(102000)];
			return buffer;
		}

		/// <summary>
		/// Same as WriteUInt16At, but for four bytes, so offset through offset + 3 must already
		/// exist in the buffer.
		/// </summary>
		internal static System.Collections.Generic.List<byte> WriteUInt32At(System.Collections.Generic.List<byte> buffer, uint offset, uint value)
		{
			byte[] array = ToBytes(value, ConstantTable.Get(102004) != 0);
			buffer[(int)offset] = array[ConstantTable.Get(102008)];
			buffer[(int)offset + ConstantTable.Get(102012)] = array[ConstantTable.Get(102016)];
			buffer[(int)offset + ConstantTable.Get(102020)] = array[ConstantTable.Get(102024)];
			buffer[(int)offset + ConstantTable.Get(102028)] = array[ConstantTable.Get(102032)];
			return buffer;
		}

		/// <summary>
		/// Copies every byte of value over the buffer starting at offset. The buffer must already
		/// hold offset + value.Length elements.
		/// </summary>
		internal static System.Collections.Generic.List<byte> WriteBytesAt(System.Collections.Generic.List<byte> buffer, uint offset, byte[] value)
		{
			for (int i = ConstantTable.Get(102036); i < (int)ArrayHelper.GetLength(value); i += ConstantTable.Get(102040))
			{
				buffer[(int)offset + i] = value[i];
			}
			return buffer;
		}

		/// <summary>
		/// Walks data as consecutive words. Each word is XORed into the running register, and the
		/// register then goes through a bit loop: when the tested bit is set, it shifts and XORs
		/// the polynomial; otherwise it only shifts. The start value and polynomial come from the
		/// table, and the final register is converted to bytes and reversed.
		/// </summary>
		internal static byte[] ComputeCrc(System.Collections.Generic.List<byte> data)
		{
			uint crc = (uint)ConstantTable.Get(102044);
			uint polynomial = (uint)ConstantTable.Get(102048);
			uint value = (uint)ConstantTable.Get(102052);
			// The loop bound is data.Count divided by a table constant, so only whole words up to
			// that count are read.
			for (int i = ConstantTable.Get(102056); i < data.Count / ConstantTable.Get(102096); i += ConstantTable.Get(102092))
			{
				byte[] array = data.GetRange(i * ConstantTable.Get(102060), ConstantTable.Get(102064)).ToArray();
				// Reversing the slice before BytesToUInt32 flips the byte order in which the word
				// is read from the list.
				Array.Reverse(array);
				uint num = BytesToUInt32(array);
				value = (crc ^ num);
				for (int j = ConstantTable.Get(102068); j < ConstantTable.Get(102088); j += ConstantTable.Get(102084))
				{
					if ((value & ConstantTable.Get(102072)) != 0)
					{
						value = (value << ConstantTable.Get(102076) ^ polynomial);
					}
					else
					{
						value <<= ConstantTable.Get(102080);
					}
				}
				crc = value;
			}
			byte[] result = ToBytes(crc, ConstantTable.Get(102100) != 0);
			Array.Reverse(result);
			return result;
		}

		/// <summary>
		/// Either of the two checked bytes matching its sentinel yields DateTime.MinValue. So does
		/// any parse failure inside the try, because the bare catch swallows it.
		/// </summary>
		internal static DateTime ParseTimestamp(System.Collections.Generic.List<byte> data)
		{
			DateTime result;
			// These two reads are outside the try, so a list too short for these indexes throws
			// instead of returning MinValue.
			if (data[ConstantTable.Get(102104)] == ConstantTable.Get(102108) || data[ConstantTable.Get(102112)] == 0)
			{
				result = DateTime.MinValue;
			}
			else
			{
				try
				{
					string[] array = ArrayFactory2.Create(ConstantTable.Get(102116));
					// Adding the int constant to a byte produces an int, so this field can exceed
					// 255 before it is turned into text.
					array[ConstantTable.Get(102120)] = (ConstantTable.Get(102124) + data[ConstantTable.Get(102128)]).ToString();
					array[ConstantTable.Get(102132)] = StringTable.Get(470);
					array[ConstantTable.Get(102136)] = data[ConstantTable.Get(102140)].ToString();
					array[ConstantTable.Get(102144)] = StringTable.Get(470);
					array[ConstantTable.Get(102148)] = data[ConstantTable.Get(102152)].ToString();
					array[ConstantTable.Get(102156)] = StringTable.Get(473);
					array[ConstantTable.Get(102160)] = data[ConstantTable.Get(102164)].ToString();
					array[ConstantTable.Get(102168)] = StringTable.Get(476);
					array[ConstantTable.Get(102172)] = data[ConstantTable.Get(102176)].ToString();
					array[ConstantTable.Get(102180)] = StringTable.Get(476);
					array[ConstantTable.Get(102184)] = data[ConstantTable.Get(102188)].ToString();
					// DateTime.Parse reads the joined fields and separators using the current
					// culture, which decides how the six numbers are interpreted.
					string s = StringJoiner.Concat(array);
					result = DateTime.Parse(s);
				}
				catch
				{
					result = DateTime.MinValue;
				}
			}
			return result;
		}

		/// <summary>
		/// The rules run in order against the possibly already changed DeviceID, so an ID rewritten
		/// by one block can match a later block. Because the parameter is passed by ref, the
		/// caller's value is updated.
		/// </summary>
		internal static void NormalizeDeviceRevision(ref BranchInstruction device)
		{
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102192))
			{
				if (device.RevisionMajor > ConstantTable.Get(102196))
				{
					device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102200);
					device.ProductName = StringTable.Get(16992);
				}
			}
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102204))
			{
				if (device.RevisionMajor < ConstantTable.Get(102208))
				{
					device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102212);
					device.ProductName = StringTable.Get(5171);
				}
			}
			// Both majors and minors must exceed their thresholds. A higher major with a minor at
			// or below its threshold leaves the device unchanged.
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102216))
			{
				if (device.RevisionMajor > ConstantTable.Get(102220))
				{
					if (device.RevisionMinor > ConstantTable.Get(102224))
					{
						device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102228);
						device.ProductName = StringTable.Get(5171);
					}
				}
			}
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102232))
			{
				if (device.RevisionMajor > ConstantTable.Get(102236))
				{
					device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102240);
					device.ProductName = StringTable.Get(17011);
				}
			}
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102244))
			{
				if (device.RevisionMajor < ConstantTable.Get(102248))
				{
					device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102252);
					device.ProductName = StringTable.Get(5188);
				}
			}
			if (device.DeviceID == (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102256))
			{
				if (device.RevisionMajor > ConstantTable.Get(102260))
				{
					if (device.RevisionMinor > ConstantTable.Get(102264))
					{
						device.DeviceID = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.Get(102268);
						device.ProductName = StringTable.Get(5188);
					}
				}
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		internal static void AppendSessionLog(string message)
		{
			// The folder is a special system folder joined with RuntimeConfiguration.DefaultLabel.
			// Each entry is prefixed with GetDefaultString().
			string folder = ErrorFormatter.Concat(Environment.GetFolderPath((Environment.SpecialFolder)ConstantTable.Get(102272)), StringTable.Get(308), RuntimeConfiguration.DefaultLabel);
			string fileName = StringTable.Get(17028);
			string content = StringJoiner2.Join(GetDefaultString(), message);
			bool append = ConstantTable.Get(102276) != 0;
			if (File.Exists(ErrorFormatter.Concat(folder, StringTable.Get(308), fileName)))
			{
				try
				{
					// If the existing file is larger than the size limit, only its tail, starting
					// at length divided by a table constant, is kept, the new entry is added after
					// it, and the append flag is switched.
					if (new FileInfo(ErrorFormatter.Concat(folder, StringTable.Get(308), fileName)).Length > (long)ConstantTable.Get(102280))
					{
						append = (ConstantTable.Get(102284) != 0);
						string text = File.ReadAllText(ErrorFormatter.Concat(folder, StringTable.Get(308), fileName));
						int startIndex = text.Length / ConstantTable.Get(102288);
						content = text.Substring(startIndex, text.Length - startIndex);
						content = ErrorFormatter.Concat(content, GetDefaultString(), message);
					}
				}
				catch
				{
					content = StringJoiner2.Join(GetDefaultString(), message);
					append = (ConstantTable.Get(102292) != 0);
				}
			}
			WriteLogFile(folder, content, fileName, append);
			// If any of the three logging settings is on, the entry is also written to a second
			// folder.
			if (DeviceSettings2.Instance.LogReadings || (DeviceSettings2.Instance.LogSyncRead || DeviceSettings2.Instance.LogMemory))
			{
				folder = StringJoiner4.Join(Environment.GetFolderPath((Environment.SpecialFolder)ConstantTable.Get(102296)), StringTable.Get(9524), RuntimeConfiguration.DefaultLabel, StringTable.Get(9533));
				string prefix = StringTable.Get(17069);
				DateTime dateTime = DateTime.Now;
				// The file name is prefix + current local time in the table format + suffix, so
				// each distinct time string gives a separate file.
				fileName = ErrorFormatter.Concat(prefix, dateTime.ToString(StringTable.Get(9594)), StringTable.Get(9611));
				content = StringJoiner2.Join(GetDefaultString(), message);
				WriteLogFile(folder, content, fileName, ConstantTable.Get(102300) != 0);
			}
		}

		/// <summary>
		/// Any exception is swallowed. The method returns the table-sized initial array if
		/// serialization fails, or the uncompressed bytes if only GZipCompress throws.
		/// </summary>
		internal static byte[] SerializeToBytes<T>(T value, bool compress = false)
		{
			byte[] array = new byte[ConstantTable.Get(102304)];
			try
			{
				using (MemoryStream serializationStream = new MemoryStream())
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					formatter.Serialize(serializationStream, value);
					// MemoryStream.ToArray copies the whole buffer regardless of the stream's
					// position, so no rewind is needed after Serialize.
					array = serializationStream.ToArray();
				}
				if (compress)
				{
					array = GZipCompress(array);
				}
			}
			catch
			{
			}
			return array;
		}
	}
}
