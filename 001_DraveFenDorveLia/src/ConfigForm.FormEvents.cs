/*
 * Partial ConfigForm holding the configuration window's event handlers, most of which work by
 * setting shared flags and then handing off to helper classes. CheckInterfaces prepares the wizard
 * grid and buttons and resets the static BaseForm and InterfaceController flags. It then either
 * shows the firmware offer and returns early, or finishes the interface check at once. During the
 * firmware offer, Next either starts an update when devices are known or opens configuration, and
 * Cancel also opens configuration. ClearFirmwareControls ends the same way as the non-firmware
 * path, with BaseFormCheckInterfacesStart.Complete. Closing unhooks and releases the per-interface
 * controls, and Shown places the window below RecoverButton.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DraveFen.SDK;
using Singletons;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class ConfigForm : BaseForm
    {
        protected override void CheckInterfaces()
        {
            ControlCursorSetter.Apply(this, CursorsWaitCursorGetter.Get());
            // Picks one cell of the wizard steps grid by row and column index from the constant
            // table and puts the loading animation into it, so that step shows as in progress
            // while the check runs.
            CellValueSetter.SetValue(GridCellInfoAt.GetCell(GridRowInfoCellsGetter.GetCells(GridViewRowAt.GetRow(RadGridViewRowsGetter.GetRows(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(6308))), ConstantTable.GetEnumValue(6312)), InternalConstants.LoadingAnimation);
            GridRowTagSetter.SetText(GridViewRowAt.GetRow(RadGridViewRowsGetter.GetRows(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(6316)), StringResources.GetString(19117));
            // The Save Profile tooltip is a resource message formatted with the product name, so
            // it follows the current resource culture.
            TooltipSetter.SetToolTip(ConfigTTControl, SaveProfileButton, MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19065)), StringResources.GetString(14765), InternalConstants.ProductName));
            FormsControlEnabledSetter.SetControlProperty(ConfigureNextButton, ConstantTable.GetEnumValue(6320) != 0);
            FormsControlEnabledSetter.SetControlProperty(ConfigureAgainButton, ConstantTable.GetEnumValue(6324) != 0);
            finalscreen = ConstantTable.GetEnumValue(6328) != 0;
            ControlRefreshCall.Refresh(this);
            // The logger list is rebuilt on every check, so products added since the last check
            // are included.
            BaseForm.loggers = InterfaceProductListFactory.GetLoggers();
            // These flags are static, so resetting them here also changes what any other form sees
            // through BaseForm and InterfaceController.
            InterfaceController.GottenCradles = ConstantTable.GetEnumValue(6332) != 0;
            BaseForm.gettinginfo = ConstantTable.GetEnumValue(6336) != 0;
            BaseForm.waitinginfo = ConstantTable.GetEnumValue(6340) != 0;
            BaseForm.waiting = ConstantTable.GetEnumValue(6344) != 0;
            // The firmware offer is shown only when the check passes, skipupdate is not set and
            // firmware files exist. This path returns before BaseFormCheckInterfacesStart.Complete, so
            // completion happens later from the Next or Cancel handlers.
            if (UserProfileCheckForFirmware.Check(UserProfileInstanceGetter.Get()) && !skipupdate && InternalConstants.FirmwareFiles != null)
            {
                FormsControlEnabledSetter.SetControlProperty(ConfigureAgainButton, ConstantTable.GetEnumValue(6348) != 0);
                ResizingTabsResumeConfiguration.Show(this, ScrollPanelAccessor.GetPanelControl(MainScrollPanel), ConfigureNextButton, ConfigureCancelButton);
                return;
            }

            BaseFormCheckInterfacesStart.Complete(this);
        }

        /// <summary>
        /// Clear the controls in the window in anticipation of
        /// the configuration windows.
        /// </summary>
        internal void ClearFirmwareControls()
        {
            // Resets the firmware and close state first, so Next and Cancel stop taking their
            // firmware branches once configuration opens.
            firmwareavailable = ConstantTable.GetEnumValue(6352) != 0;
            abortclose = ConstantTable.GetEnumValue(6356) != 0;
            repeatconfigure = ConstantTable.GetEnumValue(6360) != 0;
            finalscreen = ConstantTable.GetEnumValue(6364) != 0;
            ControlRefreshCall.Refresh(this);
            ControlCursorSetter.Apply(this, CursorsWaitCursorGetter.Get());
            // Only trims the panel when it has more children than the threshold, which keeps
            // RemoveAt in range on a short collection.
            if (ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) > ConstantTable.GetEnumValue(6368))
            {
                ControlCollectionRemoveAt.RemoveAt(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) - ConstantTable.GetEnumValue(6372));
                // The count is read again after the first RemoveAt, so this index is taken from
                // the already shortened collection; the two calls remove trailing children one at
                // a time.
                ControlCollectionRemoveAt.RemoveAt(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) - ConstantTable.GetEnumValue(6376));
            }
            // Reloads devices from the shared holder, so the configuration screens use the current
            // device list and not the one captured for the firmware update.
            devices = UsbDeviceHolder.Devices;
            ConfigFormDisplayInitialText.Apply(this);
            BaseFormCheckInterfacesStart.Complete(this);
        }

        /// <summary>
        /// Configure again interfaces.
        /// </summary>
        internal void ConfigureAgain_Click(object sender, EventArgs e)
        {
            // Sets the flags that KeyDown and Next read to decide which screen is active;
            // firstType is set by casting a table value to DEVICE_TYPE.
            repeatconfigure = ConstantTable.GetEnumValue(6380) != 0;
            interfacesdisabled = ConstantTable.GetEnumValue(6384) != 0;
            finalscreen = ConstantTable.GetEnumValue(6388) != 0;
            firstType = (DraveFen.SDK.DraveFenIO.DEVICE_TYPE)ConstantTable.GetEnumValue(6392);
            FormRepainter.Repaint(this);
        }

        private void ConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after the closing handler below has already released the interface controls.
            ControlDisposer.Remove(this);
        }

        private void ConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            repeatconfigure = ConstantTable.GetEnumValue(6396) != 0;
            // The loop walks the interface panel from its high end downward, so removing the child
            // at the current index does not shift indexes still to be visited.
            if (ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)) != null)
            {
                for (int index = ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel))) - ConstantTable.GetEnumValue(6400); index > ConstantTable.GetEnumValue(6408); index -= ConstantTable.GetEnumValue(6404))
                {
                    try
                    {
                        // Children that are not a ConfigureControl give null from the cast and are
                        // skipped. The catch swallows any per-child failure, so one bad control
                        // does not stop the rest from being released.
                        ConfigureControl config = ConfigureControlCaster.Cast(ControlCollectionAt.GetControls(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)), index));
                        if (config != null)
                        {
                            // Interface_Clicked is unhooked before release, so a control that is
                            // going away no longer calls back into this form.
                            ConfigureControlClickedUnsubscribe.Unbind(config, new EventHandler(Interface_Clicked));
                            ControlDisposeCall.Release(config);
                        }
                    }
                    catch
                    {
                    }
                }

                // Clearing afterwards removes whatever the loop skipped, including any
                // non-ConfigureControl children.
                ControlCollectionClear.Clear(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)));
            }

            // Shared closing logic runs last and receives the same event args, so it can still act
            // on the close after the panel is emptied.
            BaseFormClosingHandler.HandleClosing(this, e);
        }

        private void ConfigForm_KeyDown(object sender, KeyEventArgs e)
        {
            // One key code runs Configure Again and/or Next, a second closes the form, and a third
            // opens help; all three codes come from the constant table.
            if ((int)KeyEventKeyCodeGetter.GetKeyCode(e) == ConstantTable.GetEnumValue(6412))
            {
                if (ButtonVisibleChecker.IsVisible(ConfigureAgainButton) && !finalscreen)
                {
                    ConfigFormConfigureAgainClick.Run(this, null, EventDataHolder.EventData);
                }

                // finalscreen is read again after the Configure Again call above, so the value
                // that call leaves decides whether Next also runs on the same key press.
                if (ButtonVisibleChecker.IsVisible(ConfigureNextButton) && finalscreen)
                {
                    ConfigFormConfigureNextClick.Run(this, null, EventDataHolder.EventData);
                    return;
                }
            }
            else
            {
                if ((int)KeyEventKeyCodeGetter.GetKeyCode(e) == ConstantTable.GetEnumValue(6416))
                {
                    FormCloseCall.Close(this);
                    return;
                }

                if ((int)KeyEventKeyCodeGetter.GetKeyCode(e) == ConstantTable.GetEnumValue(6420))
                {
                    ConfigFormConfigureHelpClick.Run(this, null, EventDataHolder.EventData);
                }
            }
        }

        private void ConfigForm_Move(object sender, EventArgs e)
        {
            BaseFormMoveHandler.Reposition(this);
        }

        private void ConfigureCancelButton_Click(object sender, EventArgs e)
        {
            // firmwareavailable marks that the firmware offer is on screen; in that case Cancel
            // declines the update and does not cancel the whole form.
            if (firmwareavailable)
            {
                // skipupdate feeds the firmware condition in CheckInterfaces, so it controls
                // whether the offer appears again on a later check.
                skipupdate = ConstantTable.GetEnumValue(6424) != 0;
                FormsControlEnabledSetter.SetControlProperty(ConfigureNextButton, ConstantTable.GetEnumValue(6428) != 0);
                ConfigFormClearFirmwareControls.OpenConfiguration(this);
                return;
            }

            CancelHandler.Cancel(this);
        }

        /// <summary>
        /// Called when the user clicks the next button.
        /// </summary>
        internal void ConfigureNextButton_Click(object sender, EventArgs e)
        {
            if (firmwareavailable)
            {
                // The firmware flag is cleared first, so a second click on Next goes through the
                // configuration path.
                firmwareavailable = ConstantTable.GetEnumValue(6432) != 0;
                ControlCursorSetter.Apply(this, CursorsWaitCursorGetter.Get());
                // With no device list there is nothing to update, so configuration opens directly,
                // the same as on Cancel.
                if (devices != null)
                {
                    FormsControlEnabledSetter.SetControlProperty(ConfigureNextButton, ConstantTable.GetEnumValue(6436) != 0);
                    FormsControlEnabledSetter.SetControlProperty(ConfigureCancelButton, ConstantTable.GetEnumValue(6440) != 0);
                    abortclose = ConstantTable.GetEnumValue(6444) != 0;
                    // devices is passed by ref, so the updater can replace the list the form
                    // holds. The buttons and abortclose are set beforehand so the form's state is
                    // fixed before the update starts.
                    UpdateControlStartUpdate.Start(Updater, ref devices);
                    return;
                }

                ConfigFormClearFirmwareControls.OpenConfiguration(this);
                return;
            }

            // The configuration step runs unless this is the final screen of a quick configure.
            // When configtype is 0 in this branch, the click does nothing.
            if (!finalscreen || !BaseForm.quickconfigure)
            {
                if (configtype != 0)
                {
                    if (ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) > ConstantTable.GetEnumValue(6448))
                    {
                        // When the main panel has more children than the threshold, the child at a
                        // fixed index is treated as ReadingsUserData, and a failed date and time
                        // confirmation aborts the click before anything is configured.
                        if (!ReadingsUserDataCheckDateTime.Confirm(ReadingsUserDataCaster.Cast(ControlCollectionAt.GetControls(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ConstantTable.GetEnumValue(6452)))))
                        {
                            return;
                        }
                    }

                    BaseFormExecuteConfiguration.Handle(this, MainScrollPanel);
                    // quickconfigure is static and is changed only after ExecuteConfiguration
                    // returns, so that call still sees the old value.
                    BaseForm.quickconfigure = ConstantTable.GetEnumValue(6456) != 0;
                    return;
                }
            }
            else
            {
                repeatconfigure = ConstantTable.GetEnumValue(6460) != 0;
                interfacesdisabled = ConstantTable.GetEnumValue(6464) != 0;
                // On the final screen, the label at a fixed panel index gets a resource message,
                // formatted with the product name and wrapped to a width from the table, before
                // the repaint.
                ControlTextSetter.SetText(RadLabelCast.CastToRadLabel(ControlCollectionAt.GetControls(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ConstantTable.GetEnumValue(6468))), DialogBoxWrapText.ApplyStyle(MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19134)), StringResources.GetString(14765), InternalConstants.ProductName), InternalConstants.ParagraphFont, ConstantTable.GetEnumValue(6472)));
                FormRepainter.Repaint(this);
            }
        }

        private void ConfigWindow_Shown(object sender, EventArgs e)
        {
            BaseFormSetWindowTheme.Scale(this);
            // The special layout applies when UI correction is needed, the primary screen's
            // working area is shorter than a threshold, or the fleet online check fails.
            if (InternalConstants.NeedsUICorrection || (RectangleHeightGetter.GetHeight(ScreenWorkingAreaGetter.GetArea(ScreenPrimaryScreenGetter.GetScreen())) < ConstantTable.GetEnumValue(6476) || !FleetFormOnlineStatus.Check()))
            {
                if (StringEqualityTest.AreEqual(CultureInfoNameGetter.GetName(InternalConstants.Culture), StringResources.GetString(19163)) && !InternalConstants.NeedsUICorrection)
                {
                    // ScaleValue is compared for exact float equality with table values, so a
                    // scale that matches none of them falls through to the scaled formula below.
                    if (MainForm.ScaleValue == ConstantTable.GetFloatValue(6480))
                    {
                        ControlHeightSetter.SetTop(this, ControlBottomGetter.GetValue(RecoverButton) + ConstantTable.GetEnumValue(6488));
                        return;
                    }

                    if (MainForm.ScaleValue == ConstantTable.GetFloatValue(6492))
                    {
                        ControlHeightSetter.SetTop(this, ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetEnumValue(6500));
                        return;
                    }

                    // For example, RecoverButton at top 100 with height 30, a scaled offset of 10
                    // and ScaleValue 1.5 gives 100 + 30 + 15 = 145; the int cast truncates any
                    // fraction.
                    ControlHeightSetter.SetTop(this, (int)(ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetScaledInt(6504) * MainForm.ScaleValue));
                    return;
                }

                if (InternalConstants.NeedsUICorrection)
                {
                    if (StringEqualityTest.AreEqual(CultureInfoNameGetter.GetName(InternalConstants.Culture), StringResources.GetString(19163)))
                    {
                        // When neither scale matches here, the top stays where it was, but the
                        // minimum size below is still set.
                        if (MainForm.ScaleValue == ConstantTable.GetFloatValue(6508))
                        {
                            ControlHeightSetter.SetTop(this, ControlBottomGetter.GetValue(RecoverButton) + ConstantTable.GetEnumValue(6516));
                        }
                        else if (MainForm.ScaleValue == ConstantTable.GetFloatValue(6520))
                        {
                            ControlHeightSetter.SetTop(this, ControlBottomGetter.GetValue(RecoverButton) + ConstantTable.GetEnumValue(6528));
                        }
                    }
                    else if (MainForm.ScaleValue == ConstantTable.GetFloatValue(6532))
                    {
                        ControlHeightSetter.SetTop(this, ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetEnumValue(6540));
                    }
                    else
                    {
                        ControlHeightSetter.SetTop(this, (int)(ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetScaledInt(6544) * MainForm.ScaleValue));
                    }

                    // Width stays the same, while the minimum height is the two scroll panels'
                    // heights plus a fixed margin, so the resized form cannot hide either panel.
                    ControlMinimumSizeSetter.SetSize(this, DrawingSizeFromWidthHeight.Create(ControlSizeReader.GetWidth(this), ControlSizeReader.GetHeight(InterfaceScrollPanel) + ControlSizeReader.GetHeight(MainScrollPanel) + ConstantTable.GetEnumValue(6548)));
                    return;
                }

                ControlHeightSetter.SetTop(this, (int)(ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetScaledInt(6552) * MainForm.ScaleValue));
                return;
            }

            ControlHeightSetter.SetTop(this, (int)(ControlTopGetter.GetTop(RecoverButton) + ControlHeightGetter.GetHeight(RecoverButton) + ConstantTable.GetScaledInt(6556) * MainForm.ScaleValue));
        }

        private void ConfigWizardStepsGrid_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Runs for every cell the grid formats, so wrapping, font and padding apply to all
            // cells alike.
            GridCellShouldPaintSetter.SetTextWrap(CellFormattingCellElementGetter.GetCellElement(e), ConstantTable.GetEnumValue(6560) != 0);
            GridCellElementFontSetter.SetFont(CellFormattingCellElementGetter.GetCellElement(e), FontFromFamilySize.CreateFont(StringResources.GetString(19174), ConstantTable.GetScaledInt(6564)));
            GridCellElementMarginSetter.SetPadding(CellFormattingCellElementGetter.GetCellElement(e), new Padding(ConstantTable.GetEnumValue(6568), ConstantTable.GetEnumValue(6572), ConstantTable.GetEnumValue(6576), ConstantTable.GetEnumValue(6580)));
        }

        private void ConfigWizardStepsGrid_CreateRow(object sender, GridViewCreateRowEventArgs e)
        {
            // Every row created in the wizard steps grid gets the same fixed height from the
            // table.
            GridRowHeightSetter.SetHeight(RowCreateArgsAccess.GetRowInfo(e), ConstantTable.GetEnumValue(6584));
        }

        private void ConfigWizardStepsGrid_CurrentRowChanging(object sender, CurrentRowChangingEventArgs e)
        {
            // Cancel is set from a table flag on every attempt, so every row change gets the same
            // result.
            CancelEventArgsCancelSetter.SetCancel(e, ConstantTable.GetEnumValue(6588) != 0);
        }
    }
}
