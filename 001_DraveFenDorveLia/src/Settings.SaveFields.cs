/*
 * Copies the state of every control on the settings form into the shared appData.Default store,
 * and a few values into InternalConstants statics. Most dropdowns are saved as their raw
 * SelectedIndex or cast straight to an enum, so each item list must stay in the same order as the
 * matching enum or value set. After the direct copies, the method cleans the log path, applies the
 * chosen culture and relabels the form, and sets grid metrics. It then maps several dropdowns to
 * enum settings, trims the recent-documents list and recomputes the path field. Finally, if swap
 * is true, it rebuilds cached language and chart-type data and disposes of images. It also reads
 * the selectedculture field and writes the rangechange and path fields of this partial class.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Telerik.ReportViewer.WinForms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
	/// <summary>
	/// A form used to manage application and dialog settings for the analyzer.
	/// </summary>
	public partial class Settings : RadForm
	{
		/// <summary>
		/// Save the properties of all the controls on the form to the controls.
		/// </summary>
		private void SaveFields()
		{

            #region AUTOMATION
            // Each checkbox's Checked state is copied as is, so a ticked box stores true.
            appData.Default.Automation.AutoConfigure = AutomationAutoReConfigCheck.Checked;
            appData.Default.Automation.AutoDisplay = AutomationDisplayCheck.Checked;
            appData.Default.Automation.AutoDownload = AutomationAutoDownloadCheck.Checked;
            appData.Default.Automation.AutoEmail = AutomationEmailAutoCheck.Checked;
            appData.Default.Automation.AutoFTP = AutomationFtpAutoCheck.Checked;

            appData.Default.Automation.AutoSaveReadOnly = AutoSaveReadOnlyCheck.Checked;

            appData.Default.Automation.DisplayLatest = AutomationShowLatestCheck.Checked;

            appData.Default.Automation.RequestEmail = AutomationEmailRequestCheck.Checked;
            appData.Default.Automation.RequestFTP = AutomationFtpRequestCheck.Checked;

            // SelectedIndex is already an int, so parsing its string gives back the same number,
            // and no selection stays as -1.
            appData.Default.AutoSaveOption = Int32.Parse(AutoSaveDropDown.SelectedIndex.ToString());
            #endregion


            #region GRAPH OPTIONS AND GRAPH THEME
            // Each of these casts turns the dropdown position directly into the enum value, so
            // item 2 in the list becomes the member whose value is 2. Reordering either the list
            // or the enum changes what is saved.
            appData.Default.ChartOptions.MouseZoomButton = (MOUSE_BUTTONS)(ChartMouseZoomDropDown.SelectedIndex + 0);
			appData.Default.ChartOptions.MousePanButton = (MOUSE_BUTTONS)(ChartMousePanDropDown.SelectedIndex + 0);
			appData.Default.ChartOptions.WheelPanModifier = (MOD_KEYS)(ChartWheelPanDropDown.SelectedIndex + 0);
			appData.Default.ChartOptions.ZoomStyle = (CHART_RANGE)ChartZoomDropdown.SelectedIndex;
			appData.Default.ChartOptions.WheelZoomModifier = (MOD_KEYS)(ChartWheelZoomDropDown.SelectedIndex + 0);

			appData.Default.ChartOptions.IsAntiAliasAndShadows = ChartOptionsAntiAlias.Checked;
			appData.Default.ChartOptions.MultiChartLegend = MultiChartLegendDropDown.SelectedIndex;

            appData.Default.ChartOptions.DefaultChartHeading = ChartHeadingTextBox.Text;

            // The stored flag is the inverse of the checkbox: a ticked PortsDisableSerialCheck
            // saves IsPortsDisabled as false.
            appData.Default.ChartOptions.IsPortsDisabled = PortsDisableSerialCheck.Checked ? false : true;

            // The culture is looked up from the displayed language name text, not from the
            // dropdown's index.
            appData.Default.CultureInfo = CommonFunctions.GetCultureInformationFromLanguageName(LanguageDropDown.SelectedItem.Text);

            // These store bare indexes, so the meaning of each number is defined by the item order
            // in the dropdown.
            appData.Default.DefaultReadingsRange = DefaultReadingsRange.SelectedIndex;
            appData.Default.DefaultTab = DefaultTabDropDown.SelectedIndex;

            appData.Default.EnhancedImageCopy = HighResCopyCheck.Checked;
            #endregion


            #region EXPORT AND EMAIL OPTIONS
            appData.Default.ExportImport.ExportCsvAutoCheck = ExportCsvAutoCheck.Checked;
			appData.Default.ExportImport.ExportHtmlAutoCheck = ExportHtmlAutoCheck.Checked;
			appData.Default.ExportImport.ExportMacAutoCheck = ExportMacAutoCheck.Checked;
			appData.Default.ExportImport.ExportPdfAutoCheck = ExportPdfAutoCheck.Checked;
			appData.Default.ExportImport.ExportTextAutoCheck = ExportTextAutoCheck.Checked;

            appData.Default.ExportImport.MailAttachCSV = SendCsvMailCheck.Checked;
			appData.Default.ExportImport.MailAttachHtml = SendHtmlMailCheck.Checked;
			appData.Default.ExportImport.MailAttachLT = SendLtdMailCheck.Checked;
			appData.Default.ExportImport.MailAttachMac = SendMacMailCheck.Checked;
			appData.Default.ExportImport.MailAttachPDF = SendPdfMailCheck.Checked;
			appData.Default.ExportImport.MailAttachText = SendTextMailCheck.Checked;
            #endregion


            #region GENERAL
            appData.Default.CheckForUpdates = GeneralCheckUpdates.Checked;
			appData.Default.DefaultFileName = FileNameTextBox.Text;

			appData.Default.LogConfiguration = LogConfigData.Checked;
			appData.Default.LogDownload = LogDownloadData.Checked;
			appData.Default.LogFieldSeparator = LoggingFieldSeparator.Text;
			// LogPath is written here from LoggingFolderName and is replaced further down by the
			// stripped FolderNameTextBox value.
			appData.Default.LogPath = LoggingFolderName.Text;

            // Each spin editor, here and below, is read by its Value, which keeps the last valid
            // number when its text is left empty or non-numeric.
            appData.Default.MultiChartThreshold = Convert.ToInt32(OpenMultiDocsThreshold.Value);
            appData.Default.OpenUsingMultiChart = OpenMultiDocsCheck.Checked;

			appData.Default.PageSetup.ReportDefaultZoom = ReportDefaultZoom.SelectedIndex; // * this is an integer
            appData.Default.PageSetup.ReportZoomPercent = Convert.ToInt32(ReportZoomPercent.Value);
            // ToArgb packs alpha, red, green and blue into one signed int, so opaque white is
            // stored as -1 (0xFFFFFFFF).
            appData.Default.ReportRowColor = ReportTableRowColor.Color.ToArgb();
            #endregion


            #region STATISTICS OPTIONS
            appData.Default.StatisticsOptions.AutoInsertChartStats = StatsAutoInsertChartStats.Checked;
            appData.Default.StatisticsOptions.DefaultFont = StatsSelectedFont.SelectedItem.Text;
            appData.Default.StatisticsOptions.DefaultFontColor = StatsFontColor.Color.ToArgb();
            appData.Default.StatisticsOptions.DefaultFontSize = Convert.ToInt32(StatsFontSize.Value);
            // The index is cast to the enum and back to int, so the stored number equals the
            // dropdown position.
            appData.Default.StatisticsOptions.DefaultFontStyle = (int)(StatisticsDialog.FONT_STYLE)(StatsSelectedFontStyle.SelectedIndex + 0);
            appData.Default.StatisticsOptions.StatsHaxoDisplayType = (int)(appData.D_Haxo_DisplayType)(StatsHaxoDisplayType.SelectedIndex + 0); //* 0 or 1
            appData.Default.StatisticsOptions.IgnorePaused = StatisticsIgnorePausedCheck.Checked;

            appData.Default.StatisticsOptions.NumberDPs = (byte)(SummaryDPDropDown.SelectedIndex + 0);

            appData.Default.StatisticsOptions.Transparency = Convert.ToInt32(ChartStatsTransparency.Value);
            appData.Default.StatisticsOptions.UseLoggerMKT = UseUSBMKT.Checked;
            #endregion


            #region UPDATES
            // The spin editor's number of days (UPDATE_DAY_FREQUENCY's values are day counts).
            appData.Default.UpdateDayFrequency = Convert.ToInt32(UpdateDayFrequency.Value);
            #endregion


            // The conditional yields the same value as Checked itself.
            bool savealwaysinchart = MultiDocDisplaySaveAs.Checked ? true : false;
            appData.Default.MultiDocDisplaySaveAs = savealwaysinchart;

            appData.Default.HideChartMenu = ChartMenuHide.Checked;
            appData.Default.LogFileFrequency = LogFileFrequency.SelectedIndex;
            appData.Default.LogColumnHeaders = IncludeHeadersCheck.Checked;
            appData.Default.LogIncludeQuotes = IncludeQuotesCheck.Checked;

            appData.Default.Automation.NoConfigWarning = AutomationDisableWarning.Checked;

            //* LTO Settings
            appData.Default.DraveFenOnlineSettings.DraveFenOnlineAutoLogonCheck = AutoLogonLTOCheck.Checked;
            appData.Default.DraveFenOnlineSettings.DraveFenOnlineAutoUploadCheck = AutoUploadLTOCheck.Checked;
            appData.Default.DraveFenOnlineSettings.DraveFenOnlineAutoRegisterCheck = AutoRegisterLTOCheck.Checked;
            appData.Default.DraveFenOnlineSettings.StorePending = StorePendingCheck.Checked;

            appData.Default.Automation.BlockLowBattery = BlockLowBatteryCheck.Checked;

            appData.Default.ChartOptions.ShowDewPoint = DewPointCheck.Checked;
            appData.Default.CheckForFirmware = FirmwareUpdateCheck.Checked;
            appData.Default.CheckForOptionalFirmware = OptionalUpdateCheck.Checked;

            //* edit the text in folder name
            string before = appData.Default.LogPath;
            // LogPath is overwritten here using FolderNameTextBox, which replaces the value set
            // from LoggingFolderName above.
            appData.Default.LogPath = CommonFunctions.StripAnyInvalidCharacters(FolderNameTextBox, appData.Default.LogPath);

            // registryEntryErrorCheck runs only when stripping changed the path, so an unchanged
            // path skips it.
            if (!before.Equals(appData.Default.LogPath))
            {
                appData.Default.LogPath = CommonFunctions.registryEntryErrorCheck(appData.Default.LogPath, true, CommonDialogBox.CommonMessageType.OutputFolderName);
            }

            // This is captured before Culture is overwritten, so it compares the previous culture
            // with selectedculture. It is true when the two are equal.
            bool swap = InternalConstants.Culture == selectedculture;

            InternalConstants.Culture = selectedculture;
            InternalConstants.SetLanguageCurrentName(InternalConstants.Culture);
            // The short name is taken from WindowsCulture, not from the culture just selected.
            InternalConstants.SetLanguageCurrentNameShort(InternalConstants.WindowsCulture);

            //* set the language of ALL controls
            AssignFieldLanguages(this);

            // Only text of 1 to 20 characters is stored. Empty or longer text leaves the previous
            // activation energy untouched.
            if (MKTCustomValueText.Text.Length > 0)
            {
                if (MKTCustomValueText.Text.Length <= 20)
                {
                    try
                    {
                        // If the property setter throws, the catch below stores
                        // Constants.DEFAULT_MKT_ACTIVATION_ENERGY instead.
                        appData.Default.StatisticsOptions.MKTActivationEnergy = MKTCustomValueText.Text;
                    }
                    catch
                    {
                        appData.Default.StatisticsOptions.MKTActivationEnergy = Constants.DEFAULT_MKT_ACTIVATION_ENERGY;
                    }
                }
            }

            //* update position and content DynamicFont dropdown
            DynamicFontDropDown.SelectedIndex = Constants.TimesNewRoman;

            //* set grid metrics
            CommonFunctions.SetGridMetrics(this, appData.Default.StatisticsOptions.GetW2Colours(), SummaryOptionsGrid);
            // This runs after the statistics options above are saved. The W2 colours go to the
            // summary grid and the W1 colours to the chart stats grid.
            CommonFunctions.SetGridMetrics(this, appData.Default.StatisticsOptions.GetW1Colours(), ChartStatsOptionsGrid);

            #region CHART OPTIONS

            // With no selection, the previous multiplier is kept. The cast unboxes SelectedValue,
            // so the items' values must be boxed ints.
            if (ChartLineThicknessDropDown.SelectedItem != null)
            {
                appData.Default.ChartOptions.ChartLineThicknessMultiplier = (int)ChartLineThicknessDropDown.SelectedValue;
            }

            // Minus20_40C maps to Celsius, and both Fahrenheit ranges map to Fahrenheit.
            // rangechange is set to true only when the scale actually changes and is not cleared
            // here. An index matching none of the three ranges leaves the scale unchanged.
            if (TempRangeDropDown.SelectedIndex == ForceRange.Minus20_40C.Index)
            {
                if (appData.Default.Scale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS)
                {
                    appData.Default.Scale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS;
                    rangechange = true;
                }
            }

            if (TempRangeDropDown.SelectedIndex == ForceRange.Minus4_104F.Index)
            {
                if (appData.Default.Scale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                {
                    appData.Default.Scale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT;
                    rangechange = true;
                }
            }

            if (TempRangeDropDown.SelectedIndex == ForceRange.Minus20_180F.Index)
            {
                if (appData.Default.Scale != DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT)
                {
                    appData.Default.Scale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.FAHRENHEIT;
                    rangechange = true;
                }
            }

            // ALWAYSASK clears both flags, ALWAYSOVERWRITE sets only FileOverwriteAsSafe, and any
            // other index sets only FileOverwriteEnabled, so the two flags are never both true.
            if (FileOverwriteDropDown.SelectedIndex == OVERWRITE_SAFE_OR_REPLACE.ALWAYSASK.Value)
            {
                appData.Default.FileOverwriteEnabled = false;
                appData.Default.FileOverwriteAsSafe = false;
            }
            else if (FileOverwriteDropDown.SelectedIndex == OVERWRITE_SAFE_OR_REPLACE.ALWAYSOVERWRITE.Value)
            {
                appData.Default.FileOverwriteEnabled = false;
                appData.Default.FileOverwriteAsSafe = true;
            }
            else
            {
                appData.Default.FileOverwriteEnabled = true;
                appData.Default.FileOverwriteAsSafe = false;
            }

            // Any index other than CHART or TABLE, including -1 for no selection, falls through to
            // OBSFILE.
            if (DefaultFormatDropDown.SelectedIndex == EXPORT_MODE.CHART.Value)
            {
                appData.Default.DefaultFormat = SAVE_TYPE.GRAPH;
            }
            else if (DefaultFormatDropDown.SelectedIndex == EXPORT_MODE.TABLE.Value)
            {
                appData.Default.DefaultFormat = SAVE_TYPE.TABLE;
            }
            else
            {
                appData.Default.DefaultFormat = SAVE_TYPE.OBSFILE;
            }

            // Index 0 selects ALL, and every other index, including -1, selects AVG_ONLY.
            if (SelectDeviationDropDown.SelectedIndex == 0)
            {
                appData.Default.StatisticsOptions.StandardDeviation = STANDARD_DEVIATION.ALL;
            }
            else
            {
                appData.Default.StatisticsOptions.StandardDeviation = STANDARD_DEVIATION.AVG_ONLY;
            }

            // Above the offset with non-empty text, the text is parsed as a ChartColorPalette name
            // and the enum's int is stored. Otherwise the index is added to DEFAULT_PALETTE_INDEX;
            // for example, index 1 stores DEFAULT_PALETTE_INDEX + 1.
            if (ChartPaletteDropDown.SelectedIndex > Constants.ColorPalletItemOffset)
            {
                if (CommonFunctions.IsStringPopulated(ChartPaletteDropDown.Text))
                {
                    ChartColorPalette palette = Functions.ParseEnum<ChartColorPalette>(ChartPaletteDropDown.Text);
                    appData.Default.ChartOptions.CurrentColourPalette = (int)palette;
                }
                else
                {
                    appData.Default.ChartOptions.CurrentColourPalette = appData.DEFAULT_PALETTE_INDEX + ChartPaletteDropDown.SelectedIndex;
                }
            }
            else
            {
                appData.Default.ChartOptions.CurrentColourPalette = appData.DEFAULT_PALETTE_INDEX + ChartPaletteDropDown.SelectedIndex;
            }

            // These three independent checks compare the index with the enum values. An index
            // matching none of them leaves the previous copy format in place.
            if (ChartCopyFormatDropDown.SelectedIndex == (int)IMAGE_FORMAT.FORMAT_BITMAP)
            {
                appData.Default.ChartCopyFormat = IMAGE_FORMAT.FORMAT_BITMAP;
            }

            if (ChartCopyFormatDropDown.SelectedIndex == (int)IMAGE_FORMAT.FORMAT_PNG)
            {
                appData.Default.ChartCopyFormat = IMAGE_FORMAT.FORMAT_PNG;
            }

            if (ChartCopyFormatDropDown.SelectedIndex == (int)IMAGE_FORMAT.JPEG)
            {
                appData.Default.ChartCopyFormat = IMAGE_FORMAT.JPEG;
            }

            #endregion

            // Convert.ToByte throws OverflowException for values outside 0 to 255, and this size
            // is also the bound for the trim loop below.
            appData.Default.RecentListSize = Convert.ToByte(SelectOpenedListSize.Value);

            // The new size must be read before this loop. Shrinking the size trims entries from
            // the end, and growing it leaves the list as it is.
            while (appData.Default.RecentDocuments.Count > appData.Default.RecentListSize)
            {
                // For example, with 10 entries and a size of 6, indexes 9, 8, 7 and 6 are removed
                // in turn, leaving 6.
                appData.Default.RecentDocuments.RemoveAt(appData.Default.RecentDocuments.Count - 1); //* remove extra count by last item
            }

			#region LBD PATH
			// The path field is recomputed by passing null and false with the GeneralOutput
			// message type, independent of any value on the form.
			path = CommonFunctions.registryEntryErrorCheck(null, false, CommonDialogBox.CommonMessageType.GeneralOutput);
            #endregion

            // The URL text is copied as entered, with no checking in this method.
            InternalConstants.LTOAPIURL = LTOServerURL.Text;

            // When swap is true, the language cache is rebuilt first, then the singleton's
            // UpdateObsFile and StartSetup run in that order.
            if (swap)
            {
                InternalConstants.ReCacheLanguagesForIDOffsetting();
                ChartTypes.Instance.UpdateObsFile();
                ChartTypes.Instance.StartSetup();
            }

            // This runs last, after every control has been read and every setting written.
            DisposeOfImages();
        }
	}
}
