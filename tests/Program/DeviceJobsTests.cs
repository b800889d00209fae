using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.Enumerations;
using FTD2XX_NET;
using Telerik.WinControls.UI;
using Xunit;

// The device jobs with no logger attached (the FTDI stand-in reports no device; its driver answers, so the cradle scan's
// USB pass runs, up to the SDK's choice of port type, a hidden value), and recover with the stand-in
// playing a logger in its boot loader. The wizard and quick reconfigure paint their steps grid and stop
// before any device (README).
[Collection("Program")]
public class DeviceJobsTests : IDisposable
{
    readonly MainForm main;
    readonly ProgramRun run;

    public DeviceJobsTests(ProgramRun run) { this.run = run; main = run.Main; }

    /// <summary>Paints the window's steps grid (its cell formatting sets each cell's font).</summary>
    void PaintStepsGrid(Form form) => User.On(main, () =>
    {
        RadGridView grid = User.Field<RadGridView>(form, "ConfigWizardStepsGrid");
        using (Bitmap b = new Bitmap(grid.Width, grid.Height)) grid.DrawToBitmap(b, new Rectangle(0, 0, grid.Width, grid.Height));
    });

    [Fact]
    public void Wizard_PaintsItsStepsGrid_ThenItsOwnScanStopsOnTheStepTimersHiddenInterval()
    {
        var before = User.On(main, () => BaseForm.loggers);
        User.Click(main, main, "MainMenuWizard");
        // Showing runs StartWizard: the wizard's CheckInterfaces makes a fresh logger list, then sets the step timer's interval (a hidden value, 0)
        var stop = Assert.Throws<System.Reflection.TargetInvocationException>(() => User.Until(main, () => false, 10)).InnerException;
        Assert.IsType<ArgumentOutOfRangeException>(stop);
        Assert.Contains("WizardForm.CheckInterfaces", stop.StackTrace);
        WizardForm form = User.WaitFor<WizardForm>(main);
        try
        {
            PaintStepsGrid(form);
            Assert.NotSame(before, Assert.IsType<List<InterfaceProduct>>(User.On(main, () => BaseForm.loggers)));
            Thread.Sleep(2000); // the step timer stays off: no tick, no box
            Assert.False(User.On(main, () => User.Field<System.Windows.Forms.Timer>(form, "stepcomplete").Enabled));
            Assert.DoesNotContain(User.On(main, () => Application.OpenForms.Cast<Form>().ToArray()), f => f.GetType().Name == "MessageBoxForm");
        }
        finally { User.On(main, () => form.Hide()); }
    }

    [Fact]
    public void QuickReconfigure_PaintsItsStepsGrid_ThenConfigureStopsOnAStepCellItsGridLacks()
    {
        int faults = run.Faults.Count;
        User.Click(main, main, "MainMenuQuickReconfigure");
        QuickConfigForm form = User.WaitFor<QuickConfigForm>(main);
        PaintStepsGrid(form);
        Assert.Equal(faults, run.Faults.Count);
        User.Click(main, form, "ConfigureNextButton");
        // CheckInterfaces sets Rows[0].Cells[4] of the grid that InitialGrid binds to two columns (status, step): both first-commit code
        var stop = Assert.Throws<System.Reflection.TargetInvocationException>(() => User.Until(main, () => false, 10));
        Assert.IsType<ArgumentOutOfRangeException>(stop.InnerException);
        User.Click(main, form, "ConfigureCancelButton");
        User.Until(main, () => !form.Visible);
        User.Until(main, () => form.IsDisposed); // the step timer's next tick closes the window
    }

    [Fact]
    public void QuickConfigure_FinishedScreen_WithOnlyTheStatusLabel_IsShownAsFinished()
    {
        QuickConfigForm form = User.On(main, () => new QuickConfigForm());
        var loggers = User.On(main, () => BaseForm.loggers);
        try
        {
            User.On(main, () =>
            {
                BaseForm.loggers = new List<InterfaceProduct>(); // a scan that found no logger
                foreach (string step in new[] { "DisplayConfiguringText", "DisplayConfiguredText" }) // the status label alone, then the finished text
                    typeof(QuickConfigForm).GetMethod(step, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, null);
            });
            Assert.Equal(1, User.On(main, () => form.MainScrollPanel.PanelContainer.Controls.Count));
            Assert.True(User.On(main, () => User.Field<RadButton>(form, "ConfigureAgainButton").Enabled));
        }
        finally { User.On(main, () => { form.Dispose(); BaseForm.loggers = loggers; }); }
    }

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
    public void AutomaticDownload_SwitchedOn_WithNoLoggerAttached_FindsNoInterface()
    {
        RadToggleButton toggle = User.Field<RadToggleButton>(main, "AutoDownloadToggle");
        User.On(main, () => toggle.ToggleState = ToggleState.On);
        try
        {
            Assert.True(User.On(main, () => InterfaceController.Instance.GetVolume())); // the user's setting
            Assert.False(User.Shows<Downloader>(main, 6)); // the detection timers' passes find nothing
            Assert.Empty(User.On(main, () => InterfaceController.Instance.Interfaces.ToArray()));
        }
        finally { User.On(main, () => toggle.ToggleState = ToggleState.Off); }
        Assert.False(User.On(main, () => InterfaceController.Instance.GetVolume()));
    }

