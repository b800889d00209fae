using System;
using System.IO;
using System.Linq;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// Help > Check for Updates reads the update file from the update site whose address the
// settings give (Program.Main: Settings.UpdateURL -> InternalConstants.PrimaryUpdateURL); here the
// site is a small local one.
[Collection("Program")]
public class UpdatesJobsTests : IDisposable
{
    readonly MainForm main;

    public UpdatesJobsTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    string Check(LocalSite site, string file)
    {
        User.On(main, () => InternalConstants.PrimaryUpdateURL = site.Address + file);
        User.Click(main, main, "MainMenuCheckUpdates");
        Updates window = User.WaitFor<Updates>(main);
        RadTextBox feedback = User.Field<RadTextBox>(window, "Feedback");
        User.Until(main, () => feedback.Text.EndsWith("\r\n"), 30, "the update check never ended");
        return User.On(main, () => feedback.Text);
    }

    [Fact]
    public void CheckForUpdates_ReadsTheVersionFileFromTheLocalUpdateSite()
    {
        string roaming = User.On(main, () => InternalConstants.RoamingPath);
        string versionFile = Path.Combine(roaming, "analyzerversion.txt");
        File.Delete(versionFile);
        using (LocalSite site = new LocalSite())
        {
            site.Pages["/update.txt"] = "<Version>99.0.0\n<Download>" + site.Address + "setup.exe?v=99\n<Web>" + site.Address + "\n<URLList>" + site.Address + "analyzerfws.txt\n<OptionalURLs>" + site.Address + "analyzeropfws.txt\n";
            site.Pages["/analyzerfws.txt"] = "fw1.hex\nfw2.hex\n"; // the firmware lists, a file a line
            site.Pages["/analyzeropfws.txt"] = "op1.hex\nop2.hex\n";
            foreach (string fw in new[] { "fw1", "fw2", "op1", "op2" }) site.Pages["/" + fw + ".hex"] = fw;
            string feedback = Check(site, "update.txt");
            Assert.Equal(new[] { "fw1.hex", "fw2.hex", "op1.hex", "op2.hex" }, User.On(main, () => InternalConstants.FirmwareFiles.Select(f => f.FileName).ToArray()));
            Assert.Contains("/update.txt", site.Asked);
            Assert.DoesNotContain("VUPD11", feedback); // no failure reported
            Assert.Equal(site.Pages["/update.txt"], File.ReadAllText(versionFile)); // kept in the profile folder
            // A newer version: Download fetches the setup in the background, then offers to install it.
            site.Pages["/setup.exe"] = new string('x', 3145729);
            Updates window = User.WaitFor<Updates>(main);
            RadButton download = User.Field<RadButton>(window, "DownloadButton");
            User.Until(main, () => download.Visible, 30, "Download was never offered"); // shown after the feedback line
            User.On(main, () => download.PerformClick());
            User.Until(main, () => download.Enabled, 30, "the setup was never offered");
            Assert.Equal("VUPD7", User.On(main, () => download.Text));
            Assert.Equal(3145729, new FileInfo(Path.Combine(roaming, "setup.exe")).Length);
        }
    }

    [Fact]
    public void CheckForUpdates_WithNoVersionFileOnTheSite_ReportsTheFailureAndLogsIt()
    {
        string roaming = User.On(main, () => InternalConstants.RoamingPath);
        string log = Path.Combine(roaming, "updates.log");
        File.Delete(log);
        using (LocalSite site = new LocalSite())
        {
            string feedback = Check(site, "missing.txt");
            Assert.Contains("VUPD11", feedback); // the failure text (its resource name)
            Assert.Contains("Exception encountered while checking for updates", File.ReadAllText(log));
        }
    }

    [Fact]
    public void Download_OfTheSetup_KeepsTheUsersProfileInTheProfileFolder()
    {
        string roaming = User.On(main, () => InternalConstants.RoamingPath);
        string profile = Path.Combine(roaming, Resource.USER_PROFILE_FILENAME), setup = Path.Combine(roaming, "setup.exe");
        Assert.True(User.On(main, () => UserProfile.Instance.SaveFile()) && File.Exists(profile));
        File.Delete(setup); // a setup downloaded before is installed at once (and the program closed)
        using (LocalSite site = new LocalSite())
        {
            site.Pages["/update.txt"] = "<Version>99.0.0\n<Download>" + site.Address + "setup.exe?v=99\n";
            site.Pages["/setup.exe"] = new string('x', 3145729);
            Check(site, "update.txt");
            RadButton download = User.Field<RadButton>(User.WaitFor<Updates>(main), "DownloadButton");
            User.Until(main, () => download.Visible, 30, "Download was never offered");
            User.On(main, () => download.PerformClick());
            User.Until(main, () => download.Enabled, 30, "the setup was never offered");
        }
        File.Delete(setup);
        Assert.True(File.Exists(profile), "the user's profile was deleted with the download");
    }
}
