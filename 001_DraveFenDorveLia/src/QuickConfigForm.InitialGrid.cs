/*
 * Builds the opening content of the quick configuration form: an introductory panel with a
 * configuration button and help icon, and a three-row grid of wizard steps. On its first call,
 * DisplayInitialText creates the controls in the scroll panel's container. On later calls it finds
 * them by index, rewrites the first label's text, and re-shows and re-enables the button and
 * picture. That reuse depends on the order the controls were added. InitialGrid binds a DataTable
 * of step texts whose status images all start empty.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Data;
using Telerik.WinControls.Data;
using System.Resources;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        // Information label
        private void DisplayInitialText()
        {
            // Nothing is built or updated while repeatconfigure is set.
            if (!repeatconfigure)
            {
                // An empty container means the controls do not exist yet and must be created;
                // otherwise they are updated by position in the else branch.
                if (MainScrollPanel.PanelContainer.Controls.Count == 0)
                {
                    RadLabel Info1Label = new RadLabel();
                    string info1text = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString("151734"), Environment.NewLine, InternalConstants.ProductName), InternalConstants.ParagraphFont, 380);
                    Info1Label.Text = info1text;
                    Info1Label.AutoSize = false;
                    Info1Label.TextWrap = true;
                    Info1Label.Size = new Size(380, 105);
                    Info1Label.Location = new Point(0, 0);
                    // The order of these Add calls fixes the container indices: 0 is this label, 1
                    // the empty label, 2 the button and 3 the help picture.
                    MainScrollPanel.PanelContainer.Controls.Add(Info1Label);
                    RadLabel Info2Label = new RadLabel();
                    Info2Label.Location = new Point(0, 110);
                    MainScrollPanel.PanelContainer.Controls.Add(Info2Label);
                    string PConfigtext = InternalConstants.ResM.GetString("15328");
                    RadButton Info3Label = new RadButton();
                    Info3Label.Text = PConfigtext;
                    Info3Label.Size = new Size(230, 47);
                    Info3Label.MinimumSize = new Size(0, 45);
                    Info3Label.Location = new Point(0, 115);
                    Info3Label.TextAlignment = ContentAlignment.TopCenter;
                    Info3Label.Name = "Info3Label";
                    Info3Label.Click += new EventHandler(CalCertificate_Clicked);
                    Info3Label.Visible = true;
                    PictureBox Info3Picture = new PictureBox();
                    Info3Picture.Image = Properties.Resources.help28;
                    // The picture sits 13 px right of the button's left edge at the same top, so
                    // it overlaps the button.
                    Info3Picture.Location = new Point(Info3Label.Location.X + 13, Info3Label.Location.Y);
                    Info3Picture.Name = "Info3Picture";
                    Info3Picture.Click += new EventHandler(CalHelp_Clicked);
                    ConfigTTControl.SetToolTip(Info3Picture, InternalConstants.ResM.GetString("15540"));
                    Info3Picture.Visible = true;
                    // When Branding cast to int is 4, the button and its help picture are created
                    // disabled.
                    if ((int)InternalConstants.Branding == 4)
                    {
                        Info3Label.Enabled = false;
                        Info3Picture.Enabled = false;
                    }
                    MainScrollPanel.PanelContainer.Controls.Add(Info3Label);
                    MainScrollPanel.PanelContainer.Controls.Add(Info3Picture);
                }
                else
                {
                    ((RadLabel)MainScrollPanel.PanelContainer.Controls[0]).Text = DialogBoxWrapText.ApplyStyle(string.Format(InternalConstants.ResM.GetString("151734"), Environment.NewLine, InternalConstants.ProductName), InternalConstants.ParagraphFont, 380);
                    // The button and picture are first restored to enabled and visible, then may
                    // be disabled again below.
                    MainScrollPanel.PanelContainer.Controls[2].Enabled = true;
                    MainScrollPanel.PanelContainer.Controls[2].Visible = true;
                    MainScrollPanel.PanelContainer.Controls[3].Visible = true;
                    if ((int)InternalConstants.Branding == 4)
                    {
                        // The thresholds differ by branding: more than five controls here, more
                        // than four otherwise. With exactly the four controls created above,
                        // neither is exceeded, so both stay enabled.
                        if (MainScrollPanel.PanelContainer.Controls.Count > 5)
                        {
                            MainScrollPanel.PanelContainer.Controls[2].Enabled = false;
                            MainScrollPanel.PanelContainer.Controls[3].Enabled = false;
                        }
                    }
                    else
                    {
                        if (MainScrollPanel.PanelContainer.Controls.Count > 4)
                        {
                            MainScrollPanel.PanelContainer.Controls[2].Enabled = false;
                            MainScrollPanel.PanelContainer.Controls[3].Enabled = false;
                        }
                    }
                }
            }
        }
        private void InitialGrid()
        {
            // Status holds an Image and Step holds text; every status is DBNull, so no icon is
            // shown initially.
            DataTable configStepsTable = new DataTable();
            DataColumn StatusCol = configStepsTable.Columns.Add("Status", typeof(Image));
            DataColumn StepCol = configStepsTable.Columns.Add("Step", typeof(string));
            DataRow drow = configStepsTable.NewRow();
            drow[0] = DBNull.Value;
            // Each resource string is formatted with {0} as a line break and {1} as the product
            // name.
            drow[1] = string.Format(InternalConstants.ResM.GetString("19377"), Environment.NewLine, InternalConstants.ProductName);
            configStepsTable.Rows.Add(drow);
            drow = configStepsTable.NewRow();
            drow[0] = DBNull.Value;
            drow[1] = string.Format(InternalConstants.ResM.GetString("19404"), Environment.NewLine, InternalConstants.ProductName);
            configStepsTable.Rows.Add(drow);
            drow = configStepsTable.NewRow();
            drow[0] = DBNull.Value;
            drow[1] = string.Format(InternalConstants.ResM.GetString("19431"), Environment.NewLine, InternalConstants.ProductName);
            configStepsTable.Rows.Add(drow);
            // The column indices below assume the grid's columns follow the table order, Status
            // then Step.
            ConfigWizardStepsGrid.DataSource = configStepsTable;
            ConfigWizardStepsGrid.MasterTemplate.Columns[1].Width = 200;
            ConfigWizardStepsGrid.MasterTemplate.Columns[0].Width = 22;
            // Pinning keeps the narrow status column in view when the grid scrolls horizontally.
            ConfigWizardStepsGrid.MasterTemplate.Columns[0].IsPinned = true;
            ConfigWizardStepsGrid.ShowColumnHeaders = false;
        }
    }
}
