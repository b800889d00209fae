using System;
using System.Linq;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// Job 10 with no logger attached (the FTDI stand-in reports no device): Logger > Download, Configure and
// Hibernate run their scans through the SDK and find nothing.
[Collection("Program")]
public class DeviceJobsTests : IDisposable
{
    readonly MainForm main;

    public DeviceJobsTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    [Fact]
    public void Download_WithNoLoggerAttached_FindsNoInterface_AndOpensNoDownload()
    {
        User.Click(main, main, "MainMenuDownload");
        Assert.False(User.Shows<Downloader>(main, 5));
        Assert.Empty(User.On(main, () => InterfaceController.Instance.Interfaces.ToArray()));
    }

    [Fact]
    public void Hibernate_WithNoLoggerAttached_ListsTheSdksDeviceNotFound()
    {
        User.Click(main, main, "MainMenuHibernate");
        HibernateForm form = User.WaitFor<HibernateForm>(main);
        RadGridView units = User.Field<RadGridView>(form, "UnitsGrid");
        Assert.Equal(1, User.On(main, () => units.Rows.Count)); // the DEVICE_NOT_FOUND row (its resource text)
        User.Click(main, form, "HibernateButton"); // hibernates what is attached: nothing
        User.Until(main, () => units.Rows.Count == 1);
        Assert.Equal("", User.On(main, () => Convert.ToString(units.Rows[0].Cells[1].Value)));
        User.On(main, () => form.Hide());
    }

    [Fact]
    public void Configure_WithNoLoggerAttached_OpensTheConfigureWindow_WithNoLoggerListed()
    {
        User.Click(main, main, "MainMenuConfigure");
        ConfigForm form = User.WaitFor<ConfigForm>(main, null, 30);
        System.Threading.Thread.Sleep(3000); // a scan of the interfaces
        Assert.Empty(User.On(main, () => InterfaceController.Instance.Interfaces.ToArray()));
        Assert.True(User.On(main, () => form.Visible));
    }
}
