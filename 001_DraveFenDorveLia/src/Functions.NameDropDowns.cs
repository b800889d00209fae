/*
 * Builds the localized text shown in the file-name and folder-name drop-downs, turns a firmware
 * string into a number, and maps a numeric code to a chart dash style. The drop-down texts come
 * from resource keys looked up through StringResources, read through InternalConstants.ResM, and
 * passed to Common.f with a second string. Some texts have a placeholder replaced by
 * InternalConstants.ProductName first. The four static helpers share no state, so they can be
 * called in any order.
 */
using Singletons;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
  internal sealed partial class Functions
  {
    /// <summary>
    /// Returns sixteen entries in a fixed order, so a caller that stores a selected position gets
    /// the same text back by index. Each call allocates a new list.
    /// </summary>
    internal static List<string> GetFileNameDropDownValues()
    {
      List<string> list = new List<string>();
      // Each entry resolves a key to a resource name, reads that resource, and passes it to
      // Common.f along with a second string.
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158360)), StringResources.GetString(158399)));
      // Before formatting, a marker in the resource text is swapped for the product name, so the
      // shown text carries the current product.
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158412)).Replace(StringResources.GetString(14765), InternalConstants.ProductName), StringResources.GetString(158449)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158476)).Replace(StringResources.GetString(14765), InternalConstants.ProductName), StringResources.GetString(158511)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158536)), StringResources.GetString(158571)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158596)), StringResources.GetString(158629)));
      // This product-name entry searches for a different marker string than the other product-name
      // entries.
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158652)).Replace(StringResources.GetString(17410), InternalConstants.ProductName), StringResources.GetString(158681)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(39495)), StringResources.GetString(158690)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158713)), StringResources.GetString(158740)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158767)), StringResources.GetString(158796)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158819)), StringResources.GetString(158858)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158871)).Replace(StringResources.GetString(14765), InternalConstants.ProductName), StringResources.GetString(158908)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158935)).Replace(StringResources.GetString(14765), InternalConstants.ProductName), StringResources.GetString(158970)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158995)), StringResources.GetString(159030)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159055)), StringResources.GetString(159088)));
      // The last entry uses the same key pair as folder index 18.
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(139133)), StringResources.GetString(159111)));
      list.Add(Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159128)), StringResources.GetString(159167)));
      return list;
    }

    /// <summary>
    /// Normalizes the firmware text with ordered string replacements, then parses it as a number.
    /// </summary>
    internal static double GetDouble(string Firmware)
    {
      // An empty string or any of three specific values returns 1.0 at once and skips parsing. A
      // null argument does not match these checks and reaches EndsWith, which throws
      // NullReferenceException.
      if (Firmware == "" || Firmware == StringResources.GetString(22659) || (Firmware == StringResources.GetString(22079) || Firmware == StringResources.GetString(159196)))
        return 1.0;
      // The suffix is only tested with EndsWith, but string.Replace then rewrites every occurrence
      // of that text, including any earlier in the string. The four suffix checks run in sequence,
      // so a later check sees the result of an earlier rewrite.
      if (Firmware.EndsWith(StringResources.GetString(159203)))
        Firmware = Firmware.Replace(StringResources.GetString(159203), StringResources.GetString(159210));
      if (Firmware.EndsWith(StringResources.GetString(159217)))
        Firmware = Firmware.Replace(StringResources.GetString(159217), StringResources.GetString(159224));
      if (Firmware.EndsWith(StringResources.GetString(159231)))
        Firmware = Firmware.Replace(StringResources.GetString(159231), StringResources.GetString(159238));
      if (Firmware.EndsWith(StringResources.GetString(159245)))
        Firmware = Firmware.Replace(StringResources.GetString(159245), StringResources.GetString(159252));
      // These seven replacements always run, in this order. Each works on the output of the
      // previous one, so reordering them can change the final text that is parsed.
      Firmware = Firmware.Replace(StringResources.GetString(64946), StringResources.GetString(509));
      Firmware = Firmware.Replace(StringResources.GetString(64888), StringResources.GetString(159259));
      Firmware = Firmware.Replace(StringResources.GetString(64891), StringResources.GetString(45591));
      Firmware = Firmware.Replace(StringResources.GetString(37277), StringResources.GetString(159264));
      Firmware = Firmware.Replace(StringResources.GetString(46047), StringResources.GetString(159269));
      Firmware = Firmware.Replace(StringResources.GetString(46050), StringResources.GetString(159274));
      Firmware = Firmware.Replace(StringResources.GetString(28752), StringResources.GetString(22729));
      // The invariant culture makes parsing independent of the user's regional decimal separator.
      return Common.doubleTryParse(Firmware, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Maps a folder drop-down position to its localized text. Indices 0 through 19 have entries.
    /// Any other value, including negatives, returns an empty string instead of throwing.
    /// </summary>
    internal static string GetFolderNameDropDownValues(int Index)
    {
      switch (Index)
      {
        case 0:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159279)), StringResources.GetString(159316));
        case 1:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159329)), StringResources.GetString(159368));
        case 2:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157610)), StringResources.GetString(159377));
        case 3:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157660)), StringResources.GetString(159390));
        case 4:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157710)), StringResources.GetString(159401));
        case 5:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157796)), StringResources.GetString(159410));
        case 6:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157842)), StringResources.GetString(159423));
        case 7:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157888)), StringResources.GetString(159434));
        case 8:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(157922)), StringResources.GetString(159443));
        case 9:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158109)), StringResources.GetString(159450));
        case 10:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(158041)), StringResources.GetString(159459));
        case 11:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159466)), StringResources.GetString(159503));
        case 12:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159516)), StringResources.GetString(159549));
        case 13:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159574)), StringResources.GetString(159611));
        case 14:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159640)), StringResources.GetString(159669));
        case 15:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159690)), StringResources.GetString(159727));
        case 16:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159748)), StringResources.GetString(159787));
        case 17:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159810)), StringResources.GetString(159849));
        case 18:
          // Index 18 uses the same key pair as the last file-name entry, so both drop-downs show
          // identical text there.
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159128)), StringResources.GetString(159167));
        case 19:
          return Common.f(InternalConstants.ResM.GetString(StringResources.GetString(159872)), StringResources.GetString(159917));
        default:
          return "";
      }
    }

    /// <summary>
    /// Maps three exact codes to dash styles and checks them in the order 255, 245, 127.
    /// </summary>
    internal static ChartDashStyle GetLineStyle(int Index)
    {
      if (Index == 255)
        return ChartDashStyle.Dash;
      if (Index == 245)
        return ChartDashStyle.DashDot;
      // Any code other than the three listed falls through to NotSet. For example, 200 or 0
      // returns ChartDashStyle.NotSet.
      return Index == 127 ? ChartDashStyle.DashDotDot : ChartDashStyle.NotSet;
    }
  }
}
