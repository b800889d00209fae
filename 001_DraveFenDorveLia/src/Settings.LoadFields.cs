/*
 * Fills the Settings form's controls from the saved application settings held in
 * InternalConstants.AppSettings and from the current culture. The single method walks through text
 * boxes, numeric spinners, drop-downs, check boxes and radio buttons in turn, converting each
 * stored value to the form the control expects. Along the way it sets the form fields
 * selectedculture, rangeindex and checkingserver. It attaches the chart zoom drop-down's event
 * handlers only on a call with Loaded false. Any exception ends the fill early and is recorded in
 * Document.catchexception rather than surfaced.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.Licensing.Runtime;

namespace DraveFen.DorveLia
{
   public partial class Settings : RadForm
   {
      #region Methods

      #region Private - Load Fields

      /// <summary>
      /// Loaded controls only whether the chart zoom drop-down handlers are attached near the end;
      /// pass true on repeat calls so the same handlers are not subscribed again.
      /// </summary>
      private void LoadFields(bool Loaded = false)
      {
         // Any failure stops the fill where it happened, leaving the later controls at their
         // designer values. The message is stored in Document.catchexception instead of being
         // shown or rethrown.
         try
         {
            ChartHeadingTextBox.Text = InternalConstants.AppSettings.ChartOptions.DefaultChartHeading;
            // The custom date pattern joins the culture's month-day pattern, the date separator
            // padded with spaces, and the year-month pattern; for en-US that gives "MMMM d / MMMM
            // yyyy".
            CustomDateFormat.Text = InternalConstants.Culture.DateTimeFormat.MonthDayPattern + string.Format(" {0} ", InternalConstants.Culture.DateTimeFormat.DateSeparator) + InternalConstants.Culture.DateTimeFormat.YearMonthPattern;
            CustomTimeFormat.Text = InternalConstants.Culture.DateTimeFormat.LongTimePattern;
            FileNameTextBox.Text = InternalConstants.AppSettings.DefaultFileName;
            FolderNameTextBox.Text = InternalConstants.AppSettings.DefaultFolderName;
            // The separator shown here may be replaced further down by the culture's list
            // separator if it turns out blank.
            LoggingFieldSeparator.Text = InternalConstants.AppSettings.LogFieldSeparator;
            LoggingFolderName.Text = InternalConstants.AppSettings.LogPath;
            ServerAgreementText.Text = InternalConstants.ResM.GetString("CHECK_SERVER");
            LTOServerURL.Text = InternalConstants.LTOAPIURL;

            // Stored numbers go through Convert.ToDecimal because the spinner Value properties are
            // decimal; SelectOpenedListSize is the one given an int.
            ChartStatsTransparency.Value = Convert.ToDecimal(InternalConstants.AppSettings.StatisticsOptions.Transparency);
            OpenMultiDocsThreshold.Value = Convert.ToDecimal(InternalConstants.AppSettings.MultiChartThreshold);
            ReportZoomPercent.Value = Convert.ToDecimal(InternalConstants.AppSettings.PageSetup.ReportZoomPercent);
            SelectOpenedListSize.Value = Convert.ToInt32(InternalConstants.AppSettings.RecentListSize);
            // A stored frequency of 0 or above 56 is treated as unset and shown as 7; for example
            // 0 becomes 7, 60 becomes 7 and 14 stays 14. Negative values are not caught here and
            // pass through.
            UpdateDayFrequency.Value = (InternalConstants.AppSettings.UpdateDayFrequency == 0 || InternalConstants.AppSettings.UpdateDayFrequency > 56) ? 7 : InternalConstants.AppSettings.UpdateDayFrequency;

            // Each of these indexes is the stored integer used directly, so the item order in
            // every drop-down has to follow the numbering of the matching setting.
            AutoSaveDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.AutoSaveOption);
            // The four mouse and wheel settings are offset by 5 before use as an index, so a
            // stored 5 selects item 0 and a stored 6 selects item 1.
            ChartMousePanDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.MousePanButton) - 5;
            ChartMouseZoomDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.MouseZoomButton) - 5;
            ChartWheelPanDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.WheelPanModifier) - 5;
            ChartWheelZoomDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.WheelZoomModifier) - 5;
            ChartZoomDropdown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.ZoomStyle);
            DefaultReadingsRange.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.DefaultReadingsRange);
            DefaultTabDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.DefaultTab);
            MultiChartLegendDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.ChartOptions.MultiChartLegend);
            ReportDefaultZoom.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.PageSetup.ReportDefaultZoom);
            StatsHaxoDisplayType.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.StatisticsOptions.StatsHaxoDisplayType);
            SummaryDPDropDown.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.StatisticsOptions.NumberDPs);

            // Line thickness is matched by value instead of by position, so the stored multiplier
            // must equal one of the drop-down's item values to be selected.
            ChartLineThicknessDropDown.SelectedValue = InternalConstants.AppSettings.ChartOptions.ChartLineThicknessMultiplier;
            LogFileFrequency.SelectedIndex = Convert.ToInt32(InternalConstants.AppSettings.LogFileFrequency);

            // Convert.ToBoolean turns any nonzero stored number into true and 0 into false.
            AutomationAutoDownloadCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoDownload);
            AutomationAutoReConfigCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoConfigure);
            AutomationDisplayCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoDisplay);
            AutomationEmailAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoEmail);
            AutomationEmailRequestCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.RequestEmail);
            AutomationFtpAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoFTP);
            AutomationFtpRequestCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.RequestFTP);
            AutomationShowLatestCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.DisplayLatest);
            AutoSaveReadOnlyCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoSaveReadOnly);
            ChartOptionsAntiAlias.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ChartOptions.IsAntiAliasAndShadows);
            ExportCsvAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.ExportCsvAutoCheck);
            ExportHtmlAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.ExportHtmlAutoCheck);
            ExportMacAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.ExportMacAutoCheck);
            ExportPdfAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.ExportPdfAutoCheck);
            ExportTextAutoCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.ExportTextAutoCheck);
            HighResCopyCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.EnhancedImageCopy);
            LogConfigData.Checked = Convert.ToBoolean(InternalConstants.AppSettings.LogConfiguration);
            LogDownloadData.Checked = Convert.ToBoolean(InternalConstants.AppSettings.LogDownload);
            OpenMultiDocsCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.OpenUsingMultiChart);
            // Mapping to 1 or 0 and comparing with 1 yields the same result as the boolean itself.
            PortsDisableSerialCheck.Checked = (Convert.ToBoolean(InternalConstants.AppSettings.PortsDisableSerial) ? 1 : 0) == 1;
            SendCsvMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachCSV);
            SendHtmlMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachHtml);
            SendLtdMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachLT);
            SendMacMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachMac);
            SendPdfMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachPDF);
            SendTextMailCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ExportImport.MailAttachText);
            StatisticsIgnorePausedCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.StatisticsOptions.IgnorePaused);
            StatsAutoInsertChartStats.Checked = Convert.ToBoolean(InternalConstants.AppSettings.StatisticsOptions.AutoInsertChartStats);
            GeneralCheckUpdates.Checked = Convert.ToBoolean(InternalConstants.AppSettings.CheckForUpdates);
            // As with the serial ports check above, the 1/0 comparison leaves the boolean
            // unchanged.
            MultiDocDisplaySaveAs.Checked = ((Convert.ToBoolean(InternalConstants.AppSettings.MultiDocDisplaySaveAs) ? 1 : 0) == 1);
            ChartMenuHide.Checked = Convert.ToBoolean(InternalConstants.AppSettings.HideChartMenu);
            IncludeHeadersCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.LogColumnHeaders);
            IncludeQuotesCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.LogIncludeQuotes);
            AutomationDisableWarning.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.NoConfigWarning);
            UseUSBMKT.Checked = Convert.ToBoolean(InternalConstants.AppSettings.StatisticsOptions.UseLoggerMKT);
            AutoLogonLTOCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.DraveFenOnlineSettings.DraveFenOnlineAutoLogonCheck);
            AutoUploadLTOCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.DraveFenOnlineSettings.DraveFenOnlineAutoUploadCheck);
            AutoRegisterLTOCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.DraveFenOnlineSettings.DraveFenOnlineAutoRegisterCheck);
            StorePendingCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.DraveFenOnlineSettings.StorePending);
            BlockLowBatteryCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.Automation.BlockLowBattery);
            DewPointCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.ChartOptions.ShowDewPoint);
            FirmwareUpdateCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.CheckForFirmware);
            // The optional firmware check is usable only when firmware checking is on and the
            // branding is DRAVEFEN_ANALYSER; in every other case it is disabled and unchecked, and
            // the stored optional flag is not read.
            if (FirmwareUpdateCheck.Checked)
            {
               if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
               {
                  OptionalUpdateCheck.Enabled = true;
                  OptionalUpdateCheck.Checked = Convert.ToBoolean(InternalConstants.AppSettings.CheckForOptionalFirmware);
               }
               else
               {
                  // Unchecking here means a later read of the form sees optional updates as off
                  // for other brandings.
                  OptionalUpdateCheck.Enabled = false;
                  OptionalUpdateCheck.Checked = false;
               }
            }
            else
            {
               OptionalUpdateCheck.Enabled = false;
               OptionalUpdateCheck.Checked = false;
            }

            // In both branches each FTP control's Enabled state comes from whether its stored flag
            // is nonzero, so with AutoFTP at 0 the auto check and the settings button start
            // disabled.
            if (Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoFTP))
            {
               // The request check's enabled state follows RequestFTP, not AutoFTP, so it can stay
               // enabled while automatic FTP is off.
               AutomationFtpAutoCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoFTP) != 0;
               AutomationFtpRequestCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.RequestFTP) != 0;
               FtpSettingsButton.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoFTP) != 0;
            }
            else
            {
               AutomationFtpAutoCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoFTP) != 0;
               AutomationFtpRequestCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.RequestFTP) != 0;
               FtpSettingsButton.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoFTP) != 0;
            }
            // The e-mail controls follow the same pattern as the FTP ones, keyed on AutoEmail and
            // RequestEmail.
            if (Convert.ToBoolean(InternalConstants.AppSettings.Automation.AutoEmail))
            {
               AutomationEmailAutoCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoEmail) != 0;
               AutomationEmailRequestCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.RequestEmail) != 0;
               EmailSettingsButton.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoEmail) != 0;
            }
            else
            {
               AutomationEmailAutoCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoEmail) != 0;
               AutomationEmailRequestCheck.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.RequestEmail) != 0;
               EmailSettingsButton.Enabled = Convert.ToInt32(InternalConstants.AppSettings.Automation.AutoEmail) != 0;
            }

            // Trimming first means a separator of only spaces, such as "  ", also counts as empty
            // and is swapped for the culture's list separator, for example "," under en-US.
            if (LoggingFieldSeparator.Text.Trim().Length == 0)
            {
               LoggingFieldSeparator.Text = Convert.ToString(InternalConstants.Culture.TextInfo.ListSeparator);
            }

            // The stored row colour is a packed 32-bit ARGB integer, unpacked here by
            // Color.FromArgb.
            ReportTableRowColor.Value = Color.FromArgb(InternalConstants.AppSettings.ReportRowColor);
            // Keeps the culture in use when the form opened in the selectedculture field.
            selectedculture = InternalConstants.Culture;

            //Checking temp range default value
            switch (InternalConstants.AppSettings.DefaultCtoF)
            {
               case (int)temprangeoptions.Celsius:
                  // Celsius maps to item 0 and Fahrenheit to item 1; any other stored value,
                  // including ones outside the enum, selects item 2.
                  TempRangeDropDown.SelectedIndex = 0;
                  break;
               case (int)temprangeoptions.Fahrenheit:
                  TempRangeDropDown.SelectedIndex = 1;
                  break;
               default:
                  TempRangeDropDown.SelectedIndex = 2;
                  break;
            }

            //Checking auto overwrite/old/new value
            if (!InternalConstants.AppSettings.AutoImportFromDraveFenDesktop)
            {
               // Index 0 whenever automatic import is off, whatever the newer-file flag holds; 1
               // when import is on without the newer check; 2 when both are on.
               FileOverwriteDropDown.SelectedIndex = 0;
            }
            else if (!InternalConstants.AppSettings.CheckWhichFileIsNewer)
            {
               FileOverwriteDropDown.SelectedIndex = 1;
            }
            else
            {
               FileOverwriteDropDown.SelectedIndex = 2;
            }

            //Checking default display format units
            switch (InternalConstants.AppSettings.LoadData)
            {
               case (int)DisplayFormatOptions.NativeUnits:
                  // Native units gives 0 and metric native units gives 1; every other stored value
                  // falls to item 2.
                  DefaultFormatDropDown.SelectedIndex = 0;
                  break;
               case (int)DisplayFormatOptions.NativeUnitsMetric:
                  DefaultFormatDropDown.SelectedIndex = 1;
                  break;
               default:
                  DefaultFormatDropDown.SelectedIndex = 2;
                  break;
            }

            //Checking deviation value
            SelectDeviationDropDown.SelectedIndex = InternalConstants.AppSettings.StatisticsOptions.StandardDeviation == 0 ? 0 : 1;

            //Checking USBMKT groups
            if (Convert.ToInt32(InternalConstants.AppSettings.StatisticsOptions.USB_MKT_Range) == (int)USBMKT_groups.Standard)
            {
               // Convert.ToInt32(1) != 0 is simply true, so this checks the standard MKT radio.
               MKTDefaultValueRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else
            {
               // Any range other than the standard group checks the custom radio and shows the
               // stored range as text, for example a stored 30 appears as "30".
               MKTCustomValueRadio.Checked = Convert.ToInt32(1) != 0;
               MKTCustomValueText.Text = string.Format("{0}", InternalConstants.AppSettings.StatisticsOptions.USB_MKT_Range);
            }

            //Checking display format of date in grid
            if (Convert.ToInt32(InternalConstants.AppSettings.DefaultDateSeparator) == 0)
            {
               // A stored 0 picks the short date radio, the Full style picks the long radio, and
               // every other value picks custom.
               DateShortRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else if (Convert.ToInt32(InternalConstants.AppSettings.DefaultDateSeparator) == (int)DateFormatStyle.Full)
            {
               DateLongRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else
            {
               DateCustomRadio.Checked = Convert.ToInt32(1) != 0;
            }

            //Checking display format of time in grid
            if (Convert.ToInt32(InternalConstants.AppSettings.DefaultTimeSeparator) == 0)
            {
               // 0 selects the default time radio, the 12- and 24-hour values select their radios,
               // and anything else selects custom.
               TimeDefaultRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else if (Convert.ToInt32(InternalConstants.AppSettings.DefaultTimeSeparator) == (int)TimeFormatOptions.Hours12)
            {
               Time12HourRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else if (Convert.ToInt32(InternalConstants.AppSettings.DefaultTimeSeparator) == (int)TimeFormatOptions.Hours24)
            {
               Time24HourRadio.Checked = Convert.ToInt32(1) != 0;
            }
            else
            {
               TimeCustomRadio.Checked = Convert.ToInt32(1) != 0;
            }

            UseDisplayClock.Checked = Convert.ToBoolean(InternalConstants.AppSettings.DisplayClock);
            UsePDFTimezone.Checked = Convert.ToBoolean(InternalConstants.AppSettings.PDFTimezone);
            if (Convert.ToInt32(InternalConstants.AppSettings.ClockOffset) == 0)
            {
               // Offsets 0 to 3 select the same-numbered item; any other offset leaves the
               // drop-down at whatever index it already had.
               DisplayTimeZoneDropDown.SelectedIndex = 0;
            }
            if (Convert.ToInt32(InternalConstants.AppSettings.ClockOffset) == 1)
            {
               DisplayTimeZoneDropDown.SelectedIndex = 1;
            }
            if (Convert.ToInt32(InternalConstants.AppSettings.ClockOffset) == 2)
            {
               DisplayTimeZoneDropDown.SelectedIndex = 2;
            }
            if (Convert.ToInt32(InternalConstants.AppSettings.ClockOffset) == 3)
            {
               DisplayTimeZoneDropDown.SelectedIndex = 3;
            }
            // These three tests are independent; a stored format matching none of the three copy
            // options leaves the selection unchanged.
            if (Convert.ToInt32(InternalConstants.AppSettings.ChartCopyFormat) == (int)ClipboardCapturePDFImageSetting.Copy_PDF)
            {
               ChartCopyFormatDropDown.SelectedIndex = 0;
            }
            if (Convert.ToInt32(InternalConstants.AppSettings.ChartCopyFormat) == (int)ClipboardCapturePDFImageSetting.Copy_PDF_and_Text)
            {
               ChartCopyFormatDropDown.SelectedIndex = 1;
            }
            if (Convert.ToInt32(InternalConstants.AppSettings.ChartCopyFormat) == (int)ClipboardCapturePDFImageSetting.Copy_Image)
            {
               ChartCopyFormatDropDown.SelectedIndex = 2;
            }

            //Initialize statistics font to current
            StatsSelectedFont.Items.Clear();
            // The list is cleared before refilling so repeated calls don't add the font names
            // twice.
            StatsSelectedFont.Items.AddRange(InternalConstants.StatsFontNames);
            // An exact match on the saved font name is tried first.
            int fontindex = StatsSelectedFont.FindStringExact(InternalConstants.AppSettings.StatisticsOptions.DefaultFont);
            if (fontindex < 0)
            {
               // If the saved font is not in the list the default font name is tried; if that is
               // missing too, -1 is passed on as the selected index.
               fontindex = StatsSelectedFont.FindStringExact(InternalConstants.StatsDefaultFontName);
            }
            StatsSelectedFont.SelectedIndex = fontindex;

            //Initialize statistics font size to current
            StatsFontSize.Value = Convert.ToDecimal(InternalConstants.AppSettings.StatisticsOptions.DefaultFontSize);

            //Initialize statistics font style to current
            StatsSelectedFontStyle.SelectedIndex = (int)InternalConstants.AppSettings.StatisticsOptions.DefaultFontStyle;

            //Initialize statistics font color to current
            StatsFontColor.Value = Color.FromArgb(InternalConstants.AppSettings.StatisticsOptions.DefaultFontColor);

            // Taken after ChartZoomDropdown was set above, so rangeindex holds the index of the
            // loaded zoom style.
            rangeindex = ChartZoomDropdown.SelectedIndex;

            //Connect
            if (Loaded == false)
            {
               // Attaching these only when Loaded is false keeps each handler to one subscription;
               // subscribing again on a reload would run every handler twice per event.
               this.ChartZoomDropdown.DropDownListElement.ArrowButton.MouseDown += new System.Windows.Forms.MouseEventHandler(Popup_MouseDown);
               this.ChartZoomDropdown.PopupClosed += new Telerik.WinControls.UI.RadPopupClosedEventHandler(this.ChartZoomDropdown_Closed);
               this.ChartZoomDropdown.PopupClosing += new Telerik.WinControls.UI.RadPopupClosingEventHandler(this.ChartZoomDropdown_Closing);
            }

            //Localize Settings tool tips
            Localize.LocalizeToolTips(this);

            // When there are no user server settings, none of the server controls below are
            // touched and keep their existing values.
            if (InternalConstants.AppSettings.UserServerSettings != null)
            {
               // checkingserver is set true before the server radios and fields change and back to
               // false after, so it is true only while these assignments run.
               checkingserver = Convert.ToInt32(1) != 0;
               // The stored option is cast to the enum; Local, ComputerName and IPAddress check
               // their own radio and any other value checks the no-server radio.
               switch ((UserServerSettingsOption)InternalConstants.AppSettings.UserServerSettings.UserServerOption)
               {
                  case UserServerSettingsOption.Local:
                     LocalUserServerRadio.CheckState = CheckState.Checked;
                     break;

                  case UserServerSettingsOption.ComputerName:
                     UserServerCompNameRadio.CheckState = CheckState.Checked;
                     break;

                  case UserServerSettingsOption.IPAddress:
                     UserServerIPAddressRadio.CheckState = CheckState.Checked;
                     break;

                  default:
                     NoUserServerRadio.CheckState = CheckState.Checked;
                     break;
               }

               // The port is converted to int before going into the numeric control.
               UserServerPortNumberValue.Value = Convert.ToInt32(InternalConstants.AppSettings.UserServerSettings.UserServerPortNumber);
               UserServerCompNameText.Text = InternalConstants.AppSettings.UserServerSettings.UserServerComputerName;
               UserServerIPAddressText.Text = InternalConstants.AppSettings.UserServerSettings.UserServerIPAddress;
               // The agreement check is ticked for any nonzero stored value.
               UserServerAgreeCheck.Checked = Convert.ToInt32(InternalConstants.AppSettings.UserServerSettings.UserServerAgreeUseCheck) != 0;
               checkingserver = Convert.ToInt32(0) != 0;
            }
         }
         catch (Exception ex)
         {
            // The text is the current date and time followed directly by the localized resource
            // text and the exception message, with no separator added, and it replaces any earlier
            // value.
            Document.catchexception = DateTime.Now.ToString() + Localize.GetStringRes("LoadFieldsException") + ex.Message;
         }
      }
      #endregion

      #endregion
   }
}
