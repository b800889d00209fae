/*
 * Static helpers that map a PID and hardware ID to a type string, turn a saved string into a
 * substituted and URL-encoded form, format an elapsed TimeSpan with an optional day prefix, and
 * convert text to bytes with optional byte rewriting. The methods share no state with each other;
 * each reads its arguments plus the global StringTable, IntTable, InternalConstants and resource
 * manager. GetType runs its masked PID tests in a fixed order, so the first match decides the
 * result.
 */
using System;
using System.Collections.Generic;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
	using Singletons;

	internal sealed partial class Functions
	{

		/// <summary>
		/// Each PID test has the form (PID &amp; mask) == expected, with both values read from
		/// IntTable, and the first passing test returns its string. Moving a branch can change
		/// results wherever masks overlap. HardwareID is consulted in only two branches, and an
		/// empty string comes back when no test matches.
		/// </summary>
		internal static string GetType(int PID, uint HardwareID)
		{
			if ((PID & IntTable.GetEnumValue(152956)) == IntTable.GetEnumValue(152960))
			{
				return StringTable.GetString(157139);
			}
			if ((PID & IntTable.GetEnumValue(152964)) == IntTable.GetEnumValue(152968))
			{
				// HardwareID is a uint and the table value is cast to uint, so this is an unsigned
				// comparison; a negative table value would turn into a large threshold.
				if (HardwareID > (uint)IntTable.GetEnumValue(152972))
				{
					return StringTable.GetString(157154);
				}
				return StringTable.GetString(157177);
			}
			// The per-HardwareID table below is reached only when every bit under this mask is
			// zero. Within it, an unrecognised HardwareID falls back to the same string returned
			// for any PID that misses the inner mask test.
			if ((PID & IntTable.GetEnumValue(152976)) == 0)
			{
				if ((PID & IntTable.GetEnumValue(152980)) == IntTable.GetEnumValue(152984))
				{
					// HardwareID is cast to int for these equality checks, so IDs above
					// int.MaxValue compare as negative numbers. Several IDs share one result
					// string, and the checks run top to bottom.
					if ((int)HardwareID == IntTable.GetEnumValue(152988))
					{
						return StringTable.GetString(157194);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(152992))
					{
						return StringTable.GetString(157194);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(152996))
					{
						return StringTable.GetString(157194);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153000))
					{
						return StringTable.GetString(15602);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153004))
					{
						return StringTable.GetString(34318);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153008))
					{
						return StringTable.GetString(157209);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153012))
					{
						return StringTable.GetString(157220);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153016))
					{
						return StringTable.GetString(15688);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153020))
					{
						return StringTable.GetString(15688);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153024))
					{
						return StringTable.GetString(157235);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153028))
					{
						return StringTable.GetString(15688);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153032))
					{
						return StringTable.GetString(15654);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153036))
					{
						return StringTable.GetString(15654);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153040))
					{
						return StringTable.GetString(15654);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153044))
					{
						return StringTable.GetString(157254);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153048))
					{
						return StringTable.GetString(157271);
					}
					// Two hardware IDs are folded into a single branch here, giving the same
					// result as the separate check that follows.
					if ((int)HardwareID == IntTable.GetEnumValue(153052) || (int)HardwareID == IntTable.GetEnumValue(153056))
					{
						return StringTable.GetString(15671);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153060))
					{
						return StringTable.GetString(15671);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153064))
					{
						return StringTable.GetString(16061);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153068))
					{
						return StringTable.GetString(15688);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153072))
					{
						return StringTable.GetString(157235);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153076))
					{
						return StringTable.GetString(15961);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153080))
					{
						return StringTable.GetString(157288);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153084))
					{
						return StringTable.GetString(157288);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153088))
					{
						return StringTable.GetString(15961);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153092))
					{
						return StringTable.GetString(16141);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153096))
					{
						return StringTable.GetString(16156);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153100))
					{
						return StringTable.GetString(16179);
					}
					if ((int)HardwareID == IntTable.GetEnumValue(153104))
					{
						return StringTable.GetString(16213);
					}
					return StringTable.GetString(157194);
				}
				return StringTable.GetString(157194);
			}
			// The PID checks from here on run only when the masked bits tested above were not all
			// zero.
			if ((PID & IntTable.GetEnumValue(153108)) == IntTable.GetEnumValue(153112))
			{
				return StringTable.GetString(15654);
			}
			if ((PID & IntTable.GetEnumValue(153116)) == IntTable.GetEnumValue(153120))
			{
				return StringTable.GetString(15671);
			}
			if ((PID & IntTable.GetEnumValue(153124)) == IntTable.GetEnumValue(153128))
			{
				return StringTable.GetString(16061);
			}
			if ((PID & IntTable.GetEnumValue(153132)) == IntTable.GetEnumValue(153136))
			{
				return StringTable.GetString(34318);
			}
			if ((PID & IntTable.GetEnumValue(153140)) == IntTable.GetEnumValue(153144))
			{
				return StringTable.GetString(157254);
			}
			if ((PID & IntTable.GetEnumValue(153148)) == IntTable.GetEnumValue(153152))
			{
				return StringTable.GetString(157209);
			}
			if ((PID & IntTable.GetEnumValue(153156)) == IntTable.GetEnumValue(153160))
			{
				return StringTable.GetString(15688);
			}
			if ((PID & IntTable.GetEnumValue(153164)) == IntTable.GetEnumValue(153168))
			{
				return StringTable.GetString(15688);
			}
			if ((PID & IntTable.GetEnumValue(153172)) == IntTable.GetEnumValue(153176))
			{
				return StringTable.GetString(157235);
			}
			if ((PID & IntTable.GetEnumValue(153180)) == IntTable.GetEnumValue(153184))
			{
				return StringTable.GetString(16095);
			}
			if ((PID & IntTable.GetEnumValue(153188)) == IntTable.GetEnumValue(153192))
			{
				return StringTable.GetString(16116);
			}
			if ((PID & IntTable.GetEnumValue(153196)) == IntTable.GetEnumValue(153200))
			{
				return StringTable.GetString(16095);
			}
			if ((PID & IntTable.GetEnumValue(153204)) == IntTable.GetEnumValue(153208))
			{
				return StringTable.GetString(16116);
			}
			if ((PID & IntTable.GetEnumValue(153212)) == IntTable.GetEnumValue(153216))
			{
				return StringTable.GetString(16141);
			}
			if ((PID & IntTable.GetEnumValue(153220)) == IntTable.GetEnumValue(153224))
			{
				return StringTable.GetString(16141);
			}
			if ((PID & IntTable.GetEnumValue(153228)) == IntTable.GetEnumValue(153232))
			{
				return StringTable.GetString(16156);
			}
			if ((PID & IntTable.GetEnumValue(153236)) == IntTable.GetEnumValue(153240))
			{
				return StringTable.GetString(16179);
			}
			if ((PID & IntTable.GetEnumValue(153244)) == IntTable.GetEnumValue(153248))
			{
				return StringTable.GetString(16213);
			}
			if ((PID & IntTable.GetEnumValue(153252)) == IntTable.GetEnumValue(153256))
			{
				return StringTable.GetString(16230);
			}
			// The last four PID checks depend on the Branding constant: one set applies when it
			// matches the table value, another set otherwise. A PID missing all four in either set
			// drops through to the empty return.
			if ((int)InternalConstants.Branding == IntTable.GetEnumValue(153260))
			{
				if ((PID & IntTable.GetEnumValue(153264)) == IntTable.GetEnumValue(153268))
				{
					return StringTable.GetString(157311);
				}
				if ((PID & IntTable.GetEnumValue(153272)) == IntTable.GetEnumValue(153276))
				{
					return StringTable.GetString(157334);
				}
				if ((PID & IntTable.GetEnumValue(153280)) == IntTable.GetEnumValue(153284))
				{
					return StringTable.GetString(157311);
				}
				if ((PID & IntTable.GetEnumValue(153288)) == IntTable.GetEnumValue(153292))
				{
					return StringTable.GetString(157334);
				}
			}
			else
			{
				if ((PID & IntTable.GetEnumValue(153296)) == IntTable.GetEnumValue(153300))
				{
					return StringTable.GetString(15961);
				}
				if ((PID & IntTable.GetEnumValue(153304)) == IntTable.GetEnumValue(153308))
				{
					return StringTable.GetString(15986);
				}
				if ((PID & IntTable.GetEnumValue(153312)) == IntTable.GetEnumValue(153316))
				{
					return StringTable.GetString(15961);
				}
				if ((PID & IntTable.GetEnumValue(153320)) == IntTable.GetEnumValue(153324))
				{
					return StringTable.GetString(15986);
				}
			}
			// An empty string means no rule matched, so callers must handle it rather than expect
			// a type name.
			return "";
		}

		/// <summary>
		/// The order of steps matters: placeholders in SavedString are first replaced using Info
		/// and SensorIndex (default 0), and only then is the whole result URL-encoded with ASCII
		/// encoding and placed into a one-argument template. Substituted values are therefore
		/// encoded along with the rest of the text.
		/// </summary>
		internal static string FileStringReplace(ProductInfo Info, string SavedString, short SensorIndex = 0)
		{
			string text = SavedString;
			text = FunctionsNameStringReplace.Format(Info, text, SensorIndex);
			string replaced = text;
			text = StringFormatOneArg.Format(StringTable.GetString(18602), HttpUtilityUrlEncode.GetResource(replaced, AsciiEncodingGetter.Format()));
			return text;
		}

		/// <summary>
		/// Builds a day prefix and appends the TimeSpan formatted with a fixed pattern. In
		/// non-verbose mode the prefix is the day count plus a suffix, and only when Days is
		/// nonzero. In verbose mode a resource label is picked by comparing Days with one
		/// threshold, and the count plus that label is kept only if Days exceeds a second
		/// threshold.
		/// </summary>
		internal static string FormatElapsed(TimeSpan TSValue, bool Verbose = false)
		{
			string text = "";
			int num;
			if (Verbose)
			{
				text = StringConcatTwo.Format(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringTable.GetString(21828)), StringTable.GetString(17924));
				// This comparison only swaps the label text; whether any prefix appears is decided
				// by the next test.
				if (TimeSpanDaysGetter.Format(ref TSValue) > IntTable.GetEnumValue(153328))
				{
					text = StringConcatTwo.Format(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringTable.GetString(22148)), StringTable.GetString(17924));
				}
				if (TimeSpanDaysGetter.Format(ref TSValue) > IntTable.GetEnumValue(153332))
				{
					num = TimeSpanDaysGetter.Format(ref TSValue);
					text = StringConcatThree.FormatMessage(IntToString.Format(ref num), StringTable.GetString(17924), text);
				}
				else
				{
					// When Days does not exceed the second threshold, the label chosen above is
					// discarded, so the result is just the formatted time part.
					text = "";
				}
			}
			else if (TimeSpanDaysGetter.Format(ref TSValue) != 0)
			{
				num = TimeSpanDaysGetter.Format(ref TSValue);
				text = StringConcatTwo.Format(IntToString.Format(ref num), StringTable.GetString(22729));
			}
			// The pattern string taken from the table sets how the time part looks; the days
			// prefix is simply concatenated in front of it.
			return StringConcatTwo.Format(text, TimeSpanToStringWithFormat.Format(ref TSValue, StringTable.GetString(157355)));
		}

		/// <summary>
		/// Encodes InputText into a byte list with the encoding from EncodingSource. When MacTxt is
		/// false those bytes are returned unchanged. When it is true, two passes run over the list:
		/// the first repeatedly finds and removes a byte, and the second inserts a byte before each
		/// found position.
		/// </summary>
		internal static byte[] FormatPlainText(string InputText, bool MacTxt)
		{
			List<byte> list = ByteListCreate.Format();
			ByteListAddRange.GetResource(list, EncodingGetBytesCall.GetResource(EncodingSource.Format(), InputText));
			if (MacTxt)
			{
				int num = ByteListIndexOf.GetResource(list, (byte)IntTable.GetEnumValue(153336));
				// The loop stops when IndexOf returns the table's sentinel value. Every search
				// starts again from the beginning of the list, so the work grows with the list
				// length times the number of matches.
				while (num != IntTable.GetEnumValue(153344))
				{
					ByteListRemoveAt.GetResource(list, num);
					num = ByteListIndexOf.GetResource(list, (byte)IntTable.GetEnumValue(153340));
				}
				num = ByteListIndexOf.GetResource(list, (byte)IntTable.GetEnumValue(153348));
				while (num != IntTable.GetEnumValue(153360))
				{
					// The inserted byte goes in at the found index, which shifts the found byte
					// and everything after it one place to the right.
					ByteListInsertAt.GetResource(list, num, (byte)IntTable.GetEnumValue(153352));
					num = ByteListIndexOf.GetResource(list, (byte)IntTable.GetEnumValue(153356));
				}
			}
			return ByteListToArray.GetResource(list);
		}
	}
}
