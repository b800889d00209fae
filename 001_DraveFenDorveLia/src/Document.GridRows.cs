/*
 * Builds display rows for the logger data grids and keeps grid presentation and the chart status
 * bar in step with the document's readings. PopulateRow copies one source reading into a target
 * table, converting timestamps through ProductInfo and, when asked, deriving 0/1 flag columns from
 * attribute bits and sensor limits. SetComments writes comment text into the Readings table by
 * position. The grid methods reset row colours, and ChartCursorMoved turns a chart cursor position
 * into time and value text on a StatusStrip found among the open forms.
 */
namespace DraveFen.DorveLia;

using System;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using System.Data;
using System.Linq;
using System.Text;
using Telerik.WinControls.Primitives;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.RadDock;
using System.Security.Cryptography;
using Singletons;

public partial class Document : DocumentBase
{
    /// <summary>
    /// Appends exactly one row to Table per call; a source cell of the wrong type for the DateTime
    /// or double casts below throws InvalidCastException before anything is added.
    /// </summary>
    internal void PopulateRow(DataRow row, ref DataTable Table, bool NeedEvents, bool FlagColumns)
    {
        DataRow newrow = Table.NewRow();
        newrow[IntTable.GetEnumValue(29888)] = row[IntTable.GetEnumValue(29892)];
        // Both timestamps pass through InfoDateConverter with ProductInfo rather than being copied
        // raw, so the target table holds converted times.
        newrow[IntTable.GetEnumValue(29896)] = InfoDateConverter.Convert((DateTime)row[IntTable.GetEnumValue(29900)], ProductInfo);
        newrow[IntTable.GetEnumValue(29904)] = InfoDateConverter.Convert((DateTime)row[IntTable.GetEnumValue(29908)], ProductInfo);
        newrow[IntTable.GetEnumValue(29912)] = row[IntTable.GetEnumValue(29916)];
        newrow[IntTable.GetEnumValue(29920)] = row[IntTable.GetEnumValue(29924)];
        newrow[IntTable.GetEnumValue(29928)] = row[IntTable.GetEnumValue(29932)];
        newrow[IntTable.GetEnumValue(29936)] = row[IntTable.GetEnumValue(29940)];
        newrow[IntTable.GetEnumValue(29944)] = row[IntTable.GetEnumValue(29948)];

        // NeedEvents picks the column layout: three extra columns are copied when true and a
        // single different column otherwise, so Table must have the matching schema.
        if (NeedEvents)
        {
            newrow[IntTable.GetEnumValue(29952)] = row[IntTable.GetEnumValue(29956)];
            newrow[IntTable.GetEnumValue(29960)] = row[IntTable.GetEnumValue(29964)];
            newrow[IntTable.GetEnumValue(29968)] = row[IntTable.GetEnumValue(29972)];
        }
        else
        {
            newrow[IntTable.GetEnumValue(29976)] = row[IntTable.GetEnumValue(29980)];
        }

        if (FlagColumns)
        {
            // Each flag is 1 when the attribute value ANDed with a mask from IntTable exceeds a
            // threshold from IntTable, otherwise 0.
            newrow[IntTable.GetEnumValue(29984)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(29988)] & IntTable.GetEnumValue(29992)) > IntTable.GetEnumValue(29996) ? 1 : 0;
            newrow[IntTable.GetEnumValue(30000)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30004)] & IntTable.GetEnumValue(30008)) > IntTable.GetEnumValue(30012) ? 1 : 0;
            newrow[IntTable.GetEnumValue(30016)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30020)] & IntTable.GetEnumValue(30024)) > IntTable.GetEnumValue(30028) ? 1 : 0;
            newrow[IntTable.GetEnumValue(30032)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30036)] & IntTable.GetEnumValue(30040)) > IntTable.GetEnumValue(30044) ? 1 : 0;
            newrow[IntTable.GetEnumValue(30048)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30052)] & IntTable.GetEnumValue(30056)) > IntTable.GetEnumValue(30060) ? 1 : 0;
            newrow[IntTable.GetEnumValue(30064)] = ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30068)] & IntTable.GetEnumValue(30072)) > IntTable.GetEnumValue(30076) ? 1 : 0;
            // These two columns get fixed values rather than values from the source row.
            newrow[IntTable.GetEnumValue(30080)] = IntTable.GetEnumValue(30084);
            newrow[IntTable.GetEnumValue(30088)] = IntTable.GetEnumValue(30092);
            if (HasHumidity)
            {
                // The inner test is 1 when the reading is below the sensor's rated minimum, NaN
                // included since !(NaN >= min) is true; the column gets 1 only when that result
                // equals the value from IntTable.
                newrow[IntTable.GetEnumValue(30096)] = ((!((double)row[IntTable.GetEnumValue(30100)] >= ProductSensorLowerRatedReader.GetMinimum(ProductInfo.Sensors[IntTable.GetEnumValue(30104)])) ? 1 : 0) == IntTable.GetEnumValue(30108)) ? 1 : 0;
                newrow[IntTable.GetEnumValue(30112)] = ((!((double)row[IntTable.GetEnumValue(30116)] <= SensorMaximum.GetMaximum(ProductInfo.Sensors[IntTable.GetEnumValue(30120)])) ? 1 : 0) == IntTable.GetEnumValue(30124)) ? 1 : 0;
            }

            // Uses the sensor at SensorIndex, unlike the humidity checks; when the reading is
            // below its minimum and the masked attributes do not exceed the threshold, it copies a
            // column already set earlier in newrow, else stores a constant, so this must run after
            // that column is filled.
            newrow[IntTable.GetEnumValue(30128)] = !((double)row[IntTable.GetEnumValue(30132)] >= ProductSensorLowerRatedReader.GetMinimum(ProductInfo.Sensors[SensorIndex])) && ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30136)] & IntTable.GetEnumValue(30140)) <= IntTable.GetEnumValue(30144)
                ? newrow[IntTable.GetEnumValue(30148)]
                : IntTable.GetEnumValue(30152);
            // Mirrors the minimum check with the branches swapped: a reading within the maximum,
            // or one flagged by the attribute mask, gets the constant, and only an unflagged
            // over-maximum reading copies the earlier column.
            newrow[IntTable.GetEnumValue(30156)] = (double)row[IntTable.GetEnumValue(30160)] <= SensorMaximum.GetMaximum(ProductInfo.Sensors[SensorIndex]) || ((int)(READING_ATTRIBUTES)row[IntTable.GetEnumValue(30164)] & IntTable.GetEnumValue(30168)) > IntTable.GetEnumValue(30172)
                ? IntTable.GetEnumValue(30180)
                : newrow[IntTable.GetEnumValue(30176)];
        }

        Table.Rows.Add(newrow);

    }

    internal void RefreshDaySummary()
    {
        LoggerDaysGrid.TableElement.AlternatingRowColor = InternalConstants.AlternatingGridRow;
    }

    internal void RefreshGrid()
    {
        LoggerDataGrid.TableElement.AlternatingRowColor = InternalConstants.AlternatingGridRow;
    }

    private void RowFormatting(object sender, RowFormattingEventArgs e)
    {
        // Clears any back colour set directly on the row element, so the theme and the alternating
        // colour from RefreshGrid or RefreshDaySummary decide the background.
        e.RowElement.ResetValue(LightVisualElement.BackColorProperty);
    }

    private void SetComments()
    {
        // Comment indexes are shifted by a constant from IntTable to get the Readings row
        // position; an index outside the table throws.
        foreach (Comment item in Comments.Entries)
            Readings.Rows[item.Index - IntTable.GetEnumValue(30184)][IntTable.GetEnumValue(30188)] = ObjectConvertToString.Convert(item.Text);
    }

    private void ChartCursorMoved(double x, double y1, double y2)
    {
        // The status bar is looked up by form position and control name; if it is missing or not a
        // StatusStrip, the method updates nothing.
        var status = Application.OpenForms[IntTable.GetEnumValue(30192)].Controls[StringTable.GetString(30569)] as StatusStrip;

        if (status != null)
        {
            // Converts the cursor x to ticks snapped to whole log intervals: for example, if x /
            // loginterval plus the added term is 4.7, the int cast gives 4 and the offset is 4 *
            // loginterval ticks.
            TimeSpan offset = new TimeSpan((int)(x / loginterval + loginterval / (uint)IntTable.GetEnumValue(30196)) * (long)loginterval);

            // Outside real time the status shows the elapsed offset; in real time it shows a clock
            // time.
            if (!RealTime)
            {
                status.Items[IntTable.GetEnumValue(30200)].Text = StringTable.GetString(19475) + ParsingFormatTimeSpan.Format(offset, IntTable.GetEnumValue(30204) != 0);
            }
            else
            {
                ToolStripItem timeItem = status.Items[IntTable.GetEnumValue(30208)];
                // Adds the offset to the timestamp in one cell of charttable, converts it, then
                // formats it with the user's chart date and time formats joined by a separator.
                DateTime time = InfoDateConverter.Convert((DateTime)charttable.Rows[IntTable.GetEnumValue(30212)][IntTable.GetEnumValue(30216)] + offset, ProductInfo);
                timeItem.Text = StringTable.GetString(19475) + time.ToString(ChartOptionsDateFormatGetter.GetDateFormat(UserProfileInstanceGetter.GetInstance().ChartOptions) + StringTable.GetString(17924) + ChartOptionsTimeFormatGetter.GetTimeFormat(UserProfileInstanceGetter.GetInstance().ChartOptions));
            }

            if (HasHumidity)
            {
                ToolStripItem valueItem = status.Items[IntTable.GetEnumValue(30220)];
                string[] parts = new string[IntTable.GetEnumValue(30224)];
                // The existing item text is one of the pieces, so the result extends that text
                // with labelled y1 and y2 values rather than replacing it.
                parts[IntTable.GetEnumValue(30228)] = valueItem.Text;
                parts[IntTable.GetEnumValue(30232)] = StringTable.GetString(19475);
                parts[IntTable.GetEnumValue(30236)] = InternalConstants.ResM.GetString(StringTable.GetString(30598));
                parts[IntTable.GetEnumValue(30240)] = y1.ToString(StringTable.GetString(27868));
                parts[IntTable.GetEnumValue(30244)] = StringTable.GetString(19475);
                parts[IntTable.GetEnumValue(30248)] = InternalConstants.ResM.GetString(StringTable.GetString(30633));
                parts[IntTable.GetEnumValue(30252)] = y2.ToString(StringTable.GetString(27868));
                valueItem.Text = string.Concat(parts);
            }
            else
            {
                ToolStripItem valueItem = status.Items[IntTable.GetEnumValue(30256)];
                // Without humidity only y1 is appended, using the same label and number format as
                // the humidity branch.
                valueItem.Text = valueItem.Text + StringTable.GetString(19475) + InternalConstants.ResM.GetString(StringTable.GetString(30598)) + y1.ToString(StringTable.GetString(27868));
            }
        }
    }
}
