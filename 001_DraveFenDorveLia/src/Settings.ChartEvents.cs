/*
 * Event handlers for the Settings dialog. They copy marker choices into the main form's chart
 * options, stop each zoom/pan pair of drop-downs from claiming the same non-zero action, open the
 * help topic for the current page and handle the form closing. The marker handlers read the shared
 * markediting field to choose which ChartOptions property gets the new value. The zoom-range
 * drop-down relies on flags shared across handlers: Popup_MouseDown sets customedit, the popup
 * Closing and Closed handlers act on it, and ResetRange with rangeindex makes the next selection
 * change restore a stored entry.
 */
using System;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using System.Windows.Forms;


namespace DraveFen.DorveLia
{
    public partial class Settings : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Stores the result of Get() in the size property of whichever of six marker kinds
        /// markediting names; any other kind, such as BEGSTRMARK or ENDSTRMARK, leaves the options
        /// unchanged.
        /// </summary>
        private void CharkMarkerSizeDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (markediting == MARKTYPE.SELECT)
                MainForm.Me().ChartOptions.SelectMarkerSize = Get();
            if (markediting == MARKTYPE.RECORDPOINT)
                MainForm.Me().ChartOptions.RecordPointMarkerSize = Get();
            if (markediting == MARKTYPE.APPMARK)
                MainForm.Me().ChartOptions.AppMarkerSize = Get();
            if (markediting == MARKTYPE.SENSORMARK)
                MainForm.Me().ChartOptions.SensorMarkerSize = Get();
            if (markediting == MARKTYPE.LTOMARK)
                MainForm.Me().ChartOptions.LTOMarkerSize = Get();
            if (markediting == MARKTYPE.PLOTMARK)
                MainForm.Me().ChartOptions.PlotMarkerSize = Get();
        }

        private void ChartMarkerStyleDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // With no style text nothing is stored and EnableTrendOptions is not called.
            if (ChartMarkerStyleDropDown.Text == "")
                return;
            // The two stream marks store the selected index as their size rather than a style, so
            // selecting index 3 while editing BEGSTRMARK sets BegStrMarkerSize to 3.
            int sizeindex = ChartMarkerStyleDropDown.SelectedIndex;
            string value = ChartMarkerStyleDropDown.Text;
            if (markediting == MARKTYPE.SELECT)
                MainForm.Me().ChartOptions.SelectMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.RECORDPOINT)
                MainForm.Me().ChartOptions.RecordPointMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.APPMARK)
                MainForm.Me().ChartOptions.AppMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.SENSORMARK)
                MainForm.Me().ChartOptions.SensorMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.LTOMARK)
                MainForm.Me().ChartOptions.LTOMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.PLOTMARK)
                MainForm.Me().ChartOptions.PlotMarkerStyle = Get(value: value);
            if (markediting == MARKTYPE.BEGSTRMARK)
                MainForm.Me().ChartOptions.BegStrMarkerSize = sizeindex;
            if (markediting == MARKTYPE.ENDSTRMARK)
                MainForm.Me().ChartOptions.EndStrMarkerSize = sizeindex;
            // Runs after every change with non-empty text, whatever marker kind is being edited.
            EnableTrendOptions();
        }

        private void Settings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // closing is true only when a DialogResult was set before the form closed; otherwise
            // it is false.
            closing = DialogResult != DialogResult.None;

            // Without an OK click, chart options are read back from the main form and then written
            // again, using the cloud sign-in check state; the text Read places in result is
            // ignored.
            if(!okclick)
            {
                string result = "";
                ChartOptions.Read(MainForm.Me(), ref result);
                ChartOptions.Write(MainForm.Me(), MainForm.Me().CloudSignIn.Checked);
            }
            // Appearance is applied and ProfileEdit is set whether or not OK was clicked.
            ChartOptions.SetAppearance(this);
            MainForm.ProfileEdit = true;
        }

        private void ChartMouseZoomDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // If zoom and pan now share a non-zero index, pan is moved: zoom 2 moves pan to 0, and
            // any other value moves pan to 2 (zoom 1 with pan 1 sets pan to 2). Index 0 may be
            // shared. After the move the indices differ, so the pan handler this triggers changes
            // nothing.
            if (ChartMouseZoomDropDown.SelectedIndex == ChartMousePanDropDown.SelectedIndex)
                if (ChartMouseZoomDropDown.SelectedIndex != 0)
                    if (ChartMouseZoomDropDown.SelectedIndex == 2)
                        ChartMousePanDropDown.SelectedIndex = 0;
                    else
                        ChartMousePanDropDown.SelectedIndex = 2;
        }

        /// <summary>
        /// Mirror of the zoom rule: if pan takes zoom's non-zero index, zoom becomes 0 when pan is
        /// 2 and 2 otherwise.
        /// </summary>
        private void ChartMousePanDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (ChartMouseZoomDropDown.SelectedIndex == ChartMousePanDropDown.SelectedIndex)
                if (ChartMousePanDropDown.SelectedIndex != 0)
                    if (ChartMousePanDropDown.SelectedIndex == 2)
                        ChartMouseZoomDropDown.SelectedIndex = 0;
                    else
                        ChartMouseZoomDropDown.SelectedIndex = 2;
        }

        /// <summary>
        /// Same exclusion rule as the mouse pair, applied to the wheel zoom and wheel pan
        /// drop-downs.
        /// </summary>
        private void ChartWheelZoomDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (ChartWheelZoomDropDown.SelectedIndex == ChartWheelPanDropDown.SelectedIndex)
                if (ChartWheelZoomDropDown.SelectedIndex != 0)
                    if (ChartWheelZoomDropDown.SelectedIndex == 2)
                        ChartWheelPanDropDown.SelectedIndex = 0;
                    else
                        ChartWheelPanDropDown.SelectedIndex = 2;
        }

        /// <summary>
        /// Mirror for wheel pan; the change it makes leaves the indices different, so the wheel
        /// zoom handler does not move anything back.
        /// </summary>
        private void ChartWheelPanDropDown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            if (ChartWheelZoomDropDown.SelectedIndex == ChartWheelPanDropDown.SelectedIndex)
                if (ChartWheelPanDropDown.SelectedIndex != 0)
                    if (ChartWheelPanDropDown.SelectedIndex == 2)
                        ChartWheelZoomDropDown.SelectedIndex = 0;
                    else
                        ChartWheelZoomDropDown.SelectedIndex = 2;
        }

        private void SettingsHelp_Click(object sender, EventArgs e)
        {
            // Picks the help topic that matches the selected page; any page not listed falls back
            // to the chart settings dialog topic.
            if (SettingsPages.SelectedPage == SettingsSummaryStats)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_SUMMARY_STAT);
            else if (SettingsPages.SelectedPage == SettingsChartStats)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_CHART_STAT);
            else if (SettingsPages.SelectedPage == SettingsCharts)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_CHARTS);
            else if (SettingsPages.SelectedPage == SettingsAutomation)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_AUTOMATION);
            else if (SettingsPages.SelectedPage == SettingsFileFolder)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_FILE_FOLDER);
            else if (SettingsPages.SelectedPage == SettingsExportsReports)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_EXPORT_REPORT);
            else if (SettingsPages.SelectedPage == SettingsDateTime)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_DATE_TIME);
            else if (SettingsPages.SelectedPage == SettingsComPorts)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_COM_PORT);
            else if (SettingsPages.SelectedPage == SettingsUserServer)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_USER);
            else if (SettingsPages.SelectedPage == SettingsLogs)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_LOGS);
            else if (SettingsPages.SelectedPage == SettingsLTO)
                GlobalSettings.ShowHelp(HELP_TOPICS.SETTINGS_LTO);
            else
                GlobalSettings.ShowHelp(HELP_TOPICS.CHART_SETTINGS_DIALOG);
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Escape runs the cancel handler with null event args, and the key is still passed on
            // to the base class. Alt on its own turns off password masking for LTOServerURL; this
            // method does not turn it back on.
            if(keyData == Keys.Escape)
                SettingsCancel_Click(this, null);
            if(keyData == Keys.Alt)
                LTOServerURL.UseSystemPasswordChar = false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ChartZoomDropdown_Closed(object sender, RadPopupClosedEventArgs e)
        {
            // Acts only after the customize entry was clicked. The flag is cleared first, so the
            // custom path runs once per click. The text is then validated and the chart type
            // reapplied, and the entry is marked as changed unless a range reset is pending.
            if (customedit)
            {
                customedit = false;
                ChartZoomDropdown.ValidateText();
                MainForm.Me().ChartTypeSelect();
                if (!ResetRange)
                    ChartZoomDropdown.IsChanged = true;
            }
        }

        private void ChartZoomDropdown_Closing(object sender, RadPopupClosingEventArgs e)
        {
            // Marks the drop-down as changed while the customize popup is still closing, before
            // Closed validates the text.
            if (customedit)
            {
                ChartZoomDropdown.IsChanged = true;
            }

        }

        /// <summary>
        /// Hit-tests the list item under the mouse. If its text is exactly "... (customize)",
        /// customedit is set so the popup close handlers take the custom path; clicks on other
        /// items leave the flag as it was.
        /// </summary>
        private void Popup_MouseDown(object sender, MouseEventArgs e)
        {
            DropDownPopupForm form = sender as DropDownPopupForm;
            if (form != null)
            {
                RadListVisualItem item = form.ListElement.ElementTree.GetElementAtPoint(e.Location) as RadListVisualItem;
                if (item != null)
                    if (((RadListDataItem)item.Data).ToString() == "... (customize)")
                        customedit = true;
            }
        }

        private void ChartZoomDropdown_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            // A pending reset reselects the entry at rangeindex, loads it through ZoomDropdownload
            // with true and then false, and clears IsChanged. A rangeindex of 0 skips the restore.
            // ResetRange is cleared in both cases, so the reset applies to a single selection
            // change.
            if (ResetRange)
            {
                if (rangeindex != 0)
                {
                    ChartZoomDropdown.SelectedIndex = ((RadListDataItem)ChartZoomDropdown.Items[rangeindex]).Index;
                    MathEx.ZoomDropdownload(((RadListDataItem)ChartZoomDropdown.Items[rangeindex]), true);
                    MathEx.ZoomDropdownload(((RadListDataItem)ChartZoomDropdown.Items[rangeindex]), false);
                    ChartZoomDropdown.IsChanged = false;
                }
                ResetRange = false;
            }
        }
    }
}
