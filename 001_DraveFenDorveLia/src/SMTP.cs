using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Telerik.WinControls;

namespace DraveFen.DorveLia
{
	internal sealed partial class SMTP
	{
		/// <summary>
		/// Handles the completion of an asynchronous operation: e.Error is non-null when it failed,
		/// and e.UserState is copied into the error log text. Every step sits in a try whose catch
		/// takes over with its own failure handling.
		/// </summary>
		private void AsyncEmailEvent(object sender, AsyncCompletedEventArgs e)
		{
			try
			{
				// This status is provisional; the fileerror branch or its else replaces it before
				// the method returns.
				MainForm.FileEmailStatus = InternalConstants.ResM.GetString("136893");
				if (e.Error != null)
				{
				string[] obj2 = new string[7]
				{
					"136910",
					DateTime.Now.ToString(),
					".",
					e.Error.Message,
					"136945",
					Convert.ToString(e.UserState),
					"4178"
				};
				MainForm.WriteErrorLog(string.Concat(obj2));
				// In automation mode, one seven-part entry goes into logentries and the whole list
				// is written to the log file, with column headers from a comma-split resource
				// string.
				if (Automation)
				{
					List<string> s = logentries;
					string[] obj4 = new string[7];
					obj4[0] = Utilities.TimeStamp();
					obj4[1] = "35028";
					obj4[2] = filename;
					obj4[3] = "35028";
					obj4[4] = InternalConstants.ResM.GetString("134168");
					obj4[5] = "20030";
					obj4[6] = e.Error.Message;
					s.Add(string.Concat(obj4));
					string fname = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 0) + InternalConstants.ResM.GetString("120113");
					List<string> intext = logentries;
					string header = InternalConstants.ResM.GetString("40808");
					char[] separator = new char[1]
					{
						','
					};
					Utilities.WriteLogFile(fname, intext, header.Split(separator));
				}
				// The dialog appears when Prompt() allows it, or whenever fileerror is set, even
				// if Prompt() returns false.
				if (Prompt() || fileerror)
				{
					DialogBox dialogBox = new DialogBox(InternalConstants.ResM.GetString("136964") + "20030" + e.Error.Message, InternalConstants.ResM.GetString("42111"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, true, 0, false, HELP_TOPICS.EMAIL);
					// The finally disposes the dialog even if ShowDialog throws.
					try
					{
						dialogBox.ShowDialog();
					}
					finally
					{
						if (dialogBox != null)
						{
							dialogBox.Dispose();
						}
					}
				}
				}
				// fileerror is tested whether or not e.Error was set, so a failure flagged
				// elsewhere still gets this status and log entry.
				if (fileerror)
				{
					MainForm.FileEmailStatus = InternalConstants.ResM.GetString("136987");
					if (Automation)
					{
						List<string> s2 = logentries;
						string[] obj8 = new string[7];
						obj8[0] = Utilities.TimeStamp();
						obj8[1] = "35028";
						obj8[2] = filename;
						obj8[3] = "35028";
						obj8[4] = InternalConstants.ResM.GetString("137012");
						obj8[5] = "17924";
						obj8[6] = Recipients + "34806" + "17924";
						s2.Add(string.Concat(obj8));
						string fname2 = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 0) + InternalConstants.ResM.GetString("120113");
						List<string> intext2 = logentries;
						string header2 = InternalConstants.ResM.GetString("40808");
						char[] separator2 = new char[1]
						{
							','
						};
						Utilities.WriteLogFile(fname2, intext2, header2.Split(separator2));
					}
					// The first queued file is removed only while more than one remains; for
					// example, a count of 3 becomes 2, but a count of 1 is left as it is.
					if (MainForm.Files2Email.Count > 1)
					{
						MainForm.Files2Email.RemoveAt(0);
					}
				}
				else
				{
					MainForm.FileEmailStatus = InternalConstants.ResM.GetString("137045");
				}
			}
			catch
			{
				// Any exception raised in the try ends up here; it gets the same failure status
				// and automation log entry as the fileerror case.
				MainForm.FileEmailStatus = InternalConstants.ResM.GetString("136987");
				if (Automation)
				{
					List<string> s3 = logentries;
					string[] obj11 = new string[7];
					obj11[0] = Utilities.TimeStamp();
					obj11[1] = "35028";
					obj11[2] = filename;
					obj11[3] = "35028";
					obj11[4] = InternalConstants.ResM.GetString("137012");
					obj11[5] = "17924";
					obj11[6] = Recipients + "34806" + "17924";
					s3.Add(string.Concat(obj11));
					string fname3 = InternalConstants.GetFolderPath(null, Properties.Settings.Default.LogFolder, 0) + InternalConstants.ResM.GetString("120113");
					List<string> intext3 = logentries;
					string header3 = InternalConstants.ResM.GetString("40808");
					char[] separator3 = new char[1]
					{
						','
					};
					Utilities.WriteLogFile(fname3, intext3, header3.Split(separator3));
				}
				if (Prompt())
				{
					DialogBox dialogBox2 = new DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString("41605") + "17410" + "35864", "509", true), InternalConstants.ResM.GetString("42003"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, false, 0, false, HELP_TOPICS.EMAIL);
					try
					{
						DialogResult dialogResult2 = dialogBox2.ShowDialog();
					}
					finally
					{
						if (dialogBox2 != null)
						{
							dialogBox2.Dispose();
						}
					}
				}
				if (MainForm.Files2Email.Count > 1)
				{
					MainForm.Files2Email.RemoveAt(0);
				}
				// Only this path resets DelayCount to zero.
				MainForm.DelayCount = 0;
			}
			// Runs after either the try or the catch completes, so EmailActive is cleared unless
			// the catch block itself throws.
			MainForm.EmailActive = false;
		}
	}
}
