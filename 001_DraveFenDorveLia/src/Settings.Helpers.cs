using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.ImportExport;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    // Members and helpers the options window's files call and the first commit lacks, written from their callers.
    public partial class Settings
    {
        private static UserProfile AppSettings => UserProfile.Instance;
        private static UserProfile Settings_DataFields => UserProfile.Instance;
        private ColorPickerActiveMode LastMode;
        private bool ResetRange;
        private string path;
        private WebClient downloader;

        /// <summary>The marker size chosen in the size list.</summary>
        private int Get() => ChartMarkerSizeDropDown.SelectedIndex + 1;

        /// <summary>The marker style whose name the style list shows.</summary>
        private System.Windows.Forms.DataVisualization.Charting.MarkerStyle Get(string value) =>
            Enum.TryParse(value, true, out System.Windows.Forms.DataVisualization.Charting.MarkerStyle style) ? style : (System.Windows.Forms.DataVisualization.Charting.MarkerStyle)Math.Max(0, ChartMarkerStyleDropDown.SelectedIndex);

        /// <summary>Marker size and style apply only while a marker row is being edited.</summary>
        private void EnableTrendOptions()
        {
            ChartMarkerSizeDropDown.Enabled = markediting != MARKTYPE.NONE;
            ChartMarkerStyleDropDown.Enabled = markediting != MARKTYPE.NONE;
        }

        private void ShowMarkerColor() => MarkerStyleImage.BackColor = currentmarkercolor;

        private void SelectMarkerStyle(System.Windows.Forms.DataVisualization.Charting.MarkerStyle Style) => SetMarkerEnumText((int)Style);

        private void SetFirmwareCheckStatus(int Status) => MainForm.WriteErrorLog("Firmware check status " + Status + " " + DateTime.Now);

        private bool EmailSettingsValid()
        {
            Automation mail = AppSettings.Automation;
            return !string.IsNullOrEmpty(mail.SMTPServer) && EmailChecker.IsValid(mail.EmailAddress ?? "") && !string.IsNullOrEmpty(mail.EmailRecipients);
        }

        private bool FtpSettingsValid() => !string.IsNullOrEmpty(AppSettings.Automation.FTPServer);

        private void UpdateUserServerLayout()
        {
            UserServerCompNameText.Enabled = UserServerCompNameRadio.IsChecked;
            UserServerIPAddressText.Enabled = UserServerIPAddressRadio.IsChecked;
            UserServerPortNumberValue.Enabled = !NoUserServerRadio.IsChecked;
        }

        /// <summary>The date format text box follows the chosen date style.</summary>
        private void UpdateDateFormat() => CustomDateFormat.Enabled = DateCustomRadio.IsChecked;

        /// <summary>Grid cells of colour settings show their colour.</summary>
        private void SetOptionsColors(object sender, CellFormattingEventArgs e)
        {
            if (e.CellElement.Value is int argb && e.Column != null && e.Column.Name.Contains("Color")) e.CellElement.BackColor = Color.FromArgb(argb);
        }

        private void SetScrollBarInvisibleConfig(object sender, RadPropertyChangedEventArgs e) => ConfigurationFields.Scrollable = true;
        private void SetScrollBarInvisibleDownload(object sender, RadPropertyChangedEventArgs e) => DownloadFields.Scrollable = true;

        private static void SetColor(Settings Form, bool HasColor) => Form.ReportTableRowColor.Enabled = HasColor;

        /// <summary>Gives every control the text of its name in the chosen language.</summary>
        private static void AssignFieldLanguages(Settings Form)
        {
            System.Resources.ResourceManager res = InternalConstants.ResM;
            foreach (Control control in AllControls(Form))
            {
                string text = res.GetString(control.Name, InternalConstants.Culture);
                if (text != null) control.Text = text;
            }
        }

        private static IEnumerable<Control> AllControls(Control Parent) => Parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        private void DisposeOfImages()
        {
            MarkerStyleImage.Image?.Dispose();
            MarkerStyleImage.Image = null;
        }

        private enum SettingsGridColumns { Value, Description, Setting, Reading }
        private enum ColorsToEdit { ChartSettingsColors = -1, ChartStatsColors = -2 }
        private enum temprangeoptions { Celsius, Fahrenheit }
        private enum DisplayFormatOptions { NativeUnits, NativeUnitsMetric }
        private enum USBMKT_groups { Standard }
        private enum DateFormatStyle { Short, Full }
        private enum TimeFormatOptions { Default, Hours12, Hours24 }
        private enum ClipboardCapturePDFImageSetting { Copy_PDF, Copy_PDF_and_Text, Copy_Image }
        private enum UserServerSettingsOption { None, Local, ComputerName, IPAddress }

        /// <summary>The temperature ranges of the range list, by their place in it.</summary>
        private static class ForceRange
        {
            internal static readonly RangeItem Minus20_40C = new RangeItem(0), Minus4_104F = new RangeItem(1), Minus20_180F = new RangeItem(2);
            internal sealed class RangeItem { internal readonly int Index; internal RangeItem(int Index) { this.Index = Index; } }
        }

        /// <summary>The places of the overwrite and default-format lists.</summary>
        private static class OVERWRITE_SAFE_OR_REPLACE { internal static readonly Item ALWAYSASK = new Item(0), ALWAYSOVERWRITE = new Item(1); }
        private static class EXPORT_MODE { internal static readonly Item CHART = new Item(0), TABLE = new Item(1); }
        private sealed class Item { internal readonly int Value; internal Item(int Value) { this.Value = Value; } }

        /// <summary>Asks for a folder (the folder browser of Windows Forms).</summary>
        private sealed class FolderSelectDialog
        {
            internal string SelectedPath = "", Title = "";
            internal bool ShowDialog(IntPtr Owner)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = SelectedPath, Description = Title })
                {
                    if (dialog.ShowDialog(Control.FromHandle(Owner)) != DialogResult.OK) return false;
                    SelectedPath = dialog.SelectedPath;
                    return true;
                }
            }
        }

        /// <summary>A colour chooser for one chart colour.</summary>
        private sealed class PaletteEditor : Form
        {
            internal readonly ColorEditor ChartColorEditor = new ColorEditor();
            internal readonly object Target;
            internal PaletteEditor(Color Current, object Target)
            {
                this.Target = Target;
                ChartColorEditor.Box.Value = Current;
                ChartColorEditor.Box.Dock = DockStyle.Fill;
                Controls.Add(ChartColorEditor.Box);
                Button ok = new Button { Text = InternalConstants.ResM.GetString("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                Controls.Add(ok);
                AcceptButton = ok;
                Size = new Size(260, 120);
                StartPosition = FormStartPosition.CenterParent;
            }
            internal sealed class ColorEditor
            {
                internal readonly RadColorBox Box = new RadColorBox();
                internal ColorPickerActiveMode ActiveMode { get; set; }
            }
        }

        private static class Methods
        {
            internal static void LogError(string Text) => MainForm.WriteErrorLog(Text);

            /// <summary>The firmware files the update file lists ("&lt;item&gt;name&lt;/item&gt;").</summary>
            internal static FirmwareFile[] GetFirmwareFiles(string Text) =>
                System.Text.RegularExpressions.Regex.Matches(Text, "<item>(.*?)</item>").Cast<System.Text.RegularExpressions.Match>().Select(m => new FirmwareFile(m.Groups[1].Value)).ToArray();
        }

        /// <summary>Makes the marker preview in the marker's colour.</summary>
        private static class CreateMarkerImages
        {
            internal static void Do(Settings Form, Color Colour, ref Image Marker)
            {
                Bitmap image = new Bitmap(Marker);
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        if (image.GetPixel(x, y).A > 0) image.SetPixel(x, y, Color.FromArgb(image.GetPixel(x, y).A, Colour));
                Marker = image;
            }
        }

        private static class Colors
        {
            internal static Color GetColor(int Argb) => Color.FromArgb(Argb);
        }

        private static class StringCommon
        {
            internal static string Replace(string Text, string Old, string New) => Text.Replace(Old, New);
        }

        private static class Localize
        {
            internal static string GetStringRes(string Name) => InternalConstants.ResM.GetString(Name);

            /// <summary>Each control whose name has a "Name_ToolTip" text gets it as its tool tip.</summary>
            internal static void LocalizeToolTips(Settings Form)
            {
                foreach (Control control in AllControls(Form))
                {
                    string tip = InternalConstants.ResM.GetString(control.Name + "_ToolTip");
                    if (tip != null) Form.SettingsTTControl.SetToolTip(control, tip);
                }
            }
        }

        private static class InternalProcedures
        {
            /// <summary>The format when the time format is valid, else the fallback.</summary>
            internal static string GetTimeFormat(string Format, string Fallback)
            {
                try { DateTime.Now.ToString(Format); return Format.Length > 0 ? Format : Fallback; }
                catch (FormatException) { return Fallback; }
            }

            /// <summary>The time in the user's time format ("" when that format is not valid).</summary>
            internal static string GetTimeFormatData(ref DateTime Time, string Fallback)
            {
                try { return Time.ToString(AppSettings.CustomTime ?? ""); }
                catch (FormatException) { return Fallback; }
            }
        }

        private static class MathEx
        {
            /// <summary>Selects the range item's place in the range list.</summary>
            internal static void ZoomDropdownload(RadListDataItem Item, bool Select)
            {
                if (Select) Item.Selected = true;
            }
        }

        private static class CommonMethods
        {
            internal static bool UserAuthenticationBeforeLicensing(DraveFenOnlineSettings Online) => Online != null && Online.Enabled && Online.HasEmailConfig();
            internal static string FormatText(string Text) => DialogBox.WrapText(Text, InternalConstants.BasicFont, 400);

            /// <summary>Each menu item of the builder inserts its text at the text box's caret.</summary>
            internal static void SetDropDownItemsTextBox(Settings Form, RadDropDownButton Builder, RadTextBox Box)
            {
                foreach (RadMenuItem item in Builder.Items.OfType<RadMenuItem>())
                    item.Click += (s, e) => Box.Text = Box.Text.Insert(Box.SelectionStart, ((RadMenuItem)s).Text);
            }

            internal static void LoadComboBox(Settings Form) => Form.LoadLanguage();
            internal static void LoadSettingsComboBoxes(Settings Form) => Form.LoadPalettes();
            internal static void LoadSettingsColors(Settings Form) => Form.LoadChartOptions();
            internal static void LoadSettingsChartImage(Settings Form) => Form.SetMarkerImage();
            internal static void LoadSettingsFields(Settings Form) => Form.LoadSummaryOptions();
        }

        private static class CommonFunctions
        {
            internal static string GetCultureInformationFromLanguageName(string Name) =>
                System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures).FirstOrDefault(c => c.DisplayName == Name || c.NativeName == Name)?.Name ?? InternalConstants.Culture.Name;

            internal static string StripAnyInvalidCharacters(RadTextBox Box, string Fallback) =>
                Box.Text.Length == 0 ? Fallback : string.Concat(Box.Text.Split(System.IO.Path.GetInvalidPathChars()));

            /// <summary>The folder when it can be made, else the data folder (the message says which name was refused).</summary>
            internal static string registryEntryErrorCheck(string Folder, bool ShowMessage, CommonDialogBox.CommonMessageType Type)
            {
                string folder = Folder ?? InternalConstants.DataPath;
                try { System.IO.Directory.CreateDirectory(System.IO.Path.Combine(InternalConstants.DataPath, folder)); return folder; }
                catch (Exception)
                {
                    if (ShowMessage) RadMessageBox.Show(InternalConstants.ResM.GetString(Type.ToString()) + " " + folder, InternalConstants.ProductName);
                    return InternalConstants.DataPath;
                }
            }

            internal static void SetGridMetrics(Settings Form, Color[] Colours, RadGridView Grid)
            {
                for (int i = 0; i < Grid.Rows.Count && i < Colours.Length; i++) Grid.Rows[i].DefaultCellStyle.BackColor = Colours[i];
            }

            internal static bool IsStringPopulated(string Text) => !string.IsNullOrEmpty(Text);
        }

        private static class CommonDialogBox { internal enum CommonMessageType { OutputFolderName, GeneralOutput } }

        private static class GraphManager
        {
            internal static UserProfile UserSettings => UserProfile.Instance;
            internal static void SetExportType(Automation Settings, int Type) => Settings.EmailCSVFile = Type != (int)EXPORTTYPE.NONE;
            internal static void SetExportTypeHtml(Automation Settings, int Type) => Settings.EmailHtmlFile = Type != (int)EXPORTTYPE.NONE;
            internal static void SetExportTypeMac(Automation Settings, int Type) => Settings.EmailMacFile = Type != (int)EXPORTTYPE.NONE;
            internal static void SetExportTypePdf(Automation Settings, int Type) => Settings.EmailPDFFile = Type != (int)EXPORTTYPE.NONE;
            internal static void SetExportTypeTxt(Automation Settings, int Type) => Settings.EmailTextFile = Type != (int)EXPORTTYPE.NONE;
            internal static void SetAutoExportFormat(Automation Settings, int Type) => UserSettings.ExportImport.ExportCsvAutoCheck = Type != (int)EXPORTTYPE.NONE;
            internal static void SetAutoExportFormatHtml(Automation Settings, int Type) => UserSettings.ExportImport.ExportHtmlAutoCheck = Type != (int)EXPORTTYPE.NONE;
            internal static void SetAutoExportFormatMac(Automation Settings, int Type) => UserSettings.ExportImport.ExportMacAutoCheck = Type != (int)EXPORTTYPE.NONE;
            internal static void SetAutoExportFormatPdf(Automation Settings, int Type) => UserSettings.ExportImport.ExportPdfAutoCheck = Type != (int)EXPORTTYPE.NONE;
            internal static void SetAutoExportFormatTxt(Automation Settings, int Type) => UserSettings.ExportImport.ExportTextAutoCheck = Type != (int)EXPORTTYPE.NONE;
        }

        /// <summary>The unit the export options use, from the user's Celsius setting.</summary>
        private static class LTSettings
        {
            internal static UNITOFMEASURE GetTemperatureUnit() => Properties.Settings.Default.UseCelsius ? UNITOFMEASURE.CELSIUS : UNITOFMEASURE.FAHRENHEIT;
        }

        private static class AppState
        {
            internal static bool IsListening() => InterfaceController.IsActive();
        }

        /// <summary>The export options' unit (the main window has no unit, parameter or precision buttons to refresh).</summary>
        private static class LTMenu
        {
            internal static void SetTemperatureUnit(UNITOFMEASURE Unit, bool Listening) => Profiles.LTProfiles.TemperatureUnit = Unit;
            internal static void UpdateUnitButton() { }
            internal static void UpdateParameterButton() { }
            internal static void UpdatePrecisionButton() { }
        }

        private static class DraveFenDevice
        {
            internal static class FTResult { internal const int DEVICE_NOT_FOUND = (int)FTD2XX_NET.FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND; }
            internal static string GetError(int Error) => ((FTD2XX_NET.FTDI.FT_STATUS)Error).ToString();
        }

        private static class ChartTypes
        {
            internal static readonly ChartTypesInstance Instance = new ChartTypesInstance();
            /// <summary>After a language change the open documents redraw their charts in it.</summary>
            internal sealed class ChartTypesInstance
            {
                internal void UpdateObsFile() => UserProfile.Instance.SaveFile();
                internal void StartSetup()
                {
                    foreach (Document document in Application.OpenForms.OfType<Document>()) document.Invalidate(true);
                }
            }
        }
    }

    public static class StatisticsDialog { public enum FONT_STYLE { Regular, Bold, Italic, BoldItalic } }

    public enum UNITOFMEASURE { UNITOFMEASURE_DEFAULT, CELSIUS, FAHRENHEIT }

    /// <summary>The loggers' profiles and the unit the export options use for them.</summary>
    public class LTProfiles : List<LoggerProfile>
    {
        public UNITOFMEASURE TemperatureUnit { get; set; }
    }

    internal static partial class Session
    {
        internal static DraveFenOnlineSettings DraveFenOnlineSettings => UserProfile.Instance.DraveFenOnlineSettings;
    }

    internal static partial class Constants
    {
        internal const string DEFAULT_MKT_ACTIVATION_ENERGY = "83.14472";
        internal const int TimesNewRoman = 0;
        internal const int ColorPalletItemOffset = 1;
    }

    internal sealed partial class Functions
    {
        internal static T ParseEnum<T>(string Text) => (T)Enum.Parse(typeof(T), Text, true);
    }

    public partial class Document
    {
        /// <summary>The last error the options window met while it loaded (time, text and message).</summary>
        internal static string catchexception = "";
    }

    public partial class MainForm
    {
        internal static MainForm Me() => MainFormInstance;
        internal ChartOptions ChartOptions => UserProfile.Instance.ChartOptions;

        /// <summary>The cloud sign-in state, as the log-on toggle shows it.</summary>
        internal CommandBarToggleButton CloudSignIn => MenuStripUserLogon;

        /// <summary>The chart range list changed: the open documents show their charts again.</summary>
        internal void ChartTypeSelect()
        {
            foreach (Document document in Application.OpenForms.OfType<Document>()) document.Invalidate(true);
        }

        internal void ResetCurrentChartDocuments(bool Reset, bool RangeChange, bool TimezoneChange, bool Redraw)
        {
            if (Reset || RangeChange || TimezoneChange || Redraw) ChartTypeSelect();
        }
    }
}

namespace DraveFen.Update
{
    internal sealed class CFirmwareUpdate
    {
        internal bool HasInternetConnection() => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }
}

namespace DraveFenIO30.Constants
{
    /// <summary>The marker styles the options window names (the chart's MarkerStyle values, then its own).</summary>
    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10, Picture, Rectangle, PlusWidth, PlusHeight }
}
