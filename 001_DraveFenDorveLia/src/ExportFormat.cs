/*
 * Writes export files and operation logs for a device's data. GenerateFiles reads the device's day
 * summary through the handle and attaches the TRID, TIC or ISO tag summary that matches the model
 * to one Export object. It then writes each format enabled in App.Config, passing the same file
 * name and options to every format. The three Get...Header methods turn a column position into a
 * localized header cell, adding alarm text from a summary for alarm columns. LogDraveFenOperations
 * appends one delimited row per download or configuration to a CSV file that is renamed per week,
 * month or day, and writes the header row through SetupHeaders when the file is new.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using DraveFen.DorveLia.GeneralClasses;

namespace DraveFen.DorveLia
{
    // Class to manage File formatting
    internal static class ExportFormat
    {
        // Acquire Summaries
        private static TridDaySummary triddaysummary;
        /// <summary>
        /// Like the other two summary fields, this is written only by its Set method at the end of
        /// the class, which stores the result of Functions.DeepClone. Because the field is static,
        /// each call replaces the value seen by every caller.
        /// </summary>
        private static TicDaySummary ticdaysummary;
        private static IsoTagDaySummary isotagdaysummary;

        // Calls for File Exports
        internal static bool GenerateFiles(ProductInfo Info, DraveFenHandle Handle, string filename, short SensorIndex = 0)
        {
            // Assemble Export Setting
            Export format = new Export();
            // The options are rebuilt from App.Config on every call, so a changed separator,
            // decimal count or temperature unit applies to the next export without any reset.
            Options exportOptions = new Options();
            exportOptions.CSVSeparator = App.Config.DefaultSeparator;
            exportOptions.Decimals = App.Config.ChartOptions.Decimals;
            exportOptions.Fahrenheit = App.Config.ChartOptions.Fahrenheit;

            // Statistics Options
            StatisticsOptions statSetting = App.Config.StatisticsOptions;
            // SavePerSeconds is replaced only when PDF statistics are on and the product has PDF
            // info with a positive interval. The interval is divided by 60.0, so an Interval of
            // 300 gives 5.0. A null PDFInfo or an interval of zero or less keeps the configured
            // value.
            if (App.Config.StatisticsOptions.PDF)
            {
                // The null test comes first so that && stops before Interval is read on a product
                // that has no PDF info.
                if ((Info.PDFInfo != null) && (Info.PDFInfo.Interval > 0))
                    statSetting.SavePerSeconds = Info.PDFInfo.Interval / 60.0;
            }

            // Base Export
            ERROR_CODES retValue = Handle.GetDaySummary(ref Info, App.Config.UseLocalTime, App.Config.ChartOptions.Fahrenheit, statSetting.UseLoggerMKT, statSetting.MKTConstant, statSetting.StandardDeviation, true);
            // Only retValue from GetDaySummary above is folded into the result. It is combined
            // with the format results just before the first file is written.
            bool ok;

            // TridDaySummary
            if (Functions.GetTridModel(Info))
            {
                // The summary is read for the sensor chosen by SensorIndex, the same index later
                // passed to every ExportFile call, so the summary and the exported data refer to
                // one sensor.
                TridDaySummary summary = new TridDaySummary();
                ERROR_CODES err = Handle.GetTridDaySummary(ref summary, SensorIndex);
                format.TridDaySummary = summary;
            }

            // TicDaySummary
            if (Info.DeviceType == DEVICE_TYPE.TICT || Info.DeviceType == DEVICE_TYPE.DEV_TICTRIDENT_C)
            {
                // The three summary checks are separate ifs, not else-ifs, so a model that passes
                // the TRID check and one of these device-type checks carries more than one summary
                // on the same Export object.
                TicDaySummary summary = new TicDaySummary();
                ERROR_CODES err = Handle.GetTicDaySummary(ref summary);
                format.TicDaySummary = summary;
            }

            // IsoTagDaySummary
            if (Info.DeviceType == DEVICE_TYPE.IS0TAG)
            {
                // A summary whose check fails is never assigned, which leaves that property of
                // format as the new Export instance created it.
                IsoTagDaySummary summary = new IsoTagDaySummary();
                ERROR_CODES err = Handle.GetIsoTagDaySummary(ref summary);
                format.IsoTagDaySummary = summary;
            }

            // Each enabled format is tried even after an earlier one fails, because &= does not
            // short-circuit. The result is true only if the day summary was read and every
            // enabled format succeeds; with no format enabled it is the read's result.
            ok = retValue == ERROR_CODES.SUCCESS;

            // CSV
            if (App.Config.ExportImport.CSV)
                ok &= Export.ExportFile(filename, Info, EXPORTTYPE.CSV, format, exportOptions, SensorIndex);

            // Excel
            if (App.Config.ExportImport.Excel)
                ok &= Export.ExportFile(filename, Info, EXPORTTYPE.EXCEL, format, exportOptions, SensorIndex);

            // XML
            if (App.Config.ExportImport.XML)
                ok &= Export.ExportFile(filename, Info, EXPORTTYPE.XML, format, exportOptions, SensorIndex);

            // PDF
            if (App.Config.ExportImport.PDF)
                ok &= Export.ExportFile(filename, Info, EXPORTTYPE.PDF, format, exportOptions, SensorIndex);

            // False means that the day-summary read failed or that at least one enabled format
            // failed. The caller cannot tell which one from this value.
            return ok;
        }

        // Conforms ISO_TAG Exported Headers
        internal static string GetIsoTagHeader(int Position, IsoTagDaySummary Summary, bool Multiline = true)
        {
            // A position handled by neither the switch nor the alarm checks below returns this
            // empty string.
            string Header = string.Empty;
            // The separator passes through Functions.SpecialChar before it is embedded. Placing it
            // inside a header string splits the text into two CSV columns, so the date/time
            // headers below also fill the events column that follows them.
            string Delimiter = Functions.SpecialChar(App.Config.DefaultSeparator);

            switch (Position)
            {
                case (int)HEADERS_POS.HEADERS_COUNTER:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_COUNTER");
                    break;
                case (int)HEADERS_POS.HEADERS_ABS_LOG_DATETIME:
                    // With Multiline true a line break separates the label from "(UTC)"; with
                    // false a space joins them. The delimiter and the localized events label come
                    // next.
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_ABS_LOG_DATETIME"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)HEADERS_POS.HEADERS_REL_LOG_DATETIME_MINUTE:
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_REL_LOG_DATETIME_MINUTE"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)HEADERS_POS.HEADERS_REL_LOG_DATETIME_DAY:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_REL_LOG_DATETIME_DAY");
                    break;
                default:
                    break;
            }

            // The record-alarm column takes its text from the upper alarm setting. If ENABLED is
            // clear, the header is the IDS_PERC_CHAR_DOUBLE resource. Otherwise it is "Alarm ",
            // the flag from Numeric.EnumToString, the threshold with two decimals (25.5 becomes
            // "25.50"), a space, the delimiter, a line break or space, and Functions.EnumToString
            // of the same flag. The enabled form therefore spans two columns.
            if (Position == (int)HEADERS_POS.HEADERS_REC_ALARM)
            {
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_UPPER].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Alarm ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_UPPER].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_UPPER].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_UPPER].AlarmControlFlag, 0));
            }
            // This uses the same layout as the case above, but reads from the lower alarm setting.
            if (Position == (int)HEADERS_POS.HEADERS_REC_TOT_ALARM)
            {
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_LOWER].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Alarm ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_LOWER].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_LOWER].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_LOWER].AlarmControlFlag, 0));
            }

            return Header;
        }

        // Conforms TIC Exported Headers
        internal static string GetTicHeader(int Position, DEVICE_TYPE Model, TicDaySummary Summary, bool Multiline = true)
        {
            string Header = string.Empty;
            string Delimiter = Functions.SpecialChar(App.Config.DefaultSeparator);

            // All four accelerometer positions share one resource label here. For models other
            // than TICT, the branches after this switch overwrite that label.
            switch (Position)
            {
                case (int)HEADERS_POS.HEADERS_COUNTER:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_COUNTER");
                    break;
                case (int)HEADERS_POS.HEADERS_ABS_LOG_DATETIME:
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_ABS_LOG_DATETIME"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)HEADERS_POS.HEADERS_REL_LOG_DATETIME_MINUTE:
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_REL_LOG_DATETIME_MINUTE"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)HEADERS_POS.HEADERS_ACCELEROMETER:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ACCELEROMETER");
                    break;
                case (int)HEADERS_POS.HEADERS_ACCELEROMETER_X:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ACCELEROMETER");
                    break;
                case (int)HEADERS_POS.HEADERS_ACCELEROMETER_Y:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ACCELEROMETER");
                    break;
                case (int)HEADERS_POS.HEADERS_ACCELEROMETER_Z:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ACCELEROMETER");
                    break;
                default:
                    break;
            }

            // TICT models keep the plain labels and get alarm headers on the separate
            // REC_ACCELEROMETER positions, with the prefix "Accel.". Any other model gets the
            // alarm headers on the accelerometer positions themselves, with the prefix "Rec.
            // Accel.", replacing the label set above.
            if (Model == DEVICE_TYPE.TICT)
            {
                switch (Position)
                {
                    case (int)HEADERS_POS.HEADERS_REC_ACCELEROMETER:
                        // Each case reads the alarm setting whose index matches its axis. A
                        // disabled alarm yields IDS_PERC_CHAR_DOUBLE. An enabled one yields the
                        // prefix, flag text, two-decimal threshold, delimiter and flag
                        // description, in the same layout as GetIsoTagHeader.
                        if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                            Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                        else
                            Header = string.Concat("Accel. ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag, 0));
                        break;
                    case (int)HEADERS_POS.HEADERS_REC_ACCELEROMETER_X:
                        if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                            Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                        else
                            Header = string.Concat("Accel. X ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag, 0));
                        break;
                    case (int)HEADERS_POS.HEADERS_REC_ACCELEROMETER_Y:
                        if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                            Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                        else
                            Header = string.Concat("Accel. Y ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag, 0));
                        break;
                    case (int)HEADERS_POS.HEADERS_REC_ACCELEROMETER_Z:
                        if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                            Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                        else
                            Header = string.Concat("Accel. Z ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag, 0));
                        break;
                    default:
                        break;
                }

            }
            else if (Position == (int)HEADERS_POS.HEADERS_ACCELEROMETER)
            {
                // This is reached only for non-TICT models. Apart from the prefix, the header is
                // built exactly as in the TICT cases above.
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Rec. Accel. ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER].AlarmControlFlag, 0));
            }
            else if (Position == (int)HEADERS_POS.HEADERS_ACCELEROMETER_X)
            {
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Rec. Accel. X ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_X].AlarmControlFlag, 0));
            }
            else if (Position == (int)HEADERS_POS.HEADERS_ACCELEROMETER_Y)
            {
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Rec. Accel. Y ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Y].AlarmControlFlag, 0));
            }
            else if (Position == (int)HEADERS_POS.HEADERS_ACCELEROMETER_Z)
            {
                if (!Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag.HasFlag(ALARM_CONTROL_FLAG.ENABLED))
                    Header = InternalConstants.ResM.GetString("IDS_PERC_CHAR_DOUBLE");
                else
                    Header = string.Concat("Rec. Accel. Z ", Numeric.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag), Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmThreshHold.ToString("f2"), " ", Delimiter, ((Multiline == true) ? "\n" : " "), Functions.EnumToString(Summary.AlarmSettings[(int)ALARM_SETTINGS.ALARM_SETTINGS_ACCELEROMETER_Z].AlarmControlFlag, 0));
            }

            // The result can still be empty for a position that neither the switch nor any branch
            // handles.
            return Header;
        }

        // Conforms TRID Exported Headers
        internal static string GetTridHeader(int Position, bool Multiline = true)
        {
            string Header = string.Empty;
            string Delimiter = Functions.SpecialChar(App.Config.DefaultSeparator);

            // Positions here are read as TRID_HEADERS_POS, not HEADERS_POS, so the same integer
            // can name a different column than in the ISO tag and TIC methods. TRID headers need
            // no summary and have no alarm columns.
            switch (Position)
            {
                case (int)TRID_HEADERS_POS.HEADERS_COUNTER:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_COUNTER");
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_DEVICEID:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_DEVICEID");
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_PRODDATE:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_PRODDATE");
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_ABS_LOG_DATETIME:
                    // As in the other header methods, the date/time header carries the delimiter
                    // and the events label, and so fills two columns.
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_ABS_LOG_DATETIME"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_ACCELEROMETER:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ACCELERATION");
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_REL_LOG_DATETIME_MINUTE:
                    Header = string.Concat(InternalConstants.ResM.GetString("IDS_HEADER_REL_LOG_DATETIME_MINUTE"), (Multiline == true) ? "\n" : " ", "(UTC)", Delimiter, InternalConstants.ResM.GetString("IDS_HEADER_EVENTS"));
                    break;
                case (int)TRID_HEADERS_POS.HEADERS_TILT:
                    Header = InternalConstants.ResM.GetString("IDS_HEADER_ANGLE");
                    break;
                default:
                    break;
            }

            return Header;
        }

        // Process and Log Download and Configuration Operations
        internal static void LogDraveFenOperations(ProductInfo DraveFenInfo, bool Download, string FileName = "")
        {
            // Variable Declarations
            double firmware = Convert.ToDouble(DraveFenInfo.Version);
            // This starts empty and receives only a prefix at first. The period suffix and ".csv"
            // are appended further down.
            string filename = string.Empty;
            StringBuilder log = new StringBuilder();
            string delimiter = App.Config.LogDelimiter;
            string path = Functions.GetFolderPath(null, App.Config.LogDirectory, 0);
            // With LogQuotes on, most fields are wrapped in double quotes. READINGS, BATTERY_LEVEL
            // and HARDWARE_REVISION are appended without them either way.
            string quote = App.Config.LogQuotes ? "\"" : "";

            // Create Target Directory
            if (!Directory.Exists(path))
            {
                // No exception reaches the caller from here. If the folder cannot be made, the
                // operation goes unlogged.
                try { DirectoryInfo dir = Directory.CreateDirectory(path); }
                catch { return; } // return, directory could not be created
            }

            // Downloads and configurations go to separate file series with separate field lists.
            // Each series is skipped when its save switch is off or its field list is empty.
            if (Download)
            {
                if (App.Config.SaveLOG && App.Config.DownloadLogFields.Count > 0)
                    filename = "Downloads_LOG_";
                else
                    return;        // return, LogFild empty
            }
            else
            {
                // Save Calibration Certificate
                if (App.Config.Automation.SaveCertificate)
                {
                    // The certificate is handled before the configuration-log check, so it is
                    // saved even when the configuration log is disabled.
                    if (ProductInfo.HasCertificate(DraveFenInfo))
                    {
                        // ExportCert fills certFormat from the product info, and SaveXMLCalToFile
                        // then writes that filled object. The two calls must run in this order.
                        SaveCalCert certFormat = new SaveCalCert();
                        ExportOperations.ExportCert(certFormat, DraveFenInfo);
                        XMLExport.SaveXMLCalToFile(certFormat);
                    }
                }

                if (App.Config.SaveConfigLOG && App.Config.ConfigLogFields.Count > 0)
                    filename = "Configurations_LOG_";
                else
                    return;        // return, LogFild empty
            }

            // Compose the File Name for the current period
            DateTime now;
            int week;
            // LogFilePeriod 0 gives a weekly name: prefix, four-digit year, "_W" and the week from
            // Functions.GetWeekOfYear padded to two digits, so week 5 becomes "_W05". A value of 1
            // gives a yyyy_MM suffix. Any other value gives a daily yyyy_MM_dd suffix. Rows from
            // the same period append to one file.
            if (App.Config.LogFilePeriod == 0)
            {
                string baseName = filename;
                now = DateTime.Now;
                string year = now.ToString("yyyy");
                string weekPrefix = "_W";
                week = Functions.GetWeekOfYear(DateTime.Now);
                filename = string.Concat(baseName, year, weekPrefix, week.ToString("00"));
            }
            else if (App.Config.LogFilePeriod == 1)
            {
                now = DateTime.Now;
                filename = string.Concat(filename, now.ToString("yyyy_MM"));
            }
            else
            {
                now = DateTime.Now;
                filename = string.Concat(filename, now.ToString("yyyy_MM_dd"));
            }
            filename = string.Concat(filename, ".csv");

            // New File gets the Headers
            bool exists = false;
            // The folder and name are joined with a backslash. If File.Exists throws, the file is
            // treated as missing and a header line is started.
            try { exists = File.Exists(string.Concat(path, "\\", filename)); }
            catch { exists = false; }
            // With LogColumnHeaders off, this line is only a line break, so a new file starts with
            // an empty line before the first row.
            if (!exists)
                log.Append(string.Concat(App.Config.LogColumnHeaders ? SetupHeaders(Download, quote) : "", "\n"));

            // Assemble variable to produce the CSV String
            foreach (LogOption item in LogFields(Download))
            {
                // Only checked fields produce a column, and each one is followed by the delimiter.
                // SetupHeaders walks the same list with the same check, so header and data columns
                // line up.
                if (item.Checked)
                {
                    // A LOG_FIELDS value with no case below still gets its delimiter. That leaves
                    // an empty column, so the later columns keep their positions.
                    switch ((LOG_FIELDS)item.ID)
                    {
                        // DATE and TIME each read the clock again, so each reflects the moment its
                        // own field is written.
                        case LOG_FIELDS.DATE:
                            now = DateTime.Now;
                            log.Append(string.Concat(quote, now.ToString("yyyy-MM-dd"), quote));
                            break;
                        case LOG_FIELDS.TIME:
                            now = DateTime.Now;
                            log.Append(string.Concat(quote, now.ToString("HH:mm:ss"), quote));
                            break;
                        case LOG_FIELDS.DEVICE_MODEL:
                            log.Append(string.Concat(quote, DraveFenInfo.ProductID, quote));
                            break;
                        case LOG_FIELDS.DEVICE_SERIAL_NUMBER:
                            log.Append(string.Concat(quote, DraveFenInfo.SerialNumber, quote));
                            break;
                        case LOG_FIELDS.DEVICE_STATE:
                            log.Append(string.Concat(quote, (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.LOGGING_CURRENTLY)) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.FIRST_AL:
                            log.Append(string.Concat(quote, (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.DEVSTATUS_FIRST_AL)) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.STOP_MODE:
                            log.Append(string.Concat(quote, Functions.EnumToString(DraveFenInfo.StopMode, false), quote));
                            break;
                        case LOG_FIELDS.LOGGING_DURATION:
                            // A circular log has no fixed length, so the duration cell is an empty
                            // quoted value. Otherwise the duration is LogInterval times
                            // NumOfReadings, rounded. For example, an interval of 60 with 1000
                            // readings passes 60000 to DurationToString.
                            if (DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.DEVSTATUS_CIRCULARLOG))
                                log.Append(string.Concat(quote, quote));
                            else
                                log.Append(string.Concat(quote, Functions.DurationToString(Math.Round((double)DraveFenInfo.LogInterval * (double)DraveFenInfo.NumOfReadings), false), quote));
                            break;
                        case LOG_FIELDS.LOG_INTERVAL:
                            log.Append(string.Concat(quote, Functions.TimeToString(Math.Round((double)DraveFenInfo.LogInterval), false), quote));
                            break;
                        case LOG_FIELDS.READINGS:
                            string readingsText;
                            // Readings follow the same circular-log rule as the duration, giving
                            // an empty value when circular. The count is written without quotes.
                            if (!DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.DEVSTATUS_CIRCULARLOG))
                            {
                                uint readings = DraveFenInfo.NumOfReadings;
                                readingsText = readings.ToString();
                            }
                            else
                                readingsText = "";
                            log.Append(readingsText);
                            break;
                        case LOG_FIELDS.LOGGER_START_DELAY:
                            log.Append(string.Concat(quote, Functions.TimeToString(Math.Round((double)DraveFenInfo.StartDelay), false), quote));
                            break;
                        case LOG_FIELDS.DEVICE_REC_LIMIT_T_HI:
                            log.Append(string.Concat(quote, Functions.AlarmToString(DraveFenInfo, true), quote));
                            break;
                        case LOG_FIELDS.DEVICE_REC_LIMIT_T_LO:
                            log.Append(string.Concat(quote, Functions.AlarmToString(DraveFenInfo, false), quote));
                            break;
                        case LOG_FIELDS.DEVICE_REC_LIMIT_H_HI:
                            log.Append(string.Concat(quote, Functions.HumidityAlarmToString(DraveFenInfo, true), quote));
                            break;
                        case LOG_FIELDS.DEVICE_REC_LIMIT_H_LO:
                            log.Append(string.Concat(quote, Functions.HumidityAlarmToString(DraveFenInfo, false), quote));
                            break;
                        case LOG_FIELDS.ALERT_T_HI:
                            if (firmware < InternalConstants.FIRMWARE_ALERT_CONTROL)
                                log.Append(string.Concat(quote, DraveFenInfo.Sensors[(int)SENSORS.TEMPERATURE].SensorFlags.HasFlag(SENSOR_FLAGS.HI_ALERT_TRIGGER) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            else
                                log.Append(string.Concat(quote, DraveFenInfo.AlertControl[(int)SENSORS.TEMPERATURE].HasFlag(ALERT_CONTROL.UPPER_ALARM) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.ALERT_T_LO:
                            // This uses the same firmware split as the high alert, testing
                            // LO_ALERT_TRIGGER or LOWER_ALARM instead.
                            if (firmware < InternalConstants.FIRMWARE_ALERT_CONTROL)
                                log.Append(string.Concat(quote, DraveFenInfo.Sensors[(int)SENSORS.TEMPERATURE].SensorFlags.HasFlag(SENSOR_FLAGS.LO_ALERT_TRIGGER) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            else
                                log.Append(string.Concat(quote, DraveFenInfo.AlertControl[(int)SENSORS.TEMPERATURE].HasFlag(ALERT_CONTROL.LOWER_ALARM) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.LOGGER_TIMEONCE:
                            log.Append(string.Concat(quote, DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.DEVSTATUS_TIMEONCE) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.HI_PROTECT:
                            log.Append(string.Concat(quote, DraveFenInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.DEVSTATUS_HI_PROTECT) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            break;
                        case LOG_FIELDS.DEVICE_TAG:
                            log.Append(string.Concat(quote, DraveFenInfo.DeviceTag, quote));
                            break;
                        case LOG_FIELDS.LOGGER_PAUSE:
                            // Pause state has three sources. Below FIRMWARE_ALERT_CONTROL it comes
                            // from the sensor's PAUSE_ENABLED flag. From FIRMWARE_LCONTROL_MIN up
                            // to but not including FIRMWARE_LCONTROL_MAX it is the inverse of
                            // DISABLEPAUSEONUSB, so a set flag is written as OFF. Any other
                            // version gets an empty quoted cell.
                            if (firmware < InternalConstants.FIRMWARE_ALERT_CONTROL)
                                log.Append(string.Concat(quote, DraveFenInfo.Sensors[(int)SENSORS.TEMPERATURE].SensorFlags.HasFlag(SENSOR_FLAGS.PAUSE_ENABLED) ? InternalConstants.ResM.GetString("IDS_ON") : InternalConstants.ResM.GetString("IDS_OFF"), quote));
                            else if (firmware >= InternalConstants.FIRMWARE_LCONTROL_MIN && firmware < InternalConstants.FIRMWARE_LCONTROL_MAX)
                                log.Append(string.Concat(quote, DraveFenInfo.LControl.HasFlag(LCONTROL.DISABLEPAUSEONUSB) ? InternalConstants.ResM.GetString("IDS_OFF") : InternalConstants.ResM.GetString("IDS_ON"), quote));
                            else
                                log.Append(string.Concat(quote, quote));
                            break;
                        case LOG_FIELDS.BATTERY_LEVEL:
                            // Battery level and hardware model are appended as the properties give
                            // them, with no quotes around them.
                            log.Append(DraveFenInfo.Battery);
                            break;
                        case LOG_FIELDS.HARDWARE_REVISION:
                            log.Append(DraveFenInfo.DeviceModel);
                            break;
                        case LOG_FIELDS.FILE_NAME:
                            // FileName is the optional parameter and defaults to an empty string,
                            // which writes an empty quoted cell.
                            log.Append(string.Concat(quote, FileName, quote));
                            break;
                    }
                    log.Append(delimiter);
                }
            }
            // This drops the delimiter that followed the last checked field.
            log.Remove(log.Length - delimiter.Length, delimiter.Length);

            // Append to Log File
            bool done = Functions.AppendStringToFile(path, Functions.FormatLogText(string.Concat(log.ToString(), "\n"), false), filename, false);
        }

        // Creates Header for Log of Operations
        private static List<LogOption> LogFields(bool Download)
        {
            // Both the row loop and SetupHeaders take their list from here, which keeps header and
            // row columns in the same order for each log type.
            return Download ? App.Config.DownloadLogFields : App.Config.ConfigLogFields;
        }

        /// <summary>
        /// Builds the header row from the checked fields. Each resource key is the LOG_FIELDS name
        /// with underscores turned into spaces plus "_HEADER", so DEVICE_MODEL looks up "DEVICE
        /// MODEL_HEADER". Each label is quoted like the data and followed by the delimiter.
        /// </summary>
        private static string SetupHeaders(bool Download, string Quote)
        {
            string Headers = string.Empty;
            string delimiter = App.Config.LogDelimiter;

            foreach (LogOption item in LogFields(Download))
                if (item.Checked)
                    Headers = string.Concat(Headers, Quote, InternalConstants.ResM.GetString(string.Concat(((LOG_FIELDS)item.ID).ToString().Replace("_", " "), "_HEADER")), Quote, delimiter);

            // The last delimiter is the one added after the final label, so cutting there removes
            // it. With no checked field, Headers is empty, hpos is -1 and the empty string is
            // returned.
            int hpos = Headers.LastIndexOf(delimiter);
            if (hpos > 0)
                return Headers.Substring(0, hpos);

            return Headers;
        }

        /// <summary>
        /// Stores the result of Functions.DeepClone of the argument instead of the argument itself.
        /// The TIC and TRID setters below do the same for their summaries.
        /// </summary>
        internal static void SetIsoTagDaySummary(IsoTagDaySummary IsoTagDaySummary)
        {
            isotagdaysummary = Functions.DeepClone<IsoTagDaySummary>(IsoTagDaySummary);
        }

        internal static void SetTicDaySummary(TicDaySummary TicDaySummary)
        {
            ticdaysummary = Functions.DeepClone<TicDaySummary>(TicDaySummary);
        }

        internal static void SetTridDaySummary(TridDaySummary TridDaySummary)
        {
            triddaysummary = Functions.DeepClone<TridDaySummary>(TridDaySummary);
        }
    }
}
