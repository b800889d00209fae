/*
 * Fills MainScrollPanel of the configuration window with status labels and sets up the wizard step
 * grid. DisplayInitialText chooses the plug-in-logger prompt when the panel is empty; otherwise it
 * shows a downloaded hint and disposes the panel's existing controls. DisplayConfiguredText and
 * DisplayConfiguringText add a success or retry label and record that state in
 * MainScrollPanel.Tag. InitialGrid binds a three-row step table to ConfigWizardStepsGrid.
 * DisplayForm stores the window position in MainForm and resets the cancel flag before centering.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Window used to display the configuration page
    /// </summary>
    public partial class ConfigForm : BaseForm
    {
        /// <summary>
        /// Display the configuration when it has been sucessfully setup
        /// </summary>
        private void DisplayConfiguredText()
        {
            RadLabel label1 = new RadLabel();

            // The label is made narrower than the panel by TextIndentCorrectionFactor so the text
            // fits inside the panel's indent.
            label1.Width = MainScrollPanel.Width - Constants.TextIndentCorrectionFactor;
            // The localized hint is passed to CreateInfoText together with both product names to
            // build the label text.
            label1.Text = LTCustomControls.CreateXML.CreateInfoText(InternalConstants.ResM.GetString("StatusConfiguredHint", InternalConstants.Culture),
            InternalConstants.MaxProductName, InternalConstants.ProductName);
            label1.LabelElement.Font = LTCustomControls.CreateXML.GetFont("STCaption");
            label1.ThemeName = Preferences.Theme;
            MainScrollPanel.PanelContainer.Controls.Add(label1);
            // Tag records which screen is showing, and finalscreen marks this as the final state
            // of the flow.
            MainScrollPanel.Tag = ConstantsGUI.Configured;
            finalscreen = true;

            // When showwizard is set, the wizard-at-start setting and a default configuration
            // string are written. Any exception is caught and ignored, so the label stays shown
            // even if writing fails. If the first call throws, the second write is skipped.
            if (BaseForm.showwizard)
            {
                try
                {
                    Common.ShowWizardAtStartSetting(Preferences.ConfigFileName, true);
                    ConfigString.WriteParameter(Common.ConfigFile, ConfigString.DefaultConfigString(Preferences.ConfigFileName));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Display the configuration when there is a problem setting it up
        /// </summary>
        private void DisplayConfiguringText()
        {
            RadLabel label1 = new RadLabel();

            label1.Width = MainScrollPanel.Width - Constants.TextIndentCorrectionFactor;
            label1.Text = LTCustomControls.CreateXML.CreateInfoText(InternalConstants.ResM.GetString("StatusConfigurationRetryHint", InternalConstants.Culture),
                InternalConstants.MaxProductName, InternalConstants.ProductName);

            label1.LabelElement.Font = LTCustomControls.CreateXML.GetFont("STCaption");
            label1.ThemeName = Preferences.Theme;
            MainScrollPanel.PanelContainer.Controls.Add(label1);
            // Unlike the configured screen, this only sets the retry Tag and leaves finalscreen
            // unchanged.
            MainScrollPanel.Tag = ConstantsGUI.ConfiguringRetry;
        }

        /// <summary>
        /// Display the configuration form
        /// </summary>
        internal void DisplayForm()
        {

            // The position is saved before CenterToScreen moves the window, so MainForm keeps the
            // earlier location.
            MainForm.Ftop = Top;
            MainForm.Fleft = Left;
            // Cleared so that a cancel from an earlier display does not carry into this one.
            BaseForm.cancelclicked = false;
            ShowInTaskbar = true;
            CenterToScreen();
        }

        /// <summary>
        /// Display the initial configuration screen - ask the user to plug in the logger
        /// </summary>
        private void DispayInitialLabel()
        {
            RadLabel radLabel = new RadLabel();
            string MessageText = LTCustomControls.CreateXML.CreateInfoText(
                InternalConstants.ResM.GetString("Status_PlugInLogger", InternalConstants.Culture),
                InternalConstants.MaxProductName,
                InternalConstants.ProductName);

            // Replaces the process-wide Telerik grid localization provider, so the change affects
            // every RadGridView, not just this form.
            Telerik.WinControls.UI.Localization.RadGridLocalizationProvider.CurrentProvider = new DraveFen.DorveLia.CustomMessages();

            LTCustomControls.CreateXML.SetFont(radLabel, MessageText, InternalConstants.ParagraphFont);
            radLabel.ThemeName = Preferences.Theme;
            radLabel.TextWrap = true;
            // AutoSize is off so the fixed 180-pixel height and text wrapping below take effect.
            radLabel.AutoSize = false;
            radLabel.Size = new System.Drawing.Size(MainScrollPanel.Width - Constants.TextIndentCorrectionFactor, 180);
            radLabel.Location = new System.Drawing.Point(Constants.ConfigOperationInfoLocationX, Constants.ConfigOperationInfoLocationY);

            MainScrollPanel.PanelContainer.Controls.Add(radLabel);   
        }

        /// <summary>
        /// Display the top text on the configuration form
        /// </summary>
        internal void DisplayInitialText()
        {
            ConfigHintLabel.Text = "";
            ConfigureNextButton.Text = InternalConstants.ResM.GetString("OK", InternalConstants.Culture);

            // In the empty-panel case, config1's interval and time mode are reset to zero and a
            // fresh config2 is built. The early return skips the dispose step at the end.
            if (MainScrollPanel.PanelContainer.Controls.Count == 0)     // No logger is present
            {
                DispayInitialLabel();
                config1.LogInterval = 0;
                config1.TimeMode = 0;
                config1.RDelay = InternalConstants.ResM.GetString("Hours", InternalConstants.Culture);
                config2 = new DraveFen.CustomControls.AlarmTabsData(UserProfile.Instance.Scale,
                InternalConstants.WindowsCulture, false, InternalConstants.HideFahrenheit, false, (int) InternalConstants.Branding, false);
                config2.Text = InternalConstants.ResM.GetString("ConfigIntroTitle", InternalConstants.Culture);
                config2.WifiWizardPresent = InternalConstants.WifiWizardPresent;
                ConfigWizardStepsGrid.ClearSelection();
                return;
            }
            else
            {
                // Disposing a WinForms control removes it from its parent's collection, so
                // disposing Controls[0] twice removes the first two controls. For example, with
                // three controls this leaves one, and the check below then disposes that one too.
                if (MainScrollPanel.PanelContainer.Controls.Count > 1)
                {
                    MainScrollPanel.PanelContainer.Controls[0].Dispose();
                    MainScrollPanel.PanelContainer.Controls[0].Dispose();
                }

                ConfigHintLabel.Text = LTCustomControls.CreateXML.CreateInfoText(
                InternalConstants.ResM.GetString("Status_Downloaded", InternalConstants.Culture), InternalConstants.MaxProductName,
                InternalConstants.ProductName);

                ConfigHintLabel.Font = LTCustomControls.CreateXML.GetFont(InternalConstants.ParagraphFont);
            }

            // Only reached in the non-empty case. A single remaining control is removed here, so
            // the panel ends up empty for the next content.
            if (MainScrollPanel.PanelContainer.Controls.Count > 0)
                MainScrollPanel.PanelContainer.Controls[0].Dispose();
        }

        private void DisplaySettings()
        {
            // The theme background check runs both before and after Common.DisplaySettings adds
            // content to the panels.
            Common.CheckBackGroundColor(this, Preferences.Theme);   
            Common.DisplaySettings(this, MainScrollPanel, InterfaceScrollPanel, SaveProfileButton);
            Common.CheckBackGroundColor(this, Preferences.Theme);
        }

        /// <summary>
        /// Setup the configuration screen grid
        /// </summary>
        private void InitialGrid()
        {
            DataTable configTable = new DataTable();
            // Both columns hold strings: ID holds the step constant and Type holds the localized
            // step name.
            DataColumn IDCol = configTable.Columns.Add("ID", typeof(String));
            DataColumn TypeCol = configTable.Columns.Add("Type", typeof(String));

            //Step 1
            DataRow dr = configTable.NewRow();
            dr["ID"] = Constants.GridOperationInfoStep1;
            dr["Type"] = InternalConstants.ResM.GetString("Info", InternalConstants.Culture);
            configTable.Rows.Add(dr);

            //Step 2
            dr = configTable.NewRow();
            dr["ID"] = Constants.GridOperationInfoStep2;
            dr["Type"] = InternalConstants.ResM.GetString("Configure", InternalConstants.Culture);
            configTable.Rows.Add(dr);
                
            //Step 3
            dr = configTable.NewRow();
            dr["ID"] = Constants.GridOperationInfoStep3;
            dr["Type"] = InternalConstants.ResM.GetString("Disconnect", InternalConstants.Culture);
            configTable.Rows.Add(dr);
            
            ConfigWizardStepsGrid.DataSource = configTable;

            // Integer division happens before the multiply. For example, a width of 450 gives 4
            // times IDWidthMultiplyer, so the remainder is lost.
            ConfigWizardStepsGrid.Columns[Constants.GridOperationIDCol].Width = ConfigWizardStepsGrid.Width / 100 * Constants.IDWidthMultiplyer;
            // The ID column is kept in the data but hidden, so only the Type column is shown.
            ConfigWizardStepsGrid.Columns[Constants.GridOperationIDCol].IsVisible = false;
            
            ConfigWizardStepsGrid.Columns[Constants.GridOperationTypeCol].Width = ConfigWizardStepsGrid.Width / 100 * Constants.TypeWidthMultiplyer;
            
            ConfigWizardStepsGrid.Columns[Constants.GridOperationTypeCol].IsVisible = true;

            ConfigWizardStepsGrid.ShowRowHeaderColumn = false;

            // Clears the selection made by binding the data so that no step row appears selected.
            ConfigWizardStepsGrid.ClearSelection();
        }
    }
}
