/*
 * Converts values into fixed-length byte lists and back: unsigned integers, date/time records in
 * three layouts, padded ASCII and UTF-16 text, and integers decoded from one to a few bytes. It
 * can also ask whether the current AppDomain grants file read or write access to a path, and
 * whether a drive has room for a given byte count, using WMI. The encoders build on each other:
 * EncodeDateTime calls EncodeUInt for each field. Literal values come from ConstantTable and
 * StringTable lookups, so sizes, fillers and result codes depend on those tables.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;
using System.Management;
using DraveFen.SDK;
using DraveFenIO = DraveFen.SDK.DraveFenIO;
namespace Calibration
{
	internal sealed partial class DraveFenSerializer
	{
                /// <summary>
                /// Static, so every instance shares one copy of these date fields and offsets; all
                /// start at zero.
                /// </summary>
                internal static uint DateFieldOne = 0u;
		internal static uint DateFieldTwo;
		internal static uint DateFieldThree;
		internal static uint DateFieldFour;
		internal static uint DateFieldFive;
		internal static uint DateFieldSix;
		internal static uint DateFieldSeven;
		internal static uint DateFieldEight;
		internal static uint DateFieldNine;
		internal static uint DateFieldTen;
		internal static uint DateFieldEleven;
		internal static uint DateFieldTwelve;
		internal static uint DateFieldThirteen;
		internal static uint DateFieldFourteen;
		internal static uint DateFieldFifteen;
		internal static int YearOffset;
		internal static int MonthOffset;
		internal static int DayOffset;
		internal static int HourOffset;
		internal static int MinuteOffset;
		internal static int SecondOffset;
		/// <summary>
		/// Readonly fixes only the list reference: the list's contents can still change after
		/// construction.
		/// </summary>
		internal readonly List<byte> EncodedBuffer;
                /// <summary>
                /// These readonly strings can only be assigned in an initializer or constructor.
                /// </summary>
                internal readonly string Identifier;
                internal readonly string TextTwo;
		internal readonly string DefaultLabel;
		internal readonly string TextFour;
		internal readonly string TextFive;
		internal readonly string TextSix;
		internal readonly string TextSeven;
		internal readonly string TextEight;
		internal readonly string AlternateLabel;
		internal readonly string LegacyLabel;
		internal readonly string TextEleven;
		internal readonly string Magic;
		internal int CounterOne = 0;
		internal int CounterTwo;
		private static int cachedCounter;
		/// <summary>
		/// Adds a FileIOPermission for the path to a new set. IsSubsetOf succeeds only if the
		/// current AppDomain's grant covers every permission in that set, and each outcome returns
		/// its own table-chosen flag.
		/// </summary>
		internal bool CanReadPath(string path)
		{
                        PermissionSet permissions = new  PermissionSet((PermissionState)ConstantTable.Get(1680));
                        FileIOPermission fileIoPermission = new  FileIOPermission((FileIOPermissionAccess)ConstantTable.Get(1684), path);
                        System.Security.IPermission added = permissions.AddPermission(fileIoPermission);
                        if (!permissions.IsSubsetOf(System.AppDomain.CurrentDomain.PermissionSet))
			{
				return (ConstantTable.Get(1688)!=0);
			}
                        return (ConstantTable.Get(1692)!=0);
		}
		/// <summary>
		/// Works like CanReadPath but uses separate table entries for the access kind and for both
		/// results.
		/// </summary>
		internal bool CanWritePath(string path)
		{
                        PermissionSet permissions = new  PermissionSet((PermissionState)ConstantTable.Get(1696));
                        FileIOPermission fileIoPermission = new  FileIOPermission((FileIOPermissionAccess)ConstantTable.Get(1700), path);
                        System.Security.IPermission added = permissions.AddPermission(fileIoPermission);
                        if (!permissions.IsSubsetOf(System.AppDomain.CurrentDomain.PermissionSet))
			{
                                return (ConstantTable.Get(1704)!=0);
			}
                        return (ConstantTable.Get(1708)!=0);
		}
		/// <summary>
		/// An early branch compares a slice of the path with a table string and returns a code
		/// without querying WMI. Otherwise the slice is joined into a WMI object path whose
		/// free-space property is compared with the requested size plus a table margin.
		/// </summary>
		private DraveFenIO.ERROR_CODES CheckDiskSpace(string path, uint requiredBytes)
		{
			if (StringChecks.AreEqual(path.Substring(ConstantTable.Get(1712), ConstantTable.Get(1716)), StringTable.Get(308)))
			{
				return (DraveFenIO.ERROR_CODES)ConstantTable.Get(1720);
			}
                        ManagementObject disk = new  ManagementObject(ErrorFormatter.Concat(StringTable.Get(311), path.Substring(ConstantTable.Get(1724), ConstantTable.Get(1728)), StringTable.Get(368)));
			// Get loads the object's property values from WMI before the indexer below reads one.
			disk.Get();
                        long freeSpace = System.Convert.ToInt64(disk[StringTable.Get(373)]);
			// The sum is computed in uint, so in an unchecked context any total past 4294967295
			// wraps to a small value before it is widened to long.
			if ((long)(uint)(requiredBytes + (uint)ConstantTable.Get(1732)) > freeSpace)
			{
				return (DraveFenIO.ERROR_CODES)ConstantTable.Get(1736);
			}
                        return (DraveFenIO.ERROR_CODES)ConstantTable.Get(1740);
		}
		/// <summary>
		/// Copies the source, then appends filler bytes until the count reaches length. If the
		/// source is already longer, the loop never runs and the result stays longer than length. A
		/// negative length makes the List constructor throw.
		/// </summary>
		internal List<byte> PadBytes(List<byte> source, int length)
		{
                        List<byte> result = new  List<byte>(length);
                        result.AddRange(source);
			for (int index = source.Count; index < length; index = index + (int)ConstantTable.Get(1748))
			{
                                result.Add((byte)ConstantTable.Get(1744));
			}
                        return result;
		}
		/// <summary>
		/// Array overload with the same padding behaviour as the list version.
		/// </summary>
		internal List<byte> PadBytes(byte[] source, int length)
		{
                        List<byte> result = new  List<byte>(length);
                        result.AddRange(source);
			for (int index = (int)ArrayLengths.GetLength(source); index < length; index = index + (int)ConstantTable.Get(1756))
			{
                                result.Add((byte)ConstantTable.Get(1752));
			}
                        return result;
		}

		/// <summary>
		/// Starts at an index derived from the converted bytes' length and walks backward, adding
		/// one source byte per pass. Once the index reaches the stop value, each remaining pass
		/// adds a filler byte instead, so extra width is padded rather than lost.
		/// </summary>
		internal List<byte> EncodeUInt(uint value, int length)
		{
                        List<byte> result = new  List<byte>(length);
                        byte[] valueBytes = ByteUtilities.GetBytes(value, (ConstantTable.Get(1760)!=0));
			int sourceIndex = (int)ArrayLengths.GetLength(valueBytes) - (int)ConstantTable.Get(1764);
			for (int index = (int)ConstantTable.Get(1768); index < length; index = index + (int)ConstantTable.Get(1784))
			{
				if (sourceIndex != (int)ConstantTable.Get(1772))
				{
					result.Add(valueBytes[sourceIndex]);
                                        sourceIndex -= (int)ConstantTable.Get(1776);
				}
				else
				{
                                        result.Add((byte)ConstantTable.Get(1780));
				}
			}
                        return result;
		}
		/// <summary>
		/// The requested length picks the layout. Two specific lengths encode each field through
		/// EncodeUInt with table widths. Any other length falls through to a packed form that
		/// always yields five bytes, whatever length was asked for.
		/// </summary>
		internal List<byte> EncodeDateTime(DateTime dateTime, int length, bool omitDayOfWeek = false)
		{
                        List<byte> result = new  List<byte>(length);
                        if (length == (int)ConstantTable.Get(1788))
			{
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Year), (int)ConstantTable.Get(1792)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Month), (int)ConstantTable.Get(1796)));
				if (!omitDayOfWeek)
				{
                                        // Converting the DayOfWeek enum gives its underlying
                                        // value, Sunday 0 through Saturday 6.
                                        result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.DayOfWeek), (int)ConstantTable.Get(1800)));
				}
				else
				{
                                        // Keeps the record the same size by putting padding where
                                        // the day of week would go.
                                        result.AddRange(CreatePaddingBytes((int)ConstantTable.Get(1804)));
				}
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Day), (int)ConstantTable.Get(1808)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Hour), (int)ConstantTable.Get(1812)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Minute), (int)ConstantTable.Get(1816)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Second), (int)ConstantTable.Get(1820)));
                                result.AddRange(CreatePaddingBytes((int)ConstantTable.Get(1824)));
			}
                        else if (length == (int)ConstantTable.Get(1828))
			{
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Year), (int)ConstantTable.Get(1832)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Month), (int)ConstantTable.Get(1836)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Day), (int)ConstantTable.Get(1840)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Hour), (int)ConstantTable.Get(1844)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Minute), (int)ConstantTable.Get(1848)));
                                result.AddRange(EncodeUInt(System.Convert.ToUInt32(dateTime.Second), (int)ConstantTable.Get(1852)));
			}
			else
			{
                                // Packs the shifted month with masked and shifted day bits into
                                // one byte. Convert.ToByte throws OverflowException if the
                                // combined value exceeds 255.
                                result.Add(System.Convert.ToByte(((dateTime.Month << (int)ConstantTable.Get(1856)) + ((dateTime.Day & (int)ConstantTable.Get(1860)) >> (int)ConstantTable.Get(1864)))));
                                // Combines the masked year offset with one of two table values,
                                // chosen by a masked bit of the day.
                                result.Add(System.Convert.ToByte(((dateTime.Year - (int)ConstantTable.Get(1868)) & (int)ConstantTable.Get(1872)) + ((dateTime.Day & (int)ConstantTable.Get(1876)) > (int)ConstantTable.Get(1880) ? (int)ConstantTable.Get(1888) : (int)ConstantTable.Get(1884))));
                                // Hour, minute and second always fit in one byte each, so these
                                // conversions cannot overflow.
                                result.Add(System.Convert.ToByte(dateTime.Hour));
                                result.Add(System.Convert.ToByte(dateTime.Minute));
                                result.Add(System.Convert.ToByte(dateTime.Second));
			}
                        return result;
		}
		/// <summary>
		/// Empty input, or input longer than the table limit, returns a table default. Other
		/// lengths that match a listed count are combined by shifting bytes into place. Any other
		/// count falls through to the final expression.
		/// </summary>
		internal int DecodeInt(List<byte> bytes)
		{
			if (bytes.Count == 0 || bytes.Count > (int)ConstantTable.Get(1892))
			{
                                return (int)ConstantTable.Get(1896);
			}
			if (bytes.Count == (int)ConstantTable.Get(1900))
			{
                                return System.Convert.ToInt32(bytes[(int)ConstantTable.Get(1904)]);
			}
			if (bytes.Count == (int)ConstantTable.Get(1908))
			{
                                // Each byte is promoted to int before shifting, so the shifted
                                // high byte is not truncated.
                                return System.Convert.ToInt32((bytes[(int)ConstantTable.Get(1912)] << (int)ConstantTable.Get(1916)) + bytes[(int)ConstantTable.Get(1920)]);
			}
			if (bytes.Count == (int)ConstantTable.Get(1924))
			{
                                return System.Convert.ToInt32((bytes[(int)ConstantTable.Get(1928)] << (int)ConstantTable.Get(1932)) + (bytes[(int)ConstantTable.Get(1936)] << (int)ConstantTable.Get(1940)) + bytes[(int)ConstantTable.Get(1944)]);
			}
                        return (bytes[(int)ConstantTable.Get(1948)] << (int)ConstantTable.Get(1952)) + (bytes[(int)ConstantTable.Get(1956)] << (int)ConstantTable.Get(1960)) + (bytes[(int)ConstantTable.Get(1964)] << (int)ConstantTable.Get(1968)) + bytes[(int)ConstantTable.Get(1972)];
		}
		/// <summary>
		/// Each loop pass appends two bytes: a text byte plus a table byte, or two filler bytes
		/// once the text runs out. Encoding.ASCII turns non-ASCII characters into '?', and null
		/// text throws from GetBytes.
		/// </summary>
		internal List<byte> EncodeAsciiPadded(string text, int length)
		{
                        List<byte> result = new  List<byte>(length);
                        byte[] textBytes = System.Text.Encoding.ASCII.GetBytes(text);
			// Integer division truncates, so any part of length too small for a whole pass adds
			// nothing.
			for (int index = (int)ConstantTable.Get(1976); index < length / (int)ConstantTable.Get(1996); index = index + (int)ConstantTable.Get(1992))
			{
				if ((int)ArrayLengths.GetLength(textBytes) > index)
				{
					result.Add(textBytes[index]);
                                        result.Add((byte)ConstantTable.Get(1980));
				}
				else
				{
                                        result.Add((byte)ConstantTable.Get(1984));
                                        result.Add((byte)ConstantTable.Get(1988));
				}
			}
                        return result;
		}
		/// <summary>
		/// Encoding.Unicode writes UTF-16 little-endian, two bytes per character, and two table
		/// bytes follow the text. Null text throws at text.Length.
		/// </summary>
		internal List<byte> EncodeUnicode(string text)
		{
                        // Only the initial capacity comes from the table; the list grows if the
                        // actual byte count is larger.
                        List<byte> result = new  List<byte>(text.Length * (int)ConstantTable.Get(2000));
                        result.AddRange(System.Text.Encoding.Unicode.GetBytes(text));
                        result.Add((byte)ConstantTable.Get(2004));
                        result.Add((byte)ConstantTable.Get(2008));
                        return result;
		}
	}
}
