/*
 * A modal settings dialog that copies the automation e-mail and SMTP settings from
 * Properties.Settings.Default.Automation into its controls when shown, and writes them back when
 * OK or the test button is used. Handlers chain through shared state: radio, check box and text
 * events adjust port, server and enabled fields, and the inUpdate flag stops the server handler
 * from reacting to text set by the OAuth2 handler. Saving ends by casting Owner to MainForm and
 * calling SaveSettings, and closing notifies the owner through ContactConfigChange, so the form
 * must be shown with a MainForm owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class EmailSettings : RadForm
    {
        /// <summary>
        /// Text passed to InternalConstants.FormatMessage for the warning box shown when
        /// EmailSettingsValid returns false.
        /// </summary>
        private string errortext;
        /// <summary>
        /// Converts the SMTP password between the stored encrypted string and the plain text shown
        /// in SMTPPassword.
        /// </summary>
        private StringEncrypt encrypt;
        /// <summary>
        /// True only while Oauth2Radio_CheckedChanged writes the server name, so
        /// SMTPServer_TextChanged skips its own switching logic.
        /// </summary>
        private bool inUpdate;
        private System.ComponentModel.IContainer components;
        private RadGroupBox SMTPSettingsGroupBox;
        private RadTextBox SMTPServer;
        private Label PasswordLabel;
        private Label SMTPLabel;
        private RadTextBox SMTPPassword;
        private Label PortLabel;
        private Label UserNameLabel;
        private RadTextBox SMTPUserName;
        private CheckBox SSLCheck;
        private RadGroupBox EmailSettingsGroupBox;
        private RadButton SetttingsTestEmail;
        private PictureBox RecipientsInvalid;
        private RadMaskedEditBox EmailAddress;
        private Label EmailRecipientsLabel;
        private RadDropDownButton SubjectLineDropDown;
        private Label EmailSubjecLabel;
        private RadTextBox EmailSubject;
        private Label EmailLabel;
        private RadTextBox EmailSenderName;
        private Label SenderLabel;
        private RadButton AddRecipient;
        private RadGroupBox AttachmentsGroup;
        private RadCheckBox SendLtdMailCheck;
        private RadCheckBox SendCsvMailCheck;
        private RadCheckBox SendHtmlMailCheck;
        private RadCheckBox SendTextMailCheck;
        private RadCheckBox SendMacMailCheck;
        private RadCheckBox SendPdfMailCheck;
        private RadGroupBox AdvancedGroup;
        private RadButton HelpButton;
        private RadButton OKButton;
        private RadButton CancelButton;
        private RadCheckBox LogErrorsCheck;
        private RadCheckBox LogEmailsCheck;
        private RadCheckBox StorePendingCheck;
        private RadMaskedEditBox SMTPPort;
        /// <summary>
        /// Internal rather than private, so other classes in the same assembly can read or set the
        /// recipient list.
        /// </summary>
        internal RadTextBox EmailRecipients;
        private ToolTip EmailTTControl;
        private Label AutoResumeLabel;
        private RadioButton NamePassRadio;
        private RadioButton Oauth2Radio;
        private RadioButton NoAuthRadio;

        public EmailSettings()
        {
            // Cultures are set before InitializeComponent because ApplyResources reads localized
            // resources for the current UI culture.
            Thread.CurrentThread.CurrentUICulture = InternalConstants.Culture;
            Thread.CurrentThread.CurrentCulture = InternalConstants.WindowsCulture;

            InitializeComponent();

            inUpdate = false;

            // Filling the subject-token menu here means it exists before LoadValues runs in the
            // Shown handler.
            SetDropDownFields(this.SubjectLineDropDown);

            encrypt = new StringEncrypt();

            // Widens the form on Windows versions with major number below 6 or without visual
            // styles; for example, a ScaleValue of 1.5 adds 12 pixels.
            if (Environment.OSVersion.Version.Major < 6 || !Application.RenderWithVisualStyles)
                Width = Width + (int)(8 * MainForm.ScaleValue);

            SendLtdMailCheck.Text = SendLtdMailCheck.Text.Replace("DraveFen", InternalConstants.ProductName);
        }

        /// <summary>
        /// Assignments here raise the controls' change events, so the port and radio handlers run
        /// during loading; SMTPPort is set after SSLCheck and the radios so the stored port wins
        /// over any port those handlers write.
        /// </summary>
        private void LoadValues()
        {
            SMTPServer.Text = Properties.Settings.Default.Automation.SMTPServer;

            SSLCheck.Checked = Properties.Settings.Default.Automation.SMTPSSL;

            NamePassRadio.Checked = Properties.Settings.Default.Automation.SMTPAuthenticate;

            // Checking this radio runs Oauth2Radio_CheckedChanged, which replaces the server just
            // loaded with the Gmail host and turns SSL on.
            Oauth2Radio.Checked = Properties.Settings.Default.Automation.SMTPOAuth2;

            // No-auth is selected only when neither stored flag is set.
            NoAuthRadio.Checked = !Properties.Settings.Default.Automation.SMTPAuthenticate && Properties.Settings.Default.Automation.SMTPOAuth2 == false;

            SMTPPort.Text = Properties.Settings.Default.Automation.SMTPPort.ToString();

            SMTPUserName.Text = Properties.Settings.Default.Automation.SMTPUserName;

            // Stored values of three characters or fewer, such as an empty string, leave the
            // password box blank.
            if (Properties.Settings.Default.Automation.SMTPPassword != null)
                if (Properties.Settings.Default.Automation.SMTPPassword.Length > 3)
                {
                    SMTPPassword.Text = encrypt.CreateUnEncryptedString(Properties.Settings.Default.Automation.SMTPPassword);

                    // If decryption yields an empty string, the stored text is shown as it is
                    // instead.
                    if (SMTPPassword.Text.Length == 0)
                        SMTPPassword.Text = Properties.Settings.Default.Automation.SMTPPassword;
                }

            EmailSenderName.Text = Properties.Settings.Default.Automation.EmailName;

            this.EmailAddress.Text = Properties.Settings.Default.Automation.EmailAddress;

            EmailSubject.Text = Properties.Settings.Default.Automation.EmailSubject;

            EmailRecipients.Text = Properties.Settings.Default.Automation.EmailRecipients;

            SendLtdMailCheck.Checked = Properties.Settings.Default.Automation.EmailLTFile;

            SendPdfMailCheck.Checked = Properties.Settings.Default.Automation.EmailPDFFile;

            SendCsvMailCheck.Checked = Properties.Settings.Default.Automation.EmailCSVFile;

            SendTextMailCheck.Checked = Properties.Settings.Default.Automation.EmailTextFile;

            SendHtmlMailCheck.Checked = Properties.Settings.Default.Automation.EmailHtmlFile;

            SendMacMailCheck.Checked = Properties.Settings.Default.Automation.EmailMacFile;

            // When every attachment flag is off, the first attachment box is checked so at least
            // one is selected.
            if (!SendLtdMailCheck.Checked && !SendPdfMailCheck.Checked && !SendCsvMailCheck.Checked && !SendTextMailCheck.Checked && !SendHtmlMailCheck.Checked && !SendMacMailCheck.Checked)
                SendLtdMailCheck.Checked = true;

            LogEmailsCheck.Checked = Properties.Settings.Default.Automation.EmailLogging;

            LogErrorsCheck.Checked = Properties.Settings.Default.Automation.EmailErrors;

            StorePendingCheck.Checked = Properties.Settings.Default.Automation.StorePending;

            if (!SendLtdMailCheck.Checked && !SendPdfMailCheck.Checked && !SendCsvMailCheck.Checked && !SendTextMailCheck.Checked && !SendHtmlMailCheck.Checked && !SendMacMailCheck.Checked)
                Properties.Settings.Default.Automation.EmailLTFile = true;

            // Both logging boxes get the same resource string as their tooltip.
            EmailTTControl.SetToolTip(LogEmailsCheck, InternalConstants.ResM.GetString("m3829"));
            EmailTTControl.SetToolTip(LogErrorsCheck, InternalConstants.ResM.GetString("m3829"));
        }

        /// <summary>
        /// Any exception is discarded, so fields assigned before it keep their new values and the
        /// owner's SaveSettings is not called.
        /// </summary>
        private void SaveValues()
        {
            try
            {
                Properties.Settings.Default.Automation.SMTPServer = SMTPServer.Text.Trim();
                // An empty port saves as 25; a value too large for UInt16 throws and ends the save
                // through the catch.
                if (SMTPPort.Text.Trim().Length > 0)
                    Properties.Settings.Default.Automation.SMTPPort = Convert.ToUInt16(SMTPPort.Value);
                else
                    Properties.Settings.Default.Automation.SMTPPort = 25;

                Properties.Settings.Default.Automation.SMTPOAuth2 = Oauth2Radio.Checked;
                // OAuth2 and no-auth keep no user name or password in the settings.
                if (Oauth2Radio.Checked || NoAuthRadio.Checked)
                {
                    Properties.Settings.Default.Automation.SMTPUserName = "";
                    Properties.Settings.Default.Automation.SMTPPassword = "";
                }
                else
                {
                    Properties.Settings.Default.Automation.SMTPUserName = SMTPUserName.Text.Trim();
                    // Only a non-empty password is encrypted; an empty one is stored as an empty
                    // string, which LoadValues then leaves blank.
                    if (SMTPPassword.Text.Length > 0)
                        Properties.Settings.Default.Automation.SMTPPassword = encrypt.Encrypt(SMTPPassword.Text);
                    else
                        Properties.Settings.Default.Automation.SMTPPassword = "";
                }

                Properties.Settings.Default.Automation.SMTPSSL = this.SSLCheck.Checked;
                Properties.Settings.Default.Automation.SMTPAuthenticate = this.NamePassRadio.Checked;
                // No-auth overrides both flags, so SMTPAuthenticate and SMTPOAuth2 are never saved
                // as true together with it.
                if (NoAuthRadio.Checked)
                {
                    Properties.Settings.Default.Automation.SMTPAuthenticate = false;
                    Properties.Settings.Default.Automation.SMTPOAuth2 = false;
                }

                Properties.Settings.Default.Automation.EmailName = EmailSenderName.Text;

                // A changed sender address clears the refresh token, which makes the OAuth2 branch
                // in OKButton_Click run again for the new address.
                if (Properties.Settings.Default.Automation.EmailAddress != this.EmailAddress.Text)
                    Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken = "";

                Properties.Settings.Default.Automation.EmailAddress = this.EmailAddress.Text;

                Properties.Settings.Default.Automation.EmailSubject = EmailSubject.Text;

                Properties.Settings.Default.Automation.EmailRecipients = EmailRecipients.Text;

                Properties.Settings.Default.Automation.EmailLTFile = SendLtdMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailPDFFile = SendPdfMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailCSVFile = SendCsvMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailTextFile = SendTextMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailHtmlFile = SendHtmlMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailMacFile = SendMacMailCheck.Checked;

                Properties.Settings.Default.Automation.EmailLogging = LogEmailsCheck.Checked;

                Properties.Settings.Default.Automation.EmailErrors = LogErrorsCheck.Checked;

                Properties.Settings.Default.Automation.StorePending = StorePendingCheck.Checked;

                ((MainForm)this.Owner).SaveSettings();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses every second entry of the subject list, starting at index 0; each is split on ';'
        /// into the menu text (part 0) and the token kept in Name (part 1), so an entry without ';'
        /// throws.
        /// </summary>
        private void SetDropDownFields(RadDropDownButton DropDownButton)
        {
            List<string> EmailSubjects = MainForm.GetEmailSubjects();
            for (int n = 0; n < EmailSubjects.Count; n += 2)
            {
                RadMenuItem MenuItem = new RadMenuItem();
                string[] Items = EmailSubjects[n].Split(new char[] { ';' });
                MenuItem.Text = Items[0];
                MenuItem.Name = Items[1];
                MenuItem.Click += new EventHandler(DropDownButtonClick);
                int i = DropDownButton.Items.Add(MenuItem);
            }
        }

        private void DropDownButtonClick(object sender, EventArgs e)
        {
            // Inserts the clicked item's token at the caret without replacing any selected text.
            EmailSubject.Text = EmailSubject.Text.Insert(EmailSubject.SelectionStart, ((RadMenuItem)sender).Name);
        }

        /// <summary>
        /// Only switches between the standard port constants: with SSL on, an empty or PortOut25
        /// value becomes PortOut587; with SSL off, empty, PortOut465 or PortOut587 becomes
        /// PortOut25; any other port is left alone.
        /// </summary>
        private void SSLCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (SSLCheck.Checked)
            {
                if (SMTPPort.Text.Length == 0 ||
                    SMTPPort.Text == InternalConstants.PortOut25)
                    SMTPPort.Text = InternalConstants.PortOut587;
            }
            else
            {
                if (SMTPPort.Text.Length == 0 ||
                    (SMTPPort.Text == InternalConstants.PortOut465 || SMTPPort.Text == InternalConstants.PortOut587))
                    SMTPPort.Text = InternalConstants.PortOut25;
            }
        }

        /// <summary>
        /// On invalid input the warning is shown and the form stays open; on valid input the values
        /// are saved before the OAuth2 check so it reads the refresh token as just updated.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (EmailSettingsValid() == false)
            {
                DialogBox dbox = new DialogBox(InternalConstants.FormatMessage(errortext, "m42", false), InternalConstants.ResM.GetString("m3425"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, (int)DialogResult.None, false, (int)MessageBoxDefaultButton.Button1, false, HELP_TOPICS.HELP_TOPIC_NONE);

                try
                {
                    DialogResult result = dbox.ShowDialog(this);
                    return;
                }
                finally
                {
                    // The finally block also runs after the return inside try, so the dialog is
                    // always disposed.
                    if (dbox != null) dbox.Dispose();
                }
            }
            else
            {
                SaveValues();

                // Sends through SMTP with Automation false only for OAuth2 when the server name is
                // longer than three characters and no refresh token is stored.
                if (Oauth2Radio.Checked &&
                    Properties.Settings.Default.Automation.SMTPServer.Length > 3 &&
                    Properties.Settings.Default.Automation.SMTPOAuth2RefreshToken.Length == 0)
                {
                    SMTP smtp = new SMTP();
                    smtp.Automation = false;
                    smtp.SendSmtpEmail(this);
                }

                ((MainForm)this.Owner).ContactConfigChange();

                this.Close();
            }
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            GlobalSettings.ShowHelp(HELP_TOPICS.EmailSettings);
        }

        /// <summary>
        /// Besides EmailSettingsValid, a test also requires a server name.
        /// </summary>
        private void SetttingsTestEmail_Click(object sender, EventArgs e)
        {
            if (!EmailSettingsValid() ||
                SMTPServer.Text.Length == 0)
            {
                DialogBox dbox = new DialogBox(InternalConstants.FormatMessage(errortext, "m42", false), InternalConstants.ResM.GetString("m3425"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, (int)DialogResult.None, false, (int)MessageBoxDefaultButton.Button1, false, HELP_TOPICS.HELP_TOPIC_NONE);

                try
                {
                    DialogResult result = dbox.ShowDialog(this);
                    return;
                }
                finally
                {
                    if (dbox != null) dbox.Dispose();
                }
            }

            // The settings are saved before the test send, so Cancel afterwards does not undo
            // them.
            SaveValues();

            SMTP smtp = new SMTP();
            // Unlike the OK path, the test send sets Automation to true.
            smtp.Automation = true;
            smtp.SendSmtpEmail(this);
        }

        /// <summary>
        /// Clamps typed port text: for example "70000" becomes PortOut25, a negative number becomes
        /// PortOut0, and text that int.Parse cannot read, such as "abc", throws and becomes
        /// PortOut0 in the catch.
        /// </summary>
        private void SMTPPort_TextChanged(object sender, EventArgs e)
        {
            if (SMTPPort.Text.Length == 0)
                return;

            // The UnInitialized placeholder text is left as it is.
            if (SMTPPort.Text == InternalConstants.UnInitialized)
                return;

            try
            {
                if (int.Parse(SMTPPort.Text) > 65535)
                    SMTPPort.Text = InternalConstants.PortOut25;
                if (int.Parse(SMTPPort.Text) < 0)
                    SMTPPort.Text = InternalConstants.PortOut0;

                Convert.ToUInt16(SMTPPort.Text);
            }
            catch
            {
                SMTPPort.Text = InternalConstants.PortOut0;
            }
        }

        /// <summary>
        /// Closes without calling SaveValues, but still tells the owner the contact configuration
        /// may have changed.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            ((MainForm)this.Owner).ContactConfigChange();

            this.Close();
        }

        /// <summary>
        /// Loading here, not in the constructor, means the owner is set and the designer defaults
        /// are already in place when the values are overwritten.
        /// </summary>
        private void EmailSettings_Shown(object sender, EventArgs e)
        {
            LoadValues();

            // Fits the width to the help button's right edge plus a scaled margin; for example,
            // Left 400, Width 30 and ScaleValue 1.25 give 400 + 30 + 20 = 450.
            this.Width = (int)(HelpButton.Left + HelpButton.Width + 16 * MainForm.ScaleValue);
        }

        private void EmailSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (char)Keys.Escape)
                this.Close();
        }

        /// <summary>
        /// Name and password fields are editable only while this radio is checked.
        /// </summary>
        private void NamePassRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (NamePassRadio.Checked)
            {
                SMTPUserName.Enabled = true;
                SMTPPassword.Enabled = true;
                return;
            }

            SMTPUserName.Enabled = false;
            SMTPPassword.Enabled = false;
        }

        /// <summary>
        /// Choosing OAuth2 fills in the Gmail host, SSL and PortOut587; inUpdate is raised around
        /// these assignments so SMTPServer_TextChanged ignores the host it causes. Setting SSLCheck
        /// may change the port first, which the next line then overwrites.
        /// </summary>
        private void Oauth2Radio_CheckedChanged(object sender, EventArgs e)
        {
            if (Oauth2Radio.Checked)
            {
                SMTPUserName.Enabled = true;
                SMTPPassword.Enabled = true;

                inUpdate = true;
                SMTPServer.Text = "smtp.gmail.com";
                SSLCheck.Checked = true;
                SMTPPort.Text = InternalConstants.PortOut587;
                inUpdate = false;
                return;
            }

            SMTPUserName.Enabled = false;
            SMTPPassword.Enabled = false;
        }

        /// <summary>
        /// Typing the Gmail host switches to OAuth2 with SSL and PortOut587, but only when the
        /// saved settings, not the text boxes, hold no user name and no password.
        /// </summary>
        private void SMTPServer_TextChanged(object sender, EventArgs e)
        {
            if (SMTPServer.Text.Length == 0)
                return;

            if (SMTPServer.Text == "smtp.gmail.com" &&
                !inUpdate)
            {
                if (Properties.Settings.Default.Automation.SMTPUserName.Length == 0)
                {
                    if (Properties.Settings.Default.Automation.SMTPPassword.Length == 0)
                    {
                        Oauth2Radio.Checked = true;
                        SSLCheck.Checked = true;
                        SMTPPort.Text = InternalConstants.PortOut587;
                    }
                }
            }
        }

        /// <summary>
        /// Escape goes through CancelButton_Click, so the owner is notified before the key is
        /// passed on to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
                this.CancelButton_Click(null, EventArgs.Empty);

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip component, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with layout suspended and wires the event handlers; the
        /// NamePassRadio and attachment check states set here are defaults that LoadValues
        /// replaces, and NamePassRadio is checked before its handler is attached, so that handler
        /// does not run here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailSettings));
            this.SMTPSettingsGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.NoAuthRadio = new System.Windows.Forms.RadioButton();
            this.Oauth2Radio = new System.Windows.Forms.RadioButton();
            this.NamePassRadio = new System.Windows.Forms.RadioButton();
            this.SMTPPort = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.SMTPServer = new Telerik.WinControls.UI.RadTextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.SMTPLabel = new System.Windows.Forms.Label();
            this.SMTPPassword = new Telerik.WinControls.UI.RadTextBox();
            this.PortLabel = new System.Windows.Forms.Label();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.SMTPUserName = new Telerik.WinControls.UI.RadTextBox();
            this.SSLCheck = new System.Windows.Forms.CheckBox();
            this.EmailSettingsGroupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.AddRecipient = new Telerik.WinControls.UI.RadButton();
            this.SetttingsTestEmail = new Telerik.WinControls.UI.RadButton();
            this.RecipientsInvalid = new System.Windows.Forms.PictureBox();
            this.EmailAddress = new Telerik.WinControls.UI.RadMaskedEditBox();
            this.EmailRecipients = new Telerik.WinControls.UI.RadTextBox();
            this.EmailRecipientsLabel = new System.Windows.Forms.Label();
            this.SubjectLineDropDown = new Telerik.WinControls.UI.RadDropDownButton();
            this.EmailSubjecLabel = new System.Windows.Forms.Label();
            this.EmailSubject = new Telerik.WinControls.UI.RadTextBox();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.EmailSenderName = new Telerik.WinControls.UI.RadTextBox();
            this.SenderLabel = new System.Windows.Forms.Label();
            this.AttachmentsGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.SendLtdMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.SendCsvMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.SendHtmlMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.SendTextMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.SendMacMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.SendPdfMailCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.AdvancedGroup = new Telerik.WinControls.UI.RadGroupBox();
            this.AutoResumeLabel = new System.Windows.Forms.Label();
            this.StorePendingCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.LogErrorsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.LogEmailsCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.HelpButton = new Telerik.WinControls.UI.RadButton();
            this.OKButton = new Telerik.WinControls.UI.RadButton();
            this.CancelButton = new Telerik.WinControls.UI.RadButton();
            this.EmailTTControl = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SMTPSettingsGroupBox)).BeginInit();
            this.SMTPSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPUserName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSettingsGroupBox)).BeginInit();
            this.EmailSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddRecipient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SetttingsTestEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecipientsInvalid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailRecipients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectLineDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSenderName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttachmentsGroup)).BeginInit();
            this.AttachmentsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SendLtdMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendCsvMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendHtmlMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendTextMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendMacMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendPdfMailCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvancedGroup)).BeginInit();
            this.AdvancedGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StorePendingCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogErrorsCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogEmailsCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // SMTPSettingsGroupBox
            // 
            resources.ApplyResources(this.SMTPSettingsGroupBox, "SMTPSettingsGroupBox");
            this.SMTPSettingsGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.SMTPSettingsGroupBox.Controls.Add(this.NoAuthRadio);
            this.SMTPSettingsGroupBox.Controls.Add(this.Oauth2Radio);
            this.SMTPSettingsGroupBox.Controls.Add(this.NamePassRadio);
            this.SMTPSettingsGroupBox.Controls.Add(this.SMTPPort);
            this.SMTPSettingsGroupBox.Controls.Add(this.SMTPServer);
            this.SMTPSettingsGroupBox.Controls.Add(this.PasswordLabel);
            this.SMTPSettingsGroupBox.Controls.Add(this.SMTPLabel);
            this.SMTPSettingsGroupBox.Controls.Add(this.SMTPPassword);
            this.SMTPSettingsGroupBox.Controls.Add(this.PortLabel);
            this.SMTPSettingsGroupBox.Controls.Add(this.UserNameLabel);
            this.SMTPSettingsGroupBox.Controls.Add(this.SMTPUserName);
            this.SMTPSettingsGroupBox.Controls.Add(this.SSLCheck);
            this.SMTPSettingsGroupBox.Name = "SMTPSettingsGroupBox";
            // 
            // NoAuthRadio
            // 
            resources.ApplyResources(this.NoAuthRadio, "NoAuthRadio");
            this.NoAuthRadio.AccessibleRole = System.Windows.Forms.AccessibleRole.RadioButton;
            this.NoAuthRadio.Name = "NoAuthRadio";
            this.NoAuthRadio.TabStop = true;
            this.NoAuthRadio.UseVisualStyleBackColor = true;
            // 
            // Oauth2Radio
            // 
            resources.ApplyResources(this.Oauth2Radio, "Oauth2Radio");
            this.Oauth2Radio.Name = "Oauth2Radio";
            this.Oauth2Radio.UseVisualStyleBackColor = true;
            this.Oauth2Radio.CheckedChanged += new System.EventHandler(this.Oauth2Radio_CheckedChanged);
            // 
            // NamePassRadio
            // 
            resources.ApplyResources(this.NamePassRadio, "NamePassRadio");
            this.NamePassRadio.Checked = true;
            this.NamePassRadio.Name = "NamePassRadio";
            this.NamePassRadio.TabStop = true;
            this.NamePassRadio.UseVisualStyleBackColor = true;
            this.NamePassRadio.CheckedChanged += new System.EventHandler(this.NamePassRadio_CheckedChanged);
            // 
            // SMTPPort
            // 
            resources.ApplyResources(this.SMTPPort, "SMTPPort");
            this.SMTPPort.Name = "SMTPPort";
            this.SMTPPort.RootElement.MinSize = new System.Drawing.Size(0, 24);
            this.SMTPPort.TabStop = false;
            this.SMTPPort.TextChanged += new System.EventHandler(this.SMTPPort_TextChanged);
            // 
            // SMTPServer
            // 
            resources.ApplyResources(this.SMTPServer, "SMTPServer");
            this.SMTPServer.MaxLength = 255;
            this.SMTPServer.Name = "SMTPServer";
            this.SMTPServer.TextChanged += new System.EventHandler(this.SMTPServer_TextChanged);
            // 
            // PasswordLabel
            // 
            resources.ApplyResources(this.PasswordLabel, "PasswordLabel");
            this.PasswordLabel.Name = "PasswordLabel";
            // 
            // SMTPLabel
            // 
            resources.ApplyResources(this.SMTPLabel, "SMTPLabel");
            this.SMTPLabel.Name = "SMTPLabel";
            // 
            // SMTPPassword
            // 
            resources.ApplyResources(this.SMTPPassword, "SMTPPassword");
            this.SMTPPassword.MaxLength = 255;
            this.SMTPPassword.Name = "SMTPPassword";
            this.SMTPPassword.PasswordChar = '●';
            // 
            // PortLabel
            // 
            resources.ApplyResources(this.PortLabel, "PortLabel");
            this.PortLabel.Name = "PortLabel";
            // 
            // UserNameLabel
            // 
            resources.ApplyResources(this.UserNameLabel, "UserNameLabel");
            this.UserNameLabel.Name = "UserNameLabel";
            // 
            // SMTPUserName
            // 
            resources.ApplyResources(this.SMTPUserName, "SMTPUserName");
            this.SMTPUserName.MaxLength = 255;
            this.SMTPUserName.Name = "SMTPUserName";
            // 
            // SSLCheck
            // 
            resources.ApplyResources(this.SSLCheck, "SSLCheck");
            this.SSLCheck.Name = "SSLCheck";
            this.SSLCheck.UseVisualStyleBackColor = true;
            this.SSLCheck.CheckedChanged += new System.EventHandler(this.SSLCheck_CheckedChanged);
            // 
            // EmailSettingsGroupBox
            // 
            resources.ApplyResources(this.EmailSettingsGroupBox, "EmailSettingsGroupBox");
            this.EmailSettingsGroupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.EmailSettingsGroupBox.Controls.Add(this.AddRecipient);
            this.EmailSettingsGroupBox.Controls.Add(this.SetttingsTestEmail);
            this.EmailSettingsGroupBox.Controls.Add(this.RecipientsInvalid);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailAddress);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailRecipients);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailRecipientsLabel);
            this.EmailSettingsGroupBox.Controls.Add(this.SubjectLineDropDown);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailSubjecLabel);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailSubject);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailLabel);
            this.EmailSettingsGroupBox.Controls.Add(this.EmailSenderName);
            this.EmailSettingsGroupBox.Controls.Add(this.SenderLabel);
            this.EmailSettingsGroupBox.Name = "EmailSettingsGroupBox";
            // 
            // AddRecipient
            // 
            resources.ApplyResources(this.AddRecipient, "AddRecipient");
            this.AddRecipient.Name = "AddRecipient";
            this.AddRecipient.Click += new System.EventHandler(this.AddRecipient_Click);
            // 
            // SetttingsTestEmail
            // 
            resources.ApplyResources(this.SetttingsTestEmail, "SetttingsTestEmail");
            this.SetttingsTestEmail.Name = "SetttingsTestEmail";
            this.SetttingsTestEmail.Click += new System.EventHandler(this.SetttingsTestEmail_Click);
            // 
            // RecipientsInvalid
            // 
            resources.ApplyResources(this.RecipientsInvalid, "RecipientsInvalid");
            this.RecipientsInvalid.Image = global::DraveFen.DorveLia.Properties.Resources.x27;
            this.RecipientsInvalid.Name = "RecipientsInvalid";
            this.RecipientsInvalid.TabStop = false;
            // 
            // EmailAddress
            // 
            resources.ApplyResources(this.EmailAddress, "EmailAddress");
            this.EmailAddress.Name = "EmailAddress";
            this.EmailAddress.TabStop = false;
            // 
            // EmailRecipients
            // 
            resources.ApplyResources(this.EmailRecipients, "EmailRecipients");
            this.EmailRecipients.MaxLength = 1024;
            this.EmailRecipients.Multiline = true;
            this.EmailRecipients.Name = "EmailRecipients";
            this.EmailRecipients.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // EmailRecipientsLabel
            // 
            resources.ApplyResources(this.EmailRecipientsLabel, "EmailRecipientsLabel");
            this.EmailRecipientsLabel.Name = "EmailRecipientsLabel";
            // 
            // SubjectLineDropDown
            // 
            resources.ApplyResources(this.SubjectLineDropDown, "SubjectLineDropDown");
            this.SubjectLineDropDown.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.SubjectLineDropDown.Image = global::DraveFen.DorveLia.Properties.Resources.insert;
            this.SubjectLineDropDown.Name = "SubjectLineDropDown";
            // 
            // EmailSubjecLabel
            // 
            resources.ApplyResources(this.EmailSubjecLabel, "EmailSubjecLabel");
            this.EmailSubjecLabel.Name = "EmailSubjecLabel";
            // 
            // EmailSubject
            // 
            resources.ApplyResources(this.EmailSubject, "EmailSubject");
            this.EmailSubject.MaxLength = 255;
            this.EmailSubject.Name = "EmailSubject";
            // 
            // EmailLabel
            // 
            resources.ApplyResources(this.EmailLabel, "EmailLabel");
            this.EmailLabel.Name = "EmailLabel";
            // 
            // EmailSenderName
            // 
            resources.ApplyResources(this.EmailSenderName, "EmailSenderName");
            this.EmailSenderName.MaxLength = 255;
            this.EmailSenderName.Name = "EmailSenderName";
            // 
            // SenderLabel
            // 
            resources.ApplyResources(this.SenderLabel, "SenderLabel");
            this.SenderLabel.Name = "SenderLabel";
            // 
            // AttachmentsGroup
            // 
            resources.ApplyResources(this.AttachmentsGroup, "AttachmentsGroup");
            this.AttachmentsGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.AttachmentsGroup.Controls.Add(this.SendLtdMailCheck);
            this.AttachmentsGroup.Controls.Add(this.SendCsvMailCheck);
            this.AttachmentsGroup.Controls.Add(this.SendHtmlMailCheck);
            this.AttachmentsGroup.Controls.Add(this.SendTextMailCheck);
            this.AttachmentsGroup.Controls.Add(this.SendMacMailCheck);
            this.AttachmentsGroup.Controls.Add(this.SendPdfMailCheck);
            this.AttachmentsGroup.Name = "AttachmentsGroup";
            // 
            // SendLtdMailCheck
            // 
            resources.ApplyResources(this.SendLtdMailCheck, "SendLtdMailCheck");
            this.SendLtdMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendLtdMailCheck.Name = "SendLtdMailCheck";
            this.SendLtdMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // SendCsvMailCheck
            // 
            resources.ApplyResources(this.SendCsvMailCheck, "SendCsvMailCheck");
            this.SendCsvMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendCsvMailCheck.Name = "SendCsvMailCheck";
            this.SendCsvMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // SendHtmlMailCheck
            // 
            resources.ApplyResources(this.SendHtmlMailCheck, "SendHtmlMailCheck");
            this.SendHtmlMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendHtmlMailCheck.Name = "SendHtmlMailCheck";
            this.SendHtmlMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // SendTextMailCheck
            // 
            resources.ApplyResources(this.SendTextMailCheck, "SendTextMailCheck");
            this.SendTextMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendTextMailCheck.Name = "SendTextMailCheck";
            this.SendTextMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // SendMacMailCheck
            // 
            resources.ApplyResources(this.SendMacMailCheck, "SendMacMailCheck");
            this.SendMacMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendMacMailCheck.Name = "SendMacMailCheck";
            this.SendMacMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // SendPdfMailCheck
            // 
            resources.ApplyResources(this.SendPdfMailCheck, "SendPdfMailCheck");
            this.SendPdfMailCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SendPdfMailCheck.Name = "SendPdfMailCheck";
            this.SendPdfMailCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // AdvancedGroup
            // 
            resources.ApplyResources(this.AdvancedGroup, "AdvancedGroup");
            this.AdvancedGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.AdvancedGroup.Controls.Add(this.AutoResumeLabel);
            this.AdvancedGroup.Controls.Add(this.StorePendingCheck);
            this.AdvancedGroup.Controls.Add(this.LogErrorsCheck);
            this.AdvancedGroup.Controls.Add(this.LogEmailsCheck);
            this.AdvancedGroup.Name = "AdvancedGroup";
            // 
            // AutoResumeLabel
            // 
            resources.ApplyResources(this.AutoResumeLabel, "AutoResumeLabel");
            this.AutoResumeLabel.Name = "AutoResumeLabel";
            // 
            // StorePendingCheck
            // 
            resources.ApplyResources(this.StorePendingCheck, "StorePendingCheck");
            this.StorePendingCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.StorePendingCheck.Name = "StorePendingCheck";
            this.StorePendingCheck.TabStop = false;
            this.StorePendingCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // LogErrorsCheck
            // 
            resources.ApplyResources(this.LogErrorsCheck, "LogErrorsCheck");
            this.LogErrorsCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LogErrorsCheck.Name = "LogErrorsCheck";
            this.LogErrorsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // LogEmailsCheck
            // 
            resources.ApplyResources(this.LogEmailsCheck, "LogEmailsCheck");
            this.LogEmailsCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LogEmailsCheck.Name = "LogEmailsCheck";
            this.LogEmailsCheck.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // HelpButton
            // 
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Image = global::DraveFen.DorveLia.Properties.Resources.help;
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Image = global::DraveFen.DorveLia.Properties.Resources.ok;
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Image = global::DraveFen.DorveLia.Properties.Resources.cancel;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // EmailSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.AdvancedGroup);
            this.Controls.Add(this.AttachmentsGroup);
            this.Controls.Add(this.EmailSettingsGroupBox);
            this.Controls.Add(this.SMTPSettingsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "EmailSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ThemeName = "ControlDefault";
            this.Shown += new System.EventHandler(this.EmailSettings_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EmailSettings_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.SMTPSettingsGroupBox)).EndInit();
            this.SMTPSettingsGroupBox.ResumeLayout(false);
            this.SMTPSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPUserName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSettingsGroupBox)).EndInit();
            this.EmailSettingsGroupBox.ResumeLayout(false);
            this.EmailSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AddRecipient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SetttingsTestEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecipientsInvalid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailRecipients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SubjectLineDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailSenderName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AttachmentsGroup)).EndInit();
            this.AttachmentsGroup.ResumeLayout(false);
            this.AttachmentsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SendLtdMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendCsvMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendHtmlMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendTextMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendMacMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SendPdfMailCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdvancedGroup)).EndInit();
            this.AdvancedGroup.ResumeLayout(false);
            this.AdvancedGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.StorePendingCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogErrorsCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogEmailsCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
