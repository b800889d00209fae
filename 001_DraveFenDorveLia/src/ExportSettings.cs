/*
 * Builds a modal settings dialog for one export type and moves values between its controls and the
 * shared ProgramSettings.AppSettings.ExportImport object. The constructor that takes a type stores
 * it, and SetupFields copies that type's saved flags into the controls. Only the CSV case shows
 * and fills the separator, extension, date-format, index and serial controls. OK runs SaveFields,
 * which writes the controls back into the same type's flags, then closes; Cancel and Escape close
 * without writing. Text handlers keep the extension to word characters and rewrite the custom date
 * format, and a drop-down built from numbered resources inserts format tokens at the caret.
 */
using System;
using System.Resources;
using System.Threading;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Q = DraveFen.Strings.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DraveFen.SDK.ImportExport;

namespace DraveFen.DorveLia
{
    public partial class ExportSettings : RadForm
    {
        /// <summary>
        /// Sets the thread cultures before InitializeComponent so the designer code applies its
        /// resources in the configured UI culture. This path never calls SetupFields, so etype
        /// stays 0 and no saved values are loaded.
        /// </summary>
        public ExportSettings()
        {
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();
            Text = InternalConstants.ResM.GetString(Q.appicon);
        }
        /// <summary>
        /// Culture is set first, as in the parameterless constructor. The type must be stored
        /// before SetupFields, which switches on it. The format menu is built last so that its
        /// items write into CustomDateTimeFormat.
        /// </summary>
        internal ExportSettings(EXPORTTYPE Type)
        {
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();
            // On screens under 1080 pixels tall the form grows by 40 times MainForm.ScaleValue,
            // for example 50 pixels at a scale of 1.25. ExportSettings_Shown later sets Height
            // outright, replacing this value.
            if (Screen.PrimaryScreen.Bounds.Height < 1080)
            {
                Height = Height + (int)((40) * MainForm.ScaleValue);
            }
            Text = InternalConstants.ResM.GetString(Q.appicon) + "";
            etype = Type;
            SetupFields();
            SetDropDownFieldsDateTime(CustomBuilderDropDown, CustomDateTimeFormat);
        }
        /// <summary>
        /// Export type chosen at construction; it selects which group of settings SetupFields reads
        /// and SaveFields writes.
        /// </summary>
        private EXPORTTYPE etype = 0;

