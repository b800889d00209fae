// Stand-in for Chilkat's mail component (Chilkat.MailMan, Chilkat.Email), which no registry serves:
// the members the program calls; sending is handed on to MailKit's SMTP client.
using System;
using System.Collections.Generic;
using System.Text;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    public class Email
    {
        internal readonly List<MailboxAddress> To = new List<MailboxAddress>();
        internal readonly List<string> Files = new List<string>();
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string From { get; set; } = "";
        public string FromName { get; set; } = "";
        public string ReplyTo { get; set; } = "";
        public string Charset { get; set; } = "us-ascii";

        public bool AddTo(string friendlyName, string emailAddress)
        {
            To.Add(new MailboxAddress(friendlyName ?? "", emailAddress));
            return true;
        }

        public string AddFileAttachment(string path)
        {
            Files.Add(path);
            return System.IO.Path.GetFileName(path);
        }

        internal MimeMessage ToMime()
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(FromName ?? "", From));
            if (!string.IsNullOrEmpty(ReplyTo)) message.ReplyTo.Add(MailboxAddress.Parse(ReplyTo));
            message.To.AddRange(To);
            message.Subject = Subject;
            var builder = new BodyBuilder { TextBody = Body };
            foreach (string file in Files) builder.Attachments.Add(file);
            message.Body = builder.ToMessageBody();
            if (!string.Equals(Charset, "us-ascii", StringComparison.OrdinalIgnoreCase))
                foreach (MimePart part in message.BodyParts) if (part is TextPart text) text.SetText(Encoding.GetEncoding(Charset), text.Text);
            return message;
        }
    }

    public class MailMan
    {
        public string SmtpHost { get; set; } = "";
        public int SmtpPort { get; set; } = 25;
        public string SmtpUsername { get; set; } = "";
        public string SmtpPassword { get; set; } = "";
        public bool SmtpSsl { get; set; }
        public bool StartTLS { get; set; }
        public string LastErrorText { get; private set; } = "";

        /// <summary>The stand-in holds no licence: no code unlocks it.</summary>
        public bool UnlockComponent(string unlockCode)
        {
            LastErrorText = "No licence for the unlock code.";
            return false;
        }

        public bool SendEmail(Email email)
        {
            try
            {
                using (var client = new SmtpClient())
                {
                    var security = SmtpSsl ? SecureSocketOptions.SslOnConnect : StartTLS ? SecureSocketOptions.StartTls : SecureSocketOptions.StartTlsWhenAvailable;
                    client.Connect(SmtpHost, SmtpPort, security);
                    if (!string.IsNullOrEmpty(SmtpUsername)) client.Authenticate(SmtpUsername, SmtpPassword ?? "");
                    client.Send(email.ToMime());
                    client.Disconnect(true);
                }
                LastErrorText = "";
                return true;
            }
            catch (Exception ex)
            {
                LastErrorText = ex.ToString();
                return false;
            }
        }
    }
}
