/*
 * Syncs the settings form's controls with the stored user profile and checks its inputs.
 * UpdateExportOptions clears each format's auto-export checkbox when that format is already chosen
 * for mail attachments or for automated email or FTP delivery. The two color methods paint
 * swatches from stored ARGB values. ValidateInputs normalizes the text boxes, collects messages in
 * the shared error field and reports whether the names are long enough.
 */
using System.Data.SqlTypes;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using System.Data;
using System;
using Telerik.WinControls;
using Telerik.WinControls.Export;
using System.Windows.Forms;
using Singletons;
namespace DraveFen.DorveLia
{
	public partial class Settings : RadForm
	{
		/// <summary>
		/// Each format is tested on its own against the same three profile flags, and a match only
		/// clears its box; nothing here ever ticks a box.
		/// </summary>
		internal void UpdateExportOptions()
		{
			if (ExportMailAttachCsvGetter.Invoke(UserProfileInstanceGetter.GetInstance().ExportImport) || (AutomationEmailCsvGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation) || AutomationFtpCsvGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation))){
				this.ExportCsvAutoCheck.CheckState = CheckState.Unchecked;
			}
			if (ExportMailAttachPdfGetter.Invoke(UserProfileInstanceGetter.GetInstance().ExportImport) || (AutomationEmailPdfGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation) || AutomationFtpPdfGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation)))
			{
				this.ExportPdfAutoCheck.CheckState = CheckState.Unchecked;
			}
			if (ExportMailAttachTextGetter.Invoke(UserProfileInstanceGetter.GetInstance().ExportImport) || (AutomationEmailTextGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation) || AutomationFtpTextGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation)))
			{
				this.ExportTextAutoCheck.CheckState = CheckState.Unchecked;
			}
			if (ExportMailAttachHtmlGetter.Invoke(UserProfileInstanceGetter.GetInstance().ExportImport) || (AutomationEmailHtmlGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation) || AutomationFtpHtmlGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation)))
			{
				this.ExportHtmlAutoCheck.CheckState = CheckState.Unchecked;
			}
			if (ExportMailAttachMacGetter.Invoke(UserProfileInstanceGetter.GetInstance().ExportImport) || (AutomationEmailMacGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation) || AutomationFtpMacGetter.Invoke(UserProfileInstanceGetter.GetInstance().Automation)))
			{
				this.ExportMacAutoCheck.CheckState = CheckState.Unchecked;
			}
		}
		internal void UpdateReportRowColor()
		{
			// The profile keeps the row color as an ARGB integer, which is turned into a Color for
			// the swatch background.
			this.ReportTableRowColor.BackColor = ColorFromArgbValue.Invoke(UserProfileReportRowColorGetter.Invoke(UserProfileInstanceGetter.GetInstance()));
		}
		internal void UpdateStatsFontColor()
		{
			this.StatsFontColor.BackColor = ColorFromArgbValue.Invoke(StatsOptionsFontColorGetter.Invoke(UserProfileInstanceGetter.GetInstance().StatisticsOptions));
		}
		private bool ValidateInputs()
		{
			bool valid = true;
			// Resetting error here keeps messages from an earlier call from piling up.
			error = "";
			// Trimming writes back into the boxes, so the length checks ignore surrounding spaces;
			// for example, "  ab " becomes "ab" and fails the three-character minimum.
			this.FileNameTextBox.Text = this.FileNameTextBox.Text.Trim();
			this.FolderNameTextBox.Text = this.FolderNameTextBox.Text.Trim();
			if (this.FileNameTextBox.Text.Length < 3){
				valid = false;
				error = error + InternalConstants.ResM.GetString("msg_AccountSettingsFileNameInvalid") + InternalConstants.LineFeed;
			}
			if (this.FolderNameTextBox.Text.Length < 3){
				valid = false;
				error = error + InternalConstants.ResM.GetString("msg_AccountSettingsFolderNameInvalid") + InternalConstants.LineFeed;
			}
			else if (this.FolderNameTextBox.Text.Substring(this.FolderNameTextBox.Text.Length - 1, 1) == @":"){
				this.FolderNameTextBox.Text = this.FolderNameTextBox.Text.TrimEnd(@":".ToCharArray());
			}
			// An empty custom date pattern with the custom option selected falls back to the short
			// date option instead of failing validation.
			if (this.CustomDateFormat.Text.Length == 0){
				if (this.DateCustomRadio.IsChecked){
					this.DateShortRadio.IsChecked = true;
				}
			}
			if (this.CustomTimeFormat.Text.Length == 0){
				if (this.TimeCustomRadio.IsChecked){
					this.TimeDefaultRadio.IsChecked = true;
				}
			}
			// Because && binds tighter than ||, this runs for a custom time pattern that differs
			// from "Default", or whenever the 12-hour option is selected.
			if (this.TimeCustomRadio.IsChecked && InternalProcedures.GetTimeFormat(this.CustomTimeFormat.Text, "Default") != "Default" || this.Time12HourRadio.IsChecked){
				DateTime outDate = DateTime.Now;
				// An empty result for the current time only brings up a notice; valid is left
				// unchanged.
				if (InternalProcedures.GetTimeFormatData(ref outDate, "").Length == 0){
					DialogBox db = new DialogBox(InternalConstants.ResM.GetString("msg_AccountSettingsInvalidTimeFormat") + InternalConstants.LineFeed + InternalConstants.ResM.GetString("msg_NoteFormatTimeDisclaimer"), InternalConstants.ResM.GetString("global_DorveLia"), InternalConstants.Message, MessageBoxButtons.OK, RadMessageIcon.Info, DialogResult.OK, MessageBoxDefaultButton.Button1, false, HELP_TOPICS.AccountSettings);
					try
					{
						db.ShowDialog(this);
					}
					finally
					{
						if (db != null)
						{
							db.Dispose();
						}
					}
				}
			}
			// Only the file and folder name checks affect valid; their messages stay in error.
			return valid;
		}
	}
}
