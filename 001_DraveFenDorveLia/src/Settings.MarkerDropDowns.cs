using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Settings : RadForm
    {
        #region Methods

        private void MarkerDropDowns(GridViewCellEventArgs e)
        {
            //for some reason the event passes through when clicking the grid header, weird but safe to ignore.
            if (e.RowIndex < 0) return;
            //get the row Type
            string RowType = DefaultChartOptionsGrid.Rows[e.RowIndex].Cells[(int)SettingsGridColumns.Setting].Value.ToString();
            //cell is a marker enabled setting
            if (RowType == InternalConstants.SmartDataMarkerEnabled || RowType == InternalConstants.CallOutMarkerEnabled)
            {
                //show the label controls
                ChartMarkerStyleLabel.Text = InternalConstants.ResM.GetString(InternalConstants.MarkerStyle);
                //view controls
                ChartMarkerStyleDropDown.Visible = true;
                ChartMarkerSizeDropDown.Visible = true;
                MarkerStyleImage.Visible = true;
                // Reading markers always preview in black, whatever colour was shown for the last
                // row.
                currentmarkercolor = Color.Black;
                ShowMarkerColor();

                //if reading then populate markers
                if (RowType == InternalConstants.SmartDataMarkerEnabled)
                {
                    // Smart and call-out styles set SelectedIndex straight from the enum value.
                    // The size dropdown is not set here, so it keeps its previous index.
                    markediting = MARKTYPE.SmartMarker;
                    ChartMarkerStyleDropDown.SelectedIndex = (int)App.LO.ChartOptions.SmartMarkerStyle;
                }
                else
                {
                    markediting = MARKTYPE.CallOut;
                    ChartMarkerStyleDropDown.SelectedIndex = (int)App.LO.ChartOptions.CallOutMarkerStyle;
                }
            }
            //all others
            else
            {
                //modify the labels
                ChartMarkerStyleLabel.Text = InternalConstants.ResM.GetString(InternalConstants.MarkerStyleAppliesToReadings);
                //show COntrols if the marker style setting is enabled for the selected setting else hide them
                if (RowType == InternalConstants.MinMarkerEnabled 
                    || RowType == InternalConstants.MaxMarkerEnabled
                    || RowType == InternalConstants.StartMarkerEnabled
                    || RowType == InternalConstants.HighAlarmMarkerEnabled
                    || RowType == InternalConstants.SecondHighAlarmMarkerEnabled
                    || RowType == InternalConstants.LowAlarmMarkerEnabled)
                {
                    //view controls
                    ChartMarkerStyleDropDown.Visible = true;
                    ChartMarkerSizeDropDown.Visible = true;
                    MarkerStyleImage.Visible = true;

                    // The Reading cell value is used as a colour index. Convert.ToInt32 turns a
                    // null value into 0.
                    currentmarkercolor = Colors.GetColor(
                        Convert.ToInt32(DefaultChartOptionsGrid.Rows[e.RowIndex].Cells[(int)SettingsGridColumns.Reading].Value));
                    //minimum markers inherit color from this collection so show them the same color as the reading colors.
                    if (RowType == InternalConstants.MinMarkerEnabled)
                    {
                        // Runs after the colour from the Reading cell so that it wins. Min and Max
                        // take the chart colour label colours instead.
                        currentmarkercolor = ChartColorLabel1.ForeColor;
                    }
                    if (RowType == InternalConstants.MaxMarkerEnabled)
                    {
                        currentmarkercolor = ChartColorLabel2.ForeColor;
                    }
                    ShowMarkerColor();
                }
                else
                {
                    //hide them
                    MarkerStyleImage.Visible = false;
                    // Rows that hide the controls keep Alarm, because none of the per-type blocks
                    // below match them.
                    markediting = MARKTYPE.Alarm;
                    ChartMarkerStyleDropDown.Visible = false;
                    ChartMarkerSizeDropDown.Visible = false;
                    currentmarkercolor = Color.Black;
                }
                //Populate dropdowns

                if (RowType == InternalConstants.MinMarkerEnabled)
                {
                    markediting = MARKTYPE.Min;
                    SelectMarkerStyle(App.LO.ChartOptions.MinMarkerStyle);
                    // Maps a stored size to a dropdown index. Size 8 gives 0, 10 gives 1, 12 gives
                    // 2. Integer division rounds odd sizes down (9 gives 0), and any size below 8
                    // gives a negative index.
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.MinMarkerSize - 6) / 2 - 1;
                }
                if (RowType == InternalConstants.MaxMarkerEnabled)
                {
                    markediting = MARKTYPE.Max;
                    SelectMarkerStyle(App.LO.ChartOptions.MaxMarkerStyle);
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.MaxMarkerSize - 6) / 2 - 1;
                }
                if (RowType == InternalConstants.StartMarkerEnabled)
                {
                    markediting = MARKTYPE.Start;
                    SelectMarkerStyle(App.LO.ChartOptions.StartMarkerStyle);
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.StartMarkerSize - 6) / 2 - 1;
                }
                if (RowType == InternalConstants.HighAlarmMarkerEnabled)
                {
                    markediting = MARKTYPE.HighAlarm;
                    SelectMarkerStyle(App.LO.ChartOptions.HighAlarmMarkerStyle);
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.HighAlarmMarkerSize - 6) / 2 - 1;
                }
                if (RowType == InternalConstants.SecondHighAlarmMarkerEnabled)
                {
                    markediting = MARKTYPE.SecondHighAlarm;
                    SelectMarkerStyle(App.LO.ChartOptions.SecondHighAlarmMarkerStyle);
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.SecondHighAlarmMarkerSize - 6) / 2 - 1;
                }
                if (RowType == InternalConstants.LowAlarmMarkerEnabled)
                {
                    markediting = MARKTYPE.LowAlarm;
                    SelectMarkerStyle(App.LO.ChartOptions.LowAlarmMarkerStyle);
                    ChartMarkerSizeDropDown.SelectedIndex = (App.LO.ChartOptions.LowAlarmMarkerSize - 6) / 2 - 1;
                }
            }

            // Runs last in every branch so the preview reads the final marker type, colour and
            // dropdown indexes.
            SetMarkerImage();
        }

        private void OpenColorEditor(int ColorToEdit)
        {
            PaletteEditor editor;
            //get a new palette editor pass it the current color and whats to edit
            if (ColorToEdit == (int)ColorsToEdit.ChartSettingsColors)
            {
                editor = new PaletteEditor(Colors.GetColor(App.LO.BackgroundColor), ColorToEdit);
            }
            else if (ColorToEdit == (int)ColorsToEdit.ChartStatsColors)
            {
                editor = new PaletteEditor(Colors.GetColor(App.LO.StatisticsOptions.Color), ColorToEdit);
            }
            else
            {
                // Any other value indexes ColorArray directly, so it must be a valid index into
                // that array.
                editor = new PaletteEditor(Colors.GetColor(App.LO.ChartOptions.MarkerColors.ColorArray[ColorToEdit]), ColorToEdit);
            }

            // TopMost together with the owner keeps the editor above this form.
            editor.TopMost = true;
            //pass a reference to this modal
            editor.Owner = this;
            //pass the active type which is last used for use in back and forth mode.
            editor.ChartColorEditor.ActiveMode = LastMode;
            //focus the editor
            editor.Focus();
            // Blocks until the editor closes. Nothing else in this method runs after it.
            DialogResult selected = editor.ShowDialog(this);
        }

        /// <summary>
        /// This overload takes a colour index to show and a field name in place of an edit target.
        /// </summary>
        private void OpenColorEditor(int ColorToEdit, string Field)
        {
            //get a new palette editor pass it the current color and whats to edit
            PaletteEditor editor = new PaletteEditor(Colors.GetColor(ColorToEdit), Field);
            editor.TopMost = true;
            //pass a reference to this modal
            editor.Owner = this;
            //pass the active type which is last used for use in back and forth mode.
            editor.ChartColorEditor.ActiveMode = LastMode;
            //focus the editor
            editor.Focus();
            editor.ShowDialog(this);
        }

        private void ResetCurrentDocuments()
        {
            //tell main form to reset the current documents
            ((MainForm)Owner).ResetCurrentChartDocuments(ChartOptionsDocumentReset.Checked,
                rangechange, timezonechange, ChartOptionsDocumentReset.Checked);
        }

        internal void ResetRangeDropDown()
        {
            // rangeindex must be a valid index into Items. Text is copied from that item so the
            // displayed text matches the selection.
            ChartZoomDropdown.SelectedIndex = rangeindex;
            ChartZoomDropdown.Text = ChartZoomDropdown.Items[rangeindex].Text;
        }

        internal void SelectTab(int SelectedTab)
        {
            // SelectedTab must be a valid page index.
            SettingsPages.SelectedPage = SettingsPages.Pages[SelectedTab];
        }

        #endregion
    }
}
