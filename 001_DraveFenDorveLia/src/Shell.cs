using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    // Shell classes that MainForm and the shell files call and that the first commit lacks, written from their callers.

    /// <summary>Which maker's edition this is; InternalConstants.Branding holds it.</summary>
    internal enum BRANDING { GENERIC, DRAVEFEN_ANALYSER, ADL_TAG, OEM, INTEGRATED_LANGUAGE, Fairy, Obnevik, LTAnalyzer, Factory_Test, L2EH, ONSET, BRAVOTRO, FENNOVIA, ALS, EMS, CAMLOG, BIOSENTINEL, TELTALE, OBBERA }

    /// <summary>Help topics the program's windows open.</summary>
    internal enum HELP_TOPICS
    {
        HELP_TOPIC_NONE, BLANK, ABOUT, ABOUT_ONSET, ANALYZE_TAB, ANNOT_WINDOW, APP, AccountSettings, BADFILE, CALIBRATION_CERTIFICATE,
        CHART_SETTINGS_DIALOG, CONFIGURE_HELP, CONFIGURING_HELP_TOPIC, CONTINUOUS_LOGGER_DATA_ERROR, CUSTOM_CHART, DRAVEFEN_ANALYZER_OVERVIEW,
        DorveLiaConfigureMenu, DorveLiaConfigureProfiles, DorveLiaFirmwareUpdate, DorveLiaNoTriggerConfigurationWizardConfigureMenu, EMAIL,
        ERROR_IMAGE_DOWNLOAD, ERR_NETWORKLOSTSAVE, ERR_SAVENGTERMINAL, EXPIRED, EmailSettings, FIRMWARE_CHECK, FIRMWARE_CONFIGURE_HELP,
        FIRMWARE_DEVICE_STATUS_HELP, Feedback, GEN_INTRO, HELP_EXPORTING_POINTS, HELP_TOPIC_ERROR_MESSAGES, HOME, IASF, LTOLogon, OVERVIEW_TAB,
        PAGE_SETUP, Pdf_Help_Error, QV_CHART, REPORT_TAB, SERIAL_NUMBER, SETTINGS_AUTOMATION, SETTINGS_CHARTS, SETTINGS_CHART_STAT, SETTINGS_COM_PORT,
        SETTINGS_DATE_TIME, SETTINGS_EXPORT_REPORT, SETTINGS_FILE_FOLDER, SETTINGS_LOGS, SETTINGS_LTO, SETTINGS_SUMMARY_STAT, SETTINGS_USER,
        STATISTICS, SYSTEM_ERROR_ANALYZER_CHART_INVALID, TS_downloadingAnalyzer, USER_INTERFACE, Updates, WND_VIEW
    }

    /// <summary>The help pages of a document's tabs, as ProcessCmdKey names them.</summary>
    internal static class OnlineHelp
    {
        internal enum Enum { graph_data_analyzer = HELP_TOPICS.CHART_SETTINGS_DIALOG, data_data_analyzer = HELP_TOPICS.ANALYZE_TAB, stats_data_analyzer = HELP_TOPICS.STATISTICS, merge_data_analyzer = HELP_TOPICS.QV_CHART, compress_data_analyzer = HELP_TOPICS.WND_VIEW, summary_data_analyzer = HELP_TOPICS.OVERVIEW_TAB, exceptoinsummary_data_analyzer = HELP_TOPICS.SETTINGS_SUMMARY_STAT, create_report_data_analyzer = HELP_TOPICS.REPORT_TAB, formatpage_data_analyzer = HELP_TOPICS.CUSTOM_CHART, annotatepage_data_analyzer = HELP_TOPICS.ANNOT_WINDOW }
    }

    internal static partial class Global
    {
        internal static class ContentName { internal const HELP_TOPICS MainForm = HELP_TOPICS.DRAVEFEN_ANALYZER_OVERVIEW; }
    }

    internal static class GlobalSettings
    {
        /// <summary>Opens the help file at the topic (HelpFilePath is the program's help file).</summary>
        internal static void ShowHelp(HELP_TOPICS topic) => Help.ShowHelp(null, InternalConstants.HelpFilePath, HelpNavigator.KeywordIndex, topic.ToString());
        internal static void ShowHelp(Control parent, object sender, HELP_TOPICS topic) => Help.ShowHelp(parent, InternalConstants.HelpFilePath, HelpNavigator.KeywordIndex, topic.ToString());
    }

    internal static class MessageFormatter
    {
        /// <summary>Puts the value in place of the token in the text (e.g. the product name into a message).</summary>
        internal static string BuildMessage(string text, string token, string value) => text.Replace(token, value);
    }

    internal static class ProgramSettings { internal static UserProfile AppSettings => UserProfile.Instance; }

    internal static partial class App
    {
        internal static UserProfile Config => UserProfile.Instance;
        internal static UserProfile LO => UserProfile.Instance;
    }

    internal static class ProductResources
    {
        /// <summary>The status texts the status bar and the log show; nine places.</summary>
        internal static readonly string[] CurrentStatusTexts = new string[9];
    }

    internal sealed class SplashScreen : Form
    {
        internal SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(400, 200);
            ShowInTaskbar = false;
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = InternalConstants.ProgID ?? Application.ProductName });
        }
    }

    internal static class FormStyling
    {
        /// <summary>Gives the form the program's basic font.</summary>
        internal static void StyleForm(Form form) => form.Font = new Font(InternalConstants.BasicFont, form.Font.Size);
    }

    internal static class ApplicationLanguage
    {
        internal static void SetCulture(CultureInfo culture)
        {
            InternalConstants.Culture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    internal static class UserConfiguration
    {
        /// <summary>Loads the user's profile (settings) for the main window.</summary>
        internal static void SetUpUserSetup(MainForm form)
        {
            string message = "";
            try
            {
                // Defaults first: LoadFile keeps them where there is no profile file and fills what a file lacks.
                UserProfile.Instance.Reset();
                UserProfile.Instance.Load(ref message);
            }
            catch (Exception ex)
            {
                // A step that fails (a path named through a hidden key finds no name) is shown, as the
                // constructor shows its failures, and the window goes on with the profile as far as it got.
                MessageBox.Show(ex.Message);
            }
            // The profile is read from where SaveFile writes it. On the first start there is none: the
            // defaults are saved and read back, which also gives the window layout that Reset leaves empty.
            string file = System.IO.Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);
            if (!UserProfile.Instance.LoadFile(file))
            {
                UserProfile.Instance.SaveFile();
                UserProfile.Instance.LoadFile(file);
            }
            InternalConstants.TelerikTheme = UserProfile.Instance.CurrentTheme; // the profile's theme, until one is chosen
        }
    }

    internal static class OSMethods
    {
        internal static int GetWindowsVersion() => Environment.OSVersion.Version.Major;
    }

    internal static class LTProductLibrary
    {
        /// <summary>The table of products that the multi-chart fills.</summary>
        internal static DataTable GetDataTable() => new DataTable("Products");
    }

    internal static class AutoDownloadImplementer
    {
        /// <summary>Starts the interface controller (its detection and download timers).</summary>
        internal static void SetUpAutoDownload(MainForm form) => InterfaceController.Instance.Initialise();
    }
}

