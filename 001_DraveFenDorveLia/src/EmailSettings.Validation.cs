using System;
using System.Net.Mail;

namespace DraveFen.DorveLia
{
    // The members of the email settings window that its callers use and the first commit lacks.
    public partial class EmailSettings
    {
        internal static EmailSettings EmailSettingsForm() => new EmailSettings();

        /// <summary>Checks the sender and the recipients; errortext lists what is wrong.</summary>
        private bool EmailSettingsValid()
        {
            errortext = "";
            if (!IsAddress(EmailAddress.Text)) errortext += InternalConstants.ResM.GetString("InvalidRecipientEM") + "\r\n";
            bool recipientsValid = EmailRecipients.Text.Trim().Length > 0;
            foreach (string recipient in EmailRecipients.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)) recipientsValid &= IsAddress(recipient);
            if (!recipientsValid) errortext += InternalConstants.ResM.GetString("NoEmailRecipientsEM") + "\r\n";
            if (EmailSubject.Text.Trim().Length == 0) errortext += InternalConstants.ResM.GetString("NoEmailSubjectEM") + "\r\n";
            RecipientsInvalid.Visible = !recipientsValid;
            return errortext.Length == 0;
        }

        private static bool IsAddress(string text)
        {
            try { return new MailAddress(text.Trim()).Address == text.Trim(); }
            catch (FormatException) { return false; }
        }

        /// <summary>Adds the sender's own address to the recipients.</summary>
        private void AddRecipient_Click(object sender, EventArgs e)
        {
            if (EmailAddress.Text.Trim().Length == 0 || EmailRecipients.Text.Contains(EmailAddress.Text.Trim())) return;
            EmailRecipients.Text = EmailRecipients.Text.Trim().Length == 0 ? EmailAddress.Text.Trim() : EmailRecipients.Text.TrimEnd(';', ' ') + ";" + EmailAddress.Text.Trim();
        }
    }
}
