using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraveFen.DorveLia;
using Telerik.WinControls.UI;
using Xunit;

// The test mail of the email settings (Options > Automation > Email settings) to a local SMTP
// server (Chilkat stand-in -> MailKit), the automatic email / FTP / cloud queue of the main window's
// send timer, and the cloud log-on (Online > Log On) against stubs/DraveFenOnlineServer run locally.
[Collection("Program")]
public class MailJobsTests : IDisposable
{
    readonly MainForm main;

    public MailJobsTests(ProgramRun run) { main = run.Main; }

    public void Dispose() => User.CloseDialogs(main);

    // The email settings window as the options' Email Settings button opens it (EmailSettings.EmailSettingsForm(),
    // modal), filled in as the user does. (The options window itself stops on hidden values: see OptionsJobsTests.)
    EmailSettings OpenEmailSettings(int port, string subject)
    {
        main.BeginInvoke(new Action(() =>
        {
            EmailSettings form = EmailSettings.EmailSettingsForm();
            form.Owner = main;
            form.ShowDialog();
            form.Dispose();
        }));
        EmailSettings email = User.WaitFor<EmailSettings>(main);
        User.On(main, () =>
        {
            User.Field<RadioButton>(email, "NoAuthRadio").Checked = true;
            User.Field<Control>(email, "SMTPServer").Text = "127.0.0.1";
            User.Field<Control>(email, "SMTPPort").Text = port.ToString();
            User.Field<CheckBox>(email, "SSLCheck").Checked = false;
            User.Field<Control>(email, "EmailSenderName").Text = "Cold Store 2";
            User.Field<Control>(email, "EmailAddress").Text = "coldstore@example.test";
            User.Field<Control>(email, "EmailRecipients").Text = "quality@example.test";
            User.Field<Control>(email, "EmailSubject").Text = subject;
        });
        return email;
    }

    [Fact]
    public void TestMail_FromTheEmailSettings_ReachesTheLocalSmtpServer()
    {
        using (LocalSmtp smtp = new LocalSmtp())
        {
            EmailSettings email = OpenEmailSettings(smtp.Port, "Readings %FILENAME%");
            User.Click(main, email, "SetttingsTestEmail");
            DialogBox sent = User.WaitFor<DialogBox>(main, d => d.Text.Contains("EmailTestTitle"), 30);
            User.Click(main, sent, "DialogOK");
            Assert.Equal(1, smtp.Count);
            var message = smtp.Messages[0];
            Assert.Contains("coldstore@example.test", message.From);
            Assert.Equal(new[] { "<coldstore@example.test>" }, message.To.ToArray()); // to the sender's own address
            Assert.Contains("This is a test message", message.Data); // the default brand's body
            Assert.Equal("127.0.0.1", User.On(main, () => UserProfile.Instance.Automation.SMTPServer)); // kept in the profile
        }
    }

    [Fact]
    public void TestMail_WithAnEmptySubject_IsRefusedWithAMessage_AndNothingIsSent()
    {
        using (LocalSmtp smtp = new LocalSmtp())
        {
            EmailSettings email = OpenEmailSettings(smtp.Port, "");
            User.Click(main, email, "SetttingsTestEmail");
            DialogBox refused = User.WaitFor<DialogBox>(main, d => d.Text.Contains("m3425"));
            Assert.Contains("NoEmailSubjectEM", User.On(main, () => User.Field<string>(refused, "message")));
            User.Click(main, refused, "DialogOK");
            Assert.Equal(0, smtp.Count);
        }
    }

    [Fact]
    public void EmailSettings_WithNameAndPasswordSignIn_KeepAShortPassword()
    {
        EmailSettings email = OpenEmailSettings(25, "Readings");
        User.On(main, () =>
        {
            User.Field<RadioButton>(email, "NamePassRadio").Checked = true;
            User.Field<Control>(email, "SMTPUserName").Text = "coldstore";
            User.Field<Control>(email, "SMTPPassword").Text = "cold123";
        });
        User.Click(main, email, "OKButton");
        Assert.NotEqual("", User.On(main, () => UserProfile.Instance.Automation.SMTPPassword));
        User.On(main, () => { var mail = UserProfile.Instance.Automation; mail.SMTPAuthenticate = false; mail.SMTPUserName = mail.SMTPPassword = ""; });
    }

