/*
 * Builds the calibration certificate view for the open document and rebuilds the time-axis labels
 * of the day chart. DisplayCalCert first rules out products or logs that cannot have a
 * certificate, showing an info dialog and returning false. Otherwise it opens a CalCertificate
 * form and fills its viewers with CalibrationCert reports built from ProductInfo, adding a second,
 * per-probe certificate when EF_HBT_SKIP is set. CustomiseDayChartLabels reads the X axis's full
 * or zoomed range and places evenly spaced custom labels whose text depends on whether a
 * first-configuration time exists and on DayRealTime.
 */
using System;
using System.Data;
using Telerik.ReportViewer.WinForms;
using Telerik.Reporting;
using Telerik.WinControls;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Returns true only when a certificate report was built and then shown or exported;
        /// returns false after an explanatory dialog or after an exception has been reported.
        /// </summary>
        private bool DisplayCalCert(bool Print, string FileName = "", bool PDF = false, bool NoPreview = false, ReportBook Reports = null)
        {
            // The three product codes below return before DateMin is read, so the report date
            // always comes from CalibrationCertificate.
            DateTime DateMin = System.DateTime.MinValue;

            string ss;
            // displays the report for the given form

            switch (DraveFenInput.GetProductCode(ProductInfo))
            {
                // These product codes never get a certificate: the user sees an info dialog and
                // the method returns false before any form is created.
                case DraveFenInput.DraveFenProdCodes.LT_PROD_TC:
                case DraveFenInput.DraveFenProdCodes.LT_PROD_4TC:
                case DraveFenInput.DraveFenProdCodes.LT_PROD_68MHZ:
                    {
                        string str = string.Empty;

                        // This branch reads Sensors[0] and Sensors[1], so Sensors must hold at
                        // least two entries. When both are defined, the message is a resource text
                        // with one placeholder replaced by another resource string.
                        if (ProductInfo.Sensors[0].DeviceType != SENSOR_TYPE.UNDEFINED
                            && ProductInfo.Sensors[1].DeviceType != SENSOR_TYPE.UNDEFINED)
                        {
                            string v = InternalConstants.ResM.GetString(StringTable.GetString(18451));
                            str = InternalConstants.ResM.GetString(StringTable.GetString(18468)).Replace(StringTable.GetString(14765), v);
                        }
                        else
                        {
                            str = InternalConstants.ResM.GetString(StringTable.GetString(18509)).AddExtension(StringTable.GetString(509), true);
                        }

                        DialogBox df = new DialogBox(str, InternalConstants.ResM.GetString(StringTable.GetString(15328)), MessageBoxButtons.OK, RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.CALIBRATION_CERTIFICATE);
                        // The dialog is disposed in finally, so its handle is released even if
                        // ShowDialog throws.
                        try
                        {
                            DialogResult df1 = df.ShowDialog(this);
                        }
                        finally
                        {
                            if (df != null)
                            {
                                df.Dispose();
                            }
                        }

                        return false;
                    }

                default:

                    ss = string.Empty;

                    // Returns the certificate date and writes a message into ss when no
                    // certificate can be produced; an empty ss means the report can be built.
                    DateMin = LogSummaryFunctions.CalibrationCertificate(ProductInfo, ref ss);

                    // The dialog appears only when ss is non-empty and EF_HBT_SKIP is clear. With
                    // the flag set, any message is ignored and the certificate is built anyway.
                    if (!(ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.EF_HBT_SKIP) || ss.Length <= 0))
                    {
                        DialogBox df = new DialogBox(ss.AddExtension(StringTable.GetString(509), true), InternalConstants.ResM.GetString(StringTable.GetString(15328)), MessageBoxButtons.OK, RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.CALIBRATION_CERTIFICATE);
                        try
                        {
                            DialogResult df1 = df.ShowDialog(this);
                        }
                        finally
                        {
                            if (df != null)
                            {
                                df.Dispose();
                            }
                        }

                        return false;
                    }

                    break;
            }

            // The form is shown before the try block, so it stays open when NoPreview only exports
            // and when building the report throws.
            CalCertificate = new CalCertificate();
            CalCertificate.DocView = this;
            CalCertificate.StartPosition = FormStartPosition.CenterParent;
            // Centres the form horizontally over the document with its top at y 0. For example,
            // Left 100, Width 800 and form width 600 give x = 100 + (400 - 300) = 200.
            CalCertificate.Location = new Point(this.Left + (this.Width / 2 - CalCertificate.Width / 2), 0);
            CalCertificate.Show();
            CalCertificate.Activate();

            try
            {
                pdfreport = PDF;

                firstload = true;

                if (!ReportLoaded)
                {
                    ReportLoaded = false;
                }

                ReportData RepData = new ReportData(ProductInfo);

                RepData.DocumentScale = DocumentScale;

                CalibrationCert TheReport = new CalibrationCert();

                TheReport.ReportCulture = InternalConstants.Culture;

                TheReport.DisplayName = Path.GetFileNameWithoutExtension(DocumentName);

                TheReport.CertificateDate = DateMin;

                // Sensor index 0 selects the main certificate; the probe certificate below passes
                // its own index.
                TheReport.MakeRepData(RepData, true, 0, PDF);

                InstanceReportSource irs = new InstanceReportSource();

                irs.ReportDocument = TheReport;

                // A nonzero value adds the second, per-probe report in the preview.
                short ProbeCertificates = 0;

                if (ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.EF_HBT_SKIP))
                {
                    ProbeCertificates = 1;
                }

                if (!NoPreview)
                {
                    CalCertificate.CalCertView.ReportSource = irs;
                    CalCertificate.CalCertView.RefreshReport();

                    if (ProbeCertificates > 0)
                    {
                        RepData = new ReportData(ProductInfo);
                        RepData.DocumentScale = DocumentScale;

                        // Clamps SensorIndex + 1 into the range 0 to SmartProbes.Count. For
                        // example, SensorIndex -1 gives 0, and SensorIndex 4 with two probes gives
                        // 2.
                        short Sensor = Math.Min((short)ProductInfo.SmartProbes.Count, Math.Max((short)0, (short)(SensorIndex + 1)));

                        // The window title joins two resource strings and the probe number, with a
                        // StringTable separator between each part.
                        CalCertificate.Text = string.Concat(new string[] { InternalConstants.ResM.GetString(StringTable.GetString(18560)), StringTable.GetString(17924), InternalConstants.ResM.GetString(StringTable.GetString(15459)), StringTable.GetString(17924), Sensor.ToString() });

                        CalibrationCert TheReport1 = new CalibrationCert();

                        TheReport1.ReportCulture = InternalConstants.Culture;

                        TheReport1.DisplayName = Path.GetFileNameWithoutExtension(DocumentName);

                        TheReport1.CertificateDate = DateMin;

                        TheReport1.MakeRepData(RepData, true, Sensor, PDF);

                        InstanceReportSource irs1 = new InstanceReportSource();

                        irs1.ReportDocument = TheReport1;

                        CalCertificate.CalCertView1.ReportSource = irs1;
                        CalCertificate.CalCertView1.RefreshReport();

                    }
                }
                else
                {
                    // With NoPreview set, only the main report is exported as PDF to a temporary
                    // path; the probe report is not built on this path.
                    CalibrationCert.Export(TempFileNameGetter.GetTempFilePath(), irs, DraveFen.SDK.ImportExport.EXPORTTYPE.PDF);
                }

                return true;

            }
            catch (Exception ex)
            {
                // The error text combines the current time and the exception message; the method
                // then falls through to return false.
                string[] args = { StringTable.GetString(18645), DateTime.Now.ToString(), StringTable.GetString(4113), ex.Message, StringTable.GetString(4178) };
                ErrorReporter.ReportError(string.Concat(args));
            }

            return false;

        }

        /// <summary>
        /// Replaces the X-axis custom labels of the day chart so they span the visible range at a
        /// step that is a whole multiple of one day.
        /// </summary>
        internal void CustomiseDayChartLabels()
        {
            // A start time exists only once FirstConfig has been set; otherwise the axis values
            // are treated as plain day numbers.
            ValidTime = (ProductInfo.FirstConfig > DateTime.MinValue);
            System.Windows.Forms.DataVisualization.Charting.Axis timeAxis = DayChartView.ChartAreas[0].AxisX;

            timeAxis.CustomLabels.Clear();


            DateTime StartTime = DateTime.MinValue;
            double Start = timeAxis.Minimum;
            double End = timeAxis.Maximum;

            double sep = 1;
            // ViewMinimum is NaN when the chart is not zoomed; when zoomed, labels cover only the
            // visible part.
            if (!System.Double.IsNaN(timeAxis.ScaleView.ViewMinimum))
            {
                Start = timeAxis.ScaleView.ViewMinimum;
                End = timeAxis.ScaleView.ViewMaximum;
            }

            // This is the first estimate of the label step, before it is rounded to whole days.
            double f = (End - Start) / NumberXDayIntervals();
            if (ValidTime)
            {
                // OA dates count days, so sep is one day expressed in axis units, measured from
                // the axis minimum.
                StartTime = DateTime.FromOADate(timeAxis.Minimum);
                DateTime EndTime = StartTime.Add(TimeSpan.FromHours(24));

                sep = EndTime.ToOADate() - timeAxis.Minimum;
            }
            else
            {
                sep = 1;
            }
            // Forcing the step to at least one day keeps the loops below advancing and stops
            // labels from being placed more often than daily.
            if (f < sep)
            {
                f = sep;
            }
            // Rounds the step down to a whole number of days. For example, a range of 10 days with
            // 3 intervals gives 3.33, which becomes 3.
            f = f - f % sep;

            if (!ValidTime)
            {
                // Each label is centred on i and spans one step, so adjacent labels meet without
                // overlapping.
                for (double i = Start; i <= End; i += f)
                {
                    var labels = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
                    labels.FromPosition = i - f / 2;
                    labels.ToPosition = i + f / 2;
                    var ss = InternalConstants.ResM.GetString(StringTable.GetString(21828));
                    // Without a start time, the axis value itself is the day number, rounded to
                    // the nearest whole number.
                    double day = Math.Round(i, 0);
                    labels.Text = String.Concat(ss, day.ToString());
                    labels.ForeColor = InternalConstants.ChartLabelColor;
                    timeAxis.CustomLabels.Add(labels);
                }
            }
            else if (!DayRealTime)
            {
                for (double i = Start; i <= End; i += f)
                {
                    var labels = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
                    labels.FromPosition = i - f / 2;
                    labels.ToPosition = i + f / 2;
                    var ss = InternalConstants.ResM.GetString(StringTable.GetString(21828));
                    // Days are counted from the axis Minimum rather than from the zoomed Start, so
                    // numbering stays the same while zooming. For example, a point 2.5 days in
                    // gets label day 3.
                    TimeSpan elapsed = DateTime.FromOADate(i) - StartTime;
                    double day = Math.Floor(elapsed.TotalDays) + 1;
                    labels.Text = String.Concat(ss, day.ToString());
                    labels.ForeColor = InternalConstants.ChartLabelColor;
                    timeAxis.CustomLabels.Add(labels);
                }
            }
            else
            {
                // In real-time mode, labels show clock times in the configured format instead of
                // day numbers.
                string TimeFormat = InternalConstants.AppSettings.ChartOptions.TimeFormat;
                timeAxis.LabelStyle.Format = TimeFormat;
                for (double i = Start; i <= End; i += f)
                {
                    var customLabels = new System.Windows.Forms.DataVisualization.Charting.CustomLabel();
                    customLabels.FromPosition = i - f / 2;
                    customLabels.ToPosition = i + f / 2;
                    var timeValue = DateTime.FromOADate(i);
                    customLabels.Text = timeValue.ToString(TimeFormat);
                    customLabels.ForeColor = InternalConstants.ChartLabelColor;
                    timeAxis.CustomLabels.Add(customLabels);
                }
            }
            // The axis interval is set to the label step so the gridlines line up with the labels.
            timeAxis.Interval = f;
        }
    }
}
