/*
 * A message dialog built on a Telerik RadForm. The constructor sizes it from an optional line
 * count, picks the icon, arranges the OK, Cancel and Help buttons, and places it near the centre
 * of the main window. If a timeout is given, it starts a timer that closes the form. The timer's
 * Elapsed handler runs off the UI thread, so it reaches CloseForm through Invoke. The message text
 * and final height are set only in the Shown handler. Closing the form disposes it.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.ComponentModel;
using System.Drawing;
using System.Threading;


namespace DraveFen.DorveLia
{
    internal sealed partial class DialogBox : RadForm
    {
        /// <summary>
        /// Created only when the constructor gets a non-zero TimeOut, so it stays null otherwise.
        /// Its Elapsed event fires on a thread-pool thread, and it keeps repeating until CloseForm
        /// disables it.
        /// </summary>
        private System.Timers.Timer closetimer;
        private CloseFormDelegate closedelegate;
        private string message;
        internal HELP_TOPICS HelpID;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox MessageBoxImage;
        private Telerik.WinControls.UI.RadButton DialogOK;
        private Telerik.WinControls.UI.RadLabel MessageTextLabel;
        private Telerik.WinControls.RadThemeManager DialogThemeManager;
        private Telerik.WinControls.UI.RadButton DialogCancel;
        private Telerik.WinControls.UI.RadButton HelpButton;
        private System.Windows.Forms.LinkLabel FAQLinkLabel;

        /// <summary>
        /// The cultures are set before InitializeComponent because ApplyResources reads the current
        /// UI culture when it loads the localized control texts and layout.
        /// </summary>
        internal DialogBox(string Message, string Title, MessageBoxButtons Buttons, RadMessageIcon Icon, int TimeOut = 0, bool selfcenter = true, int Lines = 0, bool ShowHelpbutton = false, HELP_TOPICS HelpTopic = HELP_TOPICS.HOME)
        {
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            InitializeComponent();

            HelpID = HelpTopic;

            Text = "  " + Title;

            int N = 55; //Default dialog height
            GetIcon(Icon);
            if (Lines > 0)
            {
                // Fixed height from the line count, for example Lines = 3 at ScaleValue 1.5 gives
                // (60 + 45) * 1.5 = 157.5, truncated to 157. The label then gets (int)(157 - 52.5)
                // = 104.
                N = (int)((Lines * 20 + 45) * MainForm.ScaleValue);
                Size sz = new Size(Width, N);
                AutoSize = false;
                RootElement.MaxSize = sz;
                RootElement.MinSize = sz;
                MinimumSize = sz;
                MaximumSize = sz;
                MessageTextLabel.Height = (int)(N - 35 * MainForm.ScaleValue);
            }

            // Without visual styles, or before Windows major version 6, the form gets 30 extra
            // scaled pixels.
            if (Environment.OSVersion.Version.Major < 6 || !Application.RenderWithVisualStyles)
                Height = Height + (int)(30 * MainForm.ScaleValue);

            FAQLinkLabel.Visible = false; //false by default

            if (Buttons == System.Windows.Forms.MessageBoxButtons.OK)
            {
                DialogCancel.Visible = false;

                // With OK alone and no Help button, OK is centred horizontally. For example, Width
                // 400 and a button width of 80 put it at x = 160.
                if (ShowHelpbutton == false)
                    DialogOK.Location = new System.Drawing.Point((int)(Width / 2 - 0.5 * DialogOK.Width), DialogOK.Location.Y);
            }

            else if (Buttons == System.Windows.Forms.MessageBoxButtons.OKCancel)
            {
                DialogOK.Text = InternalConstants.ResM.GetString("OK");
                DialogCancel.Text = InternalConstants.ResM.GetString("MsgBox_Cancel");
            }

            if (ShowHelpbutton == true)
            {
                HelpButton.Visible = true;
                // Showing the Help button turns off auto-close, so no timer is created below.
                TimeOut = 0;
            }

            else
                HelpButton.Visible = false;

            // Only OK is moved to 34 or 55 scaled pixels above the form's bottom edge. Cancel and
            // Help keep their designer positions.
            if (Environment.OSVersion.Version.Major < 6 || !Application.RenderWithVisualStyles)
                DialogOK.Location = new System.Drawing.Point(DialogOK.Location.X, Height - (int)(34 * MainForm.ScaleValue));
            else
                DialogOK.Location = new System.Drawing.Point(DialogOK.Location.X, Height - (int)(55 * MainForm.ScaleValue));

            message = Message;

            if (selfcenter)
            {
                StartPosition = FormStartPosition.Manual;
                // Centred on the main window's saved bounds rather than on the screen.
                int startPosX = MainForm.MainFormInstance.MainWindowSettings.LeftX + MainForm.MainFormInstance.MainWindowSettings.Width / 2 - Width / 2;
                int startPosY = MainForm.MainFormInstance.MainWindowSettings.TopY + MainForm.MainFormInstance.MainWindowSettings.Height / 2 - Height / 2;

                //Random offset to make random display of dialog box
                Left = startPosX + (500 - InternalConstants.RandomNumber.Next(200, 500));
                // Next(200, 500) returns 200 to 499, so this line and the one above shift the form
                // 1 to 300 pixels right and down. For example, a draw of 350 adds 150.
                Top = startPosY + (500 - InternalConstants.RandomNumber.Next(200, 500));
            }
            else
            {
                StartPosition = FormStartPosition.Manual;
                int startPosX = MainForm.MainFormInstance.MainWindowSettings.LeftX + MainForm.MainFormInstance.MainWindowSettings.Width / 2 - Width / 2;
                int startPosY = MainForm.MainFormInstance.MainWindowSettings.TopY + MainForm.MainFormInstance.MainWindowSettings.Height / 2 - Height / 2;
                Left = startPosX;
                Top = startPosY;
            }

            // TimeOut is the timer interval in milliseconds.
            if (TimeOut != 0)
            {
                closedelegate = new CloseFormDelegate(this.CloseForm);
                //start timer
                closetimer = new System.Timers.Timer();
                closetimer.Interval = TimeOut;
                closetimer.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerActions);
                closetimer.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The timer is disabled first so no further Elapsed
        /// calls queue another close.
        /// </summary>
        private void CloseForm()
        {
            closetimer.Enabled = false;
            Hide();
            Close();
        }

        /// <summary>
        /// The form disposes itself once closed, so an instance cannot be shown again.
        /// </summary>
        private void DialogBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            Dispose();
        }

        private void DialogBox_Shown(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;

            TopMost = true;
            // The message is stored by the constructor and put into the label only here, when the
            // form is shown.
            MessageTextLabel.Text = message;
            // The height is cut to end 10 scaled pixels below the OK button once the form is
            // shown, after the layout from the constructor (the window's frame comes on top).
            Height = DialogOK.Top + DialogOK.Height + (int)(10 * MainForm.ScaleValue) + Height - ClientSize.Height;
            Focus();
            DialogOK.Focus();
            Activate();
        }


        private void DialogOK_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Hide();
            Close();
        }


        /// <summary>
        /// Any icon value not listed keeps the image set by the designer resources.
        /// </summary>
        private void GetIcon(RadMessageIcon Icon)
        {
            switch (Icon)
            {
                case RadMessageIcon.Info:
                    MessageBoxImage.Image = DorveLia.Properties.Resources.Information;
                    break;
                case RadMessageIcon.Question:
                    MessageBoxImage.Image = DorveLia.Properties.Resources.Question;
                    break;
                case RadMessageIcon.Error:
                    MessageBoxImage.Image = DorveLia.Properties.Resources.Error;
                    break;
                case RadMessageIcon.Exclamation:
                    MessageBoxImage.Image = DorveLia.Properties.Resources.Warning;
                    break;
            }
        }

        /// <summary>
        /// Invoke blocks until CloseForm has run on the UI thread. If it throws, for example once
        /// the form's handle no longer exists, the timer is stopped and disposed so it fires no
        /// more.
        /// </summary>
        private void TimerActions(System.Object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                object o = this.Invoke(closedelegate);
            }
            catch
            {
                if (closetimer != null)
                {
                    closetimer.Enabled = false;
                    closetimer.Dispose();
                }
            }
        }


        /// <summary>
        /// Acts only under the one branding checked below. The link area starts at character 24 of
        /// the text and spans HyperlinkText.Length characters. The label may wrap to two lines of
        /// its current height within the form width less 30.
        /// </summary>
        public void ShowHyperlink(string HyperlinkText, string HyperlinkURL)
        {
            if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
            {
                LinkLabel.Link link = new LinkLabel.Link(24, HyperlinkText.Length, HyperlinkURL);
                FAQLinkLabel.Visible = true;
                FAQLinkLabel.Text = HyperlinkText;
                FAQLinkLabel.Links.Clear();
                FAQLinkLabel.Links.Add(link);
                FAQLinkLabel.AutoSize = true;
                FAQLinkLabel.MaximumSize = new Size(Width - 30, FAQLinkLabel.Height * 2);
            }
        }

        private void DialogBox_KeyDown(object sender, KeyEventArgs e)
        {
            //Check for ENTER or ESC
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                // KeyPreview lets the form see these keys first. Enter sets OK as the
                // DialogResult; Escape sets none here.
                if (e.KeyCode == Keys.Enter)
                    DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Moving the form gives it the focus again.
        /// </summary>
        private void DialogBox_LocationChanged(object sender, EventArgs e)
        {
            Focus();
        }

        //Help link on DialogBox
        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Opens the help topic passed to the constructor, which defaults to HOME.
            GlobalSettings.ShowHelp(HelpID);
        }

        /// <summary>
        /// Only the first link's data is opened, through Process.Start. Any exception is written to
        /// the error log with a timestamp instead of being raised. Concat treats the unused null
        /// slots of the array as empty.
        /// </summary>
        private void FAQLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FAQLinkLabel.LinkVisited = true;

            if (FAQLinkLabel.Links.Count > 0)
            {
                try
                {
                    System.Diagnostics.Process.Start(FAQLinkLabel.Links[0].LinkData.ToString());
                }
                catch (Exception se)
                {
                    string[] strerr = new string[10];
                    strerr[0] = "Something went wrong in link label, here is the log:";
                    strerr[1] = DateTime.Now.ToString();
                    strerr[2] = "\r\n";
                    strerr[3] = se.ToString();
                    strerr[4] = "\r\n";
                    MainForm.WriteErrorLog(String.Concat(strerr));
                }
            }
        }

        /// <summary>
        /// Releases the designer components container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogBox));
            this.MessageTextLabel = new Telerik.WinControls.UI.RadLabel();
            this.DialogThemeManager = new Telerik.WinControls.RadThemeManager();
            this.MessageBoxImage = new System.Windows.Forms.PictureBox();
            this.DialogOK = new Telerik.WinControls.UI.RadButton();
            this.DialogCancel = new Telerik.WinControls.UI.RadButton();
            this.HelpButton = new Telerik.WinControls.UI.RadButton();
            this.FAQLinkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MessageTextLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MessageBoxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DialogOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DialogCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // MessageTextLabel
            // 
            resources.ApplyResources(this.MessageTextLabel, "MessageTextLabel");
            this.MessageTextLabel.Name = "MessageTextLabel";
            this.MessageTextLabel.RootElement.MaxSize = new System.Drawing.Size(320, 0);
            // 
            // MessageBoxImage
            // 
            resources.ApplyResources(this.MessageBoxImage, "MessageBoxImage");
            this.MessageBoxImage.Name = "MessageBoxImage";
            this.MessageBoxImage.TabStop = false;
            // 
            // DialogOK
            // 
            resources.ApplyResources(this.DialogOK, "DialogOK");
            this.DialogOK.Image = DorveLia.Properties.Resources.OK;
            this.DialogOK.Name = "DialogOK";
            this.DialogOK.Click += new System.EventHandler(this.DialogOK_Click);
            // 
            // DialogCancel
            // 
            resources.ApplyResources(this.DialogCancel, "DialogCancel");
            this.DialogCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.DialogCancel.Image = DorveLia.Properties.Resources.Cancel;
            this.DialogCancel.Name = "DialogCancel";
            // 
            // HelpButton
            // 
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Image = DorveLia.Properties.Resources.Help;
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // FAQLinkLabel
            // 
            resources.ApplyResources(this.FAQLinkLabel, "FAQLinkLabel");
            this.FAQLinkLabel.Name = "FAQLinkLabel";
            this.FAQLinkLabel.TabStop = true;
            this.FAQLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.FAQLinkLabel_LinkClicked);
            // 
            // DialogBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FAQLinkLabel);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.DialogCancel);
            this.Controls.Add(this.MessageTextLabel);
            this.Controls.Add(this.DialogOK);
            this.Controls.Add(this.MessageBoxImage);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogBox";
            this.RootElement.ApplyShapeToControl = true;
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.DialogBox_Shown);
            this.LocationChanged += new System.EventHandler(this.DialogBox_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DialogBox_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.MessageTextLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MessageBoxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DialogOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DialogCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Signature that Invoke uses to marshal CloseForm onto the UI thread.
        /// </summary>
        private delegate void CloseFormDelegate();
    }
}
