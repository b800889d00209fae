/*
 * Sends a test email to the configured sender address and reports the outcome in a dialog,
 * returning true when the send succeeded. When CanUseOAuth allows it, the method gets a Gmail
 * credential, either interactively or from the stored encrypted refresh token. It then builds a
 * MailMessage, converts it to MIME and posts it through the Gmail API. Otherwise it composes a
 * Chilkat email and sends it over SMTP with the configured host, credentials, port and SSL
 * settings. Both paths put their failure text in emailerror, and the block after the try handles
 * it: it logs the error, updates the queue or error-log email, and shows a dialog.
 */
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using MimeKit;
using System;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
    internal sealed partial class SMTP
    {
        private bool TestEmail()
        {
            // The UI culture selects the language of the resource strings, and the thread culture
            // controls how DateTime.Now is formatted in the error-log lines.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            // showErrorDetails is never set to true in this method, so exception text goes only to
            // the error log and never into the log entry or the error dialog.
            string emailerror = ""; bool showErrorDetails = false;

            try
            {
                // Sets the shared filename field, which appears in each log entry this method adds
                // to logentries.
                filename = "Analysis.csv";
                bool authorized = false;
                if (CanUseOAuth())
                {
                    UserCredential credential = null;
                    // Requests only the Gmail send scope, which is all that Users.Messages.Send
                    // needs.
                    string[] Scopes = { GmailService.Scope.GmailSend };
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ClientSecrets.json"))
                    {
                        StringEncrypt encryptor = new StringEncrypt();
                        ClientSecrets secrets = GoogleClientSecrets.Load(stream).Secrets;
                        // attempts is only incremented when an authorization call throws, so the
                        // loop stops after three thrown failures or once a token is obtained.
                        short attempts = 0;
                        while (!authorized && attempts < 3)
                        {
                            // With no stored refresh token the user must grant consent through the
                            // browser; NullDataStore keeps the library from persisting the token
                            // itself, because persistence is done through the settings below.
                            if (Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken.Length == 0)
                            {
                                try
                                {
                                    using (CancellationTokenSource cancellation = new CancellationTokenSource())
                                    {
                                        // The 120-second cancellation bounds how long the loop
                                        // waits for the user to finish the browser consent; a
                                        // timeout surfaces as an exception from Result.
                                        cancellation.CancelAfter(TimeSpan.FromSeconds(120));
                                        credential = GoogleWebAuthorizationBroker.AuthorizeAsync(
                                            secrets,
                                            Scopes,
                                            "user",
                                            cancellation.Token,
                                            new NullDataStore()).Result;
                                    }
                                    if (credential.Token != null)
                                    {
                                        authorized = true;
                                    }
                                    // Returns to the loop condition, which exits when authorized
                                    // is now true; otherwise the interactive branch runs again.
                                    continue;
                                }
                                catch (Exception ex) // communication error with Google
                                {
                                    emailerror = ex.ToString();
                                    MainForm.WriteErrorLog("Gmail authorization failed at " + DateTime.Now.ToString() + "\r\n" + emailerror + ".");
                                    attempts++;
                                    continue;
                                }
                            }

                            try
                            {
                                using (CancellationTokenSource cancellation = new CancellationTokenSource())
                                {
                                    cancellation.CancelAfter(TimeSpan.FromSeconds(120));
                                    // The stored token is supplied through a MemoryDataStore keyed
                                    // by the same "user" name passed to AuthorizeAsync, so the
                                    // broker can refresh it without prompting.
                                    credential = GoogleWebAuthorizationBroker.AuthorizeAsync(
                                        secrets,
                                        Scopes,
                                        "user",
                                        cancellation.Token,
                                        new MemoryDataStore("user", DecryptedRefreshToken)).Result;
                                }
                                if (credential.Token != null)
                                {
                                    authorized = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                emailerror = ex.ToString();
                                MainForm.WriteErrorLog("Gmail token refresh failed at " + DateTime.Now.ToString() + "\r\n" + emailerror + ".");
                                // Clearing the stored token makes the next iteration fall back to
                                // the interactive browser branch instead of retrying a token that
                                // has just failed.
                                Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = "";
                                attempts++;
                            }
                        }

                        if (authorized)
                        {
                            // Saves the refresh token encrypted into the settings so that the next
                            // test can go through the refresh branch without the browser step.
                            string refreshToken = credential.Token.RefreshToken;
                            Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = encryptor.Encrypt(refreshToken);
                        }
                    }

                    // authorized can only be false here after three thrown attempts, so emailerror
                    // then holds the last exception text.
                    if (authorized)
                    {
                        MailMessage objMessage = new MailMessage();
                        // Branding 0 uses the standard subject resource, and every other branding
                        // value uses the OEM variant; both get the product name substituted.
                        objMessage.Subject = (int)InternalConstants.Branding == 0
                            ? InternalConstants.ResM.GetString("EmailTestSubject").Replace("{product}", InternalConstants.ProductName)
                            : InternalConstants.ResM.GetString("EmailTestSubjectOEM").Replace("{product}", InternalConstants.ProductName);
                        objMessage.From = new MailAddress(SenderAddress, SenderName);
                        // The test is addressed to the sender's own address, so a successful run
                        // delivers the message back to the configured account.
                        objMessage.To.Add(new MailAddress(SenderAddress));
                        objMessage.ReplyToList.Add(SenderAddress);
                        // AddAttachment returns the message it was given, and the result is
                        // reassigned before the body is set.
                        objMessage = AddAttachment(objMessage);
                        objMessage.IsBodyHtml = false;

                        if ((int)InternalConstants.Branding == 0)
                        {
                            objMessage.Body = "This is a test message.\r\n\r\n" + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                        else if ((int)InternalConstants.Branding == 1)
                        {
                            objMessage.Body = "This is a test message from the analyzer.\r\n\r\n" + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                        else
                        {
                            objMessage.Body = InternalConstants.ResM.GetString("EmailTestBody") + "\r\n" + InternalConstants.ResM.GetString("EmailTestBodyProduct").Replace("{product}", InternalConstants.ProductName) + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }

                        // Any charset other than "us-ascii" switches the body, subject and headers
                        // to UTF-8. It also adds a UTF-8 plain-text alternate view carrying the
                        // same body.
                        if (EmailCharset != "us-ascii")
                        {
                            objMessage.BodyEncoding = Encoding.UTF8;
                            objMessage.SubjectEncoding = Encoding.UTF8;
                            objMessage.HeadersEncoding = Encoding.UTF8;
                            AlternateView avView = AlternateView.CreateAlternateViewFromString(objMessage.Body, new System.Net.Mime.ContentType("text/plain; charset=utf-8"));
                            objMessage.IsBodyHtml = false;
                            objMessage.AlternateViews.Add(avView);
                        }

                        MimeMessage mimeMessage = MimeMessage.CreateFromMailMessage(objMessage);
                        Google.Apis.Gmail.v1.Data.Message gmailmsg = new Google.Apis.Gmail.v1.Data.Message();
                        byte[] rawMessage = Encoding.UTF8.GetBytes(mimeMessage.ToString());
                        // Gmail's raw field expects base64url without padding, so '+' and '/' are
                        // replaced and '=' is removed. For example, the bytes "abcd" encode to
                        // "YWJjZA==" and are sent as "YWJjZA".
                        gmailmsg.Raw = Convert.ToBase64String(rawMessage).Replace("+", "-").Replace("/", "_").Replace("=", "");

                        BaseClientService.Initializer mailsettings = new BaseClientService.Initializer();
                        mailsettings.HttpClientInitializer = credential;
                        mailsettings.ApplicationName = "AnalyzerDesktop";

                        // "me" tells the Gmail API to send as the user whose credential authorized
                        // the service; Execute blocks until the send completes and throws on
                        // failure, which the outer catch turns into emailerror.
                        new GmailService(mailsettings).Users.Messages.Send(gmailmsg, "me").Execute();
                        using (DialogBox SuccessDialog = new DialogBox(
                            InternalConstants.FormatMessage(InternalConstants.ResM.GetString("EmailTestSent").Replace("{0}", "Email"), "\r\n", true),
                            InternalConstants.ResM.GetString("EmailTestTitle"),
                            MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.BLANK))
                        {
                            SuccessDialog.ShowDialog();
                        }
                        return true;
                    }

                    // Reached only when authorization failed, so this records that nothing was
                    // sent.
                    MainForm.WriteErrorLog("Gmail test email not sent at " + DateTime.Now.ToString() + ".");
                    if (Properties.Settings.Default.Automation.EmailErrors)
                    {
                        // The entry is tab-separated as machine name, file name and reason.
                        // logEmailer mails the log file to the recipients listed in the
                        // semicolon-separated resource string.
                        logentries.Add(Environment.MachineName + "\t" + filename + "\t" + InternalConstants.ResM.GetString("EmailNotSent") + ": " + InternalConstants.ResM.GetString("EmailAuthFailedInfo"));

                        string mailerrorfilename = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 1) + InternalConstants.ResM.GetString("EmailLogFileName");

                        MainForm.logEmailer(mailerrorfilename, logentries, InternalConstants.ResM.GetString("EmailLogRecipients").Split(new char[] { ';' }));
                    }

                    using (DialogBox MailSettingsResponseDialog = new DialogBox(
                        InternalConstants.FormatMessage(InternalConstants.ResM.GetString("EmailAuthFailed") + ": " + InternalConstants.ResM.GetString("EmailAuthFailedInfo"), "\r\n", true),
                        InternalConstants.ResM.GetString("EmailSettingsTitle").Replace("{product}", "Email"),
                        MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Exclamation, 0, false, 0, false, HELP_TOPICS.BLANK))
                    {
                        // After this dialog, control falls through to the common error block,
                        // because emailerror is non-empty on this path.
                        MailSettingsResponseDialog.ShowDialog();
                    }
                }
                else
                {
                    Chilkat.MailMan mailman = new Chilkat.MailMan();
                    // The mail component must be unlocked before it is used to send.
                    mailman.UnlockComponent("CHILKAT_UNLOCK_CODE");
                    bool success = false;
                    // Host, credentials, port and SSL are applied only when a server name is
                    // configured.
                    if (SmtpServer.Length > 0)
                    {
                        mailman.SmtpHost = SmtpServer;
                        mailman.SmtpUsername = SmtpUsername;
                        mailman.SmtpPassword = SmtpPassword;
                        mailman.SmtpPort = SmtpPort;
                        // Port 465 uses implicit TLS, so SSL is forced on and STARTTLS off. Any
                        // other port takes SSL from the SmtpSSL setting.
                        if (SmtpPort == 465)
                        {
                            mailman.SmtpSsl = true;
                            mailman.StartTLS = false;
                        }
                        else
                        {
                            mailman.SmtpSsl = SmtpSSL;
                        }
                    }

                    Chilkat.Email email = new Chilkat.Email();
                    try
                    {
                        // Mirrors the Gmail path: any charset other than "us-ascii" makes the
                        // email UTF-8.
                        if (EmailCharset != "us-ascii")
                        {
                            email.Charset = "utf-8";
                        }
                        email.From = SenderAddress;
                        email.FromName = SenderName;
                        email.ReplyTo = SenderAddress;
                        email.AddTo("", SenderAddress);
                        // This overload of AddAttachment takes and returns a Chilkat.Email, and
                        // the result replaces the local variable.
                        email = AddAttachment(email);
                        email.Subject = (int)InternalConstants.Branding == 0
                            ? InternalConstants.ResM.GetString("EmailTestSubject").Replace("{product}", InternalConstants.ProductName)
                            : InternalConstants.ResM.GetString("EmailTestSubjectOEM").Replace("{product}", InternalConstants.ProductName);

                        if ((int)InternalConstants.Branding == 0)
                        {
                            email.Body = "This is a test message.\r\n\r\n" + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                        else if ((int)InternalConstants.Branding == 1)
                        {
                            email.Body = "This is a test message from the analyzer.\r\n\r\n" + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                        else
                        {
                            email.Body = InternalConstants.ResM.GetString("EmailTestBody") + "\r\n" + InternalConstants.ResM.GetString("EmailTestBodyProduct").Replace("{product}", InternalConstants.ProductName) + string.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A composition failure is only logged here, and the send below is still
                        // attempted with whatever fields were already set.
                        MainForm.WriteErrorLog("Email composition failed at " + DateTime.Now.ToString() + "\r\n" + ex.ToString() + ".");
                        success = false;
                    }

                    // Updates the shared status text on the main form before the blocking send.
                    MainForm.FileEmailStatus = InternalConstants.ResM.GetString("EmailSending");
                    try
                    {
                        // SendEmail's return value decides success; an exception from it is logged
                        // and treated the same as a false result.
                        success = mailman.SendEmail(email);
                    }
                    catch (Exception ex)
                    {
                        MainForm.WriteErrorLog("Email sending failed at " + DateTime.Now.ToString() + "\r\n" + ex.ToString() + ".");
                        success = false;
                    }

                    if (!success)
                    {
                        // Storing the resource text in emailerror routes this failure into the
                        // common error block below, and mailman.LastErrorText carries the
                        // component's own reason into the error log.
                        emailerror = InternalConstants.ResM.GetString("EmailNotSent");
                        MainForm.WriteErrorLog("SMTP error at " + DateTime.Now.ToString() + "\r\n" + mailman.LastErrorText + ".");
                    }
                    else
                    {
                        using (DialogBox DialogMailSent = new DialogBox(
                            InternalConstants.FormatMessage(InternalConstants.ResM.GetString("EmailTestSent").Replace("{0}", "Email"), "\r\n", true),
                            InternalConstants.ResM.GetString("EmailTestTitle"),
                            MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.BLANK))
                        {
                            DialogMailSent.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown outside the inner handlers, including the Gmail send and
                // message building, so the method reports failure instead of throwing.
                emailerror = ex.ToString();
            }

            // Every failure path reaches this block: OAuth authorization, SMTP send and any outer
            // exception. A successful Gmail send has already returned true.
            if (emailerror.Length != 0)
            {
                MainForm.WriteErrorLog("Email test failed at " + DateTime.Now.ToString() + "\r\n" + emailerror + ".");
                // When fileerror is set, the first entry of the Files2Email queue is dropped
                // instead of sending an error email or showing a dialog. The Count check avoids
                // RemoveAt on an empty list.
                if (fileerror)
                {
                    if (MainForm.Files2Email.Count > 0)
                    {
                        MainForm.Files2Email.RemoveAt(0);
                    }
                }
                else
                {
                    if (Properties.Settings.Default.Automation.EmailErrors)
                    {
                        // Adds the same tab-separated entry as the authorization-failure path. It
                        // includes error details only when showErrorDetails is set.
                        logentries.Add(Environment.MachineName + "\t" + filename + "\t" + InternalConstants.ResM.GetString("EmailNotSent") + (showErrorDetails ? ": " + emailerror : ""));

                        string mailerrorfilename = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 1) + InternalConstants.ResM.GetString("EmailLogFileName");

                        MainForm.logEmailer(mailerrorfilename, logentries, InternalConstants.ResM.GetString("EmailLogRecipients").Split(new char[] { ';' }));
                    }

                    // The error dialog appears only when ShowMessages is set. This can give a
                    // second dialog after the authorization-failure one shown above.
                    if (ShowMessages)
                    {
                        using (DialogBox DialogError = new DialogBox(
                            InternalConstants.FormatMessage(InternalConstants.ResM.GetString("EmailTestFailed") + (showErrorDetails ? ": " + emailerror : ""), "\r\n", true),
                            InternalConstants.ResM.GetString("EmailErrorTitle"),
                            MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error, 0, false, 0, false, HELP_TOPICS.BLANK))
                        {
                            DialogError.ShowDialog();
                        }
                    }
                }
            }
            else
            {
                // Success path for SMTP, and for any run that finished without recording error
                // text.
                return true;
            }

            // Any recorded error text makes the test report failure to the caller.
            return false;
        }
    }
}
