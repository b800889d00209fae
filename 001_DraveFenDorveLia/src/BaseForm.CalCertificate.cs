/*
 * Handles the calibration-certificate command for the selected logger in loggers[selectedlogger].
 * Loggers that are not one of three hardware versions, or whose clock was first set on or before a
 * fixed cutoff, get only an information dialog. The same dialog appears when the logger's stored
 * upload text is non-empty and the upload-block flag is off. Otherwise a CalCertificate window is
 * opened and filled with a main certificate and, for multi-probe loggers, per-probe certificates
 * that can be auto-saved as PDF. The Processing flag, set while multi-gradient configuration is
 * read, is cleared on the way out.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using Telerik.Reporting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.DraveFenIO.PublicStructures;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : RadForm
    {
        /// <summary>
        /// Any exception is written to Trace and never reaches the caller; the two early returns
        /// leave the method before Processing is touched.
        /// </summary>
        protected virtual void CalCertificate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Cutoff for the clock's first-set time: the full certificate path needs a valid
                // first-set time strictly later than this.
                DateTime certdate = new DateTime(2016,10,1);
                double Version = loggers[selectedlogger].ProductInfo.HardwareVersion;
                DateTime UploadCalCertDate=DateTime.MinValue;
                string UploadCalCertText = string.Empty;
                DateTime ClockFirstSetDateTime=DateTime.MinValue;
                bool LastTimeSetValid = false;
                // FirstTimeSet reports through LastTimeSetValid whether the returned time can be
                // used, so the date comparison below only matters when that flag is true.
                ClockFirstSetDateTime = loggers[selectedlogger].ProductInfo.FirstTimeSet(ref LastTimeSetValid);
                // The version is a double compared by exact equality against the three Hardware
                // constants; any other value, an invalid first-set time or a date not after the
                // cutoff takes the else branch.
                if ((Version == Hardware.Hardware21Version || Version == Hardware.Hardware22Version || 
                    Version == Hardware.Hardware23Version) && LastTimeSetValid && ClockFirstSetDateTime > certdate)
                {
                    // Also sets UploadCalCertDate, which later becomes the date printed on every
                    // certificate built below.
                    UploadCalCertDate = loggers[selectedlogger].ProductInfo.UploadCalCertDate(ref UploadCalCertText);
                    // A non-empty upload text is shown instead of the certificate unless
                    // G5_2_1_UPLOAD_CAL_BLOCK is set; with the flag set, or with empty text, the
                    // code falls through to build the certificate.
                    if (!loggers[selectedlogger].ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.G5_2_1_UPLOAD_CAL_BLOCK) && 
                        UploadCalCertText.Length > 0)
                    {
                        using (DialogBox MyDialog = new DialogBox(StringUtils.Escape(UploadCalCertText), InternalConstants.ResM.GetString("_Users_Logs_Logger_Calibration"), MessageBoxButtons.OK, RadMessageIcon.Info))
                        {
                            MyDialog.ShowDialog();
                        }
                        return;
                    }
                }
                else
                {
                    // Both tests must hold: the first sensor's name must contain "acc" in any case
                    // and must also equal the localized _Library_atWeight_Large string exactly.
                    if (loggers[selectedlogger].ProductInfo.Sensors[0].ToString().ToLower(InternalConstants.Culture).Contains("acc") &&
                        loggers[selectedlogger].ProductInfo.Sensors[0].ToString() == InternalConstants.ResM.GetString("_Library_atWeight_Large"))
                    {
                        UploadCalCertText = $"{InternalConstants.ResM.GetString("_UploadCalCert_Product")}{loggers[selectedlogger].ProductInfo.Sensors[0].ToString()} {InternalConstants.ResM.GetString("_UploadCalCert_FactoryText")}";
                    }
                    else  
                    {
                        UploadCalCertText = InternalConstants.ResM.GetString("_UploadCalCert_Product_No_Factory_calibration_is_supported");
                    }
                    // Every else-branch path ends with this dialog and a return, so no certificate
                    // window is created for these loggers.
                    using (DialogBox MyDialog = new DialogBox(StringUtils.Escape(UploadCalCertText), InternalConstants.ResM.GetString("_Users_Logs_Logger_Calibration"), MessageBoxButtons.OK, RadMessageIcon.Info))
                    {
                        DialogResult Res = MyDialog.ShowDialog();
                    }
                    return;
                }
                CalCertificate Cert = new CalCertificate();
                Cert.StartPosition = FormStartPosition.Manual;
                // Centers the window horizontally over this form and aligns its top edge; e.g.
                // X=100, Width=800 and Cert.Width=400 give X = 100 + (400 - 200) = 300.
                Cert.Location = new System.Drawing.Point(this.Location.X + (this.Width / 2 - Cert.Width / 2), this.Location.Y);
                Cert.Owner = this;
                Cert.Show(this);
                Cert.Focus();
                // Errors from here on are caught separately, so the certificate window stays open
                // with whatever was rendered before the failure.
                try
                {
                    if ((loggers[selectedlogger].ProductInfo.ExtraFlags & (EXTRA_FLAGS.SUPPORTS_MULTI_CALIB)) != 0)
                    {
                        // Processing is set before the wait thread starts and is cleared at the
                        // end of the method, after both catch blocks.
                        Processing = true;
                        Thread PleaseWait = new Thread(new ThreadStart(ShowProcessing));
                        // ShowProcessing runs on its own STA background thread so it can show UI
                        // while this thread does the device read; as a background thread it won't
                        // keep the process alive.
                        PleaseWait.SetApartmentState(ApartmentState.STA);
                        PleaseWait.IsBackground = true;
                        PleaseWait.Start();
                        DraveFenHandle LoggerHandle=null;
                        // The logger's handle is found by matching its Interface name against the
                        // registered interfaces; the first match wins.
                        for (int i = 0; i < InterfaceController.Instance.Interfaces.Count; i++)
                        {
                            if (loggers[selectedlogger].Interface == InterfaceController.Instance.Interfaces[i].Name)
                            {
                                LoggerHandle = InterfaceController.Instance.Interfaces[i].Handle;
                                break;
                            }
                        }
                        // With no matching interface the configuration read is skipped, and the
                        // certificate is built from the ProductInfo already held.
                        if (LoggerHandle != null)
                        {
                            DraveFenIOService.ReadMultiGradientConfiguration(LoggerHandle,ref loggers[selectedlogger].ProductInfo);
                        }
                        
                    }
                    ReportData RepData = loggers[selectedlogger].ProductInfo.GetReportData();
                    // The main certificate uses DEFAULT scale and probe number 0; the probe
                    // certificates below use CERTIFICATE scale and their 1-based probe number.
                    RepData.SetSensorScale(SENSOR_SCALE.DEFAULT);
                    CalibrationCert CalCert = new CalibrationCert();
                    CalCert.Culture = InternalConstants.Culture;
                    CalCert.Instructions.Text = loggers[selectedlogger].ProductInfo.ProductID;
                    CalCert.CertificateDate = UploadCalCertDate;
                    CalCert.MakeRepData(RepData, false, 0, false);
                    InstanceReportSource Inst1 = new InstanceReportSource();
                    Inst1.ReportDocument = CalCert;
                    Cert.CalCertView.ReportSource = Inst1;
                    Cert.CalCertView.RefreshReport();

                    // Counter tells the first smart probe apart from the rest: the first fills
                    // CalCertView1, and later ones fill CalCertView2 only when
                    // SUPPORTS_MULTI_CALIB is set.
                    short Counter = 0;
                    if ((loggers[selectedlogger].ProductInfo.ExtraFlags & (EXTRA_FLAGS.SUPPORTS_MULTI_PROBE)) != 0)
                    {
                        // 1-based probe number: it is passed to MakeRepData and shown in the
                        // caption, and ProbeNumber - 1 indexes SmartProbes at the loop's current
                        // position.
                        short ProbeNumber = 1;
                        foreach (SmartProbe MySmallProbe in loggers[selectedlogger].ProductInfo.SmartProbes)
                        {
                            if (Counter == 0)
                            {
                                // Report data is fetched again for each probe because its scale is
                                // changed to CERTIFICATE.
                                RepData = loggers[selectedlogger].ProductInfo.GetReportData();
                                RepData.SetSensorScale(SENSOR_SCALE.CERTIFICATE);
                                // The window caption is overwritten for each rendered probe, so it
                                // ends up naming the last probe that was shown.
                                Cert.CalCertText = string.Concat(new string[] { InternalConstants.ResM.GetString("_UploadCalCert_SmartProbe"), InternalConstants.Space,
                                InternalConstants.ResM.GetString("_Library_Information_Label_Type"), InternalConstants.Space,
                                ProbeNumber.ToString() });
                                CalCert = new CalibrationCert();
                                CalCert.Culture = InternalConstants.Culture;
                                CalCert.Instructions.Text = loggers[selectedlogger].ProductInfo.ProductID;
                                CalCert.CertificateDate = UploadCalCertDate;
                                CalCert.MakeRepData(RepData, false, ProbeNumber, false);
                                Inst1 = new InstanceReportSource();
                                Inst1.ReportDocument = CalCert;
                                Cert.CalCertView1.ReportSource = Inst1;
                                Cert.CalCertView1.RefreshReport();
                                // A PDF is saved only when the probe has a calibration date (not
                                // DateTime.MinValue), its Calinstallkey is 0 or 1, and auto-save
                                // is enabled in the user profile.
                                if (loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].CalibratedOn != DateTime.MinValue)
                                {
                                    if (loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Calinstallkey == 0 ||
                                        loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Calinstallkey == 1)
                                    {
                                        if (UserProfile.Instance.Automation.AutoSaveCalCert == true)
                                        {
                                            string COMPort = Analyzer.COMPort(loggers[selectedlogger].ProductInfo, UserProfile.Instance.ExportImport.ChosenSavePath, 0);
                                            if (!string.IsNullOrEmpty(COMPort))
                                            {
                                                // A non-empty base path for which GetDirectoryName
                                                // returns null is replaced with
                                                // InternalConstants.DataPath.
                                                if (Path.GetDirectoryName(COMPort) == null) COMPort = InternalConstants.DataPath;
                                            }
                                            string SavePath = Path.Combine(COMPort, InternalConstants.ResM.GetString("_Library_Automation_Save_Path"));
                                            // If the combined save path has no directory part, the
                                            // files go straight into the base path instead of the
                                            // subfolder.
                                            if (!string.IsNullOrEmpty(SavePath) && Path.GetDirectoryName(SavePath) == null)
                                            {
                                                SavePath = COMPort;
                                            }
                                            // The file name is built as Productid_Serialnumber
                                            // followed by a space and the localized label; e.g.
                                            // "P1", "123" and label "L" give "P1_123 L.pdf".
                                            string ResultFilePath = Path.Combine(SavePath, loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Productid +
                                                               "_" + loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Serialnumber +
                                                               " " + InternalConstants.ResM.GetString("_Library_Information_Label_Serial_Number") + ".pdf");
                                            SavePDF SavePDFToFile = new SavePDF();
                                            // Exports the report source just rendered for this
                                            // probe, so the PDF matches the view shown.
                                            SavePDFToFile.ReportSource = Inst1;
                                            SavePDFToFile.FileName = ResultFilePath;
                                            SavePDFToFile.SaveAsPDF();
                                        }
                                    }
                                }
                                Counter += 1;
                            }
                            else if ((loggers[selectedlogger].ProductInfo.ExtraFlags & (EXTRA_FLAGS.SUPPORTS_MULTI_CALIB)) != 0)
                            {
                                RepData = loggers[selectedlogger].ProductInfo.GetReportData();
                                RepData.SetSensorScale(SENSOR_SCALE.CERTIFICATE);
                                Cert.CalCertText = string.Concat(new string[] { InternalConstants.ResM.GetString("_UploadCalCert_SmartProbe"), InternalConstants.Space,
                                    InternalConstants.ResM.GetString("_Library_Information_Label_Type"), InternalConstants.Space,
                                    ProbeNumber.ToString() });
                                CalCert = new CalibrationCert();
                                CalCert.Culture = InternalConstants.Culture;
                                CalCert.Instructions.Text = loggers[selectedlogger].ProductInfo.ProductID;
                                CalCert.CertificateDate = UploadCalCertDate;
                                CalCert.MakeRepData(RepData, false, ProbeNumber, false);
                                Inst1 = new InstanceReportSource();
                                Inst1.ReportDocument = CalCert;
                                // All probes after the first share CalCertView2, so each one
                                // replaces the previous report and only the last stays visible;
                                // auto-save still writes one PDF per qualifying probe.
                                Cert.CalCertView2.ReportSource = Inst1;
                                Cert.CalCertView2.RefreshReport();
                                if (loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].CalibratedOn != DateTime.MinValue)
                                {
                                    if (loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Calinstallkey == 0 ||
                                        loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Calinstallkey == 1)
                                    {
                                        if (UserProfile.Instance.Automation.AutoSaveCalCert == true)
                                        {
                                            string COMPort = Analyzer.COMPort(loggers[selectedlogger].ProductInfo, UserProfile.Instance.ExportImport.ChosenSavePath, 0);
                                            if (!string.IsNullOrEmpty(COMPort))
                                            {
                                                if (Path.GetDirectoryName(COMPort) == null) COMPort = InternalConstants.DataPath;
                                            }
                                            string SavePath = Path.Combine(COMPort, InternalConstants.ResM.GetString("_Library_Automation_Save_Path"));
                                            if (!string.IsNullOrEmpty(SavePath) && Path.GetDirectoryName(SavePath) == null)
                                            {
                                                SavePath = COMPort;
                                            }
                                            string ResultFilePath = Path.Combine(SavePath, loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Productid +
                                                                "_" + loggers[selectedlogger].ProductInfo.SmartProbes[ProbeNumber - 1].Serialnumber +
                                                                " " + InternalConstants.ResM.GetString("_Library_Information_Label_Serial_Number") + ".pdf");
                                            SavePDF SavePDFToFile = new SavePDF();
                                            SavePDFToFile.ReportSource = Inst1;
                                            SavePDFToFile.FileName = ResultFilePath;
                                            SavePDFToFile.SaveAsPDF();
                                        }
                                    }
                                }
                            }
                            // Advanced for every probe, rendered or not, so it keeps pointing at
                            // the matching element of SmartProbes.
                            ProbeNumber += 1;
                        }
                    }
                }
                catch (Exception EX)
                {
                    // Failures after the window opens are only logged, and the method goes on to
                    // clear Processing.
                    Trace.WriteLine("- CALIBRATION CERTIFICATE Exception: Date Time = " + DateTime.Now.ToString() + " Error:" + EX.Message + " <91>");
                }
            }
            catch (Exception Ex)
            {
                // Catches failures before the window is created, for example while reading the
                // product info or showing the dialogs.
                Trace.WriteLine("- CALIBRATION CERTIFICATE Exception: Date Time = " + DateTime.Now.ToString() + " Error:" + Ex.Message + " <91>");
            }
            // Reached after either catch block as well, so the processing indicator is cleared
            // even when the certificate build fails.
            Processing = false;
        }
    }
}
