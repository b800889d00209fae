/*
 * Writes x-axis labels onto the logger chart's points from charttable, picks a marker interval
 * from the zoom level and panel width, and keeps the chart sized to its panel. charttable feeds
 * both labelling and marker spacing: column 0 is read as a DateTime and column 1 as integer
 * seconds. SizeChart and SetMarkerAppearance both end in SetChartAppearance(true), and
 * markerinterval is the state passed between them.
 */
namespace DraveFen.DorveLia
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms.DataVisualization.Charting;
    using Telerik.WinControls;
    using Telerik.WinControls.UI;
	
	/// <summary>
	/// Document
	/// </summary>

	public partial class Document : DocumentBase
	{
		internal void SetLabelsXAxis()
		{
			// Cleared on every call, including calls that write no labels.
			labelchange = false;

			// Joins the profile's date and time formats with string-table entry 17924 between
			// them.
			string sMarkerLabelFormat = UserProfile.Instance.ChartOptions.DateFormat + Singletons.StringTable.GetString(17924) + UserProfile.Instance.ChartOptions.TimeFormat;

			// Labels are written only when the first series holds exactly two points; otherwise
			// the method just clears labelchange.
			if (LoggerChartView.Series[0].Points.Count == 2)
			{
				string sLabel;
				DateTime dtLabel;

				// When both points share one X value, both get the label from the first row only.
				if (LoggerChartView.Series[0].Points[1].XValue - LoggerChartView.Series[0].Points[0].XValue == 0)
				{
					// Non-real-time charts show elapsed time from column 1; real-time charts show
					// column 0 converted to logger local time.
					if (!RealTime)
					{
						sLabel = TimeFormatting.FormatElapsedTime(TimeFormatting.SecondsToElapsedTime((int)charttable.Rows[0][1], false));
						LoggerChartView.Series[0].Points[0].AxisLabel = sLabel;
						LoggerChartView.Series[0].Points[1].AxisLabel = sLabel;
						if (HasHumidity)
						{
							// The humidity series copies the labels only when a second series
							// exists.
							if (LoggerChartView.Series.Count > 1)
							{
								LoggerChartView.Series[1].Points[0].AxisLabel = sLabel;
								LoggerChartView.Series[1].Points[1].AxisLabel = sLabel;
							}
						}
					}
					else
					{
						DataPoint dp = LoggerChartView.Series[0].Points[0];
						dtLabel = TimeFormatting.ToLoggerLocalTime((DateTime)charttable.Rows[0][0], ProductInfo);
						dp.AxisLabel = dtLabel.ToString(sMarkerLabelFormat);
						LoggerChartView.Series[0].Points[1].AxisLabel = LoggerChartView.Series[0].Points[0].AxisLabel;
						if (HasHumidity)
						{
							if (LoggerChartView.Series.Count > 1)
							{
								LoggerChartView.Series[1].Points[0].AxisLabel = LoggerChartView.Series[0].Points[0].AxisLabel;
								LoggerChartView.Series[1].Points[1].AxisLabel = LoggerChartView.Series[0].Points[1].AxisLabel;
							}
						}
					}
				}
				else
				{
					// Point indexes follow row indexes, so each row labels the point at the same
					// index.
					for (int label = 0; label < charttable.Rows.Count; label++)
					{
						if (!RealTime)
						{
							sLabel = TimeFormatting.FormatElapsedTime(TimeFormatting.SecondsToElapsedTime((int)charttable.Rows[label][1], false));
							LoggerChartView.Series[0].Points[label].AxisLabel = sLabel;
							if (HasHumidity)
							{
								if (LoggerChartView.Series.Count > 1)
								{
									LoggerChartView.Series[1].Points[label].AxisLabel = sLabel;
								}
							}
						}
						else
						{
							DataPoint dp = LoggerChartView.Series[0].Points[label];
							dtLabel = TimeFormatting.ToLoggerLocalTime((DateTime)charttable.Rows[label][0], ProductInfo);
							dp.AxisLabel = dtLabel.ToString(sMarkerLabelFormat);
							if (HasHumidity)
							{
								if (LoggerChartView.Series.Count > 1)
								{
									LoggerChartView.Series[1].Points[label].AxisLabel = LoggerChartView.Series[0].Points[label].AxisLabel;
								}
							}
						}
					}
				}
			}
		}
		
		void SetMarkerAppearance()
		{
            ChartArea area = LoggerChartView.ChartAreas[0];
            double Divisor = 1;

            if (area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum != 0)
            {
                // The zoom factor is the full axis range over the visible range, e.g. axis 0..1000
                // viewed at 200..300 gives 10.
                Divisor = (area.AxisX.Maximum - area.AxisX.Minimum) / (area.AxisX.ScaleView.ViewMaximum - area.AxisX.ScaleView.ViewMinimum);
            }
            // An infinite factor or one above 96 is clamped to 93.
            if (Double.IsInfinity(Divisor) || Divisor > 96 || Divisor == 93)
            {
                Divisor = 93;
            }

            int AxisMaxWidth = 0;
            int i;

            // The panel capacity uses integer division, e.g. width 920 gives 30; 300 rows at
            // factor 10 gives 30, not below 30, so the loop runs.
            if (charttable.Rows.Count / Divisor < (ChartAreaPanel.Width - 20) / 30)
            {
                AxisMaxWidth = 3;
            }
            else
            {
                // Tries odd multipliers 1, 3 and 5 and keeps the first that fits: in the example,
                // 30 < 90 picks 3; 1000 rows at factor 1 fit none, leaving 0.
                for (i = 1; AxisMaxWidth == 0 && (i > -7 && i < 7); i += 2)
                {
                    if (charttable.Rows.Count / Divisor < (ChartAreaPanel.Width - 20) / 30 * (i))
                    {
                        AxisMaxWidth = i;
                    }
                }
            }
            markerinterval = AxisMaxWidth;

            // A result of 0 becomes an interval of 1.
            if (markerinterval == 0)
            {
                markerinterval = 1;
            }
            SetChartAppearance(true);
        }

		void SetMenuOptions()
		{
			// This only shows the control and never hides it.
			if (HasHumidity)
				ChartControlAlertRange.Visibility=ElementVisibility.Visible;
        }

        /// <summary>
        /// Resize chart.
        /// </summary>
        internal override void SizeChart()
        {
            // While refresh is suspended, nothing is resized.
            if (MainForm.SuspendChartRefresh)
                return;

            // Anchors the toggle at an offset from the bottom-right corner, scaled by the display
            // factor.
            this.ChartControlsToggle.Location = new Point(this.Width - (int)(305.00 * MainForm.ScaleValue), this.Height - (int)(220 * MainForm.ScaleValue));
            this.LoggerChartView.Height = this.ChartAreaPanel.Height;
            this.LoggerChartView.Width = this.ChartAreaPanel.Width;
            if (charttable != null)
            {
                // Appearance is reapplied only for tables over 100 rows whose panel differs from
                // the stored document size by more than 5 pixels in either dimension.
                if (charttable.Rows.Count > 100)
                {
                    if (ChartAreaPanel.Width < this.documentwidth - 5 || ChartAreaPanel.Width > this.documentwidth + 5
                        || ChartAreaPanel.Height < this.documentheight - 5 || ChartAreaPanel.Height > this.documentheight + 5)
                        SetChartAppearance(true);
                }
            }
        }
    }
}
