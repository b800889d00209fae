/*
 * Builds the chart's right-click menu by creating ToolStripMenuItems, each wired to a Document
 * click handler, and appending them in a fixed order to LoggerChartView.ContextMenuStrip. Item
 * labels come from two sources: the form's ComponentResourceManager, using keys ending in ".Text",
 * and InternalConstants.ResM, using bare keys. Most toggle items take their starting tick from
 * GraphOptions, so the menu matches the options in force when AddMenuItems runs. Two zoom commands
 * are added only when HasMarks(true) returns true, and that changes the position of every item
 * appended after them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Windows;

namespace DraveFen.DorveLia
{
	public partial class Document : DocumentBase
	{
        /// <summary>
        /// Appends to whatever the strip already holds and removes nothing first. The fixed indexes
        /// used below only point at the intended items if the strip is empty on entry.
        /// </summary>
        private void AddMenuItems()
        {
            //Right Click menu to chart
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Document));

            // Each item gets a Name that does not depend on the localized label. Enabled is set to
            // true explicitly, which is also the ToolStripMenuItem default.
            ToolStripMenuItem chartCopy = new ToolStripMenuItem(InternalConstants.ResM.GetString("chartCopy"), null, new EventHandler(ChartCopy));
            chartCopy.Name = "chartCopy";
            chartCopy.Enabled = true;
            ToolStripMenuItem chartDisplayAnnotationsMenuItem = new ToolStripMenuItem(resources.GetString("chartDisplayAnnotationsMenuItem.Text"), null, new EventHandler(ChartControlAnnotate_Click));
            chartDisplayAnnotationsMenuItem.Name = "chartDisplayAnnotationsMenuItem";
            chartDisplayAnnotationsMenuItem.Enabled = true;
            ToolStripMenuItem chartDeleteAnnotationMenuItem = new ToolStripMenuItem(InternalConstants.ResM.GetString("chartDeleteAnnotationMenuItem"), null, new EventHandler(DeleteAnnotation));
            chartDeleteAnnotationMenuItem.Name = "chartDeleteAnnotationMenuItem";
            chartDeleteAnnotationMenuItem.Enabled = true;
            ToolStripMenuItem chartSelectAllMenuItem = new ToolStripMenuItem(InternalConstants.ResM.GetString("chartSelectAllMenuItem"), null, new EventHandler(SelectAll));
            chartSelectAllMenuItem.Name = "chartSelectAllMenuItem";
            chartSelectAllMenuItem.Enabled = true;
            ToolStripMenuItem chartZoomOutMenuItem = new ToolStripMenuItem(resources.GetString("chartZoomOutMenuItem.Text"), null, new EventHandler(ChartControlZoomOut_Click));
            chartZoomOutMenuItem.Name = "chartZoomOutMenuItem";
            chartZoomOutMenuItem.Enabled = true;
            ToolStripMenuItem chartZoomReadingMenuItem = new ToolStripMenuItem(resources.GetString("zoomReadingMenuItem.Text"), null, new EventHandler(ChartControlZoomReadings_Click));
            chartZoomReadingMenuItem.Name = "chartZoomReadingMenuItem";
            chartZoomReadingMenuItem.Enabled = true;

            ToolStripMenuItem chartManualScaleMenuItem = new ToolStripMenuItem(resources.GetString("chartManualScaleMenuItem.Text"), null, new EventHandler(ChartControlManualScale_Click));
            chartManualScaleMenuItem.Name = "chartManualScaleMenuItem";
            chartManualScaleMenuItem.Enabled = true;
            ToolStripMenuItem chartZoomMarksMenuItem = new ToolStripMenuItem(InternalConstants.ResM.GetString("chartZoomMarksMenuItem"), null, new EventHandler(ChartControlZoomMarks_Click));
            chartZoomMarksMenuItem.Name = "chartZoomMarksMenuItem";
            chartZoomMarksMenuItem.Enabled = true;
            ToolStripMenuItem chartZoomInspectionLast = new ToolStripMenuItem(InternalConstants.ResM.GetString("chartZoomInspectionLast"), null, new EventHandler(ZoomInspectionLast_Click));
            chartZoomInspectionLast.Name = "chartZoomInspectionLast";
            chartZoomInspectionLast.Enabled = true;
            ToolStripMenuItem showAnnotationsOnGraphMenuItem = new ToolStripMenuItem(resources.GetString("chartAnnotationsMenuItem.Text"), null, new EventHandler(ChartControlAnnotations_Click));
            // This item always starts ticked, whatever the options say. The toggles below instead
            // copy their starting state from GraphOptions.
            showAnnotationsOnGraphMenuItem.Checked = true;
            showAnnotationsOnGraphMenuItem.Name = "showAnnotationsOnGraphMenuItem";

            ToolStripMenuItem chartInspectionsMenuItem = new ToolStripMenuItem(resources.GetString("chartInspectionsMenuItem.Text"), null, new EventHandler(ChartControlInspectionMarks_Click));
            // Checked sets only the initial tick. CheckOnClick is left at its default of false, so
            // the tick changes after a click only if the handler itself updates it.
            chartInspectionsMenuItem.Checked = GraphOptions.ShowInspectionMarks;
            chartInspectionsMenuItem.Name = "chartInspectionsMenuItem";

            ToolStripMenuItem chartTempsMenuItem = new ToolStripMenuItem(resources.GetString("chartTempsMenuItem.Text"), null, new EventHandler(ChartControlTempMarks_Click));
            chartTempsMenuItem.Checked = GraphOptions.ShowReadingsThermometer;
            chartTempsMenuItem.Name = "chartTempsMenuItem";

            ToolStripMenuItem chartDownloadsMenuItem = new ToolStripMenuItem(resources.GetString("chartDownloadsMenuItem.Text"), null, new EventHandler(ChartControlDownloadMarks_Click));
            // Like the other toggles, the state comes from the named GraphOptions property even
            // where that property's name differs from the item's.
            chartDownloadsMenuItem.Checked = GraphOptions.ShowDeleteDownloadMark;
            chartDownloadsMenuItem.Name = "chartDownloadsMenuItem";

            ToolStripMenuItem chartPausesMenuItem = new ToolStripMenuItem(resources.GetString("chartPausesMenuItem.Text"), null, new EventHandler(ChartControlPauseMarks_Click));
            chartPausesMenuItem.Checked = GraphOptions.ShowAlarmArea;
            chartPausesMenuItem.Name = "chartPausesMenuItem";

            ToolStripMenuItem chartXGridsMenuItem = new ToolStripMenuItem(resources.GetString("chartXGridsMenuItem.Text"), null, new EventHandler(ChartControlXGrids_Click));
            chartXGridsMenuItem.Checked = GraphOptions.ShowXGrid;
            chartXGridsMenuItem.Name = "chartXGridsMenuItem";

            ToolStripMenuItem chartYGridsMenuItem = new ToolStripMenuItem(resources.GetString("chartYGridsMenuItem.Text"), null, new EventHandler(ChartControlYGrids_Click));
            chartYGridsMenuItem.Checked = GraphOptions.ShowYGrid;
            chartYGridsMenuItem.Name = "chartYGridsMenuItem";

            ToolStripMenuItem chartValidatedMenuItem = new ToolStripMenuItem(resources.GetString("chartValidatedMenuItem.Text"), null, new EventHandler(ChartControlValidated_Click));
            chartValidatedMenuItem.Checked = GraphOptions.ShowMinMaxMean;
            chartValidatedMenuItem.Name = "chartValidatedMenuItem";

            ToolStripMenuItem chartAboveAlertMenuItem = new ToolStripMenuItem(resources.GetString("chartHighLimitAreaMenuItem.Text"), null, new EventHandler(ChartControlAboveAlert_Click));
            chartAboveAlertMenuItem.Checked = GraphOptions.ShowHighLimitArea;
            chartAboveAlertMenuItem.Name = "chartAboveAlertMenuItem";

            ToolStripMenuItem chartNonAlertMenuItem = new ToolStripMenuItem(resources.GetString("chartNormalAreaMenuItem.Text"), null, new EventHandler(ChartControlNonAlert_Click));
            chartNonAlertMenuItem.Checked = GraphOptions.ShowNormalArea;
            chartNonAlertMenuItem.Name = "chartNonAlertMenuItem";

            ToolStripMenuItem chartBelowAlertMenuItem = new ToolStripMenuItem(resources.GetString("chartLowLimitAreaMenuItem.Text"), null, new EventHandler(ChartControlBelowAlert_Click));
            chartBelowAlertMenuItem.Checked = GraphOptions.ShowLowLimitArea;
            chartBelowAlertMenuItem.Name = "chartBelowAlertMenuItem";

            LoggerChartView.ContextMenuStrip.Items.Add(chartCopy);
            LoggerChartView.ContextMenuStrip.Items.Add(chartDisplayAnnotationsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartDeleteAnnotationMenuItem);
            // With an empty strip, the items so far sit at index 0 (copy), 1 (display annotations)
            // and 2 (delete annotation). So this makes the delete item visible.
            LoggerChartView.ContextMenuStrip.Items[2].Visible = true;
            LoggerChartView.ContextMenuStrip.Items.Add(chartSelectAllMenuItem);
            // Index 3 is the select-all item that was just added, again assuming the strip started
            // empty.
            LoggerChartView.ContextMenuStrip.Items[3].Visible = true;
            // Passing "-" to Items.Add makes the ToolStrip create a ToolStripSeparator rather than
            // a menu item labelled with a dash.
            LoggerChartView.ContextMenuStrip.Items.Add("-");
            LoggerChartView.ContextMenuStrip.Items.Add(chartZoomOutMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartZoomReadingMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartManualScaleMenuItem);
            // When HasMarks(true) is false, both this separator and the two mark-zoom items are
            // skipped. The menu then goes straight from manual scale to the separator that opens
            // the display toggles. Because this group is optional, later items have no fixed
            // index.
            if (HasMarks(true))
            {
                LoggerChartView.ContextMenuStrip.Items.Add("-");
                LoggerChartView.ContextMenuStrip.Items.Add(chartZoomMarksMenuItem);
                LoggerChartView.ContextMenuStrip.Items.Add(chartZoomInspectionLast);
            }

            // This separator opens the display toggles: annotations, inspections, temperatures,
            // downloads and pauses. Each one reflects a GraphOptions flag, apart from annotations.
            LoggerChartView.ContextMenuStrip.Items.Add("-");
            LoggerChartView.ContextMenuStrip.Items.Add(showAnnotationsOnGraphMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartInspectionsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartTempsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartDownloadsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartPausesMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add("-");
            // The grid toggles form their own group, taking their starting state from ShowXGrid
            // and ShowYGrid.
            LoggerChartView.ContextMenuStrip.Items.Add(chartXGridsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartYGridsMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add("-");
            // This item stands alone between separators, and its tick comes from
            // GraphOptions.ShowMinMaxMean.
            LoggerChartView.ContextMenuStrip.Items.Add(chartValidatedMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add("-");
            // These three items cover the above, normal and below areas. Their labels come from
            // the high, normal and low limit-area resource keys, and their ticks from
            // ShowHighLimitArea, ShowNormalArea and ShowLowLimitArea.
            LoggerChartView.ContextMenuStrip.Items.Add(chartAboveAlertMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartNonAlertMenuItem);
            LoggerChartView.ContextMenuStrip.Items.Add(chartBelowAlertMenuItem);
            // The strip always ends with this separator. Anything appended by other code after
            // AddMenuItems returns will therefore appear below a divider.
            LoggerChartView.ContextMenuStrip.Items.Add("-");
        }
    }
}
