/*
 * Shows the download dialog and error messages for the active logger interface on a Downloader
 * form. DisplayDownload opens a DownloadDialog and then works out a centre point, which
 * SetPosition nudges according to the saved DialogPosition setting. DisplayError maps an
 * ERROR_CODES value to one of several outcomes: a dialog of its own, a status line on the main
 * form, or a shared error dialog with an optional help link. For every status it then turns off
 * the COM, Analyze and RTC tests on the interface. CloseForm and the cancel button shut the form
 * down, and the cancel path stops the close-delay timer first.
 */
using DraveFen;

using System;
using System.Runtime.InteropServices;
using System.Management;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;


namespace DraveFen.DorveLia
{
	internal sealed partial class Downloader : RadForm
	{
		//choose the connected logger from logger list and display it
		private void DisplayDownload(object sender, DoWorkEventArgs e)
		{
			// The saved DialogPosition is passed both to the dialog and to SetPosition.
			int DialogPosition = Properties.Settings.Default.DialogPosition;
			string Message = string.Empty;

			// Interface strings longer than 30 characters are replaced by the name looked up from
			// the serial number, and shorter ones are shown as they are.
			if (activeinterface.ToString().Length > 30)
			{
				Message = DraveFenIOService.GetNameFromSerialNum(activeinterface.Interface);
			}
			else
			{
				Message = activeinterface.ToString();
			}

            DownloadDialog Close = new DownloadDialog(DialogPosition, Time, this, RadMessageIcon.Error, activeinterface.ToString(), Message);
			Close.ShowDialog();

			StartPosition = FormStartPosition.Manual;
			int left;
			int top;
			//Choose the left posistion to display the dialog
			left = (InternalConstants.ParentScreen.WorkingArea.Right - InternalConstants.ParentScreen.WorkingArea.Left) / 2;
			top = (InternalConstants.ParentScreen.WorkingArea.Bottom - InternalConstants.ParentScreen.WorkingArea.Top) / 2;
			SetPosition(ref left, ref top, DialogPosition);
			CenterLeft = left;
			CenterTop = top;
		}



		//Show the error message on the screen
		internal void DisplayError(ERROR_CODES Status,ref InterfaceInfo Info)
		{

			string status = string.Empty;
			// Only the shared dialog at the end uses this delay, while the other dialogs in this
			// method pass 600 in the same argument.
			int delay = 2;
			string data = string.Empty;
			string temp = InternalConstants.ResM.GetString(InternalConstants.lblOffLine);
			string HelpQuery = string.Empty;
			// When show is true, the shared error dialog opens at the end, and branches that
			// report through their own dialog or the main form clear it. When radhelp is true,
			// that dialog gets a help hyperlink.
			bool show = true;
			bool radhelp = false;
			HELP_TOPICS num = Errors.GetHelpID(Status);
			if (Status == ERROR_CODES.LOGGER_PROBLEM)
			{
                DraveFenIO.LT_GetErrorInfo(activeinterface.Handle, ref status);
				// When InStr returns 0 the marker is absent and data stays empty; otherwise data
				// is the tail of the error text from the marker on, and it is later added to the
				// dialog caption.
				data = string_functions.InStr(status, InternalConstants.lblLFMode) == 0 ? "" : string_functions.Mid(status, string_functions.InStr(status, InternalConstants.lblLFMode));
				status = string_functions.Trim(status);
				radhelp = true;
				HelpQuery = InternalConstants.FAQHelpQuery;
				// Unless Branding equals this value, the error detail is appended to the help
				// query between htmtiptl and htmtiptr, with spaces turned into '+' for the query
				// string.
				if ((int)InternalConstants.Branding != 2580858)
				{
					HelpQuery = string.Format("{0}{1}{2}{3}", HelpQuery, InternalConstants.htmtiptl, data.Replace(" ", "+"), InternalConstants.htmtiptr);
				}
			}
		    else if (Status == ERROR_CODES.DEVICE_NOT_FOUND ||Status == ERROR_CODES.DEVICE_NOT_FOUND)
			{
                show = false;
                // ProductTag in the resource text is replaced with the product name, a space and
                // ProgID.
                string Status1 = InternalConstants.ResM.GetString(InternalConstants.wo_IntComponent).Replace(InternalConstants.ProductTag, string.Concat(InternalConstants.ProductName, InternalConstants.TextSpace, InternalConstants.ProgID));
                string Caption = InternalConstants.ResM.GetString(InternalConstants.lblNoLogger);
                DialogBox Msg = new DialogBox(string_functions.WrapText(Status1, InternalConstants.LineBreak, false), Caption, MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, 600, false, HELP_TOPICS.HELP_TOPIC_NONE);
				Msg.ShowDialog();
			}
            else if (Status == ERROR_CODES.INSUFFICIENT_DATASET || Status == ERROR_CODES.ERROR_NO_TAGS_FOUND ||
                Status == ERROR_CODES.ERR_SETTING_CLOCK || Status == ERROR_CODES.ERR_BUFFER_TOO_SMALL)
			{
				show = false;
				status = string.Concat(InternalConstants.ResM.GetString(InternalConstants.wo_InsufficientData), InternalConstants.TextSpace, DraveFenIOService.GetNameFromSerialNum(Info));
				((MainForm)Application.OpenForms[0]).ShowStatus(status);
			}
			else if (Status == ERROR_CODES.NEW_LOGGER)
			{
				string Status1 = string.Concat(InternalConstants.ResM.GetString(InternalConstants.wo_ErrMixNew).Replace(InternalConstants.ProductTag, InternalConstants.ProductName), InternalConstants.TextSeparator, InternalConstants.ResM.GetString(InternalConstants.wo_ErrMixNewUpdate).Replace(InternalConstants.ProductTag, InternalConstants.ProductName));
				string Caption = InternalConstants.ResM.GetString(InternalConstants.lblNewLogger);
				show = false;
				radhelp = false;
				DialogBox Msg2 = new DialogBox(string_functions.WrapText(Status1, InternalConstants.LineBreak, false), Caption, MessageBoxButtons.YesNo, RadMessageIcon.Question, 0, false, 600, false, HELP_TOPICS.HELP_TOPIC_NONE);
				try
				{
                    // Answering Yes starts an update check on the main form, which gets this
                    // form's Text.
                    if (Msg2.ShowDialog() == DialogResult.Yes)
                    {
                        ((MainForm)Application.OpenForms[0]).CheckForUpdates(Text);
                    }
				}
				finally
				{
                    if (Msg2 != null)
                        Msg2.Dispose();
			    }
			}
			else if (Status == ERROR_CODES.NO_DRAVEFEN_ATTACHED)
			{
				// No help link is added here, because radhelp stays false.
				status = string.Concat(InternalConstants.ResM.GetString(InternalConstants.wo_InsufficientData), InternalConstants.TextSeparator, Errors.GetFriendlyError(Status));
			}
			else
			{
				status = Errors.GetFriendlyError(Status);
				radhelp = true;
				HelpQuery = InternalConstants.FAQHelpQuery;
				if ((int)InternalConstants.Branding != 2580858)
				{
					HelpQuery = string.Format("{0}{1}{2}{3}", HelpQuery, InternalConstants.htmtiptl, status.Replace(' ', '+'), InternalConstants.htmtiptr);
				}
			}
			// For interface types other than 4 and 5, the logger LEDs are set to alternate green
			// and red, and Info is refreshed through its ref parameter so the caller sees the
			// updated interface data.
			if (DraveFenIOService.Get_Interface_Type(activeinterface.Interface) != 4)
			{
				if (DraveFenIOService.Get_Interface_Type(activeinterface.Interface) != 5)
				{
					DraveFenIO.LT_SetLEDMode(activeinterface.Handle, LED_MODE.GREEN_RED_ALT);
					DraveFenIO.LT_GetInterface(activeinterface.Handle, ref Info);
				}
			}
			// These calls run for every status, including branches that showed their own message.
			interface_device.COM_EnableTest(activeinterface, false);
			interface_device.Analyze_EnableTest(activeinterface, false);
			interface_device.RTC_EnableTest(activeinterface, false);
			if (show)
			{
				DialogBox Msg = new DialogBox(string_functions.WrapText(string.Concat(InternalConstants.ResM.GetString(InternalConstants.wo_DownloadError), InternalConstants.StatusSeparator, status), InternalConstants.LineBreak, false), string.Concat(InternalConstants.ResM.GetString(InternalConstants.lblDownloadError), InternalConstants.TextSpace, data), MessageBoxButtons.OK, RadMessageIcon.Error, 0, false, delay, false, num);
				try
				{
					if (radhelp)
					{
						// The link text is the resource string loaded into temp at the start.
						Msg.ShowHyperlink(temp, HelpQuery);
					}
					Msg.ShowDialog();
				}
				finally
				{
					if (Msg != null)
						Msg.Dispose();
				}
			}
        }

       


