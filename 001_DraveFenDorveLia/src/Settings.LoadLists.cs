using System;
using System.Drawing;
using System.Text;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.DorveLia;

namespace DraveFen.DorveLia 
{
	/// <summary>
	/// Summary description for Settings.
	/// </summary>
	public partial class Settings : Telerik.WinControls.UI.RadForm
	{

        /// <summary>
        /// Load the list of image formats.
        /// </summary>
        private void LoadImageFormats()
        {
            // Each item carries an IMAGE_FORMAT as its value, so the chosen format can be read
            // from the value rather than from the localised text. The list order is metafile
            // (index 0), bitmap (1), PNG (2).
            this.ChartCopyFormatDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(InternalConstants.ResM.GetString("TELRAFENRESOURCE.SETTINGSDLG_ICOPYFORMAT1"), IMAGE_FORMAT.FORMAT_WINMETAFILE));
            this.ChartCopyFormatDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(InternalConstants.ResM.GetString("TELRAFENRESOURCE.SETTINGSDLG_ICOPYFORMAT2"), IMAGE_FORMAT.FORMAT_BITMAP));
            this.ChartCopyFormatDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(InternalConstants.ResM.GetString("TELRAFENRESOURCE.SETTINGSDLG_ICOPYFORMAT3"), IMAGE_FORMAT.FORMAT_PNG));
        }

        /// <summary>
        /// Load the list of supported languages.
        /// </summary>
        private void LoadLanguageSelections()
        {
            // Clear the items in the delection list.
            this.LanguageDropDown.Items.Clear();

            // Add English
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.ENGLISH),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.NOCHANGE)));  // Default

            // Branded versions offer a single additional language. Skip the rest.
            if (InternalConstants.Branding == BRANDING.INTEGRATED_LANGUAGE)
            {
                // In integrated-language builds the list holds exactly two entries: English, whose
                // value is the NOCHANGE resource string, and the integrated language.
                this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                    InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.INTEGRATED_LANGUAGE),
                    InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.INTEGRATED_LANGUAGE_CODE)));
                // Returning here keeps the full list out of branded builds. Without it the
                // integrated language would be added a second time further down.
                return;
            }

            // Add French
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.FRENCH),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.FRENCH_CODE)));

            // Add Afrikaans
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.AFRIKAAN),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.AFRIKAAN_CODE)));

            // Add Spanish
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.SPANISH),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.SPANISH_CODE)));

            // Add Italian
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.ITALIAN),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.ITALIAN_CODE)));

            // Add German (no code of its own: its value is the culture name that saving its
            // text stores, so LoadLanguage finds it again)
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.GERMAN),
                CommonFunctions.GetCultureInformationFromLanguageName(InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.GERMAN))));

            // Add the integrated language
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.INTEGRATED_LANGUAGE),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.INTEGRATED_LANGUAGE_CODE)));

            // Add language 8
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE8),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE8)));

            // Add language 9
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE9),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE9)));

            // Add language 10
            this.LanguageDropDown.Items.Add(new Telerik.WinControls.UI.RadListDataItem(
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE10),
                InternalConstants.ResS(LOGTAGRESOURCE.SETTINGSFORM, (int)SETTINGSFORM.LANGUAGE10_CODE)));

        }

        /// <summary>
        /// Load the list of available line styles.
        /// </summary>
        private void LoadLineStyles()
        {
            // The selection is dropped before the items are cleared and refilled, so no earlier
            // index carries over into the new list.
            this.ChartMarkerStyleDropDown.SelectedIndex = -1;

            // Clear the items in the delection list.
            this.ChartMarkerStyleDropDown.Items.Clear();

            // Add solid
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_SOLID"));

            // Add dash
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_DASH"));

            // Add dot
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_DOT"));

            // Add dot dot dash
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_DOTDOTDASH"));

        }       

        /// <summary>
        /// Load the list of available marker styles.
        /// </summary>
        private void LoadMarkerStlyes()
        {
            // The selection is dropped before refilling, as for the line styles. Items are plain
            // localised strings, so a style is identified by its position: circle is index 0 and
            // star 4 is index 8.
            this.ChartMarkerStyleDropDown.SelectedIndex = -1;

            // Clear the items in the delection list.
            this.ChartMarkerStyleDropDown.Items.Clear();

            // Add circle
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_CIRCLE"));

            // Add cross
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_CROSS"));

            // Add x
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_X"));

            // Add rectangle
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_RECTANGLE"));

            // Add diamond
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_DIAMOND"));

            // Add triangle down
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_DTRIANGLE"));

            // Add triangle left
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_LTRIANGLE"));

            // Add triangle right
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_RTRIANGLE"));

            // Add star 4
            ChartMarkerStyleDropDown.Items.Add(
                InternalConstants.ResM.GetString("TELRAFENRESOURCE.ANAMARKER_STAR4"));

        }

        /// <summary>
        /// Save the log configurations
        /// </summary>
        private void SaveLogOptions()
        {
            // Logging configuration
            Settings_DataFields.ConfigLogFields.Clear();

            // Create all the nodes
            foreach (RadTreeNode node1 in ConfigurationFields.Nodes)
            {
                // Create a new entry for the list
                LogOption temp = new LogOption();

                // Set the status
                temp.Status = (int)node1.CheckState;

                // Set the name
                temp.Name = node1.Text;

                // Add the fields to the list
                Settings_DataFields.ConfigLogFields.Add(temp);
            }

            // Downlaoad configuration
            Settings_DataFields.DownloadLogFields.Clear();

            // Create all the nodes
            foreach (RadTreeNode node2 in DownloadFields.Nodes)
            {
                // Create a new entry for the list
                LogOption temp = new LogOption();

                // Set the status
                temp.Status = (int)node2.CheckState;

                // Set the name
                temp.Name = node2.Text;

                // Add the fields to the list
                Settings_DataFields.DownloadLogFields.Add(temp);
            }

        }

       /// <summary>
       /// For each top-level node with a non-empty Size, moves that node's first child to the top
       /// level, directly after the node. Any top-level node whose Size is not empty must have at
       /// least one child, otherwise node.Nodes[0] throws.
       /// </summary>
       private void SetChangedNodes(RadTreeView TreeView)
       {
           // Only top-level nodes are checked, so deeper levels are never moved.
           foreach (RadTreeNode node in TreeView.Nodes)
           {
               // Get node size
               Size nodeSize = node.Size;
               // Size.IsEmpty is true only when both width and height are zero, so a node skips
               // the move only when it has no size at all.
               if (!nodeSize.IsEmpty)
               {
                   // Move the first child node up behind its parent
                   RadTreeNode childNode = node.Nodes[0];
                   // The child is detached from its parent before it is inserted at the top level,
                   // so it sits in one collection at a time.
                   node.Nodes.RemoveAt(0);
                   // Inserting at the parent's Index + 1 puts the child directly after its former
                   // parent. For example, a parent at index 2 puts the child at 3, and the
                   // top-level nodes that followed shift down by one.
                   TreeView.Nodes.Insert(node.Index + 1, childNode);
                   // The tree element is asked to resume its updates after each move, so the view
                   // reflects the change.
                   TreeView.TreeViewElement.Update(RadTreeViewElement.UpdateActions.Resume);
               }
           }
       }

    }
}
