using System;
using System.Linq;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Xunit;
[Collection("Program")]
public class ZzProbeJobsTests
{
    readonly MainForm main;
    public ZzProbeJobsTests(ProgramRun run) { main = run.Main; }
    [Fact]
    public void Probe()
    {
        string s = User.On(main, () =>
        {
            var logon = User.Field<ToolStripMenuItem>(main, "MainMenuLogon");
            var server = User.Field<ToolStripMenuItem>(main, "ServerMenuMain");
            string r = "logon.Enabled=" + logon.Enabled + " owner=" + logon.Owner?.GetType().Name + " ownerEnabled=" + logon.Owner?.Enabled + " parent=" + logon.GetCurrentParent()?.GetType().Name + " server.Enabled=" + server.Enabled;
            foreach (string n in new[] { "MainMenuOptions", "MainMenuDownload", "MainMenuConfigure", "MainMenuQuickReconfigure", "MainMenuWizard", "MainMenuHibernate", "MainMenuProfiles", "MainMenuLTOLogon", "MainMenuAbout", "MainMenuDockAll", "MainMenuCloseAll", "MainMenuHelpTopics" })
                r += "\n" + n + "=" + User.Field<ToolStripMenuItem>(main, n).Enabled;
            return r + "\nDB=" + UserProfile.Instance.DatabasePath + "\nforms=" + string.Join(",", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name));
        });
        System.IO.File.WriteAllText("/tmp/h37x/probe.txt", s);
    }
}
