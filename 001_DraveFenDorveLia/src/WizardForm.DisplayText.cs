/*
 * Fills the wizard's text and control states for two screens and prepares the form before it is
 * shown. The controls are found by index among the children of the scroll panel's inner panel.
 * Indexes, flags and thresholds come from ConstantTable, and strings come from StringResources or
 * the resource manager. DisplayConfiguredText adds to and rewrites labels, sets enabled and
 * visible states, and reports any exception as joined detail lines. DisplayConfiguringText sets
 * the in-progress message. DisplayForm stores the download mode in the static BaseForm.download,
 * resets shared flags, saves the form position to MainForm and applies the layout.
 */
using System;
using System.Windows.Forms;
using Singletons;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class WizardForm : BaseForm
    {
        /// <summary>
        /// Every control here is found by its position in the panel's Controls collection, so
        /// reordering the designer's children changes which control each step touches. An exception
        /// anywhere outside the inner try goes to the catch block at the end and is reported there,
        /// not rethrown.
        /// </summary>
        private void DisplayConfiguredText()
        {
            // Display the configured text.
            try
            {
                // This label's current text is read back and passed as the first argument of the
                // combined text set below, so what it held before feeds into its new content.
                RadLabel ControlText = RadLabelCast.CastToRadLabel(
                    ControlCollectionAt.GetControls(
                        ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                        ConstantTable.GetEnumValue(139448)));

                // The message comes from a resource format string filled with the product name and
                // prefixed by another resource string. It is styled with the paragraph font and a
                // constant before it is joined to the label's existing text.
                ControlTextSetter.SetText(
                    ControlText,
                    StringConcatTwo.Format(
                        ControlTextReader.GetLabelText(ControlText),
                        DialogBoxWrapText.ApplyStyle(
                            StringConcatTwo.Format(
                                StringResources.GetString(67787),
                                MessageFormatter.BuildMessage(
                                    ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19191)),
                                    StringResources.GetString(14765),
                                    InternalConstants.ProductName)),
                            InternalConstants.ParagraphFont,
                            ConstantTable.GetEnumValue(139452))));

                ControlVisibleSetter.SetVisible(
                    RadLabelCast.CastToRadLabel(
                        ControlCollectionAt.GetControls(
                            ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                            ConstantTable.GetEnumValue(139456))),
                    ConstantTable.GetEnumValue(139460) != 0);

                finalscreen = ConstantTable.GetEnumValue(139464) != 0;

                ControlRefresher.Initialize(this);

                // This starting value is replaced on every path of the following if/else, so it
                // never reaches the control unchanged.
                bool InvalidCCommProductInfo = ConstantTable.GetEnumValue(139468) != 0;

                // The logger at the constant index is inspected only when the list is longer than
                // the threshold. A result of zero, after the int conversion, asks IsProductMatch
                // about that logger's ProductInfo. Any other value uses a fixed constant instead.
                if (InterfaceProductListCount.GetCount(BaseForm.loggers) > ConstantTable.GetEnumValue(139472))
                {
                    if ((int)InterfaceProductResultGetter.ToInt(InterfaceProductListAt.GetLogger(BaseForm.loggers, ConstantTable.GetEnumValue(139476))) == 0)
                    {
                        InvalidCCommProductInfo = ProductInfoUpdateSuppressed.IsProductMatch(
                            InterfaceProductListAt.GetLogger(BaseForm.loggers, ConstantTable.GetEnumValue(139480)).ProductInfo);
                    }
                    else
                    {
                        InvalidCCommProductInfo = ConstantTable.GetEnumValue(139484) != 0;
                    }
                }
                else // The Loggers collection is empty. Should not occur.
                {
                    InvalidCCommProductInfo = ConstantTable.GetEnumValue(139488) != 0;
                }

                // The enabled and visibility changes below run only when the panel has more
                // children than the constant threshold. Otherwise the controls keep their current
                // state.
                if (ControlCollectionCount.GetControlCount(
                        ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)))
                    > ConstantTable.GetEnumValue(139492))
                {
                    // This control receives InvalidCCommProductInfo, so it follows the logger
                    // check above.
                    FormsControlEnabledSetter.SetControlProperty(
                        ControlCollectionAt.GetControls(
                            ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                            ConstantTable.GetEnumValue(139496)),
                        InvalidCCommProductInfo);

                    FormsControlEnabledSetter.SetControlProperty(
                        ControlCollectionAt.GetControls(
                            ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                            ConstantTable.GetEnumValue(139500)),
                        ConstantTable.GetEnumValue(139504) != 0);

                    // Two more controls change only for one Branding value. Under any other
                    // branding they stay as they were.
                    if ((int)InternalConstants.Branding == ConstantTable.GetEnumValue(139508))
                    {
                        FormsControlEnabledSetter.SetControlProperty(
                            ControlCollectionAt.GetControls(
                                ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                                ConstantTable.GetEnumValue(139512)),
                            ConstantTable.GetEnumValue(139516) != 0);

                        ControlVisibleSetter.SetVisible(
                            ControlCollectionAt.GetControls(
                                ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                                ConstantTable.GetEnumValue(139520)),
                            ConstantTable.GetEnumValue(139524) != 0);
                    }
                }

                // The logging text joins three parts: a resource format, the product name from the
                // ProductInfo of the logger at a constant index, and a trailing resource string.
                string completeloggingtext =
                    StringConcatThree.FormatMessage(
                        ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(45210)),
                        ProductInfoProductIdGetter.GetProductName(
                            InterfaceProductListAt.GetLogger(BaseForm.loggers, ConstantTable.GetEnumValue(139528)).ProductInfo),
                        StringResources.GetString(15268));

                // Before the text becomes the label's text, it passes through
                // StringFunctionsWrapText.ShowDialog together with a resource string and a flag.
                ControlTextSetter.SetText(
                    RadLabelCast.CastToRadLabel(
                        ControlCollectionAt.GetControls(
                            ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                            ConstantTable.GetEnumValue(139532))),
                    StringFunctionsWrapText.ShowDialog(
                        completeloggingtext,
                        StringResources.GetString(509),
                        ConstantTable.GetEnumValue(139536) != 0));

                // When showwizard is set, the controller settings are handed to Launch with a
                // flag. Then an open form is taken by index from the open-forms collection, cast
                // and passed with a MODEL value. Any failure in this block is swallowed by the
                // empty catch, so it never reaches the outer error report.
                if (BaseForm.showwizard)
                {
                    try
                    {
                        InterfaceControllerReleaseInterfaces.Launch(
                            InterfaceControllerInstanceGetter.GetSettings(),
                            ConstantTable.GetEnumValue(139540) != 0);

                        MainFormOpenWifiWizard.AddControl(
                            MainFormCaster.Cast(
                                FormCollectionAt.BindControl(
                                    ApplicationOpenFormsGetter.GetConfig(),
                                    ConstantTable.GetEnumValue(139544))),
                            (MODEL)ConstantTable.GetEnumValue(139548));
                    }
                    catch { } // Fail silently.

                }
            }
            catch (Exception ex)
            {
                // The detail array has a fixed size from the constant table and gets five slots:
                // two header resources, the formatted current time, the exception text and a
                // closing resource. The slots are joined as lines and passed to ErrorReporter.
                string[] details = StringArrayFactory.CreateArray(ConstantTable.GetEnumValue(139552));
                details[ConstantTable.GetEnumValue(139556)] = StringResources.GetString(150935);

                // The clock is read once, here in the catch, so the report carries the time of
                // failure.
                DateTime now = ClockProvider.GetNow();
                details[ConstantTable.GetEnumValue(139560)] = DateFormatter.FormatTime(ref now);

                details[ConstantTable.GetEnumValue(139564)] = StringResources.GetString(4113);
                details[ConstantTable.GetEnumValue(139568)] = ConvertObjectToString.GetExceptionText(ex);
                details[ConstantTable.GetEnumValue(139572)] = StringResources.GetString(4178);

                ErrorReporter.ReportError(MessageJoiner.JoinLines(details));
            }
        }

        /// <summary>
        /// This method replaces the label's text outright instead of reading it first. It has no
        /// try/catch, so any exception goes to the caller.
        /// </summary>
        private void DisplayConfiguringText()
        {
            // Display the configuring text.
            ControlTextSetter.SetText(
                RadLabelCast.CastToRadLabel(
                    ControlCollectionAt.GetControls(
                        ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                        ConstantTable.GetEnumValue(139576))),
                DialogBoxWrapText.ApplyStyle(
                    StringConcatTwo.Format(
                        StringResources.GetString(150996),
                        MessageFormatter.BuildMessage(
                            ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(19228)),
                            StringResources.GetString(14765),
                            InternalConstants.ProductName)),
                    InternalConstants.ParagraphFont,
                    ConstantTable.GetEnumValue(139580)));

            ControlVisibleSetter.SetVisible(
                RadLabelCast.CastToRadLabel(
                    ControlCollectionAt.GetControls(
                        ControlControlsGetter.GetChildren(ScrollPanelAccessor.GetPanelControl(MainScrollPanel)),
                        ConstantTable.GetEnumValue(139584))),
                ConstantTable.GetEnumValue(139588) != 0);
        }

        /// <summary>
        /// The form's title is chosen by the Download flag before the state flags are reset and the
        /// layout is applied.
        /// </summary>
        internal void DisplayForm(Boolean Download)
        {
            // The value is stored in the static BaseForm.download, where other code can read it.
            // The checks below read that static, not the parameter.
            BaseForm.download = Download;

            if (BaseForm.download)
            {
                // Download mode uses its own resource format and placeholder string. The other
                // branch uses the same placeholder resource as the screen messages.
                ControlTextSetter.SetText(this, MessageFormatter.BuildMessage(
                    ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(151021)),
                    StringResources.GetString(17410),
                    InternalConstants.ProductName));
            }
            else
            {
                ControlTextSetter.SetText(this, MessageFormatter.BuildMessage(
                    ResourceManagerGetString.GetResource(InternalConstants.ResM, StringResources.GetString(151056)),
                    StringResources.GetString(14765),
                    InternalConstants.ProductName));
            }

            // The hint label is changed only when MainForm.ScaleValue exceeds a scaled constant.
            // Otherwise its visibility is left as it was.
            if (MainForm.ScaleValue > ConstantTable.GetScaledInt(139592))
            {
                ControlVisibleSetter.SetVisible(ConfigHintLabel, ConstantTable.GetEnumValue(139596) != 0);
            }

            // Each call sets these three fields and BaseForm.cancelclicked to constant values, so
            // flags left by an earlier run are overwritten before the form is laid out.
            repeatconfigure = ConstantTable.GetEnumValue(139600) != 0;
            interfacesdisabled = ConstantTable.GetEnumValue(139604) != 0;
            configscreen = ConstantTable.GetEnumValue(139608) != 0;
            BaseForm.cancelclicked = ConstantTable.GetEnumValue(139612) != 0;

            ControllerReleaseInterfaces.SetWindowState(InterfaceControllerInstanceGetter.GetSettings(), ConstantTable.GetEnumValue(139616) != 0);

            // ConfigureNextButton's visibility comes from one of two constants, picked by the
            // download mode.
            if (BaseForm.download)
            {
                ControlVisibleSetter.SetVisible(ConfigureNextButton, ConstantTable.GetEnumValue(139620) != 0);
            }
            else
            {
                ControlVisibleSetter.SetVisible(ConfigureNextButton, ConstantTable.GetEnumValue(139624) != 0);
            }


            // The form's top and left are copied to static MainForm fields before ApplyLayout
            // runs, so they record the position from before this layout pass.
            MainForm.Ftop = ControlTopGetter.ReadTop(this);
            MainForm.Fleft = ControlLeftGetter.ReadLeft(this);

            WizardFormShow.ApplyLayout(this);
        }
    }
}