    static string DataFile()
    {
        string file = Path.Combine(User.TempFolder(), "Freezer 4.ltd");
        File.WriteAllText(file, "readings");
        return file;
    }

    [Fact]
    public void AutomaticQueue_MailsCopiesAndUploadsTheQueuedFiles_OnTheSendTimer()
    {
        using (LocalSmtp smtp = new LocalSmtp())
        using (LocalCloud cloud = new LocalCloud("ann\tcold-chain\t9=Labs;7=Cold Chain\n"))
        {
            string file = DataFile();
            string ftpFolder = User.TempFolder();
            User.On(main, () =>
            {
                Automation mail = DraveFen.DorveLia.Properties.Settings.Default.Automation;
                mail.SMTPServer = "127.0.0.1"; mail.SMTPPort = (ushort)smtp.Port; mail.SMTPSSL = false; mail.SMTPOAuth2 = false; mail.SMTPUserName = "";
                mail.EmailAddress = "coldstore@example.test"; mail.EmailRecipients = "quality@example.test"; mail.EmailSubject = "Download %FILENAME%";
                mail.EmailPDFFile = mail.EmailMacFile = mail.EmailLTFile = mail.EmailCSVFile = mail.EmailTextFile = mail.EmailHtmlFile = false;
                UserProfile profile = UserProfile.Instance;
                profile.Automation.AutoEmail = true; profile.Automation.AutoFTP = true;
                profile.Automation.FTPMethod = 0; profile.Automation.FTPFolder = ftpFolder; // no FTP server: a copy to the folder
                DraveFenOnlineSettings online = profile.DraveFenOnlineSettings;
                online.Enabled = true; online.DraveFenOnlineAutoUploadCheck = true; online.ServerAddress = cloud.Address;
                online.UserName = "ann"; online.SavePassword = true; online.DefaultTeamId = 7;
                online.Password = Convert.ToBase64String(new StringEncrypt().EncryptStringAES("cold-chain"));
                DraveFenOnline.LTOUser = null; DraveFenOnline.CurrentTeam = null; DraveFenOnline.NextTry = DateTime.MinValue; // not logged on: the timer logs on
                MainForm.Files2Email.Add(Output.FormEmailGenSubject(file, InternalConstants.DefaultTempDateFormat, "Freezers"));
                MainForm.Files2Upload.Add(file);
                MainForm.Files2LTO.Add(file);
            });
            User.Until(main, () => MainForm.Files2Email.Count + MainForm.Files2Upload.Count + MainForm.Files2LTO.Count == 0, 60, "the queues never emptied");
            Assert.Equal(1, smtp.Count);
            Assert.Contains("Subject: Download Freezer 4", smtp.Messages[0].Data);
            Assert.Contains("<quality@example.test>", smtp.Messages[0].To);
            Assert.True(File.Exists(Path.Combine(ftpFolder, "Freezer 4.ltd")));
            Assert.Equal("readings", File.ReadAllText(Path.Combine(cloud.Folder, "uploads", "7", "Freezer 4.ltd")));
        }
    }

