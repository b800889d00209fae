using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using Microsoft.Win32;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    // Members the shell files (MainForm*, DialogBox, Settings*, ...) call and the first commit lacks, written from their callers.
    public partial class MainForm
    {
        /// <summary>The main window (the first MainForm open).</summary>
        internal static MainForm MainFormInstance => Application.OpenForms.OfType<MainForm>().FirstOrDefault();

        internal MainWindowSettings MainWindowSettings => UserProfile.Instance.MainWindowSettings;

        // What the downloader does with a downloaded file (the device files read these).
        internal static string DataPath => InternalConstants.DataPath + Path.DirectorySeparatorChar;
        internal static bool OpenDocumentsOnDownload => UserProfile.Instance.Automation.DisplayLatest;
        internal static Export_Upload_Action ExportUploadAction;

        /// <summary>The user's settings, where the about box reads its customised text.</summary>
        internal static UserProfile m_Customisation => UserProfile.Instance;

        /// <summary>The screen size; a dock window opens at three quarters of it.</summary>
        private static class Config
        {
            internal static int BannerNum => Screen.PrimaryScreen.Bounds.Width;
            internal static int BannerLength => Screen.PrimaryScreen.Bounds.Height;
        }

        /// <summary>Closes the dock window that shows the text.</summary>
        private void CloseDocumentWindow(string Text, string Name)
        {
            DockWindow window = DocumentDock.DockWindows.FirstOrDefault(w => w.Text == Text || w.Name == Name);
            if (window != null) DocumentDock.CloseWindow(window);
        }

        /// <summary>Opens the document in a new program window (a new run of this program).</summary>
        private void OpenInNewWindow(string Name) => Process.Start(Application.ExecutablePath, "\"" + Name + "\"");

        private void ShowFileNotFound(string Name)
        {
            using (DialogBox dialog = new DialogBox(InternalConstants.ResM.GetString("FileNotFound") + Environment.NewLine + Name, InternalConstants.ProductName, MessageBoxButtons.OK, RadMessageIcon.Error))
                dialog.ShowDialog(this);
        }

        /// <summary>The message's lines joined by the separator, each trimmed when asked.</summary>
        private static string FormatDialogMessage(string Message, string Separator, bool Trim) =>
            string.Join(Separator, Message.Split(new[] { Separator }, StringSplitOptions.None).Select(l => Trim ? l.Trim() : l));

        internal void RemoveRecentFile(string File) => generalSettings1.RecentDocuments.Remove(File);

        /// <summary>Takes the window's document off the open-document lists before it closes.</summary>
        private void PrepareWindowClose(HostWindow Window) => RemoveCurrentOpenDoc(Window.Content);

        private void RemoveCurrentOpenDoc(Control Window)
        {
            if (!(Window is DocumentBase document)) return;
            currentdocuments.Remove(document.DocumentName);
            OpenDocuments.Remove(document.DocumentName);
        }

        private void CheckMenuUserProfile(MainForm Form, DockWindow Document) => Form.MainMenuProfiles.Enabled = !ProfileEdit;

        private void CheckMenuUserLogon(MainForm Form, bool HasLogon, bool LoggedOn)
        {
            if (HasLogon) Form.MainMenuLogoff.Enabled = LoggedOn;
        }

        private void AutoDownloadToggle_ToggleStateChanged(MainForm Form, object Sender, StateChangedEventArgs args)
        {
            InterfaceController.Instance.SetVolume(args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On);
            Form.SetAutoDownloadToggleState(Sender, args);
        }

        /// <summary>After a resume the interfaces are looked for again.</summary>
        private void OnPowerChange(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Resume) InterfaceController.Instance.ResetInterfaces();
        }

        private static void UpdateStatusBar(MainForm Form, string Text) => Form.CurrentStatusToolStripLabel.Text = Text;

        /// <summary>Puts the user's imported-settings message in place (empty when nothing was imported).</summary>
        private static void ReplaceText(ref string Message) => Message = Message ?? "";
    }

    internal enum Export_Upload_Action { None, UploadToZip, EmailAsZip, UploadAll, EmailAll }

    /// <summary>A document opened by an automatic download, to be matched with its window.</summary>
    internal sealed class DocDetails
    {
        internal string Open = "";
        internal string SerialNumber = "";
        internal DEVICE_TYPE ProductType;
        internal DateTime StartTime;
        internal string DateTimeFormat = "";
        internal void SetDeviceType(DEVICE_TYPE Type) => ProductType = Type;
        internal void SetDateTime(DateTime Time) => StartTime = Time;
        internal void SetDateTimeFormat(string Format) => DateTimeFormat = Format;
        internal void SetFilePath(string Path) => Open = Path;
    }

    /// <summary>A user's own scale for a chart (none is set unless the user makes one).</summary>
    public sealed class CustomScaleParameters
    {
    }

    internal static class DebugHelper
    {
        internal static class AnalyticsService
        {
            internal static void TrackException(string Text) => MainForm.WriteErrorLog(Text);
        }
    }

    /// <summary>What the main window saves when it closes: the open documents (closed, each asking to be saved) and the profile.</summary>
    internal static class SaveDocuments
    {
        internal static void SaveList(MainForm Form)
        {
            foreach (DockWindow window in Form.DocumentDock.DockWindows.ToList()) window.Close();
            SaveDocumentsalt.SaveList(Form);
        }
    }

    internal static class SaveDocumentsalt
    {
        internal static void SaveList(MainForm Form) => UserProfile.Instance.SaveFile();
    }

    /// <summary>The main window's place and size, kept in the profile.</summary>
    internal static class SaveLayout
    {
        internal static void ToXmlFile(MainForm Form)
        {
            if (Form.WindowState != FormWindowState.Normal) return;
            MainWindowSettings layout = Form.MainWindowSettings;
            layout.LeftX = Form.Left;
            layout.TopY = Form.Top;
            layout.Width = Form.Width;
            layout.Height = Form.Height;
        }
    }

    internal static class WifiLogging
    {
        /// <summary>The Wi-Fi profile files (network and mail versions) are Windows' own; here there are none to switch.</summary>
        internal static void EnableDisableWifiProfileXMLS(bool Enable, string NetworkVersion, string SMTPVersion) { }
    }

    internal static class Misc
    {
        internal static string GetEmailSubject(Document Document, Automation Settings, short Kind) => Settings.EmailSubject ?? "";

        /// <summary>Mails the lines, as a file named by the subject, to the recipients.</summary>
        internal static void SendExceptionEmails(string Subject, List<string> Lines, string[] Recipients)
        {
            string name = string.Concat((Subject ?? "").Split(Path.GetInvalidFileNameChars()));
            MainForm.logEmailer(Path.Combine(Path.GetTempPath(), (name.Length > 0 ? name : "Pending") + ".txt"), Lines, Recipients);
        }
    }

    internal static class UtilityMethods
    {
        internal static string ValidFileName(string Name) => string.Join("_", Name.Split(Path.GetInvalidFileNameChars()));
        internal static string RemoveHotKey(string Text) => Text.Replace("&", "");
    }

    internal static class FormDefaultValues
    {
        /// <summary>The data folder the settings name for a logger's files.</summary>
        internal static string GetDraveFenDataPathUsingIndex(ProductInfo Product, string DataPath, short SensorIndex) => DataPath ?? "";
    }

    public partial class Settings
    {
        /// <summary>The stored settings, as the document files read them (Settings.Default.X).</summary>
        internal static Properties.Settings Default => Properties.Settings.Default;

        /// <summary>Shows the options window when asked (the start passes false: nothing to confirm yet).</summary>
        internal static void ConfirmOptions(MainForm Form, bool Show)
        {
            if (Show) using (Settings options = new Settings()) options.ShowDialog(Form);
        }
    }

    /// <summary>Where the profile's scale comes from: one scale for all, per port, or per logger.</summary>
    public enum SCALE_TYPE { SENSOR_SCALE_GLOBAL, SENSOR_SCALE_PORT, SENSOR_SCALE_RECORDER }

    internal static class EmailChecker
    {
        internal static bool IsValid(string Address)
        {
            try { return new System.Net.Mail.MailAddress(Address.Trim()).Address == Address.Trim(); }
            catch (FormatException) { return false; }
        }
    }

    /// <summary>The profile's numeric defaults (resource texts that hold integers; the values their names state).</summary>
    internal static class GeneralResource
    {
        internal const string OPTIONS_ARE_ON = "1", OPTIONS_ARE_OFF = "0", ARRAY_FIRST_ELEMENT = "0";
        internal const string PROFILE_DEFAULT_INDEX = "1", MENU_PROFILE_NAME = "0", VOLTAGE_LOW = "0";
        internal const string EXPORT_DEFAULT_TIME_SETTING = "0", EXPORT_DEFAULT_GEO = "0", EXPORT_DEFAULT_ACCURACY = "0", EXPORT_DEFAULT_ALTIMETER = "0";
        internal const string EXPORT_DEFAULT_DATETIME_TYPE = "0", EXPORT_DEFAULT_CALENDAR = "0", EXPORT_DEFAULT_TIMEZONE = "0";
        internal const string EXPORT_CSV_DEFAULT_DISPLAY_TIMEZONE = "0", EXPORT_CSV_DEFAULT_ZERO_TIME = "0", EXPORT_CSV_DEFAULT_GRAPH_PRE200_NOTES = "0";
        internal const string SENSOR_SCALE_DEFAULT = "1", EXPORT_CSV_DEFAULT_GRAPH_IMAGE_JPG = "0", EXPORT_CSV_DEFAULT_GRAPH_IMAGE = "1";
        // The old profile's marker codes, in MarkerStyle's order.
        internal const string CONVERT_MARKER_STYLE_SQUARE = "1", CONVERT_MARKER_STYLE_CIRCLE = "2", CONVERT_MARKER_STYLE_DIAMOND = "3", CONVERT_MARKER_STYLE_TRIANGLE = "4";
        internal const string CONVERT_MARKER_STYLE_STAR_4 = "6", CONVERT_MARKER_STYLE_STAR_5 = "7", CONVERT_MARKER_STYLE_STAR_6 = "8", CONVERT_MARKER_STYLE_STAR_10 = "9";
    }

    /// <summary>The profile's and about box's resources: a text is its own name, an image the blank placeholder.</summary>
    internal static class Resource
    {
        private static Image Blank => new Bitmap(1, 1);
        internal static string UPPathDefault => "UPPathDefault";
        internal static string UPTemplatePathDefault => "UPTemplatePathDefault";
        internal static string UPRevisionDefault => "UPRevisionDefault";
        internal static string UPFonTopName => "UPFonTopName";
        internal static Font TrendFont => SystemFonts.DefaultFont;
        internal static string DATE_TIME_FORMAT => "DATE_TIME_FORMAT";
        internal static string SensorPromptFile => "SensorPromptFile";
        internal static string USER_PROFILE_FILENAME => "USER_PROFILE_FILENAME";
        internal static string ERROR_MESSAGE_USER_PROFILE_OPEN => "ERROR_MESSAGE_USER_PROFILE_OPEN";
        internal static string ERROR_MESSAGE_USER_PROFILE_ERROR_NEXT_TEXT => "ERROR_MESSAGE_USER_PROFILE_ERROR_NEXT_TEXT";
        internal static string ERROR_MESSAGE_USER_PROFILE_ERROR_TEXT_3 => "ERROR_MESSAGE_USER_PROFILE_ERROR_TEXT_3";
        internal static string ERROR_MESSAGE_USER_PROFILE_FORMAT => "ERROR_MESSAGE_USER_PROFILE_FORMAT";
        internal static string ERROR_MESSAGE_PROFILE_OPEN_ERROR_LINE_2 => "ERROR_MESSAGE_PROFILE_OPEN_ERROR_LINE_2";
        internal static string ERROR_MESSAGE_USER_PROFILE_ERROR_LINE_4 => "ERROR_MESSAGE_USER_PROFILE_ERROR_LINE_4";
        internal static Image OnsetLogoIconAbout => Blank;
        internal static Image bravotro_logov2 => Blank;
        internal static Image HelpIcon => Blank;
    }

    internal static class MainApp
    {
        internal static string Theme { get => InternalConstants.TelerikTheme; set => InternalConstants.TelerikTheme = value; } // the theme in use, kept at closing (WriteThemeSettings)
        internal static UserProfile Settings => UserProfile.Instance;
    }

    internal static class LTUtility
    {
        internal static void ApplyTheme(Form Form) => Telerik.WinControls.ThemeResolutionService.ApplicationThemeName = MainApp.Theme;
        internal static void RestoreWindowSize(Form Form, Size Size) => Form.Size = Size;
    }

    internal sealed partial class DialogBox
    {
        /// <summary>A dialog with a caption line above the message (shown as its first line).</summary>
        internal DialogBox(string Message, string Title, string Caption, MessageBoxButtons Buttons, RadMessageIcon Icon, DialogResult Default, MessageBoxDefaultButton DefaultButton, bool SelfCenter, HELP_TOPICS HelpTopic)
            : this(string.IsNullOrEmpty(Caption) ? Message : Caption + Environment.NewLine + Message, Title, Buttons, Icon, 0, SelfCenter, 0, false, HelpTopic) { }

        /// <summary>Breaks the text into lines no wider than Width pixels in the font.</summary>
        internal static string WrapText(string Text, string FontName, int Width)
        {
            using (Font font = new Font(FontName, 9f))
            {
                List<string> lines = new List<string>();
                foreach (string paragraph in Text.Split('\n'))
                {
                    string line = "";
                    foreach (string word in paragraph.Split(' '))
                    {
                        string next = line.Length == 0 ? word : line + " " + word;
                        if (line.Length > 0 && TextRenderer.MeasureText(next, font).Width > Width) { lines.Add(line); line = word; }
                        else line = next;
                    }
                    lines.Add(line);
                }
                return string.Join("\n", lines);
            }
        }
    }

    /// <summary>What a dock window's content holds: a Document or a MultiDoc (MainForm's DocumentChanged reads it so).</summary>
    internal static class DockContentNames
    {
        extension(Control Content)
        {
            internal bool MultiDocument => Content is DocumentBase document && document.MultiDocument;
            internal Document Document => Content as Document;
            internal MultiDoc Multidocument => Content as MultiDoc;
        }

        // The special kinds of logger a document's ProductInfo is compared with; no ProductInfo object stands for them here.
        extension(ProductInfo)
        {
            internal static ProductInfo SingleUseRecorder => null;
            internal static ProductInfo SingleUseLogger => null;
            internal static ProductInfo DataPod => null;
        }

        extension(DraveFenHandle Handle)
        {
            internal string LastErrorMessage => Handle.GetErrorDetails() ?? ""; // the SDK's details of the handle's last error (a file handle has no channel for GetLastError)
        }
    }
}

