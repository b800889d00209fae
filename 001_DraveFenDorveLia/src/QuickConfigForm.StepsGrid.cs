/*
 * Builds and updates the quick-config window: it disposes the interface panel's controls on close,
 * sizes the window when it is shown, styles the steps grid and keeps it from selecting rows, and
 * fills the main scroll panel's status text and buttons. DisplayConfiguringText puts the status
 * label at index 0 of MainScrollPanel's container. DisplayConfiguredText later casts that same
 * index to RadLabel, so it must run after DisplayConfiguringText has added the label. When the
 * panel holds more controls, DisplayConfiguredText also updates the certificate buttons through
 * DisplayCalCertButton and rewrites the label at index 1.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DraveFen;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        private void ConfigWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (InterfaceScrollPanel.PanelContainer.Controls != null)
            {
                // Walks the children from last to first so that disposing one cannot shift the
                // indexes still to be visited.
                for (int x = InterfaceScrollPanel.PanelContainer.Controls.Count - 1; x > 0; x--)
                {
                    // A child that is not a ConfigureControl makes the cast throw, and the empty
                    // catch skips it.
                    try
                    {
                        ConfigureControl cc = (ConfigureControl)(InterfaceScrollPanel.PanelContainer.Controls[x]);
                        if (cc != null)
                            cc.Dispose();
                    }
                    catch
                    {
                    }
                }

                // Clear removes every remaining child from the collection, including any the loop
                // did not dispose.
                InterfaceScrollPanel.PanelContainer.Controls.Clear();
            }
        }

        /// <summary>
        /// Sets the height to RecoverButton's bottom edge plus a margin, chosen by culture,
        /// NeedsUICorrection, scale, OS version and online state. For example, in the final branch
        /// at ScaleValue 1.5 the margin is 117 * 1.5 = 175.5, and the cast to int truncates the
        /// whole sum.
        /// </summary>
        private void ConfigWindow_Shown(object sender, EventArgs e)
        {
            BaseForm.SetWindowTheme(this);
            // Any of three conditions picks the larger margins: a UI correction is needed, the OS
            // major version is below 10, or the fleet service is offline.
            if (InternalConstants.NeedsUICorrection || double.Parse(Environment.OSVersion.Version.Major.ToString()) < 10 || !FleetForm.OnlineStatus())
            {
                if (InternalConstants.Culture.Name.Equals(Strings.German) && !InternalConstants.NeedsUICorrection)
                {
                    if (MainForm.ScaleValue == 1)
                        this.Height = RecoverButton.Bottom + 137;
                    else if (MainForm.ScaleValue == 1.25)
                        this.Height = RecoverButton.Location.Y + RecoverButton.Height + 137;
                    else
                        this.Height = (int)(RecoverButton.Location.Y + RecoverButton.Height + 137 * MainForm.ScaleValue);
                }
                else
                {
                    if (InternalConstants.NeedsUICorrection)
                    {
                        if (InternalConstants.Culture.Name.Equals(Strings.German))
                        {
                            if (MainForm.ScaleValue == 1)
                                this.Height = RecoverButton.Bottom + 187;
                            else
                                this.Height = RecoverButton.Bottom + 208;
                        }
                        else if (MainForm.ScaleValue == 1)
                            this.Height = RecoverButton.Location.Y + RecoverButton.Height + 162;
                        else
                            this.Height = (int)(RecoverButton.Location.Y + RecoverButton.Height + 162 * MainForm.ScaleValue);
                        // The height above was measured from RecoverButton's old position, before
                        // these lines move the buttons. Next sits 6 px below the interface panel,
                        // the other buttons share its top, and Recover sits 6 px below Next.
                        this.MinimumSize = new Size(this.Width, InterfaceScrollPanel.Height + MainScrollPanel.Height + 100);
                        ConfigureNextButton.Top = InterfaceScrollPanel.Bottom + 6;
                        ConfigureAgainButton.Top = ConfigureNextButton.Location.Y;
                        ConfigureHelpButton.Top = ConfigureNextButton.Location.Y;
                        ConfigureCancelButton.Top = ConfigureNextButton.Location.Y;
                        RecoverButton.Top = ConfigureNextButton.Bottom + 6;
                    }
                    else
                        this.Height = (int)(RecoverButton.Location.Y + RecoverButton.Height + 142 * MainForm.ScaleValue);
                }
            }
            else
                this.Height = (int)(RecoverButton.Location.Y + RecoverButton.Height + 117 * MainForm.ScaleValue);
        }

        private void ConfigWizardStepsGrid_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Every time a cell is formatted it gets a fresh light Segoe UI font and a 5 px left
            // and top margin.
            e.CellElement.ShouldPaint = false;

            e.CellElement.Font = new Font(InternalConstants.LightSegoeUIFontName, InternalConstants.TableSegoeUIFontSize);

            e.CellElement.Margin = new Padding(5, 5, 0, 0);
        }

        private void ConfigWizardStepsGrid_CreateRow(object sender, GridViewCreateRowEventArgs e)
        {
            e.RowInfo.Height = 25;
        }

        /// <summary>
        /// Cancelling every change of the current row stops the user from selecting rows, so the
        /// grid only displays the steps.
        /// </summary>
        private void ConfigWizardStepsGrid_CurrentRowChanging(object sender, CurrentRowChangingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Appends the finished message to the status label, then marks the final screen by setting
        /// finalscreen and enabling ConfigureAgainButton.
        /// </summary>
        private void DisplayConfiguredText()
        {
            RadLabel ConfigureTextLabel = (RadLabel)MainScrollPanel.PanelContainer.Controls[0];
            ConfigureTextLabel.Text = ConfigureTextLabel.Text + InternalConstants.ResM.GetString(InternalStrings.TryingTextReplaceProductNameText).Replace(Strings.DraveFenText, InternalConstants.ProductName);
            finalscreen = true;
            ConfigureAgainButton.Enabled = true;

            // The value is false when there is no logger and true when the first logger has
            // stopped logging. Otherwise it comes from that logger's supressed product flag, and
            // it decides whether the certificate button is enabled.
            bool supress;
            if (!BaseForm.loggers.Count.Equals(0))
            {
                if (BaseForm.loggers[0].LoggingEnded.Equals(false))
                    supress = BaseForm.loggers[0].ProductInfo.ExtraFlags.HasFlag(PCUSB_Product_Update.supressed);
                else
                    supress = true;
            }
            else
                supress = false;

            // The certificate buttons and the fleet text's label at index 1 exist only when the
            // panel holds more than the status label.
            if (MainScrollPanel.PanelContainer.Controls.Count > 1)
                DisplayCalCertButton(supress);
            else
                return;

            // The fleet text names the first logger's product, so with no logger it is left as it is.
            if (!BaseForm.loggers.Count.Equals(0))
            {
                // Replaces the question text in the index-1 label with the in-transit text,
                // followed by the product header and a dot.
                string FleetText = InternalConstants.ResM.GetString(InternalStrings.FleetManagementInTransitText) + FleetForm.ProductLogoHeader(BaseForm.loggers[0].ProductInfo) + Strings.DisplayDot;
                ((RadLabel)MainScrollPanel.PanelContainer.Controls[1]).Text = ((RadLabel)MainScrollPanel.PanelContainer.Controls[1]).Text.Replace(InternalConstants.ResM.GetString(InternalStrings.FleetManagementQuestionText), FleetText);
            }
            // The OBBERA branding hides the fleet label; any other branding shows it.
            if (InternalConstants.Branding == BRANDING.OBBERA)
                MainScrollPanel.PanelContainer.Controls[1].Visible = false;
            else
                MainScrollPanel.PanelContainer.Controls[1].Visible = true;
        }

        /// <summary>
        /// The button at CertPDFLinkButtonLocation follows the argument, and the one after it is
        /// always enabled. The OBBERA branding then disables and hides both buttons, whatever the
        /// argument was.
        /// </summary>
        private void DisplayCalCertButton(bool calButtonEnabled)
        {
            MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation].Enabled = calButtonEnabled;
            MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation + 1].Enabled = true;

            if (InternalConstants.Branding == BRANDING.OBBERA)
            {
                MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation].Enabled = false;
                MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation].Visible = false;
                MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation + 1].Enabled = false;
                MainScrollPanel.PanelContainer.Controls[CertPDFLinkButtonLocation + 1].Visible = false;
            }
        }

        private void DisplayConfiguringText()
        {
            // An empty panel means this is the first call, so the label is created. Later calls
            // only replace its text.
            if (MainScrollPanel.PanelContainer.Controls.Count.Equals(0))
            {
                RadLabel ConfiguringText = new RadLabel();

                // The text is wrapped at 270 px, matching the label's maximum width, so the
                // label's own wrapping agrees with the manual breaks.
                string ConfigureStatusText = DialogBox.WrapText(InternalConstants.ResM.GetString(InternalStrings.ConfiguringProductStatusText).Replace(Strings.DraveFenText, InternalConstants.ProductName), InternalConstants.ParagraphFont, 270);

                ConfiguringText.Text = ConfigureStatusText;
                ConfiguringText.AutoSize = true;
                ConfiguringText.TextWrap = true;
                ConfiguringText.MaximumSize = new Size(270, 300);
                ConfiguringText.Location = new Point(5, 6);
                MainScrollPanel.PanelContainer.Controls.Add(ConfiguringText);
            }
            else
                ((RadLabel)MainScrollPanel.PanelContainer.Controls[0]).Text = DialogBox.WrapText(InternalConstants.ResM.GetString(InternalStrings.ConfiguringProductStatusText).Replace(Strings.DraveFenText, InternalConstants.ProductName), InternalConstants.ParagraphFont, 270);
        }
    }
}
