/*
 * Builds the table of readings shown in the multi-device grid, one row per reading, from the
 * per-device tables in MainForm.MultiReadings, each paired by index with a row of
 * MainForm.MultiProducts. Only devices whose serial number is listed in DisplayedDocuments
 * contribute rows, and while the chart's X axis is zoomed only readings inside the visible time
 * range do. Humidity is clamped to 0..100, and temperatures outside the device limits are replaced
 * by a value one unit past the limit. Optional alarm columns and flag columns with alert and
 * symbol text can be added. As a side effect the call sets the hashumidity, hasShifted and
 * pdfLegend fields, which later code can read. The finished table is sorted and its row numbers
 * are reassigned.
 */
namespace DraveFen.DorveLia
{
    using System.Data;
    using System.Collections;
    using System;
    using DraveFen.SDK;
    using DraveFenIO = DraveFen.SDK.DraveFenIO;
    using int_ = System.Int32;
    using string_ = System.String;
    using bool_ = System.Boolean;

    public partial class MultiDoc : DocumentBase
    {
        /// <summary>
        /// Gets the DataTable containing data to populate the DataGridView
        /// </summary>
        internal DataTable GetDataGridTable(int_ Selection, bool_ NeedEvents = false, bool_ FlagColumns = false)
        {

            if (Selection == (int_)MainForm.SelectionOptions.Everything)
            {
                Selection = ChartRangeSelect.SelectedIndex;
            }

            //Create DataTable
            DataTable dt = new DataTable();

            //Create the columns 
            DataColumn column;
            // The integer column keyed "SN" holds each row's position. The serial number string
            // goes into Colum.SN.ColName instead. The position is first filled per device and then
            // overwritten in the final renumbering pass.
            column = new DataColumn("SN", typeof(int_));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.SN.ColName, typeof(string_));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.Temperature.ColName, typeof(double));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.Humidity.ColName, typeof(double));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.ReadingDate.ColName, typeof(DateTime));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.DataLocation.ColName, typeof(int_));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.DataCount.ColName, typeof(int_));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.Date.ColName, typeof(string_));
            dt.Columns.Add(column);
            column = new DataColumn(DorveLia.Colum.Time.ColName, typeof(string_));
            dt.Columns.Add(column);
            // SummaryGraph is stored as a byte and set to 1 for devices with humidity and to 0
            // otherwise.
            column = new DataColumn(DorveLia.Colum.SummaryGraph.ColName, typeof(byte));
            dt.Columns.Add(column);

            // HighA and LowA are copied unchanged from each reading when this option is on.
            if (NeedEvents)
            {
                DataColumn HighAColumn = new DataColumn(DorveLia.Colum.HighA.ColName, typeof(decimal));
                dt.Columns.Add(HighAColumn);
                DataColumn LowAColumn = new DataColumn(DorveLia.Colum.LowA.ColName, typeof(decimal));
                dt.Columns.Add(LowAColumn);
            }
            // Each Is* column holds 0 or 1. AllFlags holds newline-separated alert messages, and
            // Statistics holds the legend symbols for the row.
            if (FlagColumns)
            {
                DataColumn IsMktTempColumn = new DataColumn(DorveLia.Colum.IsMKT.ColName, typeof(int_));
                dt.Columns.Add(IsMktTempColumn);
                DataColumn IsShortTempColumn = new DataColumn(DorveLia.Colum.IsShort.ColName, typeof(int_));
                dt.Columns.Add(IsShortTempColumn);
                DataColumn IsLongTempColumn = new DataColumn(DorveLia.Colum.IsLong.ColName, typeof(int_));
                dt.Columns.Add(IsLongTempColumn);
                DataColumn IsEndDelayColumn = new DataColumn(DorveLia.Colum.IsEndDelay.ColName, typeof(int_));
                dt.Columns.Add(IsEndDelayColumn);
                DataColumn IsEndLggColumn = new DataColumn(DorveLia.Colum.IsEndLgg.ColName, typeof(int_));
                dt.Columns.Add(IsEndLggColumn);
                DataColumn IsEndLedColumn = new DataColumn(DorveLia.Colum.IsEndLed.ColName, typeof(int_));
                dt.Columns.Add(IsEndLedColumn);
                DataColumn IsEndTimeColumn = new DataColumn(DorveLia.Colum.IsEndTime.ColName, typeof(int_));
                dt.Columns.Add(IsEndTimeColumn);
                DataColumn IsHighTempColumn = new DataColumn(DorveLia.Colum.IsHighTemp.ColName, typeof(int_));
                dt.Columns.Add(IsHighTempColumn);
                DataColumn IsLowTempColumn = new DataColumn(DorveLia.Colum.IsLowTemp.ColName, typeof(int_));
                dt.Columns.Add(IsLowTempColumn);
                DataColumn IsHighRHColumn = new DataColumn(DorveLia.Colum.IsHighRH.ColName, typeof(int_));
                dt.Columns.Add(IsHighRHColumn);
                DataColumn IsLowRHColumn = new DataColumn(DorveLia.Colum.IsLowRH.ColName, typeof(int_));
                dt.Columns.Add(IsLowRHColumn);
                DataColumn AllFlags = new DataColumn(DorveLia.Colum.AllFlags.ColName, typeof(string_));
                dt.Columns.Add(AllFlags);
                DataColumn StatisticsColumn = new DataColumn(DorveLia.Colum.Statistics.ColName, typeof(string_));
                dt.Columns.Add(StatisticsColumn);
                DataColumn nextEvColumn = new DataColumn(DorveLia.Colum.NextEvStart.ColName, typeof(string_));
                dt.Columns.Add(nextEvColumn);
            }

            // These locals record which kinds of event occurred anywhere among the included
            // readings, across all devices. They decide which entries the legend gets after the
            // loop.
            bool_ hasDelay = false;
            bool_ hasLong = false;
            bool_ hasShort = false;
            bool_ hasLogPaused = false;
            bool_ hasPreStart = false;
            bool_ hasAutoEnd = false;
            bool_ hasDelayDevice = false;
            bool_ hasLogEnabled = false;
            // hasShifted and pdfLegend are fields, so they are reset here. Otherwise values from
            // an earlier call would carry into this one.
            hasShifted = false;
            pdfLegend = string.Empty;

            //Fill in the data
            int_ row = 0;
            // row indexes both MultiReadings.Tables and MultiProducts.Rows, so reading table i
            // must belong to product row i.
            while (row < MainForm.MultiReadings.Tables.Count)
            {
                // A reading table with no rows is skipped before its product row is looked up.
                // Such a device adds nothing, not even to hasShifted or hashumidity.
                if (MainForm.MultiReadings.Tables[row].Rows.Count > 0)
                {
                    // An IndexOf result of -1 means the device's serial number is not among the
                    // displayed documents.
                    if (DisplayedDocuments.IndexOf((string_)MainForm.MultiProducts.Rows[row]["SerialNo"]) != -1)
                    {
                        // y counts only included readings and restarts at 1 for each device.
                        // readingIndex counts every reading of the device, including those outside
                        // a zoomed view, and is what gets compared with StartPt.
                        int_
                            y = 0
                            , readingIndex = 0;
                        DataRow product = MainForm.MultiProducts.Rows[row];
                        // hashumidity is a field assigned once per device. After the loop it holds
                        // the value for the last device processed, not for all of them. A device
                        // is treated as having humidity when its RH value is greater than 105.
                        hashumidity = (double)product["RH"] > 105;
                        // Any processed device whose TC value differs from 10 sets hasShifted.
                        // That in turn forces the final sort by data location.
                        if ((double)product["TC"] != 10)
                        {
                            hasShifted = true;
                        }
                        // The enumerator is disposed in the finally block when it implements
                        // IDisposable. This also happens when a cast inside the loop throws
                        // partway through a device.
                        IEnumerator rws = MainForm.MultiReadings.Tables[row].Rows.GetEnumerator();
                        try
                        {
                            while (rws.MoveNext())
                            {
                                DataRow aReading = (DataRow)rws.Current;

                                bool_ includeReading = true;
                                // The zoom test runs for every reading. The view bounds are OLE
                                // Automation dates converted with FromOADate, and a reading
                                // exactly on either bound is kept.
                                if (MultiChartView.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                                {
                                    DateTime startTime = DateTime.FromOADate(MultiChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                                    DateTime endTime = DateTime.FromOADate(MultiChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                                    if ((DateTime)aReading["ReadingTime"] < startTime || (DateTime)aReading["ReadingTime"] > endTime)
                                    {
                                        includeReading = false;
                                    }
                                }
                                if (includeReading)
                                {
                                    y += 1;
                                    string alerts = string.Empty,
                                           Statistics = string.Empty;
                                    bool firstEvent = true;
                                    DataRow tp = dt.NewRow();
                                    tp["SN"] = y;
                                    tp[Colum.SN.ColName] = product["SerialNo"];
                                    // ReadingDate keeps the DateTime so that it can serve as a
                                    // sort key. The Date and Time columns hold text formatted with
                                    // the GraphOptions formats for display.
                                    tp[Colum.ReadingDate.ColName] = aReading["ReadingTime"];
                                    tp[Colum.DataLocation.ColName] = aReading[Colum.DataLocation.RdrCol];

                                    DateTime readingTime = (DateTime)aReading["ReadingTime"];
                                    tp[Colum.Date.ColName] = readingTime.ToString(GraphOptions.DateFormat);
                                    readingTime = (DateTime)aReading["ReadingTime"];
                                    tp[Colum.Time.ColName] = readingTime.ToString(GraphOptions.TimeFormat);
                                    tp[Colum.DataCount.ColName] = aReading[Colum.DataCount.RdrCol];

                                    // Humidity is clamped after it is copied. For example, 103.2
                                    // is stored as 100 and -0.5 as 0. The clamp changes only the
                                    // grid cell, and the flag tests below read the raw reading.
                                    if (hashumidity)
                                    {
                                        tp[Colum.Humidity.ColName] = aReading[Colum.Humidity.RdrCol];
                                        tp[Colum.SummaryGraph.ColName] = 1;
                                        if ((double)tp[Colum.Humidity.ColName] < 0)
                                        {
                                            tp[Colum.Humidity.ColName] = 0;
                                        }
                                        if ((double)tp[Colum.Humidity.ColName] > 100)
                                        {
                                            tp[Colum.Humidity.ColName] = 100;
                                        }
                                    }
                                    else
                                    {
                                        // Devices without humidity get NaN in the humidity cell
                                        // rather than a reading, and SummaryGraph is set to 0.
                                        tp[Colum.Humidity.ColName] = double.NaN;
                                        tp[Colum.SummaryGraph.ColName] = 0;
                                    }

                                    tp[Colum.Temperature.ColName] = aReading[Colum.Temperature.RdrCol];
                                    // ReadRecordInfo is read as the attribute flag enum, and its
                                    // integer form is used for the bit tests below.
                                    DraveFenIO.READING_ATTRIBUTES readAttributes = (DraveFenIO.READING_ATTRIBUTES)aReading["ReadRecordInfo"];
                                    int_ readInfo = (int_)readAttributes;
                                    // A NaN temperature is left as it is. Any other value is
                                    // compared with the limits that match the user's chosen scale.
                                    if (!double.IsNaN((double)tp[Colum.Temperature.ColName]))
                                    {
                                        if (UserProfile.Instance.Scale == DraveFenIO.SENSOR_SCALE.CELSIUS)
                                        {
                                            // The low test runs first, then the high test runs on
                                            // the possibly replaced value. With LowerC 2 and
                                            // UpperC 8, a reading of 1.4 becomes 1 and a reading
                                            // of 9.3 becomes 9. A reading of 5 with the ABOVEALERT
                                            // bit becomes 9. If both alert bits are set, the value
                                            // ends as UpperC + 1.
                                            if ((double)tp[Colum.Temperature.ColName] < (double)product["LowerC"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.BELOWALERT) > 0)
                                            {
                                                tp[Colum.Temperature.ColName] = (double)product["LowerC"] - 1;
                                            }
                                            if ((double)tp[Colum.Temperature.ColName] > (double)product["UpperC"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.ABOVEALERT) > 0)
                                            {
                                                tp[Colum.Temperature.ColName] = (double)product["UpperC"] + 1;
                                            }
                                        }
                                        else
                                        {
                                            // The Fahrenheit branch uses the same two-step
                                            // replacement as the Celsius branch, against LowerF
                                            // and UpperF.
                                            if ((double)tp[Colum.Temperature.ColName] < (double)product["LowerF"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.BELOWALERT) > 0)
                                            {
                                                tp[Colum.Temperature.ColName] = (double)product["LowerF"] - 1;
                                            }
                                            if ((double)tp[Colum.Temperature.ColName] > (double)product["UpperF"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.ABOVEALERT) > 0)
                                            {
                                                tp[Colum.Temperature.ColName] = (double)product["UpperF"] + 1;
                                            }
                                        }
                                    }

                                    if (NeedEvents)
                                    {
                                        tp[Colum.HighA.ColName] = aReading[Colum.HighA.RdrCol];
                                        tp[Colum.LowA.ColName] = aReading[Colum.LowA.RdrCol];
                                    }

                                    if (FlagColumns)
                                    {
                                        bool_ delayOnDevice = false;
                                        // These Is* cells are straight 0/1 copies of single
                                        // attribute bits. The high and low limit flags are set to
                                        // 0 first, so they always hold a value even for devices
                                        // without humidity.
                                        tp[Colum.IsMKT.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RDNG_USED) > 0 ? 1 : 0;
                                        tp[Colum.IsShort.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.HIGHTRIGGER) > 0 ? 1 : 0;
                                        tp[Colum.IsLong.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.LOWTRIGGER) > 0 ? 1 : 0;
                                        tp[Colum.IsEndDelay.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START) > 0 ? 1 : 0;
                                        tp[Colum.IsEndLgg.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_FILTERS) > 0 ? 1 : 0;
                                        tp[Colum.IsEndLed.ColName] = (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORD_TYPE_LIVE_READING) > 0 ? 1 : 0;
                                        tp[Colum.IsHighTemp.ColName] = 0;
                                        tp[Colum.IsLowTemp.ColName] = 0;
                                        tp[Colum.IsHighRH.ColName] = 0;
                                        tp[Colum.IsLowRH.ColName] = 0;
                                        if (hashumidity)
                                        {
                                            // The flag tests use the raw reading from aReading and
                                            // not the clamped cell, and they are inclusive, so a
                                            // reading equal to the limit is flagged. The
                                            // temperature flags compare against the limits in the
                                            // unit shown, as the clamping above does.
                                            tp[Colum.IsHighRH.ColName] = (double)aReading[Colum.Humidity.RdrCol] >= (double)product["UpperRH"] ? 1 : 0;
                                            tp[Colum.IsLowRH.ColName] = (double)aReading[Colum.Humidity.RdrCol] <= (double)product["LowerRH"] ? 1 : 0;
                                        }
                                        // The high and low temperature flags also turn on when the
                                        // matching alert bit is set, even if the raw value lies
                                        // within the limits.
                                        tp[Colum.IsHighTemp.ColName] = (double)aReading[Colum.Temperature.RdrCol] >= (double)product[UserProfile.Instance.Scale == DraveFenIO.SENSOR_SCALE.CELSIUS ? "UpperC" : "UpperF"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.ABOVEALERT) > 0 ? 1 : 0;
                                        tp[Colum.IsLowTemp.ColName] = (double)aReading[Colum.Temperature.RdrCol] <= (double)product[UserProfile.Instance.Scale == DraveFenIO.SENSOR_SCALE.CELSIUS ? "LowerC" : "LowerF"] || (readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.BELOWALERT) > 0 ? 1 : 0;

                                        // Every alert message is appended with a newline in front
                                        // of it except the first, which is tracked by firstEvent.
                                        // For example, a reading above the upper limit that also
                                        // has the HIGHTRIGGER bit gets the FlagAboveUpper text, a
                                        // line break, then the FlagShort text.
                                        if ((int_)tp[Colum.IsHighTemp.ColName] != 0 || (int_)tp[Colum.IsHighRH.ColName] != 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagAboveUpper");
                                            firstEvent = false;
                                        }
                                        if ((int_)tp[Colum.IsLowTemp.ColName] != 0 || (int_)tp[Colum.IsLowRH.ColName] != 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagBelowLower");
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.HIGHTRIGGER) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagShort");
                                            hasShort = true;
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.LOWTRIGGER) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagLong");
                                            hasLong = true;
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagBeginDelayShort");
                                            hasDelay = true;
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_DELAYED_START) > 0)
                                        {
                                            // For a single-use device type, the delayed-start
                                            // alert is prefixed with "* " and adds the
                                            // SymbolDelayDevice symbol. It also sets
                                            // delayOnDevice, which then suppresses the log symbol
                                            // for a USB pause and the plain delay symbol further
                                            // down.
                                            if ((int_)(DraveFenIO.DEVICE_TYPE)product["DeviceType"] == (int_)DraveFenIO.DEVICE_TYPE.SINGLE_USE)
                                            {
                                                alerts = alerts + (firstEvent ? "" : Environment.NewLine) + "* " + InternalConstants.ResM.GetString("FlagBeginDelayShort");
                                                // Each symbol added to Statistics is preceded by a
                                                // newline, so a non-empty Statistics value starts
                                                // with a line break. The pre-start marker below is
                                                // appended without one.
                                                Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolDelayDevice");
                                                hasDelayDevice = true;
                                                delayOnDevice = true;
                                            }
                                            else
                                            {
                                                alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagBeginDelayShort");
                                                Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolLog");
                                                hasDelay = true;
                                            }
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.LOWTRIGGER) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagIBLOverThreshold");
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORDING_ENDED_BY_FILTERS) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagAutoEndLast");
                                            hasAutoEnd = true;
                                            firstEvent = false;
                                        }
                                        if ((readInfo & (int_)DraveFenIO.READING_ATTRIBUTES.RECORD_TYPE_LIVE_READING) > 0)
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagLogEnabled");
                                            hasLogEnabled = true;
                                            firstEvent = false;
                                        }
                                        // HasFlag is true only when every bit of EVENT_USB_PAUSED
                                        // is set in the attributes.
                                        if (readAttributes.HasFlag(DraveFenIO.READING_ATTRIBUTES.EVENT_USB_PAUSED) && !delayOnDevice)
                                        {
                                            Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolLog");
                                            hasLogPaused = true;
                                        }
                                        // This attribute adds an alert line only while
                                        // GraphOptions.ShowEvents is on.
                                        if (readAttributes.HasFlag(DraveFenIO.READING_ATTRIBUTES.RESERVED_NOT_READING))
                                        {
                                            if (GraphOptions.ShowEvents)
                                            {
                                                alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagNewChartOptions");
                                                firstEvent = false;
                                            }
                                        }
                                        if (readAttributes.HasFlag(DraveFenIO.READING_ATTRIBUTES.NOTVALIDATED))
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagBatteryLow");
                                            firstEvent = false;
                                        }
                                        if (readAttributes.HasFlag(DraveFenIO.READING_ATTRIBUTES.SENSOR_DISCONNECT))
                                        {
                                            alerts = alerts + (firstEvent ? "" : Environment.NewLine) + InternalConstants.ResM.GetString("FlagPowerReset");
                                            firstEvent = false;
                                        }
                                        // readingIndex counts from 0 over the device's whole
                                        // reading table, so the marker follows the reading's
                                        // position in the source data and not what is visible.
                                        // With StartPt 3, the readings at indexes 0, 1 and 2 are
                                        // marked.
                                        if (readingIndex < (int_)product["StartPt"])
                                        {
                                            // The marker is an HTML superscript fragment. The same
                                            // literal is used for the matching legend entry.
                                            Statistics = Statistics + "<sup>7</sup>";
                                            hasPreStart = true;
                                        }
                                        tp[Colum.AllFlags.ColName] = alerts;
                                        // The short, long, delay and auto-end symbols are taken
                                        // from the flag cells already set above, in this fixed
                                        // order after any symbols added earlier.
                                        if ((int_)tp[Colum.IsShort.ColName] == 1)
                                        {
                                            Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolShort");
                                        }
                                        if ((int_)tp[Colum.IsLong.ColName] == 1)
                                        {
                                            Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolLong");
                                        }
                                        if ((int_)tp[Colum.IsEndDelay.ColName] == 1 && !delayOnDevice)
                                        {
                                            Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolDelay");
                                        }
                                        if ((int_)tp[Colum.IsEndLgg.ColName] == 1)
                                        {
                                            Statistics = Statistics + Environment.NewLine + InternalConstants.ResM.GetString("SymbolAutoEnd");
                                        }
                                        tp[Colum.Statistics.ColName] = Statistics;
                                    }
                                    // Only included readings are added to the table. readingIndex
                                    // below advances for every reading, included or not.
                                    dt.Rows.Add(tp);
                                }
                                readingIndex++;
                            }
                        }
                        finally
                        {
                            IDisposable disposable = rws as IDisposable;

                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                }
                row++;
            }

            // Each legend entry is added only if its event occurred in at least one included
            // reading. An entry is made of a symbol, a dash, its text and a trailing space. The
            // order of entries is fixed by these lines, not by the order in which the events
            // occurred.
            if (hasShort) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolShort") + " - " + InternalConstants.ResM.GetString("FlagShort") + " ";
            if (hasDelayDevice) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolDelayDevice") + "* - " + InternalConstants.ResM.GetString("FlagBeginDelayShort") + " ";
            if (hasLong) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolLong") + " - " + InternalConstants.ResM.GetString("FlagLong") + " ";
            if (hasPreStart) pdfLegend = pdfLegend + "<sup>7</sup>" + InternalConstants.ResM.GetString("FlagMCAChart") + " ";
            if (hasDelay) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolDelay") + " - " + InternalConstants.ResM.GetString("FlagBeginDelayShort") + " ";
            if (hasAutoEnd) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolAutoEnd") + " - " + InternalConstants.ResM.GetString("LegendAutoEnd") + " ";
            // The log entry comes last, has no trailing space, and covers both the enabled and the
            // paused case with one symbol.
            if (hasLogEnabled || hasLogPaused) pdfLegend = pdfLegend + InternalConstants.ResM.GetString("SymbolLog") + " - " + InternalConstants.ResM.GetString("FlagLogEnabled") + " / " + InternalConstants.ResM.GetString("FlagLogDisabled");

            // Rows are sorted by data location when target bands are on, when any device has a TC
            // other than 10, or when RealTime is off. Otherwise they are sorted by reading time.
            // The sort runs over all devices together, so rows from different devices interleave
            // by that key.
            if (GraphOptions.BallTargetBands() || hasShifted || !RealTime)
            {
                dt.DefaultView.Sort = Colum.DataLocation.ColName;
            }
            else
            {
                dt.DefaultView.Sort = Colum.ReadingDate.ColName;
            }
            // ToTable copies the rows in view order into a new table, which replaces dt. Setting
            // the Sort property alone would leave the underlying row order unchanged.
            dt = dt.DefaultView.ToTable();

            // The per-device numbers held in "SN" restart at 1 for each device. This pass replaces
            // them with 1..n over the whole sorted table, so the numbering follows display order.
            int_ rowNumber = 1;
            foreach (DataRow dataRow in dt.Rows)
            {
                dataRow["SN"] = rowNumber++;
            }

            return dt;
        }
    }
}
