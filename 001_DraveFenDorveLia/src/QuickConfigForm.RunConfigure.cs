/*
 * Walks the configure controls in the scroll panel after a configuration run. Controls whose
 * logger is still not correctly configured are flagged, and all others are reset for the next
 * logger. Each unconfigured control is matched to its loggers entry by reference. It then either
 * gets an error chosen by device type or, for higher device types with a nonzero Limit, is checked
 * for a logging duration longer than that limit. The recover button resets every interface before
 * opening the main form's recover window.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using System.Linq;

namespace DraveFen.DorveLia
{
	/// <summary>
	/// Summary description for QuickConfigForm.
	/// </summary>
	public partial class QuickConfigForm : BaseForm
	{
		protected override void RunConfigure()
		{
			ConfigureAgainButton.Visible = false;


			int i = 0;
			while (i < InterfaceScrollPanel.PanelContainer.Controls.Count)
			{
				ConfigureControl t = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];

				if (t != null && t.Visible)
				{
					if (!t.ConfigurationCorrect)
					{
						// Matches by reference, not by value. If several entries match, the last
						// one wins, and if none does, InterfaceProductIndex keeps its earlier
						// value.
						int j = 0;
						while (j < loggers.Count)
						{
							if (ReferenceEquals(loggers[j].ProductInfo, t.IntProduct))
							{
								t.InterfaceProductIndex = j;
							}

							j += 1;
						}

						// Device types below 2048 get an error message straight away, and only
						// Trix devices among them are then also locked.
						if ((int)loggers[t.InterfaceProductIndex].ProductInfo.DeviceType < 2048)
						{
							t.ActiveImage();
							if (Utility.IsTrix(loggers[t.InterfaceProductIndex].ProductInfo))
							{
								t.DisplayErrorMessage(InternalConstants.ResM.GetString(StringTable.GetString(17385))
									.Replace(StringTable.GetString(17410), InternalConstants.ProductName));
							}
							else
							{
								t.DisplayErrorMessage(InternalConstants.ResM.GetString(StringTable.GetString(17415))
									.Replace(StringTable.GetString(14765), InternalConstants.ProductName));
							}

							// A Trix device is disabled, stamped with the current time and marked
							// correct, so a later run falls through to the reset below for it.
							if (Utility.IsTrix(loggers[t.InterfaceProductIndex].ProductInfo))
							{
								t.Enabled = false;
								t.ConfigurationTime = DateTime.Now;
								t.ConfigurationCorrect = true;
								t.ResetInterfaceForNextLogger(true);
							}
						}
						else if (loggers[t.InterfaceProductIndex].ProductInfo.Limit != 0)
						{
							// Readings / 60 is taken before multiplying by Interval, and the
							// product is read as minutes. For example, 90 readings at interval 5
							// give 7.5 minutes, or 450 seconds.
							TimeSpan span = TimeSpan.FromMinutes((loggers[t.InterfaceProductIndex].ProductInfo.NumOfReadings / 60.0 *
								loggers[t.InterfaceProductIndex].ProductInfo.LogInterval));
							int seconds = (int)span.TotalSeconds;

							// With the 450 seconds from the example above and a Limit of 300, the
							// run is rejected. A Limit of 0 skips this check entirely.
							if (seconds > loggers[t.InterfaceProductIndex].ProductInfo.Limit)
							{
								string secs = seconds.ToString();
								int limit = loggers[t.InterfaceProductIndex].ProductInfo.Limit;
								string limitText = limit.ToString();
								t.ResetInterfaceForNextLogger(true);
								t.ActiveImage();
								t.DisplayErrorMessage(InternalConstants.ResM.GetString(StringTable.GetString(17440))
									.Replace(StringTable.GetString(14765), InternalConstants.ProductName)
									.Replace(StringTable.GetString(17477), secs)
									.Replace(StringTable.GetString(17482), limitText));
								t.DisplayErrorMessage(InternalConstants.ResM.GetString(StringTable.GetString(17487)));
								t.Start();
								t.Enabled = false;
							}
						}

						// Unconfigured controls skip the reset below, so their error state stays
						// on screen.
						i += 1;
						continue;
					}
				}

				// Reached for hidden controls and for ones already configured correctly.
				t.ResetInterfaceForNextLogger(true);
				i += 1;

			}

			// Set only after every control in the panel has been handled.
			ConfigWizardStepsGrid.Rows[IntTable.GetEnumValue(143940)].Cells[IntTable.GetEnumValue(143944)].Value = InternalConstants.LoadingAnimation;
			InterfaceScrollPanel.ScrollControlIntoView(this);
		}

		/// <summary>
		/// Interfaces are reset before the recover window is shown, so no control keeps its
		/// configuration state.
		/// </summary>
		private void RecoverButton_Click(object sender, System.EventArgs e)
		{
			ResetAllInterfaces();

			((MainForm)Application.OpenForms[0]).ShowRecoverWindow();
		}

		/// <summary>
		/// Releases the components container only on explicit disposal, before the base form
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
