/*
 * Builds the configuration wizard's opening view and its list of steps. DisplayInitialText builds
 * its content only when the main scroll panel is empty. On that first call it adds a wrapped intro
 * label and creates the config1 and config2 objects. Later calls reuse the panel's existing
 * children, addressed by looked-up indices, to toggle visibility and rewrite the label text. The
 * download and firmwareavailable flags choose the wording and whether it is refreshed.
 * DisplaySettings hands layout to WizardFormDisplayFormControls.Form2, and InitialGrid binds a
 * three-row table of step descriptions to ConfigWizardStepsGrid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using DraveFen;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls.UI;
using Singletons;
using DraveFen.CustomControls;

namespace DraveFen.DorveLia
{
    /// <summary>Form to configure the device</summary>
	public partial class WizardForm : BaseForm
    {
        /// <summary>
        /// Displays the initial text.
        /// </summary>
        private void DisplayInitialText()
        {
            try
            {
                // The hint label is cleared on every call, whichever branch runs.
                ConfigHintLabel.Text = "";
                // An empty panel means this is the first display, so the content is built;
                // otherwise the existing controls are updated in place.
                if (MainScrollPanel.PanelContainer.Controls.Count == 0)
                {
                    bool isc = false;
                    RadLabel l = new RadLabel();
                    // With AutoSize off, the MaximumSize width of 635 bounds the label, and
                    // wrapping follows whether the looked-up value is nonzero.
                    l.AutoSize = isc;
                    l.TextWrap = IntTable.GetEnumValue(139632) != 0;
                    l.MaximumSize = new Size(635, 1000);
                    l.Location = new Point(25, 20);
                    // The download flag picks between two resource format strings. Both are filled
                    // with the same string-table entry and the product name, then styled with
                    // ParagraphFont.
                    if (!download)
                    {
                        l.Text = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(151087)),
                            StringTable.GetString(14765), InternalConstants.ProductName),
                            InternalConstants.ParagraphFont, IntTable.GetEnumValue(139652));
                    }
                    else
                    {
                        l.Text = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19331)),
                            StringTable.GetString(14765), InternalConstants.ProductName),
                            InternalConstants.ParagraphFont, IntTable.GetEnumValue(139656));
                    }
                    // The panel was empty, so the label becomes its child at index 0.
                    MainScrollPanel.PanelContainer.Controls.Add(l);
                    // The integer lookup is cast to DEVICE_TYPE; config1 is recreated on each
                    // first display.
                    config1 = new ReadingsUserData((DEVICE_TYPE)IntTable.GetEnumValue(139660), IntTable.GetEnumValue(139664) != 0);
                    config1.Text = (InternalConstants.ResM.GetString(StringTable.GetString(15414)));
                    // config2 takes the user's temperature scale, the Windows culture, the
                    // Fahrenheit and branding settings, and several looked-up flags.
                    config2 = new AlarmTabsData(UserProfile.Instance.Scale,
                        InternalConstants.WindowsCulture, IntTable.GetEnumValue(139668) != 0,
                        InternalConstants.HideFahrenheit, IntTable.GetEnumValue(139672) != 0,
                        (int)InternalConstants.Branding, IntTable.GetEnumValue(139676) != 0);
                    config2.Text = (InternalConstants.ResM.GetString(StringTable.GetString(15459)));
                    config2.WifiWizardPresent = InternalConstants.WifiWizardPresent;
                    RefreshWizard(this);
                }
                else
                {
                    // The two visibility changes run only when the panel holds more controls than
                    // the looked-up threshold.
                    if (MainScrollPanel.PanelContainer.Controls.Count > IntTable.GetEnumValue(139680))
                    {
                        MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(139684)].Visible = IntTable.GetEnumValue(139688) != 0;
                        MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(139692)].Visible = IntTable.GetEnumValue(139696) != 0;
                    }

                    // When firmware is available, the label keeps its previous text. If the
                    // indexed control is not a RadLabel, the cast throws and the catch below
                    // handles it.
                    if (!firmwareavailable)
                    {
                        if (!download)
                            ((RadLabel)MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(139700)]).Text = DialogBoxWrapText.ApplyStyle(
                                string.Format(InternalConstants.ResM.GetString(StringTable.GetString(151087)),
                                StringTable.GetString(14765), InternalConstants.ProductName),
                                InternalConstants.ParagraphFont, IntTable.GetEnumValue(139704));
                        else
                            ((RadLabel)MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(139708)]).Text = DialogBoxWrapText.ApplyStyle(
                                string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19331)),
                                StringTable.GetString(14765), InternalConstants.ProductName),
                                InternalConstants.ParagraphFont, IntTable.GetEnumValue(139712));
                    }
                    // This visibility change runs whether or not firmware is available.
                    MainScrollPanel.PanelContainer.Controls[IntTable.GetEnumValue(139716)].Visible = IntTable.GetEnumValue(139720) != 0;
                }

            }
            catch (Exception exp)
            {
                // Exceptions are reported rather than rethrown, so anything built before the
                // failure stays in place. The report joins string-table lines with the current
                // time and the full exception text.
                ErrorReporter.ReportError(MessageJoiner.JoinLines(new string[]
                {
                    StringTable.GetString(151120),
                    DateTime.Now.ToString(),
                    StringTable.GetString(4113),
                    exp.ToString(),
                    StringTable.GetString(4178)
                }));
            }
        }

        /// <summary>
        /// Displays the settings.
        /// </summary>
        private void DisplaySettings()
        {
            // A wait cursor is shown while Form2 lays out the main and interface scroll panels and
            // the action button.
            Cursor = Cursors.WaitCursor;
            WizardFormDisplayFormControls.Form2(this, MainScrollPanel, InterfaceScrollPanel, ActionButtonHolder.ActionButton);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// To intialise the configuration settings grid
        /// </summary>
        private void InitialGrid()
        {
            // The table has two string columns: a step key, hidden below, and the step's
            // description.
            DataTable dt = new DataTable();
            DataColumn dc = dt.Columns.Add(StringTable.GetString(19364), typeof(string));
            DataColumn dc1 = dt.Columns.Add(StringTable.GetString(1982), typeof(string));

            DataRow dr = dt.NewRow();
            // Keys "0", "1" and "2" number the steps in the order the rows are added.
            dr.SetField(0, "0");
            dr.SetField(1, string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19377)),
                StringTable.GetString(14765), InternalConstants.ProductName));
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr.SetField(0, "1");
            dr.SetField(1, string.Format(InternalConstants.ResM.GetString(StringTable.GetString(151201)),
                StringTable.GetString(14765), InternalConstants.ProductName));
            dt.Rows.Add(dr);
            dr = dt.NewRow();
            dr.SetField(0, "2");
            dr.SetField(1, string.Format(InternalConstants.ResM.GetString(StringTable.GetString(19431)),
                StringTable.GetString(14765), InternalConstants.ProductName));
            dt.Rows.Add(dr);

            ConfigWizardStepsGrid.DataSource = dt;
            // Widths are 5% and 95% of the grid width, truncated to int; a 600-pixel grid gives 30
            // and 570.
            ConfigWizardStepsGrid.Columns[0].Width = (int)(0.05 * ConfigWizardStepsGrid.Width);
            ConfigWizardStepsGrid.Columns[1].Width = (int)(0.95 * ConfigWizardStepsGrid.Width);
            ConfigWizardStepsGrid.Columns[0].IsVisible = false;
            // Clearing CurrentRow after binding leaves no step selected.
            ConfigWizardStepsGrid.CurrentRow = null;
        }

    }
}
