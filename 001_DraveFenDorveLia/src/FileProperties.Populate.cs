/*
 * Fills the read-only properties grid of the FileProperties form with a summary of the document
 * shown in a docking host window. It reads the window's Document and its ProductInfo, then adds
 * rows to the three-column grid: bold HTML label, main value and an optional second-sensor value.
 * TIC20 and TICT devices get day-count, extreme and alarm rows, while other devices get reading
 * counts, first and last reading times, and rated and recorded ranges. A download-time row
 * follows, shifted by the chosen display time zone. Finally the grid drops its third column when
 * unused and is locked against editing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using DraveFen;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class FileProperties : RadForm
    {
        /// <summary>
        /// Expects window.Content to be a Document, since the cast throws otherwise, and its
        /// ProductInfo to have at least one sensor, because sensor 0 is read before any branch.
        /// </summary>
        private void PopulateFileProperties(Telerik.WinControls.UI.Docking.HostWindow window)
        {
            // Hides both headers so the grid reads as a plain label and value list rather than a
            // table.
            PropertiesList.ShowColumnHeaders = false;
            PropertiesList.ShowRowHeaderColumn = false;
            PropertiesList.TableElement.RowHeight = 24;

            // Labels are wrapped in these tags and shown bold because the label column has HTML
            // rendering turned on; numbers use one decimal, so 12.34 becomes "12.3".
            const string labelStart = "<html><b>";
            const string labelEnd = "</b></html>";
            const string numberFormat = "0.0";

            Document document = (Document)window.Content;
            ProductInfo ltl = document.ProductInfo;
            var mySensors = ltl.Sensors;

            // Date and time formats from the chart options are joined with a space and reused for
            // every timestamp row, including download time.
            string format = UserProfile.Instance.ChartOptions.DateFormat + " " + UserProfile.Instance.ChartOptions.TimeFormat;
            // Index of the last statistics entry of the first sensor. With an empty Statistics
            // list this is -1, which the recorded-range row and the USB_TEMP/USB_WIND highest and
            // lowest rows check before using it.
            int statIndex = mySensors[0].Statistics.Count - 1;

            // Column order fixes the cell indexes used below: 0 is the label, 1 the main value, 2
            // the value of the second sensor, shown with the humidity unit.
            GridViewTextBoxColumn colChannelName = new GridViewTextBoxColumn();
            colChannelName.DisableHTMLRendering = false;
            GridViewTextBoxColumn colChannelLowestValue = new GridViewTextBoxColumn();
            GridViewTextBoxColumn colChannelHighestValue = new GridViewTextBoxColumn();

            PropertiesList.Columns.Add(colChannelName);
            PropertiesList.Columns.Add(colChannelLowestValue);
            PropertiesList.Columns.Add(colChannelHighestValue);

            GridViewRowInfo newRow;

            newRow = PropertiesList.Rows.AddNew();
            newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_Model").Replace("{0}", InternalConstants.ProductName) + labelEnd;
            // Falls back to the DeviceType enum name when ProductID is an empty string.
            newRow.Cells[1].Value = ltl.ProductID.Length > 0 ? ltl.ProductID : ltl.DeviceType.ToString();
            newRow.Cells[2].Value = "";

            newRow = PropertiesList.Rows.AddNew();
            newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_SerialNumber") + labelEnd;
            newRow.Cells[1].Value = ltl.SerialNumber;
            newRow.Cells[2].Value = "";

            newRow = PropertiesList.Rows.AddNew();
            newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_UserId") + labelEnd;
            // SensorIndex 0 shows UserInfo; any other index shows UserInfo2.
            newRow.Cells[1].Value = document.SensorIndex == 0 ? ltl.UserInfo : ltl.UserInfo2;
            newRow.Cells[2].Value = "";

            // An empty row with zero border widths on all three cells acts as a visual spacer
            // between the identity rows and the data rows.
            newRow = PropertiesList.Rows.AddNew();
            newRow.Cells[0].Value = "";
            newRow.Cells[0].Style.BorderWidth = 0f;
            newRow.Cells[1].Value = "";
            newRow.Cells[1].Style.BorderWidth = 0f;
            newRow.Cells[2].Value = "";
            newRow.Cells[2].Style.BorderWidth = 0f;

            DateTime downloadTime;
            int configurationOffset, downloadOffset;
            // TIC20 and TICT files are summarised by days and alarms; every other device type
            // takes the readings and ranges branch.
            if (ltl.DeviceType == DEVICE_TYPE.TIC20 || ltl.DeviceType == DEVICE_TYPE.TICT)
            {
                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_Days") + labelEnd;
                GridViewCellInfo daysCell = newRow.Cells[1];
                string alarm1Label, alarm2Label, alarm3Label, alarm4Label;
                int dayCount = document.TicDaySummary.DayStats.Count;
                daysCell.Value = dayCount.ToString();
                newRow.Cells[2].Value = "";

                if (statIndex != -1)
                {
                    newRow = PropertiesList.Rows.AddNew();
                    newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_Highest") + labelEnd;
                    // Highest and lowest here come from sensor 0's last statistics entry and use
                    // the unit of the user profile's Scale, not the document's scale.
                    newRow.Cells[1].Value = mySensors[0].Statistics[statIndex].Highest.ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                    newRow.Cells[2].Value = "";

                    newRow = PropertiesList.Rows.AddNew();
                    newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_Lowest") + labelEnd;
                    newRow.Cells[1].Value = mySensors[0].Statistics[statIndex].Lowest.ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                    newRow.Cells[2].Value = "";
                }

                // Default alarm labels; a TICT device renames all four to thresholds.
                alarm1Label = "Alarm 1";
                alarm2Label = "Alarm 2";
                alarm3Label = "Alarm 3";
                alarm4Label = "Alarm 4";
                if (ltl.DeviceType == DEVICE_TYPE.TICT)
                {
                    alarm1Label = "Threshold 1";
                    alarm2Label = "Threshold 2";
                    alarm3Label = "Threshold 3";
                    alarm4Label = "Threshold 4";
                }

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + alarm1Label + labelEnd;
                // The prefix is ">" only when the control equals UPPER_ALARM and "<" for any other
                // value, so UPPER_ALARM with threshold 8.0 shows ">8.0" plus the unit. These four
                // rows read indexes 0 to 3 of AlertControl and AlertThreshold.
                newRow.Cells[1].Value = (object.Equals(ltl.AlertControl[0], ALERT_CONTROL.UPPER_ALARM) ? ">" : "<") + ltl.AlertThreshold[0].ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                newRow.Cells[2].Value = "";

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + alarm2Label + labelEnd;
                newRow.Cells[1].Value = (object.Equals(ltl.AlertControl[1], ALERT_CONTROL.UPPER_ALARM) ? ">" : "<") + ltl.AlertThreshold[1].ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                newRow.Cells[2].Value = "";

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + alarm3Label + labelEnd;
                newRow.Cells[1].Value = (object.Equals(ltl.AlertControl[2], ALERT_CONTROL.UPPER_ALARM) ? ">" : "<") + ltl.AlertThreshold[2].ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                newRow.Cells[2].Value = "";

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + alarm4Label + labelEnd;
                newRow.Cells[1].Value = (object.Equals(ltl.AlertControl[3], ALERT_CONTROL.UPPER_ALARM) ? ">" : "<") + ltl.AlertThreshold[3].ToString(numberFormat) + GetTemperatureUnitText(UserProfile.Instance.Scale);
                newRow.Cells[2].Value = "";
            }
            else
            {
                // In multi-sensor mode only the selected sensor is described, so the second-sensor
                // cells stay empty.
                bool multi = document.MultiSensor;
                short sensorIdx = document.SensorIndex;
                uint count;
                // The readings row is added only when there is at least one reading.
                if (ltl.NumOfReadings > 0u)
                {
                    newRow = PropertiesList.Rows.AddNew();
                    newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_Readings") + labelEnd;
                    count = ltl.NumOfReadings;
                    newRow.Cells[1].Value = count.ToString();
                    newRow.Cells[2].Value = "";
                }
                // NumberOfMarkedReadings is called once to decide on the row and again to fill it.
                if (NumberOfMarkedReadings(document) > 0u)
                {
                    newRow = PropertiesList.Rows.AddNew();
                    newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_MarkedReadings") + labelEnd;
                    count = NumberOfMarkedReadings(document);
                    newRow.Cells[1].Value = count.ToString();
                    newRow.Cells[2].Value = "";
                }

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_FirstReading") + labelEnd;
                // Raw first and last reading values are turned into DateTime through
                // InfoDateConverter using the product info, then formatted with the shared format.
                DateTime begin = InfoDateConverter.Convert(ltl.FirstReading, ltl);
                newRow.Cells[1].Value = begin.ToString(format);
                newRow.Cells[2].Value = "";

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_LastReading") + labelEnd;
                DateTime end = InfoDateConverter.Convert(ltl.LastReading, ltl);
                newRow.Cells[1].Value = end.ToString(format);
                newRow.Cells[2].Value = "";

                newRow = PropertiesList.Rows.AddNew();
                newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_SensorRange") + labelEnd;
                // The rated range comes from the selected sensor in the document's own scale; the
                // third cell shows sensor 1's range only when the file is not multi-sensor and
                // holds more than one sensor.
                newRow.Cells[1].Value = mySensors[sensorIdx].LowerRated.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_To") + " " + mySensors[sensorIdx].UpperRated.ToString(numberFormat) + " " + GetTemperatureUnitText(document.DocumentScale);
                if (!multi && mySensors.Count > 1)
                {
                    newRow.Cells[2].Value = mySensors[1].LowerRated.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_To") + " " + mySensors[1].UpperRated.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_HumidityUnit");
                }
                else
                {
                    newRow.Cells[2].Value = "";
                }

                if (statIndex != -1)
                {
                    newRow = PropertiesList.Rows.AddNew();
                    newRow.Cells[0].Value = labelStart + InternalConstants.ResM.GetString("FileProperties_RecordedRange") + labelEnd;
                    var stat = mySensors[sensorIdx].Statistics[statIndex];
                    // The range is reported as not available when the lowest value is above the
                    // highest or sensor 0's lowest is NaN; in that case the third cell is left
                    // unset.
                    if (stat.Lowest > stat.Highest || double.IsNaN(mySensors[0].Statistics[statIndex].Lowest))
                    {
                        newRow.Cells[1].Value = InternalConstants.ResM.GetString("FileProperties_RecordedRange") + " " + InternalConstants.ResM.GetString("FileProperties_NotAvailable");
                    }
                    else
                    {
                        newRow.Cells[1].Value = stat.Lowest.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_To") + " " + stat.Highest.ToString(numberFormat) + " " + GetTemperatureUnitText(document.DocumentScale);
                        if (!multi && mySensors.Count > 1)
                        {
                            newRow.Cells[2].Value = mySensors[1].Statistics[statIndex].Lowest.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_To") + " " + mySensors[1].Statistics[statIndex].Highest.ToString(numberFormat) + " " + InternalConstants.ResM.GetString("FileProperties_HumidityUnit");
                        }
                        else
                        {
                            newRow.Cells[2].Value = "";
                        }
                    }
                }
            }

            // A second spacer row separates the device data from the download time.
            newRow = PropertiesList.Rows.AddNew();
            newRow.Cells[0].Value = "";
            newRow.Cells[0].Style.BorderWidth = 0f;
            newRow.Cells[1].Value = "";
            newRow.Cells[1].Style.BorderWidth = 0f;
            newRow.Cells[2].Value = "";
            newRow.Cells[2].Style.BorderWidth = 0f;

            newRow = PropertiesList.Rows.AddNew();
            // This label is plain text without the bold tags, so it renders unbolded.
            newRow.Cells[0].Value = "Download time";
            downloadTime = ltl.Downloaded;
            // Time zones are stored in minutes and multiplied into seconds: a TimeZone of 120
            // gives 7200 seconds, a two-hour shift.
            configurationOffset = ltl.TimeZone * 60;
            downloadOffset = ltl.DownloadedTimeZone * 60;
            // A custom offset chosen on MainForm takes precedence over the profile's display time
            // zone. The cast truncates TotalMinutes before multiplying, so +5:30 gives 330 minutes
            // and 19800 seconds.
            if (MainForm.CustomOffset)
            {
                TimeSpan offset = MainForm.SelectedTimeZone.BaseUtcOffset;
                int offsetSeconds = (int)offset.TotalMinutes * 60;
                downloadTime = downloadTime + TimeSpan.FromSeconds(offsetSeconds);
            }
            else if (UserProfile.Instance.DisplayTimeZone == DISPLAY_TIMEZONE.LT_PROGRAMMING_PC)
            {
                downloadTime = downloadTime + TimeSpan.FromSeconds(configurationOffset);
            }
            else if (UserProfile.Instance.DisplayTimeZone != DISPLAY_TIMEZONE.GMT)
            {
                if (UserProfile.Instance.DisplayTimeZone == DISPLAY_TIMEZONE.LT_EXPORT_PC)
                {
                    downloadTime = downloadTime + TimeSpan.FromSeconds(downloadOffset);
                }
                else if (UserProfile.Instance.DisplayTimeZone == DISPLAY_TIMEZONE.COMPUTERTIME)
                {
                    // The difference between local and UTC now gives this computer's current
                    // offset, applied whatever offset held at download time.
                    downloadTime = downloadTime + (DateTime.Now - DateTime.UtcNow);
                }
            }
            // Only the value cell is set; the third cell of this row gets no value.
            newRow.Cells[1].Value = downloadTime.ToString(format);

            // The third column is removed in exactly the cases where no row fills it: multi-sensor
            // files or files with one sensor. TIC rows never use it either.
            if (document.MultiSensor || mySensors.Count == 1)
            {
                PropertiesList.Columns.RemoveAt(2);
            }
            PropertiesList.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            // Rows[0] always exists because the model row is added unconditionally above.
            PropertiesList.CurrentRow = PropertiesList.Rows[0];
            // Locks the grid as a fixed display: no editing, adding, deleting, reordering,
            // resizing or sorting.
            PropertiesList.ReadOnly = true;
            PropertiesList.AllowAddNewRow = false;
            PropertiesList.AllowDeleteRow = false;
            PropertiesList.AllowColumnReorder = false;
            PropertiesList.AllowRowResize = false;
            PropertiesList.EnableSorting = false;
        }
    }
}
