using Google.Apis.Gmail.v1;
using DraveFen.SDK.DraveFenIO;
using System;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace DraveFen.DorveLia
{
  public partial class Document : DocumentBase
  {

    // Runs the chart range time selector.
    private void ChartRangeSelect_SelectedIndexChanged(object Sender, PositionChangedEventArgs e)
    {

      // ChartRange takes the new SelectedIndex before the redraw below, so it works from the
      // range chosen by this change. The popup close and the range update run even when
      // rangeselectactive is false.
      ChartRange = ChartRangeSelect.SelectedIndex;
      if ( rangeselectactive )
      {
        // Show the busy cursor while the chart is redrawn.

        Cursor = Cursors.WaitCursor;

        // Reset the chart view in the Reset Zoom event.

        LoggerChartView.ChartAreas[0].RecalculateAxesScale();

        // Define axis psitions.

        ChartXaxis_ResetZoom(this, ChartRange != ChartTimeRanges.OneDay);
        ChartYaxis_ResetZoom(this, ChartRange != ChartTimeRanges.Always, ChartRange != ChartTimeRanges.Always);
        ChartAlarmArea_ResetZoom(this, ChartRange != ChartTimeRanges.Always);
        ChartYaxis_ResetZoom(this, ChartRange != ChartTimeRanges.Always, ChartRange != ChartTimeRanges.Always);
        ChartXaxis_ScrollResize(this, ChartRange != ChartTimeRanges.Always);

        // Scroll the chart view to accomodate the visible area.

        Chart_Scroll(this);

        // Save the visible area in the chart area.

        ChartArea ChartArea = LoggerChartView.ChartAreas[0];
        // These values are read after Chart_Scroll so they hold the final scrolled view, not the
        // view right after the zoom reset.
        ViewXmin = ChartArea.AxisX.ScaleView.ViewMinimum;
        ViewXmax = ChartArea.AxisX.ScaleView.ViewMaximum;
        ViewYmin = ChartArea.AxisY.ScaleView.ViewMinimum;
        ViewYmax = ChartArea.AxisY.ScaleView.ViewMaximum;
        LoggerChartView.Invalidate();

        // Hide RH label if single light logger and always show.

        ChartSpot1_ShowRH(this, (ChartRange != ChartTimeRanges.Always) || (string.CompareOrdinal(ProductInfo.ProductID, PRODUCT_IDS.L32H) > 0) || Indicator);

        // Resets the expand/collapse Data Table button.

        if ( DocumentView.SelectedPage == DocumentData )
        {
          DataTableSize_Expand(this, (ChartRange != ChartTimeRanges.Always) && (ChartRange != ChartTimeRanges.OneDay), 
                               ChartRange != ChartTimeRanges.Always);
        }
        Cursor = Cursors.Default;
      }

      // Collapse the range select group.

      ChartRangeSelect.DropDownListElement.ClosePopup(RadPopupCloseReason.CloseCalled);

      // Apply the chosen range selection.

      ChartRange = ChartRangeSelect.SelectedIndex;

      // Allow/block the report page selector.

      if ( ChartRange == ChartTimeRanges.Always )
      {
        // Returning here also skips the product check below.
        DocumentReport.Item.Visibility = ElementVisibility.Hidden;          // allow selection of Chart only
        return;
      }
      // When neither condition holds, the report page keeps whatever visibility it already had.
      if ( ( string.CompareOrdinal(ProductInfo.ProductID, PRODUCT_IDS.L32H) > 0 ) || Indicator )        // T12 or inline events logger indicator
      {
        DocumentReport.Item.Visibility = ElementVisibility.Visible;         // allow selection of Report only
        return;
      }
    }

    // Adjust chart display.

    private void ChartResize(object Sender, EventArgs e)
    {

      // Necessary for small viewports.

      if ( firstchart )
      {

        // Resize the chart to the keeper panel size, its parent.

        LoggerChartView.Size = ChartAreaPanel.Size;

        // Make sure it is docked inside the keeper panel.

        LoggerChartView.Dock = ChartAreaPanel.Dock;

        // Cleared so the size and dock are copied on the first resize only. Later resizes follow
        // the dock.
        firstchart = false;
      }
    }

    // Gets whether the document has marks.

    internal bool HasMarks(bool Any = false)
    {

      // Has permanent marks.

      if ( Any )
      {
        // Readings are checked in order. Deleted or invalid readings are skipped, and the first
        // marked one decides the result. Later readings are not examined.
        foreach ( SensorReading Reading in ProductInfo.Readings )
        {

          // Deleted mark.

          if ( Bit.IsSet(Reading.ReadingAttributes, READING_ATTRIBUTES.RESERVED_NOT_READING) ||
               Bit.IsSet(Reading.ReadingAttributes, READING_ATTRIBUTES.INVALID) )
          {
            continue;                                           // ignore
          }

          // Sensor value mark bit.

          if ( Bit.IsSet(Reading.ReadingAttributes, READING_ATTRIBUTES.EVENT_MARKED | READING_ATTRIBUTES.EVENT_MARKED) )
          {
            return true;                                        // set
          }
        }
        return false;                                           // not set
      }

      // Has dialog box marks.
      return false;
    }

    // Attempts to close the document.

    internal SAVE_RESULT ModifiedCancel(ref string SavedDocument, bool NoCancel = false)
    {

      // Cancel an opperation.

      if ( Modified )
      {
        return ProcessAutoSave(ref SavedDocument, NoCancel ? false : true);
      }
      // An unmodified document returns Cancel without reaching the save prompt.
      return SAVE_RESULT.NOTSAVED;
    }

    // Runs when the Analyzer form opens.

    private void Document_Load(object Sender, EventArgs e)
    {
      DialogBox DialogBox;

      // Inline events logger not supported.

      if ( !Indicator )
      {
        // Inside this branch Indicator is false, so only the product ID decides the first
        // argument.
        DataTableSize_Expand(this, ( string.CompareOrdinal(ProductInfo.ProductID, PRODUCT_IDS.L32H) <= 0 ) || Indicator, false);
        ReportBegin(this);
        UpdateTimeStampForFahrenheit(this);
        ChartXaxis_ResetZoom(this, true);
        CurrentStatisticsUnits(this, LoggerChartView);
        CompareStatisticsUnits(this);
        ChartReadingsFormating(this);
        ChartXaxis_ScrollResize(this, true);
        FormatChanging(this);
        DefineGraph(this, LoggerChartView);

        // Do analysis on initial open.

        if ( ( !Loaded ) && ( FileType == FILE_TYPE.ANALYZER ) )
        {
          // This runs only on the first load of an analyzer file. The fourth child of the
          // annotations root is read and decompressed as the analysis data.
          string AnalysisData = Cryptographics.Decompress(
            ((XmlElement)xmlannotations.DocumentElement).ChildNodes[3].InnerText);

          if ( !SDK.DraveFenIOLib64.FullscaleMarkers(ref LoggerChartView, xmlannotations, AnalysisData) )
          {
            // Flagged as modified so that closing the document goes through the save prompt in
            // ModifiedCancel.
            Modified = true;

            // The chart axis lengths don't match the reading count, which usually means 
            // the chart axis have not been updated for any analysis tags added by 
            // previous analyzer releases, or some other error like the chart axis were
            // erroneously altered manually.

            DialogBox = new DialogBox(InternalConstants.ResM.GetString(InternalConstants.SYSTEM_ERR_030),
              InternalConstants.ResM.GetString(InternalConstants.SYSTEM_ERR_017), MessageBoxButtons.OK, RadMessageIcon.Error,
              HelpTopic: HELP_TOPICS.SYSTEM_ERROR_ANALYZER_CHART_INVALID, ShowHelpbutton: false);

            // Do not open the file.

            DialogBox.ShowDialog(this);
            DialogBox.Dispose();
          }
        }

        ChartControlsPanel.ExpandDirection = RadDirection.Right;
		ChartControlsPanel.CollapsedElement.Visibility = ElementVisibility.Visible;
		ChartControlsPanel.ExpandedPanel.Visibility = ElementVisibility.Visible;

        // For L8C the panel is expanded while Control_SizeChanged runs, then collapsed again.
        // Layout is worked out with the expanded panel, but the panel ends collapsed.
        if ( ProductInfo.ProductID == PRODUCT_IDS.L8C )
        {
          ChartControlsPanel.Collapsed = false;
          ChartResize(null, EventArgs.Empty);
          ChartControlsPanel.Collapsed = true;
        }
      }

      // Prevents mouse scroll zoom on the chart.

      DocumentMouseDisable(this, DocumentView);

      // Ensures the chart labels have been fully initiated.

      foreach ( Annotation Annotation in LoggerChartView.Annotations )
      {
        // Every annotation is shown and sized relative to the chart. Only text annotations are
        // made multiline.
        Annotation.Visible = true;
        Annotation.IsSizeAlwaysRelative = true;
        if ( Annotation is TextAnnotation TextLabel ) TextLabel.IsMultiline = true;
      }

      // Loaded.

      Loaded = true;
    }

    // Handles TabChanging to remove focus from Chart if navigating away.

    private void Document_TabChanging(object Sender, EventArgs e)
    {

      // Leaving the chart may have left it with the focus.  Not removing the focus will cause hot keys to 
      // continue to fire the chart back/forward/zoom methods, which will cause a crash.

      if ( DocumentView.SelectedPage == DocumentChart )
      {
        // Any exception from ChartFocus is swallowed, so a tab change always goes ahead.
        try
        {
          ChartFocus(this, LoggerChartView, "GainFocus");
        }
        catch { }
      }
    }
  }
}
