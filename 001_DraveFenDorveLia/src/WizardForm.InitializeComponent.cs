/*
 * Creates and lays out the wizard dialog's controls and wires their events.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraveFen.DorveLia
{
  public partial class WizardForm : BaseForm
  {
    /// <summary>
    /// BeginInit and SuspendLayout hold back updates until every property is set.
    /// </summary>
    internal void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
      Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
      this.InterfaceScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
      this.MainScrollPanel = new Telerik.WinControls.UI.RadScrollablePanel();
      this.ConfigWizardStepsGrid = new Telerik.WinControls.UI.RadGridView();
      this.ConfigureCancelButton = new Telerik.WinControls.UI.RadButton();
      this.ConfigureHelpButton = new Telerik.WinControls.UI.RadButton();
      this.ConfigureAgainButton = new Telerik.WinControls.UI.RadButton();
      this.ConfigureNextButton = new Telerik.WinControls.UI.RadButton();
      this.ConfigTTControl = new System.Windows.Forms.ToolTip(this.components);
      this.PreserveDescriptionCheck = new Telerik.WinControls.UI.RadCheckBox();
      this.ConfigHintLabel = new System.Windows.Forms.Label();
      this.RecoverButton = new Telerik.WinControls.UI.RadButton();
      ((System.ComponentModel.ISupportInitialize)this.InterfaceScrollPanel).BeginInit();
      this.InterfaceScrollPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.MainScrollPanel).BeginInit();
      this.MainScrollPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // InterfaceScrollPanel
      // 
      this.InterfaceScrollPanel.BackColor = System.Drawing.Color.White;
      this.InterfaceScrollPanel.Location = new System.Drawing.Point(0, 3);
      this.InterfaceScrollPanel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
      this.InterfaceScrollPanel.Size = new System.Drawing.Size(1075, 541);
      this.InterfaceScrollPanel.TabIndex = 19;
      // 
      // MainScrollPanel
      // 
      this.MainScrollPanel.BackColor = System.Drawing.Color.White;
      this.MainScrollPanel.Location = new System.Drawing.Point(0, 0);
      this.MainScrollPanel.Name = "MainScrollPanel";
      this.MainScrollPanel.Size = new System.Drawing.Size(1175, 541);
      this.MainScrollPanel.TabIndex = 27;
      // 
      // ConfigWizardStepsGrid
      // 
      this.ConfigWizardStepsGrid.BackColor = System.Drawing.Color.White;
      this.ConfigWizardStepsGrid.Cursor = System.Windows.Forms.Cursors.Default;
      this.ConfigWizardStepsGrid.ForeColor = System.Drawing.Color.Black;
      this.ConfigWizardStepsGrid.Location = new System.Drawing.Point(0, 0);
      // 
      // 
      // 
      this.ConfigWizardStepsGrid.MasterTemplate.AllowAddNewRow = false;
      this.ConfigWizardStepsGrid.MasterTemplate.AllowDeleteRow = false;
      this.ConfigWizardStepsGrid.MasterTemplate.AllowDragToGroup = false;
      this.ConfigWizardStepsGrid.MasterTemplate.AllowEditRow = false;
      this.ConfigWizardStepsGrid.MasterTemplate.AllowRowResize = false;
      this.ConfigWizardStepsGrid.MasterTemplate.EnableAlternatingRowColor = true;
      this.ConfigWizardStepsGrid.MasterTemplate.EnableFiltering = true;
      this.ConfigWizardStepsGrid.MasterTemplate.EnableGrouping = false;
      this.ConfigWizardStepsGrid.MasterTemplate.EnableSorting = true;
      this.ConfigWizardStepsGrid.MasterTemplate.ShowFilteringRow = false;
      this.ConfigWizardStepsGrid.MasterTemplate.ViewDefinition = tableViewDefinition1;
      this.ConfigWizardStepsGrid.Name = "ConfigWizardStepsGrid";
      this.ConfigWizardStepsGrid.ReadOnly = true;
      this.ConfigWizardStepsGrid.Size = new System.Drawing.Size(1074, 510);
      this.ConfigWizardStepsGrid.TabIndex = 28;
      this.ConfigWizardStepsGrid.TabStop = false;
      this.ConfigWizardStepsGrid.CreateRow += ConfigWizardStepsGrid_CreateRow;
      this.ConfigWizardStepsGrid.CellFormatting += ConfigWizardStepsGrid_CellFormatting;
      this.ConfigWizardStepsGrid.CurrentRowChanging += ConfigWizardStepsGrid_CurrentRowChanging;
      // 
      // ConfigureCancelButton
      // 
      this.ConfigureCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.ConfigureCancelButton.Location = new System.Drawing.Point(111, 515);
      this.ConfigureCancelButton.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.ConfigureCancelButton.Name = "ConfigureCancelButton";
      this.ConfigureCancelButton.Size = new System.Drawing.Size(110, 25);
      this.ConfigureCancelButton.TabIndex = 3;
      this.ConfigureCancelButton.Text = "Cancel";
      this.ConfigureCancelButton.Click += ConfigureCancelButton_Click;
      // 
      // ConfigureHelpButton
      // 
      this.ConfigureHelpButton.Location = new System.Drawing.Point(3, 515);
      this.ConfigureHelpButton.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.ConfigureHelpButton.Name = "ConfigureHelpButton";
      this.ConfigureHelpButton.Size = new System.Drawing.Size(100, 25);
      this.ConfigureHelpButton.TabIndex = 7;
      this.ConfigureHelpButton.Text = "Help";
      this.ConfigureHelpButton.Click += ConfigureHelpButton_Click;
      // 
      // ConfigureAgainButton
      // 
      this.ConfigureAgainButton.Enabled = false;
      this.ConfigureAgainButton.Location = new System.Drawing.Point(869, 515);
      this.ConfigureAgainButton.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.ConfigureAgainButton.Name = "ConfigureAgainButton";
      this.ConfigureAgainButton.Size = new System.Drawing.Size(103, 25);
      this.ConfigureAgainButton.TabIndex = 1;
      this.ConfigureAgainButton.Text = "Configure again";
      this.ConfigureAgainButton.Click += ConfigureAgain_Click;
      // 
      // ConfigureNextButton
      // 
      this.ConfigureNextButton.Location = new System.Drawing.Point(974, 515);
      this.ConfigureNextButton.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.ConfigureNextButton.Name = "ConfigureNextButton";
      this.ConfigureNextButton.Size = new System.Drawing.Size(100, 25);
      this.ConfigureNextButton.TabIndex = 0;
      this.ConfigureNextButton.Text = "Next";
      this.ConfigureNextButton.Click += ConfigureNextButton_Click;
      // 
      // PreserveDescriptionCheck
      // 
      this.PreserveDescriptionCheck.Location = new System.Drawing.Point(227, 517);
      this.PreserveDescriptionCheck.Name = "PreserveDescriptionCheck";
      this.PreserveDescriptionCheck.Size = new System.Drawing.Size(150, 20);
      this.PreserveDescriptionCheck.TabIndex = 5;
      this.PreserveDescriptionCheck.Text = "Preserve description";
      this.PreserveDescriptionCheck.ThemeName = "Office2013Light";
      this.PreserveDescriptionCheck.ToggleStateChanged += PreserveDescriptionCheck_ToggleStateChanged;
      // 
      // ConfigHintLabel
      // 
      this.ConfigHintLabel.Location = new System.Drawing.Point(383, 517);
      this.ConfigHintLabel.Name = "ConfigHintLabel";
      this.ConfigHintLabel.Size = new System.Drawing.Size(465, 23);
      this.ConfigHintLabel.TabIndex = 69;
      this.ConfigHintLabel.Text = "Applies to all interfaces of the same type of DraveFen.";
      this.ConfigHintLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // RecoverButton
      // 
      this.RecoverButton.Location = new System.Drawing.Point(874, 515);
      this.RecoverButton.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
      this.RecoverButton.Name = "RecoverButton";
      this.RecoverButton.Size = new System.Drawing.Size(95, 25);
      this.RecoverButton.TabIndex = 2;
      this.RecoverButton.Text = "Recover";
      this.RecoverButton.Visible = false;
      this.RecoverButton.Click += RecoverButton_Click;
      // 
      // WizardForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.ConfigureCancelButton;
      this.ClientSize = new System.Drawing.Size(1078, 564);
      this.Controls.Add(this.RecoverButton);
      this.Controls.Add(this.ConfigHintLabel);
      this.Controls.Add(this.PreserveDescriptionCheck);
      this.Controls.Add(this.ConfigureNextButton);
      this.Controls.Add(this.ConfigureAgainButton);
      this.Controls.Add(this.ConfigureCancelButton);
      this.Controls.Add(this.ConfigureHelpButton);
      this.Controls.Add(this.MainScrollPanel);
      this.Controls.Add(this.InterfaceScrollPanel);
      this.Controls.Add(this.ConfigWizardStepsGrid);
      this.DoubleBuffered = true;
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Location = new System.Drawing.Point(100, 50);
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.MaximumSize = new System.Drawing.Size(1175, 590);
      this.MinimumSize = new System.Drawing.Size(1078, 564);
      this.Name = "WizardForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "WizardForm";
      this.FormClosing += WizardForm_FormClosing;
      this.FormClosed += WizardForm_FormClosed;
      this.Shown += ConfigWindow_Shown;
      this.KeyDown += ConfigForm_KeyDown;
      this.Move += WizardForm_Move;
      ((System.ComponentModel.ISupportInitialize)this.InterfaceScrollPanel).EndInit();
      this.InterfaceScrollPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.MainScrollPanel).EndInit();
      this.MainScrollPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigWizardStepsGrid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureCancelButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureHelpButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureAgainButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConfigureNextButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
