using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using Xunit;

// Theme selection, window management (choose window, dock all, close all), help, about box, agreement.
[Collection("Program")]
public class ShellJobsTests : IDisposable
{
    readonly MainForm main;
    readonly ProgramRun run;

    public ShellJobsTests(ProgramRun run) { this.run = run; main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    [Fact]
    public void Start_ShowsTheMainWindow_WithNoMessageBeforeIt()
    {
        Assert.Empty(run.StartDialogs);
        Assert.Equal(8, User.On(main, () => UserProfile.Instance.RecentListSize)); // the new profile's defaults (UserProfile.Reset)
    }

    [Fact]
    public void AHandlersException_ShowsTheExceptionDialog_AndContinueKeepsTheMainWindow()
    {
        // The Options button, clicked with the mouse (its messages go through the window's message handling,
        // Mono's XplatUI): building the options window stops on a hidden value (README). ProgramRun answers Continue.
        ToolStrip strip = User.Field<ToolStrip>(main, "CommandStripUserIcons");
        System.Drawing.Rectangle button = User.On(main, () => User.Field<ToolStripItem>(main, "MenuStripOptions").Bounds);
        Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
        MethodInfo send = xplat.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
        IntPtr at = (IntPtr)(((button.Top + 5) << 16) | (button.Left + 5));
        int continued = run.Continued;
        User.On(main, () =>
        {
            foreach (int message in new[] { 0x200, 0x201, 0x202 }) // WM_MOUSEMOVE, WM_LBUTTONDOWN, WM_LBUTTONUP
                send.Invoke(null, new object[] { strip.Handle, Enum.ToObject(msg, message), (IntPtr)(message == 0x201 ? 1 : 0), at });
        });
        Assert.True(run.Continued > continued); // the dialog showed and was answered, inside the click
        Assert.True(User.On(main, () => main.Visible && !main.IsDisposed));
    }

    [Fact]
    public void ThemeSelection_AppliesTheChosenTheme_AndKeepsItInTheProfile()
    {
        User.On(main, () => UserProfile.Instance.CurrentTheme = "VisualStudio");
        ToolStripItem silver = User.Field<ToolStripItem>(main, "silverToolStripMenuItem");
        User.On(main, () => silver.PerformClick());
        // The item's text is matched against the theme names of the resources; a text that matches
        // none (as here: the resources hold no theme names) selects the program's own theme.
        Assert.Equal("DraveFen", User.On(main, () => UserProfile.Instance.CurrentTheme));
        Assert.Equal("DraveFen", Telerik.WinControls.ThemeResolutionService.ApplicationThemeName);
        User.On(main, InternalConstants.WriteThemeSettings); // what closing the window keeps
        Assert.Equal("DraveFen", User.On(main, () => UserProfile.Instance.CurrentTheme));
    }

    [Fact]
    public void WindowMenu_ListsChoosesDocksAndClosesTheDocumentWindows()
    {
        Document[] docs = new[] { "w1.dat", "w2.dat", "w3.dat" }.Select(n => User.DocumentWindow(main, n)).ToArray();
        try
        {
            RadMenuItem list = User.Field<RadMenuItem>(main, "MainMenuCurrentWindows");
            Assert.True(User.On(main, () => User.Field<RadMenuItem>(main, "WindowMenuMain").Enabled));
            Assert.Equal(new[] { "w1.dat", "w2.dat", "w3.dat" }, User.On(main, () => list.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            User.On(main, () => ((ToolStripItem)list.Items[0]).PerformClick()); // choose the first window
            Assert.Same(docs[0], User.On(main, () => ((HostWindow)main.DocumentDock.ActiveWindow).Content));
            User.On(main, () => main.DocumentDock.DockWindows[1].DockState = DockState.Floating);
            User.On(main, () => User.Field<RadMenuItem>(main, "MainMenuDockAll").PerformClick());
            Assert.All(User.On(main, () => main.DocumentDock.DockWindows.Select(w => w.DockState).ToArray()), s => Assert.Equal(DockState.TabbedDocument, s));
            // RemoveAllDocuments closes every window but the first (its loop stops above index 0) and empties the list.
            User.On(main, () => User.Field<RadMenuItem>(main, "MainMenuCloseAll").PerformClick());
            Assert.Equal(new Control[] { docs[0] }, User.On(main, () => main.DocumentDock.DockWindows.Select(w => ((HostWindow)w).Content).ToArray()));
            Assert.Equal(0, User.On(main, () => list.Items.Count));
        }
        finally { User.CloseWindows(main); }
    }

    [Fact]
    public void Escape_ClosesTheActiveDocumentWindow_AndKeepsTheMainWindow()
    {
        try
        {
            User.DocumentWindow(main, "esc.dat");
            MethodInfo key = typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            User.On(main, () => key.Invoke(main, new object[] { Message.Create(main.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero), Keys.Escape }));
            Assert.True(User.On(main, () => main.Visible && !main.IsDisposed));
            Assert.Equal(0, User.On(main, () => main.DocumentDock.DockWindows.Count));
        }
        finally { User.CloseWindows(main); }
    }

    [Fact]
    public void AboutBox_ShowsTheProgramsVersion_AndOpensOnce()
    {
        User.Click(main, main, "MainMenuAbout");
        AboutBox about = User.WaitFor<AboutBox>(main);
        Version version = typeof(MainForm).Assembly.GetName().Version;
        string number = version.Major + "." + version.Minor + "." + version.Build;
        Assert.EndsWith(" - " + number, User.On(main, () => about.Text));
        Assert.Equal("Version " + number, User.On(main, () => User.Field<Label>(about, "VersionLabel").Text));
        Assembly program = typeof(MainForm).Assembly; // the product, company and copyright that the build file declares
        Assert.Equal(program.GetCustomAttribute<AssemblyProductAttribute>().Product, User.On(main, () => User.Field<Label>(about, "ProductLabel").Text));
        Assert.Equal(program.GetCustomAttribute<AssemblyCompanyAttribute>().Company, User.On(main, () => User.Field<Label>(about, "CompanyLabel").Text));
        Assert.Equal(program.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright, User.On(main, () => User.Field<Label>(about, "CopyrightLabel").Text));
        User.Click(main, main, "MainMenuAbout"); // a second click raises the same window
        User.Until(main, () => Application.OpenForms.OfType<AboutBox>().Count() == 1 && about.Visible);
    }

    [Fact]
    public void Agreement_YesFollowsItsTickBox_AndAnswersYes()
    {
        Agreement agreement = null;
        main.BeginInvoke(new Action(() =>
        {
            agreement = new Agreement("AgreementText", "Server agreement", "I agree");
            agreement.ShowDialog(main);
        }));
        agreement = User.WaitFor<Agreement>(main);
        RadButton yes = User.Field<RadButton>(agreement, "AgreeYes");
        RadCheckBox tick = User.Field<RadCheckBox>(agreement, "AgreementCheck");
        Assert.Equal("Server agreement", User.On(main, () => agreement.Text));
        Assert.Equal("I agree", User.On(main, () => tick.Text));
        User.On(main, () => tick.Checked = true);
        Assert.True(User.On(main, () => yes.Enabled));
        User.On(main, () => tick.Checked = false);
        Assert.False(User.On(main, () => yes.Enabled));
        User.On(main, () => tick.Checked = true);
        User.On(main, () => yes.PerformClick());
        Assert.Equal(DialogResult.Yes, User.On(main, () => agreement.DialogResult));
    }

    [Fact]
    public void SetupInstructions_UnderCamlogBranding_ShowTheBatteryStepInTheHelpLabel()
    {
        BRANDING branding = InternalConstants.Branding;
        var loggers = User.On(main, () => BaseForm.loggers);
        QuickConfigForm form = User.On(main, () => new QuickConfigForm()); // a configure window
        try
        {
            string help = User.On(main, () =>
            {
                var logger = new InterfaceProduct();
                BaseForm.loggers = new List<InterfaceProduct> { logger };
                InternalConstants.Branding = BRANDING.CAMLOG;
                var interfaces = new RadScrollablePanel();
                foreach (string name in new[] { "USB1", "USB2" }) // two interfaces, the first selected; no device: the battery light is up
                    interfaces.PanelContainer.Controls.Add(new ConfigureControl { InterfaceText = name, InterfaceSN = logger.ProductInfo.SerialNumber, Selected = name == "USB1" });
                var panel = new RadScrollablePanel();
                try { form.DisplayFormControls(panel, interfaces, null); }
                catch (ArgumentOutOfRangeException) { } // the settings control below the help label has a tab index of 0, 2 too few to find its place
                return panel.Controls.OfType<RadLabel>().First().Text;
            });
            Assert.Equal(string.Join(" ", InternalConstants.ResM.GetString("BatteryPart"), "USB1", InternalConstants.ResM.GetString("Done"), "to continue"), help);
        }
        finally { User.On(main, () => { form.Dispose(); BaseForm.loggers = loggers; InternalConstants.Branding = branding; }); }
    }
}
