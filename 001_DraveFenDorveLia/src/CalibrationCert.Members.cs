using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DraveFen.SDK.ImportExport;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace DraveFen.DorveLia
{
    // The certificate's state and the members its callers use.
    public partial class CalibrationCert
    {
        internal List<string> CalPoints1, CalPoints2, CalPoints3, CalPoints4, CalPoints5, CalPoints6, CalPoints7, CalPoints8, CalPoints9;
        internal List<string> Deviations1, Deviations2, Deviations3, Deviations4, Deviations5, Deviations6, Deviations7, Deviations8;
        internal List<string> HumCalPoints1, HumDeviations1;
        internal List<string> calPoints, deviations, humcalPoints, humdeviations;
        internal string SerialNumber, LoggerModel;
        internal bool isHumidity, isProbe, notAvailable, recalibrated;
        internal DateTime CertificateDate;
        /// <summary>The upload's note on the certificate (the logger's product code).</summary>
        internal readonly CertInstructions Instructions = new CertInstructions();
        internal sealed class CertInstructions { internal string Text; }

        internal string DisplayName { get => DocumentName; set => DocumentName = value; }
        internal CultureInfo ReportCulture { get => Culture; set => Culture = value; }

        private void InitializeDoc()
        {
            CertificateDate = DateTime.Today;
        }

        /// <summary>Binds the report data; a channel above 0 is that smart probe's certificate.</summary>
        internal void MakeRepData(ReportData RepData, bool Preview, short Channel, bool PDF)
        {
            data = RepData;
            DataSource = RepData;
            isProbe = Channel > 0;
            BindStaticFields(isProbe, Channel);
        }


        /// <summary>Renders the certificate in the export format and writes it to the file.</summary>
        internal static void Export(string FileName, InstanceReportSource Source, EXPORTTYPE Type)
        {
            RenderingResult result = new ReportProcessor().RenderReport(Type.ToString(), Source, null);
            File.WriteAllBytes(FileName, result.DocumentBytes);
        }

        internal void ShowPointTables(bool temperature, bool humidity)
        {
            CalPointsTable.Visible = temperature;
            HumCalPointsTable.Visible = humidity;
        }

        private void CalPointsTable_NeedDataSource(object sender, EventArgs e)
        {
            RefTempText.Value = "=Fields.Point";
            DeviationText.Value = "=Fields.Deviation";
            ((Table)sender).DataSource = calPoints.Select((p, i) => new { Point = p, Deviation = i < deviations.Count ? deviations[i] : "" }).ToList();
        }

        private void HumCalPointsTable_NeedDataSource(object sender, EventArgs e)
        {
            RefHumText.Value = "=Fields.Point";
            HumDeviationText.Value = "=Fields.Deviation";
            ((Table)sender).DataSource = humcalPoints.Select((p, i) => new { Point = p, Deviation = i < humdeviations.Count ? humdeviations[i] : "" }).ToList();
        }
    }
}
