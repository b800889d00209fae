/*
 * Keeps a settings form's chart marker style drop-down in step with a preview image and with
 * integer marker style values, and adds helpers that check or reorder tree view nodes.
 * SetMarkerEnumText turns a stored style value into localized text and selects the matching
 * drop-down item. SetMarkerImage turns the selected item's text back into a resource image,
 * recolors it with currentmarkercolor and shows it in MarkerStyleImage. Both directions compare
 * localized strings from InternalConstants.ResM, so the two methods must use the same resource
 * keys for each style. The tree helpers act only on a tree's top-level Nodes collection.
 */
using System;
using System.Windows.Forms;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using FTD2XX_NET;


using DraveFen;
using DraveFenIO30.Constants;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        #region Members

        /// <summary>
        /// This function is used to update the the picture box so that it uses the correct resource image. There is no way 
        /// to tell the picture box which image file to use from the editor, it has to be done in code. So this is the centralized
        /// function to do this so that all events use the same process.
        /// </summary>
        private void SetMarkerImage()
        {
            // With nothing selected, the preview keeps whatever image it already shows.
            if (ChartMarkerStyleDropDown.SelectedItem != null)
            {
                // This default stays when the text matches none of the keys below, which covers
                // the picture style.
                System.Drawing.Image MarkerStyle = Properties.Resources.MarkerImage;
                // The checks are separate ifs rather than else-ifs, so if two keys ever resolved
                // to the same text, the later match would win.
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerCircle")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageCircle;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerDiamond")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageDiamond;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerCross")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageCross;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerRectangle")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageRectangle;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerWidthCircle")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageWidthCircle;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString("MarkerHeightCircle")))
                {
                    MarkerStyle = Properties.Resources.MarkerImageHeightCircle;
                }
                // Here the resource key is itself read from Singletons.StringTable rather than
                // written as a literal, and it must be the same key that SetMarkerEnumText uses
                // for the triangle style.
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString(Singletons.StringTable.GetString(199813))))
                {
                    MarkerStyle = Properties.Resources.MarkerImageTriangle;
                }
                if (ChartMarkerStyleDropDown.SelectedItem.Text.Equals(InternalConstants.ResM.GetString(Singletons.StringTable.GetString(199836))))
                {
                    MarkerStyle = Properties.Resources.MarkerImageSquare;
                }
                // The image is passed by ref so Do can replace it with a version drawn in
                // currentmarkercolor before it is displayed.
                CreateMarkerImages.Do(this, currentmarkercolor, ref MarkerStyle);
                MarkerStyleImage.Image = MarkerStyle;
            }
        }

        /// <summary>
        /// Selects the drop-down item whose text equals the localized name of EnumValue; a value
        /// with no branch falls back to the picture text, so the picture item is selected if one
        /// exists.
        /// </summary>
        private void SetMarkerEnumText(Int32 EnumValue)
        {
            String MarkerStyleString = InternalConstants.ResM.GetString("MarkerPicture");
            if (EnumValue == ((Int32)MarkerStyle.Circle))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerCircle");
            }
            if (EnumValue == ((Int32)MarkerStyle.Diamond))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerDiamond");
            }
            if (EnumValue == ((Int32)MarkerStyle.Cross))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerCross");
            }
            if (EnumValue == ((Int32)MarkerStyle.Picture))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerPicture");
            }
            if (EnumValue == ((Int32)MarkerStyle.Rectangle))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerRectangle");
            }
            if (EnumValue == ((Int32)MarkerStyle.PlusWidth))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerWidthCircle");
            }
            if (EnumValue == ((Int32)MarkerStyle.PlusHeight))
            {
                MarkerStyleString = InternalConstants.ResM.GetString("MarkerHeightCircle");
            }
            if (EnumValue == ((Int32)MarkerStyle.Triangle))
            {
                MarkerStyleString = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(199813));
            }
            if (EnumValue == ((Int32)MarkerStyle.Square))
            {
                MarkerStyleString = InternalConstants.ResM.GetString(Singletons.StringTable.GetString(199836));
            }
            // The loop has no break, so if several items share the text the last one ends up
            // selected; if none matches, the current selection is left unchanged.
            foreach (RadListDataItem listitem in ChartMarkerStyleDropDown.Items)
            {
                if (listitem.Text.Equals(MarkerStyleString))
                {
                    ChartMarkerStyleDropDown.SelectedValue = listitem.Value;
                }
            }
        }        

        /// <summary>
        /// Toggles checkboxes for a given tree view.
        /// </summary>
        private void ToggleCheckBoxes(RadTreeView TreeView)
        {
            // With 3 of 3 nodes checked, every node is cleared; with 2 of 3 checked, every node is
            // checked, so a partly checked tree always becomes fully checked first.
            bool allchecked = (TreeView.CheckedNodes.Count == TreeView.Nodes.Count);
            foreach (RadTreeNode node in TreeView.Nodes)
            {
                if (allchecked == true)
                {                  
                    node.Checked = (false);
                }
                else
                {                  
                    node.Checked = (true);
                }
            }
        }

        private void TreeViewMoveDown(RadTreeView TreeView)
        {
            if (TreeView.SelectedNode == null)
            {
                return;
            }
            RadTreeNode node = TreeView.SelectedNode;
            // The last node cannot move further down. For example, with 4 nodes and index 2
            // selected, newIndex is 3.
            if (node.Index < (TreeView.Nodes.Count - 1))
            {
                int newIndex = node.Index + 1;
                // newIndex is taken before Remove because the node's Index no longer holds once it
                // is removed. Inserting at 3 into the remaining 3 nodes places the node at the
                // end.
                TreeView.Nodes.Remove(node);
                TreeView.Nodes.Insert(newIndex, node);       
                // Selecting the moved node again keeps repeated presses moving the same node.
                TreeView.SelectedNode = node;
            }
        }

        private void TreeViewMoveUp(RadTreeView TreeView)
        {
            if (TreeView.SelectedNode == null)
            {
                return;
            }
            RadTreeNode node = TreeView.SelectedNode;
            // The first node cannot move further up. Index 2 becomes 1 by the same
            // remove-then-insert steps used in TreeViewMoveDown.
            if (node.Index != 0)
            {
                int newIndex = node.Index - 1;
                TreeView.Nodes.Remove(node);
                TreeView.Nodes.Insert(newIndex, node);                
                TreeView.SelectedNode = node;
            }
        }

        #endregion
    }
}
