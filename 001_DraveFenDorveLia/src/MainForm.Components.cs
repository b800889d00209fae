using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    // The designer code of MainForm (its InitializeComponent was not in the first commit), in its plainest
    // working form, and the menu handlers that were missing: each calls the code that does the job.
    public partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tooltips = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu = new RadMenu();
            this.FileMenuMain = Item("FileMenuMain", "&File");
            this.EditMenuMain = Item("EditMenuMain", "&Edit");
            this.CommandMenuMain = Item("CommandMenuMain", "&Logger");
            this.ServerMenuMain = Item("ServerMenuMain", "&User");
            this.WindowMenuMain = Item("WindowMenuMain", "&Window");
            this.LTOMainMenu = Item("LTOMainMenu", "Online");
            this.HelpMenuMain = Item("HelpMenuMain", "&Help");
            this.MainMenuHeader = new RadMenuHeaderItem();
            this.MainMenuOpen = Item("MainMenuOpen", "&Open...", MenuStripOpen_Click);
            this.MainMenuFileSelect = Item("MainMenuFileSelect", "Recent Files");
            this.MainMenuSave = Item("MainMenuSave", "&Save", MenuStripSave_Click);
            this.MainMenuSaveAs = Item("MainMenuSaveAs", "Save &As...", MainMenuSaveAs_Click);
            this.MainMenuClose = Item("MainMenuClose", "&Close", MainMenuClose_Click);
            this.MainMenuPrint = Item("MainMenuPrint", "&Print...", MainMenuPrint_Click);
            this.MainMenuPrintAll = Item("MainMenuPrintAll", "Print A&ll", MainMenuPrintAll_Click);
            this.MainMenuPrintPreview = Item("MainMenuPrintPreview", "Print Pre&view", MainMenuPrintPreview_Click);
            this.MainMenuPageSetup = Item("MainMenuPageSetup", "Page Set&up...", MainMenuPageSetup_Click);
            this.MainMenuSend = Item("MainMenuSend", "Sen&d...", MainMenuSend_Click);
            this.MainMenuUpload = Item("MainMenuUpload", "U&pload", MainMenuUpload_Click);
            this.MainMenuFileProperties = Item("MainMenuFileProperties", "P&roperties", MainMenuFileProperties_Click);
            this.MainMenuDigitalSignatures = Item("MainMenuDigitalSignatures", "Digital Si&gnatures", MainMenuDigitalSignatures_Click);
            this.MainMenuExit = Item("MainMenuExit", "E&xit", MainMenuExit_Click);
            this.MainMenuCopy = Item("MainMenuCopy", "&Copy", MenuStripCopy_Click);
            this.MainMenuZoomOut = Item("MainMenuZoomOut", "Zoom &Out", MenuStripZoomOut_Click);
            this.MainMenuRealTime = Item("MainMenuRealTime", "&Real Time", MenuStripRealTime_Click);
            this.MainMenuElapsedTime = Item("MainMenuElapsedTime", "&Elapsed Time", MenuStripElapsedTime_Click);
            this.MainMenuZoomMarks = Item("MainMenuZoomMarks", "Zoom to &Marks", MenuStripZoomMarks_Click);
            this.MainMenuPreviousMarks = Item("MainMenuPreviousMarks", "&Previous Marks", MenuStripZoomPrevious_Click);
            this.MainMenuNextMarks = Item("MainMenuNextMarks", "&Next Marks", MenuStripZoomNext_Click);
            this.MainMenuOptions = Item("MainMenuOptions", "&Options...", MenuStripOptions_Click);
            this.MainMenuDownload = Item("MainMenuDownload", "&Download", MainMenuDownload_Click);
            this.MainMenuConfigure = Item("MainMenuConfigure", "&Configure...", MainMenuConfigure_Click);
            this.MainMenuQuickReconfigure = Item("MainMenuQuickReconfigure", "&Quick Reconfigure...", MainMenuQuickReconfigure_Click);
            this.MainMenuWizard = Item("MainMenuWizard", "&Wizard...", MainMenuWizard_Click);
            this.MainMenuHibernate = Item("MainMenuHibernate", "&Hibernate...", MainMenuHibernate_Click);
            this.MainMenuProfiles = Item("MainMenuProfiles", "&Profiles...", MainMenuProfiles_Click);
            this.MainMenuWifiWizard = Item("MainMenuWifiWizard", "Wi-Fi Wi&zard...", MainMenuWifiWizard_Click);
            this.MainMenuLogon = Item("MainMenuLogon", "Log &On...", MainMenuLogon_Click);
            this.MainMenuLogoff = Item("MainMenuLogoff", "Log O&ff", MainMenuLogoff_Click);
            this.MainMenuChangePassword = Item("MainMenuChangePassword", "&Change Password...", MainMenuChangePassword_Click);
            this.MainMenuServerSettings = Item("MainMenuServerSettings", "&Server Settings...", MainMenuServerSettings_Click);
            this.MainMenuLogoff.Enabled = this.MainMenuChangePassword.Enabled = false; // no one is logged on at start
            this.MainMenuNewWindow = Item("MainMenuNewWindow", "&New Window", MainMenuNewWindow_Click);
            this.MainMenuCloseWindow = Item("MainMenuCloseWindow", "&Close Window", MainMenuClose_Click);
            this.MainMenuCloseAll = Item("MainMenuCloseAll", "Close &All", MainMenuCloseAll_Click);
            this.MainMenuDockAll = Item("MainMenuDockAll", "&Dock All", MainMenuDockAll_Click);
            this.MainMenuFloatAll = Item("MainMenuFloatAll", "&Float All");
            this.MainMenuCurrentWindows = Item("MainMenuCurrentWindows", "&Windows");
            this.MainMenuLTOLogon = Item("MainMenuLTOLogon", "Log &On", MainMenuLTOLogon_Click);
            this.MainMenuLTOLogoff = Item("MainMenuLTOLogoff", "Log O&ff");
            this.MainMenuSignup = Item("MainMenuSignup", "&Sign Up");
            this.MainMenuTeams = Item("MainMenuTeams", "&Teams");
            this.MainMenuHelpTopics = Item("MainMenuHelpTopics", "&Help Topics", MainMenuHelpTopics_Click);
            this.MainMenuUserGuide = Item("MainMenuUserGuide", "&User Guide", MainMenuUserGuide_Click);
            this.MainMenuDraveFenHomePage = Item("MainMenuDraveFenHomePage", "&Home Page", MainMenuDraveFenHomePage_Click);
            this.MainMenuRequestHelp = Item("MainMenuRequestHelp", "&Request Help", MainMenuRequestHelp_Click);
            this.MainMenuCheckUpdates = Item("MainMenuCheckUpdates", "Check for &Updates...", MainMenuCheckUpdates_Click);
            this.MainMenuAbout = Item("MainMenuAbout", "&About...", MainMenuAbout_Click);
            this.radMenuSeparatorItem1 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem2 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem3 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem4 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem5 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem6 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem7 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem8 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem9 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem10 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem11 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem12 = new RadMenuSeparatorItem();
            this.radMenuSeparatorItem13 = new RadMenuSeparatorItem();
            this.FileMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuHeader, this.MainMenuOpen, this.MainMenuFileSelect, this.MainMenuSave, this.MainMenuSaveAs, this.MainMenuClose, this.radMenuSeparatorItem1, this.MainMenuPrint, this.MainMenuPrintAll, this.MainMenuPrintPreview, this.MainMenuPageSetup, this.radMenuSeparatorItem2, this.MainMenuSend, this.MainMenuUpload, this.MainMenuFileProperties, this.MainMenuDigitalSignatures, this.radMenuSeparatorItem3, this.MainMenuExit });
            this.EditMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuCopy, this.radMenuSeparatorItem4, this.MainMenuZoomOut, this.MainMenuRealTime, this.MainMenuElapsedTime, this.MainMenuZoomMarks, this.MainMenuPreviousMarks, this.MainMenuNextMarks, this.radMenuSeparatorItem5, this.MainMenuOptions });
            this.CommandMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuDownload, this.MainMenuConfigure, this.MainMenuQuickReconfigure, this.MainMenuWizard, this.MainMenuHibernate, this.radMenuSeparatorItem6, this.MainMenuProfiles, this.radMenuSeparatorItem7, this.MainMenuWifiWizard });
            this.ServerMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuLogon, this.MainMenuLogoff, this.MainMenuChangePassword, this.radMenuSeparatorItem8, this.MainMenuServerSettings });
            this.WindowMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuNewWindow, this.MainMenuCloseWindow, this.MainMenuCloseAll, this.radMenuSeparatorItem9, this.MainMenuDockAll, this.MainMenuFloatAll, this.radMenuSeparatorItem10, this.MainMenuCurrentWindows });
            this.LTOMainMenu.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuLTOLogon, this.MainMenuLTOLogoff, this.radMenuSeparatorItem11, this.MainMenuSignup, this.MainMenuTeams });
            this.HelpMenuMain.Items.AddRange(new Telerik.WinControls.RadItem[] { this.MainMenuHelpTopics, this.MainMenuUserGuide, this.radMenuSeparatorItem12, this.MainMenuDraveFenHomePage, this.MainMenuRequestHelp, this.MainMenuCheckUpdates, this.radMenuSeparatorItem13, this.MainMenuAbout });
            this.MainMenu.Items.AddRange(new Telerik.WinControls.RadItem[] { this.FileMenuMain, this.EditMenuMain, this.CommandMenuMain, this.ServerMenuMain, this.WindowMenuMain, this.LTOMainMenu, this.HelpMenuMain });
            this.FileMenuMain.DropDownOpening += (s, e) => ListRecentFiles();
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Dock = DockStyle.Top;

            // Command bar: one row of strips.
            this.MenuStripCommands = new RadCommandBar();
            this.AnalyzerCommandBar = new CommandBarRowElement();
            this.CommandStripFileIcons = Strip("CommandStripFileIcons");
            this.CommandStripFileOperationsIcons = Strip("CommandStripFileOperationsIcons");
            this.CommandStripEditIcons = Strip("CommandStripEditIcons");
            this.CommandStripChartControls = Strip("CommandStripChartControls");
            this.CommandStripUserIcons = Strip("CommandStripUserIcons");
            this.commandBarStripElement1 = Strip("commandBarStripElement1");
            this.commandBarStripElement2 = Strip("commandBarStripElement2");
            this.MenuStripLogger = Button("MenuStripLogger", "Download", MainMenuDownload_Click);
            this.MenuStripOpen = Button("MenuStripOpen", "Open", MenuStripOpen_Click);
            this.MenuStripSave = Button("MenuStripSave", "Save", MenuStripSave_Click);
            this.MenuStripPrint = Button("MenuStripPrint", "Print", MenuStripPrint_Click);
            this.MenuStripFileProperties = Button("MenuStripFileProperties", "Properties", MainMenuFileProperties_Click);
            this.MenuStripDigitalSignatures = Button("MenuStripDigitalSignatures", "Signatures", MainMenuDigitalSignatures_Click);
            this.MenuStripSendMail = Button("MenuStripSendMail", "Send", MenuStripSendMail_Click);
            this.MenuStripUpload = Button("MenuStripUpload", "Upload", MenuStripUpload_Click);
            this.MenuStripCopy = Button("MenuStripCopy", "Copy", MenuStripCopy_Click);
            this.MenuStripZoomOut = Button("MenuStripZoomOut", "Zoom Out", MenuStripZoomOut_Click);
            this.MenuStripRealTime = Button("MenuStripRealTime", "Real Time", MenuStripRealTime_Click);
            this.MenuStripElapsedTime = Button("MenuStripElapsedTime", "Elapsed Time", MenuStripElapsedTime_Click);
            this.MenuStripZoomMarks = Button("MenuStripZoomMarks", "Marks", MenuStripZoomMarks_Click);
            this.MenuStripZoomPrevious = Button("MenuStripZoomPrevious", "Previous", MenuStripZoomPrevious_Click);
            this.MenuStripZoomNext = Button("MenuStripZoomNext", "Next", MenuStripZoomNext_Click);
            this.MenuStripAverage = Button("MenuStripAverage", "Average", null);
            this.MenuStripMultiChart = Button("MenuStripMultiChart", "Multi Chart", MenuStripMultiChart_Click);
            this.MenuStripSingleChart = Button("MenuStripSingleChart", "Single Chart", MenuStripSingleChart_Click);
            this.MenuStripOptions = Button("MenuStripOptions", "Options", MenuStripOptions_Click);
            this.MenuStripUserLogon = new CommandBarToggleButton();
            this.MenuStripUserLogon.Name = "MenuStripUserLogon";
            this.MenuStripUserLogon.Text = "Log On";
            this.MenuStripUserLogon.Click += new EventHandler(this.SetMenuStripLogonToggleState);
            this.CommandStripFileIcons.Items.AddRange(new RadCommandBarBaseItem[] { this.MenuStripLogger, this.MenuStripOpen, this.MenuStripSave, this.MenuStripPrint });
            this.CommandStripFileOperationsIcons.Items.AddRange(new RadCommandBarBaseItem[] { this.MenuStripFileProperties, this.MenuStripDigitalSignatures, this.MenuStripSendMail, this.MenuStripUpload });
            this.CommandStripEditIcons.Items.AddRange(new RadCommandBarBaseItem[] { this.MenuStripCopy });
            this.CommandStripChartControls.Items.AddRange(new RadCommandBarBaseItem[] { this.MenuStripZoomOut, this.MenuStripRealTime, this.MenuStripElapsedTime, this.MenuStripZoomMarks, this.MenuStripZoomPrevious, this.MenuStripZoomNext, this.MenuStripAverage, this.MenuStripMultiChart, this.MenuStripSingleChart });
            this.CommandStripUserIcons.Items.AddRange(new RadCommandBarBaseItem[] { this.MenuStripOptions, this.MenuStripUserLogon });
            this.AnalyzerCommandBar.Strips.AddRange(new CommandBarStripElement[] { this.CommandStripFileIcons, this.CommandStripFileOperationsIcons, this.CommandStripEditIcons, this.CommandStripChartControls, this.CommandStripUserIcons });
            this.MenuStripCommands.Rows.AddRange(new CommandBarRowElement[] { this.AnalyzerCommandBar });
            this.MenuStripCommands.Name = "MenuStripCommands";
            this.MenuStripCommands.Dock = DockStyle.Top;

            // Auto-download switch.
            this.AutoDownloadToggle = new RadToggleButton();
            this.AutoDownloadToggle.Name = "AutoDownloadToggle";
            this.AutoDownloadToggle.Text = "Auto Download";
            this.AutoDownloadToggle.Dock = DockStyle.Right;
            this.AutoDownloadToggle.ToggleStateChanged += new StateChangedEventHandler(this.AutoDownloadToggle_ToggleStateChanged);
            this.AutoDownloadToggle.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.AutoDownloadToggle_ToolTipTextNeeded);
            this.AutoDownloadLabel = new System.Windows.Forms.Label();
            this.AutoDownloadLabel.Name = "AutoDownloadLabel";
            this.AutoDownloadLabel.AutoSize = true;
            this.AutoDownloadLabel.Dock = DockStyle.Right;
            this.radMenuItem1 = new RadDropDownMenu();

            // Document area.
            this.DocumentDock = new RadDock();
            this.documentContainer1 = new DocumentContainer();
            this.DocumentDock.Name = "DocumentDock";
            this.DocumentDock.Dock = DockStyle.Fill;
            this.DocumentDock.MainDocumentContainer = this.documentContainer1;
            this.DocumentDock.Controls.Add(this.documentContainer1);
            this.DocumentDock.DockWindowAdded += new DockWindowEventHandler(this.DocumentDock_DockWindowAdded);
            this.DocumentDock.DockWindowRemoved += new DockWindowEventHandler(this.DocumentDock_DockWindowRemoved);
            this.DocumentDock.ActiveWindowChanged += (s, e) => DocumentChanged(e.DockWindow);

            // Status bar.
            this.MainFormStatus = new StatusStrip();
            this.CurrentStatusToolStripLabel = new ToolStripStatusLabel();
            this.SelectedTimeZoneSettingLabel = new ToolStripStatusLabel();
            this.ToolStripUploadsLabel = new ToolStripStatusLabel();
            this.ChartCursorPosition = new ToolStripStatusLabel();
            this.TimeZoneSelection = new ToolStripDropDownButton();
            this.ThemeSelecter = new ToolStripDropDownButton();
            this.DefaultToolStripMenuItem = new ToolStripMenuItem("Default", null, this.ThemeSelecterOption_Click);
            this.silverToolStripMenuItem = new ToolStripMenuItem("Silver", null, this.ThemeSelecterOption_Click);
            this.blackToolStripMenuItem = new ToolStripMenuItem("Black", null, this.ThemeSelecterOption_Click);
            this.blueToolStripMenuItem = new ToolStripMenuItem("Blue", null, this.ThemeSelecterOption_Click);
            this.windowsToolStripMenuItem = new ToolStripMenuItem("Windows", null, this.ThemeSelecterOption_Click);
            this.ThemeSelecter.DropDownItems.AddRange(new ToolStripItem[] { this.DefaultToolStripMenuItem, this.silverToolStripMenuItem, this.blackToolStripMenuItem, this.blueToolStripMenuItem, this.windowsToolStripMenuItem });
            this.CurrentStatusToolStripLabel.Spring = true;
            this.CurrentStatusToolStripLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MainFormStatus.Name = "MainFormStatus";
            this.MainFormStatus.Items.AddRange(new ToolStripItem[] { this.CurrentStatusToolStripLabel, this.ChartCursorPosition, this.ToolStripUploadsLabel, this.SelectedTimeZoneSettingLabel, this.TimeZoneSelection, this.ThemeSelecter });

            // Form.
            this.Name = "MainForm";
            this.Text = "DraveFen Analyzer";
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AllowDrop = true;
            this.IsMdiContainer = true; // the print preview is its MDI child (MainMenuPrintPreview_Click)
            this.Controls.Add(this.DocumentDock);
            this.Controls.Add(this.AutoDownloadLabel);
            this.Controls.Add(this.AutoDownloadToggle);
            this.Controls.Add(this.MenuStripCommands);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.MainFormStatus);
            this.Load += new EventHandler(this.MainForm_Load);
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.LocationChanged += new EventHandler(this.MainForm_LocationChanged);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
        }

        private static RadMenuItem Item(string name, string text, EventHandler click = null)
        {
            RadMenuItem item = new RadMenuItem();
            item.Name = name;
            item.Text = text;
            if (click != null) item.Click += click;
            return item;
        }

        private static CommandBarStripElement Strip(string name)
        {
            CommandBarStripElement strip = new CommandBarStripElement();
            strip.Name = name;
            strip.Text = name;
            return strip;
        }

        private static CommandBarButton Button(string name, string text, EventHandler click)
        {
            CommandBarButton button = new CommandBarButton();
            button.Name = name;
            button.Text = text;
            button.ToolTipText = text;
            if (click != null) button.Click += click;
            return button;
        }

        /// <summary>Runs the start-up steps the window needs once shown: branding, strips, controls and the document poll.</summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            ApplyBranding();
            FormatCommandStrips(true);
            SetupControls(true);
            SetNoDocControls();
            documentcheckdelegate = new CheckDelegate(CheckDocuments);
            documentcheck = new System.Timers.Timer(500);
            documentcheck.Elapsed += new System.Timers.ElapsedEventHandler(TimerExpired);
            documentcheck.Enabled = true;
            ftpemailsenddelegate = new SendDelegate(EmailFTPFiles);
            ftpemailtimer = new System.Timers.Timer(1000);
            ftpemailtimer.Elapsed += new System.Timers.ElapsedEventHandler(Timer2Expired);
            ftpemailtimer.Enabled = true;
            if (splash != null) splash.Close();
            if (generalSettings1.DraveFenOnlineSettings.Enabled && generalSettings1.DraveFenOnlineSettings.DraveFenOnlineAutoLogonCheck) _ = Logon2LTO(true); // the options' automatic cloud log-on
            if (InternalConstants.InitialDocs != null && InternalConstants.InitialDocs.Length > 0) OpenFilesList(new List<string>(InternalConstants.InitialDocs));
        }

        /// <summary>Recent Files lists the profile's recent documents (the file name; the path as OpenRecentFile_Click reads it), built as the File menu opens.</summary>
        private void ListRecentFiles()
        {
            MainMenuFileSelect.Items.Clear();
            foreach (string file in generalSettings1.RecentDocuments)
            {
                RadMenuItem item = Item("MainMenuRecentFile", System.IO.Path.GetFileName(file), OpenRecentFile_Click);
                item.ToolTipText = file;
                MainMenuFileSelect.Items.Add(item);
            }
        }

        /// <summary>The user's settings, as MainForm's recent-file and team code reads them.</summary>
        private UserProfile generalSettings1 => UserProfile.Instance;

        private Document ActiveDocument
        {
            get { return DocumentDock.ActiveWindow == null ? null : ((HostWindow)DocumentDock.ActiveWindow).Content as Document; }
        }

        private void MenuStripOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK) OpenFilesList(new List<string>(dialog.FileNames));
            }
        }

        private void MenuStripSave_Click(object sender, EventArgs e) { SaveDocument(false); }
        private void MainMenuSaveAs_Click(object sender, EventArgs e) { SaveDocument(true); }
        private void MainMenuClose_Click(object sender, EventArgs e) { if (DocumentDock.ActiveWindow != null) DocumentDock.CloseWindow(DocumentDock.ActiveWindow); }
        private void MainMenuCloseAll_Click(object sender, EventArgs e) { RemoveAllDocuments(); }
        private void MainMenuExit_Click(object sender, EventArgs e) { Close(); }
        private void MenuStripCopy_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.CopyToClipboard(); }
        private void MenuStripZoomOut_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ZoomOut(); }
        private void MenuStripOptions_Click(object sender, EventArgs e) { GetOptionsWindow(); }
        private void MainMenuDownload_Click(object sender, EventArgs e) { InterfaceController.ManualDownload(); }
        private void MainMenuConfigure_Click(object sender, EventArgs e) { GetConfigWindow(); }
        private void MainMenuQuickReconfigure_Click(object sender, EventArgs e) { GetQuickReconfigure(); }
        private void MainMenuWizard_Click(object sender, EventArgs e) { GetWizardForm(false); }
        private void MainMenuHibernate_Click(object sender, EventArgs e) { GetHibernateWindow(); }
        private void MainMenuProfiles_Click(object sender, EventArgs e) { GetProfiles(); }
        private void MainMenuLogoff_Click(object sender, EventArgs e) { UserLogoff(); SetMenuStripLogonToggleState(MenuStripUserLogon, e); } // the user button's log-off branch
        private void MainMenuServerSettings_Click(object sender, EventArgs e) { GetOptionsWindow(); }
        private async void MainMenuLTOLogon_Click(object sender, EventArgs e) { await Logon2LTO(false); }
        private void MainMenuAbout_Click(object sender, EventArgs e) { GetAboutWindow(); }
        private void MainMenuHelpTopics_Click(object sender, EventArgs e) { GlobalSettings.ShowHelp(HELP_TOPICS.DRAVEFEN_ANALYZER_OVERVIEW); }
        private void MenuStripRealTime_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ShowRealTime(true); }
        private void MenuStripElapsedTime_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ShowRealTime(false); }
        private void MenuStripZoomMarks_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ZoomMarks(); }
        private void MenuStripZoomPrevious_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ZoomPrevious(); }
        private void MenuStripZoomNext_Click(object sender, EventArgs e) { if (ActiveDocument != null) ActiveDocument.ZoomNext(); }
        private void MenuStripMultiChart_Click(object sender, EventArgs e) { OpenFilesTogether(new List<string>(currentdocuments)); }
        private void MenuStripSingleChart_Click(object sender, EventArgs e)
        {
            if (DocumentDock.ActiveWindow is HostWindow window && window.Content is MultiDoc multi) OpenFilesList(multi.Documents.Select(d => d.DocumentName).ToList());
        }
        private void MainMenuFileProperties_Click(object sender, EventArgs e) { if (DocumentDock.ActiveWindow is HostWindow window) using (FileProperties properties = new FileProperties(window, false)) properties.ShowDialog(this); }
        private void MainMenuDigitalSignatures_Click(object sender, EventArgs e) { if (DocumentDock.ActiveWindow is HostWindow window) using (FileProperties properties = new FileProperties(window, true)) properties.ShowDialog(this); }
        private void MainMenuNewWindow_Click(object sender, EventArgs e) { if (DocumentDock.ActiveWindow is HostWindow window && window.Content is DocumentBase document) OpenInNewWindow(document.DocumentName); }
        private void MainMenuWifiWizard_Click(object sender, EventArgs e) { OpenWifiWizard(MODEL.Unspecified); }
        private void MainMenuUserGuide_Click(object sender, EventArgs e) { Process.Start(System.IO.Path.Combine(InternalConstants.AppPath, InternalConstants.UserGuideFile ?? "")); }
        private void MainMenuDraveFenHomePage_Click(object sender, EventArgs e) { Process.Start(InternalConstants.Analyzer3SoftwareURL); }
        private void MainMenuRequestHelp_Click(object sender, EventArgs e) { Process.Start("mailto:" + InternalConstants.SupportEmail + "?subject=" + Uri.EscapeDataString(InternalConstants.SupportSubject ?? "")); }
        private void MainMenuCheckUpdates_Click(object sender, EventArgs e) { CheckForUpdates(""); }

        /// <summary>Shows the updates window (it checks the update site when it opens).</summary>
        internal void CheckForUpdates(string Caller)
        {
            if (updateswindow == null || updateswindow.IsDisposed) updateswindow = new Updates();
            updateswindow.Show(this);
            updateswindow.BringToFront();
        }
    }
}