namespace DraveFen.DorveLia
{
    // The first commit shows only the call of these three from MainForm's constructor, not what they do beyond it.
    internal static class DraveFenMessages { internal static void CreateDraveFenMessages() { } }
    internal static class ThemeManager { internal static void ConfigureToolstrip(MainForm form) { } }
    internal static class MultiChartWindow { internal static void SetUpMultiChart(MainForm form) { } }

    /// <summary>The help browser window MainForm keeps (MainForm.HelpFile).</summary>
    internal sealed class Browser : Form { }
}

namespace DraveFen.DorveLia
{
    // Enumerations the shell files name and the first commit lacks: the members their callers use.
    public enum DATE_FORMAT { Default, DayFirst, MonthFirst, YearFirst }
    public enum IMAGE_FORMAT { JPEG, FORMAT_BITMAP, FORMAT_PNG, FORMAT_WINMETAFILE }
    public enum DISPLAY_TIMEZONE { COMPUTERTIME, LT_LOGGER, LT_PROGRAMMING_PC, LT_EXPORT_PC, GMT, TAGTIME, CUSTOM }
    public enum CHART_RANGE { CHART_RANGE_DEPLOYING, CHART_RANGE_ROOM, DAILY_RANGE }
    public enum UPDATE_DAY_FREQUENCY { Daily = 1, Weekly = 7, Fortnightly = 14, Monthly = 28, Never = 56 }
    internal enum LOGTAGRESOURCE { SETTINGSFORM }
    internal enum SETTINGSFORM { NOCHANGE, ENGLISH, GERMAN, FRENCH, FRENCH_CODE, SPANISH, SPANISH_CODE, ITALIAN, ITALIAN_CODE, AFRIKAAN, AFRIKAAN_CODE, INTEGRATED_LANGUAGE, INTEGRATED_LANGUAGE_CODE, LANGUAGE8, LANGUAGE9, LANGUAGE10, LANGUAGE10_CODE }
    internal enum AppProduct { UNKNOWN, LT1000P }
    internal enum FILE_TYPE
    {
        FILE_TYPE_NOT_FOUND, FILE_TYPE_RAW, FILE_TYPE_DOCUMENT, FILE_TYPE_GRAPH, ANALYZER, CSV, ELITE_EXP, LTF, LTTransparent, LT_FILE_TYPE_IO3,
        LT_FILE_TYPE_PH, LT_FILE_TYPE_TEMP, Serial, Standard, TGZ, TLOG
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>The options dialog's name for the user's settings (the one profile).</summary>
    public static class appData
    {
        internal static UserProfile Default => UserProfile.Instance;
        internal const int DEFAULT_PALETTE_INDEX = 0;
        public enum D_Haxo_DisplayType { Percent, Time, Both }
    }
}

namespace DraveFen.DorveLia
{
    /// <summary>What the profile asks of the machine and of the main window's resources.</summary>
    internal sealed class InternalResourceManager
    {
        internal static readonly InternalResourceManager Instance = new InternalResourceManager();
        internal string[] SerialPorts => System.IO.Ports.SerialPort.GetPortNames();
        internal System.Resources.ResourceManager ResMainForm => InternalConstants.ResM;
    }

