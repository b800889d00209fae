/*
 * Creates the form's two scroll panels, read-only searchable steps grid and five buttons, then
 * wires their events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class QuickConfigForm : BaseForm
    {
        /// <summary>
        /// Each BeginInit and SuspendLayout is paired with EndInit and ResumeLayout once all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickConfigForm));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.InterfaceScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
            this.MainScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
            this.ConfigWizardStepsGrid = new Telerik.WinControls.UI.RadGridView();
            this.ConfigureCancelButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureHelpButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureAgainButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureNextButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigTTControl = new System.Windows.Forms.ToolTip(this.components);
            this.RecoverButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceScrollPanel)).BeginInit();
            this.InterfaceScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainScrollPanel)).BeginInit();
            this.MainScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // InterfaceScrollPanel
            // 
            resources.ApplyResources(this.InterfaceScrollPanel, "InterfaceScrollPanel");
            this.InterfaceScrollPanel.Name = "InterfaceScrollPanel";
            resources.ApplyResources(this.InterfaceScrollPanel.PanelContainer, "InterfaceScrollPanel.PanelContainer");
            // 
            // MainScrollPanel
            // 
            resources.ApplyResources(this.MainScrollPanel, "MainScrollPanel");
            this.MainScrollPanel.Name = "MainScrollPanel";
            resources.ApplyResources(this.MainScrollPanel.PanelContainer, "MainScrollPanel.PanelContainer");
            // 
            // ConfigWizardStepsGrid
            // 
            resources.ApplyResources(this.ConfigWizardStepsGrid, "ConfigWizardStepsGrid");
            this.ConfigWizardStepsGrid.AutoScroll = true;
            this.ConfigWizardStepsGrid.EnableGestures = false;
            this.ConfigWizardStepsGrid.EnableHotTracking = false;
            this.ConfigWizardStepsGrid.EnableKineticScrolling = false;
            // 
            // 
            // 
            this.ConfigWizardStepsGrid.MasterTemplate.AllowAddNewRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowCellContextMenu = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnReorder = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnResize = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowDeleteRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowDragToGroup = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowEditRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowRowResize = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowSearchRow = true;
            this.ConfigWizardStepsGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.ConfigWizardStepsGrid.MasterTemplate.EnableFiltering = false;
            this.ConfigWizardStepsGrid.MasterTemplate.EnableGrouping = false;
            this.ConfigWizardStepsGrid.MasterTemplate.EnableSorting = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ShowFilteringRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ShowRowHeaderColumn = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.ConfigWizardStepsGrid.Name = "ConfigWizardStepsGrid";
            this.ConfigWizardStepsGrid.ReadOnly = true;
            this.ConfigWizardStepsGrid.ShowGroupPanel = false;
            this.ConfigWizardStepsGrid.ShowSearchRow = true;
            this.ConfigWizardStepsGrid.CreateRow += new Telerik.WinControls.UI.GridViewCreateRowEventHandler(this.ConfigWizardStepsGrid_CreateRow);
            this.ConfigWizardStepsGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.ConfigWizardStepsGrid_CellFormatting);
            this.ConfigWizardStepsGrid.CurrentRowChanging += new Telerik.WinControls.UI.CurrentRowChangingEventHandler(this.ConfigWizardStepsGrid_CurrentRowChanging);
            // 
            // ConfigureCancelButton
            // 
            resources.ApplyResources(this.ConfigureCancelButton, "ConfigureCancelButton");
            this.ConfigureCancelButton.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.ConfigureCancelButton.Name = "ConfigureCancelButton";
            this.ConfigureCancelButton.Click += new System.EventHandler(this.ConfigureCancel_Click);
            // 
            // ConfigureHelpButton
            // 
            resources.ApplyResources(this.ConfigureHelpButton, "ConfigureHelpButton");
            this.ConfigureHelpButton.Cursor = System.Windows.Forms.Cursors.Help;
            this.ConfigureHelpButton.Name = "ConfigureHelpButton";
            this.ConfigureHelpButton.Click += new System.EventHandler(this.ConfigureHelpButton_Click);
            // 
            // ConfigureAgainButton
            // 
            resources.ApplyResources(this.ConfigureAgainButton, "ConfigureAgainButton");
            this.ConfigureAgainButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ConfigureAgainButton.Name = "ConfigureAgainButton";
            this.ConfigureAgainButton.Click += new System.EventHandler(this.ConfigureAgain_Click);
            // 
            // ConfigureNextButton
            // 
            resources.ApplyResources(this.ConfigureNextButton, "ConfigureNextButton");
            this.ConfigureNextButton.Cursor = System.Windows.Forms.Cursors.Default;
            this.ConfigureNextButton.Name = "ConfigureNextButton";
            this.ConfigureNextButton.Click += new System.EventHandler(this.ConfigureNextButton_Click);
            // 
            // RecoverButton
            // 
            resources.ApplyResources(this.RecoverButton, "RecoverButton");
            this.RecoverButton.Name = "RecoverButton";
            this.RecoverButton.Click += new System.EventHandler(this.RecoverButton_Click);
            // 
            // QuickConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RecoverButton);
            this.Controls.Add(this.ConfigureNextButton);
            this.Controls.Add(this.ConfigureAgainButton);
            this.Controls.Add(this.ConfigureCancelButton);
            this.Controls.Add(this.ConfigureHelpButton);
            this.Controls.Add(this.MainScrollPanel);
            this.Controls.Add(this.InterfaceScrollPanel);
            this.Controls.Add(this.ConfigWizardStepsGrid);
            this.Name = "QuickConfigForm";
            this.RootElement.ApplyShapeToControl = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigWindow_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.QuickConfigForm_FormClosed);
            this.Shown += new System.EventHandler(this.ConfigWindow_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigForm_KeyDown);
            this.Move += new System.EventHandler(this.QuickConfigForm_Move);
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceScrollPanel)).EndInit();
            this.InterfaceScrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainScrollPanel)).EndInit();
            this.MainScrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
