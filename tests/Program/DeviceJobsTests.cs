using System;
using System.Linq;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// Job 10 with no logger attached (the FTDI stand-in reports no device): Logger > Download and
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
}
