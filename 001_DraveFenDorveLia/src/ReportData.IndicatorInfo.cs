/*
 * Builds the indicator section of a report as a new DataTable, exposed as a data-source select
 * method through the DataObjectMethod attribute. Column names, row positions, cell indexes and
 * labels all come from lookups into the shared string, integer and resource tables, so the layout
 * lives in those tables rather than in this code. Each pass of the loop creates one row, and the
 * loop index decides which one of several settings (limits and channel type, log interval, and the
 * two alarm durations) is written into it. Every value is read from DraveFenInfo and its first
 * sensor.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.ComponentModel;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// Select method required by reporter
        /// </summary>
        /// <returns>a datatable holding indicator data</returns>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public DataTable GetIndicatorInfo()
        {
            DataTable theTable = new DataTable();

            // The helper prepares the table before the two string columns are added, so those
            // columns come after whatever it sets up.
            UtilityMethods.InitDataTable(theTable, Singletons.StringTable.GetString(167108));
            System.Data.DataColumn upper = theTable.Columns.Add(Singletons.StringTable.GetString(167135), typeof(string));
            System.Data.DataColumn lower = theTable.Columns.Add(Singletons.StringTable.GetString(167154), typeof(string));

            // The alarm duration is converted to fractional hours here, so any part of an hour
            // reaches the TimeSpan shown in the report.
            double incMagAlarms = Convert.ToDouble(DraveFenInfo.IncMagAlarmSeconds) / 3600;
            // For example, 5400 seconds gives 1.5 hours, which TimeSpan.FromHours later turns into
            // 1:30:00.
            double decMagAlarms = Convert.ToDouble(DraveFenInfo.DecMagAlarmSeconds) / 3600;

            // One row is added per pass, so the row count equals the table value; a pass whose
            // index matches no branch adds an empty row.
            for (int j = 0; j < Singletons.IntTable.GetEnumValue(162344); j += 1)
            {
                System.Data.DataRow newRow = theTable.NewRow();
                if (j == 0)
                {
                    newRow[Singletons.IntTable.GetEnumValue(162168)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(42727));
                    // Reads Sensors[0], so at least one sensor must exist; the upper and lower
                    // limits are joined into one cell with unit labels and tab separators.
                    newRow[Singletons.IntTable.GetEnumValue(162172)] = tab
                        + FormatValue(this.DraveFenInfo.Sensors[0].UpperLimit, Singletons.IntTable.GetEnumValue(162188))
                        + InternalConstants.ResM.GetString(Singletons.StringTable.GetString(167173))
                        + tab
                        + FormatValue(this.DraveFenInfo.Sensors[0].LowerLimit, Singletons.IntTable.GetEnumValue(162204))
                        + InternalConstants.ResM.GetString(Singletons.StringTable.GetString(167210))
                        + tab;

                    // A humidity device is labelled as such whatever its external channel count,
                    // because this test comes first.
                    if (DraveFenInfo.DeviceType == ChannelType.Humidity)
                    {
                        // The label is appended to the text read back from a cell of the new row;
                        // an unset cell holds DBNull, whose ToString is empty, so the label then
                        // stands alone.
                        newRow[Singletons.IntTable.GetEnumValue(162220)] = newRow[Singletons.IntTable.GetEnumValue(162224)]?.ToString()
                            + InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32096));
                    }
                    else if (DraveFenInfo.ExternalChannelsCount > 0)
                    {
                        newRow[Singletons.IntTable.GetEnumValue(162232)] = newRow[Singletons.IntTable.GetEnumValue(162236)]?.ToString()
                            + InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32135));
                    }
                    else if (DraveFenInfo.ExternalChannelsCount == 0)
                    {
                        newRow[Singletons.IntTable.GetEnumValue(162240)] = newRow[Singletons.IntTable.GetEnumValue(162244)]?.ToString()
                            + InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32172));
                    }
                    else
                    {
                        // Divides the channel count by a table value and rounds it to a
                        // table-given number of digits; the label chosen by the threshold
                        // comparison is appended together with the ratio.
                        double channelRatio = Math.Round(DraveFenInfo.ExternalChannelsCount / Singletons.IntTable.GetDoubleValue(162280), Singletons.IntTable.GetEnumValue(162288));
                        newRow[Singletons.IntTable.GetEnumValue(162248)] = newRow[Singletons.IntTable.GetEnumValue(162260)]?.ToString()
                            + (DraveFenInfo.ExternalChannelsCount > Singletons.IntTable.GetEnumValue(162268)
                                ? InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32135))
                                : InternalConstants.ResM.GetString(Singletons.StringTable.GetString(32172)))
                            + Singletons.StringTable.GetString(17924)
                            + channelRatio.ToString()
                            + Singletons.StringTable.GetString(32211);
                    }
                }
                if (j == Singletons.IntTable.GetEnumValue(162296))
                {
                    newRow[Singletons.IntTable.GetEnumValue(162300)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(138287));
                    newRow[Singletons.IntTable.GetEnumValue(162304)] = tab + Convert.ToString(DraveFenInfo.LogInterval);
                }
                if (j == Singletons.IntTable.GetEnumValue(162308))
                {
                    newRow[Singletons.IntTable.GetEnumValue(162312)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(167247));
                    // The boolean argument is true whenever the table value is nonzero; it is
                    // passed straight to the formatting helper.
                    newRow[Singletons.IntTable.GetEnumValue(162316)] = tab + UtilityMethods.ToString(TimeSpan.FromHours(incMagAlarms), Singletons.IntTable.GetEnumValue(162320) != 0);
                }
                if (j == Singletons.IntTable.GetEnumValue(162324))
                {
                    newRow[Singletons.IntTable.GetEnumValue(162328)] = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(167288));
                    newRow[Singletons.IntTable.GetEnumValue(162332)] = tab + UtilityMethods.ToString(TimeSpan.FromHours(decMagAlarms), Singletons.IntTable.GetEnumValue(162336) != 0);
                }

                // The row is added even when no branch filled it, which keeps row positions fixed.
                theTable.Rows.Add(newRow);
            }
            // Each call builds and returns a fresh table, so nothing is shared between calls.
            return theTable;
        }
    }
}
