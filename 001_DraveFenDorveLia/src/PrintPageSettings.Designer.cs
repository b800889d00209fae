using System;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia {
	partial class PrintPageSettings : RadForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public PrintPageSettings() { InitializeComponent();

			Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
			Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
			ThemeUtility.ApplyTheme(this);

			if (InternalConstants.WindowsRegionInfo.IsMetric) {
				MarginsGroupBox.Text += " (" + InternalConstants.ResM.GetString("MarginUnitsMetric") + ")";
			} else {
				MarginsGroupBox.Text += " (" + InternalConstants.ResM.GetString("MarginUnitsImperial") + ")";
			}

			System.Drawing.Printing.PageSettings ps = GetPrinterPageInfo();

			String pageStr = "";

			PaperTypeDropDown.Items.Clear();
			int paperCount = (ps != null) ? ps.PrinterSettings.PaperSizes.Count : 0;
			string[] pagesStr = new string[paperCount];

			for (int i=0; i < paperCount; i++) {
				PaperSize p = ps.PrinterSettings.PaperSizes[i];
				pagesStr[i] = p.ToString();
				if (Properties.Settings.Default.PageSetup.PaperSize.RawKind != 0) {
					if (p.RawKind == Properties.Settings.Default.PageSetup.PaperSize.RawKind) {
						pageStr = p.ToString();
					}
				} else {
					double width = p.Width/100.0*25.4;
					double height = p.Height/100.0*25.4;
					if ((width < Properties.Settings.Default.PageSetup.PaperSize.Width + 2) && (width > Properties.Settings.Default.PageSetup.PaperSize.Width - 2)) {
						if ((height < Properties.Settings.Default.PageSetup.PaperSize.Height + 2) && (height > Properties.Settings.Default.PageSetup.PaperSize.Height - 2)) {
							pageStr = p.ToString();
						}
					}
				}
			}

			Array.Sort(pagesStr);

			int pageIndex = -1;
			for (int i=0; i < paperCount; i++) {
				PaperTypeDropDown.Items.Add(pagesStr[i]);
				if (pagesStr[i] == pageStr) {
					pageIndex = i;
				}
			}

			PaperTypeDropDown.SelectedIndex = pageIndex;

			if (!Properties.Settings.Default.PageSetup.Landscape) {
				PortraitRadio.CheckState = System.Windows.Forms.CheckState.Checked;
				PageImage.Image = DraveFen.DorveLia.Properties.Resources.Portrait;
			} else {
				LandscapeRadio.CheckState = System.Windows.Forms.CheckState.Checked;
				PageImage.Image = DraveFen.DorveLia.Properties.Resources.Landscape;
			}

			if ((Screen.PrimaryScreen.WorkingArea.Height < 1010) || (!MainForm.AllowAutoResizeFonts)) {
				Center(this, Height + (int)(30 * MainForm.ScaleValue));
			}

			MarginLeft.Value = (decimal)(Properties.Settings.Default.PageSetup.Margins.Left);
			MarginRight.Value = (decimal)(Properties.Settings.Default.PageSetup.Margins.Right);
			MarginTop.Value = (decimal)(Properties.Settings.Default.PageSetup.Margins.Top);
			MarginBottom.Value = (decimal)(Properties.Settings.Default.PageSetup.Margins.Bottom);

			InternalConstants.AddFormScale(this);
		}

		/// <summary>
		/// Gets the page settings of the printer.
		/// </summary>
		/// <param name="printerName">Name of the printer.</param>
		public static System.Drawing.Printing.PageSettings GetPrinterPageInfo(string printerName) {
			PrinterSettings printerSettings;

			try {
				if (String.IsNullOrEmpty(printerName)) {
					foreach (object printer in PrinterSettings.InstalledPrinters) {
						printerSettings = new PrinterSettings();
						printerSettings.PrinterName = printer.ToString();
						if (printerSettings.IsValid) return printerSettings.DefaultPageSettings;
					}
					return null;
				} else {
					printerSettings = new PrinterSettings();
					printerSettings.PrinterName = printerName;
				}
			} catch (Exception ex) {
				printerSettings = new PrinterSettings();
				ErrorUtilities.EmailError(String.Concat(new string[] {
					"GetPrinterPageInfo",
					DateTime.Now.ToString(),
					InternalConstants.systemInformation,
					ex.ToString(),
					InternalConstants.InnerExceptionText}));
			}

			return printerSettings.DefaultPageSettings;
		}

		/// <summary>
		/// Gets the page settings of the first valid installed printer.
		/// </summary>
		public static System.Drawing.Printing.PageSettings GetPrinterPageInfo() {
			return GetPrinterPageInfo(null);
		}

		private void PrintPageSettings_FormClosed(object sender, FormClosedEventArgs e) {
			Dispose();
		}

		private void PageSetupCancel_Click(object sender, EventArgs e) {
			Close();
		}

		private void PageSetupOK_Click(object sender, EventArgs e) {
			PageSettings ps = GetPrinterPageInfo();
			int paperCount = (ps != null) ? ps.PrinterSettings.PaperSizes.Count : 0;

			for (int i=0; i < paperCount; i++) {
				PaperSize p = ps.PrinterSettings.PaperSizes[i];
				if ((PaperTypeDropDown.SelectedIndex >= 0) && (PaperTypeDropDown.Items[PaperTypeDropDown.SelectedIndex].ToString() == p.ToString())) {
					Properties.Settings.Default.PageSetup.PaperSize.RawKind = p.RawKind;
					Properties.Settings.Default.PageSetup.PaperSize.Width = (int)(p.Width/100.0*25.4);
					Properties.Settings.Default.PageSetup.PaperSize.Height = (int)(p.Height/100.0*25.4);
				}
			}

			Properties.Settings.Default.PageSetup.Margins.Left = (int)(MarginLeft.Value);
			Properties.Settings.Default.PageSetup.Margins.Right = (int)(MarginRight.Value);
			Properties.Settings.Default.PageSetup.Margins.Top = (int)(MarginTop.Value);
			Properties.Settings.Default.PageSetup.Margins.Bottom = (int)(MarginBottom.Value);

			if (LandscapeRadio.CheckState == System.Windows.Forms.CheckState.Checked) {
				Properties.Settings.Default.PageSetup.Landscape = (true);
			} else {
				Properties.Settings.Default.PageSetup.Landscape = (false);
			}

			Close();
		}

		private void RecordMargins() {
			left = MarginLeft.Value;
			right = MarginRight.Value;
			top = MarginTop.Value;
			bottom = MarginBottom.Value;
		}

		private decimal left;
		private decimal right;
		private decimal top;
		private decimal bottom;

		private void PortraitRadio_ToggleStateChanged(object sender, StateChangedEventArgs args) {
			if (PortraitRadio.CheckState == System.Windows.Forms.CheckState.Checked) {
				RecordMargins();

				MarginLeft.Value = (top);
				MarginRight.Value = (bottom);
				MarginTop.Value = (right);
				MarginBottom.Value = (left);
				PageImage.Image = DraveFen.DorveLia.Properties.Resources.Portrait;
			}
		}

		private void LandscapeRadio_ToggleStateChanged(object sender, StateChangedEventArgs args) {
			if (LandscapeRadio.CheckState == System.Windows.Forms.CheckState.Checked) {
				RecordMargins();

				MarginLeft.Value = (bottom);
				MarginRight.Value = (top);
				MarginTop.Value = (left);
				MarginBottom.Value = (right);
				PageImage.Image = DraveFen.DorveLia.Properties.Resources.Landscape;
			}
		}

		private void PrintPageSettings_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyValue == (char)System.Windows.Forms.Keys.Escape) {
				Close();
			}
		}

		/// <summary>The form takes the height and is centred on the screen.</summary>
		private static void Center(PrintPageSettings form, int height) {
			form.Height = height;
			form.CenterToScreen();
		}

		private void PrintPageSettings_Shown(object sender, EventArgs e) {
			Center(this, (int)(PaperGroupBox.Top + PaperGroupBox.Height + 20 * MainForm.ScaleValue) + Height - ClientSize.Height);
		}

		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {
			if (keyData == System.Windows.Forms.Keys.F1) {
				this.PageSetupHelp_Click(this, null);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void PageSetupHelp_Click(object sender, EventArgs e) {
			GlobalSettings.ShowHelp(HELP_TOPICS.PAGE_SETUP);
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPageSettings));
            this.MarginLeft = new Telerik.WinControls.UI.RadSpinEditor();
            this.MarginTop = new Telerik.WinControls.UI.RadSpinEditor();
            this.MarginRight = new Telerik.WinControls.UI.RadSpinEditor();
            this.MarginBottom = new Telerik.WinControls.UI.RadSpinEditor();
            this.PageImage = new System.Windows.Forms.PictureBox();
            this.MarginsGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.MarginTopLabel = new System.Windows.Forms.Label();
            this.MarginBottomLabel = new System.Windows.Forms.Label();
            this.MarginRightLabel = new System.Windows.Forms.Label();
            this.MarginLeftLabel = new System.Windows.Forms.Label();
            this.PageSetupOK = new Telerik.WinControls.UI.RadButton();
            this.PageSetupCancel = new Telerik.WinControls.UI.RadButton();
            this.PageSetupHelp = new Telerik.WinControls.UI.RadButton();
            this.OrientationGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.LandscapeRadio = new Telerik.WinControls.UI.RadRadioButton();
            this.PortraitRadio = new Telerik.WinControls.UI.RadRadioButton();
            this.PaperGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.PaperTypeDropDown = new Telerik.WinControls.UI.RadDropDownList();
            this.PaperSizeLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.MarginLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginsGroupBox)).BeginInit();
            this.MarginsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrientationGroupBox)).BeginInit();
            this.OrientationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LandscapeRadio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PortraitRadio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaperGroupBox)).BeginInit();
            this.PaperGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PaperTypeDropDown)).BeginInit();
            this.SuspendLayout();
            // 
            // MarginLeft
            // 
            this.MarginLeft.Location = new System.Drawing.Point(28, 50);
            this.MarginLeft.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.MarginLeft.Name = "MarginLeft";
            this.MarginLeft.NullableValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MarginLeft.Size = new System.Drawing.Size(64, 20);
            this.MarginLeft.TabIndex = 1;
            this.MarginLeft.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.MarginLeft.ThemeName = "ControlDefault";
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.MarginLeft.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginLeft.GetChildAt(0))).Text = "3";
            this.MarginLeft.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginLeft.GetChildAt(0))).TextBoxItem.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MarginTop
            // 
            this.MarginTop.Location = new System.Drawing.Point(191, 21);
            this.MarginTop.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.MarginTop.Name = "MarginTop";
            this.MarginTop.NullableValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MarginTop.Size = new System.Drawing.Size(64, 20);
            this.MarginTop.TabIndex = 0;
            this.MarginTop.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.MarginTop.ThemeName = "ControlDefault";
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.MarginTop.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginTop.GetChildAt(0))).Text = "3";
            this.MarginTop.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginTop.GetChildAt(0))).TextBoxItem.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MarginRight
            // 
            this.MarginRight.Location = new System.Drawing.Point(314, 50);
            this.MarginRight.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.MarginRight.Name = "MarginRight";
            this.MarginRight.NullableValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MarginRight.Size = new System.Drawing.Size(64, 20);
            this.MarginRight.TabIndex = 2;
            this.MarginRight.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.MarginRight.ThemeName = "ControlDefault";
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.MarginRight.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginRight.GetChildAt(0))).Text = "3";
            this.MarginRight.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginRight.GetChildAt(0))).TextBoxItem.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MarginBottom
            // 
            this.MarginBottom.Location = new System.Drawing.Point(191, 80);
            this.MarginBottom.Maximum = new decimal(new int[] {
            33,
            0,
            0,
            0});
            this.MarginBottom.Name = "MarginBottom";
            this.MarginBottom.NullableValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.MarginBottom.Size = new System.Drawing.Size(64, 20);
            this.MarginBottom.TabIndex = 3;
            this.MarginBottom.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.MarginBottom.ThemeName = "ControlDefault";
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.MarginBottom.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginBottom.GetChildAt(0))).Text = "3";
            this.MarginBottom.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            ((Telerik.WinControls.UI.RadSpinEditorElement)(this.MarginBottom.GetChildAt(0))).TextBoxItem.TextAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // PageImage
            // 
            this.PageImage.Image = global::DraveFen.DorveLia.Properties.Resources.Portrait;
            this.PageImage.Location = new System.Drawing.Point(111, 21);
            this.PageImage.Name = "PageImage";
            this.PageImage.Size = new System.Drawing.Size(176, 101);
            this.PageImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PageImage.TabIndex = 12;
            this.PageImage.TabStop = false;
            // 
            // MarginsGroupBox
            // 
            this.MarginsGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.MarginsGroupBox.Controls.Add(this.MarginTopLabel);
            this.MarginsGroupBox.Controls.Add(this.MarginBottomLabel);
            this.MarginsGroupBox.Controls.Add(this.MarginRightLabel);
            this.MarginsGroupBox.Controls.Add(this.MarginLeftLabel);
            this.MarginsGroupBox.Controls.Add(this.PageImage);
            this.MarginsGroupBox.Controls.Add(this.MarginLeft);
            this.MarginsGroupBox.Controls.Add(this.MarginBottom);
            this.MarginsGroupBox.Controls.Add(this.MarginTop);
            this.MarginsGroupBox.Controls.Add(this.MarginRight);
            this.MarginsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MarginsGroupBox.Name = "MarginsGroupBox";
            this.MarginsGroupBox.Size = new System.Drawing.Size(432, 164);
            this.MarginsGroupBox.TabIndex = 0;
            this.MarginsGroupBox.Text = "Margins";
            this.MarginsGroupBox.ThemeName = "ColumbiaBlue";
            // 
            // MarginTopLabel
            // 
            this.MarginTopLabel.Location = new System.Drawing.Point(191, 4);
            this.MarginTopLabel.Name = "MarginTopLabel";
            this.MarginTopLabel.Size = new System.Drawing.Size(64, 16);
            this.MarginTopLabel.TabIndex = 17;
            this.MarginTopLabel.Text = "Top";
            this.MarginTopLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MarginBottomLabel
            // 
            this.MarginBottomLabel.Location = new System.Drawing.Point(191, 104);
            this.MarginBottomLabel.Name = "MarginBottomLabel";
            this.MarginBottomLabel.Size = new System.Drawing.Size(64, 16);
            this.MarginBottomLabel.TabIndex = 16;
            this.MarginBottomLabel.Text = "Bottom";
            this.MarginBottomLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MarginRightLabel
            // 
            this.MarginRightLabel.Location = new System.Drawing.Point(314, 33);
            this.MarginRightLabel.Name = "MarginRightLabel";
            this.MarginRightLabel.Size = new System.Drawing.Size(64, 17);
            this.MarginRightLabel.TabIndex = 15;
            this.MarginRightLabel.Text = "Right";
            this.MarginRightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MarginLeftLabel
            // 
            this.MarginLeftLabel.Location = new System.Drawing.Point(28, 33);
            this.MarginLeftLabel.Name = "MarginLeftLabel";
            this.MarginLeftLabel.Size = new System.Drawing.Size(64, 17);
            this.MarginLeftLabel.TabIndex = 14;
            this.MarginLeftLabel.Text = "Left";
            this.MarginLeftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PageSetupOK
            // 
            this.PageSetupOK.Location = new System.Drawing.Point(466, 18);
            this.PageSetupOK.Name = "PageSetupOK";
            this.PageSetupOK.Size = new System.Drawing.Size(96, 24);
            this.PageSetupOK.TabIndex = 5;
            this.PageSetupOK.Text = "OK";
            this.PageSetupOK.UseVisualStyleBackColor = true;
            this.PageSetupOK.Click += new System.EventHandler(this.PageSetupOK_Click);
            // 
            // PageSetupCancel
            // 
            this.PageSetupCancel.Location = new System.Drawing.Point(466, 50);
            this.PageSetupCancel.Name = "PageSetupCancel";
            this.PageSetupCancel.Size = new System.Drawing.Size(96, 24);
            this.PageSetupCancel.TabIndex = 6;
            this.PageSetupCancel.Text = "Cancel";
            this.PageSetupCancel.UseVisualStyleBackColor = true;
            this.PageSetupCancel.Click += new System.EventHandler(this.PageSetupCancel_Click);
            // 
            // PageSetupHelp
            // 
            this.PageSetupHelp.Location = new System.Drawing.Point(466, 82);
            this.PageSetupHelp.Name = "PageSetupHelp";
            this.PageSetupHelp.Size = new System.Drawing.Size(96, 24);
            this.PageSetupHelp.TabIndex = 7;
            this.PageSetupHelp.Text = "Help";
            this.PageSetupHelp.UseVisualStyleBackColor = true;
            this.PageSetupHelp.Click += new System.EventHandler(this.PageSetupHelp_Click);
            // 
            // OrientationGroupBox
            // 
            this.OrientationGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.OrientationGroupBox.Controls.Add(this.LandscapeRadio);
            this.OrientationGroupBox.Controls.Add(this.PortraitRadio);
            this.OrientationGroupBox.Location = new System.Drawing.Point(18, 106);
            this.OrientationGroupBox.Name = "OrientationGroupBox";
            this.OrientationGroupBox.Size = new System.Drawing.Size(134, 80);
            this.OrientationGroupBox.TabIndex = 1;
            this.OrientationGroupBox.Text = "Orientation";
            this.OrientationGroupBox.ThemeName = "ColumbiaBlue";
            // 
            // LandscapeRadio
            // 
            this.LandscapeRadio.Location = new System.Drawing.Point(18, 52);
            this.LandscapeRadio.Name = "LandscapeRadio";
            this.LandscapeRadio.Size = new System.Drawing.Size(87, 20);
            this.LandscapeRadio.TabIndex = 4;
            this.LandscapeRadio.Text = "Landscape";
            this.LandscapeRadio.ThemeName = "ControlDefault";
            this.LandscapeRadio.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.LandscapeRadio_ToggleStateChanged);
            // 
            // PortraitRadio
            // 
            this.PortraitRadio.Location = new System.Drawing.Point(18, 24);
            this.PortraitRadio.Name = "PortraitRadio";
            this.PortraitRadio.Size = new System.Drawing.Size(69, 20);
            this.PortraitRadio.TabIndex = 3;
            this.PortraitRadio.Text = "Portrait";
            this.PortraitRadio.ThemeName = "ControlDefault";
            this.PortraitRadio.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.PortraitRadio_ToggleStateChanged);
            // 
            // PaperGroupBox
            // 
            this.PaperGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.PaperGroupBox.Controls.Add(this.PaperTypeDropDown);
            this.PaperGroupBox.Controls.Add(this.PaperSizeLabel);
            this.PaperGroupBox.Location = new System.Drawing.Point(170, 106);
            this.PaperGroupBox.Name = "PaperGroupBox";
            this.PaperGroupBox.Size = new System.Drawing.Size(274, 80);
            this.PaperGroupBox.TabIndex = 2;
            this.PaperGroupBox.Text = "Paper";
            this.PaperGroupBox.ThemeName = "ColumbiaBlue";
            // 
            // PaperTypeDropDown
            // 
            this.PaperTypeDropDown.BackColor = System.Drawing.Color.White;
            this.PaperTypeDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.PaperTypeDropDown.Location = new System.Drawing.Point(98, 44);
            this.PaperTypeDropDown.Name = "PaperTypeDropDown";
            this.PaperTypeDropDown.Size = new System.Drawing.Size(154, 20);
            this.PaperTypeDropDown.TabIndex = 0;
            this.PaperTypeDropDown.ThemeName = "ControlDefault";
            ((Telerik.WinControls.Primitives.FillPrimitive)(this.PaperTypeDropDown.GetChildAt(0).GetChildAt(0))).BackColor = System.Drawing.Color.White;
            // 
            // PaperSizeLabel
            // 
            this.PaperSizeLabel.Location = new System.Drawing.Point(18, 46);
            this.PaperSizeLabel.Name = "PaperSizeLabel";
            this.PaperSizeLabel.Size = new System.Drawing.Size(80, 16);
            this.PaperSizeLabel.TabIndex = 1;
            this.PaperSizeLabel.Text = "Page Size";
            // 
            // PrintPageSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(574, 206);
            this.Controls.Add(this.PaperGroupBox);
            this.Controls.Add(this.OrientationGroupBox);
            this.Controls.Add(this.PageSetupHelp);
            this.Controls.Add(this.PageSetupOK);
            this.Controls.Add(this.PageSetupCancel);
            this.Controls.Add(this.MarginsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintPageSettings";
            this.ShowInTaskbar = false;
            this.ThemeName = "LightGreen";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintPageSettings_FormClosed);
            this.Shown += new System.EventHandler(this.PrintPageSettings_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PrintPageSettings_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.MarginLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MarginsGroupBox)).EndInit();
            this.MarginsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PageSetupHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OrientationGroupBox)).EndInit();
            this.OrientationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.LandscapeRadio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PortraitRadio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PaperGroupBox)).EndInit();
            this.PaperGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PaperTypeDropDown)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		private Telerik.WinControls.UI.RadSpinEditor MarginLeft;
		private Telerik.WinControls.UI.RadSpinEditor MarginTop;
		private Telerik.WinControls.UI.RadSpinEditor MarginRight;
		private Telerik.WinControls.UI.RadSpinEditor MarginBottom;
		private System.Windows.Forms.PictureBox PageImage;
		private Telerik.WinControls.UI.RadGroupBox MarginsGroupBox;
		private System.Windows.Forms.Label MarginTopLabel;
		private System.Windows.Forms.Label MarginBottomLabel;
		private System.Windows.Forms.Label MarginRightLabel;
		private System.Windows.Forms.Label MarginLeftLabel;
		private Telerik.WinControls.UI.RadButton PageSetupOK;
		private Telerik.WinControls.UI.RadButton PageSetupCancel;
		private Telerik.WinControls.UI.RadButton PageSetupHelp;
		private Telerik.WinControls.UI.RadGroupBox OrientationGroupBox;
		private Telerik.WinControls.UI.RadRadioButton LandscapeRadio;
		private Telerik.WinControls.UI.RadRadioButton PortraitRadio;
		private Telerik.WinControls.UI.RadGroupBox PaperGroupBox;
		private System.Windows.Forms.Label PaperSizeLabel;
		private Telerik.WinControls.UI.RadDropDownList PaperTypeDropDown;
	}
}
