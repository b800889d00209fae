/*
 * Fills the settings form's two statistics option grids from the saved summary and chart
 * selections, and attaches localized tooltips to its inputs. Each grid is cleared, rebuilt from a
 * DataTable with one grid row per table row, and then left with no current cell. All tooltip text
 * comes from the resource manager. It is set either on a text box's inner item or through the
 * form's shared tooltip component.
 */
using System.Data;
using System.Windows.Forms;
using System.Text;

using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        /// <summary>
        /// Both grids are filled the same way. Each DataTable from AddStatsOptions must have at
        /// least three columns, because columns 0 to 2 are copied by index into grid cells 0 to 2.
        /// </summary>
        private void LoadSummaryOptions()
        {
            DataTable DT = AddStatsOptions( appData.Default.StatisticsOptions.SummarySelections );
            // Clearing first means a repeated call rebuilds the list instead of appending a second
            // copy of every row.
            SummaryOptionsGrid.Rows.Clear();
            foreach( DataRow row in DT.Rows )
            {
                GridViewRowInfo rowInfo = SummaryOptionsGrid.Rows.AddNew();
                rowInfo.Cells[0].Value = row[0];
                rowInfo.Cells[1].Value = row[1];
                rowInfo.Cells[2].Value = row[2];
                // The base height of 48 is multiplied by the display scale and then truncated by
                // the int cast. For example, a ScaleValue of 1.3 gives 62.4, which becomes a row
                // height of 62.
                rowInfo.Height = (int)(48 * MainForm.ScaleValue);
            }
            // Resetting the current column and row after filling leaves the grid with no current
            // cell.
            this.SummaryOptionsGrid.CurrentColumn = null;
            this.SummaryOptionsGrid.CurrentRow = null;

            // The chart list goes through the same AddStatsOptions conversion, row copy and scaled
            // height as the summary list; only the source selections and the target grid differ.
            DataTable DT2 = AddStatsOptions( appData.Default.StatisticsOptions.ChartSelections );
            ChartStatsOptionsGrid.Rows.Clear();
            foreach( DataRow row in DT2.Rows )
            {
                GridViewRowInfo rowInfo = ChartStatsOptionsGrid.Rows.AddNew();
                rowInfo.Cells[0].Value = row[0];
                rowInfo.Cells[1].Value = row[1];
                rowInfo.Cells[2].Value = row[2];
                rowInfo.Height = (int)(48 * MainForm.ScaleValue);
            }
            this.ChartStatsOptionsGrid.CurrentColumn = null;
            this.ChartStatsOptionsGrid.CurrentRow = null;
        }

        /// <summary>
        /// For these Rad text boxes, the tooltip is set on the inner TextBoxItem. It is reached by
        /// casting the first child of RootElement to RadTextBoxElement, so the cast throws
        /// InvalidCastException if that child is some other element type. AutoToolTip is enabled on
        /// each before its ToolTipText is assigned.
        /// </summary>
        private void LoadToolTips()
        {
            ((RadTextBoxElement)this.FileNameTextBox.RootElement.Children[0]).TextBoxItem.AutoToolTip = true;
            ((RadTextBoxElement)this.FileNameTextBox.RootElement.Children[0]).TextBoxItem.ToolTipText = InternalConstants.ResM.GetString( "Sett_filePrefixTTip" );
            ((RadTextBoxElement)this.FolderNameTextBox.RootElement.Children[0]).TextBoxItem.AutoToolTip = true;
            ((RadTextBoxElement)this.FolderNameTextBox.RootElement.Children[0]).TextBoxItem.ToolTipText = InternalConstants.ResM.GetString( "Sett_folderPrefixTTip" );
            ((RadTextBoxElement)this.ChartHeadingTextBox.RootElement.Children[0]).TextBoxItem.AutoToolTip = true;
            ((RadTextBoxElement)this.ChartHeadingTextBox.RootElement.Children[0]).TextBoxItem.ToolTipText = InternalConstants.ResM.GetString( "Sett_chartHeadingTTip" );
            // The drop-downs, the OK button and the color labels get their tips from the form's
            // SettingsTTControl. The chart heading drop-down reuses the same resource key as the
            // chart heading text box, so both show identical text.
            this.SettingsTTControl.SetToolTip( this.FileNameDropDown, InternalConstants.ResM.GetString( "Sett_fileWildcardTTip" ) );
            this.SettingsTTControl.SetToolTip( this.FolderNameDropDown, InternalConstants.ResM.GetString( "Sett_folderWildcardTTip" ) );
            this.SettingsTTControl.SetToolTip( this.ChartHeadingDropDown, InternalConstants.ResM.GetString( "Sett_chartHeadingTTip" ) );
            this.SettingsTTControl.SetToolTip( this.ChartZoomDropdown, InternalConstants.ResM.GetString( "Sett_chartZoomTTip" ) );
            this.SettingsTTControl.SetToolTip( this.ChartPaletteDropDown, InternalConstants.ResM.GetString( "Sett_chartPaletteTTip" ) );
            this.SettingsTTControl.SetToolTip( this.DefaultFormatDropDown, InternalConstants.ResM.GetString( "Sett_formatTTip" ) );
            this.SettingsTTControl.SetToolTip( this.FileOverwriteDropDown, InternalConstants.ResM.GetString( "Sett_overwriteTTip" ) );
            this.SettingsTTControl.SetToolTip( this.DefaultTabDropDown, InternalConstants.ResM.GetString( "Sett_defaultTabTTip" ) );
            this.SettingsTTControl.SetToolTip( this.SummaryDPDropDown, InternalConstants.ResM.GetString( "Sett_summaryDecimalTTip" ) );
            this.SettingsTTControl.SetToolTip( this.SettingsOK, InternalConstants.ResM.GetString( "Sett_saveTTip" ) );
            // All sixteen chart color labels share the single "ChartColors" string, so changing
            // that resource entry updates every label's tip at once.
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel1, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel2, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel3, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel4, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel5, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel6, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel7, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel8, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel9, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel10, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel11, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel12, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel13, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel14, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel15, InternalConstants.ResM.GetString( "ChartColors" ) );
            this.SettingsTTControl.SetToolTip( this.ChartColorLabel16, InternalConstants.ResM.GetString( "ChartColors" ) );
        }
    }
}