    // File > Send (MainForm.SendMail): exports the files the email settings choose beside the document, then
    // CreateEmail hands the document to the user's mail program (xdg-email), played here by a script that
    // writes down what it is given; no setting sends it by SMTP. (File > Upload stays off: SetupControls
    // disables it in every case.) The export's name is made of Properties.Resources texts (each its own name).
    [Fact]
    public void SendMail_ExportsTheChosenCsv_AndHandsTheDocumentToTheMailProgram()
    {
        string dir = User.TempFolder(), bin = User.TempFolder(), handed = Path.Combine(bin, "handed");
        File.WriteAllText(Path.Combine(bin, "xdg-email"), "#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + handed + "'\n");
        System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-email")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            Document doc = User.DocumentWindow(main, Path.Combine(dir, "Freezer 5.ltd"));
            File.WriteAllText(doc.DocumentName, "readings");
            User.On(main, () =>
            {
                for (int i = 0; i < 2; i++) doc.ProductInfo.Readings.Add(new DraveFen.SDK.DraveFenIO.SensorReading { TimeStamp = new DateTime(2024, 1, 1, 0, i, 0), Reading = { 5 + i } });
                Automation mail = UserProfile.Instance.Automation;
                mail.EmailPDFFile = mail.EmailLTFile = mail.EmailHtmlFile = mail.EmailTextFile = false;
                mail.EmailCSVFile = true;
            });
            User.Click(main, main, "MainMenuSend");
            User.Until(main, () => File.Exists(handed) && File.ReadAllText(handed).EndsWith("\n"), 20, "the mail program was not started");
            Assert.Equal(3, File.ReadAllLines(dir + "SlashFreezer 5FileExtensionDraveFenFileC.csv").Length); // a heading line and the two readings
            Assert.Equal(new[] { "--subject", "Freezer 5", "--attach", doc.DocumentName }, File.ReadAllLines(handed));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            User.On(main, () => { UserProfile.Instance.Automation.EmailCSVFile = false; });
            User.CloseWindows(main);
        }
    }

    UserLogon CloudLogon(string user, string password)
    {
        UserLogon[] open = User.On(main, () => Application.OpenForms.OfType<UserLogon>().ToArray());
        User.Click(main, main, "MainMenuLTOLogon");
        UserLogon dialog = User.WaitFor<UserLogon>(main, f => !open.Contains(f));
        User.On(main, () =>
        {
            User.Field<TextBox>(dialog, "user").Text = user;
            User.Field<TextBox>(dialog, "password").Text = password;
            ((Button)dialog.AcceptButton).PerformClick();
        });
        return dialog;
    }

    [Fact]
    public void CloudLogon_RefusesAWrongPasswordWithTheServicesAnswer_ThenListsTheTeams_AndRenewsAnExpiredToken()
    {
        using (LocalCloud cloud = new LocalCloud("ann\tcold-chain\t7=Cold Chain;9=Labs\n"))
        {
            User.On(main, () => { InternalConstants.LTOAPIURL = cloud.Address; UserProfile.Instance.DraveFenOnlineSettings.SavePassword = true; }); // as the options save them
            Assert.True(User.On(main, () => User.Field<RadMenuItem>(main, "MainMenuLTOLogon").Enabled));
            CloudLogon("ann", "guess");
            DialogBox error = User.WaitFor<DialogBox>(main, d => User.Field<string>(d, "message") == "Unknown user or wrong password.");
            User.Click(main, error, "DialogOK");
            User.Until(main, () => !error.Visible);
            Assert.Null(DraveFenOnline.LTOUser);

            CloudLogon("ann", "cold-chain");
            RadMenuItem teams = User.Field<RadMenuItem>(main, "MainMenuTeams");
            User.Until(main, () => teams.Items.Count == 2, 20, "no teams listed");
            Assert.Equal(new[] { "Cold Chain", "Labs" }, User.On(main, () => teams.Items.Cast<RadMenuItem>().Select(i => i.Text).ToArray()));
            Assert.True(User.On(main, () => User.Field<RadMenuItem>(main, "MainMenuLTOLogoff").Enabled));
            Assert.False(User.On(main, () => User.Field<RadMenuItem>(main, "MainMenuLTOLogon").Enabled));

            // A team picked once the token ran out: the password saved at log-on logs on again first.
            User.On(main, () => { DraveFenOnline.TokenExpiry = DateTime.UtcNow.AddMinutes(-1); });
            main.BeginInvoke(new Action(() => ((RadMenuItem)teams.Items[1]).PerformClick()));
            User.Until(main, () => DraveFenOnline.CurrentTeam.TeamNumber == 9 && DraveFenOnline.TokenExpiry > DateTime.UtcNow, 20, "no new token");
        }
    }
}
