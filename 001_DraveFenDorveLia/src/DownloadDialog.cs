/*
 * Shows a topmost form with an indeterminate waiting bar while a Downloader works, placed relative
 * to the saved main window in one of nine slots. A System.Timers timer ticks on a worker thread,
 * and TimerTick compares the time since the form was created with expiretime; once it passes, it
 * marks the download as not complete, sets percentage to 0 and shows an error text through Invoke.
 * Closing, by the cancel button or by FormClosing, runs CloseActions, which stops the timer,
 * releases the slot and sets DownLoadComplete to true only while percentage is still nonzero, so
 * percentage tells success apart from cancel or timeout.
 */
using System;
using System.Timers;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.Drawing;

namespace DraveFen.DorveLia
{
    internal sealed partial class DownloadDialog : RadForm
    {
        private int downloadtime;
        /// <summary>
        /// 100 at start, 0 after cancel or timeout; CloseActions reads it to decide whether the
        /// download counts as finished.
        /// </summary>
        private int percentage;
        /// <summary>
        /// Slot number read by SetPosition and handed back to InterfaceController when the form
        /// closes.
        /// </summary>
        private int position;
        private DateTime shown;
        /// <summary>
        /// Timeout in the same units as TimeConstants.Second; TimerTick compares elapsed
        /// milliseconds with it.
        /// </summary>
        private int expiretime;
        private Downloader downloader;

        private delegate void CloseFormDelegate();
        private CloseFormDelegate closedelegate;                                //Delegate that is invoked by the timer's event. A delegate wraps another function.

        /// <summary>
        /// Elapsed fires off the UI thread, which is why every control change from TimerTick goes
        /// through Invoke.
        /// </summary>
        private System.Timers.Timer downloading;

        #region Constructors

