using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Xunit;

// Job 8: File > Properties and File > Digital Signatures of the active document window.
[Collection("Program")]
public class FilePropertiesJobsTests : IDisposable
{
    readonly MainForm main;
    readonly ProgramRun run;

    public FilePropertiesJobsTests(ProgramRun run) { this.run = run; main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    void OpenCsv()
    {
        string file = Path.Combine(User.TempFolder(), "walk-in.csv");
        File.WriteAllLines(file, new[] { "Time,Temperature", "2024-01-10 08:00:00,4", "2024-01-10 08:10:00,5", "2024-01-10 08:20:00,6" });
        run.Run(() => main.GetType().GetMethod("OpenFilesList", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { new List<string> { file } }),
            () => main.DocumentDock.DockWindows.OfType<HostWindow>().Any(w => w.Content is Document d && d.DocumentName == file), 90);
        Assert.True(run.On(() => main.DocumentDock.DockWindows.OfType<HostWindow>().Any(w => w.Content is Document d && d.DocumentName == file)), "the CSV file did not open");
        run.Run(() => main.DocumentDock.ActivateWindow(main.DocumentDock.DockWindows.OfType<HostWindow>().First(w => w.Content is Document d && d.DocumentName == file)));
    }

    [Fact]
    public void Properties_AndDigitalSignatures_OpenAtTheirPage_AnUnsignedFileShowsOneEmptyRow()
    {
        OpenCsv();
        User.Click(main, main, "MainMenuFileProperties");
        FileProperties properties = User.WaitFor<FileProperties>(main);
        RadPageView pages = User.Field<RadPageView>(properties, "FilePropertiesPages");
        Assert.Same(User.Field<RadPageViewPage>(properties, "Properties"), User.On(main, () => pages.SelectedPage));
        Assert.True(User.On(main, () => User.Field<RadGridView>(properties, "PropertiesList").Rows.Count) > 0);
        User.On(main, () => properties.Close());

        User.Click(main, main, "MainMenuDigitalSignatures");
        FileProperties signatures = User.WaitFor<FileProperties>(main, f => f != properties);
        pages = User.Field<RadPageView>(signatures, "FilePropertiesPages");
        Assert.Same(User.Field<RadPageViewPage>(signatures, "DigitalSignatures"), User.On(main, () => pages.SelectedPage));
        Assert.Equal(1, User.On(main, () => User.Field<RadGridView>(signatures, "DigitalSignList").Rows.Count)); // the placeholder row
        User.On(main, () => signatures.Close());
    }

    [Fact]
    public void Properties_WithNoDocumentOpen_ShowsNothing()
    {
        run.Run(() => { foreach (DockWindow w in main.DocumentDock.DockWindows.ToArray()) w.Close(); }, () => main.DocumentDock.ActiveWindow == null, 30);
        User.Click(main, main, "MainMenuFileProperties");
        Assert.False(User.Shows<FileProperties>(main, 3));
    }
}
