namespace DraveFen.DorveLia.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoDownloadActive {
            get { return ((bool)(this["AutoDownloadActive"])); }
            set { this["AutoDownloadActive"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoNameGraphs {
            get { return ((bool)(this["AutoNameGraphs"])); }
            set { this["AutoNameGraphs"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ForceUSBDownload {
            get { return ((bool)(this["ForceUSBDownload"])); }
            set { this["ForceUSBDownload"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InterfaceActive {
            get { return ((bool)(this["InterfaceActive"])); }
            set { this["InterfaceActive"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DeviceType {
            get { return ((int)(this["DeviceType"])); }
            set { this["DeviceType"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DialogPosition {
            get { return ((int)(this["DialogPosition"])); }
            set { this["DialogPosition"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DocumentFolder {
            get { return ((string)(this["DocumentFolder"])); }
            set { this["DocumentFolder"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DraveFenDataPath {
            get { return ((string)(this["DraveFenDataPath"])); }
            set { this["DraveFenDataPath"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Pdf {
            get { return ((bool)(this["Pdf"])); }
            set { this["Pdf"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RememberLastSaveAs {
            get { return ((bool)(this["RememberLastSaveAs"])); }
            set { this["RememberLastSaveAs"] = value; }
        }
        public int ReportRowColor => UserProfile.Instance.ReportRowColor;
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SingleScale {
            get { return ((bool)(this["SingleScale"])); }
            set { this["SingleScale"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ToFahrenheit {
            get { return ((bool)(this["ToFahrenheit"])); }
            set { this["ToFahrenheit"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int autoclose {
            get { return ((int)(this["autoclose"])); }
            set { this["autoclose"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bDST_Intelligent {
            get { return ((bool)(this["bDST_Intelligent"])); }
            set { this["bDST_Intelligent"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool bDST_Mode {
            get { return ((bool)(this["bDST_Mode"])); }
            set { this["bDST_Mode"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int diagnostics {
            get { return ((int)(this["diagnostics"])); }
            set { this["diagnostics"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int helpfile {
            get { return ((int)(this["helpfile"])); }
            set { this["helpfile"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int language {
            get { return ((int)(this["language"])); }
            set { this["language"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int reset {
            get { return ((int)(this["reset"])); }
            set { this["reset"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool usbscan {
            get { return ((bool)(this["usbscan"])); }
            set { this["usbscan"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AutomationFolder {
            get { return ((string)(this["AutomationFolder"])); }
            set { this["AutomationFolder"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Dash")]
        public global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle ChartGrids {
            get { return ((global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)(this["ChartGrids"])); }
            set { this["ChartGrids"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataChartDropdown {
            get { return ((bool)(this["DataChartDropdown"])); }
            set { this["DataChartDropdown"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataChartGrids {
            get { return ((bool)(this["DataChartGrids"])); }
            set { this["DataChartGrids"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DataChartShowButton {
            get { return ((bool)(this["DataChartShowButton"])); }
            set { this["DataChartShowButton"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LogFolder {
            get { return ((string)(this["LogFolder"])); }
            set { this["LogFolder"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReportDisplayAlarmsAndEvents {
            get { return ((bool)(this["ReportDisplayAlarmsAndEvents"])); }
            set { this["ReportDisplayAlarmsAndEvents"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReportKey {
            get { return ((bool)(this["ReportKey"])); }
            set { this["ReportKey"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ReportMinMaxDisplay {
            get { return ((bool)(this["ReportMinMaxDisplay"])); }
            set { this["ReportMinMaxDisplay"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UseCelsius {
            get { return ((bool)(this["UseCelsius"])); }
            set { this["UseCelsius"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PDFExportFormat {
            get { return ((int)(this["PDFExportFormat"])); }
            set { this["PDFExportFormat"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DownloadDataRange {
            get { return ((int)(this["DownloadDataRange"])); }
            set { this["DownloadDataRange"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowSponsorLogoOnly {
            get { return ((bool)(this["ShowSponsorLogoOnly"])); }
            set { this["ShowSponsorLogoOnly"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ShowSponsorLogoInHeader {
            get { return ((bool)(this["ShowSponsorLogoInHeader"])); }
            set { this["ShowSponsorLogoInHeader"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/update.txt")]
        public string UpdateURL {
            get { return ((string)(this["UpdateURL"])); }
            set { this["UpdateURL"] = value; }
        }
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("FILE_TYPE_DOCUMENT")]
        public global::DraveFen.DorveLia.FILE_TYPE DefaultSaveFormat {
            get { return ((global::DraveFen.DorveLia.FILE_TYPE)(this["DefaultSaveFormat"])); }
            set { this["DefaultSaveFormat"] = value; }
        }
        // The settings objects are the user profile's own (UserProfile.Instance), one copy of each.
        public global::DraveFen.DorveLia.Automation Automation => UserProfile.Instance.Automation;
        public global::DraveFen.DorveLia.PageSetup PageSetup => UserProfile.Instance.PageSetup;
        public global::DraveFen.DorveLia.ExportImport ExportImport => UserProfile.Instance.ExportImport;
        public global::DraveFen.DorveLia.MainWindowSettings MainWindowSettings => UserProfile.Instance.MainWindowSettings;
        public global::DraveFen.DorveLia.StatisticsOptions StatisticsOptions => UserProfile.Instance.StatisticsOptions;
        public global::DraveFen.DorveLia.ChartOptions ChartOptions => UserProfile.Instance.ChartOptions;
        public global::DraveFen.DorveLia.DraveFenOnlineSettings DraveFenOnlineSettings => UserProfile.Instance.DraveFenOnlineSettings;
    }
}
