using System;
using System.IO;
using System.Linq;
using DraveFen.DorveLia;
using Xunit;

// The options of each page (chart, statistics, export, automation, logs, language, user server,
// cloud) saved to the user profile (UserProfile.SaveFile: XML in the profile folder, as the main window
// saves it when it closes) and read back from it (UserProfile.LoadFile).
// The options window itself does not open here: Settings.LoadControls -> AddChartOptions puts every
// cell at the column ConstantTable gives (hidden: 0, the bool column), so building it stops there.
[Collection("Program")]
public class OptionsJobsTests : IDisposable
{
    readonly MainForm main;

    public OptionsJobsTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    // Each option is set under the one name that both the options window (LoadFields/SaveFields) and the
    // program use, and read back where the program reads it (a reader of the program where one is at hand):
    // a page that saved under another name would not reach these readers.
    [Fact]
    public void OptionsOfEveryPage_AreSavedToTheProfileFile_AndReadBack()
    {
        User.On(main, () =>
        {
            UserProfile p = UserProfile.Instance;
            bool anti = !p.ChartOptions.IsAntiAliasAndShadows;
            string language = p.CultureInfo;
            bool paused = p.StatisticsOptions.IgnorePaused, firmware = p.CheckForFirmware;
            p.ChartOptions.IsAntiAliasAndShadows = anti;                // chart (Document.Chart)
            p.ChartOptions.DefaultChartHeading = "Freezer %SERIAL%";    // chart heading
            p.ChartOptions.ShowTemperature = false;                     // chart: the temperature toggle (Document.ChangeChartBackground)
            p.StatisticsOptions.IgnorePaused = !paused;                 // statistics (Document.ViewSteps)
            p.StatisticsOptions.DefaultFontColor = System.Drawing.Color.Navy.ToArgb();
            p.ExportImport.ExportHtmlAutoCheck = true;                  // export
            p.Automation.DisplayLatest = true;                          // automation
            p.LogDownload = true;                                       // logs
            p.CheckForFirmware = !firmware;                             // updates (WizardForm)
            p.CultureInfo = "de-DE";                                    // language
            p.UserServerSettings.UserServerIPAddress = "127.0.0.1";     // user server (MainForm.Users)
            p.DraveFenOnlineSettings.DraveFenOnlineAutoUploadCheck = true; // cloud (MainForm.Users)
            Assert.True(p.SaveFile());
            string file = Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);
            Assert.Contains("<CultureInfo>de-DE</CultureInfo>", File.ReadAllText(file));

            p.ChartOptions.IsAntiAliasAndShadows = !anti; // changed in memory only: the file wins
            p.LogDownload = false;
            Assert.True(p.LoadFile(file));
            UserProfile q = UserProfile.Instance;
            Assert.NotSame(p, q);
            Assert.Equal(anti, InternalConstants.AppSettings.ChartOptions.IsAntiAliasAndShadows);
            Assert.Equal("Freezer %SERIAL%", Singletons.UnitLabelProvider.GetLabel(q));
            Assert.False(Singletons.ChartOptionsShowTemperatureGetter.Get(q.ChartOptions));
            Assert.Equal(!paused, q.StatisticsOptions.IgnorePaused);
            Assert.Equal(System.Drawing.Color.Navy.ToArgb(), Singletons.StatsOptionsFontColorGetter.Invoke(q.StatisticsOptions));
            Assert.True(q.ExportImport.ExportHtmlAutoCheck);
            Assert.True(q.Automation.DisplayLatest);
            Assert.True(q.LogDownload);
            Assert.Equal(!firmware, Singletons.UserProfileCheckForFirmware.Check(q));
            Assert.Equal("de-DE", q.CultureInfo);
            Assert.Equal("127.0.0.1", q.UserServerSettings.UserServerIPAddress);
            Assert.True(MainForm.DraveFenOnlineSettings);
            Assert.Equal("dd/MM/yyyy", q.ChartOptions.DateFormat); // the default a fresh profile gives the date columns
            q.CultureInfo = language;
            q.ChartOptions.ShowTemperature = true;
            q.CheckForFirmware = firmware; q.StatisticsOptions.IgnorePaused = paused;
        });
    }

    // The statistics' MKT constant: a profile saved without one (0) takes a new profile's on loading, the constant the
    // SDK's statistics take by default (DraveFenIO.LT_GenerateStatistics). The MKT figure itself rests on hidden values
    // here: SensorStatistics divides the constant by a hidden gas constant, and each reading's time by a hidden divisor.
    [Fact]
    public void LoadFile_OfAProfileWithoutItsMKTConstant_GivesTheStatisticsTheSDKsMKTConstant()
    {
        object sdk = typeof(DraveFen.SDK.DraveFenIO.DraveFenIO).GetMethod("LT_GenerateStatistics").GetParameters().Single(p => p.Name == "MKTConstant").DefaultValue;
        User.On(main, () =>
        {
            UserProfile.Instance.StatisticsOptions.MKTConstant = 0;
            Assert.True(UserProfile.Instance.SaveFile());
            Assert.True(UserProfile.Instance.LoadFile(Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME)));
            Assert.Equal(sdk, UserProfile.Instance.StatisticsOptions.MKTConstant);
        });
    }

    [Fact]
    public void LoadFile_OfAMissingProfile_ReturnsFalse_AndKeepsTheProfileInUse()
    {
        User.On(main, () =>
        {
            UserProfile before = UserProfile.Instance;
            Assert.False(UserProfile.Instance.LoadFile(Path.Combine(InternalConstants.RoamingPath, "no-such-profile.xml")));
            Assert.Same(before, UserProfile.Instance);
        });
    }

    [Fact]
    public void LoadFile_OfABrokenProfile_ShowsTheOpenError_AndReturnsFalse()
    {
        string file = Path.Combine(User.On(main, () => InternalConstants.RoamingPath), "broken-profile.xml");
        File.WriteAllText(file, "<UserProfile><ChartOptions>");
        bool loaded = true;
        main.BeginInvoke(new Action(() => loaded = UserProfile.Instance.LoadFile(file)));
        System.Windows.Forms.Form box = User.WaitFor<System.Windows.Forms.Form>(main, f => f != main && f.GetType().Name == "MessageBoxForm");
        User.On(main, () => box.Close());
        User.Until(main, () => !loaded);
    }

    // A normal user's start (no -ap folder) that finds the older version's list file beside a backup of it
    // from an earlier start: the lists go into the profile, and the list file moves to the backup's name.
    [Fact]
    public void Load_OfANormalUserWithAListFileAndAnOlderBackup_PutsTheListsInTheProfile()
    {
        User.On(main, () =>
        {
            string lists = Path.Combine(InternalConstants.RoamingPath, Singletons.ResourceKeys.GetString(InternalConstants.ResM, 202174));
            string backup = Path.Combine(InternalConstants.RoamingPath, Singletons.ResourceKeys.GetString(InternalConstants.ResM, 202321));
            File.WriteAllText(lists, "<Lists><Port>COM7</Port><Document>cold.iTRic</Document></Lists>");
            File.WriteAllText(backup, "<Lists />");
            string path = SessionData.Instance.UserProfilesPath, message = "";
            var ports = UserProfile.Instance.DisabledPorts; var recent = UserProfile.Instance.RecentDocuments;
            try
            {
                SessionData.Instance.UserProfilesPath = "";
                UserProfile.Instance.Load(ref message);
                Assert.Equal(new[] { "COM7" }, UserProfile.Instance.DisabledPorts);
                Assert.Equal(new[] { "cold.iTRic" }, UserProfile.Instance.RecentDocuments);
                Assert.False(File.Exists(lists));
            }
            finally
            {
                SessionData.Instance.UserProfilesPath = path;
                UserProfile.Instance.DisabledPorts = ports; UserProfile.Instance.RecentDocuments = recent;
                File.Delete(lists); File.Delete(backup);
            }
        });
    }

    // The older program's binary profile (LTAnalyzerOLD.config: "LTPR", version, flag word): the flag word's
    // bit 0x0400 picks the computer's time zone, bit 0x0800 the first/last charts.
    [Fact]
    public void LoadOldFile_OfAProfileWithTheComputerTimeZone_LeavesTheFirstLastChartsAsItsOwnBitSays()
    {
        User.On(main, () =>
        {
            string old = Path.Combine(InternalConstants.RoamingPath, "LTAnalyzerOLD.config"), message = "";
            Assert.True(UserProfile.Instance.SaveFile());
            try
            {
                var shown = new bool[2];
                foreach (ushort bits in new ushort[] { 0x0400, 0x0C00 })
                {
                    File.WriteAllBytes(old, System.Text.Encoding.ASCII.GetBytes("LTPR").Concat(BitConverter.GetBytes((ushort)300)).Concat(BitConverter.GetBytes(bits)).ToArray());
                    UserProfile.Instance.LoadOldFile(ref message);
                    Assert.Equal(DISPLAY_TIMEZONE.COMPUTERTIME, UserProfile.Instance.DisplayTimeZone);
                    shown[bits >> 11] = UserProfile.Instance.ChartOptions.ShowFirstLastCharts;
                }
                Assert.Equal(new[] { false, true }, shown);
            }
            finally
            {
                File.Delete(old);
                UserProfile.Instance.LoadFile(Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME));
            }
        });
    }
}
