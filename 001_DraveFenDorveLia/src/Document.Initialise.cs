/*
 * Sets up a new document's controls and state, and copies the active view to the clipboard.
 * InitialiseDocument builds the designer controls, applies the main form's scale to the chart
 * cursors, command bar item widths and export options, and resets the reading, zoom and validity
 * fields. Export is given the same Options instance the document keeps, so later changes to
 * Options reach exports. CopyToClipboard chooses its copy routine from the selected tab page,
 * unless annotation is active.
 */
using DraveFen.SDK.ImportExport;
using DraveFen.SDK.DraveFenIO;
using Microsoft.VisualBasic;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic.CompilerServices;
using Telerik.WinControls.UI;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {

        /// <summary>
        /// INITIALIAZE THE DOCUMENT.
        /// </summary>
        private void InitialiseDocument()
        {
            // Must run first, because every later line uses controls that this call creates.
            InitializeComponent();
            LoggerChartView.ChartAreas[InternalConstants.MainArea].CursorX.LineColor = InternalConstants.SelectionColor;
            LoggerChartView.ChartAreas[InternalConstants.MainArea].CursorY.LineColor = InternalConstants.SelectionColor;
            // Read before Options is built, since Options.Scale copies this value further down.
            DocumentScale = (SENSOR_SCALE)MainForm.ScaleValue;
            ProductInfo = new ProductInfo();
            Readings = new DataTable();
            lastpresetreading = 0;
            lastzoomx = 1.0;
            firstzoomedreading = 0;
            lastzoomedreading = 0;
            HasData = false;
            IsValid = false;
            DayRealTime = false;
            ChartRangeSelect.Visible = true;
            int x;
            // Scaled button width, truncated to int; for example, a ScaleValue of 1.5 gives 102
            // and 1.25 gives 85.
            x = (int)(68 * MainForm.ScaleValue);
            // Walks every second item downward from Count-2 to index 4; with 12 items it visits
            // 10, 8, 6 and 4, so the last item, the first four and the odd offsets are never
            // touched.
            for (int n = CommandBarChartControls.Items.Count - 2; n >= 4; n -= 2)
            {
                Telerik.WinControls.UI.RadCommandBarBaseItem y;
                y = CommandBarChartControls.Items[n];
                // Set before the type checks, so even items skipped below are shown in the strip.
                y.VisibleInStrip = true;
                // Exact type comparison, so subclasses of CommandBarHostItem take the else branch
                // instead.
                if (y.GetType() == typeof(Telerik.WinControls.UI.CommandBarHostItem))
                {
                    Telerik.WinControls.UI.CommandBarHostItem u;
                    Telerik.WinControls.UI.RadCheckBox t;
                    u = y as Telerik.WinControls.UI.CommandBarHostItem;
                    if ((object)u != null)
                    {
                        t = u.HostedControl as Telerik.WinControls.UI.RadCheckBox;
                        if ((object)t != null)
                        {
                            if (t.Text.Length > 60)
                            {
                                // Text over 60 characters is cut to 60 and given a suffix from the
                                // string table.
                                t.Text = t.Text.Substring(0, 60) + Singletons.StringTable.GetString(22963);
                            }

                            // Width and minimum width both use the scaled value, and height
                            // follows the host item.
                            t.Size = new Size(x, u.Size.Height);
                            t.TextAlignment = ContentAlignment.MiddleCenter;
                            t.ShowBorder = false;
                            t.MinimumSize = new Size(x, u.Size.Height);
                        }
                    }
                }
                else
                {
                    // Only plain buttons and toggle buttons are resized; any other item type is
                    // left as is.
                    if ((y.GetType() != typeof(Telerik.WinControls.UI.CommandBarButton)) & (y.GetType() != typeof(Telerik.WinControls.UI.CommandBarToggleButton)))
                    {
                        continue;
                    }

                    if (y.Text.Length > 60)
                    {
                        y.Text = y.Text.Substring(0, 60) + Singletons.StringTable.GetString(22963);
                    }

                    y.Size = new Size(x, y.Size.Height);
                }
            }

            // Clearing first means that running this again does not duplicate the three axis
            // entries.
            ChartRangeSelect.Items.Clear();
            ChartRangeSelect.Items.Add(InternalConstants.ResM.GetString("XSecAxis"));
            ChartRangeSelect.Items.Add(InternalConstants.ResM.GetString("XMinAxis"));
            ChartRangeSelect.Items.Add(InternalConstants.ResM.GetString("XHourAxis"));
            Export = new Export();
            Options = new Options();
            Options.Scale = DocumentScale;
            // Export holds a reference to this Options object, not a separate copy.
            Export.Options = Options;
            // Tooltips stay visible for 6000 milliseconds.
            DocTTControl.AutoPopDelay = 6000;
            DocTTControl.ShowAlways = true;
            DocTTControl.OwnerDraw = false;
            MultiSensor = false;
            SensorIndex = 0;
        }

        /// <summary>
        /// Clear the zoom stack
        /// </summary>
        protected override void ClearZoomStack()
        {
            // Throws away all saved zoom states.
            zoomstack.Clear();
        }

        /// <summary>
        /// Copy the contents of the document view to the Windows clipboard
        /// </summary>
        internal void CopyToClipboard()
        {
            // While annotating, only the annotation text is passed to the main form, and no view
            // is copied.
            if (Annotating)
            {
                MainForm.AnnotationCopyText = this.CopyText;
                return;
            }

            // Pages are compared by reference, so if the selected page matches none of these,
            // nothing is copied.
            if ((object)DocumentView.SelectedPage == (object)DocumentChart)
            {
                this.BitmaptoClipboard(LoggerChartView, InternalConstants.DraveFenGraph);
            }
            if ((object)DocumentView.SelectedPage == (object)DocumentData)
            {
                this.CopyAllToClipboard(LoggerDataGrid);
            }
            if ((object)DocumentView.SelectedPage == (object)DocumentDay)
            {
                this.CopyAllToClipboard(LoggerDaysGrid);
            }
            if ((object)DocumentView.SelectedPage == (object)DocumentSummary)
            {
                // The summary grid goes through CopyAllRows, while the other grids use
                // CopyAllToClipboard.
                this.CopyAllRows(LoggerStatisticsGrid);
            }
            if ((object)DocumentView.SelectedPage == (object)DocumentDayChart)
            {
                this.BitmaptoClipboard(DayChartView, InternalConstants.DraveFenDayGraph);
            }
        }
    }
}
