using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Google.Apis.Auth.OAuth2;

namespace DraveFen.Email
{
    // Namespace that Settings.ExportEvents and MainForm.DocumentChanged import; the email classes stand in DraveFen.DorveLia.
}

namespace DraveFen.DorveLia
{
    // Email, FTP and log helpers that the first commit's files call and lack, written from their callers.

    /// <summary>Encrypts the stored passwords and tokens for the current user (DPAPI).</summary>
    internal class StringEncrypt
    {
        internal byte[] EncryptStringAES(string text) => ProtectedData.Protect(Encoding.UTF8.GetBytes(text ?? ""), null, DataProtectionScope.CurrentUser);
        internal string DecryptStringAES(byte[] data) => Encoding.UTF8.GetString(ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser));
        internal string Encrypt(string text) => Convert.ToBase64String(EncryptStringAES(text));

        /// <summary>The plain text, or "" when the text was not encrypted here.</summary>
        internal string CreateUnEncryptedString(string text)
        {
            try { return DecryptStringAES(Convert.FromBase64String(text)); }
            catch (Exception) { return ""; }
        }
    }

    /// <summary>Gmail sign-in: the credential of this run and the receiver of the browser's answer.</summary>
    internal static class OAuthForm
    {
        internal static UserCredential Cred;
        internal static ICodeReceiver CodeReceiver => new LocalServerCodeReceiver();
    }

    /// <summary>The automatic email queue (MainForm.Files2Email).</summary>
    internal static class Email
    {
        internal static Task SendEmail() => Task.Run(() => new SMTP().SendQueued());
    }

    internal static partial class Utilities
    {
        internal static string TimeStamp() => DateTime.Now.ToString(InternalConstants.WindowsCulture);
        internal static bool isNull(object value) => value == null;
        internal static bool isValid(object value) => value != null;
        internal static bool isEnabled(bool value) => value;

        /// <summary>Writes the header line and the entries (one a line) to the log file.</summary>
        internal static void WriteLogFile(string path, List<string> entries, string[] header)
        {
            File.WriteAllLines(path, new[] { string.Join(",", header) }.Concat(entries));
        }
    }

    public partial class MainForm
    {
        internal static string ErrorLogPath => Path.Combine(string.IsNullOrEmpty(Properties.Settings.Default.LogFolder) ? InternalConstants.DataPath ?? Path.GetTempPath() : Properties.Settings.Default.LogFolder, "ErrorLog.txt");

        internal static void WriteErrorLog(string text)
        {
            try { File.AppendAllText(ErrorLogPath, text + Environment.NewLine); }
            catch (Exception) { }
        }

        /// <summary>Writes the log entries to the file and mails it to the recipients through the email settings' server.</summary>
        internal static void logEmailer(string path, List<string> entries, string[] recipients)
        {
            File.WriteAllLines(path, entries);
            Automation mail = Properties.Settings.Default.Automation;
            Chilkat.MailMan mailMan = new Chilkat.MailMan { SmtpHost = mail.SMTPServer ?? "", SmtpPort = mail.SMTPPort, SmtpSsl = mail.SMTPSSL, SmtpUsername = mail.SMTPUserName ?? "" };
            if (!string.IsNullOrEmpty(mail.SMTPPassword)) mailMan.SmtpPassword = new StringEncrypt().CreateUnEncryptedString(mail.SMTPPassword);
            Chilkat.Email email = new Chilkat.Email { Subject = Path.GetFileName(path), From = mail.EmailAddress ?? "", FromName = mail.EmailName ?? "", Body = Path.GetFileName(path) };
            foreach (string recipient in recipients) email.AddTo("", recipient);
            email.AddFileAttachment(path);
            if (!mailMan.SendEmail(email)) WriteErrorLog(mailMan.LastErrorText);
        }

        /// <summary>The subject tags of the email settings: "text;tag" at even places, each followed by its tag.</summary>
        internal static List<string> GetEmailSubjects()
        {
            List<string> subjects = new List<string>();
            foreach (string tag in EmailSubjectTags)
            {
                subjects.Add(InternalConstants.ResM.GetString(tag.Trim('%')) + ";" + tag);
                subjects.Add(tag);
            }
            return subjects;
        }

        internal static readonly string[] EmailSubjectTags = { "%FILENAME%", "%DATE%", "%PROFILE%" };

        /// <summary>Opens a new message in the user's mail program with the active document's files attached (xdg-email).</summary>
        private void CreateEmail()
        {
            try
            {
                string name = (string)Invoke(new Func<string>(() => ((DocumentBase)((Telerik.WinControls.UI.Docking.HostWindow)DocumentDock.ActiveWindow).Content).DocumentName));
                string arguments = "--subject \"" + Path.GetFileNameWithoutExtension(name) + "\"";
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(name), Path.GetFileNameWithoutExtension(name) + ".*")) arguments += " --attach \"" + file + "\"";
                System.Diagnostics.Process.Start("xdg-email", arguments);
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex.ToString());
            }
        }

        internal void SaveSettings() { UserProfile.Instance.SaveFile(); }

        /// <summary>The email or FTP settings changed: the upload commands follow them.</summary>
        internal void ContactConfigChange() => SetupControls(false);
    }
}