    [Fact]
    public void Profiles_ListsTheUsersProfileFile_AndSaveWritesItBack()
    {
        string file = Path.Combine(User.TempFolder(), "profiles.xml");
        File.WriteAllText(file, "<ArrayOfLoggerProfile />"); // the user's profile file, holding no profile
        User.On(main, () => UserProfile.Instance.ProfileFile = file);
        User.Click(main, main, "MainMenuProfiles");
        Profiles form = User.WaitFor<Profiles>(main);
        RadGridView grid = User.Field<RadGridView>(form, "ProfilesGrid");
        Assert.Equal(file, User.On(main, () => User.Field<RadTextBox>(form, "ProfileFileName").Text));
        Assert.Equal(3, User.On(main, () => grid.Columns.Count)); // description, model, protected
        Assert.Equal(0, User.On(main, () => grid.Rows.Count));
        File.Delete(file);
        User.Click(main, form, "ProfilesSave");
        User.Until(main, () => !form.Visible);
        Assert.Contains("<ArrayOfLoggerProfile", File.ReadAllText(file));
    }

    [Fact]
    public void Recover_ALoggerInItsBootLoader_IsToldToStartItsApplication()
    {
        var logger = new FTDI.FT_DEVICE_INFO_NODE { SerialNumber = "BOOT1", Description = "logger", ID = 0x04036014, LocId = 90 };
        var frames = new List<string>();
        bool stop = false;
        int seen = FTDI.Written.Count;
        var device = new Thread(() => // answers Identify with boot mode 1, firmware 7, boot loader 3; any other frame with 0
        {
            for (; !stop; Thread.Sleep(5))
                lock (FTDI.Written)
                    if (FTDI.Written.Count > seen)
                    {
                        byte[] frame = FTDI.Written.Skip(seen).ToArray();
                        seen = FTDI.Written.Count;
                        frames.Add(BitConverter.ToString(frame));
                        lock (FTDI.Queued) foreach (byte b in frame[0] == 0x4C ? new byte[] { 1, 7, 3 } : new byte[] { 0 }) FTDI.Queued.Enqueue(b);
                    }
        }) { IsBackground = true };
        FTDI.Devices.Add(logger);
        device.Start();
        try
        {
            User.On(main, () => main.ShowRecoverWindow()); // as the configure windows' Recover buttons do
            RecoverForm form = User.WaitFor<RecoverForm>(main);
            User.Click(main, form, "RecoverButton");
            UpdateControl updater = User.Field<UpdateControl>(form, "Updater");
            User.Until(main, () => updater.Finished);
            Assert.Equal(new[] { "4C", "45", "43-00" }, frames); // identify, board details, restart into the application
            User.On(main, () => form.Close());
        }
        finally
        {
            stop = true;
            FTDI.Devices.Remove(logger);
        }
    }

    [Fact]
    public void WaitForRelease_WhileAnInterfaceThreadIsActive_WaitsUntilItEnds()
    {
        var busy = new AttachedInterface { ThreadActive = true };
        var watch = System.Diagnostics.Stopwatch.StartNew();
        bool released = User.On(main, () =>
        {
            InterfaceController.Instance.Interfaces.Add(busy);
            new Thread(() => { Thread.Sleep(300); busy.ThreadActive = false; }) { IsBackground = true }.Start();
            try { return InterfaceController.WaitForRelease(); }
            finally { InterfaceController.Instance.Interfaces.Remove(busy); }
        });
        Assert.True(released);
        Assert.True(watch.ElapsedMilliseconds >= 250, watch.ElapsedMilliseconds + " ms");
    }
}
