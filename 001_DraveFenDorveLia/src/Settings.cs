/*
 * Prepares the Settings form's controls. It hides or shows the LTO and user-server tabs based on
 * branding and an authentication check, fills check box captions with the product name, and loads
 * drop-downs, colours, chart image and fields through CommonMethods. It sets flags and tooltip
 * behaviour from ConstantTable values, then attaches the grid, tree and drag handlers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        private void LoadControls()
        {
            if (InternalConstants.Branding == BRANDING.LTAnalyzer)
            {
                // The authentication check collapses the LTO tab on failure for every branding;
                // only the LTAnalyzer branch also sets the update-check visibility.
                if (!CommonMethods.UserAuthenticationBeforeLicensing( Session.DraveFenOnlineSettings))
                {
                    SettingsLTO.Item.Visibility = ElementVisibility.Collapsed;
                }
                // Table values are read as booleans, where any nonzero value means true.
                OptionalUpdateCheck.Visible = ConstantTable.GetEnumValue(187020) != 0;
            }
            else if (!CommonMethods.UserAuthenticationBeforeLicensing(Session.DraveFenOnlineSettings))
            {
                SettingsLTO.Item.Visibility = ElementVisibility.Collapsed;
            }
            // This block must stay after the checks above, since it makes the LTO tab visible
            // again even after a failed authentication collapsed it.
            if (InternalConstants.Branding == BRANDING.DRAVEFEN_ANALYSER)
            {
                SettingsLTO.Item.Visibility = ElementVisibility.Visible;
                SettingsUserServer.Item.Visibility = ElementVisibility.Visible;
            }

            // The caption is built from the check box's own current text, a string resource and
            // the product name, so designer text acts as the template.
            AutomationAutoDownloadCheck.Text = MessageFormatter.BuildMessage(AutomationAutoDownloadCheck.Text, StringResources.GetString(17410), InternalConstants.ProductName);
            // The template here is not the control's text but a resource-manager entry whose key
            // is itself read from StringResources; the result then goes through FormatText.
            SendLtdMailCheck.Text = CommonMethods.FormatText(MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringResources.GetString(181487)), StringResources.GetString(17410), InternalConstants.ProductName));
            FirmwareUpdateCheck.Text = MessageFormatter.BuildMessage(FirmwareUpdateCheck.Text, StringResources.GetString(14765), InternalConstants.ProductName);

            // Each drop-down is paired with the text box it fills.
            CommonMethods.SetDropDownItemsTextBox(this, ChartHeadingDropDown, ChartHeadingTextBox);
            CommonMethods.SetDropDownItemsTextBox(this, FileNameDropDown, FileNameTextBox);
            CommonMethods.SetDropDownItemsTextBox(this, FolderNameDropDown, FolderNameTextBox);
            CommonMethods.SetDropDownItemsTextBox(this, CustomDateBuilderDropDown, CustomDateFormat);
            CommonMethods.SetDropDownItemsTextBox(this, CustomTimeBuilderDropDown, CustomTimeFormat);
            CommonMethods.LoadComboBox(this);
            CommonMethods.LoadSettingsComboBoxes(this);
            CommonMethods.LoadSettingsColors(this);
            CommonMethods.LoadSettingsChartImage(this);
            CommonMethods.LoadSettingsFields(this);

            // These four form flags are set from table values on every load, not kept from a
            // previous state.
            okclick = ConstantTable.GetEnumValue(187040) != 0;
            customedit = ConstantTable.GetEnumValue(187044) != 0;
            rangechange = ConstantTable.GetEnumValue(187048) != 0;
            timezonechange = ConstantTable.GetEnumValue(187052) != 0;

            SettingsTTControl.AutoPopDelay = ConstantTable.GetEnumValue(187056);
            SettingsTTControl.Active = ConstantTable.GetEnumValue(187060) != 0;
            SettingsTTControl.ShowAlways = ConstantTable.GetEnumValue(187064) != 0;
            // The stored integer is cast straight to ColorPickerActiveMode, so it has to match one
            // of that enum's values.
            LastMode = (ColorPickerActiveMode)ConstantTable.GetEnumValue(187068);

            DefaultChartOptionsGrid.AutoSizeColumnsMode = (GridViewAutoSizeColumnsMode)ConstantTable.GetEnumValue(187072);

            DefaultChartOptionsGrid.CellFormatting += new CellFormattingEventHandler(SetOptionsColors);

            ConfigurationFields.RootElement.PropertyChanged += new RadPropertyChangedEventHandler(SetScrollBarInvisibleConfig);
            DownloadFields.RootElement.PropertyChanged += new RadPropertyChangedEventHandler(SetScrollBarInvisibleDownload);

            // Both field trees share one PreviewDragHint handler.
            ConfigurationFields.TreeViewElement.DragDropService.PreviewDragHint += new EventHandler<PreviewDragHintEventArgs>(DragDropService_PreviewDragHint);
            DownloadFields.TreeViewElement.DragDropService.PreviewDragHint += new EventHandler<PreviewDragHintEventArgs>(DragDropService_PreviewDragHint);
        }
    }
}
