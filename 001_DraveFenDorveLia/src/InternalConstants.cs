/*
 * Holds the application's shared settings as static fields of a partial class: window and browser
 * sizes, timer intervals and timeouts, file names and extensions, service addresses, colors,
 * fonts, images, cultures and encryption material. Only the three marker arrays and CheckTime get
 * values here. Every other field starts at its language default (0, null, false, Color.Empty or
 * the default struct) until some code assigns it. The fields are plain statics with no locking, so
 * all code in the assembly reads and writes one shared copy. LTOAPIURL alone keeps no value of its
 * own and forwards to the user profile.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Security.Cryptography;

using MimeKit;



namespace DraveFen.DorveLia
{
    internal static partial class InternalConstants
    {
        /// <summary>
        /// These read 0 until assigned, as do all the int fields below that have no initializer.
        /// </summary>
        internal static int WheelZoomRate;
        internal static int WheelPanRate;

        /// <summary>
        /// Each size pair is a separate field, so the initial, minimum and main sizes can be set
        /// independently of one another.
        /// </summary>
        internal static int InitialFormWidth;
        internal static int InitialFormHeight;
        internal static int MinFormWidth;
        internal static int MinFormHeight;
        internal static int MainFormWidth;
        internal static int MainFormHeight;
        internal static int BrowserWidth;
        internal static int BrowserHeight;

        /// <summary>
        /// Each marker is 16 bytes. Readonly fixes only the array reference, so the bytes
        /// themselves can still be overwritten by any code in the assembly.
        /// </summary>
        internal static readonly byte[] PDFLTDMarker1 =
        { 0x9a, 0x32, 0x0f, 0x57, 0xbd, 0xfa, 0x53, 0xae, 
        0x91, 0xda, 0x0b, 0xab, 0x97, 0xd6, 0x57, 0x54 };

        internal static readonly byte[] PDFLTDMarker2 =
        {  0x2b, 0x95, 0x7d, 0x28, 0xd1, 0xdd, 0xcf, 0x4f, 
        0x93, 0x20, 0x85, 0x17, 0xe1, 0xff, 0x54, 0x7d };

        internal static readonly byte[] PDFLTDMarker3 =
        {  0xcb, 0xe0, 0x71, 0xbb, 0xe5, 0x42, 0x74, 0x41, 
        0xb2, 0xee, 0x9d, 0x5b, 0xac, 0x01, 0xb7, 0xba };

        /// <summary>
        /// These are plain ints with no unit fixed here, so check the consuming timer before
        /// changing a value.
        /// </summary>
        internal static int CradleMonitorDelay;
        internal static int DownloadInterval;
        internal static int DetectInterval;
        internal static int HIDDetectInterval;

        internal static int NoDownloadTimeout;
        internal static int DownLoadedTimeout;
        internal static int InterfaceLockTimeout;
        internal static int AboutCloseTimer;
        internal static int ChartRescaleConstant;
        internal static int IntervalAdjust;
        internal static int AnnotationLimit;
        internal static int MarkPixelInterval;
        internal static int MultiMarkInterval;

        internal static int TictMaxMonitorTime;
        internal static int Tic20MaxMonitorTime;


        /// <summary>
        /// Key material is held as plain strings, and any use before assignment sees null.
        /// </summary>
        internal static string ProfileEncryptionKey;
        internal static string PasswordEncryptKey;
        /// <summary>
        /// The line-ending strings are fields rather than const, so they are null until assigned
        /// and can be changed at run time.
        /// </summary>
        internal static string crlf;
        internal static string lf;

        internal static string TelerikTheme;

        internal static string ErrorLogFileName;
        internal static string RecordLogFileName;
        internal static string LogFileName;

        internal static string UserProfileName;
        internal static string DockLayoutFileName;
        internal static string MenuLayoutFileName;

        internal static string HTML4FilePath;
        internal static string HTML4FileSelect;
        internal static string HTML5FilePath;
        internal static string HTML5FileSelect;


        /// <summary>
        /// Each extension string is null until assigned, so a comparison made before setup matches
        /// nothing.
        /// </summary>
        internal static string LTDFileExtension;
        internal static string SLTDFileExtension;
        internal static string LTDXFileExtension;
        internal static string ProfileFileExtension;
        internal static string MULTIFileExtension;
        internal static string MULTIXFileExtension;
        internal static string CSVFileExtension;
        internal static string PDFFileExtension;
        internal static string MacFileExtension;
        internal static string TextFileExtension;

        internal static string HtmlFileExtension;
        internal static string SettingsXMLExtension;
        internal static string ExcelFileExtension;


        internal static string USBDeviceIdString;
        internal static string FWPassword;

        internal static string MultiDocName;
        /// <summary>
        /// File format versions are stored as double. That makes 1.1 and 1.10 equal, so a version
        /// written as 1.10 is not newer than 1.1. The default is 0.0.
        /// </summary>
        internal static double FileVersionLTDX;
        internal static double FileVersionMULTIX;



        internal static double MKTDefault;
        internal static string OldUserProfileName;
        internal static string EmailFileSplit;
        internal static string DiagnosticsFile;

        internal static System.Drawing.Icon AppIcon;

        internal static string ExecutableName;
        internal static string ProgID;

        internal static string ProgIDNoSpaces;

        internal static string PrimaryUpdateURL;

        internal static string Analyzer3SoftwareURL;
        internal static string UserGuideFile;
        internal static string SupportEmail;
        internal static string DiagSMTPSettingsURL;
        internal static string SupportSubject;
        internal static string FAQHelpQuery;
        internal static string PrivacyPolicyURL;


        internal static string ProductName;
        internal static string CompanyName;
        internal static string FirmwareRelNotesURL;

        internal static string OutOfRangeStats;

        internal static string DiagnosticFileExt;

        internal static string HostWindowPrefix;

        internal static string CalibrationRecoverySubject;

        internal static string TestUpdateURL;

        internal static string DraveFenOnlineURL;

        internal static string DraveFenOnlineSignup;
        internal static string LTOServerURL;
        /// <summary>
        /// A ushort covers 0 to 65535, the full TCP port range, so the port can never be negative
        /// or above that range.
        /// </summary>
        internal static ushort LTOServerPort;


        internal static string AutoSettingFilename;
        internal static string InstallerProfile;
        internal static string WifiWizardFileName;
        internal static string Utred30WWSwitch;
        internal static string EmailWWSwitch;
        internal static string PasswordWWSwitch;
        internal static string TeamWWSwitch;
        /// <summary>
        /// This is false until assigned.
        /// </summary>
        internal static bool BetaBuild;
        internal static Screen ParentScreen;

        /// <summary>
        /// There is no backing field here: every read and write goes through UserProfile.Instance.
        /// Setting this changes the profile's server address, and a change to the profile shows up
        /// here. Any access needs that profile instance to be available.
        /// </summary>
        internal static string LTOAPIURL { get => UserProfile.Instance.DraveFenOnlineSettings.ServerAddress; set => UserProfile.Instance.DraveFenOnlineSettings.ServerAddress = value; } // the cloud client reads it there

        /// <summary>
        /// This is evaluated once, during type initialization, from the clock at that moment: month
        /// 11, day 5 of the year current then. A process that runs past a year change keeps the
        /// earlier year.
        /// </summary>
        internal static readonly DateTime CheckTime = new DateTime(DateTime.Now.Year, 11, 5);
        internal static Telerik.Reporting.Drawing.Unit ReportFontSize;

        // Encrypt Key
        internal static RijndaelManaged ProfileEncryptKey;

        internal static string RoamingPath;
        internal static string DataPath;
        internal static string LTOPath;
        internal static string AppName;
        internal static string AppPath;

        internal static string AssemblyProduct;
        internal static string AssemblyVersion;
        internal static string AssemblyCopyright;
        internal static string AssemblyTitle;
        internal static string AssemblyCompany;
        internal static string HelpFilePath;
        internal static string HelpFileSelect;
        /// <summary>
        /// This is one shared Random instance. System.Random instance methods are not synchronized,
        /// so calls from several threads need outside locking.
        /// </summary>
        internal static Random RandomNumber;
        //start of Unix time for date/time conversion
        internal static DateTime UnixBaseTime;

        //start of dravefen time for date/time conversion
        internal static DateTime DraveFenBaseTime;

        /// <summary>
        /// Every Color field reads as Color.Empty until assigned.
        /// </summary>
        internal static Color SelectionColor;
        internal static Color AlternatingGridRow;

        internal static Color ChartLabelColor;
        internal static Color ChartAxisLabelColor;
        internal static Color ChartLegendColor;
        internal static Color ChartBorderColor;
        internal static Color MenuLabelColor;


        /// <summary>
        /// Culture is kept apart from WindowsCulture and WindowsRegionInfo, so the application's
        /// formatting can differ from the system's.
        /// </summary>
        internal static CultureInfo Culture;
        internal static RegionInfo WindowsRegionInfo;
        internal static CultureInfo WindowsCulture;
        //constants for setlog
        internal static int SetLogInterval;
        internal static int MultiCount;

        //times for annotation position
        internal static int AnnotateLeft;
        internal static int AnnotateTop;
        /// <summary>
        /// This array is null until assigned, so a loop over it before setup throws.
        /// </summary>
        internal static string[] InitialDocs;
        
        internal static string ParagraphFont;
        internal static string BasicFont;
        internal static string ReportFont;
        internal static Image GreenTick;
        internal static Image RedCross;
        internal static Image LoadingAnimation;
        /// <summary>
        /// This reads 0 until assigned.
        /// </summary>
        internal static int OSVersion;
        internal static bool ConfigResetWarn;
        internal static bool WifiWizardPresent;
        internal static bool WifiWizardPresentMenu;
        internal static Cursor ChartCursor;
        /// <summary>
        /// UserScaling defaults to 0.0, so any size multiplied by it before assignment becomes 0.
        /// </summary>
        internal static double UserScaling;
        internal static BRANDING Branding;
        internal static bool HideFahrenheit;
        internal static bool NeedsUICorrection;


        internal static string CKGeneral;
        internal static string CKMail;
        internal static string CKFTP2;
        internal static string CKSSHSFTP;

        /// <summary>
        /// This is null until assigned, so resource lookups through it need it set first.
        /// </summary>
        internal static System.Resources.ResourceManager ResM;
        /// <summary>
        /// This array is null until assigned.
        /// </summary>
        internal static FirmwareFile[] FirmwareFiles;

    }
}
