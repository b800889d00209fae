using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    // The members of SMTP that its other parts use (not in the first commit): the sender and server
    // come from the email settings (Properties.Settings.Default.Automation), as EmailSettings saves them.
    internal sealed partial class SMTP
    {
        internal static bool fileerror;
        internal static string filename = "";
        internal static List<string> logentries = new List<string>();
        internal bool Automation;
        internal bool ShowMessages = true;

        private static Automation Mail => Properties.Settings.Default.Automation;
        private string SenderAddress => Mail.EmailAddress ?? "";
        private string SenderName => Mail.EmailName ?? "";
        private string Recipients => Mail.EmailRecipients ?? "";
        private string SmtpServer => Mail.SMTPServer ?? "";
        private int SmtpPort => Mail.SMTPPort;
        private bool SmtpSSL => Mail.SMTPSSL;
        private string SmtpUsername => Mail.SMTPUserName ?? "";
        private string SmtpPassword => string.IsNullOrEmpty(Mail.SMTPPassword) ? "" : new StringEncrypt().CreateUnEncryptedString(Mail.SMTPPassword);
        private string DecryptedRefreshToken => new StringEncrypt().CreateUnEncryptedString(Mail.SMTPOAuth2RefreshToken ?? "");
        private string EmailCharset => UserProfile.Instance.CultureInfo == Singletons.Literals.Get(48461) ? "utf-8" : "us-ascii";
        private bool CanUseOAuth() => Mail.SMTPOAuth2;
        private bool Prompt() => ShowMessages;

        /// <summary>Sends the test message of the email settings window.</summary>
        internal bool SendSmtpEmail(Form owner) => TestEmail();

        /// <summary>Sends the head of the email queue (MainForm.Files2Email) without dialogs.</summary>
        internal void SendQueued()
        {
            ShowMessages = false;
            FileAutoEmail(this, new DoWorkEventArgs(null));
        }

        private static string[] RecipientList(string recipients) => recipients.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);

        private MailMessage AddRecipients(MailMessage message)
        {
            foreach (string address in RecipientList(Recipients)) message.To.Add(address.Trim());
            return message;
        }

        private Chilkat.Email AddRecipients(Chilkat.Email email)
        {
            foreach (string address in RecipientList(Recipients)) email.AddTo("", address.Trim());
            return email;
        }

        // The test message carries the error log, where there is one.
        private MailMessage AddAttachment(MailMessage message)
        {
            if (File.Exists(MainForm.ErrorLogPath)) message.Attachments.Add(new Attachment(MainForm.ErrorLogPath));
            return message;
        }

        private Chilkat.Email AddAttachment(Chilkat.Email email)
        {
            if (File.Exists(MainForm.ErrorLogPath)) email.AddFileAttachment(MainForm.ErrorLogPath);
            return email;
        }
    }
}
