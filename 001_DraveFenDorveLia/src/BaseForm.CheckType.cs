/*
 * Holds screen behaviour shared by the configuration forms. When a form is shown or moved, it
 * copies its position and size into MainForm's members and applies saved settings to the USB
 * monitor. CheckType decides whether a device type belongs on the current screen, judged by
 * configtype. ConfigureProcessing reads the password row of a panel, may open a modal Password
 * dialog, and closes the form once PasswordVerified is true. CheckInterfacesStart either ends a
 * finished firmware scan or starts WizardStartup on a background worker.
 */
using System;
using System.Drawing;
using System.Linq;

namespace DraveFen.DorveLia
{
    public partial class BaseForm : Telerik.WinControls.UI.RadForm
    {
                /// <summary>
                /// Only Left and Top are copied on a move. Width and Height in MainForm are set
                /// only in BaseFormShown, so they keep the size the form had when it was shown.
                /// </summary>
                protected internal void BaseForm_Move()
        {

            MainForm.Fleft = this.Left;
            MainForm.Ftop = this.Top;
        }

        protected void BaseFormShown()
        {
            // cancelclicked is true only when the reset setting is exactly 1; any other stored
            // value gives false. ConfigureCancel uses the same rule.
            cancelclicked = Properties.Settings.Default.reset == 1;
            // The diagnostics setting follows the same rule: only a value of 1 turns on Diagnostic
            // for the USB device.
            LT_Product_Update_IO.usb_device.Diagnostic = Properties.Settings.Default.diagnostics == 1;

            this.ProfileName = "";

            App.FontControls(this);

            // All four bounds are recorded here, so MainForm holds this form's position and size
            // from the moment it appears.
            MainForm.Fleft = this.Left;
            MainForm.Ftop = this.Top;
            MainForm.Fwidth = this.Width;
            MainForm.Fheight = this.Height;

            // USB product-change monitoring takes the usbscan setting as saved.
            // ConfigureProcessing later turns it off with false before it opens the Password
            // dialog.
            LT_Product_Update_IO.DeviceDetect.productChanged(monitorusb, Properties.Settings.Default.usbscan);

            LT_Product_Update_IO.DeviceDetect.autoClose(monitorusb, Properties.Settings.Default.autoclose == 1);

            // The stored integer is cast straight to DEVICE_TYPE. In C# this cast does not throw
            // for a value that has no enum member, so firstType can hold an undefined value.
            firstType = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)Properties.Settings.Default.DeviceType;

        }

