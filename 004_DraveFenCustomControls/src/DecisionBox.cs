/*
 * Yes/no prompt built on a Telerik form. The constructor sets the title, message and icon image,
 * then shows or hides buttons according to its flags. The answer comes back through DialogResult:
 * the Yes, No and Cancel buttons each set it, and the Y and N keys set Yes or No directly. The
 * window is topmost and brings itself to the front when it is shown or moved.
 */
using DraveFen.CustomControls.Resources;
using DraveFen.CustomControls.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.CustomControls
{
    public class DecisionBox : RadForm
    {
        #region Private fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Holds the message text; its minimum size of 380 by 80 is set in InitializeComponent.
        /// </summary>
        private RadLabel DecisionTextLabel;
        private RadButton DecisionYes;
        private PictureBox DecisionBoxImage;
        private RadButton DecisionNo;
        private RadButton CancelActionButton;

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because every later line writes to controls it
        /// creates. The title gets two leading spaces as padding. ShowCancel only makes the third
        /// button visible. OkOnly hides No and relabels Yes, but Yes keeps DialogResult.Yes, so an
        /// OK-only box still reports Yes.
        /// </summary>
        internal DecisionBox(string Message, string Title, RadMessageIcon Icon, int Xposition, int Yposition, bool ShowCancel = false, bool OkOnly = false)
        {
            InitializeComponent();
            this.Text = "  " + Title;
            GetIcon(Icon);
            DecisionTextLabel.Text = Message;
            if (ShowCancel)
            {
                CancelActionButton.Visible = true;
            }
            if (OkOnly)
            {
                DecisionNo.Visible = false;
                DecisionYes.Text = Resources.Resources.OKButtonBT;
            }
            // Works together with the BringToFront calls on Shown and LocationChanged to keep the
            // prompt above other windows.
            TopMost = true;
        }

        /// <summary>The same prompt with the flags before the position (001's Profiles and Downloader call it so).</summary>
        internal DecisionBox(string Message, string Title, RadMessageIcon Icon, bool ShowCancel, bool OkOnly, int Position)
            : this(Message, Title, Icon, Position, Position, ShowCancel, OkOnly) { }
        /// <summary>The prompt with its own text on the Yes button (001's Functions.LoadProfiles: Rename, Replace).</summary>
        internal DecisionBox(string Message, string Title, bool ShowCancel, bool OkOnly, string YesText)
            : this(Message, Title, RadMessageIcon.Question, 0, 0, ShowCancel, OkOnly) { DecisionYes.Text = YesText; }
        /// <summary>The prompt with its own Yes text and icon (001's WizardForm.ShowDownloadStop; its three last flags are not read here).</summary>
        internal DecisionBox(string Message, string Title, bool ShowCancel, string YesText, RadMessageIcon Icon, bool Flag1, bool Flag2, bool Flag3)
            : this(Message, Title, Icon, 0, 0, ShowCancel) { DecisionYes.Text = YesText; }
        /// <summary>
        /// Adds extra key command options for yes and no.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData carries modifier bits, so only a plain Y or N matches; Shift+Y or Ctrl+N
            // fall through unchanged. After closing, the key is still passed to the base handler.
            if (keyData == Keys.Y)
            {
                this.DialogResult = DialogResult.Yes;
            }

            if (keyData == Keys.N)
            {
                this.DialogResult = DialogResult.No;
            }

            if (keyData == Keys.N || keyData == Keys.Y)
            {
                this.Close();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void CloseForm()
        {
            this.Hide();
            this.Close();
        }
        /// <summary>
        /// Get the relevant icon for the message.
        /// </summary>
        private void GetIcon(RadMessageIcon Icon)
        {
            // Any other icon value, such as None, leaves the picture box with whatever image the
            // designer resources gave it.
            switch (Icon)
            {
                case RadMessageIcon.Info:
                    DecisionBoxImage.Image = Properties.Resources.MessageInfo;
                    break;
                case RadMessageIcon.Question:
                    DecisionBoxImage.Image = Properties.Resources.MessageQuestion;
                    break;
                case RadMessageIcon.Exclamation:
                    DecisionBoxImage.Image = Properties.Resources.MessageWarning;
                    break;
                case RadMessageIcon.Error:
                    DecisionBoxImage.Image = Properties.Resources.MessageError;
                    break;
                default:
                    break;
            }
        }

        private void DecisionNo_Click(object sender, EventArgs e)
        {

        }

        private void DecisionYes_Click(object sender, EventArgs e)
        {

        }

        private void CancelActionButton_Click(object sender, EventArgs e)
        {
            // Sets the form's result to Cancel, so callers can tell this button apart from
            // DecisionNo, which returns No.
            this.DialogResult = DialogResult.Cancel;
        }

        private void DecisionBox_Shown(object sender, EventArgs e)
        {
            // Gives the prompt keyboard focus on first display, so Enter, Esc, Y and N reach it
            // straight away.
            this.Focus();
            BringToFront();
        }

        private void DecisionBox_LocationChanged(object sender, EventArgs e)
        {
            // Moving the window raises it again, so it cannot end up behind other windows.
            BringToFront();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here; the check
            // keeps Dispose from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and wires the five controls. AcceptButton makes Enter act as Yes, and
        /// CancelButton makes Esc act as No. Positions, sizes and default texts come from the
        /// DecisionBox resource file through ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DecisionBox));
            this.DecisionTextLabel = new RadLabel();
            this.DecisionYes = new RadButton();
            this.DecisionBoxImage = new PictureBox();
            this.DecisionNo = new RadButton();
            this.CancelActionButton = new RadButton();
            ((ISupportInitialize)(this.DecisionTextLabel)).BeginInit();
            ((ISupportInitialize)(this.DecisionYes)).BeginInit();
            ((ISupportInitialize)(this.DecisionBoxImage)).BeginInit();
            ((ISupportInitialize)(this.DecisionNo)).BeginInit();
            ((ISupportInitialize)(this.CancelActionButton)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // DecisionTextLabel
            // 
            resources.ApplyResources(this.DecisionTextLabel, "DecisionTextLabel");
            this.DecisionTextLabel.Name = "DecisionTextLabel";
            this.DecisionTextLabel.RootElement.MinSize = new System.Drawing.Size(380, 80);
            // 
            // DecisionYes
            // 
            resources.ApplyResources(this.DecisionYes, "DecisionYes");
            this.DecisionYes.DialogResult = DialogResult.Yes;
            this.DecisionYes.Image = Properties.Resources.ButtonOK;
            this.DecisionYes.Name = "DecisionYes";
            this.DecisionYes.Click += new EventHandler(this.DecisionYes_Click);
            // 
            // DecisionBoxImage
            // 
            resources.ApplyResources(this.DecisionBoxImage, "DecisionBoxImage");
            this.DecisionBoxImage.Name = "DecisionBoxImage";
            this.DecisionBoxImage.TabStop = false;
            // 
            // DecisionNo
            // 
            resources.ApplyResources(this.DecisionNo, "DecisionNo");
            this.DecisionNo.DialogResult = DialogResult.No;
            this.DecisionNo.Image = Properties.Resources.ButtonCancel;
            this.DecisionNo.Name = "DecisionNo";
            this.DecisionNo.Click += new EventHandler(this.DecisionNo_Click);
            // 
            // CancelActionButton
            // 
            resources.ApplyResources(this.CancelActionButton, "CancelActionButton");
            this.CancelActionButton.DialogResult = DialogResult.No;
            this.CancelActionButton.Name = "CancelActionButton";
            this.CancelActionButton.Click += new EventHandler(this.CancelActionButton_Click);
            // 
            // DecisionBox
            // 
            this.AcceptButton = this.DecisionYes;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.DecisionNo;
            this.Controls.Add(this.CancelActionButton);
            this.Controls.Add(this.DecisionNo);
            this.Controls.Add(this.DecisionTextLabel);
            this.Controls.Add(this.DecisionYes);
            this.Controls.Add(this.DecisionBoxImage);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DecisionBox";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ThemeName = "ControlDefault";
            this.Shown += new EventHandler(this.DecisionBox_Shown);
            this.LocationChanged += new EventHandler(this.DecisionBox_LocationChanged);
            ((ISupportInitialize)(this.DecisionTextLabel)).EndInit();
            ((ISupportInitialize)(this.DecisionYes)).EndInit();
            ((ISupportInitialize)(this.DecisionBoxImage)).EndInit();
            ((ISupportInitialize)(this.DecisionNo)).EndInit();
            ((ISupportInitialize)(this.CancelActionButton)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
