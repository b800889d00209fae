/*
 * Drives the Wi-Fi and humidity-alarm parts of an alarm settings control and dispatches per-device
 * configuration to shared alarm setters. Wi-Fi fields are filled from the first entry of
 * currentinfo.NetworkInfo.WPASettings, either directly in profile mode or through a scan-driven
 * SSID drop-down in device mode. UpdateWifiDropDown only rebuilds the list while scanssids is
 * true, so callers set it around the call and the popup handlers set it while the list is open.
 * The inupdate flag marks programmatic auth-method changes so the selection handler skips its
 * dialog. WpaPskBytes and ssids carry the stored key and the last scan results between these
 * calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls;

namespace DraveFen.CustomControls
{
    public partial class AlarmTabsData : System.Windows.Forms.UserControl
    {

        private void UsricBrandnameTextBox_TextChanged(System.Object sender, System.EventArgs e)
        {
            // The loop walks a snapshot of the text taken before any edit, so removals do not
            // disturb it, and a Replace for a character already removed changes nothing. Each
            // assignment to Text raises this handler again with the shortened text. Example:
            // typing "Ab:c" leaves "Abc".
            foreach (char c in UsricBrandnameTextBox.Text.ToCharArray())
            {
                // Keeps only character codes 32 through 127; control characters and anything
                // beyond that range are stripped before the punctuation checks below.
                if (c > (char)127 || c < (char)32)
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '"')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '*')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '/')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == ':')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == ';')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '<')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '>')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '?')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '\\')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '|')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '+')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == ',')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '.')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '=')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == '[')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
                if (c == ']')
                {
                    UsricBrandnameTextBox.Text = UsricBrandnameTextBox.Text.Replace(c.ToString(), "");
                }
            }
        }

        private void ASCII_KeyPress(System.Object sender, KeyPressEventArgs e)
        {
            // Rejects printable keys above code 127 as they are typed, while control keys such as
            // Backspace still pass; the TextChanged filter catches pasted text that skips this
            // check.
            if (!char.IsControl(e.KeyChar) && e.KeyChar > (char)127)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Drop-down indexes map to methods as set by SetAuthMethodDropdown: 0 is WPA_PSK, 1 is
        /// WPA_EAP_PEAP, 2 is OPEN and 3 covers any other method.
        /// </summary>
        private void AuthMethodDD_SelectedIndexChanged(System.Object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // Every credential field is hidden and the SSID re-enabled first, so only the branch
            // for the new index decides what shows.
            WifiPasswordLabel.Visible = false;
            WifiPasswordBox.Visible = false;
            EnterpriseUserNameLabel.Visible = false;
            EnterpriseUsernameBox.Visible = false;
            EnterprisePasswordLabel.Visible = false;
            EnterprisePasswordBox.Visible = false;
            WifiSSIDLabel.Enabled = true;
            WifiSSID.Enabled = true;

            // This check and the next are separate, so index 0 falls through to the else-if below
            // without matching it.
            if (AuthMethodDD.SelectedIndex == 0)
            {
                WifiPasswordLabel.Visible = true;
                WifiPasswordBox.Visible = true;
            }

            if (AuthMethodDD.SelectedIndex == 1)
            {
                EnterpriseUserNameLabel.Visible = true;
                EnterpriseUsernameBox.Visible = true;
                EnterprisePasswordLabel.Visible = true;
                EnterprisePasswordBox.Visible = true;
            }
            else if (AuthMethodDD.SelectedIndex > 2)
            {
                // The dialog is placed at the horizontal centre of this control's top edge; for
                // example Left 100 and Width 400 give x 300.
                int x = Left + Width / 2;
                int y = Top;
                WifiSSIDLabel.Enabled = false;
                WifiSSID.Enabled = false;
                WifiSSID.Text = "";
                if (!inupdate)
                {
                    using (DecisionBox dbox = new DecisionBox(Functions.MessageString((string)(DraveFen.CustomControls.Resources.Resources.UseWifiWizardMT), "10", false), DraveFen.CustomControls.Resources.Resources.WarningMessageMT, Telerik.WinControls.RadMessageIcon.Exclamation, x, y, false, true))
                    {
                        dbox.ShowDialog();
                    }
                }
            }

        }

        /// <summary>
        /// Reports whether the Wi-Fi tab is the page currently selected in AlarmTypePageView.
        /// </summary>
        public bool IsWifiPageSelected()
        {
            if (AlarmTypePageView.SelectedPage == WifiSettingsPage)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The profile flag picks between editing stored settings directly and choosing from a
        /// scanned network list for a connected device.
        /// </summary>
        private void LoadWifiSettings()
        {
            WifiSSIDLabel.Visible = profile;
            WifiSSID.Visible = profile;
            AuthMethodLabel.Visible = profile;
            AuthMethodDD.Visible = profile;
            WifiPasswordLabel.Visible = false;
            WifiPasswordBox.Visible = false;
            EnterpriseUsernameBox.Visible = false;
            // Limits the enterprise username to 64 characters and the enterprise password to 32.
            EnterpriseUsernameBox.MaxLength = 64;
            EnterpriseUserNameLabel.Visible = false;
            EnterprisePasswordBox.Visible = false;
            EnterprisePasswordBox.MaxLength = 32;
            EnterprisePasswordLabel.Visible = false;
            if (profile)
            {
                WifiSelectDD.Visible = false;
                WifiSelectLabel.Visible = false;
                // With no stored entry the form defaults to WPA_PSK with empty credentials;
                // inupdate is held true around the selection so the warning dialog cannot open.
                if (currentinfo.NetworkInfo.WPASettings.Count > 0)
                {
                    SetCurrentWifiSettings();
                }
                else
                {
                    inupdate = true;
                    // profile is already true inside this block, so WPA_PSK is the method chosen
                    // here.
                    if (profile)
                    {
                        SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK);
                    }
                    else
                    {
                        SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.OPEN);
                    }

                    inupdate = false;
                    // A fresh 32-byte buffer replaces any key held from an earlier load.
                    WpaPskBytes = new byte[32];
                    WifiPasswordBox.Text = "";
                    EnterpriseUsernameBox.Text = "";
                    EnterprisePasswordBox.Text = "";
                }
                MacAddress.Visible = false;
                MacLabel.Visible = false;
            }
            else
            {
                // The MAC row appears only when the stored address is not all default bytes; it is
                // shown as colon-separated hex with a leading space.
                if (Functions.AllBytesDefault(currentinfo.NetworkInfo.MacAddress))
                {
                    MacAddress.Visible = false;
                    MacLabel.Visible = false;
                }
                else
                {
                    MacAddress.Visible = true;
                    MacLabel.Visible = true;
                    MacAddress.Text = " " + Functions.BytesToHex(currentinfo.NetworkInfo.MacAddress, ':');
                }
                // UpdateWifiDropDown does nothing unless scanssids is true, and the selection
                // handler ignores the unchanged item while it is true, so rebuilding the list here
                // does not wipe the fields.
                scanssids = true;
                UpdateWifiDropDown(null);
                scanssids = false;

                // Settings other than version V2 are locked to WPA_PSK; the password fields are
                // hidden after the selection because the selection handler had just made them
                // visible.
                if (currentinfo.NetworkInfo.WifiSettingsVersion != DraveFen.SDK.DraveFenIO.WIFI_SETTINGS_VERSION.V2)
                {
                    SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK);
                    AuthMethodDD.Enabled = false;
                    WifiPasswordLabel.Visible = false;
                    WifiPasswordBox.Visible = false;
                }
                else
                {
                    AuthMethodDD.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Converts seconds to a whole count of log intervals, rounding up: 125 seconds with
        /// loginterval 60 gives (125 + 59) / 60 = 3. It returns 0 when loginterval is zero or
        /// negative.
        /// </summary>
        private int SetReportInterval(int Seconds)
        {
            int val = 0;
            if (loginterval > 0)
            {
                val = (Seconds + loginterval - 1) / loginterval;
            }
            return val;
        }

        private void SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD AuthMethod)
        {

            if (AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.OPEN)
            {
                AuthMethodDD.SelectedIndex = 2;
            }
            else if (AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK)
            {
                AuthMethodDD.SelectedIndex = 0;
            }
            else if (AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_EAP_PEAP)
            {
                AuthMethodDD.SelectedIndex = 1;
            }
            else
            {
                AuthMethodDD.SelectedIndex = 3;
            }
        }

        /// <summary>
        /// Only the first WPASettings entry is loaded, and inupdate stays true throughout so the
        /// selection handler does not show its dialog for index 3.
        /// </summary>
        private void SetCurrentWifiSettings()
        {
            inupdate = true;
            if (currentinfo.NetworkInfo.WPASettings.Count > 0)
            {
                SetAuthMethodDropdown(currentinfo.NetworkInfo.WPASettings[0].AuthMethod);
                WifiSSID.Text = currentinfo.NetworkInfo.WPASettings[0].SSID;
                if (currentinfo.NetworkInfo.WPASettings[0].AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK)
                {
                    AuthMethodDD.SelectedIndex = 0;
                    WifiPasswordLabel.Visible = true;
                    WifiPasswordBox.Visible = true;
                    // When no plain password is stored but NetworkInfo reports a key, the key
                    // bytes are kept and ten asterisks stand in the box; a plain password is shown
                    // as text and the key buffer is reset.
                    if (currentinfo.NetworkInfo.WPASettings[0].Password.Length == 0)
                    {
                        if (!currentinfo.NetworkInfo.WpaPskEmpty())
                        {
                            WpaPskBytes = currentinfo.NetworkInfo.WPASettings[0].WpaPsk;
                            WifiPasswordBox.Text = "**********";
                        }
                        else
                        {
                            WpaPskBytes = new byte[32];
                            WifiPasswordBox.Text = "";
                        }
                    }
                    else
                    {
                        WifiPasswordBox.Text = currentinfo.NetworkInfo.WPASettings[0].Password;
                        WpaPskBytes = new byte[32];
                    }
                }
                else if (currentinfo.NetworkInfo.WPASettings[0].AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_EAP_PEAP)
                {
                    AuthMethodDD.SelectedIndex = 1;
                    EnterpriseUsernameBox.Text = currentinfo.NetworkInfo.WPASettings[0].Username;
                    EnterprisePasswordBox.Text = currentinfo.NetworkInfo.WPASettings[0].Password;
                }
                else if (currentinfo.NetworkInfo.WPASettings[0].AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.OPEN)
                {
                    AuthMethodDD.SelectedIndex = 2;
                }
                else
                {
                    AuthMethodDD.SelectedIndex = 3;
                }
            }
            else
            {
                // With no stored entry the form falls back to WPA_PSK with the password row
                // visible.
                SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK);
                WifiPasswordLabel.Visible = true;
                WifiPasswordBox.Visible = true;
            }
            inupdate = false;
        }

        /// <summary>
        /// WiFiSSIDs is a flat list of pairs: an SSID at each even index followed by its RSSI as
        /// text. Passing null reuses the results of the last scan.
        /// </summary>
        public void UpdateWifiDropDown(List<string> WiFiSSIDs)
        {
            if (scanssids)
            {
                string selectpreload = "";

                if (currentinfo.NetworkInfo.WPASettings.Count > 0)
                {
                    selectpreload = currentinfo.NetworkInfo.WPASettings[0].SSID;
                }
                // The list is rebuilt from scratch. When settings are stored, the unchanged item
                // is placed at index 0 and selected, followed by each stored SSID.
                WifiSelectDD.Items.Clear();
                if (currentinfo.NetworkInfo.WPASettings.Count > 0)
                {
                    WifiSelectDD.Items.Add(new Telerik.WinControls.UI.RadListDataItem(DraveFen.CustomControls.Resources.Resources.WifiUnchangedDD));
                    WifiSelectDD.SelectedIndex = 0;

                    foreach (DraveFen.SDK.DraveFenIO.WPASetting wpasetting in currentinfo.NetworkInfo.WPASettings)
                    {
                        WifiSelectDD.Items.Add(new Telerik.WinControls.UI.RadListDataItem(wpasetting.SSID));
                    }
                    WifiSSID.Text = selectpreload;
                    // The credential boxes are refilled from the first stored entry so that they
                    // agree with the SSID just placed in WifiSSID.
                    if (currentinfo.NetworkInfo.WPASettings[0].AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK)
                    {
                        if (currentinfo.NetworkInfo.PasswordEmpty() && currentinfo.NetworkInfo.WpaPskEmpty())
                        {
                            WifiPasswordBox.Text = "";
                            WpaPskBytes = new byte[32];
                            EnterpriseUsernameBox.Text = "";
                            EnterprisePasswordBox.Text = "";
                        }
                        else if (currentinfo.NetworkInfo.WpaPskEmpty())
                        {
                            WpaPskBytes = new byte[32];
                            WifiPasswordBox.Text = currentinfo.NetworkInfo.WPASettings[0].Password;
                        }
                        else
                        {
                            WpaPskBytes = currentinfo.NetworkInfo.WPASettings[0].WpaPsk;
                            WifiPasswordBox.Text = "**********";
                        }
                    }
                    else if (currentinfo.NetworkInfo.WPASettings[0].AuthMethod == DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_EAP_PEAP)
                    {
                        EnterpriseUsernameBox.Text = currentinfo.NetworkInfo.WPASettings[0].Username;
                        EnterprisePasswordBox.Text = currentinfo.NetworkInfo.WPASettings[0].Password;
                    }
                }
                if (WiFiSSIDs != null && WiFiSSIDs.Count > 0)
                {
                    // ssids is replaced only when a non-empty list arrives, so an empty or null
                    // list keeps the previous results.
                    ssids = new SortedList();
                    // Count / 2 pairs are read, so a trailing SSID without an RSSI is ignored. The
                    // stored SSID is skipped because it is already listed, and since selectpreload
                    // is empty when nothing is stored, an empty SSID is then skipped too.
                    for (int i = 0; i < WiFiSSIDs.Count / 2; i++)
                    {
                        if (WiFiSSIDs.Count > i * 2 + 1 && WiFiSSIDs[i * 2] != selectpreload)
                        {
                            bool fail = false;
                            short rssi = 0;
                            try
                            {
                                // Pairs whose RSSI text does not parse as a short are dropped.
                                if (!short.TryParse(WiFiSSIDs[i * 2 + 1], out rssi))
                                {
                                    fail = true;
                                }
                            }
                            catch
                            {
                                fail = true;
                            }
                            // SortedList throws on a duplicate key, so the RSSI is lowered by one
                            // until the key is free. Two networks at -60 are stored as -60 and
                            // -61.
                            while (!fail)
                            {
                                try
                                {
                                    ssids.Add(rssi, (string)(WiFiSSIDs[i * 2]));
                                    fail = true;
                                }
                                catch
                                {
                                    rssi -= 1;
                                }
                            }
                        }
                    }
                    // Reading from the last index down lists SSIDs from the highest RSSI key to
                    // the lowest.
                    for (int i = ssids.Count; i > 0; i--)
                    {
                        WifiSelectDD.Items.Add((string)(ssids.GetByIndex(i - 1)));
                    }
                    // Shows up to nine rows when the drop-down opens.
                    WifiSelectDD.DefaultItemsCountInDropDown = 9;
                }
                else if (ssids != null && ssids.Count > 0)
                {
                    for (int i = ssids.Count; i > 0; i--)
                    {
                        WifiSelectDD.Items.Add((string)(ssids.GetByIndex(i - 1)));
                    }
                    WifiSelectDD.DefaultItemsCountInDropDown = 9;
                }
                else
                {
                    // Without any scan results, a scanning placeholder plus five blank rows fill
                    // the list; the selection handler ignores both kinds of row.
                    WifiSelectDD.Items.Add(new Telerik.WinControls.UI.RadListDataItem(DraveFen.CustomControls.Resources.Resources.ScanningDD));
                    for (int j = 0; j < 5; j++)
                    {
                        WifiSelectDD.Items.Add(new Telerik.WinControls.UI.RadListDataItem(""));
                    }
                }
            }
        }

        /// <summary>
        /// Indexes 0 to 2 need an SSID, so a blank SSID counts as empty; for index 3 and above the
        /// SSID box is cleared and locked, so those settings count as non-empty even with no SSID.
        /// </summary>
        public bool WifiSettigsEmpty()
        {
            if (WifiSSID.Text.Length == 0 && AuthMethodDD.SelectedIndex <= 2)
            {
                return true;
            }
            return false;
        }

        private void WifiSelectDD_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (WifiSelectDD.SelectedIndex >= 0)
            {

                // Blank padding rows are ignored.
                if (WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString().Length > 0)
                {
                    if (WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() != DraveFen.CustomControls.Resources.Resources.ScanningDD && WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() != DraveFen.CustomControls.Resources.Resources.WifiUnchangedDD)
                    {
                        WifiSSID.Text = WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString();
                        // Choosing the stored network reloads its saved credentials; any other
                        // network resets the form to WPA_PSK with empty credentials and a fresh
                        // key buffer.
                        if (currentinfo.NetworkInfo.WPASettings.Count > 0 && WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() == currentinfo.NetworkInfo.WPASettings[0].SSID)
                        {
                            SetCurrentWifiSettings();
                        }
                        else
                        {
                            SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK);
                            WifiPasswordBox.Text = "";
                            WpaPskBytes = new byte[32];
                            EnterpriseUsernameBox.Text = "";
                            EnterprisePasswordBox.Text = "";
                        }
                    }
                    else if (WifiSelectDD.Items[WifiSelectDD.SelectedIndex].ToString() == DraveFen.CustomControls.Resources.Resources.WifiUnchangedDD && !scanssids)
                    {
                        SetAuthMethodDropdown(DraveFen.SDK.DraveFenIO.WIFI_AUTH_METHOD.WPA_PSK);
                        WifiSSID.Text = "";
                        WifiPasswordBox.Text = "";
                        WpaPskBytes = new byte[32];
                        EnterpriseUsernameBox.Text = "";
                        EnterprisePasswordBox.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// While the popup is open, scanssids stays true so that scan results passed to
        /// UpdateWifiDropDown refresh the visible list. The SSID and auth fields are shown and the
        /// stored settings are reloaded.
        /// </summary>
        private void WifiSelectDD_PopupOpened(object sender, EventArgs e)
        {
            scanssids = true;
            WifiSSIDLabel.Visible = true;
            WifiSSID.Visible = true;
            AuthMethodLabel.Visible = true;
            AuthMethodDD.Visible = true;
            SetCurrentWifiSettings();
            WifiFieldsVisible = true;
        }

        /// <summary>
        /// Once the list closes, calls to UpdateWifiDropDown no longer change it.
        /// </summary>
        private void WifiSelectDD_PopupClosed(object sender, Telerik.WinControls.UI.RadPopupClosedEventArgs args)
        {
            scanssids = false;
        }

        /// <summary>
        /// Every humidity alarm control is reset to its default first, so an entry that is not
        /// enabled leaves its side unchecked.
        /// </summary>
        private void LoadUhadoHumidityAlarms()
        {
            SetCulture(culture);
            UhadoUpperCheck.Checked = false;
            UhadoLowerCheck.Checked = false;
            UhadoUpperAccumCheck.Checked = false;
            UhadoUpperConsecCheck.Checked = false;
            UhadoLowerAccumCheck.Checked = false;
            UhadoLowerConsecCheck.Checked = false;
            UhadoUpperValue.Value = 100;
            UhadoLowerValue.Value = 0;

            for (int i = 0; i < currentinfo.AlertControl2.Length; i++)
            {
                if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.ENABLE_ALERT))
                {
                    // An entry with UPPER_ALARM set feeds the upper controls and any other enabled
                    // entry feeds the lower ones.
                    if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.UPPER_ALARM))
                    {
                        // A threshold is taken only when it lies strictly between 0.05 and 99.95
                        // and the control still holds its default of 100 here or 0 below, so the
                        // first such entry on each side wins.
                        if (currentinfo.AlertThreshold2[i] > 0.05 && currentinfo.AlertThreshold2[i] < 99.95 && UhadoUpperValue.Value == 100)
                        {
                            UhadoUpperValue.Value = Functions.BoundValues(UhadoUpperValue, currentinfo.AlertThreshold2[i]);
                        }
                        UhadoUpperCheck.Checked = true;
                        if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                        {
                            if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC))
                            {
                                UhadoUpperConsecCheck.Checked = true;
                                // The stored delay is one less than the count shown, so a delay of
                                // 4 becomes a count of 5. DELAY_TYPE_CONSEC selects the
                                // consecutive controls, and its absence selects the accumulative
                                // ones.
                                UhadoUpperConsecCount.Value = Functions.BoundValues(UhadoUpperConsecCount, currentinfo.AlertDelay2[i] + 1);
                            }
                            else
                            {
                                UhadoUpperAccumCheck.Checked = true;
                                UhadoUpperAccumCount.Value = Functions.BoundValues(UhadoUpperAccumCount, currentinfo.AlertDelay2[i] + 1);
                            }
                        }
                    }
                    else
                    {
                        if (currentinfo.AlertThreshold2[i] > 0.05 && currentinfo.AlertThreshold2[i] < 99.95 && UhadoLowerValue.Value == 0)
                        {
                            UhadoLowerValue.Value = Functions.BoundValues(UhadoLowerValue, currentinfo.AlertThreshold2[i]);
                        }
                        UhadoLowerCheck.Checked = true;
                        if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.ENABLE_DELAY))
                        {
                            if (currentinfo.AlertControl2[i].HasFlag(DraveFen.SDK.DraveFenIO.ALERT_CONTROL.DELAY_TYPE_CONSEC))
                            {
                                UhadoLowerConsecCheck.Checked = true;
                                UhadoLowerConsecCount.Value = Functions.BoundValues(UhadoLowerConsecCount, currentinfo.AlertDelay2[i] + 1);
                            }
                            else
                            {
                                UhadoLowerAccumCheck.Checked = true;
                                UhadoLowerAccumCount.Value = Functions.BoundValues(UhadoLowerAccumCount, currentinfo.AlertDelay2[i] + 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes to any of the four count boxes go to UpdatePeriod.
        /// </summary>
        private void UhadoLowerConsecCount_ValueChanged(System.Object sender, System.EventArgs e)
        {
            UpdatePeriod();
        }

        private void UhadoLowerAccumCount_ValueChanged(System.Object sender, System.EventArgs e)
        {
            UpdatePeriod();
        }

        private void UhadoUpperAccumCount_ValueChanged(System.Object sender, System.EventArgs e)
        {
            UpdatePeriod();
        }

        private void UhadoUpperConsecCount_ValueChanged(System.Object sender, System.EventArgs e)
        {
            UpdatePeriod();
        }

        /// <summary>
        /// The count box is enabled only while its delay type is checked.
        /// </summary>
        private void UhadoLowerAccumCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoLowerAccumCount.Enabled = UhadoLowerAccumCheck.Checked;
            UpdatePeriod();
            UpdateUsricAlarmControls(false);
        }

        /// <summary>
        /// Turning the lower alarm off disables its threshold and both delay options; the count
        /// boxes keep their own enabled state.
        /// </summary>
        private void UhadoLowerCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoLowerValue.Enabled = UhadoLowerCheck.Checked;
            UhadoLowerConsecCheck.Enabled = UhadoLowerCheck.Checked;
            UhadoLowerAccumCheck.Enabled = UhadoLowerCheck.Checked;
            UpdateUsricAlarmControls(false);
        }

        private void UhadoLowerConsecCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoLowerConsecCount.Enabled = UhadoLowerConsecCheck.Checked;
            UpdatePeriod();
            UpdateUsricAlarmControls(false);
        }

        private void UhadoUpperAcumCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoUpperAccumCount.Enabled = UhadoUpperAccumCheck.Checked;
            UpdatePeriod();
            UpdateUsricAlarmControls(true);
        }

        /// <summary>
        /// Mirrors the lower-alarm handler for the upper alarm.
        /// </summary>
        private void UhadoUpperCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoUpperValue.Enabled = UhadoUpperCheck.Checked;
            UhadoUpperConsecCheck.Enabled = UhadoUpperCheck.Checked;
            UhadoUpperAccumCheck.Enabled = UhadoUpperCheck.Checked;
            UpdateUsricAlarmControls(false);
        }

        private void UhadoUpperConsecCheck_ToggleStateChanged(System.Object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
        {
            UhadoUpperConsecCount.Enabled = UhadoUpperConsecCheck.Checked;
            UpdatePeriod();
            UpdateUsricAlarmControls(true);
        }

        private void UhadoSetDelayedAlarmTextHum()
        {
            // Labels are left unchanged while the humidity tab is hidden.
            if (USBHumidityAlarmPage.Item.Visibility != ElementVisibility.Visible)
            {
                return;
            }

            if (UhadoLowerAccumCheck.Checked)
            {
                // The duration is loginterval times the count in seconds; loginterval 60 with
                // count 5 gives 300 seconds. That value replaces "%s" in the resource text, or the
                // no-time text does when the option is off.
                UhadoLowerAccumLabel.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * UhadoLowerAccumCount.Value)), true));
            }
            else
            {
                UhadoLowerAccumLabel.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }

            if (UhadoUpperAccumCheck.Checked)
            {
                UhadoUpperAccumLabel.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * UhadoUpperAccumCount.Value)), true));
            }
            else
            {
                UhadoUpperAccumLabel.Text = DraveFen.CustomControls.Resources.Resources.AccumulativeTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }

            if (UhadoLowerConsecCheck.Checked)
            {
                UhadoLowerConsecLabel.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * UhadoLowerConsecCount.Value)), true));
            }
            else
            {
                UhadoLowerConsecLabel.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }

            if (UhadoUpperConsecCheck.Checked)
            {
                UhadoUpperConsecLabel.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", Functions.TimeSpanShort(TimeSpan.FromSeconds((double)(loginterval * UhadoUpperConsecCount.Value)), true));
            }
            else
            {
                UhadoUpperConsecLabel.Text = DraveFen.CustomControls.Resources.Resources.ConsecutiveTimeLT.Replace("%s", DraveFen.CustomControls.Resources.Resources.NoTimeLT);
            }
        }

        /// <summary>
        /// Keeps the lower threshold at least 0.1 below the upper one. Setting upper to 30.0 while
        /// lower is 30.0 moves lower to 29.9; the lower handler then finds 29.9 is not above 29.9
        /// and stops, so the pair does not loop.
        /// </summary>
        private void UhadoUpperValue_ValueChanged(System.Object sender, System.EventArgs e)
        {
            if (UhadoUpperValue.Value < UhadoLowerValue.Value + (decimal).1)
            {
                UhadoLowerValue.Value = UhadoUpperValue.Value - (decimal).1;
            }
        }

        /// <summary>
        /// Mirrors the upper handler: a lower value that comes within 0.1 of the upper one pushes
        /// the upper value up.
        /// </summary>
        private void UhadoLowerValue_ValueChanged(System.Object sender, System.EventArgs e)
        {
            if (UhadoLowerValue.Value > UhadoUpperValue.Value - (decimal).1)
            {
                UhadoUpperValue.Value = UhadoLowerValue.Value + (decimal).1;
            }
        }

        public void ConfigTRIX(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo)
        {
            double SoftwareVersion = Functions.GetDouble(DraveFenInfo.Version.Trim());
            // The alarm setter is chosen by the firmware field: below 1.4 gets the basic alarms,
            // and anything else gets the advanced ones.
            if (firmware < 1.4)
            {
                SetBasicAlarms(ref DraveFenInfo);
            }
            else
            {
                SetAdvancedAlarms(ref DraveFenInfo);
            }
        }

        /// <summary>
        /// Applies the basic alarms followed by the humidity alarms to the same product info.
        /// </summary>
        public void ConfigHAXO(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo)
        {
            SetBasicAlarms(ref DraveFenInfo);
            SetHumidityAlarms(ref DraveFenInfo);
        }

        public void ConfigSRIC(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo)
        {
            SetBasicAlarms(ref DraveFenInfo);
        }

        public void ConfigTRIL(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo)
        {
            SetBasicAlarms(ref DraveFenInfo);
        }

        /// <summary>
        /// configTRED is set before the setters run; both setters receive the same WarningText
        /// reference.
        /// </summary>
        public void ConfigTRID(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo, ref string WarningText)
        {
            configTRED = true;
            SetTridAlarms(ref DraveFenInfo, ref WarningText);
            SetAdditionalFeatures(ref DraveFenInfo, ref WarningText);
        }

        public void ConfigUSRIC(ref DraveFen.SDK.DraveFenIO.ProductInfo DraveFenInfo, ref string WarningText, bool PreserveDescription = false)
        {
            // && binds tighter than ||, so this is true only when a profile is being applied and
            // the device type changes away from USRIC or away from USREC. For example, current
            // USRIC with a target of USREC gives true, while USRIC to USRIC gives false.
            configTRED = (applyProfile && (currentinfo.DeviceType == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.USRIC && DraveFenInfo.DeviceType != DraveFen.SDK.DraveFenIO.DEVICE_TYPE.USRIC || currentinfo.DeviceType == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.USREC && DraveFenInfo.DeviceType != DraveFen.SDK.DraveFenIO.DEVICE_TYPE.USREC));
            SetUSricAlarms(ref DraveFenInfo, ref WarningText, PreserveDescription);
            SetAdditionalFeatures(ref DraveFenInfo, ref WarningText);
        }
    }
}
