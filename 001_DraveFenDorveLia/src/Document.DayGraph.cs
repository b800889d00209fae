/*
 * Builds and draws a per-day chart from the day summary in IsoTagDaySummary. DayChartData turns
 * each DayStats entry into a table row with a day number, an optional converted date and two
 * values rounded to one decimal. DrawDayChart clears DayChartView and builds that table, then
 * creates the line series and binds them to it. The x axis uses dates when FirstDay is set, and
 * day numbers from 1 when it is DateTime.MinValue. The axis range is then fixed, the formatting
 * helpers run and the dayrendered flag is set.
 */
using DraveFen.SDK.DraveFenIO;
using System;
using System.Data;
using System.Windows.Forms.DataVisualization.Charting;

namespace DraveFen.DorveLia
{
    public partial class Document
    {
        private DataTable DayChartData(DataTable Data)
        {
            // Adding columns to a table that already has these names throws, so callers must pass
            // a fresh table.
            var DayColumn = Data.Columns.Add("Day", typeof(int));
            var TimestampOffsetColumn = Data.Columns.Add("TimestampOffset", typeof(DateTime));
            var TemperatureColumn = Data.Columns.Add("Temperature", typeof(double));
            var HumidityColumn = Data.Columns.Add("Humidity", typeof(double));

            for (var i = 0; i < IsoTagDaySummary.DayStats.Count; i++)
            {
                var row = Data.NewRow();
                // Days are numbered from 1, so the entry at index 0 becomes Day 1.
                row[DayColumn] = i + 1;
                // DateTime.MinValue marks an unknown start date, and it is copied through
                // unchanged instead of being offset.
                if (IsoTagDaySummary.FirstDay == DateTime.MinValue)
                {
                    row[TimestampOffsetColumn] = DateTime.MinValue;
                }
                else
                {
                    // Row i is FirstDay plus i whole days, passed through InfoDateConverter with
                    // ProductInfo; for example, i = 2 is two days after FirstDay.
                    row[TimestampOffsetColumn] =
                        InfoDateConverter.Convert(IsoTagDaySummary.FirstDay + TimeSpan.FromDays(i), ProductInfo);
                }
                // Rounded to one decimal place, so 23.46 is stored as 23.5.
                row[TemperatureColumn] = Math.Round(IsoTagDaySummary.DayStats[i].DayMaxTemperature, 1);
                row[HumidityColumn] = Math.Round(IsoTagDaySummary.DayStats[i].DayMinTemperature, 1);
                Data.Rows.Add(row);
            }

            return Data;
        }

        private void DrawDayChart()
        {
            // Decides whether the x axis shows dates or day numbers; the series types, the data
            // binding and the axis limits below all depend on it.
            ValidTime = IsoTagDaySummary.FirstDay != DateTime.MinValue;
            // Clearing first stops a redraw from stacking a second set of series; series names
            // must be unique in the collection.
            DayChartView.Series.Clear();
            var dt = DayChartData(new DataTable());

            var TemperatureSeries = new Series("Temperature");
            TemperatureSeries.LegendText = String.Format(InternalConstants.ResM.GetString("Celsius"), "°", readingsscale);
            TemperatureSeries.ToolTip = readingsscale;
            TemperatureSeries.IsVisibleInLegend = true;
            TemperatureSeries.ChartType = SeriesChartType.Line;
            TemperatureSeries.BorderWidth = GraphOptions.LineWidth;
            TemperatureSeries.XValueType = ValidTime ? ChartValueType.DateTime : ChartValueType.Int32;
            DayChartView.Series.Add(TemperatureSeries);

            if (ValidTime)
                TemperatureSeries.Points.DataBind(dt.DefaultView, "TimestampOffset", "Temperature", String.Empty);
            else
                TemperatureSeries.Points.DataBind(dt.DefaultView, "Day", "Temperature", String.Empty);

            var HumiditySeries = new Series("Humidity");
            HumiditySeries.LegendText = String.Format(InternalConstants.ResM.GetString("Humidity"), "°", readingsscale);
            HumiditySeries.ToolTip = readingsscale;
            HumiditySeries.IsVisibleInLegend = true;
            HumiditySeries.ChartType = SeriesChartType.Line;
            HumiditySeries.BorderWidth = GraphOptions.LineWidth;
            HumiditySeries.XValueType = ValidTime ? ChartValueType.DateTime : ChartValueType.Int32;
            DayChartView.Series.Add(HumiditySeries);

            var XOutOfSpecSeries = new Series("TemperatureUpperThreshold");
            // The chart keyword #VALY shows each point's Y value as its tooltip.
            XOutOfSpecSeries.ToolTip = "#VALY";
            XOutOfSpecSeries.ChartType = SeriesChartType.Line;
            if (ValidTime)
                XOutOfSpecSeries.XValueType = ChartValueType.DateTime;
            else
                XOutOfSpecSeries.XValueType = ChartValueType.Int32;
            XOutOfSpecSeries.IsVisibleInLegend = false;
            DayChartView.Series.Add(XOutOfSpecSeries);

            var YOutOfSpecSeries = new Series("TemperatureLowerThreshold");
            YOutOfSpecSeries.ToolTip = "#VALY";
            YOutOfSpecSeries.ChartType = SeriesChartType.Line;
            if (ValidTime)
                YOutOfSpecSeries.XValueType = ChartValueType.DateTime;
            else
                YOutOfSpecSeries.XValueType = ChartValueType.Int32;
            YOutOfSpecSeries.IsVisibleInLegend = false;
            DayChartView.Series.Add(YOutOfSpecSeries);

            if (ValidTime)
                HumiditySeries.Points.DataBind(dt.DefaultView, "TimestampOffset", "Humidity", String.Empty);
            else
                HumiditySeries.Points.DataBind(dt.DefaultView, "Day", "Humidity", String.Empty);

            var daychartarea = DayChartView.ChartAreas[0];
            if (ValidTime == true)
            {
                // Column 1 is TimestampOffset. This needs at least one day row, because indexing
                // an empty row collection throws.
                var first = (DateTime)dt.Rows[0][1];
                // Chart axis limits are doubles, so dates are converted to OLE Automation values
                // to match the bound DateTime points.
                daychartarea.AxisX.Minimum = first.ToOADate();
                var last = (DateTime)dt.Rows[dt.Rows.Count - 1][1];
                daychartarea.AxisX.Maximum = last.ToOADate();
            }
            else
            {
                // With no valid dates the axis spans day numbers 1 to the row count, matching the
                // Day column.
                daychartarea.AxisX.Minimum = 1;
                daychartarea.AxisX.Maximum = dt.Rows.Count;
            }
            daychartarea.AxisY2.Enabled = AxisEnabled.True;
            // These calls run after all series are bound and the axis limits are set, then the
            // chart is refreshed.
            SetInitialRange();
            FormatDayChart();
            SetDayChartLegend();
            CustomiseDayChartLabels();
            DayChartView.RefreshChart();

            // Set only after the whole draw has finished, so an exception above leaves it
            // unchanged.
            dayrendered = true;
        }
    }
}
