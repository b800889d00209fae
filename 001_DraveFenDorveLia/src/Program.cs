using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// The start of the program: sets what MainForm expects before it is built (paths, resources,
    /// culture, branding, scaling), reads the command line and runs the main window.
    /// Command line: data files to open; "-ap path" sets the profile folder.
    /// </summary>
    internal static partial class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As .NET Framework does (Mono ends the program): a handler's exception shows its dialog, Continue goes on.
            Application.ThreadException += (s, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit(); };

            List<string> files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-ap" && i + 1 < args.Length) SessionData.Instance.UserProfilesPath = args[++i];
                else files.Add(args[i]);
            }
            InternalConstants.InitialDocs = files.ToArray();

            InternalConstants.ResM = Resources.Resources.ResourceManager;
            InternalConstants.Culture = CultureInfo.CurrentCulture;
            InternalConstants.WindowsRegionInfo = RegionInfo.CurrentRegion; // page setup's metric/imperial margins
            InternalConstants.Branding = BRANDING.DRAVEFEN_ANALYSER;
            // the About box's texts: the program assembly's attributes, which the build file declares
            T Attr<T>() where T : Attribute => (T)Attribute.GetCustomAttribute(typeof(Program).Assembly, typeof(T));
            InternalConstants.AssemblyTitle = Attr<System.Reflection.AssemblyTitleAttribute>().Title; InternalConstants.AssemblyProduct = Attr<System.Reflection.AssemblyProductAttribute>().Product;
            InternalConstants.AssemblyCompany = Attr<System.Reflection.AssemblyCompanyAttribute>().Company; InternalConstants.AssemblyCopyright = Attr<System.Reflection.AssemblyCopyrightAttribute>().Copyright;
            InternalConstants.AppName = Application.ProductName;
            InternalConstants.AppPath = Application.StartupPath;
            InternalConstants.RoamingPath = SessionData.Instance.UserProfilesPath != ""
                ? SessionData.Instance.UserProfilesPath
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DraveFen", "DorveLia");
            InternalConstants.DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DraveFen");
            InternalConstants.PrimaryUpdateURL = Properties.Settings.Default.UpdateURL;
            InternalConstants.MainArea = "ChartArea1"; // the document chart's area (Document.Designer)
            InternalConstants.ChartLabelColor = InternalConstants.ChartAxisLabelColor = Color.Black; InternalConstants.ChartBorderColor = Color.Silver; // the menus' MenuLabelColor (MainForm.SetupControls.cs); the chart area's grid (Document.Chart.cs)
            InternalConstants.SmallFont = SystemFonts.DefaultFont;
            InternalConstants.LargeFont = new Font(SystemFonts.DefaultFont.FontFamily, 12f);
            InternalConstants.ReportFont = "Nimbus Sans"; // BasicFont's name, as MainForm's constructor sets it (after this line)
            InternalConstants.ReportFontSize = Telerik.Reporting.Drawing.Unit.Point(10); // the report text items' own size (Reports/, CalibrationCert's tables)
            InternalConstants.RandomNumber = new Random(); // the dialogs' placement (DialogBox, DownloadDialog)
            InternalConstants.AppFolder = Application.StartupPath; // the program's own files (Resources\logoconfig.png, BootMode_Y.png)
            InternalConstants.ProfilesPath = InternalConstants.DefaultExportPath = InternalConstants.DataPath; // the profile file's and the exports' folder
            InternalConstants.CurrentOS64 = Environment.Is64BitOperatingSystem;
            InternalConstants.Windows7Plus = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);
            // the steps grids' marks (22-24 px columns): their art is missing, so three distinct blank placeholders
            InternalConstants.GreenTick = new Bitmap(16, 16); InternalConstants.RedCross = new Bitmap(16, 16); InternalConstants.LoadingAnimation = new Bitmap(16, 16);
            // texts the code shows or writes: the 001 resource of each field's own name
            string Res(string name) => InternalConstants.ResM.GetString(name);
            InternalConstants.ApplicationFont = Res("ApplicationFont"); InternalConstants.Message = Res("Message"); InternalConstants.MessageText = Res("MessageText");
            InternalConstants.MY_PRODUCT_NAME = Res("MY_PRODUCT_NAME"); InternalConstants.ReportTitle = Res("ReportTitle");
            InternalConstants.DateStampPrefix = Res("DateStampPrefix"); InternalConstants.ExceptionPrefix = Res("ExceptionPrefix");
            InternalConstants.SampleCodePostfix = Res("SampleCodePostfix"); InternalConstants.DWORD_COMPLY = Res("DWORD_COMPLY");
            InternalConstants.SPECIAL_CAST_VALUE = Res("SPECIAL_CAST_VALUE"); InternalConstants.GENERIC_CONCATEMAIL_VALUE = Res("GENERIC_CONCATEMAIL_VALUE");
            InternalConstants.GENERIC_CONCATERROR_VALUE = Res("GENERIC_CONCATERROR_VALUE"); InternalConstants.Kmeansageeol = Res("Kmeansageeol");
            InternalConstants.systemInformation = Res("systemInformation"); InternalConstants.InnerExceptionText = Res("InnerExceptionText");
            InternalConstants.SensorDesId = Res("SensorDesId"); InternalConstants.NoteS = Res("NoteS"); InternalConstants.Noted = Res("Noted");
            InternalConstants.WaterLevel = Res("WaterLevel"); InternalConstants.Stage = Res("Stage"); InternalConstants.ResInfSensors = Res("ResInfSensors");
            Directory.CreateDirectory(InternalConstants.RoamingPath);
            Directory.CreateDirectory(InternalConstants.DataPath);
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                MainForm.DpiScale = g.DpiX / 96f;
            }
            MainForm.ScaleValue = MainForm.DpiScale;
            InternalConstants.UserScaling = MainForm.DpiScale;

            Application.Run(new MainForm());
        }

        /// <summary>The user's settings, as the document code reads them.</summary>
        internal static UserProfile Settings => UserProfile.Instance;
        internal static UserProfile PC => UserProfile.Instance;

        internal static bool isClosing() => MainForm.ProgramClosing;

        internal static void DisplayError(string message) => System.Diagnostics.Trace.WriteLine(message);

        /// <summary>
        /// The licence check for the modified analyzer. No licence is installed with this build,
        /// so none is found.
        /// </summary>
        internal static bool ModifiedAnalyzerLicence() => false;
    }

    /// <summary>What this run was started with: the profile folder given by "-ap", or "".</summary>
    internal sealed class SessionData
    {
        internal static readonly SessionData Instance = new SessionData();
        internal string UserProfilesPath = "";
    }
}
