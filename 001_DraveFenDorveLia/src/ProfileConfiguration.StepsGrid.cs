/*
 * Part of the ProfileConfiguration form that lays out the window and drives the configuration
 * wizard's text. When the form is shown, its width is set from the bottom edge of RecoverButton
 * plus a margin. The margin depends on culture, scale, a UI-correction flag, the OS major version
 * and whether visual styles render. The steps-grid handlers style each cell, fix row height and
 * can veto changes of the current row. DisplayConfiguringText fills MainScrollPanel with its
 * label. DisplayConfiguredText then reads controls in that panel by index, so the panel must
 * already hold them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Singletons;

namespace DraveFen.DorveLia 
{
    public partial class ProfileConfiguration : BaseForm
    {
        #region "*** DESKTOP/MDI ***"
        private void ConfigWindow_Shown(object sender, System.EventArgs e)
        {
            restoreMinMaxImages(this);

            // The custom-width branches run only when UI correction is needed, the OS major
            // version is below a table threshold, or visual styles are off. Otherwise the final
            // else applies a margin scaled by MainForm.ScaleValue.
            if (InternalConstants.NeedsUICorrection || Environment.OSVersion.Version.Major < IntTable.GetEnumValue(94692) || !Application.RenderWithVisualStyles)
            {
                // The first branch is for a matching culture without UI correction. Two known
                // scale values get fixed margins, and any other scale multiplies a base margin by
                // ScaleValue.
                if (InternalConstants.Culture.ToString() == StringTable.GetString(19163) && !InternalConstants.NeedsUICorrection)
                {
                    if (MainForm.ScaleValue == IntTable.GetScaleValue(94696))
                        this.Width = RecoverButton.Top + RecoverButton.Height + IntTable.GetEnumValue(94704);
                    else if (MainForm.ScaleValue == IntTable.GetScaleValue(94708))
                        this.Width = RecoverButton.Top + RecoverButton.Height + IntTable.GetEnumValue(94716);
                    else
                        this.Width = (int)(RecoverButton.Top + RecoverButton.Height + (IntTable.GetScaledInt(94720) * MainForm.ScaleValue));
                }
                else
                {
                    if (InternalConstants.NeedsUICorrection)
                    {
                        if (InternalConstants.Culture.ToString() == StringTable.GetString(19163))
                        {
                            // This path has no else, so when neither scale value matches, Width
                            // keeps its current value.
                            if (MainForm.ScaleValue == IntTable.GetScaleValue(94724))
                                this.Width = RecoverButton.Top + RecoverButton.Height + IntTable.GetEnumValue(94732);
                            else if (MainForm.ScaleValue == IntTable.GetScaleValue(94736))
                                this.Width = RecoverButton.Top + RecoverButton.Height + IntTable.GetEnumValue(94744);
                        }
                        else
                        {
                            if (MainForm.ScaleValue == IntTable.GetScaleValue(94748))
                                this.Width = RecoverButton.Top + RecoverButton.Height + IntTable.GetEnumValue(94756);
                            else
                                this.Width = (int)(RecoverButton.Top + RecoverButton.Height + (IntTable.GetScaledInt(94760) * MainForm.ScaleValue));
                        }
                        // Math.Max means the height can only grow here, never shrink.
                        this.Height = Math.Max(this.Height, InterfaceScrollPanel.Height + MainScrollPanel.Height + IntTable.GetEnumValue(94764));
                        // The other buttons share one row below InterfaceScrollPanel, so each of
                        // them copies ConfigureNextButton.Top, which is set first.
                        ConfigureNextButton.Top = InterfaceScrollPanel.Top + InterfaceScrollPanel.Height + IntTable.GetEnumValue(94768);
                        ConfigureAgainButton.Top = ConfigureNextButton.Top;
                        PreserveDescriptionCheck.Top = ConfigureNextButton.Top;
                        ConfigureHelpButton.Top = ConfigureNextButton.Top;
                        ConfigureCancelButton.Top = ConfigureNextButton.Top;
                        // RecoverButton moves only after the width above was computed, so the
                        // width reflects its position before this move.
                        RecoverButton.Top = ConfigureNextButton.Top + ConfigureNextButton.Height + IntTable.GetEnumValue(94772);
                    }
                    else
                    {
                        this.Width = (int)(RecoverButton.Top + RecoverButton.Height + (IntTable.GetScaledInt(94776) * MainForm.ScaleValue));
                    }
                }
            }
            else
            {
                this.Width = (int)(RecoverButton.Top + RecoverButton.Height + (IntTable.GetScaledInt(94780) * MainForm.ScaleValue));
            }
        }
        #endregion "*** DESKTOP/MDI ***"

        #region "*** WIZARD ***"
        private void ConfigWizardStepsGrid_CellFormatting(object sender, Telerik.WinControls.UI.CellFormattingEventArgs e)
        {
            // Runs for every formatted cell, so text drawing, a font built from a table-supplied
            // family and size, and padding are set again each time a cell is painted.
            e.CellElement.DrawText = IntTable.GetEnumValue(94784) != 0;
            e.CellElement.Font = new System.Drawing.Font(StringTable.GetString(19174), IntTable.GetScaledInt(94788));
            e.CellElement.Padding = new System.Windows.Forms.Padding(IntTable.GetEnumValue(94792), IntTable.GetEnumValue(94796), IntTable.GetEnumValue(94800), IntTable.GetEnumValue(94804));
        }

        private void ConfigWizardStepsGrid_CreateRow(object sender, GridViewCreateRowEventArgs e)
        {
            e.RowInfo.Height = IntTable.GetEnumValue(94808);
        }

        private void ConfigWizardStepsGrid_CurrentRowChanging(object sender, CurrentRowChangingEventArgs e)
        {
            e.Cancel = IntTable.GetEnumValue(94812) != 0; // disallow selection of grid rows
        }

        private void DisplayConfiguredText()
        {
            // The label's current Text acts as the format template, so once its placeholders are
            // filled, a later call has nothing left to substitute.
            RadLabel configuredLabel = (RadLabel)MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94816)];
            configuredLabel.Text = string.Format(configuredLabel.Text, string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19191)), StringTable.GetString(14765), InternalConstants.ProductName));
            // Sets finalscreen, which is shared form state, and toggles ConfigureAgainButton and
            // PreserveDescriptionCheck for this screen.
            finalscreen = IntTable.GetEnumValue(94820) != 0;
            ConfigureAgainButton.Visible = IntTable.GetEnumValue(94824) != 0;
            PreserveDescriptionCheck.Visible = IntTable.GetEnumValue(94828) != 0;
            bool displayDeviceName = IntTable.GetEnumValue(94832) != 0;
            // When the first logger converts to 0, whether the device name shows depends on its
            // ProductInfo matching ProductInfoUpdateSuppressed. Otherwise it comes from a fixed
            // table value.
            if (InterfaceProductResultGetter.ToInt(BaseForm.loggers[IntTable.GetEnumValue(94836)]) == 0)
            {
                displayDeviceName = ProductInfoUpdateSuppressed.IsProductMatch(BaseForm.loggers[IntTable.GetEnumValue(94840)].ProductInfo);
            }
            else
            {
                displayDeviceName = IntTable.GetEnumValue(94844) != 0;
            }
            // The indexed controls below are touched only when the panel holds more controls than
            // a table count. The index-based casts assume each slot holds the expected control
            // type.
            if (MainScrollPanel.PanelContainer.Controls.Count > IntTable.GetEnumValue(94848))
            {
                MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94852)].Visible = displayDeviceName;
                MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94856)].Visible = IntTable.GetEnumValue(94860) != 0;
                // Some controls are hidden or shown only for one Branding value.
                if ((int)InternalConstants.Branding == IntTable.GetEnumValue(94864))
                {
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94868)].Visible = IntTable.GetEnumValue(94872) != 0;
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94876)].Visible = IntTable.GetEnumValue(94880) != 0;
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94884)].Visible = IntTable.GetEnumValue(94888) != 0;
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94892)].Visible = IntTable.GetEnumValue(94896) != 0;
                }
                // Builds the device line from a resource format, the logger's product name and a
                // fixed string. StringFunctionsWrapText.ShowDialog then wraps it before it is
                // assigned to the label.
                string deviceText = string.Format(InternalConstants.ResM.GetString(StringTable.GetString(45210)), ProductInfoProductIdGetter.GetProductName(BaseForm.loggers[IntTable.GetEnumValue(94900)].ProductInfo), StringTable.GetString(15268));
                ((RadLabel)MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94904)]).Text = StringFunctionsWrapText.ShowDialog(deviceText, StringTable.GetString(509), IntTable.GetEnumValue(94908) != 0);
                // A second Branding check controls one more panel control after the device text is
                // set.
                if ((int)InternalConstants.Branding == IntTable.GetEnumValue(94912))
                {
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94916)].Visible = IntTable.GetEnumValue(94920) != 0;
                }
            }
        }
        private void DisplayConfiguringText()
        {
            // On the first call the panel is empty, so a new label is created with the formatted,
            // styled text, sized and placed from table values, and added. The early return skips
            // the update path.
            if (MainScrollPanel.PanelContainer.Controls.Count == 0)
            {
                RadLabel checkLabel = new RadLabel();
                string txt = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19228)), StringTable.GetString(14765), InternalConstants.ProductName), InternalConstants.ParagraphFont, IntTable.GetEnumValue(94924));
                checkLabel.Text = txt;
                checkLabel.Visible = IntTable.GetEnumValue(94928) != 0;
                checkLabel.AutoSize = IntTable.GetEnumValue(94932) != 0;
                checkLabel.Size = new System.Drawing.Size(IntTable.GetEnumValue(94936), IntTable.GetEnumValue(94940));
                checkLabel.Location = new System.Drawing.Point(IntTable.GetEnumValue(94944), IntTable.GetEnumValue(94948));
                MainScrollPanel.PanelContainer.Controls.Add(checkLabel);
                return;
            }

            // On later calls the same message is styled again and written into the existing label
            // at a table-given index, without adding another control.
            string text = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19228)), StringTable.GetString(14765), InternalConstants.ProductName), InternalConstants.ParagraphFont, IntTable.GetEnumValue(94956));
            ((RadLabel)MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(94952)]).Text = text;
        }
        #endregion "*** WIZARD ***"
    }
}
