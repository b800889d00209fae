using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace DraveFen.DorveLia
{
    public partial class CalibrationCert : BaseReport
    {
        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationCert));
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            this.RefTempLabel = new Telerik.Reporting.TextBox();
            this.DeviationLabel = new Telerik.Reporting.TextBox();
            this.PassFailLabel = new Telerik.Reporting.TextBox();
            this.AdjustmentLabel = new Telerik.Reporting.TextBox();
            this.RefHumLabel = new Telerik.Reporting.TextBox();
            this.HumDeviationLabel = new Telerik.Reporting.TextBox();
            this.HumPassFailLabel = new Telerik.Reporting.TextBox();
            this.HumAdjustmentLabel = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.detail = new Telerik.Reporting.DetailSection();
            this.reportHeader = new Telerik.Reporting.ReportHeaderSection();
            this.BackgroundPicture = new Telerik.Reporting.PictureBox();
            this.CalCertTitle = new Telerik.Reporting.TextBox();
            this.CertNumberText = new Telerik.Reporting.TextBox();
            this.CertModelText = new Telerik.Reporting.TextBox();
            this.SerialNumText = new Telerik.Reporting.TextBox();
            this.CalCertText1 = new Telerik.Reporting.TextBox();
            this.CalCertText2 = new Telerik.Reporting.TextBox();
            this.CalCertText4 = new Telerik.Reporting.TextBox();
            this.CalCertText5 = new Telerik.Reporting.TextBox();
            this.CalCertText7 = new Telerik.Reporting.TextBox();
            this.CalCertText6 = new Telerik.Reporting.TextBox();
            this.CalCertText8 = new Telerik.Reporting.TextBox();
            this.AddressText = new Telerik.Reporting.TextBox();
            this.CalCertText4a = new Telerik.Reporting.TextBox();
            this.CalCertText4b = new Telerik.Reporting.TextBox();
            this.CertSignature = new Telerik.Reporting.PictureBox();
            this.CalPointsTable = new Telerik.Reporting.Table();
            this.RefTempText = new Telerik.Reporting.TextBox();
            this.PassFailText = new Telerik.Reporting.TextBox();
            this.DeviationText = new Telerik.Reporting.TextBox();
            this.AdjustmentText = new Telerik.Reporting.TextBox();
            this.HumCalPointsTable = new Telerik.Reporting.Table();
            this.RefHumText = new Telerik.Reporting.TextBox();
            this.HumPassFailText = new Telerik.Reporting.TextBox();
            this.HumDeviationText = new Telerik.Reporting.TextBox();
            this.HumAdjustmentText = new Telerik.Reporting.TextBox();
            this.HumCalPointsText = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // RefTempLabel
            // 
            this.RefTempLabel.CanGrow = false;
            this.RefTempLabel.CanShrink = false;
            this.RefTempLabel.Name = "RefTempLabel";
            this.RefTempLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.RefTempLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefTempLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefTempLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefTempLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.RefTempLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.RefTempLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.RefTempLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.RefTempLabel.Style.Visible = true;
            this.RefTempLabel.TextWrap = false;
            this.RefTempLabel.Value = "";
            // 
            // DeviationLabel
            // 
            this.DeviationLabel.Name = "DeviationLabel";
            this.DeviationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.DeviationLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.DeviationLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.DeviationLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.DeviationLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.DeviationLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.DeviationLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.DeviationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DeviationLabel.StyleName = "";
            // 
            // PassFailLabel
            // 
            this.PassFailLabel.CanGrow = false;
            this.PassFailLabel.CanShrink = false;
            this.PassFailLabel.Name = "PassFailLabel";
            this.PassFailLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.PassFailLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.PassFailLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.PassFailLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.PassFailLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.PassFailLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.PassFailLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.PassFailLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.PassFailLabel.Style.Visible = true;
            this.PassFailLabel.TextWrap = false;
            // 
            // AdjustmentLabel
            // 
            this.AdjustmentLabel.Name = "AdjustmentLabel";
            this.AdjustmentLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.AdjustmentLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.AdjustmentLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.AdjustmentLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.AdjustmentLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.AdjustmentLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.AdjustmentLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.AdjustmentLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AdjustmentLabel.StyleName = "";
            // 
            // RefHumLabel
            // 
            this.RefHumLabel.CanGrow = false;
            this.RefHumLabel.CanShrink = false;
            this.RefHumLabel.Name = "RefHumLabel";
            this.RefHumLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.RefHumLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefHumLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefHumLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefHumLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.RefHumLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.RefHumLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.RefHumLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.RefHumLabel.Style.Visible = true;
            this.RefHumLabel.TextWrap = false;
            this.RefHumLabel.Value = "";
            // 
            // HumDeviationLabel
            // 
            this.HumDeviationLabel.Name = "HumDeviationLabel";
            this.HumDeviationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumDeviationLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumDeviationLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumDeviationLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumDeviationLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumDeviationLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.HumDeviationLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumDeviationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumDeviationLabel.StyleName = "";
            // 
            // HumPassFailLabel
            // 
            this.HumPassFailLabel.CanGrow = false;
            this.HumPassFailLabel.CanShrink = false;
            this.HumPassFailLabel.Name = "HumPassFailLabel";
            this.HumPassFailLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumPassFailLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumPassFailLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumPassFailLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumPassFailLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumPassFailLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.HumPassFailLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumPassFailLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumPassFailLabel.Style.Visible = true;
            this.HumPassFailLabel.TextWrap = false;
            // 
            // HumAdjustmentLabel
            // 
            this.HumAdjustmentLabel.Name = "HumAdjustmentLabel";
            this.HumAdjustmentLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumAdjustmentLabel.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumAdjustmentLabel.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumAdjustmentLabel.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumAdjustmentLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumAdjustmentLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(1D);
            this.HumAdjustmentLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumAdjustmentLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumAdjustmentLabel.StyleName = "";
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.KeepTogether = false;
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Mm(8.37D);
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.Style.Visible = true;
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.KeepTogether = false;
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Mm(8.37D);
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.Style.Visible = true;
            // 
            // detail
            // 
            this.detail.KeepTogether = false;
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Mm(126.4D);
            this.detail.Name = "detail";
            this.detail.Style.Visible = true;
            // 
            // reportHeader
            // 
            this.reportHeader.Height = Telerik.Reporting.Drawing.Unit.Mm(288D);
            this.reportHeader.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.BackgroundPicture,
            this.CalCertTitle,
            this.CertNumberText,
            this.CertModelText,
            this.SerialNumText,
            this.CalCertText1,
            this.CalCertText2,
            this.CalCertText4,
            this.CalCertText5,
            this.CalCertText7,
            this.CalCertText6,
            this.CalCertText8,
            this.AddressText,
            this.CalCertText4a,
            this.CalCertText4b,
            this.CertSignature,
            this.CalPointsTable,
            this.HumCalPointsTable,
            this.HumCalPointsText});
            this.reportHeader.Name = "reportHeader";
            this.reportHeader.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            // 
            // BackgroundPicture
            // 
            this.BackgroundPicture.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.BackgroundPicture.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.BackgroundPicture.MimeType = "image/jpeg";
            this.BackgroundPicture.Name = "BackgroundPicture";
            this.BackgroundPicture.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(210D), Telerik.Reporting.Drawing.Unit.Mm(297D));
            this.BackgroundPicture.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.BackgroundPicture.Value = ((object)(resources.GetObject("BackgroundPicture.Value")));
            // 
            // CalCertTitle
            // 
            this.CalCertTitle.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertTitle.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.04D), Telerik.Reporting.Drawing.Unit.Mm(17.04D));
            this.CalCertTitle.Name = "CalCertTitle";
            this.CalCertTitle.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(91.04D), Telerik.Reporting.Drawing.Unit.Mm(12.13D));
            this.CalCertTitle.Style.Color = System.Drawing.Color.White;
            this.CalCertTitle.Style.Font.Bold = true;
            this.CalCertTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(14D);
            this.CalCertTitle.Style.Font.Underline = true;
            this.CalCertTitle.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertTitle.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CertNumberText
            // 
            this.CertNumberText.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CertNumberText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.04D), Telerik.Reporting.Drawing.Unit.Mm(34.02D));
            this.CertNumberText.Name = "CertNumberText";
            this.CertNumberText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(98.27D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CertNumberText.Style.Font.Bold = true;
            this.CertNumberText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.CertNumberText.Style.Font.Underline = true;
            this.CertNumberText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CertNumberText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CertModelText
            // 
            this.CertModelText.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CertModelText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(132.08D), Telerik.Reporting.Drawing.Unit.Mm(34.02D));
            this.CertModelText.Name = "CertModelText";
            this.CertModelText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(74.97D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CertModelText.Style.Font.Bold = true;
            this.CertModelText.Style.Font.Italic = true;
            this.CertModelText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.CertModelText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CertModelText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.CertModelText.Value = "";
            // 
            // SerialNumText
            // 
            this.SerialNumText.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.SerialNumText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(182.88D), Telerik.Reporting.Drawing.Unit.Mm(34.02D));
            this.SerialNumText.Name = "SerialNumText";
            this.SerialNumText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(7.94D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.SerialNumText.Style.Font.Bold = true;
            this.SerialNumText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.SerialNumText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.SerialNumText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText1
            // 
            this.CalCertText1.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(54.61D));
            this.CalCertText1.Name = "CalCertText1";
            this.CalCertText1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(16.04D));
            this.CalCertText1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText2
            // 
            this.CalCertText2.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(127.1D));
            this.CalCertText2.Name = "CalCertText2";
            this.CalCertText2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(23.72D));
            this.CalCertText2.Style.Font.Bold = true;
            this.CalCertText2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertText2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText4
            // 
            this.CalCertText4.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText4.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(150.83D));
            this.CalCertText4.Name = "CalCertText4";
            this.CalCertText4.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CalCertText4.Style.Font.Bold = true;
            this.CalCertText4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText4.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertText4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText5
            // 
            this.CalCertText5.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText5.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(164.8D));
            this.CalCertText5.Name = "CalCertText5";
            this.CalCertText5.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(23.72D));
            this.CalCertText5.Style.Font.Bold = true;
            this.CalCertText5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText5.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertText5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText7
            // 
            this.CalCertText7.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText7.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(188.52D));
            this.CalCertText7.Name = "CalCertText7";
            this.CalCertText7.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(20.44D));
            this.CalCertText7.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText7.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText6
            // 
            this.CalCertText6.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText6.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(208.96D));
            this.CalCertText6.Name = "CalCertText6";
            this.CalCertText6.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CalCertText6.Style.Font.Bold = true;
            this.CalCertText6.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText8
            // 
            this.CalCertText8.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText8.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(217.34D));
            this.CalCertText8.Name = "CalCertText8";
            this.CalCertText8.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(7.94D));
            this.CalCertText8.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.CalCertText8.Style.Font.Bold = true;
            this.CalCertText8.Style.Font.Name = "Arial";
            this.CalCertText8.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText8.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // AddressText
            // 
            this.AddressText.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.AddressText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(225.28D));
            this.AddressText.Name = "AddressText";
            this.AddressText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.AddressText.Style.Font.Bold = true;
            this.AddressText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.AddressText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.AddressText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText4a
            // 
            this.CalCertText4a.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText4a.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(242.89D));
            this.CalCertText4a.Name = "CalCertText4a";
            this.CalCertText4a.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CalCertText4a.Style.Font.Bold = true;
            this.CalCertText4a.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText4a.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertText4a.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalCertText4b
            // 
            this.CalCertText4b.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CalCertText4b.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(260.12D));
            this.CalCertText4b.Name = "CalCertText4b";
            this.CalCertText4b.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.CalCertText4b.Style.Font.Bold = true;
            this.CalCertText4b.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(11D);
            this.CalCertText4b.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.CalCertText4b.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CertSignature
            // 
            this.CertSignature.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.CertSignature.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(234.95D));
            this.CertSignature.MimeType = "image/jpeg";
            this.CertSignature.Name = "CertSignature";
            this.CertSignature.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(57.94D), Telerik.Reporting.Drawing.Unit.Mm(34.34D));
            this.CertSignature.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.CertSignature.Value = ((object)(resources.GetObject("CertSignature.Value")));
            // 
            // CalPointsTable
            // 
            this.CalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.CalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.CalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.CalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.CalPointsTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(8.4D)));
            this.CalPointsTable.Body.SetCellContent(0, 0, this.RefTempText);
            this.CalPointsTable.Body.SetCellContent(0, 2, this.PassFailText);
            this.CalPointsTable.Body.SetCellContent(0, 1, this.DeviationText);
            this.CalPointsTable.Body.SetCellContent(0, 3, this.AdjustmentText);
            tableGroup1.Name = "tableGroup1";
            tableGroup1.ReportItem = this.RefTempLabel;
            tableGroup2.Name = "tableGroup2";
            tableGroup2.ReportItem = this.DeviationLabel;
            tableGroup3.Name = "tableGroup3";
            tableGroup3.ReportItem = this.PassFailLabel;
            tableGroup4.Name = "tableGroup4";
            tableGroup4.ReportItem = this.AdjustmentLabel;
            this.CalPointsTable.ColumnGroups.Add(tableGroup1);
            this.CalPointsTable.ColumnGroups.Add(tableGroup2);
            this.CalPointsTable.ColumnGroups.Add(tableGroup3);
            this.CalPointsTable.ColumnGroups.Add(tableGroup4);
            this.CalPointsTable.ColumnHeadersPrintOnEveryPage = true;
            this.CalPointsTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.RefTempText,
            this.DeviationText,
            this.PassFailText,
            this.AdjustmentText,
            this.RefTempLabel,
            this.DeviationLabel,
            this.PassFailLabel,
            this.AdjustmentLabel});
            this.CalPointsTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(76.45D));
            this.CalPointsTable.Name = "CalPointsTable";
            this.CalPointsTable.NoDataMessage = "";
            this.CalPointsTable.NoDataStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            tableGroup5.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup5.Name = "detailTableGroup";
            this.CalPointsTable.RowGroups.Add(tableGroup5);
            this.CalPointsTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(16.8D));
            this.CalPointsTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.CalPointsTable.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.CalPointsTable.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.CalPointsTable.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.CalPointsTable.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.CalPointsTable.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.CalPointsTable.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.CalPointsTable.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CalPointsTable.NeedDataSource += new System.EventHandler(this.CalPointsTable_NeedDataSource);
            // 
            // RefTempText
            // 
            this.RefTempText.Name = "RefTempText";
            this.RefTempText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.RefTempText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefTempText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.RefTempText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.RefTempText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.RefTempText.Value = "";
            // 
            // PassFailText
            // 
            this.PassFailText.CanGrow = false;
            this.PassFailText.CanShrink = false;
            this.PassFailText.Name = "PassFailText";
            this.PassFailText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.PassFailText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.PassFailText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.PassFailText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.PassFailText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.PassFailText.TextWrap = false;
            this.PassFailText.Value = "";
            // 
            // DeviationText
            // 
            this.DeviationText.Name = "DeviationText";
            this.DeviationText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.DeviationText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.DeviationText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.DeviationText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.DeviationText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.DeviationText.StyleName = "";
            this.DeviationText.Value = "";
            // 
            // AdjustmentText
            // 
            this.AdjustmentText.Name = "AdjustmentText";
            this.AdjustmentText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.AdjustmentText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.AdjustmentText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.AdjustmentText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.AdjustmentText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AdjustmentText.StyleName = "";
            this.AdjustmentText.Value = "";
            // 
            // HumCalPointsTable
            // 
            this.HumCalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.HumCalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.HumCalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.HumCalPointsTable.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(43.22D)));
            this.HumCalPointsTable.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(8.4D)));
            this.HumCalPointsTable.Body.SetCellContent(0, 0, this.RefHumText);
            this.HumCalPointsTable.Body.SetCellContent(0, 2, this.HumPassFailText);
            this.HumCalPointsTable.Body.SetCellContent(0, 1, this.HumDeviationText);
            this.HumCalPointsTable.Body.SetCellContent(0, 3, this.HumAdjustmentText);
            tableGroup6.Name = "tableGroup1";
            tableGroup6.ReportItem = this.RefHumLabel;
            tableGroup7.Name = "tableGroup2";
            tableGroup7.ReportItem = this.HumDeviationLabel;
            tableGroup8.Name = "tableGroup3";
            tableGroup8.ReportItem = this.HumPassFailLabel;
            tableGroup9.Name = "tableGroup4";
            tableGroup9.ReportItem = this.HumAdjustmentLabel;
            this.HumCalPointsTable.ColumnGroups.Add(tableGroup6);
            this.HumCalPointsTable.ColumnGroups.Add(tableGroup7);
            this.HumCalPointsTable.ColumnGroups.Add(tableGroup8);
            this.HumCalPointsTable.ColumnGroups.Add(tableGroup9);
            this.HumCalPointsTable.ColumnHeadersPrintOnEveryPage = true;
            this.HumCalPointsTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.RefHumText,
            this.HumDeviationText,
            this.HumPassFailText,
            this.HumAdjustmentText,
            this.RefHumLabel,
            this.HumDeviationLabel,
            this.HumPassFailLabel,
            this.HumAdjustmentLabel});
            this.HumCalPointsTable.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(110.05D));
            this.HumCalPointsTable.Name = "HumCalPointsTable";
            this.HumCalPointsTable.NoDataMessage = "";
            this.HumCalPointsTable.NoDataStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            tableGroup10.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup10.Name = "detailTableGroup";
            this.HumCalPointsTable.RowGroups.Add(tableGroup10);
            this.HumCalPointsTable.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(172.89D), Telerik.Reporting.Drawing.Unit.Mm(16.8D));
            this.HumCalPointsTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.None;
            this.HumCalPointsTable.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumCalPointsTable.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.HumCalPointsTable.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.HumCalPointsTable.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.HumCalPointsTable.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Mm(0D);
            this.HumCalPointsTable.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumCalPointsTable.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumCalPointsTable.NeedDataSource += new System.EventHandler(this.HumCalPointsTable_NeedDataSource);
            // 
            // RefHumText
            // 
            this.RefHumText.Name = "RefHumText";
            this.RefHumText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.RefHumText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.RefHumText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.RefHumText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.RefHumText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.RefHumText.Value = "";
            // 
            // HumPassFailText
            // 
            this.HumPassFailText.CanGrow = false;
            this.HumPassFailText.CanShrink = false;
            this.HumPassFailText.Name = "HumPassFailText";
            this.HumPassFailText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumPassFailText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumPassFailText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumPassFailText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumPassFailText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumPassFailText.TextWrap = false;
            this.HumPassFailText.Value = "";
            // 
            // HumDeviationText
            // 
            this.HumDeviationText.Name = "HumDeviationText";
            this.HumDeviationText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumDeviationText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumDeviationText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumDeviationText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumDeviationText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumDeviationText.StyleName = "";
            this.HumDeviationText.Value = "";
            // 
            // HumAdjustmentText
            // 
            this.HumAdjustmentText.Name = "HumAdjustmentText";
            this.HumAdjustmentText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(43.22D), Telerik.Reporting.Drawing.Unit.Mm(8.4D));
            this.HumAdjustmentText.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.HumAdjustmentText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.HumAdjustmentText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.HumAdjustmentText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.HumAdjustmentText.StyleName = "";
            this.HumAdjustmentText.Value = "";
            // 
            // HumCalPointsText
            // 
            this.HumCalPointsText.Anchoring = ((Telerik.Reporting.AnchoringStyles)((Telerik.Reporting.AnchoringStyles.Top | Telerik.Reporting.AnchoringStyles.Left)));
            this.HumCalPointsText.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(17.81D), Telerik.Reporting.Drawing.Unit.Mm(101.68D));
            this.HumCalPointsText.Name = "HumCalPointsText";
            this.HumCalPointsText.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(151.38D), Telerik.Reporting.Drawing.Unit.Mm(8.37D));
            this.HumCalPointsText.Style.Font.Bold = true;
            this.HumCalPointsText.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.HumCalPointsText.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.HumCalPointsText.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            // 
            // CalibrationCert
            // 
            this.DataSource = null;
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Name = "group1";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.reportHeader,
            this.detail});
            this.Name = "CalibrationCert";
            this.PageSettings.BackgroundImage.MimeType = "";
            this.PageSettings.BackgroundImage.Repeat = Telerik.Reporting.Drawing.BackgroundRepeat.NoRepeat;
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(0.1D), Telerik.Reporting.Drawing.Unit.Inch(0.1D), Telerik.Reporting.Drawing.Unit.Inch(0.1D), Telerik.Reporting.Drawing.Unit.Inch(0.1D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Style.BackgroundColor = System.Drawing.Color.White;
            this.Width = Telerik.Reporting.Drawing.Unit.Mm(210D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
        private TextBox RefTempLabel;
        private TextBox DeviationLabel;
        private TextBox PassFailLabel;
        private TextBox AdjustmentLabel;
        private TextBox RefHumLabel;
        private TextBox HumDeviationLabel;
        private TextBox HumPassFailLabel;
        private TextBox HumAdjustmentLabel;
        private GroupFooterSection groupFooterSection;
        private GroupHeaderSection groupHeaderSection;
        private DetailSection detail;
        private ReportHeaderSection reportHeader;
        private PictureBox BackgroundPicture;
        private TextBox CalCertTitle;
        private TextBox CertNumberText;
        private TextBox CertModelText;
        private TextBox SerialNumText;
        private TextBox CalCertText1;
        private TextBox CalCertText2;
        private TextBox CalCertText4;
        private TextBox CalCertText5;
        private TextBox CalCertText7;
        private TextBox CalCertText6;
        private TextBox CalCertText8;
        private TextBox AddressText;
        private TextBox CalCertText4a;
        private TextBox CalCertText4b;
        private PictureBox CertSignature;
        private Table CalPointsTable;
        private TextBox RefTempText;
        private TextBox PassFailText;
        private TextBox DeviationText;
        private TextBox AdjustmentText;
        private Table HumCalPointsTable;
        private TextBox RefHumText;
        private TextBox HumPassFailText;
        private TextBox HumDeviationText;
        private TextBox HumAdjustmentText;
        private TextBox HumCalPointsText;
    }
}
