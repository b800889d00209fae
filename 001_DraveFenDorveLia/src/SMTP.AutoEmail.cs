/*
 * Emails the first entry queued in MainForm.Files2Email, as a BackgroundWorker job. The entry is
 * split into a source path and a subject. The code may wait for a PDF output to appear, then sends
 * by one of two routes: the Gmail API with an OAuth2 refresh token kept encrypted in settings, or
 * a Chilkat SMTP send. Each attachment comes from an Automation settings flag and is built from
 * the source path with its extension swapped. The error text gathered in str then picks either
 * error logging with an error dialog or success logging with a dialog and removal from the queue.
 */
using Chilkat;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using DraveFen;
using DraveFen.DorveLia;
using MimeKit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Telerik.WinControls;
namespace DraveFen.DorveLia
{
    internal sealed partial class SMTP
	{
		/// <summary>
		/// Runs on a worker thread and reports through MainForm.FileEmailStatus, the error log and
		/// the static SMTP.logentries rather than through e.Result; MainForm.EmailActive is cleared
		/// when it finishes.
		/// </summary>
		private void FileAutoEmail(object sender, DoWorkEventArgs e)
		{
            // Both cultures are set at the start because a worker thread need not carry the UI
            // thread's settings, and the resource lookups and DateTime.ToString calls below depend
            // on them.
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;
            // An empty queue sets a status message and clears EmailActive, then returns before any
            // send is attempted.
            if (MainForm.Files2Email.Count == 0)
			{
				MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(137504));
				MainForm.EmailActive = false;
				return;
			}
			// str holds the most recent error text; a non-empty value at the end sends control
			// into the error branch, so each failure path below must assign it to be reported.
			string str = "";
			// While showDetails is false, the log-file entry and the dialog text below leave out
			// str, though the error log still records it.
			bool showDetails = false;
			// Set only when OAuth authorization ends without success; it picks a separate status
			// message in the error branch.
			bool gmailFailed = false;
			// Static flag reset on each run; it is set when a requested attachment file is missing
			// and decides later whether the queue entry is dropped.
			DraveFen.DorveLia.SMTP.fileerror = (false);
			try
			{
				MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(137533));
				// Only the head of the queue is handled per run. It is removed at the end only on
				// success or on a missing-file error; any other failure leaves it queued.
				string text = MainForm.Files2Email[0];
				MainForm.DelayCount = 0;
				string[] separators = new string[1];
				separators[0] = Literals.Get(24102);
				// Element 0 of the split entry is the source file path and element 1 is used as
				// the subject.
				string[] array2 = text.Split(separators, StringSplitOptions.None);
				FILE_TYPE file_TYPE = FILE_TYPE.Standard;
				// value is the source path without its extension. For "C:\Data\run1.xyz" it joins
				// "C:\Data", the Literals.Get(22559) separator and "run1". Each attachment path is
				// value plus an extension.
				string value = string.Concat(Path.GetDirectoryName(array2[0]), Literals.Get(22559), Path.GetFileNameWithoutExtension(array2[0]));
				DraveFen.DorveLia.SMTP.filename = Path.GetFileNameWithoutExtension(array2[0]);
				// The deadline is taken in UTC so that local clock shifts do not lengthen or
				// shorten the twelve-hour wait.
				DateTime dateTime = DateTime.UtcNow + TimeSpan.FromHours(12.0);
				if (Properties.Settings.Default.Automation.EmailPDFFile)
				{
					// Polls once a second until the PDF exists or the deadline passes. On timeout
					// the loop simply exits, and the PDF step below then records the file as
					// missing.
					while (!File.Exists(value + Literals.Get(18636)))
					{
						if (DateTime.UtcNow > dateTime)
						{
							break;
						}
						System.Threading.Thread.Sleep(1000);
					}
				}
				// The source extension picks FILE_TYPE, which later chooses the extension tried
				// for the LT attachment; any other extension stays Standard.
				if (Path.GetExtension(array2[0]).ToLower() == Literals.Get(22805))
				{
					file_TYPE = FILE_TYPE.LTTransparent;
				}
				if (Path.GetExtension(array2[0]).ToLower() == Literals.Get(42032))
				{
					file_TYPE = FILE_TYPE.Serial;
				}
				bool authorized = false;
				bool sent = false;
				// The Gmail API route is taken when CanUseOAuth allows it; otherwise the Chilkat
				// SMTP route in the else branch is used.
				if (this.CanUseOAuth())
				{
					UserCredential cred = OAuthForm.Cred;
					string[] scopes = new string[1];
					scopes[0] = GmailService.Scope.GmailSend;
					string[] array3 = scopes;
					// The client-secrets JSON is read from an embedded resource and disposed in
					// the finally below. It is rewound on each loop pass because
					// GoogleClientSecrets.Load reads it to the end.
					System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Literals.Get(134244));
					try
					{
						StringEncrypt encrypt = new StringEncrypt();
						short attempts = 0;
						// Loops until authorization succeeds or three attempts have failed with an
						// exception.
						while (!authorized && attempts < 3)
						{
							if (stream != null)
								stream.Position = 0;
							// With no stored refresh token, a full interactive authorization runs
							// against a NullDataStore, so the library keeps nothing. The new
							// refresh token is encrypted and saved in settings instead.
							if (Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken.Length == 0)
							{
								try
								{
									CancellationTokenSource cancellation = new CancellationTokenSource();
									try
									{
										// The 60-second cancellation limits how long the blocking
										// .Result waits on the code receiver; a cancellation or a
										// failure shows up as an exception caught below.
										cancellation.CancelAfter(TimeSpan.FromSeconds(60.0));
										cred = GoogleWebAuthorizationBroker.AuthorizeAsync(GoogleClientSecrets.Load(stream).Secrets, array3, Literals.Get(134378), cancellation.Token, new NullDataStore(), OAuthForm.CodeReceiver).Result;
									}
									finally
									{
										if (cancellation != null)
										{
											cancellation.Dispose();
										}
									}
									if (cred.Token != null)
									{
										authorized = true;
										string value2 = cred.Token.RefreshToken.ToString();
										Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = encrypt.Encrypt(value2);
									}
									// continue goes back to the loop test, which ends the loop
									// once authorized is true.
									continue;
								}
								catch (Exception ex)
								{
									// The failure is written to the error log and counts as one of
									// the three attempts.
									str = ex.ToString();
									string[] logParts = new string[5];
									logParts[0] = Literals.Get(137562);
									logParts[1] = DateTime.Now.ToString();
									logParts[2] = Literals.Get(4113);
									logParts[3] = str;
									logParts[4] = Literals.Get(4178);
									MainForm.WriteErrorLog(string.Concat(logParts));
									attempts++;
									continue;
								}
							}
							// With a stored token, the broker is given a MemoryDataStore seeded
							// with DecryptedRefreshToken under the same user key, so it starts
							// from that token rather than an empty store.
							try
							{
								CancellationTokenSource cancellation2 = new CancellationTokenSource();
								try
								{
									cancellation2.CancelAfter(TimeSpan.FromSeconds(60.0));
									cred = GoogleWebAuthorizationBroker.AuthorizeAsync(GoogleClientSecrets.Load(stream).Secrets, array3, Literals.Get(134378), cancellation2.Token, new MemoryDataStore(Literals.Get(134378), this.DecryptedRefreshToken), OAuthForm.CodeReceiver).Result;
								}
								finally
								{
									if (cancellation2 != null)
									{
										cancellation2.Dispose();
									}
								}
								if (cred.Token != null)
								{
									authorized = true;
								}
							}
							catch (Exception ex2)
							{
								str = ex2.ToString();
								string[] logParts2 = new string[5];
								logParts2[0] = Literals.Get(134492);
								logParts2[1] = DateTime.Now.ToString();
								logParts2[2] = Literals.Get(4113);
								logParts2[3] = str;
								logParts2[4] = Literals.Get(4178);
								MainForm.WriteErrorLog(string.Concat(logParts2));
								// Clearing the stored token sends the next pass into the
								// interactive branch above.
								Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = "";
								attempts++;
							}
						}
						if (authorized)
						{
							// The refresh token held by the credential is encrypted again and
							// saved, so settings follow whatever token the broker ended with.
							string value3 = cred.Token.RefreshToken.ToString();
							Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = encrypt.Encrypt(value3);
							try
							{
								string text2;
								// The message is built with System.Net.Mail types and turned into
								// MIME by MimeKit before it goes to the Gmail API.
								MailMessage mailMessage = new MailMessage();
								mailMessage.Subject = array2[1];
								mailMessage.From = new MailAddress(this.SenderAddress, this.SenderName);
								mailMessage.ReplyToList.Add(this.SenderAddress);
								mailMessage = this.AddRecipients(mailMessage);
								mailMessage.IsBodyHtml = true;
								// Picks the body: OEM branding uses a fixed literal; the culture
								// matching Literals.Get(48461) gets UTF-8 encodings and an HTML
								// alternate view; any other culture gets HTML-encoded text. Each
								// version appends the assembly version.
								if (InternalConstants.Branding == BRANDING.OEM)
								{
									mailMessage.Body = Literals.Get(137181) + string.Format(Literals.Get(57800), Assembly.GetExecutingAssembly().GetName().Version.ToString());
								}
								else if (UserProfile.Instance.CultureInfo == Literals.Get(48461))
								{
									mailMessage.Body = InternalConstants.ResM.GetString(Literals.Get(135139)).Replace(Literals.Get(14765), InternalConstants.ProductName) + string.Format(Literals.Get(57800), Assembly.GetExecutingAssembly().GetName().Version.ToString());
									mailMessage.SubjectEncoding = System.Text.Encoding.UTF8;
									mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
									mailMessage.HeadersEncoding = System.Text.Encoding.UTF8;
									AlternateView avHtml = AlternateView.CreateAlternateViewFromString(mailMessage.Body, new System.Net.Mime.ContentType(Literals.Get(134628)));
									mailMessage.IsBodyHtml = true;
									mailMessage.AlternateViews.Add(avHtml);
								}
								else
								{
									mailMessage.Body = HttpUtility.HtmlEncode(InternalConstants.ResM.GetString(Literals.Get(135139)).Replace(Literals.Get(14765), InternalConstants.ProductName) + string.Format(Literals.Get(57800), Assembly.GetExecutingAssembly().GetName().Version.ToString()));
								}
								// Each enabled flag attaches value plus its extension when the
								// file exists. Otherwise fileerror is set and str is overwritten,
								// so when several files are missing, only the last one checked is
								// named.
								if (Properties.Settings.Default.Automation.EmailPDFFile)
								{
									text2 = value + Literals.Get(18636);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(18636).Substring(1).ToUpper());
									}
								}
								if (Properties.Settings.Default.Automation.EmailMacFile)
								{
									text2 = value + Literals.Get(37259);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment2 = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment2);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(37259).Substring(1).ToUpper());
									}
								}
								// The LT extension defaults to Literals.Get(17593), or uses the
								// source's own extension for LTTransparent and Serial. If that
								// file is absent, value plus Literals.Get(22805) is tried before
								// it counts as a file error.
								if (Properties.Settings.Default.Automation.EmailLTFile)
								{
									string text3 = Literals.Get(17593);
									if (file_TYPE == FILE_TYPE.LTTransparent)
									{
										text3 = Literals.Get(22805);
									}
									else if (file_TYPE == FILE_TYPE.Serial)
									{
										text3 = Literals.Get(42032);
									}
									text2 = value + text3;
									string path = value + Literals.Get(22805);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment3 = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment3);
									}
									else if (File.Exists(path))
									{
										System.Net.Mail.Attachment attachment3 = new System.Net.Mail.Attachment(path);
										mailMessage.Attachments.Add(attachment3);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), text3.Substring(1).ToUpper());
									}
								}
								if (Properties.Settings.Default.Automation.EmailCSVFile)
								{
									text2 = value + Literals.Get(42047);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment4 = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment4);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42047).Substring(1).ToUpper());
									}
								}
								if (Properties.Settings.Default.Automation.EmailTextFile)
								{
									text2 = value + Literals.Get(42056);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment5 = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment5);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42056).Substring(1).ToUpper());
									}
								}
								if (Properties.Settings.Default.Automation.EmailHtmlFile)
								{
									text2 = value + Literals.Get(42067);
									if (File.Exists(text2))
									{
										System.Net.Mail.Attachment attachment6 = new System.Net.Mail.Attachment(text2);
										mailMessage.Attachments.Add(attachment6);
									}
									else
									{
										DraveFen.DorveLia.SMTP.fileerror = (true);
										str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42067).Substring(1).ToUpper());
									}
								}
								MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(40517));
								MimeMessage message = MimeMessage.CreateFromMailMessage(mailMessage);
								Google.Apis.Gmail.v1.Data.Message message2 = new Google.Apis.Gmail.v1.Data.Message();
								byte[] s = System.Text.Encoding.UTF8.GetBytes(message.ToString());
								// Gmail's Raw field takes base64url-encoded message text; these
								// Replace calls adjust the standard base64 output of
								// Convert.ToBase64String to match.
								message2.Raw = Convert.ToBase64String(s).Replace(Literals.Get(134675), Literals.Get(346)).Replace(Literals.Get(37286), Literals.Get(18602)).Replace(Literals.Get(119701), "");
								BaseClientService.Initializer initializer = new BaseClientService.Initializer();
								initializer.HttpClientInitializer = cred;
								initializer.ApplicationName = Literals.Get(134678);
								// Execute sends synchronously; an API error throws into the catch
								// below. On this route success is judged only by str staying
								// empty.
								new GmailService(initializer).Users.Messages.Send(message2, Literals.Get(134709)).Execute();
							}
							catch (Exception ex3)
							{
								string[] logParts3 = new string[5];
								logParts3[0] = Literals.Get(134714);
								logParts3[1] = DateTime.Now.ToString();
								logParts3[2] = Literals.Get(4113);
								logParts3[3] = ex3.ToString();
								logParts3[4] = Literals.Get(4178);
								MainForm.WriteErrorLog(string.Concat(logParts3));
								// Setting str sends this run into the error branch at the end, and
								// the entry stays queued because fileerror is not set here.
								str = ex3.ToString();
								sent = false;
							}
						}
						else
						{
							// After three failed attempts the stored token is cleared and
							// gmailFailed is set, while str keeps the last exception text for the
							// error branch.
							Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = "";
							gmailFailed = true;
						}
					}
					finally
					{
						if (stream != null)
						{
							stream.Dispose();
						}
					}
				}
				else
				{
					// Chilkat route. Server, credentials and port are applied only when an SMTP
					// server is set in the Automation settings.
					Chilkat.MailMan mailMan = new Chilkat.MailMan();
					mailMan.UnlockComponent(Literals.Get(42194));
					if (Properties.Settings.Default.Automation.SMTPServer.Length > 0)
					{
						mailMan.SmtpHost = this.SmtpServer;
						mailMan.SmtpUsername = this.SmtpUsername;
						mailMan.SmtpPassword = this.SmtpPassword;
						mailMan.SmtpPort = this.SmtpPort;
						// Port 465 forces implicit SSL and turns STARTTLS off, since TLS on that
						// port starts at connect time; other ports follow the SmtpSSL setting.
						if (this.SmtpPort == 465)
						{
							mailMan.SmtpSsl = true;
							mailMan.StartTLS = false;
						}
						else
						{
							mailMan.SmtpSsl = this.SmtpSSL;
						}
					}
					Chilkat.Email email = new Chilkat.Email();
					string text2;
					// An exception while filling the headers or body is logged but leaves str
					// unchanged, so attaching and sending still go ahead with the fields already
					// set.
					try
					{
						email.Subject = array2[1];
						email.From = this.SenderAddress;
						email.FromName = this.SenderName;
						email.ReplyTo = this.SenderAddress;
						email = this.AddRecipients(email);
						// The culture that matches Literals.Get(48461) also sets an explicit
						// charset on the Chilkat email.
						if (UserProfile.Instance.CultureInfo == Literals.Get(48461))
						{
							email.Charset = Literals.Get(133567);
						}
						if (InternalConstants.Branding == BRANDING.OEM)
						{
							email.Body = Literals.Get(137181) + string.Format(Literals.Get(57800), Assembly.GetExecutingAssembly().GetName().Version.ToString());
						}
						else
						{
							email.Body = InternalConstants.ResM.GetString(Literals.Get(135139)).Replace(Literals.Get(14765), InternalConstants.ProductName) + string.Format(Literals.Get(57800), Assembly.GetExecutingAssembly().GetName().Version.ToString());
						}
					}
					catch (Exception ex4)
					{
						string[] logParts4 = new string[5];
						logParts4[0] = Literals.Get(133915);
						logParts4[1] = DateTime.Now.ToString();
						logParts4[2] = Literals.Get(4113);
						logParts4[3] = ex4.ToString();
						logParts4[4] = Literals.Get(4178);
						MainForm.WriteErrorLog(string.Concat(logParts4));
						sent = false;
					}
					if (Properties.Settings.Default.Automation.EmailPDFFile)
					{
						text2 = value + Literals.Get(18636);
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(18636).Substring(1).ToUpper());
						}
					}
					if (Properties.Settings.Default.Automation.EmailMacFile)
					{
						text2 = value + Literals.Get(37259);
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(37259).Substring(1).ToUpper());
						}
					}
					// Picks the LT extension the same way as the Gmail route, but has no fallback
					// path; a missing file here is a file error at once.
					if (Properties.Settings.Default.Automation.EmailLTFile)
					{
						string text4 = Literals.Get(17593);
						if (file_TYPE == FILE_TYPE.LTTransparent)
						{
							text4 = Literals.Get(22805);
						}
						if (file_TYPE == FILE_TYPE.Serial)
						{
							text4 = Literals.Get(42032);
						}
						text2 = value + text4;
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), text4.Substring(1).ToUpper());
						}
					}
					if (Properties.Settings.Default.Automation.EmailCSVFile)
					{
						text2 = value + Literals.Get(42047);
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42047).Substring(1).ToUpper());
						}
					}
					if (Properties.Settings.Default.Automation.EmailTextFile)
					{
						text2 = value + Literals.Get(42056);
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42056).Substring(1).ToUpper());
						}
					}
					if (Properties.Settings.Default.Automation.EmailHtmlFile)
					{
						text2 = value + Literals.Get(42067);
						if (File.Exists(text2))
						{
							email.AddFileAttachment(text2);
						}
						else
						{
							DraveFen.DorveLia.SMTP.fileerror = (true);
							str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(44401)), Literals.Get(20030), Literals.Get(42067).Substring(1).ToUpper());
						}
					}
					MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(40517));
					try
					{
						// SendEmail reports failure through its return value, and an exception is
						// also caught here. Either way sent ends false and the step below names
						// value in str.
						sent = mailMan.SendEmail(email);
					}
					catch (Exception ex5)
					{
						string[] logParts5 = new string[7];
						logParts5[0] = Literals.Get(137657);
						logParts5[1] = DateTime.Now.ToString();
						logParts5[2] = Literals.Get(20030);
						logParts5[3] = value;
						logParts5[4] = Literals.Get(4113);
						logParts5[5] = ex5.ToString();
						logParts5[6] = Literals.Get(4178);
						MainForm.WriteErrorLog(string.Concat(logParts5));
						sent = false;
					}
					if (!sent)
					{
						str = string.Concat(InternalConstants.ResM.GetString(Literals.Get(134168)), Literals.Get(20030), value);
					}
				}
			}
			catch (Exception ex6)
			{
				str = ex6.ToString();
			}
			// A non-empty str means something failed. It is always written to the error log first;
			// the branches then differ in queue handling and in what the user sees.
			if (str.Length != 0)
			{
				string[] errorParts = new string[5];
				errorParts[0] = Literals.Get(136910);
				errorParts[1] = DateTime.Now.ToString();
				errorParts[2] = Literals.Get(4113);
				errorParts[3] = str;
				errorParts[4] = Literals.Get(4178);
				MainForm.WriteErrorLog(string.Concat(errorParts));
				// A missing-file error drops the entry so it is not retried forever; any other
				// error keeps it at the head for the next run.
				if (DraveFen.DorveLia.SMTP.fileerror)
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
						// Appends a timestamped entry to the static logentries and rewrites the
						// whole log file, using a header row made by splitting a resource string
						// on commas.
						List<string> list = SMTP.logentries;
						string[] entry = new string[6];
						entry[0] = Utilities.TimeStamp();
						entry[1] = Literals.Get(35028);
						entry[2] = DraveFen.DorveLia.SMTP.filename;
						entry[3] = Literals.Get(35028);
						entry[4] = InternalConstants.ResM.GetString(Literals.Get(134168));
						entry[5] = showDetails ? Literals.Get(20030) + str : "";
						list.Add(string.Concat(entry));
						string logPath = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 0) + InternalConstants.ResM.GetString(Literals.Get(120113));
						List<string> list2 = SMTP.logentries;
						string value4 = InternalConstants.ResM.GetString(Literals.Get(40808));
						char[] headerSeparator = new char[1];
						headerSeparator[0] = ',';
						Utilities.WriteLogFile(logPath, list2, value4.Split(headerSeparator));
					}
					if (this.ShowMessages)
					{
						// The modal dialog is shown from the worker thread and is disposed whether
						// or not ShowDialog throws.
						DialogBox dialogBox = new DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(Literals.Get(136964)) + (showDetails ? Literals.Get(20030) + str : ""), Literals.Get(509), false), InternalConstants.ResM.GetString(Literals.Get(42111)), MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, 0, false, HELP_TOPICS.HELP_TOPIC_NONE);
						try
						{
							dialogBox.ShowDialog();
						}
						finally
						{
							if (dialogBox != null)
							{
								dialogBox.Dispose();
							}
						}
					}
					// A failed OAuth authorization replaces the status text; other errors keep the
					// status set earlier in this run.
					if (gmailFailed)
					{
						MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(137045));
					}
				}
			}
			else
			{
				// Success: the status is updated and, if enabled, a log entry listing the
				// recipients is written.
				MainForm.FileEmailStatus = InternalConstants.ResM.GetString(Literals.Get(136987));
				if (Properties.Settings.Default.Automation.EmailLogging)
				{
					List<string> list3 = SMTP.logentries;
					string[] entry2 = new string[7];
					entry2[0] = Utilities.TimeStamp();
					entry2[1] = Literals.Get(35028);
					entry2[2] = DraveFen.DorveLia.SMTP.filename;
					entry2[3] = Literals.Get(35028);
					entry2[4] = InternalConstants.ResM.GetString(Literals.Get(137012));
					entry2[5] = Literals.Get(17924);
					// The separators in Recipients are replaced with Literals.Get(17924), the same
					// text placed before the list, so every address sits in one log field.
					entry2[6] = this.Recipients.Replace(Literals.Get(34806), Literals.Get(17924));
					list3.Add(string.Concat(entry2));
					string logPath2 = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 0) + InternalConstants.ResM.GetString(Literals.Get(120113));
					List<string> list4 = SMTP.logentries;
					string value5 = InternalConstants.ResM.GetString(Literals.Get(40808));
					char[] headerSeparator2 = new char[1];
					headerSeparator2[0] = ',';
					Utilities.WriteLogFile(logPath2, list4, value5.Split(headerSeparator2));
				}
				if (this.ShowMessages)
				{
					DialogBox dialogBox2 = new DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(Literals.Get(41605)).Replace(Literals.Get(17410), Literals.Get(35864)), Literals.Get(509), false), InternalConstants.ResM.GetString(Literals.Get(42003)), MessageBoxButtons.OK, RadMessageIcon.Info, 0, false, 0, false, HELP_TOPICS.HELP_TOPIC_NONE);
					try
					{
						dialogBox2.ShowDialog();
					}
					finally
					{
						if (dialogBox2 != null)
						{
							dialogBox2.Dispose();
						}
					}
				}
				// Only a successful send removes the head entry here; Count is checked again
				// before the removal.
				if (MainForm.Files2Email.Count > 0)
				{
					MainForm.Files2Email.RemoveAt(0);
				}
				MainForm.DelayCount = 0;
			}
			// Reached on both outcome branches, so the flag is cleared after every handled run;
			// the empty-queue return clears it separately.
			MainForm.EmailActive = false;
		}
	}
}