    /// <summary>Reads the profile's older files: the lists file (XML of Port and Document entries) and an XML profile.</summary>
    internal static class Serializer
    {
        internal static bool LoadLists(ref System.Collections.Generic.List<string> disabledPorts, ref System.Collections.Generic.List<string> recentDocuments, string file, string hash)
        {
            try
            {
                System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Load(file);
                disabledPorts = new System.Collections.Generic.List<string>(System.Linq.Enumerable.Select(root.Elements("Port"), e => e.Value));
                recentDocuments = new System.Collections.Generic.List<string>(System.Linq.Enumerable.Select(root.Elements("Document"), e => e.Value));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Fills the object's public fields and properties from the XML file.</summary>
        internal static void XmlDeserializeObject(object target, string file)
        {
            object read;
            using (System.IO.FileStream stream = System.IO.File.OpenRead(file))
                read = new System.Xml.Serialization.XmlSerializer(target.GetType()).Deserialize(stream);
            foreach (System.Reflection.FieldInfo f in target.GetType().GetFields()) f.SetValue(target, f.GetValue(read));
            foreach (System.Reflection.PropertyInfo p in target.GetType().GetProperties())
                if (p.CanWrite && p.GetIndexParameters().Length == 0) p.SetValue(target, p.GetValue(read));
        }
    }
}
