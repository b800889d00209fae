/*
 * Builds a legend string from one data row, with a layout chosen by the TimeLegend setting in the
 * chart options. Both counters are read from the row first. TimeLegend is then checked against
 * zero and against values from A.IntTable.GetEnumValue in turn. The first match joins row fields,
 * A.StringTable entries and the counters with string.Concat, and a setting that matches none
 * yields an empty string.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls;

namespace DraveFen.DorveLia
{
  internal sealed partial class Functions         // Contains functions and procedures used by the Analyzer
  {
    /// <summary>
    /// The (int) casts unbox directly, so the row values they read must be boxed ints; DBNull or
    /// another type, such as long, throws InvalidCastException.
    /// </summary>
    internal static string LegendText(System.Data.DataRow row, ChartOptions GraphOptions)
    {
      int Temp1;
      int Temp2;      
      
      // Both reads run before TimeLegend is checked, so a bad value throws even when the method
      // would return empty text. Temp1 appears only in the eight-part layouts.
      Temp1 = (int) row[A.IntTable.GetEnumValue(154156)];
      Temp2 = (int) row[A.IntTable.GetEnumValue(154160)];
      
      // Zero is tested first, so it wins even if a later lookup also returns zero.
      if (GraphOptions.TimeLegend == 0)
      {
        // Convert.ToInt32 accepts any convertible value, unlike the casts above. Below the
        // threshold the five-part layout is built; at or above it, one field alone is returned.
        if (Convert.ToInt32(row[A.IntTable.GetEnumValue(154164)]) < A.IntTable.GetEnumValue(154168))
        {
          string[] LegendStrings = new string[5];
          // Parts are joined with no added spacing. With fields "A" and "B" and Temp2 = 7, the
          // result is "A", string 17924, "B", string 18602, "7". Convert.ToString turns DBNull
          // into an empty string.
          LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154180)]);
          LegendStrings[1] = A.StringTable.GetString(17924);
          LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154192)]);
          LegendStrings[3] = A.StringTable.GetString(18602);
          LegendStrings[4] = Temp2.ToString();
          return string.Concat(LegendStrings);
        }
        else
        {
          return Convert.ToString(row[A.IntTable.GetEnumValue(154204)]);
        }
      }

      // Each check compares against its own lookup, in this order, and the first equal value
      // decides the layout.
      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154208))
      {
        string[] LegendStrings = new string[5];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154220)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154232)]);
        LegendStrings[3] = A.StringTable.GetString(18602);
        LegendStrings[4] = Temp2.ToString();
        return string.Concat(LegendStrings);
      }

      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154244))
      {
        string[] LegendStrings = new string[5];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154256)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154268)]);
        LegendStrings[3] = A.StringTable.GetString(18602);
        LegendStrings[4] = Temp2.ToString();
        return string.Concat(LegendStrings);
      }

      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154280))
      {
        string[] LegendStrings = new string[5];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154292)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154304)]);
        LegendStrings[3] = A.StringTable.GetString(18602);
        LegendStrings[4] = Temp2.ToString();
        return string.Concat(LegendStrings);
      }

      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154316))
      {
        // Adds a second 17924 separator, then text from InternalConstants.ResM keyed by string
        // 160683, then Temp1, all placed before the 18602 separator and Temp2.
        string[] LegendStrings = new string[8];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154328)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154340)]);
        LegendStrings[3] = A.StringTable.GetString(17924);
        LegendStrings[4] = InternalConstants.ResM.GetString(A.StringTable.GetString(160683));
        LegendStrings[5] = Temp1.ToString();
        LegendStrings[6] = A.StringTable.GetString(18602);
        LegendStrings[7] = Temp2.ToString();
        return String.Concat(LegendStrings);
      }

      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154364))
      {
        string[] LegendStrings = new string[8];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154376)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154388)]);
        LegendStrings[3] = A.StringTable.GetString(17924);
        LegendStrings[4] = InternalConstants.ResM.GetString(A.StringTable.GetString(160683));
        LegendStrings[5] = Temp1.ToString();
        LegendStrings[6] = A.StringTable.GetString(18602);
        LegendStrings[7] = Temp2.ToString();
        return String.Concat(LegendStrings);
      }

      if ((int) GraphOptions.TimeLegend == A.IntTable.GetEnumValue(154412))
      {
        string[] LegendStrings = new string[8];
        LegendStrings[0] = Convert.ToString(row[A.IntTable.GetEnumValue(154424)]);
        LegendStrings[1] = A.StringTable.GetString(17924);
        LegendStrings[2] = Convert.ToString(row[A.IntTable.GetEnumValue(154436)]);
        LegendStrings[3] = A.StringTable.GetString(17924);
        LegendStrings[4] = InternalConstants.ResM.GetString(A.StringTable.GetString(160683));
        LegendStrings[5] = Temp1.ToString();
        LegendStrings[6] = A.StringTable.GetString(18602);
        LegendStrings[7] = Temp2.ToString();
        return String.Concat(LegendStrings);
      }

      // Reached when TimeLegend is nonzero and equals none of the looked-up values.
      return "";
    }
  }
}