        /// <summary>
        /// Returns a new, not yet shown form for the given type on each call.
        /// </summary>
        internal static ExportSettings GetExportSettingsForm(EXPORTTYPE Type) => new ExportSettings(Type);
        /// <summary>
        /// Matches any single non-word character, meaning anything outside letters, digits and
        /// underscore; CSVExtension_TextChanged strips every match.
        /// </summary>
        private static string extensionregex = @"\W";
        /// <summary>
        /// Reads only the settings of the current etype. The CSV-only checkboxes are hidden up
        /// front and shown again just in the CSV case, so Excel, PDF and HTML never display them.
        /// </summary>
        private void SetupFields()
        {
            ShowIndexColCheck.Visible = false;
            ShowSmartProbeSerialCheck.Visible = false;
            switch (etype)
            {
                // Export population based on export type
                case EXPORTTYPE.CSV:
                    // Appends a resource string for the export type to the title set by the
                    // constructor.
                    Text = Text + InternalConstants.ResM.GetString(Q.MonitoringImage);
                    StandardSeparator.Visible = true;
                    CustomSeparator.Visible = true;
                    SeparatorString.Visible = true;
                    CSVExtensionLabel.Visible = true;
                    CSVExtension.Visible = true;
                    DTExportFormat.Visible = true;
                    ShowIndexColCheck.Visible = true;
                    ShowSmartProbeSerialCheck.Visible = true;
                    // The delimiter text is filled even when the standard separator will be
                    // selected, so an earlier custom string stays in the box.
                    SeparatorString.Text = ProgramSettings.AppSettings.ExportImport.ExportDelimiter;
                    // Restore Separator
                    if (ProgramSettings.AppSettings.ExportImport.ExportCustomDelimiter)
                        CustomSeparator.CheckState = CheckState.Checked;
                    else
                        StandardSeparator.CheckState = CheckState.Checked;
                    // Restore Extension
                    CSVExtension.Text = ProgramSettings.AppSettings.ExportImport.CSVExportFileExtension;
                    // Restore Checks
                    IncludePreStartCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportIncludePreStart;
                    IncludeHeadingsCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportIncludeHeadings;
                    ShowSummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportIncludeSummary;
                    ExcludeOutOfRangeCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportExcludeOutOfRange;
                    DaySummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportDaySummaryLegacy;
                    // Restore Dates
                    if (ProgramSettings.AppSettings.ExportImport.ExportElapsed && ProgramSettings.AppSettings.ExportImport.ExportRealTime) // Preferred
                        ExportBoth.IsChecked = true;
                    else if (ProgramSettings.AppSettings.ExportImport.ExportElapsed)
                        ExportElapsed.IsChecked = true;
                    else
                        ExportRealTime.IsChecked = true;
                    // Restore Format
                    if (ProgramSettings.AppSettings.ExportImport.CustomDateTimeFormat.Length > 0)
                    {
                        // A non-empty saved format selects the custom radio. An empty one, which
                        // SaveFields writes whenever standard is chosen, selects the standard
                        // radio instead.
                        CustomDateTime.IsChecked = true;
                        CustomDateTimeFormat.Text = ProgramSettings.AppSettings.ExportImport.CustomDateTimeFormat;
                    }
                    else
                        StandardDateTime.IsChecked = true;
                    // Restored only for CSV, the one case where this checkbox is visible.
                    ShowIndexColCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportIndexColumn;
                    // The serial column depends on the summary: its checkbox is enabled, and its
                    // saved value loaded, only when summary is on. Otherwise it is disabled and
                    // keeps its current check state.
                    if (ShowSummaryCheck.Checked)
                    {
                        ShowSmartProbeSerialCheck.Enabled = true;
                        ShowSmartProbeSerialCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExportSmartProbeSerialColumn;
                    }
                    else
                    {
                        ShowSmartProbeSerialCheck.Enabled = false;
                    }
                    break;
                // Excel, PDF and HTML restore the same five checks and the date mode from their
                // own flag sets; separator, extension, date format, index and serial are left
                // untouched.
                case EXPORTTYPE.EXCEL:
                    // Excel version of settings
                    Text = Text + InternalConstants.ResM.GetString(Q.TilesImage);
                    // Restore Checks
                    IncludePreStartCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExcelExportIncludePreStart;
                    IncludeHeadingsCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExcelExportIncludeHeadings;
                    ShowSummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExcelExportIncludeSummary;
                    ExcludeOutOfRangeCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExcelExportExcludeOutOfRange;
                    DaySummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.ExcelExportDaySummaryLegacy;
                    // Restore dates
                    if (ProgramSettings.AppSettings.ExportImport.ExcelExportElapsed && ProgramSettings.AppSettings.ExportImport.ExcelExportRealTime) // Preferred
                        ExportBoth.IsChecked = true;
                    else if (ProgramSettings.AppSettings.ExportImport.ExcelExportElapsed)
                        ExportElapsed.IsChecked = true;
                    else
                        ExportRealTime.IsChecked = true;
                    break;
                case EXPORTTYPE.PDF: // PDF version of settings
                    Text = Text + InternalConstants.ResM.GetString(Q.PDFImage);
                    IncludePreStartCheck.Checked = ProgramSettings.AppSettings.ExportImport.PDFExportIncludePreStart;
                    IncludeHeadingsCheck.Checked = ProgramSettings.AppSettings.ExportImport.PDFExportIncludeHeadings;
                    ShowSummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.PDFExportIncludeSummary;
                    ExcludeOutOfRangeCheck.Checked = ProgramSettings.AppSettings.ExportImport.PDFExportExcludeOutOfRange;
                    DaySummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.PDFExportDaySummaryLegacy;
                    // When both flags are set ExportBoth is selected, and when only Elapsed is set
                    // ExportElapsed is selected. Every other combination, including both false,
                    // falls back to ExportRealTime. CSV and Excel use the same mapping.
                    if (ProgramSettings.AppSettings.ExportImport.PDFExportElapsed && ProgramSettings.AppSettings.ExportImport.PDFExportRealTime)
                        ExportBoth.IsChecked = true;
                    else if (ProgramSettings.AppSettings.ExportImport.PDFExportElapsed)
                        ExportElapsed.IsChecked = true;
                    else
                        ExportRealTime.IsChecked = true;
                    break;
                case EXPORTTYPE.HTML: // HTML version of settings
                    Text = Text + InternalConstants.ResM.GetString(Q.HTMLImage);
                    IncludePreStartCheck.Checked = ProgramSettings.AppSettings.ExportImport.HTMLExportIncludePreStart;
                    IncludeHeadingsCheck.Checked = ProgramSettings.AppSettings.ExportImport.HTMLExportIncludeHeadings;
                    ShowSummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.HTMLExportIncludeSummary;
                    ExcludeOutOfRangeCheck.Checked = ProgramSettings.AppSettings.ExportImport.HTMLExportExcludeOutOfRange;
                    DaySummaryCheck.Checked = ProgramSettings.AppSettings.ExportImport.HTMLExportDaySummaryLegacy;
                    if (ProgramSettings.AppSettings.ExportImport.HTMLExportElapsed && ProgramSettings.AppSettings.ExportImport.HTMLExportRealTime)
                        ExportBoth.IsChecked = true;
                    else if (ProgramSettings.AppSettings.ExportImport.HTMLExportElapsed)
                        ExportElapsed.IsChecked = true;
                    else
                        ExportRealTime.IsChecked = true;
                    break;
            }
        }
        /// <summary>
        /// Writes the controls back into the flags of the current etype only, leaving other types'
        /// settings as they were. Culture is reset first because the code below formats a date and
        /// reads localized text.
        /// </summary>
        private void SaveFields()
        {
            Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            switch (etype)
            {
                // Save Fields appropriate to Export Type
                case EXPORTTYPE.CSV:
                    ProgramSettings.AppSettings.ExportImport.ExportIncludePreStart = IncludePreStartCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExportIncludeHeadings = IncludeHeadingsCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExportIncludeSummary = ShowSummaryCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExportExcludeOutOfRange = ExcludeOutOfRangeCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExportDaySummaryLegacy = DaySummaryCheck.Checked;
                    // The three ifs map the selected date radio back to the flag pair: RealTime
                    // gives (true, false), Elapsed gives (false, true) and Both gives (true,
                    // true). Because these are grouped radios, at most one branch runs; if none is
                    // checked, both flags keep their old values.
                    if (ExportRealTime.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.ExportElapsed = false;
                    }
                    if (ExportElapsed.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExportRealTime = false;
                        ProgramSettings.AppSettings.ExportImport.ExportElapsed = true;
                    }
                    if (ExportBoth.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.ExportElapsed = true;
                    }
                    // Saved as typed; CSVExtension_TextChanged has already stripped non-word
                    // characters and refilled an emptied box with csv.
                    ProgramSettings.AppSettings.ExportImport.CSVExportFileExtension = CSVExtension.Text;
                    // The delimiter text is kept even when the standard separator is chosen, so it
                    // can be shown again next time.
                    ProgramSettings.AppSettings.ExportImport.ExportDelimiter = SeparatorString.Text;
                    // Custom mode is stored only if the custom radio is checked and the text is
                    // non-empty. For example, custom with an empty box saves false, and
                    // SetupFields then reopens with the standard separator.
                    if (CustomSeparator.CheckState == CheckState.Checked && SeparatorString.Text.Length > 0)
                        ProgramSettings.AppSettings.ExportImport.ExportCustomDelimiter = true;
                    else
                        ProgramSettings.AppSettings.ExportImport.ExportCustomDelimiter = false;
                    // Only a checked custom radio stores the format. Otherwise the empty string is
                    // stored, which SetupFields reads as standard format.
                    if (CustomDateTime.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.CustomDateTimeFormat = CustomDateTimeFormat.Text;
                        // A format containing UTC is tried on the current time. When that yields
                        // an empty string, the user sees an informational dialog built from the
                        // NoUtcString resource and tied to the exporting help topic. The format
                        // stays saved either way.
                        if (CustomDateTimeFormat.Text.Contains("UTC"))
                        {
                            DateTime dt = DateTime.Now;
                            if (dt.ToString("UTC").Length == 0)
                            {
                                using (DialogBox db = Globals.CreateDialogBox(Globals.FormatText(InternalConstants.ResM.GetString(Q.NoUtcString), InternalConstants.BasicFont, 275), InternalConstants.ProductName + "" + InternalConstants.ProgID, MessageBoxButtons.OK, RadMessageIcon.Info, 75, false, 45, true, HELP_TOPICS.HELP_EXPORTING_POINTS))
                                {
                                    db.ShowDialog(this);
                                    db.ShowTimer(true);
                                    db.ShowDialog();
                                }
                            }
                        }
                    }
                    else
                        ProgramSettings.AppSettings.ExportImport.CustomDateTimeFormat = "";
                    // Both columns are written even when their checkbox is disabled, so the serial
                    // setting takes the box's current state.
                    ProgramSettings.AppSettings.ExportImport.ExportIndexColumn = ShowIndexColCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExportSmartProbeSerialColumn = ShowSmartProbeSerialCheck.Checked;
                    break;
                // Excel, PDF and HTML save the same five checks and date pair into their own
                // flags; they have no separator, extension or format settings.
                case EXPORTTYPE.EXCEL:
                    // Settings for Excel
                    ProgramSettings.AppSettings.ExportImport.ExcelExportIncludePreStart = IncludePreStartCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExcelExportIncludeHeadings = IncludeHeadingsCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExcelExportIncludeSummary = ShowSummaryCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExcelExportExcludeOutOfRange = ExcludeOutOfRangeCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.ExcelExportDaySummaryLegacy = DaySummaryCheck.Checked;
                    if (ExportRealTime.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExcelExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.ExcelExportElapsed = false;
                    }
                    if (ExportElapsed.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExcelExportRealTime = false;
                        ProgramSettings.AppSettings.ExportImport.ExcelExportElapsed = true;
                    }
                    if (ExportBoth.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.ExcelExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.ExcelExportElapsed = true;
                    }
                    break;
                case EXPORTTYPE.PDF:
                    // Settings for PDF
                    ProgramSettings.AppSettings.ExportImport.PDFExportIncludePreStart = IncludePreStartCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.PDFExportIncludeHeadings = IncludeHeadingsCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.PDFExportIncludeSummary = ShowSummaryCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.PDFExportExcludeOutOfRange = ExcludeOutOfRangeCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.PDFExportDaySummaryLegacy = DaySummaryCheck.Checked;
                    if (ExportRealTime.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.PDFExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.PDFExportElapsed = false;
                    }
                    if (ExportElapsed.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.PDFExportRealTime = false;
                        ProgramSettings.AppSettings.ExportImport.PDFExportElapsed = true;
                    }
                    if (ExportBoth.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.PDFExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.PDFExportElapsed = true;
                    }
                    break;
                case EXPORTTYPE.HTML:
                    // Settings for HTML
                    ProgramSettings.AppSettings.ExportImport.HTMLExportIncludePreStart = IncludePreStartCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.HTMLExportIncludeHeadings = IncludeHeadingsCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.HTMLExportIncludeSummary = ShowSummaryCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.HTMLExportExcludeOutOfRange = ExcludeOutOfRangeCheck.Checked;
                    ProgramSettings.AppSettings.ExportImport.HTMLExportDaySummaryLegacy = DaySummaryCheck.Checked;
                    if (ExportRealTime.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.HTMLExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.HTMLExportElapsed = false;
                    }
                    if (ExportElapsed.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.HTMLExportRealTime = false;
                        ProgramSettings.AppSettings.ExportImport.HTMLExportElapsed = true;
                    }
                    if (ExportBoth.IsChecked)
                    {
                        ProgramSettings.AppSettings.ExportImport.HTMLExportRealTime = true;
                        ProgramSettings.AppSettings.ExportImport.HTMLExportElapsed = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// Saving happens before Close so the shared settings object holds the new values by the
        /// time the form is gone; no validation stops the close.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Save
            SaveFields();
            Close();
        }
        /// <summary>
        /// Closes without calling SaveFields, so ProgramSettings keeps its earlier values.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// F1 opens the exporting help topic from anywhere in the form. The key is still passed to
        /// the base class, so normal processing continues.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
                HelpButton_Click(null, EventArgs.Empty);
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void HelpButton_Click(object sender, EventArgs e)
        {
            GlobalSettings.ShowHelp(HELP_TOPICS.HELP_EXPORTING_POINTS);
        }
        private void SeparatorString_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Falls back to csv when the box is emptied, then removes every non-word character; for
        /// example, .tx t becomes txt.
        /// </summary>
        private void CSVExtension_TextChanged(object sender, EventArgs e)
        {
            Regex invalidname = new Regex(extensionregex);
            if (CSVExtension.Text.Length == 0)
                CSVExtension.Text = "csv";
            CSVExtension.Text = invalidname.Replace(CSVExtension.Text, "");
        }
        /// <summary>
        /// Escape closes like Cancel, without saving.
        /// </summary>
        private void ExportSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                Close();
        }
        /// <summary>
        /// Sets the height to the Help button's bottom edge plus Constants.BuildScaleInt scaled by
        /// MainForm.ScaleValue. The form then ends just below its lowest button, whatever its
        /// earlier size.
        /// </summary>
        private void ExportSettings_Shown(object sender, EventArgs e)
        {
            Height = (int)(HelpButton.Top + HelpButton.Height + Constants.BuildScaleInt * MainForm.ScaleValue);
        }
        /// <summary>
        /// Adds one item per resource string Q.Formats + 0, + 1 and so on, until a lookup returns
        /// empty. Each entry must hold a tilde: the part before it becomes the item's caption and
        /// the part after it the item's Name, which DropDownButtonClick inserts. An entry without a
        /// tilde fails at split[1]. Names beginning with c are cleared, so those items insert
        /// nothing.
        /// </summary>
        private void SetDropDownFieldsDateTime(RadDropDownButton DropDownButton, RadTextBox Field)
        {
            int index = 0;
            while (Q.getzstring(Q.ResM, Q.Formats + index) != "")
            {
                RadMenuItem item = new RadMenuItem();
                string text = Q.getzstring(Q.ResM, Q.Formats + index);
                string[] split = text.Split(new char[] { '~' });
                item.Text = split[0];
                item.Name = split[1];
                if (item.Name.StartsWith("c"))
                    item.Name = "";
                item.Click += new EventHandler(DropDownButtonClick);
                // The Tag carries the target box so the shared click handler knows where to
                // insert.
                item.Tag = Field;
                DropDownButton.Items.Add(item);
                index = index + 1;
            }
        }
        /// <summary>
        /// Inserts the clicked item's Name at the caret of the box stored in its Tag. Text from {P}
        /// onward is dropped, so a Name of dd{P}x inserts dd. The caret then moves to the end of
        /// the box, not to the end of the inserted text.
        /// </summary>
        private void DropDownButtonClick(object sender, EventArgs e)
        {
            RadTextBox field = (RadTextBox)((RadMenuItem)sender).Tag;
            string text = ((RadMenuItem)sender).Name;
            if (text.IndexOf("{P}") != -1)
                text = ((RadMenuItem)sender).Name.Substring(0, text.IndexOf("{P}"));
            field.Text = field.Text.Insert(field.SelectionStart, text);
            field.Select(field.Text.Length, 0);
        }
        /// <summary>
        /// Normalizes the format on every edit with fixed replacements applied in order: HH to hh,
        /// mmm to MMM, sss to ss, each of 010 to 050 to a single 0, and SSSSSSS to {H}.{I}.{J}. For
        /// example, HH:mmm becomes hh:MMM. The caret position saved first is put back after the
        /// rewrites, and any non-empty text selects the custom format radio.
        /// </summary>
        private void CustomDateTimeFormat_TextChanged(object sender, EventArgs e)
        {
            int selpoint = CustomDateTimeFormat.SelectionStart;
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("HH", "hh");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("mmm", "MMM");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("sss", "ss");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("010", "0");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("020", "0");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("030", "0");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("040", "0");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("050", "0");
            CustomDateTimeFormat.Text = CustomDateTimeFormat.Text.Replace("SSSSSSS", "{H}.{I}.{J}");
            CustomDateTimeFormat.SelectionStart = selpoint;
            if (CustomDateTimeFormat.Text.Length > 0)
                CustomDateTime.IsChecked = true;
        }
        /// <summary>
        /// Opening the token menu implies a custom format, so the custom radio is selected.
        /// </summary>
        private void CustomBuilderDropDown_Click(object sender, EventArgs e)
        {
            CustomDateTime.IsChecked = true;
        }
        /// <summary>
        /// Allow-list for keys in the custom format box, compared by KeyCode alone so modifiers are
        /// ignored. It accepts the letters D, Y, H, M, S, A and P, top-row and keypad digits,
        /// several punctuation keys, space, and Backspace, Delete and the arrow keys. Anything else
        /// returns false, for example Z, and also V, so keyboard paste with Ctrl+V is rejected.
        /// </summary>
        private bool CheckKeyAllowed(KeyEventArgs e)
        {
            bool allowed = false;
            // Abreviations and Year
            if (e.KeyCode == Keys.D || e.KeyCode == Keys.Y || e.KeyCode == Keys.H || e.KeyCode == Keys.H || e.KeyCode == Keys.M || e.KeyCode == Keys.S)
                allowed = true;
            // Number Keys
            if (e.KeyCode == Keys.D0 || e.KeyCode == Keys.D1 || e.KeyCode == Keys.D2 || e.KeyCode == Keys.D3 || e.KeyCode == Keys.D4 || e.KeyCode == Keys.D5 || e.KeyCode == Keys.D6 || e.KeyCode == Keys.D7 || e.KeyCode == Keys.D8 || e.KeyCode == Keys.D9)
                allowed = true;
            if (e.KeyCode == Keys.NumPad0 || e.KeyCode == Keys.NumPad1 || e.KeyCode == Keys.NumPad2 || e.KeyCode == Keys.NumPad3 || e.KeyCode == Keys.NumPad4 || e.KeyCode == Keys.NumPad5 || e.KeyCode == Keys.NumPad6 || e.KeyCode == Keys.NumPad7 || e.KeyCode == Keys.NumPad8 || e.KeyCode == Keys.NumPad9)
                allowed = true;
            // Separators
            if (e.KeyCode == Keys.OemOpenBrackets || e.KeyCode == Keys.OemCloseBrackets || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Oemtilde || e.KeyCode == Keys.OemBackslash || e.KeyCode == Keys.OemQuotes)
                allowed = true;
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.OemSemicolon || e.KeyCode == Keys.OemQuestion)
                allowed = true;
            // Editing and caret movement
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                allowed = true;
            // AM/PM
            if (e.KeyCode == Keys.A || e.KeyCode == Keys.P)
                allowed = true;
            return allowed;
        }
        /// <summary>
        /// Rejected keys are marked Handled and their key press is suppressed, so no character
        /// reaches the box.
        /// </summary>
        private void CustomDateTimeFormat_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this.CheckKeyAllowed(e))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        /// <summary>
        /// Keeps the serial-column checkbox enabled only while the summary checkbox is checked,
        /// matching the rule SetupFields applies at load.
        /// </summary>
        private void ShowSummaryCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ShowSmartProbeSerialCheck.Enabled = ShowSummaryCheck.Checked;
        }
    }
}
