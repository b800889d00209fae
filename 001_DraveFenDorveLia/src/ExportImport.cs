using System;
using System.Windows.Forms;
#if SYSTEM_WEB
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.WinControls;
#pragma warning disable 1591
#endif

namespace DraveFen.DorveLia
{
	[Serializable()]
	public partial class ExportImport
	{
		internal ExportImport()
		{
			LoadDefaults(true);
		}

		public double LeftMargin { get; set; }
		public double RightMargin { get; set; }
		public double TopMargin { get; set; }
		public double BottmMargin { get; set; }
		public bool AutoGenerateCSV { get; set; }
        public bool AutoGeneratePDF { get; set; }
        public bool AutoGenerateHtml { get; set; }
        public bool AutoGenerateText { get; set; }
        public bool AutoGenerateMac { get; set; }
        public bool MailAttachLT { get; set; }
		public bool MailAttachCSV { get; set; }
		public bool MailAttachPDF { get; set; }
        public bool MailAttachHtml { get; set; }
        public bool MailAttachText { get; set; }
        public bool MailAttachMac { get; set; }
        public bool CSVPrestart { get; set; }
		public bool CSVHeadings { get; set; }
		public bool CSVSummary { get; set; }
		public bool CSVBlankOutRange { get; set; }
		public bool CSVCustom { get; set; }
		public bool CSVRealTime { get; set; }
		public bool CSVElapsed { get; set; }
		public bool CSVDaySummary { get; set; }
		public string CSVSeparator { get; set; }
		public string CSVExtension { get; set; }
		public string CSVCustomDT { get; set; }
		public bool CSVIndexColumn { get; set; }
		public bool CSVProbeSerial { get; set; }
        public bool HtmlPrestart { get; set; }
        public bool HtmlHeadings { get; set; }
        public bool HtmlSummary { get; set; }
        public bool HtmlBlankOutRange { get; set; }
        public bool HtmlRealTime { get; set; }
        public bool HtmlElapsed { get; set; }
        public bool HtmlDaySummary { get; set; }
        public bool TextPrestart { get; set; }
        public bool TextHeadings { get; set; }
        public bool TextSummary { get; set; }
        public bool TextBlankOutRange { get; set; }
        public bool TextRealTime { get; set; }
        public bool TextElapsed { get; set; }
        public bool TextDaySummary { get; set; }
        public bool MacPrestart { get; set; }
        public bool MacHeadings { get; set; }
        public bool MacSummary { get; set; }
        public bool MacBlankOutRange { get; set; }
        public bool MacRealTime { get; set; }
        public bool MacElapsed { get; set; }        
        public bool MacDaySummary { get; set; }
		public bool PDFChart { get; set; }
		public bool PDFData { get; set; }
		public bool PDFSummary { get; set; }
		public bool PDFDaySummary { get; set; }
		public bool PDFPortrait { get; set; }
		public bool PDFBlankOutRange { get; set; }
		public PAPERSIZE PDFPaperSize { get; set; }
		public bool ShowNumberStarted { get; set; }
		public bool RotateChart { get; set; }

