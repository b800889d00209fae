/*
 * Adds the CSV part of AlarmTabsData: a button that opens the CSVOptions dialog on the control's
 * product info, disposal of the control's components, and a public help handler. The dialog calls
 * that handler when its own help button is clicked.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.CustomControls
{
    #region Partial Class
    public partial class AlarmTabsData : UserControl
    {
        #region Constants
        const decimal span = .1M;
        #endregion

        #region CSVOptionsClicked
        private void CustomizeCSVButton_Click(object sender, EventArgs e)
        {
            // The dialog keeps currentinfo and writes the chosen CSV option bits into its PDFInfo
            // when Yes is chosen.
            CSVOptions CSVOptionsWindow = new CSVOptions(ref currentinfo, this);
            // The dialog is modal and its DialogResult is not checked here; the option bits are
            // already written by the time it closes.
            CSVOptionsWindow.ShowDialog();
        }

        #endregion

        #region Handle Control Disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        //Added for the events that the form will catch
        #region Events

        #region CSVHelpButton_Click()
        public void CSVHelpButton_Click(object sender, EventArgs e)
        {
            // CSVOptions reaches this through its parentControl field, so the dialog's help button
            // behaves like this control's own.
            HandleCSVHelpClicked(e);
        }
        #endregion

        #endregion
    }
    #endregion
}