namespace DraveFen.DorveLia
{
    public partial class Document
    {
        /// <summary>Writes the document's readings as an HTML table (Save As HTML).</summary>
        internal bool ExportToHtml(string FileName) => HtmlExport.Write(FileName, DocumentName, new[] { Readings });

        /// <summary>The readings the document holds (MainForm tells an empty document by it).</summary>
        internal int ValidTags => Readings.Rows.Count;

        private const string LOGTAGCHANNELS_CH1 = "ChartArea1";

        // The main window's chart commands, each the document's own.
        internal void ShowRealTime(bool Real) { RealTime = Real; SetLabelsXAxis(); }
        internal void ZoomMarks() => ZoomInspectionMarks();
        internal void ZoomNext() => ZoomNextMark();
        internal void ZoomPrevious() => ZoomPreviousMark();
        private bool zoomedmarks;
        private static UserProfile ThePreferences => UserProfile.Instance;

        // The helpers FormShown calls, each on this document.
        private sealed class SetupDocument { internal void PrepareSummaryInformation(Document Doc) => Doc.DisplayStatistics(); }
        private sealed class Document_DatumTools { internal void PrepareDateTimeAxisLabels(bool RealTime) { } }
        private sealed class Document_ChartTools { internal bool ZoomChart2(Document Doc, bool Download) => Doc.ZoomInspectionMarks(Download); }
        private sealed class Document_DataTools { internal bool ZoomData2(Document Doc) => Doc.ZoomInspectionMarks(); }
        private sealed class Document_ReportTools
        {
            internal bool ZoomReport2(Document Doc, bool Download) => Doc.ZoomInspectionMarks(Download);
            internal bool ZoomChart2(Document Doc, bool Download, bool Day) => Doc.ZoomInspectionMarks(Download);
            internal bool ZoomDayChart2(Document Doc, bool Download, bool Day) => Doc.ZoomInspectionMarks(Download);
            internal void ReprepareDirectLabelOptions(Document Doc, bool Day) => Doc.SetLabelsXAxis();
            internal void ShowBaseLabel(Document Doc, bool Day) => Doc.SetLabelsXAxis();
        }
        private sealed class Document_DownloadTools
        {
            /// <summary>A file name from the logger's serial number, with the date and time when asked and the sensor when not the first.</summary>
            internal string BuildFileName(ProductInfo Product, bool DateStamp, short Sensor) =>
                Product.SerialNumber + (DateStamp ? "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") : "") + (Sensor > 0 ? "_" + Sensor : "");
        }
        private static class AnalyzerElements
        {
            /// <summary>Gives the chart's X axis labels and its title the font, angle and colour.</summary>
            internal sealed class DirectLabel
            {
                internal void ConstructLabel(Document Doc, int Angle, string Font, float Size, Color Colour)
                {
                    foreach (System.Windows.Forms.DataVisualization.Charting.ChartArea area in Doc.LoggerChartView.ChartAreas)
                    {
                        area.AxisX.LabelStyle.Angle = Angle;
                        area.AxisX.LabelStyle.Font = new Font(Font, Size);
                        area.AxisX.LabelStyle.ForeColor = Colour;
                    }
                }
                internal void ConstructTitle(Document Doc, string Font, float Size, Color Colour)
                {
                    foreach (System.Windows.Forms.DataVisualization.Charting.Title title in Doc.LoggerChartView.Titles)
                    {
                        title.Font = new Font(Font, Size);
                        title.ForeColor = Colour;
                    }
                }
            }
        }
    }

    public partial class MultiDoc
    {
        /// <summary>Writes each document's readings as an HTML table (Save As HTML).</summary>
        internal bool ExportToHtml(string FileName) => HtmlExport.Write(FileName, DocumentName, Documents.Select(d => d.Readings));
    }

    internal static class HtmlExport
    {
        internal static bool Write(string FileName, string Title, IEnumerable<System.Data.DataTable> Tables)
        {
            try
            {
                System.Text.StringBuilder html = new System.Text.StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + System.Net.WebUtility.HtmlEncode(Title) + "</title></head><body>");
                foreach (System.Data.DataTable table in Tables)
                {
                    html.Append("<table border=\"1\"><tr>");
                    foreach (System.Data.DataColumn column in table.Columns) html.Append("<th>" + System.Net.WebUtility.HtmlEncode(column.ColumnName) + "</th>");
                    html.Append("</tr>");
                    foreach (System.Data.DataRow row in table.Rows)
                        html.Append("<tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(v)) + "</td>")) + "</tr>");
                    html.Append("</table>");
                }
                File.WriteAllText(FileName, html.Append("</body></html>").ToString());
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public partial class MainForm
    {
        /// <summary>The report about to be saved (set before an automatic save, cleared after).</summary>
        internal static string LogBook_ReportName = "";
        internal static void LogBook_SaveChartReport(Document Doc, string Name) => LogBook_ReportName = Name;
        internal static bool LogBook_ReportViewPreviewControl(Document Doc, string FileName) => Doc.ExportToPdf(FileName);

        /// <summary>The report component's licence call (Aspose): no licence is installed here, so none is found.</summary>
        internal static bool SetAsposeLicense(Document Doc, ref Telerik.ReportViewer.WinForms.ReportViewer Viewer, bool MKT, bool OGTT, bool FreezeWarning, bool PDFA) => false;
    }

    /// <summary>What a document shows first and which statistics its report adds.</summary>
    internal static partial class Globals
    {
        internal const int NULL = 0;
        internal static int FileType;
        internal static bool ShowChart = true;
        internal static SELECTEDTAB SelectedTab = SELECTEDTAB.CHART;
        internal static bool UseMKT, UseOGTT, UseFreezeWarning, UseDemo;
        internal static class ThisAutomation { internal static bool Automation => InternalConstants.Automation; }
        internal static string FormatText(string Text, string Font, int Width) => DialogBox.WrapText(Text, Font, Width);
        internal static DialogBox CreateDialogBox(string Message, string Title, MessageBoxButtons Buttons, RadMessageIcon Icon, int TimeOut, bool SelfCenter, int Lines, bool ShowHelp, HELP_TOPICS Topic) =>
            new DialogBox(Message, Title, Buttons, Icon, TimeOut, SelfCenter, Lines, ShowHelp, Topic);
    }
}

namespace Singletons
{
    internal static class ObjectToStringConvert
    {
        internal static string Convert(object a) => System.Convert.ToString(a);
    }
}
