/*
 * Shows the logger profiles held in two lists in a read-only grid and lets the user create, edit,
 * delete, import, export, reload and save them. The constructor makes sure a profile file exists,
 * creating a default one if needed, and loads it; the Shown handler then fills the grid. The
 * browse, import and reload buttons reload a file and refill the grid, while Save writes the
 * static LTProfiles list to the file named in the text box. Grid rows keep no link to their
 * profile objects, so every handler finds a profile again by comparing its Description with a grid
 * cell. A changed flag set by the edit dialogs makes closing the form ask whether to save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DraveFen.SDK.DraveFenIO;
using Singletons;
using Telerik.WinControls.UI;
using DraveFen.CustomControls;


namespace DraveFen.DorveLia
{
    public partial class Profiles : RadForm
    {
        /// <summary>
        /// Static and shared by every instance of this form. The constructor replaces it each time
        /// it runs, and the Reload and Browse handlers clear it before loading. Save, Delete and
        /// the Closing prompt work on this list only.
        /// </summary>
        internal static LTProfiles LTProfiles;
        /// <summary>
        /// Set when the New or Edit dialogs return the accepted result and updated by Save.
        /// Profiles_FormClosing reads it to decide whether to ask about saving.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Owns the tooltip created in InitializeComponent, and Dispose releases it.
        /// </summary>
        private IContainer components;
        private RadButton ProfilesFileBrowse;
        private System.Windows.Forms.Label ProfileFileLabel;
        private RadTextBox ProfileFileName;
        private RadButton ProfilesSave;
        private RadButton ProfilesCancel;
        private RadButton ProfilesHelp;
        private RadButton ImportProfiles;
        private RadButton ExportProfiles;
        private RadButton ReloadFile;
        private RadButton ConfigureLoggers;
        private RadButton NewProfile;
        private RadButton ProfileEdit;
        private RadButton ProfileDelete;
        private System.Windows.Forms.Label ConfigClickLabel;
        private System.Windows.Forms.Label ProfileGridLabel;
        /// <summary>
        /// Bound to the DataTable from GetGridData. Handlers locate a profile by reading the
        /// Description cell of the current row.
        /// </summary>
        private RadGridView ProfilesGrid;
        private System.Windows.Forms.ToolTip ProfilesTTControl;
        /// <summary>
        /// Its checked state is passed to ProfileConfiguration.SetProfile when a profile is
        /// configured.
        /// </summary>
        private RadCheckBox PreserveDescriptionCheck;

       #region Window control methods

        /// <summary>
        /// Constructor for the DorveLia Profiles form.
        /// </summary>

        public Profiles()
        {
            // The cultures are set before InitializeComponent because ApplyResources reads control
            // texts and layout for the current UI culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();

            // The form grows by a scaled amount on older OS versions or when
            // Analyzer.AnalyzerTopAlign is off. The amount is multiplied by MainForm.ScaleValue so
            // it follows display scaling.
            if (Environment.OSVersion.Version.Major < ConstantTable.GetEnumValue(97244) || !Analyzer.AnalyzerTopAlign)
            {
                this.Height = this.Height + (int)(ConstantTable.GetScaledInt(97248) * MainForm.ScaleValue);
            }
            // Delay, always-show and balloon style come from the constant table, and then the four
            // file buttons get localized tooltips.
            ProfilesTTControl.AutoPopDelay = ConstantTable.GetEnumValue(97252);
            ProfilesTTControl.ShowAlways = (ConstantTable.GetEnumValue(97256) != 0);
            ProfilesTTControl.IsBalloon = (ConstantTable.GetEnumValue(97260) != 0);
            ProfilesTTControl.SetToolTip(ImportProfiles, InternalConstants.ResM.GetString(StringResources.GetString(140214)));
            ProfilesTTControl.SetToolTip(ExportProfiles, InternalConstants.ResM.GetString(StringResources.GetString(140245)));
            ProfilesTTControl.SetToolTip(ReloadFile, InternalConstants.ResM.GetString(StringResources.GetString(140276)));
            ProfilesTTControl.SetToolTip(ProfilesFileBrowse, InternalConstants.ResM.GetString(StringResources.GetString(140307)));
            // Replaces the static list, so profiles held by an earlier instance of this form are
            // dropped before the load.
            LTProfiles = new LTProfiles();
            // Must run before the text box is filled, because LoadProfiles reads the file name
            // from ProfileFileName.Text and not from UserProfile.
            CheckProfileFile();
            ProfileFileName.Text = UserProfile.Instance.ProfileFile;
            // Both flags come from the constant table and are converted to bool by comparing them
            // with zero.
            LoadProfiles(ConstantTable.GetEnumValue(97264) != 0, ConstantTable.GetEnumValue(97268) != 0);

            // Puts the product name in place of a placeholder in the label text that
            // ApplyResources set.
            ConfigClickLabel.Text = ConfigClickLabel.Text.Replace(StringResources.GetString(14765),
                                    InternalConstants.ProductName);

            ConfigureLoggers.Text = ConfigureLoggers.Text.Replace(StringResources.GetString(14765),
                                         InternalConstants.ProductName);
        }

        #endregion

        #region Profiles methods

        /// <summary>
        /// Checks that a profile file exists to load from/save to and creates a default one if it doesn't.
        /// </summary>

        internal static void CheckProfileFile()
        {
            // A path longer than the table threshold is kept. If it names only a directory, so
            // that GetFileName returns an empty string (for example a path ending in a separator),
            // a default file name is appended. Otherwise a default path is built under DataPath
            // from a localized name and a suffix.
            if (UserProfile.Instance.ProfileFile.Length > ConstantTable.GetEnumValue(96480))
            {
                if (Path.GetFileName(UserProfile.Instance.ProfileFile).Length == 0)
                {
                    UserProfile.Instance.ProfileFile = UserProfile.Instance.ProfileFile + StringResources.GetString(139265);
                }
            }
            else
            {
                UserProfile.Instance.ProfileFile = InternalConstants.DataPath +
                    InternalConstants.ResM.GetString(StringResources.GetString(139292)) + StringResources.GetString(139313);
            }

            // Creates the file only when it is missing, so an existing file is never overwritten
            // here. The method is static so it can run without an open form.
            if (!File.Exists(UserProfile.Instance.ProfileFile)) { CreateDefaultFile(); }
        }

        /// <summary>
        /// Creates the profile file with the two default profiles.
        /// </summary>

        private static void CreateDefaultFile()
        {
            // Device.CreateProductInfo fills each ProductInfo through ref, one for each of two
            // device types taken from the table.
            ProductInfo AirInfo = new ProductInfo();
            ProductInfo TempInfo = new ProductInfo();
            Device.CreateProductInfo(ref AirInfo, (DEVICE_TYPE)ConstantTable.GetEnumValue(96484));
            Device.CreateProductInfo(ref TempInfo, (DEVICE_TYPE)ConstantTable.GetEnumValue(96488));
            // Profile is left null on both entries. LoadProfiles later rebuilds Profile from the
            // ProductInfo string for exactly such entries.
            LoggerProfile AirProfile = new LoggerProfile();
            LoggerProfile TempProfile = new LoggerProfile(); 
            AirProfile.Profile = null;
            // Description, attributes and model for the first default profile come from the string
            // and constant tables.
            AirProfile.Description = StringResources.GetString(139342);
            AirProfile.Attributes = (ATTRIBUTES)ConstantTable.GetEnumValue(96492);
            AirProfile.Model = (MODEL)ConstantTable.GetEnumValue(96496);
            // The ProductInfo object is serialized to bytes and then turned into a string.
            // LoadProfiles reverses this with Str2Bytes and an XmlSerializer for ProductInfo.
            string bytesStr = Analyzer.ByteArrayIO.Bytes2Str(Analyzer.ByteArrayIO.Serialize(AirInfo));
            AirProfile.ProductInfo = bytesStr;
            // The whole profile, with its ProductInfo string inside, is serialized to text that is
            // spliced into the file below.
            bytesStr = Analyzer.ByteArrayIO.Serialize(AirProfile);

            // The second default profile is built the same way as the first, from its own table
            // entries.
            TempProfile.Profile = null;
            TempProfile.Description = StringResources.GetString(139367);
            TempProfile.Attributes = (ATTRIBUTES)ConstantTable.GetEnumValue(96500);
            TempProfile.Model = (MODEL)ConstantTable.GetEnumValue(96504);
            string TempStr = Analyzer.ByteArrayIO.Bytes2Str(Analyzer.ByteArrayIO.Serialize(TempInfo));
            TempProfile.ProductInfo = TempStr;
            TempStr = Analyzer.ByteArrayIO.Serialize(TempProfile);

            // Builds the file text by joining a fixed opening fragment, the part of each
            // serialized profile from a position found after a marker string, and a fixed closing
            // fragment.
            bytesStr = StringResources.GetString(139392) +
                bytesStr.Substring(bytesStr.IndexOf(StringResources.GetString(15179)) + ConstantTable.GetEnumValue(96508)) +
                TempStr.Substring(bytesStr.IndexOf(StringResources.GetString(15179)) + ConstantTable.GetEnumValue(96512)) +
                StringResources.GetString(139495);
            // The combined path is split into directory and file name, as WriteAllText takes them
            // separately. The last argument is a table flag converted to bool.
            bool IO_Result = Analyzer.FileIO.WriteAllText(Path.GetDirectoryName(UserProfile.Instance.ProfileFile),
                bytesStr, Path.GetFileName(UserProfile.Instance.ProfileFile),
                ConstantTable.GetEnumValue(96516) != 0);
            // Records a timing entry in the debug output.
            Analyzer.WriteTimingToDebug(ConstantTable.GetEnumValue(96520));
        }

        /// <summary>
        /// Fills the profile grid and sets its column widths and headers.
        /// </summary>

        internal void DisplayGrid()
        {
            // Rebinding rebuilds the grid columns from the new DataTable, so the width and header
            // settings below must come after this line.
            ProfilesGrid.DataSource = GetGridData();
            // Header row height comes from the constant table.
            ProfilesGrid.MasterView.TableHeaderRow.Height = ConstantTable.GetEnumValue(96524);

            // Two column widths depend on the branding value, and the rest of the layout is the
            // same for every branding.
            if ((int)InternalConstants.Branding == ConstantTable.GetEnumValue(96528))
            {
                this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96532)].Width = ConstantTable.GetEnumValue(96536);
                this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96540)].Width = ConstantTable.GetEnumValue(96544);
            }
            else
            {
                this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96548)].Width = ConstantTable.GetEnumValue(96552);
                this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96556)].Width = ConstantTable.GetEnumValue(96560);
            }

            this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96564)].Width = ConstantTable.GetEnumValue(96568);
            // Replaces the DataTable column names with localized header texts. Handlers still
            // address cells by index.
            this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96572)].HeaderText =
                InternalConstants.ResM.GetString(StringResources.GetString(139522));
            this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96576)].HeaderText =
                InternalConstants.ResM.GetString(StringResources.GetString(139549));
            this.ProfilesGrid.Columns[ConstantTable.GetEnumValue(96580)].HeaderText =
                InternalConstants.ResM.GetString(StringResources.GetString(139578));
        }

        /// <summary>
        /// Creates a table to display profile data in the profile grid.
        /// </summary>

        private DataTable GetGridData()
        {
            // Three string columns are added in order, and rows are filled by column index from
            // the constant table.
            DataTable dt = new DataTable();
            DataColumn dcDescription = dt.Columns.Add(StringResources.GetString(60568), typeof(string));
            DataColumn dcModel = dt.Columns.Add(StringResources.GetString(60400), typeof(string));
            DataColumn dcAdditional = dt.Columns.Add(StringResources.GetString(139617), typeof(string));

            // UserProfile.Instance.Profiles rows come first, and each gets the same marker text in
            // its last column. ProfileDelete refuses rows whose cell holds this text.
            using (IEnumerator<LoggerProfile> Profile = UserProfile.Instance.Profiles.GetEnumerator())
            {
                while (Profile.MoveNext())
                {
                    LoggerProfile ltProfile = Profile.Current;
                    DataRow row = dt.NewRow();
                    row[ConstantTable.GetEnumValue(96584)] = ltProfile.Description;
                    row[ConstantTable.GetEnumValue(96588)] = ltProfile.Model.ToString();
                    row[ConstantTable.GetEnumValue(96592)] = StringResources.GetString(139636);
                    dt.Rows.Add(row);
                }
            }

            // LTProfiles rows follow the UserProfile rows. Only those whose Attributes equal the
            // table value get the same marker text, and the rest get a different text, so only the
            // rest can be deleted.
            using (IEnumerator<LoggerProfile> Profile = LTProfiles.GetEnumerator())
            {
                while (Profile.MoveNext())
                {
                    LoggerProfile ltProfile = Profile.Current;
                    DataRow row = dt.NewRow();
                    row[ConstantTable.GetEnumValue(96596)] = ltProfile.Description;
                    row[ConstantTable.GetEnumValue(96600)] = ltProfile.Model.ToString();
                    if ((int)ltProfile.Attributes == ConstantTable.GetEnumValue(96604))
                    {
                        row[ConstantTable.GetEnumValue(96608)] = StringResources.GetString(139636);
                    }
                    else
                    {
                        row[ConstantTable.GetEnumValue(96612)] = StringResources.GetString(139641);
                    }

                    dt.Rows.Add(row);
                }
            }

            return dt;
        }

        /// <summary>
        /// Loads profiles from the designated file.
        /// </summary>
        /// <param name="SkipDuplicates">True if duplicates are to be skipped, false otherwise.</param>
        /// <param name="ClearProfiles">True if profiles are to be cleared first, false otherwise.</param>

        private void LoadProfiles(bool SkipDuplicates = true, bool ClearProfiles = true)
        {
            // Any failure in reading the file is reported once, after the loop below, through the
            // same message as a failed entry. The loop then runs over the profiles already held by
            // UserProfile.Instance.
            bool error = Analyzer.ByteArrayIO.ReadBinFile(Analyzer.FileIO.ReadFile(null, ProfileFileName.Text,
                (short)ConstantTable.GetEnumValue(96616)), SkipDuplicates, this, ClearProfiles);
            // The list is walked by index so that an entry can be replaced in place after
            // conversion.
            if (!error)
            {
                int i = ConstantTable.GetEnumValue(96620);
                while (i < UserProfile.Instance.Profiles.Count)
                {
                    // Only entries whose Profile is still null are rebuilt, so profiles already
                    // parsed, such as those from an earlier load, are not deserialized again.
                    if (UserProfile.Instance.Profiles[i].Profile == null)
                    {
                        try
                        {
                            // The stored ProductInfo string is decoded with Str2Bytes and read
                            // back through an XmlSerializer for ProductInfo.
                            XmlSerializer x = new XmlSerializer(typeof(ProductInfo));
                            TextReader idata = new
                            StringReader(Analyzer.ByteArrayIO.Str2Bytes(UserProfile.Instance.Profiles[i].ProductInfo));

                            try
                            {
                                // A failed Deserialize is caught by the outer catch, which sets
                                // error from the table, and the loop moves on to the next entry.
                                ProductInfo info = (ProductInfo)x.Deserialize(idata);
                                UserProfile.Instance.Profiles[i].Profile = info;
                                // Each rebuilt profile has its ConfigurationID reset to a fixed
                                // table value.
                                UserProfile.Instance.Profiles[i].Profile.ConfigurationID = (uint)ConstantTable.GetEnumValue(96624);

                                // Converts any products that are still LL-Type to LT-Series type

                                if ((int)UserProfile.Instance.Profiles[i].Profile.DeviceModel == ConstantTable.GetEnumValue(96628) ||
                                    (int)UserProfile.Instance.Profiles[i].Profile.DeviceModel == ConstantTable.GetEnumValue(96632) ||
                                    (int)UserProfile.Instance.Profiles[i].Profile.DeviceModel == ConstantTable.GetEnumValue(96636) ||
                                    (int)UserProfile.Instance.Profiles[i].Profile.DeviceModel == ConstantTable.GetEnumValue(96640))
                                {
                                    // ConvertToLTSeries takes the profile by ref. The local copy
                                    // is written back to index i so the list holds whatever
                                    // instance the call leaves in the variable.
                                    LoggerProfile ltProfile = UserProfile.Instance.Profiles[i];
                                    Analyzer.ConvertToLTSeries(ref ltProfile);
                                    UserProfile.Instance.Profiles[i] = ltProfile;
                                }

                                idata.Close();
                            }
                            finally { if (idata != null) { idata.Dispose(); } }
                        }
                        catch { error = ConstantTable.GetEnumValue(96644) != 0; }
                    }
                    // The step size comes from the constant table.
                    i += ConstantTable.GetEnumValue(96648);
                }
            }

            // One message is shown however many entries failed, because error is only a flag.
            if (error)
            {
                // Message, caption, buttons, icon and help topic all come from the resource and
                // constant tables, and the dialog is disposed in the finally block.
                DialogBox DialogBox = new
                DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(139648)),
                    StringResources.GetString(509), ConstantTable.GetEnumValue(96652) != 0),
                    InternalConstants.ResM.GetString(StringResources.GetString(139675)),
                    (MessageBoxButtons)ConstantTable.GetEnumValue(96656),
                    (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(96660),
                    ConstantTable.GetEnumValue(96664), ConstantTable.GetEnumValue(96668) != 0,
                    ConstantTable.GetEnumValue(96672), ConstantTable.GetEnumValue(96676) != 0,
                    (HELP_TOPICS)ConstantTable.GetEnumValue(96680));
                try
                {
                    DialogBox.ShowDialog(this);
                }
                finally { if (DialogBox != null) { DialogBox.Dispose(); } }
            }
        }

        /// <summary>
        /// Opens a File Open dialog to locate profile files.
        /// </summary>
        /// <returns>An empty string if errors are encountered or if the Cancel button is clicked. Otherwise,
        /// the name of the file to be opened is returned.</returns>

        private string OpenFile()
        {
            // The LT analyzer directory is the starting folder unless the text box holds a path
            // longer than the threshold, in which case that file's directory is used.
            string sdir = UserProfile.Instance.LTAnalyzerDir;

            if (ProfileFileName.Text.Length > ConstantTable.GetEnumValue(96684))
            {
                sdir = Path.GetDirectoryName(ProfileFileName.Text);
            }

            OpenFileDialog op;
            op = new OpenFileDialog();
            op.InitialDirectory = sdir;
            op.Title = InternalConstants.ResM.GetString(StringResources.GetString(34812));
            // Whether the dialog demands an existing file comes from the table.
            op.CheckFileExists = ConstantTable.GetEnumValue(96688) != 0;
            op.Filter = InternalConstants.FormatFilter(InternalConstants.ResM.GetString(StringResources.GetString(139694)));
            // Shown modally over this form.
            DialogResult result = op.ShowDialog(this);
            List<string> fileNames = new List<string>();

            // Only a result equal to the table value keeps the chosen name. Every other result
            // returns string.Empty, which both callers test for.
            if ((int)result == ConstantTable.GetEnumValue(96692))
            {
                fileNames.Add(op.FileName);
            }
            else
            {
                return string.Empty;
            }

            if (fileNames != null)
            {
                // The list holds at most one name, so this returns op.FileName when the count
                // passes the threshold and string.Empty otherwise.
                if (fileNames.Count > ConstantTable.GetEnumValue(96696))
                {
                    return fileNames[ConstantTable.GetEnumValue(96700)];
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Opens the configure dialog to configure/edit an existing profile.
        /// </summary>

        private void ProfileConfigure()
        {
            // With no current row, nothing happens.
            if (ProfilesGrid.CurrentRow != null)
            {
                ProfileConfiguration profile;
                GridViewRowInfo gRow = ProfilesGrid.CurrentRow;
                ProductInfo prod = null;

                // Both lists are searched for the row's description. The second loop runs last, so
                // a match in UserProfile.Instance.Profiles wins over one in LTProfiles, and within
                // a list the last match wins.
                foreach (LoggerProfile p in LTProfiles)
                {
                    if (p.Description == (string)gRow.Cells[ConstantTable.GetEnumValue(96704)].Value)
                    {
                        prod = p.Profile;
                    }
                }

                foreach (LoggerProfile p in UserProfile.Instance.Profiles)
                {
                    if (p.Description == (string)gRow.Cells[ConstantTable.GetEnumValue(96708)].Value)
                    {
                        prod = p.Profile;
                    }
                }

                // A description with no match, or a match whose Profile is still null, leaves prod
                // null, and nothing is opened.
                if (prod != null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // UTC is used when ProductType equals one table value and DeviceModel differs
                    // from another, and local time is used otherwise.
                    DateTime TimeNow = (int)prod.ProductType == ConstantTable.GetEnumValue(96712) &&
                    (int)prod.DeviceModel != ConstantTable.GetEnumValue(96716) ? DateTime.UtcNow : DateTime.Now;
                    bool ReportLocked = false;

                    // For one device type, RepDelta must lie at least the table's number of days
                    // after TimeNow. For example, with 30 days, a RepDelta 10 days ahead is
                    // earlier than TimeNow plus 30 days, so the lock message appears and
                    // configuration is skipped.
                    if ((int)prod.DeviceType == ConstantTable.GetEnumValue(96720))
                    {
                        if (prod.RepDelta < TimeNow + TimeSpan.FromDays(ConstantTable.GetDouble(96724)))
                        {
                            DialogBox RepLockBox = new
                            DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(17960)),
                                StringResources.GetString(509), ConstantTable.GetEnumValue(96732) != 0),
                                InternalConstants.ResM.GetString(StringResources.GetString(17997)).Replace(
                                    StringResources.GetString(14765), InternalConstants.ProductName),
                                (MessageBoxButtons)ConstantTable.GetEnumValue(96736),
                                (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(96740),
                                ConstantTable.GetEnumValue(96744), ConstantTable.GetEnumValue(96748) != 0,
                                ConstantTable.GetEnumValue(96752), ConstantTable.GetEnumValue(96756) != 0,
                                (HELP_TOPICS)ConstantTable.GetEnumValue(96760));
                            try { RepLockBox.ShowDialog(this);
                            }
                            finally
                            {
                                if (RepLockBox != null)
                                {
                                    RepLockBox.Dispose();
                                }
                            }

                            // Setting ReportLocked makes the check below skip opening the
                            // configuration window.
                            ReportLocked = true;
                        }
                    }

                    if (!ReportLocked)
                    {
                        // The configuration window gets this form as its parent, the chosen
                        // ProductInfo and the Preserve Description check state.
                        profile = new ProfileConfiguration();
                        profile.ParentWindow = this;
                        profile.SetProfile(prod, PreserveDescriptionCheck.Checked);
                        profile.StartPosition = (FormStartPosition)ConstantTable.GetEnumValue(96764);

                        // Places the window relative to this form, offset by fractions of the
                        // widths and heights of both forms that use divisors from the table.
                        profile.Location = new Point(Location.X + (Width /
                                              ConstantTable.GetEnumValue(96768) - profile.Width / ConstantTable.GetEnumValue(96772)),
                                                     Location.Y + (Height /
                                              ConstantTable.GetEnumValue(96776) - profile.Height / ConstantTable.GetEnumValue(96780)));
                        DialogResult result = profile.ShowDialog();
                    }

                    // The cursor is reset only in this branch, which is also the only place it was
                    // set to wait.
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Saves the given profiles to a file.
        /// </summary>
        /// <param name="Filename">Name of the file to save profiles to.</param>
        /// <param name="ProfilesList">List of profiles to save.</param>
        /// <returns>True if save was successful, false otherwise.</returns>

        private bool SaveProfiles(string Filename, List<LoggerProfile> ProfilesList)
        {
            // The value of WriteAllText is returned to the caller unchanged. ProfilesSave_Click
            // and Profiles_FormClosing adopt the file name and close only when it is true.
            bool error = Analyzer.FileIO.WriteAllText(Filename, ProfilesList);

            // The message dialog appears only when WriteAllText returns false.
            if (!error)
            {
                DialogBox DialogBox = new
                DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(18180)),
                    StringResources.GetString(509), ConstantTable.GetEnumValue(96784) != 0),
                    InternalConstants.ResM.GetString(StringResources.GetString(514)),
                    (MessageBoxButtons)ConstantTable.GetEnumValue(96788),
                    (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(96792),
                    ConstantTable.GetEnumValue(96796), ConstantTable.GetEnumValue(96800) != 0,
                    ConstantTable.GetEnumValue(96804), ConstantTable.GetEnumValue(96808) != 0,
                    (HELP_TOPICS)ConstantTable.GetEnumValue(96812));

                try
                {
                    DialogResult result = DialogBox.ShowDialog(this);
                }
                finally { if (DialogBox != null) { DialogBox.Dispose(); } }
            }

            return error;
        }

        #endregion

        #region Profile form controls

        /// <summary>
        /// Fills the grid and makes the form tall enough to show the Help button.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void Profiles_Shown(object sender, EventArgs e)
        {
            // The grid is filled here, once the form is shown, rather than in the constructor.
            DisplayGrid();
            // Math.Max only ever raises the height, so the Help button plus a scaled margin always
            // fits and the form never shrinks here.
            this.Height = Math.Max(this.Height, (int)(ProfilesHelp.Top + ProfilesHelp.Height +
                ConstantTable.GetScaledInt(96816) * MainForm.ScaleValue));
        }

        /// <summary>
        /// Similar to ProfilesGrid.DoubleClick event. Just calls ProfileConfigure().
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ConfigureLoggers_Click(object sender, EventArgs e)
        {
            // Shares ProfileConfigure with the grid double-click.
            ProfileConfigure();
        }

        /// <summary>
        /// Collects the profiles shown in the grid, lets the user pick a file and saves
        /// the profiles to it.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ExportProfiles_Click(object sender, EventArgs e)
        {
            // For each grid row, both lists are scanned for profiles with that row's description.
            // A description found in both lists, or repeated, adds one entry for each match.
            List<LoggerProfile> ProfilesList = new List<LoggerProfile>();
            using (IEnumerator<GridViewRowInfo> row = ProfilesGrid.Rows.GetEnumerator())
            {
                while (row.MoveNext())
                {
                    GridViewRowInfo gRow = row.Current;
                    using (IEnumerator<LoggerProfile> p =
                    LTProfiles.GetEnumerator())
                    {
                        while (p.MoveNext())
                        {
                            LoggerProfile profile = p.Current;
                            if (profile.Description == (string)gRow.Cells[ConstantTable.GetEnumValue(96820)].Value)
                            {
                                ProfilesList.Add(profile);
                            }
                        }
                    }

                    using (IEnumerator<LoggerProfile> p =
                    UserProfile.Instance.Profiles.GetEnumerator())
                    {
                        while (p.MoveNext())
                        {
                            LoggerProfile profile = p.Current;
                            if (profile.Description == (string)gRow.Cells[ConstantTable.GetEnumValue(96824)].Value)
                            {
                                ProfilesList.Add(profile);
                            }
                        }
                    }
                }
            }

            // LoggerProfile is a class, as its members are assigned through list indexers and
            // enumerators, so this changes the Attributes of the very objects held in LTProfiles
            // and UserProfile. The change also alters how GetGridData labels LTProfiles rows next
            // time.
            using (IEnumerator<LoggerProfile> Profile = ProfilesList.GetEnumerator())
            {
                while (Profile.MoveNext())
                {
                    (Profile.Current).Attributes = (ATTRIBUTES)ConstantTable.GetEnumValue(96828);
                }
            }

            // The dialog starts in the current profile file's folder with an empty name. The
            // filter, the default filter index and the path check come from tables.
            SaveFileDialog save = new SaveFileDialog();
            save.InitialDirectory = Path.GetDirectoryName(ProfileFileName.Text);
            save.FileName = string.Empty;
            save.Title = InternalConstants.ResM.GetString(StringResources.GetString(38092));
            save.Filter = InternalConstants.FormatFilter(InternalConstants.ResM.GetString(StringResources.GetString(139729)));
            save.FilterIndex = ConstantTable.GetEnumValue(96832);
            save.CheckPathExists = ConstantTable.GetEnumValue(96836) != 0;

            // Any result other than the table value leaves without writing.
            if ((int)save.ShowDialog(this) != ConstantTable.GetEnumValue(96840)) { return; }

            // The extension to add is cut out of the filter string itself, as the dialog returns
            // only the filter index.
            string FilePath = save.FileName;
            string Extension = save.Filter;
            int charIndex = ConstantTable.GetEnumValue(96844);
            int charCount = ConstantTable.GetEnumValue(96848);

            // Counts occurrences of a table character in the filter string. When the count reaches
            // FilterIndex times the table factor, the text from that position up to the first
            // resource terminator is kept.
            while ((charIndex = Extension.IndexOf((char)ConstantTable.GetEnumValue(96868), charIndex)) !=
                ConstantTable.GetEnumValue(96872))
            {
                if (charCount == save.FilterIndex * ConstantTable.GetEnumValue(96852))
                {
                    Extension = Extension.Substring(charIndex);

                    // A missing terminator makes IndexOf return -1, which throws in Substring, and
                    // the extension becomes empty.
                    try
                    {
                        Extension = Extension.Substring(ConstantTable.GetEnumValue(96856),
                            Extension.IndexOf(StringResources.GetString(4110)));
                    }
                    catch { Extension = ""; }

                    // Stops at the first match. If the count is never reached, Extension keeps the
                    // whole filter text.
                    break;
                }

                charCount += ConstantTable.GetEnumValue(96860);
                charIndex += ConstantTable.GetEnumValue(96864);
            }

            // Swaps one resource string for another in the extracted text before it is compared
            // with the file's extension.
            Extension = Extension.Replace(StringResources.GetString(346), StringResources.GetString(22729));

            // Path.GetExtension includes the leading dot. The extension is appended only when it
            // differs from the one typed and is not the excluded resource value.
            if (Path.GetExtension(FilePath) != Extension)
            {
                if (Extension != StringResources.GetString(135663))
                {
                    FilePath = FilePath + Extension;
                }
            }

            // The result of the save is not checked here, because SaveProfiles shows its own
            // message on failure.
            SaveProfiles(FilePath, ProfilesList);
        }

        /// <summary>
        /// Loads the profiles of another file into the grid while keeping the current
        /// profile file name.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ImportProfiles_Click(object sender, EventArgs e)
        {
            // OpenFile returns string.Empty on cancel, and then nothing is loaded.
            string sDir = OpenFile();
            if (sDir != string.Empty)
            {
                // LoadProfiles reads its file name from the text box, so the box holds the
                // imported path during the load and is then set back. Save therefore still targets
                // the original file.
                string current_profile = ProfileFileName.Text;
                ProfileFileName.Text = sDir;
                LoadProfiles(ConstantTable.GetEnumValue(96876) != 0,
                    ConstantTable.GetEnumValue(96880) != 0);
                // Refills the grid with the imported entries and those already held.
                DisplayGrid();
                ProfileFileName.Text = current_profile;
            }
        }

        /// <summary>
        /// Opens a FileOpen dialog to select a Logger Profiles file from which
        /// to populate the profile grid for editing.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void FileBrowse_Click(object sender, EventArgs e)
        {
            string sDir = OpenFile();
            if (sDir != string.Empty)
            {
                // Unlike Import, the list is cleared first and the chosen file stays as the
                // current profile file.
                LTProfiles.Clear();
                ProfileFileName.Text = sDir;
                LoadProfiles(ConstantTable.GetEnumValue(96884) != 0,
                    ConstantTable.GetEnumValue(96888) != 0);
                DisplayGrid();
            }
        }

        /// <summary>
        /// Opens the edit window for a new profile.
        /// Sets this.changed flag if the new profile was accepted.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void NewProfile_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // An empty description makes EditProfile start a new profile. This form is passed as
            // ProfileConfigWindow.
            EditProfile Configure = new EditProfile();
            try
            {
                Configure.GetProdDescription = string.Empty;
                Configure.ProfileConfigWindow = this;
                Configure.StartPosition = (FormStartPosition)ConstantTable.GetEnumValue(96892);

                Configure.Location = new Point(Location.X + (Width /
                            ConstantTable.GetEnumValue(96896) - Configure.Width / ConstantTable.GetEnumValue(96900)),
                                               Location.Y + (Height /
                            ConstantTable.GetEnumValue(96904) - Configure.Height / ConstantTable.GetEnumValue(96908)));

                // Only the accepted result marks the form as changed, and the flag value comes
                // from the table.
                if ((int)Configure.ShowDialog() == ConstantTable.GetEnumValue(96912))
                {
                    changed = ConstantTable.GetEnumValue(96916) != 0;
                }
            }
            finally { if (Configure != null) { Configure.Dispose(); } }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Deletes the selected user profile from the profiles list after asking
        /// the user, then refreshes the grid.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfileDelete_Click(object sender, EventArgs e)
        {
            if (ProfilesGrid.CurrentRow != null)
            {
                GridViewRowInfo gRow = ProfilesGrid.CurrentRow;

                // Rows carrying the marker text from GetGridData cannot be deleted, and the click
                // is ignored without a message.
                if ((string)gRow.Cells[ConstantTable.GetEnumValue(96920)].Value == StringResources.GetString(139636))
                {
                    return;
                }

                // The confirmation message has the row's description in place of a placeholder.
                DecisionBox q = new
                DecisionBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(139768)).Replace(
                   StringResources.GetString(17410), (string)gRow.Cells[ConstantTable.GetEnumValue(96924)].Value),
                   StringResources.GetString(509), ConstantTable.GetEnumValue(96928) != 0),
                   InternalConstants.ResM.GetString(StringResources.GetString(139675)),
                   (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(96932),
                   ConstantTable.GetEnumValue(96936) != 0, ConstantTable.GetEnumValue(96940) != 0,
                   ConstantTable.GetEnumValue(96944));
                try
                {
                    if ((int)q.ShowDialog(this) == ConstantTable.GetEnumValue(96948))
                    {
                        // The list is walked backwards so that RemoveAt does not shift entries not
                        // yet visited. Every LTProfiles entry with the matching description is
                        // removed, and UserProfile.Instance.Profiles is left untouched.
                        for (int i = LTProfiles.Count - ConstantTable.GetEnumValue(96952); i > ConstantTable.GetEnumValue(96964);
                            i -= ConstantTable.GetEnumValue(96960))
                        {
                            if (LTProfiles[i].Description == (string)gRow.Cells[ConstantTable.GetEnumValue(96956)].Value)
                            {
                                LTProfiles.RemoveAt(i);
                            }
                        }

                        // Rebuilds the grid so the removed row disappears.
                        DisplayGrid();
                    }
                }
                finally { if (q != null) { q.Dispose(); } }
            }
        }

        /// <summary>
        /// Opens the edit window for the profile selected in the Profile grid.
        /// Sets this.changed flag if the edit was accepted.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfileEdit_Click(object sender, EventArgs e)
        {
            if (ProfilesGrid.CurrentRow != null)
            {
                GridViewRowInfo gRow = ProfilesGrid.CurrentRow;

                this.Cursor = Cursors.WaitCursor;
                EditProfile Configure = new EditProfile();
                try
                {
                    // Passes the current row's description, which EditProfile receives through
                    // GetProdDescription.
                    Configure.GetProdDescription = (string)gRow.Cells[ConstantTable.GetEnumValue(96968)].Value;
                    Configure.ProfileConfigWindow = this;
                    Configure.StartPosition = (FormStartPosition)ConstantTable.GetEnumValue(96972);

                    Configure.Location = new Point(Location.X + (Width /
                            ConstantTable.GetEnumValue(96976) - Configure.Width / ConstantTable.GetEnumValue(96980)),
                                                   Location.Y + (Height /
                            ConstantTable.GetEnumValue(96984) - Configure.Height / ConstantTable.GetEnumValue(96988)));

                    if ((int)Configure.ShowDialog() == ConstantTable.GetEnumValue(96992))
                    {

                        // Only the accepted result marks the form as changed.
                        changed = ConstantTable.GetEnumValue(96996) != 0;
                    }
                }
                finally { if (Configure != null) { Configure.Dispose(); } }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfilesCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the help for this window when its shortcut key is pressed.
        /// </summary>
        /// <param name="msg">Message to process.</param>
        /// <param name="keyData">Key pressed to set ProcessCmdKey true/false.</param>
        /// <returns>true if the key was processed, false otherwise.</returns>

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // One key combination from the table opens the help topic.
            if ((int)keyData == ConstantTable.GetEnumValue(97000))
            {
                ProfilesHelp_Click(null, EventArgs.Empty);
            }

            // The base method still runs for every key, so its result decides whether the key
            // counts as handled.
            return base.ProcessCmdKey(ref msg, keyData);

        }

        /// <summary>
        /// Calls the profiles help file when the user clicks on the Help button.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfilesHelp_Click(object sender, EventArgs e)
        {
            // The topic comes from the constant table.
            GlobalSettings.ShowHelp((HELP_TOPICS)ConstantTable.GetEnumValue(97004));
        }

        /// <summary>
        /// Saves the profiles list to a file whenever the Save pushbutton
        /// is clicked, makes it the current profile file and closes the form.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfilesSave_Click(object sender, EventArgs e)
        {
            // Writes only LTProfiles. UserProfile.Instance.Profiles entries shown in the grid are
            // not part of this file.
            bool error = SaveProfiles(ProfileFileName.Text, LTProfiles);
            Analyzer.WriteTimingToDebug(ConstantTable.GetEnumValue(97008));

            // On true, the file becomes the current profile file and the form closes.
            if (error)
            {
                UserProfile.Instance.ProfileFile = ProfileFileName.Text;
                // Set before Close because Close raises FormClosing at once, and that handler
                // reads this flag to decide whether to prompt.
                changed = ConstantTable.GetEnumValue(97012) != 0;
                this.Close();
            }
        }

        /// <summary>
        /// Reloads the profiles file and refreshes the profiles file display so
        /// that cancelled changes show nothing changed.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ReloadFile_Click(object sender, EventArgs e)
        {
            // Drops unsaved changes by clearing the list and reloading from the file in
            // UserProfile.
            LTProfiles.Clear();
            // CheckProfileFile may rebuild the path or create the default file before loading.
            CheckProfileFile();
            // The text box is reset, discarding a file that was browsed to but not saved.
            ProfileFileName.Text = UserProfile.Instance.ProfileFile;
            LoadProfiles(ConstantTable.GetEnumValue(97016) != 0,
                ConstantTable.GetEnumValue(97020) != 0);
            DisplayGrid();
        }

        #endregion

        #region Profile Grid controls

        /// <summary>
        /// Whenever the grid is double-clicked, this method is used to launch the Profile Configuration
        /// window.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void ProfilesGrid_DoubleClick(object sender, EventArgs e)
        {
            // Shares ProfileConfigure with the Configure button.
            ProfileConfigure();
        }
        #endregion

        #region Shutdown and dispose methods

        /// <summary>
        /// If changes are detected on closure of this window, the user is asked whether
        /// to save them. The user may also cancel, in which case the form stays open.
        /// </summary>
        /// <param name="sender">Object that triggered this method call.</param>
        /// <param name="e">Event data.</param>

        private void Profiles_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel starts at a table value, and each branch below may change it. If no branch
            // matches, the starting value stands.
            e.Cancel = ConstantTable.GetEnumValue(97024) != 0;

            // The prompt appears only when changed is set. Otherwise closing goes on with Cancel
            // at its starting value.
            if (changed)
            {
                DecisionBox Proceed = new
                DecisionBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(StringResources.GetString(139811)).Replace(
                 StringResources.GetString(139846), ProfileFileName.Text), StringResources.GetString(509),
                 ConstantTable.GetEnumValue(97028) != 0),
                 InternalConstants.ResM.GetString(StringResources.GetString(24178)),
                 (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(97032),
                 ConstantTable.GetEnumValue(97036) != 0, ConstantTable.GetEnumValue(97040) != 0,
                 ConstantTable.GetEnumValue(97044));
                try
                {
                    DialogResult result = Proceed.ShowDialog(this);

                    // One result saves LTProfiles to the file in the text box.
                    if ((int)result == ConstantTable.GetEnumValue(97048))
                    {
                        bool error = SaveProfiles(ProfileFileName.Text, LTProfiles);
                        Analyzer.WriteTimingToDebug(ConstantTable.GetEnumValue(97052));

                        // On true, the file becomes current and closing continues with Cancel as
                        // set at the top.
                        if (error)
                        {
                            UserProfile.Instance.ProfileFile = ProfileFileName.Text;
                            return;
                        }

                        // Otherwise Cancel is set from the table and a message is shown before
                        // returning.
                        e.Cancel = ConstantTable.GetEnumValue(97056) != 0;
                        DialogBox DialogBox = new
                        DialogBox(InternalConstants.ResM.GetString(StringResources.GetString(488)),
                                 InternalConstants.ResM.GetString(StringResources.GetString(514)),
                                 (MessageBoxButtons)ConstantTable.GetEnumValue(97060),
                                 (Telerik.WinControls.RadMessageIcon)ConstantTable.GetEnumValue(97064),
                                 ConstantTable.GetEnumValue(97068),
                                 ConstantTable.GetEnumValue(97072) != 0,
                                 ConstantTable.GetEnumValue(97076),
                                 ConstantTable.GetEnumValue(97080) != 0,
                                 (HELP_TOPICS)ConstantTable.GetEnumValue(97084));

                        try
                        {
                            DialogBox.ShowDialog(this);
                            return;
                        }
                        finally
                        {
                            if (DialogBox != null)
                            {
                                DialogBox.Dispose();
                            }
                        }
                    }

                    // Two other results, each from the table, set Cancel to a third table value.
                    if ((int)result == ConstantTable.GetEnumValue(97088) || (int)result == ConstantTable.GetEnumValue(97092))
                    {
                        e.Cancel = ConstantTable.GetEnumValue(97096) != 0;
                    }
                }
                finally { if (Proceed != null) { Proceed.Dispose(); } }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>

        protected override void Dispose(bool disposing)
        {
            // Releases the components container, which owns the tooltip, before the base form
            // disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, applies their localized layout and text through
        /// ComponentResourceManager, and wires every button, the grid double-click, Shown and
        /// FormClosing to their handlers. The BeginInit and EndInit calls and SuspendLayout bracket
        /// the setup so layout runs once at the end. The grid options come from the constant table.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Profiles));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.ProfilesFileBrowse = new Telerik.WinControls.UI.RadButton();
            this.ProfileFileLabel = new System.Windows.Forms.Label();
            this.ProfileFileName = new Telerik.WinControls.UI.RadTextBox();
            this.ProfilesSave = new Telerik.WinControls.UI.RadButton();
            this.ProfilesCancel = new Telerik.WinControls.UI.RadButton();
            this.ProfilesHelp = new Telerik.WinControls.UI.RadButton();
            this.ImportProfiles = new Telerik.WinControls.UI.RadButton();
            this.ExportProfiles = new Telerik.WinControls.UI.RadButton();
            this.ReloadFile = new Telerik.WinControls.UI.RadButton();
            this.ConfigureLoggers = new Telerik.WinControls.UI.RadButton();
            this.NewProfile = new Telerik.WinControls.UI.RadButton();
            this.ProfileEdit = new Telerik.WinControls.UI.RadButton();
            this.ProfileDelete = new Telerik.WinControls.UI.RadButton();
            this.ConfigClickLabel = new System.Windows.Forms.Label();
            this.ProfileGridLabel = new System.Windows.Forms.Label();
            this.ProfilesGrid = new Telerik.WinControls.UI.RadGridView();
            this.ProfilesTTControl = new System.Windows.Forms.ToolTip(this.components);
            this.PreserveDescriptionCheck = new Telerik.WinControls.UI.RadCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesFileBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImportProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExportProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReloadFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureLoggers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesGrid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ProfilesFileBrowse
            // 
            resources.ApplyResources(this.ProfilesFileBrowse, StringResources.GetString(139851));
            this.ProfilesFileBrowse.Name = StringResources.GetString(139851);
            this.ProfilesFileBrowse.Click += new System.EventHandler(this.FileBrowse_Click);
            // 
            // ProfileFileLabel
            // 
            resources.ApplyResources(this.ProfileFileLabel, StringResources.GetString(139888));
            this.ProfileFileLabel.Name = StringResources.GetString(139888);
            // 
            // ProfileFileName
            // 
            resources.ApplyResources(this.ProfileFileName, StringResources.GetString(139921));
            this.ProfileFileName.MaxLength = ConstantTable.GetEnumValue(97100);
            this.ProfileFileName.Name = StringResources.GetString(139921);
            this.ProfileFileName.RootElement.MinSize = new System.Drawing.Size(ConstantTable.GetEnumValue(97104), ConstantTable.GetEnumValue(97108));
            // 
            // ProfilesSave
            // 
            resources.ApplyResources(this.ProfilesSave, StringResources.GetString(34368));
            this.ProfilesSave.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.GetEnumValue(97112);
            this.ProfilesSave.Image = global::DraveFen.DorveLia.Properties.Resources.Save;
            this.ProfilesSave.Name = StringResources.GetString(34368);
            this.ProfilesSave.Click += new System.EventHandler(this.ProfilesSave_Click);
            // 
            // ProfilesCancel
            // 
            resources.ApplyResources(this.ProfilesCancel, StringResources.GetString(34393));
            this.ProfilesCancel.DialogResult = (System.Windows.Forms.DialogResult)ConstantTable.GetEnumValue(97116);
            this.ProfilesCancel.Image = global::DraveFen.DorveLia.Properties.Resources.Cancel;
            this.ProfilesCancel.Name = StringResources.GetString(34393);
            this.ProfilesCancel.Click += new System.EventHandler(this.ProfilesCancel_Click);
            // 
            // ProfilesHelp
            // 
            resources.ApplyResources(this.ProfilesHelp, StringResources.GetString(34422));
            this.ProfilesHelp.Image = global::DraveFen.DorveLia.Properties.Resources.Help;
            this.ProfilesHelp.Name = StringResources.GetString(34422);
            this.ProfilesHelp.Click += new System.EventHandler(this.ProfilesHelp_Click);
            // 
            // ImportProfiles
            // 
            resources.ApplyResources(this.ImportProfiles, StringResources.GetString(139952));
            this.ImportProfiles.Name = StringResources.GetString(139952);
            this.ImportProfiles.Click += new System.EventHandler(this.ImportProfiles_Click);
            // 
            // ExportProfiles
            // 
            resources.ApplyResources(this.ExportProfiles, StringResources.GetString(38645));
            this.ExportProfiles.Name = StringResources.GetString(38645);
            this.ExportProfiles.Click += new System.EventHandler(this.ExportProfiles_Click);
            // 
            // ReloadFile
            // 
            resources.ApplyResources(this.ReloadFile, StringResources.GetString(139981));
            this.ReloadFile.Name = StringResources.GetString(139981);
            this.ReloadFile.Click += new System.EventHandler(this.ReloadFile_Click);
            // 
            // ConfigureLoggers
            // 
            resources.ApplyResources(this.ConfigureLoggers, StringResources.GetString(140002));
            this.ConfigureLoggers.Image = global::DraveFen.DorveLia.Properties.Resources.Configure;
            this.ConfigureLoggers.Name = StringResources.GetString(140002);
            this.ConfigureLoggers.Click += new System.EventHandler(this.ConfigureLoggers_Click);
            // 
            // NewProfile
            // 
            resources.ApplyResources(this.NewProfile, StringResources.GetString(140035));
            this.NewProfile.Name = StringResources.GetString(140035);
            this.NewProfile.Click += new System.EventHandler(this.NewProfile_Click);
            // 
            // ProfileEdit
            // 
            resources.ApplyResources(this.ProfileEdit, StringResources.GetString(140056));
            this.ProfileEdit.Name = StringResources.GetString(140056);
            this.ProfileEdit.Click += new System.EventHandler(this.ProfileEdit_Click);
            // 
            // ProfileDelete
            // 
            resources.ApplyResources(this.ProfileDelete, StringResources.GetString(140079));
            this.ProfileDelete.Name = StringResources.GetString(140079);
            this.ProfileDelete.Click += new System.EventHandler(this.ProfileDelete_Click);
            // 
            // ConfigClickLabel
            // 
            resources.ApplyResources(this.ConfigClickLabel, StringResources.GetString(140106));
            this.ConfigClickLabel.Name = StringResources.GetString(140106);
            // 
            // ProfileGridLabel
            // 
            resources.ApplyResources(this.ProfileGridLabel, StringResources.GetString(140139));
            this.ProfileGridLabel.Name = StringResources.GetString(140139);
            // 
            // ProfilesGrid
            // 
            resources.ApplyResources(this.ProfilesGrid, StringResources.GetString(140172));
            this.ProfilesGrid.EnableHotTracking = ConstantTable.GetEnumValue(97120) != 0;
            this.ProfilesGrid.MasterTemplate.AllowAddNewRow = ConstantTable.GetEnumValue(97124) != 0;
            this.ProfilesGrid.MasterTemplate.AllowCellContextMenu = ConstantTable.GetEnumValue(97128) != 0;
            this.ProfilesGrid.MasterTemplate.AllowColumnChooser = ConstantTable.GetEnumValue(97132) != 0;
            this.ProfilesGrid.MasterTemplate.AllowColumnHeaderContextMenu = ConstantTable.GetEnumValue(97136) != 0;
            this.ProfilesGrid.MasterTemplate.AllowColumnReorder = ConstantTable.GetEnumValue(97140) != 0;
            this.ProfilesGrid.MasterTemplate.AllowColumnResize = ConstantTable.GetEnumValue(97144) != 0;
            this.ProfilesGrid.MasterTemplate.AllowDeleteRow = ConstantTable.GetEnumValue(97148) != 0;
            this.ProfilesGrid.MasterTemplate.AllowDragToGroup = ConstantTable.GetEnumValue(97152) != 0;
            this.ProfilesGrid.MasterTemplate.AllowEditRow = ConstantTable.GetEnumValue(97156) != 0;
            this.ProfilesGrid.MasterTemplate.AllowRowResize = ConstantTable.GetEnumValue(97160) != 0;
            this.ProfilesGrid.MasterTemplate.EnableGrouping = ConstantTable.GetEnumValue(97164) != 0;
            this.ProfilesGrid.MasterTemplate.HorizontalScrollState = (Telerik.WinControls.UI.ScrollState)ConstantTable.GetEnumValue(97168);
            this.ProfilesGrid.MasterTemplate.ShowFilteringRow = ConstantTable.GetEnumValue(97172) != 0;
            this.ProfilesGrid.MasterTemplate.ShowHeaderCellButtons = ConstantTable.GetEnumValue(97176) != 0;
            this.ProfilesGrid.MasterTemplate.ShowRowHeaderColumn = ConstantTable.GetEnumValue(97180) != 0;
            this.ProfilesGrid.MasterTemplate.VerticalScrollState = (Telerik.WinControls.UI.ScrollState)ConstantTable.GetEnumValue(97184);
            this.ProfilesGrid.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.ProfilesGrid.Name = StringResources.GetString(140172);
            this.ProfilesGrid.ReadOnly = ConstantTable.GetEnumValue(97188) != 0;
            this.ProfilesGrid.ShowGroupPanel = ConstantTable.GetEnumValue(97192) != 0;
            this.ProfilesGrid.ShowItemToolTips = ConstantTable.GetEnumValue(97196) != 0;
            this.ProfilesGrid.ShowNoDataText = ConstantTable.GetEnumValue(97200) != 0;
            this.ProfilesGrid.DoubleClick += new System.EventHandler(this.ProfilesGrid_DoubleClick);
            // 
            // PreserveDescriptionCheck
            // 
            resources.ApplyResources(this.PreserveDescriptionCheck, StringResources.GetString(21125));
            this.PreserveDescriptionCheck.CheckState = (System.Windows.Forms.CheckState)ConstantTable.GetEnumValue(97204);
            this.PreserveDescriptionCheck.Name = StringResources.GetString(21125);
            this.PreserveDescriptionCheck.ToggleState = (Telerik.WinControls.Enumerations.ToggleState)ConstantTable.GetEnumValue(97208);
            // 
            // Profiles
            // 
            resources.ApplyResources(this, StringResources.GetString(3707));
            this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ConstantTable.GetEnumValue(97212);
            this.Controls.Add(this.PreserveDescriptionCheck);
            this.Controls.Add(this.ProfilesGrid);
            this.Controls.Add(this.ProfileGridLabel);
            this.Controls.Add(this.ConfigClickLabel);
            this.Controls.Add(this.ProfileDelete);
            this.Controls.Add(this.ProfileEdit);
            this.Controls.Add(this.NewProfile);
            this.Controls.Add(this.ConfigureLoggers);
            this.Controls.Add(this.ReloadFile);
            this.Controls.Add(this.ExportProfiles);
            this.Controls.Add(this.ImportProfiles);
            this.Controls.Add(this.ProfilesSave);
            this.Controls.Add(this.ProfilesCancel);
            this.Controls.Add(this.ProfilesHelp);
            this.Controls.Add(this.ProfilesFileBrowse);
            this.Controls.Add(this.ProfileFileLabel);
            this.Controls.Add(this.ProfileFileName);
            this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ConstantTable.GetEnumValue(97216);
            this.MaximizeBox = ConstantTable.GetEnumValue(97220) != 0;
            this.MinimizeBox = ConstantTable.GetEnumValue(97224) != 0;
            this.Name = StringResources.GetString(140197);
            this.RootElement.ApplyShapeToControl = ConstantTable.GetEnumValue(97228) != 0;
            this.ShowIcon = ConstantTable.GetEnumValue(97232) != 0;
            this.ShowInTaskbar = ConstantTable.GetEnumValue(97236) != 0;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Profiles_FormClosing);
            this.Shown += new System.EventHandler(this.Profiles_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesFileBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImportProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExportProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReloadFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureLoggers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NewProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfileDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesGrid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProfilesGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(ConstantTable.GetEnumValue(97240) != 0);
            this.PerformLayout();
        }

        #endregion

    }
}
