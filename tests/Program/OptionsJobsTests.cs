using System;
using System.IO;
using DraveFen.DorveLia;
using Xunit;

// Job 9: the options of each page (chart, statistics, export, automation, logs, language, user server,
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

    [Fact]
    public void OptionsOfEveryPage_AreSavedToTheProfileFile_AndReadBack()
    {
        User.On(main, () =>
        {
            UserProfile p = UserProfile.Instance;
            bool anti = !p.ChartOptions.IsAntiAliasAndShadows;
            string language = p.ChartOptions.SelectedLanguageCulture;
            p.ChartOptions.IsAntiAliasAndShadows = anti;                // chart
            p.StatisticsOptions.IgnorePausedCheck = true;               // statistics
            p.ExportImport.ExportHtmlAutoCheck = true;                  // export
            p.Automation.AutoShowLatestCheck = true;                    // automation
            p.LogDownloadData = true;                                   // logs
            p.ChartOptions.SelectedLanguageCulture = "de-DE";           // language
            p.UserServerSettings.UserServerIPAddress = "127.0.0.1";     // user server
            p.DraveFenOnlineSettings.AutoUploadLTO = true;              // cloud
            Assert.True(p.SaveFile());
            string file = Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);
            Assert.Contains("<SelectedLanguageCulture>de-DE</SelectedLanguageCulture>", File.ReadAllText(file));

            p.ChartOptions.IsAntiAliasAndShadows = !anti; // changed in memory only: the file wins
            p.LogDownloadData = false;
            Assert.True(p.LoadFile(file));
            UserProfile q = UserProfile.Instance;
            Assert.NotSame(p, q);
            Assert.Equal(anti, q.ChartOptions.IsAntiAliasAndShadows);
            Assert.True(q.StatisticsOptions.IgnorePausedCheck);
            Assert.True(q.ExportImport.ExportHtmlAutoCheck);
            Assert.True(q.Automation.AutoShowLatestCheck);
            Assert.True(q.LogDownloadData);
            Assert.Equal("de-DE", q.ChartOptions.SelectedLanguageCulture);
            Assert.Equal("127.0.0.1", q.UserServerSettings.UserServerIPAddress);
            Assert.True(q.DraveFenOnlineSettings.AutoUploadLTO);
            q.ChartOptions.SelectedLanguageCulture = language;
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
}