		internal void LoadDefaults(bool NewFile = false)
		{
			if (NewFile)
			{
				LeftMargin = InternalConstants.ExportDataExportImportNewFileLeftMargin;
				if (Country.CountryManager.CurrentCountryCode != "US")
				{
					PDFPaperSize = PAPERSIZE.A4;
				}
				else
				{
					PDFPaperSize = PAPERSIZE.Letter;
				}
				RightMargin = InternalConstants.ExportDataExportImportNewFileRightMargin;
				TopMargin = InternalConstants.ExportDataExportImportNewFileTopMargin;
				BottmMargin = InternalConstants.ExportDataExportImportNewFileBottomMargin;
				AutoGenerateCSV = InternalConstants.ExportDataExportImportNewFileAutoGenerateCSV;
				AutoGeneratePDF = InternalConstants.ExportDataExportImportNewFileAutoGeneratePDF;
				AutoGenerateHtml = InternalConstants.ExportDataExportImportNewFileAutoGenerateHTML;
                AutoGenerateText = InternalConstants.ExportDataExportImportNewFileAutoGenerateText;
                AutoGenerateMac = InternalConstants.ExportDataExportImportNewFileAutoGenerateMAC;
                MailAttachLT = InternalConstants.ExportDataExportImportNewFileMailAttachLT;
				MailAttachCSV = InternalConstants.ExportDataExportImportNewFileMailAttachCSV;
				MailAttachPDF = InternalConstants.ExportDataExportImportNewFileMailAttachPDF;
				MailAttachHtml = InternalConstants.ExportDataExportImportNewFileMailAttachHTML;
                MailAttachText = InternalConstants.ExportDataExportImportNewFileMailAttachText;
                MailAttachMac = InternalConstants.ExportDataExportImportNewFileMailAttachMac;
                CSVPrestart = InternalConstants.ExportDataExportImportNewFileCSVPreStart;
				CSVHeadings = InternalConstants.ExportDataExportImportNewFileCSVHeadings;
				CSVSummary = InternalConstants.ExportDataExportImportNewFileCSVSummary;
				CSVBlankOutRange = InternalConstants.ExportDataExportImportNewFileCSVBlankOutRange;
				CSVCustom = InternalConstants.ExportDataExportImportNewFileCSVCustom;
				CSVRealTime = InternalConstants.ExportDataExportImportNewFileCSVRealTime;
				CSVElapsed = InternalConstants.ExportDataExportImportNewFileCSVElapsed;
				CSVDaySummary = InternalConstants.ExportDataExportImportNewFileCSVDaySummary;
				CSVIndexColumn = InternalConstants.ExportDataExportImportNewFileCSVIndexColumn;
				CSVProbeSerial = InternalConstants.ExportDataExportImportNewFileCSVProbeSerial;
				HtmlPrestart = InternalConstants.ExportDataExportImportNewFileHTMLPrestart;
				HtmlHeadings = InternalConstants.ExportDataExportImportNewFileHTMLHeadings;
				HtmlSummary = InternalConstants.ExportDataExportImportNewFileHTMLSummary;
				HtmlBlankOutRange = InternalConstants.ExportDataExportImportNewFileHTMLBlankOutRange;
				HtmlRealTime = InternalConstants.ExportDataExportImportNewFileHTMLRealTime;
				HtmlElapsed = InternalConstants.ExportDataExportImportNewFileHTMLElapsed;
				HtmlDaySummary = InternalConstants.ExportDataExportImportNewFileHTMLDaySummary;
                TextPrestart = InternalConstants.ExportDataExportImportNewFileTextPrestart;
                TextHeadings = InternalConstants.ExportDataExportImportNewFileTextHeadings;
                TextSummary = InternalConstants.ExportDataExportImportNewFileTextSummary;
                TextBlankOutRange = InternalConstants.ExportDataExportImportNewFileTextBlankOutRange;
                TextRealTime = InternalConstants.ExportDataExportImportNewFileTextRealTime;
                TextElapsed = InternalConstants.ExportDataExportImportNewFileTextElapsed;
                TextDaySummary = InternalConstants.ExportDataExportImportNewFileTextDaySummary;
                MacPrestart = InternalConstants.ExportDataExportImportNewFileMacPrestart;
                MacHeadings = InternalConstants.ExportDataExportImportNewFileMacHeadings;
                MacSummary = InternalConstants.ExportDataExportImportNewFileMacSummary;
                MacBlankOutRange = InternalConstants.ExportDataExportImportNewFileMacBlankOutRange;
                MacRealTime = InternalConstants.ExportDataExportImportNewFileMacRealTime;
                MacElapsed = InternalConstants.ExportDataExportImportNewFileMacElapsed;
                MacDaySummary = InternalConstants.ExportDataExportImportNewFileMacDaySummary;
				PDFChart = InternalConstants.ExportDataExportImportNewFilePDFChart;
				PDFData = InternalConstants.ExportDataExportImportNewFilePDFData;
				PDFSummary = InternalConstants.ExportDataExportImportNewFilePDFSummary;
				PDFDaySummary = InternalConstants.ExportDataExportImportNewFilePDFDaySummary;
				PDFPortrait = InternalConstants.ExportDataExportImportNewFilePDFPortrait;
				PDFBlankOutRange = InternalConstants.ExportDataExportImportNewFilePDFBlankOutRange;
			}
			if (CSVSeparator == null)
			{
				CSVSeparator = InternalConstants.ExportDataExportImportNewFileCSVSeparator;
			}
			if (CSVCustomDT == null)
			{
				CSVCustomDT = "";
			}
			if (PDFPaperSize == 0)
			{
				PDFPaperSize = PAPERSIZE.A4;
			}
			if ((!(CSVPrestart || CSVSummary || CSVHeadings
				|| CSVCustom || CSVBlankOutRange
				|| CSVRealTime || CSVElapsed || CSVDaySummary)))
			{
				if ((!(HtmlPrestart || HtmlSummary || HtmlHeadings
					|| HtmlBlankOutRange || HtmlRealTime
					|| HtmlElapsed || HtmlDaySummary)))
				{
					CSVSummary = InternalConstants.ExportDataExportImportNewFileCSVSummary;
				}
			}
			if ((!(TextPrestart || TextSummary || TextHeadings
				|| TextBlankOutRange || TextRealTime
				|| TextElapsed || TextDaySummary)))
			{
				if ((!(MacPrestart || MacSummary || MacHeadings
					|| MacBlankOutRange || MacRealTime
					|| MacElapsed || MacDaySummary)))
				{
					HtmlSummary = InternalConstants.ExportDataExportImportNewFileHTMLSummary;
				}
			}
			if ((!(PDFChart || PDFData || PDFSummary
				|| PDFDaySummary
				|| PDFBlankOutRange)))
			{
				if ((!(CSVPrestart || CSVSummary || CSVHeadings
					|| CSVCustom || CSVBlankOutRange
					|| CSVRealTime || CSVElapsed || CSVDaySummary)))
				{
					PDFChart = InternalConstants.ExportDataExportImportNewFilePDFChart;
				}
			}
			if ((!(HtmlPrestart || HtmlSummary || HtmlHeadings
				|| HtmlBlankOutRange
				|| HtmlRealTime || HtmlElapsed || HtmlDaySummary)))
			{
				if ((!(CSVPrestart || CSVSummary || CSVHeadings
					|| CSVCustom || CSVBlankOutRange
					|| CSVRealTime || CSVElapsed || CSVDaySummary)))
				{
					HtmlSummary = InternalConstants.ExportDataExportImportNewFileHTMLSummary;
				}
			}
			if ((!(TextPrestart || TextSummary || TextHeadings
				|| TextBlankOutRange || TextRealTime
				|| TextElapsed || TextDaySummary)))
			{
				if ((!(CSVPrestart || CSVSummary || CSVHeadings
					|| CSVCustom || CSVBlankOutRange
					|| CSVRealTime || CSVElapsed || CSVDaySummary)))
				{
                    TextSummary = InternalConstants.ExportDataExportImportNewFileTextSummary;
				}
			}
			if ((!(MacPrestart || MacSummary || MacHeadings
				|| MacBlankOutRange || MacRealTime
				|| MacElapsed || MacDaySummary)))
			{
				if ((!(CSVPrestart || CSVSummary || CSVHeadings
					|| CSVCustom || CSVBlankOutRange
					|| CSVRealTime || CSVElapsed || CSVDaySummary)))
				{
                    MacSummary = InternalConstants.ExportDataExportImportNewFileMacSummary;
				}
			}

			if (!MailAttachLT)
			{
				if (AutoGenerateCSV == false)
				{
					MailAttachLT = true;
				}
			}
			if (!MailAttachPDF)
			{
				if (AutoGeneratePDF == false)
				{
					MailAttachPDF = true;
				}
			}
			if ((!(MailAttachCSV || MailAttachPDF || MailAttachLT
				|| MailAttachHtml || MailAttachText || MailAttachMac)))
			{
				MailAttachMac = InternalConstants.ExportDataExportImportNewFileMailAttachMac;
			}

			if (InternalConstants.Branding == BRANDING.Factory_Test)
			{
				if (CSVExtension == null)
				{
					CSVExtension = InternalConstants.ExportDataExportImportNewFileCSVExtension;
				}
			}
			else if (CSVExtension == null)
			{
				CSVExtension = "";
			}
			if (NewFile)
			{
				CSVRealTime = InternalConstants.ExportDataExportImportNewFileCSVRealTime;
			}
        }
	}
}
