/*
 * Implements an update dialog that shows the running version, fetches release information and
 * firmware lists, and downloads and hands over a new installer. When the form is shown, a
 * BackgroundWorker runs CheckAvailable off the UI thread, so every control change from worker or
 * download callbacks goes through Invoke. All state lives in static fields shared across
 * instances: URLs, the `downloaded` and `closing` flags, the split `values`, and the single
 * `downloader` WebClient. The install path needs two button clicks: the first starts an async
 * download, and ProgressComplete sets `downloaded`. The second stores the installer path on
 * MainForm and closes the first open form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Updates : RadForm
    {
        /// <summary>
        /// Hold the major, minor and build parts of Application.ProductVersion, filled in by the
        /// constructor and shown joined by Updates_Load.
        /// </summary>
        private static int version;
        private static int revision;
        private static int build;
        private static bool finished;
        /// <summary>
        /// Set by ProgressComplete once a non-cancelled download finishes. DownloadButton_Click
        /// reads it to choose between installing and downloading again, and FormClosing keeps
        /// verfilenamepath only when it is true.
        /// </summary>
        private static bool downloaded;
        /// <summary>
        /// Raised by FormClosing and checked by callbacks and fetch loops, so they stop touching
        /// the UI or downloading once the dialog is going away.
        /// </summary>
        private static bool closing;
        private static string weburl;
        private static string relnotesurl;
        private static string downloadurl;
        private static string updateinfourl;
        private static string verfilenamepath;
        private static string fwupdateurl;
        private static string optionalfwupdateurl;
        /// <summary>
        /// ProgressComplete substitutes the first three entries into the {1} to {3} placeholders of
        /// the VUPD12 message, so at least three must be set before a download completes.
        /// </summary>
        private static string[] values;
        /// <summary>
        /// Holds the most recent WebClient, whether from a firmware fetch or the installer
        /// download, so FormClosing can cancel it if it is still busy.
        /// </summary>
        private static WebClient downloader;
        /// <summary>
        /// Holds a file name passed in by SetAttachmentFile. A non-empty value switches the dialog
        /// into feedback mode: it changes the F1 help topic, adds text to Feedback, and can reveal
        /// RequestHelpButton.
        /// </summary>
        private static string unsupportedFileName;

        public Updates()
        {
            InitializeComponent();
            // ProductVersion must have at least three dot-separated numeric parts; for "3.12.45",
            // version=3, revision=12 and build=45.
            version = int.Parse(Application.ProductVersion.Split('.')[0]);
            revision = int.Parse(Application.ProductVersion.Split('.')[1]);
            build = int.Parse(Application.ProductVersion.Split('.')[2]);
            closing = false;
            unsupportedFileName = "";

            Icon = InternalConstants.AppIcon;
            if (InternalConstants.Branding == BRANDING.ALS)
            {
                LogoImage.Image = Properties.Resources.valdenor_logo;
                LogoImage.BackgroundImage = Properties.Resources.valdenor_logo;
            }
            else if (InternalConstants.Branding == BRANDING.EMS)
            {
                LogoImage.Image = Properties.Resources.ems_logo;
                LogoImage.BackgroundImage = Properties.Resources.ems_logo;
            }

            // On systems older than major version 6, or without the Windows 7+ flag, the form
            // grows by 30 pixels times the UI scale, e.g. 45 pixels at a scale of 1.5.
            if (Environment.OSVersion.Version.Major < 6 || !InternalConstants.Windows7Plus)
            {
                Height = Height + (int)(30 * MainForm.ScaleValue);
            }
        }

        /// <summary>
        /// Must be called before the form is shown, because Updates_Shown reads the name to build
        /// its first Feedback line.
        /// </summary>
        public void SetAttachmentFile(string paramFilename)
        {
            unsupportedFileName = paramFilename;
        }

        private void Updates_Load(object sender, EventArgs e)
        {
            // Uses the installed UI culture for each number, so "3.12.45" is rebuilt from the
            // three parsed parts.
            VersionLabel.Text = String.Join("", version.ToString(CultureInfo.InstalledUICulture), ".", revision.ToString(CultureInfo.InstalledUICulture), ".", build.ToString(CultureInfo.InstalledUICulture));
        }

        /// <summary>
        /// Replaces InternalConstants.FirmwareFiles with the list at DownloadURL. The list is
        /// cleared first, so a failed fetch leaves it empty rather than stale. Any exception is
        /// passed to Utils.Run instead of being thrown.
        /// </summary>
        private void DownloadFirmware(string DownloadURL)
        {
            InternalConstants.FirmwareFiles = new FirmwareFile[0];

            try
            {
                var info = string.Empty;
                using (var client = new WebClient())
                {
                    info = new StreamReader(client.OpenRead(DownloadURL)).ReadToEnd();
                }
                // Texts of four characters or fewer are treated as no list, leaving FirmwareFiles
                // empty.
                if (info.Length > 4)
                {
                    // A list using bare LF endings is converted to CRLF, because the parsing loop
                    // below only searches for "\r\n".
                    if (info.LastIndexOf("\r\n") == -1)
                    {
                        info = info.Replace("\n", "\r\n");
                    }
                    File.WriteAllText(Path.Combine(InternalConstants.RoamingPath, "analyzerfws.txt"), info);
                    var o = 0;
                    var s = 0;
                    // Files are fetched from the same folder as the list, so the list's own file
                    // name is removed from the URL to get the base path.
                    var urlpath = DownloadURL.Replace("analyzerfws.txt", "");
                    // Each pass takes the text between CRLF pairs. For
                    // "hdr\r\nfw1.bin\r\nfw2.bin\r\n", the first pass sets o=3 and s=12 and reads
                    // "fw1.bin"; the second sets o=12 and s=21 and reads "fw2.bin". The loop stops
                    // when no CRLF follows index 23, so the first line is not fetched.
                    while (info.IndexOf("\r\n", s + 2) != -1)
                    {
                        o = info.IndexOf("\r\n", o + 2);
                        s = info.IndexOf("\r\n", o + 2);
                        var filenm = info.Substring(o + 2, s - o - 2);
                        var target = Path.Combine(InternalConstants.RoamingPath, filenm);
                        // Any name that resolves outside RoamingPath, such as one containing
                        // "..\", is skipped. o and s have already moved on, so the loop continues
                        // with the next line.
                        if (!IsInsideRoamingPath(target))
                            continue;
                        downloader = new WebClient();
                        downloader.DownloadFile(new Uri(urlpath + filenm), target);
                        // Checked after each blocking download, so closing the dialog stops the
                        // remaining fetches and leaves FirmwareFiles empty.
                        if (closing)
                            return;
                    }
                    // Every line of the saved list, including the first, becomes a FirmwareFile.
                    InternalConstants.FirmwareFiles = File.ReadAllLines(Path.Combine(InternalConstants.RoamingPath, "analyzerfws.txt")).Select(fw => new FirmwareFile(fw)).ToArray();
                }
            }
            catch (Exception ex) 
            {
                Utils.Run(
                    $"{Environment.NewLine}{DateTime.Now}{Environment.NewLine}Exception encountered while checking for updates - {ex}{Environment.NewLine}"
                );
            }
        }

        /// <summary>
        /// Works like DownloadFirmware, with three differences: it appends to FirmwareFiles rather
        /// than resetting it, it does not check `closing`, and it logs under an "optional updates"
        /// message. It should therefore run after DownloadFirmware.
        /// </summary>
        private void DownloadOptionalFirmware(string DownloadURL)
        {
            try
            {
                var info = string.Empty;
                using (var client = new WebClient())
                {
                    info = new StreamReader(client.OpenRead(DownloadURL)).ReadToEnd();
                }
                if (info.Length > 4)
                {
                    if (info.LastIndexOf("\r\n") == -1)
                    {
                        info = info.Replace("\n", "\r\n");
                    }
                    File.WriteAllText(Path.Combine(InternalConstants.RoamingPath, "analyzeropfws.txt"), info);
                    var o = 0;
                    var s = 0;
                    var urlpath = DownloadURL.Replace("analyzeropfws.txt", "");
                    while (info.IndexOf("\r\n", s + 2) != -1)
                    {
                        o = info.IndexOf("\r\n", o + 2);
                        s = info.IndexOf("\r\n", o + 2);
                        var filenm = info.Substring(o + 2, s - o - 2);
                        var target = Path.Combine(InternalConstants.RoamingPath, filenm);
                        if (!IsInsideRoamingPath(target))
                            continue;
                        downloader = new WebClient();
                        downloader.DownloadFile(new Uri(urlpath + filenm), target);
                    }
                    // Concat keeps the mandatory entries first, followed by the optional ones.
                    InternalConstants.FirmwareFiles = InternalConstants.FirmwareFiles.Concat(File.ReadAllLines(Path.Combine(InternalConstants.RoamingPath, "analyzeropfws.txt")).Select(fw => new FirmwareFile(fw))).ToArray();

                }
            }
            catch (Exception ex) 
            {
                Utils.Run(
                    $"{Environment.NewLine}{DateTime.Now}{Environment.NewLine}Exception encountered while checking for optional updates - {ex}{Environment.NewLine}"
                );
            }
        }

        /// <summary>
        /// Compares full paths without regard to case. An empty RoamingPath falls back to the
        /// current directory.
        /// </summary>
        private static bool IsInsideRoamingPath(string filePath)
        {
            var root = string.IsNullOrEmpty(InternalConstants.RoamingPath) ? "." : InternalConstants.RoamingPath;
            // Ending the base with a separator stops a sibling folder from matching as a prefix,
            // e.g. "C:\App2\x" does not start with "C:\App\".
            var basePath = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void downloadfile()
        {
            string filenm = Path.GetFileName(downloadurl.Substring(0, downloadurl.IndexOf("?")));

            DownloadProgress.Text = InternalConstants.ResM.GetString("VUPD9");
            DownloadProgress.Visible = true;
            downloader = new WebClient();
            downloader.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);
            downloader.DownloadFileCompleted += new AsyncCompletedEventHandler(ProgressComplete);
            // The download is asynchronous, so this returns at once and the two handlers above
            // report progress and completion.
            downloader.DownloadFileAsync(new Uri(downloadurl), Path.Combine(InternalConstants.RoamingPath, filenm));
        }

        private void LogoImage_Click(object sender, EventArgs e)
        {
            // A customised site address longer than two characters wins, then weburl, then the
            // built-in analyzer software URL.
            if (InternalConstants.AppSettings.Customisation.WebSiteAddress.Length > 2)
            {
                Process.Start(InternalConstants.AppSettings.Customisation.WebSiteAddress);
            }
            else if (weburl.Length > 1)
            {
                Process.Start(weburl);
            }
            else
            {
                Process.Start(InternalConstants.Analyzer3SoftwareURL);
            }
        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (closing)
                return;
            // Invoke is used because WebClient may raise progress events off the UI thread.
            DownloadProgress.Invoke(new MethodInvoker(() => DownloadProgress.Value1 = e.ProgressPercentage));
            DownloadProgress.Invoke(new MethodInvoker(() => 
            DownloadProgress.Text = InternalConstants.ResM.GetString("VUPD9") + " " + e.ProgressPercentage + "%"));
        }

        private void ProgressComplete(object sender, AsyncCompletedEventArgs e)
        {
            if (closing)
                return;
            // A completed file of 3,145,728 bytes or fewer returns here, leaving the button
            // disabled and `downloaded` false.
            if (File.Exists(Path.Combine(InternalConstants.RoamingPath, Path.GetFileName(downloadurl.Substring(0, downloadurl.IndexOf("?"))))))
                if (new FileInfo(Path.Combine(InternalConstants.RoamingPath, Path.GetFileName(downloadurl.Substring(0, downloadurl.IndexOf("?"))))).Length < 3145729)
                    return;
            if (!e.Cancelled)
            {
                DownloadButton.Invoke(new MethodInvoker(() => DownloadButton.Text = InternalConstants.ResM.GetString("VUPD7")));
                DownloadButton.Invoke(new MethodInvoker(() => DownloadButton.Image = Properties.Resources.install));
                DownloadButton.Invoke(new MethodInvoker(() => DownloadButton.Enabled = true));
                downloaded = true;
                DownloadProgress.Invoke(new MethodInvoker(() => DownloadProgress.Text = InternalConstants.ResM.GetString("VUPD5")));

                // The message is filled by plain string replacement: {0} is the program ID and {1}
                // to {3} are the first three update values.
                var message = InternalConstants.ResM.GetString("VUPD12").Replace("{0}", InternalConstants.ProgID).Replace("{1}", values[0]).Replace("{2}", values[1]).Replace("{3}", values[2]);
                Feedback.Invoke(new MethodInvoker(() => Feedback.AppendText(message + "\r\n")));
            }
            else
            {
                // On cancellation, every file in RoamingPath is deleted, not just the partial
                // installer.
                foreach (var f in Directory.GetFiles(InternalConstants.RoamingPath))
                {
                    File.Delete(f);
                }
            }
        }

        /// <summary>
        /// Only error code 1 produces output. In feedback mode it also offers the request-help
        /// button.
        /// </summary>
        private void ReportFailure(int Error)
        {
            if (Error == 1)
            {
                Feedback.Invoke(new MethodInvoker(() => Feedback.AppendText(InternalConstants.ResM.GetString("VUPD11") + "\r\n")));
                if (unsupportedFileName.Length > 0)
                {
                    Feedback.Invoke(new MethodInvoker(() => Feedback.AppendText(InternalConstants.ResM.GetString("VUPD13") + "\r\n")));
                    RequestHelpButton.Invoke(new MethodInvoker(() => RequestHelpButton.Visible = true));
                }
            }
        }

        /// <summary>
        /// Blocks on a web read, so it is meant for the worker thread. `closing` is checked before
        /// and after the fetch, because the form may close while the read is in progress.
        /// </summary>
        private void SetUpdateInfo(string UpdateInfoURL)
        {
            var updatetxt = string.Empty;

            if (closing)
                return;

            updatetxt = string.Empty;
            using (var client = new WebClient())
            {
                StreamReader reader = new StreamReader(client.OpenRead(UpdateInfoURL));
                updatetxt = reader.ReadToEnd();
            }

            if (closing)
                return;

            webBrowser1.Invoke(new MethodInvoker(() => 
            {
                // The browser is first given an empty document, and a new document is then opened
                // and written with the fetched HTML.
                webBrowser1.DocumentText = "<HTML></HTML>";
                HtmlDocument DOC = webBrowser1.Document.OpenNew(true);
                DOC.Write(updatetxt);
                webBrowser1.Refresh();
            }));

            // The release notes link is only ever shown for non-ALS branding; Updates_Shown hides
            // it for ALS. For other brandings it appears only when more than two characters of
            // update text arrived.
            if (InternalConstants.Branding != BRANDING.ALS)
            {
                if (updatetxt.Length > 2)
                {
                    ReleaseNotesLink.Invoke(new MethodInvoker(() => ReleaseNotesLink.Visible = true));
                }
                else
                {
                    ReleaseNotesLink.Invoke(new MethodInvoker(() => ReleaseNotesLink.Visible = false));
                }
            }
        }

        private void Updates_Shown(object sender, EventArgs e)
        {
            // The height is recomputed from the Cancel button's position, overriding the
            // constructor's adjustment.
            this.Height = (int)(UpdatesCancel.Location.Y + UpdatesCancel.Height + 30 * MainForm.ScaleValue);

            Feedback.Text = "";
            RequestHelpButton.Visible = false;

            if (InternalConstants.Branding == BRANDING.ALS)
            {
                ReleaseNotesLink.Visible = false;
            }

            if (unsupportedFileName.Length > 0)
            {
                Feedback.Text += InternalConstants.ResM.GetString("VUPD13") + " " + unsupportedFileName + @" please wait.";
            }

            Feedback.Text += " Checking For Updates...";

            // The worker is not kept in a field. Cancellation relies on the `closing` flag rather
            // than on the worker.
            var updatethread = new BackgroundWorker();
            updatethread.DoWork += CheckAvailable;
            updatethread.WorkerReportsProgress = true;
            updatethread.RunWorkerAsync();
        }

        /// <summary>
        /// F1 opens Feedback help in feedback mode and Updates help otherwise. The key is still
        /// passed to the base class either way.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                if (unsupportedFileName.Length == 0)
                {
                    GlobalSettings.ShowHelp(HELP_TOPICS.Updates);
                }
                else
                {
                    GlobalSettings.ShowHelp(HELP_TOPICS.Feedback);
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void UpdatesCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            DownloadButton.Enabled = false;
            // if downloaded - try and install, if it fails reset downloaded and download again
            if (downloaded)
            {
                // Same name derivation as downloadfile, so it points at the file that download
                // wrote.
                var installer = Path.Combine(InternalConstants.RoamingPath, Path.GetFileName(downloadurl.Substring(0, downloadurl.IndexOf("?"))));
                if (File.Exists(installer))
                {
                    MainForm.InstallerPath = installer;
                    DownloadProgress.Visible = false;
                    this.Invalidate();
                    // Closing the first open form, assumed to be MainForm, ends the app's main
                    // window; MainForm.InstallerPath is set beforehand.
                    Application.OpenForms[0].Close();
                }
                else
                {
                    downloaded = false;
                }
            }
            // if not downloaded - delete the setup downloaded before and download it again
            if (!downloaded)
            {
                // Clears any earlier copy of the installer before downloading again. If the file
                // was missing above, `downloaded` has already been reset, so this branch runs in
                // the same click.
                foreach (var f in Directory.GetFiles(InternalConstants.RoamingPath, Path.GetFileName(downloadurl.Substring(0, downloadurl.IndexOf("?")))))
                {
                    File.Delete(f);
                }
                downloadfile();
            }
        }

        /// <summary>
        /// Sets `closing` first so in-flight callbacks and fetch loops stop. It then cancels a busy
        /// download, which reaches ProgressComplete as cancelled.
        /// </summary>
        private void Updates_FormClosing(object sender, FormClosingEventArgs e)
        {
            closing = true;
            if (downloader != null)
            {
                if (downloader.IsBusy)
                {
                    downloader.CancelAsync();
                }
            }
            if (!downloaded)
            {
                // Without a finished download, the version file at verfilenamepath is removed.
                if (File.Exists(verfilenamepath))
                {
                    File.Delete(verfilenamepath);
                }
            }
            RequestHelpButton.Visible = false;
            // Resets feedback mode, because the field is static and would otherwise carry over to
            // the next dialog.
            unsupportedFileName = "";
            this.Invalidate();
        }

        private void RequestHelpButton_Click(object sender, EventArgs e)
        {
            // Assumes the first open form is MainForm and sends feedback with the attached file
            // name.
            Utils.SendFeedback((MainForm)Application.OpenForms[0], unsupportedFileName);
        }

        private void ReleaseNotesLink_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(relnotesurl);
        }
    }
}
