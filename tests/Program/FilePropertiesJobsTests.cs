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

    [Fact]
    public void Properties_WithNoDocumentOpen_ShowsNothing()
    {
        run.Run(() => { foreach (DockWindow w in main.DocumentDock.DockWindows.ToArray()) w.Close(); }, () => main.DocumentDock.ActiveWindow == null, 30);
        User.Click(main, main, "MainMenuFileProperties");
        Assert.False(User.Shows<FileProperties>(main, 3));
    }
}
