using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Xunit;
[Collection("Program")]
public class ZzProbeJobsTests
{
    readonly MainForm main;
    public ZzProbeJobsTests(ProgramRun run) { main = run.Main; }
    static string Texts(Control c) => c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Texts));
    [Fact]
    public void Probe()
    {
        string r = "";
        foreach (string n in new[] { "MainMenuDownload", "MainMenuConfigure", "MainMenuQuickReconfigure", "MainMenuWizard", "MainMenuHibernate", "MainMenuProfiles" })
        {
            try
            {
                User.Click(main, main, n);
                for (int i = 0; i < 30; i++)
                {
                    Thread.Sleep(300);
                    string forms = User.On(main, () => string.Join(" || ", Application.OpenForms.Cast<Form>().Where(f => f != main && f.Visible).Select(f => f.GetType().Name + (f.Modal ? "(M)" : "") + ": " + Texts(f).Replace("\n", " ").Substring(0, Math.Min(300, Texts(f).Length)))));
                    if (i % 5 == 4 || forms.Contains("DialogBox")) { r += n + " t=" + i + " " + forms + "\n"; if (forms.Contains("DialogBox")) break; }
                }
            }
            catch (Exception x) { r += n + " EXC " + x.ToString().Substring(0, 800) + "\n"; }
            User.CloseDialogs(main);
            Thread.Sleep(500);
            User.CloseDialogs(main);
        }
        System.IO.File.WriteAllText("/tmp/h37x/probe2.txt", r);
    }
}
