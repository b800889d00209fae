namespace DraveFen.DorveLia
{
    public partial class ConfigForm : BaseForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.InterfaceScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
            this.MainScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
            this.ReviewSettingsCheckBox = new Telerik.WinControls.UI.RadCheckBox();
            this.ConfigWizardStepsGrid = new Telerik.WinControls.UI.RadGridView();
            this.ConfigureCancelButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureHelpButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureAgainButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigureNextButton = new Telerik.WinControls.UI.RadButton();
            this.SaveProfileButton = new Telerik.WinControls.UI.RadButton();
            this.ConfigTTControl = new Telerik.WinControls.UI.RadToolTip(this.components);
            this.ConfigHintLabel = new System.Windows.Forms.Label();
            this.PreserveDescriptionCheck = new Telerik.WinControls.UI.RadCheckBox();
            this.RecoverButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceScrollPanel)).BeginInit();
            this.InterfaceScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainScrollPanel)).BeginInit();
            this.MainScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReviewSettingsCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveProfileButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // InterfaceScrollPanel
            // 
            resources.ApplyResources(this.InterfaceScrollPanel, "InterfaceScrollPanel");
            this.InterfaceScrollPanel.Name = "InterfaceScrollPanel";
            // 
            // InterfaceScrollPanel.PanelContainer
            // 
            resources.ApplyResources(this.InterfaceScrollPanel.PanelContainer, "InterfaceScrollPanel.PanelContainer");
            // 
            // MainScrollPanel
            // 
            resources.ApplyResources(this.MainScrollPanel, "MainScrollPanel");
            this.MainScrollPanel.Name = "MainScrollPanel";
            // 
            // MainScrollPanel.PanelContainer
            // 
            resources.ApplyResources(this.MainScrollPanel.PanelContainer, "MainScrollPanel.PanelContainer");
            // 
            // ReviewSettingsCheckBox
            // 
            resources.ApplyResources(this.ReviewSettingsCheckBox, "ReviewSettingsCheckBox");
            this.ReviewSettingsCheckBox.Name = "ReviewSettingsCheckBox";
            // 
            // ConfigWizardStepsGrid
            // 
            resources.ApplyResources(this.ConfigWizardStepsGrid, "ConfigWizardStepsGrid");
            this.ConfigWizardStepsGrid.EnableGestures = false;
            this.ConfigWizardStepsGrid.EnableHotTracking = false;
            this.ConfigWizardStepsGrid.EnableSorting = false;
            this.ConfigWizardStepsGrid.HideSelection = true;
            // 
            // 
            // 
            this.ConfigWizardStepsGrid.MasterTemplate.AllowAddNewRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowCellContextMenu = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnChooser = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnReorder = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowColumnResize = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowDeleteRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowDragToGroup = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowEditRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AllowRowResize = false;
            this.ConfigWizardStepsGrid.MasterTemplate.AutoGenerateColumns = true;
            this.ConfigWizardStepsGrid.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.ConfigWizardStepsGrid.MasterTemplate.EnableGrouping = false;
            this.ConfigWizardStepsGrid.MasterTemplate.EnableSorting = false;
            this.ConfigWizardStepsGrid.MasterTemplate.SelectLastAddedRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ShowFilteringRow = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ShowRowHeaderColumn = false;
            this.ConfigWizardStepsGrid.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.ConfigWizardStepsGrid.Name = "ConfigWizardStepsGrid";
            this.ConfigWizardStepsGrid.ReadOnly = true;
            this.ConfigWizardStepsGrid.ShowGroupPanel = false;
            this.ConfigWizardStepsGrid.ShowNoDataText = false;
            this.ConfigWizardStepsGrid.CreateRow += new Telerik.WinControls.UI.GridViewCreateRowEventHandler(this.ConfigWizardStepsGrid_CreateRow);
            this.ConfigWizardStepsGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.ConfigWizardStepsGrid_CellFormatting);
            this.ConfigWizardStepsGrid.CurrentRowChanging += new Telerik.WinControls.UI.CurrentRowChangingEventHandler(this.ConfigWizardStepsGrid_CurrentRowChanging);
            // 
            // ConfigureCancelButton
            // 
            resources.ApplyResources(this.ConfigureCancelButton, "ConfigureCancelButton");
            this.ConfigureCancelButton.Image = global::DraveFen.DorveLia.Properties.Resources.Cancel;
            this.ConfigureCancelButton.Name = "ConfigureCancelButton";
            this.ConfigureCancelButton.Click += new System.EventHandler(this.ConfigureCancelButton_Click);
            // 
            // ConfigureHelpButton
            // 
            resources.ApplyResources(this.ConfigureHelpButton, "ConfigureHelpButton");
            this.ConfigureHelpButton.Image = global::DraveFen.DorveLia.Properties.Resources.Help;
            this.ConfigureHelpButton.Name = "ConfigureHelpButton";
            this.ConfigureHelpButton.Click += new System.EventHandler(this.ConfigureHelpButton_Click);
            // 
            // ConfigureAgainButton
            // 
            resources.ApplyResources(this.ConfigureAgainButton, "ConfigureAgainButton");
            this.ConfigureAgainButton.Image = global::DraveFen.DorveLia.Properties.Resources.Previous;
            this.ConfigureAgainButton.Name = "ConfigureAgainButton";
            this.ConfigureAgainButton.Click += new System.EventHandler(this.ConfigureAgain_Click);
            // 
            // ConfigureNextButton
            // 
            resources.ApplyResources(this.ConfigureNextButton, "ConfigureNextButton");
            this.ConfigureNextButton.Image = global::DraveFen.DorveLia.Properties.Resources.Next;
            this.ConfigureNextButton.Name = "ConfigureNextButton";
            this.ConfigureNextButton.Click += new System.EventHandler(this.ConfigureNextButton_Click);
            // 
            // SaveProfileButton
            // 
            resources.ApplyResources(this.SaveProfileButton, "SaveProfileButton");
            this.SaveProfileButton.Image = global::DraveFen.DorveLia.Properties.Resources.SaveProfile;
            this.SaveProfileButton.Name = "SaveProfileButton";
            this.SaveProfileButton.Click += new System.EventHandler(this.SaveProfileButton_Click);
            // 
            // ConfigHintLabel
            // 
            resources.ApplyResources(this.ConfigHintLabel, "ConfigHintLabel");
            this.ConfigHintLabel.ForeColor = System.Drawing.Color.Blue;
            this.ConfigHintLabel.Name = "ConfigHintLabel";
            // 
            // PreserveDescriptionCheck
            // 
            resources.ApplyResources(this.PreserveDescriptionCheck, "PreserveDescriptionCheck");
            this.PreserveDescriptionCheck.Name = "PreserveDescriptionCheck";
            this.PreserveDescriptionCheck.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.PreserveDescriptionCheck_ToggleStateChanged);
            // 
            // RecoverButton
            // 
            resources.ApplyResources(this.RecoverButton, "RecoverButton");
            this.RecoverButton.Name = "RecoverButton";
            this.RecoverButton.Click += new System.EventHandler(this.RecoverButton_Click);
            // 
            // ConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RecoverButton);
            this.Controls.Add(this.PreserveDescriptionCheck);
            this.Controls.Add(this.ReviewSettingsCheckBox);
            this.Controls.Add(this.ConfigHintLabel);
            this.Controls.Add(this.SaveProfileButton);
            this.Controls.Add(this.ConfigureNextButton);
            this.Controls.Add(this.ConfigureAgainButton);
            this.Controls.Add(this.ConfigureCancelButton);
            this.Controls.Add(this.ConfigureHelpButton);
            this.Controls.Add(this.MainScrollPanel);
            this.Controls.Add(this.InterfaceScrollPanel);
            this.Controls.Add(this.ConfigWizardStepsGrid);
            this.Name = "ConfigForm";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConfigForm_FormClosed);
            this.Shown += new System.EventHandler(this.ConfigWindow_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigForm_KeyDown);
            this.Move += new System.EventHandler(this.ConfigForm_Move);
            ((System.ComponentModel.ISupportInitialize)(this.InterfaceScrollPanel)).EndInit();
            this.InterfaceScrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainScrollPanel)).EndInit();
            this.MainScrollPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReviewSettingsCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaveProfileButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
