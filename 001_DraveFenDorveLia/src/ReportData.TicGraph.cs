/*
 * Builds the table behind a temperature chart, and holds setters for the report's chart images and
 * a display flag. TicGraphData samples every eighth entry of Days.DayStats into rows with the
 * daily maximum and minimum temperatures. It then fills four more columns with alarm levels read
 * from Days.AlarmSettings. The image setters pass each incoming chart through AppLogic.resizeImage
 * before storing the result on the report.
 */
using System;
using System.Drawing;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class ReportData
    {
        /// <summary>
        /// Marked as a data-source select method, so a designer-bound data source can call it to
        /// fetch the rows.
        /// </summary>
        [System.ComponentModel.DataObjectMethod(System.ComponentModel.DataObjectMethodType.Select)]
        public System.Data.DataTable TicGraphData()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // Declare DataRow and DataColumn variables.
            System.Data.DataColumn tableColumn;
            System.Data.DataRow tableRow;

            // Create new DataColumn, set DataType,
            // ColumnName and add to DataTable.    
            tableColumn = new System.Data.DataColumn("id", typeof(System.Int32));
            // Set the ColumnName to "id".					
            tableColumn.ColumnName = "id";
            // Add the Column to the DataColumnCollection.
            dataTable.Columns.Add(tableColumn);

            // Create second column.
            tableColumn = new System.Data.DataColumn("measurement1", typeof(System.Double));
            tableColumn.ColumnName = "measurement1";
            // Nullable so that padding rows past the end of DayStats can hold DBNull, which leaves
            // gaps in the plotted series instead of zeros.
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);

            // Create third column.
            tableColumn = new System.Data.DataColumn("measurement2", typeof(System.Double));
            tableColumn.ColumnName = "measurement2";
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);

            tableColumn = new System.Data.DataColumn("measurement3", typeof(System.Double));
            tableColumn.ColumnName = "measurement3";
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);

            tableColumn = new System.Data.DataColumn("measurement4", typeof(System.Double));
            tableColumn.ColumnName = "measurement4";
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);

            tableColumn = new System.Data.DataColumn("measurement5", typeof(System.Double));
            tableColumn.ColumnName = "measurement5";
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);

            tableColumn = new System.Data.DataColumn("measurement6", typeof(System.Double));
            tableColumn.ColumnName = "measurement6";
            tableColumn.AllowDBNull = true;
            dataTable.Columns.Add(tableColumn);



            // The index span is at least 1840, stepped by 8, which gives 230 rows; with 2000 day
            // entries the span becomes 2000, which gives 250 rows.
            int rowcount = 1840;
            if (Days.DayStats.Count > 1840)
            {
                rowcount = Days.DayStats.Count;
            }
            // Example: with 100 entries, indices 0, 8, ..., 96 carry data (13 rows, ids 1, 9, ...,
            // 97), and indices 104 to 1832 become padding rows with the same id pattern.
            for (int i = 0; i < rowcount; i = i + 8)
            {
                tableRow = dataTable.NewRow();
                if (i < Days.DayStats.Count)
                {
                    tableRow["id"] = i + 1;
                    tableRow["measurement1"] = (double?)Days.DayStats[i].DayMaxTemperature;
                    tableRow["measurement2"] = (double?)Days.DayStats[i].DayMinTemperature;
                    // The limits come from the first sensor only, and the int cast truncates them
                    // to whole numbers before they are compared.
                    int HighLimit = (int)DraveFenInfo.Sensors[0].UpperAlert;
                    int LowLimit = (int)DraveFenInfo.Sensors[0].LowerAlert;
                    if (DocumentScale != SENSOR_SCALE.FAHRENHEIT)
                    {
                        HighLimit = (int)DraveFenInfo.Sensors[0].UpperAlert;
                        LowLimit = (int)DraveFenInfo.Sensors[0].LowerAlert;
                    }
                    // These comparisons decide whether each limit column is filled here, but the
                    // alarm settings written after this branch replace all four values in every
                    // row.
                    if (Days.DayStats[i].DayMaxTemperature < HighLimit)
                    {
                        tableRow["measurement3"] = HighLimit;
                    }
                    if (Days.DayStats[i].DayMinTemperature < HighLimit)
                    {
                        tableRow["measurement4"] = HighLimit;
                    }
                    if (Days.DayStats[i].DayMaxTemperature > LowLimit)
                    {
                        tableRow["measurement5"] = LowLimit;
                    }
                    if (Days.DayStats[i].DayMinTemperature > LowLimit)
                    {
                        tableRow["measurement6"] = LowLimit;
                    }
                }
                else
                {
                    tableRow["id"] = i + 1;
                    tableRow["measurement1"] = System.DBNull.Value;
                    tableRow["measurement2"] = System.DBNull.Value;
                }
                // Runs for every row, with data or padding, so each row ends with the four alarm
                // levels: AlarmSettings entries 2 and 3 in measurement3 and measurement4, and
                // entries 0 and 1 in measurement5 and measurement6.
                tableRow["measurement3"] = Convert.ToDouble(Days.AlarmSettings[2]);
                tableRow["measurement4"] = Convert.ToDouble(Days.AlarmSettings[3]);
                tableRow["measurement5"] = Convert.ToDouble(Days.AlarmSettings[0]);
                tableRow["measurement6"] = Convert.ToDouble(Days.AlarmSettings[1]);
                dataTable.Rows.Add(tableRow);
            }

            return dataTable;
        }
        /// <summary>
        /// The report keeps whatever AppLogic.resizeImage returns for the whole-period chart, not
        /// the image it was handed.
        /// </summary>
        internal void UpdateImage(Image ChartEMF)
        {
            ChartImage = AppLogic.resizeImage(ChartEMF);
        }
        /// <summary>
        /// Works the same way as UpdateImage, but for the per-day chart held in DayChartImage.
        /// </summary>
        internal void UpdateDayImage(Image ChartEMF)
        {
            DayChartImage = AppLogic.resizeImage(ChartEMF);
        }
        /// <summary>
        /// Only records the flag; nothing in this method rebuilds the table or the chart images.
        /// </summary>
        internal void UpdateValidated(bool ShowValidated)
        {
            showvalid = ShowValidated;
        }
    }
}
