/*
 * Opens a custom-scale dialog loaded with the chart's current time and axis ranges, then, when
 * asked, re-zooms this chart to the selected inspection section. ZoomCustom takes a time window
 * from ChartRangeSelect and passes it, along with the Y-axis limits, to CustomScale. After the
 * dialog closes it redraws only when manualscale is set and the dialog was not applied to all
 * charts. A separate click handler zooms to the last inspection and, only when zoomstack is empty,
 * recomputes statistics for the visible interval.
 */
using System;
using System.Linq;
using System.Management;

using System.Security.Principal;
using System.Security.Cryptography;
using System.Security;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.Odbc;
using Microsoft.Win32;

using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        void ZoomCustom()
        {
            CustomScale CSForm = null;
            CSForm = new CustomScale(false, HasHumidity, false);
            //register plot control with customscale dialog
            CSForm.AddChartInfo(this);
            DateTime currmin, currmax;
            // Index 0 spans every reading, index 1 starts after the prestart readings, and any
            // other index covers only the prestart readings. For example, with 10 rows and
            // NumPrestartReadings of 3, index 1 gives rows 3 to 9 and index 2 gives rows 0 to 2.
            if (ChartRangeSelect.SelectedIndex == 0)
            {
                currmin = (DateTime)Readings.Rows[0][0];
                currmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1][0];
            }
            else if (ChartRangeSelect.SelectedIndex == 1)
            {
                currmin = (DateTime)Readings.Rows[(int)ProductInfo.NumPrestartReadings][0];
                currmax = (DateTime)Readings.Rows[Readings.Rows.Count - 1][0];
            }
            else
            {
                currmin = (DateTime)Readings.Rows[0][0];
                currmax = (DateTime)Readings.Rows[(int)ProductInfo.NumPrestartReadings - 1][0];
            }
            DateTime newMin, newMax;
            // For an inspectable document with charted rows, the dialog starts from the visible X
            // view. Its limits are converted from OLE Automation dates and snapped to nearest
            // readings, with the first reading's time passed alongside. Otherwise the selected
            // range is used unchanged.
            if(CommonMembers.IsInspectable(this))
            {
                if(charttable.Rows.Count > 0)
                {
                    newMin = CommonMembers.GetNearestReading((DateTime)Readings.Rows[0][0],
                           DateTime.FromOADate(LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMinimum));
                    newMax = CommonMembers.GetNearestReading((DateTime)Readings.Rows[0][0],
                           DateTime.FromOADate(LoggerChartView.ChartAreas[0].AxisX.ScaleView.ViewMaximum));
                }
                else
                {
                    newMin = currmin;
                    newMax = currmax;
                }  
            }
            else
            {
                newMin = currmin;
                newMax = currmax;
            }
            CSForm.ConfigureMainTicks();
            // The current range goes in maximum first, then minimum, while the new range goes in
            // minimum first, then maximum.
            CSForm.ConfigureMinMax(currmax, currmin, newMin, newMax, (int)loginterval,
                CommonMembers.TempUnits(ProductInfo));

            CSForm.ConfigureTempRange(LoggerChartView.ChartAreas[0].AxisY.Maximum,
                LoggerChartView.ChartAreas[0].AxisY.Minimum);
            // With zoom entries, the temperature and humidity tick setup uses the scale view
            // limits and flags this with true. Without them, it uses the full axis limits and
            // false.
            if(zoomstack.Count > 0)
            {
                CSForm.ConfigureTempTicks(LoggerChartView.ChartAreas[0].AxisY.ScaleView.ViewMinimum,
                    LoggerChartView.ChartAreas[0].AxisY.ScaleView.ViewMaximum, true);
                if (HasHumidity)
                {
                    CSForm.ConfigureHumTicks(LoggerChartView.ChartAreas[0].AxisY2.ScaleView.ViewMinimum,
                    LoggerChartView.ChartAreas[0].AxisY2.ScaleView.ViewMaximum);
                }
            }
            else
            {
                CSForm.ConfigureTempTicks(LoggerChartView.ChartAreas[0].AxisY.Minimum,
                    LoggerChartView.ChartAreas[0].AxisY.Maximum, false);
                if (HasHumidity)
                {
                    CSForm.ConfigureHumTicks(LoggerChartView.ChartAreas[0].AxisY2.Minimum,
                    LoggerChartView.ChartAreas[0].AxisY2.Maximum);
                }
            }
            DialogResult test = CSForm.ShowDialog();

            // Only this chart is redrawn, and only when manualscale is set and the dialog was not
            // applied to all charts.
            if ((manualscale) && (!CSForm.ApplyToAllCharts))
            {
                markzoom = true;
                this.Cursor = Cursors.WaitCursor;
                LoggerChartView.SuspendLayout();
                
                // These three checks are separate ifs, and each one calls GetCurrInspectionIndex
                // again. So if a zoom call changes the current index, a later branch can also run.
                if (GetCurrInspectionIndex() == PrevInspectionIndex)
                {
                    ZoomPreviousMark();
                }
                if (GetCurrInspectionIndex() == CurrInspectionIndex)
                {
                    ZoomInspectionLast(false, false);
                }
                if (GetCurrInspectionIndex() == NextInspectionIndex)
                {
                    ZoomNextMark();
                }

                // Appearance is reset and the chart refreshed while layout is still suspended.
                // Layout resumes only after that.
                SetChartAppearance();
                LoggerChartView.RefreshChart();
                LoggerChartView.ResumeLayout();

                // Clearing manualscale keeps a later call from reapplying this scale.
                manualscale = false;
                this.Cursor = Cursors.Default;
                ((MainForm)Application.OpenForms[0]).UpdateZoomButtons();
            }
        }

        private void ZoomInspectionLast_Click(object Sender, EventArgs e)
        {
            // Clicks are ignored unless the chart page is the one being shown.
            if (DocumentView.SelectedPage != DocumentChart)
                return;

            this.Cursor = Cursors.WaitCursor;
            LoggerChartView.SuspendLayout();

            bool alarms = ZoomInspectionLast(true, false);
            SetLabelsXAxis();
            // SetLabelsXAxis has already rebuilt the X labels by the time labelchange is cleared.
            labelchange = false;
            SetChartAppearance();
            LoggerChartView.ResumeLayout();
            this.Cursor = Cursors.Default;

            if (zoomstack.Count < 1)
            {
                ChartArea area = LoggerChartView.ChartAreas[0];
                // Statistics are calculated from the scale views, not the full axes. The X, Y and
                // Y2 limits are each passed maximum before minimum.
                ChartCallerIO.CalculateStatisticsForInterval(this, area.AxisX.ScaleView.ViewMaximum, area.AxisX.ScaleView.ViewMinimum,
                    area.AxisY.ScaleView.ViewMaximum, area.AxisY.ScaleView.ViewMinimum,
                    area.AxisY2.ScaleView.ViewMaximum, area.AxisY2.ScaleView.ViewMinimum);
            }
        }
    }
}