        /// <summary>
        /// Returns true if the type of profile is correct for the configuration screen
        /// </summary>
        protected bool CheckType(DraveFen.SDK.DraveFenIO.DEVICE_TYPE Type)
        {
            // DraveFen_NONE never matches any screen, and a configtype with no branch below also
            // falls through to false.
            if (Type != DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_NONE)
            {
                // Branches are tested in order, and each matched configtype returns at once, so
                // only the first matching branch decides the result. For example, with configtype
                // equal to CT_PROF and Type LTR_MODEL, the result is true; with CT_PROF and
                // LT100_MODEL it is false. If two CT_ constants share a value, only the earlier
                // branch is ever reached.
                if (configtype == MainForm.CT_BID)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LT50_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LT51_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_CLO)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNTE105_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_DATA)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.ALRTHTMP5_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_FRG)
                {
                    // This screen accepts four types: TRIPPOD_MODEL and three HAPI variants.
                    // DraveFen_HAPI3 is not among them; it is accepted only under CT_WIFI.
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.TRIPPOD_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_HAPI1 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_HAPI1_2 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_HAPI2)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_HFG)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.HF125_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_PROD)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_DIAGNOSIS)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_PROF)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UTR_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LTR_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RFID)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LT100_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_TRFG)
                {
                    // CT_TRFG accepts the same pair, UTR_MODEL and LTR_MODEL, as CT_PROF above, so
                    // a device valid on one of these screens is valid on the other.
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.UTR_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LTR_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_WIFI)
                {
                    if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LTI_MODEL) || (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.LR3_MODEL) || (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_HAPI3))
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_WIR)
                {
                    if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RN2483_MODEL) || (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RN2903_MODEL))
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RA)
                {
                    // Many device types are accepted by more than one screen. RNEGRH_MODEL, for
                    // example, passes for CT_RA, CT_RBT, CT_RLCR, CT_RLCAL, CT_RCHE, CT_RAT,
                    // CT_RPFD, CT_RTM and CT_RSO.
                    if ((Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL) || (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNCO2_MODEL) || (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNAQP_MODEL))
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RBT)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGT_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNCO2_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_REL)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNAQP_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNPA_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNMINI_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RRF)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNUTC_MODEL) 
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RGPBRS)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNGP_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RSFG)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNSIM_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RMODS)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNUTC_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNGP_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNSIM_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                // Two config types share one rule here. Both accept RNUTC_MODEL or RNSIM_MODEL and
                // nothing else.
                if (configtype == MainForm.CT_RMFC || configtype == MainForm.CT_RMPR)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNUTC_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNSIM_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RLCR)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RLCAL || configtype == MainForm.CT_RCHE || configtype == MainForm.CT_RAT)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNAQP_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RPFD)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNSIM_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RTM)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNAQP_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RSO)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNEGRH_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RPOCO2 || configtype == MainForm.CT_RPOAT)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNPA_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_RSCHE)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNPA_MODEL || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.RNMINI_MODEL)
                    {
                        return (true);
                    }
                    return (false);
                }
                if (configtype == MainForm.CT_AQ)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AQ) return (true);
                    return (false);
                    
                }
                if (configtype == MainForm.CT_AC)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AC100 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AC101) return (true);
                    return (false);

                }
                // From here on the tests are joined by else if. Every earlier branch returns, so
                // this gives the same result as separate if statements.
                if (configtype == MainForm.CT_ACSL)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AC100 || Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AC5) return (true);
                    return (false);

                }
                else if (configtype == MainForm.CT_ACB)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_AC5) return (true);
                    return (false);

                }
                else if (configtype == MainForm.CT_QCS)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_QCS) return (true);
                    return (false);

                }
                // This branch has no return for a non-matching type. That case falls through to
                // the final return false, so the outcome matches the other branches.
                if (configtype == MainForm.CT_T)
                {
                    if (Type == DraveFen.SDK.DraveFenIO.DEVICE_TYPE.DraveFen_T) return (true);
                }
            }
            // This is reached for DraveFen_NONE, for a configtype matched by no branch, and for
            // CT_T with any type other than DraveFen_T.
            return (false);
        }


        /// <summary>
        /// Clears changed backgrounds of all controls in panel
        /// </summary>
        protected void ClearSelected(Telerik.WinControls.UI.RadScrollablePanel Panel)
        {
            // Every FillPrimitive returned for the panel container is reset to the window colour,
            // which removes any highlight set on rows of that panel.
            foreach (Telerik.WinControls.Primitives.FillPrimitive control in Panel.PanelContainer.GetChildrenOfType<Telerik.WinControls.Primitives.FillPrimitive>())
            {
                // SystemColors.Window follows the system colour scheme rather than a fixed colour.
                control.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// This looks up the form's controls again, reapplies fonts, and resets cancelclicked from
        /// the reset setting by the same rule as BaseFormShown.
        /// </summary>
        protected internal void ConfigureCancel()
        {
            App.FindAllControls(this);
            App.FontControls(this);
            cancelclicked = Properties.Settings.Default.reset == 1;
        }

               protected void ConfigureProcessing(Telerik.WinControls.UI.RadScrollablePanel Panel)
        {
            try
            {
                // Rows are found by position in the flattened list of child elements. If ROW_PW is
                // past the end, ElementAtOrDefault returns null and IsChecked throws; a wrong
                // element type throws on the cast. The catch below logs both cases.
                if (((Telerik.WinControls.UI.RadRadioButtonElement)Panel.PanelContainer.GetChildrenOfType<Telerik.WinControls.RadElement>().ElementAtOrDefault(MainForm.ROW_PW)).IsChecked)
                {
                    // The password is treated as verified from the start. Only the change path
                    // below sets it back to false.
                    PasswordVerified = true;
                    // When repeatconfigure is set, the password text is not checked and the form
                    // closes directly.
                    if (!repeatconfigure)
                    {
                        string tp = ((Telerik.WinControls.UI.RadTextBoxElement)Panel.PanelContainer.GetChildrenOfType<Telerik.WinControls.RadElement>().ElementAtOrDefault(MainForm.ROW_PWTX)).Text;
                        // The dialog opens only if the trimmed text differs from currentpassword,
                        // is longer than MainForm.meassgelim, and nopasswordchange is false. For
                        // example, " abc " is trimmed to "abc", so if currentpassword is "abc"
                        // there is no dialog and the form closes.
                        if (tp.Trim() != currentpassword && tp.Trim().Length > MainForm.meassgelim && !nopasswordchange)
                        {
                            PasswordVerified = false;
                            // USB product-change monitoring is switched off before the modal
                            // dialog opens. Nothing in this method switches it back on.
                            LT_Product_Update_IO.DeviceDetect.productChanged(monitorusb, false);
                            // The dialog receives the untrimmed text, the label text from row
                            // ROW_DI1, and this form.
                            Password pw = new Password(tp, ((Telerik.WinControls.UI.RadLabelElement)Panel.PanelContainer.GetChildrenOfType<Telerik.WinControls.RadElement>().ElementAtOrDefault(MainForm.ROW_DI1)).Text, this, false, false);
                            pw.Owner = this;
                            // ShowDialog blocks until the Password dialog closes. The form then
                            // closes only if PasswordVerified is true again by that time.
                            pw.ShowDialog();
                        }
                    }
                    if (PasswordVerified) this.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with a timestamp and not rethrown. The form stays open after a
                // failure.
                MainForm.WriteErrorLog(String.Concat("Process Error In_", DateTime.Now.ToString(), "_", "Error_", ex.Message, "_in Configuration"));
            }
        }

        private void RelNotes_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opening the release-notes address goes through the shell. Any exception from
                // this call is caught and shown as a dialog instead.
                System.Diagnostics.Process.Start(InternalConstants.FirmwareRelNotesURL);
            }
            catch
            {
                // The using block disposes the dialog after it closes. The language and helpfile
                // settings are passed as flags that are true only when the setting equals 1.
                using (DialogBox RelNotesURlDialog = new DialogBox(InternalConstants.ResM.GetString("FwRelNotesUrlFail"), InternalConstants.ResM.GetString("AlertCaption"), System.Windows.Forms.MessageBoxButtons.OK, global::Telerik.WinControls.RadMessageIcon.Exclamation, MainForm.MB_OFFSET, Properties.Settings.Default.language == 1, 0, Properties.Settings.Default.helpfile == 1, HELP_TOPICS.HELP_TOPIC_NONE))
                {
                    RelNotesURlDialog.ShowDialog(this);
                }
            }
        }

        #region Timer events

        /// <summary>
        /// This does nothing at this level. Derived forms override it to react to timer ticks.
        /// </summary>
        protected virtual void UpdateTick(object source, EventArgs e)
        {
        }

        #endregion

        #region abstract methods

        protected internal virtual void CheckInterfacesStart()
        {
            // A finished firmware scan is handled once: both flags are cleared and no background
            // work starts. The next call will start the wizard.
            if (firmwarescancomplete)
            {
                firmwarescancomplete = false;
                displayconfig = false;
                return;
            }

            waiting = false;
            // The stepcomplete timer gets its interval but stays disabled, so no tick fires until
            // other code enables it.
            stepcomplete.Interval = InternalConstants.StepCompleteTimerInterval;
            stepcomplete.Enabled = false;

            // A new BackgroundWorker is created on each call and no completion handler is
            // attached, so WizardStartup runs on a pool thread. Any control access inside it must
            // be marshalled to the UI thread.
            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WizardStartup);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// This does nothing at this level. Derived forms override it with their own interface
        /// checks.
        /// </summary>
        protected virtual void CheckInterfaces()
        {
        }


        #endregion


        /// <summary>
        /// This does nothing at this level. Derived forms override it to close or hide themselves.
        /// </summary>
        protected virtual void CloseHideForm()
        {
        }
    }
}
