using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>The PDF, CSV and chart settings a logger keeps for the report it writes itself.</summary>
    [Serializable]
    [ComVisible(true)]
    public partial class PDFInfo
    {
        public PDF_OPTIONS PDFOptions;
        public PDF_EXTRA_FLAGS PDFExtraFlags;
        public USB_FILE_CONTROL FileControl;
        public uint PDFLanguage;
        public PDF_CHART_OPTIONS ChartOptions;
        public PDF_CHART_SCALING ChartYAxisScaling;
        public double ChartYAxisMax;
        public double ChartYAxisMin;
        public byte CSVOptions;
        public int TimeZone;
        public uint MKTDeltaH;
        public uint PDFModelName;
        public byte LogoId;
        public byte LogoFileType;
        public ushort PDFLogoAddr;
        public ushort PDFLogoSize;
        public string Brandname = "";
        public string PDFDescName = "";
        public string PDFPassword = "";
    }
}
