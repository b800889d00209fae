using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // The designer code of the options window (its constructor and InitializeComponent were not in the first
    // commit), in its plainest working form: every control the Settings files use, one page each, and OK/Cancel.
    public partial class Settings
    {
        private IContainer components;
        private RadCheckBox AutoLogonLTOCheck, AutoRegisterLTOCheck, AutoSaveReadOnlyCheck, AutoUploadLTOCheck, AutomationAutoDownloadCheck, AutomationAutoReConfigCheck, AutomationDisableWarning, AutomationDisplayCheck, AutomationEmailAutoCheck, AutomationEmailRequestCheck, AutomationFtpAutoCheck, AutomationFtpRequestCheck, AutomationShowLatestCheck, BlockLowBatteryCheck, ChartMenuHide, ChartOptionsAntiAlias, ChartOptionsDocumentReset, DewPointCheck, ExportCsvAutoCheck, ExportHtmlAutoCheck, ExportMacAutoCheck, ExportPdfAutoCheck, ExportTextAutoCheck, FirmwareUpdateCheck, GeneralCheckUpdates, HighResCopyCheck, IncludeHeadersCheck, IncludeQuotesCheck, LogConfigData, LogDownloadData, MultiDocDisplaySaveAs, OpenMultiDocsCheck, OptionalUpdateCheck, PortsDisableSerialCheck, SendCsvMailCheck, SendHtmlMailCheck, SendLtdMailCheck, SendMacMailCheck, SendPdfMailCheck, SendTextMailCheck, StatisticsIgnorePausedCheck, StatsAutoInsertChartStats, StorePendingCheck, UseDisplayClock, UsePDFTimezone, UseUSBMKT, UserServerAgreeCheck;
        private RadDropDownList AutoSaveDropDown, ChartCopyFormatDropDown, ChartLineThicknessDropDown, ChartMarkerSizeDropDown, ChartMarkerStyleDropDown, ChartMousePanDropDown, ChartMouseZoomDropDown, ChartPaletteDropDown, ChartWheelPanDropDown, ChartWheelZoomDropDown, ChartZoomDropdown, DefaultFormatDropDown, DefaultReadingsRange, DefaultTabDropDown, DisplayTimeZoneDropDown, DynamicFontDropDown, FileOverwriteDropDown, LanguageDropDown, LogFileFrequency, MultiChartLegendDropDown, ReportDefaultZoom, SelectDeviationDropDown, StatsHaxoDisplayType, StatsSelectedFont, StatsSelectedFontStyle, SummaryDPDropDown, TempRangeDropDown;
        private RadLabel ChartColorLabel1, ChartColorLabel2, ChartColorLabel3, ChartColorLabel4, ChartColorLabel5, ChartColorLabel6, ChartColorLabel7, ChartColorLabel8, ChartColorLabel9, ChartColorLabel10, ChartColorLabel11, ChartColorLabel12, ChartColorLabel13, ChartColorLabel14, ChartColorLabel15, ChartColorLabel16, ChartMarkerStyleLabel, ServerAgreementText;
        private RadDropDownButton ChartHeadingDropDown, CustomDateBuilderDropDown, CustomTimeBuilderDropDown, FileNameDropDown, FolderNameDropDown;
        private RadTextBox ChartHeadingTextBox, CustomDateFormat, CustomTimeFormat, FileNameTextBox, FolderNameTextBox, LTOServerURL, LoggingFieldSeparator, LoggingFolderName, MKTCustomValueText, UserServerCompNameText, UserServerIPAddressText;
        private RadGridView ChartStatsOptionsGrid, DefaultChartOptionsGrid, SummaryOptionsGrid;
        private RadSpinEditor ChartStatsTransparency, OpenMultiDocsThreshold, ReportZoomPercent, SelectOpenedListSize, StatsFontSize, UpdateDayFrequency, UserServerPortNumberValue;
        private RadTreeView ConfigurationFields, DownloadFields;
        private RadMenuItem CustomiseCSV, CustomiseHTML, CustomiseMAC, CustomisePDF, CustomiseTXT, OptionsExportButton;
        private RadRadioButton DateCustomRadio, DateLongRadio, DateShortRadio, LocalUserServerRadio, MKTCustomValueRadio, MKTDefaultValueRadio, NoUserServerRadio, Time12HourRadio, Time24HourRadio, TimeCustomRadio, TimeDefaultRadio, UserServerCompNameRadio, UserServerIPAddressRadio;
        private RadButton EmailClearQueue, EmailSettingsButton, FTPClearQueue, FtpSettingsButton, LogFolderBrowse, SettingsCancel, SettingsHelp, SettingsOK;
        private RadSplitButton ExportCustomiseMultiButton, ExportImportButton;
        private PictureBox MarkerStyleImage;
        private RadColorBox ReportTableRowColor, StatsFontColor;
        private RadPageViewPage SettingsAutomation, SettingsChartStats, SettingsCharts, SettingsComPorts, SettingsDateTime, SettingsExportsReports, SettingsFileFolder, SettingsLTO, SettingsLogs, SettingsSummaryStats, SettingsUserServer;
        private RadPageView SettingsPages;
        private ToolTip SettingsTTControl;
        private bool okclick, customedit, rangechange, timezonechange, closing, checkingserver;
        private MARKTYPE markediting;
        private int rangeindex;
        private Color currentmarkercolor;
        private CultureInfo selectedculture = InternalConstants.Culture;
        private string error;

        /// <summary>Opens the options at the page of that index (-1: the first).</summary>
        public Settings(int SelectedTab = -1)
        {
            InitializeComponent();
            LoadDropDownText();
            LoadLanguageSelections();
            LoadImageFormats();
            LoadLineStyles();
            LoadMarkerStlyes();
            LoadControls();         // also loads the language, palettes, chart colours and summary options
            LoadToolTips();
            LoadFields();
            if (SelectedTab >= 0) SelectTab(SelectedTab);
        }

        private void SettingsOK_Click(object sender, EventArgs e)
        {
            okclick = true;
            SaveFields();
            ChangeSummaryOptions(appData.Default.StatisticsOptions.SummarySelections, SummaryOptionsGrid);
            ChangeSummaryOptions(appData.Default.StatisticsOptions.ChartSelections, ChartStatsOptionsGrid);
            SaveLogOptions();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SettingsCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.SettingsTTControl = new ToolTip(this.components);
            this.SettingsPages = new RadPageView { Name = "SettingsPages", Dock = DockStyle.Fill };
            this.AutoLogonLTOCheck = new RadCheckBox { Name = "AutoLogonLTOCheck", Text = "AutoLogonLTOCheck" };
            this.AutoRegisterLTOCheck = new RadCheckBox { Name = "AutoRegisterLTOCheck", Text = "AutoRegisterLTOCheck" };
            this.AutoSaveReadOnlyCheck = new RadCheckBox { Name = "AutoSaveReadOnlyCheck", Text = "AutoSaveReadOnlyCheck" };
            this.AutoUploadLTOCheck = new RadCheckBox { Name = "AutoUploadLTOCheck", Text = "AutoUploadLTOCheck" };
            this.AutomationAutoDownloadCheck = new RadCheckBox { Name = "AutomationAutoDownloadCheck", Text = "AutomationAutoDownloadCheck" };
            this.AutomationAutoReConfigCheck = new RadCheckBox { Name = "AutomationAutoReConfigCheck", Text = "AutomationAutoReConfigCheck" };
            this.AutomationDisableWarning = new RadCheckBox { Name = "AutomationDisableWarning", Text = "AutomationDisableWarning" };
            this.AutomationDisplayCheck = new RadCheckBox { Name = "AutomationDisplayCheck", Text = "AutomationDisplayCheck" };
            this.AutomationEmailAutoCheck = new RadCheckBox { Name = "AutomationEmailAutoCheck", Text = "AutomationEmailAutoCheck" };
            this.AutomationEmailRequestCheck = new RadCheckBox { Name = "AutomationEmailRequestCheck", Text = "AutomationEmailRequestCheck" };
            this.AutomationFtpAutoCheck = new RadCheckBox { Name = "AutomationFtpAutoCheck", Text = "AutomationFtpAutoCheck" };
            this.AutomationFtpRequestCheck = new RadCheckBox { Name = "AutomationFtpRequestCheck", Text = "AutomationFtpRequestCheck" };
            this.AutomationShowLatestCheck = new RadCheckBox { Name = "AutomationShowLatestCheck", Text = "AutomationShowLatestCheck" };
            this.BlockLowBatteryCheck = new RadCheckBox { Name = "BlockLowBatteryCheck", Text = "BlockLowBatteryCheck" };
            this.ChartMenuHide = new RadCheckBox { Name = "ChartMenuHide", Text = "ChartMenuHide" };
            this.ChartOptionsAntiAlias = new RadCheckBox { Name = "ChartOptionsAntiAlias", Text = "ChartOptionsAntiAlias" };
            this.ChartOptionsDocumentReset = new RadCheckBox { Name = "ChartOptionsDocumentReset", Text = "ChartOptionsDocumentReset" };
            this.DewPointCheck = new RadCheckBox { Name = "DewPointCheck", Text = "DewPointCheck" };
            this.ExportCsvAutoCheck = new RadCheckBox { Name = "ExportCsvAutoCheck", Text = "ExportCsvAutoCheck" };
            this.ExportHtmlAutoCheck = new RadCheckBox { Name = "ExportHtmlAutoCheck", Text = "ExportHtmlAutoCheck" };
            this.ExportMacAutoCheck = new RadCheckBox { Name = "ExportMacAutoCheck", Text = "ExportMacAutoCheck" };
            this.ExportPdfAutoCheck = new RadCheckBox { Name = "ExportPdfAutoCheck", Text = "ExportPdfAutoCheck" };
            this.ExportTextAutoCheck = new RadCheckBox { Name = "ExportTextAutoCheck", Text = "ExportTextAutoCheck" };
            this.FirmwareUpdateCheck = new RadCheckBox { Name = "FirmwareUpdateCheck", Text = "FirmwareUpdateCheck" };
            this.GeneralCheckUpdates = new RadCheckBox { Name = "GeneralCheckUpdates", Text = "GeneralCheckUpdates" };
            this.HighResCopyCheck = new RadCheckBox { Name = "HighResCopyCheck", Text = "HighResCopyCheck" };
            this.IncludeHeadersCheck = new RadCheckBox { Name = "IncludeHeadersCheck", Text = "IncludeHeadersCheck" };
            this.IncludeQuotesCheck = new RadCheckBox { Name = "IncludeQuotesCheck", Text = "IncludeQuotesCheck" };
            this.LogConfigData = new RadCheckBox { Name = "LogConfigData", Text = "LogConfigData" };
            this.LogDownloadData = new RadCheckBox { Name = "LogDownloadData", Text = "LogDownloadData" };
            this.MultiDocDisplaySaveAs = new RadCheckBox { Name = "MultiDocDisplaySaveAs", Text = "MultiDocDisplaySaveAs" };
            this.OpenMultiDocsCheck = new RadCheckBox { Name = "OpenMultiDocsCheck", Text = "OpenMultiDocsCheck" };
            this.OptionalUpdateCheck = new RadCheckBox { Name = "OptionalUpdateCheck", Text = "OptionalUpdateCheck" };
            this.PortsDisableSerialCheck = new RadCheckBox { Name = "PortsDisableSerialCheck", Text = "PortsDisableSerialCheck" };
            this.SendCsvMailCheck = new RadCheckBox { Name = "SendCsvMailCheck", Text = "SendCsvMailCheck" };
            this.SendHtmlMailCheck = new RadCheckBox { Name = "SendHtmlMailCheck", Text = "SendHtmlMailCheck" };
            this.SendLtdMailCheck = new RadCheckBox { Name = "SendLtdMailCheck", Text = "SendLtdMailCheck" };
            this.SendMacMailCheck = new RadCheckBox { Name = "SendMacMailCheck", Text = "SendMacMailCheck" };
            this.SendPdfMailCheck = new RadCheckBox { Name = "SendPdfMailCheck", Text = "SendPdfMailCheck" };
            this.SendTextMailCheck = new RadCheckBox { Name = "SendTextMailCheck", Text = "SendTextMailCheck" };
            this.StatisticsIgnorePausedCheck = new RadCheckBox { Name = "StatisticsIgnorePausedCheck", Text = "StatisticsIgnorePausedCheck" };
            this.StatsAutoInsertChartStats = new RadCheckBox { Name = "StatsAutoInsertChartStats", Text = "StatsAutoInsertChartStats" };
            this.StorePendingCheck = new RadCheckBox { Name = "StorePendingCheck", Text = "StorePendingCheck" };
            this.UseDisplayClock = new RadCheckBox { Name = "UseDisplayClock", Text = "UseDisplayClock" };
            this.UsePDFTimezone = new RadCheckBox { Name = "UsePDFTimezone", Text = "UsePDFTimezone" };
            this.UseUSBMKT = new RadCheckBox { Name = "UseUSBMKT", Text = "UseUSBMKT" };
            this.UserServerAgreeCheck = new RadCheckBox { Name = "UserServerAgreeCheck", Text = "UserServerAgreeCheck" };
            this.AutoSaveDropDown = new RadDropDownList { Name = "AutoSaveDropDown", Text = "AutoSaveDropDown" };
            this.ChartCopyFormatDropDown = new RadDropDownList { Name = "ChartCopyFormatDropDown", Text = "ChartCopyFormatDropDown" };
            this.ChartLineThicknessDropDown = new RadDropDownList { Name = "ChartLineThicknessDropDown", Text = "ChartLineThicknessDropDown" };
            this.ChartMarkerSizeDropDown = new RadDropDownList { Name = "ChartMarkerSizeDropDown", Text = "ChartMarkerSizeDropDown" };
            this.ChartMarkerStyleDropDown = new RadDropDownList { Name = "ChartMarkerStyleDropDown", Text = "ChartMarkerStyleDropDown" };
            this.ChartMousePanDropDown = new RadDropDownList { Name = "ChartMousePanDropDown", Text = "ChartMousePanDropDown" };
            this.ChartMouseZoomDropDown = new RadDropDownList { Name = "ChartMouseZoomDropDown", Text = "ChartMouseZoomDropDown" };
            this.ChartPaletteDropDown = new RadDropDownList { Name = "ChartPaletteDropDown", Text = "ChartPaletteDropDown" };
            this.ChartWheelPanDropDown = new RadDropDownList { Name = "ChartWheelPanDropDown", Text = "ChartWheelPanDropDown" };
            this.ChartWheelZoomDropDown = new RadDropDownList { Name = "ChartWheelZoomDropDown", Text = "ChartWheelZoomDropDown" };
            this.ChartZoomDropdown = new RadDropDownList { Name = "ChartZoomDropdown", Text = "ChartZoomDropdown" };
            this.DefaultFormatDropDown = new RadDropDownList { Name = "DefaultFormatDropDown", Text = "DefaultFormatDropDown" };
            this.DefaultReadingsRange = new RadDropDownList { Name = "DefaultReadingsRange", Text = "DefaultReadingsRange" };
            this.DefaultTabDropDown = new RadDropDownList { Name = "DefaultTabDropDown", Text = "DefaultTabDropDown" };
            this.DisplayTimeZoneDropDown = new RadDropDownList { Name = "DisplayTimeZoneDropDown", Text = "DisplayTimeZoneDropDown" };
            this.DynamicFontDropDown = new RadDropDownList { Name = "DynamicFontDropDown", Text = "DynamicFontDropDown" };
            this.FileOverwriteDropDown = new RadDropDownList { Name = "FileOverwriteDropDown", Text = "FileOverwriteDropDown" };
            this.LanguageDropDown = new RadDropDownList { Name = "LanguageDropDown", Text = "LanguageDropDown" };
            this.LogFileFrequency = new RadDropDownList { Name = "LogFileFrequency", Text = "LogFileFrequency" };
            this.MultiChartLegendDropDown = new RadDropDownList { Name = "MultiChartLegendDropDown", Text = "MultiChartLegendDropDown" };
            this.ReportDefaultZoom = new RadDropDownList { Name = "ReportDefaultZoom", Text = "ReportDefaultZoom" };
            this.SelectDeviationDropDown = new RadDropDownList { Name = "SelectDeviationDropDown", Text = "SelectDeviationDropDown" };
            this.StatsHaxoDisplayType = new RadDropDownList { Name = "StatsHaxoDisplayType", Text = "StatsHaxoDisplayType" };
            this.StatsSelectedFont = new RadDropDownList { Name = "StatsSelectedFont", Text = "StatsSelectedFont" };
            this.StatsSelectedFontStyle = new RadDropDownList { Name = "StatsSelectedFontStyle", Text = "StatsSelectedFontStyle" };
            this.SummaryDPDropDown = new RadDropDownList { Name = "SummaryDPDropDown", Text = "SummaryDPDropDown" };
            this.TempRangeDropDown = new RadDropDownList { Name = "TempRangeDropDown", Text = "TempRangeDropDown" };
            this.ChartColorLabel1 = new RadLabel { Name = "ChartColorLabel1", Text = "ChartColorLabel1" };
            this.ChartColorLabel2 = new RadLabel { Name = "ChartColorLabel2", Text = "ChartColorLabel2" };
            this.ChartColorLabel3 = new RadLabel { Name = "ChartColorLabel3", Text = "ChartColorLabel3" };
            this.ChartColorLabel4 = new RadLabel { Name = "ChartColorLabel4", Text = "ChartColorLabel4" };
            this.ChartColorLabel5 = new RadLabel { Name = "ChartColorLabel5", Text = "ChartColorLabel5" };
            this.ChartColorLabel6 = new RadLabel { Name = "ChartColorLabel6", Text = "ChartColorLabel6" };
            this.ChartColorLabel7 = new RadLabel { Name = "ChartColorLabel7", Text = "ChartColorLabel7" };
            this.ChartColorLabel8 = new RadLabel { Name = "ChartColorLabel8", Text = "ChartColorLabel8" };
            this.ChartColorLabel9 = new RadLabel { Name = "ChartColorLabel9", Text = "ChartColorLabel9" };
            this.ChartColorLabel10 = new RadLabel { Name = "ChartColorLabel10", Text = "ChartColorLabel10" };
            this.ChartColorLabel11 = new RadLabel { Name = "ChartColorLabel11", Text = "ChartColorLabel11" };
            this.ChartColorLabel12 = new RadLabel { Name = "ChartColorLabel12", Text = "ChartColorLabel12" };
            this.ChartColorLabel13 = new RadLabel { Name = "ChartColorLabel13", Text = "ChartColorLabel13" };
            this.ChartColorLabel14 = new RadLabel { Name = "ChartColorLabel14", Text = "ChartColorLabel14" };
            this.ChartColorLabel15 = new RadLabel { Name = "ChartColorLabel15", Text = "ChartColorLabel15" };
            this.ChartColorLabel16 = new RadLabel { Name = "ChartColorLabel16", Text = "ChartColorLabel16" };
            this.ChartMarkerStyleLabel = new RadLabel { Name = "ChartMarkerStyleLabel", Text = "ChartMarkerStyleLabel" };
            this.ServerAgreementText = new RadLabel { Name = "ServerAgreementText", Text = "ServerAgreementText" };
            this.ChartHeadingDropDown = new RadDropDownButton { Name = "ChartHeadingDropDown", Text = "ChartHeadingDropDown" };
            this.CustomDateBuilderDropDown = new RadDropDownButton { Name = "CustomDateBuilderDropDown", Text = "CustomDateBuilderDropDown" };
            this.CustomTimeBuilderDropDown = new RadDropDownButton { Name = "CustomTimeBuilderDropDown", Text = "CustomTimeBuilderDropDown" };
            this.FileNameDropDown = new RadDropDownButton { Name = "FileNameDropDown", Text = "FileNameDropDown" };
            this.FolderNameDropDown = new RadDropDownButton { Name = "FolderNameDropDown", Text = "FolderNameDropDown" };
            this.ChartHeadingTextBox = new RadTextBox { Name = "ChartHeadingTextBox", Text = "ChartHeadingTextBox" };
            this.CustomDateFormat = new RadTextBox { Name = "CustomDateFormat", Text = "CustomDateFormat" };
            this.CustomTimeFormat = new RadTextBox { Name = "CustomTimeFormat", Text = "CustomTimeFormat" };
            this.FileNameTextBox = new RadTextBox { Name = "FileNameTextBox", Text = "FileNameTextBox" };
            this.FolderNameTextBox = new RadTextBox { Name = "FolderNameTextBox", Text = "FolderNameTextBox" };
            this.LTOServerURL = new RadTextBox { Name = "LTOServerURL", Text = "LTOServerURL" };
            this.LoggingFieldSeparator = new RadTextBox { Name = "LoggingFieldSeparator", Text = "LoggingFieldSeparator" };
            this.LoggingFolderName = new RadTextBox { Name = "LoggingFolderName", Text = "LoggingFolderName" };
            this.MKTCustomValueText = new RadTextBox { Name = "MKTCustomValueText", Text = "MKTCustomValueText" };
            this.UserServerCompNameText = new RadTextBox { Name = "UserServerCompNameText", Text = "UserServerCompNameText" };
            this.UserServerIPAddressText = new RadTextBox { Name = "UserServerIPAddressText", Text = "UserServerIPAddressText" };
            this.ChartStatsOptionsGrid = new RadGridView { Name = "ChartStatsOptionsGrid", Text = "ChartStatsOptionsGrid" };
            this.DefaultChartOptionsGrid = new RadGridView { Name = "DefaultChartOptionsGrid", Text = "DefaultChartOptionsGrid" };
            this.SummaryOptionsGrid = new RadGridView { Name = "SummaryOptionsGrid", Text = "SummaryOptionsGrid" };
            // Columns in the order of the tables that fill them (AddChartOptions, AddStatsOptions), named as SaveFields reads them.
            this.DefaultChartOptionsGrid.Columns.AddRange(new GridViewTextBoxColumn("Value"), new GridViewTextBoxColumn("Description"), new GridViewTextBoxColumn("Setting"), new GridViewDecimalColumn("Reading"));
            this.ChartStatsOptionsGrid.Columns.AddRange(new GridViewTextBoxColumn("ShowStatistic"), new GridViewTextBoxColumn("Description"), new GridViewDecimalColumn("StatisticName"));
            this.SummaryOptionsGrid.Columns.AddRange(new GridViewTextBoxColumn("ShowStatistic"), new GridViewTextBoxColumn("Description"), new GridViewDecimalColumn("StatisticName"));
            this.ChartStatsTransparency = new RadSpinEditor { Name = "ChartStatsTransparency", Text = "ChartStatsTransparency" };
            this.OpenMultiDocsThreshold = new RadSpinEditor { Name = "OpenMultiDocsThreshold", Text = "OpenMultiDocsThreshold" };
            this.ReportZoomPercent = new RadSpinEditor { Name = "ReportZoomPercent", Text = "ReportZoomPercent" };
            this.SelectOpenedListSize = new RadSpinEditor { Name = "SelectOpenedListSize", Text = "SelectOpenedListSize" };
            this.StatsFontSize = new RadSpinEditor { Name = "StatsFontSize", Text = "StatsFontSize" };
            this.UpdateDayFrequency = new RadSpinEditor { Name = "UpdateDayFrequency", Text = "UpdateDayFrequency" };
            this.UserServerPortNumberValue = new RadSpinEditor { Name = "UserServerPortNumberValue", Text = "UserServerPortNumberValue" };
            this.ConfigurationFields = new RadTreeView { Name = "ConfigurationFields", Text = "ConfigurationFields" };
            this.DownloadFields = new RadTreeView { Name = "DownloadFields", Text = "DownloadFields" };
            this.CustomiseCSV = new RadMenuItem { Name = "CustomiseCSV", Text = "CustomiseCSV" };
            this.CustomiseHTML = new RadMenuItem { Name = "CustomiseHTML", Text = "CustomiseHTML" };
            this.CustomiseMAC = new RadMenuItem { Name = "CustomiseMAC", Text = "CustomiseMAC" };
            this.CustomisePDF = new RadMenuItem { Name = "CustomisePDF", Text = "CustomisePDF" };
            this.CustomiseTXT = new RadMenuItem { Name = "CustomiseTXT", Text = "CustomiseTXT" };
            this.OptionsExportButton = new RadMenuItem { Name = "OptionsExportButton", Text = "OptionsExportButton" };
            this.DateCustomRadio = new RadRadioButton { Name = "DateCustomRadio", Text = "DateCustomRadio" };
            this.DateLongRadio = new RadRadioButton { Name = "DateLongRadio", Text = "DateLongRadio" };
            this.DateShortRadio = new RadRadioButton { Name = "DateShortRadio", Text = "DateShortRadio" };
            this.LocalUserServerRadio = new RadRadioButton { Name = "LocalUserServerRadio", Text = "LocalUserServerRadio" };
            this.MKTCustomValueRadio = new RadRadioButton { Name = "MKTCustomValueRadio", Text = "MKTCustomValueRadio" };
            this.MKTDefaultValueRadio = new RadRadioButton { Name = "MKTDefaultValueRadio", Text = "MKTDefaultValueRadio" };
            this.NoUserServerRadio = new RadRadioButton { Name = "NoUserServerRadio", Text = "NoUserServerRadio" };
            this.Time12HourRadio = new RadRadioButton { Name = "Time12HourRadio", Text = "Time12HourRadio" };
            this.Time24HourRadio = new RadRadioButton { Name = "Time24HourRadio", Text = "Time24HourRadio" };
            this.TimeCustomRadio = new RadRadioButton { Name = "TimeCustomRadio", Text = "TimeCustomRadio" };
            this.TimeDefaultRadio = new RadRadioButton { Name = "TimeDefaultRadio", Text = "TimeDefaultRadio" };
            this.UserServerCompNameRadio = new RadRadioButton { Name = "UserServerCompNameRadio", Text = "UserServerCompNameRadio" };
            this.UserServerIPAddressRadio = new RadRadioButton { Name = "UserServerIPAddressRadio", Text = "UserServerIPAddressRadio" };
            this.EmailClearQueue = new RadButton { Name = "EmailClearQueue", Text = "EmailClearQueue" };
            this.EmailSettingsButton = new RadButton { Name = "EmailSettingsButton", Text = "EmailSettingsButton" };
            this.FTPClearQueue = new RadButton { Name = "FTPClearQueue", Text = "FTPClearQueue" };
            this.FtpSettingsButton = new RadButton { Name = "FtpSettingsButton", Text = "FtpSettingsButton" };
            this.LogFolderBrowse = new RadButton { Name = "LogFolderBrowse", Text = "LogFolderBrowse" };
            this.SettingsCancel = new RadButton { Name = "SettingsCancel", Text = "SettingsCancel" };
            this.SettingsHelp = new RadButton { Name = "SettingsHelp", Text = "SettingsHelp" };
            this.SettingsOK = new RadButton { Name = "SettingsOK", Text = "SettingsOK" };
            this.ExportCustomiseMultiButton = new RadSplitButton { Name = "ExportCustomiseMultiButton", Text = "ExportCustomiseMultiButton" };
            this.ExportImportButton = new RadSplitButton { Name = "ExportImportButton", Text = "ExportImportButton" };
            this.MarkerStyleImage = new PictureBox { Name = "MarkerStyleImage", Text = "MarkerStyleImage" };
            this.ReportTableRowColor = new RadColorBox { Name = "ReportTableRowColor", Text = "ReportTableRowColor" };
            this.StatsFontColor = new RadColorBox { Name = "StatsFontColor", Text = "StatsFontColor" };
            this.SettingsAutomation = new RadPageViewPage { Name = "SettingsAutomation", Text = "SettingsAutomation" };
            this.SettingsChartStats = new RadPageViewPage { Name = "SettingsChartStats", Text = "SettingsChartStats" };
            this.SettingsCharts = new RadPageViewPage { Name = "SettingsCharts", Text = "SettingsCharts" };
            this.SettingsComPorts = new RadPageViewPage { Name = "SettingsComPorts", Text = "SettingsComPorts" };
            this.SettingsDateTime = new RadPageViewPage { Name = "SettingsDateTime", Text = "SettingsDateTime" };
            this.SettingsExportsReports = new RadPageViewPage { Name = "SettingsExportsReports", Text = "SettingsExportsReports" };
            this.SettingsFileFolder = new RadPageViewPage { Name = "SettingsFileFolder", Text = "SettingsFileFolder" };
            this.SettingsLTO = new RadPageViewPage { Name = "SettingsLTO", Text = "SettingsLTO" };
            this.SettingsLogs = new RadPageViewPage { Name = "SettingsLogs", Text = "SettingsLogs" };
            this.SettingsSummaryStats = new RadPageViewPage { Name = "SettingsSummaryStats", Text = "SettingsSummaryStats" };
            this.SettingsUserServer = new RadPageViewPage { Name = "SettingsUserServer", Text = "SettingsUserServer" };

            Page(this.SettingsCharts, this.ChartColorLabel1, this.ChartColorLabel2, this.ChartColorLabel3, this.ChartColorLabel4, this.ChartColorLabel5, this.ChartColorLabel6, this.ChartColorLabel7, this.ChartColorLabel8, this.ChartColorLabel9, this.ChartColorLabel10, this.ChartColorLabel11, this.ChartColorLabel12, this.ChartColorLabel13, this.ChartColorLabel14, this.ChartColorLabel15, this.ChartColorLabel16, this.ChartCopyFormatDropDown, this.ChartHeadingDropDown, this.ChartHeadingTextBox, this.ChartLineThicknessDropDown, this.ChartMarkerSizeDropDown, this.ChartMarkerStyleDropDown, this.ChartMarkerStyleLabel, this.ChartMenuHide, this.ChartMousePanDropDown, this.ChartMouseZoomDropDown, this.ChartOptionsAntiAlias, this.ChartOptionsDocumentReset, this.ChartPaletteDropDown, this.ChartWheelPanDropDown, this.ChartWheelZoomDropDown, this.ChartZoomDropdown, this.DefaultChartOptionsGrid, this.DefaultFormatDropDown, this.DefaultReadingsRange, this.DefaultTabDropDown, this.DewPointCheck, this.DynamicFontDropDown, this.HighResCopyCheck, this.MarkerStyleImage, this.MultiChartLegendDropDown, this.TempRangeDropDown);
            Page(this.SettingsChartStats, this.ChartStatsOptionsGrid, this.ChartStatsTransparency, this.StatsAutoInsertChartStats, this.StatsFontColor, this.StatsFontSize, this.StatsHaxoDisplayType, this.StatsSelectedFont, this.StatsSelectedFontStyle);
            Page(this.SettingsSummaryStats, this.MKTCustomValueRadio, this.MKTCustomValueText, this.MKTDefaultValueRadio, this.SelectDeviationDropDown, this.StatisticsIgnorePausedCheck, this.SummaryDPDropDown, this.SummaryOptionsGrid, this.UseUSBMKT);
            Page(this.SettingsAutomation, this.AutoSaveDropDown, this.AutoSaveReadOnlyCheck, this.AutomationAutoDownloadCheck, this.AutomationAutoReConfigCheck, this.AutomationDisableWarning, this.AutomationDisplayCheck, this.AutomationEmailAutoCheck, this.AutomationEmailRequestCheck, this.AutomationFtpAutoCheck, this.AutomationFtpRequestCheck, this.AutomationShowLatestCheck, this.BlockLowBatteryCheck, this.EmailClearQueue, this.EmailSettingsButton, this.ExportCsvAutoCheck, this.ExportCustomiseMultiButton, this.ExportHtmlAutoCheck, this.ExportMacAutoCheck, this.ExportPdfAutoCheck, this.ExportTextAutoCheck, this.FTPClearQueue, this.FtpSettingsButton, this.SendCsvMailCheck, this.SendHtmlMailCheck, this.SendLtdMailCheck, this.SendMacMailCheck, this.SendPdfMailCheck, this.SendTextMailCheck);
            Page(this.SettingsFileFolder, this.FileNameDropDown, this.FileNameTextBox, this.FileOverwriteDropDown, this.FirmwareUpdateCheck, this.FolderNameDropDown, this.FolderNameTextBox, this.GeneralCheckUpdates, this.LanguageDropDown, this.MultiDocDisplaySaveAs, this.OpenMultiDocsCheck, this.OpenMultiDocsThreshold, this.OptionalUpdateCheck, this.SelectOpenedListSize, this.UpdateDayFrequency);
            Page(this.SettingsExportsReports, this.ExportImportButton, this.ReportDefaultZoom, this.ReportTableRowColor, this.ReportZoomPercent);
            Page(this.SettingsDateTime, this.CustomDateBuilderDropDown, this.CustomDateFormat, this.CustomTimeBuilderDropDown, this.CustomTimeFormat, this.DateCustomRadio, this.DateLongRadio, this.DateShortRadio, this.DisplayTimeZoneDropDown, this.Time12HourRadio, this.Time24HourRadio, this.TimeCustomRadio, this.TimeDefaultRadio, this.UseDisplayClock, this.UsePDFTimezone);
            Page(this.SettingsComPorts, this.PortsDisableSerialCheck);
            Page(this.SettingsUserServer, this.LocalUserServerRadio, this.NoUserServerRadio, this.ServerAgreementText, this.UserServerAgreeCheck, this.UserServerCompNameRadio, this.UserServerCompNameText, this.UserServerIPAddressRadio, this.UserServerIPAddressText, this.UserServerPortNumberValue);
            Page(this.SettingsLogs, this.ConfigurationFields, this.DownloadFields, this.IncludeHeadersCheck, this.IncludeQuotesCheck, this.LogConfigData, this.LogDownloadData, this.LogFileFrequency, this.LogFolderBrowse, this.LoggingFieldSeparator, this.LoggingFolderName);
            Page(this.SettingsLTO, this.AutoLogonLTOCheck, this.AutoRegisterLTOCheck, this.AutoUploadLTOCheck, this.LTOServerURL, this.StorePendingCheck);
            this.AutomationDisplayCheck.ToggleStateChanged += this.AutomationDisplayCheck_ToggleStateChanged;
            this.AutomationEmailAutoCheck.ToggleStateChanged += this.AutomationEmailAutoCheck_ToggleStateChanged;
            this.AutomationEmailRequestCheck.ToggleStateChanged += this.AutomationEmailRequestCheck_ToggleStateChanged;
            this.AutomationFtpAutoCheck.ToggleStateChanged += this.AutomationFtpAutoCheck_ToggleStateChanged;
            this.AutomationFtpRequestCheck.ToggleStateChanged += this.AutomationFtpRequestCheck_ToggleStateChanged;
            this.ChartMarkerSizeDropDown.SelectedIndexChanged += this.CharkMarkerSizeDropDown_SelectedIndexChanged;
            this.ChartMarkerStyleDropDown.SelectedIndexChanged += this.ChartMarkerStyleDropDown_SelectedIndexChanged;
            this.ChartMousePanDropDown.SelectedIndexChanged += this.ChartMousePanDropDown_SelectedIndexChanged;
            this.ChartMouseZoomDropDown.SelectedIndexChanged += this.ChartMouseZoomDropDown_SelectedIndexChanged;
            this.ChartWheelPanDropDown.SelectedIndexChanged += this.ChartWheelPanDropDown_SelectedIndexChanged;
            this.ChartWheelZoomDropDown.SelectedIndexChanged += this.ChartWheelZoomDropDown_SelectedIndexChanged;
            this.ChartZoomDropdown.PopupClosed += this.ChartZoomDropdown_Closed;
            this.ChartZoomDropdown.PopupClosing += this.ChartZoomDropdown_Closing;
            this.ChartZoomDropdown.SelectedIndexChanged += this.ChartZoomDropdown_SelectedIndexChanged;
            this.CustomDateFormat.KeyDown += this.CustomDateFormat_KeyDown;
            this.CustomDateFormat.TextChanged += this.CustomDateFormat_TextChanged;
            this.CustomTimeFormat.KeyDown += this.CustomTimeFormat_KeyDown;
            this.CustomTimeFormat.TextChanged += this.CustomTimeFormat_TextChanged;
            this.CustomiseCSV.Click += this.CustomiseCSV_Click;
            this.CustomiseHTML.Click += this.CustomiseHTML_Click;
            this.CustomiseMAC.Click += this.CustomiseMAC_Click;
            this.CustomisePDF.Click += this.CustomisePDF_Click;
            this.CustomiseTXT.Click += this.CustomiseTXT_Click;
            this.EmailClearQueue.Click += this.EmailClearQueue_Click;
            this.EmailSettingsButton.Click += this.EmailSettingsButton_Click;
            this.ExportCsvAutoCheck.ToggleStateChanged += this.ExportCsvAutoCheck_ToggleStateChanged;
            this.ExportHtmlAutoCheck.ToggleStateChanged += this.ExportHtmlAutoCheck_ToggleStateChanged;
            this.ExportMacAutoCheck.ToggleStateChanged += this.ExportMacAutoCheck_ToggleStateChanged;
            this.ExportPdfAutoCheck.ToggleStateChanged += this.ExportPdfAutoCheck_ToggleStateChanged;
            this.ExportTextAutoCheck.ToggleStateChanged += this.ExportTextAutoCheck_ToggleStateChanged;
            this.FTPClearQueue.Click += this.FTPClearQueue_Click;
            this.FtpSettingsButton.Click += this.FtpSettingsButton_Click;
            this.LogFolderBrowse.Click += this.LogFolderBrowse_Click;
            this.MKTCustomValueText.KeyPress += this.MKTCustomValueText_KeyPress;
            this.MKTCustomValueText.TextChanged += this.MKTCustomValueText_TextChanged;
            this.OptionsExportButton.Click += this.OptionsExportButton_Click;
            this.SendCsvMailCheck.ToggleStateChanged += this.SendCsvMailCheck_ToggleStateChanged;
            this.SendHtmlMailCheck.ToggleStateChanged += this.SendHtmlMailCheck_ToggleStateChanged;
            this.SendMacMailCheck.ToggleStateChanged += this.SendMacMailCheck_ToggleStateChanged;
            this.SendPdfMailCheck.ToggleStateChanged += this.SendPdfMailCheck_ToggleStateChanged;
            this.SendTextMailCheck.ToggleStateChanged += this.SendTextMailCheck_ToggleStateChanged;
            this.SettingsHelp.Click += this.SettingsHelp_Click;
            this.UserServerCompNameRadio.CheckedChanged += this.UserServerCompNameRadio_CheckedChanged;
            this.UserServerIPAddressRadio.CheckedChanged += this.UserServerIPAddressRadio_CheckedChanged;
            this.SettingsOK.Click += this.SettingsOK_Click;
            this.SettingsCancel.Click += this.SettingsCancel_Click;
            foreach (RadMenuItem item in new[] { this.CustomiseCSV, this.CustomisePDF, this.CustomiseHTML, this.CustomiseTXT, this.CustomiseMAC }) this.ExportCustomiseMultiButton.Items.Add(item);
            this.ExportImportButton.Items.Add(this.OptionsExportButton);
            this.FormClosing += this.Settings_FormClosing;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.AddRange(new Control[] { this.SettingsCancel, this.SettingsOK, this.SettingsHelp });
            this.Controls.Add(this.SettingsPages);
            this.Controls.Add(buttons);
            this.AcceptButton = this.SettingsOK;
            this.CancelButton = this.SettingsCancel;
            this.ClientSize = new Size(760, 560);
            this.Name = "Settings";
            this.Text = "Options";
        }

        /// <summary>Adds the page to the options and lays its controls out in a scrolling flow.</summary>
        private void Page(RadPageViewPage page, params Control[] controls)
        {
            page.Text = page.Name;
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (Control control in controls) { control.Width = control is RadGridView || control is RadTreeView ? 700 : 220; flow.Controls.Add(control); }
            page.Controls.Add(flow);
            this.SettingsPages.Pages.Add(page);
        }
    }
}
