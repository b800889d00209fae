/*
 * Holds the user's settings as one shared profile object, which is read from the profile files at
 * start-up and can be rebuilt from defaults. Load and Reset both work through the single static
 * instance that Instance returns. Load chooses which stored files to read based on whether
 * SessionData holds a user profiles path. It reads the disabled-port and recent-document lists
 * through Serializer.LoadLists and the rest through LoadFile, LoadOldFile or XML deserialization.
 * When the list file sits in the roaming folder and has been read, Load copies it under a second
 * name and deletes the original. Reset swaps in a new profile that keeps only the previous main
 * window settings and gives everything else fixed defaults.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace DraveFen.DorveLia
{
    [Serializable]
    public sealed partial class UserProfile
    {
        /// <summary>
        /// Created when the class is first used. Reset replaces this object, so a reference cached
        /// before a reset still points at the old profile; read it through Instance instead.
        /// </summary>
        private static UserProfile instance = new UserProfile();

        #region file_Handling

        /// <summary>
        /// Load sets this to a file in the roaming folder whose name comes from a resource string.
        /// </summary>
        private string profilefile;
        private string oldprofilefile;

        #endregion

        #region User Customisation Objects

        /// <summary>
        /// Reset carries MainWindowSettings over from the replaced profile and gives new objects to
        /// the chart, statistics, server, automation, export/import and online settings.
        /// </summary>
        public MainWindowSettings MainWindowSettings;
        public ChartOptions ChartOptions;
        public StatisticsOptions StatisticsOptions;
        public PageSetup PageSetup;
        public UserServerSettings UserServerSettings;
        public Automation Automation;
        public ExportImport ExportImport;
        public Customisation Customisation;
        public DraveFenOnlineSettings DraveFenOnlineSettings;

        #endregion

        #region User Customisation Variables

        /// <summary>
        /// stored as a string because don't want to add dependency to have localised stuff in
        /// DraveFen General so hardcoding my culture naming. See InternalConstants.LanguageCode for supported list
        /// </summary>
        public string CultureInfo { get; set; }
        public string CurrentTheme { get; set; }
        public string CurrentPath { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ProfilesPath { get; set; }
        public string ChartTitle { get; set; }
        public string CustomDate { get; set; }
        public string CustomTime { get; set; }
        public string LogPath { get; set; }
        public string TemplatesPath { get; set; }
        public string LogFieldSeparator { get; set; }
        public string LastUpdateCheck { get; set; }

        /// <summary>
        /// Load replaces these two lists with the ones Serializer.LoadLists fills, but only on the
        /// branches that assign them.
        /// </summary>
        public List<string> RecentDocuments;
        public List<string> DisabledPorts;
        public List<LogOption> ConfigLogFields;   
        public List<LogOption> DownloadLogFields;

        public List<LoggerProfile> Profiles;

        /// <summary>
        /// 0 = Data Review, 1 = Graphs, 2 = Statistics
        /// </summary>
        public int DefaultTab { get; set; }
        public int ReportRowColor { get; set; }
        /// <summary>
        /// 0 = Always, 1 = Never, 2 = Prompt
        /// </summary>
        public int AutoSaveOption { get; set; }
        public int MultiChartThreshold { get; set; }
        public int DefaultReadingsRange { get; set; }
        public int SplitLogBy { get; set; }
        public int UpdateFrequency { get; set; }
        public int LogFileFrequency { get; set; }

        /// <summary>
        /// Being a byte, the recent list size can range from 0 to 255; Reset sets it to 8.
        /// </summary>
        public byte RecentListSize { get; set; }

        /// <summary>
        /// Load and Reset set this to true when at least one serial port is present; with zero
        /// ports it becomes false.
        /// </summary>
        public bool ComPorts { get; set; }
        public bool LimitToRated { get; set; }
        public bool FileOverWrite { get; set; }
        public bool OverWritePrompt { get; set; }
        public bool DisplayClock { get; set; }
        public bool EnhancedImageCopy { get; set; }
        public bool ShowInfoonStartup { get; set; }
        public bool OpenUsingMultiChart { get; set; }
        public bool LogConfiguration { get; set; }
        public bool LogDownload { get; set; }
        public bool CheckForUpdates { get; set; }
        public bool CheckForFirmware { get; set; }
        public bool CheckForOptionalFirmware { get; set; }
        public bool CheckAssociations { get; set; }
        public bool MultiDocAutoSave { get; set; }
        public bool HideChartMenu { get; set; }
        public bool LogColumnHeaders { get; set; }
        public bool LogIncludeQuotes { get; set; }
        public bool PDFTimezone { get; set; }
        public bool SaveAsUsesStoredSettings { get; set; }
        public bool ShowFirmwareUpdateCradled { get; set; }
        public bool PrintAllIndividualFiles { get; set; }

        public SAVE_TYPE FileSaveType { get; set; }
        public DraveFen.SDK.DraveFenIO.SENSOR_SCALE Scale { get; set; }
        public DATE_FORMAT DateFormat { get; set; }
        public TIME_FORMAT TimeFormat { get; set; }
        public DISPLAY_TIMEZONE ClockOffset { get; set; }
        public IMAGE_FORMAT ChartCopyFormat { get; set; }

        #endregion

        #region Public Properties and Methods

        /// <summary>
        /// Sets nothing, so lists start null, numbers at zero and flags false until Load,
        /// CreateDefaults or Reset fills them.
        /// </summary>
        public UserProfile()
        {
        }

        /// <summary>
        /// Returns whatever the static field holds at the moment of the call, so after Reset it
        /// returns the new object.
        /// </summary>
        public static UserProfile Instance
        {
            get
            {
                return UserProfile.instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// loadMessage is passed on by reference to LoadOldFile, which may write to it for the
        /// caller.
        /// </summary>
        internal void Load(ref string loadMessage)
        {
            profilefile = Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(110514));

            // LoadLists fills these locals by reference; they reach the profile only where they
            // are assigned to the fields afterwards.
            List<string> disabledPorts = new List<string>();
            List<string> recentDocuments = new List<string>();

            //if this is not an empty string you have run the exe from the command line -ap string_to_use_as_path
            if (SessionData.Instance.UserProfilesPath != "")
            {
                // With a profiles path, the sources are tried in order and the first one found is
                // used: the roaming list file, then a list file in the application folder, then
                // the older format, then an XML profile in the application folder.
                if (File.Exists(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174))))
                {                    

                    ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);

                    // This branch leaves the lists unassigned and the file in place, so the block
                    // at the end of Load finds the file, reads it again and assigns the lists
                    // there.
                    Serializer.LoadLists(ref disabledPorts, ref recentDocuments,
                                Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)),
                                InternalConstants.PASSWORD_HASH);
                }
                else if (File.Exists(Path.Combine(InternalConstants.AppPath, InternalConstants.ResM.GetString(202223))))
                {                    

                    ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);
                    Serializer.LoadLists(ref disabledPorts, ref recentDocuments,
                                Path.Combine(InternalConstants.AppPath, InternalConstants.ResM.GetString(202223)), InternalConstants.PASSWORD_HASH);
                    DisabledPorts = disabledPorts;
                    RecentDocuments = recentDocuments;
                }
                else if (!LoadOldFile(ref loadMessage))
                {
                    // Reached only when LoadOldFile returns false.
                    if (File.Exists(Path.Combine(InternalConstants.AppPath, InternalConstants.ResM.GetString(202274))))
                    {                        
                        // Deserializes into this object, so the stored values overwrite the
                        // current field values in place.
                        Serializer.XmlDeserializeObject(this, Path.Combine(InternalConstants.AppPath, InternalConstants.ResM.GetString(202274)));
                        ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);
                    }
                    else
                    {
                        ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);
                    }
                }

                // Runs on this path whichever source was used above.
                LoadFile();
            }
            else //normal user
            {
                // For a normal user, ComPorts is set before the roaming list file is checked.
                ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);

                //do we have a roaming user profile?
                //and also have we patched appdata from 3.0 and don't want to lose user serial options
                if (File.Exists(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174))))
                {
                    // The lists are read and assigned first, because the file is copied and
                    // deleted right after.
                    Serializer.LoadLists(ref disabledPorts, ref recentDocuments, Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)), InternalConstants.PASSWORD_HASH);
                    DisabledPorts = disabledPorts;
                    RecentDocuments = recentDocuments;

                    // Overwrite is allowed, so an existing copy under the second name is replaced.
                    File.Copy(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)), Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202321)), true);

                    // Once the file is deleted, the check that follows at the end of Load does not
                    // find it on this path.
                    File.Delete(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)));
                }
            }

            // Both paths reach this block, but it finds the list file only when an earlier branch
            // left it in place, for example the first branch of the profiles-path case.
            if (File.Exists(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174))))
            {
                // The rest of the profile is loaded and the lists assigned only when LoadLists
                // returns true; on false the file stays where it is.
                if (Serializer.LoadLists(ref disabledPorts, ref recentDocuments, Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)), InternalConstants.PASSWORD_HASH))
                {
                    LoadFile();
                    instance.DisabledPorts = disabledPorts;
                    instance.RecentDocuments = recentDocuments;

                    //if you have not run before using user DebugForm create file to determine where the user data is being loaded from.
                    if (File.Exists((Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202321)))))
                    {
                        File.Delete(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202321)));
                    }
                    File.Copy(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)), Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202321)));

                    // Removing the list file after copying it means a later Load will not read
                    // these lists again from this name.
                    File.Delete(Path.Combine(InternalConstants.RoamingPath, InternalConstants.ResM.GetString(202174)));
                }
            }
        }

        /// <summary>
        /// Sets all Properties to their default values
        /// </summary>
        internal void Reset()
        {
            // The current window settings are captured before the singleton is replaced and put
            // back once CreateDefaults has run, so the window layout survives a reset.
            MainWindowSettings mainWindowSettings = UserProfile.Instance.MainWindowSettings;
            // From here on, all writes go to the new object through the static field; the object
            // Reset was called on is not changed.
            UserProfile.instance = new UserProfile();

            // CreateDefaults runs first, so each assignment below overrides whatever it set for
            // the same field.
            UserProfile.instance.CreateDefaults(false);
            UserProfile.Instance.MainWindowSettings = mainWindowSettings;
           
          
            instance.ChartOptions = new ChartOptions();
            instance.StatisticsOptions = new StatisticsOptions();

            instance.DisabledPorts = new List<string>();
            instance.UserServerSettings = new UserServerSettings();

            instance.Automation = new Automation();

            instance.ExportImport = new ExportImport();

            instance.DraveFenOnlineSettings = new DraveFenOnlineSettings();
          
            instance.DateFormat = DATE_FORMAT.DayFirst;
            instance.TimeFormat = TIME_FORMAT.MINUTES;
          
            instance.CurrentPath = InternalConstants.DataPath;
            // FileName and ProfilesPath get the same resource string.
            instance.FileName = InternalResourceManager.Instance.ResMainForm.GetString(18025);
            instance.FilePath = InternalConstants.DataPath;
            instance.ProfilesPath = InternalResourceManager.Instance.ResMainForm.GetString(18025);

            // LogPath and TemplatesPath are two subfolders of one folder under DataPath, each
            // named by a resource string.
            instance.LogPath = Path.Combine(InternalConstants.DataPath,
                    InternalResourceManager.Instance.ResMainForm.GetString(20475), InternalResourceManager.Instance.ResMainForm.GetString(20487));

            instance.TemplatesPath = Path.Combine(InternalConstants.DataPath, InternalResourceManager.Instance.ResMainForm.GetString(20475), InternalResourceManager.Instance.ResMainForm.GetString(20493));

            DateTime today = DateTime.Now;
            // CustomDate is today's local date formatted with a format string taken from
            // resources, so its text depends on that resource and on the current date.
            instance.CustomDate = InternalConstants.Shortdate0.Format(ref today, InternalConstants.ResM.GetString(120351));
            instance.RecentListSize = 8;
           
            instance.MultiChartThreshold = 8;

            instance.OverWritePrompt = true;         
            instance.OpenUsingMultiChart = true;

            instance.LogConfiguration = true;
            instance.LogDownload = true;

            instance.CheckForUpdates = true;
            
            instance.CheckForFirmware = true;
            instance.CheckForOptionalFirmware = true;
            instance.CheckAssociations = true;
            

            instance.MultiDocAutoSave = false;
            instance.UpdateFrequency = 10000;

            instance.HideChartMenu = false;

            instance.CultureInfo = "EN-US";
            instance.CurrentTheme = "(Default)";

            instance.Scale = DraveFen.SDK.DraveFenIO.SENSOR_SCALE.CELSIUS;
            instance.ChartCopyFormat = IMAGE_FORMAT.JPEG;
            instance.FileSaveType = SAVE_TYPE.COMPATIBLE;

            instance.LogColumnHeaders = false;
            instance.LogIncludeQuotes = false;

            instance.PDFTimezone = false;
            instance.SaveAsUsesStoredSettings = true;
            instance.ReportRowColor = 1;

            // The port count is read again here, so the new profile reflects the serial ports
            // present at the time of the reset rather than at load time.
            instance.ComPorts = (InternalResourceManager.Instance.SerialPorts.Length != 0);
        }

        #endregion
    }
}