        internal DownloadDialog(int Position, int Time, Downloader Downloader, RadMessageIcon Icon, string Interface, string Serial)
        {
            // The cultures are set before InitializeComponent so the resource lookups below use
            // them.
            System.Threading.Thread.CurrentThread.CurrentCulture = InternalConstants.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = InternalConstants.WindowsCulture;
            InitializeComponent();
            // Extra room for the button; with ScaleValue 1.5 the form grows by 15 and the button
            // moves down 7, since the cast truncates 7.5.
            if (InternalConstants.NeedsUICorrection || (Environment.OSVersion.Version.Major < 6 || !InternalConstants.CorrectUI))
            {
                Height += (int)(10 * MainForm.ScaleValue);
                DownloadCancel.Top += (int)(5 * MainForm.ScaleValue);
            }
            StartPosition = FormStartPosition.Manual;
            // Left edge that centres this dialog on the main window: LeftX 100, width 800 and
            // dialog width 300 give 100 + 400 - 150 = 350.
            int maxright = Properties.Settings.Default.MainWindowSettings.LeftX + Properties.Settings.Default.MainWindowSettings.Width / 2 - Width / 2;
            int maxbottom = Properties.Settings.Default.MainWindowSettings.TopY + Properties.Settings.Default.MainWindowSettings.Height / 2 - Height / 2;
            position = Position;
            SetPosition(maxright, maxbottom);
            percentage = 100;
            // Time is in seconds; 3 gives an expiretime of 3.5 seconds, while 10 gives 10.5, which
            // is then capped at 5.
            downloadtime = (int)(Time * TimeConstants.Second);
            expiretime = Time * TimeConstants.Second + (int)(0.5 * TimeConstants.Second);
            if (expiretime > (int)(5 * TimeConstants.Second))
            {
                //Limit maximum showing time to 5 seconds.
                expiretime = (int)(5 * TimeConstants.Second);
            }
            Text = InternalConstants.ResM.GetString("sMsgDlD") + " " + Serial;
            DownLoadDialogLabel.Text = string.Format(InternalConstants.ResM.GetString("sMsgDlDHTML"), "\r\n", false);
            DownLoadDialogProgressBar.WaitingStyle = Telerik.WinControls.Enumerations.WaitingBarStyles.Indeterminate;
            GetIcon(Icon);       //Set dialog Icon (symbol of Warning, Info, Stop, Question mark)
            closedelegate = new CloseFormDelegate(CloseForm);
            downloading = new System.Timers.Timer();
            downloading.Elapsed += new System.Timers.ElapsedEventHandler(TimerTick);
            downloading.Interval = TimeConstants.Second;                                    //Tick every second
            downloading.Enabled = true;                                                     //Enable timer
            shown = DateTime.Now;
            TopMost = true;
            this.downloader = Downloader;                                                        //Store reference to downloader
            // Keeps the downloader reachable from the form itself.
            Tag = this.downloader;
            TimerActions();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Shared cleanup for cancel and FormClosing; the timer is stopped first so no tick works
        /// on the form afterwards.
        /// </summary>
        private void CloseActions()
        {
            downloading.Enabled = false;                    //Diasable timer
            InterfaceController.Instance.ReleasePosition(position);              //Remove position that this form was occupying from the list
            if (percentage != 0) { downloader.DownLoadComplete = true; }       //Set DownLoadComplete in downloader class to true unless cancelled or timed out. This means dowloading is succesfully ended.
            DownLoadDialogProgressBar.Dispose();      //Dispose all resources. We are not going to use this form again.
        }

        /// <summary>
        /// Target of closedelegate, run on the UI thread through Invoke.
        /// </summary>
        private void CloseForm()
        {
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Running CloseActions here releases the slot and stops the timer whichever way the form
        /// is closed.
        /// </summary>
        private void DownloadDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseActions();
            this.Close();
        }
   
        private void DownloadDialog_FormClosed(object sender, FormClosedEventArgs e) { }

        /// <summary>
        /// Values other than the four listed leave the image set from the resources.
        /// </summary>
        internal void GetIcon(RadMessageIcon Icon)
        {
            switch (Icon)
            {
                case RadMessageIcon.Question: DownloadDialogIcon.Image = SystemIcons.Question.ToBitmap(); break;
                case RadMessageIcon.Info: DownloadDialogIcon.Image = SystemIcons.Information.ToBitmap(); break;
                case RadMessageIcon.Error: DownloadDialogIcon.Image = SystemIcons.Error.ToBitmap(); break;
                case RadMessageIcon.Exclamation: DownloadDialogIcon.Image = SystemIcons.Warning.ToBitmap(); break;
            }
        }

        /// <summary>
        /// Shifts the centred point by one dialog size: 3, 6, 9 move left, 1, 2, 3 move right, 7,
        /// 8, 9 move up and 1, 4, 7 move down, so 3 ends with no horizontal shift; 9 ends one width
        /// left and one height up.
        /// </summary>
        internal void SetPosition(int LeftStart, int TopStart)
        {
            if (position == 3 || (position == 6 || position == 9))
            {
                LeftStart -= Width;
            }

            if (position == 1 || position == 2 || position == 3)
            {
                LeftStart += Width;
            }

            if (position == 7 || position == 8 || position == 9)
            {
                TopStart -= Height;
            }

            if (position == 1 || position == 4 || position == 7)
            {
                TopStart += Height;
            }

            if (position == 5)
            {
                // Next(0, 100) returns 0 to 99, so slot 5 jitters by -49 to +50 pixels on each
                // axis.
                LeftStart += 50 - InternalConstants.RandomNumber.Next(0, 100);
                TopStart += 50 - InternalConstants.RandomNumber.Next(0, 100);
            }

            Left = LeftStart;
            Top = TopStart;
        }
      
        /// <summary>
        /// Any exception from Invoke is swallowed.
        /// </summary>
        private void TimerActions()
        {
            try
            {
                Invoke(closedelegate);                              //Call closedelegate
            }
            catch { }
        }

        private void TimerTick(object source, ElapsedEventArgs e)
        {
            if (DownLoadDialogProgressBar == null)
            {
                try
                {
                    downloading.Enabled = false;                  //Diasable timer
                    Invoke(closedelegate);                          //Call closedelegate
                }
                catch { }
            }
            // Repaints once the download reports completion, but not after the form is disposed.
            if (downloader.DownLoadComplete)
            {
                if (!IsDisposed) { this.Invalidate(); }
            }
            TimeSpan T = DateTime.Now - shown;
            // After the timeout the download is marked failed and the waiting bar shows the error
            // text; the form itself stays open.
            if (T.TotalMilliseconds > expiretime)
            {
                downloader.DownLoadComplete = false;
                percentage = 0;
                downloading.Interval = TimeConstants.Second;
                try
                {
                    Invoke((MethodInvoker)(() => DownLoadDialogProgressBar.Text = InternalConstants.ResM.GetString("sMsgDlDError")));
                }
                catch { }
            }
        }

        #region Event Handlers

        /// <summary>
        /// percentage is zeroed before CloseActions so a cancel does not mark the download
        /// complete.
        /// </summary>
        private void DownloadCancel_Click(object sender, EventArgs e)
        {
            percentage = 0;
            CloseActions();
            this.Close();
            this.Dispose();
        }

        private void DownloadDialog_Shown(object sender, EventArgs e)
        {
            // Fits the height to the cancel button plus a scaled 40 pixel margin, now that the
            // final layout is known.
            Height = (int)(DownloadCancel.Top + DownloadCancel.Height + 40 * MainForm.ScaleValue);
            MainForm.DisableThemeChange = true;
            DownLoadDialogProgressBar.StartWaiting();
        }

        #endregion
        #endregion
    }
}
