/*
 * Fills in unset settings on the shared `instance` after an XML load, reads and writes that
 * profile as XML, and maps stored numeric marker codes to chart `MarkerStyle` values. LoadFile
 * deserializes a file into `instance` and then calls CreateDefaults with NewFile false, so only
 * values the file left unset get defaults. SaveFile resets the shared `profilefile` path to the
 * roaming folder, refreshes each logger profile's descriptions, and writes `instance` to that
 * path. Because LoadFile replaces `instance` outright, any reference to the old object held
 * elsewhere no longer sees later changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// USER PROFILE class
    /// </summary>
    public sealed partial class UserProfile
    {
        #region Methods
        /// <summary>
        /// CreateDefaults method.
        /// </summary>
        private void CreateDefaults(Boolean NewFile = false)
        {
            // A null string means no value was read for it, so it gets a default; any non-null
            // value read from the file is kept, including an empty string.
            if (instance.DatabasePath == null)
            {
                instance.DatabasePath = Resource.UPPathDefault;
            }

            if (instance.TemplatesPath == null)
            {
                instance.TemplatesPath = Resource.UPTemplatePathDefault;
            }

            if (instance.TheDataPath == null)
            {
                instance.TheDataPath = InternalConstants.DataPath;
            }

            if (instance.RevisionString == null)
            {
                instance.RevisionString = Resource.UPRevisionDefault;
            }

            if (instance.MasterPath == null)
            {
                instance.MasterPath = InternalConstants.DataPath;
            }

            if (instance.MasterRevision == null)
            {
                instance.MasterRevision = Resource.UPRevisionDefault;
            }

            // Company and person default to an empty string rather than a resource value, so later
            // code can use them without a null check.
            if (instance.CoOrdCompany == null)
            {
                instance.CoOrdCompany = string.Empty;
            }

            if (instance.CoOrdPerson == null)
            {
                instance.CoOrdPerson = string.Empty;
            }

            if (instance.FonTopLabel == null)
            {
                // The label default is the data path joined directly with the file name by
                // string.Format, with no separator added; DataPath must already end with one for
                // the result to be a valid path.
                instance.FonTopLabel = string.Format("{0}{1}", InternalConstants.DataPath, Resource.UPFonTopName);
            }

            if (instance.FonChart == null)
            {
                instance.FonChart = Resource.TrendFont.ToString();
            }

            if (instance.LastVisited == null)
            {
                // LastVisited is stored as text in the Resource.DATE_TIME_FORMAT layout, so code
                // reading it back must parse it with that same format.
                instance.LastVisited = DateTime.Now.ToString(Resource.DATE_TIME_FORMAT);
            }

            if (instance.SensorPrompt == null)
            {
                instance.SensorPrompt = Path.Combine(InternalConstants.RoamingPath, Resource.SensorPromptFile);
            }

            // For these byte fields zero counts as unset, so a stored 0 is always replaced by the
            // default index when the profile is loaded.
            if (instance.ProfileSelected == 0)
            {
                instance.ProfileSelected = Convert.ToByte(GeneralResource.PROFILE_DEFAULT_INDEX);
            }

            if (instance.ProfileMax == 0)
            {
                instance.ProfileMax = Convert.ToByte(GeneralResource.PROFILE_DEFAULT_INDEX);
            }

            // Every NewFile-guarded assignment overwrites the value unconditionally, so on a
            // normal load (NewFile false) the file's values survive; each resource is converted to
            // an integer, and any nonzero result gives true, zero gives false.
            if (NewFile)
            {
                instance.AlarmIsHigh = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                instance.ReverseProgress = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                instance.SampleFrequency = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                instance.OverlappedChart = Convert.ToInt32(GeneralResource.OPTIONS_ARE_OFF) != 0;
            }

            if (NewFile)
            {
                instance.DetectVGA = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                instance.CloseBeforeAlarm = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                instance.CloseBeforeDevReset = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
            }

            if (NewFile)
            {
                // Unlike the flags above, BatteryVoltage keeps the converted integer itself
                // instead of comparing it with zero.
                instance.BatteryVoltage = Convert.ToInt32(GeneralResource.VOLTAGE_LOW);
            }

            if (NewFile)
            {
                instance.ConfigLogFieldIndex = Convert.ToInt32(GeneralResource.MENU_PROFILE_NAME);
            }

            if (NewFile)
            {
                instance.DownloadLogFieldIndex = Convert.ToInt32(GeneralResource.MENU_PROFILE_NAME);
            }

            if (NewFile)
            {
                instance.ExportMarkers = Convert.ToInt32(GeneralResource.OPTIONS_ARE_OFF) != 0;
            }

            if (NewFile)
            {
                instance.AutoOpenExport = Convert.ToInt32(GeneralResource.OPTIONS_ARE_OFF) != 0;
            }

            if (NewFile)
            {
                instance.ExportTimeSetting = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_TIME_SETTING);
            }

            if (NewFile)
            {
                // DateTimeFormat takes the same resource as ExportTimeSetting, so both start from
                // one shared default.
                instance.DateTimeFormat = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_TIME_SETTING);
            }

            if (NewFile)
            {
                // The integer is cast straight to DISPLAY_TIMEZONE with no range check, so any
                // number the resource converts to is accepted as the enum value.
                instance.DisplayTimeZone = (DISPLAY_TIMEZONE)(Convert.ToInt32(GeneralResource.EXPORT_CSV_DEFAULT_DISPLAY_TIMEZONE));
            }

            if (NewFile)
            {
                instance.ZeroHour = Convert.ToInt32(GeneralResource.EXPORT_CSV_DEFAULT_ZERO_TIME) != 0;
            }

            if (NewFile)
            {
                instance.ExportGeoData = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_GEO) != 0;
            }

            if (NewFile)
            {
                instance.ExportAccuracyData = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_ACCURACY) != 0;
            }

            if (NewFile)
            {
                instance.ExportAltimeterData = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_ALTIMETER) != 0;
            }

            if (NewFile)
            {
                instance.DateTimeType = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_DATETIME_TYPE) != 0;
            }

            // These two are reset only when NewFile is true, so a value read from the file is kept.
            if (NewFile)
            {
                instance.CalendarType = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_CALENDAR) != 0;
            }

            if (NewFile)
            {
                instance.UseTimeZone = Convert.ToInt32(GeneralResource.EXPORT_DEFAULT_TIMEZONE) != 0;
            }

            // An ARGB value of 0 (transparent black) is treated as unset, so that exact colour is
            // always replaced by Maroon on load.
            if (instance.FontPointColor == 0)
            {
                instance.FontPointColor = Color.Maroon.ToArgb();
            }

            // The enum's default, the member whose value is 0, is taken to mean unset and replaced
            // by the resource default.
            if (instance.Scale == default(DraveFen.SDK.DraveFenIO.SENSOR_SCALE))
            {
                instance.Scale = (DraveFen.SDK.DraveFenIO.SENSOR_SCALE)(Convert.ToInt32(GeneralResource.SENSOR_SCALE_DEFAULT));
            }

            // A profile holding FORMAT_BITMAP is treated as unset here, so after every load it is
            // replaced by the resource default.
            if (instance.ImageFormat == IMAGE_FORMAT.FORMAT_BITMAP)
            {
                instance.ImageFormat = (IMAGE_FORMAT)(Convert.ToInt32(GeneralResource.EXPORT_CSV_DEFAULT_GRAPH_IMAGE_JPG));
            }

            // As with ImageFormat, SAVE_TYPE_JUST_AS_IMAGE is read as unset and replaced on each
            // load.
            if (instance.GraphSaveAs == SAVE_TYPE.SAVE_TYPE_JUST_AS_IMAGE)
            {
                instance.GraphSaveAs = (SAVE_TYPE)(Convert.ToInt32(GeneralResource.EXPORT_CSV_DEFAULT_GRAPH_IMAGE));
            }

            if (instance.SetPreSdkNotesSpell == 0)
            {
                instance.SetPreSdkNotesSpell = Convert.ToInt32(GeneralResource.EXPORT_CSV_DEFAULT_GRAPH_PRE200_NOTES);
            }

            // Missing option groups are created fresh; existing ones fill their own gaps through
            // LoadDefaults, and all groups but MainWindowSettings receive the NewFile flag.
            if (instance.MainWindowSettings == null)
            {
                instance.MainWindowSettings = new MainWindowSettings();
            }
            else
            {
                instance.MainWindowSettings.LoadDefaults();
            }

            if (instance.ChartOptions == null)
            {
                instance.ChartOptions = new ChartOptions();
            }
            else
            {
                instance.ChartOptions.LoadDefaults(NewFile);
            }

            if (instance.StatisticsOptions == null)
            {
                instance.StatisticsOptions = new StatisticsOptions();
            }
            else
            {
                instance.StatisticsOptions.LoadDefaults(NewFile);
            }

            if (instance.PageSetup == null)
            {
                instance.PageSetup = new PageSetup();
            }
            else
            {
                instance.PageSetup.LoadDefaults(NewFile);
            }

            if (instance.Customisation == null)
            {
                instance.Customisation = new Customisation();
            }
            else
            {
                instance.Customisation.LoadDefaults(NewFile);
            }

            if (instance.Automation == null)
            {
                instance.Automation = new Automation();
            }
            else
            {
                instance.Automation.LoadDefaults(NewFile);
            }

            if (instance.ExportImport == null)
            {
                instance.ExportImport = new ExportImport();
            }
            else
            {
                instance.ExportImport.LoadDefaults(NewFile);
            }

            // Empty lists are created so later code, such as the loop over Profiles in SaveFile,
            // can iterate without null checks.
            if (instance.RecentDocuments == null)
            {
                instance.RecentDocuments = new List<string>();
            }

            if (instance.DisabledPorts == null)
            {
                instance.DisabledPorts = new List<string>();
            }

            if (instance.UserServerSettings == null)
            {
                instance.UserServerSettings = new UserServerSettings();
            }

            if (instance.ConfigLogFields == null)
            {
                instance.ConfigLogFields = new List<LogOption>();
            }

            if (instance.DownloadLogFields == null)
            {
                instance.DownloadLogFields = new List<LogOption>();
            }

            if (instance.Profiles == null)
            {
                instance.Profiles = new List<LoggerProfile>();
            }

            if (instance.DraveFenOnlineSettings == null)
            {
                instance.DraveFenOnlineSettings = new DraveFenOnlineSettings();
            }

            // Only on a normal load, and only when HasEmailConfig reports true, are the three
            // email flags forced on, whatever the file stored for them.
            if (NewFile == false)
            {
                if (DraveFenOnlineSettings.HasEmailConfig())
                {
                    instance.DraveFenOnlineSettings.UsingCustomEmailPort = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
                    instance.DraveFenOnlineSettings.SMTPPortCustom = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
                    instance.DraveFenOnlineSettings.SMTPSecureConnect = Convert.ToInt32(GeneralResource.OPTIONS_ARE_ON) != 0;
                }
            }
        }

        //---------------------------------------------------------------------------
        /// <summary>
        /// Loads an XML file to populate user profile setup including container information.
        /// </summary>
        /// <param name="ProfileFile">string</param>
        /// <returns>bool</returns>
        //---------------------------------------------------------------------------
        internal bool LoadFile(String ProfileFile = "")
        {
            // An empty argument, the default, selects the path held in the shared profilefile
            // field.
            String Filename = profilefile;       // assume default file

            // Allow a different file to be specified if required
            if (ProfileFile != string.Empty)
            {
                Filename = ProfileFile;
            }

            // If the file does not exist, then the profile has already been set.
            if (File.Exists(Filename) == false)
            {
                // A missing file leaves `instance` untouched and reports false, so the caller
                // keeps whatever profile is already in memory.
                return false;
            }

            try
            {
                // Make an instance of the serialization container and populate it with data
                using (TextReader reader = new StreamReader(Filename))
                {
                    // The assignment happens only after Deserialize returns, so a malformed file
                    // throws before `instance` is replaced, and the reader is disposed either way.
                    instance = (UserProfile)new XmlSerializer(typeof(UserProfile)).Deserialize(reader);
                }

                // Called with NewFile false, so only unset values get defaults and everything read
                // from the file is kept.
                CreateDefaults();        // set defaults in case any settings are missing

                return true;
            }
            catch (Exception e)
            {
                // The pieces are joined by string.Concat, with line breaks between them, into one
                // message carrying the time of the failure and the exception text; after the box
                // is shown the method falls through and returns false.
                string[] ERROR_MESSAGE_PROFILE_OPEN = new[]{Resource.ERROR_MESSAGE_USER_PROFILE_OPEN, Environment.NewLine,
                                   Resource.ERROR_MESSAGE_USER_PROFILE_ERROR_NEXT_TEXT, Environment.NewLine,
                                   Resource.ERROR_MESSAGE_USER_PROFILE_ERROR_TEXT_3, DateTime.Now.ToString(Resource.ERROR_MESSAGE_USER_PROFILE_FORMAT), Environment.NewLine,
                                   Resource.ERROR_MESSAGE_PROFILE_OPEN_ERROR_LINE_2, Environment.NewLine,
                                   e.Message, Environment.NewLine,
                                   Resource.ERROR_MESSAGE_USER_PROFILE_ERROR_LINE_4};

                MessageBox.Show(string.Concat(ERROR_MESSAGE_PROFILE_OPEN));
            }

            return false;
        }

        /// <summary>
        /// Save the profile XML to disk
        /// </summary>
        /// <returns></returns>
        internal bool SaveFile()
        {
            try
            {
                // Saving always targets the roaming folder and stores that path back in
                // profilefile, so a later LoadFile with no argument reads this file even if the
                // last load used another path.
                profilefile = Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);

                // Each logger profile rebuilds its descriptions for InternalConstants.Culture
                // before serialization, so the written text follows that culture.
                foreach (LoggerProfile profile in instance.Profiles)
                {
                    profile.SetDescriptions(InternalConstants.Culture);
                }

                // Make an XML document to store the data
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

                // Make an instance of the serialization container and populate it with data
                XmlSerializer serialize = new XmlSerializer(instance.GetType());

                // Serializing to memory first means a serialization or XML load failure throws
                // before doc.Save, so the profile file on disk is only written once the XML has
                // loaded into the document.
                using (MemoryStream outStream = new MemoryStream())
                {
                    serialize.Serialize(outStream, instance);
                    // After Serialize the stream position sits at the end; seeking back from the
                    // beginning is needed, or doc.Load would find no data and throw.
                    outStream.Seek(Convert.ToInt32(GeneralResource.ARRAY_FIRST_ELEMENT), SeekOrigin.Begin);     // reset pointer

                    doc.Load(outStream);
                    doc.Save(profilefile);
                    outStream.Close();
                }

                // Any failure in path building, serialization or writing is reported only by the
                // false return; no message is shown.
                return true;
            }
            catch (Exception)
            {
                // exception eaten by design - we do not want Analyser to show any warnings on exit,
                // this file is not crucial at all.
                return false;
            }
        }

        //-----------------------------------------------------------------------------
        /// <summary>
        /// ConvertMarkerStyle method.
        /// </summary>
        /// <param name="OldMarkerStyle"></param>
        //-----------------------------------------------------------------------------
        internal MarkerStyle ConvertMarkerStyle(short OldMarkerStyle)
        {
            // Codes that match none of the resource values leave the result as MarkerStyle.None.
            MarkerStyle MarkStyle = MarkerStyle.None;
            // The short code is compared against each converted resource value in turn, and the
            // first match wins, so if two resources converted to the same number the later branch
            // would never be reached.
            if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_CIRCLE))
            {
                MarkStyle = MarkerStyle.Circle;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_DIAMOND))
            {
                MarkStyle = MarkerStyle.Diamond;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_SQUARE))
            {
                MarkStyle = MarkerStyle.Square;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_STAR_10))
            {
                MarkStyle = MarkerStyle.Star10;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_STAR_4))
            {
                MarkStyle = MarkerStyle.Star4;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_STAR_5))
            {
                MarkStyle = MarkerStyle.Star5;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_STAR_6))
            {
                MarkStyle = MarkerStyle.Star6;
            }
            else if (OldMarkerStyle == Convert.ToInt32(GeneralResource.CONVERT_MARKER_STYLE_TRIANGLE))
            {
                MarkStyle = MarkerStyle.Triangle;
            }
            // Each branch only sets MarkStyle, so the single return covers matched and unmatched
            // codes alike.
            return MarkStyle;
        }
        #endregion
    }
}
