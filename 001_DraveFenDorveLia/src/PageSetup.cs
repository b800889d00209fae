using System;
using System.Drawing.Printing;
#if SYSTEM_WEB
using System.Web;
#pragma warning disable 1591
#endif

namespace DraveFen.DorveLia
{
	[Serializable()]
	public partial class PageSetup
	{
		internal PageSetup()
		{
			LoadDefaults(true);
		}

		public double LeftMargin { get; set; }
		public double RightMargin { get; set; }
		public double TopMargin { get; set; }
		public double BottomMargin { get; set; }
		public double PaperWidth { get; set; }
		public double PaperHeight { get; set; }
		public int PaperKind { get; set; }
		public bool Landscape { get; set; }
		public int ReportDefaultZoom { get; set; }
		public int ReportZoomPercent { get; set; }

		internal void LoadDefaults(bool NewFile = false)
		{
			if (LeftMargin == 0)
			{
				LeftMargin = (double)InternalConstants.PageSetupNewFileLeftMargin;
			}
			if (RightMargin == 0)
			{
				RightMargin = (double)InternalConstants.PageSetupNewFileRightMargin;
			}
			if (TopMargin == 0)
			{
				TopMargin = (double)InternalConstants.PageSetupNewFileTopMargin;
			}
			if (BottomMargin == 0)
			{
				BottomMargin = (double)InternalConstants.PageSetupNewFileBottomMargin;
			}
			if (ReportDefaultZoom == 0)
			{
				ReportDefaultZoom = InternalConstants.PageSetupDefaultZoom;
				ReportZoomPercent = InternalConstants.PageSetupDefaultZoomPercent;
			}
			if (NewFile)
			{
				PaperSize paperSize;
				if (Country.CountryManager.CurrentCountryCode != "US")
				{
					PaperKind = (int)System.Drawing.Printing.PaperKind.A4;
					paperSize = PaperSizeHelper.GetPaperSize(PAPERSIZE.A4);
				}
				else
				{
					PaperKind = (int)System.Drawing.Printing.PaperKind.Letter;
					paperSize = PaperSizeHelper.GetPaperSize(PAPERSIZE.Letter);
				}
				PaperWidth = (int)(paperSize.Width / 100.0 * 25.4);
				PaperHeight = (int)(paperSize.Height / 100.0 * 25.4);
			}
		}
	}
}
