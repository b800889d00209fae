namespace DraveFen.DorveLia
{
    partial class FileProperties : Telerik.WinControls.UI.RadForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileProperties));
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition3 = new Telerik.WinControls.UI.TableViewDefinition();
            this.FilePropertiesPages = new Telerik.WinControls.UI.RadPageView();
            this.Properties = new Telerik.WinControls.UI.RadPageViewPage();
            this.PropertiesList = new Telerik.WinControls.UI.RadGridView();
            this.DigitalSignatures = new Telerik.WinControls.UI.RadPageViewPage();
            this.DigitalSignList = new Telerik.WinControls.UI.RadGridView();
            this.AddDigitalSign = new Telerik.WinControls.UI.RadButton();
            this.Activities = new Telerik.WinControls.UI.RadPageViewPage();
            this.ActivitiesList = new Telerik.WinControls.UI.RadGridView();
            this.OKButton = new Telerik.WinControls.UI.RadButton();
            this.HelpButton = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.FilePropertiesPages)).BeginInit();
            this.FilePropertiesPages.SuspendLayout();
            this.Properties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesList.MasterTemplate)).BeginInit();
            this.DigitalSignatures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalSignList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalSignList.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddDigitalSign)).BeginInit();
            this.Activities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ActivitiesList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActivitiesList.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // FilePropertiesPages
            // 
            resources.ApplyResources(this.FilePropertiesPages, "FilePropertiesPages");
            this.FilePropertiesPages.Controls.Add(this.Properties);
            this.FilePropertiesPages.Controls.Add(this.DigitalSignatures);
            this.FilePropertiesPages.Controls.Add(this.Activities);
            this.FilePropertiesPages.Name = "FilePropertiesPages";
            this.FilePropertiesPages.SelectedPage = this.Activities;
            ((Telerik.WinControls.UI.RadPageViewStripElement)(this.FilePropertiesPages.GetChildAt(0))).StripButtons = Telerik.WinControls.UI.StripViewButtons.None;
            // 
            // Properties
            // 
            resources.ApplyResources(this.Properties, "Properties");
            this.Properties.Controls.Add(this.PropertiesList);
            this.Properties.ItemSize = new System.Drawing.SizeF(69F, 28F);
            this.Properties.Name = "Properties";
            // 
            // PropertiesList
            // 
            resources.ApplyResources(this.PropertiesList, "PropertiesList");
            this.PropertiesList.AutoSizeRows = true;
            // 
            // 
            // 
            this.PropertiesList.MasterTemplate.AllowColumnReorder = false;
            this.PropertiesList.MasterTemplate.AllowDragToGroup = false;
            this.PropertiesList.MasterTemplate.EnableGrouping = false;
            this.PropertiesList.MasterTemplate.ShowColumnHeaders = false;
            this.PropertiesList.MasterTemplate.ShowRowHeaderColumn = false;
            this.PropertiesList.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.PropertiesList.Name = "PropertiesList";
            // 
            // 
            // 
            this.PropertiesList.RootElement.FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentBounds;
            this.PropertiesList.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.PropertiesList_CellFormatting);
            // 
            // DigitalSignatures
            // 
            resources.ApplyResources(this.DigitalSignatures, "DigitalSignatures");
            this.DigitalSignatures.Controls.Add(this.DigitalSignList);
            this.DigitalSignatures.Controls.Add(this.AddDigitalSign);
            this.DigitalSignatures.ItemSize = new System.Drawing.SizeF(102F, 28F);
            this.DigitalSignatures.Name = "DigitalSignatures";
            // 
            // DigitalSignList
            // 
            resources.ApplyResources(this.DigitalSignList, "DigitalSignList");
            // 
            // 
            // 
            this.DigitalSignList.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.DigitalSignList.Name = "DigitalSignList";
            this.DigitalSignList.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.DigitalSignList_CellFormatting);
            this.DigitalSignList.ChildViewExpanded += new Telerik.WinControls.UI.ChildViewExpandedEventHandler(this.DigitalSignList_ChildViewExpanded);
            // 
            // AddDigitalSign
            // 
            resources.ApplyResources(this.AddDigitalSign, "AddDigitalSign");
            this.AddDigitalSign.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.AddDigitalSign.Name = "AddDigitalSign";
            this.AddDigitalSign.Click += new System.EventHandler(this.AddDigitalSign_Click);
            // 
            // Activities
            // 
            resources.ApplyResources(this.Activities, "Activities");
            this.Activities.Controls.Add(this.ActivitiesList);
            this.Activities.ItemSize = new System.Drawing.SizeF(62F, 28F);
            this.Activities.Name = "Activities";
            // 
            // ActivitiesList
            // 
            resources.ApplyResources(this.ActivitiesList, "ActivitiesList");
            // 
            // 
            // 
            this.ActivitiesList.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            this.ActivitiesList.MasterTemplate.ViewDefinition = tableViewDefinition3;
            this.ActivitiesList.Name = "ActivitiesList";
            this.ActivitiesList.RowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.ActivitiesList_RowFormatting);
            this.ActivitiesList.ChildViewExpanded += new Telerik.WinControls.UI.ChildViewExpandedEventHandler(this.ActivitiesList_ChildViewExpanded);
            this.ActivitiesList.GroupExpanded += new Telerik.WinControls.UI.GroupExpandedEventHandler(this.ActivitiesList_GroupExpanded);
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.OKButton.Name = "OKButton";
            this.OKButton.Click += new System.EventHandler(this.OK_Click);
            // 
            // HelpButton
            // 
            resources.ApplyResources(this.HelpButton, "HelpButton");
            this.HelpButton.Font = new System.Drawing.Font("Arial", 8.25F);
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // FileProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.FilePropertiesPages);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileProperties";
            // 
            // 
            // 
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Properties";
            this.Shown += new System.EventHandler(this.FileProperties_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileProperties_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.FilePropertiesPages)).EndInit();
            this.FilePropertiesPages.ResumeLayout(false);
            this.Properties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesList.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PropertiesList)).EndInit();
            this.DigitalSignatures.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DigitalSignList.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalSignList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddDigitalSign)).EndInit();
            this.Activities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ActivitiesList.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActivitiesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OKButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HelpButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
