/*
 * Derives page geometry and report font sizes for the Document. GetPaperSize reads margins and a
 * paper choice from the user profile and stores the printable width and height. ReportAdjustFont
 * picks content and header font sizes from the report's size.
 */
namespace DraveFen.DorveLia
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Document.
    /// <remarks>
    /// Dispotition  Strategy
    ///     full-width = paper-width - left-margin - right-margin
    /// </remarks>
    /// </summary>
    public partial class Document : DocumentBase
    {
        /// ===============================================================
        /// Methods
        /// ===============================================================
        #region  Methods

        // Paper-size strategy.
        private void GetPaperSize (bool PDF)
        {
            this.leftmargin = new Unit (UserProfile.Instance.PageSetup.LeftMargin);
            this.rightmargin = new Unit (UserProfile.Instance.PageSetup.RightMargin);
            this.topmargin = new Unit (UserProfile.Instance.PageSetup.TopMargin);
            this.bottommargin = new Unit (UserProfile.Instance.PageSetup.BottomMargin);

            // For PDF, the profile's paper kind is cast to PAPERSIZE. Otherwise the CustomSize
            // flag chooses Legal over Letter.
            this.papersize = PaperSizeHelper.GetPaperSize(PDF ? (PAPERSIZE)UserProfile.Instance.ExportImport.PaperKind : (UserProfile.Instance.ExportImport.CustomSize ? PAPERSIZE.Legal : PAPERSIZE.Letter));
            
            this.height = new Unit(papersize.Height);
            this.width = new Unit(papersize.Width);
            // The printable area is paper size minus both margins: a width of 8.5 with margins of
            // 1 and 1 leaves 6.5.
            this.fullwidth = (width - leftmargin) - rightmargin;
            this.fullheight = (height - topmargin) - bottommargin;
        }

        // Document AdjustFont strategy.
        private void ReportAdjustFont (TICReport Report)
        {
            Unit settlewidth;
            SizeU size;
            size = Report.Size;
            settlewidth = size.Width;

            // In landscape, the report's height is measured instead of its width.
            if ((bool) Report.Landscape)
            {
                size = Report.Size;
                settlewidth = size.Height;
            }
            contentsize = 8;
            headersize = 10;
            // Thresholds are tested from largest to smallest, and each later match overrides the
            // earlier one. So 2.5 gives 5/7, 0.8 gives 1/3, and anything above 3 keeps 8/10.
            if ((settlewidth <= (new Unit(3.0F))))
            {
                contentsize = 5;
                headersize = 7;
            }
            if ((settlewidth <= (new Unit(2.0F))))
            {
                contentsize = 3;
                headersize = 5;
            }
            if ((settlewidth <= (new Unit(1.0F))))
            {
                contentsize = 1;
                headersize = 3;
            }
        }     
    	#endregion  // Methods
    }
}
