#pragma warning disable 1591

using System;
using System.Globalization;

namespace DraveFen.DorveLia {
	/// <summary>
	/// Provides functions for formatting and data handling.
	///<para />
	/// Contains the following public functions:
	/// - FormatLabelText
	///   -- Formats text for a label.
	/// - FormatSettingString
	///   -- Formats a string so that it could be used for saving and loading settings.
	/// - FormatXMLString
	///   -- Formats a string so that it can be used for reading and writing to XML
	/// - GetDateDropDownValues
	///   -- Gets the date drop down values based on the given index.
	/// - GetDateTimeDropDownValues
	///   -- Gets the date/time drop down values based on the given index.
	/// </summary>
	internal sealed partial class Functions {

		/// <summary>
		/// Formats text for a label.
		/// </summary>
		/// <param name="MessageText">The unformatted message text.</param>
		/// <param name="Font">The font name.</param>
		/// <param name="FontSize">The font size.</param>
		/// <returns>Returns the formatted text for a label.</returns>
		internal static string FormatLabelText(string MessageText, string Font, int FontSize) {
			// Both branches build the same opening, font size, font name and closing tags and
			// differ only in the fragment placed between the font name and the message, which
			// depends on the current UI culture. MessageText is inserted as-is, so any markup in
			// it becomes part of the label's HTML.
			if (CultureInfo.CurrentUICulture.Name == Singletons.StringResources.GetString(132887))
				return Singletons.StringResources.GetString(157376) + Convert.ToString(FontSize) + Singletons.StringResources.GetString(157401) + Font + Singletons.StringResources.GetString(157416) + MessageText + "</span></html>";
			else
				return Singletons.StringResources.GetString(157376) + Convert.ToString(FontSize) + Singletons.StringResources.GetString(157401) + Font + Singletons.StringResources.GetString(157445) + MessageText + "</span></html>";
		}

		/// <summary>
		/// Format a string so that it could be used for saving and loading settings.
		/// </summary>
		/// <param name="UnformattedString">An unformatted setting string.</param>
		/// <returns>Returns a formatted string for saving and loading settings.</returns>
		internal static string FormatSettingString(string UnformattedString) {
			// Backspaces are removed before the replacements, so a backspace next to a backslash
			// or pipe cannot survive into the stored value.
			UnformattedString = Evrifen.Functions.RemoveBackSpaces(UnformattedString);
			// Backslash and pipe both map to "/", so the original character cannot be recovered
			// when the setting is loaded again.
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "\\", "/");
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "|", "/");

			return UnformattedString;
		}

		/// <summary>
		/// Format a string so that it can be used for reading and writing to XML
		/// </summary>
		/// <param name="UnformattedString">An unformatted XML string.</param>
		/// <returns>Returns a formatted string for reading and writing to XML.</returns>
		internal static string FormatXMLString(string UnformattedString) {
			// Order matters here. "&amp;" is turned back after "&apos;" and "&quot;" but before
			// "&lt;", so a text holding "&amp;lt;" ends up as "<". Moving these lines changes such
			// results.
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "&apos;", "'");
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "&quot;", "\"");
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "&amp;", "&");
			// Backslashes become "/" here too, matching FormatSettingString.
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "\\", "/");
			UnformattedString = Evrifen.Functions.ReplaceStr(UnformattedString, "&lt;", "<");

			return UnformattedString;
		}
		
		/// <summary>
		/// Gets the date drop down values based on the given index.
		/// </summary>
		/// <param name="Index">A drop down index.</param>
		/// <returns>Returns the date drop down value for a given index.</returns>
		internal static string GetDateDropDownValues(int Index) {
			// Indices 0 to 10 come from localised format templates. Each one is filled with a
			// value from the string resources. Any index outside 0 to 15 returns an empty string
			// rather than throwing, so callers must treat an empty result as "no format".
			switch (Index) {
				case 0:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_one"), Singletons.StringResources.GetString(157561));
				case 1:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_two"), Singletons.StringResources.GetString(157603));
				case 2:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_three"), Singletons.StringResources.GetString(157649));
				case 3:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_four"), Singletons.StringResources.GetString(157701));
				case 4:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_five"), Singletons.StringResources.GetString(157741));
				case 5:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_six"), Singletons.StringResources.GetString(157791));
				case 6:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_seven"), Singletons.StringResources.GetString(157831));
				case 7:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_eight"), Singletons.StringResources.GetString(157879));
				case 8:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_nine"), Singletons.StringResources.GetString(157915));
				case 9:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_ten"), Singletons.StringResources.GetString(157957));
				case 10:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_eleven"), Singletons.StringResources.GetString(158001));
				// Indices 11 to 15 are fixed strings and are the same for every culture.
				case 11:
					return "mm.dd.yy.";
				case 12:
					return "dd.mm.yy.";
				case 13:
					return "[yy]y-mm-dd";
				case 14:
					return "dd-mm-[yy]y";
				case 15:
					return "[yy]y-dd-mm";
				default:
					return "";
			}
		}

		/// <summary>
		/// Gets the date/time drop down values based on the given index.
		/// </summary>
		/// <param name="Index">A drop down index.</param>
		/// <returns>Returns the date/time drop down value for a given index.</returns>
		internal static string GetDateTimeDropDownValues(int Index) {
			// Indices 0 to 10 repeat GetDateDropDownValues exactly. Keep the two lists in step, or
			// the same index will mean different formats in the two drop-downs.
			switch (Index) {
				case 0:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_one"), Singletons.StringResources.GetString(157561));
				case 1:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_two"), Singletons.StringResources.GetString(157603));
				case 2:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_three"), Singletons.StringResources.GetString(157649));
				case 3:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_four"), Singletons.StringResources.GetString(157701));
				case 4:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_five"), Singletons.StringResources.GetString(157741));
				case 5:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_six"), Singletons.StringResources.GetString(157791));
				case 6:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_seven"), Singletons.StringResources.GetString(157831));
				case 7:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_eight"), Singletons.StringResources.GetString(157879));
				case 8:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_nine"), Singletons.StringResources.GetString(157915));
				case 9:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_ten"), Singletons.StringResources.GetString(157957));
				case 10:
					return string.Format(InternalConstants.ResM.GetString("numeric_format_eleven"), Singletons.StringResources.GetString(158001));
				case 11:
					// Index 11 uses a literal resource key. Indices 12 to 19 first read the key
					// name from the string resources, which adds a second lookup level.
					return string.Format(InternalConstants.ResM.GetString("common_time_am_pm"), Singletons.StringResources.GetString(158070));
				case 12:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158077)), Singletons.StringResources.GetString(158104));
				case 13:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158109)), Singletons.StringResources.GetString(158142));
				case 14:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158149)), Singletons.StringResources.GetString(158180));
				case 15:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(31414)), Singletons.StringResources.GetString(158185));
				case 16:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158192)), Singletons.StringResources.GetString(158233));
				case 17:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158238)), Singletons.StringResources.GetString(158273));
				case 18:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158280)), Singletons.StringResources.GetString(158309));
				case 19:
					return string.Format(InternalConstants.ResM.GetString(Singletons.StringResources.GetString(158316)), Singletons.StringResources.GetString(158355));
				// An unknown index yields an empty string, as in the date list.
				default:
					return "";
			}
		}
		
	}
}
