/*
 * Validates and adjusts settings held on the Settings form. The email and FTP checks read
 * AppSettings.AutomationSetup as a pipe-delimited list of fields. They collect one " - " line per
 * problem, show all of them in a single DialogBox, and return true when anything was wrong.
 * ClearEmail applies the same email field test silently and unticks the email options instead.
 * BrowseForFolder picks a starting folder from a text box and writes the chosen path back.
 * CheckPath turns separators into forward slashes, and ChangeGridColor stores a colour in the
 * matching chart option before calling SetColor.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.Licensing.Runtime;
using Telerik.ReportViewer.WinForms;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.WinControls.Themes;

namespace DraveFen.DorveLia
{
	public partial class Settings : RadForm
	{
        /// <summary>
        /// The starting folder depends on the text box. Empty text falls back to
        /// AppSettings.AutomationDirectory, text containing a backslash gets "Data" appended (so
        /// "C:\Logs" opens at "C:\Logs\Data"), and text with no backslash is used as it is.
        /// </summary>
        void BrowseForFolder(RadTextBox Folder)
        {
            string dirPath;
            dirPath = Folder.Text;
            if (dirPath.Length == 0)
                dirPath = AppSettings.AutomationDirectory;
            else if (dirPath.LastIndexOf(ResUtil.GetString(AnalyzerResources.Res_358 /* "\\" */)) != -1)
                dirPath = Path.Combine(dirPath, ResUtil.GetString(AnalyzerResources.Res_64 /* "Data" */));
            // Anything shorter than three characters, such as an empty AutomationDirectory or
            // "ab", is replaced by InternalConstants.DataPath. A drive root such as "C:\" is
            // exactly three characters and is kept.
            if (dirPath.Length < 3)
                dirPath = InternalConstants.DataPath;
            FolderSelectDialog ofd = new FolderSelectDialog();
            ofd.SelectedPath = dirPath;
            ofd.Title = ResUtil.GetString(AnalyzerResources.Res_84 /* "Select Folder" */);

            // The text box is only overwritten when the dialog returns true; cancelling leaves it
            // unchanged.
            if (ofd.ShowDialog(this.Handle))
                Folder.Text = ofd.SelectedPath;
        }

        /// <summary>
        /// Returns true when the email setup is incomplete, after the user has dismissed the
        /// warning. Returns false when fields 0, 1, 4 and 22 are all non-empty.
        /// </summary>
        bool CheckEmailSettings()
        {
            var strError = "";
            // The field-count test runs first, so the index lookups never run past the array. With
            // fewer than 23 fields, for example "a|b", each of the four conditions is met and all
            // four messages are listed.
            if (AppSettings.AutomationSetup.Split('|').Length < 23 || AppSettings.AutomationSetup.Split('|')[0].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_86 /* "SMTP server address required." */);

            if (AppSettings.AutomationSetup.Split('|').Length < 23 || AppSettings.AutomationSetup.Split('|')[1].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_87 /* "SMTP server password required." */);
            if (AppSettings.AutomationSetup.Split('|').Length < 23 || AppSettings.AutomationSetup.Split('|')[4].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_88 /* "Sender address required." */);
            if (AppSettings.AutomationSetup.Split('|').Length < 23 || AppSettings.AutomationSetup.Split('|')[22].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_89 /* "Email Address required" */);
            // The message body is the header, a blank line, then the list, e.g. the header, two
            // newlines and " - SMTP server address required.". The dialog result is not used.
            if (strError.Length > 0)
            {
                using (DialogBox dialog = new DialogBox(String.Format("{0}{1}{1}{2}", ResUtil.GetString(AnalyzerResources.Res_536 /* "Email Settings are invalid. The following jobs require attention:" */), Environment.NewLine, strError), ResUtil.GetString(AnalyzerResources.Res_36 /* "Automatic Uploads" */), MessageBoxButtons.OK, RadMessageIcon.Info))
                {
                    DialogResult iRes = dialog.ShowDialog(this);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same true-means-problem contract as CheckEmailSettings, over fields 25 and
        /// 26 and the AutomationAuto flag.
        /// </summary>
        bool CheckFtpSettings()
        {
            var strError = "";
            if (AppSettings.AutomationSetup.Split('|').Length < 26 || AppSettings.AutomationSetup.Split('|')[25].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_90 /* "FTP server address required." */);
          // This warning appears whenever auto mode is off, even if field 26 holds a value. It
          // also appears when auto mode is on but field 26 is missing or empty.
          if (!AppSettings.AutomationAuto || AppSettings.AutomationSetup.Split('|').Length < 27 || AppSettings.AutomationSetup.Split('|')[26].Length == 0)
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_94 /* "Using a folder path is not recommended unless 'auto' mode is selected." */);
            // In auto mode this message needs field 26 to be missing, or field 26 to lack
            // "pathauto" in any letter case while field 25 is also empty. So "PathAuto" in field
            // 26 suppresses it.
            if (AppSettings.AutomationAuto && (AppSettings.AutomationSetup.Split('|').Length < 27 || (!AppSettings.AutomationSetup.Split('|')[26].ToLower().Contains(ResUtil.GetString(AnalyzerResources.Res_95 /* "pathauto" */)) && AppSettings.AutomationSetup.Split('|')[25].Length == 0)))
                strError = strError + (strError.Length > 0 ? Environment.NewLine : "") + " - " + ResUtil.GetString(AnalyzerResources.Res_96 /* "Auto mode is selected but no path address given for network shared drive." */);
            if (strError.Length > 0)
            {
                using (DialogBox dialog = new DialogBox(String.Format("{0}{1}{1}{2}", ResUtil.GetString(AnalyzerResources.Res_537 /* "FTP Settings are invalid. The following jobs require attention:" */), Environment.NewLine, strError), ResUtil.GetString(AnalyzerResources.Res_97 /* "Export Utility" */), MessageBoxButtons.OK, RadMessageIcon.Info))
                {
                    DialogResult iRes = dialog.ShowDialog(this);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts backslashes to forward slashes, then doubles a leading slash: "\data\x" becomes
        /// "/data/x" and then "//data/x", while "C:\a" becomes "C:/a". An empty string makes
        /// Substring throw ArgumentOutOfRangeException.
        /// </summary>
        string CheckPath(string FilePath)
        {
            FilePath = FilePath.Replace(ResUtil.GetString(AnalyzerResources.Res_358 /* "\\" */), ResUtil.GetString(AnalyzerResources.Res_98 /* "/" */));

            if (FilePath.Substring(0, 1) == ResUtil.GetString(AnalyzerResources.Res_98 /* "/" */))
                FilePath = ResUtil.GetString(AnalyzerResources.Res_98 /* "/" */) + FilePath;

            return FilePath;
        }

        /// <summary>
        /// Maps a grid column name to the chart option that stores its ARGB colour; names are
        /// matched case-sensitively.
        /// </summary>
        internal void ChangeGridColor(string ColumnName, int ColorValue)
        {
            // A null or unrecognised name changes no option, but SetColor is still called below.
            if (ColumnName != null)
            {
                switch (ColumnName)
                {
                    case "Temp":
                        AppSettings.ChartOptions.TempColourArgb = ColorValue;
                        break;
                    case "TempN":
                        AppSettings.ChartOptions.TempNColourArgb = ColorValue;
                        break;
                    case "TempV":
                        AppSettings.ChartOptions.TempVColourArgb = ColorValue;
                        break;
                    case "TempC":
                        AppSettings.ChartOptions.TempCenColourArgb = ColorValue;
                        break;
                    case "Volts":
                        AppSettings.ChartOptions.VoltsColourArgb = ColorValue;
                        break;
                    case "Alarm1":
                        AppSettings.ChartOptions.InAlarmColourArgb = ColorValue;
                        break;
                    case "Alarm2":
                        AppSettings.ChartOptions.OutAlarmColourArgb = ColorValue;
                        break;
                    case "Audit":
                        AppSettings.ChartOptions.AuditColourArgb = ColorValue;
                        break;
                    case "Caption":
                        AppSettings.ChartOptions.CaptionColourArgb = ColorValue;
                        break;
                    case "Tooltip":
                        AppSettings.ChartOptions.ToolTipColourArgb = ColorValue;
                        break;
                    case "Grid":
                        AppSettings.ChartOptions.GridColourArgb = ColorValue;
                        break;
                }
            }
            // SetColor receives false when ColorValue is 0 and true for any other value.
            SetColor(this, ColorValue != 0);
        }

        /// <summary>
        /// Unticks both email checkboxes, without showing any message, when a required field that
        /// CheckEmailSettings tests is missing. If the setup is complete, the boxes keep their
        /// state.
        /// </summary>
        internal void ClearEmail()
        {
            // Short-circuit order keeps the index reads behind the 23-field check.
            if (AppSettings.AutomationSetup.Split('|').Length < 23 || (AppSettings.AutomationSetup.Split('|')[0].Length == 0 || (AppSettings.AutomationSetup.Split('|')[1].Length == 0 || AppSettings.AutomationSetup.Split('|')[4].Length == 0 || AppSettings.AutomationSetup.Split('|')[22].Length == 0)))
            {
                AutomationEmailRequestCheck.Checked = false;
                AutomationEmailAutoCheck.Checked = false;
            }
        }
    }
}
