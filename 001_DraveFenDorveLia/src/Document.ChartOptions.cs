/*
 * Prepares the chart-options strip of the command bar to match the current graph settings and then
 * shows it. For the zh-CN culture it first lines up twelve option controls in one column at x =
 * 800, keeping each control's own vertical position, and gives them all the same size. It then
 * sets each control's toggle state from the matching GraphOptions flag, except the annotations
 * box, which follows the showannotations field. The strip is made visible only after every state
 * has been set.
 */
using System;
using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Enumerations;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        #region Display Options for the Graph
        /// <summary>
        ///     Show the options for the graph
        /// </summary> 
        private void DisplayChartOptions()
        {
            // Reset old color values.
            CommandBarChartControls.ResetValue(CommandBarStripElement.BackColorProperty);

            // p and s are only given values and used inside the zh-CN branch below.
            Point p;
            Size s;
            if (InternalConstants.Culture.Name == "zh-CN")
            {
                p = new Point();
                s = new Size();
                // Convert.ToInt32(800) is simply 800, so every moved control gets the same left
                // edge.
                p.X = Convert.ToInt32(800);
                // Only the Y value is copied from each control's current location, so the controls
                // keep their vertical order while X is forced to 800.
                Point p2 = ChartControlAnnotationsCheck.Location;
                p.Y = p2.Y;

                // The width comes from the annotations check box and the height from
                // ChartControlAnnotations, a different control. s is computed once and reused for
                // all twelve controls. The annotations box is measured before it is resized, so
                // its own width stays the same.
                s.Width = Convert.ToInt32(ChartControlAnnotationsCheck.Width);
                Size s2 = ChartControlAnnotations.Size;
                s.Height = s2.Height;

                // Point and Size are structs, so each assignment stores a copy. Changing p.Y for
                // the next control does not move a control that has already been placed.
                ChartControlAnnotationsCheck.Location = p;
                ChartControlAnnotationsCheck.Size = s;
                p2 = ChartControlInspectionMarksCheck.Location;
                p.Y = p2.Y;
                ChartControlInspectionMarksCheck.Location = p;
                ChartControlInspectionMarksCheck.Size = s;
                p2 = ChartControlTempMarksCheck.Location;
                p.Y = p2.Y;
                ChartControlTempMarksCheck.Location = p;
                ChartControlTempMarksCheck.Size = s;
                p2 = ChartControlDownloadMarksCheck.Location;
                p.Y = p2.Y;
                ChartControlDownloadMarksCheck.Location = p;
                ChartControlDownloadMarksCheck.Size = s;
                p2 = ChartControlPauseMarksCheck.Location;
                p.Y = p2.Y;
                ChartControlPauseMarksCheck.Location = p;
                ChartControlPauseMarksCheck.Size = s;
                p2 = ChartControlAboveAlertCheck.Location;
                p.Y = p2.Y;
                ChartControlAboveAlertCheck.Location = p;
                ChartControlAboveAlertCheck.Size = s;
                p2 = ChartControlNonAlertCheck.Location;
                p.Y = p2.Y;
                ChartControlNonAlertCheck.Location = p;
                ChartControlNonAlertCheck.Size = s;
                p2 = ChartControlBelowAlertCheck.Location;
                p.Y = p2.Y;
                ChartControlBelowAlertCheck.Location = p;
                ChartControlBelowAlertCheck.Size = s;
                // For the alert range, X grid and Y grid controls, the size is set before the
                // location. Both values are already fixed, so the order makes no difference.
                p2 = ChartControlAlertRange.Location;
                p.Y = p2.Y;
                ChartControlAlertRange.Size = s;
                ChartControlAlertRange.Location = p;
                p2 = ChartControlXGridsCheck.Location;
                p.Y = p2.Y;
                ChartControlXGridsCheck.Size = s;
                ChartControlXGridsCheck.Location = p;
                p2 = ChartControlYGridsCheck.Location;
                p.Y = p2.Y;
                ChartControlYGridsCheck.Size = s;
                ChartControlYGridsCheck.Location = p;
                p2 = ChartControlValidatedCheck.Location;
                p.Y = p2.Y;
                ChartControlValidatedCheck.Location = p;
                ChartControlValidatedCheck.Size = s;

            }
            // Each flag sets both the On and the Off state, so a state left from an earlier
            // display of the strip is always overwritten.
            if (GraphOptions.ShowInspectionMarks)
            {
                ChartControlInspectionMarksCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlInspectionMarksCheck.ToggleState = ToggleState.Off;
            }

            if (GraphOptions.ShowTemperature)
            {
                ChartControlTempMarksCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlTempMarksCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowDownloadMarks)
            {
                ChartControlDownloadMarksCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlDownloadMarksCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowPause)
            {
                ChartControlPauseMarksCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlPauseMarksCheck.ToggleState = ToggleState.Off;
            }
            // The three area flags (high limit, normal, low limit) map to the above-alert,
            // non-alert and below-alert check boxes, in that order.
            if (GraphOptions.ShowHighLimitArea)
            {
                ChartControlAboveAlertCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlAboveAlertCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowNormalArea)
            {
                ChartControlNonAlertCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlNonAlertCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowLowLimitArea)
            {
                ChartControlBelowAlertCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlBelowAlertCheck.ToggleState = ToggleState.Off;
            }
            // GraphOptions.AlarmRange drives the ChartControlAlertRange toggle.
            if (GraphOptions.AlarmRange)
            {
                ChartControlAlertRange.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlAlertRange.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowXGrid)
            {
                ChartControlXGridsCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlXGridsCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowYGrid)
            {
                ChartControlYGridsCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlYGridsCheck.ToggleState = ToggleState.Off;
            }
            if (GraphOptions.ShowValidated)
            {
                ChartControlValidatedCheck.ToggleState = ToggleState.On;
            }
            else
            {
                ChartControlValidatedCheck.ToggleState = ToggleState.Off;
            }


            // Unlike the other options, the annotations state is read from the document's
            // showannotations field instead of GraphOptions.
            if (showannotations == true)
                ChartControlAnnotationsCheck.ToggleState = ToggleState.On;
            else
                ChartControlAnnotationsCheck.ToggleState = ToggleState.Off;

            // This runs last, so the strip appears only after its layout and toggle states are
            // complete.
            CommandBarChartControls.VisibleInCommandBar = true;

        }

        #endregion
    }
}
