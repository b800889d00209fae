/*
 * Builds the application's main window: the constructor reads the user's culture and nation into
 * shared settings, creates the designer controls, shows a splash screen once per process, applies
 * styling and user setup, then allocates the static lists for open documents, multi-chart data and
 * outgoing files. Static fields carry state shared across the whole application and outlive any
 * one form, while instance fields track child dialogs, timers and per-window flags. The order of
 * steps matters: the culture is set before the controls are built, and the shared lists exist
 * before the auto-download and multi-chart setup runs. Any exception during construction is logged
 * and shown, and the form is still created.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Management;
using System.Threading;

using DraveFen;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Telerik.WinControls.UI.Shell;
using Telerik.WinControls.Data;
using DraveFen.SDK;
using System.Timers;
using System.Runtime.InteropServices.ComTypes;
using System.Globalization;
using Google.Apis.Gmail.v1.Data;
using System.Web;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using MimeKit;
using Google.Apis.Services;
using Google.Apis.Auth.OAuth2.Flows;
using Google.Apis.Auth.OAuth2.Responses;
using Google.Apis.Util.Store;
using Google.Apis.Requests;

namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        #region Declarations
        internal static bool CustomOffset;
        /// <summary>
        /// Guard flags, one per child dialog field below; they start false and the constructor does
        /// not change them.
        /// </summary>
        private bool aboutopening = false;
        private bool wizardopening = false;
        private bool configureopening = false;
        private bool hibernateopening = false;
        private bool quickopening = false;
        private bool settingsopening = false;
        private bool profilesopening = false;
        private bool pagesetupopening = false;
        private bool propertiesopening = false;
        private bool updatesopening = false;
        private bool recoveropening = false;
        private bool calibrationSupportRequest = false;
        /// <summary>
        /// Static, so every MainForm instance shares it; each constructor resets it to empty, so
        /// creating a second form clears whatever the first stored.
        /// </summary>
        private static string fileAttachDiagnostics = "";
        public CustomScaleParameters scaleParams = null;
        internal static bool Processing;
        /// <summary>
        /// Like the other static lists allocated in the constructor, this is null until a MainForm
        /// is constructed, and every new MainForm swaps in a fresh empty list, dropping entries
        /// held for any earlier form.
        /// </summary>
        internal static List<string> DocumentsToClose;
        internal static string CurrentMultiChart;
        internal static List<string> DocumentsToPDF;
        internal static List<DocDetails> DocumentsOpened;
        internal static List<bool> DownloadPositions;
        internal static int LastSettingsTab;
        internal static string LastSavePath;
        internal static string AnnotationCopyText;
        internal static bool LimitsReset;
        internal static bool AdvancedAnnotations;
        internal static bool SuspendChartRefresh;
        internal static bool SplashShown;
        internal static bool DisableThemeChange;
        internal static int Fleft;
        internal static int Ftop;
        internal static int Fwidth;
        internal static int Fheight;
        internal static int DelayCount;
        internal static string WindowsListSeparator;
        internal static float ScaleValue;
        internal static float DpiScale;
        /// <summary>
        /// Minutes between local time and UTC, set once in the constructor: a UTC+05:30 machine
        /// gives 5.5 hours, stored as 330, and a zone west of UTC gives a negative value.
        /// </summary>
        internal static int LocalUTCOffset;
        internal static List<string> MultiDocuments;
        internal static List<DraveFenHandle> MultiHandles;
        /// <summary>
        /// Unlike Files2LTO, this list is created by its initializer rather than the constructor,
        /// so it exists before any form is built and is not reset by later forms.
        /// </summary>
        private static List<string> ltofiles = new List<string>();
        internal static List<string> Files2Email;
        internal static List<string> Files2Upload;
        internal static List<string> Files2LTO;
        internal static string FileEmailStatus;
        internal static string FileFtpStatus;
        internal static bool EmailActive;
        internal static bool FtpActive;
        internal static bool LastFileLTO;
        internal static string InstallerPath;
        internal static DataTable MultiProducts;
        internal static DataSet MultiReadings;
        internal static List<string> OpenDocuments;
        internal static bool ProfileEdit;
        internal static TimeZoneInfo SelectedTimeZone;

        internal static Browser HelpFile;
        private static int uploadloopcount;
        System.Diagnostics.Process wifiwizard;
        private System.Windows.Forms.ToolTip tooltips;
        private AboutBox aboutwindow;
        private ConfigForm configwindow;
        private HibernateForm hibernatewindow;
        private QuickConfigForm quickconfigwindow;
        private WizardForm wizardwindow;
        private Profiles profilewindow;
        private Updates updateswindow;
        private RecoverForm recoverwindow;
        internal ProfileConfiguration pconfigwindow;
        private SplashScreen splash;
        private bool checkactive;

        public MainForm()
        {
            // Everything below runs inside one try, so a failure at any step skips all later
            // steps, including the list allocations, and leaves those fields null.
            try
            {
                 InternalConstants.ParagraphFont = "Arimo";
                 InternalConstants.BasicFont = "Nimbus Sans";
                // Captured from the Windows culture, e.g. "," for en-US and ";" for de-DE, so
                // lists shown or parsed later follow the user's regional settings.
                WindowsListSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                InternalConstants.WindowsCulture = CultureInfo.CurrentCulture;
                ApplicationLanguage.SetCulture(InternalConstants.WindowsCulture);
                // The UI thread's culture is set before InitializeComponent, so control creation
                // and the styling that follows read the chosen culture rather than the thread's
                // default.
                Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
                // Fahrenheit stays visible only when the user's nation geo ID equals 244; any
                // other nation, or a failed lookup that returns no valid ID, hides it.
                InternalConstants.HideFahrenheit = GetUserGeoID(GeoClass.Nation) == 244 ? false : true;
                CultureInfo ctemp = CultureInfo.CurrentUICulture;
                // Only these three exact culture names match; a neutral "ja" or a variant such as
                // "zh-TW" leaves the correction off. ctemp equals WindowsCulture here because the
                // line above just set it.
                if (ctemp.Name == "ja-JP" || ctemp.Name == "ru-RU" || ctemp.Name == "zh-CN") InternalConstants.NeedsUICorrection = true;
                else InternalConstants.NeedsUICorrection = false;


                // Creates every designer control; nothing above may touch controls, and steps
                // below such as hiding ThemeSelecter or setting Icon would throw a
                // NullReferenceException (caught below) if moved above this call.
                InitializeComponent();

                // SplashShown is static, so only the first MainForm in the process shows the
                // splash; later instances skip it.
                if (!SplashShown)
                {
                    splash = new SplashScreen();
                    splash.Show();
                    SplashShown = true;
                }
                FormStyling.StyleForm(this);
                Settings.ConfirmOptions(this, false);
                importMsg = "";
                // importMsg is passed by reference so ReplaceText can assign it a new string; it
                // is initialized first because a ref argument must be definitely assigned.
                ReplaceText(ref importMsg);
                UserConfiguration.SetUpUserSetup(this);
                DraveFenMessages.CreateDraveFenMessages();
                // Sets the theme for every Telerik control in the application, not just this form,
                // and the theme drop-down is hidden so the user cannot change it from the window.
                ThemeResolutionService.ApplicationThemeName = "TelerikMetro";
                ThemeSelecter.Visible = false;
                ThemeManager.ConfigureToolstrip(this);
                InternalConstants.OSVersion = OSMethods.GetWindowsVersion();
                Icon = InternalConstants.AppIcon;
                // The calls above run before these collections exist, so on the first form
                // anything they read from these lists is still null; code that needs the lists
                // must go below this block.
                currentdocuments = new List<string>();
                multidocstoopen = new List<string>();
                OpenDocuments = new List<string>();                   
                DocumentsToClose = new List<string>();
                DocumentsToPDF = new List<string>();
                DocumentsOpened = new List<DocDetails>();
                DownloadPositions = new List<bool>();
                MultiDocuments = new List<string>();
                MultiHandles = new List<DraveFenHandle>();
                MultiReadings = new DataSet();
                // Product table loaded once per constructed form and shared through a static
                // field.
                MultiProducts = LTProductLibrary.GetDataTable();
                newwindow = false;
                closeall = false;
                ProfileEdit = false;
                calibrationSupportRequest = false;
                fileAttachDiagnostics = "";
                Files2Email = new List<string>();
                Files2Upload = new List<string>();
                Files2LTO = new List<string>();

                // Runs after the shared lists are allocated, so auto-download and multi-chart
                // setup find them ready.
                AutoDownloadImplementer.SetUpAutoDownload(this);
                MultiChartWindow.SetUpMultiChart(this);
                // Subtracts the UTC clock from the local clock; the two reads are a few ticks
                // apart, and Convert.ToInt32 rounds the minutes to the nearest whole value, so
                // that drift vanishes.
                TimeSpan dif = DateTime.Now.Subtract(DateTime.UtcNow);
                LocalUTCOffset = Convert.ToInt32(dif.TotalMinutes); 
                
            }
            catch (Exception ex)
            {
                // Builds one trace line from five parts: a leading status text, a timestamp, ": ",
                // the exception message and a trailing status text, e.g. "<status>01/02 10:00:
                // Object reference not set<status>".
                string[] messages = new string[5];
                messages[0] = ProductResources.CurrentStatusTexts[0];
                messages[1] = DateTime.Now.ToString();
                messages[2] = ":  ";
                messages[3] = ex.Message;
                messages[4] = ProductResources.CurrentStatusTexts[8];
                Trace.WriteLine(string.Concat(messages));
                // The exception is not rethrown, so the form opens even if construction stopped
                // part way; only the raw message reaches the user.
                MessageBox.Show(ex.Message);
            }
        }

        internal static string LastSaveAsFolder = "";
        /// <summary>
        /// NONE until a Save As records a real export type, so code reading it can tell that no
        /// Save As has happened yet.
        /// </summary>
        internal static EXPORTTYPE LastSaveAsType = EXPORTTYPE.NONE;
        internal bool closeall;
        private bool suspendtabcheck = false;
        private bool driverpresent = false;
        private bool processinglogonoff = false;
        private AUTHORITY_FLAGS AFlags;
        private string importMsg;
        private List<string> currentdocuments;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
        /// set, so handlers that touch controls must marshal back to the UI thread.
        /// </summary>
        private System.Timers.Timer documentcheck;
        private CheckDelegate documentcheckdelegate;
        private System.Timers.Timer ftpemailtimer;
        private SendDelegate ftpemailsenddelegate;
        private UpdateCheckDelegate updatecheckdelegate;
        private bool multidocopen = false;
        private List<string> multidocstoopen;
        private bool newwindow = false;
        private Settings optionswindow;
        private FileProperties filepropertieswindow;
        private PrintPageSettings printpagewindow;
        //Used for window minimize and maximize operations
        private static int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// System-command codes carried in the wParam of a WM_SYSCOMMAND message; Windows uses the
        /// low four bits of that value itself, so incoming wParam is compared after masking with
        /// 0xFFF0.
        /// </summary>
        private static int SC_MINIMIZE = 0xF020;
        private static int SC_MAXIMIZE = 0xF030;
        private static int SC_RESTORE = 0xF120;

        static int GEO_FRIENDLYNAME = 8;
        #endregion
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadMenuItem FileMenuMain;
        private Telerik.WinControls.UI.RadMenuItem EditMenuMain;
        private Telerik.WinControls.UI.RadMenuItem CommandMenuMain;
        private Telerik.WinControls.UI.RadMenuItem HelpMenuMain;
        private Telerik.WinControls.UI.RadMenuItem ServerMenuMain;
        private Telerik.WinControls.RootRadElement object_98a507bf_9ba1_4963_9c3d_78a4c3aa36b2;
        private Telerik.WinControls.UI.RadMenuItem MainMenuOpen;
        private Telerik.WinControls.UI.RadMenuItem MainMenuSave;
        private Telerik.WinControls.UI.RadMenuItem MainMenuSaveAs;
        private Telerik.WinControls.UI.RadMenuItem MainMenuClose;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem1;
        private Telerik.WinControls.UI.RadMenuItem MainMenuPrint;
        private Telerik.WinControls.UI.RadMenuItem MainMenuPrintAll;
        private Telerik.WinControls.UI.RadMenuItem MainMenuPrintPreview;
        private Telerik.WinControls.UI.RadMenuItem MainMenuPageSetup;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem2;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem3;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem4;
        private Telerik.WinControls.UI.RadMenuItem MainMenuSend;
        private Telerik.WinControls.UI.RadMenuItem MainMenuUpload;
        private Telerik.WinControls.UI.RadMenuItem MainMenuFileProperties;
        private Telerik.WinControls.UI.RadMenuItem MainMenuDigitalSignatures;
        private Telerik.WinControls.UI.RadMenuHeaderItem MainMenuHeader;
        private Telerik.WinControls.UI.RadMenuItem MainMenuExit;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem5;
        private Telerik.WinControls.UI.RadMenuItem MainMenuCopy;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem6;
        private Telerik.WinControls.UI.RadMenuItem MainMenuZoomOut;
        private Telerik.WinControls.UI.RadMenuItem MainMenuRealTime;
        private Telerik.WinControls.UI.RadMenuItem MainMenuElapsedTime;
        private Telerik.WinControls.UI.RadMenuItem MainMenuZoomMarks;
        private Telerik.WinControls.UI.RadMenuItem MainMenuPreviousMarks;
        private Telerik.WinControls.UI.RadMenuItem MainMenuNextMarks;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem7;
        private Telerik.WinControls.UI.RadMenuItem MainMenuOptions;
        private Telerik.WinControls.UI.RadMenuItem MainMenuConfigure;
        private Telerik.WinControls.UI.RadMenuItem MainMenuDownload;
        private Telerik.WinControls.UI.RadMenuItem MainMenuHibernate;
        private Telerik.WinControls.UI.RadMenuItem MainMenuQuickReconfigure;
        private Telerik.WinControls.UI.RadMenuItem MainMenuProfiles;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem8;
        private Telerik.WinControls.UI.RadMenuItem MainMenuWizard;
        private Telerik.WinControls.UI.RadMenuItem MainMenuLogon;
        private Telerik.WinControls.UI.RadMenuItem MainMenuLogoff;
        private Telerik.WinControls.UI.RadMenuItem MainMenuChangePassword;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem9;
        private Telerik.WinControls.UI.RadMenuItem MainMenuServerSettings;
        private Telerik.WinControls.UI.RadMenuItem WindowMenuMain;
        private Telerik.WinControls.UI.RadMenuItem MainMenuNewWindow;
        private Telerik.WinControls.UI.RadMenuItem MainMenuCloseWindow;
        private Telerik.WinControls.UI.RadMenuItem MainMenuCloseAll;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem10;
        private Telerik.WinControls.UI.RadMenuItem MainMenuDockAll;
        private Telerik.WinControls.UI.RadMenuItem MainMenuFloatAll;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem11;
        private Telerik.WinControls.UI.RadMenuItem MainMenuHelpTopics;
        private Telerik.WinControls.UI.RadMenuItem MainMenuUserGuide;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem12;
        private Telerik.WinControls.UI.RadMenuItem MainMenuDraveFenHomePage;
        private Telerik.WinControls.UI.RadMenuItem MainMenuRequestHelp;
        private Telerik.WinControls.UI.RadMenuItem MainMenuCheckUpdates;
        private Telerik.WinControls.UI.RadMenuSeparatorItem radMenuSeparatorItem13;
        private Telerik.WinControls.UI.RadMenuItem MainMenuAbout;
        private System.Windows.Forms.StatusStrip MainFormStatus;
        private System.Windows.Forms.ToolStripStatusLabel CurrentStatusToolStripLabel;
        private Telerik.WinControls.UI.RadToggleButton AutoDownloadToggle;
        private Telerik.WinControls.UI.RadDropDownMenu radMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton ThemeSelecter;
        private System.Windows.Forms.ToolStripMenuItem silverToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsToolStripMenuItem;
        private Telerik.WinControls.UI.Docking.DocumentContainer documentContainer1;
        private System.Windows.Forms.ToolStripMenuItem DefaultToolStripMenuItem;
        private Telerik.WinControls.UI.RadMenuItem MainMenuFileSelect;
        private Telerik.WinControls.UI.RadMenuItem MainMenuCurrentWindows;
        private System.Windows.Forms.ToolStripDropDownButton TimeZoneSelection;
        internal Telerik.WinControls.UI.Docking.RadDock DocumentDock;
        internal System.Windows.Forms.ToolStripStatusLabel SelectedTimeZoneSettingLabel;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripUploadsLabel;
        private System.Windows.Forms.ToolStripStatusLabel ChartCursorPosition;
        private Telerik.WinControls.UI.CommandBarStripElement commandBarStripElement1;
        private System.Windows.Forms.ToolStripMenuItem blueToolStripMenuItem;
        private Telerik.WinControls.UI.CommandBarStripElement commandBarStripElement2;
        private System.Windows.Forms.Label AutoDownloadLabel;
        private Telerik.WinControls.UI.CommandBarRowElement AnalyzerCommandBar;
        private Telerik.WinControls.UI.CommandBarStripElement CommandStripFileIcons;
        private Telerik.WinControls.UI.CommandBarButton MenuStripLogger;
        private Telerik.WinControls.UI.CommandBarButton MenuStripOpen;
        private Telerik.WinControls.UI.CommandBarButton MenuStripSave;
        private Telerik.WinControls.UI.CommandBarButton MenuStripPrint;
        private Telerik.WinControls.UI.CommandBarStripElement CommandStripFileOperationsIcons;
        private Telerik.WinControls.UI.CommandBarButton MenuStripFileProperties;
        private Telerik.WinControls.UI.CommandBarButton MenuStripDigitalSignatures;
        private Telerik.WinControls.UI.CommandBarButton MenuStripSendMail;
        private Telerik.WinControls.UI.CommandBarButton MenuStripUpload;
        private Telerik.WinControls.UI.CommandBarStripElement CommandStripEditIcons;
        private Telerik.WinControls.UI.CommandBarButton MenuStripCopy;
        private Telerik.WinControls.UI.CommandBarStripElement CommandStripChartControls;
        private Telerik.WinControls.UI.CommandBarButton MenuStripZoomOut;
        private Telerik.WinControls.UI.CommandBarButton MenuStripRealTime;
        private Telerik.WinControls.UI.CommandBarButton MenuStripElapsedTime;
        private Telerik.WinControls.UI.CommandBarButton MenuStripZoomMarks;
        private Telerik.WinControls.UI.CommandBarButton MenuStripZoomPrevious;
        private Telerik.WinControls.UI.CommandBarButton MenuStripZoomNext;
        private Telerik.WinControls.UI.CommandBarButton MenuStripAverage;
        private Telerik.WinControls.UI.CommandBarButton MenuStripMultiChart;
        private Telerik.WinControls.UI.CommandBarButton MenuStripSingleChart;
        private Telerik.WinControls.UI.CommandBarStripElement CommandStripUserIcons;
        private Telerik.WinControls.UI.CommandBarButton MenuStripOptions;
        private Telerik.WinControls.UI.CommandBarToggleButton MenuStripUserLogon;
        private Telerik.WinControls.UI.RadCommandBar MenuStripCommands;
        private Telerik.WinControls.UI.RadMenuItem LTOMainMenu;
        private Telerik.WinControls.UI.RadMenuItem MainMenuLTOLogon;
        private Telerik.WinControls.UI.RadMenuItem MainMenuLTOLogoff;
        private Telerik.WinControls.UI.RadMenuItem MainMenuSignup;
        private Telerik.WinControls.UI.RadMenuItem MainMenuTeams;
        private Telerik.WinControls.UI.RadMenuItem MainMenuWifiWizard;
        private Telerik.WinControls.UI.RadMenu MainMenu;

        #endregion

        #region Native methods
        /// <summary>
        /// Returns the user's geo ID for the requested class; with SetLastError set, the failure
        /// reason can be read through Marshal.GetLastWin32Error right after the call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern int GetUserGeoID(GeoClass geoClass);

        /// <summary>
        /// Moves and resizes the window in one call: in screen coordinates for a top-level window,
        /// in parent client coordinates for a child; bRepaint true makes Windows repaint the
        /// affected areas at once.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// Windows can refuse the request when the calling process is not in the foreground,
        /// returning false and flashing the taskbar button instead of activating the window.
        /// </summary>
        [DllImport("user32.DLL", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion
    }

}
