/*
 * Builds a certificate report from the product info it holds and saves it as a PDF on a separate
 * STA thread. Callers pass the info through SetProductInfo before calling SaveToFile, since the
 * thread reads it only when it runs. GenerateCalCert fills the shared report source and, when no
 * file name is set, uses the serial number in the data folder, then hands both to SavePDF.
 */
using System.Windows.Forms;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Reporting.Drawing;




namespace DraveFen.DorveLia.GeneralClasses
{
    internal sealed partial class SaveCalCert
    {
        private InstanceReportSource reportsource;
        private System.Collections.Hashtable deviceinfo;

        private string filename;

        private SDK.DraveFenIO.ProductInfo draveFenInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        internal SaveCalCert()
        {
            this.reportsource = new InstanceReportSource();
            this.deviceinfo = new System.Collections.Hashtable();
            filename = "";
            draveFenInfo = new SDK.DraveFenIO.ProductInfo();
        }

        internal void SaveToFile()
        {
            System.Threading.Thread thread = new System.Threading.Thread(this.GenerateCalCert);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            // As a background thread it does not keep the process alive, so closing the
            // application can end a save in progress.
            thread.IsBackground = true;
            thread.Start();
        }

        internal void SetProductInfo(SDK.DraveFenIO.ProductInfo Info)
        {
            this.draveFenInfo = Info;
        }

        /// <summary>Builds the logger's certificate and saves it (the file name defaults to the serial number in the data folder).</summary>
        private void GenerateCalCert()
        {
            CalibrationCert cert = new CalibrationCert();
            cert.MakeRepData(new ReportData(draveFenInfo), false, 0, true);
            reportsource.ReportDocument = cert;
            // The path is set only once, so later runs keep the first path even if SetProductInfo
            // has changed the serial number.
            if (filename.Length == 0)
            {
                filename = System.IO.Path.Combine(InternalConstants.DataPath, draveFenInfo.SerialNumber + ".pdf");
            }
            SavePDF();
        }

        private void SavePDF()
        {
            new DraveFen.DorveLia.SavePDF { ReportSource = reportsource, FileName = filename, ReportingTags = deviceinfo }.SaveAsPDF();
        }





    }
}
