/*
 * Runs a setup wizard window over a set of products. The constructor sets the form's flags,
 * applies the thread cultures and builds the designer controls. On a short screen, with the
 * UI-correction flag set, or when FleetFormOnlineStatus returns false, it also grows both scroll
 * panels and moves the button row. CheckInterfaces puts the form into a busy state, creates a
 * fresh logger list and starts a BackgroundWorker running WizardStartup. CloseHideForm undoes that
 * work, disposing loggers and interface controls before hiding the form. The flags written through
 * BaseForm are static, so every BaseForm-derived instance sees the same values.
 */
using System;
using System.ComponentModel;

using DraveFen.SDK.DraveFenIO;

using Singletons;

using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Grid whose fixed cells CheckInterfaces sets to the loading animation and CloseHideForm
        /// clears to DBNull.
        /// </summary>
        private RadGridView ConfigWizardStepsGrid;

        /// <summary>
        /// Panel whose children may be ConfigureControl instances; CloseHideForm unhooks
        /// Interface_Clicked from each of them, disposes them and then clears the panel.
        /// </summary>
        private RadScrollablePanel InterfaceScrollPanel;

        /// <summary>
        /// Internal, so other classes in the assembly can reach it; CloseHideForm hides all its
        /// children and, when firmwareavailable is set, first removes two of them.
        /// </summary>
        internal RadScrollablePanel MainScrollPanel;

        private RadButton ConfigureCancelButton;

        private RadButton ConfigureHelpButton;

        private RadButton ConfigureAgainButton;

        private RadButton ConfigureNextButton;

        private System.Windows.Forms.ToolTip ConfigTTControl;

        private RadCheckBox PreserveDescriptionCheck;

        private System.Windows.Forms.Label ConfigHintLabel;

        /// <summary>
        /// Its visibility is set twice in the constructor; the second call wins.
        /// </summary>
        private RadButton RecoverButton;

        /// <summary>
        /// Download is stored in static BaseForm.download, which selects the window title below and
        /// whether the Next button's visibility is changed.
        /// </summary>
        public WizardForm(bool Download)
        {
            BaseForm.download = Download;

            // These flags are assigned from ConstantTable before WizardFormInitializeComponent
            // runs, so they already hold their values while the designer code builds the controls.
            AllowClose = ConstantTable.GetEnumValue(142528) != 0;
            wizardform = ConstantTable.GetEnumValue(142532) != 0;
            BaseForm.FormClose = ConstantTable.GetEnumValue(142536) != 0;
            BaseForm.cancelclicked = ConstantTable.GetEnumValue(142540) != 0;

            updated = ConstantTable.GetEnumValue(142544) != 0;

            // The culture and UI culture are applied to the current thread before the components
            // are built, so localized resources loaded during initialization use them.
            CultureSetter.Invoke(CurrentThreadGetter.Invoke(), InternalConstants.Culture);
            ThreadCurrentUICultureSetter.Invoke(CurrentThreadGetter.Invoke(), InternalConstants.WindowsCulture);
            WizardFormInitializeComponent.Invoke(this);

            ControlVisibleSetter.SetVisible(RecoverButton, ConstantTable.GetEnumValue(142548) != 0);

            // Default offset, used only if the layout block below is entered and no branch there
            // overwrites it.
            short vertical_offset = (short)ConstantTable.GetEnumValue(142552);
            ControlVisibleSetter.SetVisible(RecoverButton, ConstantTable.GetEnumValue(142556) != 0);
            // The resize is done when the UI-correction flag is set, the primary screen's
            // working-area height is below a threshold, or FleetFormOnlineStatus returns false.
            if (InternalConstants.NeedsUICorrection || RectangleHeightGetter.Invoke(ScreenWorkingAreaGetter.Invoke(ScreenPrimaryScreenGetter.Invoke())) < ConstantTable.GetEnumValue(142560) || !FleetFormOnlineStatus.Invoke())
            {
                // With correction on, the offset depends first on the UI culture name and then on
                // ScaleValue; if neither ScaleValue comparison matches, the default from above
                // stays. With correction off, every path assigns an offset, chosen by the culture
                // name and then by ScaleValue.
                switch (InternalConstants.NeedsUICorrection)
                {
                    case (true):
                        if (StringOperatorEquals.Invoke(CultureInfoNameReader.Invoke(CurrentUICultureGetter.Invoke()), StringResources.GetString(21222)))
                        {
                            vertical_offset = (short)ConstantTable.GetEnumValue(142564);
                        }
                        else if (MainForm.ScaleValue == ConstantTable.GetRealValue(142568))
                        {
                            if (StringEqualityTest.AreEqual(CultureInfoNameGetter.Invoke(InternalConstants.Culture), StringResources.GetString(19163)))
                            {
                                vertical_offset = (short)ConstantTable.GetEnumValue(142576);
                            }
                            else
                            {
                                vertical_offset = (short)ConstantTable.GetEnumValue(142580);
                            }
                        }
                        else if (MainForm.ScaleValue == ConstantTable.GetRealValue(142584))
                        {
                            vertical_offset = (short)ConstantTable.GetEnumValue(142592);
                        }
                        break;
                    default:
                        if (StringEqualityTest.AreEqual(CultureInfoNameGetter.Invoke(InternalConstants.Culture), StringResources.GetString(19163)))
                        {
                            if (MainForm.ScaleValue == ConstantTable.GetRealValue(142596))
                            {
                                vertical_offset = (short)ConstantTable.GetEnumValue(142604);
                            }
                            else if (MainForm.ScaleValue == ConstantTable.GetRealValue(142608))
                            {
                                vertical_offset = (short)ConstantTable.GetEnumValue(142616);
                            }
                            else
                            {
                                vertical_offset = (short)ConstantTable.GetEnumValue(142620);
                            }
                        }
                        else
                        {
                            vertical_offset = (short)ConstantTable.GetEnumValue(142624);
                        }
                        break;
                }

                // The offset is scaled by ScaleValue and truncated to int. For example, an offset
                // of 20 at a ScaleValue of 1.5 adds 30 pixels to each panel's height.
                ControlHeightSetter.Invoke(InterfaceScrollPanel, ControlHeightGetter.Invoke(InterfaceScrollPanel) + (int)(vertical_offset * MainForm.ScaleValue));
                ControlHeightSetter.Invoke(MainScrollPanel, ControlHeightGetter.Invoke(MainScrollPanel) + (int)(vertical_offset * MainForm.ScaleValue));

                // The panels must be resized first, because the Next button's top is taken from
                // the grown panel's bottom. The other buttons and the check box copy Next's top,
                // and RecoverButton goes below the row.
                ControlTopSetter.Invoke(ConfigureNextButton, ControlBottomGetter.Invoke(InterfaceScrollPanel) + ConstantTable.GetEnumValue(142628));
                ControlTopSetter.Invoke(ConfigureAgainButton, ControlTopGetter.Invoke(ConfigureNextButton));
                ControlTopSetter.Invoke(ConfigureHelpButton, ControlTopGetter.Invoke(ConfigureNextButton));
                ControlTopSetter.Invoke(ConfigureCancelButton, ControlTopGetter.Invoke(ConfigureNextButton));
                ControlTopSetter.Invoke(RecoverButton, ControlBottomGetter.Invoke(ConfigureNextButton) + ConstantTable.GetEnumValue(142632));
                ControlTopSetter.Invoke(PreserveDescriptionCheck, ControlTopGetter.Invoke(ConfigureNextButton));
            }

            // Culture handling and the icon are applied after the layout work.
            BaseFormCultureManagement.Invoke(this);
            IconApplier.Invoke(this, InternalConstants.AppIcon);

            // In download mode the title is built from one resource string and the Next button's
            // visibility is set. Otherwise a different resource string is used and Next is left as
            // the designer made it.
            if (BaseForm.download)
            {
                ControlTextSetter.SetText(this, MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(151021)), StringResources.GetString(17410), InternalConstants.ProductName));
                ControlVisibleSetter.SetVisible(ConfigureNextButton, ConstantTable.GetEnumValue(142636) != 0);
            }
            else
            {
                ControlTextSetter.SetText(this, MessageFormatter.BuildMessage(ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(151056)), StringResources.GetString(14765), InternalConstants.ProductName));
            }

            ControlTextSetter.SetText(ConfigureAgainButton, ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19661)));
        }
        /// <summary>
        /// Builds a password dialog for Info with this form as owner, shows it, and compares the
        /// result, cast to int, with a table value. Each outcome returns its own table flag.
        /// </summary>
        internal bool DownloadPassword(ProductInfo Info)
        {
            if ((int)PasswordDialogShow.Invoke(PasswordFactory.Invoke(Info, this, ConstantTable.GetEnumValue(138988) != 0, ConstantTable.GetEnumValue(138992) != 0)) == ConstantTable.GetEnumValue(138996))
            {
                return ConstantTable.GetEnumValue(139000) != 0;
            }
            else
            {
                return ConstantTable.GetEnumValue(139004) != 0;
            }
        }
        /// <summary>
        /// If abortclose is set, it returns at once and leaves all state and controls as they are.
        /// </summary>
        protected override void CloseHideForm()
        {
            if (abortclose)
            {
                return;
            }

            // Resets the shared BaseForm flags, the saved MainForm position and the buttons, so
            // that a later CheckInterfaces starts from a known state.
            BaseForm.waiting = ConstantTable.GetEnumValue(139008) != 0;
            BaseForm.gettinginfo = ConstantTable.GetEnumValue(139012) != 0;
            BaseForm.waitinginfo = ConstantTable.GetEnumValue(139016) != 0;
            BaseForm.displayconfig = ConstantTable.GetEnumValue(139020) != 0;
            BaseForm.FormClose = ConstantTable.GetEnumValue(139024) != 0;
            BaseForm.pollinterfaces = ConstantTable.GetEnumValue(139028) != 0;
            BaseForm.gettingssids = ConstantTable.GetEnumValue(139032) != 0;
            updated = ConstantTable.GetEnumValue(139036) != 0;
            MainForm.Ftop = ConstantTable.GetEnumValue(139040);
            MainForm.Fleft = ConstantTable.GetEnumValue(139044);
            ControlTextSetter.SetText(ConfigHintLabel, "");
            FormsControlEnabledSetter.SetControlProperty(ConfigureNextButton, ConstantTable.GetEnumValue(139048) != 0);
            FormsControlEnabledSetter.SetControlProperty(ConfigureAgainButton, ConstantTable.GetEnumValue(139052) != 0);
            ControlVisibleSetter.SetVisible(PreserveDescriptionCheck, ConstantTable.GetEnumValue(139056) != 0);
            CheckStateAssigner.Invoke(PreserveDescriptionCheck, ConstantTable.GetEnumValue(139060) != 0);
            finalscreen = ConstantTable.GetEnumValue(139064) != 0;

            ControlRefresher.Initialize(this);

            // The count is read again for the second RemoveAt because the first removal shortened
            // the collection. The guard keeps the count above a threshold so the computed indexes
            // stay in range.
            if (firmwareavailable)
            {
                if (ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) > ConstantTable.GetEnumValue(139068))
                {
                    ControlCollectionRemoveAt.Invoke(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) - ConstantTable.GetEnumValue(139072));
                    ControlCollectionRemoveAt.Invoke(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)), ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel))) - ConstantTable.GetEnumValue(139076));
                }
            }

            // Walks the children with an explicit enumerator and disposes it in finally when it
            // implements IDisposable, the same pattern a foreach loop produces.
            System.Collections.IEnumerator control_enumerator = ControlCollectionGetEnumerator.Invoke(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)));
            try
            {
                while (EnumeratorMoveNext2.MoveNext2(control_enumerator))
                {
                    ControlVisibleSetter.SetVisible(ControlCast.CastToControl(EnumeratorCurrentObject.Invoke(control_enumerator)), ConstantTable.GetEnumValue(139080) != 0);
                }
            }
            finally
            {
                System.IDisposable disposable = DisposableCast.AsDisposable(control_enumerator);
                if (disposable != null)
                {
                    DisposableObjectDispose.DisposeEnumerator(disposable);
                }
            }

            // Two step cells are always reset to DBNull. The third is reset only when the grid has
            // more rows than a threshold, so a shorter grid is not indexed out of range.
            CellValueSetter.Invoke(GridCellInfoAt.Invoke(GridRowInfoCellsGetter.Invoke(GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(139084))), ConstantTable.GetEnumValue(139088)), DbNullValue.State);
            CellValueSetter.Invoke(GridCellInfoAt.Invoke(GridRowInfoCellsGetter.Invoke(GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(139092))), ConstantTable.GetEnumValue(139096)), DbNullValue.State);
            if (RowCountReader.Invoke(RadGridViewRowsGetter.Invoke(ConfigWizardStepsGrid)) > ConstantTable.GetEnumValue(139100))
            {
                CellValueSetter.Invoke(GridCellInfoAt.Invoke(GridRowInfoCellsGetter.Invoke(GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(139104))), ConstantTable.GetEnumValue(139108)), DbNullValue.State);
            }

            // Each non-null logger is disposed before the list is cleared; a null list is skipped.
            // CheckInterfaces later assigns a new list.
            if (BaseForm.loggers != null)
            {
                System.Collections.Generic.List<InterfaceProduct>.Enumerator logger_enumerator = ProductListGetEnumerator.Invoke(BaseForm.loggers);
                try
                {
                    while (ProductListEnumeratorMoveNext.Invoke(ref logger_enumerator))
                    {
                        InterfaceProduct logger = ProductListEnumeratorCurrent.Invoke(ref logger_enumerator);
                        if (logger != null)
                        {
                            InterfaceProductDispose.Invoke(logger);
                        }
                    }
                }
                finally
                {
                    logger_enumerator.Dispose();
                }

                InterfaceProductListClear.Invoke(BaseForm.loggers);
            }

            // The form is hidden before the garbage collection and the slower teardown of the
            // interface controls.
            ControlHide.Invoke(this);
            GcCollect.Invoke(ConstantTable.GetEnumValue(139112));
            if (ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)) != null)
            {
                // Iterates backward from an offset below the count. Each control is handled inside
                // its own empty catch, so a failure on one control does not stop the rest, and
                // Clear afterwards removes whatever remains.
                for (int i = ControlCollectionCount.GetControlCount(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel))) - ConstantTable.GetEnumValue(139116); i > ConstantTable.GetEnumValue(139124); i -= ConstantTable.GetEnumValue(139120))
                {
                    try
                    {
                        ConfigureControl configure_control = ConfigureControlCaster.Cast(ControlCollectionAt.GetControls(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)), i));
                        if (configure_control != null)
                        {
                            // The handler is removed before Dispose, so the disposed control no
                            // longer holds a delegate pointing back to this form.
                            ConfigureControlClickedUnsubscribe.Invoke(configure_control, new System.EventHandler(Interface_Clicked));
                            ControlDisposeCall.Invoke(configure_control);
                        }
                    }
                    catch
                    {
                    }
                }

                ControlCollectionClear.Invoke(ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(InterfaceScrollPanel)));
            }

            // Pending window messages are processed before the cursor is restored and the
            // controller's window state is set.
            ApplicationDoEventsCall.Invoke();
            ControlCursorSetter.Invoke(this, CursorsDefaultGetter.Invoke());
            ControllerReleaseInterfaces.SetWindowState(InterfaceControllerInstanceGetter.GetSettings(), ConstantTable.GetEnumValue(139128) != 0);
        }
        /// <summary>
        /// Enters the busy state: wait cursor, loading animation in a step cell, disabled buttons
        /// and a hidden check box. It then resets the shared wait flags, configures the
        /// stepcomplete timer and hands the startup work to a BackgroundWorker.
        /// </summary>
        protected override void CheckInterfaces()
        {
            if ((object)this != null)
            {
                ControlCursorSetter.Invoke(this, CursorsWaitCursorGetter.Invoke());
            }

            CellValueSetter.Invoke(GridCellInfoAt.Invoke(GridRowInfoCellsGetter.Invoke(GridViewRowAt.Invoke(RadGridViewRowsGetter.Invoke(ConfigWizardStepsGrid), ConstantTable.GetEnumValue(139132))), ConstantTable.GetEnumValue(139136)), InternalConstants.LoadingAnimation);
            FormsControlEnabledSetter.SetControlProperty(ConfigureNextButton, ConstantTable.GetEnumValue(139140) != 0);
            FormsControlEnabledSetter.SetControlProperty(ConfigureAgainButton, ConstantTable.GetEnumValue(139144) != 0);
            ControlVisibleSetter.SetVisible(PreserveDescriptionCheck, ConstantTable.GetEnumValue(139148) != 0);
            finalscreen = ConstantTable.GetEnumValue(139152) != 0;
            ControlRefresher.Initialize(this);
            // Replaces the logger list that CloseHideForm cleared, so WizardStartup fills a fresh
            // collection.
            BaseForm.loggers = InterfaceProductListFactory.Invoke();
            InterfaceController.GottenCradles = ConstantTable.GetEnumValue(139156) != 0;
            BaseForm.waiting = ConstantTable.GetEnumValue(139160) != 0;
            BaseForm.gettinginfo = ConstantTable.GetEnumValue(139164) != 0;
            BaseForm.waitinginfo = ConstantTable.GetEnumValue(139168) != 0;
            // The timer's interval and enabled state are set before the worker starts, so the
            // timer is already configured when WizardStartup begins.
            TimerIntervalSetter.Invoke(stepcomplete, ConstantTable.GetEnumValue(139172));
            TimerEnabledSetter.Invoke(stepcomplete, ConstantTable.GetEnumValue(139176) != 0);
            // The worker is created here for each call; RunAsync runs WizardStartup on a
            // thread-pool thread, and this method returns without waiting for it.
            BackgroundWorker wizard_worker = WorkerFactory.Invoke();
            BackgroundWorkerDoWorkSubscribe.Invoke(wizard_worker, new DoWorkEventHandler(WizardStartup));
            BackgroundWorkerRunAsync.Invoke(wizard_worker);
        }
    }
}
