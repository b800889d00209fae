namespace DraveFen.DorveLia
{
	using Telerik.WinControls.UI;

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>   A profile configuration. </summary>
	public partial class ProfileConfiguration : BaseForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileConfiguration));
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
			((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// InterfaceScrollPanel
			// 
			this.InterfaceScrollPanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.InterfaceScrollPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.InterfaceScrollPanel.Location = new System.Drawing.Point(0, 0);
			this.InterfaceScrollPanel.Name = "InterfaceScrollPanel";
			// 
			// 
			// 
			this.InterfaceScrollPanel.PanelContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.InterfaceScrollPanel.PanelContainer.Size = new System.Drawing.Size(699, 106);
			this.InterfaceScrollPanel.Size = new System.Drawing.Size(701, 108);
			this.InterfaceScrollPanel.TabIndex = 9;
			// 
			// MainScrollPanel
			// 
			this.MainScrollPanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.MainScrollPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.MainScrollPanel.Location = new System.Drawing.Point(0, 119);
			this.MainScrollPanel.Name = "MainScrollPanel";
			// 
			// 
			// 
			this.MainScrollPanel.PanelContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.MainScrollPanel.PanelContainer.Location = new System.Drawing.Point(1, 1);
			this.MainScrollPanel.PanelContainer.Size = new System.Drawing.Size(699, 103);
			this.MainScrollPanel.Size = new System.Drawing.Size(701, 105);
			this.MainScrollPanel.TabIndex = 9;
			// 
			// ConfigWizardStepsGrid
			// 
			this.ConfigWizardStepsGrid.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			this.ConfigWizardStepsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.ConfigWizardStepsGrid.Location = new System.Drawing.Point(8, 232);
			// 
			// ConfigWizardStepsGrid
			// 
			this.ConfigWizardStepsGrid.MasterTemplate.AutoGenerateColumns = false;
			this.ConfigWizardStepsGrid.MasterTemplate.EnablePaging = false;
			this.ConfigWizardStepsGrid.MasterTemplate.ViewDefinition = tableViewDefinition1;
			this.ConfigWizardStepsGrid.Name = "ConfigWizardStepsGrid";
			this.ConfigWizardStepsGrid.ReadOnly = true;
			this.ConfigWizardStepsGrid.ShowGroupPanel = false;
			this.ConfigWizardStepsGrid.Size = new System.Drawing.Size(643, 165);
			this.ConfigWizardStepsGrid.TabIndex = 11;
			this.ConfigWizardStepsGrid.CreateRow += new Telerik.WinControls.UI.GridViewCreateRowEventHandler(this.ConfigWizardStepsGrid_CreateRow);
			this.ConfigWizardStepsGrid.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.ConfigWizardStepsGrid_CellFormatting);
			this.ConfigWizardStepsGrid.CurrentRowChanging += new Telerik.WinControls.UI.CurrentRowChangingEventHandler(this.ConfigWizardStepsGrid_CurrentRowChanging);
			// 
			// ConfigureCancelButton
			// 
			this.ConfigureCancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ConfigureCancelButton.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ConfigureCancelButton.Location = new System.Drawing.Point(501, 402);
			this.ConfigureCancelButton.Name = "ConfigureCancelButton";
			this.ConfigureCancelButton.Size = new System.Drawing.Size(114, 38);
			this.ConfigureCancelButton.TabIndex = 17;
			this.ConfigureCancelButton.Text = "Cancel";
			this.ConfigureCancelButton.ThemeName = "TelerikMetroBlue";
			this.ConfigureCancelButton.Click += new System.EventHandler(this.ConfigureCancel_Click);
			// 
			// ConfigureHelpButton
			// 
			this.ConfigureHelpButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ConfigureHelpButton.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ConfigureHelpButton.Location = new System.Drawing.Point(639, 385);
			this.ConfigureHelpButton.Name = "ConfigureHelpButton";
			this.ConfigureHelpButton.Size = new System.Drawing.Size(48, 48);
			this.ConfigureHelpButton.TabIndex = 31;
			this.ConfigureHelpButton.Text = "?";
			this.ConfigureHelpButton.ThemeName = "TelerikMetroBlue";
			this.ConfigureHelpButton.Click += new System.EventHandler(this.ConfigureHelpButton_Click);
			// 
			// ConfigureAgainButton
			// 
			this.ConfigureAgainButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ConfigureAgainButton.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ConfigureAgainButton.Location = new System.Drawing.Point(180, 402);
			this.ConfigureAgainButton.Name = "ConfigureAgainButton";
			this.ConfigureAgainButton.Size = new System.Drawing.Size(114, 38);
			this.ConfigureAgainButton.TabIndex = 15;
			this.ConfigureAgainButton.Text = "Sync";
			this.ConfigureAgainButton.ThemeName = "TelerikMetroBlue";
			this.ConfigureAgainButton.Click += new System.EventHandler(this.ConfigureAgain_Click);
			// 
			// ConfigureNextButton
			// 
			this.ConfigureNextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ConfigureNextButton.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.ConfigureNextButton.Location = new System.Drawing.Point(340, 402);
			this.ConfigureNextButton.Name = "ConfigureNextButton";
			this.ConfigureNextButton.Size = new System.Drawing.Size(114, 38);
			this.ConfigureNextButton.TabIndex = 16;
			this.ConfigureNextButton.Text = "OK";
			this.ConfigureNextButton.ThemeName = "TelerikMetroBlue";
			this.ConfigureNextButton.Click += new System.EventHandler(this.ConfigureNextButton_Click);
			// 
			// PreserveDescriptionCheck
			// 
			this.PreserveDescriptionCheck.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.PreserveDescriptionCheck.Location = new System.Drawing.Point(16, 404);
			this.PreserveDescriptionCheck.Name = "PreserveDescriptionCheck";
			this.PreserveDescriptionCheck.Size = new System.Drawing.Size(153, 29);
			this.PreserveDescriptionCheck.TabIndex = 30;
			this.PreserveDescriptionCheck.ThemeName = "TelerikMetroBlue";
			// 
			// RecoverButton
			// 
			this.RecoverButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.RecoverButton.Font = new System.Drawing.Font("Segoe UI", 10F);
			this.RecoverButton.Location = new System.Drawing.Point(20, 385);
			this.RecoverButton.Name = "RecoverButton";
			this.RecoverButton.Size = new System.Drawing.Size(95, 40);
			this.RecoverButton.TabIndex = 12;
			this.RecoverButton.Text = "Reset";
			this.RecoverButton.ThemeName = "TelerikMetroBlue";
			this.RecoverButton.Click += new System.EventHandler(this.RecoverButton_Click);
			// 
			// ConfigWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(698, 458);
			this.Controls.Add(this.RecoverButton);
			this.Controls.Add(this.PreserveDescriptionCheck);
			this.Controls.Add(this.ConfigureNextButton);
			this.Controls.Add(this.ConfigureAgainButton);
			this.Controls.Add(this.ConfigureCancelButton);
			this.Controls.Add(this.ConfigureHelpButton);
			this.Controls.Add(this.MainScrollPanel);
			this.Controls.Add(this.InterfaceScrollPanel);
			this.Controls.Add(this.ConfigWizardStepsGrid);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "ConfigWindow";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Profile Configuration";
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
			((System.ComponentModel.ISupportInitialize)(this.PreserveDescriptionCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RecoverButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void ApplyDefaults()
		{
			Singletons.ProfileConfigCheckInterfacesStart.Invoke(this);
		}
	}
}
