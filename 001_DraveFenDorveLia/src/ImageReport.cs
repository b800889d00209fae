/*
 * Builds a one-page A4 Telerik report that shows a single chart picture, with a logo, serial and
 * description in the header and time, page count, source and path in the footer. The constructor
 * sets the thread cultures, builds the layout, then fills the fixed header and footer values. A
 * caller then supplies the chart through one of two paths. SetChartJPG scales, re-encodes and
 * rotates the image. SetChartEMF clones it unchanged.
 */
using System;
using System.IO;
using System.Drawing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace DraveFen.DorveLia
{
public class ImageReport : BaseReport
{
    internal Image ChartImage = null;
    private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
    private Telerik.Reporting.DetailSection detail;
    private Telerik.Reporting.PageFooterSection pageFooterSection1;
    private Telerik.Reporting.PictureBox ReportLogo;
    internal Telerik.Reporting.TextBox CurrentTimeTextBox;
    internal Telerik.Reporting.TextBox PageNumberLabel;
    internal Telerik.Reporting.TextBox SourceTextBox;
    internal Telerik.Reporting.PictureBox LoggerChartImage;
    internal Telerik.Reporting.TextBox PathTextBox;
    internal Telerik.Reporting.TextBox SerialNumTextBox;
    internal Telerik.Reporting.TextBox DescriptionTextBox;

    //________________________________________________________________________

		public ImageReport()
		{
			
			// Cultures are set before BindStaticFields because DateTime.ToString formats with
			// CurrentCulture and ResourceManager lookups follow CurrentUICulture.
			var defaultCulture = InternalConstants.Culture;
			System.Threading.Thread.CurrentThread.CurrentCulture = defaultCulture;
			defaultCulture = InternalConstants.WindowsCulture;
			System.Threading.Thread.CurrentThread.CurrentUICulture = defaultCulture;

			//
			// Required for telerik Reporting designer support
			//
			InitializeComponent();
			// bind the report fields
			BindStaticFields();

		}

    //________________________________________________________________________

    internal void BindStaticFields()
    {
        // This replaces the designer's "=Now()" expression with a fixed string formatted once, at
        // construction time.
        CurrentTimeTextBox.Value = string.Format(InternalConstants.ResM.GetString("SPR14691"), 
            DateTime.Now.ToString(App.Config.ChartOptions.DateFormat + "SPR17924" + App.Config.ChartOptions.TimeFormat));
        // This builds a Telerik expression of the form = "label " + PageCount + " suffix", which
        // replaces the designer's "=Page".
        PageNumberLabel.Value = "= \"" + InternalConstants.ResM.GetString("SPR22417") + " \" + " 
            + "PageCount + \" " + InternalConstants.ResM.GetString("SPR22495") + "\"";
        ReportLogo.Value = LogoImage;
   }
    //________________________________________________________________________
    internal void SetChartJPG(Image EmfImage)
    {
        MemoryStream PNGStream = new MemoryStream();
        try
        {
            Image bmp = EmfImage;

            // Width scales by KH and height by KW. With a 400x300 source and both set to 2, the
            // bitmap is 800x600.
            int imageWidth = (bmp.Size.Width * KH);
            int imageHeight = bmp.Size.Height * KW;
            new Bitmap(bmp, new Size(imageWidth, imageHeight)).Save(PNGStream, ImageFormat.Png);
            ChartImage = Image.FromStream(PNGStream);
            // Rotate270 swaps the axes, so an 800x600 bitmap becomes 600x800.
            ChartImage.RotateFlip(RotateFlipType.Rotate270FlipNone);
            // Without RotateChart, the extra 180 gives a net 90° clockwise turn. With it, the net
            // turn is 270° clockwise.
            if (!App.Config.ExportImport.RotateChart)
            {
                ChartImage.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            LoggerChartImage.Value = (Image)ChartImage.Clone();
        }
        finally
        {
            if (PNGStream != null)
            {
                PNGStream.Dispose();
            }
        }     
    }
    //________________________________________________________________________

    internal void SetChartEMF(Image EmfImage)
    {
        // No scaling or rotation happens here. ChartImage and the picture box share this one
        // clone.
        ChartImage = (Image)EmfImage.Clone();
        LoggerChartImage.Value = ChartImage;
    }
#region Component Designer generated code
	/// <summary>
	/// Required method for Telerik Reporting designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
    private void InitializeComponent()
    {
        Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
        this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
        this.ReportLogo = new Telerik.Reporting.PictureBox();
        this.SerialNumTextBox = new Telerik.Reporting.TextBox();
        this.DescriptionTextBox = new Telerik.Reporting.TextBox();
        this.detail = new Telerik.Reporting.DetailSection();
        this.LoggerChartImage = new Telerik.Reporting.PictureBox();
        this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
        this.CurrentTimeTextBox = new Telerik.Reporting.TextBox();
        this.PageNumberLabel = new Telerik.Reporting.TextBox();
        this.SourceTextBox = new Telerik.Reporting.TextBox();
        this.PathTextBox = new Telerik.Reporting.TextBox();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        // 
        // pageHeaderSection1
        // 
        this.pageHeaderSection1.Height = Unit.Inch(0.4166666567325592D);
        this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ReportLogo,
            this.SerialNumTextBox,
            this.DescriptionTextBox});
        this.pageHeaderSection1.Name = "pageHeaderSection1";
        styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
        styleRule1.Style.Padding.Left = Unit.Mm(0D);
        styleRule1.Style.Padding.Right = Unit.Mm(0D);
        // 
        // ReportLogo
        // 
        this.ReportLogo.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.ReportLogo.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(0D), Unit.Mm(2D));
        this.ReportLogo.Name = "ReportLogo";
        this.ReportLogo.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(20D), Unit.Mm(16.8D));
        this.ReportLogo.SizingMode = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
        // 
        // SerialNumTextBox
        // 
        this.SerialNumTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.SerialNumTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(57.999988555908203D), Unit.Mm(6D));
        this.SerialNumTextBox.Name = "SerialNumTextBox";
        this.SerialNumTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(154D), Unit.Mm(8D));
        this.SerialNumTextBox.Style.BackgroundColor = System.Drawing.Color.White;
        this.SerialNumTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.SerialNumTextBox.Value = "";
        this.SerialNumTextBox.StyleName = "PageInfo";
        // 
        // DescriptionTextBox
        // 
        this.DescriptionTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.DescriptionTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(57.999988555908203D), Unit.Mm(25D));
        this.DescriptionTextBox.Name = "DescriptionTextBox";
        this.DescriptionTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(155D), Unit.Mm(7D));
        this.DescriptionTextBox.Style.BackgroundColor = System.Drawing.Color.White;
        this.DescriptionTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.DescriptionTextBox.StyleName = "PageInfo";
        this.DescriptionTextBox.Value = global::DraveFen.DorveLia.Properties.Resources.SPR59;
        // 
        // detail
        // 
        this.detail.Height = Unit.Mm(200D);
        this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.LoggerChartImage});
        this.detail.Name = "detail";
        // 
        // LoggerChartImage
        // 
        this.LoggerChartImage.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.LoggerChartImage.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(0.5D), Unit.Mm(4.9999995231628418D));
        this.LoggerChartImage.Name = "LoggerChartImage";
        this.LoggerChartImage.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Mm(185D), Unit.Mm(185D));
        this.LoggerChartImage.SizingMode = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
        // 
        // pageFooterSection1
        // 
        this.pageFooterSection1.Height = Unit.Inch(0.4166666567325592D);
        this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.CurrentTimeTextBox,
            this.PageNumberLabel,
            this.SourceTextBox,
            this.PathTextBox});
        this.pageFooterSection1.Name = "pageFooterSection1";
        // 
        // CurrentTimeTextBox
        // 
        this.CurrentTimeTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.CurrentTimeTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(0D), Unit.Mm(2.0000009536743164D));
        this.CurrentTimeTextBox.Name = "CurrentTimeTextBox";
        this.CurrentTimeTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(2.1944446563720703D), Unit.Mm(6.0000009536743164D));
        this.CurrentTimeTextBox.Style.BackgroundColor = System.Drawing.Color.White;
        this.CurrentTimeTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.CurrentTimeTextBox.Value = "=Now()";
        this.CurrentTimeTextBox.StyleName = "PageInfo";
        // 
        // PageNumberLabel
        // 
        this.PageNumberLabel.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.PageNumberLabel.CanShrink = false;
        this.PageNumberLabel.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(65D), Unit.Mm(2.0000009536743164D));
        this.PageNumberLabel.Name = "PageNumberLabel";
        this.PageNumberLabel.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(1.1527775526046753D), Unit.Mm(6.0000009536743164D));
        this.PageNumberLabel.Style.BackgroundColor = System.Drawing.Color.White;
        this.PageNumberLabel.Style.Color = System.Drawing.Color.Black;
        this.PageNumberLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
        this.PageNumberLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.PageNumberLabel.Value = "=Page";
        this.PageNumberLabel.StyleName = "PageInfo";
        // 
        // SourceTextBox
        // 
        this.SourceTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.SourceTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Inch(0D), Unit.Inch(0D));
        this.SourceTextBox.Name = "SourceTextBox";
        this.SourceTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(6.0069446563720703D), Unit.Mm(6.0000009536743164D));
        this.SourceTextBox.Style.BackgroundColor = System.Drawing.Color.White;
        this.SourceTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.SourceTextBox.Value = "";
        this.SourceTextBox.StyleName = "PageInfo";
        // 
        // PathTextBox
        // 
        this.PathTextBox.Anchoring = Telerik.Reporting.AnchoringStyles.None;
        this.PathTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Mm(125D), Unit.Mm(2.0000009536743164D));
        this.PathTextBox.Name = "PathTextBox";
        this.PathTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(1.1527780294418335D), Unit.Mm(6.0000009536743164D));
        this.PathTextBox.Style.BackgroundColor = System.Drawing.Color.White;
        this.PathTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
        this.PathTextBox.Value = "";
        this.PathTextBox.StyleName = "PageInfo";
        // 
        // ImageReport
        // 
        this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection1,
            this.detail,
            this.pageFooterSection1});
        this.Name = "ImageReport";
        this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Unit.Mm(5D), Unit.Mm(3.5D), Unit.Mm(3.5D), Unit.Mm(3.5D));
        this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
        this.Style.BackgroundColor = System.Drawing.Color.White;
        this.Style.Font.Name = "Microsoft Sans Serif";
        this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
        this.Width = Telerik.Reporting.Drawing.Unit.Mm(20.35999870300293D);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

    }
#endregion
}
}
