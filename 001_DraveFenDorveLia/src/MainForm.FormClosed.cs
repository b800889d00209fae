/*
 * Runs one pass of a polling routine that dispatches queued files to email, FTP and the
 * DraveFenOnline service, then shows pending counts in the status strip. Each call bumps a shared
 * counter, and work starts only on calls where that counter exceeds DelayCount. The EmailActive
 * and FtpActive flags keep a new email or FTP job from starting while they are set. DraveFenOnline
 * uploads start only when a user is signed in and CurrentFilename is empty.
 */
using DraveFen.DorveLia;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;


namespace DraveFen.DorveLia
{
    public partial class MainForm : RadForm
    {
        #region Events
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Work is dispatched only on passes where uploadloopcount exceeds DelayCount; with
        /// DelayCount 3, passes 1 to 3 only refresh the label, pass 4 dispatches and the counter
        /// goes back to 0.
        /// </summary>
        void EmailFTPFiles()
        {
            try
            {
                uploadloopcount += 1;
                // Every one of AutoEmail, AutoFTP, the online Enabled flag and
                // DraveFenOnlineAutoUploadCheck must be enabled, with Automation present and
                // valid, or the pass clears the label and sends nothing.
                if (Utilities.isNull(generalSettings1.Automation) || !Utilities.isValid(generalSettings1.Automation) || !Utilities.isEnabled(generalSettings1.Automation.AutoEmail) || !Utilities.isEnabled(generalSettings1.Automation.AutoFTP) || !Utilities.isEnabled(generalSettings1.DraveFenOnlineSettings.Enabled) || !Utilities.isEnabled(generalSettings1.DraveFenOnlineSettings.DraveFenOnlineAutoUploadCheck))
                {
                    // inactive, we do nothing
                    ToolStripUploadsLabel.Text = "";
                }
                else
                { // can do some work
                    if (EmailActive == false) // only send one email at a time
                    {
                        if (Files2Email.Count > 0 && uploadloopcount > DelayCount)
                        {
                            // The flag is set before the email task starts, so later passes skip
                            // email while it stays true; the task is started and not awaited.
                            EmailActive = true;
                            Task Send = Email.SendEmail();
                        }
                    }
                    if (FtpActive == false)
                    {
                        if (Files2Upload.Count > 0 && uploadloopcount > DelayCount)
                    {
                        FtpActive = true;
                            // With FTPMethod enabled the upload goes through ComboAuto; otherwise
                            // it goes through SendThread.
                            if (Utilities.isValid(generalSettings1.Automation) && Utilities.isEnabled(generalSettings1.Automation.FTPMethod))
                            {
                                ComboAuto.AutoFtpUpload(generalSettings1);
                            }
                            else
                            {
                                MainForm.SendThread(generalSettings1);
                            }
                        }
                    }
                    // send file to DraveFenOnline
                    if (Files2LTO.Count > InternalConstants.NullI && uploadloopcount > DelayCount)
                    {
                        // A fresh sign-in is needed when the token has expired or no user is set.
                        if (DraveFenOnline.TokenExpiry < DateTime.Now || DraveFenOnline.LTOUser == null)
                        {
                            // If the time is up authenticate again
                            if (DateTime.UtcNow > DraveFenOnline.NextTry)
                            {
                                // NextTry is moved ahead before authentication starts, so later
                                // passes wait until that time before starting another attempt.
                                DraveFenOnline.NextTry = DateTime.UtcNow.AddSeconds(InternalConstants.NullI);
                                var authenticateTask = Task.Factory.StartNew(() => DraveFenOnline.Authenticate(this, false));
                            }
                        }

                        if (DraveFenOnline.LTOUser != null)
                        {// authenticated
                            // A null CurrentFilename is set to empty, so the next check treats
                            // both null and empty as no upload in progress.
                            if (DraveFenOnline.CurrentFilename == null)
                            {
                                DraveFenOnline.CurrentFilename = string.Empty;
                            }

                            if (DraveFenOnline.CurrentFilename == string.Empty)
                            {
                            // Starts an upload of the first queued DraveFenOnline entry on a
                            // background task without awaiting it.
                            var SendTask = Task.Factory.StartNew(() => MainForm.SendFile2LTO(Files2LTO[InternalConstants.NullI]));
                        }
                    }
                }
                }
                // This count text is replaced below when FTP files are pending or a DraveFenOnline
                // user is signed in.
                ToolStripUploadsLabel.Text = InternalConstants.ResM.GetString("FilesPending") + Files2Email.Count.ToString() + InternalConstants.ResM.GetString("FilesSM") +
                Files2Upload.Count.ToString() + InternalConstants.ResM.GetString("FilesSM") + Files2LTO.Count.ToString();
                if (Files2Upload.Count > InternalConstants.NullI)
                {
                    ToolStripUploadsLabel.Text = string.Concat(InternalConstants.ResM.GetString("FilesPending"), InternalConstants.ResM.GetString("FilesEmailOut"), FileEmailStatus, InternalConstants.ResM.GetString("FilesFTPOut"), InternalConstants.ResM.GetString("FilesOut"), FileFtpStatus);
                }
                else if (DraveFenOnline.LTOUser != null)
                {
                    ToolStripUploadsLabel.Text = string.Concat(InternalConstants.ResM.GetString("FilesPending"), InternalConstants.ResM.GetString("FilesEmailOut"), FileEmailStatus, InternalConstants.ResM.GetString("FilesStyleReferenceHistory"), InternalConstants.ResM.GetString("FilesOut"), FileFtpStatus);
                }

                // The reset comes after dispatch and label update, so the delay restarts only on
                // passes that did work.
                if (uploadloopcount > DelayCount)
                {
                    uploadloopcount = 0;
                }                
            }
            catch (Exception exception)
            {
                // Any exception in the pass is logged with a timestamp and not rethrown, so later
                // passes still run.
                WriteErrorLog(string.Concat(InternalConstants.ResM.GetString("AutoError"), Utilities.TimeStamp(), exception.ToString(), InternalConstants.ResM.GetString("AutoErrorTimeout")));
            }
        }

        async static Task SendFile2LTO(string Filename)
        {
            // Awaits DraveFenOnline.UploadLTO on the first entry of Files2LTO, run on a
            // thread-pool task.
            await Task.Run(() => DraveFenOnline.UploadLTO(Files2LTO[0], false));
        }
        #endregion
    }
}
