using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// Windows laid out from their .resx (and Page Setup from its designer code) show each control
// inside the window, as the program opens them.
[Collection("Program")]
public class WindowLayoutTests : IDisposable
{
    readonly MainForm main;

    public WindowLayoutTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    /// <summary>Fails naming each shown control (at any depth) whose bounds leave the window's client area.</summary>
    static void AssertInside(Form window)
    {
        IEnumerable<Control> Shown(Control c) => c.Controls.Cast<Control>().Where(x => x.Visible).SelectMany(x => new[] { x }.Concat(Shown(x)));
        string[] outside = User.On(window, () => Shown(window)
            .Select(c => (c, r: window.RectangleToClient(c.Parent.RectangleToScreen(c.Bounds))))
            .Where(x => !window.ClientRectangle.Contains(x.r)).Select(x => x.c.Name + " " + x.r).ToArray());
        Assert.True(outside.Length == 0, window.Name + " " + window.ClientSize + ": " + string.Join("; ", outside));
    }

    /// <summary>The window of type T once shown, after its Shown handler (queued before this read) has run.</summary>
    T Opened<T>() where T : Form
    {
        T window = User.WaitFor<T>(main);
        User.On(main, () => { });
        return window;
    }

    [Fact]
    public void MessageUpdatesAndPageSetup_ShowEachControlInsideTheWindow()
    {
        // A message: a file to open that does not exist (MainForm.OpenFilesList).
        MethodInfo open = typeof(MainForm).GetMethod("OpenFilesList", BindingFlags.Instance | BindingFlags.NonPublic);
        User.On(main, () => main.BeginInvoke((Action)(() => open.Invoke(main, new object[] { new List<string> { Path.Combine(Path.GetTempPath(), "missing-h27a.dat") } }))));
        AssertInside(Opened<DialogBox>());
        User.CloseDialogs(main);

        // Help > Check for Updates, the site's version not newer than the program's.
        using (LocalSite site = new LocalSite())
        {
            site.Pages["/update.txt"] = "<Version>0.0.0\n<Download>" + site.Address + "setup.exe?v=0\n";
            User.On(main, () => InternalConstants.PrimaryUpdateURL = site.Address + "update.txt");
            User.Click(main, main, "MainMenuCheckUpdates");
            Updates updates = Opened<Updates>();
            RadTextBox feedback = User.Field<RadTextBox>(updates, "Feedback");
            User.Until(main, () => feedback.Text.EndsWith("\r\n"), 30, "the update check never ended");
            Assert.Contains("VUPD4", User.On(main, () => feedback.Text)); // up to date
            Assert.False(User.On(main, () => User.Field<RadButton>(updates, "DownloadButton").Visible));
            AssertInside(updates);
        }
        User.CloseDialogs(main);

        // File > Page Setup.
        User.Click(main, main, "MainMenuPageSetup");
        AssertInside(Opened<PrintPageSettings>());
    }
}
