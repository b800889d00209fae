/*
 * Checks the requested reading count against each selected logger's capacity, then either warns
 * the user or starts configuring every interface control. RunConfigure reads the readings panel at
 * index 0 and the alarms panel at index 1 of the main scroll panel, so both must be present in
 * that order. The rest of the class re-runs those panels' visibility handlers to refresh their
 * look, delays the report after an update, tears down interface controls on close, and forwards
 * moves and the recover button to other windows.
 */
#region Imports

using System;
using System.Collections;
using DraveFen.CustomControls;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

#endregion

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {
        #region Instance Methods

        protected override void RunConfigure()
        {
            #region Locals

            // Set when any logger cannot hold the requested readings; if set, configuration is
            // stopped and a warning dialog is shown instead.
            bool continueAnyway = false;
            // Gathers one line per failing logger, each ending in CRLF, so the trailing break can
            // be trimmed before display.
            string msg = "";

            #endregion

            ConfigHintLabel.Text = "";

            // Casts assume the alarms panel is the second child of the main panel.
            multialarm = ((AlarmTabsData)MainScrollPanel.PanelContainer.Controls[1]).MultiAlarmsSet();

            for (int i = 0; i < InterfaceScrollPanel.PanelContainer.Controls.Count; i++)
            {
                ConfigureControl cc = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                // Only created controls with no products available are checked against the limit
                // and skip ClearProgressBar through the continue below; every other control has
                // its progress bar cleared.
                if (cc.Created)
                {
                    if (!cc.ProductsAvailable)
                    {
                        // Keeps the last logger whose device model matches; if none match,
                        // InterfaceProductIndex keeps its earlier value.
                        for (int g = 0; g < BaseForm.loggers.Count; g++)
                        {
                            if (BaseForm.loggers[g].ProductInfo.DeviceModel == cc.DeviceModel)
                                cc.InterfaceProductIndex = g;

                        }

                        // A MaxReadings of zero skips both checks below.
                        if (BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings != 0)
                        {
                            int readingCount = ((ReadingsUserData)MainScrollPanel.PanelContainer.Controls[0]).ReadingCount;
                            // This test fires for any nonzero limit, including a negative one,
                            // e.g. limit 500 with 600 readings.
                            if (readingCount > BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings)
                            {
                                continueAnyway = true;

                                // product requirement not met
                                msg += InternalConstants.ProductName;
                                msg += " " + BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.ProductID + " ";
                                msg += InternalConstants.ResM.GetString("ConfigWarningFitrstText").Replace("{1}", BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings.ToString()).Replace("{0}", readingCount.ToString());
                                msg += "\r\n";
                            }

                            // Fires only for a positive limit, so with limit 500 and 600 readings
                            // both this and the previous message are added for the same logger.
                            if (BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings > 0 && readingCount > BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings)
                            {
                                continueAnyway = true;

                                // product requirement not met
                                msg += InternalConstants.ProductName;
                                msg += " " + BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.ProductID + " ";
                                msg += InternalConstants.ResM.GetString("ConfigInitialText").Replace("{0}", BaseForm.loggers[cc.InterfaceProductIndex].ProductInfo.MaxReadings.ToString());
                                msg += "\r\n";
                            }
                        }

                        continue;
                    }
                }
                cc.ClearProgressBar();
            }

            if (continueAnyway)
            {
                this.BringToFront();
                // TrimMessage removes the final CRLF from the gathered text before it is shown.
                using (DialogBox dialogBox = Globals.CreateDialogBox(TrimMessage(msg, "\r\n", false), InternalConstants.ResM.GetString("ApplicationName"), MessageBoxButtons.OK, RadMessageIcon.Exclamation, 0, false, 0, false, HELP_TOPICS.HELP_TOPIC_NONE))
                {
                    DialogResult result = dialogBox.ShowDialog(this);
                }
            }
            else
            {
                ConfigureNextButton.Enabled = true;
                ConfigureAgainButton.Enabled = true;

                // Hides the readings and alarm panels while each interface control runs its logger
                // checks.
                MainScrollPanel.PanelContainer.Controls[0].Visible = false;
                MainScrollPanel.PanelContainer.Controls[1].Visible = false;
                this.SuspendLayout();
                for (int i = 0; i < InterfaceScrollPanel.PanelContainer.Controls.Count; i++)
                {
                    ConfigureControl cc = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                    // Passes the preserve-description state so each logger check knows whether to
                    // keep the existing description.
                    LoggerChecks(cc, MainScrollPanel, PreserveDescriptionCheck.Checked);
                }

                this.ConfigHintLabel.Text = "";
                // Marks the currently selected wizard step with the loading animation while
                // configuration runs.
                ConfigWizardStepsGrid.SelectedRows[0].Cells[0].Value = InternalConstants.LoadingAnimation;
                ConfigureControl.SetApplyFilterText(this, InterfaceScrollPanel);
            }
        }

        #endregion

        internal void UpdateTheme()
        {
            // Enumerates by hand and disposes the enumerator if it is disposable, as a foreach
            // would.
            IEnumerator c = MainScrollPanel.PanelContainer.Controls.GetEnumerator();
            try
            {
                while (c.MoveNext())
                {
                    Control mCtrl = (Control)c.Current;
                    if (mCtrl as ReadingsUserData != null)
                        ((ReadingsUserData)mCtrl).ReadingsUserData_VisibleChanged(null, EventArgs.Empty);
                    if (mCtrl as AlarmTabsData != null)
                        ((AlarmTabsData)mCtrl).AlarmTabsData_VisibleChanged(null, EventArgs.Empty);
                }
            }
            finally
            {
                IDisposable d = c as IDisposable;
                if (d != null)
                    d.Dispose();
            }
        }

        #region Events Dealage

        protected override void UpdateTick(object source, EventArgs e)
        {
            if (Updater.Finished)
            {
                // Counts timer ticks only after the updater reports it has finished.
                delaycounter += 1;
                // On the third finished tick the timer stops, the form is marked updated, and the
                // report is added on the UI thread through SafeInvoke.
                if (delaycounter == 3)
                {
                    updatetimer.Enabled = false;
                    updated = true;
                    this.SafeInvoke(() => { AddReport(); });
                }
            }
        }

        private void WizardForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseProductSelector();
        }

        private void WizardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region Locals

            ConfigureControl current;

            #endregion

            if (InterfaceScrollPanel.PanelContainer.Controls != null)
            {
                // Walks backwards, unhooks the click handler and disposes each control; any
                // exception is swallowed so the remaining controls are still handled.
                for (int i = (InterfaceScrollPanel.PanelContainer.Controls.Count - 1); i >= 0; i--)
                {
                    try
                    {
                        current = (ConfigureControl)InterfaceScrollPanel.PanelContainer.Controls[i];
                        if (current != null)
                        {
                            current.ClickedControl -= new EventHandler(Interface_Clicked);
                            current.Dispose();
                        }
                    }
                    catch
                    {
                    }

                }
                // Removes the disposed controls from the panel before the base closing logic runs.
                InterfaceScrollPanel.PanelContainer.Controls.Clear();
            }
            BaseFormClosing(e);
        }

        private void WizardForm_Move(object sender, EventArgs e)
        {
            MoveProductSelector();
        }

        private void PreserveDescriptionCheck_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The checkbox state is copied into nopasswordchange as well as deciding the
            // description.
            nopasswordchange = PreserveDescriptionCheck.Checked;
            if (MainScrollPanel.PanelContainer.Controls.Count > 0)
            {
                // When checked, the description is filled from the user info of console2password;
                // otherwise it is cleared.
                if (PreserveDescriptionCheck.Checked)
                    ((ReadingsUserData)MainScrollPanel.PanelContainer.Controls[0]).SetDescription(console2password.ProductInfo.UserInfo);
                else
                    ((ReadingsUserData)MainScrollPanel.PanelContainer.Controls[0]).SetDescription("");
            }
        }

        #endregion

        private void RecoverButton_Click(object sender, EventArgs e)
        {
            // Hides the wizard, then asks the first open form, taken to be the MainForm, to show
            // the recover window.
            Hide();
            ((MainForm)Application.OpenForms[0]).ShowRecoverWindow();
        }

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on an explicit dispose, then lets the base
            // form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