		//Set the place of dialog on the logger list belongs to left or top;display radom on center section 
		private void SetPosition(ref int LeftStart, ref int TopStart, int Position)
		{
			// Position 0 leaves both values unchanged. Each group of three values moves one axis
			// by 5 pixels: 4, 17 and 30 move left; 3, 16 and 29 move right; 1, 14 and 27 move up;
			// 2, 15 and 28 move down.
			if (Position != 0)
			{
				if (Position == 4 || Position == 17 || Position == 30)
				{
					LeftStart -= 5;
				}
				if (Position == 3 || Position == 16 || Position == 29)
				{
					LeftStart += 5;
				}
				if (Position == 1 || Position == 14 || Position == 27)
				{
					TopStart -= 5;
				}
				if (Position == 2 || Position == 15 || Position == 28)
				{
					TopStart += 5;
				}
				if (Position == 31)
				{
					// Next(1, 26) returns 1 to 25, so each axis moves by -12 to +12, and a draw of
					// 20 gives 13 - 20 = -7.
					LeftStart = LeftStart + (13 - InternalConstants.RandomNumber.Next(1, 26));
					TopStart = TopStart + (13 - InternalConstants.RandomNumber.Next(1, 26));
				}
			}
		}








		private void CloseForm()
		{
			try
			{
				// The RTC test is turned off before Close, so it stops before the form goes away.
				interface_device.RTC_EnableTest(activeinterface, false);
				Close();
			}
			catch (Exception ex)
			{
				// A failure during close is not thrown; it is written to the error log as
				// "CloseForm()#", the current time, "#" and the message.
				MainForm.WriteErrorLog(string.Concat(new string[]
				{
					"CloseForm()#",
					DateTime.Now.ToString(),
					"#",
					ex.Message,
					":"
				}));
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// This runs after base.OnLoad, so the button state and the focused button are applied
			// once the form has loaded.
			set_buttons.ButtonsChanged(this);
			doc_page.setfocusedButton(this, true);
		}

		

		private void DownloadCancel_Click(object sender, EventArgs e)
		{
			// Stopping the close-delay timer first keeps it from firing a second close, and
			// BeginInvoke then queues CloseDelegate on the form's thread instead of running it
			// inside this click handler.
			settings_db.StopTimer(closedelay);
			BeginInvoke(CloseDelegate);
		}

		protected override void Dispose(bool disposing)
		{
			// components is disposed only on an explicit dispose, not from a finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
