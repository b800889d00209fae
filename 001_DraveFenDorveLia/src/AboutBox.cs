using System;
using System.Reflection;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class AboutBox : RadForm
    {
        public AboutBox(bool StartUp)
        {
            // Set before InitializeComponent because ComponentResourceManager.ApplyResources reads
            // CurrentUICulture when it picks which localized resources to apply.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            InitializeComponent();

            this.Icon = InternalConstants.AppIcon;

            // Only the startup instance gets the timer and TopMost, so autoclose stays null when
            // the dialog is opened any other way.
            if (StartUp)
            {
                autoclose = new System.Timers.Timer(20000);
                autoclose.Elapsed += new System.Timers.ElapsedEventHandler(TimerExpired);
                autoclose.Enabled = true;
                this.TopMost = true;
            }

            // OnLoad later replaces this text with a title that includes the version number.
            this.Text = String.Format("{0}",
                string.Concat(InternalConstants.ResM.GetString("AboutBoxTitle"), " ", InternalConstants.ProductName));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // TimerExpired hands this delegate to Invoke, so it must exist before the timer calls
            // that method.
            closedelegate = new CloseFormDelegate(CloseForm);

            // ONSET hides the privacy policy label and link, BRAVOTRO retargets the link, and
            // other brandings keep the designer's logo and link.
            if (InternalConstants.Branding == BRANDING.ONSET)
            {
                LogoImage.InitialImage = Resource.OnsetLogoIconAbout;
                LogoImage.Image = Resource.OnsetLogoIconAbout;
                PrivacyPolicyLabel.Visible = false;
                PrivacyPolicyLink.Visible = false;
            }
            else if (InternalConstants.Branding == BRANDING.BRAVOTRO)
            {
                LogoImage.InitialImage = Resource.bravotro_logov2;
                LogoImage.Image = Resource.bravotro_logov2;
                PrivacyPolicyLink.Links.Clear();
                // The link covers the label's whole text from index 0, so a click anywhere on it
                // raises LinkClicked.
                LinkLabel.Link link = new LinkLabel.Link(0, PrivacyPolicyLink.Text.Length, InternalConstants.PrivacyPolicyURL);
                PrivacyPolicyLink.Links.Add(link);
            }

            string[] TitleText = new string[6];
            TitleText[0] = "About ";
            TitleText[1] = InternalConstants.AssemblyTitle;
            TitleText[2] = " -";
            TitleText[3] = " " + Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
            TitleText[4] = "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
            TitleText[5] = "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();
            this.Text = string.Concat(TitleText);

            // The font family comes from BasicFont, while the size and style come from LargeFont.
            VersionLabel.Font = new System.Drawing.Font(InternalConstants.BasicFont, (float)InternalConstants.LargeFont.SizeInPoints, InternalConstants.LargeFont.Style);
            VersionLabel.ForeColor = Color.Navy;
            VersionLabel.Text = string.Concat(InternalConstants.ResM.GetString("Version"),
                " " + Assembly.GetExecutingAssembly().GetName().Version.Major.ToString(),
                "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString(),
                "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString());

            ProductLabel.Text = InternalConstants.AssemblyProduct;
            CompanyLabel.Text = InternalConstants.AssemblyCompany;
            CopyrightLabel.Text = InternalConstants.AssemblyCopyright;

            ProductLabel.Font = new System.Drawing.Font(InternalConstants.BasicFont, (float)InternalConstants.SmallFont.SizeInPoints, FontStyle.Regular);
            CopyrightLabel.Font = new System.Drawing.Font(InternalConstants.BasicFont, (float)InternalConstants.SmallFont.SizeInPoints, FontStyle.Regular);
            CompanyLabel.Font = new System.Drawing.Font(InternalConstants.BasicFont, (float)InternalConstants.SmallFont.SizeInPoints, FontStyle.Regular);
            ApplicationBlurbLabel.Font = new System.Drawing.Font(InternalConstants.BasicFont, InternalConstants.SmallFont.Size, InternalConstants.SmallFont.Style);
            // There are three cases. If entry 0 has text, entries 0 to 4 are joined with line
            // breaks. Otherwise, if entry 3 has text, it is merged into the resource blurb.
            // Failing both, the plain blurb is shown. A non-null array must hold at least five
            // entries.
            if (MainForm.m_Customisation.Customisation.AboutText != null)
            {
                if (MainForm.m_Customisation.Customisation.AboutText[0].Length > 0)
                {
                    ApplicationBlurbLabel.Text = MainForm.m_Customisation.Customisation.AboutText[0] +
                        "\r\n" + MainForm.m_Customisation.Customisation.AboutText[1] +
                        "\r\n" + MainForm.m_Customisation.Customisation.AboutText[2] +
                        "\r\n" + MainForm.m_Customisation.Customisation.AboutText[3] +
                        "\r\n" + MainForm.m_Customisation.Customisation.AboutText[4] +
                        "\r\n";
                }
                else if (MainForm.m_Customisation.Customisation.AboutText[3].Length > 0)
                {
                    // ONSET and FENNOVIA share the Onset blurb, which also includes the assembly
                    // title.
                    if((InternalConstants.Branding == BRANDING.ONSET) || (InternalConstants.Branding == BRANDING.FENNOVIA))
                    {
                        // The resource string is used as a format string: {0} receives a line
                        // break and {1} receives AboutText[3].
                        ApplicationBlurbLabel.Text = string.Format(InternalConstants.ResM.GetString("ApplicationBlurbStringOnset") + " " + InternalConstants.ProductName + " " + InternalConstants.AssemblyTitle,
                            "\r\n",
                            MainForm.m_Customisation.Customisation.AboutText[3]);
                    } else {
                        ApplicationBlurbLabel.Text = string.Format(InternalConstants.ResM.GetString("ApplicationBlurbString") + " " + InternalConstants.ProductName,
                            "\r\n",
                            MainForm.m_Customisation.Customisation.AboutText[3]);
                    }
                }
                else if ((InternalConstants.Branding == BRANDING.ONSET) || (InternalConstants.Branding == BRANDING.FENNOVIA))
                {
                    ApplicationBlurbLabel.Text = InternalConstants.ResM.GetString("ApplicationBlurbStringOnset") + " " + InternalConstants.ProductName +
                        " " + InternalConstants.AssemblyTitle;
                }
                else
                {
                    ApplicationBlurbLabel.Text = InternalConstants.ResM.GetString("ApplicationBlurbString") + " " + InternalConstants.ProductName;
                }
            }
            else if((InternalConstants.Branding == BRANDING.ONSET) || (InternalConstants.Branding == BRANDING.FENNOVIA))
            {
                ApplicationBlurbLabel.Text = InternalConstants.ResM.GetString("ApplicationBlurbStringOnset") + " " + InternalConstants.ProductName +
                    " " + InternalConstants.AssemblyTitle;
            }
            else
            {
                ApplicationBlurbLabel.Text = InternalConstants.ResM.GetString("ApplicationBlurbString") + " " + InternalConstants.ProductName;
            }

            StartupCheckBox.Text = InternalConstants.ResM.GetString("StartupCheckBox");
            // If this changes the toggle state, ToggleStateChanged writes the same value back to
            // the profile, so loading alters nothing.
            StartupCheckBox.Checked = UserProfile.Instance.ShowInfoonStartup;

            // Before Windows Vista (major version 6), or without visual styles, the form moves
            // down by 70 scaled pixels. For example, with a ScaleValue of 1.5 it moves 105 pixels.
            if ((Environment.OSVersion.Version.Major < 6) || !Application.RenderWithVisualStyles)
            {
                this.Top = this.Top + (int)(70 * MainForm.ScaleValue);
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so closing is marshalled to
        /// the UI thread. If Invoke throws, for example because the form's handle no longer exists,
        /// the timer is stopped and disposed so it does not fire again.
        /// </summary>
        private void TimerExpired(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                object ReturnValue = this.Invoke(closedelegate);
            }
            catch
            {
                autoclose.Enabled = false;
                autoclose.Dispose();
            }
        }
        /// <summary>
        /// This runs on the UI thread through Invoke; it closes the form, then stops and disposes
        /// the timer so Elapsed is not raised again.
        /// </summary>
        private void CloseForm() /// For the timer
        {
            this.Close();
            autoclose.Enabled = false;
            autoclose.Dispose();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// F1 is caught at the command-key stage, before any control sees it, and then passed to
        /// base processing so the key is not swallowed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1) { AboutHelp_Click(null, EventArgs.Empty); }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AboutHelp_Click(object sender, EventArgs e)
        {
            if (InternalConstants.Branding == BRANDING.ONSET) { GlobalSettings.ShowHelp(HELP_TOPICS.ABOUT_ONSET); }
            else { GlobalSettings.ShowHelp(HELP_TOPICS.ABOUT); }
        }

        /// <summary>
        /// Every toggle writes to UserProfile at once, with no separate save step in this form.
        /// </summary>
        private void StartupCheckBox_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UserProfile.Instance.ShowInfoonStartup = StartupCheckBox.Checked;
        }

        private void AboutBox_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// KeyPreview is enabled on the form, so Escape reaches this handler even when a child
        /// control has focus.
        /// </summary>
        private void AboutBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// This keeps Top at least the help button's bottom edge plus 70 scaled pixels. For
        /// example, with AboutHelp.Top 10, Height 30 and ScaleValue 1, Top becomes at least 110.
        /// </summary>
        private void AboutBox_Shown(object sender, EventArgs e)
        {
            this.Top = Math.Max(this.Top, (int)(AboutHelp.Height + AboutHelp.Top + 70 * MainForm.ScaleValue));
        }

        private void PrivacyPolicyLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception while opening the URL is replaced by a localized error dialog that
                // carries the ABOUT help topic.
                Process.Start(InternalConstants.PrivacyPolicyURL);
            }
            catch
            {
                DialogBox MsgBox = new DialogBox(string.Format(InternalConstants.ResM.GetString("Error_Opening_Link"),
                        InternalConstants.ResM.GetString("MsgBox_URL1")), InternalConstants.ResM.GetString("ErrorString"),
                        MessageBoxButtons.OK, RadMessageIcon.Error, 0, true, 0, true, HELP_TOPICS.ABOUT);

                try
                {
                    DialogResult d = MsgBox.ShowDialog(this);
                }
                finally
                {
                    // The dialog is disposed in finally, so it is released even if ShowDialog
                    // throws.
                    MsgBox.Dispose();
                }
            }
        }

        /// <summary>
        /// This stays null unless the constructor was called with StartUp true.
        /// </summary>
        private System.Timers.Timer autoclose;
        private CloseFormDelegate closedelegate;
        private delegate void CloseFormDelegate();
    }
}
