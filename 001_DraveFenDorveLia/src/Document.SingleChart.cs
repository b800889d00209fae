/*
 * Builds the single-logger chart on LoggerChartView from the document's Readings table.
 * DrawSingleChart binds the data and configures temperature, humidity and dew-point series, where
 * humidity needs HasHumidity and dew point also needs the ChartOptions setting. It then loads the
 * chart table for the selected range, replaces trailing series with event and data series, and
 * applies zoom and axis settings. Setup that runs only when FirstLoad is true happens at three
 * points: clearing series, crop options, and Y/X axis defaults.
 */
using DraveFen.Utilities;
using System;
using System.Drawing.Imaging;
using System.Dynamic;
using System.Linq;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.Data;
using Telerik.WinControls.Export;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;
using Singletons;

namespace DraveFen.DorveLia
{
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Redraws the chart; pass FirstLoad as true on the first draw so existing series are
        /// cleared and the factory crop, Y-axis and X-axis defaults are applied. Later calls keep
        /// those settings and only rebuild series, data source and axis styling.
        /// </summary>
        void DrawSingleChart(bool FirstLoad = false)
        {
            // Bindings are recreated against Readings on every call, not only on the first load.
            DocumentDataBindings.CreateDataBindings(this, Readings);
            if (FirstLoad) LoggerChartView.Series.Clear();
            // The temperature and dew-point labels carry readingsscale through MessageFormatter;
            // the humidity label below has no scale part.
            string templabel = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringTable.GetString(27034)), StringTable.GetString(27079), readingsscale);
            string humiditylabel = InternalConstants.ResM.GetString(StringTable.GetString(27084));
            string dewpointlabel = MessageFormatter.BuildMessage(InternalConstants.ResM.GetString(StringTable.GetString(27123)), StringTable.GetString(27079), readingsscale);
            // Each data series is named by formatting its own label into the same format string,
            // so a series name changes whenever its label text changes.
            var Celsiusseries = new Series(string.Format(StringTable.GetString(17924), templabel));
            UserChartFormating.SetGraphProperties(Celsiusseries, readingsscale);
            UserChartFormating.SetGraphLegendLabel(Celsiusseries, templabel);
            UserChartFormating.SetGraphVisiblity(Celsiusseries, IntTable.GetEnumValue(22660) != 0);
            UserChartFormating.SetGraphWidth(Celsiusseries, GraphOptions.Width);
            UserChartFormating.SetGraphStyleParam(Celsiusseries, (SeriesChartType)IntTable.GetEnumValue(22664));
            // The temperature, humidity and dew-point series all receive the same colour argument.
            UserChartFormating.SetGraphColor(Celsiusseries, StringTable.GetString(21862));
            UserChartFormating.SetGraphLabelStyle(Celsiusseries, (ChartValueType)IntTable.GetEnumValue(22668));
            UserChartFormating.SetYAxisLabel(Celsiusseries, StringTable.GetString(27144));
            // Both series are always created, but they are configured and inserted only when the
            // HasHumidity conditions below hold.
            var humidseries = new Series(string.Format(StringTable.GetString(17924), humiditylabel));
            var dewpointseries = new Series(string.Format(StringTable.GetString(17924), dewpointlabel));
            if (HasHumidity)
            {
                UserChartFormating.SetGraphProperties(humidseries, humidtyscale);
                UserChartFormating.SetGraphLegendLabel(humidseries, humiditylabel);
                UserChartFormating.SetGraphVisiblity(humidseries, IntTable.GetEnumValue(22672) != 0);
                UserChartFormating.SetGraphWidth(humidseries, GraphOptions.Width);
                UserChartFormating.SetGraphStyleParam(humidseries, (SeriesChartType)IntTable.GetEnumValue(22676));
                UserChartFormating.SetGraphColor(humidseries, StringTable.GetString(21862));
                UserChartFormating.SetGraphLabelStyle(humidseries, (ChartValueType)IntTable.GetEnumValue(22680));
                UserChartFormating.SetYAxisLabel(humidseries, StringTable.GetString(27169));
                // Dew point is set up only when humidity exists and the ChartOptions setting
                // converts to true; the insert further down repeats this same test.
                if (Convert.ToBoolean(Properties.Settings.Default.ChartOptions))
                {
                    UserChartFormating.SetGraphProperties(dewpointseries, readingsscale);
                    UserChartFormating.SetGraphLegendLabel(dewpointseries, dewpointlabel);
                    UserChartFormating.SetGraphVisiblity(dewpointseries, IntTable.GetEnumValue(22684) != 0);
                    UserChartFormating.SetGraphWidth(dewpointseries, GraphOptions.Width);
                    UserChartFormating.SetGraphStyleParam(dewpointseries, (SeriesChartType)IntTable.GetEnumValue(22688));
                    UserChartFormating.SetGraphColor(dewpointseries, StringTable.GetString(21862));
                    UserChartFormating.SetGraphLabelStyle(dewpointseries, (ChartValueType)IntTable.GetEnumValue(22692));
                    UserChartFormating.SetYAxisLabel(dewpointseries, StringTable.GetString(27192));
                }
            }
            if (FirstLoad) UserChartFormating.FactoryCropOptions(this);
            // charttable is kept in a field because the zoom setup below reads its row count.
            charttable = this.GetDataGridTable(ChartRangeSelect.SelectedIndex);
            LoggerChartView.DataSource = charttable;
            // Series are removed from the highest index downward, so each RemoveAt leaves the
            // lower indices still to be visited unchanged.
            for (int i = LoggerChartView.Series.Count - IntTable.GetEnumValue(22696); i > IntTable.GetEnumValue(22704); i -= IntTable.GetEnumValue(22700)) LoggerChartView.Series.RemoveAt(i);
            var eventseries = new Series(StringTable.GetString(221));
            // Event series pass a name string to SetGraphProperties, whereas the data series pass
            // their scale.
            UserChartFormating.SetGraphProperties(eventseries, StringTable.GetString(221));
            UserChartFormating.SetGraphStyleParam(eventseries, (SeriesChartType)IntTable.GetEnumValue(22708));
            UserChartFormating.SetGraphLabelStyle(eventseries, (ChartValueType)IntTable.GetEnumValue(22712));
            UserChartFormating.SetGraphVisiblity(eventseries, IntTable.GetEnumValue(22716) != 0);
            UserChartFormating.SetGraphLegendLabel(eventseries, templabel);
            // With humidity, the labels cross over: the main event series takes the humidity label
            // and moves to the axis type read from the table, while the extra humidity event
            // series takes the temperature label.
            if (HasHumidity)
            {
                var humidityeventseries = new Series(StringTable.GetString(246));
                UserChartFormating.SetGraphProperties(humidityeventseries, StringTable.GetString(246));
                UserChartFormating.SetGraphStyleParam(humidityeventseries, (SeriesChartType)IntTable.GetEnumValue(22720));
                UserChartFormating.SetGraphLabelStyle(humidityeventseries, (ChartValueType)IntTable.GetEnumValue(22724));
                UserChartFormating.SetGraphVisiblity(humidityeventseries, IntTable.GetEnumValue(22728) != 0);
                eventseries.YAxisType = (AxisType)IntTable.GetEnumValue(22732);
                UserChartFormating.SetGraphLegendLabel(eventseries, humiditylabel);
                UserChartFormating.SetGraphLegendLabel(humidityeventseries, templabel);
                // Inserts happen in a fixed order: humidity events, events, temperature, humidity,
                // dew point. Each Insert shifts the series after it, so reordering these calls
                // changes final positions.
                LoggerChartView.Series.Insert(IntTable.GetEnumValue(22736), humidityeventseries);
            }
            LoggerChartView.Series.Insert(IntTable.GetEnumValue(22740), eventseries);
            LoggerChartView.Series.Insert(IntTable.GetEnumValue(22744), Celsiusseries);
            if (HasHumidity)
            {
                LoggerChartView.Series.Insert(IntTable.GetEnumValue(22748), humidseries);
                if (Convert.ToBoolean(Properties.Settings.Default.ChartOptions))
                {
                    LoggerChartView.Series.Insert(IntTable.GetEnumValue(22752), dewpointseries);
                }
            }
            var chartArea = LoggerChartView.ChartAreas[IntTable.GetEnumValue(22756)];
            UserChartFormating.SetChartState(this, IntTable.GetEnumValue(22760) != 0);
            // Drag-and-zoom setup runs only while the document is not yet Loaded and a stored zoom
            // exists, using the row count of the freshly loaded chart table.
            if (xmlchartzoom != null && !Loaded)
            {
                UserChartFormating.SetDragAndZoom(this, charttable.Rows.Count);
            }
            if (DocumentName.IndexOf(StringTable.GetString(27209)) != IntTable.GetEnumValue(22764) && !Loaded)
            {
                int startZoom, endZoom;
                // Zoom bounds are minute offsets from a timestamp in Readings. The cell must hold
                // a DateTime, or the cast throws. An empty table makes the row lookup throw.
                TimeSpan ts = LTHandle.selectionStart - (DateTime)Readings.Rows[IntTable.GetEnumValue(22768)][IntTable.GetEnumValue(22772)];
                // The int cast truncates toward zero. For example, a start of 10:30:45 against a
                // row time of 10:00:00 gives 30.75 minutes, which becomes 30.
                startZoom = (int)ts.TotalMinutes;
                ts = LTHandle.selectionEnd - (DateTime)Readings.Rows[IntTable.GetEnumValue(22776)][IntTable.GetEnumValue(22780)];
                endZoom = (int)ts.TotalMinutes;
                chartArea.AxisX.ScaleView.Zoom(startZoom, endZoom);
                IsZoomed = IntTable.GetEnumValue(22784) != 0;
                // Called after zooming, so it receives the full X range together with the Y and Y2
                // ranges currently in view.
                UserChartFormating.SetAmountForScrollBar(this,
                    chartArea.AxisX.Minimum,
                    chartArea.AxisX.Maximum,
                    chartArea.AxisY.ScaleView.ViewMinimum,
                    chartArea.AxisY.ScaleView.ViewMaximum,
                    chartArea.AxisY2.ScaleView.ViewMinimum,
                    chartArea.AxisY2.ScaleView.ViewMaximum);
                zoomedload = IntTable.GetEnumValue(22788) != 0;
            }
            // The series at the table-given index gets a different axis type depending on whether
            // humidity exists.
            if (HasHumidity)
            {
                LoggerChartView.Series[IntTable.GetEnumValue(22792)].YAxisType = (AxisType)IntTable.GetEnumValue(22796);
            }
            else
            {
                LoggerChartView.Series[IntTable.GetEnumValue(22800)].YAxisType = (AxisType)IntTable.GetEnumValue(22804);
                chartArea.AxisY2.Enabled = (AxisEnabled)IntTable.GetEnumValue(22808);
            }
            if (!HasHumidity)
            {
                // Without humidity, AxisY2.Enabled keeps this value, which is assigned after the
                // one in the else branch above.
                chartArea.AxisY2.Enabled = (AxisEnabled)IntTable.GetEnumValue(22812);
            }
            if (FirstLoad) UserChartFormating.FactoryYAxis(this);
            // Interval modes and label styling are reapplied on every call, so they override
            // whatever FactoryYAxis set on the first load.
            chartArea.AxisX.IntervalAutoMode = (IntervalAutoMode)IntTable.GetEnumValue(22816);
            chartArea.AxisY.IntervalAutoMode = (IntervalAutoMode)IntTable.GetEnumValue(22820);
            chartArea.AxisY2.IntervalAutoMode = (IntervalAutoMode)IntTable.GetEnumValue(22824);
            chartArea.AxisX.IsMarginVisible = IntTable.GetEnumValue(22828) != 0;
            chartArea.AxisX.IsStartedFromZero = IntTable.GetEnumValue(22832) != 0;
            chartArea.AxisX.LabelStyle.Enabled = IntTable.GetEnumValue(22836) != 0;
            chartArea.AxisX.IsLabelAutoFit = IntTable.GetEnumValue(22840) != 0;
            chartArea.AxisX.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;
            chartArea.AxisY.IsStartedFromZero = IntTable.GetEnumValue(22844) != 0;
            chartArea.AxisY.LabelStyle.Enabled = IntTable.GetEnumValue(22848) != 0;
            chartArea.AxisY.IsLabelAutoFit = IntTable.GetEnumValue(22852) != 0;
            chartArea.AxisY.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;
            chartArea.AxisY2.IsStartedFromZero = IntTable.GetEnumValue(22856) != 0;
            chartArea.AxisY2.LabelStyle.Enabled = IntTable.GetEnumValue(22860) != 0;
            chartArea.AxisY2.IsLabelAutoFit = IntTable.GetEnumValue(22864) != 0;
            chartArea.AxisY2.LabelStyle.ForeColor = InternalConstants.ChartLabelColor;
            // Invalidate queues a repaint. On the first load, SetAxisX runs after it.
            LoggerChartView.Invalidate();
            if (FirstLoad) UserChartFormating.SetAxisX(this);
        }
    }
}
