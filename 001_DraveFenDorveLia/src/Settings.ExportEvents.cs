/*
 * Event handlers for the export section of the settings form. The customise menu items and the
 * email, FTP and export-options buttons each open a modal settings dialog centred over this form,
 * then dispose it once it closes. Clearing an automatic-export check box writes NONE into the
 * Automation export settings and also clears the matching send-by-mail box. Checking an
 * automatic-export box only makes its customise item the multi-button's default. The mail and
 * export boxes are changed through SetCheckedNoChangeEvent, so that changing one box does not run
 * the other box's handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using DraveFen;
using System.Net.Cache;
using DraveFen.Email;
using DraveFen.FTP;
using Telerik.WinControls;
using DraveFen.SDK.ImportExport;

namespace DraveFen.DorveLia
{
    public partial class Settings : Telerik.WinControls.UI.RadForm
    {

        #region Exporting


        /// <summary>
        /// Both radios of this pair call the same layout update and ignore sender and arguments, so
        /// a change to either one gives the same refresh.
        /// </summary>
        private void UserServerCompNameRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUserServerLayout();
        }

        private void UserServerIPAddressRadio_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUserServerLayout();
        }

        private void CustomiseCSV_Click(object sender, EventArgs e)
        {
            // Records the clicked item as the multi-button's default and copies its caption with
            // every "&" removed, so the mnemonic marker does not show as a literal character.
            ExportCustomiseMultiButton.DefaultItem = CustomiseCSV;
            ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseCSV.Text, "&", "");
            // The dialog comes from a factory keyed by export type, not from a constructor.
            ExportSettings CustomiseCSVSettingsForm = ExportSettings.GetExportSettingsForm(EXPORTTYPE.CSV);
            CustomiseCSVSettingsForm.Owner = this;
            CustomiseCSVSettingsForm.StartPosition = FormStartPosition.Manual;
            // Centres the dialog over this form. For example, Left 100, Width 800 and a dialog
            // Width of 400 give x = 100 + 400 - 200 = 300, and y is worked out the same way from
            // Top and Height.
            CustomiseCSVSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (CustomiseCSVSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (CustomiseCSVSettingsForm.Height / 2));
            // ShowDialog blocks until the user closes the dialog, and a form shown modally is not
            // disposed on close, so the following Dispose releases it.
            CustomiseCSVSettingsForm.ShowDialog();
            CustomiseCSVSettingsForm.Dispose();
        }

        private void CustomisePDF_Click(object sender, EventArgs e)
        {
            ExportCustomiseMultiButton.DefaultItem = CustomisePDF;
            ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomisePDF.Text, "&", "");
            // The PDF dialog is built directly with its constructor rather than through the
            // ExportSettings factory used by the other formats.
            PDFExportSettings CustomisePDFSettingsForm = new PDFExportSettings();
            CustomisePDFSettingsForm.Owner = this;
            CustomisePDFSettingsForm.StartPosition = FormStartPosition.Manual;
            CustomisePDFSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (CustomisePDFSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (CustomisePDFSettingsForm.Height / 2));
            CustomisePDFSettingsForm.ShowDialog();
            CustomisePDFSettingsForm.Dispose();
        }

        private void CustomiseHTML_Click(object sender, EventArgs e)
        {
            ExportCustomiseMultiButton.DefaultItem = CustomiseHTML;
            ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseHTML.Text, "&", "");
            // Same pattern as the CSV handler, with the factory asked for the HTML settings form.
            ExportSettings CustomiseHTMLSettingsForm = ExportSettings.GetExportSettingsForm(EXPORTTYPE.HTML);
            CustomiseHTMLSettingsForm.Owner = this;
            CustomiseHTMLSettingsForm.StartPosition = FormStartPosition.Manual;
            CustomiseHTMLSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (CustomiseHTMLSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (CustomiseHTMLSettingsForm.Height / 2));
            CustomiseHTMLSettingsForm.ShowDialog();
            CustomiseHTMLSettingsForm.Dispose();
        }

        private void CustomiseTXT_Click(object sender, EventArgs e)
        {
            ExportCustomiseMultiButton.DefaultItem = CustomiseTXT;
            ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseTXT.Text, "&", "");
            ExportSettings CustomiseTXTSettingsForm = ExportSettings.GetExportSettingsForm(EXPORTTYPE.CSV);
            CustomiseTXTSettingsForm.Owner = this;
            CustomiseTXTSettingsForm.StartPosition = FormStartPosition.Manual;
            CustomiseTXTSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (CustomiseTXTSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (CustomiseTXTSettingsForm.Height / 2));
            CustomiseTXTSettingsForm.ShowDialog();
            CustomiseTXTSettingsForm.Dispose();
        }

        private void CustomiseMAC_Click(object sender, EventArgs e)
        {
            ExportCustomiseMultiButton.DefaultItem = CustomiseMAC;
            ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseMAC.Text, "&", "");
            // Same pattern again, with the factory asked for the MAC settings form.
            ExportSettings CustomiseMACSettingsForm = ExportSettings.GetExportSettingsForm(EXPORTTYPE.MAC);
            CustomiseMACSettingsForm.Owner = this;
            CustomiseMACSettingsForm.StartPosition = FormStartPosition.Manual;
            CustomiseMACSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (CustomiseMACSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (CustomiseMACSettingsForm.Height / 2));
            CustomiseMACSettingsForm.ShowDialog();
            CustomiseMACSettingsForm.Dispose();
        }

        private void OptionsExportButton_Click(object sender, EventArgs e)
        {
            ExportImportButton.DefaultItem = OptionsExportButton;
            ExportImportButton.Text = StringCommon.Replace(OptionsExportButton.Text, "&", "");
            // Creates the profiles object if it is missing, so the TemperatureUnit read on the
            // next line never dereferences null.
            if (Profiles.LTProfiles == null)
                Profiles.LTProfiles = new LTProfiles();

            // Only while the profile still holds the default unit is the unit from LTSettings
            // pushed into LTMenu, together with whether the application is currently listening.
            if (Profiles.LTProfiles.TemperatureUnit == UNITOFMEASURE.UNITOFMEASURE_DEFAULT)
                LTMenu.SetTemperatureUnit(LTSettings.GetTemperatureUnit(), AppState.IsListening());


            // Refreshes the unit, parameter and precision buttons after any unit change above, so
            // the menu shows current values before the dialog opens.
            LTMenu.UpdateUnitButton();
            LTMenu.UpdateParameterButton();
            LTMenu.UpdatePrecisionButton();
            // Unlike the other dialogs here, this one is created with new and given no Owner, but
            // it is centred and disposed in the same way.
            ExportSettings ExportUserOptionsForm = new ExportSettings();
            ExportUserOptionsForm.StartPosition = FormStartPosition.Manual;
            ExportUserOptionsForm.Location = new Point((this.Left + (this.Width / 2)) - (ExportUserOptionsForm.Width / 2), (this.Top + (this.Height / 2)) - (ExportUserOptionsForm.Height / 2));
            ExportUserOptionsForm.ShowDialog();
            ExportUserOptionsForm.Dispose();
        }
		
        private void LogFolderBrowse_Click(object sender, EventArgs e)
        {
            // Passes the folder-name control itself, not its text, to BrowseForFolder.
            BrowseForFolder(LoggingFolderName);
        }

        private void EmailSettingsButton_Click(object sender, EventArgs e)
        {
            // The email and FTP dialogs both come from static factory methods and follow the same
            // owner, centring and dispose sequence as the customise dialogs.
            EmailSettings EmailSettingsForm = EmailSettings.EmailSettingsForm();
            EmailSettingsForm.Owner = this;
            EmailSettingsForm.StartPosition = FormStartPosition.Manual;
            EmailSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (EmailSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (EmailSettingsForm.Height / 2));
            EmailSettingsForm.ShowDialog();
            EmailSettingsForm.Dispose();
        }

        private void FtpSettingsButton_Click(object sender, EventArgs e)
        {
            FTPSettings FtpSettingsForm = FTPSettings.GetFTPSettingsForm();
            FtpSettingsForm.Owner = this;
            FtpSettingsForm.StartPosition = FormStartPosition.Manual;
            FtpSettingsForm.Location = new Point((this.Left + (this.Width / 2) - (FtpSettingsForm.Width / 2)), this.Top + (this.Height / 2) - (FtpSettingsForm.Height / 2));
            DialogResult Result = FtpSettingsForm.ShowDialog();
            FtpSettingsForm.Dispose();
        }

        private void ExportCsvAutoCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Unchecking disables CSV automation by setting both the export type and the
            // auto-export format to NONE. It then silently unchecks CSV mail, so
            // SendCsvMailCheck_ToggleStateChanged does not run in response.
            if (ExportCsvAutoCheck.CheckState == CheckState.Unchecked)
            {
                GraphManager.SetExportType(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                GraphManager.SetAutoExportFormat(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                SendCsvMailCheck.SetCheckedNoChangeEvent(CheckState.Unchecked);
            }
            else
            {
                // Checking writes nothing to GraphManager here. It only makes CSV the default
                // customise item.
                ExportCustomiseMultiButton.DefaultItem = CustomiseCSV;
                ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseCSV.Text, "&", "");
            }
        }

        private void ExportHtmlAutoCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ExportHtmlAutoCheck.CheckState == CheckState.Unchecked)
            {
                // These are the HTML-specific setters, so turning HTML off leaves the CSV, PDF,
                // MAC and text automation settings untouched.
                GraphManager.SetExportTypeHtml(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                GraphManager.SetAutoExportFormatHtml(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                SendHtmlMailCheck.SetCheckedNoChangeEvent(CheckState.Unchecked);
            }
            else
            {
                ExportCustomiseMultiButton.DefaultItem = CustomiseHTML;
                ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseHTML.Text, "&", "");
            }
        }

        private void ExportMacAutoCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ExportMacAutoCheck.CheckState == CheckState.Unchecked)
            {
                // Same clearing rule for MAC: both settings go to NONE and the MAC mail box is
                // silently unchecked.
                GraphManager.SetExportTypeMac(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                GraphManager.SetAutoExportFormatMac(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                SendMacMailCheck.SetCheckedNoChangeEvent(CheckState.Unchecked);
            }
            else
            {
                ExportCustomiseMultiButton.DefaultItem = CustomiseMAC;
                ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseMAC.Text, "&", "");
            }
        }

        private void ExportPdfAutoCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ExportPdfAutoCheck.CheckState == CheckState.Unchecked)
            {
                // Same clearing rule for PDF, using the PDF-specific setters.
                GraphManager.SetExportTypePdf(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                GraphManager.SetAutoExportFormatPdf(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                SendPdfMailCheck.SetCheckedNoChangeEvent(CheckState.Unchecked);
            }
            else
            {
                // Turning PDF export on also clears AutomationDisplayCheck. This uses the plain
                // Checked setter rather than SetCheckedNoChangeEvent, unlike the other box updates
                // in this section.
                AutomationDisplayCheck.Checked = false;
                ExportCustomiseMultiButton.DefaultItem = CustomisePDF;
                ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomisePDF.Text, "&", "");
            }
        }

        private void ExportTextAutoCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ExportTextAutoCheck.CheckState == CheckState.Unchecked)
            {
                // Same clearing rule for text export, using the Txt setters and the text mail box.
                GraphManager.SetExportTypeTxt(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                GraphManager.SetAutoExportFormatTxt(GraphManager.UserSettings.Automation, (int)EXPORTTYPE.NONE);
                SendTextMailCheck.SetCheckedNoChangeEvent(CheckState.Unchecked);
            }
            else
            {
                ExportCustomiseMultiButton.DefaultItem = CustomiseTXT;
                ExportCustomiseMultiButton.Text = StringCommon.Replace(CustomiseTXT.Text, "&", "");
            }
        }

        private void SendCsvMailCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Checking CSV mail silently turns CSV auto-export on. Because ExportCsvAutoCheck's
            // handler does not run, the customise button is not switched to CSV. Unchecking mail
            // leaves the export box as it is.
            if (SendCsvMailCheck.CheckState == CheckState.Checked)
                ExportCsvAutoCheck.SetCheckedNoChangeEvent(CheckState.Checked);
        }

        #endregion
    }
}
