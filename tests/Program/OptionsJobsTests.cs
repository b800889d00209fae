using System;
using System.IO;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// Job 9: Options (chart, statistics, export, automation, logs, user server, cloud) saved to the user
// profile (UserProfile.SaveFile: XML in the profile folder, as the main window saves it when it closes)
// and read back from it (UserProfile.LoadFile, then the options dialog shows them).
[Collection("Program")]
public class OptionsJobsTests : IDisposable
{
    readonly MainForm main;

    public OptionsJobsTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    static readonly string[] Boxes =
    {
        "ChartOptionsAntiAlias",        // chart
        "StatisticsIgnorePausedCheck",  // statistics
        "ExportHtmlAutoCheck",          // export
        "AutomationShowLatestCheck",    // automation
        "LogDownloadData",              // logs
        "AutoUploadLTOCheck",           // cloud
    };

    Settings Open()
    {
        User.Click(main, main, "MainMenuOptions");
        return User.WaitFor<Settings>(main);
    }

    bool[] Shown(Settings options) => User.On(main, () => Array.ConvertAll(Boxes, b => User.Field<RadCheckBox>(options, b).Checked));

    [Fact]
    public void Options_AreSavedToTheProfileFile_AndReadBackIntoTheDialog()
    {
        Settings options = Open();
        bool[] chosen = Array.ConvertAll(Shown(options), b => !b);
        User.On(main, () => { for (int i = 0; i < Boxes.Length; i++) User.Field<RadCheckBox>(options, Boxes[i]).Checked = chosen[i]; });
        User.Click(main, options, "SettingsOK");
        User.Until(main, () => !options.Visible);

        string file = User.On(main, () =>
        {
            Assert.True(UserProfile.Instance.SaveFile());
            return Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);
        });
        Assert.Contains("<UserProfile", File.ReadAllText(file));

        User.On(main, () =>
        {
            UserProfile.Instance.ChartOptions.IsAntiAliasAndShadows = !chosen[0]; // changed in memory only
            Assert.True(UserProfile.Instance.LoadFile(file));
            Assert.Equal(chosen[0], UserProfile.Instance.ChartOptions.IsAntiAliasAndShadows);
            Assert.Equal(chosen[1], UserProfile.Instance.StatisticsOptions.IgnorePausedCheck);
            Assert.Equal(chosen[2], UserProfile.Instance.ExportImport.ExportHtmlAutoCheck);
            Assert.Equal(chosen[5], UserProfile.Instance.DraveFenOnlineSettings.AutoUploadLTO);
        });

        options = Open();
        Assert.Equal(chosen, Shown(options));
        User.Click(main, options, "SettingsCancel");
    }

    [Fact]
    public void UserServerSettings_ReadFromTheProfile_ShowInTheOptions()
    {
        string file = User.On(main, () =>
        {
            UserProfile.Instance.UserServerSettings.UserServerOption = 3; // the IP address choice of the options (None, Local, ComputerName, IPAddress)
            UserProfile.Instance.UserServerSettings.UserServerIPAddress = "127.0.0.1";
            Assert.True(UserProfile.Instance.SaveFile());
            UserProfile.Instance.UserServerSettings.UserServerIPAddress = "";
            string path = Path.Combine(InternalConstants.RoamingPath, Resource.USER_PROFILE_FILENAME);
            Assert.True(UserProfile.Instance.LoadFile(path));
            return path;
        });
        Settings options = Open();
        Assert.True(User.On(main, () => User.Field<RadRadioButton>(options, "UserServerIPAddressRadio").IsChecked));
        Assert.Equal("127.0.0.1", User.On(main, () => User.Field<RadTextBox>(options, "UserServerIPAddressText").Text));
        User.Click(main, options, "SettingsCancel");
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
}
