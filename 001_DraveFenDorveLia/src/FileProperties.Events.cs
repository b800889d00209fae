using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace DraveFen.DorveLia
{
    /// <summary>The properties, digital signatures and activities of the file a document window shows.</summary>
    public partial class FileProperties : RadForm
    {
        private RadPageView FilePropertiesPages;
        private RadPageViewPage Properties;
        private RadGridView PropertiesList;
        private RadPageViewPage DigitalSignatures;
        private RadGridView DigitalSignList;
        private RadButton AddDigitalSign;
        private RadPageViewPage Activities;
        private RadGridView ActivitiesList;
        private RadButton OKButton;
        private new RadButton HelpButton;
        private readonly bool showsignatures;

        internal FileProperties(HostWindow Window, bool ShowSignatures)
        {
            InitializeComponent();
            showsignatures = ShowSignatures;
            PopulateFileProperties(Window);
            PopulateDigitalSigns(Window, ((Document)Window.Content).LTHandle.signatures);
        }

        private void FileProperties_Shown(object sender, EventArgs e)
        {
            FilePropertiesPages.SelectedPage = showsignatures ? DigitalSignatures : Properties;
        }

        private void FileProperties_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
            if (e.KeyCode == Keys.F1) HelpButton_Click(sender, e);
        }

        private void OK_Click(object sender, EventArgs e) => Close();

        private void HelpButton_Click(object sender, EventArgs e) => GlobalSettings.ShowHelp(this, sender, HELP_TOPICS.WND_VIEW);

        // The grids keep the look their columns were given when they were filled.
        private void PropertiesList_CellFormatting(object sender, CellFormattingEventArgs e) { }
        private void DigitalSignList_CellFormatting(object sender, CellFormattingEventArgs e) { }
        private void DigitalSignList_ChildViewExpanded(object sender, ChildViewExpandedEventArgs e) { }
        private void ActivitiesList_RowFormatting(object sender, RowFormattingEventArgs e) { }
        private void ActivitiesList_ChildViewExpanded(object sender, ChildViewExpandedEventArgs e) { }
        private void ActivitiesList_GroupExpanded(object sender, GroupExpandedEventArgs e) { }

        private void AddDigitalSign_Click(object sender, EventArgs e) { }
    }
}
