using System;
using DraveFen.CustomControls;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;
using System.Management;
using System.Reflection;
using System.Web;
using System.Runtime.CompilerServices;
using System.Data.SqlClient;
using System.Data.Common;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Provides the user interface for the DraveFen Configuration Profiles.
    /// </summary>
    public partial class ConfigForm : BaseForm
    {
        /// <summary>
        /// Configures the loggers displayed in the main panel based on their individual profile and the users options.
        /// </summary>
        protected override void RunConfigure()
        {
            bool exit = false;
            String unknownlogstart = "";
            ConfigHintLabel.Text = "";
            try
            {
                //This form will change each loggers configuration
                multialarm = ((AlarmTabsData)MainScrollPanel.PanelContainer.Controls[0]).MultiAlarmsSet();
                //For each control
                for (int i = 0; i < InterfaceScrollPanel.PanelContainer.Controls.Count; i++)
                {
                    //Get the control set
                    ConfigureControl single = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                    if (!single.IdentifyOnly && !single.HasError)
                    {
                        //Search back through the loggers to find the correct match. Note there may be multiple logger
                        //profiles for the same logger.
                        for (int j = 0; j < loggers.Count; j++)
                        {
                            // Every matching entry is assigned, with no break, so when several
                            // profiles share a family, Assign is called once per match in list
                            // order. If none match, AssignedLogger keeps its earlier value.
                            if (String.Equals(loggers[j].ProductInfo.ProductFamily, single.LoggerFamily))
                            {
                                single.Assign(j);
                            }
                        }
                        //Loggers without product information are not checked
                        if (loggers[single.InterfaceProductIndex].ProductInfo.SupportedVersion == 0)
                        {
                            // A SupportedVersion of 0 means no product information, so both
                            // version checks below are skipped for this logger.
                            continue;
                        }
                        //check the profile version against the logger
                        int v = ((ReadingsUserData)MainScrollPanel.PanelContainer.Controls[1]).SettingsVersion;
                        // Example: a profile with SettingsVersion 5 on a logger whose
                        // SupportedVersion is 3 adds one message quoting 3 and 5.
                        if (v > loggers[single.InterfaceProductIndex].ProductInfo.SupportedVersion)
                        {
                            exit = true;
                            string[] str1 = 
                            {
                                unknownlogstart,
                                InternalConstants.ProductName,
                                StringTable.GetString(20419),
                                loggers[single.InterfaceProductIndex].ProductInfo.ProductID, 
                                StringTable.GetString(20030)
                            };
                            // Text is appended to the earlier text rather than replacing it, so
                            // the dialog lists every failing logger, and one logger can add two
                            // entries.
                            unknownlogstart = string.Concat(str1);
                            int supported = loggers[single.InterfaceProductIndex].ProductInfo.SupportedVersion;
                            unknownlogstart += InternalConstants.ResM.GetString(StringTable.GetString(20424)).Replace(StringTable.GetString(17482), supported.ToString()).Replace(StringTable.GetString(17477), v.ToString()) + "\r\n";
                        }
                        // An InterimVersion of 0 means no interim limit. This check runs even when
                        // the check above has already failed.
                        if ((loggers[single.InterfaceProductIndex].ProductInfo.InterimVersion > 0) && (v > loggers[single.InterfaceProductIndex].ProductInfo.InterimVersion))
                        {
                            exit = true;
                            string[] str2 = 
                            {
                                unknownlogstart,
                                InternalConstants.ProductName,
                                StringTable.GetString(20419),
                                loggers[single.InterfaceProductIndex].ProductInfo.ProductID, 
                                StringTable.GetString(20030)
                            };
                            unknownlogstart = string.Concat(str2);
                            uint interim = loggers[single.InterfaceProductIndex].ProductInfo.InterimVersion;
                            unknownlogstart += InternalConstants.ResM.GetString(StringTable.GetString(20464)).Replace(StringTable.GetString(17477), interim.ToString()) + "\r\n";
                        }
                    }
                    else
                    {
                        // Identify-only and invalid controls skip the version checks and are only
                        // marked as not configured.
                        single.NotAppliedImage();
                    }
                }
                //Show any unknown loggers error message
                if (exit)
                {
                    // One dialog is shown after all loggers are checked. Returning here leaves the
                    // save and repeat buttons and the panels as they were.
                    DialogBox box = new DialogBox(unknownlogstart + StringTable.GetString(20507), InternalConstants.ResM.GetString(StringTable.GetString(20510)), !LeftToRightLayout) 
                        {
                        Buttons = MessageBoxButtons.OK,
                        Icon = RadMessageIcon.Error, 
                        ThemeName = InternalConstants.RecentNotificationTheme, 
                        ShowIcon = true, 
                        ShowActivation = false,
                        Topic = HELP_TOPICS.DorveLiaConfigureProfiles};
                    // Dispose runs in finally, so the dialog is released even if ShowDialog
                    // throws.
                    try
                    {
                        box.ShowDialog(this);
                    }
                    finally
                    {
                        box.Dispose();
                    }
                    return;
                }
                

                SaveProfileButton.Enabled = true;
                ConfigureNextButton.Enabled = true;
                ConfigureAgainButton.Enabled = true;

                PreserveDescriptionCheck.Visible = true;
                MainScrollPanel.PanelContainer.Controls[2].Visible = true;
                // This panel is shown here and hidden again below when configuring repeatedly, so
                // the order of these steps matters.
                MainScrollPanel.PanelContainer.Controls[3].Visible = true;
                //If we're not repeatedly configuring...
                if (!repeatconfigure)
                {
                    DisableControls(this);
                }
                else
                {
                    MainScrollPanel.PanelContainer.Controls[3].Visible = false;
                }

                //For each control, expand the panel and show the device controls 
                for (int i = 0; i < InterfaceScrollPanel.PanelContainer.Controls.Count; i++)
                {
                    ConfigureControl single = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                    // Runs only after every logger has passed the version checks above.
                    SetExpandPanel(single, MainScrollPanel, PreserveDescriptionCheck.Checked);
                }
                //Configuration step enable grid
                ConfigWizardStepsGrid.Rows[0].Cells[0].Value = InternalConstants.LoadingAnimation;
                ConfigWizardStepsGrid.Rows[0].Tag = StringTable.GetString(20543);
                ResizePanelControls(InterfaceScrollPanel);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure partway through can leave some
                // buttons or panels already changed.
                String[] errstr = { StringTable.GetString(20560), DateTime.Now.FormatFullDateTime(), InternalConstants.NewLine, ex.Message, InternalConstants.NewLine };
                MainForm.WriteErrorLog(string.Concat(errstr));
                // Resets the cursor so a failed run does not leave it in a busy state.
                Cursor = Cursors.Default;
            }
        }
        
        internal void ConfigureHelpButton_Click(object sender, EventArgs e)
        {
            // The firmware topic takes priority over the wizard topics.
            if (firmwareavailable)
            {
                //if installing firmware, then this topic.
                GlobalSettings.ShowHelp(HELP_TOPICS.DorveLiaFirmwareUpdate);
            }
            else
            {
                if (showwizard)
                {
                    //Special case for loggers with no trigger and configured from assistant
                    if (((AlarmTabsData)MainScrollPanel.PanelContainer.Controls[0]).IsWifiPageSelected())
                    {
                        GlobalSettings.ShowHelp(HELP_TOPICS.DorveLiaNoTriggerConfigurationWizardConfigureMenu);
                        return;
                    }
                }
                //if there are loggers to configure, then this topic
                GlobalSettings.ShowHelp(HELP_TOPICS.DorveLiaConfigureMenu);
            }
        }
        /// <summary>
        /// Updates the theme of the controls displayed in the main panel.
        /// </summary>
        internal void UpdateTheme()
        {
            // Only ReadingsUserData and AlarmTabsData controls get the theme update; other
            // controls in the panel are left unchanged.
            foreach (Control single in MainScrollPanel.PanelContainer.Controls)
            {
                if (single is ReadingsUserData)
                {
                    ((ReadingsUserData)single).ReadingsUserData_VisibleChanged(null, EventArgs.Empty);
                }
                if (single is AlarmTabsData)
                {
                    ((AlarmTabsData)single).AlarmTabsData_VisibleChanged(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Executed when the update timer is at its delay threshold. This allows the text to be displayed for a short period of time for users to be informed of processes.
        /// </summary>
        protected override void UpdateTick(System.Object source, EventArgs e)
        {
            //We only count the timer if the updater has finished.
            if (Updater.Finished)
            {
                // Ticks are counted only after the updater has finished, so the delay starts from
                // that point.
                delaycounter += 1;
                //1 Second expired so stop timer
                if (delaycounter == delayvalue)
                {
                    // The timer is stopped and the flag cleared before configuring, so
                    // RunConfigure is triggered once per expiry. The counter must be reset
                    // elsewhere, since the test is for equality.
                    updatetimer.Enabled = false;
                    updated = false;
                    // Invoke runs RunConfigure on the thread that owns the form and waits for it
                    // to finish.
                    this.Invoke(new MethodInvoker(delegate() { RunConfigure(); }));
                }
            }
        }
    }
}
